/*
 * Builds and drives a window that lists brain entries and, in full mode, edits the selected
 * brain's settings and fail-over options. The constructor loads the settings, builds the layout,
 * fills the list and then hooks the setting controls, in that order, because the layout reads the
 * settings and the hooks need the controls to exist. Choosing a row loads and activates that entry
 * and refreshes the settings view. Edits go through SaveSetting, which writes the value to the
 * brain, applies the changes and then reconciles the list selection. RefreshSettings pushes stored
 * values into the controls, and the isRefreshing flag keeps the combo box handlers from saving
 * those values back.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Data;
using WelreLio.Values;

namespace WelreLio.Forms
{
    /// <summary>
    /// Settings window for brains; one instance at a time is tracked through
    /// DesktopApp.BrainSettingsWindow, which OnClosed clears.
    /// </summary>
    public class BrainSettingsForm : BaseWindow
    {
        /// <summary>
        /// Chooses how much of the window is built: Full adds the buttons, tabs and setting
        /// controls, while ListOnly stops after the brain list.
        /// </summary>
        public enum DisplayMode
        {
            Full = 0,
            ListOnly = 1
        }

        /// <summary>
        /// Logger named through DecodeString; all log calls in the form go through it.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(DecodeString("", "¨[¥\u0017»©¢\u0085PcVY\u001FÊ"));

        private DisplayMode displayMode;
        /// <summary>
        /// Popup currently open for a setting value; SaveSetting reads its SelectedValue, so it has
        /// to be assigned before a value change is saved.
        /// </summary>
        private SettingValuePopup settingPopup;
        private Brain brain;
        private BrainSettings.Defaults defaultSettings;
        private BrainSettings settings;
        private List<string> indexLanguages = new List<string>();
        private List<BrainSettingTypes.SettingEntry> settingEntries;
        /// <summary>
        /// Fail-over file path being edited; null means fail-over is off, and SaveSetting uses it
        /// to decide between setting and clearing the fail-over.
        /// </summary>
        private string failOverPath;
        /// <summary>
        /// Entry selected in the list but not active when a setting was saved; OnNewBrainClicked
        /// offers to switch to it before creating a new brain.
        /// </summary>
        private BrainEntry pendingEntry;
        /// <summary>
        /// Entry handled by the previous selection, compared by reference so a reselection of the
        /// same entry skips Load.
        /// </summary>
        private BrainEntry lastSelectedEntry;
        /// <summary>
        /// Row of the last real selection, restored when the list reports row -1.
        /// </summary>
        private int lastSelectedRow;
        /// <summary>
        /// Row of the current entry found while the window was hidden; OnShown selects it because
        /// selecting before the window shows has no visible effect here.
        /// </summary>
        private int initialRow;
        /// <summary>
        /// True until the first selection arrives, so that selection does not reload the entry
        /// whose settings the constructor already read.
        /// </summary>
        private bool isFirstSelection;
        /// <summary>
        /// Set while RefreshSettings writes values into the combo boxes so their SelectionChanged
        /// handlers do not save those values back.
        /// </summary>
        private bool isRefreshing;

        // Controls
        private VBox settingsListBox;

        private Button chooseFailOverButton;

        private CheckBox failOverCheckBox;

        private VBox failOverOptionsBox;

        private ComboBox indexLanguageComboBox;

        private ComboBox blockModeComboBox;

        private ComboBox blockLevelComboBox;

        private Button newBrainButton;

        private Button renameBrainButton;

        private Button deleteBrainButton;

        private Button exportBrainButton;

        private Button importBrainButton;

        private Button openFailOverButton;

        private ListBox brainListBox;

        private TabView tabView;

        private TabItem settingsTab;

        private TabItem databaseTab;

        /// <summary>
        /// selectedEntry is optional; when null, the current entry is used.
        /// </summary>
        public BrainSettingsForm(Brain brain, DisplayMode displayMode, BrainEntry selectedEntry = null)
        {
            Log.Info(LogMessage.Format(DecodeString("\u009E¹½²\u0083Í°\u0092bf~\u007F?O^\u0014T2,>2:K", "¹\u0017B·\u0082"), Array.Empty<object>()), 43);
            this.brain = brain;
            this.displayMode = displayMode;
            switch (displayMode)
            {
                // Only full mode reads settings, setting entries, the fail-over path and defaults;
                // ListOnly leaves them null, and no code path that needs them runs in that mode.
                case DisplayMode.Full:
                    settings = brain.SettingsStore.Settings;
                    settingEntries = brain.GetSettingsData().Entries;
                    failOverPath = brain.GetFailOverPath(false);
                    defaultSettings = new BrainSettings.Defaults();
                    LoadIndexLanguages();
                    break;
            }
            // The layout must come after the settings are loaded, because BuildSettingRows inside
            // it reads settings.Values.
            BuildLayout();
            if (selectedEntry == null)
            {
                selectedEntry = BrainEntry.GetCurrent();
            }

            // Set before PopulateBrains so that the selection it may trigger is treated as the
            // first one and does not call Load.
            isFirstSelection = true;
            PopulateBrains(selectedEntry);
            // Events are hooked only after the controls exist, and RefreshSettings runs last to
            // push the stored values into them.
            switch (displayMode)
            {
                case DisplayMode.Full:
                    HookSettingEvents();
                    RefreshSettings();
                    break;
            }
        }

        /// <summary>
        /// Merges the platform's index languages with the analyzer names, removes duplicates with
        /// ordinal string equality and sorts the result; for example, two lists that both contain
        /// the same name yield that name once.
        /// </summary>
        private void LoadIndexLanguages()
        {
            string[] array = DesktopApp.Platform.GetIndexLanguages();
            indexLanguages.AddRange(array);
            indexLanguages.AddRange(Ixlerio.Analysis.LanguageAnalyzers.GetNames());
            indexLanguages = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Distinct(indexLanguages));
            indexLanguages.Sort();
        }

        private void HookSettingEvents()
        {
            // The choose button reopens the file picker without touching the checkbox;
            // ChooseFailOverFile saves on its own.
            chooseFailOverButton.Clicked += delegate
            {
                ChooseFailOverFile();
            };
            // Turning the checkbox on asks for a file first; if the picker is cancelled, the
            // checkbox is set back to off, so it stays on only with a chosen path.
            failOverCheckBox.Clicked += new EventHandler(delegate (object sender, EventArgs e)
            {
                if (failOverCheckBox.State == CheckBoxState.On)
                {
                    if (ChooseFailOverFile())
                    {
                        chooseFailOverButton.Visible = true;
                        failOverOptionsBox.Visible = true;
                    }
                    else
                    {
                        failOverCheckBox.State = CheckBoxState.Off;
                    }
                }
                else
                {
                    // Turning it off hides the fail-over controls and nulls the path, so the save
                    // below takes the ClearFailOver branch.
                    chooseFailOverButton.Visible = false;
                    failOverOptionsBox.Visible = false;
                    failOverPath = null;
                    SaveSetting(BrainSettingTypes.BrainSettingKey.DeleteDbFailOver);
                }
            });
            // Each combo handler saves only for user changes; during RefreshSettings isRefreshing
            // is true and the change is ignored.
            indexLanguageComboBox.SelectionChanged += new EventHandler(delegate (object sender, EventArgs e)
            {
                if (!isRefreshing)
                {
                    SaveSetting(BrainSettingTypes.BrainSettingKey.FileQueueIndexMode);
                }
            });
            blockModeComboBox.SelectionChanged += new EventHandler(delegate (object sender, EventArgs e)
            {
                if (!isRefreshing)
                {
                    SaveSetting(BrainSettingTypes.BrainSettingKey.DbBlockMode);
                }
            });
            // The level combo saves under the same DbBlockMode key as the mode combo, because one
            // enum value combines both selections.
            blockLevelComboBox.SelectionChanged += new EventHandler(delegate (object sender, EventArgs e)
            {
                if (!isRefreshing)
                {
                    SaveSetting(BrainSettingTypes.BrainSettingKey.DbBlockMode);
                }
            });
            // Does nothing when the fail-over file is gone; otherwise opens it with the platform
            // and records a fail-over event in the brain's event log.
            openFailOverButton.Clicked += new EventHandler(delegate (object sender, EventArgs e)
            {
                if (System.IO.File.Exists(brain.GetFailOverPath(false)))
                {
                    DesktopApp.Platform.OpenFile(brain.GetFailOverPath(false));
                    BrainEvent brainEvent = BrainEvent.Create(Localizer.GetText(DecodeString("ÄîïùóÄ\u0084óÊÞ¯£\u0080³\u0087\u0084\u0095Ù©gaxkCYUE}*<:?\u0005", "¨´\u0001\"µçF\u0088M"), 0, false), brain.Id, brain.Account.UserId, BrainEvent.EventKind.FailOver, EventScope.Include);
                    brain.Services.EventLog.Add(brainEvent);
                }
            });
        }

        /// <summary>
        /// Refills the list from BrainEntry.GetAll and selects the row whose entry is current, not
        /// necessarily selectedEntry itself.
        /// </summary>
        private void PopulateBrains(BrainEntry selectedEntry)
        {
            int? selectedIndex = default(int?);
            BrainEntry[] array = BrainEntry.GetAll(selectedEntry);
            // With no entries, the window is closed after a 100 ms delay instead of at once, and
            // the list is left as it was.
            if (array.Length == 0)
            {
                UiHelper.RunLater(100, delegate
                {
                    Log.Warn(LogMessage.Format(DecodeString("", "Ö×d¸î¶Ô"), Array.Empty<object>()), 133);
                    Close();
                    return false;
                });
            }
            else
            {
                brainListBox.Items.Clear();
                for (int i = 0; i < array.Length; i++)
                {
                    BrainEntry entry = array[i];
                    brainListBox.Items.Add(entry, entry.Name);
                    if (entry.IsCurrent)
                    {
                        // Selecting a row is only done when the window is visible; before that,
                        // the row is kept in initialRow and OnShown selects it.
                        if (base.Visible)
                        {
                            selectedIndex = i;
                        }
                        else
                        {
                            initialRow = i;
                        }
                    }
                }
            }

            // When no entry is current, or the window is hidden, no row is selected here.
            if (selectedIndex.HasValue)
            {
                brainListBox.SelectRow(selectedIndex.Value);
            }
        }

        public void ShowDatabaseTab()
        {
            tabView.SelectTab(databaseTab);
        }

        public void ShowSettingsTab()
        {
            tabView.SelectTab(settingsTab);
        }

        /// <summary>
        /// Derives one char from the sum of the key's first four characters, then XORs each text
        /// character with (that value + 7 times its index) mod 255; for example, with a sum of 10,
        /// index 2 uses (10 + 14) % 255 = 24. Applying it twice with the same key gives back the
        /// input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) %255));
            }
            return new string(array);
        }

        /// <summary>
        /// Rebuilds the setting rows and writes every stored value into the database controls;
        /// isRefreshing stays true until the end so the combo handlers ignore these programmatic
        /// changes.
        /// </summary>
        private void RefreshSettings()
        {
            isRefreshing = true;
            WidgetUtil.ClearBox(settingsListBox);
            BuildSettingRows();
            failOverPath = brain.GetFailOverPath(false);
            // An empty or null path shows fail-over as off and hides its button and options; any
            // other path shows them.
            if (string.IsNullOrEmpty(failOverPath))
            {
                failOverCheckBox.State = CheckBoxState.Off;
                chooseFailOverButton.Visible = false;
                failOverOptionsBox.Visible = false;
            }
            else
            {
                failOverCheckBox.State = CheckBoxState.On;
                chooseFailOverButton.Visible = true;
                failOverOptionsBox.Visible = true;
            }

            // num keeps the count of known languages, which is the index an appended language will
            // get.
            int num = -1;
            indexLanguageComboBox.SelectedIndex = -1;
            // Searches first the known language list and then the combo items, because an unknown
            // language added by an earlier refresh exists only in the combo.
            if (indexLanguages != null)
            {
                num = indexLanguages.Count;
                for (int i = 0; i < indexLanguages.Count; i++)
                {
                    if (indexLanguages[i].Equals(settings.IndexLanguage))
                    {
                        indexLanguageComboBox.SelectedIndex = i;
                        break;
                    }
                }

                if (indexLanguageComboBox.SelectedIndex == -1 && (indexLanguageComboBox.Items != null))
                {
                    for (int i = 0; i < indexLanguageComboBox.Items.Count; i++)
                    {
                        if (indexLanguageComboBox.Items[i].Equals(settings.IndexLanguage))
                        {
                            indexLanguageComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // A language found in neither place is appended and selected; for example, with 12
                // known languages, the new item lands at index 12 and num is 12.
                if (indexLanguageComboBox.SelectedIndex == -1)
                {
                    indexLanguageComboBox.Items.Add(settings.IndexLanguage);
                    indexLanguageComboBox.SelectedIndex = num;
                }
            }

            // The first word of the BlockMode name picks the mode combo index (Low 0, Medium 1,
            // High 2); for example, MediumHigh gives index 1.
            switch (settings.BlockMode)
            {
                case BrainSettingTypes.DbBlockMode.LowLow:
                case BrainSettingTypes.DbBlockMode.LowMedium:
                case BrainSettingTypes.DbBlockMode.LowHigh:
                    blockModeComboBox.SelectedIndex = 0;
                    break;
                case BrainSettingTypes.DbBlockMode.MediumMedium:
                case BrainSettingTypes.DbBlockMode.MediumLow:
                case BrainSettingTypes.DbBlockMode.MediumHigh:
                    blockModeComboBox.SelectedIndex = 1;
                    break;
                case BrainSettingTypes.DbBlockMode.HighLow:
                case BrainSettingTypes.DbBlockMode.HighMedium:
                case BrainSettingTypes.DbBlockMode.HighHigh:
                    blockModeComboBox.SelectedIndex = 2;
                    break;
            }

            // The second word picks the level combo index in the same order; MediumHigh gives
            // index 2.
            switch (settings.BlockMode)
            {
                case BrainSettingTypes.DbBlockMode.LowLow:
                case BrainSettingTypes.DbBlockMode.MediumLow:
                case BrainSettingTypes.DbBlockMode.HighLow:
                    blockLevelComboBox.SelectedIndex = 0;
                    break;
                case BrainSettingTypes.DbBlockMode.MediumMedium:
                case BrainSettingTypes.DbBlockMode.LowMedium:
                case BrainSettingTypes.DbBlockMode.HighMedium:
                    blockLevelComboBox.SelectedIndex = 1;
                    break;
                case BrainSettingTypes.DbBlockMode.LowHigh:
                case BrainSettingTypes.DbBlockMode.MediumHigh:
                case BrainSettingTypes.DbBlockMode.HighHigh:
                    blockLevelComboBox.SelectedIndex = 2;
                    break;
            }

            isRefreshing = false;
        }
        /// <summary>
        /// Writes one setting identified by key, then reselects the list entry; the selection step
        /// runs even when saving threw, because the exception is only logged.
        /// </summary>
        private void SaveSetting(BrainSettingTypes.BrainSettingKey key)
        {

            try
            {
                switch (key)
                {
                    // Used both to set and to clear the fail-over: an existing file at
                    // failOverPath is stored, anything else clears it; for example, a null path
                    // after the checkbox is turned off clears it.
                    case BrainSettingTypes.BrainSettingKey.DeleteDbFailOver:
                        if (failOverPath != null && System.IO.File.Exists(failOverPath))
                        {
                            brain.SetFailOverPath(failOverPath);
                        }
                        else
                        {
                            brain.ClearFailOver();
                        }

                        BrainEntry.ApplyChanges(true, false);
                        // Refreshes so the checkbox and option visibility match what the brain now
                        // reports.
                        RefreshSettings();
                        break;
                    case BrainSettingTypes.BrainSettingKey.FileQueueIndexMode:
                        // Reads the combo's selected item as a string, so every combo item has to
                        // be a language name.
                        settings.IndexLanguage = (string)indexLanguageComboBox.SelectedItem;
                        brain.SaveSetting(settingEntries, BrainSettingTypes.BrainSettingKey.FileQueueIndexMode, settings.IndexLanguage);
                        BrainEntry.ApplyChanges(false, false);
                        break;
                    // Combines the two combo indices back into one enum value, the reverse of the
                    // mapping in RefreshSettings; for example, mode 2 with level 0 gives HighLow.
                    case BrainSettingTypes.BrainSettingKey.DbBlockMode:
                        BrainSettingTypes.DbBlockMode blockMode;
                        if (blockModeComboBox.SelectedIndex == 0)
                        {
                            if (blockLevelComboBox.SelectedIndex == 0)
                            {
                                blockMode = BrainSettingTypes.DbBlockMode.LowLow;
                            }
                            else
                            {
                                if (blockLevelComboBox.SelectedIndex == 1)
                                {
                                    blockMode = BrainSettingTypes.DbBlockMode.LowMedium;
                                }
                                else
                                {
                                    blockMode = BrainSettingTypes.DbBlockMode.LowHigh;
                                }
                            }
                        }
                        else
                        {
                            if (blockModeComboBox.SelectedIndex == 1)
                            {
                                if (blockLevelComboBox.SelectedIndex == 0)
                                {
                                    blockMode = BrainSettingTypes.DbBlockMode.MediumLow;
                                }
                                else
                                {
                                    if (blockLevelComboBox.SelectedIndex == 1)
                                    {
                                        blockMode = BrainSettingTypes.DbBlockMode.MediumMedium;
                                    }
                                    else
                                    {
                                        blockMode = BrainSettingTypes.DbBlockMode.MediumHigh;
                                    }
                                }
                            }
                            else
                            {
                                if (blockLevelComboBox.SelectedIndex == 0)
                                {
                                    blockMode = BrainSettingTypes.DbBlockMode.HighLow;
                                }
                                else
                                {
                                    if (blockLevelComboBox.SelectedIndex == 1)
                                    {
                                        blockMode = BrainSettingTypes.DbBlockMode.HighMedium;
                                    }
                                    else
                                    {
                                        blockMode = BrainSettingTypes.DbBlockMode.HighHigh;
                                    }
                                }
                            }
                        }

                        settings.BlockMode = blockMode;
                        // Stored as the enum's name through ToString.
                        brain.SaveSetting(settingEntries, BrainSettingTypes.BrainSettingKey.DbBlockMode, settings.BlockMode.ToString());
                        BrainEntry.ApplyChanges(true, false);
                        break;
                    // These two keys also set the fail-over checkbox off and rebuild the rows,
                    // since their rows' highlight depends on that checkbox.
                    case BrainSettingTypes.BrainSettingKey.FilesQueueLimit:
                    case BrainSettingTypes.BrainSettingKey.LogRetentionInDays:
                        failOverCheckBox.State = CheckBoxState.Off;
                        // The raw value is stored as text in the setting entries, while the typed
                        // value goes into settings.Values so the rows show it.
                        brain.SaveSetting(settingEntries, key, settingPopup.SelectedValue.Value.GetRawValue().ToString());
                        settings.Values.SetValue(key, settingPopup.SelectedValue.Value);
                        BrainEntry.ApplyChanges(true, true);
                        RefreshSettings();
                        break;
                    case BrainSettingTypes.BrainSettingKey.FailOverBackupSnapshotIntervalInMinute:
                        break;
                    default:
                        // Every other key from the popup is stored the same way, with a different
                        // flag pair passed to ApplyChanges.
                        brain.SaveSetting(settingEntries, key, settingPopup.SelectedValue.Value.GetRawValue().ToString());
                        settings.Values.SetValue(key, settingPopup.SelectedValue.Value);
                        BrainEntry.ApplyChanges(false, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The log message gets the key's description and the exception message.
                Log.Error(LogMessage.Format(DecodeString("ýßÒÜ°¢¼¾À\u0093\u0086\u0090ÜwnfmIII\u0015W&3q#o\u001BM\u0012\tíä°ãöÀ\u008CçÒ¤¥ª\u0092´\u0085\u0087\u009D\u009E!nn\u007FqAO\u001C\u0019\r\"=&=\u0004\u000FKX\u0004·ðº", "uzaWåI\u0082"), new object[]
				{
                    EnumHelper.GetDescription((Enum)key).ToString(),
                    ex.Message
                }), 330);
            }

            // Reads the selected row's entry; an active entry is activated again, otherwise it
            // becomes pendingEntry and the list is refilled around the current entry.
            BrainEntry selectedEntry = (BrainEntry)brainListBox.Items[brainListBox.SelectedRow];
            if (selectedEntry.IsActive)
            {
                selectedEntry.Activate();
            }
            else
            {
                BrainEntry currentEntry = BrainEntry.GetCurrent();
                pendingEntry = selectedEntry;
                PopulateBrains(currentEntry);
            }
        }

        /// <summary>
        /// An active entry shows only the new button; any other entry shows rename and delete
        /// instead.
        /// </summary>
        private void UpdateBrainButtons(BrainEntry entry)
        {
            if (entry.IsActive)
            {
                newBrainButton.Visible = true;
                renameBrainButton.Visible = false;
                deleteBrainButton.Visible = false;
            }
            else
            {
                newBrainButton.Visible = false;
                renameBrainButton.Visible = true;
                deleteBrainButton.Visible = true;
            }
        }

        /// <summary>
        /// Handles a list selection: restores deselections, loads the entry when it changed,
        /// refreshes the settings view and activates the entry.
        /// </summary>
        private void OnBrainSelected(int row)
        {
            // An empty list leaves everything as it is.
            if (brainListBox.DataSource.RowCount == 0 || brainListBox.Items.Count == 0)
            {
                return;
            }

            // Row -1 means the selection was cleared; the previous row is selected again, which
            // raises this handler once more with that row.
            if (row == -1 && lastSelectedRow != -1)
            {
                brainListBox.SelectRow(lastSelectedRow);
                return;
            }

            lastSelectedRow = row;
            BrainEntry entry = (BrainEntry)brainListBox.Items[row];
            // The first selection skips Load because the constructor already read settings; later
            // ones load only when the entry differs from the last one.
            if (isFirstSelection)
            {
                isFirstSelection = false;
            }
            else
            {
                if (lastSelectedEntry != entry)
                {
                    entry.Load();
                }
            }

            // Settings are read again from the brain's store so the refresh below shows values for
            // what was just loaded.
            settings = brain.SettingsStore.Settings;
            switch (displayMode)
            {
                case DisplayMode.Full:
                    RefreshSettings();
                    UpdateBrainButtons(entry);
                    break;
            }

            brainListBox.ScrollToRow(row);
            // Entries that are not active are activated after the view is refreshed.
            if (!entry.IsActive)
            {
                entry.Activate();
            }

            lastSelectedEntry = entry;
        }

        /// <summary>
        /// Creates a new brain, first offering to switch to pendingEntry when one is waiting.
        /// </summary>
        private void OnNewBrainClicked(object sender, EventArgs e)
        {
            if (pendingEntry != null)
            {
                string keepChoice = Localizer.GetText(DecodeString("¶\u0090`d`q3fYSP.\u0013&01\u0006D\"\u0019\tãÌçÕÇÞòÂÊ±£½", ""), 0, false);
                string answer = DesktopApp.Dialogs.Ask(Localizer.GetText(DecodeString("", ""), 0, false), string.Format(Localizer.GetText(DecodeString(">èéãùú\u008AéÀØ©©\u009A½¹\u008E\u008Fßªewbt\u007FFoIQL2$:<&\0\u0011\u001B\u0011âÜáõÌØÛ", "´ðH\u008C"), 0, false), pendingEntry.Name), new string[]
				{
                    keepChoice,
                    Localizer.GetText(DecodeString("ÆàñûñÂ\u0082ñÈ\u00A0¡¡\u0082µ\u0081\u0086\u0097×N~jdjVBF\\\u00022:!3\r", "u\u001DÉ&e"), 0, false)
                });
                // A null answer, the dialog closed without a choice, cancels the whole action.
                if (answer == null)
                {
                    return;
                }

                // Any choice other than the keep choice switches to the pending entry and stops
                // without asking for a name.
                if (answer != keepChoice)
                {
                    pendingEntry.Activate();
                    PopulateBrains(pendingEntry);
                    return;
                }
            }

            // The callback gets the typed name; an existing name needs the overwrite choice before
            // BrainEntry.Create is called with it.
            TextInputDialog dialog = new TextInputDialog(Localizer.GetText(DecodeString("¬\u0086\u0097\u0091jk=XSIFXi,.?<N4\u000F\u0003\u0019×âôõúçÞàÒ¶¥µ", "É\u009D-T]$mØ"), 0, false), Localizer.GetText(DecodeString("", ""), 0, false), "", 40, delegate (string name)
            {
                if (System.Linq.Enumerable.Any(BrainEntry.GetAll(null), (BrainEntry existing) => existing.Name == name))
                {
                    string overwriteChoice = Localizer.GetText(DecodeString("ãÇÔÐ¬\u00ADÿ\u009A\u00AD\u0087\u0084\u009A¯ko|}1i[QI5;9#;'\u0019\u0007\u000Eîæ", "\u009DYå9c1¨"), 0, false);
                    if (DesktopApp.Dialogs.Ask(Localizer.GetText(DecodeString("ÞÈÉÃÙÚê\u0089\u00A0¸\u0089\u0089º\u009D\u0099in<JAQKaT&'4\u0019,2\u0004\0\u0017ç", "\u0008¬\u000BßlâkPü"), 0, false), string.Format(Localizer.GetText(DecodeString("@bsuO@\0wN\"#?\u000C7\u0003\0\u0011UÖáõúûäÀÁß\u00A0¬¶\u0093¥\u008D\u0098\u0086\u008AEanzrC{@V-7:", "\u0003\u0005\tòÒZ"), 0, false), name), new string[]
				{
                    overwriteChoice,
                    Localizer.GetText(DecodeString("ª\u009A\u0082\u0089jb=Y@FLSQ", "³æc¨¢!¹!3ÁÃ_"), 0, false)
                }) != overwriteChoice)
                    {
                        return;
                    }
                }

                BrainEntry createdEntry = BrainEntry.Create(name);
                PopulateBrains(createdEntry);
            }, true);
            dialog.ShowModal(this);
        }

        private void OnDeleteBrainClicked(object sender, EventArgs e)
        {
            // Asks for confirmation and deletes the selected entry only when the delete choice
            // comes back.
            string deleteChoice = Localizer.GetText(DecodeString("¯\u0081\u008Fwe\u007F6[CAQO'", ""), 0, false);
            if (DesktopApp.Dialogs.Ask(Localizer.GetText(DecodeString("\0\"35\u000F\0@7\u000EâãÿÌ÷ÃÀÑ\u0095\u0086¬¼²ª\u0080¨\u009A\u009BnfwCwQ@V", "]\r¹ Æß["), 0, false), Localizer.GetText(DecodeString("®\u0098\u0099lhi;^QKXVk.(9>L-\u0015\u001B\u001Bñé×óÀÄÀÑí¶¤¿©\u0094", "¡^ùðuÈP\u0006z2¯"), 0, false), new string[]
				{
                    deleteChoice,
                    Localizer.GetText(DecodeString("1\u000Fõüàø³çÊÜÚ¥«", "y\u00AD&&ÀÍ3\u0098\u0010ê\r¦k\"]¨"), 0, false)
                }) == deleteChoice)
            {
                ((BrainEntry)brainListBox.Items[brainListBox.SelectedRow]).Delete();
                if (brainListBox.Items.Count == 1)
                {
                    BrainEntry.GetCurrent();
                }

                // Refilling with null lets the list select whichever entry is current after the
                // delete.
                PopulateBrains(null);
            }
        }
        /// <summary>
        /// Imports a brain archive chosen by the user and selects it in the list.
        /// </summary>
        private void OnImportBrainClicked(object sender, EventArgs e)
        {
            Xwt.OpenFileDialog dialog = new Xwt.OpenFileDialog(Localizer.GetText(DecodeString("\u000C!#5\u0013\u001C+\u001F\u001Cèäõ·óÂÂÐß·\u008C¸´º¢\u0084\u0095\u0097lmEqkJH", "^\u0004¢@\u009AËóýMy"), 0, false));
            // On Mac the filter pattern is the extension without its first character; other
            // systems get a decoded prefix in front of the full extension.
            string text = OsInfo.IsMac ? FileTypes.BrainArchive.Extension.Substring(1) : DecodeString("F", "") + FileTypes.BrainArchive.Extension;
            dialog.Filters.Add(new Xwt.FileDialogFilter(DecodeString("^y}rC^", "È´Ó¸þÜ·Ø8\u0081\u0003o\u0003"), new string[]
				{
                    text
                }));
            dialog.ActiveFilter = dialog.Filters[0];
            dialog.Multiselect = false;
            if (!dialog.Run(MainWindow.Window))
            {
                return;
            }

            BrainEntry importedEntry = BrainEntry.Import(dialog.FileName);
            // Import returning null shows an error message and leaves the list as it is.
            if (importedEntry == null)
            {
                DesktopApp.Dialogs.ShowMessage(Localizer.GetText(DecodeString("\u0008:;\r\u0007\u0008X?öêû÷ôÏËØÙí\u009E¸¬³\u0083", "^\u0089ví:\u009C'PQe-íeØ"), 0, false), Localizer.GetText(DecodeString("½hicyz\ni@X))\u001A=9\u000E\u000F_1\u0011ðìøòÆëÂÖ×«\u0098»¿\u008C\u008D©\u009F\u0091`", ""), 0, false));
            }
            else
            {
                PopulateBrains(importedEntry);
            }
        }

        /// <summary>
        /// Copies the selected brain's file to a location the user picks, overwriting an existing
        /// file there.
        /// </summary>
        private void OnExportBrainClicked(object sender, EventArgs e)
        {
            Xwt.SaveFileDialog dialog = new Xwt.SaveFileDialog();
            BrainEntry entry = (BrainEntry)brainListBox.Items[brainListBox.SelectedRow];
            dialog.InitialFileName = entry.Name + FileTypes.BrainArchive.Extension;
            // Starts in the last export folder, or on the desktop when none is stored.
            dialog.CurrentFolder = DesktopApp.Preferences.ExportFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (dialog.Run(MainWindow.Window))
            {
                string sourcePath = entry.FilePath;
                string fileName = dialog.FileName;
                string fullName = System.IO.Directory.GetParent(fileName).FullName;
                // The chosen folder is remembered for the next export only if it exists.
                if (System.IO.Directory.Exists(fullName))
                {
                    DesktopApp.Preferences.ExportFolder = fullName;
                }

                // A different or missing extension is replaced by the archive extension; for
                // example, "Work.txt" becomes "Work" plus that extension, and "Work" just gets it
                // appended.
                if (System.IO.Path.GetExtension(fileName) != FileTypes.BrainArchive.Extension)
                {
                    fileName = fileName.Substring(0, fileName.Length - System.IO.Path.GetExtension(fileName).Length) + FileTypes.BrainArchive.Extension;
                }

                System.IO.File.Copy(sourcePath, fileName, true);
                DesktopApp.Dialogs.ShowMessage(Localizer.GetText(DecodeString("\u0082²º¡³\u008DÄ´\u0080ph|a", " ¯Þ\u00124ImR®UOò"), 0, false), Localizer.GetText(DecodeString("4\u001E\u001Féãô´ãÚÎßÓ\u0090£·´\u0085Éº\u009D\u0099inExSbVES1>4<", "à·\u0095Bn"), 0, false), new string[]
				{
                    Localizer.GetText(DecodeString("³\u008Dtsa{2la", "k\\ÐY\u0016:ï£Q/ËÐ"), 0, false)
                });
            }
        }

        /// <summary>
        /// Renames by deleting the selected entry and creating a new one with the new name, after
        /// the same overwrite check as for new brains.
        /// </summary>
        private void OnRenameBrainClicked(object sender, EventArgs e)
        {
            BrainEntry entry = (BrainEntry)brainListBox.Items[brainListBox.SelectedRow];
            TextInputDialog dialog = new TextInputDialog(Localizer.GetText(DecodeString("ÈúûÍÇÈ\u0098ÿ¶ª»·´\u008F\u008B\u0098\u0099*YwwAJKaU7&4", "\u0015¸éÔÊðáP"), 0, false), entry.Name, entry.Name, 40, delegate (string name)
            {
                if (System.Linq.Enumerable.Any(BrainEntry.GetAll(null), (BrainEntry existing) => existing.Name == name))
                {
                    string overwriteChoice = Localizer.GetText(DecodeString("ãÇÔÐ¬\u00ADÿ\u009A\u00AD\u0087\u0084\u009A¯ko|}1i[QI5;9#;'\u0019\u0007\u000Eîæ", ":\u0005Ç\u00A0(\u007F"), 0, false);
                    if (DesktopApp.Dialogs.Ask(Localizer.GetText(DecodeString("ÛÏÌØÔ¥ç\u0092¥¿\u008C\u0082§\u0092gdu9MDZVn)-\"3\u001C\u0017?\u001B\rìâ", "\u0008¬\u000BßlâkPü"), 0, false), string.Format(Localizer.GetText(DecodeString("&\0\u0011\u001B\u0011â¢ÑèÀÁÁâÕ¡¦·÷´\u008F\u008B\u0098\u0099Eg`|ACWpD*9%+\u001B\u000F\u000C\u0018\u0014åÙâøóÕØ", "½\u0096¦gYË\u0094Îz"), 0, false), name), new string[]
				{
                    overwriteChoice,
                    Localizer.GetText(DecodeString("ª\u009A\u0082\u0089jb=Y@FLSQ", "<½¯?\u008Eº"), 0, false)
                }) != overwriteChoice)
                    {
                        return;
                    }
                }

                // The old entry is deleted before the new one is created, so the rename is not a
                // file move.
                entry.Delete();
                entry = BrainEntry.Create(name);
                PopulateBrains(entry);
            }, true);
            dialog.ShowModal(this);
        }
        /// <summary>
        /// Selects the row PopulateBrains saved while the window was hidden; initialRow is 0 when
        /// no entry was current.
        /// </summary>
        protected override void OnShown()
        {
            base.OnShown();
            brainListBox.FocusedRow = initialRow;
            brainListBox.SelectRow(initialRow);
        }

        protected override void OnClosed()
        {
            Log.Info(LogMessage.Format(DecodeString("sFPQ&j\u00151>\n\u0002\u0013[ëú°õûÌÂÔ\u009A¢¤\u00A0¥¸\u0080Å", ""), Array.Empty<object>()), 509);
            // Clears the shared reference only when it points to this form, so a newer window
            // stays registered.
            if ((object)DesktopApp.BrainSettingsWindow == this)
            {
                DesktopApp.BrainSettingsWindow = null;
            }

            base.OnClosed();
        }

        /// <summary>
        /// Opens a file picker for the fail-over file; returns false when nothing was chosen,
        /// otherwise stores and saves the path and remembers its folder.
        /// </summary>
        private bool ChooseFailOverFile()
        {
            Xwt.OpenFileDialog openFileDialog = new Xwt.OpenFileDialog(Localizer.GetText(DecodeString("", ""), 0, false));
            openFileDialog.Multiselect = false;
            EnsureFailOverFolder();
            openFileDialog.CurrentFolder = DesktopApp.Preferences.FailOverFolder;
            Xwt.FileDialogFilter fileDialogFilter;
            // Mac and other systems get different filter names and patterns.
            if (OsInfo.IsMac)
            {
                fileDialogFilter = new Xwt.FileDialogFilter(DecodeString("Nct{FY", "kþÖÅ,"), new string[]
				{
                    DecodeString("9*\u0006", ""),
                    DecodeString("->0;", ""),
                    DecodeString("ÝÚÜ", "sìÎ~µB\u0004VÎ¡X\u0006\n")
                });
            }
            else
            {
                fileDialogFilter = new Xwt.FileDialogFilter(DecodeString("ÉêïòùÐ", "Py\u0006°\u0002"), new string[]
				{
                    DecodeString("²±ÌÝÓ", "¢¬\u0090¸y"),
                    DecodeString("¥¸÷ÔÎÕ", "TFè\u000CÍ\u0093vÌóäe"),
                    DecodeString("\u001C\u00134%5", "\r\u009Bì\u00A0.çÍÅÚ\u0099ç\u0004Vè")
                });
            }

            openFileDialog.Filters.Add(fileDialogFilter);
            openFileDialog.ActiveFilter = fileDialogFilter;
            string text = null;
            if (openFileDialog.Run())
            {
                text = openFileDialog.FileName;
            }

            // A cancelled dialog leaves text null, and an empty name counts the same.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            failOverPath = text;
            // Saving through the DeleteDbFailOver key stores the path only if the file exists;
            // otherwise it clears the fail-over.
            SaveSetting(BrainSettingTypes.BrainSettingKey.DeleteDbFailOver);
            DesktopApp.Preferences.FailOverFolder = System.IO.Directory.GetParent(openFileDialog.FileName).FullName;
            return true;
        }

        /// <summary>
        /// When the stored fail-over folder is empty or does not exist, sets the preferences'
        /// LastFolder to the desktop.
        /// </summary>
        public static void EnsureFailOverFolder()
        {
            if (string.IsNullOrEmpty(DesktopApp.Preferences.FailOverFolder) || !System.IO.Directory.Exists(DesktopApp.Preferences.FailOverFolder))
            {
                DesktopApp.Preferences.LastFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
        }

        /// <summary>
        /// Builds the controls; ListOnly stops right after the brain list, so buttons, tabs and
        /// combos exist only in full mode.
        /// </summary>
        private void BuildLayout()
        {
            base.Title = Localizer.GetText(DecodeUiString("îØÙÓ©ªú\u0099\u0090\u0088\u0099\u0099ªnhy~\u000C}YCR ", "\u008FÃ3$Âñ"), 0, false);
            // ListOnly is 200 by 225, full mode 520 by 340.
            base.Width = (double)((displayMode == DisplayMode.ListOnly) ? 200 : 520);
            base.Height = (double)((displayMode == DisplayMode.ListOnly) ? 225 : 340);
            base.Padding = 0;
            VBox vBox = new VBox();
            Content = vBox;
            HBox hBox = new HBox();
            hBox.MarginBottom = 0d;
            vBox.PackStart(hBox);
            VBox vBox2 = new VBox();
            vBox2.WidthRequest = 170.0;
            vBox2.Margin = 15.0;
            vBox2.MarginBottom = 0.0;
            vBox2.MarginRight = 0.0;
            // ListOnly list height is 220 on Mac and 190 elsewhere; full mode uses 270.
            vBox2.HeightRequest = ((displayMode == DisplayMode.ListOnly) ? (OsInfo.IsMac ? 220 : 190) : 270);
            hBox.PackStart(vBox2);
            Label widget = new ThemedLabel((displayMode == DisplayMode.ListOnly) ? Localizer.GetText(DecodeUiString("\u007F+(<89K.\u0001\u001BèæÛþøÉÎ\u009Cê¥««¶¨·\u0082\u0094\u0095e", "¯\u0015\u0080õ®"), 0, false) : Localizer.GetText(DecodeUiString("¿jk}wx\u0008oFZ+'\u0004?;\u0008\t].éíâóî", "ãµ±°\u000BøñK\u0095·k"), 0, false));
            vBox2.PackStart(widget);
            brainListBox = new ThemedListBox();
            brainListBox.HorizontalScrollPolicy = ScrollPolicy.Never;
            brainListBox.SelectionMode = SelectionMode.None;
            // Every list selection change goes through OnBrainSelected with the selected row,
            // which may be -1.
            brainListBox.SelectionChanged += new EventHandler(delegate (object sender, EventArgs e)
            {
                OnBrainSelected(brainListBox.SelectedRow);
            });
            vBox2.PackStart(brainListBox, true);
            brainListBox.SetFocus();
            if (displayMode == DisplayMode.ListOnly)
            {
                return;
            }

            HBox hBox2 = new HBox();
            hBox2.MarginLeft = 8d;
            hBox2.MarginRight = 8d;
            if (OsInfo.IsWindows)
            {
                hBox2.Margin = 15d;
            }

            newBrainButton = new ThemedButton(Localizer.GetText(DecodeUiString("", ""), 0, false));
            renameBrainButton = new ThemedButton(Localizer.GetText(DecodeUiString("Uq~JBS\u0015\0;1>01\u0004\u0016\u0017ä¦ÝóóÅÆ×ûµ³ºº²", "-0ü¶¯¡\u0018Ç8Þ"), 0, false));
            deleteBrainButton = new ThemedButton(Localizer.GetText(DecodeUiString("VnV]_Y\u0010\u0001)??\u0015\r", "*\u0090\u009F¹(â9ã}»"), 0, false));
            exportBrainButton = new ThemedButton(Localizer.GetText(DecodeUiString("2\u0002\nñãý´äÐßÙÏ°", ""), 0, false));
            importBrainButton = new ThemedButton(Localizer.GetText(DecodeUiString("y7=$80K%\u001E\nîúû", ""), 0, false));
            hBox2.PackStart(newBrainButton);
            hBox2.PackStart(renameBrainButton);
            hBox2.PackStart(deleteBrainButton);
            hBox2.PackEnd(exportBrainButton);
            hBox2.PackEnd(importBrainButton);
            // Rename and delete start hidden; UpdateBrainButtons shows them once a non-active
            // entry is selected.
            renameBrainButton.Visible = false;
            deleteBrainButton.Visible = false;
            exportBrainButton.Visible = true;
            importBrainButton.Visible = true;
            vBox.PackEnd(hBox2, true);
            newBrainButton.Clicked += OnNewBrainClicked;
            renameBrainButton.Clicked += OnRenameBrainClicked;
            deleteBrainButton.Clicked += OnDeleteBrainClicked;
            importBrainButton.Clicked += OnImportBrainClicked;
            exportBrainButton.Clicked += OnExportBrainClicked;
            VBox vBox3 = new VBox();
            hBox.PackStart(vBox3);
            vBox3.WidthRequest = 320.0;
            tabView = new TabView();
            vBox3.PackStart(tabView, true);
            tabView.ShowBorder = true;
            tabView.Margin = 15.0;
            tabView.MarginBottom = 0.0;
            ScrollView child = new ThemedScrollView
                {
                    HorizontalScrollPolicy = ScrollPolicy.Never,
                    VerticalScrollPolicy = ScrollPolicy.Never,
                    MarginBottom = 1d,
                    MarginLeft = 1d,
                    MarginRight = 1d,
                    ExpandVertical = true,
                    ExpandHorizontal = true,
                    BackgroundColor = ThemeColors.RowBackground,
                    CanGetFocus = false
                };
            settingsListBox = new VBox
                {
                    Spacing = 0
                };
            child.Content = settingsListBox;
            VBox vBox4 = new VBox
                {
                    BackgroundColor = ThemeColors.PanelBackground
                };
            vBox4.PackStart(child, true, true);
            settingsTab = tabView.AddTab(Localizer.GetText(DecodeUiString("", "\u008D7E|=\u0092}:$H\u001Bº"), 0, false), vBox4);
            VBox vBox5 = new VBox
                {
                    BackgroundColor = ThemeColors.ContentBackground, 
                    MarginBottom = 1.0, 
                    MarginLeft = 1.0, 
                    MarginRight = 1.0, 
                    Spacing = ((OsInfo.IsMac) ? 3 : 6)
                };
            vBox4 = new VBox
                {
                    BackgroundColor = ThemeColors.PanelBackground, 
                    WidthRequest = 240.0
                };
            vBox4.PackStart(vBox5, true, true);
            databaseTab = tabView.AddTab(Localizer.GetText(DecodeUiString("", ""), 0, false), vBox4);
            Label widget2 = new ThemedLabel(Localizer.GetText(DecodeUiString("ó×¤\u00A0¼½Ïª\u009D\u0097\u0094kX{\u007FLM\u0001fQ!3", ""), 0, false))
                {
                    MarginTop = 10d, 
                    MarginLeft = 10d
                };
            widget2.Font = widget2.Font.WithWeight(FontWeight.Bold);
            vBox5.PackStart(widget2);
            HBox hBox4 = new HBox();
            vBox5.PackStart(hBox4);
            VBox vBox6 = new VBox();
            hBox4.PackStart(vBox6);
            failOverCheckBox = new ThemedCheckBox
                {
                    Label = Localizer.GetText(DecodeUiString("", ""), 0, false), 
                    MarginLeft = 30d, 
                    MarginTop = 4d, 
                    MarginBottom = 4d, 
                    MarginRight = 10d, 
                    WidthRequest = 100d
                };
            vBox6.PackStart(failOverCheckBox);
            chooseFailOverButton = new ThemedButton(Localizer.GetText(DecodeUiString("1\u0015âæþÿ±äßÕÒ¬\u009D¸²³\u0080Â¤\u009Bne`vn@^", "WàðLå«Ê®"), 1, false));
            hBox4.PackStart(chooseFailOverButton);
            failOverOptionsBox = new VBox();
            vBox5.PackStart(failOverOptionsBox);
            openFailOverButton = new ThemedButton(Localizer.GetText(DecodeUiString("Hz{MGH\u0018\u007F6*;74\u000F\u000B\u0018\u0019\u00ADÉþèæñÌØ×²¨\u00A0²¬", "\u0092¢\u009E8õN¿"), 0, false))
                {
                    MarginRight = 90d, 
                    MarginLeft = 30d
                };
            failOverOptionsBox.PackStart(openFailOverButton);
            ComboBox combo;
            HBox hBox5;
            // The block mode combo gets three items in Low, Medium, High order, matching the
            // indices used in RefreshSettings and SaveSetting.
            AddComboRow(DecodeUiString("", "\u0014\u001Dæ-è"), 100, 100, out hBox5, out combo);
            blockModeComboBox = combo;
            combo.Items.Add(Localizer.GetText(DecodeUiString("ÒôÅÇÝÞî\u0085¼´µ\u008D¾\u0099\u009Dmb YyE^", "óõTX\u0097s+²zR"), 0, false));
            combo.Items.Add(Localizer.GetText(DecodeUiString("ðÒ£¥¿°ð§\u009E\u0092\u0093l]xrs@\u0002p_/<*$", "0ÆRk:÷"), 0, false));
            combo.Items.Add(Localizer.GetText(DecodeUiString("2\u0014åçýþ\u008EåÜÔÕ\u00AD\u009E¹½²\u0083Ã¦\u0092dbe", "OTêçæ£}'"), 0, false));
            failOverOptionsBox.PackStart(hBox5);
            // The block level combo follows the same three-item order.
            AddComboRow(DecodeUiString("vP!+!2r!\u0018\u0010\u0011\u0011ÒåñöÇ\u0087æÒÌ±¥°»\u008D", ""), 100, 100, out hBox5, out combo);
            blockLevelComboBox = combo;
            combo.Items.Add(Localizer.GetText(DecodeUiString("¯\u009B\u0098mgh8_VJ[W\u0014/+89M>\u001E\u0008", "\r\u008Aô_*,^\t"), 0, false));
            combo.Items.Add(Localizer.GetText(DecodeUiString("§\u0083\u0090\u0094o` WnBC_lW# 1u!\u000C\u001E\u0003\u001B÷", ""), 0, false));
            combo.Items.Add(Localizer.GetText(DecodeUiString("j\\]/%6v\u001D\u0014\u000C\u001D\u0015Öáõúû\u008BîÜÎµ§¢", ""), 0, false));
            failOverOptionsBox.PackStart(hBox5);
            // Placed after the checkbox is created, because each row's highlight reads
            // failOverCheckBox.State.
            BuildSettingRows();
            // The index language combo is filled from indexLanguages in sorted order, so item
            // positions match the list searched in RefreshSettings.
            AddComboRow(DecodeUiString("", ""), 50, 200, out hBox5, out indexLanguageComboBox);
            hBox5.MarginTop = 10d;
            if (indexLanguages != null)
            {
                foreach (string s in indexLanguages)
                {
                    indexLanguageComboBox.Items.Add(s);
                }
            }

            vBox5.PackStart(hBox5);
            Label widget3 = new ThemedLabel(Localizer.GetText(DecodeUiString("³\u0097ga{|\u000CkBVW+\u0018;?\u000C\rA8\u0012ðîá", ""), 0, false))
                {
                    MarginTop = 10d, 
                    MarginLeft = 10d
                };
            widget3.Font = widget3.Font.WithWeight(FontWeight.Bold);
            vBox5.PackStart(widget3);
            ThemedButton snapshotButton = new ThemedButton(Localizer.GetText(DecodeUiString("7\u0013àäàñ³æÙÓÐ®\u0093¦°±\u0086Ä´\u009Cis@zhFYbLF*(", "Æ2F4'Æ\u001A`"), 0, false))
                {
                    MarginLeft = 30d, 
                    MarginRight = 100d
                };
            vBox5.PackStart(snapshotButton);
            // The snapshot button saves only when the dialog reports true.
            snapshotButton.Clicked += delegate
            {
                if (BackupSnapshotDialog.Show())
                {
                    SaveSetting(BrainSettingTypes.BrainSettingKey.FailOverBackupSnapshotIntervalInMinute);
                }
            };
            // The settings tab is the one shown first.
            tabView.SelectTab(settingsTab);
        }

        /// <summary>
        /// Makes a row with a localized label of labelWidth and a combo box of comboWidth; the
        /// caller packs the row and keeps the combo.
        /// </summary>
        private void AddComboRow(string label, int labelWidth, int comboWidth, out HBox row, out ComboBox comboBox)
        {
            row = new HBox { MarginLeft = 30d };
            row.PackStart(new ThemedLabel(Localizer.GetText(label, 0, false))
                                          {
                                              WidthRequest = (double) labelWidth
                                          });
            comboBox = new ThemedComboBox { WidthRequest = comboWidth };
            row.PackStart(comboBox);
        }

        /// <summary>
        /// Places the window near the bottom left of the main window's screen: x is the left edge
        /// plus 20, y is the bottom minus the height, minus 20, minus 80 on Mac or 50 elsewhere;
        /// for example, a bottom of 1080 and height 340 off Mac gives y = 670.
        /// </summary>
        public void PlaceNearMainWindow()
        {
            Xwt.Rectangle bounds = DesktopApp.Platform.GetScreenBounds(MainWindow.Current.Screen);
            double num = bounds.X + 20.0;
            double num2 = bounds.Bottom - base.Height - 20.0;
            num2 -= (OsInfo.IsMac ? 80 : 50);
            base.Location = new Point(num, num2);
        }

        /// <summary>
        /// Makes a click handler that opens a value popup for one setting and saves each value
        /// chosen in it.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateSettingClickHandler(SettingValueWidget valueWidget, BrainSettingTypes.BrainSettingKey key)
        {
            return new EventHandler<ButtonEventArgs>(delegate (object sender, ButtonEventArgs e)
            {
                // Only one popup exists at a time; the previous one is disposed before the new one
                // opens.
                if (settingPopup != null)
                {
                    settingPopup.Dispose();
                }

                // The popup gets the current value and the default value for the key.
                settingPopup = new SettingValuePopup(valueWidget, new SettingValue?(settings.Values.GetValue(key)), defaultSettings.GetValue(key), false, 0, -8);
                settingPopup.ValueChanged += delegate
                {
                    // Changes without a value are ignored; otherwise the widget text is updated
                    // before SaveSetting reads the popup's value.
                    if (settingPopup.SelectedValue.HasValue)
                    {
                        valueWidget.Value = UiHelper.FormatValue(settingPopup.SelectedValue.Value);
                        valueWidget.QueueDraw();
                        SaveSetting(key);
                    }
                };
                // The row is highlighted while the popup is open, and its old color is restored
                // when the popup is disposed.
                HBox row = (HBox)valueWidget.Parent;
                Xwt.Drawing.Color previousColor = row.BackgroundColor;
                row.BackgroundColor = ThemeColors.HighlightBackground;
                settingPopup.Disposed += delegate
                {
                    row.BackgroundColor = previousColor;
                };
                settingPopup.Show();
            });
        }

        /// <summary>
        /// Rebuilds one row per editable key, alternating background colors, with a value widget
        /// that opens the popup on click.
        /// </summary>
        private void BuildSettingRows()
        {
            WidgetUtil.ClearBox(settingsListBox);
            settingsListBox.PackStart(new Spacer(2.0));
            int num = 0;
            foreach (BrainSettingTypes.BrainSettingKey key in BrainSettings.EditableKeys)
            {
                HBox hBox = new HBox();
                // Even positions use RowBackground and odd ones AlternateRowBackground; for
                // example, the third key (num 2) gets RowBackground.
                if (num % 2 == 0)
                {
                    hBox.BackgroundColor = ThemeColors.RowBackground;
                }
                else
                {
                    hBox.BackgroundColor = ThemeColors.AlternateRowBackground;
                }

                // The localization key is a decoded prefix followed by the enum name of the
                // setting key.
                Label widget = new ThemedLabel(Localizer.GetText(DecodeUiString("°\u0092bf~\u007F1eBXT0g", "") + key.ToString(), 0, false));
                widget.WidthRequest = 255d;
                widget.MarginLeft = 5d;
                hBox.PackStart(widget);
                SettingValueWidget valueWidget = new SettingValueWidget(UiHelper.FormatValue(settings.Values.GetValue(key)), 6d, 6d, 8d);
                valueWidget.HeightRequest = 14d;
                valueWidget.WidthRequest = 12d;
                // Only the queue limit and log retention rows are highlighted, and only while the
                // fail-over checkbox is on.
                valueWidget.IsHighlighted = (key == BrainSettingTypes.BrainSettingKey.FilesQueueLimit || key == BrainSettingTypes.BrainSettingKey.LogRetentionInDays) && failOverCheckBox.State == CheckBoxState.On;
                hBox.PackStart(valueWidget);
                hBox.ButtonReleased += CreateSettingClickHandler(valueWidget, key);
                // On Mac the label and value widget get their own handlers as well as the row.
                if (OsInfo.IsMac)
                {
                    valueWidget.ButtonReleased += CreateSettingClickHandler(valueWidget, key);
                    widget.ButtonReleased += CreateSettingClickHandler(valueWidget, key);
                }

                settingsListBox.PackStart(hBox);
                num++;
            }
            settingsListBox.PackStart(new Spacer(2.0));
        }

        /// <summary>
        /// Same transform as DecodeString, kept as a separate method for the layout strings.
        /// </summary>
        private static string DecodeUiString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
