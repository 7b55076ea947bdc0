/*
 * Holds a server reply, read from JSON by Newtonsoft.Json through explicit key names, saying
 * whether the server wrote a new sync point.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio.Sync.Responses {
 public sealed class SyncPointResponse    {
  [JsonProperty("DidServerWriteNewSyncPoint")]
  public   bool/*---*/DidServerWriteNewSyncPoint { get; set; }

  /// <summary>
  /// Stays null when the JSON lacks this key, since no initializer sets it.
  /// </summary>
  [JsonProperty("Accessors")]
  public  Dictionary<
                     Guid,
                     WelreLio.Sync.Access
                    .AccessorEntry>          Accessors { get; set; }
 }
}
