using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    /// <summary>
    /// Cached events by crafted by GrandCalendarService for certain period with all recurrence events expanded
    /// </summary>
    public class ___x____x_xxxxx_xxx__
    {
        /// <summary>
        /// Type safe dictionary for all types of events
        /// </summary>
        class EventDictionary : Dictionary<Guid, __x_xxxx_____x_xxx__xx__>
        {
            /// <summary>
            /// Type safe add operation for all types of events
            /// </summary>
            public void AddEvent(__x_xxxx_____x_xxx__xx__ calendarEvent)
            {
                //if there is a real event, do not overwrite
                if (ContainsKey(calendarEvent.Id) && !this[calendarEvent.Id].IsVirtual)
                {
                    return;
                }

                this[calendarEvent.Id] = calendarEvent;
            }
        }

        private EventDictionary _events;
        private const int CacheEventLimit = 3000;
        private static readonly ILogger Logger = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("ËÎÈöÉ£\u00A0¾ù\u009D\u0089\u0085\u0096\u0094v'Svr@BW[3\r933\u0010(\u0013\u001Aèâ", ""));

        /// <summary>
        /// Indicates whether the current cache has recurrences populated
        /// </summary>
        public bool _____x_x_xx__xxxx___xxxx { get; private set; }

        /// <summary>
        /// Starting date of cache, including
        /// </summary>
        /// <remarks>
        /// The full event and all of its recurring instances in the cache within this starting and ending datetime boundary
        /// are considered as a  whole set - at all-or-nothing. In other words, once you find the full event in the cache, it means all of its recurring instances are in the cache as well.
        /// </remarks>
        private DateTime _cacheStart = DateTime.MinValue;

        /// <summary>
        /// Ending date of cache, including
        /// </summary>
        private DateTime _cacheEnd = DateTime.MinValue;

        /// <summary>
        /// All active recurring events.
        /// </summary>
        /// <remarks>
        /// All recurring events are always in cache, yet they match the cached dates only partially.
        /// Unlike regular events, we don't know where all occurrences of a recurring event start and end.
        /// To know that, we have to expand the occurrences of this instance for the cached period.
        /// </remarks>
        private readonly Dictionary<Guid, __x_xxxx_____x_xxx__xx__> _recurringEvents = new Dictionary<Guid, __x_xxxx_____x_xxx__xx__>();

        /// <summary>
        /// Initializes the cache
        /// </summary>
        public ___x____x_xxxxx_xxx__()
        {
            _events = new EventDictionary();
        }

        /// <summary>
        /// Clears the cache
        /// </summary>
        public void __xx_x_x____xxxxxxxxxxx()
        {
            _cacheStart = DateTime.MinValue;
            _cacheEnd = DateTime.MinValue;

            _events.Clear();
            _recurringEvents.Clear();

            _____x_x_xx__xxxx___xxxx = false;
        }

        /// <summary>
        /// Adds event to the cache internally
        /// </summary>
        internal void ____xx_x_xxxx__x__x__x_x(__x_xxxx_____x_xxx__xx__ calendarEvent)
        {
            if (calendarEvent.HasRecurrence && !calendarEvent.IsRecurringInstance)
            {
                //only active
                if (calendarEvent.IsActive)
                {
                    _recurringEvents[calendarEvent.Id] = calendarEvent;
                    ExpandRecurringEvent(calendarEvent);
                }
                return;
            }

            _events.AddEvent(calendarEvent);
        }

        static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        void ExpandRecurringEvent(__x_xxxx_____x_xxx__xx__ recurringEvent)
        {
            try
            {
                //for every item in the recurring event series, add an instance
                foreach (var instance in recurringEvent.___x______xx___x_x__x_(_cacheStart, _cacheEnd))
                {
                    _events.AddEvent(instance);
                }
            }
            catch (Exception exception)
            {
                Logger.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(string.Concat(new[] { Decode("¸gdx~F\tDX\u001E\")=?\u0013\t\u001B\u0013]öîñìÒÕÇÛÛã¯§½±\u0092\u009EÔ\u009Dlx1}iCC@\u0015b\u001A$6,\u0011VS", "z)ëo².y"), recurringEvent.StartDateTime.ToShortDateString(), Decode("ÕÕ®V^^\\\u001A\u0007", "Ø19««ìÜ\u0091§"), recurringEvent.RecurrenceData, Decode("\u0013\u000FsE'.\"-\t\u0008\0O\\", "ê©ÑÁ\rã¼\u001DÓ@_*\u0088"), $"{exception}" })), 71);
            }
        }

        /// <summary>
        /// Tries to get the event by id
        /// </summary>
        /// <returns>The event or null if it is not in the cache</returns>
        internal __x_xxxx_____x_xxx__xx__ _x____x______x______x___(Guid eventId)
        {
            if (_events.ContainsKey(eventId))
            {
                return _events[eventId];
            }
            return null;
        }

        /// <summary>
        /// Removes a list of cached items by their unique ids
        /// </summary>
        internal void _xx__xx__xxxx_x_xxxxxx_(HashSet<Guid> eventIds)
        {
            RemoveEvents(eventIds, false);
        }

        /// <summary>
        /// Removes a cached item by given event and adds it again
        /// </summary>
        internal void _x____xx_xx_x_xx_x_(__x_xxxx_____x_xxx__xx__ calendarEvent)
        {
            RemoveEvents(new HashSet<Guid> { calendarEvent.Id }, true);
            ____xx_x_xxxx__x__x__x_x(calendarEvent);
        }

        void RemoveEvents(HashSet<Guid> eventIds, bool virtualInstancesOnly)
        {
            foreach (var eventId in eventIds)
            {
                //we need to go top-down to remove recurrence instance first so the parent does not come back already in cache
                var cachedEvent = _x____x______x______x___(eventId);
                if (cachedEvent != null)
                {
                    _events.Remove(eventId);
                    if (cachedEvent.IsRecurringInstance)
                    {
                        //refresh the recurring event and all of its instances
                        if (!_recurringEvents.ContainsKey(cachedEvent.RecurringEventId!.Value)) continue; //parent has been removed no need to check further
                        ExpandRecurringEvent(_recurringEvents[cachedEvent.RecurringEventId!.Value]);
                        continue;
                    }
                }

                //virtual recurrence instance may be still in cache
                if (_recurringEvents.ContainsKey(eventId))
                {
                    var instanceIds = new List<Guid>();
                    foreach (var entry in _events)
                    {
                        if (entry.Value.RecurringEventId == eventId)
                        {
                            if (entry.Value.IsVirtual || !virtualInstancesOnly)
                            {
                                instanceIds.Add(entry.Value.Id);
                            }
                        }
                    }
                    foreach (var instanceId in instanceIds) { _events.Remove(instanceId); }
                    _recurringEvents.Remove(eventId);
                }
            }
        }

        internal void ____x____xx_x_xxxxx_x_(DateTime requestedStart, DateTime requestedEnd, out DateTime? missingStart, out DateTime? missingEnd)
        {
            //the requested period is completely within the cached period, no need to do anything
            if (requestedStart >= _cacheStart && requestedEnd <= _cacheEnd)
            {
                missingStart = missingEnd = null;
                return;
            }

            //the requested start is within cached period, use the end
            if (requestedStart >= _cacheStart && requestedStart <= _cacheEnd)
            {
                missingStart = _cacheEnd;
                missingEnd = requestedEnd;
                return;
            }
            //the requested end is within cached period, use the start
            if (requestedEnd >= _cacheStart && requestedEnd <= _cacheEnd)
            {
                missingStart = requestedStart;
                missingEnd = _cacheEnd;
                return;
            }

            //no intersections, requested dates are outside

            //determine the max distance between cache and the requested date range
            //find the smallest number of days between cache start and period end OR between cache end and period start
            var distance = requestedEnd < _cacheStart ? _cacheStart - requestedEnd : requestedStart - _cacheEnd;

            if (distance.TotalDays < 227)
            {
                if (requestedEnd < _cacheStart)
                {
                    //the requested end is near the cache start, use the start
                    missingStart = requestedStart;
                    missingEnd = _cacheStart;
                }
                else
                {
                    //the requested start is near the cache end, use the end
                    missingStart = _cacheEnd;
                    missingEnd = requestedEnd;
                }
            }
            else
            {
                //requested dates are too far away from cache - reset the whole cache
                missingStart = requestedStart;
                missingEnd = requestedEnd;
            }
        }

        internal void _xx_xxx_xxx___x_x___xxx(List<__x_xxxx_____x_xxx__xx__> recurringEvents)
        {
            _recurringEvents.Clear();
            foreach (var recurringEvent in recurringEvents)
            {
                if (recurringEvent.IsActive)
                {
                    _recurringEvents[recurringEvent.Id] = recurringEvent;
                }
            }
            _____x_x_xx__xxxx___xxxx = true;
        }

        /// <summary>
        /// Adds a list of events along the period given. Clears the cache before if the period lies outside of it
        /// </summary>
        internal void _xx_x_xx__x_________xxx_(List<__x_xxxx_____x_xxx__xx__> events, DateTime start, DateTime end)
        {
            //if the incoming start and end are beyond the current cache limits, clear the cache to avoid unnecessary gap-filling
            if (end < _cacheStart || start > _cacheEnd)
            {
                _events.Clear();
                _cacheStart = start;
                _cacheEnd = end;
            }
            else
            {
                //enlarge start/end if needed
                if (end > _cacheEnd)
                {
                    _cacheEnd = end;
                }
                if (start < _cacheStart)
                {
                    _cacheStart = start;
                }
            }

            //add directly provided item list
            foreach (var calendarEvent in events)
            {
                ____xx_x_xxxx__x__x__x_x(calendarEvent);
            }

            //add all active recurring events to the cache unconditionally
            foreach (var recurringEvent in _recurringEvents)
            {
                ExpandRecurringEvent(recurringEvent.Value);
            }

            //trim dates, if too wide and nothing special is happening
            var cachedPeriod = _cacheEnd - _cacheStart;
            if (cachedPeriod.TotalDays > (365 + 181) && _events.Count > CacheEventLimit)
            {
                const int extraDays = 90;

                //try to shift the cache start to the future a bit
                var shiftStart = _cacheStart < start && _cacheStart < _cacheEnd - TimeSpan.FromDays((365 + extraDays));
                if (shiftStart)
                {
                    var newStart = _cacheEnd - TimeSpan.FromDays((365 + extraDays));
                    if (newStart > _cacheStart) _cacheStart = newStart;
                }

                //try to shift the cache end to the past a bit
                var shiftEnd = _cacheEnd > end && _cacheEnd > _cacheStart + TimeSpan.FromDays((365 + extraDays));
                if (shiftEnd)
                {
                    var newEnd = _cacheStart + TimeSpan.FromDays((365 + extraDays));
                    if (newEnd < _cacheEnd) _cacheEnd = newEnd;
                }

                //remove events out of start/end range
                var outdatedIds = new HashSet<Guid>();
                foreach (var calendarEvent in _events.Values)
                {
                    if (calendarEvent.StartDateTime > _cacheEnd || calendarEvent.EndDateTime < _cacheStart)
                    {
                        outdatedIds.Add(calendarEvent.Id);
                    }
                }
                foreach (var outdatedId in outdatedIds) { _events.Remove(outdatedId); }
            }
        }

        /// <summary>
        /// Returns the cached events for a given date span. They might overlap with the dates given (partially)
        /// There can be virtual event instances in the output
        /// </summary>
        internal List<__x_xxxx_____x_xxx__xx__> _xxx_x_xx_x___x________(DateTime start, DateTime end)
        {
            return _events.Values.Where(calendarEvent => calendarEvent.IsActive && calendarEvent.StartDateTime < end && calendarEvent.EndDateTime > start).ToList();
        }
    }

    /// <summary>
    /// Brain file path resolver factory implementation
    /// </summary>
    public sealed class _x__xx_x_x_xx_x_xx_x : IBrainFilePathResolverFactory
    {
        /// <summary>
        /// File name used for welrelio's own object when welrelio is encrypted
        /// </summary>
        public static readonly string _x__xx_xx___x___xxxxx_xx = Decode(@"ÔïÅÂÜû¯¿", "");
        public static readonly string ___x__x__xxx_xxxxxxx_x_x = Decode("\u0008&-9%", "");

        private readonly Lazy<IClientLogic> _clientLogic;
        private readonly Lazy<_____xx__xxx___x__xx_xx_> _dataLocation;

        private readonly IDependencyResolver _dependencyResolver;
        private readonly _xx__xxx__x_x_x_xxx_xx_x _settings;

        readonly ConcurrentDictionary<Guid, string> _brainPaths = new ConcurrentDictionary<Guid, string>();

        /// <summary>
        /// ctor
        /// </summary>
        public _x__xx_x_x_xx_x_xx_x(IDependencyResolver dependencyResolver, _xx__xxx__x_x_x_xxx_xx_x settings)
        {
            _dependencyResolver = dependencyResolver;
            _settings = settings;
            _clientLogic = new Lazy<IClientLogic>(() => dependencyResolver.__x_xx_x___xxxxxx_x<IClientLogic>());
            _dataLocation = new Lazy<_____xx__xxx___x__xx_xx_>(() => dependencyResolver.__x_xx_x___xxxxxx_x<_____xx__xxx___x__xx_xx_>());
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Override the cached path to a brain
        /// </summary>
        public void _x_____xxxx_x_x__x(Guid brainId, string path)
        {
            _brainPaths[brainId] = path;
        }

        public string _x______xx__x_xxxx__xxx_(_xx_x__x_xxx______xxx__x brain)
        {
            var dataDir = _dataLocation.Value._xxxxx_xx______xx__xxx_ ?? _settings._xxxx_x_xxxxxx__xxx___x_;
            if (brain.__x_xx_x_xxxx_xxx_x_xxxx)
            {
                _brainPaths[brain.__x_xxx__x_x_x_____x___] = Path.Combine(dataDir, brain.____xxx_x_xxxx_x__xx_x);
            }

            if (_brainPaths.ContainsKey(brain.__x_xxx__x_x_x_____x___))
            {
                return _brainPaths[brain.__x_xxx__x_x_x_____x___];
            }

            if (_clientLogic.Value.__x_xxxxxxx___x__xxx_xxx(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, out var folderName))
            {
                return Path.Combine(dataDir, brain.____xxx_x_xxxx_x__xx_x, folderName);
            }

            throw new Exception(Decode("mSP,\"*u(\u000CJ\u0003\u001D\u000Céáâþ\u0082ëÂÖ×«ì·³\u0093\u008D\u008C\u0082\u0092wu37\u0001NN_Q!/r-\u000FG\u0008\u001C\u0012çªúýæ\u0086ËÛÉâ\u008B¢¶·\u008BÌ", "") + $"{brain.__x_xxx__x_x_x_____x___}" + Decode(@"   ÄY", "Ø<\u0012=ÄY") + $"{brain.___xx_xxxxx__x_x__xxxx_}");
        }

        /// <summary>
        /// Factory method to create a brain object path resolver
        /// </summary>
        /// <remarks>
        /// You need to provide factory method for brain file save object - single IBrainFilePathResolver-derived instance which
        /// does not depend on brain id
        /// </remarks>
        public __xxx_xx__xx_xxxx_xx_x __x_xxxxxxx__x__xxxxx_xx(_xx_x__x_xxx______xxx__x brain)
        {
            var resolver = new __xxx_xx__xx_xxxx_xx_x((objectId) =>
            {
                var filesDir = _x______xx__x_xxxx__xxx_(brain);

                var isEncrypted = brain.__x_xx_x_xxxx_xxx_x_xxxx;
                if (isEncrypted)
                {
                    if (objectId == _xxx__xx_x_______xx__x.___x_xxx_x_x____xxxxx_x(brain.___xx_xxxxx__x_x__xxxx_))
                    {
                        return Path.Combine(filesDir, _x__xx_xx___x___xxxxx_xx);
                    }

                    throw new Exception(Decode("«hhlkGJDRZe\u001F</\u0013\u000B\n?\u0019", "+\u0096âZ¿9í°\\-ç\u001E)¿"));
                }

                return Path.Combine(filesDir, objectId.ToString());
            });
            return resolver;
        }

        /// <summary>
        /// Factory method to create a brain object path resolver
        /// </summary>
        /// <param name="folderPath">Folder the object files are stored in</param>
        /// <remarks>
        /// You need to provide factory method for brain file object - a single IBrainFilePathResolver-derived instance which does not depend on brain file parameters like id
        /// </remarks>
        public __xxx_xx__xx_xxxx_xx_x _x_x_x__x_____xx_xxx__x_(string folderPath)
        {
            var resolver = new __xxx_xx__xx_xxxx_xx_x((objectId) =>
            {
                return Path.Combine(folderPath, objectId.ToString());
            }); return resolver;
        }
    }
}
