/*
 * Context action that, when triggered, builds an EditorHelperTOC for the page and runs it. It can
 * run only if the word at the caret is non-empty and is not the picture caption constant.
 */
using Ixlerio;
using Ixlerio.RichText;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.PopUpTOC")]
	public class PopUpTOC : ContextActionBase
	{
		public override bool CanExecute(DesktopPageContext pageContext)
		{
			if (!base.CanExecute(pageContext))
			{
				return false;
			}

			string line = Page.TextHelper.GetWordChara(Page.MainWindow.Caret, 0);
			return line != Constants.PICTURES_CAPTION && line.Length > 0;
		}


		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			// A new helper is created on each trigger, so it holds no state between uses.
			EditorHelperTOC ehTOC = new EditorHelperTOC(Page);
			ehTOC.OnSelectionChanged();
		}
	}
}
