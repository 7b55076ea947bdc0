/*
 * Edits a list of name/URL rows. The rows are filled from a settings list and can be added up to
 * MaxRows, removed one at a time, or reset to a default list. Each row is an HBox whose children,
 * in order, are the name entry, the URL entry and the remove button. OnOk, AddEmptyRow and
 * RemoveRow index the children by those positions, so that order must hold. RemoveRow disables the
 * last remaining row's remove button, and AddEmptyRow re-enables it before adding a second row. On
 * OK the rows are validated, their URLs get a prefix where needed, and the result replaces the
 * settings list before the owner is called and the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public class SearchProvidersDialog:_xx__x___xx____xx__x_x {
		private void BuildUi()
		{
			Title = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "1\u0092*ð Á9Äï=\u0092"), 0, false);
			nameEntry = new __x_xxx__x__x_x__xxxxx_x();
			nameEntry.Text = brain._xxxx_xx____x_xxx_xx.Name;
			___x___xx____xxxx___x_(() => OnOk());
			_x_xx_x___xxxxxxxx_xxx();
			headerBox = new HBox();
			var nameHeader = new ______x_x_xxx______x__x(nameHeaderText) { WidthRequest = LabelWidth };
			var urlHeader = new ______x_x_xxx______x__x(urlHeaderText);
			headerBox.PackStart(nameHeader);
			headerBox.PackStart(urlHeader);
			// The initial rows come from the list currently stored in settings.
			FillRows(_x_xx__xx__x_xxx___x_xx_.Settings.__xx____xx_x__xx__x__xxx);
			buttonsBox = new HBox();
			var addButton = new _xxx___x__xx_xx_xxxxx_xx(addButtonText);
			if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows) owner.__x__xxx_x__x____x__x__(addButton);
			addButton.Clicked += new EventHandler((sender, e) => {
				AddEmptyRow();
			});
			buttonsBox.PackStart(addButton);
			var resetButton = new _xxx___x__xx_xx_xxxxx_xx(resetButtonText);
			if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows) owner.__x__xxx_x__x____x__x__(resetButton);
			resetButton.Clicked += new EventHandler((sender, e) => {
				ResetToDefaults();
			});
			buttonsBox.PackStart(resetButton);
			contentBox = new VBox();
			PackContent();
			Content = contentBox;
			Width = 560.0;
			Shown += OnShown;
		}
		private const int DialogWidth = 560;
		private const int LabelWidth = 100;
		public SearchProvidersDialog(_xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain, _x__xx______x___xxx___x owner): base(
			)
		{
			this.brain = brain; this.owner = owner;
			BuildUi();
		}
		
		private TextEntry nameEntry;
		
		private VBox rowsBox;
		private HBox headerBox;
		private HBox buttonsBox;

		private VBox contentBox;
		private WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain;
		private _x__xx______x___xxx___x owner;
		private const int UrlEntryWidth = 400;
		/// <summary>
		/// Only AddEmptyRow checks this limit. FillRows and AddRow add every entry they are given.
		/// </summary>
		private const int MaxRows = 12;
		private string removeIconName = Decode("\u000E\t\r-\u0004\u001Cíå¼ÝÅÔÅÁÓ³ä\u0098µ¾\u0081\u0088\u0087Õ@f~kzrLV\u00152'7", "ÁÕÙèt¬K¹_");
		private string nameHeaderText = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "\u0089\u0098##S/þ"), 0, false);
		private string urlHeaderText = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("6\u0010áëáò²ôÏÓëÚ§¿·³¦\u0080\u0091\u009B\u0091a#AiNzDEW++", "ó)Á\u0093j=ü\u0011«\tÛÕ"), 0, false);
		private string addButtonText = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("O{xLHI\u001Bk&(\u0002=>\u0014\u000E\u001C?ëèüøù\u008Bí×Þ\u008F\u00AD¸", "Rz\"\u001CJÇÃ%"), 0, false);
		private string resetButtonText = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("ºolxtE\u0007gR\\\u0016)2(\u0002\0+\u001F\u001Cèäõ·òÂÝÐÈ", "%ã¨M'sÎ"), 0, false);

		/// <summary>
		/// Creates a new rowsBox on each call, so callers such as ResetToDefaults must call
		/// PackContent afterwards to place the new box into contentBox.
		/// </summary>
		private void FillRows(List<WelreLio._xx_x_____x___x._xxx____xxxx_x__xx_x____> entries) {
			rowsBox = new VBox();
			foreach (WelreLio._xx_x_____x___x._xxx____xxxx_x__xx_x____ entry in entries)
				AddRow(entry);
		}
		private void AddEmptyRow() {
			// With exactly one row, child index 2 of that row is its remove button. It is enabled
			// again because a second row is about to exist.
			if (rowsBox.Children.Count() == 1) {
				((__xxxxxx_x__xxxx_xx___xx)((HBox)(rowsBox.Children.ToArray()[0])).Children.ToArray()[2]).Sensitive = true;
			}
			// With 11 rows a 12th is added. At 12 rows the click does nothing.
			if (rowsBox.Children.Count() < MaxRows) {
				var row = new HBox();
				var nameField = new __x_xxx__x__x_x__xxxxx_x();
				nameField.Text = "";
				row.PackStart(nameField);
				var urlField = new __x_xxx__x__x_x__xxxxx_x();
				urlField.WidthRequest = UrlEntryWidth;
				urlField.Text = "";
				row.PackStart(urlField);
				rowsBox.PackStart(row);
				var removeButton = new __xxxxxx_x__xxxx_xx___xx(removeIconName, null) { VerticalPlacement = WidgetPlacement.Center, MinWidth = 24.0, MinHeight = 24.0 };
				row.PackStart(removeButton);
				// The handler captures this row's HBox, so the remove button removes its own row
				// wherever that row now sits.
				removeButton.___xx___xx__xxx______x += (sender, e) => {
					RemoveRow(row);
				};
			}
		}

		/// <summary>
		/// Removes and disposes the row and then refits the height. When one row is left, its
		/// remove button is disabled, so the button cannot empty the list.
		/// </summary>
		private void RemoveRow(HBox row) {
			rowsBox.Remove(row);
			row.Dispose();
			UpdateHeight();
			if (rowsBox.Children.Count() == 1) {
				((__xxxxxx_x__xxxx_xx___xx)((HBox)(rowsBox.Children.ToArray()[0])).Children.ToArray()[2]).Sensitive = false;
			}
		}
		
		/// <summary>
		/// Builds the same three-child row as AddEmptyRow, filled from the entry, with no row limit
		/// and no button re-enabling.
		/// </summary>
		private void AddRow(WelreLio._xx_x_____x___x._xxx____xxxx_x__xx_x____ entry) {
			var row = new HBox();
			var nameField = new __x_xxx__x__x_x__xxxxx_x();
			nameField.Text = entry.__xxx__xx_x_x___xx_xxx__;
			row.PackStart(nameField);
			var urlField = new __x_xxx__x__x_x__xxxxx_x();
			urlField.WidthRequest = UrlEntryWidth;
			urlField.Text = entry._x__xxxx_xx_x_x__x____x;
			row.PackStart(urlField);
			rowsBox.PackStart(row);
			var removeButton = new __xxxxxx_x__xxxx_xx___xx(removeIconName, null) { VerticalPlacement = WidgetPlacement.Center, MinWidth = 24.0, MinHeight = 24.0 };
			row.PackStart(removeButton);
			removeButton.___xx___xx__xxx______x += (sender, e) => {
				RemoveRow(row);
			};
		}
		/// <summary>
		/// Reset rebuilds the rows from a static list on the entry type, repacks them and refits
		/// the height.
		/// </summary>
		private void ResetToDefaults() {
			FillRows(WelreLio._xx_x_____x___x._xxx____xxxx_x__xx_x____._x__xx_xx_xxxx_x_x____);
			PackContent();
			UpdateHeight();
		}
		private void PackContent() {
			TitleBarLayoutHelper._x_xxxx_xx_x___xx_____x(contentBox);
			contentBox.PackStart(headerBox);
			contentBox.PackStart(rowsBox);
			contentBox.PackStart(buttonsBox);
		}
		
		private void OnShown(object sender, EventArgs args) {
			nameEntry.SetFocus();
		}
		private void UpdateHeight() {
			// The window height follows contentBox's requested height.
			Height = contentBox.HeightRequest;
		}
		/// <summary>
		/// Makes two passes over the rows. The first collects every row whose URL lacks a required
		/// string. Only if none fails does the second pass build and save the entries.
		/// </summary>
		private void OnOk() {
			var entries = new List<WelreLio._xx_x_____x___x._xxx____xxxx_x__xx_x____>();
			var invalidNames = new List<string>();
			bool valid;
			for (int i = 0; i < rowsBox.Children.Count(); i++) {
				var cells = ((HBox)rowsBox.Children.ToArray()[i]).Children.ToArray();
				// Every row is checked here, including rows with an empty name or an empty URL.
				if (!((TextEntry)cells[1]).Text.Contains(WelreLio._xx_x_____x___x._xxx____xxxx_x__xx_x____._xx__x__xxxxx_x__x__x___)) {
					string name = ((TextEntry)cells[0]).Text;
					// A row with an empty name is reported as a fixed prefix plus its 1-based
					// position, so the third row reports the prefix followed by "3".
					invalidNames.Add(name == "" ? Decode("\u008B§»¹Ã", "L¯!ªR\u0018B!Í¬\u0080]KP") + (i + 1).ToString() : name);
				}
			}
			valid = true;
			if (invalidNames.Count > 0) {
				// The message is a heading text plus a separator, followed by the invalid names
				// joined by a second separator that is added before every name except the first.
				string message = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("ÚÌÍßÕ¦æ\u0098³¿·\u008E\u0093\u008Bb`K\u007F|HDU\u0017\r.=&5\r\r%\u0019\ráèàËÐÆÝÇÊ", ""), 0, false) + Decode("£", "Ç\u00A08âEZÊ<");
				for (int j = 0; j < invalidNames.Count; j++) {
					if (j != 0) message += Decode("óÆ", "");
					message += invalidNames[j];
				}
				_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false), message);
				valid = false;
			}
			if (valid) {
				for (int i = 0; i < rowsBox.Children.Count(); i++) {
					var cells = ((HBox)rowsBox.Children.ToArray()[i]).Children.ToArray();
					string name = ((TextEntry)cells[0]).Text;
					string url = ((TextEntry)cells[1]).Text;
					// Rows with an empty name or an empty URL are silently dropped from the saved
					// list.
					if (name != "" && url != "") {
						// A prefix is inserted unless the first 7 chars match one prefix or the
						// first 8 match the other. The length tests stop Substring from throwing,
						// so a 5-char URL fails both tests and gets the prefix.
						if ((url.Length < 7 || url.Substring(0, 7) != Decode("ÅÀÏ²óÿø", "TC¸]p6\u008F\u0082")) && (url.Length < 8 || url.Substring(0, 8) != Decode("", "\u001Dz¸¶6|¼uøP")))
							url = url.Insert(0, Decode("OZALye~", ""));
						entries.Add(new WelreLio._xx_x_____x___x._xxx____xxxx_x__xx_x____(name, url));
					}
				}
				// Replaces the whole settings list, and only then notifies the owner and closes.
				_x_xx__xx__x_xxx___x_xx_.Settings.__xx____xx_x__xx__x__xxx = entries;
				owner.__xxx_xxx__x_xxx_x__();
				Close();
			}
		}
		/// <summary>
		/// Same decoding as in FileTextDialog: a seed from the first four key chars, then a
		/// per-position XOR.
		/// </summary>
		private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
	}
}
