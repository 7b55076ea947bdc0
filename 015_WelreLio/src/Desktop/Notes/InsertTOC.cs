/*
 * Hot text box action that inserts a table of contents through the editor context.
 */
using Ixlerio;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.InsertTOC")]
	public class InsertTOC : HotTextBoxAction
	{
		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.InsertToC();
		}
	}
}
