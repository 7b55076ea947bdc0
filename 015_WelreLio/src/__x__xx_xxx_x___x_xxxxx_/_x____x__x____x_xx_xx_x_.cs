/*
 * Implements the filter controls of a panel: popups that pick a date range, a set of type and link
 * ids, and two lists of tag ids, plus one handler that clears every filter. Each opener builds its
 * popup from the current field values, subscribes to the popup's change events and shows it at the
 * screen bounds of the button that opened it. Each change handler updates the shared fields and
 * rebuilds that button's label. It then sets the same boolean flag to true and calls
 * _x_xxx_x_xx__x_x__xx_xxx with null arguments. The reset handler instead sets that flag to false
 * before making the same call.
 */
using System;
using System.Linq;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public partial class _x____x__x____x_xx_xx_x_ : VBox
    {
        /// <summary>
        /// Opens the date-range popup for _x_xxx_x_xxx_xx_x____xx, seeded with the current start,
        /// end and date kind.
        /// </summary>
        private void _x_x___xx_x_x__xxxx_(object sender, EventArgs e)
        {
            // A popup that still exists and has this flag set is left alone, so a repeated click
            // does not stack a second popup.
            if (____x_x____xx______x__x != null && ____x_x____xx______x__x._x___xxxx___xx____x___)
                return;

            // Otherwise a new popup is created each time from the current field values.
            ____x_x____xx______x__x = new _xx__x____x_x_x____x_x(this, _x_xxx_x_xxx_xx_x____xx, ____x_x___xxxxx_x____x_x, _x__x_xxxx__xxx_xx_x_xx_, __xx___xx_x_xx__x_xx__x_);
            // Fires with the range picked in the popup; the stored range is normalised to whole
            // days before the label is rebuilt.
            ____x_x____xx______x__x.__x_xx_____xx_x_______ += (start, end, dateType) =>
            {
                ____x_x___xxxxx_x____x_x = start.Date;
                // The end is rounded up to the next midnight unless it already is one. For
                // example, 14:30 on a day becomes 00:00 of the following day, while 00:00 is kept
                // as is.
                _x__x_xxxx__xxx_xx_x_xx_ = end.Date == end ? end : (end + TimeSpan.FromDays(1)).Date;
                __xx___xx_x_xx__x_xx__x_ = dateType;
                ____x______xxx____x_x_();
                _____xxx_xxx_xx_xxxxx___ = true;
                _x_xxx_x_xx__x_x__xx_xxx(null, null);
            };
            // The popup is placed over the button's bounds on the screen of the button's parent
            // window.
            Rectangle bounds = __xx____x___xxx__xxx_x_._x____x___x_____x____xx_(_x_xxx_x_xxx_xx_x____xx);
            ____x_x____xx______x__x._x__x_xx_____x_x____x_xx(bounds, _x_xxx_x_xxx_xx_x____xx.ParentWindow.Screen);
        }

        /// <summary>
        /// Rebuilds the date button label from the stored range and date kind.
        /// </summary>
        private void ____x______xxx____x_x_()
        {
            // Both dates equal to DateTime.MinValue is the no-range state, which the reset handler
            // sets. Only then is the fixed localized text shown.
            if (____x_x___xxxxx_x____x_x.Equals(DateTime.MinValue) && _x__x_xxxx__xxx_xx_x_xx_.Equals(DateTime.MinValue))
            {
                _x_xxx_x_xxx_xx_x____xx.Label = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx______xxxxx_xxx_x___("¯`||hU\u0006nZQ", "Ý\u000C\u0004\u00104Û+ãw"), 0, false);
                return;
            }

            string prefix = "";
            // A date kind other than Created, Modified or Activated leaves the prefix empty, so
            // the label is just the two dates.
            switch (__xx___xx_x_xx__x_xx__x_)
            {
                case _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___x_xxxx_x___x_xxxxxx.Created:
                    prefix = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx______xxxxx_xxx_x___("", ""), 0, false) + __xx______xxxxx_xxx_x___("\u0096\u0093", "");
                    break;
                case _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___x_xxxx_x___x_xxxxxx.Modified:
                    prefix = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx______xxxxx_xxx_x___("", "bUýêüDu\u008Dz"), 0, false) + __xx______xxxxx_xxx_x___("E¦", "ÒËP\u0090`²\u008C");
                    break;
                case _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___x_xxxx_x___x_xxxxxx.Activated:
                    prefix = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx______xxxxx_xxx_x___("", ""), 0, false) + __xx______xxxxx_xxx_x___("HY", "à\"M\"æÅM");
                    break;
            }
            // The label has the form prefix, start date, separator, end date, in the current
            // culture's short date format.
            _x_xxx_x_xxx_xx_x____xx.Label = prefix + ____x_x___xxxxx_x____x_x.ToShortDateString() + __xx______xxxxx_xxx_x___("\u000B\u001F\u0019", "") + _x__x_xxxx__xxx_xx_x_xx_.ToShortDateString();
        }

        /// <summary>
        /// Opens the popup that edits the id list ___x____xx___x____x_xx_ for
        /// _xx___xxxx_x__x_xxxx_x_x.
        /// </summary>
        private void _xxx__xxxxxx__x_xx_xxxx_(object sender, EventArgs e)
        {
            if (__xx__x__x__x__xx__xxx_x != null && __xx__x__x__x__xx__xxx_x._x___xxxx___xx____x___)
                return;

            __xx__x__x__x__xx__xxx_x = new _xx____xx_xxxxx_x__x____(this, ___x____xx___x____x_xx_);
            __xx__x__x__x__xx__xxx_x.Shown += (shownSender, shownArgs) =>
            {
                // When the popup is shown, the list is pruned. An id is kept only if it is the
                // fixed id from __xx_x_x_x_xx_____x__xx or the lookup on ___x_xxxx_xx_x__x__xx_xx
                // still returns a Thought for it.
                ___x____xx___x____x_xx_ = ___x____xx___x____x_xx_.Where(id =>
                    id == _xx_xx_x___xxx_x_xx__.__xx_x_x_x_xx_____x__xx._xx_x_x_x_x__x___x__xx_x
                    || ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__x_xxx_x_xxx___x_x_xx_(id).Thought != null).ToList();
                __xxxxx_xx_xxxx_xxx___xx();
            };
            // A type node was ticked or unticked: its id is added to or removed from the list.
            __xx__x__x__x__xx__xxx_x._xx_xxx__xx_x___x___xxx_ += (typeId, typeNode, isSelected) =>
            {
                if (isSelected)
                    ___x____xx___x____x_xx_.Add(typeId);
                else
                    ___x____xx___x____x_xx_.Remove(typeId);

                // Child ids of the changed node are taken out of the list, so a selected parent
                // and its own children are not both listed.
                if (typeNode != null)
                {
                    foreach (var child in typeNode.__xxxxx_xxxxxx_x_xx__xx_)
                    {
                        Guid childId = ((_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x_x_x________x__x____)child._xxx___x_x_xxxxx_x_xx__x).Id;
                        if (___x____xx___x____x_xx_.Contains(childId))
                            ___x____xx___x____x_xx_.Remove(childId);
                    }
                }
                __xxxxx_xx_xxxx_xxx___xx();
                _____xxx_xxx_xx_xxxxx___ = true;
                _x_xxx_x_xx__x_x__xx_xxx(null, null);
            };
            // The isSelected argument is not read here. Membership is toggled instead: an id
            // already in the list is removed, and a missing one is added.
            __xx__x__x__x__xx__xxx_x._x__xxxx_x_x___xxx___xxx += (linkTypeNode, isSelected) =>
            {
                Guid linkTypeId = ((_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x_x_x________x__x____)linkTypeNode._xxx___x_x_xxxxx_x_xx__x).Id;
                if (___x____xx___x____x_xx_.Contains(linkTypeId))
                    ___x____xx___x____x_xx_.Remove(linkTypeId);
                else
                    ___x____xx___x____x_xx_.Add(linkTypeId);
                __xxxxx_xx_xxxx_xxx___xx();
                _____xxx_xxx_xx_xxxxx___ = true;
                _x_xxx_x_xx__x_x__xx_xxx(null, null);
            };
            Rectangle bounds = __xx____x___xxx__xxx_x_._x____x___x_____x____xx_(_xx___xxxx_x__x_xxxx_x_x);
            __xx__x__x__x__xx__xxx_x._x__x_xx_____x_x____x_xx(bounds, _xx___xxxx_x__x_xxxx_x_x.ParentWindow.Screen);
        }

        /// <summary>
        /// Rebuilds the label of _xx___xxxx_x__x_xxxx_x_x from the id list, using the button width
        /// as a limit on the character count.
        /// </summary>
        private void __xxxxx_xx_xxxx_xxx___xx()
        {
            // An empty list shows the fixed localized text instead of names.
            if (___x____xx___x____x_xx_.Count == 0)
            {
                _xx___xxxx_x__x_xxxx_x_x.Label = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx______xxxxx_xxx_x___("öÎÂÖ²³à\u0094°\u008F", ""), 0, false);
                return;
            }

            _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.IAttachmentSource source;
            string label = "";
            foreach (Guid id in ___x____xx___x____x_xx_)
            {
                // Each id is resolved first as a Thought, then as a Link. If neither lookup
                // returns an object, a localized placeholder name is used.
                source = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__x_xxx_x_xxx___x_x_xx_(id).Thought;
                if (source == null)
                    source = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx)._xx_x_xxxxx_xxx_xxxxxxx(id, true).Link;

                string name;
                if (source == null)
                    name = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx______xxxxx_xxx_x___("", "¼\\C¸\u008E{*z"), 0, false);
                else
                    name = source._xxxxxxxx___x__x__xx___;

                if (string.IsNullOrEmpty(label))
                {
                    label += name;
                }
                else if (label.Length < _xx___xxxx_x__x_xxxx_x_x.Size.Width - 3)
                {
                    label = label + __xx______xxxxx_xxx_x___("\u0018\u001B", "½«ßê") + name;
                }
                else
                {
                    label += __xx______xxxxx_xxx_x___("", "Á¥dàáY¬");
                    break;
                }
            }

            // If the label is still longer than the width, it is cut and given a suffix. For
            // example, a width of 100 and a 120-character label keep the first 97 characters plus
            // the suffix.
            if (label.Length <= _xx___xxxx_x__x_xxxx_x_x.Size.Width)
            {
                _xx___xxxx_x__x_xxxx_x_x.Label = label;
                return;
            }
            label = label.Remove((int)_xx___xxxx_x__x_xxxx_x_x.Size.Width - 3);
            _xx___xxxx_x__x_xxxx_x_x.Label = label + __xx______xxxxx_xxx_x___("¯¦¡", "");
        }

        /// <summary>
        /// Opens the tag popup that edits two id lists, _xx_____xxxx__x_x___xx_x and
        /// ___xxx__x_______x___xxx, for _____xx___xx_xx___xxx__.
        /// </summary>
        private void __x_x_xxxxxx__xxxxx__(object sender, EventArgs e)
        {
            if (_____x__xxx__xxx___xx_x_ != null && _____x__xxx__xxx___xx_x_._x___xxxx___xx____x___)
                return;

            _____x__xxx__xxx___xx_x_ = new _xxx__xx___xxxxx_x____xx(this, _xx_____xxxx__x_x___xx_x, ___xxx__x_______x___xxx);
            _____x__xxx__xxx___xx_x_.Shown += (shownSender, shownArgs) =>
            {
                // Both lists are pruned on show by the same rule as the type list. It keeps the
                // fixed id _x__x___xx__x_x_x__x___x and any id that still resolves to a Thought.
                _xx_____xxxx__x_x___xx_x = _xx_____xxxx__x_x___xx_x.Where(id =>
                    id == _xx_xx_x___xxx_x_xx__.__xx_x_x_x_xx_____x__xx._x__x___xx__x_x_x__x___x
                    || ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__x_xxx_x_xxx___x_x_xx_(id).Thought != null).ToList();
                ___xxx__x_______x___xxx = ___xxx__x_______x___xxx.Where(id =>
                    id == _xx_xx_x___xxx_x_xx__.__xx_x_x_x_xx_____x__xx._x__x___xx__x_x_x__x___x
                    || ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__x_xxx_x_xxx___x_x_xx_(id).Thought != null).ToList();
                __xxxx____xx_x__xx_xxxxx();
            };
            _____x__xxx__xxx___xx_x_._____x_xxx__x__x_x_x_xx_ += (tag, allTags, runSearch) =>
            {
                // A tag without an attached object stands for the fixed id, so that id can be
                // placed in a list like any other.
                Guid tagId = tag._xxx___xx_xx_____x__xxxx != null
                    ? ((_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x_x_x________x__x____)tag._xxx___xx_xx_____x__xxxx).Id
                    : _xx_xx_x___xxx_x_xx__.__xx_x_x_x_xx_____x__xx._x__x___xx__x_x_x__x___x;

                // The tag's new state moves its id: one enum value puts it only in the first list,
                // the other only in the second, and 0 removes it from both. Any other value leaves
                // the lists unchanged.
                if (tag._xx__x__xxx_xx_x_x___x_ == _x_x_xx__x__x_x____xxxxx.___x___xx_xxx______x____.__x___x_____xxx__x_xxx__)
                {
                    _xx_____xxxx__x_x___xx_x.Add(tagId);
                    ___xxx__x_______x___xxx.Remove(tagId);
                }
                else if (tag._xx__x__xxx_xx_x_x___x_ == _x_x_xx__x__x_x____xxxxx.___x___xx_xxx______x____.__x_____x___x___xxx___x)
                {
                    _xx_____xxxx__x_x___xx_x.Remove(tagId);
                    ___xxx__x_______x___xxx.Add(tagId);
                }
                else if (tag._xx__x__xxx_xx_x_x___x_ == 0)
                {
                    _xx_____xxxx__x_x___xx_x.Remove(tagId);
                    ___xxx__x_______x___xxx.Remove(tagId);
                }

                // Every tag in allTags with the same id is set to the same state, which keeps
                // duplicate entries of one tag in agreement.
                foreach (_x_x_xx__x__x_x____xxxxx other in allTags)
                {
                    if (other._xxx___xx_xx_____x__xxxx != null && ((_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x_x_x________x__x____)other._xxx___xx_xx_____x__xxxx).Id == tagId)
                        other.___x___x__xxx___x_x_xxx(tag._xx__x__xxx_xx_x_x___x_);
                }
                __xxxx____xx_x__xx_xxxxx();
                _____xxx_xxx_xx_xxxxx___ = true;
                // Unlike the other popups, the follow-up call is made only when the event asks for
                // it through runSearch, but the flag is set either way.
                if (runSearch)
                    _x_xxx_x_xx__x_x__xx_xxx(null, null);
            };
            Rectangle bounds = __xx____x___xxx__xxx_x_._x____x___x_____x____xx_(_____xx___xx_xx___xxx__);
            _____x__xxx__xxx___xx_x_._x__x_xx_____x_x____x_xx(bounds, _____xx___xx_xx___xxx__.ParentWindow.Screen);
        }

        /// <summary>
        /// Rebuilds the tag button label: first-list names, then second-list names, each with its
        /// own separator. The label grows one name at a time until the rendered width would pass
        /// _xx_______xxxxxx__x___x.
        /// </summary>
        private void __xxxx____xx_x__xx_xxxxx()
        {
            // Both lists empty shows the fixed localized text.
            if (_xx_____xxxx__x_x___xx_x.Count == 0 && ___xxx__x_______x___xxx.Count == 0)
            {
                _____xx___xx_xx___xxx__.Label = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx______xxxxx_xxx_x___("", "&\u001C7Õ"), 0, false);
                return;
            }

            _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x thought;
            string label = "";
            bool tooWide = false;
            foreach (Guid id in _xx_____xxxx__x_x___xx_x)
            {
                thought = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__x_xxx_x_xxx___x_x_xx_(id).Thought;
                string name;
                if (thought != null)
                    name = thought._xxxxxxxx___x__x__xx___;
                else
                    name = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx______xxxxx_xxx_x___("", "é\u0086îI\n0"), 0, false);

                if (string.IsNullOrEmpty(label))
                    label += name;
                else
                    label = label + __xx______xxxxx_xxx_x___("GR", "¤ï¿\u0017ÁÞ>") + name;

                // WidthRequest is reset to -1 before each measurement so that an earlier request
                // does not affect the preferred width. The label is then set and measured after
                // every added name.
                _____xx___xx_xx___xxx__.WidthRequest = -1;
                _____xx___xx_xx___xxx__.Label = label;
                if (_____xx___xx_xx___xxx__.Surface.GetPreferredSize(false).Width > _xx_______xxxxxx__x___x)
                {
                    tooWide = true;
                    break;
                }
            }

            // Second-list names are added only if the first list did not already overflow.
            if (!tooWide)
            {
                foreach (Guid id in ___xxx__x_______x___xxx)
                {
                    thought = ((_x____xx_x__x_____x__.__xx__x__xx____x__xx_x)___x_xxxx_xx_x__x__xx_xx).__x_xxx_x_xxx___x_x_xx_(id).Thought;
                    string name;
                    if (thought != null)
                        name = thought._xxxxxxxx___x__x__xx___;
                    else
                        name = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(__xx______xxxxx_xxx_x___("", "é\u0086îI\n0"), 0, false);

                    // Each second-list name gets an extra marker. When it is the first name in the
                    // label, a separate single-string prefix replaces the separator-plus-marker
                    // pair.
                    if (string.IsNullOrEmpty(label))
                        label = label + __xx______xxxxx_xxx_x___("ç", "©r/\u007FÖ") + name;
                    else
                        label = label + __xx______xxxxx_xxx_x___("\u008D\u0088", "!·:\u008E+â\u009D") + __xx______xxxxx_xxx_x___("\u0013", "\u001B\u0094]1ùûÏDR³") + name;

                    _____xx___xx_xx___xxx__.WidthRequest = -1;
                    _____xx___xx_xx___xxx__.Label = label;
                    if (_____xx___xx_xx___xxx__.Surface.GetPreferredSize(false).Width > _xx_______xxxxxx__x___x)
                    {
                        tooWide = true;
                        break;
                    }
                }
            }

            // On overflow, the label as built so far, including the name that overflowed, is
            // shortened to fit by measuring it.
            if (tooWide)
            {
                _____xx___xx_xx___xxx__.Label = __xx_x_x_____xxxxx__xx__(label, _xx_______xxxxxx__x___x);
                return;
            }
            _____xx___xx_xx___xxx__.Label = label;
        }

        /// <summary>
        /// Shortens text until a button showing it, with a suffix appended, is no wider than
        /// maxWidth. The text needs at least three characters, since the first cut removes three.
        /// </summary>
        private string __xx_x_x_____xxxxx__xx__(string text, double maxWidth)
        {
            int length = text.Length - 3;
            string shortened = text.Substring(0, length) + __xx______xxxxx_xxx_x___("0\u000B\u0002", "");
            // A separate button is used only for measuring, so the visible button's label is not
            // changed while the loop searches.
            Button measureButton = new _x__x___xxx__x_xx___xxxx();
            measureButton.Label = shortened;
            int overflow = (int)(measureButton.Surface.GetPreferredSize(false).Width - maxWidth);
            while (overflow > 0)
            {
                // Each pass removes roughly one character per ten units of overflow, plus one. For
                // example, an overflow of 45 removes 5 characters and an overflow of 3 removes 1,
                // so the loop keeps shrinking until nothing overflows.
                length = length - overflow / 10 - 1;
                shortened = text.Substring(0, length) + __xx______xxxxx_xxx_x___("ØÓ+", "");
                measureButton.Label = shortened;
                overflow = (int)(measureButton.Surface.GetPreferredSize(false).Width - maxWidth);
            }
            return shortened;
        }

        /// <summary>
        /// Clears every filter back to its empty state and refreshes each affected label. It then
        /// calls _x_xxx_x_xx__x_x__xx_xxx once with the flag set to false.
        /// </summary>
        private void _x__xx_xx_x__xx__x_xxx_(object sender, EventArgs e)
        {
            ___x____xx___x____x_xx_.Clear();
            __xxxxx_xx_xxxx_xxx___xx();
            _xx_____xxxx__x_x___xx_x.Clear();
            ___xxx__x_______x___xxx.Clear();
            __xxxx____xx_x__xx_xxxxx();
            // Both dates are set to MinValue before the date label is rebuilt, so that rebuild
            // takes the no-range branch and shows the fixed text.
            ____x_x___xxxxx_x____x_x = DateTime.MinValue;
            _x__x_xxxx__xxx_xx_x_xx_ = DateTime.MinValue;
            __xx___xx_x_xx__x_xx__x_ = 0;
            ____x______xxx____x_x_();
            // Each text field is cleared along with the string field stored next to it.
            _x_____xx__x__x_xx_xx_ = "";
            __x____x_x__x_x_xxxx_x_.Text = "";
            _x____xx__x_xx__xx___x_ = "";
            _xx_x____x_x__x_xx_xx___.Text = "";
            _xxxxx_x_xx____x_xxx____ = "";
            __xx_x___x_xxx_xx__xxx.Text = "";
            _x_x___x_____x___xx_xx.Clear();
            _x___x__xx__x___x__x_x_x = 0;
            _____x_x_x_xx_xx____xx_.__x___xxxx_xx___xxxxxxx_(______xxx___xx_x__x___);
            ___xxxxx__xx_xx_xx_____ = 0;
            _x_____x__x__xxxxxxxxx__ = false;
            _xxx_x_xx__xx_xxx__x = null;
            _____xxx_xxx_xx_xxxxx___ = false;
            // This call comes last, after every field has been reset.
            _x_xxx_x_xx__x_x__xx_xxx(null, null);
        }
    }
}
