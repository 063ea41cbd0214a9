/*
 * A mutable float 2D vector with polar views: Length and Direction are worked out from X and Y,
 * and setting either one rebuilds the vector through FromDirection while keeping the other.
 * Equality compares the components exactly, and implicit conversions let it be used as a Point2D
 * or PointF.
 */
using System;
using System.Drawing;

namespace VelvaLin.GameFramework {
    public struct Vector2D {

        public Vector2D(float x, float y)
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

        public float Length {
            get {
                // Example: (3,4) has length 5.
                return (float)Math.Sqrt(this.X * this.X + this.Y * this.Y);
            }
            set {
                // On a zero vector Direction is Atan2(0,0)=0, so setting Length to 2 gives (2,0).
                this = Vector2D.FromDirection(this.Direction, value);
            }
        }

        public float Direction {
            get {
                // Radians between -π and π, measured from +X toward +Y.
                return (float)Math.Atan2(this.Y, this.X);
            }
            set {
                this = Vector2D.FromDirection(value, this.Length);
            }
        }

        public static Vector2D FromDirection(float direction, float length) {
            // Example: direction π/2 and length 2 give about (0,2); X comes out very small but not
            // exactly zero, because of float rounding.
            return new Vector2D((float)(length * Math.Cos(direction)), (float)(length * Math.Sin(direction)));
        }

        public static Vector2D operator -(Vector2D a, Vector2D b) {
            return new Vector2D(a.X - b.X, a.Y - b.Y);
        }

        public static Vector2D operator *(float scale, Vector2D vector) {
            return new Vector2D(scale * vector.X, scale * vector.Y);
        }

        public static bool operator ==(Vector2D a, Vector2D b) {
            // The float comparison is exact, so a tiny rounding difference, such as one left after
            // a Length or Direction set, makes two vectors unequal.
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(Vector2D a, Vector2D b) {
            return !(a == b);
        }

        public override bool Equals(object obj) {
            return obj is Vector2D && this == (Vector2D)obj;
        }

        public override int GetHashCode() {
            // Equal components give equal hashes, which keeps this in line with ==.
            return this.X.GetHashCode() ^ this.Y.GetHashCode();
        }

        public static implicit operator Point2D(Vector2D vector) {
            return new Point2D(vector.X, vector.Y);
        }

        public static implicit operator PointF(Vector2D vector) {
            return new PointF(vector.X, vector.Y);
        }

    }

}
