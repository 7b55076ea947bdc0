/*
 * Shows a balloon popup, anchored under or above a widget or at a given point, where the user
 * searches items, pages through the results and picks one. The search box, scope combo box and
 * option check box all feed RefreshResults, which runs ItemSearch.SearchAsync with the current
 * page offset, fills the list and updates the page label and paging buttons. A single click sets
 * SelectedId and rebuilds the link text shown at the top. A double click also closes the popup and
 * raises ItemChosen. The page offset and the latest search result are shared by every handler.
 */
using System;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Queries;
using Ixlerio.Views;
using Ixlerio.Widgets;
using SkiaSharp;
using WelreLio.Desktop.Controls;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop;

public class ItemPickerPopup : BalloonWindow
{
    /// <summary>
    /// Distance between the anchor's edge and the popup: 5 on Mac and 10 elsewhere.
    /// </summary>
    private static readonly int AnchorGap = Common.Platform.IsMac ? 5 : 10;
    
    private Widget _anchorWidget;
    private BalloonShape.ArrowSide _arrowSide;

    /// <summary>
    /// Raised only by a double click on a result, after the popup has already closed.
    /// </summary>
    public EventHandler<ItemChosenEventArgs> ItemChosen;

    private string _sourceText;
    /// <summary>
    /// Chosen once per instance from DesktopApp.UseShortLabels, then passed to every search and
    /// placed into the link text.
    /// </summary>
    private string _platformLabel = DesktopApp.UseShortLabels 
        ? Unscramble("", "}¯eSª¨\u0002\n") 
        : Unscramble("äëÒÙÀÇ", "ºæiÉÍû m7ÂiT");

    /// <summary>
    /// Acts as a token for debouncing typing: a delayed search runs only if this value has not
    /// changed since it was scheduled.
    /// </summary>
    private DateTime _lastTypingTime = DateTime.UtcNow;

    private TextEntryBox _linkEntry;
    private TextEntryBox _searchEntry;
    private ComboBox _scopeComboBox;
    private StyledCheckBox _optionCheckBox;
    private IIxlerioWrapperView _resultsView;
    private Label _pageLabel;
    private Button _previousButton;
    private Button _nextButton;

    /// <summary>
    /// Index of the first result on the current page. The paging buttons move it in steps of 25,
    /// and a change to the query, scope or option resets it to 0.
    /// </summary>
    private int _pageOffset;
    private const int PopupHeight = 585;

    /// <summary>
    /// Null until the first search completes, so the click handlers return early before then.
    /// </summary>
    private ItemSearch.Result _searchResult;

    public string SelectedId { get; private set; }
    
    public ItemPickerPopup(Widget anchor, string selectedId, string text,
        Point location) : base(anchor)
    {   
        _anchorWidget = anchor;
        SelectedId = selectedId;
        // Long source text is cut to its first 500 characters before it is stored. Null passes
        // through unchanged, and LinkText then builds the body from LinkBase alone.
        if (text != null && text.Length > 500)
        {   
            text = text.Substring(0, 500);
        }
        _sourceText = text;
        BuildLayout(location);
    }
    
