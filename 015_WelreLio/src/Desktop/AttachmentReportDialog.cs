/*
 * Shows an attachment report panel in a 500 by 400 dialog owned by a brain window. The constructor
 * stores the source in a static field and an instance field, then builds the UI, where the panel
 * loads its report from the static field and Report copies it. Disposal clears the static field if
 * it still holds this dialog's source.
 */
using WelreLio.Desktop;
using WelreLio.Desktop.Attachments;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Model;

namespace WelreLio.Desktop
{
    public class AttachmentReportDialog : DialogBase
    {
        /// <summary>
        /// Each new dialog overwrites this static field, and BuildUi reads it right after the
        /// constructor sets it.
        /// </summary>
        public static IAttachmentSource AttachmentSource;
        /// <summary>
        /// Dispose compares this with the static field.
        /// </summary>
        private IAttachmentSource _ownSource;
        private Brain _brain;

        private AttachmentReportPanel _reportPanel;
        private BrainWindow _owner;

        public WelreLio.Desktop.Attachments.AttachmentReport Report;

        public AttachmentReportDialog(
            IAttachmentSource attachmentSource,
            Brain brain,
            BrainWindow owner,
            bool showAll
        )
            : base(owner)
        {
            AttachmentSource = attachmentSource;
            _ownSource = attachmentSource;
            _brain = brain;
            _owner = owner;
            BuildUi(showAll);
        }

        private
        void BuildUi(

            bool showAll

        )
        {
            Height = 400;
            Width = 500;

            var mainBox = new Xwt.HBox();
            mainBox.Margin = 10;

            // The panel gets a callback that disposes this dialog.
            AttachmentReportPanel reportPanel = new AttachmentReportPanel(_brain,
                _owner, () => { Dispose(); }
            );

            AttachmentReportPanel.EnsureResources();

            _reportPanel = reportPanel;

            // This must run before Report is read, because Report keeps whatever the panel holds
            // at that point.
            reportPanel.LoadReport(AttachmentSource, showAll);

            Report = reportPanel.Report;

            mainBox.PackStart(reportPanel, true, true);

            Content = mainBox;
        }

        protected override void Dispose(bool disposing)
        {
            // Clears the static source shared by every instance, but only while it still holds
            // this dialog's source.
            if (object.ReferenceEquals(AttachmentSource, _ownSource))
                AttachmentSource = null;
            base.Dispose(disposing);
        }


    }
}
