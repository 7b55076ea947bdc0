/*
 * Reports formatting and link state for the current selection of a VBox-based editor that
 * implements IIxlerioNotesEditor, and handles activating and editing links at a text position. A
 * clamped zoom value is stored both on the object in _x_x_x__x_xxxxx______x_ and in a static
 * default, and each assignment re-derives two layout numbers on _x____xx_xxx__x_x_____. The
 * boolean selection properties read the selection's start and end positions from
 * _x____xx_xxx__x_x_____ and test paragraphs or ranges through __xx_xx_xx_xxxx_x_xxx.
 * _xxx_x__xxx_x___x__x__ classifies a position with _x_xxxxxxx_x_x___x_xxxx_ and dispatches to
 * link, object, list or fallback handling. _x__xx___x_xx____x__x__x opens a window whose
 * __x_x____x_xxxx__xxxx_xx handler writes the chosen reference back at the original position.
 */
using System;
using System.Linq;

using SkiaSharp;

using Xwt;
using Xwt.Drawing;

using WelreLio.__xx__x___x_xxxx____x_x;

using Ixlerio;
using Ixlerio._x_xxx__xxx___x_x;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;

using WelreLio.____x___xxxxx_x_xx_xxxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
    public partial class ___x_x__xx_x___x_x__xxx_: VBox, IIxlerioNotesEditor {
        /// <summary>
        /// Zoom value used for layout. The getter prefers the value stored on
        /// _x_x_x__x_xxxxx______x_, but falls back to the static default in ____xx____xx_x__xxx_x
        /// when that object is null or its stored value is exactly 0, so 0 behaves as "not set"
        /// rather than as a real zoom.
        /// </summary>
        public double _xxx___xx_x_x_x_xx_x__ {
            get {
                if (_x_x_x__x_xxxxx______x_ != null) {
                    if (_x_x_x__x_xxxxx______x_.__x_xxx___x_xx__xx___xx != 0d)
                        return _x_x_x__x_xxxxx______x_.__x_xxx___x_xx__xx___xx;
                    return __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx__x__xx__x___x_x__x;
                }
                else
                    return __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx__x__xx__x___x_x__x;
            }
            // Clamps to the range 0.5 to 1.5 (2.0 is stored as 1.5, 0.2 as 0.5) and writes the
            // result to both the object and the static default, so the getter's fallback also
            // reflects the last value set. With no object nothing is stored, but the refresh below
            // still runs using whatever the getter returns.
            set {
                if (_x_x_x__x_xxxxx______x_ != null) {
                    double zoom = value;
                    if (zoom < 0.5)
                        zoom = 0.5;
                    if (zoom > 1.5)
                        zoom = 1.5;
                    _x_x_x__x_xxxxx______x_.__x_xxx___x_xx__xx___xx = zoom;
                    __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx__x__xx__x___x_x__x = zoom;
                }
                // Must follow the stores, because _x_x____x_x__x__x_x_xx reads the zoom back
                // through the getter rather than taking it as an argument.
                _x_x____x_x__x__x_x_xx();
            }
        }

        /// <summary>
        /// True when any paragraph from the selection start's paragraph through the end's
        /// paragraph, inclusive, passes _______xxxxxx__xxxxxxxx_; the loop stops at the first hit.
        /// If the end paragraph index is below the start's, the loop never runs and the result is
        /// false.
        /// </summary>
        public bool ___xxx__xx_xx___xx_xxx_
        {
            get
            {
                for (int paragraph = _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_;
                    paragraph <= _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_; paragraph++)
                {
                    if (__xx_xx_xx_xxxx_x_xxx._______xxxxxx__xxxxxxxx_(paragraph))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Only the selection start position is examined, so a selection with mixed content reports
        /// whatever applies at its start.
        /// </summary>
        public bool _xx_xx_x_xxx_xx__x__xx__
        {
            get
            {
                return
                    __xx_xx_xx_xxxx_x_xxx._x_x__xx__x__x__xxxxx__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__) == _xxxx___xx___x_____x_x_x;
            }
        }

        /// <summary>
        /// Same lookup at the selection start as the property above, compared against
        /// __x_x_xx____xxx_x__ instead of _xxxx___xx___x_____x_x_x; when those two fields hold
        /// different values, at most one of the two properties is true.
        /// </summary>
        public bool ___xx___x__x__x__x_x_x_
        {
            get
            {
                return
                    __xx_xx_xx_xxxx_x_xxx._x_x__xx__x__x__xxxxx__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__) == __x_x_xx____xxx_x__;
            }
        }

        /// <summary>
        /// Tests the whole range from selection start to selection end in a single call, with both
        /// trailing flags false.
        /// </summary>
        public bool __x_xxxxx_________xxx__
        {
            get { return __xx_xx_xx_xxxx_x_xxx._x_x_xxx_____x__x_x_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, false, false); }
        }

        /// <summary>
        /// Only the first selected paragraph that passes ________x__xx___xxxxx___ decides the
        /// result; later paragraphs are never examined. For that paragraph the answer is false when
        /// the range test _x___xxx____xx_xx___x__x succeeds, and otherwise true unless both flags,
        /// ______x__xx_xx__x____xx on the selection and ___x_x_xx__x__xx___xx_x on
        /// _x____xx_xxx__x_x_____, are set. With no passing paragraph the result is false.
        /// </summary>
        public bool _____xxx_x__xxx____x__x_
        {
            get
            {
                for (int paragraph = _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_;
                    paragraph <= _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_; paragraph++)
                {
                    if (__xx_xx_xx_xxxx_x_xxx.________x__xx___xxxxx___(paragraph)) {
                        if (__xx_xx_xx_xxxx_x_xxx._x___xxx____xx_xx___x__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_)) return false;
                        return
                            !_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx ||
                            !_x____xx_xxx__x_x_____.___x_x_xx__x__xx___xx_x;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Looks at the characters on both sides of each selection edge. The start paragraph's text
        /// and the end paragraph's text are each parsed by ___x_xx__xx__x__x_xxx_xx; the start edge
        /// is then tested at its offset and the one before it, the end edge at its offset and the
        /// one after. Example: start offset 5 checks 5 and 4, end offset 9 checks 9 and 10.
        /// </summary>
        public bool _x_xx___xx_xxxxx__xxx
        {
            get
            {
                string script1;
                string script2;
                script1 =
                    __xx_xx_xx_xxxx_x_xxx.__x___x_x___xx_x_x_x_xxx(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_);
                script2 =
                    __xx_xx_xx_xxxx_x_xxx.__x___x_x___xx_x_x_x_xxx(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_);
                Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___._xx_x__xxx__x__x__xx__x_ order1 =
                    Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___.___x_xx__xx__x__x_xxx_xx(script1);
                Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___._xx_x__xxx__x__x__xx__x_ order2 =
                    Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___.___x_xx__xx__x__x_xxx_xx(script2);
                // An edge counts only when both of its checks hold, and && skips the second check
                // when the first fails; either edge qualifying is enough for true.
                bool rv1 =
                    order1._x__x_xx___xx__x_xx___x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____) &&
                    order1._x__x_xx___xx__x_xx___x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____ - 1);
                bool rv2 =
                    order2._x__x_xx___xx__x_xx___x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_.__xxxx__xx___x___xx____) &&
                    order2._x__x_xx___xx__x_xx___x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_.__xxxx__xx___x___xx____ + 1);
                return rv1 || rv2;
            }
        }

        /// <summary>
        /// True if the link lookup succeeds at the selection start or end, or at any position where
        /// the regex matches inside the selected text. Match positions are built in the start
        /// paragraph by adding each match's Index to the start offset: a start offset of 3 and a
        /// match at index 7 give offset 10. Only the boolean results are used; the value written to
        /// linkCheck is never read.
        /// </summary>
        public bool ___x___xx___xx__x____x_
        {
            get
            {
                Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_xxxxxxxxx__x_xx_ linkCheck;
                if (__xx_xx_xx_xxxx_x_xxx._xxx__xx___x__x__xxx_x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, out linkCheck) ||
                    __xx_xx_xx_xxxx_x_xxx._xxx__xx___x__x__xxx_x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, out linkCheck))
                    return true;
                string gs = __xx_xx_xx_xxxx_x_xxx.__x_x_x__xxxx_x___xx_x_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, false);
                foreach (System.Text.RegularExpressions.Match m in
                    Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___._x_x_x_x_x_xx_x__x_x_xx.Matches(gs))
                    if (__xx_xx_xx_xxxx_x_xxx._xxx__xx___x__x__xxx_x(
                        new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(
                            _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____ + m.Index), out linkCheck)) return true;
                return false;
            }
        }

        /// <summary>
        /// Applies the current zoom to _x____xx_xxx__x_x_____. The first value is (zoom − 0.25) ×
        /// 200 truncated to int, so 0.5 gives 50, 1.0 gives 150 and 1.5 gives 250; the value from
        /// _____x____xxxxx_xx_x____ is then passed as all four arguments of
        /// _xxxx_x_____xx_xxx____xx.
        /// </summary>
        void _x_x____x_x__x__x_x_xx()
        {
            _x____xx_xxx__x_x_____.____xxxx_xxxxxx____x__x = (int)((_xxx___xx_x_x_x_xx_x__ - 0.25) * 200);
            int v = _____x____xxxxx_xx_x____;
            _x____xx_xxx__x_x_____._xxxx_x_____xx_xxx____xx(v, v, v, v);
        }

        /// <summary>
        /// Zoom × 40, truncated: 0.5 gives 20, 1.0 gives 40 and 1.5 gives 60. Because the getter
        /// falls back to the static default, this has a value even when no object is set.
        /// </summary>
        int _____x____xxxxx_xx_x____ => (int)(_xxx___xx_x_x_x_xx_x__ * 40);

        /// <summary>
        /// Publicly readable, but only code in this assembly can assign it.
        /// </summary>
        public Ixlerio._x_xxx__xxx___x_x.__x_x_____xxx_xxxxxxxxx __xxxxxx__xxxxx__xx_x__
        {
            get;
            internal set;
        }

        /// <summary>
        /// Maps a position to one of four __xx_____xxxx_x_x_xx__xx values. Being on the list marker
        /// beats everything, and a list paragraph with neither link nor object also gives the list
        /// value; otherwise link beats object, and the last value is the fallback. Example: in a
        /// list paragraph whose marker ends at offset 2, a position at offset 1 yields the list
        /// value even if a link is there, while offset 6 with a link yields the link value.
        /// </summary>
        internal ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx _x_xxxxxxx_x_x___x_xxxx_(Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ position) {
            bool hasLink;
            bool inList;
            bool hasObject;
            bool onListMarker;
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ linkEnd;
            hasLink = _____x__x__x____x_x___(position, out linkEnd);
            inList = ___xx__xx_xxxxxx____x__x(position);
            hasObject = _x____xx_xxx__x_x_____.__x_x_____xxxxxxx_x__x(position) != null;
            onListMarker = false;
            int markerEnd;
            Ixlerio.__x_xxxx_xx__x listKind = default(Ixlerio.__x_xxxx_xx__x);
            string listPrefix = null;
            // The marker end comes from parsing the paragraph's text, and the comparison is
            // inclusive, so an offset equal to markerEnd still counts as on the marker.
            if (inList) {
                markerEnd = Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___._xx_xx_x_x_x_xx_xx___x(__xx_xx_xx_xxxx_x_xxx.__x___x_x___xx_x_x_x_xxx(position._xxx_x__x_xx_xx_x_x_x_), ref listKind, ref listPrefix);
                onListMarker = position.__xxxx__xx___x___xx____ <= markerEnd;
            }
            if (onListMarker || inList && !hasLink && !hasObject)
                return ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx.____x___x__xx_xx_xx_x_;
            if (hasLink)
                return ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx._xxxxxxxxxx_xxxx__xxx_x;
            if (hasObject)
                return ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx._x_xx_xxx_x_x_x_xxxx____;
            return ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx._x_xxx__x_x__xxxx_x_xxx_;
        }

        /// <summary>
        /// True when the link lookup at position yields a non-null URL; linkEnd is passed straight
        /// through from that lookup, while the name and flag it also returns are dropped.
        /// </summary>
        internal bool _____x__x__x____x_x___(Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ position, out Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ linkEnd) {
            string linkName;
            string linkUrl;
            bool linkFlag;
            _x____xx_xxx__x_x_____.__x_x___x_xxx_____xx_xx_(position, out linkName, out linkUrl, out linkEnd, out linkFlag);
            return linkUrl != null;
        }

        /// <summary>
        /// Uses the same lookup but is true only when the URL begins with the prefix in
        /// ___x___x____xxx____xx_xx, compared ordinally and case-insensitively. A missing URL
        /// returns false before StartsWith could be called on null.
        /// </summary>
        internal bool __x______x__x_xxx_xxx(Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ position) {
            string linkName;
            string linkUrl;
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ linkEnd;
            bool linkFlag;
            _x____xx_xxx__x_x_____.__x_x___x_xxx_____xx_xx_(position, out linkName, out linkUrl, out linkEnd, out linkFlag);
            if (linkUrl == null)
                return false;
            return linkUrl.StartsWith(WelreLio.____x___xxxxx_x_xx_xxxx.___x___x____xxx____xx_xx._x_xx__xx__x_xx_x__x_xxx, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a zero-length range whose three positions all equal position, reads the paragraph
        /// and character options for it, and returns the paragraph option ___xxx_x______x___x__x_.
        /// The classifier uses this as its inList test.
        /// </summary>
        internal bool ___xx__xx_xxxxxx____x__x(Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ position) {
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___x_x____x_xxxxx_x
                range = new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___x_x____x_xxxxx_x(
                    new Ixlerio.__x_xxxxx___xxxxxxxx_x__._xx_xxxx__xx___x____xx_ {
                        _x___x____x__x__x_xx__x = position,
                        ___xxxxxx___x_xxx_xxxx = position,
                        ______x_x__xx_x_xxxx__xx = position
                    });
			Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_x_x_xx_x_x__xx___xx paragraphOptions;
			Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xxxxxxxx_xx_xxx_x_x_x_ characterOptions;
            _x____xx_xxx__x_x_____._xx_x_x_xxx__xxxxxxxxx_x._xxx____x__x_x_xx_x_xxx(
                range,
                out paragraphOptions, out characterOptions);
            return paragraphOptions.___xxx_x______x___x__x_;
        }


		/// <summary>
		/// Runs the link-edit flow at the position stored in __x_xx___xx_x_x__x___x.
		/// </summary>
		internal void ___xx__x__xxxxxx_xxxx_x_() {
            _x__xx___x_xx____x__x__x(__x_xx___xx_x_x__x___x);
        }

        /// <summary>
        /// Performs the action that matches what _x_xxxxxxx_x_x___x_xxxx_ finds at position.
        /// </summary>
        internal void _xxx_x__xxx_x___x__x__(Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ position) {
            ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx rv = _x_xxxxxxx_x_x___x_xxxx_(position);
			switch (rv) {
                // Link case: the URL is fetched again and wrapped in a ______xxx__x_xx_xxx__xx
                // together with two zero floats, a static position value and false; this editor
                // and the request are then handed to ___x_xx_xx___x_xx____x_.
                case ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx._xxxxxxxxxx_xxxx__xxx_x: {
                        string linkUrl;
                        Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ linkEnd;
                        Ixlerio._x_xxx__xxx___x_x.______xxx__x_xx_xxx__xx
                            linkRequest;
                        string linkName;
						bool linkFlag;
                        _x____xx_xxx__x_x_____.__x_x___x_xxx_____xx_xx_(position, out linkName, out linkUrl, out linkEnd, out linkFlag);
						linkRequest = new Ixlerio._x_xxx__xxx___x_x.______xxx__x_xx_xxx__xx(linkUrl, 0f, 0f, Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx, false);
                        ___x_xx_xx___x_xx____x_(this, linkRequest);
                        break;
                    }
                // Object case: the lookup result on the next line is not kept.
                // _x_x_xxxx_x_xx_xxx__x___ receives a callback that, once given a Guid, calls
                // _xx_______xx___xxxxxx_x_ on _x_x_x__x_xxxxx______x_ with that Guid, true and a
                // typed null.
                case ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx._x_xx_xxx_x_x_x_xxxx____: {
                        _x____xx_xxx__x_x_____.__x_x_____xxxxxxx_x__x(position);
                        _x_x_xxxx_x_xx_xxx__x___(new Action<Guid>(thoughtId => {
                            _x_x_x__x_xxxxx______x_._xx_______xx___xxxxxx_x_(thoughtId, true, (WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____)null);
                        }));
                        break;
                    }
                // List case: the paragraph options are reread at a zero-length range, and
                // _xxx_xxx___x_x_xx___xxx is called with NumberedList when _x_xxxxxx_xx_x_xxxxxx_x
                // equals __xxx_x__x_x_xx_xx, otherwise with BulletList.
                case ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx.____x___x__xx_xx_xx_x_: {
                        Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___x_x____x_xxxxx_x
                            range;
						Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_x_x_xx_x_x__xx___xx
							paragraphOptions;
						Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xxxxxxxx_xx_xxx_x_x_x_
							characterOptions;
						range = new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___x_x____x_xxxxx_x(
                            new Ixlerio.__x_xxxxx___xxxxxxxx_x__._xx_xxxx__xx___x____xx_ {
                                _x___x____x__x__x_xx__x = position,
                                ___xxxxxx___x_xxx_xxxx = position,
								______x_x__xx_x_xxxx__xx = position
                                });
                        _x____xx_xxx__x_x_____._xx_x_x_xxx__xxxxxxxxx_x._xxx____x__x_x_xx_x_xxx(range, out paragraphOptions, out characterOptions);
                        if (paragraphOptions._x_xxxxxx_xx_x_xxxxxx_x == Ixlerio.__x_xxxxx___xxxxxxxx_x__.___xx___x_x__x_x_x___x__.__xxx_x__x_x_xx_xx) {
							_x____xx_xxx__x_x_____._xxx_xxx___x_x_xx___xxx(Ixlerio.__x_xxxx_xx__x.NumberedList);
						} else {
							_x____xx_xxx__x_x_____._xxx_xxx___x_x_xx___xxx(Ixlerio.__x_xxxx_xx__x.BulletList);
						}
                        break;
                    }
                // Fallback, also reached by any value not listed above. It builds a query from the
                // text GetText produces for ___xx_x___xxxxx___x_x_("", ""), the object's
                // ___xx___xxx___x__x_x_x_, kind Link and mode Create, and passes that query to
                // _xx_xx_xx_____xxxxx_x___.
                case ___x_x__xx_x___x_x__xxx_.__xx_____xxxx_x_x_xx__xx._x_xxx__x_x__xxxx_x_xxx_:
                default: {
						WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx
							linkQuery;
						linkQuery = WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx._xx__xx_xxx__x__x_____x(
							WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("", ""), 0, false),
							_x_x_x__x_xxxxx______x_.___xx___xxx___x__x_x_x_,
							WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.Link,
							WelreLio.____x___xxxxx_x_xx_xxxx._xxxx__xxx__x__xxxx_xxxx.Create);
						__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(linkQuery);
						break;
                    }
            }
        }

        /// <summary>
        /// Opens a ___x_xx__x_x_xxx___x_ for the link at position; its __x_x____x_xxxx__xxxx_xx
        /// handler rewrites that link through __xx__x_x_x_xx_x__xxx___, keeping the original
        /// linkName. Returns at once when there is no URL.
        /// </summary>
        internal void _x__xx___x_xx____x__x__x(Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ position) {
            string linkName;
            string linkUrl;
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ linkStart;
            string thoughtName;
            bool linkFlag;
            _x____xx_xxx__x_x_____.__x_x___x_xxx_____xx_xx_(position, out linkName, out linkUrl, out linkStart, out linkFlag);
            if (linkUrl == null) {
                return;
            }
            thoughtName = "";
            Guid brainId = default(Guid);
            Guid thoughtId = default(Guid);
            // For prefixed URLs, brainId and thoughtId are parsed out of the URL. The thought's
            // name is looked up only when brainId is empty or equals the current object's
            // __xxx____x_xx___x_xx_xx_, so a URL carrying any other brainId shows the raw URL.
            if (linkUrl.StartsWith(WelreLio.____x___xxxxx_x_xx_xxxx.___x___x____xxx____xx_xx._x_xx__xx__x_xx_x__x_xxx, StringComparison.OrdinalIgnoreCase)) {
                WelreLio.____x___xxxxx_x_xx_xxxx.___x___x____xxx____xx_xx._____x___xx__x_xxx_x____(linkUrl, ref brainId, ref thoughtId);
                if (brainId == Guid.Empty ||
                    brainId == _x_x_x__x_xxxxx______x_.__xxx____x_xx___x_xx_xx_) {
                    WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_
                        thoughtResult = _x_x_x__x_xxxxx______x_._xxxxx_x_x_x______xx__(thoughtId);
                    // The name is taken only when the result, cast to the generic result type,
                    // reports true from _x__xxxx___x_xxx__xxx__(); otherwise thoughtName stays ""
                    // and the URL is shown instead.
                    if (((WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_>)thoughtResult)._x__xxxx___x_xxx__xxx__()) {
                        thoughtName = thoughtResult.Thought._x_x___xx__x_xxxxx_x_x_;
                    }
                }
            }

            ___x_xx__x_x_xxx___x_ linkWindow = new ___x_xx__x_x_xxx___x_(_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx, true, true, true);
            // The window is positioned below (above is false) the text bounds at the position
            // returned by the link lookup.
            linkWindow._x_x____x_xxx__xxx_x____(__x_x_xx_xx_x___xx__x__x(linkStart, false));
            if (thoughtName != "") {
                linkWindow.___x_xx_xx__x_____xx_xx_.__xx______x____xx_xx_x__ = thoughtName;
            } else {
                linkWindow.___x_xx_xx__x_____xx_xx_.__xx______x____xx_xx_x__ = linkUrl;
            }
            linkWindow.___x_xx_xx__x_____xx_xx_._x___x__xx______x__x__x_();
            // Branch order: exactly one selected item links to that thought's reference, while two
            // or more fall through. Next, a non-null _x__xxxxx______xxxxxx_x creates a child under
            // the object's _____x_x__x__x_x_xx___x_ and links to the first created thought.
            // Otherwise a non-empty _x_xx_xxxxx____x_x_x___x is used as the reference directly;
            // failing that, an empty __xxx__x_________xxxxx sets a null reference. If the creation
            // yields no thoughts, the link is left unchanged.
            linkWindow.__x_x____x_xxxx__xxxx_xx += (sender, args) => {
                string reference;
                if (linkWindow._x_____x_xxxx_x_x_x_xx_.Count == 1) {
                    WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ selectedThought = _x_x_x__x_xxxxx______x_._xxxxx_x_x_x______xx__(linkWindow._x_____x_xxxx_x_x_x_xx_[0]._x___x__xx_______xx__xx).Thought;
                    reference = _xxxxx__xx_xxx_x_xxx_xx(selectedThought);
                    _x____xx_xxx__x_x_____.__xx__x_x_x_xx_x__xxx___(position, linkName, reference);
                    return;
                }
                if (linkWindow._x__xxxxx______xxxxxx_x != null) {
                    // The cast requires _____x_x__x__x_x_xx___x_ to hold a
                    // ____xx_x___xx_x__xxxxx_x; any other type raises InvalidCastException inside
                    // the handler.
                    WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.____x_x_xxxxx____xx_x_ createResult = _x_x_x__x_xxxxx______x_._xx__x___x_x______xx_(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)_x_x_x__x_xxxxx______x_._____x_x__x__x_x_xx___x_).Id, WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_._xxx____x__x___xx___xxxx._xxxx_x___xxxxx__xx(), linkWindow._x__xxxxx______xxxxxx_x, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.Child, default(Guid?), __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x, false, __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx_xx__x__x____xx_xx);
                    if (createResult.Thoughts.Count > 0) {
                        reference = _xxxxx__xx_xxx_x_xxx_xx(createResult.Thoughts[0]);
                        _x____xx_xxx__x_x_____.__xx__x_x_x_xx_x__xxx___(position, linkName, reference);
                        return;
                    }
                } else if (!string.IsNullOrEmpty(linkWindow._x_xx_xxxxx____x_x_x___x)) {
                    _x____xx_xxx__x_x_____.__xx__x_x_x_xx_x__xxx___(position, linkName, linkWindow._x_xx_xxxxx____x_x_x___x);
                    return;
                } else if (string.IsNullOrEmpty(linkWindow.__xxx__x_________xxxxx)) {
                    _x____xx_xxx__x_x_____.__xx__x_x_x_xx_x__xxx___(position, linkName, (string)null);
                }
            };
            linkWindow.Show();
        }

        /// <summary>
        /// Converts a text position into screen coordinates by offsetting the text bounds from
        /// _x____xx_xxx__x_x_____ by the screen bounds of ___xxxxxxxx___x_x__xx__. It uses the top
        /// edge when above is true and the bottom edge otherwise, then subtracts
        /// ______xx_xxxx_x_xxx__x_x. Example: text Left 10 and Bottom 30 with screen Left 100 and
        /// Top 200 give (110, 230 minus that constant).
        /// </summary>
        Xwt.Point __x_x_xx_xx_x___xx__x__x(Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ position, bool above) {
            SKRect textBounds = _x____xx_xxx__x_x_____.____x_xxx_____xxx_x_x__x(position);
            Xwt.Rectangle screenBounds = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__xx___x_x_x_x_xxxx_(___xxxxxxxx___x_x__xx__);
            return new Xwt.Point(
                textBounds.Left + screenBounds.Left,
                (above ? textBounds.Top : textBounds.Bottom) + screenBounds.Top - __xxx_xx_xx___xxx_x___.______xx_xxxx_x_xxx__x_x);
        }
    }
}
