/*
 * Helpers that pick markup tags by their Position, find the tag that opens the element enclosing a
 * section, and turn tags and line styles into text fragments. The selection helpers count matches
 * first and then fill an array of exactly that size. FindEnclosingStart walks a flat, ordered tag
 * list: it tracks nesting depth to find where a section closes, then scans backwards from there.
 * GetHtmlFragment and GetBlockTag test the tag's Type in a fixed order and return the first match,
 * choosing by IsOpen, with an empty string for unhandled types. The LineType helpers map a style
 * to fixed syntax pieces or to a list kind.
 */
using System;
using System.Collections.Generic;
using Ixlerio._xx__xxxx__xxxx_x_x_x_x_x.__xxxxxxxx_____xx__x_x_;
using Newtonsoft.Json;
using SkiaSharp;
using System.Web;
using WelreLio._xxx__x_x_x__xx__x_x___.__x_xx_x_x_xx_x_x_x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    public partial class _xx_xx_x_x__x__xx_xx_xx
    {
        // Utility functions
        // -----------------

        /// <summary>
        /// Find lines whose number is after the first number and up to and including the second one.
        /// </summary>
        private MarkupTag[] GetTagsInNumberRange(IEnumerable<MarkupTag> lines, int afterNumber, int upToNumber)
        {
            // The first pass counts matches so the result can be allocated at its exact size, and
            // the second pass applies the same test to fill it. Both tests must stay identical or
            // the index will overrun or leave default slots. The range excludes afterNumber and
            // includes upToNumber: with 3 and 5, Positions 4 and 5 are kept but 3 is not. If
            // afterNumber is at least upToNumber, the result is empty. The input is enumerated
            // twice, so it must yield the same sequence both times.
            int count = 0;
            foreach (var t_line in lines)
            {
                if (t_line.Position > afterNumber
                    && t_line.Position <= upToNumber)
                {
                    count++;
                }
            }

            // The index advances only on a match and ends equal to count, with matches kept in
            // input order.
            var result = new MarkupTag[count];
            var index = 0;
            foreach (var t_line in lines)
            {
                if (t_line.Position > afterNumber
                    && t_line.Position <= upToNumber)
                {
                    result[index++] = t_line;
                }
            }
            return result;
        }

        /// <summary>
        /// Filter by number and by start/end flag.
        /// </summary>
        private MarkupTag[] FilterByNumber(List<MarkupTag> lines, int number, bool isStart)
        {
            // This uses the same two-pass pattern with exact Position equality and a matching
            // IsOpen flag. For example, number 7 with isStart false returns only the closing tags
            // at Position 7, in list order, or an empty array if there are none.
            int count = 0;
            foreach (var t_line in lines)
            {
                if (t_line.Position == number
                    && t_line.IsOpen == isStart)
                {
                    count++;
                }
            }

            var result = new MarkupTag[count];
            var index = 0;
            foreach (var t_line in lines)
            {
                if (t_line.Position == number
                    && t_line.IsOpen == isStart)
                {
                    result[index++] = t_line;
                }
            }
            return result;
        }

        /// <summary>
        /// Find the element that opens the task enclosing the given section start.
        /// </summary>
        private MarkupTag? FindEnclosingStart(MarkupTag sectionStart, List<MarkupTag> elements)
        {
            // Only tags of type __x___xx_______x____x_x_ affect depth: each opening adds one and
            // each closing subtracts one. targetDepth records the depth at which an element equal
            // to sectionStart opened. The first later closing tag that drops depth below it closes
            // that section. For example, with open A (depth 1), open sectionStart (depth 2, target
            // 2), then a close (depth 1, below 2), that close is the section end. Before the
            // match, targetDepth is -1, so closings in a balanced list cannot stop the loop early.
            MarkupTag? sectionEnd = null;

            int depth = 0;
            int targetDepth = -1;
            for (int i = 0; i < elements.Count; i++)
            {
                var parentCandidate = elements[i];
                if (parentCandidate.Type == MarkupType.__x___xx_______x____x_x_)
                {
                    if (parentCandidate.IsOpen) // startSection
                    {
                        depth++;
                        if (parentCandidate.Equals(sectionStart))
                        {
                            targetDepth = depth;
                        }
                    }
                    else // endSection
                    {
                        depth--;
                        if (depth < targetDepth)
                        {
                            sectionEnd = parentCandidate;
                            break;
                        }
                    }
                }
            }

            // This is reached when sectionStart never compared equal to a listed tag of that type,
            // or its section was never closed. The method logs and returns null.
            if (!sectionEnd.HasValue)
            {
                Log.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(__xx_xx_x__xxx_x_xxx___("Should have found parent task-ish element! Document must not have been valid? Parents are:\n\n{0}", ""), Array.Empty<object>()), 3172);
                return null;
            }

            // Look backwards from the section end for the nearest opening task element.
            for (int i = elements.IndexOf(sectionEnd.Value) - 1; i >= 0; i--)
            {
                // The scan steps back from just before the section end and returns the nearest
                // opening tag of type __x_xxx__xxx_xx___xx_xx_, which may lie before sectionStart.
                // IndexOf uses equality, so if an equal tag appears earlier in the list, the scan
                // starts from that first occurrence.
                if (elements[i].Type == MarkupType.__x_xxx__xxx_xx___xx_xx_
                    && elements[i].IsOpen)
                {
                    return elements[i];
                }
            }

            // This is reached when no opening tag of that type precedes the section end. The
            // method logs and returns null instead of throwing.
            Log.____xxxxx___xx__xx_x__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(__xx_xx_x__xxx_x_xxx___("Þø¾ÄØÇÈ¨ªº¢¸\u0097Ë\u0094\u0095`o/prQEV", ""), Array.Empty<object>()), 3182);
            return null;
        }

        /// <summary>
        /// Get the HTML fragment for an element.
        /// </summary>
        private string GetHtmlFragment(MarkupTag element, MarkupTag? sectionStart, int address, _xx__xxxx_xxxxx_xxx_____.ExportColors theme, string imagePrefix, string imageUrlBase, Func<string, bool> needsBackground)
        {
            // Each branch returns one fixed string for a closing tag and another for an opening
            // tag. Only some types use the other parameters. Types with no branch here, such as
            // _xxxx__xxxxxxxx____x_x and __x_x__xx_xxxx____x_x___, fall through to the empty
            // string at the end.
            if (element.Type == MarkupType._x_x__x_xx_x_x_x_xx_xxxx)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("\u000E\u0016\"y", "\u0015:Ç\u001Bëk-p+¸±");
                else
                    return __xx_xx_x__xxx_x_xxx___("\0!t", "\nÀ\u000BfÈ\u0018");
            }

            if (element.Type == MarkupType.__xx_xxx_______xxx____x_)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("\u001B\u0001\\\u0002", "ÂÝï\u0096æÎ\u000C");
                else
                    return __xx_xx_x__xxx_x_xxx___("(r\u001C", "");
            }

            if (element.Type == MarkupType._x__x_____________xx_x)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("öþ\u00ADá", "");
                else
                    return __xx_xx_x__xxx_x_xxx___("ôºè", "Ê^ÄÚe ");
            }

            if (element.Type == MarkupType.__x_xxx___xx_x________)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("\u0014\0E\u0003", "6kp\u0016¾dÐ¯õ\u0088");
                else
                    return __xx_xx_x__xxx_x_xxx___("ºþª", "");
            }

            if (element.Type == MarkupType._x__xxx___xxx_x____x_x_x)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("Á*o|~D\u0016", "YÀ\nÙ;®");
                else
                    return __xx_xx_x__xxx_x_xxx___("\u009BÍÚØ¦ô", "ßì\u00AD-É»ä\u0087È");
            }

            if (element.Type == MarkupType.__x_x_x_x____x__x_xxxx__)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("'\rZEG\0", "þ\u0016]¨´âÈl");
                else
                    return __xx_xx_x__xxx_x_xxx___("A÷þâ§", "gXòÊ\u001E\u0088QDS\u00AD¢");
            }

            if (element.Type == MarkupType._xxxx___x_x___x_x_xx_)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("\u009E\u0086ÃÂÜû", "\u0090_êÇàcn\u009C}¤ì");
                else
                    return __xx_xx_x__xxx_x_xxx___("ø¸§»Þ", "\u008AÕ!CM<9\u000Fj");
            }

            if (element.Type == MarkupType.___x_x__x_xxx____xxx_)
            {
                string color = "";
                // color stays empty unless a needsBackground callback is supplied and returns true
                // for this tag's Link. A null callback just means no extra piece.
                if (needsBackground != null
                    && needsBackground(element.Link))
                {
                    color = __xx_xx_x__xxx_x_xxx___("Â<-002", "");
                }

                // The opening fragment places element.Link and then color between fixed pieces, so
                // the link value reaches the output as stored.
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("rz=]", "");
                else
                    return __xx_xx_x__xxx_x_xxx___("»ïµôÑÏ×\u0085\u009D", ",ï¢È\u007FÇM4") + element.Link + __xx_xx_x__xxx_x_xxx___("J", "") + color + __xx_xx_x__xxx_x_xxx___("@", "¢Ñ\u009EkÙ\u0004)4");
            }

            // This branch handles opening tags of this type only. Closing tags of this type skip
            // every branch and yield the empty string.
            if (element.Type == MarkupType._x_xx_x_x_x________xx__x && element.IsOpen) // Open tag only, for images
            {
                // When imagePrefix is non-null and Value starts with it, the prefix is cut off and
                // the rest is appended to imageUrlBase. For example, prefix "img:", Value
                // "img:a.png" and base "/files/" give the source "/files/a.png". Otherwise the
                // whole Value is placed between the two other pieces.
                if (imagePrefix != null
                    && element.Value.StartsWith(imagePrefix))
                {
                    string fileName = element.Value.Substring(imagePrefix.Length);
                    return __xx_xx_x__xxx_x_xxx___("<img src=\"", "q\u000B\u007FñÎu\u001Eß") + imageUrlBase + fileName + __xx_xx_x__xxx_x_xxx___("gl .\u0018\u0004\nK_àâáéÌÆ×\u008F\u009Cª¤½±±\u0083ÖÔ\u008Dfxeq|GA\u0019Z. 79d\u0007\u0003\u0007\u000Eîå´´²\u009A", "§®N\u00A0ì\u009D");
                }
                else
                    return __xx_xx_x__xxx_x_xxx___("\u0095ÙÚÙå¿¡¹ÜÊ", "Z§þ¨k;{") + element.Value + __xx_xx_x__xxx_x_xxx___("", "");
            }

            // This branch also handles opening tags only. Value has each occurrence of the
            // helper's string removed and is then deserialized into an options object.
            if (element.Type == MarkupType.______x_____x____xx_x__ && element.IsOpen) // Open tag only
            {
                var options = JsonConvert.DeserializeObject<_x__xxx__xx_xx_____xxx_>(element.Value.Replace(__xx_xx_x__xxx_x_xxx___("{", ""), ""));
                // An unset color (SKColor.Empty) is filled from the theme's
                // _x_x__xxx___xx____xx_x_x. Without a theme it becomes opaque black, because the
                // three-argument SKColor constructor sets alpha to 255.
                if (options._xx___x_x_x___xxxxxxxx_x == SKColor.Empty)
                    options._xx___x_x_x___xxxxxxxx_x = theme != null
                        ? theme._x_x__xxx___xx____xx_x_x
                        : new SKColor(0, 0, 0);
                // The options are re-serialized and URL-encoded so the JSON can sit inside the
                // fragment. The output also records address and the tag's own Position.
                var serialized = HttpUtility.UrlEncode(JsonConvert.SerializeObject(options));
                return __xx_xx_x__xxx_x_xxx___("o3\u000C\u000FO\u0015\u0011åøá¤\u0082ÊÏÁÔáê¢ª¼\u0095\u0088\u0080Æ!%c}qBHF\u0016/($?q", "")
                    + serialized
                    + __xx_xx_x__xxx_x_xxx___(" 5v7<LDRTV%&iy\u000F\u0008\u0002\u001C\u001AêûýßÅÁÛÙÏê®¶°\u0094ª\u008F\u0081\u0094,", "")
                    + $"{address}"
                    + __xx_xx_x__xxx_x_xxx___("\u0010", "PÈ&ü\u0001òåx\u001E")
                    + $"{element.Position}"
                    + __xx_xx_x__xxx_x_xxx___("\u0012`i\u007Fi", "\u00AD\u0013P*¢a\u009AÅ");
            }

            if (element.Type == MarkupType.__x___xx_______x____x_x_)
            {
                // The opening fragment uses sectionStart's Value, not the element's own Value, and
                // encodes it for an HTML attribute. With no sectionStart, an opening tag falls
                // through to the empty string.
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("\u0017\u001DJ0& k", "");
                else if (sectionStart.HasValue)
                    return __xx_xx_x__xxx_x_xxx___("Ö\u0082\u0088ai.", "\r·ÌYÕûÔ0,¶õ\u008BK") + HttpUtility.HtmlAttributeEncode(sectionStart.Value.Value) + __xx_xx_x__xxx_x_xxx___("\u001B", "");
            }

            return "";
        }

        /// <summary>
        /// Get the markdown fragment for an element.
        /// </summary>
        private string GetBlockTag(MarkupTag element)
        {
            // The output depends only on Type and IsOpen; Link and Value are never read. Unlike
            // GetHtmlFragment, every listed type, including the link, image and
            // ______x_____x____xx_x__ types, has both an opening and a closing fragment. Unlisted
            // types give the empty string.
            if (element.Type == MarkupType._x_x__x_xx_x_x_x_xx_xxxx)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("ÈÔa4", "");
                else
                    return __xx_xx_x__xxx_x_xxx___("f\u0003V", "eZ(r\u0096\u0018I");
            }

            if (element.Type == MarkupType.__xx_xxx_______xxx____x_)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("@¬ã¯", "");
                else
                    return __xx_xx_x__xxx_x_xxx___(".p\u001E", "Ì\u009A°ù\u0081Ps");
            }

            if (element.Type == MarkupType._x__x_____________xx_x)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("9#f$", "¨Ó<L");
                else
                    return __xx_xx_x__xxx_x_xxx___("Þ\u009CÎ", "<¸Ú\u0013ñÚ!.\u0004nùI");
            }

            if (element.Type == MarkupType.__x_xxx___xx_x________)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("\u008D\u0097Ìø", "Ù\u00AD4õe\u001D\\");
                else
                    return __xx_xx_x__xxx_x_xxx___("T\u001CH", "\u0093Jõ\u0094ÐÈ\u0087@þÐøjW");
            }

            if (element.Type == MarkupType._x__xxx___xxx_x____x_x_x)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("mw<\t\t\u0011E", "");
                else
                    return __xx_xx_x__xxx_x_xxx___("\u007F)><:X", "æ?~\u009EQð}\u000EßþßÇ");
            }

            if (element.Type == MarkupType.__x_x_x_x____x__x_xxxx__)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("RZ\u000Föú¯", "bTòÄ\\ê");
                else
                    return __xx_xx_x__xxx_x_xxx___("!W^B\u0007", "ªÇø±B\u0015H");
            }

            if (element.Type == MarkupType._xxxx___x_x___x_x_xx_)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("`", "ö×]¶8L\u0019\u0007´\u00AD:");
                else
                    return __xx_xx_x__xxx_x_xxx___("ì¤«\u0087Ò", "_³\u0012«Þ\u009EP");
            }

            if (element.Type == MarkupType.___x_x__x_xxx____xxx_)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("", "Ù¨Oý");
                else
                    return __xx_xx_x__xxx_x_xxx___("", "µ¶P,X\u0087d\u0090ëv");
            }

            if (element.Type == MarkupType._xxxx__xxxxxxxx____x_x)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("\u0098\u0084ÁÉ¡©ð", "i¶¹Êã\u0018/ùá¾¡");
                else
                    return __xx_xx_x__xxx_x_xxx___(" -->", "\u0005É\u0089ËWV");
            }

            if (element.Type == MarkupType.__x_x__xx_xxxx____x_x___)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("×Ý\u008Aqia(", "");
                else
                    return __xx_xx_x__xxx_x_xxx___("", "");
            }

            if (element.Type == MarkupType._x_xx_x_x_x________xx__x)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("\0l9!91X", "");
                else
                    return __xx_xx_x__xxx_x_xxx___("Ë\u008Dvlz;AEQDMxn:7\0\u000F\nTC", "i\tADõë\\\u001DÉ");
            }

            if (element.Type == MarkupType.______x_____x____xx_x__)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("Á*\u007Fc{O\u0016", "2\u0016\\Y²s#O\u0090Ëâ$\u0084");
                else
                    return __xx_xx_x__xxx_x_xxx___("} -->", "É¬ÇlÅ\u001A");
            }

            if (element.Type == MarkupType.__x___xx_______x____x_x_)
            {
                if (!element.IsOpen)
                    return __xx_xx_x__xxx_x_xxx___("0<iQIA\u0008", "\u008FÓH`'\u001E");
                else
                    return __xx_xx_x__xxx_x_xxx___("?yayq\u0006NXZ1:mu-\u0015\r\u001DX¿", "p~¡rû%lÑ]G}è\u0081");
            }

            return "";
        }

        /// <summary>
        /// Markdown on task element.
        /// </summary>
        private string GetTaskMarkdown(LineType style, out string prefix, out string checkbox)
        {
            // Both out values start as null. checkbox is set only for BulletTodo and BulletDone,
            // and prefix stays null on every path.
            prefix = null;
            checkbox = null;
            switch (style)
            {
                case LineType.Normal:
                    return __xx_xx_x__xxx_x_xxx___("\"", "");
                case LineType.BulletUnordered:
                case LineType.BulletOrdered:
                    return __xx_xx_x__xxx_x_xxx___("Ðª", "");
                case LineType.BulletTodo:
                    checkbox = __xx_xx_x__xxx_x_xxx___("µ§«¹", "¼\u000By\u0080");
                    return __xx_xx_x__xxx_x_xxx___("\u009D\u0091", "cã\u0084&°\",F");
                case LineType.BulletDone:
                    checkbox = __xx_xx_x__xxx_x_xxx___("ÈÜÔ¤", "");
                    return __xx_xx_x__xxx_x_xxx___("95", "");
                case LineType.H1: // e.g. #
                case LineType.H2:
                case LineType.H3:
                case LineType.H4:
                case LineType.H5:
                case LineType.H6:
                    // The digit is '1' + (int)style - 2, so it comes out as 1 to 6 only if H1
                    // through H6 have consecutive enum values starting at 2. For example, a style
                    // whose value is 4 gives '3'.
                    return __xx_xx_x__xxx_x_xxx___("æ", "") + ((char)('1' + (int)style - 2)).ToString();
                case LineType.HR:
                    return __xx_xx_x__xxx_x_xxx___("¹ª", "¥Ìùeæ>\\Å");
                default:
                    // Styles not listed above throw, so callers must pass only the handled
                    // LineType values.
                    throw new Exception(__xx_xx_x__xxx_x_xxx___("ÿßÝÇ¶¨·¯\u0087\u008DÐ\u0087\u009FtlsiCYXcG5)", "\u000Eðs8º´û"));
            }
        }

        /// <summary>
        /// Map a style to its list kind, or null for styles that are not lists.
        /// </summary>
        private LineType? GetListKind(LineType style)
        {
            switch (style)
            {
                case LineType.BulletUnordered:
                case LineType.BulletOrdered:
                    return style;
                case LineType.BulletTodo:
                case LineType.BulletDone:
                    return LineType.BulletTodo;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get the string part corresponding to the markdown syntax for a given style.
        /// </summary>
        public string GetMarkdownSyntax(LineType ___x____xx_xx_x___x____, string ___xx__x__xxxx__x__x_x_x = null)
        {
            switch (___x____xx_xx_x___x____)
            {
                case LineType.BulletUnordered:
                    return __xx_xx_x__xxx_x_xxx___("åû", "");
                case LineType.BulletTodo:
                case LineType.BulletDone:
                    if (___xx__x__xxxx__x__x_x_x != null)
                        return __xx_xx_x__xxx_x_xxx___("{0}", "riõÆ/:®xCÑò ");
                    else
                        return __xx_xx_x__xxx_x_xxx___("¤´", "");
                case LineType.BulletOrdered:
                    string extra = "";
                    // The line is parsed with MarkdownLineParser.IsOrderedBullet, and only the
                    // second out integer, the item number, is kept. A number of 1 adds nothing.
                    // Any other number, say 3, is placed between two fixed pieces and appended
                    // after the base string.
                    if (___xx__x__xxxx__x__x_x_x != null) // counts are optional
                    {
                        MarkdownLineParser.IsOrderedBullet(___xx__x__xxxx__x__x_x_x, out int _, out int i, out int _, out string _);
                        if (i != 1)
                            extra = __xx_xx_x__xxx_x_xxx___("\u0090ÄÊ¤¾§çÃ", "¥\u000E¹CT^5\u0007GJÄÔó") + $"{i}" + __xx_xx_x__xxx_x_xxx___("¼", "tÛ\u0005Ióàtú");
                    }
                    return __xx_xx_x__xxx_x_xxx___("éá", "ÏÈ\u0083j\u001Bê¡") + extra;
                default:
                    // Normal, headings, HR and any other non-bullet style throw here, so only the
                    // four bullet styles are accepted.
                    throw new Exception(__xx_xx_x__xxx_x_xxx___("Unshowable bullet ", "\u00A0käc"));
            }
        }
    }
}
