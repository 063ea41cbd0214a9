// A stand-in for SdlDotNet (SDL.NET): the shapes that Surface.Draw draws.
using System.Drawing;

namespace SdlDotNet.Graphics.Primitives {
    public struct Circle {

        internal short X, Y, Radius;

        public Circle(Point center, short radius)
            : this((short)center.X, (short)center.Y, radius) {
        }

        public Circle(short x, short y, short radius) {
            this.X = x;
            this.Y = y;
            this.Radius = radius;
        }

    }

    public struct Line {

        internal short X1, Y1, X2, Y2;

        public Line(short x1, short y1, short x2, short y2) {
            this.X1 = x1;
            this.Y1 = y1;
            this.X2 = x2;
            this.Y2 = y2;
        }

    }

}
