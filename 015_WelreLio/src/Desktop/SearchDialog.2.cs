/*
 * Shows a dialog where the user types text, picks an entry from the list held in Settings, and
 * launches a URL built from that entry and the URL-encoded text. The combo box is filled from that
 * list in order, so its selected index doubles as the list index used by DoSearch. After a search,
 * that index is written back to Settings. UpdateSearchButton runs after every text or selection
 * change, so a search is possible only with a valid index and non-empty text. RefillEngines
 * reloads the names from outside, and the edit button opens a modal window.
 */
using System;
using System.Net;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// The search window
    /// </summary>
    public class SearchDialog : _xx__x___xx____xx__x_x
    {
        private TextEntry searchEntry;
        private ComboBox engineCombo;
        private VBox mainBox;
        private HBox buttonBox;
        private Button editButton;
        private Label searchLabel;

        /// <summary>
        /// Applied to Width at the end of Initialize.
        /// </summary>
        private int defaultWidth = 300; //search window default width

        /// <summary>
        /// Fetched once per instance when the field initializes, before the constructor body runs,
        /// then assigned to Title in Initialize.
        /// </summary>
        private string dialogTitle =
            _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                "",
                0, false);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="searchText">the text to search for</param>
        public SearchDialog(string searchText)
        {
            Initialize(searchText);
        }

        /// <summary>
        /// Initialize the window
        /// </summary>
        /// <param name="inputText">the input text</param>
        private void Initialize(string inputText)
        {
            Title = dialogTitle;
            searchEntry = new __x_xxx__x__x_x__xxxxx_x();
            searchEntry.Text = inputText;
            // Re-evaluated on every text change, so clearing the entry disables searching at once.
            searchEntry.Changed += (_0, _1) => { UpdateSearchButton(); };

            // add the buttons
            ___x___xx____xxxx___x_(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(".ù­«¯ïøâ÷/P>2/8R=1.7)p}«{uw", 0, false),
                DoSearch);

            // The second button closes the dialog without searching or storing the selection.
            _xx_x_xx_x_x_x_x__xx_x_(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u0008$,+\t\u0003Z8îæãò", "Ð_ò'\u0007"), 0, false), () =>
            {
                Close();
            });

            editButton = new _xxx___x__xx_xx_xxxxx_xx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                Decode("AervNO\u0001aX&\u001878\u0012\u0004\u00061\u0015âæþÿ±ãÉÝÏ", "y\u0017\u0013aß®|À"), 0, false));

            // Only on Windows is the edit button narrowed to its preferred width plus a 10-unit
            // margin.
            if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
            {
                FitButtonToContent(editButton);
            }

            editButton.Clicked += (_0, _1) =>
            {
                OpenEditor();
            };

            //Buttons
            buttonBox = new HBox();
            searchLabel = new ______x_x_xxx______x__x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                @".\06'%4?8b\U→Ýäî÷¢ÆÙÈ·²¨¯\u00ADºÄUkml{oZ8(-ìÿâ¨ÒÏ\u0016\u0015\u00139\f2",
                0, false));
            buttonBox.PackStart(searchLabel);

            /* add combobox for common searches */
            engineCombo = new _____x_x__x___x_xx__x_xx();
            // Names are added in list order, so combo item i matches list item i;
            // UpdateSearchButton and DoSearch both rely on this.
            foreach (var engine in _x_xx__xx__x_xxx___x_xx_.Settings.__xx____xx_x__xx__x__xxx)
            {
                engineCombo.Items.Add(engine.__xxx__xx_x_x___xx_xxx__);
            }

            buttonBox.PackStart(engineCombo);

            // select the last used engine
            engineCombo.SelectedIndex = _x_xx__xx__x_xxx___x_xx_.Settings.______xx_x_x_____x____xx;
            // The stored index may be outside the current list; the range check in
            // UpdateSearchButton then keeps searching disabled.
            engineCombo.SelectionChanged += (_0, _1) => { UpdateSearchButton(); };

            buttonBox.PackStart(editButton);

            // Runs once after text and selection are set, so prefilled text with a valid stored
            // index starts enabled.
            UpdateSearchButton();

            /* Main window vertical box */
            mainBox = new VBox();
            mainBox.PackStart(searchEntry);
            mainBox.PackStart(buttonBox);

            Content = mainBox;
            this.Width = defaultWidth;
            Shown += OnShown;
        }

        /// <summary>
        /// Update search button state
        /// </summary>
        private void UpdateSearchButton()
        {
            // Enabled only when 0 <= index < Count and the text is non-empty. For example, with 3
            // entries, index 3 or -1 disables searching, and so does empty text.
            __x_xx_xx_xx_xxx__xx__xx.Sensitive = engineCombo.SelectedIndex > -1 &&
                                                engineCombo.SelectedIndex <
                                                _x_xx__xx__x_xxx___x_xx_
                                                    .Settings.__xx____xx_x__xx__x__xxx.Count
                                                && searchEntry.Text.Length > 0;
        }

        /// <summary>
        /// Select text in entry when shown
        /// </summary>
        private void OnShown(object sender, EventArgs args)
        {
            searchEntry.SetFocus();
            searchEntry.SelectionStart = 0;
            // Selects the whole text so typing replaces the prefilled search.
            searchEntry.SelectionLength = searchEntry.Text.Length;
        }

        /// <summary>
        /// Indexes the list directly with the combo index; the enabled-state check is what keeps
        /// this in range. UrlEncode turns "a b" into "a+b". One token in the entry's pattern is
        /// replaced with a decoded string, and the result is used as a format string with the
        /// encoded query as its only argument.
        /// </summary>
        private void DoSearch()
        {
            var engine = _x_xx__xx__x_xxx___x_xx_
                .Settings
                .__xx____xx_x__xx__x__xxx[engineCombo.SelectedIndex];
            string query = WebUtility.UrlEncode(searchEntry.Text);
            _xx_x_x______x____xx__.LaunchUrl(
                string.Format(engine._x__xxxx_xx_x_x__x____x
                    .Replace(_xx_x_____x___x._xxx____xxxx_x__xx_x____._xx__x__xxxxx_x__x__x___,
                        Decode(
                            "\u001E\\\u000E",
                            "Úº\nÅÒÄFÉ\u0008þ\u0010\u0012o")), query), true);

            // remember the last engine
            _x_xx__xx__x_xxx___x_xx_.Settings.______xx_x_x_____x____xx =
                engineCombo.SelectedIndex;
            // Closes only after the index has been stored in Settings.
            Close();
        }

        private void OpenEditor()
        {
            // Blocks until the editor closes, with this dialog as owner and parent.
            _x_xx__x___x____xxx_____ win = new _x_xx__x___x____xxx_____(DesktopMainWindow.CurrentBrain, this);
            win.RunModal(this);
        }


        /// <summary>
        /// Refill the combo box with the current engine names
        /// </summary>
        public void RefillEngines()
        {
            // Clears and re-adds all names; the selected index is not set again here.
            engineCombo.Items.Clear();
            foreach (var engine in _x_xx__xx__x_xxx___x_xx_.Settings.__xx____xx_x__xx__x__xxx)
            {
                engineCombo.Items.Add(engine.__xxx__xx_x_x___xx_xxx__);
            }
        }

        /// <summary>
        /// Resize the button to its contents. 
        /// Keep some margins around button content.
        /// </summary>
        /// <param name="button">the button</param>
        public void FitButtonToContent(Button button)
        {
            button.WidthRequest = button.Surface.GetPreferredSize(false).Width +
                                  10d;
        }

        /// <summary>
        /// Each char is XORed with ((seed + 7*i) % 255), because % binds tighter than ^. The seed
        /// is the 16-bit sum of the key's first four chars. For example, with seed 100, char 2 is
        /// XORed with 114. Keys shorter than four chars throw IndexOutOfRangeException.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
