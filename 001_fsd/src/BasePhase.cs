/*
 * Holds what the phases share: a scanline overlay built once, the Background handed from phase to
 * phase, and clearing of debug output on each update. The shown subclasses call the base update
 * first and RenderScanline last, so the overlay covers everything drawn before it.
 */
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics.Primitives;
using SdlDotNet.Graphics;
using System.Drawing;

namespace Full_Spectrum_Defence
{
    abstract class BasePhase : Phase
    {
        static Surface scanline;

        static BasePhase()
        {
            scanline = new Surface(VelvaLin.GameFramework.SdlDotNet.Game.Resolution);

            scanline.Fill(Color.Black);
            // Every other row is drawn white; white becomes the transparent colour, so only the
            // black rows darken the scene, at alpha 96.
            for (int y = 0; y < VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height; y += 2)
            {
                scanline.Draw(new Line(0, (short)y,
                    (short)VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width, (short)y), Color.White, false);
            }

            scanline.TransparentColor = Color.White;
            scanline.Transparent = true;
            scanline.AlphaBlending = true;
            scanline.Alpha = 96;
        }

        public BasePhase(Background background)
        {
            // The same Background is handed on, e.g. PausePhase passes it to TitlePhase, so the
            // stars and their state carry over.
            this.Background = background;
        }

        protected Background Background
        {
            get;
            private set;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            VelvaLin.GameFramework.SdlDotNet.Game.DebugClear();
        }

        public void RenderScanline(SdlDotNetRenderArgs args)
        {
            args.Screen.Blit(scanline);
        }
    }
}
