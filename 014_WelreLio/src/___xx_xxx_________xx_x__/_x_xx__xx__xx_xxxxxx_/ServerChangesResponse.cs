/*
 * A JSON payload, mapped by Newtonsoft.Json, that reports whether the server wrote changes and
 * gives a Guid-to-AccessType map.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_
{
    public sealed class ServerChangesResponse
    {
        [JsonProperty("DidServerWriteChanges")]
        public bool DidServerWriteChanges { get; set; }

        [JsonProperty("Accessors")]
        public Dictionary<Guid, WelreLio.Core.Model.AccessType> Accessors { get; set; }
    }
}
