/*
 * Immutable record of a sync point made of its id, its open time and an optional close time; null
 * means no close time was given.
 */
using System;
namespace WelreLio.Core.Exchange;

internal sealed class SyncPointEntry
{
	public Guid Id { get; }

	public DateTime OpenDateTime { get; }

	public DateTime? CloseDateTime { get; }

	public SyncPointEntry(Guid id, DateTime openDateTime, DateTime? closeDateTime)
	{
		Id = id;
		OpenDateTime = openDateTime;
		CloseDateTime = closeDateTime;
	}
}
