/*
 * Command that opens a window built from a settings object and centres it on the screen bounds.
 * Its check refuses while a window of type _x_x__xx_x_x___x__xxxx__ is already open, so this
 * command does not open a second one. Running it builds or refreshes the settings, constructs the
 * window, positions it and shows it.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

[_xx_xx____xxx___xx_x_x__("Brain.AiGeneration")]
public class CT_AiGeneration : _xx____x__x___x___xx_x_
{
    public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
    {
        foreach (__xx__xx__xx_x_x_xxx_xx openWindow in __x__x_xx_x_xx__xxxxxx__._x___xx_xxx__x__xx_xx__x())
        {
            if ((object)openWindow is _x_x__xx_x_x___x__xxxx__)
            {
                return false;
            }
        }
        // With no such window open, both static flags must be true before the third value decides;
        // if either is false the command is unavailable.
        if (_xx____x__x___x___xx_x_.____x_xxx_xx__x_x_______ && _x__x_x__x_xxxx________x.___x__x_x___x_x_x_x___x)
        {
            return _x__x_x__x_xxxx________x.__x_xx__x__xxx_x_x___xx_;
        }
        return false;
    }

    protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
    {
        WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xxxxxxx__xx_x____xxx__ settings;
        // With no stored settings a new object is built from the session; otherwise the stored one
        // is reused, its two session-derived members are refreshed and two others are reset to
        // null and false.
        if ((object)_x__x_x__x_xxxx________x.___x__xxx_____x_xxx_x_ == null)
        {
            settings = new WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xxxxxxx__xx_x____xxx__
            {
                __xx__x__xxx_x_xx_xx__x = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x)._____xxx__xxx______xx.__xxx_xxxx_x_xxx___x__x_,
                _xx___x_x_x___xxx = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x)._____xxx__xxx______xx
            };
        }
        else
        {
            settings = _x__x_x__x_xxxx________x.___x__xxx_____x_xxx_x_;
            settings.__xx__x__xxx_x_xx_xx__x = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x)._____xxx__xxx______xx.__xxx_xxxx_x_xxx___x__x_;
            settings._xx___x_x_x___xxx = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x)._____xxx__xxx______xx;
            settings.__x__xx_x__x_xx_xx____ = null;
            settings.____xxx_x_x___xx_x_xxx = false;
        }
        _xxxxxx_xxx_x_____x____ window = new _xxxxxx_xxx_x_____x____(((Xwt.WindowFrame)_xx____x__x___x___xx_x_.__x_xx_x__x__xxx____x___).Screen, _xx____x__x___x___xx_x_.__x_x____x_x_xx_xxx_x__.______xxx_x___xxx___xx_, _xx____x__x___x___xx_x_._x_xxxxxx__x__xxxxxxx__x, _xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x, settings);
        // Centres the window: for a screen centre of (960, 540) and a 400 by 300 window, the
        // location is (760, 390).
        Xwt.Point screenCenter = _xxxx__x__x___xx_xxx____.___x________x____xxx__x_._x_xxxxx__x_xx___xx__xxx.ScreenBounds.Center;
        Xwt.Point location = new Xwt.Point(screenCenter.X - ((Xwt.WindowFrame)window).Width / 2d, screenCenter.Y - ((Xwt.WindowFrame)window).Height / 2d);
        window.__xxxxxx_xx__x_xx_x__xx_(location);
        window.__x__x_x_____x_xxx_____x(((Xwt.WindowFrame)_xx____x__x___x___xx_x_.__x_xx_x__x__xxx____x___).Screen);
        ((Xwt.WindowFrame)window).Show();
    }
}
