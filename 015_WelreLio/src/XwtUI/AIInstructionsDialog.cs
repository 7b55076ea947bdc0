/*
 * Shows a window listing saved AI instructions and, in Manage mode, lets the user edit the AI
 * settings and save, rename, delete, import or export instructions. The settings are the filter
 * file, temperature, variation, model and colors. The constructor builds the UI and fills the
 * list. For Manage it also wires the settings events and copies the stored settings into the
 * controls. Selecting a row activates that instruction and refreshes the controls. Changing a
 * setting saves it through the controller, then either commits the unsaved instruction or switches
 * the list to it and remembers the named one as modified. The _updating flag keeps programmatic
 * control changes from being saved back as user edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Controllers;
using WelreLio.Core;
using WelreLio.Core.BrainAI;
using WelreLio.Graphics;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.XwtUI {
    /// <summary>
    /// Derives from BrainWindow; App.InstructionsDialog may point at an instance, and OnClosed
    /// clears that reference only when it is this one.
    /// </summary>
    public class AIInstructionsDialog : BrainWindow {
        /// <summary>
        /// The models offered in the model selection
        /// </summary>
        private List<string> _models = new List<string>();
        
        /// <summary>
        /// The type of the dialog so it know what to do when complete
        /// </summary>
        public enum DialogType {
            /// <summary>
            /// Full dialog: settings, filter file and models are loaded, the tabs and buttons are
            /// built and the settings events are wired.
            /// </summary>
            Manage,
            /// <summary>
            /// List only: BuildUI stops after the instruction list, so the tab, combo and button
            /// fields stay null and _settings is not loaded by the constructor.
            /// </summary>
            Select
        }
        
        /// <summary>
        /// The current dialog type
        /// </summary>
        private readonly DialogType _dialogType;
        
        /// <summary>
        /// The popup used to pick the color of a setting
        /// </summary>
        private ColorPickerPopup _colorPopup;
        
        /// <summary>
        /// A reference to welrelio so we can call the right methods
        /// </summary>
        private IBrainController _controller;
        
        /// <summary>
        /// The default colors used by the color picker
        /// </summary>
        private AISettings.ColorMap _defaultColors;
        
        /// <summary>
        /// The current AI settings loaded from welrelio
        /// </summary>
        private AISettings _settings;
        
        /// <summary>
        /// The logger for this dialog
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FêÝ×Ôª\u009Fº¼\u008D\u0082ª\u009C\u009Dhdu");
        
        /// <summary>
        /// The filter file which limits which data is exposed to OpenAI
        /// </summary>
        private string _filterFile;
        
        /// <summary>
        /// Set while the list is first loaded so the first selection
        /// does not activate the instruction again
        /// </summary>
        private bool _initialLoad;
        
        /// <summary>
        /// The named instruction whose settings were changed, so the
        /// changes can be written back to it when saving
        /// </summary>
        private Instruction _modifiedInstruction;
        
        /// <summary>
        /// The instruction that was selected last
        /// </summary>
        private Instruction _lastSelected;
        
        /// <summary>
        /// When set to true we do not allow the events on the
        /// signal controls to fire, such as during an Update
        /// when we set the value on the control
        /// </summary>
        private bool _updating;
        
        /// <summary>
        /// The last selected row, restored when the selection is cleared
        /// </summary>
        private int _lastSelectedRow;
        
        /// <summary>
        /// The row of the current instruction, selected by OnShown
        /// </summary>
        private int _initialRow;
        
        /// <summary>
        /// The panel for the color settings
        /// </summary>
        private VBox _colorsBox;
        
        /// <summary>
        /// The button that selects another filter file
        /// </summary>
        private Button _changeFilterButton;
        
        /// <summary>
        /// The control that turns on filtering of data
        /// </summary>
        private CheckBox _filterCheckBox;
        
        /// <summary>
        /// Holds the panel which is shown when filtering is enabled.
        /// </summary>
        private VBox _filterPanel;
        
        /// <summary>
        /// The selection of GPT model to use
        /// </summary>
        private ComboBox _modelCombo;
        
        /// <summary>
        /// The selection of the temperature to use, which
        /// determines how conservative or creative the model gets
        /// </summary>
        private ComboBox _temperatureCombo;
        
        /// <summary>
        /// The selection of the temperature variation to use.
        /// </summary>
        private ComboBox _variationCombo;
        
        /// <summary>
        /// The button to save the current settings as an instruction
        /// </summary>
        private Button _saveButton;
        
        /// <summary>
        /// The button to rename an instruction
        /// </summary>
        private Button _renameButton;
        
        /// <summary>
        /// The button to delete an instruction
        /// </summary>
        private Button _deleteButton;
        
        /// <summary>
        /// The button to export an instruction to disk
        /// </summary>
        private Button _exportButton;
        
        /// <summary>
        /// The button to import an instruction from disk
        /// </summary>
        private Button _importButton;
        
        /// <summary>
        /// The button to open the filter file in an editor
        /// </summary>
        private Button _editFilterButton;
        
        /// <summary>
        /// A control that holds a list the of the instructions to be
        /// given to the users so OpenAI will behave how they require
        /// </summary>
        private ListBox _instructionList;
        
        /// <summary>
        /// The tabs holding the colors and the settings
        /// </summary>
        private TabView _tabs;
        
        /// <summary>
        /// The tab with the colors
        /// </summary>
        private TabItem _colorsTab;
        
        /// <summary>
        /// The tab with the settings
        /// </summary>
        private TabItem _settingsTab;
        
        /// <summary>
        /// Creates the Instruction dialog
        /// </summary>
        public AIInstructionsDialog(IBrainController controller, DialogType dialogType, Instruction instruction = null) {
            Log.Debug(LogText.Format("rEQV'i\u0014>?\t\u0003\u0014Zèû¯ùíÁÅ×Ýî"));
            
            this._controller = controller;
            _dialogType = dialogType;
            
            // Order matters here: settings, filter file and models are loaded before BuildUI,
            // which fills the model combo from _models and builds the color rows from _settings.
            if (dialogType == DialogType.Manage) {
                this._settings = ((BrainController)controller).Settings.AI;
                this._filterFile = ((BrainController)controller).GetFilterFile(false);
                this._defaultColors = new AISettings.ColorMap();
                this.LoadModels();
            }
            
            BuildUI();
            // With no instruction passed in, the unsaved instruction is used, so LoadInstructions
            // gets a non-null instruction to mark as current.
            if (instruction == null) {
                instruction = Instruction.GetUnsaved();
            }
            
            // Set before loading so the first selection event, raised when the current row gets
            // selected, does not activate that instruction a second time.
            this._initialLoad = true;
            LoadInstructions(instruction);
            // Events are wired only after the list is filled. UpdateSettings then sets the
            // controls with _updating on, so loading the dialog saves no setting.
            if (dialogType == DialogType.Manage) {
                WireEvents();
                UpdateSettings();
            }
        }
        
        /// <summary>
        /// Creates the list of models
        /// </summary>
        private void LoadModels() {
            // Merges the host's model names with the catalog's text models, drops duplicates and
            // sorts them; BuildUI adds them to the model combo in this order.
            string[] models = App.Host.GetAIModels();
            _models.AddRange(models);
            _models.AddRange(Ixlerio.AI.ModelCatalog.GetTextModels());
            _models = _models.Distinct().ToList();
            _models.Sort();
        }
        
        /// <summary>
        /// Do some UI setup
        /// </summary>
        private void WireEvents() {
            // Choosing another file goes through SelectFilterFile, which saves the path when the
            // user does not cancel.
            _changeFilterButton.Clicked += 
                (sender, e)=>
                    SelectFilterFile();
            
            _filterCheckBox.Clicked +=
                delegate(object sender, EventArgs e) {
                    // Turning filtering on needs a file: if the picker is cancelled the box goes
                    // back to Off. Turning it off hides the filter controls, clears the path and
                    // saves the cleared filter through OnSettingChanged.
                    if (_filterCheckBox.State == CheckBoxState.On) {
                        if ( SelectFilterFile() ) {
                            _changeFilterButton.Visible = true;
                            _filterPanel.Visible = true;
                        } else {
                            _filterCheckBox.State = CheckBoxState.Off;    
                        }
                    } else {
                        _changeFilterButton.Visible = false;
                        _filterPanel.Visible = false;
                        _filterFile = null;
                        OnSettingChanged(BrainSettingKey.NG_FILTER_FILE);
                    }
                };
            
            // Each combo handler ignores changes made while _updating is set, because
            // UpdateSettings assigns SelectedIndex itself and that also raises SelectionChanged.
            _modelCombo.SelectionChanged += 
                delegate(object sender, EventArgs e) {
                    if (!_updating) {
                        OnSettingChanged(BrainSettingKey.NG_MODEL);
                    }
                };
            
            _temperatureCombo.SelectionChanged +=
                delegate(object sender, EventArgs e) {
                    if (!_updating) {
                        OnSettingChanged(BrainSettingKey.NG_TEMPERATURE);
                    }
                };
            
            // The variation combo reports NG_TEMPERATURE too, since one stored temperature value
            // combines both the temperature and the variation combo.
            _variationCombo.SelectionChanged += 
                delegate(object sender, EventArgs e) {
                    if (!_updating) {
                        OnSettingChanged(BrainSettingKey.NG_TEMPERATURE);
                    }
                };
            
            _editFilterButton.Clicked += 
                delegate(object sender, EventArgs e) {
                    // The path is read again from the controller rather than from _filterFile;
                    // nothing happens when that file does not exist.
                    var path = ((BrainController)_controller).GetFilterFile(false);
                    if (System.IO.File.Exists(path) ) {
                        App.Host.OpenFile(path);
                        
                        // After opening the file, a normal-priority information notification is
                        // posted for this brain and the account's user.
                        var notification = Notification.Create(Strings.Get("\u0003'40\u000C\r_:\rçäúÏÊÌÝÒ\u0090\u0092\u00AD¿¶\u0091\u0089\u009F\u0093\u008FFccsDL", 0, false),
                            ((BrainController)_controller).BrainId, ((BrainController)_controller).Account.UserId,
                            Notification.Kind.Information, NotificationPriority.Normal);
                        
                        ((BrainController)_controller).Services.Notifications.Add(notification);
                    }
                };
        }
        
        /// <summary>
        /// Loads the instructions into the list and selects the current one
        /// </summary>
        private void LoadInstructions(Instruction current) {
            // selectedRow stays null unless the dialog is visible and an instruction is current,
            // so no selection is made while the window is hidden.
            int? selectedRow = default(int?);
            var instructions = Instruction.LoadAll(current);
            if (instructions.Length == 0) {
                // With no instructions the dialog logs a warning and closes itself after 100 ms
                // instead of showing an empty list; the callback returns false.
                XwtUtil.Timeout(100, () => {
                    Log.Warn(LogText.Format(
                        "`K_\u001FKf*1/B\u001D\u0018\u0012^ñäö÷ÄÛ\u008FÚÔ·¿üù£\u008B\u0081\u0086\u0095jl2mHB\u000EQU\"&>?q"));
                    Close();
                    return false;
                });
            } else {
                // Reload the list
                _instructionList.Items.Clear();
                // Each instruction is added as the item with its name as the shown text; the other
                // handlers cast Items entries back to Instruction.
                for (int i = 0; i < instructions.Length;
                    i ++) {
                    var item = instructions[i];
                    _instructionList.Items.Add(item, item.Name);
                    if (item.IsCurrent) {
                        // While visible, the current row is selected at once; before the window is
                        // shown the row is kept in _initialRow and OnShown selects it.
                        if (this.Visible) {
                            selectedRow = i;
                        } else {
                            _initialRow = i;
                        }
                    }
                }
            }
            
            // Selecting the row raises SelectionChanged, which runs OnRowSelected for the new
            // current instruction.
            if (selectedRow.HasValue) {
                _instructionList.SelectRow(selectedRow.Value);
            }
        }
        
        /// <summary>
        /// Shows the settings tab
        /// </summary>
        public void ShowSettingsTab() {
            _tabs.SelectTab(_settingsTab);
        }
        
        /// <summary>
        /// Shows the colors tab
        /// </summary>
        public void ShowColorsTab() {
            _tabs.SelectTab(_colorsTab);
        }
        
        /// <summary>
        /// Updates the controls from the current settings
        /// </summary>
        private void UpdateSettings() {
            // Raised while the controls are set so their SelectionChanged handlers do not call
            // OnSettingChanged; it is cleared at the end of this method.
            _updating = true;

            // The color rows are rebuilt so each swatch shows the stored color and the lock on the
            // data-file and filter swatches is recomputed.
            BoxUtil.Clear(_colorsBox);
            BuildColorRows();
            
            // The filter controls follow the controller's filter file: null or empty sets the box
            // Off and hides the change button and filter panel, anything else shows them.
            _filterFile = ((BrainController)_controller).GetFilterFile(false);
            if (string.IsNullOrEmpty(_filterFile)) {
                _filterCheckBox.State = CheckBoxState.Off;
                _changeFilterButton.Visible = false;
                _filterPanel.Visible = false;
            } else {
                _filterCheckBox.State = CheckBoxState.On;
                _changeFilterButton.Visible = true;
                _filterPanel.Visible = true;
            }

            // The stored model is looked up first in _models, then in the combo items, which can
            // also hold a model appended by an earlier call below.
            var index = -1;
            _modelCombo.SelectedIndex = -1;
            if (_models != null) {
                index = _models.Count;
                for (var x = 0; x < _models.Count; x++) {
                    if (_models[x].Equals(_settings.Model)) {
                        _modelCombo.SelectedIndex = x;
                        break;
                    }
                }
                
                if (_modelCombo.SelectedIndex == -1 && _modelCombo.Items != null) {
                    for (int i = 0; i < _modelCombo.Items.Count;
                        i ++) {
                        if (_modelCombo.Items[i].Equals(_settings.Model)) {
                            _modelCombo.SelectedIndex = i;
                            break;
                        }    
                    }
                }
                
                // Could be a model/assistant/fine-tune or a new type
                if (_modelCombo.SelectedIndex == -1) {
                    // A model found in neither place is appended and selected. For example, with
                    // five known models and a stored model outside them, it is added as item 5 and
                    // index is 5.
                    _modelCombo.Items.Add(_settings.Model);
                    _modelCombo.SelectedIndex = index;
                }                
            }
            
            // The stored temperature is a pair: its first part picks the temperature row (LOW 0,
            // MEDIUM 1, HIGH 2) and its second part, in the next switch, picks the variation.
            // MEDIUM_HIGH, for example, gives temperature 1 and variation 2.
            switch (_settings.Temperature) {
                case BrainAI.AITemperatureType.LOW_LOW:
                case BrainAI.AITemperatureType.LOW_MEDIUM:
                case BrainAI.AITemperatureType.LOW_HIGH:
                    _temperatureCombo.SelectedIndex = 0;
                    break;
                
                case BrainAI.AITemperatureType.MEDIUM_MEDIUM:
                case BrainAI.AITemperatureType.MEDIUM_LOW:
                case BrainAI.AITemperatureType.MEDIUM_HIGH:
                    _temperatureCombo.SelectedIndex = 1;
                    break;
                
                case BrainAI.AITemperatureType.HIGH_LOW:
                case BrainAI.AITemperatureType.HIGH_MEDIUM:
                case BrainAI.AITemperatureType.HIGH_HIGH:
                    _temperatureCombo.SelectedIndex = 2;
                    break;
            }
            
            switch (_settings.Temperature) {
                case BrainAI.AITemperatureType.LOW_LOW:
                case BrainAI.AITemperatureType.MEDIUM_LOW:
                case BrainAI.AITemperatureType.HIGH_LOW:
                    _variationCombo.SelectedIndex = 0;
                    break;
                
                case BrainAI.AITemperatureType.MEDIUM_MEDIUM:
                case BrainAI.AITemperatureType.LOW_MEDIUM:
                case BrainAI.AITemperatureType.HIGH_MEDIUM:
                    _variationCombo.SelectedIndex = 1;
                    break;
                
                case BrainAI.AITemperatureType.LOW_HIGH:
                case BrainAI.AITemperatureType.MEDIUM_HIGH:
                case BrainAI.AITemperatureType.HIGH_HIGH:
                    _variationCombo.SelectedIndex = 2;
                    break;
            }                 
        
            _updating = false;
        }
        
        /// <summary>
        /// An event handler for the AI settings
        /// </summary>
        private void OnSettingChanged(BrainSettingKey key) {
            
            // Saves the setting for key through the controller, mirrors it in _settings and
            // invalidates instructions with flags that differ per key. Any exception is logged
            // with the key's description and is not rethrown, so the steps after the try still
            // run.
            Instruction selected;
            try {
                switch (key) {
                    case BrainSettingKey.NG_FILTER_FILE:
                        // A filter path is stored only if that file exists; otherwise the filter
                        // is cleared. UpdateSettings then resets the checkbox and panels from what
                        // the controller now holds.
                        if (_filterFile != null && System.IO.File.Exists(_filterFile)) {
                            ((BrainController)_controller).SetFilterFile(_filterFile);
                        } else {
                            ((BrainController)_controller).ClearFilterFile();
                        }
                        
                        Instruction.Invalidate(true, false);
                        UpdateSettings();
                        
                        break;
                        
                    case BrainSettingKey.NG_MODEL:
                        _settings.Model = (string)_modelCombo.SelectedItem;
                        ((BrainController)_controller).SaveSetting(key, _settings.Model);
                        Instruction.Invalidate(false, false);
                        
                        break;
                    
                    case BrainSettingKey.NG_TEMPERATURE:
                        BrainAI.AITemperatureType temperature;
                        // Rebuilds the combined value from both combos, the inverse of the mapping
                        // in UpdateSettings. For example, temperature 0 and variation 1 give
                        // LOW_MEDIUM. Any index other than 0 or 1 in either combo falls into its
                        // HIGH branch.
                        if (_temperatureCombo.SelectedIndex == 0) {
                            if (_variationCombo.SelectedIndex == 0) {
                                temperature = BrainAI.AITemperatureType.LOW_LOW;
                            } else if (_variationCombo.SelectedIndex == 1) {
                                temperature = BrainAI.AITemperatureType.LOW_MEDIUM;
                            } else {
                                temperature = BrainAI.AITemperatureType.LOW_HIGH;
                            }
                        } else if (_temperatureCombo.SelectedIndex == 1) {
                            if (_variationCombo.SelectedIndex == 0) {
                                temperature = BrainAI.AITemperatureType.MEDIUM_LOW;
                            } else if (_variationCombo.SelectedIndex == 1) {
                                temperature = BrainAI.AITemperatureType.MEDIUM_MEDIUM;
                            } else {
                                temperature = BrainAI.AITemperatureType.MEDIUM_HIGH;
                            }
                        } else {
                            if (_variationCombo.SelectedIndex == 0) {
                                temperature = BrainAI.AITemperatureType.HIGH_LOW;
                            } else if (_variationCombo.SelectedIndex == 1) {
                                temperature = BrainAI.AITemperatureType.HIGH_MEDIUM;
                            } else {
                                temperature = BrainAI.AITemperatureType.HIGH_HIGH;
                            }
                        }
                        // The combined value is saved under NG_TEMPERATURE by its enum name.
                        _settings.Temperature = temperature;
                        ((BrainController)_controller).SaveSetting(BrainSettingKey.NG_TEMPERATURE, _settings.Temperature.ToString());
                        Instruction.Invalidate(true, false);
                        
                        break;
                    
                    // Nothing is saved for this key, which the API key button sends; the commit or
                    // reload after the switch still runs.
                    case BrainSettingKey.NG_INSTRUCTION:
                        break;
                    
                    case BrainSettingKey.NG_DATA_FILE:
                    case BrainSettingKey.NG_FILTER:
                        // Changing the data-file or filter color turns filtering off and clears
                        // the filter file, then saves the color as hex. UpdateSettings afterwards
                        // redraws the rows and hides the filter controls.
                        _filterCheckBox.State = CheckBoxState.Off;
                        ((BrainController)_controller).ClearFilterFile();
                        ((BrainController)_controller).SaveSetting(key, _colorPopup.SelectedColor.Value.ToHex().ToString());
                        _settings.Colors.SetColor(key, _colorPopup.SelectedColor.Value);
                        Instruction.Invalidate(true, true);
                        UpdateSettings();
                        
                        break;
                    
                    // Other keys are treated as colors: the popup's selected color is saved as hex
                    // and set in _settings. The color handler calls this only after checking that
                    // the popup has a value.
                    default:
                        ((BrainController)_controller).SaveSetting(key, _colorPopup.SelectedColor.Value.ToHex().ToString());
                        _settings.Colors.SetColor(key, _colorPopup.SelectedColor.Value);
                        Instruction.Invalidate(false, true);
                        break;
                }    
            } catch (Exception ex) {
                Log.Error(LogText.Format(
                    "ZfyE_[W'g:=9C\u0019\u0014\u000C\u000Bïãó»ÉÌÉ\u0097Åõ±ó¼\u0093\u0087\u0082Ö\u0089mi3NIMBSy-*>6\u0007G\u0008\u0014\u0015ïïõ¶¿ëÈÇÈ£®µíþ\u009EÝ\u008EÔ",
                    EnumHelper.GetDescription(key).ToString(), ex.Message));
            }
            
            // After any change, an unsaved selected instruction is committed with the new
            // settings. A named one is kept in _modifiedInstruction and the list reloads with the
            // unsaved instruction as current, so Save can later write the changes to the named one
            // or to a new name.
            selected = (Instruction) _instructionList.Items[_instructionList.SelectedRow];
            if (selected.IsUnsaved) {
                selected.Commit();
            } else {
                var unsaved = Instruction.GetUnsaved();
                _modifiedInstruction = selected;
                LoadInstructions(unsaved);
            }
        }
        
        /// <summary>
        /// Shows the buttons that fit the selected item
        /// </summary>
        private void UpdateButtons(Instruction instruction) {
            // The unsaved instruction can only be saved; named ones can be renamed or deleted
            // instead. Export and import stay visible in both cases.
            if (instruction.IsUnsaved) {
                _saveButton.Visible = true;
                _renameButton.Visible = false;
                _deleteButton.Visible = false;
            } else {
                _saveButton.Visible = false;
                _renameButton.Visible = true;
                _deleteButton.Visible = true;
            }
        }
        
        /// <summary>
        /// Called when a new item is selected in the list and activates
        /// the instruction when the selection changed.
        /// </summary>
        private void OnRowSelected(int row) {
            // NOTE: this is called in the middle of Selectrow by the Focus
            // method, and therefore Items are cleared and look like they
            // have no count while the SelectRow method is writing things
            // to the UI.
            
            if (_instructionList.DataSource.RowCount == 0 || _instructionList.Items.Count == 0) {
                // Skips calls made while the list is being refilled and has no rows yet.
                return;
            }

            // A cleared selection (-1) re-selects the last row, so the list keeps one selected
            // instruction.
            if (row == -1 && _lastSelectedRow != -1) {
                _instructionList.SelectRow(_lastSelectedRow);
                return;
            }
            
            _lastSelectedRow = row;
            var instruction = (Instruction)_instructionList.Items[row];
            // The first selection after construction only clears _initialLoad. Later selections
            // activate the instruction when it differs from the last one selected.
            if (_initialLoad) {
                _initialLoad = false;
                
            } else if (_lastSelected != instruction) {
                instruction.Activate();
            }
            
            // Settings are read again from the controller after a possible activation so the
            // controls show its current values.
            _settings = ((BrainController)_controller).Settings.AI;
            
            // Select mode has no settings controls or buttons, so only the Manage dialog refreshes
            // them.
            if (_dialogType == DialogType.Manage) {
                UpdateSettings();
                UpdateButtons(instruction);
            }
            
            _instructionList.ScrollToRow(row);
            
            // Named instructions are committed on selection; the unsaved one is committed by
            // OnSettingChanged.
            if (!instruction.IsUnsaved) {
                instruction.Commit();
            }
            
            // Kept so that selecting the same instruction again does not activate it again.
            _lastSelected = instruction;
        }
        
        /// <summary>
        /// Saves the current settings as an instruction
        /// </summary>
        private void OnSaveClicked(object sender, EventArgs e) {
            // With a modified named instruction the user chooses between overwriting it and saving
            // under a new name; closing the question returns null and cancels the save.
            if (_modifiedInstruction != null) {
                var saveAsNew = Strings.Get("EanzrC\u0005pK!. \u00014\u0006\u0007\u0014V,çûñÚÑçÕÀü°¸§µ\u008F", 0, false);
                var answer = App.Dialogs.Ask(Strings.Get("", 0, false),
                    string.Format(Strings.Get("ËÿüÈÄÕ\u0097\u0082µ¯¼²·\u0082\u0094\u0095e)\\plOKR]z>$'/\u000B\u0007\u00173\u0017äàüýñÚÀÛÍ°", 0, false), _modifiedInstruction.Name),
                    new string[] { saveAsNew, Strings.Get(".\u0018\u0019\u0013éêºÙÐÈÙÙê\u00AD©¾¿Ï§\u0099\u0093\u008Fr~znDjZBI+%", 0, false) });
                if (answer == null) {
                    return;
                }
                
                // Overwrite: the named instruction is committed and reloaded as current, and no
                // name is asked for.
                if (answer != saveAsNew) {
                    _modifiedInstruction.Commit();
                    LoadInstructions(_modifiedInstruction);
                    return;
                }
            }
            
            
            // The callback runs with the entered name. An existing name must be confirmed for
            // replacing, or nothing is created; then Instruction.Create makes the new instruction
            // and the list reloads with it current.
            TextEntryDialog entry = new TextEntryDialog(Strings.Get("¯\u009B\u0098mgh8_VJ[W\u0014/+89M9\u0010\u000E\u001AÒåñöÇèÃã×±\u00A0¶", 0, false),
                Strings.Get("8êëý÷ø\u0088ïÆÚ«§\u0084¿»\u0088\u0089Ý®jl}rPDAVj-),35\u000B\u0007\u0016\u001Cò", 0, false), "", 40, val => {
                if (Instruction.LoadAll(null).Any(existing => existing.Name == val)) {
                    string replace = Strings.Get("", 0, false);
                    if (App.Dialogs.Ask(Strings.Get("EanzrC\u0005pK!. \u00014\u0006\u0007\u0014V,çûñÏÊÌÝÒÿ¶\u0098º®\u008D\u008D", 0, false),
                            string.Format(Strings.Get("¸mj~vG\tlG]*$\u00050:\u000B\u0008Z/êìýòßÉÞÖÛ¥±\u008A®´\u0097\u009F\u0081½hicyztY]T03", 0, false), val),
                            new string[] { replace, Strings.Get("", 0, false) }) != replace) {
                        return;
                    }
                }
                var instruction = Instruction.Create(val);
                LoadInstructions(instruction);
            }, true);
            
            entry.ShowModal(this);
        }
        
        /// <summary>
        /// Deletes the selected instruction from the list and disk
        /// </summary>
        private void OnDeleteClicked(object sender, EventArgs e) {
            // Deletion happens only when the answer equals the delete label; the list then reloads
            // with no instruction passed in.
            var delete = Strings.Get("", 0, false);
            if (App.Dialogs.Ask(Strings.Get("DnoysD\u0004sJ^/#\03\u0007\u0004\u0015Y:ààöîÄìÆ×Ñ«¬\u0086°\u0094\u008B\u008B", 0, false),
                    Strings.Get("#\u0007\u0014\u0010ìí¿ÚíÇÄÚïª¬½²ð¡\u0089\u009F\u009FvlT~\u007FICTj3'\"&)", 0, false),
                    new string[] { delete, Strings.Get("", 0, false) }) == delete) {
                ((Instruction)_instructionList.Items[_instructionList.SelectedRow]).Delete();
                if (_instructionList.Items.Count == 1) {
                    Instruction.GetUnsaved();
                }
                
                LoadInstructions(null);
            }
        }

        /// <summary>
        /// Renames the selected instruction
        /// </summary>
        private void OnRenameClicked(object sender, EventArgs e) {
            // Renaming deletes the selected instruction and creates one under the new name, with
            // the same existing-name confirmation as Save. Cancelling that confirmation returns
            // before Delete runs, so the old instruction stays. The entry starts with the current
            // name.
            Instruction instruction =
                (Instruction)_instructionList.Items[_instructionList.SelectedRow];
            
            var entry = new TextEntryDialog(Strings.Get("x*+=78H/\u0006\u001AëçÄÿûÈÉ\u009Dè¤¦®»¸°\u0082\u0086\u0095d", 0, false),
                instruction.Name, instruction.Name, 40, val => {
                    if (Instruction.LoadAll(null).Any(existing => existing.Name == val)) {
                        string replace = Strings.Get("", 0, false);
                        if (App.Dialogs.Ask(Strings.Get("t^_)#4t#\u001A\u000E\u001F\u0013Ðã÷ôÅ\u0089ýÔÊ¦\u009E¹½²\u0083¬\u0087¯j~}}", 0, false),
                                string.Format(Strings.Get(".\u0018\u0019\u0013éêºÙÐÈÙÙê\u00AD©¾¿Ï¼\u0087\u0093\u0090`M\u007FhDIKOx<\"!-\u0013#\u0007\u0014\u0010ìíÁêðËÝÀ", 0, false), val),
                                new string[] { replace, Strings.Get("°\u008Cu|`x3gJ\\Z%+", 0, false) }) != replace) {
                            return;
                        }
                    }
                    instruction.Delete();
                    instruction = Instruction.Create(val);
                    LoadInstructions(instruction);
                }, true);
            
            entry.ShowModal(this);
        }
        
        /// <summary>
        /// Imports an instruction from disk
        /// </summary>
        private void OnImportClicked(object sender, EventArgs e) {
            OpenFileDialog dialog = new OpenFileDialog(Strings.Get("", 0, false));
            // On macOS the filter pattern is the extension without its first character; elsewhere
            // a prefix is put before the full extension.
            string pattern = SystemInfo.IsMac ? Files.InstructionFile.Extension.Substring(1) : "¤" + Files.InstructionFile.Extension;
            dialog.Filters.Add(new FileDialogFilter("~Y]R#>", new string[] { pattern }));
            dialog.ActiveFilter = dialog.Filters[0];
            dialog.Multiselect = false;
            if (!dialog.Run(MainWindow.Instance)) {
                return;
            }
            
            // A null result shows a message and leaves the list unchanged.
            Instruction instruction = Instruction.Import(dialog.FileName);
            if (instruction == null) {
                App.Dialogs.ShowMessage(Strings.Get("", 0, false),
                    Strings.Get("\u0095±¾\u008A\u0082\u0093ÕAxpqqrEQV'g\u00199(\u0004\0\u001A\u001EÃúîÿóðÃ×Ô¥\u0081§¹¹", 0, false));
                return;
            }
            
            // A successful import is reloaded as the current instruction.
            LoadInstructions(instruction);
        }
        
        /// <summary>
        /// Exports the selected instruction to disk
        /// </summary>
        private void OnExportClicked(object sender, EventArgs e) {
            SaveFileDialog dialog = new SaveFileDialog();
            Instruction instruction = (Instruction)_instructionList.Items[_instructionList.SelectedRow];
            // The suggested name is the instruction name plus the instruction extension, in the
            // last export folder or else the desktop.
            dialog.InitialFileName = instruction.Name + Files.InstructionFile.Extension;
            dialog.CurrentFolder = App.Preferences.ExportFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (dialog.Run(MainWindow.Instance)) {
                string source = instruction.FilePath;
                string target = dialog.FileName;
                // The chosen folder is remembered for the next export when it exists.
                string folder = Directory.GetParent(target).FullName;
                if (Directory.Exists(folder)) {
                    App.Preferences.ExportFolder = folder;
                }
                
                // Any other extension is replaced: for example a chosen plan.txt becomes plan
                // followed by the instruction extension. A name without an extension keeps all its
                // text and gets the extension appended.
                if (Path.GetExtension(target) != Files.InstructionFile.Extension) {
                    target = target.Substring(0, target.Length - Path.GetExtension(target).Length) + Files.InstructionFile.Extension;
                }
                
                // The instruction's own file is copied, and an existing file at the target is
                // overwritten.
                File.Copy(source, target, true);
                App.Dialogs.ShowMessage(Strings.Get("\u000C (\u0017\u0005\u001FV:þýûéÖ", 0, false), Strings.Get("", 0, false),
                    new string[] { Strings.Get("tH0?=7N(%", 0, false) });
            }
        }
        
        protected override void OnShown() {
            base.OnShown();
            // Selects the row LoadInstructions saved while the dialog was hidden; _initialRow is 0
            // when no row was marked current.
            _instructionList.FocusedRow = _initialRow;
            _instructionList.SelectRow(_initialRow);
        }
        
        protected override void OnClosed() {
            Log.Debug(LogText.Format("^y}rC\rpR#%?0~\u000C\u001FS\u0018äááñ½ÇÇÝÊ¥£à"));
            // Only clears the app's reference when it still points at this dialog, so a different
            // dialog held there is kept.
            if (App.InstructionsDialog == this) {
                App.InstructionsDialog = null;
            }
            
            base.OnClosed();
        }
        
        /// <summary>
        /// Lets the user pick a filter file and stores it
        /// </summary>
        private bool SelectFilterFile() {
            // Returns false when the user cancels or picks nothing, leaving _filterFile unchanged;
            // the checkbox handler then switches filtering back off.
            OpenFileDialog dialog = new OpenFileDialog(Strings.Get("\u007F+(<89K.\u0001\u001BèæÛþøÉÎ\u009Cê¥««¶¨´\u008B\u009D\u0094pf~pn", 0, false));
            dialog.Multiselect = false;
            // The picker starts in the remembered filter folder after EnsureFilterFolder has run.
            EnsureFilterFolder();
            dialog.CurrentFolder = App.Preferences.FilterFolder;
            FileDialogFilter filter;
            // Separate file filters are used on macOS and on other systems.
            if (SystemInfo.IsMac) {
                filter = new FileDialogFilter("0íæéðï", new string[] { "\"?1", "8)\u0005\0", "" });
            } else {
                filter = new FileDialogFilter("", new string[] { "S®íþò", "\u001B\u0016U6(3", "\u0094ë¼½½" });
            }
            
            dialog.Filters.Add(filter);
            dialog.ActiveFilter = filter;
            string fileName = null;
            if (dialog.Run()) {
                fileName = dialog.FileName;
            }
            
            if (string.IsNullOrEmpty(fileName)) {
                return false;
            }
            
            // The chosen path is saved through OnSettingChanged, and its folder becomes the
            // starting folder for the next pick.
            _filterFile = fileName;
            OnSettingChanged(BrainSettingKey.NG_FILTER_FILE);
            App.Preferences.FilterFolder = Directory.GetParent(dialog.FileName).FullName;
            return true;
        }
        
        /// <summary>
        /// Falls back to the desktop when the filter folder is missing
        /// </summary>
        public static void EnsureFilterFolder() {
            if (string.IsNullOrEmpty(App.Preferences.FilterFolder) || !Directory.Exists(App.Preferences.FilterFolder)) {
                App.Preferences.LastFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
        }
        
        /// <summary>
        /// Builds the controls of the dialog
        /// </summary>
        private void BuildUI() {
            // Select mode gets a 200 by 225 window holding only the list; Manage gets 520 by 340
            // with the list on the left and the tabs on the right.
            Title = Strings.Get("", 0, false);
            Width = _dialogType == DialogType.Select ? 200 : 520;
            Height = _dialogType == DialogType.Select ? 225 : 340;
            Padding = 0;
            VBox mainBox = new VBox();
            Content = mainBox;
            HBox topBox = new HBox();
            topBox.MarginBottom = 0;
            mainBox.PackStart(topBox);
            VBox listBox = new VBox();
            listBox.WidthRequest = 170;
            listBox.Margin = 15;
            listBox.MarginBottom = 0;
            listBox.MarginRight = 0;
            // In Select mode the list height is 220 on macOS and 190 elsewhere; Manage uses 270.
            listBox.HeightRequest = _dialogType == DialogType.Select ? (SystemInfo.IsMac ? 220 : 190) : 270;
            topBox.PackStart(listBox);
            Label listLabel = new BrainLabel(_dialogType == DialogType.Select
                ? Strings.Get("?ëèüøù\u008BîÁÛ¨¦\u009B¾¸\u0089\u008EÜªddjuipCWT%", 0, false)
                : Strings.Get("", 0, false));
            listBox.PackStart(listLabel);
            _instructionList = new BrainListBox();
            _instructionList.HorizontalScrollPolicy = ScrollPolicy.Never;
            _instructionList.SelectionMode = SelectionMode.Single;
            _instructionList.SelectionChanged += OnInstructionSelectionChanged;
            listBox.PackStart(_instructionList, true);
            _instructionList.SetFocus();
            // Select mode stops here, so none of the controls below exist for it.
            if (_dialogType == DialogType.Select) {
                return;
            }
            
            HBox buttonBox = new HBox();
            buttonBox.MarginLeft = 8;
            buttonBox.MarginRight = 8;
            if (SystemInfo.IsWindows) {
                buttonBox.Margin = 15;
            }
            
            _saveButton = new BrainButton(Strings.Get("", 0, false));
            _renameButton = new BrainButton(Strings.Get("ÛÏÌØÔ¥ç\u0092¥¿\u008C\u0082§\u0092gdu9L@BRW$\n:\")\u000B\u0005", 0, false));
            _deleteButton = new BrainButton(Strings.Get("¦\u009E\u0086\u008Dnf!RxHNF\\", 0, false));
            _exportButton = new BrainButton(Strings.Get("", 0, false));
            _importButton = new BrainButton(Strings.Get("", 0, false));
            buttonBox.PackStart(_saveButton, false);
            buttonBox.PackStart(_renameButton, false);
            buttonBox.PackStart(_deleteButton, false);
            buttonBox.PackEnd(_exportButton, false);
            buttonBox.PackEnd(_importButton, false);
            // Rename and delete start hidden; UpdateButtons shows the right set once a row is
            // selected.
            _renameButton.Visible = false;
            _deleteButton.Visible = false;
            _exportButton.Visible = true;
            _importButton.Visible = true;
            mainBox.PackEnd(buttonBox, true);
            _saveButton.Clicked += OnSaveClicked;
            _renameButton.Clicked += OnRenameClicked;
            _deleteButton.Clicked += OnDeleteClicked;
            _importButton.Clicked += OnImportClicked;
            _exportButton.Clicked += OnExportClicked;
            
            VBox tabBox = new VBox();
            topBox.PackStart(tabBox);
            tabBox.WidthRequest = 320;
            _tabs = new TabView();
            tabBox.PackStart(_tabs, true);
            _tabs.ExpandTabs = true;
            _tabs.Margin = 15;
            _tabs.MarginBottom = 0;
            
            // The colors tab is a scroll view inside a border-colored box; the 1-pixel margins let
            // that color show around it.
            ScrollView colorsScroll = new BrainScrollView {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Never,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                BackgroundColor = BrainTheme.RowBackground,
                CanGetFocus = false
            };
            _colorsBox = new VBox { Spacing = 0 };
            colorsScroll.Content = _colorsBox;
            VBox border = new VBox { BackgroundColor = BrainTheme.BorderColor };
            border.PackStart(colorsScroll, true, true);
            _colorsTab = _tabs.AddTab(Strings.Get("gCPTP!c\u0016)\u0003\0\u001E#\u0016àáö´âÇÃÙÏ·", 0, false), border);
            
            HBox row;
            VBox settingsBox = new VBox {
                BackgroundColor = BrainTheme.PanelBackground,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                Spacing = SystemInfo.IsMac ? 3 : 6
            };
            border = new VBox { BackgroundColor = BrainTheme.BorderColor, WidthRequest = 240 };
            border.PackStart(settingsBox, true, true);
            _settingsTab = _tabs.AddTab(Strings.Get("I}zNFW\u0019|7-:45\0\n\u001B\u0018ªÄâíÉÈÀÆ", 0, false), border);
            
            Label filterLabel = new BrainLabel(Strings.Get("\u0014>?\t\u0003\u0014TÃúîÿóðÃ×Ô¥é\u009E¹¹\u009B", 0, false)) { MarginTop = 10, MarginLeft = 10 };
            filterLabel.Font = filterLabel.Font.WithWeight(FontWeight.Bold);
            settingsBox.PackStart(filterLabel);
            HBox filterRow = new HBox();
            settingsBox.PackStart(filterRow);
            VBox checkBoxHolder = new VBox();
            filterRow.PackStart(checkBoxHolder);
            _filterCheckBox = new BrainCheckBox { MarginLeft = 30, MarginTop = 4, MarginBottom = 4, MarginRight = 10, WidthRequest = 100 };
            _filterCheckBox.Label = Strings.Get("üÖ§¡»¼Ì«\u0082\u0096\u0097hY|~OL\u001E`_) #;\u0011\r\u001D", 0, false);
            checkBoxHolder.PackStart(_filterCheckBox);
            _changeFilterButton = new BrainButton(Strings.Get("DnoysD\u0004sJ^/#\03\u0007\u0004\u0015Y)äàÿêÀØÊÄ", 1, false));
            filterRow.PackStart(_changeFilterButton);
            // The temperature and variation rows go into _filterPanel, so they are shown only
            // while filtering is on.
            _filterPanel = new VBox();
            settingsBox.PackStart(_filterPanel);
            _editFilterButton = new BrainButton(Strings.Get("\u00A0\u0082\u0093\u0095no!ToEB\\m(\"#0r \u0005\u0001\u0001(çáøëÃÙÕÅ", 0, false)) { MarginRight = 90, MarginLeft = 30 };
            _filterPanel.PackStart(_editFilterButton);
            
            CreateComboRow("LfwqKL\u001C{2&';\u0008\u000B\u000F\u001C\u001DQÎâæòØÆÞÃß©", 100, 100, out row, out _temperatureCombo);
            _temperatureCombo.Items.Add(Strings.Get("", 0, false));
            _temperatureCombo.Items.Add(Strings.Get("ÄîïùóÄ\u0084óÊÞ¯£\u0080³\u0087\u0084\u0095Ù½cc`~P", 0, false));
            _temperatureCombo.Items.Add(Strings.Get("", 0, false));
            _filterPanel.PackStart(row);
            
            CreateComboRow("üÖ§¡»¼Ì«\u0082\u0096\u0097hY|~OL\u001Ea[78:9\0\u0004", 100, 100, out row, out _variationCombo);
            _variationCombo.Items.Add(Strings.Get("", 0, false));
            _variationCombo.Items.Add(Strings.Get("¹lm\u007FuF\u0006mD\\-%\u00061\u0005\n\u000B[?æäåýí", 0, false));
            _variationCombo.Items.Add(Strings.Get("\u000E893\t\nZ9ðèùùÊÍÉÞßï\u008A\u00A0¢©\u008B\u0086", 0, false));
            _filterPanel.PackStart(row);
            
            // Color rows are built at this point, after _filterCheckBox exists, since each row
            // reads its state for the swatch lock.
            BuildColorRows();
            
            // The model combo lists _models in sorted order; UpdateSettings may append a stored
            // model that is not among them.
            CreateComboRow("\t=:\u000E\u0006\u0017Y<÷íúôõÀÊÛØê\u008D½·\u0094", 50, 200, out row, out _modelCombo);
            row.MarginTop = 10;
            if (_models != null) {
                foreach (string model in _models) {
                    _modelCombo.Items.Add(model);
                }
            }
            settingsBox.PackStart(row);
            
            Label keyLabel = new BrainLabel(Strings.Get("\u0006 1;1\u0002B1\u0008àááÂõÁÆ×\u0097\u008E¨º°¯", 0, false)) { MarginTop = 10, MarginLeft = 10 };
            keyLabel.Font = keyLabel.Font.WithWeight(FontWeight.Bold);
            settingsBox.PackStart(keyLabel);
            BrainButton keyButton = new BrainButton(Strings.Get("", 0, false)) { MarginLeft = 30, MarginRight = 100 };
            settingsBox.PackStart(keyButton);
            // The API key button reports NG_INSTRUCTION after the key dialog succeeds.
            keyButton.Clicked += OnApiKeyClicked;
            
            // The colors tab is shown first; ShowSettingsTab and ShowColorsTab switch tabs later.
            _tabs.SelectTab(_colorsTab);
        }
        
        /// <summary>
        /// Creates a row with a label and a combo box
        /// </summary>
        private void CreateComboRow(string label, int labelWidth, int comboWidth, out HBox row, out ComboBox combo) {
            // The label text goes through Strings.Get, both widths are fixed, and the caller
            // decides where to pack the returned row.
            row = new HBox { MarginLeft = 30 };
            row.PackStart(new BrainLabel(Strings.Get(label, 0, false)) { WidthRequest = labelWidth });
            combo = new BrainComboBox { WidthRequest = comboWidth };
            row.PackStart(combo);
        }
        
        /// <summary>
        /// Places the dialog at the lower left of the main window
        /// </summary>
        public void PositionNearMainWindow() {
            // Places the window 20 right of the main frame's left edge. Its top sits the window
            // height, plus 20, plus 80 on macOS or 50 elsewhere, above the frame's bottom. For
            // example, bottom 900 and height 340 give y = 900 - 340 - 20 - 50 = 490 off macOS.
            Rectangle bounds = App.Host.GetWindowBounds(MainWindow.Frames.Main);
            double x = bounds.X + 20;
            double y = bounds.Bottom - Height - 20 - (SystemInfo.IsMac ? 80 : 50);
            Location = new Point(x, y);
        }
        
        /// <summary>
        /// Creates the handler that opens the color picker for a setting
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateColorHandler(ColorSwatch swatch, BrainSettingKey key) {
            // Any open popup is disposed first, so one color popup exists at a time. The new popup
            // starts at the stored color and also gets the default color for this key.
            return (sender, e) => {
                if (_colorPopup != null) {
                    _colorPopup.Dispose();
                }
                
                _colorPopup = new ColorPickerPopup(swatch, _settings.Colors.GetColor(key), _defaultColors.GetColor(key), false, 0, -8);
                // A change with a value recolors the swatch and saves it through OnSettingChanged
                // with this key.
                _colorPopup.ColorChanged += () => {
                    if (_colorPopup.SelectedColor.HasValue) {
                        swatch.Color = XwtUtil.ToColor(_colorPopup.SelectedColor.Value);
                        swatch.QueueDraw();
                        OnSettingChanged(key);
                    }
                };
                
                // The row is highlighted while the popup is open and gets its old background back
                // when the popup is disposed. The swatch's parent is cast to HBox, matching how
                // BuildColorRows packs it.
                HBox row = (HBox)swatch.Parent;
                Color background = row.BackgroundColor;
                row.BackgroundColor = BrainTheme.HighlightBackground;
                _colorPopup.Disposed += (s, args) => {
                    row.BackgroundColor = background;
                };
                _colorPopup.Show();
            };
        }
        
        /// <summary>
        /// Builds a row with a color swatch for every color setting
        /// </summary>
        private void BuildColorRows() {
            // Rebuilds from scratch: rows alternate between two backgrounds by index, with a
            // spacer before and after them.
            BoxUtil.Clear(_colorsBox);
            _colorsBox.PackStart(new BoxSpacer(2));
            int index = 0;
            foreach (BrainSettingKey key in AISettings.ColorKeys) {
                HBox row = new HBox { BackgroundColor = index % 2 == 0 ? BrainTheme.RowBackground : BrainTheme.AlternateRowBackground };
                Label label = new BrainLabel(Strings.Get("" + key.ToString(), 0, false)) { WidthRequest = 255, MarginLeft = 5 };
                row.PackStart(label);
                ColorSwatch swatch = new ColorSwatch(XwtUtil.ToColor(_settings.Colors.GetColor(key)), 6, 6, 8);
                swatch.HeightRequest = 14;
                swatch.WidthRequest = 12;
                // The data-file and filter swatches are locked while filtering is on; changing
                // either of those colors in OnSettingChanged turns filtering off.
                swatch.Locked = (key == BrainSettingKey.NG_DATA_FILE || key == BrainSettingKey.NG_FILTER)
                    && _filterCheckBox.State == CheckBoxState.On;
                row.PackStart(swatch);
                // The whole row opens the picker; on macOS the swatch and the label also get their
                // own handler.
                row.ButtonReleased += CreateColorHandler(swatch, key);
                if (SystemInfo.IsMac) {
                    swatch.ButtonReleased += CreateColorHandler(swatch, key);
                    label.ButtonReleased += CreateColorHandler(swatch, key);
                }
                
                _colorsBox.PackStart(row);
                index++;
            }
            
            _colorsBox.PackStart(new BoxSpacer(2));
        }
        
        private void OnInstructionSelectionChanged(object sender, EventArgs e) {
            // Passes the new selected row, which can be -1, to OnRowSelected.
            OnRowSelected(_instructionList.SelectedRow);
        }
        
        private void OnApiKeyClicked(object sender, EventArgs e) {
            // Only a successful key dialog leads to OnSettingChanged.
            if (ApiKeyDialog.Run()) {
                OnSettingChanged(BrainSettingKey.NG_INSTRUCTION);
            }
        }
    }
}
