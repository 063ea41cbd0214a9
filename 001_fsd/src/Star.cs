/*
 * A 2x2 background star in a random pale colour that flickers: every fifth frame its surface alpha
 * is set to a new random value.
 */
using System.Drawing;
using SdlDotNet.Graphics;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class Star : ExistingObject
	{
		private const int BLINK_INTERVAL = 5;

		public Star()
		{
			Surface = new Surface(2, 2);
			Surface.Fill(Color.FromArgb(
				192 + Random.Get(64), 192 + Random.Get(64), 192 + Random.Get(64)));
			Surface.AlphaBlending = true;

			RotatedRendering = false;
		}

		public byte Brightness
		{
			get
			{
				return Surface.Alpha;
			}
			set
			{
				Surface.Alpha = value;
			}
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			if (Frames % BLINK_INTERVAL == 0)
			{
				Brightness = (byte)Random.Get(255);
			}
		}
	}
}
