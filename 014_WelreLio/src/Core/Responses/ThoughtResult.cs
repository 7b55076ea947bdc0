/*
 * Wraps one Thought under the serialized name data; Create stores the given reference as it is.
 */
using System.Runtime.Serialization;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public class ThoughtResult : ResultBase<ThoughtResult>
  {
    [DataMember(Name = "data")]
    public WelreLio.Core.Model.Thought Thought { get; set; }

    public static ThoughtResult Create(
      WelreLio.Core.Model.Thought thought) => new ThoughtResult()
    {
      Thought = thought
    };
  }
}
