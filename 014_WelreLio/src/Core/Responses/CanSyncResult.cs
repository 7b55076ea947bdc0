/*
 * Reports whether a sync may go ahead: Success sets CanSync true, and Fail sets it false and
 * records the reason. Fail adds no error and does not change Status, so the outcome lives only in
 * CanSync and FailReason.
 */
using System.Runtime.Serialization;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public class CanSyncResult : ResultBase<CanSyncResult>
  {
    [DataMember(Name = "CanSync")]
    public bool CanSync { get; set; }

    [DataMember(Name = "FailReason")]
    public WelreLio.Core.Model.SyncFailReason FailReason { get; set; }

    public static CanSyncResult Success() => new CanSyncResult()
    {
      CanSync = true
    };

    public static CanSyncResult Fail(
      WelreLio.Core.Model.SyncFailReason failReason)
    {
      return new CanSyncResult()
      {
        CanSync = false,
        FailReason = failReason
      };
    }
  }
}
