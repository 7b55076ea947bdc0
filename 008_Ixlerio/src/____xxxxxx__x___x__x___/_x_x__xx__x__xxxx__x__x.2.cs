/*
 * Computes an automatic replacement for typed input from the text before the selection on its
 * line. It also replaces a span by editing only its changed middle, saves a pasted bitmap to a
 * file and inserts a link to it, and pastes HTML or plain text. The replacement method marks a
 * copy of the current line, hands it to a separate organizer through a callback and reads the
 * converted text back from it. The span replacement brackets its delete and insert between two
 * calls on this class, the first of which receives the mergeUndo flag. Both paste paths insert
 * parsed blocks when the parser returns a list and fall back to inserting text otherwise.
 */
using CSharpMath.Atom;
using ReverseMarkdown;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using SkiaSharp;
using WelreLio;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using Newtonsoft.Json;
using Ixlerio;
using Ixlerio._x_x_____xx_x__x____xxxx;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using Ixlerio._x_x__xxxx____x_x____x;
using Ixlerio.____xxxxxx__x___x__x___;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x._x_x__xxxxx_xxx__x_;
using WelreLio._x__xx___xxx_x_xx_;

namespace Ixlerio.____xxxxxx__x___x__x___
{
    public partial class _x_x__xx__x__xxxx__x__x : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the replacement text for input at the selection, or null when no rule applies.
        /// Only the nested-organizer path sets handled and replaced to true; every other path
        /// leaves both false even when it returns a non-null replacement.
        /// </summary>
        internal string _____x_x_x_____xx_xxxx__(string input, _xx_x_x___x____xxx_x_x_ selection, out bool handled, out bool replaced)
        {
            string convertedText;
            // linePrefix is the selection start's line cut at that position's offset. For a line
            // "\# title" with the selection at offset 3, it is "\# ".
            string linePrefix = ___x____x_xx_x__x_x__x__.__xxxxx_x_xx___xxx_x__x(selection._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_).Substring(0, selection._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_);
            handled = false;
            replaced = false;
            string replacement = null;

            // When the first check fails or the second holds for the start line, the method
            // returns the prefix itself rather than null, with both out flags false.
            if (!___x____x_xx_x__x_x__x__._xx_x__xx__xx____xx_xxx_ || ___x____x_xx_x__x_x__x__.__x_xxxxx_x__xxxxxxx___x(selection._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_))
            {
                return linePrefix;
            }

            if (___x____x_xx_x__x_x__x__._____x_xxx___x_x_x__x_x(selection._x__x_x___xxx___x_x_x_x_, selection.__x__x_x__xxxx__xx__xx_))
            {
                int lineStart;
                string lineMarker;
                // lineText comes back with lineStart, its starting offset, and lineMarker, which
                // is stripped from the marked copy after both inserts.
                string lineText = ___x____x_xx_x__x_x__x__._x_xxxxx_x___xxx___(selection._x__x_x___xxx___x_x_x_x_, true, out lineStart, out lineMarker);
                // Both selection ends are made relative to lineText by subtracting lineStart. For
                // example, lineStart 10 with the selection at 14..18 gives offsets 4 and 8.
                int startOffset = selection._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_ - lineStart;
                int endOffset = selection.__x__x_x__xxxx__xx__xx_.___xx______xx__xx_xx_xx_ - lineStart;
                // The end marker goes in first so that startOffset, which lies at or before
                // endOffset, still points at the same character after the first insert.
                string markedText = lineText.Insert(endOffset, _x_____xx_x__x_x__x_.__x_x__x_x__x___x_x__xx_).Insert(startOffset, _x_____xx_x__x_x__x_._x_xxx___x__xxxxxx_xxx_x).Replace(lineMarker, "");

                convertedText = null;
                // convertedText is assigned only inside this callback. It stays null unless the
                // callback ran and got a non-null nested replacement before this call returned.
                IxlerioUtils.__xxx___x_____xx_x_x__x_(markedText, true, new Action<IIxlerioOrganizer>(organizer =>
                {
                    // The nested organizer copies this flag so that it picks from the same rule
                    // set as the current context.
                    organizer.__x_xxxxxxxx___xx_x_xxxx = _xx_x_xxxx__xx___x_x___x.__x_xxxxxxxx___xx_x_xxxx;
                    bool nestedHandled, nestedReplaced;
                    string nestedReplacement = organizer._xxxxxx____xxx__x_xx__xx(input, organizer._xxx_____x___xxxx_xxx, out nestedHandled, out nestedReplaced);
                    if (nestedReplacement != null)
                    {
                        // The nested replacement is written from offset 0 of the start line up to
                        // the nested selection start. The text from the found range start to that
                        // selection start is then read back as the converted result.
                        organizer.__xx_________x_xx_x___x(nestedReplacement, new _xxx_xx__x__xx__xxxx(organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_, 0), organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, out nestedReplaced, false);
                        _xxx_xx__x__xx__xxxx rangeStart, rangeEnd;
                        organizer._xx_xx_x_x___xx__x_._x____xxxx__xxxxxxxx__x(organizer._xx_xx_x_x___xx__x_.__xxxxxxx__x_xxx_____xx_, true, out rangeStart, out rangeEnd);
                        convertedText = organizer._xx_xx_x_x___xx__x_._xxx__x___xxx__xx_x_x_(rangeStart, organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, false);
                    }
                }));

                if (convertedText != null)
                {
                    convertedText = convertedText.Replace(__x_xx___xx___x__x___xxx("_", ""), _xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x);
                    // This keeps the first lineStart characters of linePrefix and appends
                    // convertedText, because inserting at lineStart into a string of exactly that
                    // length is an append. A lineStart above linePrefix's length makes Remove
                    // throw ArgumentOutOfRangeException.
                    replacement = linePrefix.Remove(lineStart);
                    replacement = replacement.Insert(lineStart, convertedText);
                    handled = true;
                    replaced = true;
                }
                return replacement;
            }

            // This rule set applies when the flag holds. Each branch compares input with a decoded
            // string and picks a replacement by looking at linePrefix, leaving null when nothing
            // matches.
            if (_xx_x_xxxx__xx___x_x___x.__x_xxxxxxxx___xx_x_xxxx)
            {
                if (input == __x_xx___xx___x__x___xxx("\u0007", "Êú`\u0001}\u009FvÏ"))
                {
                    // The cases are escaped markdown markers followed by a space: the bullets \*
                    // \- \+, the quote \> and headings of one to six \#. Any other prefix leaves
                    // replacement null here.
                    switch (linePrefix)
                    {
                        case "\\* ":
                            replacement = __x_xx___xx___x__x___xxx("\u0081\u0092", "\u000E½K\u0094\u0018-;újR[×lÊyý");
                            break;
                        case "\\- ":
                            replacement = __x_xx___xx___x__x___xxx("¸¼", "Ní¬¬Æ\u0082MAdq7Ì*Î");
                            break;
                        case "\\+ ":
                            replacement = __x_xx___xx___x__x___xxx("3?", "yÑ\"ª)·");
                            break;
                        case "\\> ":
                            replacement = __x_xx___xx___x__x___xxx("åÂ", "");
                            break;
                        case "\\# ":
                            replacement = __x_xx___xx___x__x___xxx("ÃÇ", "CôFb¼");
                            break;
                        case "\\#\\# ":
                            replacement = __x_xx___xx___x__x___xxx("¢«¯", "Oß\u0090Á³¹·»");
                            break;
                        case "\\#\\#\\# ":
                            replacement = __x_xx___xx___x__x___xxx("¬µ¾\u0084", "");
                            break;
                        case "\\#\\#\\#\\# ":
                            replacement = __x_xx___xx___x__x___xxx("", "");
                            break;
                        case "\\#\\#\\#\\#\\# ":
                            replacement = __x_xx___xx___x__x___xxx("Ø )2;?", "ã\u0098\u000Bt³8q®\u000FÜ«¬\u007FÄ");
                            break;
                        case "\\#\\#\\#\\#\\#\\# ":
                            replacement = __x_xx___xx___x__x___xxx("õþÇÈÑÚ!", "");
                            break;
                    }

                    // A prefix ending in the decoded suffix has its last three characters replaced
                    // and is parsed again. If it parses as a numbered item and the paragraph style
                    // is not BulletOrdered, the marker-and-number result overrides any switch case
                    // chosen above.
                    if (linePrefix.EndsWith(__x_xx___xx___x__x___xxx("4AV", "\u009Cì¤:?,\u001E¦Á§¼.")))
                    {
                        linePrefix = linePrefix.Remove(linePrefix.Length - 3) + __x_xx___xx___x__x___xxx("CT", "");
                        __x__x__xxxxxx_xx___xxxx listInfo;
                        _xxx_x__xxx_____x_xx__ paragraphStyle = ___x____x_xx_x__x_x__x__.__xxx_x__xx__xx_____x_x_(_xx_x_xxxx__xx___x_x___x._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, _xx_x_xxxx__xx___x_x___x._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_, out listInfo, false);
                        int prefixLength, number, indent;
                        string marker;
                        if (_xxxx_xxx___xxxx____x__x.__xxx_x__xxxx_xx_______(linePrefix, out prefixLength, out number, out indent, out marker) && paragraphStyle != _xxx_x__xxx_____x_xx__.BulletOrdered)
                        {
                            replacement = $"{marker}{number}" + __x_xx___xx___x__x___xxx("çð", "ä\tY\u0082mpB");
                        }
                    }
                }
                else if (input == __x_xx___xx___x__x___xxx("rh", "×¯ÆßÜíû"))
                {
                    // The prefix must equal one of the listed decoded values exactly. The first
                    // group and the second group give different replacements, and a prefix in
                    // neither group leaves null.
                    if (linePrefix == __x_xx___xx___x__x___xxx(";DU ØªÍÅ", "") || linePrefix == __x_xx___xx___x__x___xxx("ûõ\u0095à\u009E", "\u0086\u008DHKÐ©") || linePrefix == __x_xx___xx___x__x___xxx("Û_Q1DB", "1\u000C÷Æ&D\u0091k") || linePrefix == __x_xx___xx___x__x___xxx("(Q¢ÕËËÃ", "l~\u0092ö") || linePrefix == __x_xx___xx___x__x___xxx("QOG\u007F", "1\u0089\u0094½å_;Vó") || linePrefix == __x_xx___xx___x__x___xxx("ð\u008B\u0085¹±", "Îj\u008E\t«\u0098"))
                    {
                        replacement = __x_xx___xx___x__x___xxx("*.", "\u009E\u008E.«¯#µ");
                    }
                    else if (linePrefix == __x_xx___xx___x__x___xxx("¤*'RNd\u007Fw", "") || linePrefix == __x_xx___xx___x__x___xxx("vj@c\u001B", "N#Ïè¾Æà'") || linePrefix == __x_xx___xx___x__x___xxx("Ò¥ZpSK", "ÞÕ7\u0007Ìgå\u0008`ùH÷<»\u0008"))
                    {
                        replacement = __x_xx___xx___x__x___xxx("¯«", "¢\u00AD»x\u0097ccC>l");
                    }
                }
                else if (input == __x_xx___xx___x__x___xxx("h\u0016", "U\u000Chj2)\u009D-n\"O\u0011"))
                {
                    if (linePrefix == __x_xx___xx___x__x___xxx("ð\u009E\u0097ì", "\u001Díõ«]YÎ\u0006\u009BbL¸Wq") || linePrefix == __x_xx___xx___x__x___xxx("y\u0007OD", "\u0094ïöØ9Á¡.À¹") || linePrefix == __x_xx___xx___x__x___xxx("\u0001\u001Efl", "ÛVs\u0086*$\u0088rU\t") || linePrefix == __x_xx___xx___x__x___xxx("Ï·ý\u0085\u0082", "¤\"1\u009BQ¤") || linePrefix == __x_xx___xx___x__x___xxx("é\u0097ÿ\u0085Í", "") || linePrefix == __x_xx___xx___x__x___xxx("$R«Ñ¹", "ÙG-*ã\u0019á¯") || linePrefix == __x_xx___xx___x__x___xxx("»Ã©ÑX&", "\u009FI\u0096hM"))
                    {
                        replacement = __x_xx___xx___x__x___xxx("æÿôê", "ÁYWYË\u001Bm");
                    }
                }
                else if (input == __x_xx___xx___x__x___xxx("p\u0017", "C\u0010\u000EÊ<,}ÇÉo"))
                {
                    string suffix = __x_xx___xx___x__x___xxx("Ç\u0086õ\u0094", "ÙqC\r\r ");
                    // The length is tested first so that Substring never gets a negative start.
                    // The test is an exact ordinal match on the tail of the prefix.
                    if (linePrefix.Length >= suffix.Length && linePrefix.Substring(linePrefix.Length - suffix.Length, suffix.Length) == suffix)
                    {
                        replacement = __x_xx___xx___x__x___xxx("ÎÕ", "") + _x_____xx_x__x_x__x_.____xx__xxxxx_xx__x_x_x_ + __x_xx___xx___x__x___xxx("ùÀ", "aÂsF³üú\u0018\u0097¦\u000F\u000Co");
                    }
                }
            }
            else if (input == __x_xx___xx___x__x___xxx("É", ""))
            {
                if (linePrefix == __x_xx___xx___x__x___xxx("ûø\u0084Æ°", "¯\u0017°ZÕ") || linePrefix == __x_xx___xx___x__x___xxx("\u0080Â´", "~Z¤^dé°û4") || linePrefix == __x_xx___xx___x__x___xxx("}?K/", "\u0095¦ÒN¬£D\u00821ðf&") || linePrefix == __x_xx___xx___x__x___xxx("ÜÝ^Q", "Cl<\u000B\u009F°") || linePrefix == __x_xx___xx___x__x___xxx("¸·", "") || linePrefix == __x_xx___xx___x__x___xxx("ºúõ", "?ízò.j\u0080ìõ"))
                {
                    replacement = __x_xx___xx___x__x___xxx("FR", "½¯M°\u009DóJ\u008A},");
                }
                else if (linePrefix == __x_xx___xx___x__x___xxx("s@<\u0016(", "´}1õgÆk") || linePrefix == __x_xx___xx___x__x___xxx("hB\u001C", "") || linePrefix == __x_xx___xx___x__x___xxx("\u0096æ¼\u0096", "\u0092¿ügÝ¦æiIm\u00AD\u0094\u0004"))
                {
                    replacement = __x_xx___xx___x__x___xxx("'3", "\u0090«À\u000F¦âÕ");
                }
            }
            return replacement;
        }

