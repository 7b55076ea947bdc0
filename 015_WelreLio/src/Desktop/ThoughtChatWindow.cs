/*
 * Shows a popup dialog where the user writes a prompt and chooses options: a source thought or the
 * current thought's children, a temperature, a style and an output language. The user then asks an
 * AI assistant to expand or brainstorm under the current thought. The constructor copies the saved
 * settings into fields, builds the layout, wires events and pushes the field values into the
 * controls. GenerateAsync closes the dialog and builds the prompts through AiAssistant. It awaits
 * the completion while a progress notification animates, then turns the reply into an outline that
 * is written to a temporary file, imported and attached under the thought, with duplicates linked
 * to existing thoughts. A result window then lists the created thought IDs, and the static Current
 * points at the open instance until it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using Ixlerio.Layout;
using Ixlerio.TextEditing;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Core.Entities;
using WelreLio.Core.Entities.Imports;
using WelreLio.Core.Results;
using WelreLio.Desktop.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop
{
    /// <summary>
    /// A focus-bound popup tied to one target thought (_thought). Most handlers only copy a
    /// control's value into a field, and GenerateAsync reads those fields when a generation starts.
    /// </summary>
    public class ThoughtChatWindow : PopupDialog, CancellableDialog
    {
        private Screen _screen;
        private PlexView.ThoughtNode _plexNode;
        private MainWindow _mainWindow;
        private PopupWindow _chooser;
        private string _prompt;
        private AiAssistant _assistant;
        private Brain _brain;
        /// <summary>
        /// Starting window height. The prompt editor's HeightChanged handler adds the editor's
        /// extra height to this value, so the window grows with the text instead of scrolling.
        /// </summary>
        private const int BaseHeight = 380;
        private string _fontName;
        private float _fontSize;
        private bool _cancelled;
        private Thought _sourceThought;
        /// <summary>
        /// Mirrors the include-children checkbox. When it is on, _childrenNames holds the joined
        /// names of the target thought's children for the context.
        /// </summary>
        private bool _includeChildren;
        private GenerationStyle _style;
        private float _temperature;
        private GenerationKind _kind;
        /// <summary>
        /// Filled only when the checkbox is switched on. Unchecking leaves the last names here, and
        /// only the flag changes.
        /// </summary>
        private string _childrenNames;
        /// <summary>
        /// The thought that receives the generated outline. OnBrainChanged replaces it with a fresh
        /// copy from the brain when that thought changes.
        /// </summary>
        private Thought _thought;
        private string _language;
        private VBox _rootBox;
        private Canvas _canvas;
        private HBox _sourceRow;
        private ChatTextEntry _promptEntry;
        private StyledButton _sourceButton;
        private StyledCheckBox _includeChildrenCheckBox;
        private StyledLabel _temperatureLabel;
        private StyledSlider _temperatureSlider;
        private StyledComboBox _styleCombo;
        private StyledComboBox _languageCombo;
        private StyledButton _expandButton;
        private StyledButton _brainstormButton;

        /// <summary>
        /// Checks the Edit permission on the target thought each time it is read. BuildLayout
        /// passes its negation to the prompt editor, and GenerateAsync returns early when it is
        /// false.
        /// </summary>
        private bool CanEdit {
            get {
                return _brain.HasPermission(ThoughtPermission.Edit, _thought.Id);
            }
        }

        /// <summary>
        /// Collects the IDs of thoughts created by the import, which are handed to
        /// ThoughtChatResultWindow. Only RememberCreated adds to it.
        /// </summary>
        private List<Guid> _createdThoughtIds = new List<Guid>();

        /// <summary>
        /// The order matters. The fields must be set before BuildLayout, which reads _temperature,
        /// _fontName, _fontSize and CanEdit (CanEdit needs _brain and _thought). AttachEvents must
        /// follow BuildLayout because it subscribes on _promptEntry. UpdateControls and
        /// UpdateSensitivity need every control to exist.
        /// </summary>
        public ThoughtChatWindow(Screen screen, PlexView.ThoughtNode plexNode, MainWindow mainWindow, Brain brain, AiChatSettings settings) : base(mainWindow) {
            _screen = screen;
            _plexNode = plexNode;
            _mainWindow = mainWindow;
            _brain = brain;
            _prompt = settings.Prompt;
            _sourceThought = settings.SourceThought;
            _includeChildren = settings.IncludeChildren;
            _temperature = settings.Temperature;
            _style = settings.Style;
            _thought = settings.Thought;
            _language = settings.Language;
            DisplaySettings display = brain.Context.Display;
            _fontName = display.FontName;
            // The active thought gets a 1.2 times larger font, so a base size of 12 becomes 14.4
            // here; BuildLayout later raises any size below 14 to 14.
            _fontSize = PlexController.Current.ThoughtFontSize * (_thought.Id == PlexController.Current.ActiveThoughtId ? 1.2f : 1f);
            InitializeAssistant();
            BuildLayout();
            AttachEvents();
            UpdateControls();
            UpdateSensitivity();
            Current = this;
        }

        private void InitializeAssistant() {
            // Each dialog gets its own assistant with the app-wide AI configuration and a new HTTP
            // client taken from the registered IHttpClientFactory.
            _assistant = new AiAssistant(App.AiConfiguration, App.Services.GetService<IHttpClientFactory>().CreateClient());
        }

        private void OnHelpClicked(object sender, EventArgs e) {
            // Opens a help page in the browser; the target comes from Decode.
            Browser.Open(Decode("", "út®a"), true);
        }

        /// <summary>
        /// Anchors the chooser under the source button, widened to 300 pixels. When the chooser is
        /// disposed, focus returns to the prompt editor.
        /// </summary>
        private void OnChooseSourceClicked(object sender, EventArgs e) {
            Rectangle bounds = App.WidgetGeometry.GetScreenBounds(_sourceButton);
            bounds.Width = 300d;
            ThoughtChooserWindow chooser = new ThoughtChooserWindow(_sourceButton, bounds, this, _brain, CreateChooserHeader());
            _chooser = chooser;
            _chooser.Disposed += (object s, EventArgs args) => {
                _promptEntry.SetFocus();
            };
            chooser.ThoughtChosen += OnThoughtChosen;
            // These two lines keep the source button and the include-children checkbox mutually
            // exclusive. The button is enabled only while the box is unchecked, and the box only
            // while no source thought is set. The pair is repeated after every change to either
            // value.
            _sourceButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _sourceThought == null;
        }

        /// <summary>
        /// Ignores the "search more" entry and any event without a click. A click on a thought with
        /// OpenRequested activates that thought in the app and returns with the chooser still open.
        /// A plain click reloads the thought from the brain, makes it the source and labels the
        /// button with its name. Any clicked item closes the chooser.
        /// </summary>
        private void OnThoughtChosen(object sender, ThoughtChosenEventArgs e) {
            if (e.Item is SearchMoreItem) {
                return;
            }
            if (e.ClickCount > 0) {
                if (e.Item.Kind == ChooserItemKind.Thought) {
                    if (e.OpenRequested) {
                        AppUi.ActivateThought(e.Item.Thought.Id);
                        return;
                    }
                    _sourceThought = _brain.GetThought(e.Item.Thought.Id).Thought;
                    _sourceButton.Label = _sourceThought.Name;
                }
                CloseChooser();
            }
            _sourceButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _sourceThought == null;
        }

        /// <summary>
        /// Disposing the chooser raises its Disposed handler, which puts focus back in the prompt
        /// editor. OnChooseSourceClicked must have run first so that _chooser is set.
        /// </summary>
        private void CloseChooser() {
            _chooser.Dispose();
        }

        /// <summary>
        /// Builds the chooser's header bar with a themed background and a single menu button packed
        /// at the end.
        /// </summary>
        private Widget CreateChooserHeader() {
            HBox header = new HBox() { Spacing = 5d, MinHeight = 24d };
            header.BackgroundColor = Platform.IsDarkMode ? AppColors.DarkHeaderBackground : AppColors.LightHeaderBackground;
            IconButton menuButton = new IconButton(Decode("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ2ïè÷òí\u008BïÜ×¬©¡²\u009F\u0091\u009F\u0086\u0096o&nuiMD\\Jn7 2", "Úo\u008C-\u000C\u000B¸Àp9Ko\u0018\u00A0"), (string)null) {
                MinWidth = 24d,
                MinHeight = 24d,
                Flat = true,
                TooltipText = Lang.Get(Decode("", "1['\u00A0\u0008"), 0, false)
            };
            menuButton.Click += (object sender, EventArgs e) => {
                Menu menu = ShowChooserMenu(menuButton);
                // On macOS the button is shown pressed while its menu is open and released when
                // the menu closes.
                if (Platform.IsMac) {
                    menuButton.Pressed = true;
                    menu.Closed += (object s, EventArgs args) => {
                        menuButton.Pressed = false;
                    };
                }
            };
            header.PackEnd(menuButton);
            return header;
        }

        /// <summary>
        /// The menu holds one item that clears the source thought, enabled only when one is set.
        /// Clearing resets the button label and closes the chooser. It then reapplies the
        /// sensitivity rule, so the include-children checkbox becomes available again.
        /// </summary>
        private Menu ShowChooserMenu(IconButton button) {
            Menu menu = AppUi.CreateMenu();
            Menu​Item clearItem = new MenuItem();
            clearItem.Label = Lang.Get(Decode("", "ðd\u0085ñt\u0096²"), 0, false);
            clearItem.Sensitive = _sourceThought != null;
            clearItem.Clicked += (object sender, EventArgs e) => {
                _sourceThought = null;
                _sourceButton.Label = Lang.Get(Decode("\u0086\u00A0±»±\u0082Â²\u0093Va\u007FbyMXt_/-=7)\r\u0004\u001C=éæâúû\u008DùÔÌü©£\u00A0¾\u009A\u009D¤\u009F\u0091sj|o", "'Ã4£\u0012\u008B6"), 0, false);
                CloseChooser();
                _sourceButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
                _includeChildrenCheckBox.Sensitive = _sourceThought == null;
            };
            menu.Items.Add(clearItem);
            WidgetHelper.ShowMenuBelow(menu, button);
            return menu;
        }

        /// <summary>
        /// Derives a 16-bit seed from the sum of the first four key characters, so the key needs at
        /// least four. Each character is XORed with (seed + 7·i) % 255; % binds tighter than ^, so
        /// the mask stays between 0 and 254. With a seed of 300, character 0 is XORed with 45 and
        /// character 1 with 52. Applying the same key twice gives back the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Keeps _prompt in step with the editor, so GenerateAsync and the saved settings see the
        /// latest text.
        /// </summary>
        private void OnPromptChanged(object sender, EditorTextChangedEventArgs e) {
            _prompt = _promptEntry.Text;
        }

        /// <summary>
        /// Reads the children's names only when the box is switched on, so their names reflect that
        /// moment rather than the moment of generation.
        /// </summary>
        private void OnIncludeChildrenClicked(object sender, EventArgs e) {
            _includeChildren = _includeChildrenCheckBox.Active;
            if (_includeChildren) {
                _childrenNames = GetChildrenNames();
            }
            _sourceButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _sourceThought == null;
        }

        /// <summary>
        /// Snaps the slider to multiples of 5 with Math.Round's default to-even rounding: 37 gives
        /// 7.4, rounds to 7 and becomes 35; 32.5 gives 6.5, rounds to 6 and becomes 30. If writing
        /// Value raises ValueChanged again, the already rounded value passes through unchanged.
        /// </summary>
        private void OnTemperatureChanged(object sender, EventArgs e) {
            int step = 5;
            double rounded = Math.Round(_temperatureSlider.Value / step) * step;
            if (_temperatureSlider.Value != rounded) {
                _temperatureSlider.Value = rounded;
            }
            _temperature = (float)_temperatureSlider.Value;
            // Unlike UpdateControls, which casts the temperature to int, this shows the float as
            // is.
            _temperatureLabel.Text = string.Concat(Lang.Get(Decode("´\u009E\u009Fjbs5c@d_Q0+;.&\r\u0001\u0013\u000FåÿûöÎãÇÔÐ¬\u00ADÿ\u009B\u00AD\u0083\u008C\u0080\u0092ucea", ""), 0, false), Decode("¡\u0082", "çÚÖ\u0002ëH¿\u0011Y"), $"{_temperature}", Decode("\u0006", "ÛCÀC=O¡ó"));
        }

        /// <summary>
        /// Parses the selected text as a GenerationStyle name. The combo items come from Lang.Get,
        /// so text that matches no enum name leaves _style unchanged.
        /// </summary>
        private void OnStyleChanged(object sender, EventArgs e) {
            GenerationStyle style;
            if (Enum.TryParse<GenerationStyle>(_styleCombo.SelectedText, out style)) {
                _style = style;
                Log.Info(LogFormatter.Format(Decode("", "iNb\u009E") + _style.ToString(), Array.Empty<object>()), 216);
            }
        }

        /// <summary>
        /// _language keeps the display name for the prompts, while the app setting stores the
        /// language code. The +1 mirrors BuildLayout, which leaves Lang.SystemLanguage out of the
        /// combo and subtracts one when selecting. The mapping holds when that entry comes first in
        /// SupportedLanguages.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e) {
            _language = _languageCombo.SelectedText;
            App.Settings.AiLanguage = Lang.SupportedLanguages[_languageCombo.SelectedIndex + 1];
        }

        /// <summary>
        /// An async void event handler. It records the kind in _kind, which GenerateAsync also
        /// reads for the prompts, the import and the deduplication.
        /// </summary>
        private async void OnExpandClicked(object sender, EventArgs e) {
            _kind = GenerationKind.Expand;
            await GenerateAsync(_kind);
        }

        private async void OnBrainstormClicked(object sender, EventArgs e) {
            _kind = GenerationKind.Brainstorm;
            await GenerateAsync(_kind);
        }

        /// <summary>
        /// Runs one generation end to end. Failures and cancellation are routed to HandleError and
        /// skip NotifyCompleted. The finally block clears AppUi.AiCancellation on every exit from
        /// the try, so a later generation starts with a new source.
        /// </summary>
        private async Task GenerateAsync(GenerationKind kind) {
            if (!CanEdit) {
                return;
            }
            Notification notification = CreateProgressNotification(kind);
            // Closes the dialog before the slow request. Disposing raises OnDisposed, which clears
            // Current, and it unsubscribes from brain changes. The method keeps reading this
            // instance's fields afterwards.
            Dispose();
            // Publishing the source on AppUi lets code elsewhere cancel the running request.
            // progressStop is separate, so the progress animation can be halted without signalling
            // a cancellation.
            AppUi.AiCancellation = new CancellationTokenSource();
            CancellationTokenSource cancellation = AppUi.AiCancellation;
            CancellationTokenSource progressStop = new CancellationTokenSource();
            try {
                string systemPrompt = _assistant.BuildSystemPrompt(_kind, _language);
                string context = _assistant.BuildContext(_kind, _prompt, _style, _sourceThought, _includeChildren, _childrenNames);
                string instruction = _assistant.GetInstruction(_kind);
                string userPrompt = _assistant.BuildUserPrompt(_kind, instruction, context, _prompt, _language);
                // The slider's 0–100 range becomes the model's 0–1 range; for example, 70 becomes
                // 0.7.
                float temperature = _temperature / 100f;
                string model = App.Settings.AiModel == AiModelChoice.Default ? OpenAI.ObjectModels.Models.Gpt_4o : _assistant.GetModelName(App.Settings.AiModel);
                notification = UpdateNotification(notification, null, 10);
                // Started without awaiting. From 10 up to 90 over 50 seconds it adds one point
                // about every 0.625 seconds, until progressStop or the cancellation token fires.
                _ = AnimateProgressAsync(notification, progressStop.Token, cancellation.Token, 10d, 90d, TimeSpan.FromSeconds(50d));
                cancellation.Token.ThrowIfCancellationRequested();
                string response = await _assistant.CompleteAsync(systemPrompt, userPrompt, temperature, model, cancellation.Token);
                // A blank reply is logged and turned into an exception, so the user gets the
                // failure notification instead of an empty import.
                if (string.IsNullOrWhiteSpace(response)) {
                    Log.Error(LogFormatter.Format(Decode("ÕëæìÌÄÂÝ\u009F\u00A0¿»¶Â¦\u0080\u0092\u0090GD4lCZ\u0010YK) s5\u0013H\n\u001B\rðò¼", "\u0006ñâ¬\""), Array.Empty<object>()), 267);
                    throw new Exception(Decode("UkflLDB]\u001F ?;6B&\0\u0012\u0010ÄÅ³íÀÛ\u008FØÈ¨§ò¶\u0092Ç\u008B\u0098\u008Cpr<", "7\u0010\u0005º6+\u0081hBÉ¹ÙF"));
                }
                Log.Info(LogFormatter.Format(Decode("_qhRF^D[e*!5\u000CH \u0006\u0018êÊÛ£\u0080", "m`MñE") + response, Array.Empty<object>()), 272);
                cancellation.Token.ThrowIfCancellationRequested();
                // Stops the animation before jumping to 90, so the timer cannot keep adding points
                // over the explicit value.
                progressStop.Cancel();
                notification = UpdateNotification(notification, Lang.Get(Decode("", ""), 0, false), 90);
                // When expanding with a prompt identical to the thought's name, the reply's root
                // item is presumably that same thought. It is stripped so the thought is not
                // nested under itself.
                bool stripRoot = kind == GenerationKind.Expand && _prompt == _thought.Name;
                cancellation.Token.ThrowIfCancellationRequested();
                await ApplyResultAsync(response, _thought.Id, _kind, stripRoot);
                // Saves the settings used for this run so the next dialog can start from them. The
                // result window receives the IDs that the import collected.
                App.LastAiChatSettings = new AiChatSettings(_prompt, _sourceThought, _includeChildren, _temperature, _style, _thought, _language);
                ThoughtChatResultWindow resultWindow = new ThoughtChatResultWindow(_screen, _plexNode, _mainWindow, _brain, _createdThoughtIds, App.LastAiChatSettings);
                resultWindow.CenterOn(_mainWindow);
                resultWindow.Show();
            } catch (Exception ex) {
                HandleError(ex, notification, progressStop);
                return;
            } finally {
                AppUi.AiCancellation = null;
            }
            NotifyCompleted(kind, notification);
        }

        /// <summary>
        /// Builds the running notification from a localized label plus the thought name, chosen by
        /// kind. It starts at progress 1, raises the level to High after creation, and publishes it
        /// at once.
        /// </summary>
        private Notification CreateProgressNotification(GenerationKind kind) {
            Notification notification = Notification.Create(kind == GenerationKind.Expand
                ? Lang.Get(Decode("Ó÷ÄÀÜÝï\u0089¦\u0082µ\u008B\u009E\u0095\u0091uOjxxVJFP/)\n<=\u000F\u0005\u0016V8ããñéÃÝÙÙÙ\u0091¤¼¯\u0086\u0080\u009B¥\u0089wypnTZJ", ""), 0, false) + Decode("lq", "") + _thought.Name + Decode("", "`+,æ@\u008A\u000C\n")
                : Lang.Get(Decode("", "/b\u0012:°³ÆÅA"), 0, false) + Decode("gl", "") + _thought.Name + Decode("ÌÛÒ*", "\u0002){H.\u0016,ÕZ1Ü{"),
                Notification.NotificationStage.Running, NotificationLevel.Normal);
            notification.Progress = 1;
            notification.Level = NotificationLevel.High;
            App.Notifications.Publish(notification);
            return notification;
        }

        /// <summary>
        /// Applies only the parts that were passed: non-blank text, a progress value and a stage.
        /// It republishes on every call, so even a call with no changes refreshes the display.
        /// </summary>
        private Notification UpdateNotification(Notification notification, string text = null, int? progress = null, Notification.NotificationStage? stage = null) {
            if (!string.IsNullOrWhiteSpace(text)) {
                notification.Text = text;
            }
            if (progress.HasValue) {
                notification.Progress = progress.Value;
            }
            if (stage.HasValue) {
                notification.Stage = stage.Value;
            }
            App.Notifications.Publish(notification);
            return notification;
        }

        /// <summary>
        /// Closes the progress notification at 100 percent as Completed, then publishes a separate
        /// low-level message naming the thought.
        /// </summary>
        private void NotifyCompleted(GenerationKind kind, Notification notification) {
            string message = kind == GenerationKind.Expand
                ? Lang.Get(Decode("ìÆ×Ñ«¬ü\u0098\u0089³\u0086\u009A\u0089ccf^EIKG]7#>6\u001B\u000F\u000C\u0018\u0014å§ÔøðÀëÖÔ¤º®¢´\u008A\u008C¦\u0091n}h~iw_@L#3;'9", "\u001B\u0092L®²ÇBË×\""), 0, false) + Decode("àå", "÷¾CÆ\u0093\u009AG") + _thought.Name + Decode("\u0010\u0017", "ß\t¢¦â\u0016\u0010|~Ãñç")
                : Lang.Get(Decode("æÀÑÛÑ¢â\u0092³µ\u0080\u0080\u0083\u009AmxT\u007FOM]WI-$<\u001D\t\u0006\u0002\u001A\u001B\u00ADÎþöúáÈÚÞ°¨¤¾°\u0082¯\u009B\u0093nmD\u007FqPK[N2", "\u001EgËQ"), 0, false) + Decode("PU", "") + _thought.Name + Decode("\u009Fê", "\u008BÛjëÜ^å");
            UpdateNotification(notification, null, 100, Notification.NotificationStage.Completed);
            Notification done = Notification.Create(message, Notification.NotificationStage.Message, NotificationLevel.Low);
            App.Notifications.Publish(done);
        }

        /// <summary>
        /// Stops the animation first so it cannot republish a closed notification. A cancellation
        /// marks the notification Completed and posts a "cancelled" message. Any other error also
        /// marks it Completed, then posts a failure message with the exception text appended.
        /// </summary>
        private void HandleError(Exception exception, Notification notification, CancellationTokenSource progressStop) {
            progressStop.Cancel();
            if (exception is OperationCanceledException) {
                UpdateNotification(notification, null, null, Notification.NotificationStage.Completed);
                Notification cancelled = Notification.Create(Lang.Get(Decode("", "Væ|´z"), 0, false), Notification.NotificationStage.Message, NotificationLevel.Low);
                App.Notifications.Publish(cancelled);
                return;
            }
            UpdateNotification(notification, null, null, Notification.NotificationStage.Completed);
            Notification failure = Notification.Create(Lang.Get(Decode("ºolxtE\u0007q^j-#&=\t\u001C(\u0013\u0013áùóíÉÈÀñÕ¢¦¾¿ñ\u00A0\u008C\u009D\u0097fn", ""), 0, false) + Decode("{B", "") + exception.Message, Notification.NotificationStage.Message, NotificationLevel.Low);
            App.Notifications.Publish(failure);
        }

        /// <summary>
        /// Adds one point per tick, each tick lasting duration / (to − from) seconds. Counting
        /// starts from the current Progress rather than from, and the loop ends once Progress
        /// reaches to or either token fires. The check after the delay keeps a value set elsewhere
        /// during the wait, such as 90, from being pushed past to.
        /// </summary>
        private async Task AnimateProgressAsync(Notification notification, CancellationToken stopToken, CancellationToken cancelToken, double from, double to, TimeSpan duration) {
            while (!stopToken.IsCancellationRequested && !cancelToken.IsCancellationRequested && notification.Progress < to) {
                await Task.Delay(TimeSpan.FromSeconds(duration.TotalSeconds / (to - from)));
                if (notification.Progress < to) {
                    notification.Progress += 1;
                    App.Notifications.Publish(notification);
                }
            }
        }

        /// <summary>
        /// A brainstorm reply is first converted to outline text; an expand reply is taken as
        /// outline text already. Text that fails the outline check is only logged, so the caller
        /// goes on to show the result window with whatever IDs were collected.
        /// </summary>
        private async Task ApplyResultAsync(string text, Guid parentId, GenerationKind kind, bool stripRoot) {
            if (kind == GenerationKind.Brainstorm) {
                text = _assistant.ConvertToOutline(text);
            }
            if (OutlineTextSource.IsValidOutline(text)) {
                await ImportOutlineAsync(text, parentId, stripRoot, kind);
            } else {
                Log.Error(LogFormatter.Format(Decode("ÝÄÆÊÄÜ°®¶ù\u0094\u0082\u0096\u0081Ük~fuIIK\u0015K\"9q5>\n\u000B\u001B\tïìô¹", "h¬Û©ZY\u0092=Ö"), Array.Empty<object>()), 378);
            }
        }

        /// <summary>
        /// Writes the outline to a temporary file named by a new GUID and imports that file under
        /// parentId. It attaches the imported batch, links any duplicates to existing thoughts and
        /// records the thoughts that result. Both failure paths delete the file before throwing, so
        /// GenerateAsync reports the error.
        /// </summary>
        private async Task ImportOutlineAsync(string text, Guid parentId, bool stripRoot, GenerationKind kind) {
            string folder = App.Paths.GetTempFolder();
            string fileName = Guid.NewGuid().ToString();
            string tempPath = Path.Combine(folder, fileName) + Decode("J\u001F\n\r", "o+Ùï");
            // Removes the root item and outdents what remains, so the root's children become
            // direct children of the target thought.
            if (stripRoot) {
                text = _assistant.StripRootItem(text);
                text = _assistant.OutdentItems(text);
            }
            // For brainstorming, drops reply lines that exactly match existing child names of
            // parentId, indentation included. Except also removes repeated lines: for
            // ["A","B","A"] with existing ["B"] the result is ["A"]. The text is rebuilt only when
            // the count changed, so an unchanged reply keeps its original line breaks.
            if (kind == GenerationKind.Brainstorm && _brain.CurrentFamily.Children.Count > 0) {
                List<string> lines = text.Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
                ChildrenResult children = _brain.GetChildren(parentId, false, false);
                if (children.Succeeded()) {
                    List<string> existingNames = children.Data.Children.Select(child => child.Name).ToList();
                    List<string> remaining = lines.Except(existingNames).ToList();
                    if (remaining.Count != lines.Count) {
                        text = string.Join('\n', remaining);
                    }
                }
            }
            // Called with the default token, so this write cannot be cancelled by the AI
            // cancellation source.
            await File.WriteAllTextAsync(tempPath, text, default(CancellationToken));
            Guid batchId = Guid.NewGuid();
            Guid importId = Guid.NewGuid();
            // The batch and import IDs are new for each call and are needed to fetch the batch
            // afterwards. The progress callback ignores its messages.
            ImportResult importResult = App.Services.GetService<IImportService>().Import(new OutlineTextSource(_brain, false), tempPath, importId, _brain.Info.Id, true, batchId, parentId, null, (string message) => {
            });
            if (!importResult.Success) {
                Log.Error(LogFormatter.Format(Decode("", "ö.Iðñ«\u0015ý") + importResult.ErrorMessage, Array.Empty<object>()), 412);
                File.Delete(tempPath);
                throw new Exception(Decode("^KED\\24':2C\u000C\u0010\u0011\u0013ãé®»", "") + importResult.ErrorMessage);
            }
            ImportBatch batch = _brain.GetImportBatch(importId, batchId);
            ItemResult<ImportAttachResult> attachResult = _brain.AttachImport(parentId, batch, true, false);
            // Each reported duplicate is resolved by linking the existing thought rather than
            // creating a copy. The resolved batch replaces the attached one, so the recorded IDs
            // come from the final batch.
            if (attachResult.Item.HasDuplicates) {
                DuplicateResolution resolution = new DuplicateResolution();
                Log.Warning(LogFormatter.Format(Decode("0\u001BëéáûÕÍË\u0096Ò±¿¾°\u008E\u0082Î\u0096\u0093j\u007FspNT\u000EVS-,=1<\u0012\u001EN", "r\u0096ôyxú99Ôëìr\u0011²"), Array.Empty<object>()), 424);
                ItemResult<ImportBatch> resolved;
                foreach (KeyValuePair<Guid, string> duplicate in attachResult.Item.Duplicates) {
                    resolution.Actions.Add(duplicate.Key, DuplicateAction.LinkExisting);
                    Log.Warning(LogFormatter.Format(string.Concat($"{duplicate.Key}", Decode("", ""), duplicate.Value), Array.Empty<object>()), 428);
                }
                resolved = _brain.ResolveImport(attachResult.Item.Pending, resolution, true);
                batch = resolved.Item;
                if (resolved.Failed()) {
                    Log.Error(LogFormatter.Format(string.Concat(Decode("vS-,=1<\u0012M\u0006\u001EñæüâêÌÃÝ\u009A§©¦º¸\u0080ÑÒ", ""), $"{resolved.Errors}"), Array.Empty<object>()), 436);
                    File.Delete(tempPath);
                    throw new Exception(Decode("", "\u0089tdkG\u0087íÊÎ=Ï") + resolved.Errors.FirstOrDefault());
                }
                Log.Debug(LogFormatter.Format(Decode("", "çéLDÒ`¯:æ"), Array.Empty<object>()), 441);
            }
            // Records the final batch's thoughts, then removes the temporary file.
            RememberCreated(batch.Thoughts.ToList());
            File.Delete(tempPath);
        }

        /// <summary>
        /// Appends each thought's ID to _createdThoughtIds without checking for repeats.
        /// </summary>
        private void RememberCreated(List<Thought> thoughts) {
            foreach (Thought thought in thoughts) {
                _createdThoughtIds.Add(thought.Id);
            }
        }

        /// <summary>
        /// Reads the direct children of the target thought, not of the source thought, and joins
        /// their names with a separator given by Decode. A failed lookup is logged with the thought
        /// ID and the first error.
        /// </summary>
        private string GetChildrenNames() {
            List<string> names = new List<string>();
            ChildrenResult children = _brain.GetChildren(_thought.Id, false, false);
            if (!children.Succeeded()) {
                Log.Error(LogFormatter.Format(string.Concat(Decode("ÙÎÝÃÒ\u009Dª¤¦ù\u0087\u0082\u009AÕ\u0088ldg~HS\u000ERN\":9x9\t\u001FT/êæåðöÑ\u008C", ""), $"{_thought.Id}", Decode("þë", "Ø/xDDÂï\u0095õ²\u0092{þ"), children.Errors.FirstOrDefault()), Array.Empty<object>()), 461);
            }
            foreach (Thought child in children.Data.Children) {
                names.Add(child.Name);
            }
            return string.Join(Decode(">9", "]ðC\u0080Vô'¦ºÁ\u0083"), names);
        }

        /// <summary>
        /// Caps the prompt at 1024 characters. When the editor grows, the window, canvas and root
        /// box are resized together: an extra height of 40 makes all of them 420 high. The brain
        /// subscription is removed again in Dispose.
        /// </summary>
        private void AttachEvents() {
            _promptEntry.KeyReleased += (object sender, KeyEventArgs e) => {
            };
            _promptEntry.SetMaxLength(1024);
            _promptEntry.KeyPressed += (object sender, KeyEventArgs e) => {
            };
            _promptEntry.HeightChanged += (object sender, HeightChangedEventArgs args) => {
                Height = BaseHeight + args.ExtraHeight;
                _canvas.HeightRequest = BaseHeight + args.ExtraHeight;
                WidgetHelper.SetChildBounds(_canvas, _rootBox, new Rectangle(0d, 0d, Width, Height));
                _rootBox.HeightRequest = BaseHeight + args.ExtraHeight;
            };
            _brain.Context.Changed += OnBrainChanged;
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Enables every control except the source button and the checkbox, which follow the
        /// mutual-exclusion rule.
        /// </summary>
        private void UpdateSensitivity() {
            _promptEntry.Sensitive = true;
            _sourceButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _sourceThought == null;
            _temperatureSlider.Sensitive = true;
            _styleCombo.Sensitive = true;
            _expandButton.Sensitive = true;
            _brainstormButton.Sensitive = true;
        }

        public void Cancel() {
            _cancelled = true;
        }

        /// <summary>
        /// Pushes the fields into the controls. OnBrainChanged calls it again, so style items are
        /// added only while the combo is empty, to avoid duplicates. Concise selects index 0 and
        /// any other style selects index 1. Writing the slider value may run OnTemperatureChanged
        /// and snap it to a multiple of 5.
        /// </summary>
        private void UpdateControls() {
            _promptEntry.Text = _prompt;
            _promptEntry.MoveCaretToEnd();
            _sourceButton.Label = _sourceThought != null
                ? _sourceThought.Name
                : Lang.Get(Decode("\u0086\u00A0±»±\u0082Â²\u0093Va\u007FbyMXt_/-=7)\r\u0004\u001C=éæâúû\u008DùÔÌü©£\u00A0¾\u009A\u009D¤\u009F\u0091sj|o", "\u0080F>½Ä_Á¯"), 0, false);
            _includeChildrenCheckBox.State = _includeChildren ? CheckBoxState.On : CheckBoxState.Off;
            _temperatureLabel.Text = string.Concat(Lang.Get(Decode("ù\u00ADª¾¶\u0087É¯\u009C¨ldg~HSiPR&80,6\t\u00030\u0012ãåÿð°æÞÖÛµ¡¹¿©\u009D", ""), 0, false), Decode("¦\u0083", ""), $"{(int)_temperature}", Decode("\u0014", "^pûf(¯"));
            _temperatureSlider.Value = _temperature;
            if (_styleCombo.Items.Count == 0) {
                _styleCombo.Items.Add(Lang.Get(Decode("CgtpLM\u001FyV\u0012%;.\u0005\u0001\u00040\u001BëéáûÕÁÀØù\u00ADª¾¶\u0087É\u00AD\u0094\u0088al}kIB]", "Å\u0081Øæh»¿"), 0, false));
                _styleCombo.Items.Add(Lang.Get(Decode("bDUW-.~\u001671\u0004\u001C\u000FæàûÑøÊÎÀØ´®¡»\u0098\u008A\u008B\u009D\u0097g)B|oW", "½O\u001Dû,"), 0, false));
            }
            _styleCombo.SelectedIndex = _style != GenerationStyle.Concise ? 1 : 0;
        }

        /// <summary>
        /// Clears the static instance and removes any highlight from the plex view.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e) {
            Current = null;
            if (PlexController.Current != null) {
                PlexController.Current.SetHighlight(null);
            }
        }

        /// <summary>
        /// Reacts only to a change for the target thought. A deletion closes the dialog. Otherwise
        /// the thought is reloaded, and the dialog also closes if the thought is now forgotten and
        /// forgotten thoughts are hidden. Any remaining change refreshes the controls on the UI
        /// thread through Application.Invoke.
        /// </summary>
        private void OnBrainChanged(object sender, BrainChangedEventArgs e) {
            ThoughtChange change = e.Changes.Thoughts.FirstOrDefault(c => c.ThoughtId == _thought.Id);
            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange))) {
                if (change.IsDeleted) {
                    Dispose();
                    return;
                }
                ThoughtResult result = _brain.GetThought(_thought.Id);
                _thought = result.Thought;
                if (_thought.ForgottenDateTime.HasValue && !_brain.ShowForgottenThoughts) {
                    Dispose();
                    return;
                }
                Application.Invoke(() => {
                    UpdateControls();
                }, true);
            }
        }

        /// <summary>
        /// Keeps the popup open while the language drop-down list is open, so choosing a language
        /// does not dismiss the dialog.
        /// </summary>
        public override bool CloseOnFocusLost {
            get {
                return _languageCombo == null || !_languageCombo.IsDropDownOpen;
            }
        }

        /// <summary>
        /// Detaches from the brain's Changed event so a closed dialog no longer reacts to brain
        /// changes.
        /// </summary>
        protected override void Dispose(bool disposing) {
            _brain.Context.Changed -= OnBrainChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a fixed 450 × 380 column of centered rows inside a 20-pixel margin: title,
        /// prompt, source, children option, temperature, style, language and the two action
        /// buttons. The column sits in a root box on a canvas, and the help button is placed over
        /// the top-right corner.
        /// </summary>
        private void BuildLayout() {
            Width = 450d;
            Height = 380d;
            _rootBox = new VBox() { Margin = new WidgetSpacing(0d, 0d, 0d, 0d), Spacing = 0d };
            VBox content = new VBox() { Margin = new WidgetSpacing(20d, 20d, 20d, 20d), Spacing = Platform.IsMac ? 15 : 13 };

            StyledLabel titleLabel = new StyledLabel(Lang.Get(DecodeText("wS $ 1s%\u0002&\u0011ïòéýèäÏßÝÍ§¹½´\u008C\u00AD\u0099\u0096\u0092ij:OMYYTp$!6", "ëûI\u0002µ\u0015èö"), 0, false) + DecodeText("\u009E", "lò$!\u009AVr\u0012")) { TextAlignment = Alignment.Center };
            titleLabel.Font = titleLabel.Font.WithSize(18d).WithWeight(FontWeight.Medium);
            HBox titleRow = new HBox();
            titleRow.PackStart(titleLabel, true);
            content.PackStart(titleRow);

            // The last-but-one argument receives !CanEdit, tying the editor to the edit permission
            // checked at construction.
            _promptEntry = new ChatTextEntry(EditorMode.MultiLine, true, !CanEdit, true);
            _promptEntry.Options.ScrollMode = ScrollMode.Automatic;
            _promptEntry.PlaceholderText = Lang.Get(DecodeText("", "L\u0083\u0011ô$V"), 0, false);
            _promptEntry.TooltipText = Lang.Get(DecodeText("0\u0012ãåÿð°äÅçÒ®½¨¾©£\u008E\u009C\u009Csi{\u007FrJo[X,(){\u0008\u000C\u001A\u0018\u001B1çàñÏÍÆÜÃ×µ", ""), 0, false);
            _promptEntry.TextChanged += OnPromptChanged;
            // Raises the font size to at least 14, so 12 becomes 14 while 14.4 stays.
            _fontSize = (float)Math.Max(14f, _fontSize);
            Font font = Font.FromName(_fontName).WithSize(_fontSize);
            _promptEntry.Font = font;
            content.PackStart(_promptEntry);

            _sourceButton = new StyledButton(Lang.Get(DecodeText("·\u0093ce\u007Fp0dEgR.=(>)#\u000E\u001C\u001CòæúüóÍîØÙÓ©ªú\u0088\u0087\u009D³\u0098\u0090rhlovA_BY-8", ""), 0, false)) { HeightRequest = 30d, WidthRequest = 200d };
            _sourceButton.TooltipText = Lang.Get(DecodeText("|V'!;<L(\u0019#\u0016êùôòÕïÊØØ¶ª¦°\u008F\u0089ª\u009C\u009Dhdu7sBZvS->4 +2\u0005\u001B\u000EåáäÃñÊÀÇÓ±", "\u001C*(É4 \u0099"), 0, false);
            _sourceButton.Clicked += OnChooseSourceClicked;
            _sourceRow = new HBox();
            _sourceRow.HorizontalPlacement = WidgetPlacement.Center;
            _sourceRow.PackStart(_sourceButton, false);
            content.PackStart(_sourceRow, false);

            _includeChildrenCheckBox = new StyledCheckBox(Lang.Get(DecodeText("", ""), 0, false));
            _includeChildrenCheckBox.TooltipText = Lang.Get(DecodeText("ÅáîúòÃ\u0085óÐ\u0094¯¡\u00A0»\u008B\u009E¶\u009Dnb|thJE_|V'!;<L<\u0003\u0012=íåÿþÓÍÁðÒ¶\u0088½·\u0094\u0082\u0096\u0081¨kd~mIW", "¤5\u0004£\nÌ"), 0, false);
            _includeChildrenCheckBox.Clicked += OnIncludeChildrenClicked;
            HBox checkRow = new HBox();
            // The two expanding empty labels on either side center the checkbox in its row.
            Widget leftSpacer = new Label("") { WidthRequest = 10d };
            Widget rightSpacer = new Label("") { WidthRequest = 10d };
            checkRow.PackStart(leftSpacer, true);
            checkRow.PackStart(_includeChildrenCheckBox, false);
            checkRow.PackStart(rightSpacer, true);
            content.PackStart(checkRow);

            VBox temperatureBox = new VBox() { Spacing = 5d };
            _temperatureLabel = new StyledLabel(string.Concat(Lang.Get(DecodeText("", "0Ã=±òû"), 0, false), DecodeText("åÆ", "n\u0010 AÀï"), $"{_temperature}", DecodeText("^", ""))) { TextAlignment = Alignment.Center };
            _temperatureLabel.Font = _temperatureLabel.Font.WithSize(14d);
            HBox temperatureLabelRow = new HBox();
            temperatureLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            temperatureLabelRow.PackStart(_temperatureLabel, true);
            temperatureBox.PackStart(temperatureLabelRow, true);
            // The slider covers 0–100, the same scale the label shows and that GenerateAsync
            // divides by 100.
            _temperatureSlider = new StyledSlider() {
                MinimumValue = 0d,
                Value = _temperature,
                MaximumValue = 100d,
                WidthRequest = 200d
            };
            _temperatureSlider.TooltipText = Lang.Get(DecodeText("û¯¬¸´\u0085Ç±\u009Eªnba|J]wRP >2.\u0008\u0007\u00012\u0014åçýþ\u008EäÜÐÝ·£§±«\u009F¹\u009B\u0094o~xh", "\u0086ª:T\u0083±¾"), 0, false);
            _temperatureSlider.ValueChanged += OnTemperatureChanged;
            HBox sliderRow = new HBox();
            sliderRow.HorizontalPlacement = WidgetPlacement.Center;
            sliderRow.PackStart(_temperatureSlider, false);
            temperatureBox.PackStart(sliderRow, false);
            content.PackStart(temperatureBox, false);

            HBox styleRow = new HBox() { HorizontalPlacement = WidgetPlacement.Center };
            StyledLabel styleLabel = new StyledLabel(Lang.Get(DecodeText("t^_)#4t \u0001;\u001E\u0012ñìúíçÂÀÐÎ¢¾¸·±¢\u0084\u0095\u0097lm?UpBH", "Ö@>Ú#"), 0, false) + DecodeText("n", "9ºÛ\u0084z\u0091"));
            styleLabel.MarginBottom = Platform.IsMac ? 0 : 5;
            styleRow.PackStart(styleLabel, false);
            _styleCombo = new StyledComboBox() { WidthRequest = 100d };
            _styleCombo.TooltipText = Lang.Get(DecodeText("òÔ¥§½¾Î¦\u0087¡\u0094k~uqT`K[Y1+%10\u0008)\u001D\u001Aîæ÷¹ÝÄØÖÝ®º¦³®¨\u0082\u0081\u008DUg`ziM[", "×\t[z\u000F"), 0, false);
            _styleCombo.SelectionChanged += OnStyleChanged;
            if (!Platform.IsMac) {
                _styleCombo.WidthRequest = 120d;
            }
            styleRow.PackStart(_styleCombo, false);
            content.PackStart(styleRow, false);

            HBox languageRow = new HBox() { HorizontalPlacement = WidgetPlacement.Center };
            _languageCombo = new StyledComboBox();
            _languageCombo.WidthRequest = 200d;
            // Lists the display names of all supported languages except the system language, so
            // combo index n corresponds to SupportedLanguages index n + 1.
            foreach (string code in Lang.SupportedLanguages.Where(language => language != Lang.SystemLanguage)) {
                _languageCombo.Items.Add(new CultureInfo(code).DisplayName);
            }
            // Prefers the saved AI language, falls back to the UI language, and matches it against
            // the supported list with a fallback given by DecodeText.
            string selectedLanguage = LanguageHelper.Match(App.Settings.AiLanguage == null ? App.Settings.UiLanguage : App.Settings.AiLanguage, Lang.SupportedLanguages, DecodeText("''}\u0002\r", "l½d³7-"));
            _languageCombo.SelectedIndex = Lang.SupportedLanguages.IndexOf(selectedLanguage) - 1;
            // Starts _language as a display name, the same form OnLanguageChanged stores later.
            _language = new CultureInfo(selectedLanguage).DisplayName;
            _languageCombo.SelectionChanged += OnLanguageChanged;
            languageRow.PackStart(_languageCombo);
            content.PackStart(languageRow, false);

            _expandButton = new StyledButton(Lang.Get(DecodeText("", "X\u00A0I\u0013Øò0¾ø$ç"), 0, false)) { HeightRequest = 30d, WidthRequest = 300d };
            _expandButton.TooltipText = Lang.Get(DecodeText("`BSU/ `\u001457\u0002\u001E\r\u0018îùÓþÌÌÂÖÊ¬£½\u009E\u0088\u0089\u0083\u0099\u009A+KvtDZNBX\u0010#=,\u0007\u000F\u001A&\u0008ñÿòìêÔÈàÔ\u00AD¥¤¾®", "éV\u0004ß+ðërl"), 0, false);
            _expandButton.Clicked += OnExpandClicked;
            HBox expandRow = new HBox();
            expandRow.HorizontalPlacement = WidgetPlacement.Center;
            expandRow.PackStart(_expandButton, false);
            content.PackStart(expandRow, false);

            _brainstormButton = new StyledButton(Lang.Get(DecodeText("\u000C&71\u000B\u000C\\8éÓæúéÄÂÅÿÚ¨¨¦º\u0096\u0080\u009F\u0099ºolxtE\u0007wRP >2.\u0004+\u0007\u001F\u0011àßúöÕÀÆÁÏ", "ê×Ý§l¯vª"), 0, false)) { HeightRequest = 30d, WidthRequest = 300d };
            _brainstormButton.TooltipText = Lang.Get(DecodeText("3\u0017äàüý\u008FéÆâÕ«¾µ±\u0094\u00A0\u008B\u009B\u0099vjfpOIj\\]/%6v\u0018\u0003\u0003\u0011\tãýõÔöÌÀ×î©§º±µ\u0090\u0098¦\u0096nd{\u007Fm", ""), 0, false);
            _brainstormButton.Clicked += OnBrainstormClicked;
            HBox brainstormRow = new HBox();
            brainstormRow.HorizontalPlacement = WidgetPlacement.Center;
            brainstormRow.PackStart(_brainstormButton, false);
            content.PackStart(brainstormRow, false);

            _rootBox.PackStart(content, false);
            _canvas = new Canvas();
            _canvas.AddChild(_rootBox, new Rectangle(0d, 0d, Width, Height));
            StyledButton helpButton = new StyledButton(DecodeText(")/7", ""));
            helpButton.TooltipText = Lang.Get(DecodeText("", "ÈHNö+\nèHë4.-v3"), 0, false);
            helpButton.Clicked += OnHelpClicked;
            // Offsets the help button from the right edge by 30 pixels on macOS and by 50 pixels
            // elsewhere.
            double helpX = Platform.IsMac ? Width - 30d : Width - 50d;
            _canvas.AddChild(helpButton, helpX, 8d);
            Content = _canvas;
        }

        /// <summary>
        /// Focuses the prompt only when it is enabled.
        /// </summary>
        protected override void OnShown() {
            if (_promptEntry.Sensitive) {
                _promptEntry.SetFocus();
            }
        }

        /// <summary>
        /// Uses the same XOR transform as Decode: a seed from the sum of the first four key
        /// characters and a mask of (seed + 7·i) % 255.
        /// </summary>
        private static string DecodeText(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Centers the dialog on a node, converting the node's canvas position to screen
        /// coordinates. With origin.X 100, node X 300 and width 450, x becomes 100 + 300 − 225 =
        /// 175.
        /// </summary>
        public void PositionAt(MainWindow mainWindow, PlexView.ThoughtNode node) {
            Point origin = App.WidgetGeometry.GetScreenLocation(mainWindow.PlexCanvas);
            double x = origin.X + node.Center.X + Width / -2d;
            double y = origin.Y + node.Center.Y + Height / -2d;
            Location = new Point(x, y);
        }

        /// <summary>
        /// Class-wide logger whose name comes from Decode. It is initialized once for the type.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("rEQy0(99p!\t\0\u0011õçÿ¸ÜÍÿÚÖµ\u00A0¦¡\u009B\u0086\u0084\u0094\u008AasgzrgCPTP!", "ªBÒf£\u00A0Ô3\u0017°\u009DÁ"));

        /// <summary>
        /// Set by the constructor and cleared by OnDisposed, so it refers to the open dialog, if
        /// any.
        /// </summary>
        public static ThoughtChatWindow Current = null;
    }
}
