/*
 * Shows a window where the user picks a display preset for a brain window from a list and, in Full
 * mode, also edits that window's font, background image, image alignment and colours. The
 * constructor reads the window's settings, builds the widgets and fills the preset list. Only
 * after that, and only in Full mode, does it wire the option handlers and load their values,
 * because Compact mode never creates those widgets. Selecting a row runs SelectPresetRow, which
 * re-reads the settings from the window and refreshes the controls. Every edit goes through
 * OnSettingChanged, which writes the value to the window and then either keeps the selected preset
 * or reloads the list and remembers the edited preset in modifiedPreset. The create, rename,
 * delete and import handlers all end by rebuilding the list through ReloadPresets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xwt;
using BrainColor = WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___;
using BrainSettingKey = WelreLio.Core.Model.BrainSettingKey;
using BrainSettings = WelreLio._x__x__xx_______xxxxx__x.__x_x_xxx_x_xxxx_x___x;
using BrainWindow = WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x;
using DefaultBrainColors = WelreLio._x__x__xx_______xxxxx__x.__x_x_xxx_x_xxxx_x___x.______x_xxxxx__x____x_xx;
using EnumText = WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx;
using ILogger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger;
using ImageAlignment = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__x_x___x_xxx_x_xxxxx;
// using Localization = WelreLio._x__x__xx_______xxxxx__x.Translator; (joined: the global alias Localization names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using LogManager = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx;
using LogText = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_;
using Notification = WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x;
using NotificationPriority = WelreLio._x__x__xx_______xxxxx__x.__xx____x_xxxx__x_xxx___;
using Platform = WelreLio._x__x__xx_______xxxxx__x.ClientInfo;
using PresetFiles = WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx;
using SettingEntry = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    /// <summary>
    /// Lets the user choose and manage display presets and edit the background, font and colours of a brain.
    /// </summary>
    public class DataImportForm : _x__x_x__x__xx___xx_xxx_
    {
        /// <summary>
        /// Which parts of the form are shown.
        /// </summary>
        public enum FormMode : int
        {
            /// <summary>
            /// Preset list together with all setting options.
            /// </summary>
            Full = 0,

            /// <summary>
            /// Preset list only.
            /// </summary>
            Compact = 1,
        }

        /// <summary>
        /// Chosen once in the constructor. Compact mode builds only the preset list, so every
        /// option widget and preset button below stays null in that mode.
        /// </summary>
        private FormMode formMode;
        /// <summary>
        /// Only one picker exists at a time, because each swatch click disposes the previous one
        /// before creating a new one. OnSettingChanged reads the chosen colour from this field for
        /// every colour key.
        /// </summary>
        private __x_xxxxx_x_xx_x_x___xxx colorPicker;
        private BrainWindow brainWindow;
        /// <summary>
        /// Created only in Full mode; it supplies the default colour handed to each new picker.
        /// </summary>
        private DefaultBrainColors defaultColors;
        /// <summary>
        /// Re-read from the brain window on every row selection in SelectPresetRow, because the
        /// preset call made there can change the window's settings.
        /// </summary>
        private BrainSettings brainSettings;
        /// <summary>
        /// Passed unchanged to every brain window update call in OnSettingChanged.
        /// </summary>
        private List<SettingEntry> settingEntries;
        /// <summary>
        /// Null when no image is chosen. OnSettingChanged passes the path to the window only when
        /// it is non-null and names an existing file; otherwise it calls the window's parameterless
        /// method instead.
        /// </summary>
        private string backgroundImagePath;
        /// <summary>
        /// Set just before the first list fill so that the first row selection skips the per-preset
        /// call that later selections make. SelectPresetRow clears it.
        /// </summary>
        private bool isStartingEditing;
        /// <summary>
        /// Holds the preset that was selected when a setting was edited on a preset without the
        /// _____xx___x__xx___x___ flag. OnCreateClicked uses it to offer the user a choice before
        /// asking for a name.
        /// </summary>
        private _xxx_xx__xxx___x_xx_xx__ modifiedPreset;
        /// <summary>
        /// The last preset applied by SelectPresetRow. It is compared with the newly selected
        /// preset to decide whether that preset's _x_xxx__x_xx__xx_x______ call is needed.
        /// </summary>
        private _xxx_xx__xxx___x_xx_xx__ selectedPreset;
        /// <summary>
        /// True only while UpdateControls sets widget values, so the combo SelectionChanged
        /// handlers ignore changes that did not come from the user.
        /// </summary>
        private bool isEditMode;
        /// <summary>
        /// Starts at 0, not -1, so a cleared selection is restored to the first row even before any
        /// row was picked.
        /// </summary>
        private int lastSelectedRow;
        /// <summary>
        /// Row of the preset flagged by __x_x__xxxx____x_xxxx_xx, found while the form was still
        /// hidden; OnShown selects it. It stays 0 when no preset carries the flag, so OnShown then
        /// selects the first row.
        /// </summary>
        private int initialSelectedRow;
        private VBox colorsBox;
        private Button chooseImageButton;
        private CheckBox backgroundImageCheckBox;
        private VBox imageOptionsBox;
        private ComboBox fontCombo;
        private ComboBox horizontalAlignmentCombo;
        private ComboBox verticalAlignmentCombo;
        private Button createButton;
        private Button renameButton;
        private Button deleteButton;
        private Button exportButton;
        private Button importButton;
        private Button openImageButton;
        private ListBox presetList;
        private _xxx_xx_x__x___xxxx__x optionsPanel;
        private __x_x__xxx_____x____xx_x colorsFrame;
        private __x_x__xxx_____x____xx_x backgroundFrame;
        /// <summary>
        /// Filled in Full mode by LoadFontNames before BuildLayout copies it into the font combo.
        /// Combo index i and list index i therefore name the same font until UpdateControls appends
        /// a font to the combo.
        /// </summary>
        private List<string> fontNames = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DataImportForm"/> class.
        /// </summary>
        /// <param name="parentWindow">Brain window whose settings are edited.</param>
        /// <param name="mode">Which parts of the form are shown.</param>
        /// <param name="presetToSelect">Preset to select, or null for the default one.</param>
        public DataImportForm(BrainWindow parentWindow, FormMode mode, _xxx_xx__xxx___x_xx_xx__ presetToSelect = null)
        {
            Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(Encrypt("", "s{\u0082÷æ«ÚZy\u008B")), 43);

            brainWindow = parentWindow;
            formMode = mode;

            // The settings, setting entries, image path, default colours and fonts are read only
            // in Full mode. In Compact mode brainSettings stays null until the first row selection
            // fetches it.
            if (mode == FormMode.Full)
            {
                brainSettings = parentWindow._x_x_xx_x_xx____________.___xx_x_xxx___xx___x___x;
                settingEntries = parentWindow._x_xx_xxxx___xxx_xxxx__x().__xxx_x__x_x______xxx_x;
                backgroundImagePath = parentWindow.___x_xxxxx__x___xx_xx_x_(false);
                defaultColors = new DefaultBrainColors();

                // Must run before BuildLayout, which copies fontNames into the font combo.
                LoadFontNames();
            }

            // Creates the widgets that ReloadPresets and the handlers below depend on, and wires
            // the preset list's SelectionChanged.
            BuildLayout();

            // A null argument is replaced by the return value of the static
            // _xx__x__x_xxxxx___xxxxxx, the same call that OnSettingChanged and OnDeleteClicked
            // use.
            if (presetToSelect == null)
            {
                presetToSelect = _xxx_xx__xxx___x_xx_xx__._xx__x__x_xxxxx___xxxxxx();
            }

            // Set before the list is filled so the first selection, whether it comes from
            // ReloadPresets or OnShown, does not call the preset's _x_xxx__x_xx__xx_x______
            // method.
            isStartingEditing = true;

            // While the form is still hidden, this call only records initialSelectedRow; the row
            // is actually selected when OnShown runs.
            ReloadPresets(presetToSelect);

            // Handlers and control values are set up only in Full mode, because BuildLayout
            // returns before creating these widgets in Compact mode.
            if (mode == FormMode.Full)
            {
                AttachHandlers();
                // Loads the current settings into the widgets after the handlers exist; isEditMode
                // keeps the handlers from reacting to this.
                UpdateControls();
            }
        }

        void LoadFontNames()
        {
            string[] bundledFonts = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._xx_xxx_x_xx__xxx__x_();

            fontNames.AddRange(bundledFonts);
            fontNames.AddRange(Ixlerio._x_xxxx_xxxxxxxx____x_x_._x_xx_xx___x_xx_x_x_____._xxx_x___xxxx__xxx__xxx_());
            // Bundled fonts come first, then the names from the second source. Distinct drops
            // exact, case-sensitive duplicates, and Sort orders the rest with the default string
            // comparison. For example, bundled {B, A} plus {A, C} gives A, B, C.
            fontNames = fontNames.Distinct().ToList();
            fontNames.Sort();
        }

        /// <summary>
        /// Connects the handlers of the option widgets.
        /// </summary>
        void AttachHandlers()
        {
            // The image button only reopens the picker. SelectBackgroundImage applies the chosen
            // image itself, so its result is not needed here.
            chooseImageButton.Clicked += (sender, eventArgs) =>
                                         {
                                             SelectBackgroundImage();

                                             return;
                                         };

            // Checking the box opens the picker first and shows the image controls only if a file
            // was chosen. Cancelling the picker sets the box back to Off, so a cancelled choice
            // leaves the box unchecked.
            backgroundImageCheckBox.Clicked += (sender, eventArgs) =>
                                               {
                                                   if (backgroundImageCheckBox.State == CheckBoxState.On)
                                                   {
                                                       if (SelectBackgroundImage())
                                                       {
                                                           chooseImageButton.Visible = true;
                                                           imageOptionsBox.Visible = true;
                                                           return;
                                                       }

                                                       backgroundImageCheckBox.State = CheckBoxState.Off;
                                                       return;
                                                   }

                                                   // Unchecking hides the image controls, drops the
                                                   // path and applies BackgroundImage. With a null
                                                   // path, that applies through the window's
                                                   // parameterless branch.
                                                   chooseImageButton.Visible = false;
                                                   imageOptionsBox.Visible = false;

                                                   backgroundImagePath = null;

                                                   OnSettingChanged(BrainSettingKey.BackgroundImage);
                                                   return;
                                               };

            // The three combo handlers skip OnSettingChanged while isEditMode is set. Otherwise
            // each SelectedIndex assignment in UpdateControls would write straight back the value
            // it had just read from the settings.
            fontCombo.SelectionChanged += (sender, eventArgs) =>
                                          {
                                              if (!isEditMode)
                                              {
                                                  OnSettingChanged(BrainSettingKey.Font);
                                              }

                                              return;
                                          };

            // Both alignment combos report the same key; OnSettingChanged combines their two
            // indices into one alignment value.
            horizontalAlignmentCombo.SelectionChanged += (sender, eventArgs) =>
                                                         {
                                                             if (!isEditMode)
                                                             {
                                                                 OnSettingChanged(BrainSettingKey.BackgroundImageAlignment);
                                                             }

                                                             return;
                                                         };

            verticalAlignmentCombo.SelectionChanged += (sender, eventArgs) =>
                                                       {
                                                           if (!isEditMode)
                                                           {
                                                               OnSettingChanged(BrainSettingKey.BackgroundImageAlignment);
                                                           }

                                                           return;
                                                       };

            openImageButton.Clicked += (sender, eventArgs) =>
                                       {
                                           // Acts only when the window's image path names an
                                           // existing file. The path is fetched again for the
                                           // static call, and a notification built from the
                                           // window's members is then handed to the window.
                                           if (File.Exists(brainWindow.___x_xxxxx__x___xx_xx_x_(false)))
                                           {
                                               _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.___xxx__x__xxxx_xx_x____(brainWindow.___x_xxxxx__x___xx_xx_x_(false));

                                               Notification notification = Notification._xxx________x_x_xx_xxx(
                                                   Localization.GetText(Encrypt("+\u001F\u001Cèäõ·âÕÏÜÒ\u0097¢´µºÈº\u0095\u0097ozphzTn[K+,4", ""), 0, false),
                                                   brainWindow._x_xx______xx_x_x_xxxx_,
                                                   brainWindow._xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x,
                                                   Notification.____x_x___xxxxx__xxx__x_.Info,
                                                   NotificationPriority.Normal);

                                               brainWindow.__x_x_xxx___xx___x_xxxx_.__x____x____x_xxxxx__x_.__xxxxxx____x__x____x_(notification);
                                           }

                                           return;
                                       };
        }

        /// <summary>
        /// Fills the preset list and selects the given preset.
        /// </summary>
        /// <param name="presetToSelect">Preset to select.</param>
        private void ReloadPresets(_xxx_xx__xxx___x_xx_xx__ presetToSelect)
        {
            // Stays null when the form is hidden or when no returned preset carries the
            // __x_x__xxxx____x_xxxx_xx flag; in either case no row is selected here.
            int? rowToSelect = null;

            // The static call receives the preset to select and returns the full list. The row to
            // select is decided by each entry's __x_x__xxxx____x_xxxx_xx flag, not by comparing
            // entries with the argument.
            _xxx_xx__xxx___x_xx_xx__[] presets = _xxx_xx__xxx___x_xx_xx__._xx_xx_xxx____xx_x_(presetToSelect);

            // With an empty list, the form closes itself through a delayed callback that logs and
            // returns false. The rows already in the list are left as they are.
            if (presets.Length == 0)
            {
                _____x______xx______xxxx.__x__xx_x_xxx_x____x_x__(100, () =>
                {
                    Logger._xx_x___xx_xxxx_xx_x__x(LogText.__xxx__x____x_xxx_xx_x__(Encrypt("Àëÿ¿ë\u0086ÊÑÏâ½¸²þ\u0091\u0084\u0096\u0097gz0{wVX\u001D\u001A\u0002$ %4\n\u000CR\rèâ®ñõÂÆÞß\u0091", "\u0007r\u00AD\\~\u0001ñ")), 133);
                    Close();
                    return false;
                });
            }
            else
            {
                // The list is rebuilt from scratch, and each row holds the preset object with its
                // display name. If several presets carry the flag, the last one wins; for example,
                // flags on rows 1 and 3 select row 3.
                presetList.Items.Clear();

                for (int i = 0; i < presets.Length; i++)
                {
                    _xxx_xx__xxx___x_xx_xx__ preset = presets[i];
                    presetList.Items.Add(preset, preset._xxxx____x_xx__x_x__x___);

                    if (preset.__x_x__xxxx____x_xxxx_xx)
                    {
                        // A hidden form does not select a row yet, so the index waits in
                        // initialSelectedRow for OnShown.
                        if (Visible)
                        {
                            rowToSelect = i;
                        }
                        else
                        {
                            initialSelectedRow = i;
                        }
                    }
                }
            }

            if (rowToSelect.HasValue)
            {
                // Selecting the row raises SelectionChanged, which runs SelectPresetRow for it.
                presetList.SelectRow(rowToSelect.Value);
            }
        }

        /// <summary>
        /// Shows the background options.
        /// </summary>
        public void ShowBackgroundOptions()
        {
            // Switches the options panel to the page holding the image, alignment and font
            // widgets. optionsPanel exists only in Full mode, so this needs a Full-mode form.
            optionsPanel._x__x_xxx__xxx___x__x__(backgroundFrame);
        }

        /// <summary>
        /// Shows the colour options.
        /// </summary>
        public void ShowColorOptions()
        {
            // Switches to the colour page, which BuildLayout also shows first. Like
            // ShowBackgroundOptions, it needs a Full-mode form.
            optionsPanel._x__x_xxx__xxx___x__x__(colorsFrame);
        }

        void UpdateControls()
        {
            // Every SelectedIndex change below happens while isEditMode is set, so the combo
            // handlers return without applying anything.
            isEditMode = true;

            // The colour rows are rebuilt so each swatch shows the colour currently stored in
            // brainSettings.
            ____xx__xx_x__xx_x_xxxx_._x_x_xx_xx___xx_xxxx___x(colorsBox);
            BuildColorRows();

            // The path is fetched from the window again, so the checkbox and image controls follow
            // the window rather than an earlier pick in this form.
            backgroundImagePath = brainWindow.___x_xxxxx__x___xx_xx_x_(false);

            if (string.IsNullOrEmpty(backgroundImagePath))
            {
                backgroundImageCheckBox.State = CheckBoxState.Off;
                chooseImageButton.Visible = false;
                imageOptionsBox.Visible = false;
            }
            else
            {
                backgroundImageCheckBox.State = CheckBoxState.On;
                chooseImageButton.Visible = true;
                imageOptionsBox.Visible = true;
            }

            // notIndex becomes the index the first appended font receives, because the combo was
            // filled from fontNames in the same order.
            int notIndex = -1;

            fontCombo.SelectedIndex = -1;

            if (fontNames != null)
            {
                notIndex = fontNames.Count;

                // The first search uses fontNames; because the combo mirrors that list, a match at
                // index i is also combo row i.
                for (int i = 0; i < fontNames.Count; i++)
                {
                    if (fontNames[i].Equals(brainSettings._xxx_xx_x__x_x___xx_____))
                    {
                        fontCombo.SelectedIndex = i;
                        break;
                    }
                }

                // The second search uses the combo's own rows, which also include fonts appended
                // by earlier calls.
                if (fontCombo.SelectedIndex == -1 && fontCombo.Items != null)
                {
                    for (int i = 0; i < fontCombo.Items.Count; i++)
                    {
                        if (fontCombo.Items[i].Equals(brainSettings._xxx_xx_x__x_x___xx_____))
                        {
                            fontCombo.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // A font found in neither place is appended to the combo and selected. For
                // example, with fontNames A, B, C and a setting of D, D is added and SelectedIndex
                // becomes 3.
                if (fontCombo.SelectedIndex == -1)
                {
                    fontCombo.Items.Add(brainSettings._xxx_xx_x__x_x___xx_____);
                    fontCombo.SelectedIndex = notIndex;
                }
            }

            // The horizontal combo gets 0 for the left column, 1 for the centre column (Center,
            // Top, Bottom) and 2 for the right column. Any other value leaves the combo as it was.
            switch (brainSettings._x_x__x_xxx_x_x__x____x)
            {
                case ImageAlignment.TopLeft:
                case ImageAlignment.Left:
                case ImageAlignment.BottomLeft:
                    horizontalAlignmentCombo.SelectedIndex = 0;
                    break;

                case ImageAlignment.Center:
                case ImageAlignment.Top:
                case ImageAlignment.Bottom:
                    horizontalAlignmentCombo.SelectedIndex = 1;
                    break;

                case ImageAlignment.TopRight:
                case ImageAlignment.Right:
                case ImageAlignment.BottomRight:
                    horizontalAlignmentCombo.SelectedIndex = 2;
                    break;
            }

            // The vertical combo gets 0 for the top row, 1 for the middle row (Center, Left,
            // Right) and 2 for the bottom row. Together the two indices name one of nine
            // alignments.
            switch (brainSettings._x_x__x_xxx_x_x__x____x)
            {
                case ImageAlignment.TopLeft:
                case ImageAlignment.Top:
                case ImageAlignment.TopRight:
                    verticalAlignmentCombo.SelectedIndex = 0;
                    break;

                case ImageAlignment.Center:
                case ImageAlignment.Left:
                case ImageAlignment.Right:
                    verticalAlignmentCombo.SelectedIndex = 1;
                    break;

                case ImageAlignment.BottomLeft:
                case ImageAlignment.Bottom:
                case ImageAlignment.BottomRight:
                    verticalAlignmentCombo.SelectedIndex = 2;
                    break;
            }

            // Cleared only at the end, so none of the changes made above reach the handlers.
            isEditMode = false;
        }

        /// <summary>
        /// Builds a new string by XOR-ing each character with a mask taken from the key. The first
        /// four key characters are summed into calc, and character i is XOR-ed with (calc + 7 * i)
        /// % 255. For example, a key whose first four characters sum to 300 gives masks 45, 52 and
        /// 59 for positions 0, 1 and 2. Since the mask stays below 255, only the low eight bits
        /// change, and applying the method twice with the same key returns the input.
        /// </summary>
        static string Encrypt(string message, string key)
        {
            char calc = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] d = message.ToCharArray();
            for (int i = 0; i < d.Length; ++i)
            {
                d[i] = (char)((d[i]) ^ ((calc + i * 7) % 255)); //modular arithmetic
            }
            return new string(d);
        }

        /// <summary>
        /// Applies the setting that was changed and moves the change to the fitting preset.
        /// </summary>
        /// <param name="brainSettingKey">Brain setting key.</param>
        private void OnSettingChanged(BrainSettingKey brainSettingKey)
        {
            _xxx_xx__xxx___x_xx_xx__ selectedImportBrain;

            // Any exception while applying the setting is logged with the key's text and the
            // exception message, and the preset handling after the try block still runs.
            try
            {
                switch (brainSettingKey)
                {
                    // The image path is passed to the window only when it is set and the file
                    // exists; otherwise the parameterless call runs. UpdateControls then re-reads
                    // the path and rebuilds the colour rows.
                    case BrainSettingKey.BackgroundImage:
                        if (backgroundImagePath != null && File.Exists(backgroundImagePath))
                        {
                            brainWindow._xx___x_xxx_x__xxxx__x__(backgroundImagePath);
                        }
                        else
                        {
                            brainWindow._x_xx__xx_x______xxx();
                        }

                        _xxx_xx__xxx___x_xx_xx__.___x_x__xxx_______xx_x__(true, false);

                        UpdateControls();
                        break;

                    // The combo text is stored in the settings and passed to the window as the
                    // value of the Font entry.
                    case BrainSettingKey.Font:
                        brainSettings._xxx_xx_x__x_x___xx_____ = (string)fontCombo.SelectedItem;

                        brainWindow._x_xxx__xxxxxx_____xxxx(settingEntries,
                                                            BrainSettingKey.Font,
                                                            brainSettings._xxx_xx_x__x_x___xx_____);

                        _xxx_xx__xxx___x_xx_xx__.___x_x__xxx_______xx_x__(false, false);
                        break;

                    // Combines the two combo indices into one value, where any index other than 0
                    // or 1 counts as the last choice. For example, horizontal 2 with vertical 1
                    // gives Right, horizontal 1 with vertical 2 gives Bottom, and -1 on both gives
                    // BottomRight.
                    case BrainSettingKey.BackgroundImageAlignment:
                        ImageAlignment alignment;

                        if (horizontalAlignmentCombo.SelectedIndex == 0)
                        {
                            if (verticalAlignmentCombo.SelectedIndex == 0)
                            {
                                alignment = ImageAlignment.TopLeft;
                            }
                            else if (verticalAlignmentCombo.SelectedIndex == 1)
                            {
                                alignment = ImageAlignment.Left;
                            }
                            else
                            {
                                alignment = ImageAlignment.BottomLeft;
                            }
                        }
                        else if (horizontalAlignmentCombo.SelectedIndex == 1)
                        {
                            if (verticalAlignmentCombo.SelectedIndex == 0)
                            {
                                alignment = ImageAlignment.Top;
                            }
                            else if (verticalAlignmentCombo.SelectedIndex == 1)
                            {
                                alignment = ImageAlignment.Center;
                            }
                            else
                            {
                                alignment = ImageAlignment.Bottom;
                            }
                        }
                        else if (verticalAlignmentCombo.SelectedIndex == 0)
                        {
                            alignment = ImageAlignment.TopRight;
                        }
                        else if (verticalAlignmentCombo.SelectedIndex == 1)
                        {
                            alignment = ImageAlignment.Right;
                        }
                        else
                        {
                            alignment = ImageAlignment.BottomRight;
                        }

                        brainSettings._x_x__x_xxx_x_x__x____x = alignment;

                        // The alignment reaches the window as its enum name string.
                        brainWindow._x_xxx__xxxxxx_____xxxx(settingEntries,
                                                            BrainSettingKey.BackgroundImageAlignment,
                                                            brainSettings._x_x__x_xxx_x_x__x____x.ToString());

                        _xxx_xx__xxx___x_xx_xx__.___x_x__xxx_______xx_x__(true, false);
                        break;

                    // Picking a background colour unchecks the image box first. The colour goes to
                    // the window as the string of a converted value, and the raw colour is stored
                    // in the settings collection under the key. This relies on colorPicker holding
                    // a value, which the picker's handler checks before calling.
                    case BrainSettingKey.BackgroundColor:
                    case BrainSettingKey.BackgroundGradientColor:
                        backgroundImageCheckBox.State = CheckBoxState.Off;

                        brainWindow._x_xxx__xxxxxx_____xxxx(settingEntries,
                                                            brainSettingKey,
                                                            colorPicker._x____x__x_x__x_xx_____.Value.__xx_x_xx_xxx________xxx().ToString());

                        brainSettings.______xx_xx__x_x___x__x.___x_xx___xxxx_xxxx_x_xx(brainSettingKey, colorPicker._x____x__x_x__x_xx_____.Value);

                        _xxx_xx__xxx___x_xx_xx__.___x_x__xxx_______xx_x__(true, true);

                        // Reloads the widgets from the window and settings after the colour
                        // change.
                        UpdateControls();
                        break;

                    // Custom changes no setting here; it only reaches the preset handling below.
                    case BrainSettingKey.Custom:
                        break;

                    // Every other key is treated as a picker colour and stored the same way as the
                    // background colours, but without touching the image box or calling
                    // UpdateControls.
                    default:
                        brainWindow._x_xxx__xxxxxx_____xxxx(settingEntries,
                                                            brainSettingKey,
                                                            colorPicker._x____x__x_x__x_xx_____.Value.__xx_x_xx_xxx________xxx().ToString());

                        brainSettings.______xx_xx__x_x___x__x.___x_xx___xxxx_xxxx_x_xx(brainSettingKey, colorPicker._x____x__x_x__x_xx_____.Value);

                        _xxx_xx__xxx___x_xx_xx__.___x_x__xxx_______xx_x__(false, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.__x__xx__xx___xxxx_xxxx(LogText.__xxx__x____x_xxx_xx_x__(
                    Encrypt("3\u001D\u0010\u001Aöàþð¾ÑÄÖ\u009A²\u00AD»¢´\u008A\u008CÒ\u0092dq/m-Y\u000BTK/*n!4\u0006J%\u0010\u001AëèÐòÃÅßÐ\u009E£\u00ADº¶\u0084\u008CÁÖ°`\u007F`{FM\u0015\u0016Fu6|", "¨^Ä\u009A#±uÈñ¥e"),
                    EnumText.___x__x_xxxx__x___x___x(brainSettingKey).ToString(),
                    ex.Message), 330);
            }

            // Reads the row that is selected now. A preset with the _____xx___x__xx___x___ flag
            // keeps the change through its own __x__xxxx_x__x__x__x__x_ call, and the method ends
            // there.
            selectedImportBrain = (_xxx_xx__xxx___x_xx_xx__)presetList.Items[presetList.SelectedRow];

            if (selectedImportBrain._____xx___x__xx___x___)
            {
                selectedImportBrain.__x__xxxx_x__x__x__x__x_();
                return;
            }

            // For any other preset, the list is reloaded around the preset from the static default
            // call. The edited preset is remembered so that OnCreateClicked can offer to save it.
            _xxx_xx__xxx___x_xx_xx__ customPreset = _xxx_xx__xxx___x_xx_xx__._xx__x__x_xxxxx___xxxxxx();

            modifiedPreset = selectedImportBrain;

            ReloadPresets(customPreset);
        }

        void UpdatePresetButtons(_xxx_xx__xxx___x_xx_xx__ preset)
        {
            // With the _____xx___x__xx___x___ flag set, only Create is shown; otherwise Rename and
            // Delete are shown and Create is hidden. Export and Import stay as BuildLayout left
            // them.
            if (preset._____xx___x__xx___x___)
            {
                createButton.Visible = true;
                renameButton.Visible = false;
                deleteButton.Visible = false;
                return;
            }

            createButton.Visible = false;
            renameButton.Visible = true;
            deleteButton.Visible = true;
        }

        /// <summary>
        /// Applies the preset in the given row.
        /// </summary>
        /// <param name="rowIndex">Row index.</param>
        private void SelectPresetRow(int rowIndex)
        {
            // There is nothing to apply while the list or its data source has no rows.
            if (presetList.DataSource.RowCount == 0 ||
                presetList.Items.Count == 0)
            {
                return;
            }

            // A cleared selection (-1) is undone by reselecting the last row, which raises
            // SelectionChanged again with that row. For example, with lastSelectedRow 2, an
            // incoming -1 selects row 2 and returns.
            if (rowIndex == -1 && lastSelectedRow != -1)
            {
                presetList.SelectRow(lastSelectedRow);
                return;
            }

            lastSelectedRow = rowIndex;

            _xxx_xx__xxx___x_xx_xx__ selectedBrainInfo =
                (_xxx_xx__xxx___x_xx_xx__)presetList.Items[rowIndex];

            // The first selection after construction only clears the flag. Later selections call
            // _x_xxx__x_xx__xx_x______ on the preset, but only when it differs from the one
            // applied last.
            if (isStartingEditing)
            {
                isStartingEditing = false;
            }
            else if (selectedPreset != selectedBrainInfo)
            {
                selectedBrainInfo._x_xxx__x_xx__xx_x______();
            }

            // The window's settings are fetched again because the preset call can change them. In
            // Compact mode this is also the first time brainSettings is set.
            brainSettings = brainWindow._x_x_xx_x_xx____________.___xx_x_xxx___xx___x___x;
            // The controls and preset buttons exist only in Full mode.
            if (formMode == FormMode.Full)
            {
                UpdateControls();

                UpdatePresetButtons(selectedBrainInfo);
            }

            presetList.ScrollToRow(rowIndex);

            // Presets without the _____xx___x__xx___x___ flag get __x__xxxx_x__x__x__x__x_ on
            // every selection. Flagged presets get the same call from OnSettingChanged after an
            // edit.
            if (!selectedBrainInfo._____xx___x__xx___x___)
            {
                selectedBrainInfo.__x__xxxx_x__x__x__x__x_();
            }

            selectedPreset = selectedBrainInfo;
        }

        void OnCreateClicked(object sender, EventArgs eventArgs)
        {
            // When an edited preset was remembered, the user first chooses between the save-as-new
            // button and a second button. A dismissed dialog returns null and cancels everything.
            if (modifiedPreset != null)
            {
                string saveAsNew = Localization.GetText(Encrypt("°\u0092bf~\u007F1d_UR,\u001D823\0B \u001B÷íÎåÓÁÜðÌ´³¡»", "Â7¹A\u0081"), 0, false);
                string answer = _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
                    Localization.GetText(Encrypt("", ""), 0, false),
                    string.Format(Localization.GetText(Encrypt("\u000E893\t\nZ9ðèùùÊÍÉÞßï\u009Aª¦±\u0085\u0088\u0097¼ya|btJLvP!+!2\u000C\u0011\u0005\u001C\u0008\u000B", "3\u0090Ó²DÚõªØî´\u0086Õe\u00AD"), 0, false), modifiedPreset._xxxx____x_xx__x_x__x___),
                    new string[] { saveAsNew, Localization.GetText(Encrypt("", "\u0010D\u009C«¼øãÆp"), 0, false) });

                if (answer == null)
                {
                    return;
                }

                // The second button runs __x__xxxx_x__x__x__x__x_ on the remembered preset and
                // reloads the list around it, without asking for a name.
                if (answer != saveAsNew)
                {
                    modifiedPreset.__x__xxxx_x__x__x__x__x_();
                    ReloadPresets(modifiedPreset);
                    return;
                }
            }

            // The name dialog starts empty, and its callback receives the entered name.
            ____x_x_x_xxxxxxx_xx__ nameDialog = new ____x_x_x_xxxxxxx_xx__(
                Localization.GetText(Encrypt(":ìíÿõÆ\u0086íÄÜ\u00AD¥\u0086±\u0085\u008A\u008BÛ¯e}wMHBCP}0\u001E8,3\u0003", "\u00A0úÛ\u0007ê;SÀ\u0098t"), 0, false),
                Localization.GetText(Encrypt("¥\u0081\u008E\u009A\u0092b\"Qh@AAbU!&7w4\u000F\u000B\u0018\u0019ÍëüýÏÊÌ×Þª¦¼³»\u0097", ""), 0, false),
                "",
                40,
                (string presetName) =>
                {
                    // Names are compared with ==, so only an exact, case-sensitive match asks
                    // whether to replace. Any answer other than the replace button, including
                    // dismissing the dialog, keeps the existing preset and creates nothing.
                    if (_xxx_xx__xxx___x_xx_xx__._xx_xx_xxx____xx_x_(null).Any(preset => preset._xxxx____x_xx__x_x__x___ == presetName))
                    {
                        string replace = Localization.GetText(Encrypt("cGTP,-\u007F\u001A-\u0007\u0004\u001A/êìýò°êÚÖÈ¶º¦¢¸¦\u009E\u0086\u008Dnf", ""), 0, false);
                        if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
                                Localization.GetText(Encrypt("\r962\n\u000B]8óéæøÉÌÎßÜî\u0094¯£¹·\u0082\u0094\u0095eF}AuWFT", ""), 0, false),
                                string.Format(Localization.GetText(Encrypt("NxysIJ\u001Ay0(99\n\r\t\u001E\u001F¯ÜçóðÁêÞË¥¦ª¬\u0099\u009B\u0083\u0082\u008CsCgtpLMaJP+= ", "n\u009BÅ:¾ùÆ\u009FùÃZR"), 0, false), presetName),
                                new string[] { replace, Localization.GetText(Encrypt("L`hWE_\u0016|'#7>\u000E", "J@e\u001E\u000E/"), 0, false) }) != replace)
                        {
                            return;
                        }
                    }

                    // The preset returned by the static creation call for this name is the one
                    // offered for selection in the reload.
                    _xxx_xx__xxx___x_xx_xx__ createdPreset = _xxx_xx__xxx___x_xx_xx__._____xx_x_xxxx__x__xxxx_(presetName);
                    ReloadPresets(createdPreset);
                    return;
                },
                true);

            nameDialog.___xx_x_x___x__xx__xx_(this);
        }

        void OnDeleteClicked(object sender, EventArgs eventArgs)
        {
            // The selected preset's _x_x_x__xxx_xxxx_xxx_x__ runs only when the answer equals the
            // delete button text; a dismissed dialog does nothing.
            string delete = Localization.GetText(Encrypt("¹v~ewq\u0008iQW'=5", "XÃ\u0012ÍìAÇßpÒh+"), 0, false);

            if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
                    Localization.GetText(Encrypt("", ""), 0, false),
                    Localization.GetText(Encrypt("\u000C&71\u000B\u000C\\;òæçûÈËÏÜÝ\u0091\u0082¨¸¾\u0096\u008C´\u009E\u009FjbsKPF]GJ", ""), 0, false),
                    new string[] { delete, Localization.GetText(Encrypt("", ""), 0, false) }) == delete)
            {
                ((_xxx_xx__xxx___x_xx_xx__)presetList.Items[presetList.SelectedRow])._x_x_x__xxx_xxxx_xxx_x__();

                // Count is read before the list is reloaded, so a value of 1 means the only row
                // was just handled. In that case the static default call runs before the reload
                // with null selects the flagged preset.
                if (presetList.Items.Count == 1)
                {
                    _xxx_xx__xxx___x_xx_xx__._xx__x__x_xxxxx___xxxxxx();
                }

                ReloadPresets(null);
            }
        }

        void OnImportClicked(object sender, EventArgs eventArgs)
        {
            OpenFileDialog openDialog = new OpenFileDialog(Localization.GetText(Encrypt("¸\u0095ph|aXJK]WXh\u001E17\u0007\n\u00041\u0017éé×óÀÄÀÑé\u00AD¿¾¼", "Fµ\u000Eç2¶9\u0088n"), 0, false));

            // The import filter depends on the platform: on macOS it is the preset extension
            // without its first character, and elsewhere another string is put in front of the
            // full extension.
            string pattern = Platform.IsMacOS
                ? PresetFiles._x_xx_x_x_xxx__xxxxx__x_.Substring(1)
                : Encrypt("¹", "") + PresetFiles._x_xx_x_x_xxx__xxxxx__x_;

            openDialog.Filters.Add(new FileDialogFilter(Encrypt("¢\u0095`avi", ""), pattern));
            openDialog.ActiveFilter = openDialog.Filters[0];
            openDialog.Multiselect = false;

            // Cancelling the dialog ends the import without any change.
            if (!openDialog.Run(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx))
            {
                return;
            }

            // A null result from the static import call is reported as a file error, and the list
            // stays as it was. Otherwise the imported preset is offered for selection.
            _xxx_xx__xxx___x_xx_xx__ importedPreset = _xxx_xx__xxx___x_xx_xx__._xxx___x_xx___xxx__x__xx(openDialog.FileName);

            if (importedPreset == null)
            {
                _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                    Localization.GetText(Encrypt("File Error", "ó!Æþ\\"), 0, false),
                    Localization.GetText(Encrypt("An unknown file error has occured.", "ó=:v\u0018\u00998"), 0, false));
                return;
            }

            ReloadPresets(importedPreset);
        }

        void OnExportClicked(object sender, EventArgs eventArgs)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // Exports the preset in the selected row; the suggested file name is its display name
            // plus the preset extension.
            _xxx_xx__xxx___x_xx_xx__ preset = (_xxx_xx__xxx___x_xx_xx__)presetList.Items[presetList.SelectedRow];

            saveFileDialog.InitialFileName = preset._xxxx____x_xx__x_x__x___ + PresetFiles._x_xx_x_x_xxx__xxxxx__x_;
            // The remembered export folder is used unless it is null; only a null value falls back
            // to the Desktop.
            saveFileDialog.CurrentFolder = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxx_x__xx__xx_x___x__x ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            if (saveFileDialog.Run(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx))
            {
                string sourcePath = preset.__xxxxx_x_____xx__x__x;
                string targetPath = saveFileDialog.FileName;
                // The chosen file's folder is remembered for the next export, but only when that
                // folder exists.
                string targetFolder = Directory.GetParent(targetPath).FullName;

                if (Directory.Exists(targetFolder))
                {
                    _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxx_x__xx__xx_x___x__x = targetFolder;
                }

                // A different extension, or none at all, is replaced with the preset extension,
                // and the comparison is case-sensitive. For example, with an extension of .abc,
                // "Blue.txt" becomes "Blue.abc" and "Blue" also becomes "Blue.abc".
                if (Path.GetExtension(targetPath) != PresetFiles._x_xx_x_x_xxx__xxxxx__x_)
                {
                    targetPath = targetPath.Substring(0, targetPath.Length - Path.GetExtension(targetPath).Length) + PresetFiles._x_xx_x_x_xxx__xxxxx__x_;
                }

                // The preset's file at __xxxxx_x_____xx__x__x is copied over any existing target,
                // and a one-button message follows.
                File.Copy(sourcePath, targetPath, true);

                _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
                    Localization.GetText(Encrypt("\u0001?%,0\u0008C1\u0003òæâã", "¾O\u00023+ä*\u0092#\u000B"), 0, false),
                    Localization.GetText(Encrypt("3\u0017äàüý\u008FêÝ×Ôª\u009Fº¼\u008D\u0082À¡\u0094afwNATkML,8%=;", "s$±.¦wÝ\t9³ð"), 0, false),
                    new string[] { Localization.GetText(Encrypt("-\u0003\tðäü·ïì", "MZ\\k°@\u0081µÜ±\u0097V\u0099"), 0, false) });
            }
        }

        void OnRenameClicked(object sender, EventArgs eventArgs)
        {
            _xxx_xx__xxx___x_xx_xx__ preset = (_xxx_xx__xxx___x_xx_xx__)presetList.Items[presetList.SelectedRow];

            // The dialog is prefilled with the current name in both of its text arguments.
            ____x_x_x_xxxxxxx_xx__ nameDialog = new ____x_x_x_xxxxxxx_xx__(
                Localization.GetText(Encrypt("RtEG]^n\u0005<45\r>\u0019\u001D\u0012ã£ÆþÌÈÝÒê¬¸¿¿", "\u0098[t\u00AD"), 0, false),
                preset._xxxx____x_xx__x_x__x___,
                preset._xxxx____x_xx__x_x__x___,
                40,
                (string presetName) =>
                {
                    // The preset being renamed is in the list too, so keeping the old name also
                    // triggers the replace question.
                    if (_xxx_xx__xxx___x_xx_xx__._xx_xx_xxx____xx_x_(null).Any(existing => existing._xxxx____x_xx__x_x__x___ == presetName))
                    {
                        string replace = Localization.GetText(Encrypt("®\u0098\u0099lhi;^QKXVk.(9>L&\u0006\u0012\u000CòþúîÄêÚÂÉ«¥", "\u0015hc\n"), 0, false);
                        if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
                                Localization.GetText(Encrypt("", ":u¨3\u001A\u00A0"), 0, false),
                                string.Format(Localization.GetText(Encrypt("", "Èhg¶Þ+ú\u0002Ò"), 0, false), presetName),
                                new string[] { replace, Localization.GetText(Encrypt("ÁÿåìðÈ\u0083÷Ú¬ªµ»", "P)8Ñ\u0094Gà"), 0, false) }) != replace)
                        {
                            return;
                        }
                    }

                    // Renaming runs the delete-button call on the old preset, then the same
                    // creation call that OnCreateClicked uses, and the new preset is offered for
                    // selection in the reload.
                    preset._x_x_x__xxx_xxxx_xxx_x__();
                    preset = _xxx_xx__xxx___x_xx_xx__._____xx_x_xxxx__x__xxxx_(presetName);
                    ReloadPresets(preset);
                    return;
                },
                true);

            nameDialog.___xx_x_x___x__xx__xx_(this);
        }

        protected override void OnShown()
        {
            base.OnShown();
            // Selection waits until the form is shown. Because isStartingEditing is still set, the
            // SelectPresetRow this triggers skips _x_xxx__x_xx__xx_x______.
            presetList.FocusedRow = initialSelectedRow;
            presetList.SelectRow(initialSelectedRow);
        }

        protected override void OnClosed()
        {
            Logger.__x_x_____xx_xx__x__xxx_(LogText.__xxx__x____x_xxx_xx_x__(Encrypt("", "\u001AÉêkù\u0096")), 509);

            // The static reference is cleared only when it still points to this form, so a
            // different form stored there is left alone.
            if (_x_x__x_xx_xx_xx__xx.___xxx___xx___x__x_ == this)
            {
                _x_x__x_xx_xx_xx__xx.___xxx___xx___x__x_ = null;
            }

            base.OnClosed();
        }

        /// <summary>
        /// Lets the user choose a background image and applies it.
        /// </summary>
        /// <returns><c>true</c>, if an image was chosen, <c>false</c> otherwise.</returns>
        private bool SelectBackgroundImage()
        {
            var openDialog = new OpenFileDialog(Localization.GetText(Encrypt("©\u009D\u009Aoev6]TL]U\u0016!5:;K?\u0016\u0016äëûÁüÈÇÂØ°¢¼", "®ÛQ\u0012ÍcZP\\_u"), 0, false));

            openDialog.Multiselect = false;

            // EnsureSettingsFolder runs before the dialog's start folder is read from the same
            // settings object.
            EnsureSettingsFolder();

            openDialog.CurrentFolder = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxx_x_xxxx__x_xx_x_xx_x;

            FileDialogFilter filter;

            // The image filter's patterns differ between macOS and other platforms.
            if (Platform.IsMacOS)
            {
                filter = new FileDialogFilter(Encrypt("IjoryP", "/<â±è\u008D\tQ+Dí"),
                                              Encrypt("1\u0012\u000E", "\u0087\u0005Ã\u000Bv/\t>"),
                                              Encrypt("õÖÈÓ", "¢ÂáX`\u0013Í°"),
                                              Encrypt("O(*", ""));
            }
            else
            {
                filter = new FileDialogFilter(Encrypt("ÑòÇÊÑÈ", ""),
                                              Encrypt("ÂÁ\u009C\u008Db", "\u0095\nÜl-¸"),
                                              Encrypt("\u000B\u0006EFX#", ""),
                                              Encrypt("M@\u0005\u0012ä", ""));
            }

            openDialog.Filters.Add(filter);

            openDialog.ActiveFilter = filter;

            string filename = null;

            // The dialog runs without a parent. A cancel leaves filename null, and the method
            // returns false without changing anything.
            if (openDialog.Run())
            {
                filename = openDialog.FileName;
            }

            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }

            // The image is applied first, and then the chosen file's parent directory is
            // remembered as the start folder for the next pick.
            backgroundImagePath = filename;
            OnSettingChanged(BrainSettingKey.BackgroundImage);

            _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxx_x_xxxx__x_xx_x_xx_x = Directory.GetParent(openDialog.FileName).FullName;

            return true;
        }

        /// <summary>
        /// Falls back to the desktop when the remembered folder is missing.
        /// </summary>
        public static void EnsureSettingsFolder()
        {
            // When the folder value _xxx_x_xxxx__x_xx_x_xx_x is null, empty or not an existing
            // directory, the Desktop path is written to _x_xxx__x_x_x_xxx_xx_x_ of the same
            // settings object.
            if (string.IsNullOrEmpty(_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxx_x_xxxx__x_xx_x_xx_x) ||
                !Directory.Exists(_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxx_x_xxxx__x_xx_x_xx_x))
            {
                _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_xxx__x_x_x_xxx_xx_x_ = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
        }

        private void BuildLayout()
        {
            Title = Localization.GetText(EncryptText("åÁÎÚÒ£å\u0090«\u0081\u008E\u0080¡\u0094afw7tNZYY", "J¥îÂ\u00AD¡\u0093þ("), 0, false);
            Width = formMode == FormMode.Compact ? 200 : 520;
            Height = formMode == FormMode.Compact ? 225 : 340;
            Padding = 0;

            VBox box = new VBox();
            Content = box;

            HBox baseBox = new HBox();
            baseBox.MarginBottom = 0;
            box.PackStart(baseBox);

            VBox bl = new VBox();
            bl.WidthRequest = 170;
            bl.Margin = 15;
            bl.MarginBottom = 0;
            bl.MarginRight = 0;
            bl.HeightRequest = formMode == FormMode.Compact
                                   ? Platform.IsMacOS ? 220 : 190
                                   : 270;
            baseBox.PackStart(bl);

            Label blTitle = new _x_xx___xxx___xx__xx_x(formMode == FormMode.Compact
                                                           ? Localization.GetText(EncryptText("J|}OEV\u0016}4,=56\u0001\u0015\u001A\u001B«ßööÄËÛâÕ¡¦·", "\u000C\u008Fm\u0005Õ"), 0, false)
                                                           : Localization.GetText(EncryptText("\u000C&71\u000B\u000C\\;òæçûÈËÏÜÝ\u0091\u0092¥±¶\u0087\u009A", "²»tewÙ^ª£"), 0, false));
            bl.PackStart(blTitle);

            presetList = new _xxxx_xxx___xxxxxx__xxx_();
            presetList.HorizontalScrollPolicy = ScrollPolicy.Never;

            presetList.SelectionMode = SelectionMode.Single;
            // Every selection change, including the programmatic ones from ReloadPresets,
            // SelectPresetRow and OnShown, goes through SelectPresetRow.
            presetList.SelectionChanged += (sender, eventArgs) =>
                                           {
                                               SelectPresetRow(presetList.SelectedRow);
                                               return;
                                           };

            bl.PackStart(presetList, true);
            presetList.SetFocus();

            // Compact mode stops here, so the preset buttons, options panel, combos and checkbox
            // are never created. This is why the constructor guards AttachHandlers and
            // UpdateControls.
            if (formMode == FormMode.Compact)
            {
                return;
            }

            HBox buttonBox = new HBox();
            buttonBox.MarginLeft = 8;
            buttonBox.MarginRight = 8;
            if (Platform.IsWindows)
            {
                buttonBox.Margin = 15;
            }
            createButton = new ____xx_xxxxxx_____xxxxx(Localization.GetText(EncryptText("©\u009D\u009Aoev6]TL]U\u0016!5:;K?\u0012\u000CäÊúâéËÅ", "\\\u008C\u0006þs¢f"), 0, false));
            renameButton = new ____xx_xxxxxx_____xxxxx(Localization.GetText(EncryptText("Replace...", "ï\u0016%$Ëe"), 0, false));
            deleteButton = new ____xx_xxxxxx_____xxxxx(Localization.GetText(EncryptText("ÂòúáóÍ\u0084õÝÓ£¹±", ""), 0, false));
            exportButton = new ____xx_xxxxxx_____xxxxx(Localization.GetText(EncryptText("ºuszzr\roIHP49", ""), 0, false));
            importButton = new ____xx_xxxxxx_____xxxxx(Localization.GetText(EncryptText("vN6=?9p,\u0001\u0003\u0015óü", ""), 0, false));

            buttonBox.PackStart(createButton, false);
            buttonBox.PackStart(renameButton, false);
            buttonBox.PackStart(deleteButton, false);
            buttonBox.PackEnd(exportButton, false);
            buttonBox.PackEnd(importButton, false);

            // Rename and Delete start hidden; UpdatePresetButtons sets their visibility once a row
            // is selected in Full mode.
            renameButton.Visible = false;
            deleteButton.Visible = false;
            exportButton.Visible = true;
            importButton.Visible = true;

            box.PackEnd(buttonBox, true);

            createButton.Clicked += OnCreateClicked;
            renameButton.Clicked += OnRenameClicked;
            deleteButton.Clicked += OnDeleteClicked;
            importButton.Clicked += OnImportClicked;
            exportButton.Clicked += OnExportClicked;

            VBox optionsBox = new VBox();
            baseBox.PackStart(optionsBox);
            optionsBox.WidthRequest = 320;

            optionsPanel = new _xxx_xx_x__x___xxxx__x();
            optionsBox.PackStart(optionsPanel, true);
            optionsPanel._xx_____x_x__xx__xxx____ = true;

            optionsPanel.Margin = 15;
            optionsPanel.MarginBottom = 0;

            ScrollView scrollView = new ___x_x____xx_x___xxx_x
                                    {
                                        HorizontalScrollPolicy = ScrollPolicy.Never,
                                        VerticalScrollPolicy = ScrollPolicy.Never,
                                        MarginBottom = 1,
                                        MarginLeft = 1,
                                        MarginRight = 1,
                                        ExpandVertical = true,
                                        ExpandHorizontal = true,
                                        BackgroundColor = __xxxxxxxxxxx_x___xx._x_xxxx_xxx__xxxx_x___xx,
                                        CanGetFocus = false
                                    };

            colorsBox = new VBox
                        {
                            Spacing = 0
                        };

            // colorsBox is the container that BuildColorRows and UpdateControls empty and refill.
            scrollView.Content = colorsBox;

            VBox optionsFrame = new VBox()
                                {
                                    BackgroundColor = __xxxxxxxxxxx_x___xx._______x_x__x_xxxxxxx___
                                };

            optionsFrame.PackStart(scrollView, true, true);

            // colorsFrame and backgroundFrame are the two pages the options panel switches between
            // in ShowColorOptions and ShowBackgroundOptions.
            colorsFrame = optionsPanel.__x_x_x__x__xxxx__xxx_xx(Localization.GetText(EncryptText("ÙÍÊÞÖ§é\u008C§½\u008A\u0084¥\u0090ejk;_LF^JL", "Ñ\u0008Mv\u001F>º/"), 0, false), optionsFrame);

            HBox choiceRow;
            VBox optionsBody = new VBox()
                               {
                                   BackgroundColor = __xxxxxxxxxxx_x___xx._xx__xxxx_xx__x_xxxx_,
                                   MarginBottom = 1,
                                   MarginLeft = 1,
                                   MarginRight = 1,
                                   Spacing = Platform.IsMacOS ? 3 : 6
                               };

            // The optionsFrame variable is reused for the second page, while the first page keeps
            // the frame it was given.
            optionsFrame = new VBox()
                           {
                               BackgroundColor = __xxxxxxxxxxx_x___xx._______x_x__x_xxxxxxx___,
                               WidthRequest = 240
                           };

            optionsFrame.PackStart(optionsBody, true, true);

            backgroundFrame = optionsPanel.__x_x_x__x__xxxx__xxx_xx(Localization.GetText(EncryptText("SwD@\\]o\n=74\n?\u001A\u001Cíâ\u00A0Úì×ÃÞÖÌ", "Bt\u0083Ü\u00AD'P"), 0, false), optionsFrame);

            Label optionsTitle = new _x_xx___xxx___xx__xx_x(Localization.GetText(EncryptText("\u0083§´°\u008C\u008Dßºrfg{HKO\\]\u0011\u0016!1#", ""), 0, false))
                                 {
                                     MarginTop = 10,
                                     MarginLeft = 10
                                 };
            optionsTitle.Font = optionsTitle.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            optionsBody.PackStart(optionsTitle);

            HBox backgroundImageRow = new HBox();
            optionsBody.PackStart(backgroundImageRow);
            VBox checkBoxColumn = new VBox();
            backgroundImageRow.PackStart(checkBoxColumn);
            // The checkbox must exist before BuildColorRows runs below, because that method reads
            // its state for the background colour swatches.
            backgroundImageCheckBox = new __xxx__x___xxxxxx__x_x_x()
                                      {
                                          MarginLeft = 30,
                                          MarginTop = 4,
                                          MarginBottom = 4,
                                          MarginRight = 10,
                                          WidthRequest = 100
                                      };
            backgroundImageCheckBox.Label = Localization.GetText(EncryptText("Brain:", "\u001B§Ë\u009B¬Yiy\u0083È¼"), 0, false);
            checkBoxColumn.PackStart(backgroundImageCheckBox);

            chooseImageButton = new ____xx_xxxxxx_____xxxxx(Localization.GetText(EncryptText("ãÇÔÐ¬\u00ADÿ\u009A\u00AD\u0087\u0084\u009A¯ko|}1qLXW2( 2,", "Uµ²éAe\u009F"), 1, false));
            backgroundImageRow.PackStart(chooseImageButton);

            imageOptionsBox = new VBox();
            optionsBody.PackStart(imageOptionsBox);

            openImageButton = new ____xx_xxxxxx_____xxxxx(Localization.GetText(EncryptText("", ""), 0, false))
                              {
                                  MarginRight = 90,
                                  MarginLeft = 30
                              };
            imageOptionsBox.PackStart(openImageButton);

            // The three items must keep the order that UpdateControls and OnSettingChanged map to
            // left, centre and right as indices 0, 1 and 2.
            CreateChoiceRow(EncryptText("bDUW-.~\u0015,\u0004\u0005\u001D.éíâó³ìÄÀÐº¨\u00A0¡½\u008F", ""), 100, 100, out choiceRow, out horizontalAlignmentCombo);

            horizontalAlignmentCombo.Items.Add(Localization.GetText(EncryptText("Brain Folders", "*BNM}x/e¸qóâùB¸7×j6¡"), 0, false));
            horizontalAlignmentCombo.Items.Add(Localization.GetText(EncryptText("üÖ§¡»¼Ì«\u0082\u0096\u0097hY|~OL\u001Et[+86(", ""), 0, false));
            horizontalAlignmentCombo.Items.Add(Localization.GetText(EncryptText("2\u0014åçýþ\u008EåÜÔÕ\u00AD\u009E¹½²\u0083Ã¦\u0092dbe", "W\u0002t¨eºFCËg&â\u0010"), 0, false));

            imageOptionsBox.PackStart(choiceRow);

            // The three items must keep the order that UpdateControls and OnSettingChanged map to
            // top, middle and bottom as indices 0, 1 and 2.
            CreateChoiceRow(EncryptText("\"\u0004\u0015\u0017íî¾ÕìÄÅÝî©\u00AD¢³ó²\u008E\u0080\u008Dhknz", "c\u008D9<ÔÓb¬Í"), 100, 100, out choiceRow, out verticalAlignmentCombo);

            verticalAlignmentCombo.Items.Add(Localization.GetText(EncryptText("ÊüýÏÅÖ\u0096ý´¬½µ¶\u0081\u0095\u009A\u009B(Y{k", "_Ú\u001F5ºÂOÂCË"), 0, false));
            verticalAlignmentCombo.Items.Add(Localization.GetText(EncryptText("t^_)#4t#\u001A\u000E\u001F\u0013Ðã÷ôÅ\u0089íÐÒ·¯£", ""), 0, false));
            verticalAlignmentCombo.Items.Add(Localization.GetText(EncryptText("\u0004./93\u0004D3\n\u001EïãÀóÇÄÕ\u0099üª¸§µ\u008C", "|)ó¦½0ã"), 0, false));

            // choiceRow now holds the vertical row, which is packed after the horizontal one.
            imageOptionsBox.PackStart(choiceRow);

            // First fill of the colour rows, using the brainSettings read in the constructor.
            BuildColorRows();

            CreateChoiceRow(EncryptText("", "ác¼Ô\u000C\u0003mË<"), 50, 200, out choiceRow, out fontCombo);
            choiceRow.MarginTop = 10;

            // The combo is filled in fontNames order, which the index lookup in UpdateControls
            // relies on.
            if (fontNames != null)
            {
                foreach (string fontName in fontNames)
                {
                    fontCombo.Items.Add(fontName);
                }
            }

            optionsBody.PackStart(choiceRow);

            Label typeTitle = new _x_xx___xxx___xx__xx_x(Localization.GetText(EncryptText("Type:", "~\u000B\n:s"), 0, false))
                              {
                                  MarginTop = 10,
                                  MarginLeft = 10
                              };

            typeTitle.Font = typeTitle.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            optionsBody.PackStart(typeTitle);

            ____xx_xxxxxx_____xxxxx customButton = new ____xx_xxxxxx_____xxxxx(Localization.GetText(EncryptText("LfwqKL\u001C{2&';\u0008\u000B\u000F\u001C\u001DQÃéýïìÆÄÒÍ\u0096¸ª¶\u0084", "À¾\u009Bì"), 0, false))
                                                   {
                                                       MarginLeft = 30,
                                                       MarginRight = 100
                                                   };
            optionsBody.PackStart(customButton);
            // The custom button applies the Custom key only when the static check returns true.
            // That key changes no setting and only runs the preset handling in OnSettingChanged.
            customButton.Clicked += (sender, eventArgs) =>
                                    {
                                        if (______xxxxx_x_x___xxxxxx._xxx_xx__x_xx_x_xxxxx())
                                        {
                                            OnSettingChanged(BrainSettingKey.Custom);
                                        }

                                        return;
                                    };

            // The colour page is the one shown first.
            optionsPanel._x__x_xxx__xxx___x__x__(colorsFrame);
        }

        private void CreateChoiceRow(string title, int titleWidth, int comboWidth, out HBox row, out ComboBox comboBox)
        {
            // Builds an indented row with a label of width titleWidth, whose text comes from
            // Localization.GetText, and an empty combo of width comboWidth. The caller packs the
            // row and fills the combo through the out parameters.
            row = new HBox
                  {
                      MarginLeft = 30
                  };
            row.PackStart(new _x_xx___xxx___xx__xx_x(Localization.GetText(title, 0, false))
                          {
                              WidthRequest = titleWidth
                          });
            comboBox = new _xxx_x_xxxxx____x_____xx()
                       {
                           WidthRequest = comboWidth
                       };
            row.PackStart(comboBox);
        }

        /// <summary>
        /// Places the form at the lower left of the main screen area.
        /// </summary>
        public void PositionAtBottomLeft()
        {
            Xwt.Rectangle chosenClientArea = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.____xx__xxxxx___x_x_x_x(
                                                 ___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_.__x___x____xx___xx_xx);

            // For example, with a client area whose X is 0 and Bottom is 1000, and a Full-size
            // Height of 340, a non-macOS form is placed at (20, 590), because 1000 - 340 - 20 - 50
            // = 590.
            double x = chosenClientArea.X + 20;

            double y = chosenClientArea.Bottom - Height - 20 -
                       (Platform.IsMacOS ? 80 : 50);

            Location = new Point(x, y);
        }

        private EventHandler<ButtonEventArgs> CreateColorClickHandler(_xxx__xxxxxx__x_xx__x_xx colorBox, BrainSettingKey key)
        {
            // Each call returns a new handler that captures the swatch and key; BuildColorRows
            // asks for one per widget that should react.
            var eventHandler = new EventHandler<ButtonEventArgs>((sender, eventArgs) =>
                                                                 {
                                                                     // Disposing the previous picker first keeps only one
                                                                     // open, and its Disposed handler restores that row's
                                                                     // background.
                                                                     if (colorPicker != null)
                                                                     {
                                                                         colorPicker.Dispose();
                                                                     }

                                                                     // The picker starts from the colour currently stored
                                                                     // under the key, with the default colour from
                                                                     // defaultColors.
                                                                     colorPicker = new __x_xxxxx_x_xx_x_x___xxx(
                                                                         colorBox,
                                                                         (BrainColor?)brainSettings.______xx_xx__x_x___x__x._x__x_____x_x_x__(key),
                                                                         defaultColors._x__x_____x_x_x__(key),
                                                                         false, 0, -8);

                                                                     // When the picker reports a value, the swatch is
                                                                     // recoloured and redrawn, and then OnSettingChanged
                                                                     // applies it by reading the value back from
                                                                     // colorPicker.
                                                                     colorPicker.__x_xxxxx__x_______xx_xx += () =>
                                                                                                             {
                                                                                                                 if (colorPicker._x____x__x_x__x_xx_____.HasValue)
                                                                                                                 {
                                                                                                                     colorBox._x_x_xxx_x_x_xxx_xxxx_ =
                                                                                                                         _____x______xx______xxxx.__x__xx___xx__xxxxx_x_x(colorPicker._x____x__x_x__x_xx_____.Value);
                                                                                                                     colorBox.QueueDraw();

                                                                                                                     OnSettingChanged(key);
                                                                                                                 }

                                                                                                                 return;
                                                                                                             };

                                                                     // The swatch's parent must be the row's HBox, as
                                                                     // BuildColorRows packs it. The row is highlighted
                                                                     // while the picker lives, and its previous colour is
                                                                     // restored when the picker is disposed.
                                                                     HBox rowFrame = (HBox)colorBox.Parent;

                                                                     var oldColor = rowFrame.BackgroundColor;

                                                                     rowFrame.BackgroundColor = __xxxxxxxxxxx_x___xx._x_x_x_x_xxx_x__xxx_xx_;

                                                                     colorPicker.Disposed += (disposedSender, disposedArgs) =>
                                                                                             {
                                                                                                 rowFrame.BackgroundColor = oldColor;
                                                                                                 return;
                                                                                             };

                                                                     colorPicker.Show();

                                                                     return;
                                                                 });

            return eventHandler;
        }

        private void BuildColorRows()
        {
            // The rows are rebuilt from nothing: a spacer, one row per key in
            // BrainSettings._xx_x____xx_xx__xx_xx_, and a closing spacer.
            ____xx__xx_x__xx_x_xxxx_._x_x_xx_xx___xx_xxxx___x(colorsBox);
            colorsBox.PackStart(new __x_x_xx_xxx_xx_xxxx__xx(2));

            int oddEven = 0;
            foreach (BrainSettingKey key in BrainSettings._xx_x____xx_xx__xx_xx_)
            {
                // Rows alternate between two background colours by index: rows 0, 2 and 4 get the
                // first, and rows 1, 3 and 5 get the second.
                HBox rowFrame = new HBox()
                                {
                                    BackgroundColor = oddEven % 2 == 0
                                                          ? __xxxxxxxxxxx_x___xx._x_xxxx_xxx__xxxx_x___xx
                                                          : __xxxxxxxxxxx_x___xx._x____x__xx_xx_x_x_x
                                };

                // Localization.GetText receives the EncryptText output followed by the key's enum
                // name, so each key has its own text entry.
                Label keyLabel =
                    new _x_xx___xxx___xx__xx_x(Localization.GetText(EncryptText("\u0002$57\r\u000E^4\u0011éãá´", "<7s_\u0097") + key.ToString(), 0, false))
                    {
                        WidthRequest = 255,
                        MarginLeft = 5
                    };

                rowFrame.PackStart(keyLabel);
                _xxx__xxxxxx__x_xx__x_xx colorBox = new _xxx__xxxxxx__x_xx__x_xx(
                                                        _____x______xx______xxxx.__x__xx___xx__xxxxx_x_x(
                                                            brainSettings.______xx_xx__x_x___x__x._x__x_____x_x_x__(key)),
                                                        6, 6, 8);

                colorBox.HeightRequest = 14;
                colorBox.WidthRequest = 12;

                // The swatch flag ______xx__x_xx_x_x_x___x is set only for the two background
                // colour keys, and only while the image box is On; every other swatch gets false.
                if (key == BrainSettingKey.BackgroundColor ||
                    key == BrainSettingKey.BackgroundGradientColor)
                {
                    if (backgroundImageCheckBox.State == CheckBoxState.On)
                    {
                        colorBox.______xx__x_xx_x_x_x___x = true;
                    }
                    else
                    {
                        colorBox.______xx__x_xx_x_x_x___x = false;
                    }
                }
                else
                {
                    colorBox.______xx__x_xx_x_x_x___x = false;
                }

                rowFrame.PackStart(colorBox);

                // The whole row reacts to clicks, and on macOS the swatch and label also get their
                // own handlers.
                rowFrame.ButtonReleased += CreateColorClickHandler(colorBox, key);

                if (Platform.IsMacOS)
                {
                    colorBox.ButtonReleased += CreateColorClickHandler(colorBox, key);
                    keyLabel.ButtonReleased += CreateColorClickHandler(colorBox, key);
                }

                colorsBox.PackStart(rowFrame);
                oddEven++;
            }

            colorsBox.PackStart(new __x_x_xx_xxx_xx_xxxx__xx(2));
        }

        /// <summary>
        /// Applies the same character transform as Encrypt: calc is the sum of the first four key
        /// characters, and character i is XOR-ed with (calc + 7 * i) % 255. BuildLayout and
        /// BuildColorRows pass its output to Localization.GetText.
        /// </summary>
        static string EncryptText(string message, string key)
        {
            char calc = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] d = message.ToCharArray();
            for (int i = 0; i < d.Length; ++i)
            {
                d[i] = (char)((d[i]) ^ ((calc + i * 7) % 255));
            }
            return new string(d);
        }

        /// <summary>
        /// A single static logger shared by every instance of the form and created together with
        /// the type.
        /// </summary>
        private static readonly ILogger Logger =
            LogManager.GetLogger(Encrypt("éencrypt-noteéd381f2f6", "ð«\u009B\u001B*\u00A0þ"));
    }
}
