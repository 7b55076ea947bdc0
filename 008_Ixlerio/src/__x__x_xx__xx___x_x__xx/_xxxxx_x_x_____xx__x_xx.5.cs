/*
 * Converts between three ways of addressing text in the model and rewrites a paragraph's text by
 * stripping the ranges that inline rules report. The three ways are (paragraph, offset) positions,
 * single integer distances, and interpretation points that count visible tokens inside a
 * paragraph. A point can also select a block and a regex-separated segment within that block. The
 * token list built by the private overload is shared by both point conversions, so they agree only
 * while both tokenize the same text with breaks included. Normalization reads the paragraph,
 * transforms a working copy, and writes the result back to the backing only when the text actually
 * differs.
 */
namespace Ixlerio.__x__x_xx__xx___x_x__xx {

	/// <summary>
	/// Represents a model (a document) made up of lines and paragraphs.
	/// </summary>
	public partial class _xxxxx_x_x_____xx__x_xx
	{
		/// <summary>
		/// Normalizes the text of a paragraph by applying the inline and block rules to it. When the text
		/// changes, the paragraph is replaced within a single edit of the backing.
		/// </summary>
		/// <param name="paragraphIndex">Index of the paragraph to normalize.</param>
		/// <param name="backing">Backing that receives the edit.</param>
		public void __xx_xxx_xx__xxx___xx_xx(int paragraphIndex, __x_______xx__x___xxx___ backing)
		{
			// When this flag is set, the paragraph is left untouched and nothing reaches the
			// backing.
			if (___xx__xxx_x______x_xx_x) {
				return;
			}
			string buffer = _x__xx_x_xx_x_____xxx_x (paragraphIndex);
			// The untouched copy is kept so the backing is only edited when normalization produced
			// a different string.
			string previous = buffer;
			// Paragraphs that pass either check are handled as Code without running detection, so
			// paragraphEnd and paragraphStart keep their initial 0.
			bool wasAllWhiteSpace = __x__xx_xxxx__xx_xx_xxx (paragraphIndex)
			                        || _xx____x__x_x_x___x_x_x_.___xxxx_x_xx_x_x__x_x_ (buffer);
			int paragraphEnd = 0;
			int paragraphStart = 0;
			_x__xx__xxx___x_xx__xx_x doc = wasAllWhiteSpace ? _x__xx__xxx___x_xx__xx_x.Code : _xx____x__x_x_x___x_x_x_.__xxxx_x___x_xxxx_xxx__ (buffer, ___xxxxx_x__x__x_xx__ (paragraphIndex), out _x__xxxxxx___xxxx___xxxx interp, out paragraphEnd, out paragraphStart, out _, new System.Func<_x__xx__xxx___x_xx__xx_x, _x__xxxxxx___xxxx___xxxx> (_xxxxxxx_x___x__xx__xxxx));
			// The same static call is made again after the rules, with its two trailing field
			// arguments in swapped order.
			buffer = _xx____x__x_x_x___x_x_x_._x____xxx__x___xx__xxx (buffer, "", "", doc, paragraphEnd, paragraphStart, _xx_x_x_x_xx_x_____x__x_, ____x_xxxxx___x_xx_xx__);
			// The roles run in this fixed order, each on the text already shortened by the
			// previous ones, so every role's ranges refer to the current buffer rather than the
			// original.
			_x________xx___xxx_xx (_x_x___xx_xx___xx___x.____x_xx_xx____x_xxxxx_x, ref buffer, paragraphEnd, paragraphStart, doc);
			_x________xx___xxx_xx (_x_x___xx_xx___xx___x._x____xxxx______x__x__xx, ref buffer, paragraphEnd, paragraphStart, doc);
			_x________xx___xxx_xx (_x_x___xx_xx___xx___x._x_xxxxx_xxx____xx___x, ref buffer, paragraphEnd, paragraphStart, doc);
			_x________xx___xxx_xx (_x_x___xx_xx___xx___x._xxxxxx_x__________x___x, ref buffer, paragraphEnd, paragraphStart, doc);
			_x________xx___xxx_xx (_x_x___xx_xx___xx___x.__xxx_xxxx_x___x__xxxx__, ref buffer, paragraphEnd, paragraphStart, doc);

			buffer = _xx____x__x_x_x___x_x_x_._x____xxx__x___xx__xxx (buffer, "", "", doc, paragraphEnd, paragraphStart, ____x_xxxxx___x_xx_xx__, _xx_x_x_x_xx_x_____x__x_);

			if (previous != buffer) {
				// The edit is anchored at offset 0 of the paragraph, so the removal and insertion
				// below cover the paragraph from its start.
				_xxxx__xxxx_x_xxx_xxx___ snapshot2 = new _xxxx__xxxx_x_xxx_xxx___ (paragraphIndex, 0);
				_xx_x___x_________xxx_x_ (backing, __xxxxxxxxxx_xxxxxxxx_xx("§\u0099idd|rBJ@R'+?,\u0019\t\u001F\u0019\u001AöýùùùñÍÔÉ", ""), false);
				bool needsRepositionStart;
				// Passing previous.Length removes the entire old text of the paragraph from the
				// snapshot onward.
				_x_x__xx__xx_x_xxxx_xxx (snapshot2, previous.Length, backing, out needsRepositionStart);
				bool needsRepositionEnd;
				// The new buffer is inserted at the same snapshot; this call assigns
				// needsRepositionStart again, overwriting the value from the removal.
				_x_xx_x_x_x_xx_xxx__xxxx (snapshot2, buffer, backing, out needsRepositionStart, out needsRepositionEnd, false);
				____xxx_xx_x______x (backing, __xxxxxxxxxx_xxxxxxxx_xx("-ãàûíÇûÕÓË«¨²´\u0095®\u0080\u0084\u0090dxgsOO{WZ7", "\u008A*qY]W"));
			}
		}
		/// <summary>
		/// Applies the rules of one role to the text and removes the ranges they report from it.
		/// </summary>
		/// <param name="role"></param>
		/// <param name="text"></param>
		/// <param name="paragraphEnd"></param>
		/// <param name="paragraphStart"></param>
		/// <param name="docType"></param>
		/// <returns>The removed ranges as start and length.</returns>
		private System.Collections.Generic.List<System.Tuple<int, int>> _x________xx___xxx_xx(_x_x___xx_xx___xx___x role, ref string text, int paragraphEnd, int paragraphStart, _x__xx__xxx___x_xx__xx_x docType)
		{
			// Each range is a (start, length) pair measured in the text as it is before this
			// removal.
			System.Collections.Generic.List<System.Tuple<int, int>> resultDeleteRanges = _xx____x__x_x_x___x_x_x_._x_x___xxxxx__x_______x (role, text, docType, paragraphEnd, paragraphStart, ____x_xxxxx___x_xx_xx__);

			if (resultDeleteRanges.Count > 0) {
				System.Text.StringBuilder builder = new System.Text.StringBuilder ();
				int position = 0;
				// Ranges must be ascending and non-overlapping, or Substring gets a negative
				// length and throws. Example: "abcdef" with (1,2),(4,1) keeps "a", jumps to 3,
				// keeps "d", jumps to 5, then the tail adds "f", giving "adf".
				foreach (System.Tuple<int, int> range in resultDeleteRanges) {
					string kept = text.Substring (position, range.Item1 - position);
					position = range.Item1 + range.Item2;
					builder.Append (kept);
				}

				builder.Append (text.Substring (position));
				text = builder.ToString ();
			}

			// The ranges are returned in pre-removal coordinates, even though text now holds the
			// shortened string.
			return resultDeleteRanges;
		}
		/// <summary>
		/// Converts a position in the model to a distance from zero, for example if position is line 25 column 8
		/// then the distance is a 64bit integer marking the 8th character on line 25.
		/// </summary>
		/// <param name="position"></param>
		public long __xxxx_x_xx_xxx_x__x(_xxxx__xxxx_x_xxx_xxx___ position)
		{
			// Example: with multiplier M, paragraph 25 and offset 8 encode as 25*M + 8, so the
			// offset must stay below M for the encoding to be reversible.
			return position._x_____x_xxxxxxxxx____xx * _xxxx_x__xxx___x__x___xx + position._x_x_xxx__xx__xx___x____;
		}
		/// <summary>
		/// Given a well-defined position, this function gets the absolute character distance from the start of the page.
		/// </summary>
		/// <returns>The coordinate to distance.</returns>
		/// <param name="position">Position to convert.</param>
		public int __xxx___xx_xx_x_x_x_x_xx(_xxxx__xxxx_x_xxx_xxx___ position)
		{
			// Counts from paragraph 0 of the line list, adding one per line break.
			return __xxxx_x_xx_x______xxx_x (___xx_xxxxxx_x__xx__x___, 0, position);
		}
		/// <summary>
		/// Converts an integer distance from the start of the document to a position in the model.
		/// </summary>
		/// <param name="distance"></param>
		public _xxxx__xxxx_x_xxx_xxx___ __x___x_____x_______xx(long distance)
		{
			// Integer division and remainder undo the encoding in the method above, giving the
			// paragraph and the offset within it.
			int relativeTo = (int)(distance / _xxxx_x__xxx___x__x___xx);
			int remainder = (int)(distance % _xxxx_x__xxx___x__x___xx);
			// A remainder above this threshold is reinterpreted as remainder minus 1000000,
			// measured from the following paragraph.
			if (remainder > ___xx_________________) {
				remainder -= 1000000;
				relativeTo++;
			}
			// The offset is applied from column 0 of the paragraph, so it may carry the result
			// into other paragraphs.
			return _xx__xx_x___xxx___x__xxx (new _xxxx__xxxx_x_xxx_xxx___ (relativeTo, 0), remainder, true);
		}
		/// <summary>
		/// Creates a set of tokens that represent inline formats and plain text in this paragraph.
		/// </summary>
		public System.Collections.Generic.List<_xxxxx_x_x_____xx__x_xx.____xx_xxx_x___x__x_xxxx> _x__xx__x___xxxx_x__xxx(string text, bool isCode, bool includeBreaks)
		{
			// Code text skips detection and gets no events, so every character of it becomes a
			// token.
			_x__xx__xxx___x_xx__xx_x docType = isCode ? _x__xx__xxx___x_xx__xx_x.Code : _xx____x__x_x_x___x_x_x_.__xxxx_x___x_xxxx_xxx__(text, false, out _x__xxxxxx___xxxx___xxxx interp, out _, out _, out _, new System.Func<_x__xx__xxx___x_xx__xx_x, _x__xxxxxx___xxxx___xxxx> (_xxxxxxx_x___x__xx__xxxx));
			System.Collections.Generic.List<_xx__xxx_x_x__xx__x___xx> events;
			if (!isCode) {
				events = ___xxx_x_____xx__x___xx_(text, isCode, false);
			} else {
				events = new System.Collections.Generic.List<_xx__xxx_x_x__xx__x___xx>();
			}
			return _x__xx__x___xxxx_x__xxx (text, docType, events, includeBreaks);
		}
		/// <summary>
		/// Extracts only the text from a set of events, excluding any inline rule information.
		/// </summary>
		private System.Collections.Generic.List<_xxxxx_x_x_____xx__x_xx.____xx_xxx_x___x__x_xxxx> _x__xx__x___xxxx_x__xxx(string text, _x__xx__xxx___x_xx__xx_x docType, System.Collections.Generic.List<_xx__xxx_x_x__xx__x___xx> events, bool includeBreaks)
		{
			System.Collections.Generic.List<_xxxxx_x_x_____xx__x_xx.____xx_xxx_x___x__x_xxxx> result = new System.Collections.Generic.List<_xxxxx_x_x_____xx__x_xx.____xx_xxx_x___x__x_xxxx> ();
			// Only events whose role is in this set affect which characters become tokens; all
			// others are dropped.
			events = System.Linq.Enumerable.ToList<_xx__xxx_x_x__xx__x___xx> (System.Linq.Enumerable.Where<_xx__xxx_x_x__xx__x___xx> ((System.Collections.Generic.IEnumerable<_xx__xxx_x_x__xx__x___xx>)events, (System.Func<_xx__xxx_x_x__xx__x___xx, bool>)((_xx__xxx_x_x__xx__x___xx candidate) => {
				return System.Linq.Enumerable.Contains<_x_x___xx_xx___xx___x>((System.Collections.Generic.IEnumerable<_x_x___xx_xx___xx___x>)_x__xxx__xx_______x_xx__, candidate._x_x_xx_xxxx_x_xxx_xx_xx);
			} )));
			System.Collections.Generic.List<_xx__xxx_x_x__xx__x___xx> extraEvents = new System.Collections.Generic.List<_xx__xxx_x_x__xx__x___xx> ();
			int lastRoleCount;
			int lastIndex;
			foreach (_xx__xxx_x_x__xx__x___xx evt in events) {

				// Each non-opening event of this role gets an open/close pair around its own
				// character, so that single character is excluded from the tokens.
				if (evt._x_x_xx_xxxx_x_xxx_xx_xx == _x_x___xx_xx___xx___x.___xx__xxxxx_x_xxx__xx__ && !evt._x_x_x__x__x___x_x_xxx__) {
					extraEvents.Add (new _xx__xxx_x_x__xx__x___xx (_x_x___xx_xx___xx___x.__x_x___x___xxxx_x_xx_x, evt._xx_____xxxxxx______x__, true, (string)null, (string)null));

					extraEvents.Add (new _xx__xxx_x_x__xx__x___xx (_x_x___xx_xx___xx___x.__x_x___x___xxxx_x_xx_x, evt._xx_____xxxxxx______x__ + 1, false, (string)null, (string)null));
				}
			}

			// An opening sentinel one past the end flushes the trailing plain text, including a
			// token for index text.Length.
			extraEvents.Add (new _xx__xxx_x_x__xx__x___xx (_x_x___xx_xx___xx___x.__x_x___x___xxxx_x_xx_x, text.Length + 1, true, (string)null, (string)null));
			events.AddRange ((System.Collections.Generic.IEnumerable<_xx__xxx_x_x__xx__x___xx>)extraEvents);
			// Ordering depends on the event type's own comparison, which the counting loop below
			// relies on to see opens and closes in position order.
			events.Sort ();

			lastRoleCount = 0;
			lastIndex = 0;
			for (int i = 0; i < events.Count; i++) {
				_xx__xxx_x_x__xx__x___xx current = events [i];
				// Opening events add one and closing events subtract one; characters are emitted
				// only from stretches where the count was zero.
				int nextRoleCount = lastRoleCount + (current._x_x_x__x__x___x_x_xxx__ ? 1 : -1);
				// Text is flushed on a transition from zero to positive, covering everything since
				// the previous event. Example: for "ab" with no events, the sentinel at 3 yields
				// 'a'@0, 'b'@1 and '\0'@2.
				if (nextRoleCount > 0 && lastRoleCount == 0) {
					for (int x = lastIndex; x < current._xx_____xxxxxx______x__; x++) {
						// The index equal to the text length has no character, so it becomes a
						// '\0' token that marks the end position.
						if (x == text.Length) {
							result.Add (new _xxxxx_x_x_____xx__x_xx.____xx_xxx_x___x__x_xxxx ('\0', x));
						} else {
							result.Add (new _xxxxx_x_x_____xx__x_xx.____xx_xxx_x___x__x_xxxx (text [x], x));
						}
					}
					// An opening event of this role adds a '\n' token at its position, after the
					// text before it, when breaks are requested.
					if (includeBreaks && current._x_x_xx_xxxx_x_xxx_xx_xx == _x_x___xx_xx___xx___x.__xx__xx_xx__x_xxx_x && current._x_x_x__x__x___x_x_xxx__) {
						result.Add (new _xxxxx_x_x_____xx__x_xx.____xx_xxx_x___x__x_xxxx ('\n', current._xx_____xxxxxx______x__));
					}
				}
				lastIndex = current._xx_____xxxxxx______x__;
				lastRoleCount = nextRoleCount;
			}
			return result;
		}
		/// <summary>
		/// Gets a position from a point in the model.
		/// </summary>
		public _xxxx__xxxx_x_xxx_xxx___ _____x__x___xx______x_x(_xxx__xx_xxx__x_x_x_ point)
		{
			// A missing point or a paragraph index at or beyond this count has no position and
			// maps to the sentinel value.
			if (point == null || point.__xxxx__x___xxxxxxx__x_x >= ___x__xx__x__x__x__x__x) {
				return _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_;
			}
			int intVal = point.__xxxx__x___xxxxxxx__x_x;
			int lineIx = point.__x_x__xxxx_x___xx_x_x_x;
			if (lineIx < 0) {
				return _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_;
			}
			// Without inline resolution, the point's second index is used directly as the offset.
			if (!point._x____xx___x_xxxxxx_xx_x) {
				return new _xxxx__xxxx_x_xxx_xxx___ (intVal, lineIx);
			}
			int offs = 0;
			string buff = _x__xx_x_xx_x_____xxx_x (intVal);
			System.Collections.Generic.List<_xxxxx_x_x_____xx__x_xx.____xx_xxx_x___x__x_xxxx> tokens;
			// When the point names a block and a segment, offs accumulates the characters skipped
			// before the chosen text so token indices can be shifted back to paragraph offsets.
			if (point.__xxx_xx_xx____________x.HasValue) {
				if (point.__xx_xx__xx_xx_xxxxx___.HasValue) {
					int[] starts = _xx____x__x_x_x___x_x_x_._____x_x_xx_xxx__xx__x__ (buff, false);
					// A block index past the detected block starts has no position.
					if (starts.Length <= point.__xxx_xx_xx____________x.Value) {
						return _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_;
					}
					offs += starts [point.__xxx_xx_xx____________x.Value];
					string block = _xx____x__x_x_x___x_x_x_._x___xx__xxx___x_____ (buff, false) [point.__xxx_xx_xx____________x.Value];
					// Segment 1 is the block start; segment k begins just after the separator of
					// match k-2, group 1.
					if (point.__xx_xx__xx_xx_xxxxx___.Value > 1) {
						System.Text.RegularExpressions.MatchCollection matches = _xx____x__x_x_x___x_x_x_._x_x___x_x_____x__x_x___.Matches (block);
						if (matches.Count <= point.__xx_xx__xx_xx_xxxxx___.Value - 2) {
							return _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_;
						}
						int indexEnd = matches [point.__xx_xx__xx_xx_xxxxx___.Value - 2].Groups [1].Index + _xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_.Length;
						offs += indexEnd;
						buff = block.Substring (indexEnd);
					} else {
						buff = block;
					}
				}
			}
			// The point's second index counts tokens of the selected text, breaks included,
			// matching the tokenization used in the reverse conversion.
			tokens = _x__xx__x___xxxx_x__xxx (buff, __x__xx_xxxx__xx_xx_xxx (intVal), true);
			// An index past the last token is allowed only for paragraphs passing this check,
			// which map to the second-to-last block start and need at least two entries.
			if (lineIx >= tokens.Count) {
				if (!___xxxxx_x__x__x_xx__ (intVal)) {
					return _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_;
				}
				int[] indicies = _xx____x__x_x_x___x_x_x_._____x_x_xx_xxx__xx__x__ (buff, false);
				return new _xxxx__xxxx_x_xxx_xxx___ (intVal, indicies [indicies.Length - 2]);
			} else if (lineIx > 0 && tokens [lineIx - 1].____xxx__xxx_x__x_xx_x_x != '\n') {
				return new _xxxx__xxxx_x_xxx_xxx___ (intVal, tokens [lineIx - 1].___x_x_x__xxxxx__x__x_ + 1 + offs);
			} else {
				// After a '\n' token, or at index 0, the token's own offset is used.
				return new _xxxx__xxxx_x_xxx_xxx___ (intVal, tokens [lineIx].___x_x_x__xxxxx__x__x_ + offs);
			}
		}
		/// <summary>
		/// Returns the interpretation of the point.
		/// </summary>
		public _xxx__xx_xxx__x_x_x_ ______x_x___x_x_x_xx_(_xxxx__xxxx_x_xxx_xxx___ position, bool resolveInline)
		{
			// The sentinel position has no interpretation, so null is returned.
			if (position == _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_) {
				return null;
			}
			int intVal = position._x_____x_xxxxxxxxx____xx;
			int lineIx = position._x_x_xxx__xx__xx___x____;
			_xxx__xx_xxx__x_x_x_ interpr = new _xxx__xx_xxx__x_x_x_ () {
				_x____xx___x_xxxxxx_xx_x = resolveInline,
				__xxxx__x___xxxxxxx__x_x = intVal,
			};
			// Without inline resolution the offset itself is stored, mirroring the direct branch
			// of the method above.
			if (!resolveInline) {
				interpr.__x_x__xxxx_x___xx_x_x_x = lineIx;
				return interpr;
			}
			string buff = _x__xx_x_xx_x_____xxx_x (intVal);
			System.Collections.Generic.List<_xxxxx_x_x_____xx__x_xx.____xx_xxx_x___x__x_xxxx> tokens;
			// The found block and the 1-based segment index are the ones the method above expects
			// when it rebuilds the offset.
			if (___xxxxx_x__x__x_xx__ (intVal)) {
				int[] starts = _xx____x__x_x_x___x_x_x_._____x_x_xx_xxx__xx__x__ (buff, false);
				string[] blocks = _xx____x__x_x_x___x_x_x_._x___xx__xxx___x_____ (buff, false);
				interpr.__xxx_xx_xx____________x = new int?(_xx____x__x_x_x___x_x_x_._xx__xx__xxxxxxx__x_x_xx (starts, lineIx));
				// From here the offset is relative to the block start.
				lineIx -= starts [interpr.__xxx_xx_xx____________x.Value];
				string context = blocks [interpr.__xxx_xx_xx____________x.Value];
				string[] segments = _____xx_xxxx__xxxx_xxx.__xxx_xxxxxx_x__xxx____x (_xx____x__x_x_x___x_x_x_._x_x___x_x_____x__x_x___, context, 1, -1);
				for (int i = 0; i < segments.Length; i++) {
					string segment = segments [i];
					// The first segment long enough to contain the offset is chosen; an offset
					// equal to the segment length counts as inside it.
					if (lineIx <= segment.Length) {
						interpr.__xx_xx__xx_xx_xxxxx___ = new int?(i + 1);
						buff = segments [i];
						break;
					}
					// Skipping a segment also skips its separator, matching the indexEnd
					// calculation used in the other direction.
					lineIx -= segment.Length + _xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_.Length;
				}
			}
			tokens = _x__xx__x___xxxx_x__xxx (buff, __x__xx_xxxx__xx_xx_xxx (intVal), true);
			for (int j = 0; j < tokens.Count; j++) {
				// The first token at or after the offset gives the token count, because tokens are
				// produced in ascending offset order.
				if (tokens [j].___x_x_x__xxxxx__x__x_ >= lineIx) {
					interpr.__x_x__xxxx_x___xx_x_x_x = j;
					return interpr;
				}
			}
			// An offset past every token maps to the token count, which the method above accepts
			// only for paragraphs passing its check.
			interpr.__x_x__xxxx_x___xx_x_x_x = tokens.Count;
			return interpr;
		}
		/// <summary>
		/// Calculates a position from a distance relative to the end of the document.
		/// </summary>
		/// <param name="distance"></param>
		public _xxxx__xxxx_x_xxx_xxx___ _x_____xxxx_xx_x_xxx_(int distance)
		{
			// The distance is applied from a stored position, with the same flag as in the
			// integer-distance conversion.
			return _xx__xx_x___xxx___x__xxx (__x____xx_x_x__xx_, distance, true);
		}

