/*
 * Packs two Guid values, a ClientSyncJobStatus, a NotificationProgressIndicator, a SyncJobType and
 * two integers into one EventArgs object whose values are fixed once the constructor sets them.
 */
using System;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio.____xxxxx_x_x__x_x___.__xx_xx__xxx_____x__x_x_;

/// <summary>
/// Deriving from EventArgs lets instances serve as standard event arguments, and get-only
/// properties keep handlers from replacing any value.
/// </summary>
public class ____x_x__xxx___x_x__xx_x : EventArgs
{
    public Guid _x__xx__xxx_xxx__x_x_xx { get; }
    public Guid ____x_xxxxx__x_xxxx_xx { get; }
    public WelreLio.Client.ClientSyncJobStatus __x__xxxx__________x_x_ { get; }
    public int __xx__xxx_xx_x__xx_x_xxx { get; }
    public WelreLio.Client.NotificationProgressIndicator __x_x_xxx___xx____xxx___ { get; }
    public int _x____xxxx_xx__xxxxx_xx_ { get; }
    public WelreLio.Client.SyncJobType _xxxx__xx___x_x___x_xxxx { get; }

    public ____x_x__xxx___x_x__xx_x(
        Guid _____xxxx_____x_x__xx__x,
        Guid _xxx__xx_xxxxxxxxxx__,
        WelreLio.Client.ClientSyncJobStatus _x__x_____x___x_xx_xxxx,
        int _x__xxxx___x_x_xx_xx__,
        WelreLio.Client.NotificationProgressIndicator ____x____xxxx___x_x____,
        int _xx_xx__xxxx__xxxxxx_x_x,
        WelreLio.Client.SyncJobType ____x__x_x____xx___x_x__)
    {
        // Each parameter goes to the property in the same position, and the two Guids and the two
        // ints share a type, so passing either pair in swapped order still compiles.
        _x__xx__xxx_xxx__x_x_xx = _____xxxx_____x_x__xx__x;
        ____x_xxxxx__x_xxxx_xx = _xxx__xx_xxxxxxxxxx__;
        __x__xxxx__________x_x_ = _x__x_____x___x_xx_xxxx;
        __xx__xxx_xx_x__xx_x_xxx = _x__xxxx___x_x_xx_xx__;
        __x_x_xxx___xx____xxx___ = ____x____xxxx___x_x____;
        _x____xxxx_xx__xxxxx_xx_ = _xx_xx__xxxx__xxxxxx_x_x;
        _xxxx__xx___x_x___x_xxxx = ____x__x_x____xx___x_x__;
    }
}
