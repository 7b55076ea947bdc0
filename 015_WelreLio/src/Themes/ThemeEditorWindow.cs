/*
 * Builds a window for editing a theme: a left column of colour rows, a scale list and a list of
 * library themes, and a right-hand read-only preview view that re-renders after each change. The
 * window works on the Clone of the theme passed in, exposed as Theme. Swatch picks, scale picks,
 * context-menu choices on the preview, clipboard paste and JSON load each change or replace that
 * object and then call UpdatePreview. UpdatePreview reapplies the theme to the preview and
 * rebuilds the theme list, so the list's selection and its custom entry follow the current values.
 * Menus opened from the options button or the preview set a flag while open, and CanSave reads it.
 * Display strings pass through WindowText and then GetTranslation before use.
 */
namespace WelreLio.Themes
{
    using System;
    using System.IO;
    using System.Text;
    using Ixlerio;
    using Ixlerio.Geometry;
    using Ixlerio.Views;
    using SkiaSharp;
    using WelreLio.Common;
    using WelreLio.Diagnostics.Logging;
    using WelreLio.Graphics;
    using Xwt;
    using static WelreLio.Common.Translator;

    public class ThemeEditorWindow : AbstractWindow
    {
        /// <summary>
        /// Wrapper filled by CreateBrainView's out parameter; its Brain is where themes are
        /// applied, sample content is loaded and hit tests run.
        /// </summary>
        private IIxlerioWrapperView preview;

        /// <summary>
        /// The preview's widget, which is sized, framed and used as the anchor for the font and
        /// text-colour pickers.
        /// </summary>
        private Widget previewWidget;

        /// <summary>
        /// Holds category header rows, whose item is null, and library Theme items, plus an
        /// optional custom entry at the top.
        /// </summary>
        private ListBox themeList;

        /// <summary>
        /// Items are boxed floats taken from Theme.ScaleOptions, which is why they are unboxed with
        /// (float) when read.
        /// </summary>
        private ListBox scaleList;

        /// <summary>
        /// Each swatch field is assigned by CreateColorRow; RefreshSwatches writes to all six, so
        /// it can only run after every row exists.
        /// </summary>
        private ColorSwatch backgroundSwatch;

        private ColorSwatch textSwatch;

        private ColorSwatch lineSwatch;

        private ColorSwatch selectedLineSwatch;

        private ColorSwatch highlightSwatch;

        private ColorSwatch accentSwatch;

        /// <summary>
        /// While a preview menu is open on platforms with delayed pop-up, this holds
        /// DateTime.MaxValue, so new requests are ignored; on close it becomes the close time,
        /// which lets later requests through.
        /// </summary>
        private DateTime contextMenuReopenTime;

        private ImageButton optionsButton;

        private Menu optionsMenu;

        /// <summary>
        /// Read by CanSave; it is only set on platforms where Platform.DelayContextMenuPopUp is
        /// true.
        /// </summary>
        private bool isShowingContextMenu;

        /// <summary>
        /// At most one picker is kept; opening a new one from a swatch or from ChooseTextColor
        /// disposes the previous one first.
        /// </summary>
        private ColorPickerWindow colorPicker;

        /// <summary>
        /// The theme being edited; replaced wholesale by list selection, clipboard replace and JSON
        /// load, and changed in place by the other edits.
        /// </summary>
        public Theme Theme { get; private set; }

        /// <summary>
        /// Turns s into a new string of the same length by XORing each character with a key derived
        /// from k; XOR is its own inverse, so passing the result through again with the same k
        /// returns s.
        /// </summary>
        private static string WindowText(string s, string k)
        {
            // The four characters are added as ints, and the sum is truncated to 16 bits by the
            // char cast; this gives the base value t.
            var t = (char)(k[0] + k[1] + k[2] + k[3]);
            var chars = s.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The per-position key is (t + i*7) % 255, so it always lies in 0..254; for
                // example, with t = 300, position 0 uses 45 and position 1 uses 52.
                chars[i] = (char)(chars[i] ^ ((t + i * 7) % 255));
            }

            return new string(chars);
        }

        private ThemeLibrary themeLibrary = new ThemeLibrary();

        /// <summary>
        /// Dialog service taken once at construction; LoadThemeJson uses it to report a parse
        /// failure.
        /// </summary>
        protected readonly IDialogService dialogs = AppServices.Dialogs;

        /// <summary>
        /// A null argument is replaced by a new Theme, so the editor always has a theme to work on.
        /// </summary>
        public ThemeEditorWindow(Theme theme)
        {
            if (theme == null)
            {
                theme = new Theme();
            }

            // Theme must be set before Init, because Init applies it to the preview and reads its
            // colours and scale.
            this.Theme = theme.Clone();
            this.Init();
        }

        private static ImageButton CreateButton(string image, string tooltip)
        {
            // Every toolbar-style button here is a fixed 24x24 with a translated tooltip.
            return new ImageButton(image, null) { TooltipText = GetTranslation(tooltip, 0, false), WidthRequest = 24, HeightRequest = 24 };
        }

