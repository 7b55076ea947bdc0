/*
 * Shows a popup form for building a GPT request about one thought. The form has a prompt editor,
 * an optional personality, a linked-thoughts toggle, temperature and length sliders, and a
 * language choice. The constructor copies a GptRequestInfo into fields, then runs BuildLayout,
 * AttachEvents, LoadState and UpdateSensitivity in that order, because each step uses widgets that
 * the previous one created. Widget handlers write back into the same fields, and submitting packs
 * them into a new GptRequestInfo raised through RequestSubmitted. Disposing raises
 * RequestCancelled unless a submit path has cleared _notifyCancelOnDispose first.
 */
using Ixlerio;
using Ixlerio.Controls;
using Ixlerio.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using WelreLio.Components.Editors;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Engine;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Components;

public class GptDialog : BrainPopup, CancellableDialog
{
    #region Members
    private Screen _screen;
    private PlexRenderer.RenderState _renderState;
    private BrainView _brainView;
    private PickerDialog _personalityPicker;
    private string _prompt;
    private BrainService _brainService;
    private string _fontName;
    private float _fontSize;
    /// <summary>
    /// Popup height before the prompt editor grows; the HeightChanged handler adds the editor's
    /// extra height to it.
    /// </summary>
    private const int BaseHeight = 360;
    private Thought? _personality;
    private bool _includeLinkedThoughts;
    /// <summary>
    /// Kept between 0 and 100 by the slider and snapped to multiples of 5 in OnTemperatureChanged.
    /// </summary>
    private float _temperature;
    /// <summary>
    /// Kept between 50 and 1000 by the slider and snapped to multiples of 50 in OnLengthChanged.
    /// </summary>
    private float _maxLength;
    private string? _linkedThoughtNames;
    private Thought _thought;
    private string? _language;
    private VBox _rootBox;
    private Canvas _canvas;
    private HBox _personalityBox;
    private PromptEditor _promptEditor;
    private FlatButton _personalityButton;
    private StyledCheckBox _linkedThoughtsCheckBox;
    private StyledLabel _temperatureLabel;
    private StyledSlider _temperatureSlider;
    private StyledLabel _lengthLabel;
    private StyledSlider _lengthSlider;
    private StyledComboBox _languageComboBox;
    private FlatButton _sendButton;

    /// <summary>
    /// Looks up the brain on every read, so BuildLayout can use it only after the constructor has
    /// set _brainService and _thought.
    /// </summary>
    private bool _isInstructionPrompt => _brainService.IsThoughtOfKind(PromptKind.Instruction, ((IThought)_thought).Id);
    #endregion

    #region Events
    public event EventHandler<GptRequestInfo>? RequestSubmitted;
    public event EventHandler<GptRequestInfo>? RequestCancelled;
    #endregion

    /// <summary>
    /// Starts true so that any close other than a submit reports a cancellation. The submit paths
    /// set it to false just before Dispose, and EnableCancelNotification sets it back.
    /// </summary>
    private bool _notifyCancelOnDispose = true;

    public GptDialog(Screen screen, PlexRenderer.RenderState renderState, BrainView brainView, BrainService brainService, GptRequestInfo request)
        : base(brainView)
    {
        _screen = screen;
        _renderState = renderState;
        _brainView = brainView;
        _brainService = brainService;
        _prompt = request.Prompt;
        _personality = request.Personality;
        _includeLinkedThoughts = request.IncludeLinkedThoughts;
        _temperature = request.Temperature;
        _maxLength = request.MaxLength;
        _thought = request.Thought;
        _language = request.Language;

        // The font is chosen here but applied in BuildLayout, which raises _fontSize to at least
        // 14.
        BrainPreferences preferences = brainService.Brain.Preferences;
        _fontName = preferences.DefaultFontName;
        // Scales the plex text size by 1.2 when this dialog's thought is the active one. For
        // example, a text size of 10 gives 12, which BuildLayout then lifts to 14.
        _fontSize = Session.ActivePlex.TextSize * (((IThought)_thought).Id == Session.ActivePlex.ActiveThoughtId ? 1.2f : 1f);

        // BuildLayout must run first, because AttachEvents, LoadState and UpdateSensitivity all
        // dereference widgets it creates.
        BuildLayout();
        AttachEvents();
        LoadState();
        UpdateSensitivity();
    }

