/*
 * Lime enemy. One rotated glyph surface is rendered for the class and shared by every instance.
 * Its hit circle is smaller, radius 8, and offset by (3, 1).
 */
using System.Drawing;
using SdlDotNet.Graphics;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class Invader3 : Invader
	{
		private static readonly Surface staticSurface;

		static Invader3()
		{
			staticSurface = Core.GetFont(72).Render("え", Color.Lime).CreateRotatedSurface(-90);
		}

		public Invader3()
			: base(Color.Lime)
		{
			Surface = staticSurface;
			Collision.Radius = 8f;
			Collision.Location = new Point2D(3, 1);
		}
	}
}
