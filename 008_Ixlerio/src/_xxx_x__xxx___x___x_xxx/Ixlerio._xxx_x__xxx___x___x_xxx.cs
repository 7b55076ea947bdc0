/*
 * Turns selections into text or paragraph lists and inserts paragraph lists back at a target,
 * returning the resulting text and a new selection. When a check on _x_____x___xx____x__xxxx
 * matches the selection's start or range, the work goes to a nested organizer through a callback
 * that calls the same method on that organizer's own selection. Insertion first settles an anchor
 * paragraph at the target, splices the new paragraphs around it, then renders them with
 * _x____xx__xxxx_xxxxx_x_. The member __x__xxx__xxx__x__x_x_xx is shared state whose selection is
 * reset after replacing or redirecting. Two helpers fold lists of characters or formats into one
 * value, clearing properties that differ.
 */
using Ixlerio.__xxxxx__x______x____xx;
using Ixlerio._xxx_xx_x___x__xxxx;
using Ixlerio._xxx_x__xxx___x___x_xxx.____xxxxx_x_____xxxxxx;
using Ixlerio._xxx_x__xxx___x___x_xxx.__xxxxxxxxxxxx__x___x_;
using Ixlerio._xxx_x__xxx___x___x_xxx._x_xx__xxxxx_xx_xx__x.__xxx_xxx_xxxx_x__x____;
using Ixlerio._xxx_x__xxx___x___x_xxx.__x_x_xxxxxx__xxx_x;
using Ixlerio._x__x_____x_xx__x_x.__x___x_x___xxxxxxx;
using Ixlerio._x__x_____x_xx__x_x.____xxx_x__xxxx__xx___x;
using Ixlerio._x__x__x____x__xx_x.__x___x__x__xx_____x___;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Sys.__xxxxx_x___xxx_xx__xx;

namespace Ixlerio._xxx_x__xxx___x___x_xxx;

