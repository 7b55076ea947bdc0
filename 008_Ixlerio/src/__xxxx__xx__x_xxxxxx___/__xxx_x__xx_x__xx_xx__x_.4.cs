/*
 * Turns FormatMark entries into text fragments and chooses paragraph and list fragments for
 * paragraph styles, with each fragment produced by a call to _xxx_x_x_xxx__xx_x__x_x with two
 * string arguments. Two filters select marks by Offset, one over a half-open range and one by
 * exact Offset plus IsOn state, and each counts its matches first and then fills an array of
 * exactly that size. _x____x_xx_xx_xxxxxx__ tracks section nesting to find where a given section
 * closes, then returns the nearest earlier open mark of another kind. Two dispatchers map a mark's
 * Kind and IsOn to a fragment, and the first also builds fragments from the mark's text, rewritten
 * link paths, and JSON math data combined with a theme colour and a size. The last three methods
 * map a ____xxxxx_xxx_x__xx_xx_x value to a paragraph fragment, a list grouping key, or a list
 * opening fragment.
 */
using Ixlerio._x____x_x_xx_xxxx__xxxx;
using Ixlerio._xx________xxx_xxxx__x_xx;
using Newtonsoft.Json;
using SkiaSharp;
using System.Web;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using static WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.____xxxxx__xx_x___x_xx_.__xxxx_x__xx_xxx___x__x;
using static WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___;

