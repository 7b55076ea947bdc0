/*
 * Holds named URL entries that Newtonsoft.Json reads and writes under the keys "Name" and "Url".
 * It also holds a static table of twelve such entries and one standalone string. Every text in
 * these static members comes from passing an encoded string and a key through DecodeString while
 * the type initializer runs. The table is built once, the first time the type is touched, and is
 * then shared by all callers.
 */
using System.Collections.Concurrent;
using Newtonsoft.Json;
using WelreLio;
using WelreLio._xx_____x_xxx___x_xxxxx_xx_._xx__x____xx_xx_x_x____;
using WelreLio.Logic.xxx__x_________xxxx_xxxxx__.xx_xx____x___xxx__;
using WelreLio.xx_x_____xxxxx_xx_x___.x_x__xx_x___x_x________;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public class _____x_x_xx______xxxx__
    {
        /// <summary>
        /// The JSON key is fixed by this attribute, so renaming the C# property does not change the
        /// serialized form.
        /// </summary>
        [JsonProperty("Name")]
        public string _x___xx____xxxxx_xxx_xxx { get; set; }

        [JsonProperty("Url")]
        public string ___x______xx_x_xx_x_xx__ { get; set; }

        /// <summary>
        /// Since there is no parameterless constructor, Newtonsoft.Json builds instances through
        /// this one, matching the parameters name and url to the JSON keys by name.
        /// </summary>
        public _____x_x_xx______xxxx__(string name, string url)
        {
            _x___xx____xxxxx_xxx_xxx = name;
            ___x______xx_x_xx_x_xx__ = url;
        }

        /// <summary>
        /// The same routine works in both directions, because XORing twice with the same mask
        /// sequence restores the input. The key must have at least four characters, and only the
        /// first four count, so keys that share them give the same result.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            // The four character codes are summed as int and cast back to char, which wraps the
            // sum modulo 65536.
            var seed = (char)(key[0] + key[1] + key[2] +
                             key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The mask for position i is (seed + 7i) mod 255, so it stays in 0..254. With a
                // seed of 100, positions 0, 1 and 2 get masks 100, 107 and 114.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        public static readonly string _x__xxx_x_x___xx___x_xxx = DecodeString("", "¦íö\u000BÇ\u0002");

        /// <summary>
        /// Each entry's name and URL are decoded while the type initializer runs. An exception
        /// thrown there surfaces as TypeInitializationException on first access to the type.
        /// </summary>
        public static readonly List<_____x_x_xx______xxxx__> _xxxx_x____xxx__xxxxx_xx = new List<_____x_x_xx______xxxx__> {
            new _____x_x_xx______xxxx__(DecodeString("Ef\u007Fpr@", "B¾\u0003ý,k\u0090*T"), DecodeString("", "Á\u000B$Nc\u0080")),
            new _____x_x_xx______xxxx__(DecodeString("pP. ", ""), DecodeString("èóúå¦\u008C\u0085ÆÏÈè¯½µ\u0085Ç\u0093\u0098\u0093)~qzPJX\u0008Ox\u0018\u0012\u0008&-;%)ÖÂÜÞ", "åßpJ\u009E&Ú@A°ß{dÓg")),
            new _____x_x_xx______xxxx__(DecodeString("", "w÷Þè\u0085\u0007]9Úô«"), DecodeString("", "")),
            new _____x_x_xx______xxxx__(DecodeString("²nkv}l\u0006\0\u0014|-&7;;", "ï\u009A\u0092ÞvKÜ\"`"), DecodeString("ÿêÑÜÀ\u0080îç¸¡ªÊ\u008C\u009D\u0096fdj8~KF\u001DJ%&<64\\\u001BL,>ÔÊÑÏñýâþð\u0082ê\u00A0»\u0087\u008DÒ\u0099\u009Bc*`uTZLS\0(%?*F\u0013\u000C\u0018Aêùòð¹ÕÌ\u0089ã", "v\u000BØ=\u008F,ý")),
            new _____x_x_xx______xxxx__(DecodeString("\u0014\t\n\u0015\u001Có§£µÞÊÄÖ", "¶äa`\u00AD"), DecodeString("", "p\u0015jI<<æ")),
            new _____x_x_xx______xxxx__(DecodeString("ùÃÒ¶½µ¥", ""), DecodeString("", "\u000CoýÖ³\u0084Í")),
            new _____x_x_xx______xxxx__(DecodeString(":\u0005\u0004,\näè", ""), DecodeString("~iP[A\u0003oh9\"+M\u0013\u001E\r\u000BóïñµÁÆÝ\u0098Ì\u00A0¿¦¶\u0095\u009BÐ\u0085\u0098d~pr~YZSO=v\u0006\u00182 +!/×ØØÖØ", "\u00A0µ\u0097(\u0007")),
            new _____x_x_xx______xxxx__(DecodeString("Á÷ÈÉÜ", "\u009EÝÔFÒü"), DecodeString(",?&)ZHA\u0003\u0015îïþ¶üÉÀ\u009BÈ§¨¢´¶Ú\u009DÎ®C[WRJvxas\u000F\u000F", "")),
            new _____x_x_xx______xxxx__(DecodeString("", "\u001BÄ0H}1\u0096"), DecodeString("</\u0016\u0019JXQòûä´ÀÅÎÌÒªå±¶\u008DÈ\u009DÊ\u009Amn~}\rLKLK,85+b2,&<ÇÝÃÃÌìâô", "\u0004Æ],\u0014½")),
            new _____x_x_xx______xxxx__(DecodeString("ïÓùæ", ""), DecodeString("J]DG\u0004jc ?\0\u001A\u000C\u001ESáéóà\u008EÄÁØ\u0093°¯°ª¼\u008EÂ\u0087\u009Ebxrp1BAX\u00041($>*\t\tN.ÀÚÈÓÉ÷ÿàð\u008E\u0080", "mqUí](y")),
            new _____x_x_xx______xxxx__(DecodeString("ÔõóÍÆ", "¡ëN±ÛfäÓ5<ëT"), DecodeString("\u009B\u008Evy*81VIRH\" a/<\u000C\u0004\u001DWãèãºïÆËÃÛ×ù½é\u008F£»·²ªUYFRln", "ë#úé¶\u0010_Ó")),
            new _____x_x_xx______xxxx__(DecodeString("&\u0011\u0014ïýñÿËÈ", "Ö®æ\u0005\u000C"), DecodeString("\r\u0018\u0007\n»§\u00A0óó\u008AÜÛÒ©·«±µ\u0082Ä\u009E\u008Ag(y|wJ\u0005bHZ%$57X:\u0015\u0016\u000Cæä¼Îàúèóé\u0097\u009F\u0080\u0090®\u00A0", "ã\u001E5.\u0006jÚ®Y±\u00871ð¹"))
            };
    }
}
