/*
 * Builds a theme editor window for syntax colors: ten color rows and a theme list on the left, and
 * on the right a preview editor holding a copy of the settings' syntax-color section. Color state
 * lives in three objects. Overrides holds the per-slot chosen colors, where null means unset.
 * BaseTheme holds the color each slot returns to when the picker's default is chosen. CurrentTheme
 * holds the resolved colors and the name the list selects. Picking a color, selecting a list
 * entry, pasting or importing writes Overrides, then UpdatePreview rewrites the config element on
 * document line appTabId, ApplyOverrides re-resolves CurrentTheme, and the list is rebuilt so the
 * matching entry stays selected.
 */
using System;
using System.Text;
using Ixlerio;
using Ixlerio.Configuration;
using Ixlerio.Editor;
using SkiaSharp;
using WelreLio.Diagnostics.Logging;
using WelreLio.Drawing;
using WelreLio.UI;
using Xwt;

namespace WelreLio.ThemeEditor
{
    /// <summary>
    /// Widgets are created once in InitializeComponents. AddColorRow fills the ten swatch fields by
    /// slot, and UpdateColorButtons and the picker handlers read them later.
    /// </summary>
    public class MainWindow : ObservableApplicationLikeWidget
    {
        /// <summary>
        /// Set through the out parameter of CreateEditor. Its Editor owns the preview document that
        /// the methods here parse and rewrite.
        /// </summary>
        private IIxlerioWrapperView wrapperView;
        /// <summary>
        /// Holds the widget returned by CreateEditor, which is framed and packed into the right
        /// column at 800 by 291.
        /// </summary>
        private Widget toolbar;
        /// <summary>
        /// Rows whose item is null are group headers; every other row carries a ColorTheme.
        /// </summary>
        private ListBox ssListBox;
        /// <summary>
        /// One swatch per ColorSlot, assigned in AddColorRow and null until that runs.
        /// </summary>
        private ColorSwatch color1Btn;
        private ColorSwatch color2Btn;
        private ColorSwatch color3Btn;
        private ColorSwatch color4Btn;
        private ColorSwatch color5Btn;
        private ColorSwatch color6Btn;
        private ColorSwatch color7Btn;
        private ColorSwatch color8Btn;
        private ColorSwatch color9Btn;
        private ColorSwatch color10Btn;
        private ToolButton optionsBtn;
        private Menu optionsMenu;
        /// <summary>
        /// True only while the options menu is open and menu-button highlighting is on; CanGetFocus
        /// returns its negation.
        /// </summary>
        private bool isContextMenuOpen;
        /// <summary>
        /// At most one picker is kept, because each click disposes the previous picker before
        /// creating a new one.
        /// </summary>
        private ColorPickerPopup colorPopup;

        public EditorOptions Options { get; private set; }

