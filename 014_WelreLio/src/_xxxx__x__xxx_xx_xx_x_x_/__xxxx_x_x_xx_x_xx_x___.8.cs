/*
 * Merges a pasted brain into the session's brain around a target thought, covering thoughts,
 * primary links, secondary links, thought groups and attachments, in that order. Each item's entry
 * in pasteActions decides whether it is dropped, overwrites a stored record, or is inserted, and
 * whether it first gets a fresh Guid. Thoughts run first and fill newThoughtIds, so that link
 * endpoints can be remapped; links then fill newLinkIds. Attachments use both maps to follow their
 * source to its new id. Every change is recorded through the session's paired calls, and the
 * method returns early with the first error result it meets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___
    {
		/// <summary>
		/// targetThoughtId is the thought the paste is anchored on, pastedBrain holds the copied
		/// content, and pasteActions maps thought and link ids to per-item actions. isInternalPaste
		/// controls relation rewriting and attachment id regeneration. isModify only picks which of
		/// two labels is passed at the start of the change set. Returns success with null data, or
		/// the errors of the first failing sub-call.
		/// </summary>
		private LogicBasicResponse __x_xx__x___xxxxxxx____x(__xx____xxx___x_x__x_x_ session, Guid targetThoughtId, __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xx__xxxx________xxxx pastedBrain, ___xxx_x__xx__xxxx__x__x.___xxxxxxxxx__xxxx_____x pasteActions, bool isInternalPaste, bool isModify = false)
        {
            // The target goes in on its own here; each modified thought is later passed the same
            // way, as a one-element array.
            var allPastedThoughtIDs = new Guid[] { targetThoughtId };

            session._xx_xxx__xx_x____xx_xxx_._xx_x_xx___x___xx____xx(allPastedThoughtIDs);

            // A thought is kept when it has no action entry, or when its action is anything other
            // than ___xx_x_xx____x____x_x. Only the kept list is walked below, so thoughts with
            // that action are never touched.
            var pastedThoughts = pastedBrain.__x__xxxx__xx_xxxxx
                .Where(ct => !pasteActions._x__x___xx__x___x_______.ContainsKey(ct.Id) ||
                         pasteActions._x__x___xx__x___x_______[ct.Id] != __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_.___xx_x_xx____x____x_x)
                .ToList();

            // With no thoughts left, the method returns at once, and none of the pasted links,
            // secondary links or attachments are processed, even when they exist.
            if (pastedThoughts.Count == 0)
            {
                return LogicBasicResponse.CreateSuccessWithData(null);
            }
            else
            {
                List<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> thoughtsToModify;
                // Loads the stored copies of the thoughts whose action is _xxxxxx__xxx____xxxxx_,
                // the same value that selects the modify branch below. Those copies supply the
                // pre-change object and the old name.
                using (var repository = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(session.___xxxx__xx___xx_____x_x))
                {
                    thoughtsToModify = repository._x_xxx_xx__x__xx_x_xxx_(new HashSet<Guid>(pastedThoughts
                        .Where(ct => pasteActions._x__x___xx__x___x_______.ContainsKey(ct.Id) && pasteActions._x__x___xx__x___x_______[ct.Id] == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_._xxxxxx__xxx____xxxxx_)
                        .Select(ct => ct.Id)), true);
                }

                // Maps each original pasted thought id to the fresh Guid it was given. It is read
                // when remapping link endpoints and attachment sources.
                Dictionary<Guid, Guid> newThoughtIds = new Dictionary<Guid, Guid>();

                // Maps each original pasted link id to its fresh Guid. Only attachments read it,
                // to follow a link whose id changed.
                Dictionary<Guid, Guid> newLinkIds = new Dictionary<Guid, Guid>();

                // Ids, after any remapping, of the links that were actually modified or inserted.
                // Used to accept their attachments and to clear attachments left behind.
                var pastedLinkIds = new List<Guid>();

                // Ids, after any remapping, of every thought that was modified or inserted. Link
                // eligibility, group linking and attachment cleanup all check against this list.
                var pastedThoughtIds = new List<Guid>();

                // This call is made before any item is changed, with one of two labels chosen by
                // isModify.
                session._xx__x_xxx__xxx__x___x_x(isModify
                    ? ___x___x____xxx_xxxxx__x("®mn~6[S]XR!($2\n\r\u0003\u0006\u001Déü", "^59/\u009F\u0015à§·j")
                    : ___x___x____xxx_xxxxx__x("ADD THOUGHT", "Ù¹HÝØm{\u000B\u0019"));

                foreach (var pastedThought in pastedThoughts)
                {
                    // With no entry, the action stays at the enum's zero value. That value is not
                    // the modify member, so such thoughts take the add branch.
                    __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_ thoughtAction = default(__xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_);
                    if (pasteActions._x__x___xx__x___x_______.ContainsKey(pastedThought.Id))
                    {
                        thoughtAction = pasteActions._x__x___xx__x___x_______[pastedThought.Id];
                    }
                    // BrainId is rewritten before branching, so that both modified and inserted
                    // thoughts belong to the session's brain rather than the source brain.
                    pastedThought.BrainId = session.__xx_x____xxxxx_xxx_x__;

                    #region modify existing thought
                    if (thoughtAction == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_._xxxxxx__xxx____xxxxx_)
                    {
                        // Each modified thought is passed individually, in the same shape the
                        // target was passed at the start.
                        session._xx_xxx__xx_x____xx_xxx_._xx_x_xx___x___xx____xx(new[] { pastedThought.Id });
                        pastedThought.ModificationDateTime = DateTime.UtcNow;
                        // Clearing both sync ids means the pasted copy carries no sync identity
                        // over from its source.
                        pastedThought.SyncReceivedId = null;
                        pastedThought.SyncSentId = null;
                        // Single throws if the stored thought was not loaded at the repository
                        // call above, for example when no stored thought has this id.
                        var existingThought = thoughtsToModify.Single(t => t.Id == pastedThought.Id);

                        // This order is kept for modify: the stored object goes in with Update
                        // before the pasted one is handed to the session, and the pasted object is
                        // registered with Update only after the history call that records the old
                        // and new names.
                        session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(existingThought, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);
                        session.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__(pastedThought, true, true, false);
                        __xxxxx______xx_x_(session, pastedThought, __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ModifiedByPaste, existingThought.Name, pastedThought.Name);
                        session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(pastedThought, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);
                        session._x_____xx_xx__x_.__xx___x___x_x_x_x.___xxx____x_x___x_xx_xx(___xx______xx_xxxxxxxx._xxx_xxx_x____x_x__x__x_.____x__xx___x_________x_(pastedThought.Id));

                        pastedThoughtIds.Add(pastedThought.Id);
                    }
                    #endregion

                    #region add thought
                    else
                    {
                        // Only this action gives a thought a new identity. For example, pasted id
                        // P becomes N, and newThoughtIds[P] = N lets a link with endpoint P be
                        // redirected to N later. The other add-path actions keep the pasted id.
                        if (thoughtAction == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_._x__xxxx__x__x_x____x_)
                        {
                            var newThoughtId = Guid.NewGuid();
                            newThoughtIds.Add(pastedThought.Id, newThoughtId);
                            pastedThought.Id = newThoughtId;
                        }
                        // An inserted thought gets both timestamps set to now, so it looks newly
                        // created no matter when the source was made.
                        pastedThought.CreationDateTime = DateTime.UtcNow;
                        pastedThought.ModificationDateTime = DateTime.UtcNow;
                        pastedThought.SyncReceivedId = null;
                        pastedThought.SyncSentId = null;

                        // The insert registration is the reverse of the modify one: the pasted
                        // thought goes in first with Delete, then with Insert.
                        session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(pastedThought, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
                        session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(pastedThought, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
                        session._x_____xx_xx__x_.__xx___x___x_x_x_x.___xxx____x_x___x_xx_xx(___xx______xx_xxxxxxxx._xxx_xxx_x____x_x__x__x_.___xx_xxxxxxx__xxx_x_(pastedThought.Id));
                        session.__x_x_xx__xxxxx_____xx_x._xxx_x___x__x___xxx_xx__(pastedThought);
                        __xxxxx______xx_x_(session, pastedThought, __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.CreatedByPaste, null, pastedThought.Name);

                        // If the session holds an entry of this type under the same id, it is
                        // passed to ___xx_x_xxxx___xxxxxxxx. It is then registered in the opposite
                        // order to the thought, Insert before Delete.
                        var storedEntry = session.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(pastedThought.Id);
                        if (storedEntry != null)
                        {
                            session.__x_x_xx__xxxxx_____xx_x.___xx_x_xxxx___xxxxxxxx(storedEntry);
                            session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(storedEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
                            session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(storedEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
                        }

                        pastedThoughtIds.Add(pastedThought.Id);
                    }
                    #endregion

                    // These kind-specific calls run once for each pasted thought of that kind, so
                    // a paste with three Type thoughts makes three calls.
                    if (pastedThought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type)
                    {
                        session._xx_xxx__xx_x____xx_xxx_.__xx__x__x___x___x___xxx();
                    }
                    if (pastedThought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Tag)
                    {
                        session._xx_xxx__xx_x____xx_xxx_.__x_xx_xxx____xxx__xx_xx();
                    }
                }

                #region links

                // Endpoints are gathered from every pasted link, including ones that will be
                // skipped. The ids are the original ones, before remapping.
                var linkedThoughtIds = new HashSet<Guid>();
                foreach (var pastedLink in pastedBrain.__x__x____x____x_x_xx__)
                {
                    linkedThoughtIds.Add(pastedLink.ThoughtIdA);
                    linkedThoughtIds.Add(pastedLink.ThoughtIdB);
                }

                // This query runs after the thoughts were written to the session. Pasted thoughts
                // that kept their ids can therefore also show up here, alongside thoughts that
                // were already present.
                var existingThoughtIds = session.__x_x_xx__xxxxx_____xx_x._x_xxx_xx__x__xx_x_xxx_(linkedThoughtIds, true)
                    .Select(ct => ct.Id)
                    .ToList();

                List<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x> existingLinks;
                using (var repository = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(session.___xxxx__xx___xx_____x_x))
                {
                    // Stored copies of the pasted links, looked up by their original ids. Only the
                    // modify path reads them.
                    existingLinks = repository._____xxx__xx___xx_xx_x<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(new HashSet<Guid>(pastedBrain.__x__x____x____x_x_xx__.Select(l => l.Id)));
                }

                // Collects primary and secondary links inserted by this paste. The group step
                // looks here for a connecting link that the session lookups do not return.
                var addedLinks = new List<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>();

                foreach (var pastedLink in pastedBrain.__x__x____x____x_x_xx__)
                {
                    __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_ linkAction = default(__xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_);
                    if (pasteActions.__xx_x_x_xx_x_x__x_xxxx_.ContainsKey(pastedLink.Id))
                    {
                        linkAction = pasteActions.__xx_x_x_xx_x_x__x_xxxx_[pastedLink.Id];
                    }
                    // Links with the excluding action are dropped, and so are self-links whose two
                    // endpoints are the same thought.
                    if (linkAction == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_.___xx_x_xx____x____x_x || pastedLink.ThoughtIdA == pastedLink.ThoughtIdB)
                    {
                        continue;
                    }

                    // Because && binds tighter than ||, a link is processed when it does not start
                    // at the target, or its relation is not _x_____xx__xx_x_xx, or no other pasted
                    // link joins the same two thoughts in either direction. So a target-rooted
                    // link of that relation is dropped only when a second pasted link covers the
                    // same pair.
                    if (pastedLink.ThoughtIdA != targetThoughtId ||
                        pastedLink.Relation != __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_._x_____xx__xx_x_xx ||
                        pastedBrain.__x__x____x____x_x_xx__.FirstOrDefault(l => l.Id != pastedLink.Id && l.ThoughtIdA == pastedLink.ThoughtIdA && l.ThoughtIdB == pastedLink.ThoughtIdB) ==
                            null && pastedBrain.__x__x____x____x_x_xx__.FirstOrDefault(l => l.Id != pastedLink.Id && l.ThoughtIdA == pastedLink.ThoughtIdB && l.ThoughtIdB == pastedLink.ThoughtIdA) ==
                            null)
                    {
                        pastedLink.BrainId = session.__xx_x____xxxxx_xxx_x__;
                        // modifyLink ends up true when either endpoint was remapped to a new
                        // thought id.
                        bool modifyLink = false;
                        if (newThoughtIds.ContainsKey(pastedLink.ThoughtIdA))
                        {
                            pastedLink.ThoughtIdA = newThoughtIds[pastedLink.ThoughtIdA];
                            modifyLink = true;
                        }
                        if (newThoughtIds.ContainsKey(pastedLink.ThoughtIdB))
                        {
                            pastedLink.ThoughtIdB = newThoughtIds[pastedLink.ThoughtIdB];
                            modifyLink = true;
                        }

                        // A link is written when both endpoints were pasted, or when one was
                        // pasted and the other is in existingThoughtIds. Links touching neither
                        // are silently dropped. The checks use the remapped endpoint ids.
                        if (pastedThoughtIds.Contains(pastedLink.ThoughtIdA) &&
                            pastedThoughtIds.Contains(pastedLink.ThoughtIdB) ||
                            (pastedThoughtIds.Contains(pastedLink.ThoughtIdA) && existingThoughtIds.Contains(pastedLink.ThoughtIdB) ||
                            pastedThoughtIds.Contains(pastedLink.ThoughtIdB) && existingThoughtIds.Contains(pastedLink.ThoughtIdA)))
                        {
                            // The pre-remap id is needed both for the stored-copy lookup and for
                            // deleting the old link when the endpoints moved.
                            var originalPastedLinkId = pastedLink.Id;
                            // A link whose endpoint moved also gets a new id, recorded in
                            // newLinkIds, so that attachments keyed to the old link id can follow
                            // it. For example, link L between P and Q, with P remapped to N,
                            // becomes link L2 between N and Q.
                            if (modifyLink)
                            {
                                var newLinkId = Guid.NewGuid();
                                newLinkIds.Add(pastedLink.Id, newLinkId);
                                pastedLink.Id = newLinkId;
                            }
                            // Overwriting in place happens only when no endpoint was remapped.
                            // Otherwise the stored link would point at ids that no longer match,
                            // so the link goes down the insert path under its new id.
                            if (linkAction == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_._xxxxxx__xxx____xxxxx_ && !modifyLink)
                            {
                                // Single throws if the stored link was not loaded above, i.e. when
                                // no stored link has this id.
                                var existingLink = existingLinks.Single(l => l.Id == originalPastedLinkId);

                                session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(existingLink, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);
                                session.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__(pastedLink, true, true, false);
                                __xxxxx______xx_x_(session, pastedLink, __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ModifiedByPaste, existingLink.Name, pastedLink.Name);
                                session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(pastedLink, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);

                                pastedLinkIds.Add(pastedLink.Id);
                            }
                            else
                            {
                                // The endpoint actions are looked up with the endpoint ids as they
                                // stand now, which are the remapped ones when modifyLink is set.
                                // When the action map is empty, both keep the zero value.
                                var thoughtAAction = default(__xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_);
                                var thoughtBAction = default(__xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_);
                                if (pasteActions._x__x___xx__x___x_______.Count > 0)
                                {
                                    if (pasteActions._x__x___xx__x___x_______.ContainsKey(pastedLink.ThoughtIdA))
                                    {
                                        thoughtAAction = pasteActions._x__x___xx__x___x_______[pastedLink.ThoughtIdA];
                                    }
                                    if (pasteActions._x__x___xx__x___x_______.ContainsKey(pastedLink.ThoughtIdB))
                                    {
                                        thoughtBAction = pasteActions._x__x___xx__x___x_______[pastedLink.ThoughtIdB];
                                    }
                                }
                                // Before inserting, any link being replaced is removed. With
                                // remapped endpoints that is the old link, removed by its original
                                // id; otherwise it is the session's link from A to B, if one
                                // exists. The lookup only checks the A-to-B direction.
                                if (linkAction == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_._xxxxxx__xxx____xxxxx_ || thoughtAAction == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_._xxxxxx__xxx____xxxxx_ || thoughtBAction == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_._xxxxxx__xxx____xxxxx_)
                                {
                                    if (modifyLink)
                                    {
                                        //delete the existing link so the modified one can be added later below
                                        __x__x_xxxxx_xxx_x__x(session, new List<Guid>() { originalPastedLinkId });
                                    }
                                    else
                                    {
                                        var previousLink = session.__x_x_xx__xxxxx_____xx_x.__x__xx___xxx_xxxx__x___(pastedLink.ThoughtIdA, pastedLink.ThoughtIdB);
                                        if (previousLink != null)
                                        {
                                            __x__x_xxxxx_xxx_x__x(session, new List<Guid>() { previousLink.Id });
                                        }
                                    }

                                    // For these two meaning values the link makes A the type of B.
                                    // B is taken from the pasted thoughts first, which may already
                                    // carry a remapped id, and otherwise from the session.
                                    if (pastedLink.Meaning == __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_._x_x_xxxxx_x_xx__xxx___x ||
                                        pastedLink.Meaning == __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_._xx____x____xxxxx_xx_xx)
                                    {
                                        var childThought = pastedThoughts.FirstOrDefault(t => t.Id == pastedLink.ThoughtIdB);
                                        if (childThought == null)
                                        {
                                            childThought = session.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(pastedLink.ThoughtIdB);
                                        }
                                        childThought.TypeId = pastedLink.ThoughtIdA;
                                    }
                                }

                                // Thought A is fetched with one session lookup and, if that finds
                                // nothing, with a second one. A is needed for its Kind below.
                                var thoughtA = session.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(pastedLink.ThoughtIdA);
                                if (thoughtA == null)
                                {
                                    thoughtA = session.__x_x_xx__xxxxx_____xx_x._____xxxxxxxxxxx___x_xx_<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(pastedLink.ThoughtIdA);
                                }

                                // On an internal paste, a _x_____xx__xx_x_xx link whose source is
                                // a Type thought is changed to _x_xx_x___xxx_x__xxxx___. This
                                // matches how the group step picks a relation from the target's
                                // kind.
                                if (isInternalPaste && pastedLink.Relation == __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_._x_____xx__xx_x_xx &&
                                    thoughtA.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type)
                                {
                                    pastedLink.Relation = __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_._x_xx_x___xxx_x__xxxx___;
                                }

                                pastedLink.CreationDateTime = DateTime.UtcNow;
                                pastedLink.ModificationDateTime = DateTime.UtcNow;
                                pastedLink.SyncReceivedId = null;
                                pastedLink.SyncSentId = null;

                                // Same Delete-then-Insert registration and stored-entry handling
                                // as for inserted thoughts.
                                session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(pastedLink, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
                                session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(pastedLink, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
                                session.__x_x_xx__xxxxx_____xx_x._xxx_x___x__x___xxx_xx__(pastedLink);
                                __xxxxx______xx_x_(session, pastedLink, __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.CreatedByPaste, null, pastedLink.Name);

                                var storedEntry = session.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(pastedLink.Id);

                                if (storedEntry != null)
                                {
                                    session.__x_x_xx__xxxxx_____xx_x.___xx_x_xxxx___xxxxxxxx(storedEntry);
                                    session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(storedEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
                                    session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(storedEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
                                }

                                addedLinks.Add(pastedLink);
                                pastedLinkIds.Add(pastedLink.Id);
                            }
                        }
                    }
                }

                // Stored copies of the secondary links, used only when a secondary link's action
                // is the modify member.
                List<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x> existingSecondaryLinks;
                using (var repository = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(session.___xxxx__xx___xx_____x_x))
                {
                    existingSecondaryLinks = repository._____xxx__xx___xx_xx_x<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(new HashSet<Guid>(pastedBrain._x_x_x_x__xxxxxx___xx.Select(l => l.Id)));
                }

                // Secondary links skip the endpoint remapping, the eligibility checks and the
                // new-id logic. Only their action decides whether they are skipped, overwritten or
                // inserted.
                foreach (var secondaryLink in pastedBrain._x_x_x_x__xxxxxx___xx)
                {
                    __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_ secondaryAction = default(__xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_);
                    if (pasteActions.__xx_x_x_xx_x_x__x_xxxx_.ContainsKey(secondaryLink.Id))
                    {
                        secondaryAction = pasteActions.__xx_x_x_xx_x_x__x_xxxx_[secondaryLink.Id];
                    }
                    if (secondaryAction == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_.___xx_x_xx____x____x_x)
                    {
                        continue;
                    }

                    secondaryLink.BrainId = session.__xx_x____xxxxx_xxx_x__;
                    var originalLinkId = secondaryLink.Id;
                    // Unlike the primary-link modify path, the pasted link is registered with
                    // Update before it is handed to __x_____x__x_xx_x__x_x__. Single again throws
                    // when no stored copy was found.
                    if (secondaryAction == __xx_xxxxx___xxxx_x__x_.___x___xx_x___x___x_x_x_._xxxxxx__xxx____xxxxx_)
                    {
                        var existingLink = existingSecondaryLinks.Single(l => l.Id == originalLinkId);
                        session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(existingLink, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);
                        session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(secondaryLink, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);
                        session.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__(secondaryLink, true, true, false);
                        __xxxxx______xx_x_(session, secondaryLink, __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ModifiedByPaste, existingLink.Name, secondaryLink.Name);
                    }
                    else
                    {
                        secondaryLink.CreationDateTime = DateTime.UtcNow;
                        secondaryLink.ModificationDateTime = DateTime.UtcNow;
                        secondaryLink.SyncReceivedId = null;
                        secondaryLink.SyncSentId = null;

                        session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(secondaryLink, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
                        session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(secondaryLink, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
                        session.__x_x_xx__xxxxx_____xx_x._xxx_x___x__x___xxx_xx__(secondaryLink);
                        __xxxxx______xx_x_(session, secondaryLink, __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.CreatedByPaste, null, secondaryLink.Name);

                        var storedEntry = session.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(secondaryLink.Id);
                        if (storedEntry != null)
                        {
                            session.__x_x_xx__xxxxx_____xx_x.___xx_x_xxxx___xxxxxxxx(storedEntry);
                            session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(storedEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
                            session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(storedEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
                        }

                        addedLinks.Add(secondaryLink);
                    }
                    // This call runs once for every secondary link that was not skipped, whichever
                    // branch it took.
                    session._xx_xxx__xx_x____xx_xxx_.__xx__x__x___x___x___xxx();
                }

                #endregion links

                // For each pasted group, only the first member that was actually pasted is
                // considered, and only when it is a Normal thought other than the target.
                foreach (var thoughtGroup in pastedBrain.__xx__x_______x_xxx____)
                {
                    var groupThought = thoughtGroup.FirstOrDefault(t => pastedThoughtIds.Contains(t.Id));

                    if (groupThought != null && groupThought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Normal)
                    {
                        if (!groupThought.Id.Equals(targetThoughtId))
                        {
                            // A connection counts if the session has a link either way between
                            // target and thought. Failing that, a just-added link from the target
                            // to the thought also counts. Only when all three lookups fail is a
                            // new link made.
                            var connectingLink = session.__x_x_xx__xxxxx_____xx_x.__x__xx___xxx_xxxx__x___(targetThoughtId, groupThought.Id);
                            if (connectingLink == null)
                            {
                                connectingLink = session.__x_x_xx__xxxxx_____xx_x.__x__xx___xxx_xxxx__x___(groupThought.Id, targetThoughtId);
                            }
                            if (connectingLink == null)
                            {
                                connectingLink = addedLinks.SingleOrDefault(l => l.ThoughtIdA == targetThoughtId && l.ThoughtIdB == groupThought.Id);
                            }
                            if (connectingLink == null)
                            {
                                var targetThought = session.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(targetThoughtId);
                                if (targetThought == null)
                                {
                                    targetThought = session.__x_x_xx__xxxxx_____xx_x._____xxxxxxxxxxx___x_xx_<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(targetThoughtId);
                                }

                                // The relation depends on the target's kind: a Type target gets
                                // _x_xx_x___xxx_x__xxxx___, any other kind gets
                                // _x_____xx__xx_x_xx.
                                var relation = targetThought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type
                                    ? __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_._x_xx_x___xxx_x__xxxx___
                                    : __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_._x_____xx__xx_x_xx;

                                var linkResult = _x____x_xxxxxxxxxxxxx__x(session, targetThought,
                                    new List<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>() { groupThought }, relation, false);

                                // Returning here leaves every thought and link change made so far
                                // in place; only the rest of the groups and all attachments are
                                // skipped.
                                if (linkResult.HasAnyErrors())
                                {
                                    return LogicResponse<LogicBasicResponse>.CreateErrorResponse(linkResult.Errors);
                                }
                            }
                        }
                    }
                }

                // Each pair holds the attachment as it will be written (Item1) and a snapshot of
                // its values as pasted (Item2). The snapshot is what the file lookup uses.
                List<Tuple<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______, __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>> pastedAttachments = new List<Tuple<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______, __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>>();
                foreach (var attachment in pastedBrain.__xx_xxx_xxxx________)
                {
                    // The JSON round trip makes an independent object, so the id, source and
                    // location edits below do not reach the snapshot.
                    var originalAttachment = JsonConvert.DeserializeObject<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(JsonConvert.SerializeObject(attachment));
                    // An attachment from another brain is moved into the session's brain. For a
                    // paste that is not internal, both its Id and its SourceId are also re-derived
                    // from the brain id and the old id string.
                    if (attachment.BrainId != session.__xx_x____xxxxx_xxx_x__)
                    {
                        attachment.BrainId = session.__xx_x____xxxxx_xxx_x__;
                        if (!isInternalPaste)
                        {
                            attachment.Id = WelreLio.___x_xxx_x__x_x_____xxx._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(session.__xx_x____xxxxx_xxx_x__, attachment.Id.ToString());
                            attachment.SourceId = WelreLio.___x_xxx_x__x_x_____xxx._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(session.__xx_x____xxxxx_xxx_x__, attachment.SourceId.ToString());
                        }
                    }

                    // When the source thought or link was given a new id, the attachment follows
                    // it and gets a fresh id of its own. The link map is checked second, against
                    // SourceId as it stands after the thought check.
                    if (newThoughtIds.ContainsKey(attachment.SourceId))
                    {
                        attachment.Id = Guid.NewGuid();
                        attachment.SourceId = newThoughtIds[attachment.SourceId];
                    }

                    if (newLinkIds.ContainsKey(attachment.SourceId))
                    {
                        attachment.Id = Guid.NewGuid();
                        attachment.SourceId = newLinkIds[attachment.SourceId];
                    }

                    // For these two types, Location and Name are rebuilt from the id plus the
                    // original extension. For example, id G with Location "dir/pic.png" gives
                    // "G.png"; a location with no extension gives just "G".
                    if (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__xxxx_xx_xx___x__xx_xxx || attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x__x__x_x_____xx_xx_x__)
                    {
                        var extension = Path.GetExtension(attachment.Location);
                        attachment.Location = attachment.Id.ToString() + extension;
                        attachment.Name = attachment.Id.ToString() + extension;
                    }

                    // Attachments whose source was not pasted under its final id are dropped here
                    // and not processed further.
                    if (pastedThoughtIds.Contains(attachment.SourceId) ||
                        pastedLinkIds.Contains(attachment.SourceId))
                    {
                        attachment.CreationDateTime = DateTime.UtcNow;
                        attachment.ModificationDateTime = DateTime.UtcNow;
                        attachment.SyncReceivedId = null;
                        attachment.SyncSentId = null;

                        pastedAttachments.Add(new Tuple<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______, __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(attachment, originalAttachment));
                    }
                }

                // Session copies of attachments that already use the ids being pasted. Each one
                // decides update versus replace below.
                var existingAttachments = session.__x_x_xx__xxxxx_____xx_x._____xxx__xx___xx_xx_x<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(new HashSet<Guid>(pastedAttachments.Select(p => p.Item1.Id)));

                // Grouping by source lets each thought or link have its attachment set reconciled
                // in one pass.
                var attachmentsBySource = pastedAttachments.GroupBy(p => p.Item1.SourceId).ToList();

                foreach (var sourceGroup in attachmentsBySource)
                {
                    var currentAttachmentIds = session.__x_x_xx__xxxxx_____xx_x._xxx___x_xx_xxx____x_x_x(sourceGroup.Key)
                        .Select(a => a.Id).ToList();

                    // Any attachment the source holds now that is not in the pasted group is
                    // deleted, so afterwards the source has only the pasted set.
                    foreach (var currentAttachmentId in currentAttachmentIds)
                    {
                        if (sourceGroup.Count(p => p.Item1.Id == currentAttachmentId) == 0)
                        {
                            var deleteResult = _xxxx__x__xx__xxxx_xx___(session, currentAttachmentId, true);
                            if (deleteResult.HasAnyErrors())
                            {
                                return LogicResponse<LogicBasicResponse>.CreateErrorResponse(deleteResult.Errors);
                            }
                        }
                    }

                    foreach (var pair in sourceGroup)
                    {
                        var attachment = pair.Item1;
                        var originalAttachment = pair.Item2;
                        var existingAttachment = existingAttachments.SingleOrDefault(a => a.Id == attachment.Id);
                        // These seven types carry file content. They are copied through a stream,
                        // while all other types fall through to the path after this block.
                        if (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x || attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.___x__x___x_x_xx_x__xxx ||
                            attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xx____x_xxxx_x_xx_x_xx_ || attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.___xxx__x___xxxx_____x_x ||
                            attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__xxxx_xx_xx___x__xx_xxx || attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x__x__x_x_____xx_xx_x__ ||
                            attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xx_xxxxx________xx_xx__)
                        {
                            // The file is located using the snapshot, i.e. the attachment's values
                            // before its id and location were rewritten.
                            using (var fileResult = __xxxxxx___x___xxx__.__xxxxx_xx_x_x__x_x_x(pastedBrain._x__x_x_____x_xx_xxx_x, originalAttachment))
                            {
                                if (fileResult.HasAnyErrors())
                                {
                                    return LogicResponse<LogicBasicResponse>.CreateErrorResponse(fileResult.Errors);
                                }
                                // When the flag is false, this attachment is skipped entirely,
                                // including the deletion of an existing copy that the non-file
                                // path would do.
                                if (!fileResult._xx_x_xxxxx__xx_x_x_x___)
                                {
                                    continue;
                                }

                                Stream fileStream;
                                // A rebuilt stream is used when the attachment's flag is set, or
                                // for one type whose location ends with a given suffix. In that
                                // case the original stream is disposed as soon as it has been
                                // replaced.
                                if (attachment._x__xx____x_xx_xxx___x_ ||
                                    (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x &&
                                     attachment.Location.EndsWith(___x___x____xxx_xxxxx__x("Å\u009F\u009D", "Ç#Vªl}ËaÏ\n\u00A0"), StringComparison.InvariantCultureIgnoreCase)))
                                {
                                    fileStream = _xxxx_x_x__x__xxx_xx__(fileResult._x___x__x_x_x_xx_xxxx_, sourceGroup, pastedBrain._x__x_x_____x_xx_xxx_x.__xxx_xxxx_x_x_xxxxxxxx, session.__xx_x____xxxxx_xxx_x__, attachment.NoteType);
                                    fileResult._x___x__x_x_x_xx_xxxx_.Dispose();
                                }
                                else
                                {
                                    fileStream = fileResult._x___x__x_x_x_xx_xxxx_;
                                }

                                // An existing attachment of the same type keeps its record: only
                                // its content is replaced, plus a rename when it has a name and
                                // that name differs from the pasted one.
                                if (existingAttachment != null && existingAttachment.Type == attachment.Type)
                                {
                                    var updateResult = _xx_____x__x_x_xxx_____(session, existingAttachment, fileStream);

                                    if (updateResult.HasAnyErrors())
                                    {
                                        return updateResult;
                                    }
                                    if (existingAttachment.Name != null && !existingAttachment.Name.Equals(attachment.Name))
                                    {
                                        _x_xxx__xx_x_xxxxxxx_(session, existingAttachment.Id, attachment.Name);
                                    }
                                }
                                else
                                {
                                    // Otherwise any existing copy is removed, and the attachment
                                    // is added fresh with the stream.
                                    if (existingAttachment != null)
                                    {
                                        _xxxx__x__xx__xxxx_xx___(session, existingAttachment.Id, true);
                                    }
                                    _x__xx___xxx___x__x_x___(session, attachment, true, fileStream, false, "");

                                    var storedEntry = session.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(attachment.Id);
                                    if (storedEntry != null)
                                    {
                                        session.__x_x_xx__xxxxx_____xx_x.___xx_x_xxxx___xxxxxxxx(storedEntry);
                                        session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(storedEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
                                        session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(storedEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
                                    }
                                }
                                // The stream is disposed explicitly; continue then skips the
                                // non-file path for this attachment.
                                fileStream.Dispose();

                                continue;
                            }
                        }

                        // Non-file attachments are always replaced: any existing copy is removed
                        // first.
                        if (existingAttachment != null)
                        {
                            _xxxx__x__xx__xxxx_xx___(session, existingAttachment.Id, true);
                        }

                        // These two types are added without a stream. The three types below go
                        // through a different add call, and any other type is not re-added here.
                        if (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_ ||
                            attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xx___xx____xx__xxxxx_)
                        {
                            _x__xx___xxx___x__x_x___(session, attachment, true, null, true, "");
                        }
                        else if (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xxxxx_xx_x__x_xxxx__x ||
                            attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.____xxx_____xx__xx____xx ||
                            attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx)
                        {
                            __xx______xx_x_x_x_xxxx_(session, attachment, __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.______xxx_x_x_xx_xxxxxx_._x_xx___x_x_x___xxxx);
                        }

                        // Same stored-entry handling as for inserted thoughts and links, this time
                        // keyed by the attachment id.
                        var attachmentEntry = session.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(attachment.Id);

                        if (attachmentEntry != null)
                        {
                            session.__x_x_xx__xxxxx_____xx_x.___xx_x_xxxx___xxxxxxxx(attachmentEntry);
                            session._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx(attachmentEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
                            session._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_(attachmentEntry, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
                        }
                    }
                }

                // A pasted thought with no attachments in the paste loses all the attachments it
                // currently has. For example, overwriting a thought that had two files, with a
                // pasted version that has none, deletes both.
                foreach (var id in pastedThoughtIds)
                {
                    if (attachmentsBySource.FirstOrDefault(g => g.Key == id) == null)
                    {
                        var attachmentIds = session.__x_x_xx__xxxxx_____xx_x._xxx___x_xx_xxx____x_x_x(id).Select(a => a.Id).ToList();
                        var deleteResult = __x_x_xx__x__xxxx__xxxxx(session, attachmentIds, true, null);

                        if (deleteResult.HasAnyErrors())
                        {
                            return LogicResponse<LogicBasicResponse>.CreateErrorResponse(deleteResult.Errors);
                        }
                    }
                }

                // The same rule applies to pasted links: a link with no pasted attachments has its
                // stored ones deleted.
                foreach (var id in pastedLinkIds)
                {
                    if (attachmentsBySource.FirstOrDefault(g => g.Key == id) == null)
                    {
                        var attachmentIds = session.__x_x_xx__xxxxx_____xx_x._xxx___x_xx_xxx____x_x_x(id).Select(a => a.Id).ToList();
                        var deleteResult = __x_x_xx__x__xxxx__xxxxx(session, attachmentIds, true, null);

                        if (deleteResult.HasAnyErrors())
                        {
                            return LogicResponse<LogicBasicResponse>.CreateErrorResponse(deleteResult.Errors);
                        }
                    }
                }

                return LogicBasicResponse.CreateSuccessWithData(null);
            }
        }
	}
}
