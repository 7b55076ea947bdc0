/*
 * Hot text box action that opens the math expression editor through the editor context when
 * triggered.
 */
using Ixlerio;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.InsertMathematicalExpression")]
	public class InsertMathematicalExpression : HotTextBoxAction
	{
		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.DisplayMathEditor();
		}
	}
}
