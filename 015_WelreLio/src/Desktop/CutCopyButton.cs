/*
 * A button that acts as either cut or copy, fixed once by the constructor flag: a release calls
 * the shared controller method and then one of two action methods, and each draw centres one of
 * two icons on the ArrowImage frame.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop {
	/// <summary>
	/// Draws a cut-copy button.
	/// </summary>
	internal class CutCopyButton : ArrowImage {
		private Image primaryImage;

		private Image secondaryImage;

		private bool isCut;

		/// <summary>
		/// Constructs this object.
		/// </summary>
		/// <param name="controller">The controller.</param>
		/// <param name="cut">Whether this is cut rather than copy.</param>
		public CutCopyButton(__x__x__xxxxxxx_x__x_xx controller, bool cut) : base(controller) {

			// The handler reads isCut only when a release happens, so setting the field after
			// subscribing still takes effect.
			ButtonReleased += delegate(object sender, ButtonEventArgs e) {
				this.controller.___x__xx__xx__x_xx_____();
				if (isCut)
					this.controller.___xx___xxxx___xxx_x__x_();
				else
					this.controller._xx_____xx__x_x_xx_x_x_();
			};
			isCut = cut;
			// The flag also picks which icon pair and which tooltip resource are loaded, and
			// nothing here changes them later.
			if (cut) {
				primaryImage = ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources.____x_x_xxx_x__xxx_x_x__.__xx_x_xx_x___x____xx), true);
				secondaryImage = ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources.____x_x_xxx_x__xxx_x_x__.___x_x_x__x_x_x______x_x__), true);
			} else {
				primaryImage = ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources.____x_x_xxx_x__xxx_x_x__.____xx_x_xx____x_x_x___x__), true);
				secondaryImage = ___x_xx___xxxxxxx__x_x_._x___xx_____x_xx__x____x(_x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources.____x_x_xxx_x__xxx_x_x__.____xx_x_xx____x_x_x___x__), true);
			}
			TooltipText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(cut ? _x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources.____x____xx___x___x_xxx___x.__xxx_xx___xx_xxxxx_x) : _x__x____x_xxx___x___xxx_x_x.__x_x___xxx_x_x_x_xx_x(Resources._x_x_x_x__x__xx___x__x_.___xx___x_x_x__x_xx_x_x), 0, false);
		}

		protected override void OnDraw(Context context, Rectangle dirtyRect) {
			base.OnDraw(context, dirtyRect);
			// The controller's value is read on every draw, so the icon follows it whenever a
			// redraw is queued.
			Image image = controller._xx_xx_x__xx___x_____x_ == 0 ? primaryImage : secondaryImage;
					// With bounds left 0 and width 25 and a 16-wide image, X is Math.Round(4.5),
					// which is 4 because Math.Round rounds halves to even, keeping the icon on
					// whole pixels.
					context.DrawImage(image, Math.Round(Bounds.Left + (Bounds.Width - image.Width) / 2), Math.Round(Bounds.Top + (Bounds.Height - image.Height) / 2));
		}
	}
}
