/*
 * Turns tokens and paragraph styles into output text fragments, and trims selections. One method
 * starts from an opening token of one kind and finds its matching closing token. It then returns
 * the nearest earlier opening token of a second kind. The context-aware formatter can take such a
 * token as its pairedToken and HTML-attribute-encode that token's value, while a second formatter
 * maps token kinds to fixed strings without any context. Style helpers pick a paragraph prefix,
 * collapse list styles into groups and build a list opener, reading ordered-list numbering from an
 * info string. The selection method moves both ends past whitespace or punctuation and rebuilds
 * the range, keeping its anchor side and whether it was collapsed.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Web;
using Ixlerio.____xxx_x_x__x___xx_x.ATT;
using Ixlerio.______x__xx_xxxxx_xx_x;
using WelreLio._x_xx___x_xx__x______xx;

namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public partial class _x_____x__xx____x_____xx
    {
        /// <summary>
        /// Finds the closing token that matches the given opening token of kind
        /// __xx_xxx___xxxx__xxxxx_. It then returns the nearest opening token of kind
        /// _xxx_x_xx__xxx_x_xx_xx_ before that closing token, or null after a report. Only tokens
        /// of the first kind change depth: a set flag adds one, an unset flag subtracts one.
        /// Example: open, open(token), close, close gives depths 1 and 2 (tokenDepth 2), then 1,
        /// which is below 2, so the first close is the match.
        /// </summary>
        private _xx_x__x__xx_xx__x__x__x? _xxx____x_x__x__x_x_x_x(_xx_x__x__xx_xx__x__x__x token, List<_xx_x__x__xx_xx__x__x__x> tokens)
        {
            _xx_x__x__xx_xx__x__x__x? closingToken = null;
            int depth = 0;
            // Stays -1 until the given token is reached, so the match test depth < tokenDepth only
            // ends the scan once depth falls below the level the token opened.
            int tokenDepth = -1;
            for (int i = 0; i < tokens.Count; i++)
            {
                _xx_x__x__xx_xx__x__x__x current = tokens[i];
                if (current._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__xx_xxx___xxxx__xxxxx_)
                {
                    if (current.__xx____xxx___x_x_xx_xx)
                    {
                        depth++;
                        // The token is recognised by Equals on its value, so it must be in the
                        // list for any match to be found.
                        if (current.Equals(token))
                        {
                            tokenDepth = depth;
                        }
                    }
                    else
                    {
                        depth--;
                        if (depth < tokenDepth)
                        {
                            closingToken = current;
                            break;
                        }
                    }
                }
            }
            // No closing token was found, for example when the token is absent or never closed.
            // This is reported with the number 3119 and null is returned.
            if (closingToken is null)
            {
                __xx___x__x__x___x_xxxxx._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x_x__x__xxx_x___x______("\"\n\u001B\u0015åã®áó\u0083ÌØÖÛæ¨º¿Â\u009A\u0080\u0096\u0090&kxzE", "p\u00A0²\u00A0ÚÍ")), 3119);
                return null;
            }
            // Walks backward from just before the closing token's first index in the list. The
            // scan can go past the opening token itself, so the result is the last qualifying
            // token of the second kind anywhere before the closing.
            for (int j = tokens.IndexOf(closingToken.Value) - 1; j >= 0; j--)
            {
                if (tokens[j]._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._xxx_x_xx__xxx_x_xx_xx_ && tokens[j].__xx____xxx___x_x_xx_xx)
                {
                    return tokens[j];
                }
            }
            // Reaching this point means no set-flag token of the second kind comes before the
            // closing token; it is reported with the number 3129.
            __xx___x__x__x___x_xxxxx._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x_x__x__xxx_x___x______("\r%q9+\u0012\u001F\u001D\u0019÷ýõä¾ÃÀÒÝá®\u00A0£³\u0080", "\u0080Ç\"Ø¸\u001F ")), 3129);
            return null;
        }
        /// <summary>
        /// Formats one token as an output fragment, chosen by its kind and by its flag, which marks
        /// an opening token as in the depth count above. Unhandled combinations return an empty
        /// string. These include an opening __xx_xxx___xxxx__xxxxx_ token with no paired token, and
        /// unset-flag tokens of the two kinds tested with &amp;&amp; below.
        /// </summary>
        private string __xx_x_x_x_x__x_______xx(_xx_x__x__xx_xx__x__x__x token, _xx_x__x__xx_xx__x__x__x? pairedToken, int index, __x_xxxx_xx_xxxx_xx_x theme, string pathPrefix, string pathReplacement, Func<string, bool> shouldMark)
        {
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__x__xxx___________xxxx)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("", "");
                }
                return _x_x__x__xxx_x___x______("\u00ADú¡", "\u008B~Û«äé");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._xx_xxxxx_x_xx_____xxx_)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("ûá¼â", "7¼§,©`¡>");
                }
                return _x_x__x__xxx_x___x______("\u0092Ü\u0082", "ëOí\u0085j3ì°_R\u0003");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._x__x_____x___x___x_xx_)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("¿¥ä¦", "Y/\u0005õ\u008BXõõc");
                }
                return _x_x__x__xxx_x___x______("ö¤æ", "");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._xxxx______xx_xxxx_x_xxx)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("\u008E\u0096³ù", "\u0097*ywh\u0013©_¤7");
                }
                return _x_x__x__xxx_x___x______("\u008AÎú", "\u008FD+·Ã\u0086y),");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__x_xx__x__x_x_xx_______)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("DPåâðþ\u009C", "h\u0010I¶_n\r");
                }
                return _x_x__x__xxx_x___x______("±÷ôÆÌ\u008E", "S«\u001Cr§0N7ÜnÏ.×+");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__xx_xx_xxx_xx__xx_xxx_x)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("NVóòþ«", "");
                }
                return _x_x__x__xxx_x___x______(";}`l\u001D", "?¹Î?¿ô°´");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.___xxxx___xxx_x______)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("ÿå¢\u00AD½Ø", ".\u0095p\u008F¡ÀßÛ");
                }
                return _x_x__x__xxx_x___x______("'Q\\R\t", "\u008Fû¸Ö\u009Eô~");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.___x__xx_x_xx__x_xx__x_x)
            {
                // The marker is filled only when a predicate is given and it accepts the token's
                // value. It is used only in the opening fragment, between the value and the final
                // fixed piece.
                string marker = "";
                if (shouldMark is not null && shouldMark(token._x_x_xx_x__xxx_x___x_x_x))
                {
                    marker = _x_x__x__xxx_x___x______("Ö\u0089d~t\u007FU\u0015\ri_(*<2B", "o\nK2\u0014é");
                }
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("zb5e", "");
                }
                return _x_x__x__xxx_x___x______("", "") + token._x_x_xx_x__xxx_x___x_x_x + _x_x__x__xxx_x___x______("\t", "") + marker + _x_x__x__xxx_x___x______("£", "-\u0091ýà");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._x___xxxxx___________xx_ && token.__xx____xxx___x_x_xx_xx)
            {
                // Rewrites a leading prefix. With pathPrefix "img/", pathReplacement "cdn/" and
                // value "img/a.png", rest is "a.png" and the output contains "cdn/a.png". A null
                // pathPrefix skips the rewrite and the value is used as it is.
                if (pathPrefix is not null && token._x_____x____xxxx__x__x__.StartsWith(pathPrefix))
                {
                    string rest = token._x_____x____xxxx__x__x__.Substring(pathPrefix.Length);
                    return _x_x__x__xxx_x___x______("y%>=A\u001B\u001D\u0015@¦", "ý£ï³") + pathReplacement + rest + _x_x__x__xxx_x___x______("", "À#r\u0005´Ó¡\u001B¢Þ\u008B\u0017z");
                }
                return _x_x__x__xxx_x___x______("\u0019E^]a;=5`F", "") + token._x_____x____xxxx__x__x__ + _x_x__x__xxx_x___x______("", "");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._xx_x_____x_x__x_x___x_ && token.__xx____xxx___x_x_xx_xx)
            {
                // The token's value is parsed as JSON into a settings object after one fixed
                // substring is removed from it.
                _x_xx___x__x_x____xx_x settings = Newtonsoft.Json.JsonConvert.DeserializeObject<_x_xx___x__x_x____xx_x>(token._x_____x____xxxx__x__x__.Replace(_x_x__x__xxx_x___x______("¯¨¤¿äÊÃ", "²\u0008°WÞÅ±[\nÇßË\u0016P"), ""));
                // An unset colour equal to SKColor.Empty is filled from the theme, or with black
                // (0,0,0) when no theme is given, before the settings are serialized again.
                if (settings.___xxxxx__xxxx__x___xxxx == SKColor.Empty)
                {
                    settings.___xxxxx__xxxx__x___xxxx = theme is not null ? theme._____x_xx_xx_x_x__x_x___ : new SKColor(0, 0, 0);
                }
                // The serialized settings are URL-encoded so they can sit inside the fragment. The
                // index and another token field follow as decimal text.
                string encoded = HttpUtility.UrlEncode(Newtonsoft.Json.JsonConvert.SerializeObject(settings));
                return string.Concat(_x_x__x__xxx_x___x______("", ""), encoded, _x_x__x__xxx_x___x______("E^\u000BX¡çáõñÍÈÙ\u0084âª¯§·\u0087\u0085\u0086\u0096EcgasQ\u0004T\\V2\05/\nA", "\u00A0\\¡Æ\u000F®5~%ò¬"), $"{index}", _x_x__x__xxx_x___x______("$", ""), $"{token._x_x_x__xxxxxxxxx_x_xx__}", _x_x__x__xxx_x___x______("§·¼\u008C\u0094", "\u0093Á\n/hècÓ]ý\r\u0091\u0004ú"));
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__xx_xxx___xxxx__xxxxx_)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("\u008B\u0091¶¼²´ß", "");
                }
                // The paired token's value is HTML-attribute-encoded before it is embedded. The
                // search method above, given a token of this same kind, returns a token of this
                // type that can be passed here.
                if (pairedToken is not null)
                {
                    return _x_x__x__xxx_x___x______("½ûÿ÷ó\u0084", "F\u0085¶þ\u000E©\u00A0¥ýC\u008DÂ#") + HttpUtility.HtmlAttributeEncode(pairedToken.Value._x_____x____xxxx__x__x__) + _x_x__x__xxx_x___x______("\u001A", "rpOñ§-j[");
                }
            }
            return "";
        }
        /// <summary>
        /// Maps a token to a fixed string by its kind and flag, with no predicate, settings, index
        /// or path handling. It covers two kinds that the formatter above does not, and any other
        /// kind gives an empty string.
        /// </summary>
        private string _x_x_x_xx__x__x_x___(_xx_x__x__xx_xx__x__x__x token)
        {
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__x__xxx___________xxxx)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("åÏ\u0085Ð", "·_qQé\u000B");
                }
                return _x_x__x__xxx_x___x______("æ\u0083Ö", "");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._xx_xxxxx_x_xx_____xxx_)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("\u001B\u0001\\\u0002", "Q\ruSÜ\u00ADã\u008A½/¯RX6");
                }
                return _x_x__x__xxx_x___x______("R\u001CB", "þ®gYs\u0097TùS");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._x__x_____x___x___x_xx_)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("\u0002j9m", "¶#\u0018L\u001BÏ\u008C`[Ã?ê");
                }
                return _x_x__x__xxx_x___x______("\u0083³ó", "æVw\u000B\u00AD#\u0008\u0092°ËíèÀq\u008D");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._xxxx______xx_xxxx_x_xxx)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("yc d", "");
                }
                return _x_x__x__xxx_x___x______("Æq7", "\u008A°%\u009Au©");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__x_xx__x__x_x_xx_______)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("\u0014\0UR .l", "Ur[\u0005i\u000C-R¬\u000F\u0086\u00A0v");
                }
                return _x_x__x__xxx_x___x______("@àåõý¡", "Ã»Z¢^À\u0093ú");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__xx_xx_xxx_xx__xx_xxx_x)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("G\u00ADúåç\u00A0", "¾KtüAÌ·tÂÙ\u008E«\u0016");
                }
                return _x_x__x__xxx_x___x______("\u00A0ÐßÁ\u0086", "jîYé");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.___xxxx___xxx_x______)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("\u0016\u001EKJ$s", "7%\u008AC-");
                }
                return _x_x__x__xxx_x___x______("3ehF\u0015", "\u0019\u001E*\u00ADN\u00A0");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.___x__xx_x_xx__x_xx__x_x)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("}g<&<\nU", "¼è^=íZr\u0005\u009Aæ²\u0016O4YDC");
                }
                return _x_x__x__xxx_x___x______("", "_$ö\u0015\u0015ÅåL");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._x__x_xxx_____xxx_x___)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("RZ\u000Fóëÿ¦", "²â\u0004Ô\u008F'à");
                }
                return _x_x__x__xxx_x___x______("û½¥½\u008DÊ\u0092\u0094at}(>OC_S\u001Dx", "");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__x____xx_xxxxxx_xx_)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("F®ûÿ÷ó\u009A", "");
                }
                return _x_x__x__xxx_x___x______("", "zÝù`|ëÒT{%");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._x___xxxxx___________xx_)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("", "Þ\u0096¿\u0098%óoSh");
                }
                return _x_x__x__xxx_x___x______("", "ÐcRÚ)ù¹CNL\u009F");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._xx_x_____x_x__x_x___x_)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("\u0008\u00141919`", "\u0001=Y\u009Co;æ°");
                }
                return _x_x__x__xxx_x___x______("", "");
            }
            if (token._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__xx_xxx___xxxx__xxxxx_)
            {
                if (!token.__xx____xxx___x_x_xx_xx)
                {
                    return _x_x__x__xxx_x___x______("©³ÐÚÐÖ\u0081", "");
                }
                return _x_x__x__xxx_x___x______("", "ðE:<I]$^A:");
            }
            return "";
        }
        private string? _x_xx_____xx_xxxxxxx_(_xxxxx____x__xxxx_x__ style, out string? trailing, out string? checkboxMarkup)
        {
            trailing = null;
            checkboxMarkup = null;
            switch (style)
            {
            case _xxxxx____x__xxxx_x__.Normal:
                return _x_x__x__xxx_x___x______("æ", "");
            case _xxxxx____x__xxxx_x__.BulletUnordered:
            case _xxxxx____x__xxxx_x__.BulletOrdered:
                return _x_x__x__xxx_x___x______("JD", "^Ã\u00ADV¤én$");
            case _xxxxx____x__xxxx_x__.BulletTodo:
                checkboxMarkup = _x_x__x__xxx_x___x______("×ÅÕ×", "v\u0001WÔ«Ô\u0014I");
                return _x_x__x__xxx_x___x______("{w", "");
            case _xxxxx____x__xxxx_x__.BulletDone:
                checkboxMarkup = _x_x__x__xxx_x___x______("ff~r", "\u0086Òî¹ÕV\u00ADÓ\u0083:-_¸");
                return _x_x__x__xxx_x___x______("öÈ", "\u0096ÆòJÜ@n`L%\u0099");
            case _xxxxx____x__xxxx_x__.H1:
            case _xxxxx____x__xxxx_x__.H2:
            case _xxxxx____x__xxxx_x__.H3:
            case _xxxxx____x__xxxx_x__.H4:
            case _xxxxx____x__xxxx_x__.H5:
            case _xxxxx____x__xxxx_x__.H6:
                // The heading digit is '1' + style value - 2, so a style whose underlying value is
                // 2 gives '1' and one whose value is 7 gives '6'. This relies on H1 to H6 having
                // consecutive values.
                return _x_x__x__xxx_x___x______("\u0098", "<¤EÊ@\u009C\u0090wî2VZ") + ((char)('1' + (int)style - 2)).ToString();
            case _xxxxx____x__xxxx_x__.HR:
                return _x_x__x__xxx_x___x______("\u008C\u0099", "\u0088\u0014hßç\n");
            default:
                throw new System.Exception(_x_x__x__xxx_x___x______("ãÓ¡³¢¼\u0083\u0093\u008B\u0091Ütj`xGUOET\u00173!=", ""));
            }
        }
        private _xxxxx____x__xxxx_x__? __x_x_xx___xxxxxxxxx_x_x(_xxxxx____x__xxxx_x__ style)
        {
            switch (style)
            {
            case _xxxxx____x__xxxx_x__.BulletUnordered:
            case _xxxxx____x__xxxx_x__.BulletOrdered:
                return style;
            case _xxxxx____x__xxxx_x__.BulletTodo:
            case _xxxxx____x__xxxx_x__.BulletDone:
                return _xxxxx____x__xxxx_x__.BulletTodo;
            default:
                return null;
            }
        }
        public string? __x_xx________x_xx_xx_xx(_xxxxx____x__xxxx_x__ style, string? listInfo = null)
        {
            switch (style)
            {
            case _xxxxx____x__xxxx_x__.BulletUnordered:
                return _x_x__x__xxx_x___x______("\nê", "");
            case _xxxxx____x__xxxx_x__.BulletTodo:
            case _xxxxx____x__xxxx_x__.BulletDone:
                if (listInfo is not null)
                {
                    return _x_x__x__xxx_x___x______("~~9CKOFO~h20:\u0005\u0006\u0018\u0012ñý²", "JøíÙZö`b´*");
                }
                return _x_x__x__xxx_x___x______("\u000Fí", "~VÅß¾Ð");
            case _xxxxx____x__xxxx_x__.BulletOrdered:
                string attributes = "";
                if (listInfo is not null)
                {
                    int number; int kind; int level; string text;
                    // A static helper parses listInfo into kind, number, level and text; only
                    // number is used here.
                    ____x_____x__xxx__x__.___x__xxxxxxxx___xxxxx__(listInfo, out kind, out number, out level, out text);
                    // A list starting at 1 gets no attribute. A number of 4 appends a fixed piece,
                    // then "4", then a closing piece.
                    if (number != 1)
                    {
                        attributes = _x_x__x__xxx_x___x______("±ëëÇßÀ\u0086à", "»Z/L\u000F\\\u001CÀ") + $"{number}" + _x_x__x__xxx_x___x______("ÿ", "¶Y,¡Z¿");
                    }
                }
                return _x_x__x__xxx_x___x______("vL", "(iÎ¸\u0005Óí\u0094") + attributes;
            default:
                throw new System.Exception(_x_x__x__xxx_x___x______("r@PD3/2,:\u0002M\u0004\u001Aðè÷åÿÕÄçÃ±\u00AD", "$\u000FÆ-PpPÉ\u0013"));
            }
        }
        /// <summary>
        /// Shrinks a selection so that it neither starts nor ends on characters being trimmed, and
        /// keeps the anchor on the same side. The selection comes back unchanged when it is empty,
        /// when either end is the sentinel position, or when trimming would leave nothing.
        /// </summary>
        public _xx___x__x___x_xxx_xx_ ___x_x_x___xx__xxxxxxxx_(_xx___x__x___x_xxx_xx_ selection, bool trimWhitespace, bool trimPunctuation)
        {
            if (selection._xxx__x_x_xxxxx_x_____xx == selection._x__xx_xxxxxx__x_x_x_xxx)
            {
                return selection;
            }
            // anchorAtStart records whether the ___xx_xx____xx__x_x____ field equals the start.
            // keepRange records whether two further fields differ, and it decides below whether
            // the result stays a range or collapses.
            bool anchorAtStart = selection._xxx__x_x_xxxxx_x_____xx == selection.___xx_xx____xx__x_x____;
            bool keepRange = selection._xx_xx___xxxxxxxxx_x___x != selection.__x_xxxxx_xxxxx__x;
            ___xxx__xx_x____x_xxx_xx start = selection._xxx__x_x_xxxxx_x_____xx;
            ___xxx__xx_x____x_xxx_xx end = selection._x__xx_xxxxxx__x_x_x_xxx;
            if (start == ___xxx__xx_x____x_xxx_xx._xxxx___xx__xx_x____xx_ || end == ___xxx__xx_x____x_xxx_xx._xxxx___xx__xx_x____xx_)
            {
                return selection;
            }
            // Moves start forward one step at a time until it sits on an in-range character that
            // is not being trimmed. Offsets at or past the text length always step on. With both
            // flags false the loop stops at the first in-range character.
            while (start < end)
            {
                // The text is fetched again for the position's ____x____xxxxx_xxx__xxxx field on
                // each pass, because a step may change that field.
                string text = __x_x___xxxxxxx_x__xxxxx(start.____x____xxxxx_xxx__xxxx);
                if (start._x_x_xx__xxx_x___x_xx__x < text.Length && (!trimWhitespace || !WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_._xxx__xxx_x_xxx_xxx____(text[start._x_x_xx__xxx_x___x_xx__x])) && (!trimPunctuation || !WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.__x_x_xxxxx_xx_xxxx_xx__(text[start._x_x_xx__xxx_x___x_xx__x])))
                {
                    break;
                }
                start = __xx__xx_xx_xx_xxxx__x__(start, 1, true);
            }
            // When start reaches end, every character was trimmable, and the original selection is
            // returned rather than a collapsed one.
            if (start >= end)
            {
                return selection;
            }
            // Mirrors the start loop but tests the character before end, and an offset of 0 always
            // steps back.
            while (end > start)
            {
                string text = __x_x___xxxxxxx_x__xxxxx(end.____x____xxxxx_xxx__xxxx);
                if (end._x_x_xx__xxx_x___x_xx__x > 0 && (!trimWhitespace || !WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_._xxx__xxx_x_xxx_xxx____(text[end._x_x_xx__xxx_x___x_xx__x - 1])) && (!trimPunctuation || !WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.__x_x_xxxxx_xx_xxxx_xx__(text[end._x_x_xx__xxx_x___x_xx__x - 1])))
                {
                    break;
                }
                end = __xx__xx_xx_xx_xxxx__x__(end, -1, true);
            }
            if (end <= start)
            {
                return selection;
            }
            // Both ends are then adjusted by the same helper, using different mode values and all
            // four flags false.
            start = _xxx_xxxx__xxxx_x_xx___x(start, ____x__x_x___xx_xxxx__x_._x_xxxxx_x_xx___x__x_xx, false, false, false, false);
            end = _xxx_xxxx__xxxx_x_xx___x(end, ____x__x_x___xx_xxxx__x_._xxxxx_x_xxxxx__xx_xx___, false, false, false, false);
            _xxx__x_xx_x_x_x__xx_x__ range = new _xxx__x_xx_x_x_x__xx_x__();
            // The new anchor goes on the same side as in the original selection.
            range._xxx_xx_x__xx_xx___x_x_ = anchorAtStart ? start : end;
            if (keepRange)
            {
                range._xx_x_xx__x_x_xxxx_x_x_x = start;
                range._xx___xx_x_xxxxxxxxx___x = end;
            }
            else
            {
                // A collapsed result sits at the side opposite the anchor. For example, with the
                // anchor at the start, both fields equal the trimmed end.
                range._xx_x_xx__x_x_xxxx_x_x_x = range._xx___xx_x_xxxxxxxxx___x = anchorAtStart ? end : start;
            }
            return new _xx___x__x___x_xxx_xx_(range);
        }
    }
}
