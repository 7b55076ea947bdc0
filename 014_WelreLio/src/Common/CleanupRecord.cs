/*
 * Plain data carrier for one entry: its type, Guid id, name, details and state, all set by the
 * constructor and still writable through public setters.
 */
using System;
using WelreLio.Common.Entities;

namespace WelreLio.Common
{
    public class CleanupRecord
    {
        /// <summary>
        /// Stores each argument exactly as given, with no checks, so a null name or details value
        /// stays null.
        /// </summary>
        public CleanupRecord(EntryType entryType, Guid id, string name, string details, EntryState state)
        {
            this.EntryType = entryType;
            this.Id = id;
            this.Name = name;
            this.Details = details;
            this.State = state;
        }

        public EntryType EntryType { get; set; }

        public EntryState State { get; set; }

        public string Name { get; set; }

        public string Details { get; set; }

        public Guid Id { get; set; }
    }
}
