/*
 * Builds and shows the filter popups for a date range, a set of types and two lists of tags, and
 * keeps each filter button's label in step with the chosen values. Each popup handler first checks
 * whether its popup object already exists with its flag set, then creates a new popup and
 * subscribes to its events. Each event handler writes the choice back into shared fields, rebuilds
 * the matching label, sets the shared `__x__x__xx_xxx_x_xxx_xx` flag and calls
 * `_xx___x___x_xxx_x__x_x__` with null arguments. The reset handler clears every filter field,
 * rebuilds the labels and calls that same method.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x;
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._x_____x_xxxxxx__xx___x;

using Xwt;

                public partial class _____x_xxxxxxxxx_xxxx__x : Xwt.VBox
                {
        /// <summary>
        /// Opens the date popup under the date button and seeds it with the current start, end and
        /// mode. If a popup object is held and its flag is true, it returns at once without
        /// creating a second one.
        /// </summary>
        private void _x__x_xx__x____xxx_xxx_x(object sender, EventArgs e)
        {
            if (_xx____xxxxxx__x_xx____ is not null && _xx____xxxxxx__x_xx____.__x___xx__x_xxxx == true)
            {
                return;
            }

            _xx____xxxxxx__x_xx____ = new _x_xx_xxx_xxx_xxxx__x_(this, _xxx___x_____x_x_xxxxx, _xx__x_x___x_x_____xx_x_, 
                _x_x__xxx_x__x_x_xx_, _xxx__x_xx_x_xxx_x_xx_x);
            // Only the date parts are kept. An end with a time of day is pushed to the next
            // midnight: 3:00 PM on one day becomes 0:00 on the following day. An end already at
            // midnight is kept unchanged.
            _xx____xxxxxx__x_xx____._xx_x_x__x__x_xx__x____x += (start, end, mode) =>
            {
                _xx__x_x___x_x_____xx_x_ = start.Date;
                _x_x__xxx_x__x_x_xx_ = end.Date == end ? 
                    end : (end + TimeSpan.FromDays(1)).Date;
                _xxx__x_xx_x_xxx_x_xx_x = mode;
                ________x____xxxxxx_x_x_();
                __x__x__xx_xxx_x_xxx_xx = true;
                _xx___x___x_xxx_x__x_x__(null, null);
            };
            // The popup is placed at the anchor from `MenuPopup` and on the screen of the window
            // that holds the date button.
            var anchor = MenuPopup._xxxx_____x_x__xxxx(_xxx___x_____x_x_xxxxx);
            _xx____xxxxxx__x_xx____.___x___xxxx_x_xxxx_xx_(anchor, _xxx___x_____x_x_xxxxx.ParentWindow.Screen);
        }        
        /// <summary>
        /// Rebuilds the date button label from the start, the end and the mode. Both dates at
        /// `DateTime.MinValue` is the reset state, so the label falls back to a localized default
        /// text.
        /// </summary>
        private void ________x____xxxxxx_x_x_() 
        {
            if(_xx__x_x___x_x_____xx_x_.Equals(DateTime.MinValue) 
                && _x_x__xxx_x__x_x_xx_.Equals(DateTime.MinValue))
            {
                _xxx___x_____x_x_xxxxx.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("}SM+9&w!\u000B\u0002", 
                    "\u009FÐuIfGîoÆ§ý"));
                return;
            }
            // A mode that matches none of the three cases leaves the prefix empty, so only the two
            // dates and the separator are shown. The dates use the current culture's short date
            // format.
            var prefix = "";
            switch(_xxx__x_xx_x_xxx_x_xx_x)
            {
                case WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.v__xx_x__x_x___x_x____xx:
                    prefix = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("", "")) + _xxx_x_x__x_x__x__x____("¢¿", "ZfreR³¬¤Õ");
                    break;
                case WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.v_x_xx_x___x_____x_x___:
                    prefix = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("i'9?%*K/\u0001\u001Fàüêò", 
                        "\u0002\u0092XNÂ¸ô")) + _xxx_x_x__x_x__x__x____("\u0092\u008F", "Æ©¤\u0093j/\u001B\u009EuA");
                    break;
                case WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.v_x_x__xxx_x__xx_x___:
                    prefix = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("", "0\u0007\u0005çG´W2"))
                        + _xxx_x_x__x_x__x__x____("âÿ", "ã/Ùë`.lÑ¬");
                    break;
            }
            _xxx___x_____x_x_xxxxx.Label = prefix + _xx__x_x___x_x_____xx_x_.ToShortDateString() + 
                _xxx_x_x__x_x__x__x____("yMG", "\u0015Ù\u001BOt'\u000B/D") + _x_x__xxx_x__x_x_xx_.ToShortDateString();
        }
        /// <summary>
        /// Opens the type popup under the type button and seeds it with the selected id list. It
        /// has the same guard against an existing popup whose flag is true.
        /// </summary>
        private void _x_xxxxxx_____x__x_x__(object sender,
            EventArgs e)
        {
            if (_xxx__xx__x_x__x_xx is not null && _xxx__xx__x_x__x_xx.__x___xx__x_xxxx == true)
            {
                return;
            }            

            _xxx__xx__x_x__x_xx = new _xxx___x__xx__xx____x_(this, _x_xxx__x__x_x_x_x_x___x);
            // On show, the list keeps only the special constant id and ids whose lookup returns a
            // non-null `Thought`. The label is then rebuilt from what is left.
            _xxx__xx__x_x__x_xx.Shown += delegate
            {
                _x_xxx__x__x_x_x_x_x___x = _x_xxx__x__x_x_x_x_x___x.Where(
                    id => id == WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x___xxxxxx__x_x_x___x._____x_x__x_x_x__xxxxx_
                    || _x_x_xxx_x___x__xx_x__x._____xxx__xx_____xxx____(id).Thought is not null).ToList();
                _xxxx_x__x___xxxx__x__x();
            };
            _xxx__xx__x_x__x_xx.__x_x_x_x_x_xx_x___xx_ +=  
                (typeId, thoughtType, selected) =>
            {
                // The entry is added or removed as the popup reports. The `Add` call does not
                // check whether the id is already in the list.
                if (selected)
                {
                    _x_xxx__x__x_x_x_x_x___x.Add(typeId);
                }
                else
                {
                    _x_xxx__x__x_x_x_x_x___x.Remove(typeId);
                }
                // When a type object comes with the event, any of its children's ids are taken out
                // of the list. After this, a parent entry and its child entries are never listed
                // together.
                if (thoughtType is not null)
                {
                    foreach (var child in thoughtType._x_x_x__xx_x__x_x__xxxx_)
                    {
                        if (_x_xxx__x__x_x_x_x_x___x.Contains(((_x___x___xx_xxxxx__x__x_)child._xx_xxx__xxxx___xx_xx_xx).Id))
                        {
                            _x_xxx__x__x_x_x_x_x___x.Remove(((_x___x___xx_xxxxx__x__x_)child._xx_xxx__xxxx___xx_xx_xx).Id);
                        }
                    }
                }
                _xxxx_x__x___xxxx__x__x();
                __x__x__xx_xxx_x_xxx_xx = true;
                _xx___x___x_xxx_x__x_x__(null, null);
            };
            // The link event ignores its `selected` argument. It flips the link type id's
            // membership: present ids are removed and absent ones are added.
            _xxx__xx__x_x__x_xx.__xx_x__xx___x_x___x__x_ +=
                (linkType, selected) =>
            {
                var linkTypeId = ((_x___x___xx_xxxxx__x__x_)linkType._xx_xxx__xxxx___xx_xx_xx).Id;
                if (_x_xxx__x__x_x_x_x_x___x.Contains(linkTypeId))
                {
                    _x_xxx__x__x_x_x_x_x___x.Remove(linkTypeId);
                }
                else
                {
                    _x_xxx__x__x_x_x_x_x___x.Add(linkTypeId);
                }
                _xxxx_x__x___xxxx__x__x();
                __x__x__xx_xxx_x_xxx_xx = true;
                _xx___x___x_xxx_x__x_x__(null, null);
            };
            var anchor = MenuPopup._xxxx_____x_x__xxxx(___x_x___xx_____x_____x_);
            _xxx__xx__x_x__x_xx.___x___xxxx_x_xxxx_xx_(anchor, ___x_x___xx_____x_____x_.ParentWindow.Screen);
        }
        /// <summary>
        /// Builds the type button label from the selected ids. An empty list shows a localized
        /// default.
        /// </summary>
        private void _xxxx_x__x___xxxx__x__x()
        {
            if(_x_xxx__x__x_x_x_x_x___x.Count == 0)
            {
                ___x_x___xx_____x_____x_.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("öÎÂÖ²³à\u0094°\u008F", ""));
                return;
            }            
            WelreLio.Core.Model.IAttachmentSource source;
            var text = "";
            foreach (var id in _x_xxx__x__x_x_x_x_x___x)
            {
                // Each id is looked up first as a thought and then as a link. If neither resolves,
                // a localized placeholder name is used.
                source = _x_x_xxx_x___x__xx_x__x._____xxx__xx_____xxx____(id).Thought;
                if (source is null)
                {
                    source = _x_x_xxx_x___x__xx_x__x._x__xxxxxx___xx__xxxx_(id).Link;
                }
                string name = null;
                if (source is null)
                {
                    name = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("", "¸>F\u0019ÔSL&"));
                }
                else 
                {
                    name = source.___x_xxx_x_xx__x__x_x;
                }
                if (string.IsNullOrEmpty(text))
                {
                    text += name;
                    continue;
                }
                // The check compares the text's character count with the button's `Size.Width`
                // value minus 3. Once the text is that long, a closing suffix is added and no more
                // names are appended.
                if (text.Length < ___x_x___xx_____x_____x_.Size.Width - 3)
                {
                    text += (_xxx_x_x__x_x__x__x____("oj", "") + name);
                    continue;
                }
                else
                {
                    text += _xxx_x_x__x_x__x__x____("hcz", "±\u001C»¼ìç%\u0014M");
                    break;
                }
            }           

            // Text longer than the width value is cut to width − 3 characters and a suffix is
            // added. With a width of 40, a 45-character text keeps its first 37 characters.
            if(text.Length <= ___x_x___xx_____x_____x_.Size.Width)
            {
                ___x_x___xx_____x_____x_.Label = text;
                return;
            }

            text = text.Remove((int)___x_x___xx_____x_____x_.Size.Width - 3);
            ___x_x___xx_____x_____x_.Label = 
                text + _xxx_x_x__x_x__x__x____("1\u0008\u0003", "");
        }
        /// <summary>
        /// Opens the tag popup under the tag button with both tag id lists. It has the same guard
        /// against an existing popup whose flag is true.
        /// </summary>
        private void _x_x_xx_xx_x__x_xx____x(object sender,
           EventArgs e)
        {
            if (_x___x_xxx__x__xxx_x_x_ is not null && _x___x_xxx__x__xxx_x_x_.__x___xx__x_xxxx == true)
            {
                return;
            }
            _x___x_xxx__x__xxx_x_x_ = new _____x_xxxxxxxxx_xxxx__x.____xxxx_xx__x_x__x___x(this, _xx_x__x__x_xx__x_xx___x, __xx_xx_xxx__xx_____xx);
            // On show, both lists are filtered with the same rule. Each list keeps only the
            // special constant id and ids that resolve to a `Thought`.
            _x___x_xxx__x__xxx_x_x_.Shown += delegate
            {
                _xx_x__x__x_xx__x_xx___x = _xx_x__x__x_xx__x_xx___x.Where(
                    id => id == WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x___xxxxxx__x_x_x___x.__x_x_x_x_x_x_x_x_____xx
                    || _x_x_xxx_x___x__xx_x__x._____xxx__xx_____xxx____(id).Thought is not null).ToList();
                __xx_xx_xxx__xx_____xx = __xx_xx_xxx__xx_____xx.Where(
                    id => id == WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x___xxxxxx__x_x_x___x.__x_x_x_x_x_x_x_x_____xx
                    || _x_x_xxx_x___x__xx_x__x._____xxx__xx_____xxx____(id).Thought is not null).ToList();
                __xxx_x_xx_x__xxx__x__x_();
            };
            _x___x_xxx__x__xxx_x_x_._x_x_xx_xxx__x___xx__x +=
                (tag, tags, refresh) =>
                {
                    // A tag with no object behind it maps to the special constant id, so it can
                    // still be stored in the lists.
                    var tagId = tag._xxx___xx___xx_x___xx_xx is not null ? 
                        ((_x___x___xx_xxxxx__x__x_)tag._xxx___xx___xx_x___xx_xx).Id
                         : WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x___xxxxxx__x_x_x___x.__x_x_x_x_x_x_x_x_____xx;
                    // The tag's state decides where its id goes. One state puts it in the first
                    // list and takes it out of the second, and the other state does the reverse.
                    // The default state takes it out of both lists.
                    if(tag._xx_xxxx__x__xxxxx_x__x_ == 
                        _____x_xxxxxxxxx_xxxx__x.___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__.___x__xx_x__xx_xxxxx__xx)
                    {
                        _xx_x__x__x_xx__x_xx___x.Add(tagId);
                        __xx_xx_xxx__xx_____xx.Remove(tagId);
                    }
                    else if (tag._xx_xxxx__x__xxxxx_x__x_ == 
                        _____x_xxxxxxxxx_xxxx__x.___xx_x_xx__x__x__x__x_x.__x__xx___xxxx_x_x_xx__._xx_xxxxx___xx_xxxx_x_x_)
                    {
                        _xx_x__x__x_xx__x_xx___x.Remove(tagId);
                        __xx_xx_xxx__xx_____xx.Add(tagId);
                    }
                    else if(tag._xx_xxxx__x__xxxxx_x__x_ == default)
                    {
                        _xx_x__x__x_xx__x_xx___x.Remove(tagId);
                        __xx_xx_xxx__xx_____xx.Remove(tagId);
                    }
                    // Every entry in `tags` whose object has the same id gets the new state.
                    // Entries with no object are skipped.
                    foreach(var item in tags)
                    {                        
                        if(item._xxx___xx___xx_x___xx_xx is not null
                            && ((_x___x___xx_xxxxx__x__x_)item._xxx___xx___xx_x___xx_xx).Id == tagId)
                        {
                            item._x_xxxx___xxxx__x_xx_x(tag._xx_xxxx__x__xxxxx_x__x_);
                        }
                    }
                    __xxx_x_xx_x__xxx__x__x_();
                    __x__x__xx_xxx_x_xxx_xx = true;
                    // The label and the flag are always updated. `_xx___x___x_xxx_x__x_x__` is
                    // called only when the event's `refresh` argument is true.
                    if(refresh)
                    {
                        _xx___x___x_xxx_x__x_x__(null, null);
                    }
                };            
            var anchor = MenuPopup._xxxx_____x_x__xxxx(_xx_x__x__x___x__x_xx_xx);
            _x___x_xxx__x__xxx_x_x_.___x___xxxx_x_xxxx_xx_(anchor, _xx_x__x__x___x__x_xx_xx.ParentWindow.Screen);
        }
        /// <summary>
        /// Builds the tag button label from the first list and then the second. It measures the
        /// button's real preferred width after each name and stops once the width goes past
        /// `_xx_xxx__x_x__xx____xx`.
        /// </summary>
        private void __xxx_x_xx_x__xxx__x__x_()
        {
            if (_xx_x__x__x_xx__x_xx___x.Count == 0 && __xx_xx_xxx__xx_____xx.Count == 0)
            {
                _xx_x__x__x___x__x_xx_xx.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____(" \u001Cðèüá²âÆÝ", ".²MD\u0015QÍ"));
                return;
            }

            var text = "";
            var overflow = false;
            
            foreach (var id in _xx_x__x__x_xx__x_xx___x)
            {
                var thought = _x_x_xxx_x___x__xx_x__x._____xxx__xx_____xxx____(id).Thought;
                var name = thought is not null ? thought.___x_xxx_x_xx__x__x_x : 
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx_x_x__x_x__x__x____("äØ´¤\u00A0\u00ADÎ²\u0080\u0081\u009Dclw}", "d\u0081M\u0083ÅØs5"));
                if (string.IsNullOrEmpty(text))
                {
                    text = text + name;
                }
                else
                {
                    text =
                        text + _xxx_x_x__x_x__x__x____("ÆÑ", "ìWg?ï") + name;
                }
                
                // Setting `WidthRequest` to -1 before measuring lets the preferred size follow the
                // new text. Otherwise the button would report the size it was given.
                _xx_x__x__x___x__x_xx_xx.WidthRequest = -1;
                _xx_x__x__x___x__x_xx_xx.Label = text;
                if (_xx_x__x__x___x__x_xx_xx.Surface.GetPreferredSize(false).Width > _xx_xxx__x_x__xx____xx)
                {
                    overflow = true;
                    break;
                }          
                
            }
            if (overflow == false)
            {
                foreach (var id in __xx_xx_xxx__xx_____xx)
                {
                    // Names from the second list are read from `Thought` without a null check.
                    // Each name gets a leading marker string, and after the first entry a
                    // separator comes before the marker.
                    var thought = _x_x_xxx_x___x__xx_x__x._____xxx__xx_____xxx____(id).Thought;
                    if (string.IsNullOrEmpty(text))
                    {
                        text =
                            text +
                            _xxx_x_x__x_x__x__x____("\u0006", "Íë89a\u00A0") + thought.___x_xxx_x_xx__x__x_x;
                    }
                    else
                    {
                        text =
                            text +
                            _xxx_x_x__x_x__x__x____("_Z", "f´8 ,\u0080&ì") + _xxx_x_x__x_x__x__x____("ð", "") +
                            thought.___x_xxx_x_xx__x__x_x;
                    }
                    _xx_x__x__x___x__x_xx_xx.WidthRequest = -1;
                    _xx_x__x__x___x__x_xx_xx.Label = text;
                    if (_xx_x__x__x___x__x_xx_xx.Surface.GetPreferredSize(false).Width > _xx_xxx__x_x__xx____xx)
                    {
                        overflow = true;
                        break;
                    }
                }
            }
            // If any name pushed the width past the limit, the collected text is trimmed by
            // `_x__x___x_x_xxxxxx___xxx`. Otherwise it is shown in full.
            if(overflow == true)
            {
                _xx_x__x__x___x__x_xx_xx.Label = _x__x___x_x_xxxxxx___xxx(text, _xx_xxx__x_x__xx____xx);
            }
            else
            {
                _xx_x__x__x___x__x_xx_xx.Label = text;
            }         
        }
        /// <summary>
        /// Trims `fullText` until a measuring button with the text plus a suffix fits in
        /// `maxWidth`. The first try drops the last 3 characters, so `fullText` needs at least 3
        /// characters.
        /// </summary>
        private string _x__x___x_x_xxxxxx___xxx(string fullText, double maxWidth)
        {
            var length = fullText.Length - 3;
            var text = fullText.Substring(0, length) + _xxx_x_x__x_x__x__x____("¶±\u0088", "\t(»«gÚ\u00A0");
            Button measureButton = new __x_xx___xx_x___x__x_xx_();
            measureButton.Label = text;            
            var excess = (int)(measureButton.Surface.GetPreferredSize(false).Width - maxWidth);
            while (excess > 0)
            {
                // Each step drops excess / 10 + 1 characters, so at least one character goes per
                // pass. An excess of 45 drops 5 characters, and an excess of 3 drops 1. The loop
                // ends as soon as the measured width is within `maxWidth`.
                length -= (excess / 10 + 1); 
                text = fullText.Substring(0, length) + _xxx_x_x__x_x__x__x____("¾¹°", "<.é<\u007F");
                measureButton.Label = text;
                excess = (int)(measureButton.Surface.GetPreferredSize(false).Width - maxWidth);
            }
            return text;
        }
        /// <summary>
        /// Resets every filter to its empty state. The lists are cleared before their labels are
        /// rebuilt, and the dates are set before the date label is rebuilt, so each label shows its
        /// default text.
        /// </summary>
        private void ____x_xxx____xxxxxx__x(object sender,
            EventArgs e)
        {
            _x_xxx__x__x_x_x_x_x___x.Clear();
            _xxxx_x__x___xxxx__x__x();
            _xx_x__x__x_xx__x_xx___x.Clear();
            __xx_xx_xxx__xx_____xx.Clear();
            __xxx_x_xx_x__xxx__x__x_();
            _xx__x_x___x_x_____xx_x_ = DateTime.MinValue;
            _x_x__xxx_x__x_x_xx_ = DateTime.MinValue;
            _xxx__x_xx_x_xxx_x_xx_x = default;
            ________x____xxxxxx_x_x_();
            _xx__xx_xxx__x__xx____xx = "";
            _____xxxxx______________.Text = "";
            _x___xxxx_xx_x___x_xx = "";
            _xx___xxxx_x_x_x__x_xx__.Text = "";
            _xxxxx_x_x__x___xx___xx_ = "";
            ___xxxxx_xxxxxxx_x___x.Text = "";
            // The remaining fields, including the collection, counters, flags and the held
            // reference, go back to empty, zero, false or null. The shared flag is set to false
            // here, unlike the popup handlers, which set it to true.
            __xx__xxx_xx__xxx_xx_x__.Clear();
            __x_xx_x_x_x_x_____x_x = 0;
            _xx_xxx__x___x_x_____x.__xx_x_x____x_xx_x_x__(__xxx_xxxxxxxx______xx);
            __xxx___xxx___xx___x_x_x = 0;
            _x_xx__x___xxx__x_x_____ = false;
            ___x_xx_xxxxx_xxxxxxxx_x = null;
            __x__x__xx_xxx_x_xxx_xx = false;
            // Runs `_xx___x___x_xxx_x__x_x__` once with null arguments after everything has been
            // cleared.
            _xx___x___x_xxx_x__x_x__(null, null);
        }
    }
