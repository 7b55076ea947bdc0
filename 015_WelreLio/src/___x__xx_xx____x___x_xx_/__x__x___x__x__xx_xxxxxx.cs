/*
 * Edits a visual theme with a live preview: the constructor stores a working theme, and
 * BuildLayout embeds a preview view, six color swatches, a size list, a list of stored themes and
 * a right-click menu on the preview for per-kind styling. Every edit changes the working theme
 * held in the public property and then calls ApplyTheme, which pushes it to the preview and
 * rebuilds the theme list. Only one color picker exists at a time; each new one disposes the last.
 * On Windows, a menu-open flag and a close timestamp keep context menus from stacking. The working
 * theme can also be copied to or pasted from the clipboard, or loaded from a string.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Ixlerio;
using Ixlerio.____x_xx____xxxxxx___x;
using Ixlerio.__x_x__x__x_____xx_____;
using SkiaSharp;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__xx__xxxx_xxxxx_xxx_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class __x__x___x__x__xx_xxxxxx : ____xx_____xx___xx__x_xx
    {
        /// <summary>
        /// Each value picks one swatch field and one theme color in the switches of AddColorRow and
        /// CreateColorButtonHandler; the on-screen row order comes from the AddColorRow calls in
        /// BuildLayout, not from these numbers.
        /// </summary>
        private enum ColorSlot : int
        {
            First = 0x00000000,
            Second = 0x00000001,
            Third = 0x00000002,
            Fourth = 0x00000003,
            Fifth = 0x00000004,
            Sixth = 0x00000005
        }

        /// <summary>
        /// Filled through the out parameter when the preview widget is created; every push of a
        /// theme to the preview and every hit test goes through its member.
        /// </summary>
        private IIxlerioWrapperView _wrapperView;

        /// <summary>
        /// Shown inside the right-hand frame, and also used as the anchor for the custom color
        /// picker and the rename dialog.
        /// </summary>
        private Widget _previewWidget;

        /// <summary>
        /// Holds stored theme objects, possibly the working theme at the top, and null items that
        /// serve as group header rows.
        /// </summary>
        private ListBox _themeList;

        /// <summary>
        /// Items are boxed float values, so readers unbox them with a cast to float.
        /// </summary>
        private ListBox _sizeList;

        /// <summary>
        /// The six swatch fields are assigned only in AddColorRow; UpdateColorButtons reads all
        /// six, so it must run after every row exists.
        /// </summary>
        private ____x______x___x__xx__ _firstColorButton;

        private ____x______x___x__xx__ _secondColorButton;

        private ____x______x___x__xx__ _thirdColorButton;

        private ____x______x___x__xx__ _fourthColorButton;

        private ____x______x___x__xx__ _fifthColorButton;

        private ____x______x___x__xx__ _sixthColorButton;

        /// <summary>
        /// Set to DateTime.MaxValue while a Windows context menu is open and to the close time when
        /// it closes; OnViewContextMenu ignores right-clicks while this is later than now.
        /// </summary>
        private DateTime _menuClosedAt;

        private ___xxxxx_x_xx_xxx_xxxx__ _menuButton;

        private Menu _menu;

        /// <summary>
        /// True while a menu opened on Windows is showing; the override near the end of the class
        /// reports its negation.
        /// </summary>
        private bool _menuOpen;

        /// <summary>
        /// Disposed and replaced each time a swatch or the custom color item is clicked, so at most
        /// one picker is live.
        /// </summary>
        private __x____xxxxxx___x_xxx_ _colorPicker;

        /// <summary>
        /// The working theme: color, size and menu edits change it in place, while theme selection,
        /// replace-paste and string import swap in a new instance.
        /// </summary>
        public _____xx___xx_xx_xx_xxx __xx__xx_xx__xxx___ { get; private set; }

        /// <summary>
        /// Supplies the stored theme names and the themes themselves that FillThemeList groups and
        /// lists.
        /// </summary>
        private _x__x_x_________xx_x__x_ _themeStore = new _x__x_x_________xx_x__x_();

        /// <summary>
        /// Used only by the string import path to show a message when parsing fails.
        /// </summary>
        protected readonly _x_xxxxxx_x__xx_x__x___x __x_x_xx__x_x_____xxx__x = _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx;

        /// <summary>
        /// Logs parse failures from the clipboard read and from string import.
        /// </summary>
        protected static readonly ILogger _xx_x______x___x_xxx_x = _xx___x_xx__x___x_x_x_x.GetLogger(DecodeString("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÔÎÜÊÅé¬®¿¼¤\u008E\u008F\u0099\u0093c", ""));

        /// <summary>
        /// Stores the result of calling that method on the given theme, or on a new default
        /// instance when null is passed; BuildLayout has to come after because it reads the
        /// property.
        /// </summary>
        public __x__x___x__x__xx_xxxxxx(_____xx___xx_xx_xx_xxx theme) : base()
        {
            __xx__xx_xx__xxx___ = (theme ?? new _____xx___xx_xx_xx_xxx())._xxx__x___xx_xxxx_xx__x_();
            BuildLayout();
        }

        /// <summary>
        /// Builds a 24 by 24 icon button whose tooltip is the localized text for the given key.
        /// </summary>
        private static ___xxxxx_x_xx_xxx_xxxx__ CreateIconButton(string icon, string tooltip) => new ___xxxxx_x_xx_xxx_xxxx__(icon, null) {
            TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(tooltip, 0, false),
            WidthRequest = 24,
            HeightRequest = 24
        };

        /// <summary>
        /// Order matters here: the preview is created first because later steps use _wrapperView,
        /// the swatches are filled only after all six rows exist, and the size and theme lists get
        /// their items and initial selection before their SelectionChanged handlers are attached,
        /// so setup does not call ApplyTheme.
        /// </summary>
        private void BuildLayout() {
            _previewWidget = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xx__xxx_x_x__x___x(____x_x___xx_x__xx____.Default, true, out _wrapperView);
            // Shows the working theme in the preview before any control exists.
            _wrapperView._x___x_x_x__xxxxx__xx__x.__xx___xxxxx_x___x_xx__x(__xx__xx_xx__xxx___, false);
            _wrapperView._xx__x_xx_xxx__xx_x___xx = __xxx_x_xx_x__xx_xx_xx_x;
            // OnViewEvent marks every event from the view as handled.
            _wrapperView.____x___xx_x___xxxxx___ += OnViewEvent;
            Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("(\u001A\u001Bíçè¸ÓËß×Ê\u0094¯«¸¹Í¾\u0098\u008Clb", "¢G\u0089øÁ27çc:äÏ÷\u0082"), 0, false);

            _x_x_x_x____x_xx__xxx_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("}39 4\u000CG1\u0007\u000Eéõ", "e¯y°a"), 0, false), new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÀüäãñË\u0082ðÛ¯«ªº", "÷uÏE\u0086¹¹ú\u008Dp"), 0, false) });

            var root = new HBox();
            Content = root;

            var leftColumn = new VBox();
            root.PackStart(leftColumn);

            var rightColumn = new VBox();
            root.PackStart(rightColumn);

            leftColumn.PackStart(new ___xx__x_xx__xxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ó1|\u0091¡/"), 0, false)));
            var colorsLabel = new ___xx__x_xx__xxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ïÛØ¬¨©û\u0092\u008C\u009E\u0094\u008BTokxy\ri^TP4>", "ï(ÄÎ_Êþ«r="), 0, false));
            colorsLabel.Font = colorsLabel.Font.WithWeight(FontWeight.Bold);
            colorsLabel.MarginTop = 20;
            leftColumn.PackStart(colorsLabel);

            var colorRows = new VBox() {
                MarginLeft = 20,
                MarginRight = 20
            };
            leftColumn.PackStart(colorRows);

            // Rows appear in the order Second, Third, First, Fourth, Sixth, Fifth; the slot
            // argument, not the position, decides which theme color a row edits.
            AddColorRow(ColorSlot.Second, colorRows);
            AddColorRow(ColorSlot.Third, colorRows);
            AddColorRow(ColorSlot.First, colorRows);
            AddColorRow(ColorSlot.Fourth, colorRows);
            AddColorRow(ColorSlot.Sixth, colorRows);
            AddColorRow(ColorSlot.Fifth, colorRows);
            // AddColorRow creates each swatch with SKColors.Empty, so this call is what shows the
            // theme's actual colors.
            UpdateColorButtons();

            var sizeLabel = new ___xx__x_xx__xxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "`ÊïCû\u0093"), 0, false)) {
                MarginTop = 20
            };
            sizeLabel.Font = colorsLabel.Font.WithWeight(FontWeight.Bold);
            leftColumn.PackStart(sizeLabel);

            // The height differs on macOS, apparently to fit the three rows, so keep both values
            // in step if rows are added.
            _sizeList = new _xxxxx_______x_xx__x__xx {
                WidthRequest = 150,
                HeightRequest = WelreLio.Core.ClientInfo.IsMacOs ? 74 : 77
            };
            // Each insert goes to index 0, so the three calls run in reverse: after [2], then [1],
            // then [0], the list reads [0], [1], [2] from top to bottom.
            _sizeList.Items.Insert(0, _____xx___xx_xx_xx_xxx.__xx_xx___x___x_x_x_x_[2], global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("aERV./a\u00182\u0010\u000E\u0001-èâãð²ðÃËÝó§¿³¾", "~U\u008EÂÈi"), 0, false));
            _sizeList.Items.Insert(0, _____xx___xx_xx_xx_xxx.__xx_xx___x___x_x_x_x_[1], global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("áÅÒÖ®¯á\u0098²\u0090\u008E\u0081\u00ADimbs3wBH\\\r\"*<)\u000E", ""), 0, false));
            _sizeList.Items.Insert(0, _____xx___xx_xx_xx_xxx.__xx_xx___x___x_x_x_x_[0], global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("û¯¬¸´\u0085Ç¾\u0098\u008Ac~@sGDU\u0019m,66\t\u000C\t\u0003\u001A", "º]¤\u0003S\u0010¦W«"), 0, false));
            // Runs before the handler below is attached, so the initial selection does not write
            // the size back or call ApplyTheme.
            SelectCurrentSize();
            _sizeList.SelectionChanged += OnSizeSelectionChanged;
            leftColumn.PackStart(_sizeList);

            var themesLabel = new ___xx__x_xx__xxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false));
            themesLabel.Font = colorsLabel.Font.WithWeight(FontWeight.Bold);

            var themesHeader = new HBox();
            themesHeader.MarginTop = 30;
            themesHeader.PackStart(themesLabel);
            _menuButton = CreateIconButton(DecodeString(":\u001D\u0019Áøðññ\u0088éÑÈ©½¿§ð¬\u0081\u0092\u009Dgz>UkQX\\T2f\u000E5)\r\u0004\u001CWðéé", "à×ÛÙm\u008EÔÎÒÚv\u009C"), DecodeString("", "BÉ\u0013GiÇ7"));
            _menuButton.___x__xx______xx_xx___x_ = true;
            _menuButton._xxxxx__xx_x__x_x___x__ += OnMenuButtonClicked;
            themesHeader.PackEnd(_menuButton);
            leftColumn.PackStart(themesHeader);

            _themeList = new _xxxxx_______x_xx__x__xx {
                WidthRequest = 150,
                HeightRequest = 180
            };
            // The list is filled, and the working theme selected, before OnThemeSelectionChanged
            // is attached.
            FillThemeList();
            _themeList.SelectionChanged += OnThemeSelectionChanged;
            leftColumn.PackStart(_themeList);

            _wrapperView._x___x_x_x__xxxxx__xx__x._______xxx___xxx_x___x_x();
            _wrapperView._x___x_x_x__xxxxx__xx__x._xxxx___xxxx_xxxx_xx_x_ = true;
            _wrapperView._x___x_x_x__xxxxx__xx__x._x_xx_x_xxxx__xx__x__x = true;
            // Right-clicks on the preview go to OnViewContextMenu, which builds a menu for the
            // clicked kind.
            _wrapperView.___xxx__x_xx_x_xxx__xx__ += OnViewContextMenu;

            // The frame is packed with expand and fill, so the preview takes the remaining width
            // beyond this 600 request.
            _previewWidget.WidthRequest = 600;
            var previewFrame = new FrameBox(_previewWidget) {
                BorderWidth = 1.0,
                BorderColor = ___xx__x_x____x___x_x__.__xx_x_xxxxxx__xxxx__xx
            };
            rightColumn.PackStart(previewFrame, true, true);
            // Reads style text from a resource embedded in this class's assembly as UTF-8 and
            // hands it to the preview view.
            var assembly = Assembly.GetAssembly(typeof(__x__x___x__x__xx_xxxxxx));
            var resourceName = DecodeString("§\u0092gKbvwK\u0002w_2#;9-J8\u001D\u000Còäë»ØÊËÝ×Øµã\u009A´\u0096\u008C\u0083£\u0096c`qHCD@[[k!7", "");
            string css;
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                css = reader.ReadToEnd();
            _wrapperView._x___x_x_x__xxxxx__xx__x.___xxx__xx_xx_x__xx_xx.____x__xx________x_x_x_x(_wrapperView._x___x_x_x__xxxxx__xx__x.___xxx__xx_xx_x__xx_xx._x_x_xx____x_xxx_xx_x__, css);
        }

        /// <summary>
        /// Sets the flag on every event the view raises, without looking at the event.
        /// </summary>
        private void OnViewEvent(object sender, _xxxxxxx_x_xx_xx_xx__ e) => e.__xxxxx_x_xxx__x___x___ = true;

        public void __xxx_x_xx_x__xx_xx_xx_x(float x, float y, ___x__x_xx__x_____x__x_ item) {
        }

        /// <summary>
        /// The menu is created anchored to the button. Only on Windows is the button state set and
        /// _menuOpen raised until the menu's Closed event clears both; on other platforms _menuOpen
        /// is left as it was.
        /// </summary>
        private void OnMenuButtonClicked(object sender, EventArgs e) {
            _menu = __xxx_x______xx_x__x____.__x___x_xx__xxx_x_xx____(_menuButton);
            if (WelreLio.Core.ClientInfo.IsWindows)
            {
                _menuButton.____x_x_xx______x____xx = true;
                _menuOpen = true;
                _menu.Closed += (menuSender, menuArgs) => {
                    _menuButton.____x_x_xx______x____xx = false;
                    _menuOpen = false;
                };
            }
        }

        /// <summary>
        /// Unboxes each item and compares it with the theme size using exact float equality; the
        /// first match is selected. If no item matches, for example a size not among the three
        /// listed, the current selection is left as it is.
        /// </summary>
        private void SelectCurrentSize() {
            foreach (var item in _sizeList.Items)
            {
                if ((float)item == __xx__xx_xx__xxx___._xx_x__xxx___xxx___x__xx)
                {
                    _sizeList.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds one row with a localized label and a swatch, wires clicks on it to a color picker
        /// for the slot, and stores the swatch in the field for that slot.
        /// </summary>
        private void AddColorRow(ColorSlot slot, VBox container) {

            var row = new HBox();
            string labelText = null;
            switch(slot)
            {
                case ColorSlot.First:
                    labelText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ïÛØ¬¨©û\u0092\u008C\u009E\u0094\u008BTokxy\rzP_Z", "z=}v\u0003êê¨¹"), 0, false);
                    break;
                case ColorSlot.Second:
                    labelText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¨\u009A\u009Bnfw9PJXVI\u0015 *;8J?\u0017\u0001ô", "\u0001\u00A0Å\u0085û23Lì"), 0, false);
                    break;
                case ColorSlot.Third:
                    labelText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u000C&71\u000B\u000C\\7ïóëæÈËÏÜÝ\u0091\u008A¤º°", "òV\u00ADQ#\u009B\u0014"), 0, false);
                    break;
                case ColorSlot.Fourth:
                    labelText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false);
                    break;
                case ColorSlot.Fifth:
                    labelText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false);
                    break;
                case ColorSlot.Sixth:
                    labelText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\\vGA[\\l\u0007?#;\u00168\u001B\u001Fìí¡ÆüÃÎ÷Ý§¢", "ñ\u0088âºCû0Ç´"), 0, false);
                    break;
            }
            var label = new ___xx__x_xx__xxxx__x(labelText) {
                WidthRequest = 90
            };
            row.PackStart(label);

            // Starts empty; UpdateColorButtons fills in the real color once all rows exist.
            var colorButton = CreateColorButton(SKColors.Empty);
            row.PackStart(colorButton);
            container.PackStart(row);

            // A release anywhere on the row opens the picker. On macOS the swatch and label get
            // their own handlers too, and each call builds a separate closure for the same swatch
            // and slot.
            row.ButtonReleased += CreateColorButtonHandler(colorButton, slot);
            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                colorButton.ButtonReleased += CreateColorButtonHandler(colorButton, slot);
                label.ButtonReleased += CreateColorButtonHandler(colorButton, slot);
            }

            switch(slot)
            {
                case ColorSlot.First:
                    _firstColorButton = colorButton;
                    break;
                case ColorSlot.Second:
                    _secondColorButton = colorButton;
                    break;
                case ColorSlot.Third:
                    _thirdColorButton = colorButton;
                    break;
                case ColorSlot.Fourth:
                    _fourthColorButton = colorButton;
                    break;
                case ColorSlot.Fifth:
                    _fifthColorButton = colorButton;
                    break;
                case ColorSlot.Sixth:
                    _sixthColorButton = colorButton;
                    break;
            }
        }

        /// <summary>
        /// Writes each theme color into its swatch with alpha forced to 255, so swatches show
        /// opaque colors whatever alpha the theme holds.
        /// </summary>
        private void UpdateColorButtons() {
            _firstColorButton._____x___x___xx_xx_xx___ = _x___x__xx_xx_xxx_x_xx__._x__x_x_____x_xxx_x(__xx__xx_xx__xxx___.____xxxx___x_xxx______xx.WithAlpha(255));
            _secondColorButton._____x___x___xx_xx_xx___ = _x___x__xx_xx_xxx_x_xx__._x__x_x_____x_xxx_x(__xx__xx_xx__xxx___.__xx___x__x___x__x___x__.WithAlpha(255));
            _thirdColorButton._____x___x___xx_xx_xx___ = _x___x__xx_xx_xxx_x_xx__._x__x_x_____x_xxx_x(__xx__xx_xx__xxx___._xxx_xx_x_x_xxxx__x___x.WithAlpha(255));
            _fourthColorButton._____x___x___xx_xx_xx___ = _x___x__xx_xx_xxx_x_xx__._x__x_x_____x_xxx_x(__xx__xx_xx__xxx___._x_xx_x__xxx_x__x_____.WithAlpha(255));
            _fifthColorButton._____x___x___xx_xx_xx___ = _x___x__xx_xx_xxx_x_xx__._x__x_x_____x_xxx_x(__xx__xx_xx__xxx___._xxxx_xx_x_x_____x__xx.WithAlpha(255));
            _sixthColorButton._____x___x___xx_xx_xx___ = _x___x__xx_xx_xxx_x_xx__._x__x_x_____x_xxx_x(__xx__xx_xx__xxx___._x___x__xxxx_x_x_xxxxxx_.WithAlpha(255));
        }

        private ____x______x___x__xx__ CreateColorButton(SKColor color) => new ____x______x___x__xx__(_x___x__xx_xx_xxx_x_xx__._x__x_x_____x_xxx_x(color), 6, 6, 8) {
            HeightRequest = 14,
            WidthRequest = 12
        };

        /// <summary>
        /// Returns a closure over one swatch and its slot. On each click it disposes any open
        /// picker, opens a new one at the swatch starting from the swatch's color, highlights the
        /// row, and, when the picker event fires with a value, updates the swatch, writes the
        /// converted color to that slot's theme property and calls ApplyTheme.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateColorButtonHandler(____x______x___x__xx__ colorButton, ColorSlot slot) => (sender, e) => {
            _colorPicker?.Dispose();
            _colorPicker = new __x____xxxxxx___x_xxx_(colorButton, _x__x___xxxxxx__x_xxxxxx._x_x__x__xx___xxx_xxxx_(colorButton._____x___x___xx_xx_xx___), _x_x_xxxxx___x_xx_xx____._x_xxxx__xxxx_x__x__x_, false, 0, -8);
            _colorPicker._xxx___xx___xx____xxx__x += () => {
                // If the picker has no value, neither the swatch nor the theme changes.
                if (_colorPicker.___x__x_____xxxxx____x_.HasValue)
                {
                    colorButton._____x___x___xx_xx_xx___ = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(_colorPicker.___x__x_____xxxxx____x_.Value);
                    switch(slot)
                    {
                        case ColorSlot.First:
                            __xx__xx_xx__xxx___.____xxxx___x_xxx______xx = _x___x__xx_xx_xxx_x_xx__._x___x__xxx_x_____x_x_x_(colorButton._____x___x___xx_xx_xx___);
                            break;
                        case ColorSlot.Second:
                            __xx__xx_xx__xxx___.__xx___x__x___x__x___x__ = _x___x__xx_xx_xxx_x_xx__._x___x__xxx_x_____x_x_x_(colorButton._____x___x___xx_xx_xx___);
                            break;
                        case ColorSlot.Third:
                            __xx__xx_xx__xxx___._xxx_xx_x_x_xxxx__x___x = _x___x__xx_xx_xxx_x_xx__._x___x__xxx_x_____x_x_x_(colorButton._____x___x___xx_xx_xx___);
                            break;
                        case ColorSlot.Fourth:
                            __xx__xx_xx__xxx___._x_xx_x__xxx_x__x_____ = _x___x__xx_xx_xxx_x_xx__._x___x__xxx_x_____x_x_x_(colorButton._____x___x___xx_xx_xx___);
                            break;
                        case ColorSlot.Fifth:
                            __xx__xx_xx__xxx___._xxxx_xx_x_x_____x__xx = _x___x__xx_xx_xxx_x_xx__._x___x__xxx_x_____x_x_x_(colorButton._____x___x___xx_xx_xx___);
                            break;
                        case ColorSlot.Sixth:
                            __xx__xx_xx__xxx___._x___x__xxxx_x_x_xxxxxx_ = _x___x__xx_xx_xxx_x_xx__._x___x__xxx_x_____x_x_x_(colorButton._____x___x___xx_xx_xx___);
                            break;
                    }
                    ApplyTheme();
                }
            };

            // The swatch's parent is the row HBox from AddColorRow; its background is saved here
            // and put back when the picker is disposed, so the highlight lasts only as long as
            // this picker.
            var row = (HBox)colorButton.Parent;
            var previousBackground = row.BackgroundColor;
            row.BackgroundColor = ___xx__x_x____x___x_x__.__xx_xxxxx_x__x_x___xx;
            _colorPicker.Disposed += (disposedSender, disposedArgs) => row.BackgroundColor = previousBackground;
            _colorPicker.Show();
        };

        /// <summary>
        /// Unboxes the selected float into the theme size and applies it; there is no null check,
        /// so this relies on a row always being selected when the event fires.
        /// </summary>
        private void OnSizeSelectionChanged(object sender, EventArgs e) {
            __xx__xx_xx__xxx___._xx_x__xxx___xxx___x__xx = (float)_sizeList.SelectedItem;
            ApplyTheme();
        }

        /// <summary>
        /// Header rows hold null, so selecting them does nothing. The stored theme itself is pushed
        /// to the preview, while the working theme becomes the method result on it; swatches and
        /// size list are then refreshed, and ApplyTheme is not called, so the theme list is not
        /// rebuilt.
        /// </summary>
        private void OnThemeSelectionChanged(object sender, EventArgs e) {
            _____xx___xx_xx_xx_xxx selectedTheme = (_____xx___xx_xx_xx_xxx)_themeList.SelectedItem;
            if (selectedTheme != null)
            {
                _wrapperView._x___x_x_x__xxxxx__xx__x.__xx___xxxxx_x___x_xx__x(selectedTheme, false);
                __xx__xx_xx__xxx___ = selectedTheme._xxx__x___xx_xxxx_xx__x_();
                UpdateColorButtons();
                SelectCurrentSize();
            }
        }

        /// <summary>
        /// Rebuilds the list group by group: for each of the three group keys it adds a null header
        /// row, then every stored theme whose group equals that key. A theme matching the working
        /// theme lends it its name; if none matches, the working theme gets a localized custom name
        /// and goes at the top.
        /// </summary>
        private void FillThemeList() {
            _themeList.Items.Clear();

            var isCustomTheme = true;
            // Names are fetched once, but each stored theme is loaded again for every group; with
            // five names that is fifteen loads per rebuild.
            var themeNames = _themeStore._xx___x__xxxx__x_xxxxx_x();
            foreach (var group in new[] { DecodeString("", "Ofg®gÎ5"), DecodeString(")\u0015\té", ""), DecodeString("cY]", "") })
            {
                _themeList.Items.Add(null, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ú¬\u00AD¿µ\u0086Æ¡\u0099\u0089`\u007FGrDEJ\u0018z6$')", "\rvëO¤\u0099´Ä") + group, 0, false));
                foreach (var themeName in themeNames)
                {
                    var storedTheme = _themeStore.__xxx___xx__x__xx___xx_(themeName);
                    // A stored theme whose group equals none of the three keys is never listed.
                    if (storedTheme._xxx__xxxxx__xxxx___x_xx == group)
                    {
                        _themeList.Items.Add(storedTheme, DecodeString("\\£ª±", "i-µ0\u008Aù\u0006") + themeName);
                        // If several stored themes match, each overwrites the name in turn, so the
                        // last match in loop order wins.
                        if (storedTheme.___x_xxx____xxxxx_x_xxx_(__xx__xx_xx__xxx___))
                        {
                            isCustomTheme = false;
                            __xx__xx_xx__xxx___._____x____xx_xx_x____xx = storedTheme._____x____xx_xx_x____xx;
                        }
                    }
                }
            }
            if (isCustomTheme)
            {
                __xx__xx_xx__xxx___._____x____xx_xx_x____xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("~()#9:J%\u001D\råôÚýùÎÏ\u009FûÊµ¹»¶", ""), 0, false);
                // Index 0 puts the working theme above the first header row, under its custom
                // name.
                _themeList.Items.Insert(0, __xx__xx_xx__xxx___, __xx__xx_xx__xxx___._____x____xx_xx_x____xx);
            }
            SelectCurrentTheme();
        }

        /// <summary>
        /// Skips null header rows and selects the first theme whose name equals the working theme's
        /// name, scrolling it into view; if several share that name, the earliest in list order
        /// wins, and with no match the selection is left as is.
        /// </summary>
        private void SelectCurrentTheme() {
            foreach (_____xx___xx_xx_xx_xxx listedTheme in _themeList.Items)
            {
                if (listedTheme != null && listedTheme._____x____xx_xx_x____xx == __xx__xx_xx__xxx___._____x____xx_xx_x____xx)
                {
                    _themeList.SelectedItem = listedTheme;
                    _themeList.ScrollToRow(_themeList.SelectedRow);
                    return;
                }
            }
        }

        /// <summary>
        /// Marks the event handled, finds what kind of element lies under the click, and builds a
        /// menu whose items change the working theme for that kind. Every item that changes
        /// something ends with ApplyTheme.
        /// </summary>
        private void OnViewContextMenu(object sender, __x_xx__x__x_xxxxx__x_x_ e) {
            e.__xxx___x_x_x_x__xxx_xxx = true;
            // While a Windows menu is open _menuClosedAt is MaxValue, so a second right-click is
            // ignored; once the menu closes the stored time is not later than now and clicks pass
            // again.
            if (WelreLio.Core.ClientInfo.IsWindows && _menuClosedAt > DateTime.UtcNow)
            {
                return;
            }
            var hit = _wrapperView._x___x_x_x__xxxxx__xx__x._xx__xx__xxx___xx_x__xxx(new SKPoint(e._x____xxx_xx_x_x_x__xxx_, e._xx___x________xx_xxx_xx), true);
            __x___x__x__x_____xx_xx_ hitPart = default;
            var kind = _wrapperView._x___x_x_x__xxxxx__xx__x.___xxx__xx_xx_x__xx_xx._xx____x__xx____x_x__xx(hit, hit, ref hitPart, false);
            // Relies on Node through JumpNode being a contiguous range of the enum; any kind
            // outside it, below or above, is treated as Background.
            if (kind < _x__x__xxx_xx___.Node || kind > _x__x__xxx_xx___.JumpNode)
            {
                kind = _x__x__xxx_xx___.Background;
            }

            var menu = __xxx_x______xx_x__x____._xx_xx_xxxx_x___xx_xx__x();

            // Stays empty for any kind in the range that has no case below.
            string header = "";
            switch(kind)
            {
                case _x__x__xxx_xx___.Background:
                    header = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÜöÇÁÛÜì\u0087¿£»\u0096¸\u009B\u009Fol>YqWARV", ""), 0, false);
                    break;
                case _x__x__xxx_xx___.Node:
                    header = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false);
                    break;
                case _x__x__xxx_xx___.ActiveNode:
                    header = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false);
                    break;
                case _x__x__xxx_xx___.ParentNode:
                    header = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "P_åÂ9\\\u0097¦íj\u000B¤&Í"), 0, false);
                    break;
                case _x__x__xxx_xx___.ChildNode:
                    header = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u000E\u001DÉçð¥=E¯¨:\u0004þ"), 0, false);
                    break;
                case _x__x__xxx_xx___.SiblingNode:
                    header = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÛÏÌØÔ¥ç\u009E¸ª\u0080\u009F§\u0092gdu9V@MWS//|", "Ó\u0011tFcÆ\u0081\u000B³)"), 0, false);
                    break;
                case _x__x__xxx_xx___.JumpNode:
                    header = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ù\u00ADª¾¶\u0087É\u00A0\u009A\u0088axFqEJK\u001Bt&+511\u0001Y", "¿<yHÊ\u0083W¨\u000E"), 0, false);
                    break;
            }
            // The disabled first item only labels the kind that was clicked.
            var menuItem = new MenuItem(header) {
                Sensitive = false
            };
            menu.Items.Add(menuItem);

            menu.Items.Add(__xxx_x______xx_x__x____.__x_xx___xxx_x_x___x_x__());

            // The label joins localized text with the kind's current text value. The dialog opens
            // at the click point with that value, and when it raises its event the dialog's value
            // is stored for the kind.
            menuItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("³\u0097ga{|\u000Cg_C[6\u0018;?\u000C\rA0\u0012êÿ", ""), 0, false) + DecodeString("ðñ", "") + __xx__xx_xx__xxx___._xxxxxxxxxx_x_xxx____x__(kind));
            menuItem.Clicked += (menuSender, menuArgs) => {
                var nameDialog = new _______xx_____x__x_x_x(_previewWidget, __xx__xx_xx__xxx___._xxxxxxxxxx_x_xxx____x__(kind), null, new Point(e._x____xxx_xx_x_x_x__xxx_, e._xx___x________xx_xxx_xx));
                nameDialog.___x_x__x_____xxxxxx___ += (dialogSender, dialogArgs) => {
                    __xx__xx_xx__xxx___.____x_x_x_xxxx___x__x_x_(kind, nameDialog._x___x_x_x____xxx___x_xx);
                    ApplyTheme();
                };
                nameDialog.Show();
            };
            menu.Items.Add(menuItem);

            menuItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ù\u0007Û\u00AD\u0011ú3®ô¡ÀÛ"), 0, false));
            menuItem.SubMenu = new _xxxxx_x____x__xx__x__x_();
            menu.Items.Add(menuItem);

            var weightItems = menuItem.SubMenu.Items;
            // Nine items, 100 through 900 in steps of 100. The loop variable is copied into weight
            // because a C# for variable is shared across iterations; without the copy every
            // closure would see the final value.
            for (int step = 100; step <= 900; step += 100)
            {
                int weight = step;
                var weightItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(weight.ToString(), false);
                weightItem.Clicked += (menuSender, menuArgs) => {
                    __xx__xx_xx__xxx___._xx_xx_xxx_x__xxx___x_x_(kind, weight);
                    ApplyTheme();
                };
                // Only an exact match is checked, so a stored weight that is not a multiple of 100
                // leaves all nine unchecked.
                weightItem.Checked = __xx__xx_xx__xxx___.__x__xxx__x_x_x_xx_xxx_(kind) == weight;
                weightItems.Add(weightItem);
            }
            _x___x__xx_xx_xxx_x_xx__.__xx_xx___xx_x__x__xx__(menuItem.SubMenu);

            // Color, size offset and the two toggles are offered only for node kinds, never for
            // Background.
            if (kind >= _x__x__xxx_xx___.Node && kind <= _x__x__xxx_xx___.JumpNode)
            {
                menuItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ý©¦¢º»Í¤\u009E\u008CetZ}yNO\u001F{P*\"&", ""), 0, false));
                menuItem.SubMenu = new _xxxxx_x____x__xx__x__x_();
                menu.Items.Add(menuItem);

                var colorItems = menuItem.SubMenu.Items;

                var defaultColorItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false), false);
                // Passing null clears the kind's own color, so the default item is checked exactly
                // when no value is stored.
                defaultColorItem.Clicked += (menuSender, menuArgs) => {
                    __xx__xx_xx__xxx___.____xxxx__x_xxx________(kind, null);
                    ApplyTheme();
                };
                defaultColorItem.Checked = !__xx__xx_xx__xxx___._x___x_x__x_x___x_____x_(kind).HasValue;
                colorItems.Add(defaultColorItem);

                var customColorItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "#\u008Dù%ê9MOm^ÚoI\u001B0\u000F"), 0, false), false);
                customColorItem.Clicked += (menuSender, menuArgs) => {
                    ChooseCustomColor(kind);
                };
                // The two color items are always opposite, so exactly one shows checked.
                customColorItem.Checked = !defaultColorItem.Checked;
                colorItems.Add(customColorItem);

                _x___x__xx_xx_xxx_x_xx__.__xx_xx___xx_x__x__xx__(menuItem.SubMenu);

                menuItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¹lm\u007FuF\u0006aYI!8\u00061\u0005\n\u000B[0æþåýíõÝÕØ«§·", "\u0096.\u0087±cóØå"), 0, false));
                string defaultLabel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÃçôðÌÍ\u009FöÐ²¨§\u008F\u008A\u008C\u009D\u0092ÐBhrzWED", "P\\·#²ç2"), 0, false);
                menuItem.SubMenu = new _xxxxx_x____x__xx__x__x_();
                menu.Items.Add(menuItem);

                var sizeItems = menuItem.SubMenu.Items;
                foreach (var offset in new[] { -6, -4, -2, -1, 0, 1, 2, 4, 6, 8, 10, 12, 14 })
                {
                    // The integer is divided by 100, so -6 becomes -0.06 and 14 becomes 0.14.
                    // Because the stored value comes from the same division, the equality check
                    // below works for values set here; a value set elsewhere, such as 0.05, checks
                    // no item.
                    float sizeOffset = offset / 100f;
                    // Only the zero entry gets the localized default label added after its number.
                    string suffix = offset == 0 ? DecodeString("\u001Fn", "'\u008AJC¼?ú«") + defaultLabel + DecodeString("Ï", "") : "";
                    var sizeItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(offset.ToString() + DecodeString("A", "") + suffix, false);
                    sizeItem.Clicked += (menuSender, menuArgs) => {
                        __xx__xx_xx__xxx___._xxxxxx__x_xx__x_xx_x_x(kind, sizeOffset);
                        ApplyTheme();
                    };
                    sizeItem.Checked = __xx__xx_xx__xxx___._x__x_xx_xxxx_xx__x_xx__(kind) == sizeOffset;
                    sizeItems.Add(sizeItem);
                }
                _x___x__xx_xx_xxx_x_xx__.__xx_xx___xx_x__x__xx__(menuItem.SubMenu);

                var firstToggleItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "jP×ÒßµÝç\u0089"), 0, false), false);
                firstToggleItem.Checked = __xx__xx_xx__xxx___._xxx____xxxxx__x_xx__xx_(kind);
                // Each click reads the current flag and writes its negation, so the item works as
                // a toggle.
                firstToggleItem.Clicked += (menuSender, menuArgs) => {
                    __xx__xx_xx__xxx___._xxxx_xxxxxx___xx_xxxxxx(kind, !__xx__xx_xx__xxx___._xxx____xxxxx__x_xx__xx_(kind));
                    ApplyTheme();
                };
                menu.Items.Add(firstToggleItem);

                var secondToggleItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("§\u0083\u0090\u0094o` [sWOBlW# 1u#\u0005\u001C4\u001Fõÿ", "V\u0019Ê©g»\u008F\"e\u0082*ª{"), 0, false), false);
                secondToggleItem.Checked = __xx__xx_xx__xxx___._____x__xx____x_xx_x___x(kind);
                // Same read-then-negate pattern as the first toggle, on a separate flag.
                secondToggleItem.Clicked += (menuSender, menuArgs) => {
                    __xx__xx_xx__xxx___._x_xxxxx__xx__x___x_x__x(kind, !__xx__xx_xx__xxx___._____x__xx____x_xx_x___x(kind));
                    ApplyTheme();
                };
                menu.Items.Add(secondToggleItem);
            }

            // After the clamp above, this block runs for the same kinds as the node block; it adds
            // alignment and text style items.
            if (kind != _x__x__xxx_xx___.Background)
            {
                menu.Items.Add(__xxx_x______xx_x__x____.__x_xx___xxx_x_x___x_x__());

                // The three alignment items each set one fixed value, and the item for the current
                // alignment is checked.
                var checkItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("?ëèüøù\u008BâÜÎ¤»\u009B¾¸\u0089\u008EÜµdn{\\hW_[_9", ""), 0, false), false);
                checkItem.Clicked += (menuSender, menuArgs) => {
                    __xx__xx_xx__xxx___.___xxxxx___x_xxxx__x__xx(kind, __x___x__x__x_____xx_xx_.Left);
                    ApplyTheme();
                };
                checkItem.Checked = __xx__xx_xx__xxx___._xx_x_x_x_xxx__x_xxx_(kind) == __x___x__x__x_____xx_xx_.Left;
                menu.Items.Add(checkItem);

                checkItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u001F\u0018ó/Ô"), 0, false), false);
                checkItem.Clicked += (menuSender, menuArgs) => {
                    __xx__xx_xx__xxx___.___xxxxx___x_xxxx__x__xx(kind, __x___x__x__x_____xx_xx_.Center);
                    ApplyTheme();
                };
                checkItem.Checked = __xx__xx_xx__xxx___._xx_x_x_x_xxx__x_xxx_(kind) == __x___x__x__x_____xx_xx_.Center;
                menu.Items.Add(checkItem);

                checkItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ZLM_U&f\u00019)\u0001\u0018&\u0011åêë»ÎÊÍÙÌõ³¾\u00A0²\u0084\u0090", "Yèir\u0013·b|\u001DX\u000Bì"), 0, false), false);
                checkItem.Clicked += (menuSender, menuArgs) => {
                    __xx__xx_xx__xxx___.___xxxxx___x_xxxx__x__xx(kind, __x___x__x__x_____xx_xx_.Right);
                    ApplyTheme();
                };
                checkItem.Checked = __xx__xx_xx__xxx___._xx_x_x_x_xxx__x_xxx_(kind) == __x___x__x__x_____xx_xx_.Right;
                menu.Items.Add(checkItem);

                menu.Items.Add(__xxx_x______xx_x__x____.__x_xx___xxx_x_x___x_x__());

                // Flips only the italic part of the style: None and Italic swap, and Underline and
                // ItalicUnderline swap, so underline is kept. Example: Underline becomes
                // ItalicUnderline. Any other style value is written back unchanged.
                checkItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ÌzR5\u00152q\u0094¼ü"), 0, false), false);
                checkItem.Clicked += (menuSender, menuArgs) => {
                    var style = __xx__xx_xx__xxx___._xxxx__xxxx_x___x__(kind);
                    if (style == _xxx___x___xxxx_xx_x__x.ItalicUnderline)
                    {
                        style = _xxx___x___xxxx_xx_x__x.Underline;
                    }
                    else if (style == _xxx___x___xxxx_xx_x__x.None)
                    {
                        style = _xxx___x___xxxx_xx_x__x.Italic;
                    }
                    else if (style == _xxx___x___xxxx_xx_x__x.Italic)
                    {
                        style = _xxx___x___xxxx_xx_x__x.None;
                    }
                    else if (style == _xxx___x___xxxx_xx_x__x.Underline)
                    {
                        style = _xxx___x___xxxx_xx_x__x.ItalicUnderline;
                    }
                    __xx__xx_xx__xxx___._x__x_x___xxxx_x_x____xx(kind, style);
                    ApplyTheme();
                };
                // Checked when the style includes italic, alone or combined with underline.
                checkItem.Checked = __xx__xx_xx__xxx___._xxxx__xxxx_x___x__(kind) == _xxx___x___xxxx_xx_x__x.Italic || __xx__xx_xx__xxx___._xxxx__xxxx_x___x__(kind) == _xxx___x___xxxx_xx_x__x.ItalicUnderline;
                menu.Items.Add(checkItem);

                // Flips only the underline part: None and Underline swap, and Italic and
                // ItalicUnderline swap. Example: Italic becomes ItalicUnderline.
                checkItem = __x_x__xx____xx_xxx__.___x_xx_x_xxxxxx___xxx__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "£1m\u008Frp"), 0, false), false);
                checkItem.Clicked += (menuSender, menuArgs) => {
                    var style = __xx__xx_xx__xxx___._xxxx__xxxx_x___x__(kind);
                    if (style == _xxx___x___xxxx_xx_x__x.ItalicUnderline)
                    {
                        style = _xxx___x___xxxx_xx_x__x.Italic;
                    }
                    else if (style == _xxx___x___xxxx_xx_x__x.None)
                    {
                        style = _xxx___x___xxxx_xx_x__x.Underline;
                    }
                    else if (style == _xxx___x___xxxx_xx_x__x.Italic)
                    {
                        style = _xxx___x___xxxx_xx_x__x.ItalicUnderline;
                    }
                    else if (style == _xxx___x___xxxx_xx_x__x.Underline)
                    {
                        style = _xxx___x___xxxx_xx_x__x.None;
                    }
                    __xx__xx_xx__xxx___._x__x_x___xxxx_x_x____xx(kind, style);
                    ApplyTheme();
                };
                checkItem.Checked = __xx__xx_xx__xxx___._xxxx__xxxx_x___x__(kind) == _xxx___x___xxxx_xx_x__x.Underline || __xx__xx_xx__xxx___._xxxx__xxxx_x___x__(kind) == _xxx___x___xxxx_xx_x__x.ItalicUnderline;
                menu.Items.Add(checkItem);
            }

            // The Closed handler is attached before Popup so it cannot miss the close; until then
            // _menuClosedAt stays at MaxValue and blocks new menus.
            if (WelreLio.Core.ClientInfo.IsWindows)
            {
                _menuOpen = true;
                menu.Closed += (closedSender, closedArgs) => {
                    _menuClosedAt = DateTime.UtcNow;
                    _menuOpen = false;
                };
                _menuClosedAt = DateTime.MaxValue;
            }

            menu.Popup(Content);
        }

        /// <summary>
        /// False while a menu opened on Windows is showing, true otherwise.
        /// </summary>
        public override bool _xxx__xxxxx_xx____x_xx => !_menuOpen;

        /// <summary>
        /// Copies red, green and blue and forces alpha to 255, so any transparency in the source
        /// color is dropped.
        /// </summary>
        private static _x_x_xxxxx___x_xx_xx____ ToPickerColor(SKColor color) => _x_x_xxxxx___x_xx_xx____.__x___xxxxx_xxx__xx_x__(255, color.Red, color.Green, color.Blue);

        /// <summary>
        /// The seed is the sum of the key's first four characters, wrapped to 16 bits by the char
        /// cast. Each character at index i is XORed with (seed + 7 * i) % 255; for example, with a
        /// seed of 10, index 2 uses (10 + 14) % 255 = 24. The mask is always below 255, so only the
        /// low 8 bits change, and since XOR undoes itself the same call turns plain text into
        /// encoded text and back.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Opens a picker on the preview for one kind's own color. It starts from that color if one
        /// is stored, otherwise from the theme color the Second swatch edits, which is also given
        /// as the picker's fallback.
        /// </summary>
        private void ChooseCustomColor(_x__x__xxx_xx___ kind)
        {
            _colorPicker?.Dispose();

            var customColor = __xx__xx_xx__xxx___._x___x_x__x_x___x_____x_(kind);

            // Starts from the fallback color and is replaced below only when the kind has its own
            // color.
            _x_x_xxxxx___x_xx_xx____? initialColor = ToPickerColor(__xx__xx_xx__xxx___.__xx___x__x___x__x___x__);
            if (customColor.HasValue)
            { initialColor = ToPickerColor(customColor.Value); }
            var fallbackColor = ToPickerColor(__xx__xx_xx__xxx___.__xx___x__x___x__x___x__);

            _colorPicker = new __x____xxxxxx___x_xxx_(_previewWidget, initialColor, fallbackColor, false, 0, -8);

            _colorPicker._xxx___xx___xx____xxx__x += () =>
            {
                if (_colorPicker.___x__x_____xxxxx____x_.HasValue)
                {
                    // Stores the chosen color as the kind's own color; with no value nothing is
                    // written and the theme is not reapplied.
                    __xx__xx_xx__xxx___.____xxxx__x_xxx________(kind, _x__x___xxxxxx__x_xxxxxx._x_____xxxx_xxxx___x___(_colorPicker.___x__x_____xxxxx____x_.Value));
                    ApplyTheme();
                }
            };
            _colorPicker.Show();
        }

        /// <summary>
        /// Every editing path ends here: the working theme is pushed to the preview, then the list
        /// is rebuilt, which can rename the working theme to a matching stored theme's name or to
        /// the custom label.
        /// </summary>
        private void ApplyTheme()
        {
            _wrapperView._x___x_x_x__xxxxx__xx__x.__xx___xxxxx_x___x_xx__x(__xx__xx_xx__xxx___, false);
            FillThemeList();
        }

        /// <summary>
        /// Puts the serialized working theme on the clipboard as text.
        /// </summary>
        public void _xxxx_xx_xxxxxx_x_xxx__x()
        {
            Xwt.Clipboard.SetText(_______x_xx_x_xxxx_x_());
        }

        /// <summary>
        /// Returns the theme parsed from clipboard text, or null when there is no text or parsing
        /// throws; a failure is logged with the exception and the raw text.
        /// </summary>
        public _____xx___xx_xx_xx_xxx _xxx__xx______xx_xxxxxx_()
        {
            if (Xwt.Clipboard.ContainsText())
            {
                string clipboardText = Xwt.Clipboard.GetText();
                _____xx___xx_xx_xx_xxx parsedTheme = null;
                try
                {
                    parsedTheme = _____xx___xx_xx_xx_xxx._xxxxx___x__xx___xxx___x(clipboardText);
                }
                catch (Exception ex)
                {
                    _xx_x______x___x_xxx_x.___x_____xx_x__x____xx__(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("", "") + $"{ex}" + DecodeString("t¨¡¾\u0090", "") + clipboardText, Array.Empty<object>()));
                }
                return parsedTheme;
            }
            return null;
        }

        /// <summary>
        /// Does nothing when the clipboard gives no theme; otherwise passes the pasted theme to a
        /// method on the working theme, which stays the same instance, then applies it.
        /// </summary>
        public void ___xx___x_xx_xx__xxx_x()
        {
            var pastedTheme = _xxx__xx______xx_xxxxxx_();
            if (pastedTheme == null)
            {
                return;
            }
            __xx__xx_xx__xxx___._xxxxxxxxxx_xxx_xxxxx__(pastedTheme);
            ApplyTheme();
        }

        /// <summary>
        /// Unlike the paste above, this swaps in the pasted theme as the new working theme.
        /// </summary>
        public void __xxxxx_xxxxxx__xxxxx__x()
        {
            var pastedTheme = _xxx__xx______xx_xxxxxx_();
            if (pastedTheme == null)
            {
                return;
            }
            __xx__xx_xx__xxx___ = pastedTheme;
            ApplyTheme();
        }

        public string _______x_xx_x_xxxx_x_()
        {
            var serialized = __xx__xx_xx__xxx___.____x___x___x___xx_x();
            return serialized;
        }

        /// <summary>
        /// Parses the given text into a new working theme. On failure a localized message is shown
        /// and the error is logged with the text; the theme is then still null, so nothing changes.
        /// </summary>
        public void _x_x___xxx__xx__x_xx_xx(string serializedTheme)
        {
            _____xx___xx_xx_xx_xxx parsedTheme = null;
            try
            {
                parsedTheme = _____xx___xx_xx_xx_xxx._xxxxx___x__xx___xxx___x(serializedTheme);
            }
            catch (Exception ex)
            {
                __x_x_xx__x_x_____xxx__x.___xx_x_xxx_____xxx____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("2\u0014åçýþ\u008EéÁÁÙ°\u009E¹½²\u0083Ã½\u0096seclOG_G^\u0012;?52\0\u0001", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ëßÜ¨¤µ÷®\u0088\u009A\u0090\u008FPcwtE\tgXL,8%\u0008>\u0014\u001E\u0011+ðæòûûÈ", "â\u0016\u00806"), 1, false));
                _xx_x______x___x_xxx_x._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("Bgzzy\u0004E]M`7/'/\u0006J\u001F\u0017\u000Bãþ´èÖÐÜÒ\u009E£¥¿¿Ïâ", "") + $"{ex}" + DecodeString("\t", "mÅM)bM") + serializedTheme, Array.Empty<object>()));
            }
            if (parsedTheme == null)
            {
                return;
            }
            __xx__xx_xx__xxx___ = parsedTheme;
            ApplyTheme();
        }
    }
}
