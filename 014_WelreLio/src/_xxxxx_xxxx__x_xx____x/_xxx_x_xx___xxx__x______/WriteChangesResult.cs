using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______
{
    public sealed class WriteChangesResult
    {
        [JsonProperty("DidServerWriteChanges")]
        public Boolean _xx_x_x_x____x___xx___ { get; set; }

        [JsonProperty("Accessors")]
        public Dictionary<Guid, WelreLio.Core.Model.AccessType> __xxxx__x_x___x_x_xxxxxx { get; set; }
    }
}
