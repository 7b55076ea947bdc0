/*
 * Holds three members of a partial class: one narrows a range by stepping its two ends inward past
 * characters rejected by two character tests, one builds an attribute string from an optional
 * color, and one renders a span of indexed paragraphs into a single string. The renderer fetches
 * and transforms each paragraph's text, can apply caller replacements, and rewrites words matched
 * by three shared regular expressions. It then splits off a prefix, style and list marker, and
 * appends text, separators and closing sequences to one StringBuilder. Paragraphs with a table are
 * handed to a separate writer, and the loop then jumps past the index the table reports, while one
 * counter runs across the whole span.
 */
using System;
using Ixlerio._x_xx__xxxx_x__x__x___;
using Ixlerio._xx_x_xx_x_xx_xx_____x_x_xx_x;
using Ixlerio;
using System.Collections.Concurrent;
using System.Text;
using WelreLio._x_x__xx__x_x__xxx_xx_x;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Newtonsoft.Json;
using static IxlerioHtmler._x_x_xx_x___xxx__x___x__.__x_x__xxx_x___x___x___xx;
using static ___x_xx__xxxx_x_xxxxx__x__._x_x__xx__x_x__xxx_xx_x._xxxx_x_xx_______xx_x_x___;
using SkiaSharp;
using WelreLio._x_x__xx__x_x__xxx_xx_x._x_xx___xx_xx_xx_x_x__xx;
using System.Web;
using ScreenShotx;
using Ixlerio._xx_x_xxx__xx_xxxx_x_x__;
using Ixlerio._xx__xx___x___xx__x_xx_x;


namespace Ixlerio._x_xx__xxxx_x__x__x___ {
    public partial class ____xx___xx_xx__xxxx_x__  {

        /// <summary>
        /// Returns the original range unchanged when trimming is not possible: when both ends
        /// coincide, when either end equals the static sentinel position, or when stepping the ends
        /// inward would make them meet or cross. Otherwise the start moves forward and the end
        /// moves backward past characters rejected by the tests tied to trimWhitespace and
        /// trimPunctuation. Both ends are then normalized and a new selection is built from them.
        /// </summary>
        public _xx__xxx_xx_x___xx_xxx__ ____xxxx_x___xx_x___xx_x(_xx__xxx_xx_x___xx_xxx__ range, bool trimWhitespace, bool trimPunctuation) {
            if ((range._x______x___x_x__x_x___x == range.__x___x___x_x_xx_x_x____)) {
                return range;
            }
            // Records whether the start position equals the member compared against it here; this
            // choice decides which trimmed end becomes the new selection's first member.
            bool anchorAtStart = (range._x______x___x_x__x_x___x == range._x____x____xxxx_x____);
            // When these two members differ the result keeps both trimmed ends as a span; when
            // they are equal it collapses to a single position.
            bool keepExtent = (range._xx_xx__xxxxxxxxx_x_x__ != range.___x_x_x_x_x_x_x______xx);
            _x______x_xx____x_x_x_xx start = range._x______x___x_x__x_x___x;
            _x______x_xx____x_x_x_xx end = range.__x___x___x_x_xx_x_x____;
            if ((start == _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x) || (end == _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x)) {
                return range;
            }
            // The loop stops at the first character that passes both enabled tests. An offset at
            // or past the end of the current string never stops it, so the start is stepped on by
            // one through the helper and can move into the next string; for example a start at
            // offset 5 of a 5-character string is advanced rather than checked.
            while ((start < end)) {
                string startText = ___xx_x__xx_xx_xxxx_x_xx(start.__x_xxx__x____xxx_x_xxx);
                if (((start._x__x__xxx__x__xx__xx_x_ < startText.Length) 
                            && ((!trimWhitespace 
                            || !WelreLio._x_x__xx__x_x__xxx_xx_x._xxxx_xx____x___x___x_x_.____x__xx__x_______xx__x(startText[start._x__x__xxx__x__xx__xx_x_])) 
                            && (!trimPunctuation 
                            || !WelreLio._x_x__xx__x_x__xxx_xx_x._xxxx_xx____x___x___x_x_._x___x_xx__x___x__xx_x(startText[start._x__x__xxx__x__xx__xx_x_]))))) {
                    break;
                }
                start = __xxx__xxxxxxx_____x__x_(start, 1, true);
            }
            // If every character between the ends was trimmed, the original range is returned
            // instead of an empty one.
            if ((start >= end)) {
                return range;
            }
            // Mirrors the forward loop: the character just before the end offset is tested, and an
            // end at offset 0 is stepped back by one, which lets it cross into the previous
            // string.
            while ((end > start)) {
                string endText = ___xx_x__xx_xx_xxxx_x_xx(end.__x_xxx__x____xxx_x_xxx);
                if (((end._x__x__xxx__x__xx__xx_x_ > 0) 
                            && ((!trimWhitespace 
                            || !WelreLio._x_x__xx__x_x__xxx_xx_x._xxxx_xx____x___x___x_x_.____x__xx__x_______xx__x(endText[(end._x__x__xxx__x__xx__xx_x_ - 1)])) 
                            && (!trimPunctuation 
                            || !WelreLio._x_x__xx__x_x__xxx_xx_x._xxxx_xx____x___x___x_x_._x___x_xx__x___x__xx_x(endText[(end._x__x__xxx__x__xx__xx_x_ - 1)]))))) {
                    break;
                }
                end = __xxx__xxxxxxx_____x__x_(end, -1, true);
            }
            if ((end <= start)) {
                return range;
            }
            // Both ends pass through the same helper, with different enum values for start and end
            // and all four flags off, before the selection is built.
            start = _x__x_x_x___x_xx_x__x_xx(start, _xx_________xx_x_x_x_x.__x__xxxxx___x_xxx_, false, false, false, false);
            end = _x__x_x_x___x_xx_x__x_xx(end, _xx_________xx_x_x_x_x._xx_x_xx__x_xx__xxxxxxx_, false, false, false, false);
            ___xx_x_x_x__xx__xxx__xx selection = new ___xx_x_x_x__xx__xxx__xx();
            selection._xxx_xx_x_x_x___xx_xx_x_ = (anchorAtStart ? start : end);
            if (keepExtent) {
                selection._xxxx________x_x_xxx__xx = start;
                selection._x__x_xxx__x_xxx___x_xx_ = end;
            }
            else {
                // A collapsed result puts both extent members on the end opposite the first
                // member: the end when the start was chosen, otherwise the start.
                selection._xxxx________x_x_xxx__xx = (selection._x__x_xxx__x_xxx___x_xx_ = (anchorAtStart ? end : start));
            }
            return new _xx__xxx_xx_x___xx_xxx__(selection);
        }

