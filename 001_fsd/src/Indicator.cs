/*
 * Bounded gauge whose Value is clamped to Minimum through Maximum. Its DisplayValue chases Value,
 * closing half the gap plus one each update, so the shown number counts smoothly.
 */
using System;
using System.Linq;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	internal abstract class Indicator : BaseObject
	{
		private long _value;

		public Indicator(long min, long max)
		{
			this.Minimum = min;
			this.Maximum = max;
		}

		public long Value
		{
			get
			{
				return this._value;
			}
			set
			{
				if (value < this.Minimum)
				{
					this._value = this.Minimum;
				}
				else if (this.Maximum < value)
				{
					this._value = this.Maximum;
				}
				else
				{
					this._value = value;
				}
			}
		}
		protected long DisplayValue { get; private set; }
		public long Minimum { get; private set; }
		public long Maximum { get; private set; }

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			long delta = this.Value - this.DisplayValue;
			// A gap of 100 moves 51 and then 25. A gap of 1 closes in one step, so the display
			// always lands exactly on Value.
			long absDelta = Math.Min(Math.Abs(delta), (long)(0.5 * Math.Abs(delta) + 1));
			this.DisplayValue += Math.Sign(delta) * absDelta;
		}
		public void CountSkip()
		{
			// Jumps the display straight to Value, skipping the count.
			this.DisplayValue = this.Value;
		}
		public virtual void SetValueWithEffect(long delta, Point2D location)
		{
			this.Value += delta;
		}
	}
}
