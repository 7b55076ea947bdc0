/*
 * Shows a settings window that lists saved models and, in Full mode, edits the owning LocalBrain's
 * model settings. The constructor builds the widgets with BuildLayout and fills the model list. In
 * Full mode it then wires the control events and copies the current settings into the controls
 * with UpdateControls. Every edit (combo, checkbox, choice popup, file picker) goes through
 * ApplySetting. ApplySetting saves the value on the brain, calls SavedModel.Restart, and then
 * either re-activates the default model or marks the selected model as modified and reselects the
 * default. The updatingControls flag keeps handlers from writing settings back while
 * UpdateControls is setting control values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Engine;
using WelreLio.Models;
using WelreLio.Models.Files;
using WelreLio.Models.Settings;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Window with two layouts: a bare model list in ModelsOnly mode, or the list plus tabs of
    /// choice rows and advanced options in Full mode.
    /// </summary>
    public class SettingsWindow : ThemedWindow
    {
        /// <summary>
        /// Chooses how much of the window is built and wired; ModelsOnly stops BuildLayout right
        /// after the model list and skips all settings loading.
        /// </summary>
        public enum SettingsMode
        {
            Full,
            ModelsOnly
        }

        /// <summary>
        /// One logger shared by every instance; used for open/close tracing, the empty-list warning
        /// and setting failures.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("\u0084¿»§\u009E\u0092\u0093l'TrmNX\\Jo\n=74\n?\u001A\u001CíâÊüýÏÅÖ", "l{M\u009B#`÷¦"));

        /// <summary>
        /// Fixed at construction; every Full-only code path checks it, because the controls it
        /// relies on are never created in ModelsOnly.
        /// </summary>
        private SettingsMode mode;

        /// <summary>
        /// The popup currently open for a choice row. It is disposed before a new one replaces it,
        /// and ApplySetting reads its SelectedChoice for choice keys, so it must be set whenever
        /// those keys are applied.
        /// </summary>
        private ModelChoicePopup choicePopup;

        private Brain brain;

        /// <summary>
        /// A freshly constructed ModelChoices passed to each popup as the default value; it is only
        /// created in Full mode.
        /// </summary>
        private BrainSettings.ModelChoices defaultChoices;

        /// <summary>
        /// The brain's live settings object, re-read from Config on every row selection so
        /// UpdateControls reflects the active model.
        /// </summary>
        private BrainSettings settings;

        /// <summary>
        /// Path chosen for a custom model file; null means none, and ApplySetting then clears the
        /// path on the brain.
        /// </summary>
        private string customModelPath;

        /// <summary>
        /// Set just before the first FillModelList so the row selected automatically at startup
        /// does not call SavedModel.Select on that model.
        /// </summary>
        private bool ignoreFirstSelection;

        /// <summary>
        /// The non-default model the user was editing when ApplySetting moved the selection back to
        /// the default; OnNewModelClicked offers to go back to it.
        /// </summary>
        private SavedModel modifiedModel;

        /// <summary>
        /// Model handled by the last OnModelRowSelected call; Select is only called when the new
        /// row holds a different model.
        /// </summary>
        private SavedModel lastSelectedModel;

        /// <summary>
        /// True only while UpdateControls runs; the combo SelectionChanged handlers check it so
        /// that setting SelectedIndex in code does not save a setting or restart.
        /// </summary>
        private bool updatingControls;

        /// <summary>
        /// Last valid row handled by OnModelRowSelected, restored when the list reports a
        /// deselection (row -1).
        /// </summary>
        private int selectedRow;

        /// <summary>
        /// Row of the active model found while the window was still hidden; OnShown selects it once
        /// the window is visible.
        /// </summary>
        private int initialRow;

        private VBox choicesBox;

        private Button browseModelButton;

        private CheckBox customModelCheckBox;

        private VBox customModelBox;

        private ComboBox customLlmCombo;

        private ComboBox firstLevelCombo;

        private ComboBox secondLevelCombo;

        private Button newButton;

        private Button renameButton;

        private Button deleteButton;

        private Button exportButton;

        private Button importButton;

        private Button reloadModelButton;

        private ListBox modelList;

        private TabPanel tabs;

        private TabPage choicesTab;

        private TabPage advancedTab;

        /// <summary>
        /// Sorted, de-duplicated names for the custom LLM combo; filled before BuildLayout, which
        /// copies them into the combo.
        /// </summary>
        private List<string> customLlmNames = new List<string>();

        /// <summary>
        /// The order matters. Settings and custom LLM names must exist before BuildLayout, which
        /// reads both when building the choice rows and the LLM combo. Events are hooked only after
        /// the first FillModelList, and UpdateControls runs last so its programmatic changes find
        /// updatingControls in place. Full mode casts ownerBrain to LocalBrain, so it needs that
        /// type.
        /// </summary>
        public SettingsWindow(Brain ownerBrain, SettingsMode windowMode, SavedModel selectedModel = null)
        {
            Log.Info(LogFormat.Format(Decode("\u0095\u00A0ª»¸Ä¯\u009B\u0098mgh6tW\u000B]I%)+1r", "\u000FS\u008DÑ")), 42);
            brain = ownerBrain;
            mode = windowMode;
            if (windowMode == SettingsMode.Full)
            {
                settings = ((LocalBrain)ownerBrain).Config.Settings;
                customModelPath = ((LocalBrain)ownerBrain).GetCustomModelPath(false);
                defaultChoices = new BrainSettings.ModelChoices();
                LoadCustomLlmNames();
            }
            BuildLayout();
            // With no model given, the default saved model is the one the list tries to show as
            // selected.
            if (selectedModel == null)
            {
                selectedModel = SavedModel.GetDefault();
            }
            // Must be set before FillModelList, whose row selection can reach OnModelRowSelected.
            ignoreFirstSelection = true;
            FillModelList(selectedModel);
            if (windowMode == SettingsMode.Full)
            {
                HookEvents();
                UpdateControls();
            }
        }

        /// <summary>
        /// Merges names from the shell with the remote catalog's names. Distinct drops a name that
        /// appears in both sources, and the result is sorted. The list is replaced, not changed in
        /// place, so LoadCustomLlmNames should run once per window to avoid mixing old entries.
        /// </summary>
        private void LoadCustomLlmNames()
        {
            string[] collection = App.Shell.GetCustomModelNames();
            customLlmNames.AddRange(collection);
            customLlmNames.AddRange(Ixlerio.ModelCatalog.Remote.GetModelNames());
            customLlmNames = customLlmNames.Distinct().ToList();
            customLlmNames.Sort();
        }

        /// <summary>
        /// Attaches the Full-mode handlers; it is only valid after BuildLayout has created these
        /// controls in Full mode.
        /// </summary>
        private void HookEvents()
        {
            browseModelButton.Clicked += delegate
            {
                PickCustomModel();
            };
            // Turning the checkbox on opens the file picker right away. If the picker is cancelled
            // the box is switched back off, so "on" only ever means a path was chosen.
            customModelCheckBox.Clicked += delegate
            {
                if (customModelCheckBox.State == CheckBoxState.On)
                {
                    if (PickCustomModel())
                    {
                        browseModelButton.Visible = true;
                        customModelBox.Visible = true;
                    }
                    else
                    {
                        customModelCheckBox.State = CheckBoxState.Off;
                    }
                }
                else
                {
                    browseModelButton.Visible = false;
                    customModelBox.Visible = false;
                    customModelPath = null;
                    ApplySetting(BrainSettingKey.CustomModelPath);
                }
            };
            customLlmCombo.SelectionChanged += delegate
            {
                if (!updatingControls)
                {
                    ApplySetting(BrainSettingKey.CustomLlm);
                }
            };
            firstLevelCombo.SelectionChanged += delegate
            {
                if (!updatingControls)
                {
                    ApplySetting(BrainSettingKey.ModelProfile);
                }
            };
            secondLevelCombo.SelectionChanged += delegate
            {
                if (!updatingControls)
                {
                    ApplySetting(BrainSettingKey.ModelProfile);
                }
            };
            // Re-imports the custom model file that the brain currently reports. It then loads an
            // LlmModel with the Named handler and no remote kind, using the brain's model options
            // and runtime device, and makes it the active model. A missing file does nothing.
            reloadModelButton.Clicked += delegate
            {
                string path = ((LocalBrain)brain).GetCustomModelPath(false);
                if (File.Exists(path))
                {
                    App.Shell.ImportModelFile(path);
                    LlmModel model = LlmModel.Load(Localizer.GetText(Decode("ÈúûÍÇÈ\u0098ÿ¶ª»·´\u008F\u008B\u0098\u0099*\\suLWOEY1\t>(6\u0003\t", "\u0007T»ÔÉé"), 0, false),
                                                   ((LocalBrain)brain).ModelOptions,
                                                   ((LocalBrain)brain).Runtime.Device,
                                                   LlmModel.HandlerKind.Named,
                                                   RemoteModelKind.None);

                    ((LocalBrain)brain).Services.Models.SetActive(model);
                }
            };
        }

        /// <summary>
        /// Fills the list from SavedModel.GetAll, one row per model labelled by name. If the window
        /// is already visible, the active model's row is selected at the end. Otherwise that row
        /// index is kept in initialRow for OnShown, so a hidden window never selects here. An empty
        /// result leaves the list untouched and schedules a callback after 100 that logs a warning
        /// and closes the window.
        /// </summary>
        private void FillModelList(SavedModel selectedModel)
        {
            int? num = null;
            SavedModel[] array = SavedModel.GetAll(selectedModel);
            if (array.Length == 0)
            {
                UiHelper.Timeout(100, delegate
                {
                    Log.Warn(LogFormat.Format(Decode("eLZ\u001C6i72*E\u0018\u001B\u001F¡üçóðÁØ\u0092Õ©´ºûü\u00A0\u0086\u009E\u008Biii5hKO\u0011\\V'!;<L", "»w+Ç¸\u000F\u0001´Æ")), 131);
                    Close();
                    return false;
                });
            }
            else
            {
                // Items are cleared only when there is something to show, so an empty result keeps
                // the old rows until the window closes.
                modelList.Items.Clear();
                for (int i = 0; i < array.Length; i++)
                {
                    SavedModel model = array[i];
                    modelList.Items.Add(model, model.Name);
                    if (model.IsActive)
                    {
                        // When more than one model reports IsActive, the last one wins for either
                        // variable.
                        if (Visible)
                        {
                            num = i;
                            continue;
                        }
                        initialRow = i;
                    }
                }
            }
            if (num.HasValue)
            {
                modelList.SelectRow(num.Value);
            }
        }

        /// <summary>
        /// Maps each character by XOR with a value taken from the key. The first four key
        /// characters are summed into a char, and for position i that sum plus 7·i is reduced
        /// modulo 255. The key needs at least four characters.
        /// </summary>
        private static string Decode(string cipherText, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = cipherText.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Lets callers open the window straight on the advanced options; the tab only exists in
        /// Full mode.
        /// </summary>
        public void ShowAdvancedTab()
        {
            tabs.SelectTab(advancedTab);
        }

        public void ShowChoicesTab()
        {
            tabs.SelectTab(choicesTab);
        }

        /// <summary>
        /// Rebuilds the choice rows and copies the brain's state into every Full-mode control. The
        /// checkbox and the custom-model controls follow whether a custom path is set. The custom
        /// LLM combo is matched to settings.CustomLlmName. The two level combos are set from
        /// settings.Profile. All of this runs with updatingControls raised so no handler writes
        /// back.
        /// </summary>
        private void UpdateControls()
        {
            updatingControls = true;
            BoxHelper.Clear(choicesBox);
            BuildChoiceRows();
            customModelPath = ((LocalBrain)brain).GetCustomModelPath(false);
            if (string.IsNullOrEmpty(customModelPath))
            {
                customModelCheckBox.State = CheckBoxState.Off;
                browseModelButton.Visible = false;
                customModelBox.Visible = false;
            }
            else
            {
                customModelCheckBox.State = CheckBoxState.On;
                browseModelButton.Visible = true;
                customModelBox.Visible = true;
            }
            // The LLM name is looked up first in customLlmNames and then in the combo's own items,
            // which may hold names added by earlier calls. If neither has it, the name is appended
            // and selected at index customLlmNames.Count. For example, with 3 loaded names and an
            // unknown name "X", "X" becomes item 3 and index 3 is selected, which lines up as long
            // as the combo holds exactly the loaded names before it.
            int num = -1;
            customLlmCombo.SelectedIndex = -1;
            if (customLlmNames != null)
            {
                num = customLlmNames.Count;
                for (int i = 0; i < customLlmNames.Count; i++)
                {
                    if (customLlmNames[i].Equals(settings.CustomLlmName))
                    {
                        customLlmCombo.SelectedIndex = i;
                        break;
                    }
                }
                if (customLlmCombo.SelectedIndex == -1 && customLlmCombo.Items != null)
                {
                    for (int j = 0; j < customLlmCombo.Items.Count; j++)
                    {
                        if (customLlmCombo.Items[j].Equals(settings.CustomLlmName))
                        {
                            customLlmCombo.SelectedIndex = j;
                            break;
                        }
                    }
                }
                if (customLlmCombo.SelectedIndex == -1)
                {
                    customLlmCombo.Items.Add(settings.CustomLlmName);
                    customLlmCombo.SelectedIndex = num;
                }
            }
            // First combo is the leading level of the profile: index 0 for Low*, 1 for Medium*
            // (Balanced counts as medium-medium), 2 for High*. A profile outside these cases
            // leaves the combo unchanged.
            switch (settings.Profile)
            {
                case ModelProfile.LowLow:
                case ModelProfile.LowMedium:
                case ModelProfile.LowHigh:
                    firstLevelCombo.SelectedIndex = 0;
                    break;
                case ModelProfile.Balanced:
                case ModelProfile.MediumLow:
                case ModelProfile.MediumHigh:
                    firstLevelCombo.SelectedIndex = 1;
                    break;
                case ModelProfile.HighLow:
                case ModelProfile.HighMedium:
                case ModelProfile.HighHigh:
                    firstLevelCombo.SelectedIndex = 2;
                    break;
            }
            // Second combo is the trailing level, so MediumHigh gives first index 1 and second
            // index 2. ApplySetting reverses the same table.
            switch (settings.Profile)
            {
                case ModelProfile.LowLow:
                case ModelProfile.MediumLow:
                case ModelProfile.HighLow:
                    secondLevelCombo.SelectedIndex = 0;
                    break;
                case ModelProfile.Balanced:
                case ModelProfile.LowMedium:
                case ModelProfile.HighMedium:
                    secondLevelCombo.SelectedIndex = 1;
                    break;
                case ModelProfile.LowHigh:
                case ModelProfile.MediumHigh:
                case ModelProfile.HighHigh:
                    secondLevelCombo.SelectedIndex = 2;
                    break;
            }
            updatingControls = false;
        }

        /// <summary>
        /// Saves one setting on the brain and restarts models with a flag pair chosen per key. Any
        /// exception inside the switch is logged with the key's display name and the message, and
        /// execution continues. After the switch it always runs: if the selected row is the default
        /// model it is activated again; otherwise that model is stored in modifiedModel and the
        /// list is refilled with the default selected. CustomLlmProviders saves nothing but still
        /// goes through that step.
        /// </summary>
        private void ApplySetting(BrainSettingKey key)
        {
            SavedModel current;
            try
            {
                switch (key)
                {
                    case BrainSettingKey.CustomModelPath:
                        // A path that is null or names a missing file clears the custom model
                        // instead of failing. Controls are refreshed afterwards so the checkbox
                        // matches the brain.
                        if (customModelPath != null && File.Exists(customModelPath))
                        {
                            ((LocalBrain)brain).SetCustomModelPath(customModelPath);
                        }
                        else
                        {
                            ((LocalBrain)brain).ClearCustomModelPath();
                        }
                        SavedModel.Restart(true, false);
                        UpdateControls();
                        break;
                    case BrainSettingKey.CustomLlm:
                        // Reads the combo's selected item as the name, so the combo must hold
                        // strings.
                        settings.CustomLlmName = (string)customLlmCombo.SelectedItem;
                        ((LocalBrain)brain).SaveSetting(BrainSettingKey.CustomLlm, settings.CustomLlmName);
                        SavedModel.Restart(false, false);
                        break;
                    case BrainSettingKey.ModelProfile:
                        // Rebuilds the profile from the two combo indexes. Index 0 means low and 1
                        // means medium; any other index, including -1, falls to the high branch.
                        // For example, first 1 and second 1 give Balanced, and first -1 and second
                        // 0 give HighLow.
                        ModelProfile profile;
                        if (firstLevelCombo.SelectedIndex == 0)
                        {
                            if (secondLevelCombo.SelectedIndex == 0)
                            {
                                profile = ModelProfile.LowLow;
                            }
                            else if (secondLevelCombo.SelectedIndex == 1)
                            {
                                profile = ModelProfile.LowMedium;
                            }
                            else
                            {
                                profile = ModelProfile.LowHigh;
                            }
                        }
                        else if (firstLevelCombo.SelectedIndex == 1)
                        {
                            if (secondLevelCombo.SelectedIndex == 0)
                            {
                                profile = ModelProfile.MediumLow;
                            }
                            else if (secondLevelCombo.SelectedIndex == 1)
                            {
                                profile = ModelProfile.Balanced;
                            }
                            else
                            {
                                profile = ModelProfile.MediumHigh;
                            }
                        }
                        else if (secondLevelCombo.SelectedIndex == 0)
                        {
                            profile = ModelProfile.HighLow;
                        }
                        else if (secondLevelCombo.SelectedIndex == 1)
                        {
                            profile = ModelProfile.HighMedium;
                        }
                        else
                        {
                            profile = ModelProfile.HighHigh;
                        }
                        // The profile is saved by its enum name.
                        settings.Profile = profile;
                        Brain targetBrain = brain;
                        BrainSettingKey profileKey = BrainSettingKey.ModelProfile;
                        ModelProfile selectedProfile = settings.Profile;
                        ((LocalBrain)targetBrain).SaveSetting(profileKey, selectedProfile.ToString());
                        SavedModel.Restart(true, false);
                        break;
                    // Picking a text or image source turns the custom model off and clears its
                    // path first. This is why the dots for these two keys are shown as overridden
                    // while the checkbox is on.
                    case BrainSettingKey.TextModelSource:
                    case BrainSettingKey.ImageModelSource:
                        customModelCheckBox.State = CheckBoxState.Off;
                        ((LocalBrain)brain).ClearCustomModelPath();
                        ((LocalBrain)brain).SaveSetting(key, choicePopup.SelectedChoice.Value.ToSettingValue().ToString());
                        settings.Choices.Set(key, choicePopup.SelectedChoice.Value);
                        SavedModel.Restart(true, true);
                        UpdateControls();
                        break;
                    case BrainSettingKey.CustomLlmProviders:
                        break;
                    // Any other key is taken as a choice key: the popup's selected value is saved
                    // by its setting value and stored in settings.Choices. A popup without a value
                    // throws here and is only logged.
                    default:
                        ((LocalBrain)brain).SaveSetting(key, choicePopup.SelectedChoice.Value.ToSettingValue().ToString());
                        settings.Choices.Set(key, choicePopup.SelectedChoice.Value);
                        SavedModel.Restart(false, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogFormat.Format(Decode("", "ì] áoámNèW"), EnumHelper.GetDisplayName(key).ToString(), ex.Message), 320);
            }
            // Reads the selected row directly, so a list with no selected row fails here, outside
            // the try block.
            current = (SavedModel)modelList.Items[modelList.SelectedRow];
            if (current.IsDefault)
            {
                current.Activate();
                return;
            }
            SavedModel defaultModel = SavedModel.GetDefault();
            modifiedModel = current;
            FillModelList(defaultModel);
        }

        /// <summary>
        /// The default model can only be copied into a new model; named models can only be renamed
        /// or deleted.
        /// </summary>
        private void UpdateButtons(SavedModel model)
        {
            if (model.IsDefault)
            {
                newButton.Visible = true;
                renameButton.Visible = false;
                deleteButton.Visible = false;
            }
            else
            {
                newButton.Visible = false;
                renameButton.Visible = true;
                deleteButton.Visible = true;
            }
        }

        /// <summary>
        /// Handles every change of list selection. A -1 row (nothing selected) puts the previous
        /// row back instead of clearing state. The first real selection skips SavedModel.Select,
        /// and later ones call it only when the model changed. Settings are then re-read from the
        /// brain and, in Full mode, shown in the controls. Every non-default model is activated,
        /// while the default model is left to ApplySetting.
        /// </summary>
        private void OnModelRowSelected(int row)
        {
            // Either count being zero means the list is being rebuilt or is empty, so there is
            // nothing to index.
            if (modelList.DataSource.RowCount == 0 || modelList.Items.Count == 0)
            {
                return;
            }
            if (row == -1 && selectedRow != -1)
            {
                modelList.SelectRow(selectedRow);
                return;
            }
            selectedRow = row;
            SavedModel model = (SavedModel)modelList.Items[row];
            if (ignoreFirstSelection)
            {
                ignoreFirstSelection = false;
            }
            else if (lastSelectedModel != model)
            {
                model.Select();
            }
            settings = ((LocalBrain)brain).Config.Settings;
            if (mode == SettingsMode.Full)
            {
                UpdateControls();
                UpdateButtons(model);
            }
            modelList.ScrollToRow(row);
            if (!model.IsDefault)
            {
                model.Activate();
            }
            lastSelectedModel = model;
        }

        /// <summary>
        /// If an earlier settings change left a named model marked as modified, the user is first
        /// asked how to proceed. Closing the dialog (null answer) cancels. Any answer other than
        /// the first button returns to the modified model and stops. The first button goes on to
        /// the name prompt, which creates a model and refills the list with it selected.
        /// </summary>
        private void OnNewModelClicked(object sender, EventArgs e)
        {
            if (modifiedModel != null)
            {
                string text = Localizer.GetText(Decode("°\u0092bf~\u007F1d_UR,\u001D823\0B \u001B÷íÎåÓÁÜðÌ´³¡»", "Äá¹ÓñÁÿ\u007F"), 0, false);
                string answer = App.Dialogs.Ask(Localizer.GetText(Decode("ÒôÅÇÝÞî\u0085¼´µ\u008D¾\u0099\u009Dmb GySFP[Z\u00035=(\u0016\0\u001E\u0010:ìíÿõÆüÆÂÑ¡", "_\u0019ÌQÜIpÉJÀ{\u0099"), 0, false),
                                                string.Format(Localizer.GetText(Decode("", ""), 0, false), modifiedModel.Name),
                                                new string[] { text, Localizer.GetText(Decode("GcptpA\u0003vI# >\u00036\0\u0001\u0016TÎþêäêÖÂÆÜ\u0082²º¡³\u008D", "½\u008AåÔ¼ñ@"), 0, false) });
                if (answer == null)
                {
                    return;
                }
                if (answer != text)
                {
                    modifiedModel.Activate();
                    FillModelList(modifiedModel);
                    return;
                }
            }
            TextInputDialog dialog = new TextInputDialog(Localizer.GetText(Decode("çÃÐÔÐ¡ã\u0096©\u0083\u0080\u009E£\u0096c`q5qHFRj-)>? \u001B;\u001F\tèî", "Î\u009C\u000804ÓS"), 0, false),
                                                         Localizer.GetText(Decode("sW$ <=O*\u001D\u0017\u0014êßúüÍÂ\u0080áÔ¦§´\u0096¾\u008B\u0088¤\u0097bitppJIQI", "\\\u0080òg"), 0, false),
                                                         "", 40, delegate (string name)
            {
                // A taken name brings up a second question. Only its first button goes on and
                // creates the model anyway under that name; any other answer abandons the
                // creation.
                SavedModel created;
                if (SavedModel.GetAll(null).Any((SavedModel existing) => existing.Name == name))
                {
                    string retry = Localizer.GetText(Decode("", "\u000BÝ\u0012Ù0g\u0085"), 0, false);
                    if (App.Dialogs.Ask(Localizer.GetText(Decode("¿jk}wx\u0008oFZ+'\u0004?;\u0008\t])àþêÂõÁÆ×ø³\u0093§¡°\u0086", ""), 0, false),
                                        string.Format(Localizer.GetText(Decode("ÈúûÍÇÈ\u0098ÿ¶ª»·´\u008F\u008B\u0098\u0099*_z|MBoYN&+5!\u001A\u001E\u0004\u0007\u000FñÍùöòÊËãÈ®¥¿¢", ""), 0, false), name),
                                        new string[] { retry, Localizer.GetText(Decode("", "ë!Õ=(¯"), 0, false) }) != retry)
                    {
                        return;
                    }
                }
                created = SavedModel.Create(name);
                FillModelList(created);
            }, true);
            dialog.ShowFor(this);
        }

        /// <summary>
        /// After confirmation, deletes the model on the selected row. The Items count is checked
        /// before the list is refilled, so a count of 1 means the last listed model was just
        /// deleted, and GetDefault is called first. FillModelList(null) then rebuilds from what
        /// remains.
        /// </summary>
        private void OnDeleteClicked(object sender, EventArgs e)
        {
            string confirm = Localizer.GetText(Decode("F~fmOI\0qY//%=", "¿\u0090{8¨"), 0, false);
            if (App.Dialogs.Ask(Localizer.GetText(Decode("", ""), 0, false),
                                Localizer.GetText(Decode("¨\u009A\u009Bnfw9\\WMZT\u0015 *;8J/\u0017\u0015åóëÑõÂÆÞßï´¢¹«\u0096", "[;zÛ\u008F{Þ\t"), 0, false),
                                new string[] { confirm, Localizer.GetText(Decode("ÈäìëÉÃ\u009Aø£§³²²", "\u009F±|¼$\u0006¹"), 0, false) }) == confirm)
            {
                SavedModel model = (SavedModel)modelList.Items[modelList.SelectedRow];
                model.Delete();
                if (modelList.Items.Count == 1)
                {
                    SavedModel.GetDefault();
                }
                FillModelList(null);
            }
        }

        /// <summary>
        /// Imports one model file picked by the user. On macOS the filter pattern is the extension
        /// without its first character; elsewhere a prefix is put before the full extension. A
        /// cancelled dialog does nothing, and a null import result shows an error message instead
        /// of touching the list.
        /// </summary>
        private void OnImportClicked(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog(Localizer.GetText(Decode("", "ûS¼ÒþZ"), 0, false));
            string pattern = OsInfo.IsMac ? ModelFile.Extension.Substring(1) : Decode("ð", "") + ModelFile.Extension;
            openFileDialog.Filters.Add(new FileDialogFilter(Decode("", "C»\u001A¹\nL\u0016?"), pattern));
            openFileDialog.ActiveFilter = openFileDialog.Filters[0];
            openFileDialog.Multiselect = false;
            if (!openFileDialog.Run(MainFrame.Instance))
            {
                return;
            }
            SavedModel model = SavedModel.Import(openFileDialog.FileName);
            if (model == null)
            {
                App.Dialogs.ShowMessage(Localizer.GetText(Decode("", "&ßlv\u000F*A2ä"), 0, false),
                                        Localizer.GetText(Decode("¸mj~vG\tlG]*$\u00050:\u000B\u0008Z2ìÿñû÷ÁîÁÛ¨¦\u009B¾¸\u0089\u008E´\u0090mm", "\u000B\u008C\u0011TiÏ\u00AD±"), 0, false));
            }
            else
            {
                FillModelList(model);
            }
        }

        /// <summary>
        /// Copies the selected model's file to a place chosen by the user, starting from the last
        /// export folder or, if none is stored, the desktop. The file is overwritten if it exists.
        /// </summary>
        private void OnExportClicked(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            SavedModel model = (SavedModel)modelList.Items[modelList.SelectedRow];
            saveFileDialog.InitialFileName = model.Name + ModelFile.Extension;
            saveFileDialog.CurrentFolder = App.Preferences.LastExportFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (!saveFileDialog.Run(MainFrame.Instance))
            {
                return;
            }
            string sourcePath = model.FilePath;
            string fileName = saveFileDialog.FileName;
            // The folder is only remembered when it exists, so a bad path does not replace a good
            // stored folder.
            string fullName = new DirectoryInfo(fileName).Parent.FullName;
            if (Directory.Exists(fullName))
            {
                App.Preferences.LastExportFolder = fullName;
            }
            // Forces the model extension. "foo.txt" loses ".txt" and gets the extension, while
            // "foo" has an empty extension, so only the extension is appended.
            if (Path.GetExtension(fileName) != ModelFile.Extension)
            {
                fileName = fileName.Substring(0, fileName.Length - Path.GetExtension(fileName).Length) + ModelFile.Extension;
            }
            File.Copy(sourcePath, fileName, true);
            App.Dialogs.ShowMessage(Localizer.GetText(Decode("", "*ï^Vþ¤\u00991Î@"), 0, false),
                                    Localizer.GetText(Decode("", "9\rÈ{\u0080Ó\u0086¥"), 0, false),
                                    Localizer.GetText(Decode("", "ÉÓG\u008AÆ¯ê"), 0, false));
        }

        /// <summary>
        /// Renames by deleting the selected model and creating a new one under the new name, then
        /// selecting it. The name check follows the same rules as creation, so the dialog's first
        /// button continues with a duplicate name.
        /// </summary>
        private void OnRenameClicked(object sender, EventArgs e)
        {
            SavedModel selected = (SavedModel)modelList.Items[modelList.SelectedRow];
            TextInputDialog dialog = new TextInputDialog(Localizer.GetText(Decode("y-*>6\u0007I,\u0007\u001DêäÅðúËÈ\u009Aé§§±º»±\u0085\u0087\u0096g", "Ó\u0006Ó\u008F×¥."), 0, false),
                                                         selected.Name, selected.Name, 40, delegate (string name)
            {
                if (SavedModel.GetAll(null).Any((SavedModel existing) => existing.Name == name))
                {
                    string retry = Localizer.GetText(Decode("\u007F+(<89K.\u0001\u001BèæÛþøÉÎ\u009Cö¶¢¼¢®\u008A\u009E\u0094ºuszzr", "¤Ò\u0015®ÔIX÷\u0093Á¿"), 0, false);
                    if (App.Dialogs.Ask(Localizer.GetText(Decode("\u00AD\u0099\u0096\u0092ij:YPHYYj-)>?O;\u000E\0\u0018Ðã÷ôÅæÝáÕ·¦´", "úSs(Êû·]\u0096("), 0, false),
                                        string.Format(Localizer.GetText(Decode("Ìæ÷ñËÌ\u009Cû²¦§»\u0088\u008B\u008F\u009C\u009D.SfpqFk]JZ')-\u001E\u001A\0\u0003\u0003\rÁåòöÎÏÿÄÒ©»¦", "\u000C$}Ú\u0007qnÛ"), 0, false), name),
                                        new string[] { retry, Localizer.GetText(Decode("`\\DCQ+b\u0010;\u000F\u000B\n\u001A", "¢\u0082\u0088¥£ªÚ"), 0, false) }) != retry)
                    {
                        return;
                    }
                }
                selected.Delete();
                selected = SavedModel.Create(name);
                FillModelList(selected);
            }, true);
            dialog.ShowFor(this);
        }

        /// <summary>
        /// Applies the row that FillModelList kept while the window was hidden. Without this no row
        /// would be selected on first display.
        /// </summary>
        protected override void OnShown()
        {
            base.OnShown();
            modelList.FocusedRow = initialRow;
            modelList.SelectRow(initialRow);
        }

        /// <summary>
        /// Clears the app-wide reference only if it still points at this window, so closing an
        /// older window does not unregister a newer one.
        /// </summary>
        protected override void OnClosed()
        {
            Log.Info(LogFormat.Format(Decode("þÙÝÒ£í\u0090²\u0083\u0085\u009F\u0090Þo~4yG@^P\u001E& <)\u0004\u000CA", "P3)ýk7¸ø\u0095$\t")), 499);
            if (App.ActiveSettingsWindow == this)
            {
                App.ActiveSettingsWindow = null;
            }
            base.OnClosed();
        }

        /// <summary>
        /// Opens a single-file picker in the last model folder with a platform-specific filter. It
        /// returns false when the dialog is cancelled or gives no name, and changes nothing in that
        /// case. Otherwise the path is stored and applied through ApplySetting, which restarts and
        /// refreshes the controls. The chosen file's folder is remembered only after that.
        /// </summary>
        private bool PickCustomModel()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog(Localizer.GetText(Decode("", "woUßnJû´\u001FËîYìë"), 0, false));
            openFileDialog.Multiselect = false;
            EnsureModelFolder();
            openFileDialog.CurrentFolder = App.Preferences.LastModelFolder;
            FileDialogFilter item;
            if (OsInfo.IsMac)
            {
                item = new FileDialogFilter(Decode("", "³»¿¨ÉÉì"),
                                            Decode("&#=", "¹l¡\u0084Ç\u008B"),
                                            Decode("", "lGØ`g"),
                                            Decode("\u00A0¹¹", "ß\u00ADÐrÌ\u008Fç\u00A0Ëùû<\u0099¦"));
            }
            else
            {
                item = new FileDialogFilter(Decode("éÊÏÒÙ°", "]åùù¹"),
                                            Decode("rq\u000C\u001D\u0013", "HäZÐuE:\u0013\u0096Á\n"),
                                            Decode("\r\0_L&-", "\u0087\u0098Í9¡"),
                                            Decode("ßÒteu", "\u009FRì\u0017L"));
            }
            openFileDialog.Filters.Add(item);
            openFileDialog.ActiveFilter = item;
            string text = null;
            if (openFileDialog.Run())
            {
                text = openFileDialog.FileName;
            }
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            customModelPath = text;
            ApplySetting(BrainSettingKey.CustomModelPath);
            App.Preferences.LastModelFolder = new DirectoryInfo(openFileDialog.FileName).Parent.FullName;
            return true;
        }

        /// <summary>
        /// When the stored last model folder is empty or no longer exists, points the preferences'
        /// default folder at the desktop; LastModelFolder itself is left as is.
        /// </summary>
        public static void EnsureModelFolder()
        {
            if (string.IsNullOrEmpty(App.Preferences.LastModelFolder) || !Directory.Exists(App.Preferences.LastModelFolder))
            {
                App.Preferences.DefaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
        }

        /// <summary>
        /// Builds the widget tree. ModelsOnly gets a small window holding only the labelled model
        /// list and returns right after it, so every other control field stays null in that mode.
        /// Full mode adds the button bar, a choices tab with one row per choice key, and an
        /// advanced tab. The advanced tab holds the custom model checkbox, browse and reload
        /// buttons, the two profile-level combos, the custom LLM combo and the wizard button. It
        /// ends on the choices tab.
        /// </summary>
        private void BuildLayout()
        {
            base.Title = Localizer.GetText(DecodeText("o[X,(){\u001E\u0011\u000B\u0018\u0016+îèùþ\u008CýÙÃÒ\u00A0", "\u000Bq&\u0088+9ë"), 0, false);
            base.Width = ((mode == SettingsMode.ModelsOnly) ? 200 : 520);
            base.Height = ((mode == SettingsMode.ModelsOnly) ? 225 : 340);
            base.Padding = 0.0;
            VBox vBox = new VBox();
            Content = vBox;
            HBox hBox = new HBox();
            hBox.MarginBottom = 0.0;
            vBox.PackStart(hBox);
            VBox vBox2 = new VBox();
            vBox2.WidthRequest = 170.0;
            vBox2.Margin = 15.0;
            vBox2.MarginBottom = 0.0;
            vBox2.MarginRight = 0.0;
            vBox2.HeightRequest = ((mode == SettingsMode.ModelsOnly) ? (OsInfo.IsMac ? 220 : 190) : 270);
            hBox.PackStart(vBox2);
            Label label = new TextLabel((mode == SettingsMode.ModelsOnly)
                ? Localizer.GetText(DecodeText("", "àuÅ$\u009D-Y"), 0, false)
                : Localizer.GetText(DecodeText("", "7 p\u008Cf]æ\u009B"), 0, false));
            vBox2.PackStart(label);
            // The list's SelectionChanged handler is the only route into OnModelRowSelected.
            modelList = new ModelListBox();
            modelList.HorizontalScrollPolicy = ScrollPolicy.Never;
            modelList.SelectionMode = SelectionMode.None;
            modelList.SelectionChanged += delegate
            {
                OnModelRowSelected(modelList.SelectedRow);
            };
            vBox2.PackStart(modelList, expand: true);
            modelList.SetFocus();
            if (mode == SettingsMode.ModelsOnly)
            {
                return;
            }
            HBox hBox2 = new HBox();
            hBox2.MarginLeft = 8.0;
            hBox2.MarginRight = 8.0;
            if (OsInfo.IsWindows)
            {
                hBox2.Margin = 15.0;
            }
            newButton = new TextButton(Localizer.GetText(DecodeText("0\u0012ãåÿð°çÞÒÓ¯\u009C§³°\u0081Å¡\u0098wmMciPD\\", "¿}\u0098ÇÙ\u0083¦"), 0, false));
            renameButton = new TextButton(Localizer.GetText(DecodeText("þ¨©£¹ºÊ©\u0080\u0098hf[~xIN\u001Ck%)/89!\u001F\u0005\u000C\u0010è", "\u001D\u008Eà.pOæÓÌz"), 0, false));
            deleteButton = new TextButton(Localizer.GetText(DecodeText("þ¶¾¥·±È©\u0091\u0097f~t", "ØÇ±©ß¼\"Ó"), 0, false));
            exportButton = new TextButton(Localizer.GetText(DecodeText("ÿ±¿¦¶\u008EÉ«\u008D\u008Ckyf", "û\u0088ÎjJ\u009F}"), 0, false));
            importButton = new TextButton(Localizer.GetText(DecodeText("ÅûáèÌÄ\u009FñÒ¶¢¦¯", "\u009A2JpÍ~\u008Ag"), 0, false));
            hBox2.PackStart(newButton);
            hBox2.PackStart(renameButton);
            hBox2.PackStart(deleteButton);
            hBox2.PackEnd(exportButton);
            hBox2.PackEnd(importButton);
            // Only the default model's buttons show at first; UpdateButtons adjusts them per
            // selected row.
            renameButton.Visible = false;
            deleteButton.Visible = false;
            exportButton.Visible = true;
            importButton.Visible = true;
            vBox.PackEnd(hBox2, expand: true);
            newButton.Clicked += OnNewModelClicked;
            renameButton.Clicked += OnRenameClicked;
            deleteButton.Clicked += OnDeleteClicked;
            importButton.Clicked += OnImportClicked;
            exportButton.Clicked += OnExportClicked;
            VBox vBox3 = new VBox();
            hBox.PackStart(vBox3);
            vBox3.WidthRequest = 320.0;
            tabs = new TabPanel();
            vBox3.PackStart(tabs, expand: true);
            tabs.FillWidth = true;
            tabs.Margin = 15.0;
            tabs.MarginBottom = 0.0;
            ScrollView scrollView = new ThemedScrollView
            {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Never,
                MarginBottom = 1.0,
                MarginLeft = 1.0,
                MarginRight = 1.0,
                ExpandVertical = true,
                ExpandHorizontal = true,
                BackgroundColor = Theme.RowBackground,
                CanGetFocus = false
            };
            choicesBox = new VBox
            {
                Spacing = 0.0
            };
            scrollView.Content = choicesBox;
            VBox vBox4 = new VBox
            {
                BackgroundColor = Theme.BorderColor
            };
            vBox4.PackStart(scrollView, expand: true, fill: true);
            choicesTab = tabs.AddTab(Localizer.GetText(DecodeText("~()#9:J)\0\u0018ééÚýùÎÏ\u009FûÐª¢¦¨", "\u008Dt;üéi¸åí"), 0, false), vBox4);
            VBox vBox5 = new VBox
            {
                BackgroundColor = Theme.PanelBackground,
                MarginBottom = 1.0,
                MarginLeft = 1.0,
                MarginRight = 1.0,
                Spacing = (OsInfo.IsMac ? 3 : 6)
            };
            vBox4 = new VBox
            {
                BackgroundColor = Theme.BorderColor,
                WidthRequest = 240.0
            };
            vBox4.PackStart(vBox5, expand: true, fill: true);
            advancedTab = tabs.AddTab(Localizer.GetText(DecodeText("", "îÿíµÚ\u0091\u009A¯¥¸«¼"), 0, false), vBox4);
            Label label2 = new TextLabel(Localizer.GetText(DecodeText("ËÿüÈÄÕ\u0097\u0082µ¯¼²·\u0082\u0094\u0095e)^yy[", "«\u0003xh<,"), 0, false))
            {
                MarginTop = 10.0,
                MarginLeft = 10.0
            };
            label2.Font = label2.Font.WithWeight(FontWeight.Bold);
            vBox5.PackStart(label2);
            HBox hBox3 = new HBox();
            vBox5.PackStart(hBox3);
            VBox vBox6 = new VBox();
            hBox3.PackStart(vBox6);
            customModelCheckBox = new ThemedCheckBox
            {
                MarginLeft = 30.0,
                MarginTop = 4.0,
                MarginBottom = 4.0,
                MarginRight = 10.0,
                WidthRequest = 100.0
            };
            customModelCheckBox.Label = Localizer.GetText(DecodeText("ñÕ¢¦¾¿ñ¤\u009F\u0095\u0092m^y}rC\u0003cZ.% 6.\0\u001E", "Ù0ÏÛ\u0004ð\u0006;¸"), 0, false);
            vBox6.PackStart(customModelCheckBox);
            browseModelButton = new TextButton(Localizer.GetText(DecodeText("", "ØüÃ3Ì8\u0011¡ÌHf"), 1, false));
            hBox3.PackStart(browseModelButton);
            customModelBox = new VBox();
            vBox5.PackStart(customModelBox);
            reloadModelButton = new TextButton(Localizer.GetText(DecodeText("", "Òß»KÿÒQ\u00A8ùåS"), 0, false))
            {
                MarginRight = 90.0,
                MarginLeft = 30.0
            };
            customModelBox.PackStart(reloadModelButton);
            // Item order in both level combos must match the 0/1/2 index tables in UpdateControls
            // and ApplySetting: low, medium, high.
            AddComboRow(DecodeText("ÅáîúòÃ\u0085ðË¡®\u00A0\u0081´\u0086\u0087\u0094ÖHh||fLDEYS", "\u0082\u000C\u009DUæ²nQª"), 100, 100, out var row, out firstLevelCombo);
            firstLevelCombo.Items.Add(Localizer.GetText(DecodeText(";ïìøôÅ\u0087òÅß¬¢\u0087²\u0084\u0085\u008AØ±`jg", "\u0081ª\\öùBN"), 0, false));
            firstLevelCombo.Items.Add(Localizer.GetText(DecodeText("\u0003'40\u000C\r_:\rçäúÏÊÌÝÒ\u0090\u0086©½®\u0084\u009A", "äZ çÅ"), 0, false));
            firstLevelCombo.Items.Add(Localizer.GetText(DecodeText("@bsuO@\0wN\"#?\u000C7\u0003\0\u0011UÐà÷ÿê", "Y\u0092®ip"), 0, false));
            customModelBox.PackStart(row);
            AddComboRow(DecodeText("éÝÚ®¦·ù\u009C\u0097\u008D\u009A\u0094Vauz{\u000BzVH5!,71", "Ûû+ª:\u0098ÔÎÄt¨2Q«"), 100, 100, out row, out secondLevelCombo);
            secondLevelCombo.Items.Add(Localizer.GetText(DecodeText("", "´¡Ã^t¹MX"), 0, false));
            secondLevelCombo.Items.Add(Localizer.GetText(DecodeText("", "×\u001Añm\u0003@"), 0, false));
            secondLevelCombo.Items.Add(Localizer.GetText(DecodeText("i]Z.&7y\u001C\u0017\r\u001A\u0014Õàêûø\u008AéÝÍ´¨£", "ë#ô)¿\u0014{A\\IÙ"), 0, false));
            customModelBox.PackStart(row);
            // Rows are built here while the checkbox is still off, and UpdateControls rebuilds
            // them once the real state is known.
            BuildChoiceRows();
            AddComboRow(DecodeText("\u0086\u00A0±»±\u0082Â±\u0088c`~Cv@AV\u0014\u0007'!\"", "\u0013e{Î%YY"), 50, 200, out row, out customLlmCombo);
            row.MarginTop = 10.0;
            if (customLlmNames != null)
            {
                foreach (string item in customLlmNames)
                {
                    customLlmCombo.Items.Add(item);
                }
            }
            vBox5.PackStart(row);
            Label label3 = new TextLabel(Localizer.GetText(DecodeText("", "Î¬³.8\u001A\u00979\u0012Ï\u00ADÅ%A«"), 0, false))
            {
                MarginTop = 10.0,
                MarginLeft = 10.0
            };
            label3.Font = label3.Font.WithWeight(FontWeight.Bold);
            vBox5.PackStart(label3);
            TextButton createLlmButton = new TextButton(Localizer.GetText(DecodeText("^HICYZj\t 8\t\t:\u001D\u0019îï¿ÝûÏÙúÔ¶¬£\u0084ª\u009C\u0080\u0096", "¾×\u001Cg´äÚKnÙ"), 0, false))
            {
                MarginLeft = 30.0,
                MarginRight = 100.0
            };
            vBox5.PackStart(createLlmButton);
            // A successful wizard run goes through ApplySetting, which saves nothing for
            // CustomLlmProviders but still refreshes the model selection.
            createLlmButton.Clicked += delegate
            {
                if (CustomLlmWizard.Run())
                {
                    ApplySetting(BrainSettingKey.CustomLlmProviders);
                }
            };
            tabs.SelectTab(choicesTab);
        }

        /// <summary>
        /// Applies the same per-character transform as Decode.
        /// </summary>
        private static string DecodeText(string cipherText, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = cipherText.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Returns a row (left margin 30) holding a localized label of the given width and a themed
        /// combo of the given width. The caller must pack the row itself and fill the combo.
        /// </summary>
        private void AddComboRow(string labelText, int labelWidth, int comboWidth, out HBox row, out ComboBox comboBox)
        {
            row = new HBox
            {
                MarginLeft = 30.0
            };
            row.PackStart(new TextLabel(Localizer.GetText(labelText, 0, false))
            {
                WidthRequest = labelWidth
            });
            comboBox = new ThemedComboBox
            {
                WidthRequest = comboWidth
            };
            row.PackStart(comboBox);
        }

        /// <summary>
        /// Places the window 20 from the left of the primary screen, with its bottom 20 plus a
        /// platform margin (80 on macOS, 50 elsewhere) above the screen bottom. For example, on a
        /// 1080-high screen at Y 0 with height 340 off macOS, y = 1080 - 340 - 20 - 50 = 670 and x
        /// = 20.
        /// </summary>
        public void PlaceAtBottomLeft()
        {
            Rectangle rectangle = App.Shell.GetScreenBounds(MainFrame.Display.Primary);
            double x = rectangle.X + 20.0;
            double y = rectangle.Bottom - base.Height - 20.0 - (OsInfo.IsMac ? 80 : 50);
            base.Location = new Point(x, y);
        }

        /// <summary>
        /// Builds the click handler for one choice row. Each click disposes any open popup and
        /// opens a new one with the key's current and default choice. The row is highlighted while
        /// the popup lives and its old color is restored when the popup is disposed. A choice with
        /// a value recolors the dot and applies the key.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateChoiceHandler(StatusDot dot, BrainSettingKey key)
        {
            return delegate
            {
                choicePopup?.Dispose();
                choicePopup = new ModelChoicePopup(dot, settings.Choices.Get(key), defaultChoices.Get(key), false, 0, -8);
                choicePopup.ChoiceMade += delegate
                {
                    // The handler reads the choicePopup field, so it sees whatever popup is
                    // current when the event fires.
                    if (choicePopup.SelectedChoice.HasValue)
                    {
                        dot.DotColor = UiHelper.ColorFor(choicePopup.SelectedChoice.Value);
                        dot.QueueDraw();
                        ApplySetting(key);
                    }
                };
                HBox row = (HBox)dot.Parent;
                Color previousColor = row.BackgroundColor;
                row.BackgroundColor = Theme.HighlightBackground;
                choicePopup.Disposed += delegate
                {
                    row.BackgroundColor = previousColor;
                };
                choicePopup.Show();
            };
        }

        /// <summary>
        /// Rebuilds one row per entry in BrainSettings.ChoiceKeys, with 2-unit spacers above and
        /// below. Rows alternate background by index, so row 0 uses the plain row color and row 1
        /// the alternate one. The label is a localized text built from a fixed prefix plus the key
        /// name.
        /// </summary>
        private void BuildChoiceRows()
        {
            BoxHelper.Clear(choicesBox);
            choicesBox.PackStart(new Spacer(2.0));
            int num = 0;
            BrainSettingKey[] array = BrainSettings.ChoiceKeys;
            foreach (BrainSettingKey key in array)
            {
                HBox hBox = new HBox
                {
                    BackgroundColor = ((num % 2 == 0) ? Theme.RowBackground : Theme.AlternateRowBackground)
                };
                Label label = new TextLabel(Localizer.GetText(DecodeText("f@Q[Q\"b\u00105\r\u0007\u001DX", "Íþ,)ä") + key.ToString(), 0, false))
                {
                    WidthRequest = 255.0,
                    MarginLeft = 5.0
                };
                hBox.PackStart(label);
                StatusDot dot = new StatusDot(UiHelper.ColorFor(settings.Choices.Get(key)), 6.0, 6.0, 8.0)
                {
                    HeightRequest = 14.0,
                    WidthRequest = 12.0
                };
                // Only the text and image source dots show as overridden, and only while a custom
                // model is enabled, since that path clears those sources.
                if (key == BrainSettingKey.TextModelSource || key == BrainSettingKey.ImageModelSource)
                {
                    dot.Overridden = customModelCheckBox.State == CheckBoxState.On;
                }
                else
                {
                    dot.Overridden = false;
                }
                hBox.PackStart(dot);
                hBox.ButtonReleased += CreateChoiceHandler(dot, key);
                // On macOS the dot and label each get their own handler as well as the row, so a
                // click on them is handled there too.
                if (OsInfo.IsMac)
                {
                    dot.ButtonReleased += CreateChoiceHandler(dot, key);
                    label.ButtonReleased += CreateChoiceHandler(dot, key);
                }
                choicesBox.PackStart(hBox);
                num++;
            }
            choicesBox.PackStart(new Spacer(2.0));
        }
    }
}
