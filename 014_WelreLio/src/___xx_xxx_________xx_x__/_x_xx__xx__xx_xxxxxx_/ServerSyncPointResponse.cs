using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_
{
    public sealed class ServerSyncPointResponse
    {
        [JsonProperty("DidServerWriteNewSyncPoint")]
        public bool DidServerWriteNewSyncPoint { get; set; }

        [JsonProperty("Accessors")]
        public Dictionary<Guid, _xx_xxxx___xx_x____xxx_._xx__x___xxxxxxx_x_xxx_> Accessors { get; set; }
    }
}
