/*
 * Works out the text to insert for a keystroke at the caret, rewrites a range with a minimal edit,
 * saves pasted bitmaps as attachment files and inserts a reference to them, and turns pasted
 * source text into either parsed blocks or plain inserted text. The keystroke method reads the
 * caret line, and either re-formats the whole paragraph through a temporary organizer or matches
 * the keystroke and line prefix against fixed cases. The replace path trims a shared prefix and
 * suffix before deleting and inserting, and brackets the edit with a pair of calls. Both paste
 * methods end the same way: parsed blocks go to _x_x__xx_____xx_____x__x, otherwise the text goes
 * to ___xxx___x_xxx_______.
 */
namespace Ixlerio.__xxxxx__x______x____xx
{
    using Ixlerio._xxx_x__xxx___x___x_xxx;
    using Newtonsoft.Json;
    using SkiaSharp;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text.RegularExpressions;
    using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;

    public partial class ___x__x_x__xx_x__x_xxx_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns replacement text for inputText, or null when nothing applies. isHandled and
        /// isFormatted are set to true only in the paragraph re-format branch. The early return
        /// hands back the caret line's prefix, not null, with both flags left false.
        /// </summary>
        internal string _x____x__x_xxx_x_____xx(string inputText, __x__x___x_xxxxx_xxx__x_ selection, out bool isHandled, out bool isFormatted)
        {
            string convertedText;
            // Takes the caret line's text up to the caret column. Substring throws if that column
            // is past the end of the line.
            string linePrefix = _x___x__xx_xxxx__x__x_.__x_xxxx_xx_xxx__x_x___(selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx).Substring(0, selection._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx);
            isHandled = false;
            isFormatted = false;
            string result = null;
            if (!_x___x__xx_xxxx__x__x_._____xxx_x___x_xxx_xxxx || _x___x__xx_xxxx__x__x_._x_xx_x__x__xx_x_x_xx_(selection._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx))
                return linePrefix;
            if (_x___x__xx_xxxx__x__x_._x__xxxxxx_x___x____x___(selection._xx_x_xx____xx_____x__x_, selection._x__xxxxx_xxxxxxx_xx))
            {
                int paragraphStart;
                string lineBreak;
                // paragraphStart and lineBreak come back from this call and are used below as the
                // paragraph's offset and the separator to strip.
                string paragraphText = _x___x__xx_xxxx__x__x_._xx_xx_xx_x__x___x_x_x_(selection._xx_x_xx____xx_____x__x_, true, out paragraphStart, out lineBreak);
                // Both offsets are relative to the paragraph start, so they index into
                // paragraphText and not into the line.
                int caretOffset = selection._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx - paragraphStart;
                int anchorOffset = selection._x__xxxxx_xxxxxxx_xx._x____xx_xx___x___x__xxx - paragraphStart;
                // Marker strings go in at the anchor and caret offsets so the organizer can
                // recover the selection. Line breaks are removed afterwards, so the markers are
                // placed against the original offsets.
                string markedText = paragraphText.Insert(anchorOffset, _xx_____xxxxxxx__x_xxx.___xxxx_xx____x_xxx_xxx).Insert(caretOffset, _xx_____xxxxxxx__x_xxx.__xxxxxxx_x_x_x__xx_x_xx).Replace(lineBreak, "");
                convertedText = null;
                // The callback writes into the captured convertedText. If the organizer's
                // formatter returns null, convertedText stays null and this method returns null
                // with both flags false.
                ___x_xxx____xx______xx__.__xxx__x__xx_x__x__x(markedText, true, delegate (IIxlerioOrganizer organizer)
                {
                    // Copies this sheet's flag onto the organizer so its formatting follows the
                    // same mode as the branch below.
                    organizer.__x___xx__x____xx_xxxxx = __xx__xxx___x__x_xx_x___.__x___xx__x____xx_xxxxx;
                    string formattedText;
                    bool innerHandled, innerFormatted;
                    formattedText = organizer.___xxx_x_xx___x_xx_xx_x_(inputText, organizer._x_x__xxxxxxx_x__xx__x__, out innerHandled, out innerFormatted);
                    if (formattedText != null)
                    {
                        // Applies the formatted text at column 0 of the organizer's caret line, up
                        // to the caret. The position for reading the result back is then taken
                        // from the organizer's range.
                        organizer.__x_xx_xxxx__xx_xx_x___(formattedText, new __xx___xxxx____x_x_xx_x_(organizer._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx, 0), organizer._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, out innerFormatted, false);
                        __xx___xxxx____x_x_xx_x_ startPosition, endPosition;
                        organizer._xx_x_x__xxx_x___xxx_x__._x_xx__x_x__xx_xx_xxx_x(organizer._xx_x_x__xxx_x___xxx_x__._x____xx__x__x_xxxxxxx_x, true, out startPosition, out endPosition);
                        // Reads the organizer's text from the computed start up to its caret. This
                        // is the re-formatted paragraph that is spliced back in.
                        convertedText = organizer._xx_x_x__xxx_x___xxx_x__.__xx___x_xx____xxxxx___x(startPosition, organizer._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, false);
                    }
                });
                if (convertedText != null)
                {
                    convertedText = convertedText.Replace(___xxx__xx_xxxx___x_xxx("\u00AD", "Ýª=áÎ02ÌËrü"), _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx);
                    // Cuts the line prefix at paragraphStart and appends the converted text. For
                    // example, prefix "abcdef", paragraphStart 2 and converted "XY" give "abXY".
                    // Remove throws if paragraphStart exceeds the prefix length.
                    result = linePrefix.Remove(paragraphStart);
                    result = result.Insert(paragraphStart, convertedText);
                    isHandled = true;
                    isFormatted = true;
                }
                return result;
            }
            // Only while this flag is set is the table of keystroke and prefix cases used.
            // Otherwise only the single input in the else branch is checked.
            if (__xx__xxx___x__x_xx_x___.__x___xx__x____xx_xxxxx)
            {
                if (inputText == ___xxx__xx_xxxx___x_xxx("3", "LÒÞ\u0015PéZ®$\u000BÅ©\u0001"))
                {
                    // The comparison is exact on the whole prefix, such as escaped bullet markers
                    // and one to six escaped "#" signs each followed by a space. A prefix with no
                    // matching case leaves result null.
                    switch (linePrefix)
                    {
                        case "\\* ":
                            result = ___xxx__xx_xxxx___x_xxx("_\\", "{,´\u0019\u0002Jª");
                            break;
                        case "\\- ":
                            result = ___xxx__xx_xxxx___x_xxx("+-", "3Àa°}^úSJ÷xY");
                            break;
                        case "\\+ ":
                            result = ___xxx__xx_xxxx___x_xxx("V¤", "\u0097OW?");
                            break;
                        case "\\> ":
                            result = ___xxx__xx_xxxx___x_xxx("§\u0080", "\u00ADs\u001A^þ\u009BB¿)4");
                            break;
                        case "\\# ":
                            result = ___xxx__xx_xxxx___x_xxx("ìö", "RhÃQÌJ");
                            break;
                        case "\\#\\# ":
                            result = ___xxx__xx_xxxx___x_xxx("\u009Eçë", "_\u001C0\u0012kQÓ");
                            break;
                        case "\\#\\#\\# ":
                            result = ___xxx__xx_xxxx___x_xxx("", ".Ð®vCs|\u0004D\u0007");
                            break;
                        case "\\#\\#\\#\\# ":
                            result = ___xxx__xx_xxxx___x_xxx("øÁÊÓ×", "");
                            break;
                        case "\\#\\#\\#\\#\\# ":
                            result = ___xxx__xx_xxxx___x_xxx("enwxAI", "");
                            break;
                        case "\\#\\#\\#\\#\\#\\# ":
                            result = ___xxx__xx_xxxx___x_xxx("ajst}FL", "Z¡¼\u0089\u0081ïc");
                            break;
                    }
                    // When the prefix has this ending, its last three characters are replaced and
                    // the line is parsed as a list item. Its result replaces the switch result
                    // only when parsing succeeds and the list type is not BulletOrdered.
                    if (linePrefix.EndsWith(___xxx__xx_xxxx___x_xxx("¯Ô\"", "¤ÊJ:mü\u0001")))
                    {
                        linePrefix = linePrefix.Remove(linePrefix.Length - 3) + ___xxx__xx_xxxx___x_xxx("Q¦", "ybs0\u0092");
                        ____x_xxxxxx___x__xxxx listDetails;
                        // The list type comes from the caret and anchor of
                        // __xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__, not from the
                        // selection parameter.
                        __x_____________xxxxxxx_ listType = _x___x__xx_xxxx__x__x_._xx__xx_xxxx__xx__xx_x__(__xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, __xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx, out listDetails, false);
                        int level, number, indent;
                        string marker;
                        if (_x_x_x__xxxx_xx__x_x____.______xxxx_x__x_xxxxxxx_(linePrefix, out level, out number, out indent, out marker) && listType != __x_____________xxxxxxx_.BulletOrdered)
                        {
                            // Joins the parsed marker and number, then appends a fixed string. For
                            // example, a marker m with number 4 yields "m4" followed by that
                            // string.
                            result = string.Concat($"{marker}{number}", ___xxx__xx_xxxx___x_xxx("w@", ""));
                        }
                    }
                }
                else if (inputText == ___xxx__xx_xxxx___x_xxx("\u008C\u008A", "0Ð\u001F°¼þ¾e\u0093\u0014\r??§+"))
                {
                    // The groups of prefixes are checked in order. The first matching group sets
                    // result, and a prefix in no group leaves it null.
                    if (linePrefix == ___xxx__xx_xxxx___x_xxx("", "\u0093ÝZZ:¡S") || linePrefix == ___xxx__xx_xxxx___x_xxx("", "") || linePrefix == ___xxx__xx_xxxx___x_xxx(",OA\u0001tr", "") || linePrefix == ___xxx__xx_xxxx___x_xxx("C\u000C\rh`\u001E\u0014", "/°ª\u0094\nx'") || linePrefix == ___xxx__xx_xxxx___x_xxx("øðîä", "Mp\u0011Õ&H\nC\u0092í") || linePrefix == ___xxx__xx_xxxx___x_xxx("", ""))
                    {
                        result = ___xxx__xx_xxxx___x_xxx("5?", "");
                    }
                    else if (linePrefix == ___xxx__xx_xxxx___x_xxx("@\t\nmcG\u001A\u0010", "\u000B\u0082t\u001ABn_") || linePrefix == ___xxx__xx_xxxx___x_xxx("³\u00AD\u0085YQ", "") || linePrefix == ___xxx__xx_xxxx___x_xxx("", "d¦û¸\u008F\u0095YUÑ"))
                    {
                        result = ___xxx__xx_xxxx___x_xxx("\u0096ä", "Ìzë\u008A \u0015ÏëÎoG");
                    }
                }
                else if (inputText == ___xxx__xx_xxxx___x_xxx("\u0014b", ""))
                {
                    if (linePrefix == ___xxx__xx_xxxx___x_xxx("#«\u00A0¹", "ú¼&¡\u0013öù\u0004§½¨") || linePrefix == ___xxx__xx_xxxx___x_xxx("*R81", "") || linePrefix == ___xxx__xx_xxxx___x_xxx("²\u008Bñ\u0099", "½ìï\u00055\u0015") || linePrefix == ___xxx__xx_xxxx___x_xxx("¶Ü¤-*", "\u0015&ÕÙf\u0091") || linePrefix == ___xxx__xx_xxxx___x_xxx("\nr\u0018`n", "\u0012¸ãx»·5Fo\u008BH7") || linePrefix == ___xxx__xx_xxxx___x_xxx("\u001Fg|\u0004r", "T\u009C))") || linePrefix == ___xxx__xx_xxxx___x_xxx("^$L:B\u0008", "[\u000Cá¸Âq%|ì\u008F"))
                    {
                        result = ___xxx__xx_xxxx___x_xxx("´\u008D\u008A¤", "");
                    }
                }
                else if (inputText == ___xxx__xx_xxxx___x_xxx("Ñ°", ""))
                {
                    string suffix = ___xxx__xx_xxxx___x_xxx("\u0096õ\u0084û", "\u001C_©¥");
                    // Checks the ending by length and substring equality, which compares
                    // characters ordinally. A prefix shorter than the suffix cannot match.
                    if (linePrefix.Length >= suffix.Length && linePrefix.Substring(linePrefix.Length - suffix.Length, suffix.Length) == suffix)
                    {
                        result = ___xxx__xx_xxxx___x_xxx("üû", "G×ÊîÏê&¥âµ³\u0081") + _xx_____xxxxxxx__x_xxx._xxxx_x_xxx_xxx_xx_xxxx_ + ___xxx__xx_xxxx___x_xxx("óú", "");
                    }
                }
            }
            else if (inputText == ___xxx__xx_xxxx___x_xxx("§", "ç\u008BG@\u00A0\u00119ÃüÎ"))
            {
                if (linePrefix == ___xxx__xx_xxxx___x_xxx("àñ\u0083ÿ»", "GúH@Ã") || linePrefix == ___xxx__xx_xxxx___x_xxx("b`\u001A", "") || linePrefix == ___xxx__xx_xxxx___x_xxx("É«×£", "¢v0\u00A0Ái\u0084\u0080È9»$Äd") || linePrefix == ___xxx__xx_xxxx___x_xxx("{x\u0004;", "¡Æ\u0019Ïû¡ÙNEqÐê") || linePrefix == ___xxx__xx_xxxx___x_xxx("\u00AD\u00A0", "·n®\"mJ\u0003äb\u0006i'") || linePrefix == ___xxx__xx_xxxx___x_xxx("%WN", ""))
                {
                    result = ___xxx__xx_xxxx___x_xxx("Ð%", "ùµÏ~\u0090\u0018kiA\u00AD");
                }
                else if (linePrefix == ___xxx__xx_xxxx___x_xxx("Ð\"RhJ", "") || linePrefix == ___xxx__xx_xxxx___x_xxx("\u009A°\u0092", "") || linePrefix == ___xxx__xx_xxxx___x_xxx("\u000EnD\u001E", ""))
                {
                    result = ___xxx__xx_xxxx___x_xxx("\0\u0012", "\u0090*±¾o\u0083");
                }
            }
            // Null here tells the caller that the keystroke has no special replacement.
            return result;
        }

