/*
 * Links a parent thought to each thought in a list by creating or reattaching relations in the
 * thread's store, and returns a result that points to the first relation it touched. Each child is
 * checked in turn. A relation that already exists in either direction is reattached under the
 * requested relation name, or it is skipped. Otherwise DetermineRelation picks the source, the
 * target, the relation name and the meaning, and a new ThoughtRelation is inserted and tracked.
 * Cached relation data, when supplied, lends the new relation its look and attachments. After the
 * loop the index records the touched relations and recalculates the properties of the source and
 * target thoughts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Caching;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Core;

public partial class MemoryComposer
{
    /// <summary>
    /// Create memory information from a bunch of thoughts.
    /// </summary>
    /// <param name="thread">Thread to use for memory creation - contains welrelio, the store and the workspace of the outer caller.</param>
    /// <param name="parentThought">Parent node thought.</param>
    /// <param name="thoughts">Child node thoughts to put as memory.</param>
    /// <param name="relationName">Requested relation between the parent and its children.</param>
    /// <param name="reattachOpposite">Attach thoughts again whose relation already exists in the opposite direction.</param>
    /// <param name="cachedChildren">Auxiliary parameter with cached child relations and their attachments.</param>
    /// <param name="cachedChildRelations">Auxiliary parameter with child item relations. The important thing for this parameter is content.</param>
    /// <param name="cachedChildTypesAndTags">Auxiliary parameter with child item type and tags. The important thing for this parameter is content.</param>
    /// <param name="cachedChildLinks">Auxiliary parameter with child item links. The important thing for this parameter is content.</param>
    private MemoryResult CreateMemoryFromChildren(BrainThread thread, Thought parentThought, List<Thought> thoughts, ThoughtRelationName relationName, bool reattachOpposite, Dictionary<ThoughtRelation, List<ThoughtAttachment>> cachedChildren = null, Dictionary<Guid, List<ChildThoughtInformation>> cachedChildRelations = null, Dictionary<Guid, string> cachedChildTypesAndTags = null, Dictionary<Guid, List<string>> cachedChildLinks = null, Func<Guid, string> cachedThoughtOutputs = null)
    {
        // An invalid brain returns before any logging, cache removal or store access takes place.
        if (!thread.Brain.IsValid)
            return Outcome<MemoryResult>.Invalid();

        //If there is a single thought of type or tag, all thoughts will be ignored.
        if (!thread.Brain.IncludeTypesAndTags)
        {
            // This check covers the parent as well as every child. Before skipping, the memory for
            // the TypesAndTags setting is cleared, so a single Tag child among five still causes a
            // Skipped result and no relation at all.
            if (parentThought.Kind == ThoughtKind.Type || parentThought.Kind == ThoughtKind.Tag || thoughts.Where(p => p.Kind == ThoughtKind.Type || p.Kind == ThoughtKind.Tag).Count() > 0)
            {
                _DataCore.ClearMemory(Setting.TypesAndTags);
                return Outcome<MemoryResult>.Skipped();
            }
        }

        // This flag is read only by the single-child hierarchy warning further down.
        bool withoutWorkspace = thread.Workspace == null;
        // The log message is chosen by priority: a Tag parent wins whatever the count, then more
        // than one child, and otherwise the brain import message.
        if (parentThought.Kind == ThoughtKind.Tag)
            thread.LogInformation(WelreLioConstants.ImportingThoughtsToTag);
        else if (thoughts.Count > 1)
            thread.LogInformation(WelreLioConstants.ImportingManyThoughts);
        else
            thread.LogInformation(WelreLioConstants.ImportingThoughtsBrain);

        // The parent's cache entry is dropped once, up front, because its relations are about to
        // change.
        thread.Workspace.Cache.Remove(CacheKeys.ForThought(parentThought.Id));

        // These sets gather distinct source and target thoughts, so each one is recalculated once
        // after the loop.
        HashSet<Thought> sourceThoughts = new HashSet<Thought>();
        HashSet<Thought> targetThoughts = new HashSet<Thought>();
        // Ids of created or reattached relations, in processing order. The first one becomes the
        // returned memory result.
        List<Guid> createdOrUpdatedChildren = new List<Guid>();
        foreach (Thought thought in thoughts)
        {
            //Cannot attach thoughts to its parent.
            if (parentThought.Id == thought.Id)
            {
                // A child with the parent's Id is logged and skipped, and it adds nothing to any
                // collection.
                _Logger.LogInformation(LogText.Format(string.Concat(WelreLioConstants.CannotAttachSameThoughtAsParent, $"{parentThought.Id}", WelreLioConstants.CannotAttachSameThoughtAsParentEnd)));
                continue;
            }

            ThoughtRelation relation = null;

            //Test if the relation already exists.
            if (CheckIfRelationExists(thread, parentThought, thought))
            {
                // The forward direction is looked up first and the reverse one is the fallback, so
                // the forward relation is used when both exist.
                ThoughtRelation trelation = thread.Store.GetRelation(parentThought.Id, thought.Id) ?? thread.Store.GetRelation(thought.Id, parentThought.Id);

                // If reattaching with the requested relation name fails, the child is logged and
                // skipped without recording an id.
                if (!AttachThoughtToThought(thread, trelation.Id, parentThought.Id, thought.Id, relationName).IsSuccessful())
                {
                    _Logger.LogInformation(LogText.Format(string.Concat(WelreLioConstants.ExamineIfAlreadyAttached, $"{trelation.Id}")));
                    continue;
                }
                createdOrUpdatedChildren.Add(trelation.Id);
                continue;
            }
            else
            {
                // A forward relation found on this branch is only logged and left unchanged.
                relation = thread.Store.GetRelation(parentThought.Id, thought.Id);
                if (relation != null)
                {
                    _Logger.LogInformation(LogText.Format(string.Concat(WelreLioConstants.RelationAlreadyExists, $"{relation.Id}")));
                    continue;
                }
                //Test if the opposite relation already exists.
                else
                {
                    // A reverse relation is reattached only when reattachOpposite is true, and is
                    // otherwise logged as ignored. In every case the loop moves on without
                    // creating a new relation.
                    relation = thread.Store.GetRelation(thought.Id, parentThought.Id);
                    if (relation != null)
                    {
                        if (reattachOpposite)
                        {
                            if (!AttachThoughtToThought(thread, relation.Id, parentThought.Id, thought.Id, relationName).IsSuccessful())
                            {
                                _Logger.LogInformation(LogText.Format(string.Concat(WelreLioConstants.ExamineIfOppositeAlreadyAttached, $"{relation.Id}")));
                                continue;
                            }
                            createdOrUpdatedChildren.Add(relation.Id);
                            continue;
                        }
                        _Logger.LogInformation(LogText.Format(string.Concat(WelreLioConstants.OppositeRelationIgnored, $"{relation.Id}")));
                        continue;
                    }
                }
            }

            // Only children that are about to get a brand-new relation have their cache entry
            // removed here.
            thread.Workspace.Cache.Remove(CacheKeys.ForThought(thought.Id));
            ThoughtKindAssesmentResultPossible resultResult = ThoughtKindAssesmentResultPossible.NothingImportant;
            // The type ids are saved before DetermineRelation returns the source and target, and
            // they are reassigned once it has done so.
            Guid? parentThoughtType = parentThought.TypeId;
            Guid? thoughtType = thought.TypeId;

            //Figure out thought and its parent related.
            Result validationResult = DetermineRelation(thread, parentThought, thought, relationName, out Thought source, out Thought target, out ThoughtRelationName thoughtRelation, out resultResult, out bool reverse, true);
            if (!validationResult.IsSuccessful())
            {
                // Only the first error of a failed validation is logged, and the child is then
                // skipped.
                _Logger.LogInformation(LogText.Format(WelreLioConstants.CannotAttachThought + validationResult.Errors[0]));
                continue;
            }
            //Manipulate if reverse flag is important.
            source.TypeId = reverse ? thoughtType : parentThoughtType;
            target.TypeId = reverse ? parentThoughtType : thoughtType;

            // This is a warning only: the relation is still created below.
            if (withoutWorkspace && thoughts.Count == 1)
            {
                if (resultResult == ThoughtKindAssesmentResultPossible.Hierarchy || resultResult == ThoughtKindAssesmentResultPossible.Origo)
                {
                    thread.LogWarning(WelreLioConstants.CannotCreateTypeHierarchyError);
                }
            }

            sourceThoughts.Add(source);
            targetThoughts.Add(target);

            // The new relation runs from the source (A) to the target (B) and stores the assessed
            // meaning.
            ThoughtRelation newRelation = ThoughtRelation.Create();
            newRelation.BrainId = thread.BrainId;
            newRelation.ThoughtIdA = source.Id;
            newRelation.ThoughtIdB = target.Id;
            newRelation.Relation = thoughtRelation;
            newRelation.Meaning = resultResult;

            if (cachedChildren != null)
            {
                // This takes the first cached relation key that touches the child at either end.
                // When several match, the dictionary's key order decides.
                ThoughtRelation relationMaybe = cachedChildren.Keys.FirstOrDefault(p => p.ThoughtIdA == thought.Id || p.ThoughtIdB == thought.Id);
                if (relationMaybe != null)
                {
                    newRelation.Name = relationMaybe.Name;
                    newRelation.TypeId = relationMaybe.TypeId;
                    newRelation.Thickness = relationMaybe.Thickness;
                    newRelation.Color = relationMaybe.Color;

                    //Copy all attachments from one to another.
                    List<ThoughtAttachment> attachments = Retrieve(thread.Brain, newRelation.Id, newRelation.TraceId).Data.Attachments;
                    CopyAttachments(thread, relationMaybe.Id, newRelation.Id, relationMaybe.TraceId, newRelation.TraceId, cachedChildren[relationMaybe], cachedChildRelations[relationMaybe.Id], attachments, cachedThoughtOutputs, cachedChildTypesAndTags[relationMaybe.Id], cachedChildLinks[relationMaybe.Id], true);
                }
            }
            // The workspace change events are raised before the store insert, and the insert is
            // then tracked as Created under the relation's name.
            thread.Workspace.RaiseBeforeChange<ThoughtRelation>(newRelation, ThoughtStoreType.Delete);
            thread.Workspace.RaiseAfterChange<ThoughtRelation>(newRelation, ThoughtStoreType.Insert);
            thread.Store.Insert<ThoughtRelation>(newRelation);
            Track(thread, newRelation, TrackingEntry.ChangeType.Created, null, newRelation.Name);

            createdOrUpdatedChildren.Add(newRelation.Id);

            // For a Type source with a Hierarchy or Origo meaning, the target's TypeId becomes the
            // source's Id. The target is then updated in the store, tracked as SetType, evicted
            // from the cache and recalculated straight away.
            if (source.Kind == ThoughtKind.Type)
            {
                if (resultResult == ThoughtKindAssesmentResultPossible.Hierarchy || resultResult == ThoughtKindAssesmentResultPossible.Origo)
                {
                    thread.Workspace.RaiseBeforeChange<Thought>(target, ThoughtStoreType.Update);
                    target.TypeId = source.Id;
                    thread.Store.Update<Thought>(target, true, true);
                    Track(thread, target, TrackingEntry.ChangeType.SetType, null, source.Name);

                    thread.Workspace.RaiseAfterChange<Thought>(target, ThoughtStoreType.Update);

                    thread.Workspace.Cache.Remove(CacheKeys.ForThought(target.Id));

                    thread.Index.RecalculateThoughtProperties(new Guid[] { target.Id });
                }
            }
            // These index refreshes run once per qualifying child, so several Neighbor children
            // repeat UpdateThoughtUpwards and the relation cache clearing.
            if (resultResult == ThoughtKindAssesmentResultPossible.Origo)
            {
                thread.Index.ExchangeTypeThought();
                thread.Workspace.Cache.ClearTypeEntries();
            }
            if (resultResult == ThoughtKindAssesmentResultPossible.Neighbor)
            {
                thread.Index.UpdateThoughtUpwards();
                thread.Workspace.Cache.ClearRelationEntries();
            }
        }
        // The index bookkeeping happens once after the loop and covers every relation recorded
        // above.
        thread.Index.TrackRecentThought(createdOrUpdatedChildren.ToArray());
        thread.Index.RecalculateThoughtProperties(Enumerable.ToArray(sourceThoughts.Select(p => p.Id)));
        thread.Index.RecalculateThoughtProperties(Enumerable.ToArray(targetThoughts.Select(p => p.Id)));

        // The result carries the first created or updated relation id. When all children were
        // skipped, the fallback return below is used with the same true flag.
        if (Enumerable.Count(createdOrUpdatedChildren) > 0)
            return MemoryResult.FromThought(createdOrUpdatedChildren[0], true);
        return MemoryResult.FromThought(Guid.Empty, true);
    }

    /// <summary>
    /// This overload takes the brain and the store from the thread.
    /// </summary>
    private RelationResult LoadRelation(BrainThread thread, Guid relationId)
    {
        return LoadRelation(thread.Brain, thread.Store, relationId);
    }
}
