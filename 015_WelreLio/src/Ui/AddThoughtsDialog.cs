/*
 * Provides a popover for adding new thoughts, types or tags relative to a source thought. The
 * constructor builds the layout, wires events and configures the editor, then seeds colours and,
 * when adding children of a type or tag, preselects that type or tag. The type and tag picker
 * popups, only one of which is open at a time, update `_selectedTypeId` and `_selectedTags`; these
 * drive the editor colours and the button labels. Nothing is written to the brain until `Dispose`,
 * which runs `CommitThoughts` to link, create and tag thoughts, fills `CreatedThoughts`, and then
 * raises `DialogClosed`. Whether the options row is shown is read from the session at construction
 * and written back on dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Diagnostics.Logging;
using WelreLio.Graphics;
using WelreLio.Ui.Editing;
using Xwt;
using Xwt.Drawing;
using Platform = WelreLio.Core.Platform;
using Rectangle = Xwt.Rectangle;

namespace WelreLio.Ui
{
    /// <summary>
    /// Work is committed on disposal, so every path that disposes the dialog, including
    /// `Editor.Accepted`, saves what was typed or picked.
    /// </summary>
    public class AddThoughtsDialog : PopoverWindow, CancellableDialog
    {
        /// <summary>
        /// Shared logger for failed type and tag creation in `HandleTypeSelection`, `AddTags` and
        /// `CommitThoughts`.
        /// </summary>
        private static readonly ILogger _log = LogManager.GetLogger(Decode("", ""));

        /// <summary>
        /// `BottomMargin` is added in `UpdateHeight`; `EditorBottomPadding` is the editor padding
        /// set in `UpdateOptions`.
        /// </summary>
        private static readonly int BottomMargin = Platform.IsMac ? 14 : 12;
        private static readonly int EditorBottomPadding = Platform.IsMac ? 6 : 4;
        /// <summary>
        /// Applied as the left margin of the type button and the right margin of the tags button.
        /// </summary>
        private static readonly double ButtonMargin = Platform.IsMac ? 0 : 10;

        /// <summary>
        /// `UpdateHeight` sums these values. `ExpanderHeight` matches the 18 requested for
        /// `_expanderBox`, so the two must change together.
        /// </summary>
        private const int ExpanderHeight = 18;
        private const int MinEditorHeight = 20;
        private const int OptionsHeight = 24;
        /// <summary>
        /// Delay passed to `UiHelper.RunAfter` before placeholder text is assigned to the editor.
        /// </summary>
        private const int FocusDelay = 50;

        /// <summary>
        /// Invoked in `Dispose` after `CommitThoughts`, so handlers can already read
        /// `CreatedThoughts`.
        /// </summary>
        public EventHandler DialogClosed;

        /// <summary>
        /// Null means no type is chosen; this value is passed to `TypePopup` and to
        /// `CreateThoughts` for new thoughts.
        /// </summary>
        private Guid? _selectedTypeId;

        private BrainContext _context;
        private Guid _sourceThoughtId;
        private ThoughtRelation _relation;
        /// <summary>
        /// Set only by the list constructor, and only after the chained constructor has finished;
        /// otherwise null. `CommitThoughts` uses a count above one to pick the multi-source type
        /// and tag operations.
        /// </summary>
        private List<Guid> _sourceThoughtIds;

        /// <summary>
        /// Theme colours read in the constructor, used whenever no type colour overrides them.
        /// </summary>
        private ColorValue _defaultForeColor;
        private ColorValue _defaultBackColor;
        /// <summary>
        /// Colours of the selected type; null when no type is selected, which makes `UpdateColors`
        /// fall back to the theme defaults.
        /// </summary>
        private ColorValue? _typeForeColor;
        private ColorValue? _typeBackColor;

        private Button _typeButton;
        private Button _tagsButton;
        private TagsPopup _tagsPopup;
        private TypePopup _typePopup;
        private HBox _optionsBox;
        /// <summary>
        /// Starts from `Session.Current.ShowAddOptions` and is stored back there in `Dispose`.
        /// </summary>
        private bool _showOptions;
        /// <summary>
        /// Last height reported by the editor; `UpdateHeight` raises it to at least
        /// `MinEditorHeight`.
        /// </summary>
        private float _editorHeight;
        private HBox _expanderBox;

        /// <summary>
        /// Added to the top of the popup rectangle in `ShowTypePopup` and `ShowTagsPopup`.
        /// </summary>
        private int _popupOffset = Platform.IsMac ? 6 : 0;

        /// <summary>
        /// Tags applied to every linked or created thought in `CommitThoughts`; the entries come
        /// from `Brain.GetTags()`.
        /// </summary>
        private List<Thought> _selectedTags = new List<Thought>();
        public List<Thought> CreatedThoughts { get; private set; }

        /// <summary>
        /// With an app font size of 20, `BuildLayout` computes scale 20/16 = 1.25 and width 400; a
        /// size of 12 gives 0.75, raised to 1, so the width stays 320. The editor font is never
        /// smaller than `_minFontSize`.
        /// </summary>
        private float _baseFontSize = 16;
        private float _minFontSize = 14;

        /// <summary>
        /// Chooses the editor suggestion mode, the placeholder text, the branch taken in
        /// `CommitThoughts`, and whether the expander row is visible.
        /// </summary>
        private ThoughtKind _kind = ThoughtKind.Normal;

        /// <summary>
        /// Default button labels, restored when no type or no tag is selected.
        /// </summary>
        private string _typeButtonText = Localizer.GetText(Decode("~()#9:J?\u001A\u0016õàæáÌÑÅÁÝÍ²¤±¨Ì½\u0089\u0087\u009B", "¼¤ñæß¦"));
        private string _tagsButtonText = Localizer.GetText(Decode("MyvrJK\u001Dn)':15\u0010;\0\u0016ðâüáõÆÙ\u009FìÞ¡¾", ""));

        /// <summary>
        /// Created during field initialisation, before `BuildLayout` packs it; its image is
        /// assigned in `UpdateOptions`.
        /// </summary>
        private ImageButton _expandButton =
            new ImageButton(Unscramble("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âº\u0097cnud0gYGN.&<x\u001C\u0016\u0019\u001D\u000EÄèùû²ÓÄÖ", ""), ButtonStyle.AlwaysBorderless);

        public bool IsCancelled { get; set; }

        private BrainClient Brain { get { return _context.Brain; } }

        /// <summary>
        /// The order matters: `BuildLayout` creates `Editor` and both buttons, which `AttachEvents`
        /// and `InitializeEditor` then use. The theme colours must be read before `UpdateColors`.
        /// </summary>
        public AddThoughtsDialog(BrainContext context, Guid sourceThoughtId,
                                 ThoughtRelation relation,
                                 ThoughtKind kind) : base(context)
        {
            _context = context;
            _sourceThoughtId = sourceThoughtId;
            _relation = relation;

            _kind = kind;
            _showOptions = Session.Current.ShowAddOptions;

            BuildLayout();

            AttachEvents();

            InitializeEditor();

            CreatedThoughts = new List<Thought>();

            BrainTheme theme = Brain.Settings.Theme;
            _defaultForeColor = theme.Colors.Foreground;
            _defaultBackColor = theme.Colors.Background;

            UpdateColors();

            // A child of a type gets that type, and the type button is locked. A child of a tag
            // starts with that tag selected.
            if (relation == ThoughtRelation.Child)
            {
                Thought sourceThought = ((BrainClient)context.Brain).GetThoughtInfo(sourceThoughtId).Thought;
                if (sourceThought.Kind == ThoughtKind.Type)
                {
                    SetSelectedType(sourceThoughtId);
                    _typeButton.Sensitive = false;
                    return;
                }
                else if (sourceThought.Kind == ThoughtKind.Tag)
                {
                    AddSelectedTag(sourceThoughtId);
                }
            }
        }
        public ThoughtRelation Relation { get { return _relation; } }
        public ThoughtKind Kind { get { return _kind; } }

        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, so the key needs at least
        /// four. Each character at index i is XORed with (seed + 7·i) % 255. For a seed of 100,
        /// index 2 is XORed with 114. Because XOR undoes itself, running the same key over the
        /// output restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Uses the same seed and XOR scheme as `Decode`, so the two functions return identical
        /// results for identical arguments.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// The two popup buttons get their click handlers first. The `TextChanged` handler then
        /// normalises the editor text after every edit.
        /// </summary>
        private void AttachEvents()
        {
            AttachTagsButton();
            AttachTypeButton();

            Editor.TextChanged += (sender, message_) =>
            {
                // When the text contains the decoded marker, it is split on newline characters and
                // every line is trimmed. The lines are rejoined with a decoded separator placed
                // only between lines, never before the first one.
                if (Editor.Text.Contains(Decode("\r", "¦\u0093RzFú\u0012B;×ý")))
                {
                    var lines = Editor.Text.Split('\n');

                    var sb = new StringBuilder();
                    {

                        int line_index = 0;

                        foreach (var line in lines)
                        {
                            if (line_index > 0)
                            {
                                sb.Append(Decode("ÍÝ", ""));
                            }

                            sb.Append(line.Trim());
                            ++line_index;
                        }
                    }

                    Editor.Text = sb.ToString();
                }

                // Strips every occurrence of a decoded string from the text after the line
                // handling above.
                if (Editor.Text.Contains(Decode("}", "")))
                {
                    Editor.Text =
                        Editor.Text.Replace(Decode("Ø", ""), "");
                }
            };
        }

        /// <summary>
        /// Clicks are ignored while the type popup is already showing, so a second click does not
        /// rebuild it.
        /// </summary>
        private void AttachTypeButton()
        {
            _typeButton.Clicked += (sender, e_) =>
            {
                if (_typePopup != null && _typePopup.IsShown)
                    return;

                ShowTypePopup();
            };
        }

        /// <summary>
        /// `CloseOpenPopups` runs first, so the tags popup cannot stay open alongside this one. The
        /// popup is anchored to the button's screen bounds, widened to 300 and shifted by
        /// `_popupOffset`.
        /// </summary>
        public void ShowTypePopup()
        {
            CloseOpenPopups();

            Rectangle rect = WidgetHelper.GetScreenBounds(_typeButton);
            rect.Width = 300;
            rect.Top += _popupOffset;

            _typePopup = new TypePopup(Content, rect, _typeButton.ParentWindow, Brain, _selectedTypeId, true, true,
                                       Localizer.GetText(Decode("", "")));

            // Focus leaves the editor before the selection is handled and returns to it only when
            // `HandleTypeSelection` reports that the popup closed.
            _typePopup.ItemActivated += (sender, e_) =>
            {
                if (e_.SelectedCount > 0)
                {
                    if (Editor.HasFocus)
                    {
                        _typeButton.SetFocus();
                    }

                    if (HandleTypeSelection(_typePopup, e_.Item))
                    {
                        Editor.SetFocus();
                    }
                }
            };

            // Closing the popup by any route disposes it, so the next click creates a fresh one.
            _typePopup.Closed = () =>
                {
                    _typePopup.Dispose();
                };
        }

        /// <summary>
        /// Trims the name. A blank name returns a failed result without calling the brain;
        /// otherwise the type is created under `parentId` for the current session user.
        /// </summary>
        public static CreateThoughtResult CreateType(BrainClient brain, Guid parentId, string typeName)
        {
            string file_name = typeName.Trim();

            if (file_name.Length == 0)
                return Result<CreateThoughtResult>.Fail(new string[] { Decode("", "ªúw\"a®EÙ\u0003") });

            return brain.CreateType(parentId, file_name, Session.Current.UserInfo);
        }

        /// <summary>
        /// Returns true when the popup was disposed. Create-new with blank search text shows a
        /// message and leaves the popup open. A non-blank search text creates a type with
        /// `Guid.Empty` as parent and selects it; a failure is only logged.
        /// </summary>
        private bool HandleTypeSelection(ThoughtPickerPopup popup, PickerItem item)
        {
            var close = true;

            if (item.Action == PickerAction.Select)
            {
                SetSelectedType(item.Thought.Id);
            }
            else if (item.Action == PickerAction.CreateNew)
            {
                if (popup.SearchText.Trim().Length == 0)
                {
                    close = false;

                    popup.ShowMessage(Localizer.GetText(Decode("", "û_DãíÚ")), true);
                }
                else
                {
                    var result = CreateType(Brain, Guid.Empty, popup.SearchText);

                    if (result.Succeeded())
                    {
                        SetSelectedType(result.Id);
                    }
                    else
                    {
                        _log.Error(LogFormat.Format(Decode("vVW))7z\u0015\u0007O\u0015\u000Fáêæü\u0080ÓÆÚÉ¤¢¥ø«\u009F\u009D\u0091Ûx:l", "ø9¦W\u001A\u0001NÒ"),
                                                    popup.SearchText));
                    }
                }
            }
            else if (item.Action == PickerAction.Clear)
            {
                SetSelectedType(null);
            }

            // Runs for every action so the editor always shows the colours of whatever type is now
            // selected.
            UpdateColors();

            if (close && popup != null)
                popup.Dispose();

            return close;
        }

        /// <summary>
        /// A non-null id must match exactly one item in `Brain.GetTypes()`, because `Single` throws
        /// otherwise. Null restores the default label and clears the type colours.
        /// </summary>
        private void SetSelectedType(Guid? typeId)
        {
            _selectedTypeId = typeId;

            if (_selectedTypeId != null)
            {
                var type = Brain.GetTypes().GetItems().Single(t => t.Id == _selectedTypeId);
                _typeButton.Label = type.Name;

                _typeBackColor = type.BackgroundColor;
                _typeForeColor = type.ForegroundColor;
            }
            else
            {
                _typeButton.Label = _typeButtonText;

                _typeForeColor = null;
                _typeBackColor = null;
            }
        }

        /// <summary>
        /// Clicks are ignored while the tags popup is showing.
        /// </summary>
        private void AttachTagsButton()
        {
            _tagsButton.Clicked += (sender, e_) =>
            {
                if (_tagsPopup != null && _tagsPopup.IsShown)
                    return;

                ShowTagsPopup();
            };
        }

        /// <summary>
        /// Hides and disposes each popup that exists and is not yet disposed, so calling it
        /// repeatedly is harmless.
        /// </summary>
        private void CloseOpenPopups()
        {
            if (_tagsPopup != null && !_tagsPopup.IsDisposed)
            {
                _tagsPopup.Hide();
                _tagsPopup.Dispose();
            }

            if (_typePopup != null && !_typePopup.IsDisposed)
            {
                _typePopup.Hide();
                _typePopup.Dispose();
            }
        }

        /// <summary>
        /// Like `ShowTypePopup`, but the popup is preloaded with the ids of the currently selected
        /// tags so they appear checked.
        /// </summary>
        public void ShowTagsPopup()
        {
            CloseOpenPopups();

            Rectangle rect = WidgetHelper.GetScreenBounds(_tagsButton);
            rect.Width = 300;
            rect.Top += _popupOffset;

            _tagsPopup = new TagsPopup(Content, rect, _tagsButton.ParentWindow, Brain, GetSelectedTagIds(), true, true,
                                       Localizer.GetText(Decode("DnoysD\u0004ePP3*</2\u001B\u001F\u0007\u001B÷øúÿÒ\u0086îÅÎ\u00AD¬¼\u008D\u0081\u0080\u009D", "ïHÎøñÉÚ\u009E&")));

            _tagsPopup.ItemActivated += (sender_, e_) =>
            {
                if (e_.SelectedCount > 0)
                {
                    // When adding children of a tag, that source tag cannot be deselected: the
                    // item is forced back to checked and the activation is ignored.
                    if (e_.Item.Thought.Id == _sourceThoughtId
                     && _relation == ThoughtRelation.Child)
                    {
                        e_.Item.IsChecked = true;
                        return;
                    }

                    HandleTagSelection(
                                       _tagsPopup,
                                       e_.Item);
                }
            };

            _tagsPopup.Closed = () =>
                {
                    _tagsPopup.Dispose();
                };
        }

        /// <summary>
        /// The trimmed input has a decoded string replaced, then it is split on semicolons. Each
        /// trimmed, non-empty piece becomes one `brain.AddTag` call on `thoughtId`. `onTagAdded`
        /// receives the id of each tag added successfully.
        /// </summary>
        public static void AddTags(BrainClient brain, Guid thoughtId, string tagNames, Action<Guid> onTagAdded)
        {
            string file_name = tagNames.Trim();

            if (file_name.Length > 0)
            {
                file_name = file_name.Trim();
                file_name = file_name.Replace(Decode("!", "ö²à\u0082Z~"), Decode("Â", "\téá%v\u0095Ý"));

                foreach (var thought_id in file_name.Split(';'))
                {
                    var id = thought_id.Trim();

                    if (id.Length > 0)
                    {
                        var thought = brain.AddTag(thoughtId, id, Session.Current.UserInfo);

                        if (thought.Succeeded() && onTagAdded != null)
                        {
                            onTagAdded(thought.Id);
                        }
                        else
                        {
                            _log.Error(LogFormat.Format(Decode("", "öÂQÊ?Ú\r"),
                                                        new object[]
                                                        {
                                                            id,
                                                        }));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Select adds or removes the tag according to its checkbox. Create-new with blank search
        /// text shows a message. Otherwise it creates the typed tags with `Guid.Empty` as thought
        /// id, selects them, then disposes and reopens the popup so the new tags are listed as
        /// checked.
        /// </summary>
        private void HandleTagSelection(ThoughtPickerPopup popup, PickerItem item)
        {
            if (item.Action == PickerAction.Select)
            {
                if (item.IsChecked)
                {
                    AddSelectedTag(item.Thought.Id);
                }
                else
                {
                    RemoveSelectedTag(item.Thought.Id);
                }

                UpdateTagsLabel();
            }
            else if (item.Action == PickerAction.CreateNew)
            {
                if (popup.SearchText.Trim().Length == 0)
                {
                    popup.ShowMessage(Localizer.GetText(Decode("þß²»®±¸Ê®\u009C\u008DdzNX|IN", "\u00038½ºÓ\u0097")),
                                      true);
                    return;
                }

                AddTags(Brain, Guid.Empty, popup.SearchText, tagId =>
                    {
                        AddSelectedTag(tagId);
                    });

                UpdateTagsLabel();

                if (popup != null)
                {
                    popup.Dispose();
                    // `ShowTagsPopup` calls `CloseOpenPopups`, which skips this popup because it
                    // was just disposed.
                    ShowTagsPopup();
                }
            }
        }

        /// <summary>
        /// The id must match exactly one tag in `Brain.GetTags()`; the label is refreshed after
        /// each change.
        /// </summary>
        private void AddSelectedTag(Guid tagId)
        {
            var tag = Brain.GetTags().GetItems().Single(t => t.Id == tagId);
            _selectedTags.Add(tag);

            UpdateTagsLabel();
        }
        private void RemoveSelectedTag(Guid tagId)
        {
            var tag = Brain.GetTags().GetItems().Single(t => t.Id == tagId);
            _selectedTags.Remove(tag);

            UpdateTagsLabel();
        }

        /// <summary>
        /// Joins the display names with a decoded separator, or uses the default label when nothing
        /// is selected. If the label would be wider than `HalfWidth`, it switches to the tag count
        /// followed by a decoded string and the default label, for example "3" plus that text.
        /// </summary>
        private void UpdateTagsLabel()
        {
            var names = GetSelectedTagNames();

            var text = string.Join(Decode("\u009C\u0097", "4wz\u008A"), names);

            if (text == "")
            {
                text = _tagsButtonText;
            }

            _tagsButton.Label = text;

            if (_tagsButton.Surface.GetPreferredSize().Width > HalfWidth)
            {
                _tagsButton.Label = names.Count + Decode("\u000B", "ðÜäxðftî]å\u0017¡}_\u009F") + _tagsButtonText;
            }
        }

        /// <summary>
        /// Names are looked up fresh through `GetTags().Get` by id, so the button shows the current
        /// display names rather than the names stored in `_selectedTags`.
        /// </summary>
        private List<string> GetSelectedTagNames()
        {
            var names = new List<string>();
            var added_files = _selectedTags;
            foreach (var thought in added_files)
            {
                names.Add(Brain.GetTags().Get(thought.Id).DisplayName);
            }

            return names;
        }

        /// <summary>
        /// Supplies the checked ids to a new `TagsPopup`.
        /// </summary>
        private List<Guid> GetSelectedTagIds()
        {
            var ids = new List<Guid>();
            var added_files = _selectedTags;
            foreach (var thought in added_files)
            {
                ids.Add(thought.Id);
            }

            return ids;
        }

        /// <summary>
        /// The first id becomes the primary source, so the list must not be empty. The full list is
        /// stored only after the chained constructor has run, so it is still null during that
        /// constructor's logic.
        /// </summary>
        public AddThoughtsDialog(BrainContext context, List<Guid> sourceThoughtIds, ThoughtRelation relation, ThoughtKind kind)
            : this(context, sourceThoughtIds[0], relation,
                   kind)
        {
            _sourceThoughtIds = sourceThoughtIds;
        }
        /// <summary>
        /// Suggestions follow `_kind`. Accepting the editor disposes the dialog, which commits
        /// through `Dispose`. Input is capped at 1024 characters.
        /// </summary>
        private void InitializeEditor()
        {
            Editor.SourceThoughtId = _sourceThoughtId;

            if (_kind == ThoughtKind.Type)
            {
                Editor.SuggestionMode = SuggestionKind.Types;
            }
            else if (_kind == ThoughtKind.Tag)
            {
                Editor.SuggestionMode = SuggestionKind.Tags;
            }
            else
            {
                Editor.SuggestionMode = SuggestionKind.Thoughts;
            }

            Editor.Accepted += (sender, args) =>
                {
                    this.Dispose();
                };

            Editor.SetMaxLength(1024);

            _typeButton.Label = _typeButtonText;
            _tagsButton.Label = _tagsButtonText;
        }

        public void ClearText()
        {
            Editor.Text = "";
            Editor.ClearSuggestions();
        }
        /// <summary>
        /// First it collects the chosen suggestions and the remaining free text; if the editor is
        /// blank and nothing was chosen, it does nothing. Modifier keys are read at this point,
        /// that is, when the dialog is disposed.
        /// </summary>
        private void CommitThoughts()
        {
            List<SearchResult> selectedResults;

            string newText;

            selectedResults = Editor.GetSelectedSuggestions(out newText);

            if (Editor.Text.Trim().Length == 0 && selectedResults.Count() == 0)
            {
                return;
            }

            if (_kind == ThoughtKind.Normal)
            {
                // Every chosen suggestion is linked with `_relation`. With Alt held, the primary
                // link runs source to suggestion for Parent and suggestion to source for Child.
                // Each chosen suggestion also receives every selected tag by name.
                if (selectedResults.Count() > 0)
                {
                    foreach (var x in selectedResults)
                    {
                        Brain.Link(_sourceThoughtId, x.ThoughtId, _relation);

                        if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
                        {
                            if (_relation == ThoughtRelation.Parent)
                            {
                                Brain.LinkAsPrimary(_sourceThoughtId, x.ThoughtId);
                            }
                            else if (_relation == ThoughtRelation.Child)
                            {
                                Brain.LinkAsPrimary(x.ThoughtId, _sourceThoughtId);
                            }
                        }

                        if (_selectedTags.Count > 0)
                        {
                            foreach (var thought in _selectedTags)
                            {
                                Brain.AddTag(x.ThoughtId, thought.Name, Session.Current.UserInfo);
                            }
                        }
                    }
                }

                if (newText.Trim().Length > 0)
                {
                    // The new thoughts are selected either for a Jump relation or when the session
                    // auto-selects new thoughts.
                    var selectNew = _relation == ThoughtRelation.Jump ||
                                    Session.Current.AutoSelectNew;

                    var to_thoughts_ = Brain.CreateThoughts(_sourceThoughtId,
                                                            _relation,
                                                            newText, ThoughtKind.Normal, _selectedTypeId, Session.Current.UserInfo, true, selectNew);

                    if (!to_thoughts_.Failed())
                    {
                        // Every created thought is marked new, gets the selected tags and is added
                        // to `CreatedThoughts`. The Alt primary link is applied only when exactly
                        // one thought was created under a Parent relation.
                        foreach (var thought in to_thoughts_.Thoughts)
                        {
                            Brain.MarkAsNew(thought.Id);

                            if (_selectedTags.Count > 0)
                            {
                                foreach (var added_thought in _selectedTags)
                                {
                                    Brain.AddTag(thought.Id, added_thought.Name, Session.Current.UserInfo);
                                }
                            }

                            if (to_thoughts_.Thoughts.Count == 1 && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt) && _relation == ThoughtRelation.Parent)
                            {
                                Brain.LinkAsPrimary(_sourceThoughtId,
                                                    thought.Id);
                            }

                            CreatedThoughts.Add(thought);
                        }
                    }
                }
            }
            else if (_kind == ThoughtKind.Type)
            {
                CreateThoughtResult typeResult;

                // For types and tags the whole trimmed editor text is used, not the free text left
                // after suggestions. With more than one source id, the type is created with all of
                // them as supertypes; otherwise it goes under the single source.
                if (_sourceThoughtIds != null && _sourceThoughtIds.Count > 1)
                {
                    typeResult = Brain.CreateTypeWithSuperTypes
                        (_sourceThoughtIds, Editor.Text.Trim(), Session.Current.UserInfo);
                }
                else
                {
                    typeResult = Brain.CreateType(
                                                  _sourceThoughtId,
                                                  Editor.Text.Trim(),
                                                  Session.Current.UserInfo);
                }

                // On failure only the first error is logged and nothing is added to
                // `CreatedThoughts`.
                if (!typeResult.Succeeded())
                {
                    _log.Error(LogFormat.Format(Decode("°\u008Evd`9SBZAU--q,7\t\u0018\u0013\u0013ö©äîîÀ\u0096\u0093", "") + typeResult.Errors[0]));
                    return;
                }

                var createdType = Brain.GetThoughtInfo(typeResult.Id).Thought;

                CreatedThoughts.Add(createdType);

                // The new type is activated only when there is a real source thought.
                if (_sourceThoughtId != Guid.Empty)
                {
                    Brain.Activate(typeResult.Id, true, null);
                }
            }
            else if (_kind == ThoughtKind.Tag)
            {
                CreateThoughtResult tagResult;

                // With one or no source in the list, the tag is added to the single source;
                // otherwise it is added to every source id.
                if (_sourceThoughtIds == null || _sourceThoughtIds.Count <= 1)
                {
                    tagResult = Brain.AddTag(_sourceThoughtId,
                                             Editor.Text.Trim(),
                                             Session.Current.UserInfo);
                }
                else
                {
                    tagResult = Brain.AddTagToAll(
                                                  _sourceThoughtIds,
                                                  Editor.Text.Trim(),
                                                  Session.Current.UserInfo);
                }

                if (!tagResult.Succeeded())
                {
                    _log.Error(LogFormat.Format(Decode("ZT_[Ib:5#*\u000C\u0002\u0014ZõààãúÌß\u0092Í¡\u00A0ôõ", "") + tagResult.Errors[0]));
                    return;
                }

                Thought bd = Brain.GetThoughtInfo(tagResult.Id).Thought;

                CreatedThoughts.Add(bd);
            }
        }

        /// <summary>
        /// Applies the selected type's colours to the editor, or the theme colours when no type is
        /// selected.
        /// </summary>
        private void UpdateColors()
        {
            UpdateForeground();
            UpdateBackground();
        }

        private void UpdateForeground()
        {
            Color clr;

            if (_typeForeColor != null)
            {
                clr = UiHelper.ToXwtColor(_typeForeColor.Value);
            }
            else
            {
                clr = UiHelper.ToXwtColor(_defaultForeColor);
            }

            Editor.TextColor = clr;
        }
        private void UpdateBackground()
        {
            if (_typeBackColor != null)
            {
                Editor.BackgroundColor = UiHelper.ToXwtColor(_typeBackColor.Value);
            }
            else
            {
                Editor.BackgroundColor = UiHelper.ToXwtColor(_defaultBackColor);
            }
        }

        /// <summary>
        /// The order matters: committing first lets `DialogClosed` handlers see `CreatedThoughts`.
        /// Closing the editor is queued with `Application.Invoke` rather than done inline. The
        /// options state is saved before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            CommitThoughts();

            DialogClosed?.Invoke(this, EventArgs.Empty);

            Application.Invoke(() =>
            {
                Editor.Close();
            });

            Session.Current.ShowAddOptions = _showOptions;

            base.Dispose(disposing);
        }

        /// <summary>
        /// With a width of 320, this gives 160 on Mac and 146 elsewhere. It is used for the button
        /// widths and as the overflow limit for the tags label.
        /// </summary>
        private double HalfWidth { get { return Platform.IsMac ? Width / 2 : (Width / 2) - 14; } }
        public ThoughtEditor Editor { get; private set; }

        /// <summary>
        /// Setting the same value does nothing; any change rebuilds the options state through
        /// `UpdateOptions`.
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

        private bool IsNormalKind { get { return _kind == ThoughtKind.Normal; } }

        /// <summary>
        /// Sizes the window from the font scale, then creates the editor row, the hidden options
        /// row with the type and tags buttons, and the expander row. It ends with `UpdateOptions`,
        /// which sets the real height and the expander icon.
        /// </summary>
        private void BuildLayout()
        {
            float scale = Math.Max(1, AppSettings.Instance.FontSize / _baseFontSize);

            Width = Math.Round(320 * scale);
            Height = 56;

            VBox vbox = new VBox {Spacing = 0, Margin = 0, ExpandVertical = false};
            Content = vbox;

            HBox hbox = new HBox {MarginTop = Platform.IsMac ? 6 : 5};
            vbox.PackStart(hbox);

            if (Platform.IsMac)
            {
                hbox.Spacing = 6;
            }
            else
            {
                hbox.Spacing = 3;
            }

            Editor =
                new ThoughtEditor(_context,
                                  ThoughtEditor.EditorMode.AddThoughts,
                                  false, true, false, false, false,
                                  false, false, false, false);

            Editor.LeftIndent = -8;

            // The placeholder is set after `FocusDelay` rather than immediately; returning false
            // makes the callback run once.
            UiHelper.RunAfter(FocusDelay, () =>
                {
                    if (_kind == ThoughtKind.Type)
                    {
                        Editor.Placeholder =
                            Localizer.GetText(Unscramble("(\u001A\u001Bíçè¸ÞÖÎÓÍ¥\u0093¦º©\u0084\u0082\u0085ÖToa`{K^eAO#\u000356\u0007", "~M¹æ\u00AD=\"ñBkq"));
                    }
                    else if (_kind == ThoughtKind.Tag)
                    {
                        Editor.Placeholder =
                            Localizer.GetText(Unscramble("", "âÈì~ÑCZt"));
                    }
                    return false;
                });

            // The editor is 16 narrower than the window, and its 8 left margin centres it.
            Editor.WidthRequest = Width - 16;
            Editor.MarginLeft = 8;

            var font = Font.FromName(AppSettings.Instance.ActiveBrain.Settings.Theme.FontName).WithSize(Math.Max(_minFontSize,
                                                                                                                  AppSettings.Instance.FontSize));

            Editor.Font = font;
            // Each editor height change resizes the window, except after disposal.
            Editor.HeightChanged += (sender, e_) =>
                {
                    _editorHeight = e_.Height;

                    if (IsDisposed == false)
                    {
                        UpdateHeight();
                    }
                };

            hbox.PackStart(Editor);

            _optionsBox =
                new HBox
                    {
                        VerticalPlacement = WidgetPlacement.Center,
                        MarginTop = 6,
                        Visible = false
                    };

            if (Platform.IsMac)
            {
                _optionsBox.HeightRequest = 24;
            }

            vbox.PackStart(_optionsBox);

            // The buttons use 80 percent of the row's font size.
            var font_ = hbox.Font.WithSize(hbox.Font.Size * 0.8);

            _typeButton = new PickerButton
            {
                Font = font_,
                MarginLeft = ButtonMargin,
                MinWidth = HalfWidth,
                WidthRequest = HalfWidth
            };

            _optionsBox.PackStart(_typeButton);

            _tagsButton = new PickerButton
            {
                Font = font_,
                MarginRight = ButtonMargin,
                MinWidth = HalfWidth,
                WidthRequest = HalfWidth
            };

            _optionsBox.PackStart(_tagsButton);

            // When the feature is locked, both picker buttons are hidden and replaced by a notice
            // and an upgrade button.
            if (Session.IsFeatureUnlocked == false)
            {
                _tagsButton.Visible = false;
                _typeButton.Visible = false;

                _optionsBox.PackStart(new NoticeLabel(
                                                      Localizer.GetText(Unscramble("", "²V\u00154âÙï")))
                                                      {
                                                          MarginBottom = 2,
                                                          MarginLeft = 5
                                                      });

                var upgradeButton = new ImageButton(Session.Icons.Get(Unscramble("ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-C|yxC^\u001Ak0&~'0\u0002", "@ÑÓ¬NÇ®UH30\u000B")), ButtonStyle.Flat);

                upgradeButton.ButtonClicked += (sender_, e_) =>
                    {
                        Session.ShowUpgrade(null);
                    };

                _optionsBox.PackStart(upgradeButton);
            }

            // The expander, and with it access to the options row, is visible only when adding
            // normal thoughts.
            _expanderBox = new HBox { HeightRequest = 18, Visible = IsNormalKind, MarginTop = 8};

            vbox.PackStart(_expanderBox);

            _expanderBox.PackEnd(_expandButton);

            _expandButton.ButtonClicked += (sender, e_) =>
                {
                    ShowOptions = !ShowOptions;
                };

            this.UpdateOptions();
        }

        protected override double VerticalOffset { get { return -18; } }

        /// <summary>
        /// With the editor at 20 and a bottom margin of 12, the height is 20 + 18 + 12 = 50;
        /// showing the options adds 24, giving 74.
        /// </summary>
        private void UpdateHeight()
        {
            bool expanded = _showOptions && IsNormalKind;

            _editorHeight = Math.Max(_editorHeight, MinEditorHeight);

            float height = _editorHeight + ExpanderHeight + BottomMargin;

            if (expanded == true)
            {
                height += OptionsHeight;
            }

            Height = height;
        }

        /// <summary>
        /// Options count as expanded only for normal thoughts. This sets the expander icon, the
        /// height, the margins and the row visibility. The editor bottom padding is set after a
        /// short delay, and the placeholder depends on the kind, with a suffix when expanded. Focus
        /// ends on the editor.
        /// </summary>
        private void UpdateOptions()
        {
            bool expanded = _showOptions == true && IsNormalKind;

            string msg;

            _expandButton.Image = expanded == true
                                      ? UiHelper.LoadIcon(Unscramble("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002qO5< 8.J*\0\u000BïðÛå²ÓÄÖ", "ô\u0081Z¹ô"), true)
                                      : UiHelper.LoadIcon(Unscramble("", "óó)Æ\u0004\u009DGø¡"), true);

            UpdateHeight();

            if (expanded == true)
            {
                _expanderBox.MarginTop = Platform.IsMac ? 1 : 8;
            }
            else
            {
                _expanderBox.MarginTop = 7;
            }

            _optionsBox.Visible = expanded;

            UiHelper.RunAfter(10, () =>
                {
                    Editor.BottomPadding = expanded ? OptionsHeight + EditorBottomPadding : EditorBottomPadding;
                    return false;
                });

            switch (_kind)
            {
            case ThoughtKind.Tag:
                msg = Localizer.GetText(Unscramble("·\u0093ce\u007Fp0f^V[5-\u001B>2\u0011\u000C\u001A\r®ÓæúéÄÂÅìÞ¡\u0083µ¶\u0087", "bÁõÙ\u0083¨¯J\u009A"));
                break;
            case ThoughtKind.Type:
                msg = Localizer.GetText(Unscramble("})&\":;M)\u0003\u001D\u001EòèÀóÍÜ×ßÊë\u0098»µ\u0094\u008F\u0087\u0082©||vT@EJ", "~Þ*±=\u0014\u0083g8"));
                break;
            default:
            case ThoughtKind.Normal:
                msg = Localizer.GetText(Unscramble("cGTP,-\u007F\u001B-\u0003\u000C\0\u001EÖáÿâùÍØ\u009Dî©§º±µ\u0090¥\u0093\u0094d", "Oæ$Ìf\u001A¯#"));
                break;
            }

            if (expanded == true)
            {
                msg = msg + Unscramble("\u0005P\u0013", "á»¦àR¤QìÐ") + Localizer.GetText(Unscramble("²\u0094d`|}\u000Fk]S\\0.\u00061\u000F\u0012\t\u001D\u0008\u00ADÏéìíÇåÝÕ¶º", "R\u0097Ô8èæLcÂ4\u0084Ð"));
            }

            UiHelper.RunAfter(FocusDelay, () =>
                {
                    Editor.Placeholder = msg;
                    return false;
                });

            Editor.SetFocus();
        }

        /// <summary>
        /// Focus requests for the popover go straight to the editor.
        /// </summary>
        protected override void FocusContent()
        {
            Editor.SetFocus();
        }
    }
}
