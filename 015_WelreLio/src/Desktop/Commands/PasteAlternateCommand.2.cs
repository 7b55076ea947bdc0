/*
 * Pastes alternate clipboard content as a command. It is shown only when an active document
 * reports alternate content, and enabled only when editing is allowed in a writable session. When
 * run, it sends the paste to the focused editor, or otherwise to the application-wide
 * ThoughtClipboard. Its title and description are built at runtime by an XOR over encoded
 * literals.
 */
namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Paste an alternate clipboard content to the current document.
    /// </summary>
    [CommandName("Edit.PasteAlternate")]
    public class PasteAlternateCommand : CommandBase
    {
        /// <inheritdoc/>
        public override bool IsVisible(CommandContext context)
        {
            if (CommandBase.ActiveDocument == null)
            {
                return false;
            }
            return CommandBase.ActiveDocument.HasAlternateContent;
        }

        /// <inheritdoc/>
        public override bool IsEnabled(CommandContext context)
        {
            // Reusing IsVisible carries over the null-document check, so a missing document also
            // disables the command.
            return IsVisible(context) && CommandBase.IsEditable &&
                   !CommandBase.Session.IsReadOnly;
        }

        /// <inheritdoc/>
        public override string Title
        {
            get
            {
                return Decrypt("9îåâ÷óÀ\u0085÷Ý©³à\u0085½\u0090\u009E\u0094¹lskgrB^T",
                    "QaG\u0080ØÅn\u0010ÛÊÖç@");
            }
        }

        /// <inheritdoc/>
        public override string Description
        {
            get
            {
                // macOS gets its own description, taken from a separate encoded literal.
                if (DesktopApp.Platform.IsMac)
                {
                    return Decrypt("DaxqBDU\u0016z\"$ u2\u0008\u0003\u0003\u001BÒåçòçÇÝÛÜ°¿»·\u0087",
                        "áé\u0090ªvl|\u0084à");
                }

                return Decrypt("ñÖ\u00ADª¯»¸Í¯\u0095\u0091t)^toWOfQK.\"!/$\u0006\u0002\u001A\u001FñøúôÆ",
                        "\u0096ÒlÜ3\u007F*");
            }
        }

        /// <inheritdoc/>
        protected override void Execute(CommandContext context)
        {
            TextEditorView editor = CommandBase.FocusedTextEditor;
            // A focused-editor reference is not enough on its own: without real focus, the paste
            // goes to the application clipboard.
            if (editor != null && editor.HasFocus)
            {
                editor.PasteAlternate();
            }
            else
            {
                DesktopApp.ThoughtClipboard.PasteAlternate();
            }
        }

        private static string Decrypt(string value, string seed)
        {
            // Only the first four seed characters are used, so a shorter seed throws; their sum
            // wraps to 16 bits.
            var salt = (char) (seed[0] + seed[1] + seed[2] + seed[3]);
            var key = value.ToCharArray();
            for (var i = 0; i < key.Length; i++)
                key[i] = (char) ((char) ((key[i] ^ (salt + i * 7) % 255)));
            return new string(key);
        }
    }
}
