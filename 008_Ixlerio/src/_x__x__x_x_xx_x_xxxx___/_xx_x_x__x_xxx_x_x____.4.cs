/*
 * The methods of this partial class read a range's lines with __xxx_x__xxx_xxxx__xxxxx and turn
 * them back into text with _x_xx__x__xxx__xx_x_xx__. __x_xx___xx_x___x_______ edits one edge of
 * the range: it removes the item next to the range, or, at a line start, resets one line property
 * or merges two lines. _x___x_xx__xxx___x__ works out the join flags, runs that edit and passes
 * the text and a wider index span to _x_____xx__xxxx_xx___. ___xx_x_xx_x_xx__xxxxx_ builds text
 * for a range after MergeItemStyle rewrites groups of matching items to take the properties their
 * neighbours share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using _x_xx__x__xxxxxx_x__x_x__x;
using _xx__xxx______x____x_x_xx_;
using _xx__xx__x___x__xxx_x__;
using _xx___x_x___x_x__x_xx_x_;
using _xx____xx__xxx_x__xxx__;
using _x_x___x_xx_x__xx_xxx_x;
using _x___xx_________xx__x_x_;
using _x_xxxx_xxxxxx__xxxx__xx;
using WelreLio.______x__xxx_x__x__xx_x;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___;
public partial class _xx_x_x__x_xxx_x_x____ {
	/// <summary>
	/// joinBefore and joinAfter gate merges with lines[IndexOf(line) ∓ 1], so they must only be
	/// true when that neighbour line is in the list; backward picks the start edge, otherwise the
	/// end edge.
	/// </summary>
	internal string __x_xx___xx_x___x_______(_xxx___xxxx__xx_xx_____ range, out _xxx___xxxx__xx_xx_____ resultRange, bool joinBefore, bool joinAfter, bool backward) {
		// For this case the callback ignores the caller's join flags, recomputes them one position
		// outside the organizer's own range, and calls this method again on
		// organizer.__xxx__xx__xx_xxx__x_xx.
		if (_x___xxxx_xx_x___xx____._x_xx_xxx_____xx__xxx___(range._____xx_xxxxx__x_xxx, range._xxx_x______x_x__x_x__)) {
			return __x___x_xxx_xx___xxx(range, out resultRange, organizer => {
				joinBefore = !organizer.____xx___xx_x_xxx___xx__
					.__xx____x__xx_xxx_x__x_(organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___ - 1, false);
				joinAfter = !organizer.____xx___xx_x_xxx___xx__
					.__xx____x__xx_xxx_x__x_(organizer._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___ + 1, false);
				var text = organizer.__xxx__xx__xx_xxx__x_xx.__x_xx___xx_x___x_______(
						organizer._x_x__x___xx___xxx___xx_,
						out _xxx___xxxx__xx_xx_____ innerRange,
						joinBefore,
						joinAfter,
						backward);
				return new _xx_x_x__x_xxx_x_x____._xxx__xx_x___x_x_x___x_ { ___x__x_xxx_xx_xx_____x_ = text, _xx_xx___x__xx_x_xxx_x_x = innerRange };
			}, true);
		}
		var lines = this.__xxx_x__xxx_xxxx__xxxxx(range, joinBefore, joinAfter, false);
		// This is called again after every merge, because removing a line changes both the line
		// reference and the indices.
		this.__x_xxx_x_x_x__xx___x__(lines, out var line, out var endLine, out var startIndex, out var endIndex);
		// With this flag set, no item is removed: the line may get a new property object, and the
		// list is rewritten by __x_______xxx_xx___x___x.
		if (range._x__x__xx____xx_xxx_xx_x) {
			if (this._x__x_xxx_x______x_x__x_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx == 0 && !this._x__x_xxx_x______x_x__x_.____xxx__xxx_xx__xxxx) {
				line._xxxxxxx_xxxxx_x__x_x__x = new _xx__x_x___x_x___x_____ { _xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx._xx___xx___x__xx_x_x__x };
			}
			lines = this.__x_______xxx_xx___x___x(lines);
		}
		else {
			var removeSeparator = true;
			// At index 0 there is no item before the range, so each call applies just the first
			// branch of this ladder whose condition holds, and merges with the previous line only
			// when every earlier branch fails. For example, __xx__xxxxx__x__x_xxx_ at 2 takes two
			// calls before the next counter is lowered.
			if (startIndex == 0 && backward) {
				removeSeparator = false;
				if (line._xxxxxxx_xxxxx_x__x_x__x.____x__xxxxxxxx______x) {
					line._xxxxxxx_xxxxx_x__x_x__x.__xxxxxx___x_xxxx__x_x_x = ___xxxx_xx_xx_xx_xxxxx_._____x_xxx_x____xxx;
				}
				else if (line._xxxxxxx_xxxxx_x__x_x__x._x___x___x_____xx___xx__) {
					line._xxxxxxx_xxxxx_x__x_x__x.____x___xxx__xx___xx = 0;
				}
				else if (line._xxxxxxx_xxxxx_x__x_x__x._x____x_x__x_xxx_x__xxx) {
					line._xxxxxxx_xxxxx_x__x_x__x._x____x_x__x_xxx_x__xxx = false;
				}
				else if (line._xxxxxxx_xxxxx_x__x_x__x.__xx_____xxx_xxxx_x_xx__ != _x____xx__x__xx_xxx_xxx.Default) {
					line._xxxxxxx_xxxxx_x__x_x__x.__xx_____xxx_xxxx_x_xx__ = _x____xx__x__xx_xxx_xxx.Default;
				}
				else if (line._xxxxxxx_xxxxx_x__x_x__x.__xx__xxxxx__x__x_xxx_ != 0) {
					line._xxxxxxx_xxxxx_x__x_x__x.__xx__xxxxx__x__x_xxx_--;
				}
				else if (line._xxxxxxx_xxxxx_x__x_x__x._xx_x____x_x__x_x__ != 0) {
					line._xxxxxxx_xxxxx_x__x_x__x._xx_x____x_x__x_x__--;
				}
				else {
					var kind = line._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__;
					if (kind != default(__x___x_xx__x__xxx_xxxxx) && kind != __x___x_xx__x__xxx_xxxxx.___xxxx_xx_xxx_____x___x && line._x_xxxxx_xxx_xxxx____xxx) {
						line._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx._xx___xx___x__xx_x_x__x;
					}
					else if (joinBefore) {
						// If IndexOf(line) were 0, this index would be -1 and throw.
						var previous = lines[lines.IndexOf(line) - 1];
						var previousHasMarker = previous._xx____xx____xxxx__.Any(item => item.__xx____xxxx_x_x__x____x);
						var previousIsEmpty = previous._xx____xx____xxxx__.Count == 0;
						var lineHasMarker = line._xx____xx____xxxx__.Any(item => item.__xx____xxxx_x_x__x____x);
						var previousHasPrefix = previous._xx____xx____xxxx__.Any(item => item._xxx_x_xxx__xx_xxx_xx_xx);
						var previousHasSuffix = previous._xx____xx____xxxx__.Any(item => item._xxx_xx___xx__xx_xxx_x_x);
						if (!(line._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___ && previousHasMarker)) {
							if (!lineHasMarker || !previous._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___ && previousIsEmpty) {
								var lineHasPrefix = line._xx____xx____xxxx__.Any(item => item._xxx_x_xxx__xx_xxx_xx_xx);
								var lineHasSuffix = line._xx____xx____xxxx__.Any(item => item._xxx_xx___xx__xx_xxx_x_x);
								// Before joining onto a non-empty previous line, only the first
								// prefix item is dropped, or, if there is none, the first suffix
								// item.
								if ((lineHasPrefix || lineHasSuffix) && !previousIsEmpty) {
									if (lineHasPrefix) {
										line._xx____xx____xxxx__.Remove(line._xx____xx____xxxx__.First(item => item._xxx_x_xxx__xx_xxx_xx_xx));
									}
									else {
										line._xx____xx____xxxx__.Remove(line._xx____xx____xxxx__.First(item => item._xxx_xx___xx__xx_xxx_x_x));
									}
								}
								if (!previousHasMarker) {
									// An empty previous line takes a copy of the current line's
									// property object, so the merged line keeps the current line's
									// settings.
									if (previous._xx____xx____xxxx__.Count == 0) {
										previous._xxxxxxx_xxxxx_x__x_x__x = new _xx__x_x___x_x___x_____(line._xxxxxxx_xxxxx_x__x_x__x);
									}
									previous.___xx___xx___x_x___x__xx(previous._xx____xx____xxxx__.Count, line._xx____xx____xxxx__);
									lines.Remove(line);
								}
							}
						}
						// The line was merged away, so removal is turned back on and the indices
						// are worked out again on the merged list.
						if ((previousHasPrefix || previousHasSuffix) && !lines.Contains(line)) {
							removeSeparator = true;
							this.__x_xxx_x_x_x__xx___x__(lines, out line, out endLine, out startIndex, out endIndex);
						}
					}
				}
			}
			// Going forward, no item is removed when the range ends on the last item or the line
			// has a marker item; the next line may be merged in instead.
			if (!backward) {
				var lineHasMarker = line._xx____xx____xxxx__.Any(item => item.__xx____xxxx_x_x__x____x);
				// For example, with 5 items and endIndex 4, RemoveAt(endIndex + 1) would be out of
				// range.
				if (line._xx____xx____xxxx__.Count - 1 == endIndex || lineHasMarker) {
					removeSeparator = false;
					if (joinAfter) {
						var next = lines[lines.IndexOf(line) + 1];
						var nextHasMarker = next._xx____xx____xxxx__.Any(item => item.__xx____xxxx_x_x__x____x);
						// The merge is skipped when the next line has a marker item and the
						// current line has _x___x_x___xxx_xx___ or lacks _x_xxxxx_xxx_xxxx____xxx.
						if (!((line._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___ || !line._x_xxxxx_xxx_xxxx____xxx) && nextHasMarker)) {
							if (!lineHasMarker || !next._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___ && next._xx____xx____xxxx__.Count <= 0) {
								if (line._x_xxxxx_xxx_xxxx____xxx) {
									line._xxxxxxx_xxxxx_x__x_x__x = new _xx__x_x___x_x___x_____(next._xxxxxxx_xxxxx_x__x_x__x);
								}
								line.___xx___xx___x_x___x__xx(line._xx____xx____xxxx__.Count, next._xx____xx____xxxx__);
								lines.Remove(next);
							}
						}
						var nextHasPrefix = next._xx____xx____xxxx__.Any(item => item._xxx_x_xxx__xx_xxx_xx_xx);
						var nextHasSuffix = next._xx____xx____xxxx__.Any(item => item._xxx_xx___xx__xx_xxx_x_x);
						// This runs whether or not next was merged.
						if (nextHasPrefix || nextHasSuffix) {
							removeSeparator = true;
							this.__x_xxx_x_x_x__xx___x__(lines, out line, out endLine, out startIndex, out endIndex);
						}
					}
				}
			}
			// For example, going backward with startIndex 3 removes item 2.
			if (removeSeparator) {
				if (backward) {
					line._xx____xx____xxxx__.RemoveAt(startIndex - 1);
				}
				else {
					line._xx____xx____xxxx__.RemoveAt(endIndex + 1);
				}
			}
		}
		// resultRange is filled by the same call that renders the lines.
		return string.Join(__x_x________xx_xx__x("%", "Kì¿7ON[J£"), this._x_xx__x__xxx__xx_x_xx__(lines, out resultRange));
	}
	/// <summary>
	/// A side is joined only when the position just outside the range fails both static checks.
	/// </summary>
	internal void _x___x_xx__xxx___x__(_xxx___xxxx__xx_xx_____ range, bool backward = true, bool selectResult = false) {
		var joinBefore = !_x___xxxx_xx_x___xx____.__xx____x__xx_xxx_x__x_(range._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___ - 1, false) && !_x___xxxx_xx_x___xx____._x_____xxx_xx__x__x__xx(range._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___ - 1);
		var joinAfter = !_x___xxxx_xx_x___xx____.__xx____x__xx_xxx_x__x_(range._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___ + 1, false) && !_x___xxxx_xx_x___xx____._x_____xxx_xx__x__x__xx(range._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___ + 1);
		var text = this.__x_xx___xx_x___x_______(range, out _xxx___xxxx__xx_xx_____ resultRange, joinBefore, joinAfter, backward);
		int startIndex, endIndex;
		if (_x___xxxx_xx_x___xx____._x_xx_xxx_____xx__xxx___(range._____xx_xxxxx__x_xxx, range._xxx_x______x_x__x_x__)) {
			// These variables have to be the same for BeforeCell = AfterCell, by putting after or before a cell it as the same result with nicer output.
			startIndex = endIndex = range._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___;
		}
		else {
			// Each joined side widens the span by one; for example, start 4, end 6, joinBefore
			// true and joinAfter false give 3 and 6.
			startIndex = joinBefore ? range._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___ - 1 : range._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___;
			endIndex = joinAfter ? range._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___ + 1 : range._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___;
		}
		this._x_____xx__xxxx_xx___(text, resultRange, startIndex, endIndex, selectResult);
	}
	internal string ___xx_x_xx_x_xx__xxxxx_(_xxx___xxxx__xx_xx_____ range) {
		if (_x___xxxx_xx_x___xx____._x_____xxx_xx__x__x__xx(range._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___)) {
			// For every part except the last, the text is replaced by the organizer's own result
			// for that part and has one string substituted; the last part is kept as it is.
			var parts = _xx_x__xx_x_xxxxx__x_xx._x_x_xx_______x___x___x_(_x___xxxx_xx_x___xx____._xx_xxx__x_xx_x_x___x_(range._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___), false);
			for (var i = 0; i < parts.Length - 1; i++) {
				var part = _xx_x__xx_x_xxxxx__x_xx._x_x_x__x_xxxx_xx__x__x_(parts[i], null);
				__x_x___xx__x_x_x__x___._x_x__x_x_x__x_x__xxx(part, false, organizer => {
					part = organizer.__xxx__xx__xx_xxx__x_xx.___xx_x_xx_x_xx__xxxxx_(organizer._x_x__x___xx___xxx___xx_);
				});
				part = part.Replace(__x_x________xx_xx__x("\u001B", "@\u0013fWÁñ\u009Ené"), _xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_);
				parts[i] = part;
			}
			return string.Join(__x_x________xx_xx__x("®", ""), parts);
		}
		var lines = this.__xxx_x__xxx_xxxx__xxxxx(range, false, false, false);
		var builder = new StringBuilder();
		foreach (var line in lines) {
			// These lines are not rendered; their text comes from _xx_xxx__x_xx_x_x___x_, with
			// newlines only between lines.
			if (line._x_xxxxx_xxx_xxxx____xxx) {
				if (builder.Length > 0) {
					builder.Append('\n');
				}
				builder.Append(_x___xxxx_xx_x___xx____._xx_xxx__x_xx_x_x___x_(line.______xx_xxxxx_x___x_xxx));
				continue;
			}
			// before stays null for a group that starts at the line's first item.
			__xxxxxx___x____xx_x_ before = null;
			__xxxxxx___x____xx_x_ previous = null;
			var group = new List<__xxxxxx___x____xx_x_>();
			foreach (var item in line._xx____xx____xxxx__) {
				if (item._x_x_xxxxxxxxxxxx_____x.HasValue && WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._____xxx____x______xx_x(item._x_x_xxxxxxxxxxxx_____x.Value)) {
					if (group.Count == 0) {
						before = previous;
					}
					group.Add(item);
				}
				else if (group.Count > 0 && !group[0]._xxx___xx_x___x_x_x_x_) {
					var after = item;
					// If there is no item before the group, the items are only reset. Otherwise
					// MergeItemStyle runs only when at least one _x__x_xxx_x______xxx check fails,
					// so a group that already matches both neighbours stays as it is.
					if (before is null || after is null) {
						foreach (var groupItem in group) {
							groupItem.__xxxxxx___x___xxxx__x__();
						}
					}
					else if (!before._x__x_xxx_x______xxx(group[0])
						|| !after._x__x_xxx_x______xxx(group[group.Count - 1])
						|| !group[0]._x__x_xxx_x______xxx(group[group.Count - 1])) {
						foreach (var groupItem in group) {
							this.MergeItemStyle(groupItem, before, after);
						}
					}
					group.Clear();
				}
				previous = item;
			}
			// A group that reaches the end of the line has no after neighbour, so its items are
			// only reset.
			if (group.Count > 0 && !group[0]._xxx___xx_x___x_x_x_x_) {
				foreach (var groupItem in group) {
					groupItem.__xxxxxx___x___xxxx__x__();
				}
			}
			if (builder.Length > 0) {
				builder.Append('\n');
			}
			builder.Append(this._x_xx__x__xxx__xx_x_xx__(
				new List<_xxxx_xxxx_xxx__x_xx_xxx> {
					line
				}, out _
			)[0]);
		}
		return builder.ToString();
	}
	/// <summary>
	/// After the reset, each flag is true only when both neighbours have it, and other values are
	/// copied from before only when before and after are equal.
	/// </summary>
	private void MergeItemStyle(__xxxxxx___x____xx_x_ target, __xxxxxx___x____xx_x_ before, __xxxxxx___x____xx_x_ after) {
		if (target == null || before == null || after == null) {
			throw new Exception(__x_x________xx_xx__x("ÛûùÛÚÔÛË£©ôµ\u0097\u0085\u009C×\u0098i\u007FyzV]US\u001E*.9?\u0002\u001CA", "\nìæ°h"));
		}
		target.__xxxxxx___x___xxxx__x__();
		target.__x_xxxx_xx_x_x__x_x__xx = before.__x_xxxx_xx_x_x__x_x__xx && after.__x_xxxx_xx_x_x__x_x__xx;
		target._xxx_x_x__xx_x___x__xx__ = before._xxx_x_x__xx_x___x__xx__ && after._xxx_x_x__xx_x___x__xx__;
		target._xxx_x_xxxxx__x__x_____ = before._xxx_x_xxxxx__x__x_____ && after._xxx_x_xxxxx__x__x_____;
		target.__x_xxxxx__xx_____x_xx_ = before.__x_xxxxx__xx_____x_xx_ && after.__x_xxxxx__xx_____x_xx_;
		target.___xx__xx____xx_x_xx__xx = before.___xx__xx____xx_x_xx__xx && after.___xx__xx____xx_x_xx__xx;
		target._xxx__xx_xx_x_xx__x_x = before._xxx___xx_x___x_x_x_x_ && after._xxx___xx_x___x_x_x_x_ ? __x_x________xx_xx__x("0", "pã-Î\u008A\u000BO¦YÐE>À$·\u00AD") : null;
		target.__x_xx_xxx___x_x___xxx_x = before.__x_xx_xxx___x_x___xxx_x && after.__x_xx_xxx___x_x___xxx_x;
		target.___x_x___xxxx___x__x_xxx = before.___x_x___xxxx___x__x_xxx && after.___x_x___xxxx___x__x_xxx;
		target._xxx_x_xxx__xx_xxx_xx_xx = before._xxx_x_xxx__xx_xxx_xx_xx && after._xxx_x_xxx__xx_xxx_xx_xx;
		target._xxx_xx___xx__xx_xxx_x_x = before._xxx_xx___xx__xx_xxx_x_x && after._xxx_xx___xx__xx_xxx_x_x;
		target.__xx____xxxx_x_x__x____x = before.__xx____xxxx_x_x__x____x && after.__xx____xxxx_x_x__x____x;
		if (before._x_x__xxxxx__x_x_xx___x == after._x_x__xxxxx__x_x_xx___x) {
			target._x_x__xxxxx__x_x_xx___x = before._x_x__xxxxx__x_x_xx___x;
		}
		// The two nullable values are compared only by _x__xx_x__x_____x____x_, and both must be
		// non-null; before's whole value is then copied.
		if (before._x_xxxx_xxxxxx__xxxx__xx != null && after._x_xxxx_xxxxxx__xxxx__xx != null && before._x_xxxx_xxxxxx__xxxx__xx.Value._x__xx_x__x_____x____x_ == after._x_xxxx_xxxxxx__xxxx__xx.Value._x__xx_x__x_____x____x_) {
			target._x_xxxx_xxxxxx__xxxx__xx = before._x_xxxx_xxxxxx__xxxx__xx;
		}
		if (before._xxx___xx_____xx__x___x_ == after._xxx___xx_____xx__x___x_) {
			target._xxx___xx_____xx__x___x_ = before._xxx___xx_____xx__x___x_;
		}
		if (before._xx_x___xx_xxx_xxx_x__x == after._xx_x___xx_xxx_xxx_x__x) {
			target._xx_x___xx_xxx_xxx_x__x = before._xx_x___xx_xxx_xxx_x__x;
		}
		if (before.__x_____x_____xx_x______ == after.__x_____x_____xx_x______) {
			target.__x_____x_____xx_x______ = before.__x_____x_____xx_x______;
		}
		if (before._xx_xxx___xx_xx_xx_____ == after._xx_xxx___xx_xx_xx_____) {
			target._xx_xxx___xx_xx_xx_____ = before._xx_xxx___xx_xx_xx_____;
		}
		if (before._xxx_x_x_x_x_xx_xx___xx_ == after._xxx_x_x_x_x_xx_xx___xx_) {
			target._xxx_x_x_x_x_xx_xx___xx_ = before._xxx_x_x_x_x_xx_xx___xx_;
		}
	}
}
