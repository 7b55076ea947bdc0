/*
 * JSON-mapped result that reports whether the server wrote a new sync point, with the same
 * Guid-to-AccessType Accessors map as the changes result.
 */
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___;

public sealed class ServerSyncPointResult
{
    [Newtonsoft.Json.JsonProperty("DidServerWriteNewSyncPoint")]
    public bool DidServerWriteNewSyncPoint { get; set; }

    [Newtonsoft.Json.JsonProperty("Accessors")]
    public System.Collections.Generic.Dictionary<
        System.Guid,
        WelreLio.Core.Model.AccessType>
        Accessors
    { get; set; }
}
