/*
 * Draws the backdrop under the phases that render it: a translucent black full-screen fill, then a
 * field of stars. The static constructor builds one fill surface shared by every Background. Each
 * instance scatters its own stars and owns a DummyObject that phases can turn. Update passes the
 * frame on to each star. Render draws the fill first and then the stars in list order, so the
 * stars sit on top.
 */
using System;
using System.Collections.Generic;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics.Primitives;
using SdlDotNet.Graphics;
using System.Drawing;

namespace Full_Spectrum_Defence
{
    class Background : BaseObject
    {
        /// <summary>
        /// Number of stars each Background creates, fixed at construction.
        /// </summary>
        const int STARS = 100;
        /// <summary>
        /// Alpha of the shared black fill on the surface's 0–255 scale.
        /// </summary>
        const int ALPHA = 160;

        /// <summary>
        /// Static, so all Background instances draw the same surface, built once by the static
        /// constructor.
        /// </summary>
        static Surface background;
        List<Star> stars;

        static Background()
        {
            background = new Surface(VelvaLin.GameFramework.SdlDotNet.Game.Resolution);
            background.Fill(Color.Black);
            background.AlphaBlending = true;
            background.Alpha = ALPHA;
        }

        public Background()
        {
            stars = new List<Star>();
            for (int i = 0; i < STARS; ++i)
            {
                Star star = new Star();
                // Subtracting half the width centres the random value around zero; e.g. with width
                // 800 a draw of 100 gives -300.
                star.Location = new VelvaLin.GameFramework.Point2D(
                    VelvaLin.GameFramework.Random.Get(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width)
                    - VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2,
                    VelvaLin.GameFramework.Random.Get(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width)
                    - VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2);

                stars.Add(star);
            }

            // Exposed so phases can change its Direction; RegisterPhase adds 0.001 to it on each
            // update.
            this.DummyObject = new DummyObject();
        }

        public DummyObject DummyObject
        {
            get;
            private set;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            foreach (Star star in stars)
            {
                star.Update(args);
            }
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            // The fill is drawn before the stars so it never covers them.
            args.Screen.Blit(background);
            foreach (Star star in stars)
            {
                star.Render(args);
            }
        }
    }
}
