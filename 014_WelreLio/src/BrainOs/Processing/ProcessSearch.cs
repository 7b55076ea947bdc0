/*
 * Builds a set of process criteria by storing values on a private BrainProcessEntity and recording
 * which fields were set, then copies just those fields onto another entity through ApplyTo. Each
 * static member returns a new ready-made search, and the Has and Is properties inspect the
 * recorded field list. Field names must match BrainProcessEntity property names, because both
 * AddCriteria and ApplyTo look them up by reflection.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.BrainOs.Processing;

public class ProcessSearch
{
    // ----------------------------------------------------------------------
    public static ProcessSearch Default
    {
        get
        {
            var ps = new ProcessSearch();
            ps.AddCriteria(ProcessField.Status, 
                BrainProcess.DefaultStatus);
            return ps;
        }
    }

    public static ProcessSearch WithoutSource
    {
        get
        {
            var ps = new ProcessSearch();
            ps.AddCriteria(ProcessField.SourceId, null);
            ps.AddCriteria(ProcessField.SourceType,
                BrainProcessEntity.ProcessSourceType.None);
            return ps;
        }
    }

    public static ProcessSearch ReminderProcesses
    {
        get
        {
            var ps = new ProcessSearch();
            // DateTime.UtcNow is read each time this property is accessed, so each returned search
            // carries the time of that access.
            ps.AddCriteria(ProcessField.ReminderDismissDateTime, DateTime.UtcNow);
            return ps;
        }
    }

    public static ProcessSearch ProcessWithSource(Guid? sourceId,
        BrainProcessEntity.ProcessSourceType sourceType)
    {
        var ps = new ProcessSearch();
        ps.AddCriteria(ProcessField.SourceId, sourceId);
        ps.AddCriteria(ProcessField.SourceType, sourceType);
        return ps;
    }

    public static ProcessSearch BrainProcessToCalendar(DateTime startDate, DateTime endDate)
    {
        var ps = new ProcessSearch();
        ps.AddCriteria(ProcessField.LocalStartDateTime, startDate);
        ps.AddCriteria(ProcessField.LocalEndDateTime, endDate);
        return ps;
    }

    // ----------------------------------------------------------------------

    private readonly BrainProcessEntity _criteria =  
        new BrainProcessEntity();
    /// <summary>
    /// Holds the fields in the order they were added; because it is a list, adding the same field
    /// twice stores it twice.
    /// </summary>
    private readonly List<ProcessField> _fields =
        new List<ProcessField>();

    // ----------------------------------------------------------------------
    public bool IsEmpty => _fields.Count == 0;

    /// <summary>
    /// True only when Status was added with the default status value; other criteria may be present
    /// as well.
    /// </summary>
    public bool IsDefault =>
        _fields.Contains(ProcessField.Status) &&
        _criteria.Status == BrainProcess.DefaultStatus;

    public bool HasRecurrence => _fields.Contains(
        ProcessField.RecurrenceData);

    public bool HasDateRange => 
        _fields.Contains(ProcessField.LocalStartDateTime) ||
        _fields.Contains(ProcessField.LocalEndDateTime);

    public bool HasDateOrTime =>
        _fields.Contains(ProcessField.LocalStartDateTime) ||
        _fields.Contains(ProcessField.LocalEndDateTime) ||
        _fields.Contains(ProcessField.LocalStartTime) ||
        _fields.Contains(ProcessField.LocalEndTime);

    // ----------------------------------------------------------------------
    public void AddCriteria(ProcessField field, 
        object value)
    {
        _fields.Add(field);
        // The enum member's name selects the property. The null-forgiving operator means a name
        // with no matching property throws here, and a value of the wrong type makes SetValue
        // throw. Adding a field again overwrites its stored value.
        typeof(BrainProcessEntity).GetProperty(field.ToString())!
            .SetValue(_criteria, value);
    }

    public void ApplyTo(BrainProcessEntity target)
    {
        // Fields are copied in insertion order; a field listed twice copies the same last-stored
        // value twice.
        foreach (var f in _fields)
        {
            var fieldValue = typeof(BrainProcessEntity).GetProperty(f.ToString())!
                .GetValue(_criteria);
            typeof(BrainProcessEntity).GetProperty(f.ToString())!
                .SetValue(target, fieldValue);
        }
    }
}
