/*
 * Circular hit area attached to an actor. It tests for contact along the straight path both
 * circles took since the previous update, not only at their current positions, so fast objects
 * cannot pass through each other between frames. Each update stores the current location for the
 * next test.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics.Primitives;
using SdlDotNet.Graphics;

namespace Full_Spectrum_Defence
{
	internal sealed class Collision : ChildObject
	{
		private Point2D previousLocation;

		public Collision() : this(null) { }
		public Collision(ExistingObject parent) : base(parent) { }

		public float Radius { get; set; }

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			this.previousLocation = this.Location;
		}
		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			Circle circle = new Circle(System.Drawing.Point.Round(this.ScreenLocation), (short)this.Radius);
			args.Screen.Draw(circle, System.Drawing.Color.Red, false, false);
		}

		public bool IsHitWith(Collision opponent)
		{
			VirtualCollision collisionA = new VirtualCollision(this);
			VirtualCollision collisionB = new VirtualCollision(opponent);

			if (collisionA.Velocity == collisionB.Velocity)
			{
				return collisionA.IsHitWith(collisionB);
			}

			// The step is the combined radius divided by the relative speed, so the gap between
			// samples is never wider than a hit. For example, radii 3 and 2 with a relative speed
			// of 20 give steps of 0.25 of the frame.
			float step = (collisionA.Radius + collisionB.Radius) / (collisionA.Velocity - collisionB.Velocity).Length;
			float time = 0.0F;

			while (time < 1.0F)
			{
				// The last step is clipped so the sweep ends exactly at the current positions.
				if (1.0F < time + step)
				{
					step = 1.0F - time;
				}
				time += step;

				collisionA.Location += step * collisionA.Velocity;
				collisionB.Location += step * collisionB.Velocity;

				if (collisionA.IsHitWith(collisionB))
				{
					return true;
				}
			}

			return false;
		}

		private struct VirtualCollision
		{
			public Point2D Location;
			public Vector2D Velocity;
			public float Radius;
			
			public VirtualCollision(Collision source)
			{
				// Before the first counted frame there is no stored previous location, so the
				// circle is treated as standing still.
				if (source.Frames != 0)
				{
					this.Location = source.previousLocation;
					this.Velocity = source.Location - source.previousLocation;
				}
				else
				{
					this.Location = source.Location;
					this.Velocity = new Vector2D();
				}

				this.Radius = source.Radius;
			}

			public bool IsHitWith(VirtualCollision opponent)
			{
				return Math.Pow(this.Location.X - opponent.Location.X, 2) + Math.Pow(this.Location.Y - opponent.Location.Y, 2) < Math.Pow(this.Radius + opponent.Radius, 2);
			}
		}
	}
}
