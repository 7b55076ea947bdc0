/*
 * Wraps one string under the serialized name s; Create stores the value as given, null included.
 */
using System.Runtime.Serialization;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public class StringResult : ResultBase<StringResult>
  {
    [DataMember(Name = "s")]
    public string String { get; set; }

    public static StringResult Create(string value)
    {
      return new StringResult()
      {
        String = value
      };
    }
  }
}
