/*
 * Editor command handlers for tables in a notes document: one moves the selected cell down, and
 * the others set left, center or right alignment on columns, rows, or through SetAllPagesJustify.
 * Each handler extends NotesTableCommandHandler, reports availability and check state through
 * OnUpdate and IsChecked, and in OnRun passes a selection range to a method on the current
 * document control. Column and row handlers use the editor selection, or the whole
 * SelectedTable.CellsRange during a rapid run. Every class builds its menu text by appending the
 * output of its own private Decode helper to the base Label or SubMenuLabel.
 */
using Ixlerio;
using Ixlerio.Xwt;
using Ixlerio.Xwt.Drawing;
using Ixlerio.Xwt.CellCaching;
using Ixlerio.Xwt.TextStyles;
using Ixlerio.Utils.Collections;
using WelreLio.Calculators;
using WelreLio.Data.Desktop;
using WelreLio.Data.Desktop.Attachments;
using WelreLio.Data.Desktop.UiAttachments;
using WelreLio.SkiaCommon;
using WelreLio.TextStyles;
using WelreLio.Data.Client;
using WelreLio.Data;
using WelreLio.Sys;
namespace WelreLio.CbvGrid.NotesTable {
	#region Col
	/// <summary>
	/// Moves the selected cell down. When the selection ends on the second-to-last row, it moves
	/// the cell through a variant that also adds a row.
	/// </summary>
	[CommandHandlerInfo("NotesTable.MoveCellDown")]
	public class MoveCellDownCommand:NotesTableCommandHandler {
		/// <summary>
		/// Availability comes from base.OnUpdate first; if the base refuses, the table and the
		/// selection are never read.
		/// </summary>
		public override bool OnUpdate(CommandController ctrl) {
			if (!base.OnUpdate(ctrl)) {
				return false;
			}
			// The table and the cell bounds are looked up from the selection start of the active
			// document control.
			var grid = StaticEnvironment.ActiveDocumentControl.GetTable(StaticEnvironment.ActiveDocumentControl.Editor.Selection.Start);
			int firstRow, firstCol, lastRow, lastCol;
			StaticEnvironment.ActiveDocumentControl.GetSelectedCellsLocation(StaticEnvironment.ActiveDocumentControl.Editor.Selection, StaticEnvironment.ActiveDocumentControl.Editor.Caret, out firstRow, out firstCol, out lastRow, out lastCol);
			// True when a table exists, a last column was found (not -1), and at least one column
			// lies to its right. For example, with ColumnsCount 4, lastCol 2 gives 3 < 4, so the
			// command is enabled whatever IsEnabled says; lastCol 3 gives false.
			bool multiSpan = (grid != null && ((lastCol + 1) < grid.ColumnsCount) && (lastCol != -1));
			int c = StaticEnvironment.ActiveDocumentControl.Editor.Selection.Start;
			// True when the cell at the selection start has a forced column span but the next
			// position does not.
			bool isLastColumn = StaticEnvironment.ActiveDocumentControl.TableLayout.IsCellColumnSpanForced(c) && !StaticEnvironment.ActiveDocumentControl.TableLayout.IsCellColumnSpanForced(c + 1);
			// The non-short-circuit | evaluates both sides, so multiSpan alone can enable the
			// command even when IsEnabled is false.
			return (IsEnabled && !isLastColumn) | multiSpan;
		}

