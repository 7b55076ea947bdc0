/*
 * Builds a CSS stylesheet string from a theme, along with a font-request string returned through
 * an out parameter. BuildCss reads the theme's colors through the Hex properties and turns the
 * text color into several translucent variants with ToRgba. It collects font entries into a set
 * and computes heading size multipliers. It then joins a long fixed run of literal fragments with
 * the selector and those computed values. Finally it walks each per-style dictionary, mapping
 * styles to class names through StyleNames.GetCssClass and appending one rule per entry.
 * DecodeString produces every literal fragment at run time, and ToBase64Css turns finished CSS
 * into Base64 text.
 */
using System.Numerics;
using System;
using System.Collections.Generic;
using System.Text;

using SkiaSharp;
using Newtonsoft.Json;


namespace Ixlerio.Theming
{
    public partial class DocumentTheme
    {
        /// <summary>
        /// Parses three two-digit hex components as integers and joins them with the alpha into one
        /// string, with separators produced by DecodeString. For example, "33", "66", "99" and 0.4
        /// give the components 51, 102 and 153 with alpha 0.4. Int32.Parse throws on text that is
        /// not valid hex rather than defaulting. The alpha is formatted with the invariant culture
        /// and a format string, so its decimal separator does not depend on the machine's locale.
        /// </summary>
        public static string ToRgba(
            string redHex,
            string greenHex,
            string blueHex,
            double alpha)
        {
            var red = Int32.Parse(redHex,
                System.Globalization.NumberStyles.HexNumber);

            var green = Int32.Parse(greenHex,
                System.Globalization.NumberStyles.HexNumber);

            var blue = Int32.Parse(blueHex,
                System.Globalization.NumberStyles.HexNumber);

            return DecodeString("ßÓÙ£á", "ë®Xº;ídÊL") + red.ToString() +
                   DecodeString("\u008E", "\u001EAéY\u009BÎH«") + green.ToString() +
                   DecodeString("Æ", "1^\u0011JT\u0014È±") + blue.ToString() + DecodeString("\u001F", "\u0002=\u009AY8T") +
                   alpha.ToString(DecodeString("\u000Bly", "I3åØ«2e"), System.Globalization.CultureInfo.InvariantCulture) + DecodeString("\u0012", "ßÕØ¬÷");
        }

        /// <summary>
        /// Applies one substring replacement to the CSS, then encodes the result as UTF-8 bytes and
        /// converts those bytes to a Base64 string.
        /// </summary>
        public static string ToBase64Css(string css)
        {
            return System.Convert.ToBase64String(
                Encoding.UTF8.GetBytes(
                    css
                        .Replace(DecodeString("\u0087", "Û\u000F&|^]\u008DÔý"), DecodeString("ü", "È%Â,,Ý¤G"))));
        }

        /// <summary>
        /// Returns the stylesheet text and sets fontRequest before the stylesheet is assembled, so
        /// both are ready when the method returns. The selector is repeated in front of nearly
        /// every rule, so the whole sheet is scoped under it. forPrint only switches one value used
        /// in two places, and a non-null extraFontFamily adds one extra rule near the end.
        /// </summary>
        public string BuildCss(
            string selector,
            out string fontRequest,
            bool forPrint = false,
            string extraFontFamily = null
        )
        {
            // Keeps the first six characters of the ColorHex output, treating them as red, green
            // and blue pairs, and drops any trailing characters. ToRgba below makes the same
            // assumption when it splits the text color into 0-2, 2-4 and 4-6.
            var backgroundHex = DecodeString("z", "75a\u008BÉ\u0007\u001Bc") +
                BackgroundColorHex.Substring(0, 6);
            var textHex = DecodeString("/", "j0Ð\u00A0\u0016C=c#z¼\u0082") +
                                        TextColorHex.Substring(0, 6);

            // A set, so two styles naming the same family with the same suffix add only one entry
            // to the font request.
            var fontNames = new HashSet<string>();

            string defaultFontFamily = null;
            // The code font comes from the global application settings, not from the theme, with
            // one character sequence replaced before use.
            var codeFontFamily = CalsaVia.AppSettings.Current.CodeFontFamily.Replace(
                DecodeString("°", "½\u0089jÞ L|ëßB¼ì3Ë"), DecodeString("·", ""));

            var fallbackFonts =
                "󠀳󠀰󠀲󠀳󠁯󠁯󠀩󠀪󠀪󠀩󠀳";


            fontNames.Add(codeFontFamily + DecodeString("Í", "¤Å%h)\u0014÷\\¢") +
                                  FontWeights.Normal.ToString());
            // Prefers the theme's first default family. When that array is empty or its first
            // element is null, as with a newly constructed theme, it falls back to the application
            // setting. Either branch sets defaultFontFamily before it is added to the set.
            if (DefaultFontFamilies.Length != 0 && DefaultFontFamilies[0] != null)
                defaultFontFamily = DefaultFontFamilies[0];
            else
                defaultFontFamily =
                    CalsaVia.AppSettings.Current.DefaultFontFamily.Replace(
                        DecodeString("Ü", "\u00AD\u0093·\u0004z®é= "), DecodeString("K", "FlhE¦'"));

            fontNames.Add(defaultFontFamily + DecodeString("ª", "o\u0013Ò;Ë)Æ\u0097") +
                                  FontWeights.Normal.ToString() + "󠀴󠀴󠀦");


            // Adds one font-request entry per style that has its own family. Spaces become '+',
            // and the normal weight plus fixed text is appended. Every entry uses
            // FontWeights.Normal, whatever the style's own weight is.
            foreach (ParagraphStyle style in FontFamilies.Keys)
            {
                var fontName = GetFontFamily(style).Replace(' ', '+');

                fontName += DecodeString("_", "\u0019óãt\u0098jÌ") +
                                        FontWeights.Normal.ToString() + DecodeString("ù¾Ï\u0083Ý\u009Ai", "Ît·Ú\u008FìNÌ7à\u0005");

                fontNames.Add(fontName);
            }

            string linkHex =
                DecodeString("6", "\u0008¥\n]a-F") + LinkColorHex.Substring(0, 6);

            // The text color at six alpha levels, each used by different parts of the fixed CSS.
            // textAlpha20 and textAlpha20Alt come from identical inputs, so they hold the same
            // string.
            string textAlpha40 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2),
                TextColorHex.Substring(4, 2),
                .4);

