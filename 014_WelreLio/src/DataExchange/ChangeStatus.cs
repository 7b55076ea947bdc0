/*
 * Carries a single flag, serialized to JSON, telling whether changes exist.
 */
namespace WelreLio.DataExchange
{
    using Newtonsoft.Json;

    public class ChangeStatus
    {
        [JsonProperty("HasChanges")]
        public bool HasChanges { get; set; }
    }
}
