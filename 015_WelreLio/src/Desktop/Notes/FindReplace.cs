/*
 * Shortcut action that opens the main window's full find-and-replace through FindReplaceWhole.
 */
using Ixlerio;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.FindReplace")]
	public class FindReplace : ShortcutSelectionAction
	{
		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.MainWindow.FindReplaceWhole();
		}
	}
}
