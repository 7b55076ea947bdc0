/*
 * Registers a hidden command with no shortcut and no context-menu entry, enabled only when the
 * clipboard holds non-blank text that no paste action accepts, such as text that is not a URL. Its
 * title comes from a fixed localization key, not from the current paste action.
 */
using WelreLio.Core;
using WelreLio.Core.Text;
using Xwt;

namespace WelreLio.Commands.Edit
{
    [Command("Edit.PasteDisabled")]
    public class PasteDisabledCommand : PasteOnPlexCommand
    {
        public override string TitleKey => Decode("¨\u009D\u0094liar3aO[Mn\u0017/&(\u0006", "Ù%\u00AD?-\u0016\"tyýªÙ3A¶");

        public override string GetTitle(CommandContext context) => Localization.Get(TitleKey);

        public override bool IsShortcutEnabled => false;

        public override bool IsInContextMenu => false;

        /// <summary>
        /// Building the full paste action here means each enablement check inspects the clipboard
        /// again.
        /// </summary>
        public override bool IsEnabled(CommandContext context) => PasteCommandBase.GetPasteAction(BrainCommand.ActiveAttachmentSource) == null && !TextHelper.IsNullOrBlank(Clipboard.GetText());

        public override bool IsVisible(CommandContext context) => false;

        /// <summary>
        /// Same character transform as the base class helper, which is private there and so
        /// repeated here.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public PasteDisabledCommand()
        {
        }
    }
}
