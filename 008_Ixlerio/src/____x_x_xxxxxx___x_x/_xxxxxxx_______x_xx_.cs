/*
 * Scans the lines held in _xx_x_____x__xxxx__xxx__ for private-use marker characters and turns
 * where they sit into positions of type ___xx_____xxx___xxx and ranges of type
 * _x_x_xx_xxx_x_xx__xxx_x_. The public checks _x_xx__x_xx______x_xxxxx and _xxxxxxxxxx____x__x_xx_
 * both lead to __x_xxxx__xx__xxx_xx_x_x, which walks every line between two positions and asks
 * _____x_x___xxxx_xxx and __x_xx_x_xxxx_x_x_xx__x about each one. Ranges inside a single line come
 * from two match sources, ___xxx_xxx__x_xxx_x___xx and ______xx_____x_xx_xxxx, and
 * __xx__xxx____x_x_xx_xxx and __x__x_xxxx_x__xxx_x____ choose one of them for a given position.
 * __xxxx_xxx_x_xxx_x_x_ and _x_xxxx_xx__x____xxxxx_x instead collect a flat list of boundary
 * positions and pair them up in order. The flags _x_xx_x_x_x_xx__xxxx and _x_x__x_x_x__xx_xx_x__x
 * let callers make some checks return true at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
#nullable enable

namespace Ixlerio.____x_x_xxxxxx___x_x;

public partial class _xxxxxxx_______x_xx_
{
    /// <summary>
    /// Decides which of the two properties __x__x_x_xxxx___xx_x_x and _xxxx_x_x_xx_xx__xx__xx_
    /// reports true, since each compares this field with one member of its type.
    /// </summary>
    public __x___x_x___x_______x__x _x_xxxxx_xx___x___x__x__;

    /// <summary>
    /// Marker characters in the Unicode private-use range that the methods below look for in stored
    /// lines by plain character comparison; ______x_xxx__xxx____x__ tests four of them in a fixed
    /// order, so that order decides which one a line reports when it holds several.
    /// </summary>
    public const char _xx_x___x_x_xxx__xxx_x = '\uF400';
    public const char _xx__x_x____x_x_xx__x__ = '\uF401';
    public const char _xx__xx__xx__xx_xxx_x_ = '\uF402';
    public const char _xxx_xx__x__xxx__x___x_x = '\uF403';
    public const char _xx_xx__xxx_x___xx_x__xx = '\uF404';
    public const char _xx__xx__xxxx_x_xx___ = '\uF405';
    public const char ___x____x__x_xxxxx_x = '\uF406';
    public const char _x__xx__xx___x__x_____x = '\uF407';
    public const char _xx__x_x__xx_x__x__xx_ = '\uF408';
    public const char ____xxx_xx__x__xx____xx = '\uF409';
    /// <summary>
    /// Every occurrence of this marker is replaced with '*' by _x___xx_x_xx__xxx__xxx, which works
    /// on one line, and by the loops that call it.
    /// </summary>
    public const char _xxxxx__x_x_x____xx__x = '\uF50A';

    private const int _xxxxxx___xxxxxx___xx = 10;

    private ___x_xxxx____xxx_xx __x_xxx_x__xx_x___xxx_xx;

    public EventHandler _xxxxxxx_x_x_x____xxxxxx;
    public EventHandler _x______xx_x_x_x___x___x;
    public EventHandler<_xxxxxx_xx_x______x____x> _xx_x_xxx__xx_x_x_xxx_x;
    public EventHandler<_xxxxxx_xx_x______x____x> _x_xx_x___x___x_xxxxxxx_;
    public EventHandler<_xxxxxx_xx_x______x____x> _x___xx_x_x___xx____xxx_;
    public EventHandler<_xxxxxx_xx_x______x____x> _x_xxx__xxx_xxx_xx_x_xx;
    public EventHandler<_xxxxxx_xx_x______x____x> _x___x_xx_x_xxxx____xx_;
    public EventHandler<_x___x_xx_x_x_xxx_xxx_xx> _____x_____xx_x_x_xx__x_;
    public EventHandler<_x___x_xx_x_x_xxx_xxx_xx> _________xxxx_x____x__xx;

    private bool _x_x_xxx_x___xx_x__x___; 
    private bool _x_x__xx_xx_x______x____; 
    private bool _xx_xxxxxxx__x__x___xx__; 

    private const long _xx___xx__xx__x__x__xxx_ = 500_000; 
    private const long __xx_xx__x_xx_xx______x_ = 1_000_000; 

    public const char _x_xxx____x_xxx____x_x_x = '\u200B';

    /// <summary>
    /// Runs the per-line replacement for each index from 0 to Count - 1, so after it returns no
    /// stored line still holds _xxxxx__x_x_x____xx__x; this parameterless overload is separate from
    /// the static string overload of the same name.
    /// </summary>
    internal void _x___xx_x_xx__xxx__xxx()
    {
        for (int p_xxx_x = 0; p_xxx_x < _xx_x_____x__xxxx__xxx__.Count; p_xxx_x++)
        {
            _x__x______x________x___(p_xxx_x);
        }
    }

    public void _x__x______x________x___(int _xxxxx__xxxxxxxxx___xx_x)
    {
        // The line is only replaced when it holds the marker, so lines without it keep their
        // existing string; an index outside the list makes the list indexer throw.
        if (_xx_x_____x__xxxx__xxx__[_xxxxx__xxxxxxxxx___xx_x].Contains(_xxxxx__x_x_x____xx__x))
        {
            _xx_x_____x__xxxx__xxx__[_xxxxx__xxxxxxxxx___xx_x] = _x___xx_x_xx__xxx__xxx(_xx_x_____x__xxxx__xxx__[_xxxxx__xxxxxxxxx___xx_x]);
        }
    }
    /// <summary>
    /// string.Replace(char, char) swaps every occurrence in one pass and returns a new string; a
    /// null argument throws, since Replace is called on it directly.
    /// </summary>
    internal static string _x___xx_x_xx__xxx__xxx(string p_xxxx_x_xx_xx__x__xx_xxx)
    {
        return (p_xxxx_x_xx_xx__x__xx_xxx.Replace(_xxxxx__x_x_x____xx__x, '*'));
    }

    /// <summary>
    /// 
    /// Is both a paragraph and the end of that paragraph. 
    /// That means both the start and end tag are on the same line. 
    /// If this is true the ture for _x__xx_xxx________x_xx_ is stored where the end tag is, and visa versa.
    /// 
    /// </summary>
    public bool __x__x_x_xxxx___xx_x_x => _x_xxxxx_xx___x___x__x__ == __x___x_x___x_______x__x._x____x___xxx___x_x_x;
    /// <summary>
    /// 
    /// Is the paragraph end tag associated with this paragraph location. 
    /// It can also be a single paragraph. 
    /// That means both the start and end tag are on the same line. 
    /// Then if __x__x_x_xxxx___xx_x_x is true the ture for this is stored where the start tag is, and visa versa.
    /// 
    /// </summary>
    public bool _xxxx_x_x_xx_xx__xx__xx_ => _x_xxxxx_xx___x___x__x__ == __x___x_x___x_______x__x._________xxx_x___x__;

    /// <summary>
    /// When true, _xx__xx_xxxx_x_xxxx____x returns true for any position without reading the text;
    /// the setter is private.
    /// </summary>
    public bool _x_x__x_x_x__xx_xx_x__x { get; private set; }
    /// <summary>
    /// Derives one key character from the first four characters of the second argument and XORs
    /// each input character with that key plus seven times its index, taken modulo 255; the key
    /// string must have at least four characters or indexing throws, and running the method twice
    /// with the same key restores the input because XOR undoes itself.
    /// </summary>
    private static string ___x__x_xxxxx_x_x_xx(string p_x_xx__x_xxxx_x_x_xxx_x, string p_x_x_____x_x__xx_x_x_x)
    {
        // The char cast wraps the sum modulo 65536; for example, if the four key characters sum to
        // 100, index 2 is XORed with (100 + 14) % 255 = 114.
        char p_wp = (char)(p_x_x_____x_x__xx_x_x_x[0] + p_x_x_____x_x__xx_x_x_x[1]
            + p_x_x_____x_x__xx_x_x_x[2] + p_x_x_____x_x__xx_x_x_x[3]);
        char[] p_xx_x_x_x_xxx____xxx = p_x_xx__x_xxxx_x_x_xxx_x.ToCharArray();
        for (int p_xxx_x = 0; p_xxx_x < p_xx_x_x_x_xxx____xxx.Length; p_xxx_x++)
        {
            p_xx_x_x_x_xxx____xxx[p_xxx_x] = (char)(p_xx_x_x_x_xxx____xxx[p_xxx_x] ^ (p_wp + p_xxx_x * 7) % 255);
        }
        return new string(p_xx_x_x_x_xxx____xxx);
    }
    /// <summary>
    /// When set, _x_xx__x_xx______x_xxxxx returns true without scanning as long as its third
    /// argument is true, which is the default.
    /// </summary>
    public bool _x_xx_x_x_x_xx__xxxx { get; set; }

    #region Public
    /// <summary>
    /// Checks a single position by passing it as both the start and the end of the range.
    /// </summary>
    public bool _xx___xx_x_x_xxx__x_xxx_(___xx_____xxx___xxx ________xxxxx_x_x_, bool __x_x_x___x_x_xx_x___x_x = true, bool _____xxx_x___x__x__xx_x = false)
    {
        return _x_xx__x_xx______x_xxxxx(________xxxxx_x_x_, ________xxxxx_x_x_,
            __x_x_x___x_x_xx_x___x_x, _____xxx_x___x__x__xx_x);
    }

    /// <summary>
    /// Same single-position shortcut as above, but through the end-tag path, so _____x_x___xxxx_xxx
    /// is called with its flag set.
    /// </summary>
    public bool ____xxxx_x_xx_xx_xxx_xx_(___xx_____xxx___xxx ___x_xxxx__x_x_xx__xx_, bool __x_x___x_xxx_xxx__ = true, bool _xxx_x_xx_xx_x___xx_x_x_ = false)
    {
        return _xxxxxxxxxx____x__x_xx_(___x_xxxx__x_x_xx__xx_, ___x_xxxx__x_x_xx__xx_,
            __x_x___x_xxx_xxx__, _xxx_x_xx_xx_x___xx_x_x_);
    }

    /// <summary>
    /// Only returns true if the preceding start tag is of the correct type 
    /// that confirms the end tag. <br />
    /// If there's no start tag or it's the wrong type the end tag is counted 
    /// as no confirmation.
    /// </summary>
    public bool _x___xx_xxx_xx__x_______(___xx_____xxx___xxx _____x_____x_x_x_xxxx___)
    {
        if (!_xxxx_x_x_xx_xx__xx__xx_) return false; //Skip this strange check if it is not the single line end tag

        string? p_x____xxx__x_xx = _x_x_xxxxx___x_____x__x(_____x_____x_x_x_xxxx___.__xxx__xxxx_xx_xxxxx_x);
        // A missing line, or one with no _xx__x_x__xx_x__x__xx_ at all, counts as confirmed.
        if (p_x____xxx__x_xx == null || !p_x____xxx__x_xx.Contains(_xx__x_x__xx_x__x__xx_)) return (true);

        //Check in case a new line was added withing italics, 
        //then there could be several single line tags with start connectors 
        //here, hence, make so that it's only stored where the first new line is

        int p_x_x_x = 0;
        // Counts the _xx__x_x__xx_x__x__xx_ markers strictly before the position's column; a
        // column beyond the line length makes the string indexer throw.
        for (int p_xxx_x = 0; p_xxx_x < _____x_____x_x_x_xxxx___.__xx___xxxxxx___xx__xxx; p_xxx_x++)
        {
            if (p_x____xxx__x_xx[p_xxx_x] == _xx__x_x__xx_x__x__xx_) p_x_x_x++;
        }
        // An even count means the markers before the column are balanced; for example, markers at
        // columns 2 and 5 give true for column 7 (count 2) and false for column 4 (count 1).
        return p_x_x_x % 2 == 0;
    }

    /// <summary>
    /// Decides in three steps: the flag forces true, an empty line list gives false, and otherwise
    /// the answer is whether the position's line holds _xx_x___x_x_xxx__xxx_x anywhere, whatever
    /// the column.
    /// </summary>
    public bool _xx__xx_xxxx_x_xxxx____x(___xx_____xxx___xxx ______x__x_xxx_xx__xx_)
    {
        if (_x_x__x_x_x__xx_xx_x__x) return (true);

        // With no lines stored, returning here also keeps the line lookup below from running.
        if (_x_x_x__x__xx_x_xxx_x___ == 0) return (false);
        if (_x_x_xxxxx___x_____x__x(______x__x_xxx_xx__xx_.__xxx__xxxx_xx_xxxxx_x).IndexOf(_xx_x___x_x_xxx__xxx_x) != -1) return true;
        return false;
    }

    /// <summary>
    /// The fourth argument becomes the third one of __x_xxxx__xx__xxx_xx_x_x, and the end-tag flag
    /// stays false, so lines holding _xx__xx__xx__xx_xxx_x_ count as tags right away.
    /// </summary>
    public bool _x_xx__x_xx______x_xxxxx(___xx_____xxx___xxx _x__xx_xxx____x__xx__x_x, ___xx_____xxx___xxx _x___xxx_xxx_____x__x__x, bool _x__xx__xxx_x_xx_x_x_xxx = true, bool __xx_____x_x__x____xxxxx = false)
    {
        if (_x__xx__xxx_x_xx_x_x_xxx && _x_xx_x_x_x_xx__xxxx)
        {
            return (true); //This is done so the parsing will run when data is opened in the editor.
        }
        return (__x_xxxx__xx__xxx_xx_x_x(_x__xx_xxx____x__xx__x_x, _x___xxx_xxx_____x__x__x, __xx_____x_x__x____xxxxx, false));
    }

    /// <summary>
    /// Passes true as the last argument so that _____x_x___xxxx_xxx does not accept a line just
    /// because it holds _xx__xx__xx__xx_xxx_x_; the third parameter is not forwarded.
    /// </summary>
    public bool _xxxxxxxxxx____x__x_xx_(___xx_____xxx___xxx ____x____xxxxx__xx_x___, ___xx_____xxx___xxx _x_xx_xxx__xxxxx_x______, bool __x_xxx__xxx_x__x_x__xx = true, bool ____xx_xx___x_x_x_xxx_x_ = false)
    {
        //First argument should now always be the end tag. (Not indexed)
        return (__x_xxxx__xx__xxx_xx_x_x(____x____xxxxx__xx_x___, _x_xx_xxx__xxxxx_x______,
            ____xx_xx___x_x_x_xxx_x_, true));
    }

    /// <summary>
    /// True for any line that holds either _xx_x___x_x_xxx__xxx_x or ___x____x__x_xxxxx_x;
    /// __x_xxxx__xx__xxx_xx_x_x then switches to its column-bound checks for such lines.
    /// </summary>
    private bool __x_xx_x_xxxx_x_x_xx__x(string p_xxx_x_x__xxxxxxxxx_xxx_)
    {
        return (p_xxx_x_x__xxxxxxxxx_xxx_.Contains(_xx_x___x_x_xxx__xxx_x) || p_xxx_x_x__xxxxxxxxx_xxx_.Contains(___x____x__x_xxxxx_x));
    }

    /// <summary>
    /// Returns the first marker found in the order F401, F402, F403, F405, not the one that comes
    /// first in the string, and sets the out value to null with false when none of the four is
    /// present.
    /// </summary>
    public static bool ______x_xxx__xxx____x__(string _x_x_x__x__xx_x___x_x_, out char? __xx__x_x__x___x_xx____)
    {
        if (_x_x_x__x__xx_x___x_x_.Contains(_xx__x_x____x_x_xx__x__))
        {
            __xx__x_x__x___x_xx____ = _xx__x_x____x_x_xx__x__; return (true);
        }
        if (_x_x_x__x__xx_x___x_x_.Contains(_xx__xx__xx__xx_xxx_x_))
        {
            __xx__x_x__x___x_xx____ = _xx__xx__xx__xx_xxx_x_; return (true);
        }
        if (_x_x_x__x__xx_x___x_x_.Contains(_xxx_xx__x__xxx__x___x_x))
        {
            __xx__x_x__x___x_xx____ = _xxx_xx__x__xxx__x___x_x; return (true);
        }
        if (_x_x_x__x__xx_x___x_x_.Contains(_xx__xx__xxxx_x_xx___))
        {
            __xx__x_x__x___x_xx____ = _xx__xx__xxxx_x_xx___; return (true);
        }
        __xx__x_x__x___x_xx____ = null; return (false);
    }

    /// <summary>
    /// Answers whether a line counts as holding a tag: null text or one of the four markers gives
    /// true, unless the flag is set and the marker found is _xx__xx__xx__xx_xxx_x_, in which case
    /// the decision falls through to ___x__x_x_xxx_x_xxxxx___ and the position lookup.
    /// </summary>
    private bool _____x_x___xxxx_xxx(string? p___xx_xx_x_x__x___x_x_, int p___xx_xx_xx_xx_x___x__xx, bool ___x_xx_x__x_x__xxx_x_x)
    {
        char? ___xx__x_x__x___x_xx____ = null;
        // For null text the marker stays null, and since null differs from _xx__xx__xx__xx_xxx_x_
        // the inner test is always true, so a missing line always returns true here.
        if (p___xx_xx_x_x__x___x_x_ == null || ______x_xxx__xxx____x__(p___xx_xx_x_x__x___x_x_, out ___xx__x_x__x___x_xx____))
        {
            if (!___x_xx_x__x_x__xxx_x_x || ___xx__x_x__x___x_xx____ != _xx__xx__xx__xx_xxx_x_)
            {
                return true;
            }
        }

        // Reached when no marker of the four was found, or when the flag is set and the marker is
        // _xx__xx__xx__xx_xxx_x_; only lines that ___x__x_x_xxx_x_xxxxx___ accepts can still give
        // true.
        if (___x__x_x_xxx_x_xxxxx___(p___xx_xx_x_x__x___x_x_))
        {
            Guid p_it = ___x__xxx____xxx__xx___x(p___xx_xx_xx_xx_x___x__xx); //A bit evil messure to get a local unique identifier
            ___xx_____xxx___xxx p_xx, p_x_xx;
            __x___xxx_xx__xxx_x_x__x(p_it, false, out p_xx, out p_x_xx);
            // The line counts only when the two positions stored for its identifier lie on
            // different lines.
            return (p_xx.__xxx__xxxx_xx_xxxxx_x != p_x_xx.__xxx__xxxx_xx_xxxxx_x);
        }
        return false;
    }

    /// <summary>
    /// The first clause is true when the line holds _xx__x_x____x_x_xx__x__ and parsing it finds no
    /// range; because that marker is checked first in ______x_xxx__xxx____x__, the -1 line index
    /// passes the tag check and goes straight to the transform and the match source.
    /// </summary>
    public bool _x_xx__xx_xxx_________xx(string __xx_xx_xx_x__xx_xxxxx__)
    {
        return ((__xx_xx_xx_x__xx_xxxxx__.Contains(_xx__x_x____x_x_xx__x__) && 
            !____xx_xx_x__x_x_x_x_xxx(__xx_xx_xx_x__xx_xxxxx__, -1, out _))
            || __xx_xx_xx_x__xx_xxxxx__.Contains(_xxx_xx__x__xxx__x___x_x)
            || __xx_xx_xx_x__xx_xxxxx__.Contains(_xx__xx__xxxx_x_xx___));
    }

    #endregion Public

    /// <summary>
    /// Looks up the line by index and applies the two-marker test to it.
    /// </summary>
    internal bool _____x_xxx___xxxxx_x_x_(int _x___xx_x_x_xxx_xxxxx)
        => __x_xx_x_xxxx_x_x_xx__x(_x_x_xxxxx___x_____x__x(_x___xx_x_x_xxx_xxxxx));

    /// <summary>
    /// Null-safe: a line that cannot be found counts as not holding either marker.
    /// </summary>
    internal bool _xx__xx__x_x__xx____xx_x(int ______x_x_xxxx___x_xxx_x)
    {
        string? p_xxx_x = _x_x_xxxxx___x_____x__x(______x_x_xxxx___x_xxx_x);
        return p_xxx_x != null && (p_xxx_x.Contains(_xxx_xx__x__xxx__x___x_x) || p_xxx_x.Contains(_xx__xx__xxxx_x_xx___));
    }

    internal bool __x__x____x___xx__x__x__(int _xxx_x_xxx____x_xxxx__x)
    {
        while (_xxx_x_xxx____x_xxxx__x > 0)
        {
            _xxx_x_xxx____x_xxxx__x--;
            if (!_xx__xx__x_x__xx____xx_x(_xxx_x_xxx____x_xxxx__x)) return false;
        }
        return true;
    }

    internal bool __x_xx_xx_x_x_x__x__x_x(int _x_xx___xxx___xxxx__x_xx, bool _x__x_xx_x_xx___x_x_x)
        => _____x_x___xxxx_xxx(_x_x_xxxxx___x_____x__x(_x_xx___xxx___xxxx__x_xx),
            _x_xx___xxx___xxxx__x_xx, _x__x_xx_x_xx___x_x_x);

    /// <summary>
    /// Turns each match from _x_x__xxxx__x___x_____xx.__x___x___x___xx_xxx_xxx into a range on the
    /// given line that starts at the match's _x__xxx_xxx__xxxx__x_x_ and ends
    /// __x_x_xxx_xx__xx__xxx__ characters later, paired with text taken from element 2 of its
    /// ________xx___xx_x_x.
    /// </summary>
    private static List<Tuple<_x_x_xx_xxx_x_xx__xxx_x_, string>> ___xxx_xxx__x_xxx_x___xx(
        string p_xx_x_x_x__xxx__x___, int p_xxx___x_xxx__xxx_x_x_xx)
    {
        List<Tuple<_x_x_xx_xxx_x_xx__xxx_x_, string>> p_x___xx_xxxx__xxx__x_ =
            new List<Tuple<_x_x_xx_xxx_x_xx__xxx_x_, string>>();
        foreach (var p_x___ in _x_x__xxxx__x___x_____xx.__x___x___x___xx_xxx_xxx(p_xx_x_x_x__xxx__x___))
        {
            _x_x_xx_xxx_x_xx__xxx_x_ p_xx_x_x_xx_xxx_xx__xxx_x_ = new _x_x_xx_xxx_x_xx__xxx_x_(
                new ___xx_____xxx___xxx(p_xxx___x_xxx__xxx_x_x_xx, p_x___._x__xxx_xxx__xxxx__x_x_),
                new ___xx_____xxx___xxx(p_xxx___x_xxx__xxx_x_x_xx, p_x___._x__xxx_xxx__xxxx__x_x_ + p_x___.__x_x_xxx_xx__xx__xxx__));
            string p_xxxx_xx_x__x_x_x_xxx_ = p_x___.________xx___xx_x_x[2].____x_x__xxxxxxxxx_xxx_x;
            // Keeps only the first space-separated word, so "  ab cd" becomes "ab"; text made only
            // of spaces splits into nothing and is kept unchanged.
            string[] p_xx_xxx_xxx_xx_x_x___ = p_xxxx_xx_x__x_x_x_xxx_.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (p_xx_xxx_xxx_xx_x_x___.Length != 0)
            {
                p_xxxx_xx_x__x_x_x_xxx_ = p_xx_xxx_xxx_xx_x_x___[0];
            }
            var p_x__x_x = new Tuple<_x_x_xx_xxx_x_xx__xxx_x_, string>(p_xx_x_x_xx_xxx_xx__xxx_x_, p_xxxx_xx_x__x_x_x_xxx_);
            p_x___xx_xxxx__xxx__x_.Add(p_x__x_x);
        }
        return p_x___xx_xxxx__xxx__x_;
    }

    /// <summary>
    /// Note that this is a bad way to localize any file/paragraph in a project. 
    /// It's only for heading component identification.
    /// </summary>
    public string _x__xxxxx_xxx_x___x(___xx_____xxx___xxx __xx_x___xxx______x_x_)
    {
        string p_xx_x_x_x__xxx__x___ = _x_x_xxxxx___x_____x__x(__xx_x___xxx______x_x_.__xxx__xxxx_xx_xxxxx_x);
        // The position must point at an _x__xx__xx___x__x_____x character; otherwise an exception
        // is thrown, and a column past the end of the line throws from the indexer.
        if (p_xx_x_x_x__xxx__x___[__xx_x___xxx______x_x_.__xx___xxxxxx___xx__xxx] != _x__xx__xx___x__x_____x) throw (new Exception(___x__x_xxxxx_x_x_xx("x1%!x/\t\u001E\u001D\u000Fëæþ·ðÊØ\u0093Ü®½¡²ý\u0085\u009FÒ", "") + $"{__xx_x___xxx______x_x_}"));
        string p_xxxx_xx_x__x_x_x_xxx_ = p_xx_x_x_x__xxx__x___.Substring(__xx_x___xxx______x_x_.__xx___xxxxxx___xx__xxx + 1);
        int p_xxx_x = p_xxxx_xx_x__x_x_x_xxx_.IndexOf(_x__xx__xx___x__x_____x);
        if (p_xxx_x == -1)
        {
            throw (new Exception(___x__x_xxxxx_x_x_xx("", "") + $"{__xx_x___xxx______x_x_}"));
        }
        // Returns the text between the opening marker and the next one; for a line "a", marker,
        // "xyz", marker, "b" with the position at column 1, the result is "xyz".
        return p_xxxx_xx_x__x_x_x_xxx_.Remove(p_xxx_x);
    }

    /// <summary>
    /// Same range building as ___xxx_xxx__x_xxx_x___xx but over the matches of
    /// __xxxxx_x_x____xx_____x_.__x_xxx_xxxxxxx__xxxxx_, and the element 2 text is kept whole
    /// without splitting at spaces.
    /// </summary>
    private static List<Tuple<_x_x_xx_xxx_x_xx__xxx_x_, string>> ______xx_____x_xx_xxxx(
        string p_x____x_x_xxxxx_xx____x_, int p_x___x_xx__xxx_x_x__xx_)
    {
        List<Tuple<_x_x_xx_xxx_x_xx__xxx_x_, string>> p_x___xx_xxxx__xxx__x_ =
            new List<Tuple<_x_x_xx_xxx_x_xx__xxx_x_, string>>();
        foreach (var p_x___ in __xxxxx_x_x____xx_____x_.__x_xxx_xxxxxxx__xxxxx_(p_x____x_x_xxxxx_xx____x_))
        {
            _x_x_xx_xxx_x_xx__xxx_x_ p_xx_x_x_xx_xxx_xx__xxx_x_ = new _x_x_xx_xxx_x_xx__xxx_x_(
                new ___xx_____xxx___xxx(p_x___x_xx__xxx_x_x__xx_, p_x___._x__xxx_xxx__xxxx__x_x_),
                new ___xx_____xxx___xxx(p_x___x_xx__xxx_x_x__xx_, p_x___._x__xxx_xxx__xxxx__x_x_ + p_x___.__x_x_xxx_xx__xx__xxx__));
            string p_xxxx_xx_x__x_x_x_xxx_ = p_x___.________xx___xx_x_x[2].____x_x__xxxxxxxxx_xxx_x;
            var p_x__x_x = new Tuple<_x_x_xx_xxx_x_xx__xxx_x_, string>(p_xx_x_x_xx_xxx_xx__xxx_x_, p_xxxx_xx_x__x_x_x_xxx_);
            p_x___xx_xxxx__xxx__x_.Add(p_x__x_x);
        }
        return p_x___xx_xxxx__xxx__x_;
    }

    /// <summary>
    /// Collects the ranges of one line after it passes the tag check with the flag set and goes
    /// through _xxxxxxxxx_x_xxx__xxxx_; the out list is created first, so callers get an empty list
    /// rather than null on every false return.
    /// </summary>
    private bool ____xx_xx_x__x_x_x_x_xxx(string p_xx____xx_xxx______x_xxx,
        int p_x_x__xx____x__x__x___x_,
        out List<_x_x_xx_xxx_x_xx__xxx_x_> p_x___xx_xxxx__xxx__x_)
    {
        p_x___xx_xxxx__xxx__x_ = new List<_x_x_xx_xxx_x_xx__xxx_x_>();
        if (p_xx____xx_xxx______x_xxx == null || !_____x_x___xxxx_xxx(p_xx____xx_xxx______x_xxx,
            p_x_x__xx____x__x__x___x_, true)) return false;
        p_xx____xx_xxx______x_xxx = _xxxxxxxxx_x_xxx__xxxx_(p_xx____xx_xxx______x_xxx, p_x_x__xx____x__x__x___x_);
        foreach (var p_xx in ___xxx_xxx__x_xxx_x___xx(p_xx____xx_xxx______x_xxx, p_x_x__xx____x__x__x___x_))
        {
            p_x___xx_xxxx__xxx__x_.Add(p_xx.Item1);
        }
        return p_x___xx_xxxx__xxx__x_.Count > 0;
    }


    #region Public

    /// <summary>
    /// Picks, from the ranges on the position's line, the one whose start or end column is closest
    /// to the position's column, and returns its paired text as well.
    /// </summary>
    public bool __xx__xxx____x_x_xx_xxx(___xx_____xxx___xxx _xxxxx_xxx_xx_x_x_____,
            out _x_x_xx_xxx_x_xx__xxx_x_ _xx_xx_x_x__x__x_xx___x_,
            out string? _____xxx__x_x__x__x___x_,
            __x_x_____xxx_xx_xxx__x_ _x__xx_xx__xx__x__x_x_ = __x_x_____xxx_xx_xxx__x_.__xxxx_x__xx___x_xxx_,
            bool _xx__x_xx__x__x_x__x = true
            )
    {
        string? p_x____xxx__x_xx = _x_x_xxxxx___x_____x__x(_xxxxx_xxx_xx_x_x_____.__xxx__xxxx_xx_xxxxx_x);
        _____xxx__x_x__x__x___x_ = null;
        // Defaults returned when the line fails the tag check or when every range is skipped.
        _xx_xx_x_x__x__x_xx___x_ =
            new _x_x_xx_xxx_x_xx__xxx_x_(___xx_____xxx___xxx.____x_xx___x__xx_x___x,
            ___xx_____xxx___xxx.____x_xx___x__xx_x___x);
        if (!_____x_x___xxxx_xxx(p_x____xxx__x_xx, _xxxxx_xxx_xx_x_x_____.__xxx__xxxx_xx_xxxxx_x,
            _xx__x_xx__x__x_x__x)) return (false);
        p_x____xxx__x_xx = _xxxxxxxxx_x_xxx__xxxx_(p_x____xxx__x_xx, _xxxxx_xxx_xx_x_x_____.__xxx__xxxx_xx_xxxxx_x);
        int p_x_x_x = int.MaxValue;
        foreach (var p_xx in ___xxx_xxx__x_xxx_x___xx(p_x____xxx__x_xx,
            _xxxxx_xxx_xx_x_x_____.__xxx__xxxx_xx_xxxxx_x))
        {
            _x_x_xx_xxx_x_xx__xxx_x_ p________ = p_xx.Item1;

            // Distances are measured by column only, since all ranges share the position's line
            // index.
            int p_x___x = Math.Abs(p________._____xxxxx__xx_____xxx_x.__xx___xxxxxx___xx__xxx - _xxxxx_xxx_xx_x_x_____.__xx___xxxxxx___xx__xxx);
            int p_x_____xx = Math.Abs(p________.__x_xxx_x_x___x_.__xx___xxxxxx___xx__xxx - _xxxxx_xxx_xx_x_x_____.__xx___xxxxxx___xx__xxx);

            // In the two named modes a range is skipped when its start, or its end, lies within
            // one column of the position, so a range that begins or ends right at the position is
            // not chosen.
            if (!((_x__xx_xx__xx__x__x_x_ == __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x && p_x___x <= 1)
                || (_x__xx_xx__xx__x__x_x_ == __x_x_____xxx_xx_xxx__x_._x_x______xxx_x_____x_x && p_x_____xx <= 1)))
            {
                // Both distances compete for the same minimum, and strict less-than keeps the
                // earlier range on ties; for example, at column 10 the ranges 2 to 6 and 12 to 20
                // give minimums 4 and 2, so the second wins.
                if (p_x___x < p_x_x_x)
                {
                    p_x_x_x = p_x___x;
                    _xx_xx_x_x__x__x_xx___x_ = p________; _____xxx__x_x__x__x___x_ = p_xx.Item2;
                }
                if (p_x_____xx < p_x_x_x)
                {
                    p_x_x_x = p_x_____xx;
                    _xx_xx_x_x__x__x_xx___x_ = p________; _____xxx__x_x__x__x___x_ = p_xx.Item2;
                }
            }
        }

        // Any range that is not skipped lowers the minimum below int.MaxValue, so true means at
        // least one candidate was kept.
        if (p_x_x_x < int.MaxValue)
        {
            return (true);
        }
        else
        {
            return (false);
        }
    }

    /// <summary>
    /// 
    /// For every new level, the start tag is incremented by 1. 
    /// The top level is index 0.
    ///  
    /// </summary>
    public bool __x__x_xxxx_x__xxx_x____(___xx_____xxx___xxx _x____xxxx__xx__x_x_____, //Note that it is never the endtag that is provided
        out _x_x_xx_xxx_x_xx__xxx_x_ _x______x__x__xxx_x__x_)
    {
        // Unlike __xx__xxx____x_x_xx_xxx, the line text is matched as it is, without the
        // _xxxxxxxxx_x_xxx__xxxx_ transform.
        string p_xx_x_x_x__xxx__x___ = _x_x_xxxxx___x_____x__x(_x____xxxx__xx__x_x_____.__xxx__xxxx_xx_xxxxx_x);
        foreach (var p_xx in ___xxx_xxx__x_xxx_x___xx(p_xx_x_x_x__xxx__x___, _x____xxxx__xx__x_x_____.__xxx__xxxx_xx_xxxxx_x))
        {
            _x_x_xx_xxx_x_xx__xxx_x_ bwx_x = p_xx.Item1;
            // Returns the first range from the first source for which _x_xx___x_xx__x__xx__x__
            // accepts the position.
            if (bwx_x._x_xx___x_xx__x__xx__x__(_x____xxxx__xx__x_x_____))
            {
                _x______x__x__xxx_x__x_ = bwx_x; return true;
            }
        }

        // The second match source is only tried when the position, taken as a one-character span
        // with both flags false, is not seen as a tag by __x_xxxx__xx__xxx_xx_x_x.
        if (!__x_xxxx__xx__xxx_xx_x_x(_x____xxxx__xx__x_x_____, _x____xxxx__xx__x_x_____, false, false))
        {
            foreach (var p_xx in ______xx_____x_xx_xxxx(p_xx_x_x_x__xxx__x___, _x____xxxx__xx__x_x_____.__xxx__xxxx_xx_xxxxx_x))
            {
                _x_x_xx_xxx_x_xx__xxx_x_ bwx_x = p_xx.Item1;
                if (bwx_x._x_xx___x_xx__x__xx__x__(_x____xxxx__xx__x_x_____))
                {
                    _x______x__x__xxx_x__x_ = bwx_x;
                    return (true);
                }
            }
        }

        // The null-forgiving operator satisfies the non-nullable out parameter; callers must check
        // the false return before using the range.
        _x______x__x__xxx_x__x_ = null!;
        return false;
    }

    /// <summary>
    /// 
    /// Returns true when the starttag is element no. 0 in the file data.
    /// Note that false will probrably be returned if true is expected when 
    /// __xxxxx_xxx_xx_x_x_____ != _xxxxxx_xx_x__x__, no specific handling is 
    /// available for data that must not be opened from a file.
    /// 
    /// </summary>

    public bool __x_xxxx__xx__xxx_xx_x_x(___xx_____xxx___xxx _xx__x__xx_xx__x_x_x__x_, //Usually in the swap ctor
        ___xx_____xxx___xxx _xxxxxx_xx_x__x__, //Note that it is never the endtag that is provided
        bool _x______xx_x__xxx_xx_xx = false, //This one is a slight mess since it also is used to 
        //simulate the end tag; in this case it must be inverted if true
        //but the outter method returns untill true is revived for the end tag
        bool __xx__xx_xx_x_x_xxx_x__ = false)
    {
        // Only line indexes bound the walk, so a start line after the end line skips the loop and
        // returns false.
        var p_xxxx_x__xx___xxxx__x_x = _xx__x__xx_xx__x_x_x__x_.__xxx__xxxx_xx_xxxxx_x;
        var p_xx_xxx____x__xx__x_x_x = _xxxxxx_xx_x__x__.__xxx__xxxx_xx_xxxxx_x;

        for (int location = p_xxxx_x__xx___xxxx__x_x; location <= p_xx_xxx____x__xx__x_x_x; location++)
        {
            string text = _x_x_xxxxx___x_____x__x(location);

            // Any line in the span that passes the tag check ends the walk, so lines after it are
            // never looked at.
            if (_____x_x___xxxx_xxx(text, location, __xx__xx_xx_x_x_xxx_x__))
            {
                // Both positions are compared with the same range start, so this false can only
                // happen when start and end are the same position, as in the single-position
                // wrappers.
                if (_x______xx_x__xxx_xx_xx && ____xx_xx_x__x_x_x_x_xxx(text, location, out List<_x_x_xx_xxx_x_xx__xxx_x_> p_xx_x_x))
                {
                    foreach (var p_x____x in p_xx_x_x)
                    {
                        if (_xx__x__xx_xx__x_x_x__x_ == p_x____x._____xxxxx__xx_____xxx_x
                            && _xxxxxx_xx_x__x__ == p_x____x._____xxxxx__xx_____xxx_x)
                        {
                            return false;
                        }
                    }
                }
                return true; // Larger parts of code does not expect return false if the found tag is not for the component.  
            }
            else if (__x_xx_x_xxxx_x_x_xx__x(text))
            {
                //Part of a code or quote section
                //An arguably trivial approximation of doing the range calculation 
                //which requires a lot of complex logic and code. This will do, 
                //it might break for special cases if the user alters the data file directly.

                if (location != p_xxxx_x__xx___xxxx__x_x && location != p_xx_xxx____x__xx__x_x_x)
                {
                    return true;
                }

                // Column bounds for the scan: the start column on the first line, else 0, and the
                // end column on the last line, else the line length.
                int p_xx_xxx = 0;
                if (location == p_xxxx_x__xx___xxxx__x_x)
                {
                    p_xx_xxx = _xx__x__xx_xx__x_x_x__x_.__xx___xxxxxx___xx__xxx;
                }
                else
                {
                    p_xx_xxx = 0;
                }

                int p_xx_xx_x_x = 0;
                if (location == p_xx_xxx____x__xx__x_x_x)
                {
                    p_xx_xx_x_x = _xxxxxx_xx_x__x__.__xx___xxxxxx___xx__xxx;
                }
                else
                {
                    p_xx_xx_x_x = text.Length;
                }

                if (text.Contains(_xx_x___x_x_xxx__xxx_x))
                {
                    int p__x_x_x___xxx_xx__xx__xx_x_ = 0;
                    // Counts _xx_x___x_x_xxx__xxx_x before the lower bound, clamped to the line
                    // length.
                    for (int p_xxx_x = 0; p_xxx_x < p_xx_xxx && p_xxx_x < text.Length; p_xxx_x++)
                    {
                        if (text[p_xxx_x] == _xx_x___x_x_xxx__xxx_x) p__x_x_x___xxx_xx__xx__xx_x_++;
                    }
                    // With an odd count, only a marker inside the bounds counts; for example,
                    // markers at columns 3 and 8 with a lower bound of 5 give a count of 1, so the
                    // answer is true when the upper bound is above 8.
                    if (p__x_x_x___xxx_xx__xx__xx_x_ % 2 == 0) //No connector at odd number, 
                                                               //meaning a 0 has been seen in consideration to the new line symbol.
                    {
                        return (true);
                    }
                    else
                    {
                        for (int p_xxx_x = p_xx_xxx; p_xxx_x < p_xx_xx_x_x; p_xxx_x++)
                        {
                            if (text[p_xxx_x] == _xx_x___x_x_xxx__xxx_x) return (true);
                        }
                    }
                }

                // A ___x____x__x_xxxxx_x before the upper bound counts, even if it lies before the
                // lower bound.
                int p_x__x_x_xx_xxx_xx_x_xx_x = text.IndexOf(___x____x__x_xxxxx_x);
                if (p_x__x_x_xx_xxx_xx_x_xx_x != -1 && p_x__x_x_xx_xxx_xx_x_xx_x < p_xx_xx_x_x)
                {
                    return (true);
                }

            }
        }
        return false;
    }

    /// <summary>
    /// Looks at the line before the given index, so the index must be at least 1; true when that
    /// line has length _x_x_x______x_xxx_x_xx__ and starts with _xx__xx__xxxx_x_xx___.
    /// </summary>
    internal bool _xx__x_____x_xx__x__xx_x(int __x_x_xxx_x___xxx__x_x__)
    {
        string p_xxx_x = _xx_x_____x__xxxx__xxx__[__x_x_xxx_x___xxx__x_x__ - 1];
        return (p_xxx_x.Length == _x_x_x______x_xxx_x_xx__ && p_xxx_x[0] == _xx__xx__xxxx_x_xx___);
    }

    /// <summary>
    /// Builds ranges over the whole document by appending start and end positions in turn and
    /// pairing them at the end; every start added is followed by a matching end, which keeps the
    /// count even for the pairing loop.
    /// </summary>
    internal List<_x_x_xx_xxx_x_xx__xxx_x_> __xxxx_xxx_x_xxx_x_x_()
    {
        List<___xx_____xxx___xxx> p_x____xxxx_x_ = new List<___xx_____xxx___xxx>();
        // True while a run of plain lines, those with neither marker and not special, is open; the
        // run starts at column 0 of its first line.
        bool p_xx_x_x_xx_xx__x_xxxx = false;
        for (int p_xxx_x = 0; p_xxx_x < _xx_x_____x__xxxx__xxx__.Count; p_xxx_x++)
        {
            string p_xx_x_x = _xx_x_____x__xxxx__xxx__[p_xxx_x];
            int p_x_x_xx_xxx_xx_x_xx = p_xx_x_x.IndexOf(_xx_x___x_x_xxx__xxx_x);
            int p_xx_x_xx_xxx_xx_x_xx = p_xx_x_x.IndexOf(___x____x__x_xxxxx_x);
            // Special lines add ranges only by closing an open run, and their own content is never
            // scanned.
            bool p_xx_x_x_x_xxx_x_ = _x_xx__xx_xxx_________xx(p_xx_x_x) || ___x__x_x_xxx_x_xxxxx___(p_xx_x_x);
            if (p_x_x_xx_xxx_xx_x_xx == -1 && p_xx_x_xx_xxx_xx_x_xx == -1 && !p_xx_x_x_x_xxx_x_)
            {
                if (!p_xx_x_x_xx_xx__x_xxxx)
                {
                    p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xxx_x, 0));
                    p_xx_x_x_xx_xx__x_xxxx = true;
                }
            }
            else
            {
                // A line with _xx_x___x_x_xxx__xxx_x or a special line ends an open run at the end
                // of the line before it.
                bool p_xx_xx_x___xxx_xx__ = !(p_x_x_xx_xxx_xx_x_xx == -1) || p_xx_x_x_x_xxx_x_;
                if (p_xx_x_x_xx_xx__x_xxxx & p_xx_xx_x___xxx_xx__)
                {
                    p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xxx_x - 1, _xx_x_____x__xxxx__xxx__[p_xxx_x - 1].Length));
                }
                // A non-special line with only ___x____x__x_xxxxx_x opens at column 0; if a run
                // was already open, it simply carries on, and in both cases the scan below closes
                // it at that marker.
                if (!p_xx_x_x_xx_xx__x_xxxx && !p_xx_xx_x___xxx_xx__)
                {
                    p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xxx_x, 0));
                }
                p_xx_x_x_xx_xx__x_xxxx = false;

                if (!p_xx_x_x_x_xxx_x_)
                {
                    bool p_xxx_xx_x______xx = !p_xx_xx_x___xxx_xx__;
                    for (int p_xx_xx_x = 0; p_xx_xx_x < p_xx_x_x.Length; p_xx_xx_x++)
                    {
                        if (p_xx_x_x[p_xx_xx_x] == _xx_x___x_x_xxx__xxx_x)
                        {
                            // Each marker toggles the open state: when closed it adds a start one
                            // column after the marker, when open an end at the marker; markers at
                            // columns 2 and 5 give the range 3 to 5.
                            p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xxx_x, p_xx_xx_x + (!p_xxx_xx_x______xx ? 1 : 0)));
                            p_xxx_xx_x______xx = !p_xxx_xx_x______xx;
                        }
                        else if (p_xx_x_x[p_xx_xx_x] == ___x____x__x_xxxxx_x)
                        {
                            // ___x____x__x_xxxxx_x closes an open range at its own column and
                            // stops the scan, so markers after it on the line are ignored.
                            if (p_xxx_xx_x______xx) p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xxx_x, p_xx_xx_x));
                            p_xxx_xx_x______xx = false;
                            break;
                        }
                    }
                    if (p_xxx_xx_x______xx) //If odd number of start-connectors when extending to new line, 
                                            //then close connector, but no new para start
                    {
                        p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xxx_x, p_xx_x_x.Length));
                        p_xxx_xx_x______xx = false;
                    }
                }
            }
        }

        if (p_xx_x_x_xx_xx__x_xxxx) //If reaching end of document, then close without new line char
        {
            p_x____xxxx_x_.Add(_xx_x__x___xx____x____);
        }

        List<_x_x_xx_xxx_x_xx__xxx_x_> p_xx_xxx = new List<_x_x_xx_xxx_x_xx__xxx_x_>();
        // Consecutive entries form one range, so entry i is a start and entry i+1 its end.
        for (int p_xxx_x = 0; p_xxx_x < p_x____xxxx_x_.Count; p_xxx_x += 2)
        {
            //All is wrapped in a list in case the para tag should be turned into a graph, where 
            //several tags can be applicable to the same location string.
            p_xx_xxx.Add(new _x_x_xx_xxx_x_xx__xxx_x_(p_x____xxxx_x_[p_xxx_x], p_x____xxxx_x_[p_xxx_x + 1]));
        }
        return p_xx_xxx;
    }

    /// <summary>
    /// Same toggling scan as __xxxx_xxx_x_xxx_x_x_ but for one line alone, with no runs across
    /// lines and no handling of special lines.
    /// </summary>
    internal List<_x_x_xx_xxx_x_xx__xxx_x_> _x_xxxx_xx__x____xxxxx_x(int ____x_xx_xx_xx___x__xx)
    {
        List<___xx_____xxx___xxx> p_x____xxxx_x_ = new List<___xx_____xxx___xxx>();
        int p_xx_xx_x_x__x__x_xx___x_ = ____x_xx_xx_xx___x__xx;
        string text = _xx_x_____x__xxxx__xxx__[p_xx_xx_x_x__x__x_xx___x_];
        int p_x_x_xx_xxx_xx_x_xx = text.IndexOf(_xx_x___x_x_xxx__xxx_x);
        int p_xx_x_xx_xxx_xx_x_xx = text.IndexOf(___x____x__x_xxxxx_x);
        // A line without either marker becomes one range from column 0 to its length.
        if (p_x_x_xx_xxx_xx_x_xx == -1 && p_xx_x_xx_xxx_xx_x_xx == -1)
        {
            p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xx_xx_x_x__x__x_xx___x_, 0));
            p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xx_xx_x_x__x__x_xx___x_, text.Length));
        }
        else
        {
            // Without _xx_x___x_x_xxx__xxx_x the line must hold ___x____x__x_xxxxx_x, so a range
            // opens at column 0 and closes at that marker.
            bool p_xxx_xx_x______xx = p_x_x_xx_xxx_xx_x_xx == -1;
            if (p_xxx_xx_x______xx)
            {
                p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xx_xx_x_x__x__x_xx___x_, 0));
            }

            for (int p_xxx_x = 0; p_xxx_x < text.Length; p_xxx_x++)
            {
                if (text[p_xxx_x] == _xx_x___x_x_xxx__xxx_x)
                {
                    p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xx_xx_x_x__x__x_xx___x_, p_xxx_x + (!p_xxx_xx_x______xx ? 1 : 0)));
                    p_xxx_xx_x______xx = !p_xxx_xx_x______xx;
                }
                else if (text[p_xxx_x] == ___x____x__x_xxxxx_x)
                {
                    if (p_xxx_xx_x______xx) p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xx_xx_x_x__x__x_xx___x_, p_xxx_x));
                    p_xxx_xx_x______xx = false;
                    break;
                }
            }
            // An odd number of markers leaves a range open, so it is closed at the line length.
            if (p_xxx_xx_x______xx)
            {
                p_x____xxxx_x_.Add(new ___xx_____xxx___xxx(p_xx_xx_x_x__x__x_xx___x_, text.Length));
            }
        }

        List<_x_x_xx_xxx_x_xx__xxx_x_> p_xx_xxx = new List<_x_x_xx_xxx_x_xx__xxx_x_>();
        for (int p_xxx_x = 0; p_xxx_x < p_x____xxxx_x_.Count; p_xxx_x += 2)
        {
            //All is wrapped in a list in case the para tag should be turned into a graph, where 
            //several tags can be applicable to the same location string.
            p_xx_xxx.Add(new _x_x_xx_xxx_x_xx__xxx_x_(p_x____xxxx_x_[p_xxx_x], p_x____xxxx_x_[p_xxx_x + 1]));
        }
        return p_xx_xxx;
    }

    /// <summary>
    /// True when the two positions stored for the identifier are equal, as decided by the ==
    /// operator of ___xx_____xxx___xxx.
    /// </summary>
    public bool ______x_x____x___x_x__x(Guid _xx_x_xxx___xxx__x__xx_x)
    {
        ___xx_____xxx___xxx p_xx, p_x_xx;
        __x___xxx_xx__xxx_x_x__x(_xx_x_xxx___xxx__x__xx_x, false, out p_xx, out p_x_xx);
        return p_xx == p_x_xx;
    }

    /// <summary>
    /// The number of stored lines; __xx__xx_xxxx_x_xxxx____x relies on it being 0 when no lines are
    /// stored.
    /// </summary>
    public int _x_x_x__x__xx_x_xxx_x___ => _xx_x_____x__xxxx__xxx__.Count;

    /// <summary>
    /// Looks up the entry by identifier and returns its _x_x_x____x_x___x_xx_xxx.
    /// </summary>
    public string __x_x__xx_xxxxxxxx___x_(Guid _____xxx______x_x__xxx_)
    {
        return _xxx___xxxxx__xxx_x_x__[_____xxx______x_x__xxx_]._x_x_x____x_x___x_xx_xxx;
    }

    /// <summary>
    /// ToList copies the keys into a new list, so the result does not change when entries are later
    /// added or removed.
    /// </summary>
    public List<Guid> _xxxx____xxxx__x_xxxx_x_ => _xxx___xxxxx__xxx_x_x__.Keys.ToList();
    #endregion Public

}
