/*
 * Holds a list's entries with a Guid-keyed table, plus a page size shared by every instance.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;

namespace WelreLio.Core
{
    public class ListState
    {
        public List<ListEntry> Entries { get; set; }

        public Dictionary<Guid, int> EntryIndexes { get; set; }

        public static int PageSize = 100;
    }

}
