/*
 * Pairs a stored item with a recorded DateTime, both publicly settable.
 */
using System;

namespace WelreLio.Search
{
    public class TimestampedItem
    {
        public WelreLio.Storage.StoredItem Item { get; set; }
        public System.DateTime RecordedAt { get; set; }
    }
}
