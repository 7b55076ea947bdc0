/*
 * A popover dialog that gathers search settings and hands them on as a SearchRequestEventArgs:
 * query text, an optional scope thought, a similar-thoughts toggle, a weight, a result count and a
 * language. The constructor copies the previous request into fields, then builds the widgets,
 * wires the handlers, pushes the fields into the widgets and sets sensitivity, in that order,
 * because each step uses widgets made by the step before. Widget handlers write their values back
 * into the same fields. The Start button and the Enter key raise SearchRequested from those fields
 * and dispose the dialog, while any other disposal raises Dismissed with the current values. A
 * repository ThoughtsChanged subscription reloads the dialog or closes it when its current thought
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixlerio;
using Ixlerio.Controls;
using Ixlerio.Events;
using WelreLio.Client;
using WelreLio.Client.Model;
using WelreLio.Client.Results;
using WelreLio.Core;
using WelreLio.Core.Layout;
using WelreLio.Dialogs.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// Keeps every setting in plain fields, so the requests raised from Start, Enter and Dispose
    /// carry identical values. The scope button and the similar toggle exclude each other: the
    /// scope button is enabled only while the toggle is off, and the toggle is enabled only while
    /// no scope thought is set.
    /// </summary>
    public class SearchSettingsDialog : PopoverDialog, CancellableDialog
    {
        /// <summary>
        /// Shared by all instances, and used only when BuildSimilarQuery gets an unsuccessful
        /// result.
        /// </summary>
        private static readonly ILogger logger =
            LogManager.GetLogger(Decode("k.(\u0016)\u0003\0\u001EY:àÿøîÎØ\u0081÷Ô\u0090£½¬\u0087\u008F\u009A²\u0099jn`xTNA[x*+=78", ""));

        private Screen                                        screen;
        private PostingWeights                                postingWeights;
        private ThoughtCreationResult                         creationResult;
        private PickerPopup                                   thoughtPicker;
        private string                                        queryText;
        private Similar                                       brain;
        private string                                        fontName;
        private float                                         fontSize;
        /// <summary>
        /// Base dialog height; the suggestion-resize handler adds extra height to this same 360.
        /// </summary>
        private const int                                     DialogHeight = 360;
        private Thought                                       scopeThought;
        private bool                                          useSimilar;
        private float                                         weight;
        /// <summary>
        /// Held as a float because it is copied to and from a slider value, then stored in the
        /// request as is.
        /// </summary>
        private float                                         resultCount;
        /// <summary>
        /// Filled by BuildSimilarQuery each time the similar toggle is switched on; switching the
        /// toggle off leaves the last value in place.
        /// </summary>
        private string                                        similarQuery;
        private Thought                                       currentThought;
        private string                                        languageName;
        private VBox                                          rootBox;
        private Canvas                                        canvas;
        private HBox                                          scopeBox;
        private AutocompleteTextEditor                        queryEditor;
        private SearchButton                                  scopeButton;
        private WikiButton                                    similarCheck;
        private PopLabel                                      weightLabel;
        private WeightSlider                                  weightSlider;
        private PopLabel                                      countLabel;
        private WeightSlider                                  countSlider;
        private LanguageComboBox                              languageCombo;
        private SearchButton                                  startButton;

        /// <summary>
        /// Asked fresh from brain on every read, so currentThought must already be set. BuildLayout
        /// reads it once to pick a flag for the query editor.
        /// </summary>
        private bool IsIndexedLocally
        {
            get { return brain.IsIndexed(SearchEngineType.Local, currentThought.Id); }
        }

        public event EventHandler<SearchRequestEventArgs> SearchRequested;
        public event EventHandler<SearchRequestEventArgs> Dismissed;


        /// <summary>
        /// Starts true so any close raises Dismissed. The Start and Enter paths clear it just
        /// before Dispose, so a request that was sent is not also reported as dismissed.
        /// ResetCloseNotification sets it back to true.
        /// </summary>
        private bool raiseDismissed = true;

        /// <summary>
        /// Every setting comes from lastRequest, so reopening the dialog restores the previous
        /// search. lastRequest.CurrentThought must be non-null, because the font size and later
        /// lookups read its Id.
        /// </summary>
        public SearchSettingsDialog(Screen targetScreen, PostingWeights weights,
                                    ThoughtCreationResult result, Similar similar,
                                    SearchRequestEventArgs lastRequest) : base(result)
        {
            screen = targetScreen;
            postingWeights = weights;
            creationResult = result;
            brain = similar;
            queryText = lastRequest.Query;
            scopeThought = lastRequest.ScopeThought;
            useSimilar = lastRequest.UseSimilar;
            weight = lastRequest.Weight;
            resultCount = lastRequest.ResultCount;
            currentThought = lastRequest.CurrentThought;
            languageName = lastRequest.Language;
            var settings = similar.Repository.Settings;
            fontName = settings.FontName;
            // The pinned thought gets a 1.2x font. For example, a SearchFontSize of 15 becomes 18
            // when pinned. BuildLayout later raises any size under 14 to 14, so an unpinned 12
            // ends up as 14.
            fontSize = Preferences.Current.SearchFontSize * (currentThought.Id == Preferences.Current.PinnedThoughtId ? 1.2f : 1f);
            // BuildLayout must run first, because the next three calls use the widgets it creates.
            BuildLayout();
            AttachHandlers();
            LoadState();
            UpdateSensitivity();
        }

        private void OnHelpClicked(object sender, EventArgs e)
        {
            HelpCenter.Open(Decode("þéÐÛÁ\u0083ïè¬§½Í\u0083\u009F×7qOgqB",
                                   "\u001D\r¶µw%"),
                            true);
        }

        /// <summary>
        /// Creates a new picker on each click and replaces the thoughtPicker reference. The picker
        /// is anchored at the scope button, with its width forced to 300.
        /// </summary>
        private void OnScopeButtonClicked(object sender, EventArgs e)
        {
            var bounds = App.ScreenHelper.GetWidgetBounds(scopeButton);
            bounds.Width = 300d;
            var picker = new ThoughtPickerPopup(scopeButton, bounds, this, brain, CreatePickerHeader());
            thoughtPicker = picker;
            // When the picker goes away by any route, keyboard focus returns to the query editor.
            thoughtPicker.Disposed += delegate { queryEditor.SetFocus(); };
            picker.ItemChosen += OnThoughtPicked;
            scopeButton.Sensitive = similarCheck.State == CheckBoxState.Off;
            similarCheck.Sensitive = scopeThought == null;
        }

        /// <summary>
        /// Command items are ignored here. When nothing is selected, the picker stays open and only
        /// sensitivity is refreshed.
        /// </summary>
        private void OnThoughtPicked(object sender, PickerEventArgs e)
        {
            if (e.Item is PickerCommandItem) return;

            if (e.SelectionCount > 0)
            {
                if (e.Item.Action == PickerAction.Select)
                {
                    // An open request activates the thought and returns at once. Scope stays
                    // unchanged and the picker stays open.
                    if (e.OpenRequested)
                    {
                        ThoughtCommands.Activate(e.Item.Thought.Id);
                        return;
                    }

                    // Scope is reloaded from brain by id, so the stored Thought comes from the
                    // repository and not from the picker item.
                    scopeThought = brain.GetThought(e.Item.Thought.Id).Thought;
                    scopeButton.Label = scopeThought.Name;
                }

                // Any action other than Select also closes the picker, without changing scope.
                ClosePicker();
            }

            scopeButton.Sensitive = similarCheck.State == CheckBoxState.Off;
            similarCheck.Sensitive = scopeThought == null;
        }

        /// <summary>
        /// Dispose fires the picker's Disposed handler, which puts focus back on the query editor.
        /// It can only run after OnScopeButtonClicked has assigned thoughtPicker.
        /// </summary>
        private void ClosePicker()
        {
            thoughtPicker.Dispose();
        }

        /// <summary>
        /// Builds the strip shown at the top of the picker. Its background follows the platform
        /// theme, and a flat menu button is packed at its right end.
        /// </summary>
        private Widget CreatePickerHeader()
        {
            var header = new HBox {Spacing = 5, MinHeight = 24};
            header.BackgroundColor = Platform.UsesDarkTheme
                                         ? Palette.DarkPanel
                                         : Palette.LightPanel;

            var menuButton = new IconButton(Decode("\u0004?;'\u001E\u0012\u0013ï¦ËóîÏßÝÉî\u008E£´»\u0086\u0099ß»ojctrGhDLK)#z:\u0001\u001D\u0019\u0018\u0010ö¢ãôÆ",
                                                   "ý£@në"), null)
                             {MinWidth = 24, MinHeight = 24, IsFlat = true, TooltipText = Localizer.GetText(Decode("+\u001F\u001Cèäõ·áÎúÝÓ¶\u00AD¹¬\u0098\u0083\u0083\u0091\u0089b~xwqbDUW-.~\u001A1\u0017\t2\u0019õáàøîðÄÝÕ´®¾", ""), 0, false)};

            menuButton.MenuRequested += delegate
                                        {
                                            var menu = CreatePickerMenu(menuButton);

                                            // On Mac, the menu button stays highlighted while its
                                            // menu is open. The Closed handler is attached only
                                            // after CreatePickerMenu has already shown the menu.
                                            if (Platform.IsMac)
                                            {
                                                menuButton.IsHighlighted = true;
                                                menu.Closed += delegate
                                                               {
                                                                   menuButton.IsHighlighted = false;
                                                               };
                                            }
                                        };

            header.PackEnd(menuButton);

            return header;
        }

        /// <summary>
        /// XORs each character with (seed + 7*i) % 255. The seed is the sum of the first four key
        /// characters, cut to 16 bits by the char cast. For example, with a seed of 300 the masks
        /// are 45, 52, 59 and so on. Because XOR is its own inverse, applying the same key twice
        /// returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }


        /// <summary>
        /// Extends the shared thought-command menu with one item that clears the scope. The menu is
        /// shown before it is returned, so the caller can still attach a Closed handler.
        /// </summary>
        private Menu CreatePickerMenu(IconButton menuButton)
        {
            var menu = ThoughtCommands.CreateMenu();

            var clearItem = new MenuItem();
            clearItem.Label = Localizer.GetText(Decode("ó×¤\u00A0¼½Ï©\u0086¢\u0095jytrUoJXX6*&0\u000F\t*\u001C\u001Dïåö¶ÜÊÈÕÉ\u0081¦¾£»\u009D\u0098§\u0092m|w\u007Fj",
                                                         "=\u0002ö\u0081³ú¡"),
                                                  0, false);

            // Clearing is only offered when a scope thought is set.
            clearItem.Sensitive = scopeThought != null;

            // Resets the scope and its button label, closes the picker, then refreshes the
            // toggle's sensitivity, which becomes enabled again now that scope is null.
            clearItem.Clicked += delegate
                                 {
                                     scopeThought = null;
                                     scopeButton.Label = Localizer.GetText(Decode("", "®vÔ¢Ê\u0085"),
                                                                             0,
                                                                             false);
                                     ClosePicker();
                                     scopeButton.Sensitive =
                                         similarCheck.State == CheckBoxState.Off;
                                     similarCheck.Sensitive = scopeThought == null;
                                 };

            menu.Items.Add(clearItem);

            WidgetHelper.ShowMenu(menu, menuButton);

            return menu;
        }


        /// <summary>
        /// Reads the editor's full text rather than the event args, so queryText always mirrors
        /// what the editor shows.
        /// </summary>
        private void OnQueryTextChanged(object sender, EditorTextEventArgs e)
        {
            queryText = queryEditor.Text;
        }

        /// <summary>
        /// The similar-names query is rebuilt each time the toggle is switched on, so it reflects
        /// the thought's neighbours at that moment.
        /// </summary>
        private void OnSimilarClicked(object sender, EventArgs e)
        {
            useSimilar = similarCheck.Active;

            if (useSimilar)
                similarQuery = BuildSimilarQuery();

            scopeButton.Sensitive = similarCheck.State == CheckBoxState.Off;
            similarCheck.Sensitive = scopeThought == null;
        }

        /// <summary>
        /// Snaps the slider to multiples of 5. Math.Round defaults to round-half-to-even: 37 gives
        /// 7.4, which rounds to 7, so 35. 37.5 gives 7.5, which rounds to 8, so 40. 12.5 gives 2.5,
        /// which rounds to 2, so 10.
        /// </summary>
        private void OnWeightChanged(object sender, EventArgs e)
        {
            int step = 5;
            var rounded = Math.Round(weightSlider.Value / step) * step;
            if (weightSlider.Value != rounded)
            {
                weightSlider.Value = rounded;
                weight = (float) weightSlider.Value;
            }

            // The label shows the weight field as a float, whereas LoadState prints it cast to
            // int.
            weightLabel.Text = string.Concat(
                Localizer.GetText(Decode("o[X,(){\u001D\n>\u0019\u0017\náåàÜÇÇÕÅß±¥¼´¥\u0081\u008E\u009A\u0092b\"PhDI[_K-?+",
                                           "ÕJ\u009Dm\u001DÞt}"), 0, false),
                Decode("\u0007d", ""),
                $"{weight}",
                Decode("ñ", "XÕ0v«ÆND"));
        }

        /// <summary>
        /// Snaps to multiples of 50 within the slider's 50–1000 range. For example, 730 / 50 =
        /// 14.6, which rounds to 15, so 750. An exact 775 gives 15.5, which rounds to 16, so 800.
        /// </summary>
        private void OnCountChanged(object sender, EventArgs e)
        {
            int step = 50;
            var rounded = Math.Round(countSlider.Value / step) * step;
            if (countSlider.Value != rounded)
            {
                countSlider.Value = rounded;
                resultCount = (float) countSlider.Value;
            }

            countLabel.Text = string.Concat(
                Localizer.GetText(Decode("", "¿5[0f"), 0, false),
                Decode("\u008A\u0097", ""),
                $"{resultCount}");
        }

        /// <summary>
        /// The combo lists Localizer.Languages without the default language. The +1 offset
        /// therefore maps combo index 0 to Languages[1], which lines up when the default sits at
        /// index 0. The chosen language is also stored session-wide.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            languageName = languageCombo.SelectedText;
            App.Session.SearchLanguage =
                Localizer.Languages[languageCombo.SelectedIndex + 1];
        }

        /// <summary>
        /// Unlike the Enter-key path, this one also stores the request as App.LastSearchRequest.
        /// </summary>
        private void OnStartClicked(object sender, EventArgs e)
        {
            var request = new SearchRequestEventArgs(queryText, scopeThought, useSimilar,
                                                     weight, resultCount, SearchRequestKind.Standard, currentThought,
                                                     languageName);

            App.LastSearchRequest = request;

            SearchRequested?.Invoke(this, request);

            // Must be cleared before Dispose, or Dispose would also raise Dismissed for a search
            // that was started.
            raiseDismissed = false;
            Dispose();
        }


        /// <summary>
        /// Asks brain for thoughts similar to the current one and joins their names with a
        /// separator. For example, names A and B become A, separator, B.
        /// </summary>
        private string BuildSimilarQuery()
        {
            List<string> names = new List<string>();

            var result = brain.FindSimilar(currentThought.Id, false, false);
            // An unsuccessful result is logged with the request path, the thought id and the first
            // error, if there is one.
            if (!result.IsSuccess())
            {
                logger.Error(LogText.Format(string.Concat("/api/note/search/ids/",
                                                          $"{currentThought.Id}",
                                                          Decode("\u0003`", ""),
                                                          result.Errors.FirstOrDefault()),
                                            Array.Empty<object>()),
                             232);
            }

            foreach (var thought in result.Data.Thoughts)
                names.Add(thought.Name);

            return string.Join(Decode("\u0083\u0096", "\u001DÉÍú-7ntÌèË"), names);
        }


        /// <summary>
        /// Focuses the query editor only while it is enabled; UpdateSensitivity always enables it.
        /// </summary>
        protected override void FocusInitialWidget()
        {
            if (queryEditor.Sensitive)
                queryEditor.SetFocus();
        }

        private void AttachHandlers()
        {
            queryEditor.KeyReleased += delegate { };

            // Limits the query to 1024 characters.
            queryEditor.SetMaxLength(1024);

            // Return and keypad Enter both send the same request as Start. This path does not
            // update App.LastSearchRequest.
            queryEditor.KeyPressed += delegate(object sender, KeyEventArgs e)
                                      {
                                          if (e.Key == Key.KeypadEnter
                                              || e.Key == Key.Return)
                                          {
                                              SearchRequested?.Invoke(this,
                                                                      new SearchRequestEventArgs(
                                                                          queryText,
                                                                          scopeThought,
                                                                          useSimilar,
                                                                          weight,
                                                                          resultCount,
                                                                          SearchRequestKind.Standard,
                                                                          currentThought,
                                                                          languageName));
                                              raiseDismissed = false;
                                              Dispose();
                                          }
                                      };
            // Grows the dialog, canvas and root box together by the suggestion list's extra
            // height. For example, ExtraHeight 120 gives 480 for all three, and the root box is
            // re-laid at the new Width and Height.
            queryEditor.SuggestionsResized +=
                delegate(object sender, HeightChangedEventArgs args)
                {
                    Height = 360f + args.ExtraHeight;
                    canvas.HeightRequest = 360f + args.ExtraHeight;
                    WidgetHelper.SetChildBounds(canvas,
                                                rootBox,
                                                new Rectangle(0, 0, Width, Height));
                    rootBox.HeightRequest = (360f + args.ExtraHeight);
                };

            // Removed again in Dispose(bool), so a closed dialog no longer reacts to repository
            // changes.
            brain.Repository.ThoughtsChanged += OnThoughtsChanged;
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Enables the editor, weight slider and start button, and applies the scope/similar
        /// exclusion. The count slider and language combo are left as they are.
        /// </summary>
        private void UpdateSensitivity()
        {
            queryEditor.Sensitive = true;
            scopeButton.Sensitive = similarCheck.State == CheckBoxState.Off;
            similarCheck.Sensitive = scopeThought == null;
            weightSlider.Sensitive = true;
            startButton.Sensitive = true;
        }

        /// <summary>
        /// Re-arms the Dismissed notification after a start path has cleared it.
        /// </summary>
        public void ResetCloseNotification()
        {
            raiseDismissed = true;
        }

        /// <summary>
        /// Copies the fields into the widgets. It runs at construction and again after repository
        /// changes; queryText tracks the editor, so a reload keeps what was typed.
        /// </summary>
        private void LoadState()
        {
            queryEditor.Text = queryText;
            // Selecting all the restored text lets the first keystroke replace the previous query.
            queryEditor.SelectAll();

            var button = scopeButton;
            string label;
            if (scopeThought != null)
            {
                label = scopeThought.Name;
            }
            else
            {
                label = scopeButton.Label = Localizer.GetText(Decode("CgtpLM\u001FyV\u0012%;.\u0005\u0001\u00040\u001BëéáûÕÁÀØù\u00ADª¾¶\u0087É½\u0090\u0088Gd|mE_ZaT,?60+",
                                                                       ""),
                                                                0, false);
            }
            button.Label = label;

            // Only the check state is set here; similarQuery is not rebuilt until the toggle is
            // clicked.
            similarCheck.State = useSimilar ? CheckBoxState.On : CheckBoxState.Off;

            weightLabel.Text = string.Concat(
                Localizer.GetText(Decode("_KH\\XYk\r:\u000E\t\u0007\u001A\u0011\u0015ðÌ÷÷ÅÕÏÁÕ¬¤\u0095±¾\u008A\u0082\u0093Õ@xtykO[]O;",
                                           ""), 0, false),
                Decode("«¸", ""),
                $"{(int) weight}",
                Decode("ø", ""));
            // The slider is set after the label, so both show the restored weight.
            weightSlider.Value = weight;
        }

        /// <summary>
        /// Sends a language-changed notification with null args on every disposal, provided
        /// Preferences.Current exists.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            if (Preferences.Current != null)
                Preferences.Current.NotifyLanguageChanged((LanguageEventArgs) null);
        }

        /// <summary>
        /// Reacts only to changes for the current thought. With no match, FirstOrDefault returns
        /// default(ThoughtChange), and the comparison below skips the handler.
        /// </summary>
        private void OnThoughtsChanged(object sender, ThoughtsChangedEventArgs e)
        {
            var change =
                e.Batch.Thoughts.FirstOrDefault(
                    item => item.ThoughtId == currentThought.Id);

            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
            {
                // A deleted thought closes the dialog. raiseDismissed is still true on this path,
                // so Dismissed fires.
                if (change.IsDeleted)
                {
                    Dispose();

                    return;
                }

                var lookup = brain.GetThought(currentThought.Id);

                currentThought = lookup.Thought;
                // A thought that is now forgotten also closes the dialog, unless brain is set to
                // show forgotten thoughts.
                if (currentThought.ForgottenDateTime.HasValue && !brain.ShowForgotten)
                {
                    Dispose();

                    return;
                }

                // The reload is marshalled onto the UI thread through Xwt, because the repository
                // event may arrive from another thread.
                Xwt.Application.Invoke(() => { LoadState(); }, true);
            }
        }

        /// <summary>
        /// Keeps the popover open while the language dropdown is open, so picking a language does
        /// not auto-close the dialog.
        /// </summary>
        public override bool CanAutoClose =>
            !(languageCombo != null && languageCombo.IsDropDownOpen);


        protected override void Dispose(bool disposing)
        {
            // Unsubscribes first, so a repository change during disposal cannot reload a closing
            // dialog.
            brain.Repository.ThoughtsChanged -= OnThoughtsChanged;
            // Raises Dismissed and clears ThoughtCommands.ActiveDialog only when no search was
            // started.
            if (raiseDismissed)
            {
                Dismissed?.Invoke(this,
                                  new SearchRequestEventArgs(queryText,
                                                             scopeThought,
                                                             useSimilar, weight,
                                                             resultCount, SearchRequestKind.Standard, currentThought, languageName));

                ThoughtCommands.ActiveDialog = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout top to bottom: title, query editor, scope button, similar toggle,
        /// weight, count, language and start. Everything sits inside a 20-pixel margin, on a canvas
        /// that also holds a floating help button. Width and Height are 450 by 100 at this point,
        /// and the canvas child rectangle takes those values.
        /// </summary>
        private void BuildLayout()
        {
            Width = 450;
            Height = 100;

            rootBox = new VBox {Margin = new WidgetSpacing(0, 0, 0, 0), Spacing = 0};
            var content = new VBox {Margin = new WidgetSpacing(20, 20, 20, 20), Spacing = Platform.IsMac ? 15 : 13};

            var title =
                new PopLabel(
                    Localizer.GetText(DecodeLayout("", ""), 0, false) +
                    DecodeLayout("\u008D", "\u0007²b\u009BëQr"))
                    {TextAlignment = Alignment.Center};
            title.Font = title.Font.WithSize(18).WithWeight(FontWeight.Medium);

            var titleRow = new HBox();
            titleRow.PackStart(title, true);
            content.PackStart(titleRow);

            // The fourth-argument flag is the negation of IsIndexedLocally, so it depends on
            // whether the current thought is indexed for local search.
            queryEditor = new AutocompleteTextEditor(SuggestionSource.Thoughts, true, !IsIndexedLocally, true);
            queryEditor.Options.Mapping = MappingKind.FirstOnly;
            queryEditor.PlaceholderText = Localizer.GetText(DecodeLayout("\u0086\u00A0±»±\u0082Â²\u0093LfdrY@BVH <&93 \u0002\u0013\u0015ïà\u00A0ÁóÓÃÒöÞ«¨\u0084·\u0083\u008A\u0095\u009F\u0091jiqivLHC",
                                                                           "^[i\u009F;3"),
                                                              0, false);
            queryEditor.TooltipText = Localizer.GetText(DecodeLayout("EanzrC\u0005sP\u000E(:0\u001B\u0006\u0004\u0014\n\u001EòäûõæÀÑÛÑ¢â\u0087µ\u0091\u0081\u008C¸\u009ChiGuND[_M",
                                                                       "É!]¸þ6¾³Þ7"),
                                                          0, false);

            queryEditor.TextChanged += OnQueryTextChanged;
            // Sets a floor of 14 on the editor font. Larger constructor sizes, including the
            // pinned 1.2x size, pass through unchanged.
            fontSize = (float) Math.Max(14f, fontSize);

            var font = Font.FromName(fontName).WithSize(fontSize);
            queryEditor.Font = font;

            content.PackStart(queryEditor);

            scopeButton = new SearchButton(Localizer.GetText(DecodeLayout("", "\t\u0092Grë.º\u0014¢%¦À"), 0, false)) {HeightRequest = 30, WidthRequest = 200};
            scopeButton.TooltipText = Localizer.GetText(DecodeLayout("òÔ¥§½¾Î¦\u0087»\u0093pnU|NB\\TH*%?\u001C6\u0007\u0001\u001B\u001C¬ÚõãÝÊÂÇß¹¼\u009B¾²\u0091\u008C\u009A\u008DUg`ziM[", ""),
                                                          0, false);
            scopeButton.Clicked += OnScopeButtonClicked;

            scopeBox = new HBox();
            scopeBox.HorizontalPlacement = WidgetPlacement.Center;
            scopeBox.PackStart(scopeButton, false);

            content.PackStart(scopeBox, false);

            similarCheck = new WikiButton(Localizer.GetText(DecodeLayout("t^_)#4t \u0001!\u0019\táÌ÷÷ÅÕÏÁÕ¬¤\u0095±¾\u008A\u0082\u0093ÕVyt[wOAPI''\u00168,&\u0003\u001D\u000Eäðû",
                                                                           "ph\u008DÉOÚ"),
                                                              0, false));

            similarCheck.TooltipText = Localizer.GetText(DecodeLayout("", ""), 0, false);
            similarCheck.Clicked += OnSimilarClicked;

            // Expanding empty labels on both sides keep the toggle centred in its row.
            var similarRow = new HBox();
            Widget leftSpacer = new Label("") {WidthRequest = 10};
            Widget rightSpacer = new Label("") {WidthRequest = 10};

            similarRow.PackStart(leftSpacer, true);
            similarRow.PackStart(similarCheck, false);
            similarRow.PackStart(rightSpacer, true);

            content.PackStart(similarRow);

            var weightBox = new VBox {Spacing = 5};

            weightLabel = new PopLabel(
                string.Concat(
                    Localizer.GetText(DecodeLayout("", ""), 0, false),
                    DecodeLayout("\u0005f", "M}²ÁzÝ\u0096\u000E"), $"{weight}",
                    DecodeLayout("í",
                                 "\tÅ\u0080y÷1Gâ?ÈjýÑ")))
                {TextAlignment = Alignment.Center};

            weightLabel.Font = weightLabel.Font.WithSize(14);

            var weightLabelRow = new HBox();
            weightLabelRow.HorizontalPlacement = WidgetPlacement.Center;

            weightLabelRow.PackStart(weightLabel, true);
            weightBox.PackStart(weightLabelRow, true);

            // The weight runs from 0 to 100 and snaps to steps of 5 in OnWeightChanged.
            weightSlider = new WeightSlider
                           {
                               MinimumValue = 0,
                               MaximumValue = 100,
                               Value = weight,
                               WidthRequest = 200
                           };
            weightSlider.TooltipText = Localizer.GetText(DecodeLayout("ÈúûÍÇÈ\u0098ü\u00AD\u0085½\u00AD\u0085\u00A0\u008B\u009B\u0099vjfpOIj\\]/%6v\u001C\u0014\u0008\u0015\u000FëÿùãçñÃÜÖµ¡¿",
                                                                        "\u0087m¤òßR\u0098\u000BI"),
                                                           0, false);
            weightSlider.ValueChanged += OnWeightChanged;

            var weightSliderRow = new HBox();
            weightSliderRow.HorizontalPlacement = WidgetPlacement.Center;

            weightSliderRow.PackStart(weightSlider, false);
            weightBox.PackStart(weightSliderRow, false);

            content.PackStart(weightBox, false);

            var countBox = new VBox {Spacing = 5};
            countLabel = new PopLabel(
                string.Concat(
                    Localizer.GetText(DecodeLayout("êÜÝ¯¥¶ö\u009E\u008F£\u009B\u008FfMtvzTL@R-'\u0014>?\t\u0003\u0014TÖçýòÞËÞÜÍ", ""),
                                        0, false),
                    DecodeLayout("ÖÓ", "\u0090#\u0014%w®½"), $"{resultCount}"))
                {TextAlignment = Alignment.Center};
            countLabel.Font = countLabel.Font.WithSize(14);

            var countLabelRow = new HBox();
            countLabelRow.HorizontalPlacement = WidgetPlacement.Center;

            countLabelRow.PackStart(countLabel, true);
            countBox.PackStart(countLabelRow, true);

            // The result count runs from 50 to 1000 and snaps to steps of 50 in OnCountChanged.
            countSlider = new WeightSlider()
                          {
                              MinimumValue = 50,
                              MaximumValue = 1000,
                              Value = resultCount,
                              WidthRequest = 200
                          };

            countSlider.TooltipText = Localizer.GetText(DecodeLayout("", ""), 0, false);
            countSlider.ValueChanged += OnCountChanged;

            var countSliderRow = new HBox();
            countSliderRow.HorizontalPlacement = WidgetPlacement.Center;

            countSliderRow.PackStart(countSlider, false);
            countBox.PackStart(countSliderRow, false);

            content.PackStart(countBox, false);

            var languageRow = new HBox {HorizontalPlacement = WidgetPlacement.Center};
            languageCombo = new LanguageComboBox();
            languageCombo.WidthRequest = 200;

            languageCombo.SelectionChanged += OnLanguageChanged;

            foreach (var code in Localizer.Languages.Where(candidate =>
                candidate != Localizer.DefaultLanguage))
            {
                languageCombo.Items.Add(new CultureInfo(code).DisplayName);
            }

            // Starts from the session's search language, falling back to its default language, and
            // picks the best match in Localizer.Languages.
            var language = LanguageMatcher.FindBest(
                App.Session.SearchLanguage == null ? App.Session.DefaultLanguage : App.Session.SearchLanguage,
                Localizer.Languages, DecodeLayout("", ""));
            // Subtracting 1 matches the combo's list, which omits the default language, mirroring
            // the +1 in OnLanguageChanged.
            languageCombo.SelectedIndex = Localizer.Languages.IndexOf(language) - 1;
            languageName = new CultureInfo(language).DisplayName;

            languageCombo.SelectionChanged += OnLanguageChanged;

            languageRow.PackStart(languageCombo);
            content.PackStart(languageRow, false);

            startButton = new SearchButton(Localizer.GetText(DecodeLayout("", ">Þb\u007FÐ8òDþÕÐäK°"),
                                                               0, false))
                          {HeightRequest = 30, WidthRequest = 300};
            startButton.TooltipText = Localizer.GetText(DecodeLayout("", ""), 1, false);
            startButton.Clicked += OnStartClicked;

            var startRow = new HBox();
            startRow.HorizontalPlacement = WidgetPlacement.Center;

            startRow.PackStart(startButton, false);
            content.PackStart(startRow, false);

            rootBox.PackStart(content, false);

            canvas = new Canvas();
            canvas.AddChild(rootBox, new Rectangle(0, 0, Width, Height));

            var helpButton = new SearchButton(DecodeLayout("", "Òßz\u0083p\u000CËZÃªgö×S0â"));
            helpButton.TooltipText = Localizer.GetText(DecodeLayout("¸mj~vG\to\\r,>4\u001F:\u0008\u0008\u0006\u001AöàÿùÚÌÍßÕ¦æ\u0087³±\u0094",
                                                                      "UX\u0093»å1À5"),
                                                         0, false);
            helpButton.Clicked += OnHelpClicked;

            // Pins the help button near the top-right corner: x is 420 on Mac and 400 elsewhere
            // for the 450 width, with y at 8.
            var helpX = Platform.IsMac ? Width - 30 : Width - 50;
            canvas.AddChild(helpButton, helpX, 8);

            Content = canvas;
        }

        /// <summary>
        /// Centres the dialog on the result's screen point, shifted by the weights offset. For
        /// example, origin (800, 500), offset (10, -20) and size 450 by 360 give x = 800 + 10 - 225
        /// = 585 and y = 500 - 20 - 180 = 300.
        /// </summary>
        public void PlaceAt(ThoughtCreationResult result, PostingWeights weights)
        {
            Point origin = App.ScreenHelper.ToScreenPoint(result.Position);
            double x = origin.X + weights.Offset.Horizontal + Width / -2d;
            double y = origin.Y + weights.Offset.Vertical + Height / -2d;
            Location = new Point(x, y);
        }

        /// <summary>
        /// Uses the same transform as Decode: each character is XORed with (seed + 7*i) % 255,
        /// where the seed is the sum of the first four key characters.
        /// </summary>
        private static string DecodeLayout(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