    /// <summary>
    /// Returns a localized title for each of the five scopes and null for any other value.
    /// Attachments has a title here but is never added to the combo box.
    /// </summary>
    private string GetScopeTitle(SearchScope scope)
    {
        switch (scope)
        {
            case SearchScope.All:
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("$\u000E\u000F\u0019\u0013ä¤×÷ñÒþÑ×§ª¤¸¬Ë\u00AD\u009F\u008AjhrrjLORV-1", "~\u0014Ä\t\u00AD\u008E¤"), 0, false);
            case SearchScope.Titles:
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¡¤üäñÄÉÎÕÚåà¾Â¾½¶¨»ã«¿¢", ""), 0, false);
            case SearchScope.Recent:
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÚÌÍßÕ¦æ\u0089¹³\u0090¸\u0097\u0095dk{yo\n{]I5+/'5\u0017\u0013", ""), 0, false);
            case SearchScope.Content:
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\0\"35\u000F\0@3\u0013íþÂýóÃÎÀÔ°ç\u009E¢³\u0087\u0089\u0081µdZdnr@_", "`]\t}À_+ß\t"), 0, false);
            case SearchScope.Attachments:
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¡\u0085\u0092\u0096mn>QqKX`_--,\"2\u0016E&\u000BåéêüòÄ", ""), 0, false);
            default:
                return null;
        }
    }

    private void BuildLayout(Point location)
    {
        Width = 500;
        Height = 585;
        Padding = 0;
        
        // Point.Zero asks for automatic placement centred under the anchor. For example, with an
        // anchor centred at y=700 and 20 high, off Mac, Y becomes 720. If 720+585 passes the
        // screen bottom, Y becomes 720-(585+20+20)=95, so the popup ends 10 above the anchor and
        // the arrow points down.
        if (location == Point.Zero)
        {
            var anchorBounds = WidgetBounds.GetScreenBounds(_anchorWidget);
            var anchorPoint = anchorBounds.Center;

            // Shifts left by half the popup's width so its centre lines up with the anchor's
            // centre.
            anchorPoint.X += -(Width / 2);
            anchorPoint.Y += anchorBounds.Height / 2 + AnchorGap;

            var screenBounds = _anchorWidget.ParentWindow.Screen.VisibleBounds;

            if (anchorPoint.Y + Height > screenBounds.Bottom)
            {
                anchorPoint.Y = anchorPoint.Y - (Height + _anchorWidget.ScreenBounds.Height + AnchorGap * 2);
                _arrowSide = BalloonShape.ArrowSide.Bottom;
            }
            else
            {
                _arrowSide = BalloonShape.ArrowSide.Top;
            }

            Location = anchorPoint;
        }
        else
        {
            // An explicit location places the popup at that point with no arrow, so the container
            // gets no extra margin below.
            PlaceAt(location.X, location.Y, _anchorWidget);
            _arrowSide = BalloonShape.ArrowSide.None;
        }

        var root = new VBox();

        var container =
            new VBox
            {
                Spacing = 0,
                Margin = 5
            };
        
        // Keeps 17 units free on the side where DrawBackground paints the arrow, so the content
        // does not overlap it.
        if (_arrowSide == BalloonShape.ArrowSide.Bottom)
        {
            container.MarginBottom = 17;
        } else if (_arrowSide == BalloonShape.ArrowSide.Top)
        {
            container.MarginTop = 17;
        }

        container.Spacing = 0;
        root.PackStart(container);
        Content = root;

        var linkBox = new VBox
        {
            HeightRequest = 100
        };

        container.PackStart(linkBox);

        _linkEntry = new TextEntryBox(TextEntryStyle.Plain, false, true, false);
        // LinkText is null when no item was preselected.
        _linkEntry.Text = LinkText;
        _linkEntry.Frame.View.SetMargin(0, 0, 0, 10);
        
        linkBox.PackStart(_linkEntry);

        var searchRow = new HBox
        {
            MarginTop = 5,
            MarginBottom = 10
        };

        container.PackStart(searchRow);

        _searchEntry = new TextEntryBox(TextEntryStyle.Search,
            true, false, true)
        {
            WidthRequest = 150
        };

        _searchEntry.PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(" \u0002\u0013\u0015ïà\u00A0ÓóÍÞâÝÓ£®\u00A0´\u0090Ç£\u0092\u009Ftn|]MGDD", ""), 0, false);

        _searchEntry.TextChanged += OnSearchTextChanged;

        _searchEntry.ClearButtonVisible = true;

        searchRow.PackStart(_searchEntry);

        searchRow.PackStart(new StyledLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("`aji_\0c`~px", ""), 0, false) + Unscramble("²¯", "äl_×\u00A0\u0098ÝÕÍû")));

        _scopeComboBox = new StyledComboBox();

        _scopeComboBox.Items.Add(SearchScope.All, GetScopeTitle(
                SearchScope.All));
        
        _scopeComboBox.Items.Add(SearchScope.Recent, GetScopeTitle(
                SearchScope.Recent));
        
        _scopeComboBox.Items.Add(SearchScope.Titles, GetScopeTitle(
                SearchScope.Titles));
        
        _scopeComboBox.Items.Add(SearchScope.Content, GetScopeTitle(
                SearchScope.Content));

        // Recent is the initial scope, so the first search runs in it.
        _scopeComboBox.SelectedItem = SearchScope.Recent;
        
        _scopeComboBox.SelectionChanged += OnScopeChanged;
        searchRow.PackStart(_scopeComboBox);

        _optionCheckBox = new StyledCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ndwkRzzxI19'/?8D>)-.5", ""),
                                             0, false))
        {
            MarginTop = 4,
            MarginBottom = 4
        };

        _optionCheckBox.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0091µ\u0082\u0086\u009E\u009F.Aa{hpO]]\\2\"&u-\u0007\u001C\u000E,àïöôÕîÀØÉ·", "O$$>qq"), 1, false);

        _optionCheckBox.Toggled += OnOptionToggled;
        searchRow.PackStart(_optionCheckBox);

        // Returns the host widget and gives the list view through the out parameter, and the
        // handlers use that view for hit tests and items.
        var resultsWidget = DesktopApp.ViewFactory.CreateWrapperView(WrapperViewKind.List, true, out _resultsView);

        ViewStyler.ApplyDefaults(_resultsView.View);
        _resultsView.View.SetMargin(5, 5, 5, 5);
        _resultsView.View.RefreshLayout();
        
        _resultsView.View.HoverEnabled = true;
        _resultsView.View.SelectionEnabled = true;
        _resultsView.View.ScrollEnabled = true;
        _resultsView.DoubleClicked += OnResultDoubleClicked;
        _resultsView.Clicked += OnResultClicked;

        resultsWidget.HeightRequest = 400;
        resultsWidget.Margin = 1;

        var resultsFrame = new HBox
        {
            BackgroundColor = Theme.ResultsBackground
        };

        resultsFrame.PackStart(resultsWidget, true);
        container.PackStart(resultsFrame, true, true);

        var footer = new HBox();
        footer.MarginTop = 3;

        container.PackEnd(footer);
        
        _pageLabel = new StyledLabel();
        footer.PackStart(_pageLabel);
        
        _previousButton = new IconButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("XJK]WXh\u000B;5\u0016:\u0015\u001B\u001Bæøüè\u008FøÝÓË", ""), 0, false));
        
        _nextButton = new IconButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("t^_)#4t'\u0007\u0001\u0002.áç÷úÔÈÜ\u009Bò¦²¥", ""), 0, false));
        
        // Paging moves by a page of 25. RefreshResults disables this button once the current page
        // reaches TotalCount, and disables Previous at offset 0, so the buttons keep the offset
        // from going below zero.
        _nextButton.Clicked += (sender, e) =>
        {
            _pageOffset += 25;
            RefreshResults();
        };

        _previousButton.Clicked += (sender, e) =>
        {
            _pageOffset -= 25;
            RefreshResults();
        };
        footer.PackStart(_previousButton);
        footer.PackStart(_nextButton);

        // Starts the first search without awaiting it, so the list fills in after the constructor
        // returns.
        RefreshResults();
        _searchEntry.SetFocus();
    }

    private void OnResultClicked(object sender,
        PointerEventArgs e)
    {
        if (_searchResult == null)
        {
            return;
        }
        
        // Maps the pointer position to the index of the row under it, and _searchResult turns that
        // index into an item identifier.
        var hit = 
            _resultsView.View
                .HitTest(new SKPoint(e.X,
                    e.Y), true);
        SelectedId = _searchResult.GetIdAt(hit.ItemIndex);
        // Only updates the selection and the link preview. The popup stays open.
        _linkEntry.Text = LinkText;
    }
    
    private void OnResultDoubleClicked(object sender, 
        PointerEventArgs e)
    {
        if (_searchResult == null)
        {
            return;
        }
        
        // Marks the double click handled before closing.
        e.Handled = true;

        var hit =
            _resultsView.View
                .HitTest(new SKPoint(e.X,
                    e.Y), true);
        
        SelectedId = _searchResult.GetIdAt(hit.ItemIndex);

        // Closes first and then raises ItemChosen, so handlers see a closed popup with SelectedId
        // already set.
        Close();
        ItemChosen?.Invoke(this, new ItemChosenEventArgs(SelectedId));
    }

    protected override void OnClosed()
    {
        base.OnClosed();
    }

    private void OnOptionToggled(object sender, EventArgs e)
    {
        _pageOffset = 0;
        RefreshResults();
    }

    private void OnScopeChanged(object sender, EventArgs e)
    {
        _pageOffset = 0;
        RefreshResults();
    }

    private void OnSearchTextChanged(object sender,
        TextChangedEventArgs e)
    {
        // Debounces typing by 500 ms. For example, with keystrokes at 0 and 300 ms, the first
        // timer fires at 500 and finds a newer time, so it skips. The second fires at 800 and
        // searches once from offset 0.
        _lastTypingTime = DateTime.UtcNow;
        var typingTime = _lastTypingTime;
        UiTimer.Schedule(500, () =>
        {
            if (_lastTypingTime == typingTime)
            {
                _pageOffset = 0;
                RefreshResults();
            }

            return false;
        });
    }

    private async Task RefreshResults()
    {
        // The selected scope is cast back to SearchScope, which is the type the combo box items
        // were added with.
        _searchResult = await ItemSearch.SearchAsync((SearchScope)_scopeComboBox.SelectedItem, _searchEntry.Text, _optionCheckBox.State == CheckBoxState.On, _sourceText, _platformLabel, _pageOffset);
        
        _resultsView.View.Model.SetItems(_resultsView.View.Model.Root, _searchResult
            .Items);
        
        // Fills the page label with first, last and total. For example, at offset 25 with 25 items
        // of 60 it shows 26, 50 and 60, and Next stays enabled because 60 > 50. At offset 50 with
        // 10 items it shows 51, 60 and 60, and Next is disabled.
        _pageLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("'\u0003\u0010\u0014\u0010á£ÒôÌÝãÒÒ\u00A0¯§µ\u0093Æ¢\u0097\u0089fdvir@@AS", "©s]èÐ"), (1 + _pageOffset).ToString(), (_searchResult
            .Count + _pageOffset).ToString(), _searchResult
            .TotalCount.ToString());

        _previousButton.Sensitive = _pageOffset > 0;
        
        _nextButton.Sensitive =
            _searchResult.TotalCount >
            _pageOffset +
            _searchResult.Count;
    }
    
    private string LinkText
    {
        get
        {
            // With nothing selected there is no link, and the entry is cleared.
            if (SelectedId == null)
            {
                return null;
            }

            var idPart = Unscramble("<%go[EU\n\u001C##=.L\u000E\u000E\u001B\u0014èò¨·", "ø\\ÛÔXYñÏ5") + SelectedId + Unscramble("?\r\u0011", "óÕ3 \u00ADæê0m\u0011");
            
            // Empty or null source text yields only the base link and the identifier part.
            // Otherwise the source text and the identifier part come first, then a separator, then
            // the base link and the identifier part again.
            var body = string.IsNullOrEmpty(_sourceText)
                ? LinkBase + idPart 
                : _sourceText + idPart + Unscramble("\0\u001B", "n)yø\u0003,") + LinkBase + idPart;

            // Combines the identifier twice, the platform label and the body, with fixed pieces in
            // between.
            return SelectedId + Unscramble("×« - ", "ì\u008FË®\u0082¦|ï#") + SelectedId
                + Unscramble("\u0019O_YJh?: \u0004R]XHáæ©úÏËÁÇ\u0086à", "¹ùã\u008AÒH:") + _platformLabel
                + Unscramble("ÒÞÄ\u000C", "Ï\u0014\u0093yµv.ûS®") + body;
        }
    }

    protected override void DrawBackground(Context ctx, Rectangle dirtyRect, Rectangle bounds)
    {      
        // The half-unit offset and the one-unit shrink place a one-unit border stroke on whole
        // pixels. The bounds are then widened by the shadow size.
        bounds.X += 0.5;
        bounds.Y += 0.5;
        bounds.Width -= 1;
        bounds.Height -= 1;
        bounds.Height += ShadowHeight;
        bounds.Width += ShadowWidth;

        if (_arrowSide == BalloonShape.ArrowSide
                .Top)
        {
            // Reserves 12 units at the top for an upward arrow. The height loses 12 in every case.
            bounds.Y += 12;
        }

        bounds.Height -= 12;
        
        // Corners are rounded with radius 5 on Mac and left square elsewhere.
        BalloonWindow.DrawBalloon(ctx, bounds, Common.Platform
            .IsMac ? 5 : 0f, Theme.BorderColor, _arrowSide);
    }
    
    /// <summary>
    /// XORs each character with a value derived from the sum of the key's first four characters,
    /// the seed s. Position 0 uses s % 255, position 1 uses (s+7) % 255, and so on. Applying it
    /// twice with the same key returns the input. Characters of the key past the fourth are
    /// ignored.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (int)((seed + (i * 7)) % 255));
        }
        return new string(chars);
    }

    /// <summary>
    /// Computed once when the type is initialized and used by LinkText as the base of each link.
    /// </summary>
    private static readonly string LinkBase = Unscramble("", "") + Unscramble("\u00175\r\u0007\u001DV\u000Eáï²ïÉÑËÇÎ¢ê¸¨¬\u0093\u0080Ô\u0095vdr8~JDEN'=p57\u0007\t\u001D\u001Eôå¯óóÍÆ\u009C\u0099\u0089©î¸½\u0090\u0099\u0090ØtbcesQ\n_]\\f+1.\u0005\0\u0011\u0003P¥ÂæôÂ\u0088ÎÚÔµ¾·\u00ADÀ\u0085\u0087\u0097\u0099jogt\0B@\\Qc,0;6\n\u0004\u0007\u0012ñ©÷åÿÓÅ×Ûïè\u0081¿®\u0088Ë\u009C\u008Cok/{t\u0004BBJ5*n3=\u0016\t\u0018\u001A\nõ\u00ADâòÖÈÕ\u0097ß©¥¢¯\u0084\u009CÏ\u0098\u0098f,fvMIBUR6;7+N",
        "èK¶h\u0082º1Öñ\u0081");
}
