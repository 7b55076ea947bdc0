/*
 * Builds and runs a settings window for a brain's display: a theme list on the left and, in the
 * full variant, a pane with a color list and general options for the background image, its
 * position and the font. Selecting a row applies that theme and reloads the controls from the
 * brain's display settings. Editing a control goes through SaveSettingValue, which writes the
 * value to the brain, calls BrainTheme.NotifySettingsChanged, and then either stores the settings
 * in an unsaved selected theme or rebuilds the theme list. The _isLoadingSettingValues flag stops
 * combo-box events raised while LoadSettingValues fills the controls from being saved back. The
 * _skipNextApply flag stops the first selection after construction from reapplying the theme. In
 * the SelectingTheme variant only the list is built, so the settings widgets and footer buttons
 * are never created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Settings;
using WelreLio.Drawing;
using WelreLio.Engine;
using WelreLio.Gui.WindowFoundation;

namespace WelreLio.Gui
{
    /// <summary>
    /// Window for picking and managing themes and editing display options; OptionsDialogType
    /// decides how much of it InitOptionsWindow builds.
    /// </summary>
    public class OptionsDialog : XBasedWindow
    {
        /// <summary>
        /// Full builds the list, footer buttons and settings pane at 520x340; SelectingTheme builds
        /// only the labelled list at 200x225.
        /// </summary>
        public enum OptionsDialogType
        {
            Full = 0,
            SelectingTheme = 1
        }

        /// <summary>
        /// One logger shared by every instance, named with the text Unscramble yields for the given
        /// pair.
        /// </summary>
        private static readonly ILogger Log = Logger.CreateLogger(Unscramble("ÅðúäßÕÒ¬ç\u0094²\u00AD\u008E\u0098\u009C\u008A,KbvwKx[_,-\u000B?<\u0008\u0004\u0015", "\u009Fú\tír\u0090"));

        /// <summary>
        /// Set once in the constructor; InitOptionsWindow and SelectTheme read it to decide whether
        /// the settings part exists and is refreshed.
        /// </summary>
        private OptionsDialogType _dialogType;
        /// <summary>
        /// Popup open for one color row, if any; a click on another row disposes it before opening
        /// a new one, and SaveSettingValue reads its value for color keys.
        /// </summary>
        private ColorPopup _colorPopup;
        private IBrain _brain;
        /// <summary>
        /// Fresh ColorTable built only in the Full variant; each ColorPopup gets its entry for the
        /// key as the default color.
        /// </summary>
        private DisplaySettings.ColorTable _defaultColors;
        /// <summary>
        /// Re-read from the brain's Display.Settings after each theme selection, so later reads and
        /// writes use the object the brain holds after Apply.
        /// </summary>
        private DisplaySettings _displaySettings;
        /// <summary>
        /// Background image path chosen by the user or reported by the brain; null or empty means
        /// no image is set.
        /// </summary>
        private string _backgroundImagePath;
        /// <summary>
        /// Raised just before the first LoadThemeList, so the first SelectTheme call shows the
        /// active theme without calling Apply on it.
        /// </summary>
        private bool _skipNextApply;
        /// <summary>
        /// Saved theme that was selected when a setting changed; NewButtonOnClicked offers to save
        /// the changes into it instead of creating a new theme.
        /// </summary>
        private BrainTheme _modifiedTheme;
        /// <summary>
        /// Theme handled by the last SelectTheme call; selecting the same theme again skips Apply.
        /// </summary>
        private BrainTheme _lastAppliedTheme;
        /// <summary>
        /// True while LoadSettingValues writes into the controls, so the combo-box handlers do not
        /// save those values back.
        /// </summary>
        private bool _isLoadingSettingValues;
        /// <summary>
        /// Last real row given to SelectTheme; starts at 0, and an empty selection (-1) is turned
        /// back into this row.
        /// </summary>
        private int _lastSelectedIndex;
        /// <summary>
        /// Row of the selected theme found while the window was still hidden; OnShown selects it
        /// once the window is visible.
        /// </summary>
        private int _initialListSelection;
        private VBox _colorListBox;
        private Button _backgroundImageBrowseButton;
        private CheckBox _backgroundImageCheckBox;
        private VBox _backgroundImageOptionsBox;
        private ComboBox _fontComboBox;
        private ComboBox _horizontalPositionComboBox;
        private ComboBox _verticalPositionComboBox;
        private Button _newButton;
        private Button _renameButton;
        private Button _deleteButton;
        private Button _exportButton;
        private Button _importButton;
        private Button _openBackgroundImageButton;
        private ListBox _themeListBox;
        private SettingsPane _settingsPane;
        private SettingsSection _colorsSection;
        private SettingsSection _generalSection;
        /// <summary>
        /// Font names offered by the font combo box, in the same order as its first items; filled
        /// only in the Full variant.
        /// </summary>
        private List<string> _fontNames = new List<string>();

        /// <summary>
        /// Order matters here: fields read by InitOptionsWindow are set first, widgets exist before
        /// LoadThemeList fills the list, and the handlers are attached before LoadSettingValues
        /// sets the controls under the loading flag.
        /// </summary>
        public OptionsDialog(IBrain brain, OptionsDialogType dialogType, BrainTheme theme = null)
        {
            Log.Trace(LogMessage.Format(Unscramble("PcwtE\u0007j\\]/%6x6\u0015M\u001B\u000Bççõó°", ""), Array.Empty<object>()), 42);
            _brain = brain;
            _dialogType = dialogType;
            // Brain-specific state is read only in the Full variant, and the cast requires the
            // given brain to be a Brain.
            if (dialogType == OptionsDialogType.Full)
            {
                _displaySettings = ((Brain)brain).Display.Settings;
                _backgroundImagePath = ((Brain)brain).GetBackgroundImagePath(false);
                _defaultColors = new DisplaySettings.ColorTable();
                LoadFontNames();
            }

            // InitOptionsWindow reads _dialogType and _fontNames, so both must already be set.
            InitOptionsWindow();
            // Without an explicit theme, the list is built around the current theme.
            if (theme == null)
            {
                theme = BrainTheme.GetCurrent();
            }

            // Consumed by the first SelectTheme call, so the selection caused by loading the list
            // does not reapply the active theme.
            _skipNextApply = true;
            LoadThemeList(theme);
            // LoadSettingValues raises _isLoadingSettingValues, so the combo-box events it causes
            // after the handlers are attached are not saved.
            if (dialogType == OptionsDialogType.Full)
            {
                AttachSettingHandlers();
                LoadSettingValues();
            }
        }

        /// <summary>
        /// Joins the desktop's fonts with those FontChecker reports, removes duplicates and sorts
        /// with the default string comparer; for example {"B","A"} and {"A","C"} give
        /// {"A","B","C"}.
        /// </summary>
        private void LoadFontNames()
        {
            string[] fontNames = HelperMethods.Desktop.GetFontNames();
            _fontNames.AddRange(fontNames);
            _fontNames.AddRange(Ixlerio.Fonts.FontChecker.GetFontNames());
            _fontNames = _fontNames.Distinct().ToList();
            _fontNames.Sort();
        }

        /// <summary>
        /// Wires the general-section controls to SaveSettingValue; every combo-box handler checks
        /// _isLoadingSettingValues first.
        /// </summary>
        private void AttachSettingHandlers()
        {
            _backgroundImageBrowseButton.Clicked += (_, __) =>
            {
                SelectBackgroundImage();
            };
            // Turning the box on opens the file picker, and a cancelled pick turns the box back
            // off, so it is On only after an image was chosen. Turning it off hides the image
            // controls, drops the path and saves, which clears the image because the path is null.
            _backgroundImageCheckBox.Clicked += (_, __) =>
            {
                if (_backgroundImageCheckBox.State == CheckBoxState.On)
                {
                    if (SelectBackgroundImage())
                    {
                        _backgroundImageBrowseButton.Visible = true;
                        _backgroundImageOptionsBox.Visible = true;
                        return;
                    }

                    _backgroundImageCheckBox.State = CheckBoxState.Off;
                    return;
                }

                _backgroundImageBrowseButton.Visible = false;
                _backgroundImageOptionsBox.Visible = false;
                _backgroundImagePath = null;
                SaveSettingValue(BrainSettingKey.BackgroundImage);
            };
            _fontComboBox.SelectionChanged += (_, __) =>
            {
                if (!_isLoadingSettingValues)
                {
                    SaveSettingValue(BrainSettingKey.FontName);
                }
            };
            // Both position combos save the same key; SaveSettingValue combines their two indices
            // into one ImagePosition.
            _horizontalPositionComboBox.SelectionChanged += (_, __) =>
            {
                if (!_isLoadingSettingValues)
                {
                    SaveSettingValue(BrainSettingKey.BackgroundImagePosition);
                }
            };
            _verticalPositionComboBox.SelectionChanged += (_, __) =>
            {
                if (!_isLoadingSettingValues)
                {
                    SaveSettingValue(BrainSettingKey.BackgroundImagePosition);
                }
            };
            // Uses the path the brain reports now rather than _backgroundImagePath, opens it only
            // if the file exists, and then queues a FileOpened notification on the brain's pending
            // list.
            _openBackgroundImageButton.Clicked += (_, __) =>
            {
                string imagePath = ((Brain)_brain).GetBackgroundImagePath(false);
                if (File.Exists(imagePath))
                {
                    HelperMethods.Desktop.OpenFile(imagePath);
                    BrainNotification notification = BrainNotification.Create(
                        Localization.GetText(Unscramble("\u0086\u00A0±»±\u0082Â±\u0088c`~Cv@AV\u0014\u0016)#:-\u0005\u001B\u0017\u000BÃèþüùÇ", "<\u000EÊ\u00AD©â+7n"), 0, false),
                        ((Brain)_brain).Id,
                        ((Brain)_brain).Owner.UserId,
                        BrainNotification.NotificationKind.FileOpened,
                        NotificationOrigin.Local);
                    ((Brain)_brain).Notifications.Pending.Add(notification);
                }
            };
        }

        /// <summary>
        /// Rebuilds the list from BrainTheme.GetAll(theme) and selects the row whose theme reports
        /// IsSelected. When the window is visible that row is selected at once; while hidden, as
        /// during construction, the index is kept in _initialListSelection for OnShown. If no
        /// themes come back, the old rows stay, a warning is logged and the window is closed from a
        /// callback run after 100 ms rather than inside this call.
        /// </summary>
        private void LoadThemeList(BrainTheme theme)
        {
            int? selectedIndex = null;
            BrainTheme[] themes = BrainTheme.GetAll(theme);
            if (themes.Length == 0)
            {
                XwtHelpers.TimeoutInvoke(100, () =>
                {
                    Log.Warning(LogMessage.Format(Unscramble("Mtr\u0004^\u0011_Z2m 3\u0007I\u0004\u001F\u001BèéàºÍÁÜÂ\u0093ä\u0088¾¶\u0093\u008E\u0080\u0092Üpcw9DNOYS$d", "¯\u0015'\"gÚU\u0096"), Array.Empty<object>()), 131);
                    Close();
                    return false;
                });
            }
            else
            {
                // Each theme is added as the row's value with its Name as the shown text, so row
                // index and theme index stay equal.
                _themeListBox.Items.Clear();
                for (int index = 0; index < themes.Length; index++)
                {
                    BrainTheme currentTheme = themes[index];
                    _themeListBox.Items.Add(currentTheme, currentTheme.Name);
                    if (currentTheme.IsSelected)
                    {
                        if (Visible)
                        {
                            selectedIndex = index;
                        }
                        else
                        {
                            _initialListSelection = index;
                        }
                    }
                }
            }

            // When several themes report IsSelected, the last one found is the row selected.
            if (selectedIndex.HasValue)
            {
                _themeListBox.SelectRow(selectedIndex.Value);
            }
        }

        /// <summary>
        /// Switches the pane to the general section; callable only when the dialog was built as
        /// Full, since _settingsPane exists only then.
        /// </summary>
        public void ShowGeneralSettings()
        {
            _settingsPane.ShowSection(_generalSection);
        }

        /// <summary>
        /// Switches the pane to the colors section, with the same Full-only rule as
        /// ShowGeneralSettings.
        /// </summary>
        public void ShowColorSettings()
        {
            _settingsPane.ShowSection(_colorsSection);
        }

        /// <summary>
        /// Each char is XORed with (seed + 7 * index) % 255, where seed is the sum of the key's
        /// first four chars; the % is applied before the ^. With a seed of 300, positions 0, 1 and
        /// 2 use masks 45, 52 and 59. Masks stay below 255, so only the low byte of each char
        /// changes, and running the output through again with the same key gives back the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }

        /// <summary>
        /// Refreshes every settings control from the brain and _displaySettings while
        /// _isLoadingSettingValues is raised. The color list is rebuilt, so the swatches show the
        /// new colors and the crossed-out state for the current checkbox.
        /// </summary>
        private void LoadSettingValues()
        {
            _isLoadingSettingValues = true;
            WidgetHelper.ClearAndDispose(_colorListBox);
            SetupColorList();
            // The brain's answer replaces whatever path the dialog held, and the checkbox and
            // image controls follow it.
            _backgroundImagePath = ((Brain)_brain).GetBackgroundImagePath(false);
            if (string.IsNullOrEmpty(_backgroundImagePath))
            {
                _backgroundImageCheckBox.State = CheckBoxState.Off;
                _backgroundImageBrowseButton.Visible = false;
                _backgroundImageOptionsBox.Visible = false;
            }
            else
            {
                _backgroundImageCheckBox.State = CheckBoxState.On;
                _backgroundImageBrowseButton.Visible = true;
                _backgroundImageOptionsBox.Visible = true;
            }

            // The font is matched first against _fontNames, whose order equals the combo's first
            // items, then against the combo items, which can hold a name appended by an earlier
            // call. If both fail, the current font name is appended and index _fontNames.Count is
            // selected. For example, with three fonts and a setting of "X" that is not among them,
            // "X" becomes item 3 and index 3 is selected.
            int newFontIndex = -1;
            _fontComboBox.SelectedIndex = -1;
            if (_fontNames != null)
            {
                newFontIndex = _fontNames.Count;
                for (int index = 0; index < _fontNames.Count; index++)
                {
                    if (_fontNames[index].Equals(_displaySettings.FontName))
                    {
                        _fontComboBox.SelectedIndex = index;
                        break;
                    }
                }

                if (_fontComboBox.SelectedIndex == -1 && _fontComboBox.Items != null)
                {
                    for (int index = 0; index < _fontComboBox.Items.Count; index++)
                    {
                        if (_fontComboBox.Items[index].Equals(_displaySettings.FontName))
                        {
                            _fontComboBox.SelectedIndex = index;
                            break;
                        }
                    }
                }

                if (_fontComboBox.SelectedIndex == -1)
                {
                    _fontComboBox.Items.Add(_displaySettings.FontName);
                    _fontComboBox.SelectedIndex = newFontIndex;
                }
            }

            // The horizontal combo gets the column of the position: 0 for the left three, 1 for
            // the middle three (Top, Center, Bottom), 2 for the right three; any other value
            // leaves the combo as it was.
            switch (_displaySettings.BackgroundImagePosition)
            {
                case ImagePosition.TopLeft:
                case ImagePosition.Left:
                case ImagePosition.BottomLeft:
                    _horizontalPositionComboBox.SelectedIndex = 0;
                    break;
                case ImagePosition.Center:
                case ImagePosition.Top:
                case ImagePosition.Bottom:
                    _horizontalPositionComboBox.SelectedIndex = 1;
                    break;
                case ImagePosition.TopRight:
                case ImagePosition.Right:
                case ImagePosition.BottomRight:
                    _horizontalPositionComboBox.SelectedIndex = 2;
                    break;
            }

            // The vertical combo gets the row of the position: 0 for the top three, 1 for Left,
            // Center and Right, 2 for the bottom three. For example, BottomLeft gives horizontal 0
            // and vertical 2.
            switch (_displaySettings.BackgroundImagePosition)
            {
                case ImagePosition.TopLeft:
                case ImagePosition.Top:
                case ImagePosition.TopRight:
                    _verticalPositionComboBox.SelectedIndex = 0;
                    break;
                case ImagePosition.Center:
                case ImagePosition.Left:
                case ImagePosition.Right:
                    _verticalPositionComboBox.SelectedIndex = 1;
                    break;
                case ImagePosition.BottomLeft:
                case ImagePosition.Bottom:
                case ImagePosition.BottomRight:
                    _verticalPositionComboBox.SelectedIndex = 2;
                    break;
            }

            _isLoadingSettingValues = false;
        }

        /// <summary>
        /// Writes the value for key from its control to the brain and to _displaySettings, then
        /// calls NotifySettingsChanged with flags that differ per key. An exception in that step is
        /// logged with the key's description and message and not rethrown, and the theme step below
        /// still runs. That step saves the settings into the selected theme if it is unsaved;
        /// otherwise it records that theme as _modifiedTheme and rebuilds the list around the
        /// current theme.
        /// </summary>
        private void SaveSettingValue(BrainSettingKey key)
        {
            BrainTheme selectedTheme;
            try
            {
                switch (key)
                {
                    // The image is set only when the path names an existing file, otherwise it is
                    // cleared; the controls are then reloaded to match.
                    case BrainSettingKey.BackgroundImage:
                        if (_backgroundImagePath != null && File.Exists(_backgroundImagePath))
                        {
                            ((Brain)_brain).SetBackgroundImage(_backgroundImagePath);
                        }
                        else
                        {
                            ((Brain)_brain).ClearBackgroundImage();
                        }

                        BrainTheme.NotifySettingsChanged(true, false);
                        LoadSettingValues();
                        break;
                    case BrainSettingKey.FontName:
                        // SelectedItem is cast to string because the font combo holds only
                        // strings.
                        _displaySettings.FontName = (string)_fontComboBox.SelectedItem;
                        ((Brain)_brain).SaveSetting(BrainSettingKey.FontName, _displaySettings.FontName);
                        BrainTheme.NotifySettingsChanged(false, false);
                        break;
                    case BrainSettingKey.BackgroundImagePosition:
                        // The horizontal index is the column (0 left, 1 middle, 2 right) and the
                        // vertical index is the row (0 top, 1 middle, 2 bottom); for example 2 and
                        // 1 give Right, and 1 and 1 give Center. Any index other than 0 or 1,
                        // including -1, falls to the right column or bottom row.
                        ImagePosition position;
                        if (_horizontalPositionComboBox.SelectedIndex == 0)
                        {
                            if (_verticalPositionComboBox.SelectedIndex == 0)
                            {
                                position = ImagePosition.TopLeft;
                            }
                            else if (_verticalPositionComboBox.SelectedIndex == 1)
                            {
                                position = ImagePosition.Left;
                            }
                            else
                            {
                                position = ImagePosition.BottomLeft;
                            }
                        }
                        else if (_horizontalPositionComboBox.SelectedIndex == 1)
                        {
                            if (_verticalPositionComboBox.SelectedIndex == 0)
                            {
                                position = ImagePosition.Top;
                            }
                            else if (_verticalPositionComboBox.SelectedIndex == 1)
                            {
                                position = ImagePosition.Center;
                            }
                            else
                            {
                                position = ImagePosition.Bottom;
                            }
                        }
                        else if (_verticalPositionComboBox.SelectedIndex == 0)
                        {
                            position = ImagePosition.TopRight;
                        }
                        else if (_verticalPositionComboBox.SelectedIndex == 1)
                        {
                            position = ImagePosition.Right;
                        }
                        else
                        {
                            position = ImagePosition.BottomRight;
                        }

                        _displaySettings.BackgroundImagePosition = position;
                        ((Brain)_brain).SaveSetting(BrainSettingKey.BackgroundImagePosition, _displaySettings.BackgroundImagePosition.ToString());
                        BrainTheme.NotifySettingsChanged(true, false);
                        break;
                    // Choosing a background color turns the image off: the checkbox goes Off, the
                    // image is cleared, and the color is stored as its UInt32 value in decimal.
                    // The reload then stops the background swatches from being crossed out.
                    case BrainSettingKey.BackgroundColor:
                    case BrainSettingKey.BackgroundGradientColor:
                        _backgroundImageCheckBox.State = CheckBoxState.Off;
                        ((Brain)_brain).ClearBackgroundImage();
                        ((Brain)_brain).SaveSetting(key, _colorPopup.Value.Value.ToUInt32().ToString());
                        _displaySettings.Colors.Set(key, _colorPopup.Value.Value);
                        BrainTheme.NotifySettingsChanged(true, true);
                        LoadSettingValues();
                        break;
                    // FontOptions writes nothing here; only the theme step below runs.
                    case BrainSettingKey.FontOptions:
                        break;
                    // Any other key is a color key from ColorKeys, read from the open popup.
                    // ColorChanged calls this only after checking that the popup has a value.
                    default:
                        ((Brain)_brain).SaveSetting(key, _colorPopup.Value.Value.ToUInt32().ToString());
                        _displaySettings.Colors.Set(key, _colorPopup.Value.Value);
                        BrainTheme.NotifySettingsChanged(false, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogMessage.Format(Unscramble("ÌÐÃÏÁÕ\u00AD\u00ADñ¬·\u0083Í\u0087\u009Ew~xvx\u0006FQBb2`*~\u0003\u001E\u001C\u0017¡üçó½ðÃ×Ô¥\u0083§´°\u008C\u008DÑ\u009Eanbpx\r\n|]L5,3>XI\u000BF\u0003«", "»³ÛN\u000Bs"),
                    new object[] { EnumHelper.GetDescription(key).ToString(), ex.Message }), 320);
            }

            // The theme the change belongs to is the one selected in the list.
            selectedTheme = (BrainTheme)_themeListBox.Items[_themeListBox.SelectedRow];
            // An unsaved theme takes the change directly and the list is left as it is.
            if (selectedTheme.IsUnsaved)
            {
                selectedTheme.SaveCurrentSettings();
                return;
            }

            // A saved theme is not overwritten here; it is kept in _modifiedTheme for the New
            // button, and the list is rebuilt from BrainTheme.GetCurrent().
            BrainTheme currentTheme = BrainTheme.GetCurrent();
            _modifiedTheme = selectedTheme;
            LoadThemeList(currentTheme);
        }

        /// <summary>
        /// An unsaved theme can only be saved as new; a saved theme can be renamed or deleted but
        /// not created again. Export and Import are not touched.
        /// </summary>
        private void UpdateThemeButtons(BrainTheme theme)
        {
            if (theme.IsUnsaved)
            {
                _newButton.Visible = true;
                _renameButton.Visible = false;
                _deleteButton.Visible = false;
                return;
            }

            _newButton.Visible = false;
            _renameButton.Visible = true;
            _deleteButton.Visible = true;
        }

        /// <summary>
        /// Handles a list selection change. An empty list does nothing, and an empty selection
        /// reselects the last row instead. Otherwise the theme is applied unless this is the first
        /// call or it is the theme handled last. Then _displaySettings is re-read, the Full
        /// controls and buttons are refreshed, the list scrolls to the row, and a saved theme
        /// stores the current settings.
        /// </summary>
        private void SelectTheme(int row)
        {
            if (_themeListBox.DataSource.RowCount == 0 || _themeListBox.Items.Count == 0)
            {
                return;
            }

            if (row == -1 && _lastSelectedIndex != -1)
            {
                _themeListBox.SelectRow(_lastSelectedIndex);
                return;
            }

            _lastSelectedIndex = row;
            BrainTheme theme = (BrainTheme)_themeListBox.Items[row];
            // The first call only consumes the flag, so the theme selected at construction is
            // shown without Apply.
            if (_skipNextApply)
            {
                _skipNextApply = false;
            }
            else if (_lastAppliedTheme != theme)
            {
                theme.Apply();
            }

            // Re-read after Apply so the controls and later saves use the brain's current settings
            // object.
            _displaySettings = ((Brain)_brain).Display.Settings;
            if (_dialogType == OptionsDialogType.Full)
            {
                LoadSettingValues();
                UpdateThemeButtons(theme);
            }

            _themeListBox.ScrollToRow(row);
            // Saved themes record the current settings on each selection; unsaved themes are
            // written only by SaveSettingValue or the New button.
            if (!theme.IsUnsaved)
            {
                theme.SaveCurrentSettings();
            }

            _lastAppliedTheme = theme;
        }

        /// <summary>
        /// If a saved theme was edited, the user first chooses between saving the changes into that
        /// theme and saving as new. Closing the question (null) cancels, and the other answer saves
        /// into _modifiedTheme and rebuilds the list. Otherwise, or after "save as new", an
        /// InputDialog asks for a name, and the new theme is made from the current settings.
        /// </summary>
        private void NewButtonOnClicked(object sender, EventArgs e)
        {
            if (_modifiedTheme != null)
            {
                string saveAsNew = Localization.GetText(Unscramble("", "i\u000C\u000C\u008Dç\u0099Åf¢"), 0, false);
                string response = HelperMethods.Messages.Ask(
                    Localization.GetText(Unscramble("EanzrC\u0005pK!. \u00014\u0006\u0007\u0014V-ãýøúÁÌõÏ×¶¸º´\u0086¬\u0086\u0097\u0091jkGsUDJ", ""), 0, false),
                    string.Format(Localization.GetText(Unscramble("½hicyz\ni@X))\u001A=9\u000E\u000F_*\u001AöáõøÇìÈÞÍ±¥½½¥\u0081\u008E\u009A\u0092b\\auLX[", "*m;'Ç-\u009B÷"), 0, false), _modifiedTheme.Name),
                    new string[] { saveAsNew, Localization.GetText(Unscramble("", "ë\u00AD\u0093 \u0096\u0018®¥Ø>8\nÏ"), 0, false) });
                if (response == null)
                {
                    return;
                }

                // Answers are told apart by comparing the returned text with the "save as new"
                // label.
                if (response != saveAsNew)
                {
                    _modifiedTheme.SaveCurrentSettings();
                    LoadThemeList(_modifiedTheme);
                    return;
                }
            }

            InputDialog inputDialog = new InputDialog(
                Localization.GetText(Unscramble("", ""), 0, false),
                Localization.GetText(Unscramble("/\u001B\u0018ìèé»ÞÑËØÖë®¨¹¾Ì½\u0098\u0092\u0093cCuvGy\\V] $<6\u0005\r\u001D", "\u0013\u0018bÝW$m\u009FxCGñóð"), 0, false),
                "", 40, name =>
                {
                    // The name check is exact, case-sensitive equality against every theme.
                    // Accepting the replacement goes straight to CreateFromCurrentSettings, and no
                    // existing theme is removed here.
                    if (BrainTheme.GetAll(null).Any(existingTheme => existingTheme.Name == name))
                    {
                        string replace = Localization.GetText(Unscramble("", ""), 0, false);
                        if (HelperMethods.Messages.Ask(
                                Localization.GetText(Unscramble("\u00151>\n\u0002\u0013UÀûñþðñÄÖ×¤æ\u009C·«\u0081¿\u009A\u009ClmNeIM_^\\", "l:õ´^Êè1"), 0, false),
                                string.Format(Localization.GetText(Unscramble("\u000C&71\u000B\u000C\\;òæçûÈËÏÜÝ\u0091\u0092¥±¶\u0087¨\u009C\u0085\u009Bgim^Z@CCM\u0001%26\u000E\u000F?\u0004\u0012éûæ", ""), 0, false), name),
                                new string[] { replace, Localization.GetText(Unscramble("", "\u0099#ªòµ"), 0, false) }) != replace)
                        {
                            return;
                        }
                    }

                    BrainTheme newTheme = BrainTheme.CreateFromCurrentSettings(name);
                    // The list is rebuilt around the new theme so its row is the one marked as
                    // selected.
                    LoadThemeList(newTheme);
                }, true);
            inputDialog.ShowModal(this);
        }

        /// <summary>
        /// After confirmation, deletes the selected theme and rebuilds the list from GetAll(null).
        /// When the deleted theme was the only row, BrainTheme.GetCurrent() is called first and its
        /// result is not used.
        /// </summary>
        private void DeleteButtonOnClicked(object sender, EventArgs e)
        {
            string delete = Localization.GetText(Unscramble("*\u001A\u0002\tëå¼ÝÅËËÁÙ", "K%\u0001öC\u0015"), 0, false);
            if (HelperMethods.Messages.Ask(
                    Localization.GetText(Unscramble("", "EK\u0013p]\u0081;"), 0, false),
                    Localization.GetText(Unscramble("ú¬\u00AD¿µ\u0086Æ\u00AD\u0084\u009ClbGrDEJ\u0018y!'7-\u0005#\u0007\u0014\u0010ìíÁêðËÝÀ", "{\u0017ÛP\u009B"), 0, false),
                    new string[] { delete, Localization.GetText(Unscramble("", "\u0089âµxÑ¥n\u001E\u000B"), 0, false) }) == delete)
            {
                ((BrainTheme)_themeListBox.Items[_themeListBox.SelectedRow]).Delete();
                if (_themeListBox.Items.Count == 1)
                {
                    BrainTheme.GetCurrent();
                }

                LoadThemeList(null);
            }
        }

        /// <summary>
        /// Lets the user pick one theme file and imports it. On macOS the filter pattern is the
        /// theme extension without its first character; elsewhere it is an Unscramble result
        /// followed by the full extension. A null import shows a message and leaves the list
        /// unchanged; a successful one rebuilds the list around the imported theme.
        /// </summary>
        private void ImportButtonOnClicked(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog(Localization.GetText(Unscramble("", "t¨Áç5"), 0, false));
            string pattern = Platform.IsMac
                ? FileTypes.Theme.Extension.Substring(1)
                : Unscramble("\u001F", "ß\\§Q3¸±") + FileTypes.Theme.Extension;
            fileDialog.Filters.Add(new FileDialogFilter(Unscramble("ÝøòóÀß", "\u009Fb£ã\u008AçïrWj"), new string[] { pattern }));
            fileDialog.ActiveFilter = fileDialog.Filters[0];
            fileDialog.Multiselect = false;
            // The picker is shown over the main window, and a cancelled pick returns without
            // importing.
            if (!fileDialog.Run(App.MainWindow))
            {
                return;
            }

            BrainTheme theme = BrainTheme.Import(fileDialog.FileName);
            if (theme == null)
            {
                HelperMethods.Messages.Show(
                    Localization.GetText(Unscramble("", ""), 0, false),
                    Localization.GetText(Unscramble("\u00AD\u0099\u0096\u0092ij:YPHYYj-)>?O!\u0001\0\u001CèâöÛÒÆÇÛè«¯¼½\u0099\u008F\u0081\u0091", ""), 0, false));
                return;
            }

            LoadThemeList(theme);
        }

        /// <summary>
        /// Copies the selected theme's file to a path the user picks, overwriting an existing file.
        /// The picker starts in the last export folder or on the Desktop, and is prefilled with the
        /// theme name plus the theme extension.
        /// </summary>
        private void ExportButtonOnClicked(object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            BrainTheme theme = (BrainTheme)_themeListBox.Items[_themeListBox.SelectedRow];
            fileDialog.InitialFileName = theme.Name + FileTypes.Theme.Extension;

            fileDialog.CurrentFolder = HelperMethods.LastPaths.ThemeExportFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            if (fileDialog.Run(App.MainWindow))
            {
                string sourcePath = theme.FilePath;
                string destFile = fileDialog.FileName;
                string destFolder = Directory.GetParent(destFile).FullName;
                // The folder is remembered for the next export only if it exists.
                if (Directory.Exists(destFolder))
                {
                    HelperMethods.LastPaths.ThemeExportFolder = destFolder;
                }

                // A different extension is replaced and a missing one appended: "Night.txt"
                // becomes "Night" plus the theme extension, and "Night" gets the extension because
                // the removed length is 0. The comparison is case-sensitive, so a differently
                // cased extension is replaced too.
                if (Path.GetExtension(destFile) != FileTypes.Theme.Extension)
                {
                    destFile = destFile[..^Path.GetExtension(destFile).Length] + FileTypes.Theme.Extension;
                }

                File.Copy(sourcePath, destFile, true);
                HelperMethods.Messages.Show(
                    Localization.GetText(Unscramble("@|dcqK\u0002vB1'=\"", "Oy½{\t{aÏÒÚ\u009E\u0007"), 0, false),
                    Localization.GetText(Unscramble("&\0\u0011\u001B\u0011â¢ÑèÀÁÁâÕ¡¦·÷´\u008F\u008B\u0098\u0099Sja\\XWAGH&.", "gÁçQõF\u0087\u0001\"ëén"), 0, false),
                    new string[] { Localization.GetText(Unscramble(":\nòùûõ\u008Cæû", "b*~mm"), 0, false) });
            }
        }

        /// <summary>
        /// Renames by deleting the selected theme and creating a new one from the current settings
        /// under the new name. The dialog is prefilled with the old name. The duplicate check still
        /// sees the old theme, so keeping the same name brings up the replace question.
        /// </summary>
        private void RenameButtonOnClicked(object sender, EventArgs e)
        {
            BrainTheme theme = (BrainTheme)_themeListBox.Items[_themeListBox.SelectedRow];
            InputDialog inputDialog = new InputDialog(
                Localization.GetText(Unscramble("+\u001F\u001Cèäõ·âÕÏÜÒ\u0097¢´µºÈ¿\u0091\u0095bgtLvRAQ", ""), 0, false),
                theme.Name, theme.Name, 40, name =>
                {
                    if (BrainTheme.GetAll(null).Any(existingTheme => existingTheme.Name == name))
                    {
                        string replace = Localization.GetText(Unscramble("ãÇÔÐ¬\u00ADÿ\u009A\u00AD\u0087\u0084\u009A¯ko|}1i[QI5;9#;'\u0019\u0007\u000Eîæ", ""), 0, false);
                        if (HelperMethods.Messages.Ask(
                                Localization.GetText(Unscramble("\u008C¦·±\u008B\u008CÜ»sifxILN_\\n\u0014/#97\u0002\u0014\u0015\u001AÇþÀòÖÅÕ", ""), 0, false),
                                string.Format(Localization.GetText(Unscramble("ÑõÂÆÞß\u0091\u0084¿µ²\u008C½\u0098\u0092\u0093c#@sGDUvR7)2>\u0018-\u0017\u001F\u000EðøÖðÁËÁÒì±¥¼¨«", ""), 0, false), name),
                                new string[] { replace, Localization.GetText(Unscramble("f^FM/)`\u0016=\r\t\u0014\u0014", "è\u000FÇdA\u0099v@¸#L#"), 0, false) }) != replace)
                        {
                            return;
                        }
                    }

                    theme.Delete();
                    theme = BrainTheme.CreateFromCurrentSettings(name);
                    LoadThemeList(theme);
                }, true);
            inputDialog.ShowModal(this);
        }

        /// <summary>
        /// Applies the row that LoadThemeList kept while the window was hidden, as both the focused
        /// and the selected row.
        /// </summary>
        protected override void OnShown()
        {
            base.OnShown();
            _themeListBox.FocusedRow = _initialListSelection;
            _themeListBox.SelectRow(_initialListSelection);
        }

        /// <summary>
        /// Clears the shared ActiveOptionsDialog only if it still points at this instance, so a
        /// dialog registered later keeps its entry.
        /// </summary>
        protected override void OnClosed()
        {
            Log.Trace(LogMessage.Format(Unscramble("/êìýò¾áÅÒÖ®¯ï¿®Ä\u0089\u0097\u0090oo/uqKXW]n", "Ix_L_D"), Array.Empty<object>()), 499);
            if (HelperMethods.ActiveOptionsDialog == this)
            {
                HelperMethods.ActiveOptionsDialog = null;
            }

            base.OnClosed();
        }

        /// <summary>
        /// Shows a single-file picker with three patterns that differ between macOS and other
        /// platforms. A cancelled pick or empty name returns false and leaves the path and settings
        /// alone. On success the path is stored and saved, which sets the image and reloads the
        /// controls, and the file's folder is remembered for the next pick.
        /// </summary>
        private bool SelectBackgroundImage()
        {
            OpenFileDialog fileDialog = new OpenFileDialog(Localization.GetText(Unscramble("x*+=78H/\u0006\u001AëçÄÿûÈÉ\u009Dé¤¤ªµ©³\u008A\u009E\u0095qi\u007Fso", "4+ùâyh|¼°V¶"), 0, false));
            fileDialog.Multiselect = false;
            // Runs before CurrentFolder is read so a missing or empty remembered folder is handled
            // first.
            EnsureBackgroundImageFolder();
            fileDialog.CurrentFolder = HelperMethods.LastPaths.BackgroundImageFolder;
            FileDialogFilter filter;
            if (Platform.IsMac)
            {
                filter = new FileDialogFilter(Unscramble("", ""), new string[]
                {
                    Unscramble("þëÅ", "\u0085üÝ4"),
                    Unscramble("@A]X", ""),
                    Unscramble("ÒÇ×", "2ËÀãô")
                });
            }
            else
            {
                filter = new FileDialogFilter(Unscramble("ÂÿøÇÂÝ", "/X¾Eö\u0089\u008F²\u0016t>¬I"), new string[]
                {
                    Unscramble(">5HYW", ">+x2\u0015óâ¹\u0097"),
                    Unscramble("¯¢ùêÄÏ", ""),
                    Unscramble("\u008E\u0085Â×§", "\u00190³§,")
                });
            }

            fileDialog.Filters.Add(filter);
            fileDialog.ActiveFilter = filter;
            string fileName = null;
            if (fileDialog.Run())
            {
                fileName = fileDialog.FileName;
            }

            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            _backgroundImagePath = fileName;
            SaveSettingValue(BrainSettingKey.BackgroundImage);
            // The folder is recorded only after SaveSettingValue has run.
            HelperMethods.LastPaths.BackgroundImageFolder = Directory.GetParent(fileDialog.FileName).FullName;
            return true;
        }

        /// <summary>
        /// When the remembered background folder is empty or no longer exists, assigns
        /// LastPaths.DefaultFolder to the Desktop path.
        /// </summary>
        public static void EnsureBackgroundImageFolder()
        {
            if (string.IsNullOrEmpty(HelperMethods.LastPaths.BackgroundImageFolder) || !Directory.Exists(HelperMethods.LastPaths.BackgroundImageFolder))
            {
                HelperMethods.LastPaths.DefaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
        }

        /// <summary>
        /// Builds the widget tree. The left column with its label and list is always built;
        /// everything after the early return is only for Full: footer buttons, and a settings pane
        /// with a Colors section (a scrolling color list) and a General section (image, position
        /// and font controls).
        /// </summary>
        private void InitOptionsWindow()
        {
            Title = Localization.GetText(UnscrambleLabel("\u007F+(<89K.\u0001\u001BèæÛþøÉÎ\u009Cí©³¢°", "Ñà\u0092õ\u00AD"), 0, false);
            Width = _dialogType == OptionsDialogType.SelectingTheme ? 200 : 520;
            Height = _dialogType == OptionsDialogType.SelectingTheme ? 225 : 340;
            Padding = 0;

            VBox rootContainer = new VBox();
            Content = rootContainer;

            HBox contentBox = new HBox() { MarginBottom = 0 };
            rootContainer.PackStart(contentBox);

            VBox leftBox = new VBox
            {
                WidthRequest = 170,
                Margin = 15,
                MarginBottom = 0,
                MarginRight = 0,
                HeightRequest = _dialogType == OptionsDialogType.SelectingTheme ? Platform.IsMac ? 220 : 190 : 270
            };
            contentBox.PackStart(leftBox);

            Label themeLabel = new XWindowLabel(_dialogType == OptionsDialogType.SelectingTheme
                ? Localization.GetText(UnscrambleLabel("8êëý÷ø\u0088ïÆÚ«§\u0084¿»\u0088\u0089Ý©geutjqDVW$", "\u0018¯ëÈO"), 0, false)
                : Localization.GetText(UnscrambleLabel("±\u0095eg}~\u000Ee\\TU-\u001E9=2\u0003C \u0013çäõä", "^RC/q"), 0, false));
            leftBox.PackStart(themeLabel);

            _themeListBox = new SbList
            {
                HorizontalScrollPolicy = ScrollPolicy.Never
            };
            _themeListBox.SelectionMode = SelectionMode.None;
            // Each selection change is handed to SelectTheme with the list's selected row.
            _themeListBox.SelectionChanged += (_, __) =>
            {
                SelectTheme(_themeListBox.SelectedRow);
            };

            leftBox.PackStart(_themeListBox, true);
            _themeListBox.SetFocus();

            // The SelectingTheme window needs nothing past the list.
            if (_dialogType == OptionsDialogType.SelectingTheme)
            {
                return;
            }

            HBox footerBox = new HBox
            {
                MarginLeft = 8,
                MarginRight = 8
            };
            if (Platform.UsingNativeWindowControls)
            {
                footerBox.Margin = 15;
            }

            _newButton = new CustomButton(Localization.GetText(UnscrambleLabel("µ\u0091akar2aXPQQ\u0012%16\u0007G#\u0016\u0008àÎæîÕÇÁ", "î\u0006î\u000Ej"), 0, false));
            _renameButton = new CustomButton(Localization.GetText(UnscrambleLabel("\u008C¦·±\u008B\u008CÜ»sifxILN_\\n\u0015+;=\u000E\u000F3\r\u000Bòâú", "Ù¦×pÂ\u0081^"), 0, false));
            _deleteButton = new CustomButton(Localization.GetText(UnscrambleLabel("|08'5\u000FF+\u0013\u0011áÿ÷", "aB|7<\u0019^K"), 0, false));
            _exportButton = new CustomButton(Localization.GetText(UnscrambleLabel("Q;GQ{rDt;/\u001e,3q\u001c(-+6W2+*", "\u0014¼\u000C\u0002±ãVK"), 0, false));
            _importButton = new CustomButton(Localization.GetText(UnscrambleLabel("\u0084js\u007fz\u0001|bbUVHe^JISJ\u00ADmcs~p", "#jRÉ©;Ûw.>Ç("), 0, false));
            footerBox.PackStart(_newButton, false);
            footerBox.PackStart(_renameButton, false);
            footerBox.PackStart(_deleteButton, false);
            footerBox.PackEnd(_exportButton, false);
            footerBox.PackEnd(_importButton, false);
            // Rename and Delete start hidden; UpdateThemeButtons swaps them with New as the
            // selection changes.
            _renameButton.Visible = false;
            _deleteButton.Visible = false;
            _exportButton.Visible = true;
            _importButton.Visible = true;
            rootContainer.PackEnd(footerBox, true);

            _newButton.Clicked += NewButtonOnClicked;
            _renameButton.Clicked += RenameButtonOnClicked;
            _deleteButton.Clicked += DeleteButtonOnClicked;
            _importButton.Clicked += ImportButtonOnClicked;
            _exportButton.Clicked += ExportButtonOnClicked;

            VBox rightBox = new VBox();
            contentBox.PackStart(rightBox);
            rightBox.WidthRequest = 320;
            _settingsPane = new SettingsPane();
            rightBox.PackStart(_settingsPane, true);
            _settingsPane.ShowSectionHeaders = true;
            _settingsPane.Margin = 15;
            _settingsPane.MarginBottom = 0;

            ScrollView scrollView = new SbScrollView
            {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Never,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                BackgroundColor = ThemeColors.EnabledScrollbarBackgroundColorLight,
                CanGetFocus = false
            };

            _colorListBox = new VBox { Spacing = 0 };
            scrollView.Content = _colorListBox;
            VBox colorsFrame = new VBox { BackgroundColor = ThemeColors.BackgroundColorLight };
            colorsFrame.PackStart(scrollView, true, true);
            // Colors is added before General, and the pane shows Colors when the build finishes.
            _colorsSection = _settingsPane.AddSection(Localization.GetText(UnscrambleLabel("\"N\u0001P.Ls<\u007ag\u0001^.Vt%Ht0w\t[*Z]s&", "\u008F5àF&ÐK\rÓ¶N·"), 0, false), colorsFrame);

            HBox pairBox;
            VBox generalBox = new VBox()
            {
                BackgroundColor = ThemeColors.BackgroundColorDark,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                Spacing = Platform.IsMac ? 3 : 6
            };
            VBox generalFrame = new VBox
            {
                BackgroundColor = ThemeColors.BackgroundColorLight,
                WidthRequest = 240
            };
            generalFrame.PackStart(generalBox, true, true);
            _generalSection = _settingsPane.AddSection(Localization.GetText(UnscrambleLabel("*w}wus-k~\u007fq", "¤{\u000E\u0097("), 0, false), generalFrame);

            Label backgroundLabel = new XWindowLabel(Localization.GetText(UnscrambleLabel("y-*>6\u0007I,\u0007\u001DêäÅðúËÈ\u009Aë®¬¨", "óínìe=î\u000B"), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            backgroundLabel.Font = backgroundLabel.Font.WithWeight(FontWeight.Bold);
            generalBox.PackStart(backgroundLabel);

            HBox backgroundImageRow = new HBox();
            generalBox.PackStart(backgroundImageRow);

            VBox checkBoxHolder = new VBox();
            backgroundImageRow.PackStart(checkBoxHolder);

            _backgroundImageCheckBox = new HiCheckBox { MarginLeft = 30, MarginTop = 4, MarginBottom = 4, MarginRight = 10, WidthRequest = 100 };
            _backgroundImageCheckBox.Label = Localization.GetText(UnscrambleLabel("ÙÍÊÞÖ§é\u008C§½\u008A\u0084¥\u0090ejk;KBF]H^6(&", "?\u0002"), 0, false);
            checkBoxHolder.PackStart(_backgroundImageCheckBox);
            _backgroundImageBrowseButton = new CustomButton(Localization.GetText(UnscrambleLabel("\u0084\"|d\bh\fm/_KQN", "fAaE\u0013e\u0003j"), 1, false));
            backgroundImageRow.PackStart(_backgroundImageBrowseButton);
            _backgroundImageOptionsBox = new VBox();
            generalBox.PackStart(_backgroundImageOptionsBox);

            _openBackgroundImageButton = new CustomButton(Localization.GetText(UnscrambleLabel("ÄîïùóÄ\u0084óÊÞ¯£\u0080³\u0087\u0084\u0095Ù½i}mLCE\\G_5)!", "s\"\u00127'H0"), 0, false)) { MarginRight = 90, MarginLeft = 30 };
            _backgroundImageOptionsBox.PackStart(_openBackgroundImageButton);

            // The three items added here take indices 0, 1 and 2, which LoadSettingValues and
            // SaveSettingValue read as left, middle and right columns; reordering them changes
            // that mapping.
            AddPairToValueBox(UnscrambleLabel(";ïìøôÅ\u0087òÅß¬¢\u0087²\u0084\u0085\u008AØµj~z`NF[WQ", "3\u0086Yl£\u0096Á"), 100, 100, out pairBox, out _horizontalPositionComboBox);
            _horizontalPositionComboBox.Items.Add(Localization.GetText(UnscrambleLabel("8郈慫踐", "&³¬(n"), 0, false));
            _horizontalPositionComboBox.Items.Add(Localization.GetText(UnscrambleLabel("I-'cN\u007f", "+^IC"), 0, false));
            _horizontalPositionComboBox.Items.Add(Localization.GetText(UnscrambleLabel("LfwqKL\u001C{2&';\u0008\u000B\u000F\u001C\u001DQÔäóóÖ", "a\u0097\u00ADa\u0014ë"), 0, false));
            _backgroundImageOptionsBox.PackStart(pairBox);

            // These items take indices 0, 1 and 2, read as top, middle and bottom rows by the same
            // two methods.
            AddPairToValueBox(UnscrambleLabel(".\u0018\u0019\u0013éêºÙÐÈÙÙê\u00AD©¾¿Ï¾\u008A\u0084\u0089lorv", "´\u0014,u"), 100, 100, out pairBox, out _verticalPositionComboBox);
            _verticalPositionComboBox.Items.Add(Localization.GetText(UnscrambleLabel("½hicyz\ni@X))\u001A=9\u000E\u000F_,\u0010ö", "IB"), 0, false));
            _verticalPositionComboBox.Items.Add(Localization.GetText(UnscrambleLabel("\u0095|~ldvowqre\u007f\u007f\u0006\u009dgm}}\u0081\u0087", "\u008Cû\u0086Âk`¼"), 0, false));
            _verticalPositionComboBox.Items.Add(Localization.GetText(UnscrambleLabel("öÐ¡«¡²ò¡\u0098\u0090\u0091nSfpqF\u0004sWK2\"9", "Kj@¼äû×£\u009AÏ"), 0, false));
            _backgroundImageOptionsBox.PackStart(pairBox);

            // SetupColorList reads _backgroundImageCheckBox.State, so it must run after the
            // checkbox is created.
            SetupColorList();

            // The combo is filled from _fontNames in order, so an index into _fontNames is also
            // the combo index of that name.
            AddPairToValueBox(UnscrambleLabel("²\u0094d`|}\u000Fj]WT*\u001F:<\r\u0002@3\u0013íþ", "Ð¿Ä¡\u0019Ô\u0094"), 50, 200, out pairBox, out _fontComboBox);
            pairBox.MarginTop = 10;
            if (_fontNames != null)
            {
                foreach (string fontName in _fontNames)
                {
                    _fontComboBox.Items.Add(fontName);
                }
            }

            generalBox.PackStart(pairBox);

            Label fontOptionsLabel = new XWindowLabel(Localization.GetText(UnscrambleLabel("ÝÉÆÂÚÛí\u0088£¹¶\u0088¹\u009C\u009Eno?VpRHG", ".\u000B\u0082ÝåTj"), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            fontOptionsLabel.Font = fontOptionsLabel.Font.WithWeight(FontWeight.Bold);
            generalBox.PackStart(fontOptionsLabel);

            CustomButton fontOptionsButton = new CustomButton(Localization.GetText(UnscrambleLabel("ÉýúÎÆ×\u0099ü·\u00ADº´µ\u0080\u008A\u009B\u0098+IwsUf@BX7\u0018& \u000C\u0002", "\u0083Z£\u000Cí"), 0, false)) { MarginLeft = 30, MarginRight = 100 };
            generalBox.PackStart(fontOptionsButton);
            // When FontOptionsDialog.Run returns true, SaveSettingValue runs with FontOptions,
            // which writes no value itself but still runs the theme step.
            fontOptionsButton.Clicked += (_, __) =>
            {
                if (FontOptionsDialog.Run())
                {
                    SaveSettingValue(BrainSettingKey.FontOptions);
                }
            };

            _settingsPane.ShowSection(_colorsSection);
        }

        /// <summary>
        /// Builds a row holding a label of the given width and an SbComboBox of the given width,
        /// and returns both through the out parameters; the caller packs the row. The label text
        /// goes through Localization.GetText here, so callers pass the untranslated key.
        /// </summary>
        private void AddPairToValueBox(string labelText, int valueLabelWidth, int widgetWidth, out HBox textLineHolder,
            out ComboBox widget)
        {
            textLineHolder = new HBox { MarginLeft = 30 };
            textLineHolder.PackStart(new XWindowLabel(Localization.GetText(labelText, 0, false))
            {
                WidthRequest = valueLabelWidth,
            });

            widget = new SbComboBox { WidthRequest = widgetWidth };
            textLineHolder.PackStart(widget);
        }

        /// <summary>
        /// Places the window 20 px right of the screen's left edge and lifts its bottom 20 px plus
        /// 80 on macOS or 50 elsewhere above the screen bottom. For example, with bottom 1080 and
        /// height 340 off macOS, y is 1080 - 340 - 20 - 50 = 670.
        /// </summary>
        public void MoveToBottomLeft()
        {
            Rectangle workArea = HelperMethods.Desktop.GetScreenBounds(App.MainView.Screen);
            double x = workArea.X + 20;
            double y = workArea.Bottom - Height - 20 - (Platform.IsMac ? 80 : 50);
            Location = new Point(x, y);
        }

        /// <summary>
        /// Same transform as Unscramble, used for the label keys given to Localization.GetText.
        /// </summary>
        private static string UnscrambleLabel(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }

        /// <summary>
        /// Returns a handler that opens a ColorPopup for one swatch and key. Only one popup exists
        /// at a time, because the previous one is disposed first. The popup starts at the current
        /// color and is given the default from _defaultColors. Each change with a value repaints
        /// the swatch and saves the key, and the row stays highlighted until the popup is disposed.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateColorClickHandler(ColorSwatch swatch, BrainSettingKey key)
        {
            return (_, __) =>
            {
                if (_colorPopup != null)
                {
                    _colorPopup.Dispose();
                }

                // _displaySettings is read at click time, not when the handler was made, so the
                // popup starts from the settings in use after any theme change.
                _colorPopup = new ColorPopup(swatch, new BrainColor?(_displaySettings.Colors.Get(key)), _defaultColors.Get(key), false, 0, -8);
                _colorPopup.ColorChanged += () =>
                {
                    if (_colorPopup.Value.HasValue)
                    {
                        swatch.Color = XwtHelpers.ToXwtColor(_colorPopup.Value.Value);
                        swatch.QueueDraw();
                        SaveSettingValue(key);
                    }
                };

                // The swatch's parent must be the row HBox, as in rows built by SetupColorList.
                HBox row = (HBox)swatch.Parent;
                Color oldColor = row.BackgroundColor;
                row.BackgroundColor = ThemeColors.BackgroundColorSomewhatDark;
                _colorPopup.Disposed += (_, __) =>
                {
                    row.BackgroundColor = oldColor;
                };
                _colorPopup.Show();
            };
        }

        /// <summary>
        /// Rebuilds the color list with one row per key in DisplaySettings.ColorKeys between two
        /// spacers. Even rows use the light background and odd rows the alternate one. The
        /// background color keys are crossed out while the image checkbox is on. Clicks on the row
        /// open the popup, and on macOS so do clicks on the swatch and label; each registration
        /// gets its own handler, and all share _colorPopup.
        /// </summary>
        private void SetupColorList()
        {
            WidgetHelper.ClearAndDispose(_colorListBox);
            _colorListBox.PackStart(new CustomSpaceHolder(2.0));
            int index = 0;
            foreach (BrainSettingKey key in DisplaySettings.ColorKeys)
            {
                HBox row = new HBox
                {
                    BackgroundColor = index % 2 == 0
                        ? ThemeColors.EnabledScrollbarBackgroundColorLight
                        : ThemeColors.AlternateRowBackgroundColor
                };

                // The label text is an Unscramble result with the key's enum name appended,
                // localized as one key.
                Label keyLabel = new XWindowLabel(Localization.GetText(UnscrambleLabel("BduwMN\u001EtQ)#!t", "%º'þÅaaùe") + key.ToString(), 0, false))
                {
                    WidthRequest = 255,
                    MarginLeft = 5
                };
                row.PackStart(keyLabel);

                ColorSwatch swatch = new ColorSwatch(XwtHelpers.ToXwtColor(_displaySettings.Colors.Get(key)), 6, 6, 8);
                swatch.HeightRequest = 14;
                swatch.WidthRequest = 12;
                swatch.IsCrossedOut = (key == BrainSettingKey.BackgroundColor || key == BrainSettingKey.BackgroundGradientColor)
                    && _backgroundImageCheckBox.State == CheckBoxState.On;

                row.PackStart(swatch);
                row.ButtonReleased += CreateColorClickHandler(swatch, key);
                if (Platform.IsMac)
                {
                    swatch.ButtonReleased += CreateColorClickHandler(swatch, key);
                    keyLabel.ButtonReleased += CreateColorClickHandler(swatch, key);
                }

                _colorListBox.PackStart(row);
                index++;
            }

            _colorListBox.PackStart(new CustomSpaceHolder(2.0));
        }
    }
}