    private void OnHelpClicked(object sender, EventArgs e)
    {
        HelpViewer.Show(Unscramble("", ""), true);
    }

    private void OnPersonalityButtonClicked(object sender, EventArgs e)
    {
        // Anchors the picker to the button's screen rectangle and widens it to a fixed 300 so the
        // list does not shrink to the button's width.
        Rectangle bounds = App.Windows.GetScreenBounds(_personalityButton);
        bounds.Width = 300d;
        PersonalityPicker picker = new PersonalityPicker(_personalityButton, bounds, this, _brainService, CreatePickerHeader());
        _personalityPicker = picker;

        // Returns keyboard focus to the prompt editor whenever the picker goes away, whether it
        // closes by a pick, by the options menu or on its own.
        _personalityPicker.Disposed += (pickerSender, pickerArgs) =>
        {
            _promptEditor.SetFocus();
        };
        picker.SelectionMade += OnPersonalityPicked;

        // This pair of assignments keeps personality and linked thoughts exclusive: the
        // personality button is enabled only while the checkbox is off, and the checkbox only
        // while no personality is set.
        _personalityButton.Sensitive = _linkedThoughtsCheckBox.State == CheckBoxState.Off;
        _linkedThoughtsCheckBox.Sensitive = _personality is null;
    }

    private void OnPersonalityPicked(object sender, PickerSelectionEventArgs e)
    {
        // An empty selection leaves the picker open and skips the sensitivity refresh below.
        if (e.Selection is EmptySelection)
        {
            return;
        }

        if (e.SelectedCount > 0)
        {
            if (e.Selection.Kind == SelectionKind.Personality)
            {
                // Opening the thought activates it on the desktop and returns without storing a
                // personality or closing the picker.
                if (e.OpenThought)
                {
                    DesktopShell.ActivateThought(e.Selection.Thought.Id);
                    return;
                }

                // Reloads the thought from the brain service by id instead of keeping the picker's
                // object, so the stored personality reflects the current brain.
                _personality = _brainService.TryGetThought(e.Selection.Thought.Id).Thought;
                _personalityButton.Label = _personality.Name;
            }

            // A positive count closes the picker even when the selection is not a personality, so
            // the personality stays as it was. A count of zero keeps the picker open.
            ClosePersonalityPicker();
        }

        _personalityButton.Sensitive = _linkedThoughtsCheckBox.State == CheckBoxState.Off;
        _linkedThoughtsCheckBox.Sensitive = _personality is null;
    }

    private void ClosePersonalityPicker()
    {
        _personalityPicker.Dispose();
    }

    private Widget CreatePickerHeader()
    {
        // Builds the strip shown above the picker list, with the options button packed at its end.
        HBox header = new HBox { Spacing = 5d, MinHeight = 24d };
        header.BackgroundColor = Platform.IsDarkMode ? PanelColors.Dark : PanelColors.Light;

        IconButton optionsButton = new IconButton(Unscramble("k.(\u0016)\u0003\0\u001EY:àÿøîÎØ\u0081ÿÐ¥¬·ªÎ¤\u0081\u0098\u0091eev[USZZRm+2,6\t\u0003\u0007Uòç÷", ""), (string?)null)
        {
            MinWidth = 24d,
            MinHeight = 24d,
            IsFlat = true,
            TooltipText = Localization.GetText(Unscramble("<\u0016çáûü\u008CèÙãÖª¹´²\u0095¯\u008A\u0098\u0098wmgsNFk_\\($5w-\u0008\u001C\u0010=àþø÷ñÕùÛÔ®½¹§", ""), 0, false)
        };

        optionsButton.Pressed += (buttonSender, buttonArgs) =>
        {
            var menu = ShowOptionsMenu(optionsButton);
            // Only on macOS is the button highlighted while its menu is open; the highlight is
            // cleared when the menu's Closed event fires.
            if (Platform.IsMac)
            {
                optionsButton.IsHighlighted = true;

                menu.Closed += (menuSender, menuArgs) =>
                {
                    optionsButton.IsHighlighted = false;
                };
            }
        };
        header.PackEnd(optionsButton);

        return header;
    }

