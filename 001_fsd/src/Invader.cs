/*
 * Base class for enemies. Each update runs the attached Maneuver before the base update, so the
 * maneuver sets velocity and facing first. About one update in 200 the invader then fires an
 * InvaderBullet at speed 3, opposite to its facing. Any live bullet whose faction shares no flag
 * bits with the invader's kills both, and the score grows by a speed-based bonus. On death the
 * invader plays one sound shared by the class and scatters 32 fragments in its own colour.
 */
using System.Drawing;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	abstract class Invader : Actor
	{
		private const int KILLED_SOUND_VOLUME = 32;
		private const int FRAGMENTS = 32;

		private static readonly Sound killSound;

		static Invader()
		{
			killSound = new Sound(Properties.Resources.InvaderKilled);
			killSound.Volume = KILLED_SOUND_VOLUME;
		}

		public Invader(Color color)
			: base(Faction.Invader)
		{
			Color = color;
		}

		public Color Color { get; private set; }

		public Maneuver Maneuver { get; set; }

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			// Maneuver is not set by the constructor, so it must be assigned before the first
			// update.
			Maneuver.Update(args);

			base.UpdateImplementation(args);

			if (Random.GetDouble() < 0.005)
			{
				InvaderBullet bullet = new InvaderBullet();
				bullet.Location = Location;
				bullet.Velocity = Vector2D.FromDirection((float)(
					Direction + System.Math.PI), 3f);
				Core.Bullets.Add(bullet);
			}

			foreach (Bullet bullet in Core.Bullets)
			{
				if ((Faction & bullet.Faction) == 0 && bullet.IsAlive
					&& Collision.IsHitWith(bullet.Collision))
				{
					bullet.Kill();
					Kill();

					// Faster invaders are worth more. For example, a speed of 1.2 gives 100 +
					// round(12) = 112 points.
					int delta = 100 + (int)System.Math.Round(Velocity.Length * 10);
					Core.ScoreIndicator.SetValueWithEffect(delta, bullet.Location);
				}
			}
		}

		protected override void KillImplementation()
		{
			base.KillImplementation();

			killSound.Play();

			for (int i = 0; i < FRAGMENTS; i++)
			{
				Fragment fragment = new Fragment(Color, Random.Get(30));
				fragment.Location = Location;
				fragment.Velocity = Vector2D.FromDirection(Random.Get(),
					(float)(Random.GetDouble() * 2 + 1));

				Core.Effects.Add(fragment);
			}
		}
	}
}
