/*
 * Handles caret and pointer driven editor behaviour: choosing the location nearest a click,
 * tracking the hovered line and the cursor location, trimming or widening the selection, moving
 * the caret on a toggle click, and refreshing word and match highlights after the caret moves.
 * Several methods share editor state: the hovered line, the current cursor location, the selection
 * snapshot, and the last highlighted word and match positions. Whenever one of these changes, the
 * old region and then the new region are passed to __xx_xxx__xxxx_x_xx_x_ before the field is
 * overwritten. A value of -1 or None in those fields means nothing is currently marked.
 */
using System;
using System.Text.RegularExpressions;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using SkiaSharp;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx__x___xxx_xxxx_;

namespace Ixlerio.Editor;

partial class IxlerioEditor
{
    private static string _________xx_x_x__x__x__x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
	/// <summary>
	/// Returns the candidate for id whose absolute GetTextLength from the clicked position is
	/// smallest. The strict less-than keeps the first of several equal candidates, and an empty
	/// list returns null. For example, lengths 5, -2 and 3 give distances 5, 2 and 3, so the second
	/// location wins.
	/// </summary>
	private ____xxx_xx__x_x__xxx____ ___xxxx____x___x_x_x(Guid id, float x, float y)
	{
		var locations = ___x_xxx___xxx_x_x___x__.___x____x___xx_xxx__x_xx(id);
		var clicked = __x_xx_xx_x____x_xx____x._x_x______xxxxxx(x, y, false);
		var best = int.MaxValue;
		____xxx_xx__x_x__xxx____ nearest = null;
		foreach (var location in locations)
		{
			var distance = Math.Abs(___x_xxx___xxx_x_x___x__.GetTextLength(location, clicked));
			if (distance < best)
			{
				best = distance;
				nearest = location;
			}
		}

		return nearest;
	}

	private bool ___xx_x_x_x_xx_x_xxxx__x
	{
		// Reads as true when either the parser setting or the backing field is set, so the setter
		// can leave the getter true even after storing false.
		get => MarkdownParserSettings._xx____xx____x__x___xx_x || ___x_x_xxxxx_xxxxx__xx_;
		set
		{
			// Re-assigning the stored value does nothing, which skips the reset and the call
			// below.
			if (value == ___x_x_xxxxx_xxxxx__xx_) return;

			___x_x_xxxxx_xxxxx__xx_ = value;
			// Turning the field off also clears the hovered line to -1, so no stale hover stays
			// marked.
			if (!___x_x_xxxxx_xxxxx__xx_) ___x_x_x_x______xx_xx__ = -1;

			__xx_xxx__xxxx_x_xx_x_(0, true, 0f);
		}
	}

	/// <summary>
	/// Change line where cursor is over
	/// </summary>
	/// <param name="line">Line being hovered</param>
	private void _x_x___x_xx__x___x_____x(int line)
	{
		// Repeating the current line is a no-op; -1 stands for no hovered line.
		if (___x_x_x_x______xx_xx__ == line) return;

		// The previous line's rectangle is passed before the new one, and the field is updated
		// only afterwards.
		if (___x_x_x_x______xx_xx__ != -1) __xx_xxx__xxxx_x_xx_x_(_xxxxx____xx_xx____xxxx(___x_x_x_x______xx_xx__));
		if (line != -1) __xx_xxx__xxxx_x_xx_x_(_xxxxx____xx_xx____xxxx(line));
		___x_x_x_x______xx_xx__ = line;
	}

	/// <summary>
	/// Change cursor location
	/// </summary>
	/// <param name="loc">Text location</param>
	private void _x__x_xx_xx__xxxx_x____(__xxx__xx_xxxx___xx____x loc)
	{
		// Compares by reference, so an equal but distinct location object still replaces the
		// stored one.
		if (ReferenceEquals(_xxx__x__x_x_xx_____xxx, loc)) return;

		// Locations whose position line is -1 are not passed on, either when leaving or when
		// entering.
		if (_xxx__x__x_x_xx_____xxx != null && _xxx__x__x_x_xx_____xxx.__xxx_xxx_x__xx_____xxx_.Line != -1)
			__xx_xxx__xxxx_x_xx_x_(_xxx__x__x_x_xx_____xxx.___xxxxx_xxxx____x_xx_xx);
		if (loc != null && loc.__xxx_xxx_x__xx_____xxx_.Line != -1)
			__xx_xxx__xxxx_x_xx_x_(loc.___xxxxx_xxxx____x_xx_xx);
		_xxx__x__x_x_xx_____xxx = loc;
	}

