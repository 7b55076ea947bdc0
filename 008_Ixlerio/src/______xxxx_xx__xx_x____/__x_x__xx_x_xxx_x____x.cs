/*
 * Implements the wrapper view interface with minimal behaviour. The constructor creates the
 * organizer with this view as its argument, and Init only sets a flag. Actions passed in run at
 * once on the calling thread, and most getters return fixed values. Of the declared events, only
 * the first is raised, by the method that takes a single float.
 */
namespace Ixlerio.______xxxx_xx__xx_x____;

public class __x_x__xx_x_xxx_x____x : IIxlerioWrapperView
{
    public __x_x__xx_x_xxx_x____x()
    {
        // The organizer is assigned only here, because its setter is private.
        __x__xx_xxxxxx__xx___x_ = new _xx_xxxxx__x_xxx_xx_xx_(this);
    }

    public IIxlerioOrganizer __x__xx_xxxxxx__xx___x_ { get; private set; }

    /// <summary>
    /// Stays false until Init is called.
    /// </summary>
    public bool _x_xxxx_x_xx__x__xxxxxx { get; private set; }

    public event EventHandler<_x___xxx_x_____xxxxx___x> _________x_xx__x___xx_x;

    public event EventHandler<__xxxxx___x__xx_xxx__x__> _x________x_xxxx_xxxxx__;

    public event EventHandler<__xxxxx___x__xx_xxx__x__> __x_x__x_xx__xx__xx_x___;

    public event EventHandler<__xxxxx___x__xx_xxx__x__> __x___xx_x______x_xx_x__;

    public event EventHandler<__xxxx_xxx__x__x_xxxx__> _xxx__xxxx________xx__xx;

    public event EventHandler<___xxx__xxx_x_xx___x_x_x> ___x_x_xx__xxx_xxxx_xxx_;

    public event EventHandler<_____x__x_______x_x___xx> __xxxx__x____x_x_x__xx;

    public event EventHandler<____xx_xx_x_x__xx_x_x_x> __x___x___xx__x_xxxx_xx;

    public event EventHandler<__xxxxxx_xx_xx_xxxx_x_x> __xx__x___xxx_x_xx__x___;

    public event EventHandler ___xxx_______xxx_x_x__x_;

    public void _x_x____xxxxx_xxx_x___x(SkiaSharp.SKRect rect) { }

    public float ___xx__xxxxxxx_xxx__x__ { get { return 1; } }

    public float ___xxx_x__x___x_xx_x_xx { get { return 1; } }

    public bool __x__xx__xxxxx____xx___x { get; set; }

    public bool _xxxxxxx_xxx____xx___xx { get { return false; } }

    public bool _xx_x__x____xxxxxxx_x { get { return false; } }

    public bool __xx__xxx___x____xxxx_x { get { return false; } }

    public __x____x_x_xxxx_____x _x______xx______xxx() { return null; }

    public SkiaSharp.SKRect __x__xx_xx____x_xx_x___x() { return SkiaSharp.SKRect.Empty; }

    public void __x_xx_x___xx______x_x__(Action action)
    {
        // The action runs synchronously before this method returns.
        action();
    }

    public void ___xx__xxxxxx_x_xxx___(Action action)
    {
        action();
    }

    public void _____xx_x_x_x__x_x____xx(float value)
    {
        // The null-conditional call skips raising the event when nobody has subscribed.
        _________x_xx__x___xx_x?.Invoke(this, new(0, value));
    }

    public void Init()
    {
        _x_xxxx_x_xx__x__xxxxxx = true;
    }

    public void _xxx_xxxx__xx__xxxx__() { }

    public void _x_xx_x__x_xxxx____xx___() { }

    /// <summary>
    /// The handler is ignored and never stored.
    /// </summary>
    public void ____x_xxxx_x____x_xx__xx(EventHandler handler) { }

    public void ___xx____xx____x___xxx_x(EventHandler handler) { }

    /// <summary>
    /// The index argument is unused; the result only scales value by a static member of another
    /// class.
    /// </summary>
    public float _____x_xxx__x__x_xxxxxxx(float value, int index)
    {
        return value * ___xx__x_x_xx_xxxxx_._xxxx_xxxx_x__x__x___x__;
    }
}
