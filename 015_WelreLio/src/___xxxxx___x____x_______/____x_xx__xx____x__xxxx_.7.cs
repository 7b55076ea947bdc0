/*
 * Places popups and dialogs that tie editor text to thoughts. _xxx_xxx__x_x_x_x_x_x_ turns an
 * editor position into a point: it folds the vertical offset into a repeating band of fixed height
 * and uses the band count to pick a horizontal offset. _xxxxx_____xx___x___x_ reads the link under
 * the selection and passes a callback to _x__x_x__x___x_x__xx_x__, which resolves a thought id and
 * shows a choice popup only when a name search finds several exact matches.
 * ___x_x___x_x_x____x_xx_ opens a dialog seeded from the selection or an existing link and applies
 * its result when its event fires. __xx_x_xxxx__xx__x___x_ maps a thought id found in a text range
 * back to a point.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using Ixlerio._xx_xxxxxxxx__xxxx___xx;
using SkiaSharp;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using Xwt;
namespace WelreLio.___xxxxx___x____x_______
{
    public partial class ____x_xx__xx____x__xxxx_ : VBox, IIxlerioNotesEditor
    {
        private Point _xxx_xxx__x_x_x_x_x_x_(__x_____xx____x_x____x_ position, bool atTop)
        {
            SKRect bounds = __x____x____xx__x_xxx__.__x_xx___xx___xx__(position);
            Rectangle rect = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__xxx_x_xxx___x_xxxxxxx_(_x_x_xx___xxx__xx_);
            int num = 0;
            // The chosen edge is shifted by rect.Top and then by a constant. atTop only decides
            // whether bounds.Top or bounds.Bottom is used.
            double y = (atTop ? (bounds.Top + rect.Top) : (bounds.Bottom + rect.Top)) - ____xxx__xx_____x_x___xx.__xxx__x_____x_x_xx_xxx_;
            List<SKRect> list = __x____x____xx__x_xxx__._xxxxxxx__xx_xx_x__xx__x();
            // Each loop pass moves y up by one band height and counts the band. Example: rect.Top
            // 10, Height 100, Bottom 110, bounds.Bottom 250, constant 0 gives y 260, then 160 (num
            // 1), then 60 (num 2).
            while (y > rect.Bottom)
            {
                y -= rect.Height;
                num++;
            }
            return new Point(bounds.Left + rect.Left + list[num].Left, y);
        }

        /// <summary>
        /// Calls onThoughtChosen with an id. The id comes straight from the link, or from a popup
        /// when the name is ambiguous. If the link's thought lookup returns no Thought, the
        /// callback is never called.
        /// </summary>
        internal void _x__x_x__x___x_x__xx_x__(Action<Guid> onThoughtChosen)
        {
            Guid guid;
            __x_____xx____x_x____x_ position;
            // A non-null _xxx___x_xx_x__xx_xx_xx_ takes priority. Otherwise the link is looked up
            // from the position held in _______x__x_xx__x___x_x_.
            if (_xxx___x_xx_x__xx_xx_xx_ == null)
            {
                _x____xxx____xx__xx_x__ link = __x____x____xx__x_xxx__.__xxxx_x_x_x____x_x__x_x(_______x__x_xx__x___x_x_);
                guid = (Guid)link._xx_____x____xx___xx____;
                position = link.__xxx_xx__xxx_x__xxxx_x;
            }
            else
            {
                guid = (Guid)_xxx___x_xx_x__xx_xx_xx_._xx_____x____xx___xx____;
                position = _xxx___x_xx_x__xx_xx_xx_.__xxx_xx__xxx_x__xxxx_x;
            }
            _xxx_xxx__xxx___xx_x___x thought = ____x___x_x__xx___xx_x__.__xxx__x____x__xx_xx___x(guid).Thought;
            int width = 250;
            if (thought != null)
            {
                // Blocks on the search task's Result, with a limit of 100 results. It keeps only
                // results whose NameForSearch equals the thought's own name property, so partial
                // matches never count as duplicates.
                List<___x__x_____xx_xxxx_xxx_> list = ____x___x_x__xx___xx_x__.____x_xxxxx__xx(thought.__xxxxx_____x_x_x_x__x_, 100).Result.Where((___x__x_____xx_xxxx_xxx_ result) => result.______xxx___x____xxxxx__.NameForSearch == thought.__xxxxx_____x_x_x_x__x_).ToList();
                if (list.Count > 1)
                {
                    Rectangle rect = default(Rectangle);
                    // The popup is anchored below the link's position, because atTop is false.
                    rect.Location = _xxx_xxx__x_x_x_x_x_x_(position, false);
                    // Finds the greatest length of the results' string property. Find returns the
                    // first result with that length.
                    int num = list.Find((___x__x_____xx_xxxx_xxx_ result) => result.___x_x__x____x_x___x_xx.Length == list.Max((___x__x_____xx_xxxx_xxx_ other) => other.___x_x__x____x_x___x_xx.Length)).___x_x__x____x_x___x_xx.Length;
                    rect.Width = width;
                    // The width stays 250 unless the longest length is greater. Then it takes that
                    // length, capped at the window frame width. Example: length 400 with a window
                    // width of 300 gives 300.
                    if (num > width)
                    {
                        rect.Width = ((num <= ((WindowFrame)__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___).Width) ? num : ((WindowFrame)__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___).Width);
                    }
                    // The popup is kept in _xxxx_xx_x_xxx_xx__x____ so that the event handlers
                    // below can reach and dispose it.
                    _xxxx_xx_x_xxx_xx__x____ = new ____x_x_______x_xxxx(this, this, false, rect, base.ParentWindow, ____x___x_x__xx___xx_x__);
                    _xxxx_xx_x_xxx_xx__x____.__x__x_xx_x_x_x_x_x_x__(((WindowFrame)__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___).Screen);
                    List<_x___x__xx_x_xx_xx___xx> list2 = new List<_x___x__xx_x_xx_xx___xx>();
                    list2.AddRange(__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._x_xx_xxx_x_x_x_x_x__xx.__x_x_x_xx_xxx___xxxxxxx(list, false));
                    _xxxx_xx_x_xxx_xx__x____._x_xxxx_x_xx____x_x__x__(list2);
                    _xxxx_xx_x_xxx_xx__x____.__x__x__xxxxx_x_xxxx_xxx += delegate (object sender, _____x_xxx_xx__x_x__xxx e)
                    {
                        // The event's item is stored on every firing, even when it is not a
                        // thought or the count is zero.
                        __xx_xx__x__x__xxxxx_ = e._x_x___xx__x_xx__xx__x_x;
                        // The callback runs and the popup is disposed only when the item wraps a
                        // thought and the event's count is above zero.
                        if (e._x_x___xx__x_xx__xx__x_x._x_xxx__xxxx_x____xxxx_x is _xxx_xxx__xxx___xx_x___x chosen && e._xx_x_x_x___x_____xx_x_x > 0)
                        {
                            Guid id = chosen.Id;
                            onThoughtChosen(id);
                            _xxxx_xx_x_xxx_xx__x____.Dispose();
                        }
                    };
                    // Clears the field once the popup is disposed, so the field refers to a live
                    // popup or to nothing.
                    _xxxx_xx_x_xxx_xx__x____.Disposed += delegate
                    {
                        _xxxx_xx_x_xxx_xx__x____ = null;
                    };
                }
                else
                {
                    onThoughtChosen(guid);
                }
            }
        }

        /// <summary>
        /// Returns null when either setting flag is off, or when the id is not found between the
        /// range's start and end.
        /// </summary>
        internal Point? __xx_x_xxxx__xx__x___x_(Guid thoughtId)
        {
            if (!_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x_x_x_xxx_x__xx_x_x___x || !__x_xxxx___xx_x_x_xx_xx._x_____x_xxxxxx______x_x)
            {
                return null;
            }
            _x________xx_x_xxx____x.__xx__x_xx__xx__xxxx_x_(__xx__xx___xx__xxxxx_x_, false, out __x_____xx____x_x____x_ start, out __x_____xx____x_x____x_ end);
            __x_____xx____x_x____x_ text = _x________xx_x_xxx____x.__x_xxx____x_x_______x_x(thoughtId.ToString(), start, end);
            // The search result equals the sentinel value when the id text does not occur in the
            // range.
            if (text == __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_)
            {
                return null;
            }
            // LastIndexOf searches backwards from the found column for the marker string from
            // _xxx_x__xx_xx__xxxxx_x_, so it finds the nearest marker at or before the id.
            int num = _x________xx_x_xxx____x._xx__xx________x______(text.___x__x_x_xx____x_x_x_x_).LastIndexOf(_xxx_x__xx_xx__xxxxx_x_("fe\u0010\u000Fq", " ·\u0082â\u009Cç\\P8¤"), text.________xxx_x__x___xx__x);
            // If no marker is found, a message is logged with code 2357 and the found position is
            // used as it stands.
            if (num == -1)
            {
                __xxx_x__x_x_xxxxx_x_x.__x__xx_xx_xx__x__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x($"{_xxx_x__xx_xx__xxxxx_x_("", "Fþ\u00864")}{thoughtId}"), 2357);
            }
            else
            {
                // Keeps the same first component but moves the column to the marker's index.
                text = new __x_____xx____x_x____x_(text.___x__x_x_xx____x_x_x_x_, num);
            }
            // The point sits at the top edge of the text, unlike the popup placement, which uses
            // the bottom edge.
            return _xxx_xxx__x_x_x_x_x_x_(text, true);
        }

        /// <summary>
        /// Rewrites the link under the selection. When no link is there, it falls back to acting on
        /// __x__xx_xx_xxxx_x_x_x___, but only when that object's property has the expected enum
        /// value.
        /// </summary>
        internal void _xxxxx_____xx___x___x_()
        {
            _x____xxx____xx__xx_x__ obj = __x____x____xx__x_xxx__.__xxxx_x_x_x____x_x__x_x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx);
            if (obj == null)
            {
                if (__x__xx_xx_xxxx_x_x_x___ != null && __x__xx_xx_xxxx_x_x_x___.__xxxxxx_____xxx_xxx_xx == _x____x_x_x_x_x_x___x.__xxx_xxxx__x__xxx___x)
                {
                    __x_x_x_x___x__x___xx(__x__xx_xx_xxxx_x_x_x___);
                }
            }
            else if (!__x____x____xx__x_xxx__.______x____x__xxxx__xxx_(obj.__xxx_xx__xxx_x__xxxx_x, obj._xxxxxx__xxx_x__xxxx_x_))
            {
                string heading = ______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("", ""), 0, false);
                string message = ______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("áÙÉ¡¸\u0097½\u0089\u0093\u0081\u0087ÒMedxLNJfY//2,6\t\u00032\u0014ðÅùùõ", ""), 1, false);
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(heading, message);
            }
            else
            {
                // The edit happens inside the callback, so it runs only after an id has been
                // resolved, which may follow a popup choice.
                _x__x_x__x___x_x__xx_x__(delegate (Guid thoughtId)
                {
                    // Reads the current text between the link's positions inside the callback,
                    // because the editor may have changed while the popup was open.
                    string ss = _x________xx_x_xxx____x.___xxx_x_x_x___x_xxxx___(obj.__xxx_xx__xxx_x__xxxx_x, obj._xxxxxx__xxx_x__xxxx_x_);
                    _xxx_xxx__xxx___xx_x___x thought = ____x___x_x__xx___xx_x__.__xxx__x____x__xx_xx___x(thoughtId).Thought;
                    string parameters = _x_xx_xxx_x_____x_xxxx_x(thought);
                    // Builds the new text from decoded fragments, the old text and the thought's
                    // parameters, and writes it over the same link range.
                    __x____x____xx__x_xxx__._x_x_xxx__xxx____x_xx__x(_xxx_x__xx_xx__xxxxx_x_("&", "") + ss + _xxx_x__xx_xx__xxxxx_x_("°Ü", "å\rÃ7\u008Eù¨ê´\u001D") + parameters + _xxx_x__xx_xx__xxxxx_x_("Ä", "d\u001C;2öÑi\u0019"), obj.__xxx_xx__xxx_x__xxxx_x, obj._xxxxxx__xxx_x__xxxx_x_, out var _, false);
                });
            }
        }

        internal void ___x_x___x_x_x____x_xx_()
        {
            // Does nothing unless the value read from the selection's position equals
            // __x__xx__x____x_xx___x_x.
            if (_x________xx_x_xxx____x._xx_x__xx_____x_x_x_____(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_) != __x__xx__x____x_xx___x_x)
            {
                return;
            }
            __x____x____xx__x_xxx__._____xxx__x_x__xx_xxxxxx(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, out string _, out string existingLink, out __x_____xx____x_x____x_ _, out __x_____xx____x_x____x_ _, out bool _);
            // When the selection already holds a link, it is handed to _xx___xx_xxx_x_x_xx_xxxx
            // and no dialog opens.
            if (existingLink != null)
            {
                _xx___xx_xxx_x_x_xx_xxxx(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx);
                return;
            }
            _x____xxx____xx__xx_x__ belleRen = null;
            bool flag = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x______xxx_x__x___x___;
            // Only a selection without that flag, and only with the setting flag on, is checked
            // for a link to prefill from. A link whose thought lookup returns no Thought is
            // discarded.
            if (!__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx && flag)
            {
                belleRen = __x____x____xx__x_xxx__.__xxxx_x_x_x____x_x__x_x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx);
                if (belleRen != null)
                {
                    if (____x___x_x__xx___xx_x__.__xxx__x____x__xx_xx___x((Guid)belleRen._xx_____x____xx___xx____).Thought == null)
                    {
                        belleRen = null;
                    }
                    else
                    {
                        __x____x____xx__x_xxx__.__xxxx__x__x__x_xx__xx_x(belleRen.__xxx_xx__xxx_x__xxxx_x, belleRen._xxxxxx__xxx_x__xxxx_x_, false);
                    }
                }
            }
            string ss = "";
            string text = "";
            __x__x_xxxx____xxx____ selection = __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x;
            bool flag2 = __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx;
            if (!flag2 && flag)
            {
                __x____x____xx__x_xxx__.__xx__xxxx_x_xxxxx__xxx(true, true);
            }
            __x____x____xx__x_xxx__._xxxx_x_x_xx___xxx_x__x_();
            ss = __x____x____xx__x_xxx__._xx______x__x__x____x_xx.__xx_xxxxx__xx_x_xxx____(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x);
            text = _x________xx_x_xxx____x.___xxx_x_x_x___x_xxxx___(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__);
            // Stops with a message when the check on the selection range fails. The dialog is not
            // created.
            if (!__x____x____xx__x_xxx__.______x____x__xxxx__xxx_(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__))
            {
                string heading = ______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("", ""), 0, false);
                string message = ______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("", ""), 1, false);
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(heading, message);
                return;
            }
            __xxx__xx_xx____xxxx_xxx dialog = new __xxx__xx_xx____xxxx_xxx(__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x, grayTitlebar: true, exitFullscreenOnClose: true, useZoomButton: true);
            // The dialog is anchored below the selection start.
            dialog.____xx__x_____xxx____xx_(_xxx_xxx__x_x_x_x_x_x_(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, false));
            bool flag3 = ____xxxx_x_x___x__x__.__x__xxxxxxx__x_xx_x_x(text);
            if (belleRen != null)
            {
                _xxx_xxx__xxx___xx_x___x linkedThought = ____x___x_x__xx___xx_x__.__xxx__x____x__xx_xx___x((Guid)belleRen._xx_____x____xx___xx____).Thought;
                dialog.___x___xx_xx_x_xx_xx___.____x_____x__x_xx__x___ = linkedThought.__xxxxx_____x_x_x_x__x_;
                dialog.___x___xx_xx_x_xx_xx___._x_xxxx__x__xx___xxx_x();
            }
            else if (ss != "" && !flag3)
            {
                dialog.___x___xx_xx_x_xx_xx___.____x_____x__x_xx__x___ = ss;
                // With the flag set, the text is applied the same way as the linked-thought case.
                // Without it, a typing state is entered without focusing the dialog.
                if (flag2)
                {
                    dialog.___x___xx_xx_x_xx_xx___._x_xxxx__x__xx___xxx_x();
                }
                else
                {
                    dialog.___x___xx_xx_x_xx_xx___.__x__x_xx_x_x_xxxxx._xxx__xx_xxx____xx(___x_xxxx____xxx_xxx__x.TypingArbitrary, focusDialog: false);
                }
            }
            dialog._xxxxx_xx__x_xx__xx__xx_ += delegate (object sender, EventArgs args)
            {
                bool flag5 = !flag2 && !flag3;
                // Result precedence: exactly one item in the dialog's collection, then a search
                // string, then the other string value. Only the first branch that applies runs.
                if (dialog.__xxxx__x_xxx_x____xxxx_.Count == 1)
                {
                    _xxx_xxx__xxx___xx_x___x thought = ____x___x_x__xx___xx_x__.__xxx__x____x__xx_xx___x(dialog.__xxxx__x_xxx_x____xxxx_[0].__xx_xx_x______x__xxxxxx).Thought;
                    ___xxx__x__xxx_xx_xx_xx(thought, flag5);
                }
                else if (dialog._xxx__xxxxxx__xxxxx__x_x != null)
                {
                    _x____xx_xxx_____xxx__x searchResult = ____x___x_x__xx___xx_x__.__x_xxxxxxxx__x_xxx(____x___x_x__xx___xx_x__._xxx__x__xxx_xx__xx_____.Id, ___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx.______xxxxxx__x_xxx_x__._xxx___xx__xx_x_x_xxxxxx(), dialog._xxx__xxxxxx__xxxxx__x_x, ___xx___xxx_xxxx__xxxx_x._xx_xx__xxx_x_x___x, default(Guid?), _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxxx___x_x_x____xxxxx, delayedStart: false, _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.______________x___xx_x_x);
                    // When the search returns no thoughts, nothing is applied.
                    if (searchResult.Thoughts.Count > 0)
                    {
                        ___xxx__x__xxx_xx_xx_xx(searchResult.Thoughts[0], flag5);
                    }
                }
                else if (dialog.____xx__xxx_xxxxx__x_xxx != null)
                {
                    // A selection with the flag gets replacement text built around the selected
                    // text. Otherwise the dialog's value goes to the other editor method.
                    if (__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx)
                    {
                        string text2 = _xxx_x__xx_xx__xxxxx_x_("\u009E", "<gÙH\u0093Ñó¨\u009D") + text + _xxx_x__xx_xx__xxxxx_x_("\u008Aö", "Üâ\\»\u0081") + dialog.____xx__xxx_xxxxx__x_xxx + _xxx_x__xx_xx__xxxxx_x_("\u0095", "");
                        __x____x____xx__x_xxx__._x___xxxx_xx___x_xxx__(text2, out var _, focusInProgram: false);
                    }
                    else
                    {
                        __x____x____xx__x_xxx__.__x__xx_xx___x___xxxxx_x(dialog.____xx__xxx_xxxxx__x_xxx);
                    }
                }
            };
            dialog.__x_x_x_x_xxxx_____xx_x += delegate (object sender, EventArgs args)
            {
                __x____x____xx__x_xxx__.___xxxx_xx___x__xx___x(selection, replaceParamsWithText: true);
            };
            dialog.Show();
        }
    }
}
