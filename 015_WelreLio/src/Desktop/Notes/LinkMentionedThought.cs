/*
 * Selection action built around the magic format at the selection start. It is displayed when that
 * format exists and either its thought's search index can be read or the page has a linked page.
 * It can run only on a non-empty selection within one paragraph. Its disabled text names the
 * mentioned thought or depends on the linked page's type, and triggering it shows the
 * mentioned-thought menu.
 */
using Ixlerio;
using System;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.Search;
using WelreLio.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.LinkMentionedThought")]
	public class LinkMentionedThought : SelectionActionBase
	{
		public override bool ShouldDisplay(DesktopPageContext pageContext)
		{
			var magicFormat = EditorHelper.ActiveEditor.GetMagicFormat(EditorHelper.ActiveEditor.Selection.Start);

			return magicFormat != null && (EditorHelper.SearchDatabase.GetSearchIndex(magicFormat.IdThought).CanRead() || Page.LinkedPage != null);
		}

		public override string MenuText
		{
			get
			{
				string menu = base.MenuText;
				// The suffix is appended to the base menu text on each read.
				menu = menu + Decoder("\u007F-%60\u000E\0", "!&^*");

				return menu;
			}
		}

		public override bool CanExecute(DesktopPageContext pageContext)
		{
			if (!base.CanExecute(pageContext))
			{
				return false;
			}

			EditorHelper.ActiveEditor.GetMagicFormat(EditorHelper.ActiveEditor.Selection.Start);
			EditorHelper.ActiveEditor.SelectionInspector.GetSelectionInfo(EditorHelper.ActiveEditor.Selection, out var paragraphSpan, out var textSpan);
			return !textSpan.IsEmpty && !paragraphSpan.IsMultiParagraph; // Do not link an empty string
		}

		public override string GetDisabledMenuText(DesktopPageContext pageContext)
		{
			var magicFormat = EditorHelper.ActiveEditor.GetMagicFormat(EditorHelper.ActiveEditor.Selection.Start);
			if (magicFormat != null)
			{
				// Left empty when the index cannot be read, so the name placeholder still gets a
				// value.
				string targetThoughtName = "";
				var index = EditorHelper.SearchDatabase.GetSearchIndex(magicFormat.IdThought);
				if (index.CanRead())
				{
					targetThoughtName = index.Thought.Name;
				}
				return StringManager.Format(Decoder("y.%\"73\0E", "") + Ellipsis, new string[] { targetThoughtName });
			}

			// Reached only without a magic format. A text is returned only for the Google Docs
			// page type; any other type throws with the type name appended.
			if (Page.LinkedPage.PageTypeDisplay == EditorPage.PageType.GoogleDocs)
			{
				return StringManager.Format(Decoder("ZOJCTR'd\u001F7+\u0003\u001EZ7ëçûÃöÌßþß¯¼¦¹³", ""), 0, false);
			}
			throw new Exception(Decoder("=\u0001\u0013\u0005ôîñíÅÃ\u008EÖÓ®§°¶»Æ", "³¬;ÌM\u0081") + $"{Page.LinkedPage.PageTypeDisplay}");
		}

		public override bool ShouldDisplayDisabledText
		{
			get { return false; }
		}

		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.DisplayMentionedThoughtMenu();
		}

		private static string Decoder(string src, string key)
		{
			// XORs character i with (k + i * 7) % 255, where k is the sum of the first four key
			// characters.
			char k = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] data = src.ToCharArray();
			for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ ((k + i * 7) % 255));
			return new string(data);
		}
	}
}
