/*
 * Turns a markup mold into encoded text, builds replacement snippets by splicing a group of stitch
 * lines into the stitch line found at a mold, and merges span or line attributes across a group.
 * ConvertToEncoding and GetStitchLines both read lines through GetHSLStitchGroup. ApplyStyleSts
 * calls GetStitchSnippet, replaces whole document lines with the result, and then moves the
 * selection to the start position the snippet reports. The expanded-span and expanded-markup
 * helpers keep an attribute only where every element agrees, or OR it in for flags.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;

namespace Ixlerio.Style;

public partial class Stitch
{
	internal string ConvertToEncoding(MarkupMold mold)
	{
		// An HTML-only start line is split into pieces. Each piece except the last is cut before
		// its first chunking character, registered with HtmlEmbeds and has "<" escaped. The pieces
		// are rejoined with a newline plus "##".
		if (rules.IsOnlyHtml(mold.start.line))
		{
			var fullHtml = rules.GetHTml(mold.start.line);
			var htmls = StitchText.GetListFromString(fullHtml, false);
			for (int i = 0; i < htmls.Length - 1; i++)
			{
				var x = StitchText.GetTextBeforeFirstChunkingCharactersIgnoringSpansments(htmls[i], null);
				// The callback overwrites the captured x with the nested conversion, so the escape
				// below sees that result only if the callback runs before AddToList returns.
				HtmlEmbeds.AddToList(x, false, (phtml) =>
				{
					x = phtml.Stitch.ConvertToEncoding(phtml.mold);
				});

				x = x.Replace("<", StitchText.EscapedLessThan);

				htmls[i] = x;
			}
			return string.Join("\n##", htmls);
		}

		// Otherwise each stitch line becomes one output line, separated by newlines with no
		// trailing one; comment lines contribute their raw HTML.
		var stitch = GetHSLStitchGroup(mold, false, false, false);
		var str = new StringBuilder();
		foreach (var hsl in stitch)
		{
			if (hsl.IsComment)
			{
				if (str.Length > 0)
				{
					str.Append('\n');
				}
				str.Append(rules.GetHTml(hsl.lineIndex));
			}
			else
			{
				var txt = hsl.GetWithoutChunkingCharacter(false, true);
				var ws = StitchText.IsWholeWhiteSpace(txt);
				var html = StitchText.IsWholeHtml(txt);
				var tag = StitchText.IsWholeTag(txt);
				var emp = StitchText.IsEmpty(txt, out var step);

				// Whitespace flags are recomputed only for lines with real text. Characters inside
				// a code span become whitespace; others keep the flag only when their stitch is a
				// space or fixed whitespace.
				if (!ws && !html && !tag && !emp)
				{
					var list = hsl.GetWithoutChunkingCharacter(true, true);
					var spanStitches = rules.GetHs(list, rules.MatchingSpan(hsl.lineIndex), rules.IsOnlyHtml(hsl.lineIndex));
					for (int i = 0; i < list.Length; i++)
					{
						var sspan = hsl.shortStitches[i];
						if (!IsInsideSpan(i, spanStitches))
						{
							if (hsl.shortStitches[i].IsWs)
							{
								var color = hsl.shortStitches[i].stitch;
								sspan.IsWs = color == ' ' || hsl.shortStitches[i].IsFixedWs;
							}
						}
						else
						{
							sspan.IsWs = true;
						}
					}
				}

				if (str.Length > 0)
				{
					str.Append('\n');
				}
				str.Append(GetSpansList(new List<StitchLine> { hsl }, out _)[0]);
			}
		}
		return str.ToString();
	}

	/// <summary>
	/// The last code token at or before index decides. With tokens opening at 2 and closing at 5,
	/// index 3 gives true, 6 gives false and 1 gives false, because the first token already lies
	/// past it.
	/// </summary>
	private bool IsInsideSpan(int index, List<StitchToken> tokens)
	{
		var inside = false;
		for (int i = 0; i < tokens.Count; i++)
		{
			if (tokens[i].kind == TokenKind.Code)
			{
				if (tokens[i].index > index)
				{
					return inside;
				}
				inside = tokens[i].opens;
			}
		}
		return inside;
	}

	internal List<StitchLine>? GetStitchLines(MarkupMold mold)
	{
		// Returns null unless the mold runs from a line break to the next chunking token.
		if (!mold.fromLineBreakAndWhiteSpaceTillNextChunkingToken)
		{
			return null;
		}
		var lines = GetHSLStitchGroup(mold, false, false, false);
		lines = FilterStitchLines(lines, false);
		if (lines.Count > 0)
		{
			if (lines[0].markup.isList)
			{
				for (int i = 1; i < lines.Count; i++)
				{
					if (lines[i].shortStitches.Count > 0 && lines[i].shortStitches[0].isBullet)
					{
						lines[i].shortStitches.Clear();
						break;
					}
				}
			}
			if (lines.Count > 1 && lines[lines.Count - 1].markup.isList)
			{
				for (int i = lines.Count - 1; i >= 0; i--)
				{
					if (lines[i].shortStitches.Count > 0 && lines[i].shortStitches[0].isBullet)
					{
						lines[i].shortStitches.Clear();
						break;
					}
				}
			}
		}
		return lines;
	}

	internal string GetStitchSnippet(List<StitchLine> group, MarkupMold stitch, out MarkupMold start)
	{
		// Comment ranges are delegated, and the callback recurses with each replacement mold.
		if (rules.IsComment(stitch.start, stitch.end))
		{
			return GetFinalHTMLReplacment(stitch, out start, (porg) =>
			{
				var html = porg.Stitch.GetStitchSnippet(group, porg.mold, out var pstart);
				return new()
				{
					xiHtml = html,
					start = pstart
				};
			}, false);
		}
		StitchLine gs;
		List<StitchLine> ss;

		if (stitch.fromLineBreakAndWhiteSpaceTillNextChunkingToken)
		{
			gs = ExpandLines(GetHSLStitchGroup(stitch, false, false, false)).First();
		}
		else if (rules.IsOnlyHtml(stitch.start.line))
		{
			ixlerio.GetFinalForAll(stitch.start);
			var orgCom = new MarkupMold(new StitchRange { end = stitch.start, innerEnd = stitch.start, innerStart = stitch.start });
			if (stitch.start.StitchLength == 0)
			{
				var endCom = StitchPosition.End(stitch.start, 1);
				orgCom = new MarkupMold(new StitchRange
				{
					end = endCom,
					innerEnd = endCom,
					innerStart = endCom
				});
			}
			ixlerio.SetSelection(orgCom, false);
			return GetStitchSnippet(group, orgCom, out start);
		}
		else
		{
			gs = GetHSLStitchGroup(stitch, false, false, false).First();
		}

		ss = new();
		for (int i = 0; i < group.Count; i++)
		{
			var s = group[i];
			// With a single group line, its stitches replace gs from the first fromStart stitch
			// (index 0 if none), and the spans are joined with ">".
			if (group.Count == 1)
			{
				var index = gs.shortStitches.IndexOf(gs.shortStitches.FirstOrDefault(s2 => s2.fromStart)!);
				index = index == -1 ? 0 : index;
				gs.ReplaceEnding(index, s.shortStitches);
				ss.Add(gs);
				return string.Join(">", GetSpansList(ss, out start));
			}
			else if (i == 0)
			{
				// The first line keeps the stitches of gs before the first fromStart one, then
				// appends the group line's stitches.
				var q = new StitchLine(new Markup(s.markup), gs.lineIndex + i);
				foreach (var ss2 in gs.shortStitches)
				{
					if (ss2.fromStart)
					{
						break;
					}
					q.AddToGroup(ss2);
				}
				q.ReplaceEnding(q.shortStitches.Count, s.shortStitches);
				ss.Add(q);
			}
			else if (i == group.Count - 1)
			{
				// The last line gets the group line's stitches, then every fromStart stitch of gs,
				// plus non-fromStart ones only while exactly three fromStart have been seen. For
				// the pattern F F F N F N, the first N is kept and the second is dropped.
				var q = new StitchLine(new Markup(s.markup), gs.lineIndex + i);
				q.ReplaceEnding(q.shortStitches.Count, s.shortStitches);
				var count = 0;
				foreach (var ss2 in gs.shortStitches)
				{
					if (ss2.fromStart)
					{
						q.AddToGroup(ss2);
						count++;
					}
					else if (ss2.fromStart == false && count == 3)
					{
						q.AddToGroup(ss2);
					}
				}
				ss.Add(q);
			}
			else
			{
				// Middle lines are reused as they are, renumbered to follow gs.
				s.lineIndex = gs.lineIndex + i;
				ss.Add(s);
			}
		}
		return string.Join("ù", GetSpansList(ss, out start));
	}

	internal void ApplyStyleSts(List<StitchLine> list, MarkupMold style)
	{
		var stitch = ixlerio.Stitch.GetStitchSnippet(list, style, out var start);
		var from = ixlerio.Lines.StartOf(style.start.line);
		var to = ixlerio.Lines.EndOf(style.end.line);
		ixlerio.ReplaceText(stitch, from, to, out _, false);
		ixlerio.SetSelection(start, false);
	}

	internal void ModifyStyleSts(List<StitchLine> sts, ShortStitch? newStyle)
	{
		// A null style, or any line IsUserPrompt flags, leaves every stitch untouched.
		if (newStyle == null)
		{
			return;
		}
		if (sts.Any(s => IsUserPrompt(s)))
		{
			return;
		}
		foreach (var x in sts)
		{
			foreach (var c in x.shortStitches)
			{
				c.ModifyAttribute(newStyle);
			}
		}
	}

	private bool IsUserPrompt(StitchLine s)
	{
		// True when any short stitch is not a continuation of a default span; an empty line gives
		// false.
		var span = new ShortStitch(default, false);
		if (s.shortStitches.Any((r) => !r.IsContinuation(span)))
		{
			return true;
		}
		return false;
	}

	private ShortStitch? GetExpandedSpan(List<ShortStitch> group)
	{
		// Flags are OR-ed across the group. Colors become SKColor.Empty once any element differs
		// from the running value, and any link sets the fixed link marker. A null or empty group
		// yields the default span.
		var span = new ShortStitch(default, false);
		if (group != null && group.Count > 0)
		{
			span = group[0];
			foreach (var c in group)
			{
				span.isBold |= c.isBold;
				span.isItalic |= c.isItalic;
				span.isUnderline |= c.isUnderline;
				span.isStrikethrough |= c.isStrikethrough;
				span.isCode |= c.isCode;
				if (span.isLink || c.isLink)
				{
					span.link = "\u009E";
				}
				span.isSuperscript |= c.isSuperscript;
				span.isSubscript |= c.isSubscript;
				span.isHighlight |= c.isHighlight;
				span.isMath |= c.isMath;
				span.isBullet |= c.isBullet;
				if (span.textColor != c.textColor)
				{
					span.textColor = SKColor.Empty;
				}
				if (span.backgroundColor != c.backgroundColor)
				{
					span.backgroundColor = SKColor.Empty;
				}
			}
		}
		return span;
	}

	private Markup? GetExpandedMarkup(List<Markup> group)
	{
		// Starts from a copy of the first markup and resets each property that differs anywhere to
		// a neutral value: TransparentLine, Unknown, 0 or false. A null or empty group yields a
		// new Markup.
		var style = new Markup();
		if (group != null && group.Count > 0)
		{
			style = new(group[0]);
			foreach (var c in group)
			{
				if (style.styleType != c.styleType)
				{
					style.styleType = StyleType.TransparentLine;
				}
				if (style.lineKind != c.lineKind)
				{
					style.lineKind = LineKind.Unknown;
				}
				if (style.textAlign != c.textAlign)
				{
					style.alignment = TextAlignment.Inherit;
				}
				if (style.indent != c.indent)
				{
					style.indent = 0;
				}
				if (style.spaceBefore != c.spaceBefore)
				{
					style.spaceBefore = 0;
				}
				if (style.listLevel != c.listLevel)
				{
					style.listNumber = 0;
				}
				if (style.isQuote != c.isQuote)
				{
					style.isQuote = false;
				}
				if (style.isList != c.isList)
				{
					style.isList = false;
				}
			}
		}

		return style;
	}
}
