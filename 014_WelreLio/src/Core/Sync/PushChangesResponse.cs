/*
 * Response bodies for pushing changes and creating a sync point, each read by Newtonsoft.Json into
 * a server-write flag and a Guid-keyed accessor map.
 */
namespace WelreLio.Core.Sync;

using Newtonsoft.Json;

using Accessor = WelreLio.Core.Accessors.Accessor;

public sealed class PushChangesResponse
{
    [JsonProperty("DidServerWriteChanges")]
    public bool DidServerWriteChanges { get; set; }
    /// <summary>
    /// Stays null when the JSON lacks this key, since it has no initializer.
    /// </summary>
    [JsonProperty("Accessors")]
    public Dictionary<Guid, Accessor> Accessors { get; set; }
}

public sealed class CreateSyncPointResponse
{
    [JsonProperty("DidServerWriteNewSyncPoint")]
    public bool DidServerWriteNewSyncPoint { get; set; }
    [JsonProperty("Accessors")]
    public Dictionary<Guid, Accessor> Accessors { get; set; }
}
