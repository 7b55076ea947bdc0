/*
 * Moves a table row down, targeting either a row given by ContextRow or the row at the selection.
 * When ContextRow is set it decides enablement, visibility and the menu text; otherwise the
 * selection's paragraph and the base class decide.
 */
using Ixlerio.Editing;
using WelreLio;
using WelreLio.Data;

namespace WelreLio.Desktop.NotesTableOperations
{
	[OperationId("NotesTable.MoveRowDown")]
	public class MoveRowDownOperation : NotesTableOperationBase
	{
		public override bool IsEnabled(OperationContext context)
		{
			if(!base.IsEnabled(context))
			{
				return false;
			}
			if(ContextRow != null)
			{
				// A row can move down only if the paragraph after it is still part of the table.
				return Workspace.NotesEditor.Document.IsTableParagraph(ContextRow.Position.Paragraph + 1);
			}
			int paragraph = Workspace.NotesEditor.Selection.Start.Paragraph;
			bool isLastRow = Workspace.NotesEditor.Document.IsTableParagraph(paragraph) && !Workspace.NotesEditor.Document.IsTableParagraph(paragraph + 1);
			return IsInTable && !isLastRow;
		}

		public override bool IsVisible(OperationContext context)
		{
			if(ContextRow != null)
			{
				return !ContextRow.IsLastRow;
			}
			return base.IsVisible(context);
		}

		public override string MenuText
		{
			get
			{
				if(ContextRow == null)
				{
					return base.MenuText;
				}
				return base.MenuText + Decode("Hxv{OCS", "");
			}
		}

		public override string CommandName
		{
			get
			{
				return base.CommandName + Decode("ñÓ¯¬¦¸º", "");
			}
		}

		public override void Execute(EditorHost host, bool fromContextMenu)
		{
			TextPosition position = host.Editor.Selection.Start;
			// The context row is used only for calls from the context menu, so other calls always
			// move the row at the selection start.
			if(fromContextMenu && ContextRow != null)
			{
				position = ContextRow.Position;
			}
			host.Editor.MoveTableRowDown(position);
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
