/*
 * Base class for projectiles of either faction. A bullet's facing is tied to its velocity vector,
 * and when it dies it throws a burst of red-to-orange fragments into the shared effects list.
 */
using System.Drawing;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	abstract class Bullet : Actor
	{
		public Bullet(Faction faction)
			: base(faction)
		{
		}

		public override float Direction
		{
			get
			{
				return Velocity.Direction;
			}
			set
			{
				// Turning the bullet keeps its current speed, so a bullet with zero speed stays
				// still.
				Velocity = Vector2D.FromDirection(value, Velocity.Length);
			}
		}

		protected override void KillImplementation()
		{
			base.KillImplementation();

			for (int i = 0; i < 32; i++)
			{
				Fragment fragment = new Fragment(Color.FromArgb(
					Random.Get(128, 256),
					Random.Get(0, 128),
					0), Random.Get(30));
				fragment.Location = Location;
				fragment.Velocity = Vector2D.FromDirection(Random.Get(),
					(float)(Random.GetDouble() * 0.7));

				Core.Effects.Add(fragment);
			}
		}
	}
}
