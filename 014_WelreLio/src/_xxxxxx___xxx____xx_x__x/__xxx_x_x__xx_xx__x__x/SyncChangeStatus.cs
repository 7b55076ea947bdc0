/*
 * Carries one boolean that Json.NET serializes under the property name HasChanges.
 */
using Newtonsoft.Json;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x
{
  public class SyncChangeStatus
  {
    [JsonProperty("HasChanges")]
    public bool HasChanges { get; set; }
  }
}
