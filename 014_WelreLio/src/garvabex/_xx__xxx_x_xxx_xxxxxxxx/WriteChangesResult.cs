/*
 * Holds a Newtonsoft-serialized result: whether the server wrote changes, and a Guid-to-AccessType
 * map.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using __xxxx_xxx______x__x_ = WelreLio.Core.Model.AccessType;
namespace WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx
{
    public sealed class WriteChangesResult
    {

        /// <summary>
        /// The explicit JSON name keeps the wire key fixed even if the property is renamed.
        /// </summary>
        [JsonProperty("DidServerWriteChanges")]
        public bool DidServerWriteChanges { get; set; }

        [JsonProperty("Accessors")]
        public Dictionary<Guid, __xxxx_xxx______x__x_> Accessors { get; set; }
    }
}
