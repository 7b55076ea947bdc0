/*
 * Describes the scope of a sync as serialized data: a brain id, common sync point ids and window
 * timestamps. AllCommonSyncPointIds merges the single id and the additional ids for reading, and
 * is not serialized itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelreLio.DataExchange.Sync
{
	[DataContract]
	public class ScopingRestriction
	{
		[DataMember(Name="BrainId")]
		public Guid BrainId
		{
			get;
			set;
		}

		[DataMember(Name="CommonSyncPointId")]
		public Guid? CommonSyncPointId
		{
			get;
			set;
		}

		public IEnumerable<Guid> AllCommonSyncPointIds
		{
			get
			{
				// Lazily yields the optional id first, then the list in order, without removing
				// duplicates. For example, id A with list [B, A] yields A, B, A. The list must be
				// non-null when enumerated.
				if (this.CommonSyncPointId.HasValue)
				{
					yield return this.CommonSyncPointId.Value;
				}
				foreach (Guid current in this.AdditionalCommonSyncPointIds)
				{
					yield return current;
				}
			}
		}

		[DataMember(Name="AdditionalCommonSyncPointIds")]
		public List<Guid> AdditionalCommonSyncPointIds
		{
			get;
			set;
		} = new List<Guid>();

		[DataMember(Name="WindowCloseDateTime")]
		public DateTime WindowCloseDateTime
		{
			get;
			set;
		}

		[DataMember(Name="WindowOpenDateTime")]
		public DateTime WindowOpenDateTime
		{
			get;
			set;
		}

		[DataMember(Name="NewSyncPointDateTime")]
		public DateTime NewSyncPointDateTime
		{
			get;
			set;
		}
	}
}
