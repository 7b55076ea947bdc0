namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Attachment.LinkToUrl")]
    public class LinkToUrlCommand : AttachmentCommand
    {
        /// <inheritdoc />
        public override bool ______xxxxxx_xx__x_xx__(___xxxxx____x_____xxx__x parameter)
        {
            // && binds tighter than ||, so the command is enabled when both conditions hold or
            // when the selected thought has no attachments. HasAttachments, and its lookup, run
            // only when the first part is false.
            return ________x__x_x_x_xx__x_.___x___x_xx_x__x_xx_x_ && __x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______ || !HasAttachments;
        }

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x parameter)
        {
            WelreLio.Core.Model.IAttachmentSource source = ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____;
            __x__xxxx___xx_x_x_x_x_x dialog = new __x__xxxx___xx_x_x_x_x_x(_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx,
                new System.Action<string>((string url) =>
                {
                    // Blank input returns before normalizing, so an empty string never gains
                    // prefixes or a log entry.
                    url = url.Trim();
                    if (url.Length == 0)
                        return;
                    // NormalizeUrl can add one or two prefixes, so the value tested below may
                    // differ from what the user typed.
                    url = AttachmentCommand.NormalizeUrl(url);
                    // This is the same check NormalizeUrl applies in its second step. Because
                    // NormalizeUrl prefixes any URL that fails it, reaching this branch means even
                    // the prefixed form fails.
                    if (!WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._xxxx_x___x_xxx_x__x___(url, false))
                    {
                        // The message is formatted with the rejected URL as its only argument.
                        AttachmentCommand.Logger.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                            Decode("-\u0007\u000EäåÿâøÀ\u008BÆÖà¦º¡½\u0080\u0082Ñ\u0091nqoyuG\ndjsf6d&", ""),
                            new object[]{url}
                        ), 174);

                        // Returning here means an invalid URL is only logged and never added as an
                        // attachment.
                        return;
                    }

                    WelreLio.Core.Model.IAttachmentSource attachmentSource = source == null ? ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____ : source;
                    // The normalized URL is wrapped in one single-element array, passed both to
                    // the External item builder and as the last argument.
                    WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x result = ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xxx_x_x___xxxxx____x_x(attachmentSource, ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_.__xxx_x__xxx_x__xx__xx(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.External, new []{url}), WelreLio.__xx__x___x_xxxx____x_x.__xx_x__x__xxx____x_xx.External, false, new []{url});

                    // The result is handed on only when the static flag is set.
                    if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx__xx_x_xx__xx_x__xx) ________x__x_x_x_xx__x_._x_x_xx_xxxxx____._x_xx_x_x_x___x___x__xxx(result);
                }),
                "",
                WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
                    Decode("\u00ad\u009a\u0092pn|mvNKB\u0012\u0006$%=-3\u001F\u0018+îèóòöÊÀ×ß³", "\u0006?é¿\u009AçÕ"), 0, false),
                1024);
            // The pointer point is adjusted by half the dialog size and assigned back, which
            // centres the dialog on the pointer.
            Xwt.Point location = Xwt.Desktop.MouseLocation;

            location.X -= dialog.Width / 2d;
            location.Y -= dialog.Height / 2d;
                dialog.Location = location;
                dialog.Show();
        }

        /// <summary>
        /// Character i is XORed with (seed + 7*i) % 255, where seed is the sum of the first four
        /// key characters, and a second pass with the same key undoes it.
        /// </summary>
        private static string Decode(string value, string key) {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] =
                    (char)(chars[i] ^
                           (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