public partial class __xxx_x__xx_x__xx_xx__x_
{
    /// <summary>
    /// Returns, in input order, the marks whose Offset lies in the half-open range (minLevel,
    /// maxLevel]; with minLevel 1 and maxLevel 3, Offsets 2 and 3 are kept and Offsets 1 and 4 are
    /// dropped. entries is enumerated twice, once to count and once to copy, so it must yield the
    /// same sequence both times; an empty sequence, or minLevel &gt;= maxLevel, gives an empty
    /// array.
    /// </summary>
    private FormatMark[] _xx______xx_xx_____xx(IEnumerable<FormatMark> entries, int minLevel, int maxLevel)
    {
        int nCount = 0;

        foreach (var entry in entries)
        {
            if (entry.Offset > minLevel && entry.Offset <= maxLevel)
            {
                nCount++;
            }
        }

        var result = new FormatMark[nCount];
        int j = 0;

        foreach (var entry in entries)
        {
            if (entry.Offset > minLevel && entry.Offset <= maxLevel)
            {
                result[j++] = entry;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns, in list order, the marks whose Offset equals level exactly and whose IsOn matches
    /// isOpening, so opening and closing marks at one level can be fetched separately; no match
    /// gives an empty array rather than null.
    /// </summary>
    private FormatMark[] ____x_xx____x_xx_x_x_(List<FormatMark> entries, int level, bool isOpening)
    {
        int nCount = 0;

        foreach (var entry in entries)
        {
            if (entry.Offset == level && entry.IsOn == isOpening)
            {
                nCount++;
            }
        }

        var result = new FormatMark[nCount];
        int j = 0;

        foreach (var entry in entries)
        {
            if (entry.Offset == level && entry.IsOn == isOpening)
            {
                result[j++] = entry;
            }
        }

        return result;
    }

    /// <summary>
    /// Finds the closing section mark that pairs with sectionStart by tracking nesting depth over
    /// section-kind marks only, then scans backwards from that close for the nearest open mark of
    /// Kind ___xx_x_x_x_x___x_xxx_x_ and returns it. When either search finds nothing, it calls
    /// __xxxx_x_xxxxxxx__x_x_x_ and returns null.
    /// </summary>
    private FormatMark? _x____x_xx_xx_xxxxxx__(FormatMark sectionStart, List<FormatMark> entries)
    {
        FormatMark? sectionEnd = null;
        int nSectionDepth = 0;
        // Stays -1 until sectionStart is met, so a close seen before that point only matches once
        // the depth has fallen below -1.
        int targetDepth = -1;

        for (int i = 0; i < entries.Count; i++)
        {
            var entry = entries[i];

            if (entry.Kind != FormatMarkKind.___xx_xx___________xxx__)
            {
                continue;
            }

            if (entry.IsOn)
            {
                nSectionDepth++;

                // If more than one section mark equals sectionStart, the latest one seen before
                // the break sets targetDepth.
                if (entry.Equals(sectionStart))
                {
                    targetDepth = nSectionDepth;
                }
            }
            else
            {
                nSectionDepth--;

                // Example: open A, open B (sectionStart), close, close. A raises depth to 1, B
                // raises it to 2 and sets targetDepth to 2, and the first close drops depth to 1,
                // which is below 2, so it is taken as B's end. A nested open and close inside B
                // would go to 3 and back to 2, which does not end B.
                if (nSectionDepth < targetDepth)
                {
                    sectionEnd = entry;

                    break;
                }
            }
        }

        if (sectionEnd == null)
        {
            _xxx___x_xxx_x__x__x_x_.__xxxx_x_xxxxxxx__x_x_x_(_x___xx_x_x_x_xx__xxxxxx(_xxx_x_x_xxx__xx_x__x_x("«©WJgÈÖÙ,ÉCýxL¾ØøFð¸®òQÜf¡BØüXÚdãn¼uÀÛâùW~Á34=sä7¨³:H÷Ç°íÌ¡à¼Ñ1Ó\u0016ÆÔdö\u001D\u0001ì:#ÓI`ùo##±\u0005¦Ïø@\"_µk°\u0087[&áÞnm¶Ì}s¡¤¼\u0002ú\u0011Ò:ôë³sÁhß®", "Èu8XÂïÙcsy")), 3168);

            return null;
        }

        // IndexOf returns the first element equal to sectionEnd; the scan starts just before that
        // index and moves toward the start of the list, so it can pass back over sectionStart and
        // beyond it.
        for (int k = entries.IndexOf(sectionEnd.Value) - 1; k >= 0; k--)
        {
            if (entries[k].Kind == FormatMarkKind.___xx_x_x_x_x___x_xxx_x_ && entries[k].IsOn)
            {
                return entries[k];
            }
        }

        _xxx___x_xxx_x__x__x_x_.__xxxx_x_xxxxxxx__x_x_x_(_x___xx_x_x_x_xx__xxxxxx(_xxx_x_x_xxx__xx_x__x_x("¤\u0084½«\u0082\u0095\u000F¾É\u007Fít\u0096®úÄá;ô\u001F¨¹¦\u007F~×\f¨±õsRè¥8µ¡\"¾©~\u0083xZ¨øãR?ÇQ@1óM>¤J¥\u001BX¾á¼^éÈ~[Þ3ò_(\u0095<ÚÕÈ\u0084\u0099w/\u0006:\u007F¿\u0089Ä6á\u0002ô\u0010İ-jTÏ", "J\u0008ËÂ ")), 3178);

        return null;
    }

    /// <summary>
    /// Maps one mark to the fragment for its Kind, usually one fragment when IsOn is true and
    /// another when it is false. Marks of any other Kind, closing link and math marks, and opening
    /// section marks without a header all give string.Empty. theme, linkPrefix and isKnownTarget
    /// may each be null, and size and the mark's Offset are used only in the math fragment.
    /// </summary>
    private string ___xxx_xxxx__x_xx___xxx_(FormatMark entry, FormatMark? sectionHeader, int size, Ixlerio._x____x_x_xx_xxxx__xxxx.___x___xxxx_x_xxx__x__xx theme, string linkPrefix, string linkReplacement, Func<string, bool> isKnownTarget)
    {
        if (entry.Kind == FormatMarkKind._xx__xxxx___xx_xx___x_)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("«±Ç\u0092", "\u009Eºõ\u0011\f³\u009D\u0082");
            }

            return _xxx_x_x_xxx__xx_x__x_x("\u0085¢ù", "©/Ü\u0004z");
        }

        if (entry.Kind == FormatMarkKind._____x_x________x__xx_xx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("Å.a1", "¿\u008FBh");
            }

            return _xxx_x_x_xxx__xx_x__x_x("Ú\u0084Ê", "\u008F\u009Aºb\u009CééÌ\u007F");
        }

        if (entry.Kind == FormatMarkKind._x___xxx___xxxxxxxxx_xxx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("\u0005o2p", "ß&¯\u0083\u0013oÃ");
            }

            return _xxx_x_x_xxx__xx_x__x_x("\u008EÌþ", "ÖÏÆ\u0007çÐª\u0094" + "â\u0016ü\u0097Z¢T.ïüÔ.");
        }

