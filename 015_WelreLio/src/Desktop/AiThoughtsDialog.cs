/*
 * Runs a popup dialog that asks an AI assistant to generate child thoughts for a target thought
 * and imports the reply into the brain. The constructor copies the saved generator settings into
 * fields, builds the widgets, wires events and then shows that state. Widget handlers keep the
 * fields current. GenerateAsync closes the dialog first, reports progress through the shared
 * progress service, sends the composed prompt and imports the outline reply under the target
 * thought, merging duplicates. It then opens a results dialog listing the created thought ids. The
 * static OpenInstance tracks the open dialog until it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio.Layout;
using Ixlerio.TextEditing;
using WelreLio.Client;
using WelreLio.Client.Views;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Import;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Graphs;
using WelreLio.Core.Results;
using WelreLio.Desktop.Controls;
using WelreLio.Sys.Globalization;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class AiThoughtsDialog : PopupDialog, CancellableDialog
    {
        /// <summary>
        /// Screen, view and anchor are kept only so they can be passed to the results dialog and
        /// used to place it.
        /// </summary>
        private Screen _screen;
        private PlexView _plexView;
        private ThoughtAnchor _anchor;
        /// <summary>
        /// Holds the last search popup opened from the parent button. ClosePicker disposes it, so
        /// the popup must have been opened first.
        /// </summary>
        private PickerPopup _parentPicker;
        private string _prompt;
        private AiAssistant _aiService;
        private Brain _brain;
        /// <summary>
        /// Dialog height before the prompt editor's content height is added; the editor's height
        /// handler adds its reported height to this value.
        /// </summary>
        private const int BaseHeight = 380;
        private string _fontFamily;
        private float _fontSize;
        /// <summary>
        /// Set only by RequestCancel.
        /// </summary>
        private bool _cancelRequested;
        /// <summary>
        /// Parent thought chosen in the search popup, or null. While it is non-null the
        /// include-children checkbox is disabled.
        /// </summary>
        private Thought _selectedParent;
        private bool _includeChildren;
        private OutputType _outputType;
        private float _creativity;
        private GenerationMode _generationMode;
        /// <summary>
        /// Comma-joined names of the target's children. It is filled only when the include-children
        /// box is ticked and is passed to the request builder.
        /// </summary>
        private string _childrenNames;
        /// <summary>
        /// Thought the generated thoughts are attached to. It is refreshed from the brain whenever
        /// a change event names its id.
        /// </summary>
        private Thought _targetThought;
        /// <summary>
        /// Display name of the chosen culture, used in the system prompt and the user prompt.
        /// </summary>
        private string _languageName;
        private VBox _rootBox;
        private Canvas _canvas;
        private HBox _parentButtonBox;
        private PromptEditor _promptEditor;
        private StyledButton _parentButton;
        private StyledCheckBox _includeChildrenCheckBox;
        private StyledLabel _creativityLabel;
        private StyledSlider _creativitySlider;
        private StyledComboBox _formatComboBox;
        private StyledComboBox _languageComboBox;
        private StyledButton _generateButton;
        private StyledButton _expandButton;

        /// <summary>
        /// True only when the brain grants write access to the target thought; generation returns
        /// at once without it.
        /// </summary>
        private bool CanEdit
        {
            get
            {
                return _brain.HasAccess(AccessLevel.Write, _targetThought.Id);
            }
        }

        /// <summary>
        /// Ids of the thoughts made by the import. They are handed to the results dialog.
        /// </summary>
        private List<Guid> _createdThoughtIds = new List<Guid>();

        /// <summary>
        /// The order matters. _targetThought must be set before the font size and before
        /// BuildLayout, which reads CanEdit. BuildLayout must create the widgets before HookEvents
        /// and ApplyState touch them. The font is 1.2 times the thought font size when the target
        /// is the active thought, so 12 becomes 14.4, and BuildLayout later raises it to at least
        /// 14.
        /// </summary>
        public AiThoughtsDialog(Screen screen, PlexView plexView, ThoughtAnchor anchor, Brain brain, AiGeneratorSettings settings) : base(anchor)
        {
            _screen = screen;
            _plexView = plexView;
            _anchor = anchor;
            _brain = brain;
            _prompt = settings.Prompt;
            _selectedParent = settings.Parent;
            _includeChildren = settings.IncludeChildren;
            _creativity = settings.Creativity;
            _outputType = settings.OutputType;
            _targetThought = settings.Thought;
            _languageName = settings.Language;
            EditorPreferences preferences = brain.Client.Preferences;
            _fontFamily = preferences.FontFamily;
            _fontSize = MainWindow.Instance.ThoughtFontSize * (_targetThought.Id == MainWindow.Instance.ActiveThoughtId ? 1.2f : 1f);
            CreateAiService();
            BuildLayout();
            HookEvents();
            ApplyState();
            UpdateSensitivity();
            OpenInstance = this;
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, because % binds tighter than ^. The seed
        /// is the sum of the key's first four characters, kept as a char. With a key starting
        /// "ABCD" the seed is 65+66+67+68 = 266, so character 0 is XORed with 11 and character 1
        /// with 18. Applying it twice with the same key returns the input. The key must have at
        /// least four characters.
        /// </summary>
        private static string Unscramble(string text, string key)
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
        /// The HTTP client comes from the container's client factory; the assistant is built once
        /// per dialog.
        /// </summary>
        private void CreateAiService()
        {
            _aiService = new AiAssistant(DesktopServices.OpenAiSettings, DesktopServices.Container.Resolve<IHttpClientFactory>().CreateClient());
        }

        private void OnHelpClicked(object sender, EventArgs e)
        {
            HelpLauncher.Open(Unscramble("ÄÇÎ±»õùò\u0086\u0099\u0093×hf !keY_X", "\nËw_\u009EÛfeN\u0018"), true);
        }

        /// <summary>
        /// Opens a thought search popup 300 wide, anchored to the parent button, with a header that
        /// carries an options menu. When the popup is disposed, focus goes back to the prompt
        /// editor.
        /// </summary>
        private void OnParentButtonClicked(object sender, EventArgs e)
        {
            Rectangle bounds = DesktopServices.Screens.GetBounds(_parentButton);
            bounds.Width = 300d;
            ThoughtSearchPopup popup = new ThoughtSearchPopup(_parentButton, bounds, this, _brain, CreatePopupHeader());
            _parentPicker = popup;
            _parentPicker.Disposed += (s, args) =>
            {
                _promptEditor.SetFocus();
            };
            popup.ItemChosen += OnParentThoughtChosen;
            // Keeps the two controls mutually exclusive: the parent button works only while
            // include-children is off, and the checkbox works only while no parent is chosen. The
            // same pair of lines is repeated in every handler that changes either state.
            _parentButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _selectedParent == null;
        }

        /// <summary>
        /// Separator rows are ignored, and nothing is chosen unless the event reports at least one
        /// click. A thought row with OpenInPlex activates that thought and returns with the picker
        /// still open. Otherwise a thought row becomes the parent and labels the button, and any
        /// clicked row closes the picker.
        /// </summary>
        private void OnParentThoughtChosen(object sender, ItemChosenEventArgs e)
        {
            if (e.Item is SearchSeparatorItem)
            {
                return;
            }
            if (e.Clicks > 0)
            {
                if (e.Item.Kind == SearchItemKind.Thought)
                {
                    if (e.OpenInPlex)
                    {
                        DesktopCommands.ActivateThought(e.Item.Entity.Id);
                        return;
                    }
                    _selectedParent = _brain.GetThought(e.Item.Entity.Id).Thought;
                    _parentButton.Label = _selectedParent.Name;
                }
                ClosePicker();
            }
            _parentButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _selectedParent == null;
        }

        private void ClosePicker()
        {
            _parentPicker.Dispose();
        }

        /// <summary>
        /// Header row for the search popup, coloured for the current theme, with a flat 24-pixel
        /// options button packed at the end.
        /// </summary>
        private Widget CreatePopupHeader()
        {
            HBox header = new HBox { Spacing = 5d, MinHeight = 24d };
            header.BackgroundColor = PlatformInfo.IsDarkTheme ? ThemeColors.DarkHeaderBackground : ThemeColors.LightHeaderBackground;
            IconButton optionsButton = new IconButton(Unscramble("\u00025\u0001)\0\u0018éé\u00A0ÑùÐÁÅ×Ïè\u0084¹º\u0085\u008C\u0083Ù½i`yzLMrBJ1#=t\0\u000B\u001B\u001F\u0012êø¼éÎÀ", ""), null)
            {
                MinWidth = 24d,
                MinHeight = 24d,
                Flat = true,
                TooltipText = Strings.Localize(Unscramble("@bsuO@\0tU\u0017\">-8\u000E\u00193\u001EììâöêÌÃÝþ¨©£¹ºÊ¦\u009D\u008BdIlbtKEAm/(\"!5\u0013", ""), 0, false)
            };
            optionsButton.Pressed += (s, e) =>
            {
                Menu menu = CreateOptionsMenu(optionsButton);
                // On Mac the button is held pressed while its menu is open and released when the
                // menu closes.
                if (PlatformInfo.IsMac)
                {
                    optionsButton.IsPressed = true;
                    menu.Closed += (sender, args) =>
                    {
                        optionsButton.IsPressed = false;
                    };
                }
            };
            header.PackEnd(optionsButton);
            return header;
        }

        /// <summary>
        /// The menu has a single item that clears the chosen parent; it is disabled when no parent
        /// is set. Clearing resets the button label, closes the picker and re-applies the mutual
        /// exclusion rule.
        /// </summary>
        private Menu CreateOptionsMenu(IconButton button)
        {
            Menu menu = DesktopCommands.CreateMenu();
            MenuItem clearParentItem = new MenuItem();
            clearParentItem.Label = Strings.Localize(Unscramble("´\u009E\u009Fjbs5c@d_Q0+;.&\r\u0001\u0013\u000FåÿûöÎãÇÔÐ¬\u00ADÿ\u009B³\u0083\u008C\u0086¸lde}gRy\\T7.8#", ""), 0, false);
            clearParentItem.Sensitive = _selectedParent != null;
            clearParentItem.Clicked += (s, e) =>
            {
                _selectedParent = null;
                _parentButton.Label = Strings.Localize(Unscramble("", ""), 0, false);
                ClosePicker();
                _parentButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
                _includeChildrenCheckBox.Sensitive = _selectedParent == null;
            };
            menu.Items.Add(clearParentItem);
            WidgetHelper.ShowBelow(menu, button);
            return menu;
        }

        private void OnPromptChanged(object sender, TextChangedEventArgs e)
        {
            _prompt = _promptEditor.Text;
        }

        /// <summary>
        /// Child names are read only when the box becomes ticked. Unticking keeps the old names,
        /// but the include flag then stops them from being used.
        /// </summary>
        private void OnIncludeChildrenClicked(object sender, EventArgs e)
        {
            _includeChildren = _includeChildrenCheckBox.Active;
            if (_includeChildren)
            {
                _childrenNames = GetChildrenNames();
            }
            _parentButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _selectedParent == null;
        }

        /// <summary>
        /// Snaps the slider to multiples of 5 using Math.Round's default to-even rounding: 37 gives
        /// 35, 38 gives 40, and 12.5 gives 10. If the assignment raises ValueChanged again, the
        /// second call finds the value already rounded and stops there. The label then shows the
        /// snapped value.
        /// </summary>
        private void OnCreativityChanged(object sender, EventArgs e)
        {
            int step = 5;
            double rounded = Math.Round(_creativitySlider.Value / step) * step;
            if (_creativitySlider.Value != rounded)
            {
                _creativitySlider.Value = rounded;
            }
            _creativity = (float)_creativitySlider.Value;
            _creativityLabel.Text = string.Concat(Strings.Localize(Unscramble("", "}äsGG\u009D¦\u0088-¨Ò\u009Eû"), 0, false), Unscramble("¦\u0083", "Ù÷íÜ?\u000C\u008B"), $"{_creativity}", Unscramble("k", "çA¡\u0083\u0016£"));
        }

        /// <summary>
        /// The field changes only when the combo's selected text parses as an OutputType name;
        /// otherwise the previous output type is kept.
        /// </summary>
        private void OnFormatChanged(object sender, EventArgs e)
        {
            OutputType outputType;
            if (Enum.TryParse<OutputType>(_formatComboBox.SelectedText, out outputType))
            {
                _outputType = outputType;
                Log.Debug(LogMessage.Format(Unscramble("¤¥Ó½ggue\u007FQE\\Ta% 28D\u0018\u0017\r\u00A0óá¯¼", "¬\u000B;ò\u009B") + _outputType.ToString()));
            }
        }

        /// <summary>
        /// The combo lists SupportedLanguages without the neutral entry, so one is added to map a
        /// combo index back to the list. This offset, and the minus one in BuildLayout, line up
        /// only when the neutral language is the first entry.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            _languageName = _languageComboBox.SelectedText;
            DesktopServices.AiPreferences.Language = Strings.SupportedLanguages[_languageComboBox.SelectedIndex + 1];
        }

        /// <summary>
        /// Both buttons store the mode in _generationMode before generating, because GenerateAsync
        /// reads the field, not only its parameter, when it builds the prompts.
        /// </summary>
        private async void OnGenerateClicked(object sender, EventArgs e)
        {
            _generationMode = GenerationMode.NewThoughts;
            await GenerateAsync(_generationMode);
        }

        private async void OnExpandClicked(object sender, EventArgs e)
        {
            _generationMode = GenerationMode.MoreThoughts;
            await GenerateAsync(_generationMode);
        }

        /// <summary>
        /// The dialog is disposed before the request, so progress and results are shown elsewhere.
        /// Disposing also unsubscribes the thought-change handler. A new CancellationTokenSource is
        /// published as DesktopCommands.CurrentOperation so other code can cancel it, and the
        /// finally block always clears it. Any exception, including cancellation, goes to
        /// HandleFailure and returns. ReportSuccess runs only when the try block completes.
        /// </summary>
        private async Task GenerateAsync(GenerationMode mode)
        {
            if (!CanEdit)
            {
                return;
            }
            ProgressStatus status = CreateProgressStatus(mode);
            Dispose();
            DesktopCommands.CurrentOperation = new CancellationTokenSource();
            CancellationTokenSource operation = DesktopCommands.CurrentOperation;
            CancellationTokenSource progressCancellation = new CancellationTokenSource();
            try
            {
                string systemPrompt = _aiService.BuildSystemPrompt(_generationMode, _languageName);
                string request = _aiService.BuildRequest(_generationMode, _prompt, _outputType, _selectedParent, _includeChildren, _childrenNames);
                string instructions = _aiService.GetInstructions(_generationMode);
                string userPrompt = _aiService.ComposePrompt(_generationMode, instructions, request, _prompt, _languageName);
                // The 0–100 creativity becomes a 0–1 temperature, so 35 becomes 0.35.
                float temperature = _creativity / 100f;
                // GPT-4o maps to the OpenAI library's model constant; any other preference is
                // named by the assistant.
                string model = DesktopServices.AiPreferences.Model == AiModel.Gpt4o ? OpenAI.ObjectModels.Models.Gpt_4o : _aiService.GetModelName(DesktopServices.AiPreferences.Model);
                status = UpdateStatus(status, null, 10, null);
                // Fire-and-forget animation that creeps the bar from 10 to 90 percent over about
                // 50 seconds. It stops early when progressCancellation is cancelled after the
                // reply arrives, or when the operation is cancelled.
                _ = AnimateProgressAsync(status, progressCancellation.Token, operation.Token, 10d, 90d, TimeSpan.FromSeconds(50d));
                operation.Token.ThrowIfCancellationRequested();
                string response = await _aiService.CompleteAsync(systemPrompt, userPrompt, temperature, model, operation.Token);
                // An empty or whitespace reply is treated as a failure, so the import never runs
                // on it.
                if (string.IsNullOrWhiteSpace(response))
                {
                    Log.Error(LogMessage.Format(Unscramble("6\u000E\u0001\tïéýð¼ÅØÞÕ\u009F\u0089½±µ£\u00A0Ð\u0080\u009Fu-znNE\u0010XLe)>*\u0015\u0011A", "")));
                    throw new Exception(Unscramble("¹\u0097\u008Aqgaex\u0004M@V-g\u0001%9\r+8X\u0008çþ´õ×ÅÜ\u0097Ñ·ì¶·\u0091\u009C\u0096Ø", ""));
                }
                Log.Debug(LogMessage.Format(Unscramble("¢\u0092\u008DvbzhG\tVEQ(l\u001C*\u0004\u0006.?G¤", "×yUJ\u00045ÈÇh") + response));
                operation.Token.ThrowIfCancellationRequested();
                progressCancellation.Cancel();
                status = UpdateStatus(status, Strings.Localize(Unscramble("¸mj~vG\to\\h+%$?7\u0012*\u0011\u0015çûñã÷ÊÂ÷Ó\u00A0¤\u00A0±ó¢\u0082\u009C\u0090r`fxzgD\\O%5=<3\r", "»\u009FÙÇØú\\½¸¶"), 0, false), 90, null);
                // When a new-thoughts request uses the target's own name as its prompt, the import
                // drops the outline's first line, which would otherwise repeat the target.
                bool promptIsThoughtName = mode == GenerationMode.NewThoughts && _prompt == _targetThought.Name;
                operation.Token.ThrowIfCancellationRequested();
                await ImportResponseAsync(response, _targetThought.Id, _generationMode, promptIsThoughtName);
                // The settings used are saved for the next dialog, and the results dialog receives
                // the accumulated created ids.
                DesktopServices.LastAiSettings = new AiGeneratorSettings(_prompt, _selectedParent, _includeChildren, _creativity, _outputType, _targetThought, _languageName);
                AiResultsDialog resultsDialog = new AiResultsDialog(_screen, _plexView, _anchor, _brain, _createdThoughtIds, DesktopServices.LastAiSettings);
                resultsDialog.PlaceNear(_anchor);
                resultsDialog.Show();
            }
            catch (Exception ex)
            {
                HandleFailure(ex, status, progressCancellation);
                return;
            }
            finally
            {
                DesktopCommands.CurrentOperation = null;
            }
            ReportSuccess(mode, status);
        }

        /// <summary>
        /// The status is created with spinner display, then switched to a progress bar at 1 percent
        /// and reported at once.
        /// </summary>
        private ProgressStatus CreateProgressStatus(GenerationMode mode)
        {
            ProgressStatus status = ProgressStatus.Create(mode == GenerationMode.NewThoughts
                ? Strings.Localize(Unscramble("\u0080¢³µ\u008F\u0080À´\u0095Pc}lGOZrY-/#9+\u000F\u0002\u001A?ëèüøù\u008BëÖÔ¤º®¢´\u008A\u008C¦\u0091n}h~iw_@L#3;'9", ""), 0, false) + Unscramble("DI", "8Ãôsì") + _targetThought.Name + Unscramble("I\\W®", "")
                : Strings.Localize(Unscramble("", ""), 0, false) + Unscramble("\u0015\u001E", "%[ÝÖ\u0084alè\u0003") + _targetThought.Name + Unscramble("Y¬§¾", "îÔ\n\u00ADÓz\u0018"),
                ProgressStatus.Phase.Running, StatusDisplay.Spinner);
            status.Percent = 1;
            status.Display = StatusDisplay.ProgressBar;
            DesktopServices.Progress.Report(status);
            return status;
        }

        /// <summary>
        /// Null or whitespace text, a null percent or a null phase leaves that property as it was.
        /// Every call reports the status again, even when nothing changed.
        /// </summary>
        private ProgressStatus UpdateStatus(ProgressStatus status, string text = null, int? percent = null, ProgressStatus.Phase? phase = null)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                status.Text = text;
            }
            if (percent.HasValue)
            {
                status.Percent = percent.Value;
            }
            if (phase.HasValue)
            {
                status.State = phase.Value;
            }
            DesktopServices.Progress.Report(status);
            return status;
        }

        /// <summary>
        /// Marks the running status finished at 100 percent, then reports a separate text notice
        /// naming the target thought.
        /// </summary>
        private void ReportSuccess(GenerationMode mode, ProgressStatus status)
        {
            string message = mode == GenerationMode.NewThoughts
                ? Strings.Localize(Unscramble("LfwqKL\u001Cx)\u0013&:)\u0004\u0002\u0005?\u001AèèæúÖÀßÙú¬\u00AD¿µ\u0086Æ«\u0099\u0093`KvtDZNBT*,\u00061\u000F\u0012\t\u001D\u0008ÐþãíüÒØÆÞ", ""), 0, false) + Unscramble("\u008B\u0090", "Ñ%ý¶i\u000CYÎ×") + _targetThought.Name + Unscramble("ãæ", "")
                : Strings.Localize(Unscramble("", "O7ÕC\u0088"), 0, false) + Unscramble("\u0097\u009C", ";×ÚÉÙ¢Á0¿¼\u008AÒ\u0003\u0007O") + _targetThought.Name + Unscramble("L[", "?ªs\u0011{ùjù:9C");
            UpdateStatus(status, null, 100, ProgressStatus.Phase.Finished);
            ProgressStatus notice = ProgressStatus.Create(message, ProgressStatus.Phase.Notice, StatusDisplay.Text);
            DesktopServices.Progress.Report(notice);
        }

        /// <summary>
        /// The progress animation is stopped first. Both branches finish the running status without
        /// changing its percent, then post a notice. Cancellation gets a fixed notice, and any
        /// other exception gets a notice followed by its message.
        /// </summary>
        private void HandleFailure(Exception exception, ProgressStatus status, CancellationTokenSource progressCancellation)
        {
            progressCancellation.Cancel();
            if (exception is OperationCanceledException)
            {
                UpdateStatus(status, null, null, ProgressStatus.Phase.Finished);
                ProgressStatus cancelNotice = ProgressStatus.Create(Strings.Localize(Unscramble("ôÞß©£´ô\u00A0\u0081»\u009E\u0092pk{nfMASO%?;6\u000E#\u0007\u0014\u0010ìí¿ÛþÈÎÑ×®¬´", "á:'m^FÍc\tØ\u0085"), 0, false), ProgressStatus.Phase.Notice, StatusDisplay.Text);
                DesktopServices.Progress.Report(cancelNotice);
                return;
            }
            UpdateStatus(status, null, null, ProgressStatus.Phase.Finished);
            ProgressStatus errorNotice = ProgressStatus.Create(Strings.Localize(Unscramble("", "p\u008C\u0085Oî)P"), 0, false) + Unscramble("ýÄ", "") + exception.Message, ProgressStatus.Phase.Notice, StatusDisplay.Text);
            DesktopServices.Progress.Report(errorNotice);
        }

        /// <summary>
        /// Each step waits duration / (endPercent - startPercent) and adds one percent. With 50
        /// seconds from 10 to 90 that is 0.625 seconds per step. The loop stops at endPercent or
        /// when either token is cancelled; the second check stops a step from overshooting after
        /// the delay.
        /// </summary>
        private async Task AnimateProgressAsync(ProgressStatus status, CancellationToken progressToken, CancellationToken operationToken, double startPercent, double endPercent, TimeSpan duration)
        {
            while (!progressToken.IsCancellationRequested && !operationToken.IsCancellationRequested && status.Percent < endPercent)
            {
                await Task.Delay(TimeSpan.FromSeconds(duration.TotalSeconds / (endPercent - startPercent)));
                if (status.Percent < endPercent)
                {
                    status.Percent += 1;
                    DesktopServices.Progress.Report(status);
                }
            }
        }

        /// <summary>
        /// In more-thoughts mode the reply is first normalized as a list. A reply that is not
        /// recognised as an outline is only logged, so GenerateAsync still goes on and opens the
        /// results dialog.
        /// </summary>
        private async Task ImportResponseAsync(string response, Guid thoughtId, GenerationMode mode, bool promptIsThoughtName)
        {
            if (mode == GenerationMode.MoreThoughts)
            {
                response = _aiService.NormalizeList(response);
            }
            if (OutlineImporter.IsOutline(response))
            {
                await ImportAsync(response, thoughtId, promptIsThoughtName, mode);
            }
            else
            {
                Log.Error(LogMessage.Format(Unscramble("\u0098\u0083\u0083\u0091\u0089b~t|?RHLOb&%#2\u000C\u0002\u0016Zöéü¶ðÅÇÔÖ²ª«±ò", "ôG1ró4êA\"Ð\u009B")));
            }
        }

        /// <summary>
        /// The outline is written to a GUID-named file in the temp folder because the import
        /// service reads a file path. Every path shown deletes the file, whether the import fails,
        /// duplicate resolution fails or it succeeds.
        /// </summary>
        private async Task ImportAsync(string text, Guid parentId, bool promptIsThoughtName, GenerationMode mode)
        {
            string tempFolder = DesktopServices.Paths.GetTempFolder();
            string fileName = Guid.NewGuid().ToString();
            string filePath = Path.Combine(tempFolder, fileName) + Unscramble("", "\u0092Üt\u0003");
            if (promptIsThoughtName)
            {
                text = _aiService.RemoveFirstLine(text);
                text = _aiService.Unindent(text);
            }
            // In more-thoughts mode, lines that exactly match an existing child's name are
            // dropped. For example, lines A, B, C with an existing child B leave A and C. Except
            // also removes repeated lines, and it compares whole lines, including any indentation
            // or carriage return. The text is rebuilt only when the line count changed.
            if (mode == GenerationMode.MoreThoughts && _brain.Loaded.Thoughts.Count > 0)
            {
                List<string> lines = text.Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
                ChildrenResult children = _brain.GetChildren(parentId, false, false);
                if (children.IsSuccess())
                {
                    List<string> existingNames = children.Data.Thoughts.Select(child => child.Name).ToList();
                    List<string> newLines = lines.Except(existingNames).ToList();
                    if (newLines.Count != lines.Count)
                    {
                        text = string.Join('\n', newLines);
                    }
                }
            }
            await File.WriteAllTextAsync(filePath, text);
            Guid batchId = Guid.NewGuid();
            Guid importId = Guid.NewGuid();
            // Imports under parentId using the brain's default thought type, tagged with fresh
            // import and batch ids. Those ids are then used to fetch the imported graph.
            ImportResult importResult = DesktopServices.Container.Resolve<IThoughtImportService>().Import(new OutlineImporter(_brain, false), filePath, importId, _brain.Settings.DefaultThoughtTypeId, true, batchId, parentId, null, message => { });
            if (!importResult.Succeeded)
            {
                Log.Error(LogMessage.Format(Unscramble("ØÍÇÆÒÌ¶¥¼´Á\u008E\u008E\u009F\u0091`h):", "`_´'eC\u000CX") + importResult.ErrorMessage));
                File.Delete(filePath);
                throw new Exception(Unscramble("bGA@X68;6\u000EG\u0008\u0014\u0015ïïõ¢¿", "") + importResult.ErrorMessage);
            }
            ThoughtGraph graph = _brain.GetImportedGraph(importId, batchId);
            Result<LinkResult> linkResult = _brain.LinkGraph(parentId, graph, true, false);
            // Every duplicate the link step reports is set to Merge and logged with its id and
            // name, and then the graph is resolved. The graph variable takes the resolved item
            // before the failure check.
            if (linkResult.Item.HasDuplicates)
            {
                DuplicateResolution resolution = new DuplicateResolution();
                Log.Warn(LogMessage.Format(Unscramble("\u001E\u0005\t\u000B\u0007\u001D÷ïõ¸ðÓÙØÒ¬¬ð´±\u008B\u0098\u0092\u0093lz0tqKJ_S\"<<l", "")));
                Result<ThoughtGraph> resolved;
                foreach (KeyValuePair<Guid, string> duplicate in linkResult.Item.Duplicates)
                {
                    resolution.Actions.Add(duplicate.Key, DuplicateAction.Merge);
                    Log.Warn(LogMessage.Format(string.Concat($"{duplicate.Key}", Unscramble("bdp", "lúìíö\t"), duplicate.Value)));
                }
                resolved = _brain.ResolveDuplicates(linkResult.Item.Graph, resolution, true);
                graph = resolved.Item;
                if (resolved.IsFailure())
                {
                    Log.Error(LogMessage.Format(string.Concat(Unscramble("", "Õ²Ù\u0095ío\u0003"), $"{resolved.Errors}")));
                    File.Delete(filePath);
                    throw new Exception(Unscramble("", "!ÜÍ\u001FÈ'Èf.l ") + resolved.Errors.FirstOrDefault());
                }
                Log.Info(LogMessage.Format(Unscramble("mZR%&8;+F\u001F\u0011\u0008íååã÷ÊÂ\u0093Í\u00A0»ï¥¨\u0087\u0088\u0097\u008Arnzz3", "")));
            }
            // Only thoughts in the final graph, after linking and any merge, are recorded as
            // created.
            TrackCreatedThoughts(graph.Thoughts.ToList());
            File.Delete(filePath);
        }

        private void TrackCreatedThoughts(List<Thought> thoughts)
        {
            foreach (Thought thought in thoughts)
            {
                _createdThoughtIds.Add(thought.Id);
            }
        }

        /// <summary>
        /// Lists the direct children of the target thought and joins their names with a fixed
        /// separator. A failed lookup is logged together with the thought id and the first error.
        /// </summary>
        private string GetChildrenNames()
        {
            List<string> names = new List<string>();
            ChildrenResult children = _brain.GetChildren(_targetThought.Id, false, false);
            if (!children.IsSuccess())
            {
                Log.Error(LogMessage.Format(string.Concat(Unscramble("÷Ô·¥´÷°\u008A\u0098Ó\u009Dg}0cvJYTR5h($<\u0014\u0003R\u001Fïõ®ÁôÌßÖÐËæ", "Gy|wp¢¥~\u001C\u0093"), $"{_targetThought.Id}", Unscramble("\u0090\u0091", ""), children.Errors.FirstOrDefault())));
            }
            foreach (Thought child in children.Data.Thoughts)
            {
                names.Add(child.Name);
            }
            return string.Join(Unscramble("sF", ""), names);
        }

        /// <summary>
        /// The editor is limited to 1024 characters. When its content height changes, the dialog,
        /// the canvas and the root box all grow to BaseHeight plus that height, so 60 gives 440.
        /// The root box is also re-laid on the canvas.
        /// </summary>
        private void HookEvents()
        {
            _promptEditor.KeyReleased += (s, e) => { };
            _promptEditor.SetMaxLength(1024);
            _promptEditor.KeyPressed += (s, e) => { };
            _promptEditor.ContentHeightChanged += (s, args) =>
            {
                Height = BaseHeight + args.Height;
                _canvas.HeightRequest = BaseHeight + args.Height;
                WidgetHelper.SetChildBounds(_canvas, _rootBox, new Rectangle(0d, 0d, Width, Height));
                _rootBox.HeightRequest = BaseHeight + args.Height;
            };
            _brain.Client.ThoughtsChanged += OnThoughtsChanged;
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Re-enables every control. Only the parent button and the checkbox depend on state, under
        /// the mutual exclusion rule.
        /// </summary>
        private void UpdateSensitivity()
        {
            _promptEditor.Sensitive = true;
            _parentButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _selectedParent == null;
            _creativitySlider.Sensitive = true;
            _formatComboBox.Sensitive = true;
            _generateButton.Sensitive = true;
            _expandButton.Sensitive = true;
        }

        public void RequestCancel()
        {
            _cancelRequested = true;
        }

        /// <summary>
        /// Pushes the fields into the widgets. It runs again after each change to the target
        /// thought. The format items are added only when the list is empty, so re-running does not
        /// duplicate them. Index 0 is used for List and index 1 for any other output type.
        /// </summary>
        private void ApplyState()
        {
            _promptEditor.Text = _prompt;
            _promptEditor.MoveCaretToEnd();
            _parentButton.Label = _selectedParent != null
                ? _selectedParent.Name
                : Strings.Localize(Unscramble("±\u0095eg}~\u000EfGaT,?60+!\u0008\u001A\u001EðèäþñËèÚÛ\u00AD§¨ø\u008E\u0081\u009F±\u0096o|jnipC]L'/:", "\u0001ýüù5áüÚ\u00AD\u0001*{z\"\u0004Ë"), 0, false);
            _includeChildrenCheckBox.State = _includeChildren ? CheckBoxState.On : CheckBoxState.Off;
            _creativityLabel.Text = string.Concat(Strings.Localize(Unscramble("", "M¬Z\n\u0096dR,\u0014»"), 0, false), Unscramble("¿¬", "\u000B%\rH3¨L¿\u0003"), $"{(int)_creativity}", Unscramble("\\", ""));
            _creativitySlider.Value = _creativity;
            if (_formatComboBox.Items.Count == 0)
            {
                _formatComboBox.Items.Add(Strings.Localize(Unscramble("MyvrJK\u001D{(\u001C'9(\u0003\u0003\u0006>åéëçý×ÃÞÖû¯¬¸´\u0085Ç³\u0096\u008Acj{iKLC", ""), 0, false));
                _formatComboBox.Items.Add(Strings.Localize(Unscramble("ZLM_U&f\u000E?\t\u000C\u0004\u0007\u001EèóÉðòÆØÐÌÖ©£\u0090²\u0083\u0085\u009F\u0090ÐJdgo", "1Î/î\u0097Ù{²¡«èf"), 0, false));
            }
            _formatComboBox.SelectedIndex = _outputType != OutputType.List ? 1 : 0;
        }

        /// <summary>
        /// Clears the static instance and the main window's open-dialog slot so both stop pointing
        /// at the closed dialog.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            OpenInstance = null;
            if (MainWindow.Instance != null)
            {
                MainWindow.Instance.SetOpenDialog(null);
            }
        }

        /// <summary>
        /// ThoughtChange is compared with its default value to tell whether any change names the
        /// target. If the target was deleted, or is now forgotten while forgotten thoughts are
        /// hidden, the dialog closes. Otherwise the fields are pushed back into the widgets on the
        /// UI thread.
        /// </summary>
        private void OnThoughtsChanged(object sender, ThoughtsChangedEventArgs e)
        {
            ThoughtChange change = e.Changes.Thoughts.FirstOrDefault(c => c.ThoughtId == _targetThought.Id);
            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
            {
                if (change.IsDeleted)
                {
                    Dispose();
                    return;
                }
                ThoughtResult result = _brain.GetThought(_targetThought.Id);
                _targetThought = result.Thought;
                if (_targetThought.ForgottenDateTime.HasValue && !_brain.ShowForgotten)
                {
                    Dispose();
                    return;
                }
                Application.Invoke(() =>
                {
                    ApplyState();
                }, true);
            }
        }

        /// <summary>
        /// Auto-close is blocked while the language drop-down is open, so choosing a language does
        /// not dismiss the dialog.
        /// </summary>
        public override bool CanAutoClose
        {
            get
            {
                return _languageComboBox == null || !_languageComboBox.IsDropDownOpen;
            }
        }

        /// <summary>
        /// Unsubscribing here stops the brain client from calling into a dialog that has been
        /// disposed. This includes the self-dispose at the start of generation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _brain.Client.ThoughtsChanged -= OnThoughtsChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 450-wide column of title, prompt editor, parent button, include-children
        /// checkbox, creativity slider, format and language combos and two generate buttons. The
        /// column sits on a canvas, with a help button overlaid near the top-right corner.
        /// </summary>
        private void BuildLayout()
        {
            Width = 450d;
            Height = BaseHeight;
            _rootBox = new VBox { Margin = new WidgetSpacing(0d, 0d, 0d, 0d), Spacing = 0d };
            VBox content = new VBox { Margin = new WidgetSpacing(20d, 20d, 20d, 20d), Spacing = PlatformInfo.IsMac ? 15 : 13 };

            StyledLabel titleLabel = new StyledLabel(Strings.Localize(UnscrambleText("@bsuO@\0tU\u0017\">-8\u000E\u00193\u001EììâöêÌÃÝþ¨©£¹ºÊ¿\u009D\u0089hkAwpA", "/Ö+Ò\u00879"), 0, false) + UnscrambleText("ñ", "XêµÒ")) { TextAlignment = Alignment.Center };
            titleLabel.Font = titleLabel.Font.WithSize(18d).WithWeight(FontWeight.Medium);
            HBox titleBox = new HBox();
            titleBox.PackStart(titleLabel, true);
            content.PackStart(titleBox);

            _promptEditor = new PromptEditor(TextEditorMode.MultiLine, true, !CanEdit, true);
            _promptEditor.Options.VerticalScroll = ScrollPolicy.Automatic;
            _promptEditor.Placeholder = Strings.Localize(UnscrambleText("ïÛØ¬¨©û\u009D\u008A¾\u0099\u0097u`fa[FDTJ^2$;5&\0\u0011\u001B\u0011â¢ÇõÑÁÌøÜ©®\u0082µ\u0081\u0084\u008B\u009D\u0093howktBVA", "\"\u0092Ñ%Ó¯ôà"), 0, false);
            _promptEditor.TooltipText = Strings.Localize(UnscrambleText("GcptpA\u0003uR\u0016!?\"9\r\u00184\u001Fïíý÷éÍÄÜý©¦¢º»Í¾\u009E\u0088id@tqF~^WS2$$", ""), 0, false);
            _promptEditor.TextChanged += OnPromptChanged;
            // The editor font is never smaller than 14, whatever size the constructor derived.
            _fontSize = Math.Max(14f, _fontSize);
            Font editorFont = Font.FromName(_fontFamily).WithSize(_fontSize);
            _promptEditor.Font = editorFont;
            content.PackStart(_promptEditor);

            _parentButton = new StyledButton(Strings.Localize(UnscrambleText("¾kh|xy\u000BmZn)':15\u0010,\u0017\u0017åõïáõÌÄõÑÞª¢³õ±\u008C\u0084´\u0091hyqcV}XXK\"$'", ""), 0, false)) { HeightRequest = 30d, WidthRequest = 200d };
            _parentButton.TooltipText = Strings.Localize(UnscrambleText("\u00173\0\u0004\0\u0011SÅâÆñÏÒÉÝÈ\u0084¯¿½\u00AD\u0087\u0099\u009D\u0094mNxysIJ\u001Ah'=\u001380\u0011\t\u000B\u000EÕààãúÌßæÖ¯«º¼¬", ""), 0, false);
            _parentButton.Clicked += OnParentButtonClicked;
            _parentButtonBox = new HBox();
            _parentButtonBox.HorizontalPlacement = WidgetPlacement.Center;
            _parentButtonBox.PackStart(_parentButton, false);
            content.PackStart(_parentButtonBox, false);

            _includeChildrenCheckBox = new StyledCheckBox(Strings.Localize(UnscrambleText("", "mv«KI?ÛOê"), 0, false));
            _includeChildrenCheckBox.TooltipText = Strings.Localize(UnscrambleText("lFWQ+,|\u0018\t3\u0006\u001A\täâåßúÈÈÆÚ¶\u00A0¿¹\u009A\u008C\u008D\u009F\u0095e'Ed{fDZV%:*8\u001B\u000B\u00191\u0016îóëíè÷ÅÞÔË¯½", ""), 0, false);
            _includeChildrenCheckBox.Clicked += OnIncludeChildrenClicked;
            HBox checkBoxRow = new HBox();
            Widget leftSpacer = new Label("") { WidthRequest = 10d };
            Widget rightSpacer = new Label("") { WidthRequest = 10d };
            checkBoxRow.PackStart(leftSpacer, true);
            checkBoxRow.PackStart(_includeChildrenCheckBox, false);
            checkBoxRow.PackStart(rightSpacer, true);
            content.PackStart(checkBoxRow);

            VBox creativityBox = new VBox { Spacing = 5d };
            _creativityLabel = new StyledLabel(string.Concat(Strings.Localize(UnscrambleText("ÃçôðÌÍ\u009FùÖ\u0092¥»®\u0085\u0081\u0084°\u009BhhfzV@_Yz,-?5\u0006F,\u0004\u0018åÿûïÉÓ×", ""), 0, false), UnscrambleText("\u0007d", "Ù\"oÑ\u0082X"), $"{_creativity}", UnscrambleText("s", "²9ê\u007FV\u0083ç"))) { TextAlignment = Alignment.Center };
            _creativityLabel.Font = _creativityLabel.Font.WithSize(14d);
            HBox creativityLabelRow = new HBox();
            creativityLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            creativityLabelRow.PackStart(_creativityLabel, true);
            creativityBox.PackStart(creativityLabelRow, true);
            // The slider's range of 0 to 100 matches the division by 100 that turns creativity
            // into a temperature.
            _creativitySlider = new StyledSlider
            {
                MinimumValue = 0d,
                Value = _creativity,
                MaximumValue = 100d,
                WidthRequest = 200d
            };
            _creativitySlider.TooltipText = Strings.Localize(UnscrambleText("\u0080¢³µ\u008F\u0080À´\u0095Pc}lGOZrY-/#9+\u000F\u0002\u001A?ëèüøù\u008BïÁß\u00A0¼¦\u00A0´\u0090\u0092¦\u0096nd{\u007Fm", "³ÇÇ\u0081Fj"), 0, false);
            _creativitySlider.ValueChanged += OnCreativityChanged;
            HBox sliderRow = new HBox();
            sliderRow.HorizontalPlacement = WidgetPlacement.Center;
            sliderRow.PackStart(_creativitySlider, false);
            creativityBox.PackStart(sliderRow, false);
            content.PackStart(creativityBox, false);

            HBox formatRow = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            StyledLabel formatLabel = new StyledLabel(Strings.Localize(UnscrambleText("", ""), 0, false) + UnscrambleText("ð", ""));
            formatLabel.MarginBottom = PlatformInfo.IsMac ? 0 : 5;
            formatRow.PackStart(formatLabel, false);
            _formatComboBox = new StyledComboBox { WidthRequest = 100d };
            _formatComboBox.TooltipText = Strings.Localize(UnscrambleText("j\\]/%6v\u001E\u000F9\u001C\u0014÷îøãÙÀÂÖÈ\u00A0¼¦¹³\u00A0\u0082\u0093\u0095no!U|PNUV2.+&\u0010\n\u0019\u0005,\u0010éáàòÒ", ""), 0, false);
            _formatComboBox.SelectionChanged += OnFormatChanged;
            if (!PlatformInfo.IsMac)
            {
                _formatComboBox.WidthRequest = 120d;
            }
            formatRow.PackStart(_formatComboBox, false);
            content.PackStart(formatRow, false);

            HBox languageRow = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            _languageComboBox = new StyledComboBox();
            _languageComboBox.WidthRequest = 200d;
            foreach (string languageCode in Strings.SupportedLanguages.Where(code => code != Strings.NeutralLanguage))
            {
                _languageComboBox.Items.Add(new CultureInfo(languageCode).DisplayName);
            }
            // Chooses the supported language that best matches the saved AI language, or the UI
            // language when none is saved, with a fixed fallback code. The combo index is then set
            // from that language's position minus one.
            string language = LanguageHelper.FindBestMatch(DesktopServices.AiPreferences.Language ?? DesktopServices.AiPreferences.UiLanguage, Strings.SupportedLanguages, UnscrambleText("FD\u001Cml", ""));
            _languageComboBox.SelectedIndex = Strings.SupportedLanguages.IndexOf(language) - 1;
            _languageName = new CultureInfo(language).DisplayName;
            _languageComboBox.SelectionChanged += OnLanguageChanged;
            languageRow.PackStart(_languageComboBox);
            content.PackStart(languageRow, false);

            _generateButton = new StyledButton(Strings.Localize(UnscrambleText("\u0080¢³µ\u008F\u0080À´\u0095Pc}lGOZrY-/#9+\u000F\u0002\u001A?ëèüøù\u008BëÖÔ¤º®¢¸°\u0083\u009D\u008Cf`{EiV^QM55+", "OÐF^}t\u0091\u0087l*"), 0, false)) { HeightRequest = 30d, WidthRequest = 300d };
            _generateButton.TooltipText = Strings.Localize(UnscrambleText("", "1ñ4\u0016ÃÐX"), 0, false);
            _generateButton.Clicked += OnGenerateClicked;
            HBox generateRow = new HBox();
            generateRow.HorizontalPlacement = WidgetPlacement.Center;
            generateRow.PackStart(_generateButton, false);
            content.PackStart(generateRow, false);

            _expandButton = new StyledButton(Strings.Localize(UnscrambleText("", "6\u0087ÊF\u0012`:\\Ö©\u00013&"), 0, false)) { HeightRequest = 30d, WidthRequest = 300d };
            _expandButton.TooltipText = Strings.Localize(UnscrambleText("àÂÓÕ¯\u00A0à\u0094µ·\u0082\u009E\u008DgozRyMOCYK/\":\u001F\u000B\u0008\u001C\u0018\u0019«ËöôÄÚÎÂØ\u0087£»µ\u0084³\u0086\u009A\u0089ccfjtHAYH*:", "Î¨\u001C\u0011TW\nQ"), 0, false);
            _expandButton.Clicked += OnExpandClicked;
            HBox expandRow = new HBox();
            expandRow.HorizontalPlacement = WidgetPlacement.Center;
            expandRow.PackStart(_expandButton, false);
            content.PackStart(expandRow, false);

            _rootBox.PackStart(content, false);
            _canvas = new Canvas();
            _canvas.AddChild(_rootBox, new Rectangle(0d, 0d, Width, Height));
            StyledButton helpButton = new StyledButton(UnscrambleText("òæÀ", "\u0099÷\"\u001F"));
            helpButton.TooltipText = Strings.Localize(UnscrambleText("ëßÜ¨¤µ÷¡\u008Eº\u009D\u0093qlzmgB@PN\">871\"\u0004\u0015\u0017íî¾ßûÉÜ", "ºj^,Ì"), 0, false);
            helpButton.Clicked += OnHelpClicked;
            // The help button sits 30 pixels from the right edge on Mac and 50 elsewhere, 8 pixels
            // from the top of the canvas.
            double helpButtonX = PlatformInfo.IsMac ? Width - 30d : Width - 50d;
            _canvas.AddChild(helpButton, helpButtonX, 8d);
            Content = _canvas;
        }

        /// <summary>
        /// Focus goes to the prompt only when it is sensitive.
        /// </summary>
        protected override void FocusContent()
        {
            if (_promptEditor.Sensitive)
            {
                _promptEditor.SetFocus();
            }
        }

        /// <summary>
        /// Centres the dialog on the anchor's screen point shifted by the view's layout offset.
        /// Dividing by -2 subtracts half the size: an anchor at (500, 300) with zero offset, a
        /// width of 450 and a height of 380 gives (275, 110).
        /// </summary>
        public void PlaceNear(ThoughtAnchor anchor, PlexView plexView)
        {
            Point position = DesktopServices.Screens.ToScreen(anchor.Position);
            double left = position.X + plexView.Layout.OffsetX + Width / -2d;
            double top = position.Y + plexView.Layout.OffsetY + Height / -2d;
            Location = new Point(left, top);
        }

        /// <summary>
        /// Same XOR routine as Unscramble, with the seed taken from the key's first four
        /// characters.
        /// </summary>
        private static string UnscrambleText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "×2(b?ò¥"));

        /// <summary>
        /// Set at the end of the constructor and cleared when the dialog is disposed. It refers to
        /// the last dialog constructed while that dialog is open.
        /// </summary>
        public static AiThoughtsDialog OpenInstance = null;
    }
}
