/*
 * A window that closes on request only while CanClose is true.
 */
using Xwt;

namespace WelreLio._x_x_x_________xx_____x;

public class GuardedWindow: _xxx__xxx___xx___x_xxx
{
    public bool CanClose { get; set; }

    public override bool ____x__x____x___x___x_x_ => true;

    protected override bool OnCloseRequested()
    {
        return CanClose;
    }
}
