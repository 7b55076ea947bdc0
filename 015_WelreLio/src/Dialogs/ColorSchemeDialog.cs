/*
 * Edits ten color slots of block-level color settings for the host editor's current block
 * selection, with a live preview. The constructor sets up the models and then BuildLayout does the
 * rest. It loads a cloned document into a preview editor and inserts a header built from the
 * host's selected lines. It then reads the selection's settings into Settings and fills the preset
 * list and swatches. Swatch pickers, preset selection, paste and import all change Settings, and
 * ApplyToPreview writes those settings as a tag on preview line _styleLine and refreshes
 * CurrentTheme. FillPresetList is rerun after such changes so the list selection follows whichever
 * preset matches Settings.
 */
using System;
using System.Text;
using Ixlerio;
using Ixlerio.Controls;
using Ixlerio.Model;
using SkiaSharp;
using WelreLio.Common.Logging;
using WelreLio.Drawing;
using WelreLio.UI;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs
{
    public class ColorSchemeDialog : DialogBase
    {
        /// <summary>
        /// Names one of the ten color slots; each member maps to the same-numbered ColorN property
        /// on ColorSettings and ColorTheme and to the same-numbered swatch field.
        /// </summary>
        private enum ColorRole
        {
            Color1,

            Color2,

            Color3,

            Color4,

            Color5,

            Color6,

            Color7,

            Color8,

            Color9,

            Color10,
        }

        /// <summary>
        /// Wrapper of the preview editor created in BuildLayout; its Editor receives the header
        /// text and the color tags.
        /// </summary>
        private IIxlerioWrapperView _previewView;

        private Widget _previewWidget;

        /// <summary>
        /// Holds ColorTheme items, plus null items used as category header rows, so every reader
        /// must skip nulls.
        /// </summary>
        private ListBox _presetList;

        /// <summary>
        /// The ten swatch fields are assigned only inside AddColorRow and stay null until
        /// BuildLayout has added their rows; UpdateSwatches reads all ten.
        /// </summary>
        private ColorSwatch _color1Swatch;

        private ColorSwatch _color2Swatch;

        private ColorSwatch _color3Swatch;

        private ColorSwatch _color4Swatch;

        private ColorSwatch _color5Swatch;

        private ColorSwatch _color6Swatch;

        private ColorSwatch _color7Swatch;

        private ColorSwatch _color8Swatch;

        private ColorSwatch _color9Swatch;

        private ColorSwatch _color10Swatch;

        private IconButton _schemeButton;

        /// <summary>
        /// Replaced on every click of _schemeButton.
        /// </summary>
        private Menu _schemeMenu;

        /// <summary>
        /// Set only on Windows while the scheme menu is open; CanClose returns its negation, so the
        /// dialog refuses to close during that time.
        /// </summary>
        private bool _menuOpen;

        /// <summary>
        /// At most one picker popup is kept; a new swatch click disposes the previous one first.
        /// </summary>
        private ColorPickerPopup _colorPopup;


        /// <summary>
        /// Holds the result of Clone on the passed document, which is what the preview editor
        /// loads.
        /// </summary>
        public EditorDocument Document { get; private set; }

        /// <summary>
        /// Effective colors shown in the preview, with palette fallbacks for unset slots; its Name
        /// drives which list row SelectCurrentPreset selects, and SerializeTheme writes it out.
        /// </summary>
        public ColorTheme CurrentTheme { get; private set; }

        /// <summary>
        /// Reference colors for the pickers: GetBaseColor reads it when a popup opens and when its
        /// default color is chosen.
        /// </summary>
        public ColorTheme BaseTheme { get; private set; }

        /// <summary>
        /// Per-slot nullable overrides; a null slot means no override, shown as an empty swatch and
        /// replaced by a palette color in CurrentTheme.
        /// </summary>
        public ColorSettings Settings { get; private set; }

        /// <summary>
        /// Reverses a character-wise XOR: each character is XORed with a value derived from the key
        /// and its index, so applying it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Only the first four characters of key are used; their sum is truncated to 16 bits by
            // the char cast.
            var shift = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);

            var charArray = text.ToCharArray();

            for (var i = 0; i < charArray.Length; i++)
            {
                // The mask is (shift + i * 7) % 255, always 0 to 254, so only the low eight bits
                // change; for example with shift 100, index 2 is XORed with 114.
                charArray[i] = (char)(charArray[i] ^ ((shift + i * 7) % 255));
            }

            return new string(charArray);
        }

        /// <summary>
        /// Set true by ResetColors and cleared whenever a picker reports a color change.
        /// </summary>
        public bool IsReset { get; private set; }

        /// <summary>
        /// Read from the selection's tag attributes in BuildLayout and written back into the
        /// single-attribute tags that ResetColors builds.
        /// </summary>
        public string TagName { get; private set; }

        private NotesHost _notesHost = BrainApp.Current.NotesHost;

        private ThemeStore _themeStore = new ThemeStore();

        /// <summary>
        /// Index of the preview line whose tag carries the color settings; ParseTag reads it and
        /// ApplyTag targets it in BuildLayout, ApplyToPreview and ResetColors.
        /// </summary>
        private int _styleLine = 1;

        protected readonly MessageService _messages = AppServices.Messages;


        /// <summary>
        /// The three models are created before BuildLayout because it reads Settings, CurrentTheme
        /// and BaseTheme; swapping the order would leave them null there.
        /// </summary>
        public ColorSchemeDialog(EditorDocument document)
        {
            // A null argument is replaced by a new empty document before cloning.
            document ??= new EditorDocument();

            Document = document.Clone();

            CurrentTheme = new ColorTheme();
            BaseTheme = new ColorTheme();
            Settings = new ColorSettings();

            BuildLayout();
        }

        /// <summary>
        /// Builds a 24 by 24 icon button whose tooltip is the localized text for tooltipKey.
        /// </summary>
        private static IconButton CreateIconButton(string iconName, string tooltipKey)
        {
            return new IconButton(iconName, null)
            {
                TooltipText = Localization.GetText(tooltipKey, 0, false),

                WidthRequest = 24f,
                HeightRequest = 24f,
            };
        }

        /// <summary>
        /// Order matters here. The list and swatches are built before any settings are read, and
        /// FillPresetList runs once before its SelectionChanged handler is attached. The header is
        /// inserted, then the host selection's settings are read, then the list is filled again.
        /// BaseTheme is then copied from the selected row, and the existing tag is reapplied.
        /// </summary>
        private void BuildLayout()
        {
            // The factory returns the widget and hands back its view wrapper through the out
            // parameter; both are kept.
            _previewWidget = AppServices.EditorFactory.CreateView(ViewMode.Default, true, out _previewView);

            _previewView.Editor.Load(Document, false);

            _previewView.Clicked += OnPreviewClick;
            // Navigation requests from the preview are marked handled, so content in it does not
            // navigate anywhere.
            _previewView.Navigating += OnPreviewNavigating;
            _previewView.Editor.Zoom = 140;

            Title = Localization.GetText(Decode("", "\u0005x9Y"), 0, false);

            SetDescription(Localization.GetText(Decode("*\u001A\u0002\tëå¼ØÐ×ÂÌ", ""), 0, false), new string[]
            {
                Localization.GetText(Decode("(\u0004\u000C\u000BéãºØÃÇÓÒÒ", "zß×8\u0019B£@áä\u0001"), 0, false)
            });

            // The left column holds the color rows, scheme button and preset list; the right
            // column holds the framed preview.
            var hBoxLayout = new HBox();
            Content = hBoxLayout;

            var leftLayout = new VBox();
            hBoxLayout.PackStart(leftLayout);

            var rightLayout = new VBox();
            hBoxLayout.PackStart(rightLayout);

            var titleLabel = new ThemedLabel(Localization.GetText(
                Decode("nXYS)*z\u000F\u0003\u000B\u001C\u0012*íéþÿ\u008FëÀÚÒ¶¸", "_+¼âu\u0093Ä&àÞÀÏÑ"), 0, false));

            titleLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
            titleLabel.MarginTop = 20;

            leftLayout.PackStart(titleLabel);

            var profileIconLayout = new VBox
            {
                MarginLeft = 20,
                MarginRight = 20
            };

            leftLayout.PackStart(profileIconLayout);

            // Call order sets the top-to-bottom order of the rows, and each call also stores the
            // swatch in its field.
            AddColorRow(ColorRole.Color1, profileIconLayout);
            AddColorRow(ColorRole.Color2, profileIconLayout);
            AddColorRow(ColorRole.Color3, profileIconLayout);
            AddColorRow(ColorRole.Color4, profileIconLayout);
            AddColorRow(ColorRole.Color5, profileIconLayout);
            AddColorRow(ColorRole.Color6, profileIconLayout);
            AddColorRow(ColorRole.Color7, profileIconLayout);
            AddColorRow(ColorRole.Color8, profileIconLayout);
            AddColorRow(ColorRole.Color9, profileIconLayout);
            AddColorRow(ColorRole.Color10, profileIconLayout);

            var profileLabel = new ThemedLabel(Localization.GetText(
                Decode("ÖðÁËÁÒ\u0092\u0097«³´º²\u0085\u0091\u0096f$AjzDX]W6\u001D823\0\u001F", ""), 0, false));

            // Bold weight derived from titleLabel's font, not from profileLabel's own.
            profileLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);

            var customColorLayout = new HBox
            {
                MarginTop = 10
            };

            customColorLayout.PackStart(profileLabel);

            _schemeButton = CreateIconButton(
                Decode("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FáÂ×Ú¡¸ü\u009B\u0095\u0093\u009A\u009A\u0092w%SzTNA[\u00123$6", "ùò\u009F¤Q°ì\u0005"),
                Decode("\u0081¥²¶\u008E\u008FÁ¢\u0095jytrUx]YM!9&0\u0005\u0014@4\u001F÷ãþöì", "6×;|\u0096\u00957"));

            _schemeButton.HasDropDown = true;

            _schemeButton.Clicked += OnSchemeButtonClicked;

            customColorLayout.PackEnd(_schemeButton);

            leftLayout.PackStart(customColorLayout);

            // The first fill runs while Settings is still default and before the SelectionChanged
            // handler below is attached.
            _presetList = new ThemedListBox
            {
                WidthRequest = 150,
                HeightRequest = 180
            };

            FillPresetList();

            _presetList.SelectionChanged += OnPresetSelectionChanged;

            leftLayout.PackStart(_presetList);

            _previewView.Editor.Render();

            _previewWidget.WidthRequest = 800;

            _previewWidget.HeightRequest = 291;

            var frameBox = new FrameBox(_previewWidget)
            {
                BorderWidth = 1,
                BorderColor = ThemeColors.BorderColor,
            };

            rightLayout.PackStart(frameBox, true, true);

            // Header text comes from the host editor's block selection and is placed at the start
            // of the preview's lines.
            var titleText = BuildPreviewHeader();

            _previewView.Editor.Lines.Insert(_previewView.Editor.Lines.Start, titleText);

            // The host selection's color settings are written into tag attributes and read back
            // into Settings, so Settings ends with the attribute form of those values.
            ColorSettings currentSettings = _notesHost.Editor.GetSelection(SelectionKind.Block).GetColorSettings();

            var attributes = new TagAttributes();

            currentSettings.WriteTo(attributes, true);

            // TagName is pulled from the same attributes so reset can keep it.
            TagName = attributes.GetValue(Decode("\u0001\u001Dáæô", "{¾\u0018#a0"),
                                          Decode("EBXN/'} 7\u0001\u0018\u001B\t", "ìc§.7ª\u001B"));

            Settings.ReadFrom(attributes);

            // Colors of CurrentTheme are set before the refill, which then sets its Name to a
            // matching preset or to a custom label.
            UpdateCurrentTheme(Settings);

            FillPresetList();

            // After FillPresetList the selected row is either the matching preset or CurrentTheme
            // itself inserted at the top, and BaseTheme copies its colors.
            var selectedItem = (ColorTheme)_presetList.SelectedItem;

            BaseTheme.CopyFrom(selectedItem);

            // ParseTag reports where the tag on the style line begins and how long it is; that
            // span is what gets replaced.
            MarkupParser.ParseTag(_previewView.Editor.Lines.GetLine(_styleLine), out var start, out var length);

            var startPosition = new TextPosition(_styleLine, start);
            var endPosition = new TextPosition(_styleLine, start + length);

            // Default settings leave the preview's style line untouched.
            if (!Settings.IsDefault)
            {
                _previewView.Editor.ApplyTag(attributes.ToString(), startPosition, endPosition, out _, true);
            }

            UpdateSwatches();
        }

        /// <summary>
        /// Opens the scheme menu under the button; only on Windows is the button held pressed and
        /// _menuOpen raised until the menu's Closed event fires.
        /// </summary>
        private void OnSchemeButtonClicked(object sender, EventArgs e)
        {
            _schemeMenu = ColorSchemeMenu.Show(_schemeButton);

            if (PlatformInfo.IsWindows)
            {
                _schemeButton.IsPressed = true;

                _menuOpen = true;

                _schemeMenu.Closed += (_, _) =>
                {
                    _schemeButton.IsPressed = false;

                    _menuOpen = false;
                };
            }
        }

        private void OnPreviewNavigating(object sender, NavigateEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Adds one label and swatch row for role, wires its click handling and stores the swatch
        /// in the matching field.
        /// </summary>
        private void AddColorRow(ColorRole role, VBox layout)
        {
            var row = new HBox();

            // The default arm yields null only for values outside the ten defined roles.
            string text = role switch
            {
                ColorRole.Color1 => Localization.GetText(Decode("wS $ 1s0\n\u0010\u0015åÓæðñÆ\u0084÷×Í£ª¦´\u0097\u0087\u0094´\u0091jbf", "\u0006vJlD"), 0, false),
                ColorRole.Color2 => Localization.GetText(Decode("³\u0097ga{|\u000C}QUR \u0018;?\u000C\rA4\u001CçàõëÏÒÀÑÿ¬¦¾ª", ""), 0, false),
                ColorRole.Color3 => Localization.GetText(Decode("", ""), 0, false),
                ColorRole.Color4 => Localization.GetText(Decode("ðÒ£¥¿°ð±\u008D\u0091\u0096g]xrs@\u0002\u007FS/-\u000C91\u000B\u0019", "P\u0004Ë\u0094Z[ÁOØë"), 0, false),
                ColorRole.Color5 => Localization.GetText(Decode("³\u0097ga{|\u000C}QUR \u0018;?\u000C\rA0\u0014öøæËÏÐèÚÎ¦\u00AD£·ª\u0088\u0089·\u0094oec", "â\u001EI\u00AD}\u0090"), 0, false),
                ColorRole.Color6 => Localization.GetText(Decode("ðÒ£¥¿°ð±\u008D\u0091\u0096g]xrs@\u0002uS3;;\u00042\u0013)\u0013\u001AëàüúéÍÎò×Ó©¿", "þ³\u0007úµ·P^"), 0, false),
                ColorRole.Color7 => Localization.GetText(Decode("\u008E¸¹³\u0089\u008AÚ¯bh}}KNHY^l\u000F9%-\u0011>\u001C\rÍááóÞËÇÝË", "ga8É\tBa×"), 0, false),
                ColorRole.Color8 => Localization.GetText(Decode("", "äH´§þ\u00AD\u0010\u009E"), 0, false),
                ColorRole.Color9 => Localization.GetText(Decode(">èéãùú\u008AÿÓÛ¬¢\u009A½¹\u008E\u008Fß¾iu}a_LFDUQ\u0004,70\u0005\u001B\u001F\u0002\u0010áÏüöÎÚ", "éÐ\u0005º"), 0, false),
                ColorRole.Color10 => Localization.GetText(Decode("k_\\($5w4\u0006\u000C\u0019\u0019×âôõú\u0088ëÝÉ±½\u0093¸²\u0090\u0081\u009D¶kguTqICA", ".\u001AL\u009AÈÔoßh"), 0, false),
                _ => null
            };

            var label = new ThemedLabel(text)
            {
                WidthRequest = 150
            };

            row.PackStart(label);

            // Swatches start with an empty color; UpdateSwatches sets the real state later.
            var swatch = CreateSwatch(SKColor.Empty);

            row.PackStart(swatch);

            layout.PackStart(row);

            // The whole row opens the picker; on macOS the swatch and label get their own handlers
            // too, each a separate closure with the same behavior.
            row.ButtonReleased += CreateSwatchClickHandler(swatch, role);

            if (PlatformInfo.IsMac)
            {
                swatch.ButtonReleased += CreateSwatchClickHandler(swatch, role);
                label.ButtonReleased += CreateSwatchClickHandler(swatch, role);
            }

            switch (role)
            {
                case ColorRole.Color1:
                    _color1Swatch = swatch;
                    break;
                case ColorRole.Color2:
                    _color2Swatch = swatch;
                    break;
                case ColorRole.Color3:
                    _color3Swatch = swatch;
                    break;
                case ColorRole.Color4:
                    _color4Swatch = swatch;
                    break;
                case ColorRole.Color5:
                    _color5Swatch = swatch;
                    break;
                case ColorRole.Color6:
                    _color6Swatch = swatch;
                    break;
                case ColorRole.Color7:
                    _color7Swatch = swatch;
                    break;
                case ColorRole.Color8:
                    _color8Swatch = swatch;
                    break;
                case ColorRole.Color9:
                    _color9Swatch = swatch;
                    break;
                case ColorRole.Color10:
                    _color10Swatch = swatch;
                    break;
            }
        }

        /// <summary>
        /// Pushes Settings into the ten swatches. A null slot marks the swatch empty and leaves its
        /// color as it was. A set slot is shown with alpha forced to 255, so (10,20,30,128)
        /// displays as (10,20,30,255).
        /// </summary>
        private void UpdateSwatches()
        {
            void UpdateSwatch(ColorSwatch swatch, SKColor? color)
            {
                if (color.HasValue)
                {
                    swatch.IsEmpty = false;
                    swatch.Color = ColorConvert.ToXwt(color.Value.WithAlpha(255));
                }
                else
                {
                    swatch.IsEmpty = true;
                }
            }

            UpdateSwatch(_color1Swatch, Settings.Color1);
            UpdateSwatch(_color2Swatch, Settings.Color2);
            UpdateSwatch(_color3Swatch, Settings.Color3);
            UpdateSwatch(_color4Swatch, Settings.Color4);
            UpdateSwatch(_color5Swatch, Settings.Color5);
            UpdateSwatch(_color6Swatch, Settings.Color6);
            UpdateSwatch(_color7Swatch, Settings.Color7);
            UpdateSwatch(_color8Swatch, Settings.Color8);
            UpdateSwatch(_color9Swatch, Settings.Color9);
            UpdateSwatch(_color10Swatch, Settings.Color10);
        }

        private ColorSwatch CreateSwatch(SKColor color)
        {
            return new ColorSwatch(ColorConvert.ToXwt(color), 6, 6, 8)
            {
                HeightRequest = 14,
                WidthRequest = 12
            };
        }

        /// <summary>
        /// Returns a handler bound to one swatch and role; each call opens a picker seeded with the
        /// swatch's color and the slot's BaseTheme color as default.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateSwatchClickHandler(ColorSwatch swatch, ColorRole role)
        {
            // Read at call time, so changes to BaseTheme after the handler is made are seen.
            SKColor GetBaseColor() => role switch
            {
                ColorRole.Color1 => BaseTheme.Color1,
                ColorRole.Color2 => BaseTheme.Color2,
                ColorRole.Color3 => BaseTheme.Color3,
                ColorRole.Color4 => BaseTheme.Color4,
                ColorRole.Color5 => BaseTheme.Color5,
                ColorRole.Color6 => BaseTheme.Color6,
                ColorRole.Color7 => BaseTheme.Color7,
                ColorRole.Color8 => BaseTheme.Color8,
                ColorRole.Color9 => BaseTheme.Color9,
                ColorRole.Color10 => BaseTheme.Color10,
                _ => SKColor.Empty
            };

            return (sender, args) =>
            {
                // Disposing the old popup also runs its Disposed handler, which restores the old
                // row's background.
                _colorPopup?.Dispose();

                // The default passed to the picker is the base color made opaque by ToBrainColor.
                var defaultColor = ToBrainColor(GetBaseColor());

                _colorPopup = new ColorPickerPopup(swatch, BrainColorConvert.FromXwt(swatch.Color), defaultColor, true, 0, -8);

                _colorPopup.ColorChanged += () =>
                {
                    IsReset = false;
                    swatch.IsEmpty = false;
                    swatch.Color = BrainColorConvert.ToXwt(_colorPopup.SelectedColor);

                    // Choosing exactly the default stores the BaseTheme color itself, keeping its
                    // alpha, instead of the swatch color. If BaseTheme.Color3 is (10,20,30,128),
                    // picking the default (255,10,20,30) stores the alpha-128 value.
                    SKColor? color = _colorPopup.SelectedColor == defaultColor
                        ? GetBaseColor()
                        : ColorConvert.ToSkia(swatch.Color);

                    switch (role)
                    {
                        case ColorRole.Color1:
                            Settings.Color1 = color;
                            break;
                        case ColorRole.Color2:
                            Settings.Color2 = color;
                            break;
                        case ColorRole.Color3:
                            Settings.Color3 = color;
                            break;
                        case ColorRole.Color4:
                            Settings.Color4 = color;
                            break;
                        case ColorRole.Color5:
                            Settings.Color5 = color;
                            break;
                        case ColorRole.Color6:
                            Settings.Color6 = color;
                            break;
                        case ColorRole.Color7:
                            Settings.Color7 = color;
                            break;
                        case ColorRole.Color8:
                            Settings.Color8 = color;
                            break;
                        case ColorRole.Color9:
                            Settings.Color9 = color;
                            break;
                        case ColorRole.Color10:
                            Settings.Color10 = color;
                            break;
                    }

                    // The preview is refreshed first, then the list is refilled so its selection
                    // reflects whether the new settings match a preset.
                    ApplyToPreview();
                    FillPresetList();
                };

                // The swatch's parent is the row HBox created in AddColorRow; it is highlighted
                // while the popup lives.
                var row = (HBox)swatch.Parent;
                var previousBackground = row.BackgroundColor;
                row.BackgroundColor = ThemeColors.HighlightBackground;

                _colorPopup.Disposed += (_, _) => row.BackgroundColor = previousBackground;

                _colorPopup.Show();
            };
        }

        /// <summary>
        /// Header rows are null and ignored. A theme whose Name equals the string Decode returns
        /// here is applied without becoming BaseTheme; any other theme also becomes BaseTheme
        /// before being applied.
        /// </summary>
        private void OnPresetSelectionChanged(object sender, EventArgs e)
        {
            var theme = (ColorTheme)_presetList.SelectedItem;

            if (theme != null)
            {
                if (theme.Name != Decode("\u0081¼££±\u0088", "üWà\u008Dâ"))
                {
                    BaseTheme.CopyFrom(theme);
                }

                ApplyTheme(theme);
            }
        }

        /// <summary>
        /// Subscribed to the preview's Clicked event in BuildLayout; clicks have no effect.
        /// </summary>
        public void OnPreviewClick(float x, float y, TextPosition position)
        {
        }

        /// <summary>
        /// Rebuilds the list as three sections, each a null header row followed by the stored
        /// themes of that category in GetThemeNames order. Themes in any other category are not
        /// listed. Each theme that matches Settings sets CurrentTheme.Name, so with several matches
        /// the last one wins. Without a match CurrentTheme is inserted at the top under a localized
        /// name, and then the row with that name is selected.
        /// </summary>
        private void FillPresetList()
        {
            _presetList.Items.Clear();

            bool noMatch = true;
            var arrayOfStrings = _themeStore.GetThemeNames();
            foreach (var defaultCategory in new[]
                     {
                         Decode("\u00A0\u009A\u009Dj}", ""),
                         Decode(".\u0010\n\u0014", "&µJDù=C©TäBç#\u0093×"),
                         Decode("8ðâ", "")
                     })
            {
                var value = Localization.GetText(Decode("\u0016Iðâ", "1\u0086VC") + defaultCategory, 0, false);

                _presetList.Items.Add(null, value);
                foreach (var title in arrayOfStrings)
                {
                    // GetTheme is called for every name once per category, three lookups per theme
                    // in all.
                    var presetColour = _themeStore.GetTheme(title);

                    if (presetColour.Category == defaultCategory)
                    {
                        _presetList.Items.Add(presetColour,
                                              Decode("\u000C\u000F%\u0016)æüàîÃùë\u0086ú", "O=ð\u008Cdn\u0012\u0017ò")
                                              + title);

                        if (presetColour.Matches(Settings))
                        {
                            noMatch = false;
                            CurrentTheme.Name = presetColour.Name;
                        }
                    }
                }
            }

            if (noMatch)
            {
                CurrentTheme.Name = Localization.GetText(
                    Decode("\0\"35\u000F\0@!\u001DáæôÌ÷ÃÀÑ\u0095\u0081¼££±\u0088", ""), 0, false);

                // Index 0 puts the custom entry above the first category header.
                _presetList.Items.Insert(0, CurrentTheme, CurrentTheme.Name);
            }

            SelectCurrentPreset();
        }

        /// <summary>
        /// Selects and scrolls to the first non-null item whose Name equals CurrentTheme.Name; if
        /// none does, the selection is left as it is.
        /// </summary>
        private void SelectCurrentPreset()
        {
            var enumerator = _presetList.Items.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = (ColorTheme)enumerator.Current;

                if (current != null && current.Name == CurrentTheme.Name)
                {
                    _presetList.SelectedItem = current;

                    _presetList.ScrollToRow(_presetList.SelectedRow);

                    return;
                }
            }
        }

        public override bool CanClose => !_menuOpen;

        /// <summary>
        /// Drops the source alpha: SKColor (10,20,30,0) becomes ARGB (255,10,20,30).
        /// </summary>
        private static BrainColor ToBrainColor(SKColor color)
        {
            return BrainColor.FromArgb(255, color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// Writes Settings as tag attributes onto the style line. An existing tag span is replaced;
        /// without one, the tag goes into an empty range at the line's end. CurrentTheme is then
        /// refreshed and the preview redrawn.
        /// </summary>
        private void ApplyToPreview()
        {
            var tag = MarkupParser.ParseTag(_previewView.Editor.Lines.GetLine(_styleLine), out var start, out var length);

            var startPosition = new TextPosition(_styleLine, start);
            var endPosition = new TextPosition(_styleLine, start + length);

            var attributes = new TagAttributes();
            Settings.WriteTo(attributes, true);

            if (tag != null)
            {
                _previewView.Editor.ApplyTag(attributes.ToString(), startPosition, endPosition, out _, true);
            }
            else
            {
                var lineEnd = new TextPosition(_styleLine, _previewView.Editor.Lines.GetLine(_styleLine).Length);

                _previewView.Editor.ApplyTag(attributes.ToString(), lineEnd, lineEnd, out _, true);
            }

            UpdateCurrentTheme(Settings);

            _previewView.Editor.Redraw();
        }

        /// <summary>
        /// Copies all ten slots from theme into Settings, replaces CurrentTheme with theme.Clone(),
        /// then refreshes swatches and preview; the assignment order has no effect.
        /// </summary>
        private void ApplyTheme(ColorTheme theme)
        {
            Settings.Color1 = theme.Color1;
            Settings.Color2 = theme.Color2;
            Settings.Color3 = theme.Color3;
            Settings.Color4 = theme.Color4;
            Settings.Color6 = theme.Color6;
            Settings.Color5 = theme.Color5;
            Settings.Color7 = theme.Color7;
            Settings.Color9 = theme.Color9;
            Settings.Color8 = theme.Color8;
            Settings.Color10 = theme.Color10;

            CurrentTheme = theme.Clone();

            UpdateSwatches();
            ApplyToPreview();
        }

        /// <summary>
        /// Unset slots fall back to the preview editor's default palette. Slots 1 to 7 use the
        /// same-numbered palette color, while slots 8, 9 and 10 use palette colors 1, 2 and 4, so a
        /// null Color9 becomes palette.Color2.
        /// </summary>
        private void UpdateCurrentTheme(ColorSettings settings)
        {
            EditorPalette palette = _previewView.Editor.DefaultPalette;

            CurrentTheme.Color1 = settings.Color1 ?? palette.Color1;
            CurrentTheme.Color2 = settings.Color2 ?? palette.Color2;
            CurrentTheme.Color3 = settings.Color3 ?? palette.Color3;
            CurrentTheme.Color4 = settings.Color4 ?? palette.Color4;
            CurrentTheme.Color6 = settings.Color6 ?? palette.Color6;
            CurrentTheme.Color5 = settings.Color5 ?? palette.Color5;
            CurrentTheme.Color7 = settings.Color7 ?? palette.Color7;
            CurrentTheme.Color9 = settings.Color9 ?? palette.Color2;
            CurrentTheme.Color8 = settings.Color8 ?? palette.Color1;
            CurrentTheme.Color10 = settings.Color10 ?? palette.Color4;
        }

        /// <summary>
        /// Clears every override and marks the dialog reset. If the style line has no tag, Settings
        /// only gets TagName back and the preview is left alone. Otherwise the tag is replaced by
        /// one carrying only TagName and the preview is redrawn; CurrentTheme is not recomputed
        /// here.
        /// </summary>
        public void ResetColors()
        {
            IsReset = true;
            Settings = new ColorSettings();
            UpdateSwatches();

            var tag = MarkupParser.ParseTag(_previewView.Editor.Lines.GetLine(_styleLine), out var start, out var length);

            if (tag == null)
            {
                var emptyAttributes = new TagAttributes();
                emptyAttributes.SetValue(Decode("", "¥Íük>\u009EO\u0097Àä"), Decode("", ".RHÝÎã·"), TagName);

                // The early return keeps the preview text as it was, since there is no span to
                // replace.
                Settings.ReadFrom(emptyAttributes);
                return;
            }

            var startPosition = new TextPosition(_styleLine, start);
            var endPosition = new TextPosition(_styleLine, start + length);

            var attributes = new TagAttributes();
            attributes.SetValue(Decode(" :\0\u0005\u0015", "\u000EÌL-È\u008BºBD\u001Bô"), Decode("", "ÒYOÒo:Õfü7"), TagName);

            Settings.ReadFrom(attributes);

            _previewView.Editor.ApplyTag(attributes.ToString(), startPosition, endPosition, out _, true);
            _previewView.Editor.Redraw();
        }

        public void CopyToClipboard()
        {
            Clipboard.SetText(SerializeTheme());
        }

        /// <summary>
        /// Returns null when the clipboard has no text or when parsing fails; a failure is logged
        /// with the exception and the clipboard text and does not propagate.
        /// </summary>
        public ColorTheme GetClipboardTheme()
        {
            if (Clipboard.ContainsText())
            {
                var text = Clipboard.GetText();
                ColorTheme theme = null;

                try
                {
                    theme = ColorTheme.Parse(text);
                }
                catch (Exception ex)
                {
                    Log.Warn(LogFormat.Format(
                        Decode("ÏÔÂÖ×§¤ð§¿\u0097\u009F\u009A\u0094e)s{wUN\\[3,o\"8\u001C\u001Fx", "B\u0088}W(Wr")
                        + ex
                        + Decode("ô+ 9\u0011", "¾nØøyû}")
                        + text, Array.Empty<object>()), 658);
                }

                return theme;
            }

            return null;
        }

        /// <summary>
        /// BaseTheme is updated after ApplyTheme, then the list is refilled so it selects a
        /// matching preset or the custom entry.
        /// </summary>
        public void PasteFromClipboard()
        {
            var theme = GetClipboardTheme();

            if (theme != null)
            {
                ApplyTheme(theme);
                BaseTheme.CopyFrom(theme);
                FillPresetList();
            }
        }

        public string SerializeTheme()
        {
            return CurrentTheme.Serialize();
        }

        /// <summary>
        /// A parse failure shows an error message, logs the exception with the input, and leaves
        /// the dialog unchanged. On success BaseTheme is set before ApplyTheme, and the list is
        /// refilled last.
        /// </summary>
        public void ImportTheme(string json)
        {
            ColorTheme theme = null;

            try
            {
                theme = ColorTheme.Parse(json);
            }
            catch (Exception ex)
            {
                _messages.ShowError(
                    Localization.GetText(Decode("äÎÏÙÓ¤ä\u0085¹½\u008A\u0088\u00A0\u0093fgt6VK][I6\u00191%-\0<\u0001\u0015ãäêû", "`\u0013~®¤"), 0, false),
                    Localization.GetText(Decode("", ""), 1, false));

                Log.Error(LogFormat.Format(
                    Decode("", "ÃèKH\u00AD\"\u0092")
                    + ex
                    + Decode("", "\u000Eð\r\u000E©")
                    + json, Array.Empty<object>()), 686);
            }

            if (theme != null)
            {
                CurrentTheme = ColorTheme.Parse(json);
                BaseTheme.CopyFrom(theme);
                ApplyTheme(theme);
                FillPresetList();
            }
        }

        private string BuildPreviewHeader()
        {
            var titleSb = new StringBuilder();

            LineRange range = _notesHost.Editor.GetSelection(SelectionKind.Block);

            int index = range.FirstLine;

            int num = range.LastLine;

            var textPreTrim = _notesHost.Editor.Lines.GetLine(index);

            if (MarkupParser.GetLineKind(textPreTrim, out _) != LineKind.Plain)
            {
                var length = textPreTrim.IndexOf('|');

                var cutWord = textPreTrim.Substring(length, textPreTrim.Length - length);

                titleSb.Append(MarkupParser.StylePrefix);

                titleSb.Append(cutWord + Decode("Í", "ûa91\u00941ì'"));
            }
            else
            {
                titleSb.Append(MarkupParser.StylePrefix);

                titleSb.Append(textPreTrim + Decode("6", "ì³ÔÆf¡cG^Ç3\u0085VË"));
            }

            for (int i = index + 1; i <= num; ++i)
            {
                titleSb.Append(_notesHost.Editor.Lines.GetLine(i));
                titleSb.Append(Decode("\u0005", ""));
            }

            return titleSb.ToString();
        }

        /// <summary>
        /// Static logger for this class, used by GetClipboardTheme and ImportTheme.
        /// </summary>
        protected static readonly ILogger Log =
            LogManager.GetLogger(
                Decode("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4oG[SN\u0010#74\u0005#\u0007\u0014\u0010ìí",
                       "§+\u001D¹oB¦Õ"));
    }
}
