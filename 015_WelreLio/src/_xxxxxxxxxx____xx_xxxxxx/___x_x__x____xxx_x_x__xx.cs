using System;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxxxxxx_x_x_xx_xx_x_x_______x;
using WelreLio._xxxxxxxx_xx_x_xxx_x__xx._xxxxxx;
using WelreLio.xPluginsCommon._xxx__x_xxx_xxxx.x_x_x_xx_x___xxx___x_xx;
using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;



public class ___x_x__x____xxx_x_x__xx : WelreLio._xx_x_xx___xxxx_xxxxxx_x._x_x__x____x_x_xx_xx_x_
{
    public virtual bool ___x_x_____x_x_______xx => true;

    public ___x_x__x____xxx_x_x__xx()
    {
    }

    public void ______x_xx___xx_x_(string defaultLabel, params string[] otherLabels)
    {
        _x__xx__xx___xx__xxxx_x_ = new WelreLio.Widgets.StyledButton(defaultLabel);
        if (global::WelreLio.AppInfo.Features.AccessibilityEnabled || (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds && Environment.OSVersion.Version.Major >= 14))
        {
            _x__xx__xx___xx__xxxx_x_.IsDefault = true;
        }

        ___xxx_x_xxx_x_x_x_xxxxx = delegate
        {
            Choose(_x__xx__xx___xx__xxxx_x_.Label);
        };
        _x__xx__xx___xx__xxxx_x_.Clicked += delegate
        {
            Choose(_x__xx__xx___xx__xxxx_x_.Label);
        };
        Button[] buttons = new Button[otherLabels.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = new WelreLio.Widgets.StyledButton(otherLabels[i]);
            string label = buttons[i].Label;
            buttons[i].Clicked += delegate
            {
                Choose(label);
            };
            __xx_xxxxx_x___xx__xxx.Add(buttons[i]);
        }
    }

    private void Choose(string label)
    {
        if (___x_x_____x_x_______xx)
        {
            ___xx_xxx______xxx_xx_xx = label;
            Close();
        }
    }
}
