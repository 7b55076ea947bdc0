/*
 * Turns a flat list of formatting tokens into output strings. Each token has a kind, a flag
 * marking it as opening or closing, and an integer position. Two filters pick tokens out of that
 * list: one by a position range, one by an exact position and flag. A pair finder follows nesting
 * depth to find a closing token and then the nearest opening token of a second kind before it. Two
 * mapping methods give a token its fragment, and paragraph styles have their own mappings for the
 * block fragment, the list grouping and the list opening fragment, where ordered lists read a
 * start number from an attribute string.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Ixlerio._x_xx___x_xxx_x_x___xxx_;
using Newtonsoft.Json;
using SkiaSharp;
using WelreLio._x_x_x_xx____xx__x_xx___;

namespace Ixlerio.___xxx________xx_xxx___
{
    public partial class _xxx_xx__x_x_xx__x_
    {
        /// <summary>
        /// Returns, in enumeration order, the tokens whose position lies in the half-open range
        /// (start, end]. Start is excluded and end included, so start 3 and end 5 keep positions 4
        /// and 5. A first pass counts matches so the array has the exact size, and a second pass
        /// fills it. The sequence must therefore yield the same tokens both times, or the fill
        /// could run past the array.
        /// </summary>
        _x___x_x_xxxxx______x_[] __xx_x_x__xxx_xx___xx__(IEnumerable<_x___x_x_xxxxx______x_> tokens, int start, int end)
        {
            int count = 0;
            foreach (_x___x_x_xxxxx______x_ token in tokens)
            {
                if (token.___xx_xx_x_xxxxx__xxx__x > start && token.___xx_xx_x_xxxxx__xxx__x <= end)
                {
                    count++;
                }
            }
            // When nothing matches, or end is not above start, this is an empty array rather than
            // null.
            _x___x_x_xxxxx______x_[] result = new _x___x_x_xxxxx______x_[count];
            int index = 0;
            foreach (_x___x_x_xxxxx______x_ token in tokens)
            {
                if (token.___xx_xx_x_xxxxx__xxx__x > start && token.___xx_xx_x_xxxxx__xxx__x <= end)
                {
                    result[index++] = token;
                }
            }
            return result;
        }
        /// <summary>
        /// Uses the same two-pass count-then-fill as the range filter, but keeps only tokens at
        /// exactly this position whose opening flag equals isStart. A caller can thus take the
        /// openings and the closings at one point separately.
        /// </summary>
        _x___x_x_xxxxx______x_[] __x_xxx_x__xx__x_xxx_x(List<_x___x_x_xxxxx______x_> tokens, int position, bool isStart)
        {
            int count = 0;
            foreach (_x___x_x_xxxxx______x_ token in tokens)
            {
                if (token.___xx_xx_x_xxxxx__xxx__x == position && token.__xx_xxx__xx_xxx___x_x_x == isStart)
                {
                    count++;
                }
            }
            _x___x_x_xxxxx______x_[] result = new _x___x_x_xxxxx______x_[count];
            int index = 0;
            foreach (_x___x_x_xxxxx______x_ token in tokens)
            {
                if (token.___xx_xx_x_xxxxx__xxx__x == position && token.__xx_xxx__xx_xxx___x_x_x == isStart)
                {
                    result[index++] = token;
                }
            }
            return result;
        }
        /// <summary>
        /// Scans the tokens in order and tracks nesting depth over tokens of one kind only: an
        /// opening token raises the depth and a closing one lowers it. When startToken is reached
        /// its depth is recorded, and the first closing token that takes the depth below that level
        /// is its match. From the match it walks backwards for the nearest opening token of a
        /// second kind and returns it. If either step fails, it logs a message and returns null.
        /// </summary>
        _x___x_x_xxxxx______x_? ___x_x_xxx_xx_____xx_xx_(_x___x_x_xxxxx______x_ startToken, List<_x___x_x_xxxxx______x_> tokens)
        {
            _x___x_x_xxxxx______x_? endToken = null;
            int depth = 0;
            // A value of -1 means startToken has not been seen yet. Until then only a depth below
            // -1 stops the scan, which takes two more closings than openings of this kind.
            int startDepth = -1;
            for (int i = 0; i < tokens.Count; i++)
            {
                _x___x_x_xxxxx______x_ token = tokens[i];
                if (token.__xx__xx__xxxxxxx_xxx_xx == _x___x_xxxxxxxx_xxx__x_.__x__xxx_xx_x_xxxxxx__xx)
                {
                    if (token.__xx_xxx__xx_xxx___x_x_x)
                    {
                        depth++;
                        // The comparison uses Equals, so any token equal to startToken sets the
                        // recorded depth, and a later equal token overwrites it.
                        if (token.Equals((object)startToken))
                        {
                            startDepth = depth;
                        }
                    }
                    else
                    {
                        depth--;
                        // Example: openings A and B, then closings b and a, with startToken A. A
                        // sets depth 1 and startDepth 1, B raises it to 2, b lowers it to 1 (not
                        // below), and a lowers it to 0, so a is taken as the match.
                        if (depth < startDepth)
                        {
                            endToken = token;
                            break;
                        }
                    }
                }
            }
            // Reached when startToken never occurs or is never closed. The number passed along
            // with the logged message marks this case, and the method gives up with null.
            if (endToken == null)
            {
                __x_x_x___x_xx__x_x__._xxxx_xx_x_x__x_x(
                    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                        _xxx_____x_xx_x_xx__x_("¶\u0096\u0097jhp;VF\u0010QW+(s?\u000F\u000CO\u0005\råå²ÿÌÆÉ", ""),
                        Array.Empty<object>()), 3182);
                return null;
            }
            // IndexOf finds the first token equal to the match. The backward walk is not limited
            // by startToken's place, so the result can be an opening token that comes before
            // startToken.
            for (int i = tokens.IndexOf(endToken.Value) - 1; i >= 0; i--)
            {
                if (tokens[i].__xx__xx__xxxxxxx_xxx_xx ==
                    _x___x_xxxxxxxx_xxx__x_.__xxxx__xx_xxxx__x_x_xxx &&
                    tokens[i].__xx_xxx__xx_xxx___x_x_x)
                {
                    return tokens[i];
                }
            }
            // No opening token of the second kind lies before the match, so a message with its own
            // number is logged and null is returned.
            __x_x_x___x_xx__x_x__._xxxx_xx_x_x__x_x(
                WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                    _xxx_____x_xx_x_xx__x_("5í©ñãê×ÅÑÏµ\u00AD¼ö»\u0088\u008A\u0095Ùggzxy", "´Tm\u0005=\u0095Iã¶B©8\u0096¿"),
                    Array.Empty<object>()), 3192);
            return null;
        }
        /// <summary>
        /// Builds the output fragment for one token. For most kinds it only chooses between two
        /// fixed strings by the opening flag. A few kinds insert token data, and any kind or flag
        /// combination not handled below yields an empty string. relatedToken, index, style, the
        /// two prefixes and isMatch are each read by only one branch.
        /// </summary>
        string ___xxxxx__x____xxxxx__(_x___x_x_xxxxx______x_ token,
            _x___x_x_xxxxx______x_? relatedToken, int index,
            _x_xx___x_xxx_x_x___xxx_.IPrintSheet style, string localPrefix,
            string replacementPrefix, Func<string, bool> isMatch)
        {
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_.__x__x__xx__xx__x__xxxx_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("$0D\u0013", "\u000B<&ªF_\u008Dé");
                }
                return _xxx_____x_xx_x_xx__x_("Ï\u0098<", "f\u0098\u0084p");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._x__xx_x______x____xx_x)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("¼¨ç«", "");
                }
                return _xxx_____x_xx_x_xx__x_("õ¹é", "\u000Bè[z³");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._xx_xx_xxx_x_xx___xxx___)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("", "YDû\u0087\u0092Z");
                }
                return _xxx_____x_xx_x_xx__x_("u%i", "\u0006NÇ-÷p1=\u009B¾iKf¬");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_.____x__xxxxx_x__x_xxx_x_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("XD\u0001G", "òÂ'\u0087Fõ7Të\u000B¼N");
                }
                return _xxx_____x_xx_x_xx__x_("°à¤", "Ú{WÞR\u009B\u0081ÑÉ");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._xx___xxxxx_x__x_xxxx_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("", "Ç\u000C|\u000CE");
                }
                return _xxx_____x_xx_x_xx__x_("»íúøÆ\u0094", "Ý>vô3öàg");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._____x___xx____x___x_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("\u008F\u0095²½¿è", "");
                }
                return _xxx_____x_xx_x_xx__x_("\u000FI48q", "mãâþý93\u008D¥_");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_.__x_x_xx____xx_x_xx_x)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("\u0095\u009FÄË§ò", "");
                }
                return _xxx_____x_xx_x_xx__x_("\tO6(o", "ØÜE:\u0082ª\u0084u¤");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._x_x___x_x_x_xx_xxxxx_)
            {
                // The suffix is worked out before the flag check but only the opening fragment
                // uses it. A null isMatch just means no suffix is added.
                string suffix = "";
                if (isMatch != null &&
                    isMatch(token._xx___xx_xxx_x_x_xxx_x_))
                {
                    suffix = _xxx_____x_xx_x_xx__x_("Ê\u0085\u0099r`ka!\u0001uST^(&v", "");
                }
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("¶¾ù¡", "_5x}\u0016¢ú");
                }
                // The token's string field, the same one passed to isMatch, sits between fixed
                // pieces and is followed by the optional suffix.
                return _xxx_____x_xx_x_xx__x_("¤þ\u0086ÅÆÞ¤ôò", "÷Ç\u0091G`Uü'Ô\rH1\u0001") +
                       token._xx___xx_xxx_x_x_xxx_x_ +
                       _xxx_____x_xx_x_xx__x_("é", "n¶\u0018\u008EE") + suffix + _xxx_____x_xx_x_xx__x_("Ñ", "}Y#õ¿Q¬");
            }
            // Only opening tokens of this kind are handled here; closing ones fall through to the
            // empty result.
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._x____x_xx__x___xxxx___ &&
                token.__xx_xxx__xx_xxx___x_x_x)
            {
                // When the token's value begins with localPrefix, that prefix is cut off and
                // replacementPrefix takes its place. For example, value "ab/x" with localPrefix
                // "ab/" and replacementPrefix "cd/" becomes "cd/x" inside the fixed wrapper. A
                // null localPrefix skips this rewrite.
                if (localPrefix != null &&
                    token._____xx_____x__xx_____x_.StartsWith(localPrefix))
                {
                    string rest = token._____xx_____x__xx_____x_.Substring(localPrefix.Length);
                    return _xxx_____x_xx_x_xx__x_("", "Þä½O\u008EH\u008C¢û") +
                           replacementPrefix + rest +
                           _xxx_____x_xx_x_xx__x_(
                               "êï¥©\u009D\u0087\u0097Ä#lfemHJK\u0003`. 95\r\u000FJX\tãÿàòÁÈÜ\u009Aß©¥´´Û\u008A\u0080\u0082\u0089ja(8\u000E\u0016",
                               "");
                }
                // Otherwise the value is placed in its wrapper unchanged.
                return _xxx_____x_xx_x_xx__x_("", "¢\u008FåÐ\u0005´$¹") +
                       token._____xx_____x__xx_____x_ +
                       _xxx_____x_xx_x_xx__x_(
                           "àé££§\u0089\u0089ÎØf`cgrDU\t\u001A(&#?3\u0001PR\u000FåõúüÿÂÆ\u009CÙÓ¯ªºá\u0080\u0086\u0084\u0083\u0091k664\u001C",
                           "·à¾k2\u001E¬²°n");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._x_xx_x__xxxx_x_x____xx_ &&
                token.__xx_xxx__xx_xxx___x_x_x)
            {
                // The token value holds JSON once a fixed substring is removed, and that JSON is
                // read into a settings object.
                __x____x_xx_xx___x_xx__x settings =
                    JsonConvert.DeserializeObject<__x____x_xx_xx___x_xx__x>(
                        token._____xx_____x__xx_____x_.Replace(_xxx_____x_xx_x_xx__x_("S$8;`NG", "I½âTq"), ""));
                // An unset colour is filled from the style's colour, or from black (0, 0, 0) when
                // no style is given, before the settings are written back out.
                if (settings._xxx_xx_xxxxxx__xx__xx_ == SKColor.Empty)
                {
                    settings._xxx_xx_xxxxxx__xx__xx_ = style != null
                        ? style.__xxxxx__xxxxx________xx
                        : new SKColor(0, 0, 0);
                }
                // Serialising the settings again and URL-encoding the result percent-encodes
                // quotes, braces and spaces before the JSON is embedded in the returned string.
                string encodedSettings =
                    System.Web.HttpUtility.UrlEncode(JsonConvert.SerializeObject(settings));
                // After the encoded settings come the caller's index and then the token's
                // position, with a fixed separator between them.
                return _xxx_____x_xx_x_xx__x_("Gëä÷·ýÉÍÀÉüê¢·©\u008CÉÒ\u008Ask|si\u0019\t\u001DK%)*0.N\u0007\u0010\u000C\u0017©", "?°ò\u0098\u000Bµ") + encodedSettings +
                       _xxx_____x_xx_x_xx__x_("#8i:?ICWW+*;j|\u0008\r\u0001\u0011åçøøØÀÂÆÖ²é«±µ\u0097§\u0090\u008Ch/",
                           "br\u008A£gE\n") +
                       $"{index}" + _xxx_____x_xx_x_xx__x_("\u0012", "") +
                       $"{token.___xx_xx_x_xxxxx__xxx__x}" + _xxx_____x_xx_x_xx__x_("", "|V\u0096Ex¾ÒÂ8ë");
            }
            // Closing tokens of this kind get a fixed fragment. Opening ones need relatedToken,
            // whose value is embedded, and without it they fall through to the empty string.
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_.__x__xxx_xx_x_xxxxxx__xx)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("þæ£§¿\u008BÒ", "\u00AD\u009AU%\u0089EÊÁÉ");
                }
                if (relatedToken != null)
                {
                    return _xxx_____x_xx_x_xx__x_("Årxnx=", "") +
                           relatedToken.Value._____xx_____x__xx_____x_ + _xxx_____x_xx_x_xx__x_("\u0090", "");
                }
            }
            return "";
        }
        /// <summary>
        /// A second mapping from token to fragment, chosen only by kind and opening flag without
        /// reading any token data. It covers two more kinds than the method above, and any kind not
        /// listed gives an empty string.
        /// </summary>
        string _x_xx__xxx_x_x_xx___x_x_(_x___x_x_xxxxx______x_ token)
        {
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_.__x__x__xx__xx__x__xxxx_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("^F\u0012I", "");
                }
                return _xxx_____x_xx_x_xx__x_("Î\u009B?", "");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._x__xx_x______x____xx_x)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("ôà¿ã", "");
                }
                return _xxx_____x_xx_x_xx__x_("¬þ\u00A0", "");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._xx_xx_xxx_x_xx___xxx___)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("sy(Z", "");
                }
                return _xxx_____x_xx_x_xx__x_("Äu9", "Üpû¯F\u0012mR!");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_.____x__xxxxx_x__x_xxx_x_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("äð\u0095Ó", "°è¬\u0092ÈY\u0082\u0002%ø'¥Ï");
                }
                return _xxx_____x_xx_x_xx__x_("þºî", "oó\u0018Gb*ûv");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._xx___xxxxx_x__x_xxxx_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("±»øÍÍÕ\u0089", "");
                }
                return _xxx_____x_xx_x_xx__x_("n:\u000F\u0003\u000BK", "FÌ\u0089µDæ3\u0090=¡");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._____x___xx____x___x_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("+1VYC\u0004", ":Iø\u009A[~ÊÇÒ_");
                }
                return _xxx_____x_xx_x_xx__x_("", "\u009E¡\"|Ö´\u0094>¦");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_.__x_x_xx____xx_x_xx_x)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("P\\\tôê±", "");
                }
                return _xxx_____x_xx_x_xx__x_("\u009AÞÁÙü", "{>\u008F]Èá\u000EËÊ°¸");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._x_x___x_x_x_xx_xxxxx_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("\u0015\u001FDN$\"m", "");
                }
                return _xxx_____x_xx_x_xx__x_("", "Î\u0007íWÈD`\u0096k`$ÙäÖ\u0017Ð");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_.__x_x_x___xxx_xx_xxxxx)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("ûá¦¬\u0082\u0084Ï", "çV)`");
                }
                return _xxx_____x_xx_x_xx__x_("*nTJ\\\u0019#+/&/^H\u001D\u0011\u0011í¯ª", "");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._xxxxx__x__xx__xx_______)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("¸¤áéÁÉ\u0090", "ÉN<0·\u001F,c\u0080");
                }
                return _xxx_____x_xx_x_xx__x_("\00:06\u007F\u0005\u0001\u0015\u0008ñ´²äçÖØÖ×ãö",
                    "\u00813×¯xH\u007F1gKx");
            }
            // Unlike the fuller mapping, both opening and closing tokens of this kind get a fixed
            // fragment here, and the token's value is ignored.
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._x____x_xx__x___xxxx___)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("\u000B\u00116<24_", "î0ß8y");
                }
                return _xxx_____x_xx_x_xx__x_("W\u0001\táé®öðÂÙÂ\u0085\u009D¯\u00A0µ¼\u0087ËÎ", "|®øGN8I\u000E¡/²");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_._x_xx_x__xxxx_x_x____xx_)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("KQöüòô\u009F", "ÝöAa\u000Cö\nÏ;");
                }
                return _xxx_____x_xx_x_xx__x_("", "Å4(\u001Bâ");
            }
            if (token.__xx__xx__xxxxxxx_xxx_xx ==
                _x___x_xxxxxxxx_xxx__x_.__x__xxx_xx_x_xxxxxx__xx)
            {
                if (!token.__xx_xxx__xx_xxx___x_x_x)
                {
                    return _xxx_____x_xx_x_xx__x_("\u0084\u0090µ½µµÜ", "&9\u0006SSQ\u0019â");
                }
                return _xxx_____x_xx_x_xx__x_("", "y;*\u0003Ozî\u000Cñ³e°");
            }
            return "";
        }
        string _x________x_xxx___xxx(__xxx__x___x_x_x_xxxxx_ paragraphStyle, out string prefix,
            out string marker)
        {
            prefix = null;
            marker = null;
            switch (paragraphStyle)
            {
                case __xxx__x___x_x_x_xxxxx_.Normal:
                    return _xxx_____x_xx_x_xx__x_("^", "è8í\u001Fi¹ÉÇ¶\\");
                case __xxx__x___x_x_x_xxxxx_.BulletUnordered:
                case __xxx__x___x_x_x_xxxxx_.BulletOrdered:
                    return _xxx_____x_xx_x_xx__x_("\u0003\u001F", "7ò\u0091³Ê¤öi£R");
                case __xxx__x___x_x_x_xxxxx_.BulletTodo:
                    marker = _xxx_____x_xx_x_xx__x_("I+/=", "=Ê\u0014!g");
                    return _xxx_____x_xx_x_xx__x_("\"<", "¬µôöÄ\u0088");
                case __xxx__x___x_x_x_xxxxx_.BulletDone:
                    marker = _xxx_____x_xx_x_xx__x_(");5\u0007", "-\u0013{\u0091Ù");
                    return _xxx_____x_xx_x_xx__x_("-!", "øß\u0094ÓxÒè\u0001");
                case __xxx__x___x_x_x_xxxxx_.H1:
                case __xxx__x___x_x_x_xxxxx_.H2:
                case __xxx__x___x_x_x_xxxxx_.H3:
                case __xxx__x___x_x_x_xxxxx_.H4:
                case __xxx__x___x_x_x_xxxxx_.H5:
                case __xxx__x___x_x_x_xxxxx_.H6:
                    // The heading digit is computed as '1' + (int)paragraphStyle - 2, so H1 to H6
                    // need consecutive values to get the right digits. A style with value 2 gives
                    // '1', and value 7 gives '6'.
                    return (_xxx_____x_xx_x_xx__x_("î", "\u001B'Ã\u0080´,·¾Ç") +
                            (char)('1' + (int)paragraphStyle - 2)).ToString();
                case __xxx__x___x_x_x_xxxxx_.HR:
                    return _xxx_____x_xx_x_xx__x_("Ñ²", "¹\u000F<´pÄ");
                default:
                    throw new Exception(
                        _xxx_____x_xx_x_xx__x_("öÄÔÀÏ£®\u00A0¾\u0086É\u0080\u0096\u008CgjfzRAdNN ", "Bfö\u0004ü<\u0084l"));
            }
        }
        __xxx__x___x_x_x_xxxxx_? ___xxx_x__xxxxxxx_xxx___(__xxx__x___x_x_x_xxxxx_ paragraphStyle)
        {
            switch (paragraphStyle)
            {
                case __xxx__x___x_x_x_xxxxx_.BulletUnordered:
                case __xxx__x___x_x_x_xxxxx_.BulletOrdered:
                    return paragraphStyle;
                case __xxx__x___x_x_x_xxxxx_.BulletTodo:
                case __xxx__x___x_x_x_xxxxx_.BulletDone:
                    return __xxx__x___x_x_x_xxxxx_.BulletTodo;
            }
            return null;
        }
        /// <summary>
        /// Returns the opening fragment for a list style. Only the four bullet styles are accepted,
        /// and any other style throws.
        /// </summary>
        public string _xxxxx__x___xxxx_xx_x_xx(__xxx__x___x_x_x_xxxxx_ listStyle, string attributes = null)
        {
            switch (listStyle)
            {
                case __xxx__x___x_x_x_xxxxx_.BulletUnordered:
                    return _xxx_____x_xx_x_xx__x_("¿½", "ûõ&².\u0092Bq");
                case __xxx__x___x_x_x_xxxxx_.BulletTodo:
                case __xxx__x___x_x_x_xxxxx_.BulletDone:
                    if (attributes != null)
                    {
                        return _xxx_____x_xx_x_xx__x_("", "");
                    }
                    return _xxx_____x_xx_x_xx__x_("/\r", "");
                case __xxx__x___x_x_x_xxxxx_.BulletOrdered:
                    string startAttribute = "";
                    if (attributes != null)
                    {
                        // Of the parser's outputs only the second, the start number, is kept; the
                        // others are discarded.
                        _xx__x____x__xxx____xxx_._x___xxxx___xxx_x_x__x_x(attributes, out int _, out int startNumber,
                            out int _, out string _);
                        // A start of 1 adds nothing. A list that begins elsewhere, for example at
                        // 5, gets the number embedded between two fixed pieces.
                        if (startNumber != 1)
                        {
                            startAttribute = _xxx_____x_xx_x_xx__x_("\u001C0>0*+[O", "÷\u0092ÔÜ\u0087¡_»") + $"{startNumber}" +
                                  _xxx_____x_xx_x_xx__x_("Ù", "");
                        }
                    }
                    // With no attributes, or with a start of 1, startAttribute stays empty and
                    // only the fixed fragment is returned.
                    return _xxx_____x_xx_x_xx__x_("\u008A\u0080", "\u000EÐ%áÄ\u008BqßÃ\u009DSÂ?") + startAttribute;
                default:
                    throw new Exception(
                        _xxx_____x_xx_x_xx__x_("~\\\\87+6(\u0006\u000EQ\u0008\u001EôìóéÃÙØãÇµ©", "}\u0087¡\u0084úü"));
            }
        }
    }
}