	/// <summary>
	/// Both public calls trim whitespace; this one also trims punctuation.
	/// </summary>
	public void ___x__xxxx__x__xxx_xxxx() => _x___xx__x_xxxxxx_xx__xx(true, true);

	public void _xx___x_x_x_x______xx___() => _x___xx__x_xxxxxx_xx__xx(true, false);

	/// <summary>
	/// Shrinks the span inward past characters rejected by the enabled checks, then widens the
	/// result to the bounds given by SnapPosition. An empty span, or one made only of
	/// skipped characters, comes back unchanged.
	/// </summary>
	private SelectionStateSnapshot _x___xx__x_xxxxxx_xx__xx(SelectionStateSnapshot span, bool checkLocation, bool all)
	{
		// Returns at once when the span's two bounds are equal, so an empty span is not trimmed.
		if (span._x_x__x____x_xxx__x_xx == span.____xx_x_x__x___x__xx_x_) return span;

		// Records whether the caret sat on the first bound, so the widened result keeps its caret
		// on the same side.
		var fold = span._x_x__x____x_xxx__x_xx == span.Caret;
		var over = span.Start != span.End;

		var start = span._x_x__x____x_xxx__x_xx;
		var end = span.____xx_x_x__x___x__xx_x_;
		string text;
		// Walks start forward one position at a time, across lines, until a character survives the
		// enabled checks. A column at the line's end never survives. For example, " ab " with
		// whitespace checking stops on 'a'.
		for (; start < end; start = ___x_xxx___xxx_x_x___x__.OffsetPosition(start, 1, true))
		{
			text = ___x_xxx___xxx_x_x___x__.GetLineText(start.Line);
			if (start.Column < text.Length && (!checkLocation || !TextCharacterClasses.IsWhitespace(text[start.Column])) && (!all || !TextCharacterClasses.
				    IsPunctuation(text[start.Column])))
			{
				break;
			}
		}

		// The start passed every character, so the span held only skipped characters.
		if (start >= end) return span;

		// Mirrors the forward walk from the end, testing the character just before end.
		while (end > start)
		{
			text = ___x_xxx___xxx_x_x___x__.GetLineText(end.Line);
			if (end.Column > 0 && (!checkLocation || !TextCharacterClasses.IsWhitespace(text[end.Column - 1])) && (!all || !TextCharacterClasses.
				    IsPunctuation(text[end.Column - 1])))
			{
				break;
			}

			end = ___x_xxx___xxx_x_x___x__.OffsetPosition(end, -1, true);
		}

		if (end <= start) return span;

		// Widens the trimmed bounds outward with two different snap modes.
		var lineStart = ___x_xxx___xxx_x_x___x__.SnapPosition(start, PositionSnapMode.____x______x___x_____xx, false, false, false, false);
		var lineEnd = ___x_xxx___xxx_x_x___x__.SnapPosition(end, PositionSnapMode.__xxx_x_x_x_xx__xx__xx_, false, false, false, false);

		var level = new __xx___xx_xx_x_____x_xx
		{
			Caret = fold ? lineStart : lineEnd
		};
		if (over)
		{
			level.Start = lineStart;
			level.End = lineEnd;
		}
		else
		{
			// A span whose Start equals End stays collapsed, placed on whichever side the caret
			// was on.
			level.Start = level.End = fold ? lineStart : lineEnd;
		}

		return new(level);
	}

