/*
 * Handles keyboard, drag, link-click and context-menu events for an Xwt notes editor, and turns
 * selected text into a new thought. Key presses on an item's text are routed either to a
 * confirm-then-send path or to a direct send path. Both paths first parse the text into the shared
 * parsed-item field and then dispatch on its kind. The drag handler updates the same field when
 * suitable text is dropped. Line-range helpers read whole selected lines and split them into a
 * first line, used for the name, and the following lines, used as body text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixlerio._x_x_xxxx______xx___x__x;
using Ixlerio.______x__xx_xxxxx_xx_x;
using WelreLio.___xx__xxx____xx_xxx___;
using WelreLio.___xx__xxx____xx_xxx___._____x___xxx_x_x_x____x;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{

    public partial class __x____xx__xxxx___xxx_x_ : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Each key is converted to KeyEventArgs; when the conversion yields null the event is
        /// ignored entirely. Handled keys stop here, and unhandled ones are passed on through
        /// KeyPressed.
        /// </summary>
        private void _x_x_xx____x_x____x___(object sender, _x_x_xxxx_xxxxxxxxx__ args)
        {
            KeyEventArgs keyArgs = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._______xx_xxx__x______x_(args);
            if (keyArgs != null)
            {
                // With the field set, a Return or NumPadEnter press takes this branch and, if the
                // text is non-empty, also the Return case below, so both actions can run for one
                // key.
                if (_x____xx_x_x_x_x_xx_x_xx != null && (keyArgs.Key == Key.Return || keyArgs.Key == Key.NumPadEnter))
                {
                    _x____xx_x_x_x_x_xx_x_xx._x__xx_x__x_____x_xx__x_(_x_xx_x__x__x__xxx_____, 1, false);
                    args._xx__xx__x___xxx____x_xx = true;
                }
                string text = __xxxx___x_x_xxx__x_xx;
                // The key switch only runs when the current text is non-empty; otherwise only the
                // Return branch above and KeyPressed can react.
                if (!string.IsNullOrEmpty(text))
                {
                    switch (keyArgs.Key)
                    {
                        case Key.BackSpace:
                        case Key.Delete:
                            {
                                _x_xxxxxxxxxx__xxxxxxxx_(text);
                                args._xx__xx__x___xxx____x_xx = true;
                                break;
                            }
                        case Key.Space:
                            {
                                // The -1f values and the false flag are passed as they stand,
                                // together with the current text and an editor object, to the
                                // handler also used for drags.
                                _xx__x__x_xx___x_xxx_x__ dragData = new _xx__x__x_xx___x_xxx_x__(text, -1f, -1f, _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xx_xx___xxxxxxxxx_x___x, false);
                                __x__xx_xxx___xx_x____(sender, dragData);
                                args._xx__xx__x___xxx____x_xx = true;
                                break;
                            }
                        case Key.Return:
                        case Key.NumPadEnter:
                            {
                                _xxxx__x___xx_x__x__x(text);
                                args._xx__xx__x___xxx____x_xx = true;
                                break;
                            }
                    }
                }
                // KeyPressed is raised only for keys nothing above handled, and the subscriber's
                // Handled value is copied back onto the original args.
                if (!args._xx__xx__x___xxx____x_xx)
                {
                    this.KeyPressed?.Invoke(this, keyArgs);
                    args._xx__xx__x___xxx____x_xx = keyArgs.Handled;
                }
            }
        }
        /// <summary>
        /// Parses the input into the shared field and, for the two supported kinds, shows a
        /// two-button dialog naming the item. A message is sent only when the confirm label is
        /// returned.
        /// </summary>
        private void _x_xxxxxxxxxx__xxxxxxxx_(string input)
        {
            // The property is cleared before the field receives the newly parsed object, so
            // nothing refers to the previous one once parsing starts.
            __xxxx_x_____x_xx____xx_.__xxx_x_xxxx___xxxx___ = null;
            __x__x___xxxxxxx__x_x__ = new __xx__xx_x_xx__x_x_x__x_(input);
            // Only two kinds are accepted; any other kind reaches the default case and throws.
            switch (__x__x___xxxxxxx__x_x__._xxx_x___x____xx_xxxxxxx)
            {
                case _xxx_x_x_xx______xxxx_x.__x_xx_xx_xx___x_x_x__x__x:
                    {
                        // If the parsed object carries no id, no dialog is shown and the method
                        // simply ends.
                        if (__x__x___xxxxxxx__x_x__.__x__x__x_x_xx__xxx_xx_.HasValue)
                        {
                            // The thought is looked up by id so that its Name can be placed into
                            // the dialog message.
                            var thought = ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).__xx_xxx_xxxxx__x_xxx___(__x__x___xxxxxxx__x_x__.__x__x__x_x_xx__xxx_xx_.Value);
                            string title = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("]IFBZ[m\u000E44:\u0012\u00085\u000FöèóÿóÀÂÇ\u0094\u0095¡»º¸", "å\u0099q(´"), 0, false);
                            string message = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("µ\u0091akar2gO]]K#\u000C /\u0003\n\u0018\u001A\u001Bëø½×ÄÛÜ×Ú¡", "¾ðFûÙ\u000C"), new string[] { thought.Name });
                            string confirm = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("", ")F\u0008ÞhÈé"), 0, false);
                            string cancel = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("ðÌ´³¡»ò\u00A0\u008B\u009F\u009Bek", "Çu¢Ò\u0011"), 0, false);
                            // The dialog's result is compared with the confirm label by string
                            // equality; cancel or any other result sends nothing.
                            if (__x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_x______xxx_xxx_xx_x_(title, message, new string[] { confirm, cancel }) == confirm)
                            {
                                _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx.___xx_x_x_x_xx_____xx_x_>()._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.__xxxx_xx_____xxx__x_xxx));
                                return;
                            }
                        }
                        break;
                    }
                case _xxx_x_x_xx______xxxx_x.__xxx_x_x_xx__xx_x_xx__x:
                    {
                        if (__x__x___xxxxxxx__x_x__.__xxxxxx_x___xx__x_xxx.HasValue)
                        {
                            // For this kind the id selects an entry whose CalendarEvent supplies
                            // NameForSearch for the message.
                            var calendarEvent = ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx)._xx__x_x_xx_x__x_x_x__xx(__x__x___xxxxxxx__x_x__.__xxxxxx_x___xx__x_xxx.Value).CalendarEvent;
                            string title = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("", "8\u0090Ü\u0084Dïv|ìkJê¡ÀR|Ó"), 0, false);
                            string message = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("~()#9:J/\u0017\u0015åóëÖýÏÏßÜÞ´\u0088¢¾\u008C\u009DÞº\u009Bu~u|G", "ÌmC¼\u008FÔ1ßBBÇyß¿\u008C"), new string[] { calendarEvent.NameForSearch });
                            string confirm = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("wI7>>6q)&", "ùiÅ\u000C\u0008È¥H2\u009EP"), 0, false);
                            string cancel = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_xx___x__x__x_xxxx_x__x("/\u0001\u000Föæþ¹ÝÄÂÐß\u00AD", "]>÷ÙÑ\u0004D"), 0, false);
                            if (__x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_x______xxx_xxx_xx_x_(title, message, new string[] { confirm, cancel }) == confirm)
                            {
                                // The static property receives the id before the message is sent,
                                // so it is already set when the message goes out.
                                __xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_._x____x_x_x_xx_xx__x_x__._____xxxxx____xx_x_x.___xxxx____x__x___ = __x__x___xxxxxxx__x_x__.__xxxxxx_x___xx__x_xxx;
                                _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx.__x___xxxxx_xx_x__xx_x_>()._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.__xxxx_xx_____xxx__x_xxx));
                                return;
                            }
                        }
                        break;
                    }
                default:
                    // The exception text ends with the unsupported kind value.
                    throw new Exception(_xx___x__x__x_xxxx_x__x("", "!¾wí|+þãÈ") + $"{__x__x___xxxxxxx__x_x__._xxx_x___x____xx_xxxxxxx}");
            }
        }
        /// <summary>
        /// Same parsing and dispatch as the confirming path, but the message is sent right away
        /// without a dialog.
        /// </summary>
        private void _xxxx__x___xx_x__x__x(string input)
        {
            __xxxx_x_____x_xx____xx_.__xxx_x_xxxx___xxxx___ = null;
            __x__x___xxxxxxx__x_x__ = new __xx__xx_x_xx__x_x_x__x_(input);
            switch (__x__x___xxxxxxx__x_x__._xxx_x___x____xx_xxxxxxx)
            {
                case _xxx_x_x_xx______xxxx_x.__x_xx_xx_xx___x_x_x__x__x:
                    {
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx.__x_x__x_xxxxxxx_xxx__x>()._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.__xxxx_xx_____xxx__x_xxx));
                        break;
                    }
                case _xxx_x_x_xx______xxxx_x.__xxx_x_x_xx__xx_x_xx__x:
                    {
                        // As in the confirming path, the id is stored in the static property
                        // before the message is sent.
                        __xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_._x____x_x_x_xx_xx__x_x__._____xxxxx____xx_x_x.___xxxx____x__x___ = __x__x___xxxxxxx__x_x__.__xxxxxx_x___xx__x_xxx;
                        _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx._xx_____xxxxxx_xxxxxx>()._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.__xxxx_xx_____xxx__x_xxx));
                        break;
                    }
                default:
                    throw new Exception(_xx___x__x__x_xxxx_x__x("qEWA0\"-!9\u0007J?\u0017\u000BãþÁòáÆÝÚß«¨éú", "") + $"{__x__x___xxxxxxx__x_x__._xxx_x___x____xx_xxxxxxx}");
            }
        }
        private void _x_x_x___x_xxxxxx_x__x_x(object sender, _x_x___xxx_____x__x_x__x args)
        {
            // The field is multiplied rather than replaced, so factors compound: starting from
            // 1.0, two events carrying 1.1 give 1.21.
            _x_xx_x______xx__xxxxxx *= args.__x___x_xx_x_xx___xx___;
        }

        /// <summary>
        /// Ids for the drag source and drop target are looked up. Rules compare these ids with
        /// known fields to choose follow-up calls, and then the parsed-item field is rebuilt from
        /// the dropped text.
        /// </summary>
        private void _x___x____xx_x_xxxx___x(object sender, __x_x_xx_xxxxx_x__x_xx_x args)
        {
            Guid source = _x__x___xxx_x__x____x_._x______xxx_xxxxxx_x___(args.__xxxx_xx_x_xx___xxx_._xxx__x_x_xxxxx_x_____xx);
            Guid target = _x__x___xxx_x__x____x_._x______xxx_xxxxxx_x___(args._x_____x__x_x_x_xx_x__xx._xxx__x_x_xxxxx_x_____xx);
            // Leaving the first area for any other target triggers its method; a drop inside the
            // same area does not.
            if (source == _x___x___xxx____xx__x && target != _x___x___xxx____xx__x)
            {
                ___xxxxxx_xxx__xxxxx__xx();
            }
            if (source == _x_xxxx__xx_xx____xx_xx_ && target != _x_xxxx__xx_xx____xx_xx_)
            {
                _x_xx_____x_xx_x___x__x();
            }
            // Moving into the first area from any of the three listed sources passes true. The
            // listed moves between the other areas pass false. Any other pair calls neither.
            if ((source == ___xx_xxx_xx_x____xxx_ || source == __x_____xxxx_xx__xxx_xxx || source == _x_xxxx__xx_xx____xx_xx_)
                && target == _x___x___xxx____xx__x)
            {
                ___x___x_x_x__x_xxxx__x_.__x_x_xx_x__x_x_____x(__x__x___xxx__xx__xxx_, ____xx_xxxx__x_xx___x___, true);
            }
            else if ((source == _x_xxxx__xx_xx____xx_xx_ && (target == ___xx_xxx_xx_x____xxx_ || target == __x_____xxxx_xx__xxx_xxx))
                || (source == _x___x___xxx____xx__x && (target == __x_____xxxx_xx__xxx_xxx || target == ___xx_xxx_xx_x____xxx_)))
            {
                ___x___x_x_x__x_xxxx__x_.__x_x_xx_x__x_x_____x(__x__x___xxx__xx__xxx_, ____xx_xxxx__x_xx___x___, false);
            }
            // This field is cleared on every drag, whatever the drop result.
            __xxxx___x_xx__x___xxxx = null;
            // Only dropped text that starts with the parsed type's prefix constant is parsed and
            // stored, together with the drop target's value; everything else leaves the field
            // null.
            if (_x__x___xxx_x__x____x_.______xx_xxxxx__xxx_xx_x(args._x_____x__x_x_x_xx_x__xx, out string droppedText) && droppedText.StartsWith(__xx__xx_x_xx__x_x_x__x_._____xx__x__xxx_x___x_x))
            {
                __xxxx_x_____x_xx____xx_.__xxx_x_xxxx___xxxx___ = null;
                __x__x___xxxxxxx__x_x__ = new __xx__xx_x_xx__x_x_x__x_(droppedText)
                {
                    _x_xx__x_xxx____xxx_x_x = args._x_____x__x_x_x_xx_x__xx._xxx__x_x_xxxxx_x_____xx
                };
            }
            else
            {
                __x__x___xxxxxxx__x_x__ = null;
            }
        }
        /// <summary>
        /// Handles a link activation. The text after one of two prefixes, up to a terminator
        /// string, must parse as a Guid. Each of the three failure points logs the link with its
        /// own code: 767, 764 or 761.
        /// </summary>
        private void _xx__xx_x__xxxx_xx_x_xx_(object sender, __xx____x_x_____xx__xx args)
        {
            // Any event whose count is not 2 is ignored.
            if (args.__x_xx__xx_x__xx_xxx_xx_ != 2)
            {
                return;
            }
            string prefix = _xx_x_x_x__x_xxx__x__.___x_____x_x_x_x_x__xx__ + _xx___x__x__x_xxxx_x__x("O", "");
            string alternatePrefix = WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._x__x_xx__x_xx_xx_xxxxx_ + _xx___x__x__x_xxxx_x__x("B", "p¥àv¤>¢É");
            if (!args.__xxx___x__xxx_x_xx____.StartsWith(prefix) && !args.__xxx___x__xxx_x_xx____.StartsWith(alternatePrefix))
            {
                _x__x_x_x__xx__x_x._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx___x__x__x_xxxx_x__x("åÙÛ½¼¶¹\u0095\u008D\u008BÖ\u0094hmt\u007F\u0001D@U\\0\"=7ZG", "Ð\u0093~ÍàÄ8\u0096") + args.__xxx___x__xxx_x_xx____, Array.Empty<object>()), 767);
                return;
            }
            // When the text starts with both prefixes the first one wins, since it is tested
            // first.
            int start = (args.__xxx___x__xxx_x_xx____.StartsWith(prefix) ? prefix.Length : alternatePrefix.Length);
            string idText = args.__xxx___x__xxx_x_xx____.Substring(start);
            // For a text of the form prefix, id, terminator, rest, idText starts as id,
            // terminator, rest. The Remove below keeps only the id part.
            int end = idText.IndexOf(_xx___x__x__x_xxxx_x__x("W", "ø·³\u0015\"\u0012"));
            if (end == -1)
            {
                _x__x_x_x__xx__x_x._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx___x__x__x_xxxx_x__x("{T78;7\u0007G\u0007\u0018\u001Däï±ýçÒÈÚÈ«¦¾íþ", "") + args.__xxx___x__xxx_x_xx____, Array.Empty<object>()), 764);
                return;
            }
            idText = idText.Remove(end);
            // The args are marked handled only when the Guid parses; the id is then passed on.
            if (Guid.TryParse(idText, out Guid id))
            {
                args._xx_x_x___xx____xxx_ = true;
                __xxxx_x_____x_xx____xx_._xx_x__x__x_xx_x_x_xxx_(id);
                return;
            }
            _x__x_x_x__xx__x_x._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_xx___x__x__x_xxxx_x__x("", "¤Ñ§Dî\u009D<Ù\u0085\\5/\u0085") + args.__xxx___x__xxx_x_xx____, Array.Empty<object>()), 761);
        }
        private void __x____xx__x_xx___xxxx_x(object sender, EventArgs args)
        {
            ___xxx_x_x__xx_x_x_x__?._____x___x_xxx___xxxx__();
        }
        /// <summary>
        /// Converts menu-local coordinates into parent coordinates and opens the menu chosen by
        /// kind. Unknown kinds return without showing anything.
        /// </summary>
        private void _xx__xxx__x__xxx_xxx__(_xx_xx__x_xxxxxx_x___ menuKind, double x, double y, List<MenuItem> extraItems = null)
        {
            Rectangle parentBounds = __xx__x_xx____x_xx___xx.ParentBounds;
            // Parent offsets are added first and the constant is then subtracted from y. For x=10,
            // y=20 and bounds X=100, Y=50 the menu opens at 110 and 70 minus that constant.
            x += parentBounds.X;
            y += parentBounds.Y;
            y -= _x__xx_x____x____xx_x_x._xx__xxxxx__x___x_x__x_x;
            switch (menuKind)
            {
                default:
                    return;
                case _xx_xx__x_xxxxxx_x___._x_xx_x__x____x__xxxxx__:
                    // Only this case and the third one pass extraItems through; the other cases
                    // ignore it.
                    _x_____x_x__x_xx_xxx_xx.______xx______x_x______(__xx__x_xx____x_xx___xx.Parent, x, y, extraItems);
                    break;
                case _xx_xx__x_xxxxxx_x___.__xx_x_xxx__xxx_xx_x_x__:
                    _x_____x_x__x_xx_xxx_xx.___x__xx_x__xx__xxx___(__xx__x_xx____x_xx___xx.Parent, x, y);
                    break;
                case _xx_xx__x_xxxxxx_x___._x_x_x_x__xx_xxxx___xxx:
                    _x_____x_x__x_xx_xxx_xx._x__xx__xxx_x_x__xxx_x(__xx__x_xx____x_xx___xx.Parent, x, y, extraItems);
                    break;
                case _xx_xx__x_xxxxxx_x___._x_xx_xx__x_x___xxx_xxx_:
                    _x_____x_x__x_xx_xxx_xx.__x___x___x__xxxx____(__xx__x_xx____x_xx___xx.Parent, x, y);
                    break;
                case _xx_xx__x_xxxxxx_x___._xx__xx_____x__x_xxx__xx:
                    _x_____x_x__x_xx_xxx_xx._xx_x___x_xx_xxxx__xxx(__xx__x_xx____x_xx___xx.Parent, x, y);
                    break;
                case _xx_xx__x_xxxxxx_x___.__x______xx__x_xx__x_x:
                    _x_____x_x__x_xx_xxx_xx._xx_x_____xx__xx____xxx_(__xx__x_xx____x_xx___xx.Parent, x, y);
                    break;
            }
        }
        /// <summary>
        /// Reports whether the selected lines contain any non-whitespace text. It returns false at
        /// once when the flag on the text object is set.
        /// </summary>
        internal bool _____x___x__xx__x_______()
        {
            if (_x__x___xxx_x__x____x_.___x_x__x__x__x_x_xx)
            {
                return false;
            }
            // The range runs from column 0 of the selection's first line to the end of its last
            // line, so whole lines are checked even when the selection starts or ends mid-line.
            int firstLine = _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx;
            int lastLine = _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx.____x____xxxxx_xxx__xxxx;
            ___xxx__xx_x____x_xxx_xx start = new ___xxx__xx_x____x_xxx_xx(firstLine, 0);
            ___xxx__xx_x____x_xxx_xx end = new ___xxx__xx_x____x_xxx_xx(lastLine, _x__x___xxx_x__x____x_.__x_x___xxxxxxx_x__xxxxx(lastLine).Length);
            string[] lines = _x__x___xxx_x__x____x_.______x__x_x__xx_xx_____(start, end, true).Split('\n');
            // One non-blank line is enough for true; an all-blank range gives false.
            for (int i = 0; i < lines.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(lines[i]))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The first non-blank line of the selection becomes the source for the thought's name.
        /// Later lines, from the next non-blank one on, become its body text.
        /// </summary>
        internal void ____xx_x_x_xxx__x___x___(___xxx__xx_x____x_xxx_xx start, ___xxx__xx_x____x_xxx_xx end, string selectedText)
        {
            var lines = selectedText.Split('\n');
            string text = null;
            StringBuilder noteText = new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(lines[i]))
                {
                    text = lines[i];
                    bool flag = false;
                    // The inner loop advances the same index, and the break that follows ends the
                    // outer loop. For "\nTitle\n\n a\nb" the name line is "Title", the blank line
                    // after it is skipped, and " a" and "b" are appended.
                    for (i++; i < lines.Length; i++)
                    {
                        // Once the first non-blank body line is seen, every later line is kept,
                        // blank ones included, each followed by the separator string.
                        if (!flag && !string.IsNullOrWhiteSpace(lines[i]))
                        {
                            flag = true;
                        }
                        if (flag)
                        {
                            noteText.Append(lines[i] + _xx___x__x__x_xxxx_x__x("Õ", "\u0001FLL\u0004#\t_/ô"));
                        }
                    }
                    break;
                }
            }
            // A selection with no non-blank line creates nothing.
            if (text == null)
            {
                return;
            }
            // The name is derived from the first non-blank line by the helper, with both flags
            // false.
            string name = Ixlerio.__x_x_xx___xx___xxxxx_._xxx__xx_xxx__x_x___xx_(text, false, false);
            var createResult = ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx).__x_x___x_x__x___x_xx_x(_xxxxxx__xxxxxxx__xx__xx, WelreLio.garvabex._x____x___x__x__xx_xx__._xxx__x_x_xx_x__x____x_.Speech, name, WelreLio.garvabex._x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.View, null, false, false, false);
            // Only when the result check passes is the first created thought used. Its text is
            // then extended with the collected body and the editor range from start to end is
            // processed.
            if (createResult._xx_x_xxxx__x_x_xxx_x__())
            {
                var thought = createResult.Thoughts[0];
                ((_x____xx_x_xx_xx_xxx_xx_)_x___x__x_____x_xxxx__xx)._____x_x__x____xx_xxxx_x(thought.Id, WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Text, noteText.ToString(), false, WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx.Append);
                _xx_x_x_x__x_xxx__x__.___xxx__x_x___xx_xx__x.____xx_x_x__x_x__x__xxxx(start, end, _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx, out _, false);
                // The final call for the new thought runs only when the global setting is on and
                // the check on the current selection bounds passes.
                if (__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._xx__x_____x___xxx___xx_ && _xx_x_x_x__x_xxx__x__.___xx_____xxxxx____x__xx(_xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx))
                {
                    _x_x_x_xxxx_x_xx____x_(thought, true);
                }
            }
        }
    }
}
