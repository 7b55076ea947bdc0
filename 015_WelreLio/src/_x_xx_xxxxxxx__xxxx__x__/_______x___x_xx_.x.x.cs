/*
 * Builds a vertical list of clickable tag rows from a tree of tag nodes, led by an "all" row,
 * where each row shows a mark for one of three states. The constructor fetches the tag collection
 * and picks each row's starting state from whether its Id is in includedIds, excludedIds or
 * neither. It then walks the tree depth-first, adding rows until the count limit
 * _x_x____x_xxxx__xxx__x is reached. The "all" row and the tag rows share one items list through
 * their handlers. When one side enters the second state, the other side is reset, and the change
 * is passed on to _x___xxx__xx_xx_x_x____x.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

public partial class _xxxx_x_x_x___x_x_x____x : Xwt.VBox
{
    private partial class ___x_____xx_x___x_xx___x : _x____xxx_xx_xxxxx_x__x_
    {
        /// <summary>
        /// Takes the row that changed, the shared list of tag rows, and whether the change came
        /// from a click rather than a reset.
        /// </summary>
        public delegate void SelectTag(___x__xx_x_xx_x_x_xxx_x item,
            List<___x__xx_x_xx_x_x_xxx_x> items, bool fromClick);

        /// <summary>
        /// An Id found in both includedIds and excludedIds gets the second state, because the
        /// includedIds test always runs first, both here and in the recursive builder.
        /// </summary>
        public ___x_____xx_x___x_xx___x(Xwt.Widget parent, List<Guid> includedIds, List<Guid> excludedIds)
            : base(parent, true)
        {
            ___x__xx_x_xx_x_x_xxx_x allItem;
            List<___x__xx_x_xx_x_x_xxx_x> items;

            // The explicit cast throws InvalidCastException if the static object is of another
            // type.
            WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x._x_xxx_xx______xx___x_ tags =
                ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxxx__x__x___xx_xxx____.__x____xxx_xxxx_xx_xx__)
                .____x__x_xx_xxx__x();

            // With a count of zero, no rows are built, and only a single message label in the
            // __x__xxx__xx_____xxx____ color is packed (see the else branch).
            if (tags._x_x__xxx_x____x_xx_x_x_ > 0)
            {
                // The limit and the actual count are passed as the first and second format
                // arguments of the localized message. The warning is only a notice: tree building
                // still runs and stops at the same limit.
                if (tags._x_x__xxx_x____x_xx_x_x_ > _x_x____x_xxxx__xxx__x)
                {
                    string message = string.Format(WelreLio._xx__xx___xxxx_x___x____.
                                                       _xxx_xxxx_x____xx_x____.GetText(
                                                           _xxxx____xxx_x_xxxxx_x("\u008B¨§¨\u0083\u008E\u0095Ùºo~dwCPYYY\u0008-+\u001B\u000C\u0007\u001A\u0018\tËíÆøÇÔ", ""),
                                                           0, false),
                        _x_x____x_xxxx__xxx__x, tags._x_x__xxx_x____x_xx_x_x_);
                    // Because text is given, this row shows the message rather than the tag name.
                    // It is packed but never added to items, so it does not count toward the
                    // limit.
                    ___x__xx_x_xx_x_x_xxx_x warning = new ___x__xx_x_xx_x_x_xxx_x(
                        new WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__(),
                        ___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_._x_xxx__xxxx_x__x__xxxxx, 0, message);
                    warning.Sensitive = false;
                    warning.BackgroundColor = _xxxxx_x_x_xx___xxxx._x_x__xx_xx_xx_____xx_;
                    _x__x_x_x_xxx_xx_x__x__.PackStart(warning);
                }

                // Both the "all" row handler and every tag row handler capture this list. Rows
                // added later by the builder are therefore visible to the "all" row's handler.
                items = new List<___x__xx_x_xx_x_x_xxx_x>();
                // The "all" row's state comes from a fixed Id, _x__x____xx_xxx_xxxxxxxx, tested
                // against the same two lists. Its tag and text are both null, so it shows the
                // localized default label.
                if (includedIds.Contains(WelreLio._xx__xx___xxxx_x___x____._x_x_x_x___xx_____xxxxx._x__x____xx_xxx_xxxxxxxx))
                {
                    allItem =
                        new ___x__xx_x_xx_x_x_xxx_x(null, ___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_._xxx___xxxx_xx_x__xxxx_x, 0);
                }
                else if (excludedIds.Contains(WelreLio._xx__xx___xxxx_x___x____._x_x_x_x___xx_____xxxxx._x__x____xx_xxx_xxxxxxxx))
                {
                    allItem =
                        new ___x__xx_x_xx_x_x_xxx_x(null, ___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_.__xxxxxxx____xx___xxx_x_, 0);
                }
                else
                {
                    allItem =
                        new ___x__xx_x_xx_x_x_xxx_x(null, ___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_._x_xxx__xxxx_x__x__xxxxx, 0);
                }

                _x__x_x_x_xxx_xx_x__x__.PackStart(allItem);
                // Entering the second state resets every tag row. Each reset fires that row's own
                // handler with fromClick false. Rows already in the first state return early and
                // fire nothing.
                allItem._xxxx___x_xx________xx_x += fromClick =>
                {
                    if (allItem.__xxxxx_xx____xxx____ ==
                        ___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_._xxx___xxxx_xx_x__xxxx_x)
                    {
                        foreach (___x__xx_x_xx_x_x_xxx_x item in items)
                        {
                            item.___x_xxxx___xxx_xxxx____();
                        }
                    }

                    _x___xxx__xx_xx_x_x____x(allItem, items, fromClick);
                };

                // Recursion starts from the root's children at depth 0, so the root node itself
                // never gets a row.
                ___x_xxx_xxxx_xx___xx___(
                    ((WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx___x_xx_<WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__>)
                        tags.__x___x__x_x_x____xxxxxx)._x_x__x_xxxxx_xx_x_xx___,
                    0, includedIds, excludedIds, items, allItem);
            }
            else
            {
                _x__x_x_x_xxx_xx_x__x__.PackStart(new ____xx_x______x_xx__x_(WelreLio._xx__xx___xxxx_x___x____.
                                                                               _xxx_xxxx_x____xx_x____.GetText(
                                                                                   _xxxx____xxx_x_xxxxx_x("[xWXS^%i\0:\u0008\u0002\r\u0002=\u0007ïþà", "\u0080ÁøÚû%"),
                                                                                   0, false))
                {
                    TextColor = _xxxxx_x_x_xx___xxxx.__x__xxx__xx_____xxx____
                });
            }
        }

        /// <summary>
        /// Adds rows in pre-order: each node's row comes before its children's rows, and children
        /// are indented one depth level further. The limit check runs before every node. A return
        /// only leaves the current level, but each outer loop checks again at its next node, so no
        /// further rows are added anywhere. Example with limit 3 and root children A (children A1,
        /// A2) and B: rows A, A1 and A2 are built, and B is skipped because items.Count is 3.
        /// </summary>
        private void ___x_xxx_xxxx_xx___xx___(
            List<WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx___x_xx_<WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__>> nodes,
            int depth, List<Guid> includedIds, List<Guid> excludedIds,
            List<___x__xx_x_xx_x_x_xxx_x> items, ___x__xx_x_xx_x_x_xxx_x allItem)
        {
            foreach (var node in nodes)
            {
                ___x__xx_x_xx_x_x_xxx_x item;
                if (items.Count >= _x_x____x_xxxx__xxx__x)
                {
                    return;
                }

                // The tag is cast to another type only to read Id. The cast throws if the tag is
                // not of that type.
                WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ tag = node._xxxx______xxx_____xx__x;

                if (includedIds.Contains(((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)tag).Id))
                {
                    item =
                        new ___x__xx_x_xx_x_x_xxx_x(tag, ___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_._xxx___xxxx_xx_x__xxxx_x,
                            depth);
                }
                else if (excludedIds.Contains(((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)tag).Id))
                {
                    item = new ___x__xx_x_xx_x_x_xxx_x(tag,
                        ___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_.__xxxxxxx____xx___xxx_x_, depth);
                }
                else
                {
                    item = new ___x__xx_x_xx_x_x_xxx_x(tag,
                        ___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_._x_xxx__xxxx_x__x__xxxxx, depth);
                }

                _x__x_x_x_xxx_xx_x__x__.PackStart(item);
                items.Add(item);

                // When this row enters the second state, the "all" row is reset. Its handler then
                // runs with fromClick false and, being in the first state, does not clear the tag
                // rows. That prevents a loop.
                item._xxxx___x_xx________xx_x += fromClick =>
                {
                    if (item.__xxxxx_xx____xxx____ ==
                        ___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_._xxx___xxxx_xx_x__xxxx_x)
                    {
                        allItem.___x_xxxx___xxx_xxxx____();
                    }

                    _x___xxx__xx_xx_x_x____x(item, items, fromClick);
                };

                ___x_xxx_xxxx_xx___xx___(node._x_x__x_xxxxx_xx_x_xx___, depth + 1, includedIds,
                    excludedIds, items, allItem);
            }
        }

        /// <summary>
        /// Derives a 16-bit seed from the sum of the key's first four characters, then XORs each
        /// character with (seed + 7·i) % 255. The % binds tighter than ^. Example: with seed 100,
        /// the character at i = 2 is XORed with 114. Running it twice with the same key gives back
        /// the input. The routine is identical to Decode below.
        /// </summary>
        private static string _xxxx____xxx_x_xxxxx_x(string text, string key)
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
    /// A horizontal row made of a fixed-width mark label followed by an indented name label. It
    /// holds its own state and optional tag.
    /// </summary>
    private class ___x__xx_x_xx_x_x_xxx_x : Xwt.HBox
    {
        /// <summary>
        /// Listed in click order: OnButtonPressed advances first to second, second to third only
        /// when a tag is set, and everything else back to first.
        /// </summary>
        public enum _x_xxx___x_xx_xx__x___x_
        {
            _x_xxx__xxxx_x__x__xxxxx,
            _xxx___xxxx_xx_x__xxxx_x,
            __xxxxxxx____xx___xxx_x_
        }

        public delegate void StateChange(bool fromClick);

        /// <summary>
        /// Invoked directly after each click, with fromClick true, and after each effective reset,
        /// with fromClick false.
        /// </summary>
        public StateChange _xxxx___x_xx________xx_x;

        /// <summary>
        /// Changes only through the constructor, _xx__xx_____xx_xx_____x and
        /// ___x_xxxx___xxx_xxxx____.
        /// </summary>
        public _x_xxx___x_xx_xx__x___x_ __xxxxx_xx____xxx____ { get; private set; }

        public WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ __xxx__xxx_____xx___xxx_ { get; set; }

        /// <summary>
        /// The mark margins are 6+3 or 7+2, which sum to 9 in every state. Together with this
        /// width, the name label does not shift when the mark changes.
        /// </summary>
        private Xwt.Label _markLabel = new ____xx_x______x_xx__x_
        {
            WidthRequest = 8
        };

        private Xwt.Label _nameLabel = new ____xx_x______x_xx__x_();

        /// <summary>
        /// Explicit text wins over the tag's name. If both tag and text are null, the localized
        /// default is shown. In the first state the mark text is left empty.
        /// </summary>
        public ___x__xx_x_xx_x_x_xxx_x(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__
            tag, _x_xxx___x_xx_xx__x___x_ state, int depth,
            string text = null)
        {
            _markLabel.MarginLeft = 6;
            _markLabel.MarginRight = 3;

            if (state == _x_xxx___x_xx_xx__x___x_._xxx___xxxx_xx_x__xxxx_x)
            {
                _markLabel.Text = Decode("\u00AD", "\u001D->ýEWc");
            }
            else if (state == _x_xxx___x_xx_xx__x___x_.__xxxxxxx____xx___xxx_x_)
            {
                // The third state uses margins 7 and 2 instead of 6 and 3, keeping the same total
                // of 9.
                _markLabel.Text = Decode("∨", "×ØÑ·Ê \u0015n»·c¼\u0003q");
                _markLabel.MarginLeft = 7;
                _markLabel.MarginRight = 2;
            }

            PackStart(_markLabel);

            if (tag == null && text == null)
            {
                _nameLabel.Text = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("\u0092¢¾º®\u0097Ä¤\u0096tfiryG", ""), 0, false);
            }
            else if (text != null)
            {
                _nameLabel.Text = text;
            }
            else
            {
                _nameLabel.Text = tag.__xxx_xxxx_x_xxx___x__x_;
            }

            // The indent grows by 16 per depth level; for example, depth 2 gives 32.
            _nameLabel.MarginLeft = 16 * depth;

            // On GTK, the handler is also attached to the name label itself, besides the row's own
            // ButtonPressed below.
            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                _nameLabel.ButtonPressed += OnButtonPressed;
            }

            PackStart(_nameLabel);

            __xxxxx_xx____xxx____ = state;
            __xxx__xxx_____xx___xxx_ = tag;

            ButtonPressed += OnButtonPressed;
        }

        /// <summary>
        /// Marks the event handled, advances the state in the enum's order, then notifies with
        /// fromClick true. A row with no tag, such as the "all" row, only alternates between the
        /// first and second states.
        /// </summary>
        private void OnButtonPressed(object sender, Xwt.ButtonEventArgs e)
        {
            e.Handled = true;

            if (__xxxxx_xx____xxx____ == _x_xxx___x_xx_xx__x___x_._x_xxx__xxxx_x__x__xxxxx)
            {
                _xx__xx_____xx_xx_____x(_x_xxx___x_xx_xx__x___x_._xxx___xxxx_xx_x__xxxx_x);
            }
            else if (__xxxxx_xx____xxx____ == _x_xxx___x_xx_xx__x___x_._xxx___xxxx_xx_x__xxxx_x
                     && __xxx__xxx_____xx___xxx_ != null)
            {
                _xx__xx_____xx_xx_____x(_x_xxx___x_xx_xx__x___x_.__xxxxxxx____xx___xxx_x_);
            }
            else
            {
                _xx__xx_____xx_xx_____x(_x_xxx___x_xx_xx__x___x_._x_xxx__xxxx_x__x__xxxxx);
            }

            _xxxx___x_xx________xx_x(true);
        }

        /// <summary>
        /// Resets the margins to 6 and 3 before branching, so leaving the third state drops its 7
        /// and 2. This method does not fire the delegate; OnButtonPressed does that after calling
        /// it.
        /// </summary>
        public void _xx__xx_____xx_xx_____x(_x_xxx___x_xx_xx__x___x_ value)
        {
            __xxxxx_xx____xxx____ = value;

            _markLabel.MarginLeft = 6;
            _markLabel.MarginRight = 3;

            if (__xxxxx_xx____xxx____ == _x_xxx___x_xx_xx__x___x_._xxx___xxxx_xx_x__xxxx_x)
            {
                _markLabel.Text = Decode("å", "ÍÁOï\u0091\u0012");
            }
            else if (__xxxxx_xx____xxx____ == _x_xxx___x_xx_xx__x___x_.__xxxxxxx____xx___xxx_x_)
            {
                _markLabel.Text = Decode("∌", "ß¤\u008C\roX¼4\u0087T§ô4\u0092$äg2g");
                _markLabel.MarginLeft = 7;
                _markLabel.MarginRight = 2;
            }
            else
            {
                _markLabel.Text = "";
            }
        }

        /// <summary>
        /// Does nothing for a row already in the first state. Otherwise it clears the mark, sets
        /// the first state, and notifies with fromClick false. The margins are left as they were.
        /// </summary>
        public void ___x_xxxx___xxx_xxxx____()
        {
            if (__xxxxx_xx____xxx____ == _x_xxx___x_xx_xx__x___x_._x_xxx__xxxx_x__x__xxxxx)
            {
                return;
            }

            __xxxxx_xx____xxx____ = _x_xxx___x_xx_xx__x___x_._x_xxx__xxxx_x__x__xxxxx;
            _markLabel.Text = "";

            _xxxx___x_xx________xx_x(false);
        }

        /// <summary>
        /// Same XOR routine as the static helper in the list class: a seed from the first four key
        /// characters, and a mask of (seed + 7·i) % 255 per character.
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

    private partial class _xxx_xx_xxxxx_xxx_ : _x____xxx_xx_xxxxx_x__x_
    {
        public SelectTime _x_x_xxx_xx______x__x___;

        private Xwt.Button _xx__xx__xxxxx_x_x_x__x;

        internal _xx_xxx_xxxxx_x_x__x_ __x__x__xxx__xx_xx_x__;
        internal _xx_xxx_xxxxx_x_x__x_ _x___xx_x____x_xxxx_x_;

        internal WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_ ____x_x__xx_x_x_x_xx_x_;
    }
}
