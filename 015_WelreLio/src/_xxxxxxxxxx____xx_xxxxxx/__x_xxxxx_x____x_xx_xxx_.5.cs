/*
 * Partial widget code that works on a list of thoughts and the rows built from them. The public
 * bulk actions first call `_x__xxxxxxx_xx_xxx__` to page in any thoughts still missing up to
 * `__xxx__xx____x_x_x_x`, then pass the collected Ids to `___x_x__x_x________x`.
 * `_x_x_xxxxx___xxxxx__xxxx` disposes the old row icons, then rebuilds the index-keyed row
 * dictionary. It styles each row and attaches a click handler that keeps one highlighted row in
 * `_____x__x___xxx__xx_x_`. `_xxx_xxx_xx__xxxx_xxx__` sets a date range on
 * `__x_xxxxxx_xx_x_x_xx_x`, and the nested popup class shows a VBox in a borderless window sized
 * to its content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class __x_xxxxx_x____x_xx_xxx_ : VBox
    {
        /// <summary>
        /// Tops up `__x_xxx__x_xx_x_x_xxxxx_` to `__xxx__xx____x_x_x_x` entries by asking for one
        /// page that starts at the current count and asks only for the shortfall. For example, 40
        /// loaded with a limit of 100 requests offset 40 and size 60. The list is unchanged when it
        /// already holds the limit or more.
        /// </summary>
        private void _x__xxxxxxx_xx_xxx__()
        {
            if (__x_xxx__x_xx_x_x_xxxxx_.Count < __xxx__xx____x_x_x_x)
            {
                WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._xxxxx____x_x__xxxxx_x_x page = ___x_x__x_x________x.__xxxxxx__x__x____x_xxxx(_xx___x_x__x_x_x__x, __x_xxx__x_xx_x_x_xxxxx_.Count, __xxx__xx____x_x_x_x - __x_xxx__x_xx_x_x_xxxxx_.Count);
                __x_xxx__x_xx_x_x_xxxxx_.AddRange(page.Thoughts);
            }
        }
        /// <summary>
        /// Does nothing on a null or empty list; otherwise completes the list so the action covers
        /// every thought up to the limit, not just the loaded page.
        /// </summary>
        public void _x_x_xx__x__xx___xx_x_()
        {
            if (__x_xxx__x_xx_x_x_xxxxx_ == null || __x_xxx__x_xx_x_x_xxxxx_.Count == 0)
            {
                return;
            }
            _x__xxxxxxx_xx_xxx__();
            // Collects only forgotten thoughts, then reloads them by Id so that any thought no
            // longer forgotten in the fresh data is dropped from the set before the count is
            // shown.
            List<Guid> ids = __x_xxx__x_xx_x_x_xxxxx_.Where(thought => thought.ForgottenDateTime.HasValue).Select(thought => thought.Id).ToList();
            foreach (___x______x_xx__x__x__ loaded in ___x_x__x_x________x._____x_xxxx______xx___x_(ids, true).Thoughts)
            {
                if (!loaded.ForgottenDateTime.HasValue)
                {
                    ids.Remove(loaded.Id);
                }
            }
            // Passes a localized title, a message filled with the remaining Id count, and two
            // localized choices, then acts only when the returned text equals a localized text. If
            // no forgotten thoughts remain, the prompt still runs with a count of 0.
            if (__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(_x__x__x_xx_x__x_x.GetText(_x__xxx_xx_x__x_xxx_x___("ó×¤\u00A0¼½Ï¬\u008A\u009A\u0098qiA\u007FQG]BX e\u00058\u0012\t\u0007\u001B\u001B", "aºÐÊIÎ"), 0, false), _x__x__x_xx_x__x_x.GetText(_x__xxx_xx_x__x_xxx_x___("", "ðB\u0002®áÆöªÒòÈÑá"), new string[]{ids.Count.ToString(_x__xxx_xx_x__x_xxx_x___("Ç\u00A0", ""))}), new string[]{_x__x__x_xx_x__x_x.GetText(_x__xxx_xx_x__x_xxx_x___("dX@O-'~\u0018\u0015", "ñ©ú\u008F?øÄ¡µM¦·S"), 0, false), _x__x__x_xx_x__x_x.GetText(_x__xxx_xx_x__x_xxx_x___("RbjQC]\u0014\u0002)!58\u0008", "Á\u0086\u00AD\u001AìÊ¬"), 0, false)}) == _x__x__x_xx_x__x_x.GetText(_x__xxx_xx_x__x_xxx_x___("°êì÷õ\u001Aç¿\u0085;Mp|OO\u007F", "äL'wM"), 0, false))
            {
                ___x_x__x_x________x.____x_xxxx_x_x______x__x(ids);
                // Runs after the Id-based call on the same confirmed branch, with both arguments
                // null.
                ____x___xx__x_xx_xxxxxx_(null, null);
            }
        }
        /// <summary>
        /// Hands the Ids of every thought to `_xx_x____x_xx_____x_x___`, after filling the list up
        /// to the limit; a null or empty list skips the call.
        /// </summary>
        public void ___x_x__x___xxxxxxx()
        {
            if (__x_xxx__x_xx_x_x_xxxxx_ != null && __x_xxx__x_xx_x_x_xxxxx_.Count > 0)
            {
                _x__xxxxxxx_xx_xxx__();
                List<Guid> ids = __x_xxx__x_xx_x_x_xxxxx_.Select(thought => thought.Id).ToList();
                ___x_x__x_x________x._xx_x____x_xx_____x_x___(ids);
            }
        }
        /// <summary>
        /// Passes all Ids with the flag inverted, so `select` true sends false and the reverse; the
        /// trailing argument is always false.
        /// </summary>
        public void __xx_x_____xx__xxx__x_(bool select)
        {
            if (__x_xxx__x_xx_x_x_xxxxx_ == null || __x_xxx__x_xx_x_x_xxxxx_.Count == 0)
            {
                return;
            }
            _x__xxxxxxx_xx_xxx__();
            List<Guid> ids = __x_xxx__x_xx_x_x_xxxxx_.Select(thought => thought.Id).ToList();
            ___x_x__x_x________x._____xxx__xxx____xx_x_x._x_xxxx_x___xxxx___xx_(ids, !select, false);
        }
        /// <summary>
        /// Row rebuild. Icons of the previous rows are disposed and nulled before the dictionary is
        /// cleared, and the highlighted row is reset so the click handler never unhighlights a row
        /// from the old set.
        /// </summary>
        public void _x_x_xxxxx___xxxxx__xxxx(List<___x______x_xx__x__x__> thoughts)
        {
            foreach (_____x__xx_x__x_____xxx_ item in _x__x__x_x_____x_x_____x.Values)
            {
                if (item._x___xxxxx_x_xx_x_xxxx != null)
                {
                    item._x___xxxxx_x_xx_x_xxxx.Dispose();
                    item._x___xxxxx_x_xx_x_xxxx = null;
                }
            }
            _x__x__x_x_____x_x_____x.Clear();
            _____x__x___xxx__xx_x_ = null;
            int index = 0;
            foreach (___x______x_xx__x__x__ thought in thoughts)
            {
                // The row index stored on the item is also its dictionary key, so keys run 0..n-1
                // in the order of `thoughts`.
                _____x__xx_x__x_____xxx_ item = new _____x__xx_x__x_____xxx_(_xx_x__xxxxx_x_x_x_.__x__x_x_x____x_x__x_x_x, true, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_, thought, false, 0, null, null, null)
                {
                    __xx___x_x___x_xxxx_xxx = _xx_xxxx_x__xx_xx____x,
                    BackgroundColor = ____xx__x_x_xx_x_xx_x,
                    ____xx_x__xx_xx__x_x__x = ___xx_xx__x_x_____x_x__,
                    _x___x_x__x_____xxxx_ = thought.____xxxx____xx___x_xxx_x,
                    HeightRequest = 20.0,
                    __xxxxxx__x_xxx_x__xx_ = index,
                    __xx_xxx__x___x__x__x__x = _xxx_x_x_x_x___x_x_x__x,
                    __xx_xx___xxx_xxx___xx__ = _xxx_xx_xx___xxxxxxx_xxx
                };
                // Forgotten thoughts get the row's `__xx___x_x___x_xxxx_xxx` colour at half alpha;
                // a colour set further down replaces this dimmed value.
                if (thought.ForgottenDateTime.HasValue)
                {
                    Xwt.Drawing.Color color = item.__xx___x_x___x_xxxx_xxx;
                    color.Alpha = 0.5;
                    item.__xx___x_x___x_xxxx_xxx = color;
                }
                if (!string.IsNullOrEmpty(thought._xx__xxx____xx_____xxxx.____x__x_xxx__xx__xxx__))
                {
                    bool iconLoaded = false;
                    // Picture entries whose value starts with a fixed prefix are loaded from the
                    // assembly that defines the thought type, and other Picture values are loaded
                    // by the value alone; both are scaled to a 12-unit box.
                    if (thought._xx__xxx____xx_____xxxx._xx__x__xx_xxxx_x__x__x_ == _x_____xxx_x_xxx_____x_x.Picture)
                    {
                        // The flag is set before the load, so a failed Picture load is only logged
                        // and leaves the row without an icon instead of using the fallback below.
                        iconLoaded = true;
                        try
                        {
                            if (thought._xx__xxx____xx_____xxxx.____x__x_xxx__xx__xxx__.StartsWith(_x__xxx_xx_x__x_xxx_x___("àÓ§\u008B¢¶·\u008BÂ°\u0095pl>", "\u000F%Åºé5")))
                            {
                                item._x___xxxxx_x_xx_x_xxxx = __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x.____xxxx_xx_x____xx(typeof(___x______x_xx__x__x__).Assembly, thought._xx__xxx____xx_____xxxx.____x__x_xxx__xx__xxx__).WithBoxSize(12.0);
                            }
                            else
                            {
                                item._x___xxxxx_x_xx_x_xxxx = __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x.____xxxx_xx_x____xx(thought._xx__xxx____xx_____xxxx.____x__x_xxx__xx__xxx__).WithBoxSize(12.0);
                            }
                        }
                        catch (Exception ex)
                        {
                            _xxx_xx_xxx__x_x___x_x__._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_x__xxx_xx_x__x_xxx_x___("\u0095¯½\u0080\u009C\u0087\u0093mg0`vL@V\u001A5:6?3\u0003K\u0006\u0016\u00A0ëáôø\u0083ØÔËÐ³¿·¾Â\u0080\u0093\u0098\u0090(-@sM\\W_Je\u0005\u0017z\\H\u0014F\0¨«ÆñÏÒÉÝÈã\u0084°µºÆÐÔÙx;l:3\u0006dWT,i\06*\rLNZ£ó½ë¿\u009E¡É\u008A½", "½¦k\u0001°<Å"), new object[]{thought.Id, thought.Name, thought._xx__xxx____xx_____xxxx.____x__x_xxx__xx__xxx__, ex}), 1185);
                        }
                    }
                    else if (_x__xxx_x_x__xxxx__xxx__.__x_xxx__xx__x_x__x_x_x_(thought._xx__xxx____xx_____xxxx.____x__x_xxx__xx__xxx__))
                    {
                        iconLoaded = true;
                        try
                        {
                            item._x___xxxxx_x_xx_x_xxxx = __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x._________xx_xx__x______(thought._xx__xxx____xx_____xxxx.____x__x_xxx__xx__xxx__, 200000L).WithBoxSize(12.0);
                        }
                        catch (Exception ex)
                        {
                            _xxx_xx_xxx__x_x___x_x__._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_x__xxx_xx_x__x_xxx_x___(".\n\u001Aå÷úüóÍ\u008AÆÐÖª¨ô¯\u0090\u0090\u0099\u0099\u0099&y{;NFQS\u001E6)2(\u0002\0O\u0004\u0018÷þþí\u0080ÓÆÚÉ¤¢¥ø¶\u0085\u0082\u009AÕ#^ywjAE@\u001B\u000B\rpj~\u001E\\\u000EV¡ÜçùèÃÃÆ\u0099\u008E¦£°üÞÊÓ\u00831z,9<jI^V\u001F\u0016, 3BTPU\u0005·ñ±\u00A0«Ó\u009CË", "ÏÌæß"), new object[]{thought.Id, thought.Name, thought._xx__xxx____xx_____xxxx.____x__x_xxx__xx__xxx__, ex}), 1191);
                        }
                    }
                    // Reached only when the value is neither a Picture nor accepted by the check
                    // above; it uses the value with size 12.
                    if (!iconLoaded)
                    {
                        item._x___xxxxx_x_xx_x_xxxx = __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x._____x_xx_x_x_x___xx__x_(thought._xx__xxx____xx_____xxxx.____x__x_xxx__xx__xxx__, 12);
                    }
                }
                // An explicit colour on the thought overrides the default and the dimmed forgotten
                // colour alike.
                if (thought.__xxx_x_xxx___x_xx__.HasValue)
                {
                    item.__xx___x_x___x_xxxx_xxx = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(thought.__xxx_x_xxx___x_xx__.Value);
                }
                if (thought._x__x_xx_x_xxxx___x.HasValue)
                {
                    item.____xx_x__xx_xx__x_x__x = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(thought._x__x_xx_x_xxxx___x.Value);
                }
                // The click handler ignores `button`. A secondary click only passes the Id on, and
                // a click with Command or Control passes the whole thought on; both return before
                // the highlight changes.
                item.____x_xx___xx_______xx = delegate (_xxxx_x_xxx_x_xx___xxx sender, int button, bool secondary)
                {
                    if (secondary)
                    {
                        _x_xxx_xx_xx_x_x___x__x_._x_xxx__x_xx__xx_xx__x(sender.__x_xxx_xx__xx____xxxxxx.Id);
                        return;
                    }
                    if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
                    {
                        ___x_x__x_x________x._xxxxx_____x___x__xx_x(sender.__x_xxx_xx__xx____xxxxxx);
                        return;
                    }
                    // Highlights the clicked row and clears the previous one. The cast requires
                    // the sender to be a row of this item type.
                    sender.__xx____x_x_xxxx___x____ = true;
                    if (_____x__x___xxx__xx_x_ != null)
                    {
                        _____x__x___xxx__xx_x_.__xx____x_x_xxxx___x____ = false;
                    }
                    _____x__x___xxx__xx_x_ = (_____x__xx_x__x_____xxx_)sender;
                    // A forgotten thought first triggers `_x___x_x__xx___xxxxx(true)` and, when
                    // present, a call on `_xxx_x_x_x_xx_x_x___x_x`, before the open step below.
                    if (((___x______x_xx__x__x__)sender.__x_xxx_xx__xx____xxxxxx).ForgottenDateTime.HasValue)
                    {
                        ___x_x__x_x________x._x___x_x__xx___xxxxx(true);
                        if (___x_x__x_x________x._xxx_x_x_x_xx_x_x___x_x != null)
                        {
                            ___x_x__x_x________x._xxx_x_x_x_xx_x_x___x_x.__x__x__xx_x_xxx_x__xx_x();
                        }
                    }
                    // When the check on the looked-up Id returns false, the thought is opened by
                    // Id, and a `___xxxx__xxxxx_x__x_x__` thrown there becomes an error dialog.
                    // When the check returns true, a different error dialog is shown and nothing
                    // is opened.
                    if (!___x_x__x_x________x.___xx__x_xx___xxx___x_x_(sender.__x_xxx_xx__xx____xxxxxx.Id).___x___xx_x_x_xx_xxxxx__())
                    {
                        try
                        {
                            ___x_x__x_x________x.________xx_x_xx__x_xxxx_(sender.__x_xxx_xx__xx____xxxxxx.Id, true, null);
                        }
                        catch (___xxxx__xxxxx_x__x_x__)
                        {
                            _xx__xxx__x__x_x____x__x dialog = _xx__xxx__x__x_x____x__x.___xx__xx____x__xx____(_x__x__x_xx_x__x_x.GetText(_x__xxx_xx_x__x_xxx_x___("TET]T[&d\u000500\u0013\n\u001C\u000FËúÀå÷ÓÍÇß", ""), 0, false), ___x_x__x_x________x.___xxxx_xxxx_xxx_x_xx__x, _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.____x_xx__xx_xx__x_x__x, _xxxx_____x_x_x_xxxx_xxx.Error);
                            __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(dialog);
                        }
                    }
                    else
                    {
                        _xx__xxx__x__x_x____x__x dialog = _xx__xxx__x__x_x____x__x.___xx__xx____x__xx____(_x__x__x_xx_x__x_x.GetText(_x__xxx_xx_x__x_xxx_x___("ÞöêÎÚÛ\u0098é¬¤§¾\u0088\u0093\u00A0\u009A°keu|RfXTU/+34:", "HD~\u0081p3ÚL"), 0, false), ___x_x__x_x________x.___xxxx_xxxx_xxx_x_xx__x, _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.____x_xx__xx_xx__x_x__x, _xxxx_____x_x_x_xxxx_xxx.Error);
                        __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(dialog);
                    }
                };
                // Rows are added to the dictionary and packed into the container in the same
                // order, so key order matches visual order.
                _x__x__x_x_____x_x_____x.Add(index, item);
                __xxx_x_x_xx_xxxxxx_.PackStart(item);
                index++;
            }
        }
        /// <summary>
        /// Sets a range that starts `days` before now and ends at the next midnight, or at now when
        /// now is exactly midnight. For example, days 7 at 14:30 gives a start seven days back at
        /// 14:30 and an end at 00:00 tomorrow. A null target skips everything, including the
        /// preceding call.
        /// </summary>
        public void _xxx_xxx_xx__xxxx_xxx__(int days)
        {
            if (__x_xxxxxx_xx_x_x_xx_x == null)
            {
                return;
            }
            __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______.__xxx______xx__xxx();
            // DateTime.Now is read twice, so start and end can differ by the time between the
            // reads.
            DateTime from = DateTime.Now.AddDays((double)days * -1.0);
            DateTime now = DateTime.Now;
            __x_xxxxxx_xx_x_x_xx_x._x_x__xxx____x__xx_xx._xx_xx_xxx_x_xx___xx__xx = from;
            __x_xxxxxx_xx_x_x_xx_x._x_x_xxx_x____xxx__x___x._xx_xx_xxx_x_xx___xx__xx = ((now.Date == now) ? now : (now + TimeSpan.FromDays(1.0)).Date);
        }
        static readonly ILogger _xxx_xx_xxx__x_x___x_x__ = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(_x__xxx_xx_x__x_xxx_x___("vAUuL$%=t%\r\u001C\u001D\tëû¼ËÅ×ÁÇÈ\u0093«¿½³", "¼ÙÕ¿Æí\u00B1ýÔ"));
        static readonly int __xx_x_x_x_xxxxxxxx_x_x_ = 252;
        /// <summary>
        /// Borderless popup that is neither resizable nor shown in the taskbar and hosts
        /// `________x___x__x_x_x___x`. It starts with empty bounds and takes real bounds only in
        /// `__x__x____x_xx__x_xxx_x`. The scroll view's 1.0 margin lets the frame's background show
        /// as a one-unit border. `scrollable` controls only vertical scrolling; horizontal
        /// scrolling is always off.
        /// </summary>
        class ________x_xxx_____x___ : ___x___xxxx___xxxxx_x_xx
        {
            public VBox ________x___x__x_x_x___x;
            const int __xxx_x_xxx_xxxxx___x___ = 1;
            public ________x_xxx_____x___(Widget owner, bool scrollable) : base(owner)
            {
                ScreenBounds = new Xwt.Rectangle(0.0, 0.0, 0.0, 0.0);
                ________x___x__x_x_x___x = new VBox();
                ScrollView scrollView = new _xx_x_xx___x__xxxx__();
                scrollView.VerticalScrollPolicy = (scrollable ? ScrollPolicy.Automatic : ScrollPolicy.Never);
                scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
                scrollView.Content = ________x___x__x_x_x___x;
                scrollView.Margin = 1.0;
                scrollView.BackgroundColor = global::WelreLio.ThemeColors.Background;
                ShowInTaskbar = false;
                Decorated = false;
                Resizable = false;
                Padding = 0.0;
                VBox frame = new VBox();
                frame.BackgroundColor = _xx_xxxx__x_____xx_x__x.__xx__x_x__xxx__________;
                frame.PackStart(scrollView, true);
                Content = frame;
            }
            /// <summary>
            /// Clearing HeightRequest to -1 lets the content report its natural height. Adding 2.0
            /// covers the 1.0 margin on the top and the bottom, so 100 units of content give a
            /// 102-unit window. Bounds come from the base helper using the anchor, that height, the
            /// outer class's `_x_xx_____x__xxx_____` and the screen. When accessibility is enabled,
            /// the same bounds are set again after Show.
            /// </summary>
            public void __x__x____x_xx__x_xxx_x(Xwt.Rectangle anchor, Screen screen)
            {
                ________x___x__x_x_x___x.HeightRequest = -1.0;
                double height = ________x___x__x_x_x___x.Surface.GetPreferredSize(false).Height + 2.0;
                Xwt.Rectangle bounds = ___x___xxxx___xxxxx_x_xx._xxx_xx_xxx__xx_x_x__x_(anchor, height, __x_xxxxx_x____x_xx_xxx_._x_xx_____x__xxx_____, screen, false);
                ScreenBounds = bounds;
                Show();
                if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                {
                    ScreenBounds = bounds;
                }
            }
        }
        partial class ___x_____x_xx_xxxx__x_ : __x_xxxxx_x____x_xx_xxx_.________x_xxx_____x___
        {
            public __x_xxxxx_x____x_xx_xxx_.___x_____x_xx_xxxx__x_.SelectThoughtType _xx__x__x___xxxx___x___x;
            public __x_xxxxx_x____x_xx_xxx_.___x_____x_xx_xxxx__x_.SelectLinkType ____x_xx__x__x_xx__xx_;
            List<Guid> _xx_x__x__xxxxx_x_x_x_;
        }
    }
}
