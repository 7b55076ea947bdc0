/*
 * JSON-mapped result that reports whether the server wrote changes and carries an Accessors map
 * from Guid keys to AccessType values.
 */
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___;

public sealed class ServerChangesResult
{
    [Newtonsoft.Json.JsonProperty("DidServerWriteChanges")]
    public bool DidServerWriteChanges { get; set; }

    [Newtonsoft.Json.JsonProperty("Accessors")]
    public System.Collections.Generic.Dictionary<
        System.Guid,
        WelreLio.Core.Model.AccessType> Accessors { get; set; }
}
