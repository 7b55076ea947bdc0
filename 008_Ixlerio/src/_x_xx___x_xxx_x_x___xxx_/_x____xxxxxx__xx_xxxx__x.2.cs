/*
 * Works out what typed or pasted text should become in the sheet's document, and applies it. The
 * first method builds a replacement for a key press from the current line's text before the caret.
 * It either rebuilds the surrounding block through a temporary organizer or matches fixed
 * prefixes, and it returns null when nothing applies. The range replacement trims the common
 * prefix and suffix of the old and new text, so it deletes and inserts only the part that differs,
 * between a paired pair of calls. Bitmap insertion saves a file beside the document and inserts a
 * text reference to it, while the two paste entry points convert content and then insert it either
 * as parsed blocks or as plain text.
 */
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using Ixlerio.___xxx________xx_xxx___;
using Ixlerio._xx__xxx__xx___x_xx___xx;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using String = System.String;

namespace Ixlerio._x_xx___x_xxx_x_x___xxx_
{
    public partial class _x____xxxxxx__xx_xxxx__x : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the text to put in place of the line's start up to the caret, or null for no
        /// change. When the early check fails, it returns the unchanged prefix with both flags
        /// false. The two out flags become true only when the block-rebuild branch produces a
        /// result.
        /// </summary>
        internal String __xx___xxxx_xx___x_xxx_(String input, Ixlerio.___xxx________xx_xxx___.SavedSelectionState selection, out Boolean replaced, out Boolean handled)
        {
            String converted;
            // The prefix is the start line's text cut at the selection's start column. The column
            // must not exceed the line length, or Substring throws.
            var prefix = ___xx___x_xx_xx_x_xx___._xxx_xx_x_xx_x_xx____x_x(selection.Start._x_x__xxx___xx____xxx_x).Substring(0, selection.Start.___xxx_xx_xx_____xxx___x);
            replaced = false;
            handled = false;
            if (!___xx___x_xx_xx_x_xx___._x__xxxxxx___x____x_x_x || ___xx___x_xx_xx_x_xx___.___x__xxx__xxx__xx_xxxx(selection.Start._x_x__xxx___xx____xxx_x))
            {
                return prefix;
            }
            String result = null;
            if (___xx___x_xx_xx_x_xx___.____x__xx_xx_x_x_x__x__(selection.Start, selection.End))
            {
                Int32 blockStart;
                String marker;
                var block = ___xx___x_xx_xx_x_xx___._xx_x____xx_xxx_xxx_xx__(selection.Start, true, out blockStart, out marker);
                var endOffset = selection.Start.___xxx_xx_xx_____xxx___x - blockStart;
                var startOffset = selection.End.___xxx_xx_xx_____xxx___x - blockStart;
                // The insertion at startOffset, taken from the selection end, comes first. When
                // the end lies after the start, this leaves endOffset, which is measured from the
                // selection start, still pointing at the same character. Every occurrence of the
                // returned marker is then stripped from the block.
                var marked = block.Insert(startOffset, Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_._xx_x_xx__xx____xxxx__x_).Insert(endOffset, Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_._xxx___x_x___x_x__xxxx_).Replace(marker, "");

                converted = null;
                // The callback runs the same input handling on a temporary organizer built from
                // the marked block. It copies the outer flag first so both follow the same rules.
                // The rebuilt block text is captured only when the inner handler returns non-null.
                __x_x_xxxxx___xx__x_x__x._x__xx_xxxx_xx___xx_xxxx(marked, true, (organizer =>
                {
                    organizer.__x__x_x__x___x__x_x__ = _xx_xx_xxxx__x_x_x_x_x_.__x__x_x__x___x__x_x__;
                    String innerResult = organizer._xxxx_x___xxx_x_x__x__(input, organizer.Selection, out _, out Boolean innerHandled);
                    if (innerResult != null)
                    {
                        organizer.ReplaceText(innerResult, new Ixlerio.TextModel.TextPosition(organizer.Selection.Start._x_x__xxx___xx____xxx_x, 0), organizer.Selection.Start, out innerHandled, false);
                        organizer.Document._xx_x___x____xxxxxxx_(organizer.Document.__x__xxx_x_x__x____x__, true, out Ixlerio.TextModel.TextPosition blockBegin, out Ixlerio.TextModel.TextPosition _);
                        converted = organizer.Document.GetText(blockBegin, organizer.Selection.Start, false);
                    }
                }));
                if (converted != null)
                {
                    converted = converted.Replace(_xxx___xxx___x___x__x_x_("\u000B", "ç¶Ý\u0084#§îX%"), Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.___x__xx________x__xx_);
                    // The result keeps the prefix up to blockStart and appends the converted
                    // block. A blockStart larger than the prefix length would make Remove throw.
                    // If converted stayed null, the method returns null with both flags false.
                    result = prefix.Remove(blockStart);
                    result = result.Insert(blockStart, converted);
                    replaced = true;
                    handled = true;
                }
                return result;
            }
            if (_xx_xx_xxxx__x_x_x_x_x_.__x__x_x__x___x__x_x__)
            {
                if (input == _xxx___xxx___x___x__x_x_("D", ""))
                {
                    // The cases compare against backslash-escaped forms such as "\* " and "\# ". A
                    // prefix matching none of them leaves result unchanged.
                    switch (prefix)
                    {
                        case @"\* ": result = _xxx___xxx___x___x__x_x_("âï", ""); break;
                        case @"\- ": result = _xxx___xxx___x___x__x_x_("©«", "O\u009E°å"); break;
                        case @"\+ ": result = _xxx___xxx___x___x__x_x_("øú", "wùÚ\u0087\t3"); break;
                        case @"\> ": result = _xxx___xxx___x___x__x_x_("\u008E\u0097", "UÙM4ÃMª\u000C+{Î"); break;
                        case @"\# ": result = _xxx___xxx___x___x__x_x_("\u0091\u0099", "¾Éu´\u0093Èý¾\u009A {"); break;
                        case @"\#\# ": result = _xxx___xxx___x___x__x_x_("ÕÞ%", ""); break;
                        case @"\#\#\# ": result = _xxx___xxx___x___x__x_x_("¢«¬¶", "e\"\u000Bîwó\u0093æHÔ#"); break;
                        case @"\#\#\#\# ": result = _xxx___xxx___x___x__x_x_("Z£¤\u00ADµ", "dÃ\u00AD£úÝÖ"); break;
                        case @"\#\#\#\#\# ": result = _xxx___xxx___x___x__x_x_("", "×zóÛ[dÌ"); break;
                        case @"\#\#\#\#\#\# ": result = _xxx___xxx___x___x__x_x_("", "\u0089\u0087t\u0018]@8D¯\\XE2"); break;
                    }
                    // This test runs after the switch, so a match here can overwrite a result set
                    // by a case above. The prefix loses its last three characters before it is
                    // parsed for a number and indent.
                    if (prefix.EndsWith(_xxx___xxx___x___x__x_x_("i\u0012c", "\\µÝE)úS\"u\u0096")))
                    {
                        prefix = prefix.Remove(prefix.Length - 3) + _xxx___xxx___x___x__x_x_("Ô\"", "");
                        var listType = ___xx___x_xx_xx_x_xx___.__x___x____xxxx____xx__x(_xx_xx_xxxx__x_x_x_x_x_.Selection.Start, _xx_xx_xxxx__x_x_x_x_x_.Selection.End, out _xxx___x_xxxx_xxxxx_ _, false);
                        // A result is built only when the parse succeeds and the list type at the
                        // selection isn't BulletOrdered. The parsed indent and number then lead
                        // the new text.
                        if (Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_._x___xxxx___xxx_x_x__x_x(prefix, out _, out Int32 number, out _, out String indent) && listType != __xxx__x___x_x_x_xxxxx_.BulletOrdered)
                        {
                            result = $"{indent}{number}" + _xxx___xxx___x___x__x_x_("z{", "");
                        }
                    }
                }
                else if (input == _xxx___xxx___x___x__x_x_("ÎÄ", ""))
                {
                    if (prefix == _xxx___xxx___x___x__x_x_("³ÜÝYW3F|", "©=ª^}\u000CÆ;¦~") || prefix == _xxx___xxx___x___x__x_x_("h`b\u0015\r", "&ÌvÊËW»ø~pv\t") || prefix == _xxx___xxx___x___x__x_x_("J-#_ÚÐ", "D?ow\u0013ä") || prefix == _xxx___xxx___x___x__x_x_("^#0KEyq", "5µ=ÙLØ\u008Co") || prefix == "#### " || prefix == _xxx___xxx___x___x__x_x_("h\u0013\r\u00019", ""))
                    {
                        result = _xxx___xxx___x___x__x_x_("?9", "");
                    }
                    else if (prefix == _xxx___xxx___x___x__x_x_("C\u000C\rh`:\u0015\r", "") || prefix == _xxx___xxx___x___x__x_x_("·©\u0081]U", "÷\u0017¶&\u0099¬å") || prefix == _xxx___xxx___x___x__x_x_("\u000Eig;\u0016\u000C", "¶\u000E27Ghã"))
                    {
                        result = _xxx___xxx___x___x__x_x_("\u0088\u008A", "½Ìl¬°\u008A\u001FÆ");
                    }
                }
                else if (input == _xxx___xxx___x___x__x_x_("ä\u0092", ""))
                {
                    if (prefix == _xxx___xxx___x___x__x_x_("U=:3", "¥,\u0012%c\u001Føc") || prefix == _xxx___xxx___x___x__x_x_("TÜª£", " êÃª'\u0017") || prefix == _xxx___xxx___x___x__x_x_("\n\u0003i\u0011", "G¢À|\u0003²") || prefix == _xxx___xxx___x___x__x_x_("\ru\u0003K@", "·r3ó$ðò\u007F¬\u0015") || prefix == _xxx___xxx___x___x__x_x_("ê\u0092ø\u0080Î", "k¶8m\u0019*Û") || prefix == _xxx___xxx___x___x__x_x_("Ó»°ø\u0086", "ãdãc²\r") || prefix == _xxx___xxx___x___x__x_x_("\u0090þ\u0086Ì´Â", "\u0003j@\u001F³Lk×Ó"))
                    {
                        result = _xxx___xxx___x___x__x_x_("ng|R", "");
                    }
                }
                else if (input == _xxx___xxx___x___x__x_x_("¾Í", "\t:©õ²\u001ET"))
                {
                    var checkboxMarker = _xxx___xxx___x___x__x_x_("\u0017v\u0005D", "*p\u001A\u0096îDX");
                    // Checking the length first keeps Substring from going out of range on a short
                    // prefix. The test then asks whether the prefix ends with the marker.
                    if(prefix.Length >= checkboxMarker.Length && prefix.Substring(prefix.Length - checkboxMarker.Length, checkboxMarker.Length) == checkboxMarker)
                    {
                        result = _xxx___xxx___x___x__x_x_("åì", "") + Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_._x_x_xxx__x_x____xx____ + _xxx___xxx___x___x__x_x_("Ðß", "Á·\u0015fQ");
                    }

                }
            }
            else if(input == _xxx___xxx___x___x__x_x_("ô", "/ÇMe\u008EÂ6"))
            {
                if (prefix == _xxx___xxx___x___x__x_x_("ÇÔ\u00A0#W", "Ë|.wnÀa»¡\u0006\u0080") || prefix == _xxx___xxx___x___x__x_x_("^,N", "*Òù\u000EH³n¥â\"ÏËi") || prefix == _xxx___xxx___x___x__x_x_("Í¯Û^", "") || prefix == _xxx___xxx___x___x__x_x_("ú÷\u0085¸", "ÁÏ\u009F\u009F13h¬A") || prefix == _xxx___xxx___x___x__x_x_("²\u00AD", "") || prefix == _xxx___xxx___x___x__x_x_("\u0084ðï", ""))
                {
                    result = _xxx___xxx___x___x__x_x_("þú", "È±ôd\u0087\u0095õ");
                }
                else if (prefix == _xxx___xxx___x___x__x_x_("ª§ÕíÁ", "") || prefix == _xxx___xxx___x___x__x_x_("ZpR", "\u008E\nR\u0016dÕ%Of¥6") || prefix == _xxx___xxx___x___x__x_x_("(Tn@", "x>\u000CEhùËn@\u001Cç"))
                {
                    result = _xxx___xxx___x___x__x_x_("nl", "");
                }
            }
            return result;
        }
        /// <summary>
        /// Public entry point that always passes false for the last flag of the private overload.
        /// </summary>
        public void _xxx_xxxxx___xx_x_xxx_x_(String text, Ixlerio.TextModel.TextPosition start, Ixlerio.TextModel.TextPosition end, out Boolean modified, Boolean option = false)
        {
            _xxx_xxxxx___xx_x_xxx_x_(text, start, end, out modified, option, false);
        }
        /// <summary>
        /// Replaces the text between start and end with text, touching only the part that differs.
        /// For example, current "hello world" and new "hello there world" give a common prefix of 6
        /// and a common suffix of 5. That makes insertLength 6 ("there ") and replacedLength 0, so
        /// the edit becomes a pure insertion 6 characters after start.
        /// </summary>
        void _xxx_xxxxx___xx_x_xxx_x_(String text, Ixlerio.TextModel.TextPosition start, Ixlerio.TextModel.TextPosition end, out Boolean modified, Boolean option, Boolean groupFlag)
        {
            modified = false;
            String current = ___xx___x_xx_xx_x_xx___.GetText(start, end, false);
            if (current == text)
            {
                // Identical text returns before the paired calls below, so nothing is bracketed
                // and modified stays false.
                return;
            }
            var prefixLength = __xx_x_xxxxx___xx__xxx_x(current, text);
            // The suffix is measured only on what follows the shared prefix, so the two can't
            // overlap. With "aa" becoming "aaa", the prefix is 2 and the suffix is 0, which
            // inserts a single character instead of counting the same characters twice.
            var suffixLength = _x__x__xx_x____xxxx_x_x(current.Substring(prefixLength), text.Substring(prefixLength));
            if (prefixLength > 0 || suffixLength > 0)
            {
                Int32 insertLength = Math.Max(0, text.Length - (prefixLength + suffixLength));
                Int32 replacedLength = Math.Max(0, current.Length + insertLength - text.Length);
                text = text.Substring(prefixLength, insertLength);
                start = ___xx___x_xx_xx_x_xx___.OffsetPosition(start, prefixLength, false);
                // The end is rebuilt from the already shifted start, so it spans exactly
                // replacedLength characters of the old text.
                end = ___xx___x_xx_xx_x_xx___.OffsetPosition(start, replacedLength, false);
            }
            // This call and the one after the edits bracket the deletion and the insertion
            // together. The flag is forwarded to the opening call only.
            __xxxxx_xxx_____x__x___x(_xxx___xxx___x___x__x_x_("", "i\u009C\n7¼"), groupFlag);
            if (start != end)
            {
                // The old span is deleted first so the insertion lands at start. A deletion alone
                // leaves modified false, because only the insertion sets it.
                ___xx___x_xx_xx_x_xx___._xxx_xx_x_x_x_xx__xxxx_x(start, end, ____xxxxxxxx_x_xxxx_xx__, out _, option);
            }
            if (text.Length > 0)
            {
                ___xx___x_xx_xx_x_xx___._x_x_xxxxxxx____xxx____(start, text, ____xxxxxxxx_x_xxxx_xx__, out _, out modified, option);
            }
            __x___xx_____x__x_xx_xxx(_xxx___xxx___x___x__x_x_("", "[MÒ\u0004÷\u009E"));
        }