public partial class __x_xx_x_____x__x_xxx_x
{
    /// <summary>
    /// Wraps the shared decoding table so each literal below is read with its paired key; the
    /// decoded values are used as separators and as a replacement string.
    /// </summary>
    private static string _xxx____x__xx_xx__xx_x__(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    /// <summary>
    /// Renders the content covered by source as text. The branch taken depends on the check applied
    /// to the selection start: if it matches, the text is processed line by line, and otherwise
    /// paragraph by paragraph, with the parts joined by '\n'.
    /// </summary>
    internal string _x__x___x_x_xx__xxx____x(__x__x___x_xxxxx_xxx__x_ source)
    {
        if (_x_____x___xx____x__xxxx.__x_____x__x_x_xxxx_x_xx(source._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx))
        {
            // Splits the text obtained from the selection start into an array of lines. Each of
            // these lines is then rewritten in place.
            var lines = _x_x_x__xxxx_xx__x_x____.__x_____xx_xxxx___xx___x(_x_____x___xx____x__xxxx.__x_xxxx_xx_xxx__x_x___(source._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx), false);

            // The bound stops one short, so the final element of the array is joined unchanged.
            for (int i = 0; i < lines.Length - 1; i++)
            {
                var line = _x_x_x__xxxx_xx__x_x____._x____xxx____x_x____xx__(lines[i], null);
                // The callback runs with a nested organizer. It overwrites line with that
                // organizer's rendering of its own selection, so whatever the previous step
                // produced is replaced whenever the callback is invoked.
                ___x_xxx____xx______xx__.__xxx__x__xx_x__x__x(line, false, organizer =>
                {
                    line = organizer._xxx_xx_x_x__x_xx_x_x___._x__x___x_x_xx__xxx____x(organizer._x_x__xxxxxxx_x__xx__x__);
                    return;
                });

                // The decoded substring is replaced by a constant after the nested rendering, so
                // occurrences the nested organizer produced are replaced as well.
                line = line.Replace(_xxx____x__xx_xx__xx_x__("\u000e", "ò°&:(¥\u008aÉå\u0002}¯EA"), _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx);

                lines[i] = line;
            }

            return string.Join(_xxx____x__xx_xx__xx_x__("Þ", ""), lines);
        }

        var paragraphs = ___x__x_x____x_x_xx___x_(source, false, false, false);
        var builder = new StringBuilder();

        foreach (var paragraph in paragraphs)
        {
            // When this flag is set, the paragraph is represented only by text derived from its
            // position field, and its characters are not read.
            if (paragraph._x_x_xxx_x__xx__x_x____x)
            {
                // A newline is added only between entries, so the output has no leading or
                // trailing separator.
                if (builder.Length > 0)
                {
                    builder.Append('\n');
                }

                builder.Append(_x_____x___xx____x__xxxx.__x_xxxx_xx_xxx__x_x___(paragraph._xxxx_x_x_xxxxxx_x___x_x));
            }
            else
            {
                var text = paragraph.__x__x_xxx___x_x__x__x__(false, true);
                var firstCheck = _x_x_x__xxxx_xx__x_x____.___x__x_x__x___x___x_x_x(text);
                var secondCheck = _x_x_x__xxxx_xx__x_x____._x_x______xxx_xx__xx__x_(text);
                var thirdCheck = _x_x_x__xxxx_xx__x_x____._x_xx__x_xxx_x__xx_xx__(text);
                var fourthCheck = _x_x_x__xxxx_xx__x_x____._xxxxxx_xxx_x_xxx_(text, out _);

                // Range recomputation runs only when none of the four text checks matches. If any
                // one matches, the characters keep their current flag values.
                if (!firstCheck && !secondCheck && !thirdCheck && !fourthCheck)
                {
                    var fullText = paragraph.__x__x_xxx___x_x__x__x__(true, true);
                    var ranges = _x_____x___xx____x__xxxx.____xx____xx_x_____x__xx(fullText, _x_____x___xx____x__xxxx._x_xx_x__x__xx_x_x_xx_(paragraph._xxxx_x_x_xxxxxx_x___x_x), _x_____x___xx____x__xxxx.__x_____x__x_x_xxxx_x_xx(paragraph._xxxx_x_x_xxxxxx_x___x_x));

                    // Indexes paragraph characters by position in fullText. The paragraph must
                    // therefore hold at least fullText.Length characters.
                    for (int index = 0; index < fullText.Length; index++)
                    {
                        var character = paragraph._____xxxx_x_xxx_______[index];

                        // A character is flagged if its index lies in an active range. It also
                        // keeps an existing flag when it is a space (code 32) or has the other
                        // flag set. Otherwise the flag is cleared.
                        character.____x___x___________x__x = _______x__x__x__xxxxx_xx(index, ranges) || (paragraph._____xxxx_x_xxx_______[index].____x___x___________x__x && (paragraph._____xxxx_x_xxx_______[index].__xx__xxxxxx_xxxx_x_x_ == 32 || paragraph._____xxxx_x_xxx_______[index].__x_x_xx__x________x));
                    }
                }

                if (builder.Length > 0)
                {
                    builder.Append('\n');
                }

                // Converts a one-element list and keeps only its single resulting string.
                builder.Append(_x____xx__xxxx_xxxxx_x_(new List<__x_x_xxxxx_xxx___xx__xx> { paragraph }, out _)[0]);
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Returns the flag of the last range of the selected kind whose start is at or before
    /// position. Ranges of other kinds are ignored, and an empty list yields false. The early
    /// return assumes ranges are ordered by start. Example: matching ranges start at 0 (true), 5
    /// (false) and 9 (true); position 7 takes true at 0, then false at 5, and stops at 9, returning
    /// false.
    /// </summary>
    private bool _______x__x__x__xxxxx_xx(int position, List<_x_____x___x_x_____x__xx> ranges)
    {
        bool result = false;

        for (int i = 0; i < ranges.Count; i++)
        {
            if (ranges[i].___x____x_x___xx_xxxx == ___xxx_xx_x_______x_xxxx._x___x__x__x_x__x__xxx_)
            {
                if (ranges[i].__xxxxxx__xx_x_x______x > position)
                {
                    return result;
                }

                result = ranges[i]._xxxxxx_xx__xxxxx_x_x_xx;
            }
        }

        return result;
    }

    /// <summary>
    /// Collects the paragraphs of source, or returns null when the source flag is not set. When the
    /// first or last paragraph's format has the checked flag, one neighbouring paragraph whose
    /// first character is flagged is emptied.
    /// </summary>
    internal List<__x_x_xxxxx_xxx___xx__xx> ___x___xxxxx_xx_x_x__xx_(__x__x___x_xxxxx_xxx__x_ source)
    {
        if (!source._xx___xxx_x_xxxx_x__xx__)
        {
            return null;
        }

        var paragraphs = ___x__x_x____x_x_xx___x_(source, false, false, false);
        paragraphs = _x__x____x___xxx_xx_xxx(paragraphs, false);

        if (paragraphs.Count > 0)
        {
            // Scans forward from the second paragraph and clears only the first match, leaving the
            // characters list empty but keeping the paragraph in the list.
            if (paragraphs[0].___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__)
            {
                for (int i = 1; i < paragraphs.Count; i++)
                {
                    if (paragraphs[i]._____xxxx_x_xxx_______.Count > 0 && paragraphs[i]._____xxxx_x_xxx_______[0]._x_x___xx_xx_xx___xxxx_x)
                    {
                        paragraphs[i]._____xxxx_x_xxx_______.Clear();
                        break;
                    }
                }
            }

            if (paragraphs.Count > 1 && paragraphs[paragraphs.Count - 1].___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__)
            {
                // Scans backward from the last paragraph, index 0 included, and clears only the
                // first match found.
                for (var i = paragraphs.Count - 1; i >= 0; i--)
                {
                    if (paragraphs[i]._____xxxx_x_xxx_______.Count > 0 && paragraphs[i]._____xxxx_x_xxx_______[0]._x_x___xx_xx_xx___xxxx_x)
                    {
                        paragraphs[i]._____xxxx_x_xxx_______.Clear();
                        break;
                    }
                }
            }
        }

        return paragraphs;
    }

    /// <summary>
    /// Inserts paragraphs at target and returns the rendered text, reporting the resulting
    /// selection through resultSelection. When the check on target start and end matches, the whole
    /// insert is delegated to the nested organizer, and its text and selection are returned.
    /// </summary>
    internal string __x_x__xx__x_x__x_xxxxx(List<__x_x_xxxxx_xxx___xx__xx> paragraphs, __x__x___x_xxxxx_xxx__x_ target, out __x__x___x_xxxxx_xxx__x_ resultSelection)
    {
        if (_x_____x___xx____x__xxxx._x__xxxxxx_x___x____x___(target._xx_x_xx____xx_____x__x_, target._x__xxxxx_xxxxxxx_xx))
        {
            return __x__x_xxxxxx_xxx_x_x__x(target, out resultSelection, organizer =>
            {
                var text = organizer._xxx_xx_x_x__x_xx_x_x___.__x_x__xx__x_x__x_xxxxx(paragraphs, organizer._x_x__xxxxxxx_x__xx__x__, out var selection);

                return new ____xx_xx_xxxxxx______
                {
                    _xxx_xx_xxxxx_xxxx_x_x__ = text,
                    _x_xxx__xxx__xx__x____xx = selection
                };
            }, false);
        }

        __x_x_xxxxx_xxx___xx__xx anchor;

        // With the flag set, the anchor is the first paragraph after the target's paragraphs pass
        // through _xx______xxx_x_xx___x; otherwise it is the first raw paragraph.
        if (target._xx___xxx_x_xxxx_x__xx__)
        {
            anchor = _xx______xxx_x_xx___x(___x__x_x____x_x_xx___x_(target, false, false, false)).First();
        }
        else
        {
            // When the start matches the check, the target is collapsed to a single point and the
            // method recurses on that point.
            if (_x_____x___xx____x__xxxx.__x_____x__x_x_xxxx_x_xx(target._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx))
            {
                __x__xxx__xxx__x__x_x_xx.__xxxxx_xxxx__xx__x___xx(target._xx_x_xx____xx_____x__x_);
                var adjustedTarget = new __x__x___x_xxxxx_xxx__x_(new _xx__x_xxxxxxx__xx___xx
                {
                    _xxx____xxx___x_x__x = target._xx_x_xx____xx_____x__x_,
                    ___xx_x_xx__x_x______xx = target._xx_x_xx____xx_____x__x_,
                    ___xx_x_xxxxx_x_xxx_x_x_ = target._xx_x_xx____xx_____x__x_
                });

                // A zero value in this field moves the collapsed point by one through
                // ___xxxx__xxx__xxxxxxxxx before recursing.
                if (target._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx == 0)
                {
                    var position = __xx___xxxx____x_x_xx_x_.___xxxx__xxx__xxxxxxxxx(target._xx_x_xx____xx_____x__x_, 1);
                    adjustedTarget = new __x__x___x_xxxxx_xxx__x_(new _xx__x_xxxxxxx__xx___xx
                    {
                        _xxx____xxx___x_x__x = position,
                        ___xx_x_xx__x_x______xx = position,
                        ___xx_x_xxxxx_x_xxx_x_x_ = position
                    });
                }

                // The organizer's selection is set to the collapsed point before the recursive
                // call, so the recursion reads the updated selection.
                __x__xxx__xxx__x__x_x_xx._x__xxxxxx_x__x_x_____x(adjustedTarget, false);

                return __x_x__xx__x_x__x_xxxxx(paragraphs, adjustedTarget, out resultSelection);
            }

            anchor = ___x__x_x____x_x_xx___x_(target, false, false, false).First();
        }

        var result = new List<__x_x_xxxxx_xxx___xx__xx>();

        for (int i = 0; i < paragraphs.Count; i++)
        {
            var paragraph = paragraphs[i];

            // A single paragraph is spliced into the anchor itself before the anchor's first
            // marked character, or at index 0 when none is marked. The method returns during the
            // first pass.
            if (paragraphs.Count == 1)
            {
                var insertIndex = anchor._____xxxx_x_xxx_______.IndexOf(anchor._____xxxx_x_xxx_______.FirstOrDefault(character => character._x____x_xx__x__xxxx));

                insertIndex = insertIndex == -1 ? 0 : insertIndex;

                anchor._xxx__x___x_xx_x_x__x_(insertIndex, paragraph._____xxxx_x_xxx_______);

                result.Add(anchor);

                return string.Join(_xxx____x__xx_xx__xx_x__("ñ", "â×Lôdö\u00a0\u0015¿UH"), _x____xx__xxxx_xxxxx_x_(result, out resultSelection));
            }

            if (i == 0)
            {
                // The first output paragraph copies the incoming paragraph's format. It keeps the
                // anchor's characters up to the first marked one, then appends the incoming
                // characters.
                var first = new __x_x_xxxxx_xxx___xx__xx(new ____x__x__xxx___xx_xx_xx(paragraph.___x___xx___xx___xx), anchor._xxxx_x_x_xxxxxx_x___x_x + i);

                foreach (var character in anchor._____xxxx_x_xxx_______)
                {
                    if (character._x____x_xx__x__xxxx)
                    {
                        break;
                    }

                    first.___xx___xxx___x_x_x__xx_(character);
                }

                first._xxx__x___x_xx_x_x__x_(first._____xxxx_x_xxx_______.Count, paragraph._____xxxx_x_xxx_______);

                result.Add(first);
            }
            else if (i == paragraphs.Count - 1)
            {
                // The last output paragraph starts with the incoming characters and then appends
                // every marked anchor character. Unmarked anchor characters are appended only
                // while exactly three marked ones have been seen.
                var last = new __x_x_xxxxx_xxx___xx__xx(new ____x__x__xxx___xx_xx_xx(paragraph.___x___xx___xx___xx), anchor._xxxx_x_x_xxxxxx_x___x_x + i);

                last._xxx__x___x_xx_x_x__x_(last._____xxxx_x_xxx_______.Count, paragraph._____xxxx_x_xxx_______);

                var count = 0;

                foreach (var character in anchor._____xxxx_x_xxx_______)
                {
                    if (character._x____x_xx__x__xxxx)
                    {
                        last.___xx___xxx___x_x_x__xx_(character);
                        count++;
                    }
                    else if (!character._x____x_xx__x__xxxx && count == 3)
                    {
                        last.___xx___xxx___x_x_x__xx_(character);
                    }
                }

                result.Add(last);
            }
            else
            {
                // Middle paragraphs are reused as they are, only renumbered. Positions run
                // consecutively from the anchor, for example an anchor at 10 gives 10, 11 and 12
                // for three paragraphs.
                paragraph._xxxx_x_x_xxxxxx_x___x_x = anchor._xxxx_x_x_xxxxxx_x___x_x + i;

                result.Add(paragraph);
            }
        }

        // With an empty paragraphs list the loop never runs, and the join covers whatever
        // _x____xx__xxxx_xxxxx_x_ returns for an empty result.
        return string.Join(_xxx____x__xx_xx__xx_x__("»", "\u000fÈ´%»à'\u0007k"), _x____xx__xxxx_xxxxx_x_(result, out resultSelection));
    }

    /// <summary>
    /// Builds the inserted text through the organizer, replaces the span from the converted target
    /// start to the converted target end, then moves the organizer's selection to the selection the
    /// insert produced.
    /// </summary>
    internal void ____xxx__xxx_x___xx_x_x(List<__x_x_xxxxx_xxx___xx__xx> paragraphs, __x__x___x_xxxxx_xxx__x_ target)
    {
        var text = __x__xxx__xxx__x__x_x_xx._xxx_xx_x_x__x_xx_x_x___.__x_x__xx__x_x__x_xxxxx(paragraphs, target, out var selection);
        var start = __x__xxx__xxx__x__x_x_xx._xx_x_x__xxx_x___xxx_x__.___xx__x_xxx_____x____xx(target._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx);
        var end = __x__xxx__xxx__x__x_x_xx._xx_x_x__xxx_x___xxx_x__.____xxxxxx_x____xxx_xxx(target._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx);

        __x__xxx__xxx__x__x_x_xx.__x_xx_xxxx__xx_xx_x___(text, start, end, out _, false);

        __x__xxx__xxx__x__x_x_xx._x__xxxxxx_x__x_x_____x(selection, false);
    }

    /// <summary>
    /// Applies style to every character, but only when style is non-null and no paragraph holds a
    /// character differing from a default character. Otherwise nothing is changed, so paragraphs
    /// are never partly styled.
    /// </summary>
    internal void _xxxx_x___xxx______xxxx(List<__x_x_xxxxx_xxx___xx__xx> paragraphs, _x_x__xx_xx_x__x_x_x__ style)
    {
        if (style == null)
        {
            return;
        }

        if (paragraphs.Any(item => _x___x_xxx__xxx_xx_x____(item)))
        {
            return;
        }

        foreach (var paragraph in paragraphs)
        {
            foreach (var character in paragraph._____xxxx_x_xxx_______)
            {
                character._x_xxx_x_xxxxx_xxx___xxx(style);
            }
        }
    }

    /// <summary>
    /// Returns true as soon as one character differs from a freshly built default character. An
    /// empty paragraph returns false.
    /// </summary>
    private bool _x___x_xxx__xxx_xx_x____(__x_x_xxxxx_xxx___xx__xx paragraph)
    {
        var defaultCharacter = new _x_x__xx_xx_x__x_x_x__(null, false);

        if (paragraph._____xxxx_x_xxx_______.Any(character => !character._x__x_x_x_x_xx______x___(defaultCharacter)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Folds characters into one. Boolean properties are OR-ed across the list, and either colour
    /// becomes SKColor.Empty once any two differ. A null or empty list returns a new default
    /// character.
    /// </summary>
    private _x_x__xx_xx_x__x_x_x__ ____x_xxx__x__x_xx_xxx(List<_x_x__xx_xx_x__x_x_x__> characters)
    {
        var merged = new _x_x__xx_xx_x__x_x_x__(null, false);

        if (characters != null && characters.Count > 0)
        {
            // Accumulation starts from the first element, which is also visited again by the loop;
            // comparing it with itself changes nothing.
            merged = characters[0];

            foreach (var character in characters)
            {
                merged.___x____xxxxx_xx__xx_x_ |= character.___x____xxxxx_xx__xx_x_;
                merged._xxx_xx___x_xxx__x_x |= character._xxx_xx___x_xxx__x_x;
                merged._x_xxx__xxxxx__x_x_x_x |= character._x_xxx__xxxxx__x_x_x_x;
                merged._x_xxx_xx__xx__x_xxx_xx_ |= character._x_xxx_xx__xx__x_xxx_xx_;
                merged._x_xxx____x_x_xxx___x__ |= character._x_xxx____x_x_xxx___x__;

                // If either side carries this flag, the string property is set to a fixed decoded
                // value.
                if (merged.__x____x_x_xx__xx_xx_x__ || character.__x____x_x_xx__xx_xx_x__)
                {
                    merged._x___xx_x___x__xxxx_xx__ = _xxx____x__xx_xx__xx_x__("Õ", "Yúño}\u007f\u0087=5þ");
                }

                merged.___xx__x_xxx__x_xxxx_ |= character.___xx__x_xxx__x_xxxx_;
                merged.__x__x_x_xx_x___xx__x__ |= character.__x__x_x_xx_x___xx__x__;
                merged.__x_xxx_x___xxxxx___xxxx |= character.__x_xxx_x___xxxxx___xxxx;
                merged.___x_xx_xxx_xxxxx_xxxx |= character.___x_xx_xxx_xxxxx_xxxx;
                merged._x_x___xx_xx_xx___xxxx_x |= character._x_x___xx_xx_xx___xxxx_x;

                if (merged._x_x_x___x__x_x_xxx_x != character._x_x_x___x__x_x_xxx_x)
                {
                    // Once cleared, the colour stays Empty, because any later non-empty colour
                    // also differs from Empty.
                    merged._x_x_x___x__x_x_xxx_x = SKColor.Empty;
                }

                if (merged.__x__xxxxxx__x_xxx_xx___ != character.__x__xxxxxx__x_xxx_xx___)
                {
                    merged.__x__xxxxxx__x_xxx_xx___ = SKColor.Empty;
                }
            }
        }

        return merged;
    }

    /// <summary>
    /// Folds formats into one starting from a copy of the first. For each compared property, a
    /// value that differs anywhere is reset: enums to a fixed member or Unknown, numbers to 0,
    /// booleans to false. A null or empty list returns a new default format.
    /// </summary>
    private ____x__x__xxx___xx_xx_xx __x_x_xxx_x_xx_xxx_x__(List<____x__x__xxx___xx_xx_xx> formats)
    {
        var merged = new ____x__x__xxx___xx_xx_xx();

        if (formats != null && formats.Count > 0)
        {
            merged = new ____x__x__xxx___xx_xx_xx(formats[0]);

            foreach (var format in formats)
            {
                if (merged._xxxx___x_x____xx__x_xx != format._xxxx___x_x____xx__x_xx)
                {
                    merged._xxxx___x_x____xx__x_xx = _x_xx____x__x_x_____xx_x.___xx__x_x__xx__xx_;
                }

                if (merged._x__x_xxx__x_x_____x_x__ != format._x__x_xxx__x_x_____x_x__)
                {
                    merged._x__x_xxx__x_x_____x_x__ = ____x_xxxxxx___x__xxxx.Unknown;
                }

                if (merged.___xxx____xx_x____x_xx_ != format.___xxx____xx_x____x_xx_)
                {
                    merged.__x____xx___xxx____xxx = _x___x_____x__xxx__xx_._xxx_x_x_xxxx_x__x_xx;
                }

                if (merged.___x_x__x_______x_x__xx != format.___x_x__x_______x_x__xx)
                {
                    merged.___x_x__x_______x_x__xx = 0;
                }

                if (merged._x__xx_xx_x_xx_xx__x_xxx != format._x__xx_xx_x_xx_xx__x_xxx)
                {
                    merged._x__xx_xx_x_xx_xx__x_xxx = 0;
                }

                if (merged._____xx__x_xx_xx_x_xxxx_ != format._____xx__x_xx_xx_x_xxxx_)
                {
                    merged._x_x__xxx__x_x__x__x_xx = 0;
                }

                if (merged._xxxxx__xx_x__xxx__x_xx != format._xxxxx__xx_x__xxx__x_xx)
                {
                    merged._xxxxx__xx_x__xxx__x_xx = false;
                }

                if (merged.__xxx_x__x___xx__xxx_x__ != format.__xxx_x__x___xx__xxx_x__)
                {
                    merged.__xxx_x__x___xx__xxx_x__ = false;
                }
            }
        }

        return merged;
    }
}
