/*
 * Static helpers that connect the open windows and tabs to a shared item collection, mostly by
 * pushing UI work onto the application thread with Application.ExecuteOnApplicationThread or
 * Application.Invoke before they touch windows or views. One routine runs an action in the
 * background and shows a titled message window only if the action outlasts a delay. Several event
 * handlers look up an item or link from their event data and forward it to a window or view. A
 * switching routine records a fallback id, activates an item, makes sure a main window exists and
 * may show a follow-up window while a static guard flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class __x____x__x_xx_xxxx_xxx
    {
        /// <summary>
        /// Shared logger used by the static methods of this part of the class.
        /// </summary>
        private static readonly ILogger _x_x__xxx____xxxxx_x_xx = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(_xxx_xx_x_xxx_xxxxx_xx_x("ÛþøæÙÓÐ®é\u008A°¯\u0088\u009E\u009E\u0088.E|tuMnTKT2\"$", ""));

        /// <summary>
        /// Walks every tab of every main window, keeps tabs whose content is of the view type, and
        /// looks up the item whose id matches the view's id. Views whose id is already in the list
        /// are skipped, so each item appears at most once. Ids with no matching item are dropped.
        /// SingleOrDefault throws if the collection holds two items with the same id.
        /// </summary>
        private static List<___xx___xxx__x___xxxxx_x> _x___xx_xx_xxxx_x_xxxxxx()
        {
            var items = new List<___xx___xxx__x___xxxxx_x>();

            foreach (var mainWindow in _x__x__x___x_x__xxxx_x._____xxx_x__xx_x_xx_)
            {
                foreach (var tab in mainWindow._xx__xx___x_xx_xx_x_x___.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx)
                {
                    var view = tab._____x___x_xxx___xx__ as __x__xxx_____x__x__xx_xx;

                    if (view is { } && !items.Any(x => x._xx__x_x_x___x_xx_x___x_ == view._____xx_xxx___x___xxx))
                    {
                        var item = ________x__xx_x_xx__xx_._______x__x_xx__x_.SingleOrDefault(x => x._xx__x_x_x___x_xx_x___x_ == view._____xx_xxx___x___xxx);

                        if (item is { })
                            items.Add(item);
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Chosen once when the type initializes: 50 on Windows and 100 on any other platform.
        /// </summary>
        private static readonly int __xxxx_xx____xxxxx_x__xx = ____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows ? 50 : 100;


        /// <summary>
        /// Runs the action on the thread pool and races it against a delay. If the action finishes
        /// first, no window is ever created. Otherwise a window with the title and a wrapped,
        /// centered 300-wide message is shown over the main window, and the background task closes
        /// and disposes it once the action returns.
        /// </summary>
        public static async Task _xxxx___x_x_x_x_x__xxxx(System.Action action, int delayMilliseconds, string title, string message)
        {
            ___x_x_x____xxxx_xxxxx__ progressWindow = null;

            var work = Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    // The failure is logged with the title and message, and the exception is
                    // rethrown so the task ends faulted.
                    _x_x__xxx____xxxxx_x_xx.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("@tp\u007FQ\\FYSd/'+\t\t\tU", "") + title + _xxx_xx_x_xxx_xxxxx_xx_x("_«\u00AD", "}Ó\u0096\u0097ï¤SjGx=>") + message + _xxx_xx_x_xxx_xxxxx_xx_x("·ª", "ÖÂ-ÒÁ5±") + exception));
                    throw;
                }

                // Closing runs through Application.Invoke because the window belongs to the UI
                // thread, not the thread-pool thread running this lambda.
                Application.Invoke(() =>
                {
                    if (progressWindow is not null)
                    {
                        progressWindow._x___x_xxx_x_x_xx_x__x_x = true;
                        progressWindow.Close();
                        progressWindow.Dispose();
                    }
                }, true);
            });

            // WhenAny returns the delay task when the action is still running after
            // delayMilliseconds. For example, with 500 ms and an action taking 2 s, the window
            // appears after about half a second.
            if (await Task.WhenAny(work, Task.Delay(delayMilliseconds)) != work)
            {
                progressWindow = new ___x_x_x____xxxx_xxxxx__
                {
                    Title = title
                };

                var s = new _xxx__xxx__x_xx_xx_x(message)
                {
                    Margin = 10,
                    Wrap = WrapMode.Word,
                    WidthRequest = 300,
                    TextAlignment = Alignment.Center
                };

                progressWindow.Content = s;

                progressWindow.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);
            }

            // Awaiting the task rethrows any exception from the action to the caller.
            await work;

            if (work.IsFaulted) throw work.Exception;
        }


        /// <summary>
        /// Switches to the event's item on the application thread and asks for the follow-up
        /// window.
        /// </summary>
        public static void __x____x__x____x___xxx_(object sender, _xxx___xx__x_xxx_____x_x e)
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                _x______xx__x_xx__x__(e.__x___x_xxxx___x_x_xxx_, true);
            }, true);
        }

        /// <summary>
        /// Logs the event, then on the UI thread gives the event's value to every view that is
        /// flagged, has a non-null sub-object and shows the event's item id.
        /// </summary>
        private static void __x_xxx__x___x__xxx(object sender, _x_x__x__x____xx_ args)
        {
            _x_x__xxx____xxxxx_x_xx._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                _xxx_xx_x_xxx_xxxxx_xx_x("t\"$54:'\u000E\u0017\u0014÷çäÄêÄØÆÉ\u0082\u00A0®¸º\u0081\u008FÈÙ", "") + args.__x_x_x___xxxx___xx_x___._x____x__xxxxx_x_x_____ + _xxx_xx_x_xxx_xxxxx_xx_x("\u0019", "\u0088l\u0092±´¡az") + args.__xx_x______xx_x_x__x_xx));

            Application.ExecuteOnApplicationThread(() =>
            {
                // The loop runs over a copied list of tabs, so assignments that add or remove tabs
                // cannot disturb the enumeration.
                var tabs = new List<__x_______x_xxx____xxx__>();
                foreach (var mainWindow in _x__x__x___x_x__xxxx_x._____xxx_x__xx_x_xx_)
                {
                    foreach (var tab in mainWindow._xx__xx___x_xx_xx_x_x___.___xx___xx_xxx_xx_x_x__x._xxxx_xx___xxx___xxx__xx)
                    {
                        tabs.Add(tab);
                    }
                }

                foreach (var tab in tabs)
                {
                    if (tab._____x___x_xxx___xx__ is __x__xxx_____x__x__xx_xx view
                        && view.__x_xxx_xxx_xxx
                        && view.__x_x_xxx_x__x____x_xxx is { }
                        && view._____xx_xxx___x___xxx == args.__x_x_x___xxxx___xx_x___._xx__x_x_x___x_xx_x___x_)
                    {
                        view.__x_x_xxx_x__x____x_xxx.__x_xxxx_xx_xxxxx__x_x = args.__xx_x______xx_x_x__x_xx;
                    }
                }
            }, true);
        }

        /// <summary>
        /// On the UI thread, finds the single link whose two keys match the event and does nothing
        /// if there is none. With a main window, it brings the window forward and uses the link in
        /// place when the current tab already shows the same key, or opens it otherwise. It then
        /// passes the event's extra value on. Without a main window, the link and that value go to
        /// a static fallback instead.
        /// </summary>
        private static void _x_x_x___x_xx_xxx_x___(object sender, _x_x_____xx_x__x_x_xx___ e)
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                var link =
                    ________x__xx_x_xx__xx_._x__xx_x_x_xxx_xx__xx___(_x___x_xxxx___xx__x__x_,
                    true, true, false)
                    .SingleOrDefault(x => x.___xxxxxxx_xx_x__x__x_xx == e.______x_x_x____x____xxxx &&
                    x.____x__xxxxxxx_xxxxx___x == e._xxxxxx__x_x_xxx_x___xx);

                if (link is not null)
                {
                    var mainWindow = _x__x__x___x_x__xxxx_x.MainWindow;
                    if (mainWindow is not null)
                    {
                        mainWindow.Present();


                        if (mainWindow._x__xxx___x__x_____xxxx_?.__xx_x___x__x__x____xx.___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx == link.___xxxxxxx_xx_x__x__x_xx)
                        {
                            mainWindow._xx___x_x____x_____xxxxx(link);
                        }
                        else
                        {
                            mainWindow._xxxx______xxxx__xxxxxx_(link, null, link.____x__xxxxxxx_xxxxx___x, true);
                        }

                        _x__x__x___x_x__xxxx_x._xx__xx_x_xx______x_____(mainWindow._x__xxx___x__x_____xxxx_.__xx_x___x__x__x____xx, e.__x___x_x_xxx__xxxx_x_, true);
                        return;
                    }
                    _x__x__x___x_x__xxxx_x._x_xx__x_x_x_xx___x_x__x(link, e.__x___x_x_xxx__xxxx_x_);
                }
            }, true);
        }


        /// <summary>
        /// Forwards the event's value to two receivers, in this order.
        /// </summary>
        public static void ______x_x____x_x__x_xx_x(object sender, ____x___xxxxx_x_xx_xxxx._xxx__xxxx___x_x_x_xxx_ e)
        {
            _xxx_xxx_xx_x_xx_x_xxxx_._xx_xx_____xxxx__x___(e._xx_xx_x_xx_xx_x_xxx_x);
            MediaPanel._x_xx__xxxxxxx_xxx_xxx(e._xx_xx_x_xx_xx_x_xxx_x);
        }


        /// <summary>
        /// Uses the stored static item when it is set and then forces the window flag to false.
        /// Otherwise it obtains a fresh item and uses the caller's flag. On macOS the window also
        /// gets a main menu.
        /// </summary>
        public static void _____x_xx_x__x_x_x_x___x(bool flag)
        {
            _x_x__x_xxx_x_x____xx_ item;
            bool value;
            if (_x_x__x_xxx_x_x____xx_._xx__xx__x______xx___xx is { })
            {
                item = _x_x__x_xxx_x_x____xx_._xx__xx__x______xx___xx;
                value = false;
            }
            else
            {
                item = ________x__xx_x_xx__xx_._x__x____xxxx_xx___x__();
                value = flag;
            }

            var window = new ___x__xxxx___x____x_x(item);

            if (____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs)
            {
                var menu = _xx_xxxx_x_xxxxxxx___x._xx_xxxx_xx__x__x_xx____(null);
                window.MainMenu = menu;
            }

            window._xxx_xxxxx__xxxxx_xx__x = value;
            window.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);
        }


        /// <summary>
        /// Picks a fallback id before activating the item: the first other item (different key)
        /// whose flag is set, else a default. For example, with current A and flagged B and C, the
        /// fallback is B's id.
        /// </summary>
        public static void _x______xx__x_xx__x__(___xx___xxx__x___xxxxx_x item, bool openWindow)
        {
            var others = ________x__xx_x_xx__xx_._______x__x_xx__x_.Where(x => x._____xx_______xx___xxx != item._____xx_______xx___xxx && x._xxxxx___x_x_xx_____xx__).ToList();

            _x___x_xxxx___xx__x__x_ = others.Count > 0 ? others.First()._xx__x_x_x___x_xx_x___x_ : ___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x;

            _x__x__x___x_x__xxxx_x.___xxxx___xx_xx_xxxxxx_(item._xx__x_x_x___x_xx_x___x_);

            // Skipped while the guard is set, which keeps a re-entrant call during the follow-up
            // window's show from creating another main window.
            if (!_xx_xx_xx__xx_______x_xx)
            {
                _x__x__x___x_x__xxxx_x.CreateMainWindow().Show();
            }

            ________x__xx_x_xx__xx_._______x_xx__xxxxx_x__x(item._____xx_______xx___xxx);

            // The guard covers only the follow-up window's creation and show. First throws if no
            // entry has the item's second key.
            if (openWindow && !_xx_xx_xx__xx_______x_xx)
            {
                _xx_xx_xx__xx_______x_xx = true;

                var window = new ___x__xxxx___x____x_x(________x__xx_x_xx__xx_._x_xxxxxxxx_x__x_xx___x().First(x => x._____xx_______xx___xxx == item._x__xxx_xxx_xx_x_x____x), item._x____x__xxxxx_x_x_____);
                window.__xx____xx_xxxxx_x__x_ = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xxx_xx_x_xxx_xxxxx_xx_x("û¯¬¸´\u0085Ç¼\u0098\u0099oc:WMNYYl =&3\u0013\r\u000B", "\u001B¾6¯Xi"), 0, false);
                window.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);

                _xx_xx_xx__xx_______x_xx = false;
            }

            // Last, a method is called on the object that the generic lookup returns for that type
            // argument.
            _xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<__x_xxx__xx_x__x_x__xxx>()._______xx_xxxxxx__xxxxx();
        }

        /// <summary>
        /// Not readonly, unlike the neighbouring fields, so other code in the class may reassign
        /// it.
        /// </summary>
        private static Version _x__xxx_x__x_x_x__x_x___ = new Version(10, 0, 56, 0);

        public static readonly string _____x__xxxxx_xxx__xxx__ = _xxx_xx_x_xxx_xxxxx_xx_x("ÔßÝÊ", "'a\u0018ERÊ\u0099¡Ò^Çp£æê");

        private static readonly DateTime __xxxxx_x_xx_xx__xx_x_x_ = DateTime.MaxValue;

        public static readonly string __x___xxxxx_xx__xxxxx_x_ = _xxx_xx_x_xxx_xxxxx_xx_x("", "èî\u0098þ|p");

        public static readonly string _xx__x__x__xxx_xxx__x_x_ = _xxx_xx_x_xxx_xxxxx_xx_x("ê\u00AD©\u0091¨\u0080\u0081\u0081Ø¼qxryIEJXI\u0006><=\u000C\u0002", "\u0016Àur ²\u001B");

        /// <summary>
        /// Static initializers run in textual order, so the id strings above must stay declared
        /// before these two TransferDataType fields or the fields would read null.
        /// </summary>
        public static readonly TransferDataType _xx_xx___xx_x_x_xx_x_xx_ = TransferDataType.FromId(__x___xxxxx_xx__xxxxx_x_);

        public static readonly TransferDataType __xxxxx_xxxxxx__xx_x_xxx = TransferDataType.FromId(_xx__x__x__xxx_xxx__x_x_);

        private static readonly string _x___x_x__x_xx___x____xx = _xxx_xx_x_xxx_xxxxx_xx_x("\u0081ÓÅ°¦¹", "");

        /// <summary>
        /// Set to true only around the follow-up window shown by the item-switching method.
        /// </summary>
        private static bool _xx_xx_xx__xx_______x_xx = false;
    }
}
