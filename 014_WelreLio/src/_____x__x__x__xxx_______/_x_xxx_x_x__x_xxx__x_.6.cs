/*
 * Merges the thoughts named in thoughtIds into one new thought built from their combined names. It
 * loads the sources in caller order and creates the new thought. Each source's notes, attachments
 * and events are then threaded into one running combinedNotes string. Next it walks each source's
 * graph in four loops (parents, children, jumps, tags). A link between two sources is folded into
 * combinedNotes once, and a link to an outside neighbour is queued in the pending dictionaries. A
 * later link to an already-queued neighbour is merged into the first one. After the optional
 * template and list steps, the queued neighbour ids are passed to ___xx___x___xxxx__xxx_x_ once
 * per role with the pending data. Finally thoughtIds go to _x___xxx_____xxx_xxx_x_.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using Thought = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        /// <summary>
        /// thoughtIds sets both which thoughts are merged and the order their names and notes are
        /// combined. templateId equal to Guid.Empty skips the template step. typeMap is keyed by
        /// neighbour thought id and supplies the TypeId written onto a merged duplicate link.
        /// notesProvider is invoked with a link id when that link's flagged attachment has the
        /// particular type checked below. If the new thought cannot be created, the method returns
        /// at once with the creation errors and an empty Thoughts list.
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ _xxx_x__x_x_xx_______x_(_xx_xx_xxxxxx_x_x_x_x_x context, global::System.Collections.Generic.List<System.Guid> thoughtIds, global::System.Guid templateId, global::System.Collections.Generic.Dictionary<System.Guid, System.Guid> typeMap, global::System.Func<System.Guid, string> notesProvider)
        {
            WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ result = new WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____();
            // Thoughts is created before any work so that the early return on a creation failure
            // still hands back a non-null, empty list.
            result.Thoughts = new global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>();
            context.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("\u001D!22J&\u0017\u000BçâÚýóÖÍÙÌÌ", ""));
            // The ids are put in a HashSet for the load, so a repeated id is requested once, and
            // the true flag is passed through unchanged.
            global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> loadedThoughts = _x_x_xx_x___xxxxxx__x__x(context._xx_xx___x_x_x_x_x___x_x, new System.Collections.Generic.HashSet<global::System.Guid>(thoughtIds), true).Thoughts;
            global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> sourceThoughts = new global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>();
            // Rebuilding from thoughtIds rather than using loadedThoughts keeps the caller's
            // order, which decides how names and notes are concatenated; an id that did not load
            // is skipped silently.
            foreach (System.Guid thtId in thoughtIds)
            {
                var found = loadedThoughts.FirstOrDefault(th => th.Id == thtId);
                if (found != null) sourceThoughts.Add(found);
            }
            // These three lists are filled by the graph loops and consumed by the three
            // ___xx___x___xxxx__xxx_x_ calls near the end; tag neighbours and the template TypeId
            // also land in parentIds, so parentIds is not only parents.
            global::System.Collections.Generic.List<System.Guid> parentIds = new global::System.Collections.Generic.List<System.Guid>();
            global::System.Collections.Generic.List<System.Guid> childIds = new global::System.Collections.Generic.List<System.Guid>();
            global::System.Collections.Generic.List<System.Guid> jumpIds = new global::System.Collections.Generic.List<System.Guid>();
            // Keyed by the first ThoughtLink found between a source and a given outside neighbour;
            // that link object is the one later links to the same neighbour are merged into, which
            // is why the lookup below searches these keys.
            global::System.Collections.Generic.Dictionary<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink, global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>> pendingLinkAttachments = new global::System.Collections.Generic.Dictionary<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink, global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>>();
            // This dictionary and the two after it are keyed by the Id of that same first link, so
            // each merge step appends under existing.Id, never under the id of the link being
            // merged.
            global::System.Collections.Generic.Dictionary<global::System.Guid, global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x>> pendingLinkEvents = new global::System.Collections.Generic.Dictionary<global::System.Guid, global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x>>();
            global::System.Collections.Generic.Dictionary<global::System.Guid, global::System.Collections.Generic.List<string>> pendingLinkRefs = new global::System.Collections.Generic.Dictionary<global::System.Guid, global::System.Collections.Generic.List<string>>();
            global::System.Collections.Generic.Dictionary<global::System.Guid, string> pendingLinkNotes = new global::System.Collections.Generic.Dictionary<global::System.Guid, string>();
            // Passed together with pendingLinkNotes to __xx___xxxx_xx____x____x on every merge of
            // a duplicate neighbour link.
            global::System.Collections.Generic.Dictionary<global::System.Guid, string> mergedLinkNotes = new global::System.Collections.Generic.Dictionary<global::System.Guid, string>();
            // A link between two sources is seen twice, once from each end (for example as a child
            // of A and as a parent of B); recording its id here makes only the first sighting fold
            // it into combinedNotes.
            global::System.Collections.Generic.List<global::System.Guid> handledLinks = new global::System.Collections.Generic.List<global::System.Guid>();
            // Filled only by the first per-source notes pass; the link passes hand null in its
            // place.
            global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> collectedAttachments = new global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>();
            string mergedName = null;
            string mergedLabel = null;
            // Starts empty and is threaded through every ___xx_xx__xxx_xx__xx_xx call, each call
            // receiving the text so far and returning the new text, so order of calls is order of
            // text.
            string combinedNotes = "";
            bool inList = false;
            // MinValue marks "not yet set". It is set from the first existing link met in any
            // merge branch and, because it is only assigned while still MinValue, keeps that value
            // afterwards. Example: if that first existing link was modified at 10:00, a later link
            // modified at 11:00 overwrites Thickness, direction and the other copied field, while
            // one at 09:00 does not.
            System.DateTime latestModified = System.DateTime.MinValue;
            // One store from the context serves every notesRef and linkRef lookup below.
            WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._____x__xxxx____x_xxx_xx fileStore = __x___xx__x_xx_xxx_x_._x_xx_xx_x___x___xx_____(context._xx_xx___x_x_x_x_x___x_x);
            // _x__xx__x_xx__x_xxx_x_xx receives the running value, null for the first source, and
            // each source's value in turn; names and labels are combined separately.
            foreach (Thought tr in sourceThoughts)
            {
                mergedName = _x__xx__x_xx__x_xxx_x_xx(mergedName, tr.Name);
                mergedLabel = _x__xx__x_xx__x_xxx_x_xx(mergedLabel, tr.Label);
            }
            // The combined label is appended after a separator string only when it is non-empty,
            // so sources with no labels leave the name as combined.
            if (!string.IsNullOrEmpty(mergedLabel)) mergedName = mergedName + _x____xx_x__xx_xx__xxx_("Àã", "") + mergedLabel;
            // The new thought is created before any notes or links are handled, because every
            // later step needs merged.Id.
            WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ createResult = _x__x_x_xxx___x_xxx__(context, mergedName, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__.__x__xxxxxx__x__xxxxx_x_, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Normal, new global::System.Nullable<System.Guid>(System.Guid.Empty), new global::System.Nullable<System.Guid>(System.Guid.Empty), false, true);
            Thought merged = null;
            // On failure the errors are both reported and copied into result.Errors, and nothing
            // after this point runs.
            if (createResult.IsSuccess()) merged = createResult.Thoughts.First(); else { __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("ãßÆÔ°é³¥»\u0084\u0098\u009A\u0094e)v~pD@\u0013n)':15\u0010ER8âèüáõÍÍ\u0091õÚ´ª±ûÏÉ", "") + string.Format("{0}", createResult.Errors)), 2571); result.Errors.AddRange(createResult.Errors); return result; }
            __x__xx_xxx__xx__xx_x__._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("DueyLBT\u001A", "¡r}wRV") + string.Format("{0}", sourceThoughts.Count) + _x____xx_x__xx_xx__xxx_("", "@µbè.!1|\u009Bþ\u000BÎ") + string.Format("{0}", merged.Id)), 2575);
            // First pass: each source's own attachments and events are fetched and threaded into
            // combinedNotes against the new thought, and collectedAttachments is handed in.
            foreach (Thought source in sourceThoughts)
            {
                global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> attachments = _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, source.Id, source.___x___xxx___xx_xx_x_x_).Data.Attachments;
                global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x> events = __x___x_____x___x_xx_(context._xx_xx___x_x_x_x_x___x_x, source.Id, true).CalendarEvents;
                string notesRef = "";
                // notesRef comes from one of two store methods depending on whether the source has
                // a flagged attachment of the checked type; it is wrapped in a one-item list for
                // the call below.
                if (attachments.FirstOrDefault(att => att._x_xxx_x_xx__x__xxx__x && att.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______) != null) notesRef = fileStore._x__x_xx___xxx__xx____xx(source.Id); else notesRef = fileStore._x__x___xx_x_xxxxxx__xx_(source.Id);
                combinedNotes = ___xx_xx__xxx_xx__xx_xx(context, source.Id, merged.Id, source.___x___xxx___xx_xx_x_x_, merged.___x___xxx___xx_xx_x_x_, attachments, events, collectedAttachments, notesProvider, combinedNotes, new System.Collections.Generic.List<string>() { notesRef }, false);
            }
            // Second pass, per source; the loops run in the order parents, children, jumps, tags,
            // so a neighbour's first link may come from an earlier source or from an earlier loop
            // of the same source.
            foreach (Thought source in sourceThoughts)
            {
                // The four boolean flags are passed as given; the returned graph supplies the
                // neighbour collections and the link list searched in each loop.
                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.____xx__xx___x_x_xx_xxx graph = ____xx_xxxx__x__xx___x__(context._xx_xx___x_x_x_x_x___x_x, source.Id, true, true, false, true).Data;
                foreach (Thought parentThought in graph._xx_xxx__x_x_x__xxx____)
                {
                    // Only this loop skips neighbours whose Kind is Type; the child, jump and tag
                    // loops have no such filter.
                    if (parentThought.Kind != WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type)
                    {
                        // For a parent the link is looked up with the parent as ThoughtIdA and the
                        // source as ThoughtIdB.
                        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link = graph.______xxxxx__xx__xxxxx_x.FirstOrDefault(lk => lk.ThoughtIdA == parentThought.Id && lk.ThoughtIdB == source.Id);
                        global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> linkAttachments = _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Data.Attachments;
                        global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x> linkEvents = __x___x_____x___x_xx_(context._xx_xx___x_x_x_x_x___x_x, link.Id, true).CalendarEvents;
                        string linkNotes = "";
                        // linkRef defaults to one store method and notes default to empty; a
                        // flagged attachment of the checked type switches both to notesProvider
                        // and the other store method. Any other flagged attachment takes notes
                        // from _xxxx___x__x__xx_xxxxxxx instead.
                        string linkRef = fileStore._x__x___xx_x_xxxxxx__xx_(link.Id);
                        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ noteAttachment = linkAttachments.FirstOrDefault(att => att._x_xxx_x_xx__x__xxx__x);
                        if (noteAttachment != null) { if (noteAttachment.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______) { linkNotes = notesProvider.Invoke(link.Id); linkRef = fileStore._x__x_xx___xxx__xx____xx(link.Id); } else linkNotes = _xxxx___x__x__xx_xxxxxxx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Notes; }
                        if (!handledLinks.Contains(link.Id))
                        {
                            // A parent that is itself a source makes this an internal link: its
                            // notes, attachments and events go into combinedNotes with a null
                            // collected-attachment list, and the id is recorded so the other end
                            // skips it.
                            if (sourceThoughts.Contains(parentThought)) { combinedNotes = ___xx_xx__xxx_xx__xx_xx(context, link.Id, merged.Id, link.___x___xxx___xx_xx_x_x_, merged.___x___xxx___xx_xx_x_x_, linkAttachments, linkEvents, null, notesProvider, combinedNotes, new System.Collections.Generic.List<string>() { linkRef }, false); handledLinks.Add(link.Id); }
                            else
                            {
                                // Because && binds tighter than ||, this matches a queued link
                                // whose A end is the neighbour and B end any source, or whose B
                                // end is the neighbour and A end any source, so direction does not
                                // matter.
                                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink existing = pendingLinkAttachments.Keys.FirstOrDefault(lk => lk.ThoughtIdA == parentThought.Id && sourceThoughts.Exists(th => th.Id == lk.ThoughtIdB) || lk.ThoughtIdB == parentThought.Id && sourceThoughts.Exists(th => th.Id == lk.ThoughtIdA));
                                if (existing == null)
                                {
                                    // The neighbour is queued only once per role list here; later
                                    // links to it go through the merge branch instead.
                                    parentIds.Add(parentThought.Id);
                                    // The first link's attachments are fetched with a fixed enum
                                    // argument, unlike the merge branch, which uses the link's own
                                    // value.
                                    pendingLinkAttachments.Add(link, _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x_x__x_xx__xx_x_xxxxxx_).Data.Attachments);
                                    pendingLinkEvents.Add(link.Id, linkEvents);
                                    pendingLinkNotes.Add(link.Id, linkNotes);
                                    pendingLinkRefs.Add(link.Id, new System.Collections.Generic.List<string>() { linkRef });
                                }
                                else
                                {
                                    // See latestModified above: only the first merge seeds it from
                                    // existing.ModificationDateTime.
                                    latestModified = (latestModified == System.DateTime.MinValue) ? existing.ModificationDateTime : latestModified;
                                    if (link.ModificationDateTime > latestModified) { existing.Thickness = link.Thickness; existing._x_x_x_x__xxxxxxxx___xxx = link._x_x_x_x__xxxxxxxx___xxx; existing.Direction = link.Direction; }
                                    // A typeMap entry for the neighbour overrides the merged
                                    // link's TypeId, with the last merge applied taking effect.
                                    if (typeMap.Keys.Contains(parentThought.Id)) existing.TypeId = typeMap[parentThought.Id];
                                    __xx___xxxx_xx____x____x(context, link, existing, linkNotes, mergedLinkNotes, pendingLinkNotes, notesProvider);
                                    // The duplicate link's ref, attachments and events are
                                    // appended under the first link's key and id, so the first
                                    // link carries everything forward to the relinking calls.
                                    pendingLinkRefs[existing.Id].Add(linkRef);
                                    pendingLinkAttachments[existing].AddRange(_xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Data.Attachments);
                                    pendingLinkEvents[existing.Id].AddRange(linkEvents);
                                }
                            }
                        }
                    }
                }
                foreach (Thought childThought in graph._xxxx__x___x_xx_x__x__x)
                {
                    // For a child the link direction is the reverse of the parent case: source as
                    // ThoughtIdA, child as ThoughtIdB.
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link = graph.______xxxxx__xx__xxxxx_x.FirstOrDefault(lk => lk.ThoughtIdA == source.Id && lk.ThoughtIdB == childThought.Id);
                    global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> linkAttachments = _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Data.Attachments;
                    global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x> linkEvents = __x___x_____x___x_xx_(context._xx_xx___x_x_x_x_x___x_x, link.Id, true).CalendarEvents;
                    string linkNotes = "";
                    string linkRef = fileStore._x__x___xx_x_xxxxxx__xx_(link.Id);
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ noteAttachment = linkAttachments.FirstOrDefault(att => att._x_xxx_x_xx__x__xxx__x);
                    if (noteAttachment != null) { if (noteAttachment.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______) { linkNotes = notesProvider.Invoke(link.Id); linkRef = fileStore._x__x_xx___xxx__xx____xx(link.Id); } else linkNotes = _xxxx___x__x__xx_xxxxxxx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Notes; }
                    if (!handledLinks.Contains(link.Id))
                    {
                        // Same internal-link folding as in the parent loop, keyed on whether the
                        // child is a source.
                        if (sourceThoughts.Contains(childThought)) { combinedNotes = ___xx_xx__xxx_xx__xx_xx(context, link.Id, merged.Id, link.___x___xxx___xx_xx_x_x_, merged.___x___xxx___xx_xx_x_x_, linkAttachments, linkEvents, null, notesProvider, combinedNotes, new System.Collections.Generic.List<string>() { linkRef }, false); handledLinks.Add(link.Id); }
                        else
                        {
                            // Same direction-independent search of queued links as in the parent
                            // loop.
                            WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink existing = pendingLinkAttachments.Keys.FirstOrDefault(lk => lk.ThoughtIdA == childThought.Id && sourceThoughts.Exists(th => th.Id == lk.ThoughtIdB) || lk.ThoughtIdB == childThought.Id && sourceThoughts.Exists(th => th.Id == lk.ThoughtIdA));
                            if (existing == null)
                            {
                                childIds.Add(childThought.Id);
                                pendingLinkAttachments.Add(link, _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x_x__x_xx__xx_x_xxxxxx_).Data.Attachments);
                                pendingLinkEvents.Add(link.Id, linkEvents);
                                pendingLinkNotes.Add(link.Id, linkNotes);
                                pendingLinkRefs.Add(link.Id, new System.Collections.Generic.List<string>() { linkRef });
                            }
                            else
                            {
                                latestModified = (latestModified == System.DateTime.MinValue) ? existing.ModificationDateTime : latestModified;
                                if (link.ModificationDateTime > latestModified) { existing.Thickness = link.Thickness; existing._x_x_x_x__xxxxxxxx___xxx = link._x_x_x_x__xxxxxxxx___xxx; existing.Direction = link.Direction; }
                                if (typeMap.Keys.Contains(childThought.Id)) existing.TypeId = typeMap[childThought.Id];
                                // When a child neighbour was already queued, it is added to
                                // childIds and removed from jumpIds and parentIds, so the child
                                // role wins. Example: N queued as a parent of A, then met as a
                                // child of B, ends in childIds only.
                                childIds.Add(childThought.Id); jumpIds.Remove(childThought.Id); parentIds.Remove(childThought.Id);
                                __xx___xxxx_xx____x____x(context, link, existing, linkNotes, mergedLinkNotes, pendingLinkNotes, notesProvider);
                                pendingLinkRefs[existing.Id].Add(linkRef);
                                pendingLinkAttachments[existing].AddRange(_xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Data.Attachments);
                                pendingLinkEvents[existing.Id].AddRange(linkEvents);
                            }
                        }
                    }
                }
                foreach (Thought jumpThought in graph._xxx__xxxx_xx_x_xxxx____)
                {
                    // A jump link may run either way, so both directions are accepted.
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link = graph.______xxxxx__xx__xxxxx_x.FirstOrDefault(lk => lk.ThoughtIdA == jumpThought.Id && lk.ThoughtIdB == source.Id || lk.ThoughtIdA == source.Id && lk.ThoughtIdB == jumpThought.Id);
                    global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> linkAttachments = _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Data.Attachments;
                    global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x> linkEvents = __x___x_____x___x_xx_(context._xx_xx___x_x_x_x_x___x_x, link.Id, true).CalendarEvents;
                    string linkNotes = "";
                    string linkRef = fileStore._x__x___xx_x_xxxxxx__xx_(link.Id);
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ noteAttachment = linkAttachments.FirstOrDefault(att => att._x_xxx_x_xx__x__xxx__x);
                    if (noteAttachment != null) { if (noteAttachment.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______) { linkNotes = notesProvider.Invoke(link.Id); linkRef = fileStore._x__x_xx___xxx__xx____xx(link.Id); } else linkNotes = _xxxx___x__x__xx_xxxxxxx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Notes; }
                    if (!handledLinks.Contains(link.Id))
                    {
                        // Same internal-link folding as the other loops.
                        if (sourceThoughts.Contains(jumpThought)) { combinedNotes = ___xx_xx__xxx_xx__xx_xx(context, link.Id, merged.Id, link.___x___xxx___xx_xx_x_x_, merged.___x___xxx___xx_xx_x_x_, linkAttachments, linkEvents, null, notesProvider, combinedNotes, new System.Collections.Generic.List<string>() { linkRef }, false); handledLinks.Add(link.Id); }
                        else
                        {
                            // Same direction-independent search of queued links as the other
                            // loops.
                            WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink existing = pendingLinkAttachments.Keys.FirstOrDefault(lk => lk.ThoughtIdA == jumpThought.Id && sourceThoughts.Exists(th => th.Id == lk.ThoughtIdB) || lk.ThoughtIdB == jumpThought.Id && sourceThoughts.Exists(th => th.Id == lk.ThoughtIdA));
                            if (existing == null)
                            {
                                jumpIds.Add(jumpThought.Id);
                                pendingLinkAttachments.Add(link, _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x_x__x_xx__xx_x_xxxxxx_).Data.Attachments);
                                pendingLinkEvents.Add(link.Id, linkEvents);
                                pendingLinkNotes.Add(link.Id, linkNotes);
                                pendingLinkRefs.Add(link.Id, new System.Collections.Generic.List<string>() { linkRef });
                            }
                            else
                            {
                                latestModified = (latestModified == System.DateTime.MinValue) ? existing.ModificationDateTime : latestModified;
                                if (link.ModificationDateTime > latestModified) { existing.Thickness = link.Thickness; existing._x_x_x_x__xxxxxxxx___xxx = link._x_x_x_x__xxxxxxxx___xxx; existing.Direction = link.Direction; }
                                if (typeMap.Keys.Contains(jumpThought.Id)) existing.TypeId = typeMap[jumpThought.Id];
                                // A jump neighbour already queued as a parent is moved to jumpIds;
                                // one already queued as a child stays a child because only
                                // parentIds is checked.
                                if (parentIds.Contains(jumpThought.Id)) { jumpIds.Add(jumpThought.Id); parentIds.Remove(jumpThought.Id); }
                                __xx___xxxx_xx____x____x(context, link, existing, linkNotes, mergedLinkNotes, pendingLinkNotes, notesProvider);
                                pendingLinkRefs[existing.Id].Add(linkRef);
                                pendingLinkAttachments[existing].AddRange(_xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Data.Attachments);
                                pendingLinkEvents[existing.Id].AddRange(linkEvents);
                            }
                        }
                    }
                }
                foreach (Thought tagThought in graph.__x__x____x_xxx___xx_x)
                {
                    // A tag link is looked up with the tag as ThoughtIdA and the source as
                    // ThoughtIdB.
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link = graph.______xxxxx__xx__xxxxx_x.FirstOrDefault(lk => lk.ThoughtIdA == tagThought.Id && lk.ThoughtIdB == source.Id);
                    global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______> linkAttachments = _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Data.Attachments;
                    global::System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x> linkEvents = __x___x_____x___x_xx_(context._xx_xx___x_x_x_x_x___x_x, link.Id, true).CalendarEvents;
                    string linkNotes = "";
                    string linkRef = fileStore._x__x___xx_x_xxxxxx__xx_(link.Id);
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ noteAttachment = linkAttachments.FirstOrDefault(att => att._x_xxx_x_xx__x__xxx__x);
                    if (noteAttachment != null) { if (noteAttachment.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______) { linkNotes = notesProvider.Invoke(link.Id); linkRef = fileStore._x__x_xx___xxx__xx____xx(link.Id); } else linkNotes = _xxxx___x__x__xx_xxxxxxx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Notes; }
                    if (!handledLinks.Contains(link.Id))
                    {
                        // Same internal-link folding as the other loops.
                        if (sourceThoughts.Contains(tagThought)) { combinedNotes = ___xx_xx__xxx_xx__xx_xx(context, link.Id, merged.Id, link.___x___xxx___xx_xx_x_x_, merged.___x___xxx___xx_xx_x_x_, linkAttachments, linkEvents, null, notesProvider, combinedNotes, new System.Collections.Generic.List<string>() { linkRef }, false); handledLinks.Add(link.Id); }
                        else
                        {
                            // Same direction-independent search of queued links as the other
                            // loops.
                            WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink existing = pendingLinkAttachments.Keys.FirstOrDefault(lk => lk.ThoughtIdA == tagThought.Id && sourceThoughts.Exists(th => th.Id == lk.ThoughtIdB) || lk.ThoughtIdB == tagThought.Id && sourceThoughts.Exists(th => th.Id == lk.ThoughtIdA));
                            if (existing == null)
                            {
                                // Tag neighbours are queued in parentIds, so they are handed to
                                // the parent call at the end; merging a later tag link leaves the
                                // role lists unchanged.
                                parentIds.Add(tagThought.Id);
                                pendingLinkAttachments.Add(link, _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x_x__x_xx__xx_x_xxxxxx_).Data.Attachments);
                                pendingLinkEvents.Add(link.Id, linkEvents);
                                pendingLinkNotes.Add(link.Id, linkNotes);
                                pendingLinkRefs.Add(link.Id, new System.Collections.Generic.List<string>() { linkRef });
                            }
                            else
                            {
                                latestModified = (latestModified == System.DateTime.MinValue) ? existing.ModificationDateTime : latestModified;
                                if (link.ModificationDateTime > latestModified) { existing.Thickness = link.Thickness; existing._x_x_x_x__xxxxxxxx___xxx = link._x_x_x_x__xxxxxxxx___xxx; existing.Direction = link.Direction; }
                                if (typeMap.Keys.Contains(tagThought.Id)) existing.TypeId = typeMap[tagThought.Id];
                                __xx___xxxx_xx____x____x(context, link, existing, linkNotes, mergedLinkNotes, pendingLinkNotes, notesProvider);
                                pendingLinkRefs[existing.Id].Add(linkRef);
                                pendingLinkAttachments[existing].AddRange(_xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, link.Id, link.___x___xxx___xx_xx_x_x_).Data.Attachments);
                                pendingLinkEvents[existing.Id].AddRange(linkEvents);
                            }
                        }
                    }
                }
                // Evaluated per source; any one source found in the returned Item collection is
                // enough to set inList.
                if (_xx_x_xxxxx___x__x_x__x_(context._xx_xx___x_x_x_x_x___x_x).Item.Contains(source.Id)) inList = true;
            }
            // The template is looked up twice, once to test for null here and again to use it.
            if (templateId != System.Guid.Empty && _xx_x__xx_x___xx_xxxx__x(context._xx_xx___x_x_x_x_x___x_x, templateId).Thought != null)
            {
                Thought template = _xx_x__xx_x___xx_xxxx__x(context._xx_xx___x_x_x_x_x___x_x, templateId).Thought;
                // The template's TypeId is copied to the new thought and also queued in parentIds,
                // so it is included in the parent call below.
                if (template.TypeId != null) { merged.TypeId = template.TypeId; parentIds.Add(template.TypeId.Value); }
                // If the template has the checked value, its attachment of the given type is
                // opened as a file and streamed into the new thought; the using block closes the
                // stream. Otherwise, if the new thought has that value, its own attachment of that
                // type is passed by id to __x__xxxxxxxxxx____xx_x_.
                if (template.___x__x__x_x_xxxxxxx__x.__x____xxxxxx_x_xx_x_xx == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_._xxx_x__xx__x_xxx___xx_)
                {
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ templateAttachment = _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, template.Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x__xxx_x____x__xx_____x).Data.Attachments.FirstOrDefault(att => att.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.______x_xx__x_x_xx__xxx);
                    if (templateAttachment != null) using (FileStream stream = File.OpenRead(__x___xx__x_xx_xxx_x_._x_xx_xx_x___x___xx_____(context._xx_xx___x_x_x_x_x___x_x)._xx_x_xxxx_xx____x______(templateAttachment))) _xxxx_x_x__xxx__xx_xx_x(context, merged.Id, stream);
                }
                else if (merged.___x__x__x_x_xxxxxxx__x.__x____xxxxxx_x_xx_x_xx == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_._xxx_x__xx__x_xxx___xx_)
                {
                    WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ existingAttachment = _xxxx_____x_x_xxx_x_x_xx(context._xx_xx___x_x_x_x_x___x_x, merged.Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x__xxx_x____x__xx_____x).Data.Attachments.FirstOrDefault(att => att.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.______x_xx__x_x_xx__xxx);
                    if (existingAttachment != null) __x__xxxxxxxxxx____xx_x_(context, existingAttachment.Id, true);
                }
                // These two values are copied from the template whichever branch ran above.
                merged.____xx__x_x___xx__x___x_ = template.____xx__x_x___xx__x___x_; merged._x_x_x_x__xx_x_xxx = template._x_x_x_x__xx_x_xxx;
            }
            if (inList)
            {
                // The list thought is fetched by an id derived from the context and created and
                // handed to the context only if it is absent.
                Thought listThought = context._xx_____x___xx__xx_x_x__.__xx________x_x_x___x_<Thought>(_x_x_x_______x____x__xx.____x_x_xx__xx__xxxx__(context.___x__x_x_xxxxxxx_x_x__));
                if (listThought == null)
                {
                    listThought = _x_x_x_______x____x__xx._xx____xxxxx____x_xx__xx(context.___x__x_x_xxxxxxx_x_x__);
                    context._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____<Thought>(listThought);
                }
                // The same pending dictionaries are passed here as to the three role calls below.
                WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx__x_xx_xx_x__xx_xx_x listResult = ___xx___x___xxxx__xxx_x_(context, listThought, new System.Collections.Generic.List<Thought>() { merged }, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_, false, pendingLinkAttachments, pendingLinkEvents, pendingLinkNotes, pendingLinkRefs, null);
                // A failure here is only reported; the method continues and result.Errors is not
                // touched.
                if (listResult._x_xx_x______xxxxx__x___()) { __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("îÀË¯µî¶®\u0086\u008B\u0085\u0091n`.EuM\nWWMf+=5\u0003\u0005P\u001A\u001B÷ëöþ\u0081üÇÙÈ££¦÷À", "") + string.Format("{0}", listResult.Errors)), 2864); }
                context._x_xx_xx_xxx_x_xxx_xxxx_.______x_xx_x_x_xx____x__();
            }
            // One source with this ACType value is enough to give it to the new thought.
            if (sourceThoughts.Any(th => th.ACType == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___xxxx___xxx__xx__xx__.N___xxxxx__xxxx_x_x__xx_)) merged.ACType = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___xxxx___xxx__xx__xx__.N___xxxxx__xxxx_x_x__xx_;
            // The new thought gets the current UTC time, not any source's own ForgottenDateTime,
            // when at least one source has one.
            if (sourceThoughts.Any(th => th.ForgottenDateTime != null)) merged.ForgottenDateTime = System.DateTime.UtcNow;
            // Parents, children and jumps are each handed over with their own role value; each
            // failure is reported with the merged id and the errors but neither stops the method
            // nor is added to result.Errors.
            WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx__x_xx_xx_x__xx_xx_x parentResult = ___xx___x___xxxx__xxx_x_(context, merged.Id, parentIds, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__.___x__xx_xxxx_x_xxx_, false, pendingLinkAttachments, pendingLinkEvents, pendingLinkNotes, pendingLinkRefs, null);
            if (parentResult._x_xx_x______xxxxx__x___()) { __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("\u008F£ª°\u0094Í\u0097\u0089fkeqqA\rxR,\"p#1E\u0003\u001D\u001F¡çý¶ðËÙ×\u0099\u0090¦¼°²\u0097Ê¥\u0090ori}hP\nWWMf", "]¿\u001D\u0090v²Vq3[F§") + string.Format("{0}", merged.Id) + _x____xx_x__xx_xx__xxx_("v\u007F", "") + string.Format("{0}", parentResult.Errors)), 2880); }
            WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx__x_xx_xx_x__xx_xx_x childResult = ___xx___x___xxxx__xxx_x_(context, merged.Id, childIds, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_, false, pendingLinkAttachments, pendingLinkEvents, pendingLinkNotes, pendingLinkRefs, null);
            if (childResult._x_xx_x______xxxxx__x___()) { __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("", "½PóÓ\u0015R\u0001") + string.Format("{0}", merged.Id) + _x____xx_x__xx_xx__xxx_("\u0099\u009E", "cîÆ\u009EQ:X5¸") + string.Format("{0}", childResult.Errors)), 2884); }
            WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx__x_xx_xx_x__xx_xx_x jumpResult = ___xx___x___xxxx__xxx_x_(context, merged.Id, jumpIds, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__._x_x__xxxxxxxxxx__x__xxx, false, pendingLinkAttachments, pendingLinkEvents, pendingLinkNotes, pendingLinkRefs, null);
            if (jumpResult._x_xx_x______xxxxx__x___()) { __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("¶\u0088pfb7}WIRN(&(v\u0011\r\u0005\u0019Yôè®úòÆ\u008AÞÊ\u009F«¢¦¾Â£\u0085\u009A\u008E&Y|tWNXCMe*<(A", "") + string.Format("{0}", merged.Id) + _x____xx_x__xx_xx__xxx_("\u009B\u009C", "i\u0080\u0004Ç½") + string.Format("{0}", jumpResult.Errors)), 2888); }
            // This runs only after every pending dictionary has been consumed, and gets a copy of
            // the caller's id list.
            _x___xxx_____xxx_xxx_x_(context, thoughtIds.ToList());
            context._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new System.Guid[] { merged.Id });
            result.Thoughts.Add(merged);
            // result.Errors gains entries only on the early-return path, so this check reports the
            // error text if the check finds anything at this point.
            if (result._x_xx_x______xxxxx__x___()) __x__xx_xxx__xx__xx_x__.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(result.Errors.ToString()), 2899);
            return result;
        }
    }
}
