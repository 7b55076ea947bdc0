/*
 * Immutable record of a brain id, an item id and a force-request flag that defaults to false.
 */
using System;
namespace WelreLio.Core;

public class AesKeyRequiredInfo
{
	public Guid BrainId { get; }

	public Guid ItemId { get; }

	public bool ForceRequest { get; }

	public AesKeyRequiredInfo(Guid brainId, Guid itemId, bool forceRequest = false)
	{
		BrainId = brainId;
		ItemId = itemId;
		ForceRequest = forceRequest;
	}
}
