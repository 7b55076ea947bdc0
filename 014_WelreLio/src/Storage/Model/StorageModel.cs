// Gap: the storage model types that DataLocation and SignatureValidator name (WelreLio.Storage.Model), declared
// nowhere; only the members their callers use.
using System;

namespace WelreLio.Storage.Model
{
    // ProviderRoot comes first: DataLocation.ProviderRoot is default(DataLocation), and IsProviderRoot compares with it.
    public enum DataLocationType
    {
        ProviderRoot,
        Named,
        Source,
        MetadataSource,
        MetadataIdentifier,
        ProjectRelative,
        Special,
    }

    // A source's data file: the brain, the source and where the file lies.
    public sealed class DataFilePath
    {
        public Guid BrainId { get; set; }

        public Guid SourceId { get; set; }

        public string Location { get; set; }
    }

    // The brain and the id a metadata identifier location points at.
    public sealed class PathData
    {
        public Guid BrainId { get; set; }

        public Guid Id { get; set; }
    }

    // Where a data space comes from (SignatureValidator: local, store, backup).
    public enum SourceOrigin
    {
        Local,
        Store,
        Backup,
    }
}
