/*
 * Text object drawn from a surface rendered by the shared font. Setting text, colour, font size or
 * antialiasing clears surfaceUpdated when the value actually changes. Each update re-renders the
 * surface while that flag is false. Setting Alpha turns antialiasing on only at full opacity. The
 * constructor creates a 1x1 surface, so Alpha can be read and set before the first render.
 */
using System.Drawing;
using SdlDotNet.Graphics;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	class StaticText : ExistingObject
	{
		private bool surfaceUpdated;

		private string _text;

		private Color _color;

		private int _fontSize;

		private bool _antialias;

		public StaticText()
			: this("", 24, Color.Black)
		{
		}

		public StaticText(string text, int fontSize)
			: this(text, fontSize, Color.White)
		{
		}

		public StaticText(string text, int fontSize, Color color)
		{
			Text = text;
			FontSize = fontSize;
			Color = color;
			RotatedRendering = false;
			AbsolutePlacement = true;

			Surface = new Surface(1, 1);
			Surface.Alpha = byte.MaxValue;
		}

		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				if (value == _text)
				{
					return;
				}

				_text = value;
				surfaceUpdated = false;
			}
		}

		public Color Color
		{
			get
			{
				return _color;
			}
			set
			{
				if (value == _color)
				{
					return;
				}

				_color = value;
				surfaceUpdated = false;
			}
		}

		public int FontSize
		{
			get
			{
				return _fontSize;
			}
			set
			{
				if (value == _fontSize)
				{
					return;
				}

				_fontSize = value;
				surfaceUpdated = false;
			}
		}

		public byte Alpha
		{
			get
			{
				return Surface.Alpha;
			}
			set
			{
				Surface.Alpha = value;
				// While fading in, antialiasing stays off until alpha reaches 255. At that point
				// the flag flips and the surface is rendered with smoothing.
				Antialias = value == byte.MaxValue;
			}
		}

		private bool Antialias
		{
			get
			{
				return _antialias;
			}
			set
			{
				if (value == _antialias)
				{
					return;
				}

				_antialias = value;
				surfaceUpdated = false;
			}
		}

		protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
		{
			base.UpdateImplementation(args);

			if (!surfaceUpdated)
			{
				SurfaceUpdate();
			}
		}

		private void SurfaceUpdate()
		{
			// The current alpha is saved before the old surface is disposed and set again on the
			// new one, so a text or colour change during a fade keeps its transparency. With no
			// surface, it starts fully opaque.
			byte alpha = byte.MaxValue;

			if (Surface != null)
			{
				alpha = Alpha;
				Surface.Dispose();
			}

			Surface = Core.GetFont(FontSize).Render(Text, Color, Antialias);
			Surface.AlphaBlending = true;
			Alpha = alpha;
		}
	}
}