        /// <summary>
        /// Public entry to ReplaceTextCore with mergeUndo set to false.
        /// </summary>
        public void _x_____x__x__x__xx__(string text, __xx___xxxx____x_x_xx_x_ startPosition, __xx___xxxx____x_x_xx_x_ endPosition, out bool textChanged, bool silent = false)
        {
            ReplaceTextCore(text, startPosition, endPosition, out textChanged, silent, false);
        }

        /// <summary>
        /// Replaces the text between the two positions with text, editing only the part that
        /// differs. If the current text already equals text, it returns with textChanged false and
        /// makes neither bracketing call.
        /// </summary>
        private void ReplaceTextCore(string text, __xx___xxxx____x_x_xx_x_ startPosition, __xx___xxxx____x_x_xx_x_ endPosition, out bool textChanged, bool silent, bool mergeUndo)
        {
            textChanged = false;
            string currentText = _x___x__xx_xxxx__x__x_.__xx___x_xx____xxxxx___x(startPosition, endPosition, false);
            if (currentText == text)
                return;
            // For example, current "hello world" and new "hello there world" share a 6-character
            // prefix "hello ". The suffix check on the remainders, "world" and "there world",
            // gives 5.
            int prefixLength = CommonPrefixLength(currentText, text);
            // The suffix is measured on the remainders after the prefix, so the prefix and suffix
            // never overlap.
            int suffixLength = CommonSuffixLength(currentText.Substring(prefixLength), text.Substring(prefixLength));
            int insertedLength, replacedLength;
            // With no shared prefix or suffix, the whole range is deleted and the whole text
            // inserted.
            if (prefixLength > 0 || suffixLength > 0)
            {
                // In the example, the inserted length is 17 − (6 + 5) = 6, so "there " is
                // inserted, and the replaced length is 11 + 6 − 17 = 0, a pure insertion.
                insertedLength = Math.Max(0, text.Length - (prefixLength + suffixLength));
                replacedLength = Math.Max(0, currentText.Length + insertedLength - text.Length);
                text = text.Substring(prefixLength, insertedLength);
                startPosition = _x___x__xx_xxxx__x__x_._xx___x_xx___x_x_xxxx_x(startPosition, prefixLength, false);
                // The end is derived from the already moved start, so it spans exactly
                // replacedLength characters.
                endPosition = _x___x__xx_xxxx__x__x_._xx___x_xx___x_x_xxxx_x(startPosition, replacedLength, false);
            }
            // Opens a bracket around the edit, taking mergeUndo. It is paired with the call after
            // the edit, and both run only when the text differs.
            _xxx_xx_xxx_xx__xx____xx(___xxx__xx_xxxx___x_xxx("æ\u0081E|v\u0014 HssþÓó·\u0005ú×¬º\"I\u0006ö", "Z\u0084Ñ'\u0093¤³\nõ|N¶\u0002\u000Cêu1Ó"), mergeUndo);
            bool modified;
            // Deletion runs only for a non-empty range and insertion only for non-empty text.
            // textChanged is set only by the insertion call, so a pure deletion leaves it false.
            if (startPosition != endPosition)
            {
                _x___x__xx_xxxx__x__x_.__xx_xxx__xxxxxxx_x_x__(startPosition, endPosition, ___xx___x_x___xx_xxxx_, out modified, silent);
            }
            if (text.Length > 0)
            {
                _x___x__xx_xxxx__x__x_.__x_xxxx____x__x__xx__x_(startPosition, text, ___xx___x_x___xx_xxxx_, out modified, out textChanged, silent);
            }
            _______x_xxx____x_xx___(___xxx__xx_xxxx___x_xxx("¢þÕê;Ÿgé~k\u00AD", ""));
        }

