/*
 * Shows a 500 by 400 dialog whose content is an attachments panel, given a margin of 10. The
 * constructor records the source in a static field and then builds the layout, and the panel reads
 * the source from that field. Dispose clears the static field only when it still holds this
 * dialog's source.
 */
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
    public class AttachmentsDialog:_xx_x___xxx_xx_x_x_xx__x
    {
        /// <summary>
        /// Static, so only one source is recorded for all instances; it is set on construction and
        /// cleared when the instance that set it is disposed.
        /// </summary>
        public static _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.IAttachmentSource CurrentAttachmentSource;
        /// <summary>
        /// Lets Dispose tell whether a later dialog has replaced the static source.
        /// </summary>
        private _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.IAttachmentSource ownSource;
        private __x__x_xx____x______x_x_.__x_x___x__x_x___xx____ context;
        private ___xx_xxx_x___x_x_______ attachmentsPanel;
        private _xx_x_x_x__xx__xxx_xx_ owner;
        public _x_____x__xxxxx_x___x._xxxxxxx__x_xxx__x_xxxx AttachmentView;
        public AttachmentsDialog(_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.IAttachmentSource source, __x__x_xx____x______x_x_.__x_x___x__x_x___xx____ context, _xx_x_x_x__xx__xxx_xx_ owner, bool showAll):base(owner)
        {
            CurrentAttachmentSource=source;
            ownSource=source;
            this.context=context;
            this.owner=owner;
            BuildLayout(showAll);
        }
        private void BuildLayout(bool showAll)
        {
            Height=400;
            Width=500;

            var hbox=new HBox();
            hbox.Margin=10;
            // The callback disposes this dialog, so the panel can close it.
            attachmentsPanel=new ___xx_xxx_x___x_x_______(context,owner, ()=>Dispose());
            ___xx_xxx_x___x_x_______.__xxxx___xx__x_x_xx__xx();
            // Relies on the constructor setting CurrentAttachmentSource before calling
            // BuildLayout.
            attachmentsPanel.____xxx___xx________xxx(CurrentAttachmentSource,showAll);
            AttachmentView=attachmentsPanel._xx__xx__xx___xx_x__x_;
            hbox.PackStart(attachmentsPanel,true,true);
            Content=hbox;
        }

        protected override void Dispose(bool disposing)
        {
            // Compares by reference, so a newer dialog's source is left in place.
            if (object.ReferenceEquals(CurrentAttachmentSource, ownSource))
                CurrentAttachmentSource = null;
            base.Dispose(disposing);
        }
    }
}
