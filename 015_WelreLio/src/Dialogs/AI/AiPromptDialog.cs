/*
 * Shows a popup where the user writes a prompt, sends it to an OpenAI model through
 * AiCommandProcessor, and imports the returned outline as thoughts under the dialog's thought. The
 * constructor copies AiParameters into fields, builds the widgets, wires events and then pushes
 * the field values into the widgets, while the event handlers copy widget changes back into the
 * fields. Generate or Expand runs RunAsync, which disposes the dialog, posts a progress
 * notification that a background loop advances, awaits the completion, then writes the response to
 * a temporary file, imports and merges it, and opens AiResultsDialog with the collected thought
 * ids. The static Instance points at the live dialog until it is disposed, and
 * UiHelper.AiCancellation holds the token source of the request in flight. Every display, log and
 * resource string is passed through Unscramble or UnscrambleUi before use.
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
using WelreLio.Client.Services;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs.AI;

/// <summary>
/// Helps manage AI actions.
/// </summary>
public class AiPromptDialog : PopupDialog, CancellableDialog {
    /// <summary>
    /// Height of the dialog, canvas and content box before the prompt editor grows; the
    /// HeightChanged handler adds the editor's delta to this value rather than to the current
    /// height.
    /// </summary>
    private const int BaseHeight = 380;

    private static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "ï¢¾ýN\u008FÁ"));

    /// <summary>
    /// Set as the last step of the constructor and reset to null in OnDisposed, so it is non-null
    /// only while a fully built dialog exists.
    /// </summary>
    public static AiPromptDialog? Instance = null;

    private Screen screen;
    private IBrainDataService dataService;
    private AppWindow appWindow;
    /// <summary>
    /// Holds the picker opened most recently by OnTargetClicked; ClosePicker disposes it, so the
    /// close calls in the picker handlers assume a picker has been opened.
    /// </summary>
    private PopupView pickerPopup;
    /// <summary>
    /// Mirrors the prompt editor's text through OnPromptChanged; RunAsync reads it and compares it
    /// with the thought's name to decide whether the response gets its title line removed.
    /// </summary>
    private string prompt;
    private AiCommandProcessor commandProcessor;
    private BrainInstance brain;
    private string fontName;
    private float fontSize;
    private bool keepOpen;
    /// <summary>
    /// Optional thought the prompt is aimed at; null means no target, which is also what enables
    /// the include-children check box.
    /// </summary>
    private Thought? targetThought;
    private bool includeChildren;
    private AiMode mode;
    /// <summary>
    /// Slider value from 0 to 100 in steps of five, later divided by 100 to give the request
    /// temperature.
    /// </summary>
    private float relevance;
    /// <summary>
    /// Set by the Generate and Expand handlers just before RunAsync, which reads this field instead
    /// of its own parameter for most of its steps; both hold the same value.
    /// </summary>
    private AiAction action;
    /// <summary>
    /// Names of the current thought's children, joined into one string when include-children is
    /// switched on; it is not cleared when the box is switched off.
    /// </summary>
    private string childNames;
    private Thought thought;
    /// <summary>
    /// Holds the display name of a culture, not a language code; the preference keeps the code
    /// instead.
    /// </summary>
    private string language;
    private VBox contentBox;
    private Canvas canvas;
    private HBox targetRow;
    private PromptInput.TextArea promptEditor;
    private AppButton targetButton;
    private AppCheckBox includeChildrenCheckBox;
    private AppLabel relevanceLabel;
    private AppSlider relevanceSlider;
    private AppComboBox modeComboBox;
    private AppComboBox languageComboBox;
    private AppButton generateButton;
    private AppButton expandButton;
    /// <summary>
    /// Ids gathered from every graph imported by this dialog, handed to AiResultsDialog.
    /// </summary>
    private List<Guid> createdThoughtIds = new List<Guid>();

    private bool CanEdit {
        // Edit rights are checked against the dialog's own thought, not against the target
        // thought.
        get => brain.HasAccess(AccessLevel.Edit, thought.Id);
    }

    /// <summary>
    /// Creates the AI prompt dialog.
    /// </summary>
    public AiPromptDialog(Screen screen, IBrainDataService dataService, AppWindow appWindow, BrainInstance brain, AiParameters parameters) : base(appWindow) {
        this.screen = screen;
        this.dataService = dataService;
        this.appWindow = appWindow;
        this.brain = brain;
        prompt = parameters.Prompt;
        targetThought = parameters.TargetThought;
        includeChildren = parameters.IncludeChildren;
        relevance = parameters.Relevance;
        mode = parameters.Mode;
        thought = parameters.Thought;
        language = parameters.Language;
        BrainSettings settings = brain.Host.Settings;
        fontName = settings.FontName;
        // The home thought gets a 1.2 times larger font; BuildLayout later raises any result below
        // 14, so a base size of 10 gives 12 and then becomes 14.
        fontSize = BrainWindow.Current.BaseFontSize * (thought.Id == BrainWindow.Current.HomeThoughtId ? 1.2f : 1f);
        // Order matters: BuildLayout creates the widgets that WireEvents, LoadState and
        // UpdateSensitivity touch, so moving any of these before BuildLayout would dereference
        // null fields.
        InitializeCommandProcessor();
        BuildLayout();
        WireEvents();
        LoadState();
        UpdateSensitivity();
        Instance = this;
    }

    private void InitializeCommandProcessor() {
        // Each dialog gets a new HttpClient from the registered factory together with the app's
        // OpenAI options.
        commandProcessor = new AiCommandProcessor(App.OpenAiOptions, App.Services.GetRequiredService<IHttpClientFactory>().CreateClient());
    }

    /// <summary>
    /// The link and its flag argument are passed straight to UiHelper.OpenLink.
    /// </summary>
    private void OnHelpClicked(object sender, EventArgs e)
        => UiHelper.OpenLink(Unscramble("¢¥¬¯\u0095×ÛÔaxp6vH\u0002\u0003M\u0003;=6", "\u0095±²Ðæ6ªV£àÙA?Zç"), true);

    private void OnTargetClicked(object sender, EventArgs e) {
        // The picker is placed at the target button's screen bounds but forced to 300 pixels wide.
        Rectangle bounds = App.Screens.GetWidgetBounds(targetButton);
        bounds.Width = 300;
        var popup = new ThoughtPickerPopup(targetButton, bounds, this, brain, CreatePickerHeader());
        pickerPopup = popup;
        // When the picker goes away by any path, focus returns to the prompt editor.
        pickerPopup.Disposed += (disposedSender, disposedArgs) => {
            promptEditor.SetFocus();
        };
        popup.ThoughtPicked += OnThoughtPicked;
        // The two lines after every change keep one rule: the target button is usable only while
        // include-children is off, and the check box only while no target is chosen, so at most
        // one of the two options can be turned on.
        targetButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
        includeChildrenCheckBox.Sensitive = targetThought is null;
    }

    private void OnThoughtPicked(object sender, ThoughtPickedEventArgs e) {
        // Action rows in the picker are handled elsewhere and neither close it nor change the
        // target.
        if (e.Item is PickerActionItem) {
            return;
        }
        if (e.SelectedCount > 0) {
            if (e.Item.Kind == PickerItemKind.Thought) {
                // A navigation pick jumps to the thought and returns at once, leaving the picker
                // open and the target unchanged.
                if (e.IsNavigation) {
                    UiHelper.NavigateTo(e.Item.Thought.Id);
                    return;
                }
                // The target is fetched from the brain by id, so the field holds the brain's
                // thought rather than the picker's item.
                targetThought = brain.GetThought(e.Item.Thought.Id).Thought;
                targetButton.Label = targetThought.Name;
            }
            // Any pick with at least one selected item closes the picker, also when the item is
            // not a thought.
            ClosePicker();
        }
        targetButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
        includeChildrenCheckBox.Sensitive = targetThought is null;
    }

    /// <summary>
    /// Reverses a character XOR: the seed is the sum of the key's first four characters cut to a
    /// char, and character i is XORed with (seed + 7 * i) % 255, since % binds tighter than ^. With
    /// a seed of 300 the masks start at 45, 52, 59. The mask does not depend on the text, so
    /// applying it twice gives the input back.
    /// </summary>
    private static string Unscramble(string text, string key) {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++) {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    private void ClosePicker()
        => pickerPopup.Dispose();

    private Widget CreatePickerHeader() {
        var header = new HBox() { Spacing = 5, MinHeight = 24 };
        header.BackgroundColor = AppPlatform.IsDarkTheme ? AppColors.DarkToolbar : AppColors.LightToolbar;
        // Menu button for the picker header; its menu is built anew on each request.
        var menuButton = new MenuButton(Unscramble("ÏÊÌòÅß¬¢ý\u009E\u0084\u009B\u0084\u0082\u0092u\"Zw@OJE\u0013\u0007$?4\u0001\t\n7\t÷þþö±ÇÎÀÒ\u00AD§£ù®\u008B\u008B", "XK¸?~^BÙ+"), null) {
            MinWidth = 24,
            MinHeight = 24,
            Flat = true,
            TooltipText = Localization.GetText(Unscramble("", "\u001BS\u0083±LÓUq\u001E"))
        };

        menuButton.MenuRequested += (requestSender, requestArgs) => {
            var menu = CreatePickerMenu(menuButton);
            // On macOS the button is shown pressed while its menu is open and released when the
            // menu closes.
            if (AppPlatform.IsMacOS) {
                menuButton.IsPressed = true;
                menu.Closed += (closedSender, closedArgs) => menuButton.IsPressed = false;
            }
        };
        header.PackEnd(menuButton);
        return header;
    }

    private Menu CreatePickerMenu(MenuButton button) {
        Menu menu = UiHelper.CreateMenu();

        MenuItem clearItem = new MenuItem {
            Label = Localization.GetText(Unscramble("1\u0015âæþÿ±çÄàÓ\u00AD¼·¿ª¢\u0089\u009D\u009Fphd~qKhZ[-'(x\u001E\u0008\u000E\u0013\u000BÃèàáùÛÞåÐÐ³ª¼¯", "ßÆàíû\u009C\u008CW¹t")),
            Sensitive = targetThought is not null
        };

        clearItem.Clicked += (clickSender, clickArgs) => {
            // Clearing puts the label back to its localized default and closes the picker before
            // the sensitivity rule is applied again.
            targetThought = null;
            targetButton.Label = Localization.GetText(Unscramble(">èéãùú\u008AêÛí¨¨»²´\u0097\u00AD\u0094\u0096euoauLDuQ^*\"3u1\u000C\u00044\u0011ëøöâÕüÇÙÈ££¦", "öé\\=F\u0001úc§è¸Ú\u0018f"));
            ClosePicker();

            targetButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
            includeChildrenCheckBox.Sensitive = targetThought is null;
        };
        menu.Items.Add(clearItem);

        // The menu is shown here, before the macOS caller attaches its Closed handler to the
        // returned menu.
        WidgetHelper.ShowMenu(menu, button);

        return menu;
    }

    private void OnPromptChanged(object sender, TextEditedEventArgs e)
        => prompt = promptEditor.Text;

    private void OnIncludeChildrenClicked(object sender, EventArgs e) {
        // Child names are read once when the box is switched on; children added later are not seen
        // until it is clicked again.
        includeChildren = includeChildrenCheckBox.Active;
        if (includeChildren) {
            childNames = CollectChildNames();
        }
        targetButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
        includeChildrenCheckBox.Sensitive = targetThought is null;
    }

    private void OnRelevanceChanged(object sender, EventArgs e) {
        // Snaps the slider to multiples of five with Math.Round's default round-half-to-even: 47
        // gives 9.4, rounded to 9, so 45; 47.5 gives 9.5, rounded to 10, so 50; 42.5 gives 8.5,
        // rounded to 8, so 40.
        var step = 5;
        var rounded = Math.Round(relevanceSlider.Value / step) * step;
        // The value is written back only when it is off the grid, so a value already on a multiple
        // of five is not assigned again.
        if (relevanceSlider.Value != rounded) {
            relevanceSlider.Value = rounded;
        }
        relevance = (float)relevanceSlider.Value;
        // The label shows the snapped value between the unscrambled prefix and suffix.
        relevanceLabel.Text = Localization.GetText(Unscramble("ËÿüÈÄÕ\u0097\u0081®\u009A½³\u0096\u008D\u0099\u008CGb`pnB^XWQ\u0002$57\r\u000E^4\u000Càíçó×ÁÛÏ", "\u0014ÀäÕô\t"))
            + Unscramble(",=", "z¨6¼\u0004\u00ADµ\u001B \u001B\u0092")
            + $"{relevance}" + Unscramble("F", "«<\u0097ã°kòÓ\u0087");
    }

    private void OnModeChanged(object sender, EventArgs e) {
        // Enum.TryParse only succeeds when the shown text matches an AiMode name, case-sensitively
        // by default; otherwise mode keeps its previous value.
        if (Enum.TryParse<AiMode>(modeComboBox.SelectedText, out var selectedMode)) {
            mode = selectedMode;
            Log.Info(LogMessage.Format(Unscramble("\u009eÉ«¤´¸\u009f\u0099\u007fumbex_Mkpp|\n\u000b<-!&\u00068ÿýþï±ÚÚé2\u0014\u0004\u0004/9\u0006" +
"\u0011\u0002/5â»±®¤", "\u0012=\u001Bòx§ËRr\u0088")
                + mode.ToString()), 216);
        }
    }

    private void OnLanguageChanged(object sender, EventArgs e) {
        language = languageComboBox.SelectedText;
        // The combo box leaves out DefaultLanguage, so index k maps to entry k + 1 of
        // Localization.Languages; BuildLayout uses the matching minus one. With entries at
        // positions 0, 1 and 2 and the default at 0, picking box index 1 stores the code at
        // position 2.
        App.Preferences.AiLanguage = Localization.Languages[languageComboBox.SelectedIndex + 1];
    }

    private async void OnGenerateClicked(object sender, EventArgs e) {
        action = AiAction.Generate;
        // async void, because event handlers must return void; RunAsync catches its own
        // exceptions.
        await RunAsync(action);
    }

    private async void OnExpandClicked(object sender, EventArgs e) {
        action = AiAction.Expand;
        await RunAsync(action);
    }

    private async Task RunAsync(AiAction requestedAction) {
        // Without edit rights on the dialog's thought the click does nothing, and no notification
        // is shown.
        if (!CanEdit) {
            return;
        }

        Notification notification = CreateProgressNotification(requestedAction);
        // The dialog is disposed before the request runs, so it closes at once and the rest of the
        // method works only on fields it already holds.
        Dispose();
        // The shared source lets other code cancel the request; progressCancellation only stops
        // the progress loop.
        UiHelper.AiCancellation = new CancellationTokenSource();
        var cancellation = UiHelper.AiCancellation;
        var progressCancellation = new CancellationTokenSource();
        try {
            // The four prompt pieces are built in order: system prompt, user prompt, template for
            // the action, then the final request that combines them.
            string systemPrompt = commandProcessor.BuildSystemPrompt(action, language);
            string userPrompt = commandProcessor.BuildUserPrompt(action, prompt, mode, targetThought, includeChildren, childNames);
            string template = commandProcessor.GetPromptTemplate(action);
            string request = commandProcessor.ComposeRequest(action, template, userPrompt, prompt, language);

            // Relevance 70 becomes temperature 0.7; the slider range of 0 to 100 gives 0.0 to 1.0.
            float temperature = relevance / 100f;
            // Gpt4o maps straight to the library's model constant; every other preference is
            // turned into a name by the command processor.
            string model = App.Preferences.AiModel == AiModelType.Gpt4o ? OpenAI.ObjectModels.Models.Gpt_4o : commandProcessor.GetModelName(App.Preferences.AiModel);

            notification = UpdateNotification(notification, null, 10);
            // Started without await, so the progress climbs from 10 toward 90 alongside the
            // request until one of the two tokens is cancelled.
            AdvanceProgressAsync(notification, progressCancellation.Token, cancellation.Token, 10, 90, TimeSpan.FromSeconds(50));

            cancellation.Token.ThrowIfCancellationRequested();
            string response = await commandProcessor.CompleteAsync(systemPrompt, request, temperature, model, cancellation.Token);
            // An empty or whitespace reply is logged and turned into an exception, so it ends in
            // the failure toast instead of an import.
            if (string.IsNullOrWhiteSpace(response)) {
                Log.Error(LogMessage.Format(Unscramble("", "")), 267);
                throw new Exception(Unscramble("\u0083½¬\u0096\u0082\u009A\u0088f*wjpK\r{K''\u0011\u001E~\u0012\r\0Zïýãú½ËÙ\u0092Ü\u00AD·º¬ò", "Ò¯}Ñ¥$|<áæJL"));
            }
            Log.Info(LogMessage.Format(Unscramble("ÍÃÞÄÔ¬ºµ÷¸\u0097\u0083\u009EÚMyuy_l\u0016\u0013", "")
                + response), 272);
            cancellation.Token.ThrowIfCancellationRequested();
            // Stops the fake progress once the real reply arrives, before the notification jumps
            // to 90.
            progressCancellation.Cancel();

            notification = UpdateNotification(notification, Localization.GetText(Unscramble("ÎøùóÉÊ\u009Aú«\u009D¸¸«\u0082\u0084\u0087½ggue\u007FQE\\T\u0005!.:2\u0003E4\u0010îîýýõÍÍò×Ñ°¨¦¨\u008B\u0086\u009E", "ªø;«¾\u0095îì3?")), 90);
            // Only Generate with a prompt equal to the thought's name is treated as a thought
            // prompt, which later strips the reply's title line and indentation.
            var isThoughtPrompt = requestedAction == AiAction.Generate && prompt == thought.Name;
            cancellation.Token.ThrowIfCancellationRequested();
            // Cancellation is checked before each long step, so a cancel issued while the model is
            // answering stops the run before anything is imported.
            await ApplyResponseAsync(response, thought.Id, action, isThoughtPrompt);
            // Saves the settings used in this run for later reuse and passes them, with the
            // created ids, to the results dialog.
            App.LastAiParameters = new AiParameters(prompt, targetThought, includeChildren, relevance, mode, thought, language);
            var resultsDialog = new AiResultsDialog(screen, dataService, appWindow, brain, createdThoughtIds, App.LastAiParameters);
            resultsDialog.AttachTo(appWindow);
            resultsDialog.Show();
        }
        catch (Exception ex) {
            // HandleFailure stops the progress loop and posts a toast; the return skips the
            // completion notice, while finally still clears the shared source.
            HandleFailure(ex, notification, progressCancellation);
            return;
        }
        finally {
            // Runs on both paths, before NotifyCompleted, so no stale source stays reachable after
            // the run.
            UiHelper.AiCancellation = null;
        }

        NotifyCompleted(requestedAction, notification);
    }

    private Notification CreateProgressNotification(AiAction requestedAction) {
        // The message is a localized prefix chosen by action, then the thought's name wrapped in
        // two unscrambled pieces.
        var notification = Notification.Create(requestedAction == AiAction.Generate
                ? Localization.GetText(Unscramble("", "]«\u0085ÝÚPaY\u001E\ti"))
                    + Unscramble("\u0087\u008C", "W-½ey")
                    + thought.Name
                    + Unscramble("éü÷Î", "\u0008òêåë5Þy>ßd<~«2æ")
                : Localization.GetText(Unscramble("", ""))
                    + Unscramble("öÿ", "\u009BX¥=Q<\u008B")
                    + thought.Name
                    + Unscramble("I\\W®", "\u008EöÓ\u0012$÷"),
            Notification.Kinds.Progress, NotificationState.Pending);
        // Starts at 1 and in the Running state, and RunAsync then moves it to 10.
        notification.Progress = 1;
        notification.State = NotificationState.Running;
        App.Notifications.Post(notification);
        return notification;
    }

    private Notification UpdateNotification(Notification notification, string? message = null, int? progress = null, Notification.Kinds? kind = null) {
        // Blank messages, null progress and null kind leave those properties unchanged; the same
        // notification object is posted again and returned.
        if (!string.IsNullOrWhiteSpace(message)) {
            notification.Message = message;
        }
        if (progress.HasValue) {
            notification.Progress = progress.Value;
        }
        if (kind.HasValue) {
            notification.Kind = kind.Value;
        }
        App.Notifications.Post(notification);
        return notification;
    }

    private void NotifyCompleted(AiAction requestedAction, Notification notification) {
        string message = requestedAction == AiAction.Generate
            ? Localization.GetText(Unscramble("F`q{qB\u0002rS\u0015  #:\u000C\u001F5\u001CîâüôèÊÅßüÖ§¡»¼Ì\u00AD\u009F\u0099\u009BAhz~PHD^P\"\u0018;5\u0014\u000F\u0007\u0002.ðùçúÔÒÜÐ", "\u0007fK[ti_\u0002\u0012{"))
                + Unscramble("êó", "uä\nf\u0096Î")
                + thought.Name
                + Unscramble("º±", "\u009DqBG®")
            : Localization.GetText(Unscramble("", "FVD®å\u0016æ#÷\u009A¡"))
                + Unscramble("ÁÊ", "p\u008F¸)¤Ú")
                + thought.Name
                + Unscramble("N]", "\u008E¹´oÜ");
        // The progress notification is closed at 100 percent and a separate toast carries the
        // result message.
        UpdateNotification(notification, null, 100, Notification.Kinds.Finished);
        var completed = Notification.Create(message, Notification.Kinds.Toast, NotificationState.None);
        App.Notifications.Post(completed);
    }

    private void HandleFailure(Exception exception, Notification notification, CancellationTokenSource progressCancellation) {
        // Cancelled first so the progress loop stops however the run failed.
        progressCancellation.Cancel();
        // Only TaskCanceledException and its subtypes take the cancelled branch; any other
        // exception, a plain OperationCanceledException included, gets the failure toast with its
        // message.
        if (exception is TaskCanceledException) {
            UpdateNotification(notification, null, null, Notification.Kinds.Finished);

            var cancelled = Notification.Create(Localization.GetText(Unscramble("i]Z.&7y\u001F\u000C8\u001B\u0015ôïçâÚÁÅ×Ë¡³§º²§\u0083\u0090\u0094o` V}MITTS#)", "")), Notification.Kinds.Toast, NotificationState.None);
            App.Notifications.Post(cancelled);
            return;
        }

        // The progress notification is closed as Finished without changing its percentage.
        UpdateNotification(notification, null, null, Notification.Kinds.Finished);
        var failed = Notification.Create(Localization.GetText(Unscramble("ÁÌÍ²½ÈÀÑÆÊ\u0086ôÓÉ­«·Á\u0083È¤¡À\u008b" +
"šW)Wf\\^xgQEVVN$'2µ×ÀÅÏÅÀ\u009Dû¨", "Mé[Ut°"))
            + Unscramble("Re", "f)se}ñ÷o")
            + exception.Message, Notification.Kinds.Toast, NotificationState.None);
        App.Notifications.Post(failed);
    }

    private async Task AdvanceProgressAsync(Notification notification, CancellationToken progressToken, CancellationToken cancelToken, double start, double end, TimeSpan duration) {
        // The loop ends when progress reaches end or either token is cancelled; the tokens are
        // checked only between delays, so a cancel is seen after the current delay.
        while (!progressToken.IsCancellationRequested && !cancelToken.IsCancellationRequested && notification.Progress < end) {
            // Each step waits duration divided by the range: 50 seconds over 10 to 90 is 0.625
            // seconds per percent, so the bar reaches 90 after about 50 seconds.
            await Task.Delay(TimeSpan.FromSeconds(duration.TotalSeconds / (end - start)));
            // Checked again after the delay because other code can move progress while this loop
            // waits.
            if (notification.Progress < end) {
                notification.Progress += 1;
                App.Notifications.Post(notification);
            }
        }
    }

    private async Task ApplyResponseAsync(string response, Guid parentId, AiAction requestedAction, bool isThoughtPrompt) {
        // Only Expand replies are normalized into an outline before the import check.
        if (requestedAction == AiAction.Expand) {
            response = commandProcessor.NormalizeOutline(response);
        }

        // A reply that the importer would not accept is only logged; nothing is thrown, so
        // RunAsync still opens the results dialog and posts the completion notice.
        if (BrainImportTarget.IsImportable(response)) {
            await ImportResponseAsync(response, parentId, isThoughtPrompt, requestedAction);
        }
        else {
            Log.Error(LogMessage.Format(Unscramble("wRP >2.\u0004\u000CO\u0002\u0018üÿ²öÕÓÂÜÒ¦ê¦¹¬Æ\u0080\u0095\u0097eecuzB\u0003", "\t\"Oµ½çæ¾¹\u008A\u0093£Æ")), 378);
        }
    }

    private async Task ImportResponseAsync(string text, Guid parentId, bool isThoughtPrompt, AiAction requestedAction) {
        string tempFolder = App.Paths.GetTempFolder();
        string fileName = Guid.NewGuid().ToString();
        // A GUID file name keeps runs from clashing in the temp folder; the extension comes from
        // Unscramble.
        string filePath = Path.Combine(tempFolder, fileName) + Unscramble("%faT", "");

        // Thought prompts have their title line removed and their indentation trimmed before
        // import.
        if (isThoughtPrompt) {
            text = commandProcessor.RemoveTitleLine(text);
            text = commandProcessor.TrimIndentation(text);
        }

        // This checks the active graph's child count, then compares the reply with the children of
        // parentId.
        if (requestedAction == AiAction.Expand && brain.ActiveGraph.Children.Count > 0) {
            List<string> lines = text.Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
            ChildrenResult children = brain.GetChildren(parentId, false, false);
            if (children.IsSuccess()) {
                List<string> existingNames = children.Data.Children.Select(child => child.Name).ToList();
                // Except works on exact strings and also drops repeated lines: with lines A, B, A
                // and an existing child B only A is left. Indented lines or lines ending in a
                // carriage return never equal a plain name.
                List<string> newLines = lines.Except(existingNames).ToList();
                // The text is rebuilt only when something was removed, which keeps the original
                // line breaks otherwise.
                if (newLines.Count != lines.Count) {
                    text = string.Join('\n', newLines);
                }
            }
        }

        await File.WriteAllTextAsync(filePath, text);

        // Fresh ids for the import root and link let the imported subgraph be found again by
        // BuildImportGraph.
        Guid importLinkId = Guid.NewGuid();
        Guid importRootId = Guid.NewGuid();
        ImportResult importResult = App.Services.GetRequiredService<IThoughtImporter>().Import(new BrainImportTarget(brain, false), filePath, importRootId, brain.Configuration.ImportOptions, true, importLinkId, parentId, null, progress => { });

        // On failure the temp file is deleted and an exception carrying the importer's message
        // goes to RunAsync's failure path.
        if (!importResult.Succeeded) {
            Log.Error(LogMessage.Format(Unscramble("®\u009B\u0095uockvIC\u0014]# <2:_L", "") + importResult.ErrorMessage), 412);
            File.Delete(filePath);
            throw new Exception(Unscramble("\u00163\r\u001C\u0014\n\u000Cïâú»ÄÈÙÛÛ¡öó", "") + importResult.ErrorMessage);
        }
        ThoughtGraph.Subgraph graph = brain.BuildImportGraph(importRootId, importLinkId);
        // The merge is planned into parentId; when the plan holds no changes, nothing is applied
        // and the import graph itself is used below.
        OperationResult<MergePlan> plan = brain.PlanMerge(parentId, graph, true, false);

        if (plan.Item.HasChanges) {
            ChangeSet changes = new ChangeSet();
            Log.Debug(LogMessage.Format(Unscramble("\u0092¹\u008D\u008F\u0083\u0099tbj5sV^]QQ#m74\u000C\u001D\u0011\u001E\u0010ö¬ðõÏÎÃßÞ°¸è", "¸kºö)Ë\"ËEòfR")), 424);
            // Every planned new thought is recorded as Created in the change set handed to
            // ApplyMerge.
            foreach (KeyValuePair<Guid, string> entry in plan.Item.NewThoughts) {
                changes.Changes.Add(entry.Key, ChangeType.Created);
                Log.Debug(LogMessage.Format($"{entry.Key}" + Unscramble("\\Y", "ax") + entry.Value), 428);
            }
            OperationResult<ThoughtGraph.Subgraph> applied = brain.ApplyMerge(plan.Item.Operations, changes, true);
            // The graph is taken from the merge result before the failure check, and only the
            // first error goes into the thrown message.
            graph = applied.Item;
            if (applied.IsFailure()) {
                Log.Error(LogMessage.Format(Unscramble("ØÍÇÖÛ×¦¸ó¨\u0084\u009B\u0080\u009A\u0088qe|t\u0001NN_Q!/hy", "\u009BU>lhFIñ7yb\u0019³") + $"{applied.Errors}"), 436);
                File.Delete(filePath);
                throw new Exception(Unscramble("", "") + applied.Errors.FirstOrDefault());
            }
            Log.Trace(LogMessage.Format(Unscramble("¤\u0081\u009B\u009Ahbqm\0UKFS/?%10\u0008M\u0003\u001Añ©ãâýÆÉÀÉ§½£ø", "")), 441);
        }

        // Every thought in the final graph is recorded, not only the ones the merge created.
        RememberCreatedThoughts(graph.Thoughts.ToList());
        File.Delete(filePath);
    }

    private void RememberCreatedThoughts(List<Thought> thoughts) {
        foreach (Thought created in thoughts) {
            // Ids are appended without checking for duplicates, and the list keeps growing across
            // runs of the same dialog.
            createdThoughtIds.Add(created.Id);
        }
    }

    private string CollectChildNames() {
        List<string> names = new List<string>();
        // Reads only direct children of the dialog's thought; on failure it logs the thought id
        // and the first error.
        ChildrenResult children = brain.GetChildren(thought.Id, false, false);
        if (!children.IsSuccess()) {
            Log.Error(LogMessage.Format(Unscramble("UrQGV\u0019.(:u;\u0006\u001EQ\u000C\u0017éøóóÖ\u0089×Åßµ¤ó¼\u008E\u009AÏ¢\u0095jytrU\u0008", "\u000EuÛ¶W][fæÐo·")
                + $"{thought.Id}"
                + Unscramble("\u0090\u0091", "_z|T\u009A\u0001´÷")
                + children.Errors.FirstOrDefault()), 461);
        }
        foreach (Thought child in children.Data.Children) {
            names.Add(child.Name);
        }
        // The names are joined with a separator produced by Unscramble.
        return string.Join(Unscramble("sF", "ÊJ\u0001Iå p"), names);
    }

    private void WireEvents() {
        // The empty key handlers do nothing.
        promptEditor.KeyReleased += (keySender, keyArgs) => { };
        // Limits the prompt to 1024 characters.
        promptEditor.SetMaxLength(1024);
        promptEditor.KeyPressed += (keySender, keyArgs) => { };
        promptEditor.HeightChanged += (heightSender, heightArgs) => {
            // The dialog, canvas and content box all follow the editor's height change: a delta of
            // 40 makes each 420 high, and the content box is placed again over the new area.
            Height = BaseHeight + heightArgs.Delta;
            canvas.HeightRequest = BaseHeight + heightArgs.Delta;
            WidgetHelper.SetChildBounds(canvas, contentBox, new Rectangle(0, 0, Width, Height));
            contentBox.HeightRequest = BaseHeight + heightArgs.Delta;
        };
        // This subscription is removed in the Dispose override so the host does not keep calling a
        // closed dialog.
        brain.Host.ThoughtsChanged += OnThoughtsChanged;
        Disposed += OnDisposed;
    }

    private void UpdateSensitivity() {
        promptEditor.Sensitive = true;
        // Same exclusion rule as in the picker handlers; the remaining controls are always
        // enabled.
        targetButton.Sensitive = includeChildrenCheckBox.State == CheckBoxState.Off;
        includeChildrenCheckBox.Sensitive = targetThought is null;
        relevanceSlider.Sensitive = true;
        modeComboBox.Sensitive = true;
        generateButton.Sensitive = true;
        expandButton.Sensitive = true;
    }

    public void KeepOpen() {
        // Only sets the flag.
        keepOpen = true;
    }

    /// <summary>
    /// Copies the fields into the widgets; OnThoughtsChanged calls it again, so each step must be
    /// safe to repeat.
    /// </summary>
    private void LoadState() {
        promptEditor.Text = prompt;
        // Selecting all the text lets the user type over the previous prompt at once.
        promptEditor.SelectAll();
        targetButton.Label = targetThought is not null
            ? targetThought.Name
            : Localization.GetText(Unscramble("", "jY¨m\u001DÀ"));
        includeChildrenCheckBox.State = includeChildren ? CheckBoxState.On : CheckBoxState.Off;
        relevanceLabel.Text = Localization.GetText(Unscramble("÷Ó\u00A0¤\u00A0±ó¥\u0082¦\u0091n}h~icN\\\\2&:<3\r.\u0018\u0019\u0013éêºØÐÌÑÃ×³¥§£", ""))
            + Unscramble("\\M", "")
            + $"{(int)relevance}"
            + Unscramble("?", "²$Èz£®h");
        relevanceSlider.Value = relevance;
        // The two mode entries are added only while the box is empty, so repeated loads do not add
        // them again.
        if (modeComboBox.Items.Count == 0) {
            modeComboBox.Items.Add(Localization.GetText(Unscramble("mYVR*+}\u001B\u0008<\u0007\u0019\u0008ããæÞÅÉËÇÝ·£¾¶\u009B\u008F\u008C\u0098\u0094d$RykCJ[I+,#", "÷Ë\u0099Ë×4hÝº¨")));
            modeComboBox.Items.Add(Localization.GetText(Unscramble("", "À|¥«PØ\u0001¿\u0018\r5")));
        }
        // Index 0 is Standard and index 1 stands for any other mode.
        modeComboBox.SelectedIndex = mode != AiMode.Standard ? 1 : 0;
    }

    private void OnDisposed(object sender, EventArgs e) {
        Instance = null;
        // Clears the window's active dialog as well as the static Instance.
        if (BrainWindow.Current is not null) {
            BrainWindow.Current.SetActiveDialog(null);
        }
    }

    private void OnThoughtsChanged(object sender, ThoughtsChangedEventArgs args) {
        // When no change in the batch names this thought, FirstOrDefault gives the default value
        // and the comparison below skips the batch.
        ThoughtChange change = args.Batch.Changes.FirstOrDefault(candidate => candidate.ThoughtId == thought.Id);
        if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default)) {
            // A deleted thought closes the dialog, and so does a forgotten one while forgotten
            // thoughts are hidden.
            if (change.IsDeleted) {
                Dispose();
                return;
            }
            ThoughtResult result = brain.GetThought(thought.Id);
            // The thought is fetched again so the dialog keeps the updated copy.
            thought = result.Thought;
            if (thought.ForgottenDateTime.HasValue && !brain.ShowForgotten) {
                Dispose();
                return;
            }
            // Only the widget refresh is sent to the UI thread through Application.Invoke.
            Application.Invoke(() => {
                LoadState();
            }, true);
        }
    }

    public override bool CanAutoClose {
        // Auto-close is blocked while the language drop-down is open; the null check covers calls
        // made before BuildLayout created the box.
        get => languageComboBox is null || !languageComboBox.IsDropDownOpen;
    }

    protected override void Dispose(bool disposing) {
        // Unsubscribes before the base dispose, for both disposing and finalizer calls.
        brain.Host.ThoughtsChanged -= OnThoughtsChanged;
        base.Dispose(disposing);
    }

    private void BuildLayout() {
        Width = 450;
        Height = BaseHeight;
        contentBox = new VBox() { Margin = new WidgetSpacing(0, 0, 0, 0), Spacing = 0 };
        // macOS uses 15 pixels between rows, other platforms 13.
        VBox mainBox = new VBox() { Margin = new WidgetSpacing(20, 20, 20, 20), Spacing = AppPlatform.IsMacOS ? 15 : 13 };

        AppLabel titleLabel = new AppLabel(Localization.GetText(UnscrambleUi("ÍùöòÊË\u009Dû¨\u009C§¹¨\u0083\u0083\u0086¾dfjd|PB]W\u0004./93\u0004D%\u0017\u000FïîÚúÏÌ", "\u0004é#x²")) + UnscrambleUi("ñ", "Ýîc\u009B")) { TextAlignment = Alignment.Center };
        titleLabel.Font = titleLabel.Font.WithSize(18).WithWeight(FontWeight.Medium);
        HBox titleRow = new HBox();
        titleRow.PackStart(titleLabel, true);
        mainBox.PackStart(titleRow);

        // The third argument is the inverse of CanEdit, so it depends on the user's edit rights.
        promptEditor = new PromptInput.TextArea(TextBoxKind.Multiline, true, !CanEdit, true);
        promptEditor.Appearance.Border = BorderKind.Rounded;
        promptEditor.Placeholder = Localization.GetText(UnscrambleUi("", "ÍkÐH2/"));
        promptEditor.TooltipText = Localization.GetText(UnscrambleUi("lFWQ+,|\u0018\t3\u0006\u001A\täâåßúÈÈÆÚ¶\u00A0¿¹\u009A\u008C\u008D\u009F\u0095e'DxnLO}[,-\u001B92\u0008\u001F\u001B\t", "\u0017\u000B0ÕR\u0015Ä"));
        promptEditor.TextEdited += OnPromptChanged;
        // The editor font is never smaller than 14 points.
        fontSize = Math.Max(14f, fontSize);
        Xwt.Drawing.Font editorFont = Xwt.Drawing.Font.FromName(fontName).WithSize(fontSize);
        promptEditor.Font = editorFont;
        mainBox.PackStart(promptEditor);

        targetButton = new AppButton(Localization.GetText(UnscrambleUi("lFWQ+,|\u0018\t3\u0006\u001A\täâåßúÈÈÆÚ¶\u00A0¿¹\u009A\u008C\u008D\u009F\u0095e'CrjfC]N$0;\u00025\u000B\u001E\u0015\u0011ô", ""))) { HeightRequest = 30, WidthRequest = 200 };
        targetButton.TooltipText = Localization.GetText(UnscrambleUi("MyvrJK\u001D{(\u001C'9(\u0003\u0003\u0006>åéëçý×ÃÞÖû¯¬¸´\u0085Ç£\u0092\u008AEbzoGQDcV*942\u0015<\0\u0019\u0011ðââ", "\u0086ÑàÏÕÄAbv"));
        targetButton.Clicked += OnTargetClicked;
        targetRow = new HBox();
        targetRow.HorizontalPlacement = WidgetPlacement.Center;
        targetRow.PackStart(targetButton, false);
        mainBox.PackStart(targetRow, false);

        includeChildrenCheckBox = new AppCheckBox(Localization.GetText(UnscrambleUi("", "NÀ\u000Cò(")));
        includeChildrenCheckBox.TooltipText = Localization.GetText(UnscrambleUi("äÎÏÙÓ¤ä\u0090±\u008B\u008E\u0082\u0081\u009Ck~V}qC_UO+&>\u00137\u0004\0\u001C\u001D¯ÝüóÞÌÂÞÝ²¢\u00A0\u0093³\u0091©\u009E\u0096tbvaHLE]LV6", ""));
        includeChildrenCheckBox.Clicked += OnIncludeChildrenClicked;
        HBox checkRow = new HBox();
        // Two expanding empty labels on either side center the check box in its row.
        Widget leftSpacer = new Label("") { WidthRequest = 10 };
        Widget rightSpacer = new Label("") { WidthRequest = 10 };
        checkRow.PackStart(leftSpacer, true);
        checkRow.PackStart(includeChildrenCheckBox, false);
        checkRow.PackStart(rightSpacer, true);
        mainBox.PackStart(checkRow);

        VBox relevanceBox = new VBox() { Spacing = 5 };
        relevanceLabel = new AppLabel(Localization.GetText(UnscrambleUi("I}zNFW\u0019\u007F,\u0018;5\u0014\u000F\u0007\u0002:áå÷ëÁÓÇÚÒ\u0087£°´°\u0081Ã·\u0089fkeqiOYM", "\u0010©8\u001Bï:"))
            + UnscrambleUi("\u0007d", "2`õ´ó")
            + $"{relevance}"
            + UnscrambleUi(")", "")) { TextAlignment = Alignment.Center };
        relevanceLabel.Font = relevanceLabel.Font.WithSize(14);
        HBox labelRow = new HBox();
        labelRow.HorizontalPlacement = WidgetPlacement.Center;
        labelRow.PackStart(relevanceLabel, true);
        relevanceBox.PackStart(labelRow, true);
        // The slider spans 0 to 100; OnRelevanceChanged snaps it to steps of five.
        relevanceSlider = new AppSlider {
            MinimumValue = 0,
            Value = relevance,
            MaximumValue = 100,
            WidthRequest = 200
        };
        relevanceSlider.TooltipText = Localization.GetText(UnscrambleUi("û¯¬¸´\u0085Ç±\u009Eªnba|J]wRP >2.\u0008\u0007\u00012\u0014åçýþ\u008EäÜÐÝ·£§±«\u009F¹\u009B\u0094o~xh", "\u0011 EIû"));
        relevanceSlider.ValueChanged += OnRelevanceChanged;
        HBox sliderRow = new HBox();
        sliderRow.HorizontalPlacement = WidgetPlacement.Center;
        sliderRow.PackStart(relevanceSlider, false);
        relevanceBox.PackStart(sliderRow, false);
        mainBox.PackStart(relevanceBox, false);

        HBox modeRow = new HBox() { HorizontalPlacement = WidgetPlacement.Center };
        AppLabel modeLabel = new AppLabel(Localization.GetText(UnscrambleUi("µ\u0091akar2bCePP3*</%\u000C\u001E\u0012\u000CäøúõÏìÆ×Ñ«¬ü\u0094\u008F\u0083\u008B", "î\u0003Í2\u000BQ¦rß")) + UnscrambleUi("Ë", ""));
        modeLabel.MarginBottom = AppPlatform.IsMacOS ? 0 : 5;
        modeRow.PackStart(modeLabel, false);
        modeComboBox = new AppComboBox() { WidthRequest = 100 };
        modeComboBox.TooltipText = Localization.GetText(UnscrambleUi("J|}OEV\u0016~/\u0019<4\u0017\u000E\u0018\u00039àâöèÀÜÆÙÓ\u0080¢³µ\u008F\u0080À¶\u009DpnuvRNKFp*9%\u000C0\t\u0001\0\u0012ò", "*¸{¯ßíÃcæ%õbã"));
        modeComboBox.SelectionChanged += OnModeChanged;
        // On platforms other than macOS the mode box is widened from 100 to 120 pixels.
        if (!AppPlatform.IsMacOS) {
            modeComboBox.WidthRequest = 120;
        }
        modeRow.PackStart(modeComboBox, false);
        mainBox.PackStart(modeRow, false);

        HBox languageRow = new HBox() { HorizontalPlacement = WidgetPlacement.Center };
        languageComboBox = new AppComboBox();
        languageComboBox.WidthRequest = 200;
        // Every language except DefaultLanguage is listed by its culture display name, which is
        // why the selected index is offset by one below.
        foreach (string languageCode in Localization.Languages.Where(candidate => candidate != Localization.DefaultLanguage)) {
            languageComboBox.Items.Add(new CultureInfo(languageCode).DisplayName);
        }
        // The saved AI language is used, falling back to the UI language, and the best match among
        // the known languages is found with an unscrambled fallback.
        string selectedLanguage = CultureHelper.FindBestMatch(App.Preferences.AiLanguage ?? App.Preferences.UiLanguage, Localization.Languages, UnscrambleUi("VTl\u001D\u001C", "\u008CT~Ó7Sø®ÂLb=\u0088"));
        languageComboBox.SelectedIndex = Localization.Languages.IndexOf(selectedLanguage) - 1;
        // Stores the display name of the matched culture, the same form OnLanguageChanged reads
        // from the box.
        language = new CultureInfo(selectedLanguage).DisplayName;
        // Subscribed after the initial selection, so setting SelectedIndex above does not
        // overwrite the saved preference.
        languageComboBox.SelectionChanged += OnLanguageChanged;
        languageRow.PackStart(languageComboBox);
        mainBox.PackStart(languageRow, false);

        generateButton = new AppButton(Localization.GetText(UnscrambleUi("^HICYZj\n;\r\u0008\u0008\u001B\u0012\u0014÷ÍôöúÔÌÀÒ\u00AD§\u0094¾¿\u0089\u0083\u0094ÔEl~rlDXVn)':15\u00108\u0006\u000BõäúàîÆ", "\u00044°1mè1\u000C"))) { HeightRequest = 30, WidthRequest = 300 };
        generateButton.TooltipText = Localization.GetText(UnscrambleUi("ÖðÁËÁÒ\u0092\u0082£\u0085°°\u0093\u008A\u009C\u008FDo\u007F}mGY]T,\r962\n\u000B]=äæêäüÐÎæÑ¯²©½¨°\u009E\u0083\u008Dcs{gywE^TK/=", ""));
        generateButton.Clicked += OnGenerateClicked;
        HBox generateRow = new HBox();
        generateRow.HorizontalPlacement = WidgetPlacement.Center;
        generateRow.PackStart(generateButton, false);
        mainBox.PackStart(generateRow, false);

        expandButton = new AppButton(Localization.GetText(UnscrambleUi("\n<=\u000F\u0005\u0016V>ïÙüô×ÎØÃù\u00A0¢¶¨\u0080\u009C\u0086\u0099\u0093AervNO\u0001qX*. 8\u0014\u0002-\u001D\u0015ïîÅððÓÊÜÏ±", ""))) { HeightRequest = 30, WidthRequest = 300 };
        expandButton.TooltipText = Localization.GetText(UnscrambleUi("\u0002$57\r\u000E^6\u0017ÑäüïÆÀÛñØª®\u00A0¸\u0094\u008E\u0081\u009B¸mj~vG\tiPR&80,:%\u0005\u001D\u0017æÝøøëÂÄÇÉ\u0095§\u00A0º©\u008D\u009B", "\u009D\u0007°ðo4Ê±ï¸¢m"));
        expandButton.Clicked += OnExpandClicked;
        HBox expandRow = new HBox();
        expandRow.HorizontalPlacement = WidgetPlacement.Center;
        expandRow.PackStart(expandButton, false);
        mainBox.PackStart(expandRow, false);

        contentBox.PackStart(mainBox, false);
        canvas = new Canvas();
        // The canvas hosts the content at the dialog's current size, so the help button can float
        // above it.
        canvas.AddChild(contentBox, new Rectangle(0, 0, Width, Height));

        AppButton helpButton = new AppButton(UnscrambleUi("&24", "ì9\u0014Ë+9ÜÕb{\u0082¸\u0086"));
        helpButton.TooltipText = Localization.GetText(UnscrambleUi("", "RR\u001F\u0017b02"));
        helpButton.Clicked += OnHelpClicked;
        // The help button is inset 30 pixels from the right edge on macOS and 50 elsewhere, 8
        // pixels from the top.
        double helpX = AppPlatform.IsMacOS ? Width - 30 : Width - 50;
        canvas.AddChild(helpButton, helpX, 8);
        Content = canvas;
    }

    protected override void FocusDefaultWidget() {
        // Focus goes to the editor only while it is sensitive.
        if (promptEditor.Sensitive) {
            promptEditor.SetFocus();
        }
    }

    public void PlaceOver(AppWindow window, IBrainDataService service) {
        Point origin = App.Screens.ToScreenPoint(window.CanvasOrigin);
        // Centers the dialog on the viewport center in screen coordinates: with a width of 450 the
        // left edge is 225 pixels left of the center.
        double x = origin.X + service.Viewport.CenterX - Width / 2;
        double y = origin.Y + service.Viewport.CenterY - Height / 2;
        Location = new Point(x, y);
    }

    /// <summary>
    /// Performs the same computation as Unscramble, applied to the layout's strings.
    /// </summary>
    private static string UnscrambleUi(string text, string key) {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++) {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
