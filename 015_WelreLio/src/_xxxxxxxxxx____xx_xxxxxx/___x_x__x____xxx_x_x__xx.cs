/*
 * Creates a default button and any number of extra buttons from labels. Clicking any of them
 * passes its label to Choose, which records it and closes the dialog unless a subclass overrides
 * the virtual property to false.
 */
using System;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxxxxxx_x_x_xx_xx_x_x_______x;
using WelreLio._xxxxxxxx_xx_x_xxx_x__xx._xxxxxx;
using WelreLio.xPluginsCommon._xxx__x_xxx_xxxx.x_x_x_xx_x___xxx___x_xx;
using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;



public class ___x_x__x____xxx_x_x__xx : ___xx_x_x_xxxxx__xxx_x_
{
    public virtual bool ___x_x_____x_x_______xx => true;

    public ___x_x__x____xxx_x_x__xx()
    {
    }

    public void ______x_xx___xx_x_(string defaultLabel, params string[] otherLabels)
    {
        ___x_xx_x____xx_x_x_xxxx = new _x_x_xx__x_xxxx_x__xxxxx(defaultLabel);
        // The button is made the window default only if the first flag is set, or if the second
        // flag is set and the OS major version is at least 14.
        if (_x_______x________x___._x_x_xx_xxxx___x_x____xx || (_x_______x________x___._____xxx___x_______xx___ && Environment.OSVersion.Version.Major >= 14))
        {
            ___x_xx_x____xx_x_x_xxxx.IsDefault = true;
        }

        _xx_xx__xxx_xxxxxx__xxx_ = delegate
        {
            Choose(___x_xx_x____xx_x_x_xxxx.Label);
        };
        ___x_xx_x____xx_x_x_xxxx.Clicked += delegate
        {
            Choose(___x_xx_x____xx_x_x_xxxx.Label);
        };
        Button[] buttons = new Button[otherLabels.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = new _x_x_xx__x_xxxx_x__xxxxx(otherLabels[i]);
            // The label is copied on each pass because all the closures share i. Capturing
            // buttons[i] instead would read i after the loop had ended, when it equals the array
            // length, and go out of range.
            string label = buttons[i].Label;
            buttons[i].Clicked += delegate
            {
                Choose(label);
            };
            _____x_x__xxx_xxx_xx___x.Add(buttons[i]);
        }
    }

    private void Choose(string label)
    {
        if (___x_x_____x_x_______xx)
        {
            __xxxxx__xxxx____xxx_x_ = label;
            Close();
        }
    }
}
