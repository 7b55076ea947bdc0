using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_;

public sealed class AccessorSyncPointResult
{
    [JsonProperty("DidServerWriteNewSyncPoint")]
    public bool DidServerWriteNewSyncPoint { get; set; }

    [JsonProperty("Accessors")]
    public Dictionary<Guid, _xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_> Accessors { get; set; }
}
