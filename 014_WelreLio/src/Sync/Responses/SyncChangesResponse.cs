/*
 * Holds a server reply, read from JSON by Newtonsoft.Json through explicit key names, saying
 * whether the server wrote the changes.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio.Sync.Responses {
 public sealed class SyncChangesResponse    {
  [JsonProperty("DidServerWriteChanges")]
  public  bool/*---*/DidServerWriteChanges { get; set; }

  /// <summary>
  /// Entries are keyed by Guid and stay null when the JSON lacks this key.
  /// </summary>
  [JsonProperty("Accessors")]
  public  Dictionary<Guid,
                                       WelreLio.Sync.Access
                                    .AccessorEntry>              Accessors { get; set; }
 }
}
