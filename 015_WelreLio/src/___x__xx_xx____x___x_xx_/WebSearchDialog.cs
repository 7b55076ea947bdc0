/*
 * Shows a small dialog that takes a query and a provider chosen from the list in
 * _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_, then passes a URL built from both to
 * _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx. Initialize builds the widgets and wires the entry
 * and combo box events to UpdateSearchButton, which keeps __x____x_x__xx_x_xx_xx_x sensitive only
 * while both inputs are valid. Search indexes the shared provider list with the combo index and
 * writes that index back as the stored selection, so combo items must stay in list order.
 * Localized strings are looked up with keys produced by Decode.
 */
using System.Net;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x___________xx_x_xx;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class WebSearchDialog : ___xxx_xxxxxxxx_x_x_
{
    private Xwt.TextEntry searchEntry;
    private Xwt.ComboBox providerComboBox;
    private Xwt.VBox mainBox;
    private Xwt.HBox bottomBox;
    private Xwt.Button settingsButton;
    private Xwt.Label providerLabel;
    private int dialogWidth = 300;

    /// <summary>
    /// Evaluated once per instance as a field initializer, before the constructor body runs, so
    /// Initialize can assign it to Title.
    /// </summary>
    private string dialogTitle =
        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("þ¨©£¹ºÊ¼\u0097\u009BRmnd~Lo[X,(){\u0008\n\u001E\u001D\u001D", "̺Ø\u00A0ˮ̂P"), 0, false);

    public WebSearchDialog(string initialText)
    {
        Initialize(initialText);
    }

    private void Initialize(string initialText)
    {
        Title = dialogTitle;

        searchEntry = new _x__xxx_x_xx_xx____xx_x();
        searchEntry.Text = initialText;
        searchEntry.Changed += (sender, e) =>
        {
            UpdateSearchButton();
        };
        // Search is handed over as the callback here; the sensitivity set in UpdateSearchButton is
        // what keeps it from running with an invalid index or empty text.
        _xxx_x_________x_xxx_xx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¯\u009B\u0098mgh8JAIa\\!5-=\u0018\n\u000B\u001D\u0017\u0018¨ÞñúÐÊØ",
            ".Ë6»õ\u0081"), 0, false), Search);
        _x___x__xxxxxx_xxx__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0080œŸ@Ž", "«;ë\u0088:\u0097êe¯ù9î\u00A0"), 0, false), () => { Close(); });

        settingsButton = new __x__x____x___xxx_x____x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("&Htvqh.vkb$", "ÆÇMöW\u0093ö\u007FO7í±"), 0, false));
        // Widens the settings button to its preferred size plus a margin, only when running on
        // Windows.
        if (WelreLio.Core.ClientInfo.IsWindows)
            FitButtonWidth(settingsButton);
        settingsButton.Clicked += (sender, e) =>
        {
            OpenSettings();
        };

        bottomBox = new();
        providerLabel = new ___xx__x_xx__xxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("0?;k9%!n", "R3\u000CxÝ¹"), 0, false));
        bottomBox.PackStart(providerLabel);

        providerComboBox = new _x__x_xx_x__x_xxx_____x_();
        // Items are added in list order, so combo index N names the same provider as list index N;
        // Search relies on this.
        foreach (_xx___x__x_x_xxxxx_x__xx provider in _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xxx___xxxxx___xxx_x)
            providerComboBox.Items.Add(provider._x_xxxxxxxxx____x_x_xxx_);
        bottomBox.PackStart(providerComboBox);
        // The stored index is applied before SelectionChanged is subscribed, so this assignment
        // does not trigger UpdateSearchButton; the explicit call below sets the initial state
        // instead.
        providerComboBox.SelectedIndex = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxx_x_xx_____x_x_x__x;
        providerComboBox.SelectionChanged += (sender, e) =>
        {
            UpdateSearchButton();
        };
        bottomBox.PackStart(settingsButton);
        UpdateSearchButton();

        mainBox = new();
        mainBox.PackStart(searchEntry);
        mainBox.PackStart(bottomBox);

        Content = mainBox;

        Width = dialogWidth;

        Shown += OnShown;
    }

    private void UpdateSearchButton()
    {
        // The index must lie in 0..Count-1 and the text must be non-empty; for example, with three
        // providers an index of 3 or -1 leaves the action disabled.
        __x____x_x__xx_x_xx_xx_x.Sensitive = providerComboBox.SelectedIndex > -1 &&
                                             providerComboBox.SelectedIndex <
                                             _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_
                                                 ._xx_xxx___xxxxx___xxx_x.Count &&
                                             searchEntry.Text.Length > 0;
    }

    private void OnShown(object sender, EventArgs args)
    {
        // Focusing and selecting the whole entry on show means typing replaces the initial text
        // rather than appending to it.
        searchEntry.SetFocus();
        searchEntry.SelectionStart = 0;
        searchEntry.SelectionLength = searchEntry.Text.Length;
    }

    private void Search()
    {
        _xx___x__x_x_xxxxx_x__xx provider = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xxx___xxxxx___xxx_x[providerComboBox.SelectedIndex];
        // The query is URL-encoded before insertion so spaces and reserved characters survive; for
        // example, "a b" becomes "a+b".
        string query = WebUtility.UrlEncode(searchEntry.Text);
        // The provider template first has its placeholder constant replaced with a decoded string,
        // then string.Format inserts the encoded query into the result.
        _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(string.Format(provider._x_xxxxxxxxx_____x_xxx_.Replace(_xx___x__x_x_xxxxx_x__xx.___x__xx___xx_x_xx_x, Decode("z8r", "mêî¹\u0083<")), query), true);
        // The selection is saved before Close so the next dialog opens on the same provider.
        _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxx_x_xx_____x_x_x__x = providerComboBox.SelectedIndex;
        Close();
    }

    public void FitButtonWidth(Xwt.Button button)
    {
        // Adds 10 to the preferred width; for example, a preferred width of 80 gives a request of
        // 90.
        button.WidthRequest = button.Surface.GetPreferredSize().Width + 10;
    }

    private void OpenSettings()
    {
        _x_x_xx__x__xxxxx_xx_x dialog = new(__x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx, this);
        dialog.___xxxx_x____xxx____x___(this);
    }

    public void RefreshProviders()
    {
        // Rebuilds the items from the same list and in the same order, keeping combo and list
        // indices aligned.
        providerComboBox.Items.Clear();
        foreach (_xx___x__x_x_xxxxx_x__xx provider in _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xxx___xxxxx___xxx_x)
            providerComboBox.Items.Add(provider._x_xxxxxxxxx____x_x_xxx_);
    }

    /// <summary>
    /// Needs a key of at least four characters; shorter keys throw IndexOutOfRangeException at
    /// key[3].
    /// </summary>
    private static string Decode(string text, string key)
    {
        // The sum of the first four key characters is cast to char, so it wraps at 65536.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // Each character is XORed with (seed + 7i) mod 255, which only alters its low eight
            // bits; for example, seed 300 at i = 2 gives 314 mod 255 = 59. Because XOR undoes
            // itself, applying Decode twice with the same key returns the input.
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        }
        return new string(chars);
    }
}
