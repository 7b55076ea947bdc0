/*
 * Lets a VBox-based notes editor respond to link activation, context-menu requests and preview
 * generation for note content. Activating a link goes to _x____x_x_xx_xx_x_xxxxx, which tests the
 * link string against several prefixes and forms, then opens a dialog, a menu or a calendar entry,
 * or passes the link on. _xx_x_xx___x__xx__ records the position and any prefixed link found there
 * in shared state before choosing a menu, so menu commands act on that stored link.
 * ___xx__xxxxxxxxxxx_____ uses a static cache keyed by note id and index to skip regeneration
 * until the note changes. _x__xx_xx__x_xx_x_xxxx__ rewrites one line of stored note content to
 * embed a link, after checking that the note's modification time still matches.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Xwt;
    using Xwt.Drawing;
    using Ixlerio;
    using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
    using Ixlerio.____x_x_xxxxxx___x_x;

    using ____;
    using _x__x_xx_x___x_x_xxx_x__x_x;
    using _xxx_xx_x__xx__x_xxxxxxx;
    using WelreLio._x_x___x_xx_xx_xx______x;
    using WelreLio.____xx__x__x__x__x;
    using WelreLio;
    using __x_x_x_xx__x___xxxx___x_x;
    using _x____x_x__xxx_____x;
    using _x_xx_x_xx_xx_xx_x_x___.__x_x_xxxx_x_xx____xxx;
    using _xxx_x_x_xxx__xxxx__x_xx.____xxxx__x__x_xx_xx_;
    using _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.____x___x_x_x__x__x_____;
    using _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
    using Ixlerio._xxx_x_x_xxx__xxxx__x_xx;
    using _xxxxxxxxxx____xx_xxxxxx;
    using _xxxxxxxxxx____xx_xxxxxx._xxx_x_x_xxx__xxxx__x_xx;

    using ____x_x_xxx;

    public partial class _xxx_xxx_x_x_xx_x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// The most recently parsed prefixed link. Both the activation handler and
        /// _xx_x_xx___x__xx__ replace it, and _xx_x_xx___x__xx__ sets it to null first, so a click
        /// outside a link leaves no stale value behind.
        /// </summary>
        public ___x__x_xxxx_x_xx____xxx.__xxxx_x_xx_xx__xx____xx __x_x_xx_x_xxx_____xxx {
            get;
            set;
        }

        /// <summary>
        /// The link-string tests run in a fixed order and the first match wins: the parsed-link
        /// prefix, then the second helper prefix, then the event flag, then the four-part
        /// condition, and otherwise the fallback. Every branch that does not throw marks the event
        /// handled at the end.
        /// </summary>
        void _x____x_x_xx_xx_x_xxxxx (object sender, _x___x_xxx_xx__x____x_xx e)
        {
            if (e._x__x_xx_x___xx_x__xxxx_.StartsWith (___x__x_xxxx_x_xx____xxx.__xxxx_x_xx_xx__xx____xx._xx_xx_xxx____xxxx___x)) {
                // The same property is also set to null before a link is parsed in
                // _xx_x_xx___x__xx__.
                __x___x_xxx_xxx_x_xxxx.__xx_x_xx_xxx_______x__ = null;
                __x_x_xx_x_xxx_____xxx = new ___x__x_xxxx_x_xx____xxx.__xxxx_x_xx_xx__xx____xx (e._x__x_xx_x___xx_x__xxxx_) {
                    _x____xxxxxx_x_x_xx_x_x_ = e.__xxx______x_xxxx_____
                };
                
                // The parsed link's kind picks the action. Any kind without a case throws, and the
                // message ends with that kind.
                switch (__x_x_xx_x_xxx_____xxx._x__x_xx_x_____x__x___x) {
                    case ___x__x_xxxx_x_xx____xxx._x_xx_x_x_x__x___x_xx__x.____x_xx_xxx_xx_xxx__x_x:
                        // Uses the event's coordinates. Passing null means no extra menu items are
                        // supplied.
                        __x_xxx_x__x_____x___x__(_xxx_xxx_x_x_xx_x._x___xx__x___x__xxx_xx._xxx_______xxxxx_xxxx__, e.__xxx__xxxxxxx__xx_, e.____xxx_xx_xxx_xx_xxxx, null);
                        break;
                    case ___x__x_xxxx_x_xx____xxx._x_xx_x_x_x__x___x_xx__x.____x______x_x___x__xx_x_x:
                        // The setting chooses the first dialog outright. When it is off, the first
                        // dialog is still chosen if the lookup for the thought returns default and
                        // __xx__x_x_x_xx___x_xxxxx rejects that thought.
                        bool useFirstDialog = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xxx__x_xxx_xxx__x___x;
                        if (!useFirstDialog) {
                            __x_xxxxxx_xxxx___x___.AttachmentEntity note = ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._x_x_xx__x__x_x_xx_x_xxx (__x_x_xx_x_xxx_____xxx.___xxx_x_xxx____x___.Value);
                            ___xxxx____xx__x____x_x_ thought = _x___xx___xxx_x_x____xx.__xx__x___xxxx_x__x_x_x (note);
                            if (__x___x_xxx_xxx_x_xxxx.__x____x_x_x_x_x_x_xx__ (thought, __x___x_xxx_xxx_x_xxxx.___x_xx__xxx__xxxxx) == default && !__xx__x_x_x_xx___x_xxxxx (thought)) {
                                useFirstDialog = true;
                            }
                        }

                        // The two branches request different generic types from the same factory
                        // and pass identical arguments.
                        if (useFirstDialog) {
                            _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<____x_x__x______________._x_xx_xx_x__x_xx__x___x>()._x____xx_xx__x__xxxxx (new ___xx__x__xxx_xx_xx___xx (_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
                        } else {
                            _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<____x_x__x______________._____x_x_x_xx_x____x_xxx>()._x____xx_xx__x__xxxxx (new ___xx__x__xxx_xx_xx___xx (_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
                        }
                        break;
                    case ___x__x_xxxx_x_xx____xxx._x_xx_x_x_x__x___x_xx__x.____xxxxxxx__x_:
                        // Looks up the event through the link's second id. When no calendar is
                        // available, the event is simply dropped.
                        __x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_ calendarEvent = ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).______xx_xxxxxx_x___xxx_ (__x_x_xx_x_xxx_____xxx._x_____xxxx___x_____x_xx.Value).CalendarEvent;
                        ___xx___xx_________xxxx calendar = __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______;
                        if (calendar != null) {
                            calendar._xx_xxx_xx__xxx___x__x (calendarEvent);
                        }
                        break;
                    default:
                        throw new Exception (_x___xx_x______x_x_xxx ("öÄÔÀÏ£®\u00A0¾\u0086É¾\u0098\u008Ac~AraF]Z_+(iz", "\u008Bµ=%\u00A0öè") + __x_x_xx_x_xxx_____xxx._x__x_xx_x_____x__x___x);
                }
            } else if (e._x__x_xx_x___xx_x__xxxx_.StartsWith (_x___xx_x______x_x_xxx ("\u001F", "\u0081e,)À8Öó°²¦èâ\u0014"))) {
                // Drops only the first character of the link before handing it on.
                __xxx____x_x_xxxx_xx.__xx____x_xx______xxxx_x (e._x__x_xx_x___xx_x__xxxx_.Substring (1));
            } else if (e._x_x_x__xx__x_x__x_x____) {
                // ownerId and targetId start as Guid.Empty and are filled by reference. The
                // returned kind, not the ids, decides what happens next.
                Guid ownerId = default;
                Guid targetId = default;
                switch (__xx___x_x__xxxx__x_xxxx.___xxxxxxx_x__x___xxx_x (e._x__x_xx_x___xx_x__xxxx_, ref ownerId, ref targetId)) {
                    case __x_xxxxxx_xxxx___x___._x____x______x_x___x__xx._____x_xx_xxx__x_x_x_x__:
                        ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._____xxx__xxx____xx_x_x._x____xx__xx_x__xxx_x_ (
                            new List<Guid>() {
                                targetId
                            },
                            true
                        );
                        break;
                    case __x_xxxxxx_xxxx___x___._x____x______x_x___x__xx.__x_xx_xx__x___x__x__x_x:
                        // This kind is acted on only when its owner id equals the current owner
                        // id. Otherwise the link is ignored here, and unlike the default case it
                        // is not passed on.
                        if (ownerId == ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._x___x_xx___x_x__xx___x_) {
                            ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._____xxx__xxx____xx_x_x._x____xx__xx_x__xxx_x_ (
                                new List<Guid>() {
                                    targetId
                                },
                                true
                            );
                        }
                        break;
                    default:
                        // Any other parse result is passed on unchanged, with the true flag.
                        _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx (e._x__x_xx_x___xx_x__xxxx_, true);
                        break;
                }
            } else if (WelreLio._xxx_x_x_xxx__xxxx__x_xx.______xx_xxxxx___x_x____.____x__x_xx__x_x_x___x__ (e._x__x_xx_x___xx_x__xxxx_) &&
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_x___xxxx_xxx__xx &&
                __x___x_xxx_xxx_x_xxxx != null &&
                !_xxxxxxxxx__x__xx_xx_x_x.__x__xx_x___x_xx___xx_xx (e._x__x_xx_x___xx_x__xxxx_)) {
                // Reached only when the link passes the external check, the setting is on, the
                // target object exists and the final check is false.
                __x___x_xxx_xxx_x_xxxx.____x_xxx_x______xx_ (e._x__x_xx_x___xx_x__xxxx_);
            } else {
                // Repeats the same parse as the flag branch, but only records a target id and
                // always passes the link on afterward.
                Guid ownerId = default;
                Guid targetId = default;
                Guid? linkedId = null;
                switch (__xx___x_x__xxxx__x_xxxx.___xxxxxxx_x__x___xxx_x (e._x__x_xx_x___xx_x__xxxx_, ref ownerId, ref targetId)) {
                    case __x_xxxxxx_xxxx___x___._x____x______x_x___x__xx._____x_xx_xxx__x_x_x_x__:
                        linkedId = targetId;
                        break;
                    case __x_xxxxxx_xxxx___x___._x____x______x_x___x__xx.__x_xx_xx__x___x__x__x_x:
                        if (ownerId == ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._x___x_xx___x_x__xx___x_) {
                            linkedId = targetId;
                        }
                        break;
                }

                if (linkedId.HasValue) {
                    // Saves the target id together with the click coordinates before the link is
                    // passed on below. When no id was found, the previously stored value is left
                    // as it was.
                    __xxx__x_xx_xx_x_xxxx__x = new _xxx_xxx_x_x_xx_x.__xx_xxxxxx__x_____xxxxx (linkedId.Value, e.__xxx__xxxxxxx__xx_, e.____xxx_xx_xxx_xx_xxxx);
                }

                _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx (e._x__x_xx_x___xx_x__xxxx_, true);
            }

            e._x_xx_xx_xx_x__xx_____ = true;
        }

        /// <summary>
        /// Returns true only when both feature flags are on and the thought's kind is one of three
        /// specific values. If either flag is off, the kind is never examined.
        /// </summary>
        bool __xx__x_x_x_xx___x_xxxxx (___xxxx____xx__x____x_x_ thought)
        {
            if (!global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds || !__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x__x_x__x_x_xx_x_) {
                return false;
            }

            if (
                thought.___xx_x__xxxx__x_x_____x != __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x__x__x_x_____x_xx__
                && thought.___xx_x__xxxx__x_x_____x != __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__xx_x_x_xx_xx_x_
                && thought.___xx_x__xxxx__x_x_____x != __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.____xxx__xx_x_x__xx
            ) {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The cache entry for (noteId, index) holds the time it was generated and the resulting
        /// count. The preview is rebuilt when there is no entry or when the note's modification
        /// time is later than that stamp. For example, a first call for (id, 3) misses, rebuilds,
        /// stores (UtcNow, count) and reports regenerated = true. A repeat call with no change hits
        /// and returns the cached count with regenerated = false.
        /// </summary>
        public string ___xx__xxxxxxxxxxx_____ (Guid noteId, int index, out int count, out bool regenerated)
        {
            string name = __x_x_xx____x____xx_x_x.__x____x__x_xx_xxx_x_x_x._xx____x__x__xxx___x_xx (_x___xx_x______x_x_xxx ("ýÕµ\u00ADâ", "") + index + _x___xx_x______x_x_xxx ("F", "") + noteId + _x___xx_x______x_x_xxx ("", "ß\u0098yl\u0094½zü>"));
            // The index is passed as both the index and the start argument of the generator.
            int start = index;
            string text = _xx_xx_x_x_xxx___x_xx_ (noteId, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__._xx_xx__xxx_x_x____x__x_x, out DateTime modified);

            Tuple<Guid, int> key = new Tuple<Guid, int> (noteId, index);
            if (!_x_xxx____x__x_x__x_x_.TryGetValue (key, out Tuple<DateTime, int> entry) || entry.Item1 < modified) {
                _x_xx_x_x__x__xx___x__x_ (text, _x___xx___xxx_x_x____xx._x_xx_xxx_xx_xxx__x_xx_x (noteId), name, index, start, 10, 216, out count, 1.2f, __xx_x_xx__xxxx___xxxx_ ());
                entry = new Tuple<DateTime, int> (DateTime.UtcNow, count);
                _x_xxx____x__x_x__x_x_[key] = entry;
                regenerated = true;
            } else {
                regenerated = false;
            }

            // On a rebuild this is the same count the generator just produced. On a hit it comes
            // from the cache, because count was never assigned on that path.
            count = entry.Item2;
            return name;
        }

        /// <summary>
        /// Empties the shared cache, so the next ___xx__xxxxxxxxxxx_____ call for any key rebuilds
        /// its preview.
        /// </summary>
        public static void _xx_x___x_____xxx_x_x()
        {
            _x_xxx____x__x_x__x_x_.Clear ();
        }

        /// <summary>
        /// Builds display text in a fixed order: optional header, optional details, title, then
        /// content. The content is trimmed and its ending normalized first.
        /// </summary>
        public string _xx_xx_x_x_xxx___x_xx_ (Guid noteId, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__ mode, out DateTime modified)
        {
            string content = ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._xxx_x_xxxxxx__xx___xx__ (noteId, mode, out string _, out modified, false);

            int newlines = 0;
            for (int i = 0; i < content.Length - 1; i++) {
                if (content[i] == '\n') {
                    newlines++;
                    if (newlines > 100) {
                        content = content.Remove (i + 1);
                        break;
                    }
                }
            }

            string header = "";
            // The header is added only when the flag is set. Details are added only when their
            // flag is set and the underlying value is non-empty.
            if (_x_xxxx__x__xx_xx_xxx) {
                header = __x_xxxxxx__xxxx_xx__xx.__xx____x_x__xx_____x_x_ (noteId, mode) + _x___xx_x______x_x_xxx ("\u0014", "");
            }

            string details = "";
            if (__x__x____xx__xx___x__x && !string.IsNullOrEmpty (((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).____x_xxx__xxx_x_____xx_ (noteId, mode))) {
                details = __x_xxxxxx__xxxx_xx__xx._x_xxxxx__xxx_x___x_xx__ (noteId, mode) + _x___xx_x______x_x_xxx ("E", "\u000E\u000BUàúhÔUfêm¹");
            }

            string title = __x_xxxxxx__xxxx_xx__xx.__xxx____xx_x_xxx___x (noteId, mode);
            if (title.Length > 0) {
                title += _x___xx_x______x_x_xxx ("\u0082", "");
            }

            // Adjusts the ending: one trailing character is removed when the content ends with the
            // first helper string. Otherwise the third string is appended if the content does not
            // already end with the second.
            if (content.EndsWith (_x___xx_x______x_x_xxx ("ÏÆ", "´%é\u0002Ç\n¾G\u0019öQó"))) {
                content = content.Remove (content.Length - 1);
            } else if (!content.EndsWith (_x___xx_x______x_x_xxx ("ú", "#é\"Á£^\u0004 "))) {
                content += _x___xx_x______x_x_xxx ("\u0019", "upKá[");
            }

            return header + details + title + content;
        }

        /// <summary>
        /// Set only by _xx_x_xx___x__xx__, from the position under the pointer.
        /// </summary>
        public _xx_x_x__x_xxx_x_xxxx_xx _xx_xxx__xx_x_x_x_xxxx_ { get; private set; }

        /// <summary>
        /// Stores the position, clears the stored link, and re-parses any prefixed link found at
        /// that position. It then returns early if the position check fails, and otherwise chooses
        /// a menu from the link's kind.
        /// </summary>
        public void _xx_x_xx___x__xx__ (float x, float y, ___xx_____xxx___xxx position)
        {
            ____x_xxxxxxxx____xxxxx = position;
            _xx_xxx__xx_x_x_x_xxxx_ = __xxx____x_x_xxxx_xx._x_xxxxx___x___xxxx___xx (position);
            __x_x_xx_x_xxx_____xxx = null;

            __xxx____x_x_xxxx_xx._xxxxx___x__x__xx__xx_x (position, out string text, out string link, out ___xx_____xxx___xxx linkStart, out ___xx_____xxx___xxx linkEnd, out bool isLink);

            if (link != null && link.StartsWith (___x__x_xxxx_x_xx____xxx.__xxxx_x_xx_xx__xx____xx._xx_xx_xxx____xxxx___x)) {
                __x___x_xxx_xxx_x_xxxx.__xx_x_xx_xxx_______x__ = null;
                __x_x_xx_x_xxx_____xxx = new ___x__x_xxxx_x_xx____xxx.__xxxx_x_xx_xx__xx____xx (link) {
                    _x____xxxxxx_x_x_xx_x_x_ = position
                };
            }

            // The check is given the stored position as both of its bounds, with both flags false.
            // The first menu path runs when the check returns false.
            if (!_xx_xx___x__x_x_x_xxxx.__x_xxxx__xx__xxx_xx_x_x (____x_xxxxxxxx____xxxxx, ____x_xxxxxxxx____xxxxx, false, false)) {
            
                _xx_xx___x__x_x_x_xxxx.__x___xxx_xx__xxx_x_x__x (_x___x__xx_xxx___x___x_x, false, out ___xx_____xxx___xxx firstStart, out _);
                _xx_xx___x__x_x_x_xxxx.__x___xxx_xx__xxx_x_x__x (_xxx_xx_xxx_____xx_x_x__, false, out _, out ___xx_____xxx___xxx lastEnd);
                
                List<MenuItem> items = _x_xxx_xx_xx_x_x___x__x_.__x_x__xx___xxx_x____x_x (position, __xxx____x_x_xxxx_xx);
                // Both bounds are inclusive, so a position exactly at firstStart or lastEnd counts
                // as inside. These two cases differ only in the menu kind; the computed items are
                // passed in both.
                if (____x_xxxxxxxx____xxxxx >= firstStart && ____x_xxxxxxxx____xxxxx <= lastEnd) {
                    __x_xxx_x__x_____x___x__(
                        _xxx_xxx_x_x_xx_x._x___xx__x___x__xxx_xx._x___x__x_x____x___x_xxx,
                        x,
                        y,
                        items
                    );
                } else {
                    __x_xxx_x__x_____x___x__(
                        _xxx_xxx_x_x_xx_x._x___xx__x___x__xxx_xx.___x_xxx_xxx__x_x___x_x,
                        x,
                        y,
                        items
                    );
                }
                return;
            }

            if (__x_x_xx_x_xxx_____xxx != null) {
                // A stored link whose kind matches none of these three shows nothing. Only the
                // absence of a stored link leads to the default menu.
                if (__x_x_xx_x_xxx_____xxx._x__x_xx_x_____x__x___x == ___x__x_xxxx_x_xx____xxx._x_xx_x_x_x__x___x_xx__x.____x______x_x___x__xx_x_x) {
                    _x_xxx_xx_xx_x_x___x__x_._xx_x__x__x_xx_xx__xxx__ (null, false);
                } else if (__x_x_xx_x_xxx_____xxx._x__x_xx_x_____x__x___x == ___x__x_xxxx_x_xx____xxx._x_xx_x_x_x__x___x_xx__x.____xxxxxxx__x_) {
                    // Stores the link's id on the calendar before the menu opens, so the menu's
                    // commands can act on it.
                    __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______._xxxx_x__xx__xx__x__xx._______x__x_xx_x__x__.__x_x_x_x_x_x______x__x = __x_x_xx_x_xxx_____xxx._x_____xxxx___x_____x_xx;
                    __x_xxx_x__x_____x___x__(_xxx_xxx_x_x_xx_x._x___xx__x___x__xxx_xx.__xx___xx__x_x_xxx____, x, y, null);
                } else if (__x_x_xx_x_xxx_____xxx._x__x_xx_x_____x__x___x == ___x__x_xxxx_x_xx____xxx._x_xx_x_x_x__x___x_xx__x.____x_xx_xxx_xx_xxx__x_x) {
                    __x_xxx_x__x_____x___x__(_xxx_xxx_x_x_xx_x._x___xx__x___x__xxx_xx._xxx_______xxxxx_xxxx__, x, y, null);
                }
            } else {
                __x_xxx_x__x_____x___x__(_xxx_xxx_x_x_xx_x._x___xx__x___x__xxx_xx.____x_xx___x_x_xx_x___x_, x, y, null);
            }
        }

        /// <summary>
        /// Items of any other type are ignored. The item is stored before the menu opens, so the
        /// menu's commands can read it.
        /// </summary>
        public void _x_xx___x_x_x__x_____ (float x, float y, ___xx__x__xx___x__xx_xxx item)
        {
            if (item is __x_xx_xx___x_xx_x_xx__) {
                __x__xxx__xxx____xx___xx = item;
                __x_xxx_x__x_____x___x__(_xxx_xxx_x_x_xx_x._x___xx__x___x__xxx_xx._x__x___xxxx___x_xx__xx, x, y, null);
            }
        }

        /// <summary>
        /// Toggles the flag whatever the position or item is.
        /// </summary>
        public void _xx__xxxx_xxx____x_xx__ (float x, float y, ___xx__x__xx___x__xx_xxx item)
        {
            ____xx__xxx__x__xxx___x.__xxx_x_xx_xxxx__x___xx_ = !____xx__xxx__x__xxx___x.__xxx_x_xx_xxxx__x___xx_;
        }

        /// <summary>
        /// The link arguments must be, in order: thought id, note id, zero-based line index, start,
        /// length and expected modification ticks. Malformed or missing entries make the parse
        /// calls throw FormatException, or the indexing throw.
        /// </summary>
        void _x__xx_xx__x_xx_x_xxxx__ (___x__x_xxxx_x_xx____xxx.__xxxx_x_xx_xx__xx____xx link)
        {
            Guid thoughtId = Guid.Parse (link._xxx_xxxxx___x__xx__x_xx[0]);
            Guid noteId = Guid.Parse (link._xxx_xxxxx___x__xx__x_xx[1]);
            int lineIndex = int.Parse (link._xxx_xxxxx___x__xx__x_xx[2]);
            int start = int.Parse (link._xxx_xxxxx___x__xx__x_xx[3]);
            int length = int.Parse (link._xxx_xxxxx___x__xx__x_xx[4]);
            DateTime expectedModified = new DateTime (long.Parse (link._xxx_xxxxx___x__xx__x_xx[5]));

            string content = ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._xxx_x_xxxxxx__xx___xx__ (noteId, __x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__._xx_xx__xxx_x_x____x__x_x, out string _, out DateTime modified, false);
            // A note changed since the link was built is left untouched. The mismatch is logged
            // with code 1119, a message is shown, and the method returns.
            if (expectedModified != modified) {
                _xx_x_x__x_xxx_x_xx_____._xxxx________x_x_xxxxxx_ (_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__ (_x___xx_x______x_x_xxx ("½\u0095vlc7xJ^\u0013", "\u009DÄf+Îgi") + noteId + _x___xx_x______x_x_xxx ("", "ÇbãÈá\u008B\u001C")), 1119);
                string title = _x__x__x_xx_x__x_x.GetText (_x___xx_x______x_x_xxx ("", ""), 0, false);
                string message = _x__x__x_xx_x__x_x.GetText (_x___xx_x______x_x_xxx ("XrPNA|$.::.M)\u0010\u0016\u0011éùØòÌÂýÒÐ±¥¼´¯\u0087\u009B\u0093°jhz|HMK", "\u008FXáL±ÂZ"), 1, false);
                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx (title, message);
                return;
            }

            // Splitting on '\n' matches the zero-based line index. Lines are rejoined with the
            // helper string below.
            string[] lines = content.Split (new char[] { '\n' });

            __x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ thought = ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).___xx__x_xx___xxx___x_x_ (thoughtId).Thought;
            string target = _x_x_xx_xxxxx____x_xx_ (thought);
            string line = lines[lineIndex];
            // Throws ArgumentOutOfRangeException if start plus length runs past the end of the
            // line. For example, in "see notes here" start 4 and length 5 give label "notes",
            // before "see " and after " here", and only the label is replaced by the wrapped label
            // and target.
            string label = line.Substring (start, length);
            string replacement = _x___xx_x______x_x_xxx ("\"", "~pßªÁSû") + label + _x___xx_x______x_x_xxx ("ù\u0083", "¸ìv\u0088d÷\u0014<") + target + _x___xx_x______x_x_xxx ("j", "õ¡\u000F\u009CõÒ3BRêý");
            string before = line.Remove (start);
            string after = line.Substring (start + length);
            line = before + replacement + after;
            lines[lineIndex] = line;
            content = string.Join (_x___xx_x______x_x_xxx ("b", "\u00A0{)#P\u0092\u009A"), lines);

            ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).__x_xxx_xxx__xx_x__xx___ (noteId, __x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__._xx_xx__xxx_x_x____x__x_x, content, false, __x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.Move);
            // The view is refreshed only after the rewritten content has been saved.
            _x_x___x__x___xx___x_x__ (___xx_x__xxx_x____xxx_x_, _x__x_x_x_x___x____xxx__, false);
        }

        void __xx___xx__x__xx__x__x_x (object sender, __xx_x__xx_xx_x__xxxx__x e)
        {
            // Forwards the event's value when the flag is set or when the current kind equals that
            // one value.
            if (__x_xxx__xx_x__x_xxxx__ || ___x_xxx__x___x_x_xx____.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__xx_x_x_xx_xx_x_) {
                ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._xxxxxx___x__x_xxx__(e._xx_xx_____xxx_xx__xxxx, ___xx_x__xxx_x____xxx_x_, _x__x_x_x_x___x____xxx__);
            }
        }
    }
}
