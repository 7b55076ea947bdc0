/*
 * Builds a dialog's buttons from label strings and closes the dialog with the label of the button
 * that was clicked. _x_x_xxx_x__xx___x__ creates the default button and one button per extra
 * label, adding the extras to an inherited collection. Every click goes through OnButton, which
 * stores the label in an inherited field and closes, unless ___xxx_xxxx__xxx__xxx_ returns false.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio;

namespace WelreLio._x_x_x_________xx_____x
{
    public class __xx__x__x_xx__x_x__xxx_ : _xxx__xxx___xx___x_xxx
    {
        public __xx__x__x_xx__x_x__xxx_() : base()
        {
        }

        //My custom method to smooth adding different buttons...
        public void _x_x_xxx_x__xx___x__(string defaultButtonText, params string[] buttonTexts)
        {

            _xx_x___x__x_xx_____xxx_ = new _xxxx__xx_xx_x__x_x____x(defaultButtonText);
            // && binds tighter than ||, so this means Windows, or macOS with major version 14 or
            // higher.
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows || WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS && System.Environment.OSVersion.Version.Major >= 14)
                _xx_x___x__x_xx_____xxx_.IsDefault = true;

            // Invoking this inherited delegate has the same effect as clicking the default button.
            _xxx__x____xxxxx_x_x__xx = delegate
            {
                OnButton(_xx_x___x__x_xx_____xxx_.Label);
            };

            _xx_x___x__x_xx_____xxx_.Clicked += delegate
            {
                OnButton(_xx_x___x__x_xx_____xxx_.Label);
            };
                        
            Button[] buttons = new Button[buttonTexts.Length];

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new _xxxx__xx_xx_x__x_x____x(buttonTexts[i]);
                // Copied into a per-iteration local so each handler reports its own label;
                // capturing i would give every handler the loop's final value.
                string btntxt = buttons[i].Label;
                buttons[i].Clicked += delegate
                {
                    OnButton(btntxt);
                };
                _x_x_____x__x_xx____xx.Add(buttons[i]);
            }

        }


        /// <summary>
        /// Returning true lets OnButton close; an override returning false keeps the dialog open on
        /// every click.
        /// </summary>
        public virtual bool ___xxx_xxxx__xxx__xxx_ { get { return true; } }

        private void OnButton(string buttonText) //This is OnButton - Event
        {
            if (!___xxx_xxxx__xxx__xxx_) //Dont close!
                return;

            // Set before Close so the label is already recorded when the dialog closes.
            _xxxxx_xxxxx_x_x___xxx__ = buttonText;
            base.Close();
        }
    }
}