        /// <summary>
        /// Returns how many leading characters the two strings share, capped at the shorter length.
        /// "abc" and "abd" give 2, and "" with anything gives 0.
        /// </summary>
        private static Int32 __xx_x_xxxxx___xx__xxx_x(String first, String second)
        {
            Int32 length = Math.Min(first.Length, second.Length);
            for (Int32 index = 0; index < length; index++)
            {
                if (first[index] != second[index])
                {
                    return index;
                }
            }
            return length;
        }

        /// <summary>
        /// Mirror of the prefix count, comparing from the ends inward. "xbc" and "ybc" give 2.
        /// </summary>
        private static Int32 _x__x__xx_x____xxxx_x_x(String first, String second)
        {
            Int32 length = Math.Min(first.Length, second.Length);
            for (Int32 index = 0; index < length; index++)
            {
                if (first[first.Length - 1 - index] != second[second.Length - 1 - index])
                {
                    return index;
                }
            }
            return length;
        }

        /// <summary>
        /// Saves the bitmap into the directory derived from the caret position and inserts a text
        /// reference to the saved file. It does nothing when the flag is off or the early check
        /// fails.
        /// </summary>
        public void _x_x_x__xxx__x__xx_x___x(SKBitmap bitmap)
        {
            if (!_xx_xx_xxxx__x_x_x_x_x_.____xx__x_xx_x_x___xx_)
            {
                return;
            }
            var caret = _x__xxx_x_xxxxx_x___xxxx._xxx__x___x__xx_xx_xx__x;
            if (!___xx___x_xx_xx_x_xx___._x__xxxxxx___x____x_x_x || ___xx___x_xx_xx_x_xx___.___x__xxx__xxx__xx_xxxx(caret._x_x__xxx___xx____xxx_x))
            {
                return;
            }
            // A fresh GUID in the file name keeps each saved bitmap from overwriting an earlier
            // one.
            var id = Guid.NewGuid();
            String extension = EditorDrawingSettings.___xx_xx__xxx__xxxxx;
            String fileName = String.Concat(new String[] { _xx_xx_xxxx__x_x_x_x_x_.____x__xxxx__xx____xxx__, _xxx___xxx___x___x__x_x_("\u009A", ""), $"{id}", _xxx___xxx___x___x__x_x_("²", "ñËèõ\\|h"), extension });
            String path = Path.Combine(___xx___x_xx_xx_x_xx___._x__xxx_xxxx__xx___xxx__(caret), fileName);
            try
            {
                __x_x_xxxxx___xx__x_x__x._x______xx_x_x_____x_x_(bitmap, path, EditorDrawingSettings.___xxx_xx__x_x____xx__x_, EditorDrawingSettings.__xx____x__xx__x__x_____);
            }
            catch (Exception exception)
            {
                // A failed save is logged with code 6847 and stops the method before any text is
                // inserted.
                __xx__x_xx_x__xxx_xxx__x.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx___xxx___x___x__x_x_("TxIKKQ\u001C7%q+>\u0010\u0008T\u0019ëýýöî\u0085ÈÆÈ¨¦¨ö\u00AD\u0085\u0098\u0086\u009C/(Jn~A[FP/)tu", "¥\u0004á\u0086æ9{") + $"{exception}", Array.Empty<Object>()), 6847);
                return;
            }
            // Even without an exception, the file must exist afterward. Otherwise the path is
            // logged with code 6851 and nothing is inserted.
            if (!File.Exists(path))
            {
                __xx__x_xx_x__xxx_xxx__x.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx___xxx___x___x__x_x_("]C@\\RZe8<z\u0012\t\u0019\u0013]æâæôÁ×\u008EÑÉ±£¿¿ÿ\u0096\u008C\u0087\u008Ff*<8{IHG\u001B,&$w;\u001D\u0005\0\u000E¡éû¶", "+|\u0089é¢") + path, Array.Empty<Object>()), 6851);
                return;
            }
            ___x___xxx___xx__x__(path);
            String markdown = _xxx___xxx___x___x__x_x_("v\u00058D", "mG]Ew\u0003\u000EøÉ") + fileName + _xxx___xxx___x___x__x_x_("·", "Yþ|É®\u0094");
            // Extra text is put in front of the reference when this check on the caret line holds.
            if (___xx___x_xx_xx_x_xx___._xxx__x_xx_x____xx___xx(caret._x_x__xxx___xx____xxx_x))
            {
                markdown = _xxx___xxx___x___x__x_x_("\u000F", "G#ÕÄ\u008C/ªº\u0089^") + markdown;
            }
            _x____xx____xxxx_x___x__(markdown, out _, out _, false);
        }

        private void ___x___xxx___xx__x__(String path)
        {
            _xx_xx_xxxx__x_x_x_x_x_._xxxx________x_xx_xx(path);
        }
        /// <summary>
        /// Pastes content after converting it, and chooses between block insertion and plain text
        /// insertion. plain uses the same test as the early exits elsewhere in this file.
        /// </summary>
        public void __x_xx_xx_x__x_xx_x__x_x(String content, Boolean option)
        {
            var caret = _x__xxx_x_xxxxx_x___xxxx._xxx__x___x__xx_xx_xx__x;
            var plain = !___xx___x_xx_xx_x_xx___._x__xxxxxx___x____x_x_x || ___xx___x_xx_xx_x_xx___.___x__xxx__xxx__xx_xxxx(caret._x_x__xxx___xx____xxx_x);
            // Each regex match is replaced by its first capture group wrapped in fixed text.
            content = _x__xxxx_xx_xxx__x__x__x.Replace(content, ((Match match) =>
            {
                String value = match.Groups[1].Value;
                return _xxx___xxx___x___x__x_x_("", "\u001AW«\u00ADÍ\u0003.n±") + value + _xxx___xxx___x___x__x_x_("NM", "");
            }));
            String converted = Ixlerio._xx__xxx__xx___x_xx___xx._x_x__xxx__x__x_x____xx._____x___xxx___xxx_x___x(content, false, false, option);
            if (content.Contains(_xxx___xxx___x___x__x_x_("\u000FUQ%8!dB", "\u0013S\\l&\u0008à½m&c") + Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_.__x____xx___xxxx_x__))
            {
                converted = converted.Replace(_xxx___xxx___x___x__x_x_("6H", "Àtb£6\u0087(Ånº"), _xxx___xxx___x___x__x_x_("\u00A0", ""));
                // Inside each match the fixed text is swapped for the placeholder held in
                // __xxxxx__xx___xxx___xx. The placeholder is turned into other text only after the
                // two replacements below, so those replacements can't change the protected spots.
                converted = __xxxxxx_x___xxx_x_xx_.Replace(converted, (Match match) =>
                {
                    return match.Value.Replace(_xxx___xxx___x___x__x_x_(") ", "ô'\u0012ô¢Ô"), __xxxxx__xx___xxx___xx);
                });
                converted = converted.Replace(_xxx___xxx___x___x__x_x_("BE", "c6åÈßQ\u0091Í\u0098Ù"), _xxx___xxx___x___x__x_x_("×", "¶\r¶cÂ\u0089"));
                converted = converted.Replace(@"\mathfile", _xxx___xxx___x___x__x_x_("÷;,", ""));
                converted = converted.Replace(__xxxxx__xx___xxx___xx, _xxx___xxx___x___x__x_x_("ÇÞ", "cE\u00A0\u0084µ×"));
            }
            // Each match's first group is URL-decoded and deserialized from JSON, and only its
            // Expression is kept, wrapped in fixed text. A payload that isn't valid JSON makes
            // DeserializeObject throw, and nothing here catches it.
            converted = ____xxxxx___x____x_xx__x.Replace(converted, ((Match match) =>
            {
                var formula = JsonConvert.DeserializeObject<Ixlerio.___xxx________xx_xxx___.__x____x_xx_xx___x_xx__x>(WebUtility.UrlDecode(match.Groups[1].Value));
                return _xxx___xxx___x___x__x_x_("QX", "£¬\u0004!^\u008C¯z") + formula.Expression + _xxx___xxx___x___x__x_x_("\u008D\u0094", "W3<â¾É;c7`");
            }));

            // Plain mode and the setting-driven transform exclude each other. The caret goes only
            // to the second one.
            if (plain)
            {
                converted = _x_x_x_x_x_xxx_x__x_x_xx(converted);
            }
            else if (EditorDrawingSettings._xx_x_xxx____x__x__xxx)
            {
                converted = ____x__x_x_x_x___xx_x_(converted, caret);
            }
            List<Ixlerio.___xxx________xx_xxx___.___xxxx___xxxx_xx___x> blocks = null;
            String text;
            // Plain mode always leaves blocks null and inserts converted text. Otherwise the text
            // is parsed into blocks, and it falls back to text insertion only if that parse
            // returns null.
            if (plain)
            {
                text = __x_x_xxxxx___xx__x_x__x.__x_xxx_xx_xxxxxx_xxx_(converted, true, false);
            }
            else
            {
                text = converted;
                blocks = __x_x_xxxxx___xx__x_x__x.____xxxx_xx_x_x_x____xx(text);
            }
            if (blocks != null)
            {
                _x__x_xxx_xx____xxx___(blocks);
                return;
            }
            _x_x_x__xxx__x__xx_x___x(text, false);
        }

        /// <summary>
        /// Inserts text as parsed blocks only when the flag is on, the text isn't made up solely of
        /// list lines, and the check at the selection start holds. In every other case it inserts
        /// the text directly and forwards option.
        /// </summary>
        public void _x__x_x____x_xxx_xx_xxx_(String text, Boolean option)
        {
            _x___xxxxxx__x__x_xxxx(text, out var hasListLines, out var hasOtherLines, out _, out _);
            // Empty text still splits into one line, so exactly one of the two flags is set even
            // then.
            var onlyListLines = hasListLines && !hasOtherLines;
            List<Ixlerio.___xxx________xx_xxx___.___xxxx___xxxx_xx___x> blocks = null;
            if (_xx_xx_xxxx__x_x_x_x_x_.__x__x_x__x___x__x_x__ && !onlyListLines && ___xx___x_xx_xx_x_xx___.__xxxx__x___x_xxxxx___x(_xx_xx_xxxx__x_x_x_x_x_.Selection.Start))
            {
                blocks = __x_x_xxxxx___xx__x_x__x.____xxxx_xx_x_x_x____xx(text);
            }
            if (blocks != null)
            {
                _x__x_xxx_xx____xxx___(blocks);
                return;
            }
            _x_x_x__xxx__x__xx_x___x(text, option);
        }

        /// <summary>
        /// Splits text on '\n' only, so a trailing '\r' stays on each line, and classifies every
        /// line through the list-line check. maxLevel is the highest level among list lines, or 0
        /// when there are none. The caller above discards lines and maxLevel.
        /// </summary>
        private void _x___xxxxxx__x__x_xxxx(String text, out Boolean hasListLines, out Boolean hasOtherLines, out String[] lines, out Int32 maxLevel)
        {
            hasListLines = false;
            hasOtherLines = false;
            lines = text.Split('\n');
            maxLevel = 0;
            foreach (var line in lines)
            {
                if (Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_._x_xx__xx__x____x_xx_x_(line, out Int32 level))
                {
                    hasListLines = true;
                    maxLevel = Math.Max(maxLevel, level);
                }
                else
                {
                    hasOtherLines = true;
                }
            }
        }
    }
}
