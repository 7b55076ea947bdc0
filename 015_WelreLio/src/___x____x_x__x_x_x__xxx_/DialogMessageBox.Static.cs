using System;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class DialogMessageBox : WelreLio._xx_x_xx___xxxx_xxxxxx_x._x_x__x____x_x_xx_xx_x_
    {
        public DialogMessageBox()
        {
        }

        public void SetButtons(string defaultLabel, params string[] otherLabels)
        {
            _x__xx__xx___xx__xxxx_x_ = new WelreLio.Widgets.StyledButton(defaultLabel);
            if (WelreLio.____x___xxxxx_x_xx_xxxx.___x_xx___xxxxxxx_xxx__x._______x_x_xx___xxx_x_x || (WelreLio.____x___xxxxx_x_xx_xxxx.___x_xx___xxxxxxx_xxx__x._x_x__xx_____x____xxxxx_ && System.Environment.OSVersion.Version.Major >= 14)) _x__xx__xx___xx__xxxx_x_.IsDefault = true;
            ___xxx_x_xxx_x_x_x_xxxxx = () =>
            {
                CloseWithResult(_x__xx__xx___xx__xxxx_x_.Label);
            };

            _x__xx__xx___xx__xxxx_x_.Clicked += (sender, e) =>
            {
                CloseWithResult(_x__xx__xx___xx__xxxx_x_.Label);
            };
            Button[] buttons = new Button[otherLabels.Length];

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new WelreLio.Widgets.StyledButton(otherLabels[i]);
                string label = buttons[i].Label;
                buttons[i].Clicked += (sender, e) =>
                {
                    CloseWithResult(label);
                };
                __xx_xxxxx_x___xx__xxx.Add(buttons[i]);
            }
        }

        virtual public bool CanClose
        {
            get { return true; }
        }

        void CloseWithResult(string result)
        {
            if (!CanClose) return;

            ___xx_xxx______xxx_xx_xx = result;

            Close();
        }
    }
}