        /// <summary>
        /// Public overload that always passes false for mergeUndo.
        /// </summary>
        public void _xx_____x__xx_xx____x_x_(string newText, _xxx_xx__x__xx__xxxx start, _xxx_xx__x__xx__xxxx end, out bool changed, bool keepSelection = false)
        {
            _xx_____x__xx_xx____x_x_(newText, start, end, out changed, keepSelection, false);
        }

        /// <summary>
        /// Replaces start..end with newText by touching only the part that differs. The shared
        /// prefix and suffix are trimmed, the range is narrowed to match, the old middle is deleted
        /// and the new middle inserted. Equal text returns at once with changed false, before
        /// either bracketing call runs.
        /// </summary>
        private void _xx_____x__xx_xx____x_x_(string newText, _xxx_xx__x__xx__xxxx start, _xxx_xx__x__xx__xxxx end, out bool changed, bool keepSelection, bool mergeUndo)
        {
            changed = false;
            string oldText = ___x____x_xx_x__x_x__x__._xxx__x___xxx__xx_x_x_(start, end, false);
            if (oldText == newText)
            {
                return;
            }

            // The suffix is measured only on the parts after the prefix, so the two never overlap.
            // For example, old "abcX" and new "abcYZ" give prefix 3, suffix 0, insertLength 2 and
            // removeLength 1, so only "X" becomes "YZ".
            int prefixLength = CommonPrefixLength(oldText, newText);
            int suffixLength = CommonSuffixLength(oldText.Substring(prefixLength), newText.Substring(prefixLength));
            if (prefixLength > 0 || suffixLength > 0)
            {
                int insertLength = Math.Max(0, newText.Length - (prefixLength + suffixLength));
                int removeLength = Math.Max(0, oldText.Length + insertLength - newText.Length);
                newText = newText.Substring(prefixLength, insertLength);
                // start moves forward by the prefix length, and end is then measured from the
                // moved start, so these two lines must stay in this order.
                start = ___x____x_xx_x__x_x__x__.___xxxx_xx_____x_x__x__x(start, prefixLength, false);
                end = ___x____x_xx_x__x_x__x__.___xxxx_xx_____x_x__x__x(start, removeLength, false);
            }

            ______xxx_xx_xxxxxx__x__(__x_xx___xx___x__x___xxx("", "b8\u0002\u00ADôéu"), mergeUndo);
            bool unused;
            // Deletion and insertion are each skipped when empty, so a pure insert or a pure
            // delete makes one edit call. changed is set only by the insert call, so a pure
            // deletion leaves it false.
            if (start != end)
            {
                ___x____x_xx_x__x_x__x__.__xxx__xxxx_x_x_x__xxxx(start, end, _x___x______x__xxx__xx_, out unused, keepSelection);
            }
            if (newText.Length > 0)
            {
                ___x____x_xx_x__x_x__x__._x___x_x_xx_x___xxx_xx(start, newText, _x___x______x__xxx__xx_, out unused, out changed, keepSelection);
            }
            _xx_x__xxx_xx_xx_x_x__x(__x_xx___xx___x__x___xxx("¤\u009A\u0088fxeLz^Yf^2%147\u000B\u000B!\u001Bïïê", ">2\u008Dïiâ"));
        }

