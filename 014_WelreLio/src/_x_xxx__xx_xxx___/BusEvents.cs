/*
 * Static event hub where emitters call a Post method and listeners subscribe to the matching event
 * without knowing each other; every event is raised with a null sender.
 */
using System;
namespace WelreLio._x_xxx__xx_xxx___;

//Allows to separate listeners from emitters

public static class BusEvents
{
    public static event EventHandler<BusMessageEventArgs>? MessagePosted;

    public static event EventHandler<BrainBusEventArgs>? BrainRefresh;

    public static event EventHandler<BrainBusEventArgs>? BrainRefreshLate;

    public static event EventHandler<BusStatusEventArgs>? StatusPosted;

    public static void PostMessage(BusMessageEventArgs args)
    {
        MessagePosted?.Invoke(null, args);
    }

    /// <summary>
    /// Handlers run one after another on the caller's thread, and all BrainRefresh handlers finish
    /// before any BrainRefreshLate handler starts; an exception in a handler stops the remaining
    /// ones and reaches the poster.
    /// </summary>
    public static void PostBrainRefresh(BrainBusEventArgs args)
    {
        BrainRefresh?.Invoke(null, args);
        BrainRefreshLate?.Invoke(null, args);
    }

    public static void PostStatus(BusStatusEventArgs args)
    {
        StatusPosted?.Invoke(null, args);
    }
}
