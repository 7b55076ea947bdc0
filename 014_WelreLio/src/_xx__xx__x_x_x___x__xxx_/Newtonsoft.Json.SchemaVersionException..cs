/*
 * Holds seven separate maps from id to name plus one reference id. The constructor creates every
 * map, so callers can add to them at once without null checks. HasEntries tells whether any map
 * holds at least one pair, and ReferenceId plays no part in that test.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xx__xx__x_x_x___x__xxx_ {
    public class IdNameChanges
    {
        public Dictionary<Guid, string> Entries1 { get; set; }
        public Dictionary<Guid, string> Entries2 { get; set; }
        public Dictionary<Guid, string> Entries3 { get; set; }
        public Dictionary<Guid, string> Entries4 { get; set; }
        public Dictionary<Guid, string> Entries5 { get; set; }
        public Dictionary<Guid, string> Entries6 { get; set; }
        public Dictionary<Guid, string> Entries7 { get; set; }

        public Guid ReferenceId { get; set; }

        public IdNameChanges() {
            Entries1 = new Dictionary<Guid, string>();
            Entries2 = new Dictionary<Guid, string>();
            Entries3 = new Dictionary<Guid, string>();
            Entries4 = new Dictionary<Guid, string>();
            Entries5 = new Dictionary<Guid, string>();
            Entries6 = new Dictionary<Guid, string>();
            Entries7 = new Dictionary<Guid, string>();
            ReferenceId = Guid.Empty;
        }

        /// <summary>
        /// True as soon as any one of the seven maps is non-empty; the order of the checks changes
        /// only which map is read first, not the result.
        /// </summary>
        public bool HasEntries {
            get {
                return Entries1.Count > 0
                       || Entries4.Count > 0
                       || Entries2.Count > 0
                       || Entries3.Count > 0
                       || Entries5.Count > 0
                       || Entries6.Count > 0
                       || Entries7.Count > 0;
            }
        }
    }
}
