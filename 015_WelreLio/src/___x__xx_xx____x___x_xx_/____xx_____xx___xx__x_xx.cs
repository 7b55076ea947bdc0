using System;
using WelreLio;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public class ____xx_____xx___xx__x_xx : _xxx__xxx___xx___x_xxx
	{
		public ____xx_____xx___xx__x_xx() : base()
		{
		}

		public void _x_x_x_x____x_xx__xxx_x(string defaultButtonText, params string[] otherButtonTexts)
		{
			_x__xx__xx___xx__xxxx_x_ = new _xxxx__xx_xx_x__x_x____x(defaultButtonText);
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x._x___xxx_xx_x____x_ || (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.__x_xxxxxxxxx_x___xx_xxx && System.Environment.OSVersion.Version.Major >= 14))
			{
				_x__xx__xx___xx__xxxx_x_.IsDefault = true;
			}

            ___xxx_x_xxx_x_x_x_xxxxx = () =>
            {
                SelectAndClose(_x__xx__xx___xx__xxxx_x_.Label);
            };

            _x__xx__xx___xx__xxxx_x_.Clicked += (sender, e) =>
            {
                SelectAndClose(_x__xx__xx___xx__xxxx_x_.Label);
            };

            Xwt.Button[] buttons = new Xwt.Button[otherButtonTexts.Length];
			for (var i = 0; i < buttons.Length; i++)
			{
				buttons[i] = new _xxxx__xx_xx_x__x_x____x(otherButtonTexts[i]);
				string buttonLabel = buttons[i].Label;
				buttons[i].Clicked += (sender, e) =>
				{
					SelectAndClose(buttonLabel);
				};
				__xx_xxxxx_x___xx__xxx.Add(buttons[i]);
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
			if (!_xxx__xxxxx_xx____x_xx)
			{
				return;
			}
			___xx_xxx______xxx_xx_xx = buttonLabel;
			Close();
		}
	}
}
