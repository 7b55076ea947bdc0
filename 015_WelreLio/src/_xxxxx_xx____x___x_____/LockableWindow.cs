/*
 * A window that reports it blocks the UI and refuses to close until a caller sets CanClose.
 */
using WelreLio;
using WelreLio.___x__x____x______xx_xxx___;
using WelreLio._xx_x___x__x__xxx___xx.___xx__xxx_x____x__xxxx_._xx_xx__x__xxx__x_;
using WelreLio._xx_x___x__x__xxx___xx.___xx__xxx_x____x__xxxx_._x___xxx_x_x__x____;
using WelreLio._xx_x___x__x__xxx___xx.___xx__xxx_x____x__xxxx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.___x__xx____x_x_x_xx_._xxxx_x_x_xx_x_;
using WelreLio.___xxxx____x___x___xx_x_.___xxxx_____;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.___xxxx____x___x___xx_x_._x___x___x__x__;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xxxx_x_x_xx_x_;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____ {
    public class LockableWindow : _xxx_x_x_xx_xxx__x______ {
		/// <summary>
		/// Defaults to false, so close requests are refused until a caller sets it to true.
		/// </summary>
		public bool CanClose {
			get;
			set;
        }

		/// <summary>
		/// Always true, whatever the window's state.
		/// </summary>
		public override bool ShouldBlockUI {
			get {
                return true;
            }
        }

		/// <summary>
		/// Returning CanClose lets a close request go ahead only once CanClose has been set to
		/// true.
		/// </summary>
		protected override bool OnCloseRequested() {
            return CanClose;
        }

    }
}
