/*
 * Answers questions about the editor's line list by scanning for private-use marker characters
 * stored inside each line string. Single positions and position ranges are classified as math,
 * plain text, code or block content. Lines are split into text ranges, and nearby math or command
 * matches are found. Block data is read by Guid. Most queries go through IsMathLine, which first
 * checks for a block marker and then falls back to the bounds of the line's block. The scans only
 * read the list, apart from the checkbox normalizers, which rewrite lines in place.
 */
using Ixlerio.Dynamix;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio.____x_xx____xxxxxx___x;

public partial class LaTeXEditor
{
    /// <summary>
    /// Read by IsLaTeXMode and IsMarkdownMode; IsOutsideCode answers false whenever the markdown
    /// value is not set.
    /// </summary>
    public ___x__x_____x_xx_xx___ Mode;
    /// <summary>
    /// These characters sit in the Unicode Private Use Area and are written straight into line
    /// strings. The methods below test for the same code points as literals rather than through
    /// these names, so a changed value here must also be changed at each literal.
    /// </summary>
    public const char TextDelimiter = '\uF400';
    public const char DisplayMathMarker = '\uF401';
    public const char EnvironmentMarker = '\uF402';
    public const char BlockMarker = '\uF403';
    public const char ReservedMarker = '\uF404';
    public const char TableMarker = '\uF405';
    public const char TrailingMathMarker = '\uF406';
    public const char TagMarker = '\uF407';
    public const char CodeMarker = '\uF408';
    public const char ListMarker = '\uF409';
    public const char CheckboxPlaceholder = '\uF50A';
    const int ItemLimit = 10;
	___xxx_x__xx____x_x__x__ context;
	public EventHandler ContentChanged;
	public EventHandler LayoutChanged;
	public EventHandler<__x_xx___x___x_x__xxx__x> LineInserted;
	public EventHandler<__x_xx___x___x_x__xxx__x> LineRemoved;
	public EventHandler<__x_xx___x___x_x__xxx__x> LineChanged;
	public EventHandler<__x_xx___x___x_x__xxx__x> LineSelected;
	public EventHandler<__x_xx___x___x_x__xxx__x> LineRendered;
	public EventHandler<__xx__x_xxx_xx____xxxx_> RangeChanged;
	public EventHandler<__xx__x_xxx_xx____xxxx_> RangeSelected;
	bool isUpdating, isRefreshing;
	bool isLoading;
	const long ShortDelayTicks = 500000L, LongDelayTicks = 1000000L;
	public const char ZeroWidthSpace = '\u200B';

