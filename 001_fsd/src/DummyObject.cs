/*
 * An ExistingObject that adds nothing to its base class.
 */
using SdlDotNet.Graphics;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class DummyObject : ExistingObject
	{
		public DummyObject()
		{
		}
	}
}