	private void _x___xx__x_xxxxxx_xx__xx(bool checkLocation, bool all)
	{
		var trimmed = ___x_xxx___xxx_x_x___x__.__xx_____xxxxx___xxxxx_(__x__xxx_________x__x_xx, checkLocation, all);
		// An unchanged trim skips the state update and the calls that follow.
		if (trimmed == __x__xxx_________x__x_xx) return;

		// The selection is stored before the caret follow-up runs and the flag is raised.
		_x_xx_x_xxxx_xxx__x___x_();
		___xx_xxx_xx_x_xx_x_x__x._x_xxx_x____xx__x__xx_xx(trimmed);
		_x__x_x_x_____x___x___x(false, true);
		___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
	}

	private void ___x_xx_xxxxxx_x_xx__xx_(SelectionStateSnapshot selection, bool checkSpaces, bool extend, out SelectionStateSnapshot result)
	{
		// Result stays null on every path that returns early or sets skip.
		result = null;
		if (selection.HasSelection)
		{
			// Any existing selection is reported with code 3768 and produces no range.
			__x_x______x_xx_x_xxxx__._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("¶\u008ArhykV@^P\u001E1#s)\u0004\u0004\n\u0015\t¤êöóÁÄËÛÈã¾´\u00A0«Æ\u009A\u009C\u0092oo1y?UHX^!=980E\r\u001F\u0008äéëï½ÁÓÛÊ´´àõ\u0095\u0084\u0084\u009E\u008Aiii;", "r\u0095\u0096Y·5ÍLê¥7"), Array.Empty<object>()), 3768);
			return;
		}

		var caret = selection._x_x__x____x_xxx__x_xx;
		var text = ___x_xxx___xxx_x_x___x__.GetLineText(caret.Line);
		if (checkSpaces)
		{
			var spaceBefore = caret.Column == 0 || TextCharacterClasses.IsWhitespace(text[caret.Column - 1]);
			var spaceAfter = caret.Column == text.Length || TextCharacterClasses.IsWhitespace(text[caret.Column]);
			// A caret with whitespace or a line edge on both sides has no word to select.
			if (spaceBefore & spaceAfter) return;

			var pipeBefore = caret.Column > 0 && text[caret.Column - 1] == '|';
			var pipeAfter = caret.Column < text.Length && text[caret.Column] == '|';
			// A caret between two pipe characters also gives no range.
			if (pipeBefore & pipeAfter) return;
		}

		// Steps out one position each way and snaps outward, keeping column 0 as it is so the step
		// back does not leave the line.
		var start = caret.Column == 0 ? caret : ___xxxxxxxxxx__xxxx__xxx(caret, -1, true);
		var end = ___xxxxxxxxxx__xxxx__xxx(caret, 1, true);
		start = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(start, PositionSnapMode.____x______x___x_____xx, __xx____x__x__xx_xxxx__, false, false, false);
		end = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(end, PositionSnapMode.__xxx_x_x_x_xx__xx__xx_, __xx____x__x__xx_xxxx__, false, false, false);
		// afterStart and beforeEnd are the far ends of the words next to start and end. Matching
		// the caret against them shows that the caret sits at the end or the start of a word.
		var afterStart = ___xxxxxxxxxx__xxxx__xxx(start, 1, true);
		afterStart = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(afterStart, PositionSnapMode.__xxx_x_x_x_xx__xx__xx_, __xx____x__x__xx_xxxx__, false, false, false);
		var beforeEnd = ___xxxxxxxxxx__xxxx__xxx(end, -1, true);
		beforeEnd = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(beforeEnd, PositionSnapMode.____x______x___x_____xx, __xx____x__x__xx_xxxx__, false, false, false);

		var range = new __xx___xx_xx_x_____x_xx();
		var skip = false;
		// The caret ends one word and begins another, so one-step boundary snaps decide which side
		// to take.
		if (caret == beforeEnd && caret == afterStart)
		{
			var boundaryBefore = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(caret, -1), PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, false) != ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(caret, -1);
			var boundaryAfter = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(caret, 1), PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, false) != ____xxx_xx__x_x__xxx____.__xxxxx____xxx__x____(caret, 1);
			if (boundaryBefore & boundaryAfter)
			{
				// Boundaries on both sides leave nothing to select.
				skip = true;
			}
			else if (boundaryBefore)
			{
				range.Start = caret;
				range.End = end;
				range.Caret = caret;
			}
			else if (boundaryAfter)
			{
				range.Start = start;
				range.End = caret;
				range.Caret = start;
			}
			else if (caret.Column > 0 && TextCharacterClasses.IsWordChar(text[caret.Column - 1]))
			{
				range.Start = start;
				range.End = caret;
				range.Caret = start;
			}
			else
			{
				range.Start = caret;
				range.End = end;
				range.Caret = caret;
			}
		}
		else if (caret == afterStart)
		{
			range.Start = start;
			range.End = caret;
			range.Caret = start;
		}
		else if (caret == beforeEnd)
		{
			range.Start = caret;
			range.End = end;
			range.Caret = caret;
		}
		else
		{
			// A caret inside a word selects the whole start to end span with the caret at its
			// start.
			range.Start = start;
			range.End = end;
			range.Caret = start;
		}

		if (!skip) result = new SelectionStateSnapshot(range);
	}

	public void __xxx_x_xxx_x____x_xxxxx(bool checkSpaces, bool extend)
	{
		___x_xx_xxxxxx_x_xx__xx_(__x__xxx_________x__x_xx, checkSpaces, extend, out var selection);
		if (selection != null)
		{
			// The selection is applied with the negation of extend, and the flag is then raised.
			_____xx__xxxxxx__x_xx_x_(selection, !extend);
			___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
		}
	}

	private void _x_x_x____xx_x____xxx__x(float x, float y, _xxxxxx_____x_x_xx__x toggleType)
	{
		var clicked = __x_xx_xx_x____x_xx____x._x_x______xxxxxx(x, y, false);
		// Uses the anchor field, or the other stored field when the anchor equals the caret.
		var start = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x;
		if (___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x == ___xx_xxx_xx_x_xx_x_x__x.Caret) start = ___xx_xxx_xx_x_xx_x_x__x._xx____________x_____xxx;
		____xxx_xx__x_x__xxx____ toggleLocation;
		// When this parser setting is on, the clicked position is used without a toggle-type step.
		if (MarkdownParserSettings._x_x__xxx_x_____x__xx__x)
			toggleLocation = clicked;
		else
			switch (toggleType)
			{
				case _xxxxxx_____x_x_xx__x._xx___x_x___x_x___x_x__x:
					// Steps one unit away from the anchor, back when the click is before it and
					// forward otherwise.
					if (clicked < start) toggleLocation = ___xxxxxxxxxx__xxxx__xxx(clicked, -1, true);
					else toggleLocation = ___xxxxxxxxxx__xxxx__xxx(clicked, 1, true);

					break;
				case _xxxxxx_____x_x_xx__x.___xxxxxx_x_x__x_____x_:
					if (clicked < start) toggleLocation = _x_____x__xxxxx__x___(clicked, -1);
					else toggleLocation = _x_____x__xxxxx__x___(clicked, 1);

					break;
				case _xxxxxx_____x_x_xx__x._x__x___x_xxxxxx_xx_____:
					toggleLocation = clicked;
					break;
				default:
					toggleLocation = clicked;
					break;
			}

		// The snap mode depends on whether the caret lies after End, before Start, or within the
		// selection.
		___xx_xxx_xx_x_xx_x_x__x.Caret = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(toggleLocation,
			___xx_xxx_xx_x_xx_x_x__x.Caret > ___xx_xxx_xx_x_xx_x_x__x.End ? PositionSnapMode.___________xxx : (___xx_xxx_xx_x_xx_x_x__x
			.Caret < ___xx_xxx_xx_x_xx_x_x__x.Start ? PositionSnapMode._xxx_xx_xx_x___x_x_____ : PositionSnapMode.____x______x___x_____xx), __xx____x__x__xx_xxxx__, false, false, false);
	}

	private void __x_x_xx_x_xx_x_xxx__xx_(____xxx_xx__x_x__xxx____ location)
	{
		// The old word rectangle is passed on before the range check, so it is handled even for an
		// out-of-range location.
		if (___xx__x_x_x__x___x_xxxx != SKRect.Empty) __xx_xxx__xxxx_x_xx_x_(___xx__x_x_x__x___x_xxxx);

		if (location.Line < 0 || location.Line >= ___x_xxx___xxx_x_x___x__.LineCount) return;

		__xxx__x__xx___xx(location, out _, out var word, out var wordStart, out var wordEnd, out _);
		if (!string.IsNullOrEmpty(word))
		{
			var rect = _x_xxxx_x_______xxx__x__(null, word, wordStart, wordEnd);
			__xx_xxx__xxxx_x_xx_x_(rect);
		}
	}

	private void ____xxx____xx_xxx_____x_(____xxx_xx__x_x__xxx____ location)
	{
		if (___xx_____xxx_xx_x != SKRect.Empty) __xx_xxx__xxxx_x_xx_x_(___xx_____xxx_xx_x);

		if (location.Line < 0 || location.Line >= ___x_xxx___xxx_x_x___x__.LineCount) return;

		// A null text means no match at this location, and nothing new is passed on.
		var text = _xxxx_xxx__x_x_xx_x__x__(location);
		if (text != null)
		{
			var rect = _xxxxx___x_xxx__xx_xx(null, text, location);
			__xx_xxx__xxxx_x_xx_x_(rect);
		}
	}

	private void ____x____xx___xxx_xx_x_()
	{
		// Records the time and clears the flag on each call, before any highlight work.
		_xxxxx_xxxx_x____xxxxx = DateTime.UtcNow;
		___x_xx__xxx__xxxxx_x___ = false;
		if (__xx__x_xxxxx__x__xx__ != null)
		{
			// Stays at None when there is no caret word to mark.
			var hover = ____xxx_xx__x_x__xxx____.None;
			if (!__x__xxx_________x__x_xx.HasSelection)
			{
				__xxx__x__xx___xx(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx, out _, out var word, out var wordStart, out var wordEnd, out var inside);
				if (!string.IsNullOrEmpty(word))
				{
					// Marks the caret word only when the caret is strictly inside the word or the
					// inside flag is set.
					if (!(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx == wordStart || __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_ == wordEnd) | inside)
						hover = __x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx;
				}
			}

			// The word highlight is redrawn only when its position changes.
			if (hover != _xxx_x_xxxxxx_x_x_xxxxx_)
			{
				__x_x_xx_x_xx_x_xxx__xx_(hover);
				_xxx_x_xxxxxx_x_x_xxxxx_ = hover;
			}

			var line = __x__xxx_________x__x_xx.Start.Line;
			var text = ___x_xxx___xxx_x_x___x__.GetLineText(line);
			if (text != null)
			{
				var found = ____xxx_xx__x_x__xxx____.None;
				// Finds the first match whose group 2 span contains the selection start, with both
				// ends inclusive.
				foreach (Match match in MarkdownLineParser.__x______x__xxx___xx_x_x.Matches(text))
				{
					var matchStart = new ____xxx_xx__x_x__xxx____(line, match.Groups[2].Index);
					var matchEnd = new ____xxx_xx__x_x__xxx____(line, match.Groups[2].Index + match.Groups[2].Length);
					if (matchStart <= __x__xxx_________x__x_xx.Start && matchEnd >= __x__xxx_________x__x_xx.Start)
					{
						found = matchStart;
						break;
					}
				}

				// On a change, the new match line and then the previous one are passed on, each
				// skipped when None.
				if (found != ____x____xx____xx_x__x_)
				{
					if (found != ____xxx_xx__x_x__xxx____.None)
						__xx__x_xxxxx__x__xx__.___xx___x_xx____x_xxx__(found.Line);

					if (____x____xx____xx_x__x_ != ____xxx_xx__x_x__xxx____.None)
					{
						text = ___x_xxx___xxx_x_x___x__.GetLineText(____x____xx____xx_x__x_.Line);
						if (text != null)
							__xx__x_xxxxx__x__xx__.___xx___x_xx____x_xxx__(____x____xx____xx_x__x_.Line);
					}

					____xxx____xx_xxx_____x_(found);
					____x____xx____xx_x__x_ = found;
				}
			}
		}

		// Runs on every call, whether or not the field checked above is null.
		_xxx___x__x___xx_x_x_xxx(false, EditSource.__x__x_______x__x____xx);
	}
}
