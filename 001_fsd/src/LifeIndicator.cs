/*
 * Draws the remaining lives as a row of identical glyph icons near the bottom-left corner, one per
 * unit of Value; the static constructor renders the icon once and all instances share it.
 */
using VelvaLin.GameFramework.SdlDotNet;
using VelvaLin.GameFramework;
using System.Drawing;
using SdlDotNet.Graphics;

namespace Full_Spectrum_Defence
{
    class LifeIndicator : Indicator
    {
        private static Surface lifeIcon;
        static LifeIndicator()
        {
            lifeIcon = Core.GetFont(72).Render("あ", Color.White);
        }
        public LifeIndicator()
            : base(-1, long.MaxValue)
        { }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);
            for (int i = 0; i < Value; i++)
            {
                // Icons sit 15 pixels from the left and bottom edges and step right by one icon
                // width each; a Value of zero or below draws none.
                args.Screen.Blit(lifeIcon, new Point(15 + lifeIcon.Width * i, Game.Resolution.Height - 15 - lifeIcon.Height));
            }
        }
    }
}
