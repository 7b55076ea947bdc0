/*
 * Reads and edits the links between thoughts in the `Thought` class. `GetLinkedThoughtIds` gathers
 * the target ids of a thought's links and keeps only those that a thought search also returns.
 * `ChangeLinkName`, `ChangeLinkColor`, `ChangeLinkThickness` and `ChangeLinkRelation` share one
 * sequence: write-access check, load the link, open an undo step, queue a sync item, invalidate
 * the cache, call `BeforeChange`, capture the old value, assign and store, log old against new,
 * then call `AfterChange`. Any exception in these four is logged, then rethrown under an attached
 * debugger or returned as a failure response carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Core.Responses;
using WelreLio.Core.Synchronization;
using WelreLio.Drawing;
using WelreLio.Logging.Interface;

namespace WelreLio.Core;

public partial class Thought
{
    // Called in this class and defined nowhere: joined to the project decoder.
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Result order follows link modification time, and an id reached by several links is kept
    /// once. Example: links to B1 (t=3), B2 (t=1) and B1 (t=5) order as B2, B1, B1. `Distinct`
    /// keeps first occurrences, giving B2, B1. If the search returns only B1, the answer is [B1].
    /// </summary>
    public BrainResponse<List<Guid>> GetLinkedThoughtIds(
        ThoughtQuery query)
    {
        // An invalid query returns `NotAvailable` before any connection is opened.
        if (!query.IsValid)
            return ResponseFactory<BrainResponse<List<Guid>>>.NotAvailable();
        // The using block disposes the connection on every return path, including the failure
        // return.
        using (var connection =
                   ____xx_xx___x_xx_xxxxxx_.OpenConnection(query))
        {
            var thoughtIds = connection
                .GetLinks(LinkFilter.ForThought(query.ThoughtId))
                .OrderBy(static link => link.ModificationDateTime)
                .Select(static link => link.ThoughtIdB)
                .Distinct()
                .ToList();
            // The deduplicated candidate ids are handed to the search as a set.
            var result = SearchThoughts(query, new HashSet<Guid>(thoughtIds), true);
            if (!result.IsSuccess())
            {
                ___x___x____xxxxxx__x__x.Log(
                    LogMessage.Format(DecodeString("", "èÃäPÌøSè8\u009EB"), Array.Empty<object>()), 6581);
                return ResponseFactory<BrainResponse<List<Guid>>>.Failure(new[]
                {
                    DecodeString("", "Ö (Z\u0082IYM")
                });
            }
            // `Intersect` keeps the order of `thoughtIds` and drops any id the search did not
            // return.
            thoughtIds = thoughtIds.Intersect(
                result.Thoughts.Select(static thought => thought.Id))
                .ToList();
            return BrainResponse<List<Guid>>.Success(
                thoughtIds);
        }
    }
    /// <summary>
    /// Renames a link and records the change for undo, sync and the modification log, returning the
    /// updated link.
    /// </summary>
    public BrainResponse ChangeLinkName(
        BrainSession brain,
        Guid linkId, string name)
    {
        // Without write access, the method returns `NotAvailable` before the link is loaded or
        // anything is recorded.
        if (!brain.Access.CanWrite)
            return ResponseFactory<BrainResponse>.NotAvailable();
        try
        {
            var link = brain.Store.Get<Link>(
                linkId);
            // The name is normalized before it is assigned, so the stored value and the logged new
            // value are the normalized form. The logged previous value is the name as it was
            // stored.
            name = TextNormalizer.Normalize(name);
            brain.BeginUndoStep(
                DecodeString("", "Ü~hþC\u0082ð\u0091"), Array.Empty<string>());
            // Syncing and cache invalidation are queued before the link is mutated.
            brain.Sync.Queue.AddLink(new LinkSyncItem(link.Id));
            brain.Cache.InvalidateLinks(new[]
            {
                linkId
            });
            // `BeforeChange` sees the link before its field is written, and `AfterChange` sees it
            // after the store update; the two calls bracket the mutation.
            brain.Sync.BeforeChange<Link>(link, ChangeKind.Update);
            // The old value must be read before the assignment, otherwise both sides of the logged
            // modification would hold the new name.
            var previousValue = link.Name;
            link.Name = name;
            brain.Store.Update<Link>(link, true, false);
            LogModification(
                brain, link, Modification.ModificationType.ChangedName, previousValue,
                link.Name);
            brain.Sync.AfterChange<Link>(link, ChangeKind.Update);
            return BrainResponse.FromLink(link);
        }
        catch (Exception ex)
        {
            ___x___x____xxxxxx__x__x.Log(
                LogMessage.Format(DecodeString("j(b", ""), new object[] { ex }), 6617);
            // `throw;` rethrows with the original stack trace while a debugger is attached.
            // Otherwise the caller gets a failure response holding only the exception message.
            if (System.Diagnostics.Debugger.IsAttached)
                throw;
            return ResponseFactory<BrainResponse>.Failure(new[] { ex.Message });
        }
    }
    /// <summary>
    /// A null color is accepted and stored as is.
    /// </summary>
    public BrainResponse ChangeLinkColor(
        BrainSession brain,
        Guid linkId, Color? color)
    {
        if (!brain.Access.CanWrite)
            return ResponseFactory<BrainResponse>.NotAvailable();
        try
        {
            var link = brain.Store.Get<Link>(
                linkId);
            brain.BeginUndoStep(
                DecodeString("", "\u001APQ}:Í£ÎpéP"), Array.Empty<string>());
            brain.Sync.Queue.AddLink(new LinkSyncItem(link.Id));
            brain.Cache.InvalidateLinks(new[]
            {
                linkId
            });
            brain.Sync.BeforeChange<Link>(link, ChangeKind.Update);
            // Both the old and the new color go through `FormatColor`, so the two logged values
            // share one text format.
            var previousValue = FormatColor(link.Color);
            link.Color = color;
            brain.Store.Update<Link>(link, true, false);
            LogModification(
                brain, link, Modification.ModificationType.ChangedColor, previousValue,
                FormatColor(link.Color));
            brain.Sync.AfterChange<Link>(link, ChangeKind.Update);
            return BrainResponse.FromLink(link);
        }
        catch (Exception ex)
        {
            ___x___x____xxxxxx__x__x.Log(
                LogMessage.Format(DecodeString("Eu1", ""), new object[] { ex }), 6652);
            if (System.Diagnostics.Debugger.IsAttached)
                throw;
            return ResponseFactory<BrainResponse>.Failure(new[] { ex.Message });
        }
    }
    /// <summary>
    /// The thickness is stored without any range check in this method.
    /// </summary>
    public BrainResponse ChangeLinkThickness(
        BrainSession brain, Guid linkId,
        int thickness)
    {
        if (!brain.Access.CanWrite)
            return ResponseFactory<BrainResponse>.NotAvailable();
        try
        {
            var link = brain.Store.Get<Link>(
                linkId);
            brain.BeginUndoStep(
                DecodeString("øÚß\u00ADç\u0083²ª©\u0085\u009D\u0091VaytuKI@I", ""), Array.Empty<string>());
            brain.Sync.Queue.AddLink(new LinkSyncItem(link.Id));
            brain.Cache.InvalidateLinks(new[]
            {
                linkId
            });
            brain.Sync.BeforeChange<Link>(link, ChangeKind.Update);
            var previousValue = link.Thickness.ToString();
            link.Thickness = thickness;
            brain.Store.Update<Link>(link, true, false);
            LogModification(
                brain, link, Modification.ModificationType.ChangedThickness, previousValue,
                link.Thickness.ToString());
            brain.Sync.AfterChange<Link>(link, ChangeKind.Update);
            return BrainResponse.FromLink(link);
        }
        catch (Exception ex)
        {
            ___x___x____xxxxxx__x__x.Log(
                LogMessage.Format(DecodeString("¢Ð\u009A", "¿9\u000CÔ\u00A0¦\u0013\r"), new object[] { ex }), 6687);
            if (System.Diagnostics.Debugger.IsAttached)
                throw;
            return ResponseFactory<BrainResponse>.Failure(new[] { ex.Message });
        }
    }
    /// <summary>
    /// Unlike the other change methods, this one also queues sync items for both endpoint thoughts
    /// and invalidates their cache entries, besides the link itself.
    /// </summary>
    private BrainResponse ChangeLinkRelation(
        BrainSession brain, Guid linkId,
        LinkRelation relation)
    {
        if (!brain.Access.CanWrite)
            return ResponseFactory<BrainResponse>.NotAvailable();
        try
        {
            var link = brain.Store.Get<Link>(
                linkId);
            brain.BeginUndoStep(
                DecodeString("\u0011%66N4\u000B\u00010êäúÊúÊÌÀÒ\u00AD§", "ruÃ\u0098â\u0089[0"), Array.Empty<string>());
            brain.Sync.Queue.AddLink(new LinkSyncItem(link.Id));
            brain.Sync.Queue.AddThought(ThoughtSyncItem.For(link.ThoughtIdA));
            brain.Sync.Queue.AddThought(ThoughtSyncItem.For(link.ThoughtIdB));
            brain.Cache.InvalidateLinks(new[]
            {
                linkId
            });
            brain.Cache.InvalidateThoughts(new[]
            {
                link.ThoughtIdA,
                link.ThoughtIdB
            });
            brain.Sync.BeforeChange<Link>(link, ChangeKind.Update);
            // The relation is logged through `ToString` both before and after the assignment, so
            // both logged values share one format.
            var previousValue = link.Relation.ToString();
            link.Relation = relation;
            brain.Store.Update<Link>(link, true, false);
            LogModification(
                brain, link, Modification.ModificationType.ChangedRelation, previousValue,
                link.Relation.ToString());
            brain.Sync.AfterChange<Link>(link, ChangeKind.Update);
            return BrainResponse.FromLink(link);
        }
        catch (Exception ex)
        {
            ___x___x____xxxxxx__x__x.Log(
                LogMessage.Format(DecodeString("Ì\u008E¸", " éÏÝd·\u0092ª)E\u0084!"), new object[] { ex }), 6725);
            if (System.Diagnostics.Debugger.IsAttached)
                throw;
            return ResponseFactory<BrainResponse>.Failure(new[] { ex.Message });
        }
    }
}
