/*
 * Turns parsed tokens and block kinds into output markup fragments, mostly fixed strings chosen by
 * token kind and by whether the token opens or closes. Range and position filters pick tokens out
 * of a list. The pairing search finds the token that belongs with a given opening token, and its
 * result can be passed as the paired token to the per-token renderer. Token text placed inside
 * output goes through HttpUtility.HtmlAttributeEncode, or through UrlEncode for serialized
 * settings. The block and list helpers choose a wrapper string per block kind, and ordered lists
 * get an extra attribute when they start at a number other than 1.
 */
namespace Ixlerio._x__xxxxxx__x__x_xxxx__;

using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using Newtonsoft.Json;
using SkiaSharp;
using System.Web;

public partial class ___x_xxxx___x_____xx__xx
{
    /// <summary>
    /// Keeps tokens whose position is above lowerBound and at most upperBound, so the range is
    /// exclusive below and inclusive above. For example, bounds 3 and 5 keep positions 4 and 5 but
    /// not 3. The sequence is walked twice: first to size the array exactly, then to fill it in the
    /// original order.
    /// </summary>
    private __x____x___xxxxx___xxx[] _xxxx___xxx_x_x_x_xx_xx_(IEnumerable<__x____x___xxxxx___xxx> tokens, int lowerBound, int upperBound)
    {
        var count = 0;
        foreach (var token in tokens)
        {
            if (token.____xx__xxxx_x_x___x > lowerBound && token.____xx__xxxx_x_x___x <= upperBound)
            {
                count++;
            }
        }
        // The array length comes from the first pass, so the second pass must select exactly the
        // same tokens. It does, because it uses the identical condition.
        var result = new __x____x___xxxxx___xxx[count];
        var index = 0;
        foreach (var token in tokens)
        {
            if (token.____xx__xxxx_x_x___x > lowerBound && token.____xx__xxxx_x_x___x <= upperBound)
            {
                result[index++] = token;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the tokens at exactly the given position whose opening flag equals the requested
    /// value, in list order. It uses the same count-then-fill approach as the range filter, and an
    /// empty array means no match.
    /// </summary>
    private __x____x___xxxxx___xxx[] _x_x____x___x_xxx__xx_(List<__x____x___xxxxx___xxx> tokens, int position, bool opening)
    {
        var count = 0;
        foreach (var token in tokens)
        {
            if (token.____xx__xxxx_x_x___x == position && token.____xx_x_____xx__xxx__xx == opening)
            {
                count++;
            }
        }
        var result = new __x____x___xxxxx___xxx[count];
        var index = 0;
        foreach (var token in tokens)
        {
            if (token.____xx__xxxx_x_x___x == position && token.____xx_x_____xx__xxx__xx == opening)
            {
                result[index++] = token;
            }
        }

        return result;
    }

    /// <summary>
    /// Finds the token paired with openToken in two stages. A depth counter over tokens of a single
    /// kind locates the close that ends openToken's nesting level. The search then walks backwards
    /// from just before that close and returns the nearest opening token of a second kind. Either
    /// stage that fails hands a message to another member and returns null.
    /// </summary>
    private __x____x___xxxxx___xxx? ___x_x_xx_____xxxx____x(__x____x___xxxxx___xxx openToken, List<__x____x___xxxxx___xxx> tokens)
    {
        __x____x___xxxxx___xxx? closeToken = null;
        // openDepth stays -1 until openToken itself is seen. Closes met earlier would need depth
        // to fall below -1 to match, so in practice they cannot end the search.
        var depth = 0;
        var openDepth = -1;

        for (int i = 0; i < tokens.Count; i++)
        {
            var token = tokens[i];
            if (token._x_xx_xx_xx____xxxx_x__ == __x_x__x__x___xxx__xxx_x.__x_xxxxx_______x__x__x_)
            {
                if (token.____xx_x_____xx__xxx__xx)
                {
                    depth++;
                    // Only opening tokens of the counted kind can become the reference level, so
                    // openToken is expected to be one of them.
                    if (token.Equals(openToken))
                    {
                        openDepth = depth;
                    }
                }
                else
                {
                    depth--;
                    // The first close that drops depth below openToken's level is its partner. For
                    // example, with opens A then B followed by two closes, depths run 1, 2, 1, 0.
                    // For openToken B (level 2) the first close matches, while for A (level 1)
                    // only the second does.
                    if (depth < openDepth)
                    {
                        closeToken = token;
                        break;
                    }
                }
            }
        }

        if (!closeToken.HasValue)
        {
            _x_x_xxx_______x_xx__xx_._x_x__xxx_x_xxx_____xxxx(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x_xx_x_x_x_xxxxxx__xx_("", "©àµ\u0099\u001F{ú÷Z")));
            return null;
        }

        // IndexOf returns the first element equal to the close token, and the walk starts one step
        // before it. The walk is not bounded by openToken's index and can go down to index 0.
        for (int j = tokens.IndexOf(closeToken.Value) - 1; j >= 0; j--)
        {
            var candidate = tokens[j];

            if (candidate._x_xx_xx_xx____xxxx_x__ == __x_x__x__x___xxx__xxx_x._x_xx_xx_xx_x_x_xxxx_xx && candidate.____xx_x_____xx__xxx__xx)
            {
                return candidate;
            }
        }

        _x_x_xxx_______x_xx__xx_._x_x__xxx_x_xxx_____xxxx(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x_xx_x_x_x_xxxxxx__xx_("", "\u001Fà\u0006d»pQÂìÃl0")));

        return null;
    }

    /// <summary>
    /// Builds the output fragment for one token. Most kinds give one fixed string for closing and
    /// another for opening. A few kinds insert encoded token data, and some cases return an empty
    /// string, either because they break out of the switch or because no kind matched. index and
    /// the token's position are written only into the settings fragment. pairedToken is used only
    /// by the pairing kind.
    /// </summary>
    private string _______xx___x______x(__x____x___xxxxx___xxx token, __x____x___xxxxx___xxx? pairedToken,
        int index, Ixlerio._x_xx_xxxxx_x_x_x____xxx._x__xxxx__xx_xx_x_x_x_xx style, string pathPrefix, string basePath,
        Func<string, bool> isMarked)
    {
        switch (token._x_xx_xx_xx____xxxx_x__)
        {
            case __x_x__x__x___xxx__xxx_x.__xx_x__x__x_:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("ÓÙ\u009F;", "\\zr¦1×å8\u009E»\u009B°.");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("^\u000BN", "Ç2¼«!Ý!\u009C");
            case __x_x__x__x___xxx__xxx_x.__xx___x___x___x__x__x_x:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("ôà¿ã", "\u008Bí\u009F¯");
                }
                return _x_xx_x_x_x_xxxxxx__xx_(",~ ", "\u001AüD´á");
            case __x_x__x__x___xxx__xxx_x.__xxxx__xx_x_x_x_xx__xx:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("ÖÞ\u008D>", "");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("W\u0007G", "");
            case __x_x__x__x___xxx__xxx_x.___xx_xx_x___xx_xx_xx__x:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("ÞÆ\u0083É", "");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("ò¦â", "ÏáÑKºQuì");
            case __x_x__x__x___xxx__xxx_x.__x_x___xx__xxx___xxxxx:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("\u0011\u001BX--5i", "þ²é\u0091á\u0018ó");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("\u0081§¤¶¼Þ", "Ã¾ÙaÄ}ö\u0089ðR");
            case __x_x__x__x___xxx__xxx_x.___xxxxx_x_x_____xxx___:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("0<iTX\u0011", "Ê~\u0081A\u000Bý_\r.\u000C");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("\u0095ÃÂÎû", "©Á£\u009A");
            case __x_x__x__x___xxx__xxx_x.__x_xx_xx__xx__xxx____x_:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("ðü©\u0094\u008AÑ", "\tMU!DÎ´»Â\n\u0014");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("¾úåõ\u00A0", "");
            case __x_x__x__x___xxx__xxx_x._x_xx___x___xx_xx_x_xxx_:
                // Extra attributes are added only when a predicate is supplied and it returns true
                // for this token's value. A null predicate simply leaves them out.
                string extraAttributes = "";
                
                if (isMarked != null && isMarked(token.___x__xxxxx_xxx_xx__xx_x))
                {
                    extraAttributes = _x_xx_x_x_x_xxxxxx__xx_("X\u000BçÿóþÖ\u0094\u0092èÜ©\u00AD½±Ã", "\u0092\u008Fôa·EáN");
                }
            
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("'\rH\u000E", "TDà¡[\"~¨4\t\u0015");
                }

                // The opening fragment wraps the attribute-encoded token value, followed by the
                // optional extra attributes.
                return _x_xx_x_x_x_xxxxxx__xx_("\u001CF\u000E]N&,lz", "") + HttpUtility.HtmlAttributeEncode(token.___x__xxxxx_xxx_xx__xx_x) +
                       _x_xx_x_x_x_xxxxxx__xx_("\u009D", "") + extraAttributes +
                       _x_xx_x_x_x_xxxxxx__xx_("2", "4\u0017°\u00100");
            case __x_x__x__x___xxx__xxx_x._x_x__xxx_x____x___x_xxx:
                // Only opening tokens of this kind produce output. A closing token breaks out and
                // ends with an empty string.
                if (token.____xx_x_____xx__xxx__xx)
                {
                    // When the path starts with pathPrefix, that prefix is replaced by basePath
                    // before encoding. For example, prefix "img/", path "img/a.png" and base
                    // "/files/" give "/files/a.png". A null pathPrefix skips this and encodes the
                    // path unchanged.
                    if (pathPrefix != null && token.____x__x__x______xxx_x__.StartsWith(pathPrefix))
                    {
                        var relativePath =
                            token.____x__x__x______xxx_x__.Substring(pathPrefix.Length);
                        return _x_xx_x_x_x_xxxxxx__xx_("\u001CNCR\u001C082e}", "ÛÖ¥Ç6d\u009BbÅ") +
                               HttpUtility.HtmlAttributeEncode(basePath + relativePath) +
                               _x_xx_x_x_x_xxxxxx__xx_(":?UYMW'tr37\u0016\u001C\u001F\u001Bø²¯ÿóÈÂÜÜûç¸°®\u0097\u0083\u0092\u0099l*oyuDD\u000BZP29;6YK_I", "hbåg1 ");
                    }

                    return _x_xx_x_x_x_xxxxxx__xx_("\u0093ßÐ£ë¡«\u0083ÚÌ", "") + HttpUtility.HtmlAttributeEncode(token.____x__x__x______xxx_x__) +
                           _x_xx_x_x_x_xxxxxx__xx_("ÈÑ\u008Bt~bp!\u0001NXKO*,-aB\0\u001E\u001B\u0017ëé¨º×ÍÝÂÔ§ª¾ô\u0081\u008B\u0087\u0092\u0092>i}mTHC\u000E\u001Elt", "");
                }

                break;
            case __x_x__x__x___xxx__xxx_x.__x___x_xxx_xxx_xxx_x_x_:
                if (token.____xx_x_____xx__xxx__xx)
                {
                    // The token text, with one fixed substring removed, is deserialized as JSON
                    // into the settings object.
                    var settings = JsonConvert.DeserializeObject<_x_x___xxxx__x______x_x>(
                        token.____x__x__x______xxx_x__.Replace(_x_xx_x_x_x_xxxxxx__xx_("¥®¢µÞÄÝ", "Ê\u0083Ç²®ô¸é"), ""));

                    // An empty color is filled from the style when one is given, and otherwise
                    // from SKColor(0, 0, 0), which SkiaSharp makes opaque black. Colors already
                    // set in the JSON are kept.
                    if (settings._xxxx_xxx___x___xx_x__x_ == SKColor.Empty)
                    {
                        settings._xxxx_xxx___x___xx_x__x_ =
                            style != null
                                ? style.____x_x_x_xx_xxx__xxxxxx
                                : new SKColor(0, 0, 0);
                    }

                    // The settings are serialized again, with the filled-in color, and URL-encoded
                    // so they can be embedded in the fragment alongside index and the token's
                    // position.
                    var encodedSettings = HttpUtility.UrlEncode(JsonConvert.SerializeObject(settings));

                    return 
                        _x_xx_x_x_x_xxxxxx__xx_("\u0003/ 3{\u0001\u0005\u0011\u0004\r¸®þûÕÀ\u008D\u0096Î¶¨¡¼\u0094ÚÌÚ\u008Eaev|R\nCTH+e", "È»ïÊáÞ\u0001¶\u0004") + encodedSettings + 
                        _x_xx_x_x_x_xxxxxx__xx_("DY\n[\u00A0èàöðÊÉÚ\u0085\u009D«¬¦°\u0086\u0086\u0087\u0099»bd`tP\u0007USW1\u00012.\t@", "") + $"{index}" 
                        + _x_xx_x_x_x_xxxxxx__xx_("p", "8þ¤\u0080Ë¢öè&°ô2") + $"{token.____xx__xxxx_x_x___x}"
                        + _x_xx_x_x_x_xxxxxx__xx_("\u0012`i\u007Fi", "<1\u0015¸Èb>");
                }

                break;
            case __x_x__x__x___xxx__xxx_x.__x_xxxxx_______x__x__x_:
                if (token.____xx_x_____xx__xxx__xx)
                {
                    // An opening token with no pair yields nothing. With a pair, the paired
                    // token's text is attribute-encoded into the fragment.
                    if (pairedToken.HasValue)
                    {
                        return _x_xx_x_x_x_xxxxxx__xx_("\u000537/;|", "") + HttpUtility.HtmlAttributeEncode(pairedToken.Value.____x__x__x______xxx_x__) + 
                               _x_xx_x_x_x_xxxxxx__xx_("\u0015", "5á<×\u0008");
                    }
                }
                else
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("\u007Fe\"(>\u0008S", "UÞ¶X¤Uø\u0017");
                }

