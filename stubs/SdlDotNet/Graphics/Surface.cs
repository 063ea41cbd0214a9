// A stand-in for SdlDotNet (SDL.NET): an SDL surface, drawn with SDL and SDL_gfx over Tao.Sdl.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using SdlDotNet.Graphics.Primitives;
using Tao.Sdl;

namespace SdlDotNet.Graphics {
    public class Surface : IDisposable {

        private Color transparentColor = Color.Black;
        private bool owned;

        internal Surface(IntPtr handle, bool owned) {
            if (handle == IntPtr.Zero) {
                throw new InvalidOperationException(Sdl.SDL_GetError());
            }
            this.Handle = handle;
            this.owned = owned;
        }

        public Surface(Bitmap bitmap)
            : this(Surface.Create(bitmap.Width, bitmap.Height, 0xFF000000), true) {
            BitmapData bits = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] row = new byte[bitmap.Width * 4];
            SurfaceData data = this.Data;
            for (int y = 0; y < bitmap.Height; ++y) {
                Marshal.Copy(bits.Scan0 + y * bits.Stride, row, 0, row.Length);
                Marshal.Copy(row, 0, data.pixels + y * data.pitch, row.Length);
            }
            bitmap.UnlockBits(bits);
        }

        public Surface(int width, int height)
            : this(Surface.Create(width, height, 0), true) {
        }

        public Surface(Size size)
            : this(size.Width, size.Height) {
        }

        ~Surface() {
            Dispose();
        }

        internal IntPtr Handle {
            get;
            private set;
        }

        private SurfaceData Data {
            get {
                return Marshal.PtrToStructure<SurfaceData>(this.Handle);
            }
        }

        private Sdl.SDL_PixelFormat Format {
            get {
                return Marshal.PtrToStructure<Sdl.SDL_PixelFormat>(this.Data.format);
            }
        }

        public int Width {
            get {
                return this.Data.w;
            }
        }

        public int Height {
            get {
                return this.Data.h;
            }
        }

        public byte Alpha {
            get {
                return this.Format.alpha;
            }
            set {
                Sdl.SDL_SetAlpha(this.Handle, this.Data.flags & Sdl.SDL_SRCALPHA, value);
            }
        }

        public bool AlphaBlending {
            get {
                return (this.Data.flags & Sdl.SDL_SRCALPHA) != 0;
            }
            set {
                Sdl.SDL_SetAlpha(this.Handle, value ? Sdl.SDL_SRCALPHA : 0, this.Alpha);
            }
        }

        public bool Transparent {
            get {
                return (this.Data.flags & Sdl.SDL_SRCCOLORKEY) != 0;
            }
            set {
                Sdl.SDL_SetColorKey(this.Handle, value ? Sdl.SDL_SRCCOLORKEY : 0, Map(this.TransparentColor));
            }
        }

        public Color TransparentColor {
            get {
                if (!this.Transparent) {
                    return this.transparentColor;
                }
                byte r, g, b;
                Sdl.SDL_GetRGB(this.Format.colorkey, this.Data.format, out r, out g, out b);
                return Color.FromArgb(r, g, b);
            }
            set {
                this.transparentColor = value;
                if (this.Transparent) {
                    Sdl.SDL_SetColorKey(this.Handle, Sdl.SDL_SRCCOLORKEY, Map(value));
                }
            }
        }

        public void Blit(Surface source) {
            Blit(source, Point.Empty);
        }

        /// <summary>
        /// Returns nothing here, unlike SdlDotNet, whose Blit returns the rectangle drawn to.
        /// </summary>
        public void Blit(Surface source, Point destination) {
            Sdl.SDL_Rect sourceRect = new Sdl.SDL_Rect(0, 0, (short)source.Width, (short)source.Height);
            Sdl.SDL_Rect destinationRect = new Sdl.SDL_Rect((short)destination.X, (short)destination.Y, 0, 0);
            Sdl.SDL_BlitSurface(source.Handle, ref sourceRect, this.Handle, ref destinationRect);
        }

