using Xwt;
using WelreLio.Core.Attachments;

namespace WelreLio.Notes
{
	public partial class AttachmentDialog : ModalWindow
	{
		/// <summary>
		/// Static, so a second open dialog replaces the source for every instance; disposing the
		/// dialog that set it clears it.
		/// </summary>
		public static IAttachmentSource CurrentSource;
		private IAttachmentSource ownSource;
		private WelreLio.Data.BrainContext brain;
		private AttachmentPanel attachmentPanel;
		private MainWindow owner;
		public WelreLio.Notes.AttachmentList.Entry Result;
		public AttachmentDialog(IAttachmentSource source, WelreLio.Data.BrainContext brain, MainWindow owner, bool editable) : base(owner)
		{
			CurrentSource = source;
			ownSource = source;
			this.brain = brain;
			this.owner = owner;
			InitializeComponents(editable);
		}

		private void InitializeComponents(bool editable)
		{
			base.Height = 400d;
			base.Width = 500d;
			Xwt.HBox box = new Xwt.HBox(){Margin = 10d};
			// The panel closes the dialog through this callback, which disposes the window.
			attachmentPanel = new AttachmentPanel(brain, owner, () => { Dispose(); });
			// The cache is reset before Load so the panel reads fresh entries.
			AttachmentPanel.ResetCache();
			attachmentPanel.Load(CurrentSource, editable);
			Result = attachmentPanel.SelectedEntry;
			box.PackStart(attachmentPanel, true, true);
			Content = box;
		}

		protected override void Dispose(bool disposing)
		{
			// The shared source is released on dispose while it is still this dialog's.
			if (object.ReferenceEquals(CurrentSource, ownSource))
				CurrentSource = null;
			base.Dispose(disposing);
		}
	}
}
