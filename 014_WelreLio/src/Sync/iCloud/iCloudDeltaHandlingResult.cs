/*
 * JSON-mapped result: a flag for server-written changes and AccessorInfo entries keyed by Guid.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio.Sync.Access;

namespace WelreLio.Sync.iCloud {
/// <summary>
/// iCloudDeltaHandlingResult
/// </summary>
public sealed class iCloudDeltaHandlingResult {
    /// <summary>
    /// The explicit JSON name stays fixed even if the property is renamed.
    /// </summary>
    [JsonProperty("DidServerWriteChanges")]
    public bool DidServerWriteChanges { get; set; }
    
    [JsonProperty("Accessors")]
    public Dictionary<System.Guid, AccessorInfo> Accessors { get; set; }
}
}
