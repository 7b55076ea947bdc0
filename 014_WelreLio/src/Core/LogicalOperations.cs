/*
 * Moves an existing link to a new pair of thoughts and reorders pinned thoughts, and each does so
 * only when the context's edit setting allows it. moveLink rejects a duplicate link in either
 * direction, validates the new pair, then rewrites the link, deletes a displaced type link, clears
 * or sets TypeId on the affected thoughts, and refreshes caches and notifications. Each save is
 * bracketed by session trackBefore/trackAfter calls. reorderPins rewrites pin-link timestamps so
 * their time order follows the requested list. Both methods turn exceptions into error results
 * unless a debugger is attached, in which case they rethrow.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Core.Caching;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
    public partial class LogicalOperations
    {
        /// <summary>
        /// 指定したリンクを指定した思考の間へ移し、関係と意味を更新する。
        /// Move specified link between specified thoughts and update its relation and meaning.
        /// </summary>
        public LinkSaveResult moveLink(LogicalContext logicalContext, Guid linkId, Guid thoughtIdA, Guid thoughtIdB, LinkRelation relation)
        {
            // When editing is off, the method returns a read-only result before any database
            // access.
            if (!logicalContext.logicalProcessSetting.IsEditURLMode)
            {
                return Result<LinkSaveResult>.readOnly();
            }

            // Either of these may be null. They are only handed to validateLink, and its out
            // values thoughtA and thoughtB are what the update uses.
            var requestedThoughtA = logicalContext.database.getOrNull<Thought>(thoughtIdA);
            var requestedThoughtB = logicalContext.database.getOrNull<Thought>(thoughtIdB);
            Thought thoughtA;
            Thought thoughtB;
            LinkRelation newRelation;
            LinkMeaning newMeaning;
            bool reverseDirection;
            LinkSaveResult result;

            try
            {
                var duplicateMessage = unscramble("NxrPCWK`+';7C\u000B\u001D\n\u001Açéí»ÁÆÞÙÛ¦¸\u00A0ú\u0095\u0080\u008AÖ\u008EuipsGAJR\u001D0#=,\u0007\u000F\u001A\u0006", "ß+*Ùë\u0092");

                // A link with the same id is the one being moved, so it is not a duplicate. For
                // example, re-saving link L on its own pair X,Y finds L itself and goes on.
                var existingLink = logicalContext.database.findLink(thoughtIdA, thoughtIdB);
                if (existingLink != null && existingLink.Id != linkId)
                {
                    return Result<LinkSaveResult>.error(new[] { duplicateMessage });
                }

                // The reverse orientation is checked too, so a B-to-A link also blocks a move to
                // A,B.
                existingLink = logicalContext.database.findLink(thoughtIdB, thoughtIdA);
                if (existingLink != null && existingLink.Id != linkId)
                {
                    return Result<LinkSaveResult>.error(new[] { duplicateMessage });
                }

                // バリデーション Validation
                var validation = validateLink(logicalContext, requestedThoughtA, requestedThoughtB, relation, out thoughtA, out thoughtB, out newRelation, out newMeaning, out reverseDirection, false);

                if (!validation.isSuccess())
                {
                    // Validation errors are forwarded unchanged.
                    return Result<LinkSaveResult>.error(validation.Errors);
                }

                var link = logicalContext.database.getOrNull<Link>(linkId);
                // The old meaning and endpoints are captured before the fields are overwritten
                // below, because clearOldType and the cache removal depend on them.
                var oldMeaning = link.Meaning;
                var oldThoughtIdA = link.ThoughtIdA;
                var oldThoughtIdB = link.ThoughtIdB;
                Thought oldTypedThought = null;
                var unlinkOldType = shouldUnlinkType(logicalContext, thoughtA, thoughtB);

                // This compares the requested ids with the stored ones, not the validated
                // thoughts.
                var isMoved = thoughtIdA != oldThoughtIdA || thoughtIdB != oldThoughtIdB;
                var wasTypeLink = oldMeaning == LinkMeaning.InstanceOf || oldMeaning == LinkMeaning.TypeOf;
                var wasTypeOf = oldMeaning == LinkMeaning.TypeOf;
                var wasTag = oldMeaning == LinkMeaning.HasTag;
                var isTypeLink = newMeaning == LinkMeaning.InstanceOf || newMeaning == LinkMeaning.TypeOf;
                var isTypeOf = newMeaning == LinkMeaning.TypeOf;
                var isTag = newMeaning == LinkMeaning.HasTag;

                // The && operator binds tighter than ||. A moved type link or a type link that
                // loses its type meaning clears the old type. A moved type link or a new type
                // meaning sets one. Example: changing HasTag to TypeOf in place gives clearOldType
                // false and setNewType true.
                var clearOldType = isMoved & wasTypeLink || wasTypeLink && !isTypeLink;
                var setNewType = isMoved & isTypeLink || !wasTypeLink & isTypeLink;

                if (clearOldType)
                {
                    // This is the old B endpoint, the counterpart of setNewType, which sets B's
                    // TypeId to A.
                    oldTypedThought = logicalContext.database.getOrNull<Thought>(oldThoughtIdB);
                }

                logicalContext.trace(unscramble("\u0080²\u0087\u0085ßµocgseoC_S", "V§°'\u008D"), Array.Empty<string>());
                // Cache entries for the old endpoints must be removed now, because the link's ids
                // are replaced further down.
                logicalContext.session.cache.remove(ThoughtCacheKeys.of(link.ThoughtIdA));
                logicalContext.session.cache.remove(ThoughtCacheKeys.of(link.ThoughtIdB));

                // 更新 Update
                logicalContext.session.trackBefore(link, UpdateType.Update);

                // Jump relations never unlink a type. For other relations the typed thought is B
                // under Parent and A otherwise.
                if (unlinkOldType && newRelation != LinkRelation.Jump)
                {
                    var typedThought = newRelation == LinkRelation.Parent ? thoughtB : thoughtA;
                    if (typedThought.TypeId.HasValue)
                    {
                        // The type link may be stored in either orientation, so both are looked
                        // up.
                        var typeLink = logicalContext.database.findLink(typedThought.Id, typedThought.TypeId.Value);
                        if (typeLink == null)
                        {
                            typeLink = logicalContext.database.findLink(typedThought.TypeId.Value, typedThought.Id);
                        }

                        if (typeLink != null)
                        {
                            // A deletion is tracked in inverse form: trackAfter with Delete, then
                            // trackBefore with Insert, both recorded before the row is removed.
                            logicalContext.session.trackAfter(typeLink, UpdateType.Delete);
                            logicalContext.session.trackBefore(typeLink, UpdateType.Insert);
                            logicalContext.database.delete(typeLink);
                        }
                    }
                }

                link.ThoughtIdA = thoughtA.Id;
                link.ThoughtIdB = thoughtB.Id;
                link.Relation = newRelation;
                link.Meaning = newMeaning;

                // This runs only for a non-negative Direction with bit 0 set, and it toggles bit
                // 1. Example: 3 becomes 1, and 1 becomes 3, while 2 or -1 stays unchanged.
                if (reverseDirection && link.Direction >= 0 && (link.Direction & 1) == 1)
                {
                    if ((link.Direction & 2) == 2)
                    {
                        link.Direction &= ~2;
                    }
                    else
                    {
                        link.Direction |= 2;
                    }
                }

                logicalContext.database.save(link, true, false);
                addModification(logicalContext, link, Modification.Kind.MovedLink, null, null);
                logicalContext.session.trackAfter(link, UpdateType.Update);
                // Listeners are notified only after the link has been saved and tracked.
                logicalContext.notifier.linksChanged(new[] { linkId });

                if (clearOldType)
                {
                    // The old typed thought loses its type, and its cache entry is dropped so
                    // later reads see the cleared TypeId.
                    logicalContext.session.trackBefore(oldTypedThought, UpdateType.Update);
                    oldTypedThought.TypeId = null;
                    logicalContext.database.save(oldTypedThought, true, false);
                    addModification(logicalContext, oldTypedThought, Modification.Kind.SetType, null, null);
                    logicalContext.session.trackAfter(oldTypedThought, UpdateType.Update);
                    logicalContext.session.cache.remove(ThoughtCacheKeys.of(oldTypedThought.Id));
                    logicalContext.notifier.thoughtsChanged(new[] { oldTypedThought.Id });
                }

                if (setNewType)
                {
                    logicalContext.session.trackBefore(thoughtB, UpdateType.Update);
                    // B becomes typed by A, and A's name is recorded with the SetType
                    // modification.
                    thoughtB.TypeId = thoughtA.Id;
                    logicalContext.database.save(thoughtB, true, false);
                    addModification(logicalContext, thoughtB, Modification.Kind.SetType, null, thoughtA.Name);
                    logicalContext.session.trackAfter(thoughtB, UpdateType.Update);
                    logicalContext.session.cache.remove(ThoughtCacheKeys.of(thoughtB.Id));
                    logicalContext.notifier.thoughtsChanged(new[] { thoughtB.Id });
                }

                // Type caches are refreshed when the TypeOf meaning is gained or lost, or when a
                // tag link moves.
                if (wasTypeOf != isTypeOf || isTag & isMoved)
                {
                    logicalContext.notifier.typesChanged();
                    logicalContext.session.cache.clearTypes();
                }

                // Tag caches are refreshed when HasTag is gained or lost, or when an existing tag
                // link moves.
                if (wasTag != isTag || wasTag & isMoved)
                {
                    logicalContext.notifier.tagsChanged();
                    logicalContext.session.cache.clearTags();
                }

                result = LinkSaveResult.success(link);
            }
            catch (Exception ex)
            {
                __xx_x_xxx_xxx___xx_x__x.logError(LogMessage.format(unscramble("o+_", "\u0012Ü/õÁMù\u0015\u009Fz;Óî"), new object[] { ex }), 7218);

                // With a debugger attached the exception propagates. Otherwise only its message
                // reaches the caller.
                if (Debugger.IsAttached)
                {
                    throw;
                }

                result = Result<LinkSaveResult>.error(new[] { ex.Message });
            }

            return result;
        }

        /// <summary>
        /// ピン留めした思考を指定した順に並べ替える。
        /// Reorder pinned thoughts in the specified order.
        /// </summary>
        public SaveResult reorderPins(LogicalContext logicalContext, List<Guid> orderedThoughtIds)
        {
            if (!logicalContext.logicalProcessSetting.IsEditURLMode)
            {
                // As in moveLink, a read-only result is returned when editing is off.
                return Result<SaveResult>.readOnly();
            }

            try
            {
                logicalContext.trace(unscramble("\u0008\n\u000F\u001DWÃïïûûÆúØÖð´©±©", ""), Array.Empty<string>());
                // The pin cache is cleared before the pin links are rewritten.
                logicalContext.session.cache.clearPins();

                // The sort key is the position of each pin's ThoughtIdB in the requested list.
                // Pins missing from the list get -1 and sort first, and OrderBy is stable, so they
                // keep the query order.
                var links = logicalContext.database.getLinks(LinkQueries.pins(logicalContext.brainId))
                    .OrderBy(link => orderedThoughtIds.IndexOf(link.ThoughtIdB))
                    .ToList();

                for (int i = 0; i < links.Count; i++)
                {
                    var link = links[i];
                    logicalContext.session.trackBefore(link, UpdateType.Update);
                    // Timestamps step back 10 ms per remaining link, so the last link is newest.
                    // Example: with 3 links the offsets are -20, -10 and 0 ms. UtcNow is read anew
                    // on each pass, so the spacing is approximate.
                    link.ModificationDateTime = DateTime.UtcNow.AddMilliseconds(-10 * (links.Count - 1 - i));
                    // Both sync ids are reset on every pin link.
                    link.SyncReceivedId = null;
                    link.SyncSentId = null;
                    logicalContext.database.save(link, false, false);
                    logicalContext.session.trackAfter(link, UpdateType.Update);
                }

                // One ReorderedPins modification is recorded for the brain as a whole, not one per
                // link.
                addModification(logicalContext, logicalContext.brainId, EntityType.Brain, Modification.Kind.ReorderedPins, null, null);
                return SaveResult.success(null);
            }
            catch (Exception ex)
            {
                // The same error path as moveLink applies: it logs, rethrows under a debugger, and
                // otherwise returns the message.
                __xx_x_xxx_xxx___xx_x__x.logError(LogMessage.format(unscramble("\u000CNø", ""), new object[] { ex }), 7265);

                if (Debugger.IsAttached)
                {
                    throw;
                }

                return Result<SaveResult>.error(new[] { ex.Message });
            }
        }
    }
}
