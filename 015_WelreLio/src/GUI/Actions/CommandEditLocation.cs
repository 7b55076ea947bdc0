/*
 * Opens the location editor for one editable URL attachment and tries placements in order. It
 * first uses the attachment's own view, then a point next to the attachment on the canvas, then
 * the mouse position over the main window. If the window's root widget is disposed, it falls back
 * to the mouse position over the canvas.
 */
using WelreLio.Core;

namespace WelreLio.Gui.Actions
{
	[Command("Attachment.EditLocation")]
	public class CommandEditLocation : AttachmentCommand
	{
		public override bool IsVisible(CommandContext context)
		{
			return CanEdit && SelectedAttachments.Count == 1 && SelectedAttachments[0].Type == AttachmentEntry.AttachmentType.Url;
		}

		protected override void Execute(CommandContext context)
		{
			Attachment attachment = SelectedAttachments[0];
			AttachmentView view = FindAttachmentView(attachment);
			if (view != null)
			{
				LocationEditor.Show(view, attachment, LocationEditor.EditMode.Location);
				return;
			}
			// Without an active plex and a main view, no editor is shown.
			if (Workspace.ActivePlex != null && App.MainView != null)
			{
				Xwt.Point? position = App.MainView.GetAttachmentPosition(attachment.Id);
				if (position.HasValue)
				{
					// Offsets the editor from the attachment's point, so (200, 300) becomes (210,
					// 288).
					Xwt.Point location = new Xwt.Point(position.Value.X + 10, position.Value.Y - 12);
					LocationEditor.Show(App.MainView.Canvas, attachment, LocationEditor.EditMode.Location, location, false);
					return;
				}
				if (!((Xwt.XwtComponent)App.MainWindow.RootWidget).IsDisposed)
				{
					LocationEditor.Show((Xwt.Widget)App.MainWindow, attachment, LocationEditor.EditMode.Location, Xwt.Desktop.MouseLocation, true);
					return;
				}
				LocationEditor.Show(App.MainView.Canvas, attachment, LocationEditor.EditMode.Location, Xwt.Desktop.MouseLocation, true);
			}
		}
	}
}
