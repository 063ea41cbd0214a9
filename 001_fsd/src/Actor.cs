/*
 * Base for faction-owned game objects that carry a collision circle and can die. Kill clears
 * IsAlive before running the subclass hook. Objects that leave range mark themselves dead.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;

namespace Full_Spectrum_Defence
{
	internal abstract class Actor : MovingObject
	{
		public Actor(Faction faction)
		{
			this.Faction = faction;
			this.IsAlive = true;
			this.Collision = new Collision(this);
		}

		public Faction Faction { get; private set; }
		public virtual bool IsAlive { get; set; }
		public Collision Collision { get; set; }

		public void Kill()
		{
			this.IsAlive = false;
			this.KillImplementation();
		}
		protected virtual void KillImplementation()
		{
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			// The collision circle records its position here, before the move below, so it keeps
			// last frame's spot for the swept hit test.
			this.Collision.Update(args);

			base.UpdateImplementation(args);

			if (!this.IsInRange())
			{
				this.IsAlive = false;
			}
		}
		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);
		}
	}
}
