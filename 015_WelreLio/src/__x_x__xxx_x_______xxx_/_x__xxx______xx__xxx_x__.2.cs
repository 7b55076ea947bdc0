/*
 * Builds a list of tag rows, each a click target that steps through three states, and reports
 * every change through a selection callback. The list opens with an "all tags" row, then the tag
 * tree is walked depth-first, one indented row per tag, up to a maximum row count. The all-tags
 * row and the tag rows reset each other: when the all-tags row enters state 1, every tag row drops
 * to state 0, and when a tag row enters state 1, the all-tags row drops to state 0. A reset fires
 * the same callback with byUser false; a click fires it with byUser true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.____xx_x__xxxxxxxx___x_;
using WelreLio.____x__xxxxxx_xx___xxx;
using WelreLio._____x_xx_x___x___xxx_;
using WelreLio._____x__xxx__x_x___x_x_;
using WelreLio.__x_xx___xx_xxxxxx_xxx;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x_xx_xxxx__xxx_x___x__;
using WelreLio.__xxx_x__xxx___xxxxx__;
using WelreLio.__x__xxx___x__xxxx_xxx;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio.__x__xxx___x___xx_x__x_;
using WelreLio.__x__xxx__xx_x__x_xxx_;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class _x__xxx______xx__xxx_x__ : VBox
    {
        private partial class _x__xxxx___xx_xxx__x_x_x : ___xxxxxxx_xx_x__xxx___
        {
            /// <summary>
            /// The rows list passed here is the list of tag rows only; the all-tags row is never
            /// added to it.
            /// </summary>
            public delegate void SelectTag(_x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__ row, List<_x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__> rows, bool byUser);

            public _x__xxxx___xx_xxx__x_x_x(Widget parentWidget, List<Guid> includedTagIds, List<Guid> excludedTagIds) : base(parentWidget, true)
            {
                // tagRows stays null when there are no tags; the handlers that capture it are only
                // attached when it has been created.
                var tags = ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx._x_xx_xx_x__x_xxx___xx__();
                List<_x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__> tagRows = null;
                if (tags._x__xxx___x___xx_____x_ > 0)
                {
                    //-----------------------------------------------------------------
                    // We have imbedded tags!
                    //-----------------------------------------------------------------
                    if (tags._x__xxx___x___xx_____x_ > _x__xxx______xx__xxx_x__.__x_xxx__x____xxx_x__x_)
                    {
                        // The format arguments are the row limit and the count read from tags, so
                        // the message can show both numbers.
                        var overflowMessage = String.Format(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Unscramble("(\t\0\tàïê¸ÙÍØÂÕ¡¾§»»®\u008B\u0089¹mh{{hlLeYX5", "U`gV3:"), 0, false), _x__xxx______xx__xxx_x__.__x_xxx__x____xxx_x__x_, tags._x__xxx___x___xx_____x_);
                        // Overflow row: no tag, state 0, depth 0, fixed text; it is made
                        // insensitive so clicks do nothing, and it is packed above the all-tags
                        // row.
                        var overflowRow = new _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__(new WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_(), _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x_x_x___x_x_x_____, 0, overflowMessage);
                        overflowRow.Sensitive = false;
                        overflowRow.BackgroundColor = __xxxxxxxxxxx_x___xx._xxxx__x_x_xx__xx__xx_x_;
                        ___x_x________x___xx__x_.PackStart(overflowRow);
                    }
                    tagRows = new List<_x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__>();
                    _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__ allTagsRow = null;
                    // The included list is checked before the excluded list, so an id present in
                    // both gives state 1.
                    if (includedTagIds.Contains(WelreLio._x__x__xx_______xxxxx__x.______x___x_______x__.__x_x_______x___xxxx_x__))
                    {
                        allTagsRow = new _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__(null, _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x._x_xx__xx__x_xxx__xxx__, 0);
                    }
                    else if (excludedTagIds.Contains(WelreLio._x__x__xx_______xxxxx__x.______x___x_______x__.__x_x_______x___xxxx_x__))
                    {
                        allTagsRow = new _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__(null, _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x___x_xxxxxxxxx___, 0);
                    }
                    else
                    {
                        allTagsRow = new _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__(null, _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x_x_x___x_x_x_____, 0);
                    }
                    ___x_x________x___xx__x_.PackStart(allTagsRow);

                    // The handler captures allTagsRow and tagRows. Each tagRow reset below fires
                    // that row's own handler with false; that row is already at state 0, so it
                    // does not reset the all-tags row back and no loop forms.
                    allTagsRow.__x_xx_xxxxx_x__xx____xx += (bool byUser) =>
                    {
                        if (allTagsRow._x_x___x___xxxx_x_x_____ == _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x._x_xx__xx__x_xxx__xxx__)
                        {
                            foreach (var tagRow in tagRows)
                            {
                                tagRow._x_xx__x__xx__xx_xx_xx_();
                            }
                        }

                        // The callback runs after the resets, so it sees every tag row already
                        // cleared.
                        this._xx_x___x__x__x_x___xx_.Invoke(allTagsRow, tagRows, byUser);
                    };

                    // Top-level nodes start at depth 0; each recursion level adds one.
                    AddTagRows(tags._x__xxxxx_xxx_____xxx_.___x_x_x__x_xx_x_xxxxx__, 0, includedTagIds, excludedTagIds, tagRows, allTagsRow);
                }
                else
                {
                    // With no tags, only a translated label is shown and no rows or handlers
                    // exist.
                    ___x_x________x___xx__x_.PackStart(new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Unscramble("", "ºÃ0Î4"), 0, false)) { TextColor = __xxxxxxxxxxx_x___xx.___x_x_x_xx__xx_xx_xxxx });
                }
            }

            /// <summary>
            /// Depth-first, pre-order: a node's row is packed before its children's rows, so the
            /// visual order matches the tree.
            /// </summary>
            void AddTagRows(List<WelreLio._x__x_xx___x___xxx__xxx_.__x__x__x_x___x__xxxx___<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>> nodes, int depth, List<Guid> includedIds, List<Guid> excludedIds, List<_x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__> rows, _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__ allTagsRow)
            {
                foreach (var node in nodes)
                {
                    _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__ row;
                    // The limit is checked before each node. Returning ends only this recursion
                    // level, but every outer level checks again on its next node and returns too,
                    // because rows.Count never drops. With a limit of 3, the fourth row is never
                    // made.
                    if (rows.Count >= _x__xxx______xx__xxx_x__.__x_xxx__x____xxx_x__x_)
                    {
                        return;
                    }
                    var tag = node._x_x___xxx_x___x___x;
                    // The tag is cast to reach its Id; included wins over excluded here too.
                    if (includedIds.Contains(((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)tag).Id))
                    {
                        row = new _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__(tag, _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x._x_xx__xx__x_xxx__xxx__, depth);
                    }
                    else if (excludedIds.Contains(((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)tag).Id))
                    {
                        row = new _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__(tag, _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x___x_xxxxxxxxx___, depth);
                    }
                    else
                    {
                        row = new _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__(tag, _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x_x_x___x_x_x_____, depth);
                    }
                    ___x_x________x___xx__x_.PackStart(row);
                    rows.Add(row);

                    row.__x_xx_xxxxx_x__xx____xx += (bool byUser) =>
                        {
                            if (row._x_x___x___xxxx_x_x_____ == _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x._x_xx__xx__x_xxx__xxx__)
                            {
                                // Resetting the all-tags row fires its handler with false; its
                                // state is now 0, so it does not clear the tag rows.
                                allTagsRow._x_xx__x__xx__xx_xx_xx_();
                            }

                            this._xx_x___x__x__x_x___xx_.Invoke(row, rows, byUser);
                        };

                    // rows and allTagsRow are shared by all levels, so the limit counts rows
                    // across the whole tree.
                    AddTagRows(node.___x_x_x__x_xx_x_xxxxx__, depth + 1, includedIds, excludedIds, rows, allTagsRow);
                }
            }

            /// <summary>
            /// Returns a string the same length as text. The seed is the sum of the first four key
            /// characters, so key must have at least four; later characters are ignored. Each
            /// character is XORed with (seed + 7i) % 255, a value from 0 to 254. Example: seed 100,
            /// i = 2 gives 114. XOR undoes itself, so running the result through again with the
            /// same key gives the input back.
            /// </summary>
            static String Unscramble(String text, String key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }

        /// <summary>
        /// One clickable row: a symbol label showing the state and an indented name label. The tag
        /// is null for the all-tags and overflow rows.
        /// </summary>
        private class __x_xx________xx_xxxxx__ : HBox
        {
            public delegate void StateChange(bool byUser);
            /// <summary>
            /// Invoked with true after a click, and with false after a reset that changed the
            /// state.
            /// </summary>
            public StateChange __x_xx_xxxxx_x__xx____xx;
            /// <summary>
            /// A click moves 0 to 1, 1 to 2 (only when a tag is set), and anything else to 0.
            /// </summary>
            public enum __xx_xxxxxx___x___x___x { ___xx_x_x_x___x_x_x_____ = 0, _x_xx__xx__x_xxx__xxx__ = 1, ___xx_x___x_xxxxxxxxx___ = 2 }

            public __xx_xxxxxx___x___x___x _x_x___x___xxxx_x_x_____ { get; private set; }
            public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ _x__x__xx__x_xx__x_xx_x_ { get; set; }

            /// <summary>
            /// The fixed width request keeps names in line whether or not a symbol is shown.
            /// </summary>
            Label symbolLabel = new _x_xx___xxx___xx__xx_x() { WidthRequest = 8.0 };
            Label nameLabel = new _x_xx___xxx___xx__xx_x();

            //-----------------------------------------------------------------
            // constructor
            //-----------------------------------------------------------------
            public __x_xx________xx_xxxxx__
                (
                  WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_                      tag,
                  __x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x             state,
                  int                                                          depth,
                  string                                                       text = null
                )
            {
                // Default margins; state 2 changes them below.
                symbolLabel.MarginLeft = 6;
                symbolLabel.MarginRight = 3;

                if (state == _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x._x_xx__xx__x_xxx__xxx__)
                {
                    symbolLabel.Text = Unscramble("\x0e", "Èig\u008B\u009C²:u.Wþ÷");
                }
                else if (state == _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x___x_xxxxxxxxx___)
                {
                    symbolLabel.Text = Unscramble("∧", "\x1bôÎVÙO×bÓ\x02\x07ÃÏñÍ\x0f\x96");
                    symbolLabel.MarginLeft = 7;   // Add some space to center the text.
                    symbolLabel.MarginRight = 2;  // Add some space to center the text.
                }
                PackStart(symbolLabel);

                // Name text is chosen in order: explicit text, then the tag's own property, and a
                // translated default only when both are null.
                if (tag == null && text == null)
                {
                    nameLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Unscramble("", ""), 0, false);
                }
                else if (text != null)
                {
                    nameLabel.Text = text;
                }
                else
                {
                    nameLabel.Text = tag.____x______x___xx____x__;
                }
                // Indents 16 per level; depth 2 gives a left margin of 32.
                nameLabel.MarginLeft = 16 * depth;

                if (global::WelreLio.Common.PlatformInfo.IsMac)
                {
                    // On Mac the name label gets its own press handler as well as the row.
                    nameLabel.ButtonPressed += OnButtonPressed;
                }
                PackStart(nameLabel);
                // Stores the state and tag without calling the setter, because the constructor has
                // already set the symbol and margins.
                _x_x___x___xxxx_x_x_____ = state;
                _x__x__xx__x_xx__x_xx_x_ = tag;

                ButtonPressed += OnButtonPressed;
            }

            void OnButtonPressed(object sender, ButtonEventArgs e)
            {
                // Marks the press handled so it is not processed further.
                e.Handled = true;

                if (this._x_x___x___xxxx_x_x_____ == _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x_x_x___x_x_x_____)
                {
                    _x__xxxxxx_xx_x_x_x__xx_(_x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x._x_xx__xx__x_xxx__xxx__);
                }
                else if (_x_x___x___xxxx_x_x_____ == _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x._x_xx__xx__x_xxx__xxx__ && _x__x__xx__x_xx__x_xx_x_ != null)
                {
                    // A row without a tag skips state 2, so the all-tags row moves 0, 1, 0 on
                    // clicks.
                    _x__xxxxxx_xx_x_x_x__xx_(_x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x___x_xxxxxxxxx___);
                }
                else
                {
                    _x__xxxxxx_xx_x_x_x__xx_(_x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x_x_x___x_x_x_____);
                }

                // Fires after the new state and symbol are in place.
                __x_xx_xxxxx_x__xx____xx(true);
            }

            /// <summary>
            /// Updates state and symbol only. It does not fire the change callback; OnButtonPressed
            /// fires it afterwards.
            /// </summary>
            public void _x__xxxxxx_xx_x_x_x__xx_(__xx_xxxxxx___x___x___x value)
            {
                _x_x___x___xxxx_x_x_____ = value;

                // Margins are reset first so that leaving state 2 undoes its 7 and 2 margins.
                symbolLabel.MarginLeft = 6;
                symbolLabel.MarginRight = 3;

                if (_x_x___x___xxxx_x_x_____ == _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x._x_xx__xx__x_xxx__xxx__)
                {
                    symbolLabel.Text = Unscramble("[", "qÇ@ö\u0083´{&ÅÉ");
                }
                else if (_x_x___x___xxxx_x_x_____ == _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x___x_xxxxxxxxx___)
                {
                    symbolLabel.Text = Unscramble("≷", "\u0081ï»8\u000B\u000CÒ");
                    symbolLabel.MarginLeft = 7;   // Add some space to center the text.
                    symbolLabel.MarginRight = 2;  // Add some space to center the text.
                }
                else
                {
                    symbolLabel.Text = "";
                }
            }

            /// <summary>
            /// Clears the row to state 0 and fires the callback with false, but only when the state
            /// was not already 0; the cross-resets rely on that check to stop.
            /// </summary>
            public void _x_xx__x__xx__xx_xx_xx_()
            {
                if (this._x_x___x___xxxx_x_x_____ != _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x_x_x___x_x_x_____)
                {
                    _x_x___x___xxxx_x_x_____ = _x__xxx______xx__xxx_x__.__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x_x_x___x_x_x_____;
                     symbolLabel.Text = "";

                     __x_xx_xxxxx_x__xx____xx(false);
                }

            }

            /// <summary>
            /// Works the same as the Unscramble in the tag list class: XOR with (seed + 7i) % 255,
            /// using the first four key characters.
            /// </summary>
            static String Unscramble(String text, String key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }

        private partial class __xxx_xx_x_x____x_xxxx_ : ___xxxxxxx_xx_x__xxx___
        {
            /// <summary>
            /// Public field, so any holder of the instance can assign the SelectTime handler
            /// directly.
            /// </summary>
            public SelectTime __x____x_xxxxx__xxxxxxxx;
            private Button _x_x_xx_xx___xx___x__x_x;
            internal _xx_x___xx_xxxxxxx_x_xx_ __xxx_x_x____x_xxx__xx__;
            internal _xx_x___xx_xxxxxxx_x_xx_ _x_xx__xxx_xx_x___x_xxxx;
            internal WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____ ___xxxxx_x_x_xxxx_______;
        }
    }
}
