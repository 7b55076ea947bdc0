/*
 * A popup dialog collects a question, an optional reference thought, a children toggle, a
 * creativity level, a topic mode and a language, then asks an assistant model for either terms or
 * questions and imports the reply as new thoughts under the current thought. The constructor
 * copies an ExtractionSettings into fields, builds the widgets, wires events and then pushes the
 * field values into the widgets. The two action buttons run GenerateAsync. It closes the dialog,
 * reports progress, builds prompts from the fields and awaits the completion, then writes the
 * reply to a temporary text file and feeds it through the import service. Ids of created thoughts
 * go, with the saved settings, to a result dialog. The static Current points at the open instance
 * until disposal, and model change events refresh or close it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Controls;
using Ixlerio.Events;
using WelreLio.Client;
using WelreLio.Client.Cursors;
using WelreLio.Core;
using WelreLio.Core.Import.Text;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Event handlers copy each widget's value into a private field as it changes, so GenerateAsync
    /// can still read every choice after it has disposed the dialog.
    /// </summary>
    public class ThoughtExtractionForm : PopupDialog, CancellableDialog
    {
        /// <summary>
        /// _screen, _cursorInfo and _view are held so that GenerateAsync can build and centre the
        /// result dialog once the import finishes.
        /// </summary>
        private Screen _screen;
        private CursorInfo _cursorInfo;
        private BrainView _view;
        /// <summary>
        /// Replaced each time the pick button opens a popup; ClosePicker disposes whichever popup
        /// was stored last.
        /// </summary>
        private PopupWindow _thoughtPicker;
        /// <summary>
        /// Mirrors the editor text through OnQuestionChanged; it is used in the prompts and
        /// compared with the thought name to choose title stripping.
        /// </summary>
        private string _questionText;
        private ThoughtAssistant _assistant;
        private BrainSession _brain;

        /// <summary>
        /// Height of the dialog, canvas and root box before the editor grows; HeightChanged adds
        /// ExtraHeight to it, so 60 extra pixels give 440.
        /// </summary>
        private const int BaseHeight = 380;

        private string _fontName;
        /// <summary>
        /// Scaled by 1.2 when the thought is the active one, then raised to at least 14 in
        /// CreateLayout: an app size of 12 gives 14.4 when active and 14 otherwise.
        /// </summary>
        private float _fontSize;
        private bool _keepOpen;
        /// <summary>
        /// Null means no thought is picked; while it is non-null the include-children check is
        /// insensitive, so the two options exclude each other.
        /// </summary>
        private Thought _selectedThought;
        private bool _includeChildren;
        private TopicMode _topicMode;
        /// <summary>
        /// Slider value from 0 to 100 in steps of 5; GenerateAsync divides it by 100 to get the
        /// model temperature.
        /// </summary>
        private float _creativity;
        private GenerationMode _mode;
        /// <summary>
        /// Filled only when the include-children box is switched on, and kept when the box is
        /// switched off; BuildUserPrompt receives it together with _includeChildren.
        /// </summary>
        private string _childrenNames;
        /// <summary>
        /// The thought the dialog works on; OnThoughtsChanged reloads it, and new thoughts are
        /// imported under its Id.
        /// </summary>
        private Thought _thought;
        /// <summary>
        /// Culture display name handed to the prompt builders; CreateLayout replaces the value from
        /// settings with the best-matching language.
        /// </summary>
        private string _languageName;

        private VBox _rootBox;
        private Canvas _canvas;
        private HBox _pickRow;
        private ThoughtTextEditor _questionEntry;
        private FlatButton _pickThoughtButton;
        private ThemedCheckBox _includeChildrenCheck;
        private ThemedLabel _creativityLabel;
        private ThemedSlider _creativitySlider;
        private ThemedComboBox _topicCombo;
        private ThemedComboBox _languageCombo;
        private FlatButton _termsButton;
        private FlatButton _questionsButton;

        /// <summary>
        /// Asks the brain session whether Assistant credits remain for this thought. It needs
        /// _brain and _thought, so it only works once the constructor has set them.
        /// </summary>
        private bool HasQuota
        {
            get
            {
                return _brain.HasCredits(UsageFeature.Assistant, _thought.Id);
            }
        }

        /// <summary>
        /// Appended by RememberCreated during the import and handed to ExtractionResultDialog.
        /// </summary>
        private readonly List<Guid> _createdThoughtIds = new List<Guid>();

        /// <summary>
        /// Set at the end of the constructor and reset to null by OnDisposed.
        /// </summary>
        public static ThoughtExtractionForm Current = null;

        private static readonly ILogger _logger = LogFactory.GetLogger(Decode("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¬\u009D¯ked\u007FwRjQU';1#7\n\u00027\u0013àäàñ", ""));

        /// <summary>
        /// Order matters. The fields are set from settings first, because CreateLayout reads
        /// _creativity, _fontName and _fontSize, and HasQuota reads _thought and _brain. BindEvents
        /// needs the widgets that CreateLayout creates. UpdateUI then writes the field values into
        /// those widgets, and EnableControls sets their final sensitivity.
        /// </summary>
        public ThoughtExtractionForm(
            Screen screen,
            CursorInfo cursorInfo,
            BrainView view,
            BrainSession brain,
            ExtractionSettings settings)
            : base(view)
        {
            _screen = screen;
            _cursorInfo = cursorInfo;
            _view = view;
            _brain = brain;
            _questionText = settings.QuestionText;
            _selectedThought = settings.SelectedThought;
            _includeChildren = settings.IncludeChildren;
            _creativity = settings.Creativity;
            _topicMode = settings.TopicMode;
            _thought = settings.Thought;
            _languageName = settings.LanguageName;
            BrainSettings brainSettings = brain.Model.Settings;
            _fontName = brainSettings.FontName;
            _fontSize = DesktopApp.Current.FontSize * (_thought.Id == DesktopApp.Current.ActiveThoughtId ? 1.2f : 1f);
            CreateAssistant();
            CreateLayout();
            BindEvents();
            UpdateUI();
            EnableControls();
            Current = this;
        }

        private void CreateAssistant()
        {
            // The assistant gets the host client name and a fresh HTTP client from the registered
            // factory.
            _assistant = new ThoughtAssistant(AppHost.ClientName, AppHost.Services.Get<IHttpClientFactory>().CreateClient());
        }

        private void OnCopyClicked(object sender, EventArgs e)
        {
            ClipboardHelper.SetText(Decode("", "µéÍ\u0012³|oötÏ¥Y;"), true);
        }

        /// <summary>
        /// The popup is anchored at the pick button with its width forced to 300. When it is
        /// disposed, focus returns to the question editor. The closing lines recompute the mutual
        /// exclusion: the pick button is live only while include-children is off, and the check is
        /// live only while no thought is selected.
        /// </summary>
        private void OnPickThoughtClicked(object sender, EventArgs e)
        {
            Rectangle bounds = AppHost.ScreenHelper.GetScreenBounds(_pickThoughtButton);
            bounds.Width = 300;
            var picker = new ThoughtPickerPopup(_pickThoughtButton, bounds, this, _brain, CreatePickerToolbar());
            _thoughtPicker = picker;
            _thoughtPicker.Disposed += (s, args) =>
            {
                _questionEntry.SetFocus();
            };
            picker.ThoughtPicked += OnThoughtPicked;

            _pickThoughtButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
            _includeChildrenCheck.Sensitive = _selectedThought is null;
        }

        /// <summary>
        /// Each character is XOR-ed with ((seed + 7·i) mod 255), where seed is the sum of the first
        /// four key characters, wrapped to a char. With a seed of 100, position 0 uses 100,
        /// position 1 uses 107 and position 23 uses 261 mod 255 = 6. The key must have at least
        /// four characters. XOR is its own inverse, so applying the transform twice with the same
        /// key returns the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so the mask is reduced mod 255 before the
                // XOR.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Separator rows are ignored. With a ClickCount of zero, the handler only refreshes
        /// sensitivity. For a thought row with Navigate set, the workspace activates that thought
        /// and returns without closing the picker or changing the selection. Any other clicked row
        /// closes the picker; a thought row first stores the thought reloaded from the brain and
        /// shows its name on the button.
        /// </summary>
        private void OnThoughtPicked(object sender, ThoughtPickedEventArgs e)
        {
            if (e.Item is SeparatorItem)
            {
                return;
            }

            if (e.ClickCount > 0)
            {
                if (e.Item.Kind == PickerItemKind.Thought)
                {
                    if (e.Navigate)
                    {
                        Workspace.ActivateThought(e.Item.Target.Id);
                        return;
                    }
                    _selectedThought = _brain.GetThought(e.Item.Target.Id).Thought;
                    _pickThoughtButton.Label = _selectedThought.Name;
                }
                ClosePicker();
            }

            _pickThoughtButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
            _includeChildrenCheck.Sensitive = _selectedThought is null;
        }

        /// <summary>
        /// Disposing the popup also raises its Disposed handler, which moves focus back to the
        /// question editor.
        /// </summary>
        private void ClosePicker()
        {
            _thoughtPicker.Dispose();
        }

        /// <summary>
        /// The toolbar holds one flat menu button packed at its end, and a new menu is built on
        /// every press.
        /// </summary>
        private Widget CreatePickerToolbar()
        {
            var toolbar = new HBox { Spacing = 5, MinHeight = 24 };
            toolbar.BackgroundColor = UiPlatform.IsDarkTheme ? ThemeColors.DarkToolbarBackground : ThemeColors.LightToolbarBackground;

            var menuButton = new MenuButton(Decode("", ""), (string)null)
            {
                MinWidth = 24,
                MinHeight = 24,
                IsFlat = true,
                TooltipText = Localizer.Translate(Decode("lFWQ+,|\u0018\t3\u0006\u001A\täâåßúÈÈÆÚ¶\u00A0¿¹\u009A\u008C\u008D\u009F\u0095e']xl@mPN('!%\t\u000B\u0004\u001E\ré÷", "÷d\u000E½"), 0, false)
            };
            menuButton.Pressed += (sender, e) =>
            {
                Menu menu = CreatePickerMenu(menuButton);
                // On Mac the button is shown as open until the menu's Closed event resets it.
                if (UiPlatform.IsMac)
                {
                    menuButton.IsMenuOpen = true;
                    menu.Closed += (s, args) =>
                    {
                        menuButton.IsMenuOpen = false;
                    };
                }
            };
            toolbar.PackEnd(menuButton);
            return toolbar;
        }

        /// <summary>
        /// The single Clear item is enabled only while a thought is selected. Clicking it nulls the
        /// selection, restores the placeholder label and closes the picker, which makes the
        /// include-children check usable again. The menu is shown before it is returned.
        /// </summary>
        private Menu CreatePickerMenu(MenuButton button)
        {
            Menu menu = Workspace.CreateMenu();
            var clearItem = new MenuItem();
            clearItem.Label = Localizer.Translate(Decode("", "O/4ñ¡W7¼"), 0, false);
            clearItem.Sensitive = _selectedThought is not null;
            clearItem.Clicked += (sender, e) =>
            {
                _selectedThought = null;
                _pickThoughtButton.Label = Localizer.Translate(Decode("\u0006 1;1\u0002B2\u0013ÕààãúÌßõÜ®¢¼´¨\u008A\u0085\u009F¼ifbz{\ryTL|)# >\u001A\u001D$\u001F\u0011ðëûî", "$ö9í{\u0085M&v"), 0, false);
                ClosePicker();
                _pickThoughtButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
                _includeChildrenCheck.Sensitive = _selectedThought is null;
            };
            menu.Items.Add(clearItem);
            WidgetHelper.ShowMenu(menu, button);
            return menu;
        }

        private void OnQuestionChanged(object sender, EditorTextChangedEventArgs e)
        {
            _questionText = _questionEntry.Text;
        }

        /// <summary>
        /// Children names are read at click time, so children added later are not included unless
        /// the box is switched on again.
        /// </summary>
        private void OnIncludeChildrenClicked(object sender, EventArgs e)
        {
            _includeChildren = _includeChildrenCheck.Active;
            if (_includeChildren)
            {
                _childrenNames = GetChildrenNames();
            }

            _pickThoughtButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
            _includeChildrenCheck.Sensitive = _selectedThought is null;
        }

        /// <summary>
        /// Off-step values are written back to the slider: 37 gives 37/5 = 7.4, which rounds to 7
        /// and becomes 35, while 38 gives 7.6, which becomes 40. Math.Round rounds halves to even,
        /// so 42.5 becomes 8.5, then 8, then 40.
        /// </summary>
        private void OnCreativityChanged(object sender, EventArgs e)
        {
            // Snap to nearest step (5)
            int step = 5;
            double snapped = Math.Round(_creativitySlider.Value / step) * step;

            // Only a value that is off a step is written back; a value already on a step is left
            // untouched.
            if (_creativitySlider.Value != snapped)
            {
                _creativitySlider.Value = snapped;
            }
            _creativity = (float)_creativitySlider.Value;

            _creativityLabel.Text = Localizer.Translate(Decode("", "ý/35r2î\u0081ðÓ52"), 0, false) + Decode("L]", "-Ø2>o²¿Lèæ)") + $"{_creativity}" + Decode("Ý", "");
        }

        private void OnTopicChanged(object sender, EventArgs e)
        {
            // Parsing uses the combo's displayed text; when that text is not a TopicMode name,
            // _topicMode keeps its previous value.
            if (Enum.TryParse<TopicMode>(_topicCombo.SelectedText, out TopicMode topicMode))
            {
                _topicMode = topicMode;
                _logger.Info(LogText.Format(Decode("ºJ*V}qC_UO+&>w3\n\u0008\u0016Zòíû¶éË\u0091\u0092", "Æ¶A=G") + _topicMode.ToString(), Array.Empty<object>()), 225);
            }
        }

        /// <summary>
        /// Combo index i maps to LanguageCodes[i + 1], matching the list built in CreateLayout,
        /// which leaves out DefaultLanguage. The mapping holds when DefaultLanguage is the first
        /// code.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            _languageName = _languageCombo.SelectedText;
            AppHost.Preferences.RequestLanguage = Localizer.LanguageCodes[_languageCombo.SelectedIndex + 1];
        }

        /// <summary>
        /// async void handler; GenerateAsync catches its own exceptions and reports them, so none
        /// escape here.
        /// </summary>
        private async void OnTermsClicked(object sender, EventArgs e)
        {
            _mode = GenerationMode.Terms;
            await GenerateAsync(_mode);
        }

        private async void OnQuestionsClicked(object sender, EventArgs e)
        {
            _mode = GenerationMode.Questions;
            await GenerateAsync(_mode);
        }

        /// <summary>
        /// Returns silently when no credits remain. The progress item is created before Dispose
        /// closes the dialog, and the fields stay readable afterwards. A new token source is stored
        /// in Workspace.CurrentCancellation so other code can cancel the run. A local copy is kept
        /// because the finally block nulls the workspace field. The separate progressCts stops only
        /// the progress animation.
        /// </summary>
        private async Task GenerateAsync(GenerationMode mode)
        {
            if (!HasQuota)
            {
                return;
            }

            ProgressItem progress = CreateProgressItem(mode);
            Dispose();
            Workspace.CurrentCancellation = new CancellationTokenSource();
            CancellationTokenSource cts = Workspace.CurrentCancellation;
            CancellationTokenSource progressCts = new CancellationTokenSource();
            try
            {
                string systemPrompt = _assistant.GetSystemPrompt(_mode, _languageName);
                string userPrompt = _assistant.BuildUserPrompt(_mode, _questionText, _topicMode, _selectedThought, _includeChildren, _childrenNames);
                string instructions = _assistant.GetInstructions(_mode);
                string prompt = _assistant.ComposePrompt(_mode, instructions, userPrompt, _questionText, _languageName);
                // A creativity of 35 gives a temperature of 0.35.
                float temperature = _creativity / 100f;
                // The Gpt4o preference maps to the library's model constant; every other choice is
                // resolved by the assistant.
                string model = AppHost.Preferences.AiModel == AssistantModel.Gpt4o
                    ? OpenAI.ObjectModels.Models.Gpt_4o
                    : _assistant.GetModelName(AppHost.Preferences.AiModel);

                progress = UpdateProgress(progress, null, 10);
                // The animation is not awaited. It raises the bar from 10 towards 90 in steps of 1
                // while the request runs, until progressCts or the run's token is cancelled.
                _ = AdvanceProgressAsync(progress, progressCts.Token, cts.Token, 10, 90, TimeSpan.FromSeconds(50));

                // Cancellation checks come before each costly step. A cancel throws
                // OperationCanceledException, which ReportFailure turns into a cancelled notice.
                cts.Token.ThrowIfCancellationRequested();

                string response = await _assistant.CompleteAsync(systemPrompt, prompt, temperature, model, cts.Token);

                // A blank reply is logged and turned into an exception, so it follows the same
                // failure path as a failed request.
                if (string.IsNullOrWhiteSpace(response))
                {
                    _logger.Error(LogText.Format(Decode("", "b\u0016\u000F>"), Array.Empty<object>()), 276);
                    throw new Exception(Decode("ÛõäîÊÂÀßá®½¹°Ä¤\u0082\u009CoIF6jEX\u0012W5+\"u3\u0011J\u0014\u0015\u000Fòôº", "3\u007FâóEÀ"));
                }
                _logger.Info(LogText.Format(Decode("}SN4$<*\u0005G\u0008\u0007\u0013îªÞèúÈìý\u0081â", "g3}\u0017w/³í\u008EØ") + response, Array.Empty<object>()), 281);

                cts.Token.ThrowIfCancellationRequested();

                // The animator is stopped before the bar is set to 90, so it cannot report over
                // the new message.
                progressCts.Cancel();
                progress = UpdateProgress(progress,
                    Localizer.Translate(Decode("Âäõ÷ÍÎ\u009Eö×\u0091¤¼¯\u0086\u0080\u009B±\u0098kia{UA@Xy-*>6\u0007I(\u001C\u0012êùùññÁîÛÕ´¬¢¤·\u008A\u0082", ""), 0, false),
                    90);

                // True only for Terms when the question exactly equals the thought name;
                // ImportAsync then strips the title line and list markers from the reply.
                bool isSameAsThought = mode == GenerationMode.Terms && _questionText == _thought.Name;

                cts.Token.ThrowIfCancellationRequested();

                await CreateThoughtsAsync(response, _thought.Id, _mode, isSameAsThought);

                // The settings are stored globally and also passed to the result dialog, along
                // with the ids collected during the import.
                AppHost.LastExtractionSettings = new ExtractionSettings(
                    _questionText, _selectedThought, _includeChildren, _creativity, _topicMode, _thought, _languageName
                );

                var resultDialog = new ExtractionResultDialog(_screen, _cursorInfo, _view, _brain, _createdThoughtIds, AppHost.LastExtractionSettings);
                resultDialog.CenterOn(_view);
                resultDialog.Show();
            }
            catch (Exception ex)
            {
                // Every failure, including cancellation, is reported here; the return skips
                // ReportSuccess, and the finally block still clears the workspace token.
                ReportFailure(ex, progress, progressCts);
                return;
            }
            finally
            {
                // Runs on every path, so the workspace never keeps a token source from a finished
                // run.
                Workspace.CurrentCancellation = null;
            }

            ReportSuccess(mode, progress);
        }

        /// <summary>
        /// The title is chosen by mode and includes the thought name. The item is created as
        /// Pending, then switched to Determinate at 1% and reported, so it shows immediately.
        /// </summary>
        private ProgressItem CreateProgressItem(GenerationMode mode)
        {
            ProgressItem progress = ProgressItem.Create(
                mode == GenerationMode.Terms
                    ? Localizer.Translate(Decode("", "\u00AD;ï\u0011Â "), 0, false) + Decode("«°", "¥\u00AD4\u0004\u00AD\u0083Ô÷2") + _thought.Name + Decode("~MD_", "ÂÏîÚÙ\u008C\u008F-³K\u00908·;")
                    : Localizer.Translate(Decode("", "\u0087ÕcÚ£Ü^Aø: "), 0, false) + Decode("BK", "M\u0080NF\u009Ar,L.Wp\u000EÏ") + _thought.Name + Decode("", "\u008Co\u000C\u009D{"),
                ProgressItem.Status.Running,
                ProgressKind.Pending);

            progress.Percent = 1;
            progress.Kind = ProgressKind.Determinate;
            AppHost.Progress.Report(progress);
            return progress;
        }

        /// <summary>
        /// Only a non-blank message, a given percent or a given state overwrites the item. It is
        /// reported every time and returned as the same object for chaining.
        /// </summary>
        private ProgressItem UpdateProgress(ProgressItem progress, string message = null, int? percent = null, ProgressItem.Status? state = null)
        {
            if (!string.IsNullOrWhiteSpace(message))
            {
                progress.Message = message;
            }
            if (percent.HasValue)
            {
                progress.Percent = percent.Value;
            }
            if (state.HasValue)
            {
                progress.State = state.Value;
            }

            AppHost.Progress.Report(progress);
            return progress;
        }

        /// <summary>
        /// The main item is closed at 100% as Done, and a separate notification carries the
        /// mode-specific success message with the thought name.
        /// </summary>
        private void ReportSuccess(GenerationMode mode, ProgressItem progress)
        {
            string message = mode == GenerationMode.Terms
                ? Localizer.Translate(Decode("ðÒ£¥¿°ð¤\u0085§\u0092m|w\u007FjbI]_3);?2\n/\u001B\u0018ìèé»ØÌÄÔÿÚ¨¨¦º\u0096\u0080\u009E\u0090ªnba|J]cCL0/'/\u0013\r", "Oß?F¨B[è\u0002^"), 0, false) + Decode("¢«", "") + _thought.Name + Decode("\u009Cë", "")
                : Localizer.Translate(Decode("", ""), 0, false) + Decode("_¤", "GÞ|Üá»\u0099&3\u008E_\u0013=\u000BûA\u001F") + _thought.Name + Decode("qt", "Iuc1\u008D®A[");

            UpdateProgress(progress, null, 100, ProgressItem.Status.Done);
            ProgressItem notice = ProgressItem.Create(message, ProgressItem.Status.Info, ProgressKind.Notification);
            AppHost.Progress.Report(notice);
        }

        /// <summary>
        /// Cancels the animator first so it stops raising the bar. Both branches mark the main item
        /// Done without changing its percent, then post an Info notification. A cancellation gets a
        /// fixed message; any other error gets a message followed by ex.Message.
        /// </summary>
        private void ReportFailure(Exception ex, ProgressItem progress, CancellationTokenSource progressCts)
        {
            progressCts.Cancel();

            if (ex is OperationCanceledException)
            {
                UpdateProgress(progress, null, null, ProgressItem.Status.Done);
                ProgressItem cancelled = ProgressItem.Create(
                    Localizer.Translate(Decode("sW$ <=O)\u0006\"\u0015ëþõñÔàËÛÙ±«¥±°\u0088©\u009D\u009Aoev6\\GCW^.%53", "Ü\u0008¬¥\u0092ñü9\rdà^Ý)\u00944"), 0, false),
                    ProgressItem.Status.Info,
                    ProgressKind.Notification);
                AppHost.Progress.Report(cancelled);
                return;
            }

            UpdateProgress(progress, null, null, ProgressItem.Status.Done);
            ProgressItem failed = ProgressItem.Create(
                Localizer.Translate(Decode("\u008C¦·±\u008B\u008CÜ¸h\\gyhCCF~%)+'=\u0017\u0003\u001E\u0016;ïìøôÅ\u0087öÖ×©©·", ""), 0, false) + Decode("¾\u0081", "3ª\u007F'ñ¤ð\u000E") + ex.Message,
                ProgressItem.Status.Info,
                ProgressKind.Notification);
            AppHost.Progress.Report(failed);
        }

        /// <summary>
        /// Each step waits duration / (progressStop − progressStart) seconds: 50 s over 10 to 90
        /// gives 80 steps of 0.625 s. The loop ends when either token is cancelled or the bar
        /// reaches progressStop. The delay does not observe the tokens, so up to one interval can
        /// pass after a cancel.
        /// </summary>
        private async Task AdvanceProgressAsync(ProgressItem progress, CancellationToken progressToken, CancellationToken cancelToken, double progressStart, double progressStop, TimeSpan duration)
        {
            while (!progressToken.IsCancellationRequested && !cancelToken.IsCancellationRequested && progress.Percent < progressStop)
            {
                await Task.Delay(TimeSpan.FromSeconds(duration.TotalSeconds / (progressStop - progressStart)));
                // The check after the wait keeps the bar from rising past progressStop when
                // another writer has already moved it there.
                if (progress.Percent < progressStop)
                {
                    progress.Percent += 1;
                    AppHost.Progress.Report(progress);
                }
            }
        }

        /// <summary>
        /// Questions replies are normalized before validation. Text that TextImportSource rejects
        /// is only logged: no exception is thrown, so GenerateAsync goes on to show a result dialog
        /// with no new ids.
        /// </summary>
        private async Task CreateThoughtsAsync(string text, Guid thoughtId, GenerationMode mode, bool isSameAsThought)
        {
            if (mode == GenerationMode.Questions)
            {
                text = _assistant.NormalizeQuestions(text);
            }

            if (TextImportSource.IsValid(text))
            {
                await ImportAsync(text, thoughtId, isSameAsThought, mode);
            }
            else
            {
                _logger.Error(LogText.Format(Decode("ÑøÊÎÀØ´¢ªõ¨\u0086\u0092\u0085ØorzyuMO\u0011O^5m9:\u000E\u000F\u001F\u0005\u0013àè½", ""), Array.Empty<object>()), 387);
            }
        }

        /// <summary>
        /// The reply is written to a temp file named with a new Guid plus a fixed extension. It is
        /// imported under thoughtId, previewed, and when the preview has entries those are created
        /// as children. The ids of the created thoughts are then recorded. The temp file is deleted
        /// on both failure paths that throw and at the normal end.
        /// </summary>
        private async Task ImportAsync(string text, Guid thoughtId, bool isSameAsThought, GenerationMode mode)
        {
            string tempFolder = AppHost.Paths.GetTempFolder();
            string fileName = Guid.NewGuid().ToString();
            string filePath = Path.Combine(tempFolder, fileName) + Decode("\u0096Ë¾¹", "#Û§\u0012,^¼");

            if (isSameAsThought)
            {
                text = _assistant.RemoveTitleLine(text);
                text = _assistant.TrimListMarkers(text);
            }

            // The reply is split on '\n' with empty lines dropped, and lines that exactly equal an
            // existing child name are removed. Except also removes repeats within the reply. For
            // lines [A, B, A] and existing [B], remaining is [A], the counts differ and the text
            // becomes "A". The text is rewritten only when something was removed. A line ending in
            // '\r' does not match a child name without it.
            if (mode == GenerationMode.Questions && _brain.Graph.Thoughts.Count > 0)
            {
                List<string> lines = text.Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
                FamilyResult family = _brain.GetChildren(thoughtId, false, false);
                if (family.IsSuccess())
                {
                    List<string> existing = family.Data.Thoughts.Select(child => child.Name).ToList();
                    List<string> remaining = lines.Except(existing).ToList();
                    if (remaining.Count != lines.Count)
                    {
                        text = string.Join('\n', remaining);
                    }
                }
            }

            await File.WriteAllTextAsync(filePath, text);

            Guid sourceId = Guid.NewGuid();
            Guid fileId = Guid.NewGuid();
            // New source and file ids are generated so that GetImportSummary can find exactly this
            // import afterwards.
            ImportResult imported = AppHost.Services.Get<ImportService>().Import(
                new TextImportSource(_brain, false),
                filePath,
                fileId,
                _brain.Defaults.ImportFormat,
                true,
                sourceId,
                thoughtId,
                null,
                status =>
                {
                });

            // The temp file is removed before throwing, and the import's error message is carried
            // into the exception text shown by ReportFailure.
            if (!imported.IsSuccess)
            {
                _logger.Error(LogText.Format(Decode("I~viC_GR-'p1?\u000C\0\u0016\u001E»¨", "") + imported.ErrorMessage, Array.Empty<object>()), 421);
                File.Delete(filePath);
                throw new Exception(Decode("$\u0001\u001B\næøâñðÈ\u008DÒÚ«¥µ³äÅ", "\u00AD^\u0088Òô5v\u008B\u0018Aý\róT") + imported.ErrorMessage);
            }

            ImportJob.Summary summary = _brain.GetImportSummary(fileId, sourceId);
            Result<ExtractionPreview> preview = _brain.PreviewImport(thoughtId, summary, true, false);

            // Each preview entry key is marked as a Child relation before creation. Without
            // entries, the summary from the raw import is used unchanged.
            if (preview.Item.HasEntries)
            {
                var options = new ImportOptions();
                _logger.Debug(LogText.Format(Decode("fMASO%?7=@\u0008\u001B\u0001\u0010êäô¸üÉÃÀÚ«§£÷½\u008A\u0082\u0095\u0096kjdd$", "ðãK\u0001`\u0087I"), Array.Empty<object>()), 433);
                foreach (KeyValuePair<Guid, string> entry in preview.Item.Entries)
                {
                    options.Relations.Add(entry.Key, ThoughtRelation.Child);
                    _logger.Debug(LogText.Format($"{entry.Key}" + Decode("rt@", "Û6ýB\u008An\u008A") + entry.Value, Array.Empty<object>()), 437);
                }

                Result<ImportJob.Summary> created = _brain.CreateThoughts(preview.Item.Document, options, true);
                // The summary is replaced by the creation result, so RememberCreated records the
                // thoughts created in this step.
                summary = created.Item;
                if (created.HasErrors())
                {
                    _logger.Error(LogText.Format(Decode("cH@SP*)%x-\u0003\u001E\u001B\u0017÷ýùøð\u0085ÊÒÓ\u00AD\u00AD«ìý", "¿Q\u009Foôfý¬\u0094#R&") + $"{created.Errors}", Array.Empty<object>()), 445);
                    File.Delete(filePath);
                    throw new Exception(Decode("o\\T'$&5)D\u0019\u0017\nïëûáõÌÄ\u0091ÞÞ¯¡±¿ØÉ", "Ïå[\u001Bæè\u00928") + created.Errors.FirstOrDefault());
                }
                _logger.Trace(LogText.Format(Decode("ðÕ¯®£¿¾\u0090Ë\u0080\u009CrgcciMD\\\u00197&=u/\u0016\t\u0012\u001D\u000Cõëá÷\u008C", "º\u0089D+(@(\u00A0U"), Array.Empty<object>()), 450);
            }

            // Only thoughts listed in the final summary are recorded, and the temp file is removed
            // after the ids are taken.
            RememberCreated(summary.CreatedThoughts.ToList());
            File.Delete(filePath);
        }

        private void RememberCreated(List<Thought> thoughts)
        {
            foreach (Thought thought in thoughts)
            {
                _createdThoughtIds.Add(thought.Id);
            }
        }

        /// <summary>
        /// Reads the direct children of _thought and joins their names with a fixed separator:
        /// children X and Y give "X", separator, "Y", and no children give an empty string. A
        /// failed lookup is logged with the thought id and the first error.
        /// </summary>
        private string GetChildrenNames()
        {
            var names = new List<string>();

            FamilyResult family = _brain.GetChildren(_thought.Id, false, false);

            if (!family.IsSuccess())
            {
                _logger.Error(LogText.Format(
                    Decode("\u008E»®\u008E\u008DÐ\u0099\u0091r-s~V\tD_Q0+;.A\u000F\u001D\u0017\rì«ôöÒ\u0087úÝÓ¶\u00AD¹¬ÿ", " }\u001D\u0013áÊ")
                    + $"{_thought.Id}"
                    + Decode("\u008C\u009D", "É©\u0014/Wão\u001B©þD")
                    + family.Errors.FirstOrDefault(),
                    Array.Empty<object>()), 470);
            }

            foreach (Thought child in family.Data.Thoughts)
            {
                names.Add(child.Name);
            }

            return string.Join(Decode("Ð$", "·;Þ+?4#b\u0096É"), names);
        }

        private void BindEvents()
        {
            _questionEntry.KeyReleased += (sender, e) =>
            {
            };
            // Caps the question at 1024 characters.
            _questionEntry.SetMaxLength(1024);
            _questionEntry.KeyPressed += (sender, e) =>
            {
            };
            // The dialog, canvas, root-box bounds and root-box request all get BaseHeight plus the
            // editor's extra height, so they grow together: 40 extra gives 420 for each.
            _questionEntry.HeightChanged += (sender, args) =>
            {
                Height = BaseHeight + args.ExtraHeight;
                _canvas.HeightRequest = BaseHeight + args.ExtraHeight;
                WidgetHelper.SetCanvasChildBounds(_canvas, _rootBox, new Rectangle(0, 0, Width, Height));
                _rootBox.HeightRequest = BaseHeight + args.ExtraHeight;
            };

            // The model subscription is removed again in Dispose; Disposed resets Current and the
            // cursor.
            _brain.Model.ThoughtsChanged += OnThoughtsChanged;
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Every control is enabled except the two whose sensitivity follows the pick/children
        /// exclusion.
        /// </summary>
        private void EnableControls()
        {
            _questionEntry.Sensitive = true;
            _pickThoughtButton.Sensitive = _includeChildrenCheck.State == CheckBoxState.Off;
            _includeChildrenCheck.Sensitive = _selectedThought is null;
            _creativitySlider.Sensitive = true;
            _topicCombo.Sensitive = true;
            _termsButton.Sensitive = true;
            _questionsButton.Sensitive = true;
        }

        public void KeepOpen()
        {
            _keepOpen = true;
        }

        /// <summary>
        /// Writes the fields into the widgets; it runs in the constructor and after the bound
        /// thought changes. The topic items are added only once, while the combo is empty. General
        /// selects index 0 and any other mode selects 1.
        /// </summary>
        private void UpdateUI()
        {
            _questionEntry.Text = _questionText;
            _questionEntry.MoveCaretToEnd();

            _pickThoughtButton.Label = _selectedThought is not null
                ? _selectedThought.Name
                : Localizer.Translate(Decode("]IFBZ[m\u000B8\u000C7\t\u0018\u0013\u0013öÎõùû×ÍÇÓ®¦\u008B¿¼\u0088\u0084\u0095×Rm{UrJ_WA4\u0013&:)\u0004\u0002\u0005", ""), 0, false);

            _includeChildrenCheck.State = _includeChildren ? CheckBoxState.On : CheckBoxState.Off;
            _creativityLabel.Text = Localizer.Translate(Decode("{/,84\u0005G1\u001E*íãæýÉÜèÓÓ¡¹³\u00AD\u0089\u0088\u0080±\u0095eg}~\u000Ed\\P]7#'1+\u001F", ""), 0, false) + Decode("*7", "eýÄçª\u008D\u0097") + $"{(int)_creativity}" + Decode("\u0001", "");
            _creativitySlider.Value = _creativity;

            if (_topicCombo.Items.Count == 0)
            {
                _topicCombo.Items.Add(Localizer.Translate(Decode("\u0008:;\r\u0007\u0008X<íßúöÕÀÆÁû¦¤´ª¾\u0092\u0084\u009B\u0095GcptpA\u0003wZ6,78,\u000C\t\0", ""), 0, false));
                _topicCombo.Items.Add(Localizer.Translate(Decode("GcptpA\u0003uR\u0016!?\"9\r\u00184\u001Fïíý÷éÍÄÜý©¦¢º»Í¦\u0098\u008Bt", ""), 0, false));
            }
            _topicCombo.SelectedIndex = _topicMode != TopicMode.General ? 1 : 0;
        }

        /// <summary>
        /// Clears the static Current and resets the application cursor when an app instance exists.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            Current = null;
            if (DesktopApp.Current is not null)
            {
                DesktopApp.Current.SetCursor((ThoughtCursor)null);
            }
        }

        /// <summary>
        /// Finds the change for the bound thought; default means none, and then nothing happens. A
        /// deleted thought closes the dialog. Otherwise the thought is reloaded, and a forgotten
        /// thought closes the dialog while forgotten thoughts are hidden. Any other case refreshes
        /// the widgets through Application.Invoke, which runs UpdateUI on the UI thread.
        /// </summary>
        private void OnThoughtsChanged(object sender, ThoughtsChangedEventArgs e)
        {
            ThoughtChange change = e.Changes.Items.FirstOrDefault(c => c.ThoughtId == _thought.Id);
            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default))
            {
                if (change.IsDeleted)
                {
                    Dispose();
                    return;
                }

                ThoughtResult result = _brain.GetThought(_thought.Id);
                _thought = result.Thought;
                if (_thought.ForgottenDateTime.HasValue && !_brain.ShowForgotten)
                {
                    Dispose();
                    return;
                }

                Application.Invoke(() => UpdateUI(), true);
            }
        }

        /// <summary>
        /// Reports false only while the language drop-down is open; before the combo exists it
        /// reports true.
        /// </summary>
        public override bool CanAutoClose
        {
            get
            {
                return
                    _languageCombo is null ||
                    !_languageCombo.IsDropDownOpen;
            }
        }

        /// <summary>
        /// Unsubscribes from the model before base disposal, so model events stop reaching this
        /// instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _brain.Model.ThoughtsChanged -= OnThoughtsChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed 450-wide column of rows in a root VBox and places it on a canvas sized to
        /// the dialog. A copy button is overlaid near the top-right corner. The method also picks
        /// the starting language and replaces _languageName.
        /// </summary>
        private void CreateLayout()
        {
            Width = 450;
            Height = BaseHeight;

            _rootBox = new VBox
            {
                Margin = new WidgetSpacing(0, 0, 0, 0),
                Spacing = 0
            };

            var main = new VBox
            {
                Margin = new WidgetSpacing(20, 20, 20, 20),
                Spacing = UiPlatform.IsMac ? 15 : 13
            };

            var titleLabel = new ThemedLabel(Localizer.Translate(DecodeText("«\u009F\u009Cict4`A{^R1,:-'\u0002\0\u0010\u000Eâþø÷ñâÄÕ×\u00AD®þ\u0083±\u0095\u0085\u0090´cdu", "\u0096q}jQc"), 0, false) + DecodeText("Ð", "Ú\u001A.ÇÅÎä\u0093r\"!d"))
            {
                TextAlignment = Alignment.Center
            };
            titleLabel.Font = titleLabel.Font.WithSize(18).WithWeight(FontWeight.Medium);
            var rowText = new HBox();
            rowText.PackStart(titleLabel, true);
            main.PackStart(rowText);

            // HasQuota is evaluated here, which is why the constructor sets _thought and _brain
            // before calling CreateLayout.
            _questionEntry = new ThoughtTextEditor(EditorKind.MultiLine, true, !HasQuota, true);
            _questionEntry.Options.WrapMode = TextWrapping.WordAndCharacter;
            _questionEntry.PlaceholderText = Localizer.Translate(DecodeText("ìÆ×Ñ«¬ü\u0098\u0089³\u0086\u009A\u0089ccf^EIKG]7#>6\u001B\u000F\u000C\u0018\u0014å§ÄøîÌÏýÛ¬\u00AD\u009Fº¼\u0087\u008E\u009A\u0096mljdIASF", "ï\"\t\u008DÜIªo"), 0, false);
            _questionEntry.TooltipText = Localizer.Translate(DecodeText("", "\t\u009FMÞó\u000B\u008C"), 0, false);
            _questionEntry.TextChanged += OnQuestionChanged;

            // Sizes below 14 are raised to 14; larger ones are kept.
            _fontSize = (float)Math.Max(14f, _fontSize);
            var customFont = Font.FromName(_fontName).WithSize(_fontSize);
            _questionEntry.Font = customFont;
            main.PackStart(_questionEntry);

            _pickThoughtButton = new FlatButton(Localizer.Translate(DecodeText(",\u0006\u0017\u0011ëì¼ØÉóÆÚÉ¤¢¥\u009Fº\u0088\u0088\u0086\u009Awc~v[OLXT%g\u00032*&\u0003\u001D\u000EäðûÂõËÞÕÑ´", ""), 0, false)) { HeightRequest = 30, WidthRequest = 200 };
            _pickThoughtButton.TooltipText = Localizer.Translate(DecodeText("", "'êúÊ¨\u0006\u008D"), 0, false);
            _pickThoughtButton.Clicked += OnPickThoughtClicked;
            _pickRow = new HBox();
            _pickRow.HorizontalPlacement = WidgetPlacement.Center;
            _pickRow.PackStart(_pickThoughtButton, false);
            main.PackStart(_pickRow, false);

            _includeChildrenCheck = new ThemedCheckBox(Localizer.Translate(DecodeText("RtEG]^n\u0006'\u00014\u000C\u001F\u0016\u0010\u000BÁèúþÐÈÄÞÑ«\u0088º»\u008D\u0087\u0088Ø¨viPrHDKDX*\r=+#\u0008\0\u0001\u0019ûþ", "Ògïë1²Ôc"), 0, false));
            _includeChildrenCheck.TooltipText = Localizer.Translate(DecodeText("/\u001B\u0018ìèé»ÝÊþÙ×Ê¡¥\u00A0\u009C\u0087\u0087\u0095\u0085\u009Frd{uf@Q[Q\"b\u0006)\u0004+\u0007\u001F\u0011àù÷÷æÈÜöÓ\u00AD¾´\u00A0«²\u0082\u009B\u0097wca", ""), 0, false);
            _includeChildrenCheck.Clicked += OnIncludeChildrenClicked;
            var rowBtns = new HBox();
            var leftSpacer = new Label("") { WidthRequest = 10 };
            var rightSpacer = new Label("") { WidthRequest = 10 };
            rowBtns.PackStart(leftSpacer, true);
            rowBtns.PackStart(_includeChildrenCheck, false);
            rowBtns.PackStart(rightSpacer, true);
            main.PackStart(rowBtns);

            // Creativity Slider
            var vboxSlider = new VBox { Spacing = 5 };
            _creativityLabel = new ThemedLabel(Localizer.Translate(DecodeText("AervNO\u0001wT\u0010#=,\u0007\u000F\u001A2\u0019íïãùëÏÂÚÿ«¨¼¸¹Ë¯\u0081\u009Fc}yawQU", ""), 0, false) + DecodeText("÷ô", "") + $"{_creativity}" + DecodeText("¯", "\u0017Çí½"))
            {
                TextAlignment = Alignment.Center
            };
            _creativityLabel.Font = _creativityLabel.Font.WithSize(14);
            var topRowOfSlider = new HBox();
            topRowOfSlider.HorizontalPlacement = WidgetPlacement.Center;
            topRowOfSlider.PackStart(_creativityLabel, true);
            vboxSlider.PackStart(topRowOfSlider, true);

            _creativitySlider = new ThemedSlider
            {
                MinimumValue = 0,
                Value = _creativity,
                MaximumValue = 100,
                WidthRequest = 200
            };
            _creativitySlider.TooltipText = Localizer.Translate(DecodeText("7\u0013àäàñ³åÂæÑ¯²©½¨¤\u008F\u009F\u009Drfz|sMnXYS)*z\u0018\u0010\u000C\u0011\u0003\u0017óåçãõÇÀÚÉ\u00AD»", ""), 0, false);
            _creativitySlider.ValueChanged += OnCreativityChanged;
            var h0 = new HBox();
            h0.HorizontalPlacement = WidgetPlacement.Center;
            h0.PackStart(_creativitySlider, false);
            vboxSlider.PackStart(h0, false);

            main.PackStart(vboxSlider, false);

            // The topic row
            var rowTopic = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };

            var lblTopic = new ThemedLabel(Localizer.Translate(DecodeText("!\u0005\u0012\u0016îï¡×ôðÃÝÌ§¯º\u0092¹\u008D\u008F\u0083\u0099tna{XJK]WXh\0;?\u0007", "Å\u00809å)ÏöÐx\u0011"), 0, false) + DecodeText("®", "¸Äã3°YAaÙó"));
            lblTopic.MarginBottom = UiPlatform.IsMac ? 0 : 5;
            rowTopic.PackStart(lblTopic, false);

            _topicCombo = new ThemedComboBox { WidthRequest = 100 };
            _topicCombo.TooltipText = Localizer.Translate(DecodeText("f@Q[Q\"b\u001235\0\0\u0003\u001AìÿÕüÎÂÜÔÈª¥¿\u009C¶\u0087\u0081\u009B\u009C-IplzABFR':\u001C>-\u00118\u001C\u0015íüææ", "FAÄÕ\u0005£µÞ"), 0, false);
            _topicCombo.SelectionChanged += OnTopicChanged;
            if (!UiPlatform.IsMac)
            {
                _topicCombo.WidthRequest = 120;
            }

            rowTopic.PackStart(_topicCombo, false);
            main.PackStart(rowTopic, false);

            var rowLang = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            _languageCombo = new ThemedComboBox();
            _languageCombo.WidthRequest = 200;
            // The combo lists every language code except DefaultLanguage, shown by culture display
            // name, in LanguageCodes order.
            foreach (var lang in Localizer.LanguageCodes.Where(code => code != Localizer.DefaultLanguage))
            {
                _languageCombo.Items.Add(new CultureInfo(lang).DisplayName);
            }

            // Determine which language to select
            string langToSelect = LanguageMatcher.BestMatch(
                AppHost.Preferences.RequestLanguage == null
                    ? AppHost.Preferences.UiLanguage
                    : AppHost.Preferences.RequestLanguage,
                Localizer.LanguageCodes,
                DecodeText("\u0090\u0092)^A", "[Z8\u0008ÝM"));

            // Minus one mirrors the +1 in OnLanguageChanged; a match at position 0 of
            // LanguageCodes yields -1.
            _languageCombo.SelectedIndex = Localizer.LanguageCodes.IndexOf(langToSelect) - 1;

            // Overwrites the name copied from settings, so the prompts use the matched language
            // until the user picks another.
            _languageName = new CultureInfo(langToSelect).DisplayName;
            _languageCombo.SelectionChanged += OnLanguageChanged;

            rowLang.PackStart(_languageCombo);
            main.PackStart(rowLang, false);

            _termsButton = new FlatButton(Localizer.Translate(DecodeText("Ws@D@Q\u0013\u0005\"\u00061\u000F\u0012\t\u001D\u0008ÄïÿýíÇÙÝÔ¬\u008D¹¶²\u008A\u008BÝ½ggue\u007FQIgR.=(>)7\u001F\0\u000Cãóûçù", "å¬\u0012nM¿°Õv\u000C\u0010"), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 300
            };
            _termsButton.TooltipText = Localizer.Translate(DecodeText("áÅÒÖ®¯á\u0097´°\u0083\u009D\u008Cf`{QxJN@X4.!;\u0018\n\u000B\u001D\u0017\u0018¨ÊñõÇÛÑÃÛ\u0091¤¼¯\u0086\u0080\u009B¥\u0089wypnTZJbR+'&0\u0010", "ùQ\u000ELFªÏ\u000Cì"), 0, false);
            _termsButton.Clicked += OnTermsClicked;
            var termsRow = new HBox();
            termsRow.HorizontalPlacement = WidgetPlacement.Center;
            termsRow.PackStart(_termsButton, false);
            main.PackStart(termsRow, false);

            _questionsButton = new FlatButton(Localizer.Translate(DecodeText("AervNO\u0001wT\u0010#=,\u0007\u000F\u001A2\u0019íïãùëÏÂÚÿ«¨¼¸¹Ë«\u0096\u0094g{qc{fDZV%\u001C'9(\u0003\u0003\u0006\n", "úc6pc3ä>¡"), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 300
            };
            _questionsButton.TooltipText = Localizer.Translate(DecodeText("ãÇÔÐ¬\u00ADÿ\u0099¶²\u0085\u009B\u008Edbe_zHHFZ6 ?9\u001A\u000C\r\u001F\u0015æ¦ÈóóÁÙÓÍ¥\u0084¦¼°\u0087¾\u0099\u0097u`faowE^TK/=", "E\u0019:\u000F^òÞi¬UÉY"), 0, false);
            _questionsButton.Clicked += OnQuestionsClicked;
            var questionsRow = new HBox();
            questionsRow.HorizontalPlacement = WidgetPlacement.Center;
            questionsRow.PackStart(_questionsButton, false);
            main.PackStart(questionsRow, false);

            _rootBox.PackStart(main, false);

            _canvas = new Canvas();
            // The root box gets canvas bounds equal to the dialog size; HeightChanged later resets
            // them when the editor grows.
            _canvas.AddChild(_rootBox, new Rectangle(0, 0, Width, Height));

            var copyButton = new FlatButton(DecodeText("cuq", "Üðß\u0095"));
            copyButton.TooltipText = Localizer.Translate(DecodeText("eANZR#e\u001304\u000F\u0001\0\u001BëþÖýñÃßÕÏ«¦¾\u0093·\u0084\u0080\u009C\u009D,Au{n", ""), 0, false);
            copyButton.Clicked += OnCopyClicked;
            // The copy button sits 30 pixels from the right edge on Mac and 50 elsewhere, so for a
            // width of 450 it is at x = 420 or 400, with y = 8.
            double realX = UiPlatform.IsMac
                           ? Width - 30
                           : Width - 50;

            _canvas.AddChild(copyButton, realX, 8);
            Content = _canvas;
        }

        protected override void FocusDefaultWidget()
        {
            // Focus goes to the editor only when it is sensitive.
            if (_questionEntry.Sensitive)
            {
                _questionEntry.SetFocus();
            }
        }

        /// <summary>
        /// Centres the dialog on the cursor in screen coordinates. With a surface origin of (100,
        /// 200), a cursor at (300, 150) and a size of 450×380, x = 100 + 300 − 225 = 175 and y =
        /// 200 + 150 − 190 = 160.
        /// </summary>
        public void PositionAt(BrainView view, CursorInfo cursor)
        {
            Point origin = AppHost.ScreenHelper.GetScreenPosition(view.Surface);
            double x = origin.X + cursor.Position.X + Width / -2d;
            double y = origin.Y + cursor.Position.Y + Height / -2d;
            Location = new Point(x, y);
        }

        /// <summary>
        /// Applies the same XOR transform as Decode, with the same four-character key requirement;
        /// the layout code uses this copy.
        /// </summary>
        private static string DecodeText(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
