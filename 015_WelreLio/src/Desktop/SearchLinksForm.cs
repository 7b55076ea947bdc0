/*
 * Edits the application's list of web search links as rows of name and URL entries, loaded from
 * App.Settings.SearchLinks. Each row is an HBox holding a name entry, a URL entry and a remove
 * button in that order, and Save, AddEmptyRow and RemoveRow rely on those child positions. The add
 * and reset buttons change the rows in place, and reset rebuilds the row box and repacks the main
 * box. Save checks every URL for the search-term token and refuses to close while any row fails.
 * Otherwise it writes the filled rows back to the settings and refreshes the brain window.
 */
using System;
using WelreLio.Desktop;
using WelreLio.Model;

namespace WelreLio.Desktop;

public class SearchLinksForm : BaseDialog
{
    private const int FormWidth = 560;

    private const int NameColumnWidth = 100;

    private const int UrlColumnWidth = 400;

    /// <summary>
    /// Only AddEmptyRow enforces this cap, so CreateRows still adds every link it is given.
    /// </summary>
    private const int MaxRows = 12;

    private Brain _brain;

    private Xwt.TextEntry _nameEntry;

    private BrainWindow _brainWindow;

    private Xwt.VBox _rowsBox;

    private Xwt.HBox _headerBox;

    private Xwt.HBox _buttonsBox;

    private Xwt.VBox _mainBox;

    /// <summary>
    /// Field initializers run before the constructor body, and the static Decode makes these texts
    /// available to BuildUi.
    /// </summary>
    private string _removeIconName = Decode(
        "",
        "*ø\u0085b\u007F¯Ý=");

