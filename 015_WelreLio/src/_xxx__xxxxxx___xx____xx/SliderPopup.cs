using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class SliderPopup : _xxxx_xx__x_xxx___x_xx_x
	{
		private VSlider valueSlider;

		private const double ValueScale = 10;

		private const double SliderWidth = 28;

		private const double SliderHeight = 100;

		protected override double _x__xxxx___x_x____xx_x__ => -100;

		protected override double ___x_x_xx_____xxxx_x_x__ => -172;

		private const int PopupWidth = 200;

		private const int PopupHeight = 200;

		public override Rectangle _xx_xxx_xx___xx__x_x_
		{
			get
			{
				// Reports only the slider's 28 by 100 area at the popup's screen origin, not the
				// full 200 by 200 popup.
				return new Rectangle(base.ScreenBounds.X, base.ScreenBounds.Y, SliderWidth, SliderHeight);
			}
		}

		public SliderPopup(Widget parent, double initialValue, Action<double> onValueChanged)
			: base(parent)
		{
			BuildContent();
			InitializeValue(initialValue, onValueChanged);
		}

		private void InitializeValue(double value, Action<double> onValueChanged)
		{
			// The slider runs from 0 to 10 while callers work in 0 to 1, so the value is scaled by
			// ten; an initial 0.35 puts the thumb at 3.5.
			valueSlider.Value = value * 10.0;
			// The handler is attached after the initial value is set, so setting that value does
			// not report a change back to the caller.
			valueSlider.ValueChanged += delegate
			{
				// Scales back to 0 to 1 on every change; a thumb at 7 reports 0.7.
				onValueChanged.Invoke(valueSlider.Value / 10.0);
			};
		}

		private void BuildContent()
		{
			base.Width = 200.0;
			base.Height = 200.0;
			base.Padding = 0.0;
			Canvas canvas = new Canvas();
			base.Content = canvas;
			______xx_x__x___x_x____x slider = new ______xx_x__x___x_x____x
			{
				MinimumValue = 0.0,
				MaximumValue = 10.0,
				CanGetFocus = false
			};
			valueSlider = slider;
			// The 5-unit top and bottom margins match the 5-unit vertical offset used when the
			// slider is placed.
			valueSlider.MarginTop = (valueSlider.MarginBottom = 5.0);
			// When the flag is set, the slider moves 3 right and narrows from 28 to 20; otherwise
			// it sits at x 0 with width 28.
			canvas.AddChild(valueSlider, new Rectangle(global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? 3 : 0, 5.0, 28.0 + (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? (-8) : 0), 90.0));
		}
	}
}