        /// <summary>
        /// Counts the leading characters that are equal by ordinal comparison, up to the shorter
        /// length. "hello" and "help" give 3, and an empty string gives 0.
        /// </summary>
        private static int CommonPrefixLength(string first, string second)
        {
            int length = Math.Min(first.Length, second.Length);
            for (int i = 0; i < length; i++)
            {
                if (first[i] != second[i])
                {
                    return i;
                }
            }
            return length;
        }

        /// <summary>
        /// Compares characters from the ends backwards. "abc" and "xbc" give 2, and when one string
        /// is a tail of the other, the shorter length is returned.
        /// </summary>
        private static int CommonSuffixLength(string first, string second)
        {
            int length = Math.Min(first.Length, second.Length);
            for (int i = 0; i < length; i++)
            {
                if (first[first.Length - 1 - i] != second[second.Length - 1 - i])
                {
                    return i;
                }
            }
            return length;
        }

        /// <summary>
        /// Saves the bitmap under a new file name in the directory tied to the caret, registers the
        /// file and inserts a link to it. Nothing happens when the option flag is off or when the
        /// caret's line fails the same checks the replacement method uses.
        /// </summary>
        public void _x_xx_x_x_x_x_x__xx__xx(SKBitmap bitmap)
        {
            if (!_xx_x_xxxx__xx___x_x___x._x__x_xx__xx__x_x__x_xx_)
            {
                return;
            }

            _xxx_xx__x__xx__xxxx caret = ______x_x__x_x_x__xxx_xx._xxxx__xx____xx_x___xxx_;
            if (!___x____x_xx_x__x_x__x__._xx_x__xx__xx____xx_xxx_ || ___x____x_xx_x__x_x__x__.__x_xxxxx_x__xxxxxxx___x(caret._xxxx__x___xxx_x__x___x_))
            {
                return;
            }

            // A fresh GUID for every call keeps file names from colliding between pastes into the
            // same directory.
            Guid imageId = Guid.NewGuid();
            string extension = StaticEditorOptions.__x___x_x__xxxx__x_xxxx_;
            string fileName = string.Concat(new string[] { _xx_x_xxxx__xx___x_x___x._xxx__xxxxx____x__x_xxx, __x_xx___xx___x__x___xxx("#", "ÀOÌ/µûÜë"), $"{imageId}", __x_xx___xx___x__x___xxx("¯", "5!XÒ\u0007VÒBE)"), extension });
            string filePath = System.IO.Path.Combine(___x____x_xx_x__x_x__x__._x_x__xx___x_x__x______x(caret), fileName);

            try
            {
                // A save exception is logged with code 6838 and ends the paste. A save that
                // returns without the file existing is logged with code 6842. In both cases
                // nothing is registered and no link is inserted.
                IxlerioUtils._x_xxxx___xxx_x__x__x_xx(bitmap, filePath, StaticEditorOptions._x_____xxxxxx___x___xx_, StaticEditorOptions.__xxx_x_xxxxx___x___);
            }
            catch (Exception ex)
            {
                _x__xx___xxx_x_xx_.___xx_____xx__xx_x_xx_x_(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(__x_xx___xx___x__x___xxx("u[($*2}\u0010\u0004R\náñëµþÊÞÜÙÏæ©¡©\u008B\u0087\u0097×\u008Eg~`~\u000C\tuO] <'3\u000E\u0006UV", ""), $"{ex}"), Array.Empty<object>()), 6838);
                return;
            }

