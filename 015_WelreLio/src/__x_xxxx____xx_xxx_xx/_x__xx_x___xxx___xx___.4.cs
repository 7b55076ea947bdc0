/*
 * Builds a list of clickable tag rows from a tag tree, with an extra top row standing for all
 * tags. The picker constructor fetches the tree and, if the tree's count exceeds the row limit,
 * adds a disabled notice row. It then adds the all row and walks the tree depth-first, adding one
 * indented row per node until the limit is reached. Starting states come from two Guid lists: an
 * id in the first gives state 1, an id in the second gives state 2, and any other id gives state
 * 0. Each row's state-change handler shares the rows list and the all row, so after a click the
 * all row and tag rows are not left in state 1 together; the handler then passes the row and list
 * on.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.TheDesk;
using WelreLio.TheSearch;
using WelreLio.TheBroker;
using WelreLio.TheBroker.Data;
using WelreLio.TheBox.Data;
using WelreLio.Services;
using WelreLio.TheModel;
using WelreLio.Data;
using WelreLio.TheCrypt;
using System.Linq;
using WelreLio.Data.Broker;
using WelreLio.TheKernel;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public partial class _x__xx_x___xxx___xx___ : VBox
    {
        #region Code for GUI

        private partial class __xx_xxxxxx_xxx____x_x_ : _xxx______x_xxx_x__x
        {
            /// <summary>
            /// Its parameters match the arguments each row handler passes on: the row that changed,
            /// the list of tag rows, and whether a click caused the change.
            /// </summary>
            public delegate void SelectTag(_x__x_xxxx_____xx___xx__ tagRow, List<_x__x_xxxx_____xx___xx__> rows, bool byUser);

            public __xx_xxxxxx_xxx____x_x_(Widget owner, List<Guid> includedIds, List<Guid> excludedIds)
                : base(owner, true)
            {
                // The tree is fetched once, and everything below is built from this single result.
                WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xxx_x_xxxx_x_xx__xxx_x<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_> tagTree = ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)_x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx).___x__xxxxxx__xxx__x___();
                if (tagTree._____xx_xx__x_xxxx___x > 0)
                {
                    // The notice row is packed before the all row, so it sits at the top. The
                    // format text receives the limit first and the tree's count second.
                    if (tagTree._____xx_xx__x_xxxx___x > ___x_xxx___x____xxxxx_x_)
                    {
                        string overflowText = string.Format(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(___x__xxxxx____x__x_xx("", "ê¹\u0001u"), 0, false), ___x_xxx___x____xxxxx_x_, tagTree._____xx_xx__x_xxxx___x);
                        _x__x_xxxx_____xx___xx__ overflowRow = new _x__x_xxxx_____xx___xx__(new WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_(), _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.________x_x_x_xxx_xx___x, 0, overflowText);
                        // An insensitive row takes no input, so its click handler cannot change
                        // its state.
                        overflowRow.Sensitive = false;
                        overflowRow.BackgroundColor = ___xxxxxxx_x_xxx____xx_.__xxxxx__xxx_x_xx__xxxx;
                        _x_xxxxxxx____x___x__xxx.PackStart(overflowRow);
                    }
                    List<_x__x_xxxx_____xx___xx__> rows = new List<_x__x_xxxx_____xx___xx__>();
                    _x__x_xxxx_____xx___xx__ allRow;
                    // The all row has no tag, so its starting state is looked up with a fixed Guid
                    // instead of a tag id. The included list is checked first, so an id in both
                    // lists gives state 1.
                    if (includedIds.Contains(WelreLio._xxx_____xx_x_x_xx__x._xxx_x__xx__xx_x_x__xxxx._xxxxx_____xx____x_x___x))
                    {
                        allRow = new _x__x_xxxx_____xx___xx__(null, _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.__x_xxx_x_x_____x_xxxxx_, 0, null);
                    }
                    else if (excludedIds.Contains(WelreLio._xxx_____xx_x_x_xx__x._xxx_x__xx__xx_x_x__xxxx._xxxxx_____xx____x_x___x))
                    {
                        allRow = new _x__x_xxxx_____xx___xx__(null, _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__._x_x_x_x_x_x__x__x_xx_, 0, null);
                    }
                    else
                    {
                        allRow = new _x__x_xxxx_____xx___xx__(null, _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.________x_x_x_xxx_xx___x, 0, null);
                    }
                    _x_xxxxxxx____x___x__xxx.PackStart(allRow);
                    // When the all row enters state 1, every tag row is reset to state 0. Each
                    // reset fires that row's handler with byUser false. The handler sees state 0
                    // and leaves the all row alone, so the two handlers do not call each other in
                    // a loop.
                    allRow._x_x__x_xx_x_x_x_x__xxx += delegate(bool byUser)
                    {
                        if (allRow.__xxx__x_x_x_xxx__x___x_ == _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.__x_xxx_x_x_____x_xxxxx_)
                        {
                            foreach (_x__x_xxxx_____xx___xx__ row in rows)
                            {
                                row._xxxxx_xx_xxxx__xxxx();
                            }
                        }
                        _xx___x___x_xxx___xx___(allRow, rows, byUser);
                    };
                    // Recursion starts at the root's children at depth 0, so the root node itself
                    // gets no row.
                    _x____x_xxxx___x_xxxx_xx(((WelreLio.__x___x___xx__x_x_xxxxx.___xx_xxx____xx_x_x___xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>)tagTree._x__xx__x_xxx___xxxx_x_x)._xx_xxx___x____x___x, 0, includedIds, excludedIds, rows, allRow);
                }
                else
                {
                    // With an empty tree, only a coloured text label is shown, and no all row or
                    // rows list is created.
                    _x_xxxxxxx____x___x__xxx.PackStart(new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(___x__xxxxx____x__x_xx("\u008C\u00AD¼¥¼\u0083\u008EÜ·n\\nqnaS[J4", "\u0088¨«äíV\u0084½áÝÒ"), 0, false)){TextColor = ___xxxxxxx_x_xxx____xx_.____x__x_xxxxx_xx_x____});
                }
            }

            private void _x____x_xxxx___x_xxxx_xx(List<WelreLio.__x___x___xx__x_x_xxxxx.___xx_xxx____xx_x_x___xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>> nodes, int depth, List<Guid> includedIds, List<Guid> excludedIds, List<_x__x_xxxx_____xx___xx__> rows, _x__x_xxxx_____xx___xx__ allRow)
            {
                // The walk is pre-order: a node's row is packed before its children's rows, so
                // children appear directly beneath it, indented one level deeper.
                foreach (WelreLio.__x___x___xx__x_x_xxxxx.___xx_xxx____xx_x_x___xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_> node in nodes)
                {
                    _x__x_xxxx_____xx___xx__ row;
                    // The all row is never added to rows, so it does not count toward the limit.
                    // Once the limit is reached, every pending call returns at its first node. For
                    // example, with a limit of 3 and a tree A(B, C), D, rows are made for A, B and
                    // C, and D is skipped.
                    if (rows.Count >= ___x_xxx___x____xxxxx_x_)
                    {
                        return;
                    }
                    WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ tag = node.__x_____x_x_xxxxxx_;
                    // As for the all row, the included list wins when an id is in both lists.
                    if (includedIds.Contains(((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)tag).Id))
                    {
                        row = new _x__x_xxxx_____xx___xx__(tag, _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.__x_xxx_x_x_____x_xxxxx_, depth, null);
                    }
                    else if (excludedIds.Contains(((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)tag).Id))
                    {
                        row = new _x__x_xxxx_____xx___xx__(tag, _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__._x_x_x_x_x_x__x__x_xx_, depth, null);
                    }
                    else
                    {
                        row = new _x__x_xxxx_____xx___xx__(tag, _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.________x_x_x_xxx_xx___x, depth, null);
                    }
                    _x_xxxxxxx____x___x__xxx.PackStart(row);
                    rows.Add(row);
                    // Each closure captures its own row variable, declared inside the loop, so it
                    // tests the row it was attached to. A tag row entering state 1 resets the all
                    // row. State 2 leaves the all row untouched.
                    row._x_x__x_xx_x_x_x_x__xxx += delegate(bool byUser)
                    {
                        if (row.__xxx__x_x_x_xxx__x___x_ == _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.__x_xxx_x_x_____x_xxxxx_)
                        {
                            allRow._xxxxx_xx_xxxx__xxxx();
                        }
                        _xx___x___x_xxx___xx___(row, rows, byUser);
                    };
                    _x____x_xxxx___x_xxxx_xx(node._xx_xxx___x____x___x, depth + 1, includedIds, excludedIds, rows, allRow);
                }
            }

            /// <summary>
            /// The seed is the sum of the key's first four chars, so the key needs at least four
            /// chars. Each char is XORed with (seed + 7·i) % 255, because % binds tighter than ^.
            /// For example, if the key chars sum to 300, the char at index 2 is XORed with 314 %
            /// 255 = 59.
            /// </summary>
            private static string ___x__xxxxx____x__x_xx(string text, string key)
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

        /// <summary>
        /// A single row made of a fixed-width state marker followed by an indented text label.
        /// </summary>
        private class _x__x_xxxx_____xx___xx__ : HBox
        {
            /// <summary>
            /// Clicks cycle through these values in order; see the click handler.
            /// </summary>
            public enum _xxx_x__x__xxxxxxxxx_x__
            {
                ________x_x_x_xxx_xx___x = 0,
                __x_xxx_x_x_____x_xxxxx_ = 1,
                _x_x_x_x_x_x__x__x_xx_ = 2,
            }
            public delegate void StateChange(bool byUser);
            /// <summary>
            /// This is a public delegate field rather than an event, and it is invoked without a
            /// null check. A handler must be assigned before the row is clicked or reset; the tree
            /// builder does this right after packing each row.
            /// </summary>
            public _x__x_xxxx_____xx___xx__.StateChange _x_x__x_xx_x_x_x_x__xxx;
            public _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__ __xxx__x_x_x_xxx__x___x_ { get; private set; }
            /// <summary>
            /// This is null only for the all row, which is how the click handler recognises it. The
            /// notice row gets an empty tag object instead.
            /// </summary>
            public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ _x_xxxxx____x__xx_x { get; set; }
            /// <summary>
            /// The fixed width keeps every text label aligned, whichever marker is shown.
            /// </summary>
            private Label stateLabel = new _x___xx__x_xx_____() { WidthRequest = 8 };
            private Label textLabel = new _x___xx__x_xx_____();

            public _x__x_xxxx_____xx___xx__(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ tag, _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__ state, int depth, string text = null)
            {
                stateLabel.MarginLeft = 6;
                stateLabel.MarginRight = 3;
                if (state == _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.__x_xxx_x_x_____x_xxxxx_)
                {
                    stateLabel.Text = DecodeString("\u001A", "Q\u001DPràê`>Y");
                }
                else if (state == _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__._x_x_x_x_x_x__x__x_xx_)
                {
                    stateLabel.Text = DecodeString("⋴", "Oc¦\u008DÄÍßçÚ0");
                    // Moving one pixel from the right margin to the left keeps the total at 9 (6+3
                    // = 7+2), so the marker shifts without moving the text.
                    stateLabel.MarginLeft = 7;
                    stateLabel.MarginRight = 2;
                }
                base.PackStart(stateLabel);
                // With neither a tag nor a text, the row is the all row and gets its caption from
                // the localised text lookup. An explicit text takes priority over the tag's name.
                if (tag == null && text == null)
                {
                    textLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("§\u0099td`m\u000Er@A]$-4<", "$\tzNkr2"), 0, false);
                }
                else if (text != null)
                {
                    textLabel.Text = text;
                }
                else
                {
                    textLabel.Text = tag.____x_xxxxxx_x__x_xx_xxx;
                }
                // Each tree level indents by 16 pixels; depth 2 gives a left margin of 32.
                textLabel.MarginLeft = 16 * depth;
                // When the flag is set, presses on the text label also go to the row's click
                // handler.
                if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx)
                {
                    textLabel.ButtonPressed += OnButtonPressed;
                }
                base.PackStart(textLabel);
                // The state is set here directly, so building a row never fires the state-change
                // delegate.
                __xxx__x_x_x_xxx__x___x_ = state;
                _x_xxxxx____x__xx_x = tag;
                base.ButtonPressed += OnButtonPressed;
            }

            private void OnButtonPressed(object sender, ButtonEventArgs e)
            {
                e.Handled = true;
                // Tag rows cycle 0 → 1 → 2 → 0. The all row has no tag, so it goes from 1 straight
                // back to 0 and only alternates between 0 and 1.
                if (__xxx__x_x_x_xxx__x___x_ == _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.________x_x_x_xxx_xx___x)
                {
                    _xxxxxxxxxxxx____xxx__x(_x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.__x_xxx_x_x_____x_xxxxx_);
                }
                else if (__xxx__x_x_x_xxx__x___x_ == _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.__x_xxx_x_x_____x_xxxxx_ && _x_xxxxx____x__xx_x != null)
                {
                    _xxxxxxxxxxxx____xxx__x(_x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__._x_x_x_x_x_x__x__x_xx_);
                }
                else
                {
                    _xxxxxxxxxxxx____xxx__x(_x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.________x_x_x_xxx_xx___x);
                }
                // The delegate is raised only after the new state and marker are in place, so
                // handlers read the updated state.
                _x_x__x_xx_x_x_x_x__xxx(true);
            }

            /// <summary>
            /// Sets the state and marker without raising the delegate. Callers that need
            /// notification raise it themselves, as the click handler does.
            /// </summary>
            public void _xxxxxxxxxxxx____xxx__x(_x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__ value)
            {
                __xxx__x_x_x_xxx__x___x_ = value;
                // Margins are reset on every call, so leaving state 2 undoes its shifted margins.
                stateLabel.MarginLeft = 6;
                stateLabel.MarginRight = 3;
                if (__xxx__x_x_x_xxx__x___x_ == _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.__x_xxx_x_x_____x_xxxxx_)
                {
                    stateLabel.Text = DecodeString("\u0095", "\u0081T8°");
                }
                else if (__xxx__x_x_x_xxx__x___x_ == _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__._x_x_x_x_x_x__x__x_xx_)
                {
                    stateLabel.Text = DecodeString("∵", "");
                    stateLabel.MarginLeft = 7;
                    stateLabel.MarginRight = 2;
                }
                else
                {
                    stateLabel.Text = "";
                }
            }

            /// <summary>
            /// Returns early for a row already in state 0, so only rows that actually change raise
            /// the delegate, with byUser false. When the all row resets every tag row, rows already
            /// in state 0 stay silent.
            /// </summary>
            public void _xxxxx_xx_xxxx__xxxx()
            {
                if (__xxx__x_x_x_xxx__x___x_ == _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.________x_x_x_xxx_xx___x)
                {
                    return;
                }
                __xxx__x_x_x_xxx__x___x_ = _x__x_xxxx_____xx___xx__._xxx_x__x__xxxxxxxxx_x__.________x_x_x_xxx_xx___x;
                stateLabel.Text = "";
                _x_x__x_xx_x_x_x_x__xxx(false);
            }

            /// <summary>
            /// Same routine as in the picker class: the sum of the key's first four chars seeds an
            /// XOR that advances by 7 per index, modulo 255.
            /// </summary>
            private static string DecodeString(string text, string key)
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

        private partial class __xx_x_xxxxx_xx__x___xxx : _xxx______x_xxx_x__x
        {
            /// <summary>
            /// Because this is a public delegate field, any holder can replace the callback
            /// outright, not just add to it.
            /// </summary>
            public __xx_x_xxxxx_xx__x___xxx.SelectTime _xx____x_x_x_xx_x_xx__x_;
            private Button _x_xx_x_xxx_x_____xx_xx;
            internal _xxxx________x_xxx_x__x _x___x__xx_x_xx___xxxxx_;
            internal _xxxx________x_xxx_x__x __xx___xxxxxxx____xx__x_;
            internal WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______ __x____xx___x_xx_x_x__x;
        }
        #endregion

    }
}
