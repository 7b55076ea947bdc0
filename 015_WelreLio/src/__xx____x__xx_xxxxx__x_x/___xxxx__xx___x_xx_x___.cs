/*
 * Builds a dialog's buttons from a primary label and any number of extra labels, where each click
 * stores that button's label as the result and closes the dialog. The primary button can also be
 * triggered through a stored action. It becomes the default button under either of two static
 * flags, the second only when the OS major version is at least 14. A virtual property lets a
 * subclass refuse every selection.
 */
using Xwt;
using System;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class ___xxxx__xx___x_xx_x___ : ______x_xx___xx_x_xxxxx_
    {
        public ___xxxx__xx___x_xx_x___()
        {
        }

        public void _xxxx_xx_x____xx___x_xx_(string _x_xxx_xxx___x___x__, params string[] __x_x_xx__x_xxxxx_x_x__)
        {
            ______xxxxxxxx___xx___x = new ___xx__x_xxx_xx_x_x_xx_x(_x_xxx_xxx___x___x__);

            if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x ||
                (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx && 
                System.Environment.OSVersion.Version.Major >= 14))
                ______xxxxxxxx___xx___x.IsDefault = true;

            __x_xxxx__xx___x_x___x = () =>
            {
                SelectAndClose(______xxxxxxxx___xx___x.Label);
            };
            ______xxxxxxxx___xx___x.Clicked += (sender, e) =>
            {
                SelectAndClose(______xxxxxxxx___xx___x.Label);
            };

            Button[] buttons = new Button[__x_x_xx__x_xxxxx_x_x__.Length];
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new ___xx__x_xxx_xx_x_x_xx_x(__x_x_xx__x_xxxxx_x_x__[i]);
                // Copying the label into a per-iteration local makes each handler report its own
                // button; capturing i instead would read the shared loop variable after the loop
                // has finished.
                var label = buttons[i].Label;
                buttons[i].Clicked += (sender, e) =>
                {
                    SelectAndClose(label);
                };
                ____x_xx____x___xxxx_x.Add(buttons[i]);
            }
        }

        public virtual bool __xxxx_____xx____x______
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returning early leaves both the result and the open dialog unchanged, so an override
        /// returning false turns every click into a no-op.
        /// </summary>
        private void SelectAndClose(string label)
        {
            if (!__xxxx_____xx____x______)
                return;

            ___x_xxxxxxxxx_xx___xx = label;
            this.Close();
        }
    }
}
