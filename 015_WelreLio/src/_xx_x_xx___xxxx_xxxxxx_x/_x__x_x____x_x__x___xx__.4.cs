/*
 * Builds a vertical list of three-state rows from a tag tree: one row per node in depth-first
 * order, plus a leading row with no tag. Each row's starting state depends on whether its Guid
 * appears in the included or excluded list; the tagless row is checked with one fixed Guid
 * instead. The panel links the rows through their state-change events, so putting the tagless row
 * into the included state resets every tag row, and putting any tag row into it resets the tagless
 * row. After that, the panel's callback gets the row, the row list and whether a click caused the
 * change. The number of rows is capped, a disabled notice row appears when the tree holds more
 * tags, and an empty tree shows a single label instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public partial class _x__x_x____x_x__x___xx__ : VBox
    {
        private partial class _x_xx_____xxx_xxx_xx_xx : _x_xxx___xxxx_xxxxxx__
        {
            public _x_xx_____xxx_xxx_xx_xx(Widget parent, List<Guid> includedIds, List<Guid> excludedIds) : base(parent, true)
            {
                _xx_xxxx___xx_x_xxxx__x_ noneRow;
                List<_xx_xxxx___xx_x_xxxx__x_> rows;
                // The tree is fetched once here, and the same instance feeds both the count checks
                // and the recursion below.
                __xxxx___x_______xxxxxx_ tagTree = ______xxxxx__x____xxxxxx.__x_____xx_x__xx__xxxx_x.__x____x___x___x__x__x_();
                if (tagTree._x_xx_xxxxxxx__xx_xxxxxx > 0)
                {
                    // The notice only informs the user, because rows are still built afterwards.
                    // The recursion stops at this same cap, and the message is formatted with the
                    // cap first, then the tree's count.
                    if (tagTree._x_xx_xxxxxxx__xx_xxxxxx > __x_____xxxx_xxx__xxxx__)
                    {
                        string message = string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                _x_xx_xxx__x_x__x_x__xx_("\u0008) )\0\u000F\nX9íøâõÁÞÇÛÛ\u008E«©\u0099²\u0089\u0098\u009A\u008FLlEyxU", ""), 0, false), __x_____xxxx_xxx__xxxx__,
                            tagTree._x_xx_xxxxxxx__xx_xxxxxx);
                        // This row gets a fresh tag object and explicit text, so it shows the
                        // message instead of a tag name. It is never added to rows, so it doesn't
                        // count toward the cap and is never reset.
                        _xx_xxxx___xx_x_xxxx__x_ limitRow = new _xx_xxxx___xx_x_xxxx__x_(
                            new ____xx__xx_x___x_xxxx_x_(), _xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______.
                                ____________xxxx_x__x, 0, message);
                        limitRow.Sensitive = false;
                        limitRow.BackgroundColor = _x_xx__xxxx_x_xxxxxxx__._x__x_x_x_xx__xxxxxxxx__;
                        _xxxx_____xx___x___xxx_x.PackStart(limitRow);
                    }

                    rows = new List<_xx_xxxx___xx_x_xxxx__x_>();
                    // When the fixed Guid is in both lists, the included check runs first and
                    // wins.
                    if (includedIds.Contains(_x_xxxxxx______xx_x____x._x__x_xx_x_____xx_x___xx))
                    {
                        noneRow = new _xx_xxxx___xx_x_xxxx__x_(null, _xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______._xx_xx_xxx__x_____x___xx, 0);
                    }
                    else if (excludedIds.Contains(_x_xxxxxx______xx_x____x._x__x_xx_x_____xx_x___xx))
                    {
                        noneRow = new _xx_xxxx___xx_x_xxxx__x_(null, _xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______._xx__x___xx____xxx__x_x, 0);
                    }
                    else
                    {
                        noneRow = new _xx_xxxx___xx_x_xxxx__x_(null, _xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______.
                            ____________xxxx_x__x, 0);
                    }

                    _xxxx_____xx___x___xxx_x.PackStart(noneRow);
                    // Only the included state triggers resets. A switch to the excluded or default
                    // state just forwards to the panel callback.
                    noneRow.___x______xxx_x____xx_x_ += (byUser) =>
                    {
                        if (noneRow._xx__xx_xx_xxxx_x_x___x_ == _xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______.
                            _xx_xx_xxx__x_____x___xx)
                        {
                            // Each reset raises that row's own event with byUser false, so the
                            // panel callback runs once for every row that actually changed, and
                            // then once for the tagless row.
                            foreach (_xx_xxxx___xx_x_xxxx__x_ row in rows)
                            {
                                row.___x_xx_xx_xxx_xxx_x_xxx();
                            }
                        }

                        ___x__x____xx_x__xxxx__.Invoke(noneRow, rows, byUser);
                    };

                    // Top-level nodes start at depth 0. The tagless row is passed in so every tag
                    // row's handler can reset it.
                    _xxxx_xx__xx__xx_xxx___(tagTree._x_x__x__xx___xx_x___x_x._____xx_x_x__x_________, 0,
                        includedIds, excludedIds, rows, noneRow);
                }
                else
                {
                    // This branch is reached only when the tree's count is zero or less, and it
                    // shows just a colored label.
                    _xxxx_____xx___x___xxx_x.PackStart(new _xxxx_x___xx_xxxxx___xxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        _x_xx_xxx__x_x__x_x__xx_(
                            "", "\tb'\u0013±3ïL£"), 0, false))
                    {
                        TextColor = _x_xx__xxxx_x_xxxxxxx__.________xx__xxx_xx_____x
                    });
                }
            }

            /// <summary>
            /// Walks the nodes in pre-order: it packs a row for a node before recursing into its
            /// children, so children appear directly below their parent, indented one level deeper.
            /// </summary>
            private void _xxxx_xx__xx__xx_xxx___(List<_xxxxxx__xx__xx_xxxxxx._xx___x_xx____xxx__xxx_x<
                ____xx__xx_x___x_xxxx_x_>> nodes, int depth, List<Guid> includedIds,
                List<Guid> excludedIds, List<_xx_xxxx___xx_x_xxxx__x_> rows,
                _xx_xxxx___xx_x_xxxx__x_ noneRow)
            {
                foreach (
                    _xxxxxx__xx__xx_xxxxxx._xx___x_xx____xxx__xxx_x<____xx__xx_x___x_xxxx_x_> node in
                    nodes)
                {
                    _xx_xxxx___xx_x_xxxx__x_ row;
                    // The check runs before each node at every level. Once the cap is reached,
                    // this call returns, and every enclosing loop returns on its next node too.
                    // With a cap of 100, at most 100 tag rows are packed.
                    if (rows.Count >= __x_____xxxx_xxx__xxxx__)
                    {
                        return;
                    }

                    ____xx__xx_x___x_xxxx_x_ tag = node.
                        __x__xx___x___x_xxx__x_;
                    // Each tag must be of the cast type, or the cast throws. As with the tagless
                    // row, included takes precedence over excluded.
                    if (includedIds.Contains(((_xx__xx_xxxxx___xxxx_x) tag).Id))
                    {
                        row = new _xx_xxxx___xx_x_xxxx__x_(tag, _xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______.
                            _xx_xx_xxx__x_____x___xx, depth);
                    }
                    else if (excludedIds.Contains(((_xx__xx_xxxxx___xxxx_x)tag).Id))
                    {
                        row = new _xx_xxxx___xx_x_xxxx__x_(tag, _xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______._xx__x___xx____xxx__x_x, depth);
                    }
                    else
                    {
                        row = new _xx_xxxx___xx_x_xxxx__x_(tag, _xx_xxxx___xx_x_xxxx__x_
                            ._x___xxx_xx_x__xx_______.
                            ____________xxxx_x__x, depth);
                    }

                    _xxxx_____xx___x___xxx_x.PackStart(row);
                    rows.Add(row);
                    row.___x______xxx_x____xx_x_ += (byUser) =>
                    {
                        if (row.
                                _xx__xx_xx_xxxx_x_x___x_ == _xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______._xx_xx_xxx__x_____x___xx)
                        {
                            // Resetting the tagless row raises its event with byUser false. Its
                            // handler then sees the default state, so it doesn't reset the tag
                            // rows and no loop forms.
                            noneRow.___x_xx_xx_xxx_xxx_x_xxx();
                        }

                        ___x__x____xx_x__xxxx__.Invoke(row, rows, byUser);
                    };

                    _xxxx_xx__xx__xx_xxx___(node._____xx_x_x__x_________, depth + 1,
                        includedIds, excludedIds, rows,
                        noneRow);
                }
            }

            /// <summary>
            /// Uses the same transform as DecodeText in the row class. Each character is XORed with
            /// (seed + 7i) % 255, where seed is the sum of the first four key characters, so key
            /// must hold at least four characters.
            /// </summary>
            private static string _x_xx_xxx__x_x__x_x__xx_(string text, string key)
            {
                char seed = (char) (key[0] + key[1] +
                                    key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] =
                        (char) (chars[i] ^
                                (seed + i * 7) % 255);
                }

                return new string(chars);
            }

            /// <summary>
            /// The rows list holds only tag rows, never the tagless or notice row.
            /// </summary>
            public delegate void SelectTag(_xx_xxxx___xx_x_xxxx__x_ row,
                List<_xx_xxxx___xx_x_xxxx__x_> rows, bool byUser);
        }

        /// <summary>
        /// A row shows a mark label and a name label side by side, keeps one of three states, and
        /// raises its event whenever a click or a reset changes that state.
        /// </summary>
        private class _xx_xxxx___xx_x_xxxx__x_ : HBox
        {
            /// <summary>
            /// The argument is true when a click changed the state and false when a reset did.
            /// </summary>
            public StateChange ___x______xxx_x____xx_x_;

            /// <summary>
            /// The state changes only through the setter method, the reset method or a click.
            /// </summary>
            public _x___xxx_xx_x__xx_______ _xx__xx_xx_xxxx_x_x___x_
            {
                get;
                private set;
            }

            public ____xx__xx_x___x_xxxx_x_ _x__xxxx__x_______xxx_x
            {
                get;
                set;
            }

            /// <summary>
            /// The fixed width request keeps the name column aligned whether a mark is shown or
            /// not.
            /// </summary>
            private Label markLabel = new _xxxx_x___xx_xxxxx___xxx {WidthRequest = 8};
            private Label nameLabel = new _xxxx_x___xx_xxxxx___xxx();

            public _xx_xxxx___xx_x_xxxx__x_(____xx__xx_x___x_xxxx_x_ tag, 
                _x___xxx_xx_x__xx_______ state, int depth, string text = null)
            {
                markLabel.MarginLeft = 6;
                markLabel.MarginRight = 3;

                // In the default state, the mark label keeps its empty initial text.
                if (state == _x___xxx_xx_x__xx_______._xx_xx_xxx__x_____x___xx)
                {
                    markLabel.Text = DecodeText("w", "Bò)ý\u008A\u008EÇ");
                }
                else if (state == _x___xxx_xx_x__xx_______._xx__x___xx____xxx__x_x)
                {
                    markLabel.Text = DecodeText("⊾", "08+J OTGg TZTŸWXmR u");
                    // The margins of 7 and 2 add up to the same 9 as the usual 6 and 3, so this
                    // mark shifts one unit right without moving the name.
                    markLabel.MarginLeft = 7;
                    markLabel.MarginRight = 2;
                }

                PackStart(markLabel);

                // Explicit text takes precedence over the tag's name. Only when both are null does
                // the row show localized text.
                if (tag == null && text == null)
                {
                    nameLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeText("¶\u008E\u0082\u0096s|!CsPJU^%#", ""), 0, false);
                }
                else if (text != null)
                {
                    nameLabel.Text = text;
                }
                else
                {
                    nameLabel.Text = tag._xx_____x_xxxxx_x_x_xxxx;
                }

                // Indentation grows by 16 per level, so a depth of 2 gives a left margin of 32.
                nameLabel.MarginLeft = 16 * depth;
                // When the flag is set, clicks on the name label also go to the same handler.
                // Otherwise only the row's own handler is wired.
                if (_xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
                {
                    nameLabel.ButtonPressed += OnButtonPressed;
                }

                PackStart(nameLabel);

                _xx__xx_xx_xxxx_x_x___x_ = state;
                _x__xxxx__x_______xxx_x = tag;
                ButtonPressed += OnButtonPressed;
            }

            /// <summary>
            /// A click cycles the state from default to included, from included to excluded, and
            /// from excluded to default. A row with a null tag goes from included straight back to
            /// default, so it can never reach excluded by clicking.
            /// </summary>
            private void OnButtonPressed(object sender, ButtonEventArgs args)
            {
                args.Handled = true;
                if (_xx__xx_xx_xxxx_x_x___x_ == _x___xxx_xx_x__xx_______.____________xxxx_x__x)
                {
                    _________x_x____xxxx_(_x___xxx_xx_x__xx_______._xx_xx_xxx__x_____x___xx);
                }
                else if (_xx__xx_xx_xxxx_x_x___x_ == _x___xxx_xx_x__xx_______._xx_xx_xxx__x_____x___xx && _x__xxxx__x_______xxx_x != null)
                {
                    _________x_x____xxxx_(_x___xxx_xx_x__xx_______._xx__x___xx____xxx__x_x);
                }
                else
                {
                    _________x_x____xxxx_(
                        _x___xxx_xx_x__xx_______.____________xxxx_x__x);
                }

                ___x______xxx_x____xx_x_.Invoke(true);
            }

            /// <summary>
            /// Setting the state updates the mark but raises no event. Callers that need
            /// notification go through a click or the reset method.
            /// </summary>
            public void _________x_x____xxxx_(_x___xxx_xx_x__xx_______ value)
            {
                _xx__xx_xx_xxxx_x_x___x_ = value;
                // The margins are restored first because the excluded mark changes them.
                markLabel.MarginLeft = 6;
                markLabel.MarginRight = 3;

                if (_xx__xx_xx_xxxx_x_x___x_ == _x___xxx_xx_x__xx_______._xx_xx_xxx__x_____x___xx)
                {
                    markLabel.Text = DecodeText("õ", "M\u008C\u0018ì");
                }
                else if (_xx__xx_xx_xxxx_x_x___x_ == _x___xxx_xx_x__xx_______._xx__x___xx____xxx__x_x)
                {
                    markLabel.Text = DecodeText("≏", "`â@Ù\u008C5Px¶=");
                    markLabel.MarginLeft = 7;
                    markLabel.MarginRight = 2;
                }
                else
                {
                    markLabel.Text = "";
                }
            }

            /// <summary>
            /// Resets the row to the default state and raises the event with false. It does nothing
            /// when the row is already in the default state, which stops repeated notifications and
            /// keeps the panel's cross-resets from looping.
            /// </summary>
            public void ___x_xx_xx_xxx_xxx_x_xxx()
            {
                if (_xx__xx_xx_xxxx_x_x___x_ == _x___xxx_xx_x__xx_______.____________xxxx_x__x)
                {
                    return;
                }

                _xx__xx_xx_xxxx_x_x___x_ = _x___xxx_xx_x__xx_______.____________xxxx_x__x;
                markLabel.Text = "";
                ___x______xxx_x____xx_x_.Invoke(false);
            }

            /// <summary>
            /// Each mask, seed + 7i modulo 255, lies between 0 and 254, so only the low eight bits
            /// of each character change. For example, a seed of 300 gives masks 45, 52 and 59 for
            /// the first three characters. Applying the transform twice with the same key restores
            /// the input.
            /// </summary>
            private static string DecodeText(string text, string key)
            {
                char seed = (char) (key[0] + key[1] +
                                    key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] =
                        (char) (chars[i] ^
                                (seed + i * 7) % 255);
                }

                return new string(chars);
            }

            /// <summary>
            /// The byUser argument is true from OnButtonPressed and false from the reset method.
            /// </summary>
            public delegate void StateChange(bool byUser);

            /// <summary>
            /// The first member is the default state with no mark. The second is the state chosen
            /// for included ids, and the third is the one chosen for excluded ids.
            /// </summary>
            public enum _x___xxx_xx_x__xx_______
            {
                ____________xxxx_x__x,
                _xx_xx_xxx__x_____x___xx,
                _xx__x___xx____xxx__x_x
            }
        }

        private partial class _x_x__x__xxx_x_x_xx__x__ : _x_xxx___xxxx_xxxxxx__
        {
            /// <summary>
            /// This class shares its base class with the tag-row panel above and holds only the
            /// fields declared here.
            /// </summary>
            public SelectTime _x___x___x_x___xx__x___;

            private Button _xxxx_____x_xxxx_____xxx;

            internal __x____xx__xx__xx_x__x _x__xx_x__xxxx__xxxxx_xx;

            internal __x____xx__xx__xx_x__x ________x_x____x___x__xx;

            internal TimeFilterType _x__xx________x__xxx_x__;
        }
    }
}
