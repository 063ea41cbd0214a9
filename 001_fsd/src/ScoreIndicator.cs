/*
 * Score readout built on the framework Indicator, limited to 0 through 99999999. Each update
 * formats the base class's DisplayValue into a large rotated text near the right edge. Each
 * scoring call also spawns a fading, zooming number at the hit location in the shared effects
 * list.
 */
using System.Drawing;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class ScoreIndicator : Indicator
	{
		private const int DIGITS = 8;

		private StaticText valueText;

		public ScoreIndicator()
			: base(0, 99999999)
		{
			valueText = new StaticText();
			valueText.RotatedRendering = true;
			valueText.AbsolutePlacement = true;
			// A quarter turn makes the text run vertically down the right side.
			valueText.Direction = (float)(System.Math.PI / 2f);
			valueText.Location = new Point2D(Game.Resolution.Width - 50, Game.Resolution.Height / 2);
			valueText.FontSize = 80;
			valueText.Color = Color.White;
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			// The format becomes "score {0, 8}", which right-aligns the value in eight characters.
			// For example, 1234 becomes four spaces followed by 1234.
			valueText.Text = string.Format("score {0, " + DIGITS + "}", DisplayValue);
			valueText.Update(args);
		}

		protected override void RenderImplementation(
			SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			valueText.Render(args);
		}

		public override void SetValueWithEffect(long delta, VelvaLin.GameFramework.Point2D location)
		{
			base.SetValueWithEffect(delta, location);
			EffectText effect = new EffectText(delta.ToString(), 24, Color.White, 30,
				new FadeOut(), new Zoom(1));
			effect.RotatedRendering = false;
			effect.AbsolutePlacement = false;
			effect.Location = location;
			Core.Effects.Add(effect);
		}
	}
}
