/*
 * Computes edits for a sheet's text: a replacement for the text before a selection when a given
 * string is entered, a replacement of the text between two positions, a bitmap saved to a new file
 * with markup that names it, and incoming text converted and inserted at the current position.
 * Three of these first test the same condition: a false flag on the editor object, or a true block
 * test at the position. The bitmap method does nothing in that case, while the other two treat it
 * as plain text. The range replacement trims the common head and tail of the old and new text, so
 * only the differing middle is deleted and inserted, between a pair of bracketing calls. Incoming
 * text passes through a chain of regex and string rewrites before it is either handed on as images
 * or inserted as markup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

using Ixlerio._x__x__x_x_xx_x_xxxx___;

using Newtonsoft.Json;

using SkiaSharp;

using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace Ixlerio._xxxx_x___xxx_x__x_xx_xx
{
    public partial class __x__x_xx_x_x___xxx_____ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the replacement for the start block's text before the start offset, or null when
        /// no rule applies. Both out flags become true only when the selection conversion path
        /// produces text.
        /// </summary>
        internal string __x__x__xxx____xx_x_x___(string _xxx_xx_x__x__x__xxxx_xx, _xxx___xxxx__xx_xx_____ _____x_xx__x_x_x__xxxxxx, out bool __xxx_xx___xxx____xx___x, out bool _x___x_____xx_x_x_x__xx_)
        {
            // For block text "\\#\\# Title" and start offset 5, prefix is "\\#\\# ".
            var prefix = _xxx___x_xxxx_xx_xxx__x_._xx_xxx__x_xx_x_x___x_(_____x_xx__x_x_x__xxxxxx._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___).Substring(0, _____x_xx__x_x_x__xxxxxx._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx);

            // Both flags start false, so every return except the successful conversion reports no
            // change.
            __xxx_xx___xxx____xx___x = false;
            _x___x_____xx_x_x_x__xx_ = false;

            string result = null;

            // In this case no rule is tried and the unchanged prefix is returned, not null.
            if (!_xxx___x_xxxx_xx_xxx__x_.__xx_xx__xx__xx_____x_xx || _xxx___x_xxxx_xx_xxx__x_._xxxxx_x__xx_x__xxxxx_xx(_____x_xx__x_x_x__xxxxxx._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___))
            {
                return prefix;
            }

            // When this test on start and end passes, the enclosing block is rewritten with the
            // selection marked, and the prefix rules below are skipped.
            if (_xxx___x_xxxx_xx_xxx__x_._x_xx_xxx_____xx__xxx___(_____x_xx__x_x_x__xxxxxx._____xx_xxxxx__x_xxx, _____x_xx__x_x_x__xxxxxx._xxx_x______x_x__x_x__))
            {

                // blockStart is where blockText begins in the block, and removal is a string
                // stripped from the text after the markers are placed.
                var blockText = _xxx___x_xxxx_xx_xxx__x_.______________xx_xx__x(_____x_xx__x_x_x__xxxxxx._____xx_xxxxx__x_xxx, true, out var blockStart, out var removal);

                // Offsets become relative to blockText: blockStart 10 with offsets 14 and 20 gives
                // indices 4 and 10.
                var startIndex = _____x_xx__x_x_x__xxxxxx._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx - blockStart;
                var endIndex = _____x_xx__x_x_x__xxxxxx._xxx_x______x_x__x_x__._xxxxx_x___x____x____xxx - blockStart;

                // When startIndex is not after endIndex, inserting at endIndex first leaves
                // startIndex pointing at the same character. The removal string is stripped only
                // after both markers are in place.
                string markedText = blockText.Insert(endIndex, _x_x__x____xxxx_x_xx___.__x______x_x_x__x__xx__x).Insert(startIndex, _x_x__x____xxxx_x_xx___.__x__xx__x_xxx___xx____).Replace(removal, "");
                string converted = null;
                // The helper gets the marked text and a callback that receives an organizer;
                // converted is set only if the callback's lookup returns text.
                __x_x___xx__x_x_x__x___._x_x__x_x_x__x_x__xxx(markedText, true, organizer =>
                {
                    // Copies the same setting this method tests below, so the organizer works
                    // under the same mode as this sheet.
                    organizer.____xxx__xxx_xx__xxxx = __xx_xxxx___xxx_x_xxx_x_.____xxx__xxx_xx__xxxx;
                    string text = organizer.___xxxx_xxx_x____xx_x_x_(_xxx_xx_x__x__x__xxxx_xx, organizer._x_x__x___xx___xxx___xx_, out var handled, out var changed);
                    if (text != null)
                    {
                        // Replaces everything from the start of the selection's block up to the
                        // selection start with the returned text.
                        organizer.__xxxxxxxx___x_xxxxx_x_(text, new __x_xx_x_xx___x__x____xx(organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___, 0), organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, out changed, false);

                        __x_xx_x_xx___x__x____xx start, end;

                        organizer.____xx___xx_x_xxx___xx__.___x__xx_x___x_xxxxx____(organizer.____xx___xx_x_xxx___xx__.__xx____x______x___, true, out start, out end);

                        // converted is the organizer's text from start up to its selection start.
                        converted = organizer.____xx___xx_x_xxx___xx__.__x_xx_xxxx_x_xxxxx_____(start, organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, false);
                    }
                });
                if (converted != null)
                {
                    converted = converted.Replace(
                       _xxx_xx_xx__x_x__xxxxx__("þ", ""),
                       _xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_);


                    // The prefix is cut at blockStart and converted is appended there. With prefix
                    // length 14 and blockStart 10, the first 10 characters are kept and then
                    // converted follows.
                    result = prefix.Remove(blockStart);
                    result = result.Insert(blockStart, converted);
                    __xxx_xx___xxx____xx___x = true;
                    _x___x_____xx_x_x_x__xx_ = true;

                }
                // result is still null here if the callback produced nothing, and the flags then
                // remain false.
                return result;
            }

            // Under this setting the input is matched against four constants, and each branch maps
            // known prefixes to a replacement.
            if (__xx_xxxx___xxx_x_xxx_x_.____xxx__xxx_xx__xxxx)
            {

                if (_xxx_xx_x__x__x__xxxx_xx == _xxx_xx_xx__x_x__xxxxx__("æ", "cÁ#~Õ\u0019õq\u0008Ç"))
                {
                    // Escaped heading markers map to unescaped ones with one fewer hash, as the
                    // readable cases show: "\\#\\# " gives "# " and six escaped hashes give "#####
                    // ".
                    switch (prefix)
                    {
                        case "\\* ":
                            result = _xxx_xx_xx__x_x__xxxxx__("öÃ", "P\u008C\u0083|½");
                            break;

                        case "\\- ":
                            result = _xxx_xx_xx__x_x__xxxxx__("`t", "å/QæÚfæêb");
                            break;

                        case "\\+ ":
                            result = _xxx_xx_xx__x_x__xxxxx__("CO", "");
                            break;

                        case "\\> ":
                            result = _xxx_xx_xx__x_x__xxxxx__("Â$", "ôèy¥Åq¢[\u0091");
                            break;

                        case "\\# ":
                            result = _xxx_xx_xx__x_x__xxxxx__("µ½", "*|Z\u0095ê");
                            break;

                        case "\\#\\# ":
                            result = "# ";
                            break;

                        case "\\#\\#\\# ":
                            result = _xxx_xx_xx__x_x__xxxxx__("Î×Ø#", "\u000E¢õG^e34ñû)\u0093\\þ");
                            break;

                        case "\\#\\#\\#\\# ":
                            result = _xxx_xx_xx__x_x__xxxxx__("§¨±º\u0080", "O\u009Eí¨ÓMÂÖ¦");
                            break;

                        case "\\#\\#\\#\\#\\# ":
                            result = _xxx_xx_xx__x_x__xxxxx__("\u0011\u001Acdmu", "ÉëÛ\u00A0ÙA");
                            break;

                        case "\\#\\#\\#\\#\\#\\# ":
                            result = "##### ";
                            break;
                    }
                    // For a prefix with this three-character ending, the ending is swapped and the
                    // prefix is re-parsed, which can overwrite the switch result.
                    if (prefix.EndsWith(_xxx_xx_xx__x_x__xxxxx__("þ\u0087\u0090", "")))
                    {
                        prefix = prefix.Remove(prefix.Length - 3) + _xxx_xx_xx__x_x__xxxxx__("\u007Fx", "$¦ã¢ð\u0091/\u0086");

                        // The block type comes from the selection held by the object that supplies
                        // the setting, not from the parameter.
                        var blockType = _xxx___x_xxxx_xx_xxx__x_.__xxxx_x_xx___x_x_x_x_x_(__xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, __xx_xxxx___xxx_x_xxx_x_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, out _, false);

                        // An ordered-bullet block keeps the earlier result. Otherwise the result
                        // is the symbol, then the level, then a fixed suffix: a symbol "#" with
                        // level 2 gives "#2" and the suffix.
                        if (_xx_x__xx_x_xxxxx__x_xx.__x__x_x_xxxxx____x_xx__(prefix, out var len, out var level, out var after, out var mdSymbol) && blockType != ____xx_x_xxxx_x_xxx__x_.BulletOrdered)
                        {
                            result = $"{mdSymbol}{level}" + _xxx_xx_xx__x_x__xxxxx__("êë", "");
                        }
                    }
                }
                else if (_xxx_xx_x__x__x__xxxx_xx == _xxx_xx_xx__x_x__xxxxx__("ME", "\u0081yNÇ!^î1\u001D"))
                {
                    // Prefixes in the first group share one result and the second group another;
                    // any other prefix leaves result null.
                    if (prefix == _xxx_xx_xx__x_x__xxxxx__("Ñ¾»þò\u0090ëã", "6pÆ eàÌ\u0015-") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("( ¢ÕÍ", "D\u0092ÚÂþ") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("\u0011ddf\u0011\t", "") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("", "") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("ywog", "¯=^Ù©d\"KÓ0\u009A1") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("5@xvl", "ä\u0095õ¤ùXH['ñ"))
                    {
                        result = _xxx_xx_xx__x_x__xxxxx__("ËÍ", "¡\u008E³\u0003Áæ");
                    }
                    else if (prefix == _xxx_xx_xx__x_x__xxxxx__("", "Uëµ2\u0014cøX\u001B") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("DD^qi", "") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("ÿº¶\u008C§^", ""))
                    {
                        result = _xxx_xx_xx__x_x__xxxxx__("ÎÌ", "ÍcçÌ\u001Aé0Ç\tß");
                    }
                }
                else if (_xxx_xx_x__x__x__xxxx_xx == _xxx_xx_xx__x_x__xxxxx__("i\u0011", "Ða\u0008ú}\u009C(â3"))
                {
                    if (prefix == _xxx_xx_xx__x_x__xxxxx__("$R«\u00A0", "ªRo\u000C\u009Ai\u0092Ú") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("\u009Eæìå", "´²\u008F¼c]Ã") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("\u007Ft<J", "l;ñ¸\u0084)q") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("", "Ü\u009Eö+") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("¨Ð¾Æ\u008C", "-Å>T(l\u001B×\u0096") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("Ë³\u0088ð\u009E", "") ||
                       prefix == _xxx_xx_xx__x_x__xxxxx__("\u00ADÕ\\*R8", "B^?\u0012\nÓ"))
                    {
                        result = _xxx_xx_xx__x_x__xxxxx__("?4\r-", "\u0015}î\u0090¡»#çß\u0005H`2F\\");
                    }
                }
                else if (_xxx_xx_x__x__x__xxxx_xx == _xxx_xx_xx__x_x__xxxxx__("\u008Aù", "ÑÚ±x\u007F®ðJ¶Ø\u0019"))
                {
                    string brMarker = _xxx_xx_xx__x_x__xxxxx__("Í¼Ã\u0082", "");
                    // Only the end of prefix is compared; the length test keeps the slice from
                    // running on a prefix shorter than the marker.
                    if (prefix.Length >= brMarker.Length && prefix[^(brMarker.Length)..] == brMarker)
                    {
                        result = _xxx_xx_xx__x_x__xxxxx__("þÅ", "") + _x_x__x____xxxx_x_xx___._x_x_x__x_xx_xx_xxx__xxx + _xxx_xx_xx__x_x__xxxxx__("KR", "");
                    }
                }
            }
            else if (_xxx_xx_x__x__x__xxxx_xx == _xxx_xx_xx__x_x__xxxxx__("[", "*Jã\u00AD\u001AJNÛ;æÕ)bµ"))
            {
                // Same pattern for the case with the setting off: listed prefixes map to fixed
                // results, and others give null.
                if (prefix == _xxx_xx_xx__x_x__xxxxx__("¾»ù\u0089í", "ÙÜ\u0087V\u009B®8") ||
                   prefix == _xxx_xx_xx__x_x__xxxxx__("/[ß", "ÐâTl·\u009B\u0092¯r\"") ||
                   prefix == _xxx_xx_xx__x_x__xxxxx__("ï\u008Dý¹", "") ||
                   prefix == _xxx_xx_xx__x_x__xxxxx__("%6Fy", "") ||
                   prefix == _xxx_xx_xx__x_x__xxxxx__("2-", "\u0085Ú\nþ\u00AD,!lØ") ||
                   prefix == _xxx_xx_xx__x_x__xxxxx__("Ô\u00A0^", "`ÈÔö±dþá\u0088¬\u009F¨"))
                {
                    result = _xxx_xx_xx__x_x__xxxxx__("qC", "¢.\u0001\u008AÕ8è¬");
                }
                else if (prefix == _xxx_xx_xx__x_x__xxxxx__("V£ÑéÅ", "\u000CîµË<ÎGJF\u001A¥") ||
                   prefix == _xxx_xx_xx__x_x__xxxxx__("ÞôÎ", "\u0006*%0ÚC\u001D´\u0084RBÖu") ||
                   prefix == _xxx_xx_xx__x_x__xxxxx__("5G[w", "\u000B>k`ß"))
                {
                    result = _xxx_xx_xx__x_x__xxxxx__("ÌÎ", "p~Ì,ô");
                }
            }
            // Null means no rule matched for this input and prefix.
            return result;
        }

        /// <summary>
        /// The public entry always passes grouped as false and forwards the remaining arguments
        /// unchanged.
        /// </summary>
        public void __x_xx_x_x_____x__xx_x_(string __x___x____x____x_xxxxxx, __x_xx_x_xx___x__x____xx __x__x_xxxx_x______x__x, __x_xx_x_xx___x__x____xx _xxx_xx__xxxxxxxx_x_xx__, out bool _x___x___x__x__xx___, bool _x__x_x_x_x__xxx__xxx_xx = false)
        {
            __x_xx_x_x_____x__xx_x_(__x___x____x____x_xxxxxx, __x__x_xxxx_x______x__x, _xxx_xx__xxxxxxxx_x_xx__, out _x___x___x__x__xx___, _x__x_x_x_x__xxx__xxx_xx, false);
        }

        /// <summary>
        /// Replaces the text between start and end with text, editing only the part that differs.
        /// changed reflects only the insertion step.
        /// </summary>
        private void __x_xx_x_x_____x__xx_x_(string text, __x_xx_x_xx___x__x____xx start, __x_xx_x_xx___x__x____xx end, out bool changed, bool flag, bool grouped)
        {
            changed = false;
            var current = _xxx___x_xxxx_xx_xxx__x_.__x_xx_xxxx_x_xxxxx_____(start, end, false);
            // Identical text returns before the bracketing calls, leaving changed false.
            if (current == text)
            {
                return;
            }
            int prefixLength = __xx_x__xxx___x_xxxx__(current, text);

            // The suffix is measured on what follows the common prefix, so the two never overlap.
            // For "aa" to "aaa", the prefix is 2 and the suffix of "" against "a" is 0.
            int suffixLength = _xx_xxx_x_x_x__xx(current[prefixLength..], text[prefixLength..]);

            int insertLength, removeLength;
            // With nothing in common, the whole range is deleted and the whole text inserted.
            if (prefixLength > 0 || suffixLength > 0)
            {
                // For current "abcXdef" and text "abcYYdef": prefix 3 and suffix 3 give
                // insertLength 2 and removeLength 7+2-8=1, so only "X" becomes "YY".
                insertLength = Math.Max(0, text.Length - (prefixLength + suffixLength));
                removeLength = Math.Max(0, current.Length + insertLength - text.Length);

                text = text.Substring(prefixLength, insertLength);

                start = _xxx___x_xxxx_xx_xxx__x_.__xxx__x_xxx__x_____x__(start, prefixLength, false);
                // end is measured from the already shifted start, so these two assignments must
                // stay in this order.
                end = _xxx___x_xxxx_xx_xxx__x_.__xxx__x_xxx__x_____x__(start, removeLength, false);
            }

            // Paired with the call after the insertion, so the delete and insert happen between
            // them.
            _x__xxx_x_x_xxxxxxx__(_xxx_xx_xx__x_x__xxxxx__("¢\u009C\u008Adz{Bx\\_`\\0+/65\r\r#\u0019\u0011áè", "Ý\nÁBË'"), grouped);

            // An empty range skips deletion, making the edit a pure insertion.
            if (start != end)
            {

                _xxx___x_xxxx_xx_xxx__x_._xxxx_xx____xxxxxx__x__(start, end,

                    ___x_xx_____xxx___x__x_x,
                    out _,
                    flag);
            }

            // Insertion happens at start, which after deletion is where the removed text was. A
            // deletion with nothing inserted leaves changed false.
            if (text.Length > 0)
            {
                _xxx___x_xxxx_xx_xxx__x_._x___xxx_x__x_xx__x_x__(start, text,
                    ___x_xx_____xxx___x__x_x,
                    out _,
                    out changed,
                    flag);
            }
            _xx__xxx____xxxxx_x_x_xx(_xxx_xx_xx__x_x__xxxxx__("", "éõµñîÏ7\u001Ev¦w"));
        }

        /// <summary>
        /// Length of the common leading run: "abc" and "abd" give 2, a string that starts with the
        /// other gives the shorter length, and an empty string gives 0.
        /// </summary>
        private static int __xx_x__xxx___x_xxxx__(string first, string second)
        {
            int length = Math.Min(first.Length, second.Length);

            for (int i = 0; i < length; ++i)
            {
                if (first[i] != second[i])
                {
                    return i;
                }
            }

            return length;
        }
        /// <summary>
        /// Counts matching characters from the end using ^ indices: "xyz" and "ayz" give 2.
        /// </summary>
        private static int _xx_xxx_x_x_x__xx(string first, string second)
        {
            int length = Math.Min(first.Length, second.Length);

            for (int i = 0; i < length; ++i)
            {
                if (first[^(i + 1)] != second[^(i + 1)])
                {
                    return i;
                }
            }

            return length;
        }

        /// <summary>
        /// Saves the bitmap to a new file in the directory resolved for the current position, then
        /// inserts markup naming that file. Nothing happens when the setting is off or the position
        /// is plain.
        /// </summary>
        public void _xxxxx___xxxx_____x_xx__(SKBitmap __x_x_x_x______x_x_xx__x)
        {
            if (!__xx_xxxx___xxx_x_xxx_x_.__x_x_xx_xx___xxxx__xx_)
            {
                return;
            }

            var position = _x__x__x__xx_x_x____x__x._xxx_x___xx_x_x__xx__x_x;
            if (!_xxx___x_xxxx_xx_xxx__x_.__xx_xx__xx__xx_____x_xx || _xxx___x_xxxx_xx_xxx__x_._xxxxx_x__xx_x__xxxxx_xx(position.____xx_x_x_x_x__x_xxx___))
            {
                return;
            }

            // A new Guid per call makes each file name distinct: configured name, separator, guid,
            // separator, extension.
            var id = Guid.NewGuid();
            string extension = _x_xxx_xxx_x_x_x__x____.__xxx_x_x_x_x____x__xx__;
            string fileName = __xx_xxxx___xxx_x_xxx_x_._xxx___xx____xx_xx__x__ + _xxx_xx_xx__x_x__xxxxx__("|", "") + id + _xxx_xx_xx__x_x__xxxxx__("Ú", "") + extension;
            string path = Path.Combine(_xxx___x_xxxx_xx_xxx__x_._xxxxx_x_xxxx_____xx___x(position), fileName);

            // A save that throws is logged with code 6837, and the method returns before inserting
            // anything.
            try
            {
                __x_x___xx__x_x_x__x___.___xxx_x______x_x___xx__(__x_x_x_x______x_x_xx__x, path, _x_xxx_xxx_x_x_x__x____._x_x__xxx__xxx_xxxxx_xx_, _x_xxx_xxx_x_x_x__x____.__x__x__x_____x____x_x_x);
            }
            catch (Exception ex)
            {
                ___xxxxx_______xxx_____.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(
                    _xxx_xx_xx__x_x__xxxxx__("jRS--+v)\u000BK\u0001\u0018öâ®÷õ×ÇÐÈ\u009F¢¸¦²\u008C\u008EÐ\u0087\u009Fuyq5\u0002lHT[58:5\u000FRO", "\u00022_\u0098\tyÜê")
                    + ex),
                    6837);
                return;
            }

            // A save that did not throw but left no file is logged with code 6841 and also stops
            // here.
            if (!File.Exists(path))
            {
                ___xxxxx_______xxx_____.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(
                                _xxx_xx_xx__x_x__xxxxx__("'\t\u0006\u001A\u0018à«æö\u0080ÔÏÃÙã¨¸¬²\u0087\u009DÔ\u009Fvxxvx\u0006]UH6,pz~\u0001\u0003\u0016\t¡æàâ½ÁÓÛÊ´ç¯¡ü", "")
                                + path), 6841);
                return;
            }

            // The path is passed on only after the file is known to exist.
            _x_x_xx_xx_x___x_x___(path);

            // Markup carries the file name alone, not the combined path.
            string markup = _xxx_xx_xx__x_x__xxxxx__("p\u0003\u0002N", "Sû\u00ADT($®i¶¶^î\u001A") + fileName + _xxx_xx_xx__x_x__xxxxx__("j", "");

            // When this block test is true, one more string is placed in front of the markup.
            if (_xxx___x_xxxx_xx_xxx__x_.__xx_x___xxx_____x___xx(position.____xx_x_x_x_x__x_xxx___))
            {
                markup = _xxx_xx_xx__x_x__xxxxx__("\u000F", "") + markup;
            }
            _x_____xx_xxx__x________(markup, out _, out _, false);
        }
        /// <summary>
        /// Forwards the saved path to the settings object.
        /// </summary>
        private void _x_x_xx_xx_x___x_x___(string path)
        {
            __xx_xxxx___xxx_x_xxx_x_._xx_____xxxx_x__x_xxx(path);
        }

        /// <summary>
        /// Converts incoming text and inserts it at the current position, taking a plain or a rich
        /// path.
        /// </summary>
        public void __x___x__xx___x__x_____x(string _xx_xxxxxx_____xx__x_x_x, bool __x____x__xx_xxxxxx__x_x)
        {
            var position = _x__x__x__xx_x_x____x__x._xxx_x___xx_x_x__xx__x_x;
            // isPlain is decided once, from the position at entry, before any conversion.
            var isPlain = !_xxx___x_xxxx_xx_xxx__x_.__xx_xx__xx__xx_____x_xx || _xxx___x_xxxx_xx_xxx__x_._xxxxx_x__xx_x__xxxxx_xx(position.____xx_x_x_x_x__x_xxx___);

            // Each match is replaced by its first group wrapped between two fixed strings, and the
            // rest of the match is dropped.
            _xx_xxxxxx_____xx__x_x_x = _x__xxxxxxxxxxx__xxxx_xx.Replace(_xx_xxxxxx_____xx__x_x_x, match =>
            {
                string inner = match.Groups[1].Value;
                return _xxx_xx_xx__x_x__xxxxx__("", "\u0090\u0003}2") + inner + _xxx_xx_xx__x_x__xxxxx__("!4", "\u0081\u008F8¹Àßö");
            });

            string converted = Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x_x_xx_x____x_x__x____x._xxx_x___xx_xxx__xxx_x(_xx_xxxxxx_____xx__x_x_x, false, false, __x____x__xx_xxxxxx__x_x);

            // The extra cleanup runs only when the input, after the wrapping step, contains this
            // string followed by a constant.
            if (_xx_xxxxxx_____xx__x_x_x.Contains(_xxx_xx_xx__x_x__xxxxx__("\rWW#:#j|", "") + _x_x__x____xxxx_x_xx___.__x__x_x__xxx_xxx_xx_x))
            {
                converted = converted.Replace(_xxx_xx_xx__x_x__xxxxx__("\u00A0¾", "\u008FPïÝÊ\u0081Axª"), _xxx_xx_xx__x_x__xxxxx__("\u000C", ";]¹³U"));
                // Text inside each match is swapped for a placeholder that is resolved only after
                // the next two replacements have run.
                converted = _x___xxx_xxx_____x_xx_xx.Replace(converted, match =>

                match.Value.Replace(_xxx_xx_xx__x_x__xxxxx__("\r\u0004", "ÏüÓf\u008C"), _x_xx____xx_xxxx__xxxx_));

                converted = converted.Replace(_xxx_xx_xx__x_x__xxxxx__("ö\u000E", "t\u009Eûí\nTãõ¼ë"), _xxx_xx_xx__x_x__xxxxx__("Z", "7c$\u0091\u0014"));
                converted = converted.Replace(_xxx_xx_xx__x_x__xxxxx__(" \u000F\u00185xm", ""), _xxx_xx_xx__x_x__xxxxx__("1|i", "¨cÍaK4\u0085hA¤"));
                converted = converted.Replace(_x_xx____xx_xxxx__xxxx_, _xxx_xx_xx__x_x__xxxxx__("}t", ""));
            }

            // Each match's first group is URL-decoded, parsed as JSON, and replaced by its
            // Expression between two fixed strings.
            converted = ____xxxx__xx_xxxxx__x___.Replace(converted, match =>
            {
                _____x__x__x_xxx____xx on = JsonConvert.DeserializeObject<_____x__x__x_xxx____xx>(WebUtility.UrlDecode(match.Groups[1].Value));
                return _xxx_xx_xx__x_x__xxxxx__("\u000B\u0012", "") + on.Expression + _xxx_xx_xx__x_x__xxxxx__("ÎÕ", "!\u009E÷3)-_ÛÂ");
            }
            );

            // Plain text always gets this conversion, while rich text is converted only when the
            // format flag is on.
            if (isPlain)
            {

                converted = ___xx__xxx__xx________xx(converted);
            }
            else if (_x_xxx_xxx_x_x_x__x____.__x___x_x____x__xxx___x_)
            {

                converted = _xxxxx_x___xxx__xx____(converted, position);
            }

            List<_xxxx_xxxx_xxx__x_xx_xxx> images = null;

            // Plain text passes through one more conversion, and rich text is used as it is.
            string markup = isPlain ?
                __x_x___xx__x_x_x__x___.__x_x_x_x_x_xx__xxxx__(converted, true, false)
                    : converted;

            // Images are only looked for in rich mode, so plain text always ends in the insertion
            // branch.
            if (!isPlain)
            {
                images = __x_x___xx__x_x_x__x___.___xx_xxxx_xxxx_x__x__x_(markup);
            }

            // Any non-null list, even an empty one, goes to the image handler, and the markup is
            // then not inserted.
            if (images != null)
            {
                _____xxx_xxxx____xx___xx(images);
            }
            else
            {

                // The string overload of the bitmap method's name inserts the markup.
                _xxxxx___xxxx_____x_xx__(markup, false);
            }
        }
    }
}
