/*
 * Builds a tag filter list: the Selector walks the tag tree depth-first and packs one TagItem row
 * per tag. Above those rows it places a row for the null tag and, when the tree has more than
 * MaxItems tags, an info row. Each row starts in Normal, Select or SelectSub, depending on whether
 * its id is in the first or the second id list. Clicking a row moves it to its next state and
 * raises its stateChange callback, which the Selector forwards to selectTag. A click that selects
 * the null-tag row clears every tag row, and a click that selects a tag row clears the null-tag
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.UI.Components
{
    public partial class FilterPanel : VBox
    {
        private partial class Selector : FilterRow
        {
            /// <summary>
            /// The parameters match what the lambdas below pass to selectTag: the changed row, the
            /// shared list of tag rows, and a flag that is true after a click and false after a
            /// reset.
            /// </summary>
            public delegate void SelectTag(TagItem tag, List<TagItem> tags, bool show_more);

            public Selector(Widget caller, List<Guid> _ignoreTagIds, List<Guid> _ignoreThoughtIds) : base(caller, true)
            {
                TagItem rootItem;
                List<TagItem> selectedItems;

                var RelatedTags = DataManager.Tags.GetTagTree();

                if (RelatedTags.Count > 0)
                {
                    // Only MaxItems tag rows are created (see the cap in AppendChildWidgets), so a
                    // disabled row is placed first. Its text is formatted with MaxItems and the
                    // total tag count.
                    if (RelatedTags.Count > MaxItems)
                    {
                        string moreText = string.Format(Localization.GetText(Decode("<\u001D\u000Cõìóþ\u008CíÙÄÎ©\u00ADª³\u008F\u008F¢\u0097\u0085Da|oO\\`Pi%,!", "¬#¯ñ"), 0, false), MaxItems, RelatedTags.Count);
                        var moreItem = new TagItem(new Tag(), TagItem.State.Normal, 0, moreText);
                        moreItem.Sensitive = false;
                        moreItem.BackgroundColor = Palette.InfoBackground;
                        contentBox.PackStart(moreItem);
                    }

                    selectedItems = new List<TagItem>();

                    // When TagIds.Untagged is in both lists, the first list wins and the row
                    // starts as Select.
                    if (_ignoreTagIds.Contains(TagIds.Untagged))
                    {
                        rootItem = new TagItem(null, TagItem.State.Select, 0);
                    }
                    else if (_ignoreThoughtIds.Contains(TagIds.Untagged))
                    {
                        rootItem = new TagItem(null, TagItem.State.SelectSub, 0);
                    }
                    else
                    {
                        rootItem = new TagItem(null, TagItem.State.Normal, 0);
                    }

                    contentBox.PackStart(rootItem);

                    // When the null-tag row becomes Select, each tag row is reset first. Each
                    // SetDefaultState call raises that row's own selectTag with false, and only
                    // then is selectTag called for the null-tag row.
                    rootItem.stateChange += (value) => 
                    {
                        if (rootItem.state == TagItem.State.Select)
                        {
                            foreach (var item1 in selectedItems)
                                item1.SetDefaultState ();
                        }

                        selectTag(rootItem, selectedItems, value);    
                    };

                    // Top-level tags use level 0, the same indent as the null-tag row, and every
                    // row is added to the one shared selectedItems list.
                    AppendChildWidgets(RelatedTags.Root.Children, 0, _ignoreTagIds, _ignoreThoughtIds, selectedItems, rootItem);
                    return;
                }

                // This is reached only when the tag tree is empty, because the branch above
                // returns.
                contentBox.PackStart(new ThemedLabel(Localization.GetText(Decode("\u001C=,\u0015\u000C\u0013\u001E¬ÇÿÃÿÂßöÂ¨»»", ""), 0, false)) { TextColor = Palette.HintText });
            }

            private void AppendChildWidgets(List<TreeNode<Tag>>  tags, int level, List<Guid> ignoreTagIds,
                List<Guid> ignoreThoughtIds, List<TagItem> events, TagItem tagRootItem)
            {
                foreach (TreeNode<Tag> item in tags)
                {
                    // This check runs at every level, so once the cap is reached each enclosing
                    // loop also stops. For example, with MaxItems 3 and a tree A(B, C), D, the
                    // rows are A, B and C, and D is skipped.
                    if (events.Count >= MaxItems)
                        break;

                    TagItem tagItem;
                    var obj = item.Value;

                    if (ignoreTagIds.Contains(((Tag)obj).Id))
                    {
                        tagItem = new TagItem(obj as Tag, TagItem.State.Select, level);
                    }
                    else if (ignoreThoughtIds.Contains(((Tag)obj).Id))
                    {
                        tagItem = new TagItem(obj as Tag, TagItem.State.SelectSub, level);
                    }
                    else
                    {
                        tagItem = new TagItem(obj as Tag, TagItem.State.Normal, level);
                    }

                    contentBox.PackStart(tagItem);

                    events.Add(tagItem);

                    // If this row has just become Select, the null-tag row is reset. Its reset
                    // raises selectTag with false before this row's own call.
                    tagItem.stateChange += (value) =>
                    {
                        if (tagItem.state == TagItem.State.Select)
                        {
                            tagRootItem.SetDefaultState ();
                        }
                        
                        selectTag(tagItem, events, value);
                    };

                    // This is a pre-order walk: each tag's children are packed right after it, one
                    // indent level deeper.
                    AppendChildWidgets(item.Children, level + 1, ignoreTagIds, ignoreThoughtIds, events, tagRootItem);
                }
            }

            private static string Decode(string text, string key)
            {
                // The seed is the sum of the first four key characters, cast to char. Each
                // character is then XORed with (seed + 7·i) % 255. For example, the mask is seed %
                // 255 at i = 0 and (seed + 7) % 255 at i = 1.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // The % operator binds tighter than ^, so the mask is always 0 to 254 and
                    // changes only the low byte. Running the same transform again restores the
                    // input.
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }

        private class TagItem : HBox
        {
            public enum State
            {
                Normal,
                Select,
                SelectSub
            }
            
            /// <summary>
            /// btn holds the state marker. Its fixed width and its margins keep the tag labels
            /// lined up whatever the state.
            /// </summary>
            private Label btn = new ThemedLabel { WidthRequest = 8};
            private Label tag = new ThemedLabel();
            public State state
            {
                get; private set;
            }

            public delegate void StateChange(bool show_less);
            public StateChange stateChange;

            public Tag Tag { get; set; }

            public TagItem(Tag _tag, State _state, int indent, string more = null)
            {
                btn.MarginLeft = 6;
                btn.MarginRight = 3;
                
                if (_state == State.Select)
                    btn.Text = Decode("Ú", "ë¿câØ6!&ÐN");
                else if (_state == State.SelectSub)
                {
                    btn.Text = Decode("⊧", "(\u009BN£Èñ");
                    btn.MarginLeft = 7;
                    btn.MarginRight = 2;
                }

                PackStart(btn);

                if (_tag == null && more == null)
                    this.tag.Text = Localization.GetText(Decode("¼\u0090\u008Ckyf7uIZT[$/5", "16ø\u008E´Jæo½"), 0, false);
                else if (more != null)
                    this.tag.Text = more; 
                else
                    this.tag.Text = _tag.Name;

                // Each level adds 16 pixels, so a level-2 tag starts 32 pixels in.
                this.tag.MarginLeft = 16 * indent;

                // The label gets the same handler as the row. Show_less marks the event handled.
                if (Constants.enableCustomColor)
                    this.tag.ButtonPressed += Show_less;

                PackStart(this.tag);

                this.Tag = _tag;

                state = _state;

                ButtonPressed += Show_less;
            }

            private void Show_less (object obj, ButtonEventArgs args)
            {
                args.Handled = true;

                // The cycle is Normal → Select → SelectSub → Normal. A row with no Tag (the
                // null-tag row) skips SelectSub and goes from Select back to Normal.
                if (state == State.Normal)
                {
                    ChangeState(State.Select);
                }
                else if (state == State.Select && Tag != null)
                {
                    ChangeState(State.SelectSub);
                }
                else
                {
                    ChangeState(State.Normal);
                }
                
                stateChange ( true);
            }

            public void ChangeState(State value)
            {
                state = value;

                // Margins are reset to 6/3 first, so a SelectSub marker (7/2) does not keep its
                // shifted spacing after the state changes.
                btn.MarginLeft = 6;
                btn.MarginRight = 3;

                if (state == State.Select)
                    btn.Text = Decode("Á", "J\";Co");
                else if (state == State.SelectSub)
                {
                    btn.Text = Decode("⊴", "[7\u001Eõa");
                    btn.MarginLeft = 7;
                    btn.MarginRight = 2;
                }
                else
                    btn.Text = "";    
            }

            /// <summary>
            /// Unlike ChangeState, this raises stateChange (with false). It does nothing for a row
            /// that is already Normal, so resets do not repeat.
            /// </summary>
            public void SetDefaultState ()
            {
                if (state == State.Normal)
                    return ;

                state = State.Normal;

                btn.Text = "";    
                
                stateChange ( false);
            }

            /// <summary>
            /// This is the same transform as Selector.Decode; each nested class has its own private
            /// copy.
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
        }

        private partial class TimeLine : FilterRow
        {
            public SelectTime selectTime;
            private Button clearBtn;
            /// <summary>
            /// These fields are internal rather than private, so any code in the assembly can read
            /// them directly.
            /// </summary>
            internal DateTimeEntry dateEntry;
            internal DateTimeEntry timeEntry;
            internal TimeType timeType;
        }
    }
}