        if (entry.Kind == FormatMarkKind.__xx___x____x_x_x_xx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("ZB\u0007E", "Ms~'SL[½ðsQ");
            }

            return _xxx_x_x_xxx__xx_x__x_x("'Q\u0017", "% ,¤*Ì\u0014B+o\bfÆ)è_Æ\u008E´ä");
        }

        if (entry.Kind == FormatMarkKind._x__xx__x__x__xx_xxx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("«±ÆÃ×ßÿ", "\u0094K«\u000CÂEBÐ\u001EIPT");
            }

            return _xxx_x_x_xxx__xx_x__x_x("¡ÇÄÖÜþ", "\u000E%È¡ß\u00A0¯R\u0011D");
        }

        if (entry.Kind == FormatMarkKind.__xxxx_xxxx__xxx_xxxx__x)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("ÎÖr}\u007F(", "ïþ:É");
            }

            return _xxx_x_x_xxx__xx_x__x_x("y?&*_", "|m\u009E¼\u0097");
        }

        if (entry.Kind == FormatMarkKind.__x_x__xx_xxxx___xxx_xxx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("\u0083é¾¡¹Ü", "%ÝLp\u009F");
            }

            return _xxx_x_x_xxx__xx_x__x_x("¤ìÓÏ\u008A", "ôé§\u0012");
        }

        if (entry.Kind == FormatMarkKind.__x__x_xxx_xxx__x__x____)
        {
            // suffix changes only when isKnownTarget is supplied and accepts FirstText, and it is
            // used only in the opening fragment below.
            string suffix = "";

            if (isKnownTarget != null &&
                isKnownTarget(entry.FirstText))
                suffix = _xxx_x_x_xxx__xx_x__x_x("", "");

            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("\u007Fe0f", "ì¤\u0089(d3Ä¨Ú\u007FH");
            }

            // The opening fragment places FirstText, unescaped, between fixed pieces, followed by
            // suffix.
            return _xxx_x_x_xxx__xx_x__x_x("Ãøó\u0085¥ÃÃú÷Ô¨\u008A\f8§³#à´²+¡P©a§\u0096L,", "}^J`zçÀA\u0096d²Å6ÿÀãx") + entry.FirstText + _xxx_x_x_xxx__xx_x__x_x("Ø", "0&ÐÓi©\u00ADr\u0093¿") + suffix + _xxx_x_x_xxx__xx_x__x_x("f", "Úé\u0084NÂÇP¥Òü\u0005¾&ë\u0085j");
        }

        if (entry.Kind == FormatMarkKind.___x___xxxx_____x_xx_x && entry.IsOn)
        {
            // StartsWith(string) compares using the current culture. A matching prefix is cut off
            // and linkReplacement takes its place: with prefix "a/", text "a/b.png" and
            // replacement "c/", the output carries "c/" followed by "b.png".
            if (linkPrefix != null && entry.SecondText.StartsWith(linkPrefix))
            {
                string relativePath = entry.SecondText.Substring(linkPrefix.Length);

                return _xxx_x_x_xxx__xx_x__x_x("", "") + linkReplacement + relativePath + _xxx_x_x_xxx__xx_x__x_x("Tk5\u008CØ\u0018ùÌ\u008Fé~}ÜËì¥ÑâÚ²ËÎk×ïÐ³Êñ·ìù\u0097ôQ\rÍàúõÔó¯GÒmyy.Â¸ü\u008FKó+#W?Ê\u0007ö-\\bÌß,^y¤øé´¾PH0)'aklUE;?<+tM´\u009E©Ê¸\u0081\u0007´äç?%4¥ ©§µ°¦,\u00841Æ\u0010hp´8¦ÈeW³²\u0091ÒúÓÞ×²3", "\u0084'\u0090oÇø0ú\t");
            }

            return _xxx_x_x_xxx__xx_x__x_x("", "") + entry.SecondText + _xxx_x_x_xxx__xx_x__x_x("BG\u001D\u0001\u0005ïï¬ºûÏÞÄ×£°ê÷·\u008B\u0080\u009A\u0094g20a{WXZY $b71\r\u000C\u001CCâèúáóÎ\u0091\u0093\u0097\u0081", "O¡h\u0007\u0004md");
        }

        if (entry.Kind == FormatMarkKind.__x____x_x__xx__xxxxx_x && entry.IsOn)
        {
            // Every occurrence of one fixed substring is removed from SecondText before Newtonsoft
            // parses the remaining text into __xxx___x_xxxx_xx_x__x_.
            __xxx___x_xxxx_xx_x__x_ mathData = JsonConvert.DeserializeObject<__xxx___x_xxxx_xx_x__x_>(entry.SecondText.Replace(_xxx_x_x_xxx__xx_x__x_x("\u001D\u0016\ní¶¼µ", "§±\u008B\u008B"), ""));

            // An unset colour (SKColor.Empty) is filled with the theme's __x_xx____xx____x colour,
            // or with black when no theme is given.
            if (mathData.__xxx_x__x____x_x__x__xx == SKColor.Empty)
                mathData.__xxx_x__x____x_x__x__xx = theme != null ? theme.__x_xx____xx____x : new SKColor(0, 0, 0);

            // The updated data is serialised back to JSON and passed through
            // HttpUtility.UrlEncode, which turns spaces into plus signs and double quotes into %22
            // before the text is placed in the fragment with size and Offset.
            string encodedMath = HttpUtility.UrlEncode(JsonConvert.SerializeObject(mathData));

            return _xxx_x_x_xxx__xx_x__x_x("\u008FÓ¬¯ïµ±\u0085\u0098\u0081Ä#enbu\u0006\u000BAK#4+!aAE\u0003\u001D\u0011âèæ¶ÏÈÄß\u0091", "¿GÃèÅ\u0018c)N") + encodedMath +
                _xxx_x_x_xxx__xx_x__x_x("£¸éº¿ÉÃ××«ª»êü\u0088\u008D\u0081\u0091ffgy[AEGU3f*24\u0010&\u0013\rè¯", "\u008B\u0002¢Sµ¢ô") +
                $"{size}" +
                _xxx_x_x_xxx__xx_x__x_x("9", ", ôn") +
                $"{entry.Offset}" +
                _xxx_x_x_xxx__xx_x__x_x("Ü å4", "ÉRÀÍ¾A");
        }

        if (entry.Kind == FormatMarkKind.___xx_xx___________xxx__)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("ÒÚ\u008Ftj|'", "Á7½8eÇ\u000B&]\u009B¬Þc");
            }

            // An opening section mark yields a fragment only when a header mark is supplied, and
            // that fragment embeds the header's SecondText; without a header it falls through to
            // string.Empty.
            if (sectionHeader != null)
            {
                return _xxx_x_x_xxx__xx_x__x_x("\u0096ÂÈÞ¨í", "§ÛSÓ«¯\u001Bø") + sectionHeader.Value.SecondText + _xxx_x_x_xxx__xx_x__x_x("ú", "(Wº\u008A 2x+\u0080");
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Uses the same Kind-and-IsOn dispatch as ___xxx_xxxx__x_xx___xxx_, but every branch returns a
    /// fixed fragment that contains no text from the mark. It also covers two further kinds,
    /// _xx_x_x_xxx__x___xxxx and __xxx______x_xx__x_x___x, and handles both states of link, math
    /// and section marks; any other Kind gives string.Empty.
    /// </summary>
    string __xx___x__x_x_xxxxx___x(FormatMark entry)
    {
        if (entry.Kind == FormatMarkKind._xx__xxxx___xx_xx___x_)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("ýç\u00ADè", "Æ¦3!Äà-\u0019");
            }

            return _xxx_x_x_xxx__xx_x__x_x("p1d", "UÏ/IE$ù\\");
        }

        if (entry.Kind == FormatMarkKind._____x_x________x__xx_xx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("¶Ç·\u0099", "&ï\t\u0004DÜK\u0004b");
            }

            return _xxx_x_x_xxx__xx_x__x_x("g\u000BW", ";\u008EÔ¼\nóü");
        }

        if (entry.Kind == FormatMarkKind._x___xxx___xxxxxxxxx_xxx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("\u0080ì¿ï", "\u0096\u0096x\u0099ij×g3%LÃ|j");
            }

            return _xxx_x_x_xxx__xx_x__x_x("\nHz", "ká\u001CÌùGÌ");
        }

        if (entry.Kind == FormatMarkKind.__xx___x____x_x_x_xx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("¬(ßªêÛk_¨ÜB", "^¼\u009AðtÆá$");
            }

            return _xxx_x_x_xxx__xx_x__x_x("\u0010@\u0004", "\u0016¢Øöð\u0080\u0081\u0092FUÐ£b\u0016\u0010");
        }

        if (entry.Kind == FormatMarkKind._x__xx__x__x__xx_xxx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("G\u00ADêÿóû\u009B", "\u0091ññ\u0006Ä>[wè´\r");
            }

            return _xxx_x_x_xxx__xx_x__x_x("ü¤¡±¹Ý", "ãÐÃá\u0007\u007F1Y^ÔÞ¡÷U\u009DÞAw\u0084\u0088¨Ï\u0094¹ÉË£Sìp\u009C\u0015Qt8\u001E£ôÖ¬Å?\u001AT¿8Þ²Ó-¿¾uù\\\u0007\u0010À\u0097\u00838p");
        }

        if (entry.Kind == FormatMarkKind.__xxxx_xxxx__xxx_xxxx__x)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("\u00AD·ìÓÝ\u008A", "");
            }

            return _xxx_x_x_xxx__xx_x__x_x("V\u0002\r\u000F¸", "¿±³E(\u000B+\u0006{c");
        }

        if (entry.Kind == FormatMarkKind.__x_x__xx_xxxx___xxx_xxx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("_E\u0002\r\u001D¸", "ì¯\u0003ÃåZ\u0092!");
            }

            return _xxx_x_x_xxx__xx_x__x_x("\u008DËÊ¤ó", "");
        }

        if (entry.Kind == FormatMarkKind.__x__x_xxx_xxx__x__x____)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("¥\u008FÔÞÔÒý", "");
            }

            return _xxx_x_x_xxx__xx_x__x_x("", "");
        }

        if (entry.Kind == FormatMarkKind._xx_x_x_xxx__x___xxxx)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("YC\0\nàæ±", "V±\u0084ØHÂØM>Í·ú");
            }

            return _xxx_x_x_xxx__xx_x__x_x("¿ùáùñ\u0086ÎØÚ±ºíõ²\u008C\u0082\u0098Ø<", "f\n\u0084\u008E±È7£:îç\u000FÛ");
        }

        if (entry.Kind == FormatMarkKind.__xxx______x_xx__x_x___x)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("6>koGC\n", "Ä÷\u0095·,Q\\");
            }

            return _xxx_x_x_xxx__xx_x__x_x("ê®\u0094\u008A\u009CÙbdnen\u0019\tA@33+8~]", "");
        }

        if (entry.Kind == FormatMarkKind.___x___xxxx_____x_xx_x)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("YC\0\nàæ±", "6Ý\u001B6ÂÂâ\u0001&Ï|\u0087f");
            }

            return _xxx_x_x_xxx__xx_x__x_x("w!)\u0001\tN\u0016\u0010âùâ¥½ÏÀÕÜ§ëî", "ýû%,²¬h\u00ADº,");
        }

        if (entry.Kind == FormatMarkKind.__x____x_x__xx__xxxxx_x)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("\t\u00130:06a", "\u0019(\u008Cgôw");
            }

            return _xxx_x_x_xxx__xx_x__x_x("¤Áâ8\u0006\u0099ÛÐ¶´Zìó1àÅBÀ\u0098CÐ$Ú\u008F¤ºú8", "ÑU¿)\u008Dp-yÅl z");
        }

        if (entry.Kind == FormatMarkKind.___xx_xx___________xxx__)
        {
            if (!entry.IsOn)
            {
                return _xxx_x_x_xxx__xx_x__x_x("\u0010\u001CI1)!h", ",\u0004QªäÂ\u0081");
            }

            return _xxx_x_x_xxx__xx_x__x_x("ì¤®\u0084\u0082Ó\u0099nhcd#\u0007_C[/jq", ".\u001DÏµ\u009F±l´¶");
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the paragraph-level fragment for a style and reports an extra fragment through
    /// checkboxText, which is set only for BulletTodo and BulletDone, each with its own value.
    /// Unordered and ordered bullets share one fragment, and any style not listed throws.
    /// </summary>
    private string __x___x_x_x_xx__x_xx___(____xxxxx_xxx_x__xx_xx_x paragraphStyle, out string bulletText, out string checkboxText)
    {
        // Both out parameters are assigned at the start, so every return path leaves them
        // assigned, as C# requires.
        bulletText = null;
        checkboxText = null;

        switch (paragraphStyle)
        {
            case ____xxxxx_xxx_x__xx_xx_x.Normal:
                {
                    return _xxx_x_x_xxx__xx_x__x_x("¶", "Çø·##ÛöµG÷");
                }

            case ____xxxxx_xxx_x__xx_xx_x.BulletUnordered:
            case ____xxxxx_xxx_x__xx_xx_x.BulletOrdered:
                {
                    return _xxx_x_x_xxx__xx_x__x_x("ÿó", "¦ï(Ô5");
                }
            case ____xxxxx_xxx_x__xx_xx_x.BulletTodo:
                {
                    checkboxText = _xxx_x_x_xxx__xx_x__x_x("Y[_-", "õY3ª\u001C]E");

                    return _xxx_x_x_xxx__xx_x__x_x("1\r", "J*¨@ë\u001E\u0092)");
                }
            case ____xxxxx_xxx_x__xx_xx_x.BulletDone:
                {
                    checkboxText = _xxx_x_x_xxx__xx_x__x_x("íÿùû", "ÝÜÉÏ");

                    return _xxx_x_x_xxx__xx_x__x_x("äæ", "rN¡&Ïø>óxÍ©£¤°");
                }
            case ____xxxxx_xxx_x__xx_xx_x.H1:
            case ____xxxxx_xxx_x__xx_xx_x.H2:
            case ____xxxxx_xxx_x__xx_xx_x.H3:
            case ____xxxxx_xxx_x__xx_xx_x.H4:
            case ____xxxxx_xxx_x__xx_xx_x.H5:
            case ____xxxxx_xxx_x__xx_xx_x.H6:
                {
                    // Appends one digit character: 49 is the character code of '1', and the
                    // style's numeric value minus 2 is the offset from it, so a style whose value
                    // is 4 gives code 51, which is '3'.
                    return _xxx_x_x_xxx__xx_x__x_x("v", "h-!g\u009Aº\u0092") + ((char)(49 + (int)paragraphStyle - 2));
                }

            case ____xxxxx_xxx_x__xx_xx_x.HR:
                {
                    return _xxx_x_x_xxx__xx_x__x_x("?,", "µìñÔèíê М");
                }

            default:
                // Any style outside the listed cases, including numeric values that have no name
                // in the enum, throws a plain Exception.
                throw new Exception(_xxx_x_x_xxx__xx_x__x_x("gW%?>0?\u0017\u000F\u0015X\u000FçÿõüÐÈÀßê¼¼¶", "Äæ½È\u0006£¸\u008C"));
        }
    }

    /// <summary>
    /// Maps styles to a list group: ordered and unordered bullets return themselves, to-do and done
    /// both return BulletTodo so the two compare equal as one group, and non-list styles return
    /// null.
    /// </summary>
    ____xxxxx_xxx_x__xx_xx_x? __xxx___x__x__x__x_x_x(____xxxxx_xxx_x__xx_xx_x paragraphStyle)
    {
        switch (paragraphStyle)
        {
            case ____xxxxx_xxx_x__xx_xx_x.BulletUnordered:
            case ____xxxxx_xxx_x__xx_xx_x.BulletOrdered:
                return paragraphStyle;

            case ____xxxxx_xxx_x__xx_xx_x.BulletTodo:
            case ____xxxxx_xxx_x__xx_xx_x.BulletDone:
                return ____xxxxx_xxx_x__xx_xx_x.BulletTodo;

            default:
                return null;
        }
    }

    /// <summary>
    /// Builds the list opening fragment for a bullet style, with listInfo defaulting to null. For
    /// to-do and done styles, the choice between two fixed fragments depends only on whether
    /// listInfo is given, and non-list styles throw.
    /// </summary>
    public string ____xxxxx__xx_xx_____xx_(____xxxxx_xxx_x__xx_xx_x paragraphStyle, string listInfo = null)
    {
        switch (paragraphStyle)
        {
            case ____xxxxx_xxx_x__xx_xx_x.BulletUnordered:
                {
                    return _xxx_x_x_xxx__xx_x__x_x(",\u000C", "Îgë7\u0099ïE¢ð©àR");
                }

            case ____xxxxx_xxx_x__xx_xx_x.BulletTodo:
            case ____xxxxx_xxx_x__xx_xx_x.BulletDone:
                {
                    if (listInfo != null)
                        return _xxx_x_x_xxx__xx_x__x_x("¹îµòÒÐÂÎøþäôì¡ÅËïÇÓéð¤¤ÆàüøÖÈÊû÷ïÉ×ßïÉÏÍïû±ò", "\u0005\u0094¾\u000Bo[h");

                    return _xxx_x_x_xxx__xx_x__x_x("\u0084\u0094", "z\u001d>.8KGK@\b~\u0013\u0082Ë");
                }

            case ____xxxxx_xxx_x__xx_xx_x.BulletOrdered:
                {
                    string startAttribute = "";

                    if (listInfo != null)
                    {
                        // __xxxxx___xxx_x_xxx___x_ splits listInfo into depth, start number,
                        // indent and format, and this branch reads only the start number.
                        __x__x__xxxx__x_xxxx__.__xxxxx___xxx_x_xxx___x_(listInfo, out int listDepth, out int startNumber, out int listIndent, out string listFormat);

                        // A start number of 1 adds nothing, so only a list that starts elsewhere,
                        // for example at 5, gets startAttribute with 5 between its two fixed
                        // pieces.
                        if (startNumber != 1)
                            startAttribute = _xxx_x_x_xxx__xx_x__x_x("U\u000F÷ëãì¢\u0084", "(¯]@\u0017XÇ\u0018I") + startNumber + _xxx_x_x_xxx__xx_x__x_x("$", "-H¦é²b\u000Bá4");
                    }

                    return _xxx_x_x_xxx__xx_x__x_x("^T", "\u0096âÃ5VÒ¿") + startAttribute;
                }

            default:
                // Only the three bullet kinds and the done style are accepted here; any other
                // style, including H1 to H6, Normal and HR, throws.
                throw new Exception(_xxx_x_x_xxx__xx_x__x_x("ÀòÆÒÁÝÜ²¨°û\u0092\u0088\u0082\u0096\u0099tldsvP@R", "\u008FÁ$ "));
        }
    }
}
