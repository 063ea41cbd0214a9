/*
 * Builds an aqua invader whose image, a glyph rendered once and turned a quarter-turn, is shared
 * by every instance, with a radius-10 collision circle offset by (0, 1).
 */
using System.Drawing;
using SdlDotNet.Graphics;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class Invader2 : Invader
	{
		private static readonly Surface staticSurface;

		static Invader2()
		{
			staticSurface = Core.GetFont(72).Render("う", Color.Aqua).CreateRotatedSurface(-90);
		}

		public Invader2()
			: base(Color.Aqua)
		{
			Surface = staticSurface;
			Collision.Radius = 10f;
			Collision.Location = new Point2D(0, 1);
		}
	}
}
