/*
 * A paste button: a release calls the shared controller method and then one further controller
 * method, and each draw centres one of two icons on the ArrowImage frame.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop {
	/// <summary>
	/// Draws a paste button.
	/// </summary>
	internal class PasteButton : ArrowImage {
		private Image secondaryImage;

		private Image primaryImage;

		/// <summary>
		/// Constructs this object.
		/// </summary>
		/// <param name="controller">The controller.</param>
		public PasteButton(__x__x__xxxxxxx_x__x_xx controller) : base(controller) {

			// Release rather than press triggers the action, and the shared controller method runs
			// first.
			ButtonReleased += delegate(object sender, ButtonEventArgs e) {
				this.controller.___x__xx__xx__x_xx_____();
				this.controller._xx___x____xxxx_x__();
			};
			secondaryImage = ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources.____x____x_xxx__xxx___x_.__xx__xxxxxx___x_xx_xxxx_), true);
			primaryImage = ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources.____x____x_xxx__xxx___x_.___x_x_x__x_x_x______x_x__), true);
			TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources._xx__x_x__x_x___x___x_x.__x___x_x__xx_x__x_xx_x_xxx), 0, false);
		}
		
		protected override void OnDraw(Context context, Rectangle dirtyRect) {
			base.OnDraw(context, dirtyRect);
			// Zero selects the primary icon and any other value the secondary one.
			Image image = controller._xx_xx_x__xx___x_____x_ == 0 ? primaryImage : secondaryImage;
			// The offset halves the spare space: bounds 24 wide at left 10 with a 16-wide image
			// give X = 10 + 4 = 14.
			context.DrawImage(image, Math.Round(Bounds.Left + (Bounds.Width - image.Width) / 2), Math.Round(Bounds.Top + (Bounds.Height - image.Height) / 2));
		}
	}
}
