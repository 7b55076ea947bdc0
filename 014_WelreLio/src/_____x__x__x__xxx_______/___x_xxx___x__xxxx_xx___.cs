/*
 * Builds the neighbourhood of one thought as a ____xx__xx___x_x_xx_xxx object. The root's links
 * are fetched and sorted into parent, child, jump, sibling, tag, tagged, super-type, sub-type and
 * type-link id sets, the thoughts behind those ids are loaded, and each thought is added to the
 * result under a single relation. Subclasses supply storage through the protected abstract
 * members, which ___xxx______xxxx______xx calls in a fixed order: access check, root links,
 * optional sibling links, thought load, kind-specific links, then models. Forgotten or ACType 1
 * thoughts can be pruned with their links before placement, and a virtual hook sees the finished
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

using System;

namespace WelreLio._____x__x__x__xxx_______
{
    public abstract class ___x_xxx___x__xxxx_xx___
    {
        protected readonly Guid ____xxx__x____xx____xx__;

        /// <summary>
        /// The incoming id is passed with a constant through
        /// _x____xxxxxxxx__xx_xx_x_._____x_xxxx____xxx____xx, and subclasses read that call's
        /// return value rather than id itself.
        /// </summary>
        public ___x_xxx___x__xxxx_xx___(Guid id)
        {
            ____xxx__x____xx____xx__ = _x____xxxxxxxx__xx_xx_x_._____x_xxxx____xxx____xx(id, _x____xxxxxxxx__xx_xx_x_._____x_xxx____x_x_____xx._x_x_x___xx__xxxx_x_x_x);
        }
        /// <summary>
        /// Returning false makes ___xxx______xxxx______xx return null; it is not called at all when
        /// skipChecks is true.
        /// </summary>
        protected abstract bool __xxxxxxx_____x_xx__(Guid thoughtId, bool loadSiblings);
        /// <summary>
        /// Called with the whole id set at once; the caller compares the returned count with the
        /// set size to detect ids storage did not return.
        /// </summary>
        protected abstract List<_xx_xxxx_x___x__x_x_xx__> _x__xxx_xx__x___x____xxx(HashSet<Guid> thoughtIds);
        /// <summary>
        /// Returns the root's own links; two meanings are discarded by the caller and the rest are
        /// classified.
        /// </summary>
        protected abstract List<ThoughtLink> __x_x_x___xxx___xx__x___(Guid thoughtId, bool skipChecks);
        /// <summary>
        /// Results are appended to the result's model list unchanged.
        /// </summary>
        protected abstract List<___x_____xxx__x_x_______> ___x_x__x__xx_x__xx___x_(Guid thoughtId, bool skipChecks);
        /// <summary>
        /// Called with the parent, super-type or tag id set; the caller keeps only links of the
        /// expected meaning whose A side is in that set.
        /// </summary>
        protected abstract List<ThoughtLink> __x_xxx_xx__x__x_x_____x(HashSet<Guid> thoughtIds, bool skipChecks);
        /// <summary>
        /// Only consulted for a Normal root with filterTypeLinks; a type-link end becomes a parent
        /// only when this returns false.
        /// </summary>
        protected abstract bool ____xx___xxx_xxx_xxxx_(Guid thoughtId);

        /// <summary>
        /// Returns null only when checks run and __xxxxxxx_____x_xx__ refuses. With skipChecks
        /// true, the access check, the missing-id log and the not-found exception are all skipped,
        /// so a missing root yields a result without a root instead of an exception. Throws
        /// ___x_xx_xx________x__xx_ when excludeRestricted is set and the root has ACType 1.
        /// </summary>
        public ________xxx_xx_x_xxx__xx.____xx__xx___x_x_xx_xxx ___xxx______xxxx______xx(Guid thoughtId, bool loadSiblings, bool includeForgotten, bool skipChecks, bool excludeRestricted, bool filterTypeLinks)
        {
            if (!skipChecks)
            {
                if (!__xxxxxxx_____x_xx__(thoughtId, loadSiblings))
                {
                    return null;
                }
            }
            HashSet<ThoughtLink> links = new HashSet<ThoughtLink>();
            // The root id is seeded here so it is loaded in the same batch as its neighbours.
            HashSet<Guid> thoughtIds = new HashSet<Guid>();
            HashSet<Guid> parentIds = new HashSet<Guid>();
            HashSet<Guid> jumpIds = new HashSet<Guid>();
            HashSet<Guid> childIds = new HashSet<Guid>();
            HashSet<Guid> siblingIds = new HashSet<Guid>();
            HashSet<Guid> tagIds = new HashSet<Guid>();
            HashSet<Guid> taggedIds = new HashSet<Guid>();
            HashSet<Guid> superTypeIds = new HashSet<Guid>();
            HashSet<Guid> subTypeIds = new HashSet<Guid>();
            HashSet<Guid> typeLinkIds = new HashSet<Guid>();
            thoughtIds.Add(thoughtId);
            // Links of the two excluded meanings never reach the result. A link whose meaning
            // matches none of the branches below still adds its far end to thoughtIds and itself
            // to links, but lands in no relation set.
            foreach (ThoughtLink link in __x_x_x___xxx___xx__x___(thoughtId, skipChecks).Where(candidate => candidate.Meaning != _x_x_x___x_xx_x__x__x___._x___x__xxx___xxxx_x_x_x && candidate.Meaning != _x_x_x___x_xx_x__x__x___.__x___x___xx_xx____xxx__))
            {
                Guid otherId;
                ___x_xxxxxx__x_x_x_x__ relation;
                // The far end is whichever side is not the root. When the root is ThoughtIdB,
                // Relation is converted by ThoughtLink._xx_x__x_x_xx_x___x___ before
                // classification; a link starting at the root uses Relation as stored.
                if (link.ThoughtIdB == thoughtId)
                {
                    otherId = link.ThoughtIdA;
                    relation = ThoughtLink._xx_x__x_x_xx_x___x___(link.Relation);
                }
                else
                {
                    otherId = link.ThoughtIdB;
                    relation = link.Relation;
                }
                // For the two tag meanings only direction matters: root as B puts A into tagIds,
                // root as A puts B into taggedIds.
                if (link.Meaning == _x_x_x___x_xx_x__x__x___._xxxxxx_x____xx______x || link.Meaning == _x_x_x___x_xx_x__x__x___._xx__x___x__xxx__x_x_x__)
                {
                    if (link.ThoughtIdB == thoughtId)
                    {
                        tagIds.Add(otherId);
                    }
                    else if (link.ThoughtIdA == thoughtId)
                    {
                        taggedIds.Add(otherId);
                    }
                }
                else if (link.Meaning == _x_x_x___x_xx_x__x__x___.___x_xx___x_xx_x_x__xx)
                {
                    // Super-type uses the same relation value as a parent link; every other
                    // relation counts as sub-type.
                    if (relation == ___x_xxxxxx__x_x_x_x__.___x__xx_xxxx_x_xxx_)
                    {
                        superTypeIds.Add(otherId);
                    }
                    else
                    {
                        subTypeIds.Add(otherId);
                    }
                }
                else if (link.Meaning == _x_x_x___x_xx_x__x__x___._______x__x__x__xx_xxxxx)
                {
                    typeLinkIds.Add(otherId);
                }
                else if (link.Meaning == _x_x_x___x_xx_x__x__x___._x__x_x__xx______xx_xx_x)
                {
                    // Relations other than these three put the far end in no set, though it is
                    // still loaded.
                    switch (relation)
                    {
                        case ___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_:
                            childIds.Add(otherId);
                            break;
                        case ___x_xxxxxx__x_x_x_x__._x_x__xxxxxxxxxx__x__xxx:
                            jumpIds.Add(otherId);
                            break;
                        case ___x_xxxxxx__x_x_x_x__.___x__xx_xxxx_x_xxx_:
                            parentIds.Add(otherId);
                            break;
                    }
                }
                thoughtIds.Add(otherId);
                links.Add(link);
            }
            // Siblings are skipped when the root has more than 50 parents, so 51 parents turns the
            // flag false, and this reduced flag is what the result's constructor receives.
            // parentIds holds only direct parent links here; type and tag parents are merged
            // later.
            loadSiblings = loadSiblings && parentIds.Count <= 50;
            if (loadSiblings)
            {
                foreach (ThoughtLink siblingLink in __x_xxx_xx__x__x_x_____x(parentIds, skipChecks))
                {
                    // A sibling is the B end of a parent/child-meaning link whose A side is one of
                    // the root's parents, excluding the root itself.
                    if (siblingLink.Meaning == _x_x_x___x_xx_x__x__x___._x__x_x__xx______xx_xx_x
                        && parentIds.Contains(siblingLink.ThoughtIdA)
                        && siblingLink.ThoughtIdB != thoughtId)
                    {
                        siblingIds.Add(siblingLink.ThoughtIdB);
                        thoughtIds.Add(siblingLink.ThoughtIdB);
                        links.Add(siblingLink);
                    }
                }
            }
            ________xxx_xx_x_xxx__xx.____xx__xx___x_x_xx_xxx brain = new ________xxx_xx_x_xxx__xx.____xx__xx___x_x_xx_xxx(loadSiblings);
            List<_xx_xxxx_x___x__x_x_xx__> thoughts = _x__xxx_xx__x___x____xxx(thoughtIds);
            // A count mismatch means some requested ids were not returned; with skipChecks the gap
            // passes silently.
            if (!skipChecks && thoughts.Count != thoughtIds.Count)
            {
                HashSet<Guid> foundIds = new HashSet<Guid>();
                foundIds.UnionWith(thoughts.Select(found => found.Id));
                List<Guid> missingIds = thoughtIds.Where(candidateId => !foundIds.Contains(candidateId)).ToList();

                // Logs only if at least one missing id was not reported before, and then lists all
                // of them. For example, with a and b already reported, missing {a, b} stays quiet
                // while {a, c} logs both.
                if (missingIds.Count > 0 && ReportedMissingIds.Count(reportedId => missingIds.Contains(reportedId)) != missingIds.Count)
                {
                    string missingList = String.Join(Decode("§²", "§²"), missingIds);
                    Logger.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("N\u000C>j>-+F\u0002\u0012[ù¸í·ÊÍÃÆÝ©¼¼ö¯\u0081\u009A\u0087\u009Cr|jr=SN@\\`)!!|\u0011\u000F\u0005\r\rèèðµ\u0082\u0081Ë\u0085Ãì", "¨ï\u00ADîÒ\u0081V"), new object[] { missingIds.Count, thoughtIds.Count, missingList }), 133);
                    ReportedMissingIds.UnionWith(missingIds);
                }
            }

            // SingleOrDefault throws if the loaded list holds two entries with the root id.
            _xx_xxxx_x___x__x_x_xx__ rootThought = thoughts.SingleOrDefault(candidateThought => candidateThought.Id == thoughtId);
            if (rootThought != null)
            {
                // A restricted root fails the whole call, whereas restricted neighbours are only
                // pruned further down.
                if (excludeRestricted && rootThought.ACType == 1)
                {
                    throw new ___x_xx_xx________x__xx_(thoughtId);
                }
                //Load the 'root' thought
                brain._xxxxx_xxx_x_x__x__x__(rootThought);
                // Holds siblings found through super-types or tags that were not in the first
                // load; they are fetched in a second batch at the end of this block.
                HashSet<Guid> missingSiblingIds = new HashSet<Guid>();
                // For a Type root, super-types become parents, sub-types and type links become
                // children, and siblings are other sub-types of its super-types. This runs
                // whatever loadSiblings says and has no 50 limit.
                if (rootThought.Kind == __xxx_xx_x______x____x__.Type)
                {
                    parentIds.UnionWith(superTypeIds);
                    childIds.UnionWith(subTypeIds);
                    childIds.UnionWith(typeLinkIds);
                    foreach (ThoughtLink typeLink in __x_xxx_xx__x__x_x_____x(superTypeIds, skipChecks))
                    {
                        if (typeLink.Meaning == _x_x_x___x_xx_x__x__x___.___x_xx___x_xx_x_x__xx
                            && superTypeIds.Contains(typeLink.ThoughtIdA)
                            && typeLink.ThoughtIdB != thoughtId)
                        {
                            siblingIds.Add(typeLink.ThoughtIdB);
                            links.Add(typeLink);
                            if (!thoughtIds.Contains(typeLink.ThoughtIdB))
                            {
                                missingSiblingIds.Add(typeLink.ThoughtIdB);
                            }
                        }
                    }
                }
                else if (rootThought.Kind == __xxx_xx_x______x____x__.Tag)
                {
                    // For a Tag root, tagged thoughts become children, its own tags become
                    // parents, and siblings are other thoughts sharing one of those tags, through
                    // the _xx__x___x__xxx__x_x_x__ meaning only.
                    childIds.UnionWith(taggedIds);
                    parentIds.UnionWith(tagIds);
                    foreach (ThoughtLink tagLink in __x_xxx_xx__x__x_x_____x(tagIds, skipChecks))
                    {
                        if (tagLink.Meaning == _x_x_x___x_xx_x__x__x___._xx__x___x__xxx__x_x_x__
                            && tagIds.Contains(tagLink.ThoughtIdA)
                            && tagLink.ThoughtIdB != thoughtId)
                        {
                            siblingIds.Add(tagLink.ThoughtIdB);
                            links.Add(tagLink);
                            if (!thoughtIds.Contains(tagLink.ThoughtIdB))
                            {
                                missingSiblingIds.Add(tagLink.ThoughtIdB);
                            }
                        }
                    }
                }
                else if (rootThought.Kind == __xxx_xx_x______x____x__.Normal)
                {
                    // For a Normal root, type-link ends become parents, filtered through
                    // ____xx___xxx_xxx_xxxx_ when filterTypeLinks is set. Other kinds add nothing
                    // here.
                    if (filterTypeLinks)
                    {
                        HashSet<Guid> filteredIds = new HashSet<Guid>();
                        foreach (Guid typeLinkId in typeLinkIds)
                        {
                            if (!____xx___xxx_xxx_xxxx_(typeLinkId))
                            {
                                filteredIds.Add(typeLinkId);
                            }
                        }
                        parentIds.UnionWith(filteredIds);
                    }
                    else
                    {
                        parentIds.UnionWith(typeLinkIds);
                    }
                }
                if (missingSiblingIds.Count > 0)
                {
                    // This second load has no missing-id check, so gaps here are neither logged
                    // nor thrown.
                    List<_xx_xxxx_x___x__x_x_xx__> siblingThoughts = _x__xxx_xx__x___x____xxx(missingSiblingIds);
                    thoughts.AddRange(siblingThoughts);
                }
            }
            else if (!skipChecks)
            {
                // Only reached with checks on; with skipChecks a missing root is tolerated and no
                // root is added to the result.
                throw new _x__x___x_x_x___xx___x__(thoughtId);
            }

            // Links touching a removed id are dropped, and then any thought no longer on a
            // remaining link is dropped too, even if it was not removed itself. With only links
            // R–A and A–B, forgetting A removes both links and leaves R and B out of the list. The
            // root was already added to the result, so it survives.
            if (!includeForgotten || excludeRestricted)
            {
                List<Guid> removedIds = new List<Guid>();
                if (!includeForgotten)
                {
                    removedIds.AddRange(thoughts.Where(candidateThought => candidateThought.ForgottenDateTime.HasValue).Select(candidateThought => candidateThought.Id));
                }
                if (excludeRestricted)
                {
                    removedIds.AddRange(thoughts.Where(candidateThought => candidateThought.ACType == 1).Select(candidateThought => candidateThought.Id));
                }
                links.RemoveWhere(candidate => removedIds.Contains(candidate.ThoughtIdA) || removedIds.Contains(candidate.ThoughtIdB));
                HashSet<Guid> linkedIds = new HashSet<Guid>();
                foreach (ThoughtLink remainingLink in links)
                {
                    linkedIds.Add(remainingLink.ThoughtIdA);
                    linkedIds.Add(remainingLink.ThoughtIdB);
                }
                thoughts.RemoveAll(candidateThought => removedIds.Contains(candidateThought.Id) || !linkedIds.Contains(candidateThought.Id));
            }

            // Each thought gets at most one relation, in the priority jump, parent, child,
            // sibling: an id that is both parent and child is placed as parent. A thought in none
            // of these sets is not placed.
            foreach (_xx_xxxx_x___x__x_x_xx__ thought in thoughts)
            {
                if (jumpIds.Contains(thought.Id))
                {
                    brain._x_x__x_x_________xx__x_(thought, ___x_xxxxxx__x_x_x_x__._x_x__xxxxxxxxxx__x__xxx);
                }
                else if (parentIds.Contains(thought.Id))
                {
                    brain._x_x__x_x_________xx__x_(thought, ___x_xxxxxx__x_x_x_x__.___x__xx_xxxx_x_xxx_);
                }
                else if (childIds.Contains(thought.Id))
                {
                    brain._x_x__x_x_________xx__x_(thought, ___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_);
                }
                else if (siblingIds.Contains(thought.Id))
                {
                    brain._x_x__x_x_________xx__x_(thought, ___x_xxxxxx__x_x_x_x__.___xx_x_x_xxx_xxx_xx__);
                }

                // Tag handling is independent of the placement above. For non-tags,
                // __xx______x_xx___xx_xx_x is set to a super-type when the result's
                // __xxx_xxx__x__xxxxx_xxx_ is a Type, or else to a type-link end; with several
                // matches the last one in list order stays.
                if (tagIds.Contains(thought.Id))
                {
                    brain.__xx_x______xx_xxxx__x_(thought);
                }
                else if (brain.__xxx_xxx__x__xxxxx_xxx_ != null && brain.__xxx_xxx__x__xxxxx_xxx_.Kind == __xxx_xx_x______x____x__.Type && superTypeIds.Contains(thought.Id))
                {
                    brain.__xx______x_xx___xx_xx_x = thought;
                }
                else if (brain.__xxx_xxx__x__xxxxx_xxx_ != null && brain.__xxx_xxx__x__xxxxx_xxx_.Kind != __xxx_xx_x______x____x__.Type && typeLinkIds.Contains(thought.Id))
                {
                    brain.__xx______x_xx___xx_xx_x = thought;
                }
            }

            // Links whose far end storage did not return are still attached, because pruning only
            // looks at loaded thoughts.
            brain.______xxxxx__xx__xxxxx_x.AddRange(links);

            // Models are fetched for the root only and are never pruned.
            List<___x_____xxx__x_x_______> models = ___x_x__x__xx_x__xx___x_(thoughtId, skipChecks);
            brain._x________xx__xxxx____xx.AddRange(models);

            // The hook runs last, after links and models are attached, and receives the pruned
            // thought list.
            _xxxx___xxx___x__xx__xx_(brain, thoughts);

            return brain;
        }

        /// <summary>
        /// The default does nothing; overrides can post-process the finished result.
        /// </summary>
        protected virtual void _xxxx___xxx___x__xx__xx_(________xxx_xx_x_xxx__xx.____xx__xx___x_x_xx_xxx brain, List<_xx_xxxx_x___x__x_x_xx__> thoughts)
        { }

        /// <summary>
        /// XORs each character with a mask derived from key. The seed is the sum of the key's first
        /// four characters cut to 16 bits, and the mask at index i is (seed + 7i) mod 255, so only
        /// the low byte of each character changes. A seed of 10 gives masks 10, 17 and 24 for the
        /// first three characters. Because XOR is its own inverse, applying it twice with the same
        /// key restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }

        /// <summary>
        /// Created once at type initialization with a name produced by Decode, and shared by every
        /// instance.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("¾\u0099\u009DBuo|r\ri^JZh\u0019<4\u0017\u000E\u0018\u00039÷íãòãÝÆÚÙ¡¹", "W°L\u0096?í\u008C¨"));

        /// <summary>
        /// Holds the ids already logged as missing; it is process-wide, spans all subclasses and is
        /// only ever added to.
        /// </summary>
        private static readonly HashSet<Guid> ReportedMissingIds = new HashSet<Guid>();
    }
}
