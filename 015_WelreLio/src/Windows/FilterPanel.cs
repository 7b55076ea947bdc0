/*
 * Builds the filter controls for a panel, where each filter opens as a popup over the panel.
 * TagFilterPopup reads the tag tree from the current brain and lists one TagRow per tag,
 * depth-first and indented by nesting, up to MaxTagRows rows. It also adds a leading row for
 * untagged items. Clicking a row cycles its include or exclude state, and the popup reports every
 * change through TagSelected. An included untagged row clears all tag rows, and an included tag
 * clears the untagged row. TimeFilterPopup holds the start and end date fields and the selected
 * range for time filtering.
 */
using Xwt;
using System;
using System.Collections.Generic;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Data;

namespace WelreLio.Windows
{
    public partial class FilterPanel : VBox
    {
        #region Classes
        /// <summary>
        /// A clickable row with a state marker and a name, indented by its depth in the tag tree; a
        /// null TagItem marks the untagged row.
        /// </summary>
        private class TagRow : HBox
        {
            public delegate void StateChange(bool byUser);
            public enum TagState { None = 0, Included = 1, Excluded = 2 }
            /// <summary>
            /// Raised with byUser true after a click and false from Reset; SetState alone does not
            /// raise it.
            /// </summary>
            public StateChange StateChanged;
            public TagState State { get; private set; }
            public Tag TagItem { get; set; }
            /// <summary>
            /// The fixed width keeps names aligned whether the marker is shown or blank.
            /// </summary>
            private Label stateLabel = new ThemedLabel() { WidthRequest = 8 };
            private Label nameLabel = new ThemedLabel();
            public TagRow(Tag tag, TagState state, int depth, string text = null)
            {
                stateLabel.MarginLeft = 6;
                stateLabel.MarginRight = 3;
                if (state == TagState.Included)
                    stateLabel.Text = Decode("d", "+\u0098X3vç");
                else if (state == TagState.Excluded)
                {
                    stateLabel.Text = Decode("∶", "£]Â`\u008EÍ\u009BY");
                    // The excluded marker is shifted one pixel right; the margins still total 9,
                    // so the name label does not move.
                    stateLabel.MarginLeft = 7;
                    stateLabel.MarginRight = 2;
                }
                PackStart(stateLabel);
                // Explicit text wins over the tag name; with neither, the row shows the localized
                // untagged label.
                if (tag == null && text == null)
                    nameLabel.Text = Localization.GetText(Decode("6\u000E\u0002\u0016òó\u00A0Àò×ËÖßÚ¢", "[þÁH\u0082"), 0, false);
                else if (text != null)
                    nameLabel.Text = text;
                else
                    nameLabel.Text = tag.Name;
                // Indents 16 pixels per level, so a depth of 2 gives a 32 pixel margin.
                nameLabel.MarginLeft = 16 * depth;
                // On GTK the name label also sends its presses to the same handler as the row.
                if (SystemInfo.IsGtk)
                    nameLabel.ButtonPressed += OnButtonPressed;
                PackStart(nameLabel);
                State = state;
                TagItem = tag;
                ButtonPressed += OnButtonPressed;
            }
            private void OnButtonPressed(object sender, ButtonEventArgs e)
            {
                e.Handled = true;
                // Cycles None, Included, Excluded, None; the untagged row has no TagItem, so it
                // goes from Included straight back to None.
                if (State == TagState.None)
                    SetState(TagState.Included);
                else if (State == TagState.Included && TagItem != null)
                    SetState(TagState.Excluded);
                else
                    SetState(TagState.None);
                StateChanged.Invoke(true);
            }
            /// <summary>
            /// Updates the marker and margins only; the caller decides whether to raise
            /// StateChanged.
            /// </summary>
            public void SetState(TagState value)
            {
                State = value;
                stateLabel.MarginLeft = 6;
                stateLabel.MarginRight = 3;
                if (State == TagState.Included)
                    stateLabel.Text = Decode("=", "NÍ¦S÷¼A\u001E`qb");
                else if (State == TagState.Excluded)
                {
                    stateLabel.Text = Decode("∹", "ç±¬äéÆF<\u0013¢");
                    stateLabel.MarginLeft = 7;
                    stateLabel.MarginRight = 2;
                }
                else
                    stateLabel.Text = "";
            }
            /// <summary>
            /// XORs each character with (seed + 7 * i) % 255, where seed is the sum of the first
            /// four key characters; with a seed of 100 the masks run 100, 107, 114. The key needs
            /// at least four characters.
            /// </summary>
            private static string Decode(string text, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                    chars[i] =
                        (char)(chars[i] ^ ((seed + i * 7) % 255));
                return new string(chars);
            }
            /// <summary>
            /// Does nothing for a row already at None, so clearing never raises an event for an
            /// unchanged row.
            /// </summary>
            public void Reset()
            {
                if (State == TagState.None)
                    return;
                State = TagState.None;
                stateLabel.Text = "";
                StateChanged.Invoke(false);
            }
        }
        private class TagFilterPopup : PopupBase
        {
            /// <summary>
            /// Passes the changed row together with the full list of tag rows, which excludes the
            /// untagged row.
            /// </summary>
            public delegate void SelectTag(TagRow row, List<TagRow> rows, bool byUser);
            public SelectTag TagSelected;
            public TagFilterPopup(Widget owner, List<Guid> includedTagIds, List<Guid> excludedTagIds) : base(owner, true)
            {
                TagRow untaggedRow;
                List<TagRow> tagRows;
                var tagTree = ((SqliteBrain)DesktopApp.CurrentBrain).GetTagTree();
                if (tagTree.Count > 0)
                {
                    // When the tree has more tags than the cap, a disabled notice row is shown
                    // first, formatted with the cap and the total count.
                    if (tagTree.Count > MaxTagRows)
                    {
                        var message = string.Format(Localization.GetText(Decode("", "\u0018VT\u0094½¸U.!\u00AD¬"), 0, false), MaxTagRows, tagTree.Count);
                        var noticeRow = new TagRow(new Tag(), TagRow.TagState.None, 0, message)
                        {
                            Sensitive = false,
                            BackgroundColor = Theme.DisabledBackground
                        };
                        ContentBox.PackStart(noticeRow);
                    }
                    tagRows = new List<TagRow>();
                    // Included is checked before excluded, so an id found in both lists starts as
                    // Included.
                    if (includedTagIds.Contains(TagIds.Untagged))
                        untaggedRow = new TagRow(null, TagRow.TagState.Included, 0);
                    else if (excludedTagIds.Contains(TagIds.Untagged))
                        untaggedRow = new TagRow(null, TagRow.TagState.Excluded, 0);
                    else
                        untaggedRow = new TagRow(null, TagRow.TagState.None, 0);
                    ContentBox.PackStart(untaggedRow);
                    // Including the untagged row resets every tag row first, and each reset raises
                    // its own event with byUser false before this handler reports the untagged
                    // row.
                    untaggedRow.StateChanged += new TagRow.StateChange
                    (
                        byUser =>
                        {
                            if (untaggedRow.State == TagRow.TagState.Included)
                                foreach (TagRow row in tagRows)
                                    row.Reset();
                            TagSelected.Invoke(untaggedRow, tagRows, byUser);
                        }
                    );

                    AddTagRows(tagTree.Root.Children, 0, includedTagIds, excludedTagIds, tagRows, untaggedRow);
                }
                else
                    ContentBox.PackStart(new ThemedLabel(Localization.GetText(Decode("", ""), 0, false)) { TextColor = Theme.SecondaryText });
            }
            private static string Decode(string text, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                    chars[i] =
                        (char)(chars[i] ^ ((seed + i * 7) % 255));
                return new string(chars);
            }
            /// <summary>
            /// Walks nodes in pre-order and appends each row to the shared list. The cap is checked
            /// before every row at every level, so the total stays at MaxTagRows even though return
            /// only leaves the current level.
            /// </summary>
            private void AddTagRows(List<TreeNode<Tag>> nodes, int depth, List<Guid> includedTagIds, List<Guid> excludedTagIds, List<TagRow> rows, TagRow untaggedRow)
            {
                foreach (var node in nodes)
                {
                    TagRow row;
                    if (rows.Count >= MaxTagRows)
                        return;
                    var tag = node.Value;
                    if (includedTagIds.Contains(tag.Id))
                        row = new TagRow(tag, TagRow.TagState.Included, depth);
                    else if (excludedTagIds.Contains(tag.Id))
                        row = new TagRow(tag, TagRow.TagState.Excluded, depth);
                    else
                        row = new TagRow(tag, TagRow.TagState.None, depth);
                    ContentBox.PackStart(row);
                    rows.Add(row);
                    row.StateChanged += new TagRow.StateChange
                    (
                        byUser =>
                        {
                            // Only inclusion clears the untagged row; excluding a tag leaves it as
                            // it is.
                            if (row.State == TagRow.TagState.Included)
                                untaggedRow.Reset();
                            TagSelected.Invoke(row, rows, byUser);
                        }
                    );

                    // Child tags follow their parent directly, one level deeper.
                    AddTagRows(node.Children, depth + 1, includedTagIds, excludedTagIds, rows, untaggedRow);
                }
            }
        }
        private partial class TimeFilterPopup : PopupBase
        {
            public SelectTime TimeSelected;
            private Button okButton;
            internal DateField startField;
            internal DateField endField;
            /// <summary>
            /// The time range currently chosen, kept alongside the start and end fields that edit
            /// it.
            /// </summary>
            internal TimeRange selectedRange;
        }
        #endregion

    }
}