    private Menu ShowOptionsMenu(IconButton optionsButton)
    {
        Menu menu = DesktopShell.CreateMenu();
        MenuItem endPersonalityMenuItem = new MenuItem();
        endPersonalityMenuItem.Label = Localization.GetText(Unscramble("ñÕ¢¦¾¿ñ§\u0084\u00A0\u0093l\u007FvpkaHZ^0($>1\u000B(\u001A\u001Bíçè¸ÞÈÎÓË\u0083¨\u00A0¡¹\u009B\u009E¥\u0090ori}h", "9ö,Y\u008D"), 0, false);
        // The "end personality" item is enabled only while a personality is set.
        endPersonalityMenuItem.Sensitive = _personality is not null;

        // Clearing the personality also closes the picker and refreshes the exclusive sensitivity
        // pair, which re-enables the linked-thoughts checkbox.
        endPersonalityMenuItem.Clicked += (itemSender, itemArgs) =>
        {
            _personality = null;
            _personalityButton.Label = Localization.GetText(Unscramble("", ""), 0, false);
            ClosePersonalityPicker();
            _personalityButton.Sensitive = _linkedThoughtsCheckBox.State == CheckBoxState.Off;
            _linkedThoughtsCheckBox.Sensitive = _personality is null;
        };

        menu.Items.Add(endPersonalityMenuItem);
        PopupHelper.ShowMenu(menu, optionsButton);

        return menu;
    }

    private void OnPromptTextChanged(object sender, EditorTextChangedEventArgs e)
    {
        // Keeps _prompt in step with the editor on every change, so each submit path can build its
        // request from fields alone.
        _prompt = _promptEditor.Text;
    }

    private void OnLinkedThoughtsToggled(object sender, EventArgs e)
    {
        _includeLinkedThoughts = _linkedThoughtsCheckBox.Active;
        // Names are collected only when the box is turned on; turning it off leaves the last list
        // in place.
        if (_includeLinkedThoughts)
        {
            _linkedThoughtNames = GetLinkedThoughtNames();
        }

        _personalityButton.Sensitive = _linkedThoughtsCheckBox.State == CheckBoxState.Off;
        _linkedThoughtsCheckBox.Sensitive = _personality is null;
    }

    private void OnTemperatureChanged(object sender, EventArgs e)
    {
        int step = 5;
        // Snaps the value to the nearest multiple of 5. Math.Round rounds halves to even, so 37
        // gives 7.4 and then 35, 37.5 gives 7.5 and then 40, and 32.5 gives 6.5 and then 30.
        double rounded = Math.Round(_temperatureSlider.Value / step) * step;
        // Writes back only when snapping changed the value, so an already snapped value is not
        // assigned again.
        if (_temperatureSlider.Value != rounded)
        {
            _temperatureSlider.Value = rounded;
        }
        _temperature = (float)_temperatureSlider.Value;

        _temperatureLabel.Text = string.Concat(Localization.GetText(Unscramble("i]Z.&7y\u001F\u000C8\u001B\u0015ôïçâÚÁÅ×Ë¡³§º²§\u0083\u0090\u0094o` VnFKEQI/9-", ""), 0, false), Unscramble("©º", "b|Ëè\u009EïVT\u0088A«"), $"{_temperature}", Unscramble(".", "\u009Aªg^^"));
    }

    private void OnLengthChanged(object sender, EventArgs e)
    {
        int step = 50;
        // Snaps the value to a multiple of 50 with the same even rounding. For example, 125 gives
        // 2.5, which rounds to 2 and becomes 100, while 175 gives 3.5, which rounds to 4 and
        // becomes 200.
        double rounded = Math.Round(_lengthSlider.Value / step) * step;
        if (_lengthSlider.Value != rounded)
        {
            _lengthSlider.Value = rounded;
        }
        _maxLength = (float)_lengthSlider.Value;

        _lengthLabel.Text = string.Concat(Localization.GetText(Unscramble("CgtpLM\u001FyV\u0008\" >%\u000C\u001E\u0012\u000CäøúõÏìÆ×Ñ«¬ü\u008E\u008F\u0095\u008A¶\u0093qef", "?j\u0017F\\\np¦\u008E¢"), 0, false), Unscramble("jw", ",zcFÍØÍGÔ§2"), $"{_maxLength}");
    }

