/*
 * Game-over screen. It shows a caption, a label, the final score, and a button that leads to the
 * registration phase. The constructor sets the background dummy object's direction from the
 * player's Position, centres the standard point, mutes the second music track and shows the
 * cursor. Each update turns the background slightly and updates every element. Rendering draws the
 * background, the texts and the button, then scanlines.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class OverPhase : BasePhase
	{
		private const string CAPTION_TEXT = "game over";
		private const int CAPTION_FONT_SIZE = 96;

		private const string MESSAGE_TEXT = "your score";
		private const int MESSAGE_FONT_SIZE = 32;

		private const int SCORE_FONT_SIZE = 72;

		private const string TITLE_BUTTON_TEXT = "next";
		private const int TITLE_BUTTON_FONT_SIZE = 32;

		private StaticText captionText;

		private StaticText scoreMessage;

		private StaticText scoreValue;

		private TextButton titleButton;

		public OverPhase(Background background)
			: base(background)
		{
			ExistingObject.StandardObject = Background.DummyObject;
			ExistingObject.StandardObject.Direction = Core.Player.Position;

			ExistingObject.StandardPoint = new Point2D(
				Game.Resolution.Width / 2, Game.Resolution.Height / 2);

			captionText = new StaticText(CAPTION_TEXT, CAPTION_FONT_SIZE);
			captionText.Location = new Point2D(Game.Resolution.Width / 2,
				Game.Resolution.Height / 4);

			scoreMessage = new StaticText(MESSAGE_TEXT, MESSAGE_FONT_SIZE);
			scoreMessage.Location = new Point2D(Game.Resolution.Width / 2,
				Game.Resolution.Height / 2 - 25);

			// The score is turned into text once, here, so later changes to Core.Score do not
			// reach this screen.
			scoreValue = new StaticText(Core.Score.ToString(), SCORE_FONT_SIZE);
			scoreValue.Location = new Point2D(Game.Resolution.Width / 2,
				Game.Resolution.Height / 2 + 25);

			titleButton = new TextButton(TITLE_BUTTON_TEXT, TITLE_BUTTON_FONT_SIZE);
			titleButton.Location = new Point2D(Game.Resolution.Width / 2,
				Game.Resolution.Height * 3 / 4);
			titleButton.Pressed += titleButton_Pressed;

			// Both tracks were started with Play(true) in IntroPhase or TitlePhase's predecessor.
			// Only their volumes change here: the first plays at 96 and the second is silenced.
			Core.BGM1.Volume = 96;
			Core.BGM2.Volume = 0;

			Mouse.Visible = true;
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			Background.DummyObject.Direction += 0.001f;
			Background.Update(args);

			captionText.Update(args);
			scoreMessage.Update(args);
			scoreValue.Update(args);
			titleButton.Update(args);
		}

		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			Background.Render(args);

			captionText.Render(args);
			scoreMessage.Render(args);
			scoreValue.Render(args);
			titleButton.Render(args);

			RenderScanline(args);
		}

		private void titleButton_Pressed(object sender, System.EventArgs e)
		{
			// The same Background goes on to the next phase, so its rotation carries over
			// unchanged.
			Game.Phase = new RegisterPhase(Background);
		}
	}
}
