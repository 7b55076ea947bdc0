/*
 * Checks one link per call and repairs it in three stages, and only links of Kind Normal are
 * examined. Each stage runs only if an earlier stage has not already chosen an action. First, the
 * link is deleted if it joins a thought to itself, references a missing thought, or has a TypeOf
 * or InstanceOf meaning that disagrees with B's TypeId. Next, a link that duplicates another live
 * link between the same pair is merged into that link through BrainLogic. Otherwise the link's
 * meaning is corrected to fit the Kinds of its two thoughts. The result is applied at the end: a
 * tombstoned delete or a save, plus cache evictions and a localized message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataIntegrity.Tasks
{
    /// <summary>
    /// Keeps no per-link state between calls; each Process call works only on its locals, the
    /// injected services and the run context.
    /// </summary>
    internal sealed class LinkValidityDataIntegrityTask : EntityDataIntegrityTask<Link>
    {
        private static readonly ILogger logger = LogManager
            .GetLogger("WelreLio.Core.DataIntegrity.Tasks.LinkValidityDataIntegrityTask");

        private readonly BrainLogic brainLogic;
        /// <summary>
        /// Used only inside the merge callback, to resolve a fresh BrainContext for reading the
        /// notes of the link being merged away.
        /// </summary>
        private readonly IDependencyResolver dependencyResolver;

        public LinkValidityDataIntegrityTask(BrainLogic brainLogic, IDependencyResolver dependencyResolver)
        {
            this.dependencyResolver = dependencyResolver;
            this.brainLogic = brainLogic;
        }

        public override void Process(DataIntegrityRunContext runContext, Link link)
        {
            // At most one of these flags ends up set. The merge stage runs only when shouldDelete
            // is false, and the meaning fixes run only when both other flags are false. So the
            // final if/else chain never has to choose between them.
            bool shouldDelete = false;
            bool isDirty = false;
            bool doMoveNotesAndAttachments = false;

            // Links of any other Kind leave every flag false, so nothing is changed, saved or
            // reported for them.
            if (link.Kind == LinkKind.Normal)
            {
                if (!shouldDelete && (link.ThoughtIdA == link.ThoughtIdB))
                {
                    shouldDelete = true;
                    logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} connects thought {link.ThoughtIdA} to itself. It will be deleted."));
                    // The deletion branch at the end evicts nothing, so the affected thought's
                    // cache entry is evicted here directly.
                    runContext.Evictor.WithThoughts(link.ThoughtIdA);
                }

                if (!shouldDelete)
                {
                    // A and B differ at this point, so two ids are requested. A returned count
                    // below two means at least one endpoint is missing.
                    var thoughtIds = new HashSet<Guid>
                    {
                        link.ThoughtIdA,
                        link.ThoughtIdB
                    };
                    var thoughtsForTheLink = runContext.DataConnection.GetThoughts(thoughtIds);
                    var thoughtAExists = thoughtsForTheLink.Any(t => t.Id == link.ThoughtIdA);
                    var thoughtBExists = thoughtsForTheLink.Any(t => t.Id == link.ThoughtIdB);

                    // System and HasEvent links are exempt and survive a missing endpoint.
                    // Example: A exists, B is gone, meaning Normal, so the count is 1 and the link
                    // is deleted.
                    if (thoughtsForTheLink.Count != 2 && link.Meaning != LinkMeaning.System && link.Meaning != LinkMeaning.HasEvent)
                    {
                        shouldDelete = true;
                        logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} connects one or more thoughts that do not exist. It will be deleted. IdA: {link.ThoughtIdA} exists: {thoughtAExists} IbB: {link.ThoughtIdB} exists: {thoughtBExists}"));
                        // if the thought doesn't exist, it was deleted at some point locally,
                        // we need to remove the dependent TypeId
                        if (link.Meaning == LinkMeaning.TypeOf && thoughtBExists)
                        {
                            var thoughtB = thoughtsForTheLink.Single(t => t.Id == link.ThoughtIdB);
                            var refType = thoughtB.TypeId;
                            // Here A is the missing thought. B's TypeId is cleared only while it
                            // still points at A; a TypeId pointing at some other type is kept.
                            if (refType.HasValue && refType == link.ThoughtIdA)
                            {
                                logger.Warn(LogMessage.Create($"Thought {link.ThoughtIdB} ({thoughtB.Name}) had an invalid supertype {link.ThoughtIdA}. Its supertype will be set to null."));
                                thoughtB.TypeId = null;
                                runContext.DataConnection.UpdateSyncable(thoughtB);
                                runContext.Evictor.WithThoughts(thoughtB.Id);
                                runContext.Evictor.WithTypesRefresh();
                            }
                        }
                    }
                    else if (thoughtsForTheLink.Count == 2 && link.Meaning == LinkMeaning.TypeOf || link.Meaning == LinkMeaning.InstanceOf)
                    {
                        if ((link.Meaning == LinkMeaning.TypeOf || link.Meaning == LinkMeaning.InstanceOf) && thoughtAExists && thoughtBExists)
                        {
                            var thoughtB = thoughtsForTheLink.Single(t => t.Id == link.ThoughtIdB);
                            var refType = thoughtB.TypeId;
                            // This is a nullable comparison, so a null TypeId also counts as a
                            // mismatch. Example: A is type X and B.TypeId is null, so null != X
                            // and the link is deleted.
                            if (refType != link.ThoughtIdA)
                            {
                                shouldDelete = true;
                                logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} connects a Thought to a Type but the Type Id does not match. It will be deleted. TypeIdB: {thoughtB.TypeId} does not match IdA: {link.ThoughtIdA}"));
                            }
                        }
                    }
                }

                if (!shouldDelete)
                {
                    // Lists the stored links between the pair. Links already marked deleted are
                    // dropped so they are not counted as duplicates.
                    var existingLinks = runContext.DataConnection.GetLinksBetweenThoughts(link.ThoughtIdA, link.ThoughtIdB);
                    existingLinks.RemoveAll(l => runContext.DataConnection.IsDeleted<Link>(l.Id));
                    // there only should be 1 link between the two thoughts
                    if (existingLinks.Count > 1)
                    {
                        // The first live link other than the current one survives, and the current
                        // link is the one merged away. Example: live links L1 (current) and L2
                        // give keepLinkId = L2.
                        var keepLinkId = existingLinks.Select(l => l.Id).ToList().Where(i => i != link.Id).FirstOrDefault();
                        logger.Warn(LogMessage.Create($"Two or more links exist between thoughtA: {link.ThoughtIdA} and thoughtB: {link.ThoughtIdB}. Link: {link.Id} will be merged into link: {keepLinkId}."));
                        // The callback receives a link id and returns markdown for that link's
                        // notes. It initializes a temporary BrainContext on the run's brain and
                        // uninitializes it before returning. The markdown is empty if the link
                        // cannot be found.
                        brainLogic.MergeLinks(runContext.BrainTransaction, link.Id, keepLinkId, false, linkId =>
                        {
                            var context = dependencyResolver.Resolve<BrainContext>();
                            context.Init(runContext.Brain);
                            var deletedLink = context.GetLink(linkId).Link;
                            string markdown = string.Empty;
                            if (deletedLink != null)
                            {
                                markdown = context.GetMarkdownForNotes(deletedLink.Id, Core.Model.Attachment.SourceKind.Link, out string notesDir, out DateTime updatedDate, true);
                                // because these images are not defined in a markdown file, they don't get moved to .data/md-images
                                var notesFiles = Directory.EnumerateFiles(context.Brain.BrainFilePathResolver.ResolveNotesDirectory(deletedLink.Id)).ToList();
                                foreach (var file in notesFiles)
                                {
                                    // Example: for a notes file named a.png, the text
                                    // ](Notes/a.png becomes ](.data/md-images/a.png. This is
                                    // repeated for every file in the link's notes directory.
                                    markdown = markdown.Replace($"](Notes/{Path.GetFileName(file)}", $"](.data/md-images/{Path.GetFileName(file)}");
                                }
                            }
                            context.Uninitialize();
                            return markdown;
                        });
                        // Marks the current link for the tombstoned delete at the end and skips
                        // the meaning fixes below for it.
                        doMoveNotesAndAttachments = true;
                    }
                }

                if (!shouldDelete && !doMoveNotesAndAttachments)
                {
                    // fix the meaning if it's invalid
                    link = runContext.DataConnection.Get<Link>(link.Id);
                    var thoughtIds = new HashSet<Guid>
                    {
                        link.ThoughtIdA,
                        link.ThoughtIdB
                    };
                    var thoughtsForTheLink = runContext.DataConnection.GetThoughts(thoughtIds);
                    var thoughtA = thoughtsForTheLink.FirstOrDefault(t => t.Id == link.ThoughtIdA);
                    var thoughtB = thoughtsForTheLink.FirstOrDefault(t => t.Id == link.ThoughtIdB);

                    // If either endpoint is missing, for example on a surviving System or HasEvent
                    // link, no meaning is changed and the link is not saved.
                    if (thoughtA != null && thoughtB != null)
                    {
                        // A TypeOf link is left alone only when both ends are Types and its
                        // relation is Child or Parent. Every other case enters the block below and
                        // is marked dirty, even a case that no inner branch rewrites.
                        if (link.Meaning == LinkMeaning.TypeOf)
                        {
                            bool aIsType = thoughtA.Kind == ThoughtKind.Type;
                            bool bIsType = thoughtB.Kind == ThoughtKind.Type;

                            if ((link.Relation != LinkRelation.Child && link.Relation != LinkRelation.Parent) || !aIsType || !bIsType)
                            {
                                // Example: A and B are both Types with a Jump relation, so a
                                // hierarchy meaning is dropped and the link becomes Normal.
                                if (aIsType && bIsType && link.Relation == LinkRelation.Jump)
                                {
                                    link.Meaning = LinkMeaning.Normal;
                                    logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation} connects two Types. Link meaning will be set to Normal."));
                                }
                                else if (!(aIsType && bIsType))
                                {
                                    // With a Child relation A is treated as the type side. If A is
                                    // not a Type the link becomes Normal; if A is a Type and B is
                                    // not, it becomes InstanceOf.
                                    if (link.Relation == LinkRelation.Child)
                                    {
                                        if (!aIsType)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Type. Link meaning will be set to Normal. IdA: {link.ThoughtIdA} is Type: {aIsType} IbB: {link.ThoughtIdB} is Type: {bIsType}"));
                                        }
                                        else if (!bIsType)
                                        {
                                            link.Meaning = LinkMeaning.InstanceOf;
                                            logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Type. Link meaning will be set to InstanceOf. IdA: {link.ThoughtIdA} is Type: {aIsType} IbB: {link.ThoughtIdB} is Type: {bIsType}"));
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Parent)
                                    {
                                        // With a Parent relation the roles swap and B is the type
                                        // side. If B is a Type and A is not, the link becomes
                                        // InstanceOf; if B is not a Type, it becomes Normal,
                                        // whatever A is.
                                        if (!aIsType && bIsType)
                                        {
                                            link.Meaning = LinkMeaning.InstanceOf;
                                            logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Type. Link meaning will be set to InstanceOf. IdA: {link.ThoughtIdA} is Type: {aIsType} IbB: {link.ThoughtIdB} is Type: {bIsType}"));
                                        }
                                        else if (!bIsType)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Type. Link meaning will be set to Normal. IdA: {link.ThoughtIdA} is Type: {aIsType} IbB: {link.ThoughtIdB} is Type: {bIsType}"));
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Jump)
                                    {
                                        link.Meaning = LinkMeaning.Normal;
                                        logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Type. Link meaning will be set to Normal. IdA: {link.ThoughtIdA} is Type: {aIsType} IbB: {link.ThoughtIdB} is Type: {bIsType}"));
                                    }
                                }
                                isDirty = true;
                            }
                        }
                        else if (link.Meaning == LinkMeaning.HasSubTag)
                        {
                            // Applies the TypeOf rules above with Tag in place of Type and HasTag
                            // in place of InstanceOf. Only two Tags joined by Child or Parent keep
                            // HasSubTag.
                            bool aIsTag = thoughtA.Kind == ThoughtKind.Tag;
                            bool bIsTag = thoughtB.Kind == ThoughtKind.Tag;

                            if ((link.Relation != LinkRelation.Child && link.Relation != LinkRelation.Parent) || !aIsTag || !bIsTag)
                            {
                                if (aIsTag && bIsTag && link.Relation == LinkRelation.Jump)
                                {
                                    link.Meaning = LinkMeaning.Normal;
                                    logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation} connects two Tags. Link meaning will be set to Normal."));
                                }
                                else if (!(aIsTag && bIsTag))
                                {
                                    if (link.Relation == LinkRelation.Child)
                                    {
                                        if (!aIsTag)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Tag. Link meaning will be set to Normal. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                        }
                                        else if (!bIsTag)
                                        {
                                            link.Meaning = LinkMeaning.HasTag;
                                            logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Tag. Link meaning will be set to HasTag. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Parent)
                                    {
                                        if (!aIsTag && bIsTag)
                                        {
                                            link.Meaning = LinkMeaning.HasTag;
                                            logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Tag. Link meaning will be set to HasTag. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                        }
                                        else if (!bIsTag)
                                        {
                                            link.Meaning = LinkMeaning.Normal;
                                            logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Tag. Link meaning will be set to Normal. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                        }
                                    }
                                    else if (link.Relation == LinkRelation.Jump)
                                    {
                                        link.Meaning = LinkMeaning.Normal;
                                        logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects one or more thoughts that is not a Tag. Link meaning will be set to Normal. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                    }
                                }
                                isDirty = true;
                            }
                        }
                        else if (link.Meaning == LinkMeaning.HasTag)
                        {
                            bool aIsTag = thoughtA.Kind == ThoughtKind.Tag;
                            bool bIsTag = thoughtB.Kind == ThoughtKind.Tag;
                            // A Type parent with a Tag child under HasTag is not repaired. Process
                            // throws instead, after logging, and leaves the flags unapplied.
                            if (thoughtA.Kind == ThoughtKind.Type && thoughtB.Kind == ThoughtKind.Tag && link.Relation == LinkRelation.Child)
                            {
                                logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects a {thoughtA.Kind} Thought to a {thoughtB.Kind} Thought with a Child link - this should not be possible. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                throw new Exception($"Tag is linked as child of a Type, which should not be possible: Thought A ({thoughtA.Id}) is a Type and Thought B ({thoughtB.Id}) is a Tag");
                            }

                            // A Jump link never keeps HasTag, whatever the Kinds of its two
                            // thoughts.
                            if (link.Relation == LinkRelation.Jump)
                            {
                                logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects a {thoughtA.Kind} Thought to a {thoughtB.Kind} Thought with a Jump link. Link meaning will be set to Normal. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                link.Meaning = LinkMeaning.Normal;
                                isDirty = true;
                            }
                            else if (thoughtA.Kind != ThoughtKind.Tag)
                            {
                                // A's Kind alone decides the new meaning here; the Child or Parent
                                // relation is not checked again.
                                if (thoughtA.Kind == ThoughtKind.Normal)
                                {
                                    logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects a Normal Thought as Parent to a {thoughtB.Kind} Thought as Child. Link meaning will be set to Normal. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                    link.Meaning = LinkMeaning.Normal;
                                }
                                else if (thoughtA.Kind == ThoughtKind.Type)
                                {
                                    // A Type parent becomes InstanceOf over a Normal child and
                                    // TypeOf over a Type child, and B's TypeId is pointed at A and
                                    // saved.
                                    if (thoughtB.Kind == ThoughtKind.Normal)
                                    {
                                        // Example: Type T is the parent and Normal N the child, so
                                        // the link becomes InstanceOf and N.TypeId is set to T. N
                                        // is saved at once, separately from the link.
                                        logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects a Type Thought as Parent to a Normal Thought as Child. Link meaning will be set to InstanceOf. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                        link.Meaning = LinkMeaning.InstanceOf;
                                        thoughtB.TypeId = thoughtA.Id;
                                        runContext.DataConnection.UpdateSyncable(thoughtB);
                                    }
                                    else if (thoughtB.Kind == ThoughtKind.Type)
                                    {
                                        logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects a Type Thought as Parent to a Type Thought as Child. Link meaning will be set to TypeOf. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                        link.Meaning = LinkMeaning.TypeOf;
                                        thoughtB.TypeId = thoughtA.Id;
                                        runContext.DataConnection.UpdateSyncable(thoughtB);
                                    }
                                }
                                // If A has a Kind other than Normal or Type, or A is a Type and B
                                // is neither Normal nor Type, the meaning stays HasTag. The link
                                // is still saved and evicted.
                                isDirty = true;
                            }
                            else if (thoughtB.Kind == ThoughtKind.Tag)
                            {
                                // we know for sure tag->tag is HasSubTag
                                logger.Warn(LogMessage.Create($"Link {link.Id} with meaning {link.Meaning} and relationship {link.Relation}, connects a Tag Thought as Parent to a Tag Thought as Child. Link meaning will be set to SubTagOf. IdA: {link.ThoughtIdA} is Tag: {aIsTag} IbB: {link.ThoughtIdB} is Tag: {bIsTag}"));
                                // When A is a Tag and B is not, no branch applies, so HasTag is
                                // kept and nothing is saved.
                                link.Meaning = LinkMeaning.HasSubTag;
                                isDirty = true;
                            }
                        }
                    }
                }
            }

            if (shouldDelete)
            {
                // No eviction happens on this path; only the self-link case evicted its thought
                // earlier.
                runContext.DataConnection.Delete<Link>(link);
                // need to insert a Tombstone to support sync
                var tombstone = Tombstone.CreateNew(link);
                runContext.DataConnection.Insert(tombstone);
                runContext.Messages.Add(Localization.GetText("DataIntegrity.LinkValidityDescription"));
            }
            else if (isDirty)
            {
                // Both endpoints and the type and tag caches are evicted. A meaning fix may also
                // have rewritten B's TypeId, as in the HasTag repair.
                runContext.DataConnection.UpdateSyncable(link);
                runContext.Evictor.WithLinks(link.Id);
                runContext.Evictor.WithTypesRefresh();
                runContext.Evictor.WithTagsRefresh();
                runContext.Evictor.WithThoughts(link.ThoughtIdA);
                runContext.Evictor.WithThoughts(link.ThoughtIdB);
                runContext.Messages.Add(Localization.GetText("DataIntegrity.LinkMeaningValidityDescription"));
            }
            else if (doMoveNotesAndAttachments)
            {
                // The merged-away link gets the same tombstoned delete as an invalid one. Unlike
                // the deletion path, it is evicted through WithDeletedLinks and reported with the
                // merge message.
                runContext.DataConnection.Delete<Link>(link);
                // need to insert a Tombstone to support sync
                var tombstone = Tombstone.CreateNew(link);
                runContext.DataConnection.Insert(tombstone);
                runContext.Evictor.WithDeletedLinks(link.Id);
                runContext.Messages.Add(Localization.GetText("DataIntegrity.LinkMergeDescription"));
            }
        }
    }
}
