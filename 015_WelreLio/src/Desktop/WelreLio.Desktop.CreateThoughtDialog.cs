/*
 * Builds a small popup that creates thoughts, types or tags from typed text and links them to a
 * start thought. The constructor builds the widgets, wires events and configures the entry. It
 * then applies theme or type colors and, for a child of a type or tag thought, preselects that
 * type or tag. Picks from the type and tag pickers update selectedTypeId and selectedTags, which
 * Commit later applies to the thoughts it links or creates. Commit runs from Dispose, so closing
 * the popup, including by Escape, is what performs the creation, and CreatedThoughts is filled
 * before DialogClosed is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Client;
using WelreLio.Client.Search;
using WelreLio.Graphics;
using WelreLio.Sys.Logging;
using WelreLio.Desktop.Controls;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Width, height and the options row are recomputed as the entry grows or the options are
    /// toggled. Only one of the two picker popups is open at a time, because each Show method
    /// closes both first.
    /// </summary>
    public class CreateThoughtDialog : PopupDialog, CancellableDialog
    {
        /// <summary>
        /// Logger obtained with an empty name; used for warnings when a create or tag call fails.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger("");
        /// <summary>
        /// Height of the bottom row that holds the options link; also used, negated, as
        /// AnchorOffsetY.
        /// </summary>
        private const int LinkRowHeight = 18;
        /// <summary>
        /// Floor for the measured entry height in UpdateHeight, so a height of 0 before the first
        /// HeightChanged still gives a usable popup.
        /// </summary>
        private const int MinEntryHeight = 20;
        /// <summary>
        /// Extra height added when the options row is shown, and the offset of the match list below
        /// that row.
        /// </summary>
        private const int OptionsRowHeight = 24;
        /// <summary>
        /// Delay in milliseconds before placeholder text is written to the entry.
        /// </summary>
        private const int FocusDelayMs = 50;
        /// <summary>
        /// Platform paddings: 14, 6 and 0 on macOS, and 12, 4 and 10 elsewhere.
        /// </summary>
        private static readonly int BottomPadding = OS.IsMac ? 14 : 12;
        private static readonly int MatchListMargin = OS.IsMac ? 6 : 4;
        private static readonly double ButtonMargin = OS.IsMac ? 0 : 10;

        #region Internal

        /// <summary>
        /// Raised from Dispose after Commit, so handlers can read CreatedThoughts.
        /// </summary>
        public EventHandler DialogClosed;
        /// <summary>
        /// Null means no type. It is set only through SetType, which also sets the type button's
        /// label and the type colors.
        /// </summary>
        private Guid? selectedTypeId;
        private MainWindow mainWindow;
        /// <summary>
        /// Thought that links, types and tags attach to; Commit checks it against Guid.Empty before
        /// activating a new type.
        /// </summary>
        private Guid startThoughtId;
        private ThoughtRelation relation;
        /// <summary>
        /// Set only by the list constructor, after the chained constructor finishes. Null or a
        /// single entry means Commit works on startThoughtId alone.
        /// </summary>
        private List<Guid> thoughtIds;
        private ArgbColor defaultTextColor;
        private ArgbColor defaultBackgroundColor;
        /// <summary>
        /// These are non-null only while a type is selected, and then they override the theme
        /// defaults in ApplyColors.
        /// </summary>
        private ArgbColor? typeTextColor;
        private ArgbColor? typeBackgroundColor;
        private Button typeButton;
        private Button tagsButton;
        private TagPickerPopup tagPicker;
        private TypePickerPopup typePicker;
        private HBox optionsBox;
        /// <summary>
        /// Backing field of ShowOptions; read from preferences in the constructor and written back
        /// in Dispose.
        /// </summary>
        private bool showOptions;
        /// <summary>
        /// Last height reported by Entry.HeightChanged; UpdateHeight raises it to at least
        /// MinEntryHeight.
        /// </summary>
        private float entryHeight;
        private HBox linkBox;

        /// <summary>
        /// Reads mainWindow, so the constructor assigns that field before anything uses Controller.
        /// </summary>
        private BrainController Controller => mainWindow.Controller;

        public bool Cancelled { get; set; }

        public List<Thought> CreatedThoughts { get; private set; }

        /// <summary>
        /// Chooses the commit path: Normal creates and links thoughts, while Type and Tag create a
        /// single type or tag.
        /// </summary>
        private ThoughtKind kind = ThoughtKind.Normal;

        /// <summary>
        /// Default label for the type button, restored when the type is cleared.
        /// </summary>
        private string typeButtonText = Localizer.GetText(
            Decode("]IFBZ[m\u001E97*\u0001\u0005\0+ðæàòìÑÅÖÉï\u009C¶¦¸", ")´û?0/\u00AD"), 0, false);

        /// <summary>
        /// Default label for the tags button, shown when no tag is selected and used as the suffix
        /// of the count label.
        /// </summary>
        private string tagsButtonText = Localizer.GetText(
            Decode("öÐ¡«¡²ò·\u0082\u009E\u008DgozEnLZTJK/('u6\u0008\u0017\u0004", "qäDýáªåù"), 0, false);

        /// <summary>
        /// Added to the picker's top edge when placing it under its button: 6 on macOS, 0
        /// elsewhere.
        /// </summary>
        private int popupTopOffset = OS.IsMac ? 6 : 0;

        /// <summary>
        /// Tags applied to each thought Commit links or creates. They are stored as Thought
        /// objects, and Commit passes tag.Name to AddTag.
        /// </summary>
        private List<Thought> selectedTags = new List<Thought>();

        /// <summary>
        /// Reference font size for scaling the popup width in BuildLayout.
        /// </summary>
        private float baseFontSize = 16;

        /// <summary>
        /// Lowest font size the entry uses, whatever size the theme asks for.
        /// </summary>
        private float minFontSize = 14;

        /// <summary>
        /// Toggles ShowOptions when clicked; UpdateOptionsVisibility replaces its markup.
        /// </summary>
        private TextLinkButton optionsLink =
            new TextLinkButton(DecodeUi("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\u0012\"*\u0011\u0003\u001D\t¯ÉýäòÓïÝÎ®é¾»»", "ö\u009B¼X\u007F2"),
                ButtonStyle.AlwaysBorderless);

        #endregion

        #region public API

        /// <summary>
        /// Initializes a new instance of the
        /// CreateThoughtDialog class.
        /// </summary>
        /// <param name="mainWindow">Main window
        /// of the application.</param>
        /// <param name="startThoughtId">ID of the thought the new thoughts are linked to.</param>
        /// <param name="relation">How the new thoughts are linked to the start thought.</param>
        /// <param name="kind">What kind of thought is created.</param>
        public CreateThoughtDialog(MainWindow mainWindow, Guid startThoughtId, ThoughtRelation relation,
            ThoughtKind kind) : base(mainWindow)
        {
            // Fields are set before BuildLayout because it reads mainWindow and kind, and
            // ConfigureEntry reads startThoughtId.
            this.mainWindow = mainWindow;
            this.startThoughtId = startThoughtId;
            this.relation = relation;
            this.kind = kind;
            showOptions = App.Preferences.ShowQuickCreateOptions;

            // Order matters: BuildLayout creates Entry and both buttons, which WireEvents and
            // ConfigureEntry then use.
            BuildLayout();
            WireEvents();
            ConfigureEntry();

            CreatedThoughts = new List<Thought>();

            // Defaults come from the theme's thought style, and ApplyColors falls back to them
            // while no type is picked.
            var theme = Controller.Data.Theme;
            defaultTextColor = theme.ThoughtStyle.TextColor;
            defaultBackgroundColor = theme.ThoughtStyle.FillColor;
            ApplyColors();

            // A child of a type thought gets that type fixed and the type button disabled. A child
            // of a tag thought starts with that tag selected. Other relations start with no type
            // and no tags.
            if (relation == ThoughtRelation.Child)
            {
                var startThought = mainWindow.Controller.GetNode(startThoughtId).Thought;
                if (startThought.Kind == ThoughtKind.Type)
                {
                    SetType(startThoughtId);
                    typeButton.Sensitive = false;
                    // The early return skips the tag check, which cannot match once Kind is Type.
                    return;
                }

                if (startThought.Kind == ThoughtKind.Tag)
                {
                    SelectTag(startThoughtId);
                }
            }
        }

        /// <summary>
        /// The list needs at least one ID, because its first element becomes startThoughtId. The
        /// whole list is kept for bulk type or tag assignment in Commit.
        /// </summary>
        public CreateThoughtDialog(MainWindow mainWindow, List<Guid> thoughtIds, ThoughtRelation relation,
            ThoughtKind kind) : this(mainWindow, thoughtIds[0], relation, kind)
        {
            // Assigned after the chained constructor has run, so thoughtIds is still null while
            // that constructor runs.
            this.thoughtIds = thoughtIds;
        }

        public ThoughtRelation Relation => relation;

        public ThoughtKind Kind => kind;

        public ThoughtEntry Entry { get; private set; }

        /// <summary>
        /// Setting the same value does nothing. A change re-lays out the options row, height, link
        /// text and placeholder.
        /// </summary>
        public bool ShowOptions
        {
            get { return showOptions; }
            set
            {
                if (showOptions == value)
                {
                    return;
                }

                showOptions = value;
                UpdateOptionsVisibility();
            }
        }

        #endregion

        #region private Methods

        /// <summary>
        /// If we need to force a size, here's where we take into account the
        /// other buttons.
        /// </summary>
        private double ButtonWidth
        {
            // Half the popup width, minus 14 off macOS: a width of 320 gives 160 on macOS and 146
            // elsewhere. This is also the threshold for shortening the tags label.
            get
            {
                if (OS.IsMac)
                {
                    return Width / 2;
                }

                return Width / 2 - 14;
            }
        }

        /// <summary>
        /// The options row and the link row apply only to the Normal kind.
        /// </summary>
        private bool IsNormalKind => kind == ThoughtKind.Normal;

        /// <summary>
        /// The key is the sum of the seed's first four character codes, and character i is XORed
        /// with (key + 7·i) mod 255. For a key of 100, character 2 is XORed with 114. The seed
        /// needs at least four characters or indexing throws, and the output has the input's
        /// length.
        /// </summary>
        private static string Decode(string encoded, string seed)
        {
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var toDecrypt = encoded.ToCharArray();
            for (var i = 0; i < toDecrypt.Length; i++)
            {
                toDecrypt[i] = (char)(toDecrypt[i] ^ ((key + i * 7) % 255));
            }

            return new string(toDecrypt);
        }

        /// <summary>
        /// Same computation as Decode; used for strings shown in widgets.
        /// </summary>
        private static string DecodeUi(string encoded, string seed)
        {
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var toDecrypt = encoded.ToCharArray();
            for (var i = 0; i < toDecrypt.Length; i++)
            {
                toDecrypt[i] = (char)(toDecrypt[i] ^ ((key + i * 7) % 255));
            }

            return new string(toDecrypt);
        }

        /// <summary>
        /// Both buttons' click handlers are wired first; the text handler then rewrites the entry
        /// text whenever it changes.
        /// </summary>
        private void WireEvents()
        {
            WireTagsButton();
            WireTypeButton();
            Entry.TextChanged += (sender, e) =>
            {
                // When the text contains the decoded character, it is split on newlines, and each
                // line is trimmed and rejoined with the decoded separator. For example, three
                // lines give three trimmed pieces with two separators between them.
                if (Entry.Text.Contains(Decode("Z", "\u0088\u0084Ît\u00A0z-fû")))
                {
                    var split = Entry.Text.Split('\n');
                    var builder = new StringBuilder();
                    int count = 0;
                    foreach (var lineValue in split)
                    {
                        if (count > 0)
                            builder.Append(Decode("Ç$", "u\u0093B±\u009DT"));
                        builder.Append(lineValue.Trim());
                        count++;
                    }
                    Entry.Text = builder.ToString();
                }

                // A second decoded character, if present, is removed from the whole text.
                if (Entry.Text.Contains(Decode("D", "¤í¤öâ")))
                {
                    Entry.Text = Entry.Text.Replace(Decode("\u001C", "§7\u008B¦Û6±óTç-+8¢"), "");
                }
            };
        }

        private void WireTypeButton()
        {
            // A click while the type picker is already open is ignored, so a second popup is not
            // stacked on it.
            typeButton.Clicked += (sender, e) =>
            {
                if (typePicker != null && typePicker.IsOpen)
                {
                    return;
                }

                ShowTypePicker();
            };
        }

        /// <summary>
        /// Closes any open picker first, then opens a 300-wide type picker under the type button
        /// with selectedTypeId preselected.
        /// </summary>
        public void ShowTypePicker()
        {
            ClosePickers();

            var bounds = ScreenHelper.GetScreenBounds(typeButton);
            bounds.Width = 300;
            bounds.Top += popupTopOffset;

            typePicker = new TypePickerPopup(Content, bounds, typeButton.ParentWindow, Controller, selectedTypeId,
                true, true,
                Localizer.GetText(Decode("\u007F+(<89K8\u001B\u0015ôïçâÍÖÄÂÜ²³§°¯Í«\u0082\u008Bi``AeSO", "·Ò×8àß²i|"), 0, false));
            // Only picks with at least one item are handled. If the entry has focus, focus moves
            // to the type button first and returns to the entry only when HandleTypePicked reports
            // the picker closed.
            typePicker.Picked += (sender, e) =>
            {
                if (e.Count > 0)
                {
                    if (Entry.HasFocus)
                    {
                        typeButton.SetFocus();
                    }

                    if (HandleTypePicked(typePicker, e.Item))
                    {
                        Entry.SetFocus();
                    }
                }
            };
            // Closing the picker by other means also disposes it, so ClosePickers then sees
            // IsDisposed.
            typePicker.CloseAction = () => { typePicker.Dispose(); };
        }

        public static CreateResult CreateTypeFromText(BrainController controller, Guid parentId, string name)
        {
            // Input that is blank or only whitespace fails with a one-message result. Otherwise
            // the trimmed name goes to CreateType with the MatchExisting preference.
            var param = name.Trim();
            if (param.Length == 0)
            {
                // error
                return OperationResult<CreateResult>.Fail(new[]
                {
                    Decode("dPUZf.55\u000C\u0006\u0004W\u001Cà¬ö÷ÑÜÖ\u0098", "\u0086\u0003«ô+ÏoYòÑ")
                });
            }

            return controller.CreateType(parentId, param, App.Preferences.MatchExisting);
        }

        private bool HandleTypePicked(PickerPopup picker, PickerItem item)
        {
            // Returns whether the picker was closed. Select sets the picked type, CreateNew builds
            // a type from the search text, and Clear removes the type; colors are reapplied in
            // every case.
            var close = true;
            if (item.Action == PickerAction.Select)
            {
                SetType(item.Thought.Id);
            }
            else if (item.Action == PickerAction.CreateNew)
            {
                // A blank search cannot create a type: the picker stays open with an error and
                // false is returned.
                if (picker.SearchText.Trim().Length == 0)
                {
                    close = false;
                    picker.ShowError(Localizer.GetText(Decode(",\r\u001C\u0005\u001Cãî¼ÜÎÓËÇý\u008D«¼½", "ÑJ\u0080Ä"), 0, false), true);
                }
                else
                {
                    // Guid.Empty is passed as the parent. A failure is only logged, and the picker
                    // still closes with the previous type kept.
                    var result = CreateTypeFromText(Controller, Guid.Empty, picker.SearchText);
                    if (result.IsSuccess())
                    {
                        SetType(result.Id);
                    }
                    else
                    {
                        Log.Warn(LogFormat.Format(Decode("", "\u000F¯¾Â®\u0085ª8"), picker.SearchText));
                    }
                }
            }
            else if (item.Action == PickerAction.Clear)
            {
                SetType(null);
            }

            ApplyColors();
            if (close && picker != null)
            {
                picker.Dispose();
            }

            return close;
        }

        private void SetType(Guid? typeId)
        {
            // Single throws unless exactly one type has this ID, so typeId must name an existing
            // type. Null restores the default label and clears both type colors. This method only
            // stores the colors; ApplyColors puts them on the entry.
            selectedTypeId = typeId;
            if (selectedTypeId.HasValue)
            {
                var type = Controller.GetTypes().GetAll().Single(t => t.Id == selectedTypeId);
                typeButton.Label = type.Name;
                typeBackgroundColor = type.BackgroundColor;
                typeTextColor = type.ForegroundColor;
                return;
            }

            typeButton.Label = typeButtonText;
            typeTextColor = null;
            typeBackgroundColor = null;
        }

        private void WireTagsButton()
        {
            tagsButton.Clicked += (sender, e) =>
            {
                // A click while the tag picker is already open is ignored.
                if (tagPicker != null && tagPicker.IsOpen)
                {
                    return;
                }

                ShowTagPicker();
            };
        }

        /// <summary>
        /// Hides and disposes whichever picker is still live. Disposed pickers are skipped, so a
        /// repeat call leaves them alone.
        /// </summary>
        private void ClosePickers()
        {
            if (tagPicker != null && !tagPicker.IsDisposed)
            {
                tagPicker.Hide();
                tagPicker.Dispose();
            }

            if (typePicker != null && !typePicker.IsDisposed)
            {
                typePicker.Hide();
                typePicker.Dispose();
            }
        }

        public void ShowTagPicker()
        {
            // Uses the same placement as the type picker. The current tag IDs are passed so that
            // already selected tags show as selected.
            ClosePickers();

            var bounds = ScreenHelper.GetScreenBounds(tagsButton);
            bounds.Width = 300;
            bounds.Top += popupTopOffset;

            tagPicker = new TagPickerPopup(Content, bounds, tagsButton.ParentWindow, Controller, GetTagIds(),
                true, true, Localizer.GetText("", 0, false));
            tagPicker.Picked += (sender, e) =>
            {
                if (e.Count > 0)
                {
                    // In a Child dialog the start tag cannot be deselected: its item is marked
                    // selected again and the pick is ignored.
                    if (e.Item.Thought.Id == startThoughtId && relation == ThoughtRelation.Child)
                    {
                        e.Item.IsSelected = true;
                        return;
                    }

                    HandleTagPicked(tagPicker, e.Item);
                }
            };
            tagPicker.CloseAction = () => { tagPicker.Dispose(); };
        }

        // Usually called with a set of tag names typed into the tag picker
        public static void AddTags(BrainController controller, Guid thoughtId, string tagNames,
            Action<Guid> onTagAdded)
        {
            // Trims the input, removes one decoded character and splits on ';'. Each non-empty
            // trimmed fragment becomes a tag of thoughtId, using MatchExisting. Fragments "x", "
            // y" and "" add tags x and y and skip the empty one. onTagAdded gets each new ID on
            // success; the warning branch runs on failure and also when onTagAdded is null.
            var param = tagNames.Trim();
            if (param.Length > 0)
            {
                param = param.Trim();
                param = param.Replace(Decode("Ü", "Í.\u001D×"), "");
                foreach (var idFragment in param.Split(';'))
                {
                    var id = idFragment.Trim();
                    if (id.Length > 0)
                    {
                        var result = controller.AddTag(thoughtId, id, App.Preferences.MatchExisting);
                        if (result.IsSuccess() && onTagAdded != null)
                        {
                            onTagAdded(result.Id);
                        }
                        else
                        {
                            Log.Warn(LogFormat.Format(Decode("üûþñù\u00adþ\u009b\u009d\u009e\u0085ä", "Z-W{Ñ)\u0090\u00A0"), id));
                        }
                    }
                }
            }
        }

        private void HandleTagPicked(PickerPopup picker, PickerItem item)
        {
            // Select adds or removes the tag according to the item's new IsSelected state, then
            // refreshes the button label.
            if (item.Action == PickerAction.Select)
            {
                if (item.IsSelected)
                {
                    SelectTag(item.Thought.Id);
                }
                else
                {
                    DeselectTag(item.Thought.Id);
                }

                UpdateTagsButton();
                return;
            }

            if (item.Action == PickerAction.CreateNew)
            {
                // A blank search shows an error and leaves the picker open.
                if (picker.SearchText.Trim().Length == 0)
                {
                    picker.ShowError(Localizer.GetText(Decode("", "Þê]gSôÉ\u001D\u0080Pá"), 0, false), true);
                    return;
                }

                // Typed names are added with Guid.Empty as the thought, and each tag returned is
                // selected. The picker is then disposed and reopened, so it lists the new tags as
                // selected.
                AddTags(Controller, Guid.Empty, picker.SearchText, tagId => { SelectTag(tagId); });
                UpdateTagsButton();
                if (picker != null)
                {
                    picker.Dispose();
                    ShowTagPicker();
                }
            }
        }

        private void SelectTag(Guid tagId)
        {
            // Single throws unless the tag ID exists exactly once. Each call appends to
            // selectedTags and refreshes the label.
            var tag = Controller.GetTags().GetAll().Single(t => t.Id == tagId);
            selectedTags.Add(tag);
            UpdateTagsButton();
        }

        private void DeselectTag(Guid tagId)
        {
            // Looks the tag up again, removes it from selectedTags through List.Remove, and
            // refreshes the label.
            var tag = Controller.GetTags().GetAll().Single(t => t.Id == tagId);
            selectedTags.Remove(tag);
            UpdateTagsButton();
        }

        private void UpdateTagsButton()
        {
            // Selected tag names are joined with a separator, and the default text is used when
            // none are selected. If the preferred width exceeds ButtonWidth, the label becomes the
            // count plus the default text; three tags give "3", the separator and tagsButtonText.
            var labels = GetTagLabels();
            var combine = string.Join(Decode("ÚÝ", "á1ª9\u001C'ÕEÞ~¥"), labels);
            if (combine == "")
                combine = tagsButtonText;

            tagsButton.Label = combine;
            if (tagsButton.Surface.GetPreferredSize(false).Width > ButtonWidth)
            {
                tagsButton.Label = labels.Count + Decode("%", "[ûLa\"«Bn\u0081") + tagsButtonText;
            }
        }

        private List<string> GetTagLabels()
        {
            // Names are read from the controller by ID each time, so a renamed tag shows its
            // current display name.
            var labels = new List<string>();
            foreach (var tag in selectedTags)
            {
                labels.Add(Controller.GetTags().GetById(tag.Id).DisplayName);
            }

            return labels;
        }

        private List<Guid> GetTagIds()
        {
            // IDs in selection order; passed to the tag picker so those tags appear selected.
            var ids = new List<Guid>();
            foreach (var tag in selectedTags)
            {
                ids.Add(tag.Id);
            }

            return ids;
        }

        private void ConfigureEntry()
        {
            // Suggestions come from types for the Type kind, from tags for the Tag kind, and from
            // thoughts otherwise. The start thought is the search context.
            Entry.ContextThoughtId = startThoughtId;

            if (kind == ThoughtKind.Type)
                Entry.SearchFilter = EntrySearchFilter.Types;
            else if (kind == ThoughtKind.Tag)
                Entry.SearchFilter = EntrySearchFilter.Tags;
            else
                Entry.SearchFilter = EntrySearchFilter.Thoughts;

            // Escape disposes the popup, and Dispose runs Commit, so the entry's content is still
            // committed.
            Entry.EscapePressed += (sender, e) =>
            {
                Dispose();
            };

            // Caps input at 1024 characters.
            Entry.SetMaxLength(1024);

            // Initial labels; a SetType or SelectTag call later in the constructor overrides them.
            typeButton.Label = typeButtonText;
            tagsButton.Label = tagsButtonText;
        }

        /// <summary>
        /// Empties the text and suggestion matches; the selected type and tags stay.
        /// </summary>
        public void ClearEntry()
        {
            Entry.Text = "";
            Entry.ClearMatches();
        }

        /// <summary>
        /// Performs the actual creation; called from Dispose.
        /// </summary>
        private void Commit()
        {
            List<SearchMatch> highlightedThoughts;
            string newThoughtText;
            // Returns the suggestions the user highlighted, and gives back through newThoughtText
            // the remaining text still to be created.
            highlightedThoughts = Entry.GetHighlightedMatches(out newThoughtText);

            // With nothing typed and nothing highlighted, nothing changes.
            if (Entry.Text.Trim().Length == 0 && highlightedThoughts.Count == 0)
            {
                return;
            }

            if (kind == ThoughtKind.Normal)
            {
                // Each highlighted thought is linked to the start thought with the dialog's
                // relation and gets the selected tags by name. With Control held at commit time,
                // it becomes the start thought's primary parent for Parent, or takes the start
                // thought as its primary parent for Child. Linked thoughts are not added to
                // CreatedThoughts.
                if (highlightedThoughts.Count > 0)
                {
                    foreach (var thought in highlightedThoughts)
                    {
                        Controller.CreateLink(startThoughtId, thought.ThoughtId, relation);
                        if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
                        {
                            if (relation == ThoughtRelation.Parent)
                            {
                                Controller.SetPrimaryParent(startThoughtId, thought.ThoughtId);
                            }
                            else if (relation == ThoughtRelation.Child)
                            {
                                // just doing a selection and control is pressed
                                Controller.SetPrimaryParent(thought.ThoughtId, startThoughtId);
                            }
                        }

                        if (selectedTags.Count > 0)
                        {
                            foreach (var tag in selectedTags)
                            {
                                Controller.AddTag(thought.ThoughtId, tag.Name, App.Preferences.MatchExisting);
                            }
                        }
                    }
                }

                // The remaining text creates new thoughts of the selected type. onlyNewValues is
                // true for Jump links or when the AlwaysCreateNew preference is on.
                if (newThoughtText.Trim().Length > 0)
                {
                    var onlyNewValues = relation == ThoughtRelation.Jump || App.Preferences.AlwaysCreateNew;
                    var result = Controller.CreateThoughts(startThoughtId, relation, newThoughtText,
                        ThoughtKind.Normal, selectedTypeId, App.Preferences.MatchExisting, true, onlyNewValues);

                    // If the result has errors, nothing is tracked or tagged and CreatedThoughts
                    // gets nothing from this text.
                    if (!result.HasErrors())
                    {
                        foreach (var newThought in result.Thoughts)
                        {
                            Controller.TrackNewThought(newThought.Id);

                            if (selectedTags.Count > 0)
                            {
                                foreach (var tag in selectedTags)
                                {
                                    Controller.AddTag(newThought.Id, tag.Name, App.Preferences.MatchExisting);
                                }
                            }

                            // The primary parent is set only when exactly one thought was created,
                            // Control is held and the relation is Parent. With two or more
                            // thoughts, no primary parent changes.
                            if (result.Thoughts.Count == 1
                                && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)
                                && relation == ThoughtRelation.Parent)
                            {
                                // just adding and control is pressed
                                Controller.SetPrimaryParent(startThoughtId, newThought.Id);
                            }

                            CreatedThoughts.Add(newThought);
                        }
                    }
                }
            }
            else if (kind == ThoughtKind.Type)
            {
                CreateResult created;
                // With more than one ID the type is set on all of them; otherwise it is created
                // for startThoughtId.
                if (thoughtIds != null && thoughtIds.Count > 1)
                {
                    created = Controller.SetTypeOnThoughts(thoughtIds, Entry.Text.Trim(),
                        App.Preferences.MatchExisting);
                }
                else
                {
                    created = Controller.CreateType(startThoughtId, Entry.Text.Trim(),
                        App.Preferences.MatchExisting);
                }

                // On failure only the first error is logged and CreatedThoughts stays unchanged.
                if (!created.IsSuccess())
                {
                    // error
                    Log.Warn(LogFormat.Format(
                        Decode("ÔêíÉß\u0094È§½¤¾°\u0082Ì\u0087\u0092m|w\u007Fj\u0005XJJ$ro", "ÏPè\u0088") + created.Errors[0]));
                    return;
                }

                var typeCreated = Controller.GetNode(created.Id).Thought;
                CreatedThoughts.Add(typeCreated);

                // The new type is activated only when there is a start thought.
                if (startThoughtId != Guid.Empty)
                {
                    Controller.ActivateThought(created.Id, true, null);
                    return;
                }
            }
            else if (kind == ThoughtKind.Tag)
            {
                CreateResult created;
                // With more than one ID the tag is added to all of them; otherwise to
                // startThoughtId alone.
                if (thoughtIds != null && thoughtIds.Count > 1)
                {
                    // Create on each node
                    created = Controller.AddTagToThoughts(thoughtIds, Entry.Text.Trim(),
                        App.Preferences.MatchExisting);
                }
                else
                {
                    created = Controller.AddTag(startThoughtId, Entry.Text.Trim(),
                        App.Preferences.MatchExisting);
                }

                // On failure only the first error is logged and CreatedThoughts stays unchanged.
                if (!created.IsSuccess())
                {
                    // error
                    Log.Warn(LogFormat.Format(
                        Decode("G{bxl\u0005_VN5!!1}\u0010\u0003\u001D\u000CçïúµèÂÍ\u008B\u0098", "â$\u0011éõ\u0010à") + created.Errors[0]));
                    return;
                }

                var tagCreated = Controller.GetNode(created.Id).Thought;
                CreatedThoughts.Add(tagCreated);
            }
        }

        private void ApplyColors()
        {
            // Type colors win when a type is selected, and theme defaults apply otherwise; both
            // helpers follow that rule.
            ApplyTextColor();
            ApplyBackgroundColor();
        }

        private void ApplyTextColor()
        {
            var color = typeTextColor.HasValue
                ? XwtHelper.ToXwtColor(typeTextColor.Value)
                : XwtHelper.ToXwtColor(defaultTextColor);
            Entry.TextColor = color;
        }

        private void ApplyBackgroundColor()
        {
            if (typeBackgroundColor.HasValue)
                Entry.BackgroundColor = XwtHelper.ToXwtColor(typeBackgroundColor.Value);
            else
                Entry.BackgroundColor = XwtHelper.ToXwtColor(defaultBackgroundColor);
        }

        protected override void Dispose(bool disposing)
        {
            // Commit runs first, while Entry still holds its text. DialogClosed follows, so
            // listeners see CreatedThoughts. Entry cleanup is queued through Application.Invoke,
            // the options preference is saved, and the base dispose runs last.
            Commit();
            DialogClosed?.Invoke(this, EventArgs.Empty);
            Application.Invoke(() =>
            {
                Entry.Cleanup();
            }, true);

            App.Preferences.ShowQuickCreateOptions = showOptions;

            base.Dispose(disposing);
        }

        private void BuildLayout()
        {
            // Width scales with the entry font: a theme size of 20 against baseFontSize 16 gives
            // scale 1.25 and a width of 400. Sizes at or below 16 keep 320. Width must be set
            // before ButtonWidth is read for the buttons.
            var scale = Math.Max(1.0f, ThemeEngine.Instance.TextEntryFontSize / baseFontSize);
            Width = Math.Round(320 * scale);
            // Starting height; UpdateHeight replaces it once the entry reports its height or the
            // options change.
            Height = 56;
            var mainBox = new VBox
            { Spacing = 0, Margin = 0, ExpandVertical = false };
            Content = mainBox;
            var hbox = new HBox
            { MarginTop = OS.IsMac ? 6 : 5 };
            mainBox.PackStart(hbox);
            if (OS.IsMac)
            {
                hbox.Spacing = 6;
            }
            else
            {
                hbox.Spacing = 3;
            }

            Entry = new ThoughtEntry(mainWindow, ThoughtEntry.EntryStyle.Compact,
                false, true, false, false, false, false, false, false, false);
            Entry.PopupOffsetX = -8;

            // Placeholders for the Type and Tag kinds are written after FocusDelayMs; Normal gets
            // none here.
            XwtHelper.RunAfter(FocusDelayMs, () =>
            {
                if (kind == ThoughtKind.Type)
                {
                    Entry.PlaceholderText = Localizer.GetText(
                        DecodeUi("ÒôÅÇÝÞî\u0084¼°½\u0097\u008F¥\u0090ori}h\r~YWJ!% \u000F\u001B\u0019\u00159\u001Fèé", "×Ðòǯ¯º¾ùÙÁǂ¤"), 0, false);
                }
                else if (kind == ThoughtKind.Tag)
                {
                    Entry.PlaceholderText = Localizer.GetText(
                        DecodeUi("\u00AD\u0099\u0096\u0092ij:XPLQC[\u0011$</\u0006\0\u001BX)ìäçþÈÓúÔÛ\u008D«¼½", "ú\"Ñú,QkE\u0086~"), 0, false);
                }

                return false;
            });

            // The entry leaves 8 pixels on each side, so a width of 320 gives 304.
            Entry.WidthRequest = Width - 16;
            Entry.MarginLeft = 8;
            // Uses the active theme's font family at TextEntryFontSize, never below minFontSize.
            var font = Font.FromName(ThemeEngine.Instance.ActiveBrain.Data.Theme.FontFamily)
                .WithSize(Math.Max(minFontSize, ThemeEngine.Instance.TextEntryFontSize));

            Entry.Font = font;
            Entry.HeightChanged += (sender, e) =>
            {
                // Each reported height is stored, and the popup is resized only while it is not
                // disposed.
                entryHeight = e.Height;

                if (!IsDisposed)
                {
                    UpdateHeight();
                }
            };
            hbox.PackStart(Entry);

            // Row holding the type and tags buttons; hidden until UpdateOptionsVisibility shows
            // it.
            optionsBox = new HBox
            { VerticalPlacement = WidgetPlacement.Center, MarginTop = 6, Visible = false };
            if (OS.IsMac)
            {
                optionsBox.HeightRequest = 24;
            }
            mainBox.PackStart(optionsBox);

            // The buttons use 80% of the row's font size.
            var generalFont = hbox.Font.WithSize(hbox.Font.Size * 0.8);
            typeButton = new ChooserButton
            { Font = generalFont, MarginLeft = ButtonMargin, MinWidth = ButtonWidth, WidthRequest = ButtonWidth };
            optionsBox.PackStart(typeButton);

            tagsButton = new ChooserButton
            { Font = generalFont, MarginRight = ButtonMargin, MinWidth = ButtonWidth, WidthRequest = ButtonWidth };
            optionsBox.PackStart(tagsButton);

            // Without the pro edition, both buttons are hidden and a label plus an upgrade link
            // fill the row.
            if (!App.IsProEdition)
            {
                tagsButton.Visible = false;
                typeButton.Visible = false;

                optionsBox.PackStart(new WrappedLabel(Localizer.GetText(
                    DecodeUi("D{ur[AEGS.&a\u0002$\u0014\u000E\u00018îãÚôûÐãßèÍ©", "'\u0094\u0008>iÊ"), 0, false))
                { MarginBottom = 2, MarginLeft = 5 });
                var upgradeLink = new TextLinkButton(App.Markup.ToLink(
                    DecodeUi("x[_\u0003:.?3J/\u0017\nëóáå²êÇÐßÚµã\u0084©\u008DÇ\u0080\u0099\u0099", "\u001B\u009C#Qn ")),
                    ButtonStyle.Flat);
                upgradeLink.LinkClicked += (sender, e) =>
                {
                    App.ShowUpgrade(null, false);
                };
                optionsBox.PackStart(upgradeLink);
            }

            // Holds the options toggle; visible only for the Normal kind.
            linkBox = new HBox
            { HeightRequest = LinkRowHeight, Visible = IsNormalKind, MarginTop = 8 };
            mainBox.PackStart(linkBox);

            linkBox.PackEnd(optionsLink);
            optionsLink.LinkClicked += (sender, e) =>
            {
                ShowOptions = !ShowOptions;
            };

            // Must run last, because it uses optionsLink, linkBox, optionsBox and Entry, all
            // created above.
            UpdateOptionsVisibility();
        }

        protected override double AnchorOffsetY
        {
            // Moves the popup anchor up by the link row height, giving -18.
            get { return -LinkRowHeight; }
        }

        private void UpdateHeight()
        {
            // Height is the entry height (at least 20) plus 18 plus the bottom padding, plus 24
            // with options. Off macOS, a 20-high entry gives 50, or 74 with options; on macOS it
            // gives 52 and 76.
            var withOptions = showOptions && IsNormalKind;
            entryHeight = Math.Max(entryHeight, MinEntryHeight);

            var height = entryHeight + LinkRowHeight + BottomPadding;
            if (withOptions)
            {
                height += OptionsRowHeight;
            }

            Height = height;
        }

        private void UpdateOptionsVisibility()
        {
            string placeholderText;
            // Options count as shown only for the Normal kind. Link text, height, link-row margin,
            // row visibility, match-list offset and placeholder all follow that flag, and the
            // entry then takes focus.
            var withOptions = showOptions && IsNormalKind;

            optionsLink.Markup = withOptions
                ? XwtHelper.LinkMarkup(DecodeUi(
                    "¦\u0091dJ}wtJ\u0005v\\3,::,M#\u001C\u0019\u0018ãþºÙ×ÝÄØÐ¶â\u0092¨\u0093\u0087\u0098£\u008D+|}}",
                    "ÎácüøíëïÐìí\u008f"), true)
                : XwtHelper.LinkMarkup(DecodeUi(
                    "ÒåñÙÐÈÙÙ\u0090\u0081©\u00A0±\u0095\u0087\u009FØ´hmt\u007FR\u0006mCI0$<*N&\u001C\u0007\u0013ôÎþïñ\u0088ÝÚÜ",
                    "ðÖëÛÄÌÇ×ÑáÏƒ²"), true);

            UpdateHeight();

            if (withOptions)
            {
                linkBox.MarginTop = OS.IsMac ? 1 : 8;
            }
            else
            {
                linkBox.MarginTop = 7;
            }

            optionsBox.Visible = withOptions;

            // After 10 ms the match list moves below the options row: 24 + 4 = 28 off macOS and 30
            // on macOS. Without options the offset is 4 or 6.
            XwtHelper.RunAfter(10, () =>
            {
                Entry.MatchListTop = withOptions
                    ? OptionsRowHeight + MatchListMargin
                    : MatchListMargin;

                return false;
            });

            // The Type and Tag kinds get their own placeholder; Normal has none.
            switch (kind)
            {
                case ThoughtKind.Tag:
                    placeholderText = Localizer.GetText(
                        DecodeUi("õÑÞª¢³õ¡\u009B\u0095\u0096\u008AcY|tWNXC\u0010\u0011$</\u0006\0\u001B\"\u001CãÅóôÅ", "\\ÐÇ¼¦\u000CuÞÝì"), 0, false);
                    break;
                case ThoughtKind.Type:
                    placeholderText = Localizer.GetText(
                        DecodeUi("\0\"35\u000F\0@6\u000EæëåýËÎÂÁÜª½þ\u0083¶\u008A\u0099\u0094\u0092v]ig{kM^_", "Hþ\u0016æp\u0087"), 0, false);
                    break;
                case ThoughtKind.Normal:
                default:
                    placeholderText = "";
                    break;
            }

            // withOptions implies the Normal kind, so here the hint is appended to an empty
            // placeholder after a separator.
            if (withOptions)
            {
                placeholderText = placeholderText +
                    DecodeUi("&q4", " ¨Äx\u0099{\u009Cíå²ÑÛ") +
                    Localizer.GetText(
                        DecodeUi("²\u0094d`|}\u000Fk]S\\0.\u00061\u000F\u0012\t\u001D\u0008\u00ADÏéìíÇåÝÕ¶º", "ô\u008C\u0098Ü9¿Ê"), 0, false);
            }

            XwtHelper.RunAfter(FocusDelayMs, () =>
            {
                Entry.PlaceholderText = placeholderText;
                return false;
            });

            Entry.SetFocus();
        }

        protected override void FocusInitialWidget()
        {
            // Initial focus goes to the entry.
            Entry.SetFocus();
        }

        #endregion
    }
}
