/*
 * Shows a balloon popup where the user searches for a link, pages through the results and builds a
 * multi-line share text around the chosen URL. The constructor places the balloon relative to a
 * widget or a given point, builds the controls and starts the first search. Editing the name
 * entry, changing the sensitivity combo or toggling the titles-only checkbox resets the result
 * offset and calls RefreshBrainLink, which awaits SearchEngine.SearchAsync, replaces the HTML view
 * content and updates the page label and buttons. A single click on a result stores its link in
 * ShareUrl, closes the dialog and raises LinkClicked, while a double click stores it and rewrites
 * the link field. The handlers share _currentPage and _response.
 */
using Ixlerio;
using Ixlerio.Search;
using Ixlerio.Views;
using SkiaSharp;
using System;
using System.Threading.Tasks;
using WelreLio.Common;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs;

/// <summary>
/// Carries the link chosen in the results view to LinkClicked subscribers.
/// </summary>
public class ShareBrainEventArgs(string link) : EventArgs
{
    public readonly string Link = link;
}

public class PublishBrainDialog : BalloonWindow
{
    /// <summary>
    /// Also assigned to Height, which the constructor uses to check whether the balloon fits below
    /// the widget.
    /// </summary>
    private const int DialogHeight = 585;

    /// <summary>
    /// Gap between the widget and the balloon, smaller on compact platforms; it is counted twice
    /// when the balloon flips above the widget.
    /// </summary>
    private static readonly int _topMargin = Platform.IsCompact ? 5 : 10;

    /// <summary>
    /// Built once from two S results and placed before each converted link in BrainUrlLink.
    /// </summary>
    private static readonly string _defaultLinkText = string.Concat(
        S("¯\u0085\u0083\u009Dm'geoVG\u0011\\P*\"&{\u0011\0\u0004W\u001Fèéç¶\u0081ËÀØÎ¡¨¦¼\u0094\u0092\u009CÕ\u009D`bbpSDG[[c/=1+JM\u0007\u001Eæ©ôø¾ÀÅÆÉ¬§«ö©\u0081\u0086\u0082\u0096s(fx~MO[]5):u)\u0017J\u001D\u0019\u001Déÿñ»ÇÝ\u0090ÓÑ©£¡¿Á\u0085\u008E\u0091\u0093d,rvHYZW\u0013d",
            "\rÊÎ=\u009Bkd(\u000C\u0084ð{á"),
        S("\u008C\u00A0º²\u0096Ë\u0081\u009Ce(y\u007FkAY@X`.>&)\u000EJ\u001F\r\u0011å\u00ADõ÷ËØÅÒÊå®º¸\u0084\u0086\u008B\u0083\u0090%i}sL\u0006\u000F\u007FSd&3*\u0013\u0006N\u0001\u0019îúþê¿ÈÈ×\u009B¤¬¥°·\u0084\u0098ÝÚL|~t>D@ZK4-;v?\r\t\u0017\u0017äòãµùÍÃÜ\u0098Ù§®½·\u008B\u009A\u0099\u0084Þa\u007FumKMQ\u0019\u001E\u000B% 6A\u0006\u001A\u0018\u001E¤æû¹É×ÝÀÑã¬°\u00AD¼\u008F\u008F\u0081\u0088#|xl~C\rUW+8%2*E\u0002\u0016\u0019¡ýãúüÉÈÝË°¢¼û",
            "w×Â¶ØoM\u008Fô"));

    /// <summary>
    /// Raised only from HtmlRenderer_LinkSelected, after the dialog has been closed.
    /// </summary>
    public EventHandler<ShareBrainEventArgs> LinkClicked;

    /// <summary>
    /// May be null, in which case BrainUrlLink is null too.
    /// </summary>
    public string ShareUrl { get; private set; }

    /// <summary>
    /// Chosen once per dialog from BrainSession.IsPrivate, then passed to every search and included
    /// in the link text.
    /// </summary>
    private string _linkType = BrainSession.IsPrivate ? S("7>9\0\u000B\u0012", "#HÙ\u000C@Ì") : S("îÕÜÃÊ2", "DÆ\u0090CpÐW");
    private string _name;

    private readonly Widget _widget;
    private PopupLayout.Position _position;

