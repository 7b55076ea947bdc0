/*
 * Holds three members of the partial class. The first moves a selection's start forward and its
 * end backward past characters of the enabled classes, then rebuilds the selection. The second
 * builds an attribute string from an optional colour. The third walks a range of lines and
 * assembles one markup string: it reads each line through the class's own line methods and asks a
 * renderer made for the call about the line. It then splits off indentation, list type and depth
 * with the static helpers on __x_x_x___x__xxx_xx_x_x_. One StringBuilder and a running list
 * counter carry state across lines, and several appends depend on whether the neighbouring line is
 * flagged by _xxxx___xxx_x_x__x__xx__.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio._____x___xxxx_xxx_xx_xx;
using SkiaSharp;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public partial class __________x____x__xx__x
    {
        /// <summary>
        /// Returns the original selection unchanged when it is empty, touches the sentinel value or
        /// would be trimmed to nothing; otherwise it returns a new selection whose ends have been
        /// moved inward and then adjusted by __x___x_xx__x_xx_x__x__.
        /// </summary>
        public __x____x_x__x__x_xxx_x__ _xxx__xx_xx___xxx_x____x (__x____x_x__x__x_xxx_x__ selection, bool expandLetters, bool expandOther)
        {
            // Shortcuts for simple cases
            if (selection._xx__xx____x_x__x__x___ == selection.__xx__xx___x_x_xx__xx_x_)
                return selection;

            // backward decides which trimmed end goes into _xxxxxx______xxxx__xx__, and where the
            // single point sits when there is no range.
            var backward = selection._xx__xx____x_x__x__x___ == selection.__x___x_x_x_x__x_xxxx_xx;
            // hasRange compares a different pair of properties than the early exit above; when
            // they are equal the result collapses to one point.
            var hasRange = selection.__xxxx__xx____xxxxx_x___ != selection.__x_x_x__xx___xxx_x___x_;

            ___x__x_xx__x_____x__x_ start = selection._xx__xx____x_x__x__x___;
            ___x__x_xx__x_____x__x_ end = selection.__xx__xx___x_x_xx__xx_x_;
            // Either end at the sentinel value returns before any line text is read.
            if (start == ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x || end == ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x)
                return selection;

            // Expand selection in line with the typed parameters
            while (start < end)
            {
                // The line text is read again on every step, so each check uses the line that the
                // moved position is now on.
                string startLine = _x___xxx__x_xx___x______(start._____xxxx__x___x___x_xxx);
                int startColumn = start.__x__xxxxx_xxxx_x__x_xx;
                // The loop stops only on a character inside the line that matches none of the
                // enabled classes; a column at or past the line length never stops it. For
                // example, with both flags false, start moves only while it sits at or beyond the
                // end of its line's text.
                if (startColumn < startLine.Length &&
                    !(expandLetters && _x_xx__xxx_x__xxx___x__x.___xx___x_xxx__xx_x(startLine[startColumn])) &&
                    !(expandOther && _x_xx__xxx_x__xxx___x__x.___x_xx_xxx_x___xx__xxx(startLine[startColumn])))
                    break;
                start = ___x_x____xx_____xxxx__x(start, 1, true);
            }

            // If start has caught up with end, nothing would remain, so the original selection is
            // kept rather than returning an empty one.
            if (start >= end)
                return selection;

            while (end > start)
            {
                string endLine = _x___xxx__x_xx___x______(end._____xxxx__x___x___x_xxx);
                int endColumn = end.__x__xxxxx_xxxx_x__x_xx;
                // End tests the character just before its column; a column of 0 never stops the
                // loop, which also keeps the index from going below zero.
                if (endColumn > 0 &&
                    !(expandLetters && _x_xx__xxx_x__xxx___x__x.___xx___x_xxx__xx_x(endLine[endColumn - 1])) &&
                    !(expandOther && _x_xx__xxx_x__xxx___x__x.___x_xx_xxx_x___xx__xxx(endLine[endColumn - 1])))
                    break;
                end = ___x_x____xx_____xxxx__x(end, -1, true);
            }

            // Same guard as for start: trimming that meets in the middle leaves the selection as
            // it was.
            if (end <= start )
                return selection;

            // The two ends are adjusted independently, with opposite enum values and all four
            // flags false.
            start = __x___x_xx__x_xx_x__x__(start, ___x_xx____xx___xxx____x._x__x______xx__xxx__, false,
                false, false, false);
            end = __x___x_xx__x_xx_x__x__(end, ___x_xx____xx___xxx____x.__xxxx____x_x__xxxxxxxxx, false, false,
                false, false);

            // Return the resulting object

            var result = new __xx__xx__x__xxxx__x____();

            // For a backward selection the trimmed start is stored here, otherwise the trimmed
            // end.
            result._xxxxxx______xxxx__xx__ = backward ? start : end;

            // With a range, the start and end fields are set in order regardless of direction.
            if (hasRange)
            {
                result._xxx_x__x_x__x_xxxx_xx_ = start;
                result._x_xx__x_x_____x_x__x_xx = end;
            }
            else
            {
                result._xxx_x__x_x__x_xxxx_xx_ =
                result._x_xx__x_x_____x_x__x_xx = backward ? end : start;
            }

            return new __x____x_x__x__x_xxx_x__(result);
        }

        /// <summary>
        /// Returns an empty string when no colour is given; otherwise it joins the name, a fixed
        /// piece, the colour as converted by __xxx___x_xxx__xxxxx__xx and a closing piece.
        /// </summary>
        private string _x__x___x_______x____xx_Attribute(string attributeName, SKColor? color)
        {
            if (color.HasValue)
                return attributeName + _x________xx___x_xxxxx_x("ÿ", "?K\u009E¶®`f}\u0091") + __xxx___x_xxx__xxxxx__xx
                    ._x___x_xxx_x___x___x___x(color.Value) + _x________xx___x_xxxxx_x("\u0090", "\u009B\u00972F");

            return "";
        }

        /// <summary>
        /// Covers firstLine through lastLine inclusive, and returns an empty string when firstLine
        /// is greater than lastLine; the renderer is disposed when the method leaves, including on
        /// an exception.
        /// </summary>
        public string _x__x__xxxxx__x_xx__xxx_ (int firstLine, int lastLine, Dictionary<string, string> replacements = null)
        {
            using (var renderer = new Ixlerio.__x_x__x__x_____xx_____._x__xx__x_xxx___x(null, this))
            {
                var html = new StringBuilder();
                // The counter runs across the whole call and is never reset, so numbering
                // continues between separate lists.
                int listNumber = 1;

                for (var line = firstLine; line <= lastLine; line++)
                {
                    // The line text goes through two transforms; a null result skips the line and
                    // appends nothing for it.
                    string text = ______xxx_x__x__xx_x_xxx(_x___xxx__x_xx___x______(line), line);
                    text = _____x____xx___xxxxx_xxx(text);

                    if (text != null)
                    {
                        // A non-null result suppresses the plain body, routes the text to
                        // _xxxx_____xx__xx_x___xx_ and later makes the loop jump ahead.
                        var mathInfo = renderer._x__x_xx__xx__xx_x_xxx__(line);
                        if (mathInfo != null)
                            html.Append(_x_x_x__xxxxx___x__);

                        string body;
                        __x___x__x__x_____xx_xx_ listType;
                        _xx_xxxxxx_xx_x_x__ lineKind;
                        bool startsWithMarker, wrapped;

                        // Lines flagged here skip the replacements, the pattern wrapping and the
                        // indent, list and depth parsing; their text is appended as it is.
                        if (!_xxxx___xxx_x_x__x__xx__(line))
                        {
                            if (replacements != null)
                            {
                                // Replacements run one after another in dictionary order, so a
                                // later key can match text produced by an earlier value.
                                foreach (KeyValuePair<string, string> replacement in replacements)
                                    text = text.Replace(replacement.Key, replacement.Value);
                            }

                            bool changed = false;
                            MatchCollection firstMatches = __xxxxx___xxxx__xx_x_x_x.____x_____x_x___x____x_.Matches(text);
                            MatchCollection secondMatches = __xxxxx___xxxx__xx_x_x_x._x___xx_x_xx__x__xxx.Matches(text);
                            MatchCollection thirdMatches = __xxxxx___xxxx__xx_x_x_x._xxxx__xx__xxxx_xxx_____.Matches(text);

                            if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
                            {
                                // Splitting on a single space with StringSplitOptions.None keeps
                                // empty entries, so runs of spaces survive the rejoin.
                                string[] words = text.Split(' ', StringSplitOptions.None);
                                for (int index = 0; index < words.Length; index++)
                                {
                                    string word = __x_x_x___x__xxx_xx_x_x_.____x____x_x_xx__xx_xx_(words[index]);
                                    string source = words[index];
                                    // Each branch rebuilds words[index] from the untouched source,
                                    // so when several patterns match one word only the last
                                    // matching branch's result is kept.
                                    if (__xxxxx___xxxx__xx_x_x_x._xx__x_x___x__xxxx__xxx_(__xxxxx___xxxx__xx_x_x_x.____x_____x_x___x____x_, word))
                                    {
                                        words[index] = source.Replace(word, _x________xx___x_xxxxx_x("¼", "") + word + _x________xx___x_xxxxx_x("Öº", "") + word + _x________xx___x_xxxxx_x("\u0007", ""));
                                        changed = true;
                                    }
                                    if (__xxxxx___xxxx__xx_x_x_x._xx__x_x___x__xxxx__xxx_(__xxxxx___xxxx__xx_x_x_x._x___xx_x_xx__x__xxx, word))
                                    {
                                        words[index] = source.Replace(word, _x________xx___x_xxxxx_x("_", "") + word + _x________xx___x_xxxxx_x("", "") + word + _x________xx___x_xxxxx_x("\u000B", ""));
                                        changed = true;
                                    }
                                    if (__xxxxx___xxxx__xx_x_x_x._xx__x_x___x__xxxx__xxx_(__xxxxx___xxxx__xx_x_x_x._xxxx__xx__xxxx_xxx_____, word))
                                    {
                                        words[index] = source.Replace(word, _x________xx___x_xxxxx_x("b", "är+¶\u0004À#Ã\u001E^Jà)í¶\u0095") + word + _x________xx___x_xxxxx_x("Õ§âøÈ\u0091", "»\u007F\u008F½ºð") + word + _x________xx___x_xxxxx_x("»", ""));
                                        changed = true;
                                    }
                                }

                                if (changed)
                                {
                                    // The rejoin appends the separator after every word, the last
                                    // included; when no word changed the text keeps its original
                                    // spacing.
                                    text = "";
                                    foreach (string word in words)
                                        text = text + word + _x________xx___x_xxxxx_x("b", "×mÑ+OSÕ");
                                }
                            }
                        }

                        // Body is the whole text for ordinary lines and stays empty for lines the
                        // renderer reported on.
                        body = "";
                        if (mathInfo == null)
                            body = text;

                        listType = __x___x__x__x_____xx_xx_.Default;
                        lineKind = _xx_xxxxxx_xx_x_x__._xx_xxx__xxx___x__x_x__x;

                        // The case-insensitive prefix test drives three extra appends: before the
                        // line unless the previous line is flagged, after it unless the next one
                        // is, and it also suppresses the trailing block below.
                        startsWithMarker = text.StartsWith(_x________xx___x_xxxxx_x("\u0013\u001Aá", "\u0081[HNè\rbb$sóô"), StringComparison.OrdinalIgnoreCase);
                        if (startsWithMarker && !_xxxx___xxx_x_x__x__xx__(line - 1))
                            html.Append(_x_x_x__xxxxx___x__);

                        wrapped = false;

                        if (!_xxxx___xxx_x_x__x__xx__(line))
                        {
                            // The indent is the part of the text the helper dropped, so body must
                            // be a suffix no longer than text, or Substring throws for a negative
                            // length.
                            __x_x_x___x__xxx_xx_x_x_.______x_xxx_x__xx_xx_x_(text, out body);
                            string indent = text.Substring(0, text.Length - body.Length);
                            listType = __x_x_x___x__xxx_xx_x_x_.__x_____xx__x_xxxxxxx__x(body, out body);
                            int depth;
                            // Depth both strips that many leading characters from body and emits
                            // one prefix piece per level further down, so body must hold at least
                            // depth characters.
                            lineKind = __x_x_x___x__xxx_xx_x_x_._x_xxxxx_x___xx_xx_xx(body, out depth);
                            body = body.Substring(depth);

                            if (!_xxx__xx_x_x_xxx___xxx(line))
                            {
                                if (__x_x_x___x__xxx_xx_x_x_.___x_x_x__xxx__xxxxx_x_x(body) ||
                                    __x_x_x___x__xxx_xx_x_x_.__xx____xxx__x__xx_xx___(text))
                                    html.Append(_x_x_x__xxxxx___x__);
                            }

                            if (listType != __x___x__x__x_____xx_xx_.Default)
                            {
                                // Only the wrapper chosen for renderer-reported lines sets
                                // wrapped, which selects the matching close after
                                // _xxxx_____xx__xx_x___xx_ runs.
                                if (mathInfo != null)
                                {
                                    html.Append(_x_x_x__xxxxx___x__
                                        + _x________xx___x_xxxxx_x("J\u0019íý²êÔÞÂÐ\u0081ä", "^´Ç\u009Bb3¤zü ÆPª")
                                        + __x_x_x___x__xxx_xx_x_x_._xx______xxx__xx_xxx__(listType)
                                        + _x________xx___x_xxxxx_x(")nICZ]\u0006%#%u<\t\u0003\0\u001Eìý«°\u00A0", "¤úó~cq")
                                        + _x_x_x__xxxxx___x__ + _x_x_x__xxxxx___x__);
                                    wrapped = true;
                                }
                                else
                                {
                                    html.Append(_x_x_x__xxxxx___x__
                                        + _x________xx___x_xxxxx_x("·áéÁÉ\u008EÆÈº¦´åø", "")
                                        + __x_x_x___x__xxx_xx_x_x_._x_xx__xxxxxxxxx_x_xx(listType)
                                        + _x________xx___x_xxxxx_x("\u0098ÆØËËë¾\u00A0¢\u008E\u008CÝ\u0087\u0091ud`rMG\n^P6%7?ZOQ", "´øU\u00A0¢´\u00A0ÉÎ\u0004Z")
                                        + _x_x_x__xxxxx___x__ + _x_x_x__xxxxx___x__);
                                }
                            }

                            html.Append(indent);

                            for (int level = 0; level < depth; level++)
                                html.Append(_x________xx___x_xxxxx_x(">", "2TÑÞ~Ê\u00AD\u001E"));

                            // Both kinds replace the first two characters of body with a fixed
                            // prefix; a body shorter than two characters would throw.
                            if (lineKind == _xx_xxxxxx_xx_x_x__._xx_x___x______xx__xx)
                                body = _x________xx___x_xxxxx_x("\r\u0007u\u0015ac", "cÆ^\u0097Ni") + body.Substring(2);
                            else if (lineKind == _xx_xxxxxx_xx_x_x__.__x_xx_xxxxx___x_xx____)
                                body = _x________xx___x_xxxxx_x("/)KoC\u0005", "%£©\u008Fm") + body.Substring(2);

                            body = __xx___xx_xxxx__xxxx____(body);
                        }

                        if (mathInfo == null)
                            html.Append(body);

                        // The trailing block is skipped for flagged lines, lines flagged by
                        // _x_xxx_x_xx_x__x, marker lines and texts matched by
                        // _xxxxx_x___xx__x__xxxx.
                        if (!_xxxx___xxx_x_x__x__xx__(line) && !_x_xxx_x_xx_x__x(line) && !startsWithMarker &&
                            !__x_x_x___x__xxx_xx_x_x_._xxxxx_x___xx__x__xxxx(text))
                        {
                            if (listType != __x___x__x__x_____xx_xx_.Default)
                            {
                                html.Append(_x_x_x__xxxxx___x__ + _x_x_x__xxxxx___x__
                                    + _x________xx___x_xxxxx_x("\u0090\u009CÉ±©¡è", "Ërâ\u008B\u0019í^")
                                    + _x_x_x__xxxxx___x__);
                            }
                            else
                            {
                                // This compares against the enum's default value, which need not
                                // be the value lineKind was set to before parsing.
                                if (text.Length > 0 && !__xx__xxx__xx_x___x___x(line) && !_xxx___xxxx___x_x__xxx(line) &&
                                    lineKind == default(_xx_xxxxxx_xx_x_x__))
                                {
                                    if (__x_x_x___x__xxx_xx_x_x_.__xx____xxx__x__xx_xx___(text))
                                        html.Append(_x_x_x__xxxxx___x__);
                                    else
                                        html.Append(_x________xx___x_xxxxx_x("\u0007 ;n", ""));
                                }

                                if (text.Length == 0 && __xx__xxx__xx_x___x___x(line))
                                    html.Append(_x________xx___x_xxxxx_x("#D_\n", "©?+\u000Bõ\u0007"));
                            }

                            // The current number is written and then advanced, so three such lines
                            // anywhere in the range get 1, 2 and 3.
                            if (_xxx___xxxx___x_x__xxx(line))
                            {
                                html.Append(string.Concat(_x________xx___x_xxxxx_x("", "yí»\u008DhâB"), $"{listNumber}",
                                    _x________xx___x_xxxxx_x("ûÞÛÁ\u0094Â", "mg\tûåo")));
                                listNumber++;
                            }
                        }

                        if (mathInfo != null)
                        {
                            _xxxx_____xx__xx_x___xx_(html, false, null, text, mathInfo, replacements, null, null, default(int?));

                            if (wrapped)
                                html.Append(_x_x_x__xxxxx___x__
                                            + _x________xx___x_xxxxx_x("\u00AD·ûÏÛ\u008A", "Ü1ì\u0096FïN\u008F¿wneã")
                                            + _x_x_x__xxxxx___x__ + _x_x_x__xxxxx___x__);
                            else
                                html.Append(_x_x_x__xxxxx___x__);

                            line = mathInfo.__x_x__x_xxxxxxx__x__x__;
                        }

                        html.Append(_x_x_x__xxxxx___x__);

                        if (startsWithMarker && !_xxxx___xxx_x_x__x__xx__(line + 1))
                        {
                            html.Append(_x_x_x__xxxxx___x__);
                        }
                    }
                }

                // The builder is read out before the renderer is disposed.
                return html.ToString();
            }
        }
    }
}
