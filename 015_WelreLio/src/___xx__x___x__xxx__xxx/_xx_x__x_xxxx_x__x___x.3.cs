/*
 * Builds a clickable list of tag filter rows and reports each change through a callback with the
 * changed row, all tag rows and whether a click caused it. The outer constructor fetches the tags,
 * adds a greyed notice row when there are more than the row limit, then one "any tag" row, then
 * one indented row per tag from a depth-first walk of the tag tree. Each TagFilterRow cycles None,
 * Include, Exclude on click. Choosing Include on the "any tag" row clears every tag row, and
 * choosing Include on a tag row clears the "any tag" row, so the two never stay included together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x.__xx__x_x_xxxx_xxx_;
using WelreLio.___x_xx_x___xx__x__x.__xx_x_____x___xxxxx;
using WelreLio.___x_xx_x___xx__x__x._x__xxxxx_xxx_x____xxx_;
using WelreLio.___x_xx_x___xx__x__x._xxx__xx_xx_xx_xxxxxx;
using WelreLio.___x_xx_x___xx__x__x._xxxx_xxxxxxxx___x;
using WelreLio.___xx_____x_x_x__xx;
using WelreLio.___xx_____xx_xx___x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public partial class _xx_x__x_xxxx_x__x___x : VBox
    {
        private partial class _x__xx___x___x_xx___x : ___xxxxx__xx_x_x____x_
        {
            public _x__xx___x___x_xx___x(Widget owner, List<Guid> includedTagIds, List<Guid> excludedTagIds) : base(owner, true)
            {
                TagFilterRow anyTagRow;
                List<TagFilterRow> tagRows;
                // The tag count picks the branch below, and the root's children seed the recursive
                // row building.
                var tags = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__).__xxx_xxxx__x_x__x__x__();
                if (tags._x_x_xx_x_xx__x__xxx_xx_ > 0)
                {
                    // The notice only warns that rows are capped. The cap itself is applied in
                    // AddTagRows, so with a limit of 100 and 150 tags the notice appears and
                    // exactly 100 tag rows follow.
                    if (tags._x_x_xx_x_xx__x__xxx_xx_ > __xxx_xx_xx___xx__xxx)
                    {
                        string text = string.Format(__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", ""), 0, false), __xxx_xx_xx___xx__xxx, tags._x_x_xx_x_xx__x__xxx_xx_);
                        // The notice row gets a fresh tag object and is kept out of tagRows, so it
                        // never counts toward the cap and is never cleared. Sensitive = false
                        // keeps it from taking clicks.
                        TagFilterRow limitRow = new TagFilterRow(new ___xxx_x_____xxxxx_xxx_(), TagFilterRow.FilterState.None, 0, text);
                        limitRow.Sensitive = false;
                        limitRow.BackgroundColor = _x_x_____x____xx___xx_.__x____x__xxxx_xx_x__xx_;
                        _xx_xx__x_x_xxx_xxxx_x_x.PackStart(limitRow);
                    }
                    tagRows = new List<TagFilterRow>();
                    // A reserved Guid stands for the "any tag" row in the saved lists. Include is
                    // checked first, so an id present in both lists shows as Include.
                    if (includedTagIds.Contains(_x_x__xx_xx_xxxx_xxx_xxx._xxxx_x____x_xx__x___xxx))
                    {
                        anyTagRow = new TagFilterRow(null, TagFilterRow.FilterState.Include, 0, null);
                    }
                    else if (excludedTagIds.Contains(_x_x__xx_xx_xxxx_xxx_xxx._xxxx_x____x_xx__x___xxx))
                    {
                        anyTagRow = new TagFilterRow(null, TagFilterRow.FilterState.Exclude, 0, null);
                    }
                    else
                    {
                        anyTagRow = new TagFilterRow(null, TagFilterRow.FilterState.None, 0, null);
                    }
                    _xx_xx__x_x_xxx_xxxx_x_x.PackStart(anyTagRow);
                    // tagRows is captured by reference and only filled by AddTagRows afterwards,
                    // so the handler sees every tag row once construction finishes.
                    anyTagRow.StateChanged += changedByUser =>
                    {
                        if (anyTagRow.State == TagFilterRow.FilterState.Include)
                        {
                            foreach (TagFilterRow row in tagRows)
                            {
                                row.Clear();
                            }
                        }
                        // This runs for every state change, including the change back to None, and
                        // the rows cleared above raise their own callbacks first with
                        // changedByUser false.
                        __x____x__x__xxxx___.Invoke(anyTagRow, tagRows, changedByUser);
                    };
                    AddTagRows(tags._x___xx_x_x____xx_x_x_xx._x__x__x_x_x_x_x_xx__x__, 0, includedTagIds, excludedTagIds, tagRows, anyTagRow);
                    // Returning here skips the empty-list label, which is only for the case with
                    // no tags.
                    return;
                }
                _xx_xx__x_x_xxx_xxxx_x_x.PackStart(new ___xx_____x_x_x__xx_x_(__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("\u000E/\"+>\u0001\u0008Z5íÝñðíàÔÚÉµ", "ª\u009E°IÏbõ4"), 0, false)) { TextColor = _x_x_____x____xx___xx_.____x____x___xx__xxxx_x });
            }

            /// <summary>
            /// Adds rows depth-first in pre-order, so a node's row comes just before its children
            /// and the order of rows matches the order on screen. The rows list is shared by all
            /// levels of recursion and is the count the cap is checked against.
            /// </summary>
            private void AddTagRows(List<_x__xxxxx_xxx_x____xxx_<___xxx_x_____xxxxx_xxx_>> nodes, int depth, List<Guid> includedTagIds, List<Guid> excludedTagIds, List<TagFilterRow> rows, TagFilterRow anyTagRow)
            {
                foreach (_x__xxxxx_xxx_x____xxx_<___xxx_x_____xxxxx_xxx_> node in nodes)
                {
                    TagFilterRow row;
                    // Checking before each add keeps the cap across the recursion. Once it is
                    // reached, each outer level also returns on its next pass because the count
                    // never drops.
                    if (rows.Count >= __xxx_xx_xx___xx__xxx)
                    {
                        return;
                    }
                    ___xxx_x_____xxxxx_xxx_ tag = node._x_x_xx_xxx_x_x_xxxxxxx;
                    // Same order as for the "any tag" row: inclusion wins over exclusion for a
                    // duplicated id.
                    if (includedTagIds.Contains(tag.Id))
                    {
                        row = new TagFilterRow(tag, TagFilterRow.FilterState.Include, depth, null);
                    }
                    else if (excludedTagIds.Contains(tag.Id))
                    {
                        row = new TagFilterRow(tag, TagFilterRow.FilterState.Exclude, depth, null);
                    }
                    else
                    {
                        row = new TagFilterRow(tag, TagFilterRow.FilterState.None, depth, null);
                    }
                    _xx_xx__x_x_xxx_xxxx_x_x.PackStart(row);
                    rows.Add(row);
                    // The foreach variable is fresh on each pass, so each handler clears the "any
                    // tag" row only on behalf of its own row.
                    row.StateChanged += changedByUser =>
                    {
                        if (row.State == TagFilterRow.FilterState.Include)
                        {
                            anyTagRow.Clear();
                        }
                        __x____x__x__xxxx___.Invoke(row, rows, changedByUser);
                    };
                    AddTagRows(node._x__x__x_x_x_x_x_xx__x__, depth + 1, includedTagIds, excludedTagIds, rows, anyTagRow);
                }
            }

            /// <summary>
            /// XORs character i with (seed + 7·i) % 255, where seed is the sum of the first four
            /// key characters cast to char. For example, seed 300 and i = 1 give (300 + 7) % 255 =
            /// 52. Applying the same key again restores the input, and the key needs at least four
            /// characters.
            /// </summary>
            private static string DecodeString(string encoded, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }

            public delegate void SelectTag(TagFilterRow row, List<TagFilterRow> rows, bool changedByUser);
        }

        private class TagFilterRow : HBox
        {
            /// <summary>
            /// A public delegate field that the outer class subscribes to with +=. It is invoked
            /// directly, so it must hold a handler before any click or Clear.
            /// </summary>
            public StateChange StateChanged;

            public FilterState State { get; private set; }

            public ___xxx_x_____xxxxx_xxx_ Tag { get; set; }

            /// <summary>
            /// A fixed width so names line up whether or not a state mark is shown.
            /// </summary>
            private Label _stateLabel = new ___xx_____x_x_x__xx_x_() { WidthRequest = 8 };
            private Label _nameLabel = new ___xx_____x_x_x__xx_x_();

            public TagFilterRow(___xxx_x_____xxxxx_xxx_ tag, FilterState state, int depth, string text = null)
            {
                _stateLabel.MarginLeft = 6;
                _stateLabel.MarginRight = 3;
                if (state == FilterState.Include)
                {
                    _stateLabel.Text = DecodeString("\u008F", "");
                }
                else if (state == FilterState.Exclude)
                {
                    _stateLabel.Text = DecodeString("⋝", "\u008Cot_þWoâ");
                    // The Exclude mark shifts margins from 6/3 to 7/2. The total of 9 stays the
                    // same, so the name does not move.
                    _stateLabel.MarginLeft = 7;
                    _stateLabel.MarginRight = 2;
                }
                PackStart(_stateLabel);
                // Explicit text wins over the tag. A null tag with no text means the "any tag"
                // row, which gets a localized default caption.
                if (tag == null && text == null)
                {
                    _nameLabel.Text = __xx_xx_x_x_xx__x___xx__.GetText(DecodeString("·\u0089\u0083\u0095p}>BpQMT]$,", "À\u0001ªy\u001F\n"), 0, false);
                }
                else if (text != null)
                {
                    _nameLabel.Text = text;
                }
                else
                {
                    _nameLabel.Text = tag.__x_xx_x__x_x_xx__x___x;
                }
                // Each level indents by 16, so a row at depth 2 starts 32 further right.
                _nameLabel.MarginLeft = 16 * depth;
                if (_______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
                {
                    // Only when this flag is set do clicks on the name label itself also cycle the
                    // state.
                    _nameLabel.ButtonPressed += OnButtonPressed;
                }
                PackStart(_nameLabel);
                State = state;
                Tag = tag;
                ButtonPressed += OnButtonPressed;
            }

            /// <summary>
            /// The cycle runs None → Include → Exclude → None. A row without a tag, such as the
            /// "any tag" row, skips Exclude and goes from Include straight back to None.
            /// </summary>
            private void OnButtonPressed(object sender, ButtonEventArgs e)
            {
                e.Handled = true;
                if (State == FilterState.None)
                {
                    SetState(FilterState.Include);
                }
                else if (State == FilterState.Include && Tag != null)
                {
                    SetState(FilterState.Exclude);
                }
                else
                {
                    SetState(FilterState.None);
                }
                // Clicks always report true, while Clear reports false, so the callback can tell
                // user actions from automatic clearing.
                StateChanged.Invoke(true);
            }

            /// <summary>
            /// Only updates the state and its mark and raises no StateChanged, so a caller that
            /// needs the callback must invoke it.
            /// </summary>
            public void SetState(FilterState value)
            {
                State = value;
                _stateLabel.MarginLeft = 6;
                _stateLabel.MarginRight = 3;
                if (State == FilterState.Include)
                {
                    _stateLabel.Text = DecodeString(")", "\u0015¾\t%\u00AD\u001CùD");
                    return;
                }
                if (State == FilterState.Exclude)
                {
                    _stateLabel.Text = DecodeString("⊤", "Î\u0080ôr\n");
                    _stateLabel.MarginLeft = 7;
                    _stateLabel.MarginRight = 2;
                    return;
                }
                _stateLabel.Text = "";
            }

            /// <summary>
            /// The early return means rows already at None raise no event. This keeps mutual
            /// clearing between the "any tag" row and the tag rows from sending extra callbacks.
            /// </summary>
            public void Clear()
            {
                if (State == FilterState.None)
                {
                    return;
                }
                State = FilterState.None;
                _stateLabel.Text = "";
                StateChanged.Invoke(false);
            }

            private static string DecodeString(string encoded, string key)
            {
                // Same scheme as the other DecodeString: a running XOR mask built from the first
                // four key characters.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }

            public delegate void StateChange(bool changedByUser);

            public enum FilterState
            {
                None = 0,
                Include = 1,
                Exclude = 2,
            }
        }

        private partial class __xxx__xx_xxx__xxxxx : ___xxxxx__xx_x_x____x_
        {
            /// <summary>
            /// The picked time range is passed through this delegate field, which lives alongside
            /// the two pickers and their combined range.
            /// </summary>
            public SelectTime TimeSelected;
            private Button _timeButton;
            internal _x__xxxxxx___x_xxx__xxxx StartPicker;
            internal _x__xxxxxx___x_xxx__xxxx EndPicker;
            internal __x_xxxxxx__x__x__xxxxx TimeRange;
        }
    }
}
