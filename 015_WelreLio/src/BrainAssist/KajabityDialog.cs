/*
 * Builds a 500 by 400 dialog around a ChatPanel and passes it the attachment source and whether to
 * reset prompts. The panel's close callback disposes the dialog. The static attachment is set on
 * construction and cleared on dispose only if it still holds this dialog's.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.Attachments;
using WelreLio.BrainAssist.Widgets;
using WelreLio.Core.Extensions;
using WelreLio.UX;
using WelreLio.Utils;

namespace WelreLio.BrainAssist {
	public class KajabityDialog : _BrainAssistDialogCommon {
		/// <summary>
		/// Static, so every open dialog shares one attachment; a second dialog overwrites the
		/// first's, and disposing a dialog clears it only while it holds that dialog's.
		/// </summary>
		public static IAttachmentSource sourceAtt;
		/// <summary>
		/// Kept so Dispose can tell whether the shared static still points to this dialog's
		/// attachment.
		/// </summary>
		private IAttachmentSource _ownSource;
		private IThoughtEditor thoughtEditor;
		private ChatPanel _innerPanel;
		private KajabityCommon _common;
		public KajabityPanel kajabityPanel;
		public KajabityDialog(IAttachmentSource att, IThoughtEditor thoughtEditor, KajabityCommon common, bool resetPrompts) : base(common) {
			sourceAtt = att;
			_ownSource = att;
			this.thoughtEditor = thoughtEditor;
			_common = common;
			Create(resetPrompts);
		}
		private void Create(bool resetPrompts ) {
			this.Height = 400d;
			this.Width = 500d;
			var mainBox = new HBox() { Margin = 10d };

			// The panel closes the dialog by calling back into Dispose.
			_innerPanel = new ChatPanel(thoughtEditor, _common, () => {
				Dispose();
			});

			ChatPanel.CreateUI();
			// Initialize reads the shared static, which the constructor has just set to this
			// dialog's attachment.
			_innerPanel.Initialize(sourceAtt, resetPrompts);
			kajabityPanel = _innerPanel.ChatWidget;
			mainBox.PackStart(_innerPanel, true, true);
			Content = mainBox;
		}

		protected override void Dispose(bool disposing) {
            // If a later dialog replaced sourceAtt, its attachment is left in place.
            if (object.ReferenceEquals(sourceAtt, _ownSource))
                sourceAtt = null;
			base.Dispose(disposing);
		}
	}
}
