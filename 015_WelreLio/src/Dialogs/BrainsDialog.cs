/*
 * Shows the list of brain entries and lets the user select, create, rename, delete, import and
 * export them; in Full mode it also edits per-brain settings (colors, an external settings file,
 * spell-check language and background image alignment). The constructor loads settings and
 * languages, builds the widgets, fills the list and, in Full mode, hooks the option events and
 * copies the settings into the widgets. Selecting a row goes through OnBrainSelected, which marks
 * the entry current, reloads settings and sets the button visibility. Every edit goes through
 * ApplySetting, which saves the value on the brain, refreshes open brains and then reloads or
 * reselects the list entry. The _isLoading flag is raised while LoadSettings fills the widgets, so
 * that filling them does not write values back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;
using WelreLio.Engine;
using Xwt;
using Xwt.Drawing;
using BrainSettingKey = WelreLio.Core.SettingTypes.BrainSettingKey;
using ImageAlignment = WelreLio.Core.SettingTypes.ImageAlignment;

#nullable disable

namespace WelreLio.Dialogs
{
    /// <summary>
    /// Modal window for managing brain entries; most behaviour depends on _mode, because in
    /// ListOnly mode only the list is built and every settings widget field stays null.
    /// </summary>
    public class BrainsDialog : BaseDialog
    {
        /// <summary>
        /// Class-wide logger; its name goes through DecodeString like the other string literals in
        /// this class.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(DecodeString("\u000C7\u0003/\u0006\u001Aëç¾ÓûÖÇÇÕ±æ\u008D¤¼\u008D\u0085¦\u0091dejRtEG]^", "3ýàFYó.z{\u000FxN\u001E\u0081"));

        /// <summary>
        /// Chosen once in the constructor and read by BuildLayout, OnBrainSelected and the
        /// constructor to decide whether the settings side exists.
        /// </summary>
        private DialogMode _mode;
        /// <summary>
        /// At most one color popup is kept; CreateSwatchClickHandler disposes the previous one
        /// before making a new one, and ApplySetting reads the chosen color from this field.
        /// </summary>
        private ColorPickerPopup _colorPicker;
        private IBrain _brain;
        /// <summary>
        /// Default values offered to the color popup next to the current color of a key.
        /// </summary>
        private BrainSettings.Defaults _defaultSettings;
        /// <summary>
        /// Settings of the brain passed to the constructor; OnBrainSelected reassigns it from the
        /// same brain's Preferences after each selection.
        /// </summary>
        private BrainSettings _settings;
        /// <summary>
        /// Path of the external settings file; null or empty means none, and ApplySetting then
        /// clears external settings instead of loading them.
        /// </summary>
        private string _externalSettingsPath;
        /// <summary>
        /// Set true in the constructor so the first selection event after opening does not call
        /// MarkAsCurrent; OnBrainSelected resets it on its first run.
        /// </summary>
        private bool _suppressSelectionActivation;
        /// <summary>
        /// Entry that was selected when ApplySetting found it not open and switched to the default
        /// entry; OnNewClicked offers to go back to it.
        /// </summary>
        private BrainEntry _previousBrain;
        /// <summary>
        /// Last entry handled by OnBrainSelected, so that reselecting the same entry does not call
        /// MarkAsCurrent again.
        /// </summary>
        private BrainEntry _lastSelectedBrain;
        /// <summary>
        /// True only while LoadSettings runs; the combo handlers check it so that programmatic
        /// selection changes are not saved.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Row to restore when the list reports row -1; it starts at 0, so the first deselection
        /// returns to the top row.
        /// </summary>
        private int _lastSelectedRow;
        /// <summary>
        /// Row of the current entry recorded by RefreshBrainList while the window is not yet
        /// visible; OnShown selects it.
        /// </summary>
        private int _initialRow;
        private VBox _colorRows;
        private Button _chooseExternalButton;
        private CheckBox _externalSettingsCheck;
        private VBox _externalSettingsBox;
        private ComboBox _languageCombo;
        private ComboBox _horizontalAlignmentCombo;
        private ComboBox _verticalAlignmentCombo;
        private Button _newButton;
        private Button _renameButton;
        private Button _deleteButton;
        private Button _exportButton;
        private Button _importButton;
        private Button _editExternalButton;
        private ListBox _brainList;
        private TabPanel _tabs;
        private TabPage _colorsTab;
        private TabPage _optionsTab;
        /// <summary>
        /// Spell-check languages in combined, deduplicated and sorted order; it stays empty in
        /// ListOnly mode, because only Full mode calls LoadLanguages.
        /// </summary>
        private List<string> _languages = new List<string>();

        /// <summary>
        /// The order matters: settings and languages must exist before BuildLayout, which fills the
        /// language combo and builds color rows from _settings. LoadSettings must run after
        /// HookSettingsEvents so that its _isLoading guard applies to the hooked combos.
        /// </summary>
        public BrainsDialog(IBrain brain, DialogMode mode, BrainEntry initialBrain = null)
        {
            Log.Info(LogText.Format(DecodeString("¢\u0095`av:eANZR#k;*@\u0008\u001E\u0010\u0012æî¿", "\r\u009BfçÖÛõ\u007Fr\u000C"), Array.Empty<object>()), 42);
            _brain = brain;
            _mode = mode;
            if (mode == DialogMode.Full)
            {
                // Full mode casts the interface to Brain; a different IBrain implementation would
                // throw here.
                _settings = ((Brain)brain).Preferences.Settings;
                _externalSettingsPath = ((Brain)brain).GetExternalSettingsPath(false);
                _defaultSettings = new BrainSettings.Defaults();
                LoadLanguages();
            }

            BuildLayout();
            if (initialBrain == null)
            {
                // Without an explicit entry the dialog falls back to the default entry, creating
                // it if needed.
                initialBrain = BrainEntry.GetOrCreateDefault();
            }

            // Raised before the list is filled so the selection that follows does not mark an
            // entry current.
            _suppressSelectionActivation = true;
            RefreshBrainList(initialBrain);
            if (mode == DialogMode.Full)
            {
                HookSettingsEvents();
                LoadSettings();
            }
        }

        /// <summary>
        /// Merges platform and dictionary languages, removes duplicates and sorts with the default
        /// string comparer; for example ["en","de"] plus ["de","fr"] becomes ["de","en","fr"].
        /// </summary>
        private void LoadLanguages()
        {
            string[] platformLanguages = App.Platform.GetSpellCheckLanguages();
            _languages.AddRange(platformLanguages);
            _languages.AddRange(Ixlerio.Spelling.Dictionaries.GetAvailableLanguages());
            _languages = _languages.Distinct().ToList();
            _languages.Sort();
        }

        /// <summary>
        /// Wires the Options tab widgets; it is only called in Full mode, after BuildLayout has
        /// created them.
        /// </summary>
        private void HookSettingsEvents()
        {
            _chooseExternalButton.Clicked += (sender, e) =>
            {
                ChooseExternalSettingsFile();
            };
            // Turning the box on opens the file chooser and keeps the box on only if a file was
            // picked, otherwise it reverts to Off. Turning it off hides the related widgets, drops
            // the path and applies the change, which clears the external settings on the brain.
            _externalSettingsCheck.Clicked += (sender, e) =>
            {
                if (_externalSettingsCheck.State == CheckBoxState.On)
                {
                    if (ChooseExternalSettingsFile())
                    {
                        _chooseExternalButton.Visible = true;
                        _externalSettingsBox.Visible = true;
                        return;
                    }

                    _externalSettingsCheck.State = CheckBoxState.Off;
                    return;
                }

                _chooseExternalButton.Visible = false;
                _externalSettingsBox.Visible = false;
                _externalSettingsPath = null;
                ApplySetting(BrainSettingKey.ExternalSettingsFile);
            };
            _languageCombo.SelectionChanged += (sender, e) =>
            {
                if (!_isLoading)
                {
                    ApplySetting(BrainSettingKey.SpellCheckLanguage);
                }
            };
            // Both alignment combos apply the same key, because ApplySetting combines the two
            // indexes into one alignment value.
            _horizontalAlignmentCombo.SelectionChanged += (sender, e) =>
            {
                if (!_isLoading)
                {
                    ApplySetting(BrainSettingKey.BackgroundImageAlignment);
                }
            };
            _verticalAlignmentCombo.SelectionChanged += (sender, e) =>
            {
                if (!_isLoading)
                {
                    ApplySetting(BrainSettingKey.BackgroundImageAlignment);
                }
            };
            // Reads the path again from the brain instead of _externalSettingsPath, and only opens
            // the file and posts a notification tagged with the brain id and account user id when
            // the file exists.
            _editExternalButton.Clicked += (sender, e) =>
            {
                string path = ((Brain)_brain).GetExternalSettingsPath(false);
                if (File.Exists(path))
                {
                    App.Platform.OpenFile(path);
                    Notification notification = Notification.Create(
                        Localizer.GetText(DecodeString("3\u0017äàüý\u008FêÝ×Ôª\u009Fº¼\u008D\u0082À¢\u009DhgbxPB\\vS3#4<", "à¥¦J\u0086Û"), 0, false),
                        ((Brain)_brain).Id,
                        ((Brain)_brain).Account.UserId,
                        Notification.Kind.SettingsFile,
                        NotificationLevel.Normal);
                    ((Brain)_brain).Services.Notifications.Post(notification);
                }
            };
        }

        /// <summary>
        /// Refills the list from BrainEntry.GetAll and selects the entry flagged IsCurrent; the
        /// argument only reaches GetAll, and the code here picks the row by IsCurrent. With no
        /// entries at all, the dialog closes itself after a 100 ms timeout, and the old items stay
        /// in place until then.
        /// </summary>
        private void RefreshBrainList(BrainEntry brainToSelect)
        {
            int? rowToSelect = null;
            BrainEntry[] entries = BrainEntry.GetAll(brainToSelect);
            if (entries.Length == 0)
            {
                UiUtil.Timeout(100, () =>
                {
                    Log.Warn(LogText.Format(DecodeString("äÏÛ\u009B·ê¶½«Æ\u0099\u009C\u009E#~y}rC^\u0014W+:$y~&\0\u001C\tèæè¶éÌÎ\u0092Ý©¦¢º»Í", "m¶Ò°7"), Array.Empty<object>()), 131);
                    Close();
                    return false;
                });
            }
            else
            {
                _brainList.Items.Clear();
                for (int i = 0; i < entries.Length; i++)
                {
                    BrainEntry entry = entries[i];
                    _brainList.Items.Add(entry, entry.Name);
                    // If several entries were flagged current, the last one wins; if none is, no
                    // row is selected and _initialRow keeps its previous value.
                    if (entry.IsCurrent)
                    {
                        // Before the window is shown, selecting a row is deferred: the row is
                        // stored in _initialRow and OnShown applies it.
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

            if (rowToSelect.HasValue)
            {
                _brainList.SelectRow(rowToSelect.Value);
            }
        }

        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where seed is the sum of the first four key
        /// characters; % binds tighter than ^, so the mask is always 0 to 254. Example: seed 400
        /// and i = 2 gives a mask of (400 + 14) % 255 = 159. Applying it twice with the same key
        /// gives back the input.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Only valid in Full mode; in ListOnly mode _tabs is never created.
        /// </summary>
        public void ShowOptionsTab()
        {
            _tabs.SelectTab(_optionsTab);
        }

        public void ShowColorsTab()
        {
            _tabs.SelectTab(_colorsTab);
        }

        /// <summary>
        /// Copies the brain's settings into the widgets under the _isLoading guard, so the combo
        /// handlers ignore the selection changes made here. The color rows are rebuilt each time so
        /// the swatches show current colors and their disabled state.
        /// </summary>
        private void LoadSettings()
        {
            _isLoading = true;
            WidgetTools.ClearBox(_colorRows);
            BuildColorRows();
            _externalSettingsPath = ((Brain)_brain).GetExternalSettingsPath(false);
            // An empty path is treated like a missing one: the box is unchecked and the file
            // button and alignment box are hidden.
            if (string.IsNullOrEmpty(_externalSettingsPath))
            {
                _externalSettingsCheck.State = CheckBoxState.Off;
                _chooseExternalButton.Visible = false;
                _externalSettingsBox.Visible = false;
            }
            else
            {
                _externalSettingsCheck.State = CheckBoxState.On;
                _chooseExternalButton.Visible = true;
                _externalSettingsBox.Visible = true;
            }

            // The language lookup has three steps. First search _languages, whose order matches
            // the combo items added in BuildLayout. Then search the combo items, which may hold a
            // value appended earlier. Finally append the stored value. Example: with 3 languages
            // and a stored "xx" in neither place, "xx" is added and index 3 is selected.
            int appendedIndex = -1;
            _languageCombo.SelectedIndex = -1;
            if (_languages != null)
            {
                appendedIndex = _languages.Count;
                for (int i = 0; i < _languages.Count; i++)
                {
                    if (_languages[i].Equals(_settings.SpellCheckLanguage))
                    {
                        _languageCombo.SelectedIndex = i;
                        break;
                    }
                }

                if (_languageCombo.SelectedIndex == -1 && _languageCombo.Items != null)
                {
                    for (int i = 0; i < _languageCombo.Items.Count; i++)
                    {
                        if (_languageCombo.Items[i].Equals(_settings.SpellCheckLanguage))
                        {
                            _languageCombo.SelectedIndex = i;
                            break;
                        }
                    }
                }

                if (_languageCombo.SelectedIndex == -1)
                {
                    _languageCombo.Items.Add(_settings.SpellCheckLanguage);
                    _languageCombo.SelectedIndex = appendedIndex;
                }
            }

            // The horizontal combo index is 0 for Left, 1 for Center and 2 for Right; any other
            // value leaves the combo as it was.
            switch (_settings.BackgroundImageAlignment)
            {
                case ImageAlignment.TopLeft:
                case ImageAlignment.MiddleLeft:
                case ImageAlignment.BottomLeft:
                    _horizontalAlignmentCombo.SelectedIndex = 0;
                    break;
                case ImageAlignment.MiddleCenter:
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

            // The vertical combo index is 0 for Top, 1 for Middle and 2 for Bottom; for example
            // MiddleRight gives horizontal 2 and vertical 1.
            switch (_settings.BackgroundImageAlignment)
            {
                case ImageAlignment.TopLeft:
                case ImageAlignment.TopCenter:
                case ImageAlignment.TopRight:
                    _verticalAlignmentCombo.SelectedIndex = 0;
                    break;
                case ImageAlignment.MiddleCenter:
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

            _isLoading = false;
        }

        /// <summary>
        /// Saves the setting for one key, then always runs the tail that reloads the selected entry
        /// or switches to the default entry. Exceptions from the save are logged with the key and
        /// message and do not stop that tail.
        /// </summary>
        private void ApplySetting(BrainSettingKey key)
        {
            try
            {
                switch (key)
                {
                    // Loads the file only when a path is set and exists; otherwise it clears
                    // external settings. LoadSettings then shows the values that result.
                    case BrainSettingKey.ExternalSettingsFile:
                        if (_externalSettingsPath != null && File.Exists(_externalSettingsPath))
                        {
                            ((Brain)_brain).LoadExternalSettings(_externalSettingsPath);
                        }
                        else
                        {
                            ((Brain)_brain).ClearExternalSettings();
                        }

                        BrainEntry.RefreshOpenBrains(true, false);
                        LoadSettings();
                        break;
                    case BrainSettingKey.SpellCheckLanguage:
                        // The combo holds plain strings, so its selected item is cast directly;
                        // the value is stored on _settings and on the brain.
                        _settings.SpellCheckLanguage = (string)_languageCombo.SelectedItem;
                        ((Brain)_brain).SaveSetting(BrainSettingKey.SpellCheckLanguage, _settings.SpellCheckLanguage);
                        BrainEntry.RefreshOpenBrains(false, false);
                        break;
                    case BrainSettingKey.BackgroundImageAlignment:
                        // Maps the two combo indexes back to one alignment. Any index other than 0
                        // or 1 takes the last branch, so an index of -1 on both combos gives
                        // BottomRight. It is saved as the enum name string.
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
                                alignment = ImageAlignment.MiddleCenter;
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

                        _settings.BackgroundImageAlignment = alignment;
                        ((Brain)_brain).SaveSetting(BrainSettingKey.BackgroundImageAlignment, _settings.BackgroundImageAlignment.ToString());
                        BrainEntry.RefreshOpenBrains(true, false);
                        break;
                    // Editing either background color first turns off external settings;
                    // BuildColorRows disables these two swatches while the external box is
                    // checked. The color is stored as its ARGB integer in decimal text.
                    case BrainSettingKey.BackgroundColor:
                    case BrainSettingKey.BackgroundGradientColor:
                        _externalSettingsCheck.State = CheckBoxState.Off;
                        ((Brain)_brain).ClearExternalSettings();
                        ((Brain)_brain).SaveSetting(key, _colorPicker.SelectedColor.Value.ToArgb().ToString());
                        _settings.Colors.SetColor(key, _colorPicker.SelectedColor.Value);
                        BrainEntry.RefreshOpenBrains(true, true);
                        LoadSettings();
                        break;
                    // Theme saves nothing here; the caller still gets the reload tail below.
                    case BrainSettingKey.Theme:
                        break;
                    // Any other color key is saved without touching external settings; the value
                    // must come from the open color popup.
                    default:
                        ((Brain)_brain).SaveSetting(key, _colorPicker.SelectedColor.Value.ToArgb().ToString());
                        _settings.Colors.SetColor(key, _colorPicker.SelectedColor.Value);
                        BrainEntry.RefreshOpenBrains(false, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(DecodeString("", ""), new object[] { EnumNames.Describe(key).ToString(), ex.Message }), 329);
            }

            // Uses the current list selection. An entry that is already open is reloaded.
            // Otherwise the dialog remembers it in _previousBrain and refreshes the list towards
            // the default entry.
            BrainEntry selected = (BrainEntry)_brainList.Items[_brainList.SelectedRow];
            if (selected.IsOpen)
            {
                selected.Load();
                return;
            }

            BrainEntry fallback = BrainEntry.GetOrCreateDefault();
            _previousBrain = selected;
            RefreshBrainList(fallback);
        }

        /// <summary>
        /// An open entry shows only New; any other entry shows Rename and Delete instead. Export
        /// and Import stay visible in both cases.
        /// </summary>
        private void UpdateButtons(BrainEntry entry)
        {
            if (entry.IsOpen)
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
        /// Handles every list selection change; it does nothing while the list is empty.
        /// </summary>
        private void OnBrainSelected(int row)
        {
            if (_brainList.DataSource.RowCount == 0 || _brainList.Items.Count == 0)
            {
                return;
            }

            // A deselection (row -1) immediately reselects the last row, so the list keeps a
            // selection.
            if (row == -1 && _lastSelectedRow != -1)
            {
                _brainList.SelectRow(_lastSelectedRow);
                return;
            }

            _lastSelectedRow = row;
            var selected = (BrainEntry)_brainList.Items[row];
            // The first call after construction only clears the flag; later calls mark the entry
            // current unless it was already the last one handled.
            if (_suppressSelectionActivation)
            {
                _suppressSelectionActivation = false;
            }
            else if (_lastSelectedBrain != selected)
            {
                selected.MarkAsCurrent();
            }

            // Settings are read again before LoadSettings so the widgets show the brain's present
            // preferences.
            _settings = ((Brain)_brain).Preferences.Settings;
            if (_mode == DialogMode.Full)
            {
                LoadSettings();
                UpdateButtons(selected);
            }

            _brainList.ScrollToRow(row);

            if (!selected.IsOpen)
            {
                selected.Load();
            }

            _lastSelectedBrain = selected;
        }

        /// <summary>
        /// If an earlier edit moved away from an entry that was not open, the user is first asked
        /// whether to create a new entry or return to that one. A null answer cancels, and any
        /// answer other than create loads the old entry and reselects it.
        /// </summary>
        private void OnNewClicked(object sender, EventArgs e)
        {
            if (_previousBrain != null)
            {
                string createAnswer = Localizer.GetText(DecodeString("", "]\u009Fn3x"), 0, false);
                string answer = App.Dialogs.Ask(
                    Localizer.GetText(DecodeString("", ""), 0, false),
                    string.Format(Localizer.GetText(DecodeString("ù\u00ADª¾¶\u0087É¬\u0087\u009DmeFqEJK\u001Bn&:=9<\u0003(\u000C\u0012ñýùùùáÅÒÖ®¯\u009F¤²\u0089\u009B\u0086", "\u0017¾)¾¹&\u0016¢EØ"), 0, false), _previousBrain.Name),
                    new[] { createAnswer, Localizer.GetText(DecodeString("çÃÐÔÐ¡ã\u0096©\u0083\u0080\u009E£\u0096c`q5m_UEI7%'?#\u001D\u001B\u0002\u0012ê", ">\u001D@\u0008®\tGx"), 0, false) });
                if (answer == null)
                {
                    return;
                }

                if (answer != createAnswer)
                {
                    _previousBrain.Load();
                    RefreshBrainList(_previousBrain);
                    return;
                }
            }

            var dialog = new TextInputDialog(
                Localizer.GetText(DecodeString("BduwMN\u001EuL$%=\u000E\t\r\u0002\u0013S×êäüôÏËØÙ\u0082¹\u0085±«\u008A\u0088", "e®\u000Bæ¹(ûv\u0013"), 0, false),
                Localizer.GetText(DecodeString("&\0\u0011\u001B\u0011â¢ÑèÀÁÁâÕ¡¦·÷´\u008F\u008B\u0098\u0099Jj\u007F|pKOVY+%=<:\u0014", "~È\u000C\u000FxH.RH"), 0, false),
                "",
                40,
                name =>
                {
                    // Names are compared with ==, so the check is exact and case-sensitive. An
                    // existing name needs an explicit overwrite answer, otherwise the callback
                    // returns without creating anything.
                    if (BrainEntry.GetAll(null).Any(existing => existing.Name == name))
                    {
                        string overwriteAnswer = Localizer.GetText(DecodeString("ÅáîúòÃ\u0085ðË¡®\u00A0\u0081´\u0086\u0087\u0094ÖOqkgkQCE]}39 4\u000C", "z1ìèó\u00177°"), 0, false);
                        if (App.Dialogs.Ask(
                                Localizer.GetText(DecodeString("©\u009D\u009Aoev6]TL]U\u0016!5:;K?\u0012\u000CäÜçóðÁêÁí©³¢°", ""), 0, false),
                                string.Format(Localizer.GetText(DecodeString("\\vGA[\\l\u000B\"67\u000B8\u001B\u001Fìí¡ÂõÁÆ×ø¬µ«´¸\u009A¯\u0089\u0091ss}QuBF^_o4\"9+\u0016", "Oüëß£ÀÑ\u008B5ó\u0017"), 0, false), name),
                                new[] { overwriteAnswer, Localizer.GetText(DecodeString("\u008Aº¢©\u008B\u0085Üº`flsq", "¶²¨¶t¨Â\u001EJÁ"), 0, false) }) != overwriteAnswer)
                        {
                            return;
                        }
                    }

                    BrainEntry created = BrainEntry.Create(name);
                    RefreshBrainList(created);
                },
                true);
            dialog.ShowModal(this);
        }

        /// <summary>
        /// Deletes the selected entry after confirmation; only the first answer option counts as
        /// yes.
        /// </summary>
        private void OnDeleteClicked(object sender, EventArgs e)
        {
            string deleteAnswer = Localizer.GetText(DecodeString("¹v~ewq\u0008iQW'=5", "§3{¥§\u0019l"), 0, false);

            if (App.Dialogs.Ask(
                    Localizer.GetText(DecodeString("", ""), 0, false),
                    Localizer.GetText(DecodeString("", ""), 0, false),
                    new[] { deleteAnswer, Localizer.GetText(DecodeString("mCI0$<w#\u0006\0\u0016\u0019ï", "åA¢e\u0091\t"), 0, false) }) == deleteAnswer)
            {
                ((BrainEntry)_brainList.Items[_brainList.SelectedRow]).Remove();
                // Items still includes the removed entry here, so a count of 1 means the list is
                // about to be empty; a default entry is then ensured before the refresh.
                if (_brainList.Items.Count == 1)
                {
                    BrainEntry.GetOrCreateDefault();
                }

                RefreshBrainList(null);
            }
        }

        /// <summary>
        /// Imports one entry file chosen by the user; a cancelled chooser returns early and a
        /// failed import (null) shows a message instead.
        /// </summary>
        private void OnImportClicked(object sender, EventArgs e)
        {
            var open = new OpenFileDialog(Localizer.GetText(DecodeString("qR6\"&/&\0\u0011\u001B\u0011â¢ÀÿÍÍÌÂû\u00AD§·\u009D\u0089\u0086\u0082\u009A\u009BPbfuE", ""), 0, false));
            // On macOS the filter pattern is the extension without its first character (".abc"
            // becomes "abc"); on other systems a decoded prefix is placed before the full
            // extension.
            string pattern = OS.IsMac ? FileFormats.BrainFile.Extension.Substring(1) : DecodeString("í", "") + FileFormats.BrainFile.Extension;
            open.Filters.Add(new FileDialogFilter(DecodeString("Ðã÷ôÅÔ", "ìÒ6\u008EF>\u00AD£3j\u007F\u000Fçó"), new[] { pattern }));
            open.ActiveFilter = open.Filters[0];
            open.Multiselect = false;
            if (!open.Run(MainWindowHost.Frame))
                return;

            BrainEntry imported = BrainEntry.Import(open.FileName);
            if (imported == null)
            {
                App.Dialogs.Inform(
                    Localizer.GetText(DecodeString("\u0095±¾\u008A\u0082\u0093ÕAxpqqrEQV'g\u0004>*\t\t", "*Ò£1o\u0082\u0010"), 0, false),
                    Localizer.GetText(DecodeString("mYVR*+}\u0018\u0013\t\u0006\u0018)ìîÿü\u008EîÀÃÝ¯£µ\u009A\u00AD\u0087\u0084\u009A¯ko|}YOAQ", "ûspIï(\u0090"), 0, false));
                return;
            }

            RefreshBrainList(imported);
        }

        /// <summary>
        /// Copies the selected entry's file to a path chosen by the user. The start folder is the
        /// last export folder or, if none is stored, the Desktop.
        /// </summary>
        private void OnExportClicked(object sender, EventArgs e)
        {
            var save = new SaveFileDialog();
            var brain = (BrainEntry)_brainList.Items[_brainList.SelectedRow];
            save.InitialFileName = brain.Name + FileFormats.BrainFile.Extension;
            save.CurrentFolder = App.Preferences.LastExportFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (save.Run(MainWindowHost.Frame))
            {
                var oldPath = brain.FilePath;
                var newPath = save.FileName;

                // The export folder is remembered only when it exists.
                var folder = Directory.GetParent(newPath).FullName;
                if (Directory.Exists(folder))
                {
                    App.Preferences.LastExportFolder = folder;
                }

                // Forces the entry extension: "a.txt" becomes "a" plus the extension, and "a" with
                // no extension stays "a" plus the extension. The comparison is exact, so the same
                // extension in another letter case is also replaced.
                if (Path.GetExtension(newPath) != FileFormats.BrainFile.Extension)
                {
                    newPath = newPath.Substring(0, newPath.Length - Path.GetExtension(newPath).Length) + FileFormats.BrainFile.Extension;
                }

                // Overwrites an existing target file without asking; any overwrite prompt is left
                // to the save dialog.
                File.Copy(oldPath, newPath, true);

                App.Dialogs.Inform(
                    Localizer.GetText(DecodeString("Ìàè×Åß\u0096ú¾½»©\u0096", "7öP\u0010\u00ADÔsSê\u0008\u000C"), 0, false),
                    Localizer.GetText(DecodeString("", ""), 0, false),
                    new[] { Localizer.GetText(DecodeString("æÞÆÍ¯©à\u009A\u0097", "¾ýÉ\u001E"), 0, false) });
            }
        }

        /// <summary>
        /// The selected entry is captured before the input dialog opens, so the rename applies to
        /// that entry even if the selection changes meanwhile.
        /// </summary>
        private void OnRenameClicked(object sender, EventArgs e)
        {
            var selected = (BrainEntry)_brainList.Items[_brainList.SelectedRow];
            var dialog = new TextInputDialog(
                Localizer.GetText(DecodeString("ÜöÇÁÛÜì\u008B¢¶·\u008B¸\u009B\u009Fol>E{KM^_\u0015!;:8", "ûn\u008C¡[\u0092Â"), 0, false),
                selected.Name,
                selected.Name,
                40,
                newName =>
                {
                    // The duplicate check also matches the entry being renamed, so keeping the
                    // same name still asks for the overwrite answer.
                    if (BrainEntry.GetAll(null).Any(existing => existing.Name == newName))
                    {
                        string overwriteAnswer = Localizer.GetText(DecodeString("û¯¬¸´\u0085Ç²\u0085\u009Foc@sGDU\u0019q3)!-\u0013\u0001\u001B\u0013?ñÿæöÎ", "~X½+\u0098\u0082O"), 0, false);
                        if (App.Dialogs.Ask(
                                Localizer.GetText(DecodeString("\u0091µ\u0082\u0086\u009E\u009F.E|tuM~Y]R#c\u0007:\u0014\u000C$\u001F\u001BèéÒéõÁÛÚØ", "If¯vé´¤×q\u0083\u0085"), 0, false),
                                string.Format(Localizer.GetText(DecodeString("4\u001E\u001Féãô´ãÚÎßÓ\u0090£·´\u0085Éº\u009D\u0099inSuRBOQE\u000628++\u0015)\u001D\u001Aîæ÷ÇìÊÁÃÎ", ""), 0, false), newName),
                                new[] { overwriteAnswer, Localizer.GetText(DecodeString("a_ELP(c\u0017:\u000C\n\u0015\u001B", "ýiZa\u0099"), 0, false) }) != overwriteAnswer)
                        {
                            return;
                        }
                    }

                    // A rename is done as Remove followed by Create with the new name, and the
                    // list then selects the new entry.
                    selected.Remove();
                    selected = BrainEntry.Create(newName);
                    RefreshBrainList(selected);
                },
                true);
            dialog.ShowModal(this);
        }

        /// <summary>
        /// Applies the row that RefreshBrainList stored while the window was hidden; this selection
        /// reaches OnBrainSelected with _suppressSelectionActivation still set.
        /// </summary>
        protected override void OnShown()
        {
            base.OnShown();
            _brainList.FocusedRow = _initialRow;
            _brainList.SelectRow(_initialRow);
        }

        protected override void OnClosed()
        {
            Log.Info(LogText.Format(DecodeString("OJL]R\u001E\u0001%26\u000E\u000FO\u001F\u000E¤é÷ðÎÀ\u008EÖÐ¬¹´¼ñ", "IN$_Ð\u0003¨ç%]\u008DÕ·"), Array.Empty<object>()), 508);
            // The app-wide reference is cleared only if it still points to this instance, so a
            // newer dialog stays registered.
            if (App.BrainsDialog == this)
            {
                App.BrainsDialog = null;
            }

            base.OnClosed();
        }

        /// <summary>
        /// Returns true only when the user picked a file. It then stores the path, applies it at
        /// once and remembers the file's folder for the next chooser. The filter patterns differ
        /// between macOS and other systems.
        /// </summary>
        private bool ChooseExternalSettingsFile()
        {
            var fileDialog = new OpenFileDialog(Localizer.GetText(DecodeString("", "â8\u0012x¡Ôòî6"), 0, false));
            fileDialog.Multiselect = false;
            EnsureSettingsFolder();
            fileDialog.CurrentFolder = App.Preferences.LastSettingsFolder;
            FileDialogFilter filter;
            if (OS.IsMac)
            {
                filter = new FileDialogFilter(DecodeString("", "÷\u0013\u0016Â\\À\"ßÂ§"), new[] { DecodeString(";(8", ""), DecodeString("ûèúÁ", ""), DecodeString("ùþð", "\u009F\u0013imÍ\\") });
            }
            else
            {
                filter = new FileDialogFilter(DecodeString("ìÁÒÝ¤»", "´Çï9û\u0005¯ÂÔvS\u008E"), new[] { DecodeString("\u0010o\"?1", "êv\u0002ÖÏá¤]oÔ"), DecodeString("Ñ-`a}x", "Ky5\u0002õÌÓ\u0081"), DecodeString("¸·ÐÉÉ", "Â(g@Óí\u0089Y¼ßÑùI") });
            }

            fileDialog.Filters.Add(filter);
            fileDialog.ActiveFilter = filter;

            string fileName = null;

            if (fileDialog.Run())
                fileName = fileDialog.FileName;

            if (string.IsNullOrEmpty(fileName))
                return false;

            _externalSettingsPath = fileName;
            ApplySetting(BrainSettingKey.ExternalSettingsFile);
            App.Preferences.LastSettingsFolder = Directory.GetParent(fileDialog.FileName).FullName;
            return true;
        }

        /// <summary>
        /// When LastSettingsFolder is empty or no longer exists, DefaultSettingsFolder is set to
        /// the Desktop.
        /// </summary>
        public static void EnsureSettingsFolder()
        {
            if (string.IsNullOrEmpty(App.Preferences.LastSettingsFolder) || !Directory.Exists(App.Preferences.LastSettingsFolder))
            {
                App.Preferences.DefaultSettingsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
        }

        /// <summary>
        /// Builds all widgets. ListOnly mode gets a 200x225 window with just the list and returns
        /// early; Full mode is 520x340 and adds buttons, a Colors tab and an Options tab.
        /// </summary>
        private void BuildLayout()
        {
            Title = Localizer.GetText(DecodeLayoutString("ý©¦¢º»Í¨\u0083\u0099iiZ}yNO\u001FlV2!1", "àµ³o\u001FP"), 0, false);
            Width = _mode == DialogMode.ListOnly ? 200 : 520;
            Height = _mode == DialogMode.ListOnly ? 225 : 340;
            Padding = 0;

            var mainBox = new VBox();
            Content = mainBox;
            var topRow = new HBox();
            topRow.MarginBottom = 0;
            mainBox.PackStart(topRow);

            var listColumn = new VBox();
            listColumn.WidthRequest = 170;
            listColumn.Margin = 15;
            listColumn.MarginBottom = 0;
            listColumn.MarginRight = 0;
            // List height is 220 on macOS or 190 elsewhere in ListOnly mode, and 270 in Full mode.
            listColumn.HeightRequest = _mode == DialogMode.ListOnly ? (OS.IsMac ? 220 : 190) : 270;
            topRow.PackStart(listColumn);

            Label listTitle = new ThemedLabel(_mode == DialogMode.ListOnly
                ? Localizer.GetText(DecodeLayoutString("áÅÒÖ®¯á\u0094¯\u0085\u0082\u009C\u00ADimbs3wN^\\#3\u001A=9\u000E\u000F", ""), 0, false)
                : Localizer.GetText(DecodeLayoutString("", "è6Ôpyü"), 0, false));
            listColumn.PackStart(listTitle);

            _brainList = new BrainListBox();
            _brainList.HorizontalScrollPolicy = ScrollPolicy.Never;
            _brainList.SelectionMode = SelectionMode.Single;
            // Every selection change, including ones made in code through SelectRow, is routed to
            // OnBrainSelected.
            _brainList.SelectionChanged += (sender, e) =>
            {
                OnBrainSelected(_brainList.SelectedRow);
            };
            listColumn.PackStart(_brainList, true);
            _brainList.SetFocus();

            if (_mode == DialogMode.ListOnly)
            {
                return;
            }

            var buttonRow = new HBox();
            buttonRow.MarginLeft = 8;
            buttonRow.MarginRight = 8;
            if (OS.IsWindows)
            {
                buttonRow.Margin = 15;
            }

            _newButton = new ThemedButton(Localizer.GetText(DecodeLayoutString("ÆàñûñÂ\u0082ñÈ\u00A0¡¡\u0082µ\u0081\u0086\u0097×Riys_Q_FV.", ""), 0, false));
            _renameButton = new ThemedButton(Localizer.GetText(DecodeLayoutString("", "\u0093+\u008CÝä"), 0, false));
            _deleteButton = new ThemedButton(Localizer.GetText(DecodeLayoutString("¬\u0080\u0088pd|7dBBPH&", "Íq¶ø\u000B\u008D\t"), 0, false));
            _exportButton = new ThemedButton(Localizer.GetText(DecodeLayoutString("", "B\u0080;ßÜïG\u00ADrÜ"), 0, false));
            _importButton = new ThemedButton(Localizer.GetText(DecodeLayoutString("", ""), 0, false));
            buttonRow.PackStart(_newButton, false);
            buttonRow.PackStart(_renameButton, false);
            buttonRow.PackStart(_deleteButton, false);
            buttonRow.PackEnd(_exportButton, false);
            buttonRow.PackEnd(_importButton, false);
            // Rename and Delete start hidden; UpdateButtons shows them once a selected entry is
            // not open.
            _renameButton.Visible = false;
            _deleteButton.Visible = false;
            _exportButton.Visible = true;
            _importButton.Visible = true;
            mainBox.PackEnd(buttonRow, true);
            _newButton.Clicked += OnNewClicked;
            _renameButton.Clicked += OnRenameClicked;
            _deleteButton.Clicked += OnDeleteClicked;
            _importButton.Clicked += OnImportClicked;
            _exportButton.Clicked += OnExportClicked;

            var settingsColumn = new VBox();
            topRow.PackStart(settingsColumn);
            settingsColumn.WidthRequest = 320;
            _tabs = new TabPanel();
            settingsColumn.PackStart(_tabs, true);
            _tabs.StretchTabs = true;
            _tabs.Margin = 15;
            _tabs.MarginBottom = 0;

            ScrollView colorScroll = new ThemedScrollView
            {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Never,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                BackgroundColor = ThemeColors.RowBackground,
                CanGetFocus = false
            };
            _colorRows = new VBox { Spacing = 0 };
            colorScroll.Content = _colorRows;
            var tabContent = new VBox { BackgroundColor = ThemeColors.Border };
            tabContent.PackStart(colorScroll, true, true);
            _colorsTab = _tabs.AddTab(Localizer.GetText(DecodeLayoutString("ßËÈÜØÙë\u008E¡»\u0088\u0086»\u009E\u0098hi=YND@DN", "\u009CX¶ï"), 0, false), tabContent);

            HBox comboRow;
            var optionsBox = new VBox
            {
                BackgroundColor = ThemeColors.PanelBackground,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                Spacing = OS.IsMac ? 3 : 6
            };
            tabContent = new VBox { BackgroundColor = ThemeColors.Border, WidthRequest = 240 };
            tabContent.PackStart(optionsBox, true, true);
            _optionsTab = _tabs.AddTab(Localizer.GetText(DecodeLayoutString("qU\"&>?q$\u001F\u0015\u0012ìÝøòóÀ\u0082üÊµ¡\u00A0¸®", "\nÝº\u0092=ÕRî|w"), 0, false), tabContent);

            Label externalTitle = new ThemedLabel(Localizer.GetText(DecodeLayoutString("", "\n\nt>Í§ÝóýH"), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            externalTitle.Font = externalTitle.Font.WithWeight(FontWeight.Bold);
            optionsBox.PackStart(externalTitle);
            var externalRow = new HBox();
            optionsBox.PackStart(externalRow);
            var checkColumn = new VBox();
            externalRow.PackStart(checkColumn);
            _externalSettingsCheck = new ThemedCheckBox { MarginLeft = 30, MarginTop = 4, MarginBottom = 4, MarginRight = 10, WidthRequest = 100 };
            _externalSettingsCheck.Label = Localizer.GetText(DecodeLayoutString("¦\u0080\u0091\u009B\u0091a#ViC@^cV !6t6\t\u0003\u001A\råû÷ë", ""), 0, false);
            checkColumn.PackStart(_externalSettingsCheck);
            _chooseExternalButton = new ThemedButton(Localizer.GetText(DecodeLayoutString("~()#9:J)\0\u0018ééÚýùÎÏ\u009FïÞª¡¤º\u0092\u008C\u0082", " ¿ :NÇ\rçî<v-"), 1, false));
            externalRow.PackStart(_chooseExternalButton);
            // The edit button and both alignment combos live in this box, so they are shown only
            // while an external settings file is set.
            _externalSettingsBox = new VBox();
            optionsBox.PackStart(_externalSettingsBox);
            _editExternalButton = new ThemedButton(Localizer.GetText(DecodeLayoutString("", "àI\\P\u0002l"), 0, false)) { MarginRight = 90, MarginLeft = 30 };
            _externalSettingsBox.PackStart(_editExternalButton);

            AddComboRow(DecodeLayoutString("", "ï`o£\u000E\u00AD\u0015?N\u0094?ñ%û"), 100, 100, out comboRow, out _horizontalAlignmentCombo);
            // Item order must stay in line with the 0/1/2 horizontal mapping used by LoadSettings
            // and ApplySetting.
            _horizontalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("gCPTP!c\u0016)\u0003\0\u001E#\u0016àáö´íÍÉÂ", ""), 0, false));
            _horizontalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("", "×µàõÎn\u0005"), 0, false));
            _horizontalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("", "°?ß\n\u0012ÂQ\u007F¹¯"), 0, false));
            _externalSettingsBox.PackStart(comboRow);

            AddComboRow(DecodeLayoutString("+\u001F\u001Cèäõ·âÕÏÜÒ\u0097¢´µºÈ»\u0091\u0089wcrys", "ùo0ÕW<\u00ADE÷\u001F"), 100, 100, out comboRow, out _verticalAlignmentCombo);
            // Item order must stay in line with the 0/1/2 vertical mapping used by LoadSettings
            // and ApplySetting.
            _verticalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("õÑÞª¢³õ\u00A0\u009B\u0091\u009E\u0090ReqvG\u0007dXN", "«@J{}7"), 0, false));
            _verticalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("", "®®¿[©x²"), 0, false));
            _verticalAlignmentCombo.Items.Add(Localizer.GetText(DecodeLayoutString("gCPTP!c\u0016)\u0003\0\u001E#\u0016àáö´ãÇÛÂÒ©", "z¢£b\u0008R÷`6`\u0082¬ÔE±"), 0, false));
            _externalSettingsBox.PackStart(comboRow);

            // Called only after _externalSettingsCheck exists, because BuildColorRows reads its
            // state.
            BuildColorRows();

            AddComboRow(DecodeLayoutString("", ""), 50, 200, out comboRow, out _languageCombo);
            comboRow.MarginTop = 10;
            // Languages are added in _languages order, so the first lookup in LoadSettings can use
            // list indexes as combo indexes.
            if (_languages != null)
            {
                foreach (string language in _languages)
                {
                    _languageCombo.Items.Add(language);
                }
            }

            optionsBox.PackStart(comboRow);

            Label themeTitle = new ThemedLabel(Localizer.GetText(DecodeLayoutString("", ""), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            themeTitle.Font = themeTitle.Font.WithWeight(FontWeight.Bold);
            optionsBox.PackStart(themeTitle);

            var themeButton = new ThemedButton(Localizer.GetText(DecodeLayoutString("¤\u008E\u008F\u0099\u0093c%PkAN@aT&'4v\u001A\u0002\u0004\05íýõäÍÑÕßß", "¸\u0016ü\u0015õC"), 0, false)) { MarginLeft = 30, MarginRight = 100 };
            optionsBox.PackStart(themeButton);
            // A successful theme import applies the Theme key; this saves nothing but runs the
            // reload tail of ApplySetting.
            themeButton.Clicked += (sender, e) =>
            {
                if (ThemeImport.Run())
                {
                    ApplySetting(BrainSettingKey.Theme);
                }
            };

            _tabs.SelectTab(_colorsTab);
        }

        /// <summary>
        /// Builds an indented label-plus-combo row; labelKey goes straight to Localizer, and the
        /// caller packs the returned row.
        /// </summary>
        private void AddComboRow(string labelKey, int labelWidth, int comboWidth, out HBox row, out ComboBox combo)
        {
            row = new HBox { MarginLeft = 30 };
            row.PackStart(new ThemedLabel(Localizer.GetText(labelKey, 0, false)) { WidthRequest = labelWidth });
            combo = new ThemedComboBox { WidthRequest = comboWidth };
            row.PackStart(combo);
        }

        /// <summary>
        /// Same XOR scheme as DecodeString: each character is XORed with (seed + i*7) % 255, with
        /// seed the sum of the first four key characters.
        /// </summary>
        private static string DecodeLayoutString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Places the window 20 px from the screen's left edge and 20 px plus 80 (macOS) or 50
        /// (other systems) above its bottom. Example: bottom 1080, Height 340, not macOS gives y =
        /// 1080 - 340 - 20 - 50 = 670.
        /// </summary>
        public void PositionNearBottomLeft()
        {
            Rectangle bounds = App.Platform.GetScreenBounds(MainWindowHost.Current.Window);
            double x = bounds.X + 20;
            double y = bounds.Bottom - Height - 20 - (OS.IsMac ? 80 : 50);
            Location = new Point(x, y);
        }

        /// <summary>
        /// Makes the click handler for one color row. Each click disposes any open popup and opens
        /// a new one with the key's current and default colors. The row stays highlighted until
        /// that popup is disposed.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateSwatchClickHandler(ColorSwatch swatch, BrainSettingKey key)
        {
            return (sender, e) =>
            {
                if (_colorPicker != null)
                {
                    _colorPicker.Dispose();
                }

                _colorPicker = new ColorPickerPopup(swatch, _settings.Colors.GetColor(key), _defaultSettings.GetColor(key), false, 0, -8);
                _colorPicker.ColorChosen += () =>
                {
                    // A choice without a color value changes nothing; otherwise the swatch is
                    // repainted and the key is applied, and ApplySetting reads the color from
                    // _colorPicker.
                    if (_colorPicker.SelectedColor.HasValue)
                    {
                        swatch.Color = UiUtil.ToXwtColor(_colorPicker.SelectedColor.Value);
                        swatch.QueueDraw();
                        ApplySetting(key);
                    }
                };
                // The swatch's parent is the row HBox built in BuildColorRows; its old background
                // is captured so the dispose handler can restore it.
                var row = (HBox)swatch.Parent;
                Color previousBackground = row.BackgroundColor;
                row.BackgroundColor = ThemeColors.HighlightBackground;
                _colorPicker.Disposed += (s, args) =>
                {
                    row.BackgroundColor = previousBackground;
                };
                _colorPicker.Show();
            };
        }

        /// <summary>
        /// Rebuilds one row per entry of BrainSettings.ColorKeys, with spacers at both ends. Rows
        /// alternate backgrounds: even indexes use RowBackground and odd ones
        /// AlternateRowBackground.
        /// </summary>
        private void BuildColorRows()
        {
            WidgetTools.ClearBox(_colorRows);
            _colorRows.PackStart(new Spacer(2));
            int index = 0;
            foreach (BrainSettingKey key in BrainSettings.ColorKeys)
            {
                var row = new HBox { BackgroundColor = index % 2 == 0 ? ThemeColors.RowBackground : ThemeColors.AlternateRowBackground };
                // The label's localization key is a decoded prefix followed by the enum name of
                // the key.
                Label label = new ThemedLabel(Localizer.GetText(DecodeLayoutString("|V'!;<L*\u001F\u001B\u0011÷¢", "") + key.ToString(), 0, false)) { WidthRequest = 255, MarginLeft = 5 };
                row.PackStart(label);
                var swatch = new ColorSwatch(UiUtil.ToXwtColor(_settings.Colors.GetColor(key)), 6, 6, 8);
                swatch.HeightRequest = 14;
                swatch.WidthRequest = 12;
                // The two background-color swatches are shown disabled while an external settings
                // file is checked, matching ApplySetting turning external settings off when either
                // is edited.
                swatch.IsDisabled = (key == BrainSettingKey.BackgroundColor || key == BrainSettingKey.BackgroundGradientColor)
                    && _externalSettingsCheck.State == CheckBoxState.On;
                row.PackStart(swatch);
                row.ButtonReleased += CreateSwatchClickHandler(swatch, key);
                // On macOS the swatch and label get their own handlers besides the row's.
                if (OS.IsMac)
                {
                    swatch.ButtonReleased += CreateSwatchClickHandler(swatch, key);
                    label.ButtonReleased += CreateSwatchClickHandler(swatch, key);
                }

                _colorRows.PackStart(row);
                index++;
            }

            _colorRows.PackStart(new Spacer(2));
        }

        /// <summary>
        /// Full builds the list and all settings tabs; ListOnly builds only the list.
        /// </summary>
        public enum DialogMode
        {
            Full = 0,
            ListOnly = 1,
        }
    }
}
