/*
 * Works out which attachment source the attachment commands act on, and whether a command may use
 * or change it. The source shown in the attachment preview takes precedence over the workspace
 * selection. Both checks report false in a read-only session, and the modify check also asks the
 * client for permission. GetAttachmentTarget turns an external file, external folder or web link
 * into the string and kind a caller opens.
 */
namespace WelreLio.Desktop.Commands
{
    using System;
    using WelreLio.Client;
    using WelreLio.Model;
    using WelreLio.Model.Attachments;

    public abstract class AttachmentCommand : AppCommand
    {
        public static IAttachmentSource CurrentAttachmentSource
        {
            get
            {
                // A preview source, when present, is used even if the workspace also has a
                // selection.
                if (AttachmentPreview.ActiveSource != null)
                {
                    return AttachmentPreview.ActiveSource;
                }
                else
                {
                    return Workspace.SelectedAttachmentSource;
                }
            }
        }

        public static bool HasAttachmentSource
        {
            get
            {
                // Read-only sessions report no source even while one is displayed, which also
                // makes CanModifyAttachmentSource false.
                if (Session.IsReadOnly)
                {
                    return false;
                }

                return AttachmentPreview.ActiveSource != null || Workspace.HasSelectedAttachmentSource;
            }
        }

        public static bool CanModifyAttachmentSource
        {
            get
            {
                // The && stops CurrentAttachmentSource from being read unless a source exists; the
                // cast throws if the workspace client is not a BrainClient.
                return HasAttachmentSource && ((BrainClient)Workspace.Client).CanModify(CurrentAttachmentSource.SourceType, CurrentAttachmentSource.Id);
            }
        }

        protected void GetAttachmentTarget(Attachment attachment, bool showInFolder, out string target, out AttachmentTargetKind targetKind)
        {
            target = "";
            targetKind = AttachmentTargetKind.File;
            if (attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalFolder)
            {
                target = attachment.Location;
                // Files and folders both yield their Location; only showInFolder decides the kind,
                // so a folder with showInFolder false still gets File.
                targetKind = showInFolder ? AttachmentTargetKind.Folder : AttachmentTargetKind.File;
                return;
            }

            if (attachment.Type == AttachmentType.WebLink)
            {
                target = attachment.Url;
                targetKind = AttachmentTargetKind.Url;
                return;
            }

            // Any attachment type other than the three handled above ends here, with the type's
            // name appended to the message.
            throw new Exception(Decode("", "\u00067ã\u00A0ÑÄ") + $"{attachment.Type}");
        }

        /// <summary>
        /// XORs each character with (seed + 7i) % 255, giving a mask from 0 to 254; seed is the
        /// first four key characters summed and truncated to a char, so the key needs at least four
        /// characters.
        /// </summary>
        private static string Decode(string text, string key)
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
