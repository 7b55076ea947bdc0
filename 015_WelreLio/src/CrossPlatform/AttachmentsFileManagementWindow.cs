/*
 * Shows a 500 by 400 window wrapping an attachments management panel. The constructor stores the
 * source both in the static field and per instance, then builds the layout. The panel is given a
 * callback that disposes the window, and the panel's file list is exposed as FileList.
 */
using WelreLio.Model.Attachments;
using WelreLio.Session;
using WelreLio.CrossPlatform.Attachments;
using Xwt;

namespace WelreLio.CrossPlatform {
    public class AttachmentsFileManagementWindow : BaseWindow {
        public static IAttachmentSource AttachmentSource;
        private IAttachmentSource ownSource;
      
        private BrainSession session;

        private AttachmentsFileManagementPanel panel;

        private ViewHost viewHost;

        public AttachmentsFileList FileList;

        public AttachmentsFileManagementWindow(IAttachmentSource attachmentSource, BrainSession session,
            ViewHost viewHost,
            bool readOnly) : base(viewHost) {
            // AttachmentSource is static, so every instance shares it; opening a second window
            // replaces the source the first one sees, and disposing a window clears it only while it
            // holds that window's.
            AttachmentSource = attachmentSource;
            // Kept per instance so Dispose can tell whether a later window has replaced the static
            // source.
            ownSource = attachmentSource;
            this.session = session;
            this.viewHost = viewHost;
            BuildLayout(readOnly);
        }

        private void BuildLayout(bool readOnly) {
            this.Height = 400;
            this.Width = 500;
            var box = new HBox() {
                Margin = 10
            };

            // The callback lets the panel close this window by disposing it.
            panel = new AttachmentsFileManagementPanel(session, viewHost, () => { this.Dispose(); });
            AttachmentsFileManagementPanel.Initialize();
            // Reads the static field, which still holds this window's source because the
            // constructor set it just before.
            panel.LoadAttachments(AttachmentSource, readOnly);
            FileList = panel.FileList;

            box.PackStart(panel, true, true);

            this.Content = box;
        }

        protected override void Dispose(bool disposing) {
            // This is a reference comparison, so a source installed by a newer window is left in
            // place.
            if (object.ReferenceEquals(AttachmentSource, ownSource))
                AttachmentSource = null;
            base.Dispose(disposing);
        }
    }
}
