/*
 * Links a single folder to the active source. A folder dialog limited to one selection runs; on
 * confirmation, its Folder path is wrapped in a one-element array, prepared as an external item
 * and added with ProcessAsNew. The new attachments are shown in the panel when
 * SelectNewAttachments is set.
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
    [Action("Attachment.LinkToFolder")]
    public class LinkToFolderAction : AttachmentAction
    {
        public override bool CanExecute(ActionContext context)
        {
            return BrainAction.IsBrainOpen
                && AppState.CanModifyAttachments;
        }

        protected override void Execute(ActionContext context)
        {
            var dialog = new SelectFolderDialog(Localizer.Translate(Unscramble("çÄÜÍ¥©º\u0083µ\u0086\u009Dß¹dc YuMAeWy)!0>\u0010", "\u001B'^\u0004ê¿[!"), 0, false));
            // Multiselect stays off because only dialog.Folder, a single path, is read afterwards.
            dialog.Multiselect = false;

            var source = BrainAction.ActiveSource;
            if (dialog.Run())
            {
                // The same one-element array is passed both to PrepareItems and as the last
                // argument to AddAttachments, just as LinkToFileAction passes FileNames twice.
                var attachmentList = BrainAction.Attachments.AddAttachments(source, BrainAction.Attachments.PrepareItems(AttachmentLocation.External, new string[] { dialog.Folder }), ImportMode.ProcessAsNew, false, new string[] { dialog.Folder });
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