    private void OnLanguageChanged(object sender, EventArgs e)
    {
        // _language holds the culture display name shown in the combo box, not a language code.
        _language = _languageComboBox.SelectedText;
        // The combo box leaves out Localization.DefaultLanguage, so its index is shifted by one.
        // This mapping holds only when the default language is first in Localization.Languages.
        // For example, with languages [default, a, b], combo index 1 stores b.
        App.Settings.GptLanguage = Localization.Languages[_languageComboBox.SelectedIndex + 1];
    }

    private void OnSendClicked(object sender, EventArgs e)
    {
        GptRequestInfo request = new GptRequestInfo(_prompt, _personality, _includeLinkedThoughts, _temperature, _maxLength, ResultChangeKind.None, _thought, _language);
        // Only this submit path stores the request in App.Settings.LastGptRequest.
        App.Settings.LastGptRequest = request;
        RequestSubmitted?.Invoke(this, request);

        // Clearing the flag before Dispose stops the dispose path from also raising
        // RequestCancelled for a request that was just submitted.
        _notifyCancelOnDispose = false;
        Dispose();
    }

    private string GetLinkedThoughtNames()
    {
        List<string> names = new List<string>();
        // Asks the brain service for the thoughts linked to this dialog's thought and joins their
        // names into one string with a fixed separator.
        var result = _brainService.GetLinkedThoughts(((IThought)_thought).Id, false, false);
        if (!result.Succeeded())
        {
            Log.Error(LogFormat.Format(string.Concat(Unscramble("tQ0 7z\u000F\u0007\u001BV\u001Aáÿ²íÈÈÛÒÔ·ê¶ª¾\u0096\u0085Ô\u009Dlx1LwIXSS6i", "º\u000Eë\u0082¿±ûK"), $"{((IThought)_thought).Id}", Unscramble(".;", "òB7§\u0086úv\u00A0t^d"), result.Errors.FirstOrDefault())), 231);
        }

        foreach (Thought linkedThought in result.Data.Thoughts)
        {
            names.Add(linkedThought.Name);
        }

        return string.Join(Unscramble("R¥", "ÁáÃ\u0017¥'\u0007,ëV2"), names);
    }

