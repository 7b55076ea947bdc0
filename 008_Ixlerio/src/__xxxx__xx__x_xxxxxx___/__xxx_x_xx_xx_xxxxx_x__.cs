/*
 * Turns one line of the organizer's text into a line model of glyphs for drawing. The line's
 * prefix is first parsed into line info: a raw flag, indent, level, alignment and a bullet or
 * numeric kind. Raw lines then get one glyph per character. Other lines are wrapped by the
 * organizer into rows at the given width, and each row segment becomes glyphs, some hidden, some
 * merged into one block glyph. At every column that matches a selection position, marker glyphs
 * with no character are inserted. One shared helper copies styling from a segment onto each glyph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio._x____x_x_xx_xxxx__xxxx;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___;

public partial class __xxx_x_xx_xx_xxxxx_x__
{
    /// <summary>
    /// Resolves each literal passed in through the encoded string table using its paired key. The
    /// comparisons below depend on the resolved values, not on the characters written in the
    /// source.
    /// </summary>
    private static string __xx____xx_x____x_xx__x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    private readonly IIxlerioOrganizer _xx_x____x__xxxxx__xxx_;

    /// <summary>
    /// Read through the organizer on every access, so it always reflects the object the organizer
    /// currently holds.
    /// </summary>
    private __xxx_x__xx_x__xx_xx__x_ __x___x___x__x_x__xx__x => _xx_x____x__xxxxx__xxx_._x_x__x_xxx___x____xxxx;
    
    private readonly string _xxx__xx__x_xx_xx___x_xx = __x__x__xxxx__x_xxxx__.__x___x___xxx___xx__xx_._x_xxx_x___x___xx_____;
    private readonly string ____xx_x_xx_xx_xx_xxx___ = __x__x__xxxx__x_xxxx__.__xx_xxxx_x_xx_x____x__x._x_xxx_x___x___xx_____;
    private readonly string ___xxx_xx_xxx______x__x_ = __x__x__xxxx__x_xxxx__.__xx_xxx_xx___x__x_xx_x_._x_xxx_x___x___xx_____;
    private readonly string _xxx___xxxx___x__x__x_ = __x__x__xxxx__x_xxxx__._x_xx____x__xxxx_xx_._x_xxx_x___x___xx_____;
    private readonly string ____xxxx___x_x__x______ = __x__x__xxxx__x_xxxx__._x_xx____x__xxxx_xx_._x__xxxxx____x____xxxx;
    private readonly string __x_xx__x__x___x_x__xx_x = __x__x__xxxx__x_xxxx__._____xxxx_x_x_x__xxxx_x._x_xxx_x___x___xx_____;
    private readonly string _xx__xx_xx__x___xx__xxx = __x__x__xxxx__x_xxxx__._____xxxx_x_x_x__xxxx_x._x__xxxxx____x____xxxx;
    private readonly string ____xxx___x___xx__x_x_xx = __x__x__xxxx__x_xxxx__._xxx__xx_xx_xxx_xxx_x__._x_xxx_x___x___xx_____;
    private readonly string _x__xxx___x____xxxx_xx = __x__x__xxxx__x_xxxx__._x_x_xxx________x_xx_xxx._x_xxx_x___x___xx_____;
    private readonly string _____xx__xxx_____x_ = __x__x__xxxx__x_xxxx__.____x__________x__x_xx__;

    internal __xxx_x_xx_xx_xxxxx_x__(IIxlerioOrganizer organizer)
    {
        // The organizer supplies the line text, the per-line checks, the wrapping into rows and
        // the current selection used to mark glyphs inactive.
        _xx_x____x__xxxxx__xxx_ = organizer;
    }

    /// <summary>
    /// Builds the per-line info from the raw text before any caret character is inserted, so prefix
    /// parsing never sees that character.
    /// </summary>
    private _x_x______xx_xx________x __x___x__x__xx__xx__x__(string lineText, int lineIndex)
    {
        _x_x______xx_xx________x info = new ();
        bool isRaw = __x___x___x__x_x__xx__x._xx_____xx_x__xx_xxx__x_(lineIndex);
        // Raw lines return with only the raw flag set; indent, level, alignment and the bullet
        // data keep their defaults.
        if (isRaw)
        {
            info.___xx_x____xxxxxx__xx__x = true;
            return info;
        }
        // The parser returns the bullet kind and, through out parameters, the alignment, indent,
        // prefix length and nesting level. The prefix length is used next to strip the prefix.
        ____xxxxx_xxx_x__xx_xx_x bulletType = __x__x__xxxx__x_xxxx__._x_xxx__xx__xx__x___x___(lineText,
            isRaw, out var alignment, out var indent, out var prefixLength, out var level);
        info._xxxx___x_x__xxx_x__x___ = indent;
        info._x_x_x_xx______xx_xxx___ = level;
        info._xx_xx_xxx_xx_____x__ = alignment;
        string content = lineText.Substring(prefixLength);

        // This per-line check is tested before the bullet kind, so a line that passes it records
        // only this flag, even if it also has a bullet.
        if (__x___x___x__x_x__xx__x.__x________x__xx__xxx___(lineIndex))
        {
            info.__xxxx_xxx__xx_xx__xx_ = true;
        }
        else if (bulletType == ____xxxxx_xxx_x__xx_xx_x.BulletOrdered)
        {
            // For ordered bullets the value is parsed from the content after the prefix, not from
            // the whole line.
            info.___x_xxxx_x_x_x__x___xxx = __x__x__xxxx__x_xxxx__._x__xxxx_x_x_xx___xxx___(content);
        }
        else if (bulletType == ____xxxxx_xxx_x__xx_xx_x.BulletTodo)
        {
            info._xxx____x_x_xx___x_xxxx_ = _x_x_x____x___xxx_x__x_._xxxxx_x__xxxxx_xx_x_xxx;
        }
        else if (bulletType == ____xxxxx_xxx_x__xx_xx_x.BulletDone)
        {
            info._xxx____x_x_xx___x_xxxx_ = _x_x_x____x___xxx_x__x_.____xxxx_x__x_x__xx_xxx;
        }
        else if (bulletType == ____xxxxx_xxx_x__xx_xx_x.BulletUnordered)
        {
            info._x_x__x_____x_xx____xxx = true;
        }
        else
        {
            // Lines that are none of the bullet kinds get an integer parsed from the content, cast
            // straight to the enum with no range check.
            info._xx_xx_xxx_x_xx__x____xx = (__xxx_xx_xxx_xxx__x_x__)__x__x__xxxx__x_xxxx__.____xxx__xxxx__xx__xx_(content);
        }
        return info;
    }

    /// <summary>
    /// Fills a glyph from a segment. The glyph's kind is always set. With a null segment nothing
    /// else is copied, which happens for raw-line markers.
    /// </summary>
    private void __x_xx___xx___x_xxx__xx_(__xx_xxxx_xxx__x_x___xx glyph, __xx____x_x_xxxxxxxx segment,
        _x_xx___xxxx__x_x_xx_x_ kind, bool highlighted)
    {
        glyph.__x_x_x_xx_x__xxxxx_xxx = kind;
        if (segment == null)
        {
            return;
        }

        glyph.__x____xx_x_xx_xxxx__xx_ = segment._xxxx_x_xxx_x_x_xxxxxxx;
        glyph._xx__x__xx__xx__xx__xxx_ = segment._xx___xx__x__xx__xxx_x__;
        glyph.__x_x__x__xxxx__x_x__xx = segment._x___xxxx_x_x_x____xx___;
        glyph.__xxx_x_x_x_xxxxxxxxx = segment.__xxx__xxx_xxx_x_;
        glyph._xxxxxxx___x_x_x__ = segment._xxxxxx_x____xxx_____xx;
        glyph._xxx_x_xx_x____x__x_x_x = segment.______x_xx___xxx_x___x_x;
        glyph.__xx__xx_x__x__xxx_x___ = segment.____xxxxxxxxxx_____x___;
        glyph._xx____xxx_xx_xx__x_xx_x = segment.__x_xxx_xx__x_x_x_xxxxx_;
        glyph._xxxx__x__x_xxx__xxxxx__ = highlighted;
        glyph._x_x_____x_xxxxx___x_x_ = segment.__xx__xx__x_xxx_xx_x__x;
        glyph._xxxx___x__x___xxx___xx = segment.____x__x_x___xx_xx____xx;
        glyph.__x_xxxxx__x__xx_xxxx_x = segment._____x____x___x__x_xxx__;
        glyph._xxxx_x____x_x_x____x = segment._x_x__xx___x_xx_x__x__xx;
        // These five flags can only be true when the kind is the enum's zero value. For any other
        // kind they are forced to false, whatever the segment holds.
        glyph._xx_xxx__x_x_x__x___xx = kind == 0 && segment._x__xx_x_xxx_x_____x_xx;
        glyph.__xx_x_xx_x_x__x____x___ = kind == 0 && segment._x_xxx__x_x_xx_x_____xx == __x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__;
        glyph.____xx_x_x__x_xxx_x_x_ = kind == 0 && __x__x__xxxx__x_xxxx__._x__x____xxx_xxx__(segment._x_xxx__x_x_xx_x_____xx);
        glyph.___xx_xxx____x_x_x__xx = kind == 0 && segment._x_x_xx__xx_x_xxx_____x_;
        glyph._x_xx___x_x_x___xxxx_x_x = kind == 0 && segment._xxx___x__x_xx &&
                                       !segment._x_x_xx__xx_x_xxx_____x_;

        if (kind == 0)
        {
            // Only the first matching branch applies. The first copies the segment text as is, the
            // second attaches an object with empty text, and the third takes the text between the
            // brackets.
            if (segment._x__xxxx___x___x_xxxxx)
            {
                glyph.__x___xxx___xx__xx_xx_xx = segment._x_xxx__x_x_xx_x_____xx;
            }
            else if (segment._xxx_xxxxxxxxxx___x_xxx_)
            {
                glyph.__xxxxx____x_x_xxxx___x_ = new _x_x_x__xx_x_x__x__x_x__
                {
                    ___x_x_x_xx_x_xxx__x__xx = segment.____x_xx___x____x____x_x,
                    ___x_xxxxxxx_xxx_ = ""
                };
            }
            else if (segment._xx_x_x__xxx_xx_x___x_x)
            {
                // Takes the text between the first '[' and the first ']'. For "[abc](x)", '[' is
                // at 0 and ']' at 4, so the substring starts at 1 with length 3, giving "abc". It
                // expects a '[' before a ']'; if ']' is missing, Substring throws.
                glyph.__xxxxx____x_x_xxxx___x_ = new _x_x_x__xx_x_x__x__x_x__
                {
                    ___x_x_x_xx_x_xxx__x__xx = segment.____x_xx___x____x____x_x, ___x_xxxxxxx_xxx_ =
                        segment._x_xxx__x_x_xx_x_____xx.Substring(
                            segment._x_xxx__x_x_xx_x_____xx.IndexOf('[') + 1,
                            segment._x_xxx__x_x_xx_x_____xx.IndexOf(']') -
                            (segment._x_xxx__x_x_xx_x_____xx.IndexOf('[') + 1))
                };
            }
        }

        // Copied only when the first segment flag is set and the second is clear.
        if (segment._x___x_xx__xx_xxxx__x_ && !segment._x__xxx_x_______xxx___xx)
        {
            glyph._x__x_xx_x__x__xxxxxx_ = segment.__x______xxxx_x__x____x_;
        }
    }

    /// <summary>
    /// Builds the glyph line for one line index. Selection markers are placed by matching
    /// positions, and insertCaret controls whether a caret character is written into the text
    /// first.
    /// </summary>
    private _xxxx__x_xxxxxxxx_x_xxxx ___x___xxx_x__xxxx____x(int lineIndex, int width,
        _xx___x___xxx_xx_xx_xx_ selection, bool insertCaret)
    {
        string text = __x___x___x__x_x__xx__x.__xx__x_xxxx_x_x_xx__x(lineIndex);
        _xxxx__x_xxxxxxxx_x_xxxx line = new (__x___x__x__xx__xx__x__(text, lineIndex),
            lineIndex);
        if (insertCaret)
        {
            text = text.Insert(selection._xx_x_xx___x_xxxxxx__xxx._x_x__x__xx__xxxxx__xx__, '\uF409'.ToString());
        }

        if (line.__xx____xx_xx_x_x__x_xx_.___xx_x____xxxxxx__xx__x)
        {
            var glyphs = new List<__xx_xxxx_xxx__x_x___xx>();
            // Marker glyphs are checked before each character and once more at text.Length. This
            // lets a selection position at the end of the line still produce a marker.
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                _x__x______xxx__x____x_(glyphs, new __xxx_x___x__xxx__x_x_xx(lineIndex, i),
                    selection, null);
                var charGlyph = new __xx_xxxx_xxx__x_x___xx(c, false);
                charGlyph._xxxx__x__x_xxx__xxxxx__ = false;
                glyphs.Add(charGlyph);
            }
            _x__x______xxx__x____x_(glyphs, new __xxx_x___x__xxx__x_x_xx(lineIndex, text.Length),
                selection, null);
            line.____xx__xxx__x_xxxxxx_x_(glyphs);
        }
        else
        {
            // The organizer wraps the text into rows no wider than width. Each row's segments
            // carry their own start positions, which the glyph builder uses for column numbers.
            var rows = _xx_x____x__xxxxx__xxx_.__x__xxxxx__xxxx_xx___(text, "", "", int.MaxValue, lineIndex, 0, 0,
                __x__x_xxx_xxx_x_xxxxxxx.Left, true, width);
            foreach (____xxxxx___xxx_x row in rows)
            {
                var segments = row._xxxxxxx_____x___x_x____().ToList();
                foreach (__xx____x_x_xxxxxxxx segment in segments)
                {
                    var segmentGlyphs = _x_x__xxx_xx_xxx_xxxx_x_(segment, selection, lineIndex,
                        line.__xx____xx_xx_x_x__x_xx_);
                    line.____xx__xxx__x_xxxxxx_x_(segmentGlyphs);
                }

                // Tail markers are emitted only after the last row. A position equal to the end of
                // the text therefore gets its markers exactly once. Last() requires that row to
                // contain at least one segment.
                if (ReferenceEquals(row, rows[rows.___xx_x_x_xx_xxx_x___xx_ - 1]))
                {
                    var tailGlyphs = new List<__xx_xxxx_xxx__x_x___xx>();
                    var lastSegment = segments.Last();
                    // Markers at the last segment's end position take their styling from that
                    // segment.
                    _x__x______xxx__x____x_(tailGlyphs, lastSegment.__x__x__x_x_xxxx____xx, selection, lastSegment);
                    if (tailGlyphs.Count > 0)
                    {
                        line.____xx__xxx__x_xxxxxx_x_(tailGlyphs);
                    }
                }
            }
        }
        
        // More than three glyphs with this flag is treated as an error for the whole line. The
        // message combines two resolved literals with a property of the line.
        if (line.__x_xx__x__xxxxxxxxxx_xx.Where(glyph => glyph._xxx_____x______x___).Count() > 3)
        {
            throw new Exception(__xx____xx_x____x_xx__x_("Ö+\\¹rÔ\u0095I\u008bx\u0096ëø", "ÖDO»\nÒÞ*º\u0017ÒÃëøXæ:Â©\"Nò¿úÓ]"
            ) + $"{line.__xx_xxxx_x__x_x____x__}" + __xx____xx_x____x_xx__x_("ø", "':¿µ\u0086\u0013i\u0093aê)DTg"));
        }
        
        return line;
    }

    /// <summary>
    /// Converts one wrapped segment into glyphs. It decides how many leading characters to hide,
    /// then either collapses the segment into a single block glyph or emits one glyph per visible
    /// character.
    /// </summary>
    private List<__xx_xxxx_xxx__x_x___xx> _x_x__xxx_xx_xxx_xxxx_x_(__xx____x_x_xxxxxxxx segment, _xx___x___xxx_xx_xx_xx_ selection,
        int lineIndex, _x_x______xx_xx________x lineInfo)
    {
        string text = segment._x_xxx__x_x_xx_x_____xx;
        int startColumn = segment.___xx_x____x__x__x_x_xx._x_x__x__xx__xxxxx__xx__;
        var glyphs = new List<__xx_xxxx_xxx__x_x___xx>();
        // A value of -1 means nothing is hidden, because every index i passes i >= -1. The rules
        // below run in order and a later match overrides an earlier one. The ordered-number rule
        // applies only if nothing else matched.
        int firstVisible = -1;

        if (segment.____x_x__xxxx___x_xxx)
        {
            if (segment._____x___x_____x__x__xx?._x_xxx__x_x_xx_x_____xx !=
                __xx____xx_x____x_xx__x_("$", "\u009Dm94\u0093"))
            {
                if (text == __xx____xx_x____x_xx__x_("+", "ÛÑ©©µ#]\u009A") ||
                    text == __xx____xx_x____x_xx__x_("3", "\u0092ÒêÍtÔã\u0097") ||
                    text == __xx____xx_x____x_xx__x_("\u001E", "3Kv@õ²ºXE¶ñ\u0010J\u0084"))
                {
                    // Setting the index to the text length hides every character of the segment.
                    // Marker glyphs are still emitted for each column.
                    firstVisible = segment._x_xxx__x_x_xx_x_____xx.Length;
                }
            }
        }

        if (segment._____x_xxxxx__xx_x__x_x ||
            segment._x_xx_xxx_xx_x___x_x_x ||
            segment._____xxx__x_x_x_x___x_)
        {
            if (!segment._______xx_x__x___x__x_x_ &&
                !__x__x__xxxx__x_xxxx__._x__x____xxx_xxx__(segment._x_xxx__x_x_xx_x_____xx))
            {
                firstVisible = segment._x_xxx__x_x_xx_x_____xx.Length;
            }
        }

        if (_x_xxx_xxx__x__xx_xx_x__(segment, lineInfo))
        {
            // Hides just the leading space when the helper recognizes a space that follows a
            // matching parent segment.
            firstVisible = 1;
        }

        bool isSeparator;

        if (firstVisible == -1 && lineInfo.__x__xxxxx__x___x_x__xxx)
        {
            __x__x__xxxx__x_xxxx__.__xxxxx___xxx_x_xxx___x_(
                __x___x___x__x_x__xx__x.
                    _____x_x___x_xx_xxxxxx__(
                        segment.___xx_x____x__x__x_x_xx.___x____x__x__x_x_xx__x_), out _,
                out int number, out int numberOffset, out _);
            // The count of hidden characters is the digits of the number plus 2, plus the number
            // offset, minus the segment's start column. For number 12, offset 0 and start column
            // 0, that is 2+2+0-0 = 4 characters. A segment starting at column 4 or later gives 0
            // or less, so nothing is hidden.
            int skip = number.ToString().Length + 2 + numberOffset -
                      segment.___xx_x____x__x__x_x_xx._x_x__x__xx__xxxxx__xx__;
            if (skip > 0)
            {
                firstVisible = skip;
            }
        }

        isSeparator = segment._x_xxx__x_x_xx_x_____xx == __x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__;
        // The non-short-circuit | only joins boolean flags here, so the result matches ||. An
        // empty segment text never takes the block path.
        if (!string.IsNullOrEmpty(segment._x_xxx__x_x_xx_x_____xx) &&
            ((segment._xx_x_x__xxx_xx_x___x_x ||
              segment._x__xxxx___x___x_xxxxx ||
              segment._x__xx_x_xxx_x_____x_xx) | isSeparator ||
             segment._xxx___x__x_xx || segment._x_x_xx__xx_x_xxx_____x_ ||
             __x__x__xxxx__x_xxxx__._x__x____xxx_xxx__(segment._x_xxx__x_x_xx_x_____xx)))
        {
            // Markers are emitted for every column inside the segment, then one block glyph stands
            // for all its characters, which are not drawn one by one. The column just past the
            // segment is not checked here.
            for (int i = 0; i < segment._x_xxx__x_x_xx_x_____xx.Length; i++)
            {
                _x__x______xxx__x____x_(glyphs, new __xxx_x___x__xxx__x_x_xx(lineIndex, startColumn + i), selection, 
                    segment);
            }

            __xx_xxxx_xxx__x_x___xx blockGlyph = new (default, false);
            __x_xx___xx___x_xxx__xx_(blockGlyph, segment, _x_xx___xxxx__x_x_xx_x_._x__xxx_x_x____xxx_x_xxx,
                false);
            glyphs.Add(blockGlyph);
            return glyphs;
        }

        for (int i = 0; i < text.Length; i++)
        {
            __xx____x_x_xxxxxxxx source = segment;
            // For segments with this flag, marker glyphs take their styling from the parent
            // segment when there is one. Character glyphs keep their own segment's styling.
            if (segment._____x_xxxxx__xx_x__x_x && segment._____x___x_____x__x__xx != null)
            {
                source = segment._____x___x_____x__x__xx;
            }

            _x__x______xxx__x____x_(glyphs, new __xxx_x___x__xxx__x_x_xx(lineIndex, startColumn + i), selection, source);
            // Markers are placed before the visibility test, so hidden prefix columns still show
            // caret and selection markers. The inserted caret code point is never drawn.
            if (i >= firstVisible && text[i] != 62473)
            {
                // A glyph is marked inactive when the selection being drawn is not the organizer's
                // current one.
                bool isInactive = _xx_x____x__xxxxx__xxx_.__x__xxx__x_____x_xx_x != selection;
                var charGlyph = new __xx_xxxx_xxx__x_x___xx(text[i], isInactive);
                bool highlighted = false;
                // Highlighting is turned off for lines that pass the per-line check, for lines
                // whose line-info text matches the helper test, and for segments with this flag.
                if (!__x___x___x__x_x__xx__x.__x________x__xx__xxx___(lineIndex) &&
                    !__x__x__xxxx__x_xxxx__.____x_x__x___x_x_xxxxx(
                        __x___x___x__x_x__xx__x.
                            _____x_x___x_xx_xxxxxx__(lineIndex)) &&
                    !segment.____xx____xx___x_x_x__)
                {
                    // The result is the glyph's own value as the constructor left it. Failing
                    // that, it is true for the first character when the parent segment has the
                    // resolved text and the flag.
                    highlighted = charGlyph._xxxx__x__x_xxx__xxxxx__ || i == 0 &&
                        segment._____x___x_____x__x__xx != null &&
                        segment._____x___x_____x__x__xx._x_xxx__x_x_xx_x_____xx == __xx____xx_x____x_xx__x_("]", "") &&
                        segment._____x___x_____x__x__xx._____x_xxxxx__xx_x__x_x;
                }

                __x_xx___xx___x_xxx__xx_(charGlyph, segment, _x_xx___xxxx__x_x_xx_x_._x__xxx_x_x____xxx_x_xxx, highlighted);

                glyphs.Add(charGlyph);
            }
        }

        return glyphs;
    }

    /// <summary>
    /// Compares one position with the selection's three positions. For each match it appends a
    /// character-less glyph in the order caret, start, end, so up to three markers can share a
    /// position. Returns true if at least one was added.
    /// </summary>
    private bool _x__x______xxx__x____x_(List<__xx_xxxx_xxx__x_x___xx> glyphs, __xxx_x___x__xxx__x_x_xx position,
        _xx___x___xxx_xx_xx_xx_ selection, __xx____x_x_xxxxxxxx segment)
    {
        bool added = false;
        if (position == selection._x_xxx____xxxxx___xx__x_)
        {
            __xx_xxxx_xxx__x_x___xx caretGlyph = new __xx_xxxx_xxx__x_x___xx(default, false);
            __x_xx___xx___x_xxx__xx_(caretGlyph, segment, _x_xx___xxxx__x_x_xx_x_._xx____xxx___x_x__x_x, false);
            glyphs.Add(caretGlyph);
            added = true;
        }

        if (position == selection.__xxx_xxxxxx_xx____x___)
        {
            __xx_xxxx_xxx__x_x___xx startGlyph = new __xx_xxxx_xxx__x_x___xx(default, false);
            __x_xx___xx___x_xxx__xx_(startGlyph, segment,
                _x_xx___xxxx__x_x_xx_x_._x_xx_x____x__x_xxxxxxx_, false);
            glyphs.Add(startGlyph);
            added = true;
        }

        if (position == selection.__x__xxxxx_x_x_x_x___x__)
        {
            __xx_xxxx_xxx__x_x___xx endGlyph = new __xx_xxxx_xxx__x_x___xx(default, false);
            __x_xx___xx___x_xxx__xx_(endGlyph, segment,
                _x_xx___xxxx__x_x_xx_x_._x_xx__xxxx___x__xxx_x__, false);
            glyphs.Add(endGlyph);
            added = true;
        }

        return added;
    }

    /// <summary>
    /// True only when the segment starts with a space, the line has this flag or is an unordered
    /// bullet, and the parent segment has its flag and text equal to one of three resolved
    /// literals. Any other case returns false.
    /// </summary>
    private bool _x_xxx_xxx__x__xx_xx_x__(__xx____x_x_xxxxxxxx segment, _x_x______xx_xx________x lineInfo)
    {
        if (!string.IsNullOrEmpty(segment._x_xxx__x_x_xx_x_____xx) &&
            segment._x_xxx__x_x_xx_x_____xx[0] == ' ')
        {
            if (lineInfo._xxx____x__xxx__x_x__x__ ||
                lineInfo._x_x__x_____x_xx____xxx)
            {
                return segment._____x___x_____x__x__xx != null &&
                       segment._____x___x_____x__x__xx.____x_x__xxxx___x_xxx && (
                           segment._____x___x_____x__x__xx._x_xxx__x_x_xx_x_____xx ==
                           __xx____xx_x____x_xx__x_("e", "YDIh?") ||
                           segment._____x___x_____x__x__xx._x_xxx__x_x_xx_x_____xx ==
                           __xx____xx_x____x_xx__x_("B", "") ||
                           segment._____x___x_____x__x__xx._x_xxx__x_x_xx_x_____xx ==
                           __xx____xx_x____x_xx__x_("0", "\u0015]³ô[ý\u0082Nù¦"));
            }
        }

        return false;
    }
}
