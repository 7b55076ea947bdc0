/*
 * Carries ids plus a Total that Create stores as given, so Total is not derived from Ids and may
 * differ from Ids.Count.
 */
using System;
using System.Collections.Generic;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public class IdListResult : ResultBase<IdListResult>
  {
    public List<Guid> Ids { get; set; }

    public int Total { get; set; }

    public static IdListResult Create(
      List<Guid> ids,
      int total) => new IdListResult()
    {
      Ids = ids,
      Total = total
    };
  }
}
