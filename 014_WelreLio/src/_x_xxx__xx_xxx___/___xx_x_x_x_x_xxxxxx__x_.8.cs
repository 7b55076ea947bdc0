/*
 * Combines a set of thoughts from a brain into one newly created thought, and carries their
 * content and connections over to it. The thoughts are loaded and their names and labels folded
 * into one name. After the new thought is created, each source's own attachments, events and notes
 * are folded into it. Each source's parent, child, jump and tag neighbors are then walked. Links
 * to outside neighbors are gathered into shared dictionaries, with later links to the same
 * neighbor folded into the first one found. A link between two merged thoughts is folded in as
 * content once. Template settings, list membership and flags are then applied, the gathered links
 * are recreated from the new thought, and the original ids are passed to _xx___xxx_x___x__xxxxxx
 * last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using static WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___;

namespace WelreLio._x_xxx__xx_xxx___
{
    public partial class ___xx_x_x_x_x_xxxxxx__x_
    {
        /// <summary>
        /// On success the returned Thoughts list holds the merged thought; if the new thought
        /// cannot be created, Errors holds the creation errors. linkTypeIds maps an outside
        /// neighbor's id to the TypeId its combined link should get. getNotes is called with link
        /// ids and is also handed to the helpers. A templateThoughtId of Guid.Empty skips template
        /// handling.
        /// </summary>
        public ServiceResults.__x__xxx__xx_x___xx___xx ___x_x___x_xx__x__x___x(___x_____x_xxxx__xxxxxxx brain, List<Guid> thoughtIds, Guid templateThoughtId, Dictionary<Guid, Guid> linkTypeIds, Func<Guid, string> getNotes)
        {
            // Thoughts starts as an empty list so the merged thought can be added at the end, and
            // so the early failure return also carries a list.
            ServiceResults.__x__xxx__xx_x___xx___xx s = new() { Thoughts = new List<___xxxxx_x_xx___xx__xx_>() };

            brain._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("\u008D±\u0082\u0082Ú¶fxv}KNBA\\*=#", "×ÝÏÕ×ßÞêë×íç×"));

            // All requested thoughts are loaded in one call, and the HashSet drops duplicate ids
            // from the query. The loop below rebuilds the order, so nothing relies on the order of
            // this result.
            List<___xxxxx_x_xx___xx__xx_> t = _xxxxx__x___xx_x_xxx_xxx(brain.__x_xx_x__xxxxxx_xxx_xx, new HashSet<Guid>(thoughtIds), true).Thoughts;
            List<___xxxxx_x_xx___xx__xx_> mergeThoughts = new();

            // The list is rebuilt in thoughtIds order, so name, label and note folding follow the
            // caller's order. An id that did not load is skipped without error, and an id repeated
            // in thoughtIds adds the same thought twice.
            foreach (Guid thtId in thoughtIds)
            {
                ___xxxxx_x_xx___xx__xx_ thought1 = t.FirstOrDefault(th => th.Id == thtId);
                if (thought1 != null)
                {
                    mergeThoughts.Add(thought1);
                }
            }
            // parentIds, childIds and jumpIds sort outside neighbors by the kind of link they will
            // get to the merged thought. A neighbor can move between these lists as more links to
            // it are found, and the lists are reconciled after the main loop.
            List<Guid> parentIds = new(), childIds = new(), jumpIds = new();
            // These four dictionaries carry the data of each outside link to be recreated.
            // linkAttachments is keyed by the first link found to a neighbor, and the others are
            // keyed by that link's id. All of them are handed together to every
            // _xxx_x___xxxxx_x_xx_x__ call.
            Dictionary<___xxx__xx_x_x_x_xxxx_x, List<_x___x___x_xxxx__xxxx__>> linkAttachments = new();
            Dictionary<Guid, List<_x___xx_x_xx_xx_x____x_x>> linkEvents = new();
            Dictionary<Guid, List<string>> linkPaths = new();
            Dictionary<Guid, string> linkNotes = new(), mergedNotes = new();
            // handledLinkIds stops a link between two merged thoughts from being folded in twice,
            // once from each of its ends.
            List<Guid> handledLinkIds = new();
            List<_x___x___x_xxxx__xxxx__> addedAttachments = new();

            // name and label start null and are built up by _x_xx_x___x__xx__xx_x__ across all
            // merged thoughts. notes is threaded through every _xxx_xxx_xxx_x_x_x_x_x_x call, and
            // each call returns the updated text.
            string name = null, label = null, notes = "";
            bool inList = false;
            // MinValue means not yet set. The first time an outside neighbor is reached by a
            // second link, this takes the modification time of the link already stored. The method
            // does not change it afterwards, so every later comparison uses that one timestamp.
            DateTime lastModified = DateTime.MinValue;

            // One file store for the brain serves every path lookup below.
            __x_xxxxx_xx_xxx____xxx_.__x__xxx_xxxxxxxx_xxx_xx fileStore = ____xxxxxx_xx_xx_x___x_._x_x__xx__x___x_xxx__xxx(brain.__x_xx_x__xxxxxx_xxx_xx);

            foreach (___xxxxx_x_xx___xx__xx_ thought in mergeThoughts)
            {
                // Name and label are folded over all thoughts before creation, so the new thought
                // is created under its final name.
                name = _x_xx_x___x__xx__xx_x__(name, thought.Name);
                label = _x_xx_x___x__xx__xx_x__(label, thought.Label);
            }
            // When any label resulted, it is appended to the name after a separator produced by
            // ___x_xx_x___x_x___xx_xx_.
            if (!string.IsNullOrEmpty(label))
            {
                name += ___x_xx_x___x_x___xx_xx_("\u000CW", "üÄ¿î\u008Eõê³") + label;
            }

            // The new thought is created before any content is moved, because every later fold and
            // link call needs merged.Id.
            ServiceResults.__x__xxx__xx_x___xx___xx createResult = _xx__x_x_x_x___x_x__xx__(brain, name, __x_xx____x_xx__x_xx_._x___xx__xxxx__x_x__xxx, __x_xx_____x___xx_x____x.Normal, Guid.Empty, Guid.Empty, false, true);
            ___xxxxx_x_xx___xx__xx_ merged = null;

            if (createResult.Succeeded())
            {
                merged = createResult.Thoughts.First();
            }
            else
            {
                // On failure the errors are logged, copied into the result and returned before any
                // neighbor, note or attachment is touched.
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("WkRH\\\u0015_1/0,6\u0008\nT\u001Dëçñû¾ñÄÜÏ¦\u00A0»øý¥\u0089\u009D\u008Buaaq=iN@^%gcu", "!ìb¡") + $"{createResult.Errors}"));
                s.Errors.AddRange(createResult.Errors);
                return s;
            }

            // The logged message carries the number of thoughts actually loaded, which can be
            // smaller than thoughtIds.Count.
            __xx_x_xxx_xxx___xx_x__x.__xx_x_x_x_xx_xx____x__(__xx______x_xxx_x_xxxxxx($"{___x_xx_x___x_x___xx_xx_("ɱăðćÄĀÂÅ", "Đ§°¤²£ªĶ“‰‘ˢ“")}{mergeThoughts.Count}" + ___x_xx_x___x_x___xx_xx_("9tOA@[+>\"x6\u0008\u0019\u001B[ììç·ÊÍÃÆÝ©¼ï", "†ćÈÊ®ȟ¨âÜҎÚˀӺʢٜ¿Ă½") + $"{merged.Id}"));

            // Each source's own attachments, events and notes are folded into the merged thought.
            // addedAttachments is shared across these source calls only; the link folds below pass
            // null for it.
            foreach (___xxxxx_x_xx___xx__xx_ source in mergeThoughts)
            {
                List<_x___x___x_xxxx__xxxx__> sourceAttachments = __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, source.Id, source._x_x__x_xx_xxx_x__xxx_xx).Data.Attachments;
                List<_x___xx_x_xx_xx_x____x_x> sourceEvents = ___xx___x__x___x_x___(brain.__x_xx_x__xxxxxx_xxx_xx, source.Id, true).CalendarEvents;

                string sourcePath = "";

                // Here the path method depends on whether any flagged attachment has type
                // _x__x_x_xxx____x_x___xxx. The link loops below look only at the first flagged
                // attachment.
                if (sourceAttachments.FirstOrDefault(a => a.__x__xxx_______x_____xx_ && a.Type == __x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx) != null)
                {
                    sourcePath = fileStore._x__xx_xx_x__x___xxxx_(source.Id);
                }
                else
                {
                    sourcePath = fileStore.__xxx_xx____xxxxx___xx__(source.Id);
                }
                // The returned text replaces notes, so each source's notes build on those of the
                // sources before it.
                notes = _xxx_xxx_xxx_x_x_x_x_x_x(brain, source.Id, merged.Id, source._x_x__x_xx_xxx_x__xxx_xx, merged._x_x__x_xx_xxx_x__xxx_xx, sourceAttachments, sourceEvents, addedAttachments, getNotes, notes, new List<string>() { sourcePath }, false);
            }
            foreach (___xxxxx_x_xx___xx__xx_ thought in mergeThoughts)
            {
                // Neighbors are fetched per source. A neighbor shared by two sources therefore
                // appears once for each of them and is matched against the links already stored.
                _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x neighbors = ___xx_x_x__x___x__x_xxx_(brain.__x_xx_x__xxxxxx_xxx_xx, thought.Id, true, true, false, true).Data;

                foreach (___xxxxx_x_xx___xx__xx_ parentThought in neighbors.__x_xx_xx_x___xxxxxxxxxx)
                {
                    // Neighbors whose Kind is Type are skipped here. A template's type is added to
                    // parentIds further down instead.
                    if (parentThought.Kind != __x_xx_____x___xx_x____x.Type)
                    {
                        // The parent link is the one running from the neighbor to this source,
                        // matched on both ends.
                        ___xxx__xx_x_x_x_xxxx_x parentLink = neighbors.___x_x__xxxx___xxx__xx_x.FirstOrDefault(l => l.ThoughtIdA == parentThought.Id && l.ThoughtIdB == thought.Id);

                        List<_x___x___x_xxxx__xxxx__> parentAttachments = __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, parentLink.Id, parentLink._x_x__x_xx_xxx_x__xxx_xx).Data.Attachments;
                        List<_x___xx_x_xx_xx_x____x_x> parentEvents = ___xx___x__x___x_x___(brain.__x_xx_x__xxxxxx_xxx_xx, parentLink.Id, true).CalendarEvents;

                        string parentNotes = "";
                        // The default path comes from __xxx_xx____xxxxx___xx__; it is replaced
                        // only when the first flagged attachment has type
                        // _x__x_x_xxx____x_x___xxx.
                        string parentPath = fileStore.__xxx_xx____xxxxx___xx__(parentLink.Id);

                        // Link notes come from the first flagged attachment. When its type is
                        // _x__x_x_xxx____x_x___xxx they come from getNotes; otherwise they are the
                        // stored Notes read through __x_x__x_x__xxxx_xx_x__. With no flagged
                        // attachment the notes stay empty.
                        if (parentAttachments.FirstOrDefault(a => a.__x__xxx_______x_____xx_) is { } primaryParent)
                        {
                            if (primaryParent.Type == __x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx)
                            {
                                parentNotes = getNotes(parentLink.Id);
                                parentPath = fileStore._x__xx_xx_x__x___xxxx_(parentLink.Id);
                            }
                            else
                            {
                                parentNotes = __x_x__x_x__xxxx_xx_x__(brain.__x_xx_x__xxxxxx_xxx_xx, parentLink.Id, parentLink._x_x__x_xx_xxx_x__xxx_xx).Notes;
                            }
                        }

                        // A link already folded as content when it was seen from its other end is
                        // skipped entirely.
                        if (!handledLinkIds.Contains(parentLink.Id))
                        {
                            // A link between two merged thoughts has no outside end. Its
                            // attachments, events and notes are folded into the merged thought,
                            // and the link is marked handled.
                            if (mergeThoughts.Contains(parentThought))
                            {
                                notes = _xxx_xxx_xxx_x_x_x_x_x_x(brain, parentLink.Id, merged.Id, parentLink._x_x__x_xx_xxx_x__xxx_xx, merged._x_x__x_xx_xxx_x__xxx_xx, parentAttachments, parentEvents, null, getNotes, notes, new List<string> { parentPath }, false);
                                handledLinkIds.Add(parentLink.Id);
                            }
                            else
                            {
                                // && binds tighter than ||, so this finds a stored link with the
                                // neighbor at one end and any merged thought at the other, in
                                // either direction. Example: merging A and B, both children of P.
                                // Processing A stores link P→A and puts P in parentIds; processing
                                // B finds P→A here, and P→B is folded into it.
                                ___xxx__xx_x_x_x_xxxx_x existingParent = linkAttachments.Keys.FirstOrDefault(l => l.ThoughtIdA == parentThought.Id &&
                                                                                                                 mergeThoughts.Exists(th => th.Id == l.ThoughtIdB) ||
                                                                                                                 l.ThoughtIdB == parentThought.Id && mergeThoughts.Exists(th => th.Id == l.ThoughtIdA));

                                // For the first link to this neighbor, the neighbor is queued and
                                // all its data is stored under this link. That link becomes the
                                // key that later links fold into.
                                if (existingParent == null)
                                {
                                    parentIds.Add(parentThought.Id);
                                    // Attachments for a new key are loaded with
                                    // _xx__x___xxxxxxx_xx__xx_.__x_xxxx_xx___x_x_xx____, while
                                    // those appended in the fold branch use the link's own
                                    // property.
                                    linkAttachments.Add(parentLink, __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, parentLink.Id, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.
                                                                                                                                             __x_xxxx_xx___x_x_xx____).Data.Attachments);
                                    linkEvents.Add(parentLink.Id, parentEvents);
                                    linkNotes.Add(parentLink.Id, parentNotes);
                                    linkPaths.Add(parentLink.Id, new List<string> { parentPath });
                                }
                                else
                                {
                                    lastModified = lastModified == DateTime.MinValue ? existingParent.ModificationDateTime : lastModified;

                                    // Thickness, the second style property and Direction come from
                                    // the later link only when it is strictly newer; on equal
                                    // times the stored values stay.
                                    if (parentLink.ModificationDateTime > lastModified)
                                    {
                                        existingParent.Thickness = parentLink.Thickness;
                                        existingParent._x___xxxx__xx_x_xx___x = parentLink._x___xxxx__xx_x_xx___x;
                                        existingParent.Direction = parentLink.Direction;
                                    }

                                    // A caller-given type for this neighbor overrides the stored
                                    // link's TypeId, regardless of dates.
                                    if (linkTypeIds.Keys.Contains(parentThought.Id))
                                    {
                                        existingParent.TypeId = linkTypeIds[parentThought.Id];
                                    }

                                    // Notes are combined by __x_x_xx___xxx_x____ using linkNotes
                                    // and mergedNotes. The path, attachments and events are then
                                    // appended under the stored link's id, so the recreated link
                                    // carries data from every folded link.
                                    __x_x_xx___xxx_x____(brain, parentLink, existingParent, parentNotes, mergedNotes, linkNotes, getNotes);
                                    linkPaths[existingParent.Id].Add(parentPath);

                                    linkAttachments[existingParent].AddRange(__x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, parentLink.Id, parentLink._x_x__x_xx_xxx_x__xxx_xx).
                                                             Data.Attachments);
                                    linkEvents[existingParent.Id].AddRange(parentEvents);
                                }
                            }
                        }
                    }
                }

                // Child links run from this source to the neighbor.
                foreach (___xxxxx_x_xx___xx__xx_ childThought in neighbors._xxxx_xx__xxxx__xxx___x)
                {
                    ___xxx__xx_x_x_x_xxxx_x childLink = neighbors.___x_x__xxxx___xxx__xx_x.FirstOrDefault(l => l.ThoughtIdA == thought.Id && l.ThoughtIdB == childThought.Id);

                    List<_x___x___x_xxxx__xxxx__> childAttachments = __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, childLink.Id, childLink._x_x__x_xx_xxx_x__xxx_xx).Data.Attachments;
                    List<_x___xx_x_xx_xx_x____x_x> childEvents = ___xx___x__x___x_x___(brain.__x_xx_x__xxxxxx_xxx_xx, childLink.Id, true).CalendarEvents;

                    string childNotes = "";
                    string childPath = fileStore.__xxx_xx____xxxxx___xx__(childLink.Id);

                    // Notes and path are chosen by the same rule as for parent links.
                    if (childAttachments.FirstOrDefault(a => a.__x__xxx_______x_____xx_) is { } primaryChild)
                    {
                        if (primaryChild.Type == __x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx)
                        {
                            childNotes = getNotes(childLink.Id);
                            childPath = fileStore._x__xx_xx_x__x___xxxx_(childLink.Id);
                        }
                        else
                        {
                            childNotes = __x_x__x_x__xxxx_xx_x__(brain.__x_xx_x__xxxxxx_xxx_xx, childLink.Id, childLink._x_x__x_xx_xxx_x__xxx_xx).Notes;
                        }
                    }

                    if (!handledLinkIds.Contains(childLink.Id))
                    {
                        // As for parents, a child link to another merged thought is folded in as
                        // content only.
                        if (mergeThoughts.Contains(childThought))
                        {
                            notes = _xxx_xxx_xxx_x_x_x_x_x_x(brain, childLink.Id, merged.Id, childLink._x_x__x_xx_xxx_x__xxx_xx, merged._x_x__x_xx_xxx_x__xxx_xx, childAttachments, childEvents, null, getNotes, notes, new List<string> { childPath }, false);
                            handledLinkIds.Add(childLink.Id);
                        }
                        else
                        {
                            ___xxx__xx_x_x_x_xxxx_x existingChild = linkAttachments.Keys.FirstOrDefault(l => l.ThoughtIdA == childThought.Id &&
                                                                                                                 mergeThoughts.Exists(th => th.Id == l.ThoughtIdB) ||
                                                                                                                 l.ThoughtIdB == childThought.Id && mergeThoughts.Exists(th => th.Id == l.ThoughtIdA));

                            if (existingChild == null)
                            {
                                // First child link to this neighbor: the neighbor is queued as a
                                // child and the link becomes the key.
                                childIds.Add(childThought.Id);
                                linkAttachments.Add(childLink, __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, childLink.Id, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.
                                                                                                                                         __x_xxxx_xx___x_x_xx____).Data.Attachments);
                                linkEvents.Add(childLink.Id, childEvents);
                                linkNotes.Add(childLink.Id, childNotes);
                                linkPaths.Add(childLink.Id, new List<string> { childPath });
                            }
                            else
                            {
                                lastModified = lastModified == DateTime.MinValue ? existingChild.ModificationDateTime : lastModified;

                                if (childLink.ModificationDateTime > lastModified)
                                {
                                    existingChild.Thickness = childLink.Thickness;
                                    existingChild._x___xxxx__xx_x_xx___x = childLink._x___xxxx__xx_x_xx___x;
                                    existingChild.Direction = childLink.Direction;
                                }

                                if (linkTypeIds.Keys.Contains(childThought.Id))
                                {
                                    existingChild.TypeId = linkTypeIds[childThought.Id];
                                }

                                // A neighbor already reached through another link becomes a child.
                                // List.Remove drops only the first matching entry from jumpIds and
                                // parentIds. Example: P is a parent of A and a child of B;
                                // processing A puts P in parentIds, then processing B moves it to
                                // childIds.
                                childIds.Add(childThought.Id);
                                jumpIds.Remove(childThought.Id);
                                parentIds.Remove(childThought.Id);

                                __x_x_xx___xxx_x____(brain, childLink, existingChild, childNotes, mergedNotes, linkNotes, getNotes);
                                linkPaths[existingChild.Id].Add(childPath);

                                linkAttachments[existingChild].AddRange(__x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, childLink.Id, childLink._x_x__x_xx_xxx_x__xxx_xx).
                                                         Data.Attachments);
                                linkEvents[existingChild.Id].AddRange(childEvents);
                            }
                        }
                    }
                }
                foreach (___xxxxx_x_xx___xx__xx_ jumpThought in neighbors._x_xxxxxx__xxx_xxxx_xx_x)
                {
                    // Jump links can run either way, so both directions are matched.
                    ___xxx__xx_x_x_x_xxxx_x jumpLink = neighbors.___x_x__xxxx___xxx__xx_x.FirstOrDefault(l => l.ThoughtIdA == jumpThought.Id && l.ThoughtIdB == thought.Id || l.ThoughtIdA == thought.Id && l.ThoughtIdB == jumpThought.Id);

                    List<_x___x___x_xxxx__xxxx__> jumpAttachments = __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, jumpLink.Id, jumpLink._x_x__x_xx_xxx_x__xxx_xx).Data.Attachments;
                    List<_x___xx_x_xx_xx_x____x_x> jumpEvents = ___xx___x__x___x_x___(brain.__x_xx_x__xxxxxx_xxx_xx, jumpLink.Id, true).CalendarEvents;

                    string jumpNotes = "";
                    string jumpPath = fileStore.__xxx_xx____xxxxx___xx__(jumpLink.Id);

                    if (jumpAttachments.FirstOrDefault(a => a.__x__xxx_______x_____xx_) is { } primaryJump)
                    {
                        if (primaryJump.Type == __x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx)
                        {
                            jumpNotes = getNotes(jumpLink.Id);
                            jumpPath = fileStore._x__xx_xx_x__x___xxxx_(jumpLink.Id);
                        }
                        else
                        {
                            jumpNotes = __x_x__x_x__xxxx_xx_x__(brain.__x_xx_x__xxxxxx_xxx_xx, jumpLink.Id, jumpLink._x_x__x_xx_xxx_x__xxx_xx).Notes;
                        }
                    }

                    if (!handledLinkIds.Contains(jumpLink.Id))
                    {
                        // A jump between two merged thoughts is folded in as content and marked
                        // handled like the other kinds.
                        if (mergeThoughts.Contains(jumpThought))
                        {
                            notes = _xxx_xxx_xxx_x_x_x_x_x_x(brain, jumpLink.Id, merged.Id, jumpLink._x_x__x_xx_xxx_x__xxx_xx, merged._x_x__x_xx_xxx_x__xxx_xx, jumpAttachments, jumpEvents, null, getNotes, notes, new List<string> { jumpPath }, false);
                            handledLinkIds.Add(jumpLink.Id);
                        }
                        else
                        {
                            ___xxx__xx_x_x_x_xxxx_x existingJump = linkAttachments.Keys.FirstOrDefault(l => l.ThoughtIdA == jumpThought.Id &&
                                                                                                                 mergeThoughts.Exists(th => th.Id == l.ThoughtIdB) ||
                                                                                                                 l.ThoughtIdB == jumpThought.Id && mergeThoughts.Exists(th => th.Id == l.ThoughtIdA));

                            if (existingJump == null)
                            {
                                // First jump link to this neighbor: the neighbor is queued as a
                                // jump and the link becomes the key.
                                jumpIds.Add(jumpThought.Id);
                                linkAttachments.Add(jumpLink, __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, jumpLink.Id, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.
                                                                                                                                         __x_xxxx_xx___x_x_xx____).Data.Attachments);
                                linkEvents.Add(jumpLink.Id, jumpEvents);
                                linkNotes.Add(jumpLink.Id, jumpNotes);
                                linkPaths.Add(jumpLink.Id, new List<string> { jumpPath });
                            }
                            else
                            {
                                lastModified = lastModified == DateTime.MinValue ? existingJump.ModificationDateTime : lastModified;

                                if (jumpLink.ModificationDateTime > lastModified)
                                {
                                    existingJump.Thickness = jumpLink.Thickness;
                                    existingJump._x___xxxx__xx_x_xx___x = jumpLink._x___xxxx__xx_x_xx___x;
                                    existingJump.Direction = jumpLink.Direction;
                                }

                                if (linkTypeIds.Keys.Contains(jumpThought.Id))
                                {
                                    existingJump.TypeId = linkTypeIds[jumpThought.Id];
                                }

                                // A neighbor first recorded as a parent and later reached by a
                                // jump moves to jumpIds. One recorded as a child stays in childIds
                                // and is removed from jumpIds after the loop.
                                if (parentIds.Contains(jumpThought.Id))
                                {
                                    jumpIds.Add(jumpThought.Id);
                                    parentIds.Remove(jumpThought.Id);
                                }

                                __x_x_xx___xxx_x____(brain, jumpLink, existingJump, jumpNotes, mergedNotes, linkNotes, getNotes);
                                linkPaths[existingJump.Id].Add(jumpPath);

                                linkAttachments[existingJump].AddRange(__x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, jumpLink.Id, jumpLink._x_x__x_xx_xxx_x__xxx_xx).
                                                         Data.Attachments);
                                linkEvents[existingJump.Id].AddRange(jumpEvents);
                            }
                        }
                    }
                }
                // Tag links run from the tag to this source, matched the same way as parent links.
                foreach (___xxxxx_x_xx___xx__xx_ tagThought in neighbors._xx_x__x__xxxx__x__x____)
                {
                    ___xxx__xx_x_x_x_xxxx_x tagLink = neighbors.___x_x__xxxx___xxx__xx_x.FirstOrDefault(l => l.ThoughtIdA == tagThought.Id && l.ThoughtIdB == thought.Id);

                    List<_x___x___x_xxxx__xxxx__> tagAttachments = __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, tagLink.Id, tagLink._x_x__x_xx_xxx_x__xxx_xx).Data.Attachments;
                    List<_x___xx_x_xx_xx_x____x_x> tagEvents = ___xx___x__x___x_x___(brain.__x_xx_x__xxxxxx_xxx_xx, tagLink.Id, true).CalendarEvents;

                    string tagNotes = "";
                    string tagPath = fileStore.__xxx_xx____xxxxx___xx__(tagLink.Id);

                    if (tagAttachments.FirstOrDefault(a => a.__x__xxx_______x_____xx_) is { } primaryTag)
                    {
                        if (primaryTag.Type == __x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx)
                        {
                            tagNotes = getNotes(tagLink.Id);
                            tagPath = fileStore._x__xx_xx_x__x___xxxx_(tagLink.Id);
                        }
                        else
                        {
                            tagNotes = __x_x__x_x__xxxx_xx_x__(brain.__x_xx_x__xxxxxx_xxx_xx, tagLink.Id, tagLink._x_x__x_xx_xxx_x__xxx_xx).Notes;
                        }
                    }

                    if (!handledLinkIds.Contains(tagLink.Id))
                    {
                        if (mergeThoughts.Contains(tagThought))
                        {
                            notes = _xxx_xxx_xxx_x_x_x_x_x_x(brain, tagLink.Id, merged.Id, tagLink._x_x__x_xx_xxx_x__xxx_xx, merged._x_x__x_xx_xxx_x__xxx_xx, tagAttachments, tagEvents, null, getNotes, notes, new List<string> { tagPath }, false);

                            handledLinkIds.Add(tagLink.Id);
                        }
                        else
                        {
                            ___xxx__xx_x_x_x_xxxx_x existingTag = linkAttachments.Keys.FirstOrDefault(l => l.ThoughtIdA == tagThought.Id &&
                                                                                                                 mergeThoughts.Exists(th => th.Id == l.ThoughtIdB) ||
                                                                                                                 l.ThoughtIdB == tagThought.Id && mergeThoughts.Exists(th => th.Id == l.ThoughtIdA));

                            if (existingTag == null)
                            {
                                // A tag neighbor is recorded in parentIds, so its recreated link
                                // uses the parent link kind.
                                parentIds.Add(tagThought.Id);
                                linkAttachments.Add(tagLink, __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, tagLink.Id, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.
                                                                                                                                         __x_xxxx_xx___x_x_xx____).Data.Attachments);
                                linkEvents.Add(tagLink.Id, tagEvents);
                                linkNotes.Add(tagLink.Id, tagNotes);
                                linkPaths.Add(tagLink.Id, new List<string> { tagPath });
                            }
                            else
                            {
                                // Unlike the child and jump branches, a later link to a tag
                                // neighbor leaves the id lists unchanged.
                                lastModified = lastModified == DateTime.MinValue ? existingTag.ModificationDateTime : lastModified;

                                if (tagLink.ModificationDateTime > lastModified)
                                {
                                    existingTag.Thickness = tagLink.Thickness;
                                    existingTag._x___xxxx__xx_x_xx___x = tagLink._x___xxxx__xx_x_xx___x;
                                    existingTag.Direction = tagLink.Direction;
                                }

                                if (linkTypeIds.Keys.Contains(tagThought.Id))
                                {
                                    existingTag.TypeId = linkTypeIds[tagThought.Id];
                                }

                                __x_x_xx___xxx_x____(brain, tagLink, existingTag, tagNotes, mergedNotes, linkNotes, getNotes);
                                linkPaths[existingTag.Id].Add(tagPath);

                                linkAttachments[existingTag].AddRange(__x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, tagLink.Id, tagLink._x_x__x_xx_xxx_x__xxx_xx).
                                                         Data.Attachments);
                                linkEvents[existingTag.Id].AddRange(tagEvents);
                            }
                        }
                    }
                }

                // The merged thought joins the list if any source is in the returned Item
                // collection. That collection is fetched again for each source.
                if (_xxx_xxxxx_xxx_xxxx_xxxx(brain.__x_xx_x__xxxxxx_xxx_xx).Item.Contains(thought.Id))
                {
                    inList = true;
                }
            }

            // Template handling runs only for a non-empty id that resolves to a thought.
            if (templateThoughtId != Guid.Empty && _x_xxx_xx__x_x_x____xx_(brain.__x_xx_x__xxxxxx_xxx_xx, templateThoughtId).Thought is { } template)
            {
                // The template's TypeId is copied and also queued in parentIds, so the merged
                // thought gets a parent link to it.
                if (template.TypeId is { } typeId)
                {
                    merged.TypeId = typeId;
                    parentIds.Add(typeId);
                }

                // When the template's property equals ___xx_x____x__x__x_x_x, its attachment of
                // type _x___x__x_____xx___xxx_x is opened as a file stream and passed to
                // __xxx_x___x_xx_x_x__x__ for the merged thought.
                if (template._x_xxx_xxxx___xxx_xxx_xx.__xxx___xxxxxxxxx___xxx_ == ____xxx_xxxx____x_xx_xx.___xx_x____x__x__x_x_x)
                {
                    if (__x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, template.Id, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_xxxx_xx_xxxxxxxxx__x).Data.Attachments.FirstOrDefault(a => a.Type == __x_xx_xxxx___x_x_____x_._x___x__x_____xx___xxx_x) is { } iconAttachment)
                    {
                        // The using block closes the file as soon as __xxx_x___x_xx_x_x__x__
                        // returns.
                        using (FileStream stream = File.OpenRead(____xxxxxx_xx_xx_x___x_._x_x__xx__x___x_xxx__xxx(brain.__x_xx_x__xxxxxx_xxx_xx)._xx____x____x____xx_xx_x(iconAttachment)))
                        {
                            __xxx_x___x_xx_x_x__x__(brain, merged.Id, stream);
                        }
                    }
                }
                else if (merged._x_xxx_xxxx___xxx_xxx_xx.__xxx___xxxxxxxxx___xxx_ == ____xxx_xxxx____x_xx_xx.___xx_x____x__x__x_x_x)
                {
                    // Otherwise, if the merged thought itself has that value, the id of its own
                    // attachment of that type is passed to __x____x__x_x___xxx_xx.
                    if (__x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, merged.Id, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_xxxx_xx_xxxxxxxxx__x).Data.Attachments.FirstOrDefault(a => a.Type == __x_xx_xxxx___x_x_____x_._x___x__x_____xx___xxx_x) is { } mergedIcon)
                    {
                        __x____x__x_x___xxx_xx(brain, mergedIcon.Id, true);
                    }
                }

                // These two properties are copied from any resolved template, whether or not it
                // has a TypeId or an attachment.
                merged._xxxx_x_xxxxx___xx__x___ = template._xxxx_x_xxxxx___xx__x___;
                merged._xx_x__x_x___x____xx_xx_ = template._xx_x__x_x___x____xx_xx_;
            }

            if (inList)
            {
                // The list thought is looked up by the id derived from
                // brain.___x_x__xxxxx_x_x__xxx_. When missing, it is created and stored before the
                // merged thought is linked to it.
                ___xxxxx_x_xx___xx__xx_ listThought = brain._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<___xxxxx_x_xx___xx__xx_>(_xx__xx_xxx__x__xxx__xx._xxxxxx_xxxxx_x_xx_____(brain.___x_x__xxxxx_x_x__xxx_));
                if (listThought == null)
                {
                    listThought = _xx__xx_xxx__x__xxx__xx._xx__xxx_xx___xx___xx__x(brain.___x_x__xxxxx_x_x__xxx_);
                    brain._xxx__xx_x_x_x___x._xx_xxxxx____xx__x__x__<___xxxxx_x_xx___xx__xx_>(listThought);
                }
                // The merged thought is linked to the list thought with the same link kind used
                // for children below. Errors here are only logged and do not reach the result.
                ServiceResults.__x_xx___x__x____x_x___ listResult = _xxx_x___xxxxx_x_xx_x__(brain, listThought, new List<___xxxxx_x_xx___xx__xx_> { merged },
                    __x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x, false, linkAttachments, linkEvents, linkNotes, linkPaths, null);

                if (listResult.__x_x__x_xxxx__xxxx_____())
                {
                    __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("ÙÑØÞÊ\u009F¥¿±º\u0096\u0080\u009E\u0090ÞVdz;DFB\u0017X,\"26A\u0005\n\u0004\u001Aáï²ÍÈÈÛÒÔ·äñ", "L\\(Ë¨\u0089¥¸>") + $"{listResult.Errors}"));
                }

                brain.____xxxx__x__x____x_x_x._x__xxxx_x_x_x_xxxxx_x__();
            }

            // ACType becomes 1 if any source has it; otherwise the merged thought keeps the value
            // it got at creation.
            if (mergeThoughts.Any(th => th.ACType == 1))
            {
                merged.ACType = 1;
            }

            // The merged thought gets the current UTC time, not any source's own
            // ForgottenDateTime.
            if (mergeThoughts.Any(th => th.ForgottenDateTime.HasValue))
            {
                merged.ForgottenDateTime = DateTime.UtcNow;
            }

            // Precedence is parent over child over jump. Example: an id in both parentIds and
            // jumpIds is removed from jumpIds and gets only a parent link. List.Remove drops one
            // entry per call, so an id added twice to a lower list can keep a copy.
            foreach (Guid parentId in parentIds)
            {
                childIds.Remove(parentId);
                jumpIds.Remove(parentId);
            }

            foreach (Guid childId in childIds)
            {
                jumpIds.Remove(childId);
            }

            // Each link kind is recreated from the merged thought in its own call, and each call
            // looks up its stored data in the shared dictionaries. A failure is logged with
            // merged.Id; it does not stop the next call and does not reach s.Errors.
            ServiceResults.__x_xx___x__x____x_x___ parentResult = _xxx_x___xxxxx_x_xx_x__(brain, merged.Id, parentIds, __x_xx____x_xx__x_xx_._xx____xx_xx__x___x_, false, linkAttachments, linkEvents, linkNotes, linkPaths, null);

            if (parentResult.__x_x__x_xxxx__xxxx_____())
            {
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("\uffd3\uffef\uffe6\uffe5\uffe6\uffda\uffdd\uffdc\uffdc\uffdc\uffdb\uffdb\uffdd\uffe3\uffe4\uffdd\n\0ֲֳִִֶֹּ֨ɶŶȴŬ¯ŵĹÉȼǺƅƍĻĮÁÇŪƚƋƅٶټ̶ӡ҆Ȧgbbfjd`erw", "\u0099ìZüÐ\u0099á|") + $"{merged.Id}" + ___x_xx_x___x_x___xx_xx_("ûü", "PçÎÎ©\u009Eâ²") + $"{parentResult.Errors}"));
            }

            // Children are linked with the same kind used for the list link above.
            ServiceResults.__x_xx___x__x____x_x___ childResult = _xxx_x___xxxxx_x_xx_x__(brain, merged.Id, childIds, __x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x, false, linkAttachments, linkEvents, linkNotes, linkPaths, null);

            if (childResult.__x_x__x_xxxx__xxxx_____())
            {
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("PnQEC\u0018\\4(5/\u000B\u0007\u0017W2ìâøºÕÇ\u008FÙÓ¡ë½«À\u008A\u0081\u0087\u0099$HzpLC\\PRc\u001E97*\u0001\u0005\0\u0008¢ïÿå¾", "\"¡G\nBBKP<\u009Dt") + $"{merged.Id}" + ___x_xx_x___x_x___xx_xx_("\0\u0015", "¾y\u0082s\u0091?ø´êY4") + $"{childResult.Errors}"));
            }

            // Jumps are linked last, after parents and children have been reconciled against them.
            ServiceResults.__x_xx___x__x____x_x___ jumpResult = _xxx_x___xxxxx_x_xx_x__(brain, merged.Id, jumpIds, __x_xx____x_xx__x_xx_.____x__x___xxxxx__x__x_, false, linkAttachments, linkEvents, linkNotes, linkPaths, null);

            if (jumpResult.__x_x__x_xxxx__xxxx_____())
            {
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("LbeqW\u000CPH$);?3\u0003K>\u0010îì®áó\u0083ÅßÝ\u009F©¿ô¶\u008D\u009B\u0095×´s`d;vA_BY-8 z\u0007\u0007\u001DV", "u«F¡\u0013hma\u000F(") + $"{merged.Id}" + ___x_xx_x___x_x___xx_xx_("MJ", "Ð\u0092Jµí") + $"{jumpResult.Errors}"));
            }

            // This runs only after every source's links, attachments, events and notes have been
            // read and recreated. It receives the ids as the caller passed them, including any
            // that failed to load.
            _xx___xxx_x___x__xxxxxx(brain, thoughtIds.ToList());
            brain.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(merged.Id);

            // The merged thought is added only on this path; the early failure return carries
            // none.
            s.Thoughts.Add(merged);

            // s is checked with the same method used on the link results, and its Errors are
            // logged when that check passes.
            if (s.__x_x__x_xxxx__xxxx_____())
            {
                __xx_x_xxx_xxx___xx_x__x.__xxx__xxxxxxx_x___x____(__xx______x_xxx_x_xxxxxx(s.Errors.ToString()));
            }
            return s;
        }
    }
}
