/*
 * Handles link activation, context requests, note previews and link insertion for a notes editor
 * panel that derives from VBox and implements IIxlerioNotesEditor. A link click is routed by its
 * prefix or parsed link type to a display mode, a command dispatch, a calendar view, a URL opener
 * or note navigation, and it is always marked handled unless an unknown link kind throws. The
 * context-request method resolves the link under a position into the same current-link property
 * the click handler sets, then picks a display mode from it. Preview snippets are built from a
 * truncated, prefixed note text, and their computed count is kept in a static cache keyed by note
 * id and count. Link insertion rewrites one line of a note only if the note's modification time
 * still matches the one captured when the edit began.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using Ixlerio;
using Ixlerio._x_xx___x_xxx_x_x___xxx_;
using Ixlerio.___xxx________xx_xxx___;
using WelreLio._x_xx_xxxxxxx__xxxx__x__;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using Xwt;
using _xxxxx______xxxx_xx_xx_ = WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx______xxxx_xx_xx_;
using _xxxxx____x__xx_x_xx_x_x = WelreLio.__xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx____x__xx_x_xx_x_x;
using NoteLinkTypes = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x____x_xxxxxxx____xx_x;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    public partial class __xx_xxx_____xx___xxxxxx : VBox,IIxlerioNotesEditor { 

        /// <summary>
        /// Link-activation handler. It tests the branches in a fixed order: the special link
        /// prefix, a leading caret, an event flag, an external-link check, and then a fallback that
        /// parses the link as a note link. The order matters because a link could match more than
        /// one test, and only the first match is acted on.
        /// </summary>
        private void _x_x_x_x_x_xxxxx_xx_x___ (object __x_xx__xx_xx_x___x_x_, LinkEventArgs ___x__x____x_xx____xxx__) {

            // Links with this prefix become the current link object. Setting it here also makes it
            // visible to the context-request method, which reads the same property.
            if (___x__x____x_xx____xxx__.Link.StartsWith (_xxxxx______xxxx_xx_xx_._x_xx__xx_xx_xxxxxxx__)) {
                _x_x__xx___x_x_xxxx___x.___x_xxx_x__xxxx_x_x_xxx = null;
                _x_______x_x___xx_x_xx__ = new _xxxxx______xxxx_xx_xx_ (___x__x____x_xx____xxx__.Link) {
                    __xx_xxxx___xx_xxx__x_xx = ___x__x____x_xx____xxx__.__xx__xx_x_x___xx_x_x_xx
                };
                // Each kind is handled differently, and any kind without a case throws. In that
                // case the event is never marked handled.
                switch (_x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_) {
                    case _xxxxx____x__xx_x_xx_x_x.html:
                        _xx_xx_xx__x___xx_xx____ (_x_xxx__xxxxx____x_____._xx_xx_xxx_x___xx_xxxxx_, ___x__x____x_xx____xxx__.____xxx_xxxxxx__x__xx__x, ___x__x____x_xx____xxx__._xx_x_x_xxxx__xxxxxxx_, null);
                        break;
                    case _xxxxx____x__xx_x_xx_x_x.browse:
                        // The setting decides the command first. If the setting is off, the linked
                        // note can still force the browse command, but only when the comparison
                        // returns 0 and the platform helper returns false.
                        bool browse = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxxxxx_xxxx_xx_x_x__x_x;
                        if (!browse) {
                            _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x noteData = _xxx__xxxx___x___x_x__.____x_x_xx__xxx_xxxx__x (_x_______x_x___xx_x_xx__._xxx__xx__x_xxx__xx_x__x.Value);
                            var noteNode = _xxx__xxxx___x___x_x__.___xx_xx_____x_xx_x_x__x (noteData);
                            if (_x_x__xx___x_x_xxxx___x._x_xx_xxxx__x_x__x_x (noteNode, _x_x__xx___x_x_xxxx___x._xxx_x__x_xx___xx_x_____) == 0 && !__x__x_x_x__xx_xx_xx_x__ (noteNode)) {
                                browse = true;
                            }

                        }
                        // The break here keeps the second dispatch below from also running when
                        // browse is chosen.
                        if (browse) {
                            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___._xx_x_xxxx_x__xxx____x_>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
                            break;
                        }
                        __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___.__x__xxx_x__xxxx_xx____x>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
                        break;
                    case _xxxxx____x__xx_x_xx_x_x.calendar:


                        var calendarEvent = _xxx__xxxx___x___x_x__._xxx_xx_xxxxxx__x_xxx_x_(_x_______x_x___xx_x_xx__._x_xxxxxxxx__xx_xxxxxx.Value).CalendarEvent;
                        _xx__xxxx__x_x____xxxxx calendarView = _xxxx__x__x___xx_xxx____.___x________x____xxx__x_;
                        // If no calendar view is available, the event lookup still happens but
                        // nothing is shown.
                        if (calendarView != null) {
                            calendarView.____xx_xxxxxxxxx_x_xx_ (calendarEvent);
                        }



                        break;
                    default:
                        throw new Exception ("" + $"{_x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_}");
                }
            }
            else if (___x__x____x_xx____xxx__.Link.StartsWith ("^")) {
                // The caret is only a marker, so the URL is everything after the first character.
                // For example, "^x" opens "x".
                _xx_x_x_xx____xxx_x____.OpenUrl (___x__x____x_xx____xxx__.Link.Substring (1));
            }
            else if (___x__x____x_xx____xxx__._____xxxx_xxxxxx__x_) {
                // Both ids start as Guid.Empty and are filled by reference by the parser. If the
                // link is not a note link, they may stay empty.
                Guid linkBrainId = Guid.Empty;
                Guid linkThoughtId = Guid.Empty;
                var linkType = _xx__xx___xxxx_x___x____._x_xx_x__x_xxx_x__x_xx._x_x__xxxx_x_x_x_x_x____ (___x__x____x_xx____xxx__.Link, ref linkBrainId, ref linkThoughtId);
                if (linkType == NoteLinkTypes.MainNote) {
                    _xxx__xxxx___x___x_x__._xxxxxx_x__x_x__xxxxx___.___xx_xxxx_x__x_xxxxx_xx (new List<Guid> { linkThoughtId }, true);
                } else if (linkType == NoteLinkTypes.FileBoxOrDocu) {
                    // File-box or document links are only followed when they point into the
                    // current brain. Links to other brains are silently ignored in this branch.
                    if (linkBrainId == _xxx__xxxx___x___x_x__.__x_xx__x_x_xxxxxxx_xxx_) {
                        _xxx__xxxx___x___x_x__._xxxxxx_x__x_x__xxxxx___.___xx_xxxx_x__x_xxxxx_xx (new List<Guid> { linkThoughtId }, true);
                    }
                } else {
                    _x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x (___x__x____x_xx____xxx__.Link, true);
                }
            }
            else if (WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_._xxx____xxx_xxx__x_xxx(___x__x____x_xx____xxx__.Link) &&
                     _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx___xx___xx__x____xx__ && (object) _x_x__xx___x_x_xxxx___x != null && !_xx__xx___xxxx_x___x____._x___x_x_x_xx_xx_____x_x._xx___xxxx__x__x___ (___x__x____x_xx____xxx__.Link)) {
                _x_x__xx___x_x_xxxx___x.__xxxx_xx___x__xx_x_____ (___x__x____x_xx____xxx__.Link);
            }

            else {
                Guid linkBrainId = Guid.Empty;
                Guid linkThoughtId = Guid.Empty;
                var type = _xx__xx___xxxx_x___x____._x_xx_x__x_xxx_x__x_xx._x_x__xxxx_x_x_x_x_x____ ( ___x__x____x_xx____xxx__.Link, ref linkBrainId, ref linkThoughtId);

                // The id stays null unless the link is a main-note link, or a file-box or document
                // link in the current brain. Only then is the pending object created from the two
                // event values.
                Guid? newNoteId = null;
                if(type == NoteLinkTypes.MainNote) {
                    newNoteId = linkThoughtId;
                } else if(type == NoteLinkTypes.FileBoxOrDocu) {
                    if(linkBrainId == _xxx__xxxx___x___x_x__.__x_xx__x_x_xxxxxxx_xxx_) {
                        newNoteId = linkThoughtId;
                    }
                }
                if(newNoteId.HasValue) {
                    ____xx_x___xx___xxx_xx__ = new ___x_x____x__x_____x__x_(
                        newNoteId.Value, ___x__x____x_xx____xxx__.____xxx_xxxxxx__x__xx__x, ___x__x____x_xx____xxx__._xx_x_x_xxxx__xxxxxxx_);
                }
                // This call runs for every link that reaches the fallback, whether or not a note
                // id was found.
                _x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x(___x__x____x_xx____xxx__.Link, true);
            }

            // Marks the event as consumed so it is not processed again. It is skipped only when
            // the default case throws.
            ___x__x____x_xx____xxx__.Handled = true;
        }
        /// <summary>
        /// Returns true only on GTK with the setting enabled, and only when the note's kind is
        /// Unknown, WikiEditNote or EmailUnknown. Any other kind, platform or setting value gives
        /// false.
        /// </summary>
        private bool __x__x_x_x__xx_xx_xx_x__ (_xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ __xx___xx_xxx_____xx___x) {
            if (!WelreLio.Common.PlatformInfo.IsGtk || !_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx__x_xx___xxxxxx_____) {
                return false;
            }
            if (__xx___xx_xxx_____xx___x._x_x_____xx___x___xxx___ != _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Unknown && __xx___xx_xxx_____xx___x._x_x_____xx___x___xxx___ != _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.WikiEditNote && __xx___xx_xxx_____xx___x._x_x_____xx___x___xxx___ != _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.EmailUnknown) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a snippet string built from the count and note id. The computed out count is
        /// served from the static cache when possible. The out bool is true only when the count was
        /// recomputed and stored.
        /// </summary>
        public string __xx_x_____x_x____x_x_(Guid _xx___xx_xx__x_x_x_xxxx_, int _xx_xxx___x___x___x_xx_x, out int _xx_x_x_xxxx_x__xx__xx_x, out bool __x________x_x_x_x__x_) {
            string HtmlSnippet = _x__x_x__x_xxxx________x.___xx___x__xxxx____x__xx._x______xxxxxx_x_xx_xx_x(__xx__x_x_x_____x_xx_("Ûó×Ï\u009C", "") + _xx_xxx___x___x___x_xx_x + __xx__x_x_x_____x_xx_("£", "w]Øà}I\n\u0083+F") + _xx___xx_xx__x_x_x_xxxx_ + __xx__x_x_x_____x_xx_("Ã\u0084\u0095d", "V5;'\u00AD¿Ð("));
            // Keeps a separate copy of the input count, because the computation call below
            // receives it twice.
            int tmpEmCount = _xx_xxx___x___x___x_xx_x;

            String HtmlTitle = _xx_x__x__x___xxx_xxx___(_xx___xx_xx__x_x_x_xxxx_, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.MainNote, out DateTime lastOpened);
            var cacheKey = new Tuple<Guid, int>(_xx___xx_xx__x_x_x_xxxx_, _xx_xxx___x___x___x_xx_x);
            // The cache entry is recomputed when it is missing or when its stored time is earlier
            // than the note's last-opened time. The title is built before this check either way,
            // because it also supplies that time.
            if (!_xxxx___xxx____xx__xx_xx.TryGetValue(cacheKey, out var cacheEntry) || cacheEntry.Item1 < lastOpened) {
                _x__x_x__xxx____xxx__xx_(HtmlTitle, _xxx__xxxx___x___x_x__.__x__xxx_xxxx_xx____xx_x(_xx___xx_xx__x_x_x_xxxx_), HtmlSnippet, _xx_xxx___x___x___x_xx_x, tmpEmCount, 10, 216, out _xx_x_x_xxxx_x__xx__xx_x, 1.2f, __x___xx_x__x__x_x_x_x_());
                // The entry stores the current UTC time with the new count, so a later call with
                // the same id and count reuses it until the note is opened again after that time.
                cacheEntry = new Tuple<DateTime, int>(DateTime.UtcNow, _xx_x_x_xxxx_x__xx__xx_x);
                _xxxx___xxx____xx__xx_xx[cacheKey] = cacheEntry;
                __x________x_x_x_x__x_ = true;
            } else {
                __x________x_x_x_x__x_ = false;
            }

            // The out count always comes from the cache entry, whether the entry was just created
            // or reused.
            _xx_x_x_xxxx_x__xx__xx_x = cacheEntry.Item2;
            return HtmlSnippet;
        }

        /// <summary>
        /// Empties the shared cache, so every later snippet request recomputes its count.
        /// </summary>
        public static void _x___x_xxxxxx___x___x_xx() {
            _xxxx___xxx____xx__xx_xx.Clear();
        }
        /// <summary>
        /// Builds the preview text as optional merged prefix, optional public prefix, tags, then
        /// the note text truncated to about 100 lines. The out parameter passes through the note's
        /// last-opened time.
        /// </summary>
        public string _xx_x__x__x___xxx_xxx___(Guid _xx__x__xxxx_x__xx_xx_xx, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x __x___xx_x_x_x_xxxx_x_, out DateTime _xxx__xx_____x_xx_xxx) {
            string FullText = _xxx__xxxx___x___x_x__._x_xxx__x_x_xx____x__xx_(_xx__x__xxxx_x__xx_xx_xx, __x___xx_x_x_x_xxxx_x_, out var notewt, out _xxx__xx_____x_xx_xxx, false);
            int countNewLines = 0;
            // The loop stops one character before the end, so a final newline is never counted.
            // When the 101st newline is found at index i, Remove(i + 1) keeps the text up to and
            // including it. For example, 150 lines are cut to 101 lines, with the last one ending
            // in '\n'.
            for (int i = 0; i < FullText.Length - 1; i++) {
                if (FullText[i] == '\n') {
                    countNewLines++;
                    if (countNewLines > 100) {
                        FullText = FullText.Remove(i + 1);
                        break;
                    }
                }
            }

            String isMerged = "";
            // The merged prefix is followed by ": ".
            if (__x_x_xxx__xxx____xx__xx) {
                isMerged = __x_xxx_xx_x____x__x_x._xxxx____x____xxxxxx_x__(_xx__x__xxxx_x__xx_xx_xx, __x___xx_x_x_x_xxxx_x_) + ": ";
            }

            String isPublic = "";
            // The public prefix is added only when the flag is set and the lookup returns a
            // non-empty string. It is followed by "* ".
            if (_xxx_____xxx___x__x__ && !string.IsNullOrEmpty(_xxx__xxxx___x___x_x__._x_xxxxx__x__xxx__xx_xx_(_xx__x__xxxx_x__xx_xx_xx, __x___xx_x_x_x_xxxx_x_))) {
                isPublic = __x_xxx_xx_x____x__x_x.__x____xxxxxx__x__xx____(_xx__x__xxxx_x__xx_xx_xx, __x___xx_x_x_x_xxxx_x_) + "* ";
            }

            String Tags = __x_xxx_xx_x____x__x_x._xxx_xx____xx_xxx__x__(_xx__x__xxxx_x__xx_xx_xx, __x___xx_x_x_x_xxxx_x_);
            // A space is added only when there are tags, so an empty tag string adds nothing.
            if (Tags.Length > 0) {
                Tags = Tags + " ";
            }

            // A text ending in "\r\n" loses only its last character. A text ending in a lone '\n'
            // is left unchanged. Any other text, including an empty one, gets a trailing space.
            if (FullText.EndsWith("\r\n")) {
                FullText = FullText.Remove(FullText.Length - 1);
            } else if (!FullText.EndsWith("\n")) {
                FullText = FullText + " ";
            }

            return isMerged + isPublic + Tags + FullText;
        }

        /// <summary>
        /// Set only by the context-request method, from the position it receives.
        /// </summary>
        public _xx__xxx__x___xxx_x__ __x_x__xxxx__xxxx____xx {
            get;
            private set;
        }

        /// <summary>
        /// The link currently under consideration. It is assigned by the click handler and the
        /// context-request method, and it is read to choose the display mode.
        /// </summary>
        public _xxxxx______xxxx_xx_xx_ _x_______x_x___xx_x_xx__ {
            get;
            set;
        }

        /// <summary>
        /// Handles a context request at a position. It stores the position, derives the read-only
        /// property from it and clears the current link, then fills the link again if the text at
        /// the position holds a prefixed link. The result of the position check picks either a menu
        /// display or a link-specific display.
        /// </summary>
        public void _x_xx__xx___x_x_x_x_x_(float ____xxx__xxx___x_x______, float _____x__x_x____x_xx_xxx_, _xx_x_____xxxx_x_____xx_ ____xxx_x_____xx__xxx__) {
            __x__x__xxxxxx_x__xx_x_ = ____xxx_x_____xx__xxx__;
            __x_x__xxxx__xxxx____xx = _xx_x_x_xx____xxx_x____._xxxxx_xx__xx_xxx____x__(____xxx_x_____xx__xxx__);
            _x_______x_x___xx_x_xx__ = null;

            // Only the browse output is used directly. The lineEnd variable is reused below as a
            // throwaway out target.
            _xx_x_x_xx____xxx_x____._x__x_xxx_x__xxx__xxx_x(____xxx_x_____xx__xxx__, out var lineAfter, out var browse, out var lineStart, out var lineEnd, out var lineFlag);

            if (browse != null && browse.StartsWith(_xxxxx______xxxx_xx_xx_._x_xx__xx_xx_xxxxxxx__)) {
                _x_x__xx___x_x_xxxx___x.___x_xxx_x__xxxx_x_x_xxx = null;
                _x_______x_x___xx_x_xx__ = new _xxxxx______xxxx_xx_xx_(browse) {
                    __xx_xxxx___xx_xxx__x_xx = ____xxx_x_____xx__xxx__
                };
            }


            // When this check fails, a menu is built. Its display mode depends on whether the
            // position lies between the two note bounds.
            if (!__xxx__xxxx_x_x_xx_x_x__.____xxx____xx__x_x____x_(__x__x__xxxxxx_x__xx_x_, __x__x__xxxxxx_x__xx_x_, false, false)) {


                _xx_x_____xxxx_x_____xx_ topNote;
                __xxx__xxxx_x_x_xx_x_x__._xx_x___x____xxxxxxx_(___xxx_xx__x_____x____, false, out topNote, out lineEnd);

                _xx_x_____xxxx_x_____xx_ bottomNote;
                __xxx__xxxx_x_x_xx_x_x__._xx_x___x____xxxxxxx_(_x__x_xxx_xx__xxx_x__x_x, false, out lineEnd, out bottomNote);

                List<MenuItem> menuItems = __x___xxxxxxxxx___xxx_xx._x__xxx__xx_x____xx_xx_(____xxx_x_____xx__xxx__, _xx_x_x_xx____xxx_x____);

                // The range is inclusive: a position equal to topNote or bottomNote uses the first
                // mode.
                if (__x__x__xxxxxx_x__xx_x_ >= topNote && __x__x__xxxxxx_x__xx_x_ <= bottomNote) {
                    _xx_xx_xx__x___xx_xx____ (_x_xxx__xxxxx____x_____._x_xx_x_xxxx_xx_x___x__, ____xxx__xxx___x_x______, _____x__x_x____x_xx_xxx_, menuItems);
                } else {
                    _xx_xx_xx__x___xx_xx____ (_x_xxx__xxxxx____x_____.___xxx____xxxx_xxxx___x_, ____xxx__xxx___x_x______, _____x__x_x____x_xx_xxx_, menuItems);
                }
            }
            else {

                // With no link under the position, a default mode is used. With a link of a kind
                // not listed here, nothing happens.
                if(_x_______x_x___xx_x_xx__ != null) {

                    if (_x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_ == _xxxxx____x__xx_x_xx_x_x.browse) {
                    
                        __x___xxxxxxxxx___xxx_xx._x_x___x____x_xx_xx_____(null, false);
                    } else if (_x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_ == _xxxxx____x__xx_x_xx_x_x.calendar)
                    {
                        // The calendar value is copied into the calendar view's nested property
                        // before the display call.
                        _xxxx__x__x___xx_xxx____.___x________x____xxx__x_._x_x__xxxx_xxx_x___xxxx_.____xx__x__xxx_x_x_xxxx.__x__xx__xx___xxx_ = _x_______x_x___xx_x_xx__._x_xxxxxxxx__xx_xxxxxx;
                        _xx_xx_xx__x___xx_xx____(_x_xxx__xxxxx____x_____._xx_x__xx_____x__xx_xx, ____xxx__xxx___x_x______, _____x__x_x____x_xx_xxx_, null);
                    }
                    else if (_x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_ == _xxxxx____x__xx_x_xx_x_x.html) {
                        _xx_xx_xx__x___xx_xx____ (_x_xxx__xxxxx____x_____._xx_xx_xxx_x___xx_xxxxx_, ____xxx__xxx___x_x______, _____x__x_x____x_xx_xxx_, null);
                    }
                    
                } else {
                    _xx_xx_xx__x___xx_xx____ (_x_xxx__xxxxx____x_____.____x_x_xx_x_x__xxxx, ____xxx__xxx___x_x______, _____x__x_x____x_xx_xxx_, null);
                }
            }

        }

        /// <summary>
        /// Acts only when the argument is of the expected type. It stores the argument and then
        /// shows its mode. Any other argument is ignored.
        /// </summary>
        public void _xxx_xx__xx___x_x__x__x_ (float _x___xxxx__xxxx__x_____x, float __x_x_x__x_x____x__xxx_x, ____x______xxxx_x__xxx_ _xxxxx___x_xx_xx_______x) {
            if (_xxxxx___x_xx_xx_______x is __xxxxx_x_xx__xxx___xxxx _) {
                __x____xxx__xx___x__x_xx = _xxxxx___x_xx_xx_______x;
                _xx_xx_xx__x___xx_xx____ (_x_xxx__xxxxx____x_____._xxxx_x__x_______x___xxx, _x___xxxx__xxxx__x_____x, __x_x_x__x_x____x__xxx_x, null);
            }
        }
        /// <summary>
        /// Flips the flag on each call and ignores all three arguments.
        /// </summary>
        public void _x____xx_x__x__x_x_x___ (float _xx__x__x__x_xxx_x___x_, float _x_xxx_xxxxxxx_xx__x_xxx, ____x______xxxx_x__xxx_ _xxx__x_x__xx_xx_x___x_) {
            _x_x___x__x_xx___xxxx___._x_xxx__x__x__xxxx__x__x = !_x_x___x__x_xx___xxxx___._x_xxx__x__x__xxxx__x__x;
        }

        /// <summary>
        /// Inserts a link around a selection in one line of a note. The six string fields are, in
        /// order: source id, note id, line index, selection start, selection length and the
        /// modification ticks captured when the edit began. Any field that does not parse throws.
        /// </summary>
        void __xxx___x__x__xxxxxxx_x_ ( _xxxxx______xxxx_xx_xx_ ___x_x__xxx_x__xx__x_x ) {

            var sourceThoughtId = Guid.Parse ( ___x_x__xxx_x__xx__x_x.__x_xxxxxx_x_xxxxx_x_xxx [0] );
            var noteThoughtId = Guid.Parse ( ___x_x__xxx_x__xx__x_x.__x_xxxxxx_x_xxxxx_x_xxx [1] );
            var lineIndex = int.Parse ( ___x_x__xxx_x__xx__x_x.__x_xxxxxx_x_xxxxx_x_xxx [2] );
            var selectionStart = int.Parse ( ___x_x__xxx_x__xx__x_x.__x_xxxxxx_x_xxxxx_x_xxx [3] );
            var selectionLength = int.Parse ( ___x_x__xxx_x__xx__x_x.__x_xxxxxx_x_xxxxx_x_xxx [4] );

            var modDateWhenEditStarted = new DateTime ( long.Parse ( ___x_x__xxx_x__xx__x_x.__x_xxxxxx_x_xxxxx_x_xxx [5] ) );

            var newNoteText = _xxx__xxxx___x___x_x__._x_xxx__x_x_xx____x__xx_ ( noteThoughtId, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.MainNote, out string extraText, out var modDateNow, false );
            // Lines are split on '\n' only, so the line index and selection offsets must refer to
            // this same split.
            var newTextLines = newNoteText.Split ( new [] { '\n' } );

            // If the note changed since the edit began, the stored line and offsets may no longer
            // match. In that case the code logs the change, shows a message and returns without
            // writing anything.
            if ( modDateWhenEditStarted != modDateNow ) {
                _____x_xxxx_____x_x_____.__xx_xxx_x_xxxxx__xxxx ( _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__ ( __xx__x_x_x_____x_xx_ ( "", "" ) + noteThoughtId + __xx__x_x_x_____x_xx_ ( "F\u001A\u0011\tç©ýøúÌÊÚß¥è¼¿³\u0087\u008EÒ\u0094df{\u007FrJX\u0012M%?:u+\u0002\u0019Q\u001B\u001Eêîá÷ÃÝÕÓ\u0090", "ý2ö??\u0094´wJ\u0017" ), Array.Empty<object> () ), 1128 );
                string title = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText ( __xx__x_x_x_____x_xx_ ( "°iyqhgMYCQ7b\u0010;\u000F\u0006\0\u00021íåùÔÅÉÚÜÓ\u00AD\u0084¾¬º«\u0082\u0090\u0092ect|", "õY\u0019\u0096ü" ), 0, false );
                string message = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText ( __xx__x_x_x_____x_xx_ ( "Kcg\u007FRmK_I+9|\u001A\u0001\t\0\u001A\u0008ÏãÿóÒÃÃÀÒ\u00AD§\u009E¸ª\u0080¡\u009C\u009Ekoyrz", "Ø\u0007ÏU:÷±" ), 1, false );
                _x__x_x__x_xxxx________x.__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx ( title, message );
                return;
            }

            var thought = _xxx__xxxx___x___x_x__._x_x_xxx_xxxx__xxxxxx__ ( sourceThoughtId ).Thought;
            var linkText = __x__xxx_xx_xx__xx____x_ ( thought );
            // The index and offsets must fit the current line, or indexing and Substring throw.
            // For example, a 10-character line with start 8 and length 5 fails.
            var line = newTextLines [lineIndex];
            var selectedText = line.Substring ( selectionStart, selectionLength );
            var replacement = __xx__x_x_x_____x_xx_ ( "(", "" ) + selectedText + __xx__x_x_x_____x_xx_ ( "î\u0092", "8í2[\u0093xà\u000E\"B¾" ) + linkText + __xx__x_x_x_____x_xx_ ( "\u0081", "" );
            // The line is rebuilt as the text before the selection, then the replacement wrapping
            // the selected text and link text, then the text after the selection.
            var textBefore = line.Remove ( selectionStart );
            var textAfter = line.Substring ( selectionStart + selectionLength );
            line = textBefore + replacement + textAfter;
            newTextLines [lineIndex] = line;
            newNoteText = string.Join ( __xx__x_x_x_____x_xx_ ( "\u0089", "ÈÃØ\u001E6Dî\u00187" ), newTextLines );
            // The whole rejoined text is saved with the LinkInsert reason before the follow-up
            // call.
            _xxx__xxxx___x___x_x__._xxxxxx__xx_xx_xx____xx_ ( noteThoughtId, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.MainNote, newNoteText, false, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.LinkInsert );

            _xx__x__x____x_x_x___xxx ( ___x_xx_xxxxxxxxxx____xx, ____x_xx_x_xxx_xx__xxx_, false );
        }

        /// <summary>
        /// Forwards the event value along with two fields, but only when the flag is set or the
        /// kind is WikiEditNote.
        /// </summary>
        void ___x__x__xx__xxxxx___x_ ( object _xx_x__x_x_xx__x_____xx, _xx__xxxx___xx___xxxx _x______xx____xx_xxx_ ) {
            if ( _xx___xx__xx_xxxxxx_xxx_ || __xxxxxx_xx__x___x__._x_x_____xx___x___xxx___ == _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.WikiEditNote ) {
                _xxx__xxxx___x___x_x__.______x___xx____xx__x__ ( _x______xx____xx_xxx_.__xxx______xx_x___x_x__x, ___x_xx_xxxxxxxxxx____xx, ____x_xx_x_xxx_xx__xxx_ );
            }
        }

    }
}
