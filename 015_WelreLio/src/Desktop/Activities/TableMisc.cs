/*
 * Table commands for a notes editor: inserting, deleting and duplicating rows, moving rows and
 * columns, and applying a theme to a table. Each activity decides whether it is enabled and
 * visible either from a context-menu target, which describes a clicked cell, row or column, or
 * from the caret position in the shared editor. Execute takes the target's position when it was
 * invoked from a context menu and has a target, and otherwise the selection start, then hands that
 * position to the matching editor operation. The theme command instead edits style markup on the
 * table's first line.
 */
using System;
using System.Collections.Generic;
using Ixlerio.Tables;
using Ixlerio.Text;

namespace WelreLio.Desktop.Activities {
	/// <summary>
	/// Enabled while the caret is inside a table, or on a non-table line directly below one, so a
	/// row can be added after the last row.
	/// </summary>
	[Activity("NotesTable.InsertRow")]
	public class InsertRowActivity : NotesTableActivity {
		public override bool IsEnabled(ActivityContext context) {
			if (!base.IsEnabled(context)) {
				return false;
			}
			int line = Notes.Editor.Selection.Start.Line;
			bool belowTable = !Notes.Editor.Document.IsTableLine(line)
				&& Notes.Editor.Document.IsTableLine(line - 1);
			// The non-short-circuit | evaluates both operands; either being true enables the
			// command.
			return IsCaretInTable | belowTable;
		}

		public override void Execute(Brain brain, bool fromContextMenu) {
			// The caret position is the default, but a context-menu call with a target acts on the
			// clicked cell instead, even if the caret is elsewhere.
			Ixlerio.TextModel.TextPosition position = brain.NotesEditor.Selection.Start;
			if (fromContextMenu && ContextTarget != null) {
				position = ContextTarget.Position;
			}
			brain.NotesEditor.InsertRow(position);
		}
	}

	[Activity("NotesTable.DeleteRow")]
	public class DeleteRowActivity : NotesTableActivity {
		public override bool IsEnabled(ActivityContext context) {
			// && binds tighter than ||, so any context target enables the command without
			// consulting base.IsEnabled; without a target, the base check and a caret inside a
			// table are both required.
			return ContextTarget != null || base.IsEnabled(context) && IsCaretInTable;
		}

