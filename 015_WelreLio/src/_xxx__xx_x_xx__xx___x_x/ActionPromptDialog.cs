/*
 * Opens a prompt that hands the given callback to the __x___xxx_x_______x_xx__ base together with
 * localized texts, and adds one extra action. That action closes the dialog, then passes a new
 * ____x____xx____x_x_xxx_x, built from ______xx__xxx___xx____x_.__x_xx____xx__xx____xx_, to the
 * __x_xxx____xx__xxx__x__ instance returned by _xxx__x_xx__x_x_x__xx_x_.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    using System;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;
    using Xwt;

    /// <summary>
    /// A prompt with an extra button that closes it and runs a command.
    /// </summary>
    public class ActionPromptDialog : __x___xxx_x_______x_xx__
    {
        /// <inheritdoc />
        public ActionPromptDialog(Action<string> callback)
            : base(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(""), 0, false),
                   WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("cGTP,-\u007F\u001B-\u0003\u000C\0\u001EÀûñþð\u008BîÁÛ¨¦\u0081·°\u0081", "<\u0090ý\\iX"), 0, false),
                   null,
                   140,
                   callback,
                   false)
        {
            // Close runs before the command is dispatched, so the prompt is already shut when the
            // command starts.
            ___x_x__xx__xxxxxx___x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÆàñûñÂ\u0082ðÈ¤©»³\u009F\u0096\u008A\u009B\u0097/AbfrV_", "\u008BòÄ?éÖ"), 0, false), () => {
                Close();
                _xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x.__x_xxx____xx__xxx__x__>()
.__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
            });
        }

        /// <summary>
        /// Sums the first four characters of key into a seed and XORs each character at index i
        /// with (seed + 7i) % 255; the modulo binds tighter than ^. For seed 100 at i = 2, the mask
        /// is 114 % 255 = 114.
        /// </summary>
        private static System.String Decode(System.String text, System.String key = ""){Char seed = (System.Char)(key[0] + key[1] + key[2] + key[3]);System.Char[] chars = text.ToCharArray();for (System.Int32 i = 0; i < chars.Length; i++){chars[i] = (System.Char)(chars[i] ^ (seed + i * 7) % 255);}return new System.String(chars);}
    }
}
