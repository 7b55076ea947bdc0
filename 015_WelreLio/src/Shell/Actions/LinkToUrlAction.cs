/*
 * Adds a web address as an external attachment. A text input dialog centred on the pointer takes
 * the text. Its callback trims it, ignores empty input and normalizes it with
 * AttachmentAction.NormalizeUrl, logging a warning and stopping if it is still not a valid URL.
 * Otherwise it adds it with ProcessAsNew to the source captured when the action ran, or the
 * current active source if that was null.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Storage;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;
using WelreLio.Windows;
using WelreLio.Interface;
using Xwt;
using WelreLio.Dialogs;

namespace WelreLio.Shell.Actions
{
    [Action("Attachment.LinkToUrl")]
    public class LinkToUrlAction : AttachmentAction
    {
        public override bool CanExecute(ActionContext context)
        {
            // Because && binds tighter than ||, this reads as (brain open and attachments
            // modifiable) or (the active source has no attachments), so the second half alone can
            // enable the action.
            return BrainAction.IsBrainOpen
                && AppState.CanModifyAttachments
                || !HasAttachments;
        }

        protected override void Execute(ActionContext context)
        {
            var source = BrainAction.ActiveSource;

            var dialog = new TextInputDialog(DesktopApp.CurrentBrain, url =>
            {
                url = url.Trim();
                if (url.Length == 0)
                    return;

                url = AttachmentAction.NormalizeUrl(url);

                // NormalizeUrl may prepend prefixes, so validity is checked again on its result; a
                // failure logs the URL as a warning and adds nothing.
                if (!UrlHelper.IsValidUrl(url, false))
                {
                    Log.Warning(LogFormat.Format(Unscramble("", "êì\u0013ì§\nèg+²é"), new object[] { url }), 174);
                    return;
                }

                var target = source ?? BrainAction.ActiveSource;
                var attachmentList = BrainAction.Attachments.AddAttachments(target, BrainAction.Attachments.PrepareItems(AttachmentLocation.External, new string[] { url }), ImportMode.ProcessAsNew, false, new string[] { url });

                if (AppState.Preferences.SelectNewAttachments)
                    BrainAction.AttachmentPanel.Show(attachmentList);

            }, "", Localizer.Translate(Unscramble("mZR7/?,\t\u000F\u0008\u0003UÇçäòìðÞßê\u00AD©¬³µ\u008B\u0087\u0096\u009Cs", "Ú\u0089Á\u0008ìbÕ("), 0, false), 1024);
            var position = Desktop.MouseLocation;
            position.X -= dialog.Width / 2.0;
            position.Y -= dialog.Height / 2.0;
            dialog.Location = position;
            dialog.Show();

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
