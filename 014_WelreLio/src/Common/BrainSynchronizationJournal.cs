/*
 * Serializable journal of a brain's sync window, with open, close and new-sync-point times and the
 * sync point Ids shared with the other side. AllCommonSyncPointIds joins the optional main Id and
 * the additional list into one sequence. SyncPointInfo is an immutable pairing of a sync point Id
 * with its entry time and an optional exchange output time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;


namespace WelreLio.Common
{
    [DataContract]
    public class BrainSynchronizationJournal
    {
        [DataMember(Name = "BrainId")]
        public Guid BrainId { get; set; }


        [DataMember(Name = "CommonSyncPointId")]
        public Guid? CommonSyncPointId { get; set; }


        [DataMember(Name = "AdditionalCommonSyncPointIds")]
        public List<Guid> AdditionalCommonSyncPointIds { get; set; } = new List<Guid>();


        [DataMember(Name = "WindowCloseDateTime")]
        public DateTime WindowCloseDateTime { get; set; }


        [DataMember(Name = "WindowOpenDateTime")]
        public DateTime WindowOpenDateTime { get; set; }


        [DataMember(Name = "NewSyncPointDateTime")]
        public DateTime NewSyncPointDateTime { get; set; }


        /// <summary>
        /// Yields the main Id first, if set, then the extras in list order, without removing
        /// duplicates. Example: main Id null and extras [A, B] yield A, B. As an iterator it reads
        /// both properties only when enumerated, so changes made before enumeration are seen.
        /// </summary>
        public IEnumerable<Guid> AllCommonSyncPointIds
        {
            get
            {
                if (CommonSyncPointId.HasValue)
                {
                    yield return CommonSyncPointId.Value;
                }


                foreach (var additionalId in AdditionalCommonSyncPointIds)
                {
                    yield return additionalId;
                }
            }
        }
    }


    internal sealed class SyncPointInfo
    {
        public Guid Id { get; }

        public DateTime SyncEntryDateTime { get; }

        /// <summary>
        /// Null when no exchange output time is known for this sync point.
        /// </summary>
        public DateTime? ExchangeOutputDateTime { get; }


        public SyncPointInfo(Guid id, DateTime syncEntryDateTime, DateTime? exchangeOutputDateTime)
        {
            Id = id;
            SyncEntryDateTime = syncEntryDateTime;
            ExchangeOutputDateTime = exchangeOutputDateTime;
        }
    }
}
