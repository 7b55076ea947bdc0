/*
 * An immutable record, visible only within its assembly, that pairs a sync point id with a start
 * time and an end time that may be null.
 */
using System;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_
{
    internal sealed class SyncPointRecord
    {
        public Guid Id { get; }

        public DateTime StartDateTime { get; }

        public DateTime? EndDateTime { get; }

        public SyncPointRecord(Guid id, DateTime startDateTime, DateTime? endDateTime)
        {
            Id = id;
            StartDateTime = startDateTime;
            EndDateTime = endDateTime;
        }
    }
}
