/*
 * A choice window: __xx_x____xx_x_x creates a default button plus one button per extra label. Each
 * click, and the _xx_xxxx_xxx_xx_x delegate, passes a label to Choose, which stores it in
 * _xx_x__x_x_xxxx__x_ and closes only while __xxx_x__x___x_xxxx_x is true.
 */
using System;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class _x_x_xx__x__x_xx__x_x_x : _xxx_x_x_xx_xxx__x______
    {
        /// <summary>
        /// True here; a subclass returning false makes Choose ignore clicks, so the window stays
        /// open.
        /// </summary>
        public virtual bool __xxx_x__x___x_xxxx_x
        {
            get
            {
                return true;
            }
        }

        public _x_x_xx__x__x_xx__x_x_x()
        {
        }

        public void __xx_x____xx_x_x(string defaultLabel, params string[] otherLabels)
        {
            __x__xxx_x__xx__x_x___ = new ___x___xx_xxx_xx_x__x__x(defaultLabel);
            // The default button is flagged as default only on Windows, or when
            // _x_x___xx__x_xxx_____x_ holds and the OS major version is 14 or higher.
            if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows || (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ && Environment.OSVersion.Version.Major >= 14))
            {
                __x__xxx_x__xx__x_x___.IsDefault = true;
            }

            _xx_xxxx_xxx_xx_x = delegate
            {
                Choose(__x__xxx_x__xx__x_x___.Label);
            };
            __x__xxx_x__xx__x_x___.Clicked += delegate
            {
                Choose(__x__xxx_x__xx__x_x___.Label);
            };
            Xwt.Button[] array = new Xwt.Button[otherLabels.Length];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new ___x___xx_xxx_xx_x__x__x(otherLabels[i]);
                // Copies the label into a per-iteration local so each handler keeps its own text;
                // a handler that read the shared loop index would see its final value.
                string text = array[i].Label;
                array[i].Clicked += delegate
                {
                    Choose(text);
                };
                __x___xx___x_xx_xx___xx_.Add(array[i]);
            }
        }

        private void Choose(string label)
        {
            if (__xxx_x__x___x_xxxx_x)
            {
                _xx_x__x_x_xxxx__x_ = label;
                Close();
            }
        }
    }
}
