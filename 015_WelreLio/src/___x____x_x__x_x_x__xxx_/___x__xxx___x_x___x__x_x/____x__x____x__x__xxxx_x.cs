/*
 * Builds one string from a fixed prefix, GB.mainTitle and the entry assembly's version, then
 * passes it with true to _x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx when the command runs.
 */
using System;
using GB = WelreLio.__xxx_xxx__xx_xxxxx_____._xx___xxxx__x__xx____.__x__xx___x_xxx_____._xxxx_xx_x_.CommandStrings;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
	[__xx_____xx____x__xx__xx("Application.Documentation")]
	public class ____x__x____x__x__xxxx_x : _xxxxxxx_x__xxxx___xx {
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xx_xxx_x_xxx__x__xx_x_) {
			string s=System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
			_x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx("Oå~³ô¬¢ºkT+k3-.f¹\u009F¢\u009D©\u009B©\u009Bç½¸¬\u00ADê¬\u00AD\u0087\u009B\u0083±\u008d£h0" + GB.mainTitle + s,true);
		}
	}
}
