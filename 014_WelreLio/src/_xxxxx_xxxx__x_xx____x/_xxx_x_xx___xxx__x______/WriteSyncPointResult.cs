using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______
{
    public sealed class WriteSyncPointResult
    {
        [JsonProperty("DidServerWriteNewSyncPoint")]
        public Boolean __x______xxx__x_x__xx___ { get; set; }

        [JsonProperty("Accessors")]
        public Dictionary<Guid, WelreLio.Core.Model.AccessType> __x_x___xx___xxx__xxx_xx { get; set; }
    }
}
