/*
 * Coordinates application windows, tab pages and project windows through static helpers on a
 * partial class that implements IAllowProProvider. Event handlers move their work onto the
 * application thread with ExecuteOnApplicationThread, where they update matching tab pages or
 * bring the main window forward for a looked-up item. A background runner executes an action on
 * the thread pool and shows a wait window only when the action outlasts a given delay. The
 * activation path records a fallback entry id and may open a settings window. A static flag shared
 * by these helpers keeps that settings window from being opened again while it is being shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
  public partial class _xxxxxxxx_xx__x___xx_x__ : WelreLio.Core.IAllowProProvider
  {
    /// <summary>
    /// Walks every window's tabs in window-then-tab order and gathers, for each page whose id has
    /// not been seen yet, the single entry with the same id. Tabs with other content and pages with
    /// no matching entry are skipped. If two tabs show the same id, the result holds one entry for
    /// it.
    /// </summary>
    private static List<WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x> _xxxxx_x____x_____x_xxx()
    {
      var result = new List<WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x>();
      foreach (var window in __x__xxx______x_x_x_____.____xx_xxx__xxxx_x_x_)
      {
        foreach (var tab in window.___x__x_xx_x__xxxxx_x_xx.__x_xxxx___xxxx___x__x_x.______xx___x_xx____x__)
        {
          var page = tab._xx__x_x_x___xxx_xx_xxxx as __xxx_xxx__xx_x_x__;
          // The Any check runs before the lookup, so a repeated id never reaches SingleOrDefault a
          // second time and never adds a duplicate.
          if (page != null &&
              !result.Any(x => x._x_xx_xxxx_____xxxx_x_x_ == page._x___x__x____x__x____x__))
          {
            // SingleOrDefault returns null when nothing matches but throws if two entries share
            // the id.
            var entry = __x_xx_x__x_xx__xx_xxxx.__x___x__x_x_____x___x_x.SingleOrDefault(
              x => x._x_xx_xxxx_____xxxx_x_x_ == page._x___x__x____x__x____x__);
            if (entry != null)
              result.Add(entry);
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Logs the event with code 1065, then on the application thread copies the event's value into
    /// the child object of each page that matches the event's id and has its flag set.
    /// </summary>
    private static void _xxxxx_x__xx__xxxxxx_(object sender, WelreLio.___x___________xx_x_xx.___x_x__x_x__xx________x args)
    {
      __xx__xx_x_xx_xx_xxxxxxx._x_xxx______x_xx___x__x(
        WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
          string.Concat(
            _x_x_x_xxxx__xxxxxxxx_xx("aQYZ))\u00129\u0002\u0007\u001A\u0018\t×ÿóíÕÔíÝÝ\u00AD\u00AD´¼åÆ", "×cÂ+³«:<À\u008C\u00967["),
            args.__x____xx_xxx_xx__x_x_xx._x_x_xxx_xxx_x_x_x_x_xx,
            _x_x_x_xxxx__xxxxxxxx_xx("Æ", "wÁ¯ýû_"),
            $"{args.___x_x___x_xxxx_xxx___x}")),
        1065);
      Application.ExecuteOnApplicationThread(() =>
      {
        // Tabs are first copied into a list, so the update loop does not enumerate the live tab
        // collections while page values are being assigned.
        var tabs = new List<_xx__xxxxxxxx_____xx_x_>();
        foreach (var window in __x__xxx______x_x_x_____.____xx_xxx__xxxx_x_x_)
        {
          foreach (var tab in window.___x__x_xx_x__xxxxx_x_xx.__x_xxxx___xxxx___x__x_x.______xx___x_xx____x__)
            tabs.Add(tab);
        }
        foreach (var tab in tabs)
        {
          var page = tab._xx__x_x_x___xxx_xx_xxxx as __xxx_xxx__xx_x_x__;
          // Pages are updated only when the flag is true and the child object exists. Otherwise
          // the assignment on the next line would dereference null.
          if (page != null && page._xxx_xx_x_xxx_x_____x && page.__x_xxx_x_xx_x_________ != null &&
              page._x___x__x____x__x____x__ == args.__x____xx_xxx_xx__x_x_xx._x_xx_xxxx_____xxxx_x_x_)
          {
            page.__x_xxx_x_xx_x_________._xxx___xxx_x__x___xxxxxx = args.___x_x___x_xxxx_xxx___x;
          }
        }
      }, true);
    }

    /// <summary>
    /// Finds the one item matching both event keys in the query result; a missing item ends the
    /// handler silently. With a main window, the window is presented and either refreshed with the
    /// item, when it already shows the same id, or switched to it; the event field is then applied
    /// to its current view. Without one, a separate static call receives the item instead.
    /// </summary>
    private static void __x__x___xxxxxxx_xx_xx(object sender, WelreLio.___x___________xx_x_xx.__x_x__xx___x__x_x__xx_x args)
    {
      Application.ExecuteOnApplicationThread(() =>
      {
        var thought = __x_xx_x__x_xx__xx_xxxx._x_x__x___xxxx__x_x__xx(__xxx__xx_x_xx__xxxx__x_, true, true, false)
          .SingleOrDefault(x =>
            x.__xx_x_xxxx_x_xxx_x_x__x == args.__x___x_xxxxx_xxx___x__ &&
            x.__xxx___x_x___xxx_xxxx__ == args.____x_xxx__x____xx_x_xx_);
        if (thought == null)
          return;
        var mainWindow = __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_;
        if (mainWindow != null)
        {
          ((WindowFrame)mainWindow).Present();
          var currentId = mainWindow._x_x_x_x__x__x_x__x__xx_?.__xxx_xxxx_________x_._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x;
          if (currentId == thought.__xx_x_xxxx_x_xxx_x_x__x)
            mainWindow.______xxx__x_x_____xx_xx(thought);
          else
            mainWindow._xx__xx____x__xx_x_xx_(
              thought,
              (WelreLio.___x___________xx_x_xx.______xxx_xx_x____x_._xx___x_xxxxx___xxx__x_x)null,
              thought.__xxx___x_x___xxx_xxxx__,
              true);
          __x__xxx______x_x_x_____.____x_____x___xxxxxx__xx(
            mainWindow._x_x_x_x__x__x_x__x__xx_.__xxx_xxxx_________x_, args.__xx_x_x__xx___xx___xxxx, true);
          return;
        }
        __x__xxx______x_x_x_____._____x___xxxxxx__xxx__(thought, args.__xx_x_x__xx___xx___xxxx, null);
      }, true);
    }

    /// <summary>
    /// Starts the action with Task.Run and races it against Task.Delay of the given milliseconds.
    /// The window-closing lambda reads the captured local, so it sees a window that the awaiting
    /// side assigns later.
    /// </summary>
    public static async Task __xxxx__xxx_xxxx_x_x___x(
      Action __xx_xxxx_xxxxxxxxx_xxx,
      int _xxx__xx___x__xxx___x_x_,
      string ____x_x__x__xx_xx_xx_xx,
      string _xxx_xx__x_______xx__xx)
    {
      __xx_xxx__x___x__x__xxxx waitWindow = null;
      var task = Task.Run(() =>
      {
        try
        {
          __xx_xxxx_xxxxxxxxx_xxx();
        }
        catch (Exception exception)
        {
          // Failures are logged with code 1112 together with the title and message strings before
          // being rethrown.
          __xx__xx_x_xx_xx_xxxxxxx._____x___x___xx_xx_xx_x_(
            WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
              string.Concat(
                _x_x_x_xxxx__xxxxxxxx_xx("îÊÚ¥·º¼³\u008DÊ\u0095\u008Drn`r<", "\u0010öH\\"),
                ____x_x__x__xx_xx_xx_xx,
                _x_x_x_xxxx__xxxxxxxx_xx("swA", ""),
                _xxx_xx__x_______xx__xx,
                _x_x_x_xxxx__xxxxxxxx_xx("Íà", ""),
                $"{exception}")),
            1112);
          // A bare throw keeps the original stack trace and leaves the task faulted, so the
          // exception reaches the caller at the await.
          throw;
        }
        Application.Invoke(() =>
        {
          if (waitWindow != null)
          {
            waitWindow.___xxx_xxxx_xx_x____x_x = true;
            ((WindowFrame)waitWindow).Close();
            ((System.ComponentModel.Component)waitWindow).Dispose();
          }
        }, true);
      });
      // WhenAny completes with whichever task finishes first. For example, with a 500 ms delay, an
      // action that takes 2 s gets a wait window after about 0.5 s, while one that takes 100 ms
      // never shows it.
      if (await Task.WhenAny(task, Task.Delay(_xxx__xx___x__xxx___x_x_)) != task)
      {
        waitWindow = new __xx_xxx__x___x__x__xxxx();
        ((WindowFrame)waitWindow).Title = ____x_x__x__xx_xx_xx_xx;
        // The label wraps by word at a requested width of 300, with centred text and a margin of
        // 10.
        var label = new ___xx__x_xx__xxxx__x(_xxx_xx__x_______xx__xx)
        {
          Margin = 10,
          Wrap = WrapMode.Word,
          WidthRequest = 300,
          TextAlignment = Alignment.Center
        };
        waitWindow.Content = label;
        waitWindow.___xxxx_x____xxx____x___(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_);
      }
      // Awaiting a faulted task rethrows the action's exception here.
      await task;
      if (task.IsFaulted)
        throw task.Exception;
    }

    /// <summary>
    /// Marshals the event onto the application thread and activates its entry with the settings
    /// option enabled.
    /// </summary>
    public static void __xxx___x__x_xx_______x_(object __xxx_x__x___xx_xxx__x__, WelreLio.___x___________xx_x_xx._x____x__xxxxx_x_x_x____ _x_____xx_x_xx__x___x_)
    {
      Application.ExecuteOnApplicationThread(() =>
      {
        _x___x___x_x__xx__x__x__(_x_____xx_x_xx__x___x_._x_____xxxx_xxx__xx__x, true);
      }, true);
    }

    /// <summary>
    /// Passes the same event field to two receivers, in this order.
    /// </summary>
    public static void __xxxx_xx___x__x_x_x___(
      object __x_x___x_x_xxxx_x__xx_,
      WelreLio._xx__x_x__xx_x___x_xx_._xxxx_____x___xxxxxx___x __x_____x_x_x_xx_xxxxx__)
    {
      ____x_x_x_x_xx_x_x_x_x__.___x_x_x____x_x____xxx__(__x_____x_x_x_xx_xxxxx__._x_xx__xxx____x_xx__xx);
      _x_xx_xxx_x__xxxxx_x__.__xxx____xx___x_x__x_x__(__x_____x_x_x_xx_xxxxx__._x_xx__xxx____x_xx__xx);
    }

    /// <summary>
    /// A static current project takes priority and forces the flag to false. Otherwise a project is
    /// created and the caller's flag is used. On macOS the window also receives a main menu built
    /// from a null argument.
    /// </summary>
    public static void _____xx__x____x___x_x_x_(bool _xx_____xx_xx_xxx__xx___)
    {
      WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__xx_xxx_xxxx_xxx__xx___ project;
      bool flag;
      if (WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__xx_xxx_xxxx_xxx__xx___._x_xxx___x____xxx__xx__x != null)
      {
        project = WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__xx_xxx_xxxx_xxx__xx___._x_xxx___x____xxx__xx__x;
        flag = false;
      }
      else
      {
        project = __x_xx_x__x_xx__xx_xxxx.___x_x_x_xxx_xx___x_x___();
        flag = _xx_____xx_xx_xxx__xx___;
      }
      var window = new _xx_x__x__x____________(project);
      if (WelreLio.Core.ClientInfo.IsMacOs)
      {
        var menu = __xxx_x______xx_x__x____._xxxxxx_x_xx___x_____xx(null);
        ((Window)window).MainMenu = menu;
      }
      window._x_xx_x_xxx_x__xx__ = flag;
      window.___xxxx_x____xxx____x___(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_);
    }

    /// <summary>
    /// Stores as fallback the id of the first other entry whose key differs and whose boolean is
    /// true, or a type-level default when no such entry exists. It then selects the given entry,
    /// shows the main window unless the guard is set, and calls a method with the entry's key.
    /// </summary>
    public static void _x___x___x_x__xx__x__x__(
      WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x __x_xxxx__xx_x__x__x_xx,
      bool ____x_x_xx__xx__x_xx_xx)
    {
      var others = __x_xx_x__x_xx__xx_xxxx.__x___x__x_x_____x___x_x
        .Where(x =>
          ((WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__x____x___x____xxx__)x).___x____xx_____x__xx_xxx !=
          ((WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__x____x___x____xxx__)__x_xxxx__xx_x__x__x_xx).___x____xx_____x__xx_xxx &&
          x.__x__x__xx_x__x_x_x_x_xx)
        .ToList();
      __xxx__xx_x_xx__xxxx__x_ = others.Count > 0
        ? others.First()._x_xx_xxxx_____xxxx_x_x_
        : WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__;
      __x__xxx______x_x_x_____._xx_xx_x_____x_____x___(__x_xxxx__xx_x__x__x_xx._x_xx_xxxx_____xxxx_x_x_);
      if (!_x_x_xxx___x_x_xx_x_____)
      {
        var mainWindow = __x__xxx______x_x_x_____._xx_x__xx___x_xx_x__xx(null);
        ((WindowFrame)mainWindow).Show();
      }

      __x_xx_x__x_xx__xx_xxxx.__xx_xx__xxx_x_xxxxx_x_(
        ((WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__x____x___x____xxx__)__x_xxxx__xx_x__x__x_xx).___x____xx_____x__xx_xxx);
      // The guard is held only around the show call, so a call that arrives in the meantime
      // neither reopens the settings window nor shows the main window. First throws if no project
      // has the entry's key.
      if (____x_x_xx__xx__x_xx_xx && !_x_x_xxx___x_x_xx_x_____)
      {
        _x_x_xxx___x_x_xx_x_____ = true;
        var project = __x_xx_x__x_xx__xx_xxxx._xxx__x_x____x_xx__x_x().First(x =>
          ((WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__x____x___x____xxx__)x).___x____xx_____x__xx_xxx ==
          __x_xxxx__xx_x__x__x_xx._xx_x___x__x_x_____x__x_);
        var settings = new _xx_x__x__x____________(project, __x_xxxx__xx_x__x__x_xx._x_x_xxx_xxx_x_x_x_x_xx)
        {
          __x__x__x_x_xx_x_x___x = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
            _x_x_x_xxxx__xxxxxxxx_xx("aERV./a\u001A2\u0003\u0002\u001CWÌèéüòñÏÀÍÖ´¨°", ""), 0, false)
        };
        settings.___xxxx_x____xxx____x___(
          __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_);
        _x_x_xxx___x_x_xx_x_____ = false;
      }

      // Resolves a service by its type and calls one method on it after every activation.
      var counter = ___xxx_____x_x___x_xxxxx
        .__xxx_xx_xx_x_xxxxx__xxx<WelreLio.___x___________xx_x_xx.__x__xx__xxxxxxx_xx__x__>();
      counter.__x____xx_x_x_xx__xxx();
    }

    /// <summary>
    /// Logger shared by the event handlers and the background runner, obtained by name when the
    /// type initialises.
    /// </summary>
    private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger __xx__xx_x_xx_xx_xxxxxxx =
      WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.
        _xx___x_xx__x___x_x_x_x.GetLogger(
          _x_x_x_xxxx__xxxxxxxx_xx(
            "ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$Sj~OCp^1\"$8.", "±7p@jo°ö*ò"));

    /// <summary>
    /// Platform-dependent value: 50 on Windows, 100 elsewhere.
    /// </summary>
    private static readonly int __xxxx_x_xx_x____x_xxxx = 
      WelreLio.Core.ClientInfo.IsWindows ? 50 : 100;
    /// <summary>
    /// Not readonly, so code elsewhere in the class may replace it.
    /// </summary>
    private static Version _x__x_x___x_x_x_x_x_x__x = 
      new Version(10, 0, 56, 0);
    private static readonly DateTime _xxx_xx_xxxxx_xx___ =
      DateTime.MaxValue;
    /// <summary>
    /// Xwt transfer data types built from two types, for identifying data during transfer
    /// operations.
    /// </summary>
    public static readonly TransferDataType ____x_____x__xxx__xxx_x = 
      TransferDataType.FromType(
        typeof(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__x__x_xx_____x___xxx_));
    public static readonly TransferDataType ____xxx_x_x___xxxx__xxxx = 
      TransferDataType.FromType(
        typeof(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x__x__x__x_x____xxxx_x_));
    /// <summary>
    /// Assembly-qualified name of the same type that the second transfer data type uses.
    /// </summary>
    public static readonly string ___x__x___xxx_x_xxxxxxx_ = 
      typeof(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x__x__x__x_x____xxxx_x_).
        AssemblyQualifiedName;
    private static readonly string ___x___xxxx___xx___xx_ = 
      _x_x_x_xxxx__xxxxxxxx_xx("Ö¨»µ·\u008B\u008D", "noG\u009A\u000E");
    /// <summary>
    /// Mutable, starting at DateTime.MinValue.
    /// </summary>
    private static DateTime ___x____x__x__xx___xxx_x = DateTime.MinValue;
    private static readonly string _____xx_x___x_xx_x_xx_xx = _x_x_x_xxxx__xxxxxxxx_xx(
      "\u001A^:==<", "T\u00032ª\u000C<Z");
    /// <summary>
    /// Re-entrancy guard that is true only while the activation path is showing the settings
    /// window.
    /// </summary>
    private static bool _x_x_xxx___x_x_xx_x_____ = false;
  }
}
