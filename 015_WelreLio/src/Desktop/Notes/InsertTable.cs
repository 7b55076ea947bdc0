/*
 * Hot text box action that opens a table editing window just below the main pane. It cannot run
 * when the selection start is already inside a table or when the editor is not editable.
 */
using Ixlerio;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.InsertTable")]
	public class InsertTable : HotTextBoxAction
	{
		public override bool CanExecute(DesktopPageContext pageContext)
		{
			if (!base.CanExecute(pageContext) || EditorHelper.ActiveEditor.Document.IsInTable(EditorHelper.ActiveEditor.Selection.Start.Paragraph))
			{
				return false;
			}
			return EditorHelper.IsEditable;
		}

		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			WindowFrame w = new TableEditionWindow(editorContext.MainWindow.MainPane, editorContext);
			Point p = DialogueHelper.ConvertClicPointToSingleDisplay(editorContext.MainWindow.MainPane);
			// Adding the pane's screen height moves the window down from the converted click
			// point.
			p.Y += editorContext.MainWindow.MainPane.ScreenBounds.Height;
			w.Location = p;

			w.Show();
		}
	}
}
