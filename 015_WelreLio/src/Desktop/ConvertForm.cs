/*
 * Collects a prompt, an optional parent thought, a child-context toggle, a creativity level, an
 * output style and a language, then asks a language model through ConversionService to convert or
 * generate text and imports the reply as thoughts. The constructor copies a ConvertFormState,
 * builds the layout, wires events and fills the controls, in that order. Change handlers keep the
 * private fields in step with the controls, and RunConversion reads only those fields. A run
 * disposes the dialog, requests a completion under a shared cancellation source while a background
 * loop advances an activity's progress, imports the reply under the source thought, and opens
 * ConversionResultForm with the new thought ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Views;
using WelreLio.Core;
using WelreLio.Core.Exchange.Import;
using WelreLio.Core.Model;
using WelreLio.Desktop.Editors;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop;
/// <summary>
/// Popup dialog for one conversion run; only one instance is published through the static Instance
/// at a time, and it is set when construction ends and cleared when the dialog is disposed.
/// </summary>
public class ConvertForm : PopupDialog, CancellableDialog
{
    /// <summary>
    /// Base window height in pixels; AttachEvents adds the editor's height delta to it so the
    /// window grows with the text.
    /// </summary>
    private const int WindowHeight = 380;
    /// <summary>
    /// Class logger; its name goes through the same character transform as every other literal in
    /// this class.
    /// </summary>
    private static readonly ILogger _logger = LogManager.GetLogger(Decode("¢\u0095`Na{HF\u0001rX7 &6\u0010I/\u001C(ëåäÿ÷ÒêÑÕ§»±£·\u008A\u0082·\u0093ce\u007Fp", "Ã]\u0007Îá"));

    /// <summary>
    /// Points at the live dialog from the end of the constructor until OnDisposed clears it; other
    /// code can test it for null to tell whether the dialog is open.
    /// </summary>
    public static ConvertForm? Instance = null;

    private Xwt.Screen _screen;
    private BrainView _brainView;
    private MainWindow _owner;
    private PopupWindow _thoughtPicker;
    /// <summary>
    /// Copy of the editor text kept by OnInputTextChanged; RunConversion reads this field rather
    /// than the editor, and compares it with the source thought's name to spot the single-name
    /// case.
    /// </summary>
    private string _inputText;
    private ConversionService _conversionService;
    private Brain _brain;
    private string _fontName;
    private float _fontSize;
    private bool _cancelRequested;
    /// <summary>
    /// Null means no parent thought is chosen; while it is null the use-children check box stays
    /// enabled.
    /// </summary>
    private Thought _targetThought;
    private bool _useChildren;
    private OutputStyle _outputStyle;
    private float _creativity;
    private ConversionAction _conversionAction;
    /// <summary>
    /// Filled only when the check box is switched on, so it holds the child names as they were at
    /// that moment and stays null if the box is never checked.
    /// </summary>
    private string _childrenContext;
    private Thought _sourceThought;
    private string _languageName;
    private VBox _rootBox;
    private Canvas _canvas;
    private HBox _parentButtonBox;
    private ThoughtTextEditor _inputEditor;
    private ThemedButton _parentButton;
    private ThemedCheckBox _useChildrenCheckBox;
    private ThemedLabel _creativityLabel;
    private ThemedSlider _creativitySlider;
    private ThemedComboBox _styleComboBox;
    private ThemedComboBox _languageComboBox;
    private ThemedButton _convertButton;
    private ThemedButton _generateButton;
    /// <summary>
    /// Ids of thoughts created by imports in this dialog; the same list object is handed to
    /// ConversionResultForm.
    /// </summary>
    private readonly List<Guid> _createdThoughtIds = new List<Guid>();

    public ConvertForm(Xwt.Screen screen, BrainView brainView, MainWindow owner, Brain brain, ConvertFormState state) : base(owner)
    {
        _screen = screen;
        _brainView = brainView;
        _owner = owner;
        _brain = brain;
        _inputText = state.InputText;
        _targetThought = state.TargetThought;
        _useChildren = state.UseChildren;
        _creativity = state.Creativity;
        _outputStyle = state.OutputStyle;
        _sourceThought = state.SourceThought;
        _languageName = state.LanguageName;
        DisplaySettings settings = brain.Session.DisplaySettings;
        _fontName = settings.FontName;
        // The font is 1.2 times the default when the source thought is the active one; for example
        // a default of 12 gives 14.4, while 12 times 1 is later raised to 14 by the minimum in
        // BuildLayout.
        _fontSize = DesktopApp.Current.DefaultFontSize * (_sourceThought.Id == DesktopApp.Current.ActiveThoughtId ? 1.2f : 1f);
        // Order matters: BuildLayout reads CanEdit and the font fields, AttachEvents and
        // RefreshControls need the widgets BuildLayout creates, and UpdateSensitivity reads the
        // check box state that RefreshControls sets.
        InitializeServices();
        BuildLayout();
        AttachEvents();
        RefreshControls();
        UpdateSensitivity();
        // Published only after every control exists, so code that finds Instance sees a fully
        // built dialog.
        Instance = this;
    }

    /// <summary>
    /// Evaluated on every read against the source thought's Edit permission; it shapes the editor
    /// when it is built and makes RunConversion return without doing anything.
    /// </summary>
    private bool CanEdit => _brain.HasPermission(ThoughtPermission.Edit, _sourceThought.Id);

    private void InitializeServices()
    {
        _conversionService = AppServices.CreateConversionService(_brain.Info.UserId);
    }

    private void OnHelpClicked(object? sender, EventArgs e)
    {
        HelpViewer.Open(Decode("ZM47=osL\u0008\u0003\u0019Qïã»¬ÔèÂÚß", "\u008FßÝäÒ"), true);
    }

    private void OnParentButtonClicked(object? sender, EventArgs e)
    {
        // The picker opens over the parent button's screen bounds with its width forced to 300
        // pixels.
        var rect = AppServices.Screens.GetWidgetBounds(_parentButton);
        rect.Width = 300;
        var form = new ThoughtPickerWindow(_parentButton, rect, this, _brain, CreateTopBar());
        _thoughtPicker = form;
        // Returns keyboard focus to the prompt editor whenever the picker closes, whether by pick,
        // clear or dispose.
        _thoughtPicker.Disposed += (s, args) =>
        {
            _inputEditor.SetFocus();
        };
        form.ThoughtPicked += OnThoughtPicked;
        // The same pair of rules appears after every change to the target or the check box: the
        // parent button is usable only while the check box is off, and the check box only while no
        // parent is chosen.
        _parentButton.Sensitive = _useChildrenCheckBox.State == CheckBoxState.Off;
        _useChildrenCheckBox.Sensitive = _targetThought == null;
    }

    /// <summary>
    /// A cancelled pick returns at once and leaves the picker and the sensitivity rules as they
    /// are. With at least one selection and no action, either the view navigates to the thought
    /// (the picker stays open) or the thought becomes the target; any other action only closes the
    /// picker. An empty selection just refreshes sensitivity.
    /// </summary>
    private void OnThoughtPicked(object? sender, ThoughtPickedEventArgs e)
    {
        if (e.Selection is CancelledThoughtSelection)
        {
            return;
        }
        if (e.SelectedCount > 0)
        {
            if (e.Selection.Action == SelectionAction.None)
            {
                if (e.NavigateToThought)
                {
                    DesktopShell.NavigateTo(e.Selection.Thought.Id);
                    return;
                }
                // The thought is fetched again from the brain by id, so the target is the brain's
                // own record and not the selection object.
                _targetThought = _brain.GetThought(e.Selection.Thought.Id).Thought;
                _parentButton.Label = _targetThought.Name;
            }
            ClosePicker();
        }
        _parentButton.Sensitive = _useChildrenCheckBox.State == CheckBoxState.Off;
        _useChildrenCheckBox.Sensitive = _targetThought == null;
    }

    private void ClosePicker()
    {
        _thoughtPicker.Dispose();
    }

    /// <summary>
    /// Header strip shown in the thought picker; its background follows the dark or light theme,
    /// and it carries one menu button packed at the end.
    /// </summary>
    private Widget CreateTopBar()
    {
        var topBar = new HBox
        {
            Spacing = 5,
            MinHeight = 24,
            BackgroundColor = Platform.IsDarkTheme
                ? Palette.DarkHeaderBackground
                : Palette.LightHeaderBackground
        };

        MenuButton menuButton = new MenuButton(Decode("o8/o90b!S", "#\u0091XÂÙ)pâ"), null) { MinWidth = 24, MinHeight = 24, Focusable = true, TooltipText = Localizer.Translate(Decode("³\u0097ga{|\u000ChYcV*942\u0015/\n\u0018\u0018öêæðÏÉêÜÝ¯¥¶ö\u0092\u0089\u009F\u0091º`~xwqUy[T.=9'", "ѥѦԆȦѣǧ"), 0, false) };
        // The menu is rebuilt each time the drop-down opens, so the clear item's enabled state
        // matches the current target; on macOS the button's open flag is set here and reset when
        // the menu closes.
        menuButton.DropDownOpened += (s, e) =>
        {
            var menu = CreateMenu(menuButton);
            if (Platform.IsMac)
            {
                menuButton.IsMenuOpen = true;
                menu.Closed += (menuSender, menuArgs) => { menuButton.IsMenuOpen = false; };
            }
        };
        topBar.PackEnd(menuButton);
        return topBar;
    }

    /// <summary>
    /// Context menu with one item that clears the chosen parent; the item is disabled when there is
    /// no target to clear.
    /// </summary>
    private Menu CreateMenu(MenuButton menuButton)
    {
        var menu = DesktopShell.CreateContextMenu();

        MenuItem item = new MenuItem();
        item.Label = Localizer.Translate(Decode("\u00a0\u00a5ȤͮѪ̼Þ¨Ơƒ̙ܧȨӧ", ")uý.$i\u0086ô"), 0, false);
        item.Sensitive = _targetThought != null;
        item.Clicked += (sender, e) =>
        {
            // Clearing the target resets the button label to its placeholder text, closes the
            // picker and re-applies the sensitivity rules, which enables the check box again.
            _targetThought = null;
            _parentButton.Label = Localizer.Translate(Decode("})&\":;M+\u0018,\u0017éøóóÖîÕÙÛ·\u00AD§³\u008E\u0086«\u009F\u009Cict4rM[uR*?7!\u00143\u0006\u001A\täâå", "îÕ'MMOõâ\u0001"), 0, false);
            ClosePicker();
            _parentButton.Sensitive = _useChildrenCheckBox.State == CheckBoxState.Off;
            _useChildrenCheckBox.Sensitive = _targetThought == null;
        };
        menu.Items.Add(item);
        WidgetHelper.AttachMenu(menu, menuButton);
        return menu;
    }

    private void OnInputTextChanged(object? sender, Ixlerio.Editing.TextChangedEventArgs e)
    {
        _inputText = _inputEditor.Text;
    }

    /// <summary>
    /// Child names are captured when the box is switched on; switching it off only clears
    /// _useChildren and leaves the old context text in place.
    /// </summary>
    private void OnUseChildrenClicked(object? sender, EventArgs e)
    {
        _useChildren = _useChildrenCheckBox.Active;
        if (_useChildren)
        {
            _childrenContext = BuildChildrenContext();
        }
        _parentButton.Sensitive = _useChildrenCheckBox.State == CheckBoxState.Off;
        _useChildrenCheckBox.Sensitive = _targetThought == null;
    }

    /// <summary>
    /// Snaps the slider to multiples of 5; Math.Round rounds halves to even, so 37 gives 7.4 then
    /// 35, 37.5 gives 7.5 then 8 then 40, and 32.5 gives 6.5 then 6 then 30. _creativity is
    /// assigned only when the snap changed the slider value; the label is rebuilt from _creativity
    /// on every call.
    /// </summary>
    private void OnCreativityChanged(object? sender, EventArgs e)
    {
        const int step = 5;
        var newValue = Math.Round(_creativitySlider.Value / step) * step;
        if (_creativitySlider.Value != newValue)
        {
            _creativitySlider.Value = newValue;
            _creativity = (float)_creativitySlider.Value;
        }
        _creativityLabel.Text = Localizer.Translate(Decode("ѥѹӛЫԂؖ߉اپ\u0891ɥɹѮҮҷԲ㿸Ҡ㞰᧱", "ÃÔ®MÜà\u0003ßÝ"), 0, false) + Decode("ÙÊ", "") + $"{_creativity}" + Decode("@", "ѣſӳȤﲒᯏɗ");
    }

    /// <summary>
    /// The selected text is parsed as an OutputStyle name, so a style is taken only when the item
    /// text spells an enum member; any other text leaves _outputStyle as it was.
    /// </summary>
    private void OnStyleChanged(object? sender, EventArgs e)
    {
        if (Enum.TryParse<OutputStyle>(_styleComboBox.SelectedText, out var style))
        {
            _outputStyle = style;
            _logger.Info(LogMessage.Format(Decode("", "") + _outputStyle.ToString()));
        }
    }

    /// <summary>
    /// The language list leaves out ChineseCulture, so adding 1 to the combo index maps back into
    /// SupportedCultures only when that culture is the first entry; for example index 0 gives
    /// SupportedCultures[1]. The choice is also written to the shared AI settings so later dialogs
    /// start with it.
    /// </summary>
    private void OnLanguageChanged(object? sender, EventArgs e)
    {
        _languageName = _languageComboBox.SelectedText;
        AppServices.AiSettings.Language = Localizer.SupportedCultures[_languageComboBox.SelectedIndex + 1];
    }

    /// <summary>
    /// An async void event handler; RunConversion catches its own exceptions, so failures are shown
    /// as activity notices rather than reaching the UI loop.
    /// </summary>
    private async void OnConvertClicked(object? sender, EventArgs e)
    {
        _conversionAction = ConversionAction.Convert;
        await RunConversion(_conversionAction);
    }

    /// <summary>
    /// Each character is XORed with (seed + 7 * index) mod 255, where seed is the sum of the key's
    /// first four characters cut to a 16-bit char; % binds tighter than ^. For a seed of 300, index
    /// 0 uses 45 and index 1 uses 52. The key needs at least four characters, and applying the same
    /// key twice gives back the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var buffer = text.ToCharArray();

        for (int i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ (seed + i * 7) % 255);
        }

        return new string(buffer);
    }

    /// <summary>
    /// Same flow as the convert button, but with the Generate action, which also changes how
    /// ApplyResponse and ImportResponse treat the reply.
    /// </summary>
    private async void OnGenerateClicked(object? sender, EventArgs e)
    {
        _conversionAction = ConversionAction.Generate;
        await RunConversion(_conversionAction);
    }

    /// <summary>
    /// Runs one request from start to import. Failures and cancellations end in HandleFailure and
    /// skip CompleteActivity. The shared cancellation source is cleared on every path.
    /// </summary>
    private async Task RunConversion(ConversionAction action)
    {
        if (!CanEdit)
        {
            return;
        }

        // The activity is created before the dialog closes so the user keeps a visible progress
        // entry after the popup disappears.
        var activity = CreateActivity(action);

        // Closes the popup before the request starts. This unsubscribes ThoughtsChanged and clears
        // Instance, but the fields stay readable for the rest of this method.
        Dispose();

        // Stored on DesktopShell so code outside this dialog can cancel the request; progressCts
        // is separate and only stops the fake progress loop.
        DesktopShell.ConversionCancellation = new CancellationTokenSource();
        var cts = DesktopShell.ConversionCancellation;
        var progressCts = new CancellationTokenSource();
        try
        {
            var instructions = _conversionService.BuildInstructions(_conversionAction, _languageName);
            var prompt = _conversionService.BuildPrompt(_conversionAction, _inputText, _outputStyle, _targetThought, _useChildren, _childrenContext);
            var inputIdeaName = _conversionService.GetInputName(_conversionAction);
            var userInput = _conversionService.BuildUserInput(_conversionAction, inputIdeaName, prompt, _inputText, _languageName);
            // The slider's 0 to 100 scale becomes 0 to 1 for the request; for example 35 becomes
            // 0.35.
            var creativity = _creativity / 100f;
            // The base model option maps to the GPT-4o name from the OpenAI library; any other
            // option is resolved by the conversion service.
            var model = AppServices.AiSettings.ModelOption == LanguageModelOption.BaseModel ? OpenAI.ObjectModels.Models.Gpt_4o : _conversionService.GetModelName(AppServices.AiSettings.ModelOption);

            activity = UpdateActivity(activity, null, 10);
            // Not awaited: progress climbs from 10 toward 90 over about 50 seconds, one point
            // every 50 / 80 = 0.625 seconds, while the request runs.
            _ = AdvanceProgress(activity, progressCts.Token, cts.Token, 10, 90, TimeSpan.FromSeconds(50));

            cts.Token.ThrowIfCancellationRequested();

            // An empty or whitespace-only reply is logged and turned into an exception, so it is
            // reported like any other failure.
            var response = await _conversionService.RequestCompletionAsync(instructions, userInput, creativity, model, cts.Token);
            if (string.IsNullOrWhiteSpace(response))
            {
                _logger.Error(LogMessage.Format(Decode("ÞöéÑÇÁÅØä\u00AD\u00A0¶\u008DÇ¡\u0085\u0099jJ[9WF]\u0015R6&=x0\u0014M\u0011\u0016òýé¹", "\u0099\u00AD¯\u0095ôI¹")));
                throw new Exception(Decode("ÿÑÈ²¦¾¤»Å\u008A\u0081\u0095o)_g{Kmz\u001A6)<v3\u0011\u0007\u001EYïõ®ðñÓÞÈ\u0096", "}\u0084áÉ^\u0006D}VJç|J\u0085"));
            }
            _logger.Info(LogMessage.Format(Decode("^viQGAEXd- 6\rG!\u0005\u0019íËØ¢¿", "FnC\u0014èò\u009EZ") + response));

            // Each ThrowIfCancellationRequested marks a point where a cancel from DesktopShell
            // stops the run before the next costly step.
            cts.Token.ThrowIfCancellationRequested();
            // The progress loop is stopped before progress is set to 90, so it cannot overwrite
            // the new value.
            progressCts.Cancel();

            activity = UpdateActivity(activity, Localizer.Translate(Decode("¶\u0090`d`q3eBfQ/2)=($\u000F\u001F\u001D\rçùýôÌíÙÖÒª«ý\u009C\u0088\u0086\u0086\u0085\u0095lbtYNFYSO7\"=7", "Fm\u0090®"), 0, false), 90);

            // True only for Convert when the prompt is exactly the source thought's name;
            // ImportResponse then reduces the reply to a single formatting-free line.
            var isSingleName = action == ConversionAction.Convert && _inputText == _sourceThought.Name;

            cts.Token.ThrowIfCancellationRequested();
            await ApplyResponse(response, _sourceThought.Id, _conversionAction, isSingleName);

            // Saved only after a successful import, so the next dialog can reopen with these
            // settings.
            AppServices.LastConvertState = new ConvertFormState(_inputText, _targetThought, _useChildren, _creativity, _outputStyle, _sourceThought, _languageName);
            var resultForm = new ConversionResultForm(_screen, _brainView, _owner, _brain, _createdThoughtIds, AppServices.LastConvertState);
            resultForm.AttachToOwner(_owner);
            resultForm.Show();
        }
        catch (Exception ex)
        {
            // Cancellation arrives here as OperationCanceledException and is reported separately
            // from other errors; the return skips the completion notice.
            HandleFailure(ex, activity, progressCts);
            return;
        }
        finally
        {
            // Runs on success and on failure, so a finished run never leaves a stale source that a
            // later cancel would hit.
            DesktopShell.ConversionCancellation = null;
        }
        CompleteActivity(action, activity);
    }

    /// <summary>
    /// The entry starts running at progress 1 under a label built from the action and the source
    /// thought's name; its kind is set to AiConversion after creation and the entry is pushed to
    /// the activity list at once.
    /// </summary>
    private ActivityItem CreateActivity(ConversionAction action)
    {
        var activity = ActivityItem.Create(action == ConversionAction.Convert
                ? Localizer.Translate(Decode("Ws@D@Q\u0013\u0005\"\u00061\u000F\u0012\t\u001D\u0008ÄïÿýíÇÙÝÔ¬\u008D¹¶²\u008A\u008BÝ½ggue\u007FQE]]\u0015  #:\u000C\u001F!\ròòíáéÑÏ", "Û\u0011ç>ÜèÝ"), 0, false) + Decode(",1", "ѹ\u05f6֬\u0594ִ٩܋") + _sourceThought.Name + Decode("üËÂÝ", "p(À\u0085fÑ®°")
                : Localizer.Translate(Decode("԰ӲӲӭԶ۹ܺקԦئ֯\u0610ٷۤݙޜ͚ۨі̽й˯’ᗇ࣑Π\u0527х\u05ecїᴸݦ˟Ё\u0373אϩͮӲ", "\u000BÛ}\u0090;áÛh\u0084"), 0, false) + Decode("@E", "`¬\u009C¶êú¦µ") + _sourceThought.Name + Decode("\t\u001C\u0017n", "\u0002£ã¡"),
            ActivityItem.ActivityState.Running,
            ActivityKind.Background);
        activity.Progress = 1;
        activity.Kind = ActivityKind.AiConversion;
        AppServices.Activities.Update(activity);
        return activity;
    }

    /// <summary>
    /// Only the arguments that are given are applied, and a blank status text is ignored. The entry
    /// is always pushed to the activity list, and the same object is returned so callers can chain
    /// updates.
    /// </summary>
    private ActivityItem UpdateActivity(ActivityItem activity, string? statusText = null, int? progress = null, ActivityItem.ActivityState? state = null)
    {
        if (!string.IsNullOrWhiteSpace(statusText))
        {
            activity.StatusText = statusText;
        }
        if (progress.HasValue)
        {
            activity.Progress = progress.Value;
        }
        if (state.HasValue)
        {
            activity.State = state.Value;
        }
        AppServices.Activities.Update(activity);
        return activity;
    }

    /// <summary>
    /// Marks the activity finished at 100 and posts a separate notification naming the source
    /// thought, worded by action.
    /// </summary>
    private void CompleteActivity(ConversionAction action, ActivityItem activity)
    {
        string message = action == ConversionAction.Convert
            ? Localizer.Translate(Decode("", ""), 0, false) + Decode("\r\u0016", "") + _sourceThought.Name + Decode("Þ*", "")
            : Localizer.Translate(Decode("|V'!;<L(\u0019#\u0016êùôòÕïÊØØ¶ª¦°\u008F\u0089ª\u009C\u009Dhdu7dH@P{&$4*>\u0012\u0004\u001A\u001CÁáùûúñÄÜÏ¦\u00A0»¥", "\"ßÌië\u0017â½"), 0, false) + Decode("^§", "") + _sourceThought.Name + Decode("Û/", "\u0085\"\u0097ºéKR");
        UpdateActivity(activity, null, 100, ActivityItem.ActivityState.Finished);
        var notice = ActivityItem.Create(message, ActivityItem.ActivityState.Notice, ActivityKind.Notification);
        AppServices.Activities.Update(notice);
    }

    /// <summary>
    /// Stops the progress loop first in every case. A cancellation finishes the activity and posts
    /// a cancelled notice; any other exception finishes it too and posts a notice ending with the
    /// exception message.
    /// </summary>
    private void HandleFailure(Exception exception, ActivityItem activity, CancellationTokenSource progressCancellation)
    {
        progressCancellation.Cancel();
        if (exception is OperationCanceledException)
        {
            UpdateActivity(activity, null, null, ActivityItem.ActivityState.Finished);
            var cancelled = ActivityItem.Create(Localizer.Translate(Decode("\u0083§´°\u008C\u008Dß¹iSfziDBE\u007FZ((&:\u0016\0\u001F\u0019:ìíÿõÆ\u0086ì×Ó§®¾µ\u0085\u0083", "õ~úX"), 0, false), ActivityItem.ActivityState.Notice, ActivityKind.Notification);
            AppServices.Activities.Update(cancelled);
            return;
        }
        UpdateActivity(activity, null, null, ActivityItem.ActivityState.Finished);
        var failure = ActivityItem.Create(Localizer.Translate(Decode("ÃçôðÌÍ\u009FùÖ\u0092¥»®\u0085\u0081\u0084°\u009BhhfzV@_Yz,-?5\u0006F)\u0017\u0014èîö", "S)R¸'»P`í"), 0, false) + Decode("\u00118", "") + exception.Message, ActivityItem.ActivityState.Notice, ActivityKind.Notification);
        AppServices.Activities.Update(failure);
    }

    /// <summary>
    /// Adds one point after each delay of duration / (end - start) seconds until progress reaches
    /// end or either token is cancelled. It starts from the activity's current progress, not from
    /// start.
    /// </summary>
    private async Task AdvanceProgress(ActivityItem activity, CancellationToken progressToken, CancellationToken cancellationToken, double start, double end, TimeSpan duration)
    {
        while (!progressToken.IsCancellationRequested && !cancellationToken.IsCancellationRequested && activity.Progress < end)
        {
            await Task.Delay(TimeSpan.FromSeconds(duration.TotalSeconds / (end - start)));
            // Checked again after the delay because RunConversion may have set the progress
            // meanwhile.
            if (activity.Progress < end)
            {
                activity.Progress += 1;
                AppServices.Activities.Update(activity);
            }
        }
    }

    /// <summary>
    /// Generate replies are normalized to clean lines first. A reply TextImportSource cannot import
    /// is only logged, so the run still completes with no new thoughts.
    /// </summary>
    private async Task ApplyResponse(string response, Guid thoughtId, ConversionAction action, bool isSingleName)
    {
        if (action == ConversionAction.Generate)
        {
            response = _conversionService.NormalizeLines(response);
        }

        if (TextImportSource.CanImport(response))
        {
            await ImportResponse(response, thoughtId, isSingleName, action);
        }
        else
        {
            _logger.Error(LogMessage.Format(Decode(">åéëçý×ÏÕ\u0098Ë£µ\u00A0û\u008D\u009C\u0084\u009B\u0097hh4lCZ\u0010Z_)*<(\u000C\r\u000BX", "º~OðR\nA×\u0018s×r©Æ¾")));
        }
    }

    /// <summary>
    /// Imports the reply as child thoughts of thoughtId through a temporary text file named by a
    /// fresh GUID in the app's temp folder.
    /// </summary>
    private async Task ImportResponse(string response, Guid thoughtId, bool isSingleName, ConversionAction action)
    {
        string tempFilePath = AppServices.Folders.GetTempFolder();
        string file = Guid.NewGuid().ToString();
        string importFilePath = Path.Combine(tempFilePath, file) + ".txt";
        // In the single-name case, formatting is stripped and the lines are collapsed so the
        // import yields one thought.
        if (isSingleName)
        {
            response = _conversionService.StripFormatting(response);
            response = _conversionService.CollapseLines(response);
        }

        // Only for Generate, and only when the brain's active family has children, lines that
        // already name a child of thoughtId are dropped. Except also removes repeated lines: with
        // lines A, B, A and existing B the result is just A; with A, A and nothing existing it is
        // A, and the count change triggers the rejoin.
        if (action == ConversionAction.Generate && _brain.ActiveFamily.Children.Count > 0)
        {
            var lines = response.Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
            var children = _brain.GetChildren(thoughtId, false, false);
            if (children.IsSuccess())
            {
                var existingNames = children.Data.Children.Select(child => child.Name).ToList();
                var newLines = lines.Except(existingNames).ToList();
                if (newLines.Count != lines.Count)
                {
                    response = string.Join('\n', newLines);
                }
            }
        }

        await File.WriteAllTextAsync(importFilePath, response);
        Guid second = Guid.NewGuid();
        Guid first = Guid.NewGuid();
        // The two fresh GUIDs passed here are the same pair GetImportedThoughts uses below to find
        // what this import created; the progress callback ignores its messages.
        var results = AppServices.Services.Resolve<IImportService>().Import(new TextImportSource(_brain, false), importFilePath, first, _brain.Info.BrainId, true, second, thoughtId, null, message => { });
        // A failed import deletes the temp file and throws, which RunConversion reports as a
        // failure.
        if (!results.Success)
        {
            _logger.Error(LogMessage.Format(Decode("¡\u0086\u009E\u0081\u009Bt~}tL\tVVW))7`A", "aáÛÃm\u001En3²Åp\"À\u009A¦") + results.ErrorMessage));
            File.Delete(importFilePath);
            throw new Exception(Decode("³\u0098\u0090phfhKF^\u0017X$%??\u0005RO", "z8îO½g\u000Fµ®+") + results.ErrorMessage);
        }

        var imported = _brain.GetImportedThoughts(first, second);
        // Compares the imported thoughts with those already under thoughtId; every duplicate found
        // is resolved with Update.
        var duplicates = _brain.FindDuplicates(thoughtId, imported, true, false);
        if (duplicates.Item.HasDuplicates)
        {
            var mergePlan = new MergePlan();
            _logger.Debug(LogMessage.Format(Decode("ËöôÄÚÎÂØ\u00A0ë½¬\u0094\u008B\u0087\u009B\u0099$h}wTFG[Oc)>69\n\u0004\u0017\u000Fñ³", "ȥοҧ")));
            foreach (var (ideaId, thought) in duplicates.Item.Duplicates)
            {
                mergePlan.Actions.Add(ideaId, DuplicateResolution.Update);
                _logger.Debug(LogMessage.Format(string.Concat($"{ideaId}", Decode("$&2", "ëÙ×fx£Ný"), thought)));
            }
            var merged = _brain.ResolveDuplicates(duplicates.Item.Batch, mergePlan, true);
            // The merged result replaces the imported set, so the ids recorded below are those
            // that survive the merge.
            imported = merged.Item;
            // Merge errors delete the temp file and throw with the first error message.
            if (merged.HasErrors())
            {
                _logger.Error(LogMessage.Format(string.Concat(Decode("ÐõÏÎÃßÞ°ë\u00A0¼\u0093\u0088\u0082\u0080\u0088md|9FFGYY'pq", "BiP\u0097NU\\øªO\u0004t"), string.Join(", ", merged.Errors))));
                File.Delete(importFilePath);
                throw new Exception(Decode("ú¯©¨¹µ\u0080\u009EÑ\u008AetayiWC^V\u001F ,=7\u0007\rJW", "") + merged.Errors.FirstOrDefault());
            }
            _logger.Warning(LogMessage.Format(Decode("°\u0095lo|~}Q\u000CA_2'##)\r\u0004\u001CY÷æýµïÖÉÒÝÌµ«¡·Ì", "Æb\u0005Å3ª")));
        }

        // Ids are recorded before the temp file is removed; the list keeps growing across calls.
        RememberCreatedThoughts(imported.Thoughts.ToList());
        File.Delete(importFilePath);
    }

    private void RememberCreatedThoughts(List<Thought> thoughts)
    {
        foreach (var thought in thoughts)
        {
            _createdThoughtIds.Add(thought.Id);
        }
    }

    /// <summary>
    /// Joins the names of the source thought's direct children with a fixed separator; a failed
    /// lookup is logged with the thought id and its first error.
    /// </summary>
    private string BuildChildrenContext()
    {
        var names = new List<string>();
        var children = _brain.GetChildren(_sourceThought.Id, false, false);
        if (!children.IsSuccess())
        {
            _logger.Error(LogMessage.Format(string.Concat(Decode("ôÑ°\u00A0·ú\u008F\u0087\u009BÖ\u009A`x3nIGZQU0k5+\u0001\u0017\u0006U\u001Aìø±Ì÷ÉØÓÓ¶é", "Û\u0013zNËÃ"), $"{_sourceThought.Id}", Decode("m~", ""), children.Errors.FirstOrDefault())));
        }
        foreach (var child in children.Data.Children)
        {
            names.Add(child.Name);
        }
        return string.Join(Decode("Q¤", ""), names);
    }

    /// <summary>
    /// Caps the prompt at 1024 characters and grows the window, canvas and root box together by the
    /// editor's height delta; for example a delta of 40 makes each 420 tall.
    /// </summary>
    private void AttachEvents()
    {
        _inputEditor.SetMaxLength(1024);
        _inputEditor.HeightChanged += (sender, args) =>
        {
            Height = WindowHeight + args.HeightDelta;
            _canvas.HeightRequest = WindowHeight + args.HeightDelta;
            WidgetHelper.SetChildBounds(_canvas, _rootBox, new Rectangle(0, 0, Width, Height));
            _rootBox.HeightRequest = WindowHeight + args.HeightDelta;
        };
        // Removed again in Dispose so session events stop reaching a closed dialog.
        _brain.Session.ThoughtsChanged += OnThoughtsChanged;
        // OnDisposed clears Instance and the app's active dialog.
        Disposed += OnDisposed;
    }

    /// <summary>
    /// Enables every input, then applies the two linked rules for the parent button and the check
    /// box.
    /// </summary>
    private void UpdateSensitivity()
    {
        _inputEditor.Sensitive = true;
        _parentButton.Sensitive = _useChildrenCheckBox.State == CheckBoxState.Off;
        _useChildrenCheckBox.Sensitive = _targetThought == null;
        _creativitySlider.Sensitive = true;
        _styleComboBox.Sensitive = true;
        _convertButton.Sensitive = true;
        _generateButton.Sensitive = true;
    }

    /// <summary>
    /// Records a cancel request in _cancelRequested; it does not touch
    /// DesktopShell.ConversionCancellation.
    /// </summary>
    public void Cancel()
    {
        _cancelRequested = true;
    }

    /// <summary>
    /// Copies the field values into the controls. It runs from the constructor and again on the UI
    /// thread after source-thought changes, so the editor shows _inputText, not the thought's
    /// current name.
    /// </summary>
    private void RefreshControls()
    {
        _inputEditor.Text = _inputText;
        _inputEditor.MoveCaretToEnd();
        _parentButton.Label = _targetThought != null
            ? _targetThought.Name
            : Localizer.Translate(Decode("wS $ 1s%\u0002&\u0011ïòéýèäÏßÝÍ§¹½´\u008C\u00AD\u0099\u0096\u0092ij:HG]sXP1)+.5\0\0\u0003\u001Aìÿ", "r¹,Ú\u0090Õ"), 0, false);
        _useChildrenCheckBox.State = _useChildren ? CheckBoxState.On : CheckBoxState.Off;
        _creativityLabel.Text = Localizer.Translate(Decode("¢\u0084\u0095\u0097lm?YvrE[N%!$\u0010;\u000B\t\u0001\u001BõáàøÙÍÊÞÖ§é\u008D§¹\u0082\u009E\u0098\u008Eisw", "¤\u0082{DÙ."), 0, false) + Decode("\u008C\u009D", "ÞÈ°^\u008Dj") + $"{(int)_creativity}" + Decode(">", ".mF9²\u0001-");
        _creativitySlider.Value = _creativity;
        // Items are added only while the list is empty, so repeated refreshes do not duplicate
        // them; index 0 is selected for Outline and index 1 for any other style.
        if (_styleComboBox.Items.Count == 0)
        {
            _styleComboBox.Items.Add(Localizer.Translate(Decode("띺뜺떪뚺뺱벨붐뼸뮗벪백뫊맞봙ힺ젳픗쳨칲촻첉짘쟼쫼쬴", "\u001FûüBÙ!+"), 0, false));
            _styleComboBox.Items.Add(Localizer.Translate(Decode("\u000E893\t\nZ:ëÝøøëÂÄÇý¤¦ª¤¼\u0090\u0082\u009D\u0097EanzrC\u0005~P33", "`\u0019\u009C4¦aâ¼"), 0, false));
        }
        _styleComboBox.SelectedIndex = _outputStyle != OutputStyle.Outline ? 1 : 0;
    }

    /// <summary>
    /// The null check on DesktopApp.Current avoids touching the app while it has no current
    /// instance.
    /// </summary>
    private void OnDisposed(object? sender, EventArgs e)
    {
        Instance = null;
        if (DesktopApp.Current != null)
        {
            DesktopApp.Current.SetActiveDialog(null);
        }
    }

    /// <summary>
    /// Reacts only to the first change for the source thought; a default ThoughtChange means none
    /// matched. A deleted thought, or one forgotten while forgotten thoughts are hidden, closes the
    /// dialog. Otherwise the thought is re-read and the controls are refreshed on the UI thread.
    /// </summary>
    private void OnThoughtsChanged(object? sender, ThoughtsChangedEventArgs e)
    {
        var change = e.Changes.Items.FirstOrDefault(item => item.ThoughtId == _sourceThought.Id);
        if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default))
        {
            if (change.IsDeleted)
            {
                Dispose();
                return;
            }

            var updatedThought = _brain.GetThought(_sourceThought.Id);
            _sourceThought = updatedThought.Thought;
            if (_sourceThought.ForgottenDateTime.HasValue && !_brain.ShowForgotten)
            {
                Dispose();
                return;
            }
            Application.Invoke(() =>
            {
                RefreshControls();
            }, true);
        }
    }

    /// <summary>
    /// Keeps the popup open while the language drop-down is showing, since opening the list
    /// deactivates the window; the null check covers calls made before BuildLayout runs.
    /// </summary>
    public override bool CanCloseOnDeactivate => _languageComboBox == null || !_languageComboBox.IsDropDownOpen;

    /// <summary>
    /// Unsubscribes before base disposal so no ThoughtsChanged event runs against a dialog being
    /// torn down.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        _brain.Session.ThoughtsChanged -= OnThoughtsChanged;
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a 450 by WindowHeight layout: a title, the prompt editor, the parent button, the
    /// children check box, the creativity label and slider, style and language pickers, and the two
    /// action buttons, stacked in a padded VBox placed on a canvas.
    /// </summary>
    private void BuildLayout()
    {
        Width = 450;
        Height = WindowHeight;

        _rootBox = new VBox
        {
            Margin = new WidgetSpacing(0, 0, 0, 0),
            Spacing = 0
        };

        var uiStack = new VBox
        {
            Margin = new WidgetSpacing(20, 20, 20, 20),
            Spacing = Platform.IsMac
                ? 15
                : 13
        };

        var label1 = new ThemedLabel(Localizer.Translate(DecodeText(">èéãùú\u008AêÛí¨¨»²´\u0097\u00AD\u0094\u0096euoauLDuQ^*\"3u6\u0006\0\u001E\u001DËíþÿ", "̲Ϲↁﶲ଻"), 0, false)
                                     + DecodeText("Ò", "Ð\\vE\u008A¸Rm"))
        {
            TextAlignment = Alignment.Center
        };

        label1.Font = label1.Font.WithSize(18).WithWeight(Xwt.Drawing.FontWeight.Medium);

        var labelBox = new HBox();
        labelBox.PackStart(label1, true);

        uiStack.PackStart(labelBox);

        // The negation of CanEdit is passed to the editor constructor, so the editor is shaped by
        // the source thought's Edit permission when the dialog is built.
        _inputEditor = new ThoughtTextEditor(Ixlerio.Editing.EditorLayout.WideTextBox, true, !CanEdit, true);
        _inputEditor.TextView.WrapMode = Ixlerio.TextWrapping.WordAndCharacter;
        _inputEditor.Placeholder = Localizer.Translate(DecodeText("ÒôÅÇÝÞî\u0086§\u0081´\u008C\u009F\u0096\u0090t@k{yQKEQP(\t=:\u000E\u0006\u0017Y*êüúùïÉÂÓí¨ª±¼\u0088\u0088\u0082\u0091\u0099v_waT", "\u008F>K}Ã"), 0, false);
        _inputEditor.TooltipText = Localizer.Translate(DecodeText("ٛӯϻԩ֡͠±Ϻޮꛖ␖⃭ⅶ", "Ëé\u0089\u008F¢54¶'"), 0, false);
        _inputEditor.TextChanged += OnInputTextChanged;
        // The font size is raised to at least 14 points whatever the constructor computed.
        _fontSize = Math.Max(14f, _fontSize);
        var font = Xwt.Drawing.Font.FromName(_fontName).WithSize(_fontSize);
        _inputEditor.Font = font;
        uiStack.PackStart(_inputEditor);

        _parentButton = new ThemedButton(Localizer.Translate(DecodeText("\u0086\u00A0±»±\u0082Â²\u0093Va\u007FbyMXt_/-=7)\r\u0004\u001C=éæâúû\u008DùÔÌü©£\u00A0¾\u009A\u009D¤\u009F\u0091sj|o", "{IÐ-^\u0090jÊv\t"), 0, false))
        { HeightRequest = 30, WidthRequest = 200 };

        _parentButton.TooltipText = Localizer.Translate(DecodeText("\0\"35\u000F\0@4\u0015×âþíøÎÙóÞ¬¬¢¶ª\u008C\u0083\u009D¾kh|xy\u000B\u007FVN\u0002'!\"8\u001C\u001F&\u0011ïòéýè÷ÅÞÔË¯½", "Ü\u000BÝ~EK"), 0, false);
        _parentButton.Clicked += OnParentButtonClicked;

        _parentButtonBox = new HBox
        {
            HorizontalPlacement = WidgetPlacement.Center
        };

        _parentButtonBox.PackStart(_parentButton, false);
        uiStack.PackStart(_parentButtonBox, false);

        _useChildrenCheckBox = new ThemedCheckBox(Localizer.Translate(DecodeText("CgtpLM\u001FyV\u0012%;.\u0005\u0001\u00040\u001BëéáûÕÁÀØù\u00ADª¾¶\u0087É»\u0086\u0099Gc{uDUK[z,8\u001271\u0012\u0008\u000C\u000F", "ñâ\"\u0010"), 0, false));
        _useChildrenCheckBox.TooltipText = Localizer.Translate(DecodeText("àÂÓÕ¯\u00A0à\u0094µ·\u0082\u009E\u008DgozRyMOCYK/\":\u001F\u000B\u0008\u001C\u0018\u0019«ÙàÿâÀÆÚÙ¶®¼\u009F\u008F\u0095\u00AD\u009A\u0092pnjmtHAYH*:", "Ր۹ӽݮ"), 0, false);
        _useChildrenCheckBox.Clicked += OnUseChildrenClicked;

        var checkBoxStack = new HBox();
        Widget leftSpacer = new Xwt.Label("") { WidthRequest = 10 };
        Widget rightSpacer = new Xwt.Label("") { WidthRequest = 10 };
        checkBoxStack.PackStart(leftSpacer, true);
        checkBoxStack.PackStart(_useChildrenCheckBox, false);
        checkBoxStack.PackStart(rightSpacer, true);
        uiStack.PackStart(checkBoxStack);

        var stack3 = new VBox
        {
            Spacing = 5
        };
        _creativityLabel = new ThemedLabel(
            Localizer.Translate(DecodeText("\u0008:;\r\u0007\u0008X<íßúöÕÀÆÁû¦¤´ª¾\u0092\u0084\u009B\u0095GcptpA\u0003wI'($>(\u000C\u0018\n", ",\u0006®k\u009EÅ¶T"), 0, false)
            + DecodeText("c@", "°Í\\~wB\u0086") + $"{_creativity}" + DecodeText("\u0097", "\u0008\u008C$ùÉ")
        )
        { TextAlignment = Alignment.Center };
        _creativityLabel.Font = _creativityLabel.Font.WithSize(14);
        var stack4 = new HBox
        {
            HorizontalPlacement = WidgetPlacement.Center
        };

        stack4.PackStart(_creativityLabel, true);
        stack3.PackStart(stack4, true);

        _creativitySlider = new ThemedSlider { MinimumValue = 0, Value = _creativity, MaximumValue = 100, WidthRequest = 200 };
        _creativitySlider.TooltipText = Localizer.Translate(DecodeText("Ѐ̼قԪ֒اӃݑ۾ۉűƷƜŜϪԎҗԒϋϓڋܒף۶ʡϓˑݿʅǂʛڪҽоǀץۥחл֊͚׎۞̗ش", "R:iÙ\u009BÏ¹9"), 0, false);
        _creativitySlider.ValueChanged += OnCreativityChanged;

        var stack5 = new HBox
        {
            HorizontalPlacement = WidgetPlacement.Center
        };
        stack5.PackStart(_creativitySlider, false);

        stack3.PackStart(stack5, false);

        uiStack.PackStart(stack3, false);

        var stackLLM = new HBox { HorizontalPlacement = WidgetPlacement.Center };

        var styleLabel = new ThemedLabel(
            Localizer.Translate(DecodeText("sW$ <=O)\u0006\"\u0015ëþõñÔàËÛÙ±«¥±°\u0088©\u009D\u009Aoev6RIIQ", "ó\u008Bû»«t\u009DS"), 0, false) + DecodeText("´", "d\u007Fþ«#'?"));
        styleLabel.MarginBottom = Platform.IsMac
            ? 0
            : 5;

        stackLLM.PackStart(styleLabel, false);

        _styleComboBox = new ThemedComboBox
        {
            WidthRequest = 100
        };
        _styleComboBox.TooltipText = Localizer.Translate(DecodeText("Łέзψԋ) Ӎϗԯ֎ҏࢉޑߋߙ୔\u0b94ాഛ\u0db5\u0dbcႮႯႥᄶᄶᄪᇣᇞᇽᅦ\u0ce5ீᎫᎍ\u18f8ᏼᐽᑰᗬګݹݿހ\u0858᪷᪭᪭᪺᪺᭞᫸᫾᫼᫼᫨᭦᭩᭩᭝᭝᪝᫏᫏᪫᪫᪊᪊", "4ký½"), 0, false);
        _styleComboBox.SelectionChanged += OnStyleChanged;

        if (!Platform.IsMac)
        {
            _styleComboBox.WidthRequest = 120;
        }

        stackLLM.PackStart(_styleComboBox, false);

        uiStack.PackStart(stackLLM, false);

        var LLMSelectionStack2 = new HBox { HorizontalPlacement = WidgetPlacement.Center };

        _languageComboBox = new ThemedComboBox
        {
            WidthRequest = 200
        };

        // Lists display names for every supported culture except ChineseCulture; OnLanguageChanged
        // relies on this order with its +1 offset.
        foreach (var language in Localizer.SupportedCultures.Where(culture => culture != Localizer.ChineseCulture))
        {
            _languageComboBox.Items.Add(new CultureInfo(language).DisplayName);
        }

        // Picks the supported culture closest to the saved AI language, or to the default language
        // when none is saved, with a fixed fallback argument.
        var defaultCultureString = CultureHelper.FindClosest(AppServices.AiSettings.Language == null ? AppServices.AiSettings.DefaultLanguage : AppServices.AiSettings.Language, Localizer.SupportedCultures, DecodeText("ëû±öù", "êÛ¶\u0011£gY"));

        // Subtracting 1 undoes the offset from the excluded culture; the handler is attached
        // afterwards, so this selection does not write back to the settings.
        _languageComboBox.SelectedIndex = Localizer.SupportedCultures.IndexOf(defaultCultureString) - 1;
        // Overrides the language name copied from the saved state with the name of the culture
        // actually selected.
        _languageName = new CultureInfo(defaultCultureString).DisplayName;

        _languageComboBox.SelectionChanged += OnLanguageChanged;

        LLMSelectionStack2.PackStart(_languageComboBox);
        uiStack.PackStart(LLMSelectionStack2, false);

        _convertButton = new ThemedButton(
            Localizer.Translate(DecodeText("µ\u0091akar2bCePP3*</%\u000C\u001E\u0012\u000CäøúõÏìÆ×Ñ«¬ü\u009E\u0085\u0089\u008B\u0087\u009DpnFqORI]H\u0010>#-<\u0012\u0018\u0006\u001E", "ंदଗӇ"), 0, false)
        ) { HeightRequest = 30, WidthRequest = 300 };
        _convertButton.TooltipText = Localizer.Translate(DecodeText("òÔ¥§½¾Î¦\u0087¡\u0094k~uqT`K[Y1+%10\u0008)\u001D\u001Aîæ÷¹ÙÀÂÖÈ\u00A0¼ª\u0082µ\u008B\u009E\u0095\u0091u[{dhG_GK%\u0013!:0\u0017\u0003\u0001", "\u0018Õ\u0081G½®¶¼ÔöE¨"), 0, false);
        _convertButton.Clicked += OnConvertClicked;

        var stackLLM2 = new HBox { HorizontalPlacement = WidgetPlacement.Center };

        stackLLM2.PackStart(_convertButton, false);

        uiStack.PackStart(stackLLM2, false);

        _generateButton = new ThemedButton(
            Localizer.Translate(DecodeText("k_\\($5w!\u000E:\u001D\u0013öíùìØÃÃÑÉ£½¹¸°¡\u0085\u0092\u0096mn>P{KIA[5-\u000C>4\u0008\u000F&\u0011ïòéýèÐ", "\u008FàøÅ(Ùv4\u00A0"), 0, false)
        ) { HeightRequest = 30, WidthRequest = 300 };

        _generateButton.TooltipText = Localizer.Translate(DecodeText("@bsuO@\0tU\u0017\">-8\u000E\u00193\u001EììâöêÌÃÝþ¨©£¹ºÊ¬\u0097\u0097dznbxgC[U$\u0013&:)\u0004\u0002\u0005\u000B+éâøïËÙ", "҄Ӧ"), 0, false);
        _generateButton.Clicked += OnGenerateClicked;

        var stackPrivacy2 = new HBox { HorizontalPlacement = WidgetPlacement.Center };
        stackPrivacy2.PackStart(_generateButton, false);
        uiStack.PackStart(stackPrivacy2, false);

        _rootBox.PackStart(uiStack, false);

        _canvas = new Canvas();
        // The root box fills the whole window rectangle; the help button is laid over it at y 8
        // and x = Width - 30 on macOS or Width - 50 elsewhere, which is 420 or 400 for a width of
        // 450.
        _canvas.AddChild(_rootBox, new Rectangle(0, 0, Width, Height));

        var helpButton = new ThemedButton(DecodeText("\u0013\u0005a", "Ý\"-\u0006\u000B\u008Eò¥ö"));
        helpButton.TooltipText = Localizer.Translate(DecodeText("̟Ҥ΍̝ᶘǖ\u05f5ׄ͹Ǘ̌һү蟳", "ÉQ\u0088Å\rðñx\u0002"), 0, false);
        helpButton.Clicked += OnHelpClicked;

        var xOffset = Platform.IsMac
           ? Width - 30
           : Width - 50;

        _canvas.AddChild(helpButton, xOffset, 8);

        Content = _canvas;
    }

    /// <summary>
    /// Focuses the prompt editor only when it accepts input.
    /// </summary>
    protected override void FocusInitialControl()
    {
        if (_inputEditor.Sensitive)
        {
            _inputEditor.SetFocus();
        }
    }

    /// <summary>
    /// Centers the dialog on the active thought: for a content origin of (100, 50), a thought
    /// center of (300, 200) and a 450 by 380 window, the location is (175, 60).
    /// </summary>
    public void CenterOnActiveThought(MainWindow window, BrainView brainView)
    {
        var location = AppServices.Screens.ToScreenPoint(window.ContentOrigin);
        var nx = location.X + brainView.ActiveThoughtCenter.X + (Width / -2);
        var ny = location.Y + brainView.ActiveThoughtCenter.Y + (Height / -2);
        Point p = new Point(nx, ny);
        Location = p;
    }

    /// <summary>
    /// Same transform as Decode: XOR each character with (seed + 7 * index) mod 255, where seed is
    /// the sum of the key's first four characters. The key needs at least four characters, and
    /// running it twice with the same key restores the text.
    /// </summary>
    private static string DecodeText(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var buffer = text.ToCharArray();

        for (int i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ (seed + i * 7) % 255);
        }

        return new string(buffer);
    }
}
