/*
 * Menu feature that offers the clipboard paste as new content: it is enabled and visible only
 * while GetPasteSource returns an option, and invoking it runs that option's callback with Plex.
 * Each query calls GetPasteSource again, so the clipboard is inspected anew every time.
 */
namespace WelreLio.Features.Paste
{
    using WelreLio.Core;

    [FeatureInstance("Edit.PasteOnPlex")]
    public class GlobalSearchControlPasteOnPlex : AttachmentSource
    {
        public override bool MenuItemEnabled(FilterState filterState)
        {
            return AttachmentSource.GetPasteSource(CurrentTarget) != null;
        }

        public override bool MenuItemVisible(FilterState filterState)
        {
            return AttachmentSource.GetPasteSource(CurrentTarget) != null;
        }

        public override string GetCurrentMenuItemText(FilterState filterState)
        {
            PasteSource sc = GetPasteSource(CurrentTarget);
            // Without a paste option, the text comes from a decoded prefix joined to this
            // feature's Id and looked up in Strings.
            return sc != null ? sc.Text : Strings.Get(Decode("}*!>;\u000F\u000CA", "öp\u0090Fj") + Id, 0, false);
        }

        protected override void InvokeMenuCommand(FilterState filterState)
        {
            PasteSource sc = GetPasteSource(CurrentTarget);

            // If the clipboard changed and no option remains, the null-conditional call makes the
            // invocation do nothing.
            sc?.Execute.Invoke(PasteSource.PasteSourceAction.Plex);
        }

        /// <summary>
        /// A private copy of the decoding routine in AttachmentSource, since that one is private
        /// and not visible here.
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
