/*
 * Player-side bullet. Its deep-sky-blue glyph surface is rendered once for the class. Its
 * collision radius of 5 is larger than the invader bullet's 2.
 */
using System.Drawing;
using SdlDotNet.Graphics;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class PlayerBullet : Bullet
	{
		private static readonly Surface staticSurface = Core.GetFont(36).Render("お", Color.DeepSkyBlue).CreateRotatedSurface(-90);

		public PlayerBullet()
			: base(Faction.Player)
		{
			Surface = staticSurface;
			Collision.Radius = 5f;
			Collision.Location = new Point2D(0f, 0f);
		}
	}
}
