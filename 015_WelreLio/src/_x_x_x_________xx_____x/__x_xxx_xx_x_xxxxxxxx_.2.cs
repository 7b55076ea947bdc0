/*
 * Static handlers and helpers that respond to events by switching to the application thread before
 * touching windows or their items. One handler copies an incoming value into every content item
 * whose id matches. Another finds a single entry by two keys and either brings it up in the
 * current window or opens it through a static call. A background helper shows a message dialog
 * only when its work outlasts a delay. The remaining methods build and show the main window and a
 * welcome window, sharing a static guard flag and a static id chosen from other entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using Xwt;

#pragma warning disable CS1591

namespace WelreLio._x_x_x_________xx_____x;

public partial class __x_xxx_xx_x_xxxxxxxx_ : IAllowProProvider
{
    /// <summary>
    /// Collects the entries referenced by content items across every window's item collection, in
    /// first-seen order and with at most one entry per id. Each matching item's id is looked up in
    /// the global collection; ids with no match are skipped, and SingleOrDefault throws if two
    /// entries share an id.
    /// </summary>
    private static List<__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____> _xxx_xxx_x__x___x__xxx_()
    {
        var t_list = new List<__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____>();
        foreach (var d_drive in __x_xx__xxxx_x___xxxx__.___x_x_x_xx_xxx__xx_x_x_)
        {
            foreach (var item in d_drive._x__x_____x____xx_x___x_._xxx_____xx_x_xx_x_xxxxx._x_xxxxx_____xx_xx_x___x)
            {
                if (item.____xx_x____x_x_xx_x____ is _x_xxxxx_xxx_xxx____xxxx v_content)
                {
                    // Checking the list first means an id that appears on several items is added
                    // only once.
                    if (!t_list.Any(x => x.__x__xx__xx__xx_xxxx__xx == v_content.___x__xxxx_x_x_xxx____))
                    {
                        var v_found = ___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx.SingleOrDefault(x => x.__x__xx__xx__xx_xxxx__xx == v_content.___x__xxxx_x_x_xxx____);
                        if (v_found is not null)
                            t_list.Add(v_found);
                    }
                }
            }
        }

        return t_list;
    }

    /// <summary>
    /// Logs the incoming id and value, then on the application thread writes the value into each
    /// content item that matches the id, has the flag set and has a non-null target.
    /// </summary>
    private static void _x____xxxx__x_____x___x_(object sender, __x__x_xx____x______x_x_.__x__xx_xx____xx_xx_x_xx args)
    {
        ____xx_xx_x__x__x_x__x.__xx_xx_x___xxxxxx____x($"{__x_xxxxx__x_xxx_____x_("áÑÙÚ©©\u0092¹\u0082\u0087\u009A\u0098\u0089VxrnT[l^\\*,7=ZG", "+\u0016\u00A0ÇÞ\u000BÐ")}{args.___xx_xxx_xxx____x__x_xx.__xx__xxxxx____x_xxx_x__}{__x_xxxxx__x_xxx_____x_("\u009F", "O\u00AD\u008B7")}{args.____x_xxx___x__x_xx_x__}");
        Application.ExecuteOnApplicationThread(delegate
        {
            // All items are copied into a list first, so the updates below run over a fixed list
            // rather than the live window collections.
            var t_allItems = new List<_xxxx__x___xxxx___x___x_>();
            foreach (var d_drive in __x_xx__xxxx_x___xxxx__.___x_x_x_xx_xxx__xx_x_x_)
                foreach (var item in d_drive._x__x_____x____xx_x___x_._xxx_____xx_x_xx_x_xxxxx._x_xxxxx_____xx_xx_x___x)
                    t_allItems.Add(item);

            foreach (var item in t_allItems)
            {
                // An item must pass all four tests (pattern match, flag, null check and id
                // comparison), or it keeps its old value. For example, two windows holding content
                // for the same id both receive the new value.
                if (item.____xx_x____x_x_xx_x____ is _x_xxxxx_xxx_xxx____xxxx v_content
                    && v_content.____x_xxx__xxx__x__xxxxx
                    && v_content._xx____x_xxx_xx_x______ is not null
                    && v_content.___x__xxxx_x_x_xxx____ == args.___xx_xxx_xxx____x__x_xx.__x__xx__xx__xx_xxxx__xx)
                    v_content._xx____x_xxx_xx_x______._xxxx__xxxx_____xx_x_x_ = args.____x_xxx___x__x_xx_x__;
            }
        }, true);
    }

    /// <summary>
    /// On the application thread, looks for exactly one entry matching both keys from args; if none
    /// matches, nothing happens.
    /// </summary>
    private static void _xxxxxx_xxx__x___(object sender, __x__x_xx____x______x_x_._x____xx___x_xx____xxx__ args)
    {
        Application.ExecuteOnApplicationThread(delegate
        {
            var v_matched = ___x_xxx_x_x_x____x_xx_x.___xx__xx________x_x____(__xxxx_x___xxxxx_______, true, true, false)
                .SingleOrDefault(x => x.__xxxxxxx_x__x___x_xxxxx == args._x__xx__xxxx_x______x_x_
                                      && x._x__x_x____xxxx_xxx_x_xx == args._x__xxx__xxxxx_xxx______);
            if (v_matched is not null)
            {
                // If a current window exists, it is brought to the front. The entry is reused when
                // it is already the one shown and opened anew otherwise, and then the args value
                // is applied to what the window shows. If there is no current window, the static
                // call opens the entry with that value instead.
                if (__x_xx__xxxx_x___xxxx__.Current is __x_xx__xxxx_x___xxxx__ v_window)
                {
                    v_window.Present();
                    if (v_window._x_xx__xx__x__x_x_xx_?._xx_x_xxxxxx_xxx__x_x_xx._xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx == v_matched.__xxxxxxx_x__x___x_xxxxx)
                        v_window.__x__x_xxx__xx_x_xxx_xxx(v_matched);
                    else
                        v_window._____xxxxx_x_x__x_xx___(v_matched, null, v_matched._x__x_x____xxxx_xxx_x_xx, true);

                    __x_xx__xxxx_x___xxxx__.______x_xxxxxxx_x_______(v_window._x_xx__xx__x__x_x_xx_._xx_x_xxxxxx_xxx__x_x_xx, args.__xx__xx__xxxxxxxx__xx__, true);
                }
                else
                    __x_xx__xxxx_x___xxxx__.___x___x_xxxx_x_x__xx__(v_matched, args.__xx__xx__xxxxxxxx__xx__, null);
            }
        }, true);
    }

    /// <summary>
    /// Runs the action on the thread pool and waits up to delayMilliseconds. Only if the action is
    /// still running then is a dialog with the title and message created and shown over the current
    /// window. For example, with a delay of 500 and an action taking 2 seconds, the dialog appears
    /// after about half a second and closes when the action ends; an action of 100 ms never shows
    /// it.
    /// </summary>
    public static async Task __x_xx_xxx__xxx_xx_xx_xx(
        Action action,
        int delayMilliseconds,
        string title,
        string message)
    {
        // Captured by the worker closure so the completion step can close the dialog once it
        // exists; it stays null when the action finishes inside the delay.
        _xxxx_x__x___x_x_x__x___ v_dialog = null!;

        var task = Task.Run(() =>
        {
            try
            {
                action.Invoke();
            }
            catch (Exception ex)
            {
                // Failures are logged with the title and message and rethrown, so the task faults
                // and the exception reaches the awaiting caller.
                ____xx_xx_x__x__x_x__x
                    .__xxx_x_xx__xxxxxx_($"{__x_xxxxx__x_xxx_____x_("", "rÁ\t\u0099mw4\u0008p")}{title}{__x_xxxxx__x_xxx_____x_("dfr", "")}{message}{__x_xxxxx__x_xxx_____x_("\u008B¦", "\u0010à¶ýæ\u00ADÂ")}{ex}");
                throw;
            }

            // Closing goes through Application.Invoke because this code runs on a thread-pool
            // thread, not the UI thread.
            Application.Invoke(() =>
            {
                if (v_dialog != null!)
                {
                    v_dialog._x__xx_____xxx___xxxx_x_ = true;
                    v_dialog.Close();
                    v_dialog.Dispose();
                }
            }, true);
        });

        // WhenAny returns the delay task when the action has not finished in time, which is the
        // only case that builds the dialog.
        if (await Task.WhenAny(task, Task.Delay(delayMilliseconds)) != task)
        {
            v_dialog = new _xxxx_x__x___x_x_x__x___();
            v_dialog.Title = title;
            var v_msg = new __xx_xx___xx_xx__xx___(message)
            {
                Margin = 10,
                Wrap = WrapMode.Word,
                WidthRequest = 300,
                TextAlignment = Alignment.Center
            };
            v_dialog.Content = v_msg;
            v_dialog.___xx_x_xxx_xx_x___x_xxx(__x_xx__xxxx_x___xxxx__.Current);
        }

        // Awaiting the task makes this method complete only after the action ends, and passes on
        // its exception.
        await task;
        if (task.IsFaulted)
            throw task.Exception!;
    }

    /// <summary>
    /// Opens the entry from args on the application thread, with the welcome window allowed.
    /// </summary>
    public static void _x_xxxxxxxxxxx_xxxxxxx__(object sender, __x__x_xx____x______x_x_.__xx__xxx___x_____x_xx_x args)
    {
        Application.ExecuteOnApplicationThread(delegate
        {
            ______x___x_xxx_x__x_x_x(args._xx___x___xx_xxx___xxx__, true);
        }, true);
    }

    /// <summary>
    /// Passes the same args value to two static receivers, in this order.
    /// </summary>
    public static void ___xxx_xx___x_xxx__x_x__(object sender, _xx____x__x__x__xxxxxxx args)
    {
        _xx_x__x_x_x___xx_x__x_x.__x_x_x__xxx__x_x_x___xx(args._x______xx_x_x_xx_x__x_);
        _xxxxx__x___xxx_xx_xxxx_.__xxx__x__xxxx_x_x_x___x(args._x______xx_x_x_xx_x__x_);
    }

    /// <summary>
    /// An existing shared instance is reused with the start flag forced to false, so showOnStart
    /// applies only when a new instance has to be created.
    /// </summary>
    public static void _x__xx__x__xxx__x__x_x_x(bool showOnStart)
    {
        __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x v_brain;
        bool v_flag;
        if (__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x.____x_x___x_xx__x___xx is not null)
        {
            v_brain = __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x.____x_x___x_xx__x___xx;
            v_flag = false;
        }
        else
        {
            v_brain = ___x_xxx_x_x_x____x_xx_x.__x__________xxxxxx__x__();
            v_flag = showOnStart;
        }

        var v_window = new _xxxx__x__________x_____(v_brain);
        // A main menu is attached only on macOS.
        if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
        {
            var v_menu = __xxx___x_x_xxxxxxx_x_x_.____x__x_x__x_x_xx__xx(null);
            v_window.MainMenu = v_menu;
        }

        v_window._x_____x_x_x__x___xx_ = v_flag;
        v_window.___xx_x_xxx_xx_x___x_xxx(__x_xx__xxxx_x___xxxx__.Current);
    }

    /// <summary>
    /// Picks a fallback id from the other flagged entries and registers the brain's id. It then
    /// shows the main view unless the guard is raised, and may show a welcome window.
    /// </summary>
    public static void ______x___x_xxx_x__x_x_x(__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____ brain, bool showWelcome)
    {
        // Both sides are cast to __x_x__xxxxxx_x_______x before comparing, so an entry of another
        // type makes the cast throw.
        var t_others = ___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx
            .Where(x => ((__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x)x).___x_____xx___x____x_xxx != ((__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x)brain).___x_____xx___x____x_xxx
                        && x.__x_xxx_x_xx__xx_xxx_x_x)
            .ToList();
        // For example, with two other flagged entries, the first one's id is stored; with none,
        // the type's default constant is used.
        __xxxx_x___xxxxx_______ = t_others.Count > 0
            ? t_others.First().__x__xx__xx__xx_xxxx__xx
            : __x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____.__xxxx_xx_xx______x___x;
        __x_xx__xxxx_x___xxxx__._xxxx__x_x__xx_x_x__xxx_(brain.__x__xx__xx__xx_xxxx__xx);
        if (!_xxx_x___x_x__x__x__x__)
            __x_xx__xxxx_x___xxxx__._x___xxx___x_xxx____xx(null).Show();

        ___x_xxx_x_x_x____x_xx_x._xxx_______x___x_x__xxx_(((__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x)brain).___x_____xx___x____x_xxx);
        // The guard is raised while the welcome window is created and shown. A call arriving in
        // that time skips both the main view and a second welcome window, and the guard is lowered
        // again afterwards.
        if (showWelcome && !_xxx_x___x_x__x__x__x__)
        {
            _xxx_x___x_x__x__x__x__ = true;
            // First throws if no entry's id equals the brain's related id.
            new _xxxx__x__________x_____(
                ___x_xxx_x_x_x____x_xx_x._x_xx____xx_x__xx_xxx().First(x => ((__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x)x).___x_____xx___x____x_xxx == brain._xxx_x___x_xx_x__xxxx_x),
                brain.__xx__xxxxx____x_xxx_x__)
            {
                ____xx_x_xx_xx________x_ = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__x_xxxxx__x_xxx_____x_("\u007F+(<89K \u001C\u001Dèæ¡ÚòÃÂÜë¥¶»¼®\u0086\u008E", ";Nu<L\u008E\u0087¿øR\u0004|Ã"), 0, false)
            }.___xx_x_xxx_xx_x___x_xxx(__x_xx__xxxx_x___xxxx__.Current);
            _xxx_x___x_x__x__x__x__ = false;
        }

        // Finally resolves a service by type and invokes it, whether or not a welcome window was
        // shown.
        _xxx_xxxx_xx__xxxxxx_x__.__x__x_xx_x___xx__xx_xx_<__x__x_xx____x______x_x_._xxxxxxxxxxxx_xx__xx_xx>()._xxx__xxxx_x__x_xxx_xx_x();
    }

    /// <summary>
    /// Logger shared by the handlers above for the event trace and for failures in the background
    /// helper.
    /// </summary>
    private static readonly ILogger ____xx_xx_x__x__x_x__x = _x__xx_xx_x_xx___x_x_x_.GetLogger($"{__x_xxxxx__x_xxx_____x_("ÿÚÜ\u0082µ¯¼²Í®\u0094\u008Bksae2aXPQQ\u0002('0\u0016\u0006\0", "")}");

    /// <summary>
    /// Set to 50 on Windows and 100 on other platforms.
    /// </summary>
    private static readonly int _x_xx__xxx_x_xxxxxx__x = (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 50 : 100);

    private static Version _xx_xx____xx____x_xx_xxx = new(10, 0, 56, 0);

    private static readonly DateTime ______xx__xx____xxx_xxx_ = DateTime.MaxValue;
    /// <summary>
    /// Transfer data types built from two types for drag-and-drop or clipboard data; the string
    /// field below holds the assembly-qualified name of the second type.
    /// </summary>
    public static readonly TransferDataType __x__xxxx____xx__xxx_x__ = TransferDataType.FromType(typeof(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_.___x___xxx__x_x_x_xxx_xx));
    public static readonly TransferDataType ____x__xxx_x____xx__xxxx = TransferDataType.FromType(typeof(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x__x_x_x_x____xx___x_xx));
    public static readonly string _xxxx_x___x__xx___x_x__x = typeof(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x__x_x_x_x____xx___x_xx).AssemblyQualifiedName!;
    private static readonly string _____x_xx_x____xx___xx__ = $"{__x_xxxxx__x_xxx_____x_("", "\u0003M×2\tlMÌ")}";
    private static DateTime _x__xxxx__xxxxxxx__x_xxx = DateTime.MinValue;
    private static readonly string _xx___xxxxxx_xx_x__x_xx_ = $"{__x_xxxxx__x_xxx_____x_("", "\u0094k\u008DÃÆ¼ÐSØ½,cTÝµ\u000Cµx")}";
    /// <summary>
    /// Guard flag that is true only while the welcome window is being shown.
    /// </summary>
    private static bool _xxx_x___x_x__x__x__x__ = false;
}
