/*
 * Handles the clipboard for attachments. One of two store methods sets _isCut, then passes a
 * filtered list to a static member. A clear method empties the Xwt clipboard only after a cut. Two
 * paste-style methods choose a category from the attachment kind, compare brain ids and call the
 * attachment service. If the result passes its check, returned attachments and a cut happened,
 * they call the service again on the source attachment. A store method should run first, because
 * every other method reads the flag it sets.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class __x__x_xxxx_x___x_xxxx__
    {
        /// <summary>
        /// Read by the clear method and both paste-style methods. It stays false until a store
        /// method runs, so those methods treat the state as not cut.
        /// </summary>
        private bool _isCut;

        private void StoreAttachments(List<___xxxx____xx__x____x_x_> attachments)
        {
            // Only the DraggableImage, Picture, File, Drawing and Lined kinds pass the filter. An
            // empty list, or one with no matching kinds, is still passed on as an empty list.
            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__xxx_x_xx_xxxxx_x_____x(attachments.Where(attachment => attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.DraggableImage || attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Picture || attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.File || attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Drawing || attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Lined).ToList());
        }

        public void _xx___x_xxxx_x__xx_xxxx(List<___xxxx____xx__x____x_x_> attachments)
        {
            _isCut = false;
            StoreAttachments(attachments);
        }

        public void ____x_x____xx___xxxxx__x(List<___xxxx____xx__x____x_x_> attachments)
        {
            // Because the flag is true, a later successful paste-style call goes on to its
            // follow-up step on the source attachment.
            _isCut = true;
            StoreAttachments(attachments);
        }

        public void __x_x___xxxx_xxxxxx__xx()
        {
            // After a non-cut store, the clipboard is left untouched.
            if (_isCut)
            {
                Clipboard.Clear();
            }
        }

        public void __xxxx__xx__xx_xxx_xx__(___xxxx____xx__x____x_x_ attachment)
        {
            __xxxxx_xxx__x_x_xxx_xxx attachmentService = __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___;
            __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x attachmentKind;
            // Lined, Picture and Drawing map to the File category. Every other kind, including
            // File and DraggableImage, maps to Picture.
            if (attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Lined || attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Picture || attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Drawing)
            {
                attachmentKind = __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.File;
            }
            else
            {
                attachmentKind = __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.Picture;
            }
            // The owner is cast, so an owner of a different type throws InvalidCastException. The
            // flag is true when its BrainId equals the one held by a static member.
            bool sameBrain = ((__x_xxxxxx_xxxx___x___.__x_x_x____xxx_x__xx__)attachment.__xxx_xxxxxx_x__x___xx_x).BrainId == __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_.__xx__x_xxx_x_xx___xx__;
            // The single attachment id is passed twice: once inside the built request and once as
            // a separate array. The call also uses Paste mode and a false flag.
            _x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx result = attachmentService._x__xxxx__x_x_xxx_xxxx__(__xxxxx_xxx__x_x_xxx_xxx.__xx__xxxx__x__xxx___xx(attachmentKind, new[] { attachment.___x___xxxx_xxx___x_x___ }), _x_xxxx_x__xx_x__x_xxxx_.Paste, false, sameBrain, new[] { attachment.___x___xxxx_xxx___x_x___ });
            // All three conditions must hold. Otherwise the source attachment is left alone.
            if (((_x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>)result)._x_xx_x__xx_xxx__xx_x() && result.Data.Attachments.Count > 0 && _isCut)
            {
                // Two static calls take the attachment id before the service is called with the
                // attachment's other key and true.
                ___x____x_xx_x_xx_x__._xx_______xx__xx_x_x_xx_(attachment.___x___xxxx_xxx___x_x___);
                ____x__xx__xxx_x_xx__._x____x_xx_x_x_xxx_x_x_(attachment.___x___xxxx_xxx___x_x___);
                attachmentService.___x___xx_x_x____x__xx__(attachment._x_x__x__x_xx___xx_x_xx_, true);
            }
        }

        public _x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx __xx_xxxxx_x_x_xxx_x___(__x_xxxxxx_xxxx___x___.IAttachmentSource source, ___xxxx____xx__x____x_x_ attachment)
        {
            __xxxxx_xxx__x_x_xxx_xxx attachmentService = __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___;
            __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x attachmentKind;
            if (attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Lined || attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Picture || attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Drawing)
            {
                attachmentKind = __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.File;
            }
            else
            {
                attachmentKind = __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.Picture;
            }
            // Unlike the previous method, the comparison uses the BrainId of the given source
            // instead of a static value.
            bool sameBrain = ((__x_xxxxxx_xxxx___x___.__x_x_x____xxx_x__xx__)attachment.__xxx_xxxxxx_x__x___xx_x).BrainId == source.BrainId;
            // This calls a different service method that takes the source first and uses Default
            // mode.
            _x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx result = attachmentService._xxxx_xxxx_x______x(source, __xxxxx_xxx__x_x_xxx_xxx.__xx__xxxx__x__xxx___xx(attachmentKind, new[] { attachment.___x___xxxx_xxx___x_x___ }), _x_xxxx_x__xx_x__x_xxxx_.Default, sameBrain, new[] { attachment.___x___xxxx_xxx___x_x___ });
            if (((_x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>)result)._x_xx_x__xx_xxx__xx_x() && result.Data.Attachments.Count > 0 && _isCut)
            {
                // Only the service call runs here. The two static calls of the previous method are
                // not made.
                attachmentService.___x___xx_x_x____x__xx__(attachment._x_x__x__x_xx___xx_x_xx_, true);
            }
            // The result is returned whether or not it passed its check, so callers must check it
            // themselves.
            return result;
        }
    }
}
