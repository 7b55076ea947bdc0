/*
 * Mirrors a JSON sync reply: a flag for whether the server wrote changes, plus AccessType values
 * keyed by Guid.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x
{
    public sealed class SyncChangesResult
    {
        [JsonProperty( "DidServerWriteChanges" )]
        public bool DidServerWriteChanges { get; set; }

        /// <summary>
        /// Stays null when the JSON omits this key, since nothing initializes it.
        /// </summary>
        [JsonProperty( "Accessors" )]
        public Dictionary<Guid, WelreLio.Core.Model.AccessType>
            Accessors { get; set; }
	}
}
