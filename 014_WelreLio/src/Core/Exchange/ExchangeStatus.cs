/*
 * Describes one exchange for a brain: the open and close times of the sync window, the time for a
 * new sync point, and the sync points both sides share, split into one optional primary id and a
 * list of additional ids.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace WelreLio.Core.Exchange;

[DataContract]
public class ExchangeStatus
{
	[DataMember(Name = "BrainId")]
	public Guid BrainId { get; set; }

	[DataMember(Name = "CommonSyncPointId")]
	public Guid? CommonSyncPointId { get; set; }

	[DataMember(Name = "WindowCloseDateTime")]
	public DateTime WindowCloseDateTime { get; set; }

	[DataMember(Name = "WindowOpenDateTime")]
	public DateTime WindowOpenDateTime { get; set; }

	[DataMember(Name = "NewSyncPointDateTime")]
	public DateTime NewSyncPointDateTime { get; set; }

	/// <summary>
	/// Yields CommonSyncPointId first when it has a value, then each additional id in list order.
	/// Duplicates are not removed, and with no primary id and an empty list the sequence is empty.
	/// </summary>
	public IEnumerable<Guid> AllCommonSyncPointIds
	{
		get
		{
			if (CommonSyncPointId.HasValue)
			{
				yield return CommonSyncPointId.Value;
			}
			foreach (Guid additionalCommonSyncPointId in AdditionalCommonSyncPointIds)
			{
				yield return additionalCommonSyncPointId;
			}
		}
	}

	[DataMember(Name = "AdditionalCommonSyncPointIds")]
	public List<Guid> AdditionalCommonSyncPointIds { get; set; } = new List<Guid>();
}
