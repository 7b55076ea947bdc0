/*
 * Handles text arriving at the caret. The first method decides, from what was just typed and the
 * caret line up to the caret, whether to return replacement text. It gets that text in one of two
 * ways: by running an inner call on a temporary organizer built from the surrounding block, or by
 * matching the line against fixed prefixes. The insert methods first trim a range replacement down
 * to the part that differs, then delete and insert only that middle. The bitmap and string entry
 * points turn input into markup, HTML or parsed blocks and hand it to shared insertion methods.
 * They take a plain path when a flag is off or the caret line passes a check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using SkiaSharp;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.Net;

namespace Ixlerio.______xxxx_xx__xx_x____
{
    public partial class ___x__xxx__xxxx_____xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns replacement text built from the caret line, or null when no rule applies.
        /// handled and replacedBlock become true only on the block path, and only when the
        /// temporary organizer produced a conversion.
        /// </summary>
        internal string _x___x__x____x____x__x_(string typedText, RemarkRange range, out bool handled, out bool replacedBlock)
        {
            string converted;


            // lineText is the caret line cut at the caret column, so a caret at column 3 of `\#
            // abc` gives `\# `. Every rule below compares against this prefix, never against text
            // after the caret.
            string lineText = _xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(range._xx___xxxx__x_______x_x.__xx____xx______x__x____).Substring(0, range._xx___xxxx__x_______x_x._xx_xx_xx_xx_xx_x__x_);
            handled = false;
            replacedBlock = false;
            string result = null;


            // When the flag is off or the caret line passes this check, the prefix itself is
            // returned with both out flags still false, before any rule runs.
            if (!_xx_xxxxxxx__x___x___x_._x_xxx_xx_x_x__xx_xx__xx || _xx_xxxxxxx__x___x___x_._____xx__x___x___xxx_x(range._xx___xxxx__x_______x_x.__xx____xx______x__x____))
            {
                return lineText;
            }

            // Block path: taken when the check on the caret and anchor positions holds. It always
            // ends in a return, so the prefix rules below never run for it.
            if (_xx_xxxxxxx__x___x___x_._x___xx___xx_x_xxxxxx_(range._xx___xxxx__x_______x_x, range._xx_x_xx___xxxx__xxxxx__))
            {
                int blockStart;
                string marker;
                // blockStart is in the same column units as the caret, since it is subtracted from
                // caret columns and later used to cut lineText.
                string blockText = _xx_xxxxxxx__x___x___x_._xx__xxx___xx_xxxx___(range._xx___xxxx__x_______x_x, true, out blockStart, out marker);
                // Both offsets are relative to the block; for example, blockStart 4, caret column
                // 10 and anchor column 6 give caretOffset 6 and anchorOffset 2.
                int caretOffset = range._xx___xxxx__x_______x_x._xx_xx_xx_xx_xx_x__x_ - blockStart;
                int anchorOffset = range._xx_x_xx___xxxx__xxxxx__._xx_xx_xx_xx_xx_x__x_ - blockStart;
                // The two marker constants go in at the anchor offset first and then at the caret
                // offset. Afterwards every occurrence of marker is stripped from the whole marked
                // text.
                string markedText = blockText.Insert(anchorOffset, _xxxxx____x_x_x___xx_xx_._x_xxxx___x_xxxx_xx_____).Insert(caretOffset, _xxxxx____x_x_x___xx_xx_._xxx_xxxxx__x_x_x__xx).Replace(marker, "");

                converted = null;
                // The delegate runs against a temporary organizer built from markedText. converted
                // is captured from inside it and stays null when the inner call returns null.
                _xxxx_x__xx____x__x__x__._xx__xx_x_xx_x_xx_xxx(markedText, true, delegate(IIxlerioOrganizer tempOrganizer)
                {
                    tempOrganizer._x__xx_x__xxx_x_x______x = __x___xx__xx__x__x_._x__xx_x__xxx_x_x______x;
                    string output;
                    bool innerHandled, innerReplaced;
                    output = tempOrganizer._xxxxxxxxx___x__x_xxxx__(typedText, tempOrganizer._x___x_____x_____xxx_xx_, out innerHandled, out innerReplaced);

                    if (output != null)
                    {
                        // The inner output replaces the temporary caret line from column 0 up to
                        // its caret. innerReplaced is overwritten here and not read afterwards.
                        tempOrganizer.__x____x_x_xxx__x____xx(output, new _____xx___xxxxxxx_x_xx__(tempOrganizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____, 0), tempOrganizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, out innerReplaced, false);
                        _____xx___xxxxxxx_x_xx__ rangeStart, rangeEnd;
                        // The range lookup from the temporary organizer's position yields
                        // rangeStart. The text from rangeStart to the temporary caret becomes the
                        // converted block.
                        tempOrganizer._______x_____x_xx_xxx_x_.__xxx_x___x___x__x__xx_x(tempOrganizer._______x_____x_xx_xxx_x_._xx__x_xxxx_x_x_xxx__x_, true, out rangeStart, out rangeEnd);
                        converted = tempOrganizer._______x_____x_xx_xxx_x_._xx___xx___x_x__xxx_x_(rangeStart, tempOrganizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, false);
                    }

                    return;
                });
                if (converted != null)
                {
                    // After one constant in converted is swapped for another, the prefix is cut at
                    // blockStart and converted is appended there. result is therefore the line
                    // text before the block followed by the converted block.
                    converted = converted.Replace(_x__x___xxxx__xx_x_xx_x("J", ""), _xxx_____xx____x____x_x._xx__x___x___xxx_xx__);
                    result = lineText.Remove(blockStart);
                    result = result.Insert(blockStart, converted);
                    handled = true;
                    replacedBlock = true;
                }

                // Null here means the inner call produced nothing; both out flags are then left
                // false.
                return result;
            }

            // Prefix rules, chosen first by this flag and then by the typed text. They only assign
            // result, and handled and replacedBlock stay false on this path.
            if (__x___xx__xx__x__x_._x__xx_x__xxx_x_x______x)
            {
                if (typedText == _x__x___xxxx__xx_x_xx_x("²", ""))
                {
                    // Cases need an exact match of the whole prefix: an escaped `*`, `-`, `+` or
                    // `>` followed by a space, or one to six escaped `#` characters followed by a
                    // space. Any other text before the caret matches no case.
                    switch (lineText)
                    {
                        case "\\* ": result = _x__x___xxxx__xx_x_xx_x("þû", "8{\u0003\u001E\u000CLA"); break;
                        case "\\- ": result = _x__x___xxxx__xx_x_xx_x("dp", "\u001BÎ\u0091Í\u0003"); break;
                        case "\\+ ": result = _x__x___xxxx__xx_x_xx_x("\\^", "\u0097VJ?HÂ\u008C"); break;
                        case "\\> ": result = _x__x___xxxx__xx_x_xx_x("cD", ""); break;
                        case "\\# ": result = _x__x___xxxx__xx_x_xx_x("\u008B\u008F", ""); break;
                        case "\\#\\# ": result = _x__x___xxxx__xx_x_xx_x("\0\t\u0011", "Ó[÷ûëc¥\u00022lD¨"); break;
                        case "\\#\\#\\# ": result = _x__x___xxxx__xx_x_xx_x("", "`&ØP$\u0088"); break;
                        case "\\#\\#\\#\\# ": result = _x__x___xxxx__xx_x_xx_x("¤\u00AD¶¿\u0083", "Â/\u00ADçHÔ½"); break;
                        case "\\#\\#\\#\\#\\# ": result = _x__x___xxxx__xx_x_xx_x("V_\u00A0©²¸", ""); break;
                        case "\\#\\#\\#\\#\\#\\# ": result = _x__x___xxxx__xx_x_xx_x("", ""); break;
                    }

                    // This test runs after the switch and can overwrite whatever the switch
                    // assigned.
                    if (lineText.EndsWith(_x__x___xxxx__xx_x_xx_x("B\u000B\u000C", "")))
                    {
                        // The last three characters are replaced before the numbering parse, so
                        // the parse reads the rewritten lineText.
                        lineText = lineText.Remove(lineText.Length - 3) + _x__x___xxxx__xx_x_xx_x("{|", "");
                        ___x__xx_______xx__xx_ paragraphType;
                        int number;
                        string prefix;
                        _x__xx__xx__xx_xx_xxxxx paragraphStyle;
                        // The paragraph type at the caret and anchor is looked up only so an
                        // ordered-bullet paragraph can be excluded below.
                        paragraphType = _xx_xxxxxxx__x___x___x_.___xxxxx_x_x_xxx_xxx(__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, __x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, out paragraphStyle, false);
                        int start;
                        int length;
                        // A number is produced only when the parse succeeds and the paragraph is
                        // not BulletOrdered. For example, prefix `A` and number 3 give `A3`
                        // followed by a constant.
                        if (_xxx_____xx____x____x_x.__xx_xx__xx__xxxxx__x(lineText, out start, out number, out length, out prefix) && paragraphType != ___x__xx_______xx__xx_.BulletOrdered)
                        {
                            result = $"{prefix}{number}" + _x__x___xxxx__xx_x_xx_x("\r\n", "#²[ñ\u007F!øÎ\u0086");
                        }

                    }

                }
                else if (typedText == _x__x___xxxx__xx_x_xx_x("¯§", ""))
                {
                    // Each comparison is exact equality against the whole prefix. The first
                    // matching set wins through the else-if chain.
                    if (
                            lineText == _x__x___xxxx__xx_x_xx_x("", "ó@à«âôIA")
                        || lineText == _x__x___xxxx__xx_x_xx_x("ÖÊ¸Ãû", "h¤\u0088ô")
                        || lineText == _x__x___xxxx__xx_x_xx_x("F1/[ÞÔ", "öANßq")
                        || lineText == _x__x___xxxx__xx_x_xx_x("", "K|\u008Be\u009A¢")
                        || lineText == _x__x___xxxx__xx_x_xx_x("\"ÞÐÎ", "_ë¬\u0086Îgþ0U\u0096")
                        || lineText == _x__x___xxxx__xx_x_xx_x("", "")
                    )
                    {
                        result = _x__x___xxxx__xx_x_xx_x("\u00AD§", "`¯Z\u0016 \u000C");
                    }
                    else if (
                           lineText == _x__x___xxxx__xx_x_xx_x("\u0090ùú½³\u0097ª\u00A0", "\tØ\u008E\\¹X3Ò*\u0095Ãnå«")
                        || lineText == _x__x___xxxx__xx_x_xx_x("×Éáüú", "îÆu`d;")
                        || lineText == _x__x___xxxx__xx_x_xx_x("u\08\u0012-%", "\u0002'CèÆpÍìsZ")
                    )
                    {
                        result = _x__x___xxxx__xx_x_xx_x("\u008F\u008B", "");
                    }

                }
                else if (typedText == _x__x___xxxx__xx_x_xx_x("2X", "ª\u0095!\rÄ¦\u0093×"))
                {
                    if (
                            lineText == _x__x___xxxx__xx_x_xx_x("Q96\u000F", "")
                        || lineText == _x__x___xxxx__xx_x_xx_x("\u0086î\u0094í", "ýÑßû¾=")
                        || lineText == _x__x___xxxx__xx_x_xx_x("]Z\"¨", "")
                        || lineText == _x__x___xxxx__xx_x_xx_x("z\0h\u0016o", "")
                        || lineText == _x__x___xxxx__xx_x_xx_x("", "")
                        || lineText == _x__x___xxxx__xx_x_xx_x("¨Ö.V<", "")
                        || lineText == _x__x___xxxx__xx_x_xx_x("ý\u0085ó\u009Báé", "")
                    )
                    {
                        result = _x__x___xxxx__xx_x_xx_x("\u007FtMm", "%P\u0015Ça\u00AD\u0096");

                    }
                }
                else if (typedText == _x__x___xxxx__xx_x_xx_x("ý\u008C", "±'¶\u00122U\u0004×;"))
                {

                    string suffix = _x__x___xxxx__xx_x_xx_x("\u0093ò\u0081À", "Á)òñ²o¨\u008C");
                    // Manual suffix test. The length guard keeps Substring from throwing when the
                    // line is shorter than suffix.
                    if (lineText.Length >= suffix.Length && lineText.Substring(lineText.Length - suffix.Length, suffix.Length) == suffix)
                    {
                        result = _x__x___xxxx__xx_x_xx_x("\u001Dd", "") + _xxxxx____x_x_x___xx_xx_.__x_x_x_xxx__x_xx____x_ + _x__x___xxxx__xx_x_xx_x("\u000F\u0016", "¼rQª3ÙÆ\u001D>ûè÷\u0096_");
                    }
                }

            }
            else if (typedText == _x__x___xxxx__xx_x_xx_x("L", "Étu]é°ÐÐ\u009DÊ\u0095"))
            {
                // This set applies only when the flag that selects the prefix rules is off.
                if (
                     lineText == _x__x___xxxx__xx_x_xx_x("ØÙZ(R", "")
                    || lineText == _x__x___xxxx__xx_x_xx_x("\"\u00A0Ú", "têú\u001F")
                    || lineText == _x__x___xxxx__xx_x_xx_x("ÚY)M", "c5Ï\u0092×tF0eÝ")
                    || lineText == _x__x___xxxx__xx_x_xx_x("äõ\u0087¾", "\u0019ixÓ")
                    || lineText == _x__x___xxxx__xx_x_xx_x("XW", "1ÎMµÞîÜ¯¢")
                    || lineText == _x__x___xxxx__xx_x_xx_x("Ô\u00A0^", "\u0096\u0006Ú}")
                 )
                {
                    result = _x__x___xxxx__xx_x_xx_x("\u0011c", "");
                }
                else if (lineText == _x__x___xxxx__xx_x_xx_x("%6F\\v", "") || lineText == _x__x___xxxx__xx_x_xx_x("PjD", "\u009AQËSÔ\u0016ØÌ\u008EûÞ_§") || lineText == _x__x___xxxx__xx_x_xx_x("Êª\u0080]", "my\u0005þ"))
                {
                    result = _x__x___xxxx__xx_x_xx_x("AQ", "õR-ô");
                }
            }

            // Null means no rule matched; handled and replacedBlock are false in that case.
            return result;
        }



        #region Insert
        /// <summary>
        /// Public entry point; it forwards internalOption as false, which reaches the opening call
        /// of the edit.
        /// </summary>
        public void _x_xxx__x_x_x___xx__xxx_(string newText, _____xx___xxxxxxx_x_xx__ start, _____xx___xxxxxxx_x_xx__ end, out bool modified, bool option = false)
        {
            _x_xxx__x_x_x___xx__xxx_(newText, start, end, out modified, option, false);
        }

        /// <summary>
        /// Replaces the text between start and end with newText after trimming their common prefix
        /// and suffix, so only the differing middle is deleted and inserted. If the old text
        /// already equals newText, the method returns before any edit call, with modified false.
        /// </summary>
        private void _x_xxx__x_x_x___xx__xxx_(string newText, _____xx___xxxxxxx_x_xx__ start, _____xx___xxxxxxx_x_xx__ end, out bool modified, bool option, bool internalOption)
        {
            modified = false;
            string oldText = _xx_xxxxxxx__x___x___x_._xx___xx___x_x__xxx_x_(start, end, false);
            if (oldText == newText)
            {
                return;
            }

            int prefixLength = GetCommonPrefixLength(oldText, newText);
            // The suffix is measured only on what follows the common prefix, so the two never
            // overlap. For example, old `aaa` and new `aa` give prefix 2 and suffix 0, leaving one
            // old character to delete.
            int suffixLength = GetCommonSuffixLength(oldText.Substring(prefixLength), newText.Substring(prefixLength));
            if (prefixLength > 0 || suffixLength > 0)
            {
                // Example: old `abcdef` and new `abXYef` give prefix 2 and suffix 2, so
                // newMiddleLength is 2 (`XY`). oldMiddleLength is 6 + 2 - 6 = 2, which equals the
                // old length minus prefix and suffix.
                int newMiddleLength = Math.Max(0, newText.Length - (prefixLength + suffixLength));
                int oldMiddleLength = Math.Max(0, oldText.Length + newMiddleLength - newText.Length);
                newText = newText.Substring(prefixLength, newMiddleLength);
                // start moves forward by the prefix first, and end is then measured from the moved
                // start, so these two lines must keep this order.
                start = _xx_xxxxxxx__x___x___x_.__xx__xx_____xxxx_x__xx_(start, prefixLength, false);
                end = _xx_xxxxxxx__x___x___x_.__xx__xx_____xxxx_x__xx_(start, oldMiddleLength, false);
            }

            // Opening call, which receives internalOption. The closing call at the end of the
            // method pairs with it and is reached only once an edit goes ahead.
            ___xx__xxxx___xxxxxxx_x_(_x__x___xxxx__xx_x_xx_x("", "¾¦~´;\u00ADÖ\u009BÚ\u0082\u0098FÅ*"), internalOption);

            bool changed;
            // Deletion is skipped for a pure insertion, where the trimmed range is empty.
            if (start != end)
            {
                _xx_xxxxxxx__x___x___x_.___xxxx__x_xx__xx_x____x(start, end, ___xxxxx_x_x__x_xxx_xxx_, out changed, option);
            }

            // Insertion is skipped for a pure deletion. Only this call assigns modified after its
            // initial false.
            if (newText.Length > 0)
            {
                _xx_xxxxxxx__x___x___x_._xx_x__xx__x_xxxx____x_x(start, newText, ___xxxxx_x_x__x_xxx_xxx_, out changed, out modified, option);
            }

            _x_____xx_x_xxxx__x_x_x_(_x__x___xxxx__xx_x_xx_x("9\u0019\ràþçÎÄÐÛäØ´§³º\u0089\u0089\u0089§\u009Djlw", "2>µJ(\u000BûÀëgô\u0091"));
        }

        /// <summary>
        /// Returns the index of the first differing character, or the shorter length when one
        /// string begins the other. `abc` and `abd` give 2; an empty string gives 0.
        /// </summary>
        private static int GetCommonPrefixLength(string first, string second)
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
        /// Works like the prefix count but walks both strings from their ends; `cdef` and `XYef`
        /// give 2.
        /// </summary>
        private static int GetCommonSuffixLength(string first, string second)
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
        /// Saves the bitmap as a new file in the folder returned for the caret position, then
        /// inserts markup naming that file. Nothing is inserted when the flag is off, when the
        /// caret-line checks stop it, when saving throws, or when the file is missing afterwards.
        /// </summary>
        public void _x__x_x__x_x__x__x___x(SKBitmap bitmap)
        {



            if (!__x___xx__xx__x__x_._x__x_xx_x_x__x_xxxx_xx_)
            {
                return;
            }

            _____xx___xxxxxxx_x_xx__ position = _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx;
            if (!_xx_xxxxxxx__x___x___x_._x_xxx_xx_x_x__xx_xx__xx || _xx_xxxxxxx__x___x___x_._____xx__x___x___xxx_x(position.__xx____xx______x__x____))
            {
                return;
            }

            Guid id = Guid.NewGuid();
            string extension = ___xx__x_x_xx_xxxxx_.___xxx__x_xx_xxxx___x_xx;
            // A fresh GUID in every file name keeps repeated saves from colliding. The name joins
            // the prefix, a constant, the GUID, another constant and the extension.
            string fileName = __x___xx__xx__x__x_.___x__x_xx_x_xx_x__xx_ + _x__x___xxxx__xx_x_xx_x("É", "") + $"{id}" + _x__x___xxxx__xx_x_xx_x("Ù", "è\u0096û|<,£\u008Cà¼ç") + extension;
            string filePath = Path.Combine(_xx_xxxxxxx__x___x___x_._xxxx__x_x__xx_xxxxxx__x(position), fileName);
            string markup;
            try
            {
                _xxxx_x__xx____x__x__x__.___xx_xxx__________xxx__(bitmap, filePath, ___xx__x_x_xx_xxxxx_.___x_xx_x___xx_x_xxxx__x, ___xx__x_x_xx_xxxxx_._x_x___xx____xxx_x_xxxxx);

            }
            catch (Exception ex)
            {
                // A save failure is logged with the exception text, and the method returns without
                // registering or inserting anything.
                _xxx_x_x___xx_x____x_x_x.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x__x___xxxx__xx_x_xx_x("| !#39D\u001F\u001DYóæøð¼ÁÃÅÕÞ¶í°®\u0090\u0080\u009E\u0090ÞvlgoG\u0007\u0010rF&)#.\u0008\u0007\u0001L]", "U#\u0016«\u0019") + ex));
                return;
            }

            // Existence is checked after saving, so a save that returned without writing still
            // stops the insertion and logs the path.
            if (!File.Exists(filePath))
            {
                _xxx_x_x___xx_x____x_x_x.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_x__x___xxxx__xx_x_xx_x("ÈôõÏÏÕ\u0098Ë©í§º\u0094\u008CÐ\u0095\u0097r`uk\u0002MEEW++s*\0\u001B\u001B\u0013]©«ööÅÔ\u008EÛÓ·ê´\u00A0¶\u0095\u0099Ô\u009Aw*", "\\»9=®\u0088") + filePath));

                return;
            }

            // The file is registered only once it is known to exist, and before the markup is
            // inserted.
            RegisterImageFile(filePath);

            markup = _x__x___xxxx__xx_x_xx_x("XÛÚ¦", "iEWs\u00A0À\u0016 ") + fileName + _x__x___xxxx__xx_x_xx_x("\u0085", "4ê;R(\u008C:þH");
            // When the caret line passes this check, a constant is put in front of the markup.
            if (_xx_xxxxxxx__x___x___x_._x_xx_xx_xxxx__xx_x__x(position.__xx____xx______x__x____))
            {
                markup = _x__x___xxxx__xx_x_xx_x("»", "$'uðO\u001B¤") + markup;
            }

            bool handled, replaced;
            // Insertion goes through the shared method with its last argument false; handled and
            // replaced are not read here.
            __x_____x__xxx__xx____xx(markup, out handled, out replaced, false);
        }

        private void RegisterImageFile(string filePath)
        {
            __x___xx__xx__x__x_._xxx_x_x___xx_xxxxxx(filePath);
        }
        #endregion

        /// <summary>
        /// Converts incoming text to HTML, rewrites it, and inserts it either as parsed blocks or
        /// as one string. plainMode uses the same condition as the early exit in the prefix rules.
        /// </summary>
        public void _x_x_____xxxx_x_x___xxx(string text, bool option)
        {
            _____xx___xxxxxxx_x_xx__ position = _x__x__x__x_xxxx_xx___xx._xxxx__x___x_xxxxx_xxx;
            bool plainMode = !_xx_xxxxxxx__x___x___x_._x_xxx_xx_x_x__xx_xx__xx || _xx_xxxxxxx__x___x___x_._____xx__x___x___xxx_x(position.__xx____xx______x__x____);
            // Every match of the first regex is rebuilt as its first group wrapped in two
            // constants, before HTML conversion.
            text = this._x__xxxx__xx_x______xxx.Replace(text, match =>
            {
                string math = match.Groups[1].Value;
                return _x__x___xxxx__xx_x_xx_x("Àmfu9SUM\u0008\u001E", "zP\u009C\u0095") + math + _x__x___xxxx__xx_x_xx_x("y\\", "åÕGX\u0098\u0008êÎ");
            });

            string html = ______xx____xxx___x_____._xxxx___xxx__x_xxx_x_x__._xx_xx_x_xxx_xxx___xxxxx(text, false, false, option);
            // These rewrites run only when the original text contains the combined constant and
            // shared value.
            if (text.Contains(_x__x___xxxx__xx_x_xx_x("'my}PY\u000C\u001A", "k A:Cv%\u009A{þ¤ I¢ç\u0098") + _xxxxx____x_x_x___xx_xx_.___x_x_x_xx_____xx_____))
            {
                html = html.Replace(_x__x___xxxx__xx_x_xx_x(">0", "AhFC°Z\u000B¬"), _x__x___xxxx__xx_x_xx_x("g", "}û®EÞ7Ó?\u0092\u0007\u0087Æ°"));
                // Inside each match of this regex, a constant becomes the static field's value.
                // The final replacement turns every occurrence of that value into another
                // constant, so the two plain replacements in between run while those spots hold
                // the field's value.
                html = this.___xx__xxx_____x____x___.Replace(html, match =>
                {
                    return match.Value.Replace(_x__x___xxxx__xx_x_xx_x("*-", "aB~ý\u0088¶i\u00913£"), ___x__xxx__xxxx_____xx._xx___xxx__x__x____);
                });
                html = html.Replace(_x__x___xxxx__xx_x_xx_x("½´", "]õ>&ª/`"), _x__x___xxxx__xx_x_xx_x("Æ", "\u008C\u00908wüüY¤í("));
                html = html.Replace(_x__x___xxxx__xx_x_xx_x("", "?\u0081[òaÝÌt"), _x__x___xxxx__xx_x_xx_x("1|i", ""));
                html = html.Replace(_xx___xxx__x__x____, _x__x___xxxx__xx_x_xx_x("u\u008C", "_\u0082o.\u009CÍ"));


            }

            html = _x_xxx_x__xxx_x__x__x_x_.Replace(html, delegate (Match match)
            {
                // Group 1 is URL-decoded and parsed as JSON; text that is not valid JSON makes
                // JsonConvert throw, and nothing here catches it. The match is replaced by the
                // Expression wrapped in two constants.
                ____xx_xx_xx___x___ data = JsonConvert.DeserializeObject<____xx_xx_xx___x___>(WebUtility.UrlDecode(match.Groups[1].Value));
                return _x__x___xxxx__xx_x_xx_x("ÿÆ", "=0e\tE³\réß¼\u0086|ólªª") + data.Expression + _x__x___xxxx__xx_x_xx_x("\u0083\u008A", "");
            });
            // The plain path converts the HTML once more. Otherwise a setting decides whether the
            // HTML is rewritten against the caret position.
            if (plainMode)
            {
                html = _xxxx_x_x_xx___x______x(html);
            }
            else if (___xx__x_x_xx_xxxxx_._xx_xxx_xxx__xx_xx__x_xx)
            {
                html = ___x_xxxxx_______x_x_x__(html, position);
            }

            List<___xxx___x_xxxx_____x___> blocks = null;
            string content;
            // Blocks are parsed only off the plain path, so plain input always reaches the string
            // insertion, as does any input whose parse returns null.
            if (plainMode)
            {
                content = _xxxx_x__xx____x__x__x__.___xx___xx_x_xxx_xx_____(html, true, false);
            }
            else
            {
                content = html;
                blocks = _xxxx_x__xx____x__x__x__._xx_xx___x___xx__x_xxx_x(content);
            }

            if (blocks != null)
            {
                ___x_x_xxx__x__x___xx_x_(blocks);
                return;
            }

            _x__x_x__x_x__x__x___x(content, false);
        }

        /// <summary>
        /// Splits the text through the helper, then tries parsed blocks only when the flag is on,
        /// skipParsing is false and the caret line passes the check. Otherwise, or when parsing
        /// returns null, the text is inserted as a string with option.
        /// </summary>
        public void _xx__x_xxx_xx__xxxxx__xx(string text, bool option)
        {
            bool flagA, flagB, skipParsing;
            List<___xxx___x_xxxx_____x___> blocks;
            string[] parts;
            int partCount;
            _____xx_x___x____x_x_xx_(text, out flagA, out flagB, out parts, out partCount);
            // skipParsing holds only when the first flag from the split is set and the second is
            // not.
            skipParsing = flagA && !flagB;
            blocks = null;
            if (__x___xx__xx__x__x_._x__xx_x__xxx_x_x______x && !skipParsing && _xx_xxxxxxx__x___x___x_._______xx_xx___xx_x_x_x_(__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x))
            {
                blocks = _xxxx_x__xx____x__x__x__._xx_xx___x___xx__x_xxx_x(text);
            }

            if (blocks != null)
            {
                ___x_x_xxx__x__x___xx_x_(blocks);
                return;
            }

            _x__x_x__x_x__x__x___x(text, option);
        }
    }
}
