namespace WelreLio.Sync.Responses
{
    /// <summary>
    /// An object that gets returned from a Sync Client-to-Server request.
    /// </summary>
    public sealed class SyncClientToServerResponse
    {
        /// <summary>
        /// True if a new sync point was created/processed by the server; false otherwise.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("DidServerWriteNewSyncPoint")]
        public bool DidServerWriteNewSyncPoint { get; set; } = false;

        /// <summary>
        /// Contains new objects from the server.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Accessors")]
        public System.Collections.Generic.Dictionary<System.Guid, WelreLio.Sync.Model.Accessor> Accessors { get; set; }
    }
}