        private void Init()
        {
            // Returns the widget and fills this.preview through the out parameter, so preview is
            // usable only after this call.
            this.previewWidget = AppServices.ViewFactory.CreateBrainView(ViewMode.Normal, true, out this.preview);
            this.preview.Brain.ApplyTheme(this.Theme, false);
            // Clicks go to the empty ViewClicked, and every Editing event is marked handled, so
            // the preview cannot be edited.
            this.preview.OnClick = this.ViewClicked;
            this.preview.Editing += this.Preview_Editing;
            this.Title = GetTranslation(WindowText("", "Eë¡\u008Dàµ\u0080:\u00ADâ"), 0, false);
            this.SetDescription(GetTranslation(WindowText("", ""), 0, false), new[] { GetTranslation(WindowText("", "\u00A0Ð\t[ø\u0001JÏ8!P\u007F"), 0, false) });

            var container = new HBox();
            this.Content = container;

            // left side
            var left = new VBox();
            // Packing order sets the layout: the controls column is on the left and the preview on
            // the right.
            container.PackStart(left);

            // right side
            var right = new VBox();
            container.PackStart(right);

            left.PackStart(new AppLabel(GetTranslation(WindowText("", "ë,x³à\u000Fºb"), 0, false)));

            var heading = new AppLabel(GetTranslation(WindowText("½hicyz\ne]M%4\u001A=9\u000E\u000F_;\u0010êâæè", "Md÷Pw\u0094"), 0, false));
            heading.Font = heading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            heading.MarginTop = 20;
            left.PackStart(heading);

            var colorRows = new VBox { MarginLeft = 20, MarginRight = 20 };
            left.PackStart(colorRows);

            // Call order fixes the on-screen order of the rows; each call also stores its swatch
            // in the matching field.
            this.CreateColorRow(ThemeColor.Text, colorRows);
            this.CreateColorRow(ThemeColor.Line, colorRows);
            this.CreateColorRow(ThemeColor.Background, colorRows);
            this.CreateColorRow(ThemeColor.SelectedLine, colorRows);
            this.CreateColorRow(ThemeColor.Accent, colorRows);
            this.CreateColorRow(ThemeColor.Highlight, colorRows);
            // Swatches are created with SKColor.Empty and only get the theme's colours here.
            this.RefreshSwatches();

            var scaleLabel = new AppLabel(GetTranslation(WindowText("6\u0010áëáò²íÅÅÝÌ\u0092¥±¶\u0087Ç¸\u0092\u009Fbdz|q@JRM", ""), 0, false)) { MarginTop = 20 };
            scaleLabel.Font = heading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            left.PackStart(scaleLabel);

            this.scaleList = new ThemedListBox();
            this.scaleList.WidthRequest = 150;
            // The list height differs by platform.
            this.scaleList.HeightRequest = Platform.IsWindows ? 74 : 77;
            // Each insert goes to index 0, so after these three calls the order is
            // ScaleOptions[0], [1], [2] from top to bottom.
            this.scaleList.Items.Insert(0, Theme.ScaleOptions[2], GetTranslation(WindowText("", "}Ê6°\u009E+p"), 0, false));
            this.scaleList.Items.Insert(0, Theme.ScaleOptions[1], GetTranslation(WindowText("", "è9 ýÈ\u0080×¬_4"), 0, false));
            this.scaleList.Items.Insert(0, Theme.ScaleOptions[0], GetTranslation(WindowText("", "\u0089Ûòwl\u0012aé§¬"), 0, false));
            // The initial selection is made before the handler is attached, so building the list
            // does not write Theme.Scale or refresh the preview.
            this.SelectCurrentScale();
            this.scaleList.SelectionChanged += this.ScaleList_SelectionChanged;
            left.PackStart(this.scaleList);

            var themesLabel = new AppLabel(GetTranslation(WindowText("®\u0098\u0099lhi;RL^TKk.(9>L9\u0002\u0012\u001CðåÿîõÀÊÛØ·", ""), 0, false));
            themesLabel.Font = heading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            var themesHeader = new HBox { MarginTop = 30 };
            themesHeader.PackStart(themesLabel);

            this.optionsButton = CreateButton(WindowText(">\u0019\u001D=ôìýõ\u008CíÕÄÕ±££ô¨\u0085\u008E\u0091\u0098v\"QoU\\@XNj\n1-\t\u0008\0[\u000Cíí", "¢nH\u0011"), WindowText("", ""));
            this.optionsButton.IsFlat = true;
            this.optionsButton.Clicked += this.OptionsButton_Clicked;
            // PackEnd pushes the options button to the right edge of the themes header.
            themesHeader.PackEnd(this.optionsButton);
            left.PackStart(themesHeader);

            this.themeList = new ThemedListBox();
            this.themeList.WidthRequest = 150;
            this.themeList.HeightRequest = 180;
            // The list is filled and the current theme selected before SelectionChanged is
            // subscribed, so the initial selection does not reapply the theme.
            this.PopulateThemeList();
            this.themeList.SelectionChanged += this.ThemeList_SelectionChanged;
            left.PackStart(this.themeList);

            // The sample content is made read-only and marked as a preview; the context menu then
            // edits only the theme, never the document.
            this.preview.Brain.LoadSampleContent();
            this.preview.Brain.IsReadOnly = true;
            this.preview.Brain.IsPreview = true;
            this.preview.ContextMenuRequested += this.ShowContextSelection;
            this.previewWidget.WidthRequest = 600;

            // The frame is packed to expand and fill, so the preview takes the remaining width and
            // height.
            var frame = new FrameBox(this.previewWidget) { BorderWidth = 1, BorderColor = UIColors.FrameBorder };
            right.PackStart(frame, true, true);

            // get resource
            var assembly = System.Reflection.Assembly.GetAssembly(typeof(ThemeEditorWindow));
            // The resource text is read as UTF-8 and imported under the preview document's root;
            // if the name matches no resource, GetManifestResourceStream returns null and the
            // StreamReader constructor throws.
            var resource = WindowText("", "");
            string content;
            using (var stream = assembly.GetManifestResourceStream(resource))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                content = reader.ReadToEnd();
            }

