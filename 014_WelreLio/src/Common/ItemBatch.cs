/*
 * Carries a list of batch items and a per-Guid count map, plus a shared, mutable default batch
 * size starting at 100.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Common;

public class ItemBatch
{
    public List<BatchItem> Items { get; set; }

    public Dictionary<Guid, int> ItemCounts { get; set; }

    public static int DefaultBatchSize = 100;
}
