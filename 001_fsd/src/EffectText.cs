/*
 * Floating text effect that wraps a StaticText. Each update mirrors this object's placement onto
 * the text, lets every attached ITextEffect adjust it, then updates the text. Rendering draws only
 * the wrapped text.
 */
using System.Drawing;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	internal class EffectText : Effect
	{
		private StaticText staticText;
		private ITextEffect[] effects;

		public EffectText(string text, int fontSize, Color color, int lifeTime, params ITextEffect[] effects) : base(lifeTime)
		{
			this.staticText = new StaticText(text, fontSize, color);
			this.effects = effects;
		}

		public string Text { get { return this.staticText.Text; } set { this.staticText.Text = value; } }
		public int FontSize { get { return this.staticText.FontSize; } set { this.staticText.FontSize = value; } }
		public Color Color { get { return this.staticText.Color; } set { this.staticText.Color = value; } }
		public byte Alpha { get { return this.staticText.Alpha; } set { this.staticText.Alpha = value; } }

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			// The wrapped text does not move by itself, so the position that MovingObject advances
			// is copied over every frame.
			this.staticText.Location = this.Location;
			this.staticText.Direction = this.Direction;
			this.staticText.AbsolutePlacement = this.AbsolutePlacement;
			this.staticText.RotatedRendering = this.RotatedRendering;
			
			// Effects run before the text's own update, so their changes are in place when it
			// updates.
			foreach (ITextEffect textEffect in this.effects)
			{
				textEffect.Update(this);
			}

			this.staticText.Update(args);
		}
		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			this.staticText.Render(args);
		}
	}
}