		public override string Label {
			get { return base.Label + Decode("ËùùúÌÂÔ", "ÑB¿µº6"); }
		}

		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			var grid = StaticEnvironment.ActiveDocumentControl.GetTable(StaticEnvironment.ActiveDocumentControl.Editor.Selection.Start);
			int firstRow, firstCol, lastRow, lastCol;
			StaticEnvironment.ActiveDocumentControl.GetSelectedCellsLocation(StaticEnvironment.ActiveDocumentControl.Editor.Selection, StaticEnvironment.ActiveDocumentControl.Editor.Caret, out firstRow, out firstCol, out lastRow, out lastCol);
			// A selection within one column whose last row is RowsCount - 2 takes the adding-row
			// path. For example, with RowsCount 5 and lastRow 3, MoveCellDownAddingRow runs;
			// lastRow 2 goes to the plain MoveCellDown below.
			if (firstCol == lastCol && lastRow == grid.RowsCount - 2) {
				tabCtrl.CurrentDocumentControl.MoveCellDownAddingRow(tabCtrl.CurrentDocumentControl.Editor.Selection);
				return;
			}
			tabCtrl.CurrentDocumentControl.MoveCellDown(tabCtrl.CurrentDocumentControl.Editor.Selection);
		}
		/// <summary>
		/// Rebuilds a menu string by XOR. The seed is the sum of the first four key characters, cut
		/// to a 16-bit char. Position i is XORed with (seed + 7*i) % 255, so a seed of 100 gives
		/// masks 100, 107, 114 for positions 0, 1, 2, and a sum of 260 wraps to 5.
		/// </summary>
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// % binds tighter than ^, so the mask is always 0 to 254 and only the low byte of
				// each char changes. Running Decode twice with the same key returns the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
	#region Col
	/// <summary>
	/// Sets left justification on columns of the selected range.
	/// </summary>
	[CommandHandlerInfo("NotesTable.JustifyColumnLeft")]
	public class AlignColumnLeft2Command:NotesTableCommandHandler {

		public override string SubMenuLabel {
			// The decoded suffix is added only while a table is selected; otherwise the base
			// submenu label is returned unchanged.
			get { return base.SubMenuLabel + (SelectedTable ==
				null ? "" : Decode("3\u0011\u0011âäúü", "")); }
		}

		public override string Label {
			get { return base.Label + Decode("2\u001E\u0010áåýý", "m)R\u0087¿")
				; }
		}
		/// <summary>
		/// With a table selected, the check mark follows IsColumnSelection; without one, the base
		/// class decides.
		/// </summary>
		public override bool IsChecked(CommandController ctrl) {
			if (SelectedTable != null) {
				return SelectedTable.IsColumnSelection;
			}
			return base.IsChecked(ctrl);
		}

		public override bool OnUpdate(CommandController ctrl) {
			// && binds tighter than ||, so a selected table enables the command by itself; without
			// one, both base.OnUpdate and IsEnabled must be true.
			return SelectedTable != null || base.OnUpdate(ctrl) && IsEnabled;
		}

		/// <summary>
		/// By default the command acts on the editor selection. A rapid run with a selected table
		/// widens it to every cell of that table.
		/// </summary>
		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			var range = tabCtrl.CurrentDocumentControl.Editor.Selection;
			if (rapidRun && SelectedTable != null) {
				range = SelectedTable.CellsRange;
			}
			tabCtrl.CurrentDocumentControl.SetColumnJustify(range, TableJustify.Left);
		}
		/// <summary>
		/// Same XOR scheme as in MoveCellDownCommand.
		/// </summary>
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
	#region Col
	/// <summary>
	/// Column counterpart for center justification; only the TableJustify value passed to
	/// SetColumnJustify differs from the left variant.
	/// </summary>
	[CommandHandlerInfo("NotesTable.JustifyColumnCenter")]
	public class AlignColumnCentered2Command:NotesTableCommandHandler {

		public override string SubMenuLabel {
			get { return base.SubMenuLabel + (SelectedTable == null ? "" : Decode("ø¨¦«¿³\u0083", "")); }
		}

		public override string Label {
			get { return base.Label + Decode("\u00AD\u009F\u0093ae}}", "¹v¦\u0019!þ²"); }
		}
		/// <summary>
		/// Checked state mirrors IsColumnSelection, as in the left column command.
		/// </summary>
		public override bool IsChecked(CommandController ctrl) {
			if (SelectedTable != null) {
				return SelectedTable.IsColumnSelection;
			}
			return base.IsChecked(ctrl);
		}

		public override bool OnUpdate(CommandController ctrl) {
			return SelectedTable != null || base.OnUpdate(ctrl) && IsEnabled;
		}

