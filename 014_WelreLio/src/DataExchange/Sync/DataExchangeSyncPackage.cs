using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WelreLio.DataExchange.Common;

namespace WelreLio.DataExchange.Sync
{
    /// <summary>
    ///     Represents the synchronization package.
    /// </summary>
    public sealed class DataExchangeSyncPackage
    {
        /// <summary>
        /// Gets the flag indicating whether the server was able to write new changes.
        /// </summary>
        [JsonProperty("DidServerWriteChanges")]
        public bool DidServerWriteChanges { get; set; }

        /// <summary>
        /// Gets the collection containing synchronization accessors.
        /// </summary>
        [JsonProperty("Accessors")]
        public Dictionary<Guid, SyncAccessor> Accessors { get; set; }
    }
}
