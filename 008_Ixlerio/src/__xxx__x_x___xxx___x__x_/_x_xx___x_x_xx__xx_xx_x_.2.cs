/*
 * Extends a sheet class with trigger handling, minimal text replacement, bitmap insertion and
 * routing of pasted text. The trigger method takes the text before a range's start and either
 * re-renders the enclosing block through an organizer callback or picks a replacement string for
 * certain line prefixes. The replace method trims the common prefix and suffix of the old and new
 * text, so only the differing middle is deleted and inserted, between two bracketing calls. The
 * image and markdown paths both compute a flag from `__xxxx_x___xx_______x__x` and
 * `___x__x_x_xx_x_x_xxxxx` on the current position, and that flag decides how their output is
 * inserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace Ixlerio.__xxx__x_x___xxx___x__x_
{
    public partial class _x_xx___x_x_xx__xx_xx_x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Passes a text and key pair to `WelreLio.EncodedStringTable.Decode` and returns its
        /// string. Most string literals below go through this helper; the switch cases on prefixes
        /// are plain literals.
        /// </summary>
        private static string ______x_x_xxxx_x__x_x___(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Returns the replacement for a trigger typed at `range`, or null when nothing applies.
        /// `handled` and `replaced` become true only on the block re-render path, and only when it
        /// yields output. All other branches leave both false, whether they return `prefix`, null
        /// or a chosen string.
        /// </summary>
        internal string ___x_x__x_x__x__x_xxxxx(
            string trigger,
            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._xx__xx_x___xxx__xxxxxxx range,
            out bool handled,
            out bool replaced)
        {
            string rendered;

            // `prefix` is the string looked up for the start's first component, cut to the start's
            // second component. `Substring` throws if that cut is longer than the looked-up
            // string.
            var prefix = ____xxxx_xxxx__xxx______._x_xxxx__xxx_x____xxxx__(range._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_)
                .Substring(0, range._x___x__xx__x_x_x_____xx._____xxxx_x_xx_x____x_x);
            handled = false;
            replaced = false;
            string result = null;

            // When the first flag is off or the check on the start's first component passes, the
            // bare prefix is returned with both out flags false. Callers then receive a non-null
            // result that was not marked as handled.
            if (!____xxxx_xxxx__xxx______.__xxxx_x___xx_______x__x ||
                ____xxxx_xxxx__xxx______.___x__x_x_xx_x_x_xxxxx(range._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_))
            {
                return prefix;
            }

            // When the check on the range's start and end passes, the whole enclosing section is
            // rebuilt and rendered instead of picking a replacement string.
            if (____xxxx_xxxx__xxx______.___x_xx_xxx__x_xx_x___x(range._x___x__xx__x_x_x_____xx, range.______xx_x__x_xx___xx___))
            {
                var sectionContent = ____xxxx_xxxx__xxx______.__xxxxxxx_xx_xx__x__x__x(range._x___x__xx__x_x_x_____xx, true,
                    out int startIndex, out string endMark);

                // `startIndex` is where the section begins, so both offsets are relative to the
                // section text. For example, with a range from 12 to 15 and a section starting at
                // 10, the offsets are 2 and 5.
                var startIndxInBlock = range._x___x__xx__x_x_x_____xx._____xxxx_x_xx_x____x_x - startIndex;
                var endIndxInBlock = range.______xx_x__x_xx___xx___._____xxxx_x_xx_x____x_x - startIndex;
                // The end marker is inserted first. An insert shifts only the text after it, so
                // the start offset stays correct when the end lies after the start. The section's
                // own end mark is then removed wherever it occurs.
                var blockContent =
                    sectionContent.Insert(endIndxInBlock, Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x_xxx_xxx__xxx__xx__x._x__x___x__xx__xxxx) // 插入末端框
                        .Insert(startIndxInBlock, Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x_xxx_xxx__xxx__xx__x._x_______x___xx___xxx___) // 插入开头框
                        .Replace(endMark, ""); // 移除原尾标

                // This stays null unless the organizer callback below assigns it. A null value
                // means the method returns null with both flags false.
                rendered = null;

                // The callback copies the mode flag into the organizer and runs the trigger there.
                // If that yields a string, the callback writes the string over the organizer's
                // line from column 0. It then reads the text from the resulting block start to the
                // organizer's current start.
                __x_xx_x___xxx__xx__x__._x__xxxxx_x__x_____x_(blockContent, true, (IIxlerioOrganizer organizer) =>
                    {
                        organizer.___xxx_x_____x_xx__x_xx = _xx______x__x_x__x_x_x.___xxx_x_____x_xx__x_xx;
                        var s = organizer.__x_x__x___xxx_(trigger, organizer._____x_xxx__x_x_x_xxx__x,
                            out bool innerHandled, out bool innerReplaced);
                        if (s != null)
                        {
                            organizer._xxx_xx__x___x__x__x_x_x(s, new Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx(organizer._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_, 0),
                                organizer._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, out innerReplaced, false);
                            organizer.____x_x___x_x__._____x_x_xxx_xxx____x_(organizer.____x_x___x_x__.__x_x_x_xx_xx_x____xxx, true, out Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx blockStart,
                                out Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx blockEnd);
                            rendered = organizer.____x_x___x_x__._____x___x_x_x_x__x_x__(blockStart,
                                organizer._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, false);
                        }
                    });

                if (rendered != null)
                {
                    rendered = rendered.Replace(______x_x_xxxx_x__x_x___("s", ""), Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._____x__xx____x_x___xxxx.___x__xx______x__x_x___);
                    // The caller's line is cut at the section start and the rendered block is
                    // spliced in there. Any text of `prefix` after `startIndex` is discarded.
                    result = prefix.Remove(startIndex);
                    result = result.Insert(startIndex, rendered);
                    handled = true;
                    replaced = true;
                }

                return result;
            }
            else if (_xx______x__x_x__x_x_x.___xxx_x_____x_xx__x_xx)
            {
                // Each branch below compares the trigger with a decoded string and the prefix with
                // known forms. When no branch matches, `result` stays null.
                if (trigger == ______x_x_xxxx_x__x_x___("¼", "ðO\u0080Û\u009D¿UÑ~·"))
                {
                    // The cases are backslash-escaped markdown markers followed by a space. The
                    // switch has no default, so any other prefix leaves `result` null before the
                    // suffix test below.
                    switch (prefix)
                    {
                        case "\\* ": //无序列表的起始级数是1
                            result = ______x_x_xxxx_x__x_x___("ëè", "¶B½\u000BeÈ\u008E");
                            break;
                        case "\\- ": //无序列表的起始级数是1
                            result = ______x_x_xxxx_x__x_x___("©«", "¹§)ù«Õ;");
                            break;
                        case "\\+ ": //无序列表的起始级数是1
                            result = ______x_x_xxxx_x__x_x___("YY", "");
                            break;
                        case "\\# ":
                            result = ______x_x_xxxx_x__x_x___("\u00ADµ", "");
                            break;
                        case "\\> ": //markdig无法识别嵌套引用的首级标记
                            result = ______x_x_xxxx_x__x_x___("\u0087à", "\u0001\u0003êÊ¤w");
                            break;
                        case "\\#\\# ": // ## 标题
                            result = ______x_x_xxxx_x__x_x___("", "");
                            break;
                        case "\\#\\#\\# ": // ### 标题
                            result = ______x_x_xxxx_x__x_x___("\u0002\u000B\u000C\u0016", "\u001E\u000EJªh?&øf'9");
                            break;
                        case "\\#\\#\\#\\# ": // #### 标题
                            result = ______x_x_xxxx_x__x_x___("§¨±º\u0080", "\u000Cú>?");
                            break;
                        case "\\#\\#\\#\\#\\# ": // ##### 标题
                            result = ______x_x_xxxx_x__x_x___("", "~\u000FÈÈ\n1Ã\u0082");
                            break;
                        case "\\#\\#\\#\\#\\#\\# ": // ###### 标题
                            result = ______x_x_xxxx_x__x_x___("\u001B\u001CenwxB", "Uõ^\u008EÄE:ìôv`");
                            break;
                    }

                    // This test runs after the switch and can overwrite its result. The last three
                    // characters are dropped whatever the decoded suffix's length, and another
                    // decoded string is appended.
                    if (prefix.EndsWith(______x_x_xxxx_x__x_x___("W<9", "â=xr\u0081\u0094t1ßX")))
                    {
                        prefix = prefix.Remove(prefix.Length - 3) + ______x_x_xxxx_x__x_x___("®§", "");
                        // The list mode is read from the organizer's own range, not from `range`.
                        // Only the mode value is used in the condition below.
                        var curListMode = ____xxxx_xxxx__xxx______.__xxx__x_xx___x_xx_x(_xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx,
                            _xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___, out ___x__xxxxxxxx__x_x____ curListLineMatch, false);

                        // The result becomes the list mark, then the space count, then a decoded
                        // tail. It is set only if the rewritten prefix parses as a sequence and
                        // the mode is not `BulletOrdered`. For example, mark "-" with a space
                        // count of 2 gives "-2" plus the tail.
                        if (Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._____x__xx____x_x___xxxx.__xx__x__x__x_xx_xxxxx(
                            prefix,
                            out int currentLevel,
                            out int spaceCnt,
                            out int totalSeqIndentLen,
                            out string currentListMark)
                            && curListMode != ____xx_xx______xxx__x__x.BulletOrdered)
                        {
                            result = $"{currentListMark}{spaceCnt}" + ______x_x_xxxx_x__x_x___(",)", "\u0090gOºÕ");
                        }
                    }
                }
                else if (trigger == ______x_x_xxxx_x__x_x___("KC", ""))
                {
                    // Each prefix alternative is an exact string match. The first group of
                    // prefixes maps to one result and the second group to another.
                    if (prefix == ______x_x_xxxx_x__x_x___("5ZW\"Þ¬ÏÇ", "")
                        || prefix == ______x_x_xxxx_x__x_x___("¥Z(SK", "5Ø\rÞk\u0095(Lâ\u0099")
                        || prefix == ______x_x_xxxx_x__x_x___("÷\u0082¾Ì¯§", "|Pf¤\u008Bå©°")
                        || prefix == ______x_x_xxxx_x__x_x___("", "")
                        || prefix == ______x_x_xxxx_x__x_x___("\u008E\u0082¼º", "\u0091ýâ`F¬\u009C`")
                        || prefix == ______x_x_xxxx_x__x_x___("@;5)!", "~%®\u000Eð\u0093#¸M"))
                    {
                        result = ______x_x_xxxx_x__x_x___("~z", "T-\u0094=");
                    }
                    else if (prefix == ______x_x_xxxx_x__x_x___("", "¬\u008CS\u001DÓA>\r")
                        || prefix == ______x_x_xxxx_x__x_x___("6*\0#Û", "\u0099qêtí\"ÇO\u000FíM")
                        || prefix == ______x_x_xxxx_x__x_x___("³ÆúÐóë", "\u0017\u0014ùn1B¸"))
                    {
                        result = ______x_x_xxxx_x__x_x___("¦´", "");
                    }
                }
                else if (trigger == ______x_x_xxxx_x__x_x___("À\u008E", "¾\\.Sù[\u0004û[\u001E"))
                {
                    if (prefix == ______x_x_xxxx_x__x_x___("÷\u009F\u0094í", "\u000F¨û÷~QF@1")
                        || prefix == ______x_x_xxxx_x__x_x___("y\u0007OD", "")
                        || prefix == ______x_x_xxxx_x__x_x___("HA/W", "E\u0011LÂÝ3íWôé\t")
                        || prefix == ______x_x_xxxx_x__x_x___("ö\u009Cä\u0092ë", "ª$Ì\u000FÅ\u0092\t}")
                        || prefix == ______x_x_xxxx_x__x_x___("¯Õ½Ë³", "")
                        || prefix == ______x_x_xxxx_x__x_x___("h\u0016o\u0015}", ">\u000FÂ$\u0080ÃÞ")
                        || prefix == ______x_x_xxxx_x__x_x___("M5C\u000Bq\u0019", ""))
                    {
                        result = ______x_x_xxxx_x__x_x___("¿´\u008D\u00AD", "");
                    }
                }
                else if (trigger == ______x_x_xxxx_x__x_x___("Ã\u0082", ""))
                {
                    // 修复表格底部内容
                    var userTableEnd = ______x_x_xxxx_x__x_x___("\0G6U", "");

                    // The length guard keeps the `Substring` start from going negative. The two
                    // lines together act as an ordinal "ends with" test.
                    if (prefix.Length >= userTableEnd.Length &&
                        prefix.Substring(prefix.Length - userTableEnd.Length, userTableEnd.Length) == userTableEnd)
                    {
                        // The result is a decoded head, then the `__xx_x__x_xxxx__xxx` constant,
                        // then a decoded tail.
                        result = ______x_x_xxxx_x__x_x___("ëò", "É~ g=\u001F\u0013¿ú#JÜ\u0093") + Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x_xxx_xxx__xxx__xx__x.__xx_x__x_xxxx__xxx +
                                 ______x_x_xxxx_x__x_x___("\u0003\n", "\u008D{¸e±");
                    }
                }
            }
            else if (trigger == ______x_x_xxxx_x__x_x___("l", ""))
            {
                if (prefix == ______x_x_xxxx_x__x_x___("èé\u008B÷\u0083", "ÑIdCÎ\u008Bu")
                    || prefix == ______x_x_xxxx_x__x_x___("%¥Ñ", "\u0083½\u001B\"*Ë¿Û\u009Diý¬")
                    || prefix == ______x_x_xxxx_x__x_x___("V&¤Ö", "")
                    || prefix == ______x_x_xxxx_x__x_x___("", "")
                    || prefix == ______x_x_xxxx_x__x_x___("ÐÏ", "/÷\u001EFU\u0019¼¿¤°é")
                    || prefix == ______x_x_xxxx_x__x_x___("k\t\u0004", "Î\u0091ýì6\u0006¿Ù"))
                {
                    result = ______x_x_xxxx_x__x_x___("ÚÞ", "\u000C\u0008g|\u00ADº<Æ");
                }
                else if (prefix == ______x_x_xxxx_x__x_x___("HI+\u000F#", "Å£Û\u001D`¸\u0011JEüV\u0099\u0083«\u000C¿A")
                    || prefix == ______x_x_xxxx_x__x_x___("ôÎà", "")
                    || prefix == ______x_x_xxxx_x__x_x___("*J`B", "ÛI¢BeY^ß´\u008B~<"))
                {
                    result = ______x_x_xxxx_x__x_x___(":8", "");
                }
            }

            return result;
        }


        /// <summary>
        /// Public entry point that forwards to the private overload with `keepState` false.
        /// </summary>
        public void __xx____xxxx__x__x_x_x__(
            string text,
            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx start,
            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx end,
            out bool changed,
            bool silent = false)
        {
            __xx____xxxx__x__x_x_x__(text, start, end, out changed, silent,
                false);
        }

        /// <summary>
        /// Replaces the text from `start` to `end` with `text`, touching only the part that
        /// differs.
        /// </summary>
        private void __xx____xxxx__x__x_x_x__(
            string text,
            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx start,
            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx end,
            out bool changed,
            bool silent, bool keepState)
        {
            changed = false;
            // `s` is the current text of the range, read with the same `false` option used for the
            // position shifts below.
            var s = ____xxxx_xxxx__xxx______._____x___x_x_x_x__x_x__(start, end, false);
            // When the content is identical, the method returns with `changed` false and neither
            // bracketing call is made.
            if (s == text)
            {
                // 一样的内容直接忽略，不触发更新
                return;
            }

            //找到开始变化的字符下标
            int prefixLength = __xxxx_xx_x__xxx__x_x_x_(s, text);
            //找到末尾变化的字符下标
            int suffixLength = _x_____xx_x_xx_x__x_(s.Substring(prefixLength), text.Substring(prefixLength));

            if (prefixLength > 0 || suffixLength > 0)
            {
                // `contentLen` is the new middle and `matchLen` is the old middle, since `s.Length
                // - prefix - suffix` equals `matchLen`. For example, `s`="abcdef" and
                // `text`="abXYef" give a prefix of 2 and a suffix of 2. Then `contentLen` is 6-4=2
                // and `matchLen` is 6+2-6=2, so "cd" is replaced by "XY".
                var contentLen = Math.Max(0, text.Length - (prefixLength + suffixLength));
                var matchLen = Math.Max(0, s.Length + contentLen - text.Length);
                //忽略相同前缀
                text = text.Substring(prefixLength, contentLen);
                start = ____xxxx_xxxx__xxx______._x_xxx__xx____x___xxx__x(start, prefixLength, false);
                // `end` is measured from the already shifted `start`, so it spans only the old
                // middle.
                end = ____xxxx_xxxx__xxx______._x_xxx__xx____x___xxx__x(start, matchLen, false);
            }

            // This call and the one at the end bracket the delete and insert steps, each with a
            // decoded string. Only the first call receives `keepState`.
            _xxxxx____x_xx_x_xx__x(______x_x_xxxx_x__x_x___("RLZUEJ\u0011)+.3\r\u001F\u001A\u001CçâüþòÆÀÒÙ", "'ø)Ñ@Ì[Wïi:ì"), keepState);

            bool refreshed;

            // The delete step is skipped for a pure insertion. The insert step below is skipped
            // for a pure deletion, and in that case `changed` stays false.
            if (start != end)
            {
                ____xxxx_xxxx__xxx______._xx_xxxx____x_x__xxx___(start, end, ___x_x__x__x__x_____x___, out refreshed,
                    silent);
            }

            if (text.Length > 0)
            {
                ____xxxx_xxxx__xxx______.____xx__xxx__xx_x_x_x__(start, text, ___x_x__x__x__x_____x___, out refreshed,
                    out changed, silent);
            }

            _xx__xxxx_xx_____xxxx_(______x_x_xxxx_x__x_x___("hF\\SO0\u001F7!\u00145\u000B\u0005\u0010âéøöøôÌÚÜ§", "ÙÈ-QïÊ)\u0092ßùÙCß\u0005"));
        }

        /// <summary>
        /// Returns the length of the common leading run, capped at the shorter string. For example,
        /// "abc" and "abd" give 2, and "ab" and "abc" give 2.
        /// </summary>
        private static int __xxxx_xx_x__xxx__x_x_x_(
            string first, string second)
        {
            var min = Math.Min(first.Length, second.Length);

            for (int i = 0; i < min; i++)
            {
                if (first[i] != second[i])
                {
                    return i;
                }
            }
            return min;
        }

        /// <summary>
        /// Same as the prefix scan but walks both strings from their ends. For example, "xyz" and
        /// "ayz" give 2.
        /// </summary>
        private static int _x_____xx_x_xx_x__x_(
            string first, string second)
        {
            var min = Math.Min(first.Length, second.Length);

            for (int i = 0; i < min; i++)
            {
                if (first[first.Length - 1 - i] != second[second.Length - 1 - i])
                {
                    return i;
                }
            }
            return min;
        }

        /// <summary>
        /// Saves the bitmap to a new file next to the current position's document and inserts a
        /// reference to it. The method does nothing when the feature flag is off or the position
        /// fails the same edit check used by the trigger method.
        /// </summary>
        public void __xxx_xx___x_x_x____xx(SKBitmap bitmap)
        {
            if (!_xx______x__x_x__x_x_x.___x____xxxxx____x____x_)
            {
                return;
            }

            var position = ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_;
            if (!____xxxx_xxxx__xxx______.__xxxx_x___xx_______x__x ||
                ____xxxx_xxxx__xxx______.___x__x_x_xx_x_x_xxxxx(position._xxxx__x_x_____x____xx_))
            {
                return;
            }

            // A fresh GUID in the file name keeps repeated inserts from overwriting an earlier
            // image.
            var guid = Guid.NewGuid();
            var extension = _x__xxxx_x__xxx_xxx._x_x___x_x_xx_xxx__xx___;
            var fileName = _xx______x__x_x__x_x_x._xx__xxx_xx__xx_____x_ + ______x_x_xxxx_x__x_x___("L", "\u000B\t7\u0018G\u0011ý¹Üx") + $"{guid}" + ______x_x_xxxx_x__x_x___("X", "") + extension;
            var imageFilePath = Path.Combine(____xxxx_xxxx__xxx______.__xx_x__x__xxxx__xx_x_x_(position), fileName);
            // A failed save is logged with its own number and the method stops before anything is
            // inserted.
            try
            {
                __x_xx_x___xxx__xx__x__.__xxx_x___xx__x_xx__xx__(bitmap, imageFilePath, _x__xxxx_x__xxx_xxx.____xxxxxxx_____________, _x__xxxx_x__xxx_xxx._xx___x___________x_x_);
            }
            catch (Exception e)
            {
                _x__x_xxx_xxx____xxx__._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(______x_x_xxxx_x__x_x___("öÖ×©©·ú\u0095\u0087Ï\u0085\u009Csi3xH\\BWMd/'+\t\t\tU\u000Câùåý±\u0086èÌØ§¹¤¾±\u008BÖÓ", "") + $"{e}"), 6708);
                return;
            }

            // The file is checked after the save call. A missing file is logged with a separate
            // number, and no reference is inserted.
            if (!File.Exists(imageFilePath))
            {
                _x__x_xxx_xxx____xxx__._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(______x_x_xxxx_x__x_x___("\u009C\u0080\u0081\u0083\u0093\u0099%x|:RIYS\u001D&\"&4\u0001\u0017N\u0011\tñãÿÿ¿ÖÌÇÏ§éý÷º\u008A\u0089\u0080Úlfd7{]E@Na);v", "") + imageFilePath), 6712);
                return;
            }
            _x_____x___xx_xx_xx_x(imageFilePath);
            // The reference uses only the file name, not the full path. A decoded prefix is added
            // when the check on the position's first component passes.
            string imageSource =
                ______x_x_xxxx_x__x_x___("\u0001|s\u001D", "}xÞKÅ¨\u0093a0áÑéCÐT") +
                fileName +
                ______x_x_xxxx_x__x_x___("w", "");
            if (____xxxx_xxxx__xxx______.____xxx_x_xx_x__xxx_xxxx(position._xxxx__x_x_____x____xx_))
            {
                imageSource = ______x_x_xxxx_x__x_x___("e", "") + imageSource;
            }

            _x_x__xx_____xx_x_xx___x(imageSource, out bool inserted, out bool insertedReplaced);
        }

        private void _x_____x___xx_xx_xx_x(string imageFilePath)
        {
            _xx______x__x_x__x_x_x.__xxxxx_xxx___xxxxx_xx(imageFilePath);
        }

        /// <summary>
        /// Converts markdown and inserts it. When `editOnly` is true, the output gets one
        /// post-processing step plus the newline step. Otherwise it may get a different conversion,
        /// then is scanned for content points.
        /// </summary>
        public void ___xxx_xx______x____xxx_(string markdown, bool keepFormat)
        {
            var position = ___x_x__xx________xx__._____x__xx_x__xx_x_x__x_;
            var editOnly = !____xxxx_xxxx__xxx______.__xxxx_x___xx_______x__x ||
                ____xxxx_xxxx__xxx______.___x__x_x_xx_x_x_xxxxx(position._xxxx__x_x_____x____xx_);
            var converted = Ixlerio.__xx___x__x_xxxxxx_xxx_x.___x_x_xx_____xx_xx_xx__._x__x__xxxxxx_xx_xx___x_(markdown,
                false, false, keepFormat);
            // The extra replacement runs only when the source markdown contains the
            // `_xxxx__xx_xxxxxx____x_` constant.
            if (markdown.Contains(Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x_xxx_xxx__xxx__xx__x._xxxx__xx_xxxxxx____x_))
            {
                converted = converted.Replace(______x_x_xxxx_x__x_x___("\u0091¨", "¤EEl\u001B"), ______x_x_xxxx_x__x_x___("(", "X\u0085Gü\u001E"));
            }

            if (editOnly)
            {
                converted = _x_x_xxxxxx_x__xx__x___x(converted);
            }
            else if (_x__xxxx_x__xxx_xxx.___x__xxxxx__xxx_x_x_)
            {
                converted = __x_xx__xx_xx_x___x__xx(converted, position);
            }

            List<Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.___x__xx_x_x___xxxx__x> findAllConentPoints = null;
            string convertedWithNewLines;

            if (editOnly)
            {
                convertedWithNewLines = __x_xx_x___xxx__xx__x__.__xxxxxx__xxxx_x___xxx(converted, true, false);
            }
            else
            {
                convertedWithNewLines = converted;
                findAllConentPoints = __x_xx_x___xxx__xx__x__.__xx_x_x________x_x__xxx(convertedWithNewLines);
            }

            // Content points are searched only on the non-`editOnly` path. If that search returns
            // a list, it is handed to `_xx___xx_xxxx_____xxxx__` and the plain insert below is
            // skipped.
            if (findAllConentPoints != null)
            {
                _xx___xx_xxxx_____xxxx__(findAllConentPoints);
                return;
            }

            // `keepFormat` was already given to the conversion, and this insert passes false.
            __xxx_xx___x_x_x____xx(convertedWithNewLines, false);
        }

        /// <summary>
        /// Inserts pasted text, first trying the content-point route. That route is tried only when
        /// the mode flag is on, the text is not purely table rows, and the check on the organizer's
        /// range start passes.
        /// </summary>
        public void _____x_xxx_xxx__x__x__x_(string text, bool keepFormat)
        {
            __xx__xxx_xx_xxx_xxxxx__(text, out bool hasTableRows, out bool hasOtherRows,
                out string[] allCurLines, out int maxColumnCount);

            var tableWithoutAnyOtherContent =
                hasTableRows && !hasOtherRows; // 存在表格行并且所有行均为表格行
            //采用表格模式展示
            List<Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.___x__xx_x_x___xxxx__x> findAllConentPoints = null;

            if (_xx______x__x_x__x_x_x.___xxx_x_____x_xx__x_xx && !tableWithoutAnyOtherContent &&
                ____xxxx_xxxx__xxx______._x_xxxx__x__xx_xx_xx_x(_xx______x__x_x__x_x_x._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx))
            {
                findAllConentPoints = __x_xx_x___xxx__xx__x__.__xx_x_x________x_x__xxx(text);
            }

            if (findAllConentPoints != null)
            {
                _xx___xx_xxxx_____xxxx__(findAllConentPoints);
                return;
            }

            __xxx_xx___x_x_x____xx(text, keepFormat);
        }

        /// <summary>
        /// 当前文本是否含有表格行
        /// </summary>
        private void __xx__xxx_xx_xxx_xxxxx__(
            string text,
            out bool hasTableRows,
            out bool hasOtherRows,
            out string[] lines,
            out int maxColumnCount)
        {
            // The text is split on '\n' only, so a CRLF line keeps its '\r'. Text ending in a
            // newline yields a final empty line that is classified too. Each line sets exactly one
            // of the two flags, and the column count is the largest reported by any table line.
            hasTableRows = false;
            hasOtherRows = false;
            lines = text.Split('\n');
            maxColumnCount = 0;
            foreach (var curLine in lines)
            {
                int columnCount;
                if (Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._____x__xx____x_x___xxxx.____xxxx__x_x_x_xx__x_x(curLine, out columnCount))
                {
                    hasTableRows = true;
                    maxColumnCount = Math.Max(maxColumnCount, columnCount);
                }
                else
                {
                    hasOtherRows = true;
                }
            }
        }
    }
}
