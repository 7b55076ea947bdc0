/*
 * Produces text from a post's lines and merges character and line formatting. When the post's
 * identifier passes the id check, the text is built per segment by calling the same-named method
 * on each organizer's object. Otherwise the post is expanded into lines with
 * _______xx_xxx___xxx___x_, each line's characters are re-marked against computed ranges, and each
 * line is rendered through _xx__x_____xx_xx______. ___xxxx_x____x__x__x splices a list of lines
 * into the first line of a post, and _x___x__xxx_xxx_x_xx____ passes that text and its result
 * object on to _____xx____xx_xx_x_xx_xx. The private merge helpers fold a list of characters or
 * line formats into one value, keeping what agrees and resetting what differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DiffPlex.DiffBuilder;
using HtmlAgilityPack;
using Ixlerio._x_xx_x__x__x__x____;
using Ixlerio._xxx__x_x__x__x___x_;
using Ixlerio._x__x_xxx__xx_xx_x__;
using Ixlerio.____xxxxxx__x___x__x___;
using Ixlerio._x_xxxxxxx_xx_x_x__x_;
using Ixlerio._xxx_____x___x_____x;
using Ixlerio._x_xxx_x___xx_x___xx;
using Ixlerio.___x_xxxx_x__xx___x_;
using Ixlerio._x___xxxxx___x_xx___;
using SkiaSharp;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public partial class _x__x__xxx_x_x_x_x__xxx_
    {
        /// <summary>
        /// Builds newline-separated text for post. In the segmented case the string is split, each
        /// segment but the last is rebuilt through the callback, and the pieces are rejoined. In
        /// the line case, lines flagged by __xx__x___x_xxx_xxxx_xx contribute only their converted
        /// number, and the other lines are rendered one at a time. A newline goes before every line
        /// except the first, so the text has no leading or trailing newline.
        /// </summary>
        internal string __xxxx______xxxx____xxxx(_xx_x_x___x____xxx_x_x_ post)
        {
            if (__xx____xx_x_x___xxxx_._x_xxx_x__xxx_x_xxx__xx(post._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_))
            {
                string[] segments = _xxxx_xxx___xxxx____x__x._xxxx__x_x__xx_x___x___x(__xx____xx_x_x___xxxx_.__xxxxx_x_xx___xxx_x__x(post._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_), false);
                // The bound Length - 1 leaves the final element untouched, so a one-element array
                // comes back unchanged from Join.
                for (int i = 0; i < segments.Length - 1; i++)
                {
                    string segment = _xxxx_xxx___xxxx____x__x._xxx__x__x_x__xxx_xxxxx_(segments[i], null);
                    // The callback overwrites segment with the text from the same-named method on
                    // the organizer's object, called with the organizer's own argument. If the
                    // callback is not invoked, the value from the line above stays.
                    IxlerioUtils.__xxx___x_____xx_x_x__x_(segment, false, organizer =>
                    {
                        segment = organizer._xx___xx_xxxxxx_x__xx__.__xxxx______xxxx____xxxx(organizer._xxx_____x___xxxx_xxx);
                    });
                    // The replacement runs after the callback, so it applies to whatever text the
                    // callback left in segment.
                    segment = segment.Replace(__xxxx_x___x_xx_x_x____x_._x_x___xx_x_xx_x_xx_xxx_, _xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x);

                    segments[i] = segment;
                }
                return string.Join(__xxxx_x___x_xx_x_x____x_._xxx____xxx__x_xx_x____, segments);
            }

            List<____x_x___x__xxxx__x_xx> lines = _______xx_xxx___xxx___x_(post, false, false, false);

            StringBuilder builder = new StringBuilder();
            foreach (____x_x___x__xxxx__x_xx line in lines)
            {
                if (line.__xx__x___x_xxx_xxxx_xx)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append('\n');
                    }
                    builder.Append(__xx____xx_x_x___xxxx_.__xxxxx_x_xx___xxx_x__x(line._x___x___xxxxx___x_x_xx));
                }
                else
                {
                    // Text from the (false, true) call is what the four kind checks test, while
                    // fullText from the (true, true) call is what the ranges and the marking loop
                    // cover, so the two strings may differ.
                    string text = line._xx_x_xx_x____x__xxxx(false, true);
                    bool isFirstKind = _xxxx_xxx___xxxx____x__x._x__xx_x__xxx_x_xx_xxx__(text);
                    bool isSecondKind = _xxxx_xxx___xxxx____x__x._xx_xx___x__xx__x__x_xxx(text);
                    bool isThirdKind = _xxxx_xxx___xxxx____x__x._xx_xx__xx_xxx_xxx__xx_x(text);
                    // The out index is not read afterwards; only the boolean result counts.
                    bool isFourthKind = _xxxx_xxx___xxxx____x__x._x_xx___x_x_xx_x_xx___x_(text, out int index);
                    // Marks are recomputed only when the text matches none of the four checks;
                    // otherwise each character keeps its existing mark flag.
                    if (!isFirstKind
                        && !isSecondKind
                        && !isThirdKind
                        && !isFourthKind
                     )
                    {
                        string fullText = line._xx_x_xx_x____x__xxxx(true, true);
                        // The ranges come from the full text plus two values derived from the
                        // line's number field.
                        List<_x_x______x_xxxxxxxx_x__> ranges = __xx____xx_x_x___xxxx_._x__x__xx_xxxxx_____xx(
                            fullText,
                            __xx____xx_x_x___xxxx_.__x_xxxxx_x__xxxxxxx___x(line._x___x___xxxxx___x_x_xx),
                            __xx____xx_x_x___xxxx_._x_xxx_x__xxx_x_xxx__xx(line._x___x___xxxxx___x_x_xx));
                        // The loop indexes the character list by positions in fullText, so the
                        // list needs at least fullText.Length items or an
                        // ArgumentOutOfRangeException is thrown.
                        for (int i = 0; i < fullText.Length; i++)
                        {
                            ___x__x_x_xx_x__xx___x__ character = line._____x____xx_x_xx_xxx[i];
                            bool isMarked;
                            // Inside a range the character is marked. Outside, a character already
                            // marked stays marked only if its value is a space or
                            // _xx__xxx_x_x_x_x_x_x is set, and an unmarked one stays unmarked, so
                            // outside ranges marks can only be kept or cleared, never added.
                            if (!_x_xxx__x___x_x______x__(i, ranges))
                            {
                                if (line._____x____xx_x_xx_xxx[i]._xx_____xxx_____x_x_xx_x)
                                {
                                    char? value = line._____x____xx_x_xx_xxx[i].___xx_xx_x_x_xxxxx_x__;
                                    isMarked = value == ' ' || line._____x____xx_x_xx_xxx[i]._xx__xxx_x_x_x_x_x_x;
                                }
                                else
                                {
                                    isMarked = false;
                                }
                            }
                            else
                            {
                                isMarked = true;
                            }
                            character._xx_____xxx_____x_x_xx_x = isMarked;
                        }
                    }

                    if (builder.Length > 0)
                    {
                        builder.Append('\n');
                    }
                    // The line is rendered on its own as a one-item list and the first string is
                    // taken; the out result is discarded.
                    List<string> rendered = _xx__x_____xx_xx______(new List<____x_x___x__xxxx__x_xx> { line }, out _xx_x_x___x____xxx_x_x_ _);
                    builder.Append(rendered[0]);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Walks ranges in list order, looking only at those whose kind equals the given constant,
        /// and returns the flag of the last such range starting at or before position. It stops at
        /// the first one starting after position, so the list is expected in ascending start order.
        /// Example: relevant ranges starting at 0 (true), 5 (false) and 9 (true) with position 7
        /// give false, since 9 &gt; 7 ends the scan after 5 was read. An empty list, or no relevant
        /// range at or before position, yields false.
        /// </summary>
        private bool _x_xxx__x___x_x______x__(int position, List<_x_x______x_xxxxxxxx_x__> ranges)
        {
            bool result = false;
            for (int i = 0; i < ranges.Count; i++)
            {
                if (ranges[i]._xxx__x_xx_xxx__xxx_xx == _x__x_xxxx__x___x_x_xx_._x__xx___xx___xxx_xx__x_)
                {
                    if (ranges[i].___xx__xxx_xxxxxx_xxxx > position)
                    {
                        return result;
                    }
                    result = ranges[i].___x_x_x_xxx_____x_x_xx_;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null unless the post's flag is set. Otherwise it returns the transformed lines
        /// after clearing, at most, the characters of one line near each end.
        /// </summary>
        internal List<____x_x___x__xxxx__x_xx> _xx___x_x_x_xx__xx__xxx(_xx_x_x___x____xxx_x_x_ post)
        {
            if (!post._x__x_x_xx_xx_x_xx_)
            {
                return null;
            }

            List<____x_x___x__xxxx__x_xx> lines =
                _______xx_xxx___xxx___x_(post, false, false, false);
            lines = _x_x___x_x_x_xx____x___(lines, false);

            if (lines.Count > 0)
            {
                if (lines[0]._xxx____xx__x__xx___x_x_._x_xxxxxx__x_xxxxxx___xx)
                {
                    for (int i = 1; i < lines.Count; i++)
                    {
                        if (lines[i]._____x____xx_x_xx_xxx.Count > 0 &&
                            lines[i]._____x____xx_x_xx_xxx[0]
                                .__x___x_x__xxx_______xxx)
                        {
                            lines[i]._____x____xx_x_xx_xxx.Clear();
                            break;
                        }
                    }
                }
                if (lines.Count > 1
                    && lines[lines.Count - 1]._xxx____xx__x__xx___x_x_
                        ._x_xxxxxx__x_xxxxxx___xx)
                {
                    for (int i = lines.Count - 1; i >= 0; i--)
                    {
                        if (lines[i]._____x____xx_x_xx_xxx.Count > 0 &&
                            lines[i]._____x____xx_x_xx_xxx[0]
                                .__x___x_x__xxx_______xxx)
                        {
                            lines[i]._____x____xx_x_xx_xxx.Clear();
                            break;
                        }
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// Turns lines into text for post and returns in result the object from the rendering call.
        /// Posts passing the two-id check go through _xxx___xx_x______xx__xx with the organizer's
        /// same-named method. Posts whose identifier passes the id check are redirected to a target
        /// post through recursion. All other posts have the lines spliced into a reference line
        /// named first.
        /// </summary>
        internal string ___xxxx_x____x__x__x(List<____x_x___x__xxxx__x_xx> lines, _xx_x_x___x____xxx_x_x_ post, out _xx_x_x___x____xxx_x_x_ result)
        {
            if (__xx____xx_x_x___xxxx_._____x_xxx___x_x_x__x_x(post._x__x_x___xxx___x_x_x_x_, post.__x__x_x__xxxx__xx__xx_))
            {
                return _xxx___xx_x______xx__xx(post, out result, organizer =>
                {
                    string text;
                    text = organizer._xx___xx_xxxxxx_x__xx__.___xxxx_x____x__x__x(lines, organizer._xxx_____x___xxxx_xxx, out _xx_x_x___x____xxx_x_x_ innerResult);
                    return new __x_xx_xx_xxxxx__x___xx
                    {
                        _xx___x___________x_xxxx = text,
                        _xx____xx___xxxx____ = innerResult,
                    };
                }, false);
            }
            ____x_x___x__xxxx__x_xx first;
            List<____x_x___x__xxxx__x_xx> combined;
            if (post._x__x_x_xx_xx_x_xx_)
            {
                // first is the first line that __x_x_x____xxxxxx__xx_x returns for the post's
                // expanded lines; First throws InvalidOperationException when that sequence is
                // empty.
                first =
                    __x_x_x____xxxxxx__xx_x(_______xx_xxx___xxx___x_(post, false, false, false))
                        .First();
            }
            else
            {
                if (__xx____xx_x_x___xxxx_._x_xxx_x__xxx_x_xxx__xx(post._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_))
                {
                    _____xx____xx_xx_x_xx_xx._xxxxx__x_x___x_____xx(post._x__x_x___xxx___x_x_x_x_);

                    // The target gets all three fields set to the post's identifier. When that
                    // identifier's number field is 0, a new id from __xxxx_xxxxxx____xxx_x_(…, 1)
                    // is used instead.
                    _xx_x_x___x____xxx_x_x_ target = new _xx_x_x___x____xxx_x_x_(new _xx_xx_xxxx__x_x__xxxx()
                    {
                        _x__x_____x_x_xx____xxx = post._x__x_x___xxx___x_x_x_x_,
                        _x__xxx___x__xx_x___xx_x = post._x__x_x___xxx___x_x_x_x_,
                        _____xxxx__xx_xx_x__x___ = post._x__x_x___xxx___x_x_x_x_,
                    });
                    if (post._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_ == 0)
                    {
                        _xxx_xx__x__xx__xxxx id = _xxx_xx__x__xx__xxxx.__xxxx_xxxxxx____xxx_x_(post._x__x_x___xxx___x_x_x_x_, 1);
                        target = new _xx_x_x___x____xxx_x_x_(new _xx_xx_xxxx__x_x__xxxx()
                        {
                            _x__x_____x_x_xx____xxx = id,
                            _x__xxx___x__xx_x___xx_x = id,
                            _____xxxx__xx_xx_x__x___ = id,
                        });
                    }
                    // This call runs on the target before the recursion. The recursive call's text
                    // and result are returned directly with the same lines.
                    _____xx____xx_xx_x_xx_xx._x___x____x_x__x____x__x(target, false);

                    return
                        ___xxxx_x____x__x__x(
                            lines,
                            target,
                            out result);
                }
                else
                {
                    // First throws when the post yields no lines.
                    first = _______xx_xxx___xxx___x_(post, false, false, false).First();
                }
            }
            combined =
                new List<____x_x___x__xxxx__x_xx>();
            for (int i = 0; i < lines.Count; i++)
            {
                ____x_x___x__xxxx__x_xx line = lines[i];

                // For a single line, its characters are inserted into first just before first's
                // first character flagged _xxx____x_x______xx_xx. The one combined line is then
                // rendered and joined with "~", and the method returns during the first iteration.
                // Example: with first holding a, b, then a flagged character at index 2, the
                // inserted characters land at index 2, ahead of the flagged one.
                if (lines.Count == 1)
                {
                    int index = first._____x____xx_x_xx_xxx
                        .IndexOf(first
                                     ._____x____xx_x_xx_xxx.FirstOrDefault(character =>
                                         character
                                             ._xxx____x_x______xx_xx)

                        );
                    // IndexOf gives -1 when no character carries the flag, and that becomes 0, so
                    // the insertion then goes at the front.
                    index =
                        index == -1
                            ? 0
                            : index;
                    first.__xx_xxxxxxx____x_xxx_x(index, line._____x____xx_x_xx_xxx);
                    combined.Add(first);
                    return
                        string.Join("~",
                            _xx__x_____xx_xx______(combined, out result));
                }

                // For the first of several lines, a new line is built from the line's format and
                // numbered first's number plus 0. It takes first's characters up to, but not
                // including, the first flagged one, and then all of the line's characters.
                if (i == 0)
                {
                    ____x_x___x__xxxx__x_xx newLine = new ____x_x___x__xxxx__x_xx(
                        new _xxx_x____xx_xx_x_x___x(line._xxx____xx__x__xx___x_x_), first._x___x___xxxxx___x_x_xx + i);
                    foreach (___x__x_x_xx_x__xx___x__ character in first._____x____xx_x_xx_xxx)
                    {
                        if (character._xxx____x_x______xx_xx)
                        {
                            break;
                        }

                        newLine._xx______x____xxx__x_x_x(character);
                    }

                    newLine.__xx_xxxxxxx____x_xxx_x(newLine._____x____xx_x_xx_xxx.Count,
                        line._____x____xx_x_xx_xxx);
                    combined.Add(newLine);
                }
                else if (i == lines.Count - 1)
                {
                    ____x_x___x__xxxx__x_xx newLine =
                        new ____x_x___x__xxxx__x_xx(new _xxx_x____xx_xx_x_x___x(line
                            ._xxx____xx__x__xx___x_x_), first._x___x___xxxxx___x_x_xx + i);
                    newLine.__xx_xxxxxxx____x_xxx_x(newLine
                            ._____x____xx_x_xx_xxx.Count,
                        line._____x____xx_x_xx_xxx);
                    int leadingCount = 0;
                    foreach (___x__x_x_xx_x__xx___x__ character in first._____x____xx_x_xx_xxx)
                    {
                        if (
                            character
                                ._xxx____x_x______xx_xx)
                        {
                            newLine._xx______x____xxx__x_x_x(character);
                            leadingCount++;
                        }
                        else if (!
                                     character
                                         ._xxx____x_x______xx_xx
                                 && leadingCount == 3)
                        {
                            newLine._xx______x____xxx__x_x_x(character);
                        }
                    }

                    combined.Add(newLine);
                }
                else
                {
                    // Middle lines are reused rather than rebuilt, so these items in the caller's
                    // list are renumbered in place to first's number plus i.
                    line._x___x___xxxxx___x_x_xx = first._x___x___xxxxx___x_x_xx +
                                          i;
                    combined.Add(line);
                }
            }
            // The combined lines are rendered together and joined with "2", and result comes from
            // that rendering call.
            return
                        string.Join("2",
                            _xx__x_____xx_xx______(combined, out result));
        }

        /// <summary>
        /// Builds the text with ___xxxx_x____x__x__x and resolves two ids from the post's two
        /// fields with separate lookups. It then hands the text and both ids to
        /// __xx_________x_xx_x___x, and afterwards passes the result from the text-building call to
        /// _x___x____x_x__x____x__x. That result only exists after the first call, so the calls
        /// must keep this order.
        /// </summary>
        internal void _x___x__xxx_xxx_x_xx____(List<____x_x___x__xxxx__x_xx> lines, _xx_x_x___x____xxx_x_x_ post)
        {
            string text = _____xx____xx_xx_x_xx_xx
                ._xx___xx_xxxxxx_x__xx__
                .___xxxx_x____x__x__x(lines, post, out _xx_x_x___x____xxx_x_x_ result);
            _xxx_xx__x__xx__xxxx firstId =
                _____xx____xx_xx_x_xx_xx
                    ._xx_xx_x_x___xx__x_
                    ._xxxxxxxx__x_____xx_xx_(post
                        ._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_);
            _xxx_xx__x__xx__xxxx secondId =
                _____xx____xx_xx_x_xx_xx
                    ._xx_xx_x_x___xx__x_
                    ._xx_x_____x__x___xxx_xx(
                        post.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_);
            _____xx____xx_xx_x_xx_xx.__xx_________x_xx_x___x(text, firstId, secondId, out bool _, false);
            _____xx____xx_xx_x_xx_xx._x___x____x_x__x____x__x(result, false);
        }

        /// <summary>
        /// Applies format to every character of every line, but only when format is not null and
        /// every character compares equal to a fresh default character. A single differing
        /// character anywhere leaves all lines unchanged, and an empty list does nothing.
        /// </summary>
        internal void ______xx_xxxxx____x_xx_(List<____x_x___x__xxxx__x_xx> lines, ___x__x_x_xx_x__xx___x__ format)
        {
            if (format == null) return;

            if (lines.Any(line => _x_x_xx_x_xxx_x_x_x_xxx(line))) return;

            foreach (____x_x___x__xxxx__x_xx line in lines)
            {
                foreach (___x__x_x_xx_x__xx___x__ character in line._____x____xx_x_xx_xxx)
                {
                    character.___x_xxx__x___xxx_xxxxx_(format);
                }
            }
        }

        /// <summary>
        /// True when the line has at least one character that _x_x____x__xx_x____x___x reports as
        /// different from new(default, false); an empty line gives false.
        /// </summary>
        private bool _x_x_xx_x_xxx_x_x_x_xxx(____x_x___x__xxxx__x_xx line)
        {
            ___x__x_x_xx_x__xx___x__ empty = new ___x__x_x_xx_x__xx___x__(default, false);
            if (line._____x____xx_x_xx_xxx.Any(character => !character._x_x____x__xx_x____x___x(empty))) return true;
            return false;

        }

        /// <summary>
        /// Folds characters into one value. Null or empty input gives new(default, false);
        /// otherwise the fold starts from the first element and ORs each boolean flag over all
        /// characters, so a flag ends set if any character has it.
        /// </summary>
        private ___x__x_x_xx_x__xx___x__ __xx_x____xx_xx_x__xx_x(List<___x__x_x_xx_x__xx___x__> characters)
        {
            ___x__x_x_xx_x__xx___x__ merged = new ___x__x_x_xx_x__xx___x__(default, false);
            if (characters != null && characters.Count > 0)
            {
                merged = characters[0];
                foreach (___x__x_x_xx_x__xx___x__ character in characters)
                {
                    merged._xxx_xxxxx_x_x_x_x_x__ |= character._xxx_xxxxx_x_x_x_x_x__;
                    merged._xx_xxx_____xxxx_xxx_xxx |= character._xx_xxx_____xxxx_xxx_xxx;
                    merged.__x_xxxx_xxx__xx__x_x_x_ |= character.__x_xxxx_xxx__xx__x_x_x_;
                    merged.__xxx_xx_x_xx__xxxxxxxx |= character.__xxx_xx_x_xx__xxxxxxxx;
                    merged._xx_x_x_xxx____xxx_x_xxx |= character._xx_x_x_xxx____xxx_x_xxx;

                    // Either the merged value or the current character having this flag writes "*"
                    // to the string property.
                    if (merged.__x_x_xx_x__x_xxx__xxx__ || character.__x_x_xx_x__x_xxx__xxx__)
                    {
                        merged._xxx_x___x_xx___xxx___x = "*";
                    }
                    merged._xxxx___x__xx__x__xx____ |= character._xxxx___x__xx__x__xx____;
                    merged._x__xxx_xx___x__xx_xxx_x |= character._x__xxx_xx___x__xx_xxx_x;
                    merged._x_x_x_xx_x__x__xxx__x__ |= character._x_x_x_xx_x__x__xxx__x__;
                    merged._xxx_xxx___x___x__x_xxx_ |= character._xxx_xxx___x___x__x_xxx_;
                    merged.__x___x_x__xxx_______xxx |= character.__x___x_x__xxx_______xxx;
                    
                    // A colour survives only while all characters agree. The first mismatch sets
                    // SKColor.Empty, and it stays Empty unless a later character itself holds
                    // Empty. Example: red, red, blue gives Empty, and a later red differs from
                    // Empty, so it is set to Empty again.
                    if (merged.__xx__x_xx___xxxxx != character.__xx__x_xx___xxxxx)
                    {
                        merged.__xx__x_xx___xxxxx = SKColor.Empty;
                    }
                    if (merged._x_xxxx__xx_x___xxxx_x_ != character._x_xxxx__xx_x___xxxx_x_)
                    {
                        merged._x_xxxx__xx_x___xxxx_x_ = SKColor.Empty;
                    }
                }
            }
            return merged;
        }

        /// <summary>
        /// Folds line formats into one value. Null or empty input gives a new default format;
        /// otherwise the fold starts from a format constructed from the first and resets compared
        /// fields that differ in any format.
        /// </summary>
        private _xxx_x____xx_xx_x_x___x __x_xxx___x_x___x__xxxx(List<_xxx_x____xx_xx_x_x___x> formats)
        {
            _xxx_x____xx_xx_x_x___x merged = new();
            if (formats != null && formats.Count > 0)
            {
                merged = new _xxx_x____xx_xx_x_x___x(formats[0]);
                foreach (_xxx_x____xx_xx_x_x___x format in formats)
                {
                    // A differing value is replaced by the ______x__xx__x___x_x_x_x member, so any
                    // disagreement stays visible after the loop.
                    if (merged.__x___x_x_x_____xxxx_xxx != format.__x___x_x_x_____xxxx_xxx)
                    {
                        merged.__x___x_x_x_____xxxx_xxx = _x_xx_xxxxxx_xxx__x__.______x__xx__x___x_x_x_x;
                    }
                    // When formats disagree, this becomes Unknown.
                    if (merged._xx__x_xx__xx____x_x_ != format._xx__x_xx__xx____x_x_)
                    {
                        merged._xx__x_xx__xx____x_x_ = __x__x__xxxxxx_xx___xxxx.Unknown;
                    }
                    if (merged._x_xx_x__x__x_x_xx____ != format._x_xx_x__x__x_x_xx____)
                    {
                        merged.____xx_x_x___xx__x_x___ = __x_x_xx___x_xxx___xxx_._x_xxx__xxxx_______x_x__;
                    }
                    // A numeric field that differs across formats falls back to 0.
                    if (merged._x_xx_____x____x_xxxxx__ != format._x_xx_____x____x_xxxxx__)
                    {
                        merged._x_xx_____x____x_xxxxx__ = 0;
                    }
                    if (merged._xxxxx_x_xxx__xx_x___xx_ != format._xxxxx_x_xxx__xx_x___xx_)
                    {
                        merged._xxxxx_x_xxx__xx_x___xx_ = 0;
                    }
                    if (merged.__xx__xx__x_xx_x_x__x__x != format.__xx__xx__x_xx_x_x__x__x)
                    {
                        merged.____xxxx_xx_x_xx_xx_x__x = 0;
                    }
                    // A boolean field stays true only if every format has it true, since any
                    // mismatch sets it to false.
                    if (merged.__x_x_xx____x__x_xxx_x != format.__x_x_xx____x__x_xxx_x)
                    {
                        merged.__x_x_xx____x__x_xxx_x = false;
                    }
                    if (merged._x_xxxxxx__x_xxxxxx___xx != format._x_xxxxxx__x_xxxxxx___xx)
                    {
                        merged._x_xxxxxx__x_xxxxxx___xx = false;
                    }
                }
            }

            return merged;
        }
    }
}