		/// <summary>
		/// Range choice matches the other column commands before SetColumnJustify is applied with
		/// Center.
		/// </summary>
		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			var range = tabCtrl.CurrentDocumentControl.Editor.Selection;
			if (rapidRun && SelectedTable != null) {
				range = SelectedTable.CellsRange;
			}
			tabCtrl.CurrentDocumentControl.SetColumnJustify(range, TableJustify.Center);
		}
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
	#region Col
	/// <summary>
	/// Column counterpart for right justification.
	/// </summary>
	[CommandHandlerInfo("NotesTable.JustifyColumnRight")]
	public class AlignColumnRight2Command:NotesTableCommandHandler {

		public override string SubMenuLabel {
			get { return base.SubMenuLabel + (SelectedTable == null ? "" : Decode("\u00E2\u008A\u009B\u00C9\u00C4\u0080\u008B", ".uÙç&\u0090C\u000Bä\u00AD")); }
		}

		public override string Label {
			get { return base.Label + Decode("\u0059\u0081\u00CE\u00D2\u00C1\u00FE\u00A8\u0089", "y4DâV\u008E"); }
		}

		public override bool IsChecked(CommandController ctrl) {
			if (SelectedTable != null) {
				return SelectedTable.IsColumnSelection;
			}
			return base.IsChecked(ctrl);
		}

		public override bool OnUpdate(CommandController ctrl) {
			return SelectedTable != null || base.OnUpdate(ctrl) && IsEnabled;
		}
		/// <summary>
		/// Passes TableJustify.Right to SetColumnJustify after the same range choice.
		/// </summary>
		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			var range = tabCtrl.CurrentDocumentControl.Editor.Selection;
			if (rapidRun && SelectedTable != null) {
				range = SelectedTable.CellsRange;
			}
			tabCtrl.CurrentDocumentControl.SetColumnJustify(range, TableJustify.Right);
		}
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
	#region Row
	/// <summary>
	/// Sets left justification on rows through SetRowJustify.
	/// </summary>
	[CommandHandlerInfo("NotesTable.JustifyRowLeft")]
	public class AlignRowLeft2Command:NotesTableCommandHandler {

		public override string SubMenuLabel {
			get { return base.SubMenuLabel + (SelectedTable == null ? "" : Decode("²\u009E\u0090bdz|", "")); }
		}

		public override string Label {
			get { return base.Label + Decode("ÙËÇÔÞÐ¢", "ÔN'Qr\u00A0¯"); }
		}
		public override bool IsChecked(CommandController ctrl) {
			if (SelectedTable != null) {
				// Row commands show as checked when the selection is not a column selection, the
				// opposite of the column commands.
				return !SelectedTable.IsColumnSelection;
			}
			return base.IsChecked(ctrl);
		}

		/// <summary>
		/// Enables on the same terms as the column commands.
		/// </summary>
		public override bool OnUpdate(CommandController ctrl) {
			return SelectedTable != null || base.OnUpdate(ctrl) && IsEnabled;
		}

		/// <summary>
		/// Uses the editor selection, widened to SelectedTable.CellsRange in a rapid run, then
		/// calls SetRowJustify with Left.
		/// </summary>
		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			var range = tabCtrl.CurrentDocumentControl.Editor.Selection;
			if (rapidRun && SelectedTable != null) {
				range = SelectedTable.CellsRange;
			}
			tabCtrl.CurrentDocumentControl.SetRowJustify(range, TableJustify.Left);
		}
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
	#region Row
	/// <summary>
	/// Row counterpart for center justification.
	/// </summary>
	[CommandHandlerInfo("NotesTable.JustifyRowCenter")]
	public class AlignRowCentered2Command:NotesTableCommandHandler {

		public override string SubMenuLabel {
			get {
				return base.SubMenuLabel + (SelectedTable == null ? "" : Decode("wU-.868", "\u0084\u000CØËrB\u0081"
				));
			}
		}

