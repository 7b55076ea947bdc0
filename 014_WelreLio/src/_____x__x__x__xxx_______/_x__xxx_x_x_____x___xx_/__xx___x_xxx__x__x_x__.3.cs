/*
 * Runs read-only LINQ queries over the collections returned by the generic accessor
 * __x____x__xxxxxxx_xxx_x<T>() and returns id sets or event lists. The thought queries split
 * Normal thoughts by ForgottenDateTime, TypeId or lower-cased name. The file search first turns
 * the criteria into a set of file types and thresholds, then narrows one deferred sequence step by
 * step, and only the closing HashSet runs it. The calendar queries use time overlap, Status,
 * RecurringEventId and RecurrenceData to separate recurrence parents, their child events and
 * single events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_
{
    /// <summary>
    /// This class provides Services to Database
    /// </summary>
    public sealed partial class __xx___x_xxx__x__x_x__ : IDisposable
    {
        /// <summary>
        /// Find all the normal items that are not forgotten and not in the excluded set
        /// </summary>
        /// <returns>list of ids</returns>
        public HashSet<Guid> _xxx_x__xxxxx_x__xx_xxx(HashSet<Guid> excludedIds)
        {
            // A thought counts as not forgotten when ForgottenDateTime is null. excludedIds must
            // not be null, because Contains is called on it for each thought.
            return new(from thought in __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>() where thought.Kind == __xxx_xx_x______x____x__.Normal && thought.ForgottenDateTime == null && excludedIds.Contains(thought.Id) == false select thought.Id);
        }

        /// <summary>
        /// Find all the normal items that are not forgotten and have no type
        /// </summary>
        /// <returns>list of ids</returns>
        public HashSet<Guid> _xx_x___xx_x_x_xxx__x_()
        {
            // Uses the same Normal and not-forgotten test as the method above, but keeps only
            // thoughts whose TypeId is null.
            return new(from thought in __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>() where thought.Kind == __xxx_xx_x______x____x__.Normal && thought.ForgottenDateTime == null && thought.TypeId == null select thought.Id);
        }

        /// <summary>
        /// Find all the note that are archived
        /// </summary>
        /// <returns>list of archived node</returns>
        public HashSet<Guid> _xx___x_xx_xxx___x_xx__x()
        {
            // Inverts the forgotten test of the two methods above, so a Normal thought with any
            // ForgottenDateTime set is returned.
            return new(from thought in __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>() where thought.Kind == __xxx_xx_x______x____x__.Normal && thought.ForgottenDateTime != null select thought.Id);
        }

        /// <summary>
        /// Find all the id of notes that are duplicate
        /// </summary>
        public HashSet<Guid> _xx__xx_xx__xxx_xxxx__x_()
        {
            // Groups every thought by its lower-cased Name, with no filter on Kind or
            // ForgottenDateTime. For example, "Plan" and "plan" share the key "plan", the group
            // count is 2, and the key is kept. Name must be non-null because ToLower is called on
            // it.
            var duplicateNames = new HashSet<string>(from nameGroup in
                (from thought in __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>() group thought by thought.Name.ToLower())
                                                              where nameGroup.Count() > 1
                                                              select nameGroup.Key);

            // A second pass returns every thought whose lower-cased name is in the set, so all
            // members of each duplicate group are included, not only the extra ones.
            return new(from thought in __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>() where duplicateNames.Contains(thought.Name.ToLower()) select thought.Id);
        }

        /// <summary>
        /// Find all files that match the searchCriteria
        /// </summary>
        /// <param name="criteria">Kind of files to search</param>
        /// <param name="searchString">Text to look for in the name or location</param>
        /// <param name="minimumDataLength">Minimum data length</param>
        /// <returns>ids of the sources of the matching files</returns>
        public HashSet<Guid> __xx_xxx_x_x_xx_xxx____(_xxx_x__x_x_xx___x_xx_xx criteria, string searchString, int minimumDataLength)
        {
            // Trimmed and lower-cased once here for the substring tests further down. searchString
            // must not be null.
            string searchText = searchString.Trim().ToLower();
            // The two flags and the two lengths are set by the switch below, and -1 means that
            // threshold is not applied.
            bool excludeDefaultFile = false;
            bool restrictToDefaultFile = false;
            int minimumLength = minimumDataLength;

            var fileTypes = new HashSet<_xxxx_x_x__xxx___xx___>();
            int minimumLocationLength = -1;

            // If criteria matches no case, fileTypes stays empty, and the method returns an empty
            // set.
            switch (criteria)
            {
                case _xxx_x__x_x_xx___x_xx_xx.________x__xxxxx_xx__xxx:
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____);
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.__xx_x_x___x__xxxx___x_);

                    excludeDefaultFile = true;
                    break;
                case _xxx_x__x_x_xx___x_xx_xx._x_x_xx__xxx_x____xxxxx:
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.___x__xx___xx_xxx_xxx__x);
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.__xxx_xxxx_xxxx__xxxxxx);

                    // For this criteria the caller's minimumDataLength is dropped and no data
                    // length filter is applied.
                    minimumLength = -1;
                    break;
                case _xxx_x__x_x_xx___x_xx_xx.___xx_x___x__x___xxxxx_:
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.___x__xxxx___x__x__xxx_);

                    minimumLength = -1;
                    break;
                case _xxx_x__x_x_xx___x_xx_xx._x____xx___x__xxxxxx_x__:
                    fileTypes.Add(_xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______);
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____);

                    // The lower bound is raised to at least 1: a caller value of 0 becomes 1, and
                    // 500 stays 500.
                    minimumLength = Math.Max(1, minimumLength);
                    restrictToDefaultFile = true;
                    break;
                case _xxx_x__x_x_xx___x_xx_xx.___x_x_x_x_xx___x_x___xx:
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.__xx_x_x___x__xxxx___x_);

                    minimumLength = -1;
                    break;
                case _xxx_x__x_x_xx___x_xx_xx._x__x_x___x_xx_xxxxxx_x_:
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.__xxx_xxxx_xxxx__xxxxxx);

                    minimumLength = -1;
                    break;
                case _xxx_x__x_x_xx___x_xx_xx._x____xx_x___x__xx__xxx:
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____);
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.__xx_x_x___x__xxxx___x_);
                    fileTypes.Add(_xxxx_x_x__xxx___xx___._x_x_xx_____x___x_xx_x_x);
                    fileTypes.Add(_xxxx_x_x__xxx___xx___.__x_x__xxx____xxx_x_xx__);

                    // A location threshold takes priority over the data length filter because of
                    // the else-if below. Here minimumLength is also disabled.
                    minimumLocationLength = 150;
                    minimumLength = -1;
                    break;
            }

            // Only files of the chosen types whose SourceType equals this one value are kept. The
            // query is not run until the final HashSet is built.
            IEnumerable<___x_____xxx__x_x_______> files = from file in __x____x__xxxxxxx_xxx_x<___x_____xxx__x_x_______>()
                                                                         where fileTypes.Contains(file.Type) && file.SourceType == ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x__xxx_x____x__xx_____x
                                                                         select file;

            // The location compared against below is derived from MarkdownText by this call.
            var defaultFileLocation = ___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_.____x____x__xx_____x__(_x___x_xx___xxxx__xx__.MarkdownText);

            //Items we always want excluded
            if (excludeDefaultFile)
            {
                // Removes files whose Location equals the default location, ignoring case, for all
                // chosen types.
                files = files.Except(files.Where(file => file.Location.Equals(defaultFileLocation, StringComparison
                                                                .OrdinalIgnoreCase)));
            }
            else if (restrictToDefaultFile)
            {
                // Only files of type ___x_x_xxxx__xx_x____ that are away from the default location
                // are removed. Files of the other chosen type pass wherever they are, and that
                // type passes only at the default location. Except also collapses equal elements.
                files = files.Except((from file in files
                                                                         where !file.Location.Equals(defaultFileLocation, StringComparison.OrdinalIgnoreCase) &&
                                                                               file.Type == _xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____
                                                                         select file));
            }

            //Items we always put in search criteria
            if (!string.IsNullOrEmpty(searchText))
            {
                // Case-insensitive substring match against either Name or Location. A search
                // string that is empty or only whitespace skips this filter.
                files = from file in files
                                        where file.Name.ToLower().Contains(searchText) ||
                                              file.Location.ToLower().Contains(searchText)
                                        select file;
            }

            //Items we put in search criteria if they are populated
            if (minimumLocationLength != -1)
            {
                // Strictly greater, so a location of exactly 150 characters is dropped.
                files = from file in files
                                        where file.Location.Length > minimumLocationLength
                                        select file;
            }
            else if (minimumLength != -1)
            {
                // Inclusive: with minimumLength 1, a file whose DataLength is 1 passes and one
                // whose DataLength is 0 does not.
                files = from file in files
                                        where file.DataLength >= minimumLength
                                        select file;
            }

            // Several matching files with the same SourceId collapse to one id in the set.
            return new(from file in files select file.SourceId);
        }

        /// <summary>
        /// Get calendar entries
        /// </summary>
        /// <param name="startTime">Start Time</param>
        /// <param name="endTime">End Time</param>
        /// <returns>List of Calendar Events</returns>
        public List<_x______xx_____x_x___x_x> _xxx__x_xxx__x___xx_x__x(DateTime startTime, DateTime endTime)
        {
            // The overlap test is inclusive at both ends, so an event from 10:00 to 11:00 is
            // returned for a window starting at 11:00. Events with status ___x__x_xxx_xxx__xx are
            // kept only if they are children. The last clause keeps either children or events with
            // empty RecurrenceData, which leaves out recurrence parents.
            return (from calendarEvent in __x____x__xxxxxxx_xxx_x<_x______xx_____x_x___x_x>()
                    where
                        calendarEvent.StartDateTime <= endTime &&
                        calendarEvent.EndDateTime >= startTime &&
                        (calendarEvent.Status != _xxx__x_x____xx_xxx__x_x.___x__x_xxx_xxx__xx ||
                         calendarEvent.RecurringEventId != null) &&
                        (calendarEvent.RecurringEventId != null ||
                         calendarEvent.RecurrenceData == "")
                    select calendarEvent).ToList();
        }

        /// <summary>
        /// Get calendar entries
        /// </summary>
        /// <returns>List of Calendar Events</returns>
        public List<_x______xx_____x_x___x_x> _xx____xxxx__xx_xx____xx(IEnumerable<Guid> ids)
        {
            // Duplicates are removed before the lookup, and ids is enumerated once here.
            Guid[] distinctIds = ids.Distinct().ToArray();

            return (from calendarEvent in
                    __x____x__xxxxxxx_xxx_x<_x______xx_____x_x___x_x>()
                    where
                        distinctIds.Contains(calendarEvent.Id) && calendarEvent.Status != _xxx__x_x____xx_xxx__x_x.___x__x_xxx_xxx__xx
                    select calendarEvent).ToList();
        }

        /// <summary>
        /// Get recurring entries
        /// </summary>
        /// <returns>List of Calendar Events</returns>
        public List<_x______xx_____x_x___x_x> _x_x___xx__x_xxx___xx()
        {
            // A recurrence parent has non-empty RecurrenceData and no RecurringEventId. Parents
            // with status ___x__x_xxx_xxx__xx are left out.
            return (from calendarEvent in __x____x__xxxxxxx_xxx_x<_x______xx_____x_x___x_x>()
                    where
                        calendarEvent.RecurrenceData != "" &&
                        calendarEvent.RecurringEventId == null &&
                        calendarEvent.Status != _xxx__x_x____xx_xxx__x_x.___x__x_xxx_xxx__xx
                    select calendarEvent).ToList();
        }

        /// <summary>
        /// Get child entries
        /// </summary>
        /// <returns>List of ids of the child Calendar Events</returns>
        public List<Guid> __xxx______xxx_x___x_x_(Guid recurringEventId)
        {
            // Returns all children regardless of Status, unlike the other calendar queries, which
            // filter on it.
            return (from calendarEvent in
                    __x____x__xxxxxxx_xxx_x<_x______xx_____x_x___x_x>()
                    where
                        calendarEvent.RecurringEventId == recurringEventId
                    select calendarEvent.Id).ToList();
        }

        /// <summary>
        /// Query for calendar entries of a source
        /// </summary>
        /// <returns>query of Calendar Events</returns>
        public IQueryable<_x______xx_____x_x___x_x> _x____xxxxx_____xx_xxxx_(Guid sourceId, bool onlyRecurrenceParents)
        {
            // Returned as IQueryable, so the caller can add more filters before it runs.
            var query = from calendarEvent
                                      in __x____x__xxxxxxx_xxx_x<_x______xx_____x_x___x_x>()
                                         where calendarEvent.SourceId == sourceId
                                         select calendarEvent;

            if (onlyRecurrenceParents)
            {
                // This filter does not check RecurrenceData, so single events with no recurrence
                // also pass alongside the recurrence parents.
                query = from calendarEvent in query where
                                         calendarEvent.Status != _xxx__x_x____xx_xxx__x_x.___x__x_xxx_xxx__xx &&
                                         calendarEvent.RecurringEventId == null
                                      select calendarEvent;
            }

            return query;
        }
    }
}
