/*
 * Lists the sync states an event can report; each member carries a lowercase hyphenated name
 * through `JsonPropertyName`.
 */
using System.Text.Json.Serialization;

namespace WelreLio.FileSystemSyncModule;

public enum SyncStatus
{
    [JsonPropertyName("none")]
    None,

    [JsonPropertyName("metadata-changed")]
    MetadataChanged,

    [JsonPropertyName("source-changed")]
    SourceChanged,

    [JsonPropertyName("source-deleted")]
    SourceDeleted,

    [JsonPropertyName("destination-changed")]
    DestinationChanged,

    [JsonPropertyName("both-changed")]
    BothChanged
}
