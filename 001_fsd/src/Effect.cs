/*
 * Short-lived actor with no faction, used for visuals. It marks itself dead once its frame count
 * exceeds LifeTime.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	internal abstract class Effect : Actor
	{
		public Effect(int lifeTime) : base(Faction.None)
		{
			this.LifeTime = lifeTime;
		}

		public int LifeTime { get; private set; }

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);
			if (this.LifeTime < this.Frames)
			{
				IsAlive = false;
			}
		}
	}
}
