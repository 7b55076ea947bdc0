/*
 * Answers read-only queries over stored thoughts, attachments and calendar events, each returning
 * ids in a HashSet, a List or an unexecuted query. Most queries start from _xx___xxx_x_xxx_x_xx_xx
 * for the entity type. One thought lookup instead runs raw SQL through the context's set. The
 * attachment search turns a filter value into a set of attachment types and length limits, then
 * narrows the attachments step by step and returns the ids of their sources. The calendar queries
 * split events into single events, masters carrying recurrence data and occurrences linked by
 * RecurringEventId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.CoreStorage;
public sealed partial class ______x___xx_xxx_xxxx : IDisposable
{
    /// <summary>
    /// Keeps thoughts of Normal kind that are not forgotten and have no TypeId, and returns their
    /// ids.
    /// </summary>
    public HashSet<Guid> ___xx_x__x_xx_xxxx__x_() {
        return new(_xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(thought => thought.Kind == __x_xx_____x___xx_x____x.Normal
            && thought.ForgottenDateTime == null
            && thought.TypeId == null).Select(thought => thought.Id));
    }

    /// <summary>
    /// Normal-kind thoughts count as forgotten when ForgottenDateTime has any value.
    /// </summary>
    public HashSet<Guid> _x____xx__xxx_xxx___xx_x() {
        return new (_xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(thought => thought.Kind == __x_xx_____x___xx_x____x.Normal
            && thought.ForgottenDateTime != null).Select(thought => thought.Id));
    }

    /// <summary>
    /// Each thought name is lowered before lookup, and the set uses default string equality, so a
    /// name from the SQL result matches only if it is already lower case.
    /// </summary>
    public HashSet<Guid> _xxx_xx_x_x______x___x_x() {
        var names = GetNamesFromSql();

        return new(_xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(thought => names.Contains(thought.Name.ToLower()))
            .Select(thought => thought.Id));
    }

    private HashSet<string> GetNamesFromSql() {
        // The SQL text is the result of one helper call, then the value of
        // _xx__xxx_x___xx____x_xx_, then a second helper call, joined as plain strings.
        var sql = __x_x_x_x_x_xxx_____x___("\u0001\u001C,\"-!\\ÏÅÆÝÍ\u008EãÕÖ§àð¶\u00ADÅ¢\u0092\u0097g)VEQh\u000CgR.=(>)\u0017K%1ÅÕËµÞÑËØÖö¢íéûÅ", "4Qp\\ë\u001D]c ")
            + $"{_xx__xxx_x___xx____x_xx_}" + __x_x_x_x_x_xxx_____x___("ëó\u009D³§º¦ÝGU3Vn\u007Fjd\u0015\n*?<IG&4*ÊÄÖ¸Üéøúïêãù÷àÅÝ", "");
        // FromSqlRaw runs the text against the context's set, and only Name is kept; duplicate
        // names collapse in the HashSet.
        return new(___xx___x__xxxx___xxx_xx.Set<___xxxxx_x_xx___xx__xx_>().FromSqlRaw(sql).Select(thought => thought.Name).ToList());
    }

    /// <summary>
    /// Each filter picks attachment types and may change the length rules; -1 switches a limit off.
    /// A filter that matches no branch leaves attachmentTypes empty, so the result is an empty set.
    /// </summary>
    public HashSet<Guid> _x__xx__x__x_x__xxxx_x_x(___x_x_x_xxx_xx_xx_xx_x_ filter, string searchText, int minimumDataLength) {
        var search = searchText.Trim().ToLower();
        var excludeMatchingLocation = false;
        var excludeOtherLocations = false;
        var dataLengthLimit = minimumDataLength;
        HashSet<__x_xx_xxxx___x_x_____x_> attachmentTypes = new();
        var minimumLocationLength = -1;

        if (filter == ___x_x_x_xxx_xx_xx_xx_x_.__x_xx__xxxxxx__x_xx__x_)
        {
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx);
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_._____xx_xx__x____x___x_);

            excludeMatchingLocation = true;
        }
        else if (filter == ___x_x_x_xxx_xx_xx_xx_x_._x_______x__xxx_x__xx)
        {
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x);
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx);

            dataLengthLimit = -1;
        }
        else if (filter == ___x_x_x_xxx_xx_xx_xx_x_._x______xx____x_x_x_x_)
        {
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x);

            dataLengthLimit = -1;
        }
        else if (filter == ___x_x_x_xxx_xx_xx_xx_x_.___xxx______xx___xx_____)
        {
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx);
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx);

            // Here a zero length still gets through as 1. For example, minimumDataLength 0 gives a
            // limit of 1, so attachments with DataLength 0 are dropped.
            dataLengthLimit = Math.Max(1, dataLengthLimit);
            excludeOtherLocations = true;
        }
        else if (filter == ___x_x_x_xxx_xx_xx_xx_x_._x___x_xx_xx_x_xxx_____)
        {
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_._____xx_xx__x____x___x_);

            dataLengthLimit = -1;
        }
        else if (filter == ___x_x_x_xxx_xx_xx_xx_x_._x_x_xxx_x_x__xxx_xx)
        {
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx);

            dataLengthLimit = -1;
        }
        else if (filter == ___x_x_x_xxx_xx_xx_xx_x_._xxx__xx_x_xx____xx_x__)
        {
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx);
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_._____xx_xx__x____x___x_);
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_.__xxxx__xx__xxxx__xx);
            attachmentTypes.Add(__x_xx_xxxx___x_x_____x_._x_xx_xx__x____x___xxx);

            // Location must be longer than 150 characters, so 151 is the shortest that passes. The
            // data length check is off here.
            minimumLocationLength = 150;
            dataLengthLimit = -1;
        }

        // Only attachments of the chosen types whose SourceType has this one value are considered.
        IEnumerable<_x___x___x_xxxx__xxxx__> attachments = _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>()
            .Where(attachment => attachmentTypes.Contains(attachment.Type) 
                && attachment.SourceType == _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_xxxx_xx_xxxxxxxxx__x);

        var markdownLocation = __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxx__x_xxxxx_x_____xx(__xxx_____xxx_xxx_x_x___.MarkdownText);

        // Either drops every attachment at markdownLocation (ignoring case), or drops only
        // ___xx_xxxxx_x________xxx attachments elsewhere, so _x__x_x_xxx____x_x___xxx attachments
        // survive at any location.
        if (excludeMatchingLocation)
            attachments = attachments.Except(attachments.Where(attachment => attachment.Location.Equals(markdownLocation, StringComparison.OrdinalIgnoreCase)));
        else if (excludeOtherLocations)
            attachments = attachments.Except(attachments.Where(attachment => !attachment.Location.Equals(markdownLocation, StringComparison.OrdinalIgnoreCase)
                && attachment.Type == __x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx));

        // search is trimmed and lowered first, so whitespace-only text skips this filter. A hit in
        // either Name or Location is enough.
        if (!string.IsNullOrEmpty(search)) {
            attachments = attachments.Where(attachment => attachment.Name.ToLower().Contains(search)
                || attachment.Location.ToLower().Contains(search));
        }

        // A location length rule takes precedence: when it is set, the data length limit is not
        // applied at all.
        if (minimumLocationLength != -1)
        {
            attachments = attachments.Where(attachment => attachment.Location.Length > minimumLocationLength);
        }
        else if (dataLengthLimit != -1)
        {
            attachments = attachments.Where(attachment => attachment.DataLength >= dataLengthLimit);
        }

        // Several attachments with one source yield a single id.
        return new(attachments.Select(attachment => attachment.SourceId));
    }

    public List<_x___xx_x_xx_xx_x____x_x> _x___xx_x_xxxx_xxxx____x(DateTime rangeStart, DateTime rangeEnd)
    {
        // The overlap test is inclusive, so an event ending exactly at rangeStart is returned.
        // Events with the excluded status stay only as occurrences. Masters with recurrence data
        // are left out, and only an empty string counts as no recurrence data.
        return _xx___xxx_x_xxx_x_xx_xx<_x___xx_x_xx_xx_x____x_x>().Where(calendarEvent => calendarEvent.StartDateTime <= rangeEnd && calendarEvent.EndDateTime >= rangeStart 
            && (calendarEvent.Status != _x__x_xx___xx__x_xx_x__.___xxxx___x__x___xxxx_x_ || calendarEvent.RecurringEventId != null)
            && (calendarEvent.RecurringEventId != null || calendarEvent.RecurrenceData == "")).ToList();
    }

    public List<_x___xx_x_xx_xx_x____x_x> _xx___xxxx__xx_xx__xxx__(IEnumerable<Guid> eventIds)
    {
        // Duplicate ids in eventIds are harmless once placed in the set.
        var idSet = eventIds.ToHashSet();

        return _xx___xxx_x_xxx_x_xx_xx<_x___xx_x_xx_xx_x____x_x>().Where(calendarEvent => idSet.Contains(calendarEvent.Id) 
            && calendarEvent.Status != _x__x_xx___xx__x_xx_x__.___xxxx___x__x___xxxx_x_).ToList();
    }

    public List<_x___xx_x_xx_xx_x____x_x> _xx__xxxxx__x_x_x_____()
    {
        // Returns masters: non-empty recurrence data, no RecurringEventId and not of the excluded
        // status.
        return _xx___xxx_x_xxx_x_xx_xx<_x___xx_x_xx_xx_x____x_x>().Where(calendarEvent => calendarEvent.RecurrenceData != ""
            && calendarEvent.RecurringEventId == null && calendarEvent.Status != _x__x_xx___xx__x_xx_x__.___xxxx___x__x___xxxx_x_).ToList();
    }

    public List<Guid> _x_x___xxxxx__xxx____x_(Guid recurringEventId) {
        // Returns occurrence ids of every status, the excluded one included.
        return _xx___xxx_x_xxx_x_xx_xx<_x___xx_x_xx_xx_x____x_x>().Where(calendarEvent => calendarEvent.RecurringEventId == recurringEventId).Select(calendarEvent => calendarEvent.Id).ToList();
    }

    public IQueryable<_x___xx_x_xx_xx_x____x_x> ___x_xxxx___xxxx_xxx__x_(Guid sourceId, bool onlyMasterEvents)
    {
        // The query is returned unexecuted, so callers can add filters before it runs.
        var events = _xx___xxx_x_xxx_x_xx_xx<_x___xx_x_xx_xx_x____x_x>().Where(calendarEvent => calendarEvent.SourceId == sourceId);

        if (onlyMasterEvents)
        {
            // Keeps masters and single events only, dropping occurrences and the excluded status.
            events = events.Where(calendarEvent => calendarEvent.Status != _x__x_xx___xx__x_xx_x__.___xxxx___x__x___xxxx_x_ 
                && calendarEvent.RecurringEventId == null);
        }

        return events;
    }
}
