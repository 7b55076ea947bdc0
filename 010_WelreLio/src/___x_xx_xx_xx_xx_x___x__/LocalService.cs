/*
 * Exposes link, thought, calendar and validity operations, most of them as thin wrappers that
 * forward to a shared back-end object and usually pass along a context object held in a static
 * member. Link-id validity looks the link up first and then checks both endpoint thoughts, while
 * thought-id validity reads a flag from that context. ReadBrainData fills a new data container
 * from three readers opened on a store, one each for thoughts, links and attachments. Calendar
 * queries go through an in-memory cache that can be filled from saved events and then from the
 * back end for the part of a range it still lacks. Due reminders are filtered against a dictionary
 * of snooze deadlines.
 */
#pragma warning disable IDE0060
#pragma warning disable CA1822

using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x;
using WelreLio._xxx_____xx_x_x_xx__x.________x_x____x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;

#pragma warning disable CS8618
#nullable enable

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public abstract partial class LocalService
    {
        /// <summary>
        /// Every message text in this class is passed here as a text and key pair and handed to
        /// EncodedStringTable.Decode before use.
        /// </summary>
        private static string ___xx_x_xxx_xx__xx______(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        #region Links

        #region GetLink
        public ____x___x_x___xxx___x__x GetLink(Guid thoughtIdA, Guid thoughtIdB)
        {
            // The two thought ids are forwarded in the order given, together with the context
            // object.
            return __xxxxxxx____x___xxx.__x_x_xx_xx___xx_x__x_x_(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIdA, thoughtIdB);
        }
        #endregion //GetLink

        #region GetLinkByKey
        public ____x___x_x___xxx___x__x GetLinkByKey(string linkKey)
        {
            return __xxxxxxx____x___xxx.___x__x_xx___xx__x__x__x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, linkKey);
        }
        #endregion //GetLinkByKey

        #region CreateLink
        /// <summary>
        /// Unlike the lookups, creation passes the brain id explicitly and no context object.
        /// </summary>
        public ____x___x_x___xxx___x__x CreateLink(Guid brainId, Guid thoughtIdA, Guid thoughtIdB, Guid linkTypeId, _xx_xxx_xx______xx___xx relation)
        {
            return __xxxxxxx____x___xxx._x__x____________x_x___(brainId, thoughtIdA, thoughtIdB, linkTypeId, relation);
        }
        #endregion //CreateLink
        #endregion //Links

        #region Thoughts

        #region GetThoughtsOfBrain
        /// <summary>
        /// Takes the brain id from the caller instead of from the context object.
        /// </summary>
        public _x_x______x___xx_xxx__xx GetThoughtsOfBrain(Guid brainId, List<Guid> thoughtIds)
        {
            return __xxxxxxx____x___xxx._xx____xx_xxx_xx_x(brainId, thoughtIds);
        }
        #endregion //GetThoughtsOfBrain

        #region GetThought
        /// <summary>
        /// Wraps the single id in a one-element list so the same batch call serves both one thought
        /// and many.
        /// </summary>
        public _x_x______x___xx_xxx__xx GetThought(Guid thoughtId)
        {
            return __xxxxxxx____x___xxx._x____xxx__xxx_x__x___(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, new List<Guid>() { thoughtId });
        }
        #endregion //GetThought

        #region GetThoughts
        public _x_x______x___xx_xxx__xx GetThoughts(List<Guid> thoughtIds)
        {
            return __xxxxxxx____x___xxx._x____xxx__xxx_x__x___(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIds);
        }
        #endregion //GetThoughts

        #region GetRelatedThoughtIds
        public _x____x___x_xx____x_x_xx<List<Guid>> GetRelatedThoughtIds(Guid thoughtId, Guid linkTypeId, _xx_xxx_xx______xx___xx relation)
        {
            // Same batch call as the list overload, with the single id wrapped in a one-element
            // list.
            return __xxxxxxx____x___xxx._xxxx_x__x__x____x_x_x_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, new List<Guid>() { thoughtId }, linkTypeId, relation);
        }

        public _x____x___x_xx____x_x_xx<List<Guid>> GetRelatedThoughtIds(List<Guid> thoughtIds, Guid linkTypeId, _xx_xxx_xx______xx___xx relation)
        {
            return __xxxxxxx____x___xxx._xxxx_x__x__x____x_x_x_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIds, linkTypeId, relation);
        }
        #endregion //GetRelatedThoughtIds

        #region FindByName
        public _x_xx_xxxxxxx__x__xx_xxx FindByName(string name, Guid thoughtId)
        {
            // Delegates to a private helper with a fixed false as its third argument.
            return __x_xx_xxxx__x__x___xx__(name, thoughtId, false);
        }
        #endregion //FindByName
        #endregion //Thoughts

        #region IsValid

        #region IsValid_CancellationToken
        public bool IsValid()
        {
            // Reads a flag from the context; no argument is examined.
            return __x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx.__x______xx_x___xx_xx__;
        }
        #endregion //IsValid_CancellationToken

        #region IsCurrentUserValid
        public bool IsCurrentUserValid()
        {
            return __x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx._xx_____xxx_xx_xx_x_x___;
        }
        #endregion //IsCurrentUserValid

        #region IsCurrentBrainValid
        public bool IsCurrentBrainValid()
        {
            // Passes the ThoughtId kind, so the check takes the thought branch of IsValid with the
            // Id of that object.
            return IsValid(_xx_x__x___x__x_x__x__x.ThoughtId, _x_xxx__xx_x_xx__xx__x__.Id);
        }
        #endregion //IsCurrentBrainValid

        #region IsValid_BrainIdAndThoughtId
        /// <summary>
        /// Handles two kinds, LinkId and ThoughtId; any other kind throws.
        /// </summary>
        public bool IsValid(_xx_x__x___x__x_x__x__x kind, Guid id)
        {
            if (kind == _xx_x__x___x__x_x__x__x.LinkId)
            {
                // The link is looked up first because a link counts as valid only if it exists and
                // both of its endpoints pass the thought check.
                ____x___x_x___xxx___x__x link = ___x____xxxxx_x__x_xxxxx(id, true);
                if (!link._xxx___x_x__x_x__x_x__x_())
                {
                    // When the lookup fails, a formatted message carrying the id is shown with
                    // code 3344, and false is returned without checking any thought.
                    _xxxxxxxxx_xx_xx_x_xx__x.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("\u000F24$\u000C\u0006\u00028êÿûíÙ\u0087ÍÔÒ\u00AD¥¥ø\u00AD\u0083\u0099\u0086\u0092f|t8sOC_\u001B9y-", "(ÊE\u0014!\u0088ýª"), new object[] { id }), 3344);
                    return false;
                }
                // The && short-circuits, so ThoughtIdB is checked only when ThoughtIdA passes.
                return IsThoughtValid(link.Link.ThoughtIdA) && IsThoughtValid(link.Link.ThoughtIdB);
            }
            else if (kind == _xx_x__x___x__x_x__x__x.ThoughtId)
            {
                return IsThoughtValid(id);
            }
            // Reached for any kind other than LinkId or ThoughtId; the kind's name is appended to
            // the message of the InvalidOperationException.
            throw new InvalidOperationException(___xx_x_xxx_xx__xx______("ÏòôÏÇÛ\u0096Ù¡¿·«\u008D\u008E\u0080\u0090Üao{mAEGYU73q79F\u0008\u001A\u000Fëýé·êÜÜÖ\u0080á", "") + kind.ToString());
        }
        #endregion //IsValid_BrainIdAndThoughtId

        #region IsValid_ThoughtId
        private bool IsThoughtValid(Guid thoughtId)
        {
            // Returns the same context flag that the parameterless IsValid reads.
            return __x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx.__x______xx_x___xx_xx__;
        }
        #endregion //IsValid_ThoughtId
        #endregion //IsValid

        #region IsValidOrShowError

        #region IsValidOrShowError_ThoughtId
        public bool IsValidOrShowError(Guid thoughtId)
        {
            if (!IsValid(_xx_x__x___x__x_x__x__x.ThoughtId, thoughtId))
            {
                // Shows an error built from two localized texts, then reports failure to the
                // caller.
                ___x__x_x___x__xxx_x.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("äÎÏÙÓ¤ä\u0090»¼\u0083\u009E\u0087¿fdx}{\u0008y]O.,", ",Ô|#"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", ""), 0, false));
                return false;
            }
            return true;
        }
        #endregion //IsValidOrShowError_ThoughtId
        #endregion //IsValidOrShowError

        #region ReadBrainData
        public _______x_x_xx_xxxx___x_x ReadBrainData(Guid storeId, Guid brainId)
        {
            var data = new _______x_x_xx_xxxx___x_x();
            // The brain id serves both as the id and, in string form, as the name of the new
            // object, which is marked Local.
            data._x___xxxxxx_xxxxx___xx_x = new __x__x_xxxxxx_x__xx____(__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_, __x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx._x_xx__xx_____xx_______x, brainId, brainId.ToString(), __xxxxx_xx__xxx_x_x___.Local, true);

            // Each reader is declared with using var, so all three stay open until the method
            // returns and are then disposed in reverse order.
            using var thoughtsReader = ___x___xxxx___xxxx__x_x.___x_x___x__x__x_xx_____(storeId, _xxxxx__xx_xx_xx__xx_.Brain, _x_x__xx__xxx_xx_xxx_x_._x_xx_xx___x_x___x__x__x);
            // The thoughts go into a HashSet, so items that compare equal collapse into one entry,
            // and the set is added as a single element.
            data._xxxxxx_xx_xxxx__x_x__xx.Add(new HashSet<_x__x_xx____xx_xxxxx_>(__x_x_x_xxx_xx___xxxxxx._xx___x___x___xx_xx_x_x<_x__x_xx____xx_xxxxx_>(thoughtsReader)));

            using var linksReader = ___x___xxxx___xxxx__x_x.___x_x___x__x__x_xx_____(storeId, _xxxxx__xx_xx_xx__xx_.Brain, _x_x__xx__xxx_xx_xxx_x_.__x_xx_xxxx___x____x_);
            // Links and, below, attachments are added one at a time with no deduplication.
            foreach (var link in __x_x_x_xxx_xx___xxxxxx._xx___x___x___xx_xx_x_x<_xx___xx___xx___x__x__xx>(linksReader))
            {
                data.__x_xxxx_x__xxx_xxx_x__x.Add(link);
            }

            using var attachmentsReader = ___x___xxxx___xxxx__x_x.___x_x___x__x__x_xx_____(storeId, _xxxxx__xx_xx_xx__xx_.Brain, _x_x__xx__xxx_xx_xxx_x_._x___xxxx_x_____xxxxx);
            foreach (var attachment in __x_x_x_xxx_xx___xxxxxx._xx___x___x___xx_xx_x_x<___x_xx__x_x__xxx_x__x_x>(attachmentsReader))
            {
                data._xx_xx_x_xxx___x___xx__x.Add(attachment);
            }

            // Runs after all three readers have been consumed, pairing a member of the new object
            // with a value read from the same store.
            _x___xxx__xxxx_xx_xx__x._x_xxxx_x____x__x__x_(data._x___xxxxxx_xxxxx___xx_x._______xxx__xx_______x_, ___x___xxxx___xxxx__x_x.__xxxxxx___x_x__x____x_x(storeId));
            return data;
        }
        #endregion //ReadBrainData

        #region ValidateThoughtIds
        /// <summary>
        /// With silent true, no dialog is shown and the result is simply whether every id passed;
        /// an empty collection of ids passes at once.
        /// </summary>
        public bool ValidateThoughtIds(bool silent)
        {
            var thoughtIdsBrainNotFound = new List<Guid>();
            foreach (var thoughtId in _xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_)
            {
                if (!IsValid(_xx_x__x___x__x_x__x__x.ThoughtId, thoughtId))
                {
                    thoughtIdsBrainNotFound.Add(thoughtId);
                }
            }
            if (silent == false)
            {
                if (thoughtIdsBrainNotFound.Count == 0)
                {
                    return true;
                }
                // The failure count can never exceed the total, so this branch means only some ids
                // failed; for example, 2 failures out of 5 lead here, while 5 out of 5 lead to the
                // error below.
                if (thoughtIdsBrainNotFound.Count < _xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.Count)
                {
                    var result = ___x__x_x___x__xxx_x._x_xx__xx___xxx_xx__x_x_(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("ÏûøÌÈÉ\u009Bý\u00A0©´«¬¢\u0088\u009A\u0092fn?LvRAQ", "Äá÷ì\t\u0012\u008D~"), 0, false)
                                                                 , _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("7\u0013àäàñ³åÈÑÜ³´\u008A°²\u008A\u008F\u0095ÖShcpOFFT[K#)\03\r\u001C\u0017\u001F\nö", ""), 0, false)
                                                                 , new string[]
                                                                 {
                                                                     _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "\u00ADý\u001DÈÚiÀ8"), 0, false),
                                                                     _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("õË±¸¼´Ï«\u008E\u0098\u009E``", "gY{{ë-\u008F[\u0083"), 0, false)
                                                                 });
                    // The failed ids are passed on only when the chosen answer matches this text;
                    // either way the method returns false.
                    if (result == _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("\u000B%#*\n\u0002]5Ê", ""), 0, false))
                    {
                        _xx_x_x___x_xxxx__xxx__._________xxxxxxxx_xxx___(thoughtIdsBrainNotFound, true, true);
                    }
                    return false;
                }
                else
                {
                    // Every id failed, so only an error is shown and nothing is passed on.
                    ___x__x_x___x__xxx_x.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", ""), 0, false)
                                                             , _xxxxx__xxxxxxx_xx____xx.GetText(___xx_x_xxx_xx__xx______("", "³¹qU\u0085\\"), 0, false));
                    return false;
                }
            }
            else
            {
                return thoughtIdsBrainNotFound.Count == 0;
            }
        }
        #endregion //ValidateThoughtIds

        #region Calendar

        #region GetCalendarEvent
        public _x____xxx__xx_______xx GetCalendarEvent(Guid eventId)
        {
            // The cache is checked first, so a hit skips the back-end call entirely.
            ____xxxx______x_____xx__? cachedEvent = _x_x_xxx__xx__xx__x_xxx_._xx_xx_xxxxxx_x__xx__x._xxx___x__x___x__xxx_xx_(eventId);
            if (cachedEvent is not null)
            {
                return _x____xxx__xx_______xx.__x_xxx____x____xxx_xx_(cachedEvent);
            }
            var result = __xxxxxxx____x___xxx.___xxxxx__x__xxx__x_xx__(__x_xxx__xxx_xx_x__x___, eventId);
            // Only successful results that carry an event are cached, so a failed lookup is
            // retried on the next call.
            if (result._xxx___x_x__x_x__x_x__x_() && result.CalendarEvent is not null)
            {
                _x_x_xxx__xx__xx__x_xxx_._xx_xx_xxxxxx_x__xx__x._xxx_xxx___x___x____x_x(result.CalendarEvent);
            }
            return result;
        }
        #endregion //GetCalendarEvent

        #region GetRecurringEventParent
        public ____xxxx______x_____xx__ GetRecurringEventParent(____xxxx______x_____xx__ calendarEvent)
        {
            // RecurringEventId must have a value, or .Value throws InvalidOperationException; the
            // result can be null if the parent lookup fails.
            return GetCalendarEvent(calendarEvent.RecurringEventId.Value).CalendarEvent;
        }
        #endregion //GetRecurringEventParent

        #region GetThoughtCalendarEvents
        public ___x_x__xxxxxx_xxx__x_xx GetThoughtCalendarEvents(Guid thoughtId)
        {
            return __xxxxxxx____x___xxx.__xxx_xx_xxxxx_xx__x_x_(__x_xxx__xxx_xx_x__x___, thoughtId);
        }
        #endregion //GetThoughtCalendarEvents

        #region GetThoughtCalendarEventIds
        public _x____x___x_xx____x_x_xx<List<Guid>> GetThoughtCalendarEventIds(Guid thoughtId)
        {
            return __xxxxxxx____x___xxx._x_x_x_x__xxx__xxx___xxx(__x_xxx__xxx_xx_x__x___, thoughtId);
        }
        #endregion //GetThoughtCalendarEventIds

        #region GetAllCalendarEvents
        public ___x_x__xxxxxx_xxx__x_xx GetAllCalendarEvents()
        {
            return __xxxxxxx____x___xxx.___x__x_xx_x_x_x___xxx__(__x_xxx__xxx_xx_x__x___);
        }
        #endregion //GetAllCalendarEvents

        #region GetCalendarEvents
        /// <summary>
        /// Return the calendar events between the two dates, loading the missing periods into the cache.
        /// </summary>
        public ___x_x__xxxxxx_xxx__x_xx GetCalendarEvents(DateTime startDateTime, DateTime endDateTime, bool force = false)
        {
            var range = endDateTime - startDateTime;
            // && binds tighter than ||, so this reads as (!force && more than 455 days) || no
            // cache. A 456-day range returns an empty list unless force is set, 455 days exactly
            // proceeds, and a null cache returns an empty list even with force.
            if (!force && range.TotalDays > 455 || _x_x_xxx__xx__xx__x_xxx_ == null)
            {
                return ___x_x__xxxxxx_xxx__x_xx._x___xx_xxx__x___x_x_xx(new List<____xxxx______x_____xx__>());
            }
            // The cache reports through the out values the part of the requested range it lacks;
            // when there is no start value, no back-end request is made below.
            _x_x_xxx__xx__xx__x_xxx_._xx_xx_xxxxxx_x__xx__x._x__x_____x___x____x____(startDateTime, endDateTime, out DateTime? expStartDateTime, out DateTime? expEndDateTime);

            // When the flag on the cache is false, saved events are loaded through the context and
            // added to the cache, but only if that read succeeds.
            if (!_x_x_xxx__xx__xx__x_xxx_._xx_xx_xxxxxx_x__xx__x.__xx__x_xxx_xx_x__x__xx_)
            {
                var resultSaved = __x__x_xxxxxx___xxx___x.____xxx___xx___x___x__x.___x__x_xx_x_x_x___xxx__(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx);
                if (resultSaved._xxx___x_x__x_x__x_x__x_())
                {
                    _x_x_xxx__xx__xx__x_xxx_._xx_xx_xxxxxx_x__xx__x.__xx_xx____xxx__x__xxx(resultSaved.CalendarEvents);
                }
            }

            if (expStartDateTime.HasValue)
            {
                // The fetch reaches 30 days past the end of the missing range, and the same
                // extended bounds go to the cache with the results. This code assumes
                // expEndDateTime has a value whenever expStartDateTime does.
                var expEnd1Month = expEndDateTime.Value + TimeSpan.FromDays(30);
                var result = __xxxxxxx____x___xxx.__x___x__xxx__xx____xx_x(__x_xxx__xxx_xx_x__x___, expStartDateTime.Value, expEnd1Month);
                if (result._xxx___x_x__x_x__x_x__x_() && result.CalendarEvents != null)
                {
                    _x_x_xxx__xx__xx__x_xxx_._xx_xx_xxxxxx_x__xx__x.___xx_____xx___x_xxxxx_(result.CalendarEvents, expStartDateTime.Value, expEnd1Month);
                }
            }

            // The answer is always read back from the cache for the original requested range, not
            // taken from the fetch result, so a failed fetch still returns whatever is cached.
            return ___x_x__xxxxxx_xxx__x_xx._x___xx_xxx__x___x_x_xx(_x_x_xxx__xx__xx__x_xxx_._xx_xx_xxxxxx_x__xx__x._x__x____x____x_x__x_xx_(startDateTime, endDateTime));
        }
        #endregion //GetCalendarEvents

        #region GetDueReminders
        public ___x_x__xxxxxx_xxx__x_xx GetDueReminders(DateTime now)
        {
            // 40320 minutes is 28 days on each side, a 56-day window, well inside the 455-day
            // limit, so the request is never refused for its size.
            var result = GetCalendarEvents(now - TimeSpan.FromMinutes(40320), now + TimeSpan.FromMinutes(40320), false);
            if (result._xxx___x_x__x_x__x_x__x_() == false)
            {
                // A failed result is returned unfiltered, so the caller sees the failure rather
                // than an empty list.
                return result;
            }

            // Keeps only events whose reminder time has passed, that are not dismissed and that
            // are not currently snoozed.
            result.CalendarEvents = result.CalendarEvents.Where(calendarEvent => IsReminderNeeded(calendarEvent, now) && !IsSnoozed(calendarEvent.Id)).ToList();

            return result;
        }
        #endregion //GetDueReminders

        #region IsSnoozed
        public bool IsSnoozed(Guid eventId)
        {
            // A snooze counts only while its deadline is later than DateTime.Now; expired entries
            // stay in the dictionary but no longer suppress the reminder.
            return _x_xxxx_xxxx_x_xxx__x___.ContainsKey(eventId) && _x_xxxx_xxxx_x_xxx__x___[eventId] > DateTime.Now;
        }
        #endregion //IsSnoozed
        #endregion //Calendar

        #region Utils

        #region IsReminderNeeded
        public static bool IsReminderNeeded(____xxxx______x_____xx__ calendarEvent, DateTime now)
        {
            if (calendarEvent.ReminderMinutes.HasValue)
            {
                // The reminder time is the local start minus ReminderMinutes. For example, a start
                // of 10:00 with 15 minutes gives 9:45, so at a now of 9:50 the reminder is due. If
                // now has Kind Unspecified, ToLocalTime treats it as UTC.
                if (calendarEvent.LocalStartDateTime - TimeSpan.FromMinutes((double)calendarEvent.ReminderMinutes.Value) < now.ToLocalTime())
                {
                    // Dismissed events are never due; events without ReminderMinutes fall through
                    // and are never due.
                    return !calendarEvent.IsDismissed;
                }
            }
            return false;
        }
        #endregion //IsReminderNeeded

        #region Snooze
        public void Snooze(Guid eventId, DateTime until)
        {
            // A second snooze for the same event replaces the earlier deadline instead of adding
            // to it; a deadline already in the past leaves the event unsnoozed.
            if (_x_xxxx_xxxx_x_xxx__x___.ContainsKey(eventId))
            {
                _x_xxxx_xxxx_x_xxx__x___[eventId] = until;
                return;
            }
            _x_xxxx_xxxx_x_xxx__x___.Add(eventId, until);
        }
        #endregion //Snooze
        #endregion //Utils
    }
}
