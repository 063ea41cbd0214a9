/*
 * Object that, after the base update, adds Velocity to its location and RollingVelocity to its
 * direction each frame.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	internal abstract class MovingObject : ExistingObject
	{
		public virtual Vector2D Velocity { get; set; }
		public virtual float RollingVelocity { get; set; }

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);
			this.Location += this.Velocity;
			this.Direction += this.RollingVelocity;
		}
	}
}
