using Xwt;
using System;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class ___xxxx__xx___x_xx_x___ : WelreLio._xx_x_xx___xxxx_xxxxxx_x._x_x__x____x_x_xx_xx_x_
    {
        public ___xxxx__xx___x_xx_x___()
        {
        }

        public void _xxxx_xx_x____xx___x_xx_(string _x_xxx_xxx___x___x__, params string[] __x_x_xx__x_xxxxx_x_x__)
        {
            _x__xx__xx___xx__xxxx_x_ = new WelreLio.Widgets.StyledButton(_x_xxx_xxx___x___x__);

            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x._x___xxx_xx_x____x_ ||
                (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.__x_xxxxxxxxx_x___xx_xxx && 
                System.Environment.OSVersion.Version.Major >= 14))
                _x__xx__xx___xx__xxxx_x_.IsDefault = true;

            ___xxx_x_xxx_x_x_x_xxxxx = () =>
            {
                SelectAndClose(_x__xx__xx___xx__xxxx_x_.Label);
            };
            _x__xx__xx___xx__xxxx_x_.Clicked += (sender, e) =>
            {
                SelectAndClose(_x__xx__xx___xx__xxxx_x_.Label);
            };

            Button[] buttons = new Button[__x_x_xx__x_xxxxx_x_x__.Length];
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new WelreLio.Widgets.StyledButton(__x_x_xx__x_xxxxx_x_x__[i]);
                var label = buttons[i].Label;
                buttons[i].Clicked += (sender, e) =>
                {
                    SelectAndClose(label);
                };
                __xx_xxxxx_x___xx__xxx.Add(buttons[i]);
            }
        }

        public virtual bool __xxxx_____xx____x______
        {
            get
            {
                return true;
            }
        }

        private void SelectAndClose(string label)
        {
            if (!__xxxx_____xx____x______)
                return;

            ___xx_xxx______xxx_xx_xx = label;
            this.Close();
        }
    }
}
