/*
 * A VBox-based notes editor that reports on the current selection and acts on a chosen text
 * position. Several read-only properties walk the lines from the selection's start line to its end
 * line, or probe its two endpoints. A position is sorted into one of four kinds, and the
 * dispatcher acts on that kind: it passes a hyperlink on, handles an attached card, switches a
 * line's paragraph type, or builds contents and hands them off. The link flow opens a popover
 * under the link, prefilled with a resolved name or the raw hyperlink, and its event handler
 * writes the chosen value back at the link position.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System.Linq;
using System;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xx_xx_x__xx______x____x;
using SkiaSharp;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Ixlerio._x___x_x____x___x____x__;
using System.Runtime.CompilerServices;
using WelreLio;
using Xwt;
using System.Text.RegularExpressions;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _xxxx_xx____x_xx__xx : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// True as soon as any line index in the inclusive range from the selection's start line to
        /// its end line passes the per-line check. The loop stops at the first hit, and a
        /// single-line selection tests just that line.
        /// </summary>
        public bool __x__xxxx__x_xxxxxxxx___
        {
            get 
            {
	            for(var i = _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx; i <= _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx; i++) {
					if (_xxxxxx_x____x_x__xx.__xx_x__x___x_x___xx_x(i)) {
						return true;
					}
				}
				
				return false;
            }
        }

        /// <summary>
        /// Only the value read at the selection start is compared with the stored field, so a range
        /// whose lines differ reports by its first position.
        /// </summary>
        public bool _____x__x_x_x__x_xxxxxx => _xxxxxx_x____x_x__xx.__xxx__xxxxx_x__x_xxxxx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x) == _xx__x______xx_xx_xx___;

        /// <summary>
        /// Same start-only read as the previous property, compared against a different field.
        /// </summary>
        public bool __xxx_x_x_xx_xxxx_xx__x_ => _xxxxxx_x____x_x__xx.__xxx__xxxxx_x__x_xxxxx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x) == __x_xx__xxxxxx___x_xx___;

        /// <summary>
        /// Both selection endpoints are passed with two false flags, so the answer covers the whole
        /// range rather than one point.
        /// </summary>
        public bool __x__xx_x___xx__xxxxxx_x => _xxxxxx_x____x_x__xx._xxx_xxx_x__xxxxxx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, false, false);

        /// <summary>
        /// Only the first line in the range that passes the per-line check decides the result, and
        /// later lines are never examined. If no line passes, the result is false.
        /// </summary>
        public bool _xx__xxxx___xxxxxxx_x_x_
        {
            get
            {
	            for(var i = _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx; i <= _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx; i++) {
					if (_xxxxxx_x____x_x__xx._x__xxx___x___xx____x_x_(i)) {
						// A positive check on the two endpoints overrides the flags below and
						// yields false.
						if (_xxxxxx_x____x_x__xx._xx__xx___x__xxx_x___x__(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____)) {
							return false;
						}
						
						// Otherwise the result is false only when both flags are true. Either flag
						// being false makes it true.
						return !_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ || !_xxxxx_x__x__xxx_xxx_x_x.__x_x_xx__xx_x__xxxx__x;
					}
				}
				
				return false;
            }
        }

        /// <summary>
        /// The start side passes only when the parsed first line satisfies the check at both the
        /// start column and the column before it. The end side needs both the end column and the
        /// column after it.
        /// </summary>
        public bool ____xx_xxx__x_xx_x_xxxx
        {
            get
            {
	            var firstLine = _xxxxxx_x____x_x__xx.__x__x_____x_x_xx___xxx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx);
	            var lastLine = _xxxxxx_x____x_x__xx.__x__x_____x_x_xx___xxx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx);
	
	            var firstPosition = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._xxxxxx___x_xx_xxxxxx__(firstLine);
	            var lastPosition = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._xxxxxx___x_xx_xxxxxx__(lastLine);
	
	            var startOfFirstLine = firstPosition.___xx___xx____x___xx__x_(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_)
	                && firstPosition.___xx___xx____x___xx__x_(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_ - 1);
	
	            var endOfLastLine = lastPosition.___xx___xx____x___xx__x_(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x__x___xxx_x_____xxx_)
	                && lastPosition.___xx___xx____x___xx__x_(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x__x___xxx_x_____xxx_ + 1);
	
	            // Non-short-circuit OR of two values that are already computed, so either side is
	            // enough. For example, a passing start and a failing end give true.
	            return startOfFirstLine | endOfLastLine;
            }
        }

        /// <summary>
        /// Returns true if either endpoint gives a hit. Otherwise it scans the selected text for
        /// regex matches and probes the position of each match.
        /// </summary>
        public bool _xxx__x___x_x___x_xxxx__
        {
            get
            {
	            // The out values are discarded, because only the boolean result matters here.
	            if((_xxxxxx_x____x_x__xx.__xx_xxxx_x___x__x_xxx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, out _)) || (_xxxxxx_x____x_x__xx.__xx_xxxx_x___x__x_xxx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, out _))) {
	                return true;
	            }
	            var content = _xxxxxx_x____x_x__xx._____xx_xxxx_x_x__xx__xx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, false);
	            foreach (Match wordMatch in Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_xx_xx__x__x_x____x_x.Matches(content)) {
	                // Each probe uses the selection's start line with the start column offset by
	                // the match index. For example, start column 4 and a match at index 6 probe
	                // column 10 on the start line.
	                if (_xxxxxx_x____x_x__xx.__xx_xxxx_x___x__x_xxx(new _xx___x_xx_x_x__xxxxxxx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_ + wordMatch.Index), out _)) {
	                    return true;
	                }
	            }
	            
	            return false;
            }
        }

        /// <summary>
        /// Derives two integer sizes from the same scale field. A scale of 1.0 gives (1.0 - 0.25) *
        /// 200 = 150 for the first and 40 for the second. A scale of 0.25 gives 0 for the first.
        /// </summary>
        void __x_xxxxx__x_xxxx_x_x_xx()
        {
            _xxxxx_x__x__xxx_xxx_x_x._x_xxx__xx__xxxx____x_x = (int) ((_xx__x_x___x_xxxx____x_ - 0.25) * 200);
            
            // One computed value is reused for all four arguments, so they are always equal.
            var s = __xxxxxxx__x____x__x_xx_;
            _xxxxx_x__x__xxx_xxx_x_x.__x__x_xx_xxxxxxx______x(
                s, 
                s,
                s,
                s
            );
        }

        /// <summary>
        /// The int cast truncates scale times 40. For example, 1.5 gives 60, and 0.99 gives 39.6,
        /// which becomes 39.
        /// </summary>
        int __xxxxxxx__x____x__x_xx_ => (int)(_xx__x_x___x_xxxx____x_ * 40);

        /// <summary>
        /// The setter is internal, so only code in the same assembly can assign it.
        /// </summary>
        public _x__xxx_x__xx____xxxxx __xx_xxxxxxxxxxx_x__xxx { get; internal set; }

        /// <summary>
        /// Sorts a position into one of four kinds, and the order of the tests matters. Being
        /// inside the line prefix wins over everything, a hyperlink wins over an attached card, and
        /// the last kind is the fallback.
        /// </summary>
        internal _xx___xx___xxx______x__ _____x__xx_______x__x_xx(_xx___x_xx_x_x__xxxxxxx _x_x_xx_x____xx__x___x__)
        {
            var isHyperlink = __x_xxx__x_x__xx_x__xxxx(_x_x_xx_x____xx__x___x__, out var url);
            var noSelection = ____x___x__xxxx_xxxx___x(_x_x_xx_x____xx__x___x__);
            var hasCardAttached = _xxxxx_x__x__xxx_xxx_x_x.____x__xxxxx____x_x(_x_x_xx_x____xx__x___x__) != null;

            // Stays false whenever noSelection is false, so the prefix test applies only to a
            // zero-length position.
            var isWithinLinePrefix = false;
            if (noSelection) {
	            Ixlerio.ParagraphBlockType lineStyle = default;
	            string linePrefix = default;
	            // Parses the line at the position's line index. It fills lineStyle and linePrefix
	            // by ref and returns the prefix length, and only that length is used below.
	            var prefixLength = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__xx___xxx_xx___xxxx____(
	                _xxxxxx_x____x_x__xx.__x__x_____x_x_xx___xxx(_x_x_xx_x____xx__x___x__.__x_x_xxx_x_xxxxx__x_xx),
	                ref lineStyle,
	                ref linePrefix);

	            // The comparison uses <=, so a column right at the end of the prefix still counts.
	            // For example, a prefix length of 2 covers columns 0, 1 and 2.
	            isWithinLinePrefix = _x_x_xx_x____xx__x___x__.__x__x___xxx_x_____xxx_ <= prefixLength;
            }

            // Because && binds tighter than ||, isWithinLinePrefix alone selects the first kind.
            // Without it, the first kind also needs noSelection true with neither a hyperlink nor
            // a card.
            if (isWithinLinePrefix || noSelection && !isHyperlink && !hasCardAttached) {
                return _xx___xx___xxx______x__._xxxxxx_xxxxxx_xx_x__x_;
            } else if (isHyperlink) {
                return _xx___xx___xxx______x__._x_____xx___xx_xx_____x;
            } else if (hasCardAttached) {
                return _xx___xx___xxx______x__.___x_xxxx_xx_____x_x__x_;
            } else {
                return _xx___xx___xxx______x__.__x___xxxx__xx___x____;
            }
        }

        /// <summary>
        /// Reads the link data at a position and reports whether a url exists. The out parameter
        /// receives the fourth output of that read, the same value the popover flow uses to place
        /// itself.
        /// </summary>
        internal bool __x_xxx__x_x__xx_x__xxxx(_xx___x_xx_x_x__xxxxxxx _xxx__x_x__x_x___x_x__x_, out _xx___x_xx_x_x__xxxxxxx __xxxxxx_xx__xx_x_x___x)
        {
            _xxxxx_x__x__xxx_xxx_x_x.____x___x__xxx_xxxxx_x__(_xxx__x_x__x_x___x_x__x_, out _, out var url, out __xxxxxx_xx__xx_x_x___x, out _);

            return url != null;
        }

        /// <summary>
        /// True only when a url exists and begins with the shared prefix constant, compared
        /// case-insensitively. A null url gives false without calling StartsWith.
        /// </summary>
        internal bool ___xx_xxx_x_xxx_x__x_xx_(_xx___x_xx_x_x__xxxxxxx ________x___x_x_xx__xxx_)
        {
            _xxxxx_x__x__xxx_xxx_x_x.____x___x__xxx_xxxxx_x__(
                ________x___x_x_xx__xxx_,
                out _,
                out var url,
                out _,
                out _);

            return url != null
            && url.StartsWith(_x_xxx___xxx___x_x_xx_x_.__x___xxx_____x__xx_x_xx, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a request whose three position fields all hold the given position, i.e. a
        /// zero-length range. It returns a flag taken from the first output of the query.
        /// </summary>
        internal bool ____x___x__xxxx_xxxx___x(_xx___x_xx_x_x__xxxxxxx __x_x_xx_xxxx__xx___x_x_)
        {
            var positionRequest =
                new __xxx_xxxxx_xxxx__xx_x_(
                    new __x______x_x___xxx_xxxx_
                    {
                        _xxxx_x_x_x__xx_____xx = __x_x_xx_xxxx__xx___x_x_,
                        __xx_____xx_x_xxx_xxx__x = __x_x_xx_xxxx__xx___x_x_,
                        _xxxxx_xxx__xx_x__x__ = __x_x_xx_xxxx__xx___x_x_,
                    }
                );

            _xxxxx_x__x__xxx_xxx_x_x.__xx_xxx__xx___xx_xx_x._x_x__xxxx_xxxxx_x______(
                positionRequest,
                out var x,
                out _);

            return x._x_x_xxx_x___xxx_x_x__xx;
        }

        /// <summary>
        /// Runs the link popover flow for the position stored in a field.
        /// </summary>
        internal void ________xxx__xx_xxxxx_() {
            _xx__xx__xx__xx__xx_x___(__xxx_x_x_xx_xxxx____);
        }

        /// <summary>
        /// Dispatches on the classification of the position, so each call runs exactly one branch.
        /// </summary>
        internal void ______xx___xxxx____x_x_x(_xx___x_xx_x_x__xxxxxxx _xx____x_xxxx_xx______x_)
        {
            switch (_____x__xx_______x__x_xx(_xx____x_xxxx_xx______x_)) {
            case _xx___xx___xxx______x__._x_____xx___xx_xx_____x: {
                _xxxxx_x__x__xxx_xxx_x_x.____x___x__xxx_xxxxx_x__(
                    _xx____x_xxxx_xx______x_,
                    out _,
                    out var hyperlink,
                    out _,
                    out _);

                // Wraps the hyperlink with two zero floats, a None position and false. It then
                // hands the result, together with this editor, to the handler.
                var rawThought = new __x_x_______x___x_x___(
                    hyperlink, 0f, 0f, _xx___x_xx_x_x__xxxxxxx.None, false);

                __xx_x__xx__xxx__xxxx_xx(this, rawThought);

                break;
            }
            case _xx___xx___xxx______x__.___x_xxxx_xx_____x_x__x_:
                // The return value is discarded, and only the call itself matters before the
                // callback is registered.
                _xxxxx_x__x__xxx_xxx_x_x.____x__xxxxx____x_x(_xx____x_xxxx_xx______x_);

                // The lambda receives a thoughtId and forwards it together with true and null.
                __x_x_xxxxxxx__x__xx(thoughtId =>
                {
                    ___x__x_x_xxxxxxxx_x__xx._x______xxx__xxxx______x(thoughtId, true, null);
                });
                
                break;

            case _xx___xx___xxx______x__._xxxxxx_xxxxxx_xx_x__x_: {
                // Queries a zero-length range at the position, as the flag check does, but here it
                // reads the response status.
                var parameters = new Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_(
                    new __x______x_x___xxx_xxxx_
                    {
                        _xxxx_x_x_x__xx_____xx = _xx____x_xxxx_xx______x_,
                        __xx_____xx_x_xxx_xxx__x = _xx____x_xxxx_xx______x_,
                        _xxxxx_xxx__xx_x__x__ = _xx____x_xxxx_xx______x_
                    }
                );

                _xxxxx_x__x__xxx_xxx_x_x.__xx_xxx__xx___xx_xx_x._x_x__xxxx_xxxxx_x______(
                    parameters,
                    out var responseStatus,
                    out _);

                // One status value selects the first paragraph type, and every other status
                // selects the second.
                if (responseStatus._xx_xxxxxx__x_x__xx__xx == Ixlerio._x_x_xx__x__x_xxxxx___.___xxx_x_x__xx_xx____x_x.__xxx___x__xx______x__) {
                    _xxxxx_x__x__xxx_xxx_x_x.__xxx_x__xxx___x_xx__(Ixlerio.ParagraphBlockType.___x__x__xxxxx__xx______x);
                } else {
                    _xxxxx_x__x__xxx_xxx_x_x.__xxx_x__xxx___x_xx__(Ixlerio.ParagraphBlockType.__xxx_xx______x__xx_xx_x__);
                }
                break;
            }
            // The fourth kind and any unlisted value share this branch.
            case _xx___xx___xxx______x__.__x___xxxx__xx___x____:
            default: {
                // Text is obtained from a call with two empty strings, 0 and false. It is then
                // combined with three other values into contents.
                var contents = _xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx___x__xxxx__xxx(
                    _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__x_xx_xxx___x__xx__("", ""), 0, false),
                    ___x__x_x_xxxxxxxx_x__xx.___x___xxxx_xx__x___xx_,
                    _xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.__xxxx_x_xx_xxx___x_xx__,
                    _xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.__x_x___xx_x_________x__
                );
                
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(contents);

                break;
            }
            }
        }

        /// <summary>
        /// Reads the link at the position and returns early when there is no hyperlink, so a
        /// popover opens only over an existing link.
        /// </summary>
        internal void _xx__xx__xx__xx__xx_x___(_xx___x_xx_x_x__xxxxxxx _x_x_xxx_x__xx____xxxxx_) {
            _xxxxx_x__x__xxx_xxx_x_x.____x___x__xxx_xxxxx_x__(
                _x_x_xxx_x__xx____xxxxx_,
                out var accountTitle,
                out var hyperlink,
                out var linkPosition,
                out _);

	        if (hyperlink == null) {
	            return;
	        }

	        // preName stays empty unless the hyperlink resolves to a thought whose lookup
	        // succeeds. An empty preName later selects the raw hyperlink as the popover text.
	        var preName = string.Empty;
	        Guid brainId = default, thoughtId = default;
	        // Only hyperlinks with the shared prefix are parsed into brainId and thoughtId, and
	        // all others keep both at default.
	        if (hyperlink.StartsWith(_x_xxx___xxx___x_x_xx_x_.__x___xxx_____x__xx_x_xx, StringComparison.OrdinalIgnoreCase)) {
	            _x_xxx___xxx___x_x_xx_x_._x___x__x_xx____x__xx_x(hyperlink, ref brainId, ref thoughtId);

	            // A name is looked up only when brainId is empty or equals the stored id. Links
	            // that carry any other brainId show the raw hyperlink.
	            if (brainId == Guid.Empty || brainId == ___x__x_x_xxxxxxxx_x__xx.____x_xxxx_____xxx_xxxx_) {
	                var thoughtGraphViewModel = ___x__x_x_xxxxxxxx_x__xx._x______x__xx__x_x_xxxxx(thoughtId);

	                // The cast to the generic response type makes Succeeded applicable. On
	                // failure, preName keeps its empty value.
	                if (((_xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<_xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._xxx_____x_x__xx___xx_x_>)thoughtGraphViewModel).Succeeded()) {
		                preName = thoughtGraphViewModel.Thought._xx___x_xx_xxx__xxx_xx__;
	                }
	            }
	        }
			
			var popover = new _x_x__xx_x_x_x_xxx_xx__(__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__, true, true, true);
			// Passing false anchors the popover at the link's bottom edge instead of its top.
			popover._xx___x___x_xxxx__x_x_x(__x_x__x__x____x__x___xx(linkPosition, false));
			if (preName != string.Empty) {
				popover._x____x_xx___xx__x_____x.__x_x_____xx__xx_xx_xxx_ = preName;
			} else {
				popover._x____x_xx___xx__x_____x.__x_x_____xx__xx_xx_xxx_ = hyperlink;
			}
			
			popover._x____x_xx___xx__x_____x._x_xxxxxxxx__xx____x_x_();
			// The handler is attached before Show. Its checks run in order, and the first that
			// applies returns: exactly one list item, then a non-null object field, then the two
			// strings.
			popover._x_xxx_x_xxx___x_x__xxx_ += (_xx____x_xxxx__x_xxxxxxx, args) => {
				if (popover._xx_x_xx__x__x_x_x_.Count == 1) {
		            // The single list item's id is looked up, and the resulting thought's
		            // converted name is written at the link position with accountTitle.
		            var thought = ___x__x_x_xxxxxxxx_x__xx._x______x__xx__x_x_xxxxx(popover._xx_x_xx__x__x_x_x_[0]._______x_xxx_x_x_x_x_xx_).Thought;

			        var convernedThoughtName = _xxx_x__xxxx_x__xxxx_x_(thought);

		            _xxxxx_x__x__xxx_xxx_x_x.__xx__x_xx_x__xxx__x__x_(
		                _x_x_xxx_x__xx____xxxxx_,
		                accountTitle,
		                convernedThoughtName);
			    return;
	            }

	            if (popover._x___xx_x___xxxxxxxx_xxx != null) {
	                // A new thought is created from the popover field together with several fixed
	                // settings.
	                var creation = ___x__x_x_xxxxxxxx_x__xx.____xxxxx__x_x_x_xx__x_x(
	                    ((_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)___x__x_x_xxxxxxxx_x__xx.__xxxx___xx_xxx____x__x).Id, 
	                    ___x__xxx___x_x___x__x_x.__xx_x_xxx_x___xxxx__xx.__x__xx___x_____xx___x__(),
	                    popover._x___xx_x___xxxxxxxx_xxx,
	                    _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.___x__x__xxxxx__xx______x,
	                    default(Guid?),
	                    _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx_xx_____x_xxx_xx,
	                    false,
	                    _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx_xxxx_xx_xxxx_x_);

	                // The name written comes from the first created thought. If none were created,
	                // nothing is written, but the handler still returns.
	                if(creation.Thoughts.Count > 0)
	                {
					    var convernedThoughtName = _xxx_x__xxxx_x__xxxx_x_(creation.Thoughts[0]);

		                _xxxxx_x__x__xxx_xxx_x_x.__xx__x_xx_x__xxx__x__x_(
		                    _x_x_xxx_x__xx____xxxxx_,
		                    accountTitle,
		                    convernedThoughtName);
				    }
				    return;
                }

                // A non-empty string is written as it is, and null is written only when both
                // strings are empty. A non-empty second string with an empty first one writes
                // nothing.
                if (!string.IsNullOrEmpty(popover._xx_xx_x_x__xx_x__xx___)) {                  
                    _xxxxx_x__x__xxx_xxx_x_x.__xx__x_xx_x__xxx__x__x_(
                        _x_x_xxx_x__xx____xxxxx_,
                        accountTitle,
                        popover._xx_xx_x_x__xx_x__xx___);
                } else if (string.IsNullOrEmpty(popover._xxxx__xx__x__xxx__x_x_x)) {
                    _xxxxx_x__x__xxx_xxx_x_x.__xx__x_xx_x__xxx__x__x_(
                        _x_x_xxx_x__xx____xxxxx_,
                        accountTitle,
                        null);
                }
            };
			
			((WindowFrame)popover).Show();
        }

        /// <summary>
        /// Converts link bounds to a screen point by adding the view's offset on both axes. The
        /// flag picks the top or bottom edge, and a constant is subtracted from the vertical
        /// coordinate.
        /// </summary>
        private Point __x_x__x__x____x__x___xx(_xx___x_xx_x_x__xxxxxxx ___x_x____xxx_x__x__x__x, bool __xxx____x_xx_x___xxxx__) {
            var linkBounds = _xxxxx_x__x__xxx_xxx_x_x._xxx__x_x___xx_x_x_xxxx(___x_x____xxx_x__x__x__x);
            var viewBounds = _xxxxx_____x_xxxx___x.Platform.__x_x__xx___xxxxx_x_x___(_xx_xx_____xx_x__xx____x);
            return new Point(
                linkBounds.Left + viewBounds.Left,
                (__xxx____x_xx_x___xxxx__ ? linkBounds.Top : linkBounds.Bottom) + viewBounds.Top - ___x__xx_x___x__xx_x_x__._x_x_xxxx__xxxxxx_x_xx_);
        }
    }
}
