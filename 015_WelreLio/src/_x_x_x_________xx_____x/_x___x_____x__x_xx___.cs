/*
 * Runs a dialog for editing a list of name and URL entries, where each entry is one row of two
 * text fields and a remove button. BuildUi fills the rows from a static entry list and packs the
 * header, rows and button bar into one vertical box. Add, remove and reset change the rows in
 * place, and SaveEntries is handed to a base-class method. SaveEntries checks every row first and
 * shows a message if any fails the check. Otherwise it writes the non-empty rows back to the
 * static list, tells the host and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x {
    public class _x___x_____x__x_xx___ : _x__xxx___xxx_xx__x_x_ {
        private const int
            DialogWidth = 560;

        private const int
            NameColumnWidth = 100;

        private const int
            UrlColumnWidth = 400;

        private const int
            MaxEntryCount = 12;

        /// <summary>
        /// Supplies only the name shown in the name field; the rows themselves come from static
        /// lists on the entry type.
        /// </summary>
        private __x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx
            _context;

        private TextEntry _nameEntry;
        private __xx_x_x_x____xxx__xx_x _host;

        /// <summary>
        /// Holds one HBox per entry, and code elsewhere relies on its cell order: index 0 is the
        /// name field, 1 is the URL field and 2 is the remove button. LoadEntries replaces this
        /// box, so code that grabbed an older instance no longer sees the current rows.
        /// </summary>
        private VBox _entryRows;
        private HBox _headerRow;
        private HBox _buttonRow;
        private VBox _mainBox;

        string
            _removeIconName = Unscramble(
                "ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß±mfipo\ri]WL#\u001959L\u0019\u001E\u0010",
                "]W\u00975àp");

        string
            _nameHeaderText = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                Unscramble(
                    "j\\]/%6v\b\u0003\u000F'\u001EãûóÿÚÌÍßÕ¦æ\u0081·°\u0081",
                    "\u0003j)\u0097\u001BÂ¦X¢\u000E,b\u0082Q:½\u00A0Y"), 0, false);

        string
            _urlHeaderText = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                Unscramble("", ""), 0, false);

        string _addButtonText = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
            Unscramble(
                "ÏûøÌÈÉ\u009Bë¦¨\u0082½¾\u0094\u008E\u009C¿jk}wx\bl"
                + "P_\f,'", "_ß\u008E½Ý\fç¸//Î\u0098"), 0, false);

        string
            _resetButtonText = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                Unscramble(
                    "7\u0013àäàñ³óÎÐê¥¦¼¶´§\u0083\u0090\u0094o` GyPOE", "\u001EF#ëçõöùæA\t"), 0, false);

        public _x___x_____x__x_xx___(__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx context,
            __xx_x_x_x____xxx__xx_x host) {
            _context = context;
            _host = host;
            BuildUi();
        }

        /// <summary>
        /// Header and button rows are built before _mainBox exists, so RebuildLayout runs last to
        /// put them in the window.
        /// </summary>
        private void BuildUi() {
            Title = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                Unscramble("", ""), 0, false);

            _nameEntry = new ______x___x_x_xx__xx___x();
            _nameEntry.Text = _context._x____xxxx_xxx___.Name;
            _x____x_xx_xxxx_xxx_xx(
                SaveEntries);

            _xx_xxxx__x__xx_xx__xx_x();
            _headerRow = new HBox();
            Label nameHeader = new __xx_xx___xx_xx__xx___(_nameHeaderText);
            nameHeader.WidthRequest = NameColumnWidth;
            Label urlHeader = new __xx_xx___xx_xx__xx___(_urlHeaderText);
            _headerRow.PackStart(nameHeader);
            _headerRow.PackStart(urlHeader);
            // This call creates _entryRows, so it must come before anything that reads or adds
            // rows.
            LoadEntries(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_xx_x_x_xx_x_xx__);

            _buttonRow = new HBox();
            Button addButton = new _xxxx__xx_xx_x__x_x____x(_addButtonText);
            // The host receives the add and reset buttons only when running on Windows; on other
            // platforms they are used as created.
            if (_xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows) {
                _host._xx__x_x__xx___xx_x_x_(addButton);
            }

            addButton.Clicked += delegate (object sender, EventArgs e) {
                AddRow();
            };
            _buttonRow.PackStart(addButton);

            Button resetButton = new _xxxx__xx_xx_x__x_x____x(_resetButtonText);
            if (_xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows) {
                _host._xx__x_x__xx___xx_x_x_(resetButton);
            }

            resetButton.Clicked += delegate (object sender, EventArgs e) {
                ResetToDefaults();
            };
            _buttonRow.PackStart(resetButton);

            _mainBox = new VBox();
            RebuildLayout();
            Content = _mainBox;

            Width = DialogWidth;
            Shown += OnShown;
        }

        /// <summary>
        /// Sets seed to the sum of the first four key characters, cast to char so it wraps at
        /// 65536. Because % binds tighter than ^, each character is XORed with (seed + 7*i) % 255.
        /// For a seed of 300, character 0 is XORed with 45 and character 1 with 52. Applying the
        /// same key again restores the text.
        /// </summary>
        private static string Unscramble(string text,
            string key) {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Builds a new row box from the given entries without packing it anywhere. Callers must
        /// then call RebuildLayout before the rows appear. These rows are not checked against
        /// MaxEntryCount.
        /// </summary>
        private void LoadEntries(
            List<__x__x_xx____x______x_x_.___xxxxx_____xx_x___x_>
                entries) {
            _entryRows = new VBox();
            foreach (__x__x_xx____x______x_x_.___xxxxx_____xx_x___x_ entry in entries) {
                AddRow(entry);
            }
        }

        /// <summary>
        /// Passes _mainBox to a helper before packing, which lets the method run again after a
        /// reset. The packing order, header then rows then buttons, decides the vertical layout.
        /// </summary>
        private void RebuildLayout() {
            _xx_x_xxx___xx____xx._x__xx_xxx_xx_x_xxx__x_x(
                _mainBox);

            _mainBox.PackStart(_headerRow);
            _mainBox.PackStart(_entryRows);
            _mainBox.PackStart(_buttonRow);
        }

        private void OnShown(object sender, EventArgs args) {
            _nameEntry.SetFocus();
        }

        /// <summary>
        /// Makes two passes over the rows. The first pass collects a label for every row whose URL
        /// does not contain the entry type's marker string. The second pass runs only if no labels
        /// were collected and builds the entries to save.
        /// </summary>
        private void SaveEntries() {
            var
                entries =
                    new List<__x__x_xx____x______x_x_.___xxxxx_____xx_x___x_>();

            List<string> invalidNames = new List<string>();
            bool valid;
            for (int i = 0; i < _entryRows.Children.Count(); i++) {
                var cells = ((HBox)_entryRows.Children.ToArray()[i]).Children.ToArray();
                // Rows whose URL contains the marker are skipped and are not reported.
                if (((TextEntry)cells[1]).Text.Contains(__x__x_xx____x______x_x_.___xxxxx_____xx_x___x_._x_x__________x_x__xx_)) {
                    continue;
                }

                string text = ((TextEntry)cells[0]).Text;
                // A row with an empty name is reported by a fixed label plus its 1-based position,
                // so the third row is labeled with that label followed by 3.
                string item = ((!(text == "")) ? text : (Unscramble("¶kgu7", "¬¼¿Ñ\u0081v^æ\u0004Ò") + (i + 1)));
                invalidNames.Add(item);
            }

            valid = true;
            if (invalidNames.Count > 0) {
                string message = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    Unscramble(
                        "ÅáîúòÃ\u0085åÜ¢\u0094«´®\u0080\u0082µ\u0091akar2nCBKV(*\0:\u0010\u000E\u0015"
                        + "\u0003.÷ãþêÕ", "\"]µLhk"), 0, false) +
                                 Unscramble("t", ";\u0093J;ßc(é");

                // Places the separator string only between names, never before the first.
                for (int i = 0; i < invalidNames.Count; i++) {
                    if (i != 0) {
                        message += Unscramble("LG", "");
                    }

                    message += invalidNames[i];
                }

                __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(
                    _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                        Unscramble("", ""), 0, false), message);

                // Because the dialog stays open here, the user can correct the listed rows and
                // save again.
                valid = false;
            }

            if (valid) {
                for (int i = 0; i < _entryRows.Children.Count(); i++) {
                    var cells = ((HBox)_entryRows.Children.ToArray()[i]).Children.ToArray();
                    string name = ((TextEntry)cells[0]).Text;
                    string url = ((TextEntry)cells[1]).Text;
                    // Rows missing either a name or a URL are dropped without a message.
                    if (name != "" && url != "") {
                        // The prefix is inserted only when the URL starts with neither the
                        // 7-character nor the 8-character string. The length checks stop Substring
                        // from throwing on URLs that are too short.
                        if ((url.Length < 7 || url.Substring(0, 7) != Unscramble("", "")) && (url.Length < 8 || url.Substring(0, 8) != Unscramble("¢¥¬¯\u0095×ÛÔ", "p\u0099E{µ"))) {
                            url = url.Insert(0, Unscramble("ÌßÆÉúèá", "\u0085¬±À¿¿±ñ\u0088"));
                        }

                        entries.Add(
                            new __x__x_xx____x______x_x_.___xxxxx_____xx_x___x_(name, url));
                    }
                }

                // Replaces the whole static list, and only then is the host notified, so it sees
                // the new entries.
                __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_xx_x_x_xx_x_xx__ = entries;
                _host.___xx_x_x_xxxx__x_x_x_();
                Close();
            }
        }

        /// <summary>
        /// Builds a row from an existing entry, with the same three cells in the same order as the
        /// parameterless overload.
        /// </summary>
        private void AddRow(
            __x__x_xx____x______x_x_.___xxxxx_____xx_x___x_ entry) {
            HBox
                row = new HBox();

            TextEntry textEntry = new ______x___x_x_xx__xx___x();
            textEntry.Text = entry.____xxxxx_x_x___x__xxx_x;
            row.PackStart(textEntry);
            TextEntry textEntry2 = new ______x___x_x_xx__xx___x();
            textEntry2.WidthRequest = UrlColumnWidth;
            textEntry2.Text = entry.______xxx_xx_x_xx_x___x;
            row.PackStart(textEntry2);
            _entryRows.PackStart(row);
            _______xx__xx_xx____xx_x button = new _______xx__xx_xx____xx_x(_removeIconName, null) {
                VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24
            };
            row.PackStart(button);
            // The handler captures this row, so each remove button removes only its own row.
            button._x_xx_xx_xxx____x_x_xx += delegate (object sender, EventArgs e) {
                RemoveRow(row);
            };
        }

        /// <summary>
        /// Adds an empty row for the user to fill in. The limit of MaxEntryCount applies only to
        /// rows added here.
        /// </summary>
        private void AddRow() {
            HBox
                row;
            // Re-enables the remove button on a lone row, which RemoveRow disabled. This happens
            // before the limit check, so it also runs when no row is added.
            if (_entryRows.Children.Count() == 1) {
                ((_______xx__xx_xx____xx_x)((HBox)_entryRows.Children.ToArray()[0]).Children
                    .ToArray()[2]).Sensitive = true;
            }

            if (_entryRows.Children.Count() >= MaxEntryCount) {
                return;
            }

            row = new HBox();
            TextEntry textEntry = new ______x___x_x_xx__xx___x();
            textEntry.Text = "";
            row.PackStart(textEntry);
            TextEntry textEntry2 = new ______x___x_x_xx__xx___x();
            textEntry2.WidthRequest = UrlColumnWidth;
            textEntry2.Text = "";
            row.PackStart(textEntry2);
            _entryRows.PackStart(row);
            _______xx__xx_xx____xx_x button = new _______xx__xx_xx____xx_x(_removeIconName, null) {
                VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24
            };
            row.PackStart(button);
            button._x_xx_xx_xxx____x_x_xx += delegate (object sender, EventArgs e) {
                RemoveRow(row);
            };
        }

        /// <summary>
        /// Disposes the removed row and shrinks the window. When exactly one row remains, its
        /// remove button is disabled, so the list cannot be emptied from the dialog.
        /// </summary>
        private void RemoveRow(HBox row) {
            _entryRows.Remove(row);
            row.Dispose();
            UpdateHeight();
            if (_entryRows.Children.Count() == 1) {
                ((_______xx__xx_xx____xx_x)((HBox)_entryRows.Children.ToArray()[0]).Children
                    .ToArray()[2]).Sensitive = false;
            }
        }

        /// <summary>
        /// Replaces the rows with the type's default list. The layout rebuild is needed because
        /// LoadEntries creates a new row box that is not yet in the window.
        /// </summary>
        private void ResetToDefaults() {
            LoadEntries(
                __x__x_xx____x______x_x_.___xxxxx_____xx_x___x_.__xxxxxxxxx_x_xxxxxxxxx);

            RebuildLayout();
            UpdateHeight();
        }

        /// <summary>
        /// Copies the height requested by the main box to the window, so the window fits the
        /// current rows.
        /// </summary>
        private void UpdateHeight() {
            Height = _mainBox.HeightRequest;
        }
    }
}