        /// <summary>
        /// Counts matching leading characters by ordinal char comparison. It returns the shorter
        /// length when one string starts with the other, and 0 when either is empty.
        /// </summary>
        private static int CommonPrefixLength(string first, string second)
        {
            int limit = Math.Min(first.Length, second.Length);
            for (int index = 0; index < limit; index++)
            {
                if (first[index] != second[index])
                    return index;
            }
            return limit;
        }

        /// <summary>
        /// Counts matching trailing characters, walking both strings from their last index. It
        /// returns the shorter length when one ends with the other.
        /// </summary>
        private static int CommonSuffixLength(string first, string second)
        {
            int limit = Math.Min(first.Length, second.Length);
            for (int index = 0; index < limit; index++)
            {
                if (first[first.Length - 1 - index] != second[second.Length - 1 - index])
                    return index;
            }
            return limit;
        }
        /// <summary>
        /// Stores the bitmap as a uniquely named file beside the caret position's document and
        /// inserts text that refers to it. It does nothing if the sheet flag is off or the caret
        /// line fails the check.
        /// </summary>
        public void ___xxx___x_xxx_______(SKBitmap bitmap)
        {
            if (!__xx__xxx___x__x_xx_x___._x_xx_x__xxx___x__xx_x_)
                return;
            __xx___xxxx____x_x_xx_x_ position = _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x;
            if (!_x___x__xx_xxxx__x__x_._____xxx_x___x_xxx_xxxx || _x___x__xx_xxxx__x__x_._x_xx_x__x__xx_x_x_xx_(position._xxx_x_x_x_x_xxx____xx))
                return;
            Guid id = Guid.NewGuid();
            string extension = _____x__x__x_x_xxxxxx_x.______x_xxx__x_xxx__x;
            // The name joins a prefix field, a separator, a new GUID, another separator and the
            // extension, so repeated pastes do not reuse a name.
            string fileName = string.Concat(new string[]
            {
            __xx__xxx___x__x_xx_x___._xxxxxxxx_xxx__xx__xx_xx,
            ___xxx__xx_xxxx___x_xxx("ê", "«{n0«M\u00104;Q\u0011"),
            $"{id}",
            ___xxx__xx_xxxx___x_xxx("ý", "8¼dz³\u0097láy\tK"),
            extension
            });
            // The folder comes from the caret position, and only fileName, not the full path, goes
            // into the inserted text.
            string filePath = Path.Combine(_x___x__xx_xxxx__x__x_.____xx___x_xxxx_xxxxx(position), fileName);
            try
            {
                ___x_xxx____xx______xx__.____x__x__x_xx__x__xxx_x(bitmap, filePath, _____x__x__x_x_xxxxxx_x._x_____x____x__x___x__xx, _____x__x__x_x_xxxxxx_x.___x__x_x___x_xxx_xx);
            }
            catch (Exception ex)
            {
                // A save exception is logged with code 6837 and the paste stops before any
                // attachment or text is added.
                __x_x__x__xx_xx_x____xxx._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___xxx__xx_xxxx___x_xxx("gIFZX k&6@\u0014\u000F\u0003\u0019£èøìòÇÝ\u0094ß·»¹¹¹Å\u009C\u0092\u0089vl>7[]OVJ5! 8gD", "@\u0090ÖyÍ\u0018") + $"{ex}", Array.Empty<object>()), 6837);
                return;
            }
            // A save that returns without error but leaves no file is logged with code 6841 and
            // also stops.
            if (!File.Exists(filePath))
            {
                __x_x__x__xx_xx_x____xxx._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___xxx__xx_xxxx___x_xxx("wYV*(0{\u0016\u0006P\u0004\u001Fóé³øÈÜÂ×Íä¯§«\u0089\u0089\u0089Õ\u008Cexf|\0\n\u000EQS&9q60\u0012M\u0011\u0003ëúä·ÿÑ\u008C", "%U/\u0087è\u0018") + filePath, Array.Empty<object>()), 6841);
                return;
            }
            AddAttachmentFile(filePath);
            string imageText = ___xxx__xx_xxxx___x_xxx("÷\u0086¹Ã", ")ÖßöÓ+") + fileName + ___xxx__xx_xxxx___x_xxx("\u0012", "Ç·ðÊ\u001E\u000132c");
            // An extra leading string is prepended when this check on the caret line holds.
            if (_x___x__xx_xxxx__x__x_.___x_x__x__x___xxxxxxxxx(position._xxx_x_x_x_x_xxx____xx))
            {
                imageText = ___xxx__xx_xxxx___x_xxx("\u008C", "") + imageText;
            }
            bool isHandled, isFormatted;
            // The insertion's handled and formatted results are not used.
            __xx__xxxxxx_x___xx_x__x(imageText, out isHandled, out isFormatted, false);
        }

        private void AddAttachmentFile(string filePath)
        {
            __xx__xxx___x__x_xx_x___._____x__xxxx__x_xx___x_(filePath);
        }

        /// <summary>
        /// Converts pasted source text into editor content. A non-plain caret line gets block
        /// parsing; a plain one gets text conversion.
        /// </summary>
        public void ____x_x_x_x_x__x_xxx_(string sourceText, bool keepFormatting)
        {
            __xx___xxxx____x_x_xx_x_ position = _x_xxxxx_x__x_xx______xx.____x___xxxxx_x_____x_x;
            // Same test as the early returns in the other methods, inverted so that plain means
            // the rich path is unavailable.
            bool isPlain = !_x___x__xx_xxxx__x__x_._____xxx_x___x_xxx_xxxx || _x___x__xx_xxxx__x__x_._x_xx_x__x__xx_x_x_xx_(position._xxx_x_x_x_x_xxx____xx);
            // Each regex match is rewritten as its first group wrapped between two fixed strings.
            sourceText = _x_x_x___xxx_x_____x_x_x.Replace(sourceText, (Match match) =>
            {
                string code = match.Groups[1].Value;
                return ___xxx__xx_xxxx___x_xxx("\u001FC\\_\u001F5?7f@", "±x\u009B]") + code + ___xxx__xx_xxxx___x_xxx(".-", "&\u009FOöÎr¹Ð>");
            });
            string markdown = Ixlerio.___x_x_x___x____xx_x__x._x_xx____x_x_xx_xxxx__._x___x_x_xx_x__x_x__x(sourceText, false, false, keepFormatting);
            // This clean-up runs only when the source contains the built marker.
            if (sourceText.Contains(___xxx__xx_xxxx___x_xxx("S\u0019íéüå\u00A0\u0086", "EPÂ\u001Bb®\u0007?Î8$\u008B") + _xx_____xxxxxxx__x_xxx._xx_xxxxx__xx_xx_xxx_xx_))
            {
                markdown = markdown.Replace(___xxx__xx_xxxx___x_xxx("\u0080\u009E", "äf±\u0090ÁaÏØ"), ___xxx__xx_xxxx___x_xxx("\"", "ÆÄp,¾Å\u0083»"));
                // Inside each regex match, a fixed string is swapped for the placeholder
                // _x___x__x__x_xxxxx____x. The two replacements that follow run while those pieces
                // still hold the placeholder, and the last one swaps it out.
                markdown = __xx_____x___xxxx___xx__.Replace(markdown, (Match match) =>
                {
                    return match.Value.Replace(___xxx__xx_xxxx___x_xxx("XS", "¯ÂÕ\nÆ"), _x___x__x__x_xxxxx____x);
                });
                markdown = markdown.Replace(___xxx__xx_xxxx___x_xxx("'>", ""), ___xxx__xx_xxxx___x_xxx("Ó", "\u001C\u00A0\u000C\u0011Ì*yÚ"));
                markdown = markdown.Replace(___xxx__xx_xxxx___x_xxx("¯\u0092\u0093°ÿè", ""), ___xxx__xx_xxxx___x_xxx("ÔÛÌ", ""));
                markdown = markdown.Replace(_x___x__x__x_xxxxx____x, ___xxx__xx_xxxx___x_xxx("\u0013*", ""));
            }
            markdown = ___xx_x_xx__x__xx__x_.Replace(markdown, (Match match) =>
            {
                // Group 1 is URL-decoded and parsed as JSON. Invalid JSON makes JsonConvert throw
                // out of Replace, and the literal "null" yields a null mathData.
                _x_xxx_xx__xxxxx__x__x__ mathData = JsonConvert.DeserializeObject<_x_xxx_xx__xxxxx__x__x__>(WebUtility.UrlDecode(match.Groups[1].Value));
                return ___xxx__xx_xxxx___x_xxx("@O", "\u009Flíjý'&<µ") + mathData.Expression + ___xxx__xx_xxxx___x_xxx("ÏÖ", "&BÆ¼«n\tøLµ#");
            });
            // Plain lines go through one conversion. Rich lines go through the position-aware one
            // only when the static flag is set, and are left as they are otherwise.
            if (isPlain)
                markdown = _x_x_x_xxxxxx___x__xx__(markdown);
            else if (_____x__x__x_x_xxxxxx_x.__xx__x___xx__x___xx_)
                markdown = _x_x__xx_x__xxxxxxx__x_x(markdown, position);
            List<__x_x_xxxxx_xxx___xx__xx> blocks = null;
            string text;
            // On the plain path blocks stays null, so the converted text is inserted with
            // keepFormatting false.
            if (isPlain)
                text = ___x_xxx____xx______xx__._x__xxxx__xx_x_xxxxx_x(markdown, true, false);
            else
            {
                text = markdown;
                blocks = ___x_xxx____xx______xx__.__x____xxxx_xxx_xxxx__(text);
            }
            // If block parsing returns null, the markdown string is inserted as text instead.
            if (blocks != null)
            {
                _x_x__xx_____xx_____x__x(blocks);
            }
            else
            {
                ___xxx___x_xxx_______(text, false);
            }
        }

        /// <summary>
        /// Pastes text, trying block parsing only when the flag is set, the text is not simple
        /// single-line content, and the check on the caret line holds.
        /// </summary>
        public void _x__xxx_xx___x_xxx__xxxx(string text, bool keepFormatting)
        {
            _xx__xxx_x__xx_xx__x__x(text, out bool isSimple, out bool hasBreak, out string[] lines, out int lineCount);
            // Simple text with no break is inserted directly rather than parsed.
            bool pasteAsText = isSimple && !hasBreak;
            List<__x_x_xxxxx_xxx___xx__xx> blocks = null;
            if (__xx__xxx___x__x_xx_x___.__x___xx__x____xx_xxxxx && !pasteAsText && _x___x__xx_xxxx__x__x_.___x___xx______x____xx__(__xx__xxx___x__x_xx_x___._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_))
            {
                blocks = ___x_xxx____xx______xx__.__x____xxxx_xxx_xxxx__(text);
            }
            if (blocks != null)
            {
                _x_x__xx_____xx_____x__x(blocks);
            }
            else
            {
                // Falls back to text insertion, passing keepFormatting through.
                ___xxx___x_xxx_______(text, keepFormatting);
            }
        }
    }
}
