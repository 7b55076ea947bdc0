/*
 * Defines a calendar event entity that Entity Framework Core stores and data contracts serialize,
 * plus the factories that build new events, edited copies and generated instances of a recurring
 * event. Start and end are kept in StartDateTime and EndDateTime; the Local* properties convert
 * them on read and write, with all-day events stored as dates whose Kind is only relabelled.
 * Generated instances get an Id derived from the parent's Id and their start, so expanding the
 * same parent again yields the same Ids. GetNumberOfInstancesSince_Including relies on that to
 * find an instance's position and caches it in intervalNumber.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Runtime.Serialization;
using WelreLio.BusinessLogic.Enums;
using WelreLio.Core;
using WelreLio.Core.Entities.Calendar;
using ISearchableEntity = WelreLio.Core.Model.ISearchableEntity;

namespace WelreLio.Core.Entities
{
    [DataContract]
    [Table("CalendarEvents")]
    public class CalendarEvent : BrainEntityBase, ISearchableEntity
    {

        private static readonly ILogger Logger = PersistentLogger.CreateLogger(nameof(CalendarEvent));

        /// <summary>
        /// SourceId is stored as a string by OnModelCreating, while SourceType keeps these numeric
        /// values.
        /// </summary>
        public enum Source { Imported = -1, CopiedFromRecurrence = 2, CopiedFromInstance = 3 }

        /// <summary>
        /// Holds an instance's position in its series; it is set by the instance factory or filled
        /// lazily by GetNumberOfInstancesSince_Including.
        /// </summary>
        private int? intervalNumber;

        /// <summary>
        /// The base configuration runs first; the converters are only added when createSqlDatabase
        /// is true. DateTimeToTicksConverter stores the Ticks count, so DateTimeKind is not kept in
        /// the column.
        /// </summary>
        public static void OnModelCreating(bool createSqlDatabase, ModelBuilder witbModelBuilder)
        {
            var entity = witbModelBuilder.Entity<CalendarEvent>();
            BrainEntityBase.OnModelCreating(createSqlDatabase, entity);
            if (createSqlDatabase)
            {
                entity.Property(p => p.StartDateTime).HasConversion(new DateTimeToTicksConverter());
                entity.Property(p => p.EndDateTime).HasConversion(new DateTimeToTicksConverter());
                entity.Property(p => p.ExternalUpdateDateTime).HasConversion(new DateTimeToTicksConverter());
                entity.Property(p => p.SourceId).HasConversion<string>();
                entity.Property(p => p.ReminderDismissDateTime).HasConversion(new DateTimeToTicksConverter());
                entity.Property(p => p.RecurringEventId).HasConversion<string>();
                entity.Property(p => p.OriginalStartDateTime).HasConversion(new DateTimeToTicksConverter());
            }
        }

        public static CalendarEvent CreateNew(CalendarEvent parent, DateTime startLocalDateTime, int? intervalNumber)
        {
            var newChild = new CalendarEvent();
            // Must run before LocalStartDateTime is assigned, because that setter branches on the
            // copied IsAllDay value.
            CopyOfEventData(newChild, parent);

            newChild.BrainId = parent.BrainId;
            newChild.intervalNumber = intervalNumber;
            newChild.LocalStartDateTime = startLocalDateTime;
            // The child keeps the parent's duration: a parent from 09:00 to 10:30 gives a child
            // ending 1:30 after startLocalDateTime.
            newChild.LocalEndDateTime = startLocalDateTime + (parent.EndDateTime - parent.StartDateTime);

            // The Id depends only on the parent's Id and the child's stored start, so each
            // expansion of one occurrence produces the same Id.
            newChild.Id = parent.Id.CreateDeterministicGuid(newChild.StartDateTime.ToString(D(@":ÃʝÁ¢ÄæÝÂòúëí", "Y/\u0087Ó@")));
            newChild.OriginalStartDateTime = newChild.StartDateTime;
            newChild.RecurringEventId = parent.Id;
            // IsVirtual is not mapped, so this flag exists only in memory.
            newChild.IsVirtual = true;
            // Needs OriginalStartDateTime, which is set two lines above.
            newChild.ExternalIdFrom(parent);

            var now = DateTime.UtcNow;
            newChild.CreationDateTime = now;
            newChild.ModificationDateTime = now;

            return newChild;
        }

        /// <summary>
        /// Sums the first four chars of k into one char (k shorter than four throws), then XORs
        /// each char of t with (x + i * 7) % 255, since % binds tighter than ^.
        /// </summary>
        private static string D(string t, string k) { char x = (char)(k[0] + k[1] + k[2] + k[3]); var c = t.ToCharArray(); for (int i = 0; i < c.Length; i++) { c[i] = (char)(c[i] ^ (x + i * 7) % 255); } return new string(c); }
        public static CalendarEvent CreateModifiedCopy(CalendarEvent modifer, CalendarEvent current)
        {
            // The modifier must carry OriginalStartDateTime; a null value throws
            // InvalidOperationException here.
            DateTime instanceDate = modifer.OriginalStartDateTime!.Value;
            // Takes the day from the modifier's original start and hour and minute from current's
            // stored StartDateTime, with seconds set to zero: a start at 14:35:20 gives 14:35:00
            // on that day.
            var instanceLocalStartDateTime = new DateTime(instanceDate.Year, instanceDate.Month, instanceDate.Day, current.StartDateTime.Hour, current.StartDateTime.Minute, 0);
            var id = current.Id.CreateDeterministicGuid(instanceLocalStartDateTime.ToString(D("//*Ý¼ÃËÂÚ\u0083\u0084Ò", "z\u009ByqHD¦ªxÉꮬ")));

            var newChild = CreateCopyFromParent(modifer, id);

            newChild.OriginalStartDateTime = instanceLocalStartDateTime;
            newChild.RecurringEventId = current.Id;
            newChild.ExternalIdFrom(current);
            // Status is copied here, unlike in CopyOfEventData, so a cancelled or tentative
            // modifier keeps its status.
            newChild.Status = modifer.Status;

            return newChild;
        }

        /// <summary>
        /// Summary stays null and Status keeps its Confirmed default; ExternalId is the Guid text
        /// with every occurrence of D's result removed.
        /// </summary>
        public static CalendarEvent CreateNew(Guid inId, Guid inBrainId)
        {
            var result = new CalendarEvent();

            var now = DateTime.UtcNow;
            result.Id = inId;
            result.BrainId = inBrainId;
            result.CreationDateTime = now;
            result.ModificationDateTime = now;
            result.ExternalId = inId.ToString().Replace(D("y", "I\u0081«Ýæ½ý("), "");
            result.Location = "";

            return result;
        }

        /// <summary>
        /// Start and end are set before the copy; if the source is all-day, the IsAllDay setter
        /// then rewrites them to their date parts.
        /// </summary>
        public static CalendarEvent CreateCopyFromParent(CalendarEvent source, Guid inGuidHash)
        {
            var res = CreateNew(inGuidHash, source.BrainId);

            res.StartDateTime = source.StartDateTime;
            res.EndDateTime = source.EndDateTime;

            CopyOfEventData(res, source);
            return res;
        }

        /// <summary>
        /// Copies content fields only; Id, BrainId, start, end, Status, ExternalId and
        /// OriginalStartDateTime are left to the caller.
        /// </summary>
        private static void CopyOfEventData(CalendarEvent to, CalendarEvent from)
        {
            to.Summary = from.Summary;
            to.Description = from.Description;
            to.IsAllDay = from.IsAllDay;
            to.ColorInt = from.ColorInt;
            to.Location = from.Location;
            to.SourceId = from.SourceId;
            to.SourceType = from.SourceType;
            to.RecurrenceData = from.RecurrenceData;
            to.ReminderMinutes = from.ReminderMinutes;
            to.ReminderDismissDateTime = from.ReminderDismissDateTime;
        }

        [SchemaProperty(p_IsMandotoryForSchemaFamily = true)]
        [Column("Summary")]
        [DataMember(Name = "Summary")]
        public string? Summary { get; set; }

        [Column("Description")]
        [DataMember(Name = "Description")]
        public string? Description { get; set; } = "";

        [Column("RecurrenceData")]
        [DataMember(Name = "RecurrenceData")]
        public string? RecurrenceData { get; set; } = "";

        [SchemaProperty]
        [Column("StartDateTime")]
        [DataMember(Name = "StartDateTime")]
        public DateTime StartDateTime { get; set; }

        [SchemaProperty]
        [Column("EndDateTime")]
        [DataMember(Name = "EndDateTime")]
        public DateTime EndDateTime { get; set; }

        [Column("ExternalId")]
        [DataMember(Name = "ExternalId")]
        public string? ExternalId { get; set; }

        [Column("ExternalUpdateDateTime")]
        [DataMember(Name = "ExternalUpdateDateTime")]
        public DateTime? ExternalUpdateDateTime { get; set; }

        [Column("Location")]
        [DataMember(Name = "Location")]
        public string? Location { get; set; }

        [SchemaProperty]
        [Column("SourceId")]
        [DataMember(Name = "SourceId")]
        public Guid? SourceId { get; set; }

        [Column("SourceType")]
        [DataMember(Name = "SourceType")]
        public Source SourceType { get; set; }

        bool allDay; 
        [Column("IsAllDay")]
        [DataMember(Name = "IsAllDay")]
        public bool IsAllDay
        {
            get => allDay;
            set
            {
                // Only a change of the flag does anything, and only switching it on touches the
                // stored times.
                if (allDay == value) return;
                allDay = value;
                if (allDay)
                {
                    // allDay is already true here, so the Local getters relabel the stored values
                    // instead of converting them, and the date comes from the stored value as is.
                    StartDateTime = LocalStartDateTime.Date;
                    EndDateTime = LocalEndDateTime.Date;
                    // If start and end fall on the same day, both become that midnight and one day
                    // is added, giving a one-day span.
                    if (EndDateTime <= StartDateTime) EndDateTime += TimeSpan.FromDays(1);
                }
            }
        }

        [Column("Color")]
        [DataMember(Name = "Color")]
        public int? ColorInt { get; set; }

        [Column("ReminderMinutes")]
        [DataMember(Name = "ReminderMinutes")]
        public int? ReminderMinutes { get; set; }

        [SchemaProperty]
        [Column("ReminderDismissDateTime")]
        [DataMember(Name = "ReminderDismissDateTime")]
        public DateTime? ReminderDismissDateTime { get; set; }

        [Column("RecurringEventId")]
        [DataMember(Name = "RecurringEventId")]
        public Guid? RecurringEventId { get; set; }

        [DataMember(Name = "Status")]
        public CalendarEventStatus Status { get; set; } = CalendarEventStatus.Confirmed;

        [Column("OriginalStartDateTime")]
        [DataMember(Name = "OriginalStartDateTime")]
        public DateTime? OriginalStartDateTime { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public SearchableEntityKind SearchableEntityType => SearchableEntityKind.CalendarEvent;

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public string NameForSearch => Summary!;

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public string NameForSearchSort => Summary!;

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public bool IsActive => Status == CalendarEventStatus.Confirmed || Status == CalendarEventStatus.Tentative;

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public bool HasRecurrence => !string.IsNullOrEmpty(RecurrenceData);

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public bool IsRecurringInstance => RecurringEventId.HasValue;

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public bool IsDismissed
        {
            get
            {
                if (!ReminderDismissDateTime.HasValue || !ReminderMinutes.HasValue) return false;
                // Both values are required. With a start of 10:00 and 15 minutes, the threshold is
                // 09:45: dismissing at 09:50 gives true, at 09:40 false.
                return ReminderDismissDateTime.Value >= StartDateTime - TimeSpan.FromMinutes(ReminderMinutes.Value);
            }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public bool IsVirtual { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public BrainColor? Color
        {
            // A null ColorInt maps to a null colour and back, so clearing the colour clears the
            // column.
            get => ColorInt.HasValue ? BrainColor.FromArgb(ColorInt.Value) : default(BrainColor?);
            set
            {
                if (value.HasValue)
                {
                    ColorInt = value.Value.ToArgb();
                }
                else
                {
                    ColorInt = default;
                }
            }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public DateTime LocalStartDateTime
        {
            // All-day values are stored without conversion; timed values are kept in UTC and
            // converted to local time on read.
            get => IsAllDay ? DateTime.SpecifyKind(StartDateTime, DateTimeKind.Local) : StartDateTime.ToLocalTime();
            set
            {
                // For all-day events the time of day is dropped; otherwise the value is converted
                // to UTC, and a value of Unspecified kind is treated as local.
                if (IsAllDay) StartDateTime = DateTime.SpecifyKind(value, DateTimeKind.Local).Date;
                else StartDateTime = value.ToUniversalTime();
            }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public DateTime LocalEndDateTime
        {
            get => IsAllDay ? DateTime.SpecifyKind(EndDateTime, DateTimeKind.Local) : EndDateTime.ToLocalTime();
            set
            {
                if (IsAllDay)
                {
                    EndDateTime = DateTime.SpecifyKind(value, DateTimeKind.Local).Date;
                    // An all-day end with a time of day rounds up to the next midnight, so 17:00
                    // becomes 00:00 of the following day; an exact midnight stays.
                    if (value.Date != value) EndDateTime += TimeSpan.FromDays(1);
                }
                else EndDateTime = value.ToUniversalTime();
            }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public TimeSpan LocalStartTime
        {
            [UmbraPreserve] get => new TimeSpan(LocalStartDateTime.Hour, LocalStartDateTime.Minute, 0);
            // Keeps the current local date and replaces hour and minute, dropping seconds; it
            // writes through LocalStartDateTime, so all-day events lose the time again.
            set => LocalStartDateTime = new DateTime(LocalStartDateTime.Year, LocalStartDateTime.Month, LocalStartDateTime.Day, value.Hours, value.Minutes, 0);
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [UmbraPreserve]
        public TimeSpan LocalEndTime
        {
            get => new TimeSpan(LocalEndDateTime.Hour, LocalEndDateTime.Minute, 0);
            set => LocalEndDateTime = new DateTime(LocalEndDateTime.Year, LocalEndDateTime.Month, LocalEndDateTime.Day, value.Hours, value.Minutes, 0);
        }

        /// <summary>
        /// Parses RecurrenceData, then lets the parsed object produce the occurrences of this event
        /// between the two local bounds.
        /// </summary>
        public IEnumerable<CalendarEvent> GetAllEventsInstancesInRange(DateTime rangeStartLocal, DateTime rangeEndLocal)
        {
            var icalObj = ProprietaryCalendarFormat.CalendarEventToICalObject(RecurrenceData);
            if (icalObj.HasMoreThanOneRRuleWeCannotHandle)
            {
                // Logs when more than one recurrence rule is present, then still returns the
                // expansion below.
                Logger.LogError(D("óÝª¦´¼ÿ\u0092\u0082Ô\u009Cfdtj~RH\u0014I'*%%,\u000C\u0002\u0014Zäþêøé×\u008BÔÖ²ç«£¹\u008D\u009EßØSsogh\u0019\n", "\u0095\u0086ÄÔÁä") + StartDateTime.ToShortDateString() + D("ÈÚP[E[[\u001F\u000C", "vá3hIW·ªm¨Å\u0091ø¿jè\u0080") + RecurrenceData + D("û", "W&èZ. K"));
            }

            return icalObj.AppendPeriodsWithinTimeRange(this, rangeStartLocal, rangeEndLocal);
        }

        public int GetNumberOfInstancesSince_Including(CalendarEvent calendarEvent)
        {
            // Events that are not instances count as 0; a cached position is returned without
            // expanding.
            if (!IsRecurringInstance) return 0;
            if (intervalNumber.HasValue) return intervalNumber.Value;

            // Expands the parent only over a window from this instance's original start, as long
            // as the parent's duration, and picks the generated instance with the same Id.
            DateTime originalStart = OriginalStartDateTime ?? StartDateTime;
            TimeSpan duration = calendarEvent.EndDateTime - calendarEvent.StartDateTime;

            foreach (var instance in calendarEvent.GetAllEventsInstancesInRange(originalStart, originalStart + duration))
            {
                if (Id != instance.Id) continue;
                // Caches the position found so later calls skip the expansion; if no Id matches, 0
                // is returned and nothing is cached.
                intervalNumber = instance.intervalNumber!.Value;
                return intervalNumber.Value;
            }
            return 0;
        }

        private void ExternalIdFrom(CalendarEvent current)
        {
            // All-day instances append the date only; timed ones append date and time, where T and
            // Z are copied literally, so 14:30:00 gives a suffix ending in T143000Z.
            if (current.IsAllDay)
            {
                ExternalId = current.ExternalId + D("å", "\t%ÄÇ¨\u000E½\u0097Û[")+ $"{OriginalStartDateTime:yyyyMMdd}";
            }
            else
            {
                ExternalId = current.ExternalId + D("ð", "}}¥\u000F§¡S\u0010iráN") + $"{OriginalStartDateTime:yyyyMMddTHHmmssZ}";
            }
        }
    }
}
