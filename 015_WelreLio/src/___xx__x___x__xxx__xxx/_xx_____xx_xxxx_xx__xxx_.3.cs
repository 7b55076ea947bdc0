using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
#pragma warning disable CS0618

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public partial class _xx_____xx_xxxx_xx__xxx_ : WelreLio.Core.IAllowProProvider
    {
        private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger _xxx_x_x_x_x____x___xx_ = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(_x_xxxx__x___xx_x_xx_xx("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083Ô@{q~paI@Q5'?", "Ñ\u0080\u000C,Þ5j\u00A0¶v/éGX£\u0080"));
        /// <summary>
        /// Holds 50 when the platform check reports macOS and 100 on any other platform.
        /// </summary>
        private static readonly int _xx__xxx_xxxx__x__x___xx = WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ? 50 : 100;
        private static System.Version _x_xx___x____x__xxx___xx = new System.Version(10, 0, 56, 0);
        private static readonly DateTime _xx_xxxxxx_xx_x_xxx___x = DateTime.MaxValue;
        /// <summary>
        /// Xwt transfer data types built from two types, for drag-and-drop or clipboard payloads
        /// that carry values of those types.
        /// </summary>
        public static readonly Xwt.TransferDataType __xxxx__x_x_x__x___x_xx = Xwt.TransferDataType.FromType(typeof(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x));
        public static readonly Xwt.TransferDataType _xxx___x_x_xxxxxxxxx__xx = Xwt.TransferDataType.FromType(typeof(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._______x__xx_x_xx_xxxx));
        /// <summary>
        /// Assembly-qualified name of the same type used for the second transfer data type above.
        /// </summary>
        public static readonly string _x__xxxxx__x___x___x__xx = typeof(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._______x__xx_x_xx_xxxx).AssemblyQualifiedName;
        private static readonly string __xx_x_x__x__x__xxx__xx = _x_xxxx__x___xx_x_xx_xx("\u009E\u0090plxrF", "^\u0090\u000Fù¸");
        private static DateTime ____x__x__x__xxx__x__x_x = DateTime.MinValue;
        private static readonly string __xxx_xx_xxxx_xx___xx_x_ = _x_xxxx__x___xx_x_xx_xx("®âöáñÈ", "l\u0080~\u0015WÛå");
        private static bool __xxxxxx_xxxxx_x___x = false;

        /// <summary>
        /// Collects each brain shown in a tab of any open window, in the order its first tab is
        /// met. Several tabs showing the same brain add it only once, because the id is checked
        /// before the lookup. A view whose id has no match in the collection is skipped. If the
        /// collection held two brains with the same id, SingleOrDefault would throw
        /// InvalidOperationException.
        /// </summary>
        private static List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__> _xx_x__x_x_xx__xxx_xx_x()
        {
            List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__> openBrains = new List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__>();

            foreach (_x_xxx____x_x_x_xxxx_xxx window in _x_xxx____x_x_x_xxxx_xxx._x_____xx__xx_xx__x)
            {
                foreach (_x_xx__x____xxxxxx_____x tab in window._xx___xx_x____xxxx_x___._x_x_______x__x_x_x._xx___xx___xx_xxxxxx___)
                {
                    // Tabs whose content is not this view type give null here and are ignored.
                    ___x_xxx_x_x______x__x_x view = tab._xx_xxx__xxxxxxxxxx___x_ as ___x_xxx_x_x______x__x_x;

                    if (view != null && !openBrains.Any(brain => brain._x__x____x_xxxx____xx__x == view._x_x_xxxxxx_____x_xx____))
                    {
                        WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__? match = __xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_.SingleOrDefault(brain => brain._x__x____x_xxxx____xx__x == view._x_x_xxxxxx_____x_xx____);

                        if (match != null)
                            openBrains.Add(match);
                    }
                }
            }

            return openBrains;
        }

        private static void _x___x_x__x_xxxx__xxx_xx(object sender, WelreLio.___x__xx_xxx__x__xx_xx_._x_xxx____x__xx_x_x___ args)
        {
            _xxx_x_x_x_x____x___xx_.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("h8", "wydxX\u0088¸") + args._x_xx_x_xxxx_xxxx______._x___xxxx_x_x__x_xx_x + _x_xxxx__x___xx_x_xx_xx("y", "%º¹¿+¯\u0014ê") + $"{args._x_x_xxx__xxx__x_x_xxxx}", Array.Empty<object>()), 1064);

            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                // The tabs are copied into a list before any assignment, so the loop below does
                // not enumerate the live tab collections while view state changes.
                List<_x_xx__x____xxxxxx_____x> tabs = new List<_x_xx__x____xxxxxx_____x>();

                foreach (_x_xxx____x_x_x_xxxx_xxx window in _x_xxx____x_x_x_xxxx_xxx._x_____xx__xx_xx__x)
                {
                    foreach (_x_xx__x____xxxxxx_____x tab in window._xx___xx_x____xxxx_x___._x_x_______x__x_x_x._xx___xx___xx_xxxxxx___)
                    {
                        tabs.Add(tab);
                    }
                }

                foreach (_x_xx__x____xxxxxx_____x tab in tabs)
                {
                    ___x_xxx_x_x______x__x_x view = tab._xx_xxx__xxxxxxxxxx___x_ as ___x_xxx_x_x______x__x_x;

                    // A view is updated only if it passes the flag check and has a non-null
                    // target, and only if it shows the brain named by the event. A null target
                    // would make the assignment throw.
                    if (view != null && view._x_x___xx___xxxxx___x_x && view._xx_x_xx__x_xx_xx_x_x__x != null && view._x_x_xxxxxx_____x_xx____ == args._x_xx_x_xxxx_xxxx______._x__x____x_xxxx____xx__x)
                    {
                        view._xx_x_xx__x_xx_xx_x_x__x.__xx_x__xxx_xx_x_xxxx_x = args._x_x_xxx__xxx__x_x_xxxx;
                    }
                }
            }, true);
        }

        private static void __xxxx_x_x_xxxxx_x__x___(object sender, WelreLio.___x__xx_xxx__x__xx_xx_.__xx___xx_x__x_x____x_ request)
        {
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                WelreLio.___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___? thought = __xx__x__x_xx_x_xx__xx__.___x_____x_x_xx__x_xxx(_x___xx___x_x___x___xx__, true, true, false).SingleOrDefault(candidate => candidate._xx_x____x_xx_xx_x_x____ == request._x___x__x_________xxxxx_ && candidate._xx_xx_xxx__x___x__xx_xx == request.__x____xx___x_x___x__xx_);
                if (thought != null)
                {
                    _x_xxx____x_x_x_xxxx_xxx mainWindow = _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx;

                    if (mainWindow != null)
                    {
                        mainWindow.Present();

                        // The null-conditional chain gives a null Guid when the main window has no
                        // current selection.
                        Guid? currentBrainId = mainWindow._xx_x__x_xx_x_x__xx_x_xx?._x____x__x__xxxxx_x__x._x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____;
                        Guid brainId = thought._xx_x____x_xx_xx_x_x____;

                        // HasValue stops a missing selection from passing as a match. With no
                        // selection, GetValueOrDefault returns Guid.Empty, which would otherwise
                        // equal a thought whose brain id is also Guid.Empty.
                        if (currentBrainId.GetValueOrDefault() == brainId && currentBrainId.HasValue)
                        {
                            mainWindow._____xxxx_x__xx_____x(thought);
                        }
                        else
                        {
                            // The thought belongs to a different brain than the one showing, so
                            // the window switches to it rather than using the same-brain path
                            // above.
                            mainWindow._xxxxxxxx__xxx_xxx_xx_xx(thought, null, thought._xx_xx_xxx__x___x__xx_xx, true);
                        }

                        _x_xxx____x_x_x_xxxx_xxx._x_x___xx_x__x_xxx_x_x__(mainWindow._xx_x__x_xx_x_x__xx_x_xx._x____x__x__xxxxx_x__x, request._______xxx_x__xxxx___x_, true);
                    }
                    else
                    {
                        // With no main window, a static method opens the thought directly with the
                        // request's value.
                        _x_xxx____x_x_x_xxxx_xxx._xx_x_x__xxxxx_xxxxxxxx(thought, request._______xxx_x__xxxx___x_);
                    }
                }
            }, true);
        }

        /// <summary>
        /// Runs an action on the thread pool and shows a wait dialog only if the action has not
        /// finished after the delay. For example, with a 500 ms delay, a 100 ms action shows no
        /// dialog. A 2 s action shows the dialog after about 500 ms, and the dialog is closed on
        /// the UI thread when the action ends. Exceptions from the action are logged with the title
        /// and message, then rethrown to the caller.
        /// </summary>
        public static async Task _____x__xxx_xx_x_x__x__x(Action action, int delayMilliseconds, string title, string message)
        {
            _____xxxx_x___x____xxx waitDialog = null;
            Task work = Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    _xxx_x_x_x_x____x___xx_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x_xxxx__x___xx_x_xx_xx("{d", ",I") + title + _x_xxxx__x___xx_x_xx_xx("%!3", "x:\u0007KÂ\u000F\\Ñuó¬") + message + _x_xxxx__x___xx_x_xx_xx("3.", "æKn|\u0091·\u0083") + $"{ex}", Array.Empty<object>()), 1111);
                    throw;
                }
                Xwt.Application.Invoke(() =>
                {
                    if (waitDialog != null)
                    {
                        // The flag is set before Close, then the dialog is closed and disposed.
                        waitDialog._xxx_xxxxxxx_x_xxx__x_ = true;
                        waitDialog.Close();
                        waitDialog.Dispose();
                    }
                }, true);
            });

            // WhenAny returns the delay task when the delay elapses first, and only then is the
            // dialog built.
            if (await Task.WhenAny(work, Task.Delay(delayMilliseconds)) != work)
            {
                waitDialog = new _____xxxx_x___x____xxx();
                waitDialog.Title = title;
                ___xx_____x_x_x__xx_x_ label = new ___xx_____x_x_x__xx_x_(message)
                {
                    Margin = 10,
                    Wrap = Xwt.WrapMode.Word,
                    WidthRequest = 300,
                    TextAlignment = Xwt.Alignment.Center
                };
                waitDialog.Content = label;
                waitDialog.____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
            }

            // Awaiting the work task propagates any exception the action threw.
            await work;

            if (work.IsFaulted)
            {
                throw work.Exception;
            }
        }

        /// <summary>
        /// On the application thread, opens the brain from the event arguments with the follow-up
        /// dialog enabled.
        /// </summary>
        public static void _x___x___x__xxxx____x__(object sender, WelreLio.___x__xx_xxx__x__xx_xx_._xxx_xxxx_x__x__x_x___ args)
        {
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                ___xx_x__x_xx__x_x_x_x_(args.____xx___x_x_xxx_x_____x, true);
            }, true);
        }

        /// <summary>
        /// Passes the event's value to two static handlers, in this order.
        /// </summary>
        public static void _xxxx__x_xx_______xxxx(object sender, WelreLio._x_x___xxx_xx___xxx__x_._x__xx__xx_xx_x_x___xx_x args)
        {
            ___xx_____x___xxx__xx__.__x_x_x__xx___xx_xxx_x_(args._x___xxxxxx_x_xx__x_xxx_);
            __xx_xx___xx_x_xxx__xxxx.__x_xxx__x_xx_xx_x__xxxx(args._x___xxxxxx_x_xx__x_xxx_);
        }

        /// <summary>
        /// Opens a brain window. If the static brain property is set, that brain is used and the
        /// window flag is forced to false. Otherwise a brain is created from the collection and the
        /// window flag takes the caller's value. The main menu is attached only when the platform
        /// flag is true. The window is then shown with the main window passed in.
        /// </summary>
        public static void __xxxx______xxx__x__x_(bool flag)
        {
            WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x brain;
            bool windowFlag;
            if (WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x._x_x_x___x_xxxx_xx_xxxxx != null)
            {
                brain = WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x._x_x_x___x_xxxx_xx_xxxxx;
                windowFlag = false;
            }
            else
            {
                brain = __xx__x__x_xx_x_xx__xx__._xxx__xx__xx___xx__x___x();
                windowFlag = flag;
            }

            ____x___x_x_x__x___xxxx window = new ____x___x_x_x__x___xxxx(brain);
            if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
            {
                Xwt.Menu menu = __x_xxxxxxxx___x_x_xx_xx._xx_______xx__x__x___(null);
                window.MainMenu = menu;
            }

            window.____xx_x___xx__xx_xxxxx_ = windowFlag;
            window.____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
        }

        /// <summary>
        /// Makes a brain active. It first stores the id of the first other brain whose flag is set,
        /// or the static default id if there is none. It then updates the windows and collection
        /// state and may open a follow-up dialog. Last, it calls the resolved service.
        /// </summary>
        public static void ___xx_x__x_xx__x_x_x_x_(WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ brain, bool openFollowUp)
        {
            // Brains are compared by the id on the cast type, so the target brain is never counted
            // as another brain.
            List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__> otherBrains = __xx__x__x_xx_x_xx__xx__._x_xx__x____x_xxx__xx_x_.Where(candidate => ((WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxxx_xx_x_xxxx_xxx____x) candidate)._x_xxxx_xxx___x_x____x_x != ((WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxxx_xx_x_xxxx_xxx____x) brain)._x_xxxx_xxx___x_x____x_x && candidate._xx__x__x_x_x_xxx__xx).ToList();
            _x___xx___x_x___x___xx__ = otherBrains.Count > 0 ? otherBrains.First()._x__x____x_xxxx____xx__x : WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______;

            _x_xxx____x_x_x_xxxx_xxx.___x_x__x__x__xxxxx__x__(brain._x__x____x_xxxx____xx__x);
            if (!__xxxxxx_xxxxx_x___x)
                _x_xxx____x_x_x_xxxx_xxx._xxxxx__xx_xx_xx_xxx_x_().Show();
            __xx__x__x_xx_x_xx__xx__._xx_x_x_x__x_x_xxxx__(((WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxxx_xx_x_xxxx_xxx____x) brain)._x_xxxx_xxx___x_x____x_x);
            if (openFollowUp && !__xxxxxx_xxxxx_x___x)
            {
                __xxxxxx_xxxxx_x___x = true;
                // First throws InvalidOperationException if no entry matches the brain's second
                // id.
                ____x___x_x_x__x___xxxx dialog = new ____x___x_x_x__x___xxxx(__xx__x__x_xx_x_xx__xx__.___x_xxx_x_x_xxx_x____().First(entry => ((WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxxx_xx_x_xxxx_xxx____x) entry)._x_xxxx_xxx___x_x____x_x == brain._______x_xx_____x_x__x_x), brain._x___xxxx_x_x__x_xx_x);
                dialog.__x_x__xxx_x_xxx_x___xxx = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_x_xxxx__x___xx_x_xx_xx("", ""), 0, false);
                dialog.____xx_______xxx_xxx_xx_(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
                // The guard is cleared once the dialog call returns, so later calls can open a
                // follow-up dialog again.
                __xxxxxx_xxxxx_x___x = false;
            }
            __xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x__x__xxx_xxxxx__x>().___xxx__xx_x__xx_x_xxx_();
        }
    }
}
#pragma warning restore CS0618
