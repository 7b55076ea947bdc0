/*
 * Hot text box action that opens the HTML editor's link dialog. It is displayed whenever a page
 * exists and is shown greyed out when it cannot run. It can run only if the editor is editable, is
 * not Word Online, and the selection info at the selection start reports isenabled as false.
 */
using System.Text;
using Ixlerio;
using Ixlerio.RichText;
using WelreLio.Core;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.InsertLink")]
	public class InsertLink : HotTextBoxAction
	{
		public override bool ShouldDisplay(DesktopPageContext pageContext)
		{
			return Page != null;
		}

		public override bool CanExecute(DesktopPageContext pageContext)
		{
			if (!base.CanExecute(pageContext) || EditorHelper.ActiveEditor.IsMicrosoftWordOnline)
				return false;

			// Of these outputs only isenabled is used; the URL and the range are ignored.
			Page.Editor.GetSelectionInfo(EditorHelper.ActiveEditor.Selection.Start, out string url, out _, out TextPosition rangeStart, out TextPosition rangeEnd, out bool isenabled);

			if (isenabled)
			{
				return false;
			}
			return EditorHelper.IsEditable;
		}

		public override string GetDisabledMenuText(DesktopPageContext pageContext)
		{
			// The first text is used when a page exists but selection information cannot be read
			// for its active view; every other case gets the second.
			if (Page != null && !Page.CanGetSelectionInformation(Page.ActiveView, out TextPosition position))
			{
				return StringManager.Format(Decoder("ÁæýúÿËÈ\u009Dô®¼ª¥ó\u00AD\u0085\u0081\u009Cs|C\u007FsO", "9î\u0013GçÏbh~\u0084è"), 0, false);
			}

			return StringManager.Format(Decoder("", "G\u0015{\u0093ör"), 0, false);
		}

		public override string MenuText
		{
			get
			{
				string menu = base.MenuText;
				// The suffix is appended to the base menu text each time the property is read.
				menu = menu + Decoder("NztEAAQ", "\u0095ò\u001CgK\u00A0");

				return menu;
			}
		}

		public override bool ShouldDisplayAsDisabled
		{
			get { return true; }
		}

		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.ShowHTMLEditorEditLink();
		}

		private static string Decoder(string src, string key)
		{
			// Each character is XORed with (k + i * 7) % 255, with k taken from the first four key
			// characters.
			char k = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] data = src.ToCharArray();
			for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ ((k + i * 7) % 255));
			return new string(data);
		}
	}
}