    private IxlerioWidgets.TextField _linkField;
    private IxlerioWidgets.TextField _nameEntry;
    private ComboBox _sensitivityCombobox;
    private FlatCheckBox _titlesOnlyCheckbox;
    private IIxlerioWrapperView _wrapperView;
    private Label _pageLabel;
    private Button _buttonBack;
    private Button _buttonNext;
    /// <summary>
    /// A result offset rather than a page number: it moves in steps of 25, and 0 means the first
    /// result.
    /// </summary>
    private int _currentPage;
    /// <summary>
    /// Stays null until the first search completes, so both link handlers ignore clicks until then.
    /// </summary>
    private SearchEngine.SearchResult _response;

    /// <summary>
    /// Time of the latest name-entry change, used to debounce searches.
    /// </summary>
    private DateTime _lastRefresh = DateTime.UtcNow;

    public PublishBrainDialog(Widget widget, string shareUrl, string name, Point location) : base(widget)
    {
        _widget = widget;
        ShareUrl = shareUrl;
        // Names longer than 500 characters are cut to 500; a null name passes through and counts
        // as no name in BrainUrlLink.
        if (name is { Length: > 500 })
            name = name[..500];
        _name = name;

        Width = 500;
        Height = DialogHeight;
        Padding = 0;

        // Point.Zero means the caller gave no point, so the balloon is centred under the widget or
        // flipped above it.
        if (location == Point.Zero)
        {
            var widgetBounds = WidgetHelper.GetScreenBounds(_widget);
            var center = widgetBounds.Center;
            // For example, a widget centred at X 300 gives a left edge of 300 - 250 = 50, so the
            // 500-wide dialog sits centred on it; Y becomes the widget's bottom edge plus the
            // margin.
            center.X += -(Width / 2);
            center.Y += widgetBounds.Height / 2 + _topMargin;
            var screenBounds = _widget.ParentWindow.Screen.VisibleBounds;
            // If the dialog would pass the visible screen bottom, it moves above the widget
            // instead.
            if (center.Y + Height > screenBounds.Bottom)
            {
                // From Y 710 (widget bottom 700, margin 10, widget height 30), 710 - (585 + 30 +
                // 20) = 75, so the dialog ends at 660, ten units above the widget top at 670.
                center.Y -= Height + _widget.ScreenBounds.Height + _topMargin * 2;
                _position = PopupLayout.Position.Above;
            }
            else
            {
                _position = PopupLayout.Position.Below;
            }

            Location = center;
        }
        else
        {
            // At an explicit point no side faces the widget, so neither tail margin below is
            // applied.
            MoveToPoint(location.X, location.Y, _widget);
            _position = PopupLayout.Position.AtPoint;
        }

        // Main Pane
        var mainPane = new VBox();
        var mainvbox = new VBox
        {
            Spacing = 0,
            Margin = 5
        };

        // The 17-unit margin goes on the side facing the widget, where DrawItemBackground offsets
        // the balloon shape.
        if (_position == PopupLayout.Position.Above)
        {
            mainvbox.MarginBottom = 17;
        }
        else if (_position == PopupLayout.Position.Below)
        {
            mainvbox.MarginTop = 17;
        }

        mainvbox.Spacing = 0;
        mainPane.PackStart(mainvbox);

        Content = mainPane;

        var cwb = new VBox { HeightRequest = 100 };
        mainvbox.PackStart(cwb);
        _linkField = new IxlerioWidgets.TextField(TextModel.FieldKind.MultiLine, false, true, false);
        // The first text uses the ShareUrl passed in and the truncated name.
        _linkField.Text = BrainUrlLink;
        _linkField.WrapperView.View.SetPadding(0, 0, 0, 10);
        cwb.PackStart(_linkField);

        var hBox_4 = new HBox { MarginTop = 5, MarginBottom = 10 };
        mainvbox.PackStart(hBox_4);

        _nameEntry = new IxlerioWidgets.TextField(TextModel.FieldKind.SingleLine, true, false, true) { WidthRequest = 150 };
        _nameEntry.PlaceholderText = Localizer.GetText(S("ÍùöòÊË\u009Dü®¦»\u0085¸\u0088\u008E\u0091\u008Dnz!ExEYQQ\u0006( !/", "wbmB\n59~/\u001BH"), 0, false);
        // Every keystroke passes through the debounce in _checkbox_b_TitleEditBoxChanged rather
        // than searching at once.
        _nameEntry.TextChanged += _checkbox_b_TitleEditBoxChanged;
        _nameEntry.DefaultRemoved = true;
        hBox_4.PackStart(_nameEntry);

        hBox_4.PackStart(new TopMargin4Label(
            Localizer.GetText(S("`BSU/ `\u00133\r\u001E\"\u001D\u0013ãîàôÐ\u0087ãØÌ±", "ÜmÕ\u0004FÏÁi\u0084"), 0, false)
            + S("\u0019\n", ":¹gÇG\u001AmöÖa\u0002")
            ));

        _sensitivityCombobox = new FlatComboBox();
        _sensitivityCombobox.Items.Add(SearchSensitivity.Exact,
            Sensitivity(SearchSensitivity.Exact));
        _sensitivityCombobox.Items.Add(SearchSensitivity.Normal,
            Sensitivity(SearchSensitivity.Normal));
        _sensitivityCombobox.Items.Add(SearchSensitivity.Broad,
            Sensitivity(SearchSensitivity.Broad));
        _sensitivityCombobox.Items.Add(SearchSensitivity.Loose,
            Sensitivity(SearchSensitivity.Loose));
        // RefreshBrainLink casts SelectedItem to SearchSensitivity, so every item added here must
        // use that enum as its key.
        _sensitivityCombobox.SelectedItem = SearchSensitivity.Normal;
        _sensitivityCombobox.SelectionChanged += RenderingCombobox_SelectionChanged;
        hBox_4.PackStart(_sensitivityCombobox);

        _titlesOnlyCheckbox = new FlatCheckBox(Localizer.GetText(S("\u0083§´°\u008C\u008Dß¾oizFyOORLP4c\u001B5\u000E\u0010\"\u0012\u001DàâçÜÎÆÛÅ", "Ë®¾Ü½ándVf\u007F"), 0, false)
        )
        {
            MarginTop = 4,
            MarginBottom = 4,
        };
        _titlesOnlyCheckbox.TooltipText = Localizer.GetText(S("y-*>6\u0007I(\u001A\u0012÷ÙôôúÅÙÛÉì\u0086¾»§·\u0089\u0090\u009Fl}VxpQ_", "aar\u0008Ñ¦O"), 1, false);
        _titlesOnlyCheckbox.Toggled += _checkbox_b_titlesOnly_Toggled;
        hBox_4.PackStart(_titlesOnlyCheckbox);

        // Returns the widget to pack into the layout and outputs the wrapper whose View is
        // configured and searched into.
        var htmlView = BrainSession.Views.CreateWrapperView(ViewKind.Html, true, out _wrapperView);
        ViewStyles.ApplyDefaults(_wrapperView.View);
        _wrapperView.View.SetPadding(5, 5, 5, 5);
        _wrapperView.View.ClearContent();
        _wrapperView.View.ReadOnly = true;
        _wrapperView.View.WordWrap = true;
        _wrapperView.View.SelectionEnabled = true;

        // A single click picks a link and closes the dialog; a double click only replaces the
        // share text.
        _wrapperView.LinkSelected += HtmlRenderer_LinkSelected;
        _wrapperView.LinkDoubleClicked += HtmlRenderer_LinkDoubleClicked;
        htmlView.HeightRequest = 400;
        htmlView.Margin = 1;

        HBox hbox = new() { BackgroundColor = MainWindow.PopupDialogInnerBackColor };
        hbox.PackStart(htmlView, true);

        mainvbox.PackStart(hbox, true, true);

        HBox hBox_1 = new() { MarginTop = 3 };
        // PackEnd keeps the page label and paging buttons at the bottom below the expanding
        // results view.
        mainvbox.PackEnd(hBox_1);

        _pageLabel = new TopMargin4Label();
        hBox_1.PackStart(_pageLabel);

        _buttonBack = new FlatButton(Localizer.GetText(
            S("\u0085¡®º²\u0083Å´\u0096o|\\sqAHFV2i\u001E'9\u0015", "Ü¨þ=ë\tvZ´Ì"), 0, false));
        _buttonNext = new FlatButton(Localizer.GetText(
            S("GcptpA\u0003rT,=\u000322\0\u000F\u0007\u0015ó¦ÁóåÐ", "ñkÛÉ|"), 0, false));
        // Next page...
        _buttonNext.Clicked += delegate (object sender, EventArgs e) {
            // Moves the offset forward by one 25-result page; RefreshBrainLink then re-enables or
            // disables both buttons for the new offset.
            _currentPage += 25;
            _ = RefreshBrainLink();
        };

        _buttonBack.Clicked += delegate (object sender, EventArgs e) {
            _currentPage -= 25;
            _ = RefreshBrainLink();
        };

        hBox_1.PackStart(_buttonBack);
        hBox_1.PackStart(_buttonNext);

        // Fills the results view with the first page; the task is not awaited, so the constructor
        // returns before results arrive.
        _ = RefreshBrainLink();
        _nameEntry.SetFocus();
    }

