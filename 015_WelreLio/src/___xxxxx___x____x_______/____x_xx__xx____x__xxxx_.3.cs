/*
 * Handles the note editor's links, right-click context menus and the text prepared for rendering
 * notes. The link handler routes each URL in order: a shared prefix produces a link object whose
 * kind selects a popup menu, a thought dialog or a calendar event, and other URLs are split into
 * brain and thought ids or handed to a generic handler. The context-menu method first records the
 * clicked position, the element there and any prefixed link, and menu actions later read these
 * through the public properties. Rendered line counts are cached in a static dictionary by note id
 * and width and reused until the note's modified time is later than the time of the last render.
 */
using Ixlerio;
using Ixlerio._;
using Ixlerio._x;
using Ixlerio.___;
using Ixlerio._xx;
using Ixlerio._xxx;
using Ixlerio._xxxx;
using Ixlerio._xxxxx;
using Ixlerio._xxxxxx;
using Ixlerio._xxxxxxx;
using Ixlerio._xxxxxxxx;
using Ixlerio._xxxxxxxxx;
using Ixlerio._xxxxxxxxxx;
using Ixlerio.__x;
using Ixlerio.__xx;
using Ixlerio.__xxx;
using Ixlerio.__xxxx;
using Ixlerio.__xxxxx;
using Ixlerio.__xxxxxx;
using Ixlerio.__xxxxxxx;
using Ixlerio.__xxxxxxxx;
using Ixlerio.__xxxxxxxxx;
using Ixlerio.__xxxxxxxxxx;
using Ixlerio.___x;
using Ixlerio.___xx;
using Ixlerio.___xxx;
using Ixlerio.___xxxx;
using Ixlerio.___xxxxx;
using Ixlerio.___xxxxxx;
using Ixlerio.___xxxxxxx;
using Ixlerio.___xxxxxxxx;
using Ixlerio.___xxxxxxxxx;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxxxxx_x_x___x_xx___x.__x_;
using WelreLio.__xxxxxx_x_x___x_xx___x.__xxxxx;
using WelreLio.__xxxxxx_x_x___x_xx___x.__xxxxxxxxxxxx;
using WelreLio.__xxxxxx_x_x___x_xx___x.__valleren;
using WelreLio.__xxxxxx_x_x___x_xx___x.__garvabexx;
using WelreLio.__xxxxxx_x_x___x_xx___x.__garvabexxxxxx;
using WelreLio.___xxxxx___x____x_______;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x_x_x__xx_;
using WelreLio._x_xx__xx_____xxx___x__x._xxxxx_x_x_x___x_;
using WelreLio._x_xx__xx_____xxx___x__x._xxxxxxx____x___;
using WelreLio._x_xx__xx_____xxx___x__x._xxxxxxx____x___._x;
using WelreLio._x_xx__xx_____xxx___x__x._xxxxxxxx__x___x;
using WelreLio._x_xx__xx_____xxx___x__x.__x_x__;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using Xwt;
namespace WelreLio.___xxxxx___x____x_______
{
    public partial class ____x_xx__xx____x__xxxx_ : Xwt.VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// Runs when a link is activated. The branches are tried in order and only the first whose
        /// test passes acts, so a URL with the shared link prefix never reaches the brain and
        /// thought parsing below. The event is marked handled at the end, including when a branch
        /// breaks out early without doing anything, unless the default case throws.
        /// </summary>
        private void __x_xx__x_x___x_xxx__(object sender, Ixlerio._xxxx______x_xxxx_x_xxx._xxxxx_xxx__x__x__xx____ e)
        {
            if (e.______x_x__x___xxxxx_x__.StartsWith(WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx._x__xx_xx_x__x_xx__))
            {
                // The helper's field is cleared before a new link object replaces the current one.
                __x_xxxx___xx_x_x_xx_xx.__xx_xx_x__x____xxx_x_xx = null;
                // The link object goes into the public property, with the click position from the
                // event, so that a menu or dialog opened below can read it.
                __x__xx_xx_xxxx_x_x_x___ = new WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx(e.______x_x__x___xxxxx_x__) { ___x____xxx_xx_x___ = e._x_xx_xxxxx__xxx_xx_x };
                // Each kind reads a different part of the link: Menu needs only the click
                // coordinates, Thought uses the thought id and CalendarEvent uses the event id.
                switch (__x__xx_xx_xxxx_x_x_x___.__xxxxxx_____xxx_xxx_xx)
                {
                    case WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x____x_x_x_x_x_x___x.Menu:
                        _x__x_x___xx__x_x__x_x(____x_xx__xx____x__xxxx_._x___x_x__xxxx_x__._x__x____x_xx_xxxx_x___, e._xxx_x_xx__xx____xxx_x, e.___x_xx______xx_x_x__x_x, null);
                        break;
                    case WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x____x_x_x_x_x_x___x.Thought:
                        // When the setting is on, the first dialog is used outright. When it is
                        // off, the first dialog is still chosen if the check on the linked
                        // thought's brain returns zero and the permission helper returns false.
                        bool useFirstDialog = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.________xx_xxxxxx_xx_xxx;
                        if (!useFirstDialog)
                        {
                            // The thought is looked up by the id held in the link, and its brain
                            // is then fetched from the host.
                            WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_ thought = ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).____xx_x__x_xxx_xx_xxx_(__x__xx_xx_xxxx_x_x_x___.__x__xx_x____x_xxxx_x___.Value);
                            WelreLio._x_xx__xx_____xxx___x__x._xxxx_x_x_x___xxxx_xxx_x brain = ____x___x_x__xx___xx_x__.___xxxxxx_xx__x_xxx___xx(thought);
                            if (__x_xxxx___xx_x_x_xx_xx.___xx__x_x_x___xxx__x_x(brain, __x_xxxx___xx_x_x_xx_xx._x____x_xx_x_x__x____x) == 0 && !___x_xx_xx__x_x_xx___(brain))
                            {
                                useFirstDialog = true;
                            }
                        }
                        if (useFirstDialog)
                        {
                            // Both branches resolve a dialog type from the registry and open it
                            // with the same argument; only the type differs.
                            ___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx.__x_x____xxx_x__xx__xx_>()._____xx______xx_xx___(new _x___xx____xxx_x___xxx__(_xxx_____x__xxx_x__xxxx_._x_xxx_xxxx__xxxxxxxxxx));
                        }
                        else
                        {
                            ___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx.__x______xxx__x___x__>()._____xx______xx_xx___(new _x___xx____xxx_x___xxx__(_xxx_____x__xxx_x__xxxx_._x_xxx_xxxx__xxxxxxxxxx));
                        }
                        break;
                    case WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x____x_x_x_x_x_x___x.CalendarEvent:
                        // The event is resolved from the event id in the link. If no calendar view
                        // is available, the click is dropped without showing anything.
                        WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x calendarEvent = ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._x_x__xxx_x___x____x_x(__x__xx_xx_xxxx_x_x_x___.__xx_x_xx_x______xxxx_.Value).CalendarEvent;
                        ___xxx___xxx_xxx_ calendarView = __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x;
                        if (calendarView == null)
                        {
                            break;
                        }
                        calendarView._xx__x__xx__xxxx_xx___xx(calendarEvent);
                        break;
                    default:
                        // An unknown kind is an error. The kind is appended to the message, and
                        // because the throw skips the final assignment, the event is left
                        // unhandled.
                        throw new System.Exception(_xxx_x__xx_xx__xxxxx_x_("", "") + __x__xx_xx_xxxx_x_x_x___.__xxxxxx_____xxx_xxx_xx);
                }
            }
            else if (e.______x_x__x___xxxxx_x__.StartsWith(_xxx_x__xx_xx__xxxxx_x_("\u009F", "")))
            {
                // For URLs with this one-character prefix, the first character is stripped and the
                // rest is passed to the editor.
                __x____x____xx__x_xxx__._xx_x___xx_xxx__x__x_xx(e.______x_x__x___xxxxx_x__.Substring(1));
            }
            else if (e._xxx_xx_x_____xx_xx_xx_)
            {
                // Internal links are parsed into a link kind plus brain and thought ids. A bare
                // thought id is always selected, a brain-qualified thought is selected only when
                // it names the loaded brain, and any other kind goes to the generic URL handler.
                WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_x____x_xx_x_xx_x linkKind = WelreLio._x_xx__xx_____xxx___x__x.__x_xxx_xxxx_xxxx_x_x__._xx_x_x_x_xxxx__xxxx_(e.______x_x__x___xxxxx_x__, out var brainId, out var thoughtId);
                switch (linkKind)
                {
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_x____x_xx_x_xx_x.BrainThought:
                        // A link into a different brain is not followed, but the event is still
                        // marked handled below.
                        if (brainId != ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._xx__x___x__x__xx____x_)
                        {
                            break;
                        }
                        ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._xx__x__xxxxxxxx___xx.__xxx__x_x_x_x__xxx_xx__(new System.Collections.Generic.List<System.Guid>() { thoughtId }, true);
                        break;
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_x____x_xx_x_xx_x.Thought:
                        ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._xx__x__xxxxxxxx___xx.__xxx__x_x_x_x__xxx_xx__(new System.Collections.Generic.List<System.Guid>() { thoughtId }, true);
                        break;
                    default:
                        ___xxxxx_xxxxxx_x_xxx___.__x_xxxx_x__x_xx__x_x_x(e.______x_x__x___xxxxx_x__, true);
                        break;
                }
            }
            else if (WelreLio.__xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__._x_x_x_xxxx__xx_x_xx_xx_(e.______x_x__x___xxxxx_x__) && _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx__xxxxx_x_x__x_x_x_x && __x_xxxx___xx_x_x_xx_xx is not null && !WelreLio._x_xx__xx_____xxx___x__x._x_xx____xxx__xx_x___xx_._x__xx__xxxx_x__xxxxx_x_(e.______x_x__x___xxxxx_x__))
            {
                // Reached only when the URL passes the first check, the setting is on, the helper
                // exists and the second check does not match the URL. The whole URL then goes to
                // that helper instead of to the generic handler.
                __x_xxxx___xx_x_x_xx_xx.__x__xxx___x_x_xxx_x__x_(e.______x_x__x___xxxxx_x__);
            }
            else
            {
                // Other links are parsed as well, so that a link naming a thought in the current
                // brain can be recorded as a pending target before the generic handler receives
                // the URL.
                WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_x____x_xx_x_xx_x linkKind = WelreLio._x_xx__xx_____xxx___x__x.__x_xxx_xxxx_xxxx_x_x__._xx_x_x_x_xxxx__xxxx_(e.______x_x__x___xxxxx_x__, out var brainId, out var thoughtId);
                // Stays null when the link names no thought in the current brain, and then no
                // pending target is recorded.
                System.Guid? targetThoughtId = default;
                switch (linkKind)
                {
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_x____x_xx_x_xx_x.Thought:
                        targetThoughtId = thoughtId;
                        break;
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_x____x_xx_x_xx_x.BrainThought:
                        if (brainId == ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._xx__x___x__x__xx____x_)
                        {
                            targetThoughtId = thoughtId;
                        }
                        break;
                }
                if (targetThoughtId.HasValue)
                {
                    // The pending target keeps the thought id with the click coordinates. It is
                    // recorded in addition to passing the URL on the next line, not instead of it.
                    _x_________xxx___x____ = new ____x_xx__xx____x__xxxx_._x_xx__xxx__xxxxx__xx(targetThoughtId.Value, e._xxx_x_xx__xx____xxx_x, e.___x_xx______xx_x_x__x_x);
                }
                ___xxxxx_xxxxxx_x_xxx___.__x_xxxx_x__x_xx__x_x_x(e.______x_x__x___xxxxx_x__, true);
            }
            e.__x___x___x______xxx___x = true;
        }
        /// <summary>
        /// Returns true only on the GTK platform with the setting enabled, and then only if the
        /// brain's access level is Editor, Owner or Administrator. On any other platform, or with
        /// the setting off, it returns false whatever the access level.
        /// </summary>
        private bool ___x_xx_xx__x_x_xx___(WelreLio._x_xx__xx_____xxx___x__x._xxxx_x_x_x___xxxx_xxx_x brain)
        {
            if (!WelreLio.Common.PlatformInfo.IsGtk || !_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxx_x_xxx___xx__x_xx__)
            {
                return false;
            }
            return brain.___x_x_xxxxx__x___x__x_ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Editor || brain.___x_x_xxxxx__x___x__x_ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Owner || (brain.___x_x_xxxxx__x___x__x_ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Administrator);
        }
        /// <summary>
        /// Returns the cache key for a note rendered at a given width and reports its line count.
        /// The static dictionary maps the (note id, width) pair to the UTC time of the last render
        /// and the line count it produced. The note is rendered again only when there is no entry
        /// or the stored time is earlier than the note's modified time. For example, a note already
        /// rendered at width 300 and not edited since is served from the dictionary, and rendered
        /// is set to false.
        /// </summary>
        public string _x_x_x_xx_x_x_xx_____x(System.Guid noteId, int lineWidth, out int lineCount, out bool rendered)
        {
            string cacheKey = _xx__xx__x_x_xxx_xx_x_x_._xx___xx____xxxx_______x._xxxxxxx_x_xxx_xxx_x___(_xxx_x__xx_xx__xxxxx_x_("`ZH&g", "") + lineWidth + _xxx_x__xx_xx__xxxxx_x_("j", "") + noteId + _xxx_x__xx_xx__xxxxx_x_("|)\u000E\0", "Ü\u00A0úÙ½."));
            int width = lineWidth;
            // The display text is built on every call, even on a cache hit, because the modified
            // time it returns decides whether the cached entry is stale.
            string text = __x_x___xxxxx_x__xxxx_x_(noteId, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Thought, out var modified);
            // The tuple key compares by value, so the same note at a different width gets its own
            // entry.
            System.Tuple<System.Guid, int> key = new(noteId, lineWidth);
            if (!_____x_x_xx____xxxx_x__.TryGetValue(key, out var cached) || cached.Item1 < modified)
            {
                // The width is passed twice, and the other numbers are fixed layout arguments to
                // the render call, which also assigns lineCount.
                _____x__x___xxxxx_xxx__x(text, ____x___x_x__xx___xx_x__._x__x_____x__x___x_xxx__(noteId), cacheKey, lineWidth, width, 10, 216, out lineCount, 1.2f, ____x___xx__xx_x____x());
                // The entry is stamped with the current UTC time, so it stays valid until the
                // note's modified time is later than this moment.
                cached = new(System.DateTime.UtcNow, lineCount);
                _____x_x_xx____xxxx_x__[key] = cached;
                rendered = true;
            }
            else
            {
                rendered = false;
            }
            // Both paths take the count from the entry, so a cache hit returns the value stored by
            // the earlier render.
            lineCount = cached.Item2;
            return cacheKey;
        }
        /// <summary>
        /// The cache is static, so clearing it makes every editor instance render each note again
        /// on its next request.
        /// </summary>
        public static void _x_x_____x__x____x___x_()
        {
            _____x_x_xx____xxxx_x__.Clear();
        }
        /// <summary>
        /// Builds the text shown for a thought's note. It fetches the stored text and modified time
        /// from the host, limits the number of lines, and prefixes optional name, label and type
        /// parts.
        /// </summary>
        public string __x_x___xxxxx_x__xxxx_x_(System.Guid thoughtId, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x kind, out System.DateTime modified)
        {
            string text = ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._x_xx_x_xxxxx_______x_x(thoughtId, kind, out _, out modified, false);
            // Counts newlines and, at the 101st, removes everything after it while keeping that
            // newline, so a 150-line note keeps its first 101 lines. The last character is never
            // examined, so a single trailing newline does not count toward the limit, and empty
            // text skips the loop.
            int lines = 0;
            for (int i = 0; i < text.Length - 1; i++)
            {
                if (text[i] == '\n')
                {
                    lines++;
                    if (lines > 100)
                    {
                        text = text.Remove(i + 1);
                        break;
                    }
                }
            }
            string nameText = "";
            // The name part is added only when this flag is on. The label part below also needs a
            // non-empty label from the host.
            if (_xx_xxxxx___xxx_xxxx_xx)
            {
                nameText = _xx_x_x_x____xxxx_xx_x_._xx__xx__x_xx__xx__xxxx(thoughtId, kind) + _xxx_x__xx_xx__xxxxx_x_("\u0087", "±9ÈÙ\u0089'â\u0012#");
            }
            string labelText = "";
            if (_x_xx___xx___xx__x_xxx_x && !string.IsNullOrEmpty(((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._x_x____x______x__xxx__(thoughtId, kind)))
            {
                labelText = _xx_x_x_x____xxxx_xx_x_.__x_x____xx____xx_x_xxx_(thoughtId, kind) + _xxx_x__xx_xx__xxxxx_x_("(", "");
            }
            // The type part is always looked up, and it gets its separator only when it is
            // non-empty.
            string typeText = _xx_x_x_x____xxxx_xx_x_._xx_x__x_xx_____xx___xx_(thoughtId, kind);
            if (typeText.Length > 0)
            {
                typeText += _xxx_x__xx_xx__xxxxx_x_("\u0001", "\u00ADwÎ\u0017Ö\"¥");
            }
            // Normalises the ending: when the text ends with the first suffix, only its last
            // character is dropped; otherwise a closing suffix is appended unless the text already
            // ends with the second one.
            if (text.EndsWith(_xxx_x__xx_xx__xxxxx_x_(".!", "")))
            {
                text = text.Remove(text.Length - 1);
            }
            else if (!text.EndsWith(_xxx_x__xx_xx__xxxxx_x_("\u009D", "UKªLjâ2}\u0088Ä²\u0081Ç")))
            {
                text += _xxx_x__xx_xx__xxxxx_x_("\u0080", "");
            }
            // The parts are joined in a fixed order: name, label, type, then the body text.
            return nameText + labelText + typeText + text;
        }
        /// <summary>
        /// Set only by the context-menu method from the clicked position, so menu actions see the
        /// element under the last right-click.
        /// </summary>
        public Ixlerio._xxxx______x_xxxx_x_xxx._x____xxx____xx__xx_x__ _xxx___x_xx_x__xx_xx_xx_
        {
            get;
            private set;
        }
        /// <summary>
        /// The context-menu method resets this to null before checking the position. The link
        /// handler replaces it only for URLs with the shared prefix, so otherwise it keeps its
        /// earlier value.
        /// </summary>
        public WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx __x__xx_xx_xxxx_x_x_x___
        {
            get;
            set;
        }
        /// <summary>
        /// Opens the context menu for a right-click at the given coordinates. It first stores the
        /// position, the element there and any prefixed link. If the check on the position fails,
        /// the menu depends on whether the position lies inside the selection; otherwise a click
        /// with no link gets the plain menu and a link picks a menu by its kind.
        /// </summary>
        public void _x___xx_x_x_x_xx_x_(float x, float y, Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_____xx____x_x____x_ position)
        {
            _xx__xxx__x_xxx_x__xx = position;
            _xxx___x_xx_x__xx_xx_xx_ = __x____x____xx__x_xxx__.__xxxx_x_x_x____x_x__x_x(position);
            __x__xx_xx_xxxx_x_x_x___ = null;
            __x____x____xx__x_xxx__._____xxx__x_x__xx_xxxxxx(position, out var linkText, out var url, out var linkStart, out var linkEnd, out var isInternal);
            if (url is not null && url.StartsWith(WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx._x__xx_xx_x__x_xx__))
            {
                __x_xxxx___xx_x_x_xx_xx.__xx_xx_x__x____xxx_x_xx = null;
                __x__xx_xx_xxxx_x_x_x___ = new WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx(url) { ___x____xxx_xx_x___ = position };
            }
            // The same position is passed as both ends of the range being checked.
            if (!_x________xx_x_xxx____x.___x__x_x_xxx__xxxxx__x_(_xx__xxx__x_xxx_x__xx, _xx__xxx__x_xxx_x__xx, false, false))
            {
                // The selection start comes from the first field's bounds and the end from the
                // second's. The test below includes both ends, so a click exactly on either edge
                // counts as inside the selection.
                _x________xx_x_xxx____x.__xx__x_xx__xx__xxxx_x_(_x_x_____xxxxx___xx___x_, false, out var selectionStart, out _);
                _x________xx_x_xxx____x.__xx__x_xx__xx__xxxx_x_(_xx__x_x__x__x_x_xxx__x_, false, out _, out var selectionEnd);
                // The extra items are built from the position and passed to whichever of the two
                // menus is shown.
                System.Collections.Generic.List<Xwt.MenuItem> menuItems = ___x_xx_xxx_x_x____x_x_x._x_xx___xx____x_xx___xx(position, __x____x____xx__x_xxx__);
                if (_xx__xxx__x_xxx_x__xx >= selectionStart && _xx__xxx__x_xxx_x__xx <= selectionEnd)
                {
                    _x__x_x___xx__x_x__x_x(____x_xx__xx____x__xxxx_._x___x_x__xxxx_x__.__x_xx____x______x___x__, x, y, menuItems);
                    return;
                }
                _x__x_x___xx__x_x__x_x(____x_xx__xx____x__xxxx_._x___x_x__xxxx_x__._xxx_x_x____xx_xx___xx, x, y, menuItems);
                return;
            }
            if (__x__xx_xx_xxxx_x_x_x___ is null)
            {
                _x__x_x___xx__x_x__x_x(____x_xx__xx____x__xxxx_._x___x_x__xxxx_x__.____x__xx_xx_xxxx___xx_, x, y, null);
                return;
            }
            switch (__x__xx_xx_xxxx_x_x_x___.__xxxxxx_____xxx_xxx_xx)
            {
                case WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x____x_x_x_x_x_x___x.Thought:
                    // A thought link opens no popup here; the helper is called with null and false
                    // instead.
                    ___x_xx_xxx_x_x____x_x_x.__xx_x________xxx__x_x_(null, false);
                    break;
                case WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x____x_x_x_x_x_x___x.CalendarEvent:
                    // The event id is copied into the calendar view before its menu opens, so the
                    // menu acts on that event. A link kind not listed in this switch shows
                    // nothing.
                    __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._xxx_x_xxx_x_xxx_xxx__x._x_x_____xx__x__x__x___.__xxxx___x__xxx_x_xx_x = __x__xx_xx_xxxx_x_x_x___.__xx_x_xx_x______xxxx_;
                    _x__x_x___xx__x_x__x_x(____x_xx__xx____x__xxxx_._x___x_x__xxxx_x__.__xxx_x__xxx_x__xxx_x___, x, y, null);
                    break;
                case WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x____x_x_x_x_x_x___x.Menu:
                    _x__x_x___xx__x_x__x_x(____x_xx__xx____x__xxxx_._x___x_x__xxxx_x__._x__x____x_xx_xxxx_x___, x, y, null);
                    break;
            }
        }
        /// <summary>
        /// Only elements of the matched type are stored and given a popup; other element types are
        /// ignored.
        /// </summary>
        public void _x_x_xxxx_x_x___x_xx_xx_(float x, float y, Ixlerio._xxxx______x_xxxx_x_xxx.__x_xx_x_____xxx___xxx_x element)
        {
            if (element is Ixlerio._xxxx______x_xxxx_x_xxx.__xx_x_xxx___xxx_x_x_xx_)
            {
                _xx____x_x___x______ = element;
                _x__x_x___xx__x_x__x_x(____x_xx__xx____x__xxxx_._x___x_x__xxxx_x__._x__x_xx____xx__xxx_xxxx, x, y, null);
            }
        }
        /// <summary>
        /// Each call flips the flag; the coordinates and the element are not used.
        /// </summary>
        public void _x________xxxxxx______x_(float x, float y, Ixlerio._xxxx______x_xxxx_x_xxx.__x_xx_x_____xxx___xxx_x element)
        {
            _x_x__x_xxx_xxx_x_xxx___.__x_xxxx___x___x__x____x = !_x_x__x_xxx_xxx_x_xxx___.__x_xxxx___x___x__x____x;
        }
        /// <summary>
        /// Inserts a link into one line of a note using six string parameters held in the link:
        /// thought id, note id, line index, start offset, length and the note's modified time in
        /// ticks. Parsing throws if any of them is missing or malformed.
        /// </summary>
        private void __x_x_x_x___x__x___xx(WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx link)
        {
            System.Guid thoughtId = System.Guid.Parse(link._x___x__x_xx_xx__xxxx_x_[0]);
            System.Guid noteId = System.Guid.Parse(link._x___x__x_xx_xx__xxxx_x_[1]);
            int lineIndex = int.Parse(link._x___x__x_xx_xx__xxxx_x_[2]);
            int start = int.Parse(link._x___x__x_xx_xx__xxxx_x_[3]);
            int length = int.Parse(link._x___x__x_xx_xx__xxxx_x_[4]);
            System.DateTime listedTime = new(long.Parse(link._x___x__x_xx_xx__xxxx_x_[5]));
            string text = ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._x_xx_x_xxxxx_______x_x(noteId, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Thought, out _, out var actualTime, false);
            // The line index and offsets only make sense for the exact text version they were
            // taken from. If the note's modified time differs from the listed ticks, the mismatch
            // is logged, a message is shown and nothing is written.
            if (listedTime != actualTime)
            {
                __xxx_x__x_x_xxxxx_x_x.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxx_x__xx_xx__xxxxx_x_("TN\\JE\u001D\"$ y", "wÕ\u001B±\u008C&") + noteId + _xxx_x__xx_xx__xxxxx_x_("À\u0090\u008B\u0087\u0099$f}}IAGPXc986<\u0003M\u0019\u001EìýùøðÖ\u008CÇß¹¼ï¡¼\u0097Ë\u0091\u0098mkzz|PNV\u0017", "û\u000Fx]¢°èc»"), System.Array.Empty<object>()), 1119);
                string title = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("", "JÖ.\u001AGx"), 0, false);
                string message = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("", "Nò\u000B\u0006%X8Ûæ\u008Eª"), 1, false);
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(title, message);
                return;
            }
            string[] lines = text.Split('\n');
            WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought = ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xxx__x____x__xx_xx___x(thoughtId).Thought;
            // The link target is derived from the thought named by the first parameter, not from
            // the note being edited.
            string linkTarget = _x_xx_xxx_x_____x_xxxx_x(thought);
            string line = lines[lineIndex];
            // For example, the line "hello world" with start 6 and length 5 selects "world".
            // Before is then "hello " and after is empty, so the line becomes "hello " followed by
            // the markup wrapping "world" and the target.
            string selectedText = line.Substring(start, length);
            string linkMarkup = _xxx_x__xx_xx__xxxxx_x_("M", "ÝõþCÛê") + selectedText + _xxx_x__xx_xx__xxxxx_x_("gi", "jCö\u0095j\u0018Ñ6ÎªeR") + linkTarget + _xxx_x__xx_xx__xxxxx_x_("\"", "å\u0019L¿z");
            string before = line.Remove(start);
            string after = line.Substring(start + length);
            line = before + linkMarkup + after;
            lines[lineIndex] = line;
            // The lines are rejoined and saved as a User change, and then a follow-up call is made
            // with the same two fields that the last handler forwards to the host.
            text = string.Join(_xxx_x__xx_xx__xxxxx_x_("+", "À+þ6\u000F\u009D·L"), lines);
            ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).___xx_x___x_xx_xxxx_____(noteId, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Thought, text, false, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.User);
            ____xxx_xxx___xxxx_x_x_x(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x, false);
        }
        /// <summary>
        /// Forwards the event data and the two fields to the host only when the first flag is set
        /// or the current brain's access level is Owner. Otherwise the event is ignored.
        /// </summary>
        private void ____x__x___xxxx___xxx__x(object sender, Ixlerio._xxxx______x_xxxx_x_xxx._xx_x__x__xxx_xxx______ e)
        {
            if (__x_xx_xxx_xxx_x___xxx_x || ___x_xx___xxxx_xxxxx_x_x.___x_x_xxxxx__x___x__x_ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Owner)
            {
                ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._____x__xxx_xxxxx_x____x(e._x__xx__x__x___xx_xx_x_, _xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x);
            }
        }
    }
}
