/*
 * Drives the filter buttons of a search panel: a date range, a set of thought or link attachments,
 * and included and excluded tags. Each click handler opens a picker window seeded with the current
 * filter values and positions it beside its button. It then subscribes to the picker's events,
 * which update the shared filter fields, rebuild that button's label, set a changed flag and rerun
 * the handler that is called with null arguments. The reset handler clears every filter the same
 * way. Text literals pass through a character XOR routine before they are shown or handed to
 * GetText.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xwt;
using WelreLio;
using CalsaVia;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using TimeFrom = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public partial class _xx_x__x_xxxx_x__x___x : VBox
    {
        /// <summary>
        /// Opens the date-range picker. The picker receives the button and the current start, end
        /// and time-source values, so it opens showing the filter already in force.
        /// </summary>
        void _x__xxxxx__xx_xxxx_xxxx(object sender, EventArgs e)
        {
            // A picker that still exists with its boolean flag set is reused, so no second one is
            // built.
            if (_____xx_x_x_____x__x____ != null && _____xx_x_x_____x__x____.__xxx_x__xx__x___x__xx)
                return;

            _____xx_x_x_____x__x____ = new __xxx__xx_xxx__xxxxx (
               this,
               __x_x_xx_xxx_______xx__x,
               _xxx_xxxx__x_x_xxxxx_x,
               _x___x__xx_x__xx_x____,
               _x_x_x_x_xxx___x_x_x_xx_);

            // Runs when the picker reports a chosen range, together with the kind of timestamp to
            // filter on.
            _____xx_x_x_____x__x____.__xx__x____x__x___x___x_ +=
              (DateTime start,
               DateTime end,
               TimeFrom timeFrom) => {

                  // Only the calendar day of the start is kept, so 5 March 14:30 becomes 5 March
                  // 00:00.
                  _xxx_xxxx__x_x_xxxxx_x = start.Date;
                  // An end that is exactly midnight is kept. Any later time moves to the next
                  // midnight, so 5 March 14:30 becomes 6 March 00:00.
                  _x___x__xx_x__xx_x____ = end.Date == end ?
                      end :
                      (end + TimeSpan.FromDays (1)).Date;  // there is an automatic -1 on the end date in search
                  _x_x_x_x_xxx___x_x_x_xx_ = timeFrom;
                  // The label is rebuilt before the changed flag is set and the handler is rerun,
                  // so the button shows the new range before the refresh happens.
                  _xx__xxxx___x_xxxx___ ();
                  __xx____xx_x_xx___x_____ = true;
                  _x_x__xxxxx_x_x__x_xxxx (null, null);
              };

            // calculate position on screen
            var bounds = _xxx_xxxxx____xxxxx___.__xx_xxx__xx_xxx_xxx_xxx (__x_x_xx_xxx_______xx__x);
            // The picker is placed using the button's computed bounds, on the screen of the window
            // that holds the button.
            _____xx_x_x_____x__x____._x___xx__x___xxx_x_xxxx_ (bounds, __x_x_xx_xxx_______xx__x.ParentWindow.Screen);
        }

        /// <summary>
        /// Rebuilds the date button's label from the stored start, end and time source.
        /// </summary>
        void _xx__xxxx___x_xxxx___ ()
        {
            // Both dates at MinValue is the "no range" state that reset writes, and it shows the
            // default text.
            if (_xxx_xxxx__x_x_xxxxx_x.Equals (DateTime.MinValue) && _x___x__xx_x__xx_x____.Equals (DateTime.MinValue))
            {
                __x_x_xx_xxx_______xx__x.Label = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (__xxxxx__xx_____x____x ("i'9?%*K-\u001F\u0016", "\u0088Ywá\u0012ý"), 0, false);
            }
            else
            {
                string prefix = "";
                // A time source not listed here leaves the prefix empty, so only the dates appear.
                switch (_x_x_x_x_xxx___x_x_x_xx_)
                {
                    case TimeFrom.CreationDate: prefix = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (__xxxxx__xx_____x____x ("1\u000F\u0001\u0017\rò£ÙôÆÀÖÞÛ¡", "gC\u000EªÑ\u0004ë¬Ä«:"), 0, false) + __xxxxx__xx_____x____x ("öó", ""); break;
                    case TimeFrom.Creation: prefix = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (__xxxxx__xx_____x____x ("", "rÇìqæZ\u0091s@"), 0, false) + __xxxxx__xx_____x____x ("ÞË", "LídFðâR{æ"); break;
                    case TimeFrom.Modification: prefix = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (__xxxxx__xx_____x____x ("©fz~jk\u0008hB^,=", "lóç³\u0080"), 0, false) + __xxxxx__xx_____x____x ("\u00AD¾", "ê·p\u0084Àª"); break;
                }
                __x_x_xx_xxx_______xx__x.Label = prefix + _xxx_xxxx__x_x_xxxxx_x.ToShortDateString() + __xxxxx__xx_____x____x ("vpD", "º\u0087=ÖÝ\u0084r") + _x___x__xx_x__xx_x____.ToShortDateString ();
            }
        }
        
        /// <summary>
        /// Opens the attachment picker with the current id list, using the same reuse and
        /// positioning pattern as the date picker.
        /// </summary>
        void _x__x__xxxx_xxx_xxxxxxxx(object sender, EventArgs e)
        {
            if (_x__x_____xx_x______xx != null && _x__x_____xx_x______xx.__xxx_x__xx__x___x__xx)
                return;

            _x__x_____xx_x______xx = new ___xx_x_x_x_x_xx_x___x__ (
               this,
               __x_xx_xx__xxxx__x__xxx);

            _x__x_____xx_x______xx.Shown += (object shownSender, EventArgs shownArgs) =>
            {
                // When the picker is shown, the id list is pruned. It keeps the special id and any
                // id whose lookup yields a thought.
                __x_xx_xx__xxxx__x__xxx = __x_xx_xx__xxxx__x__xxx.Where (id =>
                    id == _x_x__xx_xx_xxxx_xxx_xxx.__xxxx_x__xxx__xxxxxxxx ||
                    _xxxxxxx___xxxxx_x_xxx_.__xxxx___xx__xxx___xxx_x (id).Thought != null).ToList ();
                _x_xx__xx__xxxx___xxxx_x ();
            };

            // Runs on each thought toggle and adds or removes that thought's id.
            _x__x_____xx_x______xx.__xx_x___xxx_xxxx_x____x +=
               (Guid thoughtId,
               ___x_xx_x___xx__x__x._x__xxxxx_xxx_x____xxx_<___xxx_x_____xxxxx_xxx_> node,
               bool isSelected) => {
                   if (isSelected)
                       __x_xx_xx__xxxx__x__xxx.Add(thoughtId);
                   else
                       __x_xx_xx__xxxx__x__xxx.Remove (thoughtId);

                   // After a toggle, ids of the node's direct children are taken out of the list.
                   // Deeper descendants are not visited.
                   if (node != null)
                   {
                       foreach (var child in node._x__x__x_x_x_x_x_xx__x__)
                       {
                           if (__x_xx_xx__xxxx__x__xxx.Contains (child._x_x_xx_xxx_x_x_xxxxxxx.Id))
                               __x_xx_xx__xxxx__x__xxx.Remove (child._x_x_xx_xxx_x_x_xxxxxxx.Id);
                       }
                   }
                   _x_xx__xx__xxxx___xxxx_x ();
                   __xx____xx_x_xx___x_____ = true;
                   _x_x__xxxxx_x_x__x_xxxx (null, null);
               };

            // For links, the selection flag is ignored: the id is toggled, removed if present and
            // added otherwise.
            _x__x_____xx_x______xx._x_x_xx_x_____xx________ +=
               (___x_xx_x___xx__x__x._x__xxxxx_xxx_x____xxx_<__x_x__xx_xx___x_xx_x> node,
               bool isSelected) => {
                   Guid linkId = node._x_x_xx_xxx_x_x_xxxxxxx.Id;
                   if (__x_xx_xx__xxxx__x__xxx.Contains (linkId))
                       __x_xx_xx__xxxx__x__xxx.Remove (linkId);
                   else
                       __x_xx_xx__xxxx__x__xxx.Add (linkId);

                   _x_xx__xx__xxxx___xxxx_x ();
                   __xx____xx_x_xx___x_____ = true;
                   _x_x__xxxxx_x_x__x_xxxx (null, null);
               };

            // calculate position on screen
            var bounds = _xxx_xxxxx____xxxxx___.__xx_xxx__xx_xxx_xxx_xxx (_xxxx_x__xxx_xxx_____x__);
            _x__x_____xx_x______xx._x___xx__x___xxx_x_xxxx_ (bounds, _xxxx_x__xxx_xxx_____x__.ParentWindow.Screen);
        }
        
        /// <summary>
        /// Fits the attachment names into the button by character count, measured against the
        /// button's width.
        /// </summary>
        void _x_xx__xx__xxxx___xxxx_x()
        {
            // An empty list shows the default text.
            if (__x_xx_xx__xxxx__x__xxx.Count == 0)
            {
                _xxxx_x__xxx_xxx_____x__.Label = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (__xxxxx__xx_____x____x ("", "ïâº\\\u008Fè\u0095U$Ûû"), 0, false);
            }
            else
            {
                IAttachmentSource source;
                string label = "";

                foreach (Guid id in __x_xx_xx__xxxx__x__xxx)
                {
                    // Each id is resolved first as a thought and then, failing that, as a link.
                    source = _xxxxxxx___xxxxx_x_xxx_.__xxxx___xx__xxx___xxx_x (id).Thought;
                    if (source == null)
                        source = _xxxxxxx___xxxxx_x_xxx_._xxx_x__x__x__x_xx_x__ (id, true).Link;

                    // When neither lookup finds a source, a fixed placeholder text stands in for
                    // the name.
                    string name = source == null ? _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (__xxxxx__xx_____x____x ("", ""), 0, false) : source.__x_xx_x__x_x_xx__x___x;
                    // The first name goes in without a separator. Later names get one while the
                    // label is still shorter than the width minus 3.
                    if (String.IsNullOrEmpty (label))
                        label += name;
                    else
                    
                    if (label.Length < _xxxx_x__xxx_xxx_____x__.Size.Width - 3)
                        label += __xxxxx__xx_____x____x("ÉÌ", "F§á\u0016\u009C") + name;
                    else
                    {
                        // Once the label reaches that limit, a marker suffix is appended and the
                        // remaining ids are skipped.
                        label += __xxxxx__xx_____x____x ("¿¶±", "");
                        break;
                    }
                }

                // If the width is 40, a 38-character label is used as is. A 45-character label is
                // cut to 37 characters and given the suffix.
                if (label.Length <= _xxxx_x__xxx_xxx_____x__.Size.Width)
                    _xxxx_x__xxx_xxx_____x__.Label = label;
                else
                {
                    label = label.Remove ((int)_xxxx_x__xxx_xxx_____x__.Size.Width - 3);
                    _xxxx_x__xxx_xxx_____x__.Label = label + __xxxxx__xx_____x____x ("®©\u00A0", "\\V©$\u0091");
                }
            }
        }

        /// <summary>
        /// Opens the tag picker with the include and exclude id lists, using the same reuse and
        /// positioning pattern.
        /// </summary>
        void _____xx_xxx_xxxxxxx_xx(object sender, EventArgs e)
        {
            if (___x_xx______xxxxx_xx_ != null && ___x_xx______xxxxx_xx_.__xxx_x__xx__x___x__xx)
                return;

            ___x_xx______xxxxx_xx_ = new _x__xx___x___x_xx___x (
               this,
               _xxxxxx_xxx__x___xx__x,
               ______xx_____xx_x__x_xxx);

            ___x_xx______xxxxx_xx_.Shown += (object shownSender, EventArgs shownArgs) =>
            {
                // On show, both lists are pruned to the special id and ids that resolve to a
                // thought.
                _xxxxxx_xxx__x___xx__x = _xxxxxx_xxx__x___xx__x.Where (id =>
                         id == _x_x__xx_xx_xxxx_xxx_xxx._xxxx_x____x_xx__x___xxx ||
                         _xxxxxxx___xxxxx_x_xxx_.__xxxx___xx__xxx___xxx_x (id).Thought != null).ToList ();
                ______xx_____xx_x__x_xxx = ______xx_____xx_x__x_xxx.Where (id =>
                         id == _x_x__xx_xx_xxxx_xxx_xxx._xxxx_x____x_xx__x___xxx ||
                         _xxxxxxx___xxxxx_x_xxx_.__xxxx___xx__xxx___xxx_x (id).Thought != null).ToList ();
                _x_x_xx____x___x__x__xx ();
            };

            // Runs when a tag's state changes. It receives the changed tag, every tag in the
            // picker, and whether to rerun the handler.
            ___x_xx______xxxxx_xx_.__x____x__x__xxxx___ +=
            (_x__xxxxx__x_x___xxxxx_x selectedTag,
              List<_x__xxxxx__x_x___xxxxx_x> allTags,
              bool refresh) => {
                // A tag with no underlying object maps to the special id, which is why pruning
                // keeps that id.
                Guid tagId = selectedTag._xx_x_x_x__xx____xxx__ != null ?
                      selectedTag._xx_x_x_x__xx____xxx__.Id :
                      _x_x__xx_xx_xxxx_xxx_xxx._xxxx_x____x_xx__x___xxx;
                // The first state puts the id on the include list and takes it off the exclude
                // list.
                if (selectedTag.___x__xx_xx_xxxx___ == _x__xxxxx__x_x___xxxxx_x._x_x_xx__x_x__x_____x_x._x___x__xx____x_____x_)
                {
                    _xxxxxx_xxx__x___xx__x.Add (tagId);
                    ______xx_____xx_x__x_xxx.Remove (tagId);
                }
                else if (selectedTag.___x__xx_xx_xxxx___ == _x__xxxxx__x_x___xxxxx_x._x_x_xx__x_x__x_____x_x._x__xxx_x____xxxxxxx__x_)
                {
                    // The second state moves the id the other way, from the include list to the
                    // exclude list.
                    _xxxxxx_xxx__x___xx__x.Remove (tagId);
                    ______xx_____xx_x__x_xxx.Add (tagId);
                }
                else
                
                if (selectedTag.___x__xx_xx_xxxx___ == default (_x__xxxxx__x_x___xxxxx_x._x_x_xx__x_x__x_____x_x))
                {
                    // The default state removes the id from both lists.
                    _xxxxxx_xxx__x___xx__x.Remove (tagId);
                    ______xx_____xx_x__x_xxx.Remove (tagId);
                }

                // Every entry in the picker's tag list with the same id gets the new state, so
                // duplicate entries stay in step.
                foreach (_x__xxxxx__x_x___xxxxx_x tag in allTags)
                {
                    if (tag._xx_x_x_x__xx____xxx__ != null && tag._xx_x_x_x__xx____xxx__.Id == tagId)
                        tag._x_x__xx_xxxxxxxx__x_xxx (selectedTag.___x__xx_xx_xxxx___);
                }

                _x_x_xx____x___x__x__xx ();
                // The changed flag is always set, but the handler is rerun only when the refresh
                // argument is true.
                __xx____xx_x_xx___x_____ = true;
                if (refresh)
                    _x_x__xxxxx_x_x__x_xxxx (null, null);
            };

            // calculate position on screen
            var bounds = _xxx_xxxxx____xxxxx___.__xx_xxx__xx_xxx_xxx_xxx (_x__xx___xxxx__x_x_x_xxx);
            ___x_xx______xxxxx_xx_._x___xx__x___xxx_x_xxxx_ (bounds, _x__xx___xxxx__x_x_x_xxx.ParentWindow.Screen);
        }

        /// <summary>
        /// Builds the tag label by measuring the button's real preferred width, not by counting
        /// characters.
        /// </summary>
        void _x_x_xx____x___x__x__xx ()
        {
            if (_xxxxxx_xxx__x___xx__x.Count == 0 && ______xx_____xx_x__x_xxx.Count == 0)
            {
                _x__xx___xxxx__x_x_x_xxx.Label = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (__xxxxx__xx_____x____x ("", "\u00A0:¹\u00ADYÊ"), 0, false);
            }
            else
            {
                ___xxx_x_____xxxxx_xxx_ thought;
                string label = "";

                bool truncated = false;

                foreach (Guid id in _xxxxxx_xxx__x___xx__x)
                {
                    thought = _xxxxxxx___xxxxx_x_xxx_.__xxxx___xx__xxx___xxx_x (id).Thought;

                    string name = (thought != null) ?
                        thought.__x_xx_x__x_x_xx__x___x :
                        _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (__xxxxx__xx_____x____x ("", "î@®Â\u0092\nOi"), 0, false);

                    if (String.IsNullOrEmpty (label))
                        label += name;
                    else
                        label = label + __xxxxx__xx_____x____x ("¶\u0081", "ñ:×\u0096ÕÎÚ") + name;

                    // Clearing the width request lets the preferred size follow the text, so the
                    // measurement below reflects the label.
                    _x__xx___xxxx__x_x_x_xxx.WidthRequest = -1;
                    _x__xx___xxxx__x_x_x_xxx.Label = label;

                    // The loop stops at the first name that pushes the preferred width past the
                    // limit field.
                    if (_x__xx___xxxx__x_x_x_xxx.Surface.GetPreferredSize (false).Width > _x___xxx_xx______x__x_xx)
                    {
                        truncated = true;
                        break;
                    }
                }

                // Excluded tags are added only if the included names all fit. Each one is written
                // with a marker before its name.
                if (!truncated)
                    foreach (Guid id in ______xx_____xx_x__x_xxx)
                    {
                        thought = _xxxxxxx___xxxxx_x_xxx_.__xxxx___xx__xxx___xxx_x (id).Thought;

                        string name = (thought != null) ?
                            thought.__x_xx_x__x_x_xx__x___x :
                            _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (__xxxxx__xx_____x____x ("", "î@®Â\u0092\nOi"), 0, false);

                        if (String.IsNullOrEmpty (label))
                            label += __xxxxx__xx_____x____x("t", "") + name;
                        else
                            label += __xxxxx__xx_____x____x("ÀÓ", "¾îæX©z\u009D½ÃiùêU") + __xxxxx__xx_____x____x("\u0012", "mçä\u0005jlê") + name;

                        _x__xx___xxxx__x_x_x_xxx.WidthRequest = -1;
                        _x__xx___xxxx__x_x_x_xxx.Label = label;

                        if (_x__xx___xxxx__x_x_x_xxx.Surface.GetPreferredSize (false).Width > _x___xxx_xx______x__x_xx)
                        {
                            truncated = true;
                            break;
                        }
                    }

                // An overflowing label is shortened to fit. One that fits is shown unchanged.
                if (truncated)
                    _x__xx___xxxx__x_x_x_xxx.Label = ___x___x__xx_____x__x__ (label, _x___xxx_xx______x__x_xx);
                else
                    _x__xx___xxxx__x_x_x_xxx.Label = label;
            }
        }

        /// <summary>
        /// Shortens text until it fits maxWidth. It starts by dropping the last three characters
        /// and adding a suffix, then measures the result.
        /// </summary>
        string ___x___x__xx_____x__x__ (string text, double maxWidth)
        {
            // The text needs at least three characters, because otherwise Substring receives a
            // negative length and throws.
            int length = text.Length - 3;
            string label = text.Substring(0, length) + __xxxxx__xx_____x____x ("³\u008A\u0085", "ÓÔ`\u0094ðÍQ¹Ûyr\u0097¨\u009F");
            // A separate button is used for measuring, so the visible button's label does not
            // change during the search.
            Button measureButton = new _xxx__xxxx__xxxx_xx_xx__();
            measureButton.Label = label;
            int overflow = (int)(measureButton.Surface.GetPreferredSize (false).Width - maxWidth);
            while (overflow > 0)
            {
                // Each pass cuts overflow/10 + 1 characters. For example, an overflow of 25
                // removes 3 characters, and the label is measured again.
                length = length - overflow / 10 - 1;
                label = text.Substring (0, length) + __xxxxx__xx_____x____x ("½´\u008F", "");
                measureButton.Label = label;
                overflow = (int)(measureButton.Surface.GetPreferredSize (false).Width - maxWidth);
            }
            return label;
        }

        /// <summary>
        /// Resets every filter to empty and the changed flag to false, then reruns the handler
        /// once.
        /// </summary>
        void _x__x___xxx__x_______x_(object sender, EventArgs e)
        {
            // Each list is cleared before its label is rebuilt, so the default text appears.
            __x_xx_xx__xxxx__x__xxx.Clear ();
            _x_xx__xx__xxxx___xxxx_x ();
            _xxxxxx_xxx__x___xx__x.Clear ();
            ______xx_____xx_x__x_xxx.Clear ();
            _x_x_xx____x___x__x__xx ();
            // MinValue for both dates is the state that the date label treats as "no range".
            _xxx_xxxx__x_x_xxxxx_x = DateTime.MinValue;
            _x___x__xx_x__xx_x____ = DateTime.MinValue;
            _x_x_x_x_xxx___x_x_x_xx_ = default (TimeFrom);
            _xx__xxxx___x_xxxx___ ();
            _x__x_x_x_xx__x_xxxxx_ = "";
            ____x_xxx__xxxxxx_x_x_xx.Text = "";
            __x_xx__xx_x_xx___xx___x = "";
            _xxx_____xx_x_x_xxxxxxx_.Text = "";
            _xx_xxxxx_xx__x__xxx_x_x = "";
            __xx__x_xx___xx__xx_xx__.Text = "";
            _x___x_____xxx_x_x__.Clear ();
            _x_xx______x__x_____x_ = 0;
            XwtWidgetHelper.__xx_x_xx_xx__x_____xx_ (_xx__xxx_xx_xxx__xx__);
            _xx__x__x_x___x__x__xx__ = 0;
            ___x_xxxxx_xx_x_xxxxxxx = false;
            __xx_x_xx_x_xxx__x___x_x = null;
            __xx____xx_x_xx___x_____ = false;
            _x_x__xxxxx_x_x__x_xxxx (null, null);
        }

        /// <summary>
        /// Transforms each character with XOR. Applying it twice with the same key gives back the
        /// input.
        /// </summary>
        static string __xxxxx__xx_____x____x(string value, string key)
        {
            // The seed is the sum of the key's first four characters, cast to char, so a sum above
            // 65535 wraps.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The modulo binds tighter than the XOR. With seed 300 and i = 1, (300 + 7) % 255
                // = 52, and the character is XORed with 52.
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }
    }
}
