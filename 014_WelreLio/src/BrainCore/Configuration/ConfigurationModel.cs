// Gap: the configuration types that ConnectionSettings (BrainCore) names as Configuration.X
// (WelreLio.Configuration), declared nowhere; only the members their callers use.
using System;

namespace WelreLio.Configuration
{
    // The kind of place a ConnectionSettings points at.
    public enum ConnectionType
    {
        Local,
        Folder,
        WebServer,
        Existing,
        File,
        Remote,
        Source,
    }

    // A source of a brain that settings can be redirected to.
    public sealed class Source
    {
        public Guid BrainId { get; set; }

        public Guid Id { get; set; }
    }

    // A stored source entry: the brain, the source and its location.
    public sealed class SourceRecord
    {
        public Guid BrainId { get; set; }

        public Guid SourceId { get; set; }

        public string Location { get; set; }
    }
}
