/*
 * JSON-mapped result: whether the server wrote a new sync point, plus AccessorInfo entries keyed
 * by Guid.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio.Sync.Access;

namespace WelreLio.Sync.iCloud {
public sealed class iCloudSyncPointHandlingResult {
    [JsonProperty("DidServerWriteNewSyncPoint")]
    public bool DidServerWriteNewSyncPoint { get; set; }
    
    [JsonProperty("Accessors")]
    public Dictionary<System.Guid, AccessorInfo> Accessors { get; set; }
}
}
