/*
 * Inserts links to thoughts into the notes editor and positions pop-ups against thought references
 * in its text. One method resolves a thought from the current selection or a stored selection, and
 * passes an ID to a callback; when several thoughts share the name, it first lets the user pick
 * one from a pop-up list. The insert method builds the link text from the callback's result. The
 * dialog method opens a dialog seeded from the selection or the existing text and applies the
 * user's choice, creating a new thought when a name is typed, replacing the current link text, or
 * inserting new text. The point lookup finds where a thought's reference sits in the text, so
 * other UI can be anchored to it.
 */
using Ixlerio;
using Ixlerio._x_xxx__xxx___x_x;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class ___x_x__xx_x___x_x__xxx_ : VBox, IIxlerioNotesEditor
    {
        #region Auto-Completion

        /// <summary>
        /// Uses the stored selection when it is set and otherwise reads the editor's current one.
        /// If the resolved thought is missing, nothing happens and the callback is never called.
        /// With zero or one exact name match the callback gets the original ID at once. With two or
        /// more, the callback runs later, only when the user picks an entry from the pop-up.
        /// </summary>
        internal void _x_x_xxxx_x_xx_xxx__x___(Action<Guid> onThoughtChosen)
        {
            Guid thoughtId;
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ thoughtSpan;
            if (__xx____xx___xxx______x_ == null)
            {
                var selection = _x____xx_xxx__x_x_____.__x_x_____xxxxxxx_x__x(__x_xx___xx_x_x__x___x);
                thoughtId = (Guid)selection.______xxx__x_xx_____xx_x;
                thoughtSpan = selection.___x__x_xx_xxx__xx__xxx_;
            }
            else
            {
                thoughtId = (Guid)__xx____xx___xxx______x_.______xxx__x_xx_____xx_x;
                thoughtSpan = __xx____xx___xxx______x_.___x__x_xx_xxx__xx__xxx_;
            }

            // The lookup result may carry a null thought, which ends the method without calling
            // the callback.
            var thought = _x_x_x__x_xxxxx______x_._xxxxx_x_x_x______xx__(thoughtId).Thought;

            int minWidth = 250; //The minimum width in the list.
            // The search text is cut to this length, but exact matches are compared against the
            // full, uncut thought text below.
            int maxLength = _x____x_xx_____x__x_xx_;
            if (thought != null)
            {
                string lText = thought._x_x___xx__x_xxxxx_x_x_;

                if (lText.Length > maxLength)
                    lText = lText.Remove(maxLength);

                var searchResults = _x_x_x__x_xxxxx______x_._xx_xx___x_x____xxx__x__(lText, SuggestionMode.___x__x_x______x_________xx___);

                // Only results whose search name equals the thought's full text count. Similar
                // names returned by the search do not trigger the chooser.
                var exactMatches = (from match in searchResults where match._x_x_____xxxx_xxxxxxxx.NameForSearch == thought._x_x___xx__x_xxxxx_x_x_ select match).ToList();

                if (exactMatches.Count > 1)
                {
                    var bounds = new Xwt.Rectangle();
                    // The pop-up is anchored at the on-screen point of the thought's span, so it
                    // opens next to the text being linked.
                    bounds.Location = __x_x_xx_xx_x___xx__x__x(thoughtSpan, false);

                    // Despite its name, this holds the longest length among the matches, measured
                    // on that string property. For example, lengths 120 and 300 give 300. That
                    // exceeds 250, so the width becomes 300, or the main window width if the
                    // window is narrower.
                    int minX = exactMatches.Find(candidate => candidate._xx__xx_x_x______x___xxx.Length == exactMatches.Max(other => other._xx__xx_x_x______x___xxx.Length))._xx__xx_x_x______x___xxx.Length;
                    bounds.Width = minWidth;
                    if (minX > minWidth)
                    {
                        bounds.Width = minX <= _x__x__x___x_x__xxxx_x.MainWindow.Width ? minX : _x__x__x___x_x__xxxx_x.MainWindow.Width;
                    }

                    // The pop-up is kept in a field so the Disposed handler below can clear it and
                    // other code can tell whether one is open.
                    _xx_x_xxx_xxx_____x__xx_ = new ____xx_____x_x____x_xx_(this, this, false, bounds, ParentWindow, _x_x_x__x_xxxxx______x_, null, true);

                    _xx_x_xxx_xxx_____x__xx_._x__xx_xx_xx__xxxxx_x_xx(_x__x__x___x_x__xxxx_x.MainWindow.Screen);

                    var items = new List<__x___x_xx__xxx_x__xx_x_>();
                    // Only the exact matches become list items, so the user chooses among thoughts
                    // with the same name.
                    items.AddRange(_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._x___xx____x__x_x______x.____x_____x____xx__xx_(exactMatches, false));

                    _xx_x_xxx_xxx_____x__xx_._____xx_x_x__xxxxxxx__x_(items);

                    // Each selection change records the item. The callback fires, and the pop-up
                    // closes, only for items of the checked type when the event's count is above
                    // zero.
                    _xx_x_xxx_xxx_____x__xx_._xxx_x__x____x___xxxx += (sender, e) =>
                    {
                        _____xx_x_xx_x_x_x___xx = e._xx_xxxx_x_x_xxxx_x__x__;
                        if (e._xx_xxxx_x_x_xxxx_x__x__.___x_x_xx_x__xx_x_xx is __x_____x_x__xx_x___ && e._xxxxxx____xxx_xx_xxxx_x > 0)
                        {
                            Guid chosenId = ((____xx_x___xx_x__xxxxx_x)e._xx_xxxx_x_x_xxxx_x__x__.___x_x_xx_x__xx_x_xx).Id;
                            onThoughtChosen(chosenId);
                            _xx_x_xxx_xxx_____x__xx_.Dispose();
                        }
                    };

                    // Clearing the field on dispose avoids keeping a reference to a closed pop-up.
                    _xx_x_xxx_xxx_____x__xx_.Disposed += (sender, e) =>
                    {
                        _xx_x_xxx_xxx_____x__xx_ = null;
                    };
                }
                else
                {
                    onThoughtChosen(thoughtId);
                }
            }
        }

        /// <summary>
        /// Returns null when either of the two flags is off or when the thought's ID does not occur
        /// in the searched range. The ID string is looked up between the start and end spans that
        /// the helper produces.
        /// </summary>
        internal Xwt.Point? _____xx_xxx____x__xx__xx(Guid thoughtId)
        {
            if (!__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xx_xx_x_x__xx_xx__ || !_____x_xx_xx_x_xxx_____.__xxx_xx_xxx____x__xx___)
                return null;

            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ startSpan, endSpan;

            __xx_xx_xx_xxxx_x_xxx._xx_____x__xxxx___x___x(_x_____x_xx_x____x___x_x, false, out startSpan, out endSpan);

            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ thoughtSpan = __xx_xx_xx_xxxx_x_xxx._xx__x_xxx_x_xx__x_xx(thoughtId.ToString(), startSpan, endSpan);

            if (thoughtSpan == Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx)
                return null;

            // The text is read from the container the found span refers to, so the search below
            // stays within that container.
            var text = __xx_xx_xx_xxxx_x_xxx.__x___x_x___xx_x_x_x_xxx(thoughtSpan._xxx_x__x_xx_xx_x_x_x_);

            // Searches backwards from the span's offset for the marker, so the point is placed at
            // the nearest marker before the ID.
            int index = text.LastIndexOf(___xx_x___xxxxx___x_x_("\u0014w\u00069C", ""), thoughtSpan.__xxxx__xx___x___xx____);

            // When no marker is found, the reported diagnostic includes the ID, and the ID's own
            // span is kept and used for the point.
            if (index == -1)
                _xx__x_xx_______x___xx_.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(string.Format("{0}", thoughtId)), 2295);
            else
                thoughtSpan = new Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___(thoughtSpan._xxx_x__x_xx_xx_x_x_x_, index);

            // Unlike the call in the chooser method, this passes true for the second argument.
            return __x_x_xx_xx_x___xx__x__x(thoughtSpan, true);
        }

        /// <summary>
        /// Links the selected text to a thought. With no selection, it only acts when the other
        /// object is set and its state equals the given value.
        /// </summary>
        internal void __x___x__xxx__x_x__xx___()
        {
            var selection = _x____xx_xxx__x_x_____.__x_x_____xxxxxxx_x__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
            if (selection == null)
            {
                if (_x__x__x_xx_x__xxxx__x_ != null && _x__x__x_xx_x__xxxx__x_._xx_xx__xx_____xxx_xx == __x_x_xx_x___x_x__xx____.__x_x___x_xxxx__xx_.___xx_x____x_x_x_____x___)
                    _xxxxx_x__xx_______xxx_(_x__x__x_xx_x__xxxx__x_);
                return;
            }

            // If the selection's two parts fail this check, a localised message is shown and no
            // thought lookup or insertion happens.
            if (!_x____xx_xxx__x_x_____._xx_xxx____xxx_xx_x__x(selection.___x__x_xx_xxx__xx__xxx_, selection._x__x___x_x___x_x__x_xx_))
            {
                string message = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("ãÛÏ§º\u0095³·\u0091\u0083\u0081ÔKgfvrLH`_--,\"4\u000B\u00054\u0016òËçû÷", "1Æ÷½"), 0, false);
                string subMessage = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("lFDRM\0(:.\u000E\u001AA?\u0013òêþðÄôËÙÙ\u00A0¾¸·±\u00A0\u0082\u0086·jdz", "÷¦{\u0008v\r\u0002"), 1, false);
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(message, subMessage);
                return;
            }
            // The insertion runs inside the callback. When several thoughts share the name, it
            // happens only after the user picks one from the pop-up.
            _x_x_xxxx_x_xx_xxx__x___(chosenId =>
            {
                string flowLink = __xx_xx_xx_xxxx_x_xxx.__x_x_x__xxxx_x___xx_x_(selection.___x__x_xx_xxx__xx__xxx_, selection._x__x___x_x___x_x__x_xx_, false);

                var thought = _x_x_x__x_xxxxx______x_._xxxxx_x_x_x______xx__(chosenId).Thought;
                string s = _xxxxx__xx_xxx_x_xxx_xx(thought);

                bool flowCreated;
                // The new text wraps the link target and the thought string with fixed pieces, and
                // it is applied over the selection's range.
                _x____xx_xxx__x_x_____._x__xx_x__xx__xx____xxxx(___xx_x___xxxxx___x_x_("!", "äPª\u009Az7SÌ") + flowLink + ___xx_x___xxxxx___x_x_("ð\u009C", "") + s + ___xx_x___xxxxx___x_x_("\u009F", "\u0098ôõ3\u000CÊ"), selection.___x__x_xx_xxx__xx__xxx_, selection._x__x___x_x___x_x__x_xx_, out flowCreated, false);
            });
        }

        /// <summary>
        /// Opens the link dialog, but only when the value looked up from the current position
        /// equals the expected field. If the position already holds a link, that link is handled by
        /// the other method instead and no dialog opens.
        /// </summary>
        internal void _xxx_xxx__xxx_x_xxxxxx__()
        {
            if (__xx_xx_xx_xxxx_x_xxx._x_x__xx__x__x__xxxxx__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_) != ___xx__xxx__xx_x____xxx)
                return;

            string linkText, existingLink;
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ linkSpan;
            bool isLinked;
            _x____xx_xxx__x_x_____.__x_x___x_xxx_____xx_xx_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, out linkText, out existingLink, out linkSpan, out isLinked);
            if (existingLink != null)
            {
                _x__xx___x_xx____x__x__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
                return;
            }

            Ixlerio._x_xxx__xxx___x_x._x_x__x________x_x selection = null;
            // A selection seeds the dialog only when this option is on and the position is not
            // already a link. A selection whose thought cannot be found is dropped.
            bool useSelection = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx__x_x__xx_xxxx_xx;

            if ((!_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx) && useSelection)
            {
                selection = _x____xx_xxx__x_x_____.__x_x_____xxxxxxx_x__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
                if (selection != null)
                {
                    if (_x_x_x__x_xxxxx______x_._xxxxx_x_x_x______xx__((Guid)selection.______xxx__x_xx_____xx_x).Thought == null)
                    {
                        selection = null;
                    }
                    else
                        _x____xx_xxx__x_x_____._x_xxx_xxxx_xxx_x_____x_(selection.___x__x_xx_xxx__xx__xxx_, selection._x__x___x_x___x_x__x_xx_, false);

                }
            }

            string message = "";
            string flowLink = "";

            // Read before the selection-changing calls below. The dialog's second event handler
            // passes it back to the editor.
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___x_x____x_xxxxx_x editState = _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_;

            bool isLink = _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx;

            if (!isLink && useSelection)
                _x____xx_xxx__x_x_____.__x_xx_x____xxxxxxx_xxx_(true, true);

            _x____xx_xxx__x_x_____._x_x__x_xxxxxxxxx____xx_();

            message = _x____xx_xxx__x_x_____._xx_x_x_xxx__xxxxxxxxx_x._x_x_xx_x_xxx_x_x__xxx__(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_, false);
            flowLink = __xx_xx_xx_xxxx_x_xxx.__x_x_x__xxxx_x___xx_x_(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, false);

            // This check runs after the selection may already have been changed above. On failure,
            // fixed localised texts are shown and no dialog opens.
            if (!_x____xx_xxx__x_x_____._xx_xxx____xxx_xx_x__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, _x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_))
            {
                string errorMessage = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText("7", 0, false);
                string subMessage = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText("8", 1, false);
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(errorMessage, subMessage);
                return;
            }

            var dialog = new ___x_xx__x_x_xxx___x_(_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx, true, true, true);
            // The dialog is placed at the on-screen point of the current position.
            dialog._x_x____x_xxx__xxx_x____(__x_x_xx_xx_x___xx__x__x(_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, false));


            bool hasLink = Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_xxxx_x_x__x__xx___._xxxx_xx_x_x_xx_xxxxxxx(flowLink);
            // A resolved selection takes priority: its thought's text fills the dialog. The
            // existing message is used only when there is no selection and the link target is not
            // valid.
            if (selection != null)
            {
                var x = _x_x_x__x_xxxxx______x_._xxxxx_x_x_x______xx__((Guid)selection.______xxx__x_xx_____xx_x).Thought;
                dialog.___x_xx_xx__x_____xx_xx_.__xx______x____xx_xx_x__ = x._x_x___xx__x_xxxxx_x_x_;
                dialog.___x_xx_xx__x_____xx_xx_._x___x__xx______x__x__x_();
            }
            else if (message != "" && !hasLink)
            {
                dialog.___x_xx_xx__x_____xx_xx_.__xx______x____xx_xx_x__ = message;

                if (isLink)
                    dialog.___x_xx_xx__x_____xx_xx_._x___x__xx______x__x__x_();
                else
                    dialog.___x_xx_xx__x_____xx_xx_._xx_xx_______x___xx_xx_x._x__xxxxx_xxxx__x_xxx(Ixlerio._xx__x__xx______xx.___xx__x___x_x_x_xx_xxx_x___, false, true);
            }

            dialog.__x_x____x_xxxx__xxxx_xx += (sender, args) =>
            {
                // A new flow is requested only when the position was neither a link nor had a
                // valid link target.
                var newFlow = !isLink && !hasLink;

                // Exactly one chosen item links to that thought. Otherwise a typed name creates a
                // thought under the current one, and the link uses the first thought returned, if
                // any. Failing both, the plain text entry replaces the current link text or is
                // inserted as new text.
                if (dialog._x_____x_xxxx_x_x_x_xx_.Count == 1)
                {
                    var t = _x_x_x__x_xxxxx______x_._xxxxx_x_x_x______xx__(dialog._x_____x_xxxx_x_x_x_xx_[0]._x___x__xx_______xx__xx).Thought;
                    _xx_x__x__xx__x___x___x_(t, newFlow);
                }
                else if (dialog._x__xxxxx______xxxxxx_x != null)
                {
                    var result = _x_x_x__x_xxxxx______x_._xx__x___x_x______xx_(((____xx_x___xx_x__xxxxx_x)_x_x_x__x_xxxxx______x_._____x_x__x__x_x_xx___x_).Id, WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_._xxx____x__x___xx___xxxx._xxxx_x___xxxxx__xx(), dialog._x__xxxxx______xxxxxx_x, __x___x_xx__xxx_xx___x_x.____xx__x_x__x_xx_xxx_x, default(Guid?), __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x, false, __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx_xx__x__x____xx_xx);
                    if (result.Thoughts.Count > 0)
                        _xx_x__x__xx__x___x___x_(result.Thoughts[0], newFlow);
                }
                else if (dialog._x_xx_xxxxx____x_x_x___x != null)
                {
                    if (_x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx)
                    {
                        bool replaced;
                        _x____xx_xxx__x_x_____.____xx_x__xxxx_xx_xx_xx(___xx_x___xxxxx___x_x_("J", "") + flowLink + ___xx_x___xxxxx___x_x_("\\ ", "") + dialog._x_xx_xxxxx____x_x_x___x + ___xx_x___xxxxx___x_x_("7", "Qç¨<õf\u008D"), out replaced);
                    }
                    else
                    {
                        _x____xx_xxx__x_x_____._xx_x_xx___xxxx___xxxxx(dialog._x_xx_xxxxx____x_x_x___x, false);
                    }
                }
            };


            // This handler passes the saved edit state back to the editor with true.
            dialog._x__xxxxxx_xxxxx_x___xxx += (sender, args) =>
            {
                _x____xx_xxx__x_x_____._xx_xxx__x___xx__xx__xxx(editState, true);
            };

            ((Window)dialog).Show();
        }
        #endregion
    }
}
