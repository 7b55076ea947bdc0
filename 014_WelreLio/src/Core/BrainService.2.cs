/*
 * Pastes clipboard thoughts, links and other links under a target thought in the context's brain,
 * in up to two steps. Paste checks edit rights. Without keepIds, content from the same brain is
 * saved at once with fixed merge decisions, while content from another brain has its ids rewritten
 * for the target brain. The final ids are then looked up in the repository; any hit stops the
 * save, stores the content in __xxxx___xxx_xxxx_xx____ and returns the clashing items by name.
 * PasteCached reads stored content back and saves it with the caller's MergeDecisions, and both
 * routes save through SaveContent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Clipboard;
using WelreLio.Core.Results;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core;

public partial class BrainService
{
    // Called in this class and defined nowhere: joined to the project decoder.
    private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Returns an empty PasteConflicts when the content was saved, or a filled one when nothing was
    /// saved and the caller must decide per item. The thoughts and links inside content are changed
    /// in place, so the caller's object no longer holds the source ids afterwards.
    /// </summary>
    public Result<PasteConflicts> Paste(BrainContext context, Guid targetThoughtId, ClipboardContent content,
        bool keepIds, bool force)
    {
        var brain = context.Brain;
        if (!brain.CanEdit)
        {
            return Failure<Result<PasteConflicts>>.NotAuthorized();
        }

        // The source brain is only compared with the target when keepIds is false; on a match the
        // paste is saved at once and never reports conflicts.
        if (!keepIds)
        {
            brain = content.SourceBrain;
            if (brain.Id == context.BrainId)
            {
                var decisions = new MergeDecisions();
                foreach (var thought in content.Thoughts)
                {
                    // Tags and types reuse the stored item while every other thought is restored,
                    // so pasting into its own brain brings thoughts back instead of copying them.
                    if (thought.Kind == ThingKind.Tag || thought.Kind == ThingKind.Type)
                    {
                        decisions.Thoughts.Add(thought.Id, MergeAction.UseExisting);
                    }
                    else
                    {
                        decisions.Thoughts.Add(thought.Id, MergeAction.Restore);
                    }
                }

                foreach (var link in content.OtherLinks)
                {
                    decisions.OtherLinks.Add(link.Id, MergeAction.UseExisting);
                }

                // force is passed on here and in the no-conflict save below, whereas PasteCached
                // always passes false.
                var sameBrainResult = SaveContent(context, targetThoughtId, content, decisions, keepIds, force);
                if (!sameBrainResult.HasErrors())
                {
                    return Result<PasteConflicts>.Success(new PasteConflicts());
                }

                return Failure<Result<PasteConflicts>>.FromErrors(sameBrainResult.Errors);
            }
        }

        // Reached without keepIds only for a different source brain. Each thought id and type id
        // is replaced by GuidKeys.ConvertKey of the target brain id and the old id's text, and the
        // links below use the same call on the same inputs so they still match the renamed
        // thoughts.
        if (!keepIds)
        {
            foreach (var thought in content.Thoughts)
            {
                thought.Id = GuidKeys.ConvertKey(context.BrainId, thought.Id.ToString());

                if (thought.TypeId != null)
                {
                    thought.TypeId = GuidKeys.ConvertKey(context.BrainId, thought.TypeId.Value.ToString());
                }
            }

            __xx_x_xxx_xxx___xx_x__x.LogInfo(
                LogText.Format(Unscramble("kg{w\u0010p", ""), Array.Empty<object>()), 5180);

            foreach (var link in content.Links)
            {
                // Every link gets a fresh random id, so a pasted link is unlikely to match a
                // stored link in this case.
                link.Id = Guid.NewGuid();

                // An endpoint equal to targetThoughtId is left as is, so links attached to the
                // paste target stay attached to it.
                if (link.ThoughtIdA != targetThoughtId)
                {
                    link.ThoughtIdA = GuidKeys.ConvertKey(context.BrainId, link.ThoughtIdA.ToString());
                }

                if (link.ThoughtIdB != targetThoughtId)
                {
                    link.ThoughtIdB = GuidKeys.ConvertKey(context.BrainId, link.ThoughtIdB.ToString());
                }

                if (link.TypeId != null)
                {
                    link.TypeId = GuidKeys.ConvertKey(context.BrainId, link.TypeId.Value.ToString());
                }
            }

            // Other links keep a converted id instead of a random one, so the lookup below can
            // find them again.
            foreach (var link in content.OtherLinks)
            {
                link.Id = GuidKeys.ConvertKey(context.BrainId, link.Id.ToString());
            }
        }

        // The lookups use the ids as they stand after any conversion; the true flag is passed the
        // same way for the endpoint lookup below.
        var existingThoughts = context.Repository.GetThoughts(
            content.Thoughts.Select(thought => thought.Id).ToHashSet(),
            true);
        var existingLinks = context.Repository.GetByIds<Link>(
            content.Links.Select(link => link.Id).ToHashSet());
        var existingOtherLinks = context.Repository.GetByIds<Link>(
            content.OtherLinks.Select(link => link.Id).ToHashSet());

        // If any pasted id is already stored, nothing is saved in this call.
        if (existingThoughts.Count > 0 || existingLinks.Count > 0 || existingOtherLinks.Count > 0)
        {
            var conflicts = new PasteConflicts()
            {
                SourceName = content.SourceName
            };
            foreach (var existingThought in existingThoughts)
            {
                // Single expects exactly one pasted thought per stored id and throws when none or
                // several match. Kinds other than Normal, Type and Tag are not reported.
                var thought = content.Thoughts.Single(candidate => candidate.Id == existingThought.Id);
                if (thought.Kind == ThingKind.Normal)
                {
                    // A Normal thought is reported as forgotten when its stored copy has
                    // ForgottenDateTime set, otherwise as existing.
                    if (existingThought.ForgottenDateTime != null)
                    {
                        conflicts.ForgottenThoughts.Add(thought.Id, thought.Name);
                    }
                    else
                    {
                        conflicts.ExistingThoughts.Add(thought.Id, thought.Name);
                    }
                }
                else if (thought.Kind == ThingKind.Type)
                {
                    conflicts.ExistingTypes.Add(thought.Id, thought.Name);
                }
                else if (thought.Kind == ThingKind.Tag)
                {
                    conflicts.ExistingTags.Add(thought.Id, thought.Name);
                }
            }

            if (existingLinks.Count > 0)
            {
                // Both endpoints of every pasted link are fetched in one call, giving stored names
                // and forgotten state.
                var linkedThoughtIds = new HashSet<Guid>();
                foreach (var link in content.Links)
                {
                    linkedThoughtIds.Add(link.ThoughtIdA);
                    linkedThoughtIds.Add(link.ThoughtIdB);
                }

                var linkedThoughts = context.Repository.GetThoughts(linkedThoughtIds, true);
                foreach (var existingLink in existingLinks)
                {
                    var nameA = "";
                    var nameB = "";
                    // The label prefers the pasted thought's name and falls back to the stored
                    // thought's name.
                    var pastedA = content.Thoughts.SingleOrDefault(candidate => candidate.Id == existingLink.ThoughtIdA);
                    if (pastedA != null)
                    {
                        nameA = pastedA.Name;
                    }
                    else
                    {
                        nameA = linkedThoughts.Single(candidate => candidate.Id == existingLink.ThoughtIdA).Name;
                    }

                    var pastedB = content.Thoughts.SingleOrDefault(candidate => candidate.Id == existingLink.ThoughtIdB);
                    if (pastedB != null)
                    {
                        nameB = pastedB.Name;
                    }
                    else
                    {
                        nameB = linkedThoughts.Single(candidate => candidate.Id == existingLink.ThoughtIdB).Name;
                    }

                    // Both endpoints must be among the stored thoughts fetched above, since Single
                    // throws otherwise; the link counts as forgotten when either endpoint is
                    // forgotten.
                    var thoughtA = linkedThoughts.Single(candidate => candidate.Id == existingLink.ThoughtIdA);
                    var thoughtB = linkedThoughts.Single(candidate => candidate.Id == existingLink.ThoughtIdB);
                    if (thoughtA.ForgottenDateTime != null || thoughtB.ForgottenDateTime != null)
                    {
                        // Keyed by link id, the value joins the two endpoint names around a
                        // decoded separator.
                        conflicts.ForgottenLinks.Add(existingLink.Id, nameA + Unscramble("\u001Ehamz", "FËÖUüJ\u0001 ") + nameB);
                    }
                    else
                    {
                        conflicts.ExistingLinks.Add(existingLink.Id, nameA + Unscramble("", "S¡ÌÕè\r~¬fÇña") + nameB);
                    }
                }
            }

            if (existingOtherLinks.Count > 0)
            {
                foreach (var link in existingOtherLinks)
                {
                    conflicts.ExistingOtherLinks.Add(link.Id, link.Name);
                }
            }

            // The content is kept with its converted ids, so PasteCached can save it later with
            // the caller's decisions.
            __xxxx___xxx_xxxx_xx____.StoreClipboardContent(content);
            return Result<PasteConflicts>.Success(conflicts);
        }

        // No pasted id is stored yet, so an empty MergeDecisions is passed.
        var saveResult = SaveContent(context, targetThoughtId, content, new MergeDecisions(), keepIds, force);
        if (saveResult.HasErrors())
        {
            return Failure<Result<PasteConflicts>>.FromErrors(saveResult.Errors);
        }

        return Result<PasteConflicts>.Success(new PasteConflicts());
    }

    /// <summary>
    /// Second step after Paste reported conflicts: it reads the content that Paste stored, saves it
    /// with the caller's decisions without force, and returns that content on success or the save
    /// errors on failure.
    /// </summary>
    public Result<ClipboardContent> PasteCached(BrainContext context, Guid targetThoughtId, Guid contentId,
        MergeDecisions decisions, bool keepIds)
    {
        if (!context.Brain.CanEdit)
        {
            return Failure<Result<ClipboardContent>>.NotAuthorized();
        }

        var content = __xxxx___xxx_xxxx_xx____.GetClipboardContent(contentId);

        var saveResult = SaveContent(context, targetThoughtId, content, decisions, keepIds, false);
        if (saveResult.IsSuccess())
        {
            return Result<ClipboardContent>.Success(content);
        }

        return Failure<Result<ClipboardContent>>.FromErrors(saveResult.Errors);
    }
}
