/*
 * Drives the date, type and tag filter controls of this VBox and keeps their button labels in step
 * with the chosen filter values. Each open handler reuses a popup that is still flagged by
 * ____x_x_x__xx__x_xxx_xx_, and otherwise builds a new one from the current fields. The new
 * popup's events write the choice back into those fields, rebuild the matching label, set
 * _x_x_x___xxxxxx_x_x_xxx_ and call _x_x_______x___xxx__x_xx. The label builders join display
 * names and cut the text with a trailing suffix once it no longer fits the control. The reset
 * handler clears every filter field and then calls _x_x_______x___xxx__x_xx once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._xx_x_____x___x;
using WelreLio._x__x_____x____x__x____.Desktop;
using Xwt;

namespace WelreLio
{
    namespace _xxxx__x_xxx_x_x_x___x__
    {
        public partial class ___xx___x__x__x_xxxxx__x : VBox
        {
            #region Private Methods
            
            /// <summary>
            /// Opens the date-range popup under __xx__x_x_x__x__x___xx_x, seeded with the current
            /// start, end and range type, so the popup starts from the existing selection.
            /// </summary>
            private void _xxxxxxx_x__x_x__x___x (object sender, EventArgs e)
            {
                // A popup that exists and still has ____x_x_x__xx__x_xxx_xx_ set is left as it is,
                // so a second click does not stack another popup.
                if (_x___xxx_xx_xxx_xx_xxxxx != null && _x___xxx_xx_xxx_xx_xxxxx.____x_x_x__xx__x_xxx_xx_) return;
                
                _x___xxx_xx_xxx_xx_xxxxx = new _x__xxxxxxxxx__x_x___(this, __xx__x_x_x__x__x___xx_x, ____x_xxxx__x_xx__x__x_x, __x__x_xx_xxxx_xxx___xxx, _____x_x_x__x_xx__xxxx);
                // The handler only runs when the popup reports a chosen range, so the fields keep
                // their old values until that happens.
                _x___xxx_xx_xxx_xx_xxxxx._x_xx_x_x____xxx_xx__xx += (System.DateTime start, System.DateTime end, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx rangeType) =>
                {
                    ____x_xxxx__x_xx__x__x_x      = start.Date;
                    // The end is rounded up to the next midnight unless it already falls on one:
                    // an end at 14:30 becomes 00:00 of the following day, and an end at exactly
                    // 00:00 stays unchanged.
                    __x__x_xx_xxxx_xxx___xxx      = end.Date == end ? end : (end + TimeSpan.FromDays(1)).Date;
                    _____x_x_x__x_xx__xxxx        = rangeType;

                    // The label is rebuilt before the flag and the callback, so code reacting to
                    // the callback already sees the new text.
                    ___x___xxx_xx__x_xx();
                    _x_x_x___xxxxxx_x_x_xxx_ = true;
                    _x_x_______x___xxx__x_xx (null, null);
                };
                // The popup is placed from the on-screen bounds of the button, on the screen of
                // the button's parent window.
                Rectangle bounds = _x_____xxx__x_x__xxx_xx_.__xxx__xxx_x_x___xxxx (__xx__x_x_x__x__x___xx_x);
                _x___xxx_xx_xxx_xx_xxxxx.____xx___x___x__xxxxx_x_ (bounds, __xx__x_x_x__x__x___xx_x.ParentWindow.Screen);
            }

            /// <summary>
            /// Sets the date button's label from the start, end and range type fields.
            /// </summary>
            private void ___x___xxx_xx__x_xx()
            {
                // Both dates at DateTime.MinValue means no range is set. The reset handler stores
                // exactly this pair, and the label then shows a fixed GetText string.
                if (____x_xxxx__x_xx__x__x_x.Equals (DateTime.MinValue) && __x__x_xx_xxxx_xxx___xxx.Equals (DateTime.MinValue))
                {
                    __xx__x_x_x__x__x___xx_x.Label = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (__x____x_xxx___x__xxx__ ("", "gNì,¨r³"), 0, false);
                    return;
                }

                string prefix = "";
                // Only Yesterday, LastWeek and Period get a prefix. Any other range type,
                // Undefined included, shows just the two dates.
                switch (_____x_x_x__x_xx__xxxx)
                {
                    case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Yesterday:
                        prefix = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (__x____x_xxx___x__xxx__ ("Óÿýà\0üÛíñÌº«ºµÑØÙ", "â\0ì\0É\0¡\0ñ¯_ÂñÃÎÐì"), 0, false) + __x____x_xxx___x__xxx__ ("½®", "µ");
                        break;
                    case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.LastWeek:
                        prefix = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (__x____x_xxx___x__xxx__ ("ÜðìÌØÅ\u0096ü´¨µ¯\u0087\u008D", "è;pù\u008EhÁ"), 0, false) + __x____x_xxx___x__xxx__ ("\u0085æ", "«f»|è¼x¤½Éació\u00166·<ø\u001F");
                        break;
                    case WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Period:
                        prefix = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (__x____x_xxx___x__xxx__ ("\u0080â²Äåº¬ÀÙ¯\u0004úê²(\u0088±½¥=S:åh", "©¸\u0083Ì¨\u008FC"), 0, false) + __x____x_xxx___x__xxx__ ("îû", "{Cç.-");
                        break;
                }
                // Both dates use ToShortDateString, so the format follows the current culture. The
                // end shown is the rounded-up value stored by the popup handler.
                __xx__x_x_x__x__x___xx_x.Label = prefix + ____x_xxxx__x_xx__x__x_x.ToShortDateString() + __x____x_xxx___x__xxx__ ("\u009Cîê", "R\u00A0\u0080IõÉ\u00A0Çõüiº\u0084=Ü") + __x__x_xx_xxxx_xxx___xxx.ToShortDateString();
            }

            /// <summary>
            /// Opens the type popup under ____x_x_x_xx_xx____x__x_ and wires its thought-type and
            /// link-type selection events into the __x_x_____xxxxx_____xxx id list.
            /// </summary>
            private void _x___x_x___x____x_x_x__ (object sender, EventArgs e)
            {
                if (__x_xx_x__xxxx__x_x_xx_ != null && __x_xx_x__xxxx__x_x_xx_.____x_x_x__xx__x_xxx_xx_) return;

                __x_xx_x__xxxx__x_x_xx_ = new _x__xx__x___x___x_x_x_ (this, __x_x_____xxxxx_____xxx);
                __x_xx_x__xxxx__x_x_xx_.Shown += (object shownSender, EventArgs shownArgs) =>
                {
                    // When the popup shows, ids whose thought FindThought can no longer resolve
                    // are dropped, except the constant ___xx_xxx__xxx_x_x_xxx_x, which is always
                    // kept. The label is then rebuilt from what remains.
                    __x_x_____xxxxx_____xxx = __x_x_____xxxxx_____xxx.Where (id => id == WelreLio._____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_.___xx_xxx__xxx_x_x_xxx_x || ___x_xx_xx__x___xx_.FindThought (id).Thought != null).ToList();

                    _x_x__xx___xxxx____x_x_x();
                };
                // Selecting adds the type id and deselecting removes it. In both cases the ids of
                // the node's direct children are then removed from the list.
                __x_xx_x__xxxx__x_x_xx_._x_xxx____xxxx_x__xxx__x += (System.Guid typeId, WelreLio._____x__x__x_xx___x_x_._xx__xxx_xxx_xxxxx___x_x < WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ > typeNode, System.Boolean selected) =>
                {
                    if (selected) __x_x_____xxxxx_____xxx.Add (typeId);
                    else
                        __x_x_____xxxxx_____xxx.Remove (typeId);

                    // typeNode may be null, and then no child ids are touched.
                    if (typeNode != null)
                        foreach (WelreLio._____x__x__x_xx___x_x_._xx__xxx_xxx_xxxxx___x_x < WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ > child in typeNode.__x_xxxx___x_xxx__x__xx)
                            if (__x_x_____xxxxx_____xxx.Contains (child.__xxx___xxxxx_x_xx_x_x.Id))
                                __x_x_____xxxxx_____xxx.Remove (child.__xxx___xxxxx_x_xx_x_x.Id);
                    _x_x__xx___xxxx____x_x_x();
                    _x_x_x___xxxxxx_x_x_xxx_ = true;
                    _x_x_______x___xxx__x_xx (null, null);
                };
                // Link-type clicks ignore the selected argument and toggle membership: an id
                // already in the list is removed, any other id is added.
                __x_xx_x__xxxx__x_x_xx_.__xx_x__xxxx__x__xx_____ +=
                (
                    WelreLio._____x__x__x_xx___x_x_._xx__xxx_xxx_xxxxx___x_x < WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink > typeNode,
                    System.Boolean selected
                ) =>
                {
                    Guid linkTypeId = typeNode.__xxx___xxxxx_x_xx_x_x.Id;

                    if (__x_x_____xxxxx_____xxx.Contains (linkTypeId)) __x_x_____xxxxx_____xxx.Remove (linkTypeId);
                    else
                        __x_x_____xxxxx_____xxx.Add (linkTypeId);

                    _x_x__xx___xxxx____x_x_x();
                    _x_x_x___xxxxxx_x_x_xxx_ = true;
                    _x_x_______x___xxx__x_xx (null, null);
                };
                // The popup is positioned from the type button's bounds, the same way as the date
                // popup.
                Rectangle bounds = _x_____xxx__x_x__xxx_xx_.__xxx__xxx_x_x___xxxx (____x_x_x_xx_xx____x__x_);
                __x_xx_x__xxxx__x_x_xx_.____xx___x___x__xxxxx_x_ (bounds, ____x_x_x_xx_xx____x__x_.ParentWindow.Screen);
            }

            /// <summary>
            /// Builds the type button's label from the names of the selected ids.
            /// </summary>
            private void _x_x__xx___xxxx____x_x_x()
            {
                if (__x_x_____xxxxx_____xxx.Count == 0)
                {
                    ____x_x_x_xx_xx____x__x_.Label = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (__x____x_xxx___x__xxx__ ("ÈÛÏËÌÐÏËÇ", "¯²¿±½µ¼µ¸"), 0, false);
                    return;
                }
                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.IAttachmentSource source;
                string names = "";
                // Each id is looked up first as a thought and then as a link, and the GetText
                // fallback name is used only when both lookups return null.
                foreach (Guid typeId in __x_x_____xxxxx_____xxx)
                {
                    source = ___x_xx_xx__x___xx_.FindThought (typeId).Thought;
                    if (source == null) source = ___x_xx_xx__x___xx_._x_x_x_xx_xx_xx_xx__ (typeId).Link;

                    string name = source == null ? WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (__x____x_xxx___x__xxx__ ("ÁÀÁÅÍÅ", "°¯°´¼´¿"), 0, false) : source._xx__xxxxxx__x______xx;

                    // Names are joined with a separator while the text is shorter than the
                    // button's Size.Width minus 3. This compares a character count with the width
                    // value. Once the limit is reached, a suffix is appended and the loop stops.
                    if (string.IsNullOrEmpty (names)) names += name;
                    else if (names.Length < ____x_x_x_xx_xx____x__x_.Size.Width - 3) names = names + __x____x_xxx___x__xxx__ ("\u0086\u0091", "eªm-²") + name;
                    else
                    {
                        names += __x____x_xxx___x__xxx__ ("ÎÉÀ", "©ïãcrDÄ");
                        break;
                    }
                }
                // Text within Size.Width characters is used as it is. Longer text is cut to Width
                // minus 3 characters plus a suffix: with a width of 50 and 60 characters, 47
                // characters are kept.
                if (names.Length <= ____x_x_x_xx_xx____x__x_.Size.Width)
                {
                    ____x_x_x_xx_xx____x__x_.Label = names;
                    return;
                }
                names = names.Remove ((int) ____x_x_x_xx_xx____x__x_.Size.Width - 3);
                ____x_x_x_xx_xx____x__x_.Label = names + __x____x_xxx___x__xxx__ ("×/&", "\u0002h¨g");
            }

            /// <summary>
            /// Opens the tag popup under _x_x___xx____x__x_x_x_xx, passing the included list
            /// _x___x_x_x_x__x__x__xx_x and the excluded list _xx__x____xxx__x_x___x__.
            /// </summary>
            private void ____xxx_xxxxxx_x_xx__x_ (object sender, EventArgs e)
            {
                if (_xx_xx_x_xx_xxxx_xxx___x != null && _xx_xx_x_xx_xxxx_xxx___x.____x_x_x__xx__x_xxx_xx_) return;

                _xx_xx_x_xx_xxxx_xxx___x = new __xx___xx___x_xx_x_xx_x_(this, _x___x_x_x_x__x__x__xx_x, _xx__x____xxx__x_x___x__);
                _xx_xx_x_xx_xxxx_xxx___x.Shown += (object shownSender, EventArgs shownArgs) =>
                {
                    // Both lists drop ids whose thought no longer resolves, while the constant
                    // __x__x___xx_xxx__xxxx is kept in each.
                    _x___x_x_x_x__x__x__xx_x = _x___x_x_x_x__x__x__xx_x.Where (id => id == WelreLio._____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_.__x__x___xx_xxx__xxxx || ___x_xx_xx__x___xx_.FindThought (id).Thought != null).ToList();
                    _xx__x____xxx__x_x___x__ = _xx__x____xxx__x_x___x__.Where (id => id == WelreLio._____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_.__x__x___xx_xxx__xxxx || ___x_xx_xx__x___xx_.FindThought (id).Thought != null).ToList();

                    _xx___x_xxx___x__xxx_x__();
                };
                // Runs when a tag changes state. tags holds the popup's tag entries, and refresh
                // decides whether the callback is called.
                _xx_xx_x_xx_xxxx_xxx___x.___x_xxxxxx_____xxx_xxx_ +=
                (
                    ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___ tag,
                    System.Collections.Generic.List < ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___ > tags,
                    System.Boolean refresh
                ) =>
                {
                    // A tag without a thought node is tracked under the constant id
                    // __x__x___xx_xxx__xxxx.
                    Guid tagId = tag._xxx__x__xx_x__xx__x__xx != null ? tag._xxx__x__xx_x__xx__x__xx.Id : WelreLio._____x__x__x__xxx_______._x_xxx_x_x__x_xxx__x_.__x__x___xx_xxx__xxxx;
                    // The three states move the id into the included list, into the excluded list,
                    // or out of both. An id is therefore never left in both lists by this handler.
                    if (tag._x__xx_xxx_x_xx__x_x__x_ == ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx.__xxxxxxxxxx_x__x___x)
                    {
                        _x___x_x_x_x__x__x__xx_x.Add (tagId);
                        _xx__x____xxx__x_x___x__.Remove (tagId);
                    }
                    else if (tag._x__xx_xxx_x_xx__x_x__x_ == ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx._xxx__x__x_x_x_xx_x_x_)
                    {
                        _x___x_x_x_x__x__x__xx_x.Remove (tagId);
                        _xx__x____xxx__x_x___x__.Add (tagId);
                    }
                    else if (tag._x__xx_xxx_x_xx__x_x__x_ == ___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___._x_x__x__x___x_xxx_xx.__xxx_x_xxx___x__xxxx___)
                    {
                        _x___x_x_x_x__x__x__xx_x.Remove (tagId);
                        _xx__x____xxx__x_x___x__.Remove (tagId);
                    }

                    // Every other entry with the same thought id gets the same state, so duplicate
                    // tag entries stay in step.
                    foreach (___xx___x__x__x_xxxxx__x._x__xxxx_x_xx__xxxxx___ other in tags)
                        if (other._xxx__x__xx_x__xx__x__xx != null && other._xxx__x__xx_x__xx__x__xx.Id == tagId) other.___x_x_x__xx___xx____x_x (tag._x__xx_xxx_x_xx__x_x__x_);

                    _xx___x_xxx___x__xxx_x__();
                    _x_x_x___xxxxxx_x_x_xxx_ = true;
                    // The label and the flag are always updated, but _x_x_______x___xxx__x_xx is
                    // called only when refresh is true.
                    if (refresh) _x_x_______x___xxx__x_xx (null, null);
                };
                Rectangle bounds = _x_____xxx__x_x__xxx_xx_.__xxx__xxx_x_x___xxxx (_x_x___xx____x__x_x_x_xx);
                _xx_xx_x_xx_xxxx_xxx___x.____xx___x___x__xxxxx_x_ (bounds, _x_x___xx____x__x_x_x_xx.ParentWindow.Screen);
            }

            /// <summary>
            /// Builds the tag button's label: included names first, then excluded names, each
            /// excluded name marked by an extra string.
            /// </summary>
            private void _xx___x_xxx___x__xxx_x__()
            {
                if (_x___x_x_x_x__x__x__xx_x.Count == 0 && _xx__x____xxx__x_x___x__.Count == 0)
                {
                    _x_x___xx____x__x_x_x_xx.Label = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (__x____x_xxx___x__xxx__ ("a_1'=\"s%\u0007\u001E", "åVO§ÚC¨\u008Fïâ@c\u0004"), 0, false);
                    return;
                }
                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought;
                string names = "";
                Boolean overflow = false;
                // After each name the label is set and measured with the button's own preferred
                // width. A width above _xx__xxx__x_xx_xxxx sets overflow and stops adding names.
                foreach (Guid tagId in _x___x_x_x_x__x__x__xx_x)
                {
                    thought = ___x_xx_xx__x___xx_.FindThought (tagId).Thought;

                    string name = thought == null ? WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText (__x____x_xxx___x__xxx__ ("´¹·¿ÁÂÚÃÀÂ", "±µº¼¾±â®¿½¿"), 0, false) : thought._xx__xxxxxx__x______xx;
                    if (string.IsNullOrEmpty (names)) names += name;
                    else
                        names = names + __x____x_xxx___x__xxx__ ("IL", "Á F=V\u0013\u007F@") + name;

                    // WidthRequest -1 clears any fixed width, so the preferred size reflects the
                    // new text.
                    _x_x___xx____x__x_x_x_xx.WidthRequest = -1;
                    _x_x___xx____x__x_x_x_xx.Label        = names;
                    if (_x_x___xx____x__x_x_x_xx.Surface.GetPreferredSize (false).Width >
                        _xx__xxx__x_xx_xxxx)
                    {
                        overflow = true;
                        break;
                    }
                }

                // Excluded names are added only if the included names still fit. The first entry
                // gets just the marker, while later ones get a separator and the marker.
                if (!overflow)
                    foreach (Guid excludedId in _xx__x____xxx__x_x___x__)
                    {
                        thought = ___x_xx_xx__x___xx_.FindThought (excludedId).Thought;

                        if (string.IsNullOrEmpty (names))
                            names = names + __x____x_xxx___x__xxx__ ("\u0088", "ñ+~\n¡\u009FI,îþ².") + thought._xx__xxxxxx__x______xx;
                        else
                            names = names + __x____x_xxx___x__xxx__ ("\u008C\u0087", "óî¡\u001CY\u001A") + __x____x_xxx___x__xxx__ ("b", "¸ÃÝØ") + thought._xx__xxxxxx__x______xx;
                        _x_x___xx____x__x_x_x_xx.WidthRequest = -1;
                        _x_x___xx____x__x_x_x_xx.Label        = names;
                        if (_x_x___xx____x__x_x_x_xx.Surface.GetPreferredSize (false).Width >
                            _xx__xxx__x_xx_xxxx)
                        {
                            overflow = true;
                            break;
                        }
                    }

                // On overflow the text is shortened by measuring instead of by character count.
                if (overflow)
                {
                    _x_x___xx____x__x_x_x_xx.Label = __x__x__xx_xx_xxxx____xx (names, _xx__xxx__x_xx_xxxx);
                    return;
                }
                _x_x___xx____x__x_x_x_xx.Label = names;
            }

            /// <summary>
            /// Shortens text until it plus a suffix fits maxWidth, measured through the preferred
            /// width of a separate button that is never shown.
            /// </summary>
            private String __x__x__xx_xx_xxxx____xx (String text, Double maxWidth)
            {
                // The first attempt drops the last three characters and appends the suffix.
                Int32    length = text.Length - 3;
                String truncated = text.Substring (0, length) + __x____x_xxx___x__xxx__ ("¥¼·", "Íá1çBs");
                Button   measureButton = new _xxx___x__xx_xx_xxxxx_xx ();
                measureButton.Label = truncated;
                // excess is the measured width minus maxWidth, truncated to an integer. The loop
                // stops as soon as it is zero or below.
                Int32 excess = (Int32) (measureButton.Surface.GetPreferredSize (false).Width - maxWidth);
                while (excess > 0)
                {
                    // Each pass removes excess / 10 + 1 characters, so at least one goes each
                    // time: an excess of 45 removes 5 characters.
                    length = length - excess / 10 - 1;
                    truncated = text.Substring (0, length) + __x____x_xxx___x__xxx__ ("I@[", "Ç¾ppY\u0004?|ûw");
                    measureButton.Label = truncated;
                    excess = (Int32) (measureButton.Surface.GetPreferredSize (false).Width - maxWidth);
                }
                return truncated;
            }

            /// <summary>
            /// Resets every filter to its empty state. The type and tag lists are cleared, and
            /// their labels are rebuilt at once so they show their default text.
            /// </summary>
            private void _xx_xx____x__x__xxx_x_x (object sender, EventArgs e)
            {
                __x_x_____xxxxx_____xxx.Clear();
                _x_x__xx___xxxx____x_x_x();
                _x___x_x_x_x__x__x__xx_x.Clear();
                _xx__x____xxx__x_x___x__.Clear();
                _xx___x_xxx___x__xxx_x__();
                ____x_xxxx__x_xx__x__x_x      = DateTime.MinValue;
                __x__x_xx_xxxx_xxx___xxx      = DateTime.MinValue;
                // The MinValue pair together with Undefined makes the rebuilt date label show its
                // fixed text.
                _____x_x_x__x_xx__xxxx        = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__xx_xxxxx_x__x_x_xxx.Undefined;
                ___x___xxx_xx__x_xx();
                __x_x____xx_xx__x_xx_         = "";
                _____x_x_x__x_x___x_xx__.Text = "";
                __x_x_x__xx_xx_x__x__xx_ = "";
                __xxx______xx_xxx_____xx.Text = "";
                _xxx___x_x__x_x_____xx_  = "";
                _xxx_xx___x_x____xx_xxx_.Text = "";
                _x_xxxx__xxx_xxxxxxx__x.Clear();
                _xxxxxx_x_______x_x_xx_ = 0;
                // Each cleared string field is matched by clearing the Text of its entry, so
                // stored values and displayed text agree.
                TitleBarLayoutHelper._x_xxxx_xx_x___xx_____x (___xx__x__xx__xxxxxxx__);
                ___xx_xxx_xx__x___xx__x_ = 0;
                _x_x_xx___x_xxxxx_xxx__x = false;

                __x___xxx_xx__xx_x___x__ = null;
                // Unlike the popup handlers, reset sets _x_x_x___xxxxxx_x_x_xxx_ to false before
                // calling _x_x_______x___xxx__x_xx.
                _x_x_x___xxxxxx_x_x_xxx_ = false;

                _x_x_______x___xxx__x_xx(null, null);
            }

            #endregion
        }
    }
}
