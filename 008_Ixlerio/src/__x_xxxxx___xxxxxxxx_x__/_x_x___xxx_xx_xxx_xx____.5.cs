/*
 * Turns a range of document paragraphs into Markdown-style text, with small helpers that map
 * paragraph styles to leading markers and trim selections. _x_xxxxxx_____xx_xx_x_x_ walks the
 * paragraph indices, applies optional replacements and wraps words that match any of three
 * patterns in link markup. It then splits each line into prefix, style, indent level and content,
 * and appends separators, indentation and style markers to one StringBuilder. Paragraphs inside a
 * link block are passed to _x__x_x__xx__x_x_xx__xx as a group and skipped. ___xx___xx__x___x_xx_xx
 * narrows a selection so that its ends skip whitespace or punctuation, depending on its flags.
 */
using HtmlAgilityPack;
using NLog;
using Newtonsoft.Json;
using ReverseMarkdown.Converters;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._xxxx_x____xx_xx_x_xx_xx_;
using WelreLio._xxxx_x____xx_xx_x_xx_xx_._xxxxx___xx____xxx_x_;
using WelreLio.SkiaCommon;
using WelreLio.Sys;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public partial class _x_x___xxx_xx_xxx_xx____ {

		/// <summary>
		/// Returns the leading text for a paragraph of the given style and sets openTag and
		/// closeTag. Both tags start null and are assigned only for the two to-do styles. A style
		/// not listed throws instead of returning an empty prefix.
		/// </summary>
		private string __x_x___x___x_xxx_x____(__x_xxxx_xx__x paragraphStyle, out string openTag, out string closeTag)
        {
            openTag = null;
            closeTag = null;
            switch (paragraphStyle)
            {
                case __x_xxxx_xx__x.Normal:
                    return "";
                case __x_xxxx_xx__x.BulletUnordered:
                case __x_xxxx_xx__x.BulletOrdered:
                    return "";
                case __x_xxxx_xx__x.BulletTodo:
                    openTag = "";
                    closeTag = "";
                    return "";
                case __x_xxxx_xx__x.BulletDone:
                    openTag = "";
                    closeTag = "";
                    // BulletDone differs from BulletTodo only in returning a fixed two-character
                    // marker instead of an empty one.
                    return "" + (char)10006 + "" + (char)32 + "";
                case __x_xxxx_xx__x.H1:
                case __x_xxxx_xx__x.H2:
                case __x_xxxx_xx__x.H3:
                case __x_xxxx_xx__x.H4:
                case __x_xxxx_xx__x.H5:
                case __x_xxxx_xx__x.H6:
                    // The second character comes from the style's offset from H1, added to the
                    // code of '1'. With H1 to H6 as consecutive enum values, H1 gives '1' and H4
                    // gives '4'.
                    return "" + (char)35 + "" + ((char)((int)'1' + (int)paragraphStyle - (int)__x_xxxx_xx__x.H1)).ToString();
                case __x_xxxx_xx__x.HR:
                    // The rule is padded with blank lines on both sides so it stays separate from
                    // the neighbouring paragraphs.
                    return "\n\n---\n\n";

                default:
                    throw new Exception("");
            }
        }

        /// <summary>
        /// Maps a style to its list family, so to-do and done bullets fold to the same value.
        /// Ordered and unordered bullets map to themselves, and every other style yields null,
        /// meaning not a list.
        /// </summary>
        private __x_xxxx_xx__x? __xx_______xxxxx__x_xx__(__x_xxxx_xx__x style)
        {
            switch (style)
            {
                case __x_xxxx_xx__x.BulletUnordered:
                case __x_xxxx_xx__x.BulletOrdered:
                    return style;
                case __x_xxxx_xx__x.BulletTodo:
                case __x_xxxx_xx__x.BulletDone:
                    return __x_xxxx_xx__x.BulletTodo;

                default:
                    return null;
            }
        }
		
		/// <summary>
		/// Builds the list-item marker. Unordered, to-do and done bullets get an empty string, and
		/// any non-list style throws.
		/// </summary>
		public string _x__x__x_xx__xx___xx_xx_(__x_xxxx_xx__x style, string listData = null)
        {
            switch (style)
            {
                case __x_xxxx_xx__x.BulletUnordered:
                case __x_xxxx_xx__x.BulletTodo:
                case __x_xxxx_xx__x.BulletDone:
                    return "";
                case __x_xxxx_xx__x.BulletOrdered:
                    string s = "";
                    if (listData != null)
                    {
                        int depth, ordinal, width;
                        string remainder;
                        // listData is parsed into depth, ordinal, width and remainder, but only
                        // ordinal is used below.
                        _x_xxxx_x_x__x__xx___._x____x____xxx___xxx_(listData, out depth, out ordinal, out width, out remainder);
                        // An ordinal of 1 adds nothing after the bullet, so only lists that do not
                        // start at 1 carry their number. For example, ordinal 3 appends a
                        // character, then ". 3", then one more character.
                        if(ordinal != 1)
                        {
                            s = "" + (char)92 + ". " + ((int)ordinal).ToString() + "" + (char)32 + "";
                        }
                    }
                    // When listData is null or the ordinal is 1, s stays empty and only the fixed
                    // bullet and one following character are returned.
                    return "" + (char)8226 + "" + (char)32 + "" + s;

                default:
                    throw new Exception("");
            }
        }
		
		/// <summary>
		/// The original selection object is returned unchanged whenever trimming is impossible or
		/// would leave nothing. caretAtStart and hasRange are captured first, so the result keeps
		/// the caret on the same side and stays collapsed if the input was collapsed.
		/// </summary>
		public _x_x___x_x____x_xxxxx_x ___xx___xx__x___x_xx_xx(_x_x___x_x____x_xxxxx_x selection, bool trimWhitespace, bool trimPunctuation)
        {
            // A selection whose start and end already coincide has nothing to trim.
            if (selection.__xxx___x_x____xxxx__ == selection._x__x__x_x__x_x__x__xxx_)
                return selection;

            var caretAtStart = selection.__xxx___x_x____xxxx__ == selection._xxxxxxx_xx______;
            var hasRange = selection._xx___xx_x__x__x_x_x__x != selection._x____xxxx_xx_xxx_x___x_;

            var start = selection.__xxx___x_x____xxxx__;
            var end = selection._x__x__x_x__x_x__x__xxx_;

            // If either end equals the static position _xxx_xxxx_x__xxxx_x_xx, trimming is not
            // attempted.
            if (start == _x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx || end == _x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx)
                return selection;

            _xx_xxxx__xx___x____xx_ newSelection;
            // Moves start forward one step at a time until it sits before a kept character. A
            // character is kept when its flag is off or its test fails. An offset at or past the
            // paragraph's text length never counts as kept, so the walk can cross paragraph ends.
            while (start < end)
            {
                string text = __x___x_x___xx_x_x_x_xxx(start._xxx_x__x_xx_xx_x_x_x_);
                if (start.__xxxx__xx___x___xx____ < text.Length && (!trimWhitespace || !(WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.___xxxx__xx_x___xx_xxxx(text[start.__xxxx__xx___x___xx____]))) && (!trimPunctuation || !(WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xxxx__x_xx_xx__xxxx__xx(text[start.__xxxx__xx___x___xx____]))))
                    break;

                start = __x_xx__x__xxx_xx_x_x_xx(start, 1, true);
            }

            // Everything between the ends was trimmable, so the caller's selection is returned
            // instead of an empty one.
            if (start >= end)
                return selection;

            // Mirrors the forward walk but examines the character just before end. An end at
            // offset 0 therefore always moves back.
            while (end > start)
            {
                string text = __x___x_x___xx_x_x_x_xxx(end._xxx_x__x_xx_xx_x_x_x_);
                if (end.__xxxx__xx___x___xx____ > 0 && (!trimWhitespace || !(WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.___xxxx__xx_x___xx_xxxx(text[end.__xxxx__xx___x___xx____ - 1]))) && (!trimPunctuation || !(WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xxxx__x_xx_xx__xxxx__xx(text[end.__xxxx__xx___x___xx____ - 1]))))
                    break;

                end = __x_xx__x__xxx_xx_x_x_xx(end, -1, true);
            }

            if (end <= start)
                return selection;

            // Re-align boundary
            start = __xxx_xxxx___x__x___x__x(start, _xx_xxx_____xx_x_xxxx__._xx___xx__xx__x_xx____xx, false, false, false, false);
            // Start and end are re-snapped with different boundary kinds after trimming, because
            // each end aligns toward its own side.
            end = __xxx_xxxx___x__x___x__x(end, _xx_xxx_____xx_x_xxxx__._x_x__xxx_x_xxxxx_xxx, false, false, false, false);
            newSelection = new _xx_xxxx__xx___x____xx_();
            newSelection.______x_x__xx_x_xxxx__xx = caretAtStart ? start : end;
            if (hasRange)
            {
                newSelection._x___x____x__x__x_xx__x = start;
                newSelection.___xxxxxx___x_xxx_xxxx = end;
            }
            else
            {
                // For a collapsed input, both anchor fields get the same position. That position
                // is the opposite of the one chosen for the caret field on the line above.
                newSelection._x___x____x__x__x_xx__x = newSelection.___xxxxxx___x_xxx_xxxx = caretAtStart ? end : start;
            }
            return new _x_x___x_x____x_xxxxx_x(newSelection);
        }

        /// <summary>
        /// Returns name followed by the color's formatted value between two delimiter characters.
        /// Without a color it returns an empty string, so callers can append the result
        /// unconditionally.
        /// </summary>
        private string ___x_xx_______xxx___xx_Attribute(string name, SKColor? color)
        {
            if (color.HasValue)
                return name + "" + (char)40 + "" + WelreLio.___xx_xxxxx__xx_xxxx_xx_._x_xx_x_x_xxxxxxx_xx___._xx_x__x__xxx__x__x_xxxx(color.Value) + "" + (char)41 + "";
            return "";
        }

        /// <summary>
        /// Converts paragraphs firstIndex through lastIndex inclusive into one string. The
        /// disposable s spans the whole loop and is asked for a link block at each index.
        /// referenceNumber and markOpen carry state from one paragraph to the next.
        /// </summary>
        public string _x_xxxxxx_____xx_xx_x_x_(int firstIndex, int lastIndex, Dictionary<string, string> replacements = null)
        {
            using (_x_xxx__xxx___x_x._x_xxx_xx___xxxxx_____x_ s = new _x_xxx__xxx___x_x._x_xxx_xx___xxxxx_____x_(null, this))
            {
                StringBuilder builder = new StringBuilder();
                int referenceNumber = 1;
                bool markOpen = false;
                for (int index = firstIndex; index <= lastIndex; index++)
                {
                    // Each paragraph's text is fetched, transformed using its index, then passed
                    // through _x___x_x_x__x_____x_xx. A null result skips the paragraph entirely,
                    // separators included.
                    string text = __x_x_xxx__x_x__xxx_x(__x___x_x___xx_x_x_x_xxx(index), index);

                    text = _x___x_x_x__x_____x_xx(text);

                    if (text != null)
                    {
                        var linkBlock = s.__x_____xxx__xx_xxx_(index);

                        if (linkBlock != null)
                            builder.Append(_x_____xx_x_x_xx_x__x_xx);

                        // Replacements and link detection run only when _______xxxxxx__xxxxxxxx_
                        // is false for this index. Replacements apply in dictionary order, so a
                        // later pair can rewrite an earlier pair's output.
                        if (!_______xxxxxx__xxxxxxxx_(index))
                        {
                            if (replacements != null)
                            {
                                foreach (var pair in replacements)
                                    text = text.Replace(pair.Key, pair.Value);
                            }

                            // Find inline links
                            bool linksChanged = false;
                            var firstMatches = __x_x_x_xx__x_xx__xxx._x______x_xxxx___xxxxx.Matches(text);
                            var secondMatches = __x_x_x_xx__x_xx__xxx.____xx__x_x_x_x___x.Matches(text);
                            var thirdMatches = __x_x_x_xx__x_xx__xxx._x_xxx_____x______xxx_x_.Matches(text);

                            // The patterns are matched against the whole text first, so the
                            // word-by-word pass runs only when at least one of them can match.
                            if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
                            {
                                var words = text.Split(new char[] { ' ' });

                                for (var w = 0; w < words.Length; w++)
                                {
                                    // word is a cleaned form used for matching and inserted into
                                    // the markup, while source keeps the raw word so that
                                    // surrounding characters survive Replace. Each check starts
                                    // from source, so when several patterns match, the last one
                                    // wins.
                                    var word = _x_xxxx_x_x__x__xx___.__x_xx__xxxx_x_xx_x_x_xx(words[w]);
                                    var source = words[w];
                                    if (__x_x_x_xx__x_xx__xxx._xx__xxx__xx__x__x__x_xx(__x_x_x_xx__x_xx__xxx._x______x_xxxx___xxxxx, word))
                                    {
                                        words[w] = source.Replace(word, "" + (char)60 + "" + word + "" + (char)33 + "" + word + "" + (char)62 + "");
                                        linksChanged = true;
                                    }
                                    if (__x_x_x_xx__x_xx__xxx._xx__xxx__xx__x__x__x_xx(__x_x_x_xx__x_xx__xxx.____xx__x_x_x_x___x, word))
                                    {
                                        words[w] = source.Replace(word, "" + (char)33 + "[" + word + "" + (char)93 + "(" + word + "" + (char)41 + "");
                                        linksChanged = true;
                                    }
                                    if (__x_x_x_xx__x_xx__xxx._xx__xxx__xx__x__x__x_xx(__x_x_x_xx__x_xx__xxx._x_xxx_____x______xxx_x_, word))
                                    {
                                        words[w] = source.Replace(word, "[" + word + "](" + word + ")");
                                        linksChanged = true;
                                    }
                                }

                                // Rejoining puts a separator after every word, the last included,
                                // so rebuilt text gains a trailing separator that unchanged text
                                // lacks.
                                if (linksChanged)
                                {
                                    text = "";
                                    foreach (var part in words)
                                    {
                                        text = text + part + "" + (char)32 + "";
                                    }
                                }
                            }
                        }


                        // Paragraphs in a link block contribute no plain content here; their text
                        // is written by _x__x_x__xx__x_x_xx__xx further down.
                        string content = "";
                        if (linkBlock == null)
                            content = text;


                        var style = _xx_x_xxx___xx____xxxxxx.Default;
                        var blockKind = _x_x___xx___xx_xxx_x__xx._x_xxxx_x__x_xx_xxxxx___;
                        var startsWithHash = text.StartsWith("" + (char)35 + "", StringComparison.OrdinalIgnoreCase);

                        // A line starting with the heading character gets an extra line break
                        // before it, unless the previous index satisfies _______xxxxxx__xxxxxxxx_.
                        if (startsWithHash && !_______xxxxxx__xxxxxxxx_(index - 1))
                            builder.Append(_x_____xx_x_x_xx_x__x_xx);

                        if (!_______xxxxxx__xxxxxxxx_(index))
                        {
                            _x_xxxx_x_x__x__xx___.___xxx__xxx__xx_x_x(text, out content);

                            // The prefix is whatever the split removed from the front, derived
                            // from the length difference. This assumes content is a suffix of
                            // text.
                            var prefix = text.Substring(0, text.Length - content.Length);

                            style = _x_xxxx_x_x__x__xx___.___xxx__x_xx__x_xxx___x(content, out content);

                            int indentLevel;
                            blockKind = _x_xxxx_x_x__x__xx___._x__x__x__x____x__x___(content, out indentLevel);
                            // The indent level is counted in characters cut from content. On
                            // output, each level is replaced by a four-character unit.
                            content = content.Substring(indentLevel);

                            if (!_xxxx__x___xx__x_xxx_(index))
                            {
                                if (_x_xxxx_x_x__x__xx___.__x_xxxxxx___xxx_x__x_x(content) || _x_xxxx_x_x__x__xx___.__x_x_xxx_xx_x__xx_x____(text))
                                    builder.Append(_x_____xx_x_x_xx_x__x_xx);
                            }

                            // A non-default style adds a marker. Inside a link block it opens a
                            // section that must be closed after the block, which markOpen records.
                            // Otherwise a self-contained marker line is written.
                            if (style != _xx_x_xxx___xx____xxxxxx.Default)
                            {
                                if (linkBlock != null)
                                {
                                    builder.Append(_x_____xx_x_x_xx_x__x_xx + "" + (char)123 + "" + (char)46 + "" + _x_xxxx_x_x__x__xx___._x___xx___x_xxx__x_x_x_x(style) + "" + (char)32 + "" + (char)125 + "" + _x_____xx_x_x_xx_x__x_xx + "" + _x_____xx_x_x_xx_x__x_xx + "");
                                    markOpen = true;
                                }
                                else
                                {
                                    builder.Append(_x_____xx_x_x_xx_x__x_xx + "" + (char)91 + "" + (char)93 + "" + (char)40 + "" + _x_xxxx_x_x__x__xx___._x_x_____x____xx_____(style) + "" + (char)41 + "" + _x_____xx_x_x_xx_x__x_xx + "" + _x_____xx_x_x_xx_x__x_xx + "");
                                }
                            }

                            // Adjust indentation for nested levels
                            builder.Append(prefix);
                            for (int i = 0; i < indentLevel; i++)
                                builder.Append("" + (char)32 + "" + (char)32 + "" + (char)32 + "" + (char)32 + "");

                            // Kinda weird things to do, but seems to work for all code blocks and here string
                            if (blockKind == _x_x___xx___xx_xxx_x__xx.______xx___xxx_xxx___x_)
                            {
                                // Both special block kinds drop the first two characters of
                                // content and substitute a fixed lead. Content shorter than two
                                // characters would make Substring throw here.
                                content = "" + (char)32 + "" + (char)32 + "" + (char)32 + "" + (char)32 + "" + content.Substring(2);
                            }
                            else if (blockKind == _x_x___xx___xx_xxx_x__xx._x_x_xx__xx_x__xxxxx__)
                            {
                                content = "" + (char)32 + "" + (char)32 + "" + (char)96 + "" + (char)96 + "" + (char)96 + "" + content.Substring(2);
                            }
                            content = __xxx_x_xxxx_xx__x__(content);
                        }

                        if (linkBlock == null)
                            builder.Append(content);

                        // The trailing line-end logic is skipped for indices matched by either
                        // index predicate, for heading lines, and when the
                        // _xxxxx____x_xxxxx_xx_xx_ test on text passes.
                        if (!_______xxxxxx__xxxxxxxx_(index) && !________x__xx___xxxxx___(index) && !startsWithHash && !_x_xxxx_x_x__x__xx___._xxxxx____x_xxxxx_xx_xx_(text))
                        {
                            // Newline add after bullet list etc
                            if (style != _xx_x_xxx___xx____xxxxxx.Default)
                                builder.Append(_x_____xx_x_x_xx_x__x_xx + "" + _x_____xx_x_x_xx_x__x_xx + "<!-- z" + " -->" + _x_____xx_x_x_xx_x__x_xx);
                            else
                            {
                                // A non-empty plain paragraph at an unflagged index gets either a
                                // line break or a fixed three-character break sequence. The choice
                                // uses the same text test as the separator check above.
                                if (text.Length > 0 && !_xx_xxxx___xxx____xx_x_x(index) && !_x_x___xx_______x_x__(index) && blockKind == _x_x___xx___xx_xxx_x__xx._x_xxxx_x__x_xx_xxxxx___)
                                {
                                    if (_x_xxxx_x_x__x__xx___.__x_x_xxx_xx_x__xx_x____(text))
                                        builder.Append(_x_____xx_x_x_xx_x__x_xx);
                                    else
                                        builder.Append("" + (char)60 + "" + (char)92 + "" + (char)62 + "");
                                }

                                // An empty text at an index flagged by _xx_xxxx___xxx____xx_x_x is
                                // written as a fixed placeholder sequence so that the empty
                                // paragraph survives.
                                if (text.Length == 0 && _xx_xxxx___xxx____xx_x_x(index))
                                    builder.Append("" + (char)38 + "" + (char)13 + "" + (char)10 + "" + (char)38 + "");
                            }

                            if (_x_x___xx_______x_x__(index))
                            {
                                // Appends a fixed template followed by referenceNumber. The number
                                // then increments, so reference-marked paragraphs in the range are
                                // numbered 1, 2, 3 in order.
                                builder.Append("" + (char)116 + "" + (char)97 + "" + (char)114 + "" + (char)103 + "" + (char)101 + "" + (char)116 + "" + (char)61 + "" + (char)34 + "" + (char)35 + "" + (char)102 + "" + (char)110 + "" + (char)114 + "" + (char)101 + "" + (char)102 + "" + (char)45 + "" + (char)37 + "" + (char)115 + "" + (char)74 + "" + (char)85 + "" + (char)109 + "" + (char)112 + "" + (char)89 + "" + (char)89 + "" + (char)43 + "" + (char)37 + "" + (char)115 + "" + (char)95 + "" + (char)37 + "" + (char)115 + "" + (char)95 + "" + (char)37 + "" + (char)115 + "" + (char)34 + "" + (char)62 + "" + (char)92 + "" + (char)91 + "" + (char)37 + "" + (char)115 + "" + (char)92 + "" + (char)93 + "" + (char)60 + "" + (char)47 + "" + (char)97 + "" + (char)62 + "" + (char)13 + "" + (char)10 + "" + string.Format("{0}", referenceNumber) + "");
                                referenceNumber++;
                            }

                        }

                        if (linkBlock != null)
                        {
                            // The block's paragraphs are written with the same replacements. A
                            // closing marker follows only if a section was opened, and markOpen is
                            // then reset so it never carries into the next paragraph.
                            _x__x_x__xx__x_x_xx__xx(builder, false, text, linkBlock, replacements);
                            if (markOpen)
                                builder.Append(_x_____xx_x_x_xx_x__x_xx + "" + (char)60 + "" + (char)47 + "" + (char)109 + "" + (char)97 + "" + (char)114 + "" + (char)107 + "" + (char)62 + "" + _x_____xx_x_x_xx_x__x_xx + "" + _x_____xx_x_x_xx_x__x_xx);
                            else
                                builder.Append(_x_____xx_x_x_xx_x__x_xx);
                            markOpen = false;

                            // Setting index to the block's end lets the loop's increment resume
                            // after the block, so its inner paragraphs are not converted twice.
                            index = linkBlock.__x__x__x___xxx_xx_x__x;
                        }

                        builder.Append(_x_____xx_x_x_xx_x__x_xx);

                        // A heading line also gets a line break after it, unless the next index
                        // satisfies _______xxxxxx__xxxxxxxx_.
                        if (startsWithHash && !_______xxxxxx__xxxxxxxx_(index + 1))
                            builder.Append(_x_____xx_x_x_xx_x__x_xx);
                    }
                }

                // An empty range, or one where every text is null, returns an empty string. The
                // using block disposes s even when a step throws.
                return builder.ToString();
            }
        }

		
    }
}
