/*
 * Handles text edits for a document view. One method works out what typed input should become,
 * using the current line's text up to the caret: it can rebuild a marked region through a
 * temporary organizer, swap escaped line-start markers, or renumber a numbered bullet. A replace
 * routine trims the common leading and trailing text so only the changed middle is deleted and
 * inserted. The rest saves a bitmap beside the current file and inserts a reference to it, or
 * converts incoming content and inserts it either as a parsed list or as plain text through the
 * same insertion calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ixlerio._xx_x___x_x_xxxxxx______;
using Ixlerio.__x__x_xx__xx___x_x__xx;
using Newtonsoft.Json;
using SkiaSharp;
using WelreLio.__xx____________x__x_x___;
using WelreLio.__xx__x_xxx________x_x_xx;
using WelreLio.__x_____x_x_xx_x_xx_x_x_x;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__x__xxxxx__x_x__;
using WelreLio.Sys;

namespace Ixlerio._xxxxxx_xxxxx_xx_xx
{
    public partial class _x_xx__xx__x__xx__xx__x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the text that should stand in for the typed input, or null when no rule applies;
        /// replacedBlock and handled become true only on the marked-region path when a conversion
        /// was produced.
        /// </summary>
        internal string _x____xxxxxx__x__x_xxxxx(string input, __x_______xx__x___xxx___ selection, out bool replacedBlock, out bool handled)
        {
            string converted;
            // The prefix is the selection-start line cut at the start column; for a line "\# abc"
            // with the caret at column 3 it is "\# ".
            string linePrefix = ____x_xxx_xxx__xx_____x_._x__xx_x_xx_x_____xxx_x(selection.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx).Substring(0, selection.__xxx__x__xx_x___x___x_._x_x_xxx__xx__xx___x____);
            replacedBlock = false;
            handled = false;
            string result = null;
            // This guard returns the prefix itself rather than null, so a caller gets a non-null
            // string even though nothing was converted; the same guard is repeated in the bitmap
            // and content methods.
            if (!____x_xxx_xxx__xx_____x_._x_x_xx_x_____xxx_____xx || ____x_xxx_xxx__xx_____x_.__x__xx_xxxx__xx_xx_xxx(selection.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx))
            {
                return linePrefix;
            }
            if (____x_xxx_xxx__xx_____x_._xx_xxx_x__xx_xxxxxxxxx(selection.__xxx__x__xx_x___x___x_, selection._x_xx__x__xxxxx_xx___x_x))
            {
                // headerOffset is the column where the returned line text begins, so both
                // selection columns are shifted by it to index into lineText.
                string lineText = ____x_xxx_xxx__xx_____x_._x_x_x_xxx_______x_xx_x(selection.__xxx__x__xx_x___x___x_, true, out int headerOffset, out string searchString);
                int startOffset = selection.__xxx__x__xx_x___x___x_._x_x_xxx__xx__xx___x____ - headerOffset;
                int endOffset = selection._x_xx__x__xxxxx_xx___x_x._x_x_xxx__xx__xx___x____ - headerOffset;
                // The end marker is inserted before the start marker because inserting at
                // endOffset first leaves startOffset pointing at the same character; in the
                // opposite order the end position would shift by the start marker's length. Every
                // occurrence of searchString is then removed from the marked text.
                string markedText = lineText.Insert(endOffset, Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx._xxxxx____xxx__xx__x_x_).Insert(startOffset, Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx._x_x_x_x_xx______xx_xxxx)
                    .Replace(searchString, "");
                converted = null;
                // The callback runs against the marked text only; converted is written from inside
                // it, so it stays null unless the lookup returns a non-null string.
                _____xx_xxxx__xxxx_xxx._x__xxx_x__xx_xxxxxx__x(markedText, true, delegate(IIxlerioOrganizer organizer)
                {
                    organizer._x____x__xx_x__x_x_x___ = __xx_x___x__xxx_xx_xxxxx._x____x__xx_x__x_x_x___;
                    // firstFlag and secondFlag are discarded, and secondFlag is reused as the out
                    // target of the following call.
                    string found = organizer._____x___xxxx__x__xx__xx(input, organizer._x_____xx____xxxx_xx_, out bool firstFlag, out bool secondFlag);
                    if (found != null)
                    {
                        organizer.______x__xx_xx_____xxx(found, new _xxxx__xxxx_x_xxx_xxx___(organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx, 0), organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, out secondFlag, false);
                        // The range reported by the organizer gives rangeStart, and the text from
                        // there to the organizer's selection start becomes the converted result.
                        organizer.__xx___x_xxx__x_____._x____x____x_xx_xx_x_x__(organizer.__xx___x_xxx__x_____._xxx_xx__x___xx_xxx_xx__, true, out _xxxx__xxxx_x_xxx_xxx___ rangeStart, out _xxxx__xxxx_x_xxx_xxx___ rangeEnd);
                        converted = organizer.__xx___x_xxx__x_____._xx___x_______x____x__(rangeStart, organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, false);
                    }
                });
                if (converted != null)
                {
                    converted = converted.Replace(____x___xxxx___xx___x_xx("F", ""), Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_);
                    // Remove keeps the first headerOffset characters of the prefix, which requires
                    // headerOffset to be no larger than the prefix length, since String.Remove
                    // throws otherwise. The Insert then appends converted at that same length.
                    result = linePrefix.Remove(headerOffset);
                    result = result.Insert(headerOffset, converted);
                    replacedBlock = true;
                    handled = true;
                }
                // Reached with null when the organizer produced nothing, so replacedBlock and
                // handled stay false.
                return result;
            }
            if (__xx_x___x__xxx_xx_xxxxx._x____x__xx_x__x_x_x___)
            {
                if (input == ____x___xxxx___xx___x_xx("þ", "Ú¡÷j\u0087é\u0088\u009BÃMR1\rA\u000FþÞå"))
                {
                    if (linePrefix != null)
                    {
                        // The escaped prefixes are dispatched by length first: one escaped
                        // character plus a space gives length 3, and each extra "\#" adds two, so
                        // "\#\# " is 5 and six of them with a space is 13.
                        switch (linePrefix.Length)
                        {
                        case 3:
                            // For length 3 the second character narrows the choice; only the exact
                            // strings listed below set a result, so a length-3 prefix whose second
                            // character is ',' leaves result null.
                            switch (linePrefix[1])
                            {
                            case '+':
                                if (linePrefix == "\\+ ")
                                {
                                    result = ____x___xxxx___xx___x_xx("\u0093\u009F", "");
                                }
                                break;
                            case ',':
                            case '-':
                            case '#':
                            case '*':
                            case '>':
                                switch (linePrefix)
                                {
                                case "\\> ":
                                    result = ____x___xxxx___xx___x_xx("¨½", "ÌùbmU\"");
                                    break;
                                case "\\* ":
                                    result = ____x___xxxx___xx___x_xx("èé", ")V·\u008Bà»î¬bg5");
                                    break;
                                case "\\- ":
                                    result = ____x___xxxx___xx___x_xx("ÅÏ", "Ï÷q¯nF");
                                    break;
                                case "\\# ":
                                    result = ____x___xxxx___xx___x_xx("âè", "");
                                    break;
                                }
                                break;
                            }
                            break;
                        case 5:
                            if (linePrefix == "\\#\\# ")
                            {
                                result = ____x___xxxx___xx___x_xx("*37", "");
                            }
                            break;
                        case 7:
                            if (linePrefix == "\\#\\#\\# ")
                            {
                                result = ____x___xxxx___xx___x_xx("", "¹Ñ\u0096\u008Bµø");
                            }
                            break;
                        case 9:
                            if (linePrefix == "\\#\\#\\#\\# ")
                            {
                                result = ____x___xxxx___xx___x_xx("\u0090\u0099âëï", "]\u0019²\u008Ak@");
                            }
                            break;
                        case 11:
                            if (linePrefix == "\\#\\#\\#\\#\\# ")
                            {
                                result = ____x___xxxx___xx___x_xx("pyBKLV", "dg\u001Fh");
                            }
                            break;
                        case 13:
                            if (linePrefix == "\\#\\#\\#\\#\\#\\# ")
                            {
                                result = ____x___xxxx___xx___x_xx("lu~GHQY", "ìyF¢");
                            }
                            break;
                        }
                    }
                    // This check runs after the switch, so a numbered-bullet match here overwrites
                    // any result chosen above.
                    if (linePrefix.EndsWith(____x___xxxx___xx___x_xx("Õ¾·", "5#ð@3,è")))
                    {
                        // The last three characters of the prefix are replaced with another string
                        // before the bullet parse, so the parse sees the rewritten prefix rather
                        // than the typed one.
                        linePrefix = linePrefix.Remove(linePrefix.Length - 3) + ____x___xxxx___xx___x_xx("rC", "\u0008·°ëy");
                        _x__xx__xxx___x_xx__xx_x bulletType = ____x_xxx_xxx__xx_____x_._xxxxxx_x_______xx______(__xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, __xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, out _x__xxxxxx___xxxx___xxxx bulletStyle, false);
                        // Both conditions must hold: the rewritten prefix must parse into a bullet
                        // part and a number, and the bullet type at the current selection must not
                        // be BulletOrdered.
                        if (Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._xxxx_x_xx__xx_xx__xx_(linePrefix, out int bulletIndex, out int bulletNumber, out int bulletLength, out string bulletPart)
                            && bulletType != _x__xx__xxx___x_xx__xx_x.BulletOrdered)
                        {
                            // The result is the parsed bullet part followed by the parsed number
                            // and a trailing string.
                            result = $"{bulletPart}{bulletNumber}{____x___xxxx___xx___x_xx("JK", "5:5¿í*")}";
                        }
                    }
                }
                else if (input == ____x___xxxx___xx___x_xx(",*", ""))
                {
                    // Only an exact match against one of these prefix strings selects a result; a
                    // partial match does nothing.
                    if (linePrefix == ____x___xxxx___xx___x_xx("", "7\u0080\tõ¬\"²ú¢\u0093Èv") || linePrefix == ____x___xxxx___xx___x_xx("\u0092\u008Eü¿·", "&¼ê\u0001[d°") || linePrefix == ____x___xxxx___xx___x_xx("m\u0008\0B5-", "ÚÄiD\u001A") || linePrefix == ____x___xxxx___xx___x_xx("", "\u0017.\u0097DòÁO") || linePrefix == ____x___xxxx___xx___x_xx("\u00A0_WO", "¯\u0082íÜ#Aë÷") || linePrefix == ____x___xxxx___xx___x_xx("o\n\u000686", "^e}\u000Eq\u0095i3í¶â"))
                    {
                        result = ____x___xxxx___xx___x_xx("-'", "");
                    }
                    else if (linePrefix == ____x___xxxx___xx___x_xx("", "") || linePrefix == ____x___xxxx___xx___x_xx("\u008D\u0083§º°", "") || linePrefix == ____x___xxxx___xx___x_xx("=xpJe\u001D", "\u0016ÐWÞ{3\u008CþÔ*"))
                    {
                        result = ____x___xxxx___xx___x_xx("\r\r", "B\u0084±\u00AD[<\u008DLåk\u0017uIv");
                    }
                }
                else if (input == ____x___xxxx___xx___x_xx("æì", "E@\u001A\u001BÉ¬ô\u00016À±\u0012|"))
                {
                    if (linePrefix == ____x___xxxx___xx___x_xx("\u0097ÿôÍ", "\u008DïøUÞZ\u0011") || linePrefix == ____x___xxxx___xx___x_xx("", "$~A¿åØB") || linePrefix == ____x___xxxx___xx___x_xx("\u0017l\u0014b", "") || linePrefix == ____x___xxxx___xx___x_xx("\u00A0)W?4", "\u0012âÉ>Ìtø\u0088¿·Hb\u009E") || linePrefix == ____x___xxxx___xx___x_xx("Á¯×^$", "·ø?ü\u0004°?8") || linePrefix == ____x___xxxx___xx___x_xx("¿ÇÜ¤-", "\u0091ÖN-\u008FR¢") || linePrefix == ____x___xxxx___xx___x_xx("÷\u009Fåí\u009Bã", ""))
                    {
                        result = ____x___xxxx___xx___x_xx("\t\u0006\u001F3", "®6ôJ\u0088µ\u0088¬");
                    }
                }
                else if (input == ____x___xxxx___xx___x_xx("\u009Aé", ""))
                {
                    string suffix = ____x___xxxx___xx___x_xx("\u0086Å´Ë", "");
                    // The length test comes before Substring so that a prefix shorter than the
                    // suffix cannot make Substring throw.
                    if (linePrefix.Length >= suffix.Length && linePrefix.Substring(linePrefix.Length - suffix.Length, suffix.Length) == suffix)
                    {
                        // The returned text is a fixed constant framed by two strings.
                        result = ____x___xxxx___xx___x_xx("MT", "Ë¸öí3ö~r\u009E6\u008A&\n\u001FÑ") + Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx._xx_xx_x_x___x___x_xx_x + ____x___xxxx___xx___x_xx("\u0010\u001F", "bºµa\u0013ËÔP");
                    }
                }
            }
            else if (input == ____x___xxxx___xx___x_xx("R", "Îé´¡Í6;`"))
            {
                // This branch runs only when the flag tested above is false, and it uses its own
                // set of prefix strings.
                if (linePrefix == ____x___xxxx___xx___x_xx("ýþ¾Ì®", "U%§µ\u0097u") || linePrefix == ____x___xxxx___xx___x_xx("¯Û^", "") || linePrefix == ____x___xxxx___xx___x_xx("Õ§$V", "RNP\u0005ýòË\u008A") || linePrefix == ____x___xxxx___xx___x_xx("\u000E\u000Bid", "`\u0087cØ\u00AD:+¿") || linePrefix == ____x___xxxx___xx___x_xx("\u009A\u0095", "zC¸K~G°\u0011n²\u0004q") || linePrefix == ____x___xxxx___xx___x_xx("¾þñ", "Û0\u001Cv×ý²7"))
                {
                    result = ____x___xxxx___xx___x_xx("øü", "");
                }
                else if (linePrefix == ____x___xxxx___xx___x_xx("\u000C\roC\u001F", "u^~Ó/\u0008yq\u009E") || linePrefix == ____x___xxxx___xx___x_xx("\u001F3\u000F", "¼/0(ø\u0083\u0089") || linePrefix == ____x___xxxx___xx___x_xx("ù»\u009F³", ""))
                {
                    result = ____x___xxxx___xx___x_xx("pB", "");
                }
            }
            // Null means no rule matched.
            return result;
        }

        /// <summary>
        /// Public entry point that always passes mergeUndo as false.
        /// </summary>
        public void _____x__xx_xx_xx_xxx(string newText, _xxxx__xxxx_x_xxx_xxx___ start, _xxxx__xxxx_x_xxx_xxx___ end, out bool changed, bool suppressRefresh = false)
        {
            _____x__xx_xx_xx_xxx(newText, start, end, out changed, suppressRefresh, false);
        }

        /// <summary>
        /// Replaces the text between start and end with newText. It edits only the span that
        /// differs and sets changed only from the insertion step.
        /// </summary>
        private void _____x__xx_xx_xx_xxx(string newText, _xxxx__xxxx_x_xxx_xxx___ start, _xxxx__xxxx_x_xxx_xxx___ end, out bool changed, bool suppressRefresh, bool mergeUndo)
        {
            changed = false;
            // When the existing text already equals newText, the method returns with changed false
            // and makes no undo call at all.
            string current = ____x_xxx_xxx__xx_____x_._xx___x_______x____x__(start, end, false);
            if (current == newText)
            {
                return;
            }
            // The suffix is measured on what remains after the common prefix, so the prefix and
            // suffix can never claim the same characters.
            int prefixLength = ________xx__xxxx__xxx_x_(current, newText);
            int suffixLength = _xxx_x_xx______xx_xx_x_(current.Substring(prefixLength), newText.Substring(prefixLength));
            // When neither a prefix nor a suffix matches, the whole range is replaced as given.
            if (prefixLength > 0 || suffixLength > 0)
            {
                int insertLength = Math.Max(0, newText.Length - (prefixLength + suffixLength));
                // Worked example: current "abcXdef" and newText "abcYYdef" give prefix 3 and
                // suffix 3 (measured on "Xdef" and "YYdef"). That makes insertLength 8-6=2 and
                // removeLength 7+2-8=1, so only "X" is removed and "YY" is inserted.
                int removeLength = Math.Max(0, current.Length + insertLength - newText.Length);
                newText = newText.Substring(prefixLength, insertLength);
                // start is shifted by the prefix length, and end is then derived from the shifted
                // start and removeLength, so end must be computed after start.
                start = ____x_xxx_xxx__xx_____x_._xx__xx_x___xxx___x__xxx(start, prefixLength, false);
                end = ____x_xxx_xxx__xx_____x_._xx__xx_x___xxx___x__xxx(start, removeLength, false);
            }
            // The opening call receives mergeUndo before any change is made; the closing call
            // after the insertion brackets the delete and the insert together.
            _x_xxxx____x__x_x___xx_(____x___xxxx___xx___x_xx("e]I$:;\u00028\u001C\u001F \u001CðëïöõÍÍãÙÑ¡¨", "ï\u0088}6©"), mergeUndo);
            bool contentChanged;
            // An empty range (pure insertion) skips the delete step.
            if (start != end)
            {
                ____x_xxx_xxx__xx_____x_._x_x__xx__xx_x_xxxx_xxx(start, end, _x_xxx_x_xxx_xx_xx_xxx, out contentChanged, suppressRefresh);
            }
            // An empty insertion (pure deletion) skips this step, so changed stays false even
            // though text was removed; contentChanged from the delete is overwritten or unused.
            if (newText.Length > 0)
            {
                ____x_xxx_xxx__xx_____x_._x_xx_x_x_x_xx_xxx__xxxx(start, newText, _x_xxx_x_xxx_xx_xx_xxx, out contentChanged, out changed, suppressRefresh);
            }
            __x_x___xx____xxxxx_x__x(____x___xxxx___xx___x_xx("", "wDMN\u0016ñù\u001D5"));
        }

        /// <summary>
        /// Counts the matching leading characters, up to the shorter length; for "abc" and "abd" it
        /// returns 2, and for "ab" and "abc" it returns 2.
        /// </summary>
        private static int ________xx__xxxx__xxx_x_(string first, string second)
        {
            int num = Math.Min(first.Length, second.Length);
            for (int i = 0; i < num; i++)
            {
                if (first[i] != second[i])
                {
                    return i;
                }
            }
            return num;
        }

        /// <summary>
        /// Counts the matching trailing characters by indexing from each end, up to the shorter
        /// length; for "xdef" and "yydef" it returns 3.
        /// </summary>
        private static int _xxx_x_xx______xx_xx_x_(string first, string second)
        {
            int num = Math.Min(first.Length, second.Length);
            for (int i = 0; i < num; i++)
            {
                if (first[first.Length - 1 - i] != second[second.Length - 1 - i])
                {
                    return i;
                }
            }
            return num;
        }

        /// <summary>
        /// Saves the bitmap as a new file next to the current file and inserts a reference built
        /// from the bare file name; it does nothing when the first flag is off or when the same
        /// guard used elsewhere applies.
        /// </summary>
        public void _x___xxx__xx_x____x_xx_x(SKBitmap bitmap)
        {
            if (!__xx_x___x__xxx_xx_xxxxx.__x__xxxx_xxxx__xxxxx__)
            {
                return;
            }
            _xxxx__xxxx_x_xxx_xxx___ file = __x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__;
            if (!____x_xxx_xxx__xx_____x_._x_x_xx_x_____xxx_____xx || ____x_xxx_xxx__xx_____x_.__x__xx_xxxx__xx_xx_xxx(file._x_____x_xxxxxxxxx____xx))
            {
                return;
            }
            // A fresh GUID in the name gives every saved bitmap its own file, so repeated calls
            // never overwrite earlier images.
            Guid guid = Guid.NewGuid();
            string extension = _x_x_x__xxxxxxx_xx_xxx__.__xxx_xx_x______xxxx__;
            string fileName = __xx_x___x__xxx_xx_xxxxx._x__xxx____x_xx____xx_x + ____x___xxxx___xx___x_xx("\u008B", "k%×<x~\u000Bö«") + guid.ToString() + ____x___xxxx___xx___x_xx(";", "") + extension;
            // The file goes into the directory that the call derives from the current file
            // position.
            string path = Path.Combine(____x_xxx_xxx__xx_____x_._x_x_x_xxx_xxx__xx_x__(file), fileName);
            try
            {
                // Any exception from saving is logged and stops the method before anything is
                // inserted.
                _____xx_xxxx__xxxx_xxx._x_x_x_________x______(bitmap, path, _x_x_x__xxxxxxx_xx_xxx__._x__x_xx___x______x_x_x_, _x_x_x__xxxxxxx_xx_xxx__._x____xx__x_xxxxxx_xx_xx);
            }
            catch (Exception ex)
            {
                __x______xx___x_xx__x__.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(____x___xxxx___xx___x_xx("", "\u0011bßóM") + ex));
                return;
            }
            // A save that returns without error but leaves no file is also logged, and nothing is
            // inserted.
            if (!File.Exists(path))
            {
                __x______xx___x_xx__x__.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(____x___xxxx___xx___x_xx(":âãýýû\u0086ÙÛ\u009B±¨¦²þ\u0087\u0085\u0087\u0097cy0skWE]]a8.%)\u0001K_Yäèëæ¼ÍÅÅ\u0098Ú¾¤§¯Â\u0088\u0084×", "Ì\u001CÐÂ(le") + path));
                return;
            }
            __x__xx____x_xxx_x_xxxx_(path);
            // Only the file name, not the full path, is placed in the inserted text, so the
            // reference is relative to the file's directory.
            string html = ____x___xxxx___xx___x_xx("b\u0011\u000Cp", "¥úÌÕ6ñr\\") + fileName + ____x___xxxx___xx___x_xx("d", "Fíw¡\u007F@O,ÓwÇ®~");
            // When the line predicate holds, a string is put in front of the reference.
            if (____x_xxx_xxx__xx_____x_._xx_x__xx___x_________xx(file._x_____x_xxxxxxxxx____xx))
            {
                html = ____x___xxxx___xx___x_xx("V", "?\u00125Õ9ö¶") + html;
            }
            // The insertion's two out results are discarded, and the final argument is passed as
            // false.
            __x_xxx_xx______x__x__(html, out _, out _, false);
        }

        /// <summary>
        /// Forwards the saved path unchanged.
        /// </summary>
        private void __x__xx____x_xxx_x_xxxx_(string path)
        {
            __xx_x___x__xxx_xx_xxxxx._xx__xxx_x_x_xx____x_(path);
        }

        /// <summary>
        /// Converts content in stages: regex rewrite, conversion with plainText, conditional
        /// replacements, formula expansion, then a mode-specific step. It finally inserts the
        /// result as a parsed list when one is produced, otherwise as plain text with addToHistory
        /// false.
        /// </summary>
        public void ___xxxx___x_xx_xx_xxxx_x(string content, bool plainText)
        {
            _xxxx__xxxx_x_xxx_xxx___ file = __x___x___x_xx___xx_xx__._xx__xxxxx_x_x_xxxx__x__;
            // renderAsMarkdown uses the same guard that causes early exits in the other methods,
            // so the mode chosen here matches them.
            bool renderAsMarkdown = !____x_xxx_xxx__xx_____x_._x_x_xx_x_____xxx_____xx || ____x_xxx_xxx__xx_____x_.__x__xx_xxxx__xx_xx_xxx(file._x_____x_xxxxxxxxx____xx);
            // Each regex match is replaced by its first capture group wrapped between two strings.
            content = ____xxxxx_x___xx_x_xx.Replace(content, (Match match) => ____x___xxxx___xx___x_xx("\u0099ÅÞÝá»½µàÆ", "ñw\u000B1F»Ya«Ã,M6ì\u000Eî·") + match.Groups[1].Value + ____x___xxxx___xx___x_xx("ÿÚ", ""));
            string text = Ixlerio._xx_x___x_x_xxxxxx______.___xx_xxxx_x__x_xxx___x._xx___x_xxxx_x__x_x__x__(content, false, false, plainText);
            if (content.Contains(____x___xxxx___xx___x_xx("\u0006NXZ1:mu", "") + Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx.__x_xx__xx__xxx___xxx_xx))
            {
                text = text.Replace(____x___xxxx___xx___x_xx("åå", "\u008FàO)"), ____x___xxxx___xx___x_xx("\"", ""));
                // Inside each regex match one string is swapped for the placeholder field. The
                // placeholder stands in for those occurrences through the two plain replacements
                // that follow, and the last step turns it into its final string, so these steps
                // must stay in this order.
                text = _xxxxx_xxx___x_x_xx_x_.Replace(text, (Match match) => match.Value.Replace(____x___xxxx___xx___x_xx("Z]", "/\u009DÉ¹6µzÙ"), _x__xxxxxxx__xx__xx_x_xx));
                text = text.Replace(____x___xxxx___xx___x_xx("¤¿", "ç\u0018gG÷Gí}æôD"), ____x___xxxx___xx___x_xx("x", "V\u0015ö\u0010h"));
                text = text.Replace(____x___xxxx___xx___x_xx("q¼©\u009A©¾", "\u0016Í5b]Û!W\u000EâQ.pD"), ____x___xxxx___xx___x_xx("©\u0094\u0091", "*\u0006o\u0004*\u000BQÊW"));
                text = text.Replace(_x__xxxxxxx__xx__xx_x_xx, ____x___xxxx___xx___x_xx("\u00A0»", "àf\u009CÆ\u00AD`\u008B"));
            }
            text = ___xx_x___x_x_x___x___.Replace(text, delegate(Match match)
            {
                // The first capture group must hold URL-encoded JSON for the formula type;
                // malformed JSON makes JsonConvert throw out of this method, and the match is
                // replaced by the formula's Expression between two strings.
                _xx_x_x__x_xxxx_____xx_x formula = JsonConvert.DeserializeObject<_xx_x_x__x_xxxx_____xx_x>(System.Net.WebUtility.UrlDecode(match.Groups[1].Value));
                return ____x___xxxx___xx___x_xx(",+", "") + formula.Expression + ____x___xxxx___xx___x_xx("ÔÓ", "\u0001\u0092;\"");
            });
            if (renderAsMarkdown)
            {
                text = ___x_xxx_xxx___x(text);
            }
            else if (_x_x_x__xxxxxxx_xx_xxx__.__x_____xx_x_x_____xxxx_)
            {
                // The file-aware transform runs only in the non-renderAsMarkdown mode and only
                // when its flag is set.
                text = ___xx_xx__x__x______xxx(text, file);
            }
            List<_x___x____x_x_x_xx___xx> list = null;
            string text2;
            if (renderAsMarkdown)
            {
                // In renderAsMarkdown mode the text is converted again and list stays null, so
                // this path always ends in a plain insertion.
                text2 = _____xx_xxxx__xxxx_xxx.___xx__x_x___xx_x_xx(text, true, false);
            }
            else
            {
                text2 = text;
                // In the other mode the text is parsed into a list; a null result falls back to
                // inserting the text unchanged.
                list = _____xx_xxxx__xxxx_xxx.___xxx_xxx____x___xxxxx(text2);
            }
            if (list != null)
            {
                __xxx____xx_xxx__x_xxxxx(list);
            }
            else
            {
                _x___xxx__xx_x____x_xx_x(text2, false);
            }
        }

        /// <summary>
        /// Inserts text either as a parsed list or as plain text. The list path is tried only when
        /// the flag is set, the text is not made up entirely of lines the line test accepts, and
        /// the current line passes its predicate.
        /// </summary>
        public void _x_____x_x____xxxxxx____(string text, bool addToHistory)
        {
            _____x_x_x__x_x_x__x__xx(text, out var isMultiline, out var hasOtherLines, out var lines, out var maxIndent);
            // True only when at least one line passed the line test and no line failed it; lines
            // and maxIndent are computed but not used here.
            bool onlyIndentedLines = isMultiline && !hasOtherLines;
            List<_x___x____x_x_x_xx___xx> list = null;
            if (__xx_x___x__xxx_xx_xxxxx._x____x__xx_x__x_x_x___ && !onlyIndentedLines && ____x_xxx_xxx__xx_____x_._xxx_x_x_x_x__xxxx_xx__(__xx_x___x__xxx_xx_xxxxx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_))
            {
                list = _____xx_xxxx__xxxx_xxx.___xxx_xxx____x___xxxxx(text);
            }
            // A null list, whether from a skipped or a failed parse, leads to a plain insertion
            // that honours addToHistory.
            if (list != null)
            {
                __xxx____xx_xxx__x_xxxxx(list);
            }
            else
            {
                _x___xxx__xx_x____x_xx_x(text, addToHistory);
            }
        }

        /// <summary>
        /// Classifies each line with one test. isMultiline records that some line passed,
        /// hasOtherLines that some line failed, and maxIndent is the largest value reported by a
        /// passing line.
        /// </summary>
        private void _____x_x_x__x_x_x__x__xx(string text, out bool isMultiline, out bool hasOtherLines, out string[] lines, out int maxIndent)
        {
            isMultiline = false;
            hasOtherLines = false;
            // Splitting on '\n' alone keeps any '\r' at the end of each line, and empty text still
            // yields one empty line, which is then tested like any other.
            lines = text.Split('\n');
            maxIndent = 0;
            foreach (string line in lines)
            {
                if (Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._xx____xxxxxxx__x_x___x_(line, out var foundIndent))
                {
                    isMultiline = true;
                    // maxIndent starts at 0, so it stays 0 when no line passes or when every
                    // passing line reports 0.
                    maxIndent = Math.Max(maxIndent, foundIndent);
                }
                else
                {
                    hasOtherLines = true;
                }
            }
        }
    }
}
