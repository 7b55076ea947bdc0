/*
 * Shows a small dropdown with a text entry for adding thoughts, a type or a tag next to one anchor
 * thought, and applies what was entered when the dialog is disposed. The constructor builds the
 * widgets first, then wires their events, and then sets up the entry and its colors. For normal
 * thoughts, an options row holds a type button and a tags button. Each button opens a picker whose
 * results are stored in _selectedTypeId and _selectedTags, and are shown as button labels and
 * entry colors. Completing the entry disposes the dialog, and Dispose runs Commit, which reads the
 * entry's selected items and leftover text and calls Brain to create links, thoughts, types or
 * tags, collecting new thoughts in CreatedThoughts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Data;
using WelreLio.Data.Search;
using WelreLio.Drawing;
using WelreLio.SkiaCommon.Controls;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.SkiaCommon
{
    /// <summary>
    /// Everything the user picks is held in fields and has no effect on the brain until Dispose
    /// calls Commit.
    /// </summary>
    public class BrainDropdownInfoDialog : BaseDropdownDialog, CancellableDialog
    {
        /// <summary>
        /// Raised from Dispose after Commit has run, with this dialog as sender and
        /// EventArgs.Empty.
        /// </summary>
        public EventHandler DismissTimerSstop;
        /// <summary>
        /// Used to record failures when creating types or tags.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("®jlRe\u007FLB\u001D~$;$\"2\u0014E1\u000BåæúðÈËÅÄß×²\u0089½º\u008E\u0086\u0097", ""));

        /// <summary>
        /// Serves both as the height of the toggle row and as a fixed part of the dialog height in
        /// UpdateHeight.
        /// </summary>
        private const int TopPadding = 18;
        /// <summary>
        /// Floor for the entry text height, so an empty or tiny entry still gets a usable dialog
        /// height.
        /// </summary>
        private const int MinTextHeight = 20;
        /// <summary>
        /// Extra height added to the dialog when the options row is visible; it is also the options
        /// row height on Mac and part of the entry's extra bottom space.
        /// </summary>
        private const int OptionsRowHeight = 24;
        /// <summary>
        /// Milliseconds to wait before setting the entry placeholder.
        /// </summary>
        private const int PlaceholderDelay = 50;

        /// <summary>
        /// Added below the text in UpdateHeight: 14 on Mac, 12 elsewhere.
        /// </summary>
        private static readonly int BottomMargin = Platform.IsMac ? 14 : 12;
        /// <summary>
        /// Extra bottom space for the entry when the options row is hidden; OptionsRowHeight is
        /// added on top when it is shown.
        /// </summary>
        private static readonly int EntryBottomSpace = Platform.IsMac ? 6 : 4;

        /// <summary>
        /// Outer margin of the type and tags buttons, left for the type button and right for the
        /// tags button.
        /// </summary>
        private static readonly double ButtonSideMargin = Platform.IsMac ? 0 : 10;

        /// <summary>
        /// Null means no type is chosen; the value is handed to CreateThoughts and to the type
        /// picker as the current selection.
        /// </summary>
        private Guid? _selectedTypeId;
        private Guid _thoughtId;
        private ThoughtRelation _relation;
        /// <summary>
        /// Set only by the list constructor, after the chained constructor has finished; more than
        /// one id switches type and tag commits to the multi-thought Brain calls.
        /// </summary>
        private List<Guid> _thoughtIds;
        /// <summary>
        /// Theme colors, used whenever no type color overrides them.
        /// </summary>
        private BrainColor _defaultTextColor;
        private BrainColor _defaultBackgroundColor;
        /// <summary>
        /// Set from the chosen type in SetType and cleared to null when the type is removed.
        /// </summary>
        private BrainColor? _typeTextColor;
        private BrainColor? _typeBackgroundColor;
        private Button _typeButton;
        private Button _tagsButton;
        private TagPickerDialog _tagPicker;
        private TypePickerDialog _typePicker;
        private HBox _optionsBox;
        /// <summary>
        /// Starts from the saved setting and is written back to it in Dispose.
        /// </summary>
        private bool _showOptions;
        /// <summary>
        /// Last height reported by the entry; UpdateHeight raises it to at least MinTextHeight.
        /// </summary>
        private float _textHeight;
        private HBox _toggleBox;

        /// <summary>
        /// _brainView and _kind must be set before BuildLayout, because the entry is built from
        /// _brainView and the placeholder and toggle row depend on _kind. BuildLayout creates the
        /// entry and buttons that HookEvents and InitEntry then use.
        /// </summary>
        public BrainDropdownInfoDialog(BrainView brainView, Guid thoughtId, ThoughtRelation relation, ThoughtKind kind) : base(brainView)
        {
            _brainView = brainView;

            _thoughtId = thoughtId;
            _relation = relation;
            _kind = kind;
            _showOptions = DesktopApp.Settings.ShowDropdownOptions;
            BuildLayout();
            HookEvents();
            InitEntry();
            CreatedThoughts = new List<Thought>();
            var theme = Brain.Settings.Theme;
            _defaultTextColor = theme.Colors.Text;
            _defaultBackgroundColor = theme.Colors.Background;
            ApplyColors();

            // When the dialog adds children to a type, that type is preselected and its button
            // disabled. When it adds children to a tag, that tag starts out selected. Both lookups
            // use Single and throw if the id is missing.
            if (relation == ThoughtRelation.Child)
            {
                var thought = brainView.Brain.GetThoughtInfo(thoughtId).Thought;

                if (thought.Kind == ThoughtKind.Type)
                {
                    SetType(thoughtId);
                    _typeButton.Sensitive = false;
                }
                else if (thought.Kind == ThoughtKind.Tag)
                {
                    AddSelectedTag(thoughtId);
                }
            }
        }

        /// <summary>
        /// Uses the first id as the anchor, so the list needs at least one element, or indexing
        /// throws.
        /// </summary>
        public BrainDropdownInfoDialog(BrainView brainView, List<Guid> thoughtIds, ThoughtRelation relation, ThoughtKind kind) : this(brainView, thoughtIds[0], relation, kind)
        {
            _thoughtIds = thoughtIds;
        }

        public bool IsCancelled { get; set; }

        /// <summary>
        /// Filled by Commit during Dispose, so callers read it after the dialog is gone.
        /// </summary>
        public List<Thought> CreatedThoughts { get; private set; }

        private BrainView _brainView;

        private ThoughtKind _kind = ThoughtKind.Normal;
        /// <summary>
        /// Restored on the type button when the type is cleared, and on the tags button when no
        /// tags are selected.
        /// </summary>
        private string _typeButtonDefaultLabel = TheSearchHelper.ToFinalFormat(Decode("\u008A¼½\u008F\u0085\u0096ÖToa`{K^aJP6(&/\u000B\u000C\u0003Y*üüö", "dù\tgä"), 0, false);
        private string _tagsButtonDefaultLabel = TheSearchHelper.ToFinalFormat(Decode("©\u009D\u009Aoev6KNBA\\*=\0%1\u0015\t\u0001\u000Eèíü¸ÉÅÌÁ", "¯?^\u00A0s"), 0, false);
        /// <summary>
        /// Moves pickers down 6 pixels on Mac so they open just below the button.
        /// </summary>
        private int _pickerTopOffset = Platform.IsMac ? 6 : 0;
        private List<Thought> _selectedTags = new List<Thought>();
        /// <summary>
        /// The current app font size is divided by _baseFontSize to scale the dialog width;
        /// _minFontSize is the smallest size the entry font may use.
        /// </summary>
        private float _baseFontSize = 16;
        private float _minFontSize = 14;
        /// <summary>
        /// Its image is swapped in UpdateOptions to match whether the options row is shown.
        /// </summary>
        private ImageButton _toggleButton = new ImageButton(DecodeLiteral("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÒÏÈ×ÒÍë\u008E¦®\u0095\u0087\u0081\u0085ÓD~auVl@ASj;<>", "Â\u0094\u009B1YQ&"), ButtonStyle.AlwaysBorderless);

        private Brain Brain { get => _brainView.Brain; }

        public ThoughtRelation Relation => _relation;

        public ThoughtKind Kind => _kind;

        /// <summary>
        /// Half the dialog width, less 14 outside Mac. For a width of 320 this gives 160 on Mac and
        /// 146 elsewhere. UpdateTagsLabel also uses it to decide whether the joined tag names fit.
        /// </summary>
        private double ButtonWidth => Platform.IsMac ? (base.Width / 2) : (base.Width / 2) - 14;

        public ThoughtTextEntry Entry { get; private set; }

        /// <summary>
        /// The setter only relayouts when the value actually changes, since UpdateOptions also
        /// resizes the dialog and moves focus.
        /// </summary>
        public bool ShowOptions
        {
            get
            {
                return _showOptions;
            }
            set
            {
                if (_showOptions != value)
                {
                    _showOptions = value;
                    UpdateOptions();
                }
            }
        }

        /// <summary>
        /// The options row and the toggle row apply only to normal thoughts.
        /// </summary>
        private bool IsNormalThought => _kind == ThoughtKind.Normal;

        /// <summary>
        /// The seed is the sum of the first four key characters, truncated to a char. Each
        /// character is XORed with (seed + 7 × index) % 255, a value from 0 to 254, so only its low
        /// byte changes. Applying it twice with the same key restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] +
                                      key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0;i < chars.Length;i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Applies the same transform as Decode.
        /// </summary>
        private static string DecodeLiteral(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Must run after BuildLayout, because it subscribes to the buttons and the entry that
        /// BuildLayout creates.
        /// </summary>
        private void HookEvents()
        {
            HookTagsButton();
            HookTypeButton();

            // Splits the text on newlines, trims each line, and rejoins the lines with a separator
            // placed only between them; count keeps it from preceding the first line. Assigning
            // Entry.Text inside this handler raises TextChanged again.
            Entry.TextChanged += (sender, args) =>
            {
                if (Entry.Text.Contains(Decode("^", "")))
                {
                    string[] lines = Entry.Text.Split(new char[] { '\n' });
                    StringBuilder line = new StringBuilder();
                    var count = 0;
                    foreach (string text in lines)
                    {
                        if (count > 0)
                        {
                            line.Append(Decode("ÿë", "§t'\u0081XÂ)\u0015!¬b"));
                        }
                        line.Append(text.Trim());
                        count++;
                    }
                    Entry.Text = line.ToString();
                }
                // Removes every occurrence of the decoded substring from the text.
                if (Entry.Text.Contains(Decode("+", "\u001B[ëÃôå\u0096/")))
                {
                    Entry.Text = Entry.Text.Replace(Decode("Ö", "Uhâ;éÊqjÖÐQÎ¢"), "");
                }
            };
        }

        private void HookTypeButton()
        {
            // Clicks are ignored while the type picker is still active, so a second picker is not
            // opened on top of it.
            _typeButton.Clicked += (sender, args) =>
            {
                if (_typePicker != null && _typePicker.IsActive)
                {
                    return;
                }
                ShowTypeDialog();
            };
        }

        /// <summary>
        /// Any open picker is closed first, so at most one picker is live. The new one is placed at
        /// the type button's screen bounds, 300 wide, shifted by _pickerTopOffset.
        /// </summary>
        public void ShowTypeDialog()
        {
            CloseDialogs();

            Rectangle windowFrame = WidgetHelper.GetScreenBounds(_typeButton);

            windowFrame.Width = 300;
            windowFrame.Top = windowFrame.Top + _pickerTopOffset;

            _typePicker = new TypePickerDialog(Content, windowFrame,
                _typeButton.ParentWindow, Brain, _selectedTypeId, true,
                true, TheSearchHelper.ToFinalFormat(Decode("û¯¬¸´\u0085Ç¤\u009F\u0091sj|or[_G[78:?\u0012F.\u0005\u000EíìüÍÙ×Ë", "UF_ÄßÐþ{²4C"), 0, false));

            _typePicker.Finished += (sender, e) =>
            {
                // A positive response code means the picker finished with a result. Focus moves to
                // the button while the result is handled, and returns to the entry only if
                // HandleTypeResult accepted the result.
                if (e.ResponseCode > 0)
                {
                    if (Entry.HasFocus)
                    {
                        _typeButton.SetFocus();
                    }
                    if (HandleTypeResult(_typePicker, e.Result))
                    {
                        Entry.SetFocus();
                    }
                }
            };

            _typePicker.DisposeRequested = () =>
            {
                _typePicker.Dispose();
            };
        }

        /// <summary>
        /// A blank or whitespace-only name fails without touching the brain. Otherwise the trimmed
        /// name is created under parentId; HandleTypeResult passes Guid.Empty as the parent.
        /// </summary>
        public static ThoughtResult CreateType(Brain brain, Guid parentId, string name)
        {
            string trimmedName = name.Trim();
            if (trimmedName.Length == 0)
            {
                return Result<ThoughtResult>.Fail(new[] { Decode("´cdu7}DB]U5h-3}\u0001\u0006\u0002\rù©", "U=\u0011W\u0003»èP5") });
            }
            return brain.CreateType(parentId, trimmedName, DesktopApp.Settings.ChangeSource);
        }

        /// <summary>
        /// Returns false only when Create is chosen with blank search text; the picker then shows
        /// an error and stays open. Otherwise it is disposed. A failed create is logged and leaves
        /// the current type as it was. ApplyColors runs in every case, so the entry reflects the
        /// resulting type.
        /// </summary>
        private bool HandleTypeResult(PickerDialog dialog, PickerResult pickerResult)
        {
            bool result = true;
            if (pickerResult.Action == PickerAction.Selected)
            {
                SetType(pickerResult.Item.Id);
            }
            else if (pickerResult.Action == PickerAction.Create)
            {
                if (dialog.SearchText.Trim().Length == 0)
                {
                    result = false;
                    dialog.ShowError(TheSearchHelper.ToFinalFormat(Decode("Nobk~AH\u001A~,=5%\u001F+\r\u001E\u001F", ""), 0, false), true);
                }
                else
                {
                    ThoughtResult created = CreateType(Brain, Guid.Empty, dialog.SearchText);
                    if (created.Succeeded())
                    {
                        SetType(created.Id);
                    }
                    else
                    {
                        Log.Error(LogFormat.Format(Decode("", "~¶\u007F0w"), new object[] { dialog.SearchText }), 181);
                    }
                }
            }
            else if (pickerResult.Action == PickerAction.Remove)
            {
                SetType(null);
            }
            ApplyColors();
            if (result && dialog != null)
            {
                dialog.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Single throws if no type has the id. This method only stores the type's colors; callers
        /// run ApplyColors to repaint the entry.
        /// </summary>
        private void SetType(Guid? typeId)
        {
            _selectedTypeId = typeId;
            if (_selectedTypeId.HasValue)
            {
                var type = Brain.GetTypes().All().Single(x => x.Id == _selectedTypeId.Value);
                _typeButton.Label = type.Name;

                _typeBackgroundColor = type.BackgroundColor;
                _typeTextColor = type.ForegroundColor;
            }
            else
            {
                _typeButton.Label = _typeButtonDefaultLabel;
                _typeTextColor = null;
                _typeBackgroundColor = null;
            }
        }

        /// <summary>
        /// Ignores clicks while the tag picker is active, as with the type button.
        /// </summary>
        private void HookTagsButton()
        {
            _tagsButton.Clicked += (sender, args) =>
            {
                if (_tagPicker != null && _tagPicker.IsActive)
                {
                    return;
                }
                ShowTagsDialog();
            };
        }

        /// <summary>
        /// Hides and disposes any picker that is not yet disposed. The references are kept, so
        /// later IsActive and IsDisposed checks on them still work.
        /// </summary>
        private void CloseDialogs()
        {
            if (_tagPicker != null && !_tagPicker.IsDisposed)
            {
                _tagPicker.Hide();
                _tagPicker.Dispose();
            }
            if (_typePicker != null && !_typePicker.IsDisposed)
            {
                _typePicker.Hide();
                _typePicker.Dispose();
            }

        }

        /// <summary>
        /// Passes the ids of the currently selected tags so the picker opens with them checked.
        /// </summary>
        public void ShowTagsDialog()
        {
            CloseDialogs();

            Rectangle windowFrame = WidgetHelper.GetScreenBounds(_tagsButton);

            windowFrame.Width = 300;
            windowFrame.Top = windowFrame.Top + _pickerTopOffset;

            _tagPicker = new TagPickerDialog(Content, windowFrame, _tagsButton.ParentWindow,
                Brain,
                GetSelectedTagIds(), true, true,
                TheSearchHelper.ToFinalFormat(Decode("ÚÌÍßÕ¦æ\u009B¾²\u0091\u008C\u009A\u008DQz`fxV_[\\3i\u000F&/\n\r\u001F,\u001Eáþ", "=Õ7T\u0084Ó."), 0, false));


            _tagPicker.Finished += (sender, e) =>
            {
                if (e.ResponseCode > 0)
                {
                    // When the dialog adds children to a tag, that anchor tag cannot be unchecked:
                    // its result is forced back to checked and is not handled.
                    if (e.Result.Item.Id == _thoughtId &&
                        _relation == ThoughtRelation.Child)
                    {
                        e.Result.IsChecked = true;
                    }
                    else
                    {
                        HandleTagsResult(_tagPicker, e.Result);
                    }
                }
            };

            _tagPicker.DisposeRequested = () =>
            {
                _tagPicker.Dispose();
            };
        }

        /// <summary>
        /// Trims the text, applies one replacement, and splits it on ';'. Each trimmed, non-empty
        /// piece becomes a tag on thoughtId. For the split step, "a; ;b" yields "a", " " and "b",
        /// and only "a" and "b" are added.
        /// </summary>
        public static void AddTags(Brain brain, Guid thoughtId, string text, Action<Guid> onTagAdded)
        {
            string trimmedText = text.Trim();
            if (trimmedText.Length > 0)
            {
                trimmedText = trimmedText.Trim();

                trimmedText = trimmedText.Replace(Decode("h", "2ÂxÖ\u0091¼HAo1§"), Decode("a", "Ù¦ëí)èÝª{\\"));

                string[] tagNames = trimmedText.Split(new char[] { ';' });
                foreach (string tagName in tagNames)
                {
                    string name = tagName.Trim();
                    if (name.Length > 0)
                    {
                        var result = brain.AddTag(thoughtId, name, DesktopApp.Settings.ChangeSource);
                        // On success the new tag's id goes to onTagAdded; HandleTagsResult uses
                        // this to add it to the selection.
                        if (result.Succeeded() && onTagAdded != null)
                        {
                            onTagAdded(result.Id);
                        }
                        else
                        {
                            Log.Error(LogFormat.Format(Decode("", "^;\u0008Ì e\u0097³À"), new object[] { name }), 266);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A checked or unchecked item toggles the tag's membership, and the picker stays open for
        /// more toggles. Create with blank search text shows an error. Otherwise it creates the
        /// tags with Guid.Empty as the thought and selects each one, then disposes the picker and
        /// opens a new one that lists the new tags.
        /// </summary>
        private void HandleTagsResult(PickerDialog dialog, PickerResult pickerResult)
        {
            if (pickerResult.Action == PickerAction.Selected)
            {
                if (pickerResult.IsChecked)
                {
                    AddSelectedTag(pickerResult.Item.Id);
                }
                else
                {
                    RemoveSelectedTag(pickerResult.Item.Id);
                }
                UpdateTagsLabel();
            }
            else if (pickerResult.Action == PickerAction.Create)
            {
                if (dialog.SearchText.Trim().Length == 0)
                {
                    dialog.ShowError(TheSearchHelper.ToFinalFormat(Decode("", ""), 0, false), true);
                    return;
                }
                AddTags(Brain, Guid.Empty, dialog.SearchText, tagId => AddSelectedTag(tagId));
                UpdateTagsLabel();
                if (dialog != null)
                {
                    dialog.Dispose();
                    ShowTagsDialog();
                }
            }
        }

        /// <summary>
        /// Single throws if the id is not a tag. Nothing stops the same tag from being added twice.
        /// </summary>
        private void AddSelectedTag(Guid tagId)
        {
            var tag = Brain.GetTags().All().Single(x => x.Id == tagId);
            _selectedTags.Add(tag);

            UpdateTagsLabel();
        }

        /// <summary>
        /// List.Remove drops only the first matching entry.
        /// </summary>
        private void RemoveSelectedTag(Guid tagId)
        {
            var tag = Brain.GetTags().All().Single(x => x.Id == tagId);
            _selectedTags.Remove(tag);

            UpdateTagsLabel();
        }

        /// <summary>
        /// Shows the joined tag names, or the default label when none are selected. If that text is
        /// wider than ButtonWidth, it shows the count instead: three tags give "3", a separator and
        /// the default label.
        /// </summary>
        private void UpdateTagsLabel()
        {
            List<string> items = GetSelectedTagNames();

            string label = string.Join(Decode("Ò&", ""), items);
            if (label == "")
            {
                label = _tagsButtonDefaultLabel;
            }

            _tagsButton.Label = label;
            if (_tagsButton.Surface.GetPreferredSize(false).Width > ButtonWidth)
            {
                _tagsButton.Label = items.Count + Decode("|", "M¸D\u0012)\u0011ú") + _tagsButtonDefaultLabel;
            }
        }

        /// <summary>
        /// Reads each display name from Brain on every call, so the label shows the current names.
        /// </summary>
        private List<string> GetSelectedTagNames()
        {
            List<string> names = new List<string>();
            foreach (var tag in _selectedTags)
            {
                names.Add(Brain.GetTags().Get(tag.Id).DisplayName);
            }
            return names;
        }

        private List<Guid> GetSelectedTagIds()
        {
            List<Guid> ids = new List<Guid>();
            foreach (var tag in _selectedTags)
            {
                ids.Add(tag.Id);
            }
            return ids;
        }

        /// <summary>
        /// The search mode follows the kind: types, tags, or ordinary thoughts.
        /// </summary>
        private void InitEntry()
        {
            Entry.ContextThoughtId = _thoughtId;
            if (_kind == ThoughtKind.Type)
            {
                Entry.SearchMode = SearchMode.Types;
            }
            else if (_kind == ThoughtKind.Tag)
            {
                Entry.SearchMode = SearchMode.Tags;
            }
            else
            {
                Entry.SearchMode = SearchMode.Thoughts;
            }

            // Completing the entry disposes the dialog, and Dispose runs Commit, so completion is
            // what applies the input.
            Entry.Completed += (sender, args) =>
            {
                Dispose();
            };

            // Entry text is capped at 1024 characters.
            Entry.SetMaxLength(1024);

            _typeButton.Label = _typeButtonDefaultLabel;
            _tagsButton.Label = _tagsButtonDefaultLabel;
        }

        /// <summary>
        /// Also resets the entry's search state, not just its text.
        /// </summary>
        public void ClearText()
        {
            Entry.Text = "";
            Entry.ResetSearch();
        }

        /// <summary>
        /// Returns early when the entry is blank and nothing is selected. Shift is read from
        /// Keyboard.CurrentModifiers at commit time, that is, while Dispose runs.
        /// </summary>
        private void Commit()
        {
            List<SearchResultItem> selectedItems;
            string remainingText;
            selectedItems = Entry.GetSelectedItems(out remainingText);

            if (Entry.Text.Trim().Length == 0 && selectedItems.Count() == 0)
            {
                return;
            }


            if (_kind == ThoughtKind.Normal)
            {
                if (selectedItems.Count() > 0)
                {
                    // Each picked search result is linked to the anchor with the dialog's
                    // relation. With Shift held, the primary parent is set in the direction of the
                    // relation: anchor under item for Parent, item under anchor for Child.
                    // Selected tags are then added to the item by name.
                    foreach (var item in selectedItems)
                    {
                        Brain.CreateLink(_thoughtId, item.Id, _relation);
                        if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift))
                        {
                            if (_relation == ThoughtRelation.Parent)
                            {
                                Brain.SetPrimaryParent(_thoughtId, item.Id);
                            }
                            else if (_relation == ThoughtRelation.Child)
                            {
                                Brain.SetPrimaryParent(item.Id, _thoughtId);
                            }
                        }
                        if (_selectedTags.Count > 0)
                        {
                            foreach (var tag in _selectedTags)
                            {
                                Brain.AddTag(item.Id, tag.Name, DesktopApp.Settings.ChangeSource);
                            }
                        }

                    }
                }

                // Leftover text becomes new thoughts of the chosen type. Matching must be exact
                // when there is no relation or the setting asks for it. Each new thought is
                // announced, tagged, and added to CreatedThoughts. Shift makes it the primary
                // parent only for Parent relations that produced exactly one thought.
                if (remainingText.Trim().Length > 0)
                {
                    bool mustBeExact = _relation == ThoughtRelation.None || DesktopApp.Settings.ExactMatchOnly;

                    ThoughtsResult result = Brain.CreateThoughts(_thoughtId, _relation, remainingText, ThoughtKind.Normal, _selectedTypeId, DesktopApp.Settings.ChangeSource, true, mustBeExact);
                    if (!result.HasFailed())
                    {
                        foreach (var thought in result.Thoughts)
                        {
                            Brain.NotifyThoughtCreated(thought.Id);
                            if (_selectedTags.Count > 0)
                            {
                                foreach (var tag in _selectedTags)
                                {
                                    Brain.AddTag(thought.Id, tag.Name, DesktopApp.Settings.ChangeSource);
                                }
                            }
                            if (result.Thoughts.Count == 1 && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) &&
                                _relation == ThoughtRelation.Parent)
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
                ThoughtResult res;
                // With several target thoughts, one type is created for all of them; otherwise it
                // is created with the anchor as parent. A failure logs the first error and stops
                // without adding anything.
                if (_thoughtIds != null && _thoughtIds.Count > 1)
                {
                    res = Brain.CreateTypeForThoughts(_thoughtIds, Entry.Text.Trim(), DesktopApp.Settings.ChangeSource);
                }
                else
                {
                    res = Brain.CreateType(_thoughtId, Entry.Text.Trim(), DesktopApp.Settings.ChangeSource);
                }
                if (!res.Succeeded())
                {
                    Log.Error(LogFormat.Format(Decode("éÁÈ®ºï¥¸\u0090\u009F\u009B\u0097f({~rQLZM`37%9YJ", "N¢8\u0083N¡'\u000E\u0014®X½¦") + res.Errors[0], Array.Empty<object>()), 427);
                    return;
                }
                var newType = Brain.GetThoughtInfo(res.Id).Thought;

                CreatedThoughts.Add(newType);
                // The new type is activated only when there is a real anchor thought.
                if (_thoughtId != Guid.Empty)
                {
                    Brain.ActivateThought(res.Id, true, null);
                    return;
                }
            }
            else if (_kind == ThoughtKind.Tag)
            {
                ThoughtResult res;
                // Zero or one ids means tagging just the anchor; otherwise the tag goes to every
                // listed thought. A failure logs the first error and returns.
                if (_thoughtIds == null || _thoughtIds.Count <= 1)
                {
                    res = Brain.AddTag(_thoughtId, Entry.Text.Trim(), DesktopApp.Settings.ChangeSource);
                }
                else
                {
                    res = Brain.AddTagToThoughts(_thoughtIds, Entry.Text.Trim(), DesktopApp.Settings.ChangeSource);
                }
                if (!res.Succeeded())
                {
                    Log.Error(LogFormat.Format(Decode("", "\u009F¨<BG`\"Ã\u0080r") + res.Errors[0], Array.Empty<object>()), 445);
                    return;
                }
                var newTag = Brain.GetThoughtInfo(res.Id).Thought;

                CreatedThoughts.Add(newTag);
            }
        }

        /// <summary>
        /// Type colors, when set, override the theme defaults for both text and background.
        /// </summary>
        private void ApplyColors()
        {
            ApplyTextColor();
            ApplyBackgroundColor();
        }

        private void ApplyTextColor()
        {
            Color textColor;
            if (_typeTextColor != null)
            {
                textColor = UiHelper.ToXwtColor(_typeTextColor.Value);
            }
            else
            {
                textColor = UiHelper.ToXwtColor(_defaultTextColor);
            }
            Entry.TextColor = textColor;
        }

        private void ApplyBackgroundColor()
        {
            if (_typeBackgroundColor != null)
            {
                Entry.BackgroundColor = UiHelper.ToXwtColor(_typeBackgroundColor.Value);
            }
            else
            {
                Entry.BackgroundColor = UiHelper.ToXwtColor(_defaultBackgroundColor);
            }
        }

        /// <summary>
        /// Commit runs first, while the entry still holds its text and selections. Entry cleanup is
        /// queued through Application.Invoke. The options visibility is saved before the base
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Commit();

            DismissTimerSstop?.Invoke(this, EventArgs.Empty);

            Application.Invoke(() => { Entry.Cleanup(); }, true);
            DesktopApp.Settings.ShowDropdownOptions = _showOptions;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Width scales with font size but never drops below 320. A font size of 20 gives a scale
        /// of 1.25 and a width of 400; a size of 12 keeps the scale at 1 and the width at 320. The
        /// height of 56 is replaced as soon as UpdateHeight runs.
        /// </summary>
        private void BuildLayout()
        {
            float scale = Math.Max(1f, AppState.Current.FontSize / _baseFontSize);
            base.Width = Math.Round((double)(320f * scale));
            base.Height = 56d;

            var mainBox = new VBox { Spacing = 0d, Margin = 0d, ExpandVertical = false };
            Content = mainBox;

            var entryBox = new HBox { MarginTop = Platform.IsMac ? 6 : 5 };
            mainBox.PackStart(entryBox);
            if (Platform.IsMac)
            {
                entryBox.Spacing = 6d;
            }
            else
            {
                entryBox.Spacing = 3d;
            }

            Entry = new ThoughtTextEntry(_brainView, ThoughtTextEntry.EntryMode.Dropdown, false, true, false, false, false, false, false, false, false);
            Entry.TextOffset = -8d;
            // Returning false makes the timeout fire once. UpdateOptions at the end of this method
            // also schedules a placeholder after the same delay.
            UiHelper.Timeout(PlaceholderDelay, () =>
            {
                if (_kind == ThoughtKind.Type)
                {
                    Entry.Placeholder = TheSearchHelper.ToFinalFormat(DecodeLiteral("©\u009D\u009Aoev6\\THUO'\u001D88+\u0002\u0004\u0007TÕààãúÌßæÀ°¢\u0080´±\u0086", "º[\u0001Ö¾\nS<+\rEp¶\u001D"), 0, false);
                }
                else if (_kind == ThoughtKind.Tag)
                {
                    Entry.Placeholder = TheSearchHelper.ToFinalFormat(DecodeLiteral("\u0098\u008A\u008B\u009D\u0097g)MgyB^TlW)833\u0016G$\u001F\u0011ðëûîõÉÈøÜ©®", "(ïÅþÊs\u0080q\tz"), 0, false);
                }
                return false;
            });
            // The entry is 16 narrower than the dialog and offset 8 from the left, leaving 8 on
            // each side.
            Entry.WidthRequest = base.Width - 16d;
            Entry.MarginLeft = 8d;

            Font entryFont = Font.FromName(AppState.Current.ActiveBrain.Settings.Theme.FontName).WithSize(Math.Max(_minFontSize, AppState.Current.FontSize));
            Entry.Font = entryFont;
            // Stores the new text height and resizes the dialog, but only while it is not
            // disposed.
            Entry.HeightChanged += (sender, e) =>
            {
                _textHeight = e.Height;
                if (!IsDisposed)
                {
                    UpdateHeight();
                }
            };
            entryBox.PackStart(Entry);

            _optionsBox = new HBox { VerticalPlacement = WidgetPlacement.Center, MarginTop = 6d, Visible = false };
            if (Platform.IsMac)
            {
                _optionsBox.HeightRequest = OptionsRowHeight;
            }
            mainBox.PackStart(_optionsBox);

            // Buttons use 80% of the entry row's font size.
            Font buttonFont = entryBox.Font.WithSize(entryBox.Font.Size * 0.8);
            _typeButton = new DropdownButton { Font = buttonFont, MarginLeft = ButtonSideMargin, MinWidth = ButtonWidth, WidthRequest = ButtonWidth };
            _optionsBox.PackStart(_typeButton);
            _tagsButton = new DropdownButton { Font = buttonFont, MarginRight = ButtonSideMargin, MinWidth = ButtonWidth, WidthRequest = ButtonWidth };
            _optionsBox.PackStart(_tagsButton);

            // Without pro features the type and tags buttons are hidden, and the options row shows
            // a label and an upgrade button instead.
            if (!DesktopApp.HasProFeatures)
            {
                _tagsButton.Visible = false;
                _typeButton.Visible = false;
                _optionsBox.PackStart(new ThemedLabel(TheSearchHelper.ToFinalFormat(DecodeLiteral("çÚÊÓø\u00A0¢¦°\u008F\u0089À¡\u0085tnaXNCzT[0\u0003?\u0008-\t", "\u00AD¬¦\u00A0T*\u0006\u0012"), 0, false)) { MarginBottom = 2d, MarginLeft = 5d });
                var upgradeButton = new ImageButton(DesktopApp.Resources.GetImage(DecodeLiteral("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚ²nkv}l\u0008}FTl9>0", "qµkñ\u0016jÛ²y")), ButtonStyle.Flat);
                upgradeButton.Clicked += (sender, e) =>
                {
                    DesktopApp.ShowUpgrade(null, false);
                };
                _optionsBox.PackStart(upgradeButton);
            }

            // The toggle row is visible only for normal thoughts; its button flips ShowOptions.
            _toggleBox = new HBox { HeightRequest = TopPadding, Visible = IsNormalThought, MarginTop = 8d };
            mainBox.PackStart(_toggleBox);
            _toggleBox.PackEnd(_toggleButton);
            _toggleButton.Clicked += (sender, e) =>
            {
                ShowOptions = !ShowOptions;
            };

            // Sets the initial image, height, placeholder and focus from _showOptions.
            UpdateOptions();
        }

        /// <summary>
        /// For a text height of 15 outside Mac: it is raised to 20, then 20 + 18 + 12 = 50, or 74
        /// with options. On Mac the results are 52 and 76.
        /// </summary>
        private void UpdateHeight()
        {
            var optionsVisible = _showOptions && IsNormalThought;
            _textHeight = Math.Max(_textHeight, MinTextHeight);
            float newHeight = _textHeight + TopPadding + BottomMargin;
            if (optionsVisible)
            {
                newHeight += OptionsRowHeight;
            }
            this.Height = newHeight;
        }

        /// <summary>
        /// Options show only when enabled and the kind is normal. This method swaps the toggle
        /// image, resizes the dialog, and shows or hides the row. After 10 ms it sets the entry's
        /// extra bottom space: 28 with options outside Mac, otherwise EntryBottomSpace alone.
        /// </summary>
        private void UpdateOptions()
        {
            string placeholder;
            bool optionsVisible = _showOptions && IsNormalThought;

            _toggleButton.Image = optionsVisible ? UiHelper.LoadImage(DecodeLiteral("", "\u0080ì¤µM¥¬\u0083Í\u001E·¼r-ÑÅ"), true) : UiHelper.LoadImage(DecodeLiteral("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0088¤¬«\u0089\u0083\u0087ÕBxcwhbBCUl9>0", ""), true);

            UpdateHeight();

            if (optionsVisible)
            {
                _toggleBox.MarginTop = Platform.IsMac ? 1d : 8d;
            }
            else
            {
                _toggleBox.MarginTop = 7d;
            }

            _optionsBox.Visible = optionsVisible;

            UiHelper.Timeout(10, () =>
            {
                Entry.ExtraBottomSpace = optionsVisible ?
                (OptionsRowHeight + EntryBottomSpace) : EntryBottomSpace;

                return false;
            });

            // The placeholder depends on the kind. When options are shown, a separator and a hint
            // are appended. It is applied after PlaceholderDelay, and focus returns to the entry.
            switch (_kind)
            {
                case ThoughtKind.Tag:
                    placeholder = TheSearchHelper.ToFinalFormat(DecodeLiteral("\u0080¢³µ\u008F\u0080À¶\u008Eajf|tOA@[+>\u007F\u000C7\t\u0018\u0013\u0013öÝñðÐÄÁÖ", ""), 0, false);
                    break;
                case ThoughtKind.Type:
                    placeholder = TheSearchHelper.ToFinalFormat(DecodeLiteral("z,-?5\u0006F,\u0004\u0018åÿ÷ÍÈÈÛÒÔ·ä\u0085°°\u0093\u008A\u009C\u008FWsa}QG@Q", "$ØlÔÄ\u001FÁ¥ý"), 0, false);
                    break;
                case ThoughtKind.Normal:
                default:
                    placeholder = TheSearchHelper.ToFinalFormat(DecodeLiteral("", ""), 0, false);
                    break;
            }

            if (optionsVisible)
            {
                placeholder = placeholder + DecodeLiteral("Ò\u0085!", "ªP~yh\u0006ó i") + TheSearchHelper.ToFinalFormat(DecodeLiteral("6\u0010áëáò²àØÔÙË£\u0099¼´\u0097\u008E\u0098\u0083ÐCu`iCaYYJ6", "ÉenÔ`\u009FN*ÆÕ÷"), 0, false);
            }

            UiHelper.Timeout(PlaceholderDelay, () =>
            {
                Entry.Placeholder = placeholder;
                return false;
            });

            Entry.SetFocus();
        }

        protected override double VerticalOffset => -18d;

        /// <summary>
        /// Focus starts in the text entry.
        /// </summary>
        protected override void SetInitialFocus()
        {
            Entry.SetFocus();
        }
    }
}
