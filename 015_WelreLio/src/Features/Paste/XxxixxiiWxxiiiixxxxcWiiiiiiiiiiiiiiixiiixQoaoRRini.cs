/*
 * Two variants of the plex paste feature. The item variant is visible only for options that are
 * not plex-only and runs the callback with Item, while keeping the inherited enabled check. The
 * disabled variant is a placeholder that is never enabled and never appears on the main menu, and
 * it shows only when there is no paste option and the clipboard text is not importable.
 */
namespace WelreLio.Features.Paste
{
    using WelreLio.Core;
    using WelreLio.Core.Import;
    using Xwt;

    [FeatureInstance("Edit.PasteOnItem")]
    public class GlobalSearchControlPasteOnItem : GlobalSearchControlPasteOnPlex
    {
        public override bool MenuItemVisible(FilterState filterState)
        {
            PasteSource ats = GetPasteSource(CurrentTarget);
            // Options flagged PlexOnly, meaning formatted data, are hidden from this item.
            return ats != null && !ats.PlexOnly;
        }

        protected override void InvokeMenuCommand(FilterState filterState)
        {
            PasteSource s = GetPasteSource(CurrentTarget);

            // Runs the callback with Item, so the paste goes into CurrentTarget rather than
            // creating new content.
            s?.Execute.Invoke(PasteSource.PasteSourceAction.Item);
        }
    }
    [FeatureInstance("Edit.PasteDisabled")]
    public class GlobalSearchControlPasteDisabled : GlobalSearchControlPasteOnPlex
    {
        public override string DefaultMenuItemText
        {
            // The decoded text is a lookup key; GetCurrentMenuItemText passes it through
            // Strings.Get.
            get { return Decode("\n?:3\u0004\u0002\u0017TÄìæâ³ôÊÁÍ¥", "ðÃ©ëã\u008FßÎåÈ\u0003Õ,Û%×Õî"); }
        }

        public override string GetCurrentMenuItemText(FilterState filterState)
        {
            return Strings.Get(DefaultMenuItemText, 0, false);
        }

        public override bool MainMenuItemEnabled
        {
            get { return false; }
        }

        public override bool MainMenuItemVisible
        {
            get { return false; }
        }

        public override bool MenuItemVisible(FilterState filterState)
        {
            // Visible only when nothing can be pasted and TextImport would not accept the
            // clipboard text, so the placeholder stays hidden while an import path exists.
            return AttachmentSource.GetPasteSource(CurrentTarget) == null && !TextImport.Default.IsImportable(Clipboard.GetText());
        }

        public override bool MenuItemEnabled(FilterState filterState)
        {
            return false;
        }

        /// <summary>
        /// The same XOR routine as in the base classes, repeated because those copies are private.
        /// </summary>
        private static string Decode(string x, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = x.ToCharArray();

            for (int j = 0; j < chars.Length; j++)
            {
                chars[j] = (char)(chars[j] ^ (key + j * 7) % 255);
            }

            return new string(chars);
        }
    }
}
