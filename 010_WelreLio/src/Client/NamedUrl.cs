using Newtonsoft.Json;

using System.Collections.Generic;

namespace WelreLio.Client
{
    public class NamedUrl
    {
        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Url")]
        public string Url { get; set; }

        public static readonly string DefaultName = Unscramble("\u0006\0©á", ";\u0006îg-í");

        public NamedUrl(string name, string url)
        {
            Name = name;
            Url = url;
        }

        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        public static readonly List<NamedUrl> KnownUrls = new List<NamedUrl>()
        {
            new NamedUrl(Unscramble("", ""), Unscramble("", "©ôöO\u001C")),
            new NamedUrl(Unscramble("Õ÷ËË", "â\u0016~ Ô»H4P"), Unscramble("xApN", "\u0011Å\u0080\\8¨")),
            new NamedUrl(Unscramble("", ""), Unscramble("º\u00AD\u0094\u0097\u009DÏÓ+ogzKC[VW$%\u007F;0\u000BBK\n¿ÝÑÅÙàøàî\u0093\u0081\u0081\u0091", "\u0010´æ'âlÉ")),
            new NamedUrl(Unscramble("\u008A§°¿º\u0095ÍÙÛDe~\u007FsC", "µÖHîùÉ\u009FE"), Unscramble("", "")),
            new NamedUrl(Unscramble("ñÒ§ª±¨ÂÄÐµ\u0097hj", "2\u0090\u001AÛGû"), Unscramble("¡¤£®ßÃÜ\u008Du~>uwKK\u001DY.%`?0\u0005\u000C\u0017\n¯ôëôîÀÂ\u008EÉ\u0082\u0092\u008C\u0086\u009C§½££¬OCS", "opB§a¦-\t\u0013C")),
            new NamedUrl(Unscramble("", "4Ïµ\u0018Àé¢\u0006"), Unscramble("ÀÛÂÍ·ñýö\u0094\u0090\u0087\u0081\u0088ay<zOJ\u0001FY\"820`\u0017P :ÐÎÕÃÍñþúô\u0086", "¢þt\u0092")),
            new NamedUrl(Unscramble("}DGm5%+", ""), Unscramble("Õ°¿¢ªÚÈÁ\u0082\u008Bs%kvUS[WYm)>5p\u0014\u0008\u0007\u000Eîýã¨íÀÍÁÙ©\u0097¾£¸\u0096\u0092Ï\u00AD@ZHSIw\u007F`p\u000E\0", "¼Q2}*cô90\u0082¥¬K")),
            new NamedUrl(Unscramble("®ijkz", "ÖØÀ\u0088\u0083E"), Unscramble("\u00A0»¢\u00ADÞÄÝ\u008Fhejy3GD_\u00163\"/'?\u000BU\0E+ÇßÓÞöúäå÷\u008B\u008B", "1R\t<ëò©Të\u001Bb×ÅÚ")),
            new NamedUrl(Unscramble("pU^<\":", "JÕ\u0006\u000B¶ú~\u0005Â´"), Unscramble("", "½Ýp\u0090?©")),
            new NamedUrl(Unscramble("", "4°yw\r;\u0012É\t"), Unscramble("ùìëÖ\u0097\u009B\u0094±¬±¥½\u008DÂ\u0096\u0098cp>tqH\u0003@_ :,>r\u0017\u000E\u0013\u000Bãï\u00A0ñðÏ\u0095ÂÙË¯¹¸¾ß½±¥¹CYGOp`~p", "£×4á\u000FÜ")),
            new NamedUrl(Unscramble("KxHHA", ""), Unscramble("", "\u001FÃå\u008C£R")),
            new NamedUrl(Unscramble("", "\u0087D´H"), Unscramble("ßÊ±¼éõÎ\u008D\u0081Ø\u008AlgzjDLFW\u0013+95v\u0017\u000E\u0005\u001CSÐúôûöÇÁ\u008Eè§¨¢´¶Ê¸²¨ELDDJwe}}", ""))
        };
    }
}
