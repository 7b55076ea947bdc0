/*
 * Holds one flag, which Newtonsoft.Json reads and writes under the name HasChanges.
 */
using Newtonsoft.Json;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___
{
    public class ChangeInfo
    {
        [JsonProperty("HasChanges")]
        public bool HasChanges { get; set; }
    }
}
