/*
 * Builds and runs a floating dialog where the user writes an AI prompt, optionally picks a source
 * thought, and tunes creativity, length and output language before submitting. The constructor
 * copies an AiPromptRequest into fields, then builds the widgets, wires events, pushes the field
 * values into the widgets and sets which controls are enabled, and that order is required because
 * each step uses what the one before it created. Widget handlers keep the fields current, so every
 * exit packs the same fields into a new AiPromptRequest. Submitting raises Submitted and turns off
 * the Dismissed notice; any other disposal raises Dismissed instead. A subscription to
 * brain.Data.ThoughtsChanged closes or reloads the dialog when its own thought is deleted, hidden
 * or edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Plex;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Services;
using WelreLio.Desktop.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Popup that edits one AI prompt request; its state lives in the plain fields below, and the
    /// widgets only mirror and update them.
    /// </summary>
    public class AiPromptDialog : PopupDialog, CancellableDialog
    {
        private Xwt.Screen screen;
        private PlexView plexView;
        private DesktopWindow parentWindow;
        private SearchPopup searchPopup;
        private string promptText;
        /// <summary>
        /// Brain the dialog works against: edit restrictions, thought lookups, child listing and
        /// change notifications all come from it.
        /// </summary>
        private BrainClient brain;
        private string fontName;
        private float fontSize;
        private const int BaseHeight = 360;
        /// <summary>
        /// Optional thought the user picked through the search popup; null means none is chosen,
        /// and that is the only state in which the include-children checkbox is enabled.
        /// </summary>
        private Thought sourceThought;
        /// <summary>
        /// Mirrors includeChildrenCheckBox; while it is on, the thought picker button is disabled,
        /// so a source thought and included children are not chosen together through the UI.
        /// </summary>
        private bool includeChildren;
        private float creativity;
        private float length;
        private string childNames;
        /// <summary>
        /// Thought the dialog was opened for; its Id drives the edit restriction, the child
        /// listing, the font-size check and the change tracking, and OnThoughtsChanged replaces it
        /// with a fresh copy.
        /// </summary>
        private Thought thought;
        private string languageName;
        private Xwt.VBox outerBox;
        private Xwt.Canvas canvas;
        private Xwt.HBox thoughtButtonRow;
        private TextEditorWidget promptEditor;
        private FlatButton thoughtButton;
        private StyledCheckBox includeChildrenCheckBox;
        private StyledLabel creativityLabel;
        private StyledSlider creativitySlider;
        private StyledLabel lengthLabel;
        private StyledSlider lengthSlider;
        private StyledComboBox languageComboBox;
        private FlatButton generateButton;

        /// <summary>
        /// Evaluated once in BuildLayout to decide whether the prompt editor is editable, so brain
        /// and thought must already be set by the constructor before BuildLayout runs.
        /// </summary>
        private bool IsEditRestricted
        {
            get
            {
                return brain.IsRestricted(RestrictionKind.Edit, thought.Id);
            }
        }

        /// <summary>
        /// Raised with the packed request when the user submits via the Generate button or Enter;
        /// the dialog disposes itself right after, without raising Dismissed.
        /// </summary>
        public event EventHandler<AiPromptRequest> Submitted;

        /// <summary>
        /// Raised from Dispose with the current state whenever the dialog closes without
        /// submitting, unless EnableDismissNotification's flag has been cleared by a submit.
        /// </summary>
        public event EventHandler<AiPromptRequest> Dismissed;

        /// <summary>
        /// Starts true so any close counts as a dismissal; the submit paths set it false just
        /// before calling Dispose so Submitted and Dismissed are never both raised for one close.
        /// </summary>
        private bool raiseDismissedOnDispose = true;

        /// <summary>
        /// Needs request.Thought to be non-null, because its Id is read here and again in
        /// BuildLayout.
        /// </summary>
        public AiPromptDialog(
            Xwt.Screen screen,
            PlexView plexView,
            DesktopWindow parentWindow,
            BrainClient brain,
            AiPromptRequest request)
            : base(parentWindow)
        {
            this.screen = screen;
            this.plexView = plexView;
            this.parentWindow = parentWindow;
            this.brain = brain;
            promptText = request.Prompt;
            sourceThought = request.SourceThought;
            includeChildren = request.IncludeChildren;
            creativity = request.Creativity;
            length = request.Length;
            thought = request.Thought;
            languageName = request.Language;
            // Editor font comes from the brain's notes font, while the size follows the host's
            // thought font size.
            FontSettings notesFont = brain.Data.NotesFont;
            fontName = notesFont.FontName;
            // The size is enlarged by a factor of 1.2 when the dialog's thought is the active one,
            // e.g. 10 becomes 12; BuildLayout later raises anything below 14 to 14.
            fontSize = PlexHost.Current.ThoughtFontSize *
                (thought.Id == PlexHost.Current.ActiveThoughtId ? 1.2f : 1f);
            // Order matters: AttachEvents, LoadValues and UpdateSensitivity all dereference
            // widgets that only BuildLayout creates.
            BuildLayout();
            AttachEvents();
            LoadValues();
            UpdateSensitivity();
        }

        /// <summary>
        /// Opens the text produced by DecodeText in the platform launcher when the help button is
        /// clicked.
        /// </summary>
        private void OnHelpClicked(
            object sender,
            System.EventArgs args)
        {
            UrlLauncher.Open(
                DecodeText(
                    "ÆÁÈ³¹ë÷ð\u0084\u009F\u0095Õjd>/ig_YZ",
                    "ì\u0013\u0081@`>"),
                true);
        }

        /// <summary>
        /// Opens a thought search popup anchored at the picker button, keeps it in searchPopup so
        /// ClosePopup can dispose it, and refreshes the two dependent enabled states.
        /// </summary>
        private void OnThoughtButtonClicked(
            object sender,
            System.EventArgs args)
        {
            // Only the width of the button's screen rectangle is overridden, so the popup keeps
            // the button's position and height but is always 300 wide.
            Xwt.Rectangle bounds = AppState.Geometry.GetScreenBounds(thoughtButton);
            bounds.Width = 300;
            ThoughtSearchPopup popup = new ThoughtSearchPopup(
                thoughtButton,
                bounds,
                this,
                brain,
                CreatePopupFooter());
            searchPopup = popup;
            // Once the popup goes away, by selection or otherwise, keyboard focus returns to the
            // prompt editor.
            searchPopup.Disposed +=
                (popupSender, popupArgs) =>
                    {
                        promptEditor.SetFocus();
                    };
            popup.ResultActivated +=
                OnSearchResultActivated;
            // Same pair of rules as UpdateSensitivity: picker enabled only while include-children
            // is off, checkbox enabled only while no source thought is chosen.
            thoughtButton.Sensitive = includeChildrenCheckBox.State ==
                CheckBoxState.Off;
            includeChildrenCheckBox.Sensitive = sourceThought ==
                null;
        }

        /// <summary>
        /// Handles a popup result: create-thought results are ignored, a Ctrl-click on a thought
        /// opens it elsewhere and leaves the popup open, and any other click on a thought makes it
        /// the source thought and closes the popup.
        /// </summary>
        private void OnSearchResultActivated(
            object sender,
            SearchResultActivatedEventArgs args)
        {
            // Results that would create a new thought are not accepted as a source and leave the
            // state unchanged, without even refreshing the enabled states.
            if (args.Result is
                CreateThoughtSearchResult)
            {
                return;
            }
            // A ClickCount of zero skips both the selection and the closing, and only the enabled
            // states below are refreshed.
            if (args.ClickCount > 0)
            {
                if (args.Result.Kind == SearchResultKind.Thought)
                {
                    // With Ctrl held, the thought opens in a new window and the method returns
                    // before closing the popup or refreshing sensitivity.
                    if (args.IsControlPressed)
                    {
                        DesktopUi.OpenThoughtInNewWindow(
                            args.Result.Thought.Id);
                        return;
                    }
                    // The thought is fetched again through GetThoughtForUi instead of using the
                    // search result's copy, and its name becomes the button label.
                    sourceThought = brain.GetThoughtForUi(
                        args.Result.Thought.Id).Thought;
                    thoughtButton.Label = sourceThought.Name;
                }
                // Results that are not thoughts still close the popup when clicked, without
                // changing sourceThought.
                ClosePopup();
            }
            // Recomputed after a selection because choosing a source thought disables the
            // include-children checkbox.
            thoughtButton.Sensitive = includeChildrenCheckBox.State ==
                CheckBoxState.Off;
            includeChildrenCheckBox.Sensitive = sourceThought ==
                null;
        }

        /// <summary>
        /// Turns the text back into readable form by XORing each char with a position-dependent
        /// mask; XOR is its own inverse, so the same call maps readable text back too.
        /// </summary>
        private static string DecodeText(
            string text,
            string key)
        {
            // The seed is the sum of the first four key chars cut down to a 16-bit char; a key
            // shorter than four chars throws IndexOutOfRangeException, and chars after the fourth
            // have no effect.
            char seed = (char)(key[0] +
                key[1] +
                    key[2] +
                        key[3]);
            char[] chars =
                text.ToCharArray();
            // The modulo binds tighter than XOR, so the mask is (seed + 7 * i) % 255; for a seed
            // of 10, index 2 is XORed with 24 and index 40 with 290 % 255 = 35.
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return
                new string(chars);
        }

        /// <summary>
        /// Assumes a popup has been opened; searchPopup is null until OnThoughtButtonClicked runs.
        /// </summary>
        private void ClosePopup()
        {
            searchPopup.Dispose();
        }

        /// <summary>
        /// Builds the strip shown at the bottom of the search popup, holding a single borderless
        /// icon button at its right end that opens the footer menu.
        /// </summary>
        private Xwt.Widget CreatePopupFooter()
        {
            Xwt.HBox footer =
                new Xwt.HBox()
                    {
                        Spacing = 5,
                        MinHeight = 24
                    };
            footer.BackgroundColor =
                Platform.IsDarkTheme ?
                    ThemeColors.DarkPanelBackground :
                    ThemeColors.LightPanelBackground;
            // Icon resource name and tooltip key are both produced by DecodeText at run time.
            IconButton menuButton = new IconButton(
                    DecodeText(
                        "8\u001B\u001FÃúîÿó\u008Aï×Ê«³¡¥òª\u0087\u0090\u009Fet VsNGPV[\u00048 /\r\u0007^\u0016\u001DñåüôÒ\u0086ßØÚ",
                        "\u0090Í£jåb\u0081ÄCý"),
                    (string)null)
            {
                MinWidth = 24,
                MinHeight = 24,
                IsBorderless = true,
                TooltipText = Strings.Get(
                    DecodeText(
                        "µ\u0091akar2bCePP3*</%\u000C\u001E\u0012\u000CäøúõÏìÆ×Ñ«¬ü\u0094\u008F\u0095\u008B´\u009Fpb}wSsAZP7#!",
                        "³W\u0093Sß¡fJG«"),
                    0,
                    false)
            };
            // Each press builds a fresh menu; CreateFooterMenu also shows it, so nothing more is
            // needed here except the Mac-only pressed-state tracking.
            menuButton.Pressed +=
                (sender, args) =>
                    {
                        Xwt.Menu menu = CreateFooterMenu(menuButton);
                        // On Mac the button shows an open state until the menu reports Closed, so
                        // the flag is set here and cleared from the Closed handler.
                        if (Platform.IsMac)
                        {
                            menuButton.IsMenuOpen = true;
                            menu.Closed +=
                                (menuSender, menuArgs) =>
                                    {
                                        menuButton.IsMenuOpen = false;
                                    };
                        }
                    };
            footer.PackEnd(
                menuButton);
            return footer;
        }

        /// <summary>
        /// Builds the footer menu with one item that clears the chosen source thought, and shows it
        /// below the given button before returning it.
        /// </summary>
        private Xwt.Menu CreateFooterMenu(
            IconButton menuButton)
        {
            Xwt.Menu menu = DesktopUi.CreateMenu();
            Xwt.MenuItem clearItem = new Xwt.MenuItem();
            clearItem.Label = Strings.Get(
                DecodeText(
                    "\'5fkolllRò¢ÀÐÖîÙãàäÀÊì¡¡£" +
                    "×Ì»É½¢",
                    "ÁÅ¬ªäò"),
                0,
                false);
            // Clearing is offered only while a source thought is set, since otherwise there is
            // nothing to clear.
            clearItem.Sensitive =
                sourceThought != null;

            // Clearing resets the picker label to its placeholder text, closes the search popup,
            // and refreshes the enabled states so the include-children checkbox becomes usable
            // again.
            clearItem.Clicked +=
                (sender, args) =>
                        {
                            sourceThought = null;

                            // The placeholder label is a localized string looked up by a decoded
                            // key.
                            thoughtButton.Label = Strings.Get(
                                DecodeText(
                                    "\u0001%26\u000E\u000FA7\u0014ÐãýìÇÏÚòÙ\u00AD¯£¹«\u008F\u0082\u009A¿jk}wx\u0008~QO\u0001&>#;\u001D\u0018'\u0012îýèþé",
                                    "9Y7DHØj"),
                                0,
                                false);
                            ClosePopup();

                            thoughtButton.Sensitive = includeChildrenCheckBox.
                                State == CheckBoxState.Off;
                            includeChildrenCheckBox.Sensitive = sourceThought == null;
                        };
            menu.Items.
                Add(clearItem);
            // The menu is shown here while it is still being built, so the caller only gets it
            // back to attach a Closed handler.
            WidgetHelper.ShowMenuBelow(menu, menuButton);
            return menu;
        }

        /// <summary>
        /// Keeps promptText in step with the editor so every exit path packs the latest text
        /// without reading the widget.
        /// </summary>
        private void OnPromptTextChanged(
            object sender,
            Ixlerio.Editor.TextChangedEventArgs args)
        {
            promptText = promptEditor.Text;
        }

        /// <summary>
        /// Copies the checkbox state into includeChildren and, when it is turned on, collects the
        /// names of the dialog thought's children into childNames.
        /// </summary>
        private void OnIncludeChildrenClicked(
            object sender, System.EventArgs args)
        {
            includeChildren =
                includeChildrenCheckBox.Active;
            if (includeChildren)
            {
                // Children are listed for the dialog's own thought, not for sourceThought.
                childNames = GetChildNames();
            }
            // Turning include-children on disables the thought picker, and turning it off enables
            // it again.
            thoughtButton.Sensitive =
                includeChildrenCheckBox.State ==
                    CheckBoxState.Off;

            includeChildrenCheckBox.Sensitive =
            sourceThought == null;
        }

        /// <summary>
        /// Snaps the creativity slider to multiples of 5 and refreshes its label from the
        /// creativity field.
        /// </summary>
        private void OnCreativityChanged(
            object sender, System.EventArgs args)
        {
            const int step = 5;
            // Math.Round uses banker's rounding by default, so 37 gives 7.4 and snaps to 35, 37.5
            // gives 7.5 and rounds up to 40, and 42.5 gives 8.5 and rounds down to 40.
            double rounded = System.Math.Round(
                creativitySlider.Value / step) * step;
            // The field is written only when the slider value had to move; setting the value back
            // fires ValueChanged again, and on that nested call it is already a multiple of 5, so
            // the recursion stops.
            if (creativitySlider.Value != rounded)
            {
                creativitySlider.Value = rounded;
                creativity = (float)
                    creativitySlider.Value;
            }
            // The label joins a localized caption, a decoded separator, the creativity value and a
            // decoded suffix.
            creativityLabel.Text = string.Concat(
                Strings.Get(
                    DecodeText(
                        "lFWQ+,|\u0018\t3\u0006\u001A\täâåßúÈÈÆÚ¶\u00A0¿¹\u009A\u008C\u008D\u009F\u0095e'Se{DXZL(<6",
                        "E\u0014H\u0086\rr\u0094¦e~;¾`fÀ"),
                    0,
                    false),
                DecodeText(
                    "\u0095\u0096",
                    "Èí©OÜHE\u0098ÜÐ"),
                $"{creativity}",
                DecodeText(
                    "\u0093",
                    "I\u009FVw\tO\u0017ÛeZ"));
        }

        /// <summary>
        /// Snaps the length slider to multiples of 50 within its 50 to 1000 range and refreshes the
        /// length label.
        /// </summary>
        private void OnLengthChanged(
            object sender, System.EventArgs args)
        {
            const int step =
                50;
            // With banker's rounding, 275 gives 5.5 and snaps to 300, and 325 gives 6.5 and also
            // snaps to 300.
            double rounded = System.Math.Round(
                lengthSlider.Value / step) *
                    step;
            if (lengthSlider.Value != rounded)
            {
                lengthSlider.Value = rounded;
                length = (float)
                    lengthSlider.Value;
            }
            // Unlike the creativity label, this one has no trailing suffix after the value.
            lengthLabel.Text = string.Concat(
                Strings.Get(
                    DecodeText(
                        ";&\u001d>Ùû3Ë",
                        "Ypi\"m°"),
                    0,
                    false),
                DecodeText(
                    "A¢",
                    "öèAZQªüa\u009FQË\u00940"),
                $"{length}");
        }

        /// <summary>
        /// Records the chosen language's display name for the request and stores its culture code
        /// in the preferences for the next time the dialog opens.
        /// </summary>
        private void OnLanguageChanged(
            object sender,
            System.EventArgs args)
        {
            languageName = languageComboBox.SelectedText;
            // The combo lists SupportedCultures without the neutral culture, so the +1 only lines
            // up when the neutral culture is the first entry; for [neutral, a, b], combo index 1
            // maps to b.
            AppState.Preferences.AiLanguage =
                Strings.SupportedCultures[languageComboBox.SelectedIndex + 1];
        }

        /// <summary>
        /// Packs the current fields into a Generate-mode request, remembers it app-wide, raises
        /// Submitted and closes the dialog.
        /// </summary>
        private void OnGenerateClicked(
            object sender,
            System.EventArgs args)
        {
            AiPromptRequest request =
                new AiPromptRequest(
                    promptText,
                    sourceThought,
                    includeChildren,
                    creativity,
                    length,
                    AiPromptMode.Generate,
                    thought,
                    languageName);
            // Stored before Submitted is raised, so handlers can already read it from AppState.
            AppState.LastAiPromptRequest = request;

            Submitted?.
                Invoke(this, request);
            // Must be cleared before Dispose, otherwise Dispose would raise Dismissed as well.
            raiseDismissedOnDispose = false;
            Dispose();
        }

        /// <summary>
        /// Lists the direct children of the dialog's thought and joins their names with a decoded
        /// separator.
        /// </summary>
        private string GetChildNames()
        {
            List<string> names = new List<string>();
            // The two false arguments are passed straight to GetChildThoughts.
            ChildThoughtsResult result =
                brain.GetChildThoughts(
                    thought.Id,
                    false,
                    false);
            // A failed lookup is logged as a warning with the thought Id and the first error, and
            // the loop below still runs on result.Data.
            if (!result.Succeeded())
            {
                logger.Warn(
                    LogText.Format(
                        string.Concat(
                            DecodeText(
                                "Ëá}|\'\"\u0010\u0012{\u0018;@9{Ù´7ÔÔ" +
                                "Õ×VI'*/T\u0006<>@GN^JJ",
                                "Ý\rë\u001D©ï"),
                            $"{thought.Id}",
                            DecodeText(
                                "\u0097\u0094",
                                "ÈËÙ¿/ß³Ñ¹\u0003"),
                            result.Errors.FirstOrDefault())),
                    232);
            }
            foreach (Thought child in result.Data.Thoughts)
            {
                names.Add(child.Name);
            }
            // Returns an empty string when the thought has no children.
            return string.Join(
                DecodeText(
                    "Q¤",
                    "N\u009F o\u0089ì°"),
                names);
        }

        /// <summary>
        /// Hooks keyboard, resize, data-change and disposal handlers; it must run after
        /// BuildLayout, because the widgets it uses are created there.
        /// </summary>
        private void AttachEvents()
        {
            promptEditor.KeyReleased +=
                (sender, args) =>
                    {
                    };
            // Caps the prompt at 1024 characters.
            promptEditor.SetMaxLength(1024);
            // Return or keypad Enter submits straight from the editor with the same field values
            // as the Generate button; unlike that button, this path does not store
            // AppState.LastAiPromptRequest.
            promptEditor.KeyPressed +=
                (sender, args) =>
                    {
                        if (args.Key == Xwt.Key.NumPadEnter ||
                            args.Key == Xwt.Key.Return)
                        {
                            Submitted?.Invoke(
                                this,
                                new AiPromptRequest(
                                    promptText,
                                    sourceThought,
                                    includeChildren,
                                    creativity,
                                    length,
                                    AiPromptMode.Generate,
                                    thought,
                                    languageName));
                            // Cleared before Dispose so closing on Enter does not also report a
                            // dismissal.
                            raiseDismissedOnDispose = false;
                            Dispose();
                        }
                    };
            // Grows the dialog to fit the editor content: the 360 here matches BaseHeight, so an
            // ExtraHeight of 40 makes the window, canvas and outer box all 400 high.
            promptEditor.ContentHeightChanged +=
                (sender,
                    args) =>
                            {
                                Height = 360f + args.ExtraHeight;
                                canvas.
                                    HeightRequest = 360f +
                                        args.ExtraHeight;

                                // The canvas places children at explicit bounds, so outerBox has
                                // to be re-placed at the full new Width by Height or it would keep
                                // the old rectangle.
                                WidgetHelper.
                                    SetChildBounds(
                                        canvas,
                                        outerBox,
                                        new Xwt.Rectangle(0, 0, Width, Height));
                                outerBox
                                    .HeightRequest = 360f + args.ExtraHeight;
                            };
            // Unsubscribed in Dispose; without that the brain would keep the closed dialog alive
            // and keep calling its handler.
            brain.Data.ThoughtsChanged +=
                OnThoughtsChanged;
            Disposed +=
                OnDisposed;
        }

        /// <summary>
        /// Sets the first enabled states; the editor, creativity slider and Generate button are
        /// always enabled here, and the other two follow the shared picker and checkbox rules.
        /// </summary>
        private void UpdateSensitivity()
        {
            promptEditor.Sensitive = true;
            thoughtButton.Sensitive = includeChildrenCheckBox.State ==
                CheckBoxState.Off;
            includeChildrenCheckBox.Sensitive = sourceThought
                == null;
            creativitySlider.Sensitive = true;

            generateButton.Sensitive = true;
        }

        /// <summary>
        /// Lets a caller turn the Dismissed notice back on after a submit path has turned it off.
        /// </summary>
        public void EnableDismissNotification()
        {
            raiseDismissedOnDispose = true;
        }

        /// <summary>
        /// Copies the field values into the widgets; it runs at construction and again after the
        /// dialog's thought changes.
        /// </summary>
        private void LoadValues()
        {
            promptEditor.
                Text =
                    promptText;

            promptEditor.
                MoveCaretToEnd();
            // With a source thought the button shows its name, otherwise a localized placeholder
            // label.
            thoughtButton.
                Label = sourceThought != null ? sourceThought
                    .
                        Name : thoughtButton.Label =
                            Strings.Get(
                                DecodeText(
                                    "I}zNFW\u0019\u007F,\u0018;5\u0014\u000F\u0007\u0002:áå÷ëÁÓÇÚÒ\u0087£°´°\u0081Ã§\u009EwI~vkCU@o*&%06\u0011",
                                    "4âê\u000Bø\u0096!"),
                                0,
                                false);
            // Only sets the checkbox state, so includeChildren itself stays whatever the request
            // or the last click set.
            includeChildrenCheckBox.State = includeChildren ?
                CheckBoxState.On :
                    CheckBoxState.Off;
            // The creativity value is cast to int for this label, whereas the slider handler
            // prints the float as it is.
            creativityLabel.Text = string.Concat(
                Strings.Get(
                    DecodeText(
                        "܏:Éå",
                        "Ëè\u008B\u008C<"),
                    0,
                    false),
                DecodeText(
                    "\u0084å",
                    "¹ôþ\u0011\u001Dë´!ð"),
                $"{(int)creativity}",
                DecodeText(
                    "ò",
                    "£\u0080äö\u0095Ö÷Ñk\u00A0»\u009aèÙ\u0092Þ®¨"));
            creativitySlider.
                Value = creativity;
        }

        /// <summary>
        /// Clears any hovered item on the current host when the dialog goes away, and does nothing
        /// if there is no host.
        /// </summary>
        private void OnDisposed(
            object sender,
            System.EventArgs args)
        {
            if (PlexHost.Current
                != null)
            {
                PlexHost.Current.SetHoveredItem(null);
            }
        }

        /// <summary>
        /// Reacts only to changes of the dialog's own thought: deletion closes the dialog, becoming
        /// forgotten while forgotten thoughts are hidden also closes it, and any other change
        /// refetches the thought and reloads the widgets.
        /// </summary>
        private void OnThoughtsChanged(
            object sender,
            ThoughtsChangedEventArgs args)
        {
            // Takes the first matching entry only, so several entries for the same Id in one batch
            // count as one.
            ThoughtChange change = args.Changes.Thoughts
                .FirstOrDefault(item =>
                    item.ThoughtId == thought.Id);
            // No matching entry means the change concerns other thoughts, and the dialog stays as
            // it is.
            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
            {
                // Dispose runs with raiseDismissedOnDispose still set, so a deleted thought also
                // raises Dismissed.
                if (change.IsDeleted)
                {
                    Dispose();
                    return;
                }
                // The refreshed copy replaces thought, so later requests carry the current data.
                ThoughtForUiResult thoughtForUi =
                       brain.GetThoughtForUi(
                            thought.Id);
                thought = thoughtForUi.Thought;
                // Forgotten thoughts stay usable only while the brain is set to show forgotten
                // thoughts.
                if (thought.ForgottenDateTime.HasValue &&
                    !brain.ShowForgottenThoughts)
                {
                    Dispose();
                    return;
                }
                // LoadValues touches widgets, so it is queued onto the UI thread; it rewrites the
                // editor from promptText, which already holds the user's edits.
                Xwt.Application.Invoke(() => LoadValues(), true);
            }
        }

        /// <summary>
        /// While the language drop-down is open, deactivating the dialog does not close it; the
        /// null check covers calls made before BuildLayout has created the combo box.
        /// </summary>
        public override bool CanCloseOnDeactivate
        {
            get
            {
                return languageComboBox == null || !languageComboBox.IsDropDownOpen;
            }
        }

        /// <summary>
        /// Detaches from brain change events, raises Dismissed unless a submit turned it off, and
        /// then lets the base class dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs before the dismissal check, so every close path unsubscribes.
            brain.Data.ThoughtsChanged -= OnThoughtsChanged;
            // Only the dismissal path clears DesktopUi.ActivePromptDialog; after a submit the
            // reference is left unchanged here.
            if (raiseDismissedOnDispose)
            {
                Dismissed?.
                    Invoke(
                        this,
                        new AiPromptRequest(
                            promptText,
                            sourceThought,
                            includeChildren,
                            creativity,
                            length,
                            AiPromptMode.Generate,
                            thought,
                            languageName));
                // Runs after Dismissed has been raised, so Dismissed handlers still see this
                // dialog as the active one.
                DesktopUi.ActivePromptDialog = null;
            }
            base.Dispose(
                disposing);
        }

        /// <summary>
        /// Creates every widget: a title, the prompt editor, the thought picker, the
        /// include-children checkbox, creativity and length sliders, a language combo and the
        /// Generate button stacked in a padded box on a canvas, plus a help button placed at an
        /// absolute point.
        /// </summary>
        private void BuildLayout()
        {
            // The starting height of 100 is later replaced by 360 plus the editor's extra height
            // once ContentHeightChanged fires.
            Width = 450;
            Height = 100;

            outerBox = new Xwt.VBox()
            {
                Margin = new Xwt.WidgetSpacing(0, 0, 0, 0),
                Spacing = 0
            };
            Xwt.VBox vBoxMain = new Xwt.VBox()
            {
                Margin = new Xwt.WidgetSpacing(20, 20, 20, 20),
                Spacing = Platform.IsMac ? 15 : 13
            };
            StyledLabel label =
                new StyledLabel(
                    Strings.Get(
                        DecodeLabel(
                            "òÔ¥§½¾Î¦\u0087»\u0093pnU|NB\\TH*%?\u001C6\u0007\u0001\u001B\u001C¬Ýÿç÷ÆâÒ×¤",
                            "\u00149Ìœòƒ@ \u008CÃb3äX"),
                        0,
                        false) +
                    DecodeLabel(
                        "ï",
                        "\u0099Éô}\u0019.Ï)]¢*X¶"))
            {
                TextAlignment = Xwt.Alignment.Center
            };
            label.Font = label.Font.WithSize(18).WithWeight(Xwt.Drawing.FontWeight.Medium);
            Xwt.HBox labelBox = new Xwt.HBox();
            labelBox.PackStart(
                label,
                true);
            vBoxMain.PackStart(labelBox);
            // The editor is editable only when the brain reports no edit restriction on the
            // dialog's thought.
            promptEditor =
                new TextEditorWidget(
                    Ixlerio.Editor.EditorKind.PlainText,
                    true,
                    !IsEditRestricted,
                    true);
            promptEditor.Options.WrapMode =
                Ixlerio.WrapMode.Word;
            promptEditor.PlaceholderText =
                Strings.Get(
                    DecodeLabel(
                        "\u0004./93\u0004D0\u00111éùñÜÇÇÕÅß±¥¼´¥\u0081\u008E\u009A\u0092b\"GuQALx\\).\u00025\u0001\u0004\u000B\u001D\u0013ïîôêËÃÕÀ",
                        "Ùò\u009ddîäÏTLäÌ"),
                    0,
                    false);
            promptEditor.TooltipText =
                Strings.Get(
                    DecodeLabel(
                        "ºýîªÜÜÎ¸·÷ÿÏÀÌÓÁÄû¾¥ÏÙ¢ç§" +
                        "°áÝÙïèâíìäÒáÐØ®¿µ¿¶µ\uFFFD Ú\u0095õÙ»£Í··ËµÏ¸äÐÍ¹°­," +
                        "\"·\u008b | （º)~{»Ê~§c&8P~k7=3æ×ÝÞÆÊÃÅ°£¬ã§½²¹õîëÚÿÏÄÊÏ×Ó" +
                        "Þ°ªµêß½µÉÄÎ8<.Ä¹Ì', %?π.,98)öÙÚÞÛÝ§¥flwQÄÕÒ°\u008d°¯¬®Ìá¬¾ºª\u0084\u0087" +
                        "\u008bý¯ð¹àïÆËÍÖÌÏ¬¿É\u008bÃÏÉÏÕÖÊÐæÚãíßÑÒÙÐÙÖÏÙ¥¡§ªúÔÅâãª¾º´¼",
                        "@É\u0098$È\n·ñ\u0008~"),
                    0,
                    false);
            promptEditor.TextChanged +=
                OnPromptTextChanged;
            // The size computed in the constructor is raised to at least 14, so 12 becomes 14
            // while 16 stays 16.
            fontSize = (float)Math.Max(14.0f, fontSize);
            Xwt.Drawing.Font editorFont =
                Xwt.Drawing.Font.
                    FromName(fontName).
                        WithSize(fontSize);
            promptEditor.Font = editorFont;
            vBoxMain.PackStart(
                promptEditor);
            thoughtButton
            = new FlatButton(
                Strings.Get(
                    DecodeLabel(
                        "\u00137\u0004\0\u001C\u001D¯ÉæØòÐÎõÜ®¢¼´¨\u008A\u0085\u009F¼ifbz{\ryTL|)# >\u001A\u001D$\u001F\u0011ðëûî",
                        "°Ò¾±\r÷"),
                    0,
                    false))
            {
                HeightRequest = 30,
                WidthRequest = 200
            };
            thoughtButton.TooltipText =
                Strings.Get(
                    DecodeLabel(
                        "\u000F;8\u000C\u0008\t[=êÄþìúáÈÚÞ°¨¤¾±\u008B¨\u009A\u009Bnfw9M@XpU/<*.)0\u0003\u001D\u000CçïúÁóÌÆÅÑÏ",
                        ";jm8ç\nô¬"),
                    0,
                    false);
            thoughtButton.
                Clicked +=
                    OnThoughtButtonClicked;

            thoughtButtonRow = new Xwt.HBox();
            thoughtButtonRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
            thoughtButtonRow.PackStart(
                thoughtButton,
                false);
            vBoxMain.PackStart(
                thoughtButtonRow,
                false);
            includeChildrenCheckBox = new
                StyledCheckBox(
                    Strings.Get(
                        DecodeLabel(
                            "èÊ0ñáÙ7èÉ¬\u008BÒÚêèÑÉĵ·ÿÚ¨¤²",
                            "kP\u0085cÕ."),
                        0,
                        false));
            includeChildrenCheckBox.TooltipText =
                Strings.Get(
                    DecodeLabel(
                        "\u008F»¸\u008C\u0088\u0089Û½mE}mE`K[Y1+%10\u0008)\u001D\u001Aîæ÷¹ËÖÉðÒ¨¤«¤¸\u008A\u00AD\u009D\u008BBgabx\\_fV/+:<,",
                        "1Õ\u000C¸7u±&²¤"),
                    0,
                    false);
            includeChildrenCheckBox.
                Clicked +=
                    OnIncludeChildrenClicked;
            Xwt.HBox checkBoxRow = new Xwt.HBox();
            // Equal spacers on both sides with expand set to true keep the checkbox centred in its
            // row.
            Xwt.Widget leftSpacer = new Xwt.Label(" "){WidthRequest = 10,};
            Xwt.Widget rightSpacer = new Xwt.Label(" "){WidthRequest = 10,};
            checkBoxRow.PackStart(leftSpacer, true);
            checkBoxRow.PackStart(includeChildrenCheckBox, false);
            checkBoxRow.PackStart(rightSpacer, true);
            vBoxMain.PackStart(checkBoxRow);
            Xwt.VBox creativityBox = new Xwt.VBox()
            {
                Spacing = 5
            };
            creativityLabel =
                new StyledLabel(string.Concat(
                    Strings.Get(
                        DecodeLabel(
                            "SwD@\\]o\t&\u00182\u0010\u000E5\u001CîâüôèÊÅßüÖ§¡»¼Ìª\u0082\u0092\u009FrdbrVP",
                            "\u0099ë¸ØhÅË\u0011tv9"),
                        0,
                        false),
                    DecodeLabel(
                        "\u009F\u008C",
                        "ë\u0083\u0095\u00A0Ð5TWÁ"),
                    $"{creativity}",
                    "?"))
            {
                TextAlignment = Xwt.Alignment.Center,
            };
            creativityLabel.Font = creativityLabel.Font.WithSize(14);
            Xwt.HBox creativityLabelRow = new Xwt.HBox();
            creativityLabelRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
            creativityLabelRow.PackStart(creativityLabel, true);
            creativityBox.PackStart(creativityLabelRow, true);
            // Creativity runs from 0 to 100 and starts at the request's value; the step of 5 is
            // enforced only in OnCreativityChanged.
            creativitySlider =
                new StyledSlider
                {
                    MinimumValue = 0,
                    MaximumValue = 100,
                    Value = creativity,
                    WidthRequest = 200
                };
            creativitySlider.TooltipText =
                Strings.Get(
                    DecodeLabel(
                        "¾kh|xy\u000BmZt.<*\u00118\n\u000E\0\u0018ôîáûØÊËÝ×Øè\u008E¦¾\u0083\u009D\u0099\u0081\u0097rt@tMED^N",
                        "ÎÄÕæPÚe\u0014"),
                    0,
                    false);
            creativitySlider.
                ValueChanged +=
                    OnCreativityChanged;
            Xwt.HBox creativitySliderRow = new Xwt.HBox();
            creativitySliderRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
            creativitySliderRow.PackStart(
                creativitySlider,
                false);
            creativityBox.PackStart(creativitySliderRow, false);
            vBoxMain.PackStart(creativityBox, false);
            Xwt.VBox lengthBox =
                new Xwt.VBox()
                {
                    Spacing = 5
                };
            lengthLabel =
                new StyledLabel(string.Concat(
                    Strings.Get(
                        DecodeLabel(
                            "SwD@\\]o\t&\u00182\u0010\u000E5\u001CîâüôèÊÅßüÖ§¡»¼Ì¾\u009F\u0085\u009AEbauV",
                            "³ïÔ9«\u001e¦u"),
                        0,
                        false),
                    DecodeLabel(
                        "èù",
                        "ïý\u008AZ\u0095w-A"),
                    $"{length}"))
            {
                TextAlignment = Xwt.Alignment.Center,
            };
            lengthLabel.Font = lengthLabel.Font.WithSize(14);
            Xwt.HBox lengthLabelRow =
                new Xwt.HBox();
            lengthLabelRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
            lengthLabelRow.PackStart(lengthLabel, true);
            lengthBox.PackStart(lengthLabelRow, true);
            // Length runs from 50 to 1000 and starts at the request's value; the step of 50 is
            // enforced only in OnLengthChanged.
            lengthSlider =
                new StyledSlider
                {
                    MinimumValue = 50,
                    MaximumValue = 1000,
                    Value = length,
                    WidthRequest = 200
                };
            lengthSlider.TooltipText =
                Strings.Get(
                    DecodeLabel(
                        "ºýîªÜÜÎ¸§²¨°ÝÚÖ¹÷öÓÖÔ񭡶¨½¾§¡³¢¢º³¼ËÆÕƵ飳ùÔä¢µ±@A" +
                        "\"·щ((,,¯§**>(°êµ¾æèåãç¼Ø\u008e\u008e?/-2015\u008aū¯²¿¼ªÒÁ",
                        "»X\u0001Ç+"),
                    0,
                    false);
            lengthSlider.
                ValueChanged +=
                    OnLengthChanged;
            Xwt.HBox lengthSliderRow = new Xwt.HBox();
            lengthSliderRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
            lengthSliderRow.PackStart(
                lengthSlider,
                false);
            lengthBox.PackStart(
                lengthSliderRow,
                false);
            vBoxMain.PackStart(lengthBox, false);
            Xwt.HBox languageRow = new Xwt.HBox()
            {
                HorizontalPlacement = Xwt.WidgetPlacement.Center
            };
            languageComboBox =
                new StyledComboBox();
            languageComboBox.WidthRequest = 200;
            languageComboBox.SelectionChanged +=
                OnLanguageChanged;
            // The combo holds display names in SupportedCultures order minus the neutral culture,
            // which is why indexes are shifted by one between the two lists.
            foreach (string culture in Strings.SupportedCultures.Where(candidate => candidate
                        !=
                    Strings.NeutralCulture))
            {
                languageComboBox.Items.Add(new System.Globalization.CultureInfo(culture).DisplayName);
            }
            // Starts from the AI language preference and falls back to the UI language when none
            // is stored, matched against the supported cultures.
            string selectedCulture =
                CultureHelper.FindBestMatch(
                    AppState.Preferences.AiLanguage == null ?
                        AppState.Preferences.UiLanguage :
                        AppState.Preferences.AiLanguage,
                    Strings.SupportedCultures,
                    DecodeLabel(
                        "WWm\u0012\u001D",
                        "Ù\u00035 w3´5\u009B®\u0085c²A"));
            // The matched culture's index minus one gives the combo position, relying on the
            // neutral culture being the first entry.
            languageComboBox.SelectedIndex =
                Strings.SupportedCultures.IndexOf(selectedCulture) - 1;

            // Set directly because the stored name has to be valid even if the user never touches
            // the combo.
            languageName = new System.Globalization.CultureInfo(selectedCulture).DisplayName;
            languageComboBox.SelectionChanged +=
                OnLanguageChanged;

            languageRow.PackStart(
                languageComboBox);
            vBoxMain.PackStart(
                languageRow,
                false);
            generateButton = new
                FlatButton(
                    Strings.Get(
                        DecodeLabel(
                            "ëÉ\u0004üèƹÀù\u0015\u001dàÔêéïáÜÇ·´¶ÀðÑÜ°âÍñÕÈÈçöÆ²·úÆÕËÕ" +
                            "::<><6,R&4)(&<,ûû\u009d\u008d\u000f",
                            "\u0015Ú±Ýþ4"),
                        0,
                        false))
            {
                HeightRequest = 30,
                WidthRequest = 300
            };
            generateButton.TooltipText =
                Strings.Get(
                    DecodeLabel(
                        "=0ßõìÒïûÙî×ÑÜìÄãóÙòµñúþÿøû¶·°¹¿¶²²üaUçÖèÜâææÎýÂ²¿³¹¤Ô×Ñóüł\u0090\u0080\n\u008a\u008aÆ÷Ü×âÓènoeïú",
                        "¡âºÁ\u0088æ<"),
                    1,
                    false);
            generateButton.Clicked +=
                OnGenerateClicked;
            Xwt.HBox generateRow = new Xwt.HBox();
            generateRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
            generateRow.PackStart(
                generateButton,
                false);
            vBoxMain.PackStart(generateRow, false);
            outerBox.PackStart(vBoxMain, false);

            // The canvas holds outerBox at explicit bounds and lets the help button overlay it at
            // fixed coordinates.
            canvas = new Xwt.Canvas();
            canvas.AddChild(outerBox,
                new Xwt.Rectangle(0, 0, Width, Height));

            FlatButton helpButton =
                new FlatButton(
                    DecodeLabel(
                        "\u001B}i",
                        "þÉñ\u0080"));
            helpButton.TooltipText =
                Strings.Get(
                    DecodeLabel(
                        "îØÙÓ©ªú\u009A\u008B§\u009F\u0083\u009BAhz~PHD^Q+\u0008:;\r\u0007\u0008X5áçâ",
                        ";A\u0085¨¦ayK#"),
                    0,
                    false);
            helpButton.Clicked += OnHelpClicked;
            // Measured from the right edge: with the width of 450 the button sits at x 420 on Mac
            // and 400 elsewhere, 8 from the top.
            double helpButtonX =
                Platform.IsMac ? Width - 30 : Width - 50;
            canvas.AddChild(helpButton, helpButtonX, 8);
            Content =
                canvas;
        }

        /// <summary>
        /// Sends focus to the prompt editor only while it is enabled.
        /// </summary>
        protected override void OnFocusRequested()
        {
            if (promptEditor.Sensitive)
            {
                promptEditor.SetFocus();
            }
        }

        /// <summary>
        /// Centres the dialog over the view: the screen origin of the window plus the view's centre
        /// point, minus half the dialog's size; a window at x 100 with a centre at 600 and a width
        /// of 450 gives x 475.
        /// </summary>
        public void PositionOver(
            DesktopWindow window,
            PlexView view)
        {
            Xwt.Point windowLocation =
                AppState.Geometry.
                    GetScreenLocation(window.NativeWindow);
            double x = windowLocation.X + view.CenterPoint.X + Width / -2;
            double y = windowLocation.Y + view.CenterPoint.Y + Height / -2;
            Location = new Xwt.Point(x, y);
        }

        /// <summary>
        /// Same XOR transform as DecodeText, with the same seed from four key chars and the same
        /// (seed + 7 * i) % 255 mask.
        /// </summary>
        private static string DecodeLabel(
            string text,
            string key)
        {
            char seed = (char)(key[0] +
            key[1] +
                key[2] +
                    key[3]);
            char[] chars =
                text.ToCharArray();
            for (int i = 0;
                i < chars.Length;
                    i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return
                new string(chars);
        }

        /// <summary>
        /// The logger name is itself decoded when the class is first used.
        /// </summary>
        private static readonly
            ILogger logger = LogManager.GetLogger(
            DecodeText(
                    "áÔ¦\u0088£¹¶\u0088Ã°\u009Epaewo\u0008l]o*&%06\u0011+\u0016\u0014äúîâôËÅöÐ¡«¡²",
                        "¡Å¨B¾"));
    }
}