    /// <summary>
    /// Maps a sensitivity to its localized label; Any has a label but is never added to the combo,
    /// and unknown values give null.
    /// </summary>
    private string Sensitivity(SearchSensitivity sensitivity)
    {
        switch (sensitivity)
        {
            case SearchSensitivity.Exact:
                return Localizer.GetText(S("", "«]?AGÛÁö"), 0, false);
            case SearchSensitivity.Broad:
                return Localizer.GetText(S("^HICYZj\r=7\u00144\u000B\u0019\u0019àþþê±èÈÃÞ±½\u0096¾¬\u0096\u0098", "ËR£X\u0097-°"), 0, false);
            case SearchSensitivity.Normal:
                return Localizer.GetText(S("8êëý÷ø\u0088ëÛÕ¶\u009Aµ»»\u0086\u0098\u009C\u0088,Y\u007FgkIMAS51", ""), 0, false);
            case SearchSensitivity.Loose:
                return Localizer.GetText(S("", ""), 0, false);
            case SearchSensitivity.Any:
                return Localizer.GetText(S("", "XHìA¦sS/§\u0091\u000B"), 0, false);
            default:
                return null;
        }
    }

    private void HtmlRenderer_LinkDoubleClicked(object sender, ClickEventArgs e)
    {
        if (_response == null)
        {
            return;
        }

        // Hit-tests the click position in the view, and the character index found there selects
        // the result link.
        var hit = _wrapperView.View.HitTest(new SKPoint(e.X, e.Y), true);

        ShareUrl = _response.GetLinkAt(hit.Index);
        _linkField.Text = BrainUrlLink;
    }

