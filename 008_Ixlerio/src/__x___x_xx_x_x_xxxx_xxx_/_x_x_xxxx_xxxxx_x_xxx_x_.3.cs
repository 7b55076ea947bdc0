/*
 * Handles text entry for the sheet in several ways. It works out what a typed key should turn the
 * text before the caret into, and it replaces a range of text while editing only the part that
 * differs. It saves a pasted bitmap to a file and inserts markup that names it, and it turns
 * pasted or inserted text into either a list of items or plain content. The methods read flags and
 * the current range from ______xxxxx___xxxx____ and query or edit text through
 * _xx__x_xxxx_x_xx__x___x. Three methods share one guard: when
 * _xx__x_xxxx_x_xx__x___x._xxxx_x_x_xx_xx__xx__xx_ is false, or _____x_x_x__xxx___xxxxx is true
 * for the position's __xxx__xxxx_xx_xxxxx_x, they fall back to simpler behaviour.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixlerio.____x_x_xxxxxx___x_x;
using Ixlerio.___xx__x______xx__xxxxxx;
using Newtonsoft.Json;
using SkiaSharp;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using TextPosition = Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx;
using Debug = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx;
using xNote = Ixlerio.____x_x_xxxxxx___x_x.___xx__xxxxx_xx_xx___xx_;
using Path = System.IO.Path;
using x = Ixlerio.____x_x_xxxxxx___x_x._xxxxxxx_______x_xx_;

namespace Ixlerio.__x___x_xx_x_x_xxxx_xxx_
{
    public partial class _x_x_xxxx_xxxxx_x_xxx_x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Works out the replacement for the text before the caret when typedKey is typed, and
        /// returns null when no rule applies. When the range passes ___xx_____xx_x_xxx__x_, the
        /// line is run through a separate organizer and the result is spliced in with both flags
        /// set. Otherwise fixed rules compare typedKey and textBeforeCaret against known strings
        /// and set only result, leaving isHandled and isReplaced false.
        /// </summary>
        internal string _x_xx___xxxx____xxx__xx_(string typedKey, Ixlerio.____x_x_xxxxxx___x_x.ContainerBox range, out bool isHandled, out bool isReplaced)
        {
            string convertedText = null;
            // The start position's text is cut at its character offset, so the rules below see
            // only what lies before the caret. Substring throws if that offset is past the text's
            // length.
            string textBeforeCaret = _xx__x_xxxx_x_xx__x___x._x_x_xxxxx___x_____x__x(range.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x).Substring(0, range.__xxx_x_xxxxx_x__x___xx_.__xx___xxxxxx___xx__xxx);
            isHandled = false;
            isReplaced = false;
            string result = null;
            // Guard: returns the prefix itself instead of null, with both flags still false.
            if (!_xx__x_xxxx_x_xx__x___x._xxxx_x_x_xx_xx__xx__xx_ ||
                _xx__x_xxxx_x_xx__x___x._____x_x_x__xxx___xxxxx(range.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x))
                return textBeforeCaret;

            // Path for ranges that ___xx_____xx_x_xxx__x_ accepts: the whole line is rebuilt with
            // the selection marked and handed to a separate organizer.
            if (_xx__x_xxxx_x_xx__x___x.___xx_____xx_x_xxx__x_(range.__xxx_x_xxxxx_x__x___xx_, range.___x____x_xx__xxx__xx__))
            {
                string lineText =
                    _xx__x_xxxx_x_xx__x___x.___xx__x_x_x____x__xx_xx(range.__xxx_x_xxxxx_x__x___xx_, true, out int lineStart,
                        out string marker);
                // Offsets are made relative to the line: with lineStart 10, a start offset of 14
                // and an end offset of 17 give 4 and 7.
                int startOffset = range.__xxx_x_xxxxx_x__x___xx_.__xx___xxxxxx___xx__xxx - lineStart;
                int endOffset = range.___x____x_xx__xxx__xx__.__xx___xxxxxx___xx__xxx -
                          lineStart;
                // The end marker goes in first so the start offset stays valid; inserting at 4
                // first would push the end point past 7 by the marker's length. Occurrences of
                // marker are then removed.
                string markedText = lineText.Insert(endOffset,
                    Ixlerio.____x_x_xxxxxx___x_x._xxxxxxx_______x_xx_.__x__xx_x_x_x__x__x_x___).Insert(startOffset,
                    x.___xx_xxx___xx____xx__x).Replace(marker, "");


                convertedText = null;
                // The delegate runs against a separate organizer built from markedText and writes
                // convertedText from inside, which is why it is reset to null just before.
                ___xx_xx__xxx____xx_x_x._xxxxxx____x__xxxxxx___(markedText, true,
                    delegate(IIxlerioOrganizer organizer)
                    {
                        // Copies the flag from ______xxxxx___xxxx____ so the inner organizer
                        // follows the same setting as this one.
                        organizer._x_xx___xx_x_x__xxxxx__x = ______xxxxx___xxxx____._x_xx___xx_x_x__xxxxx__x;
                        // Only the returned string is used; innerHandled is discarded and
                        // innerReplaced is overwritten below.
                        string processedText = organizer.__xxx____xx___xx_____xx_(typedKey,
                            organizer._x__xx__x_xxx_x__x____xx, out bool innerHandled,
                            out bool innerReplaced);
                        if (processedText != null)
                        {
                            // Writes processedText over the line from offset 0 up to the inner
                            // range start, replacing everything before the caret.
                            organizer._____xx_xx_xxxx__xxxx(processedText,
                                new TextPosition(organizer._x__xx__x_xxx_x__x____xx
                                    .__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x, 0), organizer
                                    ._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_,
                                out innerReplaced, false);
                            // Only rangeStart is used, as the start of the text read back next;
                            // rangeEnd is ignored.
                            organizer.____x_xx___x____xxx_x_xx.__x___xxx_xx__xxx_x_x__x(
                                organizer.____x_xx___x____xxx_x_xx._xx___x____x__x_xx______,
                                true, out TextPosition rangeStart,
                                out TextPosition rangeEnd);
                            // Reads back the text from rangeStart to the inner range start; this
                            // is what gets spliced into the outer line.
                            convertedText =
                                organizer.____x_xx___x____xxx_x_xx._x_x__x__xxx_xx_x___xx__(
                                    rangeStart, organizer
                                        ._x__xx__x_xxx_x__x____xx
                                        .__xxx_x_xxxxx_x__x___xx_, false);
                        }
                    });
                // Null here means the inner organizer produced nothing, so result stays null and
                // both flags stay false.
                if (convertedText != null)
                {
                    convertedText = convertedText.Replace(__x___xxx_xx___x_x_x_x_("÷", "\u0018óF«\tyÈî\u0086n?Ñ"),
                        Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__);
                    // Keeps textBeforeCaret up to lineStart and appends the converted line: 'abcd'
                    // with lineStart 2 keeps 'ab'. Remove throws if lineStart is beyond the
                    // prefix's length.
                    result = textBeforeCaret.Remove(lineStart);
                    result = result.Insert(lineStart, convertedText);
                    isHandled = true;
                    isReplaced = true;
                }

                return result;
            }

            // Rules used while the flag on ______xxxxx___xxxx____ is on, with one branch per
            // typedKey value; when it is off, only the final else-if branch applies.
            if (______xxxxx___xxxx____._x_xx___xx_x_x__xxxxx__x)
            {
                if (typedKey == __x___xxx_xx___x_x_x_x_("ï", "T¿ÝÝHÁ\u0093F]à"))
                {
                    if (textBeforeCaret != null)
                    {
                        // Exact matches only. Each case is a backslash before '*', '-', '+' or
                        // '>', or a run of one to six backslash-escaped '#', followed by one
                        // space. Any other prefix matches no case.
                        switch (textBeforeCaret)
                        {
                            case "\\* ":
                                result = __x___xxx_xx___x_x_x_x_("\u0008\t", "");
                                break;
                            case "\\- ":
                                result = __x___xxx_xx___x_x_x_x_("pD", "'\u0016ð/ïY\tD\n4");
                                break;
                            case "\\+ ":
                                result = __x___xxx_xx___x_x_x_x_("Ò!", "@ÇF«Q´°ä9");
                                break;
                            case "\\> ":
                                result = __x___xxx_xx___x_x_x_x_("^G", "");
                                break;
                            case "\\# ":
                                result = __x___xxx_xx___x_x_x_x_("\u0006\u000C", "\u0007.ýñË4\u0087D");
                                break;
                            case "\\#\\# ":
                                result = __x___xxx_xx___x_x_x_x_("bko", "ÊÏ£\u0003\u0091Oa");
                                break;
                            case "\\#\\#\\# ":
                                result = __x___xxx_xx___x_x_x_x_("úÃÄÎ", "23Ò¡|Â`\u0010ËeV\u009A\u0081");
                                break;
                            case "\\#\\#\\#\\# ":
                                result = __x___xxx_xx___x_x_x_x_("íöÿÀÊ", "Úr·É;(\u009Er");
                                break;
                            case "\\#\\#\\#\\#\\# ":
                                result = __x___xxx_xx___x_x_x_x_("ÍÖß'(2", "Öþä4±ÕD\u001Aq'");
                                break;
                            case "\\#\\#\\#\\#\\#\\# ":
                                result = __x___xxx_xx___x_x_x_x_("\u001F`ir{|F", "÷çiòù\"\u009A");
                                break;
                        }
                    }

                    // Checked after the switch, so a match here can overwrite the switch's result.
                    if (textBeforeCaret.EndsWith(__x___xxx_xx___x_x_x_x_("T!6", "l6¢Â\u0002\t\u008E")))
                    {
                        textBeforeCaret = textBeforeCaret.Remove(textBeforeCaret.Length - 3) +
                                          __x___xxx_xx___x_x_x_x_("\u0083\u0094", "\u0098xÕÆM³æXþ");
                        // The list type at the current range of ______xxxxx___xxxx____ decides
                        // whether a numbered result is produced.
                        __xx__x_x_xxxx__x__x_xx_ listType = _xx__x_xxxx_x_xx__x___x.___x____xxx_xx_xx__xxx_x(
                            ______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_,
                            ______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__,
                            out _xxxx_x____xxx___xx _, false);
                        // If the edited copy parses into a prefix and a number and the current
                        // list is not BulletOrdered, result becomes prefix, number and a fixed
                        // tail. For example, prefix '  ' and number 3 give a result starting '
                        // 3'. The edited copy, not the original text, is what gets parsed.
                        if (Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._____xxxx__xx_x_xxx_x_x_(
                                textBeforeCaret, out int _, out int number, out int _, out string prefix) &&
                            listType != __xx__x_x_xxxx__x__x_xx_.BulletOrdered)
                            result = string.Concat($"{prefix}{number}",
                                __x___xxx_xx___x_x_x_x_("tA", "r\u009FlÛ"));
                    }
                }
                else if (typedKey == __x___xxx_xx___x_x_x_x_("ýõ", "ãuúMËÕþºä"))
                {
                    // Two groups of exact matches give two different results; the first group is
                    // tested first.
                    if (textBeforeCaret == __x___xxx_xx___x_x_x_x_("", "Íá¤o(") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_("", "J7År¦Î7") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_(" [U5@~", "") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_("\u0087ÈÉ¬¬¢[", "\u000C!Ãê{ZfÒ±\u0005U") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_("ÚÖÈÆ", "") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_("%PHF|", ""))
                        result = __x___xxx_xx___x_x_x_x_("cu", "");
                    else if (textBeforeCaret == __x___xxx_xx___x_x_x_x_("H1\u0002ukOb\u0018", "Á\u0085J\u0082£\u000CûÎ") ||
                             textBeforeCaret == __x___xxx_xx___x_x_x_x_("´´\u008E¡X", "") ||
                             textBeforeCaret == __x___xxx_xx___x_x_x_x_("", "ts (s^"))
                        result = __x___xxx_xx___x_x_x_x_("4\u0006", "ý%Ý\u001Ei5Æ]\u0084");
                }
                else if (typedKey == __x___xxx_xx___x_x_x_x_("u\u001D", "qð\u009332î\u001DàJ\u0001Y©%*"))
                {
                    // Any of these exact prefixes gives one fixed result; other text leaves result
                    // null.
                    if (textBeforeCaret == __x___xxx_xx___x_x_x_x_("god}", "àÔI<Þ\tà\u0082\u000C") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_("\u009Fåíê", "?n\u0085\u007F{Í!\u001BN") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_(",%S;", "¼sùÖ|ÝßÛà") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_("ô\u0082ê\u0090é", "R02ó\u0012õf \u0083¥ñö") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_("", "xý\u0091\u009Bç}\u001B") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_("god\u000Cz", "7ÃèW\u0085") ||
                        textBeforeCaret == __x___xxx_xx___x_x_x_x_("", "ðl\u0093B?èÈbÃ"))
                        result = __x___xxx_xx___x_x_x_x_("øñÎà", "\u008E$_ÃÐ");
                }
                else if (typedKey == __x___xxx_xx___x_x_x_x_("ú\u0089", "8òÁ¹Ï$IC\u001C¨]"))
                {
                    // Suffix test done by hand: the length check stops Substring from throwing
                    // when the text is shorter than suffix.
                    string suffix = __x___xxx_xx___x_x_x_x_("Z)H?", "W¿\u0014Ú?\u0014M»\u0099l_i\u001BàÇ");
                    if (textBeforeCaret.Length >= suffix.Length &&
                        textBeforeCaret.Substring(textBeforeCaret.Length - suffix.Length,
                            suffix.Length) == suffix)
                        result = __x___xxx_xx___x_x_x_x_("îõ", "gw+À8\".\u0086") +
                                 Ixlerio.____x_x_xxxxxx___x_x._xxxxxxx_______x_xx_.__xx_xx___x___x_xxx___x +
                                 __x___xxx_xx___x_x_x_x_("²¹", "\u0012óHH¶\u0007ÌHËWg\u0089¿");
                }
            }
            else if (typedKey == __x___xxx_xx___x_x_x_x_("\u0089", "(I^\u00059\tGÀ"))
            {
                // Reached only when the flag is off; like the branches above, it compares the
                // whole text before the caret.
                if (textBeforeCaret == __x___xxx_xx___x_x_x_x_("", "\u0013#X$ÌvîWF") ||
                    textBeforeCaret == __x___xxx_xx___x_x_x_x_("\u000C~8", "") ||
                    textBeforeCaret == __x___xxx_xx___x_x_x_x_("", "òÂ¦SQ") ||
                    textBeforeCaret == __x___xxx_xx___x_x_x_x_("DU'Þ", ":ß\u000FE\u0018«öÜZ×") ||
                    textBeforeCaret == __x___xxx_xx___x_x_x_x_("\u001A\u0015", "") ||
                    textBeforeCaret == __x___xxx_xx___x_x_x_x_("?}p", "©{9À\u0016GîFÖ"))
                    result = __x___xxx_xx___x_x_x_x_("\u000F\t", "¥yl\u0096\u0082æí");
                else if (textBeforeCaret == __x___xxx_xx___x_x_x_x_("ÄÕ§|V", "") ||
                         textBeforeCaret == __x___xxx_xx___x_x_x_x_("Hb|", "Ò5©a\u0080g!\u000E>") ||
                         textBeforeCaret == __x___xxx_xx___x_x_x_x_("6F\\v", ""))
                    result = __x___xxx_xx___x_x_x_x_("\u001D\u001D", "Z\u009F\u0087´Ì");
            }

            // Null unless a rule branch set a value; both flags remain false on this path.
            return result;
        }

        /// <inheritdoc />
        public void ___x___x_x____xxxxxxx_xx(string newText,
            Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx start,
            Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx end,
            out bool inserted,
            bool option = false)
        {
            // Public entry point; always passes mergeUndo as false.
            ___x___x_x____xxxxxxx_xx(newText, start, end,
                out inserted, option, false);
        }

        /// <summary>
        /// Replaces the text between start and end with newText, editing only the middle part that
        /// differs and leaving the shared prefix and suffix in place. Unchanged text returns early
        /// with inserted false and no edit calls at all.
        /// </summary>
        private void ___x___x_x____xxxxxxx_xx(string newText,
            Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx start,
            Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx end,
            out bool inserted,
            bool option, bool mergeUndo)
        {
            inserted = false;
            string currentText = _xx__x_xxxx_x_xx__x___x._x_x__x__xxx_xx_x___xx__(start,
                end, false);
            // Returning here also skips the pair of calls that bracket the edit below.
            if (currentText == newText)
                return;
            int prefixLength = __xxxx___xx_x____x_x_xxx(currentText, newText);
            // The suffix is measured on what remains after the prefix, so the two never overlap:
            // 'aa' replaced by 'aaa' gives prefix 2, and '' against 'a' gives suffix 0.
            int suffixLength = ___xx_xx__x______xx__x_x(currentText.Substring(prefixLength),
                newText.Substring(prefixLength));
            if (prefixLength > 0 || suffixLength > 0)
            {
                // Worked example: current 'abcXdef' and new 'abcYYdef' give prefix 3 and suffix 3.
                // So newLength is 8 - 6 = 2 and oldLength is 7 + 2 - 8 = 1. newText becomes 'YY',
                // start moves 3 forward and end lies 1 past it, so only 'X' is replaced.
                int newLength = Math.Max(0, newText.Length - (prefixLength + suffixLength));
                int oldLength = Math.Max(0, currentText.Length + newLength - newText.Length);
                newText = newText.Substring(prefixLength, newLength);
                start = _xx__x_xxxx_x_xx__x___x._xx_xxx___xx__xxxx_x_x__(
                    start, prefixLength, false);
                // end is measured from the moved start, not from the old end, so it spans exactly
                // oldLength characters.
                end =
                    _xx__x_xxxx_x_xx__x___x._xx_xxx___xx__xxxx_x_x__(start, oldLength, false);
            }

            // Called with mergeUndo before the delete and insert, and paired with the call after
            // both steps.
            _xxxxx__xx_x_xxx_____x__(__x___xxx_xx___x_x_x_x_(">\u0010öéáîõÍ×Âï¡»¾¸\u0083\u008E\u0080\u0092®eeu|", "\u001C\u0012{Íq#\u0099§4£aÉ¤"), mergeUndo);
            bool isChanged;
            // Deletes only when the trimmed range is non-empty; isChanged from this call is
            // overwritten by the insert and never read.
            if (start != end)
                _xx__x_xxxx_x_xx__x___x._xxx_xx_xxxx___x___xx___(start, end,
                    _xxxxx_______xxxxxxxx_x, out isChanged, option);
            // Pure deletions skip the insert and leave inserted false.
            if (newText.Length > 0)
                _xx__x_xxxx_x_xx__x___x._x_________xx_x__xxxx__x(start, newText,
                    _xxxxx_______xxxxxxxx_x, out isChanged, out inserted, option);
            _x_xx_x_x___xx_xxx_xx_(__x___xxx_xx___x_x_x_x_("", ""));
        }

        /// <summary>
        /// Length of the common prefix: the index of the first differing character, or the shorter
        /// length when one string starts the other. 'abc' and 'abd' give 2, and so do 'ab' and
        /// 'abc'.
        /// </summary>
        private static int __xxxx___xx_x____x_x_xxx(string first, string second)
        {
            int num = Math.Min(first.Length, second.Length);
            for (int i = 0; i < num; i++)
                if (first[i] != second[i])
                    return i;
            return num;
        }

        /// <summary>
        /// Length of the common suffix, comparing from the end of each string: 'xbc' and 'abc' give
        /// 2, and 'c' and 'abc' give 1.
        /// </summary>
        private static int ___xx_xx__x______xx__x_x(string first, string second)
        {
            int num = Math.Min(first.Length, second.Length);
            for (int i = 0; i < num; i++)
                if (first[first.Length - 1 - i] !=
                    second[second.Length - 1 - i])
                    return i;
            return num;
        }

        /// <inheritdoc />
        public void ___x_x_xxxxx______x___x(SKBitmap bitmap)
        {
            // Saves the bitmap as a new file in the folder looked up for the caret, then inserts
            // markup naming it. It does nothing when this flag is off or the shared guard fails,
            // and any save failure is logged and stops it before insertion.
            if (!______xxxxx___xxxx____._xxx_x_xxxxx_x_xxxx_xx_x)
                return;
            TextPosition caret = __x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__;
            if (!_xx__x_xxxx_x_xx__x___x._xxxx_x_x_xx_xx__xx__xx_ ||
                _xx__x_xxxx_x_xx__x___x._____x_x_x__xxx___xxxxx(caret.__xxx__xxxx_xx_xxxxx_x))
                return;
            // A fresh Guid makes each file name distinct; it is formatted in the default
            // 36-character hyphenated form.
            Guid imageId = Guid.NewGuid();
            string extension = ___x_xxx__x__x_xx_x___x.__x______xx_x___xxxx__x;
            string fileName = ______xxxxx___xxxx____._x______x_xxxx_x____xx__ +
                              __x___xxx_xx___x_x_x_x_("%",
                                  "\u0007¯añ¤\u009AÊB") +
                              $"{imageId}" + __x___xxx_xx___x_x_x_x_("ñ",
                                  "X\u001B¸³\t\u0013ð!@´") +
                              extension;
            string filePath = Path.Combine(_xx__x_xxxx_x_xx__x___x.__x_x__xx_xxxxxxxx___x_(
                caret), fileName);
            try
            {
                // Both save settings, like the extension above, come from ___x_xxx__x__x_xx_x___x.
                ___xx_xx__xxx____xx_x_x.____x_________xx_xxx__xx(bitmap, filePath,
                    ___x_xxx__x__x_xx_x___x._xx____x_xxxxx__xx_xxx_x,
                    ___x_xxx__x__x_xx_x___x.__xxxxxx___xx_xx____x_x_);
            }
            catch (Exception exception)
            {
                // Any exception during saving is logged with its text and ends the method, so no
                // markup is inserted.
                __x__xxx__xxxxx_xx_xxxxx._xxxx________x_x_xxxxxx_(Debug.__xxx__xxx_xx______xx__(string.Concat(
                    __x___xxx_xx___x_x_x_x_(
                        "EkxtzB\r@Tb:1!;E\u000E\u001A\u000Eìéÿ¶ùÑÙÛ×§ç¾´¯\u0097\u008FßØE\u007FmplWC^V\u0005f",
                        "´Ìe\u001C×fýRÐ"), $"{exception}")));
                return;
            }

            // A save that did not throw but left no file is also logged, with the path, and
            // nothing is inserted.
            if (!File.Exists(filePath))
            {
                __x__xxx__xxxxx_xx_xxxxx._xxxx________x_x_xxxxxx_(Debug.__xxx__xxx_xx______xx__(
                    __x___xxx_xx___x_x_x_x_(
                        "x$%??\u0005H\u001B\u0019]÷êäü\u0080ÅÇÁÑ¢ºñ¼ª\u0094\u0084\u009A\u009C#zpkkC\r\u0019\u001B&&5$~\u000B\u0003\u0007Zäðæåé\u0084ÊÆ\u0099",
                        "") + filePath));
                return;
            }

            // The saved path goes to ______xxxxx___xxxx____ before the markup is inserted.
            _____x_xx_xx___x__xx_x_(filePath);
            string markup = __x___xxx_xx___x_x_x_x_("H+*V", "") + fileName +
                            __x___xxx_xx___x_x_x_x_("R", "¡Ø¶J4|\u001BÏ\\ëÈ");
            // This check on the caret's position decides whether a fixed string is put in front of
            // the markup.
            if (_xx__x_xxxx_x_xx__x___x.__xx_x_x_x_xx_x_x__xxxx_(caret.__xxx__xxxx_xx_xxxxx_x))
                markup = __x___xxx_xx___x_x_x_x_("&", "7SÀà") + markup;
            // Inserted through _xx_x_xx_x_xxx_x_x__x__x like typed text; its two out flags are
            // ignored.
            _xx_x_xx_x_xxx_x_x__x__x(markup, out bool _, out bool _, false);
        }

        /// <summary>
        /// Forwards the path unchanged.
        /// </summary>
        private void _____x_xx_xx___x__xx_x_(string filePath)
        {
            ______xxxxx___xxxx____.___xx_xx_x____xxx_xx_xx(filePath);
        }

        /// <inheritdoc />
        public void _xxx_x__xx_xx__x_____x_x(string pastedText,
            bool option)
        {
            // Pasted text is converted, rewritten in several passes, and then inserted as items or
            // as content. The shared guard sets isPlainText, which chooses both the final
            // transform and how content is produced.
            TextPosition caret = __x___x__xx_xx__x_xx_x_._x_xx__xxxx__xx_x_xx_x__;
            bool isPlainText = !_xx__x_xxxx_x_xx__x___x._xxxx_x_x_xx_xx__xx__xx_ ||
                               _xx__x_xxxx_x_xx__x___x._____x_x_x__xxx___xxxxx(
                                   caret.__xxx__xxxx_xx_xxxxx_x);

            // Each match of __xxxx_xx_x_x_x_xxxx__ is rebuilt from its first capture group between
            // two fixed strings; the rest of the match is dropped.
            pastedText = __xxxx_xx_x_x_x_xxxx__.Replace(pastedText,
                delegate(System.Text.RegularExpressions.Match match)
                {
                    string value = match.Groups[1].Value;
                    return __x___xxx_xx___x_x_x_x_("-qrA\rGI!tr", "Nh§²LP\u00159/~¥") +
                           value + __x___xxx_xx___x_x_x_x_("KN", "'\u008D]W\u0098\u0010í\u000Cì¢I¢1²");
                });
            // The rewrites below work on this converted text, while the Contains test still looks
            // at the pasted text.
            string convertedText = Ixlerio.___xx__x______xx__xxxxxx._x_x_xxx_x___x__x_xxx_xx._xxxxx___xx_xx___xxxx__(
                pastedText, false, false, option);
            if (pastedText.Contains(__x___xxx_xx___x_x_x_x_(",pv@[\\\u000B\u001F", "") +
                                    Ixlerio.____x_x_xxxxxx___x_x._xxxxxxx_______x_xx_._x_xx_xx_xxx_xx_xxx__xxx))
            {
                convertedText = convertedText.Replace(__x___xxx_xx___x_x_x_x_("\u001E\u0010", "[oIþþ\u0095á"),
                    __x___xxx_xx___x_x_x_x_("5", ""));
                // Inside each match of _x_xx_x__xxx_______xxxxx, a fixed string is swapped for the
                // value of __x___x_x__xxx_xx__x_xx_. That value is turned into its final text only
                // after the next two Replace calls have run.
                convertedText = _x_xx_x__xxx_______xxxxx.Replace(convertedText,
                    delegate(System.Text.RegularExpressions.Match match)
                    {
                        return match.Value.Replace(__x___xxx_xx___x_x_x_x_("\u0001\u0018", ""),
                            __x___x_x__xxx_xx__x_xx_);
                    });
                convertedText = convertedText.Replace(__x___xxx_xx___x_x_x_x_("§¾", "ð\"å´z'þÉ"),
                    __x___xxx_xx___x_x_x_x_("Ô", "Ænr7\u00AD`d[\u0097"));
                convertedText = convertedText.Replace(__x___xxx_xx___x_x_x_x_("", ""),
                    __x___xxx_xx___x_x_x_x_("÷;,", "L^\u008CÆ\u000C"));
                convertedText = convertedText.Replace(__x___x_x__xxx_xx__x_xx_,
                    __x___xxx_xx___x_x_x_x_("ü÷", ""));
            }

            // Group 1 of each match holds URL-encoded JSON. It is decoded, read as an xNote, and
            // replaced by its Expression between two fixed strings.
            convertedText = __x____xxx____x__xxx__.Replace(convertedText,
                delegate(System.Text.RegularExpressions.Match match)
                {
                    xNote note = JsonConvert.DeserializeObject<xNote>(System.Net.WebUtility.UrlDecode(match
                        .Groups[1].Value));
                    return __x___xxx_xx___x_x_x_x_("\u00AD´", "Ð\u0092aÄXÌÑd") + note.Expression + __x___xxx_xx___x_x_x_x_("\u0083\u008A", "");
                });
            // Plain text gets one transform. Other text gets the caret-aware transform only when
            // the flag on ___x_xxx__x__x_xx_x___x is on, and is left as is otherwise.
            if (isPlainText)
                convertedText = __xxx____xxxxx___x_x___(convertedText);
            else if (___x_xxx__x__x_xx_x___x._x__xx_x_x___x_xx___xx_)
                convertedText = _x_x_xxxxx__x_x_xxxx__x(convertedText, caret);
            List<Ixlerio.____x_x_xxxxxx___x_x._x_xx__x_xx____xxxx_xx> items = null;
            string content;
            // items stays null for plain text, so plain pastes always reach the insert at the end.
            if (isPlainText)
            {
                content = ___xx_xx__xxx____xx_x_x._x___xx___xx__xx___x___x(convertedText, true, false);
            }
            else
            {
                content = convertedText;
                items = ___xx_xx__xxx____xx_x_x.___x_xxxxx___xx_x___xxx(content);
            }

            // A non-null list, even an empty one, is handled as items and nothing else is
            // inserted.
            if (items != null)
            {
                ____xx___xx_x_x__xx_xxx_(items);
                return;
            }

            // String overload, not the bitmap one; false is passed instead of option.
            ___x_x_xxxxx______x___x(content, false);
        }

        /// <inheritdoc />
        public void _x____x___x____x____xxx_(string text, bool option)
        {
            // Inserts text, first trying to turn it into items; only the first two results of
            // _x_xxxxxxxxx_x__x__x_ are used.
            _x_xxxxxxxxx_x__x__x_(text, out bool firstFlag,
                out bool secondFlag, out string[] _, out int _);
            // Text with the first flag set and the second clear is never parsed into items.
            bool isExcluded = firstFlag && !secondFlag;
            List<Ixlerio.____x_x_xxxxxx___x_x._x_xx__x_xx____xxxx_xx> items = null;
            // Items are parsed only when the flag is on, the text is not excluded, and the check
            // passes for the current range start.
            if (______xxxxx___xxxx____._x_xx___xx_x_x__xxxxx__x && !isExcluded &&
                _xx__x_xxxx_x_xx__x___x._x___xx_xxx_xx__x_______(
                    ______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_))
                items = ___xx_xx__xxx____xx_x_x.___x_xxxxx___xx_x___xxx(text);
            if (items != null)
            {
                ____xx___xx_x_x__xx_xxx_(items);
                return;
            }

            // Fallback when no items were produced; unlike the paste path, option is passed
            // through.
            ___x_x_xxxxx______x___x(text, option);
        }
    }
}
