/*
 * Has the same shape as SyncChangesResult, but its flag records whether the server wrote a new
 * sync point.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x
{
	public sealed class SyncPointResult
	{
		[JsonProperty( "DidServerWriteNewSyncPoint" )]
		public bool DidServerWriteNewSyncPoint { get; set; }

		[JsonProperty( "Accessors" )]
		public Dictionary<Guid, WelreLio.Core.Model.AccessType>
			Accessors { get; set; }
	}
}
