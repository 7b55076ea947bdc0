/*
 * Exposes public operations that mostly forward their arguments to one shared member, with a value
 * read from another shared object as the first argument. Most of the creation-style calls also
 * pass an extra value that a helper computes from the created time, modified time and kind. Two
 * boolean flags have setters that notify the shared object and then re-run one refresh routine.
 * That routine checks whether the active item is hidden under the new flags and, if so, moves to
 * the most recent visible history entry or to a stored fallback id. File import opens a stream,
 * hands it over, then reads back a string for a follow-up call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public partial class __x_xxx____xx_x_x__x_xxx
    {
        /// <summary>
        /// Passes three id lists alongside the common fields. Like the overloads below it, the last
        /// argument is not taken from the caller but computed by the helper from created, modified
        /// and kind, so changing that helper changes every one of these calls.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xxxxx_xxxxx_xxxx_x ____x_xxxx___xx_xxxx_x_x(Guid id, List<Guid> firstIds, List<Guid> secondIds, List<Guid> thirdIds,
            DateTime created, DateTime modified, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.________x_xx__x_________ kind, int number,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__ status, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___x__x__xx_xxxx____ options, string note) =>
            ____xx_xxxx_x_x_x_____xx.__x__x_xx_xx_x________x(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, firstIds, secondIds, thirdIds, created, modified, kind, number, status, options, note,
                __xxx_xx__x__x_x__xx_xxx(created, modified, kind));

        /// <summary>
        /// Same shape as the other single-item overloads but forwarded to a different target
        /// method; the helper value is computed from the two date parameters and kind as above.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xxxxx_xxxxx_xxxx_x ____x___x_xxx_xx_xxxx__x(Guid id,
            DateTime dateTimeCreated,
            DateTime dateTimeModified,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.________x_xx__x_________ kind,
            int number,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__ status,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___x__x__xx_xxxx____ options,
            string note) =>
            ____xx_xxxx_x_x_x_____xx._xx________xx_xxx__x___x(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, dateTimeCreated, dateTimeModified, kind, number, status, options, note,
                __xxx_xx__x__x_x__xx_xxx(dateTimeCreated, dateTimeModified, kind));

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xxxxx_xxxxx_xxxx_x ____x__x_____x_xx_xxx__(Guid id,
            DateTime created,
            DateTime modified,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.________x_xx__x_________ kind,
            int number,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__ status,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___x__x__xx_xxxx____ options,
            string note) =>
            ____xx_xxxx_x_x_x_____xx._x____x__x__xx_x__xx___x(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, created, modified, kind, number, status, options, note,
                __xxx_xx__x__x_x__xx_xxx(created, modified, kind));

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xxxxx_xxxxx_xxxx_x ___x__xxxxx___________x_(Guid id,
            DateTime created,
            DateTime modified,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.________x_xx__x_________ kind,
            int number,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__ status,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___x__x__xx_xxxx____ options,
            string note) =>
            ____xx_xxxx_x_x_x_____xx.____x______x__x__x_x__xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, created, modified, kind, number, status, options, note,
                __xxx_xx__x__x_x__xx_xxx(created, modified, kind));

        /// <summary>
        /// Carries type, name and position in addition to the common fields, and passes them in
        /// that order ahead of the timestamps.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xxxxx_xxxxx_xxxx_x _x_xx__x__xxx____x____x_(
            Guid id,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x_x_x_xxx____x_x type,
            string name,
            int position,
            DateTime created,
            DateTime modified,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.________x_xx__x_________ kind,
            int number,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__ status,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___x__x__xx_xxxx____ options,
            string note
            ) =>
            ____xx_xxxx_x_x_x_____xx._xxx_x__x___x___xx__xx_x(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, type, name, position, created, modified,
            kind, number, status, options, note,
                __xxx_xx__x__x_x__xx_xxx(created, modified, kind));

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xxxxx_xxxxx_xxxx_x ____x__xx_xx_xxx_x_x__xx(Guid id,
            DateTime created,
            DateTime modified,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.________x_xx__x_________ kind,
            int number,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__ status,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___x__x__xx_xxxx____ options,
            string note) =>
            ____xx_xxxx_x_x_x_____xx._x_xxx____x__xxxxx_x_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, created, modified, kind, number, status, options, note,
                __xxx_xx__x__x_x__xx_xxx(created, modified, kind));

        /// <summary>
        /// Unlike the overloads above, this one takes no timestamps or kind, so no helper-computed
        /// argument is forwarded.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xxxxx_xxxxx_xxxx_x __x__xxx__x_xx__xx_x___x(Guid id,
            int number,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__ status,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___x__x__xx_xxxx____ options,
            string note) =>
            ____xx_xxxx_x_x_x_____xx.__x_xx_xx__xxx__x_x__x_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, number, status, options, note);

        /// <summary>
        /// Takes timestamps and kind but, unlike the overloads above, forwards them without the
        /// helper-computed argument.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xxxxx_xxxxx_xxxx_x __xx_x___xxx__x__xxxxx_x(Guid id,
            DateTime created,
            DateTime modified,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.________x_xx__x_________ kind,
            int number,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x____xxxxxxxx_xx__ status,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___x__x__xx_xxxx____ options,
            string note) =>
            ____xx_xxxx_x_x_x_____xx.__x___x__xxx__x_xx_x__x_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, created, modified, kind, number, status, options, note);

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.__xx_x__x__x__xx__x___ _xx_xxx__x___x__xx_xx(Guid thoughtId, int first, int second)
        {
            // The three integers are passed through unchanged along with the id to fetch a link
            // result for that item.
            var links = ____xx_xxxx_x_x_x_____xx._____xxxx_xxx_x___x____(thoughtId, first, second);
            // Only one member of the fetched result is used, and it goes to the same loader the
            // refresh routine uses for history, with the same true argument.
            return __xx___x__xx_x__xxxx_xx_(links._x_xxxxxx__xx_xxx___xxxx, true);
        }

        public void _x___xx_xxxxxx_x_xxxx__x(Guid attachmentId, string filePath)
        {
            string asm;
            // The stream is disposed when the using block ends, so the called method must finish
            // reading it before it returns. If opening the file throws, neither the import nor the
            // follow-up lookup runs.
            using (var wfsPlugin = File.OpenRead(filePath))
            {
                ____xx_xxxx_x_x_x_____xx.___xxxxx_xx_____x___xxxx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, attachmentId, wfsPlugin);
            }

            // The string is looked up by the same attachment id only after the import has returned
            // and the stream is closed, then handed to the follow-up method.
            asm = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._xx_x_xxx________x___(attachmentId);
            ______x_xxx______x__x___(asm);
        }

        public void ___xx_x_xxx__x__x_xxxx(bool value)
        {
            // Setting the flag to the value it already holds returns here, so no notification or
            // refresh happens for a repeated value.
            if (__x___x__xxxx__x____x_xx == value)
            {
                return;
            }
            // The flag is stored before the notification and the refresh so that both see the new
            // value.
            __x___x__xxxx__x____x_xx = value;
            _x___x_____xx_x_xx_xxxx.__x_xxxxx_xxxx__x__x__xx(_xxx_x_____xxxx_x__xx_xx);
            __xx___x__xxx_xx____x___();
        }

        public void ___x__xxxxxxxx_xxxx_xxx(bool value)
        {
            // Same early return as the first setter: an unchanged value triggers nothing.
            if (__xxxxx_x_xx_x_x______xx == value)
            {
                return;
            }
            __xxxxx_x_xx_x_x______xx = value;
            _x___x_____xx_x_xx_xxxx.__x_xxxxx_xxxx__x__x__xx(_xxx_x_____xxxx_x__xx_xx);
            __xx___x__xxx_xx____x___();
            // Only switching this flag on shows a warning; switching it off just notifies and
            // refreshes.
            if (__xxxxx_x_xx_x_x______xx)
            {
                // The warning text comes from the text lookup and is built with the Warning level
                // and the None value of the last enum, then handed to another object to display.
                var message = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.___xxx_x_x__xx___x__x__x(
                    WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(___xx_xx_xx__xx_xxxxx_("nOBK^!(z\u000B\u0010\0\u0006\u0016\nàØûõÔÏÇÂÎ\u008C¢¶½\u0085\u0089", ""), 0, false),
                    ____xx_____xxxx_x_x_____,
                    WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx.Warning,
                    WelreLio.___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx.None);
                ____xxxx__x_x_x__x___x.____xx_x__xx__x_xxxxx___(message);
            }
        }

        public void __xx___x__xxx_xx____x___()
        {
            bool refreshActive = false;
            // With the first flag on and the second off, neither hiding rule below can apply, so
            // the search is skipped and the active item is simply refreshed.
            if (__x___x__xxxx__x____x_xx && !__xxxxx_x_xx_x_x______xx)
            {
                refreshActive = true;
            }
            else
            {
                // targetId stays null unless the search runs, and a null target ends in refreshing
                // the active item.
                Guid? targetId = null;
                WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x visibleThought = null;
                bool lookForVisible = false;
                bool activeHidden = false;
                // With the first flag off, an item with a ForgottenDateTime counts as hidden. The
                // search also runs when the view is in the mode tested here and the other
                // referenced item is forgotten, even if the active item is not.
                if (!__x___x__xxxx__x____x_xx)
                {
                    activeHidden |= _xxx_____xx___x_xxx_xx__.ForgottenDateTime.HasValue;
                    lookForVisible |= activeHidden || _x__x__xxxx__xx__xx____x._xx__x__x_xxxx__x_xxxxx_.ViewMode == WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x__x_x__xx__xxx_xx_x_xx._xx_xxxx__xxxxx__x____
                        && _x__x__xxxx__xx__xx____x._x_xxxxxx_x___x___xxx.ForgottenDateTime.HasValue;
                }
                // With the second flag on, an item whose ACType equals 1 counts as hidden, using
                // the same two triggers as the forgotten test. When both flags make both tests
                // run, the |= keeps either result.
                if (__xxxxx_x_xx_x_x______xx)
                {
                    activeHidden |= _xxx_____xx___x_xxx_xx__.ACType == 1;
                    lookForVisible |= activeHidden || _x__x__xxxx__xx__xx____x._xx__x__x_xxxx__x_xxxxx_.ViewMode == WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x__x_x__xx__xxx_xx_x_xx._xx_xxxx__xxxxx__x____
                        && _x__x__xxxx__xx__xx____x._x_xxxxxx_x___x___xxx.ACType == 1;
                }
                if (lookForVisible)
                {
                    List<Guid> historyIds = _x_x_xxxxx__x_x_x_xx___._xx_______x___xx____x_();
                    // Keeps only entries that pass both rules, using the same flag tests as above,
                    // so a kept entry is never hidden under the current flags.
                    var visibleThoughts = __xx___x__xx_x__xxxx_xx_(historyIds, true).Thoughts
                        .Where(thought => (__x___x__xxxx__x____x_xx || !thought.ForgottenDateTime.HasValue) && (!__xxxxx_x_xx_x_x______xx || thought.ACType != 1))
                        .ToList();
                    // Walks the history in stored order and stops at the first visible entry. The
                    // index is turned back into an id by the lookup method, whose result is
                    // unwrapped with Value. For example, with history A, B, C, only A forgotten
                    // and the first flag off, index 0 finds nothing, index 1 matches B, and
                    // targetId becomes the lookup of index 1.
                    for (int index = 0; index < historyIds.Count; index++)
                    {
                        visibleThought = visibleThoughts.FirstOrDefault(thought => thought.Id == historyIds[index]);
                        if (visibleThought != null)
                        {
                            targetId = _x_x_xxxxx__x_x_x_xx___.___x____xx_x___x_x___xx(index).Value;
                            break;
                        }
                    }
                    // When no history entry is visible, including an empty history, the id stored
                    // on the shared object is used instead.
                    if (!targetId.HasValue)
                    {
                        targetId = _xxx_x_____xxxx_x__xx_xx.__xxx___x__xx__xx___xx_x;
                    }
                }
                if (targetId.HasValue)
                {
                    // When the active item itself is hidden, the routine moves to the target id.
                    // Otherwise it passes the found entry to the view object's method, and the
                    // active item is not replaced.
                    if (activeHidden)
                    {
                        __x__xxx___x____x____(targetId.Value, true, null);
                    }
                    else
                    {
                        _x__x__xxxx__xx__xx____x._x_x___xxx___xxxxx_x___x(visibleThought);
                    }
                }
                else
                {
                    refreshActive = true;
                }
            }
            // Refresh runs only when there is an active item; this null check also guards the
            // early branch taken for the first-flag-on, second-flag-off case.
            if (refreshActive && _xxx_____xx___x_xxx_xx__ != null)
            {
                // Re-applies the active item by its own id, then asks the view object to update.
                _x_x___xxx_xx___x_x___xx(_xxx_____xx___x_xxx_xx__.Id, true, false);
                _x__x__xxxx__xx__xx____x.____x___xx_x__xxxxx__x_();
            }
        }

        /// <summary>
        /// The remaining methods forward straight to the same shared member; most of them pass the
        /// value from the shared object first, as the creation calls do.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ __xxxx__xx___x__xxxxx_(string name, Guid id) =>
            ____xx_xxxx_x_x_x_____xx.___xx___xxxxx___x____x_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, name);

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ ___xx_xx_xxxxx_x___x___x(Guid id, WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_? option) =>
            ____xx_xxxx_x_x_x_____xx._x__xxxxx___xx_xxx_xxx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, option);

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ _xxxx_x_xxx_____x_x__x__(int number, Guid id) =>
            ____xx_xxxx_x_x_x_____xx._xx_xx_xxx_x_x_x_x__xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, number);

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ __x_xxx_xx__x___x__x_xx(int number, Guid id) =>
            ____xx_xxxx_x_x_x_____xx._x__xxxxxxxxxxx___x__xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, id, number);

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ ______x___x____xxx__xx_x(Guid firstId, Guid secondId) =>
            ____xx_xxxx_x_x_x_____xx.__xx__xx_x_x_x__xx_x_xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, firstId, secondId);

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ _x___x____x__xxxx_xx__xx(string name) =>
            ____xx_xxxx_x_x_x_____xx._x___x__x________xxx__xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, name);

        /// <summary>
        /// Unlike its neighbours, this call and the one below do not pass the shared object's
        /// value.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x___x__x_x___x_x_x_x_ _xx_xxx_x_x___(Guid firstId, Guid secondId, Guid thirdId, Guid fourthId,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x direction) =>
            ____xx_xxxx_x_x_x_____xx._x___x_xxx_x_xx___xx_(firstId, secondId, thirdId, fourthId, direction);

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx _____xxx___x__x_xx_____x(Guid id, List<Guid> ids) =>
            ____xx_xxxx_x_x_x_____xx.__xx_xxx__x__x_xx___x_xx(id, ids);

        /// <summary>
        /// Wraps the single id in a one-element list so it reuses the same call as the list
        /// overload that follows.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx ____xxx_xxx__xx_x____x(Guid id) =>
            ____xx_xxxx_x_x_x_____xx.__x_x__x_x_xx__xxx_xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, new List<Guid>() { id });

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx _xx_x_xx_xxx_x__xxx____x(List<Guid> ids) =>
            ____xx_xxxx_x_x_x_____xx.__x_x__x_x_xx__xxx_xx(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, ids);

        /// <summary>
        /// Wraps the single source id in a list so it shares the target method with the
        /// multi-source overload below.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<List<Guid>> __x____x__x__xx__xxx_x__(Guid sourceId, Guid targetId,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x direction) =>
            ____xx_xxxx_x_x_x_____xx.__x___x_x__x_xx_x_xx_x__(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, new List<Guid>() { sourceId }, targetId, direction);

        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<List<Guid>> _xxx_x_x__x_x_xx_x__xx_(List<Guid> sourceIds, Guid targetId,
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x direction) =>
            ____xx_xxxx_x_x_x_____xx.__x___x_x__x_xx_x_xx_x__(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, sourceIds, targetId, direction);

        public bool _xx_x_xxxx_xx__xx_x__xx_() { return _xxx_x_____xxxx_x__xx_xx._xx_x_x_xx__x_x__x_xx__x._____x__xxxxx__x____; }

        /// <summary>
        /// Returns true only when the status read from the shared object equals Expired.
        /// </summary>
        public bool ____xxxxx_x_xx__x__xx() { return _xxx_x_____xxxx_x__xx_xx._xx_x_x_xx__x_x__x_xx__x.__xx__xxxx__xx___xx___xx == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx__x___xxxxxxx_x_xxx_.Expired; }
    }
}
