/*
 * JSON shape with a flag for whether the server wrote a new sync point and a map from Guid keys to
 * access types, bound by Newtonsoft.Json to the quoted names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using ____xxxx_x__xx__x__x___ = WelreLio.Core.Model.AccessType;

namespace WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx
{
    public sealed class BrainAccessorsPerSyncPointDataFile
    {
		[JsonProperty("DidServerWriteNewSyncPoint")]
		public bool DidServerWriteNewSyncPoint { get; set; }

		[JsonProperty("Accessors")]
		public Dictionary<Guid, ____xxxx_x__xx__x__x___> Accessors { get; set; }
	}
}
