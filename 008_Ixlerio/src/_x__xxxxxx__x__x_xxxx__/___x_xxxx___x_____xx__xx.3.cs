/*
 * Holds three helpers of a partial class. One narrows a selection inward past characters that the
 * flags select as skippable and rebuilds it with its direction kept. One builds a name-plus-colour
 * string, or an empty string when no colour is given. The third walks an inclusive range of lines
 * and appends each line's converted text to one builder. In that walk, per-line predicates decide
 * whether replacements, word linking, alignment, list markers and trailing separators apply. Lines
 * covered by a block are handed to a separate writer, which then moves the loop past the block's
 * last line.
 */
using _xx_xxxxx_xxx_x__xxx_x_x;
using System.Collections.Generic;
using static Ixlerio._x___x_x_xxxxx___x_xxxxx._xxxxxxxxxxx_xx_x;
using WelreLio;
using static WelreLio._x______x__x_x__xx_x__xx;
using static WelreLio._x_x___xxx_xxx___x_xxx_x._x_x_x_x_x_x___xx__xxxx_x_x;
using static Ixlerio._xx___xx______xx_____xx_x._xxxxxx_xx_x___xxx_x__xxx___x;
using System.Text.RegularExpressions;
using SkiaSharp;

namespace Ixlerio._x__xxxxxx__x__x_xxxx__
{
    public partial class ___x_xxxx___x_____xx__xx
    {
        /// <summary>
        /// Moves the start position forward and the end position backward past space characters
        /// (when trimSpaces) and mark characters (when trimMarks), then snaps both through the
        /// position helper. Each early exit returns the caller's selection object unchanged rather
        /// than a copy.
        /// </summary>
        public __x_x____x__x___xx_x__ _xx_xx_xx_xx___x_xxx___(__x_x____x__x___xx_x__ selection, bool trimSpaces, bool trimMarks)
        {
            // When the two compared ends already coincide there is nothing to trim, so the
            // original is returned.
            if (selection.__xxxx_xxxxx__xx_xx___x == selection._x_x_x__xx__x_x_x___x__x)
            {
                return selection;
            }
            // Records which end the selection is anchored at, so the trimmed result can keep the
            // same direction.
            bool anchorAtStart = selection.__xxxx_xxxxx__xx_xx___x == selection.__xx_x___________xxx_x_;
            // Range-ness is decided by a separate pair of properties; a non-range selection comes
            // back collapsed to a single point.
            bool isRange = selection.___x__xxx__x__x_x_x____ != selection._x_x__xxxx____x__xxxx_x;

            __x_xxxxx__x_xx__xxx start = selection.__xxxx_xxxxx__xx_xx___x;
            __x_xxxxx__x_xx__xxx end = selection._x_x_x__xx__x_x_x___x__x;
            // If either end equals the static sentinel value, the positions cannot be walked, so
            // no trimming is attempted.
            if (start == __x_xxxxx__x_xx__xxx._x__x_x_xx__x_xx__xxx__ || end == __x_xxxxx__x_xx__xxx._x__x_x_xx__x_xx__xxx__)
            {
                return selection;
            }

            // Stepping stops at the first character that is inside its line and not skippable. A
            // position at or past the line's length never stops the loop, so line ends are stepped
            // over. For example, with trimSpaces on and the text "  ab", start advances two
            // columns and stops at 'a'.
            while (start < end)
            {
                string startLine = __x_xx_xx_xxxxxxxxxxx(start._xx___xxx__xxxxxxxx_x___);
                if (start.__x__x_xxxxxx__xx_x__xx < startLine.Length &&
                    (!trimSpaces || !_x_x___xxx_xxx___x_xxx_x._xxxx_x_x__xxx__xxxx_xx._xx__xx_xx__x__x__xxxx__(startLine[start.__x__x_xxxxxx__xx_x__xx])) &&
                    (!trimMarks || !_x_x___xxx_xxx___x_xxx_x._xxxx_x_x__xxx__xxxx_xx._x_x____x_x__x_x__xx_xx(startLine[start.__x__x_xxxxxx__xx_x__xx])))
                {
                    break;
                }
                // Steps one position forward through the stepping helper, called with true.
                start = __x__x__xxxxx__x_x_x__x(start, 1, true);
            }
            // If start reached or passed end, the whole selection was skippable, and the original
            // is kept instead of producing an empty selection.
            if (start >= end)
            {
                return selection;
            }

            // Mirrors the forward loop but inspects the character before end, so column 0 never
            // stops it and end moves back over line starts.
            while (end > start)
            {
                string endLine = __x_xx_xx_xxxxxxxxxxx(end._xx___xxx__xxxxxxxx_x___);
                if (end.__x__x_xxxxxx__xx_x__xx > 0 &&
                    (!trimSpaces || !_x_x___xxx_xxx___x_xxx_x._xxxx_x_x__xxx__xxxx_xx._xx__xx_xx__x__x__xxxx__(endLine[end.__x__x_xxxxxx__xx_x__xx - 1])) &&
                    (!trimMarks || !_x_x___xxx_xxx___x_xxx_x._xxxx_x_x__xxx__xxxx_xx._x_x____x_x__x_x__xx_xx(endLine[end.__x__x_xxxxxx__xx_x__xx - 1])))
                {
                    break;
                }
                end = __x__x__xxxxx__x_x_x__x(end, -1, true);
            }
            // A second guard for the case where the backward walk meets start.
            if (end <= start)
            {
                return selection;
            }

            // Both ends are adjusted with different enum values, presumably one for a leading and
            // one for a trailing boundary; all four flags are false.
            start = _xxx__x_x__xx___xxxx__x(start, ____x_x_x_____x_xx_x_x_._x__xxx__x__xx__xxx____x, false, false, false, false);
            end = _xxx__x_x__xx___xxxx__x(end, ____x_x_x_____x_xx_x_x_._x___xxxx_x__xxxxx_____x, false, false, false, false);

            ___xxxxxx__xx__xx__x_xxx trimmed = new ___xxxxxx__xx__xx__x_xxx();
            // The anchored end is restored: a selection anchored at start keeps start here,
            // otherwise end.
            trimmed.__x_x_x_xxxx_x__xx____x_ = anchorAtStart ? start : end;
            if (isRange)
            {
                trimmed._x___x__x_x_x__x__x____ = start;
                trimmed._______x_x___x_x__xxxxx = end;
            }
            else
            {
                // For a non-range selection both fields get the same single point, which is the
                // end opposite the anchor.
                trimmed._x___x__x_x_x__x__x____ = trimmed._______x_x___x_x__xxxxx = anchorAtStart ? end : start;
            }
            return new __x_x____x__x___xx_x__(trimmed);
        }

