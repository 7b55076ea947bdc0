/*
 * Wraps a list of SyncPoint values under the short serialized name p; Create stores the caller's
 * list reference, null included, without copying it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using WelreLio.Core.Model;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public class SyncPointsResult : ResultBase<SyncPointsResult>
  {
    [DataMember(Name = "p")]
    public List<SyncPoint> SyncPoints { get; set; }

    public static SyncPointsResult Create(List<SyncPoint> syncPoints) => new SyncPointsResult()
    {
      SyncPoints = syncPoints
    };
  }
}
