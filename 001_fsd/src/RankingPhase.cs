/*
 * Ranking screen. The constructor builds one text row per saved ranking record, plus a header row,
 * and stacks them down the screen. A caption sits at the top and a button at the bottom returns to
 * the title phase. Rows are built only once, so they show the ranking as it was when the phase was
 * created. Each update turns the shared background and updates every element. Rendering draws them
 * over the background and finishes with scanlines.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class RankingPhase : BasePhase
	{
		private const string CAPTION_TEXT = "ranking";
		private const int CAPTION_FONT_SIZE = 96;

		private const string TITLE_BUTTON_TEXT = "return to title";
		private const int TITLE_BUTTON_FONT_SIZE = 32;

		private const int RANKING_FONT_SIZE = 42;
		private const int RANKING_ITEM_PADDING = 15;

		private StaticText captionText;

		private TextButton titleButton;

		private System.Collections.Generic.List<StaticText> recordTexts;

		public RankingPhase(Background background)
			: base(background)
		{
			captionText = new StaticText(CAPTION_TEXT, CAPTION_FONT_SIZE);
			captionText.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height / 10);

			titleButton = new TextButton(TITLE_BUTTON_TEXT, TITLE_BUTTON_FONT_SIZE);
			titleButton.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height * 9 / 10);
			titleButton.Pressed += titleButton_Pressed;

			recordTexts = new System.Collections.Generic.List<StaticText>();

			// Starting at -1 adds the header row, so the loop runs Ranking.Count + 1 times. With
			// an empty ranking, only the header is shown.
			for (int i = -1; i < Core.SaveData.Ranking.Count; i++)
			{
				string rankText;
				string nameText;
				string scoreText;

				if (i == -1)
				{
					rankText = "rank";
					nameText = "name";
					scoreText = "score";
				}
				else
				{
					// Rank numbers start at 1 while list indices start at 0.
					rankText = Ranking.GetRankString(i + 1);
					nameText = Core.SaveData.Ranking[i].Name;
					scoreText = Core.SaveData.Ranking[i].Score.ToString();
				}

				// Rank is right-aligned in 4 characters, name left-aligned in 10 and score
				// right-aligned in 8. A name longer than 10 is not cut and pushes the score to the
				// right.
				string text = string.Format("{0, 4} {1, -10} {2, 8}", rankText,
					nameText, scoreText);

				StaticText recordText = new StaticText(text, RANKING_FONT_SIZE);
				// Row k (the header is k = 0) is placed at y = (font height + 15) * k + 120. For
				// example, with a 50-pixel font height the first record sits at 65 + 120 = 185.
				recordText.Location = new Point2D(Game.Resolution.Width / 2,
					(Core.GetFont(RANKING_FONT_SIZE).Height + RANKING_ITEM_PADDING) * (i + 1) + 120);

				recordTexts.Add(recordText);
			}
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			Background.DummyObject.Direction += 0.001f;
			Background.Update(args);

			captionText.Update(args);
			titleButton.Update(args);

			foreach (StaticText recordText in recordTexts)
			{
				recordText.Update(args);
			}
		}

		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			Background.Render(args);

			captionText.Render(args);
			titleButton.Render(args);

			foreach (StaticText recordText in recordTexts)
			{
				recordText.Render(args);
			}

			RenderScanline(args);
		}

		private void titleButton_Pressed(object sender, System.EventArgs e)
		{
			Game.Phase = new TitlePhase(Background);
		}
	}
}
