/*
 * Shortcut action that calls the main window's ReplaceFind with true when triggered.
 */
using Ixlerio;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.ReplaceNext")]
	public class ReplaceNext : ShortcutSelectionAction
	{
		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.MainWindow.ReplaceFind(true);
		}
	}
}