        /// <summary>
        /// Returns an empty string when color is null, so callers can concatenate the result
        /// unconditionally.
        /// </summary>
        private string ____xxxx_x_xxxx____x_xxAttribute(string name, SKColor? color)
        {
            if (color != null)
            {
                return name + _x_xx_x_x_x_xxxxxx__xx_("e", "Î\nØ\u0093¢") + _x_x___xxx_xxx___x_xxx_x.__x_____x___x_x_x______._____x_x___xxxxx_x_x_xx_(color.Value) + _x_xx_x_x_x_xxxxxx__xx_("\u009E", "â±§iÔÑP3í\u0017");
            }
            return "";
        }
        /// <summary>
        /// firstLine and lastLine are both inclusive. Replacements are applied in dictionary
        /// enumeration order, so overlapping keys can change each other's results.
        /// </summary>
        public string ____xxxxxx_xx_xxx__xx_(int firstLine, int lastLine, Dictionary<string, string> replacements = null)
        {
            // The block lookup is created once for the whole range and disposed when the using
            // ends, including on an exception.
            using (Ixlerio._x_xx_xxxxx_x_x_x____xxx._xxx__xxxxxxx___x_x_x_ blocks = new Ixlerio._x_xx_xxxxx_x_x_x____xxx._xxx__xxxxxxx___x_x_x_(null, this))
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // noteNumber counts only the lines that pass the note predicate inside this call,
                // starting at 1 each time the method runs.
                int noteNumber = 1;
                for (int line = firstLine; line <= lastLine; line++)
                {
                    string text = _x_xx_xxx_x__x__x_xxx__(__x_xx_xx_xxxxxxxxxxx(line), line);
                    // A null from the second transform means the line is dropped entirely, with no
                    // separators written for it.
                    text = _x___xx_x_xxx____xxxx_(text);
                    if (text == null)
                    {
                        continue;
                    }

                    // A non-null block means this line starts a block, which is written later by
                    // the block writer instead of the plain body path.
                    Ixlerio._x_xx_xxxxx_x_x_x____xxx._xx___x_x____x____x___xx block = blocks.___x__x_xxxx__x____(line);
                    if (block != null)
                    {
                        builder.Append(__x___xx_xx_x_x_xx__x);
                    }
                    string body;
                    // Lines matching this predicate skip replacements, linking and the prefix,
                    // alignment and list handling further down, and their text is emitted as is.
                    if (!____xx_x_x__xx____xxx__(line))
                    {
                        if (replacements != null)
                        {
                            foreach (KeyValuePair<string, string> pair in replacements)
                            {
                                text = text.Replace(pair.Key, pair.Value);
                            }
                        }
                        bool linked = false;
                        // The three regexes first test the whole line, so the costlier
                        // word-by-word split happens only when at least one could match.
                        MatchCollection firstMatches = __xx_xx_x___xxx__xx_x__.__xx_x__xx_xx_xx___xxx__.Matches(text);
                        MatchCollection secondMatches = __xx_xx_x___xxx__xx_x__._x____x___x____x_xx_x__x.Matches(text);
                        MatchCollection thirdMatches = __xx_xx_x___xxx__xx_x__.____xx___xxx__x___x_____.Matches(text);
                        if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
                        {
                            // Splitting with StringSplitOptions.None keeps empty entries, so runs
                            // of spaces survive as empty words.
                            string[] words = text.Split(' ', System.StringSplitOptions.None);
                            for (int i = 0; i < words.Length; i++)
                            {
                                // The normalised word is what the regexes test and what is
                                // searched for inside the original word, so surrounding characters
                                // outside the normalised part are kept.
                                string word = _x_x_xx_xx__xxx__xx_xxxx.__x___x_xxxx_xxx_x_____x(words[i]);
                                string source = words[i];
                                // Each of the three tests builds its replacement from the original
                                // word, so when more than one matches, the last matching test
                                // decides the result.
                                if (__xx_xx_x___xxx__xx_x__._x_x___x_xx__x___x_xx__x(__xx_xx_x___xxx__xx_x__.__xx_x__xx_xx_xx___xxx__, word))
                                {
                                    words[i] = source.Replace(word, _x_xx_x_x_x_xxxxxx__xx_("\u0094", "®¹o÷ñP¯") + word + _x_xx_x_x_x_xxxxxx__xx_("\u0013}", "g\u0096\u0095º¡Þ1") + word + _x_xx_x_x_x_xxxxxx__xx_("o", "ÔP2î}\u0013ÎÛàR¿\u000ES"));
                                    linked = true;
                                }
                                if (__xx_xx_x___xxx__xx_x__._x_x___x_xx__x___x_xx__x(__xx_xx_x___xxx__xx_x__._x____x___x____x_xx_x__x, word))
                                {
                                    words[i] = source.Replace(word, _x_xx_x_x_x_xxxxxx__xx_("\u0091", "\u000B2b+Ó\u0090") + word + _x_xx_x_x_x_xxxxxx__xx_("Ñ»÷ÀÁÃÂÒþ", "\u0086àRÒ+") + word + _x_xx_x_x_x_xxxxxx__xx_("Ç", "Yå7x\u0092Ô5Ä"));
                                    linked = true;
                                }
                                if (__xx_xx_x___xxx__xx_x__._x_x___x_xx__x___x_xx__x(__xx_xx_x___xxx__xx_x__.____xx___xxx__x___x_____, word))
                                {
                                    words[i] = source.Replace(word, _x_xx_x_x_x_xxxxxx__xx_("Ù", "\u0092jE@\u00AD/\u00AD\u001Bðoù") + word + _x_xx_x_x_x_xxxxxx__xx_("µÇ\u0082\u0098i6", "") + word + _x_xx_x_x_x_xxxxxx__xx_(".", ""));
                                    linked = true;
                                }
                            }
                            if (linked)
                            {
                                // The text is rebuilt only if some word changed. Every part,
                                // including the last, is followed by the decoded separator, so the
                                // rebuilt text ends with that separator.
                                text = "";
                                foreach (string part in words)
                                {
                                    text = text + part + _x_xx_x_x_x_xxxxxx__xx_("Ù", "nDíY{2ö");
                                }
                            }
                        }
                    }
                    body = "";
                    // Block lines keep an empty body here because the block writer produces their
                    // content.
                    if (block == null)
                    {
                        body = text;
                    }
                    _xxxxxx__xx__x_x_x_xxx_ alignment = _xxxxxx__xx__x_x_x_xxx_.Default;
                    __x_____x__x____x_xx_xx_ listKind = __x_____x__x____x_xx_xx_._x__xxxx_____xxxxx_x_x__;

                    bool isEmbed = text.StartsWith(_x_xx_x_x_x_xxxxxx__xx_("îõü", "\u001Fdþ\u000Cd8Ã\nX6^X¾\u0096PÜw]wv"), System.StringComparison.OrdinalIgnoreCase);
                    // An embed line gets an extra separator before it unless the previous line
                    // satisfies the skip predicate, which keeps it apart from the preceding text.
                    if (isEmbed && !____xx_x_x__xx____xxx__(line - 1))
                    {
                        builder.Append(__x___xx_xx_x_x_xx__x);
                    }

                    bool wrapped = false;
                    if (!____xx_x_x__xx____xxx__(line))
                    {
                        // The prefix is taken as the leading part of text that the split removed,
                        // which assumes the returned body is a suffix of text.
                        _x_x_xx_xx__xxx__xx_xxxx.___x_xxx_xx_x__x__xxx_x(text, out body);
                        string prefix = text.Substring(0, text.Length - body.Length);
                        alignment = _x_x_xx_xx__xxx__xx_xxxx.__x_xxx__xx_xx_xx_x__xxx(body, out body);
                        int indent;
                        // indent is the count of leading characters belonging to the list
                        // indentation; they are cut from body and re-emitted one decoded unit each
                        // below.
                        listKind = _x_x_xx_xx__xxx__xx_xxxx._xxx_xxx__xx_xxxxxx_x_(body, out indent);
                        body = body.Substring(indent);

                        if (!_xxxxxxxx____x_x___xx_xx(line))
                        {
                            if (_x_x_xx_xx__xxx__xx_xxxx.______x_x_xx_x_xxxx_x_x_(body) || _x_x_xx_xx__xxx__xx_xxxx.__xx_____x__x_x_x_x__xx_(text))
                            {
                                builder.Append(__x___xx_xx_x_x_xx__x);
                            }
                        }
                        // Only a non-default alignment writes an opening wrapper. In a block,
                        // wrapped is set so the matching closing wrapper is written after the
                        // block instead of at the end of the line.
                        if (alignment != _xxxxxx__xx__x_x_x_xxx_.Default)
                        {
                            if (block != null)
                            {
                                builder.Append(__x___xx_xx_x_x_xx__x + _x_xx_x_x_x_xxxxxx__xx_("÷Äóñ¸", "LOùX\u0011\u001Bù") + _x_x_xx_xx__xxx__xx_xxxx.__xx_x____x____x__xx__(alignment) + _x_xx_x_x_x_xxxxxx__xx_("m*\r\u000F\u0006\u0011ºáçá±ÀÅßÌÚ¨¹ïüÜ", "Ê¤èîçðÑÒ") + __x___xx_xx_x_x_xx__x + __x___xx_xx_x_x_xx__x);
                                wrapped = true;
                            }
                            else
                            {
                                builder.Append(__x___xx_xx_x_x_xx__x + _x_xx_x_x_x_xxxxxx__xx_("Àw{sw\0TZLP&wv", "ûö&ãI[È¸") + _x_x_xx_xx__xxx__xx_xxxx._x___x___x_xxxxx_x__x(alignment) + _x_xx_x_x_x_xxxxxx__xx_("\x1843", "ÐµÆ¤d\u008B¬") + __x___xx_xx_x_x_xx__x + __x___xx_xx_x_x_xx__x);
                            }
                        }
                        builder.Append(prefix);
                        for (int i = 0; i < indent; i++)
                        {
                            builder.Append(_x_xx_x_x_x_xxxxxx__xx_("4", "5"));
                        }

                        // Both list kinds drop the first two characters of body, the original list
                        // marker, and put a decoded marker in their place.
                        if (listKind == __x_____x__x____x_xx_xx_._xx_x__xx__xxx_x_x_____)
                        {
                            body = _x_xx_x_x_x_xxxxxx__xx_("AS!¡Õ¯", "A£}\n\u0094ÝìÃ") + body.Substring(2);
                        }
                        else if (listKind == __x_____x__x____x_xx_xx_.__xx_xxx_xx__xxx__xx___x)
                        {
                            body = _x_xx_x_x_x_xxxxxx__xx_("x|8\u0012,X", "í")+body.Substring(2);
                        }
                        body = ____x_xx_x__x_x_xx_xx_(body);
                    }

                    if (block == null)
                    {
                        builder.Append(body);
                    }

                    // Trailing output is skipped for lines matching either predicate, for embeds
                    // and for text that passes the final check.
                    if (!____xx_x_x__xx____xxx__(line) &&
                        !_x_x_xx_xx_xxx_x_x__x_x_(line) &&
                        !isEmbed &&
                        !_x_x_xx_xx__xxx__xx_xxxx._xxx______xx__x__xxxx_(text))
                    {
                        // A non-default alignment closes its wrapper here for non-block lines.
                        if (alignment != _xxxxxx__xx__x_x_x_xxx_.Default)
                        {
                            builder.Append(__x___xx_xx_x_x_xx__x + __x___xx_xx_x_x_xx__x + _x_xx_x_x_x_xxxxxx__xx_("}g<&<\nU", "q(Áåuä") + __x___xx_xx_x_x_xx__x);
                        }
                        else
                        {
                            // Plain non-list lines with text, outside both line predicates, get
                            // one of two endings chosen by the same text test used before the
                            // prefix.
                            if (text.Length > 0 && !_xxx___xx_____x__xxxx_x_(line) && !___x__x_xxxxx__x___x_xxx(line) && listKind == __x_____x__x____x_xx_xx_._x__xxxx_____xxxxx_x_x__)
                            {
                                if (_x_x_xx_xx__xxx__xx_xxxx.__xx_____x__x_x_x_x__xx_(text))
                                {
                                    builder.Append(__x___xx_xx_x_x_xx__x);
                                }
                                else
                                {
                                    builder.Append(_x_xx_x_x_x_xxxxxx__xx_("²÷î\u009D", "Ú¹ã¿¥´±Ô"));
                                }
                            }
                            if (text.Length == 0 && _xxx___xx_____x__xxxx_x_(line))
                            {
                                builder.Append(_x_xx_x_x_x_xxxxxx__xx_("=j}(", ""));
                            }
                        }
                        // Each line passing this predicate is tagged with the current noteNumber,
                        // which then moves on, so the notes in one call are numbered 1, 2, 3 and
                        // so on.
                        if (___x__x_xxxxx__x___x_xxx(line))
                        {
                            builder.Append(_x_xx_x_x_x_xxxxxx__xx_(":l4uCDU\n\u001C-)2>\u0008\u0006\u0008[", ";𳶨ç°ºÈëÉê`4ý´³Ð§Íó°¡b°×\b"));
                            builder.Append(noteNumber);
                            builder.Append(_x_xx_x_x_x_xxxxxx__xx_("\u001Dxq{:\\", "\x14©ÈÇ®\x19"));
                            noteNumber++;
                        }
                    }
                    if (block != null)
                    {
                        // The block writer appends the whole block's content to the same builder,
                        // with the same replacements dictionary.
                        __x_x_xxx____xx_xxx_xx_(builder, false, null, text, block, replacements, null, null, default(int?));
                        if (wrapped)
                        {
                            builder.Append(__x___xx_xx_x_x_xx__x + _x_xx_x_x_x_xxxxxx__xx_("Í×dnx+", "úüX¡\u0005¯&À") + __x___xx_xx_x_x_xx__x + __x___xx_xx_x_x_xx__x);
                        }
                        else
                        {
                            builder.Append(__x___xx_xx_x_x_xx__x);
                        }
                        // Jumping line to the block's last line makes the loop's increment resume
                        // on the line after the block, so no block line is written twice. Later
                        // checks such as line + 1 use this updated value.
                        line = block._x_xxx___x_xx_xxxxx_xxxx;
                    }
                    builder.Append(__x___xx_xx_x_x_xx__x);
                    // An embed is also followed by an extra separator unless the next line
                    // satisfies the skip predicate.
                    if (isEmbed && !____xx_x_x__xx____xxx__(line + 1))
                    {
                        builder.Append(__x___xx_xx_x_x_xx__x);
                    }
                }
                return builder.ToString();
            }
        }
    }
}
