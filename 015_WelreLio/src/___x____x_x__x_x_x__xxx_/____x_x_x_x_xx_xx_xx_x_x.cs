/*
 * Builds a horizontal bar of buttons and separators on an Xwt canvas and repositions them whenever
 * its bounds change. A constructor stores the item collections, and CreateChildren turns each item
 * into a button or separator widget recorded in an item-to-widget map. UpdateLayout then places
 * the trailing items, the entry widget and the right items inward from the right edge, centers the
 * optional center widget, and fills from the left edge with one of three left item sets, picked by
 * the width available. Items that get no place in a pass are hidden, and buttons carry a flag that
 * the lookup methods read so they consider only placed buttons. OnDraw paints an optional
 * background and a bottom line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Source;
using WelreLio._xx___x_x__x______x_xx.____x__x_x_x_x___xx__x;
using WelreLio._xx_xx_x__xx______x____x;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class ____x_x_x_x_xx_xx_xx_x_x : Canvas
    {
        /// <summary>
        /// Only the second constructor creates this, through CreateChildren. Its presence alone
        /// switches the layout to split mode, where each side gets half the width.
        /// </summary>
        private _xx___x_xx_x_x__x___x_xx._xx_____xxxx_x_____xxxxx _centerWidget;
        /// <summary>
        /// Null when built by the first constructor. Otherwise it sits just left of the trailing
        /// items and, on macOS, receives focus from the button handlers.
        /// </summary>
        private _xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ _entryWidget;
        /// <summary>
        /// Left item sets, keyed by whether they came from the constructor's left, medium-left or
        /// compact-left collection. The first constructor stores null for the last two.
        /// UpdateLayout uses one entry per pass, while _xxx___x_xx__xxx__xxx__ merges all three to
        /// build widgets.
        /// </summary>
        protected readonly Dictionary<_xxxxxxxxx___xxxxxxx_x_x, IReadOnlyCollection<_xxx___xx_____xx>>
            __xxxxx__x______x__xx___ =
                new Dictionary<_xxxxxxxxx___xxxxxxx_x_x, IReadOnlyCollection<_xxx___xx_____xx>>();

        /// <summary>
        /// Placed right-to-left after the trailing items and the entry widget, and only when the
        /// whole set fits.
        /// </summary>
        private IReadOnlyCollection<_xxx___xx_____xx> _rightItems;
        /// <summary>
        /// Null for the first constructor; when placed, these items take the outermost right
        /// positions.
        /// </summary>
        private IReadOnlyCollection<_xxx___xx_____xx> _trailingItems;
        /// <summary>
        /// Every button created, in merged item order. The lookup methods skip buttons whose
        /// placement flag is false, while the two forwarding methods call every entry.
        /// </summary>
        private List<___xxxxxx__xxxx__x_x_xx> _buttons = new List<___xxxxxx__xxxx__x_x_xx>();
        /// <summary>
        /// Maps each item to the widget made for it, either a button wrapper or a separator. Items
        /// of any other kind get no entry, so the indexers in measuring and layout need every item
        /// that passes the filter to have one.
        /// </summary>
        protected Dictionary<_xxx___xx_____xx, object> _xxxxx_xx_x_____x_x__xxx = new Dictionary<_xxx___xx_____xx, object>();
        private const double Spacing = 2;

        /// <summary>
        /// Keys for the left item sets. In order they stand for the constructors' left, medium-left
        /// and compact-left collections.
        /// </summary>
        protected enum _xxxxxxxxx___xxxxxxx_x_x
        {
            _xx_xx_______x__xxxx_x_x,
            __x_x_x_x___xx_xx_x__xx_,
            _x___xxxxx__xxxx_x__x
        }

        /// <summary>
        /// Returns the entry widget given to the second constructor, or null after the first one.
        /// </summary>
        public _xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ __xx_______x__xx__xxx___
        {
            get { return _entryWidget; }
        }

        /// <summary>
        /// Picks a placed button for the given mode. The first placed button is the fallback, and
        /// any later placed button whose item matches the mode's rule replaces the result, so the
        /// last match in list order wins. Null comes back only when no button is currently placed.
        /// </summary>
        internal ___xxxxxx__xxxx__x_x_xx __x_xx_xx_x_x_______x__(_______x_x___x__xxx__ mode)
        {
            ___xxxxxx__xxxx__x_x_xx result = null;
            foreach (___xxxxxx__xxxx__x_x_xx button in _buttons)
            {
                // Buttons that the last layout pass did not place are ignored entirely.
                if (button._xxxx__x_x___x_x_x_x_xxx)
                {
                    if (result == null)
                    {
                        result = button;
                    }

                    // There is one rule per mode value. This rule and the next one compare the
                    // item's kind.
                    if (button._x__xxx__xx___xxxxx__xx_.__xxxx_x__xx____xx__x_xx ==
                        __x___xx__xx__xxx___xxx._xxxxxx____x_____x__xxx_ &&
                        mode == default(_______x_x___x__xxx__))
                    {
                        result = button;
                    }
                    else if (button._x__xxx__xx___xxxxx__xx_.__xxxx_x__xx____xx__x_xx ==
                             __x___xx__xx__xxx___xxx._x_xxx_xxx_xx_x_x_ &&
                             mode == _______x_x___x__xxx__._x___xxx_x__xx_x___xxx_)
                    {
                        result = button;
                    }
                    else if (button._x__xxx__xx___xxxxx__xx_._x_x_xxxxxxxxx_xx_x_xxxx != null &&
                             button._x__xxx__xx___xxxxx__xx_._x_x_xxxxxxxxx_xx_x_xxxx.GetType() ==
                             typeof(___x__xxx___x_x___x__x_x.____xxx_xxxx____x__xx) &&
                             mode == _______x_x___x__xxx__._xx__x_x_x___x___x____)
                    {
                        result = button;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fills the whole bounds only when the background color isn't fully transparent and the
        /// parent window is the specific window type with its flag set. Otherwise nothing is filled
        /// here.
        /// </summary>
        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            if (BackgroundColor.Alpha != 0)
            {
                var window = ParentWindow as __x_xx_x_____xx_x_xxxx_x;
                if (window != null && window.__x_x_x_x_xxxx_x_x__xxxx)
                {
                    context.Rectangle(Bounds);
                    context.SetColor(BackgroundColor);
                    context.Fill();
                }
            }

            // The bottom line is drawn on every pass, whichever way the background branch went.
            context.SetColor(_x__xx__xx__xxxx_xx__x_.
                Separator);
            context.SetLineWidth(1);
            // The half-pixel inset centers the 1-pixel stroke on the last pixel row inside the
            // bounds, so the line is crisp rather than blurred across two rows.
            context.MoveTo(Bounds.Left, Bounds.Bottom - 0.5);
            context.LineTo(Bounds.Right, Bounds.Bottom - 0.5);
            context.Stroke();
        }

        /// <summary>
        /// Returns the first placed button whose item has an attached object with an identifier
        /// equal to the given string, compared ordinally by ==. Returns null when none match.
        /// </summary>
        internal ___xxxxxx__xxxx__x_x_xx __xxx_xx_x__xx___x___xxx(string identifier)
        {
            foreach (___xxxxxx__xxxx__x_x_xx button in
                _buttons)
            {
                if (button._xxxx__x_x___x_x_x_x_xxx)
                {
                    // A null anywhere along the chain skips the button instead of throwing.
                    if (button._x__xxx__xx___xxxxx__xx_ != null)
                    {
                        if (button._x__xxx__xx___xxxxx__xx_._x_x_xxxxxxxxx_xx_x_xxxx != null)
                        {
                            if (button._x__xxx__xx___xxxxx__xx_._x_x_xxxxxxxxx_xx_x_xxxx
                                    .___x_x_______x_xxx_xxxxx == identifier)
                            {
                                return button;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Forwards the call to every button, placed or not, in creation order.
        /// </summary>
        internal void __x_x___x_xx______x_xx__()
        {
            foreach (___xxxxxx__xxxx__x_x_xx button in
                _buttons)
            {
                button.___xxxxx_xx____x___x_();
            }
        }

        /// <summary>
        /// Like the method above, it reaches every button, not only the placed ones.
        /// </summary>
        internal void _xxx____x__xx___xxx__xx()
        {
            foreach (___xxxxxx__xxxx__x_x_xx button in
                _buttons)
            {
                button._x_x____xxx__xx_x__xxxxx();
            }
        }

        /// <summary>
        /// Builds a bar with only full left items and right items: there are no trailing items, no
        /// entry widget and no center widget. The reduced left sets are stored as null, so when the
        /// full set doesn't fit, UpdateLayout selects the medium level, finds it null and places no
        /// left item.
        /// </summary>
        public ____x_x_x_x_xx_xx_xx_x_x(IReadOnlyCollection<_xxx___xx_____xx> leftItems,
            IReadOnlyCollection<_xxx___xx_____xx> rightItems,
            double height)
        {
            // The requested and the minimum height are fixed to the same value.
            HeightRequest = MinHeight = height;
            __xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._xx_xx_______x__xxxx_x_x] = leftItems;
            __xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x.__x_x_x_x___xx_xx_x__xx_] = null;
            __xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._x___xxxxx__xxxx_x__x] = null;
            _rightItems = rightItems;
            // Every collection must be assigned before this call because CreateChildren reads
            // them. Passing false means no center widget is made, so the bar splits only when both
            // left and right items exist.
            CreateChildren(false, Guid.Empty, null);
        }

        /// <summary>
        /// Full form with three left levels, right and trailing items, an optional entry widget,
        /// and a center widget built from id and context.
        /// </summary>
        public ____x_x_x_x_xx_xx_xx_x_x(Guid id,
            __x_xx____x_xxx__xx_x_xx context,
            IReadOnlyCollection<_xxx___xx_____xx> leftItems,
            IReadOnlyCollection<_xxx___xx_____xx> mediumLeftItems,
            IReadOnlyCollection<_xxx___xx_____xx> compactLeftItems,
            IReadOnlyCollection<_xxx___xx_____xx> rightItems,
            IReadOnlyCollection<_xxx___xx_____xx> trailingItems,
            _xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ entryWidget,
            double height)
        {
            HeightRequest = MinHeight = height;
            __xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._xx_xx_______x__xxxx_x_x] = leftItems;
            __xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x.__x_x_x_x___xx_xx_x__xx_] = mediumLeftItems;
            __xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._x___xxxxx__xxxx_x__x] = compactLeftItems;
            _rightItems = rightItems;
            _trailingItems = trailingItems;
            _entryWidget = entryWidget;
            // The fields above must already be set, since CreateChildren reads them and adds the
            // entry widget as a child.
            CreateChildren(true, id, context);
        }

        /// <summary>
        /// Any size change reruns the whole layout; the out values are discarded here.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            double layoutWidth;
            bool isSplit;
            double leftEnd;

            UpdateLayout(out layoutWidth, out isSplit, out leftEnd);
        }

        /// <summary>
        /// Items without an attached object always take part in layout and measuring. For all other
        /// items, the attached object's method decides, given a new argument built from a fixed
        /// value.
        /// </summary>
        protected bool _xx_x___x_x_xxx____x____(_xxx___xx_____xx item)
        {
            if (item._x_x_xxxxxxxxx_xx_x_xxxx == null)
            {
                return true;
            }

            return item._x_x_xxxxxxxxx_xx_x_xxxx.___x__x_xxx_x_x_xx_x_(
                new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
        }

        /// <summary>
        /// Sums the width the filtered items occupy. A button counts its widget's requested width,
        /// and a separator counts its requested width plus 4 for the 2-pixel gap on each side that
        /// layout adds. A null set measures 0. For example, a 30-wide button and a 1-wide separator
        /// total 35.
        /// </summary>
        protected double ____xxxx__xxx__xx___x_(IReadOnlyCollection<_xxx___xx_____xx> items)
        {
            if (items == null)
            {
                return 0;
            }

            double totalWidth = 0;
            foreach (_xxx___xx_____xx item in items)
            {
                if (_xx_x___x_x_xxx____x____(item))
                {
                    if (_xxxxx_xx_x_____x_x__xxx[item] is ___xxxxxx__xxxx__x_x_xx)
                    {
                        var button = _xxxxx_xx_x_____x_x__xxx[item] as ___xxxxxx__xxxx__x_x_xx;
                        totalWidth += button._xx_xxxxxxx_x__x___xxx__.WidthRequest;
                    }
                    else if (_xxxxx_xx_x_____x_x__xxx[item] is _____x__xx_______xxx_x_x)
                    {
                        var separator = _xxxxx_xx_x_____x_x__xxx[item] as _____x__xx_______xxx_x_x;
                        totalWidth += separator.WidthRequest + 4;
                    }
                }
            }

            return totalWidth;
        }

        /// <summary>
        /// Runs the same layout as a bounds change and discards the out values.
        /// </summary>
        public void UpdateLayout()
        {
            double layoutWidth;
            bool isSplit;
            double leftEnd;

            UpdateLayout(out layoutWidth, out isSplit, out leftEnd);
        }

        /// <summary>
        /// Recomputes every child position from the current bounds. layoutWidth is the width used,
        /// and isSplit tells whether each side was limited to half of it. leftEnd is the x just
        /// past the last left item placed: 5 if the left set was handled but nothing was placed,
        /// and 0 after an early return or with no left set. Right-side items go first, then the
        /// left set, and finally everything missing from shownItems is hidden.
        /// </summary>
        protected virtual void UpdateLayout(out double layoutWidth, out bool isSplit,
            out double leftEnd)
        {
            double width, height;
            List<_xxx___xx_____xx> workingItems, shownItems;
            double buttonHeight, buttonTop, centerMargin;

            Rectangle bounds = Bounds;
            width = bounds.Width;

            bounds = Bounds;
            height = bounds.Height;

            layoutWidth = leftEnd = 0;
            isSplit = false;

            // Below 100 wide or 1 high nothing is moved or hidden, so children keep the positions
            // and visibility from the previous pass.
            if (width < 100 || height < 1)
            {
                return;
            }

            shownItems = new List<_xxx___xx_____xx>();
            // Buttons and separators share a fixed 28-pixel row, centered vertically. For example,
            // a 40-high bar gives a top of 6.
            buttonHeight = 28;
            buttonTop = height / 2 - buttonHeight / 2;
            centerMargin = 275;

            layoutWidth = width;
            // && binds tighter than ||, so the bar splits when a center widget exists, or when
            // both right items and full left items are present.
            isSplit = _centerWidget != null || _rightItems != null && __xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._xx_xx_______x__xxxx_x_x] != null;

            if (_centerWidget != null)
            {
                // The center width is layoutWidth minus 550, clamped to 200..300. At 1000 wide it
                // is 300; at 700 wide, 150 rises to 200. The widget is centered horizontally with
                // a 3-pixel inset at top and bottom.
                _centerWidget.WidthRequest = System.Math.Max(System.Math.Min(layoutWidth - centerMargin * 2, 300), 200);
                SetChildBounds(_centerWidget,
                    new Rectangle(
                        layoutWidth / 2 - _centerWidget.WidthRequest / 2, 3,
                        _centerWidget.WidthRequest, height - 6));
            }

            if (_rightItems != null)
            {
                // In split mode the right side may use only half the width. This budget is used
                // only for the fit checks; positions are still measured from the full right edge.
                var availableWidth = layoutWidth;
                if (isSplit)
                {
                    availableWidth = layoutWidth / 2;
                }

                double entryWidth = 0;

                if (_entryWidget != null)
                {
                    // The entry width is the side's budget minus 10, clamped to 5..200. A budget
                    // of 400 gives 200, and a budget of 60 gives 50.
                    entryWidth = System.Math.Max(System.Math.Min(availableWidth - 10, 200), 5);
                }

                // offset grows leftward from the right edge. Each child is placed at width -
                // offset after its own width is added, and the count starts with a 5-pixel margin.
                double offset = 0;
                offset += 5;
                // Trailing items are all-or-nothing: they are placed only when the budget left
                // after the entry width covers their whole measured width.
                if (_trailingItems != null && availableWidth - entryWidth >=
                    ____xxxx__xxx__xx___x_(_trailingItems))
                {
                    workingItems = new List<_xxx___xx_____xx>();
                    workingItems.AddRange(_trailingItems);
                    // Reversing lets the last trailing item land nearest the right edge, so the
                    // collection reads left to right on screen.
                    workingItems.Reverse();
                    foreach (_xxx___xx_____xx item in workingItems)
                    {
                        if (_xx_x___x_x_xxx____x____(item))
                        {
                            if (_xxxxx_xx_x_____x_x__xxx[item] is ___xxxxxx__xxxx__x_x_xx)
                            {
                                var button =
                                    _xxxxx_xx_x_____x_x__xxx[item] as
                                        ___xxxxxx__xxxx__x_x_xx;

                                // Marks the button as placed. The hiding loop at the end clears
                                // this only for items missing from shownItems.
                                button._xxxx__x_x___x_x_x_x_xxx = true;

                                offset +=
                                    button._xx_xxxxxxx_x__x___xxx__.WidthRequest;
                                SetChildBounds(button._xx_xxxxxxx_x__x___xxx__,
                                    new Rectangle(
                                        width - offset,
                                        buttonTop,
                                        button._xx_xxxxxxx_x__x___xxx__.WidthRequest,
                                        buttonHeight));
                            }
                            else if (_xxxxx_xx_x_____x_x__xxx[item] is _____x__xx_______xxx_x_x)
                            {
                                var separator = _xxxxx_xx_x_____x_x__xxx[item] as
                                    _____x__xx_______xxx_x_x;
                                separator.Visible = true;

                                // A separator takes a 2-pixel gap, its own width, then 2 more
                                // pixels, 4 plus its width in all, which matches the measure. For
                                // example, at offset 35 a 1-wide separator is placed at width - 38
                                // and leaves offset at 40.
                                offset += separator.WidthRequest + 2;
                                SetChildBounds(separator,
                                    new Rectangle(
                                        width - offset,
                                        buttonTop,
                                        separator.WidthRequest,
                                        buttonHeight));
                                offset += 2;
                            }

                            shownItems.Add(item);
                        }
                    }
                }

                // The entry widget sits just left of any trailing items, or 5 pixels from the edge
                // without them. It has a fixed 22-pixel height, is centered vertically, and leaves
                // a 5-pixel gap after it.
                if (_entryWidget != null)
                {
                    _entryWidget.WidthRequest = entryWidth;
                    _entryWidget.HeightRequest = 22;
                    offset += _entryWidget.WidthRequest;
                    // Example: width 800 in split mode gives a budget of 400 and an entry width of
                    // 200. With one 30-wide trailing button, the button goes at x 765, the entry
                    // at 565, and offset ends at 240.
                    SetChildBounds(_entryWidget,
                        new Rectangle(
                            width - offset,
                            height / 2 - _entryWidget.HeightRequest / 2,
                            _entryWidget.WidthRequest, _entryWidget.HeightRequest));
                    offset += 5;
                }

                // Right items are also all-or-nothing, but this check subtracts the whole offset
                // so far and needs strictly more room. With offset 240 and a budget of 400 they
                // are placed only if they measure under 160.
                if (_rightItems != null && availableWidth - offset >
                    ____xxxx__xxx__xx___x_(_rightItems))
                {
                    workingItems = new List<_xxx___xx_____xx>();
                    workingItems.AddRange(_rightItems);
                    workingItems.Reverse();
                    foreach (_xxx___xx_____xx item in workingItems)
                    {
                        if (_xx_x___x_x_xxx____x____(item))
                        {
                            if (_xxxxx_xx_x_____x_x__xxx[item] is ___xxxxxx__xxxx__x_x_xx)
                            {
                                var button =
                                    _xxxxx_xx_x_____x_x__xxx[item] as
                                        ___xxxxxx__xxxx__x_x_xx;

                                button._xxxx__x_x___x_x_x_x_xxx = true;

                                offset +=
                                    button._xx_xxxxxxx_x__x___xxx__.WidthRequest;
                                SetChildBounds(button._xx_xxxxxxx_x__x___xxx__,
                                    new Rectangle(
                                        width - offset,
                                        buttonTop,
                                        button._xx_xxxxxxx_x__x___xxx__.WidthRequest,
                                        buttonHeight));
                            }
                            else if (_xxxxx_xx_x_____x_x__xxx[item] is _____x__xx_______xxx_x_x)
                            {
                                var separator = _xxxxx_xx_x_____x_x__xxx[item] as
                                    _____x__xx_______xxx_x_x;
                                separator.Visible = true;

                                offset += separator.WidthRequest + 2;
                                SetChildBounds(separator,
                                    new Rectangle(
                                        width - offset,
                                        buttonTop,
                                        separator.WidthRequest,
                                        buttonHeight));
                                offset += 2;
                            }

                            shownItems.Add(item);
                        }
                    }
                }
            }

            // The left side chooses one of the three sets by comparing its budget with each set's
            // measured width. It then places items from x = 5 until a button no longer fits.
            if (__xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._xx_xx_______x__xxxx_x_x] != null)
            {
                var leftAvailable = layoutWidth;
                if (isSplit)
                {
                    leftAvailable = layoutWidth / 2;
                }

                leftEnd = 5;
                workingItems = new List<_xxx___xx_____xx>();
                _xxxxxxxxx___xxxxxxx_x_x level =
                    _xxxxxxxxx___xxxxxxx_x_x._xx_xx_______x__xxxx_x_x;
                // Below the medium set's width the compact set is used; below the full set's
                // width, the medium set; otherwise the full set. A null set measures 0, so a null
                // medium set never leads to the compact choice.
                if (leftAvailable < ____xxxx__xxx__xx___x_(__xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x.__x_x_x_x___xx_xx_x__xx_]))
                {
                    level = _xxxxxxxxx___xxxxxxx_x_x._x___xxxxx__xxxx_x__x;
                }
                else if (leftAvailable < ____xxxx__xxx__xx___x_(__xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._xx_xx_______x__xxxx_x_x]))
                {
                    level = _xxxxxxxxx___xxxxxxx_x_x.__x_x_x_x___xx_xx_x__xx_;
                }

                // A null chosen set places nothing, so every left widget is hidden by the loop at
                // the end.
                if (__xxxxx__x______x__xx___[level] != null)
                {
                    workingItems.AddRange(__xxxxx__x______x__xx___[level]);
                    _xxx___xx_____xx previous = null;
                    foreach (_xxx___xx_____xx item in workingItems)
                    {
                        if (_xx_x___x_x_xxx____x____(item))
                        {
                            if (_xxxxx_xx_x_____x_x__xxx[item] is
                                ___xxxxxx__xxxx__x_x_xx)
                            {
                                var button =
                                    _xxxxx_xx_x_____x_x__xxx[item] as
                                        ___xxxxxx__xxxx__x_x_xx;

                                double nextEnd = leftEnd +
                                                 button
                                                     ._xx_xxxxxxx_x__x___xxx__.WidthRequest;

                                // The fit is strict, so a button ending exactly at the budget is
                                // dropped. For example, with leftEnd 105 and a budget of 400, a
                                // 100-wide button ends at 205 and is placed at 105.
                                if (nextEnd < leftAvailable)
                                {
                                    button._xxxx__x_x___x_x_x_x_xxx = true;
                                    SetChildBounds(button._xx_xxxxxxx_x__x___xxx__,
                                        new Rectangle(
                                            leftEnd,
                                            buttonTop,
                                            button._xx_xxxxxxx_x__x___xxx__.WidthRequest,
                                            buttonHeight));
                                    leftEnd = nextEnd;
                                    shownItems.Add(item);
                                    previous = item;
                                    continue;
                                }

                                // When a button doesn't fit, a separator just before it is taken
                                // back out of shownItems, so it is hidden rather than left at the
                                // end. Layout then stops, so every later item stays hidden, even a
                                // narrow one.
                                if (previous != null &&
                                    _xxxxx_xx_x_____x_x__xxx[previous] is
                                    _____x__xx_______xxx_x_x)
                                {
                                    shownItems.Remove(previous);
                                }

                                break;
                            }

                            // Separators are placed without a fit check; only a following button
                            // that overflows takes them back.
                            if (_xxxxx_xx_x_____x_x__xxx[item] is _____x__xx_______xxx_x_x)
                            {
                                var separator =
                                    _xxxxx_xx_x_____x_x__xxx[item] as
                                        _____x__xx_______xxx_x_x;
                                separator.Visible = true;

                                // The separator sits between two 2-pixel gaps. A 1-wide separator
                                // at leftEnd 105 is drawn at 107 and leaves leftEnd at 110.
                                leftEnd = leftEnd + 2;
                                SetChildBounds(separator,
                                    new Rectangle(
                                        leftEnd,
                                        buttonTop,
                                        separator.WidthRequest,
                                        buttonHeight));
                                leftEnd = leftEnd +
                                          (separator.WidthRequest + 2);
                            }

                            shownItems.Add(item);
                            previous = item;
                        }
                    }
                }
            }

            // Hides every widget this pass did not record: buttons lose their placement flag and
            // separators become invisible. This class itself never changes a button's Visible
            // property.
            foreach (_xxx___xx_____xx item in _xxxxx_xx_x_____x_x__xxx.Keys)
            {
                if (shownItems.Contains(item) == false)
                {
                    if (_xxxxx_xx_x_____x_x__xxx[item] is ___xxxxxx__xxxx__x_x_xx)
                    {
                        (_xxxxx_xx_x_____x_x__xxx[item] as
                            ___xxxxxx__xxxx__x_x_xx)._xxxx__x_x___x_x_x_x_xxx = false;
                    }
                    else if (_xxxxx_xx_x_____x_x__xxx[item] is
                        _____x__xx_______xxx_x_x)
                    {
                        (_xxxxx_xx_x_____x_x__xxx[item] as
                            _____x__xx_______xxx_x_x).Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Creates one widget per item of the merged list, adds it to the map and as a child, then
        /// adds the entry widget and, when asked, the center widget. Kinds in the button list
        /// become buttons, the separator kind becomes a separator, and any other kind gets no
        /// widget and no map entry.
        /// </summary>
        private void CreateChildren(bool withCenterWidget, Guid id,
            __x_xx____x_xxx__xx_x_xx context)
        {
            // Dictionary.Add throws on a repeated item. Right and trailing items are not
            // deduplicated against each other or against the left sets, so they must not repeat
            // any item.
            foreach (_xxx___xx_____xx item in _xxx___x_xx__xxx__xxx__())
            {
                if (item.__xxxx_x__xx____xx__x_xx ==
                    default(__x___xx__xx__xxx___xxx) ||
                    item.__xxxx_x__xx____xx__x_xx ==
                    __x___xx__xx__xxx___xxx._xxx__xx_xxx_x_x__x_xx ||
                    item.__xxxx_x__xx____xx__x_xx ==
                    __x___xx__xx__xxx___xxx._____x__xx_xxxxx__xxxxxx ||
                    item.__xxxx_x__xx____xx__x_xx ==
                    __x___xx__xx__xxx___xxx._xxxxxx____x_____x__xxx_ ||
                    item.__xxxx_x__xx____xx__x_xx ==
                    __x___xx__xx__xxx___xxx._x_xxx_xxx_xx_x_x_)
                {
                    var button = new ___xxxxxx__xxxx__x_x_xx(item);
                    _buttons.Add(button);
                    _xxxxx_xx_x_____x_x__xxx.Add(item, button);

                    // On macOS, each button widget's event sets focus on the entry widget, if one
                    // exists when the event fires.
                    if (WelreLio.Common.ClientInfo.IsMacOS)
                    {
                        button._xx_xxxxxxx_x__x___xxx__._x_xxxx______x_xx___xxxx +=
                            (sender, args) =>
                            {
                                __xx_______x__xx__xxx___?.SetFocus();
                            };
                    }

                    // Only the button's widget joins the canvas; the wrapper stays in _buttons and
                    // in the map.
                    AddChild(button._xx_xxxxxxx_x__x___xxx__);
                }
                else if (item.__xxxx_x__xx____xx__x_xx ==
                         __x___xx__xx__xxx___xxx._x___x__x_xxxx__xx__x)
                {
                    var separator = new _____x__xx_______xxx_x_x();
                    _xxxxx_xx_x_____x_x__xxx.Add(item, separator);
                    AddChild(separator);
                }
            }

            if (_entryWidget != null)
            {
                AddChild(_entryWidget);
            }

            if (withCenterWidget)
            {
                // Built from the id and context given to the second constructor. Its size and
                // position are set only in UpdateLayout.
                _centerWidget =
                    new _xx___x_xx_x_x__x___x_xx._xx_____xxxx_x_____xxxxx(id,
                    context, true, true, 2) {
                    _xxx_x_xxx_xx__x__x = false,
                    _x_xxx_x_xxxx_xxx_xxxx__ = 5
                };
                
                AddChild(_centerWidget);
            }
        }

        /// <summary>
        /// Merges the full left set with the medium and compact sets, skipping items already
        /// collected, so an item shared between levels gets one widget. For example, left {A,B},
        /// medium {A,C} and compact {C} give A, B, C. Right and trailing items are then appended
        /// unchanged.
        /// </summary>
        protected List<_xxx___xx_____xx> _xxx___x_xx__xxx__xxx__()
        {
            List<_xxx___xx_____xx> allItems = new List<_xxx___xx_____xx>();
            // The full left set is required here, because List.AddRange throws
            // ArgumentNullException on null.
            allItems
                .AddRange(__xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._xx_xx_______x__xxxx_x_x]);

            if (__xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x.__x_x_x_x___xx_xx_x__xx_] != null)
            {
                allItems.AddRange(
                    __xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x.__x_x_x_x___xx_xx_x__xx_]
                        .Where(item =>
                            allItems.Contains(item) == false));
            }

            if (__xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._x___xxxxx__xxxx_x__x] != null)
            {
                allItems.AddRange(
                    __xxxxx__x______x__xx___[_xxxxxxxxx___xxxxxxx_x_x._x___xxxxx__xxxx_x__x]
                        .Where(item =>
                            allItems.Contains(item) == false));
            }

            if (_rightItems != null)
            {
                allItems.AddRange(_rightItems);
            }

            if (_trailingItems != null)
            {
                allItems.AddRange(_trailingItems);
            }

            return allItems;
        }
    }
}