    private void HtmlRenderer_LinkSelected(object sender, ClickEventArgs e)
    {
        if (_response == null)
        {
            return;
        }

        // Marked handled before closing so the view does not process the click further.
        e.Handled = true;
        var hit = _wrapperView.View.HitTest(new SKPoint(e.X, e.Y), true);

        ShareUrl = _response.GetLinkAt(hit.Index);
        // Close runs before the event, so subscribers see the dialog already closed.
        Close();
        LinkClicked?.Invoke(this, new ShareBrainEventArgs(ShareUrl));
    }

    protected override void OnClosed()
    {
        base.OnClosed();
    }

    private void _checkbox_b_titlesOnly_Toggled(object sender, EventArgs e)
    {
        // Filters change the result set, so paging restarts at the first result.
        _currentPage = 0;
        _ = RefreshBrainLink();
    }

    private void RenderingCombobox_SelectionChanged(object sender, EventArgs e)
    {
        _currentPage = 0;
        _ = RefreshBrainLink();
    }

    private void _checkbox_b_TitleEditBoxChanged(object sender, TextModel.TextChangedEventArgs e)
    {
        // Each change stamps the time and schedules a check 500 ms later; only the callback whose
        // captured stamp is still the latest searches, so typing "abc" quickly triggers one
        // search, 500 ms after "c".
        _lastRefresh = DateTime.UtcNow;
        var initialTime = _lastRefresh;
        MainLoop.TimeoutInvoke(500, () => {
            if (_lastRefresh != initialTime)
                return false;

            _currentPage = 0;
            _ = RefreshBrainLink();

            // Returning false stops the timeout from repeating.
            return false;
        });
    }

