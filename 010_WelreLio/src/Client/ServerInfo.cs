/*
 * Holds a server name and URL pair with fixed JSON property names, plus a static default server
 * and a static list of twelve servers. Every literal is stored encoded and decoded by Decrypt
 * while the type is initialized. Static fields are set in declaration order, so the list is fully
 * built before any code can read it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WelreLio.Client
{
    public class ServerInfo
    {
        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing, matching the name and url
        /// parameters to the JSON properties by name.
        /// </summary>
        public ServerInfo(string name, string url)
        {
            Name = name;
            Url = url;
        }

        /// <summary>
        /// The explicit names keep the JSON keys stable even if the properties are renamed.
        /// </summary>
        [JsonProperty("Name")] public string Name { get; set; }
        [JsonProperty("Url")] public string Url { get; set; }
        public static readonly string DefaultServer = Decrypt("?3+ÇÂÚÆÈñãÿÿ", "");

        /// <summary>
        /// Same XOR decoder as in ApiRequestBuilder: only the first four key characters set the
        /// seed, and character i is XORed with (seed + 7i) mod 255.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// The field is readonly but the list itself is mutable, so any caller can add or remove
        /// entries for the whole process. Each entry's name and URL are decoded with separate keys.
        /// </summary>
        public static readonly List<ServerInfo> Servers = new List<ServerInfo>
        {
            new ServerInfo(Decrypt("ð²\x009FA\x009F6\x008E`.cB\x009B\x0091\x009Bl8\x0099!¯;Ò", "\u008D¿\"â¸3\\F\u000B\u001EÙÏ"), Decrypt("\x009D²ÎºÉßÎ~Z*Ôª\x0087\x008F[°\x0099±x\x00816ÇÐ«ÚÆàÂÔØ¹ÿ\x0086", "ÔÑüÈ\x00BCÖ¦$L")),
            new ServerInfo(Decrypt("\u0006\"<>", "Áê«·ÓÃ²\x0093÷"), Decrypt("ªãÀÙÃÚÊXû¾Ê-ÂÄ>\x0096ïÄØ&1ÐÇÓëÈÇÚê", "\x008Cø±ÌÊ²\x00ADD][c")),
            new ServerInfo(Decrypt("\x0085\x001F$Î³Ë)Å¡í", "'_\u00ADµ(\u0089\u001D"), Decrypt("Ð¤ÒÙâëàeøîùÈÞÔæÇ(÷\x0091\x0092íÀÌû\x009F·£¦\x00A8ñÈ\x008F¢Á±Ï×", "ØÛ\u0097²\u0087°):þãÛØK\u008EÈ")),
            new ServerInfo(Decrypt("ûåÛÍÆÇä\x008Fâ×õüµÐß&1ý:æßà7ú", "æ\u0017æ¦§ë&"), Decrypt("\u0017òùäè\u0098\u0086\u009FÀÉ²â´µ\u008E\u008F\u0083\u0093Ófc~5RMND^,t#d4&<29×ÙÅÊÖèê\u0092È£¯µê±\u0083\u008AÕ\u0089m|bt{\u0018@]W2n;40Y\u0002\u0001\u001Aè¡ýô¡û", "½´ÃIñsÅ")),
            new ServerInfo(Decrypt("¤\u0099\u009Adob82\u0006o]U%", "8àÆ\u000EfÆ"), Decrypt("mxgj\u001B\u0007\0AJ3e00\u000E\0@\u0016\u0013î¥øõþÁÈÇ\u0094±¬±¥½\u008DÓ\u0082ÇVHBP[q\u007Fgh\u0008\u0006\u0008", "¬eÕÕäÍEÉ©Ø")),
            new ServerInfo(Decrypt("_epTSKG", "ê£Ö\x008F>Åû\x0003"), Decrypt("ylkV^\u000E\u0014m='>*\u0011\t\u0001Tâçâ¹îÁÊÀÚ¨ø¿è\u0088¢¸¶½TTZGUmm", "\u008F®\u0006Ìu¬¶")),
            new ServerInfo(Decrypt("ïÒ±\u009F§»\u0085", "£á\x0004¶ÿz«©¬ÎZ:=\x0015\x0019¨0%\u009F´Ô¿"), Decrypt("\u0082\u0085\u008Cpt4:3T]F\u0016F)8 .\0\u000C^\u0014\u0011è£áÿÒÝÃÂÎû¸·¸\u0092\u0084\u0086ª\u008Dqn``\u001Dsog{\u0006\u001E\u0002\u000C\r/#3", "¼ã¹\u0090v\u001B.Þ")),
            new ServerInfo(Decrypt("Ê±î²·â¡", "ÌR×â\u0088¦¿¹º§£"), Decrypt("mÜÝÆÌÓ\x008Fó\x008BÆÆú«<<¹>ס·Ã¨", "|-Fð|¿ºÇx")),
            new ServerInfo(Decrypt("Pu~\\BZ", "ñ\u0002¬pu|¡S\u009D«`9"), Decrypt("`ª\x0099ÏÐ°¹Ö\u00ADØ¨Õß\x0007ÍZ", " y\u009BW!\u009F")),
            new ServerInfo(Decrypt("w[A^", "_\u0003±ýðÙ"), Decrypt("ÎÙÀËøæÿ¤»\u0084\u009E\u0090\u0092,lrvg\u000BO\\Wn;*7/\u0007\u0003]\nåæüöô\u008DÎÝÔ\u0080µ¬\u00A0²\u0096\u0085\u0095ÊªG_S^vzdew\u000B\u000B", "»\u00150¥\u009C")),
            new ServerInfo(Decrypt("ÎÿÍÃÜ", "«4\u0091&p?"), Decrypt("", "=0\x009B&NmA\x008E¢¤")),
            new ServerInfo(Decrypt("ÄÐÅÀßÞ÷²¿´»«¸/g|q", "2m\u008055²±«4hèÌ\u008C"), Decrypt("pGv6&\x0011\u001DD|håÈI.T3W\x001FK(t\x0005vdm\x000F", "|³\n¦t$\aÕ\x0095a"))
        };
    }
}
