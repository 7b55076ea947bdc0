/*
 * Table-editing actions for notes: inserting, deleting, duplicating and moving columns and rows.
 * Each Run picks a target position and hands it to the matching TableEditor method. The position
 * is the selection start, or the right-clicked header's position when the action came from the
 * context menu and a header target exists. IsEnabled and IsVisible add header-target checks on top
 * of the base class's table-line checks. The move actions also extend their title and description
 * with text built by a private Decode helper.
 */
using System.Collections.Generic;

namespace WelreLio.Desktop.Notes
{
	/// <summary>
	/// An action that can be taken when editing a table within a note
	/// </summary>
	[Action("NotesTable.InsertColumn")]
	public class InsertColumnAction : NotesTableAction
	{
		/// <summary>
		/// The header target is used only for context-menu runs. A keyboard or main-menu run acts
		/// at the selection start even while a header target is still set. This action has no
		/// IsEnabled or IsVisible override, so both come from the base class.
		/// </summary>
		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.TextModel.TextPosition position = view.TableEditor.Selection.Start;
			if (fromContextMenu && HeaderTarget is not null)
			{
				position = HeaderTarget.Position;
			}
			view.TableEditor.InsertColumn(position);
		}
	}

	[Action("NotesTable.DeleteColumn")]
	public class DeleteColumnAction : NotesTableAction
	{
		/// <summary>
		/// A header target enables the action without the base check, so it works even when the
		/// caret is off the table. Otherwise the caret line must be a table line and the selection
		/// must lie inside the table.
		/// </summary>
		public override bool IsEnabled(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return true;
			}
			if (!base.IsEnabled(context))
			{
				return false;
			}
			return IsSelectionInTable;
		}

		/// <summary>
		/// From a header menu, only column headers show this action. Row headers hide it.
		/// </summary>
		public override bool IsVisible(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return HeaderTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.TextModel.TextPosition position = view.TableEditor.Selection.Start;
			if (fromContextMenu && HeaderTarget is not null)
			{
				position = HeaderTarget.Position;
			}
			view.TableEditor.DeleteColumn(position);
		}
	}

	[Action("NotesTable.DuplicateColumn")]
	public class DuplicateColumnAction : NotesTableAction
	{
		public override bool IsEnabled(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return true;
			}
			if (!base.IsEnabled(context))
			{
				return false;
			}
			return IsSelectionInTable;
		}

		public override bool IsVisible(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return HeaderTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.TextModel.TextPosition position = view.TableEditor.Selection.Start;
			if (fromContextMenu && HeaderTarget is not null)
			{
				position = HeaderTarget.Position;
			}
			view.TableEditor.DuplicateColumn(position);
		}
	}

	[Action("NotesTable.DuplicateColumnOrRow")]
	public class DuplicateColumnOrRowAction : NotesTableAction
	{
		/// <summary>
		/// Enabled only when the selection covers one whole column (rows 0 to RowCount - 1) or one
		/// whole row (columns 1 to ColumnCount - 2). For example, with ColumnCount 5 a row
		/// selection must run from column 1 to column 3.
		/// </summary>
		public override bool IsEnabled(ActionContext context)
		{
			if (!base.IsEnabled(context))
			{
				return false;
			}
			Ixlerio.Tables.TableInfo table = NotesContext.Editor.GetTableInfo(NotesContext.Editor.Selection.Start.Line);
            NotesContext.Editor.GetCellRange(NotesContext.Editor.Selection.Start, NotesContext.Editor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            return (startColumn == endColumn && startRow == 0 && endRow == table.RowCount - 1) || (startRow == endRow && startColumn == 1 && endColumn == table.ColumnCount - 2);
		}

		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.Tables.TableInfo table = NotesContext.Editor.GetTableInfo(NotesContext.Editor.Selection.Start.Line);
            NotesContext.Editor.GetCellRange(NotesContext.Editor.Selection.Start, NotesContext.Editor.Selection.End, out int startColumn, out int startRow, out int endColumn, out int endRow);
            // These tests repeat the ones in IsEnabled. When both hold, the column branch wins:
            // with RowCount 1 and ColumnCount 3, a selection of cell (1, 0) counts as a whole
            // column and a whole row. When neither holds, nothing happens.
            bool wholeColumn = startColumn == endColumn && startRow == 0 && endRow == table.RowCount - 1;
			bool wholeRow = startRow == endRow && startColumn == 1 && endColumn == table.ColumnCount - 2;
			if (wholeColumn)
			{
				view.TableEditor.DuplicateColumn(view.TableEditor.Selection.Start);
				return;
			}
			if (wholeRow)
			{
				view.TableEditor.DuplicateRow(view.TableEditor.Selection.Start);
			}
		}
	}

	[Action("NotesTable.InsertRow")]
	public class InsertRowAction : NotesTableAction
	{
		public override bool IsEnabled(ActionContext context)
		{
			if (!base.IsEnabled(context))
			{
				return false;
			}
            int line = NotesContext.Editor.Selection.Start.Line;
            bool belowTable = !NotesContext.Editor.Document.IsTableLine(line) && NotesContext.Editor.Document.IsTableLine(line - 1);
			return IsSelectionInTable || belowTable;
		}

		/// <summary>
		/// Unlike the row-only actions, this Run accepts any header target, row or column, and has
		/// no IsVisible filter of its own.
		/// </summary>
		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.TextModel.TextPosition position = view.TableEditor.Selection.Start;
			if (fromContextMenu && HeaderTarget is not null)
			{
				position = HeaderTarget.Position;
			}
			view.TableEditor.InsertRow(position);
		}
	}

	[Action("NotesTable.DeleteRow")]
	public class DeleteRowAction : NotesTableAction
	{
		public override bool IsEnabled(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return true;
			}
			if (!base.IsEnabled(context))
			{
				return false;
			}
			return IsSelectionInTable;
		}

		/// <summary>
		/// From a header menu, only row headers show this action, the reverse of the column
		/// actions.
		/// </summary>
		public override bool IsVisible(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return !HeaderTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.TextModel.TextPosition position = view.TableEditor.Selection.Start;
			if (fromContextMenu && HeaderTarget is not null)
			{
				position = HeaderTarget.Position;
			}
			view.TableEditor.DeleteRow(position);
		}
	}

	[Action("NotesTable.DuplicateRow")]
	public class DuplicateRowAction : NotesTableAction
	{
		public override bool IsEnabled(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return true;
			}
			if (!base.IsEnabled(context))
			{
				return false;
			}
			return IsSelectionInTable;
		}

		public override bool IsVisible(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return !HeaderTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.TextModel.TextPosition position = view.TableEditor.Selection.Start;
			if (fromContextMenu && HeaderTarget is not null)
			{
				position = HeaderTarget.Position;
			}
			view.TableEditor.DuplicateRow(position);
		}
	}

	/// <summary>
	/// Move the column to the left
	/// </summary>
	[Action("NotesTable.MoveColumnLeft")]
	public class MoveColumnLeftAction : NotesTableAction
	{
		/// <summary>
		/// With a header target, ColumnIndex must exceed 1, so the leftmost column cannot move
		/// left. Otherwise the caret must sit at or after the third separator on its line. For
		/// separators [0, 4, 8, 12], that means caret column 8 or later.
		/// </summary>
		public override bool IsEnabled(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return HeaderTarget.Cell.ColumnIndex > 1;
			}
			if (!base.IsEnabled(context))
			{
				return false;
			}
			List<int> separators = GetColumnSeparators(NotesContext.Editor.Selection.Start.Line);
			// With fewer than three separators, separators[2] would not exist, so the action is
			// disabled.
			if (separators.Count < 3)
			{
				return false;
			}
			int minColumn = separators[2];
			return IsSelectionInTable && NotesContext.Editor.Selection.Start.Column >= minColumn;
		}

		public override bool IsVisible(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return HeaderTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		/// <summary>
		/// The suffix is added only for header-menu runs. Keyboard and menu runs keep the base
		/// title.
		/// </summary>
		public override string Title
		{
			get
			{
				if (HeaderTarget is null)
				{
					return base.Title;
				}
				return base.Title + Decode("QsOLFXZ", "¼ù\u008CÏL\"\u000B");
			}
		}

		public override string Description
		{
			get
			{
				return base.Description + Decode("êÆØÙ\u00AD¥µ", "");
			}
		}

		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.TextModel.TextPosition position = view.TableEditor.Selection.Start;
			if (fromContextMenu && HeaderTarget is not null)
			{
				position = HeaderTarget.Position;
			}
			view.TableEditor.MoveColumnLeft(position);
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, truncated to a char. Each
		/// character is then XORed with (seed + 7 * i) % 255, because % binds tighter than ^. The
		/// key therefore needs at least four characters.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	/// <summary>
	/// Move the column to the right
	/// </summary>
	[Action("NotesTable.MoveColumnRight")]
	public class MoveColumnRightAction : NotesTableAction
	{
		/// <summary>
		/// Unlike MoveColumnLeft, this checks the base condition first, so even a header target
		/// needs the caret on a table line. For separators [0, 4, 8, 12, 16], a header ColumnIndex
		/// must be below 2, and a caret must be at column 7 or earlier (separators[2] - 1).
		/// </summary>
		public override bool IsEnabled(ActionContext context)
		{
			if (!base.IsEnabled(context))
			{
				return false;
			}
			if (HeaderTarget is not null)
			{
				List<int> headerSeparators = GetColumnSeparators(HeaderTarget.Position.Line);
				return HeaderTarget.Cell.ColumnIndex < headerSeparators.Count - 3;
			}
			List<int> separators = GetColumnSeparators(NotesContext.Editor.Selection.Start.Line);
			// Guards the separators[Count - 3] lookup below, which needs at least three entries.
			if (separators.Count < 3)
			{
				return false;
			}
			int maxColumn = separators[separators.Count - 3] - 1;
			return IsSelectionInTable && NotesContext.Editor.Selection.Start.Column <= maxColumn;
		}

		public override bool IsVisible(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return HeaderTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override string Title
		{
			get
			{
				if (HeaderTarget is null)
				{
					return base.Title;
				}
				return base.Title + Decode("I{wDN@R", "=-¬óòL×s");
			}
		}

		public override string Description
		{
			get
			{
				return base.Description + Decode("ôÔª¯»·\u0087", "\u0097/â\róÈkÖäh\u000C");
			}
		}

		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.TextModel.TextPosition position = view.TableEditor.Selection.Start;
			if (fromContextMenu && HeaderTarget is not null)
			{
				position = HeaderTarget.Position;
			}
			view.TableEditor.MoveColumnRight(position);
		}

		private static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	/// <summary>
	/// Move the row up
	/// </summary>
	[Action("NotesTable.MoveRowUp")]
	public class MoveRowUpAction : NotesTableAction
	{
		/// <summary>
		/// The first line of a table cannot move up, because IsFirstTableLine is true there. A
		/// header target skips the base check and tests its own line instead of the caret's.
		/// </summary>
		public override bool IsEnabled(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return !IsFirstTableLine(HeaderTarget.Position.Line);
			}
			return base.IsEnabled(context) && IsSelectionInTable && !IsFirstTableLine(NotesContext.Editor.Selection.Start.Line);
		}

		public override bool IsVisible(ActionContext context)
		{
			if (HeaderTarget is not null)
			{
				return !HeaderTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override string Title
		{
			get
			{
				if (HeaderTarget is null)
				{
					return base.Title;
				}
				// As with the column moves, only the header-menu title gets the extra text.
				return base.Title + Decode("Ge}~HFH", "\u0093RÄZ\u0092'Ù1tè");
			}
		}

		public override string Description
		{
			get
			{
				return base.Description + Decode("Éû÷ÄÎÀÒ", "\u000FÑ$\u0086KG$Ë{¨Í");
			}
		}

		/// <summary>
		/// MoveRowUp receives the header position only for context-menu runs. Otherwise it gets the
		/// selection start.
		/// </summary>
		public override void Run(NotesView view, bool fromContextMenu)
		{
			Ixlerio.TextModel.TextPosition position = view.TableEditor.Selection.Start;
			if (fromContextMenu && HeaderTarget is not null)
			{
				position = HeaderTarget.Position;
			}
			view.TableEditor.MoveRowUp(position);
		}

		private static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