    /// <summary>
    /// Calls can overlap; each writes _response after its await, so the one that finishes last
    /// decides what is shown.
    /// </summary>
    private async Task RefreshBrainLink()
    {
        _response = await SearchEngine.SearchAsync((SearchSensitivity)_sensitivityCombobox.SelectedItem, _nameEntry.Text, _titlesOnlyCheckbox.State == CheckBoxState.On, _name, _linkType, _currentPage);
        _wrapperView.View.Document.ReplaceContent(_wrapperView.View.Document.Root, _response.Html);

        // The arguments are the first shown result, the last shown result and the total; at offset
        // 25 with 25 results of 60 they are 26, 50 and 60.
        _pageLabel.Text = Localizer.GetText(
            S("j\\]/%6v\u0019\t\u0003\0(çåõôêÊÞ\u009D÷\u00A0¼¬¾¸\u0097¸\u009A\u0096vf", "\u00A05\u0003U\u0085·NÙH$w%7\u009Cyfê"),
            new[]
            {
                (1 + _currentPage).ToString(),
                (_response.Count + _currentPage).ToString(),
                _response.TotalCount.ToString()
            });

        // Back is usable only past the first page, and Next only while results remain: 60 > 25 +
        // 25 enables it, while offset 50 with 10 results gives 60 > 60, which disables it.
        _buttonBack.Sensitive = (_currentPage > 0);
        _buttonNext.Sensitive = (_response.TotalCount >
                                 _currentPage + _response.Count);
    }

    /// <summary>
    /// Joins ShareUrl twice with fixed pieces, the link type and a link text; with a name the link
    /// text starts with the name and its converted link before the default text.
    /// </summary>
    private string BrainUrlLink
    {
        get
        {
            if (ShareUrl == null) return null;

            string convertedlink = S("àÉ\u009B\u009B\u008F\u0091`11|NF[\u001B[%&;5\u0019]@",
                    "L±ÞÐÍÃƱ5p2vS>g/'kL+\u0019\u0015\u0019\u001B£µ©\u0018\u0016I\u0016")
                + ShareUrl
                + S("ÒÞÄ", "SÞQm¯\u0001õiN\rNf");

            string linkText = string.IsNullOrEmpty(_name)
                ? _defaultLinkText + convertedlink
                : _name + convertedlink + S("Sj", "6WÞì\u0099fY¢ýïÙ\u0086") + _defaultLinkText + convertedlink;

            return
                $"{ShareUrl}{S("kp,\u0012\u0014\u0018\u001E¿«öøðÑ\u0081ÕÛ¬¡£¯çÊ", "C9¾\u0016\u009FY&9Ò")}" +
                $"{ShareUrl}{S("#yIC@\u00161 *2dWBF\u001Fì³ìùñËÙ\u0088\u009A", "¸ËDOà\u0092Ø;ËÆU^")}" +
                $"{_linkType}{S("Ù*0\u001B", "ï¸ì»¶«\u0097\u0010¹¸ê")}" +
                $"{linkText}";
        }
    }

    protected override void DrawItemBackground(Context ctx, Rectangle cr, Rectangle cr2)
    {
        // Insets by half a unit on each side so the one-unit outline lands on whole units.
        cr2.X += .5;
        cr2.Y += .5;
        cr2.Width -= 1;
        cr2.Height -= 1;

        cr2.Height += ExtraHeight;
        cr2.Width += ExtraWidth;

        // Below the widget the shape starts 12 units lower, and every position loses 12 units of
        // height.
        if (_position == PopupLayout.Position.Below)
        {
            cr2.Y += 12;
        }

        cr2.Height -= 12;

        DrawBalloon(ctx, cr2, Platform.IsCompact ? 5f : 0f, MainWindow.PopupBalloonColor, _position);
    }

    /// <summary>
    /// Builds a same-length string by XOR-ing each character with (seed + i * 7) % 255, where seed
    /// is the first four key characters summed and truncated to a char; for seed 100, index 2 uses
    /// 114. The key must have at least four characters.
    /// </summary>
    private static string S(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
