using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	/// <summary>
	/// Base class for movement routines, each tied to the Invader it steers.
	/// </summary>
	abstract class Maneuver : BaseObject
	{
		public Maneuver(Invader parent)
		{
			Parent = parent;
		}

		public Invader Parent { get; set; }
	}
}
