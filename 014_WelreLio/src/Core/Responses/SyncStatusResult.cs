/*
 * Holds an entity's sync state, enabled flag, mode and ids as plain settable properties, and has
 * no factory, so callers set each property after construction.
 */
using System;
using System.Collections.Generic;

using WelreLio.CommonCore.Results;

namespace WelreLio.Core.Responses
{
  public sealed class SyncStatusResult : ResultBase<SyncStatusResult>
  {
    public WelreLio.Core.Model.EntityInfo Entity { get; set; }

    public WelreLio.Core.Sync.SyncState State { get; set; }

    public bool IsEnabled { get; set; }

    public WelreLio.Core.Model.EntityMode Mode { get; set; }

    public List<Guid> Ids { get; set; }

    public bool IsPartial { get; set; }
  }
}
