/*
 * Carries the outcome flags of a sync merge and two delta lengths, none of which affect Status or
 * Errors. Create copies its five arguments into them without checks.
 */
using System.Runtime.Serialization;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public class SyncMergeResult : ResultBase<SyncMergeResult>
  {
    [DataMember(Name = "IsServerMergeSuccessful")]
    public bool IsServerMergeSuccessful { get; set; }

    [DataMember(Name = "IsDeltaReady")]
    public bool IsDeltaReady { get; set; }

    [DataMember(Name = "SyncHasFailed")]
    public bool SyncHasFailed { get; set; }

    [DataMember(Name = "DeltaCompressedLength")]
    public long DeltaCompressedLength { get; set; }

    [DataMember(Name = "DeltaUncompressedLength")]
    public long DeltaUncompressedLength { get; set; }

    /// <summary>
    /// The argument order differs from the property order, with isServerMergeSuccessful last, so
    /// callers must match the values by position with care.
    /// </summary>
    public static SyncMergeResult Create(bool syncHasFailed, bool isDeltaReady, long deltaCompressedLength, long deltaUncompressedLength, bool isServerMergeSuccessful) => new SyncMergeResult()
    {
      SyncHasFailed = syncHasFailed,
      IsDeltaReady = isDeltaReady,
      DeltaCompressedLength = deltaCompressedLength,
      DeltaUncompressedLength = deltaUncompressedLength,
      IsServerMergeSuccessful = isServerMergeSuccessful
    };
  }
}
