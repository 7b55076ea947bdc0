/*
 * Shows and edits a set of selection criteria held in fields of this partial VBox: a date range
 * with a time type, a list of type ids, and two lists of tag ids, each summarised on the label of
 * its own button. Each button handler opens a popup unless the previous one is still flagged,
 * seeds it with the current state, and subscribes to its selection event. Each event handler
 * updates the shared fields, rebuilds the matching label, sets _xx_xx_xxxx___xx____xxx_ to true
 * and calls _xx_xx_x__x__xxx___x__x(null, null). OnClearClicked resets every field to its empty
 * value and makes the same call.
 */
using Brain.Client.Dxo;
using Ixlerio.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_x_x_x_x_x_xx__x___._x_xxxx__x_x_xx__xx;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using Xwt;
using Xwt.Drawing;
using static WelreLio._xx_x_x_x_x_x_xx__x___._x_xxxx__x_x_xx__xx.__x__xx_xx_x_xx__x_xx;
using static WelreLio._x_xx__x___xx_x_xxxxx_xx.__xxxx__xxxx___x_x__xx;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class _______xxxxxxxxxx__xxxxx : VBox
    {
        /// <summary>
        /// Opens the date popup under the date button, or does nothing when the previous popup
        /// exists and its _x____xx__xx___x___x_x_x flag is true.
        /// </summary>
        private void OnDateButtonClicked(
            object sender,
            EventArgs e)
        {
            if (_xxxxx_xxx_xxx__x_x___x_ != null && _xxxxx_xxx_xxx__x_x___x_._x____xx__xx___x___x_x_x)
                return;
            // The popup is built from the current start, end and time type, so it opens with the
            // present selection.
            _xxxxx_xxx_xxx__x_x___x_ = new ___x_xxxx__x____x_xxxxxx(this, ___xxxx_xx__x_x_x___xx, _x__xxx___xx___xxx__xx_, _x_x____x___x__xxx_xx_, _x__x_x___xxxxx_x__xx_x_);


            // The handler stores the chosen range, refreshes the label, and then applies the
            // change through the same flag-and-call pair as the type and tag handlers.
            _xxxxx_xxx_xxx__x_x___x_._x_xx__x_x_x_xxx_x_x_x_x += new ___x_xxxx__x____x_xxxxxx.SelectTime((from, to, timeType) =>
            {// New date
                // The start always drops its time of day.
                _x__xxx___xx___xxx__xx_ = from.Date;
                // The end is rounded up to the next midnight unless it is already at midnight. For
                // example, 5 March 00:00 stays as it is, while 5 March 14:30 becomes 6 March
                // 00:00.
                _x_x____x___x__xxx_xx_ = to.Date == to ? to : (to + TimeSpan.FromDays(1)).Date;
                _x__x_x___xxxxx_x__xx_x_ = timeType;
                UpdateDateLabel();
                _xx_xx_xxxx___xx____xxx_ = true;
                _xx_xx_x__x__xxx___x__x(null, null);
            });

            // The popup is placed using a rectangle derived from the date button and the screen of
            // that button's parent window, so the button must already be inside a window.
            Rectangle rect = _xx_x_xxxxx_x_x_xx_xx_x_._x__x___x_xx___xxx(___xxxx_xx__x_x_x___xx);
            _xxxxx_xxx_xxx__x_x___x_.__x_x_xx__x__x_xx(rect, ((Widget)___xxxx_xx__x_x_x___xx).ParentWindow.Screen);
        }

        private void UpdateDateLabel()
        {
            // Both ends equal to DateTime.MinValue is the state OnClearClicked leaves. In that
            // case the label is GetText's result and no dates are shown.
            if ((_x__xxx___xx___xxx__xx_.Equals(DateTime.MinValue) && _x_x____x___x__xxx_xx_.Equals(DateTime.MinValue)))
            { ___xxxx_xx__x_x_x___xx.Label = _x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("{UGQ78}\u001B\r\u0004", "s0G>\u001F"), 0, false); return; }

            string hours = "";
            // A time type that matches none of the three cases leaves the prefix empty, so the
            // label then holds only the two dates.
            switch (_x__x_x___xxxxx_x__xx_x_)
            {
                case _xx_xxxx___xx_x____xxx_.________x_xx__x_________.___x_x_____x_x__x__xx: hours = $"{_x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("#\u001D\u000FéÿàµïÆÔÞØ¬©·", "õî#i5\u0082±\u0092[Y"), 0, false)}{_xxx_x_xxx___x_x_x_x___x("\u0015\u0016", "\u0007Ñjë#ßa")}"; break;
                case _xx_xxxx___xx_x____xxx_.________x_xx__x_________._____xxxxx_x__x__: hours = $"{_x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("+å÷áçè\u008DéÃÝÞ²¨°", @"_xx_xT4QKqWf9dzUeB82g"), 0, false)}{_xxx_x_xxx___x_x_x_x___x("eF", "\u0097ýk^\u008Bâ")}"; break;
                case _xx_xxxx___xx_x____xxx_.________x_xx__x_________.______x_xxxxx__xx_x__: hours = $"{_x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("¥\u009Bvbfo\u000ClFRP1", @"_x__xx_xx__x__xx¡5fn8"), 0, false)}{_xxx_x_xxx___x_x_x_x___x("\u000C\u001D", "@Êí=Ð´\u0006")}"; break;
            }

            // The label is the prefix, the start date, a separator string, then the end date.
            // Because the end was rounded up, a range ending at 5 March 14:30 displays 6 March.
            ___xxxx_xx__x_x_x___xx.Label = $"{hours}{_x__xxx___xx___xxx__xx_.ToShortDateString()}" + _xxx_x_xxx___x_x_x_x___x("`jn", @"xkKcryVwGrVT7cggZza") + _x_x____x___x__xxx_xx_.ToShortDateString();
        }

        /// <summary>
        /// Opens the type popup under the type button, using the same guard and placement as the
        /// date popup.
        /// </summary>
        private void OnTypeButtonClicked(object sender,
            EventArgs e)
        {
            if (___x_xxx_xxxx___x__x_x_x != null && ___x_xxx_xxxx___x__x_x_x._x____xx__xx___x___x_x_x)
                return;

            ___x_xxx_xxxx___x__x_x_x = new _x_xxxxx_xxxxx_xx_x__x_x(this, _x_x______x___xx________);


            ___x_xxx_xxxx___x__x_x_x.Shown += delegate
            {
                // Once the popup is shown, the list keeps the special id _x_x_x____x_________x_
                // and any id whose first lookup returns a non-null Thought. Other ids are dropped,
                // even those that UpdateTypeLabel would resolve through its second lookup.
                _x_x______x___xx________ = _x_x______x___xx________.Where(id => id == _____x_xx_____x_x_xx___._x_x_x____x_________x_ || _xx_xx__x___xxxx_x__x._xx__x_xxxxx___x_x_x(id).Thought != null).ToList();
                UpdateTypeLabel();
            };

            ___x_xxx_xxxx___x__x_x_x._xxx_x____xxx___xxxxx_x_ += new _x_xxxxx_xxxxx_xx_x__x_x.SelectThoughtType((typeId, node, selected) =>
            {
                // List.Add does not check membership, and Remove drops only the first match.
                if (selected)
                    _x_x______x___xx________.Add(typeId);
                else
                    _x_x______x___xx________.Remove(typeId);

                // Whether the node was selected or cleared, the ids of its direct children are
                // removed from the list. Only one level of children is visited.
                if (node != null)
                    foreach (var child in node._x________xxxxx__xx__xxx)
                    {
                        if (_x_x______x___xx________.Contains(child._xx__xx_x___xxx_xxx__xxx.Id))
                        {
                            _x_x______x___xx________.Remove(child._xx__xx_x___xxx_xxx__xxx.Id);
                        }
                    }

                UpdateTypeLabel();
                _xx_xx_xxxx___xx____xxx_ = true;
                _xx_xx_x__x__xxx___x__x(null, null);
            });


            // A link selection toggles the node's id in the list and ignores the selected
            // argument.
            ___x_xxx_xxxx___x__x_x_x._______x_x___x_xx_xxxxx += new _x_xxxxx_xxxxx_xx_x__x_x.SelectLinkType((node, selected) =>
            {
                Guid id = node._xx__xx_x___xxx_xxx__xxx.Id;
                if (_x_x______x___xx________.Contains(id))
                    _x_x______x___xx________.Remove(id);
                else
                    _x_x______x___xx________.Add(id);

                UpdateTypeLabel();
                _xx_xx_xxxx___xx____xxx_ = true;
                _xx_xx_x__x__xxx___x__x(null, null);
            });

            Rectangle rect = _xx_x_xxxxx_x_x_xx_xx_x_._x__x___x_xx___xxx(_xx_____x____x__xxx__xx);
            ___x_xxx_xxxx___x__x_x_x.__x_x_xx__x__x_xx(rect, ((Widget)_xx_____x____x__xxx__xx).ParentWindow.Screen);
        }

        private void UpdateTypeLabel()
        {
            // With no ids, the label is GetText's result.
            if (_x_x______x___xx________.Count == 0)
            {
                _xx_____x____x__xxx__xx.Label = _x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x(@"_x_w__9b58d69ceb5ec4", "û%b?"), 0, false);
                return;
            }

            string s = "";
            foreach (Guid id in _x_x______x___xx________)
            {
                // Each id is resolved to a Thought first and then to a Link. If neither exists,
                // GetText supplies the title.
                IAttachmentSource source = _xx_xx__x___xxxx_x__x._xx__x_xxxxx___x_x_x(id).Thought;
                if (source == null)
                    source = _xx_xx__x___xxxx_x__x._xx____xx_x__x_x_____x_x(id).Link;
                var title = source == null ? _x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x(@"_x_x9e084470e050554", "Èìâ\u0084Ñx¶\u0016ë|#Ê"), 0, false) : source.__x_x_xxx___x_x___x__x__;
                // Titles are appended while the character count stays below the button width minus
                // 3. Once it reaches that, a marker string is added and the loop stops. For
                // example, with a width of 100 and s at 98 characters, no further title is added.
                if (string.IsNullOrEmpty(s))
                    s += title;
                else if (s.Length < _xx_____x____x__xxx__xx.Size.Width - 3)
                    s += $"{_xxx_x_xxx___x_x_x_x___x(":=", "ÅðF\u0019û")}{title}";
                else
                {
                    s += _xxx_x_xxx___x_x_x_x___x("hcz", "MQw0\u0080\u0016&"); break;
                }
            }
            // The comparison is between a character count and the button's Width. When s is
            // longer, it is cut to Width − 3 characters and a closing string is appended. For
            // example, a width of 50 and a 70-character s keep the first 47 characters.
            if ((double)s.Length <= _xx_____x____x__xxx__xx.Size.Width)
                _xx_____x____x__xxx__xx.Label = s;
            else
            {
                s = s.Remove((int)_xx_____x____x__xxx__xx.Size.Width - 3);
                _xx_____x____x__xxx__xx.Label = s + _xxx_x_xxx___x_x_x_x___x("æáø", "úGÇ¾xJ\u0018\u0004j");
            }
        }

        /// <summary>
        /// Opens the tag popup under the tag button, using the same guard and placement as the
        /// other popups.
        /// </summary>
        private void OnTagButtonClicked(object sender, EventArgs e)
        {
            if (_xx__xx_xx__xx_x_____x_ != null && _xx__xx_xx__xx_x_____x_._x____xx__xx___x___x_x_x)
                return;
            _xx__xx_xx__xx_x_____x_ = new __xx_xxx_xxxxxx__x_____(this, _xx__xx__xx__x_x___x____, _x_xxxx_xx____x_xx_x_x_x);


            _xx__xx_xx__xx_x_____x_.Shown += delegate
            {
                // Both tag lists are pruned the same way as the type list, except that the special
                // id kept here is __xx_x_x_x_xx__xxxx.
                _xx__xx__xx__x_x___x____ = _xx__xx__xx__x_x___x____.Where(id => id == _____x_xx_____x_x_xx___.__xx_x_x_x_xx__xxxx || _xx_xx__x___xxxx_x__x._xx__x_xxxxx___x_x_x(id).Thought != null).ToList();
                _x_xxxx_xx____x_xx_x_x_x = _x_xxxx_xx____x_xx_x_x_x.Where(id => id == _____x_xx_____x_x_xx___.__xx_x_x_x_xx__xxxx || _xx_xx__x___xxxx_x__x._xx__x_xxxxx___x_x_x(id).Thought != null).ToList();
                UpdateTagLabel();
            };

            _xx__xx_xx__xx_x_____x_._xx____xxx_x_x_xx_xx_x_ += new __xx_xxx_xxxxxx__x_____.SelectTag((tag, tags, apply) =>
            {

                // A tag with no object stands for the special id __xx_x_x_x_xx__xxxx.
                Guid id = tag._xxx_xxxx__xxxx_x_xx__x_ != null ? tag._xxx_xxxx__xxxx_x_xx__x_.Id : _____x_xx_____x_x_xx___.__xx_x_x_x_xx__xxxx;

                // SecondCollapsed puts the id in the first list only, __x__x_xxx__x__xx puts it in
                // the second list only, and ___xx_x_x_xxxx____x___ takes it out of both. Any other
                // state leaves both lists unchanged.
                if (tag.______x__xxx_xx_x__x_xxx == _______xxxxxxxxxx__xxxxx._xx___x_xx_xx_xx_xx____.__x_xx_x__x__x_x_xxxxx.SecondCollapsed)
                {
                    _xx__xx__xx__x_x___x____.Add(id);
                    _x_xxxx_xx____x_xx_x_x_x.Remove(id);
                }
                else if (tag.______x__xxx_xx_x__x_xxx == _______xxxxxxxxxx__xxxxx._xx___x_xx_xx_xx_xx____.__x_xx_x__x__x_x_xxxxx.__x__x_xxx__x__xx)
                {
                    _xx__xx__xx__x_x___x____.Remove(id);
                    _x_xxxx_xx____x_xx_x_x_x.Add(id);
                }
                else if (tag.______x__xxx_xx_x__x_xxx == _______xxxxxxxxxx__xxxxx._xx___x_xx_xx_xx_xx____.__x_xx_x__x__x_x_xxxxx.___xx_x_x_xxxx____x___)
                {
                    _xx__xx__xx__x_x___x____.Remove(id);
                    _x_xxxx_xx____x_xx_x_x_x.Remove(id);
                }

                // The new state is copied to every entry of tags that carries the same object Id.
                // Entries without an object are skipped, even when id is the special one.
                foreach (_______xxxxxxxxxx__xxxxx._xx___x_xx_xx_xx_xx____ item in tags)
                    if (item._xxx_xxxx__xxxx_x_xx__x_ != null && item._xxx_xxxx__xxxx_x_xx__x_.Id == id)
                        item.__x_x__x_x_xxxx_xxxx__x(tag.______x__xxx_xx_x__x_xxx);


                // The flag is set on every change, but _xx_xx_x__x__xxx___x__x runs only when
                // apply is true.
                UpdateTagLabel();
                _xx_xx_xxxx___xx____xxx_ = true;
                if (apply)
                    _xx_xx_x__x__xxx___x__x(null, null);
            });


            Rectangle rect = _xx_x_xxxxx_x_x_xx_xx_x_._x__x___x_xx___xxx(___xxxx__xx___xx_x_);
            _xx__xx_xx__xx_x_____x_.__x_x_xx__x__x_xx(rect, ((Widget)___xxxx__xx___xx_x_).ParentWindow.Screen);
        }

        private void UpdateTagLabel()
        {
            // With both lists empty, the label is GetText's result.
            if (_xx__xx__xx__x_x___x____.Count == 0 && _x_xxxx_xx____x_xx_x_x_x.Count == 0)
            {
                ___xxxx__xx___xx_x_.Label = _x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("_qkM[D\u0019\u007F) ", "ñ#\u001DÚ\u001F36&\u0086öÕQKRä"), 0, false);
                return;
            }

            string s = "";
            bool truncated = false;
            // First-list titles are added one at a time. After each addition the label is set and
            // measured against ____x_xx_x____x_x_x_, and the loop stops at the first overflow.
            foreach (Guid id in _xx__xx__xx__x_x___x____)
            {
                _xxx_x__x_x_x_____xx__x thought = _xx_xx__x___xxxx_x__x._xx__x_xxxxx___x_x_x(id).Thought;
                string th = thought != null ? thought.__x_x_xxx___x_x___x__x__ : _x_x_xx___xxx_x_x_x___.GetText(_xxx_x_xxx___x_x_x_x___x("e[5#!.O=\u0001\u0002\u001Cãì÷ý", @"_x__xx_x_x_xxxx_xx_____"), 0, false);

                if (string.IsNullOrEmpty(s))
                    s += th;
                else
                    s += $"{_xxx_x_xxx___x_x_x_x___x("\u0097â", @"_x_x377b597059a8d42")}{th}";

                // Setting WidthRequest to -1 removes any explicit width, so the preferred size
                // measures the text just set.
                ___xxxx__xx___xx_x_.WidthRequest = -1;
                ___xxxx__xx___xx_x_.Label = s;


                if (___xxxx__xx___xx_x_.Surface.GetPreferredSize(false).Width > ____x_xx_x____x_x_x_)
                {
                    truncated = true;
                    break;
                }
            }
            // Second-list titles are added only when the first list did not overflow. Each one
            // carries an extra prefix string, placed after the separator when s is not empty.
            if (!truncated)
                foreach (Guid id in _x_xxxx_xx____x_xx_x_x_x)
                {

                    _xxx_x__x_x_x_____xx__x thought = _xx_xx__x___xxxx_x__x._xx__x_xxxxx___x_x_x(id).Thought;

                    if (string.IsNullOrEmpty(s))
                        s += $"{_xxx_x_xxx___x_x_x_x___x("²", "\u0086ÐúMÙpTÜP÷\u0017~")}{thought.__x_x_xxx___x_x___x__x__}";
                    else
                        s += $"{_xxx_x_xxx___x_x_x_x___x(" 3", "µ«>l\u0094-è{Äc") }{_xxx_x_xxx___x_x_x_x___x("Ï", @"_x_xxx_xx_x_xx_xx__x__") }{thought.__x_x_xxx___x_x___x__x__}";

                    ___xxxx__xx___xx_x_.WidthRequest = -1;
                    ___xxxx__xx___xx_x_.Label = s;

                    if (___xxxx__xx___xx_x_.Surface.GetPreferredSize(false).Width > ____x_xx_x____x_x_x_)
                    {
                        truncated = true;
                        break;
                    }
                }

            // Only an overflowing label is shortened by TrimToWidth. Otherwise s is already the
            // label and is set again.
            if (truncated)
                ___xxxx__xx___xx_x_.Label = TrimToWidth(s, ____x_xx_x____x_x_x_);
            else
                ___xxxx__xx___xx_x_.Label = s;
        }

        /// <summary>
        /// Finds a prefix of text which, with a closing string appended, fits maxWidth on a fresh
        /// _xx_x____x___xxx____x__x button, so the tag button's own label is not changed while
        /// measuring.
        /// </summary>
        private string TrimToWidth(string text, double maxWidth)
        {
            var len = text.Length - 3;
            var str = $"{text.Substring(0, len)}{_xxx_x_xxx___x_x_x_x___x("ª¥¼", ".£\u0092 Æ']³\u008EÑÊ¯2ÅZ")}";
            Button bt = new _xx_x____x___xxx____x__x();
            bt.Label = str;
            // Diff is the overflow in whole units. It starts from text minus its last 3
            // characters.
            var diff = (int)(bt.Surface.GetPreferredSize(false).Width - maxWidth);
            while (diff > 0)
            {
                // Each pass removes diff/10 + 1 characters and measures again. For example, an
                // overflow of 45 removes 5 characters and an overflow of 3 removes 1, so cuts
                // shrink as the text nears maxWidth.
                len -= diff / 10 + 1;
                str = $"{text.Substring(0, len)}{_xxx_x_xxx___x_x_x_x___x("axs", "\u000F ]Â»/¥L")}";
                bt.Label = str;
                diff = (int)(bt.Surface.GetPreferredSize(false).Width - maxWidth);
            }
            return str;
        }

        /// <summary>
        /// Returns every criterion to its empty state and refreshes the three button labels.
        /// </summary>
        private void OnClearClicked(object sender, EventArgs e)
        {
            _x_x______x___xx________.Clear();
            UpdateTypeLabel();
            _xx__xx__xx__x_x___x____.Clear();
            _x_xxxx_xx____x_xx_x_x_x.Clear();
            UpdateTagLabel();
            // MinValue for both ends makes UpdateDateLabel show its empty-range text.
            _x__xxx___xx___xxx__xx_ = DateTime.MinValue;
            _x_x____x___x__xxx_xx_ = DateTime.MinValue;
            // The time type is reset to the enum's 0 value.
            _x__x_x___xxxxx_x__xx_x_ = 0;
            UpdateDateLabel();
            ___xx_x____xxx___xx_____ = "";
            __x____x_____xxx_x_xx__.Text = "";
            ____xxx__xx_xx__xxxx__xx = "";
            _x_x_x_x_______x__x_xx_.Text = "";
            _xxxx_xxx___xx__x_x___x = "";
            ___xx_x___xxxx_x__x_x___.Text = "";
            __x___xx_x_xxx_xx__x___.Clear();
            ___xxx_x___x_____x____x_ = 0;
            _____x_____xxx_xx_x_._xx___xx_x_xxx____x_xxx(__x__x__xxxxx_x__x_xx_);
            _____x__xxx_____x_x_x = 0;
            ____x__xxx_xx_x__xx_xx__ = false;
            _xx___xxxx_x_xxx__x__x__ = null;
            // Unlike the popup handlers, which set this flag to true, clearing sets it to false
            // before the same call.
            _xx_xx_xxxx___xx____xxx_ = false;
            _xx_xx_x__x__xxx___x__x(null, null);
        }
    }
}
