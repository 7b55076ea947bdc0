/*
 * Shows a popup where the user writes an AI prompt and sets its options: an optional target
 * thought or neighbouring-thought context, creativity, length and language. The constructor copies
 * an incoming AiPromptRequest into fields, builds the widgets, hooks events, loads field values
 * into the controls and sets which controls are enabled. Widget handlers write back into those
 * same fields, so each request built later reflects the latest edits. Submitting with the Generate
 * button or Enter raises PromptSubmitted and then disposes. Every other close raises
 * PromptDismissed from Dispose. Store change notifications close the dialog when the source
 * thought is deleted or hidden, and refresh it otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Views;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Queries;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Desktop.Controls;
using Ixlerio;
using Ixlerio.Editing;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class AiPromptDialog : PopupWindow, CancellableDialog
    {
        /// <summary>
        /// The logger name is rebuilt by Unmask when the type is initialized.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Unmask("ÃöÀîÁÛ¨¦á\u0092¸\u0097\u0080\u0086\u0096q&N\u007FILDG^(3\t02\u0006\u0018\u0010\u000C\u0016éãÐòÃÅßÐ", "´ðC®öeì\u0097\u009Aóí\u009EÑr"));
        private Screen _screen;
        private PlexView _plexView;
        private BrainWindow _owner;
        private Popup _picker;
        private string _prompt;
        private Brain _brain;
        private string _fontName;
        private float _fontSize;
        /// <summary>
        /// Used by the prompt box height handler: the window, canvas and root box each become 360
        /// plus the editor's extra height.
        /// </summary>
        private const int BaseHeight = 360;
        private Thought _targetThought;
        private bool _includeContext;
        private float _creativity;
        private float _length;
        private string _contextText;
        private Thought _sourceThought;
        private string _language;
        private VBox _rootBox;
        private Canvas _canvas;
        private HBox _targetBox;
        private PromptTextBox _promptBox;
        private DialogButton _targetButton;
        private DialogCheckBox _contextCheckBox;
        private DialogLabel _creativityLabel;
        private DialogSlider _creativitySlider;
        private DialogLabel _lengthLabel;
        private DialogSlider _lengthSlider;
        private DropDownBox _languageDropDown;
        private DialogButton _generateButton;

        /// <summary>
        /// Checks the Write right on the source thought, so _sourceThought must be set before
        /// BuildUi reads this to make the prompt box read-only.
        /// </summary>
        private bool HasWriteAccess => _brain.HasAccess(AccessRight.Write, _sourceThought.Id);

        public event EventHandler<AiPromptRequest> PromptSubmitted;
        public event EventHandler<AiPromptRequest> PromptDismissed;
        
        /// <summary>
        /// Starts true so that any close other than a submission raises PromptDismissed. Both
        /// submit paths clear it just before Dispose.
        /// </summary>
        private bool _raiseDismissed = true;

        public AiPromptDialog (Screen screen, PlexView plexView, BrainWindow owner, Brain brain, AiPromptRequest request) : base(owner)
        {
            _screen = screen;
            _plexView = plexView;
            _owner = owner;
            _brain = brain;

            _prompt = request.Prompt;
            _targetThought = request.TargetThought;
            _includeContext = request.IncludeContext;
            _creativity = request.Creativity;
            _length = request.Length;
            _sourceThought = request.SourceThought;
            _language = request.Language;

            var settings = brain.Store.Settings;
            _fontName = settings.FontName;
            // The prompt font is 20% larger when the source thought is the active one. For
            // example, a base size of 12 gives 14.4. BuildUi later raises anything below 14 to 14.
            _fontSize = PlexState.Current.FontSize * (_sourceThought.Id ==
                PlexState.Current.ActiveThoughtId
                    ? 1.2f
                    : 1f);

            // The order matters. HookEvents and RefreshFromState use widgets that only exist after
            // BuildUi, and UpdateSensitivity reads the checkbox state that RefreshFromState has
            // just set.
            BuildUi();
            HookEvents();
            RefreshFromState();
            UpdateSensitivity();
        }

        private void OnHelpClicked(object sender, EventArgs e) => HelpViewer.ShowTopic(Unmask("E@O2:jxq\u0007\u001E\u0012Tèæ\u00A0¡ëåÙßØ", "åÎ\u009EÙÅß"), true);

        /// <summary>
        /// Adds the first four characters of key into a seed, then XORs each character of text with
        /// (seed + 7 * index) % 255. With a seed of 400, index 2 is XORed with (400 + 14) % 255 =
        /// 159. The same mask applied twice gives the input back.
        /// </summary>
        private static string Unmask(string text, string key) 
        {
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] cs = text.ToCharArray();
            for (int i = 0; i < cs.Length; i++) 
            {
                cs[i] = (char)(cs[i] ^ ((a + i * 7) % 255));
            }
            
            return new string(cs);
        }

        /// <summary>
        /// Opens a 300-pixel-wide thought picker at the target button's screen position. The
        /// picker's toolbar carries the clear-target menu. Focus goes back to the prompt box when
        /// the picker is disposed, whether a thought was chosen or not.
        /// </summary>
        private void OnTargetClicked(object sender, EventArgs e)
        {
            var bounds = DesktopContext.Screens.GetScreenBounds(_targetButton);
            bounds.Width = 300;

            var picker = new ThoughtPickerPopup(_targetButton, bounds, this, _brain, CreateToolbar());

            _picker = picker;
            _picker.Disposed += (disposedSender, disposedArgs) =>
            {
                _promptBox.SetFocus();
            };
            picker.ThoughtSelected += OnThoughtSelected;

            // The target and the context option exclude each other. The target button is enabled
            // only while the context box is unchecked, and the checkbox only while no target is
            // set.
            _targetButton.Sensitive = _contextCheckBox.State == CheckBoxState.Off;
            _contextCheckBox.Sensitive = _targetThought == null;
        }

        /// <summary>
        /// Placeholder rows are ignored, and events with no clicks only recompute sensitivity.
        /// </summary>
        private void OnThoughtSelected(object sender, ThoughtSelectedEventArgs e)
        {
            if (e.Result is PlaceholderResult) return;

            if (e.ClickCount > 0)
            {
                if (e.Result.Kind == ResultKind.Thought)
                {
                    // Opening in the brain activates that thought and returns early, so the picker
                    // stays open and the target is unchanged.
                    if (e.OpenInBrain)
                    {
                        DesktopApp.ActivateThought(e.Result.Entry.Id);

                        return;
                    }

                    _targetThought = _brain.GetThought(e.Result.Entry.Id).Thought;
                    _targetButton.Label = _targetThought.Name;
                }

                // A clicked result that is not a thought still closes the picker but leaves the
                // target as it was.
                ClosePicker();
            }

            _targetButton.Sensitive = _contextCheckBox.State == CheckBoxState.Off;
            _contextCheckBox.Sensitive = _targetThought == null;
        }

        /// <summary>
        /// Works only after OnTargetClicked has created a picker. The clear-target menu is reached
        /// from that picker's toolbar, so a picker exists whenever it calls this.
        /// </summary>
        private void ClosePicker () => _picker.Dispose();
        
        private Widget CreateToolbar()
        {
            var toolbar = new HBox {Spacing = 5, MinHeight = 24};
            toolbar.BackgroundColor = Platform.IsDarkTheme ? Palette.DarkPanel : Palette.LightPanel;

            var menuButton = new IconButton(Unmask("ÓæðÞÑËØÖ\u0091\u0082¨§°\u0096\u0086\u0080Ù·kls~Q\u0007sXS(-=>#\u001D\u001B\u0002\u0012ê¥óúÔÎÁÛÏíº¿¿", "Q/d¢\u001A¼¤J~"), null)
            {MinWidth = 24, MinHeight = 24, Flat = true, TooltipText = Localization.GetText(Unmask("", "ö«SaHÚã.B\u0014oÏ{m¾ïç"), 0, false)};

            // On macOS the menu button stays highlighted until its menu closes.
            menuButton.Pressed += (pressedSender, pressedArgs) =>
            {
                var menu = CreateMenu(menuButton);

                if (Platform.IsMacOS)
                {
                    menuButton.Highlighted = true;
                    menu.Closed += (closedSender, closedArgs) =>
                    {
                        menuButton.Highlighted = false;
                    };
                }
            };
            
            toolbar.PackEnd(menuButton);

            return toolbar;
        }

        /// <summary>
        /// Builds a one-item menu that clears the target, shown below the anchor. The item is
        /// disabled when no target is set.
        /// </summary>
        private Menu CreateMenu(IconButton anchor)
        {
            var menu = DesktopApp.CreateMenu();

            var clearItem = new MenuItem();
            clearItem.Label = Localization.GetText(Unmask("ãÇÔÐ¬\u00ADÿ\u0099¶²\u0085\u009B\u008Edbe_zHHFZ6 ?9\u001A\u000C\r\u001F\u0015æ¦ÌúøÅÙñÖ®³«\u00AD¨·\u0082\u009E\u008Dgoz", ""), 0, false);
            clearItem.Sensitive = _targetThought != null;
            clearItem.Clicked += (clickedSender, clickedArgs) =>
            {
                // After clearing, the label goes back to the localized no-target text, the picker
                // closes, and the context checkbox becomes available again.
                _targetThought = null;
                _targetButton.Label = Localization.GetText(Unmask("y-*>6\u0007I/\u001C(ëåäÿ÷ÒêÑÕ§»±£·\u008A\u0082·\u0093ce\u007Fp0vIGy.&;3%\u0010?\u001A\u0016õàæá", "\u0092W½\u0095}aÙö"), 0, false);
                ClosePicker();
                _targetButton.Sensitive = _contextCheckBox.State == CheckBoxState.Off;
                _contextCheckBox.Sensitive = _targetThought == null;
            };
            menu.Items.Add(clearItem);
            WidgetUtil.ShowMenuBelow(menu, anchor);

            return menu;
        }
        
        /// <summary>
        /// Keeps _prompt in step with the editor, because every request is built from _prompt and
        /// not read from the box.
        /// </summary>
        private void OnPromptChanged(object sender, EditorTextChangedEventArgs e)
            => _prompt = _promptBox.Text;
        
        private void OnContextToggled(object sender, EventArgs e)
        {
            // The neighbour list is gathered only when the box is checked. Unchecking leaves the
            // earlier _contextText in place.
            _includeContext = _contextCheckBox.Active;
            if (_includeContext) _contextText = CollectContext();
            
            _targetButton.Sensitive = _contextCheckBox.State == CheckBoxState.Off;
            _contextCheckBox.Sensitive = _targetThought == null;
        }

        private void OnCreativityChanged(object sender, EventArgs e)
        {
            const int step = 5;

            // Snaps to multiples of 5 using Math.Round's default round-half-to-even. For example,
            // 37 gives 7.4 → 7 → 35, 12.5 gives 2.5 → 2 → 10, and 17.5 gives 3.5 → 4 → 20. The
            // value is written back only when it differs, so an already snapped value is not set
            // again.
            var snapped = Math.Round(_creativitySlider.Value / step) * step;

            if (_creativitySlider.Value != snapped)
            {
                _creativitySlider.Value = snapped;
            }

            _creativity = (float) _creativitySlider.Value;

            _creativityLabel.Text = Localization.GetText(Unmask("Ìæ÷ñËÌ\u009Cø©\u0093¦º©\u0084\u0082\u0085¿eikg}WC^V{/,84\u0005G3\u0005\u001BäøúìÈÜÖ", ""), 0, false) + Unmask("74", "") + $"{_creativity}" + Unmask("¯", "¸0á¿t!¡>Þ\u0004");
        }

        private void OnLengthChanged(object sender, EventArgs e)
        {
            const int step = 50;

            // Snaps to multiples of 50 inside the slider's 50–1000 range, again rounding half to
            // even. For example, 275 gives 5.5 → 6 → 300, and 225 gives 4.5 → 4 → 200.
            var snapped = Math.Round(_lengthSlider.Value / step) * step;

            if (_lengthSlider.Value != snapped)
            {
                _lengthSlider.Value = snapped;
            }

            _length = (float) _lengthSlider.Value;

            _lengthLabel.Text = Localization.GetText(Unmask("", ""), 0, false) + Unmask(">+", "") + $"{_length}";
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            _language = _languageDropDown.SelectedText;
            // The drop-down leaves out the default language, so list index i maps to Languages[i +
            // 1]. This offset assumes the default language is the first entry of Languages.
            DesktopContext.AiPreferences.Language = Localization.Languages[_languageDropDown.SelectedIndex + 1];
        }

        /// <summary>
        /// Records the request as the last AI request before raising PromptSubmitted. The flag is
        /// cleared so that the Dispose that follows does not also raise PromptDismissed.
        /// </summary>
        private void OnGenerateClicked(object sender, EventArgs e)
        {
            var request = new AiPromptRequest(_prompt, _targetThought, _includeContext, _creativity, _length, AiRequestKind.Standard, _sourceThought, _language);
            DesktopContext.LastAiRequest = request;

            PromptSubmitted?.Invoke(this, request);

            _raiseDismissed = false;
            Dispose();
        }

        /// <summary>
        /// Returns the names of thoughts related to the source thought, joined with an unmasked
        /// separator. A failed neighbourhood query logs a warning with the thread's id and the
        /// first error.
        /// </summary>
        private string CollectContext()
        {
            var result = _brain.GetNeighborhood(_sourceThought.Id, false, false);

            if (!result.IsSuccess())
            {
                Log.Warning(LogFormat.Format(Unmask("", "") + $"{_sourceThought.Id}" + Unmask("\u0002\u001F", "ÎªÇö\u00A0¡=¡È«¡\u0092") + result.Errors.FirstOrDefault()), 232);
            }

            var names = new List<string>();
            foreach (var thought in result.Data.RelatedThoughts)
            {
                names.Add(thought.Name);
            }

            return string.Join(Unmask("£¶", "`G`\u0087\u00A0\u0084$©5."), names);
        }

        private void HookEvents()
        {
            _promptBox.KeyReleased += (keySender, keyArgs) =>
            {
            };

            // Limits the prompt to 1024 characters.
            _promptBox.SetMaxLength(1024);
            _promptBox.KeyPressed += (keySender, keyArgs) =>
            {
                // Enter and keypad Enter submit the same request as Generate does, but this path
                // does not update DesktopContext.LastAiRequest.
                if (keyArgs.Key == Key.NumPadEnter || keyArgs.Key == Key.Return)
                {
                    PromptSubmitted?.Invoke(this,
                        new AiPromptRequest(_prompt, _targetThought, _includeContext,
                            _creativity,
                            _length, AiRequestKind.Standard, _sourceThought, _language));
                    _raiseDismissed = false;
                    Dispose();
                }
            };

            // Grows the window, canvas and root box together, and repositions the root box inside
            // the canvas. For example, an extra height of 40 makes all three 400 pixels tall.
            _promptBox.ContentHeightChanged += (heightSender, args) =>
            {
                Height = BaseHeight + args.ExtraHeight;
                _canvas.HeightRequest = BaseHeight + args.ExtraHeight;
                WidgetUtil.SetChildBounds(_canvas, _rootBox, new Rectangle(0, 0, Width, Height));
                _rootBox.HeightRequest = BaseHeight + args.ExtraHeight;
            };

            // Removed again at the start of Dispose, so the store does not call back into a
            // disposed dialog.
            _brain.Store.Changed += OnBrainChanged;

            // Clears the plex overlay once the dialog is gone.
            Disposed += OnDisposed;
        }

        private void UpdateSensitivity()
        {
            _promptBox.Sensitive = true;
            // The same mutual-exclusion rule as in the click handlers, applied once at start-up.
            _targetButton.Sensitive = _contextCheckBox.State == CheckBoxState.Off;
            _contextCheckBox.Sensitive = _targetThought == null;

            _creativitySlider.Sensitive =
                _generateButton.Sensitive = true;
        }


        /// <summary>
        /// Turns dismissal notification back on after a submit path has switched it off.
        /// </summary>
        public void EnableDismissNotification() => _raiseDismissed = true;

        private void RefreshFromState()
        {
            _promptBox.Text = _prompt;

            _promptBox.MoveCaretToEnd();
            var button = _targetButton;
            string label;

            if (_targetThought != null)
            {
                label = _targetThought.Name;
            }
            else
            {
                // With no target, the button shows localized placeholder text instead of a thought
                // name.
                label = _targetButton.Label = Localization.GetText(Unmask("\u00A0\u0082\u0093\u0095no!WtpC]L'/:\u00129\r\u000F\u0003\u0019\u000BïâúßËÈÜØÙë\u009F¶®¢\u0087\u0081\u0082\u0098}xGrN]H^I", "à½& åk\u0082"), 0, false);
            }
            button.Label = label;

            _contextCheckBox.State = _includeContext ? CheckBoxState.On : CheckBoxState.Off;
            // This label shows the creativity truncated to an integer, while OnCreativityChanged
            // shows the float value as is.
            _creativityLabel.Text = Localization.GetText(Unmask("XJK]WXh\u000C=\u000F\n\u0006\u0005\u0010\u0016ñËöôÄÚÎÂÔ«¥\u0096°\u0081\u008B\u0081\u0092ÒGywxTNX\\H:", "ÂÚ\u0099ä'WüæØ"), 0, false) + Unmask("sp", "pî+¾á\u008Cæy\u0089\nã") + $"{(int) _creativity}" + Unmask("y", "ô'6\nW|ø");
            _creativitySlider.Value = _creativity;
        }

        private void OnDisposed(object sender, EventArgs e) => PlexState.Current?.SetOverlay((PlexOverlay) null);

        /// <summary>
        /// Reacts only to changes to the source thought. A result equal to default means no change
        /// matched.
        /// </summary>
        private void OnBrainChanged(object sender, BrainChangedEventArgs e) 
        {
            var change = e.Changes.Thoughts.FirstOrDefault(thoughtChange =>
                thoughtChange.ThoughtId == _sourceThought.Id);

            if (EqualityComparer<ThoughtChange>.Default.Equals(change, default)) return;

            // A deleted source closes the dialog. The dismiss flag is still set, so
            // PromptDismissed is raised.
            if (change.IsDeleted)
            {
                Dispose();
                return;
            }

            var result = _brain.GetThought(_sourceThought.Id);
            _sourceThought = result.Thought;

            // A source thought that has become forgotten also closes the dialog, unless the brain
            // is showing forgotten thoughts.
            if (_sourceThought.ForgottenDateTime.HasValue && !_brain.ShowForgotten)
            {
                Dispose();
                return;
            }
            
            // The refresh is passed to Xwt's Application.Invoke, which runs it on the UI loop.
            Application.Invoke(() => RefreshFromState(), true);     
        }

        /// <summary>
        /// Keeps the popup from closing itself while the language list is open.
        /// </summary>
        public override bool AllowAutoClose => _languageDropDown == null || !_languageDropDown.IsDropDownOpen;

        protected override void Dispose(bool disposing)
        {
            _brain.Store.Changed -= OnBrainChanged;

            // Only the non-submit path reports dismissal and clears DesktopApp.CurrentAiDialog.
            // The event carries the current edits so the caller can keep them.
            if (_raiseDismissed)
            {
                PromptDismissed?.Invoke(this, new AiPromptRequest(_prompt, _targetThought, _includeContext, _creativity, _length, AiRequestKind.Standard, _sourceThought, _language));
                DesktopApp.CurrentAiDialog = null;
            }

            base.Dispose(disposing);
        }

        private void BuildUi()
        {
            // Initialize window properties
            Width = 450;
            // A starting height only. The prompt box's height events later set the size from
            // BaseHeight.
            Height = 100;

            _rootBox = new VBox { Margin = new WidgetSpacing(0, 0, 0, 0) };
            _rootBox.Spacing = 0;

            // Main content box
            var contentBox = new VBox {Margin = new WidgetSpacing(20, 20, 20, 20)};

            contentBox.Spacing = Platform.IsMacOS ? 15 : 13;

            // Header
            var titleLabel = new DialogLabel(Localization.GetText(UnmaskUi("\u000C&71\u000B\u000C\\8éÉááùäÏßÝÍ§¹½´\u008C\u00AD\u0099\u0096\u0092ij:OMYYTp$!6", "ÂRLæ\u000B\u0001\u0099"), 0, false) + UnmaskUi("*", ""))
            { TextAlignment = Alignment.Center };
            titleLabel.Font =  titleLabel.Font.WithSize(18).WithWeight(FontWeight.Medium);

            var titleBox = new HBox();
            titleBox.PackStart(titleLabel, true);

            contentBox.PackStart(titleBox);

            // Input box
            _promptBox = new PromptTextBox(EditorKind.Plain, true, !HasWriteAccess, true);
            _promptBox.Editor.WrapMode = TextWrapping.WordOrCharacter;

            _promptBox.PlaceholderText = Localization.GetText(UnmaskUi("/\u001B\u0018ìèé»ÝÊäÞÌÚ\u0081¨º¾\u0090\u0088\u0084\u009E\u0091hI}zNFW\u0019j*<:9/\t\u0002\u0013-èêñüÈÈÂÑÙ±\u009E´\u00A0«", "Î$Ê\u00AD±\u001FçüQ«"), 0, false);
            _promptBox.TooltipText = Localization.GetText(UnmaskUi("9íêþöÇ\u0089ïÜò¬¾´\u009Fº\u0088\u0088\u0086\u009Awc~v[OLXT%g\u00048.\u000C\u000F=\u001BìíÛùòÈßÛÉ", "èÚ^["), 0, false);
            _promptBox.TextChanged += OnPromptChanged;
            // Enforces a minimum of 14. For example, 12 becomes 14, while 14.4 stays 14.4.
            _fontSize = (float) Math.Max(14f, _fontSize);
            var font = Font.FromName(_fontName).WithSize(_fontSize);
            _promptBox.Font = font;

            contentBox.PackStart(_promptBox);

            // Target button
            _targetButton = new DialogButton(
                Localization.GetText(
                    UnmaskUi("âÄÕ×\u00AD®þ\u0096·«\u0083\u0087\u009FEl~rlDXZU/\u000C&71\u000B\u000C\\*åóÍúò×ÏÉÌë®¢¡¼\u008A\u009D", "ë¯\"èÇX"), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 200
            };
            _targetButton.TooltipText = Localization.GetText(UnmaskUi("\u008F»¸\u008C\u0088\u0089Û½mE}mE`K[Y1+%10\u0008)\u001D\u001Aîæ÷¹ÍÀØðÕ¯¼ª®©°\u0083\u009D\u008Cf`{BrKGFP0", "äDVL\\V#¾"), 0, false);
            _targetButton.Clicked += OnTargetClicked;

            _targetBox = new HBox();
            _targetBox.HorizontalPlacement = WidgetPlacement.Center;
            _targetBox.PackStart(_targetButton, false);

            contentBox.PackStart(_targetBox, false);

            // Context checkbox
            _contextCheckBox = new DialogCheckBox(Localization.GetText(UnmaskUi("o[X,(){\u001D\n$\u001E\u000C\u001AÁèúþÐÈÄÞÑ«\u0088º»\u008D\u0087\u0088Ø¨viPrHDKDX*\r=+#\u0008\0\u0001\u0019ûþ", ":g\u0090øæ"), 0, false));
            _contextCheckBox.TooltipText = Localization.GetText(UnmaskUi("eANZR#e\u00130.\u0008\u001A\u0010;æäôêþÒÄÛÕ\u0086\u00A0±»±\u0082Â¦\u0089gJx~rA^VT\u0007'=\u00152\n\u001F\u0017\u0001ôÓáúð×ÃÁ", "Åæ\u001CXr\u001BI2Õ"), 0, false);
            _contextCheckBox.Clicked += OnContextToggled;


            // The expanding empty labels on both sides center the checkbox in its row.
            var checkBoxRow = new HBox();
            Widget leftSpacer = new Label(""){WidthRequest =  10};
            Widget rightSpacer = new Label(""){WidthRequest =  10};
            checkBoxRow.PackStart(leftSpacer, true);
            checkBoxRow.PackStart(_contextCheckBox, false);
            checkBoxRow.PackStart(rightSpacer, true);
            contentBox.PackStart(checkBoxRow);

            // Creativity section
            var creativitySection = new VBox();
            creativitySection.Spacing = 5;

            _creativityLabel = new DialogLabel(Localization.GetText(UnmaskUi("", "Í>\nçd~J*å\u0014²-ãX"), 0, false) + UnmaskUi("ìý", "") + $"{_creativity}" + UnmaskUi("\u008D", "")) { TextAlignment = Alignment.Center };
            _creativityLabel.Font =  _creativityLabel.Font.WithSize(14);

            var creativityLabelRow = new HBox();
            creativityLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            creativityLabelRow.PackStart(_creativityLabel, true);

            creativitySection.PackStart(creativityLabelRow, true);

            // Creativity runs from 0 to 100 and starts at the request's value.
            _creativitySlider = new DialogSlider
            {
                MinimumValue = 0,
                MaximumValue = 100,
                Value = _creativity,
                WidthRequest = 200,
                TooltipText = Localization.GetText(UnmaskUi("ñÕ¢¦¾¿ñ§\u0084º\u0094woV}qC_UO+&>\u00137\u0004\0\u001C\u001D¯ËýóüÐÂÄÐ´¾\u009Aº³\u008F\u009E\u0098\u0088", "ª®-/§\u0015ú#FÏ5G"), 0, false)
            };


            _creativitySlider.ValueChanged += OnCreativityChanged;

            var creativitySliderRow = new HBox();
            creativitySliderRow.HorizontalPlacement = WidgetPlacement.Center;
            creativitySliderRow.PackStart(_creativitySlider, false);

            creativitySection.PackStart(creativitySliderRow, false);

            contentBox.PackStart(creativitySection, false);

            // Length section
            var lengthSection = new VBox {Spacing = 5};

            _lengthLabel = new DialogLabel(Localization.GetText(UnmaskUi("¼ifbz{\rkXvP2(\u0013>\u000C\u000C\u0002\u0016\nìãýÞÈÉÃÙÚê\u009C½«\u0084¤\u0081\u0080\u0092p", ""), 0, false) + UnmaskUi("!\u0002", "") + $"{_length}") { TextAlignment = Alignment.Center };
            _lengthLabel.Font =  _lengthLabel.Font.WithSize(14);

            var lengthLabelRow = new HBox();
            lengthLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            lengthLabelRow.PackStart(_lengthLabel, true);

            lengthSection.PackStart(lengthLabelRow, true);

            // Length runs from 50 to 1000 and starts at the request's value.
            _lengthSlider = new DialogSlider
            {
                MinimumValue = 50,
                MaximumValue = 1000,
                Value = _length,
                WidthRequest = 200,
                TooltipText = Localization.GetText(UnmaskUi("ÛÏÌØÔ¥ç\u0091¾\u0090\u008A\u0098\u0096½ggue\u007FQE\\T\u0005!.:2\u0003E%\u0016òãÍúéÍÞå×Ðª¹½«", "4\u0017N\u0006w"), 0, false)
            };
            _lengthSlider.ValueChanged += OnLengthChanged;

            var lengthSliderRow = new HBox();
            lengthSliderRow.HorizontalPlacement = WidgetPlacement.Center;
            lengthSliderRow.PackStart(_lengthSlider, false);

            lengthSection.PackStart(lengthSliderRow, false);

            contentBox.PackStart(lengthSection, false);

            // Language selection
            var languageRow = new HBox {HorizontalPlacement = WidgetPlacement.Center};
            _languageDropDown = new DropDownBox();
            _languageDropDown.WidthRequest = 200;
            _languageDropDown.SelectionChanged += OnLanguageChanged;

            // Fill the language drop-down
            foreach (var cultureName in Localization.Languages.Where(name => name != Localization.DefaultLanguage))
            {
                _languageDropDown.Items.Add(new System.Globalization.CultureInfo(cultureName).DisplayName);
            }

            // Chooses the closest available language to the saved preference, or to the preference
            // default when nothing is saved. The index is shifted by one because the default
            // language is left out of the list, and _language is set to the matching display name.
            string selectedCulture = CultureMatcher.BestMatch(DesktopContext.AiPreferences.Language ?? DesktopContext.AiPreferences.DefaultLanguage, Localization.Languages, UnmaskUi("''}\u0002\r", "¥õ\u009B\u000Bd"));
            _languageDropDown.SelectedIndex = Localization.Languages.IndexOf(selectedCulture) - 1;
            _language = new System.Globalization.CultureInfo(selectedCulture).DisplayName;
            _languageDropDown.SelectionChanged += OnLanguageChanged;

            languageRow.PackStart(_languageDropDown);

            contentBox.PackStart(languageRow, false);

            // Generate button
            _generateButton = new DialogButton(
                Localization.GetText(
                    UnmaskUi("k_\\($5w!\u000E \u001A\u0008æÍôöúÔÌÀÒ\u00AD§\u0094¾¿\u0089\u0083\u0094ÔEl~rlDXV", "¬¨\u0015Äa¯\u0012"), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 300,
                TooltipText = Localization.GetText(UnmaskUi("ËÿüÈÄÕ\u0097\u0081®\u0080º¨\u0086\u00AD\u0094\u0096euoauLDuQ^*\"3u%\u000C\u001E\u0012\u000Cäøö", "Sú\u007FÁt\u0087"), 1, false),
            };
            _generateButton.Clicked += OnGenerateClicked;

            var generateRow = new HBox();
            generateRow.HorizontalPlacement = WidgetPlacement.Center;
            generateRow.PackStart(_generateButton, false);

            contentBox.PackStart(generateRow, false);

            _rootBox.PackStart(contentBox, false);

            // Wrap everything in a fixed container
            _canvas = new Canvas();
            _canvas.AddChild(_rootBox,
                new Rectangle(0, 0, Width, Height));

            var helpButton = new DialogButton(UnmaskUi("2&\0", "d}bÍ«\u001A,\u0093\u000B"));
            helpButton.TooltipText = Localization.GetText(UnmaskUi("", "Oz\u0089\u00ADï/}a¯à£\u0089"), 0, false);

            helpButton.Clicked += OnHelpClicked;

            // Places the help button near the top-right corner. With Width 450 it sits at x = 420
            // on macOS and 400 elsewhere.
            var helpX = Platform.IsMacOS ? Width - 30 : Width - 50;
            _canvas.AddChild(helpButton, helpX, 8);
            

            Content = _canvas;
        }

        protected override void FocusInitialWidget()
        {
            // Focuses the prompt box only if it is enabled.
            if (_promptBox.Sensitive)
            {
                _promptBox.SetFocus();
            }
        }

        
        /// <summary>
        /// Centers the dialog on the plex origin, given in screen coordinates. For example, a
        /// canvas at (100, 200), an origin offset of (300, 150) and a 450 × 360 window put the
        /// dialog at (175, 170).
        /// </summary>
        public void PositionNear(BrainWindow window,
            PlexView plexView)
        {
            var screenPoint = DesktopContext.Screens.GetScreenLocation(window.PlexCanvas);

            var x = (screenPoint.X + plexView.Origin.OffsetX - Width / 2);
            var y = (screenPoint.Y + plexView.Origin.OffsetY - Height / 2);
            Location = new Point(x, y);
        }
        
        /// <summary>
        /// Uses the same seed-and-XOR steps as Unmask and is applied to the strings built in
        /// BuildUi.
        /// </summary>
        private static string UnmaskUi(string text, string key) 
        {
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] cs = text.ToCharArray();
            for (int i = 0; i < cs.Length; i++) 
            {
                cs[i] = (char)(cs[i] ^ ((a + i * 7) % 255));
            }
            
            return new string(cs);
        }
    }
}
