/*
 * Newtonsoft.Json result holding the server's flag for whether it wrote the submitted changes,
 * plus access types keyed by Guid.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio.Sync.Responses
{
	public sealed class WriteChangesResult
	{
		[JsonProperty("DidServerWriteChanges")]
		public bool DidServerWriteChanges { get; set; }

		[JsonProperty("Accessors")]
		public Dictionary<Guid, WelreLio.Core.Model.AccessType> Accessors { get; set; }
	}
}
