/*
 * Builds a dialog with one default button and any number of extra buttons, each labelled from
 * SetButtons' arguments. Every button click, and the action stored in _x______xxxx_xx_xxxxx__x,
 * goes through CloseWith. CloseWith writes the chosen label into __xxxxxx_x___x_______xx and then
 * closes the dialog. A subclass can override CanClose to keep the dialog open. In that case the
 * result is not written either.
 */
using System;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class DialogMessageBox : __xxxxxx__xxxxx___x_x_xx
    {
        public DialogMessageBox()
        {
        }

        public void SetButtons(string defaultLabel, params string[] otherLabels)
        {
            _xxxx__xxx_xx_x__xx_xxx = new _x_x__xx_xxx_xx__x___x_(defaultLabel);
            // IsDefault is set only when the first static flag holds, or when the second holds and
            // the OS major version is 14 or higher.
            if (WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx || (WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x.___xxxx__xxx_xx_xxxxx_x && System.Environment.OSVersion.Version.Major >= 14)) _xxxx__xxx_xx_x__xx_xxx.IsDefault = true;
            _x______xxxx_xx_xxxxx__x = () =>
            {
                CloseWith(_xxxx__xxx_xx_x__xx_xxx.Label);
            };

            _xxxx__xxx_xx_x__xx_xxx.Clicked += (sender, e) =>
            {
                CloseWith(_xxxx__xxx_xx_x__xx_xxx.Label);
            };
            Button[] buttons = new Button[otherLabels.Length];

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new _x_x__xx_xxx_xx__x___x_(otherLabels[i]);
                // Copying the label into a local gives each handler its own button's text, rather
                // than a reference to the shared array slot.
                string label = buttons[i].Label;
                buttons[i].Clicked += (sender, e) =>
                {
                    CloseWith(label);
                };
                ______x__x_____xxx____xx.Add(buttons[i]);
            }
        }

        virtual public bool CanClose
        {
            get { return true; }
        }

        void CloseWith(string result)
        {
            // The check comes before the result is written, so a refused close leaves any earlier
            // result unchanged.
            if (!CanClose) return;

            __xxxxxx_x___x_______xx = result;

            Close();
        }
    }
}
