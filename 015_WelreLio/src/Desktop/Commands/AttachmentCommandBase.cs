/*
 * Works out which attachment the attachment commands act on and how to open it.
 * CurrentAttachmentSource uses AttachmentContext.OverrideSource when one is set and otherwise the
 * application's selected attachment source. HasAttachmentSource gates IsAttachmentStored, which
 * then asks the attachment store about that source's location and id. GetAttachmentToOpen turns an
 * attachment item into a path or URL plus an open type, and throws for kinds it does not handle.
 */
using System;
using WelreLio.Data;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands
{
    public abstract class AttachmentCommandBase : CommandBase
    {
        /// <summary>
        /// An override source set on AttachmentContext always wins over the user's selection, so
        /// commands run against the override even if a different attachment is selected.
        /// </summary>
        public static IAttachmentSource CurrentAttachmentSource
        {
            get
            {
                if (AttachmentContext.OverrideSource != null)
                {
                    return AttachmentContext.OverrideSource;
                }
                return AppState.SelectedAttachmentSource;
            }
        }

        /// <summary>
        /// Restricted mode reports no source even when an override is set, so anything gated on
        /// this property stays off in that mode.
        /// </summary>
        public static bool HasAttachmentSource
        {
            get
            {
                if (AppMode.IsRestricted)
                {
                    return false;
                }
                return AttachmentContext.OverrideSource != null || AppState.HasSelectedAttachment;
            }
        }

        /// <summary>
        /// The &amp;&amp; short-circuit means the store is only queried when a source is available
        /// and the mode is not restricted.
        /// </summary>
        public static bool IsAttachmentStored => HasAttachmentSource && ((IAttachmentStore)AppState.AttachmentStore).ContainsAttachment(CurrentAttachmentSource.Location, CurrentAttachmentSource.Id);

        /// <summary>
        /// Both out values are always assigned before any return, so callers can read them after a
        /// normal return.
        /// </summary>
        protected void GetAttachmentToOpen(AttachmentItem manager, bool forVideo, out string image, out AttachmentOpenType attachmentToOpen_type)
        {
            image = "";
            attachmentToOpen_type = AttachmentOpenType.File;

            if (manager.Kind == AttachmentKind.LocalFile || manager.Kind == AttachmentKind.ManagedFile)
            {
                image = manager.FilePath;
                // Local and managed files share the same path; forVideo alone decides whether they
                // open as Media or as File.
                attachmentToOpen_type = forVideo ? AttachmentOpenType.Media : AttachmentOpenType.File;
                return;
            }
            if (manager.Kind == AttachmentKind.WebLink)
            {
                image = manager.Url;
                attachmentToOpen_type = AttachmentOpenType.Web;
                return;
            }
            // Any other kind throws, and the message ends with the kind's name so the unsupported
            // value can be identified.
            throw new Exception(DecodeString("ژھࡊदछݹप࡭", "×'\u0007\u0088íj") + $"{manager.Kind}");
        }

        /// <summary>
        /// Each character is XORed with (sum of the first four key characters + 7 × index) mod 255,
        /// so the key needs at least four characters; here it has six.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)(c + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
