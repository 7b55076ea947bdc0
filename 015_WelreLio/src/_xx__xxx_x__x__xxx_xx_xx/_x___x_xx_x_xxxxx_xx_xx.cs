/*
 * Base for button dialogs: ___x__x___x_x_xx__x__ creates a default button and one button for each
 * extra label. Every click, and the _xxxx_x_xx_xx_x_xx__x action, calls CloseWith, which stores
 * the chosen label in __x__xx_xxxxx____xxx__x_ and closes.
 */
using System;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class _x___x_xx_x_xxxxx_xx_xx : __x_x_xxxxxxxxx__xxx_x_x
    {
        public _x___x_xx_x_xxxxx_xx_xx() : base()
        {
        }

        public void ___x__x___x_x_xx__x__(string defaultButtonLabel, params string[] otherButtonLabels)
        {
            __xx_xxxx__xx__x_xx_xx_x = new __xxx_____x___x_xx_xx_x(defaultButtonLabel);
            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows || (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs && Environment.OSVersion.Version.Major >= 14))
            {
                __xx_xxxx__xx__x_xx_xx_x.IsDefault = true;
            }

            _xxxx_x_xx_xx_x_xx__x = () =>
            {
                CloseWith(
                    __xx_xxxx__xx__x_xx_xx_x.Label
                );
            };
            __xx_xxxx__xx__x_xx_xx_x.Clicked += (ss, ee) =>
            {
                CloseWith(
                    __xx_xxxx__xx__x_xx_xx_x.Label
                );
            };

            var buttons = new Xwt.Button[otherButtonLabels.Length];
            for (int index = 0; index < buttons.Length; index++)
            {
                buttons[index] = new __xxx_____x___x_xx_xx_x(otherButtonLabels[index]);
                // The label is copied into a variable declared inside the loop, so each handler
                // captures its own label. Capturing index would see its final value, Length, at
                // click time.
                string buttonLabel = buttons[index].Label;

                buttons[index].Clicked += (ss, ee) =>
                {
                    CloseWith(
                        buttonLabel
                    );
                };
                _x__x_xxxxx_x_x_x_x__x.Add(buttons[index]);
            }
        }
        /// <summary>
        /// An override that returns false makes every button leave the dialog open and the stored
        /// label unchanged.
        /// </summary>
        public virtual bool CanClose => true;
        void CloseWith(string label)
        {
            if (!CanClose)
            {
                return;
            }
            __x__xx_xxxxx____xxx__x_ = label;
            base.Close();
        }
    }
}
