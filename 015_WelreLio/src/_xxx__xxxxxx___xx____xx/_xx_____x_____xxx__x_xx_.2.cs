/*
 * Handles the date, type and tag buttons of a panel of selection criteria, and keeps each button's
 * caption in step with the values it holds. Each click handler opens its popup only when no
 * earlier popup is still flagged, subscribes to the popup's events, and writes the chosen values
 * into fields shared across the partial class. After each change it refreshes the caption, sets a
 * shared change flag and calls the same apply handler with null arguments. The caption builders
 * resolve ids through one lookup object and shorten text that would not fit. The clear handler
 * resets every field and caption, then calls the apply handler once.
 */
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_xxx__xx_xxx___;
using System.Linq;
using Xwt;
using WelreLio._x_xxx__xx_xxx___._call;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using System;
using System.Collections.Generic;
using Ixlerio.Tools.Xwt;
using Xwt.Drawing;
using WelreLio._x_x_xxx__xxxxxx_x_x_xx._x____x__x__x_xx_x____x;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public partial class _xx_____x_____xxx__x_xx_ : VBox
    {
        void OnDateButtonClicked(object sender, System.EventArgs e)
        {
            // If the previous popup exists and its boolean property is still true, the click is
            // ignored, so repeated clicks do not stack popups. Otherwise a new popup is built from
            // the current start, end and kind.
            if (_x_xx__x_x_xx_xx_x__xxx != null && _x_xx__x_x_xx_xx_x__xxx._____x__xx_xxx_x___x_xx_)
                return;
            _x_xx__x_x_xx_xx_x__xxx = new _xxxx_x_x__xxxx_x__xxxxx (this, _xxx_xx_x_xx_xx_x_____, __xx___xxx__xx_xx_x___xx, ___xxxx_x___xx__xx_x_xxx, __x_xx_____x_xxx____x_x_);
            _x_xx__x_x_xx_xx_x__xxx.___x_x_xx_x_xx_xx__x___x += (start, end, dateKind) => {
                __xx___xxx__xx_xx_x___xx = start.Date;
                // The end becomes an exclusive midnight bound. An end already at 00:00 is kept,
                // while an end at 14:30 becomes the following day's 00:00, so that whole day is
                // covered.
                ___xxxx_x___xx__xx_x_xxx = end.Date == end ? end : (end + System.TimeSpan.FromDays(1)).Date;
                __x_xx_____x_xxx____x_x_ = dateKind;
                UpdateDateLabel();
                // The flag is set before the apply handler runs, matching the type and tag
                // handlers.
                ___x___xx_xx_xx__xx_xx__ = true;
                _xx__xxxxxxxxxx___x_x___(null, null);
            };
            // The popup is anchored at a point derived from the date button and shown on that
            // button's window screen, so the button must already sit in a window or ParentWindow
            // is null.
            var anchor = _x___xx__x___xx_xx__._x_______xxxx_xx___xx__x(_xxx_xx_x_xx_xx_x_____);
            _x_xx__x_x_xx_xx_x__xxx.___xxx__x_x_x___xx_x_xx_(anchor, _xxx_xx_x_xx_xx_x_____.ParentWindow.Screen);
        }

        void UpdateDateLabel()
        {
            // Both bounds at MinValue mean no range is chosen, which is exactly the state
            // OnClearClicked leaves behind.
            if (__xx___xxx__xx_xx_x___xx.Equals(System.DateTime.MinValue) && ___xxxx_x___xx__xx_x_xxx.Equals(System.DateTime.MinValue))
            {
                _xxx_xx_x_xx_xx_x_____.Label = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("¥\u009Bvbfo\u000Ch\\[", "ï\u0098(G\u00862¦"), 0, false);
            }
            else
            {
                string prefix = "";
                // A kind with no matching case leaves the prefix empty, so only the two dates and
                // the separator are shown.
                switch (__x_xx_____x_xxx____x_x_)
                {
                    case _xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_.__xxx__x_xx_x_xx_x____x__:
                        prefix = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("", "\u007Fª>5Ø"), 0, false) + ___x___x_xxx____x_x__x("·´", "\u0016$åmnç\u0016L9C");
                        break;
                    case _xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_._xx_x___x_xxxx_x___xx__x:
                        prefix = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("", "T_Â²Ñ"), 0, false) + ___x___x_xxx____x_x__x("G¤", "p_û±À¢Ôä");
                        break;
                    case _xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_.__x___xxx__xxx_xxx__x:
                        prefix = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("ÔèäôÐÝ\u009EòÈ\u00A0¢§", ""), 0, false) + ___x___x_xxx____x_x__x("·´", "±L=R¥ó#");
                        break;
                }
                // The stored end is shown as it is, so an end that was moved to the next midnight
                // displays as the following day.
                _xxx_xx_x_xx_xx_x_____.Label = prefix + __xx___xxx__xx_xx_x___xx.ToShortDateString() + ___x___x_xxx____x_x__x("", "K\r3\u0018\u0016ýW}6") + ___xxxx_x___xx__xx_x_xxx.ToShortDateString();
            }
        }

        void OnTypeButtonClicked(object sender, System.EventArgs e)
        {
            // This uses the same guard as the date button: an existing popup whose flag is still
            // true absorbs the click.
            if (_xx__x_xx______x__x_xxx != null && _xx__x_xx______x__x_xxx._____x__xx_xxx_x___x_xx_)
                return;
            _xx__x_xx______x__x_xxx = new __xx__x___x_xx_x_xx_xxxx (this, __x____xxxxx__xx_x___);
            _xx__x_xx______x__x_xxx.Shown += (popup, args) => {
                // Each time the popup appears, the list is pruned so that only the special
                // constant id and ids whose lookup still yields a non-null Thought remain. Entries
                // whose target has gone away are dropped before the caption is rebuilt.
                __x____xxxxx__xx_x___ = __x____xxxxx__xx_x___.Where(id =>
                    id == WelreLio._x_xxx__xx_xxx___.___xx_x_x_x_x_xxxxxx__x_._xx___x__xx__x_____x__x || _x__x_xxx_xxx_x__xx__x.____x_x_xxxxxx____xx_(id).Thought != null
                ).ToList();
                UpdateTypeLabel();
            };
            // A selection adds or removes the id. Adding an id that is already present creates a
            // duplicate, because the list is not checked first.
            _xx__x_xx______x__x_xxx._x______x_xxx____xx___ += (typeId, node, selected) => {
                if (selected) {
                    __x____xxxxx__xx_x___.Add(typeId);
                } else {
                    __x____xxxxx__xx_x___.Remove(typeId);
                }
                // When a node comes with the event, every id in that node's collection is removed
                // from the list afterwards. This runs after the add, so an id appearing in that
                // collection is removed again.
                if (node != null) {
                    foreach(var sibling in node.__xxx__x_xxxxx____xx_xxx)
                        if (__x____xxxxx__xx_x___.Contains(sibling._x_xxxx__xxxx____x_x.Id))
                            __x____xxxxx__xx_x___.Remove(sibling._x_xxxx__xxxx____x_x.Id);
                }
                UpdateTypeLabel();
                ___x___xx_xx_xx__xx_xx__ = true;
                _xx__xxxxxxxxxx___x_x___(null, null);
            };
            // This event toggles membership of the node's id and does not consult the selected
            // argument.
            _xx__x_xx______x__x_xxx._xxxx___x__x_xxx__xx_x_ += (node, selected) => {
                var linkTypeId = node._x_xxxx__xxxx____x_x.Id;
                if (__x____xxxxx__xx_x___.Contains(linkTypeId)) {
                    __x____xxxxx__xx_x___.Remove(linkTypeId);
                } else {
                    __x____xxxxx__xx_x___.Add(linkTypeId);
                }
                UpdateTypeLabel();
                ___x___xx_xx_xx__xx_xx__ = true;
                _xx__xxxxxxxxxx___x_x___(null, null);
            };
            var anchor = _x___xx__x___xx_xx__._x_______xxxx_xx___xx__x(_xx________xx_xxxxx_____);
            _xx__x_xx______x__x_xxx.___xxx__x_x_x___xx_x_xx_(anchor, _xx________xx_xxxxx_____.ParentWindow.Screen);
        }

        void UpdateTypeLabel()
        {
            // An empty list shows the default caption.
            if (__x____xxxxx__xx_x___.Count == 0)
            {
                _xx________xx_xxxxx_____.Label = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("", ""), 0, false);
            }
            else
            {
                IAttachmentSource source = null;
                string label = "";
                foreach(System.Guid id in __x____xxxxx__xx_x___)
                {
                    // Each id is resolved first as a Thought and then as a Link, and a fixed
                    // fallback text is used when neither exists.
                    source = _x__x_xxx_xxx_x__xx__x.____x_x_xxxxxx____xx_(id).Thought;
                    if (source == null)
                        source = _x__x_xxx_xxx_x__xx__x.____x_xx__x__xx____x_x_x(id, true).Link;
                    string name;
                    if (source == null)
                        name = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("\0\"35\u000F\0@!\u0014ìÿöðëößÛË§»¤¾»\u0096Â¦\u0094vp`rz", ""), 0, false);
                    else
                        name = source._xxx___x_x___x__x_xxxx_x;
                    // Names are joined only while the character count stays below the button's
                    // Width minus 3. Once it reaches that point a suffix is appended and the loop
                    // stops.
                    if (string.IsNullOrEmpty(label))
                        label += name;
                    else if (label.Length < _xx________xx_xxxxx_____.Size.Width - 3)
                        label += ___x___x_xxx____x_x__x("\u0013f", "") + name;
                    else {
                        label += ___x___x_xxx____x_x__x("md\u007F", "");
                        break;
                    }
                }
                // As an example, with a Width of 40 a 50-character label is cut to its first 37
                // characters, and the suffix is added.
                if (label.Length <= _xx________xx_xxxxx_____.Size.Width) {
                    _xx________xx_xxxxx_____.Label = label;
                }
                else {
                    label = label.Remove((int) _xx________xx_xxxxx_____.Size.Width - 3);
                    _xx________xx_xxxxx_____.Label = label + ___x___x_xxx____x_x__x("=4\u000F", "X¸\u0080\u0081Kþ¯");
                }
            }
        }

        void OnTagButtonClicked(object sender, System.EventArgs e)
        {
            // This uses the same guard as the other buttons, so only one tag popup is active at a
            // time.
            if (__xx__x____x__x___xxx___ != null && __xx__x____x__x___xxx___._____x__xx_xxx_x___x_xx_)
                return;
            __xx__x____x__x___xxx___ = new _x__xxx___x_xx_xxx___x (this, _xx__x__x_x_x_xx__xx_x_, __xxxxx_xx_xxx_xxxx__xxx);
            __xx__x____x__x___xxx___.Shown += (popup, args) => {
                // Both tag id lists are pruned the same way when the popup appears, keeping the
                // special constant id and ids that still resolve to a Thought.
                _xx__x__x_x_x_xx__xx_x_ = _xx__x__x_x_x_xx__xx_x_.Where(id =>
                    id == WelreLio._x_xxx__xx_xxx___.___xx_x_x_x_x_xxxxxx__x_._x______x_______x_x_xx || _x__x_xxx_xxx_x__xx__x.____x_x_xxxxxx____xx_(id).Thought != null).ToList();
                __xxxxx_xx_xxx_xxxx__xxx = __xxxxx_xx_xxx_xxxx__xxx.Where(id =>
                    id == WelreLio._x_xxx__xx_xxx___.___xx_x_x_x_x_xxxxxx__x_._x______x_______x_x_xx || _x__x_xxx_xxx_x__xx__x.____x_x_xxxxxx____xx_(id).Thought != null).ToList();
                UpdateTagLabel();
            };
            __xx__x____x__x___xxx___.__xxx_x___xx_xx_xx__x_xx += (tag, tags, apply) => {
                // A tag without an underlying object falls back to the special constant id.
                var tagId = tag._____xxxxx__x__x_xx_xxx_ != null ? tag._____xxxxx__x__x_xx_xxx_.Id : WelreLio._x_xxx__xx_xxx___.___xx_x_x_x_x_xxxxxx__x_._x______x_______x_x_xx;
                // The tag's state moves its id between the two lists. One state puts it only in
                // the first list, the other puts it only in the second, and state 0 removes it
                // from both.
                if (tag._x_xxxxxxxxxxxx_xxxx == _xx_____x_____xxx__x_xx_._x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xxxxx_xxxxx_x_x_x_xxxx_) {
                    _xx__x__x_x_x_xx__xx_x_.Add(tagId);
                    __xxxxx_xx_xxx_xxxx__xxx.Remove(tagId);
                }
                else if (tag._x_xxxxxxxxxxxx_xxxx == _xx_____x_____xxx__x_xx_._x__xx_x__x_x_xx____x__.____xxxx___x_xx____x_._xx____xxxxx__xx__xx___x) {
                    _xx__x__x_x_x_xx__xx_x_.Remove(tagId);
                    __xxxxx_xx_xxx_xxxx__xxx.Add(tagId);
                }
                else if (tag._x_xxxxxxxxxxxx_xxxx == 0) {
                    _xx__x__x_x_x_xx__xx_x_.Remove(tagId);
                    __xxxxx_xx_xxx_xxxx__xxx.Remove(tagId);
                }
                // The new state is copied to every entry in the supplied collection that carries
                // the same id. Entries with a null object are skipped, so the constant id is never
                // propagated.
                foreach (var item in tags) {
                    if (item._____xxxxx__x__x_xx_xxx_ != null && item._____xxxxx__x__x_xx_xxx_.Id == tagId)
                        item._xx__x__xx__x__xx____x(tag._x_xxxxxxxxxxxx_xxxx);
                }
                UpdateTagLabel();
                ___x___xx_xx_xx__xx_xx__ = true;
                // The flag is always set, but the apply handler runs only when the popup asks for
                // it. This lets several edits be batched before one apply.
                if (apply)
                    _xx__xxxxxxxxxx___x_x___(null, null);
            };
            var anchor = _x___xx__x___xx_xx__._x_______xxxx_xx___xx__x(__xxx__x_x_xxxx_x_x____x);
            __xx__x____x__x___xxx___.___xxx__x_x_x___xx_x_xx_(anchor, __xxx__x_x_xxxx_x_x____x.ParentWindow.Screen);
        }

        void UpdateTagLabel()
        {
            // The default caption is shown only when both lists are empty.
            if (_xx__x__x_x_x_xx__xx_x_.Count == 0 && __xxxxx_xx_xxx_xxxx__xxx.Count == 0)
            {
                __xxx__x_x_xxxx_x_x____x.Label = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("¤\u0098ucan\u000FiCZ", "à§±¼\u0010ÓÖ\u0016"), 0, false);
            }
            else
            {
                ___xxxxx_x_xx___xx__xx_ thought = null;
                string label = "";
                bool tooWide = false;
                foreach (var id in _xx__x__x_x_x_xx__xx_x_)
                {
                    // Ids that no longer resolve fall back to a fixed text in this loop.
                    thought = _x__x_xxx_xxx_x__xx__x.____x_x_xxxxxx____xx_(id).Thought;
                    string name;
                    if (thought != null)
                        name = thought._xxx___x_x___x__x_xxxx_x;
                    else
                        name = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("", ""), 0, false);
                    if (string.IsNullOrEmpty(label))
                    {
                        label += name;
                    }
                    else
                    {
                        label += ___x___x_xxx____x_x__x("W¢", "\u0089P0q¶w") + name;
                    }
                    // WidthRequest is reset to -1 before measuring, so the preferred size reflects
                    // the new text rather than an earlier request. The loop stops at the first
                    // name that makes the button wider than the limit.
                    __xxx__x_x_xxxx_x_x____x.WidthRequest = -1;
                    __xxx__x_x_xxxx_x_x____x.Label = label;
                    if (__xxx__x_x_xxxx_x_x____x.Surface.GetPreferredSize(false).Width > _x_x_x__x_x____x___xx_xx)
                    {
                        tooWide = true;
                        break;
                    }
                }
                // The second list is appended only while the first list still fits.
                if (!tooWide)
                {
                    foreach (var id in __xxxxx_xx_xxx_xxxx__xxx)
                    {
                        thought = _x__x_xxx_xxx_x__xx__x.____x_x_xxxxxx____xx_(id).Thought;
                        if (string.IsNullOrEmpty(label))
                        {
                            // Each name from the second list is prefixed with a marker string,
                            // which sets it apart from names in the first list.
                            label += ___x___x_xxx____x_x__x("ð", "") + thought._xxx___x_x___x__x_xxxx_x;
                        }
                        else
                        {
                            label += ___x___x_xxx____x_x__x("R¥", "P³Ó¦·ý=N") + ___x___x_xxx____x_x__x("°", "") + thought._xxx___x_x___x__x_xxxx_x;
                        }
                        __xxx__x_x_xxxx_x_x____x.WidthRequest = -1;
                        __xxx__x_x_xxxx_x_x____x.Label = label;
                        if (__xxx__x_x_xxxx_x_x____x.Surface.GetPreferredSize(false).Width > _x_x_x__x_x____x___xx_xx)
                        {
                            tooWide = true;
                            break;
                        }
                    }
                }
                // Text that grew too wide is shortened by measurement. Text that fits is assigned
                // unchanged.
                if (tooWide)
                {
                    __xxx__x_x_xxxx_x_x____x.Label = TruncateToWidth(label, _x_x_x__x_x____x___xx_xx);
                }
                else
                {
                    __xxx__x_x_xxxx_x_x____x.Label = label;
                }
            }
        }

        /// <summary>
        /// The source must have at least three characters, otherwise the first Substring call
        /// throws.
        /// </summary>
        string TruncateToWidth(string source, double maxWidth)
        {
            // The first attempt drops the last three characters and appends a suffix.
            var index = source.Length - 3;
            var text = source.Substring(0, index) + ___x___x_xxx____x_x__x("#:5", "");
            // A separate button is used only to measure the candidate text, so the visible button
            // does not flicker while lengths are tried.
            var measureButton = new _x_x___x__xx___xx___x__x ();
            measureButton.Label = text;
            int width = (int)(measureButton.Surface.GetPreferredSize(false).Width - maxWidth);
            while (width > 0)
            {
                // Each round removes overshoot/10 + 1 characters, so the text always shrinks by at
                // least one. An overshoot of 25 pixels removes 3 characters.
                index = index - width / 10 - 1;
                text = source.Substring(0, index) + ___x___x_xxx____x_x__x("g~y", "");
                measureButton.Label = text;
                width = (int)(measureButton.Surface.GetPreferredSize(false).Width - maxWidth);
            }
            // The loop ends as soon as the measured width is at or below maxWidth, so the first
            // text that fits is returned.
            return text;
        }

        /// <summary>
        /// The type list, both tag lists and the date fields are cleared before their captions are
        /// rebuilt, so each caption falls back to its default text.
        /// </summary>
        void OnClearClicked(object sender, System.EventArgs e)
        {
            __x____xxxxx__xx_x___.Clear();
            UpdateTypeLabel();

            _xx__x__x_x_x_xx__xx_x_.Clear();
            __xxxxx_xx_xxx_xxxx__xxx.Clear();
            UpdateTagLabel();

            // Setting both bounds to MinValue is what UpdateDateLabel recognises as no range.
            __xx___xxx__xx_xx_x___xx = System.DateTime.MinValue;
            ___xxxx_x___xx__xx_x_xxx = System.DateTime.MinValue;
            __x_xx_____x_xxx____x_x_ = default(_xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_);
            UpdateDateLabel();

            __x__xxxxx_xx_xxxx_xxx_ = "";
            __x_xxx_x__xx_xx___x_x.Text = "";

            _x_x_x___________x_x__xx = "";
            __x_x_xx___xxxx__x___x__.Text = "";

            _xx__xxxx_xx_xxxx_xxxx_x = "";
            _xxxxx_xxxx_____x_xx_x_x.Text = "";

            __x__xxxx_x_x_xxxx_____.Clear();
            _xxxx__x_xxxx__x__x_xxxx = 0;
            // The collection is cleared and the counter zeroed before this call, which then runs
            // on the reset state.
            __x__x___x_xx_x__xxx__x_.__xxx_x_x_xxxx_x_x__(_x_x_x_xx__x_xx___x___xx);

            _x______x____xxx_x_x_x__ = 0;

            __x_xxxxx_xx_x_x__xx___x = false;
            ___x_x___xx_x_x__x____x = null;
            // Unlike the popup handlers, the change flag is reset to false before the final apply
            // call.
            ___x___xx_xx_xx__xx_xx__ = false;
            _xx__xxxxxxxxxx___x_x___(null, null);
        }
    }
}
