/*
 * Planet the player defends. Each update it takes damage from enemy-faction bullets and from
 * invaders that ram it, reporting each loss to the population indicator at the impact point. It
 * also darkens a red overlay as population falls. At zero population it runs a timed explosion,
 * bursting fragments and fading out, and then marks itself dead.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using System.Drawing;
using Random = VelvaLin.GameFramework.Random;

namespace Full_Spectrum_Defence
{
	internal class Earth : Actor
	{
		public const int RADIUS = 100;
		private const int IMPACT_SOUND_VOLUME = 128;
		private const int BASE_DAMAGE = 20000000;
		private const int DAMAGE_FLICK = 10000000;
		private const int KAMIKAZE_FACTOR = 10;
		private const byte DAMAGE_MASK_MAXIMUM_ALPHA = 192;
		private const int EARTH_EXPLOSION_FRAMES = 300;
		private const int EARTH_EXPLOSION_INTERVAL = 10;
		private const int EARTH_EXPLOSION_IMPACT = 10;
		private static readonly Surface staticSurface;
		private static readonly Sound impactSound;

		private Surface damageSurface;
		private int explosionCounter;

		static Earth()
		{
			staticSurface = new Surface(Properties.Resources.Earth);
			staticSurface.TransparentColor = Color.Black;
			staticSurface.Transparent = true;
			staticSurface.AlphaBlending = true;
			staticSurface.Alpha = 255;

			impactSound = new Sound(Properties.Resources.Impact);
			impactSound.Volume = IMPACT_SOUND_VOLUME;
		}

		public Earth()
			: base(Faction.Player)
		{
			// Each instance gets its own copy of the shared surface, because its Alpha is changed
			// during the explosion.
			this.Surface = Earth.staticSurface.Clone() as Surface;
			this.Collision.Radius = RADIUS;
			
			// 202 pixels is the diameter of the radius-101 disc drawn on it.
			this.damageSurface = new Surface(202, 202);
			this.damageSurface.Draw(
				new SdlDotNet.Graphics.Primitives.Circle(101, 101, 101),
				Color.DarkRed, true, true);
			this.damageSurface.Transparent = true;
			this.damageSurface.AlphaBlending = true;
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);
			
			foreach (Bullet bullet in Core.Bullets)
			{
				// Only bullets sharing no faction bit with the Earth, and still alive, can hurt
				// it.
				if ((this.Faction & bullet.Faction) == 0 && bullet.IsAlive)
				{
					if (this.Collision.IsHitWith(bullet.Collision))
					{
						bullet.Kill();
						int delta = -BASE_DAMAGE + Random.Get(-DAMAGE_FLICK, DAMAGE_FLICK);
						Core.PopulationIndicator.SetValueWithEffect(delta, bullet.Location);
					}
				}
			}

			foreach (Invader invader in Core.Invaders)
			{
				if (this.Collision.IsHitWith(invader.Collision))
				{
					// Ramming spends the invader and costs ten times a bullet hit, so a spray of
					// 200 fragments marks the crash.
					for (int i = 0; i < 200; i++)
					{
						Fragment fragment = new Fragment(
							System.Drawing.Color.FromArgb(Random.Get(128, 256), Random.Get(0, 128), 0),
							Random.Get(90));
						fragment.Location = invader.Location;
						fragment.Velocity = Vector2D.FromDirection(Random.Get(), (float)(Random.GetDouble() * 1));
						Core.Effects.Add(fragment);
					}
					invader.Kill();
					int delta = -BASE_DAMAGE + Random.Get(-DAMAGE_FLICK, DAMAGE_FLICK);
					// A bullet hit costs 10 to 30 million. Multiplied by 10, a ram costs 100 to
					// 300 million.
					delta *= KAMIKAZE_FACTOR;
					Core.PopulationIndicator.SetValueWithEffect(delta, invader.Location);
					impactSound.Play();
				}
			}

			// Overlay opacity scales with the population lost. Full population gives 0, half gives
			// 96, and none gives 192.
			this.damageSurface.Alpha = (byte)(DAMAGE_MASK_MAXIMUM_ALPHA - DAMAGE_MASK_MAXIMUM_ALPHA * Core.Population / Core.PopulationIndicator.Maximum);

			// Explosion runs for 300 updates. It bursts every 10 updates, and once the counter
			// reaches 300 the Earth is marked dead.
			if (Core.Population == 0)
			{
				if (Earth.EARTH_EXPLOSION_FRAMES <= this.explosionCounter)
				{
					this.IsAlive = false;
				}

				if (this.explosionCounter % Earth.EARTH_EXPLOSION_INTERVAL == 0)
				{
					// Picks a random angle and distance fraction, so bursts land anywhere within
					// the planet's disc.
					double r = Random.Get();
					double d = Random.GetDouble();
					Point2D location = new Point2D(
						(float)(d * Earth.RADIUS * Math.Cos(r)),
						(float)(d * Earth.RADIUS * Math.Sin(r))) + this.Location;
					for (int i = 0; i < 200; i++)
					{
						Fragment fragment = new Fragment(
							System.Drawing.Color.FromArgb(Random.Get(128, 256), Random.Get(0, 128), 0),
							Random.Get(90));
						fragment.Location = location;
						fragment.Velocity = Vector2D.FromDirection(Random.Get(), (float)(Random.GetDouble() * 1));
						Core.Effects.Add(fragment);
					}
					impactSound.Play();
				}

				// Both surfaces fade linearly over the explosion. At counter 150 the planet's
				// alpha is 255 - 127 = 128.
				this.Surface.Alpha = (byte)(255 - 255 * this.explosionCounter / Earth.EARTH_EXPLOSION_FRAMES);
				this.damageSurface.Alpha = (byte)(DAMAGE_MASK_MAXIMUM_ALPHA - DAMAGE_MASK_MAXIMUM_ALPHA * this.explosionCounter / Earth.EARTH_EXPLOSION_FRAMES);
				this.explosionCounter++;
			}
		}
		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			// Shifts by half the overlay size so the mask is centred on the planet.
			Point2D point = this.ScreenLocation - new Point2D(101, 101);
			args.Screen.Blit(this.damageSurface, System.Drawing.Point.Round(point));
		}

		protected override void KillImplementation()
		{
			base.KillImplementation();

			// Dying scatters 1024 fragments from the centre.
			for (int i = 0; i < 1024; i++)
			{
				Fragment fragment = new Fragment(
					System.Drawing.Color.FromArgb(Random.Get(128, 256), Random.Get(0, 128), 0),
					Random.Get(90));
				fragment.Location = this.Location;
				fragment.Velocity = Vector2D.FromDirection(Random.Get(), (float)(Random.GetDouble() * 1));
				Core.Effects.Add(fragment);
			}
		}
	}
}
