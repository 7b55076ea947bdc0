/*
 * The editor's link handling: it resolves the thought a link points to, finds where a thought's
 * link sits in the document as a point, rewrites the link under the caret, and opens a dialog to
 * create or edit a link over the current selection. ____xx_____x__xxx_x_x takes a callback and
 * either calls it at once or, when several thoughts share the exact name, shows a chooser popup
 * and calls it when the user picks one; _xxxx_x_xxx__xx__x_xx_xx builds on that callback. The
 * chooser popup is kept in __x_xx__x___xxx_xxxxx_xx, which is set back to null when the popup is
 * disposed. The dialog method captures the selection and any existing link before showing the
 * dialog, and restores the captured selection when the dialog raises _xx__xxxxxx_x_xx__xxx.
 */
using Xwt;
using System;
using System.Linq;
using System.Collections.Generic;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public partial class __x__xxxxxxx__x_xxx_____ : VBox, Ixlerio.Notes.IIxlerioNotesEditor
	{
       /// <summary>
       /// Uses the link held in __x_x_____xxxx___xx, or, when that field is null, the link found at
       /// _x_x_x__xx_x__x_x___xx_x. If the thought lookup returns null, onThoughtChosen is never
       /// called.
       /// </summary>
       internal void ____xx_____x__xxx_x_x(Action<Guid> onThoughtChosen)
       {
            Guid thoughtId;
            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition linkPosition;
            if(__x_x_____xxxx___xx == null)
            {
                var link = _xx__xxx_x_x_x_xx_x__._xx_x___x_x____xx_x__xx(_x_x_x__xx_x__x_x___xx_x);
                thoughtId = link.___x___xxx_x__x________x;
                linkPosition = link._xx_xx_x_x_x_xx__xxxxx__;
            }
            else
            {
                thoughtId = __x_x_____xxxx___xx.___x___xxx_x__x________x;
                linkPosition = __x_x_____xxxx___xx._xx_xx_x_x_x_xx__xxxxx__;
            }
            var thought = __xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(thoughtId).Thought;
           
            // Lower bound for the chooser popup's width.
            int minWidth = 250;
            int maxNameLength = ____xxxxx_x__xx_x_xx__x;
            if (thought != null)
            {
                // The name is cut to maxNameLength before searching. For example, with a limit of
                // 40, a 55-character name is searched by its first 40 characters.
                string name = thought.__x_x_xxx___x_x___x__x__.Length > maxNameLength ? thought.__x_x_xxx___x_x___x__x__.Remove(maxNameLength) : thought.__x_x_xxx___x_x___x__x__;
                var results = __xx_xx___x____xx_xxxx.__xxx__xxx___x_xx___x(name, WelreLio._xxxxx_____xx_xx__x_xxxx._x_x__xxx____xx__xx_x__.ExactName);
                // The search may run on a cut name, so only results whose NameForSearch equals the
                // full thought name count as matches.
                var matches = results.Where(c => c.__x_xxx__xx__x_xx_xx___x.NameForSearch == thought.__x_x_xxx___x_x___x__x__).ToList();
                // Only two or more exact matches need a choice. With zero or one match, the else
                // branch passes the original thoughtId, not a match's id.
                if (matches.Count > 1)
                {
                    // The popup is anchored at the link's position, converted with the false flag.
                    var bounds = new Rectangle() { Location = _____xxxxx_xx_xxx_x_xxx(linkPosition, false) };
                    // longest is the greatest __xx_____x_x__x____x length among the matches. Max
                    // is evaluated again for each element Find tests.
                    var longest = matches.Find(c => c.__xx_____x_x__x____x.Length == matches.Max(m => m.__xx_____x_x__x____x.Length)).__xx_____x_x__x____x.Length;
                    bounds.Width = minWidth;
                    // Width is clamped between minWidth and the current window's width. For
                    // example, lengths 120 and 300 in a 280-wide window give 280, and a longest of
                    // 100 keeps 250.
                    if (longest > minWidth)
                        bounds.Width = longest <= ((WindowFrame)__x___x_x__xxxx_xx_x___x.Current).Width ? longest : ((WindowFrame)__x___x_x__xxxx_xx_x___x.Current).Width;                  
                    __x_xx__x___xxx_xxxxx_xx = new _xxx____x_x_____xxx____x(this, this, false, bounds, ParentWindow, __xx_xx___x____xx_xxxx, null, true);
                    __x_xx__x___xxx_xxxxx_xx.___xx__x_xxxxx_xxx_x__xx(((WindowFrame)__x___x_x__xxxx_xx_x___x.Current).Screen);
                    List<___xx___xx_____x_xx_x___> items = new List<___xx___xx_____x_xx_x___>();
                    items.AddRange(__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x.__x___x_x_x__xxxxx__xx_._xxx_x_x__xxx____xx_x_x_(matches, false));
                    __x_xx__x___xxx_xxxxx_xx._xx_x_x_x___x__xxx_x_x_x(items);
                    // Every selection is stored in ____x_xx_xxx___x_x_xx_xx. The callback runs and
                    // the popup is disposed only when the item's payload is the
                    // _xxx_x__x_x_x_____xx__x type and ___xx___x_xx_xxxx_xxx_xx is above zero.
                    __x_xx__x___xxx_xxxxx_xx._x_x___x_xxxxxx_x_x_xxx += (sender, e) =>
                    {
                        ____x_xx_xxx___x_x_xx_xx = e.____x__xxxxxxx___xxxx__;
                        if (e.____x__xxxxxxx___xxxx__._xxxx_xx_xxxx_x_x__x__xx is WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x && e.___xx___x_xx_xxxx_xxx_xx > 0)
                        {
                            Guid chosenId = ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x)e.____x__xxxxxxx___xxxx__._xxxx_xx_xxxx_x_x__x__xx).Id;
                            onThoughtChosen(chosenId);
                            __x_xx__x___xxx_xxxxx_xx.Dispose();
                        }
                    };
                    // Clearing the field on Disposed keeps it non-null only while a popup is
                    // alive.
                    __x_xx__x___xxx_xxxxx_xx.Disposed += (sender, e) => __x_xx__x___xxx_xxxxx_xx = null;
                    // The callback is deferred to the popup's selection handler.
                    return;
                }
                else
                    onThoughtChosen(thoughtId);
            }
        }
        /// <summary>
        /// Returns null when either flag is off or the thought id text is not found between the
        /// bounds from ShowSystemMenu. Otherwise it returns the point of the found position.
        /// </summary>
        internal Point? ___x_xxx____xxxx__x___x(Guid thoughtId)
        {
            if (!_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_x____x__xxxx_x_xxx_xx || !____xxx_x__x__xxx_x____x.__x_x____xx_xxxxx____xx)
                return null;
            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition start, end;
            // Only the start and end outputs are used; they bound the search below.
            ___x_xx_xx_xxxx___xx____.ShowSystemMenu(__x_xxxxxx__x_xx__xxxx, false, out start, out end);

            var found = ___x_xx_xx_xxxx___xx____.__xxx_xxx_x______xx___xx(thoughtId.ToString(), start, end);
            // The _____xx__xx_xxx_xxx_x sentinel means the id text was not found.
            if(found == Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition._____xx__xx_xxx_xxx_x)
                return null;
            // Searches backward from the found offset within the same element's text, so the
            // position moves to the last occurrence at or before it.
            var index = ___x_xx_xx_xxxx___xx____._xxx_xxxxxxxxxx_xxxxxx_x(found.__xxx_x___x____x_xxxx).LastIndexOf(_x_xxx_______xxx_xx___xx("\u0083þ½°Ü", "½ß\u00056A\u0099"), found._____x_x_xx____x____x___);
            if (index == -1)
            {
                // When the backward search fails, a message with the thought id is logged and the
                // position where the id was found is kept.
                ___x_x__xx__x__x_x_xx_xx._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("", "@\u009C\u00ADóQ]ê·oé") + $"{thoughtId}"));
            }
            else
                found = new Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition(found.__xxx_x___x____x_xxxx, index);
            // Unlike the other call sites, this one passes true.
            return _____xxxxx_xx_xxx_x_xxx(found, true);
        }
        /// <summary>
        /// With no link at the selection start, this only acts when _xx_xx_xx__x__x_xxxx_xx_ has
        /// the Scope kind. A failed range check shows a message and stops.
        /// </summary>
        internal void _xxxx_x_xxx__xx__x_xx_xx()
        {
            var link = _xx__xxx_x_x_x_xx_x__._xx_x___x_x____xx_x__xx(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
            if (link == null)
            {
                if (_xx_xx_xx__x__x_xxxx_xx_ != null && _xx_xx_xx__x__x_xxxx_xx_._x___xx_xxxx_xxxx__x_x_ == WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.Scope)
                    ___x__xxxxx__xx___xx__x(_xx_xx_xx__x__x_xxxx_xx_);
                return;
            }
            if (!_xx__xxx_x_x_x_xx_x__._xx_xxxx_xx_x_x_______x_(link._xx_xx_x_x_x_xx__xxxxx__, link.__x_x__xx_xxxx_x_x__x_x_))
            {
                string title = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("", "úX\u0093\u001B¹\n\u000F&Q\u0099µ¯d"), 0, false);
                string message = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("", "½ÖcU"), 1, false);
                _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(title, message);
                return;
            }
            // The replacement runs only once a thought is resolved, which may happen later through
            // the chooser popup.
            ____xx_____x__xxx_x_x(targetId =>
            {
                // The source text is read inside the callback, so it reflects the document when
                // the choice is made.
                string sourceText = ___x_xx_xx_xxxx___xx____._x__x__x___x_xxx__xx_(link._xx_xx_x_x_x_xx__xxxxx__, link.__x_x__xx_xxxx_x_x__x_x_, false);
                var target = __xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(targetId).Thought;
                string targetText = _xxxxx_______x___xx__xxx(target);
                bool handled;
                // The link's range is rewritten with a string that wraps sourceText and targetText
                // in three fixed pieces. The handled result is not used.
                _xx__xxx_x_x_x_xx_x__.____x_xxxx__xxx_____xxx(_x_xxx_______xxx_xx___xx("£", "\u0085\u0091Á ?N^`1M\u0001\u0007°óÓ³Ù") + sourceText + _x_xxx_______xxx_xx___xx("Í¿", "1<`ÂR©±2\u000B\u001B") + targetText + _x_xxx_______xxx_xx___xx("\u0090", "0¹¤+¿"), link._xx_xx_x_x_x_xx__xxxxx__, link.__x_x__xx_xxxx_x_x__x_x_, out handled, false);
            });
        }

        internal void __x__xxx_x_xx__xx____x()
        {
            // Proceeds only when the value for the selection start's element equals
            // _x_x_xxxxx__xx_xx___xx_.
            if (___x_xx_xx_xxxx___xx____._x_xxx_x_xxxx_x__xxx__(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx) != _x_x_xxxxx__xx_xx___xx_)
                return;
            string linkText, linkError;
            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition linkPosition;
            bool linkFlag;
            _xx__xxx_x_x_x_xx_x__._x_xxxx__xx___x_xxx__xx_(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, out linkText, out linkError, out linkPosition, out linkFlag);
            // A link error at the selection start is passed to _x_x_x__x__x_xxx_x__xx_x, and no
            // dialog is shown.
            if (linkError != null)
            {
                _x_x_x__x__x_xxx_x__xx_x(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
                return;
            }
            Ixlerio.belretec._x__x_x___x_xx_x_xx_xx existingLink = null;
            bool linkingEnabled = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.___xx_xxxx_xx__xx____xx;
            // An existing link is looked up only for a non-empty selection with linking enabled. A
            // link whose thought no longer resolves is treated as absent.
            if (!_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x && linkingEnabled)
            {
                existingLink = _xx__xxx_x_x_x_xx_x__._xx_x___x_x____xx_x__xx(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
                if (existingLink != null)
                {
                    if (__xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(existingLink.___x___xxx_x__x________x).Thought == null)
                        existingLink = null;
                    else
                        _xx__xxx_x_x_x_xx_x__._x_xxxx_x__xxx__xxx___x(existingLink._xx_xx_x_x_x_xx__xxxxx__, existingLink.__x_x__xx_xxxx_x_x__x_x_, false);
                }
            }
            string selected = "";
            string selectedText = "";
            // Captured before the calls below can change the selection, so the close handler can
            // restore it.
            Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x___x____xx__x__xx selection = _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x;
            // Also captured early; the later checks use this saved value.
            bool selectionEmpty = _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x;
            if (!selectionEmpty && linkingEnabled)
                _xx__xxx_x_x_x_xx_x__.__xxxx_x__x___x_xx_x_(true, true);
         
            // selected and selectedText are read after these calls, from the selection as it then
            // stands.
            _xx__xxx_x_x_x_xx_x__.___xxxx__xx__x__x_x___x_();
            selected = _xx__xxx_x_x_x_xx_x__._xxx_xxx_xx___xx____x.___xx___xxx_xx_xxxx_x_(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x, false);
            selectedText = ___x_xx_xx_xxxx___xx____._x__x__x___x_xxx__xx_(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, false);
            // Same range check as in _xxxx_x_xxx__xx__x_xx_xx, with its own message.
            if (!_xx__xxx_x_x_x_xx_x__._xx_xxxx_xx_x_x_______x_(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__))
            {
                string title = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("", ""), 0, false);
                string message = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("\u0091\u0089\u0099\u0091\u0088FnxlpT\u0003}U4(<>:6\t\u001F\u001FâüæùóâÄÀõ©©¥", ";²\u0085l¯³"), 1, false);
                _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(title, message);
                return;
            }
            var dialog = new ________xx_x_xxxxx_____x(__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x, true, true, true);
            dialog._x____x__xx_xxxxx_x_x_xx(_____xxxxx_xx_xxx_x_xxx(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, false));
            bool ignoreSelectedText = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._xxxx_x__x_x_____xxxx(selectedText);
            // The existing link's thought name takes priority over the selected text as the
            // dialog's prefill. Selected text is used only when it is non-empty and not flagged by
            // the check on selectedText.
            if (existingLink != null)
            {
                var linkedThought = __xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(existingLink.___x___xxx_x__x________x).Thought;
                dialog.___x_x__xx_xxxx__xx_x_._x__xxxx_x_x_xxx__x = linkedThought.__x_x_xxx___x_x___x__x__;
                dialog.___x_x__xx_xxxx__xx_x_._x_x_x____xxx_xxx_xx___();
            }
            else if (selected != "" && !ignoreSelectedText)
            {
                dialog.___x_x__xx_xxxx__xx_x_._x__xxxx_x_x_xxx__x = selected;
                // With no original selection the field gets the other call. Otherwise its whole
                // content is selected.
                if (selectionEmpty)
                    dialog.___x_x__xx_xxxx__xx_x_._x_x_x____xxx_xxx_xx___();
                else
                    dialog.___x_x__xx_xxxx__xx_x_.__xx____x___xxx__xx___x._x_x_x_xxx__x____xx_xxx(Ixlerio.__x__x_x__x_x__x_____.SelectAll, false, true);
            }
            dialog.___x__x___xxx______x_xx += (object sender, System.EventArgs args) =>
            {
                // The selection is kept only if there was one and its text was not flagged.
                bool keepSelection = !selectionEmpty && !ignoreSelectedText;
                // Exactly one chosen item links straight to that thought.
                if (dialog.__x____xxx_x_x_x_xxx_x_x.Count == 1)
                {                    
                    var chosen = __xx_xx___x____xx_xxxx._xx__x_xxxxx___x_x_x(dialog.__x____xxx_x_x_x_xxx_x_x[0]._xxx___xxxx__x_x____xxx).Thought;
                    _xxxx_x__x__x_x__x_xx___(chosen, keepSelection);
                    return;
                }
                // Otherwise a non-null _xx_xxx_x_xx_xx_xxxxxx requests a Child thought from the
                // root. The first returned thought is linked, and an empty result ends the handler
                // without linking.
                if (dialog._xx_xxx_x_xx_xx_xxxxxx != null)
                {
                    var related = __xx_xx___x____xx_xxxx.______x___xxx__xxx_xxx(__xx_xx___x____xx_xxxx._xxx_____xx___x_xxx_xx__.Id, WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx._x_x___xxxx_x_xxx_xxxx_x._x__x___x__xxx_x_x_xxxxx(),
                        dialog._xx_xxx_x_xx_xx_xxxxxx, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Child, null, _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xx_x_x_xx_xxx_x___xx__, false, _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.___x_xx_xxxxx__x_x___);
                    if (related.Thoughts.Count > 0)
                    {
                        _xxxx_x__x__x_x__x_xx___(related.Thoughts[0], keepSelection);
                        return;
                    }
                }
                else if (dialog._x_x_xxxxxxxxx__x_xx_xx_ != null)
                {
                    // This checks the selection at the time of the event, not the captured
                    // selectionEmpty. An empty one gets an inserted string built from selectedText
                    // and the dialog value.
                    if (_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x)
                    {
                        bool handled;
                        _xx__xxx_x_x_x_xx_x__._x__x_x__xxx_xxx_x_xxx_x(_x_xxx_______xxx_xx___xx("Ú", "qÄ\u00156|]é\u009C") + selectedText + _x_xxx_______xxx_xx___xx("\u00ADß", "") + dialog._x_x_xxxxxxxxx__x_xx_xx_ + _x_xxx_______xxx_xx___xx("i", ""), out handled);
                        return;
                    }
                    _xx__xxx_x_x_x_xx_x__._xx__xxxx_x_______xx_xx_(dialog._x_x_xxxxxxxxx__x_xx_xx_, false);
                }
            };
            dialog._xx__xxxxxx_x_xx__xxx += (object sender, System.EventArgs args) =>
            {
                // Restores the selection captured before the dialog opened.
                _xx__xxx_x_x_x_xx_x__._x_x_xxxx_x_xxxxxx___xxx(selection, true);
            };
            // Show returns at once; all outcomes come through the two handlers.
            dialog.Show();
        }
   }
}
