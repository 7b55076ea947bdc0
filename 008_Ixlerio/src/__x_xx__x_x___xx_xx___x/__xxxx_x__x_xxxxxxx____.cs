/*
 * Holds the resource names as static strings that are decoded once, when the class is first used.
 * The loader adds five of them to its base path to find each text data set.
 */
namespace Ixlerio.__x_xx__x_x___xx_xx___x
{
    #region 文本资源名

    public class __xxxx_x__x_xxxxxxx____
    {
        /// <summary>
        /// A private copy of the same XOR routine used by the loader class, so names encoded for
        /// one decode the same way in the other.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Each field is set when the class initializes, and a failing decode here makes the whole
        /// class unusable.
        /// </summary>
        public static readonly string _xx____xx_x__x_xxxx_x_x_ = DecodeString("TVehzh\u0007g$/*", "õ9¸08\u0001´,·");
        public static readonly string _xx_x__x_xxxxx__xx_____x = DecodeString("", "ö\u008F}n\u0013Ã");
        public static readonly string _x___x_xxx_x_xxxxx_x_xx = DecodeString("", "òKN\u009B\u0088");
        public static readonly string ________x__xxxxx___xx__x = DecodeString("", "\u0006î(²¾¦\u000B");
        public static readonly string _xxxx__xx___x__xx____x = DecodeString("\u0095¿¹²\u0083\u009E«\u008Blzdt~TD@Bl=(#", "");
        public static readonly string _x_xx_xx____x__x__xxx_x = DecodeString("\r7\u0001\n\u000B\u0006#÷øôöûÏÃÓ\u0095¶±¤", "F7´ 5M\u001Dp»`¨");
        public static readonly string _x__xxxxxxx_xxx_xx__x__ = DecodeString("Nv~KHGd&($2p\u0011\u0014\u0007", "");
        public static readonly string _xxxx__x_xxx__x_x_xxx_xx = DecodeString("@HLY^1\u0016##'\t\t\0Tõðû", " v.Zò}ÞèL");
        public static readonly string __x_x_x__x_xx_x_x__ = DecodeString("", "caß\u008F");

    }

    #endregion 文本资源名
}