        public void Fill(Color color) {
            Sdl.SDL_Rect rect = new Sdl.SDL_Rect(0, 0, (short)this.Width, (short)this.Height);
            Sdl.SDL_FillRect(this.Handle, ref rect, Sdl.SDL_MapRGBA(this.Data.format, color.R, color.G, color.B, color.A));
        }

        public void Draw(Circle circle, Color color, bool antiAlias, bool fill) {
            if (fill) {
                SdlGfx.filledCircleRGBA(this.Handle, circle.X, circle.Y, circle.Radius, color.R, color.G, color.B, color.A);
            }
            if (antiAlias) {
                SdlGfx.aacircleRGBA(this.Handle, circle.X, circle.Y, circle.Radius, color.R, color.G, color.B, color.A);
            }
            else if (!fill) {
                SdlGfx.circleRGBA(this.Handle, circle.X, circle.Y, circle.Radius, color.R, color.G, color.B, color.A);
            }
        }

        public void Draw(Line line, Color color, bool antiAlias) {
            if (antiAlias) {
                SdlGfx.aalineRGBA(this.Handle, line.X1, line.Y1, line.X2, line.Y2, color.R, color.G, color.B, color.A);
            }
            else {
                SdlGfx.lineRGBA(this.Handle, line.X1, line.Y1, line.X2, line.Y2, color.R, color.G, color.B, color.A);
            }
        }

        public Surface Clone() {
            SurfaceData data = this.Data;
            return new Surface(Sdl.SDL_ConvertSurface(this.Handle, data.format, data.flags), true);
        }

        // Degrees counter-clockwise, as SDL_gfx turns.
        public Surface CreateRotatedSurface(int degreesOfRotation) {
            return CreateRotatedSurface(degreesOfRotation, false);
        }

        public Surface CreateRotatedSurface(int degreesOfRotation, bool antiAlias) {
            // SDL_gfx fills the corners of a colour-keyed surface with the key as an opaque colour,
            // which an alpha channel shows: such a surface is turned without its key.
            Sdl.SDL_PixelFormat format = this.Format;
            bool unkeyed = this.Transparent && format.Amask != 0;
            if (unkeyed) {
                Sdl.SDL_SetColorKey(this.Handle, 0, 0);
            }
            Surface rotated = new Surface(SdlGfx.rotozoomSurface(this.Handle, degreesOfRotation, 1, antiAlias ? 1 : 0), true);
            if (unkeyed) {
                Sdl.SDL_SetColorKey(this.Handle, Sdl.SDL_SRCCOLORKEY, format.colorkey);
            }
            return rotated;
        }

        public Surface CreateScaledSurface(double zoom) {
            return new Surface(SdlGfx.zoomSurface(this.Handle, zoom, zoom, 0), true);
        }

        public void Update() {
            Sdl.SDL_Flip(this.Handle);
        }

        public void Close() {
            Dispose();
        }

        public void Dispose() {
            if (this.owned && this.Handle != IntPtr.Zero) {
                Sdl.SDL_FreeSurface(this.Handle);
            }
            this.Handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        internal static IntPtr Create(int width, int height, uint alphaMask) {
            return Sdl.SDL_CreateRGBSurface((uint)Sdl.SDL_SWSURFACE, width, height, 32, 0x00FF0000u, 0x0000FF00u, 0x000000FFu, alphaMask);
        }

        private int Map(Color color) {
            return Sdl.SDL_MapRGB(this.Data.format, color.R, color.G, color.B);
        }

        // The head of SDL_Surface, laid out as C lays it out (Tao's SDL_Surface packs to 4 bytes, which 64-bit SDL does not).
        [StructLayout(LayoutKind.Sequential)]
        private struct SurfaceData {
            public int flags;
            public IntPtr format;
            public int w;
            public int h;
            public ushort pitch;
            public IntPtr pixels;
        }

    }

}
