/*
 * Models a JSON reply telling whether the server wrote changes, plus a Guid-keyed dictionary of
 * access types. The JsonProperty attributes fix both property names for Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using _x_xxxxxxx__x_x_x___xxx_ = WelreLio.Core.Model.AccessType;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public sealed class ServerChangesResult
    {
        [JsonProperty("DidServerWriteChanges")]
        public bool DidServerWriteChanges { get; set; }

        [JsonProperty("Accessors")]
        public Dictionary<System.Guid, _x_xxxxxxx__x_x_x___xxx_> Accessors { get; set; }
    }
}
