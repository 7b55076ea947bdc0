/*
 * Action registered under an attachment command id. When it runs, it decodes a fixed string with
 * its own XOR routine and passes the result to a method on a static member. When it is enabled
 * depends on the inherited base behaviour.
 */
using WelreLio.__xx_x____x_xx__xxxx.__xxxx_x___xx__xxxxx.___xxxxx_xxx_x_xx_xx_x__;
using WelreLio.__xx_x____x_xx__xxxx.__xxxx_x___xx__xxxxx.__x_xxxxx___x_x_x_x;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    [______xx_x_xxxxx_x_x_x_("Attachment.LearnAboutBrainBox")]
    public class LearnAboutAttachmentAction : AttachmentActionBase
    {
        protected override void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ context)
        {
            _x_xxx____x___x__x_____x._xxxxxx_x__x_xxxxxxx_x.___xx_xx_xx_x____xx__xx(
                        DecodeString("·\u0092\u0099\u0084\u00889%>ohQ\u0003@S'+\"67\u000BB\u0010\u0015ì§ëùþ×\u0084ÐË¡®\u00A0·³\u009B", "ÑÅÃ\u0084gY½rð\u008CÎþ"));
        }

        /// <summary>
        /// A copy of the base class routine, needed because that one is private and a derived class
        /// can't reach it. With a seed of 260, the mask at i=0 is 5.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] +
             key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

    }
}