		public override string Label {
			get { return base.Label + Decode("UwKHZT&", "§\u009F\u0092=Oo=\"á"); }
		}
		public override bool IsChecked(CommandController ctrl) {
			if (SelectedTable != null) {
				return !SelectedTable.IsColumnSelection;
			}
			return base.IsChecked(ctrl);
		}
		public override bool OnUpdate(CommandController ctrl) {
			return SelectedTable != null || base.OnUpdate(ctrl) && IsEnabled;
		}
		/// <summary>
		/// Same range choice as the other row commands, with TableJustify.Center.
		/// </summary>
		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			var range = tabCtrl.CurrentDocumentControl.Editor.Selection;
			if (rapidRun && SelectedTable != null) {
				range = SelectedTable.CellsRange;
			}
			tabCtrl.CurrentDocumentControl.SetRowJustify(range, TableJustify.Center);
		}
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
	#region Row
	/// <summary>
	/// Row counterpart for right justification.
	/// </summary>
	[CommandHandlerInfo("NotesTable.JustifyRowRight")]
	public class AlignRowRight2Command:NotesTableCommandHandler {

		public override string SubMenuLabel {
			get { return base.SubMenuLabel + (SelectedTable == null ? "" : Decode("\u0003!!24\n\u000C", "Þ9ÏYu")); }
		}

		public override string Label {
			get { return base.Label + Decode("5\u0017ëèúôÆ", "íðÝºn")
				; }
		}
		/// <summary>
		/// Negated IsColumnSelection, matching the other row commands.
		/// </summary>
		public override bool IsChecked(CommandController ctrl) {
			if (SelectedTable != null) {
				return !SelectedTable.IsColumnSelection;
			}
			return base.IsChecked(ctrl);
		}
		public override bool OnUpdate(CommandController ctrl) {
			return SelectedTable != null || base.OnUpdate(ctrl) && IsEnabled;
		}
		/// <summary>
		/// Same range choice, applied with TableJustify.Right.
		/// </summary>
		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			var range = tabCtrl.CurrentDocumentControl.Editor.Selection;
			if (rapidRun && SelectedTable != null) {
				range = SelectedTable.CellsRange;
			}
			tabCtrl.CurrentDocumentControl.SetRowJustify(range, TableJustify.Right);
		}
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
	#region Table
	/// <summary>
	/// Table-level left alignment. This class has no OnUpdate or IsChecked override, so
	/// availability and check state come from NotesTableCommandHandler.
	/// </summary>
	[CommandHandlerInfo("NotesTable.JustifyTableLeft")]
	public class AlignTableLeft2Command:NotesTableCommandHandler {

		public override string Label {
			get { return base.Label + Decode("óÑÑ¢¤º¼", "")
				; }
		}

		/// <summary>
		/// Same XOR scheme as the other handlers, declared private here.
		/// </summary>
		private static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Always passes the raw editor selection; rapidRun and SelectedTable are ignored, unlike
		/// the column and row commands.
		/// </summary>
		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			tabCtrl.CurrentDocumentControl.SetAllPagesJustify(tabCtrl.CurrentDocumentControl.Editor.Selection, TableJustify.Left);
		}
	}
	#endregion
	#region Table
	/// <summary>
	/// Table-level center alignment, with base availability as in the left variant.
	/// </summary>
	[CommandHandlerInfo("NotesTable.JustifyTableCenter")]
	public class AlignTableCentered2Command:NotesTableCommandHandler {

		public override string Label {
			get { return base.Label + Decode("»hfk\u007FsC", ""); }
		}

		/// <summary>
		/// Calls SetAllPagesJustify with Center on the current editor selection.
		/// </summary>
		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			tabCtrl.CurrentDocumentControl.SetAllPagesJustify(tabCtrl.CurrentDocumentControl.Editor.Selection, TableJustify.Center);
		}
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
	#region Table
	/// <summary>
	/// Table-level right alignment, with base availability as in the left variant.
	/// </summary>
	[CommandHandlerInfo("NotesTable.JustifyTableRight")]
	public class AlignTableRight2Command:NotesTableCommandHandler {

		public override string Label {
			get { return base.Label + Decode("sQQ\"$:<", "~\u0098é0>\u0012é["); }
		}

		/// <summary>
		/// Calls SetAllPagesJustify with Right on the current editor selection.
		/// </summary>
		public override void OnRun(TabController tabCtrl, bool rapidRun) {
			tabCtrl.CurrentDocumentControl.SetAllPagesJustify(tabCtrl.CurrentDocumentControl.Editor.Selection, TableJustify.Right);
		}
		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
}
