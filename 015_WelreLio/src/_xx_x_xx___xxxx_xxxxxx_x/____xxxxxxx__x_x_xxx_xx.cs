using System;
using Xwt;
using System.Resources;
using _x______x____x__x_x_xx_.Cs.__x___x_x__x_x_xx__x_xx_;
using __xx_xxxxxx_x_xx_x__x____;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    /// <summary>
    /// Web search dialogue
    /// </summary>
    public class ____xxxxxxx__x_x_xxx_xx : _x___x__xxxxxxxxx__x_
    {
        /// <summary>
        /// Search text entry
        /// </summary>
        private Xwt.TextEntry queryEntry;
        /// <summary>
        /// Search engines combo box
        /// </summary>
        private Xwt.ComboBox engineCombo;
        /// <summary>
        /// Pad
        /// </summary>
        private VBox mainBox;
        /// <summary>
        /// Box for the search engine row
        /// </summary>
        private HBox engineRow;
        /// <summary>
        /// Button that opens the search engine manager
        /// </summary>
        private Xwt.Button manageButton;
        /// <summary>
        /// Search label
        /// </summary>
        private Xwt.Label engineLabel;
        /// <summary>
        /// Dialogue width
        /// </summary>
        private int dialogWidth = 300;
        /// <summary>
        /// Dialogue title
        /// </summary>
        private string dialogTitle = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ":3L\u009C"), 0, false);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text">The text to appear on the input box when opened</param>
        public ____xxxxxxx__x_x_xxx_xx(string text)
        {
            Initialize(text);
        }

        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Builds the dialogue
        /// </summary>
        /// <param name="text">The text to appear on the input box when opened</param>
        private void Initialize(string text)
        {
            Title = dialogTitle;

            queryEntry = new ___xxxxx_x__x__x__xx__x_();
            queryEntry.Text = text;
            queryEntry.Changed += (object sender, EventArgs e) =>
            {
                UpdateSearchState();
            };

            _x___xxx_xxxxxxxxx_x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\n<=\u000F\u0005\u0016V(ãïÇþÃÛÓßú¬\u00AD¿µ\u0086Æ¼\u0093\u009Cwo{", "â&0\u0015("), 0, false), () => Search());

            __x___x_x____x_____x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0003=;\"2\nE1\u0015ïôë", "%MÇ\u0007"), 0, false), () => { Close(); });

            manageButton = new ______x_xx____x__x__xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("°\u0092bf~\u007F1qHVh'(\"46!\u0005\u0012\u0016îï¡ÓùÍß", "x¹Zh_\u0012²\u0089>éPû"), 0, false));
            if (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
                _x_x_xxxxx_xxxx_x_xx_x_x(manageButton);

            // Search engine manager button handler
            manageButton.Clicked += (object sender, EventArgs e) =>
            {
                ManageSearchEngines();
            };
            engineRow = new Xwt.HBox();
            engineLabel = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("·\u0093ce\u007Fp0rIQi$)=55 \u0002\u0013\u0015ïà\u00A0ÆùÂØÒÐú¨ª½µ\u0087", "\\k·t\u001E\u0015v"), 0, false));
            engineRow.PackStart(engineLabel);

            // Search engine
            engineCombo = new _x__x__x__xxxx____x_____();
            foreach (WelreLio._x______xxxx_x_x__x_xx_.___xxxx____x_xxx_xx_xxx engine in _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xxxx__x_xxx_xx______)
                engineCombo.Items.Add(engine.__xxx______xxx_____x__x); // The external search engine options
            engineRow.PackStart(engineCombo);
            // Set the selected search engine to the default one
            engineCombo.SelectedIndex = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xx___xx_x__xx_x____xx_;
            engineCombo.SelectionChanged += (object sender, EventArgs e) =>
            {
                UpdateSearchState();
            };

            engineRow.PackStart(manageButton);

            UpdateSearchState();

            // Pad
            mainBox = new VBox();
            mainBox.PackStart(queryEntry);
            mainBox.PackStart(engineRow);

            Content = mainBox;
            Width = dialogWidth;

            Shown += OnShown;
        }

        /// <summary>
        /// Resolves the search button status
        /// </summary>
        private void UpdateSearchState()
        {
            _x__xx__xx___xx__xxxx_x_.Sensitive =
                engineCombo.SelectedIndex > -1 && engineCombo.SelectedIndex < _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xxxx__x_xxx_xx______.Count &&
                queryEntry.Text.Length > 0;
        }

        /// <summary>
        /// Triggered when the dialog is shown
        /// </summary>
        private void OnShown(object sender, EventArgs args)
        {
            queryEntry.SetFocus();
            queryEntry.SelectionStart = 0;
            queryEntry.SelectionLength = queryEntry.Text.Length;
        }

        /// <summary>
        /// Handler for searching a web page
        /// </summary>
        private void Search()
        {
            WelreLio._x______xxxx_x_x__x_xx_.___xxxx____x_xxx_xx_xxx engine = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xxxx__x_xxx_xx______[engineCombo.SelectedIndex];

            string query = System.Net.WebUtility.UrlEncode(queryEntry.Text);

            ____x___x_xx___xxx_xx_xx.__x_xxxxx_xxxx____(string.Format(engine._____x_x__x_x__x___xx_x_.Replace(WelreLio._x______xxxx_x_x__x_xx_.___xxxx____x_xxx_xx_xxx._x___x____x_x__xxx_xx__x, DecodeString("÷£ç", "")), query), true);

            _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xx___xx_x__xx_x____xx_ = engineCombo.SelectedIndex;

            Close();
        }

        /// <summary>
        /// Handler for the manager search engine option
        /// </summary>
        private void ManageSearchEngines()
        {
            _x_x_xx__xxxxxx_x_x____x manager = new _x_x_xx__xxxxxx_x_x____x(______xxxxx__x____xxxxxx.__x_____xx_x__xx__xxxx_x, this);
            manager._x_xxxxxx_xxxx_x_x_x_x(this);
        }

        /// <summary>
        /// Refreshes the search engine list
        /// </summary>
        public void _x_xxxx__xxx_x_xx__xxx_()
        {
            engineCombo.Items.Clear();
            foreach (WelreLio._x______xxxx_x_x__x_xx_.___xxxx____x_xxx_xx_xxx engine in _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xxxx__x_xxx_xx______)
                engineCombo.Items.Add(engine.__xxx______xxx_____x__x); // The external search engine options
        }

        /// <summary>
        /// Fixes a button width
        /// </summary>
        /// <param name="button">The button to resize</param>
        public void _x_x_xxxxx_xxxx_x_xx_x_x(Xwt.Button button)
        {
            button.WidthRequest = button.Surface.GetPreferredSize(false).Width + 10;
        }
    }
}
