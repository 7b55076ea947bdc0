/*
 * Newtonsoft.Json result holding the server's flag for whether it wrote a new sync point, plus
 * access types keyed by Guid.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio.Sync.Responses
{
	public sealed class WriteSyncPointResult
	{
		[JsonProperty("DidServerWriteNewSyncPoint")]
		public bool DidServerWriteNewSyncPoint { get; set; }

		[JsonProperty("Accessors")]
		public Dictionary<Guid, WelreLio.Core.Model.AccessType> Accessors { get; set; }
	}
}
