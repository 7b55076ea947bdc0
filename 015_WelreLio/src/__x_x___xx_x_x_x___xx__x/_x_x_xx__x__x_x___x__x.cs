/*
 * Creates a default result button plus one button for each extra label. A click records that
 * button's label as the result and closes the window, unless the overridable property refuses. The
 * default button's label can also be chosen through the action stored in a base field.
 */
using System;

using Xwt;
using Xwt.Drawing;

using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._x__xx_____x____xx_xx_x_;


namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
	public class _x_x_xx__x__x_x___x__x : __xx_x_xxxx___x__x__x___
	{
		public _x_x_xx__x__x_x___x__x ()
		{
		}

		public void _x_x_xx_xxxx__xx_xxx___(string defaultLabel, params string[] otherLabels)
		{
			__xxx___xxx_xx_xxx_xx___ = new _xx__x___x__x_x__x__x_xx (defaultLabel);
			// Because && binds tighter than ||, this holds on Windows, or on Mac with a major OS
			// version of 14 or later.
			if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows || WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac && System.Environment.OSVersion.Version.Major >= 14) {
				__xxx___xxx_xx_xxx_xx___.IsDefault = true;
			}
			__x___x_xx_xx_x_x___ = new Action (
				delegate {
					SelectResult (__xxx___xxx_xx_xxx_xx___.Label);
				}
		);
			__xxx___xxx_xx_xxx_xx___.Clicked += delegate {
				SelectResult (__xxx___xxx_xx_xxx_xx___.Label);
			};

			Button[] buttons = new Button[otherLabels.Length];
			for (int index = 0; index < buttons.Length; ++index) {
				buttons[index] = new _xx__x___x__x_x__x__x_xx (

					otherLabels [index]
				);
				// Copied on each pass so that each handler records its own button's label rather
				// than one shared value.
				string label = buttons[index].Label;
				buttons[index].Clicked += delegate {
					SelectResult (label);
				};
				_x__x_xx_x__xxxxx_xxxxx.Add (buttons [index]);
			}
		}
		public virtual bool ___x_xxx_x____x___xxx { get {
				return true;
			}
		}

		void SelectResult (string label)
		{
			// A subclass that returns false keeps the window open and leaves the result unchanged.
			if (!___x_xxx_x____x___xxx)
				return;
			_xxx__x_x_xx_x_xxxxx__xx = label;
			Close();
		}
	}
}
