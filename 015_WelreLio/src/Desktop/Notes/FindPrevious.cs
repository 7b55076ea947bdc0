/*
 * Shortcut action that runs the main window's Find with false, the opposite flag to FindNext.
 */
using Ixlerio;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.FindPrevious")]
	public class FindPrevious : ShortcutSelectionAction
	{
		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.MainWindow.Find(false);
		}
	}
}
