/*
 * Opens the folder view for a single local attachment's file or folder through the platform, or
 * shows a localized message when the path is neither. The base action is visible only for local
 * attachments; the toolbar subclass is always visible and shows no icon or text.
 */
using System.IO;
using WelreLio.Core;

namespace WelreLio.Actions.Applications
{
    [BrainActionInfo("Attachment.ShowInFolderToolbar")]
    public class ShowInFolderToolbar : ShowInFolder
    {
        public override bool IsVisible(BrainActionContext context)
        {
            return true;
        }

        public override bool ShowToolbarItemIcon => false;

        public override bool ShowToolbarItemText => false;
    }

    [BrainActionInfo("Attachment.ShowInFolder")]
    public class ShowInFolder : AttachmentAction
    {
        public override bool IsEnabled(BrainActionContext context)
        {
            return IsLocalAttachment && SelectedAttachments.Count == 1;
        }

        public override bool IsVisible(BrainActionContext context)
        {
            return IsLocalAttachment;
        }

        /// <summary>
        /// The tooltip joins two decoded parts with Separator, and uses a different pair while the
        /// file browser is shown.
        /// </summary>
        public override string ToolTipText
        {
            get
            {
                if (ApplicationViewState.IsFileBrowserShown)
                {
                    return Decode("H}tMF@Q\u0012", "%v\u0088æ\u0003") + Separator + Decode("â\u0089ª±", "\u00ADM\u001A¨\u0083?");
                }
                return Decode("", "^\u0006\r\u007Fh") + Separator + Decode("æ\u0097®\u00A0", "");
            }
        }

        protected override void Execute(BrainActionContext context)
        {
            Attachment attachment = SelectedAttachments[0];
            // The path is checked as both a file and a directory so that either kind of location
            // can be shown; the method returns right after.
            if (File.Exists(attachment.Location) || Directory.Exists(attachment.Location))
            {
                DesktopApp.Platform.ShowInFolder(attachment.Location);
                return;
            }
            DesktopApp.Dialogs.ShowMessage(Localizer.Localize(Decode("\u0089®¡ª\u0081\u0080\u008BÛ½p\u007FszHJK[Hm\u000C84:(\u0002\0=íüþó", "\u009BØ\u0095ºÝÆ"), 0, false), Localizer.Localize(Decode("uZ5>5<\u0007G1\u0003\näïû÷ÄÆÛ\u0098þ¥¥¼¶\u0094¨\u009E\u0090\u0092IbajIIIsU//", "´{±VK"), 1, false));
        }

        /// <summary>
        /// Uses the same XOR routine as the other actions: the first four key characters are
        /// summed, and the mask for position i is (sum + 7i) mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
