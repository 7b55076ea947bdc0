/*
 * Registers a command that opens a multi-select file picker and, if the user confirms, creates one
 * attachment of kind 0 from all the chosen paths. The attachment is passed on when a static
 * setting allows it.
 */
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Attachment.LinkToFile")]
    public class LinkToFileCommand: AttachmentCommand
    {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ parameter)
        {
            return _xxxxxxx_x__xxxx___xx.______x_x_xxxxxx______xx && _xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_;
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            OpenFileDialog dialog = new OpenFileDialog(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("æÃÝÎ¤¦»\u0080´\u0081\u009CÜ¸el!ZtJ@fV\u0006.\"0", ""), 0, false));
            // With multiselect on, `FileNames` can hold several paths, and all of them go into one
            // attachment rather than one attachment per file.
            dialog.Multiselect = true;
            // The source is read before the modal `Run` so the attachment targets the item that
            // was current when the command started.
            WelreLio.Core.Model.IAttachmentSource source = _xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x;
            // `Run` returns false when the picker is cancelled, in which case nothing is created.
            if (dialog.Run())
            {
                // Kind 0 is shared with the folder and URL link commands; the selected paths are
                // passed both in the descriptor and as the final argument.
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__ attachment = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x__x_x___x_xxxxx_xx____(source, _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.___x__x_x__x__xxxx_xx_x((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___)0, dialog.FileNames), (WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx)0, false, dialog.FileNames);
                if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x__xxxxx_x_x___xxx_)
                {
                    _xxxxxxx_x__xxxx___xx.____x______x____xx___x.____x_x___x_x__xxxx_xx__(attachment);
                }
            }
        }

        /// <summary>
        /// Same XOR routine as the other commands; the mask for index `i` is `(seed + 7*i) % 255`.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
