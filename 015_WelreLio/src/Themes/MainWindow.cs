/*
 * Builds a theme editor window: a left column of color rows, scale and theme lists, and a
 * right-hand HTML preview loaded from an embedded resource. Every edit, whether from a color
 * picker, a list selection, a preview context menu, the clipboard or JSON, writes into the
 * window's own `Config` and then calls `UpdateAllWidgets`. That method re-applies the theme to the
 * preview and rebuilds the theme list, so the list selection tracks the current settings.
 * Right-clicking an element in the preview opens a context menu whose items read and write
 * per-element settings keyed by `ElementKind`. On Mac, a flag and a timestamp track an open menu,
 * so that preview clicks are ignored and `CanClose` is refused until the menu closes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Ixlerio;
using Ixlerio.WrapperView;
using Ixlerio.WrapperView.Core;
using SkiaSharp;
using WelreLio.ColorPicker;
using WelreLio.Core;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Themes;

/// <summary>
/// Window holding the theme being edited; all controls read from and write to `Config`, and the
/// preview is refreshed after each change.
/// </summary>
public class MainWindow : WindowWithMenu
{
    /// <summary>
    /// The theme under edit, replaced wholesale by theme-list selection, paste and JSON load, and
    /// mutated in place by the other editors.
    /// </summary>
    public ThemeConfig Config { get; private set; }

    /// <summary>
    /// Widget that hosts the preview view; it is placed in the right column and also anchors the
    /// CSS editor and the background picker.
    /// </summary>
    private Widget mainContent;
    private IIxlerioWrapperView    _ContentHtml;
    private ListBox             _MenuTop;
    private ListBox             _MenuBottom;
    private ColorSwatch         _textSwatch;
    private ColorSwatch         _backgroundSwatch;
    private ColorSwatch         _linkSwatch;
    private ColorSwatch         _accentSwatch;
    private ColorSwatch         _borderSwatch;
    private ColorSwatch         _selectionSwatch;
    private MarkdownViewer       rightTopIcon;
    /// <summary>
    /// On Mac, set to `DateTime.MaxValue` while a preview context menu is open and to the close
    /// time afterwards, so clicks that compare against it are ignored only while the menu is up.
    /// </summary>
    private DateTime            isMenuTopOpenningEnds;
    private Menu                recentsMenu;
    private bool                isMenuTopOpenning;
    /// <summary>
    /// At most one picker is kept here at a time: each opener disposes the previous one before
    /// creating a new one.
    /// </summary>
    private CloseableTooltip    explanationWindow;
    /// <summary>
    /// Source of the named themes listed in the bottom list; `FillMenuBottom` queries it on every
    /// rebuild.
    /// </summary>
    private ThemeStore          _themeStore = new ThemeStore();

    protected readonly IMessenger _messenger = MainClass.Messenger;

    protected static readonly WelreLio.Logging.ILogger LOGGER = WelreLio.Logging.LoggerFactory.CreateLogger(GenerationString("/4eZmBOItD/xXaJPkcL.sLtqqUiSJkk2kTo", "ø¬6ö9V"));
    /// <summary>
    /// A null argument falls back to a default `ThemeConfig`, so `Config` is never null after
    /// construction.
    /// </summary>
    public MainWindow(ThemeConfig config)
    {
        if(config == null)
            config = new ThemeConfig();
        
        // The window keeps the object returned by `Clone` and edits that, not the argument it was
        // given.
        Config = config.Clone();
        
        StarWindow();
    }

    /// <summary>
    /// Creates a 24 by 24 clickable icon whose tooltip is the localized description; the title is
    /// passed through unlocalized.
    /// </summary>
    private static MarkdownViewer CreateMarkdownWidgets( string title, string description)
    {
        return new MarkdownViewer(title, null)
        {
            TooltipText = Localization.GetText(description, 0, false), WidthRequest = 24, HeightRequest = 24,
        };
    }

    /// <summary>
    /// Builds the whole UI in a fixed order: preview view first, then left column colors, scale
    /// list, theme list, then renderer setup and page load. The color rows must exist before
    /// `UpdateColorSwatches` runs, and `_MenuTop` must be filled before `UpdateMenuTopFromConfig`
    /// selects from it.
    /// </summary>
    private void StarWindow()
    {

        // The factory returns the hostable widget and, through the out parameter, the wrapper
        // whose renderer and events the rest of the class uses.
        mainContent = MainClass.WebViewFactory.CreateView(ViewKind.Default, true, out _ContentHtml);
        _ContentHtml.Renderer.ApplyTheme(Config, false);
        _ContentHtml.OnClickProperty = new Ixlerio.WrapperView.ClickHandler(ContentHtmlOnOnClickProperty);
        _ContentHtml.NavigationRequested += ContentHtmlOnNavigationRequested;
        
        Title = Localization.GetText(GenerationString("", "44\u0005pÛã\u0017¿°"), 0, false);
        base.InitWindow(Localization.GetText(GenerationString("2\u0002\nñãý´àØßÚÄ", "Þ\\\u008D§Bsñ. "), 0, false), new string[]
                                                   {
                                                       Localization.GetText(GenerationString(")\u0007\rôèà»ßÂÄÒÝÓ", "?,\u0012íµòNÝÐ÷Ñ×îY"), 0, false)
                                                   });
        
        // Root layout is two columns: `contentLeft` for controls and `contentRight` for the
        // preview.
        HBox content = new HBox();
        Content = content;
        
        VBox contentLeft = new VBox();
        
        content.PackStart(contentLeft);
        VBox contentRight = new VBox();
        content.PackStart(contentRight);

        #region Colors
        contentLeft.PackStart(new IconDescriptionRow(Localization.GetText(GenerationString("", ""), 0, false)));
        var recentsHeader = new IconDescriptionRow(Localization.GetText(GenerationString("ÖðÁËÁÒ\u0092\u008D¥¥½¬²\u0085\u0091\u0096f$RwsI_G", "K] É½\u000FÒp÷"), 0, false))
        {
            MarginTop = 20
        };
        recentsHeader.Font = recentsHeader.Font.WithWeight(FontWeight.Bold);
        contentLeft.PackStart(recentsHeader);
        VBox recentBoxes = new VBox
        {
            MarginLeft = 20, MarginRight=20
        };
        contentLeft.PackStart( recentBoxes);


        // Each call adds one labelled swatch row and stores the swatch in the matching field; the
        // rows appear in the order of these calls, not enum order.
        CreateColorRow(ThemeColor.Background, recentBoxes);
        CreateColorRow(ThemeColor.Link, recentBoxes);
        CreateColorRow(ThemeColor.Text, recentBoxes);
        CreateColorRow(ThemeColor.Accent, recentBoxes);
        CreateColorRow(ThemeColor.Selection, recentBoxes);
        CreateColorRow(ThemeColor.Border, recentBoxes);
        // Copies the six colors from `Config` into the swatches just created.
        UpdateColorSwatches();
        #endregion
        
        #region MenuTop
        var middleTopHeader = new IconDescriptionRow(Localization.GetText(GenerationString("½hicyz\ne]M%4\u001A=9\u000E\u000F_0\u001AçéýõÅúÙÍÛ¶", "]£\u001AÞD!²QbÉ"), 0, false))
        {
            MarginTop = 20
        };
        middleTopHeader.Font = recentsHeader.Font.WithWeight(FontWeight.Bold);
        contentLeft.PackStart(middleTopHeader);

        // Inserting each scale at index 0 reverses the call order, so the list ends up as
        // Scales[0], Scales[1], Scales[2] from top to bottom.
        _MenuTop = new ListBoxWithTooltips
        {
            WidthRequest = 150,
            HeightRequest = (ApplicationConfig.isLinux ? 74 : 77)
        };
        _MenuTop.Items.Insert(0, ThemeConfig.Scales[2], Localization.GetText(GenerationString("§%119§", "Ð\u000C0$á0\u0085\u0088áÂ)¢Ø"), 0, false));
        _MenuTop.Items.Insert(0, ThemeConfig.Scales[1], Localization.GetText(GenerationString("§%120§", "\u0088°³U/"), 0, false));
        _MenuTop.Items.Insert(0, ThemeConfig.Scales[0], Localization.GetText(GenerationString("§%121§", "ª,<3~Ññw\r~"), 0, false));
        // Selection is set before the handler is attached, so this initial selection does not
        // write `Config.Scale` back.
        UpdateMenuTopFromConfig();
        _MenuTop.SelectionChanged += MainMenuItemClicked;
        contentLeft.PackStart(_MenuTop);
        
        #endregion
        
        
        #region Bottom menu
        var bottomMenuHeader = new IconDescriptionRow(Localization.GetText(GenerationString("F`q{qB\u0002}U5-<\u00025\u0001\u0006\u0017WÐõë÷éÊÆÅì×£\u00A0±¨", ""), 0, false));
        bottomMenuHeader.Font = recentsHeader.Font.WithWeight(FontWeight.Bold);
        
        HBox tem3 = new HBox
        {
            MarginTop = 30
        };
        tem3.PackStart(bottomMenuHeader);
        
        // Icon beside the theme-list header; clicking it opens the menu attached to this button.
        rightTopIcon = CreateMarkdownWidgets(GenerationString("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÃüùøÃÞ\u009Aù·½¤¸°\u0096Â²\u0099v`\u007Fy0UBT", ""), GenerationString("ý©¦¢º»Í¾\u0099\u0097u`faLQEA]M2$1(L(\u0013\u0003\u0017êâà", ""));
        rightTopIcon.HasMenu = true;
        rightTopIcon.Clicked += TopMenuButtonClicked;
        tem3.PackEnd(rightTopIcon);
        contentLeft.PackStart(tem3);


        _MenuBottom = new ListBoxWithTooltips
        {
            WidthRequest = 150,
                            HeightRequest = 180
        };
        // Fills the theme list before its handler is attached.
        FillMenuBottom();
        _MenuBottom.SelectionChanged += _MemuBottom_SelectionChanged;
        contentLeft.PackStart(_MenuBottom);
        #endregion

        #region Event browser trigger
        // Navigation and text selection are disabled on the preview, and the click-trigger event
        // drives the per-element context menu.
        _ContentHtml.Renderer.Initialize();
        _ContentHtml.Renderer.DisableNavigation = true;
        _ContentHtml.Renderer.DisableSelection = true;
        _ContentHtml.WrapperViewOnClickTriggerEventHandler += ContentHtmlWrapperViewOnClickProperty;
        #endregion
        
        // The preview gets a fixed 600 requested width and fills the right column inside a
        // one-pixel framed box.
        mainContent.WidthRequest = 600;
        FrameBox space = new FrameBox(mainContent)
        {
            BorderWidth = 1, BorderColor = UiColors.FrameBorder
        };
        contentRight.PackStart(space, true, true);
        
        var myAssembly = Assembly.GetAssembly(typeof(MainWindow));
        string resourceName = GenerationString("}XR|7-:4O,\n\u0005\u0016ðäâ·óÈÛÇß¦ä\u0095±¾\u008A\u0082\u0093\u0088-D~lzUy\\^/,\u000363\u0015\0\u0016Tìì", "×ù\u000EI½¡\u0019û");
        string html;
        // `GetManifestResourceStream` returns null when no resource has the given name, and
        // `StreamReader` then throws `ArgumentNullException`, so a wrong name fails window
        // construction.
        using (Stream stream = myAssembly.GetManifestResourceStream(resourceName))
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                html = reader.ReadToEnd();
            }
        }
        // The embedded HTML is loaded against the page's own base URL.
        _ContentHtml.Renderer.Page.LoadHtml(_ContentHtml.Renderer.Page.BaseUrl, html);
    }

    #region  convenient static
    /// <summary>
    /// Sums the first four characters of `key` into a char seed (wrapping at 65536), then XORs each
    /// data character with (seed + 7 * index) % 255. Example: a seed of 300 gives masks 45 at index
    /// 0, 52 at index 1 and 59 at index 2. Applying the same key twice restores the input, and an
    /// empty `data` yields an empty string.
    /// </summary>
    private static string GenerationString(string data, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = data.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
            chars[ index ] = (char)(chars[ index ] ^ ((seed + index * 7) % 255));
        return new string( chars );
    }

    /// <summary>
    /// Alpha is forced to 255, so any transparency in the source color is dropped for the picker.
    /// </summary>
    private static HsvColor ToHsv(SKColor color)
    {
        return HsvColor.FromArgb(255, color.Red, color.Green, color.Blue);
    }
    #endregion

    #region Event browser trigger
    /// <summary>
    /// Cancels every navigation request, so clicking links inside the preview never leaves the
    /// loaded page.
    /// </summary>
    private void ContentHtmlOnNavigationRequested(object sender, NavigationRequestEventArgs e)
    {
        e.Cancel = true;
    }

    /// <summary>
    /// Registered as the view's click-property handler in `StarWindow`; it does nothing.
    /// </summary>
    public void ContentHtmlOnOnClickProperty(float absoluteX, float absoluteY, WrapperViewOnClickTrigger wrapperViewOnClickTrigger)
    {
    }

    /// <summary>
    /// Opens a context menu for the preview element under the click point, with items that edit
    /// that element kind's CSS, weight, background, spacing, style, alignment and separator lines.
    /// </summary>
    private void ContentHtmlWrapperViewOnClickProperty(object sender, EventTriggerWhenOnWrapperView e)
    {
        e.PreventRightClickHandled = true;
        // While a Mac menu is open the timestamp is `MaxValue`, so this returns; after close it
        // holds the close time, which is already in the past for later clicks.
        if (ApplicationConfig.isMac && isMenuTopOpenningEnds > DateTime.UtcNow) return;

        WrapperViewOnClickTrigger hit = _ContentHtml.Renderer.HitTest(new SKPoint(e.X, e.Y), true);
        ElementAlignment alignment = default;
        ElementKind kind = _ContentHtml.Renderer.Page.ClassifyElement(hit, hit, ref alignment, false);
        // Any classification outside the Title..Code range is treated as Body, so the switch below
        // and the per-kind getters only see kinds in that range or Body.
        if (kind < ElementKind.Title || kind > ElementKind.Code) kind = ElementKind.Body;

        Menu menu = MenuIO.CreateContextMenu();
        string title = "";
        switch (kind)
        {
            case ElementKind.Body: title = Localization.GetText(GenerationString("§%177§", "\u0015|lWÉ\u0008"), 0, false); break;
            case ElementKind.Title: title = Localization.GetText(GenerationString("§%178§", "[âA²³ç½"), 0, false); break;
            case ElementKind.Heading1: title = Localization.GetText(GenerationString("ÕñþÊÂÓ\u0095\u008C¦¤²\u00AD±\u0084\u0096\u0097g'Cb|QEGV$", ""), 0, false); break;
            case ElementKind.Heading2: title = Localization.GetText(GenerationString("ÒôÅÇÝÞî\u0089¡¡¹\u0090¾\u0099\u009Dmb ]yBNXVXw", "bxÉñæ\u0012(¡&Fw"), 0, false); break;
            case ElementKind.Heading3: title = Localization.GetText(GenerationString("QuBF^_\u0011\u0008\" >\u0011=\u0018\u0012\u0013à¢ÛÿÀÌÆØÚö", "9\u0004ëëQÝúí"), 0, false); break;
            case ElementKind.Quote: title = Localization.GetText(GenerationString("DnoysD\u0004\u007FWK#>\03\u0007\u0004\u0015Y6àí÷óÏÏ\u009C", "¸IU¨v\u001F³Dè«"), 0, false); break;
            case ElementKind.Code: title = Localization.GetText(GenerationString("hZ[-'(x\u0013\u000B\u001F\u0017\nÔïëøù\u008DâÔÙÛ¯£³ï", "dõ`q\u0095·EÕÍf¾"), 0, false); break;
        }

        // The first entry is a disabled label naming the element kind, followed by a separator.
        MenuItem item = new MenuItem(title);
        item.Sensitive = false;
        menu.Items.Add(item);
        menu.Items.Add(MenuIO.CreateSeparator());

        // The item label shows the kind's current CSS; the editor opens at the click point and
        // only writes back to `Config` when it raises `Saved`.
        item = new MenuItem(Localization.GetText(GenerationString("]IFBZ[m\u0004>,:\u00159\u001C\u001Eïì¾ÑñËØ", "0´KèM\u008E²É"), 0, false) + GenerationString("¿¬", "\nx|\u0086ÅÐï\u001B^×÷") + Config.GetCss(kind));
        item.Clicked += delegate
        {
            CssEditorWindow editor = new CssEditorWindow(mainContent, Config.GetCss(kind), null, new Point(e.X, e.Y));
            editor.Saved += (_, _) =>
            {
                Config.SetCss(kind, editor.Text);
                UpdateAllWidgets();
            };
            editor.Show();
        };
        menu.Items.Add(item);

        item = new MenuItem(Localization.GetText(GenerationString("y-*>6\u0007I \u001A\u0008æùÅðúËÈ\u009Aì§\u00A0·¿ª", ""), 0, false));
        item.SubMenu = new ContextMenu();
        menu.Items.Add(item);
        MenuItemCollection weightItems = item.SubMenu.Items;
        // Adds nine weights, 100 through 900 in steps of 100; `value` is copied per iteration
        // because the `for` variable is shared by all the closures.
        for (int weight = 100; weight <= 900; weight += 100)
        {
            int value = weight;
            var weightItem = CheckMenuItem.Create(value + "", false);
            weightItem.Clicked += delegate
            {
                Config.SetFontWeight(kind, value);
                UpdateAllWidgets();
            };
            // A weight is checked only when it equals the kind's stored weight exactly; with no
            // match, none is checked.
            weightItem.Checked = Config.GetFontWeight(kind) == value;
            weightItems.Add(weightItem);
        }
        XwtUtils.AdjustMenu(item.SubMenu);

        // Background, spacing, italic and underline items are only offered for kinds in the
        // Title..Code range.
        if (kind >= ElementKind.Title && kind <= ElementKind.Code)
        {
            item = new MenuItem(Localization.GetText(GenerationString("¸mj~vG\t`ZH&9\u00050:\u000B\u0008Z8íåÿå", ""), 0, false));
            item.SubMenu = new ContextMenu();
            menu.Items.Add(item);
            MenuItemCollection backgroundItems = item.SubMenu.Items;
            // Choosing the default item stores null, which clears the kind's own background; the
            // custom item opens a picker instead of setting a value directly.
            var defaultBackground = CheckMenuItem.Create(Localization.GetText(GenerationString("", "Ã\u007Ft\u0015"), 0, false), false);
            defaultBackground.Clicked += delegate
            {
                Config.SetBackgroundColor(kind, null);
                UpdateAllWidgets();
            };
            bool hasNoBackground = !Config.GetBackgroundColor(kind).HasValue;
            defaultBackground.Checked = hasNoBackground;
            backgroundItems.Add(defaultBackground);
            var customBackground = CheckMenuItem.Create(Localization.GetText(GenerationString("", "¦4\u0016çyÖÌmj:"), 0, false), false);
            customBackground.Clicked += delegate
            {
                ShowBackgroundPicker(kind);
            };
            customBackground.Checked = !hasNoBackground;
            backgroundItems.Add(customBackground);
            XwtUtils.AdjustMenu(item.SubMenu);

            item = new MenuItem(Localization.GetText(GenerationString("", "MdÚÇ!¨ªe/\u0012{.×"), 0, false));
            string defaultLabel = Localization.GetText(GenerationString("", ""), 0, false);
            item.SubMenu = new ContextMenu();
            menu.Items.Add(item);
            MenuItemCollection spacingItems = item.SubMenu.Items;
            // Spacing values are step / 100, e.g. -6 gives -0.06 and 14 gives 0.14; only step 0
            // gets the extra default label. The checkmark relies on exact float equality with the
            // stored value.
            foreach (int step in new int[] { -6, -4, -2, -1, 0, 1, 2, 4, 6, 8, 10, 12, 14 })
            {
                float spacing = step / 100f;
                string suffix = step == 0 ? GenerationString("'&", "Ã\r<ùV") + defaultLabel + GenerationString("U", "\\WvR`\u0004ÆÛv") : "";
                var spacingItem = CheckMenuItem.Create(step + GenerationString("Ð", "ngWÈØÖÑ\\") + suffix, false);
                spacingItem.Clicked += delegate
                {
                    Config.SetLetterSpacing(kind, spacing);
                    UpdateAllWidgets();
                };
                spacingItem.Checked = Config.GetLetterSpacing(kind) == spacing;
                spacingItems.Add(spacingItem);
            }
            XwtUtils.AdjustMenu(item.SubMenu);

            var italicItem = CheckMenuItem.Create(Localization.GetText(GenerationString("", ""), 0, false), false);
            italicItem.Checked = Config.IsItalic(kind);
            italicItem.Clicked += delegate
            {
                // Each toggle reads the current value at click time and stores its negation, so
                // the checkmark set when the menu was built has no effect on the result.
                Config.SetItalic(kind, !Config.IsItalic(kind));
                UpdateAllWidgets();
            };
            menu.Items.Add(italicItem);

            var underlineItem = CheckMenuItem.Create(Localization.GetText(GenerationString("\"\u0004\u0015\u0017íî¾ÙñÑÉÀî©\u00AD¢³ó¥\u0087\u009Eº`x|", "P\u00A0T!m\u0012q\u008Aß\u007F8ªô\t"), 0, false), false);
            underlineItem.Checked = Config.IsUnderlined(kind);
            underlineItem.Clicked += delegate
            {
                Config.SetUnderlined(kind, !Config.IsUnderlined(kind));
                UpdateAllWidgets();
            };
            menu.Items.Add(underlineItem);
        }

        // Alignment and separator-line items are shown for every kind except Body.
        if (kind != ElementKind.Body)
        {
            menu.Items.Add(MenuIO.CreateSeparator());
            var alignItem = CheckMenuItem.Create(Localization.GetText(GenerationString("EanzrC\u0005|V4\"=\u00014\u0006\u0007\u0014V3ãëàÑ×ÚÄÞØ¼", "X\u009C¯\\óß7.Úy"), 0, false), false);
            alignItem.Clicked += delegate
            {
                Config.SetAlignment(kind, ElementAlignment.Left);
                UpdateAllWidgets();
            };
            alignItem.Checked = Config.GetAlignment(kind) == ElementAlignment.Left;
            menu.Items.Add(alignItem);

            alignItem = CheckMenuItem.Create(Localization.GetText(GenerationString("", ""), 0, false), false);
            alignItem.Clicked += delegate
            {
                Config.SetAlignment(kind, ElementAlignment.Center);
                UpdateAllWidgets();
            };
            alignItem.Checked = Config.GetAlignment(kind) == ElementAlignment.Center;
            menu.Items.Add(alignItem);

            alignItem = CheckMenuItem.Create(Localization.GetText(GenerationString("", ""), 0, false), false);
            alignItem.Clicked += delegate
            {
                Config.SetAlignment(kind, ElementAlignment.Right);
                UpdateAllWidgets();
            };
            alignItem.Checked = Config.GetAlignment(kind) == ElementAlignment.Right;
            menu.Items.Add(alignItem);

            menu.Items.Add(MenuIO.CreateSeparator());

            var lineAboveItem = CheckMenuItem.Create(Localization.GetText(GenerationString("", "\u00A0WbìT>\u0085ºÖn\u000FJ"), 0, false), false);
            // Flips only the line above while keeping the line below: None gives Above, Above
            // gives None, Below gives Both and Both gives Below.
            lineAboveItem.Clicked += delegate
            {
                SeparatorLines lines = Config.GetSeparatorLines(kind);
                if (lines == SeparatorLines.Both)
                {
                    lines = SeparatorLines.Below;
                }
                else if (lines == SeparatorLines.None)
                {
                    lines = SeparatorLines.Above;
                }
                else if (lines == SeparatorLines.Above)
                {
                    lines = SeparatorLines.None;
                }
                else if (lines == SeparatorLines.Below)
                {
                    lines = SeparatorLines.Both;
                }
                Config.SetSeparatorLines(kind, lines);
                UpdateAllWidgets();
            };
            lineAboveItem.Checked = Config.GetSeparatorLines(kind) == SeparatorLines.Above || Config.GetSeparatorLines(kind) == SeparatorLines.Both;
            menu.Items.Add(lineAboveItem);

            var lineBelowItem = CheckMenuItem.Create(Localization.GetText(GenerationString("Ws@D@Q\u0013\n$&<\u00133\u0006\u0010\u0011æ¤ÝññÃïÑ×\u00AD¾", "\u009B-«\u009E!"), 0, false), false);
            // Mirrors the line-above item and flips only the line below: None gives Below, Below
            // gives None, Above gives Both and Both gives Above.
            lineBelowItem.Clicked += delegate
            {
                SeparatorLines lines = Config.GetSeparatorLines(kind);
                if (lines == SeparatorLines.Both)
                {
                    lines = SeparatorLines.Above;
                }
                else if (lines == SeparatorLines.None)
                {
                    lines = SeparatorLines.Below;
                }
                else if (lines == SeparatorLines.Above)
                {
                    lines = SeparatorLines.Both;
                }
                else if (lines == SeparatorLines.Below)
                {
                    lines = SeparatorLines.None;
                }
                Config.SetSeparatorLines(kind, lines);
                UpdateAllWidgets();
            };
            lineBelowItem.Checked = Config.GetSeparatorLines(kind) == SeparatorLines.Below || Config.GetSeparatorLines(kind) == SeparatorLines.Both;
            menu.Items.Add(lineBelowItem);
        }

        // On Mac the open flag blocks `CanClose`, and the `MaxValue` timestamp makes new preview
        // clicks return early until `Closed` resets both.
        if (ApplicationConfig.isMac)
        {
            isMenuTopOpenning = true;
            menu.Closed += delegate
            {
                isMenuTopOpenningEnds = DateTime.UtcNow;
                isMenuTopOpenning = false;
            };
            isMenuTopOpenningEnds = DateTime.MaxValue;
        }

        menu.Popup(Content);
    }

    /// <summary>
    /// Closing is refused while a Mac menu is marked open; on other platforms the flag is never
    /// set, so this stays true.
    /// </summary>
    public override bool CanClose
    {
        get { return !isMenuTopOpenning; }
    }
    #endregion
    
    #region Top Menu

    /// <summary>
    /// Fetches the menu attached to the icon; on Mac the icon stays active and window closing is
    /// blocked until that menu's `Closed` fires.
    /// </summary>
    private void TopMenuButtonClicked(object sender, EventArgs e)
    {
        recentsMenu = MenuIO.GetButtonMenu(rightTopIcon);

        if (ApplicationConfig.isMac)
        {
            rightTopIcon.IsActive = true;
            isMenuTopOpenning = true;
            recentsMenu.Closed += delegate
            {
                rightTopIcon.IsActive = false;
                isMenuTopOpenning = false;
            };
        }
    }

    /// <summary>
    /// Selects the first scale entry exactly equal to `Config.Scale`; if none matches, the current
    /// selection is left unchanged.
    /// </summary>
    private void UpdateMenuTopFromConfig()
    {
        var items = _MenuTop.Items.GetEnumerator();
        while (items.MoveNext())
        {
            if ((float)items.Current == Config.Scale)
            {
                _MenuTop.SelectedItem = items.Current;
                return;
            }
        }
    }

    /// <summary>
    /// Builds one row of label plus swatch for a theme color and records the swatch in the field
    /// for that color, which `UpdateColorSwatches` later reads.
    /// </summary>
    private void CreateColorRow(ThemeColor color, VBox recentBoxes)
    {
            HBox hb = new HBox();
            string s = null;
            switch (color)
            {
                case ThemeColor.Text: s = Localization.GetText(GenerationString("ºolxtE\u0007~XJ ?\u00072\u0004\u0005\nX-åì÷", "Å|ÍîK«"), 0, false); break;
                case ThemeColor.Background: s = Localization.GetText(GenerationString("[OLXT%g\u001E8*\0\u001F'\u0012äåê¸ÉÁÓÆ", "!î-á\u0090h"), 0, false); break;
                case ThemeColor.Link: s = Localization.GetText(GenerationString("ÞÈÉÃÙÚê\u0085½\u00AD\u0085\u0094º\u009D\u0099in<UIIE", ""), 0, false); break;
                case ThemeColor.Accent: s = Localization.GetText(GenerationString("§%66§", ""), 0, false); break;
                case ThemeColor.Border: s = Localization.GetText(GenerationString("*\u001C\u001Dïåö¶ÑÉÙÑÈ\u0096¡µº»Ë¨\u0096\u0089i}\u007Fg", "ê`ÊXÌØ\\"), 0, false); break;
                case ThemeColor.Selection: s = Localization.GetText(GenerationString("¢\u0084\u0095\u0097lm?VpRHGo*,=2p5\r\u0014\u001FÄìèó", "5²L²aR$"), 0, false); break;
            }

            var infoTitle = new IconDescriptionRow(s)
            {
                WidthRequest = 90
            };

            hb.PackStart(infoTitle);

            // Starts empty; the real color is set later by `UpdateColorSwatches`.
            ColorSwatch csv = NewColorSwatch(SKColor.Empty);
            hb.PackStart(csv);
            recentBoxes.PackStart(hb);
            // The whole row opens the picker on button release; on Linux the swatch and label get
            // their own handlers as well.
            hb.ButtonReleased += SkiaViewColorGenerator(csv, color); 
            if (ApplicationConfig.isLinux)
            {
                csv.ButtonReleased += SkiaViewColorGenerator(csv, color);
                infoTitle.ButtonReleased += SkiaViewColorGenerator(csv, color);
            }

            switch (color)
            {
                case ThemeColor.Text: _textSwatch = csv; break;
                case ThemeColor.Background: _backgroundSwatch = csv; break;
                case ThemeColor.Link: _linkSwatch = csv; break;
                case ThemeColor.Accent: _accentSwatch = csv; break;
                case ThemeColor.Border: _borderSwatch = csv; break;
                case ThemeColor.Selection: _selectionSwatch = csv; break;
            }
    }

    /// <summary>
    /// Copies the six theme colors into their swatches with alpha forced to 255, so every swatch
    /// shows an opaque color. All six swatch fields must already be set by `CreateColorRow`.
    /// </summary>
    private void UpdateColorSwatches()
    {
        _textSwatch.Color = XwtUtils.ToXwtColor(Config.TextColor.WithAlpha(255));
        _backgroundSwatch.Color = XwtUtils.ToXwtColor(Config.BackgroundColor.WithAlpha(255));
        _linkSwatch.Color = XwtUtils.ToXwtColor(Config.LinkColor.WithAlpha(255));
        _accentSwatch.Color = XwtUtils.ToXwtColor(Config.AccentColor.WithAlpha(255));
        _borderSwatch.Color = XwtUtils.ToXwtColor(Config.BorderColor.WithAlpha(255));
        _selectionSwatch.Color = XwtUtils.ToXwtColor(Config.SelectionColor.WithAlpha(255));
    }

    /// <summary>
    /// Swatch with fixed 12 by 14 requested size; the constructor's numeric arguments are passed as
    /// given.
    /// </summary>
    private ColorSwatch NewColorSwatch(SKColor color)
    {
        return new ColorSwatch(XwtUtils.ToXwtColor(color), 6, 6, 8)
        {
            HeightRequest = 14, WidthRequest = 12
        };
    }

    /// <summary>
    /// Returns a handler that replaces any open picker with one anchored on `swatch`. Each color
    /// change writes the chosen color to the swatch and to the `Config` property chosen by `color`,
    /// then refreshes the preview.
    /// </summary>
    private EventHandler<ButtonEventArgs> SkiaViewColorGenerator(ColorSwatch swatch, ThemeColor color)
    {
        return (sender, e) =>
        {
            if (explanationWindow != null)
            {
                explanationWindow.Dispose();
            }

            explanationWindow = new CloseableTooltip(swatch, PickerColors.FromXwt(swatch.Color), HsvColor.Default, false, 0, -8);
            explanationWindow.ColorChanged += () =>
            {
                // Changes that carry no selected color are ignored, so `Config` is left as it was.
                if (explanationWindow.SelectedColor.HasValue)
                {
                    swatch.Color = PickerColors.ToXwt(explanationWindow.SelectedColor.Value);
                    switch (color)
                    {
                        case ThemeColor.Text: Config.TextColor = XwtUtils.ToSkColor(swatch.Color); break;
                        case ThemeColor.Background: Config.BackgroundColor = XwtUtils.ToSkColor(swatch.Color); break;
                        case ThemeColor.Link: Config.LinkColor = XwtUtils.ToSkColor(swatch.Color); break;
                        case ThemeColor.Accent: Config.AccentColor = XwtUtils.ToSkColor(swatch.Color); break;
                        case ThemeColor.Border: Config.BorderColor = XwtUtils.ToSkColor(swatch.Color); break;
                        case ThemeColor.Selection: Config.SelectionColor = XwtUtils.ToSkColor(swatch.Color); break;
                    }
                    UpdateAllWidgets();
                }
            };
            // Highlights the row while its picker is open and restores the previous background
            // when the picker is disposed, including when the next picker replaces it.
            Widget row = swatch.Parent;
            Color previousBackground = row.BackgroundColor;
            row.BackgroundColor = UiColors.RowHighlight;
            explanationWindow.Disposed += (_, _) =>
            {
                row.BackgroundColor = previousBackground;
            };
            explanationWindow.Show();
        };
    }

    /// <summary>
    /// Opens a picker for one element kind's background, anchored on the preview. It starts from
    /// that kind's own color if it has one, otherwise from the global background, and the global
    /// background is also its default.
    /// </summary>
    private void ShowBackgroundPicker(ElementKind kind)
    {
        if (explanationWindow != null)
        {
            explanationWindow.Dispose();
        }

        SKColor? current = Config.GetBackgroundColor(kind);
        HsvColor? initial = ToHsv(Config.BackgroundColor);
        if (current.HasValue)
        {
            initial = ToHsv(current.Value);
        }

        HsvColor defaultColor = ToHsv(Config.BackgroundColor);
        explanationWindow = new CloseableTooltip(mainContent, initial, defaultColor, false, 0, -8);
        explanationWindow.ColorChanged += () =>
        {
            if (explanationWindow.SelectedColor.HasValue)
            {
                Config.SetBackgroundColor(kind, PickerColors.ToSkia(explanationWindow.SelectedColor.Value));
                UpdateAllWidgets();
            }
        };
        explanationWindow.Show();
    }

    /// <summary>
    /// Casts the selected item to `float`; every item added to `_MenuTop` is a scale value.
    /// </summary>
    private void MainMenuItemClicked(object sender, EventArgs e)
    {
        Config.Scale = (float)_MenuTop.SelectedItem;
        UpdateAllWidgets();
    }

    /// <summary>
    /// Header rows carry null, so selecting one does nothing. A real theme is applied to the
    /// preview as selected, while `Config` receives its clone, so later edits do not touch the
    /// listed object.
    /// </summary>
    private void _MemuBottom_SelectionChanged(object sender, EventArgs e)
    {
        ThemeConfig selected = (ThemeConfig)_MenuBottom.SelectedItem;
        if (selected != null)
        {
            _ContentHtml.Renderer.ApplyTheme(selected, false);
            Config = selected.Clone();
            UpdateColorSwatches();
            UpdateMenuTopFromConfig();
        }
    }

    /// <summary>
    /// Rebuilds the theme list from scratch on every call. It adds one null-valued header per
    /// group, then every stored theme whose `Group` matches, and `Config.Name` is set to any theme
    /// that matches the current settings. Each stored theme is loaded once per group, three times
    /// in all.
    /// </summary>
    private void FillMenuBottom()
    {
        _MenuBottom.Items.Clear();
        bool none = true;
        string[] selected = _themeStore.GetThemeNames();
        foreach (var fontReducedOption in new[] {GenerationString("¸\u0092dbe", ""), GenerationString("®\u0090\u008Ak", ""), GenerationString("\u008D§·", "Çáü%[Ð")})
        {
            var header = Localization.GetText(GenerationString("§%69§", "±\u0096@\u0087½") + fontReducedOption, 0, false);
            _MenuBottom.Items.Add(null, header);
            foreach (string s in selected)
            {
                var encoded = _themeStore.Load(s);
                if (encoded.Group == fontReducedOption)
                {
                    _MenuBottom.Items.Add(encoded, GenerationString("KRY\u00A0", "\u008AeºÀÜº") + s);
                    if (encoded.Matches(Config))
                    {
                        none = false;
                        Config.Name = encoded.Name;
                    }
                }
            }
        }
        // When no stored theme matches, `Config` itself is inserted at the top under a localized
        // name, so the list always contains an entry for the current settings.
        if (none)
        {
            Config.Name = Localization.GetText(GenerationString("ËÿüÈÄÕ\u0097\u008E¨º°¯·\u0082\u0094\u0095e)M`oWE\\", "axêÊ\u0016Ã"), 0, false);
            _MenuBottom.Items.Insert(0, Config, Config.Name);
        }
        ListBoxOptionsSelection();
    }

    /// <summary>
    /// Selects and scrolls to the first non-null entry whose name equals `Config.Name`; header rows
    /// are skipped because their values are null.
    /// </summary>
    private void ListBoxOptionsSelection()
    {
        var b = _MenuBottom.Items.GetEnumerator();
        while (b.MoveNext())
        {
            ThemeConfig boptions = (ThemeConfig)b.Current;
            if (boptions != null && boptions.Name == Config.Name)
            {
                _MenuBottom.SelectedItem = boptions;
                _MenuBottom.ScrollToRow(_MenuBottom.SelectedRow);
                break;
            }
        }
    }

    /// <summary>
    /// Common refresh after any edit: re-applies `Config` to the preview, then rebuilds and
    /// reselects the theme list.
    /// </summary>
    private void UpdateAllWidgets()
    {
        _ContentHtml.Renderer.ApplyTheme(Config, false);
        FillMenuBottom();
    }
    #endregion

    #region Clipboard
    public void CopyConfigToClipboard()
    {
        Clipboard.SetText(GetConfigJson());
    }

    /// <summary>
    /// Returns null when the clipboard has no text or the text fails to parse; parse failures are
    /// logged as a warning together with the text.
    /// </summary>
    public ThemeConfig GetConfigFromClipboard()
    {
        if (Clipboard.ContainsText())
        {
            string text = Clipboard.GetText();
            ThemeConfig pasted = null;
            try
            {
                pasted = ThemeConfig.FromJson(text);
            }
            catch (Exception ex)
            {
                LOGGER.Warn(WelreLio.Logging.LogMessage.Format(GenerationString("©sgmzxI\u000BBX24';;C\t\u001D\u0011\u000FäâõéÆ\u0089ÄÒÆ±Æ", "\u000BW´âþ\u001B\u0097\u0081Hìs¶é(¤º") + ex + GenerationString("yW¬¥\u0085", "J5î\u0005mº\u0005Èæ2,«") + text, Array.Empty<object>()), 634);
            }
            return pasted;
        }
        return null;
    }

    /// <summary>
    /// Merges pasted settings into the current `Config`; if nothing could be read, the current
    /// settings are left unchanged.
    /// </summary>
    public void MergeFromClipboard()
    {
        ThemeConfig pasted = GetConfigFromClipboard();
        if (pasted != null)
        {
            Config.Merge(pasted);
            UpdateAllWidgets();
        }
    }

    /// <summary>
    /// Replaces `Config` with the pasted object itself, with no clone, then refreshes.
    /// </summary>
    public void PasteFromClipboard()
    {
        ThemeConfig pasted = GetConfigFromClipboard();
        if (pasted != null)
        {
            Config = pasted;
            UpdateAllWidgets();
        }
    }

    public string GetConfigJson()
    {
        return Config.ToJson();
    }

    /// <summary>
    /// On a parse error it shows an error message, logs the exception with the input, and leaves
    /// `Config` unchanged. On success the JSON is parsed again and that result is stored.
    /// </summary>
    public void LoadConfigJson(string json)
    {
        ThemeConfig loaded = null;
        try
        {
            loaded = ThemeConfig.FromJson(json);
        }
        catch (Exception ex)
        {
            _messenger.ShowError(Localization.GetText(GenerationString("", "¹ªQKi\r\"ú"), 0, false), Localization.GetText(GenerationString("\u000C&71\u000B\u000C\\7ïóëæÈËÏÜÝ\u0091\u008F\u00A0¤´\u0090\u009D\u00A0\u0096\u008CuhDiMK\\RS", "2.vq]Òì("), 1, false));
            LOGGER.Error(WelreLio.Logging.LogMessage.Format(GenerationString("]JY_^a& \"}\u0014\n\0\nå§àúèÆÙ\u0091ËË¿¡±û\u0084\u0080\u009C\u0092Ð\u000C", "\u001Bêõ\")\u00ADÌ") + ex + GenerationString("Keb{W", ")\u0090W0òiªk¿½ìmà") + json, Array.Empty<object>()), 669);
        }
        if (loaded != null)
        {
            Config = ThemeConfig.FromJson(json);
            UpdateAllWidgets();
        }
    }
    #endregion

    /// <summary>
    /// Identifies which of the six theme-wide colors a swatch row edits; each value maps to one
    /// `Config` color property.
    /// </summary>
    private enum ThemeColor
    {
        Text = 0,
        Background = 1,
        Link = 2,
        Accent = 3,
        Border = 4,
        Selection = 5,
    }
}
