/*
 * Builds a filter panel of clickable rows, each showing a marker label followed by an indented
 * text label. A row's marker cycles through three states on click, and the row raises its change
 * delegate. The list class first adds one head row whose state comes from whether a fixed Guid
 * sits in the first or second Guid list. It then walks a tree of nodes depth first and adds one
 * row per node, indented by depth, stopping once the row list reaches a cap. The handlers keep the
 * head row and the node rows exclusive in the second state before passing each change on to
 * _x_x_xx_xxx__x___xx__x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using Xwt;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class _____x_xxxxxxxxx_xxxx__x : VBox
    {
        /// <summary>
        /// Row that displays a tag with a marker for its filter state.
        /// </summary>
        private class ___xx_x_xx__x__x__x__x_x : HBox
        {
            /// <summary>
            /// Raised when the filter state of the row changes.
            /// </summary>
            public delegate void StateChange(bool _xx__xx______xx__xxx__x_);

            /// <summary>
            /// Filter state of a row.
            /// </summary>
            public enum __x__xx___xxxx_x_x_xx__
            {
                _xxx_x_x_x__x_xxxx__x_,
                ___x__xx_x__xx_xxxxx__xx,
                _xx_xxxxx___xx_xxxx_x_x_
            }

            /// <summary>
            /// Public delegate field that is invoked with true after a click and with false after
            /// ___x_x___x_x_xx_x_xxxx__ clears the row; the list attaches its handler right after
            /// building each row.
            /// </summary>
            public StateChange _xxx___xx__xx_xx__x_xxx_;

            /// <summary>
            /// Starts in the first state; only the constructor, the set-state method and the reset
            /// method change it.
            /// </summary>
            public __x__xx___xxxx_x_x_xx__ _xx_xxxx__x__xxxxx_x__x_
            {
                get; private set;
            } = __x__xx___xxxx_x_x_xx__._xxx_x_x_x__x_xxxx__x_;

            /// <summary>
            /// Null for the head row, which makes the click cycle on that row skip the third state.
            /// </summary>
            public __x_x__xx_x__xxx_x_x____ _xxx___xx___xx_x___xx_xx
            {
                set; get;
            } = null;

            /// <summary>
            /// Fixed width of 8 keeps the text labels aligned whether the marker is empty or shows
            /// a symbol.
            /// </summary>
            private Label _x___x_xx_xx_x_x_x__xx = new _x_xx__xx_x__xxx_xx_x_x() { WidthRequest = 8 };
            private Label __xxx_x___xxx_x____x__x_ = new _x_xx__xx_x__xxx_xx_x_x();

            public ___xx_x_xx__x__x__x__x_x(__x_x__xx_x__xxx_x_x____ _xxx_x_x_x___x__xxx_xx,
                __x__xx___xxxx_x_x_xx__ ______x__xxxxxx__x_x___x,
                int _x___xx___x_xx_xxxxx__x_, string _x__xx_xx_xx__x_xxxxx = null
            )
            {
                // Default marker margins of 6 and 3; the third state uses 7 and 2, so the marker
                // keeps the same total horizontal space of 9.
                _x___x_xx_xx_x_x_x__xx.MarginLeft = 6;
                _x___x_xx_xx_x_x_x__xx.MarginRight = 3;

                if (______x__xxxxxx__x_x___x == __x__xx___xxxx_x_x_xx__.___x__xx_x__xx_xxxxx__xx)
                    _x___x_xx_xx_x_x_x__xx.Text = ____x___xxx_xx__xx_x_x__("+", "îÝò@0wÝæÁ[\u0083");
                else if (______x__xxxxxx__x_x___x == __x__xx___xxxx_x_x_xx__._xx_xxxxx___xx_xxxx_x_x_)
                {
                    _x___x_xx_xx_x_x_x__xx.Text = ____x___xxx_xx__xx_x_x__("∱", "½ñl\u0007ÌKÑ\u0007ëË°");
                    _x___x_xx_xx_x_x_x__xx.MarginLeft = 7;
                    _x___x_xx_xx_x_x_x__xx.MarginRight = 2;
                }
                PackStart(_x___x_xx_xx_x_x_x__xx);

                // With neither an item nor an explicit text (the head row), the label text comes
                // from ______x____xx_x_x__xx_xx. An explicit text wins over the item's own text.
                if (_xxx_x_x_x___x__xxx_xx == null && _x__xx_xx_xx__x_xxxxx == null)
                    __xxx_x___xxx_x____x__x_.Text = ______x____xx_x_x__xx_xx(____x___xxx_xx__xx_x_x__("áß±§½¢ó±\u0085\u0086\u0098fojr", "UÞ\u0089õ¯"), 0, false);
                else if (_x__xx_xx_xx__x_xxxxx != null)
                    __xxx_x___xxx_x____x__x_.Text = _x__xx_xx_xx__x_xxxxx;
                else
                    __xxx_x___xxx_x____x__x_.Text = _xxx_x_x_x___x__xxx_xx.___x_xxx_x_xx__x__x_x;
                // Indent grows by 16 per level, e.g. depth 2 gives a left margin of 32.
                __xxx_x___xxx_x____x__x_.MarginLeft = _x___xx___x_xx_xxxxx__x_ * 16;

                // On macOS the text label gets the same click handler as the row.
                if (WelreLio.Common.ClientInfo.IsMacOS)
                    __xxx_x___xxx_x____x__x_.ButtonPressed += __x___x___xx_xx______x;

                PackStart(__xxx_x___xxx_x____x__x_);
                _xx_xxxx__x__xxxxx_x__x_ = ______x__xxxxxx__x_x___x;
                _xxx___xx___xx_x___xx_xx = _xxx_x_x_x___x__xxx_xx;

                ButtonPressed += __x___x___xx_xx______x;
            }

            /// <summary>
            /// Cycles the state on click: first becomes second; second becomes third only when the
            /// row has an item, otherwise first; third becomes first. It then raises the delegate
            /// with true.
            /// </summary>
            private void __x___x___xx_xx______x(object ___x_xx_xxx__x___x_x_xx_, ButtonEventArgs _x_xxx_xx_xxx_____xx_xxx)
            {
                // Marking the event handled stops the toolkit from processing the press any
                // further.
                _x_xxx_xx_xxx_____xx_xxx.Handled = true;
                if (_xx_xxxx__x__xxxxx_x__x_ == __x__xx___xxxx_x_x_xx__._xxx_x_x_x__x_xxxx__x_)
                    _x_xxxx___xxxx__x_xx_x(__x__xx___xxxx_x_x_xx__.___x__xx_x__xx_xxxxx__xx);
                else if (_xx_xxxx__x__xxxxx_x__x_ == __x__xx___xxxx_x_x_xx__.___x__xx_x__xx_xxxxx__xx && _xxx___xx___xx_x___xx_xx != null)
                    _x_xxxx___xxxx__x_xx_x(__x__xx___xxxx_x_x_xx__._xx_xxxxx___xx_xxxx_x_x_);
                else
                    _x_xxxx___xxxx__x_xx_x(__x__xx___xxxx_x_x_xx__._xxx_x_x_x__x_xxxx__x_);
                _xxx___xx__xx_xx__x_xxx_(true);
            }

            /// <summary>
            /// Updates the state and marker without raising the delegate. Margins are reset to 6
            /// and 3 first, so leaving the third state restores the default spacing.
            /// </summary>
            public void _x_xxxx___xxxx__x_xx_x(__x__xx___xxxx_x_x_xx__ value)
            {
                _xx_xxxx__x__xxxxx_x__x_ = value;
                _x___x_xx_xx_x_x_x__xx.MarginLeft = 6;
                _x___x_xx_xx_x_x_x__xx.MarginRight = 3;
                if (value == __x__xx___xxxx_x_x_xx__.___x__xx_x__xx_xxxxx__xx)
                    _x___x_xx_xx_x_x_x__xx.Text = ____x___xxx_xx__xx_x_x__(">", "xÒ\u0084EjT");
                else
                if (value == __x__xx___xxxx_x_x_xx__._xx_xxxxx___xx_xxxx_x_x_)
                {
                    _x___x_xx_xx_x_x_x__xx.Text = ____x___xxx_xx__xx_x_x__("∜", "OØ\u008BZ\u0099\u000EQ\t:!¾¯V[\u000Bn");
                    _x___x_xx_xx_x_x_x__xx.MarginLeft = 7;
                    _x___x_xx_xx_x_x_x__xx.MarginRight = 2;
                }
                else
                    _x___x_xx_xx_x_x_x__xx.Text = "";
            }

            /// <summary>
            /// The early return means a row already in the first state raises nothing. Otherwise
            /// the row is cleared and the delegate is raised with false.
            /// </summary>
            public void ___x_x___x_x_xx_x_xxxx__()
            {
                if (_xx_xxxx__x__xxxxx_x__x_ == __x__xx___xxxx_x_x_xx__._xxx_x_x_x__x_xxxx__x_)
                    return;
                _xx_xxxx__x__xxxxx_x__x_ = __x__xx___xxxx_x_x_xx__._xxx_x_x_x__x_xxxx__x_;
                _x___x_xx_xx_x_x_x__xx.Text = "";
                _xxx___xx__xx_xx__x_xxx_(false);
            }

            /// <summary>
            /// Builds a string by XORing each character of the first argument. The mask is the key
            /// plus seven times the index, reduced modulo 255; % binds tighter than ^.
            /// </summary>
            private static string ____x___xxx_xx__xx_x_x__(string __x__xxxxx____x__x__xx, string __xxxx_x__x_xxxx___x_xx)
            {
                // Key is the sum of the first four characters of the second argument, truncated to
                // a char, so that argument needs at least four characters. Example: with a key of
                // 300, index 2 uses mask (300 + 14) % 255 = 59.
                char key = (char)(__xxxx_x__x_xxxx___x_xx[0] + __xxxx_x__x_xxxx___x_xx[1] + __xxxx_x__x_xxxx___x_xx[2] + __xxxx_x__x_xxxx___x_xx[3]);
                char[] chars = __x__xxxxx____x__x__xx.ToCharArray();
                // Each mask lies in the range 0 to 254, so only the low byte of a character can
                // change.
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
                return new string(chars);
            }
        };

        #region Private Classes

        private partial class ____xxxx_xx__x_x__x___x : _____x_xxxxxxxxx_xxxx__x._x_____xxx_xx___x_xx__x
        {
            /// <summary>
            /// Select one item
            /// </summary>
            public delegate void SelectTag(
                _____x_xxxxxxxxx_xxxx__x.___xx_x_xx__x__x__x__x_x ______xx_xxx_x_x_x_x___x,
                List<_____x_xxxxxxxxx_xxxx__x.___xx_x_xx__x__x__x__x_x> __xxxxxxx_xxxxx__xx___x_,
                bool _xx__xx______xx__xxx__x_);

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="__xx_x_xx__xx__x__xx__x">parent widget</param>
            /// <param name="___xxxxxxxx_xxx_x_xxxx_x">list of selected id</param>
            /// <param name="_xxx___xx__xxxxx_xx__xx">list of unknown id</param>
            public ____xxxx_xx__x_x__x___x(
                Widget __xx_x_xx__xx__x__xx__x,
                List<Guid> ___xxxxxxxx_xxx_x_xxxx_x,
                List<Guid> _xxx___xx__xxxxx_xx__xx)
                : base(__xx_x_xx__xx__x__xx__x, true)
            {
                ___xx_x_xx__x__x__x__x_x _xx_x_xxx_xxxx___;
                List<___xx_x_xx__x__x__x__x_x> _____x_xx_x__xxx_x_x_xx;

                // The object loaded here supplies both the node count and the root of the tree
                // that the rows are built from.
                _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx.__xxx_x__x____x_x_xxxxx __xx_xxx__xxxxxx__xx___x =
                    __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x._xx___xxx__x_x__x_xxx__();
                // When the count is zero, the constructor adds only a coloured label and no rows.
                if (__xx_xxx__xxxxxx__xx___x._x_xx_xx____x_x__x_____x > 0)
                {
                    // When the count exceeds the cap, a notice row is added first. For example,
                    // with a cap of 100 and 250 nodes, the format string receives 100 and 250.
                    if (__xx_xxx__xxxxxx__xx___x._x_xx_xx____x_x__x_____x > _______x_x__x_xxx____x_)
                    {
                        string ___xx__xx_xxx_xxxxx = string.Format(
                            ______x____xx_x_x__xx_xx(__x_x_xx_x____xx_______x("»\u0098v\u007Fr}D\u0006k_N4'3 \t\t\t8\u001DûËü÷êÈÙûÝ\u0096¨·¤", ""), 0, false),
                            _______x_x__x_xxx____x_,
                            __xx_xxx__xxxxxx__xx___x._x_xx_xx____x_x__x_____x);
                        ___xx_x_xx__x__x__x__x_x _x_xx_xxxx_x_xx_x_xx_ =
                            new ___xx_x_xx__x__x__x__x_x(
                                new __x_x__xx_x__xxx_x_x____(),
                                ___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__._xxx_x_x_x__x_xxxx__x_,
                                0,
                                ___xx__xx_xxx_xxxxx);
                        // The notice row is made insensitive so it cannot be clicked, and it gets
                        // its own background colour.
                        _x_xx_xxxx_x_xx_x_xx_.Sensitive = false;
                        _x_xx_xxxx_x_xx_x_xx_.BackgroundColor = __x_____x_x_xxx__x_x_x_.___x____xxxxx____xxxx_x_;
                        _x___xxxx_____x______xx.PackStart(_x_xx_xxxx_x_xx_x_xx_);
                    }

                    // The list is empty here and filled by the recursive walk. The handler below
                    // captures the same list, so it sees every node row; the head row is never
                    // added to it.
                    _____x_xx_x__xxx_x_x_xx = new List<___xx_x_xx__x__x__x__x_x>();

                    // The first list is checked first, so a Guid present in both lists gives the
                    // second state.
                    if (___xxxxxxxx_xxx_x_xxxx_x.Contains(_x___xxxxxx__x_x_x___x.__x_x_x_x_x_x_x_x_____xx))
                        _xx_x_xxx_xxxx___ = new ___xx_x_xx__x__x__x__x_x(
                            null,
                            ___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__.___x__xx_x__xx_xxxxx__xx, 0,
                            null);
                    else if (_xxx___xx__xxxxx_xx__xx.Contains(_x___xxxxxx__x_x_x___x.__x_x_x_x_x_x_x_x_____xx))
                        _xx_x_xxx_xxxx___ = new ___xx_x_xx__x__x__x__x_x(
                            null,
                            ___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__._xx_xxxxx___xx_xxxx_x_x_, 0,
                            null);
                    else
                        _xx_x_xxx_xxxx___ = new ___xx_x_xx__x__x__x__x_x(
                            null,
                            ___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__._xxx_x_x_x__x_xxxx__x_, 0,
                            null);
                    _x___xxxx_____x______xx.PackStart(_xx_x_xxx_xxxx___);

                    // Moving the head row into the second state clears every node row. Each
                    // cleared row raises its own delegate with false before the head row's change
                    // is passed on.
                    _xx_x_xxx_xxxx___._xxx___xx__xx_xx__x_xxx_ +=
                        delegate (bool __xx_x____x__x_xx_x_x__x)
                        {
                            if (_xx_x_xxx_xxxx___._xx_xxxx__x__xxxxx_x__x_ ==
                                ___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__.___x__xx_x__xx_xxxxx__xx)
                            {
                                foreach (___xx_x_xx__x__x__x__x_x ______xx_xxx_x_x_x_x___x
                                    in _____x_xx_x__xxx_x_x_xx)
                                    ______xx_xxx_x_x_x_x___x.___x_x___x_x_xx_x_xxxx__();
                            }
                            _x_x_xx_xxx__x___xx__x(_xx_x_xxx_xxxx___,
                                _____x_xx_x__xxx_x_x_xx, __xx_x____x__x_xx_x_x__x);
                        };

                    // The walk starts at depth 0 with the children of the loaded root node. It
                    // shares the row list and head row with the handlers.
                    _xxx_xxxx__x_xxx_x_x_x_x(
                        ((__xx_xx__xxx_xx_xxxx__<__x_x__xx_x__xxx_x_x____>)__xx_xxx__xxxxxx__xx___x.___xx_x_xx_x_xx_xxx__xx_).
                            _x_x_x__xx_x__x_x__xxxx_, 0, ___xxxxxxxx_xxx_x_xxxx_x, _xxx___xx__xxxxx_xx__xx, _____x_xx_x__xxx_x_x_xx, _xx_x_xxx_xxxx___);
                }
                else
                    _x___xxxx_____x______xx.PackStart(new _x_xx__xx_x__xxx_xx_x_x(
                        ______x____xx_x_x__xx_xx(__x_x_xx_x____xx_______x("÷¤»¼·º\u0081Å¼\u0096UiheX\\BAM", "ÔÚe¥>"), 0, false))
                    { TextColor = __x_____x_x_xxx__x_x_x_._x_xx___xxxxx_x_x_x__xx_ });
            }

            private void _xxx_xxxx__x_xxx_x_x_x_x(
                List<__xx_xx__xxx_xx_xxxx__<__x_x__xx_x__xxx_x_x____>> _x_xxx___xxx___x_x___x__,
                int ____xx_x_x__xx_x_x_x_xx_,
                List<Guid> _xxxx_xx___x_x__x__x__,
                List<Guid> _x_x_xxx__xx_x__x__xx_x_,
                List<___xx_x_xx__x__x__x__x_x> _x_x_xx_x__xx_xx__x_x_xx,
                ___xx_x_xx__x__x__x__x_x _xxx___xx_x__x_xxxx___xx
                )
            {
                // Depth-first walk: each node's row is packed and then its children follow at
                // depth + 1, so children appear directly under their parent.
                foreach (__xx_xx__xxx_xx_xxxx__<__x_x__xx_x__xxx_x_x____> _xx_x_xxx_x_xxx__xx_x__x___x__xx_xx__xx_ in _x_xxx___xxx___x_x___x__)
                {
                    ___xx_x_xx__x__x__x__x_x ___xx_x____x___xx_xx_x;

                    // The cap is checked against the shared list before each new row. A return at
                    // a deeper level makes each outer loop return on its next check, so the total
                    // stays at the cap.
                    if (_x_x_xx_x__xx_xx__x_x_xx.Count >= _______x_x__x_xxx____x_)
                        return;

                    __x_x__xx_x__xxx_x_x____ _xx_xxx__xxxx___xx_xx_xx =
                        _xx_x_xxx_x_xxx__xx_x__x___x__xx_xx__xx_._xx_xxx__xxxx___xx_xx_xx;

                    // The node's value is cast to _x___x___xx_xxxxx__x__x_ to read its Id. As with
                    // the head row, the first list takes precedence over the second.
                    if (_xxxx_xx___x_x__x__x__.Contains(((_x___x___xx_xxxxx__x__x_)_xx_xxx__xxxx___xx_xx_xx).Id))
                        ___xx_x____x___xx_xx_x = new ___xx_x_xx__x__x__x__x_x(
                            _xx_xxx__xxxx___xx_xx_xx,
                            ___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__.___x__xx_x__xx_xxxxx__xx, ____xx_x_x__xx_x_x_x_xx_,
                            null);
                    else if (_x_x_xxx__xx_x__x__xx_x_.Contains(((_x___x___xx_xxxxx__x__x_)_xx_xxx__xxxx___xx_xx_xx).Id))
                        ___xx_x____x___xx_xx_x = new ___xx_x_xx__x__x__x__x_x(
                            _xx_xxx__xxxx___xx_xx_xx,
                            ___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__._xx_xxxxx___xx_xxxx_x_x_, ____xx_x_x__xx_x_x_x_xx_,
                            null);
                    else
                        ___xx_x____x___xx_xx_x = new ___xx_x_xx__x__x__x__x_x(
                            _xx_xxx__xxxx___xx_xx_xx,
                            ___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__._xxx_x_x_x__x_xxxx__x_, ____xx_x_x__xx_x_x_x_xx_,
                            null);

                    // The row is both packed into the panel and recorded in the shared list that
                    // the cap and the head row's handler use.
                    _x___xxxx_____x______xx.PackStart(___xx_x____x___xx_xx_x);
                    _x_x_xx_x__xx_xx__x_x_xx.Add(___xx_x____x___xx_xx_x);

                    // The row variable is declared inside the loop, so each handler captures its
                    // own row. A row entering the second state clears the head row, which raises
                    // the head row's delegate with false.
                    ___xx_x____x___xx_xx_x._xxx___xx__xx_xx__x_xxx_ +=
                        delegate (bool __xx_x____x__x_xx_x_x__x)
                        {
                            if (___xx_x____x___xx_xx_x._xx_xxxx__x__xxxxx_x__x_ ==
                                ___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__.___x__xx_x__xx_xxxxx__xx)
                                _xxx___xx_x__x_xxxx___xx.___x_x___x_x_xx_x_xxxx__();

                            _x_x_xx_xxx__x___xx__x(___xx_x____x___xx_xx_x, _x_x_xx_x__xx_xx__x_x_xx,
                                __xx_x____x__x_xx_x_x__x);
                        };

                    // Same lists, row list and head row are passed down, with one more level of
                    // indent; e.g. grandchildren of the root sit at a margin of 32.
                    _xxx_xxxx__x_xxx_x_x_x_x(_xx_x_xxx_x_xxx__xx_x__x___x__xx_xx__xx_._x_x_x__xx_x__x_x__xxxx_,
                        ____xx_x_x__xx_x_x_x_xx_ + 1,
                        _xxxx_xx___x_x__x__x__,
                        _x_x_xxx__xx_x__x__xx_x_,
                        _x_x_xx_x__xx_xx__x_x_xx,
                        _xxx___xx_x__x_xxxx___xx);
                }
            }

            private static string __x_x_xx_x____xx_______x(string _xxxx___xx__xx_xx_____x, string __x____x__x_xx_x_xxxx_x_)
            {
                char key = (char)(__x____x__x_xx_x_xxxx_x_[0] + __x____x__x_xx_x_xxxx_x_[1] + __x____x__x_xx_x_xxxx_x_[2] + __x____x__x_xx_x_xxxx_x_[3]);
                char[] chars = _xxxx___xx__xx_xx_____x.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
                return new string(chars);
            }
        };

        private partial class _x_xx_xxx_xxx_xxxx__x_ : _____x_xxxxxxxxx_xxxx__x._x_____xxx_xx___x_xx__x
        {
            /// <summary>
            /// Exposed as a public delegate field, so callers can assign or replace it directly,
            /// not only add handlers.
            /// </summary>
            public SelectTime _xx_x_x__x__x_xx__x____x;

            private Button ____xx____xx_x___xxxx__x;

            /// <summary>
            /// This field and the next share the type _xxxxxx______xx_xxxx_xx_ and are internal, so
            /// other types in the assembly can reach them.
            /// </summary>
            internal _xxxxxx______xx_xxxx_xx_ __x__x___xxxx___x_xx_;

            internal _xxxxxx______xx_xxxx_xx_ _x____xx_xxx_xx__xxx__x;

            internal _x_x_xx_xx_xxx___xx_x___ __xxx__xxxxxx__xx_xxx__;
        };
        #endregion
    };
}
