/*
 * Data carrier that serializes a server's sync-point outcome: whether a new sync point was
 * written, plus accessor Guids mapped to their access types.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_;

public sealed class AccessorSyncPointResult
{
    [JsonProperty("DidServerWriteNewSyncPoint")]
    public bool DidServerWriteNewSyncPoint { get; set; }

    [JsonProperty("Accessors")]
    public Dictionary<Guid, WelreLio.Core.Model.AccessType> Accessors { get; set; }
}