    private static string Unscramble(string text, string key)
    {
        // Adds the first four key characters into one char value, so the key needs at least four
        // characters. The sum wraps at 65536 as a char.
        var d = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (d + i * 7) % 255);
        return new string(chars);
    }

    private void AttachEvents()
    {
        _promptEditor.KeyReleased += (keySender, keyArgs) =>
        {
        };

        // Caps the prompt at 1024 characters.
        _promptEditor.SetMaxLength(1024);

        _promptEditor.KeyPressed += (keySender, keyArgs) =>
        {
            // Return or NumPadEnter submits straight from the editor with the same request fields
            // as the send button. It does not write App.Settings.LastGptRequest.
            if (keyArgs.Key == Key.NumPadEnter || keyArgs.Key == Key.Return)
            {
                RequestSubmitted?.Invoke(this, new GptRequestInfo(_prompt, _personality, _includeLinkedThoughts, _temperature, _maxLength, ResultChangeKind.None, _thought, _language));

                _notifyCancelOnDispose = false;
                Dispose();
            }
        };

        // Grows the popup, canvas and root box together to BaseHeight plus the editor's extra
        // height. For example, an extra 40 gives 400. Height is set first so SetChildBounds lays
        // out the root box with the new size.
        _promptEditor.HeightChanged += (editorSender, args) =>
        {
            Height = BaseHeight + args.ExtraHeight;
            _canvas.HeightRequest = BaseHeight + args.ExtraHeight;
            PopupHelper.SetChildBounds(_canvas, _rootBox, new Rectangle(0d, 0d, Width, Height));
            _rootBox.HeightRequest = BaseHeight + args.ExtraHeight;
        };

        // Watches brain changes so the dialog can reload or close when its thought changes.
        // Dispose removes this subscription.
        _brainService.Brain.ThoughtsChanged += OnThoughtsChanged;
        Disposed += OnDisposed;
    }

    private void UpdateSensitivity()
    {
        // Sets the starting enabled state: everything is on except the personality and
        // linked-thoughts pair, which follows the exclusive rule.
        _promptEditor.Sensitive = true;
        _personalityButton.Sensitive = _linkedThoughtsCheckBox.State == CheckBoxState.Off;
        _linkedThoughtsCheckBox.Sensitive = _personality is null;
        _temperatureSlider.Sensitive = true;
        _sendButton.Sensitive = true;
    }

    public void EnableCancelNotification()
    {
        // Sets the flag back so a later Dispose raises RequestCancelled again after a submit path
        // cleared it.
        _notifyCancelOnDispose = true;
    }

    private void LoadState()
    {
        // Selecting all lets typing replace the loaded prompt. Because OnThoughtsChanged also
        // calls this method, a brain change resets the editor to the last stored prompt.
        _promptEditor.Text = _prompt;
        _promptEditor.SelectAll();

        _personalityButton.Label = _personality is not null
            ? _personality.Name
            : Localization.GetText(Unscramble("", ""), 0, false);
        _linkedThoughtsCheckBox.State = _includeLinkedThoughts ? CheckBoxState.On : CheckBoxState.Off;
        // The label truncates the temperature to an integer here, while OnTemperatureChanged
        // formats the float as it is.
        _temperatureLabel.Text = string.Concat(Localization.GetText(Unscramble("µ\u0091akar2bCePP3*</%\u000C\u001E\u0012\u000CäøúõÏìÆ×Ñ«¬ü\u009A\u0092\u0082\u008F\u0081\u0095rbf`", ""), 0, false), Unscramble(">+", "Þl±\u0007áU÷ru°s£"), $"{(int)_temperature}", Unscramble("¬", ""));
        _temperatureSlider.Value = _temperature;
    }

    private void OnDisposed(object sender, EventArgs e)
    {
        // Runs on the Disposed event and clears any highlight on the active plex, if there is one.
        Session.ActivePlex?.SetHighlight(null);
    }

    private void OnThoughtsChanged(object sender, ThoughtsChangedEventArgs e)
    {
        // FirstOrDefault returns the type's default value when no change in the batch concerns
        // this thought, and that default is what the check below skips.
        ThoughtChange change = e.Changes.Thoughts.FirstOrDefault(thoughtChange => thoughtChange.ThoughtId == ((IThought)_thought).Id);
        if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
        {
            // A forgotten thought closes the dialog. Dispose raises RequestCancelled here because
            // the flag is still set.
            if (change.IsForgotten)
            {
                Dispose();
                return;
            }

            var thoughtResult = _brainService.TryGetThought(((IThought)_thought).Id);
            _thought = thoughtResult.Thought;

            // A thought that has a forgotten time also closes the dialog, unless the brain service
            // is set to show forgotten thoughts.
            if (_thought.ForgottenDateTime.HasValue && !_brainService.ShowForgotten)
            {
                Dispose();
                return;
            }

            // Refreshes the widgets through Application.Invoke, so LoadState runs through the UI
            // toolkit's dispatcher and not directly inside the brain event.
            Application.Invoke(new Action(() =>
            {
                LoadState();
            }), true);
        }
    }

    /// <summary>
    /// Refuses to close the popup while the language drop-down is open; before the combo box
    /// exists, closing is allowed.
    /// </summary>
    public override bool CanClose => _languageComboBox is null || !_languageComboBox.IsDropDownOpen;

    protected override void Dispose(bool disposing)
    {
        // Unsubscribes first so that a brain change during or after disposal cannot reach this
        // dialog.
        _brainService.Brain.ThoughtsChanged -= OnThoughtsChanged;

        if (_notifyCancelOnDispose)
        {
            RequestCancelled?.Invoke(this, new GptRequestInfo(_prompt, _personality, _includeLinkedThoughts, _temperature, _maxLength, ResultChangeKind.None, _thought, _language));
            // The shell's active-dialog reference is cleared only on the cancel path; submit paths
            // leave it unchanged.
            DesktopShell.ActiveGptDialog = null;
        }

        base.Dispose(disposing);
    }

    private void BuildLayout()
    {
        // The initial size of 450 by 100 is also the rectangle the root box gets inside the
        // canvas, until the HeightChanged handler resizes both.
        Width = 450d;
        Height = 100d;

        _rootBox = new VBox
        {
            Margin = new WidgetSpacing(0d, 0d, 0d, 0d),
            Spacing = 0d
        };

        VBox contentBox = new VBox
        {
            Margin = new WidgetSpacing(20d, 20d, 20d, 20d),
            Spacing = Platform.IsMac ? 15 : 13
        };

        StyledLabel titleLabel = new StyledLabel(Localization.GetText(UnscrambleText("\u000E893\t\nZ:ëÇÿãûâÉÝß³©»¿²\u008A¯\u009B\u0098mgh8IK[[Z\u000E&#0", ""), 0, false) + UnscrambleText("\u000E", "¤0¯¯\u008D\u0015râaÓÒ")) { TextAlignment = Alignment.Center };
        titleLabel.Font = titleLabel.Font.WithSize(18d).WithWeight(FontWeight.Medium);

        HBox titleBox = new HBox();
        titleBox.PackStart(titleLabel, true);
        contentBox.PackStart(titleBox);

        // Whether the editor is an instruction prompt feeds one of its constructor flags, so this
        // depends on _thought and _brainService being set before BuildLayout.
        _promptEditor = new PromptEditor(EditorMode.Multiline, true, !_isInstructionPrompt, true);
        _promptEditor.TextOptions.Wrapping = TextWrapping.Anywhere;
        _promptEditor.Placeholder = Localization.GetText(UnscrambleText("ZLM_U&f\u000E?\u0013\u000B\u001F\u0017>åéëçý×ÃÞÖû¯¬¸´\u0085Ç¤\u0098\u008EonZzOL`[_&);5\r\u000C\n\u0004)áóæ", "\u0018^ÐÖ¹D$uúñ\u0084/"), 0, false);
        _promptEditor.TooltipText = Localization.GetText(UnscrambleText("PrCE_P\u0010\u0004%\u001D5\u0015\r(\u0013\u0013áùóíÉÈÀñÕ¢¦¾¿ñ²\u0082\u0084\u0092`DpuzrB[W6  ", "Å'ÀfÚ+\tÒ\u0092ÕW"), 0, false);
        _promptEditor.TextChanged += OnPromptTextChanged;

        // Sets a floor of 14 on the font size, whatever the plex text size is.
        _fontSize = (float)Math.Max(14f, _fontSize);
        Font font = Font.FromName(_fontName).WithSize(_fontSize);
        _promptEditor.Font = font;

        contentBox.PackStart(_promptEditor);

        _personalityButton = new FlatButton(Localization.GetText(UnscrambleText("\u000B?<\u0008\u0004\u0015WÁîÀúèÆíÔÖÚ´¬\u00A0²\u008D\u0087´\u009E\u009Fjbs5qLDtQ+86\"\u0015<\u0007\u0019\u0008ããæ", "X£îdÐz¾:"), 0, false)) { HeightRequest = 30d, WidthRequest = 200d };
        _personalityButton.TooltipText = Localization.GetText(UnscrambleText("", ""), 0, false);
        _personalityButton.Clicked += OnPersonalityButtonClicked;

        _personalityBox = new HBox();
        _personalityBox.HorizontalPlacement = WidgetPlacement.Center;
        _personalityBox.PackStart(_personalityButton, false);
        contentBox.PackStart(_personalityBox, false);

        _linkedThoughtsCheckBox = new StyledCheckBox(Localization.GetText(UnscrambleText("", "o:Í\u00AD}æÙ\u009Dh$="), 0, false));
        _linkedThoughtsCheckBox.TooltipText = Localization.GetText(UnscrambleText("\u009C¶\u0087\u0081\u009B\u009C-KxVpRHs^,,\"6*\u000C\u0003\u001D>èéãùú\u008AþÁÜ\u0083¯§¹¸\u0091\u008F\u009F¾ouMzrWOILk)\"8/\u000B\u0019", "¬½õx\u009D'ï"), 0, false);
        _linkedThoughtsCheckBox.Clicked += OnLinkedThoughtsToggled;

        HBox checkBoxRow = new HBox();

        // Use labels as FillAndExpandSpace
        Widget leftSpacingLabel = new Label("") { WidthRequest = 10d };
        Widget rightSpacingLabel = new Label("") { WidthRequest = 10d };

        checkBoxRow.PackStart(leftSpacingLabel, true);
        checkBoxRow.PackStart(_linkedThoughtsCheckBox, false);
        checkBoxRow.PackStart(rightSpacingLabel, true);
        contentBox.PackStart(checkBoxRow);

        VBox temperatureBox = new VBox { Spacing = 5d };
        _temperatureLabel = new StyledLabel(string.Concat(Localization.GetText(UnscrambleText("", "©ÃÓ¯M\u0011ñç'G"), 0, false), UnscrambleText("B_", ""), $"{_temperature}", UnscrambleText("M", "%Ý\t\\øå"))) { TextAlignment = Alignment.Center };
        _temperatureLabel.Font = _temperatureLabel.Font.WithSize(14d);

        var temperatureLabelRow = new HBox();
        temperatureLabelRow.HorizontalPlacement = WidgetPlacement.Center;
        temperatureLabelRow.PackStart(_temperatureLabel, true);
        temperatureBox.PackStart(temperatureLabelRow, true);

        // The temperature slider spans 0 to 100 and starts at the request's value;
        // OnTemperatureChanged snaps it.
        _temperatureSlider = new StyledSlider
        {
            MinimumValue = 0d,
            MaximumValue = 100d,
            Value = _temperature,
            WidthRequest = 200d
        };
        _temperatureSlider.TooltipText = Localization.GetText(UnscrambleText("õÑÞª¢³õ£\u0080¾\u0098\u008AcJquG[QCW*\"\u00173\0\u0004\0\u0011SÇù÷øÔÎØÜÈº\u009E¾·³\u0092\u0084\u0084", "úúã×Ù]_\u008C"), 0, false);
        _temperatureSlider.ValueChanged += OnTemperatureChanged;

        var temperatureSliderRow = new HBox();
        temperatureSliderRow.HorizontalPlacement = WidgetPlacement.Center;
        temperatureSliderRow.PackStart(_temperatureSlider, false);
        temperatureBox.PackStart(temperatureSliderRow, false);
        contentBox.PackStart(temperatureBox, false);

        VBox lengthBox = new VBox { Spacing = 5d };
        _lengthLabel = new StyledLabel(string.Concat(Localization.GetText(UnscrambleText("\t=:\u000E\u0006\u0017Y?ìÂüîÄïÊØØ¶ª¦°\u008F\u0089ª\u009C\u009Dhdu7wH\\Q\u007F,??,", "\u0095µ:ÇI¸,¶\u0013ß"), 0, false), UnscrambleText("%\u0006", "Pr´§¯Þ'"), $"{_maxLength}")) { TextAlignment = Alignment.Center };
        _lengthLabel.Font = _lengthLabel.Font.WithSize(14d);

        var lengthLabelRow = new HBox();
        lengthLabelRow.HorizontalPlacement = WidgetPlacement.Center;
        lengthLabelRow.PackStart(_lengthLabel, true);
        lengthBox.PackStart(lengthLabelRow, true);

        // The length slider spans 50 to 1000; OnLengthChanged snaps it in steps of 50.
        _lengthSlider = new StyledSlider
        {
            MinimumValue = 50d,
            MaximumValue = 1000d,
            Value = _maxLength,
            WidthRequest = 200d
        };
        _lengthSlider.TooltipText = Localization.GetText(UnscrambleText("ÖðÁËÁÒ\u0092\u0082£\u009F·«\u0083ª\u0091\u0095fxplvICpR#%?0p2\u0003\u0001\u001EÂçúøéðÄÝÕ´®¾", "CÔE5wÊ^Õç"), 0, false);
        _lengthSlider.ValueChanged += OnLengthChanged;

        var lengthSliderRow = new HBox();
        lengthSliderRow.HorizontalPlacement = WidgetPlacement.Center;
        lengthSliderRow.PackStart(_lengthSlider, false);
        lengthBox.PackStart(lengthSliderRow, false);
        contentBox.PackStart(lengthBox, false);

        var languageRow = new HBox { HorizontalPlacement = WidgetPlacement.Center };

        _languageComboBox = new StyledComboBox();
        _languageComboBox.WidthRequest = 200d;

        _languageComboBox.SelectionChanged += OnLanguageChanged;
        // Lists every language except the default one by its .NET culture display name. This is
        // why combo indices are one less than indices in Localization.Languages.
        foreach (string languageCode in Localization.Languages.Where(code => code != Localization.DefaultLanguage))
        {
            // Get native name of the culture
            _languageComboBox.Items.Add(new CultureInfo(languageCode).DisplayName);
        }

        // Prefers the saved GPT language and falls back to the UI language when none is saved,
        // matching it against the available languages.
        string selectedLanguage = LanguageMatcher.FindBest(App.Settings.GptLanguage == null ? App.Settings.UiLanguage : App.Settings.GptLanguage, Localization.Languages, UnscrambleText("¼\u008EÊ»¦", "\r\u0001þÌÄsÆ¼"));
        // Subtracting one turns the index in Localization.Languages into the combo index.
        _languageComboBox.SelectedIndex = Localization.Languages.IndexOf(selectedLanguage) - 1;

        // This overwrites the language copied from the request in the constructor, so the dialog
        // always starts from the matched setting.
        _language = new CultureInfo(selectedLanguage).DisplayName;

        _languageComboBox.SelectionChanged += OnLanguageChanged;

        languageRow.PackStart(_languageComboBox);
        contentBox.PackStart(languageRow, false);

        _sendButton = new FlatButton(Localization.GetText(UnscrambleText("QuBF^_\u0011\u0007$\u001A4\u0016\u000C7\u0012\u0010àþòîÈÇÁòÔ¥§½¾Î\u00A0\u008B\u009B\u0099vjf|", "\tm\u008F\u000FELm~p°¨n"), 0, false)) { HeightRequest = 30d, WidthRequest = 300d };
        _sendButton.TooltipText = Localization.GetText(UnscrambleText("eANZR#e\u00130.\u0008\u001A\u0010;æäôêþÒÄÛÕ\u0086\u00A0±»±\u0082Â´\u009Fllbvj@", "\u0007\u00AD\u0099ÒýÌáÇ_{"), 1, false);
        _sendButton.Clicked += OnSendClicked;

        var sendRow = new HBox();
        sendRow.HorizontalPlacement = WidgetPlacement.Center;
        sendRow.PackStart(_sendButton, false);
        contentBox.PackStart(sendRow, false);

        _rootBox.PackStart(contentBox, false);

        _canvas = new Canvas();
        _canvas.AddChild(_rootBox, new Rectangle(0d, 0d, Width, Height));

        FlatButton helpButton = new FlatButton(UnscrambleText(")/7", ""));
        helpButton.TooltipText = Localization.GetText(UnscrambleText("", "u¹ÉhUp"), 0, false);
        helpButton.Clicked += OnHelpClicked;

        // Places the help button near the right edge, 30 from it on macOS and 50 elsewhere. With a
        // width of 450 that puts it at 420 or 400, 8 down from the top.
        double xPosition = Platform.IsMac ? Width - 30d : Width - 50d;

        _canvas.AddChild(helpButton, xPosition, 8d);

        Content = _canvas;
    }

    protected override void SetInitialFocus()
    {
        // Focuses the editor only when it is enabled.
        if (_promptEditor.Sensitive)
            _promptEditor.SetFocus();
    }

    public void CenterOnThought(BrainView brainView, PlexRenderer.RenderState renderState)
    {
        // Centres the popup on the brain view's active thought, not necessarily this dialog's
        // thought.
        var thoughtLocation = App.Windows.GetScreenPosition(brainView.ActiveThought);

        // Adds the render offset and subtracts half the popup size. For example, a thought at
        // (500, 300) with offset (10, 20) and a popup of 450 by 360 gives (285, 140).
        double moveToX = thoughtLocation.X + renderState.Offset.X + Width / -2d;
        double moveToY = thoughtLocation.Y + renderState.Offset.Y + Height / -2d;
        Location = new Point(moveToX, moveToY);
    }

    private static string UnscrambleText(string text, string key)
    {
        // Works the same way as Unscramble: it needs a key of at least four characters and XORs
        // each character with a value that depends on its position.
        var d = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (d + i * 7) % 255);
        return new string(chars);
    }

    /// <summary>
    /// Created once for the class, and GetLinkedThoughtNames uses it when fetching linked thoughts
    /// fails.
    /// </summary>
    private static readonly ILogger Log = LogManager.GetLogger(Unscramble("y\\^\0;1>0K(\u0016\têüàæ³åÂæÑ¯²©½¨¤\u008F\u009F\u009Drfz|sMnXYS)*", "'\u0001X¬þ\u0002\u000Få<\\ì&È£"));
}
