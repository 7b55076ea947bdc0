/*
 * Wraps one DetailData object under the serialized name data; Create stores the given reference as
 * it is, null included.
 */
using System.Runtime.Serialization;
using WelreLio.Core.Model.Details;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public class DetailDataResult : ResultBase<DetailDataResult>
  {
    [DataMember(Name = "data")]
    public DetailData Data { get; set; }

    public static DetailDataResult Create(
      DetailData data) => new DetailDataResult()
    {
      Data = data
    };
  }
}
