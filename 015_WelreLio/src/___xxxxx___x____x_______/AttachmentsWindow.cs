/*
 * Builds a 500 by 400 window that hosts an attachments panel for one source and target, and
 * exposes the panel's view through AttachmentView. The constructor records the source both in a
 * shared static field and per instance before building the content. The delegate handed to the
 * panel disposes the window, and disposal clears the static field.
 */
using WelreLio.___xxxxx___x____x_______.______xx___xxx__xx__xx;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
    public class AttachmentsWindow : __xx__x__x_x__xx_____xxx
    {
        /// <summary>
        /// Shared by every window of this type, so constructing another window overwrites it.
        /// </summary>
        public static WelreLio.Core.Model.IAttachmentSource CurrentAttachmentSource;
        private WelreLio.Core.Model.IAttachmentSource ownSource;
        private WelreLio.__xxx_x__xxx_x____x_x___.__x_xx_x______x__x_x__x_ attachmentTarget;
        private _x__xx__xxx_x_xxx___x_x_ attachmentsPanel;
        private _xx______x_xx__xxx__x_xx parentWindow;
        public _x__x__xx_xxxx___xx_xx AttachmentView;
        public AttachmentsWindow(WelreLio.Core.Model.IAttachmentSource attachmentSource, WelreLio.__xxx_x__xxx_x____x_x___.__x_xx_x______x__x_x__x_ target, _xx______x_xx__xxx__x_xx parent, bool expanded)
            : base(parent)
        {
            // Must be set before BuildContent, which passes the static field to the panel rather
            // than ownSource.
            CurrentAttachmentSource = attachmentSource;
            // Kept per instance so Dispose can tell whether the static field still holds this
            // window's source.
            ownSource = attachmentSource;
            attachmentTarget = target;
            parentWindow = parent;
            BuildContent(expanded);
        }

        private void BuildContent(bool expanded)
        {
            Height = 400;
            Width = 500;
            var contentBox = new HBox()
            {
                Margin = 10
            };
            // The delegate disposes this window when the panel invokes it.
            attachmentsPanel = new _x__xx__xxx_x_xxx___x_x_(attachmentTarget, parentWindow, delegate
            {
                this.Dispose();
            });
            _x__xx__xxx_x_xxx___x_x_._xx_xx_x_xx__xx____xx__();
            attachmentsPanel._x__x_x___xx___xxxxxxxx(CurrentAttachmentSource, expanded);
            AttachmentView = attachmentsPanel.___xxxxx____xxx_xx_____;
            contentBox.PackStart(attachmentsPanel, hexpand: true, vexpand: true);
            Content = contentBox;
        }

        protected override void Dispose(bool disposing)
        {
            // Clears the shared static source on dispose, whether from the panel's close
            // request or an explicit Dispose, but only while it still holds this window's source.
            if (object.ReferenceEquals(CurrentAttachmentSource, ownSource))
                CurrentAttachmentSource = null;
            base.Dispose(disposing);
        }
    }
}
