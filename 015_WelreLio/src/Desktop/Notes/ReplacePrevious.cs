/*
 * Shortcut action that calls the main window's ReplaceFind with false, the opposite of
 * ReplaceNext.
 */
using Ixlerio;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.ReplacePrevious")]
	public class ReplacePrevious : ShortcutSelectionAction
	{
		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.MainWindow.ReplaceFind(false);
		}
	}
}
