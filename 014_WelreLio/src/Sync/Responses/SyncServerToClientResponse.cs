namespace WelreLio.Sync.Responses
{
    /// <summary>
    /// An object that gets returned from a Sync Server-to-Client request.
    /// </summary>
    public sealed class SyncServerToClientResponse
    {
        /// <summary>
        /// True if the update from the client was applied successfully to the server
        /// database; false otherwise.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("DidServerWriteChanges")]
        public bool DidServerWriteChanges { get; set; } = false;

        /// <summary>
        /// Contains new objects from the server.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Accessors")]
        public System.Collections.Generic.Dictionary<System.Guid, WelreLio.Sync.Model.Accessor> Accessors { get; set; } = default;

        /// <summary>
        /// Newtonsoft.Json can create the object through this parameterless constructor. Accessors
        /// stays null unless the JSON includes it, so readers must check for null before use rather
        /// than expect an empty dictionary.
        /// </summary>
        public SyncServerToClientResponse()
        {
        }
    }
}