        /// <summary>
        /// Returns the prefix followed by a fixed text, the color formatted by the helper and a
        /// closing text when a color is given; with no color the result is an empty string.
        /// </summary>
        private string __xxxx_xxxx_xxxx_x_xx__xAttribute(string prefix, SKColor? color) {
            if (color.HasValue) {
                return (prefix
                            + (___x__x_xx_x_xx__x_xx("ä", "\u0083zéÜé85\u008C\u008D|(¼:")
                            + (WelreLio._x_x__xx__x_x__xxx_xx_x._x_xx___xx_xx_xx_x_x__xx._______xx_x___x_x_x_x_x_(color.Value)
                            + ___x__x_xx_x_xx__x_xx("\u0090", ""))));
            }
            return "";
        }

        /// <summary>
        /// Renders paragraphs firstParagraph through lastParagraph inclusive into one string; if
        /// firstParagraph is greater than lastParagraph the loop does not run and an empty string
        /// is returned. Paragraphs whose transformed text is null contribute nothing. The table
        /// lookup object is created once for the whole span and disposed by the using block when
        /// the method returns.
        /// </summary>
        public string _x__xxxxx___xxxx___x_x(int firstParagraph, int lastParagraph, Dictionary<string, string> replacements = null) {
            using (_xx__xx___x___xx__x_xx_x._xx_x__xx_xx__x__xx__x__ tables = new _xx__xx___x___xx__x_xx_x._xx_x__xx_xx__x__xx__x__(null, this)) {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // Starts at 1 and rises only for paragraphs that pass the check near the end of
                // the loop body, so numbering stays continuous across the span however many
                // paragraphs are skipped.
                int counter = 1;
                for (int paragraph = firstParagraph; (paragraph <= lastParagraph); paragraph++) {
                    string text = _xx__x____xx___xx_xxx_x(___xx_x__xx_xx_xxxx_x_xx(paragraph), paragraph);
                    text = ___x__x__xx__x___x__x(text);
                    if ((text != null)) {
                        // A non-null result sends this paragraph's output through the table helper
                        // further down instead of the plain body path.
                        ____xxxxxxxx___x_x_xx table = tables._x___x__x______xxxxxx___(paragraph);
                        if ((table != (____xxxxxxxx___x_x_xx)null)) {
                            builder.Append(______xxxx_x_xx__x____x);
                        }
                        string body;
                        _x__xxx_xxx_x__x_xxxxx_x style;
                        __x_xx_xxx_xx___x_x_xx_ listKind;
                        bool isMarkerLine;
                        bool styleOpened;
                        // Replacement and word rewriting run only when this paragraph check is
                        // false; the same check later gates prefix, style and list handling.
                        if ((_xxx_x_____xx_x_x_x_x_x(paragraph) == false)) {
                            bool linked;
                            MatchCollection secondMatches;
                            MatchCollection thirdMatches;
                            if ((replacements != null)) {
                                // Replacements run in dictionary enumeration order over the whole
                                // text, so a later pair also sees text produced by an earlier one;
                                // a null dictionary skips this step.
                                foreach (KeyValuePair<string, string> pair in replacements) {
                                    text = text.Replace(pair.Key, pair.Value);
                                }
                            }
                            linked = false;
                            MatchCollection firstMatches = ___xx_xx___xx_xx__x_xxx.____xxx_xxx_x___x___xxx_.Matches(text);
                            secondMatches = ___xx_xx___xx_xx__x_xxx.__xx_xx__x__xxxxxx_xxx__.Matches(text);
                            thirdMatches = ___xx_xx___xx_xx__x_xxx._x______x__xxx____x_____.Matches(text);
                            // The three patterns are first tested on the whole text as a filter;
                            // the per-word tests below decide whether anything is rewritten, so
                            // text can match here and still be left unchanged.
                            if (((firstMatches.Count > 0) 
                                        || ((secondMatches.Count > 0) 
                                        || (thirdMatches.Count > 0)))) {
                                // Splitting on single spaces keeps empty entries for runs of
                                // spaces. Each word goes through a helper, and that result is what
                                // the patterns test and what is replaced inside the original word.
                                string[] words = text.Split(' ');
                                for (int i = 0; (i < words.Length); i++) {
                                    string word = __xxx___xxx_xx___xx_x__.___x_xx_x______xxx_x_x__(words[i]);
                                    string source = words[i];
                                    // Each rewrite wraps the cleaned word twice between fixed
                                    // texts. Because every test rebuilds from the untouched source
                                    // word, a word matching more than one pattern keeps only the
                                    // last matching rewrite.
                                    if (___xx_xx___xx_xx__x_xxx._xxxxxx_x_xxxx_xx_xx__(___xx_xx___xx_xx__x_xxx.____xxx_xxx_x___x___xxx_, word)) {
                                        words[i] = source.Replace(word, (___x__x_xx_x_xx__x_xx("°", "Þ\u0014Ä4#ÕØM9\u009F,¹£") 
                                                    + (word + (___x__x_xx_x_xx__x_xx("ö\u009A", "") + (word + ___x__x_xx_x_xx__x_xx("¬", "´Á-á°\u008F´_¶"))))));
                                        linked = true;
                                    }
                                    if (___xx_xx___xx_xx__x_xxx._xxxxxx_x_xxxx_xx_xx__(___xx_xx___xx_xx__x_xxx.__xx_xx__x__xxxxxx_xxx__, word)) {
                                        words[i] = source.Replace(word, (___x__x_xx_x_xx__x_xx("\u008D", "jM¶h#v²Iáü") 
                                                    + (word + (___x__x_xx_x_xx__x_xx("m\u001FS$%?.\u000ER", "") + (word + ___x__x_xx_x_xx__x_xx("²", "S\u0096¶ú"))))));
                                        linked = true;
                                    }
                                    if (___xx_xx___xx_xx__x_xxx._xxxxxx_x_xxxx_xx_xx__(___xx_xx___xx_xx__x_xxx._x______x__xxx____x_____, word)) {
                                        words[i] = source.Replace(word, (___x__x_xx_x_xx__x_xx("¼", "6\u008Ag¿öçÇÞ?ç9M") 
                                                    + (word + (___x__x_xx_x_xx__x_xx("\"®ùñ÷\u0098", "") + (word + ___x__x_xx_x_xx__x_xx("`", "wNºÈä"))))));
                                        linked = true;
                                    }
                                }
                                // The text is rebuilt only when some word was rewritten; each
                                // part, including the last, is followed by the same fixed text, so
                                // the rebuilt text ends with it.
                                if (linked) {
                                    text = "";
                                    foreach (string part in words) {
                                        text = (text + (part + ___x__x_xx_x_xx__x_xx("Ö", "")));
                                    }
                                }
                            }
                        }
                        body = "";
                        // Table paragraphs keep an empty body, so nothing is appended for them on
                        // the plain path.
                        if ((table == (____xxxxxxxx___x_x_xx)null)) {
                            body = text;
                        }
                        style = _x__xxx_xxx_x__x_xxxxx_x.Default;
                        listKind = __x_xx_xxx_xx___x_x_xx_.__x__x__xxx_x_xx___x__x_;
                        // Marker lines are detected by an ordinal, case-insensitive prefix test
                        // and get an extra separator before them unless the preceding paragraph
                        // passes the paragraph check.
                        isMarkerLine = text.StartsWith(___x__x_xx_x_xx__x_xx("w~E", ""), System.StringComparison.OrdinalIgnoreCase);
                        if ((isMarkerLine && (_xxx_x_____xx_x_x_x_x_x((paragraph - 1)) == false))) {
                            builder.Append(______xxxx_x_xx__x____x);
                        }
                        styleOpened = false;
                        if ((_xxx_x_____xx_x_x_x_x_x(paragraph) == false)) {
                            // The helper splits the text so that body is its trailing part; prefix
                            // is taken as the leading remainder, which requires body to be no
                            // longer than text.
                            __xxx___xxx_xx___xx_x__.___xx_xxxxxxx_x___x_x_x(text, out body);
                            string prefix = text.Substring(0, (text.Length - body.Length));
                            style = __xxx___xxx_xx___xx_x__._x_xxx__xx____x____x_(body, out body);
                            int markerLength;
                            // The list detector reports the kind and how many leading characters
                            // the marker occupies; those characters are cut from body and later
                            // written as one fixed text per character, so a 2-character marker
                            // yields two copies.
                            listKind = __xxx___xxx_xx___xx_x__.______x_xx_xxx_xx__x_x__(body, out markerLength);
                            body = body.Substring(markerLength);
                            // An extra separator goes before the paragraph when the second
                            // paragraph check is false and either the body or the full text passes
                            // its helper test.
                            if ((________xx_x__x_x_xxx_xx(paragraph) == false)) {
                                if ((__xxx___xxx_xx___xx_x__._xxx_xx_x_xxxx__xx___x(body) 
                                            || __xxx___xxx_xx___xx_x__.___x__x_xx_______xx_xxx(text))) {
                                    builder.Append(______xxxx_x_xx__x____x);
                                }
                            }
                            // A non-default style opens a styled block. Inside a table the opening
                            // uses one helper for the style and sets styleOpened so the table
                            // branch closes it; outside a table a different helper is used and the
                            // block is closed by the branch near the end.
                            if ((style != _x__xxx_xxx_x__x_xxxxx_x.Default)) {
                                if ((table != (____xxxxxxxx___x_x_xx)null)) {
                                    builder.Append((______xxxx_x_xx__x____x 
                                                + (___x__x_xx_x_xx__x_xx("", "Å.]\u009B")
                                                + (__xxx___xxx_xx___xx_x__.__xxx__xxx_x__x_x_xx_(style) 
                                                + (___x__x_xx_x_xx__x_xx("<y|xWB\u000B^V2`74\u000C\u001D\u0015\u0019\n¾«\u00AD", "\u0089\u0081O¬n¼") 
                                                + (______xxxx_x_xx__x____x + ______xxxx_x_xx__x____x))))));
                                    styleOpened = true;
                                }
                                else {
                                    builder.Append((______xxxx_x_xx__x____x 
                                                + (___x__x_xx_x_xx__x_xx("", "`<e½\u000C¼ý¡")
                                                + (__xxx___xxx_xx___xx_x__.__x_x___xxx_xx_xx__x_(style) 
                                                + (___x__x_xx_x_xx__x_xx("&HBAMm4:,0\u0006G\u0001\u0017\u000CïùýôÌ\u0093ÙÙÍ¬¨¶áÆÖ", "õ\u0090\u009CùBÎ") 
                                                + (______xxxx_x_xx__x____x + ______xxxx_x_xx__x____x))))));
                                }
                            }
                            builder.Append(prefix);
                            for (int i = 0; (i < markerLength); i++) {
                                builder.Append(___x__x_xx_x_xx__x_xx("y", "b¤Ö\u0092Òk>\u009EÊCkGº"));
                            }
                            // For these two list kinds the first two characters of the remaining
                            // body are replaced by a fixed text; a body shorter than two
                            // characters makes Substring throw.
                            if ((listKind == __x_xx_xxx_xx___x_x_xx_.__x__xx__xxx__xx_x__xx__)) {
                                body = (___x__x_xx_x_xx__x_xx("\r\u0007u\u0015ac", "ñr¢\u0019ðÍ.îZ") + body.Substring(2));
                            }
                            else {
                                if ((listKind == __x_xx_xxx_xx___x_x_xx_._xx_x____x_xxxx____xxx)) {
                                    body = (___x__x_xx_x_xx__x_xx("µ¿ýÕé\u009B", "\u00882òêæãÐY:\u009F3¢¨ÈB") + body.Substring(2));
                                }
                            }
                            body = _x_xx__x__x_x___xxxx____(body);
                        }
                        // Only the plain path appends the body; table paragraphs are written by
                        // the table helper instead.
                        if ((table == (____xxxxxxxx___x_x_xx)null)) {
                            builder.Append(body);
                        }
                        // Trailing output is written only for plain paragraphs that pass none of
                        // the excluding checks and are not marker lines.
                        if ((((_xxx_x_____xx_x_x_x_x_x(paragraph) == false) 
                                    && (_x____x_xx___x____xxxx(paragraph) == false)) 
                                    && ((isMarkerLine == false) 
                                    && (__xxx___xxx_xx___xx_x__.____x__x_____x_xx_x___xx(text) == false)))) {
                            if ((style != _x__xxx_xxx_x__x_xxxxx_x.Default)) {
                                builder.Append((______xxxx_x_xx__x____x 
                                            + (______xxxx_x_xx__x____x 
                                            + (___x__x_xx_x_xx__x_xx("\u0094\u0080ÅÍ¥¥ì", "og2\u009FJ'\u0011j£ÍòÀOF3\u001C(à»O") + ______xxxx_x_xx__x____x))));
                            }
                            else {
                                // With the default style, a non-empty paragraph of the default
                                // list kind that passes neither paragraph check gets either a
                                // fixed ending or a plain separator, chosen by the same text
                                // helper used earlier for the leading separator.
                                if ((((text.Length > 0) 
                                            && ((_xxx___x____xx_x_____xx(paragraph) == false) 
                                            && (_xxx_xxx_x_x__x__xxxx___(paragraph) == false))) 
                                            && (listKind == __x_xx_xxx_xx___x_x_xx_.__x__x__xxx_x_xx___x__x_))) {
                                    if ((__xxx___xxx_xx___xx_x__.___x__x_xx_______xx_xxx(text) == false)) {
                                        builder.Append(___x__x_xx_x_xx__x_xx("¥ÂÕ\u0090", "ûoþ/\u0005póøsº|J\u0083"));
                                    }
                                    else {
                                        builder.Append(______xxxx_x_xx__x____x);
                                    }
                                }
                                // An empty paragraph gets its own fixed ending only when the first
                                // of those two checks holds.
                                if (((text.Length == 0) && _xxx___x____xx_x_____xx(paragraph))) {
                                    builder.Append(___x__x_xx_x_xx__x_xx("³ôï\u009A", "DA\u008Fz"));
                                }
                            }
                            // Paragraphs passing this check get the current counter wrapped in
                            // fixed texts, then the counter advances, so the first such paragraph
                            // receives 1 and the next 2.
                            if (_xxx_xxx_x_x__x__xxxx___(paragraph)) {
                                builder.Append((string.Concat(___x__x_xx_x_xx__x_xx("K\u001F¥âò÷Ä\u0095\u008DÞØ¥¯»·\u0087Ê", "\u0098ù£A'#÷º\u0099ÝßÇ"), string.Format("{0}", counter), ___x__x_xx_x_xx__x_xx("", "\u0090úõ-{"))));
                                counter++;
                            }
                        }
                        if ((table != (____xxxxxxxx___x_x_xx)null)) {
                            // The table helper receives the builder, the transformed text, the
                            // table and the caller's replacements and writes the table output
                            // itself.
                            __x__x_xxxxxx__x_____x_x(builder, false, null, text, table, replacements, null, null, default(int?));
                            if (styleOpened) {
                                builder.Append((______xxxx_x_xx__x____x 
                                            + (___x__x_xx_x_xx__x_xx("!\u000BO[O~", "") + (______xxxx_x_xx__x____x + ______xxxx_x_xx__x____x))));
                            }
                            else {
                                builder.Append(______xxxx_x_xx__x____x);
                            }
                            // The loop index moves to the index the table reports, and the for
                            // loop's increment continues with the paragraph after it, so
                            // paragraphs covered by the table are not rendered again. The marker
                            // check below therefore looks at the paragraph after that index.
                            paragraph = table._______x____x_x__x___xx_;
                        }
                        builder.Append(______xxxx_x_xx__x____x);
                        // A marker line also gets an extra separator after it unless the following
                        // paragraph passes the paragraph check.
                        if ((isMarkerLine && (_xxx_x_____xx_x_x_x_x_x((paragraph + 1)) == false))) {
                            builder.Append(______xxxx_x_xx__x____x);
                        }
                    }
                }
                return builder.ToString();
            }
        }

  }
}
