// A stand-in for SdlDotNet (SDL.NET): SDL's window, over Tao.Sdl.
using System;
using System.Drawing;
using Tao.Sdl;

namespace SdlDotNet.Graphics {
    public static class Video {

        /// <summary>
        /// Write-only here; SdlDotNet's WindowCaption can also be read.
        /// </summary>
        public static string WindowCaption {
            set {
                Sdl.SDL_WM_SetCaption(value, value);
            }
        }

        public static Surface SetVideoMode(int width, int height, bool resizable, bool openGL, bool fullScreen) {
            Video.Initialize();
            int flags = Sdl.SDL_SWSURFACE | (resizable ? Sdl.SDL_RESIZABLE : 0) | (openGL ? Sdl.SDL_OPENGL : 0) | (fullScreen ? Sdl.SDL_FULLSCREEN : 0);
            return new Surface(Sdl.SDL_SetVideoMode(width, height, 0, flags), false);
        }

        public static void WindowIcon(Icon icon) {
            Video.Initialize();
            using (Bitmap bitmap = icon.ToBitmap())
            using (Surface surface = new Surface(bitmap)) {
                Sdl.SDL_WM_SetIcon(surface.Handle, null);
            }
        }

        private static void Initialize() {
            if (Sdl.SDL_WasInit(Sdl.SDL_INIT_VIDEO) == 0 && Sdl.SDL_InitSubSystem(Sdl.SDL_INIT_VIDEO) != 0) {
                throw new InvalidOperationException(Sdl.SDL_GetError());
            }
        }

    }

}
