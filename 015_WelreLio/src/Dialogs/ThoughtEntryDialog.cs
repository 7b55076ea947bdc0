/*
 * Collects one line of text in a small dialog attached to a brain window and, when the dialog is
 * disposed, turns it into new or linked thoughts, a type, or a tag related to a context thought.
 * Layout is built first, then events are wired, then the editor is configured, so later steps rely
 * on the widgets already existing. Optional type and tag pickers open beneath their buttons and
 * feed the selected type id and tag list, which colour the editor and are applied to every thought
 * created. Disposal, whether from the editor's commit or from closing the window, is what runs
 * entry creation and raises DialogClosed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Diagnostics;
using WelreLio.Dialogs.Editing;
using WelreLio.Graphics;
using WelreLio.Model;

using Xwt;
using Xwt.Drawing;
using Brain = WelreLio.Core.Brain;

namespace WelreLio.Dialogs
{
    public class ThoughtEntryDialog : DialogWindow, CancellableDialog
    {
        /// <summary>
        /// Layout heights in pixels; UpdateHeight adds the toggle row and, when expanded, the
        /// options row to the editor's preferred height.
        /// </summary>
        private const int ToggleRowHeight = 18;
        private const int MinimumEditorHeight = 20;
        private const int OptionsRowHeight = 24;
        /// <summary>
        /// Milliseconds to wait before setting the editor placeholder.
        /// </summary>
        private const int PlaceholderDelay = 50;

        /// <summary>
        /// Raised from Dispose after CreateEntries, so handlers can already read CreatedThoughts.
        /// </summary>
        public EventHandler DialogClosed;

        /// <summary>
        /// Null means no type is chosen; SelectType keeps this, the button label and the type
        /// colours in step.
        /// </summary>
        private Guid? selectedTypeId;
        private BrainWindow parent;
        private Guid thoughtId;
        private ThoughtRelation relation;
        /// <summary>
        /// Only set by the list constructor; otherwise null, and CreateEntries then treats the
        /// dialog as targeting thoughtId alone.
        /// </summary>
        private List<Guid> thoughtIds;
        private ColorValue defaultForeground;
        private ColorValue defaultBackground;
        /// <summary>
        /// Null when no type is selected, in which case the theme defaults are used.
        /// </summary>
        private ColorValue? typeForeground;
        private ColorValue? typeBackground;
        private Button typeButton;
        private Button tagsButton;
        private TagPicker tagPicker;
        private TypePicker typePicker;
        private HBox optionsRow;
        /// <summary>
        /// Loaded from App.Settings when the dialog opens and written back in Dispose.
        /// </summary>
        private bool showOptions;
        /// <summary>
        /// Last preferred height reported by the editor, clamped to at least MinimumEditorHeight in
        /// UpdateHeight.
        /// </summary>
        private float editorHeight;
        private HBox toggleRow;

        private Brain Brain { get { return parent.Brain; } }

        public bool IsPinned { get; set; }

        public List<Thought> CreatedThoughts { get; private set; }

        private ThoughtKind kind = ThoughtKind.Normal;

        private string typeButtonLabel = Localizer.GetText(Decode("ÃçôðÌÍ\u009Fì×©¸³³\u0096¹\u0082\u0098\u008Ec\u007F`rGZ\u001EcG5)", "Õ\u001C:[\u008AyJ¤¬£#"), 0, false);

        private string tagsButtonLabel = Localizer.GetText(Decode("àÂÓÕ¯\u00A0à\u0081´\u008C\u009F\u0096\u0090tW|zlFXEQZ5c\0:\u0005\u001A", "W{çéË"), 0, false);

        /// <summary>
        /// Extra downward shift for picker popups on Mac.
        /// </summary>
        private int pickerOffset = PlatformInfo.IsMac ? 6 : 0;

        private List<Thought> selectedTags = new List<Thought>();

        /// <summary>
        /// Font size at which the dialog keeps its base width; larger session fonts widen it
        /// proportionally in BuildLayout.
        /// </summary>
        private float referenceFontSize = 16f;

        private float minimumFontSize = 14f;

        private ImageButton expandButton = new ImageButton(DecodeText(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã½\u0096bmtk1dX@O-'#y\u001F\u0017\u001E\u001C\rÅçøø³ÔÅÕ", "\u0008NAåû°\u009AiNÌ1ü\u008Fê"), ButtonStyle.AlwaysBorderless);

        /// <summary>
        /// BuildLayout must run before WireEvents and InitializeEditor because it creates Editor
        /// and both picker buttons. When adding a child to a type, that type is preselected and the
        /// type button is locked; when adding a child to a tag, the tag starts selected.
        /// </summary>
        public ThoughtEntryDialog(BrainWindow parent,
            Guid thoughtId,
            ThoughtRelation relation,
            ThoughtKind kind)
            : base(parent)
        {
            this.parent = parent;
            this.thoughtId = thoughtId;
            this.relation = relation;
            this.kind = kind;
            showOptions = App.Settings.ShowThoughtOptions;

            BuildLayout();
            WireEvents();
            InitializeEditor();

            CreatedThoughts = new List<Thought>();

            BrainSettings settings = Brain.Properties.Settings;
            defaultForeground = settings.Theme.ThoughtForeground;
            defaultBackground = settings.Theme.ThoughtBackground;
            UpdateColors();

            if (relation == ThoughtRelation.Child) {
                Thought edited = parent.Brain.GetThoughtInfo(thoughtId).Thought;

                if (edited.Kind == ThoughtKind.Type)
                {
                    SelectType(thoughtId);
                    typeButton.Sensitive = false;
                    // Returning here skips the tag check, since a thought read here has one kind.
                    return;
                }
                if (edited.Kind == ThoughtKind.Tag)
                {
                    AddSelectedTag(thoughtId);
                }
            }
        }

        /// <summary>
        /// Uses the first id as the context thought, so the list must hold at least one id or
        /// indexing throws; the full list is kept for multi-thought type and tag creation.
        /// </summary>
        public ThoughtEntryDialog(BrainWindow parent,
            List<Guid> thoughtIds,
            ThoughtRelation relation,
            ThoughtKind kind)
            : this(parent, thoughtIds[0], relation, kind)
        {
            this.thoughtIds = thoughtIds;
        }

        /// <summary>
        /// Reverses a character-wise XOR: the key is the sum of the first four characters of
        /// withKey, and character i is XORed with (key + 7i) % 255, so applying it twice gives back
        /// the input.
        /// </summary>
        private static string Decode(string it, string withKey)
        {
            char ec_ = (char)(withKey[0] + withKey[1] + withKey[2] + withKey[3]);
            char[] d = it.ToCharArray();
            for (int i = 0; i < d.Length; i++)
                d[i] = (char)(d[i] ^ (int)((ec_ + i * 7) % 255));
            return new string(d);
        }

        /// <summary>
        /// Performs the same transform as Decode.
        /// </summary>
        private static string DecodeText(string it, string withKey)
        {
            char ec_ = (char)(withKey[0] + withKey[1] + withKey[2] + withKey[3]);
            char[] d = it.ToCharArray();
            for (int i = 0; i < d.Length; i++)
                d[i] = (char)(d[i] ^ (int)((ec_ + i * 7) % 255));
            return new string(d);
        }

        public ThoughtRelation Relation { get { return relation; } }

        public ThoughtKind Kind { get { return kind; } }

        public ThoughtTextEditor Editor { get; private set; }

        /// <summary>
        /// Setting the same value does nothing; a change relayouts the options row and resizes the
        /// dialog.
        /// </summary>
        public bool ShowOptions
        {
            get
            {
                return showOptions;
            }
            set
            {
                if (showOptions == value)
                    return;
                showOptions = value;
                UpdateOptionsLayout();
            }
        }

        private bool IsNormalKind
        {
            get
            {
                return kind == ThoughtKind.Normal;
            }
        }

        /// <summary>
        /// Half the dialog width, less 14 off Mac; with Width 320 this gives 146, or 160 on Mac.
        /// Read during BuildLayout, so Width must already be set there.
        /// </summary>
        private double ButtonWidth
        {
            get
            {
                if (!PlatformInfo.IsMac)
                    return Width / 2 - 14;
                return Width / 2;
            }
        }

        private void WireEvents()
        {
            WireTagsButton();
            WireTypeButton();

            // Normalises pasted or multi-line input: when the text contains a given marker, each
            // line is trimmed and the lines are rejoined with a fixed separator, and a given
            // character is then stripped out. Assigning Editor.Text here changes the text again
            // from inside this handler.
            Editor.TextChanged += (sender, args) => {
                if (Editor.Text.Contains(Decode("Ý", "")))
                {
                    string[] lines = Editor.Text.Split('\n');
                    StringBuilder builder = new StringBuilder();
                    int index = 0;
                    foreach (string line in lines)
                    {
                        if (index > 0)
                            builder.Append(Decode("\u000C\u001E", "ÜèÏ¡ë\u0007WÞ%\u0093ù1"));
                        builder.Append(line.Trim());
                        index++;
                    }
                    Editor.Text = builder.ToString();
                }

                if (Editor.Text.Contains(Decode("r", "")))
                    Editor.Text = Editor.Text.Replace(Decode("#", "ùj¿\n\u0019j\u0095û¯ÔP\u009A§"), "");
            };
        }

        private void WireTypeButton()
        {
            // Ignores clicks while a picker is closing, so a click that arrives during its
            // dismissal does not open a new one.
            typeButton.Clicked += (sender, args) => {
                if (typePicker != null && typePicker.IsClosing)
                    return;
                ShowTypePicker();
            };
        }

        /// <summary>
        /// Closes any open picker first so only one popup exists, then places a 300-pixel-wide
        /// picker under the type button. Only clicked choices are handled; focus moves off the
        /// editor first and returns to it only when the choice was handled.
        /// </summary>
        public void ShowTypePicker()
        {
            ClosePickers();
            Rectangle bounds = ScreenGeometry.GetScreenRect(typeButton);
            bounds.Width = 300;
            bounds.Top += pickerOffset;

            typePicker = new TypePicker(Content, bounds, typeButton.ParentWindow, Brain, selectedTypeId, true, true,
                Localizer.GetText(Decode("", ""), 0, false));
            typePicker.ItemChosen += (sender, args) => {
                if (args.Clicks > 0)
                {
                    if (Editor.HasFocus)
                        typeButton.SetFocus();
                    if (HandleTypeChoice(typePicker, args.Item))
                        Editor.SetFocus();
                }
            };
            typePicker.OnDismissed = () => {
                typePicker.Dispose();
            };
        }

        /// <summary>
        /// Blank or whitespace-only names fail without calling the brain; otherwise the trimmed
        /// name is passed on with this client's id.
        /// </summary>
        public static IdResult CreateType(Brain brain, Guid thoughtId, string name)
        {
            string trimmed = name.Trim();
            if (trimmed.Length == 0)
                return Result<IdResult>.Fail(new string[] { Decode("\u0008,9>B\n\u0011\u0019\u0010êø³øÄ\u0088ÊÛÍ°²ü", "ñ´ý¡ç·l]\u001F,") });

            return brain.CreateType(thoughtId, trimmed, App.Settings.ClientId);
        }

        /// <summary>
        /// Returns false only for a create-new request with empty search text, which shows a
        /// message and keeps the picker open. A failed creation is logged but still counts as
        /// handled, so the picker is disposed. Colours are refreshed in every case, since the type
        /// may have changed.
        /// </summary>
        private bool HandleTypeChoice(ThoughtPicker picker, PickerItem item)
        {
            bool handled = true;
            if (item.Kind == PickerItemKind.Existing)
            {
                SelectType(item.Thought.Id);
            }
            else if (item.Kind == PickerItemKind.CreateNew)
            {
                // Create-new with a blank search has no name to use.
                if (picker.SearchText.Trim().Length == 0)
                {
                    handled = false;
                    picker.ShowMessage(Localizer.GetText(Decode("¾\u009Fqzqp{\u000Bi]N$:\u000E\u0018<\t\u000E", "Ux1ôeQ\u0097\u00ADm"), 0, false), true);
                }
                else
                {
                    IdResult result = CreateType(Brain, Guid.Empty, picker.SearchText);
                    if (result.Succeeded())
                        SelectType(result.Id);
                    else
                        Log.Error(LogText.Format(Decode("", ""), new object[] { picker.SearchText }), 181);
                }
            }
            else if (item.Kind == PickerItemKind.Clear)
            {
                SelectType(null);
            }

            UpdateColors();

            if (handled && picker != null)
                picker.Dispose();
            return handled;
        }

        /// <summary>
        /// Single throws if no type or more than one type has this id, so the id must come from the
        /// brain's current type list.
        /// </summary>
        private void SelectType(Guid? typeId)
        {
            selectedTypeId = typeId;
            if (selectedTypeId.HasValue)
            {
                Thought type = Brain.GetTypes().Items().Single(t => t.Id == selectedTypeId);
                typeButton.Label = type.Name;
                typeBackground = type.BackgroundColor;
                typeForeground = type.ForegroundColor;
                return;
            }

            typeButton.Label = typeButtonLabel;
            typeForeground = null;
            typeBackground = null;
        }

        private void WireTagsButton()
        {
            tagsButton.Clicked += (sender, args) => {
                if (tagPicker != null && tagPicker.IsClosing)
                    return;
                ShowTagPicker();
            };
        }

        /// <summary>
        /// Hides and disposes whichever picker is still alive; pickers already disposed through
        /// OnDismissed are skipped.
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

        /// <summary>
        /// Reopens a tag picker under the tags button, pre-checked with the current selection.
        /// </summary>
        public void ShowTagPicker()
        {
            ClosePickers();
            Rectangle bounds = ScreenGeometry.GetScreenRect(tagsButton);
            bounds.Width = 300;
            bounds.Top += pickerOffset;

            tagPicker = new TagPicker(Content, bounds, tagsButton.ParentWindow, Brain, GetSelectedTagIds(), true, true,
                Localizer.GetText(Decode("\u0090²\u0083\u0085\u009F\u0090ÐRe{nEADgL*<6(\u0015\u0001\n\u0005SÅøáðÇÉúÔÛ°", "ñ¾;è¦áÂ"), 0, false));
            tagPicker.ItemChosen += (sender, args) => {
                if (args.Clicks > 0)
                {
                    // When adding a child to a tag, that tag stays selected: the item is
                    // re-checked and the choice ignored.
                    if (args.Item.Thought.Id == thoughtId && relation == ThoughtRelation.Child)
                    {
                        args.Item.Selected = true;
                        return;
                    }
                    HandleTagChoice(tagPicker, args.Item);
                }
            };
            tagPicker.OnDismissed = () => {
                tagPicker.Dispose();
            };
        }

        /// <summary>
        /// Splits the trimmed text on ';' after replacing one character with another, trims each
        /// part and skips empty ones, so text with three parts, one of them blank, makes two AddTag
        /// calls. Each success with a callback reports the new tag id.
        /// </summary>
        public static void CreateTags(Brain brain, Guid thoughtId, string text, Action<Guid> onCreated)
        {
            string tags = text.Trim();
            if (tags.Length > 0)
            {
                tags = tags.Trim();
                tags = tags.Replace(Decode("â", "Wè\u0097ö¯\u0001ï"), Decode("\u0097", "ß\u0010kQq¡s÷e$"));
                foreach (string part in tags.Split(';'))
                {
                    string tagName = part.Trim();
                    if (tagName.Length > 0)
                    {
                        IdResult result = brain.AddTag(thoughtId, tagName, App.Settings.ClientId);
                        if (result.Succeeded() && onCreated != null)
                            onCreated(result.Id);
                        else
                            Log.Error(LogText.Format(Decode("ºeb~|D\u0007ZZ\u001C 849+\u0003M\0\u0013íü÷ÿê\u0085ØÒÝá³ÿ«", ""), new object[] { tagName }), 266);
                    }
                }
            }
        }

        /// <summary>
        /// Existing items toggle membership according to the picker's check state. Create-new adds
        /// the typed tags to the selection and then reopens the picker so the new tags appear in
        /// its list.
        /// </summary>
        private void HandleTagChoice(ThoughtPicker picker, PickerItem item)
        {
            if (item.Kind == PickerItemKind.Existing)
            {
                if (item.Selected)
                    AddSelectedTag(item.Thought.Id);
                else
                    RemoveSelectedTag(item.Thought.Id);
                UpdateTagsLabel();
                return;
            }

            if (item.Kind == PickerItemKind.CreateNew)
            {
                if (picker.SearchText.Trim().Length == 0)
                {
                    picker.ShowMessage(Localizer.GetText(Decode("\u008E¯¢«¾\u0081\u0088Ú¾m~tj^hLY^", "\tÍà\u000CY\u0011"), 0, false), true);
                    return;
                }

                CreateTags(Brain, Guid.Empty, picker.SearchText, id => {
                    AddSelectedTag(id);
                });
                UpdateTagsLabel();

                if (picker != null)
                {
                    picker.Dispose();
                    ShowTagPicker();
                }
            }
        }

        /// <summary>
        /// Looks the tag up in the brain's tag list with Single, which throws unless exactly one
        /// tag has this id.
        /// </summary>
        private void AddSelectedTag(Guid tagId)
        {
            Thought tag = Brain.GetTags().Items().Single(t => t.Id == tagId);
            selectedTags.Add(tag);
            UpdateTagsLabel();
        }

        private void RemoveSelectedTag(Guid tagId)
        {
            Thought tag = Brain.GetTags().Items().Single(t => t.Id == tagId);
            selectedTags.Remove(tag);
            UpdateTagsLabel();
        }

        /// <summary>
        /// Joins the selected tag names; with no tags the default label is shown. If the joined
        /// names are wider than ButtonWidth, the label falls back to the count, a separator and the
        /// default label, so five long tags show as 5 followed by the default label.
        /// </summary>
        private void UpdateTagsLabel()
        {
            List<string> names = GetSelectedTagNames();
            string label = string.Join(Decode("\r\u0008", "<\\J>\u0092?u\u009E"), names);
            if (label == "")
                label = tagsButtonLabel;

            tagsButton.Label = label;
            if (tagsButton.Surface.GetPreferredSize(false).Width > ButtonWidth)
                tagsButton.Label = names.Count.ToString() + Decode("d", "sÞ(ÉÉ¢,\u0083±") + tagsButtonLabel;
        }

        /// <summary>
        /// Reads each display name fresh from the brain by id instead of from the stored Thought.
        /// </summary>
        private List<string> GetSelectedTagNames()
        {
            List<string> names = new List<string>();
            foreach (Thought tag in selectedTags)
                names.Add(Brain.GetTags().Get(tag.Id).DisplayName);
            return names;
        }

        private List<Guid> GetSelectedTagIds()
        {
            List<Guid> ids = new List<Guid>();
            foreach (Thought tag in selectedTags)
                ids.Add(tag.Id);
            return ids;
        }

        /// <summary>
        /// The editor mode follows the dialog kind; any kind other than Type or Tag edits ordinary
        /// thoughts.
        /// </summary>
        private void InitializeEditor()
        {
            Editor.ContextThoughtId = thoughtId;
            if (kind == ThoughtKind.Type)
                Editor.Mode = EditorMode.Type;
            else if (kind == ThoughtKind.Tag)
                Editor.Mode = EditorMode.Tag;
            else
                Editor.Mode = EditorMode.Thought;

            // Committing disposes the dialog, and Dispose is where the typed text is actually
            // saved.
            Editor.Committed += (sender, args) => {
                Dispose();
            };

            Editor.SetMaxLength(1024);
            typeButton.Label = typeButtonLabel;
            tagsButton.Label = tagsButtonLabel;
        }

        public void ClearText()
        {
            Editor.Text = "";
            Editor.Refresh();
        }

        /// <summary>
        /// Parsed matches are existing thoughts named in the text; remainingText is what is left to
        /// create as new thoughts. Nothing happens when both the text and the matches are empty.
        /// The Alt key is read at the moment this runs, which is during Dispose.
        /// </summary>
        private void CreateEntries()
        {
            string remainingText;
            List<ThoughtParser.Match> matches = Editor.ParseEntries(out remainingText);
            if (Editor.Text.Trim().Length == 0 && matches.Count == 0)
                return;

            if (kind == ThoughtKind.Normal)
            {
                if (matches.Count > 0)
                {
                    foreach (ThoughtParser.Match match in matches)
                    {
                        // Each matched thought is linked to the context thought with the dialog's
                        // relation; with Alt held the primary parent is set in the direction the
                        // relation implies.
                        Brain.Link(thoughtId, match.ThoughtId, relation);
                        if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
                        {
                            if (relation == ThoughtRelation.Parent)
                                Brain.SetPrimaryParent(thoughtId, match.ThoughtId);
                            else if (relation == ThoughtRelation.Child)
                                Brain.SetPrimaryParent(match.ThoughtId, thoughtId);
                        }
                        if (selectedTags.Count > 0)
                        {
                            foreach (Thought tag in selectedTags)
                                Brain.AddTag(match.ThoughtId, tag.Name, App.Settings.ClientId);
                        }
                    }
                }

                if (remainingText.Trim().Length > 0)
                {
                    // Unlinked thoughts are allowed when there is no relation or when the user
                    // setting permits them.
                    bool allowUnlinked = relation == ThoughtRelation.None || App.Settings.AllowUnlinkedThoughts;
                    ThoughtsResult result = Brain.CreateThoughts(thoughtId, relation, remainingText, ThoughtKind.Normal, selectedTypeId, App.Settings.ClientId, true, allowUnlinked);
                    if (!result.Failed())
                    {
                        foreach (Thought thought in result.Thoughts)
                        {
                            Brain.MarkAsNew(thought.Id);
                            if (selectedTags.Count > 0)
                            {
                                foreach (Thought tag in selectedTags)
                                    Brain.AddTag(thought.Id, tag.Name, App.Settings.ClientId);
                            }
                            // Alt makes a new thought the context thought's primary parent only
                            // when exactly one thought was created as a parent.
                            if (result.Thoughts.Count == 1 && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt) && relation == ThoughtRelation.Parent)
                                Brain.SetPrimaryParent(thoughtId, thought.Id);
                            CreatedThoughts.Add(thought);
                        }
                    }
                }
            }
            else if (kind == ThoughtKind.Type)
            {
                IdResult typeResult;
                // With more than one id the type is created for all of them; otherwise only for
                // thoughtId.
                if (thoughtIds != null && thoughtIds.Count > 1)
                    typeResult = Brain.CreateTypeForThoughts(thoughtIds, Editor.Text.Trim(), App.Settings.ClientId);
                else
                    typeResult = Brain.CreateType(thoughtId, Editor.Text.Trim(), App.Settings.ClientId);

                // On failure only the first error is logged and nothing is added to
                // CreatedThoughts.
                if (!typeResult.Succeeded())
                {
                    Log.Error(LogText.Format(Decode("\u008B§®\u008C\u0098Ñ\u008Besz|rD\nEPP3*</B\u001D\t\u0007\u001B¿¬", "") + typeResult.Errors[0], Array.Empty<object>()), 427);
                    return;
                }

                Thought type = Brain.GetThoughtInfo(typeResult.Id).Thought;
                CreatedThoughts.Add(type);
                // Guid.Empty as context skips activating the new type.
                if (thoughtId != Guid.Empty)
                    Brain.ActivateThought(typeResult.Id, true, null);
            }
            else if (kind == ThoughtKind.Tag)
            {
                IdResult tagResult;
                // A null list or a single id adds the tag to thoughtId alone; larger lists tag
                // every thought in them.
                if (thoughtIds == null || thoughtIds.Count <= 1)
                    tagResult = Brain.AddTag(thoughtId, Editor.Text.Trim(), App.Settings.ClientId);
                else
                    tagResult = Brain.AddTagToThoughts(thoughtIds, Editor.Text.Trim(), App.Settings.ClientId);

                if (!tagResult.Succeeded())
                {
                    Log.Error(LogText.Format(Decode("\u0008&)\r\u001BP\u0004\u001BñøúôÆ\u0088ÛÞÒ±¬º\u00ADÀ\u0093\u008F\u0092Æ$", "[ÚSÃ¾¤\u008A¾¡") + tagResult.Errors[0], Array.Empty<object>()), 445);
                    return;
                }

                Thought tag = Brain.GetThoughtInfo(tagResult.Id).Thought;
                CreatedThoughts.Add(tag);
            }
        }

        /// <summary>
        /// Colours from the selected type override the theme's default thought colours.
        /// </summary>
        private void UpdateColors()
        {
            UpdateTextColor();
            UpdateBackgroundColor();
        }

        private void UpdateTextColor()
        {
            Color color;
            if (typeForeground.HasValue)
                color = UiHelper.ToXwtColor(typeForeground.Value);
            else
                color = UiHelper.ToXwtColor(defaultForeground);
            Editor.TextColor = color;
        }

        private void UpdateBackgroundColor()
        {
            if (typeBackground.HasValue)
            {
                Editor.BackgroundColor = UiHelper.ToXwtColor(typeBackground.Value);
                return;
            }
            Editor.BackgroundColor = UiHelper.ToXwtColor(defaultBackground);
        }

        /// <summary>
        /// Creates the entries before raising DialogClosed so listeners see the results, and
        /// releases editor resources through Application.Invoke after the current work. The options
        /// state is saved for the next dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            CreateEntries();
            DialogClosed?.Invoke(this, EventArgs.Empty);
            Application.Invoke(() => {
                Editor.ReleaseResources();
            }, true);
            App.Settings.ShowThoughtOptions = showOptions;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Width scales with the session font: pixelScale is max(1, fontSize / 16), so a 20-point
        /// font gives 1.25 and a width of 400, while anything at or below 16 keeps 320. Height 56
        /// is only a start; UpdateHeight resizes once the editor reports its height.
        /// </summary>
        private void BuildLayout()
        {
            float pixelScale = Math.Max(1f, Session.Current.FontSize / referenceFontSize);
            Width = Math.Round(320f * pixelScale);
            Height = 56;

            VBox vbox = new VBox()
            {
                Spacing = 0,
                Margin = 0,
                ExpandVertical = false,
            };

            Content = vbox;

            HBox rowOne = new HBox() { MarginTop = PlatformInfo.IsMac ? 6 : 5 };
            vbox.PackStart(rowOne);
            if (PlatformInfo.IsMac)
                rowOne.Spacing = 6;
            else
                rowOne.Spacing = 3;

            Editor = new ThoughtTextEditor(parent,
                ThoughtTextEditor.EditorStyle.SingleLine, false,
                true, false, false, false, false, false, false, false);
            Editor.TextOffset = -8;
            // The placeholder is set after PlaceholderDelay, once the editor is set up.
            UiHelper.RunLater(PlaceholderDelay, () => {
                if (kind == ThoughtKind.Type)
                    Editor.Placeholder = Localizer.GetText(DecodeText("t^_)#4t\"\u001A\n\u0017\táßúöÕÀÆÁ\u0092\u0097¢¾\u00AD¸\u008E\u0099\u00A0\u0082so_yrC", ""), 0, false);
                else if (kind == ThoughtKind.Tag)
                    Editor.Placeholder = Localizer.GetText(DecodeText("", "óþy\u0016fÕ0\u0003Ï°¾M"), 0, false);
                return false;
            });
            // Leaves 8 pixels on each side, matching the left margin below.
            Editor.WidthRequest = Width - 16;
            Editor.MarginLeft = 8;

            // The brain's font at the session size, but never below minimumFontSize.
            Font textFont = Font.FromName(Session.Current.ActiveBrain.Properties.Settings.FontName).WithSize( Math.Max(minimumFontSize, Session.Current.FontSize) );
            Editor.Font = textFont;

            // Tracks the editor's preferred height; after disposal the value is stored but the
            // window is not resized.
            Editor.PreferredHeightChanged += (sender, args) => {
                editorHeight = args.Height;
                if (!IsDisposed)
                    UpdateHeight();
            };

            rowOne.PackStart(Editor);

            optionsRow = new HBox()
            {
                VerticalPlacement = WidgetPlacement.Center,
                MarginTop = 6.0,
                Visible = false,
            };
            if (PlatformInfo.IsMac) optionsRow.HeightRequest = OptionsRowHeight;
            vbox.PackStart(optionsRow);

            // Picker buttons use 80% of the row font size.
            Font smallFont = rowOne.Font.WithSize(rowOne.Font.Size * 0.8);

            typeButton = new PickerButton
            {
                Font = smallFont,
                MarginLeft = ButtonMargin,
                MinWidth = ButtonWidth,
                WidthRequest = ButtonWidth,
            };
            optionsRow.PackStart(typeButton);

            tagsButton = new PickerButton
            {
                Font = smallFont,
                MarginRight = ButtonMargin,
                MinWidth = ButtonWidth,
                WidthRequest = ButtonWidth,
            };
            optionsRow.PackStart(tagsButton);

            // Outside the full edition the pickers are hidden and replaced by an info label and an
            // upgrade button.
            if (!App.IsFullEdition)
            {
                tagsButton.Visible = false;
                typeButton.Visible = false;
                optionsRow.PackStart(new InfoLabel(Localizer.GetText(DecodeText("¦\u0095\u008B\u0090¹`bfpOI\0aE3/\"\u00191\u00029\u0015\u001CñÀþÇìÊ", "\u00871ÜK³G\u0013"), 0, false))
                {
                    MarginBottom = 2.0,
                    MarginLeft = 5.0,
                });
                ImageButton upgradeButton = new ImageButton(App.Images.Get(DecodeText("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.W|z2SDV", "")), ButtonStyle.Flat);
                upgradeButton.Activated += (sender, args) =>
                {
                    App.ShowUpgradeOffer(null, false);
                };
                optionsRow.PackStart(upgradeButton);
            }

            // The expand toggle is shown only for ordinary thoughts; types and tags have no
            // options row.
            toggleRow = new HBox()
            {
                HeightRequest = ToggleRowHeight,
                Visible = IsNormalKind,
                MarginTop = 8,
            };
            vbox.PackStart(toggleRow);

            toggleRow.PackEnd(expandButton);
            expandButton.Activated += (sender, args) => {
                ShowOptions = !ShowOptions;
            };

            UpdateOptionsLayout();
        }

        protected override double HeightAdjustment
        {
            get
            {
                return -ToggleRowHeight;
            }
        }

        /// <summary>
        /// Height is editor height (at least 20) plus 18 for the toggle row plus vertical padding,
        /// plus 24 when expanded. A 22-pixel editor off Mac gives 22 + 18 + 12 = 52, or 76
        /// expanded.
        /// </summary>
        private void UpdateHeight()
        {
            bool expanded = showOptions && IsNormalKind;
            editorHeight = Math.Max(editorHeight, MinimumEditorHeight);

            float suggestedMinimumHeight = editorHeight + ToggleRowHeight + VerticalPadding;

            if (expanded)
                suggestedMinimumHeight += OptionsRowHeight;

            Height = suggestedMinimumHeight;
        }

        /// <summary>
        /// Applies showOptions: switches the toggle icon, resizes, shows or hides the options row,
        /// and resets the placeholder title for the kind. Expansion needs both showOptions and an
        /// ordinary-thought kind.
        /// </summary>
        private void UpdateOptionsLayout()
        {
            string title;
            bool expanded = showOptions && IsNormalKind;

            expandButton.Image = expanded
                ? UiHelper.LoadIcon(DecodeText("AtFhCYV(c\u0010>\u0011\u0002\u0004\u0018\u000E«ÅþûÆÍÜ\u0098ÿ±¿¦¶\u008E\u0094À´\u008EvdeLP\t^[[", "T\u000CêÉÍ¬"), true)
                : UiHelper.LoadIcon(DecodeText("+îèÖéÃÀÞ\u0099ú\u00A0¿¸®\u008E\u0098Á¿\u0090dkvi\u000FjZBI+%!w!\u0015\u001C\u001A\u000BÇåæö±ÖÃÓ", "£\u0002öâU`h"), true);

            UpdateHeight();

            if (expanded)
            {
                toggleRow.MarginTop = PlatformInfo.IsMac ? 1 : 8;
            }
            else
            {
                toggleRow.MarginTop = 7;
            }

            optionsRow.Visible = expanded;

            // Editor trailing space is EditorInset, plus the options row height when expanded: 4
            // or 28 off Mac, 6 or 30 on Mac.
            UiHelper.RunLater(10, () => {
                Editor.TrailingSpace = expanded ? OptionsRowHeight + EditorInset : EditorInset;
                return false;
            });

            switch (kind)
            {
            case ThoughtKind.Tag:
                title = Localizer.GetText(DecodeText("", "\u00AD\u0008ìàî+Ò"), 0, false);
                break;
            case ThoughtKind.Type:
                title = Localizer.GetText(DecodeText(",\u0006\u0017\u0011ëì¼ÚÒÂÏÁÙ\u0097¢¾\u00AD¸\u008E\u0099Ú¯ked\u007FwRyMK'\u00071:;", "^sò£²Æ×\u001DP-É"), 0, false);
                break;
            case ThoughtKind.Normal:
            default:
                title = Localizer.GetText(DecodeText("\u001D\t\u0006\u0002\u001A\u001B\u00ADÉãýþÒÈàÓ\u00AD¼·¿ªË¸\u009B\u0095wnxcPDAV", "ÇÁË\u0004n?,\u009CDóo5\u0016"), 0, false);
                break;
            }

            // Expanded dialogs append a separator and extra text to the placeholder title.
            if (expanded)
            {
                title = title + DecodeText("·â\u0085", "¶Ì±b\\\u0019Ó7") + Localizer.GetText(DecodeText("", "3\u008Cû\u00AD¯\u0089"), 0, false);
            }

            UiHelper.RunLater(PlaceholderDelay, () => {
                Editor.Placeholder = title;
                return false;
            });

            // Returns focus to the editor after clicking the toggle.
            Editor.SetFocus();
        }

        protected override void OnContentMadeVisible()
        {
            Editor.SetFocus();
        }

        private static readonly ILogger Log = LogManager.GetLogger(Decode("TokWnBC_\u0016{#>?/\r\u0019^4\u000CàíçÿõÀÀÃÚ¬¿\u0096°\u0081\u008B\u0081\u0092", "\u0098\u0014ælW\nîZ"));

        /// <summary>
        /// Added to the editor and toggle row heights in UpdateHeight.
        /// </summary>
        private static readonly int VerticalPadding = PlatformInfo.IsMac ? 14 : 12;

        private static readonly int EditorInset = PlatformInfo.IsMac ? 6 : 4;

        /// <summary>
        /// Outer margin of the two picker buttons, zero on Mac.
        /// </summary>
        private static readonly double ButtonMargin = PlatformInfo.IsMac ? 0 : 10;
    }
}
