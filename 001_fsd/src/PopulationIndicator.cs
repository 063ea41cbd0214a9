/*
 * Population gauge for the Earth. It draws a rotated "P" icon, the counting number, and a 20-slot
 * meter of live and dead "P" marks. It also shakes the shared StandardPoint while losses are still
 * counting down or population is zero. Each change made through SetValueWithEffect spawns a
 * floating red damage number at the impact point.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using System.Drawing;
using Random = VelvaLin.GameFramework.Random;

namespace Full_Spectrum_Defence
{
	internal class PopulationIndicator : Indicator
	{
		private const int DAMAGE_IMPACT = 5;
		private const int METER_LENGTH = 20;

		private StaticText iconText;
		private StaticText valueText;
		private StaticText meterAliveText;
		private StaticText meterDeadText;

		/// <summary>
		/// Population ranges from 0 to six billion, which needs the long values of Indicator.
		/// </summary>
		public PopulationIndicator()
			: base(0, 6000000000)
		{
			// Each text is placed at a fixed screen position and rotated a quarter turn.
			this.iconText = new StaticText("P", 128, System.Drawing.Color.White);
			this.iconText.AbsolutePlacement = true;
			this.iconText.RotatedRendering = true;
			this.iconText.Direction = -(float)Math.PI / 2;
			this.iconText.Location = new Point2D(
				65,
				Game.Resolution.Height - 140);
			
			this.valueText = new StaticText("", 80, System.Drawing.Color.White);
			this.valueText.AbsolutePlacement = true;
			this.valueText.RotatedRendering = true;
			this.valueText.Direction = -(float)Math.PI / 2;
			this.valueText.Location = new Point2D(
				50,
				Game.Resolution.Height / 2 - 70);

			this.meterAliveText = new StaticText("", 40, System.Drawing.Color.White);
			this.meterAliveText.AbsolutePlacement = true;
			this.meterAliveText.RotatedRendering = true;
			this.meterAliveText.Direction = -(float)Math.PI / 2;
			this.meterAliveText.Location = new Point2D(
				100,
				Game.Resolution.Height / 2 - 70);

			// The red meter is drawn at the same spot as the white one. Each of the 20 slots holds
			// a mark in exactly one of the two strings, so dead slots show as faded red.
			this.meterDeadText = new StaticText("", 40, System.Drawing.Color.Red);
			this.meterDeadText.Alpha = 128;
			this.meterDeadText.AbsolutePlacement = this.meterAliveText.AbsolutePlacement;
			this.meterDeadText.RotatedRendering = this.meterAliveText.RotatedRendering;
			this.meterDeadText.Direction = this.meterAliveText.Direction;
			this.meterDeadText.Location = this.meterAliveText.Location;
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			this.iconText.Update(args);

			// The number is right-aligned in ten characters, so digits stay put as it counts.
			this.valueText.Text = string.Format("{0, 10}", this.DisplayValue);
			this.valueText.Update(args);

			string textAlive = "";
			string textDead = "";
			// Multiplying before dividing keeps precision in integer math. Three billion gives 20
			// × 3e9 / 6e9 = 10 live slots.
			long meterCount = METER_LENGTH * this.DisplayValue / this.Maximum;
			for (int i = 0; i < METER_LENGTH; i++)
			{
				if (i < meterCount)
				{
					textAlive += "P";
					textDead += " ";
				}
				else
				{
					textAlive += " ";
					textDead += "P";
				}
			}
			this.meterAliveText.Text = textAlive;
			this.meterDeadText.Text = textDead;
			this.meterAliveText.Update(args);
			this.meterDeadText.Update(args);

			// A displayed value above Value means losses are still counting down. Jittering
			// StandardPoint by a few pixels then shakes the view; otherwise it is reset to the
			// screen centre raised by the orbit radius.
			if (this.Value < this.DisplayValue || this.Value == 0)
			{
				ExistingObject.StandardPoint = new Point2D(
					Game.Resolution.Width / 2 + Random.Get(-5, 5 + 1),
					Game.Resolution.Height / 2 + Random.Get(-5, 5 + 1) - Player.ORBIT_RADIUS);
			}
			else
			{
				ExistingObject.StandardPoint = new Point2D(
					Game.Resolution.Width / 2,
					Game.Resolution.Height / 2 - Player.ORBIT_RADIUS);
			}
		}
		protected override void RenderImplementation(SdlDotNetRenderArgs args)
		{
			base.RenderImplementation(args);

			this.iconText.Render(args);
			this.valueText.Render(args);
			this.meterAliveText.Render(args);
			this.meterDeadText.Render(args);
		}

		public override void SetValueWithEffect(long delta, Point2D location)
		{
			base.SetValueWithEffect(delta, location);

			// The number lives 30 updates, fading while its font grows by 1 each update. It is
			// placed in world space at the impact location.
			EffectText effect = new EffectText(
				"P" + Math.Abs(delta).ToString(), 24, Color.Red, 30, new FadeOut(), new Zoom(1));
			effect.RotatedRendering = false;
			effect.AbsolutePlacement = false;
			effect.Location = location;
			Core.Effects.Add(effect);
		}
	}
}
