/*
 * Shortcut action that runs the main window's Find with true when it is triggered.
 */
using Ixlerio;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.FindNext")]
	public class FindNext : ShortcutSelectionAction
	{
		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.MainWindow.Find(true);
		}
	}
}
