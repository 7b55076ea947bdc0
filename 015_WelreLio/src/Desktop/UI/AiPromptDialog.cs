/*
 * A popup dialog that collects the settings for an AI generation request about one thought: a
 * prompt, an optional type thought, whether to include the thought's children, a creativity value,
 * a length value and an output language. The constructor copies an AiPromptSettings into private
 * fields, builds the widget tree, wires events and fills the controls, and each control handler
 * then writes its change back into those fields. Pressing Generate or Enter packs the fields into
 * a new AiPromptSettings, raises Submitted and disposes the dialog, while any other disposal
 * raises Cancelled with the current values. The dialog also watches the brain's thought changes
 * and closes itself when its thought is deleted or becomes a hidden forgotten thought.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixlerio;
using Ixlerio.Layout;
using Ixlerio.Text;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop.UI.Controls;
using WelreLio.Plex;
using WelreLio.Plex.Visuals;
using Xwt;

namespace WelreLio.Desktop.UI
{
    /// <summary>
    /// Popup dialog owned by a BrainWindow. Callers subscribe to Submitted or Cancelled, and at
    /// most one of the two fires for each dispose, depending on _notifyCancel.
    /// </summary>
    public class AiPromptDialog : PopupDialog, CancellableDialog
    {
        private Screen _screen;
        private ThoughtVisual _thoughtVisual;
        private BrainWindow _owner;
        /// <summary>
        /// Picker panel opened by the type button. ClosePicker disposes this instance, so a picker
        /// must have been opened before it is called; the picker's own item and menu handlers are
        /// the only callers.
        /// </summary>
        private PopupPanel _typePicker;
        private string _prompt;
        private BrainSession _session;
        private string _fontName;
        private float _fontSize;
        /// <summary>
        /// Dialog height before the prompt entry grows. The HeightChanged handler adds the entry's
        /// extra height, so an extra 40 gives a dialog, canvas and root box 400 high.
        /// </summary>
        private const int BaseHeight = 360;
        /// <summary>
        /// A null value means no type is chosen. Only then is the include-children check box
        /// sensitive, and only with that box off is the type button sensitive, so the UI lets the
        /// user pick just one of the two options at a time.
        /// </summary>
        private Thought _typeThought;
        private bool _includeChildren;
        private float _creativity;
        private float _length;
        private string _childNames;
        private Thought _thought;
        private string _language;
        private VBox _rootBox;
        private Canvas _canvas;
        private HBox _typeButtonBox;
        private ThoughtNameEntry _promptEntry;
        private DialogButton _typeButton;
        private DialogCheckBox _includeChildrenCheckBox;
        private DialogLabel _creativityLabel;
        private DialogSlider _creativitySlider;
        private DialogLabel _lengthLabel;
        private DialogSlider _lengthSlider;
        private DialogComboBox _languageComboBox;
        private DialogButton _generateButton;
        /// <summary>
        /// Shared logger, used by GetChildNames to report a failed child lookup.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(DecodeString("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒEbFqORI]H\u0004/?=-\u0007\u0019\u001D\u0014ìÍùöòÊË", ""));

        /// <summary>
        /// Asks the session whether the current user holds the Edit permission on the target
        /// thought. It is evaluated each time it is read, so it needs _session and _thought to be
        /// set first.
        /// </summary>
        private bool CanEdit => _session.HasPermission(ThoughtPermission.Edit, _thought.Id);

        /// <summary>
        /// Raised with the chosen settings when the user confirms by the Generate button or the
        /// Enter key.
        /// </summary>
        public event EventHandler<AiPromptSettings> Submitted;

        /// <summary>
        /// Raised from Dispose, with the values as they stand, whenever the dialog closes without a
        /// submit.
        /// </summary>
        public event EventHandler<AiPromptSettings> Cancelled;

        /// <summary>
        /// Starts true so that every close counts as a cancel. The submit paths clear it just
        /// before disposing, which keeps Cancelled from also firing.
        /// </summary>
        private bool _notifyCancel = true;

        /// <summary>
        /// The order of the calls below matters. BuildLayout creates every widget, and HookEvents,
        /// RefreshControls and UpdateSensitivity all dereference those widgets, so running any of
        /// them first would hit null fields.
        /// </summary>
        public AiPromptDialog(Screen screen, ThoughtVisual thoughtVisual, BrainWindow owner, BrainSession session, AiPromptSettings settings) : base(owner)
        {
            _screen = screen;
            _thoughtVisual = thoughtVisual;
            _owner = owner;
            _session = session;
            _prompt = settings.Prompt;
            _typeThought = settings.TypeThought;
            _includeChildren = settings.IncludeChildren;
            _creativity = settings.Creativity;
            _length = settings.Length;
            _thought = settings.Thought;
            _language = settings.Language;
            var appearance = session.Brain.Appearance;
            _fontName = appearance.FontName;
            // The target thought gets a 20 percent larger font when it is the host's central
            // thought. For example, a host size of 15 gives 18. BuildLayout later raises any
            // result below 14 up to 14.
            _fontSize = PlexHost.Current.FontSize * (_thought.Id == PlexHost.Current.CentralThoughtId
                ? 1.2f : 1f);

            BuildLayout();
            HookEvents();
            RefreshControls();
            UpdateSensitivity();
        }

        private void OnHelpClicked(object sender, EventArgs e)
        {
            HelpViewer.Open(DecodeString("\u0012õüÿå§\u008B\u0084ÐË¡é§»óÔ\u009C°\u008Amf", "»\u0089Râ=\u0018"), true);
        }

        /// <summary>
        /// Opens a thought picker 300 pixels wide, placed at the type button's screen position.
        /// When the picker is disposed, focus returns to the prompt entry.
        /// </summary>
        private void OnTypeButtonClicked(object sender, EventArgs e)
        {
            var bounds = DesktopServices.Geometry.GetScreenBounds(_typeButton);
            bounds.Width = 300;
            var picker = new ThoughtPickerPanel(_typeButton, bounds, this, _session, CreatePickerHeader());
            _typePicker = picker;
            picker.Disposed += (disposedSender, disposedArgs) => _promptEntry.SetFocus();
            picker.ThoughtPicked += OnTypePicked;
            _typeButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _typeThought == null;
        }

        /// <summary>
        /// Handles a pick from the type picker. Command items are ignored, and nothing is chosen
        /// until ClickCount is above zero. A thought item with OpenThought set navigates to that
        /// thought and returns, leaving the picker open. Otherwise a thought item becomes the type
        /// thought, and other item kinds close the picker with no change. The two sensitivity lines
        /// then run in every case except the first and the navigation return.
        /// </summary>
        private void OnTypePicked(object sender, ThoughtPickedEventArgs e)
        {
            if (e.Item is SearchCommandItem) return; 

            if (e.ClickCount > 0)
            {
                if (e.Item.Kind == SearchItemKind.Thought)
                {
                    if (e.OpenThought)
                    {
                        DesktopApp.NavigateToThought(e.Item.Thought.Id);
                        return;
                    }
                    // Reloads the thought through the session by the picked item's id, so the type
                    // button shows the session's copy of the name.
                    _typeThought = _session.GetThought(e.Item.Thought.Id)
                        .Thought;
                    _typeButton.Label = _typeThought.Name;
                }
                ClosePicker();
            }
                
            _typeButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _typeThought == null;
        }

        private void ClosePicker()
        {
            _typePicker.Dispose();
        }

        /// <summary>
        /// Builds the picker header, a 24-pixel row whose colour follows dark or light mode. It has
        /// one flat icon button at its end, and that button opens the type menu.
        /// </summary>
        private Widget CreatePickerHeader()
        {
            var header = new HBox { Spacing = 5, MinHeight = 24 };
            header.BackgroundColor = Platform.IsDarkMode ? ThemeColors.DarkPopupBackground : ThemeColors.LightPopupBackground;
            var menuButton = new IconButton(DecodeString("U`jToEB\\\u0017\u0004\"=>(\u000C\u001A_1\u0012çêñè\u008CêßÚÓ¤¢·\u0098\u0094\u009C\u009B\u0099\u0093+mpnHGAE\u00134%5", "E(x\u001B\u009F\u0080Å"), (string)null) {
                MinWidth = 24,
                MinHeight = 24,
                IsFlat = true,
                TooltipText = Localization.GetText(DecodeString("4\u001E\u001Féãô´àÁûÞÒ±¬º\u00AD§\u0082\u0080\u0090\u008Ee\u007F{vNcGTP,-\u007F\u00150\u0014\u00085\u0018öàÿùíñÃÜÖµ¡¿", "\t±2\u00838,ã"), 0, false)
            };
            
            menuButton.Pressed += (pressedSender, pressedArgs) =>
            {
                var menu = CreateTypeMenu(menuButton);
                // On macOS the button stays in its active look while the menu is open, and the
                // menu's Closed event clears the look again.
                if (Platform.IsMac)
                {
                    menuButton.IsActive = true;
                    menu.Closed += (closedSender, closedArgs) => menuButton.IsActive = false;
                }
            };
            header.PackEnd(menuButton);
            return header;
        }

        /// <summary>
        /// The menu holds a single clear item, sensitive only while a type thought is set. Clicking
        /// it removes the type, resets the button label, closes the picker and syncs sensitivity,
        /// which enables the include-children box again.
        /// </summary>
        private Menu CreateTypeMenu(IconButton button)
        {
            var menu = DesktopApp.CreatePopupMenu();
            var clearItem = new MenuItem();
            clearItem.Label = Localization.GetText(DecodeString("", ""), 0, false);
            clearItem.Sensitive = _typeThought != null;
            clearItem.Clicked += (clickedSender, clickedArgs) =>
            {
                _typeThought = null;
                _typeButton.Label = Localization.GetText(DecodeString("", "ÎÇÖtF"), 0, false);
                ClosePicker();
                _typeButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
                _includeChildrenCheckBox.Sensitive = _typeThought == null;
            };
            menu.Items.Add(clearItem);
            WidgetUtils.ShowMenuBelow(menu, button);
            return menu;
        }

        private void OnPromptChanged(object sender,
            EntryTextChangedEventArgs e)
        {
            _prompt = _promptEntry.Text;
        }

        /// <summary>
        /// Reads the check box into _includeChildren. When it is turned on, the current child names
        /// are gathered. Sensitivity is then synced, so turning the box on disables the type
        /// button.
        /// </summary>
        private void OnIncludeChildrenClicked(object sender, EventArgs e)
        {
            _includeChildren = _includeChildrenCheckBox.Active;
            if (_includeChildren)
            {
                _childNames = GetChildNames();
            }
            _typeButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _typeThought == null;
        }

        /// <summary>
        /// Snaps the slider to multiples of 5, using Math.Round, which rounds halves to even. A
        /// value of 37 gives 7.4, which rounds to 7 and then 35, and a value of 38 gives 40.
        /// _creativity only changes when the slider had to be moved. The label is rebuilt on every
        /// call.
        /// </summary>
        private void OnCreativityChanged(object sender, EventArgs e)
        {
            var step = 5;
            var rounded = Math.Round(_creativitySlider.Value / step) * step;
            if (_creativitySlider.Value != rounded)
            {
                _creativitySlider.Value = rounded;
                _creativity = (float)_creativitySlider.Value;
            }
            _creativityLabel.Text = string.Concat(Localization.GetText(DecodeString("k_\\($5w!\u000E:\u001D\u0013öíùìØÃÃÑÉ£½¹¸°¡\u0085\u0092\u0096mn>Tl@MGS7!;/", "¤\u008Aã\u001CD®"), 0, false), DecodeString("[H", ""), $"{_creativity}", DecodeString("Ë",
                    "\u0012îD©µä¹\u0081öÔ"));
        }

        /// <summary>
        /// Snaps the length slider to multiples of 50 in the same way. A value of 320 gives 6.4,
        /// which becomes 300, and a value of 275 gives 5.5, which rounds to even 6 and becomes 300.
        /// </summary>
        private void OnLengthChanged(object sender, EventArgs e)
        {
            var step = 50;
            var rounded = Math.Round(_lengthSlider.Value / step) * step;
            if (_lengthSlider.Value != rounded)
            {
                _lengthSlider.Value = rounded;
                _length = (float)_lengthSlider.Value;
            }
            _lengthLabel.Text = string.Concat(Localization.GetText(DecodeString("", "\u001EX_\n\u0091"), 0, false), DecodeString("ìý",
                "õ8é¾b\u000Chr\\øú4"), $"{_length}");
        }

        /// <summary>
        /// Keeps the display name for the request and saves the language code in the settings. The
        /// plus one undoes the minus one used in BuildLayout, because the combo box lists every
        /// language except the default one.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            _language = _languageComboBox.SelectedText;
            DesktopServices.Settings.AiLanguage = Localization.Languages[_languageComboBox.SelectedIndex + 1];
        }

        /// <summary>
        /// Builds the Generate settings from the current fields and stores them as the app-wide
        /// last AI settings. It then raises Submitted, turns off cancel notification and disposes
        /// the dialog.
        /// </summary>
        private void OnGenerateClicked(object sender, EventArgs e)
        {
            var settings = new AiPromptSettings(_prompt, _typeThought, _includeChildren, _creativity,
                _length, AiPromptAction.Generate, _thought, _language);
            DesktopServices.LastAiPromptSettings = settings;
            Submitted?.Invoke(this, settings);
            _notifyCancel = false;
            Dispose(); 
        }

        /// <summary>
        /// Asks the session for the target thought's direct children and joins their names with a
        /// fixed separator. A failed lookup is logged with the thought id and the first error.
        /// </summary>
        private string GetChildNames()
        {
            var names = new List<string>();
            var result =
                _session.GetChildThoughts(_thought.Id, false, false);
            if (!result.IsSuccess())
            {
                Log.Error(LogFormatter.Format(string.Concat(DecodeString("", ""), $"{_thought.Id}", DecodeString("ëø", "·;¦8eðK\u0001"), result.Errors
                        .FirstOrDefault())), 231);
            }
            foreach (Thought child in result.Data.Thoughts) names.Add(child.Name);
            return string.Join(DecodeString("ØÛ", ""), names);
        }

        /// <summary>
        /// Wires the entry and lifetime events. Enter or the keypad Enter submits just as the
        /// Generate button does, but without storing LastAiPromptSettings. The entry is capped at
        /// 1024 characters.
        /// </summary>
        private void HookEvents()
        {
            _promptEntry.KeyReleased += (keySender, keyArgs) =>
            {
            };
            _promptEntry.SetMaxLength(1024);
            _promptEntry.KeyPressed += (keySender, keyArgs) =>
            {
                if (keyArgs.Key == Key.Return || keyArgs.Key == Key.NumPadEnter)
                {
                    Submitted?.Invoke(this, new AiPromptSettings(_prompt, _typeThought, _includeChildren, _creativity, _length, AiPromptAction.Generate, _thought, _language));
                    _notifyCancel = false; 
                    Dispose();
                }
            };
            // As the multi-line entry grows, the dialog, the canvas and the root box all take the
            // new height, and the root box's canvas bounds are reset to the new size.
            _promptEntry.HeightChanged += (heightSender, args) =>
            {
                Height = BaseHeight + args.ExtraHeight;
                _canvas.HeightRequest = BaseHeight + args.ExtraHeight;
                WidgetUtils.SetCanvasChildBounds(_canvas, _rootBox, new Rectangle(0, 0,
				    Width, Height));
                _rootBox.HeightRequest = BaseHeight + args.ExtraHeight;
            };
            // Subscribing here is paired with the unsubscribe in Dispose, so the brain holds no
            // handler once the dialog closes.
            _session.Brain.ThoughtsChanged += OnThoughtsChanged;
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Applies the rule that the type and include-children options exclude each other. The
        /// prompt, the creativity slider and the Generate button are always enabled.
        /// </summary>
        private void UpdateSensitivity()
        {
            _promptEntry.Sensitive = true;
            _typeButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _typeThought == null;
            _creativitySlider.Sensitive = true;
            _generateButton.Sensitive = true;
        }

        /// <summary>
        /// Turns cancel notification back on after a submit path turned it off, so that a later
        /// dispose raises Cancelled again.
        /// </summary>
        public void EnableCancelNotification()
        {
            _notifyCancel = true;
        }

        /// <summary>
        /// Copies the fields into the controls. SelectAll makes typing replace the loaded prompt.
        /// The type button shows the type thought's name, or a localized placeholder when no type
        /// is set.
        /// </summary>
        private void RefreshControls()
        {
            _promptEntry.Text = _prompt;
            _promptEntry.SelectAll();
            _typeButton.Label = _typeThought != null
                ? _typeThought.Name
                : _typeButton.Label = Localization.GetText(DecodeString("j\\]/%6v\u001E\u000F9\u001C\u0014÷îøãÙÀÂÖÈ\u00A0¼¦¹³\u00A0\u0082\u0093\u0095no!ExPh]W4\"6!\u0008\u000B\u0005\u0004\u001F\u0017ò", "2¶uÏ^\u0098Ò«¾\u008E°"), 0, false);
            _includeChildrenCheckBox.State =
                _includeChildren ? CheckBoxState.On : CheckBoxState.Off;
            _creativityLabel.Text = string.Concat(Localization.GetText(DecodeString("Ó÷ÄÀÜÝï\u0089¦\u0082µ\u008B\u009E\u0095\u0091uOjxxVJFP/)\n<=\u000F\u0005\u0016V<ôèõïËßÙÃÇ", "ý¤Á3C\u001AærE$BÑ"), 0, false),
                DecodeString("\u001F\u000C", "\\ /yàÝ\u001Be"), $"{(int)_creativity}",
                DecodeString("\u0010",
                    "\u0010îOæE¾îÜ"));
            _creativitySlider.Value = _creativity;
        }

        /// <summary>
        /// Clears any highlight the host shows, if a host exists, when the dialog goes away.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            PlexHost.Current?.SetHighlight(null);
        }

        /// <summary>
        /// Acts only on a change to the target thought, and a result equal to the default value
        /// means the batch has none. A deletion closes the dialog. Otherwise the thought is
        /// reloaded, and the dialog closes if the thought is forgotten while the session hides
        /// forgotten thoughts. If it stays open, the controls are refreshed through
        /// Application.Invoke.
        /// </summary>
        private void OnThoughtsChanged(object sender, ThoughtsChangedEventArgs e)
        {
            var change = e.Batch.ThoughtChanges.
                FirstOrDefault(thoughtChange => thoughtChange.ThoughtId == _thought.Id);
            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
            {
                if (change.IsDeleted)
                {
                    Dispose();
                    return;
                }
                var thoughtResult = _session.GetThought(_thought.Id);
                _thought = thoughtResult.Thought;
                if (_thought.ForgottenDateTime.HasValue &&
                    !_session.ShowForgottenThoughts)
                {
                    Dispose();
                    return;
                }
                Application.Invoke(() => RefreshControls(), true);
            }
        }

        /// <summary>
        /// Returning false while the language drop-down is open keeps the popup from closing when
        /// it is deactivated during that time.
        /// </summary>
        public override bool CanCloseOnDeactivate => _languageComboBox == null || !_languageComboBox.IsDropDownOpen;

        /// <summary>
        /// Detaches from the brain's change event first. Then, unless a submit turned off
        /// notification, it raises Cancelled with the current values and clears the app's active
        /// dialog before the base dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _session.Brain.ThoughtsChanged -= OnThoughtsChanged;
            if (_notifyCancel)
            {
                Cancelled?.Invoke(this, new AiPromptSettings(_prompt, _typeThought, _includeChildren, _creativity,
				    _length, AiPromptAction.Generate, _thought, _language));
                DesktopApp.ActiveDialog = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the first four key characters into a 16-bit seed, then XORs each character with the
        /// seed plus seven times its index, modulo 255. For example, if the key characters add up
        /// to 300, the character at index 2 is XORed with 314 % 255, which is 59. Applying the same
        /// key again restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Lays out a 450-wide column with a 20-pixel margin: the title, the prompt entry, the type
        /// button, the include-children box, the creativity and length sections, the language combo
        /// box and the Generate button. The column is placed in a canvas that also holds a help
        /// button near the top right. The height starts at 100 and is set by the entry's
        /// HeightChanged events later.
        /// </summary>
        private void BuildLayout()
        {
            Width = 450;
            Height = 100;

            _rootBox = new VBox
                { Margin = new WidgetSpacing(0, 0, 0, 0), Spacing = 0 };
            var content = new VBox
            {
                Margin = new WidgetSpacing(20, 20, 20, 20),
                Spacing = Platform.IsMac
                    ? 15
                    : 13
            };

            var titleLabel = new DialogLabel(Localization.GetText(DecodeText("¸mj~vG\to\\r,>4\u001F:\u0008\u0008\u0006\u001AöàÿùÚÌÍßÕ¦æ\u009B¹\u00AD\u008D\u0088¼\u0098lm", ""), 0, false) + DecodeText("q",
                                   "ó·ÙÅ\u0014¢\u008Dã"))
            {
                TextAlignment = Alignment.Center
            };
            titleLabel.Font = titleLabel.Font.WithSize(18).WithWeight(Xwt.Drawing.FontWeight.Medium);

            var titleBox = new HBox();
            titleBox.PackStart(titleLabel, true);

            content.PackStart(titleBox);


            // Whether the entry is editable depends on CanEdit, which is read here, so the session
            // and the thought must already be set.
            _promptEntry = new ThoughtNameEntry(EntryKind.MultiLine,
                true, !CanEdit, true);
            _promptEntry.Options.WrapMode = TextWrapMode.Word;
            _promptEntry.PlaceholderText = Localization.GetText(DecodeText("¸mj~vG\to\\r,>4\u001F:\u0008\u0008\u0006\u001AöàÿùÚÌÍßÕ¦æ\u009B¹\u00AD\u008D\u0088¼\u0098lm_z|GNZV,#+'\u0008\u0006\u0012\u0005", ""), 0, false);
            _promptEntry.TooltipText = Localization.GetText(DecodeText("", "I2`\u0007v\t¢"), 0, false);
            _promptEntry.TextChanged += OnPromptChanged;
            // Applies the minimum font size of 14 to the entry font, which uses the brain's
            // appearance font name.
            _fontSize = (float)Math.Max(14, _fontSize);
            var font = Xwt.Drawing.Font.FromName(_fontName).WithSize(_fontSize);

            _promptEntry.Font = font;

            content.PackStart(_promptEntry);

            _typeButton = new DialogButton(Localization.GetText(DecodeText("", "¨!p\u009E27Hqã\u0091ß"), 0, false)) {
                HeightRequest = 30,
                WidthRequest = 200,
                TooltipText = Localization.GetText(DecodeText("BduwMN\u001EvW\u000B#'?&\r\u0001\u0013\u000FåÿûöÎãÇÔÐ¬\u00ADÿ\u008Bº\u0092®\u009B\u0095woilKNBA\\*=\u000481\t\u0018\u001A\n",
                ""), 0, false)
            };
            
            _typeButton.Clicked += OnTypeButtonClicked;
            _typeButtonBox = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            _typeButtonBox.PackStart(_typeButton, false);

            content.PackStart(_typeButtonBox, false);

            _includeChildrenCheckBox = new DialogCheckBox(Localization.GetText(DecodeText("\u008E¸¹³\u0089\u008AÚºjD~lzaHZ^0($>1\u000B(\u001A\u001Bíçè¸È×ÎñÑ©«ª§¹\u008D¬\u009E\u008ACh`ay[^", ""), 0, false)) {
                TooltipText = Localization.GetText(DecodeText("uQ^*\"3u#\0>\u0018\nàËöôÄÚÎÂÔ«¥\u0096°\u0081\u008B\u0081\u0092ÒQxwZHNBQN&$\u00177-%\u0002\u001A\u000FçñäÃñÊÀÇÓ±", "áÆu\u00137Ð"), 0, false)
            };
            _includeChildrenCheckBox.Clicked += OnIncludeChildrenClicked;
            var checkBoxRow = new HBox();
            Xwt.Widget leftSpacer = new Label("") { WidthRequest = 10 };
            Xwt.Widget rightSpacer = new Label("") { WidthRequest = 10 };
            checkBoxRow.PackStart(leftSpacer, true);
            checkBoxRow.PackStart(_includeChildrenCheckBox, false);
            checkBoxRow.PackStart(rightSpacer, true);

            content.PackStart(checkBoxRow);

            var creativitySection = new VBox { Spacing = 5 };
            _creativityLabel = new DialogLabel(Localization.GetText(DecodeText("ãÇÔÐ¬\u00ADÿ\u0099¶¨\u0082\u0080\u009EDo\u007F}mGY]T,\r962\n\u000B]9óíîâôÒÂÆÀ", ""), 0, false) + DecodeText("qr",
                           "") + $"{_creativity}" + DecodeText("\n", "")) {
                TextAlignment = Alignment.Center
            };
            _creativityLabel.Font = _creativityLabel.Font.WithSize(14);

            var creativityLabelBox = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            creativityLabelBox.PackStart(_creativityLabel, true);

            creativitySection.PackStart(creativityLabelBox, true);
            // Creativity runs from 0 to 100, and OnCreativityChanged snaps it to steps of 5.
            _creativitySlider = new DialogSlider { MinimumValue = 0, MaximumValue = 100, Value = _creativity, WidthRequest = 200 };
            _creativitySlider.TooltipText = Localization.GetText(DecodeText("", ""), 0, false);
            _creativitySlider.ValueChanged += OnCreativityChanged;
            var creativitySliderBox = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            creativitySliderBox.PackStart(_creativitySlider);

            creativitySection.PackStart(creativitySliderBox);

            content.PackStart(creativitySection);

            var lengthSection = new VBox { Spacing = 5 };
            _lengthLabel = new DialogLabel(string.Concat(Localization.GetText(DecodeText("", "jûËS\t\n£\u0099QÂ"), 0, false), DecodeText("45", "¦\u009F6\u0091oL)"),
                           $"{_length}")) {
                TextAlignment = Alignment.Center
            };
            _lengthLabel.Font =_lengthLabel.Font.WithSize(14);

            var lengthLabelBox = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            lengthLabelBox.PackStart(_lengthLabel, true);

            lengthSection.PackStart(lengthLabelBox, true);

            // Length runs from 50 to 1000, and OnLengthChanged snaps it to steps of 50.
            _lengthSlider = new DialogSlider { MinimumValue = 50, MaximumValue = 1000, Value = _length, WidthRequest = 200 };
            _lengthSlider.TooltipText = Localization.GetText(DecodeText("", "Ñ\u0089h\u001FM8"), 0, false);
            _lengthSlider.ValueChanged += OnLengthChanged;
            var lengthSliderBox = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            lengthSliderBox.PackStart(_lengthSlider, false);

            lengthSection.PackStart(lengthSliderBox, false);

            content.PackStart(lengthSection);

            var languageBox = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            _languageComboBox = new DialogComboBox { WidthRequest = 200 };
            _languageComboBox.SelectionChanged += OnLanguageChanged;
            // Lists display names for every language except the default one, so item index i
            // matches entry i + 1 of Localization.Languages. This assumes the default language is
            // the first entry.
            foreach (var languageCode in
                     Localization.Languages.Where(code => code != Localization.DefaultLanguage))
                _languageComboBox.Items.Add(new CultureInfo(languageCode).DisplayName);
            // Prefers the saved AI language and falls back to the UI language when none is saved,
            // then matches the choice against the supported languages.
            var selectedLanguage = LanguageMatcher.FindBestMatch(
                DesktopServices.Settings.AiLanguage == null
                    ? DesktopServices.Settings.UiLanguage
                    : DesktopServices.Settings.AiLanguage,
                Localization.Languages,
                DecodeText(":\u0008@!(", ""));
            // Shifts the index down by one to match the list without the default language. If the
            // match is the default language itself, this gives -1, meaning nothing is selected.
            _languageComboBox.SelectedIndex = Localization.Languages.IndexOf(selectedLanguage) - 1;
            _language = new CultureInfo(selectedLanguage).DisplayName;
            _languageComboBox.SelectionChanged += OnLanguageChanged;
            languageBox.PackStart(_languageComboBox);

            content.PackStart(languageBox);

            _generateButton = new DialogButton(Localization.GetText(DecodeText("ôÞß©£´ô\u00A0\u0081¡\u0099\u0089`KvtDZNBT+%\u00160\u0001\u000B\u0001\u0012RÄïÿýíÇÙÑ", ",ÐðÂî*H"), 0, false)) { 
                HeightRequest = 30, 
                WidthRequest = 300, 
                TooltipText = Localization.GetText(DecodeText("\u0081¥²¶\u008E\u008FÁ·\u0094Kcg\u007FfMASO%?;6\u000E#\u0007\u0014\u0010ìí¿ßúÈÈÆÚ¶¬", "ã\u0096óW <©\u0082|"),1,false)
            };
            _generateButton.Clicked += OnGenerateClicked;
            var generateButtonBox = new HBox { HorizontalPlacement = WidgetPlacement.Center };
            generateButtonBox.PackStart(_generateButton, false);

            content.PackStart(generateButtonBox);

            _rootBox.PackStart(content, false);

            _canvas = new Canvas();
            _canvas.AddChild(_rootBox, new Rectangle(0, 0, Width, Height));
            var helpButton = new DialogButton(DecodeText("ÃÕÑ", "{=pº!ÉE")) {
                TooltipText = Localization.GetText(DecodeText("0\u0012ãåÿð°äÅýÕµ\u00AD\u0088³³\u0081\u0099\u0093\u008DhgaRtEG]^n\u000F+9,", "tÛ\\ÇC\u0097½rWè"), 0, false)
            };
            helpButton.Clicked += OnHelpClicked;
            // Places the help button 30 pixels in from the right edge on macOS and 50 pixels in
            // elsewhere, so with a width of 450 it sits at x 420 or 400, 8 pixels from the top.
            var helpButtonX = Platform.IsMac ? Width - 30 : Width - 50;
            _canvas.AddChild(helpButton, helpButtonX, 8);
            Content = _canvas;
        }

        /// <summary>
        /// Focuses the prompt entry when the dialog appears, but only if the entry is sensitive.
        /// </summary>
        protected override void OnPresented()
        {
            if (_promptEntry.Sensitive) _promptEntry.SetFocus();
        }

        /// <summary>
        /// Centers the dialog on the thought visual. The owner surface's screen position is added
        /// to the visual's center, and half the dialog size is subtracted. For example, a width of
        /// 450 moves x 225 to the left of the center.
        /// </summary>
        public void CenterOn(BrainWindow owner, ThoughtVisual thoughtVisual)
        {
            var location = DesktopServices.Geometry.GetScreenLocation(owner.Surface);

            var x = location.X + thoughtVisual.Center.X + Width / -2;
            var y = location.Y + thoughtVisual.Center.Y + Height / -2;

            Location = new Point(x, y);
        }

        /// <summary>
        /// Works the same way as DecodeString: a seed from the first four key characters, then an
        /// index-dependent XOR modulo 255 for each character.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
