/*
 * Holds a list of entries with a Guid-keyed lookup; nothing here keeps the two in step.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Core
{
    public class EntryBatch
    {
        public static int MaxCount = 100;

        public List<Entry> Entries { get; set; }
        public Dictionary<Guid, int> IndexById { get; set; }
    }
}
