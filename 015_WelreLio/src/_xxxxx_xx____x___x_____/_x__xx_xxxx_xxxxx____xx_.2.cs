/*
 * Builds and manages a list of thoughts shown as clickable rows inside a VBox. It also defines a
 * borderless scrolling popup window that sizes itself to its content next to an anchor rectangle.
 * The row builder disposes the icons of the previous rows and clears the index-keyed row
 * dictionary and the remembered selected row. It then creates one row per thought, with its icon,
 * its colors and a click handler that selects, opens or activates that thought. The bulk
 * operations share a loaded-thought list, which a top-up helper first extends from the store up to
 * a limit; they then act on its ids. A date helper sets a range that runs from some days back to
 * the next midnight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxxx_xx____x___x_____;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.___x_x_______xx___xx_xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__x___x_xx__xx__xx_xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xxxxxx_x_x_x_x_____;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_x___x_x_x__x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xx__xx_xx_x_x__xxxxx;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.__xxxx_x____x_xx_x_x;

namespace WelreLio._xxxxx_xx____x___x_____;

public partial class _x__xx_xxxx_xxxxx____xx_ : VBox
{
    /// <summary>
    /// Borderless, non-resizable popup window kept out of the taskbar. Its content is a VBox inside
    /// a scroll view that never scrolls horizontally, wrapped in a frame VBox with its own
    /// background color.
    /// </summary>
    private class ___xx_xxx____x_x_xx : __x_x___xx_xxx_xxx_xx___
    {
        /// <summary>
        /// Rows go in here, and its natural height sets the popup's height in the sizing method
        /// below.
        /// </summary>
        public VBox _xx_x_x__x____xxx_xx_x;

        private const int __x_____xxxx_xx_xxx__x_x = 1;

        /// <summary>
        /// When allowVerticalScroll is false, the vertical scroll policy is Never, so content
        /// taller than the popup cannot be scrolled.
        /// </summary>
        public ___xx_xxx____x_x_xx(Widget owner, bool allowVerticalScroll)
            : base(owner)
        {
            // Starts with zero-sized bounds; the real position and size are set only when the
            // sizing method runs.
            base.ScreenBounds = new Rectangle(0.0, 0.0, 0.0, 0.0);
            _xx_x_x__x____xxx_xx_x = new VBox();
            var scrollView = new _____x_xxxx_x___x_x___();
            scrollView.VerticalScrollPolicy = (allowVerticalScroll ? ScrollPolicy.Automatic : ScrollPolicy.Never);
            scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
            scrollView.Content = _xx_x_x__x____xxx_xx_x;
            // The one-unit margin lets the frame's background color show around the scroll view as
            // a border. The sizing method adds 2.0 to the height to cover the top and bottom
            // edges.
            scrollView.Margin = 1.0;
            scrollView.BackgroundColor = ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_;
            base.ShowInTaskbar = false;
            base.Decorated = false;
            base.Resizable = false;
            base.Padding = 0.0;
            var frame = new VBox();
            frame.BackgroundColor = ___xxx__x___x___x_xx_._x_xx_x___xx_x____xxx_x;
            frame.PackStart(scrollView, true);
            base.Content = frame;
        }

        /// <summary>
        /// Measures the content and asks the base class helper to place a rectangle of that height
        /// and the outer class's fixed width against anchorBounds on the given screen. It then
        /// shows the window at those bounds.
        /// </summary>
        public void _xx___xx____x__x_xxxxxxx(Rectangle anchorBounds, Screen screen)
        {
            // Setting -1 clears any earlier height request, so the measurement below reflects the
            // current rows rather than a previous size.
            _xx_x_x__x____xxx_xx_x.HeightRequest = -1.0;
            // Example: rows that want 118 give a popup height of 120, one unit of margin above and
            // one below.
            double height = ((Widget)_xx_x_x__x____xxx_xx_x).Surface.GetPreferredSize(false).Height + 2.0;
            Rectangle bounds = __x_x___xx_xxx_xxx_xx___.__xx__xxx_xxx__xx_x_(anchorBounds, height, _x__xx_xxxx_xxxxx____xx_.___xxx_xx__xx_x__xxxxxx, screen, false);
            base.ScreenBounds = bounds;
            Show();
            // On Windows the same bounds are assigned again after Show; on other platforms the
            // assignment before Show is the only one.
            if (AppDescription.IsWindows)
            {
                base.ScreenBounds = bounds;
            }
        }
    }

    private partial class _____xx_xx__x___xx_xxxxx : _x__xx_xxxx_xxxxx____xx_.___xx_xxx____x_x_xx
    {
        public SelectThoughtType _xxxx_x_x_xx_xxxxxx_x_x;

        public SelectLinkType _xxx___xxxxxx___xx____x_;

        private List<Guid> ____xxxxx__xx_x___xx__xx;
    }

    /// <summary>
    /// Logger used to record failures when a row icon cannot be loaded.
    /// </summary>
    private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger __x_x_x_x__x_xxx________ = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(__xxxxx_xx_x__x_xxx__xx("\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\u001B5'1\u0017\u0018#\u001Bïíã", "O¹éÞ>\u0093Ô"));

    private static readonly int __xx___xx___xxxx_xx__x__ = 252;

    /// <summary>
    /// Replaces all rows with one row per thought, in the order of the given list.
    /// </summary>
    public void ______x_x_xx__x__xxx__x(List<__x___x_x_xxx_x_xx_x> thoughts)
    {
        // The icons of the outgoing rows are disposed and nulled before the dictionary is cleared,
        // because Clear only drops the references.
        foreach (__x__xxxxx__x_x_x cell in _x_x_x_x_xx____x___x_.Values)
        {
            if (cell._xx_x__xx__x___x_xxx___ != null)
            {
                cell._xx_x__xx__x___x_xxx___.Dispose();
                cell._xx_x__xx__x___x_xxx___ = null;
            }
        }
        _x_x_x_x_xx____x___x_.Clear();
        // The remembered selected row belongs to the old set, so it is reset; otherwise the next
        // click would unflag a discarded row.
        __x__x___x__x_xx_x__xx__ = null;
        // The index keys each row in the dictionary and is also stored on the row, so the n-th
        // thought gets key n. Duplicate thoughts in the list still get distinct keys.
        int index = 0;
        foreach (__x___x_x_xxx_x_xx_x thought in thoughts)
        {
            var row = new __x__xxxxx__x_x_x(___xx__x___xxxxxxxxxx__x.____x_x_x_xx_x______xxxx, true, ___x_x_xx___x_xx___._xxx__xxx_x___xx___x__x, thought, false, 0, null, null, null)
            {
                _xx__x___x__xxx___x_xx_ = this.__x___xx__x_x____xxxx__x,
                BackgroundColor = this.___x_xx_x_x___x_xx___x_,
                _x_xx___xxxxxx__x___xx_ = this._xxxx_xxxx_x_xx__xxx____,
                _xx__xx_x__xx_x__x__xx_ = thought.___xx_x__xxxxxx_xxxxxxx,
                HeightRequest = 20.0,
                _xxx__x_x_x_x_x__xxxxxxx = index,
                __xxx_xxx___x_xxx___xx_x = this.____x_x_xxx____xx__x_x_,
                ___x___x__xx____x__xx_x_ = this._xx_xx__x____xxx__xxx
            };
            // Forgotten thoughts get their text color at half opacity.
            if (thought.ForgottenDateTime.HasValue)
            {
                Color color = row._xx__x___x__xxx___x_xx_;
                color.Alpha = 0.5;
                row._xx__x___x__xxx___x_xx_ = color;
            }
            // An icon is built only for a non-empty icon string. The icon's kind picks one of
            // three loaders, each sized to a box of 12.
            if (!string.IsNullOrEmpty(thought._xxx_xxx_x_x__x__x_x__._xxx_xxxx_x__xx__xx_x___))
            {
                if (thought._xxx_xxx_x_x__x__x_x__.___x_x__x_xxxx__x_x____x == _xxxx__x_x_xx__xxxx_.ImageURL)
                {
                    try
                    {
                        // For an image URL with the checked prefix, the image is loaded as a
                        // resource from the assembly that holds the thought type; any other URL
                        // goes to the plain loader. On failure, the thought's id, name and icon
                        // string are logged with the exception, and the row is left without an
                        // icon.
                        if (thought._xxx_xxx_x_x__x__x_x__._xxx_xxxx_x__xx__xx_x___.StartsWith(__xxxxx_xx_x__x_xxx__xx("ÑäöØÓÉÆØ\u0093\u0087¤\u00A0¼Î", "SAØ\u0018óò")))
                        {
                            row._xx_x__xx__x___x_xxx___ = _x_xxx____x___x__x_____x._x_x_xx____x____xx_._x____xx___x_x__xxxx(typeof(__x___x_x_xxx_x_xx_x).Assembly, thought._xxx_xxx_x_x__x__x_x__._xxx_xxxx_x__xx__xx_x___).WithBoxSize(12.0);
                        }
                        else
                        {
                            row._xx_x__xx__x___x_xxx___ = _x_xxx____x___x__x_____x._x_x_xx____x____xx_._x____xx___x_x__xxxx(thought._xxx_xxx_x_x__x__x_x__._xxx_xxxx_x__xx__xx_x___).WithBoxSize(12.0);
                        }
                    }
                    catch (Exception ex)
                    {
                        __x_x_x_x__x_xxx________._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxxx_xx_x__x_xxx__xx("\u0084°¬³\u00AD\u0090\u0082\u009D\u0097!\u007Fg\u007FqA\u000BFK9. 2|\u0017\u0005Q\u0014\u0010çé´éÇÚßÂÌ¦©ó³\u0082\u0087\u0081ØÝQd|oF@[\u0016t\0koy\u001BW\u0013Y\\×âþíøÎÙ\u0094õ£¤µ÷ãÅÎ\u0088Ë\u007F+<7WFC]\u001A\u0011);>}YKP\u0002²ú¬¯\u0096Ø\u0099Ì", ""), new object[] { thought.Id, thought.Name, thought._xxx_xxx_x_x__x__x_x__._xxx_xxxx_x__xx__xx_x___, ex }), 1185);
                    }
                }
                else if (_x_xx_xx__x__x_x_xx____.___x_x_xxx___x_x___xxxx_(thought._xxx_xxx_x_x__x__x_x__._xxx_xxxx_x__xx__xx_x___))
                {
                    try
                    {
                        row._xx_x__xx__x___x_xxx___ = _x_xxx____x___x__x_____x._x_x_xx____x____xx_._x_____x_x__x__xxx_xxxx_(thought._xxx_xxx_x_x__x__x_x__._xxx_xxxx_x__xx__xx_x___, 200000L).WithBoxSize(12.0);
                    }
                    catch (Exception ex2)
                    {
                        __x_x_x_x__x_xxx________._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxxx_xx_x__x_xxx__xx("", ""), new object[] { thought.Id, thought.Name, thought._xxx_xxx_x_x__x__x_x__._xxx_xxxx_x__xx__xx_x___, ex2 }), 1191);
                    }
                }
                else
                {
                    row._xx_x__xx__x___x_xxx___ = _x_xxx____x___x__x_____x._x_x_xx____x____xx_._x_x___xxxxxxxxx__x___x_(thought._xxx_xxx_x_x__x__x_x__._xxx_xxxx_x__xx__xx_x___, 12);
                }
            }
            // A thought's own text and background colors, when present, are converted and override
            // the defaults copied from the list.
            if (thought.___x_x___xx_x_xxxxx___x.HasValue)
            {
                row._xx__x___x__xxx___x_xx_ = _x_xx_xx__x__x_x_xx____._x_____xxx_____xx_x_____(thought.___x_x___xx_x_xxxxx___x.Value);
            }
            if (thought.____x_xx_x___xxxx_xx_x.HasValue)
            {
                row._x_xx___xxxxxx__x___xx_ = _x_xx_xx__x__x_x_xx____._x_____xxx_____xx_x_____(thought.____x_xx_x___xxxx_xx_x.Value);
            }
            // A secondary click sends the thought's id to the app controller. A click with Command
            // or Control held hands the thought to the shared object. Each of these returns before
            // any selection change.
            row.__xxx__x___xx__xxx__x___ = delegate(____x_xxxxx_xx__x_____x clicked, int clickIndex, bool secondary)
            {
                if (secondary)
                {
                    AppController._xxx_______x_x_x___xx(clicked.__x_x_xxxxx___x_xx__x__x.Id);
                    return;
                }
                if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
                {
                    __________x_____x_xxx_xx.__xx_x_x_x__xx__xx___x__(clicked.__x_x_xxxxx___x_xx__x__x);
                    return;
                }
                // A plain click flags the clicked row, unflags the previously remembered row and
                // remembers the clicked one.
                clicked.__xx____x_xxx_x__x__x_ = true;
                if (__x__x___x__x_xx_x__xx__ != null)
                {
                    __x__x___x__x_xx_x__xx__.__xx____x_xxx_x__x__x_ = false;
                }
                __x__x___x__x_xx_x__xx__ = (__x__xxxxx__x_x_x)clicked;
                // For a forgotten thought, the shared object's method is first called with true.
                // Its optional member is notified when set, and only then does the activation
                // check below run.
                if (((__x___x_x_xxx_x_xx_x)clicked.__x_x_xxxxx___x_xx__x__x).ForgottenDateTime.HasValue)
                {
                    __________x_____x_xxx_xx._x_x_x_x_xxxxxxxx__x_xx(true);
                    if (__________x_____x_xxx_xx._x_____xxx_xxx___xxxx___ != null)
                    {
                        __________x_____x_xxx_xx._x_____xxx_xxx___xxxx___.__xxx_x_____xxx_xx_____x();
                    }
                }
                // Activation is attempted only when the looked-up thought fails this check. Only
                // the one caught exception type is turned into an error notice. When the check
                // passes, an error notice is shown and nothing is activated.
                if (!__________x_____x_xxx_xx.GetThought(clicked.__x_x_xxxxx___x_xx__x__x.Id).____x___x_____xxxx__x__x())
                {
                    try
                    {
                        __________x_____x_xxx_xx._xx_xx_______xx_____x_x_(clicked.__x_x_xxxxx___x_xx__x__x.Id, true, null);
                    }
                    catch (_xxx_x__xx____xxx_x_xx)
                    {
                        Notice message = Notice.Create(_x___x_xx____xxx_x_xxx__.GetText(__xxxxx_xx_x__x_xxx__xx("ûØ·¸³¾\u0085Éº\u009D\u0093qlzmiT~GU5+%=", ""), 0, false), __________x_____x_xxx_xx.DisplayName, Notice.NoticeKind.Error, NoticeOptions.Ok);
                        _x_xxx____x___x__x_____x.Dialogs.ShowNotification(message);
                    }
                }
                else
                {
                    IUserInteraction dialogs = _x_xxx____x___x__x_____x.Dialogs;
                    Notice message = Notice.Create(_x___x_xx____xxx_x_xxx__.GetText(__xxxxx_xx_x__x_xxx__xx("", "Å\u0005\u0014ãÑ&"), 0, false), __________x_____x_xxx_xx.DisplayName, Notice.NoticeKind.Error, NoticeOptions.Ok);
                    dialogs.ShowNotification(message);
                }
            };
            // The row is registered under its index and appended to the container, so display
            // order matches the input list.
            _x_x_x_x_xx____x___x_.Add(index, row);
            ____x_____x_x_xx__xx_x.PackStart(row);
            index++;
        }
    }

    /// <summary>
    /// Tops up the loaded list when it holds fewer thoughts than the limit. It fetches the
    /// difference starting at the current count. Example: 30 loaded with a limit of 100 requests 70
    /// from offset 30. At or above the limit nothing is fetched.
    /// </summary>
    private void _x__x_xxxxxxx__x____x_xx()
    {
        if (_xxx_x____x______x_xxxxx.Count < __x_xx_xx___xxxxx__x_)
        {
            var thoughtListModel = __________x_____x_xxx_xx._x_xx_____x_xxxxx_x_xxx(__xx_xx____xxxx__x_x_x_, _xxx_x____x______x_xxxxx.Count, __x_xx_xx___xxxxx__x_ - _xxx_x____x______x_xxxxx.Count);
            _xxx_x____x______x_xxxxx.AddRange(thoughtListModel.Thoughts);
        }
    }

    /// <summary>
    /// Returns early on a null or empty list. After topping up, it passes every loaded id to the
    /// view with select negated and false.
    /// </summary>
    public void __xxx_x_x_x__xx_x____x_x(bool select)
    {
        if (_xxx_x____x______x_xxxxx == null || _xxx_x____x______x_xxxxx.Count == 0)
        {
            return;
        }
        _x__x_xxxxxxx__x____x_xx();
        List<Guid> list = _xxx_x____x______x_xxxxx.Select((__x___x_x_xxx_x_xx_x thought) => thought.Id).ToList();
        __________x_____x_xxx_xx.View.__xx_____xx_x__xxxx__(list, !select, false);
    }

    public void _x_x_x_x____x_____x_xx()
    {
        if (_xxx_x____x______x_xxxxx != null && _xxx_x____x______x_xxxxx.Count > 0)
        {
            _x__x_xxxxxxx__x____x_xx();
            // Only thoughts marked forgotten in the loaded list are candidates.
            List<Guid> list = _xxx_x____x______x_xxxxx.Where((__x___x_x_xxx_x_xx_x thought) => thought.ForgottenDateTime.HasValue).Select((__x___x_x_xxx_x_xx_x thought) => thought.Id)
                .ToList();
            // Re-reads the candidates from the store and drops any whose current copy is no longer
            // forgotten. This way the count shown in the dialog and the ids passed later both
            // reflect the stored state.
            foreach (__x___x_x_xxx_x_xx_x current in __________x_____x_xxx_xx.SelectThoughts(list, true).Thoughts)
            {
                if (!current.ForgottenDateTime.HasValue)
                {
                    list.Remove(current.Id);
                }
            }
            // The dialog returns the text of the chosen button, which is compared with a localized
            // label. Only on a match are the ids passed on and the refresh handler invoked with
            // null arguments.
            if (_x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(_x___x_xx____xxx_x_xxx__.GetText(__xxxxx_xx_x__x_xxx__xx("", "£Â\u0084:_"), 0, false), _x___x_xx____xxx_x_xxx__.GetText(__xxxxx_xx_x__x_xxx__xx("½hicyz\noWU%3+\u00079\u0013\u0005\u0003\u000C\u001Aâ£×ôÌÏÙÅÓ¤¸ºµ\u008F¸\u009D\u0099\u0090ux", "³å°¯½"), new string[] { list.Count.ToString(__xxxxx_xx_x__x_xxx__xx("R\u0013", "")) }), new string[] { _x___x_xx____xxx_x_xxx__.GetText(__xxxxx_xx_x__x_xxx__xx("ãÝÛÂÒªå\u009D\u0092", "g$\u0018ýX~¨X\u001D"), 0, false), _x___x_xx____xxx_x_xxx__.GetText(__xxxxx_xx_x__x_xxx__xx("", "\u000Cè/\u0007L\u008D\u001B"), 0, false) }) == _x___x_xx____xxx_x_xxx__.GetText(__xxxxx_xx_x__x_xxx__xx("¾q\u007FfvN\ta~", "\u0002\u00A0ü]³QCÐÉ\u0011"), 0, false))
            {
                __________x_____x_xxx_xx.___x__x__xx_x_x_xxx__x_(list);
                __xx_xxxxxxxx_xx___x_xx_(null, null);
            }
        }
    }

    /// <summary>
    /// Tops up the loaded list and passes all its ids to the shared object in a single call.
    /// </summary>
    public void ___xxxxxx__xxx____xxxxxx()
    {
        if (_xxx_x____x______x_xxxxx != null && _xxx_x____x______x_xxxxx.Count > 0)
        {
            _x__x_xxxxxxx__x____x_xx();
            List<Guid> list = _xxx_x____x______x_xxxxx.Select((__x___x_x_xxx_x_xx_x thought) => thought.Id).ToList();
            __________x_____x_xxx_xx._x__x_x_x_xxxx__x_x__x_x(list);
        }
    }

    /// <summary>
    /// Sets the target's range to cover the last number of days given; does nothing when the target
    /// is null.
    /// </summary>
    public void _x_____xx_xx_x_x___x___(int days)
    {
        if (_xxxxxxx__xx_x______x_ == null)
        {
            return;
        }
        _xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__._____xxx_x_x_xxxxxxxxxx_();
        // A negative days value puts the start in the future.
        DateTime startDate = DateTime.Now.AddDays(days * -1);
        DateTime endDate = DateTime.Now;
        _xxxxxxx__xx_x______x_.__xxx_x_x__x_xx_x__xxx__.__xx__xxxx_xxxxx__x_x = startDate;
        // The end is rounded up to the next midnight unless now is exactly midnight. Example: days
        // = 7 at 14:30 on the 10th gives a start of 14:30 on the 3rd and an end of 00:00 on the
        // 11th.
        _xxxxxxx__xx_x______x_.__x_____xxxx_xxxx__x_x_x.__xx__xxxx_xxxxx__x_x = ((endDate == endDate.Date) ? endDate : endDate.Date.AddDays(1.0));
    }
}
