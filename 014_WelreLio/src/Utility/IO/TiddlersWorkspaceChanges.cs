/*
 * JSON record of whether the server wrote workspace changes, plus directory accessors keyed by
 * GUID.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WelreLio.Utility.HTTP.FileSystem.Enums;

namespace WelreLio.Utility.IO
{
    public sealed class TiddlersWorkspaceChanges
    {
        [JsonProperty("DidServerWriteChanges")]
        public Boolean DidServerWriteChanges { get; set; }
        [JsonProperty("Accessors")]
        public Dictionary<Guid, DirectoryAccessor> Accessors { get; set; }
    }
}