	internal void NormalizeCheckboxes()
	{
		// Walks every stored line by index, so lines are rewritten in place and the count does not
		// change.
		for (int lineIndex = 0; lineIndex < _xxxx___x___x___x____x.Count; lineIndex++)
		{
			NormalizeCheckbox(lineIndex);
		}
	}
	static string Decode(string text, string key)
	{
		// The seed is the sum of the first four key characters, cut to 16 bits by the char cast,
		// so the key must hold at least four characters.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			// Because % binds tighter than ^, each character is XORed with (seed + i * 7) % 255;
			// with a seed of 100, index 2 uses (100 + 14) % 255 = 114. Applying the same key again
			// restores the input.
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
	public void NormalizeCheckbox(int lineIndex)
	{
		// The line is written back only when it holds a CheckboxPlaceholder, so lines without one
		// keep their existing string.
		if (_xxxx___x___x___x____x[lineIndex].Contains("\uF50A"))
		{
			_xxxx___x___x___x____x[lineIndex] = NormalizeCheckboxes(_xxxx___x___x___x____x[lineIndex]);
		}
	}
	internal static string NormalizeCheckboxes(string line)
	{
		// Replaces every CheckboxPlaceholder with an asterisk; all other characters are left as
		// they are.
		return line.Replace('\uF50A', '*');
	}
	public bool IsLaTeXMode => Mode == ___x__x_____x_xx_xx___._xx_xx___x_xx___xxxxx_x;
	public bool IsMarkdownMode => Mode == ___x__x_____x_xx_xx___._x_x_x__xxxxxxx_xxxxx__;
	/// <summary>
	/// Only this class can set it; when true, CanContainMath answers true for any position, even
	/// when there are no lines.
	/// </summary>
	public bool IsMathOnly { get; private set; }
	/// <summary>
	/// When set, IsInMath and IsRangeInMath answer true without scanning, unless the caller passes
	/// allowForced = false; the block variants ignore it.
	/// </summary>
	public bool ForceMath { get; set; }
	public bool IsInMath(___x__x_xx__x_____x__x_ position, bool allowForced = true, bool checkRanges = false)
	{
		return IsRangeInMath(position, position, allowForced, checkRanges);
	}
	public bool IsInMathBlock(___x__x_xx__x_____x__x_ position, bool allowForced = true, bool checkRanges = false)
	{
		// Unlike IsInMath, ForceMath has no effect here, and environment-marked lines are checked
		// against their block bounds.
		return IsRangeInMathBlock(position, position, allowForced, checkRanges);
	}
	public bool IsOutsideCode(___x__x_xx__x_____x__x_ position)
	{
		if (!IsMarkdownMode)
		{
			return false;
		}
		// The position's row selects the line; its column is then used to count code markers to
		// its left.
		string line = _x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx);
		if (line == null || !line.Contains('\uF408'))
		{
			// A line with no CodeMarker has no code spans, so every position on it counts as
			// outside code.
			return true;
		}
		int markerCount = 0;
		for (int i = 0; i < position.__x__xxxxx_xxxx_x__x_xx; i++)
		{
			if (line[i] == '\uF408')
			{
				markerCount++;
			}
		}
		// Markers pair up as open and close, so an even count means the position lies between
		// spans. For a line "a", marker, "b", marker, "c", column 2 has one marker before it and
		// is inside code, while column 4 has two and is outside.
		return markerCount % 2 == 0;
	}
	public bool CanContainMath(___x__x_xx__x_____x__x_ position)
	{
		if (IsMathOnly)
		{
			return true;
		}
		if (LineCount == 0)
		{
			return false;
		}
		// Only the TextDelimiter counts here; a line carrying just a TrailingMathMarker or a block
		// marker reports false.
		if (_x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx).IndexOf('\uF400') != -1)
		{
			return true;
		}
		return false;
	}
	public bool IsRangeInMath(___x__x_xx__x_____x__x_ start, ___x__x_xx__x_____x__x_ end, bool allowForced = true, bool checkRanges = false)
	{
		if (allowForced && ForceMath)
		{
			return true;
		}
		return ContainsMath(start, end, checkRanges, false);
	}
	public bool IsRangeInMathBlock(___x__x_xx__x_____x__x_ start, ___x__x_xx__x_____x__x_ end, bool allowForced = true, bool checkRanges = false)
	{
		// The allowForced argument is accepted but never read, so ForceMath never shortcuts this
		// check.
		return ContainsMath(start, end, checkRanges, true);
	}
	bool HasMixedContent(string line)
	{
		return line.Contains('\uF400') || line.Contains('\uF406');
	}
	public static bool TryGetBlockMarker(string line, out char? marker)
	{
		// The checks run in a fixed order, so a line holding several markers reports
		// DisplayMathMarker first, then EnvironmentMarker, BlockMarker, and TableMarker last;
		// ReservedMarker is never reported.
		if (line.Contains('\uF401'))
		{
			marker = '\uF401';
			return true;
		}
		if (line.Contains('\uF402'))
		{
			marker = '\uF402';
			return true;
		}
		if (line.Contains('\uF403'))
		{
			marker = '\uF403';
			return true;
		}
		if (line.Contains('\uF405'))
		{
			marker = '\uF405';
			return true;
		}
		marker = null;
		return false;
	}
	bool IsMathLine(string line, int lineIndex, bool inspectEnvironments)
	{
		char? marker;
		marker = null;
		// A null line skips TryGetBlockMarker, leaves marker null and so returns true.
		if (line == null || TryGetBlockMarker(line, out marker))
		{
			// Only an EnvironmentMarker line, when inspectEnvironments is set, falls through to
			// the block-bounds test. Every other marked line counts as math at once.
			if (!(inspectEnvironments && marker == '\uF402'))
			{
				return true;
			}
		}
		if (___x_xxxx_x__xx__xx_x___(line))
		{
			Guid blockId = __xx___xx__xx__xxxxx__xx(lineIndex);
			___x__x_xx__x_____x__x_ blockStart, blockEnd;
			_x__xxxxx__xxx_x_x__xxx(blockId, false, out blockStart, out blockEnd);
			// The line counts as math only when its block's start and end rows differ.
			return !(blockStart._____xxxx__x___x___x_xxx == blockEnd._____xxxx__x___x___x_xxx);
		}
		return false;
	}
	public bool IsBlockLine(string line)
	{
		List<___xx_xx____xx_xxxxxx__> ranges;
		// TryGetMathRanges runs only for lines holding a DisplayMathMarker. The result is true
		// when the line holds a BlockMarker, or holds a DisplayMathMarker but yields no math
		// ranges; otherwise it is whether a TableMarker is present.
		if (!line.Contains('\uF401') || TryGetMathRanges(line, -1, out ranges))
		{
			if (!line.Contains('\uF403'))
			{
				return line.Contains('\uF405');
			}
		}
		return true;
	}
	internal bool LineHasMixedContent(int lineIndex)
	{
		return HasMixedContent(_x___xxx__x_xx___x______(lineIndex));
	}
	internal bool IsGridLine(int lineIndex)
	{
		string line = _x___xxx__x_xx___x______(lineIndex);
		// A null line is not a grid line; a BlockMarker or a TableMarker makes it one.
		return line != null && (line.Contains('\uF403') || line.Contains('\uF405'));
	}
	internal bool ArePreviousLinesGrid(int lineIndex)
	{
		// Walks upward from the line just above lineIndex and stops at the first line that is not
		// a grid line. Index 0 has nothing above it and returns true.
		while (lineIndex > 0)
		{
			lineIndex--;
			if (!IsGridLine(lineIndex))
			{
				return false;
			}
		}
		return true;
	}
	internal bool IsMathLine(int lineIndex, bool inspectEnvironments)
	{
		return IsMathLine(_x___xxx__x_xx___x______(lineIndex), lineIndex, inspectEnvironments);
	}
	static List<Tuple<___xx_xx____xx_xxxxxx__, string>> GetMathMatches(string text, int lineIndex)
	{
		List<Tuple<___xx_xx____xx_xxxxxx__, string>> result = new List<Tuple<___xx_xx____xx_xxxxxx__, string>>();
		foreach (MarkdownFinderBase.MarkdownFinderMatch match in _xxx_x____x____x__x__x_x._xx_____x_x_xxxx___x_x(text))
		{
			// Each range lies within a single row, from the match index to index plus length, so
			// matches never span lines.
			___xx_xx____xx_xxxxxx__ range = new ___xx_xx____xx_xxxxxx__(new ___x__x_xx__x_____x__x_(lineIndex, match.Index), new ___x__x_xx__x_____x__x_(lineIndex, match.Index + match.Length));
			string name = match.Groups[2].Value;
			// Keeps only the first space-separated word of group 2, so " align*  x" becomes
			// "align*". A group that is empty or only spaces stays unchanged.
			string[] parts = name.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 0)
			{
				name = parts[0];
			}
			Tuple<___xx_xx____xx_xxxxxx__, string> entry = new Tuple<___xx_xx____xx_xxxxxx__, string>(range, name);
			result.Add(entry);
		}
		return result;
	}
	public string GetTagText(___x__x_xx__x_____x__x_ position)
	{
		string line = _x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx);
		// The column must sit on an opening TagMarker; a column past the line end makes the
		// indexer throw before this check.
		if (line[position.__x__xxxxx_xxxx_x__x_xx] != '\uF407')
		{
			throw new Exception(Decode("¯\u0080\u0096q(\u007FynM_[V.g :(C\u000C\u001E\r\u0011â\u00ADõï\u0082", "µdáï\u001E+") + $"{position}");
		}
		string rest = line[(position.__x__xxxxx_xxxx_x__x_xx + 1)..];
		int endIndex = rest.IndexOf('\uF407');
		if (endIndex == -1)
		{
			throw new Exception(Decode("*\u0007\u0013óªá÷ìÏÙÝÔ¬é¤¸¹\u0082\u0080\u0096Úlfd7xJY]^a);v", ")Jº@\u0014t}\u009C#") + $"{position}");
		}
		// Returns the text between the two markers: for "a", marker, "ref", marker, "b" at column
		// 1, rest is "ref", marker, "b", endIndex is 3, and the result is "ref".
		return rest.Remove(endIndex);
	}
	static List<Tuple<___xx_xx____xx_xxxxxx__, string>> GetCommandMatches(string text, int lineIndex)
	{
		List<Tuple<___xx_xx____xx_xxxxxx__, string>> result = new List<Tuple<___xx_xx____xx_xxxxxx__, string>>();
		foreach (MarkdownFinderBase.MarkdownFinderMatch match in _xxx______x_x_x_x___x._x___xx_x_xx__________x_(text))
		{
			___xx_xx____xx_xxxxxx__ range = new ___xx_xx____xx_xxxxxx__(new ___x__x_xx__x_____x__x_(lineIndex, match.Index), new ___x__x_xx__x_____x__x_(lineIndex, match.Index + match.Length));
			string name = match.Groups[2].Value;
			Tuple<___xx_xx____xx_xxxxxx__, string> entry = new Tuple<___xx_xx____xx_xxxxxx__, string>(range, name);
			result.Add(entry);
		}
		return result;
	}
	bool TryGetMathRanges(string line, int lineIndex, out List<___xx_xx____xx_xxxxxx__> ranges)
	{
		// The list is always assigned, so callers get an empty list even when the method returns
		// false.
		ranges = new List<___xx_xx____xx_xxxxxx__>();
		if (line == null || !IsMathLine(line, lineIndex, true))
		{
			return false;
		}
		// Matches run against the line after this conversion, not the raw string; TryGetRangeAt
		// matches the raw line instead.
		line = ______xxx_x__x__xx_x_xxx(line, lineIndex);
		foreach (Tuple<___xx_xx____xx_xxxxxx__, string> match in GetMathMatches(line, lineIndex))
		{
			ranges.Add(match.Item1);
		}
		return ranges.Count > 0;
	}
	public bool TryFindNearestMathRange(___x__x_xx__x_____x__x_ position, out ___xx_xx____xx_xxxxxx__ nearestRange, out string name, ___x_xx____xx___xxx____x side = ___x_xx____xx___xxx____x.__x__xxxx_xxx_______xx_x, bool inspectEnvironments = true)
	{
		string line = _x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx);
		name = null;
		nearestRange = new ___xx_xx____xx_xxxxxx__(___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x, ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x);
		if (!IsMathLine(line, position._____xxxx__x___x___x_xxx, inspectEnvironments))
		{
			return false;
		}
		line = ______xxx_x__x__xx_x_xxx(line, position._____xxxx__x___x___x_xxx);
		int bestDistance = int.MaxValue;
		foreach (Tuple<___xx_xx____xx_xxxxxx__, string> match in GetMathMatches(line, position._____xxxx__x___x___x_xxx))
		{
			___xx_xx____xx_xxxxxx__ range = match.Item1;
			int startDistance = Math.Abs(range._x__x_x_xxxxxxxx_x__xxx.__x__xxxxx_xxxx_x__x_xx - position.__x__xxxxx_xxxx_x__x_xx);
			int endDistance = Math.Abs(range.__x_xxxx_xxxx_x______xx.__x__xxxxx_xxxx_x__x_xx - position.__x__xxxxx_xxxx_x__x_xx);
			// A match is skipped when side is the first value and the column is within one of its
			// start, or when side is the second value and the column is within one of its end.
			// With any other side value, no match is skipped.
			if (!(side == ___x_xx____xx___xxx____x._x__x______xx__xxx__ && startDistance <= 1 ? true : side == ___x_xx____xx___xxx____x.__xxxx____x_x__xxxxxxxxx && !(endDistance > 1)))
			{
				// Start is tried before end and both use strict less-than, so ties keep the
				// earlier candidate. For column 5 and a range 3 to 9, the start distance is 2 and
				// the end distance is 4, so the best distance becomes 2.
				if (startDistance < bestDistance)
				{
					bestDistance = startDistance;
					nearestRange = range;
					name = match.Item2;
				}
				if (endDistance < bestDistance)
				{
					bestDistance = endDistance;
					nearestRange = range;
					name = match.Item2;
				}
			}
		}
		// Still at int.MaxValue only when no match passed the side filter, and nearestRange then
		// keeps its initial value.
		if (bestDistance < int.MaxValue)
		{
			return true;
		}
		return false;
	}
	public bool TryGetRangeAt(___x__x_xx__x_____x__x_ position, out ___xx_xx____xx_xxxxxx__ foundRange)
	{
		string line = _x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx);
		// Math matches are tried first, and the first one whose range test accepts the position
		// wins.
		foreach (Tuple<___xx_xx____xx_xxxxxx__, string> match in GetMathMatches(line, position._____xxxx__x___x___x_xxx))
		{
			___xx_xx____xx_xxxxxx__ range = match.Item1;
			if (range.__x___xx_x_xx__xx_xxxxx(position))
			{
				foundRange = range;
				return true;
			}
		}
		// Command matches are tried only when the position is not in math, so inside math a
		// command match is never returned.
		if (!ContainsMath(position, position))
		{
			foreach (Tuple<___xx_xx____xx_xxxxxx__, string> match in GetCommandMatches(line, position._____xxxx__x___x___x_xxx))
			{
				___xx_xx____xx_xxxxxx__ range = match.Item1;
				if (range.__x___xx_x_xx__xx_xxxxx(position))
				{
					foundRange = range;
					return true;
				}
			}
		}
		foundRange = null;
		return false;
	}
	public bool ContainsMath(___x__x_xx__x_____x__x_ start, ___x__x_xx__x_____x__x_ end, bool checkRanges = false, bool inspectEnvironments = false)
	{
		// Scans each row from start to end and returns on the first line that decides, so later
		// rows are not examined.
		for (int lineIndex = start._____xxxx__x___x___x_xxx; lineIndex <= end._____xxxx__x___x___x_xxx; lineIndex++)
		{
			string line = _x___xxx__x_xx___x______(lineIndex);
			if (IsMathLine(line, lineIndex, inspectEnvironments))
			{
				if (checkRanges && TryGetMathRanges(line, lineIndex, out List<___xx_xx____xx_xxxxxx__> ranges))
				{
					foreach (___xx_xx____xx_xxxxxx__ range in ranges)
					{
						// When start and end both equal the start of a math range, the range
						// counts as not in math; any other range on a math line answers true.
						if (start == range._x__x_x_xxxxxxxx_x__xxx && end == range._x__x_x_xxxxxxxx_x__xxx)
						{
							return false;
						}
					}
				}
				return true;
			}
			if (HasMixedContent(line))
			{
				// A mixed line strictly between the first and last rows always counts, because the
				// range covers it whole.
				if (lineIndex != start._____xxxx__x___x___x_xxx && lineIndex != end._____xxxx__x___x___x_xxx)
				{
					return true;
				}
				int fromColumn = ((lineIndex == start._____xxxx__x___x___x_xxx) ? start.__x__xxxxx_xxxx_x__x_xx : 0);
				int toColumn = ((lineIndex == end._____xxxx__x___x___x_xxx) ? end.__x__xxxxx_xxxx_x__x_xx : line.Length);
				if (line.Contains('\uF400'))
				{
					int delimiterCount = 0;
					for (int i = 0; i < fromColumn && i < line.Length; i++)
					{
						if (line[i] == '\uF400')
						{
							delimiterCount++;
						}
					}
					// Before the first TextDelimiter a line is math, as GetTextRanges treats it,
					// so an even count before fromColumn puts the start in math. For a line "x+1",
					// delimiter, " hi ", delimiter, "y", column 2 has a count of 0 and answers
					// true.
					if (delimiterCount % 2 == 0)
					{
						return true;
					}
					// An odd count places the start in text, and any delimiter inside the window
					// means the range crosses into math.
					for (int i = fromColumn; i < toColumn; i++)
					{
						if (line[i] == '\uF400')
						{
							return true;
						}
					}
				}
				int trailingMathIndex = line.IndexOf('\uF406');
				// The range reaches math when the trailing marker begins before toColumn.
				if (trailingMathIndex != -1 && trailingMathIndex < toColumn)
				{
					return true;
				}
			}
		}
		return false;
	}
	internal bool IsAfterEmptyItem(int lineIndex)
	{
		// lineIndex must be at least 1. The previous line must match the length held in that
		// member and start with a TableMarker.
		string previousLine = _xxxx___x___x___x____x[lineIndex - 1];
		return previousLine.Length == _x__x___x_x______xxx_xx && previousLine[0] == '\uF405';
	}
	internal List<___xx_xx____xx_xxxxxx__> GetTextRanges()
	{
		// Holds start and end positions in turns, and the pairing loop at the end relies on an
		// even count.
		List<___x__x_xx__x_____x__x_> bounds = new List<___x__x_xx__x_____x__x_>();
		bool inPlainRun = false;
		for (int lineIndex = 0; lineIndex < _xxxx___x___x___x____x.Count; lineIndex++)
		{
			string line = _xxxx___x___x___x____x[lineIndex];
			int delimiterIndex = line.IndexOf('\uF400');
			int trailingMathIndex = line.IndexOf('\uF406');
			bool isBlock = IsBlockLine(line) || ___x_xxxx_x__xx__xx_x___(line);
			// Consecutive lines without markers that are not blocks merge into one run, starting
			// at column 0 of its first line.
			if (delimiterIndex == -1 && trailingMathIndex == -1 && !isBlock)
			{
				if (!inPlainRun)
				{
					bounds.Add(new ___x__x_xx__x_____x__x_(lineIndex, 0));
					inPlainRun = true;
				}
			}
			else
			{
				// A TextDelimiter line begins in math. A line with only a TrailingMathMarker does
				// not, so an open run continues across it until the marker closes it.
				bool startsInMath = (delimiterIndex != -1) | isBlock;
				if (inPlainRun & startsInMath)
				{
					// The open run ends at the end of the previous line, which is why a
					// math-starting line or a block never joins a run.
					bounds.Add(new ___x__x_xx__x_____x__x_(lineIndex - 1, _xxxx___x___x___x____x[lineIndex - 1].Length));
				}
				if (!inPlainRun && !startsInMath)
				{
					bounds.Add(new ___x__x_xx__x_____x__x_(lineIndex, 0));
				}
				inPlainRun = false;
				if (isBlock)
				{
					// Block lines add no text ranges of their own.
					continue;
				}
				bool inText = !startsInMath;
				for (int column = 0; column < line.Length; column++)
				{
					if (line[column] == '\uF400')
					{
						// Leaving math places the start after the delimiter, and leaving text
						// places the end on it. For "a", delimiter, "bc", delimiter, "d", this
						// gives the range (row, 2) to (row, 4), which covers "bc".
						bounds.Add(new ___x__x_xx__x_____x__x_(lineIndex, column + ((!inText) ? 1 : 0)));
						inText = !inText;
					}
					else if (line[column] == '\uF406')
					{
						if (inText)
						{
							bounds.Add(new ___x__x_xx__x_____x__x_(lineIndex, column));
						}
						inText = false;
						// Everything after the trailing marker is math, so scanning stops.
						break;
					}
				}
				if (inText)
				{
					// Text still open at the line end closes there, so text continues past a
					// delimiter line only through a new range.
					bounds.Add(new ___x__x_xx__x_____x__x_(lineIndex, line.Length));
				}
			}
		}
		if (inPlainRun)
		{
			// A run still open after the last line is closed with this value.
			bounds.Add(__xx__x_xx__xxxxx__x_x__);
		}
		List<___xx_xx____xx_xxxxxx__> ranges = new List<___xx_xx____xx_xxxxxx__>();
		for (int i = 0; i < bounds.Count; i += 2)
		{
			ranges.Add(new ___xx_xx____xx_xxxxxx__(bounds[i], bounds[i + 1]));
		}
		return ranges;
	}
	internal List<___xx_xx____xx_xxxxxx__> GetLineTextRanges(int lineIndex)
	{
		List<___x__x_xx__x_____x__x_> bounds = new List<___x__x_xx__x_____x__x_>();
		int row = lineIndex;
		string line = _xxxx___x___x___x____x[row];
		int delimiterIndex = line.IndexOf('\uF400');
		int trailingMathIndex = line.IndexOf('\uF406');
		if (delimiterIndex == -1 && trailingMathIndex == -1)
		{
			bounds.Add(new ___x__x_xx__x_____x__x_(row, 0));
			bounds.Add(new ___x__x_xx__x_____x__x_(row, line.Length));
		}
		else
		{
			// A line that has only a TrailingMathMarker starts in text at column 0. With a
			// delimiter present, the scan starts in math, as in GetTextRanges, but without the
			// block check or merging across lines.
			bool inText = delimiterIndex == -1;
			if (inText)
			{
				bounds.Add(new ___x__x_xx__x_____x__x_(row, 0));
			}
			for (int column = 0; column < line.Length; column++)
			{
				if (line[column] == '\uF400')
				{
					bounds.Add(new ___x__x_xx__x_____x__x_(row, column + ((!inText) ? 1 : 0)));
					inText = !inText;
				}
				else if (line[column] == '\uF406')
				{
					if (inText)
					{
						bounds.Add(new ___x__x_xx__x_____x__x_(row, column));
					}
					inText = false;
					break;
				}
			}
			if (inText)
			{
				bounds.Add(new ___x__x_xx__x_____x__x_(row, line.Length));
			}
		}
		List<___xx_xx____xx_xxxxxx__> ranges = new List<___xx_xx____xx_xxxxxx__>();
		for (int i = 0; i < bounds.Count; i += 2)
		{
			ranges.Add(new ___xx_xx____xx_xxxxxx__(bounds[i], bounds[i + 1]));
		}
		return ranges;
	}
	public bool IsBlockEmpty(Guid blockId)
	{
		_x__xxxxx__xxx_x_x__xxx(blockId, false, out ___x__x_xx__x_____x__x_ blockStart, out ___x__x_xx__x_____x__x_ blockEnd);
		// The block is empty when its start and end positions are equal.
		return blockStart == blockEnd;
	}
	public int LineCount => _xxxx___x___x___x____x.Count;
	public string GetBlockText(Guid blockId)
	{
		return __x____x___x__x__x_x_x_[blockId].__x__x__xxx___xx_x_x____;
	}
	/// <summary>
	/// ToList builds a new list, so later changes to the block set do not alter the list a caller
	/// already holds.
	/// </summary>
	public List<Guid> BlockIds => __x____x___x__x__x_x_x_.Keys.ToList();
	public int GetBlockStartLine(Guid blockId)
	{
		return __x____x___x__x__x_x_x_[blockId].__x__x_x__x_xx_x_xxxxx__;
	}
	public int GetBlockEndLine(Guid blockId)
	{
		return __x____x___x__x__x_x_x_[blockId]._x_xx_x___xxx_xxx___x___;
	}
	public string GetBlockText(___x__x_xx__x_____x__x_ position)
	{
		// Looks up the block id for the position and returns that block's text.
		return GetBlockText(__xx___xx__xx__xxxxx__xx(position));
	}
	public bool IsBlockFlagged(Guid blockId)
	{
		return __x____x___x__x__x_x_x_[blockId]._xxxxx____x_x___xxx_xxx_;
	}
}
