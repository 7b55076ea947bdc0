/*
 * Creates links from one source thought to each thought in a target list inside an editable brain,
 * and returns the id of the first link it created or re-related. For each target it skips
 * self-links. It re-relates an existing link when ShouldUpdateRelation asks for it, or when a
 * reverse link exists and updateExisting is set. Otherwise it prepares, records, inserts and logs
 * a new link, optionally copying name, look and attachments from a matching template link.
 * Per-thought cache entries are invalidated as it goes, and events for links and for both link
 * ends are raised once after the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Caching;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.Shared.Logging;

namespace WelreLio.Core
{
    public partial class BrainOperations
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Decrypt(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Leaves with ReadOnly or FeatureUnavailable before changing anything. The result carries
        /// linkIds[0] or Guid.Empty when no link was created or updated. For example, targets
        /// [source itself, T1, T2] where T1 gets a new link return T1's link id, since the
        /// self-target adds nothing.
        /// </summary>
        private LinkResult CreateLinks(BrainContext context, Thought source, List<Thought> targets, LinkRelation relation, bool updateExisting, Dictionary<Link, List<Attachment>> templateLinks = null, Dictionary<Guid, List<AttachmentFile>> filesByLink = null, Dictionary<Guid, string> notesByLink = null, Dictionary<Guid, List<string>> fileNamesByLink = null, Func<Guid, string> resolvePath = null)
        {
            bool noWorkspace;

            if (!context.Brain.IsEditable)
            {
                return OperationResult<LinkResult>.ReadOnly();
            }

            // Without the types-and-tags feature, a single type or tag anywhere among source and
            // targets blocks the whole call, not just that target.
            if (!context.Brain.HasTypesAndTags)
            {
                if (source.Kind == ThoughtKind.Type ||
                    source.Kind == ThoughtKind.Tag || targets.Where(target => target.Kind == ThoughtKind.Type || target.Kind == ThoughtKind.Tag).Count() > 0)
                {
                    ___x_x__x_xxx__x__x__x_.ShowUpgradeNotice(PremiumFeature.TypesAndTags);
                    return OperationResult<LinkResult>.FeatureUnavailable();
                }
            }

            // Taken before the loop, so the later single-target warning depends on whether the
            // context had a workspace on entry.
            noWorkspace = context.Workspace == null;

            // One undo description is set per call: a tag source wins first, then the choice
            // depends on whether there are several targets.
            if (source.Kind == ThoughtKind.Tag)
            {
                context.SetUndoDescription(Decrypt("You cannot edit tags! You must edit the one Type to update all referenced삷", "@\u000F\"¬@4«"), Array.Empty<string>());
            }
            else if (targets.Count > 1)
            {
                context.SetUndoDescription(Decrypt("¡\u0095ge?TvHFg^.,3#7\n\u0002", ",çÂ\u001EþUr\u0093Ý"), Array.Empty<string>());
            }
            else
            {
                context.SetUndoDescription(Decrypt("º\u0098\u0099j\"PhDI[Sq-%9", "4õbcy\u001AoÔ><ò"), Array.Empty<string>());
            }

            // The source is invalidated once up front because any branch of the loop may change
            // its links.
            context.Workspace.Cache.Invalidate(CacheKey.ForThought(source.Id));
            // Sets keep each thought once, so the closing events list a thought a single time even
            // when several new links touch it.
            var thoughtsA = new HashSet<Thought>();
            var thoughtsB = new HashSet<Thought>();
            var linkIds = new List<Guid>();

            foreach (var thought in targets)
            {
                var target = thought;

                // A self-link is only logged; the remaining targets are still processed.
                if (source.Id == target.Id)
                {
                    __x__xx_xxx__xx__xx_x__.Warn(LogMessage.Format(Decrypt("%\u000C\u001A\\ö©üþðÎ\u008CÇÒ®½¨¾©Ä", "þ}öò#|e") + String.Format("{0}", source.Id) + Decrypt("'zz<J^B]S ", "Ô1\nö`Ð"), Array.Empty<object>()), 2256);
                    continue;
                }

                // Here an existing link found in either direction gets the new relation instead of
                // a second link; only a successful update adds its id to linkIds.
                if (ShouldUpdateRelation(context, source, target))
                {
                    var existingLink = context.Repository.FindLink(source.Id, target.Id) ?? context.Repository.FindLink(target.Id, source.Id);

                    if (!UpdateLinkRelation(context, existingLink.Id, source.Id, target.Id, relation).IsSuccess())
                    {
                        __x__xx_xxx__xx__xx_x__.Warn(LogMessage.Format(Decrypt("", "ª=nM\u001E\r") + String.Format("{0}", existingLink.Id), Array.Empty<object>()), 2275);
                    }
                    else
                    {
                        linkIds.Add(existingLink.Id);
                    }

                    continue;
                }

                // A link already running from source to target is left as it is and logged.
                var link = context.Repository.FindLink(source.Id, target.Id);

                if (link != null)
                {
                    __x__xx_xxx__xx__xx_x__.Warn(LogMessage.Format(Decrypt("", "\u0005xq\u000F") + String.Format("{0}", link.Id), Array.Empty<object>()), 2285);
                    continue;
                }

                // A reverse link from target to source is re-related only when updateExisting is
                // true; otherwise it is logged and kept unchanged.
                link = context.Repository.FindLink(target.Id, source.Id);

                if (link != null)
                {
                    if (updateExisting)
                    {
                        if (!UpdateLinkRelation(context, link.Id, source.Id, target.Id, relation).IsSuccess())
                        {
                            __x__xx_xxx__xx__xx_x__.Warn(LogMessage.Format(Decrypt("", "gD\u000Fj´\nKÅ£\u0018ï") + String.Format("{0}", link.Id), Array.Empty<object>()), 2294);
                        }
                        else
                        {
                            linkIds.Add(link.Id);
                        }
                    }
                    else
                    {
                        __x__xx_xxx__xx__xx_x__.Warn(LogMessage.Format(Decrypt("", "Mq0nn¢\u0018¡") + String.Format("{0}", link.Id), Array.Empty<object>()), 2300);
                    }

                    continue;
                }

                // Reached only when no link exists in either direction, so a new link will be
                // built.
                context.Workspace.Cache.Invalidate(CacheKey.ForThought(target.Id));
                // Type ids are read before PrepareLink and written back afterwards by the swapped
                // flag. For example, with swapped true, thoughtA receives the target's type id and
                // thoughtB the source's.
                var sourceTypeId = source.TypeId;
                var targetTypeId = target.TypeId;
                var prepareResult = PrepareLink(context, source, target, relation, out var thoughtA, out var thoughtB, out var linkRelation, out var meaning, out var swapped, true);

                // A failed preparation logs its first error and skips only this target.
                if (!prepareResult.IsSuccess())
                {
                    __x__xx_xxx__xx__xx_x__.Warn(LogMessage.Format(Decrypt("SoVD@\u00197/+;|\u0015\u000B\u001D\u0011\u001BçùýõÅ\u0089ÜÞÐ®ì", "ê&Zª\u0012\u0085Lz)Ê") + prepareResult.Errors[0], Array.Empty<object>()), 2313);
                    continue;
                }

                thoughtA.TypeId = swapped ? targetTypeId : sourceTypeId;
                thoughtB.TypeId = swapped ? sourceTypeId : targetTypeId;

                // The warning for instance-of or sub-type-of meanings appears only for a single
                // target when the context started without a workspace.
                if (noWorkspace && targets.Count == 1)
                {
                    if (meaning == LinkMeaning.InstanceOf || meaning == LinkMeaning.SubTypeOf)
                    {
                        context.ShowWarning(Decrypt("r@QSm\t991\u0001\u0008 \u0002òì", "I\u0098wÍå$©\"^\u0081gövü"), Array.Empty<string>());
                    }
                }

                thoughtsA.Add(thoughtA);
                thoughtsB.Add(thoughtB);

                var newLink = Link.Create();

                newLink.BrainId = context.BrainId;
                newLink.ThoughtIdA = thoughtA.Id;
                newLink.ThoughtIdB = thoughtB.Id;
                newLink.Relation = linkRelation;
                newLink.Meaning = meaning;

                // The template is the first key whose either end is the current target's id. Its
                // id then indexes filesByLink, notesByLink and fileNamesByLink, so those must hold
                // entries for every template that can match.
                if (templateLinks != null)
                {
                    var template = templateLinks.Keys.FirstOrDefault(candidate =>
                        candidate.ThoughtIdA == thought.Id ||
                        candidate.ThoughtIdB == thought.Id);

                    if (template != null)
                    {
                        newLink.Name = template.Name;
                        newLink.TypeId = template.TypeId;
                        newLink.Thickness = template.Thickness;
                        newLink.Color = template.Color;

                        // Attachments already stored under the new link's id are passed to
                        // CopyAttachments along with the template's attachments, files, notes and
                        // file names.
                        var existingAttachments = GetAttachmentInfo(context.Brain, newLink.Id, newLink.ItemKind).Data.Attachments;

                        CopyAttachments(context, template.Id, newLink.Id, template.ItemKind, newLink.ItemKind, templateLinks[template], filesByLink[template.Id], existingAttachments, resolvePath, notesByLink[template.Id], fileNamesByLink[template.Id], true);
                    }
                }

                // Both the before record, marked Delete, and the after record, marked Insert, are
                // written ahead of the repository insert and the history entry.
                context.Workspace.RecordBefore(newLink, ChangeKind.Delete);
                context.Workspace.RecordAfter(newLink, ChangeKind.Insert);
                context.Repository.Insert(newLink);
                LogHistory(context, newLink, HistoryAction.Created, null, newLink.Name);

                linkIds.Add(newLink.Id);

                // When thoughtA is a Type and the link means instance-of or sub-type-of, thoughtB
                // takes thoughtA as its type at once. That change is bracketed by before and after
                // update records, saved, logged, removed from cache and announced for thoughtB
                // alone.
                if (thoughtA.Kind == ThoughtKind.Type)
                {
                    if (meaning == LinkMeaning.InstanceOf || meaning == LinkMeaning.SubTypeOf)
                    {
                        context.Workspace.RecordBefore(thoughtB, ChangeKind.Update);
                        thoughtB.TypeId = thoughtA.Id;

                        context.Repository.Update(thoughtB, true, false, true);

                        LogHistory(context, thoughtB, HistoryAction.SetType, null, thoughtA.Name);

                        context.Workspace.RecordAfter(thoughtB, ChangeKind.Update);

                        context.Workspace.Cache.Invalidate(CacheKey.ForThought(thoughtB.Id));

                        context.Events.ThoughtsChanged(new Guid[] { thoughtB.Id });
                    }
                }

                // Sub-type and tag links alter the type or tag lists, so these events fire and the
                // matching cache reloads after each such link, not once per call.
                switch (meaning)
                {
                    case LinkMeaning.SubTypeOf:
                        context.Events.TypesChanged();
                        context.Workspace.Cache.ReloadTypes();
                        break;
                    case LinkMeaning.TagOf:
                        context.Events.TagsChanged();
                        context.Workspace.Cache.ReloadTags();
                        break;
                }
            }

            // These events fire even when nothing was created or updated, in which case the arrays
            // are empty.
            context.Events.LinksChanged(linkIds.ToArray());
            context.Events.ThoughtsChanged(thoughtsA.Select(x => x.Id).ToArray());
            context.Events.ThoughtsChanged(thoughtsB.Select(x => x.Id).ToArray());

            // Only the first id is returned; callers needing all affected links get them through
            // the LinksChanged event.
            if (linkIds.Count() > 0)
            {
                return LinkResult.FromId(linkIds[0], true);
            }

            return LinkResult.FromId(Guid.Empty, true);
        }

        /// <summary>
        /// Forwards to the overload taking the context's brain and repository, so both lookups read
        /// the same data.
        /// </summary>
        private LinkInfoResult GetLinkInfo(BrainContext context, Guid linkId)
        {
            return GetLinkInfo(context.Brain, context.Repository, linkId);
        }
    }
}
