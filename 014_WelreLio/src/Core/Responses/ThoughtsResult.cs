/*
 * Returns thoughts under the serialized name data. The single-thought paths build a new one-item
 * list, while the list overload stores the caller's list as given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public class ThoughtsResult : ResultBase<ThoughtsResult>
  {
    [DataMember(Name = "data")]
    public List<WelreLio.Core.Model.Thought> Thoughts { get; set; }

    /// <summary>
    /// Leaves Thoughts null until a caller or the list Create overload assigns it.
    /// </summary>
    public ThoughtsResult()
    {
    }

    public ThoughtsResult(
      WelreLio.Core.Model.Thought thought)
    {
      this.Thoughts = new List<WelreLio.Core.Model.Thought>();
      this.Thoughts.Add(thought);
    }

    public static ThoughtsResult Create(
      List<WelreLio.Core.Model.Thought> thoughts)
    {
      return new ThoughtsResult()
      {
        Thoughts = thoughts
      };
    }

    public static ThoughtsResult Create(
      WelreLio.Core.Model.Thought thought)
    {
      return new ThoughtsResult(thought);
    }
  }
}
