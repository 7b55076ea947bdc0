/*
 * Three service operations share one pattern. Each checks a permission flag on its context, does
 * its work inside try/catch, logs failures with a numeric code, and returns a ServiceResults
 * value. The calendar method loads an entry, or one instance of it, and applies a ProcessSearch
 * change set according to the scope value. It then passes a kind value to ___xxxxx_xxx___x__xxx
 * and makes follow-up calls that depend on the entry's source type. The asset method returns a
 * loaded record only when the source access check passes, and the note method removes a note and
 * its derived list.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___
{
    public partial class ___xx_x_x_x_x_xxxxxx__x_
    {
        /// <summary>
        /// Returns the denial result before any work when the context flag is false. t starts as
        /// ModifiedCalendarEvent, so a scope value that matches no case applies no change but still
        /// reaches ___xxxxx_xxx___x__xxx with that kind.
        /// </summary>
        public ServiceResults.__xx____x__xxxx_xx_xxxx __xxxx_x_xx_x__x____x_x(___x_____x_xxxx__xxxxxxx context, Guid calendarEventId, DateTime? instanceDate, _xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch changes, _xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__ scope)
        {
            if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
                return ServiceResults.ServiceResultBase<ServiceResults.__xx____x__xxxx_xx_xxxx>._xxx_x_xx_xx_x_xx_x___x();
            try 
            {
                context._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("MqBB\u001Av--91'&\r\u001F\u001FïìîäØÒÎÜÍ", ""), Array.Empty<string>());

                // When instanceDate is set, the loaded entry is replaced by the value
                // __x___xxxxx_xxx_________ builds from it and that date. Every later step,
                // including Id, Summary and SourceId, then works on that value.
                _x___xx_x_xx_xx_x____x_x sourceentry = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<_x___xx_x_xx_xx_x____x_x>(calendarEventId);
                if (instanceDate.HasValue)
                    sourceentry = _x___xx_x_xx_xx_x____x_x.__x___xxxxx_xxx_________ (sourceentry, instanceDate.Value);
                _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x t = _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ModifiedCalendarEvent;

                switch (scope)
                {
                    case _xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__._xx_________xx_x____:
                        // The _x___x__x______xxx_____x flag on changes picks the kind: true gives
                        // DeletedCalendarEvent, false gives ModifiedCalendarEvent.
                        t = changes._x___x__x______xxx_____x ? _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.DeletedCalendarEvent : _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ModifiedCalendarEvent;
                        // A virtual entry is first passed to _xx__x_xxxx____x__x_x___, with
                        // OriginalStartDateTime filled from StartDateTime when empty, before
                        // changes are applied by its Id.
                        if (sourceentry.IsVirtual)
                        {
                            sourceentry.OriginalStartDateTime = sourceentry.OriginalStartDateTime ?? sourceentry.StartDateTime;
                            _xx__x_xxxx____x__x_x___(context, sourceentry);
                        }
                        __x____xx__xx__xxxxxx_(context, sourceentry.Id, changes);
                        break;
                    case _xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.__x_xx_x______x____xx__x:
                        t = changes._x___x__x______xxx_____x ? _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.DeletedCallBackCalendarEvent : _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ModifiedCalendarEvent;
                        // For a recurring instance the parent is loaded through RecurringEventId;
                        // otherwise the entry is its own parent. Changes go to the parent and,
                        // when it has recurrence, to the ids ___xx___x_____xxxxxx_x__ returns for
                        // it.
                        var parent = sourceentry.IsRecurringInstance ? context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<_x___xx_x_xx_xx_x____x_x>(sourceentry.RecurringEventId.Value) : sourceentry;
                        __x____xx__xx__xxxxxx_(context, parent.Id, changes);
                        if (parent.HasRecurrence)
                            __x____xx__xx__xxxxxx_(context, ___xx___x_____xxxxxx_x__(context.__x_xx_x__xxxxxx_xxx_xx, parent.Id).Item, changes);
                        break;
                    case _xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.____xxxxx__xx_xxxx_x__xx:
                        t = changes._x___x__x______xxx_____x ? 
                            _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.DeletedCalendarEvent :
                            _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ModifiedCalendarEvent;
                        // Without recurrence this scope acts like a single-entry change.
                        if (!sourceentry.HasRecurrence)
                        {
                            __x____xx__xx__xxxxxx_(context, sourceentry.Id, changes);
                        }
                        else
                        {
                            //this and all following events.
                            var parentevent = sourceentry;
                            // This branch needs RecurringEventId to have a value, because .Value
                            // is read. The root's parsed RecurrenceData drives the split.
                            var rootParent = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<_x___xx_x_xx_xx_x____x_x>(parentevent.RecurringEventId.Value);
                            var recdata = _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.____x_x_xx____xx_x_xx_x_._x__x_x_x__xx___xxxx___x(rootParent.RecurrenceData);
                            // A zero ____xx____xxx__xx__xxx_ throws with rootParent's id; the
                            // catch below turns this into an error result.
                            if(recdata.____xx____xxx__xx__xxx_ == 0)
                            {
                                throw new Exception (___x_xx_x___x_x___xx_xx_("£\u0086\u0080Ò\u0088$f}}IAW\u0015Z,&=7(\u000F\u0003\u0013[ëçããÿËÏÖÉá®\u00A0¤ý\u0081\u009D\u0097\u0097u(56", "") + rootParent.Id.ToString());
                            }
                            var untildate = parentevent._x_______x_x_x_x__xx__x_(rootParent);
                            // The cutoff is the last second of the day before the entry starts, in
                            // local time, converted to UTC. For example, a start on day D at 09:00
                            // gives D-1 at 23:59:59 local.
                            var recurenceenddate = parentevent.StartDateTime - TimeSpan.FromDays(1);
                            var currenteventenddate = new DateTime(recurenceenddate.Year, recurenceenddate.Month, recurenceenddate.Day, 23, 59, 59, DateTimeKind.Local).ToUniversalTime();
                            // If the cutoff falls before the series start, or untildate is below
                            // 1, the root gets the static preset change set instead of a shortened
                            // rule.
                            if (currenteventenddate < rootParent.StartDateTime || untildate < 1)
                            {
                                __x____xx__xx__xxxxxx_(context, rootParent.Id, _xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch._xx_x_xx_xx_____x___x___);
                            }
                            else
                            {
                                // In the __x______xx_x_xxx___x___ mode only _____xxx_x__xxxxx_x___
                                // is set to untildate. In any other mode, the mode switches to
                                // __x___xxx_xx_x____x____x and the end field takes the cutoff.
                                if(recdata.____xx_xxx_xxxx_x_x__x_x == _xxx_x_x_xxx_xxxxxxxx_x_.___x__xx_x_x___x_x_x___x.__x______xx_x_xxx___x___)
                                {
                                    recdata._____xxx_x__xxxxx_x___ = untildate;
                                }
                                else
                                {
                                    recdata.____xx_xxx_xxxx_x_x__x_x = _xxx_x_x_xxx_xxxxxxxx_x_.___x__xx_x_x___x_x_x___x.__x___xxx_xx_x____x____x;
                                    recdata.__xxx__xxxx__xxxx_xx_x = currenteventenddate;
                                }
                                var subclone = new _xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch();
                                subclone.____x_xxxx__xx__x__xx_x(_xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.RecurrenceData, recdata._x____x__xx_x___xx_____());
                                //modify the recurring event to end on that new date time.
                                __x____xx__xx__xxxxxx_(context, rootParent.Id, subclone);
                            }
                            // siblings are read after the root's rule has been changed above.
                            var siblings = ___xx___x_____xxxxxx_x__(context.__x_xx_x__xxxxxx_xxx_xx, rootParent.Id).Item;
                            // When the flag is set, the sibling-list overload receives the change
                            // set and the cutoff, and no new series is built.
                            if (changes._x___x__x______xxx_____x)
                            {
                                __x____xx__xx__xxxxxx_(context, siblings, changes, currenteventenddate);
                            }
                            else
                            {
                                // A stored entry is swapped for a value built from rootParent at
                                // its OriginalStartDateTime in local time, so
                                // OriginalStartDateTime must have a value here.
                                if (!parentevent.IsVirtual)
                                    parentevent = _x___xx_x_xx_xx_x____x_x.__x___xxxxx_xxx_________(rootParent, parentevent.OriginalStartDateTime.Value.ToLocalTime());

                                // addentry is a copy under a new Guid that heads the new series.
                                // It receives the requested changes and a RecurrenceData rewritten
                                // with untildate before it is passed to _xx__x_xxxx____x__x_x___.
                                var addentry = _x___xx_x_xx_xx_x____x_x.__x_x_xxxxxxx__x___x_xx_(parentevent, Guid.NewGuid());
                                changes._x_xx_xxxxxxx____xxx_x_(addentry);

                                var subclone = _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.____x_x_xx____xx_x_xx_x_._x__x_x_x__xx___xxxx___x(addentry.RecurrenceData);
                                subclone.__x_x_xxx___x_____xx_xxx(untildate);

                                var rec =  subclone._x____x__xx_x___xx_____();
                                addentry.RecurrenceData = rec;
                                _xx__x_xxxx____x__x_x___(context, addentry);
                                
                                // With __x__xxxxxx____xxx_x__ set, siblings after the cutoff get
                                // the preset change set; otherwise each of them is rebuilt below.
                                if (changes.__x__xxxxxx____xxx_x__)
                                {
                                    __x____xx__xx__xxxxxx_(context, siblings, _xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch._xx_x_xx_xx_____x___x___, currenteventenddate);
                                }
                                else
                                {
                                    foreach (var sibling in siblings)
                                    {
                                        _x___xx_x_xx_xx_x____x_x siblingentry = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<_x___xx_x_xx_xx_x____x_x>(sibling);
                                        // Only siblings starting after the cutoff are handled.
                                        // Each is copied via _x_________xx_xxxx___x__ with
                                        // addentry, given the changes and the rule rec, and saved.
                                        // The old sibling then gets the preset change set.
                                        if (siblingentry.StartDateTime > currenteventenddate)
                                        {
                                            _x___xx_x_xx_xx_x____x_x nsibling = _x___xx_x_xx_xx_x____x_x._x_________xx_xxxx___x__(siblingentry, addentry);
                                            changes._x_xx_xxxxxxx____xxx_x_(nsibling);
                                            nsibling.RecurrenceData = rec;
                                            _xx__x_xxxx____x__x_x___(context, nsibling);
                                            __x____xx__xx__xxxxxx_(context, siblingentry.Id, _xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch._xx_x_xx_xx_____x___x___);
                                        }
                                    }
                                }
                            }

                        }

                        break;
                }
                // Runs for every scope with the kind chosen above and the Summary of the possibly
                // instance-built entry.
                ___xxxxx_xxx___x__xxx(context, sourceentry, t, sourceentry.Summary);

                // The follow-up depends on SourceType; a SourceId of any other type gets neither
                // call.
                if (sourceentry.SourceId.HasValue && sourceentry.SourceType == _x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__._xx_xxxx_xx_xxxxxxxxx__x)
                {
                    _xxx__xxxx_xxxx__xxx(context, sourceentry.SourceId.Value, true);
                    context.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new Guid[] { sourceentry.SourceId.Value });
                }
                else if (sourceentry.SourceId.HasValue && sourceentry.SourceType == _x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.__x_xxxx_xx___x_x_xx____)
                {
                    context.____xxxx__x__x____x_x_x._xx_xxx___xx_x____x(new Guid[] { sourceentry.SourceId.Value });
                }
                return ServiceResults.__xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
            }
            catch (Exception ex)
            {
                // The failure is logged with code 7717, and control falls through to an error
                // result with a null message list, so the exception text is not returned.
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(ex.Message, Array.Empty<object>()), 7717);
            }
            return ServiceResults.ServiceResultBase<ServiceResults.__xx____x__xxxx_xx_xxxx>.CreateError((List<string>)null);
        }

        /// <summary>
        /// Loads the record with a service built from this context, and the using block disposes
        /// that service. A null record skips the access check and is wrapped into a result as it
        /// is.
        /// </summary>
        public ServiceResults._xx_xx_______xx___xx_x__ _xxx__xx__x_x__xx_x_ (__x_x___x_xx__xxx__x_ context, Guid assetId)
        {
            if (!context._x__x_x_x___x_x_xx_xx_xx)
                return ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>._xxx_x_xx_xx_x_xx_x___x();
            using (var calendarservice = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(context))
            {
                try
                {
                    var recordtodelete = calendarservice._xx___xx_x______xxxx_x<_x___x___x_xxxx__xxxx__>(assetId);
                    //check access rights.. if the record doesnt belong to this person, return unauthorized.
                    if (recordtodelete != null && !_x____xxx__xx__x_xxxxxx_(context, recordtodelete.SourceId, recordtodelete.SourceType))
                        return ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>._xxx_x_xx_xx_x_xx_x___x();
                    return ServiceResults._xx_xx_______xx___xx_x__.____x_x__x_x_xx_x__x__xx(recordtodelete);
                }
                catch (Exception ex)
                {
                    __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("Ã\u008F»", "m\u00ADÝ¿YR"), new object[] { ex }), 7778);
                    // With a debugger attached, the exception is rethrown after being logged with
                    // code 7778. Otherwise its message goes into the error result.
                    if (System.Diagnostics.Debugger.IsAttached)
                        throw;
                    return ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>.CreateError(new string[] { ex.Message });
                }
            }
        }

        /// <summary>
        /// A missing note is only logged with code 7800. It still ends in the same empty-list
        /// result as a successful removal, so the return value does not tell the two apart.
        /// </summary>
        public ServiceResults._xx_xx_______xx___xx_x__ ___xxx_xx_x_xx__x___x_xx(___x_____x_xxxx__xxxxxxx context, Guid noteId)
        {
            if (!context.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
                return ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>._xxx_x_xx_xx_x_xx_x___x();
            try
            {
                _x___x___x_xxxx__xxxx__ notetodelete = context._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<_x___x___x_xxxx__xxxx__>(noteId);
                if(notetodelete == null)
                {
                    __xx_x_xxx_xxx___xx_x__x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(___x_xx_x___x_x___xx_xx_("Vp\u0006L@O#*8:;\u000B\u0018S\u0008äëàäù\u0084ÍÝÌ®£î¢´\u008A\u0086\u0094ØaszpqS^XVXf9;{\u0010\u000C\u001D\u0018\u0008à¬ýõÕÍÜ\u0096Ü·¸·\u00ADÀ", ""), $"{noteId}", ___x_xx_x___x_x___xx_xx_("\u0006\u000F\u007FZ*$ 0\u000E\0@U8ææôìú\u0086ÙÜÒ±é¶¾²\u0080Ì\u009E\u009Bl|q{r\\\u000CGUa;;9-D\u001F\u001A\u0010ó§ãðïÐËÖÝ\u0091", "")), Array.Empty<object>()), 7800);
                }
                else
                {
                    // The list is built from the loaded note and passed to the repository's
                    // _xx_xxxxx____xx__x__x__ before the note itself goes to
                    // ____xxxxxx_x_xxx____xxx.
                    var list = _xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_xx___xxxxx_xxx._x_x____xx_x_x___x_xx_(notetodelete);
                    
                    context._xxx__xx_x_x_x___x._xx_xxxxx____xx__x__x__<_xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_xx___xxxxx_xxx>(list);

                    var del = noteId;
                    _x__x___x____x____xx_x_x._xxxx_x_xxx____xxxxx___(context.__x_xx_x__xxxxxx_xxx_xx,notetodelete,del);
                    context._xxx__xx_x_x_x___x.____xxxxxx_x_xxx____xxx<_x___x___x_xxxx__xxxx__>(notetodelete);//delete the noteasset
                    // The name comes from the note object still held in memory after the delete
                    // call.
                    ___xxxxx_xxx___x__xxx(context,notetodelete, _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.DeletedNoteAsset, notetodelete.Name);

                }                
            }
            catch (Exception ex)
            {
                __xx_x_xxx_xxx___xx_x__x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(ex.Message, Array.Empty<object>()), 7812);
                // Unlike the missing-note case, an exception returns an error carrying its
                // message, after being logged with code 7812.
                return ServiceResults.ServiceResultBase<ServiceResults._xx_xx_______xx___xx_x__>.CreateError(new List<string>() { ex.Message});
            }
          return ServiceResults._xx_xx_______xx___xx_x__.____x_x__x_x_xx_x__x__xx(new List<_x___x___x_xxxx__xxxx__>() { }) ;
        }
    }
}
