/*
 * Small square particle that drifts and fades. Its alpha drops linearly from 255 over its
 * lifetime; for example, lifetime 90 at frame 45 gives 127.
 */
using System.Drawing;

namespace Full_Spectrum_Defence
{
	internal class Fragment : Effect
	{
		private const int SIZE = 10;

		public Fragment(Color color, int lifeTime)
			: base(lifeTime)
		{
			this.Surface = new SdlDotNet.Graphics.Surface(Fragment.SIZE, Fragment.SIZE);
			this.Surface.Fill(color);
			this.Surface.AlphaBlending = true;
			this.RotatedRendering = false;
		}

		protected override void UpdateImplementation(VelvaLin.GameFramework.SdlDotNet.SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			this.Surface.Alpha = (byte)(255 * (1.0 - (double)this.Frames / this.LifeTime));
		}
	}
}
