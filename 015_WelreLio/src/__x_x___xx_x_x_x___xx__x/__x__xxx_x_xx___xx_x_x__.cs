/*
 * Tracks whether attachments were last copied or cut, and runs pastes that respect that choice.
 * Copy and cut set one shared flag, then pass a filtered list to a static clipboard helper. The
 * clear method and both paste methods read that flag later. Each paste method picks a location and
 * a same-brain flag for one attachment and asks the current attachment manager to paste it. When a
 * cut paste returns at least one attachment, it makes follow-up calls on the source attachment.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxxxxxx_x__xxx_x__xx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class __x__xxx_x_xx___xx_x_x__
    {
        /// <summary>
        /// Set only by the two placing methods. It stays as set until the next copy or cut, so
        /// every paste in between takes the same branch.
        /// </summary>
        private bool _isCut;

        /// <summary>
        /// Keeps only internal or external files and directories and external URLs. Any other kind
        /// is dropped, and an empty list is still passed on.
        /// </summary>
        private void PlaceOnClipboard(List<__x_x_____xxxxxx_x_xx___> attachments)
        {
            __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.__xx__xx____xxxxxx_xxxx(attachments.Where(attachment =>
                attachment.__x___x___x_xxxx_xxx_xx_ == _x_xx__x_xxxx__x_xxxxx_x.InternalFile
                || attachment.__x___x___x_xxxx_xxx_xx_ == _x_xx__x_xxxx__x_xxxxx_x.ExternalFile
                || attachment.__x___x___x_xxxx_xxx_xx_ == _x_xx__x_xxxx__x_xxxxx_x.InternalDirectory
                || attachment.__x___x___x_xxxx_xxx_xx_ == _x_xx__x_xxxx__x_xxxxx_x.ExternalDirectory
                || attachment.__x___x___x_xxxx_xxx_xx_ == _x_xx__x_xxxx__x_xxxxx_x.ExternalUrl).ToList());
        }

        /// <summary>
        /// Clears the flag first, so later pastes skip the follow-up calls on the source.
        /// </summary>
        public void __x_x_xxx___xx____xxx__(List<__x_x_____xxxxxx_x_xx___> attachments)
        {
            _isCut = false;
            PlaceOnClipboard(attachments);
        }

        /// <summary>
        /// The flag must be set before placing so that later pastes run their follow-up branch.
        /// </summary>
        public void __xx_x_xx_x_xx_x_xx_x_x(List<__x_x_____xxxxxx_x_xx___> attachments)
        {
            _isCut = true;
            PlaceOnClipboard(attachments);
        }

        /// <summary>
        /// Empties the Xwt clipboard only after a cut. After a copy the contents stay available.
        /// </summary>
        public void _x_xxx__x____xxxx___x__x()
        {
            if (_isCut)
            {
                Clipboard.Clear();
            }
        }

        public void _x__x____x_xxxxxxxxx(__x_x_____xxxxxx_x_xx___ attachment)
        {
            ____x_____xx_x_x_xx___xx attachmentManager = __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx;
            // External URL, file and directory map to External. Every other kind, such as an
            // internal file or directory, maps to Internal.
            _x_xxxxxx____xx____xxx__ location = (attachment.__x___x___x_xxxx_xxx_xx_ != _x_xx__x_xxxx__x_xxxxx_x.ExternalUrl 
                && attachment.__x___x___x_xxxx_xxx_xx_ != _x_xx__x_xxxx__x_xxxxx_x.ExternalFile 
                && attachment.__x___x___x_xxxx_xxx_xx_ != _x_xx__x_xxxx__x_xxxxx_x.ExternalDirectory) 
                    ? _x_xxxxxx____xx____xxx__.Internal 
                    : _x_xxxxxx____xx____xxx__.External;
            // Throws InvalidCastException if the referenced object is not of the cast type, and
            // NullReferenceException if it is null.
            bool isSameBrain = ((_xx___x_x_x_x__xx_xx____) 
                attachment._x_xx__x_x_xx__xxxx__xx_).BrainId == __xx__x_xx_x_xx_xx_x__x_.__x___xxx___xx__xx______._x___x_x___x__xx______; 
            ___x__xx_xx__xx_x_x_x__ result = attachmentManager._x__x__x_x_xxxx_xx___x_(
                ____x_____xx_x_x_xx___xx.__xx_xx__xx_xxx_x__x_xx_(location, new string[]
                {
                    attachment.________x_x____xx_xx_xx
                }), 
                ___xxxxx____xx_x__xx_xx_.Paste, false, isSameBrain, new string[]
                {
                    attachment.________x_x____xx_xx_xx
                });
            // All three must hold: the result's check passes, at least one attachment came back,
            // and the last operation was a cut.
            if (((_xxx__x__x_x_xxxx_x__x<___x__xx_xx__xx_x_x_x__>)result)._x___xxx_x_x__x_x_x__x_() && result.Data.Attachments.Count > 0 && _isCut) 
            { 
                // Two static calls receive the same string given to the paste, then the manager is
                // called with the attachment's other field and true.
                __xxxxxx___xx__xx__xxxx.__xx_x____x_xx_x___(attachment.________x_x____xx_xx_xx); 
                _x_____x_xxx_x__x__xxxx_._____x____xxxxxx____x(attachment.________x_x____xx_xx_xx); 
                attachmentManager._____xxxxxxx__x_x__x__x(attachment._xxx_x_x_x___x__xx_xxx_x, true); 
            } 
        }

        /// <summary>
        /// Works like the paste above, with three differences: it compares against source.BrainId,
        /// uses Default instead of Paste, and returns the result. A successful cut runs only the
        /// manager call.
        /// </summary>
        public ___x__xx_xx__xx_x_x_x__ ___x__x_xxxxx__xxx__(IAttachmentSource source, __x_x_____xxxxxx_x_xx___ attachment)
        {
            ____x_____xx_x_x_xx___xx attachmentManager = __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx;
            _x_xxxxxx____xx____xxx__ location = (attachment.__x___x___x_xxxx_xxx_xx_ != _x_xx__x_xxxx__x_xxxxx_x.ExternalUrl 
                && attachment.__x___x___x_xxxx_xxx_xx_ != _x_xx__x_xxxx__x_xxxxx_x.ExternalFile 
                && attachment.__x___x___x_xxxx_xxx_xx_ != _x_xx__x_xxxx__x_xxxxx_x.ExternalDirectory) 
                    ? _x_xxxxxx____xx____xxx__.Internal 
                    : _x_xxxxxx____xx____xxx__.External;
            bool isSameBrain = ((_xx___x_x_x_x__xx_xx____) 
                attachment._x_xx__x_x_xx__xxxx__xx_).BrainId == source.BrainId;
            ___x__xx_xx__xx_x_x_x__ result = attachmentManager.___xxx_xxxx_xx_x__x_xxx_(
                source, 
                ____x_____xx_x_x_xx___xx.__xx_xx__xx_xxx_x__x_xx_(location, new string[]
                {
                    attachment.________x_x____xx_xx_xx
                }), 
                ___xxxxx____xx_x__xx_xx_.Default, isSameBrain, new string[]
                {
                    attachment.________x_x____xx_xx_xx
                });
            if (((_xxx__x__x_x_xxxx_x__x<___x__xx_xx__xx_x_x_x__>)result)._x___xxx_x_x__x_x_x__x_() && result.Data.Attachments.Count > 0 && _isCut) 
            { 
                attachmentManager._____xxxxxxx__x_x__x__x(attachment._xxx_x_x_x___x__xx_xxx_x, true); 
            } 
            return result;
        }
    }
}
