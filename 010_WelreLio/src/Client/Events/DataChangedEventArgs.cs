/*
 * Carries one data change to event handlers as read-only values fixed at construction: source and
 * target ids, data type, version, operation, count and a record.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Entities;

namespace WelreLio.Client.Events
{
    public class DataChangedEventArgs : EventArgs
    {
        public Guid SourceId { get; }
        public Guid TargetId { get; }
        public DataType DataType { get; }
        public int Version { get; }
        public OperationType OperationType { get; }
        public int Count { get; }
        public EntityRecord Record { get; }


        /// <summary>
        /// Stores each argument as given with no checks, so a null record or any version or count
        /// passes through unchanged.
        /// </summary>
        public DataChangedEventArgs(Guid sourceId, Guid targetId, DataType dataType, int version, OperationType operationType, int count, EntityRecord record)
        {
            SourceId = sourceId;
            TargetId = targetId;
            DataType = dataType;
            Version = version;
            OperationType = operationType;
            Count = count;
            Record = record;

        }
    }
}
