/*
 * Shows a settings window that lists the saved settings profiles and, in full mode, also edits the
 * active brain's colors, font and background image. The constructor reads the current values,
 * builds the widgets, fills the profile list and then, in full mode only, wires the handlers and
 * copies the values into the controls. Each control change goes through ApplySetting, which writes
 * the value to the DesktopSettingsService and the in-memory BrainSettings and raises
 * SettingsProfile.NotifySettingsChanged. It then commits the selected profile or reloads the list.
 * Selecting a profile row activates that profile and refills the controls from the brain settings
 * that are now active. The _updatingControls flag keeps combo events raised during that refill
 * from writing values back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio;
using WelreLio.Core;
using WelreLio.Graphics;
using WelreLio.Settings;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;
using static WelreLio.Core.BrainSettingDefinitions;

namespace WelreLio.Desktop.Windows
{
    /// <summary>
    /// Hosts both dialog modes. In ProfilesOnly mode only the profile list is built, so every tab,
    /// combo and profile button field stays null and must not be touched.
    /// </summary>
    public class SettingsDialog : AppWindow
    {
        /// <summary>
        /// The logger name is produced by DecodeString once, when the class is first used.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("¶\u009EóÅÏ{½²ÔÉÓ©Ôùºïû¹Üè¥ãòØ¿", "Íâ\u008CÛõ\u0017³vÜ"));

        /// <summary>
        /// Set once in the constructor. It decides the window size, how much of the layout
        /// InitializeComponent builds, and whether profile selection refreshes the editing
        /// controls.
        /// </summary>
        private DialogMode _mode;
        /// <summary>
        /// Holds at most one open picker. Each swatch click disposes the previous picker and
        /// replaces it, and ApplySetting reads SelectedColor from it for every color key.
        /// </summary>
        private ColorPickerWindow _colorPicker;
        private SettingsService _settings;
        /// <summary>
        /// A freshly constructed ColorSet. Each picker receives it as the reference value for the
        /// clicked key.
        /// </summary>
        private BrainSettings.ColorSet _defaultColors;
        private BrainSettings _brainSettings;
        /// <summary>
        /// Holds the image path the user chose, or null after the checkbox is cleared.
        /// ApplySetting(BackgroundImage) sets the image only when this path exists on disk and
        /// clears the image otherwise.
        /// </summary>
        private string _backgroundImagePath;
        /// <summary>
        /// Stays true until the first OnProfileSelected call, so the initial selection does not
        /// call Activate on the profile.
        /// </summary>
        private bool _firstSelection;
        /// <summary>
        /// Set by ApplySetting to the saved profile that was selected when a setting changed.
        /// OnNewClicked uses it to ask whether to save the edits as a new profile or into this one.
        /// </summary>
        private SettingsProfile _baseProfile;
        /// <summary>
        /// The profile the last selection handled. Selecting the same profile again skips Activate.
        /// </summary>
        private SettingsProfile _activeProfile;
        /// <summary>
        /// True while LoadSettingsIntoControls fills the combos, so their SelectionChanged handlers
        /// do not call ApplySetting.
        /// </summary>
        private bool _updatingControls;
        /// <summary>
        /// Starts at 0. When the list reports row -1, this row is selected again.
        /// </summary>
        private int _lastSelectedRow;
        /// <summary>
        /// Row of the current profile, recorded by ReloadProfiles while the window is still hidden.
        /// OnShown selects it.
        /// </summary>
        private int _initialRow;
        private Xwt.VBox _colorRowsBox;
        private Xwt.Button _chooseImageButton;
        private Xwt.CheckBox _backgroundImageCheck;
        private Xwt.VBox _imageOptionsBox;
        private Xwt.ComboBox _fontCombo;
        private Xwt.ComboBox _horizontalAlignmentCombo;
        private Xwt.ComboBox _verticalAlignmentCombo;
        private Xwt.Button _newButton;
        private Xwt.Button _renameButton;
        private Xwt.Button _deleteButton;
        private Xwt.Button _exportButton;
        private Xwt.Button _importButton;
        private Xwt.Button _openImageButton;
        private Xwt.ListBox _profileList;
        private TabStrip _tabs;
        private TabPage _colorsTab;
        private TabPage _appearanceTab;
        /// <summary>
        /// Sorted family names without duplicates. The list stays empty in ProfilesOnly mode
        /// because LoadFontNames is not called there.
        /// </summary>
        private List<string> _fontNames = new List<string>();

        /// <summary>
        /// The order of steps matters. The fields read by InitializeComponent are set first, then
        /// the widgets are built, then ReloadProfiles fills the list that InitializeComponent
        /// created. Handlers and control values come last, because those controls exist only in
        /// full mode. A null selectedProfile falls back to SettingsProfile.GetCurrent.
        /// </summary>
        public SettingsDialog(SettingsService settings, DialogMode mode, SettingsProfile selectedProfile = null)
        {
            Logger.Debug(LogText.Format(DecodeString("ÿÚÜ\u00AD¢î\u0091µ\u0082\u0086\u009E\u009F n}5sSO_][h", "õ~\u0014#00\u009B"), System.Array.Empty<object>()), 42);
            
            _settings = settings;
            _mode = mode;

            if (mode == DialogMode.Full)
            {
                // Full mode needs a DesktopSettingsService. The cast throws for any other
                // SettingsService.
                _brainSettings = ((DesktopSettingsService)settings).ActiveBrain.Settings;
                _backgroundImagePath = ((DesktopSettingsService)settings).GetBackgroundImagePath(false);
                _defaultColors = new BrainSettings.ColorSet();
                LoadFontNames();
            }
            
            InitializeComponent();

            if (selectedProfile == null)
            {
                selectedProfile = SettingsProfile.GetCurrent();
            }
            // Set before the first fill, so the first OnProfileSelected, normally raised from
            // OnShown, only loads the values and does not reactivate the profile.
            _firstSelection = true;
            ReloadProfiles(selectedProfile);

            if (mode == DialogMode.Full)
            {
                WireEvents();
                LoadSettingsIntoControls();
            }
        }

        /// <summary>
        /// Concatenates the platform font families with the FontCatalog names, removes repeats with
        /// Distinct and sorts with the default string comparer. For example, "Arial" reported by
        /// both sources appears once. InitializeComponent adds the names to the font combo in this
        /// same order.
        /// </summary>
        private void LoadFontNames()
        {
            string[] daysArray = DesktopApp.Platform.GetFontFamilies();

            _fontNames.AddRange(daysArray);
            _fontNames.AddRange(FontCatalog.Shared.GetFamilyNames());
            _fontNames = _fontNames.Distinct().ToList();
            _fontNames.Sort();
        }

        /// <summary>
        /// Only called in full mode, because these controls are created only there.
        /// </summary>
        private void WireEvents()
        {
            _chooseImageButton.Clicked += delegate
            {
                ChooseBackgroundImage();
            };

            // Turning the box on opens the file chooser at once. If the user cancels, the box is
            // set back to Off and the image controls stay hidden.
            _backgroundImageCheck.Clicked += delegate
            {
                if (_backgroundImageCheck.State == CheckBoxState.On)
                {
                    if (ChooseBackgroundImage())
                    {
                        _chooseImageButton.Visible = true;
                        _imageOptionsBox.Visible = true;
                    }
                    else
                    {
                        _backgroundImageCheck.State = CheckBoxState.Off;
                    }
                }
                else
                {
                    // Clearing the path before ApplySetting makes it take the branch that calls
                    // ClearBackgroundImage.
                    _chooseImageButton.Visible = false;
                    _imageOptionsBox.Visible = false;
                    _backgroundImagePath = null;
                    ApplySetting(BrainSettingKey.BackgroundImage);
                }
            };

            // Font changes are applied immediately unless the combo is being filled from the
            // settings.
            _fontCombo.SelectionChanged += delegate
            {
                if (!_updatingControls)
                {
                    ApplySetting(BrainSettingKey.FontFamily);
                }
            };

            // Either alignment combo recomputes the combined alignment from both combos.
            _horizontalAlignmentCombo.SelectionChanged += delegate
            {
                if (!_updatingControls)
                {
                    ApplySetting(BrainSettingKey.BackgroundImageAlignment);
                }
            };

            _verticalAlignmentCombo.SelectionChanged += delegate
            {
                if (!_updatingControls)
                {
                    ApplySetting(BrainSettingKey.BackgroundImageAlignment);
                }
            };

            // Opens the image path stored in the settings service, not _backgroundImagePath, with
            // the platform's default handler. It records a private FileOpened activity for the
            // brain and user. When the file is missing, nothing happens.
            _openImageButton.Clicked += delegate
            {
                DesktopSettingsService desktopSettings = (DesktopSettingsService)_settings;
                string file = desktopSettings.GetBackgroundImagePath(false);
                if (File.Exists(file))
                {
                    DesktopApp.Platform.OpenFile(file);
                    ActivityEntry entry = ActivityEntry.Create(Localizer.GetText(DecodeString("ÀâóõÏÀ\u0080÷Î¢£¿\u008C·\u0083\u0080\u0091ÕTk}toG]QI\u0001& >;\u0001", "Ñù\u0098¨Ú3ó\u007F\\i"), 0, false), desktopSettings.BrainId, desktopSettings.CurrentUser.Id, ActivityEntry.ActivityType.FileOpened, ActivityVisibility.Private);
                    desktopSettings.Session.Activities.Add(entry);
                }
            };
        }

        /// <summary>
        /// Rebuilds the list from SettingsProfile.GetAll(selected). The row that gets selected is
        /// the one whose profile reports IsCurrent, not necessarily the argument. If the window is
        /// visible, that row is selected now. Otherwise it is stored in _initialRow for OnShown. If
        /// several profiles report IsCurrent, the last one wins.
        /// </summary>
        private void ReloadProfiles(SettingsProfile selected)
        {
            int? rowToSelect = null;
            SettingsProfile[] profiles = SettingsProfile.GetAll(selected);
            if (profiles.Length == 0)
            {
                // With no profiles the dialog logs a warning and closes itself after a 100 ms
                // timeout instead of inline. The callback returns false.
                XwtHelper.Timeout(100, () =>
                {
                    Logger.Warn(LogText.Format(DecodeString("«\u008E\u0098Úq,t\u007FU\u0008[^Xd?:<\r\u0002\u001DU\u0010êùå¶¿åÁÛÈ«§·÷ª\u008D\u0089Ó\u009Ekh|xy\u000B", "\u0082ù\u0094×WB"), System.Array.Empty<object>()), 131);
                    Close();
                    return false;
                });
            }
            else
            {
                // The list is cleared only when there are profiles to show. An empty result leaves
                // the old rows in place until the dialog closes.
                _profileList.Items.Clear();
                for (int i = 0; i < profiles.Length; i++)
                {
                    SettingsProfile profile = profiles[i];
                    _profileList.Items.Add(profile, profile.Name);
                    if (profile.IsCurrent)
                    {
                        if (Visible)
                        {
                            rowToSelect = i;
                        }
                        else
                        {
                            _initialRow = i;
                        }
                    }
                }
            }
            // rowToSelect is set only while visible. During construction, selection is left to
            // OnShown.
            if (rowToSelect.HasValue)
            {
                _profileList.SelectRow(rowToSelect.Value);
            }
        }

        public void ShowAppearanceTab()
        {
            _tabs.SelectTab(_appearanceTab);
        }

        public void ShowColorsTab()
        {
            _tabs.SelectTab(_colorsTab);
        }

        /// <summary>
        /// XORs each character with (k + 7·i) % 255, where k is the sum of the first four key
        /// characters. For example, with k = 300 the masks for positions 0, 1 and 2 are 45, 52 and
        /// 59. Applying the same key twice returns the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char k = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] b = text.ToCharArray();
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = (char)(b[i] ^ (char)((k + (i * 7)) % 255));
            }
            return new string(b);
        }

        /// <summary>
        /// Refreshes every editing control from _brainSettings and the stored image path. The work
        /// sits between setting _updatingControls to true and back to false, so combo events do not
        /// loop back into ApplySetting.
        /// </summary>
        private void LoadSettingsIntoControls()
        {
            _updatingControls = true;
            // BuildColorRows clears the box as well. The rows are rebuilt so swatch colors and
            // their overridden state follow the current settings.
            WidgetHelper.Clear(_colorRowsBox);
            BuildColorRows();
            _backgroundImagePath = ((DesktopSettingsService)_settings).GetBackgroundImagePath(false);
            if (string.IsNullOrEmpty(_backgroundImagePath))
            {
                _backgroundImageCheck.State = CheckBoxState.Off;
                _chooseImageButton.Visible = false;
                _imageOptionsBox.Visible = false;
            }
            else
            {
                _backgroundImageCheck.State = CheckBoxState.On;
                _chooseImageButton.Visible = true;
                _imageOptionsBox.Visible = true;
            }

            // The font is looked up first in _fontNames, whose order matches the first combo
            // items. Next it is looked up among all combo items, which also covers a name this
            // method appended earlier. Only if both fail is it appended and selected at index
            // fontCount. For example, with 120 known names an unknown family is added at index
            // 120.
            int fontCount = -1;
            _fontCombo.SelectedIndex = -1;
            if (_fontNames != null)
            {
                fontCount = _fontNames.Count;
                for (int i = 0; i < _fontNames.Count; i++)
                {
                    if (_fontNames[i].Equals(_brainSettings.FontFamily))
                    {
                        _fontCombo.SelectedIndex = i;
                        break;
                    }
                }
                if (_fontCombo.SelectedIndex == -1 && _fontCombo.Items != null)
                {
                    for (int i = 0; i < _fontCombo.Items.Count; i++)
                    {
                        if (_fontCombo.Items[i].Equals(_brainSettings.FontFamily))
                        {
                            _fontCombo.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (_fontCombo.SelectedIndex == -1)
                {
                    _fontCombo.Items.Add(_brainSettings.FontFamily);
                    _fontCombo.SelectedIndex = fontCount;
                }
            }

            // The horizontal combo maps left, center and right to 0, 1 and 2. Center counts as the
            // middle column here and the middle row below. Values not listed leave the combo's
            // previous index.
            switch (_brainSettings.BackgroundAlignment)
            {
                case ImageAlignment.TopLeft:
                case ImageAlignment.MiddleLeft:
                case ImageAlignment.BottomLeft:
                    _horizontalAlignmentCombo.SelectedIndex = 0;
                    break;
                case ImageAlignment.Center:
                case ImageAlignment.TopCenter:
                case ImageAlignment.BottomCenter:
                    _horizontalAlignmentCombo.SelectedIndex = 1;
                    break;
                case ImageAlignment.TopRight:
                case ImageAlignment.MiddleRight:
                case ImageAlignment.BottomRight:
                    _horizontalAlignmentCombo.SelectedIndex = 2;
                    break;
            }

            switch (_brainSettings.BackgroundAlignment)
            {
                case ImageAlignment.TopLeft:
                case ImageAlignment.TopCenter:
                case ImageAlignment.TopRight:
                    _verticalAlignmentCombo.SelectedIndex = 0;
                    break;
                case ImageAlignment.Center:
                case ImageAlignment.MiddleLeft:
                case ImageAlignment.MiddleRight:
                    _verticalAlignmentCombo.SelectedIndex = 1;
                    break;
                case ImageAlignment.BottomLeft:
                case ImageAlignment.BottomCenter:
                case ImageAlignment.BottomRight:
                    _verticalAlignmentCombo.SelectedIndex = 2;
                    break;
            }
            _updatingControls = false;
        }

        /// <summary>
        /// Writes the change for key to storage and memory. Any exception is logged with the key's
        /// description and message and not rethrown, so the profile step after the switch always
        /// runs. That step commits an unsaved selected profile directly. For a saved one, it
        /// records the profile as _baseProfile and reloads the list around the current profile.
        /// </summary>
        private void ApplySetting(BrainSettingKey key)
        {
            SettingsProfile selected;
            try
            {
                switch (key)
                {
                    case BrainSettingKey.BackgroundImage:
                        // A path that is null or no longer exists on disk clears the image instead
                        // of failing.
                        if (_backgroundImagePath != null && File.Exists(_backgroundImagePath))
                        {
                            ((DesktopSettingsService)_settings).SetBackgroundImage(_backgroundImagePath);
                        }
                        else
                        {
                            ((DesktopSettingsService)_settings).ClearBackgroundImage();
                        }
                        SettingsProfile.NotifySettingsChanged(true, false);
                        // The controls are reloaded so the checkbox and swatches reflect whether
                        // an image is actually set now.
                        LoadSettingsIntoControls();
                        break;
                    case BrainSettingKey.FontFamily:
                        // The combo holds plain strings, and the font is stored by family name.
                        _brainSettings.FontFamily = (string)_fontCombo.SelectedItem;
                        ((DesktopSettingsService)_settings).SetValue(BrainSettingKey.FontFamily, _brainSettings.FontFamily);
                        SettingsProfile.NotifySettingsChanged(false, false);
                        break;
                    case BrainSettingKey.BackgroundImageAlignment:
                        // Combines the two combo indices. Any horizontal index other than 0 or 1
                        // means right, and any vertical index other than 0 or 1 means bottom. For
                        // example, horizontal 2 and vertical 1 give MiddleRight, and vertical -1
                        // falls into the bottom case.
                        ImageAlignment alignment;
                        if (_horizontalAlignmentCombo.SelectedIndex == 0)
                        {
                            if (_verticalAlignmentCombo.SelectedIndex == 0)
                            {
                                alignment = ImageAlignment.TopLeft;
                            }
                            else if (_verticalAlignmentCombo.SelectedIndex == 1)
                            {
                                alignment = ImageAlignment.MiddleLeft;
                            }
                            else
                            {
                                alignment = ImageAlignment.BottomLeft;
                            }
                        }
                        else if (_horizontalAlignmentCombo.SelectedIndex == 1)
                        {
                            if (_verticalAlignmentCombo.SelectedIndex == 0)
                            {
                                alignment = ImageAlignment.TopCenter;
                            }
                            else if (_verticalAlignmentCombo.SelectedIndex == 1)
                            {
                                alignment = ImageAlignment.Center;
                            }
                            else
                            {
                                alignment = ImageAlignment.BottomCenter;
                            }
                        }
                        else if (_verticalAlignmentCombo.SelectedIndex == 0)
                        {
                            alignment = ImageAlignment.TopRight;
                        }
                        else if (_verticalAlignmentCombo.SelectedIndex == 1)
                        {
                            alignment = ImageAlignment.MiddleRight;
                        }
                        else
                        {
                            alignment = ImageAlignment.BottomRight;
                        }
                        _brainSettings.BackgroundAlignment = alignment;
                        ((DesktopSettingsService)_settings).SetValue(BrainSettingKey.BackgroundImageAlignment, _brainSettings.BackgroundAlignment.ToString());
                        SettingsProfile.NotifySettingsChanged(true, false);
                        break;
                    case BrainSettingKey.BackgroundColor:
                    case BrainSettingKey.BackgroundGradientColor:
                        // A background color replaces the image: the checkbox is turned off and
                        // the image cleared before the color is saved. The color is stored as its
                        // ARGB integer in decimal text.
                        _backgroundImageCheck.State = CheckBoxState.Off;
                        ((DesktopSettingsService)_settings).ClearBackgroundImage();
                        ((DesktopSettingsService)_settings).SetValue(key, _colorPicker.SelectedColor.Value.ToArgb().ToString());
                        _brainSettings.Colors.SetColor(key, _colorPicker.SelectedColor.Value);
                        SettingsProfile.NotifySettingsChanged(true, true);
                        LoadSettingsIntoControls();
                        break;
                    // Nothing is written for this key. The reset button calls it only after
                    // ColorResetPrompt.ConfirmAndReset returns true, so only the profile step
                    // runs.
                    case BrainSettingKey.ResetColors:
                        break;
                    // Covers every other color key. The picker's color is saved as ARGB text and
                    // also set on the in-memory ColorSet.
                    default:
                        ((DesktopSettingsService)_settings).SetValue(key, _colorPicker.SelectedColor.Value.ToArgb().ToString());
                        _brainSettings.Colors.SetColor(key, _colorPicker.SelectedColor.Value);
                        SettingsProfile.NotifySettingsChanged(false, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogText.Format(DecodeString("\\`s\u007FQE]]a<'3}\u0017\u000E\u0006\réééµ÷ÆÓ\u0091Ã\u008F»í²©\u008D\u0084Ð\u0083\u0096c-@sGDUsW$ <=A\u000E\u000E\u001F\u0011áï¼¹íÂÝÆÝ¤¯ëø¤×\u0090Ú", "a¬*ÐÁ_k\u0011\u00A03e"), new object[] { EnumNames.Describe(key).ToString(), ex.Message }), 329);
            }

            // The selected row is read after the switch.
            selected = (SettingsProfile)_profileList.Items[_profileList.SelectedRow];
            if (selected.IsUnsaved)
            {
                selected.Commit();
                return;
            }
            SettingsProfile current = SettingsProfile.GetCurrent();
            _baseProfile = selected;
            ReloadProfiles(current);
        }

        /// <summary>
        /// An unsaved profile can only be saved through New. A saved profile offers Rename and
        /// Delete instead. Export and Import stay visible in both cases.
        /// </summary>
        private void UpdateProfileButtons(SettingsProfile profile)
        {
            if (profile.IsUnsaved)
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
        /// Handles list selection. An empty list is ignored, and a deselection puts the last row
        /// back. A different profile is activated, except on the very first selection.
        /// _brainSettings is then reread from the active brain, because activation may change it.
        /// Saved profiles are committed, and the profile is remembered in _activeProfile.
        /// </summary>
        private void OnProfileSelected(int row)
        {
            // Both the data source and the item collection are checked, because a row index is
            // used on Items below.
            if (_profileList.DataSource.RowCount == 0 || _profileList.Items.Count == 0)
            {
                return;
            }
            // Reselecting raises SelectionChanged again, which re-enters this method with the
            // restored row.
            if (row == -1 && _lastSelectedRow != -1)
            {
                _profileList.SelectRow(_lastSelectedRow);
                return;
            }
            _lastSelectedRow = row;
            SettingsProfile profile = (SettingsProfile)_profileList.Items[row];
            if (_firstSelection)
            {
                _firstSelection = false;
            }
            else if (_activeProfile != profile)
            {
                profile.Activate();
            }
            _brainSettings = ((DesktopSettingsService)_settings).ActiveBrain.Settings;
            // Profile buttons and editing controls exist only in full mode.
            if (_mode == DialogMode.Full)
            {
                LoadSettingsIntoControls();
                UpdateProfileButtons(profile);
            }
            _profileList.ScrollToRow(row);
            if (!profile.IsUnsaved)
            {
                profile.Commit();
            }
            _activeProfile = profile;
        }

        /// <summary>
        /// When a saved profile was edited (_baseProfile set), the user first chooses between
        /// saving as a new profile and another option. A null answer cancels. Any answer other than
        /// the save-as-new text commits the edits into _baseProfile. Otherwise a name prompt
        /// follows, asks before overwriting an existing name, and then creates the profile.
        /// </summary>
        private void OnNewClicked(object sender, EventArgs e)
        {
            if (_baseProfile != null)
            {
                string saveAsNew = Localizer.GetText(DecodeString("\u0004./93\u0004D3\n\u001EïãÀóÇÄÕ\u0099í¤º¶\u009B\u0092¦\u008A\u0081¿pxguO", "(ÐO÷ÚyGÛ0û`"), 0, false);
                string answer = DesktopApp.Dialogs.Ask(Localizer.GetText(DecodeString("", "o¨³\u0019øB'õÓÑÊnkÈ"), 0, false), string.Format(Localizer.GetText(DecodeString("QuBF^_\u0011\u0004?52\u000C=\u0018\u0012\u0013à¢ÁÿÑÄÎÕØ\u0081³»ª\u0094\u008E\u0080\u0092¸mj~vGw\\ZQ3>", ""), 0, false), _baseProfile.Name), new string[] { saveAsNew, Localizer.GetText(DecodeString("1\u0015âæþÿ±äßÕÒ¬\u009D¸²³\u0080Â¼\u008Cg{gewQIqO5< 8", "Û\r\u009FìcñZ¥\u008A"), 0, false) });
                if (answer == null)
                {
                    return;
                }
                // Answers are compared by button text, so the same localized string must be used
                // for the button and the comparison.
                if (answer != saveAsNew)
                {
                    _baseProfile.Commit();
                    ReloadProfiles(_baseProfile);
                    return;
                }
            }

            TextInputDialog dialog = new TextInputDialog(Localizer.GetText(DecodeString("XJK]WXh\u000F&:\u000B\u0007$\u001F\u001Bèé½ÉÀÞÊâÕ¡¦·\u0098\u0093³\u0087\u0081\u0090a", "Dº\u009A\u0082\r"), 0, false), Localizer.GetText(DecodeString("¥\u0081\u008E\u009A\u0092b\"Qh@AAbU!&7w4\u000F\u000B\u0018\u0019ÍëüýÏÊÌ×Þª¦¼³»\u0097", "UTy¾7¨BwÊ|"), 0, false), "", 40, name =>
            {
                // Names are matched case-sensitively against every stored profile.
                if (SettingsProfile.GetAll(null).Any(p => p.Name == name))
                {
                    string overwrite = Localizer.GetText(DecodeString("\u0014>?\t\u0003\u0014TÃúîÿóðÃ×Ô¥é\u0081£¹\u0091\u009D\u0083\u0091tbL`hWE_", "&97¹X\u009Cåñ¡\u00ADÊ"), 0, false);
                    if (DesktopApp.Dialogs.Ask(Localizer.GetText(DecodeString("", "E×ªÈ6\u001B"), 0, false), string.Format(Localizer.GetText(DecodeString("eANZR#e\u0010+\u0001\u000E\0!\u0014æçô¶ËÎÈÙÞ\u0083¥¢²¿\u0081\u0095¶\u0082kzddZLM_U&\u0018=90\u0014\u001F", ""), 0, false), name), new string[] { overwrite, Localizer.GetText(DecodeString("a_ELP(c\u0017:\u000C\n\u0015\u001B", "¢éX>³t×"), 0, false) }) != overwrite)
                    {
                        return;
                    }
                }
                SettingsProfile created = SettingsProfile.Create(name);
                ReloadProfiles(created);
            }, true);
            dialog.ShowModal(this);
        }

        /// <summary>
        /// After the user confirms, deletes the selected profile and reloads the list with a null
        /// selection, so the IsCurrent profile is selected.
        /// </summary>
        private void OnDeleteClicked(object sender, EventArgs e)
        {
            string delete = Localizer.GetText(DecodeString("", ";ýZ:ñ\"¶"), 0, false);
            if (DesktopApp.Dialogs.Ask(Localizer.GetText(DecodeString("", "t,\u000C\u0005è"), 0, false), Localizer.GetText(DecodeString("?ëèüøù\u008BîÁÛ¨¦\u009B¾¸\u0089\u008EÜ½ddjbx`BSU/ \u001E'3\u000E\u001A\u0005", "8ïª¨í@=7~\u0005"), 0, false), new string[] { delete, Localizer.GetText(DecodeString("<ðøçõÏ\u0086ì×Ó§®¾", "£³p¶ÑB"), 0, false) }) == delete)
            {
                ((SettingsProfile)_profileList.Items[_profileList.SelectedRow]).Delete();
                if (_profileList.Items.Count == 1)
                {
                    SettingsProfile.GetCurrent();
                }
                ReloadProfiles(null);
            }
        }

        /// <summary>
        /// On macOS the filter uses the profile extension without its first character, for example
        /// ".abc" becomes "abc". Elsewhere a prefix is put before the full extension. A null result
        /// from Import shows an error and leaves the list unchanged.
        /// </summary>
        private void OnImportClicked(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog(Localizer.GetText(DecodeString("", ""), 0, false));
            string pattern = PlatformInfo.IsMac ? FileTypes.Profile.Extension.Substring(1) : DecodeString("f", "be\u001Ch\u00A0m(5~ÀÑ") + FileTypes.Profile.Extension;
            dialog.Filters.Add(new FileDialogFilter(DecodeString("sFPQ&9", "¬Õ[I7Èó\""), new string[] { pattern }));
            dialog.ActiveFilter = dialog.Filters[0];
            dialog.Multiselect = false;
            if (!dialog.Run(MainWindow.Instance))
            {
                return;
            }
            SettingsProfile imported = SettingsProfile.Import(dialog.FileName);
            if (imported == null)
            {
                DesktopApp.Dialogs.Show(Localizer.GetText(DecodeString("", ""), 0, false), Localizer.GetText(DecodeString("\u0007#040\u0001C6\tãàþÃöÀÁÖ\u0094\u0088¦¹·±\u008D\u008F°\u008B`aaBuAFW\u007F)++", "®^§\u008E`Õ-\u0090ñ¦ÌåÝ"), 0, false));
                return;
            }
            ReloadProfiles(imported);
        }

        /// <summary>
        /// Copies the selected profile's file to the chosen path and overwrites any existing file.
        /// The parent folder is remembered for the next export. Any other extension is replaced,
        /// for example "theme.txt" becomes "theme" plus the profile extension. A name without an
        /// extension gets it appended, because Path.GetExtension returns an empty string.
        /// </summary>
        private void OnExportClicked(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            SettingsProfile profile = (SettingsProfile)_profileList.Items[_profileList.SelectedRow];
            dialog.InitialFileName = profile.Name + FileTypes.Profile.Extension;
            dialog.CurrentFolder = DesktopApp.Preferences.LastExportFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (dialog.Run(MainWindow.Instance))
            {
                string source = profile.FilePath;
                string target = dialog.FileName;
                string folder = Directory.GetParent(target).FullName;
                if (Directory.Exists(folder))
                {
                    DesktopApp.Preferences.LastExportFolder = folder;
                }
                if (Path.GetExtension(target) != FileTypes.Profile.Extension)
                {
                    target = target.Substring(0, target.Length - Path.GetExtension(target).Length) + FileTypes.Profile.Extension;
                }
                File.Copy(source, target, true);
                DesktopApp.Dialogs.Show(Localizer.GetText(DecodeString("", "\u001E7_«}Y"), 0, false), Localizer.GetText(DecodeString("", ""), 0, false), new string[] { Localizer.GetText(DecodeString("9÷ýäøð\u008Bãø", "üÔ\u000B\u009EY\r6"), 0, false) });
            }
        }

        /// <summary>
        /// Renames by deleting the selected profile and creating a new one under the entered name.
        /// The same overwrite confirmation as for New is asked when that name is already in use.
        /// </summary>
        private void OnRenameClicked(object sender, EventArgs e)
        {
            SettingsProfile profile = (SettingsProfile)_profileList.Items[_profileList.SelectedRow];
            TextInputDialog dialog = new TextInputDialog(Localizer.GetText(DecodeString("", "ü2z7Ã\u008F"), 0, false), profile.Name, profile.Name, 40, name =>
            {
                if (SettingsProfile.GetAll(null).Any(p => p.Name == name))
                {
                    string overwrite = Localizer.GetText(DecodeString("¹lm\u007FuF\u0006mD\\-%\u00061\u0005\n\u000B[3õïãïíÏÙÑù·½¤¸°", ""), 0, false);
                    if (DesktopApp.Dialogs.Ask(Localizer.GetText(DecodeString("", "/ºJüïm"), 0, false), string.Format(Localizer.GetText(DecodeString("ÀâóõÏÀ\u0080÷Î¢£¿\u008C·\u0083\u0080\u0091ÕWbtuzgAF^#-)\u0012&\u000C\u001F\u0007\tÅáîúòÃûÀÖ\u00AD·º", ""), 0, false), name), new string[] { overwrite, Localizer.GetText(DecodeString("ÐìÔÓÁÛ\u0092\u0080«¿»º\u008A", "Î\u009A¾jþ\u0008ýÐ"), 0, false) }) != overwrite)
                    {
                        return;
                    }
                }
                profile.Delete();
                profile = SettingsProfile.Create(name);
                ReloadProfiles(profile);
            }, true);
            dialog.ShowModal(this);
        }

        /// <summary>
        /// Selecting the row stored while hidden raises the first OnProfileSelected, which fills
        /// the controls.
        /// </summary>
        protected override void OnShown()
        {
            base.OnShown();
            _profileList.FocusedRow = _initialRow;
            _profileList.SelectRow(_initialRow);
        }

        /// <summary>
        /// The global reference is cleared only if it still points to this instance, so a different
        /// dialog stored there is kept.
        /// </summary>
        protected override void OnClosed()
        {
            Logger.Debug(LogText.Format(DecodeString("'\u0012äåê¶ÙÍÊÞÖ§ç§¦ü\u0081\u008F\u0098\u0096g'mysPOU\u0016", ""), System.Array.Empty<object>()), 508);
            if (DesktopApp.OpenSettingsDialog == this)
            {
                DesktopApp.OpenSettingsDialog = null;
            }
            base.OnClosed();
        }

        /// <summary>
        /// Returns true only when a file was chosen. The image is applied immediately and its
        /// folder is remembered as LastImageFolder. The filter's patterns differ between macOS and
        /// other platforms.
        /// </summary>
        private bool ChooseBackgroundImage()
        {
            OpenFileDialog dialog = new OpenFileDialog(Localizer.GetText(DecodeString("", "\u0007Ä\u0084ôùSæ)"), 0, false));
            dialog.Multiselect = false;
            EnsureImageFolder();
            dialog.CurrentFolder = DesktopApp.Preferences.LastImageFolder;
            FileDialogFilter filter;
            if (PlatformInfo.IsMac)
            {
                filter = new FileDialogFilter(DecodeString("áÂ×Ú¡¸", ""), new string[] { DecodeString("¯¼´", "7\rG:%w\u0002"), DecodeString("Ó°¢©", "ýî\u0011»¸i`¢¸Q$"), DecodeString("ª\u008F\u008F", "\u009ApÙõd$G´%¤¸¬`³ª\u0006$\u009E") });
            }
            else
            {
                filter = new FileDialogFilter(DecodeString("§\u0098\u009Dcna", "øî\u0089}"), new string[] { DecodeString("87JWI", "¾S\u0010ï"), DecodeString("A\\\u0013ðâé", ""), DecodeString("('`yy", "h\u0091r\u0095çê3H") });
            }
            dialog.Filters.Add(filter);
            dialog.ActiveFilter = filter;
            string file = null;
            // Runs without an owner window, unlike the import and export dialogs.
            if (dialog.Run())
            {
                file = dialog.FileName;
            }
            if (string.IsNullOrEmpty(file))
            {
                return false;
            }
            _backgroundImagePath = file;
            ApplySetting(BrainSettingKey.BackgroundImage);
            DesktopApp.Preferences.LastImageFolder = Directory.GetParent(dialog.FileName).FullName;
            return true;
        }

        /// <summary>
        /// When LastImageFolder is empty or names a folder that no longer exists, assigns the
        /// desktop path to ImageFolder.
        /// </summary>
        public static void EnsureImageFolder()
        {
            if (string.IsNullOrEmpty(DesktopApp.Preferences.LastImageFolder) || !Directory.Exists(DesktopApp.Preferences.LastImageFolder))
            {
                DesktopApp.Preferences.ImageFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
        }

        /// <summary>
        /// Builds the layout. Size depends on mode, and in ProfilesOnly mode the method returns
        /// right after the profile list, so nothing below exists there. The font combo is filled in
        /// _fontNames order, which LoadSettingsIntoControls relies on. Each alignment combo gets
        /// three items in the index order ApplySetting expects. _backgroundImageCheck is created
        /// before BuildColorRows, which reads its state. The colors tab is selected last.
        /// </summary>
        private void InitializeComponent()
        {
            Title = Localizer.GetText(DecodeLayoutString("\u0006 1;1\u0002B1\u0008àááÂõÁÆ×\u0097\u0094®º¹¹", ",û%ôÞ9JÏ×\\\\y{"), 0, false);
            Width = _mode == DialogMode.ProfilesOnly ? 200 : 520;
            Height = _mode == DialogMode.ProfilesOnly ? 225 : 340;
            Padding = 0;

            Xwt.VBox root = new Xwt.VBox();
            Content = root;

            Xwt.HBox hb = new Xwt.HBox();
            hb.MarginBottom = 0;
            root.PackStart(hb);

            Xwt.VBox vbox = new Xwt.VBox();
            vbox.WidthRequest = 170;
            vbox.Margin = 15;
            vbox.MarginBottom = 0;
            vbox.MarginRight = 0;
            vbox.HeightRequest = _mode == DialogMode.ProfilesOnly ? PlatformInfo.IsMac ? 220 : 190 : 270;
            hb.PackStart(vbox);

            Label lblLabel = new StyledLabel(_mode == DialogMode.ProfilesOnly ? Localizer.GetText(DecodeLayoutString("µ\u0091akar2aXPQQ\u0012%16\u0007G#\u0012\u0012àïçÎÉÍÂÓ", "}%F\tirüìÝ"), 0, false) : Localizer.GetText(DecodeLayoutString("1\u0015âæþÿ±äßÕÒ¬\u009D¸²³\u0080Â§\u0092gdud", "\u009ET"), 0, false));
            vbox.PackStart(lblLabel);

            _profileList = new ProfileListBox();
            _profileList.HorizontalScrollPolicy = ScrollPolicy.Never;
            _profileList.SelectionMode = SelectionMode.Single;
            _profileList.SelectionChanged += delegate
            {
                OnProfileSelected(_profileList.SelectedRow);
            };
            vbox.PackStart(_profileList, true);
            _profileList.SetFocus();

            if (_mode == DialogMode.ProfilesOnly)
            {
                return;
            }

            Xwt.HBox buttonBar = new Xwt.HBox();
            buttonBar.MarginLeft = 8;
            buttonBar.MarginRight = 8;
            if (PlatformInfo.IsLinux)
            {
                buttonBar.Margin = 15;
            }
            _newButton = new StyledButton(Localizer.GetText(DecodeLayoutString("ú÷âéäîòÜçè×¤ßÿÑÛÓÆÀÒŒÏæåÞÖÏÙÑ", "¼¸³Âº¾ÓµÆÕˆÅÇ´ºÃÏŸÐÛÈÐâÂÃÃ×"), 0, false));
            _renameButton = new StyledButton(Localizer.GetText(DecodeLayoutString("ºolxtE\u0007rE_,\"\u00072\u0004\u0005\nX/áåóôÅåÛÁÈ¬¤", "ðÁ\u00157\u00ADá¯ñè\u0011Ü´"), 0, false));
            _deleteButton = new StyledButton(Localizer.GetText(DecodeLayoutString("·¶»¼¶­¶«¼¶­¶«¼¶­¶«¼¶­¶«¼¶­¶«¼¶­¶«¼¶­¶«¼¶­¶«ÊÜÔßÐÖØÛÑŒÊßÉßÅÔÐÊš¬¶¬\u00AD\u008D¬¬ú¶­ µ­¶«¼¶­¶«¼¶­¶«¼¶­¶«¼¶­", "§Ë½Ï¹¾Êºµ¹ÈªÏÑ¿ÅÍÏ¥ÝÝÒË×ÕÖ÷ÜÎÐÚÙ"), 0, false));
            _exportButton = new StyledButton(Localizer.GetText(DecodeLayoutString("_Q_FV.i\u000B-,\u000C\u0018\u0005", "ä²·Ó·ãÕ‘üðõä³ÚÙÚÞÜ"), 0, false));
            _importButton = new StyledButton(Localizer.GetText(DecodeLayoutString("l@H7%?v\u0016\u000B\u001D\u001B\tö", ""), 0, false));
            buttonBar.PackStart(_newButton, false);
            buttonBar.PackStart(_renameButton, false);
            buttonBar.PackStart(_deleteButton, false);
            buttonBar.PackEnd(_exportButton, false);
            buttonBar.PackEnd(_importButton, false);
            _renameButton.Visible = false;
            _deleteButton.Visible = false;
            _exportButton.Visible = true;
            _importButton.Visible = true;

            root.PackEnd(buttonBar, true);

            _newButton.Clicked += new EventHandler(OnNewClicked);
            _renameButton.Clicked += new EventHandler(OnRenameClicked);
            _deleteButton.Clicked += new EventHandler(OnDeleteClicked);
            _importButton.Clicked += new EventHandler(OnImportClicked);
            _exportButton.Clicked += new EventHandler(OnExportClicked);

            Xwt.VBox vbox2 = new Xwt.VBox();
            hb.PackStart(vbox2);
            vbox2.WidthRequest = 320;

            _tabs = new TabStrip();
            vbox2.PackStart(_tabs, true);
            _tabs.FillWidth = true;
            _tabs.Margin = 15;
            _tabs.MarginBottom = 0;

            Xwt.ScrollView scroll = new StyledScrollView()
            {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Never,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                BackgroundColor = UiColors.RowBackground,
                CanGetFocus = false
            };
            _colorRowsBox = new Xwt.VBox() { Spacing = 0 };
            scroll.Content = _colorRowsBox;

            Xwt.VBox vb = new Xwt.VBox()
            {
                BackgroundColor = UiColors.Border
            };
            vb.PackStart(scroll, true, true);

            _colorsTab = _tabs.AddTab(Localizer.GetText(DecodeLayoutString("Ó÷ÄÀÜÝï\u008A½·´\u008A¿\u009A\u009Clm!UrHD@J", "\u0012OsÂ»ì"), 0, false), vb);

            Xwt.HBox hlom;
            Xwt.VBox vb2 = new Xwt.VBox()
            {
                BackgroundColor = UiColors.PanelBackground,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                Spacing = PlatformInfo.IsMac ? 3 : 6
            };
            vb = new Xwt.VBox()
            {
                BackgroundColor = UiColors.Border,
                WidthRequest = 240,
            };
            vb.PackStart(vb2, true, true);

            _appearanceTab = _tabs.AddTab(Localizer.GetText(DecodeLayoutString("ä¢˜á®·µžá«‰º­Ì˜••¤Í˜—Ï™Ê˜½Î˜¢ÖÐ£", "\u009E:B+¾P\u0098æ\u008C¾\u00AD+:¿"), 0, false), vb);

            Xwt.Label omt = new StyledLabel(Localizer.GetText(DecodeLayoutString("ÐÔÔÑû¬¡ÚØÕÜÓÝ", "Ø\u000C\u0087bä^\u0002×="), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            omt.Font = omt.Font.WithWeight(FontWeight.Bold);
            vb2.PackStart(omt);

            Xwt.HBox hbti = new Xwt.HBox();
            vb2.PackStart(hbti);
            Xwt.VBox vmomt = new Xwt.VBox();
            hbti.PackStart(vmomt);
            _backgroundImageCheck = new StyledCheckBox()
            {
                MarginLeft = 30,
                MarginTop = 4,
                MarginBottom = 4,
                MarginRight = 10,
                WidthRequest = 100
            };
            _backgroundImageCheck.Label = Localizer.GetText(DecodeLayoutString("^HICYZj\t 8\t\t:\u001D\u0019îï¿ÏþÊÁÄÚ²¬¢", "ÖÜÄÅËÈÆÌÇŽÒÖÛÓÜÕŽÂÎÚØÂÝÈÃÎÚÅÄÖŸíÑë¬é´¤"), 0, false);
            vmomt.PackStart(_backgroundImageCheck);

            _chooseImageButton = new StyledButton(Localizer.GetText(DecodeLayoutString("ØÁ§½ÿ¢­¿¢½­÷ï¤´éÂÉÅèý¥ì¤¥óâïÜ²°ÏãÞ²", "\u008A·°ÝO\u009B"), 1, false));
            hbti.PackStart(_chooseImageButton);

            _imageOptionsBox = new Xwt.VBox();
            vb2.PackStart(_imageOptionsBox);

            _openImageButton = new StyledButton(Localizer.GetText(DecodeLayoutString("oicqhhYq5/Á²Á·²²¶±²´¼ª²¼¼Á²¼´²²²Ñ”", "\u009B¹µG½,By"), 0, false)) { MarginRight = 90, MarginLeft = 30 };
            _imageOptionsBox.PackStart(_openImageButton);

            CreateComboRow(DecodeLayoutString("lomo_size", ""), 100, 100, out hlom, out _horizontalAlignmentCombo);
            _horizontalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("¼ifbz{\rhCYV(\u0019<>\u000F\u000C^;\u001Bãø", "Ü:\u0088Y*õ\u007F:"), 0, false));
            _horizontalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("EanzrC\u0005pK!. \u00014\u0006\u0007\u0014V<ããàþÐ", ")\u000F¤$~Õ9"), 0, false));
            _horizontalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("x»ÿìÐØ¡‘âÙ¿½¨µ", ""), 0, false));
            _imageOptionsBox.PackStart(hlom);

            CreateComboRow(DecodeLayoutString("", "Ñ\tZ\u001E;\u0091"), 100, 100, out hlom, out _verticalAlignmentCombo);
            _verticalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("ðÒ£¥¿°ð§\u009E\u0092\u0093l]xrs@\u0002gU1", ""), 0, false));
            _verticalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("", "\u0018l²AVùÊ¹}H¥"), 0, false));
            _verticalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("\u00AD\u0099\u0096\u0092ij:YPHYYj-)>?O*\0\u0002\tëæ", "\u007FW\"ðØ»Äì\u0085ky\u00A0\u0006<"), 0, false));
            _imageOptionsBox.PackStart(hlom);

            BuildColorRows();

            CreateComboRow(DecodeLayoutString("\u0089½º\u008E\u0086\u0097Ù¼tl}uvAUZ[k\n<4\u0015", "³L\u000E¿\u000Fë¤="), 50, 200, out hlom, out _fontCombo);
            hlom.MarginTop = 10;

            if (_fontNames != null)
            {
                foreach (string d in _fontNames)
                {
                    _fontCombo.Items.Add(d);
                }
            }

            vb2.PackStart(hlom);

            Xwt.Label lbl2 = new StyledLabel(Localizer.GetText(DecodeLayoutString(">èéãùú\u008AéÀØ©©\u009A½¹\u008E\u008Fß¶oskf", "N´¼ºÚ\u000CõÉ*/E"), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            lbl2.Font = lbl2.Font.WithWeight(FontWeight.Bold);
            vb2.PackStart(lbl2);

            StyledButton resetButton = new StyledButton(Localizer.GetText(DecodeLayoutString("ùîïéžšÏ–ò¶ÞÍ˜±™‹ÊßÌÏ‘½˜‘§Íœ›Ý´ÎÃÄ‘½ò®©ã˜‹˜‘ßÏÐÂ±™˜ž•è˜ÒÎš–", ""), 0, false))
            {
                MarginLeft = 30,
                MarginRight = 100,
            };
            vb2.PackStart(resetButton);
            resetButton.Clicked += delegate
            {
                if (ColorResetPrompt.ConfirmAndReset())
                {
                    ApplySetting(BrainSettingKey.ResetColors);
                }
            };

            _tabs.SelectTab(_colorsTab);
        }

        /// <summary>
        /// Applies the same XOR transform as DecodeString, so for the same key each reverses the
        /// other's output.
        /// </summary>
        private static string DecodeLayoutString(string text, string key)
        {
            char k = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] b = text.ToCharArray();
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = (char)(b[i] ^ (char)((k + (i * 7)) % 255));
            }
            return new string(b);
        }

        /// <summary>
        /// Produces an HBox indented 30 units that holds a localized label of labelWidth and an
        /// empty combo of comboWidth. The caller fills the combo and packs the row.
        /// </summary>
        private void CreateComboRow(string label, int labelWidth, int comboWidth, out Xwt.HBox row, out Xwt.ComboBox combo)
        {
            row = new Xwt.HBox()
            {
                MarginLeft = 30
            };
            row.PackStart(new StyledLabel(Localizer.GetText(label, 0, false)) { WidthRequest = labelWidth });

            combo = new StyledComboBox() { WidthRequest = comboWidth };
            row.PackStart(combo);
        }

        /// <summary>
        /// Places the window 20 units from the left edge of the main window's screen work area,
        /// lifted above the bottom by its height plus 20 plus 80 on macOS or 50 elsewhere. For
        /// example, with Bottom 1080, Height 340 and not macOS: top = 1080 − 340 − 20 − 50 = 670.
        /// </summary>
        public void PositionNearScreenCorner()
        {
            Xwt.Rectangle screen = DesktopApp.Platform.GetWorkArea(MainWindow.Current.Screen);
            double left = screen.X + 20;
            double top = screen.Bottom - Height - 20 - (PlatformInfo.IsMac ? 80 : 50);
            Location = new Xwt.Point(left, top);
        }

        /// <summary>
        /// The returned handler opens a fresh picker for one key, starting from the brain's current
        /// color. Every color change updates the swatch and calls ApplySetting(key). The swatch's
        /// parent row is highlighted until the picker is disposed, and then its previous background
        /// is restored.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateColorClickHandler(ColorSwatch swatch, BrainSettingKey key)
        {
            return delegate (object sender, ButtonEventArgs e)
            {
                if (_colorPicker != null)
                {
                    _colorPicker.Dispose();
                }
                _colorPicker = new ColorPickerWindow(swatch, _brainSettings.Colors.GetColor(key), _defaultColors.GetColor(key), false, 0, -8);
                _colorPicker.ColorChanged += delegate
                {
                    if (_colorPicker.SelectedColor.HasValue)
                    {
                        swatch.SwatchColor = XwtHelper.ToXwtColor(_colorPicker.SelectedColor.Value);
                        swatch.QueueDraw();
                        ApplySetting(key);
                    }
                };
                // The cast holds for rows from BuildColorRows, where each swatch is packed
                // directly into its row HBox.
                Xwt.HBox parentHBox = (Xwt.HBox)swatch.Parent;
                Xwt.Drawing.Color previousParentColor = parentHBox.BackgroundColor;
                parentHBox.BackgroundColor = UiColors.Highlight;
                _colorPicker.Disposed += delegate
                {
                    parentHBox.BackgroundColor = previousParentColor;
                };
                _colorPicker.Show();
            };
        }

        /// <summary>
        /// Rebuilds one row per entry in BrainSettings.ColorKeys, with alternating backgrounds.
        /// Each label text is a localization key built from a prefix plus the setting key's name.
        /// Background and gradient swatches are marked overridden while the image checkbox is on.
        /// Releasing a mouse button on the row opens the picker. On macOS the swatch and label get
        /// their own handlers too.
        /// </summary>
        private void BuildColorRows()
        {
            WidgetHelper.Clear(_colorRowsBox);
            _colorRowsBox.PackStart(new Spacer(2));

            int i = 0;
            foreach (BrainSettingKey s in BrainSettings.ColorKeys)
            {
                Xwt.HBox hb = new Xwt.HBox()
                {
                    BackgroundColor = i % 2 == 0 ? UiColors.RowBackground : UiColors.RowAlternate
                };

                var lbl = new StyledLabel(Localizer.GetText(DecodeLayoutString("hZ[-'(x\u001E\u000B\u0007\u001D\u000B®", "øm\u00932K") + s.ToString(), 0, false)) { WidthRequest = 255, MarginLeft = 5 };
                hb.PackStart(lbl);

                ColorSwatch sw = new ColorSwatch(XwtHelper.ToXwtColor(_brainSettings.Colors.GetColor(s)), 6, 6, 8);
                sw.HeightRequest = 14;
                sw.WidthRequest = 12;

                // Only the two background keys depend on the image checkbox. Every other swatch is
                // never overridden.
                if (s == BrainSettingKey.BackgroundColor || s == BrainSettingKey.BackgroundGradientColor)
                {
                    if (_backgroundImageCheck.State == CheckBoxState.On)
                    {
                        sw.IsOverridden = true;
                    } else
                    {
                        sw.IsOverridden = false;
                    }
                } else
                {
                    sw.IsOverridden = false;
                }

                hb.PackStart(sw);
                hb.ButtonReleased += CreateColorClickHandler(sw, s);

                if (PlatformInfo.IsMac)
                {
                    sw.ButtonReleased += CreateColorClickHandler(sw, s);
                    lbl.ButtonReleased += CreateColorClickHandler(sw, s);
                }

                _colorRowsBox.PackStart(hb);
                i++;
            }
            _colorRowsBox.PackStart(new Spacer(2));
        }

        /// <summary>
        /// Full builds the list, the profile buttons and the tabs. ProfilesOnly builds only the
        /// profile list in a smaller window.
        /// </summary>
        public enum DialogMode : int
        {
            Full = 0,
            ProfilesOnly = 1,
        }
    }
}
