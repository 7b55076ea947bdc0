/*
 * Builds a dialog with one default button and extra buttons from the given texts; pressing any of
 * them records that button's label and closes the dialog through SelectAndClose, unless the
 * overridable gate property returns false.
 */
using System;
using WelreLio;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public class ____xx_____xx___xx__x_xx : __x_xxx__x_x__x____x_
	{
		public ____xx_____xx___xx__x_xx() : base()
		{
		}

		public void _x_x_x_x____x_xx__xxx_x(string defaultButtonText, params string[] otherButtonTexts)
		{
			__x____x_x__xx_x_xx_xx_x = new __x__x____x___xxx_x____x(defaultButtonText);
			// The default flag is set when the first static flag is true, or when the second flag
			// is true and the OS major version is 14 or higher.
			if (WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_._x_x_x_x_x__xx_xx__ || (WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_.__xxxx___x_x_x__x_x_x_xx && System.Environment.OSVersion.Version.Major >= 14))
			{
				__x____x_x__xx_x_xx_xx_x.IsDefault = true;
			}

            // This delegate selects the default label just as clicking the default button does.
            _x_xx____x_xxx_x_xxx__x = () =>
            {
                SelectAndClose(__x____x_x__xx_x_xx_xx_x.Label);
            };

            __x____x_x__xx_x_xx_xx_x.Clicked += (sender, e) =>
            {
                SelectAndClose(__x____x_x__xx_x_xx_xx_x.Label);
            };

            Xwt.Button[] buttons = new Xwt.Button[otherButtonTexts.Length];
			for (var i = 0; i < buttons.Length; i++)
			{
				buttons[i] = new __x__x____x___xxx_x____x(otherButtonTexts[i]);
				// Copied per iteration so each handler closes over its own button's label.
				string buttonLabel = buttons[i].Label;
				buttons[i].Clicked += (sender, e) =>
				{
					SelectAndClose(buttonLabel);
				};
				______xx_xx_____x_xx___.Add(buttons[i]);
			}


		}


		public virtual bool _xxx__xxxxx_xx____x_xx
		{
			get {
				return true;
			}
		}

		void SelectAndClose(string buttonLabel)
		{
			// A subclass returning false makes every button click leave both the stored label and
			// the dialog unchanged.
			if (!_xxx__xxxxx_xx____x_xx)
			{
				return;
			}
			__x_xxxxxx__x__xxx__xxxx = buttonLabel;
			Close();
		}
	}
}
