/*
 * First phase of the game. Over the first 60 frames a centred string spins one full turn while
 * fading in. It then holds for 240 frames, and its text changes at two set frames. After that, or
 * as soon as the primary mouse button is down, both music tracks start and the title phase takes
 * over with the same background. Each frame also turns the shared background a little. Rendering
 * draws the background, then the text, then scanlines.
 */
using SdlDotNet.Core;
using SdlDotNet.Input;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class IntroPhase : BasePhase
	{
		private const string INTRO_STRING = "taltara presents";
		private const int INTRO_SIZE = 48;
		private const int INTRO_SPIN_FRAMES = 60;
		private const int INTRO_SPIN_COUNT = 1;
		private const int INTRO_STOP_FRAMES = 240;

		private StaticText introText;

		public IntroPhase()
			: base(new Background())
		{
			// These statics are shared by every ExistingObject, and OverPhase assigns them again
			// in its own constructor.
			ExistingObject.StandardObject = Background.DummyObject;
			ExistingObject.StandardPoint = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height / 2);
			ExistingObject.StandardDirection = (float)-(System.Math.PI / 2);

			introText = new StaticText(INTRO_STRING, INTRO_SIZE);
			introText.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height / 2);
			introText.RotatedRendering = true;
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			if (VelvaLin.GameFramework.SdlDotNet.Mouse.GetButtonState(MouseButton.PrimaryButton) == 1)
			{
				Core.BGM1.Play(true);
				Core.BGM2.Play(true);
				Game.Phase = new TitlePhase(Background);
			}

			Background.DummyObject.Direction += 0.001f;
			Background.Update(args);

			if (Frames <= INTRO_SPIN_FRAMES)
			{
				// Direction runs linearly from 0 to 2π and alpha from 0 to 255. For example, at
				// frame 30 the text is turned by π and alpha is 255*30/60 = 127.
				introText.Direction = (float)(Frames / (double)INTRO_SPIN_FRAMES * 2 * System.Math.PI);
				introText.Alpha = (byte)(255 * Frames / INTRO_SPIN_FRAMES);
			}
			else if (Frames <= INTRO_SPIN_FRAMES + INTRO_STOP_FRAMES)
			{
				// The text changes only on exact frames: 60 + 240*3/10 = 132, then 60 + 240*4/10 =
				// 156.
				if (Frames == (INTRO_SPIN_FRAMES + INTRO_STOP_FRAMES * 3 / 10))
				{
					introText.Text = "う taltara presents  ";
				}
				else if (Frames == (INTRO_SPIN_FRAMES + INTRO_STOP_FRAMES * 4 / 10))
				{
					introText.Text = "う taltara presents う";
				}
			}
			else
			{
				// After frame 300 this does the same switch as the mouse-click path above.
				Core.BGM1.Play(true);
				Core.BGM2.Play(true);
				Game.Phase = new TitlePhase(Background);
			}

			introText.Update(args);
		}

		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			Background.Render(args);
			introText.Render(args);

			// Scanlines are drawn last, so they lie over everything else.
			RenderScanline(args);
		}
	}
}
