/*
 * Circling approach: each update sets the parent's velocity so it moves around the Earth while
 * closing in, and turns it to face along the outward line from the Earth.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class RoundManeuver : Maneuver
	{
		public RoundManeuver(Invader parent, float roundSpeed, float reachSpeed)
			: base(parent)
		{
			RoundSpeed = roundSpeed;
			ReachSpeed = reachSpeed;
		}

		public float RoundSpeed { get; set; }

		public float ReachSpeed { get; set; }

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			Vector2D from = Parent.Location - Core.Earth.Location;
			Vector2D position = from;
			// Dividing by the distance makes RoundSpeed roughly an arc length per update. At
			// distance 200, a RoundSpeed of 2 turns 0.01 radians, and a ReachSpeed of 1 then
			// leaves the invader at 199.
			position.Direction += RoundSpeed / position.Length;
			position.Length -= ReachSpeed;
			// The velocity is the step from the old offset to the new one, so the move lands
			// exactly on the new point.
			Parent.Velocity = position - from;
			Parent.Direction = position.Direction;
		}
	}
}
