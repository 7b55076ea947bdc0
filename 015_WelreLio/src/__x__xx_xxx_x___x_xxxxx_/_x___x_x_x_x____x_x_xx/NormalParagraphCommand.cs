/*
 * Command tagged "Notes.NormalParagraph" that hands Ixlerio.____xx__x__xx__xx_xxx_x_.Normal to
 * ____x_x__xxxxx______xx_ on the context's ____x___xx_xx_x_xxxx__, with its
 * _x_xx______x____xx_x___ string produced by the local Decode.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.NormalParagraph")]
    public class NormalParagraphCommand : ___xx_xxxxx___x___x___x_ {
        public override void __x_x______x_x_______xx(__xx__xx_xxx__xx__ context) {
            context.____x___xx_xx_x_xxxx__.____x_x__xxxxx______xx_(Ixlerio.____xx__x__xx__xx_xxx_x_.Normal);
        }
        public override string _x_xx______x____xx_x___ { get {
            return Decode("", "¨\u001EQØ\u000BÚ");
        }
        }

        /// <summary>
        /// Only key[0] through key[3] feed the seed, so any later key characters have no effect on
        /// the mask; a seed of 510 at i = 0 gives mask 0.
        /// </summary>
        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); return new string(chars); }
    }
}
