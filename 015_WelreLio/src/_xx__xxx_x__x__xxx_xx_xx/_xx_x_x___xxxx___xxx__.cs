/*
 * Builds an image button tied to a command manager. A click passes a new ___xxxxx____x_____xxx__x
 * for ___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx to commandManager.____xx____xxx_x_xx__x_, and
 * sensitivity comes from the manager's answer for the same command.
 */
using System;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
	public class _xx_x_x___xxxx___xxx__ : _x___xxx____xxxx__x_x__x {
		private readonly WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ commandManager;
		public _xx_x_x___xxxx___xxx__(WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ manager, string imageName, string tooltip = null) : base(imageName, tooltip) {
			// commandManager must be set before the sensitivity check below reads it.
			commandManager = manager;
			_x__xxx__xxx__x___x___();
			_xx__xxxx_xxx_x_xxxx__x += new EventHandler<EventArgs>((object sender, System.EventArgs args) => {
				commandManager.____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
				return;
			});
		}
		/// <summary>
		/// Sensitivity is read only here and in the constructor, so call this again whenever the
		/// manager's answer may have changed.
		/// </summary>
		public void _x__xxx__xxx__x___x___() {
			Sensitive = commandManager.______xxxxxx_xx__x_xx__(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
		}
	}
}
