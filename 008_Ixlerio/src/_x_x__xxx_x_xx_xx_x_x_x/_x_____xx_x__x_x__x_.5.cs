/*
 * Narrows a selection past leading and trailing characters that fail an optional pair of character
 * tests, and renders a range of lines into one string with separators, prefixes and wrapped words.
 * The trimming method walks the start forward and the end backward using a stepping helper, then
 * adjusts both ends and rebuilds the selection so the caret stays on its original side. The
 * rendering method keeps a block lookup open for the whole pass; any line that begins a block
 * hands its output to a separate writer and then jumps past the block's last line. The private
 * helper returns a formatted name and colour pair, or a fixed string when no colour is given.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using ReverseMarkdown;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using WelreLio;
using Ixlerio;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using Ixlerio.____xxxxxx__x___x__x___;
#pragma warning disable CS1591
namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public partial class _x_____xx_x__x_x__x_
    {
        /// <summary>
        /// Returns the original selection unchanged when it is empty, has an endpoint equal to
        /// ___xx____x_x__xx_x__x___, or would shrink to nothing; otherwise it returns a new,
        /// narrower selection built from a fresh _xx_xx_xxxx__x_x__xxxx.
        /// </summary>
        public _xx_x_x___x____xxx_x_x_ _x_xxxx____x___xxxxxx_xx(_xx_x_x___x____xxx_x_x_ selection, bool trimWhiteSpace, bool trimPunctuation)
        {
            // An empty selection has nothing to trim.
            if (selection._x__x_x___xxx___x_x_x_x_ == selection.__x__x_x__xxxx__xx__xx_)
            {
                return selection;
            }

            // Both flags are captured before the endpoints change, because they decide how the
            // result's fields are filled after trimming.
            bool caretAtStart = selection._x__x_x___xxx___x_x_x_x_ == selection._x____xx_xx_x_x_xxx___xx;
            bool hasRange = selection.____x_____xxx_xxx__x___x != selection.____x_x__x_xx__xxxx_x__x;
            _xxx_xx__x__xx__xxxx start = selection._x__x_x___xxx___x_x_x_x_;
            _xxx_xx__x__xx__xxxx end = selection.__x__x_x__xxxx__xx__xx_;
            // An endpoint equal to the sentinel value cannot be stepped, so the selection is
            // returned as it is.
            if (start == _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___ || end == _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___)
            {
                return selection;
            }

            // Steps the start forward one position at a time until the character at the start
            // passes every enabled test.
            while (start < end)
            {
                string startLine = __xxxxx_x_xx___xxx_x__x(start._xxxx__x___xxx_x__x___x_);
                // A column at or past the line's length never stops the loop, so the start always
                // steps over line ends. With both flags false, any character inside the line stops
                // it at once.
                if (start.___xx______xx__xx_xx_xx_ < startLine.Length && ((!trimWhiteSpace || !WelreLio.__xxx___xx_x_x____xx_.______x_xxxx___xxxx_x_x_._xxxxxx____xx__xxx_x_xx_(startLine[start.___xx______xx__xx_xx_xx_])) && (!trimPunctuation || !WelreLio.__xxx___xx_x_x____xx_.______x_xxxx___xxxx_x_x_.__x__xx_x__xxx____x_(startLine[start.___xx______xx__xx_xx_xx_]))))
                {
                    break;
                }

                // The third argument is passed as true in both loops.
                start = ___xxxx_xx_____x_x__x__x(start, 1, true);
            }

            // Mirrors the first loop from the end, testing the character just before the end
            // column.
            while (end > start)
            {
                string endLine = __xxxxx_x_xx___xxx_x__x(end._xxxx__x___xxx_x__x___x_);
                // A column of zero has no character before it on that line, so the end always
                // steps back over it.
                if (end.___xx______xx__xx_xx_xx_ > 0 && ((!trimWhiteSpace || !WelreLio.__xxx___xx_x_x____xx_.______x_xxxx___xxxx_x_x_._xxxxxx____xx__xxx_x_xx_(endLine[end.___xx______xx__xx_xx_xx_ - 1])) && (!trimPunctuation || !WelreLio.__xxx___xx_x_x____xx_.______x_xxxx___xxxx_x_x_.__x__xx_x__xxx____x_(endLine[end.___xx______xx__xx_xx_xx_ - 1]))))
                {
                    break;
                }

                end = ___xxxx_xx_____x_x__x__x(end, -1, true);
            }

            // When every character in the range was trimmed, the original selection is returned
            // rather than an empty or inverted one.
            if (end <= start)
            {
                return selection;
            }

            // The start and the end are each adjusted with a different __x_xxx_xxx__x_xxxx___xx
            // value, and all four flags are false.
            start = _xx_x_x__xxxxxxx_x_x___x(start, __x_xxx_xxx__x_xxxx___xx._x___xxx_xxx_x_x__x__xx_, false, false, false, false);
            end = _xx_x_x__xxxxxxx_x_x___x(end, __x_xxx_xxx__x_xxxx___xx._x_x_xx_xxx__x_x_x______, false, false, false, false);
            _xx_xx_xxxx__x_x__xxxx result = new _xx_xx_xxxx__x_x__xxxx();
            // The caret takes whichever trimmed end it sat on before: with caretAtStart true and
            // trimmed ends 5 and 10, the caret is 5.
            result._____xxxx__xx_xx_x__x___ = caretAtStart ? start : end;
            if (hasRange)
            {
                result._x__x_____x_x_xx____xxx = start;
                result._x__xxx___x__xx_x___xx_x = end;
            }
            else
            {
                // Without a range, both fields get the end opposite the caret, so in the example
                // above both become 10.
                result._x__x_____x_x_xx____xxx = result._x__xxx___x__xx_x___xx_x = caretAtStart ? end : start;
            }

            return new _xx_x_x___x____xxx_x_x_(result);
        }

        /// <summary>
        /// Returns name, a string, the formatted colour and a closing string when color is set.
        /// Without a colour, only the closing string is returned, with no name.
        /// </summary>
        private string __x_xx_xxx____x___x__xxxAttribute(string name, SKColor? color)
        {
            if (color.HasValue)
            {
                // The last piece is built from the same argument, 1104321, that the no-colour
                // branch returns on its own.
                return name + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1270623), ___xxxx_x_xx__x_x_x_x_x__(1101169)) + WelreLio.__xxx___xx_x_x____xx_._xxxxx__xx_xx_xx_____x_x.__x____xxxx___________x_(color.Value) + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1270824), ___xxxx_x_xx__x_x_x_x_x__(1104321));
            }

            // The name is dropped entirely when color is null.
            return ___xxxx_x_xx__x_x_x_x_x__(1104321);
        }

        /// <summary>
        /// Renders lines firstLine through lastLine inclusive. If firstLine is greater than
        /// lastLine, it returns an empty string.
        /// </summary>
        public string __xx___xx_x_x_xx_x_xx__(int firstLine, int lastLine, Dictionary<string, string> replacements = null)
        {
            // The block lookup lives for the whole loop and is disposed only after the string is
            // built.
            using (_x___x_____x__xxxxxx_xx_ blocks = new _x___x_____x__xxxxxx_xx_(null, this))
            {
                StringBuilder builder = new StringBuilder();
                // Counter for lines that satisfy _xx_xx_x_x____xx_______. It starts at 1 on every
                // call and rises by one with each such line, so three of them are numbered 1, 2
                // and 3.
                int number = 1;
                for (int line = firstLine; line <= lastLine; line++)
                {
                    string text = ___xxx___x_x__x_xxxxx(__xxxxx_x_xx___xxx_x__x(line), line);
                    text = ____xx_xxx_xxx_xxx_____x(text);
                    // A null text skips the line entirely; nothing is appended for it, not even
                    // the trailing separator.
                    if (text != null)
                    {
                        // A non-null block means this line starts a block. The block's text goes
                        // through ______xxx_xx_x__x_xxxx_ further down, not through the plain
                        // content path.
                        __x__x___x_xxx__xxxxxxxx block = blocks._x__xx_xx_xxxxx_xxx____x(line);
                        if (block != null)
                        {
                            builder.Append(__xx_xxx_x__xxxxxx__xx_x);
                        }

                        string content;
                        __x__x__xxxxxx_xx___xxxx lineStyle;
                        ___xx___x__xx_____xx listType;
                        bool startsWithMarker, wrapped;
                        // Replacements and word wrapping are applied only when
                        // __x_xxxxx_x__xxxxxxx___x is false for the line.
                        if (!__x_xxxxx_x__xxxxxxx___x(line))
                        {
                            // Pairs are applied in dictionary enumeration order, each on the
                            // output of the one before, so a later key can match text that an
                            // earlier value inserted.
                            if (replacements != null)
                            {
                                foreach (KeyValuePair<string, string> pair in replacements)
                                {
                                    text = text.Replace(pair.Key, pair.Value);
                                }
                            }

                            var linked = false;
                            // The three patterns are first run over the whole line, so lines with
                            // no match skip the word-by-word pass.
                            MatchCollection firstMatches = IxlerioUtils._xxx_x_x_x__x__x__xx_xxx.Matches(text);
                            MatchCollection secondMatches = IxlerioUtils.______xxxx__xxx_xx.Matches(text);
                            MatchCollection thirdMatches = IxlerioUtils._xxx__xxxx_x_xx_xxx__x_x.Matches(text);
                            if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
                            {
                                // Splitting on single spaces keeps empty entries where spaces
                                // repeat, and each entry is tested on its own.
                                string[] words = text.Split(' ');
                                for (int i = 0; i < words.Length; i++)
                                {
                                    string word = _xxxx_xxx___xxxx____x__x._xx_x____xx_x_xx__xxx__(words[i]);
                                    string source = words[i];
                                    // Each replacement starts from the untouched source word. If a
                                    // word passes more than one test, the last passing pattern's
                                    // wrapping is the one kept.
                                    if (IxlerioUtils.__xx____x____x_x__x_xxx_(IxlerioUtils._xxx_x_x_x__x__x__xx_xxx, word))
                                    {
                                        words[i] = source.Replace(word, ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167051), ___xxxx_x_xx__x_x_x_x_x__(1167279)) + word + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167331), ___xxxx_x_xx__x_x_x_x_x__(1170674)) + word + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167829), ___xxxx_x_xx__x_x_x_x_x__(1170968)));
                                        linked = true;
                                    }

                                    if (IxlerioUtils.__xx____x____x_x__x_xxx_(IxlerioUtils.______xxxx__xxx_xx, word))
                                    {
                                        words[i] = source.Replace(word, ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167456), ___xxxx_x_xx__x_x_x_x_x__(1170906)) + word + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167039), ___xxxx_x_xx__x_x_x_x_x__(1170899)) + word + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167794), ___xxxx_x_xx__x_x_x_x_x__(1171051)));
                                        linked = true;
                                    }

                                    if (IxlerioUtils.__xx____x____x_x__x_xxx_(IxlerioUtils._xxx__xxxx_x_xx_xxx__x_x, word))
                                    {
                                        words[i] = source.Replace(word, ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167491), ___xxxx_x_xx__x_x_x_x_x__(1170632)) + word + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167736), ___xxxx_x_xx__x_x_x_x_x__(1170500)) + word + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167282), ___xxxx_x_xx__x_x_x_x_x__(1170729)));
                                        linked = true;
                                    }
                                }

                                // The line is rebuilt only when at least one word was wrapped;
                                // otherwise text keeps any spaces and matches as they were.
                                if (linked)
                                {
                                    text = ___xxxx_x_xx__x_x_x_x_x__(1167463);
                                    foreach (string part in words)
                                    {
                                        // The separator is appended after every word, including
                                        // the last one.
                                        text = text + part + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1171157), ___xxxx_x_xx__x_x_x_x_x__(1171097));
                                    }
                                }
                            }
                        }

                        // Block lines keep this fixed string as content, and only lines without a
                        // block take the text.
                        content = ___xxxx_x_xx__x_x_x_x_x__(1121352);
                        if (block == null)
                        {
                            content = text;
                        }

                        lineStyle = __x__x__xxxxxx_xx___xxxx.Default;
                        listType = ___xx___x__xx_____xx._x_______xx_____xx_____;
                        // The marker test ignores case.
                        startsWithMarker = text.StartsWith(___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1168665), ___xxxx_x_xx__x_x_x_x_x__(1168181)), StringComparison.OrdinalIgnoreCase);
                        // The separator goes before a marker line only when the previous line
                        // fails __x_xxxxx_x__xxxxxxx___x.
                        if (startsWithMarker && !__x_xxxxx_x__xxxxxxx___x(line - 1))
                        {
                            builder.Append(__xx_xxx_x__xxxxxx__xx_x);
                        }

                        wrapped = false;
                        if (!__x_xxxxx_x__xxxxxxx___x(line))
                        {
                            // The helper writes the remaining part of text into content. The next
                            // line takes the removed leading part as prefix, treating content as a
                            // suffix of text.
                            _xxxx_xxx___xxxx____x__x._x_xxxxx_x_xx_x_x__xx_(text, out content);
                            // If content were longer than text, the negative length would make
                            // Substring throw.
                            string prefix = text.Substring(0, text.Length - content.Length);
                            lineStyle = _xxxx_xxx___xxxx____x__x._xxxxxx__xx_x_x____xx_x(content, out content);
                            listType = _xxxx_xxx___xxxx____x__x.__xx__x_xxxxxxx_xx__x__x(content, out int markerLength);
                            // Removes the list marker so it can be written separately below, as
                            // markerLength copies of one string.
                            content = content.Substring(markerLength);
                            // The extra separator is considered only when _x_xx__xxxx__xx__xxxxx__
                            // is false, and then only if content or the full text passes the
                            // helper's test.
                            if (!_x_xx__xxxx__xx__xxxxx__(line))
                            {
                                if (_xxxx_xxx___xxxx____x__x.____x__xx_xxx_xx__xx_xx(content) || _xxxx_xxx___xxxx____x__x._xx_xx___x__xx__x__x_xxx(text))
                                {
                                    builder.Append(__xx_xxx_x__xxxxxx__xx_x);
                                }
                            }

                            if (lineStyle != __x__x__xxxxxx_xx___xxxx.Default)
                            {
                                // Inside a block the opener uses one style formatter and sets
                                // wrapped, so a closer is added after the block. Outside a block,
                                // another formatter is used and the closing string comes from the
                                // trailing section instead.
                                if (block != null)
                                {
                                    builder.Append(__xx_xxx_x__xxxxxx__xx_x + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1170752), ___xxxx_x_xx__x_x_x_x_x__(1171134)) + _xxxx_xxx___xxxx____x__x.__xx__xxx______xxx_x____(lineStyle) + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167611), ___xxxx_x_xx__x_x_x_x_x__(1171968)) + __xx_xxx_x__xxxxxx__xx_x + __xx_xxx_x__xxxxxx__xx_x);
                                    wrapped = true;
                                }
                                else
                                {
                                    builder.Append(__xx_xxx_x__xxxxxx__xx_x + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1171008), ___xxxx_x_xx__x_x_x_x_x__(1170721)) + _xxxx_xxx___xxxx____x__x._x__x_x__x_x___xx____x__(lineStyle) + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1167729), ___xxxx_x_xx__x_x_x_x_x__(1170248)) + __xx_xxx_x__xxxxxx__xx_x + __xx_xxx_x__xxxxxx__xx_x);
                                }
                            }

                            // The prefix and the marker copies are written before the content, so
                            // the line's leading part and marker width come first.
                            builder.Append(prefix);
                            for (int k = 0; k < markerLength; k++)
                            {
                                builder.Append(___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1168490), ___xxxx_x_xx__x_x_x_x_x__(1112523)));
                            }

                            if (listType == ___xx___x__xx_____xx.__xxx_____xxxxx__x_x)
                            {
                                // Both list types replace the first two characters of content, so
                                // content must be at least two characters long or Substring
                                // throws.
                                content = ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1170404), ___xxxx_x_xx__x_x_x_x_x__(1171171)) + content.Substring(2);
                            }
                            else if (listType == ___xx___x__xx_____xx._xx_xxxxx__xxxxx_xxx___)
                            {
                                content = ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1116660), ___xxxx_x_xx__x_x_x_x_x__(1116670)) + content.Substring(2);
                            }

                            content = _xxxxxx_xxxx___x__xxxx_x(content);
                        }

                        // Content is written here only for lines outside a block.
                        if (block == null)
                        {
                            builder.Append(content);
                        }

                        // Trailing strings are added only for lines that fail
                        // __x_xxxxx_x__xxxxxxx___x and _x_xxx_x__xxx_x_xxx__xx, do not start with
                        // the marker, and fail the helper's text test.
                        if (!__x_xxxxx_x__xxxxxxx___x(line) && !_x_xxx_x__xxx_x_xxx__xx(line) && !startsWithMarker && !_xxxx_xxx___xxxx____x__x.__xx___x_xx__xxx_xxxxxx_(text))
                        {
                            if (lineStyle != __x__x__xxxxxx_xx___xxxx.Default)
                            {
                                builder.Append(__xx_xxx_x__xxxxxx__xx_x + __xx_xxx_x__xxxxxx__xx_x + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1114501), ___xxxx_x_xx__x_x_x_x_x__(1114510)) + __xx_xxx_x__xxxxxx__xx_x);
                            }
                            else
                            {
                                // This ending applies only to non-empty lines where both line
                                // checks are false and listType equals the enum's default value.
                                if (text.Length > 0 && !___xx_______x__x_x___x__(line) && !_xx_xx_x_x____xx_______(line) && listType == default(___xx___x__xx_____xx))
                                {
                                    if (_xxxx_xxx___xxxx____x__x._xx_xx___x__xx__x__x_xxx(text))
                                    {
                                        builder.Append(__xx_xxx_x__xxxxxx__xx_x);
                                    }
                                    else
                                    {
                                        builder.Append(___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1121593), ___xxxx_x_xx__x_x_x_x_x__(1124337)));
                                    }
                                }

                                // An empty line for which ___xx_______x__x_x___x__ is true gets a
                                // different ending than the non-empty branch above.
                                if (text.Length == 0 && ___xx_______x__x_x___x__(line))
                                {
                                    builder.Append(___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1114788), ___xxxx_x_xx__x_x_x_x_x__(1115159)));
                                }
                            }

                            // The current counter value is written between two strings, and the
                            // counter then advances.
                            if (_xx_xx_x_x____xx_______(line))
                            {
                                builder.Append(___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1114461), ___xxxx_x_xx__x_x_x_x_x__(1121638)) + number + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1114434), ___xxxx_x_xx__x_x_x_x_x__(1109670)));
                                number++;
                            }
                        }

                        if (block != null)
                        {
                            // The block writer gets the line's text, which has already had any
                            // replacements applied, and also receives the replacements dictionary.
                            ______xxx_xx_x__x_xxxx_(builder, false, null, text, block, replacements, null, null, default(int?));
                            if (wrapped)
                            {
                                builder.Append(__xx_xxx_x__xxxxxx__xx_x + ___xx____xxxx_xxx__xx(___xxxx_x_xx__x_x_x_x_x__(1116383), ___xxxx_x_xx__x_x_x_x_x__(1116297)) + __xx_xxx_x__xxxxxx__xx_x + __xx_xxx_x__xxxxxx__xx_x);
                            }
                            else
                            {
                                builder.Append(__xx_xxx_x__xxxxxx__xx_x);
                            }

                            // Jumps to the block's last line so that the loop's increment resumes
                            // after the block and the block's inner lines are never rendered
                            // again.
                            line = block._xx_xxx_xx__xx__x___xx_;
                        }

                        builder.Append(__xx_xxx_x__xxxxxx__xx_x);
                        // Because line may now be the block's last line, this check looks at the
                        // line after the block, not after the starting line.
                        if (startsWithMarker && !__x_xxxxx_x__xxxxxxx___x(line + 1))
                        {
                            builder.Append(__xx_xxx_x__xxxxxx__xx_x);
                        }
                    }
                }

                // The string is taken before the using statement disposes the block lookup.
                return builder.ToString();
            }
        }
    }
}
#pragma warning restore CS1591
