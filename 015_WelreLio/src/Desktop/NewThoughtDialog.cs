/*
 * Collects text for a new thought, type or tag in a small popup and turns it into brain changes
 * when the dialog is disposed. The constructor builds the layout first, because the entry and the
 * type and tag buttons it creates are needed by the handler wiring and entry setup that follow.
 * The type and tag pickers feed _selectedTypeId and _selectedTags. Those drive the entry colors,
 * the button labels and what Commit later applies. Commit runs from Dispose: for normal thoughts
 * it links matched search results and creates thoughts from unmatched text, and for the type or
 * tag kinds it creates one type or tag for the context thought or thoughts. Created thoughts are
 * gathered in CreatedThoughts for the caller to read after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Data;
using WelreLio.Desktop.Controls;
using WelreLio.Graphics;
using WelreLio.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class NewThoughtDialog : PopupDialog, CancellableDialog
    {
        /// <summary>
        /// Raised from Dispose after Commit has run, so handlers can already read CreatedThoughts.
        /// </summary>
        public EventHandler DialogClosed;

        /// <summary>
        /// Null means no type is chosen; SetType keeps this field, the button label and the type
        /// colors in step.
        /// </summary>
        private Guid? _selectedTypeId;
        private BrainWindow _window;
        private Guid _thoughtId;
        private LinkRelation _relation;
        /// <summary>
        /// Set only by the list constructor; the Type and Tag commits use the multi-thought brain
        /// calls when it holds more than one id.
        /// </summary>
        private List<Guid> _thoughtIds;
        private BrainColor _defaultTextColor;
        private BrainColor _defaultBackgroundColor;
        /// <summary>
        /// Colors of the chosen type; when null, ApplyTextColor and ApplyBackgroundColor fall back
        /// to the brain's default colors.
        /// </summary>
        private BrainColor? _typeTextColor;
        private BrainColor? _typeBackgroundColor;
        /// <summary>
        /// These three heights are summed in UpdateHeight to size the dialog.
        /// </summary>
        private const int ToggleRowHeight = 18;
        private const int MinEntryHeight = 20;
        private const int OptionsRowHeight = 24;
        /// <summary>
        /// Milliseconds to wait before the entry placeholder is set.
        /// </summary>
        private const int PlaceholderDelay = 50;
        private Button _typeButton;
        private Button _tagsButton;
        private TagPickerPopup _tagPicker;
        private TypePickerPopup _typePicker;
        private HBox _optionsBox;
        /// <summary>
        /// Whether the type and tags row is wanted; read from and written back to the app settings,
        /// and shown only when CanShowOptions also holds.
        /// </summary>
        private bool _showOptions;
        /// <summary>
        /// Last height reported by the entry; UpdateHeight raises it to at least MinEntryHeight.
        /// </summary>
        private float _entryHeight;
        private HBox _toggleBox;

        private Brain Brain => _window.Brain;

        public bool IsCancelled { get; set; }

        /// <summary>
        /// Filled by Commit with newly created thoughts, types or tags only; existing thoughts that
        /// were merely linked are not added.
        /// </summary>
        public List<Thought> CreatedThoughts { get; private set; }

        private ThoughtKind _kind = ThoughtKind.Normal;

        /// <summary>
        /// Label the type button shows while no type is chosen.
        /// </summary>
        private string _typeButtonText = Localizer.GetText(Decode("\u0008:;\r\u0007\u0008X)ìäçþÈÓþÇÓ³¯£¬¶\u0083\u009EÚ¯zzt", ""), 0, false);

        /// <summary>
        /// Label the tags button shows while no tag is chosen, and the suffix after the count when
        /// the names don't fit.
        /// </summary>
        private string _tagsButtonText = Localizer.GetText(Decode("`BSU/ `\u00014\u000C\u001F\u0016\u0010\u000BÖÿûëÇÛÄÞÛ¶â\u0087»\u0086\u009B", ""), 0, false);

        /// <summary>
        /// Picker popups open 6 units lower on Mac; elsewhere they start at the button's top edge.
        /// </summary>
        private int _popupOffset = Platform.IsMac ? 6 : 0;

        /// <summary>
        /// Tags chosen in the picker; Commit adds each to the affected thoughts by name.
        /// </summary>
        private List<Thought> _selectedTags = new List<Thought>();

        /// <summary>
        /// Font size that BuildLayout treats as scale 1 for the dialog width.
        /// </summary>
        private float _defaultFontSize = 16f;

        /// <summary>
        /// Lower bound for the entry font size.
        /// </summary>
        private float _minFontSize = 14f;

        /// <summary>
        /// Flips ShowOptions when pressed; UpdateOptions swaps its icon.
        /// </summary>
        private IconButton _toggleButton = new IconButton(DecodeResource("fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CàÝÖÙ\u00A0¿ý\u0098\u0094\u009C\u009B\u0099\u0093v\"RhSGXrR3%|)\u000E\0", "N¨[ßåBP5\u0010\u008Cø"), ButtonStyle.AlwaysBorderless, true);

        public NewThoughtDialog(BrainWindow window, Guid thoughtId, LinkRelation relation, ThoughtKind kind)
            : base(window)
        {
            _window = window;
            _thoughtId = thoughtId;
            _relation = relation;
            _kind = kind;
            _showOptions = App.Settings.ShowThoughtOptions;
            BuildLayout();
            AttachHandlers();
            SetupEntry();
            CreatedThoughts = new List<Thought>();
            BrainSettings settings = Brain.Preferences.Settings;
            _defaultTextColor = settings.Colors.Foreground;
            _defaultBackgroundColor = settings.Colors.Background;
            ApplyColors();
            // When the dialog adds a child, the context thought's kind preselects an option: a
            // type parent fixes the type and disables the type button, and a tag parent starts out
            // in the selected tags.
            if (relation == LinkRelation.Child) {
                var thought = window.Brain.GetThought(thoughtId).Thought;
                if (thought.Kind == ThoughtKind.Type) {
                    SetType(thoughtId);
                    _typeButton.Sensitive = false;
                }
                else if (thought.Kind == ThoughtKind.Tag) {
                    SelectTag(thoughtId);
                }
            }
        }

        public LinkRelation Relation => _relation;

        public ThoughtKind Kind => _kind;

        /// <summary>
        /// Restores a string by XORing each character with (m + 7 * i) % 255, where m is the sum of
        /// the key's first four characters and i is the character's index. For m = 100, the
        /// character at index 2 is XORed with 114. XOR with the same mask undoes itself, so one
        /// routine serves both directions.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var m = (char) (key[0] + key[1] + key[2] + key[3]);
            var ca = text.ToCharArray();
            for (var i = 0; i < ca.Length; i++)
                ca[i] = (char) (ca[i] ^ (uint) (m + i * 7) % 255);
            return new string(ca);
        }

        private void AttachHandlers()
        {
            AttachTagsButtonHandler();
            AttachTypeButtonHandler();
            // Rewrites the entry text on every change. If the text contains a decoded marker, it
            // is split on newline characters, each line is trimmed and the lines are joined with a
            // decoded separator. Then one decoded substring is removed.
            Entry.TextChanged += (sender, e) =>
            {
                if (Entry.Text.Contains(Decode("¹", "\u000F>ê{ÌÙ\u001C6¼»å\u0019§")))
                {
                    var lines = Entry.Text.Split('\n');
                    var sb = new System.Text.StringBuilder();
                    var i = 0;
                    foreach (var item in lines)
                    {
                        // The separator goes only between lines, so n lines get n - 1 separators.
                        if (i > 0)
                            sb.Append(Decode("\\N", "ø5Ãu"));
                        sb.Append(item.Trim());
                        i++;
                    }

                    Entry.Text = sb.ToString();
                }

                if (Entry.Text.Contains(Decode("c", "\u008BYä¤\u0090°¢H")))
                    Entry.Text = Entry.Text.Replace(Decode("<", "/²\u001A5>:\u001B"), "");
            };
        }

        private void AttachTypeButtonHandler()
        {
            _typeButton.Clicked += (sender, e) =>
            {
                // The pattern is false for null. A click that arrives just as the picker closed
                // does not reopen it at once.
                if (_typePicker is { JustClosed: true }) return;
                ShowTypePicker();
            };
        }

        public void ShowTypePicker()
        {
            // Keeps at most one picker open by hiding and disposing any live one first.
            ClosePickers();
            Xwt.Rectangle location =
                ScreenHelper.GetScreenBounds(_typeButton);
            // The popup is anchored to the button's screen bounds, but its width is always 300.
            location.Width = 300;
            location.Top += _popupOffset;
            _typePicker = new TypePickerPopup(Content, location, ((Widget) _typeButton).ParentWindow, Brain,
                _selectedTypeId, true, true, Localizer.GetText(Decode("\u0096°\u0081\u008B\u0081\u0092ÒPc}lGOZeN,:4*+\u000F\u0008\u0007UÃúãþùËøÊÊ¤", ""), 0, false));
            _typePicker.ItemActivated += (sender, e) =>
            {
                // Only activations with at least one click are handled.
                if (e.ClickCount > 0)
                {
                    // Focus leaves the entry while the pick is processed. It returns to the entry
                    // only if OnTypePicked accepted the pick.
                    if (Entry.HasFocus)
                    {
                        _typeButton.SetFocus();
                    }

                    if (OnTypePicked(
                            _typePicker,
                            e.Item))
                    {
                        Entry.SetFocus();
                    }
                }
            };

            // Closing disposes the popup, so a later ClosePickers skips it.
            _typePicker.OnClose = () =>
            {
                _typePicker.Dispose();
            };
        }

        /// <summary>
        /// The name is trimmed, and an all-whitespace name yields a failure result without calling
        /// the brain.
        /// </summary>
        public static CreateThoughtResult CreateType(
            Brain brain,
            Guid parentId,
            string name)
        {
            string text = name.Trim();
            if (text.Length == 0)
                return Result<CreateThoughtResult>.Failure(new[] { Decode("", "") });
            return brain.CreateType(parentId, text, App.Settings.CreationOptions);
        }

        /// <summary>
        /// Applies a type picker action and returns whether the popup may close. Select and Clear
        /// always succeed. Create fails only for blank search text, where a message is shown and
        /// the popup stays open; a Create the brain rejects is logged but still counts as handled.
        /// Colors are reapplied in every case, so the entry shows the new type's colors.
        /// </summary>
        private bool OnTypePicked(PickerPopup popup,
            PickerItem item)
        {
            bool ok = true;
            if (item.Action == PickerAction.Select)
            {
                SetType(item.Thought.Id);
            }
            else if (item.Action == PickerAction.Create)
            {
                if (popup.SearchText.Trim().Length == 0)
                {
                    ok = false;
                    popup.ShowMessage(Localizer.GetText(Decode("fWJ3&)0r&\u0004\u0005\u001D\rÇÃõöÇ", "Ø|¾\u0017É\u0007KI\u000Brî"), 0, false), true);
                }
                else
                {
                    // New types made from the picker get Guid.Empty as their parent id rather than
                    // the context thought.
                    var createThoughtResult =
                        CreateType(Brain, Guid.Empty,
                            popup.SearchText);
                    if (createThoughtResult.IsSuccess())
                    {
                        SetType(createThoughtResult.Id);
                    }
                    else
                    {
                        Log.Error(
                            LogFormat.Format(
                                Decode("3\u001Dêæôü¿ÒÂ\u0094Ø°¬±£»Å\u0098\u009B\u0095wnxc>QUC_a3\u007F+", "\u0090Âû&ÔÎ\rÔúIs"), popup.SearchText
                            ));
                    }
                }
            }
            else if (item.Action == PickerAction.Clear)
            {
                // default for Guid? is null, which resets the label and clears the type colors.
                SetType(default);
            }

            ApplyColors();

            if (ok && popup != null)
                popup.Dispose();

            return ok;
        }

        /// <summary>
        /// Finds the id among the brain's types with Single, so it must match exactly one type. The
        /// colors stored here take effect only once ApplyColors runs.
        /// </summary>
        private void SetType(Guid? typeId)
        {
            _selectedTypeId = typeId;

            if (_selectedTypeId != null)
            {
                var thought = Brain.GetTypes().Items()
                    .Single(t => t.Id == _selectedTypeId);
                _typeButton.Label = thought.Name;
                _typeBackgroundColor = thought.BackgroundColor;
                _typeTextColor = thought.TextColor;
            }
            else
            {
                _typeButton.Label = _typeButtonText;
                _typeTextColor = null;
                _typeBackgroundColor = null;
            }
        }

        private void AttachTagsButtonHandler()
        {
            _tagsButton.Clicked += (sender, e) =>
            {
                if (_tagPicker is { JustClosed: true }) return;
                ShowTagPicker();
            };
        }

        private void ClosePickers()
        {
            // The pattern is false for null, so a picker that was never opened or is already
            // disposed is left alone.
            if (_tagPicker is { IsDisposed: false })
            {
                _tagPicker.Hide();
                _tagPicker.Dispose();
            }

            if (_typePicker is { IsDisposed: false })
            {
                _typePicker.Hide();
                _typePicker.Dispose();
            }
        }

        public void ShowTagPicker()
        {
            ClosePickers();
            Xwt.Rectangle location =
                ScreenHelper.GetScreenBounds(_tagsButton);
            location.Width = 300;
            location.Top += _popupOffset;
            _tagPicker = new TagPickerPopup(Content, location, ((Widget) _tagsButton).ParentWindow, Brain,
                GetSelectedTagIds(), true, true, Localizer.GetText(Decode("", ""), 0, false));
            _tagPicker.ItemActivated += (sender, e) =>
            {
                if (e.ClickCount > 0)
                {
                    // While adding a child, the tag the dialog was opened under stays checked.
                    // Unchecking it is reversed here instead of reaching OnTagPicked.
                    if (e.Item.Thought.Id == _thoughtId &&
                        _relation == LinkRelation.Child)
                    {
                        e.Item.IsChecked = true;
                    }
                    else
                    {
                        OnTagPicked(_tagPicker,
                            e.Item);
                    }
                }
            };

            _tagPicker.OnClose = () =>
            {
                _tagPicker.Dispose();
            };
        }

        /// <summary>
        /// Splits the trimmed text on semicolons, after replacing one decoded substring with
        /// another, and adds each name as a tag to thoughtId. Pieces that are empty after trimming
        /// are skipped. onCreated receives each new tag id when the add succeeds and a callback is
        /// given; otherwise an error is logged.
        /// </summary>
        public static void CreateTags(
            Brain brain,
            Guid thoughtId,
            string text,
            Action<Guid> onCreated)
        {
            string names = text.Trim();
            if (names.Length > 0)
            {
                names = names.Trim();
                names = names.Replace(Decode("=", ""), Decode("\u0080", ""));
                foreach (string current in names.Split(';'))
                {
                    string name = current.Trim();
                    if (name.Length > 0)
                    {
                        var createThoughtResult =
                            brain.AddTag(thoughtId, name,
                                App.Settings.CreationOptions);
                        if (createThoughtResult.IsSuccess() &&
                            onCreated != null)
                        {
                            onCreated(createThoughtResult.Id);
                        }
                        else
                        {
                            Log.Error(
                                LogFormat.Format(
                                    Decode("", "7ùä\u009A\u0019Û"), name));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Select mirrors the item's check state into _selectedTags. Create adds every
        /// semicolon-separated name from the search text as a tag, selects each one and reopens the
        /// picker so its list includes them. Blank search text only shows a message.
        /// </summary>
        private void OnTagPicked(PickerPopup popup,
            PickerItem item)
        {
            if (item.Action == PickerAction.Select)
            {
                if (item.IsChecked)
                {
                    SelectTag(item.Thought.Id);
                }
                else
                {
                    DeselectTag(item.Thought.Id);
                }

                UpdateTagsButton();
            }
            else if (item.Action == PickerAction.Create)
            {
                if (popup.SearchText.Trim().Length == 0)
                {
                    popup.ShowMessage(
                        Localizer.GetText(Decode("t%4=4;\u0006D4\u0016\u000BãÿÕÕÃÄÕ", "LÚí$'(\u0001';["), 0, false), true);
                    return;
                }

                // Guid.Empty is passed as the thought id rather than _thoughtId; the selected tags
                // reach thoughts later, in Commit.
                CreateTags(Brain, Guid.Empty,
                    popup.SearchText,
                    tagId => { SelectTag(tagId); });
                UpdateTagsButton();

                if (popup != null)
                {
                    popup.Dispose();

                    ShowTagPicker();
                }
            }
        }

        /// <summary>
        /// Single requires the id to match exactly one tag; the found tag is appended and the
        /// button label refreshed.
        /// </summary>
        private void SelectTag(Guid tagId)
        {
            var thought = Brain.GetTags().Items().Single(t =>
                t.Id == tagId);
            _selectedTags.Add(thought);
            UpdateTagsButton();
        }

        /// <summary>
        /// List.Remove takes out the first equal entry and does nothing when none is present.
        /// </summary>
        private void DeselectTag(Guid tagId)
        {
            var thought = Brain.GetTags().Items().Single(t =>
                t.Id == tagId);
            _selectedTags.Remove(thought);
            UpdateTagsButton();
        }

        /// <summary>
        /// Shows the selected tag labels joined by a decoded separator, or the default label when
        /// none is selected. When the joined text is wider than HalfWidth, it shows the count of
        /// tags followed by the default label instead.
        /// </summary>
        private void UpdateTagsButton()
        {
            List<string> names = GetSelectedTagNames();
            string text = string.Join(Decode("!4", "T\n\u0094\u001A"), names);
            if (text == "")
            {
                text = _tagsButtonText;
            }

            _tagsButton.Label = text;
            // The width is measured after the label is set, so it reflects the joined names.
            if (_tagsButton.Surface.GetPreferredSize().Width >
                HalfWidth)
            {
                _tagsButton.Label = names.Count + Decode("t", "") +
                                    _tagsButtonText;
            }
        }

        private List<string> GetSelectedTagNames()
        {
            List<string> names = new List<string>();
            foreach (Thought thought in _selectedTags)
            {
                // Labels are read again from the brain's tag collection by id rather than taken
                // from the stored Thought objects.
                names.Add(Brain.GetTags().Get(thought.Id).Label);
            }

            return names;
        }

        private List<Guid> GetSelectedTagIds()
        {
            List<Guid> ids = new List<Guid>();
            foreach (Thought thought in _selectedTags)
            {
                ids.Add(thought.Id);
            }

            return ids;
        }

        /// <summary>
        /// Chains to the single-id constructor with the first id as the context thought, so the
        /// list needs at least one entry. The full list is stored only after that setup, including
        /// any preselection, has run.
        /// </summary>
        public NewThoughtDialog(BrainWindow window,
            List<Guid> thoughtIds, LinkRelation relation, ThoughtKind kind) : this(window,
            thoughtIds[0],
            relation, kind)
        {
            _thoughtIds = thoughtIds;
        }

        private void SetupEntry()
        {
            // Gives the search entry the context thought and limits its search to the dialog's
            // kind.
            Entry.ContextThoughtId = _thoughtId;

            if (_kind == ThoughtKind.Type)
                Entry.Scope = SearchScope.Types;
            else if (_kind == ThoughtKind.Tag)
                Entry.Scope = SearchScope.Tags;
            else
                Entry.Scope =
                    SearchScope.Thoughts;

            // Cancelling the entry closes the dialog through Dispose.
            Entry.Cancelled += (sender, e) =>
            {
                Dispose();
            };

            // Entry text is capped at 1024 characters.
            Entry.SetMaxLength(1024);

            _typeButton.Label = _typeButtonText;
            _tagsButton.Label = _tagsButtonText;
        }

        /// <summary>
        /// Empties the entry text and its search results.
        /// </summary>
        public void ClearText()
        {
            Entry.Text = "";
            Entry.ClearResults();
        }

        /// <summary>
        /// Turns the entry state into brain changes and is called from Dispose. Blank text with no
        /// selected result changes nothing.
        /// </summary>
        private void Commit()
        {
            List<SearchResults.Match> results = Entry
                .GetSelection(out string unmatched);

            if (Entry.Text.Trim().Length == 0 &&
                results.Count() == 0)
                return;

            // Normal thoughts: matched results are linked to the context thought and unmatched
            // text becomes new thoughts, and both get every selected tag.
            if (_kind == ThoughtKind.Normal)
            {
                if (results.Count() > 0)
                {
                    foreach (var result in results)
                    {
                        Brain.Link(_thoughtId,
                            result.ThoughtId,
                            _relation);
                        // With Shift held, SetPrimaryParent is called with the pair ordered by
                        // relation: (context, result) for Parent and (result, context) for Child.
                        // Other relations skip it.
                        if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift))
                        {
                            if (_relation == LinkRelation.Parent)
                            {
                                Brain.SetPrimaryParent(_thoughtId,
                                    result.ThoughtId);
                            }
                            else if (_relation == LinkRelation.Child)
                            {
                                Brain.SetPrimaryParent(result.ThoughtId,
                                    _thoughtId);
                            }
                        }

                        if (_selectedTags.Count > 0)
                        {
                            foreach (var tag in _selectedTags)
                            {
                                // Tags are added by name, not by id.
                                Brain.AddTag(result.ThoughtId,
                                    tag.Name, App.Settings.CreationOptions);
                            }
                        }
                    }
                }

                if (unmatched.Trim().Length > 0)
                {
                    // The alias flag for CreateThoughts is set for Jump relations or when the
                    // UseAliases setting is on.
                    bool alias = _relation == LinkRelation.Jump
                                 || App.Settings.UseAliases;

                    CreateThoughtsResult createThoughtsResult =
                        Brain.CreateThoughts(_thoughtId,
                            _relation, unmatched,
                            ThoughtKind.Normal,
                            _selectedTypeId,
                            App.Settings.CreationOptions, true,
                            alias);

                    // When the result reports errors, none of its thoughts are marked, tagged or
                    // collected.
                    if (!createThoughtsResult.HasErrors())
                    {
                        foreach (var thought in createThoughtsResult.Thoughts)
                        {
                            Brain.MarkCreated(thought.Id);

                            if (_selectedTags.Count > 0)
                            {
                                foreach (var t in _selectedTags)
                                {
                                    Brain.AddTag(thought.Id, t.Name,
                                        App.Settings.CreationOptions);
                                }
                            }

                            // New thoughts get the primary-parent shortcut only when exactly one
                            // was created, Shift is held and the relation is Parent; when several
                            // are created, none of them is made primary.
                            if (createThoughtsResult.Thoughts.Count == 1 &&
                                Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) &&
                                _relation == LinkRelation.Parent)
                            {
                                Brain.SetPrimaryParent(_thoughtId, thought.Id);
                            }

                            CreatedThoughts.Add(thought);
                        }
                    }
                }
            }
            else if (_kind == ThoughtKind.Type)
            {
                CreateThoughtResult createThoughtResult;
                // More than one stored id creates a single type for all of them; otherwise only
                // the context thought is used.
                if (_thoughtIds != null && _thoughtIds.Count > 1)
                {
                    createThoughtResult = Brain.CreateTypeForThoughts(_thoughtIds,
                        Entry.Text.Trim(),
                        App.Settings.CreationOptions);
                }
                else
                {
                    createThoughtResult = Brain.CreateType(_thoughtId,
                        Entry.Text.Trim(),
                        App.Settings.CreationOptions);
                }

                // Only the first error is logged, and nothing is collected.
                if (!createThoughtResult.IsSuccess())
                {
                    Log.Error(
                        LogFormat.Format(Decode("B|gsQ\nB]K2$:<B\u001D\u0018\u0018\u000BâäçºÕÑßÓ\u0087ä", "")
                        + createThoughtResult.Errors[0]));
                    return;
                }

                var thought = Brain.GetThought(createThoughtResult.Id).Thought;
                CreatedThoughts.Add(thought);

                // With a non-empty context id the new type is also activated.
                if (_thoughtId != Guid.Empty)
                {
                    Brain.Activate(createThoughtResult.Id, true, null);
                    return;
                }
            }
            else if (_kind == ThoughtKind.Tag)
            {
                CreateThoughtResult createThoughtResult;
                // Mirrors the type branch: a single id uses AddTag, several ids use
                // AddTagToThoughts.
                if (_thoughtIds == null || _thoughtIds.Count <= 1)
                {
                    createThoughtResult = Brain.AddTag(_thoughtId,
                        Entry.Text.Trim(),
                        App.Settings.CreationOptions);
                }
                else
                {
                    createThoughtResult = Brain.AddTagToThoughts(_thoughtIds,
                        Entry.Text.Trim(),
                        App.Settings.CreationOptions);
                }
                if (!createThoughtResult.IsSuccess())
                {
                    Log.Error(
                        LogFormat.Format(Decode("dZ]YOd87-\u0014\u000E\0\u0012\\÷âþíøÎÙ\u0094Ï£®ê÷", "<Ýy\u008DmT\u0005²vå½¡Í") +
                        createThoughtResult.Errors[0]));
                    return;
                }

                var thought = Brain.GetThought(createThoughtResult.Id).Thought;
                CreatedThoughts.Add(thought);
            }
        }

        /// <summary>
        /// Type colors take priority over the brain's default foreground and background; this runs
        /// after construction and after every type pick.
        /// </summary>
        private void ApplyColors()
        {
            ApplyTextColor();
            ApplyBackgroundColor();
        }

        private void ApplyTextColor()
        {
            Color color;
            if (_typeTextColor != null)
            {
                color = XwtUtil.ToColor(_typeTextColor.Value);
            }
            else
            {
                color = XwtUtil.ToColor(_defaultTextColor);
            }

            Entry.TextColor = color;
        }

        private void ApplyBackgroundColor()
        {
            if (_typeBackgroundColor != null)
            {
                Entry.BackgroundColor =
                    XwtUtil.ToColor(_typeBackgroundColor.Value);
            }
            else
            {
                Entry.BackgroundColor =
                    XwtUtil.ToColor(_defaultBackgroundColor);
            }
        }

        /// <summary>
        /// Commit runs first, so DialogClosed handlers see the created thoughts. Closing the
        /// results popup is handed to Application.Invoke, and the options toggle is saved to
        /// settings before the base dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Commit();

            DialogClosed?.Invoke(this, EventArgs.Empty);
            Application.Invoke(() => { Entry.CloseResults(); }, true);
            App.Settings.ShowThoughtOptions = _showOptions;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Width for each option button: half the dialog width, less 14 off Mac. A width of 320
        /// gives 160 on Mac and 146 elsewhere.
        /// </summary>
        private double HalfWidth =>
            Platform.IsMac ? base.Width / 2 : base.Width / 2 - 14;

        public ThoughtSearchEntry Entry { get; private set; }

        /// <summary>
        /// Setting the same value does nothing; a change re-lays out the options row and resizes
        /// the dialog.
        /// </summary>
        public bool ShowOptions
        {
            get { return _showOptions; }
            set
            {
                if (_showOptions == value)
                    return;

                _showOptions = value;

                UpdateOptions();
            }
        }

        /// <summary>
        /// Only normal thoughts offer type and tag options, so the toggle row and options row stay
        /// hidden for the type and tag kinds.
        /// </summary>
        private bool CanShowOptions =>
            _kind == ThoughtKind.Normal;

        /// <summary>
        /// Creates every widget used later, so it must run before AttachHandlers and SetupEntry.
        /// The width scales with the app font: scale = max(1, fontSize / 16), so size 20 gives 1.25
        /// and a width of 400, while any size up to 16 keeps 320. The height starts at 56 and is
        /// recomputed by UpdateHeight.
        /// </summary>
        private void BuildLayout()
        {
            float scale = Math.Max(1f, AppState.Current.FontSize / _defaultFontSize);
            Width = Math.Round(320 * scale);
            Height = 56;

            var content = new VBox
            {
                Spacing = 0,
                Margin = 0,
                ExpandVertical = false
            };
            Content = content;

            var hbox = new HBox()
            {
                MarginTop = Platform.IsMac ? 6 : 5
            };
            content.PackStart(hbox);

            if (Platform.IsMac)
                hbox.Spacing = 6;
            else
                hbox.Spacing = 3;

            Entry = new ThoughtSearchEntry(_window, ThoughtSearchEntry.EntryMode.CreateThought,
                false, true, false, false, false, false, false, false, false);
            Entry.PopupOffsetY = -8;

            // The type and tag kinds get an early placeholder here; UpdateOptions schedules one
            // for every kind with the same delay.
            XwtUtil.Delay(PlaceholderDelay, () =>
            {
                if (_kind == ThoughtKind.Type)
                    Entry.Placeholder =
                        Localizer.GetText(DecodeResource("uQ^*\"3u!\u001B\u0015\u0016\nàØûõÔÏÇÂ\u0093\u0090£½¬\u0087\u008F\u009A¡\u0085tn\\xMB", "ïíùY¢¶"), 0, false);
                else if (_kind == ThoughtKind.Tag)
                    Entry.Placeholder =
                        Localizer.GetText(DecodeResource("aERV./a\u0015/\u0001\n\u0006\u001CÔïáàûËÞ\u009Fì×©¸³³\u0096½\u0091\u0090°g`q", "X$ú\u00ADN¡Ãþl"), 0, false);

                return false;
            });
            // Leaves 8 units on each side, matching MarginLeft.
            Entry.WidthRequest = Width - (2 * 8);
            Entry.MarginLeft = 8;

            Font font = Font.FromName(AppState.Current.ActiveBrain.Preferences.Settings.FontName)
                .WithSize(Math.Max(_minFontSize, AppState.Current.FontSize));
            Entry.Font = font;
            // Each reported entry height is stored and, unless the dialog is disposed, resizes it.
            Entry.HeightChanged += (sender, e) =>
            {
                _entryHeight = e.Height;

                if (!IsDisposed)
                {
                    UpdateHeight();
                }
            };

            hbox.PackStart(Entry);

            _optionsBox = new HBox
            {
                VerticalPlacement = WidgetPlacement.Center,
                MarginTop = 6,
                Visible = false
            };
            if (Platform.IsMac)
            {
                _optionsBox.HeightRequest = 24;
            }

            content.PackStart(_optionsBox);

            // Option buttons use 80% of the row's font size.
            Font smallerFont = hbox.Font.WithSize(hbox.Font.Size * 0.8);
            // MinWidth and WidthRequest are both HalfWidth, so the two buttons split the row.
            _typeButton = new FlatButton
            {
                Font = smallerFont,
                MarginLeft = ButtonMargin,
                MinWidth = HalfWidth,
                WidthRequest = HalfWidth,
            };
            _optionsBox.PackStart(_typeButton);

            _tagsButton = new FlatButton
            {
                Font = smallerFont,
                MarginRight = ButtonMargin,
                MinWidth = HalfWidth,
                WidthRequest = HalfWidth,
            };
            _optionsBox.PackStart(_tagsButton);

            // Without pro features the type and tags buttons are hidden and replaced by a hint and
            // an upgrade button.
            if (!App.HasProFeatures)
            {
                _tagsButton.Visible = false;
                _typeButton.Visible = false;
                _optionsBox.PackStart(new HintLabel(
                    Localizer.GetText(DecodeResource("¬\u0083\u009DeBj|hJE_\u0016k?=1(#\u0007\u0014#\u001FâÿÚôñÚÀ", "lÓGc%ïvî]ï\u0004\u0007^ð\u001C.\u001C"), 0, false))
                {
                    MarginBottom = 2,
                    MarginLeft = 5,
                });
                IconButton btn = new IconButton(
                    App.Icons.Get(
                        DecodeResource("[~xfYSP.i\n0/\u0008\u001E\u001E\u0008QÏàõüÇÚ\u009EçÌªâ£´\u0086", "s°µ5¡#¯¬(¥Z#")),
                    Xwt.ButtonStyle.Flat);
                btn.Pressed += (sender, e) =>
                {
                    App.ShowUpgrade(null, false);
                };
                _optionsBox.PackStart(btn);
            }

            // The row height equals ToggleRowHeight, and the row is visible only for normal
            // thoughts.
            _toggleBox = new HBox
            {
                HeightRequest = 18,
                Visible = CanShowOptions,
                MarginTop = 8
            };
            content.PackStart(_toggleBox);
            _toggleBox.PackEnd(_toggleButton);

            _toggleButton.Pressed += (sender, e) =>
            {
                ShowOptions = !ShowOptions;
            };

            // Applies the starting ShowOptions state, including height and placeholder.
            UpdateOptions();
        }

        protected override double VerticalOffset => -18;

        /// <summary>
        /// Height is the entry height (at least 20) plus the toggle row and a bottom margin of 14
        /// on Mac or 12 elsewhere, plus 24 when the options show. A 20-high entry on Mac gives 52,
        /// or 76 with the options row.
        /// </summary>
        private void UpdateHeight()
        {
            var optionsVisible = _showOptions && CanShowOptions;
            _entryHeight = Math.Max(_entryHeight, MinEntryHeight);
            float h = _entryHeight + ToggleRowHeight + EntryBottomMargin;
            if (optionsVisible)
            {
                h += OptionsRowHeight;
            }

            Height = h;
        }

        private void UpdateOptions()
        {
            var optionsVisible = _showOptions && CanShowOptions;

            _toggleButton.Icon = optionsVisible
                ? XwtUtil.LoadIcon(DecodeResource("", "sô\u0013f(\u001FôÈ"), true)
                : XwtUtil.LoadIcon(
                    DecodeResource("\u000F\n\u000C2\u0005\u001Fìâ½ÞÄÛÄÂÒ´å\u009B´\u0081\u0080\u008B\u0086ÒF~fmOI]\u001B}18>/\u001B\t\u001A\u001AUòç÷", "Å\u008AÛ/\u0093ÝÂ\u00038¨Vaåb¢F7\u0090"), true);
            UpdateHeight();

            // The toggle row sits 1 unit below the options row on Mac and 8 elsewhere, or 7 below
            // the entry when the options are hidden.
            if (optionsVisible)
                _toggleBox.MarginTop =
                    Platform.IsMac ? 1 : 8;
            else
                _toggleBox.MarginTop = 7;

            _optionsBox.Visible = optionsVisible;

            // After 10 ms the results list is moved below the options row when it shows: 24 + 6 =
            // 30 on Mac, 28 elsewhere, otherwise only the padding.
            XwtUtil.Delay(10, () =>
            {
                Entry.ResultsOffset = optionsVisible
                    ? OptionsRowHeight + ResultsPadding
                    : ResultsPadding;
                return false;
            });

            string placeholder;
            // The placeholder depends on the kind; any kind not listed uses the normal one.
            switch (_kind)
            {
                case ThoughtKind.Tag:
                    placeholder =
                        Localizer.GetText(DecodeResource("", "Z@\u0086]\u001AaE"), 0, false);
                    break;
                case ThoughtKind.Type:
                    placeholder =
                        Localizer.GetText(DecodeResource("~()#9:J(\0\u001CáóëÁôÌßÖÐËè\u0099¼´\u0097\u008E\u0098\u0083ª\u007F}qUCDU", "\u0092\u001AÕ·»Þ°eDA\u001C1Ú"), 0, false);
                    break;
                case ThoughtKind.Normal:
                default:
                    placeholder =
                        Localizer.GetText(DecodeResource("0\u0012ãåÿð°æÞÖÛµ\u00AD\u009B¾²\u0091\u008C\u009A\u008D/\\gyhCCFw!*+", "HõÛZ±Lc\u0006"), 0, false);
                    break;
            }

            // With options visible, a decoded separator and a further localized text are appended.
            if (optionsVisible)
                placeholder = placeholder + DecodeResource("°ë¾", "") +
                              Localizer.GetText(DecodeResource("", ""), 0, false);

            XwtUtil.Delay(PlaceholderDelay, () =>
            {
                Entry.Placeholder = placeholder;
                return false;
            });
            Entry.SetFocus();
        }

        /// <summary>
        /// Focuses the entry each time the dialog is shown.
        /// </summary>
        protected override void OnShown()
        {
            Entry.SetFocus();
        }

        /// <summary>
        /// Same transform as Decode.
        /// </summary>
        private static string DecodeResource(string text, string key)
        {
            var m = (char) (key[0] + key[1] + key[2] +
                            key[3]);
            var ca = text.ToCharArray();
            for (var i = 0; i < ca.Length; i++)
                ca[i] = (char) (ca[i] ^ (uint) (m + i * 7) % 255);
            return new string(ca);
        }

        /// <summary>
        /// Class logger for failed type, tag and thought creations.
        /// </summary>
        private static readonly ILogger
            Log = LogManager
                .GetLogger(Decode("°\u0083\u0097»sifx3`NAR4(>{\u001F\u0011\u000F\u0010\u000C\u001AÒåûîÅÁÄó×¤\u00A0¼½", ""));

        /// <summary>
        /// Bottom margin that UpdateHeight adds below the entry.
        /// </summary>
        private static readonly int EntryBottomMargin =
            Platform.IsMac ? 14 : 12;

        /// <summary>
        /// Gap that UpdateOptions adds to the results offset.
        /// </summary>
        private static readonly int ResultsPadding =
            Platform.IsMac ? 6 : 4;

        /// <summary>
        /// Outer margin of the type and tags buttons: none on Mac, 10 elsewhere.
        /// </summary>
        private static readonly Double ButtonMargin =
            Platform.IsMac ? 0 : 10;
    }
}
