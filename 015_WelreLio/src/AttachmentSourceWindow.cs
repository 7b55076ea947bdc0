/*
 * Shows an attachment-source editor control in a 500 by 400 window and publishes the edited source
 * through a static field while the window is open. The control gets a callback that disposes the
 * window, and disposal clears that field only if no newer window has replaced it.
 */
using WelreLio.IO.Document;
using WelreLio.Interfaces;
using WelreLio.Services;
using Xwt;
using WelreLio.XwtUi.Images;

namespace WelreLio
{
    public class AttachmentSourceWindow : CommonWindow
    {
        /// <summary>
        /// Shared by every instance, so the most recently constructed window's source is the one
        /// held here.
        /// </summary>
        public static IAttachmentSource AttachmentSourceToEdit;
        private IAttachmentSource ownSource;
        private Task task;
        private AttachmentSourceControl control;
        private AppModel appModel;
        public Command ApplyCommand;

        public AttachmentSourceWindow(IAttachmentSource attachmentSource, Task task, AppModel appModel, bool isEdit)
            : base(appModel)
        {
            AttachmentSourceToEdit = attachmentSource;
            ownSource = attachmentSource;
            this.task = task;
            this.appModel = appModel;
            Construct(isEdit);
        }

        private void Construct(bool isEdit)
        {
            this.Height = 400;
            this.Width = 500;

            var mainbox = new HBox() { Margin = 10 };
            // The callback lets the control close its own host window by disposing it.
            control = new AttachmentSourceControl(task, appModel, () => this.Dispose());
            AttachmentSourceControl.Construct();
            control.Initialize(AttachmentSourceToEdit, isEdit);
            ApplyCommand = control.ApplyCommand;

            mainbox.PackStart(control, true, true);
            Content = mainbox;
        }

        protected override void Dispose(bool disposing)
        {
            // The reference check keeps a newer window's source when an older window is closed
            // after the newer one opened.
            if (object.ReferenceEquals(AttachmentSourceToEdit, ownSource))
                AttachmentSourceToEdit = null;
            base.Dispose(disposing);
        }
    }
}
