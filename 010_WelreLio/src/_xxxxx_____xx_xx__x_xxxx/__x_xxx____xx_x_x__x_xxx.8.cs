/*
 * Applies a batch of changes fetched for a revision to an object obtained from a static lookup. It
 * also forwards settings writes, per-item queries and a calendar-event filter to static calls that
 * pass a shared identifier field. The revision method fetches inside a using scope and returns
 * early if the result check fails. It then filters the change and link collections by one of two
 * flags, chosen by the sign of the revision, and calls one method on the looked-up object per kind
 * of change. If any such call was made, that object is wrapped and passed on once, and restored
 * entries are handled both before and after that step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___xx_xxx_________xx_x__;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public partial class __x_xxx____xx_x_x__x_xxx
    {
        public void _x__xxxx__x_xx_xxx____(int revision)
        {
            _____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<__x_xx___x_x__x__xxx_._____x_x_xx__x__xxx_xx_> result;
            // The fetch runs inside the disposable scope returned for a null argument, and that
            // scope ends before the result is inspected.
            using (_x_xx__x____xxxx__x_x__x.__xxx__xx_x___xxxx___x(null))
            {
                result = ____xx_xxxx_x_x_x_____xx.__xx___xxxx_xxxx_xx___x(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, revision);
            }
            // When the check fails, nothing is applied and nothing is forwarded.
            if (!result.___x_x_x_______x_x_x_x__())
            {
                return;
            }
            var items = result.Item;
            var person = __x___xxxx_x_xxxx_xxx__.__x______x__x_x_x____x__(__x_x_xxxx_xxx_xx__x_xx);
            // Every branch that calls the looked-up object sets this flag, so the final forwarding
            // happens only if at least one change was applied.
            var hasProjects = false;
            IEnumerable<__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___> complexAssignedProjects;
            IEnumerable<__x___xx_x_x_____x_xx._xx___x____x_xxx_x__xx_x> assignedProjects;
            // A negative revision filters entries by one flag and zero or above by the other. The
            // Where queries are lazy, so each later Any or Where enumerates the filtered source
            // again.
            if (revision < 0)
            {
                complexAssignedProjects = items.___xxx_x_x____x____xx_x_.Where(change => change.____xxxx_x_______xx_x___);
                assignedProjects = items._x_xx_x_xxxxx_xxx___xx_.Where(link => link.____xxxx_x_______xx_x___);
            }
            else
            {
                complexAssignedProjects = items.___xxx_x_x____x____xx_x_.Where(change => change._xx_x__xx_x_x_xx_xxx_);
                assignedProjects = items._x_xx_x_xxxxx_xxx___xx_.Where(link => link._xx_x__xx_x_x_xx_xxx_);
            }
            // Each Modified entry first has a path computed from its identifier and passed to the
            // helper. The same entries are included again later in the Added-or-Modified call.
            foreach (var modified in complexAssignedProjects.Where(change => change._xx_xxxxxxxxxx__x___x__x == _xx_xxxx___xx_x____xxx_.___x__xx_xx_x_x_x_xx_xx.Modified))
            {
                string path = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._xx_x_xxx________x___(modified.___xx_x__xx_x_xxx_xx__xx);
                ______x_xxx______x__x___(path);
            }
            // Deleted entries are passed as one array of identifiers, and the call is skipped when
            // there are none, so this method never receives an empty array from here.
            if (complexAssignedProjects.Any(change => change._xx_xxxxxxxxxx__x___x__x == _xx_xxxx___xx_x____xxx_.___x__xx_xx_x_x_x_xx_xx.Deleted))
            {
                person._x____xxxxx___x_x__xx__x(complexAssignedProjects.Where(change => change._xx_xxxxxxxxxx__x___x__x == _xx_xxxx___xx_x____xxx_.___x__xx_xx_x_x_x_xx_xx.Deleted).Select(change => change.___xx_x__xx_x_xxx_xx__xx).ToArray());
                hasProjects = true;
            }
            // Added and Modified share one call. For example, entries Added A, Modified B and
            // Deleted C yield {C} in the call above and {A, B} in this one.
            if (complexAssignedProjects.Any(change => change._xx_xxxxxxxxxx__x___x__x == _xx_xxxx___xx_x____xxx_.___x__xx_xx_x_x_x_xx_xx.Added || change._xx_xxxxxxxxxx__x___x__x == _xx_xxxx___xx_x____xxx_.___x__xx_xx_x_x_x_xx_xx.Modified))
            {
                person._xx_xx_x_xx___x_xx_xx_(complexAssignedProjects.Where(change => change._xx_xxxxxxxxxx__x___x__x == _xx_xxxx___xx_x____xxx_.___x__xx_xx_x_x_x_xx_xx.Added || change._xx_xxxxxxxxxx__x___x__x == _xx_xxxx___xx_x____xxx_.___x__xx_xx_x_x_x_xx_xx.Modified).Select(change => change.___xx_x__xx_x_xxx_xx__xx).ToArray());
                hasProjects = true;
            }
            // These two collections are read from the result without the revision-dependent
            // filter.
            if (items.__xx_x____xx_x_____xxxx.Any())
            {
                person._x___x__x_xxx__x_xx__(items.__xx_x____xx_x_____xxxx.Select(entry => entry.___xx_x__xx_x_xxx_xx__xx).ToArray());
                hasProjects = true;
            }
            if (items._xx_x___xx_xx_xxx_x__x_.Any())
            {
                person._x_xxxxxx____x_x_x_xxxx_(items._xx_x___xx_xx_xxx_x__x_.Select(entry => entry.___xx_x__xx_x_xxx_xx__xx).ToArray());
                hasProjects = true;
            }
            // Removed links are applied before Added links, each as a single array of identifiers.
            if (assignedProjects.Any(link => link._x_____x___x____x___ == _xx_xxxx___xx_x____xxx_._x___x__xxx_x_x_x_____x_.Removed))
            {
                person._xxxxx_xx_xx__x_x__xx(assignedProjects.Where(link => link._x_____x___x____x___ == _xx_xxxx___xx_x____xxx_._x___x__xxx_x_x_x_____x_.Removed).Select(link => link.___xx_x__xx_x_xxx_xx__xx).ToArray());
                hasProjects = true;
            }
            if (assignedProjects.Any(link => link._x_____x___x____x___ == _xx_xxxx___xx_x____xxx_._x___x__xxx_x_x_x_____x_.Added))
            {
                person._x_xxxxxxx_x_xx____x___x(assignedProjects.Where(link => link._x_____x___x____x___ == _xx_xxxx___xx_x____xxx_._x___x__xxx_x_x_x_____x_.Added).Select(link => link.___xx_x__xx_x_xxx_xx__xx).ToArray());
                hasProjects = true;
            }
            // Each boolean flag on the result triggers one call that takes no item list.
            if (items._x____xx_x_xxx__x__xxx_x)
            {
                person._xx__x____xx___xxxx__xx();
                hasProjects = true;
            }
            if (items.____xx_x__x_xxx__xx_x__)
            {
                person.___x______xxxx_xx_x_x_xx();
                hasProjects = true;
            }
            if (items._xxxxx_x_xxx_xx____xxx__)
            {
                person.____xxx_x_xx_x__xxx__x__();
                hasProjects = true;
            }
            if (items._x_x___x_xxx_xxx___xx)
            {
                // Passed a null Guid and false.
                person._x__xx___xx_x__xx_xx_x((Guid?)null, false);
                hasProjects = true;
            }
            if (items._xx___x_____xxx_xx__x__)
            {
                person.___xx__xx_xxxx__xx_x();
                hasProjects = true;
            }
            if (items._x_x_x_x_xx___x___xx__x)
            {
                person._xx_x_x_x___xxx_x_xxx_xx();
                hasProjects = true;
            }
            // A restored entry is applied like an addition only when the check on its identifier,
            // called with false, returns true.
            foreach (var restored in complexAssignedProjects.Where(change => change._xx_xxxxxxxxxx__x___x__x == _xx_xxxx___xx_x____xxx_.___x__xx_xx_x_x_x_xx_xx.Restored))
            {
                if (__x__x___xxxxxxx____xxxx._x___x______xxx_x_x_xxx_(restored.___xx_x__xx_x_xxx_xx__xx, false))
                {
                    person._xx_xx_x_xx___x_xx_xx_(new[] { restored.___xx_x__xx_x_xxx_xx__xx });
                    hasProjects = true;
                }
            }
            if (hasProjects)
            {
                // The looked-up object is wrapped and passed once, after all grouped calls have
                // run.
                __x__x_x_xx_____x____x._x__xx__x_____x__xxxx_(new __x___x__xxxxx_x__xxx___(person));
            }
            // Restored entries whose check returns false go to a separate call with two false
            // arguments, after forwarding. Each restored entry takes one of the two paths as long
            // as the check gives the same answer both times.
            foreach (var restored in complexAssignedProjects.Where(change => change._xx_xxxxxxxxxx__x___x__x == _xx_xxxx___xx_x____xxx_.___x__xx_xx_x_x_x_xx_xx.Restored))
            {
                if (!__x__x___xxxxxxx____xxxx._x___x______xxx_x_x_xxx_(restored.___xx_x__xx_x_xxx_xx__xx, false))
                {
                    _x_x___xxx_xx___x_x___xx(restored.___xx_x__xx_x_xxx_xx__xx, false, false);
                }
            }
        }
        /// <summary>
        /// Writes the setting from the stream through the static call, then passes the helper a
        /// path built from a directory for the shared identifier and a fixed name, then calls a
        /// method on a static member with a field. It returns the first call's result, and the two
        /// follow-up steps run whatever that result is.
        /// </summary>
        public _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx _xx_xx_xxxxx___xx_xxx___(List<_xx_xxxx___xx_x____xxx_.__xxxxxxx_xx__xx_x_xxx> settings, _xx_xxxx___xx_x____xxx_._x_x_xxxxx_xxx___x_x___x key, FileStream stream)
        {
            var result = ____xx_xxxx_x_x_x_____xx._xxxxxx__xx___x____x_x__(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, settings, key, stream);
            string path = Path.Combine(__x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._x__xxxxx__x__xx__x____(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx), _xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx.__x_x_____x_xxxxx_x_x);
            ______x_xxx______x__x___(path);
            __x__x___xxxxxxx____xxxx.____x__xxxx_xxxxx_____x_._xx_x____x_xxx__x__xx___(_x__xxxx_x__xxx_x_xx___x);
            return result;
        }
        /// <summary>
        /// Works like the stream variant but takes a string value and skips the path step.
        /// </summary>
        public _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx ___x______________x(List<_xx_xxxx___xx_x____xxx_.__xxxxxxx_xx__xx_x_xxx> settings, _xx_xxxx___xx_x____xxx_.BrainSettingKey key, string value)
        {
            var result = ____xx_xxxx_x_x_x_____xx.___xxx___xxx_x_xx_xx_x_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, settings, key, value);
            __x__x___xxxxxxx____xxxx.____x__xxxx_xxxxx_____x_._xx_x____x_xxx__x__xx___(_x__xxxx_x__xxx_x_xx___x);
            return result;
        }
        /// <summary>
        /// Runs the lookup inside the same kind of disposable scope as the revision method; the
        /// scope is disposed after the return value has been produced.
        /// </summary>
        public _____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<___xxx_xx____x_x_xxxxxx_> _x_xx__xx____xxx____x___(Guid itemId, _xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____xx_xx_x_x___x___xx_x key, bool firstOption = false, bool secondOption = false)
        {
            using (_x_xx__x____xxxx__x_x__x.__xxx__xx_x___xxxx___x(null))
            {
                return ____xx_xxxx_x_x_x_____xx._x_x__x_xx_x____xxxx_xx_(__x_x_xxxx_xxx_xx__x_xx, itemId, key, firstOption, secondOption);
            }
        }
        /// <summary>
        /// Also passes the Id of a static member between the shared field and the item id, all
        /// inside the disposable scope.
        /// </summary>
        public _____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx _x_xx_xx___x_xxxxx_x__x(Guid itemId, _____xxxxx____x_x_____x_.___x__x_xxxx_x__xxx___ key, bool option = false)
        {
            using (_x_xx__x____xxxx__x_x__x.__xxx__xx_x___xxxx___x(null))
            {
                return ____xx_xxxx_x_x_x_____xx.__x__xxxxxx__xx__x__xxx_(__x_x_xxxx_xxx_xx__x_xx, _x__x__xxxx__xx__xx____x._x_xxxxxx_x___x___xxx.Id, itemId, key, option);
            }
        }
        /// <summary>
        /// Unlike the two methods above, no disposable scope wraps this call.
        /// </summary>
        public _____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<_xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____xx_xx_x_x___x___xx_x> _x__x__xx_xxxxxx____xx_x(List<Guid> itemIds, bool option)
        {
            return ____xx_xxxx_x_x_x_____xx.__x___x_xxx_xxxx_xx__x(__x_x_xxxx_xxx_xx__x_xx, itemIds, option);
        }
        /// <summary>
        /// A direct pass-through with the shared field and the item id, also without a scope.
        /// </summary>
        public _____xxxxx____x_x_____x_.___x______x_xx_xx___x_x __xx___x__x_xx___x_x____(Guid itemId)
        {
            return ____xx_xxxx_x_x_x_____xx.___xxxx___x_xx___x_xxx_(__x_x_xxxx_xxx_xx__x_xx, itemId);
        }
        /// <summary>
        /// Callers receive null, not an empty set, for any view type other than CalendarEvents.
        /// </summary>
        private HashSet<Guid> __xxx_xx__x__x_x__xx_xxx(DateTime startUtc, DateTime endUtc, _xx_xxxx___xx_x____xxx_.________x_xx__x_________ viewType)
        {
            if (viewType != _xx_xxxx___xx_x____xxx_.________x_xx__x_________.CalendarEvents)
            {
                return null;
            }
            // Collects the SourceId of each calendar event whose SourceType is CalendarView, with
            // duplicate ids collapsed by the set. Reading SourceId.Value requires every such event
            // to have a non-null SourceId.
            return new HashSet<Guid>(_x___x_xx___x_xx_x_x_(startUtc, endUtc, false).CalendarEvents
                .Where(cal => cal.SourceType == _xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x._x_xxx_xxx_x_xxxx_x_x_.CalendarView)
                .Select(cal => cal.SourceId.Value));
        }
    }
}
