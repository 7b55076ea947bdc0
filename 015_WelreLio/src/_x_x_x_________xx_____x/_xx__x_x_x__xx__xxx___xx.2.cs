/*
 * Handles editing interactions for a notes editor panel. It parses link text into typed
 * identifiers, reacts to keys pressed on link text, confirms and removes linked ideas or calendar
 * events, opens them, tracks cursor moves between special paragraphs, and turns a block of text
 * into a new idea with notes. The delete, open and cursor-move handlers share the current-link
 * field. The delete and open handlers rebuild it from the link text before switching on its kind,
 * and the cursor handler rebuilds or clears it on every move. Context menus are placed by turning
 * editor-local coordinates into parent coordinates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Xwt;
using Ixlerio._xx__xx___x___xx__x_xx_x;

namespace WelreLio._x_x_x_________xx_____x
{
    public partial class _xx__x_x_x__xx__xxx___xx : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Returns a result only when the pattern matches exactly once and both lookups succeed.
        /// The first lookup fills typeId from group 1, and the second uses that typeId with group 2
        /// to fill id. Groups 4 and 5 then supply the project values. Any other outcome returns
        /// null.
        /// </summary>
        string __x________xx__x__xxx__x(string text)
        {
            // The replacement runs before matching, so the pattern is applied to the substituted
            // text rather than the raw input.
            text = text.Replace(_xx_xx___xx__xxxx_x_x__("Ý", ""), _xx_xx___xx__xxxx_x_x__("Ó", ";\u0016ö´ìwW"));
            MatchCollection matches = _x__x_x____xx_x__xxxxx__.Matches(text);
            // Zero matches or several matches both fall through to the null return.
            if (matches.Count == 1)
            {
                var type = matches[0].Groups[1].Value;
                var stringId = matches[0].Groups[2].Value;
                Guid typeId = default;
                Guid id = default;
                // Because of the short-circuit &&, the second lookup runs only after the first has
                // filled typeId.
                if (__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._xxxx_xxx____x_x_x__xxxx(type, ref typeId) && __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x_xxx__xxxx_x_xx_xx(typeId, stringId, ref id))
                {
                    // Guid.Parse throws FormatException if group 4 is not GUID-shaped, so this
                    // relies on the pattern constraining that group.
                    var projectId = Guid.Parse(matches[0].Groups[4].Value);
                    // The combined value joins group 4, a separator string from the helper, and
                    // group 5, in that order.
                    var projectGuid = matches[0].Groups[4].Value + _xx_xx___xx__xxxx_x_x__("\u009E", "") + matches[0].Groups[5].Value;
                    return __x_xxx_xx_x_xxxxxxxx_.__x_xx____xx_xx_____x__x.______xxxx__x_x_xx_x_xx_(id, projectId, projectGuid);
                }
            }
            return null;
        }
        /// <summary>
        /// Key handler with three stages. An Enter key first goes to the non-null field's call,
        /// with 1 and false. Then, if link text is present, Backspace/Delete, Space and Enter are
        /// routed to the delete, step and open paths. Enter can trigger both the first stage and
        /// the open path in one press, because neither returns early. Keys left unhandled are
        /// offered to KeyPressed subscribers last.
        /// </summary>
        void __xxxx___xx_x_xx_x_xx__(object sender, _____x_xx_xx____x_xx__x_ args)
        {
            var k = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities._x___xx____xx___xxx_xxx_(args);
            // A null conversion means the event is not a key this editor handles, so nothing is
            // marked handled.
            if (k != null)
            {
                if (_x_x__x____xxxxxxx_xx_x != null)
                {
                    if ((k.Key == Key.Return || k.Key == Key.NumPadEnter))
                    {
                        _x_x__x____xxxxxxx_xx_x.__xx__x__xxxx___x__x_x__(__x_x__x__xxxx__xxx, 1, false);
                        args._x_x_xx_______xx_x_xxx__ = true;
                    }
                }
                // The switch below runs only when this property yields non-empty text; without it
                // Backspace, Delete and Space pass on unhandled.
                var txt = __xxx_x__x____x_xxx___;
                if (!string.IsNullOrEmpty(txt))
                {
                    switch (k.Key)
                    {
                        case Key.BackSpace:
                        case Key.Delete:
                            __xx_xx__x_____xxxxx_xxx(txt);
                            args._x_x_xx_______xx_x_xxx__ = true;
                            break;
                        case Key.Space:
                            {
                                // The step object is built from the current text and the shared
                                // field, then passed with the original sender to the step method.
                                var step = new _xx___xx___xx_xxxx___xx_(txt, -1, -1, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._xx_xx__xxxxxxxxx_x_x__, false);
                                _xx_xx_xxxxxx_xx___x__(sender, step);
                                args._x_x_xx_______xx_x_xxx__ = true;
                            }
                            break;
                        case Key.Return:
                        case Key.NumPadEnter:
                            _x____xx__xx__x_x___xxxx(txt);
                            args._x_x_xx_______xx_x_xxx__ = true;
                            break;
                        default:
                            break;
                    }
                }
                // Subscribers only see keys that none of the built-in cases consumed. The handled
                // flag is copied back from k after the invoke, so a subscriber that sets k.Handled
                // suppresses further processing.
                if (!args._x_x_xx_______xx_x_xxx__)
                {
                    KeyPressed?.Invoke(this, k);
                    args._x_x_xx_______xx_x_xxx__ = k.Handled;
                }
            }
        }
        /// <summary>
        /// Builds a link object from the text and branches on its kind. For an idea or an action
        /// event with a non-null id, it shows a two-option prompt naming the item and dispatches a
        /// command only if the first option is returned. A null id or the other answer leaves
        /// everything unchanged. Any other kind throws.
        /// </summary>
        void __xx_xx__x_____xxxxx_xxx(string link)
        {
            // Cleared before the link is rebuilt, on both the delete and the open path.
            _xx_xx______x______x_x_x._x_x__xx_x_xx_xxx_x__x_ = null;
            _____xx_xxxxxxxx__xxxxx_ = new WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x(link);
            switch (_____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x)
            {
                case WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.Idea:
                    if (_____xx_xxxxxxxx__xxxxx_.____x___xx__x_x_x_xxxx__!= null)
                    {
                        // The organizer field is cast to the concrete organizer type; a different
                        // runtime type would throw InvalidCastException here.
                        var note = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).____x_xxx____x__xxxx__x(_____xx_xxxxxxxx__xxxxx_.____x___xx__x_x_x_xxxx__.Value);
                        var parentName = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("¶\u0090`d`q3`N^\\4\"\u000F!(\u0002\t\u0019\u0015\u001AèùºÏËÝÜÒ", "°D2ËC»´@þ\u0089f\u0089"), 0, false);
                        var id = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("\u000C&71\u000B\u000C\\=åëëáùâÞÅÙÜ®\u00A0±µ\u0096Ç½\u0092\u008Duls~", "\u0014{\t¯[^C\r\u0081\u0003\n¥§q"), new[] { note.Name});
                        var yesString = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("", "Ö%CQV\u009C\u001AÑ³t"), 0, false);
                        var result = __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__x__x__xxxxxx___xxx(parentName, id, new[] { yesString, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("ÈäìëÉÃ\u009Aø£§³²²", ""), 0, false) });
                        // The answer is compared by string equality with the first option's label,
                        // so the match depends on the prompt returning the label text itself.
                        if (result == yesString)
                        {
                            __xxx___x_x_xxxxxxx_x_x_._xx_x__x_x__x_____xxx_xx<_x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_._x____________x_x___x__>().__xxx____xxxx_xx_xxxx(new ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__.__x_xx_xx_x__x__xxxxx_x));
                            return;
                        }
                    }
                    break;
                case WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.ActionEvent:
                    if (_____xx_xxxxxxxx__xxxxx_.__x_xx________x_xx__x != null)
                    {
                        // Only the CalendarEvent of the found item is used; its NameForSearch goes
                        // into the prompt message.
                        var calendarEvent = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xx__xx_xx_xxxxx__xxxxxx(_____xx_xxxxxxxx__xxxxx_.__x_xx________x_xx__x.Value).CalendarEvent;
                        var parentName = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("", "\u0081Ä\u0014äëýÚ,jÌß"), 0, false);
                        var id = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("¯\u009B\u0098mgh8YAGWM%\u0004/99\r\u000E\u0010\n:ðèúï\u008CäÕÄÍ¤«¶", ""), new string[] { calendarEvent.NameForSearch });
                        var yesString = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("", ""), 0, false);
                        var result = __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__x__x__xxxxxx___xxx(parentName, id, new[] { yesString, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("", "²ïÒaä8\u0083c^ý&7C"), 0, false) });
                        if (result == yesString)
                        {
                            // The event id is written to this shared property before the command
                            // is dispatched, matching the order used when opening an event link.
                            __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x._xxxx_x________x______x.__x_xxxx_x__x_xxxx__xx_._x__xx__xxx_x_x_x___xxx_ = _____xx_xxxxxxxx__xxxxx_.__x_xx________x_xx__x;
                            __xxx___x_x_xxxxxxx_x_x_._xx_x__x_x__x_____xxx_xx<_x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_._xxx_xx_x_____xxxx___x>().__xxx____xxxx_xx_xxxx(new ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__.__x_xx_xx_x__x__xxxxx_x));
                            return;
                        }
                    }
                    break;
                // Any kind other than the two handled ones throws, with the kind's name appended
                // to the message.
                default: throw new Exception(_xx_xx___xx__xxxx_x_x__("¯llhg{FXV^a\u0006 \"8\u0017>\u001B:ïêãôòÇ\u0090\u0091", "") + $"{_____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x}");
            };
        }

        /// <summary>
        /// Opens a link without asking. Ideas dispatch one command directly. Action events first
        /// store their id in the shared property and then dispatch a different command. Unknown
        /// kinds throw as in the delete path.
        /// </summary>
        void _x____xx__xx__x_x___xxxx(string link)
        {
            _xx_xx______x______x_x_x._x_x__xx_x_xx_xxx_x__x_ = null;
            _____xx_xxxxxxxx__xxxxx_ = new WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x(link);
            switch (_____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x)
            {
                case WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.Idea:
                    __xxx___x_x_xxxxxxx_x_x_._xx_x__x_x__x_____xxx_xx<_x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_.__xx_xx_xx__x___x___xxx>().__xxx____xxxx_xx_xxxx(new ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__.__x_xx_xx_x__x__xxxxx_x));
                    break;
                case WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx.___xx_xx_x_x____xx_x_xxx.ActionEvent:
                    __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x._xxxx_x________x______x.__x_xxxx_x__x_xxxx__xx_._x__xx__xxx_x_x_x___xxx_ = _____xx_xxxxxxxx__xxxxx_.__x_xx________x_xx__x;
                    __xxx___x_x_xxxxxxx_x_x_._xx_x__x_x__x_____xxx_xx<_x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_._x__xxx__xx___xxx_x__xxx>().__xxx____xxxx_xx_xxxx(new ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__.__x_xx_xx_x__x__xxxxx_x));
                    break;
                default: throw new Exception(_xx_xx___xx__xxxx_x_x__("j((,+\u0007\n\u0004\u0012\u001A¥ÂüîÄÛúßþ«¦¿¸\u008E\u0083ÔÕ", "¥Â\u0004Ò\"t¼[\u008DìÏ\\M¥¹") + $"{_____xx_xxxxxxxx__xxxxx_.___xxxxx_x__x_____x}");
            };
        }

        /// <summary>
        /// Scale factors compound multiplicatively; for example, 1.0 followed by two events of 1.1
        /// gives 1.21, and a factor of 1 leaves the value unchanged.
        /// </summary>
        void _x__x__xx__x_____x___(object sender, Ixlerio._xx__xx___x___xx__x_xx_x.__xxx_x_xxxx__x_x_x_xxx args)
        {
            _xxx_xxx_____x_x__x__x__ *= args.______xxxxxx_x__xxx_xxxx;
        }
        /// <summary>
        /// Maps the old and new cursor positions to their parent ids and compares them with four
        /// known ids. Leaving certain parents triggers refresh calls, and moving between specific
        /// pairs toggles a flag with true or false. The handler then rebuilds or clears the current
        /// link from the text at the new position.
        /// </summary>
        void _xxxxxx____xx_x__x___xx(object sender, Ixlerio._xx__xx___x___xx__x_xx_x.__xxx__x__x_x__x_____x args)
        {
            var oldParentId = __xxxx_x__xx_xx_x_____x_._x__x__x___x___x_xx_____(args.__x_xxxxx_x___x____xx__._x______x___x_x__x_x___x);
            var newParentId = __xxxx_x__xx_xx_x_____x_._x__x__x___x___x_xx_____(args._x_xxx___x_xx_xx_x_x_xxx._x______x___x_x__x_x___x);
            // For example, a move from _xxxx___xx_xxxxxx___xx to _x__x____xxxxxxx_xxxxxx calls the
            // refresh here. A move to ____xxx_xx____xxxx__xxx_ or to the same parent does not.
            if (oldParentId == _xxxx___xx_xxxxxx___xx && (newParentId != _xxxx___xx_xxxxxx___xx && newParentId != ____xxx_xx____xxxx__xxx_))
                ___xxxx_xx____x__x____xx();
            // Leaving ____xxx_xx____xxxx__xxx_ for any other parent runs both calls, in this
            // order.
            if (oldParentId == ____xxx_xx____xxxx__xxx_ && newParentId != ____xxx_xx____xxxx__xxx_)
            {
                ___xxxx_xx____x__x____xx();
                _xxx_x__x__xx_x___x_();
            }
            // Entering _xxxx___xx_xxxxxx___xx from any of the three listed parents passes true.
            // The reverse pairs in the else branch pass false, and every other combination leaves
            // the flag untouched.
            if ((oldParentId == _x__x____xxxxxxx_xxxxxx || oldParentId == _x__xxx____xxxx_______x_ || oldParentId == ____xxx_xx____xxxx__xxx_)
                && newParentId == _xxxx___xx_xxxxxx___xx)
                ___xxx_________x_x______._____x__x__xxxxx_x__x_x(___xx__xxx_x_xx_xxx__x, _xxxxx_x___xxxxxxxxxx, true);
            else if (oldParentId == ____xxx_xx____xxxx__xxx_ && (newParentId == _x__x____xxxxxxx_xxxxxx || newParentId == _x__xxx____xxxx_______x_)
                || oldParentId == _xxxx___xx_xxxxxx___xx && (newParentId == _x__xxx____xxxx_______x_ || newParentId == _x__x____xxxxxxx_xxxxxx))
                ___xxx_________x_x______._____x__x__xxxxx_x__x_x(___xx__xxx_x_xx_xxx__x, _xxxxx_x___xxxxxxxxxx, false);

            // Reset on every cursor move, whatever the parents are.
            _xxxx__x___xx___xx_xx__ = null;

            string text;
            bool set = false;
            if (__xxxx_x__xx_xx_x_____x_._x_____xxx_____xxx__xxx_(args._x_xxx___x_xx_xx_x_x_xxx, out text))
            {
                // Only text starting with the link prefix becomes a link; the new position is
                // stored on the link object with it.
                if (text.StartsWith(WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x._x____xx___x_____xx_x__))
                {
                    _xx_xx______x______x_x_x._x_x__xx_x_xx_xxx_x__x_ = null;
                    _____xx_xxxxxxxx__xxxxx_ = new WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx._xxx_____xxx___xxxxx_x(text) { _x_x_xx__x____xxxxx__x__ = args._x_xxx___x_xx_xx_x_x_xxx._x______x___x_x__x_x___x };
                    set = true;
                }
            }
            // Ensures the current link never refers to text at an earlier cursor position.
            if (!set)
                _____xx_xxxxxxxx__xxxxx_ = null;
        }

        /// <summary>
        /// Acts only when this args value is 2. Links starting with either account prefix have the
        /// text after the prefix cut at the first delimiter and parsed as a Guid. Success marks the
        /// event handled and passes the Guid on. A missing delimiter, an invalid Guid or an unknown
        /// prefix each report the full link with its own code, and the event stays unhandled.
        /// </summary>
        void _xxx_x__x_x___xxx_x_(object sender, ___x____x__x args)
        {
            if (args._____xxxx_x___xx_xx_xx == 2)
            {
                var ideaAccountDataString = _xxxx__xxx__xxxx_xx___xx.__x__x___xxx_xxx_x_x___ + _xx_xx___xx__xxxx_x_x__("Ï", "C\u007Fr«c$\u00021");
                var ideaAccountSettingsString = WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x.___xx______xx_xxx___x_ + _xx_xx___xx__xxxx_x_x__("è", "B×¡\u000Cb!\u008F\u0019");

                if (args._x__xxx_x_xxxxxxxx_x___x.StartsWith(ideaAccountDataString) || args._x__xxx_x_xxxxxxxx_x___x.StartsWith(ideaAccountSettingsString))
                {
                    // If both prefixes match, the data prefix's length is used, since it is tested
                    // first.
                    var i = args._x__xxx_x_xxxxxxxx_x___x.StartsWith(ideaAccountDataString) ? ideaAccountDataString.Length : ideaAccountSettingsString.Length;
                    var uid = args._x__xxx_x_xxxxxxxx_x___x.Substring(i);
                    var s = uid.IndexOf(_xx_xx___xx__xxxx_x_x__("È", "$G@;³A\u009A\u00ADx"));
                    if (s != -1)
                    {
                        // Remove(s) keeps only the characters before the delimiter, so anything
                        // after it never reaches Guid.TryParse.
                        uid = uid.Remove(s);
                        Guid guid;
                        if (Guid.TryParse(uid, out guid))
                        {
                            args.__x_x___xxxxxx_xxx_____x = true;
                            _xx_xx______x______x_x_x._____xx___x_x_____xx___(guid);
                            return;
                        }
                        _x_x_x___x_xx____xx___x._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_xx___xx__xxxx_x_x__("p\\-'7=@\u0013\u0001U\u000Câøâý¿ÇÉÐÉ§º£íþ", "") + args._x__xxx_x_xxxxxxxx_x___x, Array.Empty<object>()), 755);
                        return;
                    }
                    _x_x_x___x_xx____xx___x._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_xx___xx__xxxx_x_x__("¼©««º·¨®m\u001Em\u007F", "\u0088¡«¥\u008C\u0088©Â\u0006\u0002") + args._x__xxx_x_xxxxxxxx_x___x, Array.Empty<object>()), 758);
                    return;
                }
                _x_x_x___x_xx____xx___x._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_xx___xx__xxxx_x_x__("", "ÉëS:\u0013Å") + args._x__xxx_x_xxxxxxxx_x___x, Array.Empty<object>()), 761);
            }
        }

        /// <summary>
        /// Does nothing when the field is null.
        /// </summary>
        void __xx____xxxxx_xxx_x_x__x(object sender, EventArgs e)
        {
            ____x_x__xxx_x____xx_xx?._x____x____x_x__x_xxxx__();
        }

        /// <summary>
        /// Converts x and y into parent coordinates by adding the parent's origin and subtracting a
        /// vertical offset, then opens one of six menus chosen by kind. For example, with bounds at
        /// (100, 50), an offset of 20 and a point (10, 30), the menu opens at (110, 60). Only three
        /// menus receive items, and unknown kinds open nothing.
        /// </summary>
        void __xxxx__xx_x____x_______(_xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____ kind, double x, double y, List<MenuItem> items = null)
        {
            var b = _xx_x_xx_xx___xxxx_xx__x.ParentBounds;
            x += b.X;
            y += b.Y;
            y -= _xxx_x__x__x__x___x_x.____x__x_x_xxxx_x_xxx___;
            switch (kind)
            {
                case _xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____.__x__x_xxx_xx__xx_xx_x_:
                    __xxx___x_x_xxxxxxx_x_x_.__x_xx_xx______xx______(_xx_x_xx_xx___xxxx_xx__x.Parent, x, y, items);
                    break;
                case _xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____._xxx___x__x_x_xx____x_x_:
                    __xxx___x_x_xxxxxxx_x_x_.______xx_x____x_xxxx____(_xx_x_xx_xx___xxxx_xx__x.Parent, x, y);
                    break;
                case _xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____.___xxxxx__xx_x__xxxx__xx:
                    __xxx___x_x_xxxxxxx_x_x_.____xxx_xxxx_xx_x__xxxx_(_xx_x_xx_xx___xxxx_xx__x.Parent, x, y, items);
                    break;
                case _xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____.___x_xx_xx__xxx__xxx__xx:
                    __xxx___x_x_xxxxxxx_x_x_.___x_xxxx_x____xxx_x__xx(_xx_x_xx_xx___xxxx_xx__x.Parent, x, y);
                    break;
                case _xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____._xxxxxx_x__x_x_x____xx_:
                    __xxx___x_x_xxxxxxx_x_x_.___xxxx____xx_xx___xx___(_xx_x_xx_xx___xxxx_xx__x.Parent, x, y);
                    break;
                case _xx__x_x_x__xx__xxx___xx.____x__xx____x__xx_x____.____x__xx_xx_x____x__x_x:
                    __xxx___x_x_xxxxxxx_x_x_.____x___xxxxxxx__x___xx_(_xx_x_xx_xx___xxxx_xx__x.Parent, x, y);
                    break;
            }
        }

        /// <summary>
        /// Returns false at once when the flag is set. Otherwise the range runs from column 0 of
        /// the first line to the full length of the last line, so partially selected lines are read
        /// whole. The result is true if any line in that range contains a non-whitespace character;
        /// for example, lines "", "  ", "a" give true.
        /// </summary>
        internal bool _x__x__xx_xxxxx_xx_xxx__()
        {
            if (__xxxx_x__xx_xx_x_____x_._xx_xxx___x_x____xxxx_x_) return false;
            var x = _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx;
            var y = _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx;
            Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx start = new Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx(x, 0);
            Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx end = new Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx(y, __xxxx_x__xx_xx_x_____x_.___xx_x__xx_xx_xxxx_x_xx(y).Length);
            var lastText = __xxxx_x__xx_xx_x_____x_._xxxx__x_xx_x_xxx___(start, end, true);
            var lastLines = lastText.Split('\n');
            foreach (var s in lastLines)
                if (!string.IsNullOrWhiteSpace(s))
                    return true;

            return false;
        }

        /// <summary>
        /// Creates a child idea from text: the first non-blank line becomes the title and the
        /// remaining lines become its notes. The range is removed only if posting succeeds. With no
        /// non-blank line it returns without doing anything.
        /// </summary>
        internal void _xxxx_x_xxx_x__xxx_xxx__(Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx start, Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx end, string text)
        {
            var lastLines = text.Split('\n');
            string title = null;
            var items = new StringBuilder();
            for (int i = 0; i < lastLines.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(lastLines[i]))
                {
                    title = lastLines[i];
                    bool firstLineFound = false;
                    // Skips past the title line. The inner loop then consumes every remaining
                    // line, so the break ends the outer loop after the first title.
                    i++;
                    for (; i < lastLines.Length; i++)
                    {
                        if (!firstLineFound)
                        {
                            if (!string.IsNullOrWhiteSpace(lastLines[i]))
                                firstLineFound = true;
                        }
                            
                        // Leading blank lines after the title are dropped, but blank lines after
                        // the first content line are kept. For example, ["", "T", "", "a", "",
                        // "b"] gives title "T" and notes "a", "", "b", each followed by the
                        // separator.
                        if (firstLineFound)
                            items.Append(lastLines[i] + _xx_xx___xx__xxxx_x_x__("Ã", "\u0007StúèÇºº"));
                    }
                    break;
                }
            }
            if (title == null) return;
            var inlines = Ixlerio.___xx_xx___xx_xx__x_xxx._x___xxxxx_x__x_xxxxxx_x(title, false, false);
            var organizer = (WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_;
            var postMessage = organizer._xx__xx____x_xx_xx__x_xx(_x_xx_xx__xx______x_x_, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x.Idea, inlines, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Child, default(Guid?), false, false, false);
            bool removed = false;
            // When this check fails, no notes are set and the text is left in place.
            if (((WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.____xx_x__xx___xx_xxxxx>)postMessage).__xx_x__x____xx__x_x__xx())
            {
                // Only the first created thought receives the notes and the follow-up call.
                var n = postMessage.Thoughts[0];
                organizer._xxx_________xx_x_____x(((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)n).Id, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Notes, items.ToString(), false, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__xx__xx_x_xx_xxx_xx.Signal);
                // The range is removed after the notes are stored, so a failure while storing
                // notes leaves the source text intact.
                _xxxx__xxx__xxxx_xx___xx._xx_xxx__xx__x_x_______x.__x_x_xx_x_xx___x__x___(start, end, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_, ref removed, false);
                // The follow-up call runs only when the global flag is set and the check on the
                // current selection's start and end passes.
                if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_x___x_xx__x_xx_xx_ && _xxxx__xxx__xxxx_xx___xx._x______x__x_x__x__x____(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____))
                    ___xx_x__xx________x____(n, true);
            }
        }
    }
}
