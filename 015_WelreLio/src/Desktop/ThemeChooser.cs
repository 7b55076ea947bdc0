/*
 * Shows a window that lists the stored themes and, in full mode, edits the active theme's colours,
 * background image, image alignment and font, and manages themes (save as, rename, delete, import,
 * export). The constructor builds the widgets, fills the list through SelectTheme and, in full
 * mode, attaches the settings handlers and syncs the controls with RefreshSettings. Selecting a
 * row goes through row_selected, which applies the theme, rereads _theme from the brain view and
 * refreshes the controls. Every edit goes through OnSettingChanged, which writes the setting to
 * the BrainView and updates _theme. It then saves the selected unsaved theme, or lists the themes
 * again around the current one. Two flags, filterEventsWhenComboFiled and
 * _ignoreNextSelectionChanged, keep events raised by the code itself from being handled as user
 * edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Views;
using Xwt;
using BrainSettingKey = WelreLio.Core.BrainSettings.BrainSettingKey;
using ImageAlignment = WelreLio.Core.BrainSettings.ImageAlignment;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Window for choosing and editing themes. In ListOnly mode most widget fields stay null, so
    /// only the list-related paths may run.
    /// </summary>
    public class ThemeChooser : PanelWindow
    {
        /// <summary>
        /// Full builds the list, the bottom buttons and both tabs. ListOnly makes BuildLayout
        /// return right after the list, with a smaller window (200×225 instead of 520×340).
        /// </summary>
        public enum ThemeChooserMode : int
        {
            Full = 0,
            ListOnly = 1,
        }

        /// <summary>
        /// The logger name is produced by Decode when the type is initialised.
        /// </summary>
        private static readonly ILogger _logger = LogManager.GetLogger(Decode("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085ðË¡®\u00A0\u0081´\u0086\u0087\u0094¼ifbz{", "ÑÕHKø"));

        /// <summary>
        /// Fixed at construction. The constructor, row_selected and BuildLayout branch on it, so
        /// settings code runs only in Full mode, where its controls exist.
        /// </summary>
        private ThemeChooserMode _mode;
        /// <summary>
        /// At most one picker is kept. CreateColorClickHandler disposes the old one before opening
        /// a new one, and OnSettingChanged reads its SelectedColor for colour keys.
        /// </summary>
        private ColorPickerWindow _colorPicker;
        private IBrainView _brainView;
        /// <summary>
        /// Fresh ColorSet whose colours are passed to each picker as the default colour for the key
        /// being edited.
        /// </summary>
        private Theme.ColorSet _defaultColors;
        /// <summary>
        /// Reference to the brain view's Settings.Theme. It is reread after every row selection so
        /// that edits always target the theme now in effect.
        /// </summary>
        private Theme _theme;
        /// <summary>
        /// Path of the chosen background image, or null for none. ChooseBackgroundImage sets it,
        /// unticking the checkbox clears it, and RefreshSettings reloads it from the brain view.
        /// </summary>
        private string _currentImage;
        /// <summary>
        /// Set before the constructor's first SelectTheme, so the first selection event only syncs
        /// the UI and does not Apply the theme that is already current.
        /// </summary>
        private bool _ignoreNextSelectionChanged;
        /// <summary>
        /// Saved theme that was selected when a setting last changed. OnSaveAs offers to overwrite
        /// it instead of creating a new theme.
        /// </summary>
        private ThemeInfo _baseTheme;
        /// <summary>
        /// Theme last handled by row_selected. Selecting the same object again skips Apply.
        /// </summary>
        private ThemeInfo _selectedTheme;
        /// <summary>
        /// True while RefreshSettings sets combo indexes from the code, so the SelectionChanged
        /// handlers do not send those changes to OnSettingChanged.
        /// </summary>
        private bool filterEventsWhenComboFiled;
        /// <summary>
        /// Last valid selected row. row_selected restores it when the list reports -1 (no
        /// selection).
        /// </summary>
        private int _currentSelectedIndex;
        /// <summary>
        /// Row of the current theme, recorded while the window is hidden, so OnShown can select it.
        /// It stays 0 if no row was ever recorded.
        /// </summary>
        private int _itemToSelectWhenVisibleIndex;
        private VBox _container;
        private Button _buttonChooseImage;
        private CheckBox _imageCheckBox;
        private VBox _imageOptionsBox;
        private ComboBox comboBoxFont;
        private ComboBox comboBoxHorizontal;
        private ComboBox comboBoxVertical;
        private Button _buttonSaveAs;
        private Button _buttonRename;
        private Button _buttonDelete;
        private Button _buttonExport;
        private Button _buttonImport;
        private Button _buttonCopyImage;
        private ListBox _buttonListBox;
        private TabView _tabView;
        private TabItem _colorsTab;
        private TabItem _generalTab;

        /// <summary>
        /// Filled only in Full mode. BuildLayout adds these names to comboBoxFont in the same
        /// order, which RefreshSettings relies on when it matches indexes.
        /// </summary>
        private List<string> _fontNames = new List<string>();

        /// <summary>
        /// Order matters. In Full mode, _theme, _currentImage and the font list must be ready
        /// before BuildLayout, because it calls FillColors (which reads _theme.Colors) and fills
        /// the font combo. In Full mode brainView must be a BrainView, or the casts throw
        /// InvalidCastException.
        /// </summary>
        public ThemeChooser(IBrainView brainView, ThemeChooserMode mode, ThemeInfo selected = null)
        {
            _logger.Info(LogText.Format(Decode("æÑ¥ª«õ\u0098\u008A\u008B\u009D\u0097g'gf<LZTVZ\"c", "ðÚH\u009Eî\\%M\u009C+"), Array.Empty<object>()), 42);
            _brainView = brainView;
            _mode = mode;
            if (mode == ThemeChooserMode.Full)
            {
                _theme = ((BrainView)brainView).Settings.Theme;
                _currentImage = ((BrainView)brainView).GetBackgroundImagePath(false);
                _defaultColors = new Theme.ColorSet();
                LoadFontNames();
            }

            BuildLayout();

            // With no theme passed in, the list is built around ThemeInfo.GetCurrent().
            if (selected == null)
            {
                selected = ThemeInfo.GetCurrent();
            }

            // SelectTheme normally runs before the window is visible. It then only records the
            // current row, and OnShown selects that row later; the flag makes that first
            // row_selected skip Apply.
            _ignoreNextSelectionChanged = true;
            SelectTheme(selected);

            if (mode == ThemeChooserMode.Full)
            {
                // Handlers are attached only in Full mode, because the buttons, checkbox and
                // combos they use exist only there.
                AttachSettingsHandlers();
                RefreshSettings();
            }
        }

        /// <summary>
        /// Merges the platform's fonts with FontRegistry family names, removes exact duplicates and
        /// sorts with the default string comparer. For example, {Arial, Sans} plus {Sans, Mono}
        /// gives Arial, Mono, Sans.
        /// </summary>
        private void LoadFontNames()
        {
            string[] fonts = DesktopApp.Platform.GetFontNames();
            _fontNames.AddRange(fonts);
            _fontNames.AddRange(Ixlerio.Fonts.FontRegistry.GetFamilyNames());
            _fontNames = _fontNames.Distinct().ToList();
            _fontNames.Sort();
        }

        private void AttachSettingsHandlers()
        {
            _buttonChooseImage.Clicked += (object sender, EventArgs e) =>
            {
                ChooseBackgroundImage();
            };

            // Ticking the box opens the image dialog at once. If the user cancels, the box is set
            // back to Off and nothing else changes. Unticking hides the image controls and clears
            // _currentImage, so OnSettingChanged takes its clear-image branch.
            _imageCheckBox.Clicked += (object sender, EventArgs e) =>
            {
                if (_imageCheckBox.State == CheckBoxState.On)
                {
                    // ChooseBackgroundImage has already applied the image through OnSettingChanged
                    // when it returns true, so only the visibility changes are left to do here.
                    if (ChooseBackgroundImage())
                    {
                        _buttonChooseImage.Visible = true;
                        _imageOptionsBox.Visible = true;
                        return;
                    }
                    _imageCheckBox.State = CheckBoxState.Off;
                    return;
                }
                _buttonChooseImage.Visible = false;
                _imageOptionsBox.Visible = false;
                _currentImage = null;
                OnSettingChanged(BrainSettingKey.BackgroundImage);
            };

            comboBoxFont.SelectionChanged += (object sender, EventArgs e) =>
            {
                if (!filterEventsWhenComboFiled)
                {
                    OnSettingChanged(BrainSettingKey.FontName);
                }
            };

            // Both alignment combos report the same key, because OnSettingChanged rebuilds the
            // alignment from both indexes together.
            comboBoxHorizontal.SelectionChanged += (object sender, EventArgs e) =>
            {
                if (!filterEventsWhenComboFiled)
                {
                    OnSettingChanged(BrainSettingKey.BackgroundImageAlignment);
                }
            };

            comboBoxVertical.SelectionChanged += (object sender, EventArgs e) =>
            {
                if (!filterEventsWhenComboFiled)
                {
                    OnSettingChanged(BrainSettingKey.BackgroundImageAlignment);
                }
            };

            // Rereads the image path from the brain view instead of using _currentImage. It copies
            // and posts an info status message for the active thought only when that file exists
            // on disk.
            _buttonCopyImage.Clicked += (object sender, EventArgs e) =>
            {
                string path = ((BrainView)_brainView).GetBackgroundImagePath(false);
                if (File.Exists(path))
                {
                    DesktopApp.Platform.CopyImage(path);
                    StatusMessage message = StatusMessage.Create(Localization.GetString(Decode("ðÒ£¥¿°ð§\u009E\u0092\u0093l]xrs@\u0002d[-$?7-\u0001\u00191\u0016ðîëñ", "¿¥`înþ'"), 0, false), ((BrainView)_brainView).BrainId, ((BrainView)_brainView).ActiveThought.Id, StatusMessage.MessageKind.Info, MessagePriority.Normal);
                    ((BrainView)_brainView).Client.Notifications.Add(message);
                }
            };
        }

        /// <summary>
        /// Rebuilds the list from ThemeInfo.GetList(selected) and picks the row whose IsCurrent is
        /// true, not necessarily the theme passed in. If several rows are current, the last one
        /// wins. If none is, no row is picked.
        /// </summary>
        private void SelectTheme(ThemeInfo selected)
        {
            int? selectIndex = null;
            ThemeInfo[] themes = ThemeInfo.GetList(selected);
            // An empty theme list leaves the window with nothing to show. A warning is logged and
            // the window is closed in a callback scheduled 100 ms later.
            if (themes.Length == 0)
            {
                GuiHelper.RunAfter(100, () =>
                {
                    _logger.Warn(LogText.Format(Decode("6\u001Dí\u00ADå¸øÃÙ\u0094Ïª¬ð£¶\u0080\u0081\u0096\u0089\"eydj\u000B\u000CpV.;&8:D\u001F\u001A\u001C\u00A0ãçôðÌÍ\u009F", "ÆdÝlºÐªb\u009B^"), Array.Empty<object>()), 131);
                    this.Close();
                    return false;
                });
            }
            else
            {
                // Clearing the items can raise a selection change. row_selected returns early
                // while the list is empty.
                _buttonListBox.Items.Clear();
                for (int i = 0; i < themes.Length; i++)
                {
                    ThemeInfo theme = themes[i];
                    _buttonListBox.Items.Add(theme, theme.Name);
                    if (theme.IsCurrent)
                    {
                        // While hidden, the row is only remembered for OnShown. While visible, it
                        // is selected below once the list is complete.
                        if (Visible)
                        {
                            selectIndex = i;
                        }
                        else
                        {
                            _itemToSelectWhenVisibleIndex = i;
                        }
                    }
                }
            }

            // The new selection reaches row_selected through the list's SelectionChanged handler.
            if (selectIndex.HasValue)
            {
                _buttonListBox.SelectRow(selectIndex.Value);
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the first four
        /// key characters as a char. For a sum of 300, position 0 uses mask 45 and position 1 uses
        /// mask 52. Masks stay between 0 and 254, so only the low eight bits change, and applying
        /// the function twice gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Valid only in Full mode; in ListOnly, _tabView and _generalTab are never assigned.
        /// </summary>
        public void ShowGeneralTab()
        {
            _tabView.SelectTab(_generalTab);
        }

        /// <summary>
        /// Valid only in Full mode; in ListOnly, _tabView and _colorsTab are never assigned.
        /// </summary>
        public void ShowColorsTab()
        {
            _tabView.SelectTab(_colorsTab);
        }

        /// <summary>
        /// Syncs every settings control with _theme and the brain view: colour rows, image checkbox
        /// and option visibility, font and both alignment combos. The combo filter flag stays set
        /// for the whole run.
        /// </summary>
        private void RefreshSettings()
        {
            filterEventsWhenComboFiled = true;
            WidgetHelper.ClearBox(_container);
            FillColors();

            // The checkbox follows the brain view's actual image path, not the last value chosen
            // here.
            _currentImage = ((BrainView)_brainView).GetBackgroundImagePath(false);
            if (string.IsNullOrEmpty(_currentImage))
            {
                _imageCheckBox.State = CheckBoxState.Off;
                _buttonChooseImage.Visible = false;
                _imageOptionsBox.Visible = false;
            }
            else
            {
                _imageCheckBox.State = CheckBoxState.On;
                _buttonChooseImage.Visible = true;
                _imageOptionsBox.Visible = true;
            }

            // Font lookup runs in three steps: first by index in _fontNames (which matches the
            // combo order), then among the combo items (which may include names appended earlier),
            // and finally by appending the theme's font. With 3 known fonts and an unknown theme
            // font, that font becomes item 3 and is selected.
            int count = -1;
            comboBoxFont.SelectedIndex = -1;
            if (_fontNames != null)
            {
                count = _fontNames.Count;
                for (int i = 0; i < _fontNames.Count; i++)
                {
                    if (_fontNames[i].Equals(_theme.FontName))
                    {
                        comboBoxFont.SelectedIndex = i;
                        break;
                    }
                }
                if (comboBoxFont.SelectedIndex == -1 && comboBoxFont.Items != null)
                {
                    for (int j = 0; j < comboBoxFont.Items.Count; j++)
                    {
                        if (comboBoxFont.Items[j].Equals(_theme.FontName))
                        {
                            comboBoxFont.SelectedIndex = j;
                            break;
                        }
                    }
                }
                if (comboBoxFont.SelectedIndex == -1)
                {
                    comboBoxFont.Items.Add(_theme.FontName);
                    comboBoxFont.SelectedIndex = count;
                }
            }

            // Horizontal index: Left column → 0, Center/TopCenter/BottomCenter → 1, Right column →
            // 2. Other values leave the current index unchanged.
            switch (_theme.ImageAlignment)
            {
                case ImageAlignment.TopLeft:
                case ImageAlignment.MiddleLeft:
                case ImageAlignment.BottomLeft:
                    comboBoxHorizontal.SelectedIndex = 0;
                    break;
                case ImageAlignment.Center:
                case ImageAlignment.TopCenter:
                case ImageAlignment.BottomCenter:
                    comboBoxHorizontal.SelectedIndex = 1;
                    break;
                case ImageAlignment.TopRight:
                case ImageAlignment.MiddleRight:
                case ImageAlignment.BottomRight:
                    comboBoxHorizontal.SelectedIndex = 2;
                    break;
            }

            // Vertical index: Top row → 0, Center/MiddleLeft/MiddleRight → 1, Bottom row → 2. This
            // is the inverse of the mapping in OnSettingChanged.
            switch (_theme.ImageAlignment)
            {
                case ImageAlignment.TopLeft:
                case ImageAlignment.TopCenter:
                case ImageAlignment.TopRight:
                    comboBoxVertical.SelectedIndex = 0;
                    break;
                case ImageAlignment.Center:
                case ImageAlignment.MiddleLeft:
                case ImageAlignment.MiddleRight:
                    comboBoxVertical.SelectedIndex = 1;
                    break;
                case ImageAlignment.BottomLeft:
                case ImageAlignment.BottomCenter:
                case ImageAlignment.BottomRight:
                    comboBoxVertical.SelectedIndex = 2;
                    break;
            }

            filterEventsWhenComboFiled = false;
        }

        /// <summary>
        /// Applies one changed setting to the brain view and _theme, then tells ThemeInfo of the
        /// change. Exceptions in that step are logged with the key name and message. The step that
        /// saves or lists themes again still runs afterwards.
        /// </summary>
        void OnSettingChanged(BrainSettingKey key)
        {
            try
            {
                switch (key)
                {
                    // An image is set only if the path still exists on disk; otherwise the
                    // background image is cleared. RefreshSettings then resyncs the checkbox and
                    // the crossed swatches.
                    case BrainSettingKey.BackgroundImage:
                        if (_currentImage != null && File.Exists(_currentImage))
                        {
                            ((BrainView)_brainView).SetBackgroundImage(_currentImage);
                        }
                        else
                        {
                            ((BrainView)_brainView).ClearBackgroundImage();
                        }
                        ThemeInfo.NotifyChanged(true, false);
                        RefreshSettings();
                        break;
                    case BrainSettingKey.FontName:
                        // SelectedItem is cast to string; the combo holds only font-name strings.
                        _theme.FontName = (string)comboBoxFont.SelectedItem;
                        ((BrainView)_brainView).SetSetting(BrainSettingKey.FontName, _theme.FontName);
                        ThemeInfo.NotifyChanged(false, false);
                        break;
                    case BrainSettingKey.BackgroundImageAlignment:
                        // Combines the two combo indexes: horizontal 0/1/other picks
                        // left/center/right, vertical 0/1/other picks top/middle/bottom. For
                        // example, horizontal 2 and vertical 1 give MiddleRight. An index of -1
                        // falls into the "other" branch.
                        ImageAlignment alignment;
                        if (comboBoxHorizontal.SelectedIndex == 0)
                        {
                            if (comboBoxVertical.SelectedIndex == 0)
                            {
                                alignment = ImageAlignment.TopLeft;
                            }
                            else if (comboBoxVertical.SelectedIndex == 1)
                            {
                                alignment = ImageAlignment.MiddleLeft;
                            }
                            else
                            {
                                alignment = ImageAlignment.BottomLeft;
                            }
                        }
                        else if (comboBoxHorizontal.SelectedIndex == 1)
                        {
                            if (comboBoxVertical.SelectedIndex == 0)
                            {
                                alignment = ImageAlignment.TopCenter;
                            }
                            else if (comboBoxVertical.SelectedIndex == 1)
                            {
                                alignment = ImageAlignment.Center;
                            }
                            else
                            {
                                alignment = ImageAlignment.BottomCenter;
                            }
                        }
                        else if (comboBoxVertical.SelectedIndex == 0)
                        {
                            alignment = ImageAlignment.TopRight;
                        }
                        else if (comboBoxVertical.SelectedIndex == 1)
                        {
                            alignment = ImageAlignment.MiddleRight;
                        }
                        else
                        {
                            alignment = ImageAlignment.BottomRight;
                        }

                        _theme.ImageAlignment = alignment;
                        ((BrainView)_brainView).SetSetting(BrainSettingKey.BackgroundImageAlignment, _theme.ImageAlignment.ToString());
                        ThemeInfo.NotifyChanged(true, false);
                        break;
                    // Picking a background colour turns the image off. The colour is stored as its
                    // ARGB integer in text form. RefreshSettings then redraws the rows so these
                    // swatches are no longer crossed.
                    case BrainSettingKey.BackgroundColor:
                    case BrainSettingKey.BackgroundGradientColor:
                        _imageCheckBox.State = CheckBoxState.Off;
                        ((BrainView)_brainView).ClearBackgroundImage();
                        ((BrainView)_brainView).SetSetting(key, _colorPicker.SelectedColor.Value.ToArgb().ToString());
                        _theme.Colors.SetColor(key, _colorPicker.SelectedColor.Value);
                        ThemeInfo.NotifyChanged(true, true);
                        RefreshSettings();
                        break;
                    // Sent by the reset button. Nothing is written here; only the
                    // save-or-list-again step below runs.
                    case BrainSettingKey.Theme:
                        break;
                    // All other colour keys write the picker's colour. This requires a picker with
                    // a value, which only the colour click handler provides.
                    default:
                        ((BrainView)_brainView).SetSetting(key, _colorPicker.SelectedColor.Value.ToArgb().ToString());
                        _theme.Colors.SetColor(key, _colorPicker.SelectedColor.Value);
                        ThemeInfo.NotifyChanged(false, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(LogText.Format(Decode("", "Ò\u0016â{×x¥ü"), new object[] { EnumNames.GetName(key).ToString(), ex.Message }), 329);
            }

            // Afterwards, an unsaved selected theme is saved in place. Otherwise, the saved theme
            // is remembered as _baseTheme and the list is rebuilt around the theme that is now
            // current.
            ThemeInfo selected = (ThemeInfo)_buttonListBox.Items[_buttonListBox.SelectedRow];
            if (selected.IsUnsaved)
            {
                selected.Save();
                return;
            }

            ThemeInfo current = ThemeInfo.GetCurrent();
            _baseTheme = selected;
            SelectTheme(current);
        }

        /// <summary>
        /// An unsaved theme offers only Save As. A saved theme offers Rename and Delete. Export and
        /// Import keep their own visibility.
        /// </summary>
        void UpdateButtons(ThemeInfo theme)
        {
            if (theme.IsUnsaved)
            {
                _buttonSaveAs.Visible = true;
                _buttonRename.Visible = false;
                _buttonDelete.Visible = false;
                return;
            }
            _buttonSaveAs.Visible = false;
            _buttonRename.Visible = true;
            _buttonDelete.Visible = true;
        }

        /// <summary>
        /// Handles every list selection change, including those made by the code. It guards against
        /// an empty list, keeps a row selected, applies the theme when it differs from the previous
        /// one, and saves it when it is not unsaved.
        /// </summary>
        void row_selected(int index)
        {
            if (_buttonListBox.DataSource.RowCount == 0 || _buttonListBox.Items.Count == 0)
                return;

            // A deselection (-1) selects the previous row again, so a row always stays selected.
            if (index == -1 && _currentSelectedIndex != -1)
            {
                _buttonListBox.SelectRow(_currentSelectedIndex);
                return;
            }

            _currentSelectedIndex = index;

            ThemeInfo theme = (ThemeInfo)_buttonListBox.Items[index];

            if (_ignoreNextSelectionChanged)
                _ignoreNextSelectionChanged = false;
            else if (_selectedTheme != theme)
                theme.Apply();

            // _theme is reread after any Apply so that later edits change the theme now held by
            // the brain view's settings.
            _theme = ((BrainView)_brainView).Settings.Theme;

            if (_mode == ThemeChooserMode.Full)
            {
                RefreshSettings();
                UpdateButtons(theme);
            }

            _buttonListBox.ScrollToRow(index);

            if (!theme.IsUnsaved)
                theme.Save();

            _selectedTheme = theme;
        }

        /// <summary>
        /// When a base theme exists, the user chooses between overwriting it and creating a new
        /// theme. The dialog returns the button text, so answers are compared against text_new, and
        /// null means cancelled.
        /// </summary>
        void OnSaveAs(object sender, EventArgs args)
        {
            if (_baseTheme != null)
            {
                string text_new = Localization.GetString(Decode("", ""), 0, false);
                string answer = DesktopApp.Dialogs.Ask(Localization.GetString(Decode("", "ºGß\u008FkË¾\rb¶ÏX\u009B"), 0, false), string.Format(Localization.GetString(Decode("hZ[-'(x\u001F\u0016\n\u001B\u0017Ôïëøù\u008DøÔÈÓ§®±\u009E\u009A\u0080\u0083\u0083\u0097hjPrCE_Pn7#>*\u0015", "\u0013HR~¿\rB\u0084~"), 0, false), _baseTheme.Name), new string[] { text_new, Localization.GetString(Decode("\u0080¢³µ\u008F\u0080À·\u008Eeb|MHBCP\u0012\u000C<4*(\u0014\u0004\0\u001EÀüäãñË", "{ZW\u0097üð¹"), 0, false) });
                if (answer == null)
                    return;
                // Any answer other than the new-theme choice saves the base theme and selects it
                // again, skipping the name prompt.
                if (answer != text_new)
                {
                    _baseTheme.Save();
                    SelectTheme(_baseTheme);
                    return;
                }
            }

            // The name prompt's callback asks for confirmation before reusing an existing theme
            // name. It then creates the theme with ThemeInfo.Create and lists the themes again
            // around it.
            InputPopup popup = new InputPopup(Localization.GetString(Decode("\u00151>\n\u0002\u0013UÀûñþðñÄÖ×¤æ\u009C·«\u0081¿\u009A\u009ClmNeIM_^\\", "Hb&\u0080ð\u0013"), 0, false), Localization.GetString(Decode("ÅáîúòÃ\u0085ðË¡®\u00A0\u0081´\u0086\u0087\u0094ÖTokxymK\\]o*,7>\n\u0006\u001C\u0013\u001B÷", ""), 0, false), "", 40, (string name) =>
            {
                if (ThemeInfo.GetList(null).Any(x => x.Name == name))
                {
                    string text_replace = Localization.GetString(Decode("", "\u0083$ö»0ØÞÛ"), 0, false);
                    if (DesktopApp.Dialogs.Ask(Localization.GetString(Decode("©\u009D\u009Aoev6]TL]U\u0016!5:;K?\u0012\u000CäÜçóðÁêÁí©³¢°", "\u0002w9;\u000Cy'\u0092"), 0, false), string.Format(Localization.GetString(Decode("\u00151>\n\u0002\u0013UÀûñþðñÄÖ×¤æ\u009B¾¸\u0089\u008E³\u0095smnrdaS[J44\n<=\u000F\u0005\u0016(\réàäï", "û\u000B\u008B¾È¾;ôÊú§\u008Dþ\u0018°\u0011³"), 0, false), name), new string[] { text_replace, Localization.GetString(Decode("\u00022:!3\rD2\u0019\u0011åèø", ""), 0, false) }) != text_replace)
                        return;
                }
                ThemeInfo created = ThemeInfo.Create(name);
                SelectTheme(created);
            }, true);
            popup.ShowOver(this);
        }

        /// <summary>
        /// Deletes the selected theme after confirmation and rebuilds the list with
        /// SelectTheme(null). When it was the only item, ThemeInfo.GetCurrent() is called first and
        /// its result is not used.
        /// </summary>
        void OnDelete(object sender, EventArgs args)
        {
            string text_yes = Localization.GetString(Decode("\u0006>&-\u000F\t@1\u0019ïïåý", "ÚKÄYN¶±üY"), 0, false);
            if (DesktopApp.Dialogs.Ask(Localization.GetString(Decode("\"\u0004\u0015\u0017íî¾ÕìÄÅÝî©\u00AD¢³ó\u00A0\u008E\u009E\u009CumK\u007F|HDUm)3\"0", ""), 0, false), Localization.GetString(Decode("", ""), 0, false), new string[] { text_yes, Localization.GetString(Decode(",\0\u0008÷åÿ¶ÜÇÃ×Þ®", ""), 0, false) }) == text_yes)
            {
                ((ThemeInfo)_buttonListBox.Items[_buttonListBox.SelectedRow]).Delete();
                if (_buttonListBox.Items.Count == 1)
                {
                    ThemeInfo.GetCurrent();
                }
                SelectTheme(null);
            }
        }

        void OnImport(object sender, EventArgs args)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog(Localization.GetString(Decode("¸\u0095ph|aXJK]WXh\u001E17\u0007\n\u00041\u0017éé×óÀÄÀÑé\u00AD¿¾¼", "\t~<.Æä¨_· _j\\ãgïýp"), 0, false));
            // On macOS the filter uses the extension without its first character. Elsewhere a
            // decoded prefix is placed before the full extension.
            string filterExtension = Platform.IsMac ? FileTypes.Theme.Extension.Substring(1) : Decode("»", "~~\u001Fu\u0086\u008A¶ÔqêaQÂ") + FileTypes.Theme.Extension;
            openFileDialog1.Filters.Add(new FileDialogFilter(Decode("§\u0092gdud", "v7\u0087¾\u009DÚÒô\u000B3\u0099;m"), filterExtension));
            openFileDialog1.ActiveFilter = openFileDialog1.Filters[0];
            openFileDialog1.Multiselect = false;

            // Cancelling the dialog leaves everything unchanged. ThemeInfo.Import returns null on
            // failure, which shows a message instead of selecting anything.
            if (!openFileDialog1.Run((WindowFrame)MainWindow.Instance)) return;

            ThemeInfo theme = ThemeInfo.Import(openFileDialog1.FileName);
            if (theme == null)
            {
                DesktopApp.Dialogs.ShowMessage(Localization.GetString(Decode("\u008E¸¹³\u0089\u008AÚ¹qkxvKNHY^l\u001D9#2\0", "#\u000FQGÃü"), 0, false), Localization.GetString(Decode("", "\u0089-hc"), 0, false));
                return;
            }

            SelectTheme(theme);
        }

        /// <summary>
        /// Copies the selected theme's file to the chosen path, overwriting any existing file. The
        /// target folder is remembered for the next export.
        /// </summary>
        void OnExport(object sender, EventArgs args)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            ThemeInfo row = (ThemeInfo)_buttonListBox.Items[_buttonListBox.SelectedRow];
            dlg.InitialFileName = row.Name + FileTypes.Theme.Extension;
            dlg.CurrentFolder = DesktopApp.Preferences.LastExportFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            if (dlg.Run((WindowFrame)MainWindow.Instance))
            {
                string source = row.FilePath;

                string text = dlg.FileName;
                string dir = Directory.GetParent(text).FullName;
                if (Directory.Exists(dir))
                {
                    DesktopApp.Preferences.LastExportFolder = dir;
                }

                // Forces the theme extension. For example, "x.txt" becomes "x" plus the extension;
                // a name with no extension gets it appended.
                if (Path.GetExtension(text) != FileTypes.Theme.Extension)
                {
                    text = text.Substring(0, text.Length - Path.GetExtension(text).Length) + FileTypes.Theme.Extension;
                }

                File.Copy(source, text, true);
                DesktopApp.Dialogs.ShowMessage(Localization.GetString(Decode("\0<$#1\u000BB6\u0002ñçýâ", "1jþ§2ß,\u0013"), 0, false), Localization.GetString(Decode("2\u0014åçýþ\u008EåÜÔÕ\u00AD\u009E¹½²\u0083Ã\u00A0\u0093fgtO~UhLK-;$2:", "\nñ×¢ÛF~\u001Bv"), 0, false), new string[] { Localization.GetString(Decode("Ù×ÝÄØÐë\u0083\u0098", ""), 0, false) });
            }
        }

        /// <summary>
        /// Rename deletes the old theme and creates a new one with the new name. Keeping the same
        /// name still matches an existing theme (the one itself), so the replace prompt appears.
        /// </summary>
        void OnRename(object sender, EventArgs args)
        {
            var row = (ThemeInfo)_buttonListBox.Items[_buttonListBox.SelectedRow];
            InputPopup popup = new InputPopup(Localization.GetString(Decode("\u008C¦·±\u008B\u008CÜ»sifxILN_\\n\u0015+;=\u000E\u000F%\u0011\u000Bêè", "¥v°û\\4\u008E$"), 0, false), row.Name, row.Name, 40, (string newName) =>
            {
                if (ThemeInfo.GetList(null).Any(x => x.Name == newName))
                {
                    string text_replace = Localization.GetString(Decode("ó×¤\u00A0¼½Ïª\u009D\u0097\u0094kX{\u007FLM\u0001yK!9%+\t\u0013\u000B7\t÷þþö", ""), 0, false);
                    if (DesktopApp.Dialogs.Ask(Localization.GetString(Decode("²\u0094d`|}\u000Fj]WT*\u001F:<\r\u0002@&\u001DõïÅðúËÈõÈ\u0096\u00A0¤»»", "çàDébS°Ku"), 0, false), string.Format(Localization.GetString(Decode("=éæâúû\u008DèÃÙÖ¨\u0099¼¾\u008F\u008CÞ£\u0096c`qZN[UVZ<\t+3\u0012\u001C\u001C2\u0014åçýþðÕÁØÌ·", ".óN\t6Y\u0006rÚ"), 0, false), newName), new string[] { text_replace, Localization.GetString(Decode("", "\u0095¸eç\tÕ\t\u0002Yh"), 0, false) }) != text_replace)
                        return;
                }

                row.Delete();
                row = ThemeInfo.Create(newName);
                SelectTheme(row);
            }, true);

            popup.ShowOver(this);
        }

        /// <summary>
        /// Selects the row SelectTheme recorded while the window was hidden, which raises
        /// row_selected. The index is 0 if no row was recorded.
        /// </summary>
        protected override void OnShown()
        {
            base.OnShown();
            _buttonListBox.FocusedRow = _itemToSelectWhenVisibleIndex;
            _buttonListBox.SelectRow(_itemToSelectWhenVisibleIndex);
        }

        /// <summary>
        /// Clears the global DesktopApp.ThemeChooser reference only if it still points to this
        /// window, so a chooser opened later is not unregistered.
        /// </summary>
        protected override void OnClosed()
        {
            _logger.Info(LogText.Format(Decode("ïª¬½²þ¡\u0085\u0092\u0096mn0~m\u0005NVS//o51\u000B\u0018\u0017\u001D®", "1rµb°"), Array.Empty<object>()), 508);
            if (DesktopApp.ThemeChooser == this)
            {
                DesktopApp.ThemeChooser = null;
            }
            base.OnClosed();
        }

        /// <summary>
        /// Returns true only when the user picked a file. The image is applied through
        /// OnSettingChanged before the file's folder is stored as LastImageFolder.
        /// </summary>
        bool ChooseBackgroundImage()
        {
            OpenFileDialog imageDialog = new OpenFileDialog(Localization.GetString(Decode("", "\u00AD\u0090?_4"), 0, false));
            imageDialog.Multiselect = false;
            EnsureImageFolder();

            imageDialog.CurrentFolder = DesktopApp.Preferences.LastImageFolder;

            FileDialogFilter imageFilter;
            // The image type filter differs between macOS and other platforms; each variant is
            // built from decoded strings.
            if (Platform.IsMac)
                imageFilter = new FileDialogFilter(Decode("ÂÿøÇÂÝ", ""), Decode("^K%", "W\u0014úÍµ\\´ñ»aU\u0010"), Decode("", "\u0086SAB$!0ª|¼T3"), Decode("fsC", "´\u00860ª(Éøê¤Û\u001A"));
            else
                imageFilter = new FileDialogFilter(Decode("ÔÉÊÕÜ³", "Ü<\u0090óh\u00A0s\u008B"), Decode(";6uVJ", "\u0093\t\u009BØV0"), Decode("èçº§»\u0082", "ó1m0ªîÐ"), Decode("`\u007F(1\u0001", ""));
            imageDialog.Filters.Add(imageFilter);
            imageDialog.ActiveFilter = imageFilter;

            string selectedFile = null;
            if (imageDialog.Run())
            {
                selectedFile = imageDialog.FileName;
            }
            if (string.IsNullOrEmpty(selectedFile))
                return false;
            _currentImage = selectedFile;
            OnSettingChanged(BrainSettingKey.BackgroundImage);

            DesktopApp.Preferences.LastImageFolder = Directory.GetParent(imageDialog.FileName).FullName;
            return true;
        }

        /// <summary>
        /// When the remembered last image folder is unset or no longer exists, sets the
        /// preferences' ImageFolder to the user's Desktop.
        /// </summary>
        public static void EnsureImageFolder()
        {
            if (string.IsNullOrEmpty(DesktopApp.Preferences.LastImageFolder) || !Directory.Exists(DesktopApp.Preferences.LastImageFolder))
            {
                DesktopApp.Preferences.ImageFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
        }

        /// <summary>
        /// Builds the whole widget tree. In Full mode this includes the bottom button row, the
        /// colours tab (a scroll view around _container) and the general tab (image options, font,
        /// reset). Call order matters: _imageCheckBox must exist before FillColors, because
        /// FillColors reads its State.
        /// </summary>
        void BuildLayout()
        {
            Title = Localization.GetString(DecodeText("ÝÉÆÂÚÛí\u0088£¹¶\u0088¹\u009C\u009Eno?LvRAQ", ""), 0, false);

            Width = _mode == ThemeChooserMode.ListOnly ? 200 : 520;
            Height = _mode == ThemeChooserMode.ListOnly ? 225 : 340;

            Padding = 0;

            var main_vbox = new VBox();
            Content = main_vbox;

            var hbox_top = new HBox();
            hbox_top.MarginBottom = 0;
            main_vbox.PackStart(hbox_top);

            var box_right = new VBox();
            box_right.WidthRequest = 170;
            box_right.Margin = 15;
            box_right.MarginBottom = 0;
            box_right.MarginRight = 0;
            box_right.HeightRequest = _mode == ThemeChooserMode.ListOnly ? (Platform.IsMac ? 220 : 190) : 270;

            hbox_top.PackStart(box_right);
            var label2 = new CustomLabel(_mode == ThemeChooserMode.ListOnly ? Localization.GetString(DecodeText("", "¯þDZY\t"), 0, false) : Localization.GetString(DecodeText("", "\u0096\"ÓA\u009B¡\u0099A-#S¿àý\u000B"), 0, false));
            box_right.PackStart(label2);

            _buttonListBox = new CustomListBox();
            _buttonListBox.HorizontalScrollPolicy = ScrollPolicy.Never;
            _buttonListBox.SelectionMode = SelectionMode.Single;
            // Every list selection change, by the user or the code, goes through row_selected.
            _buttonListBox.SelectionChanged += (object sender, EventArgs e) =>
            {
                row_selected(_buttonListBox.SelectedRow);
            };
            box_right.PackStart(_buttonListBox, true);
            _buttonListBox.SetFocus();

            // ListOnly stops here, so every later field stays null.
            if (_mode == ThemeChooserMode.ListOnly)
                return;

            HBox box_bottom = new HBox();
            box_bottom.MarginLeft = 8;
            box_bottom.MarginRight = 8;
            if (Platform.IsWindows)
                box_bottom.Margin = 15;

            _buttonSaveAs = new CustomButton(Localization.GetString(DecodeText("F`q{qB\u0002qH !!\u00025\u0001\u0006\u0017WÓæøðÞÖÞÅ×Ñ", ""), 0, false));

            _buttonRename = new CustomButton(Localization.GetString(DecodeText("«\u009F\u009Cict4cZN_S\u0010#74\u0005I<\u0010\u0012âçôÚêÒÙÛÕ", "ªP\u000Fåï[H¨)\u0080æú"), 0, false));

            _buttonDelete = new CustomButton(Localization.GetString(DecodeText("", "çMB³Ã¡9æ?"), 0, false));

            _buttonExport = new CustomButton(Localization.GetString(DecodeText("!\u001F\u0005\u000C\u0010è£ÑãÒÆÂÃ", ""), 0, false));

            _buttonImport = new CustomButton(Localization.GetString(DecodeText("", ""), 0, false));

            box_bottom.PackStart(_buttonSaveAs, false);
            box_bottom.PackStart(_buttonRename, false);
            box_bottom.PackStart(_buttonDelete, false);
            box_bottom.PackEnd(_buttonExport, false);
            box_bottom.PackEnd(_buttonImport, false);

            // Rename and Delete start hidden until UpdateButtons sees a saved theme. Save As
            // starts visible.
            _buttonRename.Visible = false;
            _buttonDelete.Visible = false;
            _buttonExport.Visible = true;
            _buttonImport.Visible = true;

            main_vbox.PackEnd(box_bottom, true);

            _buttonSaveAs.Clicked += OnSaveAs;
            _buttonRename.Clicked += OnRename;
            _buttonDelete.Clicked += OnDelete;
            _buttonImport.Clicked += OnImport;
            _buttonExport.Clicked += OnExport;

            VBox box_right2 = new VBox();
            hbox_top.PackStart(box_right2);
            box_right2.WidthRequest = 320;

            _tabView = new TabView();
            box_right2.PackStart(_tabView, true);
            _tabView.ShowBorder = true;
            _tabView.Margin = 15;
            _tabView.MarginBottom = 0;

            ScrollView scrollView = new CustomScrollView()
            {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Never,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                BackgroundColor = Palette.RowBackground,
                CanGetFocus = false
            };

            _container = new VBox() { Spacing = 0 };
            scrollView.Content = _container;

            VBox vbox = new VBox()
            {
                BackgroundColor = Palette.TabBackground
            };
            vbox.PackStart(scrollView, true, true);

            _colorsTab = _tabView.AddTab(Localization.GetString(DecodeText("hZ[-'(x\u001F\u0016\n\u001B\u0017Ôïëøù\u008DéÞÔÐ´¾", ""), 0, false), vbox);

            VBox box_right21 = new VBox()
            {
                BackgroundColor = Palette.PanelBackground,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                Spacing = Platform.IsMac ? 3 : 6
            };

            var box_right2_vbox = new VBox()
            {
                BackgroundColor = Palette.TabBackground,
                WidthRequest = 240
            };
            box_right2_vbox.PackStart(box_right21, true, true);

            _generalTab = _tabView.AddTab(Localization.GetString(DecodeText("", "qØ¬cË"), 0, false), box_right2_vbox);

            Label label3 = new CustomLabel(Localization.GetString(DecodeText("", ""), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            label3.Font = label3.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            box_right21.PackStart(label3);

            var box_right34 = new HBox();
            box_right21.PackStart(box_right34);

            var box_right4 = new VBox();
            box_right34.PackStart(box_right4);
            _imageCheckBox = new CustomCheckBox() { MarginLeft = 30, MarginTop = 4, MarginBottom = 4, MarginRight = 10, WidthRequest = 100 };
            _imageCheckBox.Label = Localization.GetString(DecodeText("", "ôX\u0016é6j·|\u00022[è\u0015"), 0, false);
            box_right4.PackStart(_imageCheckBox);

            _buttonChooseImage = new CustomButton(Localization.GetString(DecodeText("0\u0012ãåÿð°çÞÒÓ¯\u009C§³°\u0081Å¥\u0098md\u007FwmAY", "Þ\rO9¸\u0098d"), 1, false));
            box_right34.PackStart(_buttonChooseImage);

            _imageOptionsBox = new VBox();
            box_right21.PackStart(_imageOptionsBox);

            _buttonCopyImage = new CustomButton(Localization.GetString(DecodeText("", ""), 0, false)) { MarginRight = 90, MarginLeft = 30 };
            _imageOptionsBox.PackStart(_buttonCopyImage);

            HBox row;
            // Both alignment combos get three entries, addressed as indexes 0, 1 and 2 by
            // RefreshSettings and OnSettingChanged. The order of these Add calls must match that
            // mapping.
            AddComboRow(DecodeText("", "snÛ\u008Dèó4\u0014ë"), 100, 100, out row, out comboBoxHorizontal);
            comboBoxHorizontal.Items.Add(Localization.GetString(DecodeText("", ""), 0, false));
            comboBoxHorizontal.Items.Add(Localization.GetString(DecodeText("", ""), 0, false));
            comboBoxHorizontal.Items.Add(Localization.GetString(DecodeText("", "\u0080©SÜ\u008F"), 0, false));
            _imageOptionsBox.PackStart(row);

            AddComboRow(DecodeText("\u00A0\u0082\u0093\u0095no!ToEB\\m(\"#0r5\u000F\u0003\u000C\u0016åìø", ""), 100, 100, out row, out comboBoxVertical);
            comboBoxVertical.Items.Add(Localization.GetString(DecodeText("æÀÑÛÑ¢â\u0091¨\u0080\u0081\u0081¢\u0095`av4uG_", "\u009D\tÜ\u001FÄQê"), 0, false));
            comboBoxVertical.Items.Add(Localization.GetString(DecodeText("", ""), 0, false));
            comboBoxVertical.Items.Add(Localization.GetString(DecodeText("", ""), 0, false));
            _imageOptionsBox.PackStart(row);

            // Fills the colour rows for the first time. RefreshSettings rebuilds them after every
            // change.
            FillColors();

            AddComboRow(DecodeText("õÑÞª¢³õ\u00A0\u009B\u0091\u009E\u0090ReqvG\u0007vXP1", "\u008Aªì\u008FcMÈP"), 50, 200, out row, out comboBoxFont);
            row.MarginTop = 10;
            // Items are added in _fontNames order, so a font's index in the list equals its combo
            // index.
            if (_fontNames != null)
            {
                foreach (string fontName in _fontNames)
                {
                    comboBoxFont.Items.Add(fontName);
                }
            }
            box_right21.PackStart(row);

            Label label4 = new CustomLabel(Localization.GetString(DecodeText("ÿ«¨¼¸¹Ë®\u0081\u009BkgD\u007F{HI\u001Dt.<*%", "ôVÊ¥\u008D4\u0080P"), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            label4.Font = label4.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            box_right21.PackStart(label4);

            var buttonReset = new CustomButton(Localization.GetString(DecodeText("üÖ§¡»¼Ì«\u0082\u0096\u0097hY|~OL\u001ErZ,8\u001D5\u0015\r\u001C%\týç÷", "\nV¾\u0099âð+\u0098"), 0, false)) { MarginLeft = 30, MarginRight = 100 };
            box_right21.PackStart(buttonReset);

            // After confirmation, OnSettingChanged(Theme) writes no setting and only runs its
            // save-or-list-again step.
            buttonReset.Clicked += (object sender, EventArgs e) =>
            {
                if (ResetDialog.Confirm())
                {
                    OnSettingChanged(BrainSettingKey.Theme);
                }
            };

            _tabView.SelectTab(_colorsTab);
        }

        /// <summary>
        /// Builds a row indented by 30 with a label of fixed width (looked up through Localization
        /// with labelKey) and a combo of fixed width. The caller packs the row and fills the combo.
        /// </summary>
        private void AddComboRow(string labelKey, int labelWidth, int comboWidth, out HBox row, out ComboBox comboBox)
        {
            row = new HBox() { MarginLeft = 30 };
            row.PackStart(new CustomLabel(Localization.GetString(labelKey, 0, false)) { WidthRequest = labelWidth });
            comboBox = new CustomComboBox() { WidthRequest = comboWidth };
            row.PackStart(comboBox);
        }

        /// <summary>
        /// Places the window 20 units from the left edge and 20 units plus a platform offset above
        /// the bottom of the screen that holds the active main window. For example, with bounds
        /// X=0, Bottom=1080 and Height=340 on Windows: x=20, y=1080−340−20−50=670; on macOS y=640.
        /// </summary>
        public void PlaceAtBottomLeft()
        {
            Rectangle bounds = DesktopApp.Platform.GetScreenBounds(MainWindow.Active.Frame);
            double x = bounds.X + 20;
            double y = bounds.Bottom - Height - 20 - (Platform.IsMac ? 80 : 50);
            Location = new Point(x, y);
        }

        /// <summary>
        /// Each click replaces any open picker with a new one seeded with the key's current and
        /// default colours. Live changes update the swatch and call OnSettingChanged for that key.
        /// The row is highlighted until the picker is disposed.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateColorClickHandler(ColorSwatch swatch, BrainSettingKey key)
        {
            return (object sender, ButtonEventArgs e) =>
            {
                if (_colorPicker != null)
                {
                    _colorPicker.Dispose();
                }
                _colorPicker = new ColorPickerWindow(swatch, _theme.Colors.GetColor(key), _defaultColors.GetColor(key), false, 0, -8);
                _colorPicker.ColorChanged += () =>
                {
                    // Only a picker with a value is forwarded, which OnSettingChanged's colour
                    // branches depend on.
                    if (_colorPicker.SelectedColor.HasValue)
                    {
                        swatch.Color = GuiHelper.ToXwtColor(_colorPicker.SelectedColor.Value);
                        swatch.QueueDraw();
                        OnSettingChanged(key);
                    }
                };
                HBox rowBox = (HBox)swatch.Parent;
                Xwt.Drawing.Color oldBackground = rowBox.BackgroundColor;
                rowBox.BackgroundColor = Palette.Highlight;
                // The row background captured before highlighting is restored when this picker is
                // disposed, including when a later click disposes it.
                _colorPicker.Disposed += (object s, EventArgs args) =>
                {
                    rowBox.BackgroundColor = oldBackground;
                };
                _colorPicker.Show();
            };
        }

        /// <summary>
        /// Rebuilds one row per Theme.ColorKeys entry, alternating row backgrounds on even and odd
        /// indexes and framing the rows with two spacers. Each label's resource key is a decoded
        /// prefix followed by the enum name.
        /// </summary>
        private void FillColors()
        {
            WidgetHelper.ClearBox(_container);
            _container.PackStart(new Spacer(2));
            int index = 0;
            foreach (BrainSettingKey key in Theme.ColorKeys)
            {
                HBox row = new HBox() { BackgroundColor = index % 2 == 0 ? Palette.RowBackground : Palette.AlternateRowBackground };
                Label label = new CustomLabel(Localization.GetString(DecodeText("ßËÈÜØÙë\u008F¼¶\u008E\u009AÁ", "") + key.ToString(), 0, false)) { WidthRequest = 255, MarginLeft = 5 };
                row.PackStart(label);
                ColorSwatch swatch = new ColorSwatch(GuiHelper.ToXwtColor(_theme.Colors.GetColor(key)), 6, 6, 8);
                swatch.HeightRequest = 14;
                swatch.WidthRequest = 12;
                // While the image checkbox is on, the two background colour swatches are drawn
                // crossed.
                if ((key == BrainSettingKey.BackgroundColor || key == BrainSettingKey.BackgroundGradientColor) && _imageCheckBox.State == CheckBoxState.On)
                {
                    swatch.Crossed = true;
                }
                else
                {
                    swatch.Crossed = false;
                }
                row.PackStart(swatch);
                // On macOS the swatch and label get their own handlers as well as the row.
                row.ButtonReleased += CreateColorClickHandler(swatch, key);
                if (Platform.IsMac)
                {
                    swatch.ButtonReleased += CreateColorClickHandler(swatch, key);
                    label.ButtonReleased += CreateColorClickHandler(swatch, key);
                }
                _container.PackStart(row);
                index++;
            }
            _container.PackStart(new Spacer(2));
        }

        /// <summary>
        /// Same XOR scheme as Decode: mask (seed + 7·i) mod 255, with seed the sum of the first
        /// four key characters. It is used for resource keys in BuildLayout and FillColors.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
