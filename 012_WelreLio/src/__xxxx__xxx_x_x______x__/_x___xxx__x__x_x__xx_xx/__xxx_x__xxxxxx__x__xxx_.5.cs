/*
 * Holds the static setup of a searcher class that is spread across several partial files and
 * implements ISearcher and IDisposable. The setup is a logger, a set of stop words, a set of
 * punctuation characters, a set of excluded keys, two compiled regular expressions and a series of
 * string constants. Every string value comes from a call to __xx_x__x_x_____xx_xxx_ with two
 * string arguments. Each of these calls runs once, when the type is initialized. Three private
 * predicates decide whether a source, an item or an entry is outdated. Each passes its id and
 * modification ticks to the same check, _x__x__x___xx___x___x, and negates the answer.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;

namespace WelreLio.__xxxx__xxx_x_x______x__._x___xxx__x__x_x__xx_xx
{
    public partial class __xxx_x__xxxxxx__x__xxx_ : ISearcher, IDisposable
    {
        /// <summary>
        /// Static readonly fields initialize in textual order when the type is first used, so this
        /// logger exists before the later initializers run. If any helper call below throws, the
        /// type fails with a TypeInitializationException and cannot be used for the rest of the
        /// process.
        /// </summary>
        private static readonly ILogger Log = ___x__xxxxxx_x_x_xx_xx.GetLogger(__xx_x__x_x_____xx_xxx_("[\u0010ÐC\u0003ÕA=ñÖçØÎÎ|\u0096á", "<f£h¦¤º³"));
        private static readonly string Name01 = __xx_x__x_x_____xx_xxx_("\u009FdoxoQ\u0006FX^+&\"5\u0005\u0013\u000B", "BmUø!\u0081å3ä\u0085àf&û+Î");
        /// <summary>
        /// Uses the default ordinal, case-sensitive string comparer, so a word that differs only in
        /// case does not match. A duplicate value in the initializer is dropped without error,
        /// because HashSet.Add just returns false.
        /// </summary>
        private static readonly HashSet<string> StopWords = new HashSet<string>()
        {
            __xx_x__x_x_____xx_xxx_("\u0010", "µ}Üt\t¿SO"),
            __xx_x__x_x_____xx_xxx_("Ý\u00AD", "CO9ðj<"),
            __xx_x__x_x_____xx_xxx_("Üª¯", "Øy\u0097Óx§½È\u0082àú"),
            __xx_x__x_x_____xx_xxx_("\u001Bóí", "ÝM\u009B³å4¢n\u009F"),
            __xx_x__x_x_____xx_xxx_("\u0085\u0098", "å-\rÄÖþáí aK\u009EøãK"),
            __xx_x__x_x_____xx_xxx_("ìà", ",q#Ì\u0004\u001E|wî\u0006o$f"),
            __xx_x__x_x_____xx_xxx_("=\u0003", "7¬}ýAÉ5\u007F"),
            __xx_x__x_x_____xx_xxx_("zjR", "5¤ÓjI¾\u0001="),
            __xx_x__x_x_____xx_xxx_("\u0012\u000E", "\u0008Ûk!~§+ï"),
            __xx_x__x_x_____xx_xxx_("\u001Díû", "a\t¥k¥\u008B\n°"),
            __xx_x__x_x_____xx_xxx_("\u00A0¶", "Õõ\u008FËÍXæ[ú"),
            __xx_x__x_x_____xx_xxx_("ýõ", "Þ\u0081ðCIÌ\u000Fn8Ã|ê\u009Cå"),
            __xx_x__x_x_____xx_xxx_("\u0095j\u007F}", "ã?\u00A0¦^,µÏ"),
            __xx_x__x_x_____xx_xxx_("% ", "'øÍî\u00A0¡©t"),
            __xx_x__x_x_____xx_xxx_("uW", "\u0012Ä²\u008BV©CþÆ´~"),
            __xx_x__x_x_____xx_xxx_("JD", "»,\u0082¹mõ\u0083©\u0082R¬äå"),
            __xx_x__x_x_____xx_xxx_("W/3", "äN\u0018ííÓ¯"),
            __xx_x__x_x_____xx_xxx_("\u001F\u0011", "<:Ü\u001DAÙ\u0086Ü§M"),
            __xx_x__x_x_____xx_xxx_("( ", "\u0081\n\u008D.ø×¤¬2Ro"),
            __xx_x__x_x_____xx_xxx_("T0", "ÃÍL]\u008D¡\u0015ª"),
            __xx_x__x_x_____xx_xxx_("È·ª¸", ";©²260ÜÅ¿"),
            __xx_x__x_x_____xx_xxx_("=86*", "\u008BÞ³+\u0018á-×\rF÷ìÐK"),
            __xx_x__x_x_____xx_xxx_("\u0007\u0012ä", "Ànæ]RLcz"),
            __xx_x__x_x_____xx_xxx_("íÈÂÇÇ", "8k\u001BÚ\u007Fòû"),
            __xx_x__x_x_____xx_xxx_("H+/?", "úetg2-!\u000Ba¯"),
            __xx_x__x_x_____xx_xxx_("ÓÆÐÎ¦", "~%\nùè£\r`\u0093ì"),
            __xx_x__x_x_____xx_xxx_(":=9\u0010\u000F", "\u008FÝãü®"),
            __xx_x__x_x_____xx_xxx_("ÁÔ¦³", "@iDÇt"),
            __xx_x__x_x_____xx_xxx_("É¬¢¡", "\u008D\u00A0¸ÖÊÚq"),
            __xx_x__x_x_____xx_xxx_("Å×", "¹ù#O\u0085ÀÌë"),
            __xx_x__x_x_____xx_xxx_("zuh", "s5,8\u000C÷"),
            __xx_x__x_x_____xx_xxx_("\u0099{v~", "\t%â_]"),
            __xx_x__x_x_____xx_xxx_("\u0080\u0097re", "a7Å\u0099µ±\u0086ªL¦")
        };

        /// <summary>
        /// Holds 22 single characters for constant-time membership tests, so checking a query costs
        /// one lookup per character. The double quote and backslash are escaped in the literals, so
        /// the set contains those characters themselves.
        /// </summary>
        private static readonly HashSet<char> QuerySpecialChars = new HashSet<char>()
        {
            '+', '-', '&', '|', '!', '(', ')', '{', '}', '[', ']', '^', '~', '*', '?', ':', '\"', '\\', '/', '=', '<', '>'
        };

        /// <summary>
        /// Like the other string sets, this one compares ordinally and case-sensitively. It holds
        /// at most three entries, since equal values collapse into one.
        /// </summary>
        private static readonly HashSet<string> ExcludedKeys = new HashSet<string>()
        {
            __xx_x__x_x_____xx_xxx_("42Ç", "8j_¥AÆé\u000B§"),
            __xx_x__x_x_____xx_xxx_("NZ", "¦.äG\u0090\u000Cq¶ò\u007F"),
            __xx_x__x_x_____xx_xxx_("ìæä", "àh7\"/âÆ´s\u00ADÂh")
        };

        /// <summary>
        /// RegexOptions.Compiled builds the matcher during type initialization, which costs startup
        /// time but makes repeated matching faster.
        /// </summary>
        private static Regex PatternA = 
            new(__xx_x__x_x_____xx_xxx_("µ\u0002¼J?C?¤üî×\u008A¹\u0095ª\u0088Ù¦¹¾ûÿá\u008Dá\u0086_½x2¹#\u0010»Dj[[dc¢\u0017\u0092æ´Ý<¯ó\u007F", "eT³:'0®\u0014öÏ\u0089%àz\u0008m"),
            RegexOptions.Compiled);
        
        /// <summary>
        /// Built the same way as PatternA, so both patterns are ready before any instance method
        /// can use them.
        /// </summary>
        private static readonly Regex PatternB = 
            new(__xx_x__x_x_____xx_xxx_("\t8M\u0001/X:ßîÌã§Û\u0080\u009C\u0084ø\u0092±ú¸¤Áµ¦fTk#c\u0008\u0005H\t<\u0013.{;%F4%äÚõ¤®Þ", "ý¿&nh\"\u009CJ"),
                    RegexOptions.Compiled);

        /// <summary>
        /// Each string constant from here on is computed once from its two arguments and shared by
        /// every instance of the class.
        /// </summary>
        private static readonly string Name02 =
            __xx_x__x_x_____xx_xxx_("\u0081\u0095\u0012ù-+)<\u008C¼ãÈ×Ø×±\u0087\u0003¶ÏÿÿËÈçÍ1<ð¸î\u0014fÔ]Â¨_>¡Ñ", "Uw(éð£Ù\u0090rO\u0094:\u008C");

        private static readonly string Name03  = 
            __xx_x__x_x_____xx_xxx_("7¾¶×\u008B\u0082ØÏÒé\u0097°¦ª\u009Að&Ö_ïÈ\u0003ðýûèÿîÁ¼a\rÜòmg²ñËºûqGû\u001D·D\\qÑ>", 
                "½ÙÅP\u0080®dN\u0082C");

        private static readonly string Name04 =
            __xx_x__x_x_____xx_xxx_("\u0083\u0095", "ÑÅVzØGÆ");

        private static readonly string Name05 =
            __xx_x__x_x_____xx_xxx_("\u009D\u009Bol", 
                                     "æ±X\u0003L");

        private static readonly string Name06 =
            __xx_x__x_x_____xx_xxx_("êþÑÃÕÖ§", 
                                    "ý\u0094\rø¸²µ/");

        private static readonly string Name07 = __xx_x__x_x_____xx_xxx_("\tnÄ\u000FÄO©\u008Dçë¤]\u0004â²\u0095Ýì³ß½Æ³\u00ADÏ-ÊÚÚ¡©¬öZº[Ê¶Eåß¸3øTÇ°2", "ù\u000ByO\u0006¾\u001A");

        /// <summary>
        /// This is the only public string in this part, so code outside the class can read this
        /// value directly.
        /// </summary>
        public static readonly string ___xxxx___xxx_xxx_xxxxx_ = __xx_x__x_x_____xx_xxx_("\u0095bgtkpTY",
                                                                                                           "\u007FÝo/h\u0007\u0001Ý\"^µa>");

        private static readonly string Name08 = __xx_x__x_x_____xx_xxx_("\u0012:h\u0089¹°Å½åÃÎãæ~çÄ½ÝÔ¼¦área°¶ïðïðÓáÔÙ[òêÏP¿5e×Aà", "ë\u0015ùk$rD}");

        private static readonly string Name09 = __xx_x__x_x_____xx_xxx_("\u0081\u0096tzlsi][W", "XÃíè\u0012Q@m");

        private static readonly string Name10 = __xx_x__x_x_____xx_xxx_("\u0095\u008F`mgsNFKWI!", "gj\u0001$µð");

        private static readonly string Name11 = __xx_x__x_x_____xx_xxx_("tOCGSU +%10\u0008\t\u0015\u000Fç", "^Htý¼\"O");

        private static readonly string Name12 = __xx_x__x_x_____xx_xxx_("ÉÉÊÐÄ§«¥½", ":{\u009CN\u001Azí}");

        private static readonly string Name13 = __xx_x__x_x_____xx_xxx_("ÈÊÐÜ¬", "øç¡ôî¬\u0088´");

        private static readonly string Name14 = __xx_x__x_x_____xx_xxx_("y}AO]QQ/9=:\u000E\0\u0003\u001A", "BÏ>ÄQú");

        private static readonly string Name15 = __xx_x__x_x_____xx_xxx_("cgUIZ^", "±Çs\u008AÓ׬¬¶©FF×ý");

        private static readonly string Name16 = __xx_x__x_x_____xx_xxx_("éÌÄÇÞ¨³¡§°\u008A\u0084\u009A\u0096ajk", "#ïú\u008F¢dÒÙæH´Àeí");

        private static readonly string Name17 = __xx_x__x_x_____xx_xxx_("¢µ\u008B\u009E\u0095\u0091ug}ztJ@@X7)/89", "ÏÎ÷@õ");

        private static readonly string Name18 =                      
            __xx_x__x_x_____xx_xxx_("ÎÕÉ½»·", "WUç\u0087¨ÛÖîå²\u0082¥ä");

        private static readonly string Name19 = __xx_x__x_x_____xx_xxx_("$¹\u000B^}1>âÑ\u008BÆË`´øµ£\u00AD¯µ\u0099¤ÏÆ·@=;", "CÝzM/\u0013?tGªÇöÖó¿");

        private static readonly string Name20 =
                    __xx_x__x_x_____xx_xxx_("%>\u0086·m÷ .æö\u0093\u0092_l\u0012gÂÔàâkfþ;í47ó²ÐÞ.\u0095^Nýw\u009A\u0095r=-År\u009E¡", 
                                                  "B¢QÔöWsIOÃFöÑÑ");

        private static readonly string Name21 = __xx_x__x_x_____xx_xxx_("\u0019\u0015íáúññÂ", "üHOà\u0085\u0096");

        private static readonly string Name22 = __xx_x__x_x_____xx_xxx_("þûîÐÊÕÞÚ", "\u0002á\u0008¡PU");

        private static readonly string Name23 = __xx_x__x_x_____xx_xxx_("\u0089||v", "7GºÄ\t");

        private static readonly string Name24 = __xx_x__x_x_____xx_xxx_("à\u0080&ë\u008AØò¹\u0010\u009Bò\u0008 b¾ßý\u000BÀÆ²É\f<\u00AD¦\u0006qäwÄç«\u001Cõ(\u0087%´CÈ\u001Bj\u0005\u008Bà\u009D\u008E±ê¯2\u0094\u009C)\u0091ë{\u00AD", "`ÊOZúÏ£¼\u00AD,Ì¯");

        private static readonly string Name25 = __xx_x__x_x_____xx_xxx_("çô×ÛÓÒÐ¤¡¶", "ïS\u009Bµ2");

        private static readonly string Name26 = __xx_x__x_x_____xx_xxx_("rwqRHZO", "£é\u009Fü\u00ADªêÏÍ");

        /// <summary>
        /// Returns true when the check returns false for this source's id and modification ticks.
        /// Ticks count 100-nanosecond intervals, so two modification times one millisecond apart
        /// pass values that differ by 10,000.
        /// </summary>
        private bool IsSourceOutdated(IAttachmentSource source)
        {
            return !_x__x__x___xx___x___x(source.Id,
                                        source.ModificationDateTime.Ticks);
        }

        /// <summary>
        /// Applies the same rule as IsSourceOutdated, here to an item. Keeping all three predicates
        /// alike means sources, items and entries are judged by one check.
        /// </summary>
        private bool IsItemOutdated(_xx_x___x_______xxx__ item)
        {
            return !_x__x__x___xx___x___x(item.Id, item.ModificationDateTime.Ticks);
        }

        /// <summary>
        /// Same rule for an entry. Only the id and the raw tick value are passed, and
        /// DateTime.Ticks ignores the Kind property, so two times with equal ticks but different
        /// Kind give the check identical input.
        /// </summary>
        private bool IsEntryOutdated(_x_x_x_xxxxx__x_xxx___x_ entry)
        {
            return !_x__x__x___xx___x___x(entry.Id,
                                        entry.ModificationDateTime.Ticks);
        }
    }
}
