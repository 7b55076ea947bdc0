/*
 * Builds a dialog for choosing ten block colors for the active editor's current selection. It
 * shows a preview editor loaded with the selected text next to a list of named color presets.
 * Construction reads the selection's existing colors into ChosenColors and CurrentPreset, fills
 * the preset list and styles the preview's tag line. After that, swatch picks, preset selection,
 * paste, import and Reset each rewrite ChosenColors and then push it through UpdateSwatches,
 * ApplyToPreview and FillPresetList, so swatches, preview and list stay in step. BasePreset
 * supplies the default color that each picker offers.
 */
using System;
using System.Text;
using Ixlerio;
using Ixlerio.Wrappers;
using Ixlerio.Styling;
using Xwt;
using Xwt.Drawing;
using SkiaSharp;
using WelreLio.Common;
using WelreLio.Graphics;
using WelreLio.Diagnostics.Logging;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// CanClose is overridden below, so the dialog refuses to close while the preset menu is
    /// recorded as open.
    /// </summary>
    public class BlockColorsDialog : DialogBase
    {
        /// <summary>
        /// Created together with _previewWidget by the view factory in BuildLayout; every preview
        /// read, style application and redraw goes through its Editor.
        /// </summary>
        IIxlerioWrapperView _previewView;

        Widget _previewWidget;
        /// <summary>
        /// Holds null items as category header rows and ColorPreset items as selectable rows, so
        /// every SelectedItem cast expects either a ColorPreset or null.
        /// </summary>
        ListBox _presetList;

        /// <summary>
        /// One swatch per ColorSlot, assigned by AddColorRow; UpdateSwatches dereferences all ten,
        /// so all ten rows must be built before it runs.
        /// </summary>
        ColorSwatch _swatch1;
        ColorSwatch _swatch2;
        ColorSwatch _swatch3;
        ColorSwatch _swatch4;
        ColorSwatch _swatch5;
        ColorSwatch _swatch6;
        ColorSwatch _swatch7;
        ColorSwatch _swatch8;
        ColorSwatch _swatch9;
        ColorSwatch _swatch10;

        IconButton _menuButton;

        private Menu _presetMenu;
        /// <summary>
        /// Set only where Platform.TracksMenuState is true, and cleared by the menu's Closed
        /// handler; CanClose reads it.
        /// </summary>
        private bool _menuOpen;
        /// <summary>
        /// The single live color popup; each swatch click disposes the previous one before creating
        /// a new one.
        /// </summary>
        private ColorPopup _colorPopup;

        public ViewSettings Settings { get; private set; }
        /// <summary>
        /// The colors shown right now, with every unset slot filled in by UpdateCurrentPreset; its
        /// Name is what SelectCurrentPreset searches for in the list.
        /// </summary>
        public ColorPreset CurrentPreset { get; private set; }
        /// <summary>
        /// Source of each picker's default color, and of the exact value stored when the user picks
        /// that default.
        /// </summary>
        public ColorPreset BasePreset { get; private set; }


        /// <summary>
        /// XORs each character with a mask built from the sum of the key's first four characters
        /// (truncated to a char) plus seven times the index, reduced modulo 255; for example a sum
        /// of 400 gives mask 145 at index 0 and 152 at index 1. Because the mask is 0 to 254, only
        /// the low eight bits of each character change, and applying Decode twice with the same key
        /// restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char r = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] cc = text.ToCharArray();
            for (int i = 0; i < cc.Length; i++)
            {
                // % binds tighter than ^, so the modulo is taken on r + i * 7 before the XOR, and
                // the output has the same length as the input.
                cc[i] = (char)(cc[i] ^ (r + i * 7) % 255);
            }
            return new string(cc);
        }

        /// <summary>
        /// The dialog's result; a null slot means no color is set for that slot, which
        /// UpdateSwatches shows as an empty swatch.
        /// </summary>
        public BlockColors ChosenColors { get; private set; }
        /// <summary>
        /// Set by Reset; a pick in the color popup clears it.
        /// </summary>
        public bool IsReset { get; private set; }

        /// <summary>
        /// Captured from the selection's style tag in BuildLayout; Reset writes it into a fresh
        /// tag, so that attribute survives a reset.
        /// </summary>
        public string StyleAttribute { get; private set; }

        /// <summary>
        /// Read during field initialization, before the constructor body runs; BuildLayout and
        /// GetSelectedText both read its ActiveEditor's selection block.
        /// </summary>
        private MainController _controller = AppServices.Current.Controller;

        /// <summary>
        /// Used only to enumerate named presets through GetPresetNames and GetPreset.
        /// </summary>
        private ColorPreset _presetStore = new ColorPreset();

        /// <summary>
        /// The preview line that StyleTags.Find searches for a tag span; every preview restyle
        /// targets this line.
        /// </summary>
        private int _previewLine = 1;

        /// <summary>
        /// Used by ImportPreset to report a preset text that will not parse.
        /// </summary>
        protected readonly DialogService Dialogs = ViewHost.Dialogs;

        /// <summary>
        /// A null settings argument is replaced with a new ViewSettings, and the dialog keeps only
        /// a clone. The four result objects are created before BuildLayout because BuildLayout
        /// writes into ChosenColors, CurrentPreset and BasePreset.
        /// </summary>
        public BlockColorsDialog(ViewSettings settings)
        {
            if (null == settings)
            {
                settings = new ViewSettings();
            }
            Settings = settings.Clone();
            CurrentPreset = new ColorPreset();
            BasePreset = new ColorPreset();
            ChosenColors = new BlockColors();
            BuildLayout();
        }

        /// <summary>
        /// Returns a 24 by 24 icon button whose tooltip comes from the string table under
        /// tooltipKey.
        /// </summary>
        private static IconButton CreateIconButton(string icon, string tooltipKey)
        {
            return new IconButton(icon, null)
            {
                TooltipText = Strings.Get(tooltipKey, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
            };
        }


        /// <summary>
        /// The order of steps matters: the preview must exist before the color rows and list are
        /// built, the preview text must be in place before a tag can be found on _previewLine, and
        /// ChosenColors must be loaded before the final FillPresetList picks the matching preset.
        /// </summary>
        private void BuildLayout()
        {
            // The factory returns the widget to pack and, through the out parameter, the wrapper
            // used for all later editor calls.
            _previewWidget = ViewHost.Factory.CreateView(ViewMode.Default, true, out _previewView);
            _previewView.Editor.ApplySettings(Settings, false);
            // Click and input events of the preview go to this dialog; OnPreviewInput swallows
            // input.
            _previewView.Clicked += OnPreviewClicked;
            _previewView.InputReceived += OnPreviewInput;
            _previewView.Editor.GutterWidth = 140;

            Title = Strings.Get(Decode("ó×¤\u00A0¼½Ï¼\u008E\u0094\u0091`X{\u007FLM\u0001bT0'7", "õ\u0019cE?C"), 0, false);

            SetHeader(
                Strings.Get(Decode("Dx`oMG\u001EvN5 *", "ß\u008B«îF¼©\u0086"), 0, false),
                new string[] { Strings.Get(Decode("", "¹¢â\u000EIp\u0019"), 0, false), });

            // The left column holds the color rows and preset list, and the right column holds the
            // framed preview.
            HBox mainBox = new HBox();
            Content = mainBox;
            VBox leftBox = new VBox();
            mainBox.PackStart(leftBox);
            VBox rightBox = new VBox();
            mainBox.PackStart(rightBox);

            DialogLabel colorsTitle = new DialogLabel(Strings.Get(Decode("ôÞß©£´ôµ\u0089\u008D\u009A\u0098QdvwD\u0006lYQ+9!", ""), 0, false));
            colorsTitle.Font = colorsTitle.Font.WithWeight(FontWeight.Bold);
            colorsTitle.MarginTop = 20;
            leftBox.PackStart(colorsTitle);

            VBox colorsBox = new VBox()
            {
                MarginLeft = 20, MarginRight = 20
            };
            leftBox.PackStart(colorsBox);
            // Each call packs one label-and-swatch row and stores its swatch in the matching
            // _swatchN field.
            AddColorRow(ColorSlot.Color1, colorsBox);
            AddColorRow(ColorSlot.Color2, colorsBox);
            AddColorRow(ColorSlot.Color3, colorsBox);
            AddColorRow(ColorSlot.Color4, colorsBox);
            AddColorRow(ColorSlot.Color5, colorsBox);
            AddColorRow(ColorSlot.Color6, colorsBox);
            AddColorRow(ColorSlot.Color7, colorsBox);
            AddColorRow(ColorSlot.Color8, colorsBox);
            AddColorRow(ColorSlot.Color9, colorsBox);
            AddColorRow(ColorSlot.Color10, colorsBox);

            DialogLabel presetsTitle = new DialogLabel(Strings.Get(Decode("ÿ«¨¼¸¹Ë¸\u0092\u0098nlD\u007F{HI\u001Dj3--#4\u0008\u001F&\u0011åêëæ", ""), 0, false))
            {
                Font = colorsTitle.Font.WithWeight(FontWeight.Bold),
            };
            HBox presetsHeader = new HBox()
            {
                MarginTop = 10
            };
            presetsHeader.PackStart(presetsTitle);

            // A click opens the preset menu through OnMenuButtonClicked.
            _menuButton = CreateIconButton(Decode("sFP~1+86q\"\u0008\u0007\u0010öæà¹×ÈÍÔß²æ\u008D£©\u0090\u0084\u009C\u008A/IlbtKE\u001CI. ", "Xµô$'u"), Decode("ÄîïùóÄ\u0084åÐÐ³ª¼¯²\u009B\u009F\u0087\u009Bty}~Q\u0007qTJ,#=)", "ærs³y"));
            _menuButton.ShowsMenu = true;
            _menuButton.Clicked += OnMenuButtonClicked;
            presetsHeader.PackEnd(_menuButton);

            leftBox.PackStart(presetsHeader);

            _presetList = new PresetListBox();
            _presetList.WidthRequest = 150;
            _presetList.HeightRequest = 180;
            // This first fill runs while ChosenColors is still empty; the list is filled again
            // below once the selection's colors are loaded.
            FillPresetList();
            // Subscribed after the first fill, so the selection set during this fill raises no
            // handler.
            _presetList.SelectionChanged += new EventHandler(OnPresetSelectionChanged);
            leftBox.PackStart(_presetList);

            // Refreshes the preview's layout before its size is fixed and it is framed.
            _previewView.Editor.UpdateLayout();

            _previewWidget.WidthRequest = 800;
            _previewWidget.HeightRequest = 291;
            FrameBox frame = new FrameBox(_previewWidget)
            {
                BorderWidth = 1,
                BorderColor = UiColors.FrameBorder,
            };
            rightBox.PackStart(frame, true, true);

            string text = GetSelectedText();
            // Replaces the entire preview document with the text built from the editor's
            // selection.
            _previewView.Editor.Document.Replace(_previewView.Editor.Document.FullRange, text);

            // Reads the colors of the active editor's selection block; these become the starting
            // state of the dialog.
            BlockColors blockColors = _controller.ActiveEditor.GetBlock(_controller.ActiveEditor.Blocks.Kinds.Selection).GetColors();

            StyleTag tag = new StyleTag();
            // The colors are written into a tag and loaded back into ChosenColors, so the dialog
            // starts from the same form the tag carries.
            blockColors.Save(tag, true);

            // Stored so Reset can rebuild a tag that keeps this one attribute.
            StyleAttribute = tag.GetAttribute(Decode("l~DAQ", ""), Decode("O\\V4%!{*\r\u000F\u0006\u0011ó", ""));

            ChosenColors.Load(tag);

            // Fills CurrentPreset's unset slots from the preview editor's defaults before the list
            // is matched against ChosenColors.
            UpdateCurrentPreset(ChosenColors);

            FillPresetList();

            // After FillPresetList, the selected row is either a preset that matches ChosenColors
            // or CurrentPreset under its placeholder name, and BasePreset copies its colors.
            ColorPreset selected = (ColorPreset)_presetList.SelectedItem;
            BasePreset.CopyFrom(selected);

            int start = 0;
            int len = 0;
            // Only the span of the tag on the preview line is used here; start and len give its
            // column range.
            StyleTags.Find(_previewView.Editor.Document.GetLine(_previewLine), out start, out len);

            LinePosition from = new LinePosition(_previewLine, start);
            LinePosition to = new LinePosition(_previewLine, start + len);

            // Default colors need no style, so the preview line is restyled only when the
            // selection carried its own colors.
            if (!ChosenColors.IsDefault)
            {
                bool applied;
                _previewView.Editor.ApplyStyle(tag.ToString(), from, to, out applied, true);
            }

            UpdateSwatches();
        }

        /// <summary>
        /// Shows the preset menu under the button. On platforms that track menu state, the button
        /// stays pressed and _menuOpen blocks closing until the menu's Closed event fires.
        /// </summary>
        private void OnMenuButtonClicked(object sender, EventArgs e)
        {
            _presetMenu = PresetMenu.Show(_menuButton);

            if (Platform.TracksMenuState)
            {
                _menuButton.IsPressed = true;
                _menuOpen = true;
                _presetMenu.Closed += (menuSender, menuArgs) =>
                {
                    _menuButton.IsPressed = false;
                    _menuOpen = false;
                };
            }
        }

        /// <summary>
        /// Marks every input event on the preview as handled, so input does not reach the preview's
        /// own handling.
        /// </summary>
        private void OnPreviewInput(object sender, ViewInputEventArgs e)
        {
            e.Handled = true;
        }



        /// <summary>
        /// Builds one row: a 150-wide caption label and a swatch. A button release on the row opens
        /// the picker for this slot. Where Platform.NeedsExtraClickTargets is set, the swatch and
        /// the label get their own handlers too.
        /// </summary>
        private void AddColorRow(ColorSlot slot, VBox box)
        {
            HBox row = new HBox();

            string caption = null;

            // Chooses the row caption from the string table by slot.
            switch (slot)
            {
                case ColorSlot.Color1:
                    caption = Strings.Get(Decode("z,-?5\u0006F;\u0017\u001FèîÆñÅÊË\u009Bú¬¸´¿\u00AD\u0089\u0098\u009A\u009F@e}wm", "\u009AîaS£"), 0, false);
                    break;
                case ColorSlot.Color2:
                    caption = Strings.Get(Decode("", "7òçÉ1`£\u001FÑw"), 0, false);
                    break;
                case ColorSlot.Color3:
                    caption = Strings.Get(Decode("", ""), 0, false);
                    break;
                case ColorSlot.Color4:
                    caption = Strings.Get(Decode("©\u009D\u009Aoev6KGOX^\u0016!5:;K \u001A\u0014äËàúòÖ", "6¥IÈ\u0010¥Zs\u000E"), 0, false);
                    break;
                case ColorSlot.Color5:
                    caption = Strings.Get(Decode("\u0001%26\u000E\u000FA\"\u001Cæç÷ÍÈÂÃÐ\u0092\u0085££««´\u0082\u0083½lxt\u007FmIXZ_\u0001&<8,", "bÚ\u008FxÃ"), 0, false);
                    break;
                case ColorSlot.Color6:
                    caption = Strings.Get(Decode("{/,84\u0005G$\u0016\u001CééÇòÄÅÊ\u0098û\u00AD¹¡\u00AD²\u0088\u0099·\u009Dg`ukOR@Q\u007F,&>*", "\t\u0091×ÌÄ`\u0015"), 0, false);
                    break;
                case ColorSlot.Color7:
                    caption = Strings.Get(Decode("*\u001C\u001Dïåö¶ËÇÏØÞ\u0096¡µº»Ëª\u009A\u0088q}BxiiE]_\u0002'#9/", ""), 0, false);
                    break;
                case ColorSlot.Color8:
                    caption = Strings.Get(Decode("`BSU/ `\u0001=\u0001\u0006\u0014,\u0017ãàñµäÀÂÄÊ\u0086£¿¯\u008C\u0086©\u0099\u008F`kauTFKuR($ ", "\u0084baÛ\u008F®U"), 0, false);
                    break;
                case ColorSlot.Color9:
                    caption = Strings.Get(Decode("&\0\u0011\u001B\u0011â¢ÇûÃÄÊâÕ¡¦·÷¦\u008E\u009C\u0086\u0088Gd~lMIlT_(-#7*\u0008\t7\u0014îæâ", "\u001D²e-Äºý\tõ"), 0, false);
                    break;
                case ColorSlot.Color10:
                    caption = Strings.Get(Decode("", ""), 0, false);
                    break;
            }

            DialogLabel label = new DialogLabel(caption)
            {
                WidthRequest = 150,
            };
            row.PackStart(label);

            // Starts with SKColor.Empty; UpdateSwatches sets the real color or the empty state
            // later.
            ColorSwatch swatch = CreateSwatch(SKColor.Empty);
            row.PackStart(swatch);

            box.PackStart(row);

            row.ButtonReleased += CreateSwatchHandler(swatch, slot);

            if (Platform.NeedsExtraClickTargets)
            {
                swatch.ButtonReleased += CreateSwatchHandler(swatch, slot);
                label.ButtonReleased += CreateSwatchHandler(swatch, slot);
            }

            // Keeps the swatch in its slot's field so UpdateSwatches and the picker can reach it.
            switch (slot)
            {
                case ColorSlot.Color1:
                    _swatch1 = swatch;
                    break;
                case ColorSlot.Color2:
                    _swatch2 = swatch;
                    break;
                case ColorSlot.Color3:
                    _swatch3 = swatch;
                    break;
                case ColorSlot.Color4:
                    _swatch4 = swatch;
                    break;
                case ColorSlot.Color5:
                    _swatch5 = swatch;
                    break;
                case ColorSlot.Color6:
                    _swatch6 = swatch;
                    break;
                case ColorSlot.Color7:
                    _swatch7 = swatch;
                    break;
                case ColorSlot.Color8:
                    _swatch8 = swatch;
                    break;
                case ColorSlot.Color9:
                    _swatch9 = swatch;
                    break;
                case ColorSlot.Color10:
                    _swatch10 = swatch;
                    break;
            }
        }

        /// <summary>
        /// Mirrors ChosenColors onto the ten swatches. A set slot shows its color with alpha forced
        /// to 255, so a half-transparent color appears opaque. A null slot marks the swatch empty
        /// and leaves its last color untouched.
        /// </summary>
        private void UpdateSwatches()
        {
            if (ChosenColors.Color1.HasValue)
            {
                _swatch1.IsEmpty = false;
                _swatch1.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color1.Value.WithAlpha(255));
            }
            else
            {
                _swatch1.IsEmpty = true;
            }

            if (ChosenColors.Color2.HasValue)
            {
                _swatch2.IsEmpty = false;
                _swatch2.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color2.Value.WithAlpha(255));
            }
            else
            {
                _swatch2.IsEmpty = true;
            }

            if (ChosenColors.Color3.HasValue)
            {
                _swatch3.IsEmpty = false;
                _swatch3.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color3.Value.WithAlpha(255));
            }
            else
            {
                _swatch3.IsEmpty = true;
            }

            if (ChosenColors.Color4.HasValue)
            {
                _swatch4.IsEmpty = false;
                _swatch4.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color4.Value.WithAlpha(255));
            }
            else
            {
                _swatch4.IsEmpty = true;
            }

            if (ChosenColors.Color5.HasValue)
            {
                _swatch5.IsEmpty = false;
                _swatch5.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color5.Value.WithAlpha(255));
            }
            else
            {
                _swatch5.IsEmpty = true;
            }

            if (ChosenColors.Color6.HasValue)
            {
                _swatch6.IsEmpty = false;
                _swatch6.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color6.Value.WithAlpha(255));
            }
            else
            {
                _swatch6.IsEmpty = true;
            }

            if (ChosenColors.Color7.HasValue)
            {
                _swatch7.IsEmpty = false;
                _swatch7.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color7.Value.WithAlpha(255));
            }
            else
            {
                _swatch7.IsEmpty = true;
            }

            if (ChosenColors.Color8.HasValue)
            {
                _swatch8.IsEmpty = false;
                _swatch8.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color8.Value.WithAlpha(255));
            }
            else
            {
                _swatch8.IsEmpty = true;
            }

            if (ChosenColors.Color9.HasValue)
            {
                _swatch9.IsEmpty = false;
                _swatch9.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color9.Value.WithAlpha(255));
            }
            else
            {
                _swatch9.IsEmpty = true;
            }

            if (ChosenColors.Color10.HasValue)
            {
                _swatch10.IsEmpty = false;
                _swatch10.SwatchColor = SkiaColors.ToXwt(ChosenColors.Color10.Value.WithAlpha(255));
            }
            else
            {
                _swatch10.IsEmpty = true;
            }
        }

        /// <summary>
        /// Wraps the SkiaSharp color as an Xwt color for a 12 by 14 swatch.
        /// </summary>
        private ColorSwatch CreateSwatch(SKColor color)
        {
            return new ColorSwatch(SkiaColors.ToXwt(color), 6, 6, 8)
            {
                HeightRequest = 14,
                WidthRequest = 12,
            };
        }

        /// <summary>
        /// Returns a handler that captures swatch and slot, so every row's click knows which
        /// ChosenColors slot to write.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateSwatchHandler(ColorSwatch swatch, ColorSlot slot)
        {
            return (sender, args) =>
            {
                PickerColor defaultColor;
                // Disposing the old popup runs its Disposed handler, which restores that popup's
                // row background before this row's background is captured below.
                if (null != _colorPopup)
                {
                    _colorPopup.Dispose();
                }
                // The default offered by the picker is BasePreset's color for this slot, passed
                // through ToPickerColor, so its alpha is always 255.
                defaultColor = default(PickerColor);
                switch (slot)
                {
                    case ColorSlot.Color1:
                        defaultColor = ToPickerColor(BasePreset.Color1);
                        break;
                    case ColorSlot.Color2:
                        defaultColor = ToPickerColor(BasePreset.Color2);
                        break;
                    case ColorSlot.Color3:
                        defaultColor = ToPickerColor(BasePreset.Color3);
                        break;
                    case ColorSlot.Color4:
                        defaultColor = ToPickerColor(BasePreset.Color4);
                        break;
                    case ColorSlot.Color5:
                        defaultColor = ToPickerColor(BasePreset.Color5);
                        break;
                    case ColorSlot.Color6:
                        defaultColor = ToPickerColor(BasePreset.Color6);
                        break;
                    case ColorSlot.Color7:
                        defaultColor = ToPickerColor(BasePreset.Color7);
                        break;
                    case ColorSlot.Color8:
                        defaultColor = ToPickerColor(BasePreset.Color8);
                        break;
                    case ColorSlot.Color9:
                        defaultColor = ToPickerColor(BasePreset.Color9);
                        break;
                    case ColorSlot.Color10:
                        defaultColor = ToPickerColor(BasePreset.Color10);
                        break;
                }
                // The picker starts at the swatch's current color and also offers defaultColor.
                _colorPopup = new ColorPopup(swatch, new PickerColor?(PickerColors.FromXwt(swatch.SwatchColor)), defaultColor, true, 0, -8);
                // When the pick equals the default, the slot receives BasePreset's own SKColor,
                // keeping its original alpha; otherwise it receives the swatch's color converted
                // back to SkiaSharp. For example, a base color with alpha 128 is offered as alpha
                // 255, and picking it still stores alpha 128.
                _colorPopup.ColorPicked += () =>
                {
                    IsReset = false;
                    swatch.IsEmpty = false;
                    swatch.SwatchColor = PickerColors.ToXwt(_colorPopup.PickedColor);
                    switch (slot)
                    {
                        case ColorSlot.Color1:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color1 = new SKColor?(BasePreset.Color1);
                            }
                            else
                            {
                                ChosenColors.Color1 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                        case ColorSlot.Color2:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color2 = new SKColor?(BasePreset.Color2);
                            }
                            else
                            {
                                ChosenColors.Color2 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                        case ColorSlot.Color3:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color3 = new SKColor?(BasePreset.Color3);
                            }
                            else
                            {
                                ChosenColors.Color3 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                        case ColorSlot.Color4:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color4 = new SKColor?(BasePreset.Color4);
                            }
                            else
                            {
                                ChosenColors.Color4 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                        case ColorSlot.Color5:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color5 = new SKColor?(BasePreset.Color5);
                            }
                            else
                            {
                                ChosenColors.Color5 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                        case ColorSlot.Color6:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color6 = new SKColor?(BasePreset.Color6);
                            }
                            else
                            {
                                ChosenColors.Color6 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                        case ColorSlot.Color7:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color7 = new SKColor?(BasePreset.Color7);
                            }
                            else
                            {
                                ChosenColors.Color7 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                        case ColorSlot.Color8:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color8 = new SKColor?(BasePreset.Color8);
                            }
                            else
                            {
                                ChosenColors.Color8 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                        case ColorSlot.Color9:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color9 = new SKColor?(BasePreset.Color9);
                            }
                            else
                            {
                                ChosenColors.Color9 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                        case ColorSlot.Color10:
                            if (_colorPopup.PickedColor == defaultColor)
                            {
                                ChosenColors.Color10 = new SKColor?(BasePreset.Color10);
                            }
                            else
                            {
                                ChosenColors.Color10 = new SKColor?(SkiaColors.ToSkia(swatch.SwatchColor));
                            }
                            break;
                    }
                    // ApplyToPreview restyles the preview and refreshes CurrentPreset's colors,
                    // and only then does FillPresetList match the new colors against the presets
                    // and reselect.
                    ApplyToPreview();
                    FillPresetList();

                    return;
                };

                // The cast holds because AddColorRow packs every swatch straight into an HBox row;
                // the row stays highlighted until this popup is disposed.
                HBox row = (HBox)swatch.Parent;
                Xwt.Drawing.Color previousBackground = row.BackgroundColor;
                row.BackgroundColor = UiColors.RowHighlight;
                _colorPopup.Disposed += (popupSender, popupArgs) =>
                {
                    row.BackgroundColor = previousBackground;
                };

                _colorPopup.Show();
            };
        }

        /// <summary>
        /// Header rows are null items and are ignored. Every preset is applied, but a preset whose
        /// Name equals one specific value does not replace BasePreset, so the picker defaults stay
        /// as they were. ApplyPreset does not refill the list, so applying a preset raises no
        /// further selection change.
        /// </summary>
        private void OnPresetSelectionChanged(object sender, EventArgs e)
        {
            ColorPreset preset = (ColorPreset)_presetList.SelectedItem;
            if (null != preset)
            {
                if (preset.
                Name
                                               != Decode("ÇþáíÏÊ", ""))
                {
                    BasePreset.CopyFrom(preset);
                }
                ApplyPreset(preset);
            }
        }

        public void OnPreviewClicked(float x, float y, LinePosition position)
        {

        }

        /// <summary>
        /// Rebuilds the list as three category headers, each followed by the presets whose Category
        /// equals that id. Presets in any other category are not listed. When a listed preset
        /// matches ChosenColors, CurrentPreset takes its name, and the last match wins. When
        /// nothing matches, CurrentPreset itself is inserted at row 0 under a placeholder name. For
        /// example, five presets with no match give 3 headers, 5 presets and 1 extra row, 9 rows in
        /// all.
        /// </summary>
        private void FillPresetList()
        {
            _presetList.Items.Clear();

            // Despite its name, this stays true only when no listed preset matches ChosenColors.
            bool wasSelected = true;

            string[] names = _presetStore.GetPresetNames();

            string[] categories = new string[3];
            categories[0] = Decode("\u000E 7?*", "ùV1À\u0085®>\u000B");
            categories[1] = Decode("", "Îf;æ\u0010Ñ");
            categories[2] = Decode("\u000F%9", "pUã\u009FK\u00AD\u0013\u001BÞ\u0011ô|þ,\u000B");
            foreach (string id in categories)
            {
                // Each header's text comes from the string table under a fixed prefix joined with
                // the category id.
                string header = Strings.Get(Decode("ó×¤\u00A0¼½Ï¼\u008E\u0094\u0091`X{\u007FLM\u0001qO+>\"", "\u009E\u001C\u001Bácð") + id, 0, false);

                _presetList.Items.Add(null, header);

                foreach (string name in names)
                {
                    ColorPreset preset = _presetStore.GetPreset(name);
                    if (preset.Category == id)
                    {
                        // The row's display text is a fixed prefix followed by the preset name,
                        // while the item stays the preset itself.
                        _presetList.Items.Add(preset, Decode("\u007FFMT", "\u00A0ãêï`") + name);

                        if (preset.Matches
                            (ChosenColors))
                        {
                            wasSelected = false;
                            CurrentPreset.Name = preset.Name;
                        }
                    }
                }
            }

            if (wasSelected)
            {
                CurrentPreset.Name = Strings.Get(Decode("gCPTP!c\0:\0\u0005\u0015#\u0016àáö´âÝÜÂÒ©", "k\u0015PRq°("), 0, false);
                _presetList.Items.Insert(0,
                    CurrentPreset,
                    CurrentPreset.Name);
            }

            SelectCurrentPreset();
        }

        /// <summary>
        /// Selects and scrolls to the first row whose preset Name equals CurrentPreset.Name,
        /// skipping null header rows. If no row matches, the selection is left as it was.
        /// </summary>
        private void SelectCurrentPreset()
        {
            var items = _presetList.Items.GetEnumerator();
            while (items.MoveNext())
            {
                ColorPreset preset = (ColorPreset)items.Current;

                if (null != preset
                    &&
                    preset.
                    Name
                    ==
                    CurrentPreset.
                    Name

                    )
                {
                    _presetList.SelectedItem = preset;
                    _presetList.ScrollToRow(_presetList.SelectedRow);
                    return;
                }
            }
        }

        /// <summary>
        /// False while the preset menu is tracked as open, so the dialog cannot close under an open
        /// menu.
        /// </summary>
        public override bool CanClose
        {
            get { return !_menuOpen; }
        }

        /// <summary>
        /// Converts to a picker color with alpha forced to 255; for example SKColor (10, 20, 30,
        /// 128) becomes (255, 10, 20, 30).
        /// </summary>
        private static PickerColor ToPickerColor(SKColor color)
        {
            return PickerColor.FromArgb(
                255,
                color.Red,
                color.Green,
                color.Blue);
        }
        /// <summary>
        /// Writes ChosenColors as a tag onto the preview line. An existing tag span from start to
        /// start + len is replaced. If there is no tag, the style is applied at an empty range at
        /// the line end. CurrentPreset is then refreshed and the preview redrawn.
        /// </summary>
        private void ApplyToPreview()
        {
            StyleTag existing = StyleTags.Find(_previewView.Editor.Document.GetLine(_previewLine), out int start, out int len);
            LinePosition from = new LinePosition(_previewLine, start);
            LinePosition to = new LinePosition(_previewLine, start + len);
            StyleTag tag = new StyleTag();
            ChosenColors.Save(tag, true);
            if (null != existing)
            {
                _previewView.Editor.ApplyStyle(tag.ToString(), from, to, out bool _, true);
            }
            else
            {
                LinePosition end = new LinePosition(_previewLine, _previewView.Editor.Document.GetLine(_previewLine).Length);
                _previewView.Editor.ApplyStyle(tag.ToString(), end, end, out bool _, true);
            }
            UpdateCurrentPreset(ChosenColors);
            _previewView.Editor.Redraw();
        }
        /// <summary>
        /// Copies all ten colors into ChosenColors in any order, since each slot is independent.
        /// CurrentPreset becomes preset.Clone() rather than the list's own instance. The swatches
        /// and the preview are then brought up to date.
        /// </summary>
        private void ApplyPreset(ColorPreset preset)
        {
            ChosenColors.Color1 = new SKColor?(preset.Color1);
            ChosenColors.Color2 = new SKColor?(preset.Color2);
            ChosenColors.Color3 = new SKColor?(preset.Color3);
            ChosenColors.Color4 = new SKColor?(preset.Color4);
            ChosenColors.Color6 = new SKColor?(preset.Color6);
            ChosenColors.Color5 = new SKColor?(preset.Color5);
            ChosenColors.Color7 = new SKColor?(preset.Color7);
            ChosenColors.Color9 = new SKColor?(preset.Color9);
            ChosenColors.Color8 = new SKColor?(preset.Color8);
            ChosenColors.Color10 = new SKColor?(preset.Color10);

            CurrentPreset = preset.Clone();

            UpdateSwatches();
            ApplyToPreview();
        }

        /// <summary>
        /// Gives every CurrentPreset slot a concrete color: a set slot in colors is used as is, and
        /// a null slot takes a value from the preview editor's DefaultColors.
        /// </summary>
        private void UpdateCurrentPreset(BlockColors colors)
        {

            ColorDefaults defaults = _previewView.Editor.DefaultColors;
            CurrentPreset.Color1 = null == colors.Color1 ? defaults.Color1 : colors.Color1.Value;
            CurrentPreset.Color2 = null == colors.Color2 ? defaults.Color2 : colors.Color2.Value;
            CurrentPreset.Color3 = null == colors.Color3 ? defaults.Color3 : colors.Color3.Value;
            CurrentPreset.Color4 = null == colors.Color4 ? defaults.Color4 : colors.Color4.Value;
            CurrentPreset.Color6 = null == colors.Color6 ? defaults.Color6 : colors.Color6.Value;
            CurrentPreset.Color5 = null == colors.Color5 ? defaults.Color5 : colors.Color5.Value;
            CurrentPreset.Color7 = null == colors.Color7 ? defaults.Color7 : colors.Color7.Value;
            CurrentPreset.Color9 = null == colors.Color9 ? defaults.Color2 : colors.Color9.Value;
            CurrentPreset.Color8 = null == colors.Color8 ? defaults.Color1 : colors.Color8.Value;
            CurrentPreset.Color10 = null == colors.Color10 ? defaults.Color4 : colors.Color10.Value;
        }


        /// <summary>
        /// Empties ChosenColors and the swatches, then loads a tag holding only StyleAttribute.
        /// When the preview line has a tag, that same tag replaces the span and the preview is
        /// redrawn. When it has none, only ChosenColors is reloaded and the method returns before
        /// any restyle or redraw.
        /// </summary>
        public void Reset()
        {
            IsReset = true;

            ChosenColors = new BlockColors();
            UpdateSwatches();

            int start, len;
            if (null == StyleTags.Find(_previewView.Editor.Document.GetLine(_previewLine), out start, out len))
            {
                StyleTag emptyTag = new StyleTag();
                emptyTag.SetAttribute(Decode("ÕÉÍÚØ", ""), Decode("", "õ9Ê«Y!æ"), StyleAttribute);
                ChosenColors.Load(emptyTag);
                return;
            }
            else
            {
                LinePosition from = new LinePosition(_previewLine, start);
                LinePosition to = new LinePosition(_previewLine, start + len);
                StyleTag tag = new StyleTag();
                tag.SetAttribute(Decode("\u0007\u001Bãäê", ""), Decode("\u001CéááöÌ\u0084ÇÞÚ±¤\u00A0", "\u0083û|\u0083A¿µ"), StyleAttribute);
                ChosenColors.Load(tag);
                bool applied;
                _previewView.Editor.ApplyStyle(tag.ToString(), from, to, out applied, true);
            }

            _previewView.Editor.Redraw();
        }

        /// <summary>
        /// Puts CurrentPreset's text form on the clipboard; PasteFromClipboard and ImportPreset
        /// read that form back through ColorPreset.Parse.
        /// </summary>
        public void CopyToClipboard()
        {
            Xwt.Clipboard.SetText(GetPresetText());
        }
        /// <summary>
        /// Returns null when the clipboard holds no text or when ColorPreset.Parse throws. A parse
        /// failure is logged as a warning with the exception and the raw clipboard text.
        /// </summary>
        public ColorPreset ReadPresetFromClipboard()
        {
            if (Xwt.Clipboard.ContainsText())
            {
                string str = Xwt.Clipboard.GetText();

                ColorPreset preset = null;
                try
                {
                    preset = ColorPreset.Parse(str);
                }
                catch (Exception x)
                {
                    Log.Warn(LogText.Format(Decode("Ty}{LBC\u0015L\"8\"11\u0001M\u0017\u0017ëùòøÿ×È\u0093Î¤°»Ü", "ä7Ä#\u0008Þ\u0097-") + string.Format("{0}", x) + Decode("\u0008$=:\u0014", "\u0090\u008C0´\n\u0017õyÆÂ|Ú÷L\u0092ÀÓ,I") + str));
                }

                return preset;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Does nothing when the clipboard gives no preset. Otherwise it applies the preset, makes
        /// it the base for picker defaults, and refills the list so a matching named preset is
        /// selected.
        /// </summary>
        public void PasteFromClipboard()
        {
            ColorPreset preset = ReadPresetFromClipboard();
            if (null != preset)
            {
                ApplyPreset(preset);
                BasePreset.CopyFrom(preset);
                FillPresetList();
            }
        }

        /// <summary>
        /// Uses CurrentPreset, so the text reflects the colors shown, with unset slots filled from
        /// defaults.
        /// </summary>
        public string GetPresetText()
        {
            return CurrentPreset.ToText();
        }

        /// <summary>
        /// A parse failure shows an error dialog, logs the exception and the text, and changes
        /// nothing. On success, BasePreset, ChosenColors, the swatches, the preview and the list
        /// all take the imported colors.
        /// </summary>
        public void ImportPreset(string presetText)
        {
            ColorPreset preset = null;
            try
            {
                preset = ColorPreset.Parse(presetText);
            }
            catch (Exception ex)
            {
                Dialogs.ShowError(Strings.Get(Decode("", "Î\u0082µ\u0084×³Õ]©l"), 0, false), Strings.Get(Decode("", "ùèúzAâMª\u0097\u0008ê-Õ¯D¦"), 1, false));
                Log.Error(LogText.Format(Decode("i^MS\"m:4\u0016I\0\u0016\u000Cöé³ôÎÜÊÅ\u009D·¿«µ\u0085Ç\u0088\u009C\u0090a%\u0018", "") + string.Format("{0}", ex) + Decode("Àüõòì", "·¦ñzÒ\u000B\u0089\týR¯¡D") + presetText));
            }

            if (null != preset)
            {
                CurrentPreset = ColorPreset.Parse(presetText);
                BasePreset.CopyFrom(preset);
                ApplyPreset(preset);
                FillPresetList();
            }
        }

        private string GetSelectedText()
        {
            StringBuilder sb = new StringBuilder();

            TextBlock block = _controller.ActiveEditor.GetBlock(_controller.ActiveEditor.Blocks.Kinds.Selection);
            int x1 = block.FirstLine;
            int x2 = block.LastLine;

            string first = _controller.ActiveEditor.Document.GetLine(x1);
            string tagText;
            if (StyleTags.TryParse(first, out tagText) != TagParseResult.Plain)
            {
                // Finds the first '|' in the first line; the substring below keeps that character
                // and everything after it.
                int index = -1;
                for (int i = 0; i < first.Length; i++)
                {
                    if (first[i] == '|')
                    {
                        index = i;
                        break;
                    }
                }
                string text = first.Substring(index, first.Length - index);

                sb.Append(StyleTags.TagPrefix);
                sb.Append(text + Decode("i", "3\u0014=ÞfÔm/+cLº\u009A¸Å-ë"));
            }
            else
            {
                sb.Append(StyleTags.TagPrefix);
                sb.Append(first + Decode("\u0005", ""));
            }

            for (int i = x1 + 1; i <= x2; i++)
            {
                string line = _controller.ActiveEditor.Document.GetLine(i);
                sb.Append(line);

                sb.Append(Decode("½", "U×J@tòã4\u000B\u000EÂÞ6ª"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Logger for the clipboard parse warnings and import errors above.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(Decode("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0kCG_2\u001C'30\u0001/\u001B\u0018ìèé", "ø¡÷\u001B3ë\"ÌÆK_"));

        /// <summary>
        /// One value per color row, 0 through 9; every switch in this class maps each value to the
        /// same-numbered swatch, preset color and ChosenColors slot.
        /// </summary>
        private enum ColorSlot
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
