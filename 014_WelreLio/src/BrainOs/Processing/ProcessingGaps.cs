// Gap: the base of the brain's table entities (FieldDefinitionEntity, FieldInstanceEntity: "the shared base setup"
// handles the common columns and Guid storage, and does not know their other Guid columns), an accessor's access type
// (BrainProcessAccessor.AccessType) and the tracked-field mark, declared nowhere; only what WelreLioProcess calls.
// Gap: the process (the calendar event of these entities) that ProcessSearch fills and copies field by field, by the
// name of each ProcessField, and the default status its criteria start with; declared nowhere. ProcessField names the
// fields as the built WelreLio.Core.Enums.CalendarEventField does (LocalStartDateTime ... SourceType); the fields'
// types and the default status (Confirmed) are those of the built WelreLio.Core.Entities.CalendarEvent.
global using ProcessField = WelreLio.Core.Enums.CalendarEventField;

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.BrainOs.Processing
{
    public enum BrainProcessAccessType
    {
    }

    public static class BrainProcess
    {
        public const WelreLio.Core.CalendarEventStatus DefaultStatus = WelreLio.Core.CalendarEventStatus.Confirmed;
    }

    public class BrainProcessEntity : BrainDatabaseEntity
    {
        public enum ProcessSourceType
        {
            None,
        }

        public WelreLio.Core.CalendarEventStatus Status { get; set; } = BrainProcess.DefaultStatus;

        public Guid? SourceId { get; set; }

        public ProcessSourceType SourceType { get; set; }

        public DateTime? ReminderDismissDateTime { get; set; }

        public DateTime LocalStartDateTime { get; set; }

        public DateTime LocalEndDateTime { get; set; }

        public TimeSpan LocalStartTime { get; set; }

        public TimeSpan LocalEndTime { get; set; }

        public string RecurrenceData { get; set; }
    }

    public abstract class BrainDatabaseEntity : BrainEntityBase
    {
        /// <summary>The common column is the Id; with string Guids on it is stored as its text form.</summary>
        public static EntityTypeBuilder<T> Configure<T>(bool useStringGuids, EntityTypeBuilder<T> entity) where T : BrainDatabaseEntity
        {
            if (useStringGuids)
            {
                entity.Property(item => item.Id).HasConversion<string>();
            }
            return entity;
        }
    }
}

namespace WelreLio.BrainOs.Attributes
{
    /// <summary>Marks an entity's column whose changes are tracked.</summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class TrackedFieldAttribute : System.Attribute
    {
    }
}
