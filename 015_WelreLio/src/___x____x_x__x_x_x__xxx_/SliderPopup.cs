/*
 * Shows a small popup with one vertical slider that edits a value in the range 0 to 1. The slider
 * itself runs from 0 to 10, and its value is scaled on the way in and out.
 */
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xx_xx_x__xx______x____x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
	public class SliderPopup : RoundedPopupWindow {
		VSlider slider;
		const double ScaleFactor = 10;
		const double SliderWidth = 28;
		const double SliderHeight = 100;

		const int PopupWidth = 200;
		const int PopupHeight = 200;

		/// <summary>
		/// Taken from the 200×200 popup size, these leave 100 and 28, the slider's own height and
		/// width.
		/// </summary>
		protected override double HeightAdjustment { get { return -SliderHeight; } }
		protected override double WidthAdjustment { get { return -172; } }
		public SliderPopup(Widget anchor, double initialValue, System.Action<double> onValueChanged) : base(anchor) {
			InitializeLayout();
			InitializeSlider(initialValue, onValueChanged);
		}

		void InitializeSlider(double initialValue, System.Action<double> onValueChanged) {
			// An initial value of 0.35 puts the slider at 3.5. Each change reports the slider
			// value divided by 10 back to the caller.
			slider.Value = initialValue * ScaleFactor;
			slider.ValueChanged += (sender, e) => onValueChanged(slider.Value / ScaleFactor);
		}

		void InitializeLayout() {
			Width = PopupWidth;
			Height = PopupHeight;
			Padding = new WidgetSpacing(0);
			Canvas canvas = new Canvas();
			Content = canvas;
			slider = new ___xx__x__xxxxx_x______x() { MinimumValue = 0, MaximumValue = ScaleFactor, CanGetFocus = false };
			slider.MarginTop = slider.MarginBottom = 5;
			// The slider starts 5 down and is 90 high. On Windows it is inset 3 and is 20 wide,
			// elsewhere 28 wide.
			canvas.AddChild(slider, new Rectangle(WelreLio.Core.ClientInfo.IsWindows ? 3 : 0, 5, SliderWidth - (WelreLio.Core.ClientInfo.IsWindows ? 8 : 0), SliderHeight - 10));
		}

		/// <summary>
		/// The rectangle covers only the 28×100 slider area at the popup's screen position, not the
		/// full 200×200 window.
		/// </summary>
		public override Rectangle DismissOutsideThisRect => new Rectangle(ScreenBounds.X, ScreenBounds.Y, SliderWidth, SliderHeight);
	}
}
