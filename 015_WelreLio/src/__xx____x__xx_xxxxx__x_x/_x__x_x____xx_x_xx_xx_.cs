/*
 * Holds a few small desktop-side types: a run-state enum, a clipboard helper for attachments, an
 * activation preventer tied to note generation, a class-only identifier attribute and a wrapper
 * around an item. The clipboard helper remembers whether the last operation was a cut or a copy.
 * Copy and Cut pass the attachments on after filtering them, and Paste or PasteTo asks the
 * attachment service to transfer one attachment. After a cut, a successful paste also removes the
 * source. Because isCut is set only by Copy and Cut, one of them must run before a paste for cut
 * behaviour to apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using AttachmentType = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x;
using AttachmentLocation = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx____x___x__xxxxxxx;
using AttachmentOwner = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__;
using IAttachmentSource = WelreLio.Core.Model.IAttachmentSource;
using TransferMode = WelreLio._xx__x_x_x_x__x___x__xxx._xxxxxxx_x_xx_xx____x__;
using WelreLio.Client;

namespace WelreLio.__xx____x__xx_xxxxx__x_x {
    public partial class DesktopApplication : IAllowProProvider {
        /// <summary>
        /// Each state has an explicit integer value, from 0 for NotStarted to 3 for Exiting.
        /// </summary>
        public enum RunState : int {
            NotStarted = 0,
            Starting = 1,
            Running = 2,
            Exiting = 3,
        }
    }

    public class AttachmentClipboard {
        /// <summary>
        /// Starts false and keeps the value set by the most recent Copy or Cut; the paste methods
        /// and ClearIfCut read it.
        /// </summary>
        private bool isCut;

        private void PutOnClipboard(List<__xx_x__xxxxx_xx___x_x_> attachments) {
            // Only internal or external files and directories and external URLs get through;
            // attachments of any other type are dropped before the list is passed on.
            DesktopApplication.__xxx__x_xx____x__x_x__x.__x___xxx___xx_xxx(attachments.Where(attachment => attachment._xxx___x____xxxxxx____x_ == AttachmentType.InternalFile || attachment._xxx___x____xxxxxx____x_ == AttachmentType.ExternalFile || attachment._xxx___x____xxxxxx____x_ == AttachmentType.InternalDirectory || attachment._xxx___x____xxxxxx____x_ == AttachmentType.ExternalDirectory || attachment._xxx___x____xxxxxx____x_ == AttachmentType.ExternalUrl).ToList());
        }

        public void Copy(List<__xx_x__xxxxx_xx___x_x_> attachments) {
            isCut = false;
            PutOnClipboard(attachments);
        }

        public void Cut(List<__xx_x__xxxxx_xx___x_x_> attachments) {
            isCut = true;
            PutOnClipboard(attachments);
        }

        /// <summary>
        /// After a copy the clipboard contents stay, so they can be pasted more than once; after a
        /// cut they are cleared through Xwt.
        /// </summary>
        public void ClearIfCut() {
            if (isCut) {
                Xwt.Clipboard.Clear();
            }
        }

        public void Paste(__xx_x__xxxxx_xx___x_x_ attachment) {
            _xxxx__xx_xx___x__x_xxx service = _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x;
            AttachmentLocation location;
            // External URLs, files and directories count as External, and every other type counts
            // as Internal.
            if (attachment._xxx___x____xxxxxx____x_ == AttachmentType.ExternalUrl || attachment._xxx___x____xxxxxx____x_ == AttachmentType.ExternalFile || attachment._xxx___x____xxxxxx____x_ == AttachmentType.ExternalDirectory) {
                location = AttachmentLocation.External;
            } else {
                location = AttachmentLocation.Internal;
            }
            // The cast throws InvalidCastException if the owner is not an AttachmentOwner.
            bool isSameBrain = ((AttachmentOwner)attachment.__xxx____x__xxxx_xxxx_xx).BrainId == _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__x__x_xx_xx____xx__xx_;
            // The transfer uses Clipboard mode, and the attachment's identifier goes into both the
            // location argument and the trailing array.
            _x__x_x___xx_xx_x__x_ result = service.__x_xx___xx_xx_x_xx_x__(_xxxx__xx_xx___x__x_xxx._xxx_xxx_xx_xx_____x(location, new string[] { attachment._____x_xxxxxx_xxxxx_xx_ }), TransferMode.Clipboard, false, isSameBrain, new string[] { attachment._____x_xxxxxx_xxxxx_xx_ });
            // The source is removed only when the result reports success, at least one attachment
            // came back and the last operation was a cut.
            if (result._x__xxx__x__xxx___xxx__x() && result.Data.Attachments.Count > 0 && isCut) {
                _x____xxxx_xx______xx_xx._xx____x_xxxx_____xxx_xx(attachment._____x_xxxxxx_xxxxx_xx_);
                __xxxxxx___x___xxx_x___.__x_x_x__x_____x_x_x___(attachment._____x_xxxxxx_xxxxx_xx_);
                service.__x_x__xxx__xxx_xx__x(attachment.____x_xx_xxxxxxxxx_x_xx_, true);
            }
        }

        public _x__x_x___xx_xx_x__x_ PasteTo(IAttachmentSource target, __xx_x__xxxxx_xx___x_x_ attachment) {
            _xxxx__xx_xx___x__x_xxx service = _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x;
            AttachmentLocation location;
            if (attachment._xxx___x____xxxxxx____x_ == AttachmentType.ExternalUrl || attachment._xxx___x____xxxxxx____x_ == AttachmentType.ExternalFile || attachment._xxx___x____xxxxxx____x_ == AttachmentType.ExternalDirectory) {
                location = AttachmentLocation.External;
            } else {
                location = AttachmentLocation.Internal;
            }
            // Unlike Paste, welrelio comparison here uses the given target's BrainId.
            bool isSameBrain = ((AttachmentOwner)attachment.__xxx____x__xxxx_xxxx_xx).BrainId == target.BrainId;
            // Unlike Paste, this uses Default mode with the given target and returns the result to
            // the caller; after a cut only the service's removal call runs.
            _x__x_x___xx_xx_x__x_ result = service._xxx__x_x__x__xx__x_(target, _xxxx__xx_xx___x__x_xxx._xxx_xxx_xx_xx_____x(location, new string[] { attachment._____x_xxxxxx_xxxxx_xx_ }), TransferMode.Default, isSameBrain, new string[] { attachment._____x_xxxxxx_xxxxx_xx_ });
            if (result._x__xxx__x__xxx___xxx__x() && result.Data.Attachments.Count > 0 && isCut) {
                service.__x_x__xxx__xxx_xx__x(attachment.____x_xx_xxxxxxxxx_x_xx_, true);
            }
            return result;
        }
    }

    public class NoteGenerationActivationPreventer : IActivationPreventer {
        public bool Prevent() {
            // Returns true while generation is running or awaiting confirmation, even when the
            // null-conditional chain below skips its call.
            if (_x__xx_x____x_xx_xx_xx_.IsNoteGenerationInProgress || _x__xx_x____x_xx_xx_xx_.IsNoteGenerationPendingConfirmation) {
                _x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____?._xx_x_x__x_x__x_x__x_x?.__xxxx____xx_x_xx_xx____?.____xxxx_xx__xx__x_xx__();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The attribute is limited to classes, and Identifier can be set only through the constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IdentifierAttribute : Attribute {
        public string Identifier {
            get;
            private set;
        }

        public IdentifierAttribute(string identifier) {
            Identifier = identifier;
        }
    }

    /// <summary>
    /// Item has a public setter, so the wrapped value can be replaced without creating a new
    /// container.
    /// </summary>
    public class ItemContainer {

        public __xx__xx__x_x_xxx_xx____ Item {
            get;
            set;
        }

        public ItemContainer(__xx__xx__x_x_xxx_xx____ item) {
            Item = item;
        }
    }
}
