/*
 * Two response shapes for Newtonsoft.Json, each pairing a flag saying whether the server wrote
 * data with a map from Guid to access type.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using WelreLio.Sys;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;

namespace WelreLio._xxx_____xx_x_x_xx__x.SyncModels
{
    public sealed class SyncChangesResponse
    {
        /// <summary>
        /// The attribute fixes the JSON key, so renaming the property leaves the expected key
        /// unchanged.
        /// </summary>
        [JsonProperty("DidServerWriteChanges")]
        public bool DidServerWriteChanges { get; set; }

        [JsonProperty("Accessors")]

        public Dictionary<Guid, WelreLio.Core.Model.AccessType> Accessors { get; set; }
    }
    public sealed class SyncPointResponse
    {
        [JsonProperty("DidServerWriteNewSyncPoint")]
        public bool DidServerWriteNewSyncPoint { get; set; }

        [JsonProperty("Accessors")]

        public Dictionary<Guid, WelreLio.Core.Model.AccessType> Accessors { get; set; }
    }
}
