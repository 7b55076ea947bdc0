/*
 * Shows a 500 by 585 popup beside an anchor widget, where the user searches a paged list of names,
 * previews the name under the pointer and picks one. The constructor trims the context and calls
 * BuildLayout, which positions the popup, wires the handlers and runs a first search. Text edits
 * (debounced by 500 ms), mode changes and the checkbox reset the page offset and call
 * RefreshResults. The Previous and Next buttons move the offset by 25. Hovering a result updates
 * SelectedName and the preview; clicking one closes the popup and then raises ItemChosen with that
 * name.
 */
using SkiaSharp;
using System;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class SearchPickerPopup : _xx_x_x_x______x_xx_x {
    private Widget anchorWidget;
    /// <summary>
    /// Set once in BuildLayout to one of three values: below the anchor, flipped above it, or at an
    /// explicit location. It drives the body margins and how the frame is drawn.
    /// </summary>
    private _x___x__xx_xx_xxx_x_xx__.__xxx___xx____xxxx_x__x placement;
    /// <summary>
    /// Set from the constructor argument and then replaced by each hover or click on a result.
    /// </summary>
    public string SelectedName { get; private set; }
    /// <summary>
    /// Raised after the popup has closed, carrying the clicked name.
    /// </summary>
    public EventHandler<ItemChosenEventArgs> ItemChosen;

    /// <summary>
    /// Holds at most 500 characters, or null. It is passed to every search and prepended to the
    /// prompt in PreviewText.
    /// </summary>
    private string contextText;
    private WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx.___x____xx___xx_xxx__xx? previewEditor;
    private WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx.___x____xx___xx_xxx__xx? searchEditor;
    private Xwt.ComboBox modeComboBox;
    private __x__xxx___x__xxxxxx__x_? optionCheckBox;

    /// <summary>
    /// A static flag picks one of two encoded strings once per instance. The result goes to every
    /// search and into PreviewText.
    /// </summary>
    private string variantText = _xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x ? Unscramble("W^Y +2", "XS9L\u00A0\u000B}o")
    : Unscramble("ÛÂÉ18?", "\u000Cü/³\u008AKÑ¥/\n");
    private Ixlerio.IIxlerioWrapperView? resultsView;
    private Label pageLabel;
    private Button previousButton;
    private Button nextButton;
    /// <summary>
    /// Index of the first result on the current page. It moves in steps of 25 and is reset to 0
    /// whenever the query itself changes.
    /// </summary>
    private int offset;
    /// <summary>
    /// Holds the time of the latest search-text edit. Pending debounce callbacks compare against it
    /// to learn whether a newer edit superseded them.
    /// </summary>
    private DateTime lastTextChange = DateTime.UtcNow;
    /// <summary>
    /// Stays null until the first search completes, which is why the hover and click handlers check
    /// it before use.
    /// </summary>
    private Ixlerio.__x___x_xxx__xx_xxxxxx._x_____xx_xxx_xx_xxxxx_x._xxxx_xxx__xxxxx_x_____ results;

    /// <summary>
    /// Also used as the popup height when testing whether the popup fits below the anchor.
    /// </summary>
    private const int PopupHeight = 585;

    public SearchPickerPopup(Widget ownerWidget, string selectedName,
        string context, Xwt.Point location)
        : base(ownerWidget) {
        anchorWidget = ownerWidget;
        SelectedName = selectedName;

        // Context longer than 500 characters is cut to its first 500; null or shorter text is kept
        // unchanged.
        if (context != null && context.Length > 500) {
            context = context.Substring(0, 500);
        }
        contextText = context;

        BuildLayout(location);
    }

    /// <summary>
    /// Maps a mode to its localized caption, and any unlisted value gives null. Fuzzy has a caption
    /// here but is never added to the combo box.
    /// </summary>
    private string GetModeTitle(Ixlerio.___xxx_xx_x_x_x_x____xx mode) {
        return mode switch {
            Ixlerio.___xxx_xx_x_x_x_x____xx.All => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("´\u009E\u009Fjbs5dF^Cm  69\u0015\u0007\u001DX<èûúøÂÂÚÜß¢¦½¡", ""), 0, false),
            Ixlerio.___xxx_xx_x_x_x_x____xx.Exact => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÏûøÌÈÉ\u009Bú¬¤¥\u008Bº\u008A\u0088\u0097\u008Flx?VzQHGO\u0004 \"$*", "ÈÙ¤D"), 0, false),
            Ixlerio.___xxx_xx_x_x_x_x____xx.Contains => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("k_\\($5w&\u0008\0\u0001/ææôûëÉß\u009Aë\u00AD¹¥»¿\u0097\u0085\u0087\u0083", ""), 0, false),
            Ixlerio.___xxx_xx_x_x_x_x____xx.StartsWith => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("xlkãëíüÞåÒð¦÷ôL[¦©§", "ÜÅîÙÆçÄç"), 0, false),
            Ixlerio.___xxx_xx_x_x_x_x____xx.Fuzzy => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(">èéãùú\u008AíÝ×´\u0094«¹¹\u0080\u009E\u009E\u008A.S|prGC__", "cõ*ö+\u0098©®ô"), 0, false),
            _ => null
        };
    }

    private void BuildLayout(Xwt.Point location) {
        Width = 500;
        Height = PopupHeight;
        Padding = 0;

        // A zero location means automatic placement: the popup is centred horizontally on the
        // anchor and sits one AnchorGap below the anchor's bottom edge.
        if (location == Xwt.Point.Zero) {
            var anchorBounds = __x__xxx_______x_xx_xxx_._x_x_xx__xx___x_x_xx_xx(anchorWidget);
            var newLocation = anchorBounds.Center;
            newLocation.X += -(Width / 2);
            newLocation.Y += anchorBounds.Height / 2 + AnchorGap;

            var screenBounds = anchorWidget.ParentWindow.Screen.VisibleBounds;
            // If the popup would pass the visible screen bottom, it flips above the anchor.
            // Example with gap 10: the anchor centre Y is 700 and its height 30, so Y = 725 and
            // 725 + 585 = 1310 > 1080. Y then becomes 725 - (585 + 30 + 20) = 90, so the popup
            // ends at 675, exactly 10 above the anchor top at 685.
            if (newLocation.Y + Height > screenBounds.Bottom) {
                newLocation.Y -= Height + anchorWidget.ScreenBounds.Height + AnchorGap * 2;
                placement = _x___x__xx_xx_xxx_x_xx__.__xxx___xx____xxxx_x__x._xxx_xxx_x__xxxxxxxx__;
            } else {
                placement = _x___x__xx_xx_xxx_x_xx__.__xxx___xx____xxxx_x__x.__x__xx_xx_xx___xxx__xx;
            }
            Location = newLocation;
        } else {
            // An explicit location goes to the base positioning routine together with the anchor.
            // The third placement value records that neither automatic case applies.
            ____xx_______xx_x____x_(location.X, location.Y, anchorWidget);
            placement = _x___x__xx_xx_xxx_x_xx__.__xxx___xx____xxxx_x__x.__xx_x__xxx_xxxx__x___;
        }

        var root = new VBox { };
        var body = new VBox { Spacing = 0, Margin = 5 };
        // The 17-pixel margin goes on the side facing the anchor: the bottom when the popup sits
        // above it, the top when below. An explicit location gets neither.
        if (placement == _x___x__xx_xx_xxx_x_xx__.__xxx___xx____xxxx_x__x._xxx_xxx_x__xxxxxxxx__) {
            body.MarginBottom = 17;
        }
        else if (placement == _x___x__xx_xx_xxx_x_xx__.__xxx___xx____xxxx_x__x.__x__xx_xx_xx___xxx__xx) {
            body.MarginTop = 17;
        }
        body.Spacing = 0;
        root.PackStart(body);

        Content = root;

        var previewContainer = new VBox { HeightRequest = 100 };
        body.PackStart(previewContainer);

        previewEditor = new WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx.___x____xx___xx_xxx__xx(
            Ixlerio.____x_xx____xxxxxx___x.___x__x_____x_xx_xx___.MultiLine, false, true, false
        );
        // The preview starts from the initial SelectedName and is replaced on each hover.
        previewEditor._xxx_x_______xx_x_xxx_xx = PreviewText;
        previewEditor.______xxx___x_xx__xxx__._x___x_x_x__xxxxx__xx__x._xx__xx_x____x_x_xxxxx(0, 0, 0, 10);
        previewContainer.PackStart(previewEditor);

        var searchRow = new HBox { MarginTop = 5, MarginBottom = 10 };
        body.PackStart(searchRow);

        searchEditor = new WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx.___x____xx___xx_xxx__xx(
            Ixlerio.____x_xx____xxxxxx___x.___x__x_____x_xx_xx___.SingleLine, true, false, true
        ) { WidthRequest = 150 };
        searchEditor._xxxx_x_xxx___x____xx___ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¶\u0090`d`q3bD\\M\u0013\"\"0?\u0017\u0005\u0003V,ãìæøÊïßÙÊ¶", ""),0,false);
        searchEditor.____x__x_xx_x_x_x__xx_xx += OnSearchTextChanged;
        searchEditor.__xxxx__x_xxxx_xxxx___ = true;
        searchRow.PackStart(searchEditor);

        searchRow.PackStart(new ___xx__x_xx__xxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("õÑÞª¢³õ¤\u0086\u009E\u0083\u00ADcaqxVFB\u0019m*>'", "×úÄ\u001AòÔ"), 0, false) + Unscramble("RO", "i\u009CÔ\u008DÍCVEc¼")));

        modeComboBox = new _x__x_xx_x__x_xxx_____x_();
        modeComboBox.Items.Add(Ixlerio.___xxx_xx_x_x_x_x____xx.All, GetModeTitle(Ixlerio.___xxx_xx_x_x_x_x____xx.All));
        modeComboBox.Items.Add(Ixlerio.___xxx_xx_x_x_x_x____xx.Contains, GetModeTitle(Ixlerio.___xxx_xx_x_x_x_x____xx.Contains));
        modeComboBox.Items.Add(Ixlerio.___xxx_xx_x_x_x_x____xx.Exact, GetModeTitle(Ixlerio.___xxx_xx_x_x_x_x____xx.Exact));
        modeComboBox.Items.Add(Ixlerio.___xxx_xx_x_x_x_x____xx.StartsWith, GetModeTitle(Ixlerio.___xxx_xx_x_x_x_x____xx.StartsWith));
        // The items hold the enum values themselves, so RefreshResults can cast SelectedItem
        // straight back to a mode. Contains is preselected.
        modeComboBox.SelectedItem = Ixlerio.___xxx_xx_x_x_x_x____xx.Contains;
        modeComboBox.SelectionChanged += OnModeChanged;
        searchRow.PackStart(modeComboBox);

        optionCheckBox = new __x__xxx___x__xxxxxx__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("§\u0083\u0090\u0094o` SsM^b]S#. 4\u0010G?\u0019\u0012üÞöùÄÆÛðÒª¿¡", ""), 0, false)) { MarginTop = 4, MarginBottom = 4 };
        optionCheckBox.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u008B¿¼\u0088\u0084\u0095×GgabNAGWZ4(<{\u0013\r\u0006\u0008*\u001AåèúïäÆÞÃÍ", "áõ³D\u000Fþ|"), 1, false);
        optionCheckBox.Toggled += OnOptionToggled;
        searchRow.PackStart(optionCheckBox);

        // The factory returns the widget to pack into the layout and hands back, through
        // resultsView, the view used for item events and content updates.
        var resultsWidget = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xx__xxx_x_x__x___x(Ixlerio.____x_x___xx_x__xx____.List, true, out resultsView);
        _____x_xxxx_x__xxx___._xx___xxx_x___xx___x_x_(resultsView._x___x_x_x__xxxxx__xx__x);
        resultsView._x___x_x_x__xxxxx__xx__x._xx__xx_x____x_x_xxxxx(5, 5, 5, 5);
        resultsView._x___x_x_x__xxxxx__xx__x._______xxx___xxx_x___x_x();
        resultsView._x___x_x_x__xxxxx__xx__x.__xxx___x_xx_x_xxx__ = true;
        resultsView._x___x_x_x__xxxxx__xx__x._x_xx_x_xxxx__xx__x__x = true;
        resultsView._x___x_x_x__xxxxx__xx__x._xxxx___xxxx_xxxx_xx_x_ = true;
        resultsView.___x__x_xxxxxx__xxx_x__ += OnResultClicked;
        resultsView.__xxxxx_x_xx___x_xxxxx_ += OnResultHovered;
        resultsWidget.HeightRequest = 400;
        resultsWidget.Margin = 1;

        var resultsFrame = new HBox { BackgroundColor = ___xx__x_x____x___x_x__.__xx_x_xxxxxx__xxxx__xx };
        resultsFrame.PackStart(resultsWidget, true);
        body.PackStart(resultsFrame, true, true);

        var footer = new HBox();
        footer.MarginTop = 3;
        body.PackEnd(footer);

        pageLabel = new ___xx__x_xx__xxxx__x();
        footer.PackStart(pageLabel);

        previousButton = new __x__x____x___xxx_x____x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("QuBF^_\u0011\0\":/1\u000C\u001C\u0012\u001Dñãá´ñÚÊÀ", "èæZê½\u0016\u0008Äi"), 0, false));
        nextButton = new __x__x____x___xxx_x____x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Ó÷ÄÀÜÝï\u008E\u00A0¸©·\u008E\u009E\u009Cb|`d3jNJM", "%p·J'láU"), 0, false));

        // Each page step is 25 results. RefreshResults enables these buttons only when the step
        // stays in range, so offset does not drop below 0 here.
        previousButton.Clicked += (sender, e) => {
            offset -= 25;
            RefreshResults();
        };
        nextButton.Clicked += (sender, e) => {
            offset += 25;
            RefreshResults();
        };

        footer.PackStart(previousButton);
        footer.PackStart(nextButton);
        // Runs the first search with the controls' initial values. It is not awaited, so the
        // layout finishes and focus moves before the results arrive.
        RefreshResults();

        searchEditor.SetFocus();
    }

    /// <summary>
    /// Hit-tests the pointer position in the results view and asks results for the name of the item
    /// found there. It then redraws the preview, and the popup stays open.
    /// </summary>
    private void OnResultHovered(object sender, Ixlerio.__x_x__x__x_____xx_____.__x_xx__x__x_xxxxx__x_x_ e) {
        if (results is null) {
            return;
        }
        SelectedName = results.__xx___x___x_x_xxx___xx_(
            resultsView._x___x_x_x__xxxxx__xx__x._xx__xx__xxx___xx_x__xxx(
                new SKPoint(e._x____xxx_xx_x_x_x__xxx_, e._xx___x________xx_xxx_xx), true
            )._____xxxx__x___x___x_xxx
        );

        previewEditor._xxx_x_______xx_x_xxx_xx = PreviewText;
    }
    /// <summary>
    /// Performs the same lookup as hovering, but first sets the event's flag. The popup is closed
    /// before ItemChosen is raised, so listeners see it already closed.
    /// </summary>
    private void OnResultClicked(object sender, Ixlerio.__x_x__x__x_____xx_____.__x_xx__x__x_xxxxx__x_x_ e) {
        if (results is null) {
            return;
        }
        e.__xxx___x_x_x_x__xxx_xxx = true;
        SelectedName = results.__xx___x___x_x_xxx___xx_(
            resultsView._x___x_x_x__xxxxx__xx__x._xx__xx__xxx___xx_x__xxx(
                new SKPoint(e._x____xxx_xx_x_x_x__xxx_, e._xx___x________xx_xxx_xx), true
            )._____xxxx__x___x___x_xxx
        );

        base.Close();

        ItemChosen?.Invoke(this, new ItemChosenEventArgs(SelectedName));
    }

    protected override void OnClosed() {
        base.OnClosed();
    }

    /// <summary>
    /// Toggling the option changes the query, so paging restarts at the first page.
    /// </summary>
    private void OnOptionToggled(object sender, EventArgs e) {
        offset = 0;
        RefreshResults();
    }

    /// <summary>
    /// A new mode changes the query, so paging restarts at the first page.
    /// </summary>
    private void OnModeChanged(object sender, EventArgs e) {
        offset = 0;
        RefreshResults();
    }

    /// <summary>
    /// Debounces typing: each edit stamps lastTextChange, and a 500 ms callback refreshes only if
    /// no newer edit overwrote that stamp. Example: edits at 0 ms and 300 ms. The callback at 500
    /// ms sees a newer stamp and does nothing, and the one at 800 ms searches once.
    /// </summary>
    private void OnSearchTextChanged(object sender, Ixlerio.____x_xx____xxxxxx___x.__xx__x_xxx_xx____xxxx_ e) {
        lastTextChange = DateTime.UtcNow;
        DateTime changeTime = lastTextChange;
        _x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(500, () => {
            if (lastTextChange == changeTime) {
                offset = 0;
                RefreshResults();
            }
            return false;
        });

    }

    /// <summary>
    /// Sends mode, search text, checkbox state, context, variant and offset as one search. It then
    /// loads the returned items into the results view and updates the page label and the paging
    /// buttons.
    /// </summary>
    private async Task RefreshResults() {
        results = await Ixlerio.__x___x_xxx__xx_xxxxxx._x_____xx_xxx_xx_xxxxx_x._xx_xxx__xxx____xx_xx_(
            (Ixlerio.___xxx_xx_x_x_x_x____xx)modeComboBox.SelectedItem,
            searchEditor._xxx_x_______xx_x_xxx_xx,
            optionCheckBox.State == CheckBoxState.On,
            contextText,
            variantText,
            offset
        );
        resultsView._x___x_x_x__xxxxx__xx__x.___xxx__xx_xx_x__xx_xx.____x__xx________x_x_x_x(resultsView._x___x_x_x__xxxxx__xx__x.___xxx__xx_xx_x__xx_xx._x_x_xx____x_xxx_xx_x__, results.__xx_xxx_xxxxx_x_x_xxxxx);
        // Shows the one-based range and the total. Example: offset 25, 25 returned and 60 in total
        // give 26, 50 and 60.
        pageLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
            Unscramble("#\u0007\u0014\u0010ìí¿ÞðÈÙçÞ®¬³£±\u0097Â¾\u009BvjxrmvD\\M/", "«3\u001FioC\u0015BÄ,-·ÓO\u008Ct"),
            new string[] {
                (1 + offset).ToString(),
                (results.___xx__x_x__x__xxxx_xx + offset).ToString(),
                results.__x__x___x_xxx__xx_x__x_.ToString()
            }
        );
        previousButton.Sensitive = offset > 0;
        // Next is enabled only while more results lie past this page. With total 60: at offset 25
        // with 25 returned, 60 > 50 enables it; at offset 50 with 10 returned, 60 > 60 disables
        // it.
        nextButton.Sensitive = results.__x__x___x_xxx__xx_x__x_ > offset + results.___xx__x_x__x__xxxx_xx;
    }

    /// <summary>
    /// Gap in pixels between the anchor and the popup: 5 on macOS, 10 elsewhere.
    /// </summary>
    readonly static int AnchorGap = WelreLio.Core.ClientInfo.IsMacOs ? 5 : 10;
    /// <summary>
    /// The two decoded parts are joined once into the shared prompt template that PreviewText uses.
    /// </summary>
    readonly static string DefaultTemplate = Unscramble("ÜøìÀÁ\u0093Ó±»º»ý\u0080\u0084\u009E\u0096s(|\u007Fi\u0004J_\\4kn63\r\u0019\u0014\u001B\u000Bãùáé\u0082ÈÔÞÎ¬¿°³\u008F\u008FÏ\u0093\u0091lx?:RMK\u0016Y+k70\u0015\u0014\u0003\u001A\u0018£þôõïÉß\u0094Ò¬ª¹³·\u0081\u0099\u009D\u008E\"|d7rDN\\H$h*\"}\0\u0004\u001E\u0016òâ®øýÄÄÐ\u0098Þª¤¥®\u0083ÇÐ", "Eñ\u0001XüX¾½")
        + Unscramble("¥\u0087\u0083\u0099\u008F%\u007Fv~\u0001^F@X693y\t\u0017\u001D\0\u0011£ääöü\u0086ÌØÒ³¼µ£þ\u0087\u0085\u0091\u009Flmez>@BZWoh\u00068}\t\n\u0001\ná§úðñÓÅÃ\u0098Ñ£®ô½\u0087\u009C\u0097\u009E\u009Fr#4UWGS\u0017_)%\"/\u0004\u001CO\u0014\u0014æîüýÕÊ\u008EÐÒª§ñ¾¾\u0085\u0084\u0098\u0092pcb8xTLBR&(~w\u0010\u000C\u001F\u001FZïýáõ½ÉÂ\u0092Ð°´»¸ü\u0085\u008B\u0084\u009Bie{f<UCEYZf,82\u0013\u001C\u0015\u0003^ëéðºÔÄÃ×Ð§¤\u00A0©\u0085\u0095À", "");
    /// <summary>
    /// XORs each character with a mask built from the sum of the first four key characters. Because
    /// XOR is its own inverse, the same key turns encoded text back into plain text.
    /// </summary>
    static string Unscramble(string text, string key) {
        var charCode = (char)((key[0] + key[1] + key[2] + key[3]));
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++) {
            // Because % binds tighter than ^, the mask for index i is (sum + 7i) mod 255. For a
            // key sum of 300, index 0 uses 45 and index 1 uses 52.
            chars[i] = (char)(chars[i] ^ (charCode + i * 7) % 255);
        }
        return new string(chars);
    }
    /// <summary>
    /// Returns null while nothing is selected. Otherwise it joins the selected name, variantText
    /// and a prompt into the text shown in the preview editor.
    /// </summary>
    string PreviewText {
        get {
            if (SelectedName == null) {
                return null;
            }
            var nameSuffix = Unscramble("qz*\u0014\u001E\u0002\u0010A¡ìþöë\u008BËÕÖ«¥©íð", "") + SelectedName + Unscramble("ÑÓ8", "-\t\u001D\u00A0Þ");
            // Without context, the prompt is the template plus the name suffix. With context, it
            // is the context plus the suffix, a separator, and then the template plus the suffix
            // again.
            string prompt = string.IsNullOrEmpty(contextText) ? DefaultTemplate + nameSuffix : contextText + nameSuffix + Unscramble("OF", "\u0099/\u0099âüÍGÈ\u000BÍ\u009Bíã") + DefaultTemplate + nameSuffix;

            return SelectedName + Unscramble("\u0016\u001BI51#3`F\r\u001D\u0017ôªèôñÊÆÈ\u0082\u0091", "")
                    + SelectedName + Unscramble("", "") + variantText + Unscramble("¢®´\u009F", "\u000BïªÚB\u009E\u0088") + prompt;
        }
    }
    /// <summary>
    /// Draws the popup frame inside the bounds, adjusted for stroke alignment, the base class's
    /// extra size and the side that faces the anchor.
    /// </summary>
    protected override void _xx____x_xxx__xx______xx(Xwt.Drawing.Context context, Rectangle dirtyRect, Rectangle bounds) {
        // Shifting by half a pixel and shrinking by one puts a one-pixel stroke on pixel centres,
        // so the edge is drawn crisply.
        bounds.X += 0.5;
        bounds.Y += 0.5;

        bounds.Width -= 1;
        bounds.Height -= 1;

        bounds.Height += _xx_x_x___xx_______x_x_;
        bounds.Width += ___x___x_xx_x___xxxx_x;

        // Below the anchor, the frame starts 12 pixels lower. In every placement it loses 12
        // pixels of height, which leaves that strip free on the side facing the anchor.
        if (placement == _x___x__xx_xx_xxx_x_xx__.__xxx___xx____xxxx_x__x.__x__xx_xx_xx___xxx__xx) {
            bounds.Y += 12;
        }
        bounds.Height -= 12;

        // Passes 5 on macOS and 0 elsewhere, along with the fill colour and the placement, to the
        // shared frame-drawing routine.
        _xx_x_x_x______x_xx_x._xx_x__xxxx__x_xx_x__xx(
            context
            , bounds
            , WelreLio.Core.ClientInfo.IsMacOs ? 5f : 0f
            , ___xx__x_x____x___x_x__._x____xx___x_xx_xxxxx__x
            , placement
        );
    }
}