                break;
        }

        return "";
    }

    /// <summary>
    /// Maps a token to a fixed string chosen only by its kind and its opening flag. No token text
    /// is read. It covers more kinds than the renderer above, and any kind not listed returns an
    /// empty string.
    /// </summary>
    private string ____xx_x___xx__x__x_x_x_(__x____x___xxxxx___xxx token)
    {
        switch (token._x_xx_xx_xx____xxxx_x__)
        {
            case __x_x__x__x___xxx__xxx_x.__xx_x__x__x_:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("-7}\u0018", "É\u009DÇáÚÏ±Ê\r\u000C");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("ò·â", "·Ä(*");
            case __x_x__x__x___xxx__xxx_x.__xx___x___x___x__x__x_x:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("×Ý\u0090?", "ÚyÙ½R5×·QÔ\u009B");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("#O\u0013", "g\u0095ZÇWö>");
            case __x_x__x__x___xxx__xxx_x.__xxxx__xx_x_x_x_xx__xx:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("", "A¥ \u009E×\u0099ëQÏ«ò®\u008A");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("½ý±", "");
            case __x_x__x__x___xxx__xxx_x.___xx_xx_x___xx_xx_xx__x:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("ÝÇ\u009CÈ", "ß½WìÓÜÑ");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("\u0081·õ", "\u0011Ñnl¯\u008C\u001Bð/¬");
            case __x_x__x__x___xxx__xxx_x.__x_x___xx__xxx___xxxxx:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("Õß\u0094\u0091bh*", "\u00A0\u0085\u0096-a3Yç\u0083$\tA ");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("\u0095ÓØÚ\u00A0ò", ")¨åñÕ^p");
            case __x_x__x__x___xxx__xxx_x.___xxxxx_x_x_____xxx___:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("\u0096\u009EËÊ¶ó", "üµI®\u0006Å¤Á");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("T\u001C\u0003\rº", "çéBT?qmÛ2ø¤ê");
            case __x_x__x__x___xxx__xxx_x.__x_xx_xx__xx__xxx____x_:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("#\t^AY|", "");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("m+*\u0004S", "\"?h\u0087ì;ào");
            case __x_x__x__x___xxx__xxx_x._x_xx___x___xx_xx_x_xxx_:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("", "a×\u0005\u000B\u007F$|");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("", ")\u001F¯\u0013;");
            case __x_x__x__x___xxx__xxx_x._xx_x__x___x______x___x:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("ZB\u0007\u000Bãç®", "");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("l$.\u0004\u0002S\u0019íéüå\u00A0\u0086ÇÛ×«åð", "öé\ne·h\u000E³ýC");
            case __x_x__x__x___xxx__xxx_x._x_xx__x_x_x_xx___xxxx_x:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("ËÑu}uu\u001C", "IûHj`¿\u0012\\vË");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("5cg\u007FK\u000CPV ;<k\u007F\u0017\u0012\u0001\råê¬«", "i\u0087ªm/L");
            case __x_x__x__x___xxx__xxx_x._x_x__xxx_x____x___x_xxx:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("¾¦ãçÿË\u0092", "");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("í«¯\u0087\u0083Ô\u0098okbk\"\u0004DYZ%,ri", "i\u008Eèð(");
            case __x_x__x__x___xxx__xxx_x.__x___x_xxx_xxx_xxx_x_x_:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("¶¾ëïÇÃ\u008A", "\u008D\u0094\u008EÙ0À_(¬C0¼X");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("M\u000B\u000Fçã´øÎÈÃÄ\u0083ç¡²®\u0089Å\u0086\u009B\u009Cbi1:RXJZQ'#7:\u000BZL\u0013\u001Dïùôº¡", "{U\u0018\u0088¹J\r");
            case __x_x__x__x___xxx__xxx_x.__x_xxxxx_______x__x__x_:
                if (!token.____xx_x_____xx__xxx__xx)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("V^\u000B\u000Fçãª", "À*B=ýqäå\u0002");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("p *\0\u0006O\u0015\u0011åøá¤\u0082ÔÞÔÒáô", ":Öª\u0090ì¸ÑÇ");
        }

        return "";
    }

    private string ___xx___xx___xxx___x__xx(____xx__x__xx__xx_xxx_x_ kind, out string prefix, out string suffix)
    {
        prefix = null;
        suffix = null;

        switch (kind)
        {
            case ____xx__x__xx__xx_xxx_x_.Normal: return _x_xx_x_x_x_xxxxxx__xx_("Ñ", "l®g\u001FæÆc");
            case ____xx__x__xx__xx_xxx_x_.BulletUnordered:
            case ____xx__x__xx__xx_xxx_x_.BulletOrdered:
                return _x_xx_x_x_x_xxxxxx__xx_("ÂÜ", "&>~Ëã\u0080oâÅTãÑ");
            case ____xx__x__xx__xx_xxx_x_.BulletTodo:
                suffix = _x_xx_x_x_x_xxxxxx__xx_("", "!èùæ\u0086·p4\u0088");
                return _x_xx_x_x_x_xxxxxx__xx_("ÜÞ", "¼TÇ×\u009Dzû]Ù»\u0091");
            case ____xx__x__xx__xx_xxx_x_.BulletDone:
                suffix = _x_xx_x_x_x_xxxxxx__xx_("txp@", "");
                return _x_xx_x_x_x_xxxxxx__xx_("\u0098\u0092", ":ÛE\u0099sÃo&s7");
            case ____xx__x__xx__xx_xxx_x_.H1:
            case ____xx__x__xx__xx_xxx_x_.H2:
            case ____xx__x__xx__xx_xxx_x_.H3:
            case ____xx__x__xx__xx_xxx_x_.H4:
            case ____xx__x__xx__xx_xxx_x_.H5:
            case ____xx__x__xx__xx_xxx_x_.H6:
                // Heading levels reuse one base string plus a digit counted from H1. If H1 through
                // H6 are consecutive enum values, H3 gives '1' + 2 = '3'.
                return _x_xx_x_x_x_xxxxxx__xx_("j", "\u0096;\u009F\u0090*}]ÑÍæy§?") + ((char)('1' + (kind - ____xx__x__xx__xx_xxx_x_.H1))).ToString();
            case ____xx__x__xx__xx_xxx_x_.HR:
                return _x_xx_x_x_x_xxxxxx__xx_("\u000E\u001F", "");
            // Any kind not listed, including ones added to the enum later, throws instead of
            // producing output.
            default:
                throw new Exception(_x_xx_x_x_x_xxxxxx__xx_("", "Çý\nû8cäyìp"));
        }
    }

    private ____xx__x__xx__xx_xxx_x_? _xx___xx_xx___x___xx_xxx(____xx__x__xx__xx_xxx_x_ kind)
    {
        switch (kind)
        {
            case ____xx__x__xx__xx_xxx_x_.BulletUnordered:
            case ____xx__x__xx__xx_xxx_x_.BulletOrdered:
                return kind;
            case ____xx__x__xx__xx_xxx_x_.BulletTodo:
            case ____xx__x__xx__xx_xxx_x_.BulletDone:
                return ____xx__x__xx__xx_xxx_x_.BulletTodo;
            default:
                return null;
        }
    }

    public string ___xx_xx_xx_xx__xxx_xx(____xx__x__xx__xx_xxx_x_ kind, string text = null)
    {
        switch (kind)
        {
            case ____xx__x__xx__xx_xxx_x_.BulletUnordered: return _x_xx_x_x_x_xxxxxx__xx_("ª\u008A", "\u0017YØ\u0096¾Ân$.");
            case ____xx__x__xx__xx_xxx_x_.BulletTodo:
            case ____xx__x__xx__xx_xxx_x_.BulletDone:
                if (text != null)
                {
                    return _x_xx_x_x_x_xxxxxx__xx_("\"2E\u000F\u001F\u001Bòû²´þÌÎÑÒ¬®½¡þ", "]p¬Üßgt\u0090");
                }
                return _x_xx_x_x_x_xxxxxx__xx_("Ì¬", "");
            case ____xx__x__xx__xx_xxx_x_.BulletOrdered:
                var startAttribute = "";
                if (text != null)
                {
                    // Only the parsed number is used here, and the other outputs are discarded.
                    _x_x_xx_xx__xxx__xx_xxxx._x_xxx_x_x_x_____xxx(text, out _, out var number, out _, out _);
                    // A start attribute is added only when the list does not begin at 1. For
                    // example, text parsed as 4 adds the attribute with 4, while a list starting
                    // at 1 gets the bare opening string.
                    if (number != 1)
                    {
                        startAttribute = _x_xx_x_x_x_xxxxxx__xx_("^öøòèÕ\u0095\u008D", "") + number + _x_xx_x_x_x_xxxxxx__xx_("a", "");
                    }
                }
                return _x_xx_x_x_x_xxxxxx__xx_("ÅÝ", "") + startAttribute;
            default:
                throw new Exception(_x_xx_x_x_x_xxxxxx__xx_("", "×m^*"));
        }
    }
}
