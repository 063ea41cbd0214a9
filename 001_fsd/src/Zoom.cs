/*
 * Text effect that changes the font size by a fixed amount each update, clamped at zero so a
 * negative rate shrinks text away.
 */
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	internal class Zoom : ITextEffect
	{
		private int zoomVelocity;

		public Zoom(int zoomVelocity)
		{
			this.zoomVelocity = zoomVelocity;
		}

		public void Update(EffectText effectText)
		{
			effectText.FontSize += this.zoomVelocity;
			if (effectText.FontSize < 0)
			{
				effectText.FontSize = 0;
			}
		}
	}
}
