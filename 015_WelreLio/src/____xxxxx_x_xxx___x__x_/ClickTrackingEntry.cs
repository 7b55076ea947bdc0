/*
 * Entry control that subscribes OnGlobalClick to a static click event when built and removes it in
 * Dispose. A click raises ClickedInside only if the check on this entry passes, no window from
 * __xxx____xx__x_x__x___x_() contains the click point, and the entry's own screen bounds do.
 */
using System;
using WelreLio;
using WelreLio.Base;
using WelreLio.ClientClasses;

namespace WelreLio.____xxxxx_x_xxx___x__x_;

public class ClickTrackingEntry : _______x____x__xx_xx_xx
{
    public event EventHandler<_x_______xx_xxx_____xxx_> ClickedInside;
    public ClickTrackingEntry()
    {
        // The static event holds a reference to this instance until Dispose removes the handler,
        // so every entry must be disposed.
        _x_x___x_x__xxx_xx_x._xxxxx___xx__xx_x_x___xx += 
            OnGlobalClick;
        BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xx____x_xxx____xx_xx;
        TextColor = ___xxxxxx____x_x__xx_xxx.__x_x__xx__xx_x_x__x_x;
    }
    public void OnGlobalClick(object sender, _x_______xx_xxx_____xxx_ args)
    {
        if (!____xx____xx_x__xx_xxx_x.____x_xx__xx_x_x_xx__x(this))
        {
            return;
        }

        // A click inside any listed window ends handling, even where that window overlaps this
        // entry's bounds.
        foreach (_x___xx__xx_xx____x___x window in _x___xx__xx_xx____x___x.__xxx____xx__x_x__x___x_())
        {
            if (window.ScreenBounds.Contains(args.
                _xxx_x_x_xxx_xxxx__x__xx, args.___x__xx____x_xx_xxx_xx_))
            {
                return;
            }
        }

        var screenBounds = ___x__x___xxx__xxxx_____.WindowManager.__xxx_xxx_x_x_xxx_x_x(this);
        if (screenBounds.Contains(args.
            _xxx_x_x_xxx_xxxx__x__xx, args.___x__xx____x_xx_xxx_xx_))
        {
            if(ClickedInside is not null)
            {
                // Subscribers receive null as sender, not this entry.
                ClickedInside(null, args);
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        _x_x___x_x__xxx_xx_x._xxxxx___xx__xx_x_x___xx -= 
            OnGlobalClick;
        base.Dispose(disposing);
    }
}