            this.preview.Brain.Document.Import(this.preview.Brain.Document.Root, content);
        }

        /// <summary>
        /// Setting Handled on every Editing event is what keeps the preview document unchanged.
        /// </summary>
        private void Preview_Editing(object sender, EditingEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Serves as the preview's click callback; clicks on the preview have no effect here.
        /// </summary>
        public void ViewClicked(float x, float y, ModelPoint point)
        {
        }

        private void OptionsButton_Clicked(object sender, EventArgs e)
        {
            // A new menu is built on every click and anchored to the button.
            this.optionsMenu = MenuFactory.CreateThemeOptionsMenu(this.optionsButton);

            // Only on delayed-pop-up platforms is the button held highlighted and CanSave blocked
            // until the menu's Closed event clears both.
            if (Platform.DelayContextMenuPopUp)
            {
                this.optionsButton.IsHighlighted = true;
                this.isShowingContextMenu = true;

                this.optionsMenu.Closed += (o, args) =>
                {
                    this.optionsButton.IsHighlighted = false;
                    this.isShowingContextMenu = false;
                };
            }
        }

        /// <summary>
        /// Selects the first item whose value equals Theme.Scale exactly; when none matches, the
        /// current selection stays as it is.
        /// </summary>
        private void SelectCurrentScale()
        {
            foreach (var item in this.scaleList.Items)
            {
                if ((float)item == this.Theme.Scale)
                {
                    this.scaleList.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds one row for a colour kind: a translated label 90 wide and a swatch, both wired to
        /// open a colour picker, with the swatch stored in its field.
        /// </summary>
        private void CreateColorRow(ThemeColor kind, VBox parent)
        {
            var row = new HBox();
            string text = null;
            switch (kind)
            {
                case ThemeColor.Background:
                    text = GetTranslation(WindowText("\u0007#040\u0001C:\u0014öìãÃöÀÁÖ\u0094\u0091©¨³", ""), 0, false);
                    break;
                case ThemeColor.Text:
                    text = GetTranslation(WindowText("", "À6Ú\u008FÔ©vëY#:/"), 0, false);
                    break;
                case ThemeColor.Line:
                    text = GetTranslation(WindowText("", "=½2â\u0081%\u0002~¸ßô'Í"), 0, false);
                    break;
                case ThemeColor.SelectedLine:
                    text = GetTranslation(WindowText("ñÕ¢¦¾¿ñ¨\u0082\u0080\u009Ep^y}rC\u0003wN0:?%", "EhO¸\u0093"), 0, false);
                    break;
                case ThemeColor.Highlight:
                    text = GetTranslation(WindowText("mYVR*+}\u0014\u000E\u001C\n\u0005)ìîÿü\u008EãËÆ×·¥¡", ""), 0, false);
                    break;
                case ThemeColor.Accent:
                    text = GetTranslation(WindowText("", ""), 0, false);
                    break;
            }

            var label = new AppLabel(text) { WidthRequest = 90 };
            row.PackStart(label);
            var swatch = this.CreateSwatch(SKColor.Empty);
            row.PackStart(swatch);
            parent.PackStart(row);

            // Releasing the mouse anywhere on the row opens the picker; on Windows the same
            // handler is also attached to the swatch and the label themselves.
            row.ButtonReleased += this.CreateSwatchClickHandler(swatch, kind);
            if (Platform.IsWindows)
            {
                swatch.ButtonReleased += this.CreateSwatchClickHandler(swatch, kind);
                label.ButtonReleased += this.CreateSwatchClickHandler(swatch, kind);
            }

            // Stores the swatch in the field for its kind, so RefreshSwatches and the click
            // handler work on the same widget.
            switch (kind)
            {
                case ThemeColor.Background:
                    this.backgroundSwatch = swatch;
                    return;
                case ThemeColor.Text:
                    this.textSwatch = swatch;
                    return;
                case ThemeColor.Line:
                    this.lineSwatch = swatch;
                    return;
                case ThemeColor.SelectedLine:
                    this.selectedLineSwatch = swatch;
                    return;
                case ThemeColor.Highlight:
                    this.highlightSwatch = swatch;
                    return;
                case ThemeColor.Accent:
                    this.accentSwatch = swatch;
                    return;
            }
        }

        private void RefreshSwatches()
        {
            // Alpha is forced to 255, so swatches always show the colour opaque even when the
            // theme colour is translucent.
            this.backgroundSwatch.Color = UIHelpers.ToXwtColor(this.Theme.BackgroundColor.WithAlpha(255));
            this.textSwatch.Color = UIHelpers.ToXwtColor(this.Theme.TextColor.WithAlpha(255));
            this.lineSwatch.Color = UIHelpers.ToXwtColor(this.Theme.LineColor.WithAlpha(255));
            this.selectedLineSwatch.Color = UIHelpers.ToXwtColor(this.Theme.SelectedLineColor.WithAlpha(255));
            this.highlightSwatch.Color = UIHelpers.ToXwtColor(this.Theme.HighlightColor.WithAlpha(255));
            this.accentSwatch.Color = UIHelpers.ToXwtColor(this.Theme.AccentColor.WithAlpha(255));
        }

        private ColorSwatch CreateSwatch(SKColor color)
        {
            return new ColorSwatch(UIHelpers.ToXwtColor(color), 6, 6, 8) { HeightRequest = 14, WidthRequest = 12 };
        }

        /// <summary>
        /// Returns a handler that closes over one swatch and its colour kind; each click opens a
        /// fresh picker seeded with the swatch's current colour.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateSwatchClickHandler(ColorSwatch swatch, ThemeColor kind)
        {
            return (sender, e) =>
            {
                if (this.colorPicker != null)
                {
                    // Disposing the old picker also fires its Disposed handler, which restores the
                    // old row's background before this row is highlighted.
                    this.colorPicker.Dispose();
                }

                this.colorPicker = new ColorPickerWindow(swatch, new RgbaColor?(ColorConversions.ToRgbaColor(swatch.Color)), RgbaColor.Default, false, 0, -8);
                this.colorPicker.ColorSelected += () =>
                {
                    // A pick without a value is ignored; otherwise the swatch is updated first,
                    // and the theme property is then read back from the swatch's colour.
                    if (this.colorPicker.SelectedColor.HasValue)
                    {
                        swatch.Color = ColorConversions.ToXwtColor(this.colorPicker.SelectedColor.Value);
                        switch (kind)
                        {
                            case ThemeColor.Background:
                                this.Theme.BackgroundColor = UIHelpers.ToSKColor(swatch.Color);
                                break;
                            case ThemeColor.Text:
                                this.Theme.TextColor = UIHelpers.ToSKColor(swatch.Color);
                                break;
                            case ThemeColor.Line:
                                this.Theme.LineColor = UIHelpers.ToSKColor(swatch.Color);
                                break;
                            case ThemeColor.SelectedLine:
                                this.Theme.SelectedLineColor = UIHelpers.ToSKColor(swatch.Color);
                                break;
                            case ThemeColor.Highlight:
                                this.Theme.HighlightColor = UIHelpers.ToSKColor(swatch.Color);
                                break;
                            case ThemeColor.Accent:
                                this.Theme.AccentColor = UIHelpers.ToSKColor(swatch.Color);
                                break;
                        }

                        // Refreshes the preview and rebuilds the theme list, so a colour that now
                        // equals a library theme selects that theme's name.
                        this.UpdatePreview();
                    }
                };

                // The swatch's parent is the HBox row built in CreateColorRow; the row stays
                // highlighted until the picker is disposed.
                var row = (HBox)swatch.Parent;
                var previousBackground = row.BackgroundColor;
                row.BackgroundColor = UIColors.SelectionBackground;
                this.colorPicker.Disposed += (o, args) =>
                {
                    row.BackgroundColor = previousBackground;
                };

                this.colorPicker.Show();
            };
        }

        private void ScaleList_SelectionChanged(object sender, EventArgs e)
        {
            // Writes the chosen scale into the theme and re-renders; the list rebuild in
            // UpdatePreview may also rename the theme.
            this.Theme.Scale = (float)this.scaleList.SelectedItem;
            this.UpdatePreview();
        }

        private void ThemeList_SelectionChanged(object sender, EventArgs e)
        {
            // Header rows hold null, so selecting a category title changes nothing.
            var theme = (Theme)this.themeList.SelectedItem;
            if (theme != null)
            {
                // The selected library theme goes to the preview as it is, and the editor then
                // works on its Clone, with swatches and scale synced to it.
                this.preview.Brain.ApplyTheme(theme, false);
                this.Theme = theme.Clone();
                this.RefreshSwatches();
                this.SelectCurrentScale();
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: each of the three categories gets a null header row
        /// followed by the library themes in that category, and every name is loaded once per
        /// category.
        /// </summary>
        private void PopulateThemeList()
        {
            this.themeList.Items.Clear();
            var isCustom = true;

            var themeNames = this.themeLibrary.GetThemeNames();
            foreach (var category in new[] { WindowText("\u000B'24\u0017", ""), WindowText("", ""), WindowText("îÚØ", "ô ÑÁ¸ne\u009F\u000E") })
            {
                var title = GetTranslation(WindowText("BduwMN\u001EyQ1) \u000E\t\r\u0002\u0013SÃùýìÐ", "+'åÍk²¢Çá:ï") + category, 0, false);
                this.themeList.Items.Add(null, title);

                foreach (var name in themeNames)
                {
                    var theme = this.themeLibrary.LoadTheme(name);
                    // A theme appears only under the category it names, so a theme whose Category
                    // is none of the three is left out of the list.
                    if (theme.Category == category)
                    {
                        this.themeList.Items.Add(theme, WindowText("fmt{", "\u0080i_üé") + name);
                        // When the edited theme matches a library theme, it takes that theme's
                        // name; if several match, the last one visited wins.
                        if (theme.Matches(this.Theme))
                        {
                            isCustom = false;
                            this.Theme.Name = theme.Name;
                        }
                    }
                }
            }

            // With no match, the theme gets a translated custom name and is inserted as the first
            // row, ahead of all headers.
            if (isCustom)
            {
                this.Theme.Name = GetTranslation(WindowText("éÝÚ®¦·ù\u0090\u008A\u0098\u0096\u0089Vauz{\u000BoFI5'\"", "OK\u00ADeÂ\u0092\u001B¬ão£@I"), 0, false);
                this.themeList.Items.Insert(0, this.Theme, this.Theme.Name);
            }

            // Selection is by name, so the matching library row or the inserted custom row is the
            // one highlighted.
            this.SelectCurrentTheme();
        }

        private void SelectCurrentTheme()
        {
            // Casting a header's null item to Theme gives null, which the check skips; the first
            // name match is selected and scrolled into view.
            foreach (var item in this.themeList.Items)
            {
                var theme = (Theme)item;
                if (theme != null && theme.Name == this.Theme.Name)
                {
                    this.themeList.SelectedItem = theme;
                    this.themeList.ScrollToRow(this.themeList.SelectedRow);
                    return;
                }
            }
        }

        private void ShowContextSelection(object sender, PointerEventArgs e)
        {
            // The event is always marked handled, so the default context menu never appears even
            // when this one is suppressed.
            e.Handled = true;

            if (Platform.DelayContextMenuPopUp && DateTime.UtcNow < this.contextMenuReopenTime)
            {
                return;
            }

            // Pointer coordinates are mapped to model space and hit-tested on the preview document
            // to find which themed element is under the pointer.
            var point = this.preview.Brain.ToModelPoint(new SKPoint(e.X, e.Y), true);
            var shape = default(ShapeStyle);
            var element = this.preview.Brain.Document.HitTest(point, point, ref shape, false);
            // Any result outside the ActiveThought..Link range, such as empty space, is treated as
            // Background, which limits the menu to font options.
            if (element < ThemeElement.ActiveThought || element > ThemeElement.Link)
            {
                element = ThemeElement.Background;
            }

            var menuToPopup = MenuFactory.CreateMenu();
            var opt = "";

            switch (element)
            {
                case ThemeElement.Background:
                    opt = GetTranslation(WindowText("", "\u0096lkï"), 0, false);
                    break;
                case ThemeElement.ActiveThought:
                    opt = GetTranslation(WindowText("¶\u0090`d`q3jDF\\3\u0013&01\u0006D%\u0011\u000BêèÄúÐÈ×Åßµ¤", "\u000Bë\u0003ø°%=ÁW&"), 0, false);
                    break;
                case ThemeElement.ParentThought:
                    opt = GetTranslation(WindowText("eANZR#e\u001C6\u0014\u0002\u001D!\u0014æçô¶ÌÓÏÀÒ¶¥µ", "²ûÉ¨\u000C\u009DÄÁÐ\u0098"), 0, false);
                    break;
                case ThemeElement.ChildThought:
                    opt = GetTranslation(WindowText("ÕñþÊÂÓ\u0095\u008C¦¤²\u00AD±\u0084\u0096\u0097g'Xr\u007FAE]]p", ""), 0, false);
                    break;
                case ThemeElement.JumpThought:
                    opt = GetTranslation(WindowText("", ""), 0, false);
                    break;
                case ThemeElement.SiblingThought:
                    opt = GetTranslation(WindowText("aERV./a\u00182\u0010\u000E\u0001-èâãð²ëÏÐÜÖ¨ªç", "þëkÎÐ"), 0, false);
                    break;
                case ThemeElement.Link:
                    opt = GetTranslation(WindowText("", "ô\u008B8ÛW0\\ã!Ö"), 0, false);
                    break;
            }

            // A disabled first item shows which element the menu applies to.
            var label = new MenuItem(opt) { Sensitive = false };
            menuToPopup.Items.Add(label);

            menuToPopup.Items.Add(MenuFactory.CreateSeparator());
            // The item's text is a translated prefix, a separator and the element's current font
            // family; clicking opens a font picker at the pointer position.
            label = new MenuItem(string.Concat(GetTranslation(WindowText("BduwMN\u001EyQ1) \u000E\t\r\u0002\u0013SÂäüí", "è\u0004&ò\t³Q"), 0, false), WindowText("SP", ""), this.Theme.GetFontFamily(element)));
            label.Clicked += (o, args) =>
            {
                var picker = new FontPickerWindow(this.previewWidget, this.Theme.GetFontFamily(element), null, new Point((double)e.X, (double)e.Y));
                picker.FontSelected += (o2, args2) =>
                {
                    this.Theme.SetFontFamily(element, picker.SelectedFontFamily);
                    this.UpdatePreview();
                };

                picker.Show();
            };

            menuToPopup.Items.Add(label);

            label = new MenuItem(GetTranslation(WindowText("", "\u0099\u009Bj/"), 0, false));
            label.SubMenu = new AccentuatedMenu();
            menuToPopup.Items.Add(label);
            var submenu = label.SubMenu.Items;
            // Adds nine weights, 100 through 900; the one equal to the element's current weight is
            // checked.
            for (var w = 100; w <= 900; w += 100)
            {
                // A for loop shares one variable across iterations, so without this copy every
                // handler would see 1000, the value left after the loop ends.
                var weight = w;
                var subSelected = CheckMenuItem.Create(weight.ToString(), false);
                subSelected.Clicked += (o, args) =>
                {
                    this.Theme.SetFontWeight(element, weight);
                    this.UpdatePreview();
                };

                subSelected.Checked = this.Theme.GetFontWeight(element) == weight;
                submenu.Add(subSelected);
            }

            // Called after all items are added, on each submenu this method builds.
            UIHelpers.FinishMenuItemConstruction(label.SubMenu);

            // Colour, size, italic and underline options are offered only for thought and link
            // elements, not for Background.
            if (element >= ThemeElement.ActiveThought && element <= ThemeElement.Link)
            {
                label = new MenuItem(GetTranslation(WindowText("", "|\u0082@&Ú\u000Bé"), 0, false));
                label.SubMenu = new AccentuatedMenu();
                menuToPopup.Items.Add(label);
                var colorItems = label.SubMenu.Items;

                var defaultColor = CheckMenuItem.Create(GetTranslation(WindowText("", "õ1Ë²í:DÛpb"), 0, false), false);
                defaultColor.Clicked += (o, args) =>
                {
                    // Clearing the element's colour to null makes it fall back to the theme's text
                    // colour, and the Default item is then checked next time.
                    this.Theme.SetTextColor(element, default(SKColor?));
                    this.UpdatePreview();
                };

                var usesDefaultColor = !this.Theme.GetTextColor(element).HasValue;
                defaultColor.Checked = usesDefaultColor;
                colorItems.Add(defaultColor);

                var customColor = CheckMenuItem.Create(GetTranslation(WindowText("", "Ó½ö/"), 0, false), false);
                customColor.Clicked += (o, args) =>
                {
                    this.ChooseTextColor(element);
                };

                customColor.Checked = !usesDefaultColor;
                colorItems.Add(customColor);
                UIHelpers.FinishMenuItemConstruction(label.SubMenu);

                label = new MenuItem(GetTranslation(WindowText("", "¼*òä\u0014"), 0, false));
                var standard = GetTranslation(WindowText("", "]È\u0001:Í.\u000B9Æ"), 0, false);
                label.SubMenu = new AccentuatedMenu();
                menuToPopup.Items.Add(label);
                var sizeItems = label.SubMenu.Items;
                // Size adjustments are percentages turned into fractions, for example -6 to -0.06
                // and 14 to 0.14; 0 gets an extra suffix with the translated standard label.
                foreach (var pct in new[] { -6, -4, -2, -1, 0, 1, 2, 4, 6, 8, 10, 12, 14 })
                {
                    var adjustment = pct / 100f;
                    var suffix = pct == 0 ? string.Concat(WindowText("\u0015\u0014", "\u0007¡°Û<\u0004ø"), standard, WindowText("Ý", "\u0083ô¯Ìä£Á")) : "";

                    var sizeItem = CheckMenuItem.Create(string.Concat(pct.ToString(), WindowText("*", ""), suffix), false);
                    sizeItem.Clicked += (o, args) =>
                    {
                        this.Theme.SetFontSizeAdjustment(element, adjustment);
                        this.UpdatePreview();
                    };

                    // The check uses exact float equality, which holds for values written by this
                    // menu because they come from the same pct/100f computation.
                    sizeItem.Checked = this.Theme.GetFontSizeAdjustment(element) == adjustment;
                    sizeItems.Add(sizeItem);
                }

                UIHelpers.FinishMenuItemConstruction(label.SubMenu);

                var italicItem = CheckMenuItem.Create(GetTranslation(WindowText("¶\u0090`d`q3jDF\\3\u0013&01\u0006D8\u000C\u001Eêä÷", "{~\u0006òP"), 0, false), false);
                italicItem.Checked = this.Theme.IsItalic(element);
                italicItem.Clicked += (o, args) =>
                {
                    // Toggling reads the current state when clicked rather than the state when the
                    // menu was built.
                    this.Theme.SetItalic(element, !this.Theme.IsItalic(element));
                    this.UpdatePreview();
                };

                menuToPopup.Items.Add(italicItem);

                var underlineItem = CheckMenuItem.Create(GetTranslation(WindowText("", "Hù(?\u0005"), 0, false), false);
                underlineItem.Checked = this.Theme.IsUnderlined(element);
                underlineItem.Clicked += (o, args) =>
                {
                    this.Theme.SetUnderlined(element, !this.Theme.IsUnderlined(element));
                    this.UpdatePreview();
                };

                menuToPopup.Items.Add(underlineItem);
            }

            // Shape and text-effect options apply to every element except Background; the three
            // shape items are exclusive, and each sets one style.
            if (element != ThemeElement.Background)
            {
                menuToPopup.Items.Add(MenuFactory.CreateSeparator());
                var item = CheckMenuItem.Create(GetTranslation(WindowText("", "\u0094'¹bOV\u0007>ñ"), 0, false), false);
                item.Clicked += (o, args) =>
                {
                    this.Theme.SetShapeStyle(element, ShapeStyle.Rounded);
                    this.UpdatePreview();
                };

                item.Checked = this.Theme.GetShapeStyle(element) == ShapeStyle.Rounded;
                menuToPopup.Items.Add(item);

                item = CheckMenuItem.Create(GetTranslation(WindowText("", "\t! \\x\u000C\u0086k\u0015O"), 0, false), false);
                item.Clicked += (o, args) =>
                {
                    this.Theme.SetShapeStyle(element, ShapeStyle.Rectangle);
                    this.UpdatePreview();
                };

                item.Checked = this.Theme.GetShapeStyle(element) == ShapeStyle.Rectangle;
                menuToPopup.Items.Add(item);

                item = CheckMenuItem.Create(GetTranslation(WindowText("", "\t\u000E±òÙ:"), 0, false), false);
                item.Clicked += (o, args) =>
                {
                    this.Theme.SetShapeStyle(element, ShapeStyle.Ellipse);
                    this.UpdatePreview();
                };

                item.Checked = this.Theme.GetShapeStyle(element) == ShapeStyle.Ellipse;
                menuToPopup.Items.Add(item);

                menuToPopup.Items.Add(MenuFactory.CreateSeparator());
                item = CheckMenuItem.Create(GetTranslation(WindowText("TkjlJbCabCqbqsBrCdBJq", "짼셒Ꙛ楇褎͜蓴"), 0, false), false);
                item.Clicked += (o, args) =>
                {
                    // Flips only the shadow part and keeps the outline part: None goes to Shadow,
                    // Shadow to None, Outline to ShadowAndOutline and ShadowAndOutline to Outline.
                    var option = this.Theme.GetTextEffects(element);
                    if (option == TextEffects.ShadowAndOutline)
                    {
                        option = TextEffects.Outline;
                    }
                    else if (option == TextEffects.None)
                    {
                        option = TextEffects.Shadow;
                    }
                    else if (option == TextEffects.Shadow)
                    {
                        option = TextEffects.None;
                    }
                    else if (option == TextEffects.Outline)
                    {
                        option = TextEffects.ShadowAndOutline;
                    }

                    this.Theme.SetTextEffects(element, option);
                    this.UpdatePreview();
                };

                // Checked whenever a shadow is present, with or without an outline.
                item.Checked = this.Theme.GetTextEffects(element) == TextEffects.Shadow || this.Theme.GetTextEffects(element) == TextEffects.ShadowAndOutline;
                menuToPopup.Items.Add(item);

                item = CheckMenuItem.Create(GetTranslation(WindowText("1\u0015âæþÿ±èÂÀÞ±\u009D¸²³\u0080Â¿\u0093llRrrJ[", "#Â°ÞY\u0099\u001FÉ÷"), 0, false), false);
                item.Clicked += (o, args) =>
                {
                    // Flips only the outline part and keeps the shadow part: None goes to Outline,
                    // Outline to None, Shadow to ShadowAndOutline and ShadowAndOutline to Shadow.
                    var option = this.Theme.GetTextEffects(element);
                    if (option == TextEffects.ShadowAndOutline)
                    {
                        option = TextEffects.Shadow;
                    }
                    else if (option == TextEffects.None)
                    {
                        option = TextEffects.Outline;
                    }
                    else if (option == TextEffects.Shadow)
                    {
                        option = TextEffects.ShadowAndOutline;
                    }
                    else if (option == TextEffects.Outline)
                    {
                        option = TextEffects.None;
                    }

                    this.Theme.SetTextEffects(element, option);
                    this.UpdatePreview();
                };

                item.Checked = this.Theme.GetTextEffects(element) == TextEffects.Outline || this.Theme.GetTextEffects(element) == TextEffects.ShadowAndOutline;
                menuToPopup.Items.Add(item);
            }

            // Setting MaxValue before the pop-up blocks further requests while this menu is open;
            // the Closed handler then resets the time and clears the CanSave flag.
            if (Platform.DelayContextMenuPopUp)
            {
                this.isShowingContextMenu = true;
                menuToPopup.Closed += (o, args) =>
                {
                    this.contextMenuReopenTime = DateTime.UtcNow;
                    this.isShowingContextMenu = false;
                };

                this.contextMenuReopenTime = DateTime.MaxValue;
            }

            menuToPopup.Popup(this.Content);
        }

        /// <summary>
        /// Saving is refused while a menu opened on a delayed-pop-up platform is still showing.
        /// </summary>
        public override bool CanSave => !this.isShowingContextMenu;

        /// <summary>
        /// Drops the source alpha and always returns a fully opaque colour.
        /// </summary>
        private static RgbaColor ConvertColor(SKColor c)
        {
            return RgbaColor.FromArgb(255, (int)c.Red, (int)c.Green, (int)c.Blue);
        }

        /// <summary>
        /// Opens a text-colour picker for one element, seeded with that element's own colour if set
        /// and otherwise with the theme's text colour.
        /// </summary>
        private void ChooseTextColor(ThemeElement element)
        {
            if (this.colorPicker != null)
            {
                this.colorPicker.Dispose();
            }

            var current = this.Theme.GetTextColor(element);
            RgbaColor? initial = ConvertColor(this.Theme.TextColor);
            if (current.HasValue)
            {
                initial = ConvertColor(current.Value);
            }

            // The theme's text colour is also passed as the picker's fallback colour.
            var fallback = ConvertColor(this.Theme.TextColor);
            this.colorPicker = new ColorPickerWindow(this.previewWidget, initial, fallback, false, 0, -8);
            this.colorPicker.ColorSelected += () =>
            {
                if (this.colorPicker.SelectedColor.HasValue)
                {
                    // A chosen colour is stored as the element's own colour, which makes the
                    // Custom item checked the next time the menu is built.
                    this.Theme.SetTextColor(element, new SKColor?(ColorConversions.ToSKColor(this.colorPicker.SelectedColor.Value)));
                    this.UpdatePreview();
                }
            };

            this.colorPicker.Show();
        }

        /// <summary>
        /// Every edit goes through here: reapply the theme to the preview, then rebuild the list,
        /// which may also rename the theme.
        /// </summary>
        private void UpdatePreview()
        {
            this.preview.Brain.ApplyTheme(this.Theme, false);
            this.PopulateThemeList();
        }

        /// <summary>
        /// Puts the theme's JSON text on the clipboard.
        /// </summary>
        public void CopyThemeToClipboard()
        {
            Clipboard.SetText(this.GetThemeJson());
        }

        /// <summary>
        /// Returns null when the clipboard has no text or the text does not parse; a parse failure
        /// is logged as a warning together with the text.
        /// </summary>
        public Theme GetThemeFromClipboard()
        {
            if (Clipboard.ContainsText())
            {
                var json = Clipboard.GetText();
                Theme theme = null;
                try
                {
                    theme = Theme.FromJson(json);
                }
                catch (Exception ex)
                {
                    Logger.Warn(LogMessage.Format(string.Concat(WindowText("", ""), $"{ex}", WindowText("\u0089§¼µ\u0095", ""), json), Array.Empty<object>()), 625);
                }

                return theme;
            }

            return null;
        }

        public void PasteThemeFromClipboard()
        {
            var theme = this.GetThemeFromClipboard();
            if (theme != null)
            {
                // Paste merges the parsed values into the current Theme object, while Replace
                // below swaps in the parsed object itself.
                this.Theme.ApplyFrom(theme);
                this.UpdatePreview();
            }
        }

        public void ReplaceThemeFromClipboard()
        {
            var theme = this.GetThemeFromClipboard();
            if (theme != null)
            {
                this.Theme = theme;
                this.UpdatePreview();
            }
        }

        public string GetThemeJson()
        {
            return this.Theme.ToJson();
        }

        /// <summary>
        /// On a parse error, shows a translated message, logs the exception with the JSON and
        /// leaves Theme unchanged.
        /// </summary>
        public void LoadThemeJson(string json)
        {
            Theme theme = null;
            try
            {
                theme = Theme.FromJson(json);
            }
            catch (Exception ex)
            {
                this.dialogs.ShowMessage(GetTranslation(WindowText("", "YÏ}w\u0013'Þ"), 0, false), GetTranslation(WindowText("", "«\u00940º,GÏ\u0084¶ÆÓÏS\u0080Ç\u001C¨4N"), 1, false));
                Logger.Error(LogMessage.Format(string.Concat(WindowText("", "\u000Cö§*o¨ëIÃS"), $"{ex}", WindowText("", "åÂ\u009EKÓwì\u0099Ô"), json), Array.Empty<object>()), 660);
            }

            if (theme != null)
            {
                // Theme.FromJson is run again here, and the theme is then applied and the list
                // rebuilt.
                this.Theme = Theme.FromJson(json);
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// One logger is shared by every instance, and its name also passes through WindowText.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(WindowText("y\\^\0;1>0K(\u0016\têüàæ³êÄÆÜ³\u0093¦°±\u0086®\u0098\u0099lhi", "ÃÖÀÑòr\u009B"));

        /// <summary>
        /// Identifies the six colour rows; CreateColorRow and the swatch click handler use it to
        /// pick the label, the swatch field and the Theme property.
        /// </summary>
        private enum ThemeColor
        {
            Background = 0,
            Text = 1,
            Line = 2,
            SelectedLine = 3,
            Highlight = 4,
            Accent = 5
        }
    }
}
