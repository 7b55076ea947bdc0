/*
 * A borderless, non-resizable popup window that shows a selectable list built from the items it is
 * given, sized to its rows and drawn on a rounded background. The constructor builds the list and
 * hooks a static data-changed event and a static key event. It unhooks the first on Disposed and
 * the second on Hidden or Closed. When data matching the context changes, the list is rebuilt from
 * fresh links with the first skipCount items dropped, or the window closes if nothing remains.
 * Picking an item reports it through onSelected and disposes the window, and the position methods
 * center the window on a point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._xxxx__xxx_x___x__xx_xx._xxxx_x_xx_xxxx__xx____;
using WelreLio.Sys;
using Xwt;
using static WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_;
using static WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_;
using Point = Xwt.Point;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class _xx_xxxx_xxxxx___xxx : _xxxx_xx__x_xxx___x_xx_x
    {
        private bool _isWide;
        /// <summary>
        /// Window width when _isWide is set; BuildList also passes this value to the
        /// delayed-dispose call.
        /// </summary>
        private const int WideWidth = 500;
        private const int NarrowWidth = 300;
        private _xxxxxxx____x_x_____x_x_ _canvas;
        private _xx__x_xx__xxxx_xxx___x_ _brain;
        private ____x_____xx_xx____xxx__ _list;
        private WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x _context;
        private Action<_x__xx_x_x_xx_x_x____xxx> _onSelected;
        private bool _isExtended;
        private int _skipCount;
        private __x_xxxx_x__xxx_xx_ _view;
        /// <summary>
        /// Rows shown before a scroll view is used; the constructor triples it to 21 for extended
        /// lists.
        /// </summary>
        private int _maxVisibleRows = 7;

        public _xx_xxxx_xxxxx___xxx(_xx__x_xx__xxxx_xxx___x_ brain,
            __x_xxxx_x__xxx_xx_ view, WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x context,
            Action<_x__xx_x_x_xx_x_x____xxx> onSelected, List<_x__xx_x_x_xx_x_x____xxx> items,
            bool isWide, bool isExtended, int skipCount) : base(view)
        {
            _brain = brain;
            _view = view;
            _context = context;
            _isExtended = isExtended;
            _skipCount = skipCount;
            _onSelected = onSelected;
            // Must run before InitializeWindow, whose UpdateLayout call reads row height and row
            // count from _list.
            BuildList(items);
            __xx__xxx__xxxxxxxxxxxx_.___x__xx_x_x_xxx_x_x_xx += OnDataChanged;
            // The event is static, so without this removal a disposed window would keep receiving
            // data changes.
            Disposed += delegate { __xx__xxx__xxxxxxxxxxxx_.___x__xx_x_x_xxx_x_x_xx -= OnDataChanged; };
            _isWide = isWide;
            if (isExtended)
            {
                _maxVisibleRows *= 3;
            }

            InitializeWindow();

            // Key events come from a shared static source, and the handler filters them by focus.
            _x_xxxxxxxxx_xxx_x_xx_x.___x__x_x_x_xxx_x__x__ += _xx___xx__xxx__xxxx_xx;
            Hidden += delegate { _x_xxxxxxxxx_xxx_x_xx_x.___x__x_x_x_xxx_x__x__ -= _xx___xx__xxx__xxxx_xx; };
            Closed += delegate { _x_xxxxxxxxx_xxx_x_xx_x.___x__x_x_x_xxx_x__x__ -= _xx___xx__xxx__xxxx_xx; };
        }

        protected void _xx___xx__xxx__xxxx_xx(object sender, ___xx____xxx_x_xxxx_x_x e)
        {
            // Other windows also receive this static event, so an unfocused window leaves the key
            // untouched.
            if (!HasFocus)
            {
                return;
            }

            if (e._xx___x__xxx___xx__x____.ConsoleKey == ConsoleKey.DownArrow ||
                e._xx___x__xxx___xx__x____.ConsoleKey == ConsoleKey.RightArrow)
            {
                _list._x_____x___xxx__xxxxxxx();
            }
            else if (e._xx___x__xxx___xx__x____.ConsoleKey == ConsoleKey.UpArrow ||
                     e._xx___x__xxx___xx__x____.ConsoleKey == ConsoleKey.LeftArrow)
            {
                _list.___xx__x_x__x_xx__xx___();
            }
            else if (e._xx___x__xxx___xx__x____.ConsoleKey == ConsoleKey.Spacebar ||
                     e._xx___x__xxx___xx__x____.ConsoleKey == ConsoleKey.Enter)
            {
                _list.___xx_xx_x_x_x__xxx_xxxx();
            }

            // Reached for every key while the window has focus, including keys that match none of
            // the branches above.
            e._xx__xx_x_xx_x__x_x = true;
        }

        protected override float ________xxx___xxxx_x_xxx => 0;

        private void DisposeWindow()
        {
            Dispose();
        }

        private void DrawBackground(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect,
            Xwt.Rectangle bounds)
        {
            // Moves the edges half a unit inward and shrinks the size by one, so that 0,0,300,140
            // becomes 0.5,0.5,299,139 before the 5-unit rounded fill.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;
            context.RoundRectangle(bounds, 5);
            context.SetColor(_x_xxx_x_xxx_xx_xx__x_x_._xx___x_xxxx_x_xx_xxx___);
            context.Fill();
        }

        private void OnDataChanged(object sender, _xx_x____xx___xx_xx__x_ e)
        {
            var change =
                e.__xxxx_x_x__x_x__xx_x_x;
            // Ignores changes that do not match the context or whose owner value differs from the
            // brain's.
            if (!change._x__x__x___x_xxxx____x(_context._____xx__xxx_xxx_____xx_) ||
                change._xx__xxx__x_xx___xx___x !=
                ((_x_x___xxxxx_x_x___x_xxx)_brain).__xx_xxxx__xxxx_x__xxx_)
            {
                return;
            }

            var links =
                ((_x_x___xxxxx_x_x___x_xxx)_brain).__xxx_x_x_xx_xxx__xx____(_context
                    ._____xx__xxx_xxx_____xx_,
                    _context.___________________xxx_);

            var items =
                _brain._x___xx_x___xx__x_xxxxxx(links);
            // Drops the same leading items as the caller did; RemoveRange throws if fewer than
            // _skipCount items come back.
            items.RemoveRange(0, _skipCount);
            if (!items.Any())
            {
                // Both branches run their UI work through Application.Invoke on the UI thread.
                Application.Invoke(() =>
                {
                    Close();
                    Dispose();
                });
                return;
            }

            Application.Invoke(() =>
            {
                BuildList(items);
                UpdateLayout();
            });
        }

        private void BuildList(List<_x__xx_x_x_xx_x_x____xxx> items)
        {
            // A new list replaces the old one on each call, so UpdateLayout must follow to put it
            // into the canvas.
            _list = new ____x_____xx_xx____xxx__(_brain,
                true, _context, items, _isWide,
                true, false, null);
            _list._x_x_x_xxxx_x_x_____x_x +=
                (sender, item) =>
                {
                    _onSelected(item);
                    // Disposing after the callback closes the popup once a choice is made.
                    Dispose();
                };
            _list._x__x_x_x_x_xx_x__x_x___ +=
                (sender, item) =>
                {
                    // Hands the item to the view, calls the static method with null and false, and
                    // then disposes the window via a delayed callback that returns false, except
                    // when UI testing is enabled.
                    _view.____x___x___x__.__x__x____x_x____xx__xx_ = item;
                    _x_xxxxxxxxx_xxx_x_xx_x.___x___x___xxx__xxx_x__x(null, false);
                    if (!global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
                    {
                        _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(WideWidth,
                            () =>
                            {
                                Dispose();
                                return false;
                            });
                    }
                };
        }

        public List<____xxxxx_x_xx__xx_____x> _x_x__x___xxxx_x____xx =>
            _list._xx__x____x_x__xx_xx___;

        private void UpdateLayout()
        {
            Width = _isWide ? WideWidth : NarrowWidth;
            // Height is row height times the visible row count. For example, with 20-unit rows and
            // 10 rows, a normal list is 20*7=140 high and scrolls, while an extended list is 200
            // high and does not scroll.
            Height = _list._xxx_xx___xxx_xx__x_x_x_ *
                     Math.Min(_list._xx_x_xxxx_x_xxxx__x_x_x, _maxVisibleRows);
            Padding = 0;
            if (_list._xx_x_xxxx_x_xxxx__x_x_x > _maxVisibleRows)
            {
                // Only vertical scrolling is allowed, because the width is fixed at 500 or 300.
                var scrollView = new _x_x_xx_xxx__x__x_x_x_xx
                {
                    HorizontalScrollPolicy = ScrollPolicy.Never,
                    VerticalScrollPolicy = ScrollPolicy.Automatic,
                    Content = _list,
                    BorderVisible = false
                };
                _canvas.Content = scrollView;
                return;
            }

            _canvas.Content = _list;
        }

        private void InitializeWindow()
        {
            __x__x_xx__x_x_xx___x_x.Platform.__xx_x_xx_xx__xx(this);

            __x__x_xx__x_x_xx___x_x.Platform._xx_xx__x_x_x__x_x__x__x(this);

            ShowInTaskbar = false;
            Decorated = false;
            Resizable = false;

            // DrawBackground is passed to the canvas, which uses it to paint the rounded fill
            // behind the list.
            _canvas = new _xxxxxxx____x_x_____x_x_(DrawBackground);
            Content = _canvas;
            UpdateLayout();
        }

        public void _xx_x_x___x_xxxx__xx_xxx(__x_xxxx_x__xxx_xx_ view,
            WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._x_x___x__xxxx____xxxx target)
        {
            // Converts the view's origin with the platform helper and then adds the target's
            // offset to it.
            var origin = __x__x_xx__x_x_xx___x_x.Platform.__x__x___x_x_x__x__x__x_(view
                ._x___x__x_xxx_x__x_x__);

            var x =
                origin.X + target._xx___x__x_xx__x__x_x.X - Width / 2.0;
            var y =
                origin.Y + target._xx___x__x_xx__x__x_x.Y - Height / 2.0;
            Location = new Point(x, y);
        }

        public void _xx_x_____xxx_xxx___x__x(__x_xxxx_x__xxx_xx_ view,
            WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxxx_x_x_x_x___x_xxx target)
        {
            var origin = __x__x_xx__x_x_xx___x_x.Platform.__x__x___x_x_x__x__x__x_(view
                ._x___x__x_xxx_x__x_x__);

            var x =
                origin.X + target.__xx_xx_x__xx__xxxxx____.X - Width / 2.0;
            var y =
                origin.Y + target.__xx_xx_x__xx__xxxxx____.Y - Height / 2.0;
            Location = new Point(x, y);
        }

        /// <summary>
        /// Centers the window on a point that is already absolute, then calls the base method with
        /// the Screen value.
        /// </summary>
        public void _xxxx____x_x__x____xxx_(Point center)
        {
            var x = center.X - Width / 2.0;
            var y = center.Y - Height / 2.0;
            Location = new Point(x, y);
            __x_xx____x_x__xxxx__xx(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_.Screen);
        }
    }
}
