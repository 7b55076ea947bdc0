/*
 * Line-level helpers for the document. They test whether a character run starts or ends at a
 * position, and gather the block of neighbouring lines around a line, bounded by separator lines,
 * as a list or as before/current/after strings. They also re-process one line by stripping ranges
 * of several marker kinds and replacing its text when it changed. Finally, they convert between
 * positions, packed long values, character offsets and a per-line list of visible characters. All
 * of them read lines through _xxx_xxxxxxxxxx_xxxxxx_x and bound line indexes by
 * _xxxx____xxxxxxx___xx. Packing and unpacking share the multiplier __xxxx_x__x_x_xxxx___xx_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx;

public partial class _xxxxx_x_x_x_xxx_____xx_
{
    /// <summary>
    /// True when the character before the position fails the _xx_xxx_xxx__xxx___xxxxx test and the
    /// character after it passes, i.e. an accepted run starts exactly at this column.
    /// </summary>
    public bool _x_xx_x_x_x___x_____xxx(IxlerioDocPosition ___x___xx_xx_xxx_xx_x__)
    {
        // Reads the characters on either side of the position's column from the text of the
        // position's line into previous and next.
        WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._x__x_____x_x_xxxx__x__x(
            _xxx_xxxxxxxxxx_xxxxxx_x(___x___xx_xx_xxx_xx_x__.__xxx_x___x____x_xxxx),
            ___x___xx_xx_xxx_xx_x__._____x_x_xx____x____x___, out char previous, out char next);

        return
        !WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._xx_xxx_xxx__xxx___xxxxx(previous) &&
        WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._xx_xxx_xxx__xxx___xxxxx(next);
    }

    /// <summary>
    /// Mirror of the test above: true when the character before passes _xx_xxx_xxx__xxx___xxxxx and
    /// the one after fails, so an accepted run ends at this column.
    /// </summary>
    public bool _xxxxxxx__x___x__xxxx_xx(IxlerioDocPosition __x____xx__x__x_x__x___)
    {
        WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._x__x_____x_x_xxxx__x__x(
            _xxx_xxxxxxxxxx_xxxxxx_x(__x____xx__x__x_x__x___.__xxx_x___x____x_xxxx),
            __x____xx__x__x_x__x___._____x_x_xx____x____x___, out char previous, out char next);

        return
            WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._xx_xxx_xxx__xxx___xxxxx(previous) &&
            !WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._xx_xxx_xxx__xxx___xxxxx(next);
    }

    private void __x_xx__x_xx__x__x_xx(int _x_x_xx____xxxxxx_xxxx, out int _x__xxxxx_xx__x__x_x_xxx, out int _xx___xx___x__xxx_xx_xx)
    {
        var lines = _xxxx_xx_x_x_xx______x_x(_x_x_xx____xxxxxx_xxxx, out _x__xxxxx_xx__x__x_x_xxx);
        _xx___xx___x__xxx_xx_xx = _x__xxxxx_xx__x__x_x_xxx + lines.Count - 1;
    }

    /// <summary>
    /// Collects the lines of the block containing the given line, in document order, and reports
    /// the index of the first collected line. An index not below _xxxx____xxxxxxx___xx yields an
    /// empty list, with the out value left at the given index.
    /// </summary>
    public List<string> _xxxx_xx_x_x_xx______x_x(int _xxxx_xx__x_x________x, out int ____x__x_xx_x____xx_xx_)
    {
        var result = new List<string>();
        var upperLines = new LinkedList<string>();

        ____x__x_xx_x____xx_xx_ = _xxxx_xx__x_x________x;

        if (_xxxx_xx__x_x________x < _xxxx____xxxxxxx___xx)
        {
            var line = _xxx_xxxxxxxxxx_xxxxxx_x(_xxxx_xx__x_x________x);
            // Only the given line is passed through _x_x____xxx_x___x____xx; neighbouring lines
            // are collected as read.
            if (_x______xxxx_x___xx_xx__(line))
            {
                line = _x_x____xxx_x___x____xx(line, _xxxx_xx__x_x________x);
            }

            // With the flag off, or when the line is itself a separator line, the block is just
            // this line.
            if (!__x_xxx___x__x_x_xxx__x || _____x_x__xx_x__xxx_xx__.__xx__xxxx_xxxxx_____xxx(line))
            {
                result.Add(line);
            }
            else
            {
                int index = _xxxx_xx__x_x________x - 1;
                bool allMatch = true;
                // Walks upward until a separator line (not included) or the top of the document.
                while (index >= 0)
                {
                    string upperLine = _xxx_xxxxxxxxxx_xxxxxx_x(index);
                    if (_____x_x__xx_x__xxx_xx__.__xx__xxxx_xxxxx_____xxx(upperLine))
                    {
                        break;
                    }
                    // allMatch stays true only while every line above starts with the fixed
                    // prefix; with no lines above it also stays true.
                    if (!upperLine.StartsWith(_xx_xxx__xxx__xxx_xx___x("£ª±¸", "¥È©kÆ\u0090\u008B"), StringComparison.OrdinalIgnoreCase))
                    {
                        allMatch = false;
                    }
                    ____x__x_xx_x____xx_xx_ = index;
                    // AddFirst keeps the upper lines in document order while walking upward; each
                    // gets a fixed suffix appended.
                    upperLines.AddFirst(upperLine + _xx_xxx__xxx__xxx_xx___x("Í", "j¶®\u001ES\u0098kN]÷°"));
                    index--;
                }
                // When every upper line had the prefix, they are discarded and the block starts at
                // the given line again.
                if (allMatch)
                {
                    ____x__x_xx_x____xx_xx_ = _xxxx_xx__x_x________x;
                }
                else
                {
                    result.AddRange(upperLines);
                }

                result.Add(line);

                // The downward walk is skipped only when all upper lines matched and the line
                // itself starts with the second prefix.
                if (!allMatch || !line.StartsWith(_xx_xxx__xxx__xxx_xx___x("åìóú", ""), StringComparison.OrdinalIgnoreCase))
                {
                    index = _xxxx_xx__x_x________x + 1;
                    // Lower lines are added until a separator line (not included) or the end of
                    // the document, without the suffix used for upper lines.
                    while (index < _xxxx____xxxxxxx___xx)
                    {
                        string lowerLine = _xxx_xxxxxxxxxx_xxxxxx_x(index);
                        if (_____x_x__xx_x__xxx_xx__.__xx__xxxx_xxxxx_____xxx(lowerLine))
                        {
                            break;
                        }
                        result.Add(lowerLine);
                        index++;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Splits the block around a line into the text before it, the line itself and the text after
    /// it, all empty when the line is out of range.
    /// </summary>
    public void _x_x__x_xx_xx_x__xxxxx_x(int __xxxx__xxxxx_xx_x_xx_xx, out string ________xx____x____xxx_x, out string _x___x_xx_x_x_x___xxx__, out string _____xx_xxx__x____x_xxx)
    {
        List<string> lines;
        int firstLine;
        lines = _xxxx_xx_x_x_xx______x_x(__xxxx__xxxxx_xx_x_xx_xx, out firstLine);

        if (lines.Count == 0)
        {
            ________xx____x____xxx_x = "";
            _x___x_xx_x_x_x___xxx__ = _____xx_xxx__x____x_xxx = "";
        }
        else
        {
            var afterBuilder = new StringBuilder();
            var beforeBuilder = new StringBuilder();
            for (int i = firstLine; i < __xxxx__xxxxx_xx_x_xx_xx; i++)
            {
                beforeBuilder.Append(lines[i - firstLine] + _xx_xxx__xxx__xxx_xx___x("4", ""));
            }
            ________xx____x____xxx_x = lines[__xxxx__xxxxx_xx_x_xx_xx - firstLine];
            for (int j = __xxxx__xxxxx_xx_x_xx_xx + 1; j - firstLine < lines.Count; j++)
            {
                afterBuilder.Append(_xx_xxx__xxx__xxx_xx___x("5", "góTef") + lines[j - firstLine]);
            }
            _x___x_xx_x_x_x___xxx__ = beforeBuilder.ToString();
            _____xx_xxx__x____x_xxx = afterBuilder.ToString();
        }
    }

    /// <summary>
    /// Picks the array for the current mode. One mode gets a fixed array, another gets one of two
    /// arrays depending on the editor option, and every other mode gets null. This value is passed
    /// first at the start of line re-processing and last at its end.
    /// </summary>
    public _x_x____xxx__xx_xxxx_xx_[] __x__xxxxxxx___x__xx___x
    {
        get
        {
            var mode = _x__x_x__x_xxxxxx__xxx_x;
            if (mode != _xxxxx_xxxx__xxx_xx_xx_._x___x__x_x__xx_xx_)
            {
                if (mode == _xxxxx_xxxx__xxx_xx_xx_._xx__xx___x__xx_xx_x__x_)
                {
                    if (EditorOptions._x__xx____x_x_xx_x___x__)
                    {
                        return _____x_x__xx_x__xxx_xx__._xxx__xxx_xx_xxx_x_xx_;
                    }

                    return _____x_x__xx_x__xxx_xx__.__x______xx_xxxx_____;
                }

                return null;
            }

            return _____x_x__xx_x__xxx_xx__._x_x_x___xxxx_xx_xx__xxx;
        }
    }

    public _x_x____xxx__xx_xxxx_xx_[] __xx___xx_x___x_x_xxx_x_
    {
        get
        {
            return _____x_x__xx_x__xxx_xx__._x_x_x_x_x__xxx_xx__;
        }
    }

    private IxlerioDocPosition _xx___xx__xxx_____xx_xx_
	{
		get
		{
			return new IxlerioDocPosition(0, 0);
		}
	}

	/// <summary>
	/// Position just past the last character of the last line; an empty document gives (0, 0).
	/// </summary>
	private  IxlerioDocPosition ____xx_x_xx__xx_xx__xxxx
	{
		get
		{
			if (_xxxx____xxxxxxx___xx == 0)
				return new IxlerioDocPosition(0, 0);

			return new IxlerioDocPosition(_xxxx____xxxxxxx___xx - 1,
						_xxx_xxxxxxxxxx_xxxxxx_x(_xxxx____xxxxxxx___xx - 1).Length);
		}
	}
    
	/// <summary>
	/// Ignores its argument and always reports the default value; used as the callback for line
	/// classification.
	/// </summary>
	private _x_xx___x_xxxxx__x_x_x_ _x___xxx_xx__xxx_xx_x_x_(_xx_____xxxx____xxxxx___ _x__xxxx_____xx____xxx_ )
	{
		return _x_xx___x_xxxxx__x_x_x_.Default;
	}

	/// <summary>
	/// Re-processes one line and replaces its text if the result differs. Does nothing while
	/// _x__xx_xxxx__x_xxxx__xx is set.
	/// </summary>
	public void __xxx_xxx____xxxx____(int __xxxx__xxxx_x_____x__, __xx_x___x____xx__x__xx _xxxxxxx__x_____x_x____x)
	{
		if (_x__xx_xxxx__x_xxxx__xx)
		{
			return;
		}
		string line = _xxx_xxxxxxxxxx_xxxxxx_x(__xxxx__xxxx_x_____x__);
		string originalLine = line;

		// Lines marked for code, or accepted by the static check, skip classification and are
		// treated as code with a zero section range.
		bool forceCode = _xxxx_x_____x_x__xxxxxx(__xxxx__xxxx_x_____x__) || _____x_x__xx_x__xxx_xx__.____xxx_x_xx___xxx_xx(line);
		int sectionStart = 0, sectionEnd = 0;
		_xx_____xxxx____xxxxx___ sectionType = forceCode ? _xx_____xxxx____xxxxx___.Code
						: _____x_x__xx_x__xxx_xx__.__x___xxx__xx__x___x_x(line, __xx____xx__xxxx__x___x(__xxxx__xxxx_x_____x__),
							out var style, out sectionStart, out sectionEnd, out var extra, _x___xxx_xx__xxx_xx_x_x_);

		// The two arrays are applied in one order here and in the swapped order after stripping,
		// so the stripping steps see text transformed by the first call.
		line = _____x_x__xx_x__xxx_xx__._xx__x___x___x_____xxxx_(line, "", "", sectionType, sectionStart, sectionEnd, __x__xxxxxxx___x__xx___x, __xx___xx_x___x_x_xxx_x_);
		// Each call removes the ranges of one marker kind from line, in this fixed order, so later
		// kinds are found in text already shortened by earlier ones.
		__x_______x__xxxxx_xx___(__xx_xxxx____xxx_xxx.__xxxx____x___x__x___xx_, ref line, sectionStart, sectionEnd, sectionType);
		__x_______x__xxxxx_xx___(__xx_xxxx____xxx_xxx.__xxxxx__x__xx_xxx__x__, ref line, sectionStart, sectionEnd, sectionType);
		__x_______x__xxxxx_xx___(__xx_xxxx____xxx_xxx._x__x_x_xx_xx_xx_xx__x__, ref line, sectionStart, sectionEnd, sectionType);
		__x_______x__xxxxx_xx___(__xx_xxxx____xxx_xxx.__xxx_____x_x_x____x_xx_, ref line, sectionStart, sectionEnd, sectionType);
		__x_______x__xxxxx_xx___(__xx_xxxx____xxx_xxx._x_x__xx___xx_x__xxxx_x, ref line, sectionStart, sectionEnd, sectionType);
		line = _____x_x__xx_x__xxx_xx__._xx__x___x___x_____xxxx_(line, "", "", sectionType, sectionStart, sectionEnd, __xx___xx_x___x_x_xxx_x_, __x__xxxxxxx___x__xx___x);

		// The document is edited only on a real change. The old text, originalLine.Length
		// characters from column 0, is removed before the new text is inserted at the same
		// position, between two calls on the same object argument.
		if (originalLine != line) 
		{
			IxlerioDocPosition position = new IxlerioDocPosition(__xxxx__xxxx_x_____x__, 0);
			_x__x__xxx_xx_xxx___x_xx(_xxxxxxx__x_____x_x____x, _xx_xxx__xxx__xxx_xx___x("", "/0H¼ \u0013T52uE;"), false);
			bool done, adjusted;
			_x_xxxx_xxx_x_xxxxx_xx(position, originalLine.Length, _xxxxxxx__x_____x_x____x, out done);
			__xxx____xx__xxx__xxxxx(position, line, _xxxxxxx__x_____x_x____x, out done, out adjusted, false);
			__xxx__xxxxxxx__xxx_xxxx(_xxxxxxx__x_____x_x____x, _xx_xxx__xxx__xxx_xx___x("", "5\u009EB8OÊðüú\r\u0001\u000F»iIÝ¨"));
		}
	}

    /// <summary>
    /// Removes from the text the ranges reported for one marker kind and returns those ranges.
    /// Item1 is a start and Item2 a length in the original text, e.g. "abXYcd" with (2, 2) becomes
    /// "abcd". The ranges must be ascending and non-overlapping, because a negative length makes
    /// Substring throw.
    /// </summary>
    private List<System.Tuple<int, int>> __x_______x__xxxxx_xx___(__xx_xxxx____xxx_xxx _x___x_x_xx_x_xxx_____, ref string _xx_x__x__xxxx_xxx_x_, int _xxxxx_xx___xxx_x_xx_x__, int _xx___xx___x__xx____xx_, _xx_____xxxx____xxxxx___ _xx___x__x____xx___xx___)
    {
        var ranges = _____x_x__xx_x__xxx_xx__._x__x___x____x_xxxxx__(_x___x_x_xx_x_xxx_____, _xx_x__x__xxxx_xxx_x_, _xx___x__x____xx___xx___, _xxxxx_xx___xxx_x_xx_x__, _xx___xx___x__xx____xx_, __xx___xx_x___x_x_xxx_x_);
        if(ranges.Count > 0) {
		    var builder = new StringBuilder();
		    int position = 0;
		    foreach (Tuple<int,int> range in ranges)
		    {
                var segment = _xx_x__x__xxxx_xxx_x_.Substring(position, range.Item1 - position);
			    position = range.Item1 + range.Item2;
			    builder.Append(segment);
		    }
		    builder.Append(_xx_x__x__xxxx_xxx_x_.Substring(position));
		    _xx_x__x__xxxx_xxx_x_ = builder.ToString();
		    return ranges;
        }
        return ranges;
    }
                        	    
	/// <summary>
	/// Packs a position as line * multiplier + column. It decodes back with / and % only while the
	/// column is below the multiplier.
	/// </summary>
	public long __x_xx_xx_xx__x_xx_____(IxlerioDocPosition __x__x_xxx__x_xxx__x_xx_ ) {
	    return __x__x_xxx__x_xxx__x_xx_.__xxx_x___x____x_xxxx    * __xxxx_x__x_x_xxxx___xx_ 
	         + __x__x_xxx__x_xxx__x_xx_._____x_x_xx____x____x___ ;
	}
	
	/// <summary>
	/// Character offset of the position from the start of the lines in _____xx__xx_xx__xx____x_,
	/// counting one extra character per line break.
	/// </summary>
	public int _xx_x__x_xxx__x__xxx_xx_(IxlerioDocPosition ____x_x___x_xx_x___x__x )
	{
		return ___x_______xxxxxx_x_x__(
		    _____xx__xx_xx__xx____x_,
            0,
			____x_x___x_xx_x___x__x );
	}
	
	/// <summary>
	/// Unpacks a long into line and column. A column above the threshold is reduced by 1,000,000
	/// and moved to the following line. The column is then passed to _xxxxxx_x_xxxxxx__xxxxxx as an
	/// amount starting at column 0 of that line.
	/// </summary>
	public IxlerioDocPosition _xxx___xx_x_x_xx___x____(long _xxxx_x_xxx____________x)
	{
		int line = (int)(_xxxx_x_xxx____________x / __xxxx_x__x_x_xxxx___xx_);
		int column = (int)(_xxxx_x_xxx____________x % __xxxx_x__x_x_xxxx___xx_);
		if (column > ____x_x__x_x__xx___xxxxx)
        {
			column -= 1_000_000;
			line++;
		}
		return _xxxxxx_x_xxxxxx__xxxxxx(new IxlerioDocPosition(line, 0), column, true);
	}
	
	/// <summary>
	/// Builds the visible characters of one line. Lines marked for code get no markers; other lines
	/// are classified first so their markers can be found.
	/// </summary>
	public List<VisibleChar> __x_x_x___xxx_xxxx(int __xxxx_____x__x__xxx_xx)
    {
        string line = _xxx_xxxxxxxxxx_xxxxxx_x(__xxxx_____x__x__xxx_xx);
        bool forceCode = _xxxx_x_____x_x__xxxxxx(__xxxx_____x__x__xxx_xx);
        _xx_____xxxx____xxxxx___ sectionType = forceCode ? _xx_____xxxx____xxxxx___.Code
          : _____x_x__xx_x__xxx_xx__.__x___xxx__xx__x___x_x(line, __xx____xx__xxxx__x___x(__xxxx_____x__x__xxx_xx),
            out var style, out var start, out var end, out var extra, _x___xxx_xx__xxx_xx_x_x_);

        List<_x_xx_xxxx_____xx_xxx_xx> markers;
        if (!forceCode)
        {
            markers = ___x_xx_xxx_xxx_x_xx__x_(__xxxx_____x__x__xxx_xx, line);
        }
        else
        {
            markers = new List<_x_xx_xxxx_____xx_xxx_xx>();
        }
        return __x_x_x___xxx_xxxx(line, sectionType, markers);
    }

    private List<_xxxxx_x_x_x_xxx_____xx_.VisibleChar> __x_x_x___xxx_xxxx(string ___xxxx__xxx_x_x_x_x___, _xx_____xxxx____xxxxx___ _x_xxx__xx_x___xxxx_x__, List<_x_xx_xxxx_____xx_xxx_xx> __x___x__x_xx_xx_xxx_xx_)
    {
        var result = new List<VisibleChar>();
        // Where(...).ToList() builds a new list, so the caller's marker list is neither extended
        // nor sorted here.
        __x___x__x_xx_xx_xxx_xx_ = __x___x__x_xx_xx_xxx_xx_.Where(item => ____x_xx___xx_x_xx__xxxx.Contains(item._xx_x_xx_x_xxx_x_____)).ToList();
        var added = new List<_x_xx_xxxx_____xx_xxx_xx>();
        foreach (_x_xx_xxxx_____xx_xxx_xx candidate in __x___x__x_xx_xx_xxx_xx_)
        {
            if (candidate._xx_x_xx_x_xxx_x_____ == __xx_xxxx____xxx_xxx.__x__xx____xxx_xx_xx__x_ && !candidate._xx_xxx_x_x_x_xxx_x_x_)
            {
                // A marker of this kind with a false flag becomes a one-character span: an opening
                // at its position and a closing one column later.
                added.Add(new _x_xx_xxxx_____xx_xxx_xx(__xx_xxxx____xxx_xxx.____x_xxxx__xx____x__, candidate.__x__x__xx__x_x__x_xx__, true, null, null));
                added.Add(new _x_xx_xxxx_____xx_xxx_xx(__xx_xxxx____xxx_xxx.____x_xxxx__xx____x__, candidate.__x__x__xx__x_x__x_xx__ + 1, false, null, null));
            }
        }
        // A final opening just past the line end lets the sweep below emit the tail of the line,
        // including the end-of-line slot.
        added.Add(new _x_xx_xxxx_____xx_xxx_xx(__xx_xxxx____xxx_xxx.____x_xxxx__xx____x__, ___xxxx__xxx_x_x_x_x___.Length + 1, true, null, null));
        __x___x__x_xx_xx_xxx_xx_.AddRange(added);
        __x___x__x_xx_xx_xxx_xx_.Sort();
        int depth = 0;
        int lastPosition = 0;
        // Sweeps the sorted markers with a depth counter, where a true flag adds 1 and a false
        // flag subtracts 1. Text is emitted only when depth rises from 0, covering the gap since
        // the previous marker. Example: "abc" with no markers yields a, b, c and '\0' at index 3.
        for (int i = 0; i < __x___x__x_xx_xx_xxx_xx_.Count; i++)
        {
            _x_xx_xxxx_____xx_xxx_xx marker = __x___x__x_xx_xx_xxx_xx_[i];
            int newDepth = depth + ((!marker._xx_xxx_x_x_x_xxx_x_x_) ? (-1) : 1);
            if (newDepth > 0 && depth == 0)
            {
                for (int index = lastPosition; index < marker.__x__x__xx__x_x__x_xx__; index++)
                {
                    // Index Length is the end-of-line slot, given as '\0' since the string has no
                    // character there.
                    if (index == ___xxxx__xxx_x_x_x_x___.Length)
                    {
                        result.Add(new VisibleChar('\0', index));
                    }
                    else
                    {
                        result.Add(new VisibleChar(___xxxx__xxx_x_x_x_x___[index], index));
                    }
                }
            }
            lastPosition = marker.__x__x__xx__x_x__x_xx__;
            depth = newDepth;
        }
        return result;
    }
	
	/// <summary>
	/// Unpacks a long into a position measured in visible characters. An oversized column is
	/// reduced by 1,000,000 and moved to the previous line, and an out-of-range line or column
	/// gives the sentinel position.
	/// </summary>
	public IxlerioDocPosition _x____x__x_x_____x_x___(long _x_x_xx_x_xx__x___xx__)
	{
		int line = (int)(_x_x_xx_x_xx__x___xx__ / __xxxx_x__x_x_xxxx___xx_);
		int column = (int)(_x_x_xx_x_xx__x___xx__ % __xxxx_x__x_x_xxxx___xx_);
		if (column > ____x_x__x_x__xx___xxxxx)
		{
			column -= 1_000_000;
			line--;
		}

		if (line >= _xxxx____xxxxxxx___xx) return IxlerioDocPosition._____xx__xx_xxx_xxx_x;

		var characters = __x_x_x___xxx_xxxx(line);
		// A negative column counts back from the end: with 10 visible characters, -2 becomes 8.
		if (column < 0) 
			column = characters.Count + column;
		
		if (column >= characters.Count) return IxlerioDocPosition._____xx__xx_xxx_xxx_x;

		// A column above 0 lands just after visible character column - 1; column 0 lands on the
		// first visible character. With "abc", column 3 gives index 2 + 1 = 3.
		return column > 0 ? new IxlerioDocPosition(line, characters[column - 1]._xx_xx______xxx___xx____ + 1)
					   : new IxlerioDocPosition(line, characters[column]._xx_xx______xxx___xx____);
	}

	/// <summary>
	/// Turns a character offset into a position by moving that amount from the document start.
	/// </summary>
	public IxlerioDocPosition __x_x_xx____xx_x__xx____(int _xxxx_x_xx__xxxxx_xx)
	{
		return _xxxxxx_x_xxxxxx__xxxxxx(_xx___xx__xxx_____xx_xx_,
			_xxxx_x_xx__xxxxx_xx, true);
	}

    /// <summary>
    /// Entry 0 of the list stands for the given start line. The column is added to the lengths plus
    /// one of the lines before the position's line; for lines "ab", "cde" and position (1, 2) this
    /// gives 3 + 2 = 5.
    /// </summary>
    private int ___x_______xxxxxx_x_x__(List<string> __xxx_x__x__xx_x_x__xx_x, int _x_x__x__x_xxx_xxxx_xx, IxlerioDocPosition ____xxxxx_xxxx__x_xx___x)
    {
        int lineCount = ____xxxxx_xxxx__x_xx___x.__xxx_x___x____x_xxxx - _x_x__x__x_xxx_xxxx_xx;
        int offset = ____xxxxx_xxxx__x_xx___x._____x_x_xx____x____x___;
        for (int i=0; i < lineCount; i++)
        {
            offset += __xxx_x__x__xx_x_x__xx_x[i].Length + 1;
        }
        return offset;
    }

	/// <summary>
	/// Forwards to __x_x______x_x__x______ with two new empty position sets, so no set contents
	/// carry from one call to the next.
	/// </summary>
	public IxlerioDocPosition _x_xx_xxx__x_x_x___x_x_x(IxlerioDocPosition _xx_x___xx__x_xx___x___, _x_x__xx__xxxxx_____x__x _x____x_xx_x___xx_x_x_x, bool ___xxx_x___x__xx___xxx_, bool __xx__x___xx_x_x__x_x_ = false, bool _x__xxx__x__xx__xxxx__xx = false, bool _x_xx_x_xx_x_xx____xx_ = false)
	{
		return __x_x______x_x__x______(_xx_x___xx__x_xx___x___, _x____x_xx_x___xx_x_x_x, ___xxx_x___x__xx___xxx_, __xx__x___xx_x_x__x_x_, _x__xxx__x__xx__xxxx__xx, _x_xx_x_xx_x_xx____xx_, new HashSet<IxlerioDocPosition>(), new HashSet<IxlerioDocPosition>());
	}
}
