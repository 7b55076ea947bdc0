using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio.DataExchange.Common;

namespace WelreLio.DataExchange.Sync
{
    /// <summary>
    ///     Represents the synchronization result details.
    /// </summary>
    public sealed class DataExchangeSyncResult
    {
        /// <summary>
        /// Gets the flag indicating whether the server was able to write the new sync point.
        /// </summary>
        [JsonProperty("DidServerWriteNewSyncPoint")]
        public bool DidServerWriteNewSyncPoint { get; set; }

        /// <summary>
        /// Gets the collection containing synchronization accessors.
        /// </summary>
        [JsonProperty("Accessors")]
        public Dictionary<Guid, SyncAccessor> Accessors { get; set; }
    }
}