		/// <summary>
		/// On a context menu this row command is shown only when the target is not a column;
		/// otherwise base visibility applies.
		/// </summary>
		public override bool IsVisible(ActivityContext context) {
			if (ContextTarget != null) {
				return !ContextTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override void Execute(Brain brain, bool fromContextMenu) {
			Ixlerio.TextModel.TextPosition position = brain.NotesEditor.Selection.Start;
			if (fromContextMenu && ContextTarget != null) {
				position = ContextTarget.Position;
			}
			brain.NotesEditor.DeleteRow(position);
		}
	}

	[Activity("NotesTable.DuplicateRow")]
	public class DuplicateRowActivity : NotesTableActivity {
		public override bool IsEnabled(ActivityContext context) {
			// Same rule as deleting a row: a context target alone enables it.
			return ContextTarget != null || base.IsEnabled(context) && IsCaretInTable;
		}

		public override bool IsVisible(ActivityContext context) {
			if (ContextTarget != null) {
				return !ContextTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override void Execute(Brain brain, bool fromContextMenu) {
			Ixlerio.TextModel.TextPosition position = brain.NotesEditor.Selection.Start;
			if (fromContextMenu && ContextTarget != null) {
				position = ContextTarget.Position;
			}
			brain.NotesEditor.DuplicateRow(position);
		}
	}

	[Activity("NotesTable.MoveColumnLeft")]
	public class MoveColumnLeftActivity : NotesTableActivity {
		public override bool IsEnabled(ActivityContext context) {
			if (ContextTarget != null) {
				// From a context menu, only the target's column index is checked: an index of 1
				// disables the command and 2 or more enables it, without calling base.IsEnabled.
				return ContextTarget.Cell.ColumnIndex > 1;
			}
			if (!base.IsEnabled(context)) {
				return false;
			}
			List<int> boundaries = GetColumnBoundaries(Notes.Editor.Selection.Start.Line);
			// Fewer than three boundary entries leaves no third entry to read below, so the
			// command is disabled.
			if (boundaries.Count < 3) {
				return false;
			}
			// The third boundary is taken as the end of the first column. With boundaries[2] = 8,
			// a caret at column 5 disables the command and a caret at column 8 or beyond enables
			// it.
			int firstColumnEnd = boundaries[2];
			return IsCaretInTable
				&& !(Notes.Editor.Selection.Start.Column < firstColumnEnd);
		}

		public override bool IsVisible(ActivityContext context) {
			if (ContextTarget != null) {
				return ContextTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override string Title {
			get {
				// The suffix is added to the title only for context-menu use; otherwise the base
				// title is returned unchanged.
				if (ContextTarget == null) {
					return base.Title;
				}
				return base.Title + DecodeText(
					"\u00c3\u00e1\u00e1\u00f2\u00f4\u00ca\u00cc",
					"");
			}
		}

		/// <summary>
		/// Builds a seed by adding the first four characters of key, so key must hold at least four
		/// characters. Each text character is XORed with (seed + i * 7) % 255, since % binds
		/// tighter than ^. For example, with seed 100 the character at i = 2 is XORed with 114.
		/// </summary>
		private static string DecodeText(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public override string Description {
			get {
				// Unlike Title, the description suffix is always appended.
				return base.Description + DecodeText(
					"cAART*,",
					"P\u0084\u00ce}/\u009c,\u00fa");
			}
		}

		public override void Execute(Brain brain, bool fromContextMenu) {
			Ixlerio.TextModel.TextPosition position = brain.NotesEditor.Selection.Start;
			if (fromContextMenu && ContextTarget != null) {
				position = ContextTarget.Position;
			}
			brain.NotesEditor.MoveColumnLeft(position);
		}
	}

	[Activity("NotesTable.MoveColumnRight")]
	public class MoveColumnRightActivity : NotesTableActivity {
		public override bool IsEnabled(ActivityContext context) {
			// Unlike moving a column left, base.IsEnabled is checked here before the
			// context-target branch.
			if (!base.IsEnabled(context)) {
				return false;
			}
			List<int> boundaries;
			if (ContextTarget != null) {
				boundaries = GetColumnBoundaries(ContextTarget.Position.Line);
				// With 5 boundary entries, only target column indexes below 2 enable the command.
				return ContextTarget.Cell.ColumnIndex < boundaries.Count - 3;
			}
			boundaries = GetColumnBoundaries(Notes.Editor.Selection.Start.Line);
			if (boundaries.Count < 3) {
				return false;
			}
			// The entry three from the end, minus one, is taken as the last column position. With
			// 5 entries and boundaries[2] = 12 this gives 11, so caret column 11 enables the
			// command and 12 disables it.
			int lastColumnStart = boundaries[boundaries.Count - 3]
				- 1;
			return IsCaretInTable
				&& !(Notes.Editor.Selection.Start.Column > lastColumnStart);
		}

		public override bool IsVisible(ActivityContext context) {
			if (ContextTarget != null) {
				return ContextTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override string Title {
			get {
				if (ContextTarget == null) {
					return base.Title;
				}
				return base.Title + DecodeText(
					"\u00b3\u0091ncg{{",
					"\u00d8\u0012R\u00b4_\u00d4\u00d6\u0005\u00f1");
			}
		}

		public override string Description {
			get {
				return base.Description + DecodeText(
					"[IIJ\\R$",
					"\u00d7U^\u008d\u00a2\u00d3k\u00fe\u00d1\u00bf\u0086\u00aea");
			}
		}

		public override void Execute(Brain brain, bool fromContextMenu) {
			Ixlerio.TextModel.TextPosition position = brain.NotesEditor.Selection.Start;
			if (fromContextMenu && ContextTarget != null) {
				position = ContextTarget.Position;
			}
			brain.NotesEditor.MoveColumnRight(position);
		}

		private static string DecodeText(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[Activity("NotesTable.MoveRowUp")]
	public class MoveRowUpActivity : NotesTableActivity {
		public override bool IsEnabled(ActivityContext context) {
			if (ContextTarget != null) {
				// A context target enables the command unless its row is the table's first row;
				// base.IsEnabled is not consulted on this path.
				return !IsFirstTableRow(ContextTarget.Position.Line);
			}
			return base.IsEnabled(context) && IsCaretInTable
				&& !IsFirstTableRow(Notes.Editor.Selection.Start.Line);
		}

		public override bool IsVisible(ActivityContext context) {
			if (ContextTarget != null) {
				return !ContextTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override string Title {
			get {
				if (ContextTarget == null) {
					return base.Title;
				}
				return base.Title + DecodeText(
					"\u0025\u0007\u001b\u0018\u00ea\u00e4\u00f6",
					"");
			}
		}

		public override string Description {
			get {
				return base.Description + DecodeText(
					"\u0022\u0004\u0018\u001b\u00ef\u00df\u00ed\u00ef\u00e3\u00ec",
					"");
			}
		}

		public override void Execute(Brain brain, bool fromContextMenu) {
			Ixlerio.TextModel.TextPosition position = brain.NotesEditor.Selection.Start;
			if (fromContextMenu && ContextTarget != null) {
				position = ContextTarget.Position;
			}
			brain.NotesEditor.MoveRowUp(position);
		}

		private static string DecodeText(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[Activity("NotesTable.MoveRowDown")]
	public class MoveRowDownActivity : NotesTableActivity {
		public override bool IsEnabled(ActivityContext context) {
			if (!base.IsEnabled(context)) {
				return false;
			}
			if (ContextTarget != null) {
				// A context target enables the command only when the following line is still a
				// table line, meaning a row exists to swap with.
				return Notes.Editor.Document.IsTableLine(
					ContextTarget.Position.Line + 1);
			}
			int line = Notes.Editor.Selection.Start.Line;
			// A row counts as last when its own line is a table line and the line after it is not.
			bool isLastRow = Notes.Editor.Document.IsTableLine(line)
				&& !Notes.Editor.Document.IsTableLine(line + 1);
			return IsCaretInTable && !isLastRow;
		}

		public override bool IsVisible(ActivityContext context) {
			if (ContextTarget != null) {
				return !ContextTarget.IsColumn;
			}
			return base.IsVisible(context);
		}

		public override string Title {
			get {
				if (ContextTarget == null) {
					return base.Title;
				}
				return base.Title + DecodeText(
					"\u00a9\u009b\u0097eaaq",
					"w\u00d9\t\u0091\"l3j\u00ad\u00b9");
			}
		}

		public override string Description {
			get {
				return base.Description + DecodeText(
					"\u006f\u00d7\u00dd\u0098\u0063\u0068\u0078",
					"");
			}
		}

		public override void Execute(Brain brain, bool fromContextMenu) {
			Ixlerio.TextModel.TextPosition position = brain.NotesEditor.Selection.Start;
			if (fromContextMenu && ContextTarget != null) {
				position = ContextTarget.Position;
			}
			brain.NotesEditor.MoveRowDown(position);
		}

		private static string DecodeText(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[Activity("NotesTable.TableTheme")]
	public class TableThemeActivity : NotesTableActivity {
		/// <summary>
		/// Always enabled, ignoring base.IsEnabled and the caret position.
		/// </summary>
		public override bool IsEnabled(ActivityContext context) {
			return true;
		}

		public override string Description {
			get {
				return base.Description + DecodeText(
					"\u0073\u0051\u0051\u0022\u0024\u003a\u003c",
					"~\u00d6az\u00b2\u0091B\u0093ih\u008d\u00bcR\u00cf");
			}
		}

		private static string DecodeText(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public override void Execute(Brain brain, bool fromContextMenu) {
			// The table is found from the caret line and is selected before the dialog opens, so
			// it stays selected whatever the dialog returns.
			Ixlerio.Tables.Table table = Notes.Editor.GetTable(
				Notes.Editor.Selection.Start.Line);
			table.Select();
			Ixlerio.Text.TableTheme theme;
			bool isDefaultTheme;
			theme = TableThemeDialog.Show(out isDefaultTheme);
			Ixlerio.Text.TableStyle currentStyle;
			int styleStart, styleLength;
			string headerLine = Notes.Editor.Document.GetLineText(table.StartLine);
			// The existing style markup is parsed from the table's first line, giving its start
			// column and length. Both are used below to build the range that a new style replaces.
			currentStyle = Ixlerio.Text.TableStyleParser.Parse(headerLine, out styleStart, out styleLength);
			Ixlerio.TextModel.TextPosition styleFrom =
				new Ixlerio.TextModel.TextPosition(table.StartLine, styleStart);
			Ixlerio.TextModel.TextPosition styleTo =
				new Ixlerio.TextModel.TextPosition(table.StartLine, styleStart + styleLength);
			// A null theme leaves the text unchanged. The dialog and the parsing above have
			// already run by this point.
			if (theme == null) {
				return;
			}
			bool changed;
			if (isDefaultTheme) {
				// A default theme needs no markup, so only an existing style is rewritten.
				if (currentStyle != null) {
					// A fresh style with the default theme applied replaces the old markup in
					// place.
					Ixlerio.Text.TableStyle defaultStyle = new Ixlerio.Text.TableStyle();
					theme.ApplyTo(defaultStyle, true);
					Notes.Editor.ReplaceRange(defaultStyle.ToString(), styleFrom, styleTo, out changed, false);
					Notes.Editor.Refresh();
				}
				return;
			}
			Ixlerio.Text.TableStyle newStyle = new Ixlerio.Text.TableStyle();
			theme.ApplyTo(newStyle, true);
			// When the first line already carries style markup, the new style string replaces
			// exactly that range.
			if (currentStyle != null) {
				Notes.Editor.ReplaceRange(newStyle.ToString(), styleFrom, styleTo, out changed, false);
			} else {
				// When there is no existing style, the markup is appended at the end of the
				// table's first line, whose length is read again from the document.
				Ixlerio.TextModel.TextPosition lineEnd = new Ixlerio.TextModel.TextPosition(table.StartLine,
					Notes.Editor.Document.GetLineText(table.StartLine).Length);
				bool inserted;
				Notes.Editor.Document.Insert(lineEnd, newStyle.ToString(), Notes.Editor.Selection, out changed, out inserted, false);
			}
			// Refresh runs after either edit so the new style becomes visible.
			Notes.Editor.Refresh();
		}
	}
}
