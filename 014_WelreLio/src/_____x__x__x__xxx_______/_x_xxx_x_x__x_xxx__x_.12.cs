/*
 * Pastes a payload of thoughts, links, a second link set, thought groups and attachments into the
 * target brain beneath an anchor thought. For each thought and link, its access level decides
 * whether it overwrites the stored record, is inserted under its pasted id, or is inserted under a
 * fresh Guid. Thoughts are handled first, and they fill the old-to-new id map and the list of
 * written ids. Links are then remapped through that map and filtered, the groups are tied to the
 * anchor, and attachments are copied, re-sourced and refilled from the source brain. Each write is
 * reported as a before/after pair on the brain's _x_x__xx__x_x_xxxxx___xx member. The later steps
 * read state built by the earlier ones, so their order cannot change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// The pasted objects are changed in place (Id, BrainId, endpoints, timestamps and sync
        /// ids), so pasteData no longer holds its original values after the call. accessLevels has
        /// one map for thoughts and one for links, both keyed by pasted id. keepIds affects only
        /// two things: the relation chosen for links under a Type anchor, and whether attachment
        /// ids are rebuilt when they come from another brain. A failing helper result ends the
        /// method and returns that result's Errors.
        /// </summary>
        private _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx __xxxxxx__xxxxxxxxxx___x(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid anchorThoughtId, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x pasteData, _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x__x__xxx______xx____xx accessLevels, bool keepIds, bool alternateLogMessage = false)
        {
            // Called here with the anchor id before anything is read. It is called again with each
            // overwritten thought's id inside the thought loop.
            brain._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[]{ anchorThoughtId });

            // A thought is dropped only when it has an entry equal to ___xxx_x____xxx__x_xxxx_;
            // thoughts with no entry at all are kept. Example: with entries {T1:
            // ___xxx_x____xxx__x_xxxx_, T2: ______x_xx_xxxx_x_xx_xx_} and thoughts T1, T2 and T3,
            // the list holds T2 and T3.
            List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> pastedThoughts=pasteData._x_x_____xxxx_x__xxxx___.Where(thought => !accessLevels._x______x_x__xxxxx_xxxx.ContainsKey(thought.Id) || !(accessLevels._x______x_x__xxxxx_xxxx[thought.Id] == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_)).ToList();


            // With nothing left to paste, the method returns the same kind of result it ends with,
            // before it has made any change to the brain.
            if (pastedThoughts.Count == 0)
            {
                return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
            }

            List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> newThoughts;
            // A short-lived database handle is opened from the brain's _xx_xx___x_x_x_x_x___x_x
            // value. The using block disposes it as soon as the stored copies have been read.
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ database = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain._xx_xx___x_x_x_x_x___x_x))
            {
                // Loads stored versions only of the thoughts marked ______x_xx_xxxx_x_xx_xx_,
                // which are the ones that will be overwritten. The loop below expects exactly one
                // match for each of them.
                newThoughts = database._x__xx_xx_x____xx__xx___(new HashSet<Guid>(pastedThoughts.Where(thought => accessLevels._x______x_x__xxxxx_xxxx.ContainsKey(thought.Id) && accessLevels._x______x_x__xxxxx_xxxx[thought.Id] == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.______x_xx_xxxx_x_xx_xx_).Select(thought => thought.Id)), true);
            }

            // Old-to-new id maps for thoughts and links that receive a fresh Guid. They are read
            // later to remap link endpoints and attachment sources.
            Dictionary<Guid, Guid> pastedToNewIds = new Dictionary<Guid, Guid>();
            Dictionary<Guid, Guid> pastedToNewLinkIds = new Dictionary<Guid, Guid>();

            // Final ids of every thought and link this call actually writes. They decide which
            // links count as touching pasted content and which attachments survive.
            List<Guid> newThoughtIds = new List<Guid>();
            List<Guid> newLinkIds = new List<Guid>();

            // Which of the two strings reaches the brain depends only on alternateLogMessage.
            brain.__xx_xx_____xx__x___xxx(alternateLogMessage ? _x____xx_x__xx_xx__xxx_("ñÅÖÖî\u0083»¥°\u008A\u0089\u0090\u008CeSfziDBE", "") : _x____xx_x__xx_xx__xxx_("", "/|{sºSÊ\u00193]`aç"));


            foreach (_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ pastedThought in pastedThoughts)
            {
                // A thought with no entry falls back to ___xxx_x____xxx__x_xxxx_ and goes down the
                // insert branch with its pasted id kept, because only _xx___xx___x_x_xxx__xxx_
                // asks for a new Guid.
                _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x accessLevel = _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_;
                if (accessLevels._x______x_x__xxxxx_xxxx.ContainsKey(pastedThought.Id))
                {
                    accessLevel = accessLevels._x______x_x__xxxxx_xxxx[pastedThought.Id];
                }
                // Every pasted thought is moved into the target brain, whichever branch follows.
                pastedThought.BrainId = brain.___x__x_x_xxxxxxx_x_x__;

                // Overwrite branch: the pasted thought keeps its id and takes the place of the
                // stored one.
                if (accessLevel == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.______x_xx_xxxx_x_xx_xx_)  
                {
                    brain._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[] { pastedThought.Id });
                    // Stamping the time and clearing both sync ids makes the overwritten thought
                    // carry local state rather than the source's sync state.
                    pastedThought.ModificationDateTime = DateTime.UtcNow;
                    pastedThought.SyncReceivedId = null;
                    pastedThought.SyncSentId = null;

                    // Single throws if the database load above returned no record, or more than
                    // one, with this id.
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ existingThought = newThoughts.Single(thought => thought.Id == pastedThought.Id);

                    // The stored copy and then the pasted copy go, both tagged Update, to two
                    // members of _x_x__xx__x_x_xxxxx___xx. The stored copy comes from the database
                    // read above, so its values predate this write.
                    brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(existingThought, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                    brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x(pastedThought, true, true, false);

                    _xx____x_xxxxx__x_____x_(brain, pastedThought, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ModifiedByPaste, existingThought.Name, pastedThought.Name);


                    // The pasted copy is reported as the after state, so the pair reads stored
                    // then pasted.
                    brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(pastedThought, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                    brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____.___x__xxxxxxx_x____x_x(pastedThought.Id));

                    // Overwritten thoughts keep their id, so that same id is recorded as written.
                    newThoughtIds.Add(pastedThought.Id);
                }
                else
                {
                    // Only this level gets a fresh Guid, and the mapping is recorded before the id
                    // is replaced. If the payload holds the same id twice at this level,
                    // Dictionary.Add throws.
                    if (accessLevel == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x._xx___xx___x_x_xxx__xxx_)
                    {
                        Guid newGuid = Guid.NewGuid();
                        pastedToNewIds.Add(pastedThought.Id, newGuid);
                        pastedThought.Id = newGuid;
                    }

                    // Inserted thoughts count as created now, whatever dates they arrived with.
                    pastedThought.CreationDateTime = DateTime.UtcNow;
                    pastedThought.ModificationDateTime = DateTime.UtcNow;
                    pastedThought.SyncReceivedId = null;
                    pastedThought.SyncSentId = null;


                    // For an insert the pair is Delete then Insert, in place of the Update/Update
                    // pair used when overwriting.
                    brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(pastedThought, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                    brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(pastedThought, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);

                    brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(_xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____._______xxx_xxxxx_xx_xxx(pastedThought.Id));
                    brain._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____(pastedThought);

                    // No earlier name exists for an inserted thought, so null is passed as the old
                    // name.
                    _xx____x_xxxxx__x_____x_(brain, pastedThought, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedByPaste, null, pastedThought.Name);

                    // Looks up a ____x_xx_xx_x____x______ stored under the thought's final id. If
                    // one exists, it is passed to __x_x_xxx_____x_x__x_x__ and reported as an
                    // Insert/Delete pair, the reverse order of the thought's own pair.
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______ conflictingTagOrType = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(pastedThought.Id);
                    if (conflictingTagOrType != null)
                    {
                        brain._xx_____x___xx__xx_x_x__.__x_x_xxx_____x_x__x_x__(conflictingTagOrType);
                        brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(conflictingTagOrType, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                        brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(conflictingTagOrType, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                    }

                    newThoughtIds.Add(pastedThought.Id);

                }

                // Thoughts of Kind Type and of Kind Tag each trigger their own call on
                // _x_xx_xx_xxx_x_xxx_xxxx_, once per such thought.
                if (pastedThought.Kind==_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type)
                {
                    brain._x_xx_xx_xxx_x_xxx_xxxx_._xxx_x_x______xx__xxxxx_();
                }
                if (pastedThought.Kind == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Tag)
                {
                    brain._x_xx_xx_xxx_x_xxx_xxxx_._x__xxxxxxxxx______xxx_();
                }
            }

            // Collects both endpoints of every pasted link, using the ids as pasted, before any
            // remapping.
            HashSet<Guid> linkChain = new HashSet<Guid>();
            foreach(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink pastedLink in pasteData.___x_xxxxxxx___x_x_xx)
            {
                linkChain.Add(pastedLink.ThoughtIdA);
                linkChain.Add(pastedLink.ThoughtIdB);
            }
            // Keeps the endpoint ids that the brain's lookup returns at this point, after the
            // pasted thoughts were written. It is used below to accept a link from a pasted
            // thought to one that was not pasted.
            List<Guid> linkIds = brain._xx_____x___xx__xx_x_x__._x__xx_xx_x____xx__xx___(linkChain, true).Select(thought => thought.Id).ToList();

            List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink> existingLinks;
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ database = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain._xx_xx___x_x_x_x_x___x_x))
            {
                // Stored versions of the pasted links, needed for links that will be overwritten
                // in place.
                existingLinks = database._x__xxxx_xxx_xxx__xxxx_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink>(new HashSet<Guid>(pasteData.___x_xxxxxxx___x_x_xx.Select(link => link.Id)));
            }

            List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink> cloneList = new List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink>();
            foreach (_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink pastedLink in pasteData.___x_xxxxxxx___x_x_xx)
            {
                // Unlike a thought, a link with no entry takes the default level and is skipped by
                // the next test.
                _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x accessLevel = _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_;//NB databases will default here
                if (accessLevels.__x_xx_x___xx___xx___x_x.ContainsKey(pastedLink.Id))
                {
                    accessLevel = accessLevels.__x_xx_x___xx___xx___x_x[pastedLink.Id];
                }
                // Self-links, where both endpoints are the same thought, are never pasted.
                if (accessLevel == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_ || pastedLink.ThoughtIdA == pastedLink.ThoughtIdB)
                {
                    continue;
                }

                // Example: links L1 and L2 both join the anchor and X, in either direction, and L1
                // runs from the anchor with relation _xx___x_xx_xxxxxx__xx_. L1 is skipped because
                // another pasted link already joins the same pair. The test compares ids as
                // pasted, before remapping.
                bool isDuplicateOfAnchorChild = pastedLink.ThoughtIdA == anchorThoughtId
                    && pastedLink.Relation == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_
                    && (pasteData.___x_xxxxxxx___x_x_xx.FirstOrDefault(link => link.Id != pastedLink.Id && link.ThoughtIdA == pastedLink.ThoughtIdA && link.ThoughtIdB == pastedLink.ThoughtIdB) != null
                        || pasteData.___x_xxxxxxx___x_x_xx.FirstOrDefault(link => link.Id != pastedLink.Id && link.ThoughtIdA == pastedLink.ThoughtIdB && link.ThoughtIdB == pastedLink.ThoughtIdA) != null);
                if (isDuplicateOfAnchorChild)
                {
                    continue;
                }

                // Every link that gets past the filters above is moved into the target brain.
                pastedLink.BrainId = brain.___x__x_x_xxxxxxx_x_x__;
                bool thoughtIdReplaced = false;
                // Endpoints that belonged to renamed thoughts are rewritten. Example: with the map
                // {T1→N1}, a link T1→T7 becomes N1→T7 and is flagged as replaced.
                if (pastedToNewIds.ContainsKey(pastedLink.ThoughtIdA))
                {
                    pastedLink.ThoughtIdA = pastedToNewIds[pastedLink.ThoughtIdA];
                    thoughtIdReplaced = true;
                }
                if (pastedToNewIds.ContainsKey(pastedLink.ThoughtIdB))
                {
                    pastedLink.ThoughtIdB = pastedToNewIds[pastedLink.ThoughtIdB];
                    thoughtIdReplaced = true;
                }

                // && binds tighter than ||, so this reads as three alternatives: both ends pasted,
                // or one end pasted and the other returned by the lookup above. A link with
                // neither end written by this call is skipped.
                bool connectsPastedThoughts = newThoughtIds.Contains(pastedLink.ThoughtIdA) && newThoughtIds.Contains(pastedLink.ThoughtIdB)
                    || newThoughtIds.Contains(pastedLink.ThoughtIdA) && linkIds.Contains(pastedLink.ThoughtIdB)
                    || newThoughtIds.Contains(pastedLink.ThoughtIdB) && linkIds.Contains(pastedLink.ThoughtIdA);
                if (!connectsPastedThoughts)
                {
                    continue;
                }

                // The pasted id is saved here because the next step may replace it. Both the
                // stored-link lookup and the overwrite call below use the old id.
                Guid pastedLinkId = pastedLink.Id;
                // A link touching a renamed thought gets its own fresh id. The mapping is recorded
                // so that attachments of that link can follow it.
                if (thoughtIdReplaced)
                {
                    Guid newLinkGuid = Guid.NewGuid();
                    pastedToNewLinkIds.Add(pastedLink.Id, newLinkGuid);
                    pastedLink.Id = newLinkGuid;
                }

                // An in-place overwrite happens only when the link keeps its id. A remapped link
                // always takes the insert branch, even at this level.
                if (accessLevel == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.______x_xx_xxxx_x_xx_xx_ && !thoughtIdReplaced)
                {
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink existingLink = existingLinks.Single(link => link.Id == pastedLinkId);
                    brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(existingLink, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                    brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x(pastedLink, true, true, false);

                    _xx____x_xxxxx__x_____x_(brain, pastedLink, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ModifiedByPaste, existingLink.Name, pastedLink.Name);

                    brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(pastedLink, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                    newLinkIds.Add(pastedLink.Id);
                }
                else
                {
                    // Both endpoint levels start at the default, so an endpoint without an entry
                    // never forces an overwrite.
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x accessLevelAnchor = _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_;
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x accessLevelDestination = _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_;
                    // The lookups use the remapped ids, so an endpoint that received a fresh Guid
                    // finds no entry and stays at the default. The Count test only skips the
                    // lookups when the thought map is empty.
                    if (accessLevels._x______x_x__xxxxx_xxxx.Count>0)
                    {
                        if (accessLevels._x______x_x__xxxxx_xxxx.ContainsKey(pastedLink.ThoughtIdA))
                        {
                            accessLevelAnchor = accessLevels._x______x_x__xxxxx_xxxx[pastedLink.ThoughtIdA];
                        }
                        if (accessLevels._x______x_x__xxxxx_xxxx.ContainsKey(pastedLink.ThoughtIdB))
                        {
                            accessLevelDestination = accessLevels._x______x_x__xxxxx_xxxx[pastedLink.ThoughtIdB];
                        }
                    }

                    // An earlier link is replaced when this link or either of its endpoints is
                    // marked ______x_xx_xxxx_x_xx_xx_.
                    if((accessLevel==_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.______x_xx_xxxx_x_xx_xx_
                        || accessLevelAnchor == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.______x_xx_xxxx_x_xx_xx_
                        || accessLevelDestination == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.______x_xx_xxxx_x_xx_xx_))
                    { // overwrite
                        // A remapped link passes its old pasted id. Otherwise the link the brain
                        // finds from ThoughtIdA to ThoughtIdB, in that direction only, is passed
                        // if there is one.
                        if (thoughtIdReplaced)
                        {
                            _x__x_x_x___xx__x_xx_x__(brain, new List<Guid>() { pastedLinkId });
                        }
                        else
                        {
                            _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink originalOkBecausePastedId = brain._xx_____x___xx__xx_x_x__._xxxx___x_x_xx__xxxxx___(pastedLink.ThoughtIdA, pastedLink.ThoughtIdB);
                            if (originalOkBecausePastedId != null)
                            {
                                _x__x_x_x___xx__x_xx_x__(brain, new List<Guid>() { originalOkBecausePastedId.Id });
                            }
                        }

                        // For these two Meaning values, thought B gets its TypeId set to A. The
                        // pasted list is searched first so that the object just written is the one
                        // changed. B must be found in one of the two places, because the result is
                        // used without a null check.
                        if ((pastedLink.Meaning == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___._______x__x__x__xx_xxxxx || pastedLink.Meaning == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___.___x_xx___x_xx_x_x__xx))
                        {
                            _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ referringThought = pastedThoughts.FirstOrDefault(thought => thought.Id == pastedLink.ThoughtIdB);
                            if (referringThought == null)
                            {
                                referringThought = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(pastedLink.ThoughtIdB);
                            }
                            referringThought.TypeId = pastedLink.ThoughtIdA;
                        }

                    }

                    // Endpoint A is fetched through __xx________x_x_x___x_ first and
                    // _xxx_xx_xx__x___x_xx__xx second. Its Kind is read without a check, so one of
                    // the two calls must return it.
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ anchorThought = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(pastedLink.ThoughtIdA);
                    if (anchorThought == null)
                    {
                        anchorThought = brain._xx_____x___xx__xx_x_x__._xxx_xx_xx__x___x_xx__xx<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(pastedLink.ThoughtIdA);
                    }

                    // With keepIds, a _xx___x_xx_xxxxxx__xx_ link from a Type thought is switched
                    // to _x_x__xxxxxxxxxx__x__xxx, the same relation the group step below picks
                    // for a Type anchor.
                    if (keepIds && pastedLink.Relation == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_ && anchorThought.Kind==_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type)
                    {
                        pastedLink.Relation = _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._x_x__xxxxxxxxxx__x__xxx;
                    }


                    // Every link on this branch is inserted fresh, so it gets new timestamps and
                    // no sync ids.
                    pastedLink.CreationDateTime = DateTime.UtcNow;
                    pastedLink.ModificationDateTime = DateTime.UtcNow;
                    pastedLink.SyncReceivedId = null;
                    pastedLink.SyncSentId = null;

                    // Same Delete/Insert pairing used for inserted thoughts.
                    brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(pastedLink, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                    brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(pastedLink, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                    brain._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____(pastedLink);

                    _xx____x_xxxxx__x_____x_(brain, pastedLink, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedByPaste, null, pastedLink.Name);

                    // Same ____x_xx_xx_x____x______ handling as for thoughts, keyed by the link's
                    // final id.
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______ conflictingTagOrType2 = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(pastedLink.Id);
                    if (conflictingTagOrType2 != null)
                    {
                        brain._xx_____x___xx__xx_x_x__.__x_x_xxx_____x_x__x_x__(conflictingTagOrType2);
                        brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(conflictingTagOrType2, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                        brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(conflictingTagOrType2, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                    }
                    // cloneList lets the group step find links created in this call, alongside
                    // those the brain already holds.
                    cloneList.Add(pastedLink);
                    newLinkIds.Add(pastedLink.Id);
                }
            }

            // The second link set, _xxxxx_x_xx__xx__xx___xx, is loaded and handled on its own. It
            // gets no self-link, duplicate or connectivity test, and its endpoints are not
            // remapped.
            List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink> existingAdditionalLinks;
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ database = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain._xx_xx___x_x_x_x_x___x_x))
            {
                existingAdditionalLinks = database._x__xxxx_xxx_xxx__xxxx_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink>(new HashSet<Guid>(pasteData._xxxxx_x_xx__xx__xx___xx.Select(link => link.Id)));
            }

            foreach (_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link in pasteData._xxxxx_x_xx__xx__xx___xx)
            {
                _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x accessLevel = _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_;//NB databases will default here
                if (accessLevels.__x_xx_x___xx___xx___x_x.ContainsKey(link.Id))
                {
                    accessLevel = accessLevels.__x_xx_x___xx___xx___x_x[link.Id];
                }
                // Only the default level is skipped here, so any other level leads to a write.
                if (accessLevel != _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.___xxx_x____xxx__x_xxxx_)
                {
                    link.BrainId = brain.___x__x_x_xxxxxxx_x_x__;
                    Guid linkId= link.Id;
                    // An overwrite keeps the id. The order here is stored Update, pasted Update,
                    // then the ___xx_xxxxx_xx_x_x_x call, whereas in the thought branch that call
                    // comes between the two Updates.
                    if (accessLevel == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxx__x__x_xxxxx_xx__x.______x_xx_xxxx_x_xx_xx_)
                    {
                        // Single throws unless the database load above returned this link exactly
                        // once.
                        _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink existingLink = existingAdditionalLinks.Single(existing => existing.Id == linkId);
                        brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(existingLink, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                        brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(link, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);

                        brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x(link, true, true, false);



                        _xx____x_xxxxx__x_____x_(brain, link, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ModifiedByPaste, existingLink.Name, link.Name);
                    }
                    else
                    {
                        // Otherwise the link is inserted under its pasted id, with the same
                        // Delete/Insert pairing and ____x_xx_xx_x____x______ handling as the first
                        // link set.
                        link.CreationDateTime = DateTime.UtcNow;
                        link.ModificationDateTime = DateTime.UtcNow;
                        link.SyncReceivedId = null;
                        link.SyncSentId = null;
                        brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(link, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                        brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(link, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                        brain._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____(link);
                        _xx____x_xxxxx__x_____x_(brain, link, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.CreatedByPaste, null, link.Name);

                        _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______ conflictingTagOrType3 = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(link.Id);
                        if (conflictingTagOrType3 != null)
                        {
                            brain._xx_____x___xx__xx_x_x__.__x_x_xxx_____x_x__x_x__(conflictingTagOrType3);
                            brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(conflictingTagOrType3, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                            brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(conflictingTagOrType3, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                        }
                        cloneList.Add(link);
                    }
                    // Runs after every processed link in this set, whether overwritten or
                    // inserted. It is the same call made for Type thoughts.
                    brain._x_xx_xx_xxx_x_xxx_xxxx_._xxx_x_x______xx__xxxxx_();
                }

            }

            // Each group is tied to the anchor through its first written member.
            foreach (HashSet<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> thoughtGroup in pasteData.___xxx__x__x___xx_x__xxx)
            {
                // HashSet enumeration order decides which written member counts as first.
                _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ firstNewThought = thoughtGroup.FirstOrDefault(thought => newThoughtIds.Contains(thought.Id));
                // The group is skipped when none of its thoughts was written, when that thought is
                // not Normal, or when it is the anchor itself.
                if (firstNewThought == null || firstNewThought.Kind != _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Normal || firstNewThought.Id.Equals(anchorThoughtId))
                {
                    continue;
                }

                // An existing link in either direction counts when it is found in the brain. Links
                // made in this call are checked in cloneList, in the anchor→thought direction
                // only.
                _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink connectingLink = brain._xx_____x___xx__xx_x_x__._xxxx___x_x_xx__xxxxx___(anchorThoughtId, firstNewThought.Id);
                if (connectingLink == null)
                {
                    connectingLink = brain._xx_____x___xx__xx_x_x__._xxxx___x_x_xx__xxxxx___(firstNewThought.Id, anchorThoughtId);
                }
                if (connectingLink == null)
                {
                    connectingLink = cloneList.SingleOrDefault(link => link.ThoughtIdA == anchorThoughtId && link.ThoughtIdB == firstNewThought.Id);
                }
                if (connectingLink == null)
                {
                    // The anchor is fetched the same two ways as endpoint A above, and its Kind is
                    // read without a check.
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ anchorThought = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(anchorThoughtId);
                    if (anchorThought == null)
                    {
                        anchorThought = brain._xx_____x___xx__xx_x_x__._xxx_xx_xx__x___x_xx__xx<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(anchorThoughtId);
                    }
                    // A Type anchor gets _x_x__xxxxxxxxxx__x__xxx, any other kind gets
                    // _xx___x_xx_xxxxxx__xx_. Example: a group pasted under a Type anchor is
                    // linked through its first Normal thought with _x_x__xxxxxxxxxx__x__xxx.
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__ relation = anchorThought.Kind == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type
                        ? _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._x_x__xxxxxxxxxx__x__xxx
                        : _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_;
                    // Creates the link through ___xx___x___xxxx__xxx_x_ with one thought and null
                    // for the remaining options. A failure returns at once, and nothing in this
                    // method reverses the writes already made.
                    _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx__x_xx_xx_x__xx_xx_x addResult = ___xx___x___xxxx__xxx_x_(brain, anchorThought, new List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>() { firstNewThought }, relation, false, null, null, null, null, null);
                    if (addResult._x_xx_x______xxxxx__x___())
                    {
                        return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(addResult.Errors);
                    }
                }
            }

            List<Tuple<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>> cloneAttachmentList = new List<Tuple<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>>();
            foreach (_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ att in pasteData.__xx_x___xxx_xxx______)
            {
                // A JSON round trip gives a separate object that holds the attachment's values
                // before the edits below. It is used later as the source when reading the file
                // from the pasting brain.
                _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ attCopy = JsonConvert.DeserializeObject<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(JsonConvert.SerializeObject(att));
                // Only attachments from another brain are moved into this one. When keepIds is
                // false, both Id and SourceId are rebuilt by __x_x_x_x_xxxx______xxx_ from the
                // target brain id and the old value as a string. rebrainedAtt is the same object
                // as att.
                if (att.BrainId != brain.___x__x_x_xxxxxxx_x_x__)
                {
                    att.BrainId = brain.___x__x_x_xxxxxxx_x_x__;

                    if (!keepIds)
                    {
                        _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ rebrainedAtt = att;
                        rebrainedAtt.Id = _____x__x__x_xx___x_x_._____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(brain.___x__x_x_xxxxxxx_x_x__, att.Id.ToString());
                        att.SourceId = _____x__x__x_xx___x_x_._____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(brain.___x__x_x_xxxxxxx_x_x__, att.SourceId.ToString());
                    }
                }

                // Attachments of renamed thoughts, and then of renamed links, get a fresh id and
                // the remapped source. The second test sees the SourceId as the first may have
                // changed it.
                if (pastedToNewIds.ContainsKey(att.SourceId))
                {
                    att.Id = Guid.NewGuid();
                    att.SourceId = pastedToNewIds[att.SourceId];
                }

                if (pastedToNewLinkIds.ContainsKey(att.SourceId))
                {
                    att.Id = Guid.NewGuid();
                    att.SourceId = pastedToNewLinkIds[att.SourceId];
                }

                // For these two types the stored file name follows the final id and keeps only the
                // original extension. Example: Location "notes/plan.pdf" with id X becomes
                // "X.pdf", and a location without an extension becomes just the id.
                if (att.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x___x_xx____x_x_x_x_xx_ || att.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.____x__xxx___x_xx__x_x_x)
                {
                    string extension = Path.GetExtension(att.Location);
                    att.Location = att.Id.ToString() + extension;
                    att.Name = att.Id.ToString() + extension;
                }

                // Only attachments whose source was written by this paste are kept. Each one is
                // paired with its pre-edit copy.
                if (newThoughtIds.Contains(att.SourceId) || newLinkIds.Contains(att.SourceId))
                {                     

                    att.CreationDateTime = DateTime.UtcNow;
                    att.ModificationDateTime = DateTime.UtcNow;
                    att.SyncReceivedId = null;
                    att.SyncSentId = null; 
                    cloneAttachmentList.Add(new Tuple<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(att, attCopy));
                }
            }

            // Stored attachments already under the final ids, looked up once for all groups.
            List<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> existingAttachments = brain._xx_____x___xx__xx_x_x__._x__xxxx_xxx_xxx__xxxx_x<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(new HashSet<Guid>(cloneAttachmentList.Select(tuple => tuple.Item1.Id)));

            // Grouped by final source, so each thought or link is reconciled once.
            List<IGrouping<Guid,Tuple<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>>> cloneAttachmentGroupList = cloneAttachmentList.GroupBy(tuple => tuple.Item1.SourceId).ToList();

            foreach (IGrouping<Guid, Tuple<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>> cloneAttachmentGroup in cloneAttachmentGroupList)
            {
                // Any attachment the brain already holds for this source that the paste does not
                // bring along is passed to __x__xxxxxxxxxx____xx_x_ with true, before the pasted
                // ones are written.
                List<Guid> allreadIds = brain._xx_____x___xx__xx_x_x__.___x_xx__xx____xxx_x___x(cloneAttachmentGroup.Key).Select(attachment => attachment.Id).ToList();
                foreach (Guid aId in allreadIds)
                {
                    if (cloneAttachmentGroup.Count(tuple => tuple.Item1.Id == aId)==0)
                    {
                        _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ readResult = __x__xxxxxxxxxx____xx_x_(brain, aId, true);
                        if (readResult._x_xx_x______xxxxx__x___())
                        {
                            return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(readResult.Errors);
                        }
                    }
                }


                foreach (Tuple<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> cloneAttachmentTuple in cloneAttachmentGroup)
                {

                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ link = cloneAttachmentTuple.Item1;
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ pastedAttachment = cloneAttachmentTuple.Item2;
                    _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ existingAttachment = existingAttachments.SingleOrDefault(attachment => attachment.Id == link.Id);
                    // These seven types carry file content, which is read from the pasting brain
                    // and written here. The continue at the end of this block skips the non-file
                    // handling below.
                    if (link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____
                        || link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______
                        || link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.______x_xx__x_x_xx__xxx
                        || link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x_xx_____x___x_xx_x_x
                        || link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x___x_xx____x_x_x_x_xx_
                        || link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.____x__xxx___x_xx__x_x_x
                        || link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x_xxxx___x_xx___x)
                    {
                        // The read uses the untouched copy (Item2), so the source brain is asked
                        // for the attachment under its original id and location. The using block
                        // disposes the read result on every exit.
                        using (_xxxxxxxxxxx__x__x_x_x_.__xx_x_xxxx___x___xx_x readResult = _____xx__xxxxxx_x_x__xx.__x_xx_xxxx__xx__x__x(pasteData.__x____xx____xxxxx_x___x, pastedAttachment))
                        {
                            if (readResult._x_xx_x______xxxxx__x___())
                            {
                                return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(readResult.Errors);
                            }
                            // When the read result's flag is false, the attachment is skipped
                            // entirely and no record is written.
                            if (!readResult._x_x_xxxx_____xx___xx__)
                            {
                                continue;
                            }

                            Stream newFile;
                            // The content goes through _xx__x_x_xx_x__x_____xx_ when the
                            // attachment's flag is set, or for ___x_x_xxxx__xx_x____ when the
                            // location ends with the helper's suffix, compared ignoring case.
                            if (link._x_xxx_x_xx__x__xxx__x ||
                                (link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____  && link.Location.EndsWith(_x____xx_x__xx_xx__xxx_("@\u0018\u0018", "HÏ\u008DÈ\u001EÂÔÕ3"), StringComparison.InvariantCultureIgnoreCase)
                                ))//encrypt this note
                            {
                                Stream originalFile = readResult._x_xxxxx_xxx_x__xxx_x_;
                                IGrouping<Guid, Tuple<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>> theAtt = cloneAttachmentGroup;
                                __x___x_x__x_x_xx_x_x_ sourceBrain = pasteData.__x____xx____xxxxx_x___x;
                                // The source brain's value, the target brain id and NoteType are
                                // all passed, and the original stream is disposed once the new one
                                // exists.
                                newFile = _xx__x_x_xx_x__x_____xx_(originalFile, theAtt, sourceBrain.__xx_xxx__xx_xxx__xxx_, brain.___x__x_x_xxxxxxx_x_x__, link.NoteType);
                                readResult._x_xxxxx_xxx_x__xxx_x_.Dispose();
                            }
                            else
                            {
                                newFile = readResult._x_xxxxx_xxx_x__xxx_x_;
                            }

                            // Same id and same type: the content is rewritten in place, and the
                            // name is updated only when the stored name is non-null and differs.
                            if (existingAttachment != null && existingAttachment.Type == link.Type) // modification
                            {
                                _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx writeResult1 = ___x_____x_____xxx_x__(brain, existingAttachment, newFile);
                                if (writeResult1._x_xx_x______xxxxx__x___())
                                {
                                    return writeResult1;
                                }

                                if (existingAttachment.Name != null && !existingAttachment.Name.Equals(link.Name))
                                {
                                    _x_xxx_x__x_x___xx_xxx(brain, existingAttachment.Id, link.Name);
                                }

                            }
                            else
                            {
                                // Different type or no stored record: any stored one is first
                                // passed to __x__xxxxxxxxxx____xx_x_, then the attachment is
                                // created from the new stream.
                                if (existingAttachment != null)
                                {
                                    __x__xxxxxxxxxx____xx_x_(brain, existingAttachment.Id, true);
                                }
                                _x__x____xx_x__x___xxxx_(brain, link, true, newFile, false, "");

                                _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______ brandedAttachment = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(link.Id);
                                if (brandedAttachment != null)
                                {
                                    brain._xx_____x___xx__xx_x_x__.__x_x_xxx_____x_x__x_x__(brandedAttachment);
                                    brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(brandedAttachment, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                                    brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(brandedAttachment, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                                }

                                Enumerable.Reverse(brain._x_x__xx__x_x_xxxxx___xx.__x_xx_x_xx__x_xxx_x_x__);
                            }
                            // The stream is disposed here on both branches, and the loop moves to
                            // the next attachment.
                            newFile.Dispose();
                            continue;
                        }
                    }

                    // Non-file types: any stored attachment with this id is passed to
                    // __x__xxxxxxxxxx____xx_x_ first, and then the attachment is recreated from
                    // the record alone.
                    if (existingAttachment != null)
                    {
                        __x__xxxxxxxxxx____xx_x_(brain, existingAttachment.Id, true); 
                    }

                    // Two types are created with no stream, three others go through
                    // _x________xx_xx_x__xx_xx instead, and any other type gets neither call.
                    if (link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__xx_x_x___x__xxxx___x_ || link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__x_x__xxx____xxx_x_xx__)
                    {
                        _x__x____xx_x__x___xxxx_(brain, link, true, null, true, "");
                    }
                    else if (link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.___x__xx___xx_xxx_xxx__x || link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__xxx_xxxx_xxxx__xxxxxx || link.Type == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.___x__xxxx___x__x__xxx_)
                    {
                        _x________xx_xx_x__xx_xx(brain, link, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x__xxx___xx_xxxx_x_xxx._x__xxx_xx__x___x_x__x__);
                    }
                    {
                        _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______ brandedAttachment = brain._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.____x_xx_xx_x____x______>(link.Id);
                        if (brandedAttachment != null)
                        {
                            brain._xx_____x___xx__xx_x_x__.__x_x_xxx_____x_x__x_x__(brandedAttachment);
                            brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___(brandedAttachment, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                            brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x(brandedAttachment, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                        }
                        Enumerable.Reverse(brain._x_x__xx__x_x_xxxxx___xx.__x_xx_x_xx__x_xxx_x_x__);
                    }
                }
            }

            // For a written thought with no pasted attachments, every attachment the brain still
            // holds for it is passed to _xx__x_____xx_x__x_x_xxx in one call. An empty list is
            // still passed.
            foreach (Guid id in newThoughtIds)
            {
                if (cloneAttachmentGroupList.FirstOrDefault(group => group.Key == id) == null)
                {
                    List<Guid> newIds = brain._xx_____x___xx__xx_x_x__.___x_xx__xx____xxx_x___x(id).Select(attachment => attachment.Id).ToList();
                    _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ deleteResult = _xx__x_____xx_x__x_x_xxx(brain, newIds, true, null);
                    if (deleteResult._x_xx_x______xxxxx__x___())
                    {
                        return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(deleteResult.Errors);
                    }
                }
            }
            // The same rule, applied to written links.
            foreach (Guid id in newLinkIds)
            {
                if (cloneAttachmentGroupList.FirstOrDefault(group => group.Key == id) == null)
                {
                    List<Guid> newIds = brain._xx_____x___xx__xx_x_x__.___x_xx__xx____xxx_x___x(id).Select(attachment => attachment.Id).ToList();
                    _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ deleteResult = _xx__x_____xx_x__x_x_xxx(brain, newIds, true, null);
                    if (deleteResult._x_xx_x______xxxxx__x___())
                    {
                        return _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(deleteResult.Errors);
                    }
                }
            }
            // Reached only when every step above succeeded, and it returns the same kind of result
            // as the early exit for an empty paste.
            return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }
    }
}
