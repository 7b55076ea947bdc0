/*
 * Shows a popup where the user writes an AI prompt for one thought, may pick a second thought as
 * reference or include the thought's children, and sets creativity, length and output language.
 * The constructor copies an incoming AiRequest into fields, then builds the widgets, hooks events,
 * loads values and sets which controls are enabled, in that order, since each step needs the
 * widgets made by the one before. Control handlers write back into those fields. Submitting, by
 * the Generate button or by Enter, packs the fields into a new AiRequest and raises Accepted. Any
 * other close goes through Dispose, which raises Cancelled unless a submit cleared notifyCancel,
 * and the dialog also closes itself when its thought is deleted or becomes a hidden forgotten
 * thought.
 */
using Ixlerio;
using Ixlerio.Controls;
using Ixlerio.Text;
using WelreLio.Client;
using WelreLio.Client.Plex;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.UI.Editing;
using Xwt;
using Xwt.Drawing;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace WelreLio.UI
{
    public class AiPromptDialog : PopupDialog, CancellableDialog
    {
        /// <summary>
        /// The logger name is passed through Decode at type initialization, so Decode must accept
        /// its key before any instance is created.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger(Decode("®jlRe\u007FLB\u001D~$;$\"2\u0014E3\u0010ÔïáàûËÞöÝÑ£¿µ¯\u008B\u0086\u009E³\u0097ga{|", "OÚÄ\u000C_"));

        private Screen screen;
        private ThoughtNode node;
        private BrainWindow ownerWindow;
        private PopupWindow searchPopup;
        private string prompt;
        private BrainClient brainClient;
        private string fontName;
        private float fontSize;
        /// <summary>
        /// Base dialog height in pixels; the prompt entry's ExtraHeight is added to it whenever the
        /// entry grows.
        /// </summary>
        private const int BaseHeight = 360;
        private Thought referenceThought;
        private bool includeChildren;
        private float creativity;
        private float length;
        private string childNames;
        private Thought thought;
        private string languageName;
        /// <summary>
        /// Starts true so that any close other than a submit raises Cancelled in Dispose; the
        /// submit paths set it to false just before disposing.
        /// </summary>
        private bool notifyCancel = true;
        private VBox rootBox;
        private Canvas canvas;
        private HBox thoughtButtonRow;
        private PromptTextEntry promptEntry;
        private FlatButton thoughtButton;
        private ToggleCheckBox childrenCheckBox;
        private TextLabel creativityLabel;
        private StepSlider creativitySlider;
        private TextLabel lengthLabel;
        private StepSlider lengthSlider;
        private DropDownList languageCombo;
        private FlatButton generateButton;

        /// <summary>
        /// Reads brainClient and thought, so both must be assigned before BuildLayout runs, which
        /// is why the constructor sets them first.
        /// </summary>
        private bool IsNotesTabVisible { get { return brainClient.IsTabVisible(ThoughtTab.Notes, thought.Id); } }

        public event EventHandler<AiRequest> Accepted;
        public event EventHandler<AiRequest> Cancelled;

        public AiPromptDialog(Screen screen, ThoughtNode node, BrainWindow ownerWindow, BrainClient brainClient, AiRequest request) : base(ownerWindow)
        {
            this.screen = screen;
            this.node = node;
            this.ownerWindow = ownerWindow;
            this.brainClient = brainClient;
            prompt = request.Prompt;
            referenceThought = request.ReferenceThought;
            includeChildren = request.IncludeChildren;
            creativity = request.Creativity;
            length = request.Length;
            thought = request.Thought;
            languageName = request.Language;
            var settings = brainClient.Brain.Settings;
            fontName = settings.FontName;
            // Thought text is shown 20% larger for the active thought; for example a view font
            // size of 10 gives 12 here, and BuildLayout later raises anything below 14 to 14.
            fontSize = (float)(PlexView.Current.FontSize * (thought.Id == PlexView.Current.ActiveThoughtId ? 1.2f : 1f));
            // BuildLayout must come first because HookEvents, LoadValues and UpdateControlStates
            // all use the widgets it creates.
            BuildLayout();
            HookEvents();
            LoadValues();
            UpdateControlStates();
        }

        private void ShowHelp(object sender, EventArgs e)
        {
            HelpUtils.ShowHelpTopic(Decode("êýäçí\u009F\u0083\u009CØ³©á¿³ËÜ\u0084¸sen", ""), true);
        }

        private void OnChooseThoughtClicked(object sender, EventArgs e)
        {
            // The popup is anchored at the thought button's screen bounds, with its width forced
            // to 300 whatever the button's width is.
            var bounds = AppServices.Platform.GetScreenBounds(thoughtButton);
            bounds.Width = 300;

            var popup = new ThoughtSearchPopup(thoughtButton, bounds, this, brainClient, CreateSearchToolbar());
            searchPopup = popup;
            // When the search popup goes away, typing focus returns to the prompt entry.
            popup.Disposed += delegate
            {
                promptEntry.SetFocus();
            };
            popup.ResultChosen += OnSearchResultChosen;

            // Keeps the two inputs mutually exclusive: the reference button is disabled while
            // "include children" is on, and the checkbox is disabled while a reference thought is
            // set.
            thoughtButton.Sensitive = (childrenCheckBox.State == CheckBoxState.Off);
            childrenCheckBox.Sensitive = (referenceThought == null);
        }

        private void OnSearchResultChosen(object sender, SearchResultEventArgs e)
        {
            // Results that offer to create a new thought are ignored here and leave the popup
            // open.
            if (e.Result is CreateThoughtSearchResult) return;

            // With no selection, the popup stays open and only the enabled states are refreshed.
            if (e.SelectionCount > 0)
            {
                if (e.Result.Kind == SearchResultKind.Thought)
                {
                    // A navigate request jumps to the chosen thought and returns at once, leaving
                    // the popup open and the reference unchanged.
                    if (e.NavigateRequested)
                    {
                        MainWindow.ActivateThought(e.Result.Entity.Id);
                        return;
                    }

                    // The stored reference is the full Thought looked up again by id, not the
                    // search result entity itself.
                    referenceThought = brainClient.GetThoughtInfo(e.Result.Entity.Id).Thought;
                    thoughtButton.Label = referenceThought.Name;
                }

                // Any selected result closes the popup, including results that are not thoughts
                // and so set no reference.
                CloseSearchPopup();
            }

            thoughtButton.Sensitive = (childrenCheckBox.State == CheckBoxState.Off);
            childrenCheckBox.Sensitive = (referenceThought == null);
        }

        private void CloseSearchPopup()
        {
            // searchPopup is assigned only in OnChooseThoughtClicked, so this must run only after
            // a popup has been opened.
            searchPopup.Dispose();
        }

        private Widget CreateSearchToolbar()
        {
            // The toolbar background follows the platform's dark-mode setting.
            var toolbar = new HBox()
            {
                Spacing = 5,
                MinHeight = 24,
                BackgroundColor = PlatformInfo.IsDarkMode ? AppColors.DarkToolbarBackground : AppColors.LightToolbarBackground,
            };

            var optionsButton = new IconButton(Decode("öÁÕõÌ¤¥½ô¥\u008D\u009C\u009D\u0089j|=SLIHSNj\u0008=4\r\u0006\0\u0011>öþå÷ñ\u0088Ì×Ï«¦¾¤ð\u0095\u0082\u0094", "m\u000CßII)nÏ$"), null)
            {
                MinWidth = 24,
                MinHeight = 24,
                IsFlat = true,
                TooltipText = Localization.Translate(Decode("", "=¸[Ã¥ö¢ñuÊ®RÒÝS\u008CB\u0002©#j"), 0, false),
            };
            optionsButton.Pressed += delegate
            {
                var menu = ShowSearchOptionsMenu(optionsButton);

                // On macOS the options button is kept highlighted for as long as its menu is open
                // and released when the menu closes.
                if (PlatformInfo.IsMac)
                {
                    optionsButton.KeepHighlighted = true;
                    menu.Closed += delegate
                    {
                        optionsButton.KeepHighlighted = false;
                    };
                }
            };
            toolbar.PackEnd(optionsButton);

            return toolbar;
        }

        private Menu ShowSearchOptionsMenu(IconButton optionsButton)
        {
            var menu = MainWindow.CreateMenu();

            // The clear item is enabled only when a reference thought is set.
            var clearItem = new MenuItem() { Label = Localization.Translate(Decode(",\u0006\u0017\u0011ëì¼ØÉóÆÚÉ¤¢¥\u009Fº\u0088\u0088\u0086\u009Awc~v[OLXT%g\u0013;;\u0004\u001E0\u0015ïüêîéðÃÝÌ§¯º", "1é\u00149zXerð\\\u0019"), 0, false), Sensitive = referenceThought != null };
            clearItem.Clicked += delegate
            {
                // Clearing resets both the field and the button label, closes the popup and then
                // re-enables the children checkbox through the shared sensitivity rules.
                referenceThought = null;
                thoughtButton.Label = Localization.Translate(Decode("", ""), 0, false);
                CloseSearchPopup();

                thoughtButton.Sensitive = (childrenCheckBox.State == CheckBoxState.Off);
                childrenCheckBox.Sensitive = (referenceThought == null);
            };
            menu.Items.Add(clearItem);

            UiUtils.PopupMenu(menu, optionsButton);

            return menu;
        }

        private void OnPromptTextChanged(object sender, TextChangedEventArgs e)
        {
            prompt = promptEntry.Text;
        }

        private void OnIncludeChildrenClicked(object sender, EventArgs e)
        {
            // Child names are collected only when the box is turned on; turning it off leaves the
            // last collected names in childNames.
            includeChildren = childrenCheckBox.Active;

            if (includeChildren)
            {
                childNames = CollectChildNames();
            }

            thoughtButton.Sensitive = (childrenCheckBox.State == CheckBoxState.Off);
            childrenCheckBox.Sensitive = (referenceThought == null);
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters truncated to a char, so the key
            // needs at least four characters. Each character is then XORed with (seed + 7·i) %
            // 255; for a seed of 400 and i = 2 the mask is 414 % 255 = 159. Because XOR undoes
            // itself, applying it twice with the same key gives back the input.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        private void OnCreativityChanged(object sender, EventArgs e)
        {
            int step = 5;
            // Snaps the slider to multiples of 5 using Math.Round's default round-half-to-even; 37
            // becomes 35, 37.5 becomes 40 and 32.5 becomes 30.
            double rounded = Math.Round(creativitySlider.Value / step) * step;

            if (creativitySlider.Value != rounded)
            {
                creativitySlider.Value = rounded;
                creativity = (float)creativitySlider.Value;
            }

            // The label is a translated caption, a separator, the current creativity value and a
            // suffix.
            creativityLabel.Text = Localization.Translate(Decode("\u0006 1;1\u0002B2\u0013ÕààãúÌßõÜ®¢¼´¨\u008A\u0085\u009F¼ifbz{\riC]^2$\"2\u0016\u0010", "MK¥\u0004;"), 0, false) + Decode("M^", "²¬h¯ÍSRäÅl\\") + creativity + Decode("\u0011", "\u0016ÕþI\u0083ñ<j·qé");
        }

        private void OnLengthChanged(object sender, EventArgs e)
        {
            const int step = 50;
            // Snaps to multiples of 50 the same way; 130 gives 2.6, which rounds to 3, so the
            // slider becomes 150.
            var rounded = Math.Round(lengthSlider.Value / step) * step;

            if (lengthSlider.Value != rounded)
            {
                lengthSlider.Value = rounded;
                length = (float)lengthSlider.Value;
            }

            lengthLabel.Text = Localization.Translate(Decode("bDUW-.~\u00167+\u0003\u0007\u001FÆíáóïÅßÛÖ®\u0083§´°\u008C\u008Dß¯oujVsVDE", "\u0018PùÃ¥m\u0019E¿Ê"), 0, false) + Decode("úç", "â¢Û_O\u0093\u0099RN") + length;
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            languageName = languageCombo.SelectedText;
            // The combo omits DefaultLanguage, so combo index i maps to SupportedLanguages[i + 1];
            // this offset holds only when DefaultLanguage is the first entry of
            // SupportedLanguages.
            AppServices.Settings.AiLanguage = Localization.SupportedLanguages[languageCombo.SelectedIndex + 1];
        }

        private void OnGenerateClicked(object sender, EventArgs e)
        {
            var request = new AiRequest(prompt, referenceThought, includeChildren, creativity, length, AiRequestKind.Prompt, thought, languageName);
            // Only the Generate button stores the request as LastAiRequest; the Enter-key path in
            // HookEvents raises Accepted without storing it.
            AppServices.Settings.LastAiRequest = request;
            if (Accepted != null)
                Accepted(this, request);

            // Cleared before Dispose so that Dispose neither raises Cancelled nor clears
            // MainWindow.CurrentAiDialog after an accepted request.
            notifyCancel = false;
            this.Dispose();
        }

        public override bool CanAutoClose
        {
            get
            {
                // Stops the dialog from closing itself while the language list is open; the null
                // check covers calls made before BuildLayout has created the combo.
                return languageCombo == null || !languageCombo.IsDropDownOpen;
            }
        }

        private string CollectChildNames()
        {
            var names = new List<string>();

            // Asks the brain client for the direct children of the dialog's thought; a failed call
            // is logged with the thought id and the first error.
            var children = brainClient.GetChildren(thought.Id, false, false);
            if (!children.IsSuccess())
            {
                logger.Error(LogFormatter.Format(Decode("", "") +
                             thought.Id +
                             Decode("\u0016\u0013", "") +
                             children.Errors.FirstOrDefault(), Array.Empty<object>()), 241);
            }

            foreach (var child in children.Data.Children)
                names.Add(child.Name);

            // The children's names are joined in the order the client returned them.
            return string.Join(Decode("<7", "\u0086}{\u0090\u001BäÖø"), names);
        }

        private void HookEvents()
        {
            // Caps the prompt at 1024 characters.
            promptEntry.SetMaxLength(1024);
            promptEntry.KeyPressed += delegate (object sender, KeyEventArgs e)
            {
                // Enter on either the main keyboard or the numeric keypad submits the same request
                // as the Generate button.
                if (e.Key == Key.NumPadEnter ||
                    e.Key == Key.Return)
                {
                    if (Accepted != null) Accepted(this, new AiRequest(prompt, referenceThought, includeChildren, creativity, length, AiRequestKind.Prompt, thought, languageName));
                    notifyCancel = false;
                    this.Dispose();
                }
            };

            promptEntry.HeightChanged += delegate (object sender, HeightChangedEventArgs args)
            {
                // When the multi-line entry grows, the dialog, the canvas and the root box all
                // grow by the same amount, and the root box is re-placed inside the canvas at the
                // new size; an ExtraHeight of 40 gives 400 for each.
                base.Height = BaseHeight + args.ExtraHeight;

                canvas.HeightRequest = (BaseHeight + args.ExtraHeight);
                UiUtils.SetChildBounds(canvas, rootBox, new Rectangle(0, 0, base.Width, base.Height));

                rootBox.HeightRequest = (BaseHeight + args.ExtraHeight);
            };
            // This subscription is removed in Dispose, so the brain does not keep calling a closed
            // dialog.
            brainClient.Brain.ThoughtsChanged += OnThoughtsChanged;

            this.Disposed += OnDisposed;
        }

        private void UpdateControlStates()
        {
            promptEntry.Sensitive = true;
            thoughtButton.Sensitive = (childrenCheckBox.State == CheckBoxState.Off);
            childrenCheckBox.Sensitive = (referenceThought == null);
            creativitySlider.Sensitive = true;
            generateButton.Sensitive = true;
        }

        public void EnableCancelNotification()
        {
            // Re-arms the Cancelled notification after a submit path has turned it off.
            notifyCancel = true;
        }

        private void LoadValues()
        {
            promptEntry.Text = prompt;
            // Selecting all of the loaded prompt lets the user type over it at once.
            promptEntry.SelectAll();

            if (referenceThought != null)
                thoughtButton.Label = referenceThought.Name;
            else
                thoughtButton.Label = Localization.Translate(Decode("\u00151>\n\u0002\u0013UÃàÄÿñÐËÛÎ\u0086\u00AD¡³¯\u0085\u009F\u009B\u0096oLfwqKL\u001Cj%3\r:2\u0017\u000F\t\u000C+îâáüÊÝ", "\u0097\u001AÏÏÖV@"), 0, false);

            // LoadValues sets the checkbox state directly and does not call
            // OnIncludeChildrenClicked, so childNames is not collected here.
            childrenCheckBox.State = includeChildren ? CheckBoxState.On : CheckBoxState.Off;

            // Here the creativity value is truncated to an int for display, whereas the slider
            // handler shows the float.
            creativityLabel.Text = Localization.Translate(Decode("½hicyz\nj[m((;24\u0017-\u0014\u0016\u001AôìàòÍÇôÞß©£´ô¢\u009A\u008A\u0097\u0089lzznX", ""), 0, false) + Decode("|m", "ÇÙ\u0081#\u0087?cJþS^") + (int)creativity + Decode("\u0006", "\u00861h\u0003Îç");
            creativitySlider.Value = creativity;
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            // Removes any node highlight in the current plex view when the dialog goes away.
            if (PlexView.Current != null)
                PlexView.Current.SetHighlightedNode(null);
        }

        private void OnThoughtsChanged(object sender, ThoughtsChangedEventArgs e)
        {
            // FirstOrDefault gives default(ThoughtChange) when no change concerns this thought,
            // and the comparison below detects that case.
            var change = e.Changes.Thoughts.FirstOrDefault(c => c.ThoughtId == thought.Id);
            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
            {
                // A deleted thought closes the dialog; since notifyCancel is still true, Dispose
                // then raises Cancelled.
                if (change.IsDeleted)
                {
                    Dispose();
                    return;
                }

                var info = brainClient.GetThoughtInfo(this.thought.Id);

                thought = info.Thought;
                // The dialog also closes when its thought has been forgotten and forgotten
                // thoughts are hidden.
                if (thought.ForgottenDateTime != null && !brainClient.ShowForgottenThoughts) {
                    Dispose();
                    return;
                }

                // The reload is queued through Application.Invoke so the widgets are updated on
                // the UI thread.
                Application.Invoke(() =>
                {
                    LoadValues();
                }, true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing happens before Cancelled is raised, so handlers of that event get no
            // further thought-change callbacks from this dialog.
            brainClient.Brain.ThoughtsChanged -= OnThoughtsChanged;
            if (notifyCancel)
            {
                if (Cancelled != null)
                    Cancelled(this, new AiRequest(prompt, referenceThought, includeChildren, creativity, length, AiRequestKind.Prompt, thought, languageName));
                // The global reference to the current AI dialog is cleared only on the cancel
                // path.
                MainWindow.CurrentAiDialog = null;
            }
            base.Dispose(disposing);
        }

        private void BuildLayout()
        {
            // Fixed width of 450; the help button's position below is derived from it.
            Width = 450;

            rootBox = new VBox()
            {
                Margin = new WidgetSpacing(0, 0, 0, 0),
                Spacing = 0
            };

            var contentBox = new VBox()
            {
                Margin = new WidgetSpacing(20, 20, 20, 20),
                Spacing = PlatformInfo.IsMac ? 15 : 13
            };

            var titleLabel = new TextLabel(Localization.Translate(Unscramble("\u008C¦·±\u008B\u008CÜ¸hF`bxcN\\\\2&:<3\r.\u0018\u0019\u0013éêºÏÍÙÙÔð¤¡¶", "\u0096&¯\\\u008D¿xÚci"), 0, false) + Unscramble("\u00A0", "úÐ¶\u0018\u00045õ"))
            {
                TextAlignment = Alignment.Center
            };
            titleLabel.Font =
                titleLabel.Font
                .WithSize(18)
                .WithWeight(Xwt.Drawing.FontWeight.Medium);

            var titleRow = new HBox();
            titleRow.PackStart(titleLabel, true);
            contentBox.PackStart(titleRow);

            promptEntry = new PromptTextEntry(
                TextEntryStyle.MultiLine,
                true,
                !IsNotesTabVisible,
                true);
            promptEntry.Options.Wrapping = TextWrapping.WordAndCharacter;
            promptEntry.PlaceholderText = Localization.Translate(Unscramble
                ("¼ifbz{\rkXvP2(\u0013>\u000C\u000C\u0002\u0016\nìãýÞÈÉÃÙÚê\u009F½©\u0089\u0084\u00A0\u0094\u0091a[~xCBFZP'/#\u000C:\u001E\u0019",
                "®òdò`&\u0096\u0080"), 0, false);
            promptEntry.TooltipText = Localization.Translate(Unscramble("", ""), 0, false);

            promptEntry.TextChanged += OnPromptTextChanged;

            // Guarantees a prompt font of at least 14 regardless of the view's font size.
            fontSize = (float)Math.Max(14f, fontSize);
            Font font = Font.FromName(fontName).WithSize(fontSize);

            promptEntry.Font = font;
            contentBox.PackStart(promptEntry);

            thoughtButton = new FlatButton(Localization.Translate(Unscramble("", ""), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 200
            };
            thoughtButton.TooltipText = Localization.Translate(Unscramble("ÞÈÉÃÙÚê\u008A»\u0097\u008F\u0093\u008B²\u0099jn`xTNA[x*+=78H>\u0011\u000FÁæþãûÝØçÒ®½¨¾©°\u0084\u009D\u0095ua\u007F", "\u007F,\u008BcKb5´kÍ"), 0, false);
            thoughtButton.Clicked += OnChooseThoughtClicked;

            thoughtButtonRow = new HBox();
            thoughtButtonRow.HorizontalPlacement = WidgetPlacement.Center;

            thoughtButtonRow.PackStart(thoughtButton, false);
            contentBox.PackStart(thoughtButtonRow, false);

            childrenCheckBox = new ToggleCheckBox(Localization.Translate(Unscramble("òÔ¥§½¾Î¦\u0087»\u0093pnU|NB\\TH*%?\u001C6\u0007\u0001\u001B\u001C¬ÜãòÝÍÅßÞ³\u00AD¡\u0090²\u0096¨\u009D\u0097umwb", "F7´\u0084J>¦Võ\u000C"), 0, false));
            childrenCheckBox.TooltipText = Localization.Translate(Unscramble("f@Q[Q\"b\u00123/\u0007\u001B\u0013:áå÷ëÁÓÇÚÒ\u0087£°´°\u0081Ã¡\u0088fIyqsB_QU\u0004&\"\u00141\u000B\u0018\u0016\u0002õÜàùñÐÂÂ", ""), 0, false);
            childrenCheckBox.Clicked += OnIncludeChildrenClicked;

            var checkBoxRow = new HBox();

            // The two expanding spacers, each at least 10 wide, keep the checkbox centered in its
            // row.
            Widget leftSpacer = new Label() { WidthRequest = 10 };
            Widget rightSpacer = new Label() { WidthRequest = 10 };

            checkBoxRow.PackStart(leftSpacer, true);
            checkBoxRow.PackStart(childrenCheckBox, false);
            checkBoxRow.PackStart(rightSpacer, true);

            contentBox.PackStart(checkBoxRow);


            var creativityBox = new VBox()
            {
                Spacing = 5
            };

            creativityLabel = new TextLabel(
                Localization.Translate(Unscramble("\u0007#040\u0001C5\u0012ÌæäòÙÀÂÖÈ\u00A0¼¦¹³\u00A0\u0082\u0093\u0095no!UoAJFP6.:,",
                "\\Âþ%\u0007\rr\u0014"), 0, false)
                + Unscramble("\u001C\r",
                "<FF]\u0001i·°\u0096>Û\u000Cdá")
                + creativity
                + Unscramble("`",
                "n\u009Fû;"))
            {
                TextAlignment = Alignment.Center
            };
            creativityLabel.Font = creativityLabel.Font.WithSize(14);

            var creativityLabelRow = new HBox();
            creativityLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            creativityLabelRow.PackStart(creativityLabel, true);

            creativityBox.PackStart(creativityLabelRow, true);

            // Creativity runs from 0 to 100 and starts at the request's value.
            creativitySlider = new StepSlider()
            {
                MinimumValue = 0,
                Value = creativity,
                MaximumValue = 100,
                WidthRequest = 200
            };

            creativitySlider.TooltipText = Localization.Translate(Unscramble("¹lm\u007FuF\u0006n_s+?7\u001E\u0005\t\u000B\u0007\u001D÷ãþöÛÏÌØÔ¥ç\u0093¥»\u0084\u0098\u009A\u008Ck}iCqJ@GS1", ""), 0, false);
            creativitySlider.ValueChanged += OnCreativityChanged;
            var creativitySliderRow = new HBox();
            creativitySliderRow.HorizontalPlacement = WidgetPlacement.Center;
            creativitySliderRow.PackStart(creativitySlider, false);

            creativityBox.PackStart(creativitySliderRow, false);

            contentBox.PackStart(creativityBox, false);


            var lengthBox = new VBox()
            {
                Spacing = 5
            };

            lengthLabel = new TextLabel(
                Localization.Translate(Unscramble("äÎÏÙÓ¤ä\u0090±\u0091\u0089\u0099\u0091¼fdtj~RD[U\u0006 1;1\u0002B$\u0015óìÌùèÊß", "~¥ô\u0087dw\u0082(_"), 0, false)
                + Unscramble("ïü", "mý\"H¥\u009Fú\u0013}¾o")
                + length)
            {
                TextAlignment = Alignment.Center
            };
            lengthLabel.Font = lengthLabel.Font.WithSize(14);

            var lengthLabelRow = new HBox();
            lengthLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            lengthLabelRow.PackStart(lengthLabel, true);

            lengthBox.PackStart(lengthLabelRow, true);

            // Length runs from 50 to 1000 and starts at the request's value.
            lengthSlider = new StepSlider()
            {
                MinimumValue = 50,
                Value = length,
                MaximumValue = 1000,
                WidthRequest = 200
            };
            lengthSlider.TooltipText = Localization.Translate(Unscramble("", "\u009EF\u0004Ù`Ý):"), 0, false);
            lengthSlider.ValueChanged += OnLengthChanged;
            var lengthSliderRow = new HBox();
            lengthSliderRow.HorizontalPlacement = WidgetPlacement.Center;
            lengthSliderRow.PackStart(lengthSlider, false);

            lengthBox.PackStart(lengthSliderRow, false);

            contentBox.PackStart(lengthBox, false);


            var languageRow = new HBox()
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            languageCombo = new DropDownList()
            {
                WidthRequest = 200
            };
            languageCombo.SelectionChanged += OnLanguageChanged;
            // Each supported language except the default is listed by its .NET culture display
            // name, in the order of SupportedLanguages.
            foreach (var language in Localization.SupportedLanguages.Where(code => code != Localization.DefaultLanguage))
                languageCombo.Items.Add(new CultureInfo(language).DisplayName);

            // Prefers the stored AI language, falls back to the UI language when none is stored,
            // and gives FindBestMatch a fixed fallback code as its third argument.
            var languageCode = LanguageUtils.FindBestMatch(AppServices.Settings.AiLanguage == null ? AppServices.Settings.UiLanguage : AppServices.Settings.AiLanguage, Localization.SupportedLanguages, Unscramble("µ¹ó°¿", "ÜâËE\n"));
            languageCombo.SelectedIndex = Localization.SupportedLanguages.IndexOf(languageCode) - 1;
            // languageName is set here directly, so it holds a value even if no selection event is
            // raised.
            languageName = new CultureInfo(languageCode).DisplayName;
            languageCombo.SelectionChanged += OnLanguageChanged;
            languageRow.PackStart(languageCombo);
            contentBox.PackStart(languageRow, false);

            generateButton = new FlatButton(Localization.Translate(Unscramble("öÐ¡«¡²ò¢\u0083¿\u0097tbIprFXPLV)#\u00102\u0003\u0005\u001F\u0010PÂéýÿÓÉÛÓ", "ô¤\u001Aþ|^"), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 300
            };
            generateButton.TooltipText = Localization.Translate(Unscramble("XJK]WXh\u000C=\u0015\r\u001D\u00150\u001BëéáûÕÁÀØù\u00ADª¾¶\u0087É©\u0090\u0092aysmE", "§Z¦so\u00073«"), 1, false);
            generateButton.Clicked += OnGenerateClicked;

            var generateRow = new HBox();
            generateRow.HorizontalPlacement = WidgetPlacement.Center;
            generateRow.PackStart(generateButton, false);

            contentBox.PackStart(generateRow, false);

            rootBox.PackStart(contentBox, false);

            canvas = new Canvas();
            // The root box fills the canvas so the help button can be placed over it at absolute
            // coordinates.
            canvas.AddChild(rootBox, new Rectangle(0, 0, Width, Height));

            var helpButton = new FlatButton(Unscramble
                ("",
                "\u0098ß\u000B£Ó\r{\u008A\u009E]¢ü×«"));

            helpButton.TooltipText = Localization.Translate(Unscramble("éÝÚ®¦·ù\u009F\u008C¢\u009C\u008EgNuy{WMGS.&\u000B?<\u0008\u0004\u0015WÈââå", ""), 0, false);

            helpButton.Clicked += ShowHelp;
            // The help button sits 8 pixels from the top, at x = 420 on macOS and x = 400
            // elsewhere for the 450-wide dialog.
            double helpButtonX = PlatformInfo.IsMac ? Width - 30 : Width - 50;
            canvas.AddChild(helpButton, helpButtonX, 8);

            Content = canvas;
        }

        protected override void SetInitialFocus()
        {
            // Focus goes to the prompt only when it is enabled.
            if (promptEntry.Sensitive)
                promptEntry.SetFocus();
        }

        public void PositionAt(BrainWindow window, ThoughtNode targetNode)
        {
            Point location = AppServices.Platform.GetScreenLocation(window.PlexWidget);
            // Centers the dialog on the node: the plex widget's screen position is added to the
            // node center, then half the dialog size is subtracted. With the widget at (100, 200),
            // the node center at (50, 60) and a 450×360 dialog, this gives (−75, 80).
            double x = location.X + targetNode.Center.X + (base.Width / -2.0);
            double y = location.Y + targetNode.Center.Y + (base.Height / -2.0);
            base.Location = new Point(x, y);
        }

        private static string Unscramble(string text, string key)
        {
            // Applies the same transformation as Decode and has the same four-character key
            // requirement.
            char seed = (char)(key[0] + key[1] +
				key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] =
					(char)(chars[i] ^
					(seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
