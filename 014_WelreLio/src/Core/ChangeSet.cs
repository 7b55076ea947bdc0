/*
 * Collects pending changes for a single brain, grouped by record kind into maps from record id to
 * a string. All seven maps start empty and BrainId starts as Guid.Empty. HasChanges reports
 * whether any map has an entry.
 */
using System.Collections.Generic;

namespace WelreLio.Core
{
    public class ChangeSet
    {
        /// <summary>
        /// Each map keys on a record id, so adding the same id twice to one map throws, while
        /// assigning through the indexer replaces the earlier string.
        /// </summary>
        public Dictionary<System.Guid, string> Thoughts { get; set; }

        public Dictionary<System.Guid, string> Links { get; set; }

        public Dictionary<System.Guid, string> Notes { get; set; }

        public Dictionary<System.Guid, string> Attachments { get; set; }

        public Dictionary<System.Guid, string> Types { get; set; }

        public Dictionary<System.Guid, string> Tags { get; set; }

        public Dictionary<System.Guid, string> Fields { get; set; }

        public System.Guid BrainId { get; set; }

        /// <summary>
        /// Every map is created here, so HasChanges can read Count without null checks unless a
        /// setter later replaces a map with null.
        /// </summary>
        public ChangeSet()
        {
            Thoughts = new Dictionary<System.Guid, string>();
            Links = new Dictionary<System.Guid, string>();
            Notes = new Dictionary<System.Guid, string>();
            Attachments = new Dictionary<System.Guid, string>();
            Types = new Dictionary<System.Guid, string>();
            Tags = new Dictionary<System.Guid, string>();
            Fields = new Dictionary<System.Guid, string>();
            BrainId = System.Guid.Empty;
        }

        /// <summary>
        /// True as soon as any of the seven maps holds one entry. BrainId plays no part, so a set
        /// with only a BrainId and no entries reports false.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return
                    Thoughts.Count > 0
                    || Attachments.Count > 0
                    || Links.Count > 0
                    || Notes.Count > 0
                    || Types.Count > 0
                    || Tags.Count > 0
                    || Fields.Count > 0;
            }
        }
    }
}
