/*
 * Title-bar image button bound to a command handler. A click sends the handler a command built
 * from one fixed enum value, and Sensitive mirrors the handler's answer for that same command.
 */
using Xwt;
using WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class CommandButton : TitleBarImageButton {
		readonly WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x._x___xx_x_xx__xxx___xx_x commandHandler;

		public CommandButton(WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x._x___xx_x_xx__xxx___xx_x handler, string iconName, string tooltip = null)
			: base(iconName, tooltip) {
			commandHandler = handler;
			UpdateSensitivity();
			Clicked += (sender, args) => {
				commandHandler.___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
			};
		}

		/// <summary>
		/// The handler is queried only here and from the constructor, so this must be called again
		/// whenever the handler's answer may change.
		/// </summary>
		public void UpdateSensitivity() {
			Sensitive = commandHandler._xx_x_xx_____xx_x__xxx_x(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
		}
	}
}
