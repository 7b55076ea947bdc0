/*
 * Builds a popup that lists a tree of items as clickable rows, each carrying a three-way mark:
 * none, included or excluded. The constructor takes each row's first mark from the included and
 * excluded id lists. It adds a leading row that stands for all items, then walks the tree depth
 * first through AddRows until the row cap is reached. Clicking a row cycles its mark and raises
 * StateChanged. The handlers keep the all row and the single rows apart, then pass the row, the
 * full row list and the selected flag to _xx____xxx_x_x_xx_xx_x_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class _______xxxxxxxxxx__xxxxx : VBox
    {
        private partial class __xx_xxx_xxxxxx__x_____ : __x_x__x___x__xxx_xx_x_
        {
            /// <summary>
            /// With no items, only a coloured placeholder label is packed, and no rows or handlers
            /// are created.
            /// </summary>
            public __xx_xxx_xxxxxx__x_____(Widget anchor, List<Guid> includedIds, List<Guid> excludedIds) : base(anchor, true)
            {
                TagRow allRow; List< TagRow > rows;
                WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.__xxx____xxx_xxxx_____ tags = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx.______x__xxxx_x_x_x__x_();
                
                if (tags._x___x_x_x_x_x_x__xxx_x_ > 0)
                {
                    // When the item count is over the cap, a disabled note row is packed first,
                    // above the all row. Its text is formatted with the cap and the real count.
                    if (tags._x___x_x_x_x_x_x__xxx_x_ > __x__x_x_xx_xxx____xx__)
                    {
                        string moreText = string.Format(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "Æ¹\u0082Ú¾æ\u000B5\u0096@S"), 0, false), __x__x_x_xx_xxx____xx__, tags._x___x_x_x_x_x_x__xxx_x_);
                        TagRow moreRow = new TagRow(new WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x(), TagRow.TagState.None, 0, moreText) { Sensitive = false, BackgroundColor = __xxx___x__xx__xx__x_._xxx_x__xx___xx_x_______ };
                        ((Box)__xx__x____x_x_xx_xxx_xx).PackStart(moreRow);
                    }

                    // The list is created before the all row's handler, which captures it, and
                    // AddRows fills it afterwards. Each tag row's handler captures the same list.
                    rows = new List< TagRow >();

                    // The all row has a null item and is matched by a fixed id, so it starts with
                    // whatever mark that id has in the lists.
                    if (includedIds.Contains(WelreLio.___xx_xxx_________xx_x__._____x_xx_____x_x_xx___.__xx_x_x_x_xx__xxxx))
                    {
                        allRow = new TagRow(null, TagRow.TagState.Included, 0, null);
                    }
                    else if (excludedIds.Contains(WelreLio.___xx_xxx_________xx_x__._____x_xx_____x_x_xx___.__xx_x_x_x_xx__xxxx))
                    {
                        allRow = new TagRow(null, TagRow.TagState.Excluded, 0, null);
                    }
                    else
                    {
                        allRow = new TagRow(null, TagRow.TagState.None, 0, null);
                    }

                    ((Box)__xx__x____x_x_xx_xxx_xx).PackStart(allRow);

                    // Choosing the all row clears every single row, and each cleared row raises
                    // its own handler with false. Only after that is the all row reported.
                    allRow.StateChanged += selected =>
                    {
                        if (allRow.State == TagRow.TagState.Included)
                        {
                            foreach (TagRow row in rows)
                                row.Reset();
                        }

                        _xx____xxx_x_x_xx_xx_x_(allRow, rows, selected);
                    };

                    // The starting depth is 0, so top-level rows get no extra indent. Child rows
                    // are indented through the depth argument.
                    AddRows(tags._x_xx_x__xx___x__x_x_x._x________xxxxx__xx__xxx, 0, includedIds, excludedIds, rows, allRow);
                }
                else
                {
                    ((Box)__xx__x____x_x_xx_xxx_xx).PackStart(new ___x__xx___xx__x_xx__x__(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("", "´8UBB["), 0, false)) { TextColor = __xxx___x__xx__xx__x_._xxx__x____x_xx_x_xxxxxx });
                }
            }

            /// <summary>
            /// XORs each character with (seed + i * 7) % 255, where the seed is the sum of the
            /// key's first four characters. For example, with a seed of 100, the character at index
            /// 2 is XORed with 114.
            /// </summary>
            private static string DecodeText(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                return new string(chars);
            }

            private void AddRows(List<WelreLio._xxx__xxx__xx__x__x_xxxx.__xx_xxxxx_xx__x_xxx_x__<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>> nodes, int depth, List<Guid> includedIds,
                List<Guid> excludedIds, List< TagRow > rows, TagRow allRow)
            {
                foreach (var node in nodes)
                {
                    // The cap counts only tag rows, not the all row or the note row. Returning
                    // here ends only this level, but each outer loop checks again before adding,
                    // so the total stays capped. With a cap of 3 and a tree A(B, C), D, the rows
                    // are A, B and C, and D is skipped.
                    if (rows.Count >= __x__x_x_xx_xxx____xx__) return;
                    WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x item = node._xx__xx_x___xxx_xxx__xxx;
                    TagRow row;
                    if (includedIds.Contains(item.Id))
                    {
                        row = new TagRow(item, TagRow.TagState.Included, depth, null);
                    }
                    else if (excludedIds.Contains(item.Id))
                    {
                        row = new TagRow(item, TagRow.TagState.Excluded, depth, null);
                    }
                    else
                    {
                        row = new TagRow(item, TagRow.TagState.None, depth, null);
                    }
                    ((Box)__xx__x____x_x_xx_xxx_xx).PackStart(row);
                    rows.Add(row);

                    // Including a single row clears the all row first. That Reset raises the all
                    // row's handler with false before this row is reported with true.
                    row.StateChanged += selected =>
                    {
                        if (row.State == TagRow.TagState.Included)
                            allRow.Reset();
                        _xx____xxx_x_x_xx_xx_x_(row, rows, selected);
                    };
                    // The recursion is pre-order, so each child row is packed right below its
                    // parent at one more level of indent.
                    AddRows(node._x________xxxxx__xx__xxx, depth + 1, includedIds, excludedIds, rows, allRow);
                }
            }

            public delegate void SelectTag(TagRow row, List< TagRow > rows, bool selected);
        }
        private class TagRow : HBox
        {
            /// <summary>
            /// The handlers are attached by the popup after construction. The argument is true for
            /// a click and false for a Reset.
            /// </summary>
            public StateChange StateChanged;
            public TagState State { get; private set; }
            public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x TagItem { get; set; }
            private Label markLabel = new ___x__xx___xx__x_xx__x__ { WidthRequest = 8 };
            private Label nameLabel = new ___x__xx___xx__x_xx__x__();

            public TagRow(WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x item, TagState state, int depth, string text = null)
            {
                markLabel.MarginLeft = 6;
                markLabel.MarginRight = 3;

                if (state == TagState.Included)
                {
                    markLabel.Text = DecodeText("u", "'·Y&tÚ");
                }
                else if (state == TagState.Excluded)
                {
                    // The excluded mark uses margins of 7 and 2, which add up to the same 9 pixels
                    // as the usual 6 and 3.
                    markLabel.Text = DecodeText("≹", "±\u00860\u0003I");
                    markLabel.MarginLeft = 7;
                    markLabel.MarginRight = 2;
                }

                PackStart(markLabel);

                // A null item with no text marks the all row, which gets a fixed localized label.
                // Explicit text is used for the note row.
                if (item == null && text == null)
                {
                    nameLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeText("§\u0099td`m\u000Er@A]$-4<", ""), 0, false);
                }
                else if (text != null)
                {
                    nameLabel.Text = text;
                }
                else
                {
                    nameLabel.Text = item.__x_x_xxx___x_x___x__x__;
                }

                // The indent is 16 pixels per level, so a row at depth 2 starts 32 pixels in.
                nameLabel.MarginLeft = 16 * depth;

                if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
                    nameLabel.ButtonPressed += OnButtonPressed;

                PackStart(nameLabel);

                State = state;
                TagItem = item;
                ButtonPressed += OnButtonPressed;
            }

            private static string DecodeText(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                return new string(chars);
            }

            /// <summary>
            /// Marks the event handled, then cycles the mark: none becomes included, and included
            /// becomes excluded only when the row has an item. So the all row goes from included
            /// straight back to none.
            /// </summary>
            private void OnButtonPressed(object sender , ButtonEventArgs e )
            {
                e.Handled = true;

                if (State == TagState.None) SetState(TagState.Included);
                else if (State == TagState.Included && TagItem != null)
                {
                    SetState(TagState.Excluded);
                }
                else
                {
                    SetState(TagState.None);
                }

                StateChanged(true);
            }

            /// <summary>
            /// Resets the margins before each change, so a row leaving the excluded mark goes back
            /// to 6 and 3.
            /// </summary>
            public void SetState(TagState value)
            {
                State = value;

                markLabel.MarginLeft = 6;
                markLabel.MarginRight = 3;

                if (State == TagState.Included)
                {
                    markLabel.Text = DecodeText("\n", "");
                }
                else if (State == TagState.Excluded)
                {
                    markLabel.Text = DecodeText("≡", "R\n\u0090\u0086X+ÐyÀ");
                    markLabel.MarginLeft = 7;
                    markLabel.MarginRight = 2;
                }
                else
                {
                    markLabel.Text = "";
                }
            }

            /// <summary>
            /// Does nothing when the row is already unmarked, which stops the all row and the
            /// single rows from clearing each other in a loop. It clears the mark without resetting
            /// the margins.
            /// </summary>
            public void Reset()
            {
                if (State == TagState.None) return;
                State = TagState.None;
                markLabel.Text = "";
                StateChanged(false);
            }

            public delegate void StateChange(bool selected);

            /// <summary>
            /// The order is the click cycle: None, then Included, then Excluded, then back to None.
            /// </summary>
            public enum TagState
            {
                None,
                Included,
                Excluded
            }
        }

        private partial class ___x_xxxx__x____x_xxxxxx : __x_x__x___x__xxx_xx_x_
        {
            public SelectTime _x_xx__x_x_x_xxx_x_x_x_x;
            private Button _x___xxxx_x_x__x_x__xxx;
            internal _xxx___x__x__xxx_x_xx_x_ ___xxx__xxx___xx_x_x_xx;
            internal _xxx___x__x__xxx_x_xx_x_ _____x_x_xxx_xxxxx_xxx_;
            internal WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.________x_xx__x_________ __xxx_x__x_x__xx_xxxx__;
        }
    }
}
