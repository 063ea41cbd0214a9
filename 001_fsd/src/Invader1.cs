/*
 * Magenta enemy. Its glyph is rendered once, rotated by -90, and the surface is shared by every
 * instance. Its hit circle has radius 12 with no offset.
 */
using System.Drawing;
using SdlDotNet.Graphics;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class Invader1 : Invader
	{
		private static readonly Surface staticSurface;

		static Invader1()
		{
			staticSurface = Core.GetFont(72).Render("い", Color.Magenta).CreateRotatedSurface(-90);
		}

		public Invader1()
			: base(Color.Magenta)
		{
			Surface = staticSurface;
			Collision.Radius = 12f;
			Collision.Location = new Point2D(0, 0);
		}
	}
}
