/*
 * A hover-highlighted button: a mouse release calls two controller methods in turn, and each draw
 * paints one of two icons over the ArrowImage frame, chosen by whether the controller's value is
 * zero.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop {
	/// <summary>
	/// Draws a combine all button.
	/// </summary>
	internal class CombineAllButton : ArrowImage {
		private Image primaryImage;
		
		private Image secondaryImage;
		
		/// <summary>
		/// Constructs this object.
		/// </summary>
		/// <param name="controller">The controller.</param>
		public CombineAllButton(__x__x__xxxxxxx_x__x_xx controller) : base(controller) {

			// The action fires on release, not press, and the controller method all three buttons
			// share runs before this button's own one.
			ButtonReleased += delegate(object sender, ButtonEventArgs e) {
				this.controller.___x__xx__xx__x_xx_____();
				this.controller.__xxx_x__x__x_x__xx_x_x();
			};
			primaryImage = ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources._x_x___x_xx___x___x_x.__xx_xx_xx_xx__x_x_____), true);
			secondaryImage = ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources._x_x___x_xx___x___x_x.___xx_xxx_xx_x______x_), true);
			TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources._xx__x_x__x_x___x___x_x.__xx___xxx_xx__x__xx_xx_x_xx), 0, false);
		}
		
		protected override void OnDraw(Context context, Rectangle dirtyRect) {
			// The base frame is painted first so the icon lands on top of it.
			base.OnDraw(context, dirtyRect);
			// Zero picks the primary icon, the same case in which the base insets the idle frame
			// horizontally.
			if (controller._xx_xx_x__xx___x_____x_ == 0)
				context.DrawImage(primaryImage, Math.Round(Bounds.Left + (Bounds.Width - primaryImage.Width) / 2), Math.Round(Bounds.Top + (Bounds.Height - primaryImage.Height) / 2));
			else
				context.DrawImage(secondaryImage, Math.Round(Bounds.Left + (Bounds.Width - primaryImage.Width) / 2), Math.Round(Bounds.Top + (Bounds.Height - primaryImage.Height) / 2));
		}
	}
}
