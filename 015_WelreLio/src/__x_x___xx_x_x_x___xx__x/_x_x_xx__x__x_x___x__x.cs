using System;

using Xwt;
using Xwt.Drawing;

using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._x__xx_____x____xx_xx_x_;


namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
	public class _x_x_xx__x__x_x___x__x : _xxx__xxx___xx___x_xxx
	{
		public _x_x_xx__x__x_x___x__x ()
		{
		}

		public void _x_x_xx_xxxx__xx_xxx___(string defaultLabel, params string[] otherLabels)
		{
			_x__xx__xx___xx__xxxx_x_ = new _xxxx__xx_xx_x__x_x____x (defaultLabel);
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x._x___xxx_xx_x____x_ || WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.__x_xxxxxxxxx_x___xx_xxx && System.Environment.OSVersion.Version.Major >= 14) {
				_x__xx__xx___xx__xxxx_x_.IsDefault = true;
			}
			___xxx_x_xxx_x_x_x_xxxxx = new Action (
				delegate {
					SelectResult (_x__xx__xx___xx__xxxx_x_.Label);
				}
		);
			_x__xx__xx___xx__xxxx_x_.Clicked += delegate {
				SelectResult (_x__xx__xx___xx__xxxx_x_.Label);
			};

			Button[] buttons = new Button[otherLabels.Length];
			for (int index = 0; index < buttons.Length; ++index) {
				buttons[index] = new _xxxx__xx_xx_x__x_x____x (

					otherLabels [index]
				);
				string label = buttons[index].Label;
				buttons[index].Clicked += delegate {
					SelectResult (label);
				};
				__xx_xxxxx_x___xx__xxx.Add (buttons [index]);
			}
		}
		public virtual bool ___x_xxx_x____x___xxx { get {
				return true;
			}
		}

		void SelectResult (string label)
		{
			if (!___x_xxx_x____x___xxx)
				return;
			___xx_xxx______xxx_xx_xx = label;
			Close();
		}
	}
}
