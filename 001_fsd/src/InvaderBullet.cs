/*
 * Invader-side bullet. Its crimson glyph surface is rendered once for the class. Its collision
 * circle has radius 2 and sits at the centre.
 */
using System.Drawing;
using SdlDotNet.Graphics;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class InvaderBullet : Bullet
	{
		private static readonly Surface staticSurface = Core.GetFont(36).Render("お", Color.Crimson).CreateRotatedSurface(-90);

		public InvaderBullet()
			: base(Faction.Invader)
		{
			Surface = staticSurface;
			Collision.Radius = 2f;
			Collision.Location = new Point2D(0f, 0f);
		}
	}
}
