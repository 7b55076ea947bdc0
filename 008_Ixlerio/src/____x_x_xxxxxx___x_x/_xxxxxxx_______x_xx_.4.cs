/*
 * Narrows a selection by stepping its ends past unwanted characters, formats an optional color
 * attribute, and turns a run of lines into one output string. The trimming method moves the start
 * forward and the end backward with the step helper _xx_xxx___xx__xxxx_x_x__, passes both through
 * _xx___x__xxxxxx_x, and builds a new ContainerBox that keeps the original anchor side and range
 * flag. The line method walks firstLine to lastLine and looks each line up in a disposable block
 * helper created over this instance. From line tests it adds separators, style wrappers,
 * indentation, list markers and content, hands a whole block to __xx_xxxx_xx___xx_xx____, and
 * skips the lines that block covers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp;
using WelreLio;
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public partial class _xxxxxxx_______x_xx_
    {
        /// <summary>
        /// Returns the original selection object when trimming would leave nothing; otherwise it
        /// returns a new ContainerBox. Characters are skipped only when their flag is set and the
        /// paired predicate matches.
        /// </summary>
        public ContainerBox _____xx__xx__xxx_xxxx__(ContainerBox selection, bool trimWhitespace, bool trimPunctuation)
        {
            // Equal ends mean an empty selection, so there is nothing to trim.
            if (selection.__xxx_x_xxxxx_x__x___xx_ == selection.___x____x_xx__xxx__xx__)
            {
                return selection;
            }

            // These two flags are read before start and end are moved, so the new state can
            // rebuild the same anchor side and range shape.
            bool anchorAtStart = selection.__xxx_x_xxxxx_x__x___xx_ == selection._xx_x_xxxxxxxxxxx__xx__x;
            bool hasRange = selection.__xxxx__x____xx_xx_x_xx_ != selection._xxxx_x____x__xx__xxx_x_;
            ___xx_____xxx___xxx start = selection.__xxx_x_xxxxx_x__x___xx_;
            ___xx_____xxx___xxx end = selection.___x____x_xx__xxx__xx__;
            // The sentinel value marks an unset position, and stepping from it is not attempted.
            if (start == ___xx_____xxx___xxx.____x_xx___x__xx_x___x || end == ___xx_____xxx___xxx.____x_xx___x__xx_x___x)
            {
                return selection;
            }
            // A column at or past the end of the line has no character to test, so it never stops
            // the loop and the start steps onto the next line. For example, column 5 on a
            // five-character line moves on.
            while (start < end)
            {
                string startLine = _x_x_xxxxx___x_____x__x(start.__xxx__xxxx_xx_xxxxx_x);
                // The stop test passes only for a character that neither enabled predicate
                // matches.
                if (start.__xx___xxxxxx___xx__xxx < startLine.Length && !(trimWhitespace && WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x.__x_x__xxxx__xx________(startLine[start.__xx___xxxxxx___xx__xxx])) && !(trimPunctuation && WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x.__xxxxx__x_xxxxx_(startLine[start.__xx___xxxxxx___xx__xxx])))
                {
                    break;
                }
                start = _xx_xxx___xx__xxxx_x_x__(start, 1, true);
            }
            // Everything between the ends was skippable. The untouched selection is returned
            // rather than a collapsed one.
            if (start >= end)
            {
                return selection;
            }
            // This loop tests the character before end. At column 0 there is none, so end steps
            // back onto the previous line.
            while (end > start)
            {
                string endLine = _x_x_xxxxx___x_____x__x(end.__xxx__xxxx_xx_xxxxx_x);
                if (end.__xx___xxxxxx___xx__xxx > 0 && !(trimWhitespace && WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x.__x_x__xxxx__xx________(endLine[end.__xx___xxxxxx___xx__xxx - 1])) && !(trimPunctuation && WelreLio.__xxxxxxx______xx_xx__xx._xx_xx_x_xx_x_x_xxxxx_x.__xxxxx__x_xxxxx_(endLine[end.__xx___xxxxxx___xx__xxx - 1])))
                {
                    break;
                }
                end = _xx_xxx___xx__xxxx_x_x__(end, -1, true);
            }
            if (end <= start)
            {
                return selection;
            }
            // The two ends are passed through _xx___x__xxxxxx_x with different enum values, one
            // for the start and one for the end, and all other flags are off.
            start = _xx___x__xxxxxx_x(start, __x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x, false, false, false, false);
            end = _xx___x__xxxxxx_x(end, __x_x_____xxx_xx_xxx__x_._x_x______xxx_x_____x_x, false, false, false, false);
            ___x_xx__x_____x_xxxxx_ state = new ___x_xx__x_____x_xxxxx_();
            // The anchor stays on whichever side it was on before trimming.
            state.__x_xx_x__x__xx_x_xx__x = anchorAtStart ? start : end;
            if (hasRange)
            {
                state._xxxx_xx_____x____xxx_x = start;
                state._xx_xxxxxx__x_x_xx_xx_x_ = end;
            }
            else
            {
                // When there was no range, both range fields get the same position, the end
                // opposite the anchor.
                state._xxxx_xx_____x____xxx_x = (state._xx_xxxxxx__x_x_xx_xx_x_ = (anchorAtStart ? end : start));
            }
            return new ContainerBox(state);
        }

        /// <summary>
        /// Yields an empty string when there is no color, so callers can concatenate the result
        /// unconditionally.
        /// </summary>
        private string _____x_xxxxx_xxxxx__xx_xAttribute(string name, SKColor? color)
        {
            if (color.HasValue)
            {
                return name + ___x__x_xxxxx_x_x_xx("ç", "\u0001\u0007[dF÷í³ù\u000CY") + WelreLio.__xxxxxxx______xx_xx__xx.__x_xxxxxxxx_xx_xx___x_x.__x__x_x____x____x__x___(color.Value) + ___x__x_xxxxx_x_x_xx("\n", ">¶éR´\u0019");
            }
            return "";
        }

        public string __xx__xxx_xx_xxx______xx(int firstLine, int lastLine, Dictionary<string, string> replacements = null)
        {
            using _x___xx_x_x__xxx_x_x_xx_ blocks = new _x___xx_x_x__xxx_x_x_xx_(null, this);
            StringBuilder output = new StringBuilder();
            int sideNumber = 1;
            for (int line = firstLine; line <= lastLine; line++)
            {
                string text = _xxxxxxxxx_x_xxx__xxxx_(_x_x_xxxxx___x_____x__x(line), line);
                text = _xx_x__x__xxx_xx___x_xx(text);
                // A null from the two text passes drops the line entirely: no separator, content
                // or numbering is written for it.
                if (text == null)
                {
                    continue;
                }

                // A non-null block means this line starts a region that is rendered by
                // __xx_xxxx_xx___xx_xx____ below rather than by the plain-text path.
                _x___x__xx_x___x___xx__x block = blocks._x_xx_x_x__xx_xxxx_xxxx(line);
                if (block != null)
                {
                    output.Append(_xxxx_xx__x_x___x___x_xx);
                }

                string content;
                _xxxx_x____xxx___xx style;
                _xx____xxx__x_xxxx_x_ listKind;
                bool isMarkerLine;
                if (!_____x_x_x__xxx___xxxxx(line))
                {
                    bool changed;
                    MatchCollection secondMatches;
                    MatchCollection thirdMatches;
                    // Replacements run in dictionary enumeration order, so a later key also sees
                    // text produced by an earlier value.
                    if (replacements != null)
                    {
                        foreach (KeyValuePair<string, string> pair in replacements)
                        {
                            text = text.Replace(pair.Key, pair.Value);
                        }
                    }

                    changed = false;
                    MatchCollection firstMatches = ___xx_xx__xxx____xx_x_x._x_xxxxx__x_____xx___xx_.Matches(text);
                    secondMatches = ___xx_xx__xxx____xx_x_x._x_xxxx__xxxx_x__xx__x__.Matches(text);
                    thirdMatches = ___xx_xx__xxx____xx_x_x.__x_x_x_x_x_xx__.Matches(text);
                    // Words are split and rebuilt only if at least one of the three patterns
                    // matches somewhere in the line.
                    if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
                    {
                        string[] words = text.Split(' ');
                        for (int i = 0; i < words.Length; i++)
                        {
                            // The normalized word is what the patterns test and what gets wrapped.
                            // The raw word is kept so the replacement happens inside it, which
                            // preserves the surrounding characters.
                            string word = _x____xx____x_xxx_xx_x.__xx_xx_x__x__xx__x_x__(words[i]);
                            string source = words[i];
                            if (___xx_xx__xxx____xx_x_x._xxx_x__xx__x__x_x__xxx(___xx_xx__xxx____xx_x_x._x_xxxxx__x_____xx___xx_, word))
                            {
                                words[i] = source.Replace(word, ___x__x_xxxxx_x_x_xx("\u0099", ":\u009D¾,îU0Ø]\u0092}") + word + ___x__x_xxxxx_x_x_xx("/Q", "") + word + ___x__x_xxxxx_x_x_xx("½", "÷&<:Þ'\u009F["));
                                changed = true;
                            }

                            // Each wrap starts again from the raw word, so when several patterns
                            // match, the last one that matches replaces the result of the earlier
                            // ones.
                            if (___xx_xx__xxx____xx_x_x._xxx_x__xx__x__x_x__xxx(___xx_xx__xxx____xx_x_x._x_xxxx__xxxx_x__xx__x__, word))
                            {
                                words[i] = source.Replace(word, ___x__x_xxxxx_x_x_xx("=", "/\u0011Äaû") + word + ___x__x_xxxxx_x_x_xx("Ù£ÿøÉËÚÚ\u0086", "ÏtÍrÜNC") + word + ___x__x_xxxxx_x_x_xx("ô", ""));
                                changed = true;
                            }

                            if (___xx_xx__xxx____xx_x_x._xxx_x__xx__x__x_x__xxx(___xx_xx__xxx____xx_x_x.__x_x_x_x_x_xx__, word))
                            {
                                words[i] = source.Replace(word, ___x__x_xxxxx_x_x_xx("`", "") + word + ___x__x_xxxxx_x_x_xx("Ð¼ïÇÅ\u008A", "´ÖX©\u0083É") + word + ___x__x_xxxxx_x_x_xx("ÿ", "\u0091È\u001E^/o"));
                                changed = true;
                            }
                        }

                        // The rebuilt text has the joining string appended after every word,
                        // including the last.
                        if (changed)
                        {
                            text = "";
                            string[] array = words;
                            foreach (string part in array)
                            {
                                text = text + part + ___x__x_xxxxx_x_x_xx("Ð", "Zû\u0090\n«nyf");
                            }
                        }
                    }
                }

                content = "";
                // For block lines, content stays empty because the block renderer writes their
                // text.
                if (block == null)
                {
                    content = text;
                }

                style = _xxxx_x____xxx___xx.Default;
                listKind = _xx____xxx__x_xxxx_x_._x______x__x___x____x_xx;
                isMarkerLine = text.StartsWith(___x__x_xxxxx_x_x_xx("QX_", ".´fçøyS"), StringComparison.OrdinalIgnoreCase);
                // A marker line gets an extra separator before it unless the previous line passes
                // _____x_x_x__xxx___xxxxx.
                if (isMarkerLine && !_____x_x_x__xxx___xxxxx(line - 1))
                {
                    output.Append(_xxxx_xx__x_x___x___x_xx);
                }

                bool wrapped = false;
                if (!_____x_x_x__xxx___xxxxx(line))
                {
                    _x____xx____x_xxx_xx_x.__x_xx____xxxxx_x_xx_(text, out content);
                    // The prefix is whatever __x_xx____xxxxx_x_xx_ removed from the front. This
                    // relies on content being no longer than text.
                    string prefix = text.Substring(0, text.Length - content.Length);
                    style = _x____xx____x_xxx_xx_x.____x__xxxx_x_xxx_xx____(content, out content);
                    listKind = _x____xx____x_xxx_xx_x._x____xx__x_x_x__x_x_xx_(content, out int indent);
                    // The indent count from the list check is cut off here and re-emitted as
                    // repeated strings after the prefix.
                    content = content.Substring(indent);
                    if (!___x_x____xxx_xxx___xx__(line))
                    {
                        if (_x____xx____x_xxx_xx_x.__xxxx___xxxxxxxxxxxx_x_(content) || _x____xx____x_xxx_xx_x._x_xx___x__x__x__xx_x___(text))
                        {
                            output.Append(_xxxx_xx__x_x___x___x_xx);
                        }
                    }

                    if (style != _xxxx_x____xxx___xx.Default)
                    {
                        // Only a styled block sets wrapped, which later selects the matching
                        // closing sequence after the block is rendered.
                        if (block != null)
                        {
                            output.Append(_xxxx_xx__x_x___x___x_xx + ___x__x_xxxxx_x_x_xx("¡ÀÂÄ\u0099³³·¹¹ÞÍ", "4ÜP<-Ñ¬Òº") + _x____xx____x_xxx_xx_x._______xxx_xxxx_x____xxx(style) + ___x__x_xxxxx_x_x_xx("", "") + _xxxx_xx__x_x___x___x_xx + _xxxx_xx__x_x___x___x_xx);
                            wrapped = true;
                        }
                        else
                        {
                            output.Append(_xxxx_xx__x_x___x___x_xx + ___x__x_xxxxx_x_x_xx("\u0014\\F\\*k!-\u0019\u000B\u000BH[", "B37{Ì)y") + _x____xx____x_xxx_xx_x._x___xxxx__xxx__x____xx_(style) + ___x__x_xxxxx_x_x_xx("", "åð\"k·\u00ADï\u000E") + _xxxx_xx__x_x___x___x_xx + _xxxx_xx__x_x___x___x_xx);
                        }
                    }

                    output.Append(prefix);
                    for (int k = 0; k < indent; k++)
                    {
                        output.Append(___x__x_xxxxx_x_x_xx("¼", "W}\u0080`\u009Bº°"));
                    }

                    // Both list kinds replace the first two characters of content. This assumes
                    // content has at least two characters whenever the list check reports one of
                    // these kinds.
                    if (listKind == _xx____xxx__x_xxxx_x_._xx__x__x_x_x_xx__x_)
                    {
                        content = ___x__x_xxxxx_x_x_xx(">:z\u0008r\u0016", "±ÍT?\u00A0\u0089\u008BÏ") + content.Substring(2);
                    }
                    else if (listKind == _xx____xxx__x_xxxx_x_._x__xxxx_xx_xx______)
                    {
                        content = ___x__x_xxxxx_x_x_xx("øü¸\u0092¬Ø", "") + content.Substring(2);
                    }

                    content = ___________xxxxxxx_____(content);
                }

                if (block == null)
                {
                    output.Append(content);
                }

                // Trailing output is added only to ordinary lines: those not passing the
                // block-type, _____x_x_x__xxx___xxxxx, marker or text checks.
                if (!_____x_x_x__xxx___xxxxx(line) && !___xxxxxx_x_x_xxxxx__(line) && !isMarkerLine && !_x____xx____x_xxx_xx_x.______x__xxxxx_____xx__x(text))
                {
                    if (style != _xxxx_x____xxx___xx.Default)
                    {
                        output.Append(_xxxx_xx__x_x___x___x_xx + _xxxx_xx__x_x___x___x_xx + ___x__x_xxxxx_x_x_xx("\r\u0017L6,:e", "") + _xxxx_xx__x_x___x___x_xx);
                    }
                    else
                    {
                        // Non-empty plain lines that are neither list items nor lines of the two
                        // special kinds get a separator or a fixed suffix, chosen by the same text
                        // test used at the top.
                        if (text.Length > 0 && !_x_xxxxxx_xxx_x__x___x(line) && !__xx_x_x_x_xx_x_x__xxxx_(line) && listKind == default(_xx____xxx__x_xxxx_x_))
                        {
                            if (_x____xx____x_xxx_xx_x._x_xx___x__x__x__xx_x___(text))
                            {
                                output.Append(_xxxx_xx__x_x___x___x_xx);
                            }
                            else
                            {
                                output.Append(___x__x_xxxxx_x_x_xx("è¹\u0090×", "qÉ|\u001DwM!\u00AD<qÙ?"));
                            }
                        }

                        if (text.Length == 0 && _x_xxxxxx_xxx_x__x___x(line))
                        {
                            output.Append(___x__x_xxxxx_x_x_xx("\u009AÏÆ\u0085", "D\nM\u000B\"r\u0091"));
                        }
                    }

                    // sideNumber counts from 1 across the whole call, so numbering runs on through
                    // every line of the range.
                    if (__xx_x_x_x_xx_x_x__xxxx_(line))
                    {
                        output.Append(string.Concat(___x__x_xxxxx_x_x_xx("³÷½ÊÊßÜýå¦°½\u0087\u0083\u009F\u009F-", ""), $"{sideNumber}", ___x__x_xxxxx_x_x_xx("", "")));
                        sideNumber++;
                    }
                }

                if (block != null)
                {
                    __xx_xxxx_xx___xx_xx____(output, false, null, text, block, replacements, null, null, null);
                    if (wrapped)
                    {
                        output.Append(_xxxx_xx__x_x___x___x_xx + ___x__x_xxxxx_x_x_xx(":\"prT\u0017", "") + _xxxx_xx__x_x___x___x_xx + _xxxx_xx__x_x___x___x_xx);
                    }
                    else
                    {
                        output.Append(_xxxx_xx__x_x___x___x_xx);
                    }

                    // The loop's line++ then resumes at the line after this value, so lines
                    // already rendered by the block are not processed again. The marker check
                    // below also uses this updated line.
                    line = block.__x__x__x___x_x_xxx;
                }

                // Every line that was not dropped ends with one separator.
                output.Append(_xxxx_xx__x_x___x___x_xx);
                // A marker line is followed by an extra separator unless the next line passes
                // _____x_x_x__xxx___xxxxx, mirroring the check made before it.
                if (isMarkerLine && !_____x_x_x__xxx___xxxxx(line + 1))
                {
                    output.Append(_xxxx_xx__x_x___x___x_xx);
                }
            }

            return output.ToString();
        }
    }
}
