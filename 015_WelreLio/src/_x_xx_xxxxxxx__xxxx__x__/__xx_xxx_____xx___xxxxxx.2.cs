/*
 * Handles editor events for this notes editor, which is an Xwt VBox: key presses, magnify
 * gestures, selection moves, double clicks on words and context menus. It also turns a block of
 * text into a new note. The key handler reads the link text under the caret and sends it to one of
 * three link actions, chosen by the key. Both link helpers, and the selection handler, write the
 * parsed link into one shared field. The selection handler sets that field again or clears it, and
 * both helpers clear a static value before parsing. The note-creating method takes the first
 * non-blank line as the title and the rest as the body.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio;
using Ixlerio._x_xx___x_xxx_x_x___xxx_;
using Ixlerio.___xxx________xx_xxx___;
using CalsaVia;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._x_x__xxxx__x_xxxx_x;
using WelreLio._x_x__xxxx__x_xxxx_x._x__x__xx_xx____xx_x_;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x_x_x__x_xx_x___x;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public partial class __xx_xxx_____xx___xxxxxx : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Converts the editor's key event into an Xwt KeyEventArgs. When that conversion gives
        /// null, nothing happens at all, and KeyPressed is not raised either. Return or Enter is
        /// handled in two places. If the field checked below is non-null, it is handled first.
        /// Because the link switch still runs afterwards, a single Return press can trigger both
        /// actions.
        /// </summary>
        private void _xx_xxx_xx__x_x___xxx(object sender, EditorKeyEventArgs e)
        {
            KeyEventArgs keyEventArgs = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._x__xxx_x__x_x_____xxxx_(e);
            if (keyEventArgs != null)
            {
                if (__xx___xx_x__xxxxxx_xx != null && ((keyEventArgs.Key == Key.Return || keyEventArgs.Key == Key.NumPadEnter)))
                {
                    // Marks the key as handled, which later keeps the event from reaching
                    // KeyPressed subscribers.
                    __xx___xx_x__xxxxxx_xx.__x_x__x__x_x_x_xxx_x_x_(_______x____x____xxxx, 1, false);
                    e.Handled = true;
                }
                // Link handling runs only when this property gives a non-empty string. Any other
                // key with a link present falls through to KeyPressed.
                var t = __x_x_xxxxx__x__x___;
                if (!string.IsNullOrEmpty(t))
                {
                    switch (keyEventArgs.Key)
                    {
                        case Key.BackSpace:
                        case Key.Delete:
                            _x_x___xx_x____xxx_____(t);
                            e.Handled = true;
                            break;
                        case Key.Space:
                            // The two -1 arguments and the current caret position make a link
                            // event out of the keyboard press. It is then handled the same way as
                            // a click, through the same handler.
                            var linkInfo = new LinkEventArgs(t, -1, -1, _xx_x_x_xx____xxx_x____.Selection.Caret, false);
                            _x_x_x_x_x_xxxxx_xx_x___(sender, linkInfo);
                            e.Handled = true;
                            break;
                        case Key.Return:
                        case Key.NumPadEnter:
                            _x__x_xxx___xxx__x_x_x(t);
                            e.Handled = true;
                            break;
                    }
                }
                // Runs only when none of the branches above claimed the key. Whatever Handled
                // value the subscribers set is copied back onto the editor event.
                if (!e.Handled)
                {
                    KeyPressed?.Invoke(this, keyEventArgs);
                    e.Handled = keyEventArgs.Handled;
                }
            }
        }
        /// <summary>
        /// Backspace/Delete path. It parses the link into the shared field, then asks the user to
        /// confirm before a command is dispatched. A Thought link with no thought id, or a
        /// CalendarEvent link with no event id, ends without a dialog. A confirmation whose answer
        /// is not the first button also ends without any action. Any other link kind throws.
        /// </summary>
        private void _x_x___xx_x____xxx_____(string link)
        {
            _x_x__xx___x_x_xxxx___x.___x_xxx_x__xxxx_x_x_xxx = null;
            _x_______x_x___xx_x_xx__ = new _xxxxx______xxxx_xx_xx_(link);
            switch (_x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_)
            {
                case _xxxxx____x__xx_x_xx_x_x.Thought:
                    if (_x_______x_x___xx_x_xx__._xxx__xx__x_xxx__xx_x__x.HasValue)
                    {
                        // Looks up the thought by the parsed id through the model cast. Its Name
                        // is put into the localized message below.
                        var thought = ((__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxx__xxxx___x___x_x__).____x_x_xx__xxx_xxxx__x(_x_______x_x___xx_x_xx__._xxx__xx__x_xxx__xx_x__x.Value);
                        var path = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("ÐòÃÅßÐ\u0090\u0081©¿¿\u0095\u008D®\u0082\u0089do{wDF[\u0018i-?><", "\",ôQAÆ\u0010"), 0, false);
                        var text = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("t^_)#4t%\r\u0003\u0013\táÊæíÁÄÆØÙ\u00AD¾ÿ\u0095º\u0095\u009E\u0095\u009Cf", ""), new string[] { thought.Name });
                        var strCancel = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("OaoVF^\u0019q\u000E", "\u0097Á5~ÇíÅ"), 0, false);
                        // The dialog gets a localized first string, a message and two button
                        // labels. The command runs only when the returned string equals the first
                        // label, strCancel. Any other result falls through to the break.
                        if (_x__x_x__x_xxxx________x.__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(path, text, new string[2]
                        {
                            strCancel,
                            _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("", "û½r$;.F\u001DQ«½"), 0, false)
                        }) == strCancel)
                        {
                            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___.____xx___xx__xxxxx_____>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x.____xxx_x___xx_x______x_));
                            return;
                        }
                    }
                    break;
                case _xxxxx____x__xx_x_xx_x_x.CalendarEvent:
                    if (_x_______x_x___xx_x_xx__._x_xxxxxxxx__xx_xxxxxx.HasValue)
                    {
                        // The null-forgiving operator assumes the looked-up item always has a
                        // CalendarEvent. A missing one would surface later as a null dereference
                        // when NameForSearch is read.
                        var thought = ((__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxx__xxxx___x___x_x__)._xxx_xx_xxxxxx__x_xxx_x_(_x_______x_x___xx_x_xx__._x_xxxxxxxx__xx_xxxxxx.Value).CalendarEvent!;
                        var path = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("þ¨©£¹ºÊ¯\u0097\u0095d|jU|HN\\]!5\u000B#9\r\u001E_,\u0016òáñ", "úó]nI\u008F"), 0, false);
                        var text = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("\u000E893\t\nZ?çåõãûæÍßß¯¬®¤\u0098\u0092\u008E\u009C\u008D/EjenELW", "¬»\u001BÆ±\u0002á\u000Fî=÷"), new string[] { thought.NameForSearch });
                        var strCancel = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("³\u008Dtsa{2la", "eÀ\u0085Ft=\u00946"), 0, false);
                        if (_x__x_x__x_xxxx________x.__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(path, text, new string[2]
                        {
                            strCancel,
                            _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("~6>%71H.\u0015\u0015áìü", ""), 0, false)
                        }) == strCancel)
                        {
                            // The event id is stored in this static property before the command is
                            // dispatched. This is the only difference from the Thought branch
                            // apart from the command type.
                            _xxxx__x__x___xx_xxx____.___x________x____xxx__x_._x_x__xxxx_xxx_x___xxxx_.____xx__x__xxx_x_x_xxxx.__x__xx__xx___xxx_ = _x_______x_x___xx_x_xx__._x_xxxxxxxx__xx_xxxxxx;
                            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___._x_x__xxxx_xxx__xxx__xxx>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x.____xxx_x___xx_x______x_));
                            return;
                        }
                    }
                    break;
                default:
                    throw new Exception(__xx__x_x_x_____x_xx_("", "A\nw\u0087P/i¤n9|\u009B") + _x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_);
            }
        }
        /// <summary>
        /// Return/Enter path. It parses the link the same way as the Backspace/Delete helper but
        /// asks for no confirmation. A Thought link dispatches one command type directly. A
        /// CalendarEvent link stores the event id in the same static property and then dispatches a
        /// different command. Unknown kinds throw, with the kind appended to the message.
        /// </summary>
        private void _x__x_xxx___xxx__x_x_x(string link)
        {
            _x_x__xx___x_x_xxxx___x.___x_xxx_x__xxxx_x_x_xxx = null;
            _x_______x_x___xx_x_xx__ = new _xxxxx______xxxx_xx_xx_(link);
            switch (_x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_)
            {
                case _xxxxx____x__xx_x_xx_x_x.Thought:
                    __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___._x_x___x_x__xxxxxxx>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x.____xxx_x___xx_x______x_));
                    return;
                case _xxxxx____x__xx_x_xx_x_x.CalendarEvent:
                    _xxxx__x__x___xx_xxx____.___x________x____xxx__x_._x_x__xxxx_xxx_x___xxxx_.____xx__x__xxx_x_x_xxxx.__x__xx__xx___xxx_ = _x_______x_x___xx_x_xx__._x_xxxxxxxx__xx_xxxxxx;
                    __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___.__xx____xxx_____x_xx>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x.____xxx_x___xx_x______x_));
                    return;
                default:
                    throw new Exception(__xx__x_x_x_____x_xx_("", "") + _x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_);
            }
        }
        /// <summary>
        /// Each magnify gesture multiplies the field by the gesture's factor, so the effect
        /// compounds. Starting from 1.0, two gestures of 1.2 give 1.0 × 1.2 × 1.2 = 1.44.
        /// </summary>
        private void _______x____xxxxx_xx_x_x(object sender, MagnifyEventArgs e)
        {
            ______x__x__xx_x_x_x_x__ *= e.________xx_x____xxxx__x;
        }
        /// <summary>
        /// Gets the element type at the start of each of the two ranges in the event. Depending on
        /// which pair of types occurs, it calls cleanup methods or the mode method with true or
        /// false. It then recomputes or clears the shared link field.
        /// </summary>
        private void _xxxxxxx_x____x_xxxxx_(object sender, ____x_x_x_xx_x__xx__xxx e)
        {
            var elementType = __xxx__xxxx_x_x_xx_x_x__._____xx__x__x__x__xxx__x(e.__xx___xx_xxx_xx__xxx_.Start);
            var targetType = __xxx__xxxx_x_x_xx_x_x__._____xx__x__x__x__xxx__x(e._xx_xxxxxx_xxx_x_x____.Start);
            // Moving from the first compared type to anything other than itself or the second
            // compared type runs a single cleanup call.
            if (elementType == ___xxx_xx__x_____x____ && targetType != ___xxx_xx__x_____x____ && targetType != _x__x_xxx_xx__xxx_x__x_x)
            {
                _xx___x____xxxxxx__x();
            }
            // Moving away from the second compared type runs that same cleanup call, plus one
            // more.
            if (elementType == _x__x_xxx_xx__xxx_x__x_x && targetType != _x__x_xxx_xx__xxx_x__x_x)
            {
                _xx___x____xxxxxx__x();
                ___xx___xxx___xx_xxxx_();
            }
            // The true call covers moves from the third, fourth or second type into the first
            // type. The false branch covers moves from the second type into the third or fourth,
            // and from the first type into the fourth or third. All other pairs call neither.
            if (
                (elementType == __x_____x___xx__xxx_x_x ||
                elementType == ___xx_xxxxx_xx_x__x__xx_ ||
                elementType == _x__x_xxx_xx__xxx_x__x_x) &&
                (targetType == ___xxx_xx__x_____x____)
                )
            {
                __x_xxx_xx_x____x__x_x._x____xx_x_x_x_x__xxxxx_(___x_xx_xxxxxxxxxx____xx, ____x_xx_x_xxx_xx__xxx_, true);
            }
            else if (
                (elementType == _x__x_xxx_xx__xxx_x__x_x &&
                (targetType == __x_____x___xx__xxx_x_x ||
                (targetType == ___xx_xxxxx_xx_x__x__xx_))) ||
                (
                elementType == ___xxx_xx__x_____x____ &&
                (targetType == ___xx_xxxxx_xx_x__x__xx_ ||
                targetType == __x_____x___xx__xxx_x_x))
                )
            {
                __x_xxx_xx_x____x__x_x._x____xx_x_x_x_x__xxxxx_(___x_xx_xxxxxxxxxx____xx, ____x_xx_x_xxx_xx__xxx_, false);
            }
            // Cleared on every call, before the link check, whatever the outcome.
            __x__x__xxxxxx_x__xx_x_ = null;
            // Only links that start with the link type's prefix constant rebuild the shared field.
            // The rebuilt field records the start of the second range. Any other case leaves the
            // field null, so a later key press that depends on it finds nothing.
            if (__xxx__xxxx_x_x_xx_x_x__.TryGetLink(e._xx_xxxxxx_xxx_x_x____, out var s) && s.StartsWith(_xxxxx______xxxx_xx_xx_._x_xx__xx_xx_xxxxxxx__))
            {
                _x_x__xx___x_x_xxxx___x.___x_xxx_x__xxxx_x_x_xxx = null;
                _x_______x_x___xx_x_xx__ = new _xxxxx______xxxx_xx_xx_(s)
                {
                    __xx_xxxx___xx_xxx__x_xx = e._xx_xxxxxx_xxx_x_x____.Start
                };
                return;
            }
            _x_______x_x___xx_x_xx__ = null;
        }
        /// <summary>
        /// Acts only on a click count of exactly 2. Single clicks and triple clicks are ignored.
        /// Clicked text must start with one of two prefixes, and must contain a terminator after
        /// the id. The text between them must parse as a Guid. Every failing case logs a message
        /// that ends with the clicked text.
        /// </summary>
        private void __x_xx_xxxxx____x_xx__xx(object sender, WordClickEventArgs e)
        {
            if (e._xx___x_xxxxxxx_x__x_x == 2)
            {
                var strUrlNote = _xx_x_x_xx____xxx_x____.____x__xxxx__xx____xxx__ +(__xx__x_x_x_____x_xx_("è", "\u009C3Á6\u0088Il"));
                var strUrlNoteNote = _xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.___x_x_xxx_x__xxx_xx_x + (__xx__x_x_x_____x_xx_("i", ""));

                if (e._xxxx__x_xxxxx__xxx_xx_x.StartsWith(strUrlNote) ||
                    e._xxxx__x_xxxxx__xxx_xx_x.StartsWith(strUrlNoteNote))
                {
                    // The first prefix is checked first. If both prefixes match, its length is the
                    // one used. For a prefix of length 10, text such as prefix + guid + terminator
                    // + rest becomes guid + terminator + rest.
                    var prefixLength = e._xxxx__x_xxxxx__xxx_xx_x.StartsWith(strUrlNote)
                        ? strUrlNote.Length
                        : strUrlNoteNote.Length;

                    var guidStrWithOtherText = e._xxxx__x_xxxxx__xxx_xx_x.Substring(prefixLength);
                    var endOfGuidStrIdx = guidStrWithOtherText.IndexOf(__xx__x_x_x_____x_xx_("E", "ÜAJ\u0003Ç¸¹1\u0099\u008D\u00A0ô¥sMi]V"));
                    if (endOfGuidStrIdx != -1)
                    {
                        // Remove keeps only the characters before the terminator. Guid.TryParse
                        // then accepts the standard Guid formats, and anything else goes to the
                        // error log below.
                        guidStrWithOtherText = guidStrWithOtherText.Remove(endOfGuidStrIdx);
                        if (Guid.TryParse(guidStrWithOtherText, out Guid thoughtId))
                        {
                            // Handled is set only when the Guid parses. Failed parses leave the
                            // click to other handlers.
                            e.Handled = true;
                            _x_x__xx___x_x_xxxx___x.____x_____xxxxxx_x__x_x_(thoughtId);
                        }
                        else
                        {
                            _____x_xxxx_____x_x_____._xxxx_xx_x_x__x_x(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__xx__x_x_x_____x_xx_("\u0003-:6\u0004\u000CO\u0002\u0012¤ûóëÓÂ\u008EÔØ§¸´«¬ÜÍ", "\u0080ÄK´\u0089bÖ") + e._xxxx__x_xxxxx__xxx_xx_x));
                        }
                    }
                    else
                    {
                        _____x_xxxx_____x_x_____._xxxx_xx_x_x__x_x(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__xx__x_x_x_____x_xx_("@}hQ@^P\u001E,!2=\u0004H\n\u000E\táåáðÏÉ\u0094\u0095", "#Qm+Ö") + e._xxxx__x_xxxxx__xxx_xx_x));
                    }
                }
                else
                {
                    _____x_xxxx_____x_x_____._xxxx_xx_x_x__x_x(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__xx__x_x_x_____x_xx_("", "®Ë;;Õ\u0095@\u0013") + e._xxxx__x_xxxxx__xxx_xx_x));
                }
            }
        }
        private void _xx_xxxxx__x__xxxx__xx__(object sender, EventArgs e)
        {
            // The null-conditional call makes this a no-op while the field is null.
            _x_x___x__x_xx___xxxx___?._xx_xxxxxx_xxx___xx__xxx();
        }
        /// <summary>
        /// Shifts the point by the parent's bounds offset, then moves it up by a fixed amount. For
        /// bounds X=100, Y=50, a point (10, 20) and an offset of 30, the menu opens at (110, 40).
        /// Only two of the six menu kinds receive menuItems. A menu type not in the switch shows
        /// nothing.
        /// </summary>
        private void _xx_xx_xx__x___xx_xx____(_x_xxx__xxxxx____x_____ menuType,
            double x, double y, List<MenuItem>? menuItems = null)
        {
            Rectangle paBounds = _xxx____x_xx___xx_xx.ParentBounds;
            x += paBounds.X;
            y += paBounds.Y;
            y -= _x_xxxx______xx__xxx_x_x.___xxx_xxxxxxx__x___x__;
            switch (menuType)
            {
                case _x_xxx__xxxxx____x_____.___xxx____xxxx_xxxx___x_:
                    __x___xxxxxxxxx___xxx_xx._____x___x__x_xx__x_x(_xxx____x_xx___xx_xx.Parent, x, y, menuItems);
                    break;
                case _x_xxx__xxxxx____x_____._xx_xx_xxx_x___xx_xxxxx_:
                    __x___xxxxxxxxx___xxx_xx._______xx_x__xxx_xx____(_xxx____x_xx___xx_xx.Parent, x, y);
                    break;
                case _x_xxx__xxxxx____x_____._x_xx_x_xxxx_xx_x___x__:
                    __x___xxxxxxxxx___xxx_xx._xx___xx___x_xx_xx__xxx_(_xxx____x_xx___xx_xx.Parent, x, y, menuItems);
                    break;
                case _x_xxx__xxxxx____x_____._xx_x__xx_____x__xx_xx:
                    __x___xxxxxxxxx___xxx_xx._x___xxxx_x_x___x_xxx___(_xxx____x_xx___xx_xx.Parent, x, y);
                    break;
                case _x_xxx__xxxxx____x_____._xxxx_x__x_______x___xxx:
                    __x___xxxxxxxxx___xxx_xx._xx__x_xx___x__xxx___x(_xxx____x_xx___xx_xx.Parent, x, y);
                    break;
                case _x_xxx__xxxxx____x_____.____x_x_xx_x_x__xxxx:
                    __x___xxxxxxxxx___xxx_xx.___xx_x__xxx___xxxx___(_xxx____x_xx___xx_xx.Parent, x, y);
                    break;
            }
        }

        internal bool _xx__x_xx_x__xx_xx()
        {
            // When this flag is set the result is false, whatever the selection holds.
            if (__xxx__xxxx_x_x_xx_x_x__.__xxxxxxxxx___x_xxxxx_x)
            {
                return false;
            }
            // The two selection values are passed below as the first argument of the location
            // type. The end location uses the length of the text returned for its value as the
            // second argument, so the range runs from column 0 of the start to the end of that
            // text.
            var pos = _xx_x_x_xx____xxx_x____.Selection.Start._x_x__xxx___xx____xxx_x;
            var len = _xx_x_x_xx____xxx_x____.Selection.End._x_x__xxx___xx____xxx_x;
            var line1Loc = new _xx_x_____xxxx_x_____xx_(pos, 0);
            var line2Loc = new _xx_x_____xxxx_x_____xx_(len, __xxx__xxxx_x_x_xx_x_x__._xxx_xx_x_xx_x_xx____x_x(len).Length);
            // Returns true as soon as one split row has a non-whitespace character. A selection
            // made only of blank rows gives false.
            var twoLine = __xxx__xxxx_x_x_xx_x_x__.GetText(line1Loc, line2Loc, true).Split('\n');
            foreach (var row in twoLine)
            {
                if (!string.IsNullOrWhiteSpace(row))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a note from text. The first non-whitespace line becomes the title, after passing
        /// through the title helper. The body starts at the next non-whitespace line and runs to
        /// the end. Each body line is appended with a fixed suffix, so blank lines inside the body
        /// are kept. For ["", "T", "", "a", "", "b"] the title is "T" and the body is "a", "", "b",
        /// each followed by the suffix. Text with no non-blank line returns without creating
        /// anything.
        /// </summary>
        internal void _xxx__xx_x_x_x_xxxxx__x_(_xx_x_____xxxx_x_____xx_ start, _xx_x_____xxxx_x_____xx_ end, string text)
        {
            var lines = text.Split('\n');
            //Title
            string title = null;
            var body = new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(lines[i]))
                {
                    title = lines[i];
                    bool started = false;
                    i++;
                    for (; i < lines.Length; i++)
                    {
                        if (!started && !string.IsNullOrWhiteSpace(lines[i]))
                        {
                            started = true;
                        }
                        if (started)
                        {
                            body.Append(lines[i] + __xx__x_x_x_____x_xx_("°", "'¸vd#\u0012of\t®\u008EHtB"));
                        }
                    }
                    // The outer loop stops after the first title, because the inner loop has
                    // already used up the remaining lines.
                    break;
                }
            }
            if (title == null)
            {
                return;
            }
            var noteTitle = __x_x_xxxxx___xx__x_x__x.__x_xxx_xx_xxxxxx_xxx_(title, false, false);
            //add note
            var newNote = ((__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxx__xxxx___x___x_x__).__xxxx_x__x_xx_______xx_(__xxx__xxxxx_xxxx_xxx_xx, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.____xxx__xx_x____xxxx_xx.Note, noteTitle, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x.Private, null, false, false, false);

            _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ note;
            bool navigated = false;
            // Continues only when the creation result reports true, and then takes the first entry
            // of Thoughts. Otherwise it returns before any body text is set or navigation happens.
            if (((_xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<_xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x__xxxx_xx______x____>)newNote)._x_x_xxxxx______xxxx____())
            {
                note = newNote.Thoughts[0];
            } else
            {
                return;
            }
            ((__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxx__xxxx___x___x_x__)._xxxxxx__xx_xx_xx____xx_(((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)note).Id, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Text, body.ToString(), false, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.Local);
            //navigate to thought:
            _xx_x_x_xx____xxx_x____.Document._xxx_xx_x_x_x_xx__xxxx_x(start, end, _xx_x_x_xx____xxx_x____.Selection, ref navigated, false);

            // Runs only when the static flag is set and the editor check on the current
            // selection's start and end returns true.
            if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxx__xx_xx_xxxxx_x_xx__ && _xx_x_x_xx____xxx_x____._x_xx___xx_xxxx____xx_xx(_xx_x_x_xx____xxx_x____.Selection.Start, _xx_x_x_xx____xxx_x____.Selection.End))
            {
                _x__xxx___xx__x_xxxx_xx(note, true);
            }
        }
    }
}
