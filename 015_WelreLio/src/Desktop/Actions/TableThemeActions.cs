/*
 * Defines menu actions for notes tables and for table and notes themes, each registered under a
 * string key by ActionAttribute. The table actions work out enable states from the current
 * selection or an optional sender. They then hand the work to NotesView commands for row or table
 * layout, splitting and merging. The theme actions route OpenActionMenu to a virtual
 * OpenManageMenu, which each subclass overrides to call the manager taken from ThemeManagers.
 * Import and Export move a table theme between that manager and a file as text. Several classes
 * carry their own copy of a private Localize helper that rebuilds their literal strings by XOR.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Sys;
using WelreLio.Sys.Brain;
using WelreLio.Sys.Brain.Notes;

namespace WelreLio.Desktop.Actions
{
	[ActionAttribute("NotesTable.JustifyRowRight")]
	public class JustifyRowRight :NotesTableAction
	{
		public override string HintStr {
			get  {
				if (sender != null) {
					return base.HintStr+Localize("aC_\\V(*", "Ößá\u008A");
				}
				return base.HintStr;
			}
		}

		public override string DescriptionStr {
			get  {
				return base.DescriptionStr+Localize("nZT%!!1", "");
			}
		}

		/// <summary>
		/// With a sender, the enable state is tracked only while not every row is selected; without
		/// one the base rule applies.
		/// </summary>
		public override bool OnHasEnableState(ActionData data)
		{
			if (sender != null)
				return !sender.AllRowSelected;
			return base.OnHasEnableState(data);
		}

		/// <summary>
		/// A sender alone enables the action; otherwise the base check must pass and the selection
		/// must be a cell selection.
		/// </summary>
		public override bool OnIsEnabled(ActionData data)
		{
			return sender != null || (base.OnIsEnabled(data) && IsCellSelection);
		}

		/// <summary>
		/// Rebuilds a string by XOR. The first four characters of key are summed and truncated to a
		/// char c, so key needs at least four characters. Character i is then XORed with (c + 7i) %
		/// 255, because % binds tighter than ^. For example, if c were 300 the masks would run 45,
		/// 52, 59 and so on, and applying the same key twice returns the input.
		/// </summary>
		private static string Localize(string s, string key)
		{
			char c = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] result = s.ToCharArray();
			for ( int i = 0; i < result.Length; i++ )
			{
				result[i] = (char) ( result[i] ^ (c + (i * 7)) % 255 );
			}
			return new string(result);
		}

		/// <summary>
		/// The row to align comes from the live selection, but a confirmed click with a sender uses
		/// the sender's last selected position instead.
		/// </summary>
		public override void OnClick(ActionContext data, bool confirmed)
		{
			Ixlerio.TextModel.TextPosition lastAlign = data.NotesView.Selection.Position;
			if (confirmed && sender != null) {
				lastAlign = sender.LastSelectedPosition;
			}
			data.NotesView.SendRowLayoutCommand(lastAlign, Ixlerio.OrganizationStyle.Right);
		}
	}

	/// <summary>
	/// Aligns the whole table at the caret to the left; the Center and Right classes below differ
	/// only in the OrganizationStyle passed.
	/// </summary>
	[ActionAttribute("NotesTable.JustifyTableLeft")]
	public class JustifyTableLeft :NotesTableAction
	{
		public override string DescriptionStr {
			get  {
				return base.DescriptionStr+Localize("ÆâüýÉÉÉ", "");
			}
		}

		/// <summary>
		/// Same XOR transform as Localize in JustifyRowRight.
		/// </summary>
		private static string Localize(string s, string key)
		{
			char c = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] result = s.ToCharArray();
			for ( int i = 0; i < result.Length; i++ )
			{
				result[i] = (char) ( result[i] ^ (c + (i * 7)) % 255 );
			}
			return new string(result);
		}

		public override void OnClick(ActionContext data, bool confirmed)
		{
			data.NotesView.SendTableLayoutCommand(data.NotesView.Selection.Position, Ixlerio.OrganizationStyle.Left);
		}
	}

	[ActionAttribute("NotesTable.JustifyTableCenter")]
	public class JustifyTableCenter :NotesTableAction
	{
		public override string DescriptionStr {
			get  {
				return base.DescriptionStr+Localize("I{wDN@R", "é\u00A0x\u0008Ëk\u0011/\t");
			}
		}

		private static string Localize(string s, string key)
		{
			char c = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] result = s.ToCharArray();
			for ( int i = 0; i < result.Length; i++ )
			{
				result[i] = (char) ( result[i] ^ (c + (i * 7)) % 255 );
			}
			return new string(result);
		}

		public override void OnClick(ActionContext data, bool confirmed)
		{
			data.NotesView.SendTableLayoutCommand(data.NotesView.Selection.Position, Ixlerio.OrganizationStyle.Center);
		}
	}

	[ActionAttribute("NotesTable.JustifyTableRight")]
	public class JustifyTableRight :NotesTableAction
	{
		public override string DescriptionStr {
			get  {
				return base.DescriptionStr+Localize("JustifyTableRight", "");
			}
		}

		private static string Localize(string s, string key)
		{
			char c = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] result = s.ToCharArray();
			for ( int i = 0; i < result.Length; i++ )
			{
				result[i] = (char) ( result[i] ^ (c + (i * 7)) % 255 );
			}
			return new string(result);
		}

		public override void OnClick(ActionContext data, bool confirmed)
		{
			data.NotesView.SendTableLayoutCommand(data.NotesView.Selection.Position, Ixlerio.OrganizationStyle.Right);
		}
	}

	[ActionAttribute("NotesTable.SelectAllInTable")]
	public class SelectAllInTable :NotesTableAction
	{
		/// <summary>
		/// Enabled only with a non-null view that holds text and a cell selection; OnIsEnabled
		/// reuses this result, so both answers always agree.
		/// </summary>
		public override bool OnHasEnableState(ActionData data)
		{
			return view != null && view.IsHasTextValue && IsCellSelection;
		}

		public override bool OnIsEnabled(ActionData data)
		{
			return OnHasEnableState(data);
		}

		/// <summary>
		/// Selects from the start of the cell at row index 1, column 0 to the end of the cell at
		/// row RowCount - 2, last column. With 5 rows and 3 columns that spans rows 1 through 3 and
		/// columns 0 through 2. The table is looked up from the paragraph at
		/// TableAction.CurrentView's selection, not from data.NotesView.
		/// </summary>
		public override void OnClick(ActionContext data, bool confirmed)
		{
			Ixlerio.Tables.TextTable table = TableAction.CurrentView.GetTable(TableAction.CurrentView.Selection.Position.Paragraph);
			Ixlerio.TextModel.TextPosition range = table.GetRange(1, 0).Start;
			Ixlerio.TextModel.TextPosition range2 = table.GetRange(table.RowCount - 2, table.ColumnCount - 1).End;
			TableAction.CurrentView.SelectTableRange(range, range2, true);
		}
	}

	[ActionAttribute("NotesTable.SplitTable")]
	public class SplitTable :NotesTableAction
	{
		/// <summary>
		/// Needs both the base check and a cell selection; the split is made at the selection
		/// position.
		/// </summary>
		public override bool OnIsEnabled(ActionData data)
		{
			return base.OnIsEnabled(data) && IsCellSelection;
		}

		public override void OnClick(ActionContext data, bool confirmed)
		{
			data.NotesView.SplitTableFromSelection(data.NotesView.Selection.Position);
		}
	}

	[ActionAttribute("NotesTable.MergeTables")]
	public class MergeTables :NotesTableAction
	{
		/// <summary>
		/// The enable state is whatever GetTableFromLastCursor returns; the cell and column index
		/// lists it fills are discarded here.
		/// </summary>
		public override bool OnHasEnableState(ActionData data)
		{
			List<int> cellsIndexes;
			List<int> columnsIndexes;
			return TableAction.CurrentView.GetTableFromLastCursor(out cellsIndexes, out columnsIndexes);
		}

		/// <summary>
		/// On top of that state, TableAction.CanMergeTable must also hold.
		/// </summary>
		public override bool OnIsEnabled(ActionData data)
		{
			return OnHasEnableState(data) && TableAction.CanMergeTable;
		}

		public override void OnClick(ActionContext data, bool confirmed)
		{
			data.NotesView.MergeTableRange();
		}
	}

	[ActionAttribute("NotesTable.ToggleTableToolbar")]
	public class ToggleTableToolbar :NotesTableAction
	{
		public override void OnClick(ActionContext data, bool confirmed)
		{
			// Each run flips the toolbar flag on canvasBrain, so two runs restore the starting
			// state.
			data.canvasBrain.ShowTableToolbar = !data.canvasBrain.ShowTableToolbar;
		}
	}

	/// <summary>
	/// Base for table theme actions: OpenActionMenu calls OpenManageMenu, which subclasses
	/// override, and Manager gives them the table theme manager.
	/// </summary>
	public class TableThemeAction :TableAction
	{
		/// <summary>
		/// Enabled only when a table theme manager exists and data is either null or has a Kind
		/// other than None.
		/// </summary>
		public override bool OnIsEnabled(ActionData data)
		{
			if (ThemeManagers.DynamicTable != null && (data == null || data.Kind != ActionKind.None)) {
				return true;
			}
			return false;
		}

		protected override void OpenActionMenu(ActionData data)
		{
			OpenManageMenu();
		}

		/// <summary>
		/// Empty by default, so a subclass without an override runs without effect.
		/// </summary>
		public virtual void OpenManageMenu()
		{
		}

		public override bool CheckCurrentSelection
		{
			get {
				return false;
			}
		}

		public override bool CheckTableSelection
		{
			get {
				return false;
			}
		}

		/// <summary>
		/// Read from ThemeManagers on each access rather than cached, so it follows the current
		/// manager and may be null.
		/// </summary>
		public TableThemeManager Manager {
			get {
				return ThemeManagers.DynamicTable;
			}
		}

		protected readonly IMessageService _messages = Services.Messages;

		private static string Localize(string s, string key)
		{
			char c = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] result = s.ToCharArray();
			for ( int i = 0; i < result.Length; i++ )
			{
				result[i] = (char) ( result[i] ^ (c + (i * 7)) % 255 );
			}
			return new string(result);
		}

		protected static readonly WelreLio.Core.Logging.ILogger logger = WelreLio.Core.Logging.Log.GetInstance( Localize("ILNpK!. {\u0018\u0006\u0019\u001A\u000C\u0010ö£×ôÏÄÑÙÚ¶â\u0087»\u0083\u0084\u008A¢\u0095`avYNEBWS \t3*\u0005", "/Ïù$Ögd36"));

		public static string _sExtention = Localize("zfhZFT", "¸RJ¸\u0017\u0005");

		/// <summary>
		/// Must stay below _sExtention, because static fields initialize in text order and moving
		/// this line up would read the extension before it is set. Portable mode uses the bare
		/// extension; otherwise a prefix from Localize is put in front of it.
		/// </summary>
		public static string _sExtentionFilter = AppInfo.PortableMode ? _sExtention : Localize("id", "Ô9ás¦\"³3¨\u009f±J") + _sExtention;
	}

	[ActionAttribute("TableTheme.Copy")]
	public class Copy :TableThemeAction
	{
		public override void OpenManageMenu()
		{
			Manager.Copy();
		}
	}

	[ActionAttribute("TableTheme.Paste")]
	public class Paste :TableThemeAction
	{
		public override bool OnIsEnabled(ActionData data)
		{
			// Enabled only while the manager returns something from the clipboard; the ?. makes a
			// missing manager count as disabled.
			return Manager?.GetFromClipboard() != null;
		}

		public override void OpenManageMenu()
		{
			Manager.Paste();
		}
	}

	[ActionAttribute("TableTheme.Import")]
	public class Import :TableThemeAction
	{
		/// <summary>
		/// Asks for one theme file, starting in the desktop folder with the theme filter active,
		/// and passes its whole text to Manager.OpenStr.
		/// </summary>
		public override void OpenManageMenu()
		{
			Xwt.OpenFileDialog dlg = new Xwt.OpenFileDialog(Localization.GetText(Localize("X:+rnfØÉ¬¦î¹ÐI", "¶ûU\u0081Îî$"), 0, false));
			dlg.CurrentFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			dlg.Filters.Add(new Xwt.FileDialogFilter(Localization.GetText(Localize("7\u0013àäàñ³ðÊÐÕ¥\u0093¦°±\u0086Ä¥\u0099bkkFhZFT~V*(\u0010>\u0011\n\u0002\u001E\u000Eñåüô", "ÊW¦ªö? \u001C\u008E"), 0, false), new string[] {_sExtentionFilter}));
			dlg.ActiveFilter = dlg.Filters[0];
			dlg.Multiselect = false;
			if (dlg.Run())
			{
				string fileName = dlg.FileName;
				string str = null;
				try {
					str = File.ReadAllText(fileName);
				}
				catch (Exception ex) {
					_messages.ShowError(Localization.GetText(Localize("dNOYS$d\u00059=\n\u0008 \u0013çäõ¹×ÈÜÜÈµ\u0098½¹¿\u0088\u008E\u009F", "\u0088álI~c"), 0, false), Localization.GetText(Localize("F`q{qB\u0002g[#$*\u00025\u0001\u0006\u0017WÉêþúî×úÃ×Ýª¨¹", "½Ëö\u0081"), 1, new string[] {fileName}));
					logger.Error(WelreLio.Core.Logging.LogText.Format( Localize("¢§×\u0002f\b%\u0012×s\u0017t\u0016\u001F", "ТãåÑ") + fileName + Localize("Õ´Ë˽ʸί\u001Fè²òÚû¡±", "¥ó\u0083±+ã-") + $"{ex}"));
				}
				if (str != null)
				{
					Manager.OpenStr(str);
				}
			}
		}

		private static string Localize(string s, string key)
		{
			char c = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] result = s.ToCharArray();
			for ( int i = 0; i < result.Length; i++ )
			{
				result[i] = (char) ( result[i] ^ (c + (i * 7)) % 255 );
			}
			return new string(result);
		}
	}

	[ActionAttribute("TableTheme.Export")]
	public class Export :TableThemeAction
	{
		/// <summary>
		/// Offers a save dialog in the desktop folder with the same filter, then writes the
		/// manager's exported text to the chosen file.
		/// </summary>
		public override void OpenManageMenu()
		{
			Xwt.SaveFileDialog dlg = new Xwt.SaveFileDialog(Localization.GetText(Localize("\u0012Ä¿\u007f!", "c\u0007¦è\u0003"), 0, false));
			dlg.CurrentFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			dlg.Filters.Add(new Xwt.FileDialogFilter(Localization.GetText(Localize("ÎúäãáoÛ·ÛÎÜ®¡æ¾", "\u0085IÞÃ£qeÄ "), 0, false), new string[] {_sExtentionFilter}));
			dlg.ActiveFilter = dlg.Filters[0];
			dlg.Multiselect = false;
			// The suggested name joins a prefix, the current local time in the given format, a
			// separator and the theme extension.
			dlg.InitialFileName = Localize("\u0000", "[\u009bÛö\u009aç»¨¾") + DateTime.Now.ToString(Localize("¿´\u00AD¢Ï¤½Ú\u009Ab", "}¹¨\u0015z")) + Localize("_", "ók\u0094}\"\u0097²ÌÖ") + _sExtention;
			if (dlg.Run())
			{
				string fileName = dlg.FileName;
				// Called outside the try, so an exception from ExportToStr is not caught here;
				// only the file write is guarded.
				string str = Manager.ExportToStr();
				try {
					File.WriteAllText(fileName, str);
				}
				catch (Exception ex) {
					logger.Error(WelreLio.Core.Logging.LogText.Format(Localize("Õj³ø«F;Î¹\u0016yÀ`3\u0002", "+\u0004-ä") + $"{ex}"));
				}
			}
		}

		private static string Localize(string s, string key)
		{
			char c = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] result = s.ToCharArray();
			for ( int i = 0; i < result.Length; i++ )
			{
				result[i] = (char) ( result[i] ^ (c + (i * 7)) % 255 );
			}
			return new string(result);
		}
	}

	[ActionAttribute("TableTheme.ClearAttributes")]
	public class ClearAttributes :TableThemeAction
	{
		public override void OpenManageMenu()
		{
			Manager.ClearAttributes();
		}
	}

	/// <summary>
	/// Mirrors TableThemeAction for notes themes, using ThemeManagers.DynamicNotes and its own
	/// logger and extension fields, which follow the same ordering rule.
	/// </summary>
	public class NotesThemeAction :TableAction
	{
		public override bool OnIsEnabled(ActionData data)
		{
			if (ThemeManagers.DynamicNotes != null && (data == null || data.Kind != ActionKind.None))
				return true;
			return false;
		}

		protected override void OpenActionMenu(ActionData data)
		{
			OpenManageMenu();
		}

		public virtual void OpenManageMenu()
		{
		}

		public override bool CheckCurrentSelection
		{
			get {
				return false;
			}
		}

		public override bool CheckTableSelection
		{
			get {
				return false;
			}
		}

		public NotesThemeManager Manager {
			get {
				return ThemeManagers.DynamicNotes;
			}
		}

		protected readonly IMessageService _messages = Services.Messages;

		private static string Localize(string s, string key)
		{
			char c = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] result = s.ToCharArray();
			for ( int i = 0; i < result.Length; i++ )
			{
				result[i] = (char) ( result[i] ^ (c + (i * 7)) % 255 );
			}
			return new string(result);
		}

		protected static readonly WelreLio.Core.Logging.ILogger logger = WelreLio.Core.Logging.Log.GetInstance( Localize("\u00ADimMd|ME\u001C}%4%!3\u0013D2\u0017\u0012ëìúÿÑ\u0087þØÊ\u00A0¿\u0087²\u0084\u0085\u008Aµ\u0092hartEjNEX", "\u0080-\u0008D²§AVLÄ\u000CõªR¨\u0089o"));

		public static string _sExtention = Localize("O[[OQ!", "ÁÁå·\u0002Iûþ\u001D");

		public static string _sExtentionFilter = AppInfo.PortableMode ? _sExtention : Localize("sN", "^\u00AD<\u0011\u0012Z?\u001BP") + _sExtention;
	}

	[ActionAttribute("NotesTheme.Copy")]
	public class NotesThemeCopy :NotesThemeAction
	{
		/// <summary>
		/// Calls the notes theme manager directly; only OnIsEnabled, which requires DynamicNotes to
		/// be set, checks for a missing manager.
		/// </summary>
		public override void OpenManageMenu()
		{
			Manager.Copy();
		}
	}
}
