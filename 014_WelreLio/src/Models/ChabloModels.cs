/*
 * Data contracts for sync state. SyncParameterMetadata records a brain's id, its exchange format
 * version and per-attachment states, and it can create the empty placeholder files that an
 * older-format exchange directory expects. SyncParameters describes a sync window and its common
 * sync points, exposing all of them as one sequence through CommonSyncPointIds.
 */
using System.Runtime.Serialization;
using WelreLio.ExchangeFormats;

namespace WelreLio.Models;

[DataContract]
public class SyncParameterMetadata
{
    /// <summary>
    /// IsRequired makes deserialization fail when BrainId is absent from the data.
    /// </summary>
    [DataMember(Name = "BrainId", IsRequired = true)]
    public Guid BrainId { get; set; }

    [DataMember(Name = "ExchangeFormatVersion")]
    public int ExchangeFormatVersion { get; set; }

    /// <summary>
    /// The thresholds are cumulative. Version 0 or below creates all five files, versions 1 to 4
    /// create only the two PreV5 files, and version 5 or above creates none. A missing version
    /// reads as 0.
    /// </summary>
    public void EnsureLegacyFiles(string exchangeDirectoryPath)
    {
        if (ExchangeFormatVersion < 1)
        {
            CreateFileIfMissing(Path.Combine(exchangeDirectoryPath, Header.k_PreV1File1));
            CreateFileIfMissing(Path.Combine(exchangeDirectoryPath, Header.k_PreV1File2));
            CreateFileIfMissing(Path.Combine(exchangeDirectoryPath, Header.k_PreV1File3));
        }
        if (ExchangeFormatVersion < 5)
        {
            CreateFileIfMissing(Path.Combine(exchangeDirectoryPath, Header.k_PreV5File1));
            CreateFileIfMissing(Path.Combine(exchangeDirectoryPath, Header.k_PreV5File2));
        }
    }
    void CreateFileIfMissing(string path)
    {
        // Existing files are left untouched. Close releases the handle from File.Create at once,
        // so the new empty file is not left locked. The directory must already exist.
        if (!File.Exists(path)) { File.Create(path).Close(); }
    }

    [DataMember(Name = "AttachmentFileStates")]
    public Dictionary<Guid, St_Att> AttachmentFileStates { get; set; } = new Dictionary<Guid, St_Att>();
}

[DataContract]
public class SyncParameters
{
    [DataMember(Name = "BrainId")]
    public Guid BrainId { get; set; }

    /// <summary>
    /// Null means there is no primary sync point; CommonSyncPointIds then yields only the
    /// additional ones.
    /// </summary>
    [DataMember(Name = "CommonSyncPointId")]
    public Guid? CommonSyncPointId { get; set; } = null;

    [DataMember(Name = "WindowCloseDateTime")]
    public DateTime WindowCloseDateTime { get; set; }

    [DataMember(Name = "WindowOpenDateTime")]
    public DateTime WindowOpenDateTime { get; set; }

    [DataMember(Name = "NewSyncPointDateTime")]
    public DateTime NewSyncPointDateTime { get; set; }

    /// <summary>
    /// A lazy iterator that reads the current values on every enumeration. It yields the primary id
    /// first, then the additional ones, and keeps duplicates: primary A with additional [B, A]
    /// gives A, B, A. It has no DataMember, so it is not serialized.
    /// </summary>
    public IEnumerable<Guid> CommonSyncPointIds
    {
        get
        {
            if (CommonSyncPointId.HasValue)
            {
                yield return CommonSyncPointId.Value;
            }

            foreach (var syncPoint in AdditionalCommonSyncPointIds)
            {
                yield return syncPoint;
            }
        }
    }

    [DataMember(Name = "AdditionalCommonSyncPointIds")]
    public List<Guid> AdditionalCommonSyncPointIds { get; set; } = new List<Guid>();
}
