using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx {
    public partial class _x_xxx_xxx__xxx__xx__x {
        #region Interface
        /// <summary>
        /// Clears the dirty flag of the specified token.
        /// </summary>
        /// <param name="__x__x_xxxx_xxx__xxxx_xx">Object Id.</param>
        public void _x_____xx_x__xx___x___x_(Guid __x__x_xxxx_xxx__xxxx_xx) {
            // The id must already be a key of the token dictionary; this method only lowers the
            // flag and does not add an entry.
            ____xx__xx___x__x_____[__x__x_xxxx_xxx__xxxx_xx]._xxxx_xx__xx_x__x__x__x = false;
        }

        // Shifts the rows of the tracked tokens at or after the given row
        private void _xx_xxxx__xxxx__xxxxx___(int __x___xxxxxxxx____xx_xx_, int ______xxx_xx___x_xxx__x) {
            // Tracked tokens are shifted in place, so a negative offset moves rows up. For
            // example, rows 2, 5 and 9 shifted from row 5 by 3 become 2, 8 and 12.
            for (int index = 0; index < ___x_____xx_xx_xx_x__x__.Count; index++) {
                if (___x_____xx_xx_xx_x__x__[index].__x___xxx__x_____xx__x__ >= __x___xxxxxxxx____xx_xx_) {
                    ___x_____xx_xx_xx_x__x__[index].__x___xxx__x_____xx__x__ += ______xxx_xx___x_xxx__x;
                }
            }

            // The plain row list is rebuilt with the same at-or-after rule, and the field then
            // points at the new list rather than the one it held before.
            var shiftedRows = new List<int>();
            foreach (int row in _xx_xx____x_____x__xx__) {
                int shifted = row;
                if (shifted >= __x___xxxxxxxx____xx_xx_) {
                    shifted += ______xxx_xx___x_xxx__x;
                }
                shiftedRows.Add(shifted);
            }
            _xx_xx____x_____x__xx__ = shiftedRows;
        }

        // Recomputes the open, close, inside and outside state of every token
        private void _xxx_xxxx_xxxxxx___x__() {
            // Delimiter tokens are paired in list order: the first of each pair gets one state and
            // the second gets the other, while tokens of any other kind get the inside state
            // between a pair and the outside state elsewhere.
            bool open = false;
            // Holds the index of the most recent delimiter. When the loop ends with a pair still
            // open, the last delimiter seen is the unmatched opener.
            int lastOpen = -1;

            for (int index = 0; index < ___x_____xx_xx_xx_x__x__.Count; index++) {
                ___xx___x___xx_x___x_ token = ___x_____xx_xx_xx_x__x__[index];
                if (token._x_x_x_xxx_xxx___xxxxx == _x_xx_xx____x__xxx_x___.____xxxx_xxxxx___x___x) {
                    token.___x_x__xx__xxx_____xxxx = open
                        ? ____xx__xxx_xxxx_xxx____._xxx_x__xx_xxxx_x_x_x_
                        : ____xx__xxx_xxxx_xxx____.__xx_____xx_________x_x;
                    open = !open;
                    lastOpen = index;
                } else if (open) {
                    token.___x_x__xx__xxx_____xxxx = ____xx__xxx_xxxx_xxx____._xxx__x___x_x___x_xx____;
                } else {
                    token.___x_x__xx__xxx_____xxxx = ____xx__xxx_xxxx_xxx____._______xx_x____xxx_x__x;
                }
            }

            // An unmatched opener does not start a region. It is given the inside state, and every
            // token after it is set back to outside. For example, with kinds D, X, D, X, D, Y the
            // last D becomes inside and Y becomes outside.
            if (open) {
                ___x_____xx_xx_xx_x__x__[lastOpen].___x_x__xx__xxx_____xxxx = ____xx__xxx_xxxx_xxx____._xxx__x___x_x___x_xx____;
                for (int index = lastOpen + 1; index < ___x_____xx_xx_xx_x__x__.Count; index++) {
                    ___x_____xx_xx_xx_x__x__[index].___x_x__xx__xxx_____xxxx = ____xx__xxx_xxxx_xxx____._______xx_x____xxx_x__x;
                }
            }

            // Cleared only after all states are rewritten, so the flag marks the tracked states as
            // up to date.
            ____x__x_xxx_____xx__xx_ = false;
        }

        public bool ___x__x_x_xx_x_x_xxxxx(int __x___x_____xx___xxx_x) {
            // True when the row lies between a pair of the delimiter kind that the state recompute
            // pairs up.
            return ____x____x___xx_xx_x_xx_(__x___x_____xx___xxx_x, _x_xx_xx____x__xxx_x___.____xxxx_xxxxx___x___x);
        }

        public bool _xx__x_x__x____x_x_xxxx(int _xx__xx___x_x_x___x__x_x) {
            return ____x____x___xx_xx_x_xx_(_xx__xx___x_x_x___x__x_x, _x_xx_xx____x__xxx_x___.__xxx___xxx_x__xx_______);
        }

        /// <summary>
        /// The same position is passed as both the start and the end, so the position must sit
        /// inside one content span.
        /// </summary>
        public bool __x____x__x_______x_xxxx(_x__x_xxx_x_x_x_xxxxxx _x_x_xx_x__xx_____x_xxxx, out _xx_xx__x_xxxx___xxx___x ____x___x_x__xxxx) {
            return __x_x__x_x_xxxxxxx_x___x(_x_x_xx_x__xx_____x_xxxx, _x_x_xx_x__xx_____x_xxxx, out ____x___x_x__xxxx);
        }

        public bool __x_x__x_x_xxxxxxx_x___x(_x__x_xxx_x_x_x_xxxxxx _x_xxxxx_x_x____xx_xx__, _x__x_xxx_x_x_x_xxxxxx _____xx_xx____x_x__x, out _xx_xx__x_xxxx___xxx___x __x__x__x_xx_x_xxxxx) {
            // No range is reported when the gate flag is off, when the two positions are on
            // different rows, or when the row lies inside a region of the delimiter kind.
            if (!__xxxx_x___xx_______x__x ||
                _x_xxxxx_x_x____xx_xx__._xxxx__x_x_____x____xx_ != _____xx_xx____x_x__x._xxxx__x_x_____x____xx_ ||
                ___x__x_x_xx_x_x_xxxxx(_x_xxxxx_x_x____xx_xx__._xxxx__x_x_____x____xx_)) {
                __x__x__x_xx_x_xxxxx = null;
                return false;
            }

            string segment = _x_xxxx__xxx_x____xxxx__(_x_xxxxx_x_x____xx_xx__._xxxx__x_x_____x____xx_);
            // Group 2 of each match is taken as the content span. Both ends are inclusive, so a
            // position exactly at the content end still counts. For example, content at columns 4
            // to 9 accepts start 4 and end 9.
            foreach (Match match in _____x__xx____x_x___xxxx._xx__xx__x_x___xxxx__x_.Matches(segment)) {
                int contentStart = match.Groups[2].Index;
                int contentEnd = contentStart + match.Groups[2].Length;
                if (contentStart <= _x_xxxxx_x_x____xx_xx__._____xxxx_x_xx_x____x_x && contentEnd >= _____xx_xx____x_x__x._____xxxx_x_xx_x____x_x) {
                    __x__x__x_xx_x_xxxxx = new _xx_xx__x_xxxx___xxx___x(
                        new _x__x_xxx_x_x_x_xxxxxx(_x_xxxxx_x_x____xx_xx__._xxxx__x_x_____x____xx_, contentStart),
                        new _x__x_xxx_x_x_x_xxxxxx(_x_xxxxx_x_x____xx_xx__._xxxx__x_x_____x____xx_, contentEnd)
                    );
                    return true;
                }
            }

            __x__x__x_xx_x_xxxxx = null;
            return false;
        }

        public bool ___x_xx_xxx__x_xx_x___x(_x__x_xxx_x_x_x_xxxxxx _xx___x_x_xxx__x___x__xx, _x__x_xxx_x_x_x_xxxxxx _xx__x_xxx_x_xx_xxxx_xxx) {
            // Both rows must lie inside regions of the __xxx___xxx_x__xx_______ kind before any
            // text is checked.
            if (!__xxxx_x___xx_______x__x ||
                !_xx__x_x__x____x_x_xxxx(_xx___x_x_xxx__x___x__xx._xxxx__x_x_____x____xx_) ||
                !_xx__x_x__x____x_x_xxxx(_xx__x_xxx_x_xx_xxxx_xxx._xxxx__x_x_____x____xx_)) {
                return false;
            }

            if (_xx___x_x_xxx__x___x__xx != _xx__x_xxx_x_xx_xxxx_xxx) {
                // For two different positions, the text between them qualifies only if the regex
                // finds no match in it.
                string text = _____x___x_x_x_x__x_x__(_xx___x_x_xxx__x___x__xx, _xx__x_xxx_x_xx_xxxx_xxx, false);
                return _____x__xx____x_x___xxxx.__x_xxx____xxxxx_x_.Matches(text).Count == 0;
            }

            // For a single position, the column must fall from bounds[1] up to, but not including,
            // the second-to-last bound. For example, bounds 0, 2, 10, 12 accept columns 2 through
            // 9.
            int[] bounds = _____x__xx____x_x___xxxx.__xxx_x_x_x_xx__xx___x_(
                _x_xxxx__xxx_x____xxxx__(_xx___x_x_xxx__x___x__xx._xxxx__x_x_____x____xx_), true);
            if (_xx___x_x_xxx__x___x__xx._____xxxx_x_xx_x____x_x < bounds[1] ||
                _xx___x_x_xxx__x___x__xx._____xxxx_x_xx_x____x_x >= bounds[bounds.Length - 2]) {
                return false;
            }
            return true;
        }

        public bool ____xxx_x_xx_x__xxx_xxxx(int _x_xx__x__xx_x___xxx_x__) {
            return ____x____x___xx_xx_x_xx_(_x_xx__x__xx_x___xxx_x__, _x_xx_xx____x__xxx_x___.__xx_xxx_xx_x_x_x_);
        }

        // Determines whether the row lies within a region delimited by tokens of the given kind
        private bool ____x____x___xx_xx_x_xx_(int _xx__x_x_xx_x__xxx, _x_xx_xx____x__xxx_x___ __x_____x_____x__x___x_x) {
            // With the gate flag off, no row is ever reported as inside a region.
            if (!__xxxx_x___xx_______x__x) {
                return false;
            }

            // Both ends start at int.MaxValue, so until a matching token is seen only a row equal
            // to int.MaxValue could satisfy the final test.
            int firstRow = int.MaxValue;
            int lastRow = int.MaxValue;
            for (int index = 0; index < ___x_____xx_xx_xx_x__x__.Count; index++) {
                ___xx___x___xx_x___x_ token = ___x_____xx_xx_xx_x__x__[index];
                if (token._x_x_x_xxx_xxx___xxxxx == __x_____x_____x__x___x_x) {
                    // A token in the outside state narrows the range to its own row. The first
                    // state of a pair opens a range from the next row onward, and the second state
                    // closes it on the row before its own.
                    if (token.___x_x__xx__xxx_____xxxx == ____xx__xxx_xxxx_xxx____._______xx_x____xxx_x__x) {
                        firstRow = lastRow = token.__x___xxx__x_____xx__x__;
                    } else if (token.___x_x__xx__xxx_____xxxx == ____xx__xxx_xxxx_xxx____.__xx_____xx_________x_x) {
                        firstRow = token.__x___xxx__x_____xx__x__ + 1;
                        lastRow = int.MaxValue;
                    } else if (token.___x_x__xx__xxx_____xxxx == ____xx__xxx_xxxx_xxx____._xxx_x__xx_xxxx_x_x_x_) {
                        lastRow = token.__x___xxx__x_____xx__x__ - 1;
                    }
                }
                // Each token is applied before this check, so a token on the queried row still
                // updates the range. Tokens later in the list are never looked at. For example,
                // with an opener on row 3 and a closer on row 7, row 5 gives the range 4 to 6 and
                // returns true, while row 7 returns false.
                if (token.__x___xxx__x_____xx__x__ >= _xx__x_x_xx_x__xxx) {
                    break;
                }
            }

            return _xx__x_x_xx_x__xxx >= firstRow && _xx__x_x_xx_x__xxx <= lastRow;
        }

        public bool _xx__xx_xx_xxx_x_x__x_x(int ______xx__xx______xx_x) {
            // Only the first tracked token on the exact row decides the answer. Reaching a token
            // on a later row ends the search with false.
            for (int index = 0; index < ___x_____xx_xx_xx_x__x__.Count; index++) {
                ___xx___x___xx_x___x_ token = ___x_____xx_xx_xx_x__x__[index];
                if (token.__x___xxx__x_____xx__x__ == ______xx__xx______xx_x) {
                    return token._x_x_x_xxx_xxx___xxxxx == _x_xx_xx____x__xxx_x___._x_____xx__x__xxx_xx__;
                }
                if (token.__x___xxx__x_____xx__x__ > ______xx__xx______xx_x) {
                    return false;
                }
            }
            return false;
        }

        public void __xxxx__xxxxx__x_x_x__x_(_x__x_xxx_x_x_x_xxxxxx __x__x_x__xxx__xx_x_x_x, _x__x_xxx_x_x_x_xxxxxx ___xxx____x_xx__xx__xxx, out List<int> __x____x_xxxxx_x___x__) {
            // Columns of the two positions are ignored. Rows of __xxx___xxx_x__xx_______ tokens
            // between the two rows, both included, are returned in list order, and a token on a
            // shared row is listed more than once.
            List<___xx___x___xx_x___x_> tokens = ___x_____xx_xx_xx_x__x__.FindAll(
                token => token._x_x_x_xxx_xxx___xxxxx == _x_xx_xx____x__xxx_x___.__xxx___xxx_x__xx_______
            );

            __x____x_xxxxx_x___x__ = new List<int>();
            foreach (___xx___x___xx_x___x_ token in tokens) {
                if (token.__x___xxx__x_____xx__x__ >= __x__x_x__xxx__xx_x_x_x._xxxx__x_x_____x____xx_ &&
                    token.__x___xxx__x_____xx__x__ <= ___xxx____x_xx__xx__xxx._xxxx__x_x_____x____xx_) {
                    __x____x_xxxxx_x___x__.Add(token.__x___xxx__x_____xx__x__);
                }
            }
        }

        /// <summary>
		/// Checks to see whether its tracked objects are currently valid.
		/// </summary>
		/// <value><c>true</c> when they are valid; otherwise, <c>false</c>.</value>
		public bool __xxxx_x_x__x_x_xxx_x__ {
            get {
                // False whenever the disabling flag is set, whatever the helper reports.
                return !_x_xxx__xxx___x__x_x_x__ && __x___xx___x_x__xx_x_xxx._x_xxx_xx_xxx_x_xxxxxxxx;
            }
        }

        /// <summary>
        /// Determines whether this instance is providing a valid model of the
		/// target string.
        /// </summary>
        /// <value><c>true</c> when the model is valid; otherwise, <c>false</c>.
        /// </value>
        public bool _x__xx________xxxx___x_ {
            get {
                // Uses the same disabling-flag guard as the property above, but reads a different
                // helper property.
                return !_x_xxx__xxx___x__x_x_x__ && __x___xx___x_x__xx_x_xxx._x__xx_xx__x___x__x__xx;
            }
        }

        /// <summary>
        /// Determines whether there are active changes in this instance.
        /// </summary>
        /// <value><c>true</c> there are active changes in this instance;
        /// otherwise, <c>false</c>.</value>
        public bool _xx_x__x_x___x_x__x___xx {
            get {
                // Delegates to the helper without checking the disabling flag.
                return __x___xx___x_x__xx_x_xxx.__xxx__xx_____x___x_xxx;
            }
        }

        /// <summary>
        /// Gets the last parameter 0 which was deleted.
        /// </summary>
        /// <value>The last deleted token.</value>
        public string __x_xxx___x_x______x_x__ {
            get {
                // Read straight from the helper object; nothing in this class sets it.
                return __x___xx___x_x__xx_x_xxx.__x_x___xx_xxx___xxx_x_;
            }
        }

        /// <summary>
        /// Processes pending events.
        /// </summary>
        /// <remarks>It is advisable to call this from the same thread which
        /// created this object.</remarks>
        public void _____x_x_xx___x_____xx(_xx__xx_x___xxx__xxxxxxx _xxx___xxxxxx_xx_____xxx, Action<_xx__xx_x___xxx__xxxxxxx> ___x__x_x____x__xx_x___) {
			// When the disabling flag is set the event is dropped, and the callback is never
			// invoked.
			if (_x_xxx__xxx___x__x_x_x__) {
				return;
			}
            __x___xx___x_x__xx_x_xxx._x__x_x___xxx_____x____(_xxx___xxxxxx_xx_____xxx,
                ___x__x_x____x__xx_x___
            );
		}

        /// <summary>
        /// Empties the pending event queues.
        /// </summary>
        /// <remarks>It is advisable to call this from the same thread which
        /// created this object.</remarks>
        public void __xxx____xx__x__xx___xxx() {
            // Unlike the processing methods, this forwards to the helper even when the disabling
            // flag is set.
            __x___xx___x_x__xx_x_xxx.__x_x_x_x_xx__xxx_xx();
        }

        /// <summary>
        /// Processes the root params event.
        /// </summary>
        public void _x_xx__xx_x_xxxx__x___(_xx__xx_x___xxx__xxxxxxx __xx_xx___x__x_x_x___x__, Action<_xx__xx_x___xxx__xxxxxxx> _x_x_x______xx__x_xx_x) {
			// Follows the same guard as the pending-event processing: nothing is forwarded while
			// disabled.
			if (_x_xxx__xxx___x__x_x_x__) {
				return;
			}
            __x___xx___x_x__xx_x_xxx._x_x_xxx___xxx__x__xx_x(__xx_xx___x__x_x_x___x__,
                _x_x_x______xx__x_xx_x
            );
		}

        /// <summary>
        /// Gets the body.
        /// </summary>
        /// <value>The body.</value>
        public string _x___x____x___x___x_____ {
            get;
            private set;
        }

        /// <summary>
        /// Determines whether the specified tag and format exists.
        /// </summary>
        /// <param name="_______x_x______x_x___xx">Object Id.</param>
        public bool _x_x_xx_x_xxx_x___xxx___(Guid _______x_x______x_x___xx) {
            // Checks only the token dictionary, not the marker rows, so it does not prove that a
            // marker row exists for the id.
            return ____xx__xx___x__x_____.ContainsKey(_______x_x______x_x___xx);
        }

		/// <summary>
		/// Gets a unique Id for this token.
		/// </summary>
		/// <returns>The Id parameter 0.</returns>
        /// <param name="_____x_xx___x_xxx__x__x_">Parameter count.</param>
        /// <param name="_xx_x____xxxx__x_xx__xx_">Parameters.</param>
        public Guid _xxx_xx_____x_x_x______(int _____x_xx___x_xxx__x__x_, Guid? _xx_x____xxxx__x_xx__xx_ = null) {
            // The first token ever created becomes a top-level entry. Every later one is placed
            // under the id of the last marker row, found by scanning the rows backward.
            if (____xx__xx___x__x_____.Count == 0) {
                return __xxxxx__xx__xxxxxx_x(null, _____x_xx___x_xxx__x__x_,
                    _xx_x____xxxx__x_xx__xx_
                );
            } else {
                return __xxxxx__xx__xxxxxx_x(_xxx_x____xxx_x__x____x, _____x_xx___x_xxx__x__x_,
                    _xx_x____xxxx__x_xx__xx_
                );
            }
		}

		/// <summary>
		/// Resolves a token Id which may have an invalid value.
		/// </summary>
        /// <param name="___x_xxxxxx_______xx_x_">Parent Id.</param>
        /// <param name="_____xxx_xxx_xxxxxxxx__">Parameter count.</param>
        /// <param name="__xx__xxxxx_x_____x">Parameters.</param>
        public Guid __xxxxx__xx__xxxxxx_x(Guid? ___x_xxxxxx_______xx_x_, int _____xxx_xxx_xxxxxxxx__, 
            Guid? __xx__xxxxx_x_____x = null
        ) {
            // The new token is keyed in the dictionary by its own id before any row is written, so
            // the lookups below can already see it.
            var token = new _xx_xxxx__x_xxxx_____xx_(_____xxx_xxx_xxxxxxxx__,
                __xx__xxxxx_x_____x
            );
			
			____xx__xx___x__x_____.Add(token.__x_xxx_x_x_x_x___x_, token);
			
            // At top level, the marker row is followed by an empty row, and the second list gets
            // one entry per appended row so the two stay parallel.
            if (!___x_xxxxxx_______xx_x_.HasValue) {
                __x__x_x_xx_____xx_xx_x_.Add(
                    string.Format("{0}{1}", '\uF405', token.__x_xxx_x_x_x_x___x_));
                __x__x_x_xx_____xx_xx_x_.Add("");
                _xxx__xxxx_x_x_x_xxxxxxx.Add(new _x_x__xxx_x_xxxxx__x___x(_x_x_____x____x_xx____x._xxxx___xx__xxxxx_x_xxx_, 0, 0));
                _xxx__xxxx_x_x_x_xxxxxxx.Add(new _x_x__xxx_x_xxxxx__x___x(_x_x_____x____x_xx____x._xxxx___xx__xxxxx_x_xxx_, 0, 0));

				// Count - 2 is the index of the marker row just appended, not of the empty row
				// after it.
				__x_x_x_xxx___xxx__x__x_(__x__x_x_xx_____xx_xx_x_.Count - 2);

				// The event reports two rows added from row 0, matching the two rows appended
				// above.
				_x_x___xx___x__x___xxx?.Invoke(this, 
                    new _x_x_xx_____xx___xxx_x(
                        __xx_x__xx_xx__xx___xx_x._x_x_xx_x__x__x_x__xx_x,
                        0, 2, true, true, __xxxxx_xxx__xxxxx_x___.__xx_x_________xx_x___x_,
                        new _xx__xx_x___xxx__xxxxxxx(new _xx__xx___xx__x__xxx_x_())
                    )
                );
            } else {
                // Taken before the insert, which changes the parent's span; the value decides
                // below whether the parent's dirty flag is cleared again.
                var active = _xx____xx_x______x_x__x_(___x_xxxxxx_______xx_x_.Value);

                // Only the parent's end position is used: the child's marker is inserted at the
                // end of the parent's span.
                _____x_x_xxx_xxx____x_(
                    ___x_xxxxxx_______xx_x_.Value, false, out _x__x_xxx_x_x_x_xxxxxx start,
                    out _x__x_xxx_x_x_x_xxxxxx end
                );

				// The parent parameter 0 holds data for the child parameter 0 within the
				// parent parameters delimiters
                _xxxx_____xx_xx___x__(
                    end, __xxxxxxx____x__xx___xx_("\u0091", "") + string.Format("{0}{1}", '\uF405', token.__x_xxx_x_x_x_x___x_) + __xxxxxxx____x__xx___xx_("É", ""),
                    new _xx__xx_x___xxx__xxxxxxx(new _xx__xx___xx__x__xxx_x_()),
                    out bool insertResult, out bool insertExtra
                );

                // The parent's flag is lowered again only when the check made before the insert
                // returned false.
                if (!active) {
                    _x_____xx_x__xx___x___x_(___x_xxxxxx_______xx_x_.Value);
                }
            }

			// A newly created token always starts with its dirty flag cleared, whichever branch
			// created it.
			token._xxxx_xx__xx_x__x__x__x = false;
			
            return token.__x_xxx_x_x_x_x___x_;
        }

		/// <summary>
		/// Gets the tag and format.
		/// </summary>
		/// <returns>The tag and format.</returns>
        /// <param name="___xx_xxx_x_xx_xxx_x_xx">Id of the parameter 0.</param>
        public string ___xx____xxx_x_____xx__x(Guid ___xx_xxx_x_xx_xxx_x_xx) {
            // Passing false keeps the span search going to the end row, which is needed because
            // the whole span's text is read.
            _____x_x_xxx_xxx____x_(___xx_xxx_x_xx_xxx_x_xx, false, out _x__x_xxx_x_x_x_xxxxxx start,
                out _x__x_xxx_x_x_x_xxxxxx end
            );
            string text = _____x___x_x_x_x__x_x__(start, end, true);
            return __xxxx_x___x_x__x_x_____(text);
		}

        /// <summary>
        /// Gets the parameter 0 without tag, format or dynamic fields.
        /// </summary>
        /// <returns>The content.</returns>
        /// <param name="_xxxx_x__x__x__xxx_x_x">Parameter 0.</param>
        public string __xxxx_x____x_xx____xx_(_x__x_xxx_x_x_x_xxxxxx _xxxx_x__x__x__xxx_x_x) {
            // Returns the content text only when the position lies inside a content match;
            // otherwise a fixed string built by the helper is returned.
            if (__x____x__x_______x_xxxx(_xxxx_x__x__x__xxx_x_x, out _xx_xx__x_xxxx___xxx___x parameterInfo)) {
                return _____x___x_x_x_x__x_x__(parameterInfo._x_xxx___xx_xx___x__x__x, 
                    parameterInfo.__xxxxx__xx_xxxx_x__xxx_, 
                    false);
            }

            return __xxxxxxx____x__xx___xx_("", "ÈA'Nwæ\u0097Z·");
        }

        /// <summary>
        /// Gets the id of the sub-parameters of a given parameter 0.
        /// </summary>
        /// <returns>The parameter.</returns>
        /// <param name="_x_x___x____xxxxxx_x_x__">Parent parameter 0 Id.</param>
        public List<_x__x_xxx_x_x_x_xxxxxx> __xxxx_xxx__x___xx_xx_x(Guid _x_x___x____xxxxxx_x_x__) {
            var result = new List<_x__x_xxx_x_x_x_xxxxxx>();

            _____x_x_xxx_xxx____x_(_x_x___x____xxxxxx_x_x__, false, out _x__x_xxx_x_x_x_xxxxxx start, 
                out _x__x_xxx_x_x_x_xxxxxx end
            );
            for (int row = start._xxxx__x_x_____x____xx_; row <= end._xxxx__x_x_____x____xx_; ++row) {
                string segment = _x_xxxx__xxx_x____xxxx__(row);
                int startIndex = -1;

                do {
                    // Searching from startIndex + 1 starts at column 0 on the first pass, because
                    // startIndex begins at -1.
                    startIndex = segment.IndexOf('\uF407', startIndex + 1);
                    if (startIndex == -1) {
                        break;
                    }
                    result.Add(new _x__x_xxx_x_x_x_xxxxxx(row, startIndex));
                    startIndex = segment.IndexOf('\uF407', startIndex + 1);
                    // A row with an odd number of these characters throws, and the row number is
                    // part of the message.
                    if (startIndex == -1) {
                        throw new Exception(__xxxxxxx____x__xx___xx_("", "\u0082ý\u009E,c¬Â") + string.Format("{0}",
                            row)
                        );
                    }
                } while (true);
            }

            return result;
		}

		/// <summary>
		/// Sets the columns.
		/// </summary>
        /// <param name="_xxxx____xx____x__x_xx">Parameter 0 Id.</param>
		/// <param name="____xxx_x__xx_xx_x__x_x">Columns.</param>
        public void ___xxxxxxx___x_x__xxxx(Guid _xxxx____xx____x__x_xx,
            string ____xxx_x__xx_xx_x__x_x) {
            // The whole replace runs under the lock, so the removal, insert, and end-row shift
            // happen as one step for callers that use the same lock object.
            lock (_x_xx__xx_x_x__xxx__x__)
            {
                // A null text is treated as empty, which simply removes the current span content.
                if (____xxx_x__xx_xx_x__x_x == null) {
                    ____xxx_x__xx_xx_x__x_x = "";
                }

                _____x_x_xxx_xxx____x_(_xxxx____xx____x__x_xx, false, 
                    out _x__x_xxx_x_x_x_xxxxxx fromStart, out _x__x_xxx_x_x_x_xxxxxx fromEnd
                );

                // The old content is removed before the new text is inserted at the former start,
                // so the start position stays valid for the insert.
                __xxx__x_x_x__x__x____x_(fromStart, fromEnd, __xxxxx_xxx__xxxxx_x___.__xx_x_________xx_x___x_,
                    new _xx__xx_x___xxx__xxxxxxx(new _xx__xx___xx__x__xxx_x_()), out bool removeResult, false
                );

				// Both strings are built by the helper before the replacement is applied.
				____xxx_x__xx_xx_x__x_x = ____xxx_x__xx_xx_x__x_x.Replace(__xxxxxxx____x__xx___xx_("\\R", "äOa»"), __xxxxxxx____x__xx___xx_("º", "8\u0086¥Lö«q"));
				
				_xxxx_____xx_xx___x__(fromStart, ____xxx_x__xx_xx_x__x_x,
                    new _xx__xx_x___xxx__xxxxxxx(new _xx__xx___xx__x__xxx_x_()),
                    out bool insertResult, out bool insertExtra
                );

                __xxx_x___xxx___xx_xx_x_(_xxxx____xx____x__x_xx);
				// Clears the dirty flag after the insert, so the change does not leave the token
				// marked.
				____xx__xx___x__x_____[_xxxx____xx____x__x_xx]._xxxx_xx__xx_x__x__x__x = false;

				__x___xx___x_x__xx_x_xxx._xx_xxxx___xx__xxxxx_(fromStart, fromEnd);

                // The span is looked up again because the insert may have moved the end row; the
                // previous end is kept in fromEnd for the comparison.
                _____x_x_xxx_xxx____x_(_xxxx____xx____x__x_xx, false, 
                    out _x__x_xxx_x_x_x_xxxxxx localStart, out _x__x_xxx_x_x_x_xxxxxx localEnd
                );

                // For example, if the span ended on row 10 before the change and on row 12 after
                // it, rows after the change are shifted by 2.
                int delta = localEnd._xxxx__x_x_____x____xx_ - fromEnd._xxxx__x_x_____x____xx_;
				
				if (delta != 0) {
					__x___xx___x_x__xx_x_xxx._xxxx_x_xx____x__xxx(fromStart, delta);
				}
			}
        }

		/// <summary>
		/// Gets the fixed part of the token.
		/// </summary>
		/// <returns>The token.</returns>
        /// <param name="_x_xx__xxxxxx___x___x_x_">Parameter 0 Id.</param>
        public _x__x_xxx_x_x_x_xxxxxx _xx__xx___xxx_xxxxx__(Guid _x_xx__xxxxxx___x___x_x_) {
            // Passing true stops at the marker, so only the start, the row after the marker at
            // column 0, is filled in; the end keeps its default value.
            _____x_x_xxx_xxx____x_(_x_xx__xxxxxx___x___x_x_, true, out _x__x_xxx_x_x_x_xxxxxx fixed_,
                out _x__x_xxx_x_x_x_xxxxxx end
            );

            return fixed_;
		}

        /// <summary>
        /// Gets the end.
        /// </summary>
        /// <param name="__x_xx_xxxxx__xxxxxx_x_x">Parameter 0 Id.</param>
        public _x__x_xxx_x_x_x_xxxxxx ___x______x__x__x__xxx_x(Guid __x_xx_xxxxx__xxxxxx_x_x) {
            // Passing false is required: a search that stops early leaves the end at its default
            // value.
            _____x_x_xxx_xxx____x_(__x_xx_xxxxx__xxxxxx_x_x, false, out _x__x_xxx_x_x_x_xxxxxx start,
                out _x__x_xxx_x_x_x_xxxxxx end
            );

            return end;
        }
        /// <summary>
        /// Gets the start and end of the token.
        /// </summary>
        /// <param name="__xx__xx___xx_x_x__xx">Parameter 0 Id.</param>
        /// <param name="___xxx__x_xx__x_xx____xx">Whether to stop once the start is found.</param>
        /// <param name="_x__xxx__x__xx__xxx___x">[out] Start.</param>
        /// <param name="_xx_xxxxxxx__x___x__x__">[out] End.</param>
        public void _____x_x_xxx_xxx____x_(Guid __xx__xx___xx_x_x__xx, bool ___xxx__x_xx__x_xx____xx, 
            out _x__x_xxx_x_x_x_xxxxxx _x__xxx__x__xx__xxx___x, 
            out _x__x_xxx_x_x_x_xxxxxx _xx_xxxxxxx__x___x__x__
        ) {
            // Both outputs begin at the default position, so with stop-early set the end is never
            // filled in.
            int token = -1;
            int end = -1;

            _x__xxx__x__xx__xxx___x = _xx_xxxxxxx__x___x__x__ = 
                _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx;

			for (int parameter0 = 0; parameter0 < __x__x_x_xx_____xx_xx_x_.Count; parameter0++) {
                if (__x__x_x_xx_____xx_xx_x_[parameter0].Length == _xx_xx____xxxx_x__x___x &&
                    __x__x_x_xx_____xx_xx_x_[parameter0][0] == 62469) {
                    var Id = new Guid(__x__x_x_xx_____xx_xx_x_[parameter0].Substring(1));
                    if (Id == __xx__xx___xx_x_x__xx) {
                        // A second marker with the same id throws instead of being ignored, so ids
                        // must be unique among the rows.
                        if (token == -1) {
							token = parameter0;

                            _x__xxx__x__xx__xxx___x = new _x__x_xxx_x_x_x_xxxxxx(parameter0 + 1, 0);

                            if (___xxx__x_xx__x_xx____xx) {
                                return;
                            }
                        } else {
                            throw new Exception(__xxxxxxx____x__xx___xx_("\u0014\".\t\u0005\u0010\u001Bõí¯åøÇßÛÖ®ç§±ü", "") + string.Format("{0}", Id) + __xxxxxxx____x__xx___xx_("Zàü¯", "") + string.Format("{0}", parameter0));
                        }
                    } else if (token != -1) {
                        end = parameter0 - 1;
                        break;
                    }
                }
            }
			
            // With no later marker the span runs to the last row. If the target marker is itself
            // the last row, the end is the marker row while the start is one row past it.
            if (end == -1) {
                end = __x__x_x_xx_____xx_xx_x_.Count - 1;
            }

            // Checked before the end row is read, so an empty row list or an unknown id throws
            // here instead of failing on the row lookup.
            if (token == -1) {
                throw new Exception(__xxxxxxx____x__xx___xx_("ExG_[V.g :(C\u000C\u001E\r\u0011â\u00AD", "ç\u0080\u0004©") + string.Format("{0}", __xx__xx___xx_x_x__xx));
            }
			
			// The end column is the length of the end row, so the span covers that row in full.
			// For example, with rows M(A), "x", "y", M(B), id A gives start (1,0) and end (2,1).
			_xx_xxxxxxx__x___x__x__ = new _x__x_xxx_x_x_x_xxxxxx(end, __x__x_x_xx_____xx_xx_x_[end].Length);
		}

        /// <summary>
		/// Gets the parameter 0 id which holds the specified row.
		/// </summary>
        /// <param name="_____x_x__x______xx_x___">Row.</param>
        public Guid _x_xxx__xxx____x_x__xx__(int _____x_x__x______xx_x___) {
			Guid? result = null;
			
			// Returns the id of the last marker at or before the row; a row that is itself a
			// marker belongs to that marker. For example, with markers A on row 0 and B on row 5,
			// row 3 gives A and rows 5 or 8 give B.
			for (int parameter0 = 0; parameter0 < __x__x_x_xx_____xx_xx_x_.Count; parameter0++) {
                if (__x__x_x_xx_____xx_xx_x_[parameter0].Length == _xx_xx____xxxx_x__x___x &&
                    __x__x_x_xx_____xx_xx_x_[parameter0][0] == 62469) {
                    if (_____x_x__x______xx_x___ < parameter0) {
                        // A row that comes before the first marker has no owner, so it throws.
                        if (!result.HasValue) {
                            throw new Exception(__xxxxxxx____x__xx___xx_("3ë«áüÃÓÇÚÒã£µø»\u008F\u009E\u0097\u0094uoc}{\u0006OQ]-;5w", "¯bØ\u0092o'") + string.Format("{0}", _____x_x__x______xx_x___));
                        }
						return result.Value;
					}
					result = new Guid(__x__x_x_xx_____xx_xx_x_[parameter0].Substring(1));
                }
            }

			// Throws when there are no marker rows at all.
			if (!result.HasValue) {
                throw new Exception(__xxxxxxx____x__xx___xx_("", "´ÓêÍ\u000B38\u0003,"));
            }
			
            return result.Value;
        }

		/// <summary>
		/// Gets the parameter 0 id which holds the specified start.
		/// </summary>
        /// <param name="__x____xxxxx_x___x_xx_x_">Start.</param>
        public Guid _x_xxx__xxx____x_x__xx__(_x__x_xxx_x_x_x_xxxxxx __x____xxxxx_x___x_xx_x_) {
            // Only the row is used; the column has no effect on which id is returned.
            return _x_xxx__xxx____x_x__xx__(__x____xxxxx_x___x_xx_x_._xxxx__x_x_____x____xx_);
        }

		/// <summary>
		/// Gets the id of the first sub-parameter.
		/// </summary>
        public Guid __x_x_x_xx_xx_x____xxx {
			get {
                // Row 0 must itself be a marker row; any other first row throws rather than
                // searching further down.
                if (__x__x_x_xx_____xx_xx_x_[0].Length != _xx_xx____xxxx_x__x___x ||
                    __x__x_x_xx_____xx_xx_x_[0][0] != 62469
                ) {
                    throw new Exception(__xxxxxxx____x__xx___xx_("¬\u0098\u008Ass.fy@^XWQf$'{\u000C\u0006\u0004W\u001AàêúôÄÌ", ""));
                }

                return new Guid(__x__x_x_xx_____xx_xx_x_[0].Substring(1));
            }
        }
		
		/// <summary>
		/// Gets the id of the last sub-parameter.
		/// </summary>
		/// <value>The id.</value>
		public Guid _xxx_x____xxx_x__x____x {
			get {
				// Searches from the last row backward and returns the first marker found, which is
				// the parent used by the token creation method once the dictionary is non-empty.
				for (int parameter0 = __x__x_x_xx_____xx_xx_x_.Count - 1; parameter0 >= 0; --parameter0) {
                    if (__x__x_x_xx_____xx_xx_x_[parameter0].Length == _xx_xx____xxxx_x__x___x &&
                        __x__x_x_xx_____xx_xx_x_[parameter0][0] == 62469
                    ) {
                        return new Guid(__x__x_x_xx_____xx_xx_x_[parameter0].Substring(1));
                    }
                }

                // Throws when no marker row exists at all.
                throw new Exception(__xxxxxxx____x__xx___xx_("QEXF\u00193\"-!5\u000C\u0004Q\u0011\u000C¦ãûï\u0082ÍÕÑ×«©·", ""));
            }
		}
		
        /// <summary>
		/// Sets the tag and format.
		/// </summary>
        /// <param name="___xxx_xx_x__x___xxxx">Object Id.</param>
		/// <param name="__x___x_x_x_xxx_xxxxx__x">Tag and Format.</param>
        public void _xxx____x_x____xx__x(Guid ___xxx_xx_x__x___xxxx, string __x___x_x_x_xxx_xxxxx__x) {
            // Like the other accessors below, this indexes the dictionary directly, so the id must
            // already be registered.
            ____xx__xx___x__x_____[___xxx_xx_x__x___xxxx]._x_xx__xx__x_x__xxx_____ = __x___x_x_x_xxx_xxxxx__x;
		}
		
        /// <summary>
		/// Gets the Tag and Format.
		/// </summary>
        /// <param name="_xxx_x_xx________xxxx__x">Object Id.</param>
        public string __xxxxx_xxxx__xx_xx__x_x(Guid _xxx_x_xx________xxxx__x) {
            return ____xx__xx___x__x_____[_xxx_x_xx________xxxx__x]._x_xx__xx__x_x__xxx_____;
		}
		
		/// <summary>
		/// Sets whether to preserve the text that falls between this parameter's
		/// delimiters when this token is unlinked and all its children are removed.
		/// </summary>
        /// <param name="_xxx__xx___xx__x_____x_">Object Id.</param>
        public void ___xxx_x__x_xxx__xx__(Guid _xxx__xx___xx__x_____x_, bool _______x_x__xx_x_x_x__x_) {
            // Only stores the flag on the token entry; nothing in these methods reads it except
            // the matching getter.
            ____xx__xx___x__x_____[_xxx__xx___xx__x_____x_]._x____x__xxxxx_x_xxx_xxx = _______x_x__xx_x_x_x__x_;
		}

		/// <summary>
		/// Sets whether to include the content of the delimiters as text in the
		/// top-level preceding segment, when toplevel parameters are toggled.
		/// </summary>
        /// <param name="__x_x___x__________xx_">Object Id.</param>
        public void ___x___xxxxxxx_x_xxx_x(Guid __x_x___x__________xx_, bool ___x_xx_x_xxx_____xx_) {
            // Stored on the entry only; nothing in these methods reads it back.
            ____xx__xx___x__x_____[__x_x___x__________xx_].___x__x__x_x__xx_xxxx__x = ___x_xx_x_xxx_____xx_;
		}

		/// <summary>
		/// Gets whether this token preserves the text delimited by its delimiters
		/// parameter 0 when this token is unlinked and all its children are removed.
		/// </summary>
        /// <param name="_xxxxxx____xxx_x_xxx_">Object Id.</param>
        public bool _x__x__x_xx_x_xx_xxx____(Guid _xxxxxx____xxx_x_xxx_) {
            return ____xx__xx___x__x_____[_xxxxxx____xxx_x_xxx_]._x____x__xxxxx_x_xxx_xxx;
		}

		/// <summary>
		/// Sets a flag of the token.
		/// </summary>
        /// <param name="__xx___x__xx_x___xx_____">Object Id.</param>
        public void _xxx___xxx___x_xxxxx_x_x(Guid __xx___x__xx_x___xx_____, bool _x_x__xx____xx_x__xx____) {
            // Paired with the getter that follows, which returns this value unchanged.
            ____xx__xx___x__x_____[__xx___x__xx_x___xx_____]._xxx__xxx__xxx__xxxxxxx = _x_x__xx____xx_x__xx____;
		}

		/// <summary>
		/// Gets the flag set by <see cref="_xxx___xxx___x_xxxxx_x_x"/>.
		/// </summary>
        /// <param name="____x_x__xxxx_xx______xx">Object Id.</param>
        public bool _xxx__x_xx____xxxx__x__x(Guid ____x_x__xxxx_xx______xx) {
            return ____xx__xx___x__x_____[____x_x__xxxx_xx______xx]._xxx__xxx__xxx__xxxxxxx;
		}
		
		/// <summary>
		/// Sets a numeric value of the token.
		/// </summary>
        /// <param name="__x____x_xxx_xx___xx">Object Id.</param>
        public void __x_x_x_xx__xx_xx_xx_xx_(Guid __x____x_xxx_xx___xx, double __xxx__xxxxx__xx__xx) {
            // Stored on the token entry; nothing in these methods reads it back.
            ____xx__xx___x__x_____[__x____x_xxx_xx___xx]._xx_x___x_x__xxx_xx__ = __xxx__xxxxx__xx__xx;
        }
        #endregion
    }
}
