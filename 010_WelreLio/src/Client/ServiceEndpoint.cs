/*
 * Holds a fixed catalogue of named endpoints, each a Name and Url pair that Json.NET serializes
 * under those exact property names. DefaultEndpoint and every Name and Url in Endpoints are
 * produced by Unscramble when the type is first used, so their text exists only at run time. Any
 * exception thrown by Unscramble there surfaces as a type initialization failure. Endpoints is one
 * shared, mutable list, so entries added or removed by any code are seen by every later reader.
 */
using Newtonsoft.Json;

namespace WelreLio.Client {
    /// <summary>
    /// Describes a named service endpoint.
    /// </summary>
    public class ServiceEndpoint {
        /// <summary>
        /// Computed in the static initializer as its own string, not looked up from Endpoints.
        /// </summary>
        public static readonly string DefaultEndpoint =
            Unscramble("¬ȦЅЅ丌雬騀騀", "№ԋ䏀唀噀");

        /// <summary>
        /// Entries keep the order of this initializer; the field is readonly but the list it holds
        /// can still be changed.
        /// </summary>
        public static readonly List<ServiceEndpoint> Endpoints =
            new()
            {
                new ServiceEndpoint(Unscramble("⮗⮴⮾㨤㨤㨤溾溴滿",
                        "掩搸擂捚捚捚湈獊䔍Ѝ‏䔑"),
                    Unscramble(
                        "\u0094p\u007Fb#\u000F\u0008YBKm->78\n\u0008Z\u0018íä¿äûÄÞÐÒþ¹ò\u0082\u009C¶¬·\u00ADR\\]_Sc",
                        "则灒⦄㠂栧瑣灪瀱࿯伾찇㝑")),
                new ServiceEndpoint(Unscramble("UwKK", "¯\u001DóVh"),
                    Unscramble("òÕÜß\u008C\u0092ë¼¥®Î\u0085\u0087\u009B\u009B*h}t\u000FTKTN \"n)b2,&<ÇÝÃÃÌìâô", "ˑαփց湀湁縷缀㔃鿄ߟ")),
                new ServiceEndpoint(Unscramble("`⾓䣱䕪", "椓䬒"),
                    Unscramble("U0?\"*ZHA\u0011\tàáõíüÍÊÛ\u0095¡¦½øá\u0094Ñ§»PNUCMq~zt\u0006", "滖徥藿")),
                new ServiceEndpoint(Unscramble("\u001C1\u0002\r\u0014\u000B_«\u00ADÓôÍÎÜÒ", "ծ֪㍘䞔"),
                    Unscramble("ԩׯ㏊竤茝䋭ޓ呪𤰲԰֞֐נ梑桃栥欱欳欰秲槤Զ帿彃揾ꣃ䂸ΩԬԯԯ", "Ë[\t¿=P\u00885ØË\u009Fo")),
                new ServiceEndpoint(Unscramble("᠌漠缾䦆䦆䦆ޞᦢদሩދ䈌䈎", "਴ࡖ嬘沶頻𣮒䢑ཱིٔ"),
                    Unscramble("\u009C\u008Fwz+70QZC\u0015  >0p\u0006\u0003\u001EUèåîñø×\u0084ÁÜ¡µ\u00AD½ã\u0092×¥¹R@KAOwxxvx", "¸aueÃ\u001DÎá\u001C\u0081u®P1")),
                new ServiceEndpoint(Unscramble("䄊랴龚麜鯒", "Mç³õ\u001D\nP\u0095"),
                    Unscramble("오움ꆾ乄溃༃", "=\u0019\u009FÀÇ³")),
                new ServiceEndpoint(Unscramble("òÝÌ\u0094²¬°", "Su1±°Þ3Ãr>"),
                    Unscramble("ô×ÞÁË\u0085éâ£¬\u0095Ç\u0089\u0098\u008Brxv~\u000CJ_Z\u00117) /\r\u001C\u001CI\u000EáêàúÈøßÀÙ±³ì\u008C\u009E´ª±¯P^CQQa", "-èV0o\u009C")),
                new ServiceEndpoint(Unscramble("'\u0011\u0012ãâ", "Ò\u0087ªlõ"),
                    Unscramble("Òµ¼¿ìòË\u009D\u009B\u0094dg!urI\u0004A\\!5-=c\u0012W%9-ÁÈÀÈöûùùù", "\u0092Á\u0004bÙ(å°0¼")),
                new ServiceEndpoint(Unscramble("~+,.4\u000C", "鎶餬⩪晗濜"),
                    Unscramble("\u009C\u008Fwz+70QZC\u0015#$1-1\u000BB\u0010\u0015ì§ü©ûÍÎÞÝí¬«¬«\u008C\u0098\u0095\u008B=SOG[f~blm\u000F\u0003\u0013", "ûªzÓ")),
                new ServiceEndpoint(Unscramble("\u0098Gmj", "õ³qâ%ÒÁ"),
                    Unscramble("çâéÔ\u0091\u009D\u0096³¢¯§¿\u008BÄ\u0094\u009Aa~ vsN\u0005B]^4.<t\u0011\u000C\u0011\u0005\u001Dí¢÷öÍ\u0097Ü×É\u00AD¿¾¼Ý³¯§»A_AMrn`r", "䶎䳋穸ああ")),
                new ServiceEndpoint(Unscramble("xIGYR", "㫎䴗"),
                    Unscramble("j}dg$\n\u0003@_ :,>s\u001D\n\u001A\u0016ï©íúñ\u008CÙÔÙÍ¥¥ë«ß½±¥¹CYGOp`~p", "₩㎣瀥䈆иပзӍᕔ")),
                new ServiceEndpoint(Unscramble("sBYP0\"*<=", "ժ鄈䡌ᕄ"),
                    Unscramble("", "호Ԍ㯞"))
            };

        /// <summary>
        /// Stores both values as given, without checks.
        /// </summary>
        public ServiceEndpoint(string name, string url) {
            Name = name;
            Url = url;
        }

        /// <summary>
        /// Fixed JSON names keep the serialized form stable even if the property is renamed.
        /// </summary>
        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Url")]
        public string Url { get; set; }

        /// <summary>
        /// Same transform as in PackagedRequest: character i is XORed with (seed + 7 * i) % 255,
        /// where seed is the first four key characters summed and truncated to char. Because XOR
        /// undoes itself, applying it twice with the same key returns the input. For key "WXYZ",
        /// seed is 87+88+89+90 = 354, giving masks 99, 106 and 113 for the first three characters.
        /// </summary>
        private static string Unscramble(string value, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
