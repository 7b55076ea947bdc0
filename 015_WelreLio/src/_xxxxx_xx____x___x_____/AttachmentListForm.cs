/*
 * A dialog that shows a list control loaded from a given attachment source, with editing
 * optionally allowed. The constructor stores the source both in a static slot shared by all
 * instances and in its own field, then builds the layout. The list control gets a callback that
 * disposes this form, and its model is exposed once loading is done. On disposal, the static slot
 * is cleared only if it still holds this form's source.
 */
using Xwt;
using WelreLio.Common;
using WelreLio.Utils;
using WelreLio.Data;
using WelreLio._xx_x__xx____xx____xxxx__xx_x.xx_x___x_x__xxxxxx__x_x_x;
using WelreLio._x_xxxxx__x_x____x____x___xxx.xxx__xxxx_xxx_x_xx__.__x_xxx__x__x___xx_x__x___xx;
using WelreLio._xxxxx_xx___x__x___x_xx_.__xx_xxx_x_x___x__x;
using WelreLio._xxxx_xx___x___xxxx__xx_x_.__x___x___x__xx_x_x_x;
using WelreLio._xxxxxx_x_xx_x____x___x__x.__x_xxx_xx_xx_xxxx_x;
using WelreLio._xxxxx_xx_xxxx.x_x_x_x_____x_______xxx__xx;
using WelreLio._x_xxxxx__x_x____x____x___xxx.xxx__xxxx_xxx_x_xx__._xxxx__x___xx_____x_x_x_x;
using WelreLio._x_xxxxx__x_x____x____x___xxx.x_x_x_x_____x_______xxx__xx._xx_x_x_x__xxxx_xxx;
using WelreLio._xxxxx_x__x____xxxx_xxxxx.__x_xxx__x__x___xx_x__x___xx;
using WelreLio._xxx_x_x_x_xx_x_x___x__x.__x_x_x_x_x__x_x;
using WelreLio._x___xx_xx_x_x____x____x._xxxxx_xx_x____x__x_xx__x;
using WelreLio.___xx____xxx_xxx_x.x_x_x_x_____x_______xxx__xx;
using WelreLio._xx_x__xx____xx____xxxx__xx_x.__x___x___x__xx_x_x_x;
using System.Collections.Concurrent;
using CalsaVia.Data;
using CalsaVia;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class AttachmentListForm : ____xxx_xx___xxxxx__x
    {
        /// <summary>
        /// Static, so every instance shares one slot: constructing a second form overwrites it, and
        /// disposing the form that set it sets it to null for all of them.
        /// </summary>
        public static WelreLio.Core.Model.IAttachmentSource AttachmentSource;
        /// <summary>
        /// Remembers which source this instance put in the static slot, so disposal can tell
        /// whether a later form has replaced it.
        /// </summary>
        private WelreLio.Core.Model.IAttachmentSource ownSource;
        private _x_x_x__xx_xx_____xx__ owner;

        private WelreLio.___xxxx____x___x___xx_x_._____xxx__x_x____x___x_ context;
        private __xx__x________x_____ attachmentList;
        public WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x._xxxxxx_xxx_x__x_xxxx_x AttachmentModel;

        public AttachmentListForm(WelreLio.Core.Model.IAttachmentSource attachmentSource, WelreLio.___xxxx____x___x___xx_x_._____xxx__x_x____x___x_ context, _x_x_x__xx_xx_____xx__ owner, bool allowEditing) : base(owner)
        {
            // Must be set before Build runs, because Build loads the list from the static slot
            // rather than from the parameter.
            AttachmentSource = attachmentSource;
            ownSource = attachmentSource;
            this.context = context;
            this.owner = owner;
            Build(allowEditing);
        }
        private void Build(bool allowEditing)
        {
            Height = 400;
            Width = 500;
            Xwt.HBox box
            = new Xwt.HBox()
            {
                Margin = 10,
            };

            // The callback lets the list control close its host by disposing this form.
            attachmentList = new __xx__x________x_____(context, owner, () =>
                                                                                        {
                                                                                            Dispose();
                                                                                        });

            __xx__x________x_____._xx__x__xxxx_xx_xx____x_();

            attachmentList.__xxxxx_xxx_xx_x_x_xxxxx(AttachmentSource, allowEditing);

            // Read only after the list has been given the source, so it reflects that load.
            AttachmentModel = attachmentList.____x_x_xx___x___xxxx;

            box.PackStart(attachmentList, true, true);

            Content = box;
        }

        protected override void Dispose(bool disposing)
        {
            // Compares by reference. If form A opens and then form B, B's source replaces A's in
            // the slot. Disposing A then leaves the slot alone, and B keeps its source.
            if (object.ReferenceEquals(AttachmentSource, ownSource))
                AttachmentSource = null;

            base.Dispose(disposing);
        }
    }
}
