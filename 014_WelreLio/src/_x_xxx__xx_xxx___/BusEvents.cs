using System;
namespace WelreLio._x_xxx__xx_xxx___;

//Allows to separate listeners from emitters

public static class BusEvents
{
    public static event EventHandler<__xx__x_x_x_x___x_x__xx_>? MessagePosted;

    public static event EventHandler<BrainBusEventArgs>? BrainRefresh;

    public static event EventHandler<BrainBusEventArgs>? BrainRefreshLate;

    public static event EventHandler<__xxxx__xxx____x_x_xxxx_>? StatusPosted;

    public static void PostMessage(__xx__x_x_x_x___x_x__xx_ args)
    {
        MessagePosted?.Invoke(null, args);
    }

    public static void PostBrainRefresh(BrainBusEventArgs args)
    {
        BrainRefresh?.Invoke(null, args);
        BrainRefreshLate?.Invoke(null, args);
    }

    public static void PostStatus(__xxxx__xxx____x_x_xxxx_ args)
    {
        StatusPosted?.Invoke(null, args);
    }
}
