/*
 * Maintains a layout object for a sheet drawn with SkiaSharp, and keeps the visible region steady
 * while that layout is rebuilt. Changes that alter the layout first capture an anchor position and
 * its point. The layout is then rebuilt through a static factory, the anchor's new point is
 * compared with the old one, and a vertical shift is queued. Shifts accumulate into pending
 * rectangles taken from the view's visible rectangle and reach the view only when a flush method
 * or a view event runs, after which they are cleared. Events from a shared object route row
 * changes to per-row handlers, and a wrapping routine splits cell text into lines that fit a
 * width.
 */
namespace Ixlerio._x___x_x____x___x____x__
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    using Ixlerio._x_x_xx__x__x_xxxxx___;

    using WelreLio.__xxxx_xxx_x_x_x___x_x;

    using SkiaSharp;

    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
    {
        #region Fields

        private readonly object ____xxx_x_____xxxxx_xx_x = new object();
        private readonly Dictionary<int, List<Tuple<int, int>>> _xx_valleren_xx = new Dictionary<int, List<Tuple<int, int>>>();

        private bool ____x_xx__x__x_xx__x_xx = true;
        private __xx______x___xxx___xxxx _x___x_____x____x____x_ = new __xx______x___xxx___xxxx();
        private Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_ _xxx____xx_x_xx__xxxxx = new Ixlerio._x_x_xx__x__x_xxxxx___.__x______x_x___xxx_xxxx_();
        private _x___x_xx_xxxx_x___xxx __xx_xx_xx_x_x_x__xxx__ = new Ixlerio._x_x_xx__x__x_xxxxx___._x___x_xx_xxxx_x___xxx();
        private SkiaSharp.SKPoint ______x_x_xx_xx_xxxxx___ = new SkiaSharp.SKPoint(0.0f, 0.0f);
        private SkiaSharp.SKPoint __xx_xx__x_______x__x___ = new SkiaSharp.SKPoint(0.0f, 0.0f);
        private List<SkiaSharp.SKRect> _x_x_x_xxx__x_______xx = new List<SkiaSharp.SKRect>();
        private float ___x_x_x__xx__x_x__xxxx_ = 1.0f;
        private float _xxx_x_x__xxx____xx_x_ = 1.0f;
        private float _x___x_x_xx______x____ = 1.0f;
        private Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx __x_xx_x_x_xx_x_xx___xxx = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None;
        private SkiaSharp.SKRect ___xx_x______xx_x_x = SkiaSharp.SKRect.Empty;
        private Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ___xxxx_x__xxxxx____x_x = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None;
        private SkiaSharp.SKRect _x_xx_x___x__x_xx_xxx_xx = SkiaSharp.SKRect.Empty;

        private int ____xx_xxx___xx__x_xx___ = -1;
        private int _x_x__xx_x_x___x_xxxxx_ = -1;

        /// <summary>
        /// These four values start from shared constants and are replaced together by the public
        /// setter further down, which assigns each of its parameters in order.
        /// </summary>
        private int _x_x__x_xxx_x_x_xx_x_x = _xx_____x_x__x_x_xxx___x.__x_x_x__xx_x_x__xxx___;
        private int __xx__x___x_xx__xx_xxx_x = _xx_____x_x__x_x_xxx___x._xx_____x_xx_xxxx_x__xxx;
        private int __x_x____xxx_x_xx_xxx_x_ = _xx_____x_x__x_x_xxx___x._xx_xxxxx_x_x_xxx_x_xxx;
        private int __xx_x_xx____x_xx__xxxx_ = _xx_____x_x__x_x_xxx___x._xxx_xxx__x__xxxxx___x__;
        private int __xxx__x_xxx_xx___xxx___ = 100;

        private Dictionary<float, float> __x_xxxx_xx___xx____x__x = new Dictionary<float, float>();

        /// <summary>
        /// Pending rectangle built by the first vertical-shift method below and handed to the view,
        /// scaled, by the flush method. Empty means nothing is queued and makes that flush return
        /// at once.
        /// </summary>
        private SkiaSharp.SKRect __x_xx_xxxxx__x__xxx_x_ = SkiaSharp.SKRect.Empty;
        /// <summary>
        /// Second pending rectangle, filled by the other shift method and handed to the view
        /// unscaled by the view event handler. Its Empty state likewise makes that handler return
        /// early.
        /// </summary>
        private SkiaSharp.SKRect _xxx_x_____x_xxx_xxxxx = SkiaSharp.SKRect.Empty;

        private Stopwatch __xxxx__x_x__x_____xx_xx = new Stopwatch();

        private int _xx___x__xx_xxx_x__x_xx_ = -1;
        private DateTime ___x_x_x___xx_xxx_x__xxx = DateTime.MinValue;

        private Stack<_xxxxxxx__xxx_x_x_xx_xx.__x__xx_xx_x__xxx_xx_xxx> __x__xxxxx_x_x_xx_xx__xx = new Stack<_xxxxxxx__xxx_x_x_xx_xx.__x__xx_xx_x__xxx_xx_xxx>();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new instance of _xxxxxxx__xxx_x_x_xx_xx.
        /// </summary>
        public _xxxxxxx__xxx_x_x_xx_xx(
            IIxlerioOrganizer _xx_x_x_x_x__xx___x_x_xx,
            IIxlerioWrapperView ____xxxx__xxx_x__xx_x__,
            _xx__xx__x_xx__x___x_xx_ __x_x__xxx______x___xx,
            PlatformSpellChecker ___xx__xx__x___x__x_x___,
            ___x___xx____xxx_x__xx_x _x__x_x_________x_xx_xx,
            bool ___x_____xx_xxxxx_xx__)
        {
            ____x__x_x____x___xx_xx_ = ____xxxx__xxx_x__xx_x__;
            _xxxx___x__x__xx_xx = _xx_x_x_x_x__xx___x_x_xx;
            ____xxx_x___x____x_x__ = __x_x__xxx______x___xx;
            _xxxx___x_x_xxxxxxxx_x_x = _x__x_x_________x_xx_xx;

            // The same handler is attached to three events of the stored object; it tells them
            // apart by the kind value in the event arguments.
            ____xxx_x___x____x_x__._x_x___x_x__xxxxx___x___ +=
                new EventHandler<_x_x____xx_xxx_xx_x__xxx>(_xxx___x__x___x__x___xxx);
            ____xxx_x___x____x_x__.__xx__x___x___x_xxx_x_x +=
                new EventHandler<_x_x____xx_xxx_xx_x__xxx>(_xxx___x__x___x__x___xxx);
            ____xxx_x___x____x_x__._x__xx_____xx_x___xx_ +=
                new EventHandler<_x_x____xx_xxx_xx_x__xxx>(_xxx___x__x___x__x___xxx);
            ____xxx_x___x____x_x__.______x_xxx_xxx_xx_xx_xx += __x____x______xx_xx__x_x;

            // When the flag is false, these two handlers are not attached, so the view event that
            // flushes the second pending rectangle is not subscribed here.
            if (___x_____xx_xxxxx_xx__)
            {
                ____xxx_x___x____x_x__._x_x_xx_xx__x__x_____ +=
                    new EventHandler<_xx_xxxxxx_xxxxxxx_x__x_>(____x_xx_xx_xxx___xx_xx);
                ____x__x_x____x___xx_xx_.___x_x_xx_x_xxx_xxx_ += __xxx_xxxx_xx_x__xx___x_;
            }

            // Starting with no layout makes the first rebuild skip anchor capture, so it records
            // row 0, a Y of 0 and a previous offset of 0.
            _xxx___xx_xx_x_x_xxxxxxx = null;
            ___x_x_xx_x___xx___xxx__ = ___xx__xx__x___x__x_x___;
            // This stored copy of the flag gates anchor capture, anchor restore and the layout
            // call at the start of the refresh method.
            _______xx_xxxx_x_xxx_x_x = ___x_____xx_xxxxx_xx__;
            _x__x__xx_x_x_x_xxxx____ = new ___xx_x_x_x_____xx_xxx(this);
            ___xxxxx__x_xxxx___x_ = new _x__xx__x__x_xx_x_x_x___(this);
            ___xx_xx_xx___xx____xx = new __xx_x___x__xxx_xxx__x(this);
            _____x___x__x_x__xxxx__x = new _xx__x_x_x____x__xxx_x_(this);
            ___xx_xx__x__x_x_____x_x = new _x_x___x_xx_xxxxx_x_xxx(
                ____xxx_x___x____x_x__,
                __x_xx___x_xx_x__x__);
            _x___xxxx__xxxx_xx____x_();
            __xx_xxx__xx_xxxxx_xx___();
        }
        #endregion

        public bool _xx__xx_x_x__xx_x____
        {
            get
            {
                return __xxxx_xxx_xx___x____xxx;
            }

            set
            {
                // Assigning the current value returns at once, so no rebuild, scroll shift or
                // notification happens.
                if (__xxxx_xxx_xx___x____xxx == value)
                {
                    return;
                }

                // The anchor is captured before the value changes, because the rebuild moves
                // positions. The rebuild then reads the new value, the anchor's movement is queued
                // as a shift, and the organizer is notified. Otherwise only the field changes and
                // no rebuild happens here.
                if (_x__x_xxx_x_x____x___xx_)
                {
                    SkiaSharp.SKPoint _x_x____xx__x_x__x__xx;
                    _xx___x_xx_x_x__xxxxxxx __x____xxxxxx__x__x_xxxx;
                    _x___x_xx___xxx__x__(out _x_x____xx__x_x__x__xx, out __x____xxxxxx__x__x_xxxx);
                    __xxxx_xxx_xx___x____xxx = value;
                    _xx__xxxx_xx__x_x_xx_x__();
                    ___xxx___xx___x____xxxx_(_x_x____xx__x_x__x__xx, __x____xxxxxx__x__x_xxxx);
                    _xxxx___x__x__xx_xx._x______xxx___xxxxxxx___();
                }
                else
                {
                    __xxxx_xxx_xx___x____xxx = value;
                }
            }
        }


        public void ___x__xxx__xxx___xxx_()
        {
            if (!_x__x_xxx_x_x____x___xx_)
            {
                return;
            }

            // Rows are processed inclusively after one layout reset; if first exceeds last, only
            // the reset and the organizer notification happen.
            int firstRow, lastRow;
            _x__x_________xx_xxxx_(out firstRow, out lastRow);
            _xxx___xx_xx_x_x_xxxxxxx.__xxxxx____xx____xx_x_xx();

            for (int row = firstRow ; row <= lastRow ; row++)
            {
                _xxx___xx_xx_x_x_xxxxxxx.__x___x___xx__xxx__xx(row);
            }

            _xxxx___x__x__xx_xx._x______xxx___xxxxxxx___();
        }

        #region Internal Properties

        /// <summary>
        /// Finds the widest line of a row. When the value checked first is zero or negative, the
        /// result holds one width equal to the scaled value defined below. Otherwise each line's
        /// item widths, measured against the shared object, are summed into a fresh measure, and
        /// the measure with the largest total wins.
        /// </summary>
        internal _xxxx____x_xxxxx__x__x_x __xx___xxxx_____xx_x_x__(int _x__x_x__xx__xx___x_x_x)
        {
            _xxxx____x_xxxxx__x__x_x result = new _xxxx____x_xxxxx__x__x_x();
            if (_xxx______x_xxxx___xx_x <= 0)
            {
                result._x___xxxx_xx_x___x_xxxx(_x___x__xxx___x_xxx_x__x);
                return result;
            }

            var largest = 0.0f;
            var lines =
                _xxx___xx_xx_x_x_xxxxxxx.__x_xx_____xxx__xxxxx_(_x__x_x__xx__xx___x_x_x, false);
            for (var index = 0; index < lines.Count; index++)
            {
                var line = lines[index];
                _xxxx____x_xxxxx__x__x_x measure = new _xxxx____x_xxxxx__x__x_x();
                foreach (var item in line)
                {
                    float width = ((____xx_x___xxxxx_x___x_x)item).__x_xx____xx_xx____x__x(
                        ____xxx_x___x____x_x__);
                    measure._x___xxxx_xx_x___x_xxxx(width);
                }

                // Strict comparison keeps the earliest of equal lines: totals 40, 70, 70 pick the
                // second line. Because the running maximum starts at 0, a zero total is never
                // chosen, and a row with no lines returns the empty measure created above.
                if (measure._x_x_xx__x__x__xxx__xxxx > largest)
                {
                    largest = measure._x_x_xx__x__x__xxx__xxxx;
                    result = measure;
                }
            }

            return result;
        }

        /// <summary>
        /// When the flag on the shared object is set, returns the width of the last item on the
        /// first line of the row just before the stored row number. Otherwise it falls back to the
        /// unscaled integer value defined below.
        /// </summary>
        internal float _x_xxxx_x___x_x_()
        {
            if (____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x)
            {
                var lines = _xxx___xx_xx_x_x_xxxxxxx.__x_xx_____xxx__xxxxx_(
                    ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x - 1,
                    false);

                return lines[0][lines[0]._x____xxxx__xxxxx__x_xx - 1]
                    .__x_xx____xx_xx____x__x(____xxx_x___x____x_x__);
            }

            return _xx____x__x___xxx_xxx;
        }

        public bool _xxxx__x_xx_xx__x_x__xxx
        {
            get
            {
                return _x_xxxxx___x___xx___xxx;
            }

            set
            {
                if (_x_xxxxx___x___xx___xxx == value)
                {
                    return;
                }

                _x_xxxxx___x___xx___xxx = value;
                // Setting it to true suspends rebuilds, because the rebuild method returns while
                // it is set. Setting it back to false runs the rebuild at once, applying what was
                // deferred.
                if (!_x_xxxxx___x___xx___xxx)
                {
                    _xx__xxxx_xx__x_x_xx_x__();
                }
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Chooses the anchor for a layout change. It uses the current position from the state
        /// object if that position's point lies inside the visible rectangle. When anchoring is
        /// off, it outputs Empty and None.
        /// </summary>
        private void _x___x_xx___xxx__x__(
            out SkiaSharp.SKPoint _x_x____xx__x_x__x__xx,
            out _xx___x_xx_x_x__xxxxxxx __x____xxxxxx__x__x_xxxx)
        {
            if (!_______xx_xxxx_x_xxx_x_x)
            {
                _x_x____xx__x_x__x__xx = SkiaSharp.SKPoint.Empty;
                __x____xxxxxx__x__x_xxxx = _xx___x_xx_x_x__xxxxxxx.None;
                return;
            }

            __x____xxxxxx__x__x_xxxx = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
            _x_x____xx__x_x__x__xx = _x__x__xx_x_x_x_xxxx____.____xx____xxx__xx__x__xx(
                __x____xxxxxx__x__x_xxxx,
                out float _,
                out float _,
                out float _,
                out float _,
                out ____xx_x___xxxxx_x___x_x _);
            SkiaSharp.SKRect visibleRect = ____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__();
            // When the current position's point is outside the visible rectangle, the anchor falls
            // back to the position under the rectangle's centre, and its point is recomputed from
            // that position.
            if (!visibleRect.Contains(_x_x____xx__x_x__x__xx))
            {
                __x____xxxxxx__x__x_xxxx = _x__x__xx_x_x_x_xxxx____.__x__xx_x_x___xx__xx__xx(
                    visibleRect.MidX,
                    visibleRect.MidY,
                    true);
                _x_x____xx__x_x__x__xx = _x__x__xx_x_x_x_xxxx____.____xx____xxx__xx__x__xx(
                    __x____xxxxxx__x__x_xxxx,
                    out float _,
                    out float _,
                    out float _,
                    out float _,
                    out ____xx_x___xxxxx_x___x_x _);
            }
        }

        /// <summary>
        /// Recomputes the anchor's point in the new layout and queues a shift of the new Y minus
        /// the old Y. For example, an old Y of 200 and a new Y of 260 give a difference of -60, so
        /// 60 is passed and the pending rectangle is offset down by 60.
        /// </summary>
        private void ___xxx___xx___x____xxxx_(
            SkiaSharp.SKPoint _x_x____xxxx_x_x____xx,
            _xx___x_xx_x_x__xxxxxxx ___xxxxx___x__x_x___x_xx)
        {
            if (!_______xx_xxxx_x_xxx_x_x)
            {
                return;
            }

            SkiaSharp.SKPoint currentPoint = _x__x__xx_x_x_x_xxxx____.____xx____xxx__xx__x__xx(
                ___xxxxx___x__x_x___x_xx,
                out float _,
                out float _,
                out float _,
                out float _,
                out ____xx_x___xxxxx_x___x_x _);
            float difference = _x_x____xxxx_x_x____xx.Y - currentPoint.Y;
            __xx_xxxxxx___x___x_xx_(-difference);
        }

        private void _xx__xxxx_xx__x_x_xx_x__()
        {
            // Rebuilds are skipped entirely while the suspend property is set.
            if (_x_xxxxx___x___xx___xxx)
            {
                return;
            }

            float previousOffset = 0.0f;
            int anchorRow = 0;
            float anchorY = 0.0f;
            // With an existing layout, the method records that layout's offset, the row at the top
            // of the visible rectangle, and the top plus that row's offset. It then hands the old
            // layout to the static helper before the factory builds the new one.
            if (_xxx___xx_xx_x_x_xxxxxxx != null)
            {
                previousOffset = _xxx___xx_xx_x_x_xxxxxxx.__xx_x__xxxxx_____x__;
                var rect = ____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__();
                anchorRow = _xxx___xx_xx_x_x_xxxxxxx._x_xx___x_xxxx_xx_xx_xx_(
                    rect.Top,
                    out float rowOffset,
                    true);
                anchorY = rect.Top + rowOffset;
                _xxxx_xxxx__xx__x_x_x.__xx_x_xxx____xx__x_x__x._xxxxxx_____xxx__xxx__(
                    this,
                    _xxx___xx_xx_x_x_xxxxxxx);
            }

            _xxx___xx_xx_x_x_xxxxxxx = _xxxx_xxxx__xx__x_x_x.__xx_x_xxx____xx__x_x__x._xxxx_x_x__xx__x__xxxx_x(
                this,
                ____xxx_x___x____x_x__,
                _xxx______x_xxxx___xx_x,
                __x_xxx_x___xx___x__xx_,
                _______xxxx_xxxxxxx_____,
                __xxxx_xxx_xx___x____xxx,
                _xxxx___x_x_xxxxxxxx_x_x);

            // A new layout that reports an offset of 0 is seeded with the recorded top row, its Y
            // and the previous offset. A layout reporting a non-zero offset keeps its own.
            if (_xxx___xx_xx_x_x_xxxxxxx.__xx_x__xxxxx_____x__ == 0)
            {
                _xxx___xx_xx_x_x_xxxxxxx._x____x_xxxxx_____xxx_x_(
                    anchorY,
                    anchorRow,
                    previousOffset);
            }
        }

        /// <summary>
        /// Flushes the first pending rectangle. It returns when nothing is queued; otherwise it
        /// scales the rectangle by the reciprocal of the organizer's factor (a factor of 2 passes
        /// 0.5) and hands it to the view. It then clears both the rectangle and its running total,
        /// so the next shift starts from zero.
        /// </summary>
        internal void _____x__x__xxx__x_xxxxx()
        {
            if (__x_xx_xxxxx__x__xxx_x_.IsEmpty)
            {
                return;
            }

            __x_xx_xxxxx__x__xxx_x_ = WelreLio.__xxxx_xxx_x_x_x___x_x._xxx_____xx_x_xxx_x___
                                                                       .Scale(
                                                                           __x_xx_xxxxx__x__xxx_x_,
                                                                           1f
                                                                               / _xxxx___x__x__xx_xx
                                                                                   ._xxxxxx____xx_x_xxxx_x__);
            ____x__x_x____x___xx_xx_._x_xx_xx_xx___x_x___(__x_xx_xxxxx__x__xxx_x_);
            __x_xx_xxxxx__x__xxx_x_ = SkiaSharp.SKRect.Empty;
            _x_x_xx_xx_x_x_xx___xx__ = 0.0f;
        }

        /// <summary>
        /// Adds the shift to a running total and rebuilds the pending rectangle from the current
        /// visible rectangle, offset by that total. Shifts of 30 and 20 before a flush therefore
        /// give one offset of 50, not two separate ones.
        /// </summary>
        internal void __xx_xxxxxx___x___x_xx_(float _xx___xxx_xx_xxxx_xx_x__)
        {
            _x_x_xx_xx_x_x_xx___xx__ += _xx___xxx_xx_xxxx_xx_x__;
            __x_xx_xxxxx__x__xxx_x_ = ____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__();
            __x_xx_xxxxx__x__xxx_x_.Offset(0.0f, _x_x_xx_xx_x_x_xx___xx__);
        }

        /// <summary>
        /// Same accumulation for the second pending rectangle, which the view event handler below
        /// flushes without scaling.
        /// </summary>
        internal void ____xx__x_x__xx__xxxxxx_(float _xxx_xx_xx___x___xx_x___)
        {
            _xxx__x__xxxxx_____x___ += _xxx_xx_xx___x___xx_x___;
            _xxx_x_____x_xxx_xxxxx = ____x__x_x____x___xx_xx_._xx__x_x_x_x_x_xx__x__();
            _xxx_x_____x_xxx_xxxxx.Offset(0.0f, _xxx__x__xxxxx_____x___);
        }

        /// <summary>
        /// Runs when the view raises its event. An Empty rectangle means nothing is queued;
        /// otherwise the rectangle goes to the view as it is, and the rectangle and its total are
        /// reset.
        /// </summary>
        private void __xxx_xxxx_xx_x__xx___x_(
            object ___x_x____x_____xxx_xx_,
            _x__xxx__xxxx___xxx__x ____x__xx__x_xxxx____x_x)
        {
            if (_xxx_x_____x_xxx_xxxxx == SkiaSharp.SKRect.Empty)
            {
                return;
            }

            ____x__x_x____x___xx_xx_._x_xx_xx_xx___x_x___(_xxx_x_____x_xxx_xxxxx);
            _xxx_x_____x_xxx_xxxxx = SkiaSharp.SKRect.Empty;
            _xxx__x__xxxxx_____x___ = 0.0f;
        }

        #endregion

        #region IIxlerioSheet

        /// <summary>
        /// Integer arithmetic with multiplication before division keeps precision. A base of 20 and
        /// a field of 150 give 3000 / 100 = 30, and any fraction is truncated.
        /// </summary>
        public int _xx____x__x___xxx_xxx => _xx_____x_x__x_x_xxx___x.____xx_xxxxxxx____xx__ * __x_xxx_x___xx___x__xx_ / 100;

        /// <summary>
        /// Scaled by the organizer's factor and truncated by the cast, so 30 with a factor of 1.5
        /// gives 45.
        /// </summary>
        public int _x___x__xxx___x_xxx_x__x => (int) (_xx____x__x___xxx_xxx
                                                      * _xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx);

        /// <summary>
        /// Extra size added by scaling; with the numbers above, 45 - 30 = 15.
        /// </summary>
        public int _x____xxx_x_x__x____xx => _x___x__xxx___x_xxx_x__x
                                             - _xx____x__x___xxx_xxx;

        public float _x__x_xxx___xx_xx__xxx_ => _xxxx___x__x__xx_xx._xx_xxxxx____x_____x_xxx;

        /// <summary>
        /// Moves an index out of any range that strictly contains it. The callback receives a start
        /// and a length, and when start &lt; index &lt; start + length it sets the index to the
        /// range end. Because the lambda captures the parameter, the returned value reflects every
        /// update. Ranges (0, 3) with index 1 give 3, while index 0 or 3 stays unchanged.
        /// </summary>
        public int _x__x__xxxxx___x___x___x(string _xx_xx_x___xx_xx__x____, int __xx_xx_x_x_xx_xx_x_)
        {
            WelreLio.__xxxx_xxx_x_x_x___x_x.__x___xx_xx_xx_xxx_x.__xxx_xx__x___x_____x_xx
                                  .__xx____xxx_x__x_xx__x_x(
                                      _xx_xx_x___xx_xx__x____,
                                      (int __xx_xx__x__x___xx_xx, int _xx____x______xxxx__x___) =>
                                          {
                                              if (__xx_xx__x__x___xx_xx
                                                  < __xx_xx_x_x_xx_xx_x_
                                                  && __xx_xx__x__x___xx_xx + _xx____x______xxxx__x___
                                                  > __xx_xx_x_x_xx_xx_x_)
                                              {
                                                  __xx_xx_x_x_xx_xx_x_ = __xx_xx__x__x___xx_xx
                                                                         + _xx____x______xxxx__x___;
                                              }

                                              return;
                                          });
            return __xx_xx_x_x_xx_xx_x_;
        }

        /// <summary>
        /// Splits a cell's text into lines for a width. Without wrapping, it returns the whole text
        /// as one line, or no line when the cell's second flag is set. With wrapping, each pass
        /// measures the remaining text from the advanced start position and cuts one line. The
        /// single-line argument ends the loop after the first line.
        /// </summary>
        private List<string> _xxxx__xxxx____x_x__x_(
            _xx_x_xx_x____xxx_xxxxxx _x_x____xx__xxx__x_____x,
            float _xx_x_xx________xxx_x_x,
            bool _xxx_x_xxxxx__x__x__xx,
            out bool _____xxxxx____xx_xxxx)
        {
            var lines = new List<string>();

            int consumed = 0;

            _____xxxxx____xx_xxxx = false;

            if (!_x_x____xx__xxx__x_____x.___x__x___x___xx_x_x_)
            {
                // No word wrapping, just add the entire value of the cell to a single line.
                _____xxxxx____xx_xxxx = false;

                if (!_x_x____xx__xxx__x_____x._x______x______xxx_x__xx)
                {
                    lines.Add(_x_x____xx__xxx__x_____x.____xx_xxx_xx_x__x_xx_x_);
                }

                return lines;
            }

            string text = _x_x____xx__xxx__x_____x.____xx_xxx_xx_x__x_xx_x_;

            _xx___x_xx_x_x__xxxxxxx startPosition = _x_x____xx__xxx__x_____x._x___x_x_x__x_______;
            string remaining = text;
            // Each pass overwrites the cell object's text and start position, so on return they
            // describe the last measured segment rather than the original value.
            do
            {
                _x_x____xx__xxx__x_____x.____xx_xxx_xx_x__x_xx_x_ =
                    MarkdownEditorCore._xx___xxxxx__xxxx_x___x(remaining);
                _x_x____xx__xxx__x_____x._x___x_x_x__x_______ =
                    _xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(startPosition, consumed);

                int fitCount = _x_xx____xxxx_xxxx_x_xx(_x_x____xx__xxx__x_____x, _xx_x_xx________xxx_x_x);
                // Nothing fits on the first pass. In single-line mode one empty line is returned;
                // otherwise at least one character is forced, widened past any range containing
                // index 1 by the method above.
                if (fitCount == 0 && consumed == 0)
                {
                    if (_xxx_x_xxxxx__x__x__xx)
                    {
                        lines.Add("");
                        _____xxxxx____xx_xxxx = false;
                        return lines;
                    }

                    fitCount = _x__x__xxxxx___x___x___x(_x_x____xx__xxx__x_____x.____xx_xxx_xx_x__x_xx_x_, 1);
                }

                // The rest fits: the consumed count advances by the raw remaining length, any text
                // still beyond that count is appended, and this last line is added.
                if (fitCount == _x_x____xx__xxx__x_____x.____xx_xxx_xx_x__x_xx_x_.Length)
                {
                    consumed += remaining.Length;

                    if (consumed < text.Length)
                    {
                        remaining += text.Substring(consumed);
                    }

                    lines.Add(remaining);

                    break;
                }

                string _x_x____xx_xxx_xx__x;

                // A zero fit on a later pass ends the loop, leaving the remaining text unplaced.
                if (fitCount == 0)
                {
                    break;
                }

                // A single-character fit takes one character when the text is shorter than two
                // characters or the pair check on its first two characters passes. Otherwise the
                // break helper picks the cut and may set the out flag through the ref argument.
                if (fitCount == 1
                    && (_x_x____xx__xxx__x_____x.____xx_xxx_xx_x__x_xx_x_.Length < 2
                        || ___x_xxxx__x_x____x__x_x._xxx__xx_x___x_xx_x_x_xx(
                            _x_x____xx__xxx__x_____x.____xx_xxx_xx_x__x_xx_x_[0],
                            _x_x____xx__xxx__x_____x.____xx_xxx_xx_x__x_xx_x_[1])))
                {
                    if (remaining == "")
                    {
                        _x_x____xx_xxx_xx__x = "";
                    }
                    else
                    {
                        _x_x____xx_xxx_xx__x = remaining.Substring(0, 1);
                    }
                }
                else
                {
                    _x_x____xx_xxx_xx__x = ___x_xxxx__x_x____x__x_x._x_x______x__xxxxx___(
                        remaining,
                        fitCount,
                        true,
                        ref _____xxxxx____xx_xxxx);
                }

                // The consumed count advances by the cut line's length, and the next remaining
                // text is reprocessed from the original text at that count.
                consumed += _x_x____xx_xxx_xx__x.Length;
                lines.Add(_x_x____xx_xxx_xx__x);
                remaining = MarkdownEditorCore._xx___xxxxx__xxxx_x___x(text.Substring(consumed));
            } while (remaining.Length > 0 && !_xxx_x_xxxxx__x__x__xx);

            return lines;
        }

        #endregion

        #region Methods

        /// <summary>
        /// With anchoring on and a layout present, the layout is called first. The layout is then
        /// rebuilt, and the three-argument overload runs for row 0 with true and a shared constant.
        /// </summary>
        public void __xxx_xx_x_x_xx_x_x___x_()
        {
            if (_______xx_xxxx_x_xxx_x_x && _xxx___xx_xx_x_x_xxxxxxx != null)
            {
                _xxx___xx_xx_x_x_xxxxxxx._x_x_x__xx___x__x__xxx();
            }

            _xx__xxxx_xx__x_x_xx_x__();

            _xxxxxx_xxx_xxxx___x___x(0, true, (float) _xx_____x_x__x_x_xxx___x._xxxxxxx___x_x_xx_xx);
        }

        /// <summary>
        /// Handler attached in the constructor. It clears both stored positions, then maps each of
        /// the three positions kept in the state object through the organizer, passing the current
        /// value of the first property. Afterwards it notifies the helper and then the organizer.
        /// </summary>
        private void __x____x______xx_xx__x_x(object _xxxx__x_xx_xx__x__xxx_x, EventArgs _xx________x___x_x_____x)
        {
            if (__x_xxx___x__xxx______x)
            {
                _xx____xxx_x__x__x__x();
            }

            __x_xx_x_x_xx_x_xx___xxx = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None;
            ___xxxx_x__xxxxx____x_x = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None;

            _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx =
                _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(
                    _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx,
                    _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x,
                    _xx__xx_x_x__xx_x____,
                    false,
                    false,
                    false);
            _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x =
                _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(
                    _xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x,
                    _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x,
                    _xx__xx_x_x__xx_x____,
                    false,
                    false,
                    false);
            _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__ =
                _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(
                    _xxx____xx_x_xx__xxxxx._xxxxx_xxx__xx_x__x__,
                    _____x__xx__x_xx_____xx_._x_x_x_x___x_x_xx____x,
                    _xx__xx_x_x__xx_x____,
                    false,
                    false,
                    false);

            ___xx_xx_xx___xx____xx._x_x____xxxxxxxx__x__x_();
            _xxxx___x__x__xx_xx._x______xxx___xxxxxxx___();
        }

        /// <summary>
        /// One handler serves three events, and the kind in the arguments picks a per-row call. Two
        /// kinds share one method, with the count negated for the second, so a count of 3 is passed
        /// as 3 for one kind and -3 for the other.
        /// </summary>
        private void _xxx___x__x___x__x___xxx(object ___x___xxxx_xxxxx__x___x,
                                              _x_x____xx_xxx_xx_x__xxx _xx_x_xxx__xx_x_xx__x___)
        {
            if (__x_xxx___x__xxx______x)
            {
                if (_xx_x_xxx__xx_x_xx__x___._x__xxx____xxx__xxx_xxx ==
                    Ixlerio._x_x_xx__x__x_xxxxx___._xx_xx_xxx__xxx_x__xx__.__xx__x____xx_x____x_x_x)
                {
                    __x__x_x___x____x__x_x(_xx_x_xxx__xx_x_xx__x___._xx_xxxxxxxx_x_xx__x__);
                }
                else if (_xx_x_xxx__xx_x_xx__x___._x__xxx____xxx__xxx_xxx ==
                         Ixlerio._x_x_xx__x__x_xxxxx___._xx_xx_xxx__xxx_x__xx__.__xxxxxx_x_____x_xx__xx)
                {
                    _____x_xxx_xxx___xxxxxxx(_xx_x_xxx__xx_x_xx__x___._xx_xxxxxxxx_x_xx__x__,
                                             _xx_x_xxx__xx_x_xx__x___.__x__x___xxx____x_x);
                }
                else if (_xx_x_xxx__xx_x_xx__x___._x__xxx____xxx__xxx_xxx ==
                         Ixlerio._x_x_xx__x__x_xxxxx___._xx_xx_xxx__xxx_x__xx__.__x_x_x_xxxxxx_x_xx_x___)
                {
                    _____x_xxx_xxx___xxxxxxx(_xx_x_xxx__xx_x_xx__x___._xx_xxxxxxxx_x_xx__x__,
                                             -_xx_x_xxx__xx_x_xx__x___.__x__x___xxx____x_x);
                }
            }

            _x_xx_xxxx_x_x__x__xx__x = true;

            // Runs when the changed row matches the state object's row and differs from the
            // tracked row. Unless the tracked value is -1, meaning nothing is tracked, the helper
            // is called with false and a value from the arguments. The changed row then becomes
            // the tracked row.
            if (_xx_x_xxx__xx_x_xx__x___._xx_xxxxxxxx_x_xx__x__ ==
                _xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx
                && _xx_xxx___x_x__x___x_x__ != _xx_x_xxx__xx_x_xx__x___._xx_xxxxxxxx_x_xx__x__)
            {
                if (_xx_xxx___x_x__x___x_x__ != -1)
                {
                    __x_xx_xx__x___xx_______(false, _xx_x_xxx__xx_x_xx__x___._x_x_x_xxxxxx_x_x__xx___);
                }

                _xx_xxx___x_x__x___x_x__ = _xx_x_xxx__xx_x_xx__x___._xx_xxxxxxxx_x_xx__x__;
            }

            // A change to the row of the first stored position passes that position on.
            if (_xx_x_xxx__xx_x_xx__x___._xx_xxxxxxxx_x_xx__x__ ==
                __x_xx_x_x_xx_x_xx___xxx.__x_x_xxx_x_xxxxx__x_xx)
            {
                __x_______xx_xxxx__xx_x_(__x_xx_x_x_xx_x_xx___xxx);
            }
        }

        /// <summary>
        /// Replaces all four values that the field list initialises from shared constants; each is
        /// assigned as given.
        /// </summary>
        public void _____xxxxx_x__xxxxxxx(int _x__xxxx__xx__xx__xx__x_, int _x_xxxx_x_x____x___x_xx, int _x_x___xx_xxx_xxxxx__x,
                                         int _________xx_x_x_xxxx__xx)
        {
            _x_x__x_xxx_x_x_xx_x_x = _x__xxxx__xx__xx__xx__x_;
            __xx__x___x_xx__xx_xxx_x = _x_xxxx_x_x____x___x_xx;
            __x_x____xxx_x_xx_xxx_x_ = _x_x___xx_xxx_xxxxx__x;
            __xx_x_xx____x_xx__xxxx_ = _________xx_x_x_xxxx__xx;
        }

        /// <summary>
        /// Passes stored members to the view, the static checker method and the other stored
        /// object, one call each.
        /// </summary>
        public void __x___x___x_xxx___x__x__()
        {
            ____x__x_x____x___xx_xx_._xx_xx_x_xxxx__x__xx__(_x_xx_x_x___xx__xxx_xx);
            ____x__x_x____x___xx_xx_._xx_xx_x_xxxx__x__xx__(_xxx__x_x__xxxxxxx_x_x_);
            PlatformSpellChecker._xx_xx__x______x___xx__(__xxxx_xxx____x____xxx__);
            __xx_____xx__xx_xx__xx_.__xx_xx___x__xx_xxx_xxxx(__xx_xx__x_x__xx___x__x_);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Processes each row from first to last inclusive through the three-argument overload with
        /// false and 0; a first greater than last does nothing.
        /// </summary>
        internal void _xxxxxx_xxx_xxxx___x___x(int _xxx__xxxxx_______xxx__x, int _xx_xx_x_x___x__x__xx__)
        {
            for (int row = _xxx__xxxxx_______xxx__x; row <= _xx_xx_x_x___x__x__xx__; row++)
            {
                _xxxxxx_xxx_xxxx___x___x(row, false, 0);
            }
        }

        #endregion
    }
}