            string textAlpha30 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2),
                TextColorHex.Substring(4, 2),
                .3);
            string textAlpha20 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2),
                TextColorHex.Substring(4, 2),
                0.2);
            string textAlpha10 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2),
                TextColorHex.Substring(4, 2),
                0.1);

            string textAlpha05 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2),
                TextColorHex.Substring(4, 2),
                0.05);
            string textAlpha15 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2),
                TextColorHex.Substring(4, 2),
                0.15);
            string textAlpha20Alt = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2),
                TextColorHex.Substring(4, 2),
                0.2);


            ToRgba(CursorColorHex.Substring(0, 2),
                CursorColorHex.Substring(2, 2),
                CursorColorHex.Substring(4, 2),
                1.0);


            // The font request is the fixed prefix followed by every set entry, joined with a
            // separator. The order follows the set's enumeration, not the order the fonts were
            // added.
            fontRequest = FontImportPrefix +
                              String.Join(DecodeString("|", "\u0082.\u0094º:´"), fontNames);

            // Index 0 is left at 0 and never read, so indexes 1 to 6 line up with heading levels.
            // Levels 1 to 3 grow linearly with HeadingScaleFactor and levels 4 to 6 are fixed at
            // 1.0. With the smallest preset, 0.2, H1 to H3 become 1.6, 1.4 and 1.2.
            var headingScales = new double[7];
            for (int level = 1; level <= 6; level++)
            {
                headingScales[level] = 1.0;
                if (level < 4)
                    headingScales[level] = (4 - level) * HeadingScaleFactor + 1f;
            }

            // Picks one of two fixed values depending on whether the stylesheet is for print. The
            // value is inserted twice in the body below.
            string printValue = forPrint
                ? DecodeString("\u0092", "=¥QnÊw")
                : DecodeString("æ¬\u0080\u0081", "I^îAº, &Äw\u0087\u007FTÔ");

            // Concatenates the fixed rule body in a set order. The selector appears before almost
            // every fragment, and the computed pieces slot into fixed positions. Those pieces are
            // the translucent text colors, the link color, the print value, the six heading
            // scales, the background and text hex, the code font family and the fallback font
            // list. Moving a piece changes which rule it lands in, because the fragments on either
            // side carry the surrounding rule text.
            string css = DecodeString("\u0081\u0099", "c\u007Ft5") + selector + DecodeString("", "") + $"{1.2}" +
                DecodeString("&)!O4JJD", "\u009Aî¢ðç%BS\u0089Ð") + selector +
                DecodeString("lgI\u001C\u0017\u001Bëîú¸ïÀØÞÔÓ¤¬¦û\u0099äú×ÞqdpoJ\u0013\u0010\u0005\u000F54hWk\u0015b|", "\u001CåùZm/SyÔ") + selector +
                DecodeString("", "3jÎ?õ~p\u0007\u000B\u0010¾|k") + selector +
                DecodeString("A¸¤çòüÎÅÇ\u0097²«½¹±\u0088\u0089\u0093\u008B,|gcpF\u000BI4Jgn73\u001BG\u0002\u0010\u001Eââã¡\u0082ÀÞÄÛ±ìãúÑÈÞÄ\u008D},\"(QP\u000F", "ECøùN\u00A0\u0017u{\u0094úC") + textAlpha05 +
                DecodeString("", "ÔÀ>Î\u0018\u009D") + selector +
                DecodeString("ÞÑß\u008Edjd\u007Fi\tXQK/+\"7=\u0011G\u0005\u0010\nëï®óÍßÕÅ\u009E¾ÁÙúÁ\u008A\u0080\u008EÐvdr~N_\u0015\u0016T*87-@WNE\\²¸áà¿\u0097\u009FÄÃâ", "") + textAlpha15 +
                DecodeString("Ñüò}\n\u0004", "") + selector +
                DecodeString("", "\u0093uE}h") + selector +
                DecodeString("ÛÒÂ\u0081\u0098ggzn\u000C[LDR('08\u0012J\u001A\u0007\u001Dàá¼èöÃÎÑÀÏÃð÷º\u008C\u009F\u0083\u0096cp*7pJBV\u0001LB2[W", "7²È/ý{»") + selector +
                DecodeString("fYG\u0006\u001D\u001Díäà¶ÑÊÂØÒ©®²¨Ì\u008B\u0080\u0084\u0093`~h\u0017+\u0008\u000FTR6/7+M\u000B\u000B\u0013\u0008¹ª\u00A0èç\u0086ÞÛ×«\u00ADð", "d\u008E<-aÜ@") + textAlpha05 +
                DecodeString("»\u008A\u0084µ¼ÁÅÃÜÚ´à\u00A0´\u0092ÓÐÆ\u008E~-gtN@T\u0017", "W\u0012°fô)Èç") + textAlpha05 +
                DecodeString("\u009A¥¥Ë°ÎÆØ", "ÎøknÊ~\u00A0.") + selector +
                DecodeString("â\u00A0½°þ\u009EáùÚ\"dqeyLB\u001EN.8uvmJYG\u000Båêµ\u0098\u0096\u0083\u008AÜÙÇëº½¿\u0096\u0081Ê×Ç6(/\u0016(T==", "£'Ç07æ[N\u0003¥K") + selector +
                DecodeString("<JGVcL4.~fEM\u0007\u001E\u001Añä®¯Ñ\u008Fò\u0096ÆÉÁòù\u008D\u0086\u0096Ø\u008Bmofq\u001A\u0007MTP bavoSGMK§\u00A0«\u009A\u0094Ø¡¹", "~ø4p\u0099½Á\u0004") + selector +
                DecodeString("8vKJoH0*zjyA\u001B\u001A\u001Eõà²§\u00ADÔ\u008Cï\u0099»ÊÄõü\u008E\u008B\u0089Õwnjat\u0019\nRYS%eduSYZNN\u00A0¥¨\u0097«Õ¢¼", "!ü\u0086s+e\u00AD\u0095w") + selector +
                DecodeString("", "") + selector +
                DecodeString("", "ÁõwPø$") + selector +
                DecodeString("µõÎÍêËÍ¥çéüÆ\u009E\u0099\u0093\u008An0&.R\u000Em\u0017EHFsz\u000C\t\u0017[\níïæñ\u009A\u0087ÍÔÐ\u00A0âáöíÓÇÍË&#*\u0015\u0015[ >", "\r\u008D?»\u001E_%jV") + selector +
                DecodeString("ÜmfuBSUM\u001F\u0001dn&1;\u0012\u0005IH²ù·Ê¾Þ¡¹\u009Aá¥®®ð\u0093\u0082\u0096\u008Di2/u|HH\u001A\tnt~\u007FeSOXCr\u008Cð\u0099\u0091", "ìÒóIüEAK£\u008DAÔ") + selector +
                DecodeString("", "") + selector +
                DecodeString("\\êçöÃìÔÎ\u009E\u0086åí§¾º\u0091\u0084ÎÎ2y7J>^!9\u001Aa%..p\u0013\u0002\u0016\rè½®öýÏÉ\u0099\u0088\u0091òýþâÒÌÙÌó\u000Cp\u0019\u0011", "") + selector +
                DecodeString("5uNMjKM%gi|F\u001E\u0019\u0013\ní±§¯Ñ\u008Fò\u0096ÆÉÁòù\u008D\u0086\u0096Ø\u008Bmofq\u001A\u0007MTP bavkSGMK§\u00A0«\u009A\u0094Ø¡¹", "á^Ó\u00018") + selector +
                DecodeString("0~sBw@H\"brqy\u0013\u0002\u0016\rèº»¥ì\u0084÷\u0091Ã²Ìíô¶\u0083\u0091Ý\u0080\u0097by|!\u0002JQ[]m|}oQBVFX\u00AD°\u009F\u0093Ýª¤", "ýîþ$sn×ÜèûPRx") + selector +
                DecodeString("ÝlatARZL\u001C\0co%0\u0004\u0013\u0006HI¶ú¶Å¿Ý\u00A0¾\u009Bâ¤±¯ó\u0092\u0085\u0097\u008Ej30t\u007FIO\u001B\no}z|dTN[B\u008D\u008Dó\u0098\u0096", "zq\u0080\u0091,") + selector +
                DecodeString("", "") + selector +
                DecodeString("", "yì¿¼ûX\u00951æâ«Ðf") + selector +
                DecodeString("å¥¾½º\u009B\u009D\u0095×8+7mHL[^\0s{\"~=G\u0015xv£ªüùç\u008BÚÝß¶¡ê÷½\u0084\u0080\u0090Ò2'''4\u001C\u001C\u0016\u0013zEE+Pn", "\u0093\u00AD&^½|") + selector +
                DecodeString("p>3\u00027\0\u0008â¢²±¹ÓÂÖÍ¨úùà¬Ä·Ñ\u0083\r\r.5qBR\u001COV\"9<aB\n\u0011\u001B\u001D\u00AD¼½\u00AD\u0094\u0082\u0096\u0086\u0098íðßÓ\u009Dêä", "Ý¿\u0002°m") + selector +
                DecodeString("\u001B+$7\u000C-\u0017\u000FYG¦¬øÿùÐÃ\u008F\u0081ð·é\u0088ü\u0098çûØ jom1TCULW|m7:\u000E\nXGP½¼¹£\u0091\u008D\u0086\u008D°Î¶ßÓ", "") + selector +
                DecodeString("\u000F_P#\u0010!+\u0003MSRXôãõì÷\u009B\u0095\u0081Ëå\u0094ð¬ÓïÌÓ\u0097cq=`wAX[\0a+.:>L[\\Aµ\u00AD·¥¹\u008A\u0091¼²ÂËÇ", "") + selector +
                DecodeString("\tYZY\u001E?!9KUHR\níïæñ\u009D\u009E\u009EÅ\u009B\u009EêªÕÕÆÍ\u0099\u009A{'fq{RE\u000E\u001B!(<4vUBJJ«±¿³´\u009F¦¸ÄÍÍ", "ZQõ\u0087\u0016ÁñM") + selector +
                DecodeString("e%>=:\u001B\u001D\u0015W¹¬¶îÉÃÚÝ\u0081úÿ¡ÿ\u0082Æ\u0096ùñ#*|yg\u000BZ]_6!jw=\u0004\0\u0010R±¦¶£·\u009D\u009B\u0097\u0090ûÊÄ¨Ñé", "Îå.bc^R") + selector +
                DecodeString("(f{z\u007FX@Zjziq+\n\u000E\u0005\u0010B·½¤ë\u0085ô\u0090Ì³Ïìó·\u0080\u0090Â\u0081\u0094ax{ \u0001KNZ^lz|iJ^^PU¸\u0087\u009Bå\u0092¬", "") + selector +
                DecodeString("q12\u00016\u0007\tá£\u00AD°ºÑÉËÎì\u00A0ª¿º\u008C\u009FÏÈ08\u007F1@\u0004P?3`g&05\u0004\u0002\u0005B_·£¥þÏ\u0092½½\u009Eå¡²¨\u0086\u0081\u0081Û\u009FjxguL\u0012\u000F\u001B\rjy74[jd\u0008q\u0089", "Çç\"\u007F\u00022hzT") + selector +
                DecodeString("»ËÄ×\u0099Ó¤¸»ú\u009AååÖÝae`jMIV\u000C\u001D-%>0\u000E\u0002C\u0017\u0010ìéú£\u0092¬Ð¹±", "\u0099ç6ã8Ê£") + selector +
                DecodeString("\u0097Íµ\u00AD½ô\u0085\u0087\u0081\u0093Ý~\u0001\u0019:\u0001JNUV#9=,\u000E\u0003C\u001C\u0011âíô¢êÔÁ\u009C\u0099¦¨¤¶ä\u008C\u0081\u0092\u009Dg&cay\u000ET^Vz=;0eHW\u0001\u000Fç§ùüø×Â\u008C\u009F\u008EöýñüÂ\u0081\u0095\u009E\u0099ny)<\u0013\u0019\0\u0012\u0019e::?\u0016*\0\u000E@£»²©\u0080\u0093\u009E\u0095\u0088óíñ®º\u0094\u009E\u009D\u0094m76)1\u0017\n\u0014C/%>$cB\u0004\u0007\u000Eñ²\u00A0¹êÓÜ\u009CÎóé¡§»ÌØÁÈ0(}c{\u0004\nIUS(>n#\u000E\0\u001E\u001CC¢äçîÑ\u0092\u0080\u0099Ê³¼ü®ÓÉ\u0081\u0087\u009B+:+ \u0019\u0008VYU-!vx'\u000B\u0001N\u0008òèóò£\u0082ÜÁß²\u00AD½\u00A0¸ÃË\u008A\u0094mf|,nAY[_}`&!(\u0013P^W\u0008ñúºèÇÛÙÑ\u0090¦£¾õÆÈ\u009C\u0082\u0084ii.=GACZ\u00106>><Z\u0002\u0018\u0010\u0012ìîõ£üÊÄÄ\u0096°¼¼²ä\u0080\u009A\u0096\u0094mmt,mQ^\\Q$e#?3\u0001\u0008\u0013\tºõáàòÇ\u0091ÂÌÍ©¦±ö\u008E\u0080\u009E\u0092\u0094idz!PFEYZ~?'(\u000E\u0003\n[\u0010íÿ÷ëÌÎÃÜÈùûÿíäÁÓÈ\u009C#~cyqUK[I/tw:?\u0011\u001E\u001A\u0002©¸¡¡¤\u0096\u0092\u008B\u008Dì÷âåðÓÄÆÁ2>7!0\u0016\u0004\u0006\u0001\tquxoL_HFF²¥´¤\u009DØÎÂÕä¯ïþ\u00ADÔßÛÅ4:> \u000E\u0012\u001C\u0001\u007Fp{\u007FaoWACU°¹§·\u00AD\u0095\u0082\u0083\u0088íýáåïÓËÀÎ/??\"1\u0011\u0005\u0001\u000Bw\u000Bv{mRR]MQµ¿£Ø\u0097\u0087\u0088\u0087\u008FéùýéÓßÏÅÓ<>\"6\u0016\u0006\u001D\u0006\ndx|`RVBLR¶¸¥Ô¬\u0088\u0094\u0086\u008AîûéùïÔ¯ÀÔ;;!;-\u0014\u0002\u0007\u0008whzxeTZ^J³©½¥«\u0083\u0092\u009F\u0089\u008EþáçèÌÚÀÀ²4::,\u0012\u001D\u001C\u0004\rk\u007Fcm\"[_XM¶§¡ª\u008E\u0094\u009E\u0082\u009Cðûÿáï×ÁÇÊ->#.?\u0015\u001C\u001A\u0002rx|egK]B6²¹¡¯\u00AD\u0095\u0087\u008B\u0097õõú\u008FûÃ\u0099\u0085\u0081lb32oWX^SZ|/8:\u0001\u0002K\u0004\n÷ãøÿ\u008CßÆÒÉ¬ñà÷ÕÕ\u009E\u008DÇ#$,%\u000F@\u0010\t[c>#91\u0015\u000B\u001B\tï´·úÿÑÞÚÂéùáäîÒßÄÕ1$?:,\n\u0019\u0001\u000FtqbxnM\\DOG´¡¹¯\u008C\u009C\u0087\u0086\u0086ñåôäÝ\u008FÏ\u009F\u00998+_{XM]\u0007\u001Azw\"8\u0014\u000FN\u0011A¤Ç\u00A0ª±\u0090\u0095\u0085\u0097ðøþâéÓ\u00A0ÂÍ,;'\"2\u0017\u0019\u001D\u000Ep\u007F\u0003dnJRDA¬¶º»¯\u0091\u0092\u0096\u0098Ì²´¸¾ßÎ\u0096\u009E\u0092j7ztLL\u000BDJ7#8?[\u001F\u0007\u001F\tá°áíÒÈÅÐ\u0091´£µ¬·ÜßÚÂ7zi#8\t\u0013\u0008\u0014%wlx9[P\\\t÷ï±´´\u009F¦¸\u0099à¥¯¶·\u0084\u0098\u009E\u008Dnc#gySOPL\u0005f#;v\u0010\u000C\0\u0012\u001Fñ·³\u0097«\u0088\u008FÔÜ§\u00A0µ«\u008F\u0092\u0080\u0091ÑtdapTNA[\u0006c&4>+F\u0019\u001B\u000B¹\u0084\u009A·¾ÕÍ×Þ¨¦¨û©\u008B\u009BÈÙ0xw-\u0010.\u000B\u0012I!#*<2\u0004G\u0013\u0017\u000Bòâù¡\u0082\u0098ÀÏ\u0085ÈÆóú\u0091\u0089\u008B\u0092\u0094kk>vDN[\u000C\u000Cj~ <\r\\c\u007F\\£çðêøÏÃ\u0099×§¯¤íóÔÂÆ\u0088gd+\u001A\u0014\u0005\u000CPO3; $gD\u000F\u0017\u001Fáòâá§®\u00A0Ìµµ", "") + selector +
                DecodeString("£ùáùñ\u0088ÙÛß\u00ADé«ÚÔÅÌ\u0091\u009BabweqPBW\u0017(%.18^\u001E\0\u0015¨¥êôèÂ\u0090ØÕÞ¡¨û¨\u0094\u008EÛ\u008F\u0093j6aoD\u0011\u001C\u000BM3+s-\u0008\u000C\u001B\u001E@£º¢©\u0085\u0080\u008EÝÙª\u00AD¹¬âÁÜÄË&-1nvCZvT:twg~ULGJ¡¼¿±½ÒÎÀÊ©¨\u00A0èûÒÄÀß \u007FcyrP\u0017\u0016PK2=ntM\u001E\u0007\0Pò¿½õÓÏ\u0080\u0084\u008Dôûýª\u0096\u0080ÉÕ\u0084ig|j\u001A_B\\R(wv0+\u0012\u001DNT\u00ADþçà°Ò\u009F\u009DÕ³¯àçäÝÒÝ\u0081maa}:\u0004S_Uz4>4?\u0006WV\u0008\rãþñéÔÌ\u0097\u0097Æ¨\u00A0½©Û\u009B\u008A\u0084\u0094c14rU\\_\u000C\u0012k<%.N\u0014\u000B\u0007\u0015å¤ò÷ò\u0089\u008A\u0094È¶°¼²ãÂ\u008A\u009A\u0096n$bbr@\u0016VL$& 29_\u0008\u001E\u0010ðªüàðÆ\u0090ÔÎÚ¨¢°¿Ù\u009A\u0084\u0085\u0091mh9wKGUT_5v!5\u0014\u0006\u000BM\u000EðùýòÅ\u008AÂÜÒ¦\u00A0¾±±Ü\u009F\u009B\u008Emn*kkTB_^o$9#;\u0017\0\u001A\u0017èüµ§³\u0091\u0090\u0095\u0087ü\u00A0î¡®\u0082\u0084\u0082\u009Eouc(;NKEJV>eduUPBNG±\u00A0£¶\u0091\u0084\u009F\u0098\u008AýùëàÔËÛÛË==%!\u000C\u0013\0\u0003\u0004rrfqxXQ\u0004\u001Aöá°ó£\u0082á\u0080\u008BïñÿçñÝÅÇË5K<'3\u001D\u001B\u0003\u0015wi|ekCYAVO´¡¡µ\u0091\u009B\u0087\u0097\u008CòâäêÕÄÚØÎ7;_\"\u000F\u0019\u001E\u000E\u0011qeakW$[[D³»½\u00AD±\u0095\u009F\u0083\u009BñçéåïÉÛÝÈ2>0$0\u001C\u001E\u0002\u0016xfzdi(X\\@²¶¢§¥\u008D\u009B\u0080û\u008CèôæêÎÚÁÙÊ4;4.\u000C\u0011\0\u0006\u0012v\u007F}iQ_ONSµºªµ\u0093\u0094\u0080\u0086\u008Cô\u0086ãïñÑÝÀ×09?+/\u0011n\u0007\u000Blyb{mVB@J¶¨¼§³\u009D\u009B\u0083\u0095óöàáîÕÊÂÉ.>>$0\u0011\u0013\u001F\t\u000E\n~eu[YA[G«¹¡®û\u008F\u008FÅÉ½§·äÇ\u0081\u0087\u0099\u0090>e}wE\u001C]AN,!4b=\n\u000C\u0017\u0010¹úäåñÎÉ\u009EÍ¨¬»¾çÖÅÇËqp412\u001A\u0017\u001D^~{a&*\u0004TSQD\u008B\u0087´»ÀÈÓÜÙ·£¦´\u0085Å\u009D\u0093\u008D`mg \u0001F@\u001BO!;78\u0014\\Nxv£ªóùüÍÊÆÔ·§´ú®\u008A\u009F\u009A\u008Ekf~->IIUNa< &fiaRYðæêñõÍÍ\u009CÌÐ¶÷ôê\u0092\u0091Ëúô&-dzFMYYYh.<.\u0015\u0007\u0002L]µûê¢\u00AD\u00AD\u008E\u0095Ì¢®µ±±\u0081À\u0098\u009Ee~+)1\u0013_QVyDZw~\u0008\r\u0001\u001Dèæ¢úøÂß\u0088\u0094ñéû§¹\u008EÑüò 'm`nPEC\u0002\u001F\"(2:\u0017\u0005\u0004Ls\u008Fñ\u009E\u0090\u008FÌÎÄÖä", "3u#·PLm'B\u0012øz\u0084©") + selector +
                DecodeString("À\u0094\u009E\u0094\u0092*o}wE\u0007U86cj39<\r\n\u0006\u0014÷çôº÷ÈÍÔßû½½ºõÆ\u008F\u0093\u008D`2f{|CN\u001DJ6 e-1\u000FQ\u0004\u000C\u0019¾¡¨èÔÎ\u0090À×¡¸»çÆÙßÆØ\",{\u007FHOGB\0czbiE@N\u0003\u0015æýÓ÷ç\u009B\u008A\u0084\u009BòéäçþÑÜÔÚtlbdwJB\u000E\u001Dpf~q}\u001C\u0006\u001E\u0017óº©ýè×Ú\u008B\u0097\u0090±º£õ\u0095ÚÞ\u0098\u008Ca\"&+\u0012\u0019\u001FDH\"ks\"\u000C\u0004\u0001\u0005Güçû÷Ë\u009A\u0089ÝÈ·ºë÷ð\u0091\u009A\u0083Õt9?wmA\u0002\u0005\u0002{p\u007F/2\u000C\u0002\u0018]¡ðâú§×ÛÓÚ¥úé¥®\u0086\u0099\u0094\u008Avb)5dNF_K\u00055(&2\u0004TW\u001F\nñü©µ\u008EßØÁ\u0093·®\u00A0°\u0086É\u008D\u009A\u0091+,2jT^BP\u0001d,843K\u001F\u0001\u0017ç³õáûËÃ×Þú«£¿\u00ADÉ\u0099\u0087\u0095d2j`xJDV]{4:'3\u0008\u000F\\\u0014\u0016èè÷úÒ\u0093ÂØË«¨è©\u0095\u009A\u0080\u009D\u0098(`ztDB@_S~9=,\u000E\u0003U\u0006\u0008ñåúý²ËÄÀÞ°¥¹º·\u0091ÖÂÔ727)\"B\u000CGH &<02\u0016\u0006O^íæúçõÛ\u0082\u0081\u0096\u0088ÿÿíâÖÅÀÛÎ*=:,\u001B\u001B\t\u000E\niy}mX^XNQ°¥¤¡\u0091\u009F\u0099\u009C\u009Býö¡¹«\u008EÍ\u0090Æ$G\")1\u001F\u001D\u0005\u0017{geej&_BT¸¸¾ºª\u008A\u0099\u0082\u008EàôþûìÑÆÄÖ3595.\u0014\u0004\u0006\u0008\u000BjxzhP^<OP´½«¶\u0094\u0086\u009C\u0084\u008A\u0087þüáÐÖÂÀÒ79%9\u0013\t\u0017\u0007\ro}\u007FjoQMGU»»¡»§\u008B\u0099\u0081\u008E\u008DûáïïÕÇÀÀ/9>U.\n\u0012\0\u0008lt\u007F{hQ\\QMQ¾½¥·\u0091\u009A\u009E\u0084\u008EòìëôÐÙ×ÚÎ6\" *\u0016d\u001D\u0001\u0013s{fuST@FL´É¢¨±\u0096\u009F\u0098\u0088ñçãçéÅßÂÔ;9!;-\u0014\u0002\u0007\u0008wh|gs][CU²¾\u00A0¤\u00ADï\u0099\u0080\u0096\u0086öüøâÌÜÂÃ¤!-go[EU\n\u0019#%?6[\u0006\0\u0018\u0018¿øæëÏÌË\u008FË«£¥½ä\u0095\u0099\u0086\u0094ho<ovBY\\\u0001pgee.\u001DWTU¿´\u00A0ñ£\u0098Ì\u0092Í²¦\u00A0¦º\u008C\u0098\u009CÅ'joanJR\u0019\t\u0011t~boTE@[N©½½¨\u0092\u009E\u009B\u0080\u0091éùüïÕÐÖÇÐ)?<,\u0017\u0016\u0016\u0001\u0015dtm?\u007F\u000F\tI\\Îèéòì\u0094\u008B\u008D\u0086±©»¾ý\u0080ÖÕ´0:! %\u0015\u0007\0\u0008nryc\u0010R]_JH³¡¦®\u008C\u009D\u0081\u0080ò÷ÿýã×ÐÃÇÉ+?!\"\u0006\u0008\\BD(.o~\u0006\u000E\u0002\u0019Fíåÿý¤ÕÙÆÔ©¬ê\u00A0¶\u008C\u0098\u0096Áq}bxu@\u0001DS%<'loJRF\tø¼©º¢\u009F\u0085Ö\u0086\u0083éªêçÍ\u009A\u0086\u0090À$$/\u0016(\t\u0010U_&'4(\u000E\u001D\u0001\u0012PöîâüÁÓ\u0094\u0095Ò¬ç£½¯\u0083\u008C\u0080À#\u0007\u001B8?DLWP%;?\"0\u0001A\u0003\u0015òáûÿòÊ\u0091\u0092Õ¥¡ºõ¨\u008C\u009AÊõ\n'.e}GNXVXk9;+XIA\u0007\u0006¾\u0081\u0099º\u0081ØÎÒÙ\u00AD¥µô\u0082\u0088\u009A\u0081\u0093i12(P_\u001586cj!9;\u0002\u0004\u001A\u001C¯åõñê\u009F\u009D\u009D\u008F³\u00AD¢íÐîËÒ\u0094`zh\u007Fs\tGW_4}cdrV\u0018\u0014\u0015D\u008B\u0087´»ÁÜÂÄÑ·öó¾\u0084\u008E\u008E\u0083\u0091q7\u001E\u0010\\%%\u0018Y%99y", "g\u009B`}Yñ") + selector +
                DecodeString("\u0093É±©¡ø©\u008B\u008F\u009DÙz\u0005\u00056=FJQR'5! 2\u0007G\u0018\u0015\u001Eáè®îÐÅ\u0098\u0095Ú¤¸²à\u0088\u0085\u008E\u0091\u0098*\u007Fe}\nPBZ\u00061?4aL[\u001D\u0003\u001B£ýøüëÎ\u0090\u0093\u008Aòùõðþ\u008D\u0089\u009A\u009Dj}-0/\u0015\u001C\u0016\u001Da>&3*&\u0004\nD§·®¥¼\u0097\u009A\u0091\u008C\u008Fáí¢¾\u0090\u009A\u0099\u0098\u0090;*%5\u0013\u000E\u0010OS)\" gF\0\u001B\u0002\r¾¤½î×Ð\u0080Â\u008Fí¥£¿ðÔÝÄË,yg\u007F8\u0006UYW,:j/2\u000C\u0002\u0018G¦àûâí\u009E\u0084\u009DÎ·°à¢ïÍ\u0085\u0083\u009F/67,%\u000CR]QQ-jt#\u000F\u0005J\u0004\u000Eäïö§\u0086ØÝÓÎ¡¹¤¼ÇÇ\u0096\u0098\u0090jx(jEUGS\u0001d\"%,/\\B[\u000Cõþ¾äû×ÅÕ\u0094¢§¢ùúÄ\u0098\u0086\u0080mm21{MG^\u001422\"0f\u0006\u001C\u0014\u0016\u0010âé¯øÎÀÀ\u009AÌ°\u00A0¶à\u0084\u009E\u008A\u0098\u0092ah(iUZ@]Xi';7\u0005\u0004\u000F\u0005Fñåäöû\u009DÞÀÉ\u00AD¢µú²\u008C\u0082\u0096\u0090m`~-lJY]^z;;$2\u000F\u000E_\u0014éóëçðÊÇØÌ\u0085÷ãáàÅ×Ì\u0090Þr\u007FuuQO_ESxk>;\u0015\u001A\u0006\u000EU´¥¥\u00A0\u0092\u009E\u0097\u0081\u0090óæáôïÈÚÍÉ:3%4*\u0008\u001A\r\ruq|cpSTBB¶¡¨¨¡ÔÊÆÑà£óò\u0091ÐÛßÁ06\",2\u0016\u0018\u0005{\u000CwcmkSEGYLµ»³©\u0091\u0086\u009F\u0084\u0091ñåáë×ÇÜÂÒ3;&5\u0015\t\u001D\u0007\u000B\u000Fr\u007Fin^AAU±»§Ô«\u008B\u0094\u0083\u008BíýáåïÓËÁ×8:>:*\n\u0019\u0002\u000E`t`lnRFHVJ´¹Ø¨\u008C\u0090\u0082\u0086\u0092÷õýëÐ«ÜØÄ7=?)\u0010\u0006\u001B\u0004\u000Bd~|aPVBFO\u00AD¹¡¯¿\u009E\u0083\u0085\u008AúåãäðÖÜÄ¶0>> .\u0011\0\0\to{\u007Fa\u001EW[\\I²«½¦²\u0090\u009A\u0086\u0098\u008C÷ãíëÓÅÃÆÐ2?\";\u0011\u0018\u001E\u000E\u000Et`acOY^:Nµ¥«©\u0091\u008B\u0097\u009B\u0089ñþ\u008Bÿÿ\u0095\u0099\u008D\u0097f76~vJA\u000EU-'5l-\u0011\u001E\u001C\u0011ä²øþôÐÎ\u0089Ê´µ¡¾¹Î\u009D\u0098\u009Cto4'2\u0016\u0018A@\u0004abjgM\u000ENKQöúô¤\u0083\u0081\u0094»·äë°¸\u0083\u008C\u0089\u0087\u0093qev4RB^P]7pq60K\u001F\u0011\u000Bçèä¬¾¨¦\u0093\u009A£©¬½º\u0096\u0084\u0087\u0097e%\u007FynM_[V.}n99\u0005\u001EQ\u000C\u0010ö¶\u0099\u0091\u0082\u0089ÀÖÚ¡¥½½Ì\u009C\u0080\u0086Ç%=cb\u001A%%\u0016\u001D4*6=\t\t\tX\u001Eìþå÷ò\u009C\u008D\u0085ËºòÝÝþÅ\u009C\u0092\u009Ef`~p3IIUN{yac/\u0001\u0006It\u008A§®øýÑÍØÖ\u0092ª¨²¯ØÄÁÙËthy /#\u0010\u0017]0> 5\u0013RO\u0012\u0018âêçõÔ\u009C£¿ÁÎÀ", "ÏÔ£kÁ©") + selector +
                DecodeString("\nBH^(c :\0I\u000Bzt¥¬ãûÅÌÆØÚé§·¿\u0094ÝÎÇ\u008Eaf)\u0014*Z#?", "Jm]\u0015\u008CÁtüZ¡`") + selector +
                DecodeString("\u000BS\u0019;JDu|\u0017\u000F\t\u000CRâè÷ôÐÈÄÞÑ«öó´\u008E\u0086\u008AÍð\u000F,3yND@D\u0007d", "S\u00826\u001FÙ") + linkHex +
                DecodeString("\u0081ÌÂ²Û×", "én\u0089ØTØ") + selector +
                DecodeString("©à·å¨¦\u0093\u009A¬©½±´\u008AÆ\u0090\u0095nkd;nPJ@Mzg", "\u0014mU²rq\u007FË") + printValue +
                DecodeString("äëçÔÛnkc\u007FvH\0VW-*;z;\u000B\u0008IZ", "ZPaÓ\u0019\u0098") + printValue +
                DecodeString("\u009F¦¸ÄÍÍ", "\u0093\u0006+ßCÌÛzv") + selector +
                DecodeString("", "\u0016-gÒ\u0083èùºÓ") + selector +
                DecodeString("", "") + selector +
                DecodeString("ñº³\u0089\u008E\u009F\u008Avee}?] >\u001Bb$1%9\u000C\u0002^\u0016äîû¬½\u0096Ù×ÔûÊÄõü\u0081\u0085\u0083\u009Ceu#vsOEC\u0002\u001F", "xÂm),õV") + textAlpha20Alt +
                DecodeString("§®\u00A0\u0091\u0098Ý©¿°¾\u0090Ä\u009C\u0092\u0098r crF]X\r\u001Es<+albOV\råïöðÎÀ\u0094\u0095\u008Cíùæí\u00AD\u0083\u0080Ïö\t*1h~BI]U%d<28\u0011VSK¯ººäøÉ\u0090¿³àç¹¼¸\u0097\u0082ËØ97+.\u0011)W<2", "") + selector +
                DecodeString("è\u00A0ºý\u009FæøÙ!xnryMEU\u0014,\"(!fCX\u0003\u001D\u0012½\u0080\u009E»\u0082ÅÙÄÊè¿§£\u008D\u008DÕÖ\u0099`ozw@D\u0014;79FX", "ÁTFlL") + selector +
                DecodeString("", "\u0004#iâþ\u0008i") + selector +
                DecodeString("r,\u000CI\r\u001D\u0019àáýñìÒ\u008DÏ¶Èéð»·\u0096\u0098Þ\u0089vp|r$\u0005B\\T$sB\\ ia", "ëéç\u00943\u009CQ¶á") + selector +
                DecodeString("y;\u0013\u0017\u0005\u0019¾\u00ADòðúÅÆÖÔºî\u008D÷¥èæÓÚ`fbs{W\u0001A[%!:%gD[\\Kµõëø§®\u00A0\u0091\u0098È¯©\u00A0³ØÉÀÙÆthy /#\u0010\u0017V %42\u0015ROFS¼ù÷ô\u009Bª¤\u0095\u009C®«£¿¶\u0088À\u0096\u0094w~~u%\u0006\u001D\u001A\t0,=lSo\u0011~p\u008C\u0082", "\u0005×\tsdÊ'") + selector +
                DecodeString("ê¹éÿ\u009DàþÛ#l~vk\u000B^]A'sp", "å\u0096Öw×8åFìó") + $"{headingScales[1]}" +
                DecodeString("\u008Bde4\u001B\u0017\u0004\u000B_X2 ';q\u0001\u0006\u001E\u001B\u0014«þàúÐÝ\u008A\u0097\u008F·©¾áìâÏÖ\u0090d~tsO\u0005MZR' \u007F<\u000E\u0003TUMñïü£\u0092¬\u008D\u0094Ý\u00AD§¤ú©\u0080\u0085\u0094\u0092v30 .\u0015\u0017>0ah)93\u0010F\u0001\rùëë¯¼ÍÅÃÕÞªöÙÑ\u009Fäú", "") + selector +
                DecodeString("", "\u0015ýÉ®") + $"{headingScales[2]}" +
                DecodeString("O!&iTjGN\u0018\u001Dñíøö²ÄÁÛØ©ä££¿\u0097\u0098ÉÚ3{uz%(&\u0013\u001A,)=14\nF\u0010\u0015ïäå¸ùÍÎ\u008B\u0098\u008E´¨¹àïãÐ×\u0098ic`6ULYPV1vsmQXT{w¤«ôöÎÓ\u0083ÆÈº¦´âÿ\u0088\u0082\u0086\u0096bf*\u0015\u0015[ >", "") + selector +
                DecodeString("\u0092ÑóçµØÖÃÊ\u0097\u0097ns#fuYO\u000B\u0018", "") + $"{headingScales[3]}" +
                DecodeString("\u008Eaf)\u0014*\u0007\u000EX]1-86r\u0004\u0001\u001B\u0018é¤ããÿ×Ø\u0089\u009Aðºª»æéáÒÙli}qtJ\u0006PU/$%x9\r\u000EKXNôèù\u00A0¯£\u0090\u0097Øª¢§÷\u0096\u008D\u0086\u0091\u0095q63-\u0011\u0018\u0014;7dk46\u000E\u0013C\u0006\u0008úæô¢¿ÈÂÆÖ£¥ëÚÔ\u0098áù", "") + selector +
                DecodeString("{\n]P\u000Cs\u008F¬³üÎÆÛ\u009BÎ\u00AD±·ãÀ", "") + $"{headingScales[4]}" +
                DecodeString("\u009F\u0091\u00968\u0007\u001B8?KLF\\+'}52\n\u000F\u0018Wòüîäé\u009E\u008B\u0083Ë¥ªõØÖÃÊ\u009C\u0099r`g{1AF^[Tk(:?XIA\u0005\u001Bè·\u009E\u0090\u0081\u0088ÉÙÓ°æ¥¼\u0089\u0080\u0086\u0081Æ$<\")\u001B*$\u0015\u001C%%?,r\u0015\u0019\r\u0017ç³°ùñ×ÁÒÖúÅÅ«Ðî", "&\u001F#\u0085Ú]>Øe") + selector +
                DecodeString("", ")\u0019Ì\u0004") + $"{headingScales[5]}" +
                DecodeString("ñïü£\u0092¬\u008D\u0094Ö£»·¾°È\u008E\u009F\u0095ab=djD^G\0ay=30_fxY\u00A0êïçûÊÄ\u009CÚÓ©®¿ö\u0087\u0087\u0094ÍÞ7\u007Fqv\u0019$:\u0017\u001E##=.L\u001F\n\u001F\u001Aìÿ¨¹\u0097\u0097\u009E\u008E±Éêñ¾°\u0088\u0099Ù\u0088ws}}%\u0006C[I/(<lSo\u0011~p", "¯TK4\u001A»*`ß^¿") + selector +
                DecodeString("", "") + $"{headingScales[6]}" +
                DecodeString("òâã®\u0091©\u008A\u0091ÕÞ´ª½µÏ\u008B\u009C\u0098\u009Dm goC[D\r\u001Et>67ZeeV]éêàþÉÉ\u0083×Ð¬©ºõº\u0088\u0089ÎÛ2xtu$+'\u0014\u001B$&>#s\u0012\t\u001A\u001Déüµ¶ª\u0094\u009B\u0089´Êçî³³\u008D\u009EÜ\u008Bt~bp&\u0003D^JR'!oVh\u0014}}s\u008F", "¯|Ð\u0083³Ó\\\u0013\u0099ãWåØ") + selector +
                DecodeString("\u0007FG\u001C8G[x\u007F\u000B\u000C\u0006\u001Cëç½ãñÕ\u0096\u0093\u008Aïý½³°ßæøÙ!endzME\u001F[/3::1YJAVJôèù\u00A0¯£Íº´ÈÆ", "¥5K\u0001\u008CÎßT*v") + selector +
                DecodeString("", "~]¾Bý") + backgroundHex +
                DecodeString("q\\R\u007FF\u000F\u0015\u0018éîâøëËÈ\u009EÙ®¤\u00A0¤çÄ", "") + textAlpha30 +
                DecodeString("&)!\u0012\u0019-. x+\n\u000E\u0005\u0010E¦¿æþÏ\u0092½½ÃÈÆ", "") + selector +
                DecodeString("¨ûò±\u0084", "Æ*;\\\u0017") + selector +
                DecodeString("", "æÕÚµ\u001DÝ¯Zo\u0018½Ö¢") + textAlpha40 +
                DecodeString("", "B7Ìòk9|") + selector +
                DecodeString("e8;vA", "[*\u0099&^") + selector +
                DecodeString("Ê\u0085\u009C,'", "fµÊ\u0004É\u0089a") + selector +
                DecodeString("", "òÉ|4xÍnHSiîqµ") + selector +
                DecodeString("\u0086ÎÛß§é«ÚÔÅÌ\u0091\u0095pmue$\u0005\u001DCBa; :4\0K", "\u00AD\u0005yzô(Ói\u001D9") + textAlpha20 +
                DecodeString("", "") + textAlpha10 +
                DecodeString("", "\u0083wy\u0099\n¸\\ý") + codeFontFamily +
                DecodeString("_fxY\u00A0ááûè\u008EÙØÂÚüíäõÚ\u009B\u0095\u009AÅ\u000B\u00074;UAYC[h?#;\u0002\rUV\röî¿îÒÆÞ\u008E±É·ÜÒÒì", ".\u0080Hm¿6{") + selector +
                DecodeString("", "") + fallbackFonts +
                DecodeString("'. \u0011\u0018P0(&=\u000E\u0006\u0007M^äùçõ\u009A¥¥\u0096\u009D´ª¶½\u0089\u0089\u0089ÏÜ*<'kEJ\u001586cj771\u0012@\u0007\u0012øìª·®\u008B\u0094Áß¬óÂÜýÄ\u009C\u009A\u0090um\"emEHW\u0003`7<0gn`\u000Cuu", "\u0084Þ\u008C,ã¹öPY;«ë\u0082") + selector +
                DecodeString("", "6v ÑwÃO°¨") + selector +
                DecodeString("", "") + selector +
                DecodeString("ÂÇ\u0093\u0098\u009Ac vwMJ[\r\u0004h;68\n\u0001\u001B[\u000EçùýõÌÅÏÇ\u0091·¸°»´Æ\u0096ùñ#*swg\u000B^\\Z&&'m~\u000C\u0002\0\u001Fõ¨¿¶\u00AD\u0084\u009A\u0086É¸çÿá¬\u009BÊ\u0085\u008Aai}e}QO_L\u0004KGt{\0\u0006\u0002\u0013\u001B÷¶³éÎÄÆÒ\u009Dð»ªù\u0094\u0095\u008F\u009B\u008Ftj`|NS\u001586>G[", "þk1G(\u0001H½Ú") + selector +
                DecodeString("ox>\u000B\u000F\u0017Tâëáö÷\u0099\u0090\u009CÏÚ¤¦½¯Ï\u009A\u0093\u0085\u0091javzP\u0004D_K(.s!lbOV\u001Fëó¿êÈÆÊÚËùê¸¶¬\u0083\u0099ÔË#:1)+VU\u0014\nv9(w", "\u008BBX)&Æ\r\u0010") + textAlpha05 +
                DecodeString("2\u001D\u001D>\u0005N\\H%-=l}\u0017\u0004\u001E\u0010ä§ºåä\u0083ÞÃÙÑµ½µ©\u0087\u0087\u0084Ìó\u000C-4yM[TRLh>2>\u0008\u001D\u001CL]µ¿âá\u009Bª¤È±É", "") + selector +
                DecodeString("", "¼8K$ÑyîK\u0092ê;") + textAlpha15 +
                DecodeString("µ\u0098\u0096Þ§»", "1\"GóÂ(\u0083wDi\u000B\":¥") + selector +
                DecodeString("", "r\u001F`y") + selector +
                DecodeString("\u008BÂË¥ç\u00ADº¸\u0086Ê\u008Aõ\n'.quPZ]YF|m67\r\n\u001BLs\u008Fñ\u009E\u0090¬¢", "") + selector +
                DecodeString("", "SH\u001DÉø¸\u0093ñ") + backgroundHex +
                DecodeString("Juu¦\u00AD÷ôÎÆÂ\u008D\u009E", "ÛÍÌú«\u000C ÓÊ\u0094$") + textHex +
                DecodeString("\u0099¤ºÊ³Ï", "");

            // Adds one rule for the caller's extra font family, reusing the background hex.
            if (extraFontFamily != null)
                css += DecodeString("hf", "OMG\u0081öo") + extraFontFamily + DecodeString("", "_~ä1Þ·Ýz") +
                       backgroundHex + DecodeString("éÔê\u009A", "");
            // Adds a rule for the default family chosen above, scoped under the selector.
            if (defaultFontFamily != null)
                css += DecodeString("\u001A\u0014", "Ubß\u007F\u0006nî«÷[«U(r") + selector + DecodeString("", "\u0004Ü\u0007·Í<KÍº>") +
                       defaultFontFamily + DecodeString("er]]#hf", "");

            // Emits a family rule only for styles whose CSS class name is non-empty. Styles
            // without a class are still in the font request but get no rule here.
            foreach (ParagraphStyle style in FontFamilies.Keys)
            {
                string fontFamily = GetFontFamily(style);
                string cssClass = StyleNames.GetCssClass(style);
                if (cssClass != "")
                    css += DecodeString("';", "¦\u0005Ô©@à?5øiQÐ\u0085") + selector + DecodeString("C", "\u009Cb¼§.¹ÈENð%½\u0016") +
                           cssClass + DecodeString("", "") + fontFamily + DecodeString("qfia\u000Ft\u008A", "©°G´9\"\u001A");
            }

            // Emits a rule for every key, including entries stored as false, which get an empty
            // value. Unlike the font-family loop, this loop does not skip empty class names.
            foreach (ParagraphStyle style in ItalicStyles.Keys)
            {
                string cssClass = StyleNames.GetCssClass(style);
                string italicValue = IsItalic(style) ? DecodeString("ÍÝ×´ê½¡¥\u008F\u008FËØisoyu@\u0011", "\u0085ÖPþ%") : "";
                css += DecodeString("Wk", "") + selector + DecodeString("\u0003", "") + cssClass +
                       DecodeString(":Z%%\u0016\u001D", "½^Ä9s±9\u008F\u0082[") + italicValue + DecodeString("ÞÐ\u009Cåå", "Ôåm«fZ");
            }

            // Writes the weight for each style with an explicit entry. Normal's weight lives in
            // DefaultFontWeight and never appears in this dictionary.
            foreach (ParagraphStyle style in FontWeightsByStyle.Keys)
            {
                string cssClass = StyleNames.GetCssClass(style);
                int weight = GetFontWeight(style);
                css += DecodeString("yq", "\u000F³¦\u000Bô®ê.\u0001nG]") + selector + DecodeString("é", "\u0085\u0001iÙp(EÜul") + cssClass +
                       DecodeString("÷¥èæÓÚdf~c3RIZ])<uv", "\u0088*§}\u009DÚïD5§ÌÆ¶") + $"{weight}" + DecodeString("", "\u009F\u0087Ï{ö");
            }

            // Maps Left to an empty value, Right to one fixed value and every other justification
            // to a second fixed value. So any justification beyond Left and Right shares that
            // second value.
            foreach (ParagraphStyle style in Justifications.Keys)
            {
                string cssClass = StyleNames.GetCssClass(style);
                string alignValue = GetJustification(style) == Justification.Left
                    ? ""
                    : GetJustification(style) == Justification.Right
                        ? DecodeString("$2&\u0011A\u0012\u0016èïá¬½ÖÂÕÑ´ü", "")
                        : DecodeString("\"8\u001C\u001F_\u0018ìîéû¦\u0083ÉÔÖË£¿ï", "iÙt\u009EôÔ");
                css += DecodeString("\u0093¯", "z\u000C(ïÊ\u0004\u008C#°czÚ\u0002") + selector + DecodeString("y", "´(à\u009B©qD\u00ADJ\u0082") + cssClass +
                       DecodeString("\u0099»ÊÄõü", "Lc\u0011ø-k0È") + alignValue + DecodeString("ÌÂ²Û×", "ëªNÜ9o");
            }

            foreach (ParagraphStyle style in FontColors.Keys)
            {
                string cssClass = StyleNames.GetCssClass(style);
                // Skips the '#' and two alpha digits of the stored SKColor string and keeps the
                // six RGB digits. For "#ff336699" this gives "336699", the same slice GetFontColor
                // parses.
                string colorHex = FontColors[style].Substring(3, 6);
                css += DecodeString("{w", "+b\"Æ\u008F\u0013)") + selector + DecodeString("¨", "") + cssClass +
                       DecodeString("ò¢ííÎÕ\u009Fkg}k\u001A\u0007\r", "\u0002é\u001AÌúWjJ\u0007CXäù") + colorHex + DecodeString(".\u0011)W<2", "ÑBý\u0003V<å\u000C\\");
            }

            foreach (ParagraphStyle style in LetterSpacings.Keys)
            {
                string cssClass = StyleNames.GetCssClass(style);
                float spacing = LetterSpacings[style];
                // A spacing of exactly zero adds no rule, because zero is also what
                // GetLetterSpacing returns for styles with no entry.
                if (spacing != 0f)
                    css += DecodeString("\t\u0001", ":å#À²¨~v") + selector + DecodeString("g", "¤\u0007ÀÚÊ\u0082År") + cssClass +
                           DecodeString("\u0093ÁÌÂïö±\u0081\u009F\u0086\u009Cs%|f|GB\\^zg", "íù\u0085F[") + $"{spacing}" + DecodeString("ÿÌ\u0093¢¼ÀÉÁ", "");
            }

            foreach (ParagraphStyle style in AllCapsStyles.Keys)
            {
                string cssClass = StyleNames.GetCssClass(style);
                // Checks the stored value even though SetAllCaps keeps only true entries, so a
                // false written by other means still produces no rule.
                if (AllCapsStyles[style])
                    css += DecodeString("\u0017+", "_=v\u0007á") + selector + DecodeString("a", "J'Ä\u000B\u0090^Ü") + cssClass +
                           DecodeString("Ûx\u0007\u001B8?RHLOo=\"60\u0016\n\u001C\u0008ì²¯ãíÔÎÀÚ¡´«îÑé\u0097üò", "");
            }

            // Turns each style's heading-lines type into top and bottom flags. None, or any value
            // the switch does not list, leaves both flags false, so no rule is added.
            foreach (ParagraphStyle style in HeadingLinesTypes.Keys)
            {
                string cssClass = StyleNames.GetCssClass(style);
                bool hasBottomLine = false;
                bool hasTopLine = false;
                switch (HeadingLinesTypes[style])
                {
                    case HeadingLinesType.Bottom:
                        hasBottomLine = true;
                        break;
                    case HeadingLinesType.Top:
                        hasTopLine = true;
                        break;
                    case HeadingLinesType.Both:
                        hasTopLine = true;
                        hasBottomLine = true;
                        break;
                }

                // Requires a class name and at least one line. Both borders are drawn in the text
                // color, and a missing side contributes an empty string between the fixed
                // fragments.
                if (cssClass != "" && (hasBottomLine || hasTopLine))
                {
                    string topBorder = "";
                    string bottomBorder = "";
                    if (hasTopLine)
                        topBorder = DecodeString("", "") + textHex + DecodeString("p", "Õ)2\u001A\u009F{´u");
                    if (hasBottomLine)
                        bottomBorder = DecodeString("ÈÞÊÛ£¿ù¹\u008D\u009D\u0084\u0098\u0093<-%kZ\tCXR,(s", "\n´\u0081jÎ!ùd") + textHex + DecodeString("í", "");
                    css += DecodeString("¬¢", "@Ù\u008Eø\t\u000C") + selector + DecodeString("`", "") + cssClass +
                           DecodeString("¾Þ¡¹\u009Aá", "") + topBorder + DecodeString("ÜÒÿÆ", "|\u0004}Ó{\n¨þ\u0010Ó") +
                           bottomBorder + DecodeString("UU\u001B`~", "©\u0086\u0004$");
                }
            }

            return css;
        }

        /// <summary>
        /// XORs each character with a mask that depends on its position. The seed is the sum of the
        /// key's first four characters, wrapped to a char. Character i is XORed with (seed + i * 7)
        /// % 255, so the mask always lies between 0 and 254 and changes only the low byte. For
        /// example, a seed of 300 gives masks 45, 52 and 59 for the first three characters.
        /// Applying the same key twice restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