		private int __xxxx_x_xx_x______xxx_x(System.Collections.Generic.List<string> lines, int startLine, _xxxx__xxxx_x_xxx_xxx___ position)
		{
			// Lines are read from index 0, so the sum is correct when startLine is 0, as in the
			// shown caller.
			int length = position._x_____x_xxxxxxxxx____xx - startLine;
			int result = position._x_x_xxx__xx__xx___x____;
			for (int i = 0; i < length; i++) {
				// The extra 1 counts the break after each line. Example: for lines "ab" and "cde",
				// position (2,1) gives 3 + 4 + 1 = 8.
				result += lines[i].Length + 1;
			}
			return result;
		}

		public _xxxx__xxxx_x_xxx_xxx___ _x__x__xx_xxx__xxx_x___(_xxxx__xxxx_x_xxx_xxx___ point, ___x_______xx___x__x__x interpretation, bool wantOneBefore, bool mustBeInParagraph = false, bool mustBeSelected = false, bool mustBeSelectedUnlessCollapsed = false)
		{
			// Each call gets two new empty position sets, so nothing carries over between calls.
			return _xx_x_xxxxxx_xx__xxxxx__ (point, interpretation, wantOneBefore, mustBeInParagraph, mustBeSelected, mustBeSelectedUnlessCollapsed, new System.Collections.Generic.HashSet<_xxxx__xxxx_x_xxx_xxx___>(), new System.Collections.Generic.HashSet<_xxxx__xxxx_x_xxx_xxx___>());
		}
	}
}
