/*
 * Hot text box action that asks the editor context to insert an image from a file.
 */
using Ixlerio;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.InsertImage")]
	public class InsertImage : HotTextBoxAction
	{
		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.InsertImageFromFile();
		}
	}
}
