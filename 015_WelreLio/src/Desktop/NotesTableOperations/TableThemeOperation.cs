/*
 * Applies a table theme chosen in a dialog to the markdown table in the paragraph of the table at
 * the selection start. Execute updates the table, shows the dialog, locates any existing markdown
 * table in that paragraph's text to get its start and length, then either replaces that span with
 * the themed table or appends the themed table at the paragraph's end.
 */
using Ixlerio.Editing;
using Ixlerio.Notes;
using WelreLio;
using WelreLio.Data;

namespace WelreLio.Desktop.NotesTableOperations
{
	[OperationId("NotesTable.TableTheme")]
	public class TableThemeOperation : NotesTableOperationBase
	{
		public override bool IsEnabled(OperationContext context)
		{
			// Enabled in every context, skipping the base checks.
			return true;
		}

		public override string CommandName
		{
			get
			{
				return base.CommandName + Decode("", "Ò¼WzÊãhq");
			}
		}

		public override void Execute(EditorHost host, bool fromContextMenu)
		{
			NoteTable table = Workspace.NotesEditor.GetTable(Workspace.NotesEditor.Selection.Start.Paragraph);
			table.Update();
			TableTheme theme;
			bool replaceOnly;
			theme = TableThemeDialog.ShowDialog(out replaceOnly);
			MarkdownTable existingTable;
			int tableStart, tableLength;
			existingTable = MarkdownTableParser.FindTable(Workspace.NotesEditor.Document.GetParagraphText(table.ParagraphIndex), out tableStart, out tableLength);
			TextPosition from;
			TextPosition to;
			from = new TextPosition(table.ParagraphIndex, tableStart);
			to = new TextPosition(table.ParagraphIndex, tableStart + tableLength);
			// A null theme leaves the document untouched.
			if(theme != null)
			{
				MarkdownTable themedTable;
				bool changed;
				// Replace-only mode changes text only when a table already exists, then returns
				// before the shared Refresh below.
				if(replaceOnly)
				{
					if(existingTable != null)
					{
						themedTable = new MarkdownTable();
						theme.WriteTable(themedTable, true);
						Workspace.NotesEditor.ReplaceText(themedTable.ToString(), from, to, out changed, false);
						Workspace.NotesEditor.Refresh();
					}
					return;
				}
				themedTable = new MarkdownTable();
				theme.WriteTable(themedTable, true);
				if(existingTable != null)
				{
					Workspace.NotesEditor.ReplaceText(themedTable.ToString(), from, to, out changed, false);
				}
				else
				{
					TextPosition paragraphEnd;
					// The paragraph length is the offset just past its last character, so the new
					// table is appended after the existing text.
					paragraphEnd = new TextPosition(table.ParagraphIndex, Workspace.NotesEditor.Document.GetParagraphText(table.ParagraphIndex).Length);
					bool merged;
					Workspace.NotesEditor.Document.InsertText(paragraphEnd, themedTable.ToString(), Workspace.NotesEditor.Selection, out changed, out merged, false);
				}
				Workspace.NotesEditor.Refresh();
			}
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
