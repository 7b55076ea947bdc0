/*
 * Runs a window for managing a list of named configurations and, in the full mode, for editing the
 * colour and AI settings held by the `brain` object passed in. The constructor reads the settings
 * and the model list, builds the controls, fills the list and then wires the setting handlers.
 * Selecting a list row goes through SelectConfig, which re-reads the settings and redraws both
 * tabs through RefreshSettings. User edits go through ApplySetting: it writes the value back to
 * the brain and to the settings object, then either updates the selected configuration or reloads
 * the list around a newly created one. The `isRefreshing` flag is shared between RefreshSettings
 * and the combo handlers, so values set by code are not written back as if the user had changed
 * them. Every visible string is produced at run time by DecodeString or DecodeText and then passed
 * to GetText.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    /// <summary>
    /// Sets Title, Width, Height, Content and Location and overrides OnShown and OnClosed, so
    /// instances are used as windows. The mode given to the constructor decides whether only the
    /// configuration list is built or the buttons and settings tabs as well.
    /// </summary>
    public class __x____x____xx_x__xx_x__ : __xx_x_xxxx___x__x__x___
    {
        /// <summary>
        /// Shared logger for every instance, fetched once through a static factory with a name that
        /// is decoded when the class is first used.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Log =
            WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(
                DecodeString(
                    "lW#\u000F&:\u000B\u0007^3\u001BöççõÑ\u0086íÄÜ\u00AD¥\u0086±\u0085\u008A\u008B±\u0095eg}~",
                    "Oè\u0008÷Ö\u0018½Ï$Ï"));

        /// <summary>
        /// Set once in the constructor. The first enum value enables settings editing; the second
        /// builds only the list in a smaller window.
        /// </summary>
        private _x_xxx__xx_x_xxx____x_x_ mode;
        /// <summary>
        /// Colour picker currently open, if any. CreateColorClickHandler disposes the previous one
        /// before creating another, so at most one is held here.
        /// </summary>
        private _x__xxx_x_____x_xxx_xx__ colorPicker;
        private WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x brain;
        /// <summary>
        /// Fresh settings instance created in the full mode only; the colour picker takes its
        /// default colour for a key from it.
        /// </summary>
        private WelreLio._xxxxx_xxxx__x_xx____x.______x__xx_x____x_x_xx._x_xx_xx___xxx___xx____ defaultSettings;
        /// <summary>
        /// Live settings object taken from the brain. SelectConfig replaces it after each
        /// selection, and ApplySetting writes changes into it.
        /// </summary>
        private WelreLio._xxxxx_xxxx__x_xx____x.______x__xx_x____x_x_xx settings;
        /// <summary>
        /// Path of the key file shown in the AI tab. It is null or empty when no key file is used,
        /// and RefreshSettings re-reads it from the brain.
        /// </summary>
        private string apiKeyFilePath;

        /// <summary>
        /// True until the first SelectConfig call, so the configuration chosen when the window
        /// opens is not passed to the switching call that later selections get.
        /// </summary>
        private bool isFirstSelection;

        /// <summary>
        /// `previousConfig` is the configuration that was selected when an edit made ApplySetting
        /// reload the list around a new one; OnNewClicked offers to go back to it. `currentConfig`
        /// is the configuration last handled by SelectConfig.
        /// </summary>
        private _xxx_x_x___xxx__xxx_xx_x previousConfig,
            currentConfig;

        /// <summary>
        /// True while RefreshSettings sets controls from the settings. The combo handlers check it
        /// so that programmatic changes are not applied back.
        /// </summary>
        private bool isRefreshing;
        /// <summary>
        /// `lastSelectedRow` restores the selection when the list reports row -1.
        /// `initialSelectedRow` holds the row to select once the window is shown, because
        /// LoadConfigs cannot select rows while the window is hidden.
        /// </summary>
        private int lastSelectedRow,
            initialSelectedRow;

        private VBox colorRowsBox;
        private Button chooseKeyFileButton;
        private CheckBox useKeyFileCheckBox;
        private VBox aiOptionsBox;
        private ComboBox modelComboBox;
        private ComboBox temperatureComboBox;
        private ComboBox variationComboBox;
        private Button newButton;
        private Button renameButton;
        private Button deleteButton;
        private Button exportButton;
        private Button importButton;
        private Button applyKeyFileButton;
        private ListBox configListBox;
        private ___xxx__xx_xx_x__x_____ tabs;
        private _xxx_xxxxxx_xx____xxxx_x colorsTab;
        private _xxx_xxxxxx_xx____xxxx_x aiTab;
        /// <summary>
        /// Model names offered in the model combo. LoadModels fills it only in the full mode, so it
        /// stays empty in the list-only mode.
        /// </summary>
        private List<string> models = new();


        /// <summary>
        /// Order matters: settings and models must be loaded before BuildUi, because BuildUi fills
        /// the model combo and the colour rows from them. HookEvents must come after BuildUi,
        /// because the controls it wires do not exist before then.
        /// </summary>
        public __x____x____xx_x__xx_x__(
            WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x brain,
            _x_xxx__xx_x_xxx____x_x_ mode, _xxx_x_x___xxx__xxx_xx_x initialConfig = null)
        {
            Log._xx_x_x_xxxx_x_x__x__xxx(
                WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                    DecodeString(".éíâó½àÂÓÕ¯\u00A0î¼¯Ã\u0085\u0081\u009Dnbj;",
                        "£\u0084«¦©[ô\u00A0")));
            this.brain = brain;
            this.mode = mode;
            // Only the full mode reads settings and models; the list-only mode leaves `settings`
            // null until SelectConfig assigns it.
            if (mode == _x_xxx__xx_x_xxx____x_x_._xx_xx__x_x__x___x__xx_x)
            {
                settings =
                    ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xxxx_x_x_______x_xx_x_._x_xx____x_xx__x_xxxxxxx;
                apiKeyFilePath =
                    ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx_xxx_xxx_xxxx___x___(false);
                defaultSettings = new WelreLio._xxxxx_xxxx__x_xx____x.______x__xx_x____x_x_xx._x_xx_xx___xxx___xx____();
                LoadModels();
            }

            // BuildUi also attaches the list's SelectionChanged handler, so the LoadConfigs call
            // below can already trigger SelectConfig if the window is visible.
            BuildUi();
            // With no starting configuration, the factory is asked for one; ApplySetting and
            // OnDeleteClicked use the same factory.
            if (initialConfig == null)
            {
                initialConfig = _xxx_x_x___xxx__xxx_xx_x.___xx___xx___x_x_xx_x___();
            }

            // Set just before the first load, so the first selection made during or after this
            // load skips the switching call in SelectConfig.
            isFirstSelection = true;
            LoadConfigs(initialConfig);
            if (mode == _x_xxx__xx_x_xxx____x_x_._xx_xx__x_x__x___x__xx_x)
            {
                // RefreshSettings runs after the handlers are attached. It raises isRefreshing
                // while it sets the combos, so those handlers do not write the initial values
                // back.
                HookEvents();
                RefreshSettings();
            }
        }

        /// <summary>
        /// Builds the sorted list of model names offered in the model combo.
        /// </summary>
        private void LoadModels()
        {
            var knownModels = __x_xx___x__xxx____xx_
                    ._xxx_xxx_x_xxxx___xxxx_._x_x_x__xx_x_x__xxx___xx();
            // Names from two static sources are merged. A name present in both would appear twice
            // without the Distinct step below.
            models.AddRange(knownModels);
            models.AddRange(Ixlerio._______x_x__x_____xxx_xx.___x_xxxx___x__x_x_xx_x
                ._xxxx_xx_xxx______x_x_x_());
            models =
                models.Distinct().ToList();
            // Sorts with the default string comparer, so the combo lists models alphabetically
            // whatever order the sources gave.
            models.Sort();
        }

        /// <summary>
        /// Wires the AI-tab controls to ApplySetting. It is called only in the full mode, after
        /// BuildUi.
        /// </summary>
        private void HookEvents()
        {
            chooseKeyFileButton.Clicked += (sender, args) =>
            {
                ChooseKeyFile();
            };
            useKeyFileCheckBox.Clicked += (sender, args) =>
            {
                // Turning the box on opens the file chooser at once. If the user cancels, the box
                // is switched back off, so "on" is only shown while a key file is set.
                if (useKeyFileCheckBox.State == CheckBoxState.On)
                {
                    if (ChooseKeyFile())
                    {
                        chooseKeyFileButton.Visible = true;
                        aiOptionsBox.Visible = true;
                    }
                    else
                    {
                        useKeyFileCheckBox.State = CheckBoxState.Off;
                    }
                }
                else
                {
                    // Turning it off hides the key controls and clears the path. ApplySetting then
                    // sees a null path and takes the branch that calls the brain without a file.
                    chooseKeyFileButton.Visible = false;
                    aiOptionsBox.Visible = false;
                    apiKeyFilePath = null;
                    ApplySetting(
                        WelreLio.Core.Model.BrainSettingKey
                            .OpenAIApiKeyFileLocation);
                }
            };
            // Every combo change is ignored while RefreshSettings is running, so only user choices
            // reach ApplySetting.
            modelComboBox.SelectionChanged += (sender, args) =>
            {
                if (!isRefreshing)
                {
                    ApplySetting(
                        WelreLio.Core.Model.BrainSettingKey.OpenAIApiModel);
                }
            };
            temperatureComboBox.SelectionChanged += (sender, args) =>
            {
                if (!isRefreshing)
                {
                    ApplySetting(
                        WelreLio.Core.Model.BrainSettingKey.AiChatTemperature);
                }
            };
            // The variation combo applies the same temperature key as the temperature combo,
            // because ApplySetting builds the stored value from the indexes of both combos.
            variationComboBox.SelectionChanged += (sender, args) =>
            {
                if (!isRefreshing)
                {
                    ApplySetting(
                        WelreLio.Core.Model.BrainSettingKey.AiChatTemperature);
                }
            };
            // Reads the key-file path from the brain again rather than from the field, and returns
            // quietly when that file does not exist. Otherwise the path is handed to a static
            // method and a request built from brain state is passed to one of the brain's members.
            applyKeyFileButton.Clicked += (sender, args) =>
            {
                string keyFile = ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx_xxx_xxx_xxxx___x___(false);
                if (!File.Exists(keyFile)) return;
                __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x_x_x__________x_xx__(keyFile);
                var request =
                    WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x.__x_x_x_xx___xxxxxxx_x__(
                        WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                            DecodeString("\u008C¦·±\u008B\u008CÜ»sifxILN_\\n\u0010/90\u0013\u000B\u0001\u001D\rÅâäòÇÍ",
                                ""), 0, false),
                        ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__x___xxxx__x_x______x__,
                        ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_,
                        WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.WordPress,
                        WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x.__xx___xx___x__x_x__x____);
                ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx__x_x___xxx_x__xxxx_._x____x__xxx__x_x_x__x__
                        ._x___xxx_x_xxxxxx_x_x__x(request);
            };
        }

        /// <summary>
        /// Fills the list with the configurations returned for `selectedConfig` and selects the row
        /// the returned objects flag. The flag may come from `selectedConfig`, so passing null, as
        /// OnDeleteClicked does, still yields a list.
        /// </summary>
        private void LoadConfigs(_xxx_x_x___xxx__xxx_xx_x selectedConfig)
        {
            // Stays null when no configuration is flagged or the window is not yet visible, and
            // then no row is selected here.
            int? rowToSelect = default;
            var configs =
                _xxx_x_x___xxx__xxx_xx_x._xxxx____x_xx__xxx__xxx_(selectedConfig);
            // An empty result closes the window through a delayed callback after logging, instead
            // of showing an empty list. The callback returns false.
            if (configs.Length == 0)
            {
                ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(100, () =>
                {
                    Log._xx___x__x_x__x___x_x__(
                        WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                            DecodeString("\u009A\u0081\u0089É\u0081Ücnf9TOK\u0015H+/<=,F\u0001\u001D\u0008ö§°ÔòÊßÚÔ¦è»¾¸Ä\u008F\u009B\u0098mgh8",
                                "\u0014\u0082øJ2ä1ÂG\\")));
                    base.Close();
                    return false;
                });
            }
            else
            {
                // The list is cleared first, so each call rebuilds it from scratch rather than
                // appending. Each item carries the configuration object with its name as the
                // label.
                configListBox.Items.Clear();
                for (var row = 0; row < configs.Length; row++)
                {
                    var config = configs[row];
                    configListBox.Items.Add(config, config._xxxxx_x__xxx_xxx____x);
                    // If several configurations are flagged, the last one wins, because each
                    // overwrites the row chosen before.
                    if (config.___x__xxxx__x_xxxx_x____)
                    {
                        // Selecting rows before the window is shown is deferred: the row is kept
                        // in initialSelectedRow, and OnShown selects it.
                        if (Visible)
                        {
                            rowToSelect = row;
                        }
                        else
                        {
                            initialSelectedRow = row;
                        }
                    }
                }
            }

            // SelectRow raises SelectionChanged, so SelectConfig runs for this row and refreshes
            // the tabs.
            if (rowToSelect != null)
            {
                configListBox.SelectRow(rowToSelect.Value);
            }
        }

        /// <summary>
        /// Brings the AI settings tab to the front. `tabs` is assigned only in the full mode.
        /// </summary>
        public void _xxx__x___xx_xxx__xxx__x()
        {
            tabs.____x_x___x_x___xx__xx(aiTab);
        }

        /// <summary>
        /// Brings the colours tab to the front. This is also the tab BuildUi shows first.
        /// </summary>
        public void _x_x__x_x__x_____xx_xx__()
        {
            tabs.____x_x___x_x___xx__xx(colorsTab);
        }


        /// <summary>
        /// Turns a stored string into text by XOR with a key-derived mask. The same routine also
        /// reverses itself, because XOR with the same mask is undone by applying it again.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // Only the first four characters of the key are used, so the key must have at least
            // four characters or indexing throws. Their codes are summed: codes 10, 20, 30 and 40
            // give a = 100.
            char a = (char)(key[0] + key[1] + key[2] +
                            key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask for position i is (a + 7i) mod 255, so it is always 0 to 254 and only
                // the low byte of each character changes. With a = 100: i = 0 gives 100, i = 1
                // gives 107, and i = 23 gives 261 mod 255 = 6.
                chars[i] = (char)(chars[i] ^ ((a + (i * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Redraws the colour rows and sets every AI-tab control from `settings` and the brain.
        /// isRefreshing stays true throughout, so the combo handlers ignore the changes.
        /// </summary>
        private void RefreshSettings()
        {
            isRefreshing = true;
            // The colour rows are removed and rebuilt, because their swatches show values captured
            // when each row was built.
            _xxxxxxxxxxx_xx_x___xx_x.__xx__xx_x___xxx_xx(colorRowsBox);
            BuildColorRows();
            // The key path is re-read from the brain, so the checkbox and the visible controls
            // match what the brain now holds, not what the user last picked.
            apiKeyFilePath =
                ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx_xxx_xxx_xxxx___x___(false);
            if (string.IsNullOrEmpty(apiKeyFilePath))
            {
                useKeyFileCheckBox.State = CheckBoxState.Off;
                chooseKeyFileButton.Visible = false;
                aiOptionsBox.Visible = false;
            }
            else
            {
                useKeyFileCheckBox.State = CheckBoxState.On;
                chooseKeyFileButton.Visible = true;
                aiOptionsBox.Visible = true;
            }

            // -1 is reset first, so the lookups below can tell "found" from "not found" by
            // checking SelectedIndex against -1.
            var selectedIndex = -1;
            modelComboBox.SelectedIndex = -1;
            if (models != null)
            {
                // models.Count is the index a newly appended combo item will get, because BuildUi
                // filled the combo with exactly the entries of `models`.
                selectedIndex = models.Count;
                for (var i = 0; i < models.Count; i++)
                {
                    if (models[i].Equals(settings._xx__xx____xx_xx__x__x_))
                    {
                        modelComboBox.SelectedIndex = i;
                        break;
                    }
                }

                // The second search covers a model name an earlier refresh appended to the combo
                // but that is not in `models`, so it is not appended twice.
                if (modelComboBox.SelectedIndex == -1 && modelComboBox.Items != null)
                {
                    for (var i = 0; i < modelComboBox.Items.Count; i++)
                    {
                        if (modelComboBox.Items[i].Equals(settings._xx__xx____xx_xx__x__x_))
                        {
                            modelComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // If the stored model is in neither list, it is appended and selected. For
                // example, with three models and an unknown name stored, the new item lands at
                // index 3, and index 3 is selected.
                if (modelComboBox.SelectedIndex == -1)
                {
                    modelComboBox.Items.Add(settings._xx__xx____xx_xx__x__x_);
                    modelComboBox.SelectedIndex = selectedIndex;
                }
            }

            // The stored temperature value is one of nine enum values forming a 3×3 grid. This
            // switch picks the row, shown in the temperature combo, and the next switch picks the
            // column, shown in the variation combo. ApplySetting maps the two indexes back. A
            // value outside the nine leaves both combos unchanged.
            switch (settings.__xx__xxx__xx_xxxx______)
            {
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._xx_xxxxxxxxx_______xx_xx_:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._x____x_____x__xx_x_xx_:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._x____x_____xx_x__x_xx___xx:
                    temperatureComboBox.SelectedIndex = 0;
                    break;
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._xxx_xxxxxxxxx_k_eenuu:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._xxxxxx_xxx________xx_xx_:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._x____xxx___________k_x_x:
                    temperatureComboBox.SelectedIndex = 1;
                    break;
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._eenuu_xxxxxxxxx__xx_xx:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._xxxxx_xxx_______xx_xx_x_:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._x____x_xxxxxxx__xx__xx_:
                    temperatureComboBox.SelectedIndex = 2;
                    break;
            }

            // Column of the grid: for example, the value mapped to temperature index 1 above with
            // `_x____xxx___________k_x_x` gets variation index 2, and ApplySetting with indexes
            // (1, 2) yields that same value again.
            switch (settings.__xx__xxx__xx_xxxx______)
            {
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._xx_xxxxxxxxx_______xx_xx_:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._xxxxxx_xxx________xx_xx_:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._eenuu_xxxxxxxxx__xx_xx:
                    variationComboBox.SelectedIndex = 0;
                    break;
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._xxx_xxxxxxxxx_k_eenuu:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._x____x_____x__xx_x_xx_:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._xxxxx_xxx_______xx_xx_x_:
                    variationComboBox.SelectedIndex = 1;
                    break;
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._x____x_____xx_x__x_xx___xx:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._x____xxx___________k_x_x:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                    ._x____x_xxxxxxx__xx__xx_:
                    variationComboBox.SelectedIndex = 2;
                    break;
            }

            // Cleared only at the end of the method. An exception thrown earlier would leave it
            // true, and later combo changes would then be ignored.
            isRefreshing = false;
        }

        /// <summary>
        /// Writes one setting from the current control state into the brain and `settings`, then
        /// calls a static method on the configuration type with two flags that vary by key. After
        /// that it either updates the selected configuration or creates a new one. Any exception
        /// inside the switch is logged with the key name and does not stop the configuration step
        /// that follows.
        /// </summary>
        private void ApplySetting(
            WelreLio.Core.Model.BrainSettingKey settingKey)
        {
            _xxx_x_x___xxx__xxx_xx_x selected;
            try
            {
                switch (settingKey)
                {
                    // A path is passed to the brain only when it is set and the file exists.
                    // Otherwise the brain's parameterless method is called, the same one the two
                    // special colour keys call. RefreshSettings then shows what the brain actually
                    // kept.
                    case WelreLio.Core.Model.BrainSettingKey
                        .OpenAIApiKeyFileLocation:
                        if (apiKeyFilePath != null && File.Exists(apiKeyFilePath))
                        {
                            ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xxx__xxx_xxxxx_xxxx(apiKeyFilePath);
                        }
                        else
                        {
                            ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain)
                                .______x___x__xx___x_xx__();
                        }

                        _xxx_x_x___xxx__xxx_xx_x.__x_x____x__x___xx____xx(true, false);
                        RefreshSettings();
                        break;
                    // The combo's selected item is cast to string, and the same string goes into
                    // `settings` and, as text, to the brain.
                    case WelreLio.Core.Model.BrainSettingKey.OpenAIApiModel:
                        settings._xx__xx____xx_xx__x__x_ = (string)modelComboBox.SelectedItem;
                        ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx_x_xxxx_xx___x_xxxx(
                            WelreLio.Core.Model.BrainSettingKey.OpenAIApiModel,
                            settings._xx__xx____xx_xx__x__x_);
                        _xxx_x_x___xxx__xxx_xx_x.__x_x____x__x___xx____xx(false, false);
                        break;
                    case WelreLio.Core.Model.BrainSettingKey
                        .AiChatTemperature:
                        WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__xxx_xx_xx__x__xx__xx
                            temperature;
                        // Maps the (temperature, variation) index pair to one of nine values. Any
                        // index other than 0 or 1, including -1, falls into the third branch. For
                        // example, (2, 0) gives `_eenuu_xxxxxxxxx__xx_xx`.
                        if (temperatureComboBox.SelectedIndex == 0)
                        {
                            if (variationComboBox.SelectedIndex == 0)
                            {
                                temperature = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._x__xxx_xx_xx__x__xx__xx
                                    ._xx_xxxxxxxxx_______xx_xx_;
                            }
                            else if (variationComboBox.SelectedIndex == 1)
                            {
                                temperature = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._x__xxx_xx_xx__x__xx__xx
                                    ._x____x_____x__xx_x_xx_;
                            }
                            else
                            {
                                temperature = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._x__xxx_xx_xx__x__xx__xx
                                    ._x____x_____xx_x__x_xx___xx;
                            }
                        }
                        else if (temperatureComboBox.SelectedIndex == 1)
                        {
                            if (variationComboBox.SelectedIndex == 0)
                            {
                                temperature = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._x__xxx_xx_xx__x__xx__xx
                                    ._xxxxxx_xxx________xx_xx_;
                            }
                            else if (variationComboBox.SelectedIndex == 1)
                            {
                                temperature = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._x__xxx_xx_xx__x__xx__xx
                                    ._xxx_xxxxxxxxx_k_eenuu;
                            }
                            else
                            {
                                temperature = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._x__xxx_xx_xx__x__xx__xx
                                    ._x____xxx___________k_x_x;
                            }
                        }
                        else
                        {
                            if (variationComboBox.SelectedIndex == 0)
                            {
                                temperature = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._x__xxx_xx_xx__x__xx__xx
                                    ._eenuu_xxxxxxxxx__xx_xx;
                            }
                            else if (variationComboBox.SelectedIndex == 1)
                            {
                                temperature = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._x__xxx_xx_xx__x__xx__xx
                                    ._xxxxx_xxx_______xx_xx_x_;
                            }
                            else
                            {
                                temperature = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._x__xxx_xx_xx__x__xx__xx
                                    ._x____x_xxxxxxx__xx__xx_;
                            }
                        }

                        // The enum value is stored in `settings` as is, but is sent to the brain
                        // as its ToString text.
                        settings.__xx__xxx__xx_xxxx______ = temperature;
                        ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx_x_xxxx_xx___x_xxxx(
                            WelreLio.Core.Model.BrainSettingKey.AiChatTemperature,
                            settings.__xx__xxx__xx_xxxx______.ToString());
                        _xxx_x_x___xxx__xxx_xx_x.__x_x____x__x___xx____xx(true, false);
                        break;
                    // These two colour keys are linked to the key-file option. Changing either one
                    // turns the checkbox off, calls the brain's parameterless method, and then
                    // stores the colour. RefreshSettings at the end redraws the rows, so the
                    // swatch state that BuildColorRows derives from the checkbox changes with it.
                    case WelreLio.Core.Model.BrainSettingKey
                        ._xxxxx_xx_x__x_xx___x:
                    case WelreLio.Core.Model.BrainSettingKey
                        ._x______xxxxx__x__xx:
                        useKeyFileCheckBox.State = CheckBoxState.Off;
                        ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).______x___x__xx___x_xx__();
                        ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx_x_xxxx_xx___x_xxxx(
                            settingKey, colorPicker.__xx__xx____xxxxx_xxx___.Value._____x__x_xxxx____x___x().ToString());
                        // The picked colour is stored twice: as text through the brain and as a
                        // colour value in the settings colour map. Both reads assume the picker
                        // has a value, which CreateColorClickHandler checks before calling here.
                        settings.__xx___x___xx_xx_xxx____._xx_x_xx___x___x_xx_x___(
                            settingKey, colorPicker.__xx__xx____xxxxx_xxx___.Value);
                        _xxx_x_x___xxx__xxx_xx_x.__x_x____x__x___xx____xx(true, true);
                        RefreshSettings();
                        break;
                    // No value is written for this key, but the method still runs the
                    // configuration step below.
                    case WelreLio.Core.Model.BrainSettingKey.WpOnlineRootAddress:
                        break;
                    // Every other key is treated as a colour key: the picker's colour is sent to
                    // the brain as text and stored in the colour map, without a redraw.
                    default:
                        ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xx_x_xxxx_xx___x_xxxx(
                            settingKey, colorPicker.__xx__xx____xxxxx_xxx___.Value._____x__x_xxxx____x___x().ToString());
                        settings.__xx___x___xx_xx_xxx____._xx_x_xx___x___x_xx_x___(
                            settingKey, colorPicker.__xx__xx____xxxxx_xxx___.Value);
                        _xxx_x_x___xxx__xxx_xx_x.__x_x____x__x___xx____xx(false, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.___x__xx___xxxxxxx_x____(
                    WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                        DecodeString(
                            "HTOSM)))u(\u000B\u000FQ\u000B\u001AòùýõÅ\u0089ÛÒÇå·ã§Á\u008E\u009D\u0099\u0090%x{\u007F\u0001|GSP!\u000F;8\u000C\u0008\tU\u001Aâãýýû\u0088\u008DùÞ±º±°»ßÌ\u0088Ë\u007F'",
                            "¥íä¤·z"),
                        WelreLio._x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x._xxx_x__xxx_xxx_x_xx__(settingKey).ToString(), ex.Message));
            }

            // Runs after the switch even when it failed. It uses the row selected in the list now,
            // so it needs a selected row.
            selected = (_xxx_x_x___xxx__xxx_xx_x)configListBox.Items[configListBox.SelectedRow];
            // With the flag set, which UpdateButtons also uses to show only New, the change is
            // recorded through the configuration's own method. Otherwise a new configuration is
            // taken from the factory, the old one is remembered in previousConfig for
            // OnNewClicked, and the list is reloaded around the new one.
            if (selected.____xx___xx_x__xx__xxx_)
            {
                selected._xx_xxxxx___x__xx____xxx();
            }
            else
            {
                _xxx_x_x___xxx__xxx_xx_x replacement = _xxx_x_x___xxx__xxx_xx_x.___xx___xx___x_x_xx_x___();
                previousConfig = selected;
                LoadConfigs(replacement);
            }
        }

        /// <summary>
        /// With the flag set, only New is offered; otherwise Rename and Delete are offered instead.
        /// Import and Export stay visible in both cases.
        /// </summary>
        private void UpdateButtons(_xxx_x_x___xxx__xxx_xx_x config)
        {
            if (config.____xx___xx_x__xx__xxx_)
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
        /// Handles a change of list selection. It calls the configuration's switching method,
        /// re-reads settings, refreshes the tabs in the full mode and remembers the row.
        /// </summary>
        private void SelectConfig(int row)
        {
            // An empty list is ignored. This happens while LoadConfigs has just cleared the items.
            if (configListBox.DataSource.RowCount == 0 || configListBox.Items.Count == 0)
            {
                return;
            }

            // Row -1 means the selection was cleared. Reselecting the last row fires
            // SelectionChanged again, so this method reruns with that row and a row stays
            // selected.
            if (row == -1 && lastSelectedRow != -1)
            {
                configListBox.SelectRow(lastSelectedRow);
            }
            else
            {
                lastSelectedRow = row;
                var config = (_xxx_x_x___xxx__xxx_xx_x)configListBox.Items[row];
                // The first selection after the window opens skips the switching call. Later ones
                // call it only when the configuration differs from currentConfig under `!=`.
                if (isFirstSelection)
                {
                    isFirstSelection = false;
                }
                else if (currentConfig != config)
                {
                    config._xx____xxxxx_xx__x____();
                }

                // Settings are taken from the brain after the switching call, so RefreshSettings
                // reads the object the brain holds now.
                settings =
                    ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain).__xxxx_x_x_______x_xx_x_._x_xx____x_xx__x_xxxxxxx;
                // In the list-only mode the tab controls and buttons were never built, so they are
                // not touched.
                if (mode == _x_xxx__xx_x_xxx____x_x_._xx_xx__x_x__x___x__xx_x)
                {
                    RefreshSettings();
                    UpdateButtons(config);
                }

                configListBox.ScrollToRow(row);
                // Configurations without the flag get the same method that ApplySetting calls on
                // flagged ones. This happens on every selection, including the first.
                if (!config.____xx___xx_x__xx__xxx_)
                {
                    config._xx_xxxxx___x__xx____xxx();
                }

                // Recorded last, so the next call compares against this configuration.
                currentConfig = config;
            }
        }

        /// <summary>
        /// If an edit earlier replaced a configuration, first asks whether to keep the new state or
        /// go back to the old one. If the user keeps it, asks for a name and saves the state under
        /// that name.
        /// </summary>
        private void OnNewClicked(object sender, EventArgs args)
        {
            if (previousConfig != null)
            {
                var keepOption = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("DnoysD\u0004sJ^/#\03\u0007\u0004\u0015Y-äúöÛÒæÊÁÿ±¿¦¶\u008E", "\u000Fe^-OûPæEÓ(´"), 0, false);
                var answer =
                    __x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___x____x_x_x___x_(
                        WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                            DecodeString(
                                "Hz{MGH\u0018\u007F6*;74\u000F\u000B\u0018\u0019\u00ADØôèóÇÎÑþº\u00A0££·\u008B\u008B·\u0093ce\u007FpJLX__",
                                ""), 0, false),
                        string.Format(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                DecodeString(
                                    "§\u0083\u0090\u0094o` WnBC_lW# 1u0\u000C\0\u001B\u001FæéÖâÈÛÛßÓ£\u008F»¸\u008C\u0088\u0089¥\u008Ekfbm",
                                    ""), 0, false),
                            previousConfig._xxxxx_x__xxx_xxx____x),
                        new[]
                        {
                            keepOption,
                            WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                DecodeString("¥\u0081\u008E\u009A\u0092b\"Qh@AAbU!&7w/\u0011\u000B\u0007\u000BñãåýÝÓÙÀÔ¬",
                                    "Þ@\u00AD\u0015<\u000F"), 0, false)
                        });
                // A null answer means the prompt was dismissed without a choice, and nothing
                // further happens.
                if (answer == null)
                {
                    return;
                }

                // Any answer other than the keep option restores previousConfig and reloads the
                // list around it, without asking for a name. The string comparison is by value.
                if (answer != keepOption)
                {
                    previousConfig._xx_xxxxx___x__xx____xxx();
                    LoadConfigs(previousConfig);
                    return;
                }
            }

            // Name prompt with an empty initial name. The callback runs with the entered name.
            var dialog = new _x_xx_______xx___x___x__(
                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString(
                        "·\u0093ce\u007Fp0g^RS/\u001C'30\u0001E!\u0018öâÚýùÎÏðËë¯¹¸¾",
                        "\u009EþÉ\u008CïÀ4Q"),
                    0, false), WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "«Û5L\u009EÏt"), 0, false), "", 40,
                (name) =>
                {
                    // The existing names are fetched fresh and compared exactly, case included. A
                    // match needs an explicit overwrite choice; any other answer, including
                    // dismissing, cancels the save.
                    if (_xxx_x_x___xxx__xxx_xx_x._xxxx____x_xx__xxx__xxx_(null)
                        .Any(existing => existing._xxxxx_x__xxx_xxx____x ==
                                         name))
                    {
                        var overwriteOption = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                            DecodeString("û¯¬¸´\u0085Ç²\u0085\u009Foc@sGDU\u0019q3)!-\u0013\u0001\u001B\u0013?ñÿæöÎ",
                                "_Ïåªð/\u0086"), 0, false);
                        if (__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___x____x_x_x___x_(
                                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                    DecodeString(
                                        "÷Ó\u00A0¤\u00A0±ó¦\u0099\u0093\u0090o\\gspA\u0005aX6\"\u001A=9\u000E\u000F0\u000B+ïùøþ",
                                        "Þð0³c¾S>DNè"), 0, false),
                                string.Format(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                        DecodeString(
                                            "~()#9:J)\0\u0018ééÚýùÎÏ\u009Fì×£\u00A0±\u009A\u008E\u009B\u0095\u0096\u009A\u007FHlrQ]CsW$ <=1\u001A\0\u001B\rð",
                                            ""), 0, false),
                                    name),
                                new[] { overwriteOption, WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("¡\u009F\u0085\u008Coi V}MITT",
                                    "Âáß_3>\u009CÒ¨"), 0, false) }) !=
                            overwriteOption)
                        {
                            return;
                        }
                    }

                    // Creates the configuration under the entered name and reloads the list with
                    // it, so the new entry becomes the selected row.
                    var created = _xxx_x_x___xxx__xxx_xx_x._xxx___x_x___xxx_xxxx_x_(name);
                    LoadConfigs(created);
                }, true);
            dialog.____xx_x____xxx_x___x_xx(this);
        }

        /// <summary>
        /// Asks for confirmation, then deletes the selected configuration and rebuilds the list.
        /// </summary>
        private void OnDeleteClicked(object sender, EventArgs args)
        {
            var deleteOption = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeString("9÷ýäøð\u008BèÖÖ¤¼ª", ""), 0, false);
            if (__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___x____x_x_x___x_(
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                        DecodeString("âÄÕ×\u00AD®þ\u0095¬\u0084\u0085\u009D®jl}r0aI__5-\u000B?<\u0008\u0004\u0015-éóâð", ""), 0, false),
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                        DecodeString("f@Q[Q\"b\u0011(\0\u0001\u0001\"\u0015áæ÷·äÂÂÐÈ¦\u008E¸¹³\u0089\u008A¤\u0089lgal", ""), 0, false),
                    new[]
                    {
                        deleteOption,
                        WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                            DecodeString("ù·½¤¸°Ë¯\u0092\u0094al|", "-d\u000E\u001Ce<t±"), 0, false)
                    }) == deleteOption)
            {
                ((_xxx_x_x___xxx__xxx_xx_x)configListBox.Items[configListBox.SelectedRow]).____x___x____x__x__();
                // Items still holds the deleted entry here, so a count of 1 means the list is now
                // empty. The factory is then called for its effect before reloading; LoadConfigs
                // would close the window if it found no configurations.
                if (configListBox.Items.Count == 1)
                {
                    _xxx_x_x___xxx__xxx_xx_x.___xx___xx___x_x_xx_x___();
                }

                // Null is passed, so the selection follows whichever configuration the loaded data
                // flags.
                LoadConfigs(null);
            }
        }

        /// <summary>
        /// Lets the user pick a configuration file and adds it through the configuration type's
        /// import method.
        /// </summary>
        private void OnImportClicked(object sender, EventArgs args)
        {
            var dialog = new OpenFileDialog(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeString("×ÈÜÜÈµ\u008C¦·±\u008B\u008CÜªddjuibB^\\\u0004./93\u0004>\u0018\u000C\u0013ã",
                    "\u0010½xXó\u0019Û:$iü"), 0, false));
            // On macOS the filter uses the configuration file extension without its first
            // character. Elsewhere a decoded prefix is put in front of the full extension.
            string pattern = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac
                ? WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.__x__x___xxx_x__xx_____.Substring(1)
                : DecodeString("\u000C", "µ0ôK×°þ\u000Bc>Ó") +
                  WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.__x__x___xxx_x__xx_____;
            dialog.Filters.Add(new FileDialogFilter(DecodeString("(ëïüýì", "\tú\u008Fèól"), pattern));
            dialog.ActiveFilter = dialog.Filters[0];
            dialog.Multiselect = false;
            // Returns when the dialog is cancelled. The dialog runs with a parent window taken
            // from a static member.
            if (!dialog.Run(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_))
            {
                return;
            }

            var imported = _xxx_x_x___xxx__xxx_xx_x._x_xxxxxxx___x__xxx__x_(dialog.FileName);
            // A null result means the import failed. The user gets a one-message dialog, and the
            // list is left as it was.
            if (imported == null)
            {
                __x_xx___x__xxx____xx_._xx_xxx_______x____x__._xxxxxxxx__x_x_x_x___x_x(
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                        DecodeString("QuBF^_\u0011\u0004?52\u000C=\u0018\u0012\u0013à¢ÇóÕÄÊ", "¥è¸Í8¸í_"), 0, false),
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                        DecodeString("²\u0094d`|}\u000Fj]WT*\u001F:<\r\u0002@<\u0012õëýñûäßÕÒ¬\u009D¸²³\u0080ª\u009A\u0096g", ""), 0, false));
                return;
            }

            LoadConfigs(imported);
        }

        /// <summary>
        /// Copies the selected configuration's file to a place the user chooses, making sure the
        /// copy has the configuration extension.
        /// </summary>
        private void OnExportClicked(object sender, EventArgs args)
        {
            var dialog = new SaveFileDialog();
            var config = (_xxx_x_x___xxx__xxx_xx_x)configListBox.Items[configListBox.SelectedRow];
            // Default file name is the configuration's name plus the extension.
            dialog.InitialFileName = config._xxxxx_x__xxx_xxx____x +
                                     WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.__x__x___xxx_x__xx_____;
            // Starts in the folder last used for export and falls back to the desktop when none is
            // stored.
            dialog.CurrentFolder = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_x_xx__xxx_x_xx_xxxxx ??
                                   Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (dialog.Run(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_))
            {
                string sourcePath = config._x____xx_x___x_xx__xx_xx;
                string targetPath = dialog.FileName;
                // The chosen file's folder is remembered for the next export, but only if it
                // exists.
                string targetFolder = Directory.GetParent(targetPath).FullName;
                if (Directory.Exists(targetFolder))
                {
                    __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_x_xx__xxx_x_xx_xxxxx = targetFolder;
                }

                // A different extension is replaced, not appended to: "name.txt" has ".txt" cut
                // and the configuration extension added. A name with no extension has GetExtension
                // return "", so nothing is cut and the extension is just appended.
                if (Path.GetExtension(targetPath) !=
                    WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.__x__x___xxx_x__xx_____)
                {
                    targetPath = targetPath.Substring(0, targetPath.Length - Path.GetExtension(targetPath).Length) +
                                 WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.__x__x___xxx_x__xx_____;
                }

                // An existing target file is overwritten, because the user already confirmed the
                // name in the save dialog.
                File.Copy(sourcePath, targetPath, true);
                __x_xx___x__xxx____xx_._xx_xxx_______x____x__._xxxxxxxx__x_x_x_x___x_x(
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""), 0, false),
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                        DecodeString("ÀâóõÏÀ\u0080÷Î¢£¿\u008C·\u0083\u0080\u0091ÕWbtuzqLG~:9?%*\0\u0008", "9hb\u0080\n4\u0013Á"), 0, false),
                    new[]
                    {
                        WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                            DecodeString("%\u001B\u0001\u0008ìä¿×Ô", "ÞN9\u0001¦\u0014"), 0, false)
                    });
            }
        }

        /// <summary>
        /// Renames the selected configuration by deleting it and creating a new one under the new
        /// name.
        /// </summary>
        private void OnRenameClicked(object sender, EventArgs args)
        {
            var config =
                (_xxx_x_x___xxx__xxx_xx_x)configListBox.Items[configListBox.SelectedRow];
            var dialog = new _x_xx_______xx___x___x__(
                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    DecodeString("YMJ^V'i\u000C'=\n\u0004%\u0010\u001AëèºÉÇÇÑÚÛ\u0091¥§¶\u0084",
                        "\nôÖGV§A\u0088Ð5a"), 0, false),
                config._xxxxx_x__xxx_xxx____x,
                config._xxxxx_x__xxx_xxx____x, 40,
                (name) =>
                {
                    // The existing names still include the configuration being renamed, so keeping
                    // its own name also asks for the overwrite choice.
                    if (_xxx_x_x___xxx__xxx_xx_x._xxxx____x_xx__xxx__xxx_(null)
                        .Any(existing => existing._xxxxx_x__xxx_xxx____x ==
                                         name))
                    {
                        var overwriteOption = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "?gS¤¦¥ù\u008C\u008CjÕMÚ\u00AD"), 0, false);
                        if (__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___x____x_x_x___x_(
                                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                    DecodeString(
                                        "\u0002$57\r\u000E^5\u000CäåýÎÉÍÂÓ\u0093\u0097ª¤¼´\u008F\u008B\u0098\u0099ExFpTKK",
                                        "C\u008CxýÓËkå\u0019çØY"), 0, false),
                                string.Format(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString(
                                            "dNOYS$d\u0013*>\u000F\u0003 \u0013çäõ¹ÊÍÉÞß\u0080¤½³¼\u0080\u0092·\u0081h{{eYMJ^V'\u0017<:1\u0013\u001E",
                                            "\u0003k1\u0080H"), 0, false),
                                    name),
                                new[] { overwriteOption, WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("7\t÷þþö±åÌÚØ§¥", ""), 0, false) }) != overwriteOption)
                        {
                            return;
                        }
                    }

                    // The old configuration is deleted before the new one is created. `config`
                    // then refers to the new one, which the reload selects.
                    config.____x___x____x__x__();
                    config =
                        _xxx_x_x___xxx__xxx_xx_x._xxx___x_x___xxx_xxxx_x_(name);
                    LoadConfigs(config);
                }, true);
            dialog.____xx_x____xxx_x___x_xx(this);
        }

        /// <summary>
        /// Applies the row that LoadConfigs stored while the window was hidden. The focused row is
        /// set as well, so keyboard focus starts on the selected configuration.
        /// </summary>
        protected override void OnShown()
        {
            base.OnShown();
            configListBox.FocusedRow = initialSelectedRow;
            configListBox.SelectRow(initialSelectedRow);
        }

        /// <summary>
        /// Logs the close and clears a static reference if it points to this instance, so that
        /// reference does not keep a closed window.
        /// </summary>
        protected override void OnClosed()
        {
            Log._xx_x_x_xxxx_x_x__x__xxx(
                WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                    DecodeString("ËÎÈÙÞâ\u008D¹¶²\u008A\u008BÓ\u0093q)rrwKK\u0013Y-'<39J",
                        "5=&\u0007¶6Çr")));
            if (__x_xx___x__xxx____xx_.__xx__xx__x___x_x__x_x_ == this)
            {
                __x_xx___x__xxx____xx_.__xx__xx__x___x_x__x_x_ = null;
            }

            base.OnClosed();
        }


        /// <summary>
        /// Opens a file chooser for the key file and returns true only when a file was picked. On
        /// success it stores the path, passes it to the brain through ApplySetting and remembers
        /// the folder.
        /// </summary>
        private bool ChooseKeyFile()
        {
            var dialog = new OpenFileDialog(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("'\u0003\u0010\u0014\u0010á£ÖéÃÀÞãÖ\u00A0¡¶ô²\u008D\u0083\u0093\u009Eq[rvMXNFX6", "È\u001E\u001F]JB"), 0, false));
            dialog.Multiselect = false;
            // Called before the folder is read, so an empty or missing stored folder is first
            // replaced by the desktop path.
            ____x_xxx_____xx_____();
            dialog.CurrentFolder = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_xxxxx_xx__x_xx____x;
            FileDialogFilter fileDialogFilter;
            // The filter arguments differ between macOS and other platforms, and the filter is
            // also made active, so only matching files are listed at first.
            if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac)
            {
                fileDialogFilter = new FileDialogFilter(DecodeString("", ""),
                    DecodeString("õÖÊ", "¨\u00926.\u0013K"), DecodeString("\u0096tnu", ""),
                    DecodeString("6#3", "Òck¤I:"));
            }
            else
            {
                fileDialogFilter = new FileDialogFilter(DecodeString("Kdqp{V", "\u001A®bÖHÜ\u0097"),
                    DecodeString("*)de{", "ìbü³s=\u00A0\u0096\u009F\u0003iIh'"),
                    DecodeString("f}0\u0011\r\u0008", ""), DecodeString("ÉÄ\u0081\u0096g", "Øs9^e!U"));
            }

            dialog.Filters.Add(fileDialogFilter);
            dialog.ActiveFilter = fileDialogFilter;
            string openFileName = null;
            if (dialog.Run())
            {
                openFileName = dialog.FileName;
            }

            // A cancelled dialog leaves openFileName null and an empty name is treated the same,
            // so callers see false and the stored path is not touched.
            if (string.IsNullOrEmpty(openFileName))
            {
                return false;
            }

            // The field must be set before ApplySetting, because that branch reads apiKeyFilePath
            // and calls RefreshSettings, which re-reads the path from the brain.
            apiKeyFilePath = openFileName;
            ApplySetting(
                WelreLio.Core.Model.BrainSettingKey.OpenAIApiKeyFileLocation);
            __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_xxxxx_xx__x_xx____x =
                Directory.GetParent(dialog.FileName).FullName;
            return true;
        }

        /// <summary>
        /// When the stored key-file folder is empty or does not exist, writes the desktop path to a
        /// property of the same static settings object.
        /// </summary>
        public static void ____x_xxx_____xx_____()
        {
            if (string.IsNullOrEmpty(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_xxxxx_xx__x_xx____x) ||
                !Directory.Exists(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_xxxxx_xx__x_xx____x))
            {
                __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx__xx_xx____xx_x____x_ =
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            }
        }


        /// <summary>
        /// Builds all controls. The list-only mode stops after the list; the full mode adds the
        /// button row and two tabs. Field order matters: the key-file checkbox must exist before
        /// BuildColorRows reads its state, and `models` must already be loaded for the model combo.
        /// </summary>
        private void BuildUi()
        {
            Title = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("", "\u007FÀ!ôÖ\u009B\u001D9<qr;¬ÄØ&|*\u0005r"), 0, false);

            // The list-only mode gets a 200×225 window and the full mode 520×340.
            Width = mode == _x_xxx__xx_x_xxx____x_x_
                ._x__xxx__xxx_xx_xxx_x_
                ? 200
                : 520;
            Height = mode == _x_xxx__xx_x_xxx____x_x_
                ._x__xxx__xxx_xx_xxx_x_
                ? 225
                : 340;
            Padding = 0;

            var content = new VBox();
            Content = content;

            var topBox = new HBox();
            topBox.MarginBottom = 0;
            content.PackStart(topBox);

            var listColumn = new VBox();
            listColumn.WidthRequest = 170;
            listColumn.Margin = 15;
            listColumn.MarginBottom = 0;
            listColumn.MarginRight = 0;
            // The list height in the list-only mode is 220 on macOS and 190 elsewhere; the full
            // mode uses 270.
            listColumn.HeightRequest =
                mode == _x_xxx__xx_x_xxx____x_x_
                    ._x__xxx__xxx_xx_xxx_x_
                    ? WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 220 : 190
                    : 270;
            topBox.PackStart(listColumn);

            var listLabel = new ___x_____xx_x_x_x_xx_x__(
                mode == _x_xxx__xx_x_xxx____x_x_
                    ._x__xxx__xxx_xx_xxx_x_
                    ? WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                        DecodeText("!\u0005\u0012\u0016îï¡ÔïÅÂÜí¨¢£°ò°\u008F\u009D\u009DcsZ}yNO",
                            "qM\u0084\"_\u001Bô"), 0, false)
                    : WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                        DecodeText("", "\u00078\u0017½_ý"), 0, false));
            listColumn.PackStart(listLabel);

            configListBox = new _xxx__xx_xx____xx_xxxxx_();
            configListBox.HorizontalScrollPolicy = ScrollPolicy.Never;
            configListBox.SelectionMode = SelectionMode.Single;

            // Every selection change, whether from the user or from SelectRow, goes through
            // SelectConfig.
            configListBox.SelectionChanged += (sender, args) =>
            {
                SelectConfig(configListBox.SelectedRow);
            };
            listColumn.PackStart(configListBox, true);
            configListBox.SetFocus();

            // The list-only mode has no buttons or tabs, so later code must not assume those
            // fields are set in this mode.
            if (mode == _x_xxx__xx_x_xxx____x_x_._x__xxx__xxx_xx_xxx_x_)
            {
                return;
            }

            var buttonBox = new HBox();
            buttonBox.MarginLeft = 8;
            buttonBox.MarginRight = 8;
            if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows)
            {
                buttonBox.Margin = 15;
            }

            newButton = new _xx__x___x__x_x__x__x_xx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("RidS&u>;\"<16*789?g", "Ïgð;¦\u0014#-Â"), 0, false));
            renameButton = new _xx__x___x__x_x__x__x_xx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("\u00AD\u0099\u0096\u0092ij:YPHYYj-)>?O:\n\u0018\u001CéîÐìÔÓÁÛ", "p·¸6NÞ'ð\tñí="), 0, false));
            deleteButton = new _xx__x___x__x_x__x__x_xx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("ZjRY[Ul\r5;;\u0011\t", "q·¸6NÞ'ð\tñí="), 0, false));
            exportButton = new _xx__x___x__x_x__x__x_xx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("\u0006>&-\u000F\t@0\u0004óåãì", "\u0010\\ÚüÀó"), 0, false));
            importButton = new _xx__x___x__x_x__x__x_xx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("ÔèÐßÝ×î\u008E£¥³\u0091\u009E", "\u0095³Üp ZÆ\u0089m¾À>"), 0, false));
            buttonBox.PackStart(newButton, false);
            buttonBox.PackStart(renameButton, false);
            buttonBox.PackStart(deleteButton, false);
            buttonBox.PackEnd(exportButton, false);
            buttonBox.PackEnd(importButton, false);
            // Rename and Delete start hidden. UpdateButtons shows them once a configuration
            // without the flag is selected.
            renameButton.Visible = false;
            deleteButton.Visible = false;
            exportButton.Visible = true;
            importButton.Visible = true;

            content.PackEnd(buttonBox, true);

            newButton.Clicked += OnNewClicked;
            renameButton.Clicked += OnRenameClicked;
            deleteButton.Clicked += OnDeleteClicked;
            importButton.Clicked += OnImportClicked;
            exportButton.Clicked += OnExportClicked;

            var tabBox = new VBox();
            topBox.PackStart(tabBox);
            tabBox.WidthRequest = 320;

            tabs = new ___xxx__xx_xx_x__x_____();
            tabBox.PackStart(tabs, true);
            tabs.__x_xx_x_x_x__xx_x_x_x_ = true;
            tabs.Margin = 15;
            tabs.MarginBottom = 0;
            // The colours page neither scrolls nor takes focus. BuildColorRows fills colorRowsBox
            // in place, and RefreshSettings rebuilds it.
            var colorsScroll =
            new _x_x_xx__x_x_x_x_xx_xx_x()
            {
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Never,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                ExpandVertical = true,
                ExpandHorizontal = true,
                BackgroundColor = ___xxxxxxxxxxxx____x____.____xxx___x____xx___xxxx,
                CanGetFocus = false
            };
            colorRowsBox = new VBox()
            {
                Spacing = 0,
            };
            colorsScroll.Content = colorRowsBox;
            var frame = new VBox()
            {
                BackgroundColor = ___xxxxxxxxxxxx____x____.____x_xx__x____xx__x___x,
            };
            frame.PackStart(colorsScroll, true, true);
            // Both tab pages are wrapped in a frame VBox with a border background. The tab objects
            // returned are kept so the two public methods can switch between them.
            colorsTab = tabs.__xxx_______x_x_____xx__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("DnoysD\u0004sJ^/#\03\u0007\u0004\u0015Y=êàüèÒ", "\u009Cð§ÊØ\u000FïP}"), 0, false), frame);

            var aiBox = new VBox()
            {
                BackgroundColor = ___xxxxxxxxxxxx____x____.__xxxx__xx__x__x___xxx_,
                MarginBottom = 1,
                MarginLeft = 1,
                MarginRight = 1,
                Spacing = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 3 : 6
            };

            frame = new VBox()
            {
                BackgroundColor = ___xxxxxxxxxxxx____x____.____x_xx__x____xx__x___x,
                WidthRequest = 240
            };
            frame.PackStart(aiBox, true, true);
            aiTab = tabs.__xxx_______x_x_____xx__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("Ws@D@Q\u0013\u0006930\u000E3\u0006\u0010\u0011æ¤ÞèëÏÂÚÈ", "îQ;\u0097K"), 0, false), frame);

            var keyHeader = new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("", ""), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            keyHeader.Font = keyHeader.Font.WithWeight(FontWeight.Bold);
            aiBox.PackStart(keyHeader);
            var keyRow = new HBox();
            aiBox.PackStart(keyRow);
            var keyColumn = new VBox();
            keyRow.PackStart(keyColumn);
            // The checkbox is created before BuildColorRows runs, because the two linked colour
            // keys read its state.
            useKeyFileCheckBox = new _x_xxxxx_x____x_x_xx_x_x()
            {
                MarginLeft = 30,
                MarginTop = 4,
                MarginBottom = 4,
                MarginRight = 10,
                WidthRequest = 100,
            };
            useKeyFileCheckBox.Label = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("äÎÏÙÓ¤ä\u0093ª¾\u008F\u0083\u00A0\u0093fgt6HGAXK#95%", ""), 0, false);
            keyColumn.PackStart(useKeyFileCheckBox);

            chooseKeyFileButton = new _xx__x___x__x_x__x__x_xx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("O{xLHI\u001B~1+86\u000B\u000E\u0008\u0019\u001E¬ÞñûòÕÍÃß³", " A},Ä\u0098*VVH"), 1, false));
            keyRow.PackStart(chooseKeyFileButton);

            // aiOptionsBox holds the apply button and both temperature combos. HookEvents and
            // RefreshSettings hide it together with the choose button when no key file is set.
            aiOptionsBox = new VBox();
            aiBox.PackStart(aiOptionsBox);
            applyKeyFileButton = new _xx__x___x__x_x__x__x_xx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("", "ÅÛâP1\u0016Ô"), 0, false))
            {
                MarginRight = 90,
                MarginLeft = 30
            };
            aiOptionsBox.PackStart(applyKeyFileButton);

            HBox comboRow;
            CreateComboRow(DecodeText("", "³Tð¸Î\u008F¢h\u0099Ec+Nê"), 100, 100, out comboRow, out temperatureComboBox);
            // The three items are added in order. Their indexes 0, 1 and 2 are the grid positions
            // that RefreshSettings and ApplySetting use, so reordering them changes which stored
            // value each choice means.
            temperatureComboBox.Items.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("ÔþÿÉÃÔ\u0094\u0083º®¿³°\u0083\u0097\u0094d&Cs{P", "¦8ëÅ×¤p"), 0, false));
            temperatureComboBox.Items.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("", "óbJäuW~WÄ"), 0, false));
            temperatureComboBox.Items.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText(">èéãùú\u008AéÀØ©©\u009A½¹\u008E\u008Fßªi`fa", "\u0007\u0015îo"), 0, false));
            aiOptionsBox.PackStart(comboRow);

            CreateComboRow(DecodeText("", ""), 100, 100, out comboRow, out variationComboBox);
            variationComboBox.Items.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("", "\u0008ý?\u001B"), 0, false));
            variationComboBox.Items.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("", ""), 0, false));
            variationComboBox.Items.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                DecodeText("uQ^*\"3u \u001B\u0011\u001E\u0010Ñäö÷Ä\u0086íÙÉ°¤¿", "þ\u00A0Ñ¿ÌeºäÖ"), 0, false));
            aiOptionsBox.PackStart(comboRow);

            // Rows are built here for the initial display; RefreshSettings rebuilds them later
            // from current settings.
            BuildColorRows();

            // The model row has a narrower label (50) and a wider combo (200) than the temperature
            // rows, which use 100 each.
            CreateComboRow(DecodeText("x*+=78H/\u0006\u001AëçÄÿûÈÉ\u009Dü®¦»", "*\u00864WÛ\u009A\nãÈ"), 50, 200, out comboRow, out modelComboBox);
            comboRow.MarginTop = 10;
            // The combo gets the names from LoadModels. RefreshSettings may add one more if the
            // stored model is not among them.
            if (models != null)
            {
                foreach (var model in models)
                {
                    modelComboBox.Items.Add(model);
                }
            }

            aiBox.PackStart(comboRow);

            var wpHeader = new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("`BSU/ `\u0017.\u0002\u0003\u001F,\u0017ãàñµìÆÄÒÍ", ""), 0, false)) { MarginTop = 10, MarginLeft = 10 };
            wpHeader.Font = wpHeader.Font.WithWeight(FontWeight.Bold);
            aiBox.PackStart(wpHeader);
            var wpButton = new _xx__x___x__x_x__x__x_xx(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("", "¬\u0015Â).\u0019p"), 0, false))
            {
                MarginLeft = 30,
                MarginRight = 100,
            };
            aiBox.PackStart(wpButton);
            // Calls ApplySetting only when the static check returns true. For this key
            // ApplySetting writes no value and only runs its configuration step.
            wpButton.Clicked += (sender, args) =>
            {
                if (___xxxxx_x___xx__x___x__.__x__x_xxxxx_xxx__xxx_xx())
                {
                    ApplySetting(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                        .BrainSettingKey
                        .WpOnlineRootAddress);
                }
            };

            // The colours tab is shown first.
            tabs.____x_x___x_x___xx__xx(colorsTab);
        }

        /// <summary>
        /// Builds one labelled combo row, indented by 30. The label text goes through GetText, and
        /// the row and combo are returned through out parameters for the caller to pack and fill.
        /// </summary>
        private void CreateComboRow(string labelText, int labelWidth,
            int comboWidth, out HBox row, out ComboBox comboBox)
        {
            row = new HBox()
            {
                MarginLeft = 30
            };
            row.PackStart(
                new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(labelText, 0, false))
                {
                    WidthRequest = labelWidth
                });
            comboBox = new _____xxx__x___xxxx__x_x()
            {
                WidthRequest = comboWidth
            };
            row.PackStart(
                comboBox);
        }

        /// <summary>
        /// Places the window near an anchor rectangle obtained from a static method: 20 to the
        /// right of its left edge, with the window's bottom 20 plus 80 on macOS, or 50 elsewhere,
        /// above the anchor's bottom. For example, anchor Bottom 800 and height 225 off macOS give
        /// y = 800 - 225 - 20 - 50 = 505.
        /// </summary>
        public void ___x_x__xxx_x__x_xx____()
        {
            var anchor = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.__xxx_xxxxxx__x_x_x__xxx(
                __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_.__x__xx_x_x_xxxxxxx_xxx_);
            var x = anchor.X + 20;
            var y = anchor.Bottom - base.Height - 20 -
                    (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? 80 : 50);
            base.Location = new Point(x, y);
        }

        /// <summary>
        /// Returns a click handler for one colour row. It opens a picker for `settingKey` seeded
        /// with the current and default colours, shows the pick on the swatch, applies it, and
        /// highlights the row while the picker lives.
        /// </summary>
        private System.EventHandler<ButtonEventArgs> CreateColorClickHandler(__xx_xx_x_xxx___xxx____ colorImage,
            WelreLio.Core.Model.BrainSettingKey settingKey)
        {
            return (sender, args) =>
            {
                // Disposing the previous picker restores the highlight on its row through that
                // picker's Disposed handler, so only one row is highlighted at a time.
                colorPicker?.Dispose();

                colorPicker = new _x__xxx_x_____x_xxx_xx__(colorImage,
                    settings.__xx___x___xx_xx_xxx____
                    .___x____xx_x__xxx_____xx(settingKey),
                    defaultSettings.___x____xx_x__xxx_____xx(settingKey), false, 0, -8);

                // Fires on the picker's event. A picker without a value changes nothing; otherwise
                // the swatch is redrawn before ApplySetting stores the colour.
                colorPicker._xx_xxxx_____xx___x__x_ += () =>
                {
                    if (colorPicker.__xx__xx____xxxxx_xxx___.HasValue)
                    {
                        colorImage.____x___x_x_xxx_x_x_____ =
                            ______xxx_x__xxxxxxx_x_x.____xxx_xxxx_xx____x__(
                                colorPicker.__xx__xx____xxxxx_xxx___.Value);
                        colorImage.QueueDraw();
                        ApplySetting(settingKey);
                    }
                };

                // The swatch's parent is cast to HBox, which assumes the swatch sits directly in a
                // row built by BuildColorRows.
                var row = (HBox)colorImage.Parent;
                var originalColor = row.BackgroundColor;
                row.BackgroundColor = ___xxxxxxxxxxxx____x____._x_xxx_x__x__x_x_xxx____;
                // The background read at click time is restored when this picker is disposed, so a
                // row keeps its alternating colour afterwards.
                colorPicker.Disposed += (s, e) =>
                {
                    row.BackgroundColor = originalColor;
                };
                colorPicker.Show();
            };
        }

        /// <summary>
        /// Rebuilds one row per colour key from the static key collection, each with a label and a
        /// swatch of the current colour, between two spacers of height 2.
        /// </summary>
        private void BuildColorRows()
        {
            _xxxxxxxxxxx_xx_x___xx_x.__xx__xx_x___xxx_xx(colorRowsBox);
            colorRowsBox.PackStart(new _x___xxx_x_x_xx_x_x_(2));
            var index = 0;
            // The key order of the static collection decides the row order and the alternating
            // colours.
            foreach (WelreLio.Core.Model.BrainSettingKey settingKey in
                     WelreLio._xxxxx_xxxx__x_xx____x.______x__xx_x____x_x_xx._xx_xx__x_xxxx_x__x____x)
            {
                // Even positions (0, 2, …) get the first background and odd ones the second,
                // counting from the first key.
                var row = new HBox()
                {
                    BackgroundColor = (index % 2 == 0
                        ? ___xxxxxxxxxxxx____x____.____xxx___x____xx___xxxx
                        : ___xxxxxxxxxxxx____x____.___x__x_xx_x_x_xxx______)
                };
                var key = new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    DecodeText("ÎøùóÉÊ\u009Aø\u00AD¥¿¥ð", "f³#M·ý\u0091\u009E") + settingKey.ToString(),
                    0, false))
                {
                    WidthRequest = 255, MarginLeft = 5,
                };
                row.PackStart(key);
                var colorImage = new __xx_xx_x_xxx___xxx____(______xxx_x__xxxxxxx_x_x.____xxx_xxxx_xx____x__(
                            settings.__xx___x___xx_xx_xxx____.___x____xx_x__xxx_____xx(settingKey)), 6, 6, 8)
                {
                    HeightRequest = 14, WidthRequest = 12,
                };
                // The swatch property is set only for the two keys linked to the key file and
                // follows the checkbox state; every other swatch gets false.
                if (settingKey == WelreLio.Core.Model.BrainSettingKey
                    ._xxxxx_xx_x__x_xx___x ||
                    settingKey == WelreLio.Core.Model.BrainSettingKey
                    ._x______xxxxx__x__xx)
                {
                    colorImage._xx_x__xx_x__x_xx__xxx_x =
                        useKeyFileCheckBox.State == CheckBoxState.On;
                }
                else
                {
                    colorImage._xx_x__xx_x__x_xx__xxx_x = false;
                }

                row.PackStart(colorImage);
                // A release on the row opens the picker. On macOS the swatch and label get their
                // own handlers too, each a separate handler from CreateColorClickHandler.
                row.ButtonReleased += CreateColorClickHandler(colorImage, settingKey);
                if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac)
                {
                    colorImage.ButtonReleased += CreateColorClickHandler(colorImage, settingKey);
                    key.ButtonReleased += CreateColorClickHandler(colorImage, settingKey);
                }

                colorRowsBox.PackStart(row);
                index++;
            }

            colorRowsBox.PackStart(new _x___xxx_x_x_xx_x_x_(2));
        }

        /// <summary>
        /// Same XOR routine as DecodeString, with the same rules: only the first four key
        /// characters count, the key needs at least four characters, and each mask is (sum + 7i)
        /// mod 255.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char a = (char)(key[0] + key[1] + key[2] + 
                            key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((a + (i * 7)) % 255));
            }

            return new string(chars);
        }


        /// <summary>
        /// Two layouts: the first enables settings editing and hooks its handlers; the second shows
        /// only the configuration list in a smaller window.
        /// </summary>
        public enum _x_xxx__xx_x_xxx____x_x_
        {
            _xx_xx__x_x__x___x__xx_x,
            _x__xxx__xxx_xx_xxx_x_
        }
    }
}
