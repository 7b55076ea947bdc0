/*
 * Holds a Newtonsoft-serialized result: whether the server wrote a new sync point, and a
 * Guid-to-AccessType map.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using __xxxx_xxx______x__x_ = WelreLio.Core.Model.AccessType;
namespace WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx
{
    public sealed class WriteNewSyncPointResult
    {

        [JsonProperty("DidServerWriteNewSyncPoint")]
        public bool DidServerWriteNewSyncPoint { get; set; }

        /// <summary>
        /// There is no initializer, so this stays null when the JSON omits the key.
        /// </summary>
        [JsonProperty("Accessors")]
        public Dictionary<Guid, __xxxx_xxx______x__x_> Accessors { get; set; }
    }
}
