/*
 * Carries the surface that phases and components draw on each frame: the window itself, or the
 * unscaled buffer when scaling.
 */
using SdlDotNet.Graphics;

namespace VelvaLin.GameFramework.SdlDotNet {
    public class SdlDotNetRenderArgs : RenderArgs {

        public SdlDotNetRenderArgs(Surface screen) {
            this.Screen = screen;
        }

        public Surface Screen {
            get;
            private set;
        }

    }

}
