/*
 * Routes incoming text either into a list of parsed items or through a message pipeline before
 * sending. The public entry point scans the lines for numbered entries and may parse the text into
 * items. If it does not, it falls back to the message routine. That routine reads settings and the
 * current model and target, and rewrites the text through the private helpers in a fixed order. It
 * can stop early by reporting a numeric code, or hand numbered lines to a callback. It sends the
 * final text, and some paths then start background work with Task.Run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.Sys;
using _xx_xx_x_x_x____x___xxx_;
using Ixlerio._x__x__x_x_xx_x_xxxx___;
using Ixlerio.___x_xx_x_xxx_xx_xxxxxx_;

namespace Ixlerio._xxxx_x___xxx_x__x_xx_xx
{
    public partial class __x__x_xx_x_x___xxx_____ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Every literal text in the class goes through this with its paired key, via
        /// EncodedStringTable.Decode, so the readable value exists only at runtime.
        /// </summary>
        private static string _xxx_xx_xx__x_x__xxxxx__(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        public void _____x_x__xx___x_xxxxx__(string text, bool raw)
        {
            // Only the two flags are needed here, so the split lines and the highest number are
            // discarded.
            _xxx_xx__x_x_xxx__xxx_xx(text, out var hasNumberedLines, out var hasOtherLines, out _, out _);
            // This is true only when every split line passes the numbered-line check. A single
            // line that fails makes it false.
            bool onlyNumberedLines = hasNumberedLines && !hasOtherLines;
            List<_x__x__x_x_xx_x_xxxx___._xxxx_xxxx_xxx__x_xx_xxx> items = null;
            // Item parsing is attempted only when the feature flag is set, the text is not purely
            // numbered lines, and the check on the current target passes.
            if (__xx_xxxx___xxx_x_xxx_x_.____xxx__xxx_xx__xxxx && !onlyNumberedLines && _xxx___x_xxxx_xx_xxx__x_.__xxx_x_xxx_xxx__x_xx_(__xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx))
            {
                items = __x_x___xx__x_x_x__x___.___xx_xxxx_xxxx_x__x__x_(text);
            }
            // Items stay null when the conditions above fail or when the parser returns null.
            // Either way the text goes to the message routine instead.
            if (items != null)
            {
                _____xxx_xxxx____xx___xx(items);
                return;
            }
            // The raw flag is passed through, and the message routine uses it to skip its
            // rewriting steps.
            _xxxxx___xxxx_____x_xx__(text, raw);
        }

        /// <summary>
        /// Splits on '\n' only, so a line ending in "\r\n" keeps its trailing '\r' when it is
        /// checked. Empty text yields one empty line. maxNumber stays 0 when no line matches. For
        /// example, if the check reports 3 and 7 for two lines and rejects a third, the results are
        /// hasNumberedLines true, hasOtherLines true and maxNumber 7.
        /// </summary>
        private void _xxx_xx__x_x_xxx__xxx_xx(string text, out bool hasNumberedLines, out bool hasOtherLines, out string[] lines, out int maxNumber)
        {
            hasNumberedLines = false;
            hasOtherLines = false;
            lines = text.Split('\n');
            maxNumber = 0;
            foreach (string line in lines) {
                if (_x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.__x_xxx___x___xxxx___x__(line, out var number)) {
                    hasNumberedLines = true;
                    maxNumber = Math.Max(maxNumber, number);
                } else {
                    hasOtherLines = true;
                }
            }
        }

        public void _____xxx_xxxx____xx___xx(List<_x__x__x_x_xx_x_xxxx___._xxxx_xxxx_xxx__x_xx_xxx> items)
        {
            // First() throws if the lookup returns no result. FirstOrDefault gives null when no
            // entry in the first result carries the flag.
            _x__x__x_x_xx_x_xxxx___.__xxxxxx___x____xx_x_ selected = __xx_xxxx___xxx_x_xxx_x_.__xxx__xx__xx_xxx__x_xx.__xxx_x__xxx_xxxx__xxxxx(___x_xx_____xxx___x__x_x, false, false, false).First()._xx____xx____xxxx__.FirstOrDefault((_x__x__x_x_xx_x_xxxx___.__xxxxxx___x____xx_x_ entry) => entry._xxx_x_xx_x__x__x________);
            // The items are registered with the selected entry before any branch, so every path
            // below starts from this state.
            __xx_xxxx___xxx_x_xxx_x_.__xxx__xx__xx_xxx__x_xx._xx___x_xx_xxxx__xxxxx_x(items, selected);
            // In the callback, the same check is evaluated again when the callback runs; the
            // result from this condition is not reused.
            if (___xx_xx_x__x_xx_x_x__x(___x_xx_____xxx___x__x_x))
            {
                _x_x__xxxx____xxxxx_x__x(null, delegate(IIxlerioOrganizer organizer, bool? answer)
                {
                    organizer.__xxxxx__xxxxx_x__x_x_x__xx___x_xxx_(___xx_xx_x__x_xx_x_x__x(___x_xx_____xxx___x__x_x), items, default(IIxlerioOrganizer._x__x__xx__xx__xx__x__), answer);
                });
                return;
            }
            // Only the first item's text is rendered. The two single-item branches below also
            // require Count == 1.
            string itemText = items[0].___x_x__x_x__xxxxxx_____(false, false);
            // Single-item case with the target flag on: a name taken from settings and the item
            // text are wrapped between decoded pieces and passed on as one string.
            if (_xxx___x_xxxx_xx_xxx__x_.__xx_xx__xx__xx_____x_xx && __xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x && __x_x___xx__x_x_x__x___._x_xx_xx_____xx_xx__xxxx(itemText) && __xx_xxxx___xxx_x_xxx_x_.__xxxx_x_xxx_x_x_x_x__(__xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, __xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__) && items.Count == 1)
            {
                string text = _xxx___x_xxxx_xx_xxx__x_.__x_xx_xxxx_x_xxxxx_____(__xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, __xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, false);
                string text2 = itemText;
                string text3 = _xxx_xx_xx__x_x__xxxxx__("\u00A0", "!ùÖ\n\\Í\u0012íéa") + text + _xxx_xx_xx__x_x__xxxxx__("e\u0017", "0öó\u001D:¨ä\u001E«") + text2 + _xxx_xx_xx__x_x__xxxxx__("Ì", "Èí(\u0007êx5²\u0006Äµ:");
                __xx_xxxx___xxx_x_xxx_x_._x_xxx___xx_xxxx__xxx(text3, out bool _, false);
                return;
            }
            // The same case with the target flag off: the item text is sent directly, and the
            // follow-up runs in the background.
            if (_xxx___x_xxxx_xx_xxx__x_.__xx_xx__xx__xx_____x_xx && !__xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x && __x_x___xx__x_x_x__x___._x_xx_xx_____xx_xx__xxxx(itemText) && _x_xxx_xxx_x_x_x__x____.__x_x___x____xxxxx_xxx_x && items.Count == 1)
            {
                // The target is captured now, so the background task uses the target current at
                // this moment even if the property changes later.
                var target = __xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_;
                _x_____xx_xxx__x________(itemText, out bool _, out bool _, false);
                Task.Run(() => _x__x__x_x_xx_x_xxxx___.__xxxxxxx_xx_x_xxx__x_xx._xxx_xx_x_xx_xxx_xxxx_x_(itemText, target));
                return;
            }
            // Covers several items, or a single item when neither special condition holds.
            __xx_xxxx___xxx_x_xxx_x_.__xxx__xx__xx_xxx__x_xx.___xx_x___xxxxxx_xxx____(items, __xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_);
        }

        /// <summary>
        /// Collects a replacement for each match from the scanner and applies them all in one pass
        /// at the end, so every recorded position refers to the unmodified text. Matches whose
        /// rewritten form equals the match are not recorded.
        /// </summary>
        private string _xxxxx_x___xxx__xx____(string text, _x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx model)
        {
            List<_x____x_x_x_xxx__xx____> replacements = new List<_x____x_x_x_xxx__xx____>();
            _x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.___xx_xxx_x_xxx_x___x_x(text, delegate(int position, string match)
            {
                // The resolvers are tried in the same order as in the message routine, and the
                // third one is given a limit of 1000.
                bool found = __x_x___xx__x_x_x__x___.___xxx_xx____x_xxx__xx__(match, out string path);
                if (!found)
                {
                    found = __x_x___xx__x_x_x__x___._xx__x_x___xx_x_xx_(match, out path);
                }
                if (!found)
                {
                    found = __x_x___xx__x_x_x__x___.___x__xx____x__x____x___(match, 1000, out path);
                }
                if (!found)
                {
                    // When no resolver succeeds, path keeps whatever the last resolver wrote to
                    // it, unless the marker search below overwrites it.
                    int index = match.IndexOf(_xxx_xx_xx__x_x__xxxxx__(")", "\u001B\u000Crp\u008AaI~\u009Fe|"));
                    if (index != -1)
                    {
                        // The match is shortened in place, so the span recorded below covers only
                        // the trimmed length.
                        match = match.Remove(index);
                    }
                    index = match.LastIndexOf(_xxx_xx_xx__x_x__xxxxx__("<", "j¬\u0014æ*/"));
                    if (index != -1)
                    {
                        // Path becomes everything from the last occurrence of the second marker to
                        // the end of the trimmed match.
                        path = match.Substring(index);
                    }
                }
                string replacement = ____xxx_x_x____x_xx__x_x(match, model, found, path, out string _, _x_x_xx_xx_x___x_x___);
                if (replacement != match)
                {
                    replacements.Add(new _x____x_x_x_xxx__xx____(position, match.Length, replacement));
                }
            });
            text = _x____x_x_x_xxx__xx____._xxxx___x__x___xx__x__x(text, replacements);
            return text;
        }

        /// <summary>
        /// Each match the scanner reports becomes a zero-length replacement, so all matches are
        /// deleted in a single pass over the original positions.
        /// </summary>
        private string ___xx__xxx__xx________xx(string text)
        {
            List<_x____x_x_x_xxx__xx____> removals = new List<_x____x_x_x_xxx__xx____>();
            _x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._x_x_xx_xx__x_x_xxx__x_x(text, delegate(int position, string match)
            {
                removals.Add(new _x____x_x_x_xxx__xx____(position, match.Length, ""));
            });
            text = _x____x_x_x_xxx__xx____._xxxx___x__x___xx__x__x(text, removals);
            return text;
        }

        /// <summary>
        /// Collapses a text of the form "[x](x)", where both halves hold the same string, to x. For
        /// "[abc](abc)" (length 10): num is 3, num2 is 1 and num3 is 6. The brackets are found at
        /// indexes 0, 4, 5 and 9, both substrings are "abc", and the method returns "abc".
        /// </summary>
        private string _xxxxx___x_xx__x_______(string text)
        {
            // Odd lengths and lengths of 8 or less, such as "[ab](ab)", are returned unchanged, so
            // the label needs at least three characters.
            if (text.Length > 8 && text.Length % 2 == 0)
            {
                int num = text.Length / 2 - 2;
                int num2 = 1;
                int num3 = text.Length / 2 + 1;
                if (text[num2 - 1] == '[' && text[num3 - 1] == '(' && text[num2 + num] == ']' && text[num3 + num] == ')')
                {
                    string label = text.Substring(num2, num);
                    string target = text.Substring(num3, num);
                    if (label == target)
                    {
                        return label;
                    }
                }
            }
            return text;
        }

        public void _xxxxx___xxxx_____x_xx__(string message, bool raw)
        {
            // This substitution runs before any check, so it applies even to raw text.
            message = message.Replace(_xxx_xx_xx__x_x__xxxxx__("\u0002\u001C", "ç^ ¨ùácç@¾ÚG"), _xxx_xx_xx__x_x__xxxxx__("T", "\u009F\u0081÷E"));
            var model = _x__x__x__xx_x_x____x__x._xxx_x___xx_x_x__xx__x_x;
            // Non-short-circuit | evaluates the model check even when raw is true. Any one of the
            // three conditions disables every rewriting step below.
            bool skipProcessing = (!_xxx___x_xxxx_xx_xxx__x_.__xx_xx__xx__xx_____x_xx || _xxx___x_xxxx_xx_xxx__x_._xxxxx_x__xx_x__xxxxx_xx(model.____xx_x_x_x_x__x_xxx___)) | raw;
            bool matchedLink = false;
            bool matchedAttachment = false;
            bool matchedImage = false;
            if (!skipProcessing)
            {
                // The unmodified text is kept so the file-size check tests the path exactly as it
                // arrived.
                string originalText = message;
                // The bracket collapse runs before tab-line formatting, so a collapsed label is
                // then checked for tabs.
                message = _xxxxx___x_xx__x_______(message);
                message = _xxxxxxxx__x_xxxx__xx___(message);
                if (__xx_xxxx___xxx_x_xxx_x_.__x_x_xx_xx___xxxx__xx_)
                {
                    string path;
                    // Link resolvers run in the same order as in the per-match rewrite. An
                    // attachment is tried only when none of them succeeds.
                    matchedLink = __x_x___xx__x_x_x__x___.___xxx_xx____x_xxx__xx__(message, out path);
                    if (!matchedLink)
                    {
                        matchedLink = __x_x___xx__x_x_x__x___._xx__x_x___xx_x_xx_(message, out path);
                    }
                    if (!matchedLink)
                    {
                        matchedLink = __x_x___xx__x_x_x__x___.___x__xx____x__x____x___(message, 1000, out path);
                    }
                    if (!matchedLink)
                    {
                        matchedAttachment = __x_x___xx__x_x_x__x___.___xxx____xxx_____x__x_(message, out path);
                    }
                    if (matchedLink || matchedAttachment)
                    {
                        string fileName = "";
                        long size = 0L;
                        // Size stays 0 unless the original text names an existing file, so the
                        // limit below applies only to real files.
                        if (File.Exists(originalText))
                        {
                            size = new FileInfo(originalText).Length;
                        }
                        // The limit is 50,000,000 bytes. A 60,000,000-byte file is reported with
                        // code 7126, the size callback is invoked, and nothing is sent. fileName
                        // is still empty when this message is built.
                        if (size >= 50000000L)
                        {
                            ___xxxxx_______xxx_____.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xxx_xx_xx__x_x__xxxxx__("áÏÜÐ¦®ñ¬°Æ¬\u0090\u009F#C|yxC\u0003\u0014", "N\u000E\tB") + fileName + _xxx_xx_xx__x_x__xxxxx__("\u0087ÇÆ\u009C·¥¾ø³\u0087\u009F\u0093\u009E#~~8}C\rU_&,4y", "®\u008AÕ\u0098IÁ"), Array.Empty<object>()), 7126);
                            __xx_xxxx___xxx_x_xxx_x_.__x_xxxx_xxx__x___x__x?.Invoke(size);
                            return;
                        }
                        try
                        {
                            // The conversion also supplies the file name used in the wrapped
                            // message.
                            string converted = ____xxx_x_x____x_xx__x_x(message, model, matchedLink, path, out fileName, _x_x_xx_xx_x___x_x___);
                            message = _xxx_xx_xx__x_x__xxxxx__("\tt", "\u00AD\u0007ûwý\u0019ÞÇ?fø") + fileName + _xxx_xx_xx__x_x__xxxxx__(":F", "u\u009f_Õ•Ò¾H'¾ÄŽ") + converted + _xxx_xx_xx__x_x__xxxxx__("4", ">¿$úùTm");
                        }
                        catch (Exception)
                        {
                            // Any exception from the conversion is reported with code 7121. The
                            // size callback receives the measured size, and the method returns
                            // without sending.
                            ___xxxxx_______xxx_____.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_xxx_xx_xx__x_x__xxxxx__("hTU//5x+\tM5\u001Fæ©ÙúÿÂÉ\u009D\u009A", "\u0014>S@ÃŸ1e_%ÖŠ") + fileName + _xxx_xx_xx__x_x__xxxxx__("{/MOc/!X", "QSÑÏ²²ÜZOÁ\u0098,ù"), Array.Empty<object>()), 7121);
                            __xx_xxxx___xxx_x_xxx_x_.__x_xxxx_xxx__x___x__x?.Invoke(size);
                            return;
                        }
                    }
                    else if (__x_x___xx__x_x_x__x___._x____x__x__x___xx_xxx_(message, out string _, out byte[] imageData))
                    {
                        // The image branch is reached only when neither a link nor an attachment
                        // matched. It passes the path left by the resolvers.
                        matchedImage = true;
                        message = ___x_x_x________x___x__(imageData, model, path);
                    }
                }
                // The decoded prefix is added only when one of the three matches occurred and the
                // model check passes.
                if (_xxx___x_xxxx_xx_xxx__x_.__xx_x___xxx_____x___xx(model.____xx_x_x_x_x__x_xxx___) && (matchedLink || matchedAttachment || matchedImage))
                {
                    message = _xxx_xx_xx__x_x__xxxxx__("n", "\t\u001DÞ_\u00A0¹") + message;
                }
                // The first sequence is parked in a placeholder while the second is replaced, so
                // the second replacement cannot affect it. The placeholder is then turned into its
                // final text.
                if (_xxx___x_xxxx_xx_xxx__x_._x_____xxx_xx__x__x__xx(___x_xx_____xxx___x__x_x._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___))
                {
                    string placeholder = _xxx_xx_xx__x_x__xxxxx__("uzOD5\u0019\u001AÊêÇûÃÄÊúÔª®ÿôÁÆ", "");
                    message = message.Replace(_xxx_xx_xx__x_x__xxxxx__("&k", ""), placeholder);
                    message = message.Replace(_xxx_xx_xx__x_x__xxxxx__("t", ""), _x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_);
                    message = message.Replace(placeholder, _xxx_xx_xx__x_x__xxxxx__("H1", "ú¥ß³$}\u00AD¼¿\u001C"));
                }
                else
                {
                    message = _x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.___x_____x______x__x__x_(message);
                }
                if (_xxx___x_xxxx_xx_xxx__x_._x_____xxx_xx__x__x__xx(___x_xx_____xxx___x__x_x._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___))
                {
                    _xxx_xx__x_x_xxx__xxx_xx(message, out var hasNumberedLines, out var hasOtherLines, out string[] lines, out int maxNumber);
                    // Mixed numbered and unnumbered lines are rejected with code 7166, and nothing
                    // is sent.
                    if (hasNumberedLines && hasOtherLines)
                    {
                        ___xxxxx_______xxx_____._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(_xxx_xx_xx__x_x__xxxxx__("aYL2(t8\u0003\u0007\u0013\u0012\u0012éé÷ºÃÍÌ×È·®òº\u008C\u008E\u009E\u0097\u0093eyv9CH@A]*$\"x=\t\u0019\u001C[öèòûû\u0085ÍÝÞá¦\u00A0¸ð\u0090\u008A\u0090\u0095d(c\u007FsAX\u0012N(.-=|\0\u000B\u001F\u0016\u0010ò\u00ADöþ\u0082ÙÑÄÊ\u00A0¨ó³\u008F\u009C\u0080Ö\u009C%xrxMM\u000FUX('", "8%+/)[YÌÚ½è§£"), Array.Empty<object>()), 7166);
                        return;
                    }
                    if (hasNumberedLines)
                    {
                        // When every line is numbered, the lines, the current index, the current
                        // value, the line count and the highest number go to a callback instead of
                        // being sent as text.
                        _xx_x__x__xx_x_x____xx__ lineSource = _x_xxxx__xx__xxx_xxx._x_x__x_xx_xxxxx_x_xxx_(___x_xx_____xxx___x__x_x._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___);
                        // Subtracting one converts the 1-based value from the source into a
                        // 0-based index.
                        int lineIndex = lineSource._x_x_xxxxx__x_xx_xx_x_x_(___x_xx_____xxx___x__x_x._____xx_xxxxx__x_xxx) - 1;
                        var lineValue = lineSource.___xx___xxx_xxx__xxx(___x_xx_____xxx___x__x_x._____xx_xxxxx__x_xxx);
                        int lineCount = lines.Length;
                        _x__x__x_x_xx_x_xxxx___._x_xxx_x___x__x_x_xxxx.____x__xx___xx___xxx_xx_(__xx_xxxx___xxx_x_xxx_x_, _x_xxxx__xx__xxx_xxx, ___x_xx_____xxx___x__x_x._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___, delegate(_x__x__x_x_xx_x_xxxx___._x_xxx_x___x__x_x_xxxx result)
                        {
                            result.__xxxxx_xxxxxx_xx___xx___(lines, lineIndex, lineValue, lineCount, maxNumber);
                        });
                        return;
                    }
                }
                else
                {
                    // Head is the text before the first marker, or the whole message when there is
                    // none. The prefix is added only when the head passes the numbered check and
                    // the property is nonzero.
                    string head = (message.Contains(_xxx_xx_xx__x_x__xxxxx__("\u009E", "Mô¢¯úÛ\u0095 Ë")) ? message.Remove(message.IndexOf(_xxx_xx_xx__x_x__xxxxx__("\u0092", "òê-\u008DË§\u0083ÔV"))) : message);
                    if (___x_xx_____xxx___x__x_x._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx != 0 && _x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.__x_xxx___x___xxxx___x__(head, out int number))
                    {
                        message = _xxx_xx_xx__x_x__xxxxx__("D", "X.ìÚ/Û\u0004") + message;
                    }
                    // Tail is the text after the last marker, unless the message ends with the
                    // marker. In that case the whole message is checked.
                    string tail = ((message.Contains(_xxx_xx_xx__x_x__xxxxx__("î", "")) && !message.EndsWith(_xxx_xx_xx__x_x__xxxxx__("»", ""))) ? message.Substring(message.LastIndexOf(_xxx_xx_xx__x_x__xxxxx__("n", "å\u0007À¶´\u000BE?\u001C")) + 1) : message);
                    if (___x_xx_____xxx___x__x_x._xxx_x______x_x__x_x__ != _xxx___x_xxxx_xx_xxx__x_.__xx_x__x_x_x_xxxxxx_(___x_xx_____xxx___x__x_x._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___) && _x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.__x_xxx___x___xxxx___x__(tail, out number))
                    {
                        message = message + _xxx_xx_xx__x_x__xxxxx__("\u0004", "\u000FlKG\u0017F¶p");
                    }
                }
                // Link rewriting runs last, on text that has already gone through every earlier
                // step.
                message = _xxxxx_x___xxx__xx____(message, model);
            }
            // Sending wrapped in a sound name returns here, so the background step below never
            // runs on this path.
            if (_xxx___x_xxxx_xx_xxx__x_.__xx_xx__xx__xx_____x_xx && __xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x && __x_x___xx__x_x_x__x___._x_xx_xx_____xx_xx__xxxx(message) && __xx_xxxx___xxx_x_xxx_x_.__xxxx_x_xxx_x_x_x_x__(__xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, __xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__))
            {
                string soundName = __xx_xxxx___xxx_x_xxx_x_.____xx___xx_x_xxx___xx__.__x_xx_xxxx_x_xxxxx_____(__xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, __xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, false);
                string spokenText = message;
                string soundMessage = _xxx_xx_xx__x_x__xxxxx__("c", "jûmd") + soundName + _xxx_xx_xx__x_x__xxxxx__("÷\u0099", "ÇGw$w\u001C") + spokenText + _xxx_xx_xx__x_x__xxxxx__("Ð", "\u0011Xo!\u0096");
                _x_____xx_xxx__x________(soundMessage, out bool _, out bool _, false);
                return;
            }
            _x_____xx_xxx__x________(message, out bool _, out bool _, false);
            // The background follow-up runs only for plain text that matched no link, attachment
            // or image and was not skipped or raw.
            if (!matchedLink && !matchedAttachment && !matchedImage && !skipProcessing && __x_x___xx__x_x_x__x___._x_xx_xx_____xx_xx__xxxx(message) && _x_xxx_xxx_x_x_x__x____.__x_x___x____xxxxx_xxx_x)
            {
                // The lambda captures message after all rewriting, so the task sees the sent text.
                Task.Run(() => _x__x__x_x_xx_x_xxxx___.__xxxxxxx_xx_x_xxx__x_xx._xxx_xx_x_xx_xxx_xxxx_x_(message));
            }
        }

        private string __xx___xx_x_x__xx_x__x_(string text)
        {
            // Removes every occurrence of two decoded sequences, the first and then the second.
            return text.Replace(_xxx_xx_xx__x_x__xxxxx__("\u0096", "\u0017¬Úª²±ª±à±"), "").Replace(_xxx_xx_xx__x_x__xxxxx__("Ú", "ËÞÞÚÉÈÓÙ\t\f"), "");
        }

        private string _xxxxxxxx__x_xxxx__xx___(string text)
        {
            // Without the decoded marker, the same string instance is returned untouched.
            if (!text.Contains(_xxx_xx_xx__x_x__xxxxx__("»", "Îf¿½\u0010S")))
            {
                return text;
            }
            string[] array = text.Split(new char[1] { '\n' });
            bool changed = false;
            for (int i = 0; i < array.Length; i++)
            {
                // A line qualifies only if a tab follows some non-tab character. For "\ta\tb", the
                // leading tab is skipped, 'a' sets seenContent and the second tab qualifies the
                // line. "\t\tx" does not qualify.
                bool seenContent = false;
                bool hasInnerTab = false;
                string line = array[i];
                for (int j = 0; j < line.Length; j++)
                {
                    if (line[j] != '\t')
                    {
                        seenContent = true;
                    }
                    else
                    {
                        if (!seenContent)
                        {
                            continue;
                        }
                        hasInnerTab = true;
                        break;
                    }
                }
                if (hasInnerTab)
                {
                    // Every tab in a qualifying line becomes '|', including leading ones, and the
                    // line is wrapped between decoded pieces.
                    array[i] = _xxx_xx_xx__x_x__xxxxx__("\u009D", "\u0097'ÎTìèÍ\u0088>") + array[i].Replace('\t', '|') + _xxx_xx_xx__x_x__xxxxx__("\u009E", "Ò¬ÛµïÙµïµÙ");
                    changed = true;
                }
            }
            if (changed)
            {
                // Lines are rejoined with a decoded separator, only when at least one line
                // changed. Otherwise the original text is returned.
                return string.Join(_xxx_xx_xx__x_x__xxxxx__("k", "tÖê+ó÷Ó\u00864"), array);
            }
            return text;
        }
    }
}
