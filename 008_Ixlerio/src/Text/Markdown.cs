/*
 * Rewrites tab-based constructs in markdown text and answers line, word and position questions
 * about the tokenized document. ConvertTabsToSpaces scans a masked working copy with each Tab
 * pattern in turn and records TextEdits at the opening and closing positions. It overwrites each
 * matched run in that copy so the same span is not found again. The edits are applied to the input
 * in one pass, then directives are stripped and the first one becomes a header wrapped around the
 * whole result. The line helpers read lines through TokenAt and treat BlockNestingLevel as the
 * line count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio.Utilities;
using WelreLio.Text;

namespace Ixlerio.Text;

public partial class Markdown
{
    /// <summary>
    /// Every literal marker in this file is produced by this call, which passes the text and key to
    /// EncodedStringTable.Decode.
    /// </summary>
    private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
	string ConvertTabsToSpaces(string markdown)
	{
		if (Construct.IsPlain(markdown))
		{
			// there is nothing to do
			return markdown;
		}
		markdown = Construct.ReplaceTabs(markdown, Unscramble("M\u001A\r¸", "/\u0093Dj\\ô\u0086"));
		// Edits are collected here and only applied to markdown after all passes; text is the
		// working copy that searches run against.
		List<TextEdit> edits = new List<TextEdit>();
		// Array order is pass order: each tab is searched repeatedly until it no longer matches,
		// then the loop moves to the next tab and restarts at startCursor (0).
		Tab[] tabs = new Tab[] { Construct.BulletTab, Construct.BracketTab, Construct.NumbTab, Construct.EmojiTab, Construct.TabToSpace };
		int tabIndex = 0;
		int startCursor = 0;
		int trackCursor = startCursor;
		string text = markdown;
		text = MaskMatches(text);
		string converted, remaining, header;
		while (tabIndex < tabs.Length)
		{
			Tab tab = tabs[tabIndex];
			string findChars = tab.Find;
			string replaceWithChars = tab.ReplaceWith;
			if (Construct.CharacterTypeFound(text, findChars, replaceWithChars, trackCursor, tab.MinimumIndentCount, tab.WholeTabsOnly, tab.RequireBoundary, out int openIndex, out int closeIndex, out bool needsReplacing))
			{
				// With no closing replacement, the close edit has length 0 and nothing after
				// closeIndex is masked.
				if (!needsReplacing)
				{
					replaceWithChars = "";
				}
				StringBuilder sb;
				int middleLength;
				// ReferenceEquals compares instances, so a Tab with equal content but a different
				// object takes none of these branches; it gets no edits, but its span is still
				// masked below.
				if (ReferenceEquals(tab, Construct.NumbTab))
				{
					edits.Add(new TextEdit(openIndex, findChars.Length, Unscramble("\u008CÄ\u0080", "")));
					edits.Add(new TextEdit(closeIndex, replaceWithChars.Length, Unscramble("¬¸í\u009B", ";Å§ç\u000CÜ")));
				}
				else if (ReferenceEquals(tab, Construct.BulletTab))
				{
					edits.Add(new TextEdit(openIndex, findChars.Length, Unscramble("\u0086²½\u00ADè", "V¾!\u0084¢")));
					edits.Add(new TextEdit(closeIndex, replaceWithChars.Length, Unscramble("º¢çîÀ\u0097", "»2/ig\u0082æ:\u0094Vµ")));
				}
				else if (ReferenceEquals(tab, Construct.BracketTab))
				{
					edits.Add(new TextEdit(openIndex, findChars.Length, Unscramble("", "6\u007Fþ©v")));
					edits.Add(new TextEdit(closeIndex, replaceWithChars.Length, Unscramble("¶¾ëêÖ\u0093", "\u0017ý\u0095ß3:¶")));
				}
				else if (ReferenceEquals(tab, Construct.EmojiTab))
				{
					edits.Add(new TextEdit(openIndex, findChars.Length, Unscramble("h.\\", "X*þÒã\u001A\u000C\r¶)1\u008B1")));
					edits.Add(new TextEdit(closeIndex, replaceWithChars.Length, Unscramble("", "")));
				}
				else if (ReferenceEquals(tab, Construct.TabToSpace))
				{
					// The span between the opening run and closeIndex is searched for a directive.
					// Its inner part (two characters trimmed from each end, so a 10-character
					// directive keeps Substring(2, 6)) goes into the opening replacement, and the
					// directive itself is deleted by an edit.
					int contentStart = openIndex + findChars.Length;
					string inner;
					int innerOffset, innerLength;
					inner = Construct.FindDirective(text.Substring(contentStart, closeIndex - contentStart), out innerOffset, out innerLength);
					if (inner != null)
					{
						inner = Unscramble("u", "X\u00116µÈY\u0018") + inner.Substring(2, inner.Length - 4);
						edits.Add(new TextEdit(contentStart + innerOffset, innerLength, ""));
						string before = text.Substring(0, contentStart + innerOffset);
						// Blanking the directive in text keeps later passes from matching inside
						// it.
						string blank = new string(Construct.AutoCReplace[0], innerLength);
						string after = text.Substring(contentStart + innerOffset + innerLength);
						text = before + blank + after;
					}
					edits.Add(new TextEdit(openIndex, findChars.Length, Unscramble("ö¢¨¾\u0088", "") + inner + Unscramble("s", "¢\u0081¶r")));
					edits.Add(new TextEdit(closeIndex, replaceWithChars.Length, Unscramble(",8mUM]\u0004", "5CËË\u0018UG¸\u009Eì\u008D~%")));
				}

				// do next check begining at this next spot
				if (findChars == replaceWithChars)
				{
					trackCursor = closeIndex + 1;
				}
				else
				{
					trackCursor = openIndex + findChars.Length;
				}
				// The opening and closing runs are overwritten with AutoCReplace and the middle is
				// copied unchanged. Example: open 4, find length 2, close 10 gives middleLength 10
				// - 6 = 4.
				sb = new StringBuilder();
				sb.Append(text.Substring(0, openIndex));
				for (int num = 0; num < findChars.Length; num++)
				{
					sb.Append(Construct.AutoCReplace);
				}
				middleLength = closeIndex - (openIndex + findChars.Length);
				sb.Append(text.Substring(openIndex + findChars.Length, middleLength));
				for (int num2 = 0; num2 < replaceWithChars.Length; num2++)
				{
					sb.Append(Construct.AutoCReplace);
				}
				sb.Append(text.Substring(closeIndex + replaceWithChars.Length));
				text = sb.ToString();
			}
			else
			{
				tabIndex++;
				trackCursor = startCursor;
			}
		}

		// Edits are applied to markdown, not to the masked copy.
		converted = TextEdit.Apply(markdown, edits);
		remaining = converted;
		edits.Clear();
		header = null;
		// Each directive found is overwritten in remaining with the same number of AutoCReplace[0]
		// characters, so the next search finds the next directive and indexes stay aligned with
		// converted.
		while (true)
		{
			string directive;
			int directiveIndex, directiveLength;
			directive = Construct.FindDirective(remaining, out directiveIndex, out directiveLength);
			if (directive == null)
			{
				break;
			}
			// Only the first directive becomes the header; later ones are only removed.
			if (header == null)
			{
				header = Unscramble("ú", "") + directive.Substring(2, directive.Length - 4);
			}
			edits.Add(new TextEdit(directiveIndex, directiveLength, ""));
			remaining = remaining.Substring(0, directiveIndex) + new string(Construct.AutoCReplace[0], directiveLength) + remaining.Substring(directiveIndex + directiveLength);
		}
		if (header != null)
		{
			// The header goes in at FindInsertIndex, and a closing marker is appended at the end
			// of converted.
			int insertIndex = Construct.FindInsertIndex(converted, out var blockType, out var rest);
			edits.Add(new TextEdit(insertIndex, 0, Unscramble("Î\u008Aqia", "") + header + Unscramble("\n", "\n\u0088ßÁ\u0087Ýö\u000C6")));
			edits.Add(new TextEdit(converted.Length, 0, Unscramble("\u00AD·ìÖÌÚ\u0085", "2;1òÉª/Gi\u008FZXð")));
		}
		return TextEdit.Apply(converted, edits);
	}

	/// <summary>
	/// For each match, group 2 is replaced by the same number of 'x' characters and wrapped with
	/// markers together with group 1, hiding its characters from the later searches.
	/// </summary>
	string MaskMatches(string text)
	{
		return _newlinesLeadingTrailing.Replace(text, delegate (Match match)
		{
			string value = match.Groups[2].Value;
			value = new string('x', value.Length);
			return $"{Unscramble("ø", "6ãI@&,C")}{match.Groups[1]}{Unscramble("\u008Fñ", "")}{value}{Unscramble("¦", "\u009CPô\u00AD\u009D\\Z#¥¼\u008DÚü")}";
		});
	}

	/// <summary>
	/// idx is a line index; the last line, or any index past it, counts as last, as does a line
	/// followed by an empty one.
	/// </summary>
	bool IsLastCharOfLine(int idx)
	{
		if (idx >= BlockNestingLevel - 1)
		{
			return true;
		}
		return TokenAt(idx + 1).Length == 0; // the next line is empty
	}

	bool IsFirstCharOfLine(int idx)
	{
		if (idx == 0)
		{
			return true;
		}
		return TokenAt(idx - 1).Length == 0; // if the indx prior was empty, or we are in the first cell
	}

	/// <summary>
	/// end is a length, not an end index, and -1 means to the end of text; start is clamped to the
	/// text length. Example: "abcdef", start 2, end 3 gives "cde", and start 10 gives "".
	/// </summary>
	static string GetSubStr(string text, int start, int end = -1)
	{
		if (text == null)
		{
			return "";
		}

		start = Math.Min(start, text.Length);
		int actualEnd;

		if (end == -1)
		{
			actualEnd = text.Length;
		}
		else
		{
			actualEnd = Math.Min(start + end, text.Length);
		}

		return text[start..actualEnd];
	}

	/// <summary>
	/// On a single line the column difference is the length. Across lines, the tail of the first
	/// line, every middle line and the head of the last line are joined, with a separator marker
	/// after each line but the last.
	/// </summary>
	public string GetText(TextPosition start, TextPosition end, bool cleanup = false)
	{
		if (start == TextPosition.None || end == TextPosition.None)
		{
			return "";
		}
		string text;
		if (start.Line == end.Line)
		{
			text = GetSubStr(TokenAt(start.Line), start.Column, end.Column - start.Column);
			if (cleanup)
			{
				text = CleanText(text);
			}
			return text;
		}
		string firstLine = TokenAt(start.Line);
		firstLine = GetSubStr(firstLine, start.Column, -1);
		string lastLine = TokenAt(end.Line);
		lastLine = GetSubStr(lastLine, 0, end.Column);
		StringBuilder sb = new StringBuilder();
		sb.Append(firstLine + Unscramble("r", "½¿ß\u001B=ò=\u0001àÄ6"));
		string result;
		for (int line = start.Line + 1; line < end.Line; line++)
		{
			sb.Append(TokenAt(line) + Unscramble("Z", "h.Gr\tc\u000C"));
		}
		sb.Append(lastLine);
		result = sb.ToString();
		if (cleanup)
		{
			result = CleanText(result);
		}
		return result;
	}

	/// <summary>
	/// Symbol matches and markup characters are blanked in a copy so they act as word boundaries,
	/// then the word is grown left and right from the column. Example: "foo bar", column 5 gives
	/// first 4, last 6, "bar" and wordEnd column 7. A column past the end or on a non-word
	/// character returns "" with both positions equal to position.
	/// </summary>
	public string GetWordAt(TextPosition position, out TextPosition wordStart, out TextPosition wordEnd)
	{
		string line = TokenAt(position.Line);
		char[] chars = line.ToCharArray();
		bool changed = false;
		CharacterScanner.Symbols.FindAll(line, new CharacterScanner.TargetCharacterTypeFound((int index, int length) =>
		{
			changed = true;
			for (int i = index; i < index + length; i++)
			{
				chars[i] = ' ';
			}
		}));
		int first, last;
		for (int i = 0; i < chars.Length; i++)
		{
			if (CharConst.IsMarkupChar(chars[i]))
			{
				chars[i] = ' ';
				changed = true;
			}
		}
		if (changed)
		{
			line = new string(chars);
		}
		if (position.Column >= line.Length || !CharTools.IsWordChar(line[position.Column]))
		{
			wordStart = wordEnd = position;
			return "";
		}
		first = -1;
		for (int i = position.Column; i >= 0; i--)
		{
			if (!CharTools.IsWordChar(line[i]))
			{
				break;
			}
			first = i;
		}
		last = -1;
		for (int i = position.Column; i < line.Length; i++)
		{
			if (!CharTools.IsWordChar(line[i]))
			{
				break;
			}
			last = i;
		}
		wordStart = new TextPosition(position.Line, first);
		wordEnd = new TextPosition(position.Line, last + 1);
		return line.Substring(first, last - first + 1);
	}

	/// <summary>
	/// The same pattern holds for the predicates below: GetCharsAround supplies the characters on
	/// either side of the column.
	/// </summary>
	public bool IsAfterBreak(TextPosition position)
	{
		char previous, next;
		CharTools.GetCharsAround(TokenAt(position.Line), position.Column, out previous, out next);
		return CharTools.IsSeparator(previous) || CharTools.IsBracket(previous);
	}

	public bool IsInsideWord(TextPosition position)
	{
		char previous, next;
		CharTools.GetCharsAround(TokenAt(position.Line), position.Column, out previous, out next);
		return CharTools.IsWordChar(previous) && CharTools.IsWordChar(next);
	}

	public bool IsWordStart(TextPosition position)
	{
		char previous, next;
		CharTools.GetCharsAround(TokenAt(position.Line), position.Column, out previous, out next);
		return !CharTools.IsWordChar(previous) && CharTools.IsWordChar(next);
	}

	public bool IsWordEnd(TextPosition position)
	{
		char previous, next;
		CharTools.GetCharsAround(TokenAt(position.Line), position.Column, out previous, out next);
		return CharTools.IsWordChar(previous) && !CharTools.IsWordChar(next);
	}

	/// <summary>
	/// indentStart is the first line index from GetLinesBefore, and indentEnd is the index of the
	/// last collected line.
	/// </summary>
	void DetermineIndent(int cursorIndex, out int indentStart, out int indentEnd)
	{
		List<string> lagTh = GetLinesBefore(cursorIndex, out indentStart);
		indentEnd = indentStart + lagTh.Count - 1;
	}

	/// <summary>
	/// An index outside the document gives an empty list with indentCount equal to cursorIndex.
	/// Outside a block definition, or on a list or quote line, only the current line is returned.
	/// Otherwise earlier lines back to the previous list or quote line are gathered, then later
	/// lines up to the next one.
	/// </summary>
	public List<string> GetLinesBefore(int cursorIndex, out int indentCount)
	{
		List<string> lines = new List<string>();
		LinkedList<string> stringList = new();
		indentCount = cursorIndex; // Initially, assume the same as the current index
		if (cursorIndex < BlockNestingLevel)
		{
			string currentLine = TokenAt(cursorIndex);
			if (StringContainsTabs(currentLine))
			{
				currentLine = ExpandTabs(currentLine, cursorIndex);
			}
			if (!InBlockDef || Construct.IsListOrQuote(currentLine))
			{
				lines.Add(currentLine);
			}
			else
			{
				int previousIndex = cursorIndex - 1;
				bool allIndented = true;
				for (; previousIndex >= 0; previousIndex--)
				{
					string previousItem = TokenAt(previousIndex);
					if (Construct.IsListOrQuote(previousItem))
					{
						// this is another list or quote
						break;
					}
					if (!previousItem.StartsWith(Unscramble("", "8ñ\u0003úzGm\u0019¨"), StringComparison.OrdinalIgnoreCase))
					{
						// track not all are indented
						allIndented = false;
					}
					indentCount = previousIndex;
					stringList.AddFirst(previousItem + Unscramble("\u000F", ""));
				}
				// allIndented is also true when no earlier lines were visited, for example at
				// cursorIndex 0. The gathered lines are then dropped and the block starts at the
				// cursor.
				if (allIndented)
				{
					indentCount = cursorIndex;
				}
				else
				{
					lines.AddRange(stringList);
				}
				lines.Add(currentLine);
				if (!allIndented || !currentLine.StartsWith(Unscramble("ð÷þÅ", ""), StringComparison.OrdinalIgnoreCase))
				{
					int nextIndex = cursorIndex + 1;
					for (; nextIndex < BlockNestingLevel; nextIndex++)
					{
						string nextItem = TokenAt(nextIndex);
						if (Construct.IsListOrQuote(nextItem))
						{
							break;
						}
						lines.Add(nextItem);
					}
				}
			}
		}
		return lines;
	}

	/// <summary>
	/// Line i maps to lines[i - firstIndex]. Example: firstIndex 3 and cursor 5 put lines[0] and
	/// lines[1] in linesBefore and lines[2] in currentLine. When earlier lines were dropped,
	/// firstIndex equals cursorIndex and linesBefore is empty.
	/// </summary>
	public void GetSurroundingLines(int cursorIndex, out string currentLine, out string linesBefore, out string linesAfter)
	{
		List<string> lines;
		int firstIndex;
		lines = GetLinesBefore(cursorIndex, out firstIndex);
		if (lines.Count == 0)
		{
			currentLine = "";
			linesBefore = linesAfter = "";
			return;
		}
		StringBuilder after = new StringBuilder();
		StringBuilder before = new StringBuilder();
		for (int i = firstIndex; i < cursorIndex; i++)
		{
			before.Append(lines[i - firstIndex] + Unscramble("`", "þFÜ\u001E\u000C"));
		}
		currentLine = lines[cursorIndex - firstIndex];
		for (int i = cursorIndex + 1; i - firstIndex < lines.Count; i++)
		{
			after.Append(Unscramble("\u0091", "¯ùÓ4r") + lines[i - firstIndex]);
		}
		linesBefore = before.ToString();
		linesAfter = after.ToString();
	}

	/// <summary>
	/// The table depends on Parser and, for Extended, on Settings.UseAlternateTabs; any other
	/// parser gives null.
	/// </summary>
	public Tab[] Tabs
	{
		get
		{
			Parser parser = Parser;
			if (parser == Parser.Standard)
			{
				return Construct.StandardTabs;
			}
			if (parser == Parser.Extended)
			{
				if (Settings.UseAlternateTabs)
				{
					return Construct.AlternateTabs;
				}
				return Construct.ExtendedTabs;
			}
			return null;
		}
	}

	public Tab[] DefaultTabs
	{
		get
		{
			return Construct.DefaultTabs;
		}
	}

	TextPosition DocumentStart
	{
		get
		{
			return new TextPosition(0, 0);
		}
	}

	/// <summary>
	/// The end is the length of the last line, or (0,0) for an empty document.
	/// </summary>
	TextPosition DocumentEnd
	{
		get
		{
			if (BlockNestingLevel == 0)
			{
				return new TextPosition(0, 0);
			}
			return new TextPosition(BlockNestingLevel - 1, TokenAt(BlockNestingLevel - 1).Length);
		}
	}

	/// <summary>
	/// Every block type gets BlockStyle.Default.
	/// </summary>
	BlockStyle GetBlockStyle(BlockType blockType)
	{
		return BlockStyle.Default;
	}
}
