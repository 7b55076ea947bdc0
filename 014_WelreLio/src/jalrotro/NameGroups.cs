/*
 * Holds seven separate Guid-to-string maps and an OwnerId. The constructor creates every map
 * empty, so callers can add to any group without a null check. HasEntries reports whether at least
 * one of the seven maps holds an entry.
 */
using System;
using System.Collections.Generic;
namespace WelreLio.jalrotro
{
    public class NameGroups
    {
        public Dictionary<Guid, string> FirstGroup { get; set; }
        public Dictionary<Guid, string> SecondGroup { get; set; }
        public Dictionary<Guid, string> ThirdGroup { get; set; }
        public Dictionary<Guid, string> FourthGroup { get; set; }
        public Dictionary<Guid, string> FifthGroup { get; set; }
        public Dictionary<Guid, string> SixthGroup { get; set; }
        public Dictionary<Guid, string> SeventhGroup { get; set; }

        public Guid OwnerId { get; set; }

        public NameGroups()
        {
            FirstGroup = new Dictionary<Guid, string>();
            SecondGroup = new Dictionary<Guid, string>();
            ThirdGroup = new Dictionary<Guid, string>();
            FourthGroup = new Dictionary<Guid, string>();
            FifthGroup = new Dictionary<Guid, string>();
            SixthGroup = new Dictionary<Guid, string>();
            SeventhGroup = new Dictionary<Guid, string>();
            OwnerId = Guid.Empty;
        }
        /// <summary>
        /// Checks the groups in the listed order and stops at the first one that is not empty. This
        /// assumes no group has been set to null through its setter.
        /// </summary>
        public bool HasEntries => FirstGroup.Count > 0 || FourthGroup.Count > 0 || SecondGroup.Count > 0 || ThirdGroup.Count > 0 || FifthGroup.Count > 0 || SixthGroup.Count > 0 || SeventhGroup.Count > 0;
    }
}
