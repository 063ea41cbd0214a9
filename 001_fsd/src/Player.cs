/*
 * Player's ship, which orbits the Earth at a fixed radius and faces outward. Each update reads
 * mouse and keyboard to move the orbit angle, and fires bullets into the shared bullet list at a
 * capped rate. Once its spawn invincibility ends, it dies on touching an enemy bullet. While
 * invincible it blinks; on death it scatters fragments and plays a sound.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using System.Drawing;
using SdlDotNet.Input;
using Random = VelvaLin.GameFramework.Random;
using Mouse = VelvaLin.GameFramework.SdlDotNet.Mouse;
using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;

namespace Full_Spectrum_Defence
{
	internal class Player : Actor
	{
		public const int ORBIT_RADIUS = 112;
		private const char GRAPHIC_CHAR = '\u3042';
		private const int SHOOT_SOUND_VOLUME = 24;
		private const int KILLED_SOUND_VOLUME = 64;
		private const int FIRE_INTERVAL = 10;
		private const float BULLET_SPEED = 10;
		private const float MOUSE_SENSITIVITY = 0.002F;
		private const float KEYBOARD_SENSITIVITY = 0.06F;
		private const float SPEED_FACTOR_FIRING = 0.5F;
		private const int INVINCIBLE_FRAMES = 60;
		private const int INVINCIBLE_BLINK_INTERVAL = 6;
		private const int FRAGMENTS = 100;
		private static readonly SdlDotNet.Graphics.Surface staticSurface;
		private static readonly Sound shootSound;
		private static readonly Sound killSound;

		private int fireCounter;

		static Player()
		{
			// Rendered once and shared by every player instance.
			staticSurface = Core.GetFont(72)
				.Render(GRAPHIC_CHAR.ToString(), Color.Aqua)
				.CreateRotatedSurface(-90);

			shootSound = new Sound(Properties.Resources.PlayerShot);
			shootSound.Volume = SHOOT_SOUND_VOLUME;
			killSound = new Sound(Properties.Resources.PlayerKilled);
			killSound.Volume = KILLED_SOUND_VOLUME;
		}

		public Player() : base(Faction.Player)
		{
			this.Surface = Player.staticSurface;
			this.Collision.Radius = 3;
			// The hit circle is a tiny offset from the ship's centre. Because Collision is a child
			// of the ship, the offset turns with the ship's direction.
			this.Collision.Location = new Point2D(-3, 0);
		}

		public float Position { get; set; }
		/// <summary>
		/// Invincible for the first 60 updates after creation.
		/// </summary>
		public bool IsInvincible { get { return this.Frames < INVINCIBLE_FRAMES; } }

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);
			
			bool isFiring = 0 < Mouse.GetButtonState(MouseButton.PrimaryButton) || 0 < Keyboard.GetKeyState(SdlDotNet.Input.Key.Z);
			float positionDelta = 0.0F;

			positionDelta += Mouse.DeltaLocation.X * MOUSE_SENSITIVITY;

			if (0 < Keyboard.GetKeyState(Key.LeftArrow))
			{
				positionDelta -= KEYBOARD_SENSITIVITY;
			}
			if (0 < Keyboard.GetKeyState(Key.RightArrow))
			{
				positionDelta += KEYBOARD_SENSITIVITY;
			}

			if (isFiring)
			{
				// Firing halves turning speed, for both mouse and keys.
				positionDelta *= SPEED_FACTOR_FIRING;
			}

			this.Position += positionDelta;
			// Position is the orbit angle. The ship sits 112 units from the Earth's centre.
			this.Location = new Point2D(
				(float)(Math.Cos(this.Position) * ORBIT_RADIUS),
				(float)(Math.Sin(this.Position) * ORBIT_RADIUS)) + Core.Earth.Location;
			// Faces straight away from the Earth, so bullets fly outward.
			this.Direction = (this.Location - Core.Earth.Location).Direction;

			// A counter of 0 means ready to fire. After a shot it counts 1, 2, … and wraps 10 back
			// to 0 nine updates later. Holding fire therefore shoots every ninth update.
			if (this.fireCounter != 0)
			{
				this.fireCounter++;
				this.fireCounter %= FIRE_INTERVAL;
			}

			if (this.fireCounter == 0)
			{
				if (isFiring)
				{
					this.fireCounter++;

					PlayerBullet bullet = new PlayerBullet();
					bullet.Location = this.Location;
					bullet.Velocity = Vector2D.FromDirection(this.Direction, BULLET_SPEED);
					Core.Bullets.Add(bullet);
					shootSound.Play();
				}
			}

			if (!this.IsInvincible)
			{
				// One enemy bullet is enough to kill, so the loop stops at the first hit.
				foreach (Bullet bullet in Core.Bullets)
				{
					if ((this.Faction & bullet.Faction) == 0 && bullet.IsAlive)
					{
						if (this.Collision.IsHitWith(bullet.Collision))
						{
							bullet.Kill();
							this.Kill();
							break;
						}
					}
				}
			}
		}

		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			// While invincible, the ship is drawn only on alternate six-update spans, giving a
			// blink.
			if (!this.IsInvincible || (this.Frames / INVINCIBLE_BLINK_INTERVAL) % 2 == 0)
			{
				base.RenderImplementation(args);
			}
		}
		protected override void KillImplementation()
		{
			base.KillImplementation();
			
			// Death bursts 100 fragments that are faster and shorter-lived than the Earth's.
			for (int i = 0; i < FRAGMENTS; i++)
			{
				Fragment fragment = new Fragment(Color.Aqua, Random.Get(30));
				fragment.Location = this.Location;
				fragment.Velocity = Vector2D.FromDirection(Random.Get(), (float)(2 * Random.GetDouble() + 1));
				Core.Effects.Add(fragment);
			}

			killSound.Play();
		}
	}
}
