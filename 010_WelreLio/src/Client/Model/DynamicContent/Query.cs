/*
 * Keeps a lock-guarded list of attachment sources that satisfy a condition, updated one source at
 * a time by Refresh and sorted only when LastMatches is read. Refresh and a changed Sort both mark
 * the list dirty; the getter sorts only while it is dirty and then hands out a copy. Date sorts
 * rank each item by the later of its own modification time and the latest related one reported by
 * the context.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Client.Model.DynamicContent
{
    public class Query
    {
        public readonly Condition Condition;
        public readonly string NotesHighlightRegexPattern;

        /// <summary>
        /// Backing field for Sort; the setter raises the resort flag only when the value actually
        /// changes.
        /// </summary>
        private Sort sort;
        public Sort Sort
        {
            get
            {
                return this.sort;
            }
            set
            {
                if (this.sort == value)
                    return;
                this.sort = value;
                this.listNeedsSorting = true;
            }
        }

        private readonly BrainContext context;
        private readonly List<IAttachmentSource> lastMatches = new List<IAttachmentSource>();
        /// <summary>
        /// Starts true so the first read of LastMatches sorts whatever Refresh has added.
        /// </summary>
        private bool listNeedsSorting = true;
        /// <summary>
        /// Guards both lastMatches and listNeedsSorting; the LastMatches getter and Refresh each
        /// hold it for their whole body.
        /// </summary>
        private readonly object matchesLock = new object();

        public Query(BrainContext brainContext, Condition condition, Sort sort, string notesHighlightRegexPattern)
        {
            this.context = brainContext;
            this.Condition = condition;
            this.Sort = sort;
            this.NotesHighlightRegexPattern = notesHighlightRegexPattern;
        }

        public IReadOnlyCollection<IAttachmentSource> LastMatches
        {
            get
            {
                lock (this.matchesLock)
                {
                    if (this.listNeedsSorting)
                    {
                        // Built fresh for each sort pass and keyed by Id, so each item's effective
                        // time is looked up once even though the comparer meets it many times.
                        // Example: an item modified at 10:00 with a related item modified at 12:00
                        // sorts as 12:00.
                        var modTimeCache = new Dictionary<Guid, DateTime>();
                        this.lastMatches.Sort((a, b) =>
                        {
                            switch (this.Sort)
                            {
                                case Sort.Name:
                                    return a.CleanedUpName.CompareTo(b.CleanedUpName);
                                case Sort.NameDescending:
                                    // Negating the name comparison reverses the order.
                                    return -a.CleanedUpName.CompareTo(b.CleanedUpName);
                                case Sort.DateModified:
                                case Sort.DateModifiedDescending:
                                    DateTime modTimeA;
                                    if (modTimeCache.ContainsKey(a.Id))
                                        modTimeA = modTimeCache[a.Id];
                                    else
                                    {
                                        modTimeA = a.ModificationDateTime;
                                        var aModTime = context.GetLatestRelatedModificationDateTime(a.Id).Item;
                                        if (aModTime != null && aModTime.Value > modTimeA)
                                            modTimeA = aModTime.Value;
                                        modTimeCache[a.Id] = modTimeA;
                                    }

                                    DateTime modTimeB;
                                    if (modTimeCache.ContainsKey(b.Id))
                                        modTimeB = modTimeCache[b.Id];
                                    else
                                    {
                                        modTimeB = b.ModificationDateTime;
                                        var bModTime = context.GetLatestRelatedModificationDateTime(b.Id).Item;
                                        if (bModTime != null && bModTime.Value > modTimeB)
                                            modTimeB = bModTime.Value;
                                        modTimeCache[b.Id] = modTimeB;
                                    }

                                    if (this.Sort == Sort.DateModified)
                                        return modTimeA.CompareTo(modTimeB);
                                    else
                                        return -modTimeA.CompareTo(modTimeB);
                                // Any other Sort value makes all items compare equal.
                                default:
                                    return 0;
                            }
                        });
                        this.listNeedsSorting = false;
                    }
                    // The copy is taken under the lock, so later Refresh calls do not change what
                    // the caller holds.
                    return new List<IAttachmentSource>(this.lastMatches).AsReadOnly();
                }
            }
        }

        public bool Refresh(IAttachmentSource src)
        {
            lock (this.matchesLock)
            {
                // Dropping any earlier entry with the same Id first keeps each source in the list
                // at most once and removes one that no longer matches.
                this.lastMatches.RemoveAll(s => s.Id == src.Id);
                var match = this.Condition.Evaluate(this.context, src);
                if (match)
                    this.lastMatches.Add(src);
                // Set even when nothing changed.
                this.listNeedsSorting = true;
                return match;
            }
        }
    }
}