            if (!System.IO.File.Exists(filePath))
            {
                _x__xx___xxx_x_xx_.___xx_____xx__xx_x_xx_x_(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x_xx___xx___x__x___xxx("\u001667\t\t\u0017Zõç¯åüÒÎ\u0092Û©³£´¬Ã\u008E\u0084\u008Aiii5lBYE]\u001Fkm04\u0007\u001AP\u0019\u0011ñ¬öâÈÛÛ\u0096Ü°ë", "") + filePath, Array.Empty<object>()), 6842);
                return;
            }

            // Only a file confirmed on disk reaches this point, so the registered path always
            // refers to an existing file at the time of the check.
            AddImageFile(filePath);
            string imageLink = __x_xx___xx___x__x___xxx("Â±¬Ð", "Ô\"\u0003é²L") + fileName + __x_xx___xx___x__x___xxx("\u009A", "");
            // An extra decoded prefix goes before the link when the check on the caret's line
            // holds.
            if (___x____x_xx_x__x_x__x__._xx_xx_x_x____xx_______(caret._xxxx__x___xxx_x__x___x_))
            {
                imageLink = __x_xx___xx___x__x___xxx("ÿ", "\u0093ô\u0016W") + imageLink;
            }
            bool inserted, linkChanged;
            __xxx_x_xxx_x__xxx_x__xx(imageLink, out inserted, out linkChanged, false);
        }

        private void AddImageFile(string filePath)
        {
            _xx_x_xxxx__xx___x_x___x._____x__x__x____xx__x__(filePath);
        }

        /// <summary>
        /// Converts pasted HTML to markdown and reworks it. The result is inserted as parsed blocks
        /// or, in plainMode, as text produced from that markdown.
        /// </summary>
        public void __x_x__xxxx_____xx_xxx_x(string html, bool keepFormatting)
        {
            _xxx_xx__x__xx__xxxx caret = ______x_x__x_x_x__xxx_xx._xxxx__xx____xx_x___xxx_;
            bool plainMode = !___x____x_xx_x__x_x__x__._xx_x__xx__xx____xx_xxx_ || ___x____x_xx_x__x_x__x__.__x_xxxxx_x__xxxxxxx___x(caret._xxxx__x___xxx_x__x___x_);

            // Before conversion, each regex match is replaced by its first group wrapped in two
            // decoded strings.
            html = _x__xxxxx___xxx_x______x.Replace(html, new MatchEvaluator(match =>
            {
                string value = match.Groups[1].Value;
                return __x_xx___xx___x__x___xxx(">`}p>V^P\u0007c", "") + value + __x_xx___xx___x__x___xxx("\u0011\u0004", "");
            }));

            string markdown = ___x__x_x___xxxxxxx__xxx._xxxxx____x___x__x_____(html, false, false, keepFormatting);
            // The extra cleanup runs only when the HTML contains the decoded marker joined to the
            // field value.
            if (html.Contains(__x_xx___xx___x__x___xxx("=GGSJ3zl", "è2\u0092o¢\u009E") + _x_____xx_x__x_x__x_.__xx_x_x____xxx___x__))
            {
                markdown = markdown.Replace(__x_xx___xx___x__x___xxx("Ãß", ""), __x_xx___xx___x__x___xxx("ð", ""));
                // Inside each regex match, a decoded string is swapped for the placeholder field,
                // which shields those spots from the two replacements that follow. The placeholder
                // is turned into its final text last, so this order has to be kept.
                markdown = _xx_xx__x_xxx__x_x_xx___.Replace(markdown, new MatchEvaluator(match =>
                {
                    return match.Value.Replace(__x_xx___xx___x__x___xxx("\u000C\u0007", "ùÝbËv\u0013y7[5"), __xxx_xxxxx__x__x_x_xx);
                }));
                markdown = markdown.Replace(__x_xx___xx___x__x___xxx("#:", "yß\u0083LÅìÀ"), __x_xx___xx___x__x___xxx("¿", "c\u0099ãÔÑ5"));
                markdown = markdown.Replace(__x_xx___xx___x__x___xxx("Xg@mPU", ""), __x_xx___xx___x__x___xxx("Åèý", "«w·ôw\u007F7FDg"));
                markdown = markdown.Replace(__xxx_xxxxx__x__x_x_xx, __x_xx___xx___x__x___xxx("ùð", "8²\u0081\u0087Y[¿"));
            }

            markdown = __x__xxxxx_x_xxxx__xxx_.Replace(markdown, new MatchEvaluator(match =>
            {
                // The first group of each match is URL-decoded and read as JSON into the formula
                // object, and only its Expression is kept between decoded delimiters. Malformed
                // JSON makes JsonConvert throw, and the exception propagates out of the paste.
                _xx_xxxx_x_xx_xxx_xx____ formula = JsonConvert.DeserializeObject<_xx_xxxx_x_xx_xxx_xx____>(WebUtility.UrlDecode(match.Groups[1].Value));
                return __x_xx___xx___x__x___xxx("\u009Eå", "8 ónÕ\u007FóXÕ{ë\u0006¯") + formula.Expression + __x_xx___xx___x__x___xxx("¢©", "\u0091xH4Z\\\u008E");
            }));

            // plainMode uses the same caret-line test as the other methods. In that mode the
            // markdown is transformed and turned into text. Otherwise it is transformed with the
            // caret only when the static option is set, and then parsed into blocks.
            if (plainMode)
            {
                markdown = __x_x___xxx__x_xxx_xxx(markdown);
            }
            else if (StaticEditorOptions._xxx__x___xx_x_xxx___xxx)
            {
                markdown = _xxxxxx__xx_x__xxxx_x(markdown, caret);
            }

            List<____x_x___x__xxxx__x_xx> blocks = null;
            string text;
            if (plainMode)
            {
                text = IxlerioUtils._xx_xxx_xx_x_xxx_xxxxx_(markdown, true, false);
            }
            else
            {
                text = markdown;
                blocks = IxlerioUtils._x__x_x____xxx_xx_____x_(text);
            }

            // Blocks are inserted when the parser returned a list. A null result in rich mode
            // falls back to inserting the markdown as text, with keepFormatting passed as false.
            if (blocks != null)
            {
                _x__xxxx_x_xxxxxx_x_xxx(blocks);
                return;
            }
            _x_xx_x_x_x_x_x__xx__xx(text, false);
        }

        /// <summary>
        /// Pastes text as parsed blocks only when three things hold: the flag is set, the text is
        /// not multi-line without markup, and the selection start line passes the check. Otherwise
        /// the text is inserted directly with keepFormatting passed on.
        /// </summary>
        public void _xxxx_xx_xxx_x_x___xxx(string text, bool keepFormatting)
        {
            bool isMultiLine, hasMarkup, pasteAsPlain;
            List<____x_x___x__xxxx__x_xx> blocks;
            string[] lines;
            int lineCount;
            _xxx_xxx_xx_x_xx_x__xx__(text, out isMultiLine, out hasMarkup, out lines, out lineCount);
            // For example, three lines with no markup give pasteAsPlain true, so no parsing is
            // tried, while a single line with markup can still be parsed into blocks.
            pasteAsPlain = isMultiLine && !hasMarkup;
            blocks = null;
            if (_xx_x_xxxx__xx___x_x___x.__x_xxxxxxxx___xx_x_xxxx && !pasteAsPlain && ___x____x_xx_x__x_x__x__._x_xxxx__xxxxxxx__x___xx(_xx_x_xxxx__xx___x_x___x._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_))
            {
                blocks = IxlerioUtils._x__x_x____xxx_xx_____x_(text);
            }

            if (blocks != null)
            {
                _x__xxxx_x_xxxxxx_x_xxx(blocks);
                return;
            }
            _x_xx_x_x_x_x_x__xx__xx(text, keepFormatting);
        }
    }
}
