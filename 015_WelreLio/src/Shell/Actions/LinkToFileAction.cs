/*
 * Links existing files to the active source. A multi-select open-file dialog runs; if it is
 * confirmed, the chosen paths are prepared as external items and added with ProcessAsNew. The
 * panel then shows them when the preference to select new attachments is on.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Storage;
using WelreLio.Windows;
using WelreLio.Interface;
using Xwt;
using WelreLio.Dialogs;

namespace WelreLio.Shell.Actions
{
    [Action("Attachment.LinkToFile")]
    public class LinkToFileAction : AttachmentAction
    {
        public override bool CanExecute(ActionContext context)
        {
            return BrainAction.IsBrainOpen
                && AppState.CanModifyAttachments;
        }

        protected override void Execute(ActionContext context)
        {
            var dialog = new OpenFileDialog(Localizer.Translate(Unscramble("1\u0016îóëûèõÃÔÏ\u0091\u0087©°õ®\u0080\u009E\u009CªiK}wG", ""), 0, false));
            dialog.Multiselect = true;

            // The source is captured before the dialog runs, so the attachments go to the source
            // that was active when the action began, with no null fallback unlike the text-input
            // actions.
            var source = BrainAction.ActiveSource;
            // Nothing is added unless Run returns true.
            if (dialog.Run())
            {
                var attachmentList = BrainAction.Attachments.AddAttachments(source, BrainAction.Attachments.PrepareItems(AttachmentLocation.External, dialog.FileNames), ImportMode.ProcessAsNew, false, dialog.FileNames);
                if (AppState.Preferences.SelectNewAttachments)
                    BrainAction.AttachmentPanel.Show(attachmentList);
            }
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
