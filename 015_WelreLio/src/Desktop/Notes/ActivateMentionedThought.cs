/*
 * Context menu action for the thought mentioned in the note. It is displayed only when the page
 * has a current mention whose search index can be read, and it always reports itself as disabled,
 * so it shows the mentioned thought's name in its disabled menu text. Triggering it activates that
 * thought in the search database.
 */
using Ixlerio;
using System;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.ActivateMentionedThought")]
	public class ActivateMentionedThought : ContextActionBase
	{
		public override bool ShouldDisplay(DesktopPageContext pageContext)
		{
			// Page.CurrentMention is checked first, so the index lookup only runs when there is a
			// mention.
			return Page.CurrentMention != null && EditorHelper.SearchDatabase.GetSearchIndex(Page.CurrentMention.IdThought).CanRead();
		}

		public override bool IsEnabled
		{
			get { return false; }
		}

		public override string GetDisabledMenuText(DesktopPageContext pageContext)
		{
			// Stays empty when the index cannot be read, so the single placeholder still gets a
			// value.
			string targetThoughtName = "";
			var index = EditorHelper.SearchDatabase.GetSearchIndex(Page.CurrentMention.IdThought);
			if (index.CanRead())
			{
				targetThoughtName = index.Thought.Name;
			}
			return StringManager.Format(Decoder("µ\u0092hartE\u0006", "`7ã{Vm\u00A0Ye*oÏßj") + Ellipsis, new string[] { targetThoughtName });
		}

		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			editorContext.InvokeWithMentionedThought(delegate (Guid thoughtId)
			{
				EditorHelper.SearchDatabase.ActivateSearchIndexThought(thoughtId, true, null);
			});
		}

		private static string Decoder(string src, string key)
		{
			// Each character is XORed with (k + i * 7) % 255, where k is the sum of the first four
			// key characters cut to a char. Running the result through again with the same key
			// restores the input.
			char k = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] data = src.ToCharArray();
			for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ ((k + i * 7) % 255));
			return new string(data);
		}
	}
}