    private string _nameHeaderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
        Decode(
            "",
            "RL5\u0086Âu"), 0, false);

    private string _urlHeaderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);

    private string _addRowText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
        "ëßÜ¨¤µ÷·\u0082\u008C¦\u0099eyqqdNOYS$d\u0010<;(\u0008\u0003",
        "²ª\u001B7Ùô\u0087F"), 0, false);

    private string _resetText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);

    public SearchLinksForm(Brain brain,
        BrainWindow brainWindow)
    {
        _brain = brain;
        _brainWindow = brainWindow;
        BuildUi();
    }

    private void BuildUi()
    {
        base.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
            "\u00173\0\u0004\0\u0011SÓîðÊÅÆÜÖÔ\u0087£°´°\u0081Ã\u00A0\u0092wft",
            ""), 0, false);
        _nameEntry = new StyledTextEntry();
        _nameEntry.Text = _brain.Info.Name;
        AddOkButton(Save);
        AddCancelButton();
        _headerBox = new Xwt.HBox();
        Xwt.Label nameHeader = new FormLabel(_nameHeaderText);
        ((Xwt.Widget)nameHeader).WidthRequest = 100.0;
        Xwt.Label urlHeader = new FormLabel(_urlHeaderText);
        ((Xwt.Box)_headerBox).PackStart((Xwt.Widget)nameHeader);
        ((Xwt.Box)_headerBox).PackStart((Xwt.Widget)urlHeader);
        // The rows must exist before PackMainBox runs, because PackMainBox packs the current
        // _rowsBox.
        CreateRows(App.Settings.SearchLinks);
        _buttonsBox = new Xwt.HBox();
        Xwt.Button addButton = new StyledButton(_addRowText);
        // Extra button styling is applied through the brain window on macOS only.
        if (WelreLio.Common.Platform.IsMac)
        {
            _brainWindow.ApplyButtonStyle(addButton);
        }

        addButton.Clicked += (sender, e) => { AddEmptyRow(); };
        ((Xwt.Box)_buttonsBox).PackStart((Xwt.Widget)addButton);
        Xwt.Button resetButton = new StyledButton(_resetText);
        if (WelreLio.Common.Platform.IsMac)
        {
            _brainWindow.ApplyButtonStyle(resetButton);
        }

        resetButton.Clicked += (sender, e) => { ResetToDefaults(); };
        ((Xwt.Box)_buttonsBox).PackStart((Xwt.Widget)resetButton);
        _mainBox = new Xwt.VBox();
        PackMainBox();
        Content = _mainBox;
        base.Width = FormWidth;
        base.Shown += OnShown;
    }

    /// <summary>
    /// Each call replaces _rowsBox with a new box, so the caller has to repack _mainBox for the new
    /// rows to appear.
    /// </summary>
    private void CreateRows(
        System.Collections.Generic.List<WebLink> links)
    {
        _rowsBox = new Xwt.VBox();
        foreach (WebLink link in links)
        {
            AddRow(link);
        }
    }

    private void PackMainBox()
    {
        // Clearing first lets a reset repack without duplicating the header, rows or buttons, and
        // the packing order fixes their vertical layout.
        BoxHelper.Clear((Xwt.Box)_mainBox);
        ((Xwt.Box)_mainBox).PackStart((Xwt.Widget)_headerBox);
        ((Xwt.Box)_mainBox).PackStart((Xwt.Widget)_rowsBox);
        ((Xwt.Box)_mainBox).PackStart((Xwt.Widget)_buttonsBox);
    }

    private void OnShown(object sender,
        EventArgs args)
    {
        _nameEntry.SetFocus();
    }

    /// <summary>
    /// Works in two passes over the rows: it validates everything first, and it saves only when no
    /// row has failed.
    /// </summary>
    private void Save()
    {
        System.Collections.Generic.List<WebLink> links =
            new System.Collections.Generic.List<WebLink>();
        System.Collections.Generic.List<string> invalidNames = new System.Collections.Generic.List<string>();
        bool isValid;
        // The rows are re-enumerated on every iteration, and widgets[0] is the name entry and
        // widgets[1] the URL entry.
        for (int i = 0; i < System.Linq.Enumerable.Count(_rowsBox.Children); i++)
        {
            Xwt.Widget[] widgets =
                System.Linq.Enumerable.ToArray(
                    ((Xwt.Box)(Xwt.HBox)System.Linq.Enumerable.ToArray(_rowsBox.Children)[i])
                    .Children);
            // Any row whose URL lacks WebLink.SearchTermToken is reported, including a row with an
            // empty name.
            if (!(widgets[1] as Xwt.TextEntry).Text.Contains(WebLink.SearchTermToken))
            {
                string name = (widgets[0] as Xwt.TextEntry).Text;
                // An unnamed row is listed by the decoded label followed by its 1-based position,
                // so an unnamed third row ends in "3".
                string displayName = (name == "" ? (Decode("zT*.r", "D~\u00ADÅF") + (i + 1).ToString()) : name);
                invalidNames.Add(displayName);
            }
        }

        isValid = true;
        if (invalidNames.Count > 0)
        {
            string message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decode(
                    "pR#%?0p2\t\u0011)äéýõõàÂÓÕ¯\u00A0à\u0098µ\u0090\u0099\u0098\u0096gSog{F^aJP+= ",
                    "¾ªèá»I)8·Ù\\"),
                0, false) + Decode("¶", "");
            for (int j = 0; j < invalidNames.Count; j++)
            {
                // The separator goes only between names, never before the first one.
                if (j != 0)
                {
                    message += Decode("\u0097â",
                        "4¼åä*\u0019\u0097\u0089:Ë.9x");
                }

                message += invalidNames[j];
            }

            App.Dialogs.ShowError(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
                    "",
                    ""), 0, false), message);
            // The dialog stays open so the user can correct the listed rows.
            isValid = false;
        }

        if (isValid)
        {
            for (int k = 0; k < System.Linq.Enumerable.Count(_rowsBox.Children); k++)
            {
                Xwt.Widget[] widgets =
                    System.Linq.Enumerable.ToArray(
                        ((Xwt.Box)(Xwt.HBox)System.Linq.Enumerable.ToArray(
                            _rowsBox.Children)[k]).Children);
                string name = (widgets[0] as Xwt.TextEntry).Text;
                string url = (widgets[1] as Xwt.TextEntry).Text;
                // A row with an empty name or an empty URL is dropped without any error.
                if (name != "" && url != "")
                {
                    // A URL is left as it is if its first 7 or first 8 characters match one of the
                    // two decoded prefixes, and otherwise a decoded prefix is inserted at its
                    // start.
                    if (url.Substring(0, 7) != Decode("YLK6w{t", "?*¢%") &&
                        url.Substring(0, 8) != Decode("", ""))
                    {
                        url = url.Insert(0, Decode("",
                            "Ýñ=\u007FL\u000CF\u001Dº"));
                    }

                    links.Add(new WebLink(name, url));
                }
            }

            // The settings list is replaced as a whole, and the brain window is then told to
            // reload its search links.
            App.Settings.SearchLinks = links;
            _brainWindow.RefreshSearchLinks();
            base.Close();
        }
    }

    /// <summary>
    /// The three children are packed in the order the index-based lookups expect: name, URL, remove
    /// button.
    /// </summary>
    private void AddRow(WebLink link)
    {
        Xwt.HBox row = new Xwt.HBox();
        Xwt.TextEntry nameEntry = new StyledTextEntry();
        nameEntry.Text = link.Name;
        ((Xwt.Box)row).PackStart((Xwt.Widget)nameEntry);
        Xwt.TextEntry urlEntry = new StyledTextEntry();
        ((Xwt.Widget)urlEntry).WidthRequest = UrlColumnWidth;
        urlEntry.Text = link.Url;
        ((Xwt.Box)row).PackStart((Xwt.Widget)urlEntry);
        ((Xwt.Box)_rowsBox).PackStart((Xwt.Widget)row);
        IconButton removeButton = new IconButton(_removeIconName,
            null);
        removeButton.VerticalPlacement = Xwt.WidgetPlacement.Center;
        removeButton.MinWidth = 24.0;
        removeButton.MinHeight = 24.0;
        ((Xwt.Box)row).PackStart((Xwt.Widget)removeButton);
        // Each remove handler captures its own row, so pressing the button removes exactly that
        // row.
        removeButton.Pressed += (sender, e) => { RemoveRow(row); };
    }

    /// <summary>
    /// Works the same way as OpenAiForm's Decode: the seed is the sum of the first four key
    /// characters, and each character is XORed with (seed + index * 7) % 255.
    /// </summary>
    private static string Decode(string text,
        string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] +
               key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    private void AddEmptyRow()
    {
        // RemoveRow disables the last remaining row's remove button, so adding a second row has to
        // enable it again.
        if (System.Linq.Enumerable.Count(_rowsBox.Children) == 1)
        {
            (System.Linq.Enumerable.ToArray(
                ((Xwt.Box)(Xwt.HBox)System.Linq.Enumerable.ToArray(_rowsBox.Children)[0])
                .Children)[2] as IconButton).Sensitive = true;
        }

        // At MaxRows rows the button does nothing, and a new row starts with both of its entries
        // empty.
        if (System.Linq.Enumerable.Count(_rowsBox.Children) < MaxRows)
        {
            Xwt.HBox row = new Xwt.HBox();
            Xwt.TextEntry nameEntry = new StyledTextEntry();
            nameEntry.Text = "";
            ((Xwt.Box)row).PackStart((Xwt.Widget)nameEntry);
            Xwt.TextEntry urlEntry = new StyledTextEntry();
            ((Xwt.Widget)urlEntry).WidthRequest = UrlColumnWidth;
            urlEntry.Text = "";
            ((Xwt.Box)row).PackStart((Xwt.Widget)urlEntry);
            ((Xwt.Box)_rowsBox).PackStart((Xwt.Widget)row);
            IconButton removeButton = new IconButton(_removeIconName,
                null);
            removeButton.VerticalPlacement = Xwt.WidgetPlacement.Center;
            removeButton.MinWidth = 24.0;
            removeButton.MinHeight = 24.0;
            ((Xwt.Box)row).PackStart((Xwt.Widget)removeButton);
            removeButton.Pressed += (sender, e) => { RemoveRow(row); };
        }
    }

    private void RemoveRow(Xwt.HBox row)
    {
        ((Xwt.Box)_rowsBox).Remove((Xwt.Widget)row);
        ((System.ComponentModel.Component)row).Dispose();
        UpdateHeight();
        // Once one row is left, its remove button is disabled, so the remove buttons can never
        // empty the list.
        if (System.Linq.Enumerable.Count(_rowsBox.Children) == 1)
        {
            (System.Linq.Enumerable.ToArray(
                ((Xwt.Box)(Xwt.HBox)System.Linq.Enumerable.ToArray(_rowsBox.Children)[0])
                .Children)[2] as IconButton).Sensitive = false;
        }
    }

    /// <summary>
    /// The new default rows replace the current ones, and Save still has to be pressed before the
    /// settings change.
    /// </summary>
    private void ResetToDefaults()
    {
        CreateRows(WebLink.Defaults);
        PackMainBox();
        UpdateHeight();
    }

    private void UpdateHeight()
    {
        // The dialog takes its height from the main box's requested height.
        base.Height = _mainBox.HeightRequest;
    }
}
