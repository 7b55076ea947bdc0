/*
 * Maintains the row layout of a text model shown in a SkiaSharp view, as part of a sheet class
 * that implements IIxlerioSheet and IDisposable. The constructor subscribes to the model's line,
 * reset and (optionally) text events, and line events shift per-line data and mark the layout as
 * changed. Layout rebuilds go through _xx_x_x___x______xxx_, which swaps in a new layout object
 * and seeds it from the old one. Option changes capture an on-screen anchor before the rebuild and
 * restore it afterward by queuing a vertical scroll. Scroll shifts accumulate into pending
 * rectangles that are handed to the view later and then cleared.
 */
using System;
using WelreLio.X;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using _xx_xx__x_xxxxxx_x_x = Ixlerio._x__xx__xx__x_x___xx_x_x._____xxxxxx__xx___xxx;
using _x___xxxxxx___xx__x_ = Ixlerio._x__xx__xx__x_x___xx_x_x._x___xxxxxx___xx__x_;
using _xx__x__x____x__x___xx = Ixlerio._x__xx__xx__x_x___xx_x_x._xx__x__x____x__x___xx;
using LineEventArgs = Ixlerio._x__xx__xx__x_x___xx_x_x.LineEventArgs;
using TextRangeChangeEventArgs = Ixlerio._x__xx__xx__x_x___xx_x_x.TextRangeChangeEventArgs;
using ______xxxx_____x__x_x___x = Ixlerio._x__xx__xx__x_x___xx_x_x.______xxxx_____x__x_x___x;
using __xx_x__xx_x_____xx = Ixlerio._x__xx__xx__x_x___xx_x_x.__xx_x__xx_x_____xx;
using __xx___xx_xx_x_____x_xx = Ixlerio._x__xx__xx__x_x___xx_x_x.__xx___xx_xx_x_____x_xx;
using _xx__x_xx_____xx_x___x_ = Ixlerio._x__xx__xx__x_x___xx_x_x._xx__x_xx_____xx_x___x_;
using LineChangeKind = Ixlerio._x__xx__xx__x_x___xx_x_x.LineChangeKind;
using ___xx____xxx___x_xx_x__x_ = Ixlerio._x__xx__xx__x_x___xx_x_x.___xx____xxx___x_xx_x__x_;
using __xxxxxxxx__xx_____x__xx = Ixlerio._x__xx__xx__x_x___xx_x_x.__xxxxxxxx__xx_____x__xx;
using __x__xxx_________x__x_xx = Ixlerio._x__xx__xx__x_x___xx_x_x.__x__xxx_________x__x_xx;
using Ixlerio._____xxx_xxx_xxx_x_xx.__x_xx_;
using Ixlerio.__x_xx;
using Ixlerio._xx_x__xxx_x_x_x_x_xx;
using WelreLio._xxxxxx__x___xxx_xxxx_;
using WelreLio._xxxxxx__x___xxx_xxxx_.__x_xxxxx_;
using Ixlerio._xxxxx__x__xxx_____xx_;
using Ixlerio.____xx_xxx__x_xx_x;
using Ixlerio._x_xx__xx_x__x__x__x__xxx;
using WelreLio._xxx___x_x_x_x_x_____x;
using SkiaSharp;
using Ixlerio._____xxx_xxx_xxx_x_xx;
using ____x____xx____xxxxx_ = Ixlerio._x__xx__xx__x_x___xx_x_x.___xx____xxx___x_xx_x__x_._x__x__x_x__xxx_;
using ___xx_x__x__xxx__x = Ixlerio._x__xx__xx__x_x___xx_x_x.___xx____xxx___x_xx_x__x_._x___xx_x__xxx__x;
using ___xxx___xx___x_x_x_x = Ixlerio._x__xx__xx__x_x___xx_x_x.___xx____xxx___x_xx_x__x_._x__xx___xx___x_x_x_x;
using Ixlerio._x__xx__xx__x_x___xx_x_x;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
	public partial class _xxxx__x_____xxx__xxx_xx: IIxlerioSheet, System.IDisposable
	{
        /// <summary>
        /// Shared lock object; it is created once per instance and never replaced, since it is
        /// readonly.
        /// </summary>
        readonly object ___x_x____x____x_xx_x__x = new object();
        /// <summary>
        /// Maps an int key to a list of integer pairs; the dictionary itself is created once and
        /// never reassigned.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<System.Tuple<int, int>>> _x_x____xxx__xxx_xxxx_x = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<System.Tuple<int, int>>>();
        bool ___xxx____x_xxxx__xx = true;
        _xx_xxxx__x__xx___x_x___ __xx____x_x_x___x_x_xx_ = new _xx_xxxx__x__xx___x_x___();
        __xx___xx_xx_x_____x_xx ___xx_xxx_xx_x_xx_x_x__x = new __xx___xx_xx_x_____x_xx();
        _xx__x__x____x__x___xx ___xx__x_xx_xx__x__xx__ = new _xx__x__x____x__x___xx();
        SkiaSharp.SKPoint __x_xxx__xx_xx_x_x_x_x = new SkiaSharp.SKPoint(0, 0);
        SkiaSharp.SKPoint _xxxx_xx__x__xx_xx_x_xxx = new SkiaSharp.SKPoint(0, 0);
        List<SkiaSharp.SKRect> _x_xxx_x_xxxx___xxxx___x = new List<SkiaSharp.SKRect>();
        float _xx_xx___x_xx_____x_xxx = 1;
        float ___xxx__xx_x___x_xxxx__x = 1;
        float _x_xxx____xxx_x_x__x_xxx = 1;
        ____xxx_xx__x_x__xxx____ ____x____xx____xx_x__x_ = ____xxx_xx__x_x__xxx____.None;
        SkiaSharp.SKRect ___xx_____xxx_xx_x = SkiaSharp.SKRect.Empty;
        ____xxx_xx__x_x__xxx____ _xxx_x_xxxxxx_x_x_xxxxx_ = ____xxx_xx__x_x__xxx____.None;
        SkiaSharp.SKRect ___xx__x_x_x__x___x_xxxx = SkiaSharp.SKRect.Empty;
        /// <summary>
        /// Both of these start at -1, which this code treats as "not set" (compare the -1 check on
        /// __x_x_x__x___x_x____xx__ in the line handler).
        /// </summary>
        int ____x_xx_x____xxxx_x__xx = -1;
        int ___x_x_x_x______xx_xx__ = -1;
        /// <summary>
        /// These four defaults come from MarkdownLayoutMetrics and can be overwritten together
        /// through __xxxx___xxxx_xxxx_x_.
        /// </summary>
        int ____xx__x_____xxxxxxxxx = MarkdownLayoutMetrics._xx_x_x_x____xxx__xxx_x;
        int _x___xxxx__x__xxxx_x_xxx = MarkdownLayoutMetrics.____xxxx__x_x_xx__xx____;
        int ___xx_x_____xxxx___xx = MarkdownLayoutMetrics._____xxxxxxx___xx__xxxxx;
        int _x__x_xxx____xx___x_x_x = MarkdownLayoutMetrics._xxx_x_xxxxxx__x_xxxxxx;
        int __xxx_x__x__x_xxxx_xxx = 100;
        System.Collections.Generic.Dictionary<float, float> _xx_xx_x_xx__x_xxxxxx_ = new System.Collections.Generic.Dictionary<float, float>();
        /// <summary>
        /// Pending scroll rectangle filled by _x__xx_x_xx__xxxxx_xx__ and applied, then cleared, by
        /// _x___x_______xx_x; SKRect.Empty means nothing is pending.
        /// </summary>
        SkiaSharp.SKRect ___xxxxx_x_xx_xx_xx___x = SkiaSharp.SKRect.Empty;
        /// <summary>
        /// Second pending rectangle, filled by _x_x____xxxxx__x_____x_x and applied by the view
        /// event handler _____xxxx___xxx__xxx____.
        /// </summary>
        SkiaSharp.SKRect __x_x_x__xx____xxxxx____ = SkiaSharp.SKRect.Empty;
        System.Diagnostics.Stopwatch _xx___xxxx_xx_xxx_x__x__ = new System.Diagnostics.Stopwatch();
        int _x_xxx__x_x__xx_xx_xx_ = -1;
        System.DateTime _x__xx__xx___x_____x__ = System.DateTime.MinValue;
        System.Collections.Generic.Stack<__x_xxx_x_x____xxxxxxx> _xxxxxx___xxxx__xx__x = new System.Collections.Generic.Stack<__x_xxx_x_x____xxxxxxx>();
        readonly System.Text.RegularExpressions.Regex __x__x_xx___x_xxxxx_x__ = new System.Text.RegularExpressions.Regex(_xx_x_x__x______xx__x__x, System.Text.RegularExpressions.RegexOptions.Compiled);
        readonly System.Text.RegularExpressions.Regex ___x__x_xx_xx_x_xxxxx_xx = new System.Text.RegularExpressions.Regex(_x_xx__x_xxxxx___xx___x_, System.Text.RegularExpressions.RegexOptions.Compiled);
        /// <summary>
        /// Multiline makes ^ and $ match at each line break rather than only at the ends of the
        /// whole input; all three patterns are compiled once per instance.
        /// </summary>
        readonly System.Text.RegularExpressions.Regex _x__xx___xx_x_xx_xxxxxxx = new System.Text.RegularExpressions.Regex(_x_xx_xxxxxx___x__x_x___, System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Saves the view, organizer, model and extra dependencies, then subscribes to model
        /// events. One custom event, LinesRemoved and LinesInserted all share a single handler,
        /// which tells them apart by the event's Kind. The TextChanged handler and the view event
        /// are wired only when the final bool is true. That bool is also stored, and other methods
        /// check it to skip their work. The layout field starts as null so that the first rebuild
        /// has no previous layout to carry state from. The helper objects must exist before the two
        /// trailing setup calls run.
        /// </summary>
        public _xxxx__x_____xxx__xxx_xx(IIxlerioOrganizer __xxxxx_____xx_xxxxx_x_x, IIxlerioWrapperView _x___xxxx_xx_x_x__x__xx, Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx __xxxx_x__x__, __xx__xx_xx__x_x_xx_xxxx __x__x__x_____x_xx_x___, _x_x__xx_______xx_x___x_ _x_x_x__xxx__xx_xx_xxxxx, bool _____xxxxxx_x__x__xx_x_) {
            __x_xxx_x_x____xx___x__ = _x___xxxx_xx_x_x__x__xx;
            __xx_xx___xx_x__xx__x_x_ = __xxxxx_____xx_xxxxx_x_x;
            ___x_xxx___xxx_x_x___x__ = __xxxx_x__x__;
            _xx_xx_x_x_x__x_x___x__ = _x_x_x__xxx__xx_xx_xxxxx;
            ___x_xxx___xxx_x_x___x__._____x_x__x_xxx_x__xx_ += _xx_xx_______x__xx__x__x;
            ___x_xxx___xxx_x_x___x__.LinesRemoved += _xx_xx_______x__xx__x__x;
            ___x_xxx___xxx_x_x___x__.LinesInserted += _xx_xx_______x__xx__x__x;
            ___x_xxx___xxx_x_x___x__.ModelReset += __xx__xxx__xxx____xx_x_;
            if (_____xxxxxx_x__x__xx_x_) {
                ___x_xxx___xxx_x_x___x__.TextChanged += _x_xx_xx__x_x__xxx_xxx_;
                __x_xxx_x_x____xx___x__._x_xxxx___x__xx_xxx_x += _____xxxx___xxx__xxx____;
            }
            __xx__x_xxxxx__x__xx__ = null;
            _xx_____x_x______x_x_x = __x__x__x_____x_xx_x___;
            _x_x__xxxx__xxxxxx__x_x_ = _____xxxxxx_x__x__xx_x_;
            __x_xx_xx_x____x_xx____x = new _x___xxxx___xxxxx_x__xxx(this);
            _x_x_x_xxxx____x_x_x____ = new ______x__x_x__x_xxxx_x_x(this);
            _xxx__x___xx_x_xx____xx = new __xxxxx__xxx___x__xxx__(this);
            ___x_xx_xxx__xx__xx__ = new ___x_xxxxxxx__x____x_(this);
            _x__xx___xxxxx_xx_____x_ = new _xxx___x__xx__x_xxxxx_x_(___x_xxx___xxx_x_x___x__, ____x_x___x___xx__xxxx_x);
            _xx_xx___xx_xx_xx___x_x_();
            __x_xxx_x_x__xx_____x__();
        }

        /// <summary>
        /// Captures an anchor for keeping content steady across a relayout. The position comes from
        /// ___xx_xxx_xx_x_xx_x_x__x. If that position's point lies outside the visible rectangle,
        /// the position found at the centre of the visible rectangle is used instead, and the point
        /// is recomputed for it. Only the point and the position are returned; the other out values
        /// are discarded. When the stored flag is off, the method returns SKPoint.Empty and None.
        /// </summary>
        void ___xxx_xxx_xxxx_x_xx____(out SkiaSharp.SKPoint _xx_x_xx_xxx_x__xx_xxxx_, out ____xxx_xx__x_x__xxx____ __x__xx____xxx_xx__xxxx_) {
            if (!_x_x__xxxx__xxxxxx__x_x_) {
                _xx_x_xx_xxx_x__xx_xxxx_ = SkiaSharp.SKPoint.Empty;
                __x__xx____xxx_xx__xxxx_ = ____xxx_xx__x_x__xxx____.None;
                return;
            }
            __x__xx____xxx_xx__xxxx_ = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x;
            float first, second, third, fourth;
            ____x_x_xxx__xx_xxxx_x_ element;
            _xx_x_xx_xxx_x__xx_xxxx_ = __x_xx_xx_x____x_xx____x._x_____xxx_xxx__xxxx_x_(__x__xx____xxx_xx__xxxx_, out first, out second, out third, out fourth, out element);
            SkiaSharp.SKRect visibleRect = __x_xxx_x_x____xx___x__._x__xx_xxxx___xx__x_xxxx();
            if (!visibleRect.Contains(_xx_x_xx_xxx_x__xx_xxxx_)) {
                __x__xx____xxx_xx__xxxx_ = __x_xx_xx_x____x_xx____x._x_x______xxxxxx(visibleRect.MidX, visibleRect.MidY, true);
                _xx_x_xx_xxx_x__xx_xxxx_ = __x_xx_xx_x____x_xx____x._x_____xxx_xxx__xxxx_x_(__x__xx____xxx_xx__xxxx_, out fourth, out third, out second, out first, out element);
            }
        }

        /// <summary>
        /// Recomputes where the anchored position sits in the new layout and queues a scroll that
        /// puts it back at its old Y. For example, if the anchor was at Y 200 and is now at 260,
        /// the offset is -60. That passes 60 to _x__xx_x_xx__xxxxx_xx__, which moves the pending
        /// visible rectangle down 60.
        /// </summary>
        void _xxxxx__xxx_xx_x_x__xxx_(SkiaSharp.SKPoint ___xx__xx___x_x_x_x_, ____xxx_xx__x_x__xxx____ _x___xxxx_xxxxxxx_x___x_) {
            if (!_x_x__xxxx__xxxxxx__x_x_) { return; }
            float first, second, third, fourth;
            ____x_x_xxx__xx_xxxx_x_ element;
            SkiaSharp.SKPoint currentPoint = __x_xx_xx_x____x_xx____x._x_____xxx_xxx__xxxx_x_(_x___xxxx_xxxxxxx_x___x_, out first, out second, out third, out fourth, out element);
            float offset = ___xx__xx___x_x_x_x_.Y - currentPoint.Y;
            _x__xx_x_xx__xxxxx_xx__(-offset);
        }

        public bool __xx____x__x__xx_xxxx__ {
            get { return ___x_____x_xxx_xx___xxxx; }
            set
            {
                // Setting the same value is a no-op, so there is no relayout and no refresh.
                if (___x_____x_xxx_xx___xxxx == value) { return; }
                // The anchor must be captured before the value changes, because its point is
                // measured in the old layout. It is restored only after the rebuild has produced
                // the new layout.
                if (_xxx_____xxx_____x_xx__x) {
                    SkiaSharp.SKPoint anchorPoint;
                    ____xxx_xx__x_x__xxx____ anchorPosition;
                    ___xxx_xxx_xxxx_x_xx____(out anchorPoint, out anchorPosition);
                    ___x_____x_xxx_xx___xxxx = value;
                    _xx_x_x___x______xxx_();
                    _xxxxx__xxx_xx_x_x__xxx_(anchorPoint, anchorPosition);
                    __xx_xx___xx_x__xx__x_x_.__x_x__x_x_xx_______x_xx();
                    return;
                }
                ___x_____x_xxx_xx___xxxx = value;
            }
        }

        /// <summary>
        /// Does nothing when _xxx_____xxx_____x_xx__x is false. Otherwise it fetches a row range,
        /// then calls the layout for every row from the first index through the last, inclusive.
        /// The organizer is notified once, after the loop. If the first index is greater than the
        /// last, only the call before the loop and the notification happen.
        /// </summary>
        public void ____x__xxx_xx_x__x_() {
            if (!_xxx_____xxx_____x_xx__x) { return; }
            int _x___xxxxxxx__x_x = 0;
            int _xxxxxxxx_xx_x_x_x = 0;
            _xx_xxx__x____xxxx_x(out _x___xxxxxxx__x_x, out _xxxxxxxx_xx_x_x_x);
            __xx__x_xxxxx__x__xx__._xx____x____xxxx_xxx_x_x();
            for (int _xxxx_xx_________x____ = _x___xxxxxxx__x_x; _xxxx_xx_________x____ <= _xxxxxxxx_xx_x_x_x; _xxxx_xx_________x____++) {
                __xx__x_xxxxx__x__xx__.___xx___x_xx____x_xxx__(_xxxx_xx_________x____);
            }
            __xx_xx___xx_x__xx__x_x_.__x_x__x_x_xx_______x_xx();
        }

        /// <summary>
        /// Returns the row of the given line with the largest summed item width. Each row's
        /// candidate is built by adding every item's measured width. A candidate replaces the
        /// current best only if it is strictly wider, so when two rows tie, the earlier one wins.
        /// If every row has width 0, an empty row object is returned.
        /// </summary>
        internal _x_x_____x__xxxx__x__xx _xx__x_x_xxx_x__x_xx_x_(int __x__xxxxxxxx__x_xx_x_x) {
            _x_x_____x__xxxx__x__xx widestRow = new _x_x_____x__xxxx__x__xx();
            // With a non-positive value here, the line's rows are not measured. The result holds a
            // single entry of width _x____xxxx___x_xxxxxx___.
            if (___________xx_xxxx_ <= 0) {
                widestRow.___xxxxxxxxx___x____xx(_x____xxxx___x_xxxxxx___);
                return widestRow;
            }
            float maxWidth = 0;
            System.Collections.Generic.List<__xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_>> rows = __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(__x__xxxxxxxx__x_xx_x_x, false);
            foreach (__xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_> row in rows) {
                _x_x_____x__xxxx__x__xx candidate = new _x_x_____x__xxxx__x__xx();
                foreach (____x_x_xxx__xx_xxxx_x_ item in row) {
                    candidate.___xxxxxxxxx___x____xx(item.______xxx_xx_x_x___xxx_x(___x_xxx___xxx_x_x___x__));
                }
                if (candidate._xx_xxxx______x_x___xx > maxWidth) {
                    maxWidth = candidate._xx_xxxx______x_x___xx;
                    widestRow = candidate;
                }
            }
            return widestRow;
        }

        /// <summary>
        /// When the model flag is set, this measures the last item in the first row of the model's
        /// last line. It assumes that line has at least one row with at least one item. Otherwise
        /// it falls back to the scaled base size __xx_x__x_xx__x__xx_xx__.
        /// </summary>
        internal float _____x_x___xxx_x__xxxxxx() {
            if (___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__) {
                System.Collections.Generic.List<__xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_>> _xxxxxx_x_xx = __xx__x_xxxxx__x__xx__._x_xxx_xxx_xx_x_xxxxxxxx(___x_xxx___xxx_x_x___x__.LineCount - 1, false);
                return _xxxxxx_x_xx[0][_xxxxxx_x_xx[0].___xx_xxx_x_xx__xxxxxx_x - 1].______xxx_xx_x_x___xxx_x(___x_xxx___xxx_x_x___x__);
            }
            return __xx_x__x_xx__x__xx_xx__;
        }

        /// <summary>
        /// While this is true, _xx_x_x___x______xxx_ returns immediately, so option changes do not
        /// each trigger a rebuild. Setting it back to false performs one rebuild that covers them
        /// all.
        /// </summary>
        public bool ___x_x_xx___x___x_xxxxxx { get { return __xxxxx____x_xxx____xxxx; }
            set
            {
                if (__xxxxx____x_xxx____xxxx == value) { return; }
                __xxxxx____x_xxx____xxxx = value;
                if (!__xxxxx____x_xxx____xxxx) { _xx_x_x___x______xxx_(); }
            }
        }

        /// <summary>
        /// Replaces the current layout with a freshly created one.
        /// </summary>
        void _xx_x_x___x______xxx_() {
				if (__xxxxx____x_xxx____xxxx) { return; }
				float _xxxxx_x___x__xx_ = 0;
				int _xxx____xx_xx__xxxx__xxx = 0;
				float _xx__x_xxxxxx__x__x__ = 0;
				// Before the old layout is handed back via __xx_x__xxx_xx_x_x_x___x, this reads
				// its stored value and finds the line at the top of the visible rectangle. The out
				// offset is added to the rectangle's Top to give the Y passed to the new layout.
				if (__xx__x_xxxxx__x__xx__ != null) {
					_xxxxx_x___x__xx_ = __xx__x_xxxxx__x__xx__._xxx____xx_xx__xxxx__xxx;
					SkiaSharp.SKRect ___xxx_xx___x_xxxx__ = __x_xxx_x_x____xx___x__._x__xx_xxxx___xx__x_xxxx();
					float _x_____xxx_______x_x___ = 0;
					_xxx____xx_xx__xxxx__xxx = __xx__x_xxxxx__x__xx__._xx__x___x_xxxxx_x_x__x_(___xxx_xx___x_xxxx__.Top, out _x_____xxx_______x_x___, true);
					_xx__x_xxxxxx__x__x__ = ___xxx_xx___x_xxxx__.Top + _x_____xxx_______x_x___;
					___xx_x__x__xxx__x._xxx_______x___x__x___x_.__xx_x__xxx_xx_x_x_x___x(this, __xx__x_xxxxx__x__xx__);
				}
				__xx__x_xxxxx__x__xx__ = ___xx_x__x__xxx__x._xxx_______x___x__x___x_.__x__xx_x_xx_xxx_x___x_(this, ___x_xxx___xxx_x_x___x__, ___________xx_xxxx_, _x_xxxxx___x_x__x_xxx, _x___x_xx___x___xx_xx_xx, ___x_____x_xxx_xx___xxxx, _xx_xx_x_x_x__x_x___x__);
				if (__xx__x_xxxxx__x__xx__._xxx____xx_xx__xxxx__xxx == 0) {
					__xx__x_xxxxx__x__xx__._xx__x_xxxxxx__x__x__(_xx__x_xxxxxx__x__x__, _xxx____xx_xx__xxxx__xxx, _xxxxx_x___x__xx_);
				}
		}

        /// <summary>
        /// Applies the queued scroll. The rectangle is scaled by 1 divided by the organizer's
        /// factor, so with a factor of 2 a 100-unit offset becomes 50. The result is passed to the
        /// view. The rectangle and the accumulated offset are then reset, so later shifts start
        /// again from zero.
        /// </summary>
        internal void _x___x_______xx_x() {
            if (___xxxxx_x_xx_xx_xx___x.IsEmpty) { return; }
            ___xxxxx_x_xx_xx_xx___x = WelreLio._xxxxxx__x___xxx_xxxx_.__x__x___x_x_xx___x_x_xx.Scale(___xxxxx_x_xx_xx_xx___x, 1f / __xx_xx___xx_x__xx__x_x_.__x_____x___xxxxx_xxx__);
            __x_xxx_x_x____xx___x__._x__x__x_x__x_____x_x__x(___xxxxx_x_xx_xx_xx___x);
            ___xxxxx_x_xx_xx_xx___x = SkiaSharp.SKRect.Empty;
            _x__xx_xx__xxx_x_xxxx_xx = 0;
        }

        /// <summary>
        /// Offsets add up until they are applied. The rectangle is rebuilt from the current visible
        /// area each time and offset by the running total. For example, calls with 10 and then 15
        /// leave it shifted by 25.
        /// </summary>
        internal void _x__xx_x_xx__xxxxx_xx__(float ______xxxx____x____x_xxx) {
            _x__xx_xx__xxx_x_xxxx_xx += ______xxxx____x____x_xxx;
            ___xxxxx_x_xx_xx_xx___x = __x_xxx_x_x____xx___x__._x__xx_xxxx___xx__x_xxxx();
            ___xxxxx_x_xx_xx_xx___x.Offset(0, _x__xx_xx__xxx_x_xxxx_xx);
        }

        /// <summary>
        /// Same accumulation as _x__xx_x_xx__xxxxx_xx__, but into the second pending rectangle and
        /// its own running total.
        /// </summary>
        internal void _x_x____xxxxx__x_____x_x(float _xx___xx__x_x_xxx___xxxx) {
            ________xx__xx_x_xx_xx_x += _xx___xx__x_x_xxx___xxxx;
            __x_x_x__xx____xxxxx____ = __x_xxx_x_x____xx___x__._x__xx_xxxx___xx__x_xxxx();
            __x_x_x__xx____xxxxx____.Offset(0, ________xx__xx_x_xx_xx_x);
        }

        /// <summary>
        /// Runs on the view event subscribed in the constructor. The rectangle is passed to the
        /// view without scaling, then cleared. The check compares for exact equality with
        /// SKRect.Empty.
        /// </summary>
        void _____xxxx___xxx__xxx____(object _xxxxx__x_xx_____x_xx___, ___xxxxxxx_x__xx__x___ _xx_x_xxxx_xxx_xxxxx_xx) {
            if (__x_x_x__xx____xxxxx____ == SkiaSharp.SKRect.Empty) { return; }
            __x_xxx_x_x____xx___x__._x__x__x_x__x_____x_x__x(__x_x_x__xx____xxxxx____);
            __x_x_x__xx____xxxxx____ = SkiaSharp.SKRect.Empty;
            ________xx__xx_x_xx_xx_x = 0;
        }

        /// <summary>
        /// Integer arithmetic, so the result truncates. For example, with a metric of 16 and a
        /// percentage of 150, 16 * 150 / 100 = 24.
        /// </summary>
        public int __xx_x__x_xx__x__xx_xx__ { get { return MarkdownLayoutMetrics._x____xx___xx__xx_x__x * _x_xxxxx___x_x__x_xxx / 100; } }
        /// <summary>
        /// Multiplies by the organizer factor and truncates to int. For example, 24 * 1.5 = 36, and
        /// the next property then gives 36 - 24 = 12.
        /// </summary>
        public int _x____xxxx___x_xxxxxx___ { get { return (int)(__xx_x__x_xx__x__xx_xx__ * __xx_xx___xx_x__xx__x_x_._xxxx_x_xx__x____x____); } }
        public int _x_x_xxx__xxxx____xx__x_ { get { return _x____xxxx___x_xxxxxx___ - __xx_x__x_xx__x__xx_xx__; } }
        public float _x____xx_xxxx__xxxxx__x_ { get { return __xx_xx___xx_x__xx__x_x_._xxxx_x_xx__x____x____; } }

        /// <summary>
        /// Moves an index forward so that it does not land inside an emoji. The callback reports
        /// each emoji's start and length. Only an emoji that starts before the index and ends after
        /// it moves the index, to that emoji's end. For example, an emoji at 3 with length 2 turns
        /// index 4 into 5, while indexes 3 and 5 are left unchanged.
        /// </summary>
        public int ___x____xxxxxxxx_xxx_xx(string __x__xx_xxxxxxx_x_x_, int _x_x_xx_x_xx___x_x___) {
                WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xxx___xx_x_x__x_____.FindEmoji(__x__xx_xxxxxxx_x_x_, new WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx.TargetCharacterTypeFound(delegate(int _xxxxx___xxx__xxxx_, int ___x_xx__xxx_x______x_xx){
                    if (_xxxxx___xxx__xxxx_ < _x_x_xx_x_xx___x_x___ && _xxxxx___xxx__xxxx_ + ___x_xx__xxx_x______x_xx > _x_x_xx_x_xx___x_x___) {
                        _x_x_xx_x_xx___x_x___ = _xxxxx___xxx__xxxx_ + ___x_xx__xxx_x______x_xx;
                    }
                }));
                return _x_x_xx_x_xx___x_x___;
        }

        /// <summary>
        /// Splits the text item into pieces that each fit the given width. The out bool can only be
        /// set to true by TextCharacterClasses._x_xxxxxxx_xxx_____x_x. While splitting, the item's
        /// text and position fields are overwritten on every pass. When the bool argument is true,
        /// at most one piece is produced, because the loop condition stops after the first pass.
        /// </summary>
        System.Collections.Generic.List<string> ____xx__xx_x_xx_xx__x_xx(_x__x_x_____xxxx_xx_x_x_ __xxxx__xx_________x__, float __xxxxx__x___x_x___xx_, bool _x_xxx__x_xxxxxx_x__xx__, out bool _xxxx_x___x_xx__xxxxxx_) {
            System.Collections.Generic.List<string> ____xx__xx_x_xx_xx__x_xx = new System.Collections.Generic.List<string>();
            int _xxx_x_xxxxxx_x_x_xxxxx_ = 0;
            _xxxx_x___x_xx__xxxxxx_ = false;
            
            // Items without this flag are not split. Their whole text is returned as one piece,
            // unless their other flag is set, in which case the list is empty.
            if (!__xxxx__xx_________x__.__x____x___x_______x___) {
                _xxxx_x___x_xx__xxxxxx_ = false;
                if (!__xxxx__xx_________x__._xx_x_xxx_x___x_xx_) { ____xx__xx_x_xx_xx__x_xx.Add(__xxxx__xx_________x__._xxx_xx_xxxx_x__x_x_xx); }
                return ____xx__xx_x_xx_xx__x_xx;
            }
            var _xxxxx_xx_x_x__x = __xxxx__xx_________x__._xxx_xx_xxxx_x__x_x_xx;
            var _xxxxx__xxxx_x_xx_x_ = __xxxx__xx_________x__.__xx__x__x_x__x__xxx_xxx;
            var _xxx_x___xx_x_____x_ = _xxxxx_xx_x_x__x;
            
            // Each pass cleans the remaining text and moves the item's position forward by the
            // characters consumed so far. It then asks _x_xx_x__x___x_x_x____ how many characters
            // fit.
            do {
				__xxxx__xx_________x__._xxx_xx_xxxx_x__x_x_xx = MarkdownRegexHelper._xxxxx_x_____x_x__xxx__(_xxx_x___xx_x_____x_);
					__xxxx__xx_________x__.__xx__x__x_x__x__xxx_xxx = ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(_xxxxx__xxxx_x_xx_x_, _xxx_x_xxxxxx_x_x_xxxxx_);
					int _xxxxx_x__x_xxxxxxxxxx_x = _x_xx_x__x___x_x_x____(__xxxx__xx_________x__, __xxxxx__x___x_x___xx_);
					
					// If nothing fits at the very start, single-piece mode returns one empty
					// piece. Otherwise one character (widened past any emoji it would cut) is
					// taken, so the loop always makes progress.
					if (_xxxxx_x__x_xxxxxxxxxx_x == 0 && _xxx_x_xxxxxx_x_x_xxxxx_ == 0) {
						if (_x_xxx__x_xxxxxx_x__xx__) {
							____xx__xx_x_xx_xx__x_xx.Add("");
							_xxxx_x___x_xx__xxxxxx_ = false;
							return ____xx__xx_x_xx_xx__x_xx;
						}
                        _xxxxx_x__x_xxxxxxxxxx_x = ___x____xxxxxxxx_xxx_xx(__xxxx__xx_________x__._xxx_xx_xxxx_x__x_x_xx, 1);
					}
					
					// Everything remaining fits. The rest of the original text beyond the consumed
					// count is appended to this final piece, which is added before the loop stops.
					if (_xxxxx_x__x_xxxxxxxxxx_x == __xxxx__xx_________x__._xxx_xx_xxxx_x__x_x_xx.Length) {
						_xxx_x_xxxxxx_x_x_xxxxx_ += _xxx_x___xx_x_____x_.Length;
						if (_xxx_x_xxxxxx_x_x_xxxxx_ < _xxxxx_xx_x_x__x.Length) { _xxx_x___xx_x_____x_ += _xxxxx_xx_x_x__x.Substring(_xxx_x_xxxxxx_x_x_xxxxx_); }
						____xx__xx_x_xx_xx__x_xx.Add(_xxx_x___xx_x_____x_);
						break;
					}
					
					string ___xx___xx_x_xxxx___;
					
					// Nothing fits after some text is already consumed, so the loop stops without
					// adding anything further.
					if (_xxxxx_x__x_xxxxxxxxxx_x == 0) {
						___xx___xx_x_xxxx___ = "";
						break;
					}
					
					// When only one character fits and the first two characters pass the
					// TextCharacterClasses check, or the text is shorter than two characters, the
					// piece is just the first character of the remaining text.
					if (_xxxxx_x__x_xxxxxxxxxx_x == 1 && (__xxxx__xx_________x__._xxx_xx_xxxx_x__x_x_xx.Length < 2 || TextCharacterClasses.__xx___x_x_x_x____x_xxxx(__xxxx__xx_________x__._xxx_xx_xxxx_x__x_x_xx[0], __xxxx__xx_________x__._xxx_xx_xxxx_x__x_x_xx[1]))) {
							if (_xxx_x___xx_x_____x_ == "") { ___xx___xx_x_xxxx___ = ""; }
							else { ___xx___xx_x_xxxx___ = _xxx_x___xx_x_____x_.Substring(0, 1); }
					}
					else {
					___xx___xx_x_xxxx___ = TextCharacterClasses._x_xxxxxxx_xxx_____x_x(_xxx_x___xx_x_____x_, _xxxxx_x__x_xxxxxxxxxx_x, true, ref _xxxx_x___x_xx__xxxxxx_);
					}
					// The consumed count grows by the actual piece length, which the helper may
					// have shortened. The next pass then restarts from that point in the original
					// text.
					_xxx_x_xxxxxx_x_x_xxxxx_ += ___xx___xx_x_xxxx___.Length;
					____xx__xx_x_xx_xx__x_xx.Add(___xx___xx_x_xxxx___);
					_xxx_x___xx_x_____x_ = MarkdownRegexHelper._xxxxx_x_____x_x__xxx__(_xxxxx_xx_x_x__x.Substring(_xxx_x_xxxxxx_x_x_xxxxx_));
				}
				while (_xxx_x___xx_x_____x_.Length > 0 && !_x_xxx__x_xxxxxx_x__xx__);
            
            return ____xx__xx_x_xx_xx__x_xx;
        }

        /// <summary>
        /// When the flag is on and a layout exists, the layout's own method is called first. Then
        /// comes a full rebuild, then the three-argument overload of __xx_xxx__xxxx_x_xx_x_ for row
        /// 0 with the MarkdownLayoutMetrics value.
        /// </summary>
        public void ______xxxxx___x_xxx__() {
            if (_x_x__xxxx__xxxxxx__x_x_ && __xx__x_xxxxx__x__xx__ != null) {
                __xx__x_xxxxx__x__xx__._xx_____x_xxxx_____x_xx();
            }
            _xx_x_x___x______xxx_();
            __xx_xxx__xxxx_x_xx_x_(0, true, (float)MarkdownLayoutMetrics.______xxxx_xxx__x___xxxx);
        }

        /// <summary>
        /// Handles a full model reset. Both stored positions are set back to None. The selection's
        /// start, end and caret are each snapped again through the organizer, using the current
        /// value of the bool property. Only after that do the helper and the organizer refresh run.
        /// </summary>
        void __xx__xxx__xxx____xx_x_(object __xxxxx_____xxx__x_xxx, System.EventArgs _______xx__x_x_x__xx_xx) {
            if (_x_____xxxx_xxx_xxx____) {
                __xxxxx_____x__x_x___x();
            }
            ____x____xx____xx_x__x_ = ____xxx_xx__x_x__xxx____.None;
            _xxx_x_xxxxxx_x_x_xxxxx_ = ____xxx_xx__x_x__xxx____.None;
            ___xx_xxx_xx_x_xx_x_x__x.Start = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(___xx_xxx_xx_x_xx_x_x__x.Start, PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, false);
            ___xx_xxx_xx_x_xx_x_x__x.End = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(___xx_xxx_xx_x_xx_x_x__x.End, PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, false);
            ___xx_xxx_xx_x_xx_x_x__x.Caret = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(___xx_xxx_xx_x_xx_x_x__x.Caret, PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, false);
            _xxx__x___xx_x_xx____xx.___x_____xxxx___x__xx_xx();
            __xx_xx___xx_x__xx__x_x_.__x_x__x_x_xx_______x_xx();
        }

        /// <summary>
        /// A single handler for the custom line event, LinesRemoved and LinesInserted. When the
        /// flag is set, one Kind acts on the index alone. The other two Kinds shift data from the
        /// index by the count, positive for one and negative for the other; for example, a count of
        /// 3 becomes +3 or -3.
        /// </summary>
        void _xx_xx_______x__xx__x__x(object __x_x_x___xxxx_____x___x, LineEventArgs __xx_x___xx_x_xx_x_xxxx) {
            if (_x_____xxxx_xxx_xxx____) {
                if (__xx_x___xx_x_xx_x_xxxx.Kind == LineChangeKind._xxx_x___x__xx_____xx_x) {
                    _xxx__x____x__xxx_x__x(__xx_x___xx_x_xx_x_xxxx.Index);
                } else if (__xx_x___xx_x_xx_x_xxxx.Kind == LineChangeKind._xxxxxx_x_____xxx___xx__) {
                    _xx__xxxxxx_xx__x____x(__xx_x___xx_x_xx_x_xxxx.Index, __xx_x___xx_x_xx_x_xxxx.Count);
                } else if (__xx_x___xx_x_xx_x_xxxx.Kind == LineChangeKind.__x_____x____xxx___xxx__) {
                    _xx__xxxxxx_xx__x____x(__xx_x___xx_x_xx_x_xxxx.Index, -__xx_x___xx_x_xx_x_xxxx.Count);
                }
            }
            // The change flag is raised for every line event, whether or not any line data was
            // shifted.
            _x______xx__x__x__x___xx = true;
            // When the event's line matches the static position's line and differs from the line
            // tracked here, the method for the previously tracked line is called with false,
            // unless nothing was tracked yet (-1). The event's line then becomes the tracked one.
            if (__xx_x___xx_x_xx_x_xxxx.Index == __x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line && __x_x_x__x___x_x____xx__ != __xx_x___xx_x_xx_x_xxxx.Index) {
                if (__x_x_x__x___x_x____xx__ != -1) {
                    _xxx___x__x___xx_x_x_xxx(false, __xx_x___xx_x_xx_x_xxxx.Source);
                }
                __x_x_x__x___x_x____xx__ = __xx_x___xx_x_xx_x_xxxx.Index;
            }
            // If the change hits the line of the stored position, that position is handed on for
            // handling.
            if (__xx_x___xx_x_xx_x_xxxx.Index == ____x____xx____xx_x__x_.Line) {
                ____xxx____xx_xxx_____x_(____x____xx____xx_x__x_);
            }
        }

        /// <summary>
        /// Overwrites the four values that started from MarkdownLayoutMetrics; no range check is
        /// done here.
        /// </summary>
        public void __xxxx___xxxx_xxxx_x_(int __xx________x____x__xx_, int ____xx_xx_xx__xxxx_xxxxx, int _____xx_x_x_x____x____x_, int ____xx_x______xxx_____xx) {
            ____xx__x_____xxxxxxxxx = __xx________x____x__xx_;
            _x___xxxx__x__xxxx_x_xxx = ____xx_xx_xx__xxxx_xxxxx;
            ___xx_x_____xxxx___xx = _____xx_x_x_x____x____x_;
            _x__x_xxx____xx___x_x_x = ____xx_x______xxx_____xx;
        }

        /// <summary>
        /// Passes new delegates that wrap four of this instance's handlers to the view and to two
        /// other objects. Delegate equality depends on the target and the method, not on the
        /// delegate instance.
        /// </summary>
        public void __xx__x__x_xxxx_____xx_() {
            __x_xxx_x_x____xx___x__._____xxx__xxxxxxxxxx_x_x(new System.EventHandler(__x_x__xx_x_xx__x__xx__x));
            __x_xxx_x_x____xx___x__._____xxx__xxxxxxxxxx_x_x(new System.EventHandler(__x_____xx_xxxx______x_x));
            __xx__xx_xx__x_x_xx_xxxx._x__x_x_x_x___x_x___xxx_(new System.Action(_____x_xx_x_x__xxxx_xxx_));
            _x____x_x___xxx___x__xxx._xx_____x______x__xx__(new System.Action(__xx___x__x__x___x___x__));
        }

        /// <summary>
        /// Calls the three-argument overload with false and 0 for every row from the first index
        /// through the last, inclusive. If the first index is greater than the last, nothing is
        /// called.
        /// </summary>
        internal void __xx_xxx__xxxx_x_xx_x_(int _xxxxx_x__x_xxxxxxxxxx_x, int _x_xxx___xxx__x_xxx_x_x_) {
            for (int row = _xxxxx_x__x_xxxxxxxxxx_x; row <= _x_xxx___xxx__x_xxx_x_x_; row++) {
                __xx_xxx__xxxx_x_xx_x_(row, false, 0);
            }
        }
    }
}
