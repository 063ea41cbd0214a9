// A stand-in for SdlDotNet (SDL.NET): a TrueType font, drawn with SDL_ttf over Tao.Sdl.
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Tao.Sdl;

namespace SdlDotNet.Graphics {
    /// <summary>
    /// Has no Dispose here, unlike SdlDotNet's Font, which is disposable.
    /// </summary>
    public class Font {

        private IntPtr handle;
        // SDL_ttf reads the font's bytes while the font lives, so they stay pinned.
        private GCHandle data;

        public Font(string fileName, int pointSize) {
            Font.Initialize();
            string path = fileName.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            Open(SdlTtf.TTF_OpenFont(path, pointSize));
        }

        public Font(byte[] array, int pointSize) {
            Font.Initialize();
            this.data = GCHandle.Alloc(array, GCHandleType.Pinned);
            Open(SdlTtf.TTF_OpenFontRW(Sdl.SDL_RWFromMem(this.data.AddrOfPinnedObject(), array.Length), 1, pointSize));
        }

        public int Height {
            get {
                return SdlTtf.TTF_FontHeight(this.handle);
            }
        }

        public Size SizeText(string textItem) {
            int width, height;
            SdlTtf.TTF_SizeUNICODE(this.handle, textItem, out width, out height);
            return new Size(width, height);
        }

        public Surface Render(string textItem, Color color) {
            return Render(textItem, color, true);
        }

        // Antialiased text has an alpha channel of its own; plain text is colour-keyed.
        public Surface Render(string textItem, Color color, bool antiAlias) {
            if (textItem.Length == 0) {
                return new Surface(Surface.Create(1, this.Height, 0xFF000000), true);
            }
            Sdl.SDL_Color foreground = new Sdl.SDL_Color(color.R, color.G, color.B);
            return new Surface(antiAlias
                ? SdlTtf.TTF_RenderUNICODE_Blended(this.handle, textItem, foreground)
                : SdlTtf.TTF_RenderUNICODE_Solid(this.handle, textItem, foreground), true);
        }

        private void Open(IntPtr font) {
            if (font == IntPtr.Zero) {
                throw new InvalidOperationException(SdlTtf.TTF_GetError());
            }
            this.handle = font;
        }

        private static void Initialize() {
            if (SdlTtf.TTF_WasInit() == 0 && SdlTtf.TTF_Init() != 0) {
                throw new InvalidOperationException(SdlTtf.TTF_GetError());
            }
        }

    }

}