        public ColorTheme CurrentTheme { get; private set; }
        /// <summary>
        /// Applies a character-wise XOR. kc is the sum of the first four characters of k, and
        /// character i is XORed with (kc + 7*i) % 255. For example, with kc = 300 the character at
        /// index 2 uses (300 + 14) % 255 = 59. XOR is its own inverse, so the same routine maps in
        /// both directions, and the mask stays in 0..254.
        /// </summary>
        private static string StrDec(string d, string k)
        {
            // The four characters are summed as int and then cast to char, which keeps the low 16
            // bits.
            char kc = (char)(k[0] + k[1] + k[2] + k[3]);
            var chars = d.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((kc + (i * 7)) % 255));
            }
            return new string(chars);
        }

        public ColorTheme BaseTheme { get; private set; }

        public ColorOverrides Overrides { get; private set; }

        /// <summary>
        /// Set true by ResetColors and set false whenever the user picks a color in the picker.
        /// </summary>
        public bool Locked { get; private set; }
        /// <summary>
        /// Read from an attribute of the saved override element in InitializeComponents and written
        /// into the fresh element that ResetColors builds, so a reset carries it over.
        /// </summary>
        public string DestFilePath { get; private set; }

        /// <summary>
        /// Source of both the saved overrides and the section text that the preview copies.
        /// </summary>
        private SettingsFile settingsFile = AppSettings.Current.File;
        private ThemeLibrary themeLibrary = new ThemeLibrary();
        /// <summary>
        /// Document line on which the override config element is parsed and replaced. Every Parse
        /// and ReplaceText pair here uses it for both ends of the range.
        /// </summary>
        private int appTabId = 1;

        protected readonly MessageService messages = AppServices.Messages;

        /// <summary>
        /// A null options argument falls back to a default EditorOptions. The window keeps its own
        /// Clone of the options.
        /// </summary>
        public MainWindow(EditorOptions options)
        {
            options ??= new EditorOptions();

            Options = options.Clone();
            CurrentTheme = new ColorTheme();
            BaseTheme = new ColorTheme();
            Overrides = new ColorOverrides();

            // All three theme objects must exist before this call, because InitializeComponents
            // reads and writes Overrides and CurrentTheme.
            InitializeComponents();
        }

        /// <summary>
        /// Builds the 24 by 24 tool button with a localized tooltip; used for the options button.
        /// </summary>
        private static ToolButton GetToolStyledButton(string o_sResourceName, string o_sToolTipText)
        {
            return new ToolButton(o_sResourceName, null)
            {
                TooltipText = Localizer.GetText(o_sToolTipText, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
            };
        }

        /// <summary>
        /// Order matters here. The preview text must be in the document before line appTabId is
        /// parsed, and the saved overrides must be loaded before the second list rebuild so the
        /// matching theme, or the custom entry, gets selected.
        /// </summary>
        private void InitializeComponents()
        {
            toolbar = AppServices.WidgetFactory.CreateEditor(EditorKind.Default, true, out wrapperView);
            wrapperView.Editor.ApplyOptions(Options, false);
            wrapperView.PositionClicked += OnEditorClicked;
            wrapperView.TextChanging += OnTextChanging;
            wrapperView.Editor.ZoomLevel = 140;

            Title = Localizer.GetText(StrDec("7\u0013àäàñ³ðÊÐÕ¥\u0093¦°±\u0086Ä¥\u0091tkk", "%ÂÚ°o\u008B4Ïæ8o\u00A0vx "), 0, false);

            SetCaption(Localizer.GetText(StrDec("7\t÷þþö±çÝÄ×»", "\u0002\u0096èógª"), 0, false),
                       new string[] { Localizer.GetText(StrDec("/\u0001\u000Föæþ¹ÝÄÂÐß\u00AD", "þøÓ¡Í·§z"), 0, false) });

            HBox packHBox = new HBox();
            Content = packHBox;

            VBox leftBox = new VBox();
            packHBox.PackStart(leftBox);

            VBox rightBox = new VBox();
            packHBox.PackStart(rightBox);

            var labelWidget = new TextLabel(Localizer.GetText(StrDec("ÆàñûñÂ\u0082çÛ£¤ª\u0082µ\u0081\u0086\u0097×BgcyoW", "\u0017\u008E®.ÏJá"), 0, false));
            labelWidget.Font = labelWidget.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            labelWidget.MarginTop = 20;
            leftBox.PackStart(labelWidget);

            VBox colorRows = new VBox()
            {
                MarginLeft = 20,
                MarginRight = 20
            };
            leftBox.PackStart(colorRows);

            AddColorRow(ColorSlot.Color1, colorRows);
            AddColorRow(ColorSlot.Color2, colorRows);
            AddColorRow(ColorSlot.Color3, colorRows);
            AddColorRow(ColorSlot.Color4, colorRows);
            AddColorRow(ColorSlot.Color5, colorRows);
            AddColorRow(ColorSlot.Color6, colorRows);
            AddColorRow(ColorSlot.Color7, colorRows);
            AddColorRow(ColorSlot.Color8, colorRows);
            AddColorRow(ColorSlot.Color9, colorRows);
            AddColorRow(ColorSlot.Color10, colorRows);

            var themesLabel = new TextLabel(Localizer.GetText(StrDec("ÈúûÍÇÈ\u0098é¥©¾¼´\u008F\u008B\u0098\u0099*[`|BRGYH\u0017\"45:\u0015", "¬\u0086&3"), 0, false));
            themesLabel.Font = labelWidget.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            HBox themesHeader = new HBox()
            {
                MarginTop = 10
            };
            themesHeader.PackStart(themesLabel);

            optionsBtn = GetToolStyledButton(StrDec("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FáÂ×Ú¡¸ü\u009B\u0095\u0093\u009A\u009A\u0092w%SzTNA[\u00123$6", "x\u0095ë7\u000EìsèJæ"), StrDec("", ""));
            optionsBtn.HasMenu = true;
            optionsBtn.Clicked += OptionsBtn_Clicked;
            themesHeader.PackEnd(optionsBtn);
            leftBox.PackStart(themesHeader);

            ssListBox = new ThemeListBox();
            ssListBox.WidthRequest = 150;
            ssListBox.HeightRequest = 180;

            // This first fill runs while Overrides is still empty, before any saved colors are
            // read.
            SS_ListBox_ItemsUpdate();

            ssListBox.SelectionChanged += SsListBox_SelectionChanged;
            leftBox.PackStart(ssListBox);

            wrapperView.Editor.UpdateLayout();

            toolbar.WidthRequest = 800;
            toolbar.HeightRequest = 291;

            FrameBox tbFrameBox = new FrameBox(toolbar)
            {
                BorderWidth = 1,
                BorderColor = UiColors.Border
            };

            rightBox.PackStart(tbFrameBox, true, true);

            string previewText = BuildPreviewText();
            wrapperView.Editor.Document.Replace(wrapperView.Editor.Document.FullRange, previewText);

            // The saved overrides go through a ConfigElement, so DestFilePath and Overrides come
            // from the same attribute form that UpdatePreview later writes into the preview.
            ColorOverrides savedColors = settingsFile.Content.GetSection(settingsFile.Content.Schema.Editor.SyntaxColors).ReadColorOverrides();
            ConfigElement element = new ConfigElement();
            savedColors.WriteTo(element, true);
            DestFilePath = element.GetAttribute(StrDec("È¢¨½½", ""), StrDec("!&<\"3\u000BA\u0004\u0013åüçå", ""));
            Overrides.LoadFrom(element);
            // Resolves CurrentTheme's colors, filling unset slots from the editor's default
            // palette.
            ApplyOverrides(Overrides);

            // The second fill matches themes against the loaded overrides. It selects the matching
            // theme or inserts the custom entry at the top.
            SS_ListBox_ItemsUpdate();

            var selectedTheme = (ColorTheme)ssListBox.SelectedItem;
            // The selected entry becomes the base that the picker offers as each slot's default
            // color.
            BaseTheme.CopyFrom(selectedTheme);

            // Locates the override element on line appTabId; start and length bound the span that
            // gets replaced.
            ConfigParser.Parse(wrapperView.Editor.Document.GetLine(appTabId), out int start, out int length);
            var from = new TextPosition(appTabId, start);
            var to = new TextPosition(appTabId, start + length);

            // With no saved overrides, the preview keeps the element text copied from settings as
            // it is.
            if (!Overrides.IsEmpty)
            {
                wrapperView.Editor.ReplaceText(element.ToString(), from, to, out _, true);
            }

            // Swatches are synced last, once Overrides has its final content.
            UpdateColorButtons();
        }

        /// <summary>
        /// Shows the theme options menu at the button. With highlighting on, the button stays
        /// active and focus is refused until the menu's Closed event resets both.
        /// </summary>
        private void OptionsBtn_Clicked(object sender, EventArgs e)
        {
            optionsMenu = ThemeOptionsMenu.Show(optionsBtn);
            if (UiOptions.HighlightMenuButton)
            {
                optionsBtn.IsActive = true;
                isContextMenuOpen = true;
                optionsMenu.Closed += (_, _) =>
                {
                    optionsBtn.IsActive = false;
                    isContextMenuOpen = false;
                };
            }
        }

        /// <summary>
        /// Cancelling every TextChanging event keeps the preview from being edited by typing.
        /// </summary>
        private void OnTextChanging(object sender, TextChangingEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Adds one row with a label and a swatch for a slot, then stores the swatch in the
        /// matching field. A slot outside Color1..Color10 leaves the label text null and stores no
        /// field.
        /// </summary>
        private void AddColorRow(ColorSlot slot, VBox container)
        {
            var row = new HBox();

            string labelText = null;
            switch (slot)
            {
                case ColorSlot.Color1:
                    labelText = Localizer.GetText(StrDec("âÄÕ×\u00AD®þ\u0083¿\u0087\u0080\u0096®jl}r0cCA_&: #3\0(\u001D\u0015ïõ", "b·{\u0011{ñ\u0005+<"), 0, false);
                    break;

                case ColorSlot.Color2:
                    labelText = Localizer.GetText(StrDec("Ó÷ÄÀÜÝï\u009C®´±\u0081¿\u009A\u009Clm!T|G@UK/2 1\u001F\u000C\u0006\u001E\n", "¬i\u0082þ¬\u008DU1ëº&>\u0090"), 0, false);
                    break;

                case ColorSlot.Color3:
                    labelText = Localizer.GetText(StrDec("\u0086\u00A0±»±\u0082Â§\u009B`euCv@AV\u0014\0$;\u0014<\u0007\0\u0015\u000BïòàñßÌÆÞÊ", ""), 0, false);
                    break;

                case ColorSlot.Color4:
                    labelText = Localizer.GetText(StrDec("ÃçôðÌÍ\u009FìÞ¤¡±\u008F\u008A\u008C\u009D\u0092ÐJdz~aF\\XL", ""), 0, false);
                    break;

                case ColorSlot.Color5:
                    labelText = Localizer.GetText(StrDec("\u008E¸¹³\u0089\u008AÚ¯bh}}KNHY^l\u000F9%-\u0011>\u001C\rÇçýóúÖÄÇ×¤\u0084¡¹³\u0091", ""), 0, false);
                    break;

                case ColorSlot.Color6:
                    labelText = Localizer.GetText(StrDec("})&\":;M>\u0010\u001A\u0013ãÙüþÏÌ\u009Eñ×·¿§\u0088\u008E\u009F\u00AD\u0097\u009EnkauTFKuR($ ", ""), 0, false);
                    break;

                case ColorSlot.Color7:
                    labelText = Localizer.GetText(StrDec("", "\u001B«\nM)"), 0, false);
                    break;

                case ColorSlot.Color8:
                    labelText = Localizer.GetText(StrDec("-\u0019\u0016\u0012êë½ÎÀÊÃÓé¬®¿¼Î¡\u0087\u0087\u008FpH}uUJ@sS1/6*0\u0013\u0003\u00108íåÿå", "h\u000B\u0085pÕÕÃ!\rkS"), 0, false);
                    break;

                case ColorSlot.Color9:
                    labelText = Localizer.GetText(StrDec("®\u0098\u0099lhi;HBH]]k.(9>L/\u0019\u0005\rñÏüöÔÅÁôÜ§\u00A0µ«\u008F\u0092\u0080\u0091¿kg}k", "æW¢\n/4´\u00AD"), 0, false);
                    break;

                case ColorSlot.Color10:
                    labelText = Localizer.GetText(StrDec("", "ÙßìØîP"), 0, false);
                    break;
            }

            var label = new TextLabel(labelText) { WidthRequest = 150 };
            row.PackStart(label);

            // Swatches start with SKColor.Empty and get real colors only when UpdateColorButtons
            // runs.
            ColorSwatch colorBtn = GetColorButton(SKColor.Empty);
            row.PackStart(colorBtn);

            container.PackStart(row);

            // A mouse release anywhere on the row opens the picker. The swatch and label get their
            // own handlers only when LabelsOpenColorPicker is set.
            row.ButtonReleased += CreateColorButtonHandler(colorBtn, slot);

            if (UiOptions.LabelsOpenColorPicker)
            {
                colorBtn.ButtonReleased += CreateColorButtonHandler(colorBtn, slot);
                label.ButtonReleased += CreateColorButtonHandler(colorBtn, slot);
            }

            // The stored field lets UpdateColorButtons find this swatch by slot.
            switch (slot)
            {
                case ColorSlot.Color1:
                    color1Btn = colorBtn;
                    break;

                case ColorSlot.Color2:
                    color2Btn = colorBtn;
                    break;

                case ColorSlot.Color3:
                    color3Btn = colorBtn;
                    break;

                case ColorSlot.Color4:
                    color4Btn = colorBtn;
                    break;

                case ColorSlot.Color5:
                    color5Btn = colorBtn;
                    break;

                case ColorSlot.Color6:
                    color6Btn = colorBtn;
                    break;

                case ColorSlot.Color7:
                    color7Btn = colorBtn;
                    break;

                case ColorSlot.Color8:
                    color8Btn = colorBtn;
                    break;

                case ColorSlot.Color9:
                    color9Btn = colorBtn;
                    break;

                case ColorSlot.Color10:
                    color10Btn = colorBtn;
                    break;
            }
        }

        /// <summary>
        /// Pushes each Overrides slot into its swatch, so all ten swatch fields must already be
        /// filled by AddColorRow.
        /// </summary>
        private void UpdateColorButtons()
        {
            UpdateColorButton(color1Btn, Overrides.Color1);
            UpdateColorButton(color2Btn, Overrides.Color2);
            UpdateColorButton(color3Btn, Overrides.Color3);
            UpdateColorButton(color4Btn, Overrides.Color4);
            UpdateColorButton(color5Btn, Overrides.Color5);
            UpdateColorButton(color6Btn, Overrides.Color6);
            UpdateColorButton(color7Btn, Overrides.Color7);
            UpdateColorButton(color8Btn, Overrides.Color8);
            UpdateColorButton(color9Btn, Overrides.Color9);
            UpdateColorButton(color10Btn, Overrides.Color10);
        }

        /// <summary>
        /// A value is shown opaque: alpha is forced to 255, so a translucent override still
        /// displays at full strength. Null only marks the swatch as default and leaves its Color
        /// property as it was.
        /// </summary>
        private static void UpdateColorButton(ColorSwatch colorBtn, SKColor? color)
        {
            if (color.HasValue)
            {
                colorBtn.IsDefault = false;
                colorBtn.Color = SkiaColorConverter.ToXwt(color.Value.WithAlpha(255));
            }
            else
            {
                colorBtn.IsDefault = true;
            }
        }

        private ColorSwatch GetColorButton(SKColor sKColor)
        {
            return new ColorSwatch(SkiaColorConverter.ToXwt(sKColor), 6, 6, 8) { HeightRequest = 14, WidthRequest = 12 };
        }

        /// <summary>
        /// Returns a click handler bound to one swatch and slot. Each click disposes any open
        /// picker and opens a new one seeded with the swatch's color, offering the slot's BaseTheme
        /// color as default. The row is tinted while the picker is open. When a color is chosen,
        /// the handler writes Overrides, refreshes the preview and rebuilds the list.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateColorButtonHandler(ColorSwatch colorBtn, ColorSlot slot)
        {
            return (sender, e) =>
            {
                ArgbColor defaultColor;

                if (colorPopup != null)
                {
                    colorPopup.Dispose();
                }

                defaultColor = default(ArgbColor);

                // The default offered is the base theme's color for this slot, converted with
                // alpha 255 by ToArgbColor.
                switch (slot)
                {
                    case ColorSlot.Color1:
                        defaultColor = ToArgbColor(BaseTheme.Color1);
                        break;

                    case ColorSlot.Color2:
                        defaultColor = ToArgbColor(BaseTheme.Color2);
                        break;

                    case ColorSlot.Color3:
                        defaultColor = ToArgbColor(BaseTheme.Color3);
                        break;

                    case ColorSlot.Color4:
                        defaultColor = ToArgbColor(BaseTheme.Color4);
                        break;

                    case ColorSlot.Color5:
                        defaultColor = ToArgbColor(BaseTheme.Color5);
                        break;

                    case ColorSlot.Color6:
                        defaultColor = ToArgbColor(BaseTheme.Color6);
                        break;

                    case ColorSlot.Color7:
                        defaultColor = ToArgbColor(BaseTheme.Color7);
                        break;

                    case ColorSlot.Color8:
                        defaultColor = ToArgbColor(BaseTheme.Color8);
                        break;

                    case ColorSlot.Color9:
                        defaultColor = ToArgbColor(BaseTheme.Color9);
                        break;

                    case ColorSlot.Color10:
                        defaultColor = ToArgbColor(BaseTheme.Color10);
                        break;
                }

                colorPopup = new ColorPickerPopup(colorBtn, ArgbColorConverter.ToArgb(colorBtn.Color), defaultColor, true, 0, -8);

                colorPopup.ColorChosen += () =>
                {
                    // Choosing exactly the offered default stores the base theme's SKColor; any
                    // other pick stores the swatch color. For example, with a base of (10,20,30),
                    // picking (10,20,30) stores the base color itself, while picking (10,20,31)
                    // stores the swatch's converted color.
                    SKColor ChosenOrBase(SKColor baseColor) =>
                        colorPopup.SelectedColor == defaultColor ? baseColor : SkiaColorConverter.ToSkia(colorBtn.Color);

                    // Any user pick ends the locked state that ResetColors sets.
                    Locked = false;
                    colorBtn.IsDefault = false;
                    // This must run before the switch, because ChosenOrBase reads colorBtn.Color
                    // for non-default picks.
                    colorBtn.Color = ArgbColorConverter.ToXwt(colorPopup.SelectedColor);

                    switch (slot)
                    {
                        case ColorSlot.Color1:
                            Overrides.Color1 = ChosenOrBase(BaseTheme.Color1);
                            break;

                        case ColorSlot.Color2:
                            Overrides.Color2 = ChosenOrBase(BaseTheme.Color2);
                            break;

                        case ColorSlot.Color3:
                            Overrides.Color3 = ChosenOrBase(BaseTheme.Color3);
                            break;

                        case ColorSlot.Color4:
                            Overrides.Color4 = ChosenOrBase(BaseTheme.Color4);
                            break;

                        case ColorSlot.Color5:
                            Overrides.Color5 = ChosenOrBase(BaseTheme.Color5);
                            break;

                        case ColorSlot.Color6:
                            Overrides.Color6 = ChosenOrBase(BaseTheme.Color6);
                            break;

                        case ColorSlot.Color7:
                            Overrides.Color7 = ChosenOrBase(BaseTheme.Color7);
                            break;

                        case ColorSlot.Color8:
                            Overrides.Color8 = ChosenOrBase(BaseTheme.Color8);
                            break;

                        case ColorSlot.Color9:
                            Overrides.Color9 = ChosenOrBase(BaseTheme.Color9);
                            break;

                        case ColorSlot.Color10:
                            Overrides.Color10 = ChosenOrBase(BaseTheme.Color10);
                            break;
                    }

                    // Rewrites the preview element and re-resolves CurrentTheme first, then
                    // rebuilds the list so it selects the theme that now matches, or the custom
                    // entry.
                    UpdatePreview();
                    SS_ListBox_ItemsUpdate();
                };

                // The swatch's parent is the row HBox built in AddColorRow. Its background is
                // highlighted while this picker lives and restored on Disposed, which includes
                // disposal by the next click.
                var row = (HBox)colorBtn.Parent;
                Xwt.Drawing.Color previousColor = row.BackgroundColor;
                row.BackgroundColor = UiColors.Highlight;
                colorPopup.Disposed += (s, args) =>
                {
                    row.BackgroundColor = previousColor;
                };

                colorPopup.Show();
            };
        }

        /// <summary>
        /// Header rows carry a null item and are ignored. Choosing a theme makes it the base for
        /// picker defaults, except for the one name compared below, and then applies its colors.
        /// </summary>
        private void SsListBox_SelectionChanged(object sender, EventArgs e)
        {
            var ssObj_sel = (ColorTheme)ssListBox.SelectedItem;
            if (ssObj_sel != null)
            {
                if (ssObj_sel.Name != StrDec("1\u000Cóóáø", "Ûi¤\u0088mTÄ^\u0005wM"))
                {
                    BaseTheme.CopyFrom(ssObj_sel);
                }
                ApplyTheme(ssObj_sel);
            }
        }

        public void OnEditorClicked(float x, float y, TextPosition position)
        {
        }

        /// <summary>
        /// Rebuilds the list as three groups, each a null-item header followed by the themes whose
        /// Category equals the group key. Every theme name is loaded once per group, so three times
        /// in all. A theme matching Overrides sets CurrentTheme.Name, and a later match overwrites
        /// an earlier one. With no match, a custom entry holding CurrentTheme is inserted at index
        /// 0, and the selection then follows CurrentTheme.Name.
        /// </summary>
        private void SS_ListBox_ItemsUpdate()
        {
            ssListBox.Items.Clear();

            bool modelIsEmpty = true;

            string[] all = themeLibrary.GetThemeNames();

            foreach (var group in new string[] { StrDec("Æøÿ÷Ò", "ÈlÒ\u0082"), StrDec("]AUE", "ZÉ\u009DW¨3\u0083N"), StrDec("³\u0089j", "ìs\r\u0088±p") })
            {
                // Header titles are localized from a fixed prefix joined to the group key.
                string title = Localizer.GetText(StrDec("", "Î;\u0088\u0003F1") + group, 0, false);

                ssListBox.Items.Add(null, title);

                foreach (string themeName in all)
                {
                    ColorTheme theme = themeLibrary.LoadTheme(themeName);

                    if (theme.Category == group)
                    {
                        ssListBox.Items.Add(theme, StrDec("öýÄË", "?°zl°Îô\u001F") + themeName);

                        if (theme.Matches(Overrides))
                        {
                            modelIsEmpty = false;
                            CurrentTheme.Name = theme.Name;
                        }
                    }
                }
            }

            if (modelIsEmpty)
            {
                CurrentTheme.Name = Localizer.GetText(StrDec("ïÛØ¬¨©û\u0088\u0082\u0088\u009D\u009DTokxy\riDKK) ", "2\u009CàûWá,Ú"), 0, false);
                ssListBox.Items.Insert(0, CurrentTheme, CurrentTheme.Name);
            }

            ScrollToSelectedItem();
        }

        /// <summary>
        /// Selects and scrolls to the first item whose Name equals CurrentTheme.Name, skipping null
        /// header items. If nothing matches, the method returns without changing the selection.
        /// </summary>
        private void ScrollToSelectedItem()
        {
            System.Collections.Generic.IEnumerator<object> enumerator = ssListBox.Items.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var theme = (ColorTheme)enumerator.Current;
                if (theme != null && theme.Name == CurrentTheme.Name)
                {
                    ssListBox.SelectedItem = theme;
                    ssListBox.ScrollToRow(ssListBox.SelectedRow);
                    return;
                }
            }
        }

        /// <summary>
        /// Focus is refused while the options menu is open with highlighting on.
        /// </summary>
        public override bool CanGetFocus => !isContextMenuOpen;

        /// <summary>
        /// Discards the SKColor's alpha and uses 255, so two colors that differ only in alpha
        /// convert to the same value.
        /// </summary>
        private static ArgbColor ToArgbColor(SKColor color)
        {
            return ArgbColor.FromArgb(255, color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// Writes Overrides into a fresh element and places it on line appTabId. It replaces the
        /// existing element's span when one parses and otherwise appends at the line's end.
        /// Afterwards it re-resolves CurrentTheme and redraws the editor.
        /// </summary>
        private void UpdatePreview()
        {
            ConfigElement currentElement = ConfigParser.Parse(wrapperView.Editor.Document.GetLine(appTabId), out int start, out int length);
            var from = new TextPosition(appTabId, start);
            var to = new TextPosition(appTabId, start + length);

            var element = new ConfigElement();
            Overrides.WriteTo(element, true);

            if (currentElement != null)
            {
                wrapperView.Editor.ReplaceText(element.ToString(), from, to, out _, true);
            }
            else
            {
                // An empty range at the line's length inserts at the end without removing text.
                var lineEnd = new TextPosition(appTabId, wrapperView.Editor.Document.GetLine(appTabId).Length);
                wrapperView.Editor.ReplaceText(element.ToString(), lineEnd, lineEnd, out _, true);
            }

            ApplyOverrides(Overrides);
            wrapperView.Editor.Refresh();
        }

        /// <summary>
        /// Copies all ten theme colors into Overrides, so a theme's colors become explicit
        /// overrides, and keeps a clone as CurrentTheme; the swatches and preview then follow.
        /// BaseTheme is not changed here, so callers set it themselves.
        /// </summary>
        private void ApplyTheme(ColorTheme theme)
        {
            Overrides.Color1 = theme.Color1;
            Overrides.Color2 = theme.Color2;
            Overrides.Color3 = theme.Color3;
            Overrides.Color4 = theme.Color4;
            Overrides.Color6 = theme.Color6;
            Overrides.Color5 = theme.Color5;
            Overrides.Color7 = theme.Color7;
            Overrides.Color9 = theme.Color9;
            Overrides.Color8 = theme.Color8;
            Overrides.Color10 = theme.Color10;

            CurrentTheme = theme.Clone();

            UpdateColorButtons();
            UpdatePreview();
        }

        /// <summary>
        /// Resolves each CurrentTheme slot from its override, or from a palette color when the
        /// override is null. The fallbacks are not one-to-one: Color8 shares ColorA with Color1,
        /// Color9 shares ColorB with Color2, Color10 shares ColorD with Color4, and Color5 and
        /// Color6 take ColorF and ColorE. For example, with only Color1 set, Color8 still resolves
        /// to palette.ColorA.
        /// </summary>
        private void ApplyOverrides(ColorOverrides overrides)
        {
            ColorPalette palette = wrapperView.Editor.DefaultColors;

            CurrentTheme.Color1 = overrides.Color1 ?? palette.ColorA;
            CurrentTheme.Color2 = overrides.Color2 ?? palette.ColorB;
            CurrentTheme.Color3 = overrides.Color3 ?? palette.ColorC;
            CurrentTheme.Color4 = overrides.Color4 ?? palette.ColorD;
            CurrentTheme.Color6 = overrides.Color6 ?? palette.ColorE;
            CurrentTheme.Color5 = overrides.Color5 ?? palette.ColorF;
            CurrentTheme.Color7 = overrides.Color7 ?? palette.ColorG;
            CurrentTheme.Color9 = overrides.Color9 ?? palette.ColorB;
            CurrentTheme.Color8 = overrides.Color8 ?? palette.ColorA;
            CurrentTheme.Color10 = overrides.Color10 ?? palette.ColorD;
        }

        /// <summary>
        /// Clears every override and sets Locked. When line appTabId has no element that parses,
        /// Overrides is loaded from an element holding only DestFilePath and the document is left
        /// as it is. Otherwise that element also replaces the old element's span, and the editor
        /// redraws.
        /// </summary>
        public void ResetColors()
        {
            Locked = true;
            Overrides = new ColorOverrides();
            UpdateColorButtons();

            if (ConfigParser.Parse(wrapperView.Editor.Document.GetLine(appTabId), out int start, out int length) == null)
            {
                var emptyElement = new ConfigElement();
                emptyElement.SetAttribute(StrDec("", "Ä¨v\u000Bßç\u0088\u009Cùz"), StrDec("éþôêËÃ\u0099Ì«\u00AD¤¿\u00AD", ""), DestFilePath);
                Overrides.LoadFrom(emptyElement);
                return;
            }

            var from = new TextPosition(appTabId, start);
            var to = new TextPosition(appTabId, start + length);

            var element = new ConfigElement();
            element.SetAttribute(StrDec("\u0081\u009Dfgw", ""), StrDec("", ""), DestFilePath);
            Overrides.LoadFrom(element);

            wrapperView.Editor.ReplaceText(element.ToString(), from, to, out _, true);
            wrapperView.Editor.Refresh();
        }

        /// <summary>
        /// Puts the serialized CurrentTheme on the clipboard as text.
        /// </summary>
        public void CopyToClipboard()
        {
            Xwt.Clipboard.SetText(GetThemeString());
        }

        /// <summary>
        /// Returns null when the clipboard holds no text or the text fails to parse. A parse
        /// failure is logged as a warning with the exception and the clipboard text, with no
        /// message to the user.
        /// </summary>
        public ColorTheme ReadThemeFromClipboard()
        {
            if (Xwt.Clipboard.ContainsText())
            {
                string clipboardText = Xwt.Clipboard.GetText();

                ColorTheme ssObj = null;
                try
                {
                    ssObj = ColorTheme.Parse(clipboardText);
                }
                catch (Exception ex)
                {
                    logger.LogWarning(LogFormatter.Format(string.Concat(StrDec("", "@\u008D¤äôã"), $"{ex}", StrDec("=\u0013haY", "|\u0086\u0084¯?\"ûÞaÏëÀ·[\u0092"), clipboardText), Array.Empty<object>()), 649);
                }
                return ssObj;
            }
            return null;
        }

        /// <summary>
        /// A parsed theme is applied first, then made the base for picker defaults, and the list is
        /// rebuilt to select its match or the custom entry. A null result changes nothing.
        /// </summary>
        public void PasteFromClipboard()
        {
            ColorTheme ssObj = ReadThemeFromClipboard();
            if (ssObj != null)
            {
                ApplyTheme(ssObj);
                BaseTheme.CopyFrom(ssObj);
                SS_ListBox_ItemsUpdate();
            }
        }

        /// <summary>
        /// Serializes CurrentTheme, whose colors ApplyOverrides keeps resolved, including palette
        /// fallbacks for unset slots.
        /// </summary>
        public string GetThemeString()
        {
            return CurrentTheme.Serialize();
        }

        /// <summary>
        /// A parse failure shows an error dialog and logs the exception with the input, leaving all
        /// state unchanged. On success, BaseTheme is set before ApplyTheme, so later picker
        /// defaults come from the imported theme.
        /// </summary>
        public void ImportTheme(string themeText)
        {
            ColorTheme ssObj = null;
            try
            {
                ssObj = ColorTheme.Parse(themeText);
            }
            catch (Exception ex)
            {
                messages.ShowError(Localizer.GetText(StrDec("\u0085¡®º²\u0083Å¦\u0098cdjBuAFW\u0017\t*>:.\u0017:\u0010\n\u000CãÝæôÀÅÕÚ", "\u0096\u001FP»O~¼Ø"), 0, false),
                                   Localizer.GetText(StrDec("#\u0007\u0014\u0010ìí¿ÌþÄÁÑïª¬½²ð¬\u0081\u0083\u0095p}@vlVIcH.*#30", "ZÓYßïð\u001Bû$é"), 1, false));
                logger.LogError(LogFormatter.Format(string.Concat(StrDec("Àåäôû\u0086ÃÛÏâ¹±¥\u00AD\u0080Ì\u009D\u0095vlc7mQU__a.&:8Ja", "\u0081lIL\"e_P»ã"), $"{ex}", StrDec("2\u0012k`^", "nN;@&\u0011\u001FmÂØÖè"), themeText), Array.Empty<object>()), 677);
            }

            if (ssObj != null)
            {
                // ApplyTheme below replaces CurrentTheme again with a clone of ssObj.
                CurrentTheme = ColorTheme.Parse(themeText);
                BaseTheme.CopyFrom(ssObj);
                ApplyTheme(ssObj);
                SS_ListBox_ItemsUpdate();
            }
        }

        /// <summary>
        /// Copies the settings' syntax-color section into one string. The header line comes first,
        /// after SectionPrefix, followed by each later line up to EndLine, each with a separator
        /// string appended. If the header does not parse, only its text from the first '|' onward
        /// is kept.
        /// </summary>
        private string BuildPreviewText()
        {
            var builder = new StringBuilder();
            SettingsSection section = settingsFile.Content.GetSection(settingsFile.Content.Schema.Editor.SyntaxColors);
            int firstLine = section.StartLine;
            int lastLine = section.EndLine;
            string header = settingsFile.Content.Document.GetLine(firstLine);

            if (ConfigParser.TryParseHeader(header, out string _) != ParseStatus.Success)
            {
                int separator = header.IndexOf('|');
                // The tail keeps the '|' itself: for the header "ab|cd", separator is 2 and tail
                // is "|cd".
                string tail = header.Substring(separator, header.Length - separator);
                builder.Append(ConfigParser.SectionPrefix);
                builder.Append(tail + StrDec("\u008C", ""));
            }
            else
            {
                builder.Append(ConfigParser.SectionPrefix);
                builder.Append(header + StrDec("\u000C", "Öõ,\rô\u007F1\u0004(ãr©"));
            }

            for (int line = firstLine + 1; line <= lastLine; line++)
            {
                builder.Append(settingsFile.Content.Document.GetLine(line));
                builder.Append(StrDec("Z", "u&&\u008E\u0019úö"));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Static and shared by all instances; used for clipboard parse warnings and import errors.
        /// </summary>
        protected static readonly ILogger logger = LogManager.GetLogger(StrDec("WbtZmGDZ\u0015\u0006,#<*\n\u001C]4îüêåÉÌÎßÜ\u0084®¯¹³\u0084", "F¹\u000B÷Þ\u0086ìãG?þÖæñ{"));

        /// <summary>
        /// Names the ten color rows. Each switch in the class picks the matching label, swatch
        /// field, BaseTheme color or Overrides slot by these names, and the numeric values 0 to 9
        /// are not read here.
        /// </summary>
        private enum ColorSlot : int
        {
            Color1 = 0,
            Color2 = 1,
            Color3 = 2,
            Color4 = 3,
            Color5 = 4,
            Color6 = 5,
            Color7 = 6,
            Color8 = 7,
            Color9 = 8,
            Color10 = 9,
        }
    }
}
