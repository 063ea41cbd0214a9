/*
 * A mutable float position in 2D, kept apart from Vector2D: adding a vector moves a point, and
 * subtracting two points gives the vector between them. Implicit conversions to and from
 * System.Drawing.PointF let it go straight into drawing code.
 */
using System.Drawing;

namespace VelvaLin.GameFramework {
    public struct Point2D {

        public Point2D(float x, float y)
            : this() {
            this.X = x;
            this.Y = y;
        }

        public float X {
            get;
            set;
        }

        public float Y {
            get;
            set;
        }

        public static Point2D operator +(Point2D a, Point2D b) {
            return new Point2D(a.X + b.X, a.Y + b.Y);
        }

        public static Point2D operator +(Point2D point, Vector2D vector) {
            return new Point2D(point.X + vector.X, point.Y + vector.Y);
        }

        /// <summary>
        /// Example: (5,3) minus (2,1) gives the vector (3,2), which points from b to a.
        /// </summary>
        public static Vector2D operator -(Point2D a, Point2D b) {
            return new Vector2D(a.X - b.X, a.Y - b.Y);
        }

        public static implicit operator PointF(Point2D point) {
            return new PointF(point.X, point.Y);
        }

        public static implicit operator Point2D(PointF point) {
            return new Point2D(point.X, point.Y);
        }

    }

}
