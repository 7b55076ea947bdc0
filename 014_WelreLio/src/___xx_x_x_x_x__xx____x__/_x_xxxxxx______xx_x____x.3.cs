/*
 * Merges a set of existing thoughts, given by identifier, into one newly created thought and
 * rebuilds their surroundings on it. The method reads each selected thought's attachments,
 * calendar events and neighbourhood graph. It copies onto the new thought the content of the
 * selected thoughts and of links between two selected thoughts. Links to outside neighbours are
 * gathered into parent, child and jump identifier lists plus per-link dictionaries of attachments,
 * events, notes and paths, and links from different selected thoughts to the same neighbour are
 * folded into one recorded link. After optional settings taken from a source thought and a
 * collection link, the three lists become links on the new thought, and the caller's identifiers
 * are passed to a final call.
 */
using Newtonsoft.Json;
using Pluralize.NET;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio._xxxxxx__xx__xx_xxxxxx._xx__xx_xx_x_;
using WelreLio._xxxxxx__xx__xx_xxxxxx._xx___x_x_x_____x;
using WelreLio.____x___x_xx__xxx_x_;
using WelreLio.___x______xxxx_xx_x;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio.___xx_x_x_x_x__xx____x__._x___x_xx__x_xxx;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
using WelreLio.___xx_x_x_x_x__xx____x__._xx_x________xx_x____xx;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.______x_x_xxxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxxxxx;
using WelreLio.____xxxx___x__xx_x_xxxxx;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public partial class _x_xxxxxx______xx_x____x
    {
        /// <summary>
        /// Takes the identifiers to merge, an optional source thought id (Guid.Empty skips the
        /// source step), a map from neighbour id to a TypeId that overrides a merged link's type,
        /// and a callback that yields notes for a link id. The result's Thoughts holds the single
        /// new thought. If creation fails, the result holds only the creation errors.
        /// </summary>
        public ___xxxxxx__x__x__xxxx___ _x____x_xxxx___xx_xx___x(_x_xxx_xxxxxx__x_x_xxx _xxx____xxx__xxx___xxx_, List<Guid> ___xxxx_xxxxx_x____xx___, Guid _x_xx__xx___x____xx_____, Dictionary<Guid, Guid> _xxx_x__xx_x__x__x_xx_x, Func<Guid, string> ___x___x_xxx__xxxx_x_xxx)
        {
            // Thoughts starts empty, so callers can read it even when creation fails and the
            // method returns early.
            ___xxxxxx__x__x__xxxx___ res = new ___xxxxxx__x__x__xxxx___()
            {
                Thoughts = new List<____xx__xx_x___x_xxxx_x_>()
            };

            _xxx____xxx__xxx___xxx_.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("qEVVn\n+';\u0006>\u0019\u0017\náåàè", "ë\u008C§\u0004èXéE["));

            // Loads the thoughts for the requested identifiers in one call, with duplicates
            // removed by the set. The loop below restores the caller's order.
            var allThoughts = _xx_x_xx_xxx_x_xx__xxxx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, new HashSet<Guid>(___xxxx_xxxxx_x____xx___), true).Thoughts;

            // Holds the selected thoughts in the caller's order; every later loop walks this list.
            var _x_x__x_xxxx_x___x_xxxxx = new List<____xx__xx_x___x_xxxx_x_>();

            // get the thoughts in the same order as the identifiers passed in 
            foreach (var thtId in ___xxxx_xxxxx_x____xx___)
            {
                // An identifier with no loaded thought is dropped without error. An identifier
                // listed twice adds the same thought twice, so the later loops visit it twice.
                var thought = allThoughts.FirstOrDefault((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.Id == thtId);
                if (thought != null)
                {
                    _x_x__x_xxxx_x___x_xxxxx.Add(thought);
                }
            }

            // These neighbour identifiers become parent, child and jump links on the new thought
            // at the end. A neighbour can move between the lists when a later link to it is
            // merged.
            var parentIds = new List<Guid>();
            var childIds = new List<Guid>();
            var jumpIds = new List<Guid>();
            // Keyed by the first link seen to each outside neighbour. The events, paths and notes
            // dictionaries are keyed by that link's Id, so each "new neighbour" branch below adds
            // to all four together, and later merges find them by the recorded link's Id.
            var linkAttachments = new Dictionary<_x___________x_x__x__xxx, List<__xx__xxx_xx___xxxxx___x>>();
            var linkEvents = new Dictionary<Guid, List<_xxxxx___xxx_x_xx___x__x>>();
            var linkPaths = new Dictionary<Guid, List<string>>();
            var linkNotes = new Dictionary<Guid, string>();
            // Passed only to the note-merging helper, which shares it across every merge in this
            // call.
            var mergedNotes = new Dictionary<Guid, string>();
            // Ids of links whose two ends are both selected thoughts. Such a link is met once from
            // each end, and this list makes its content copy happen once.
            var createdLinkIds = new List<Guid>();

            var primaryAttachments = new List<__xx__xxx_xx___xxxxx___x>();
            string name = null;
            string label = null;
            // Threaded through every content-copy call below: each call receives the value
            // returned by the previous one, and its return replaces it.
            string copiedContent = "";
            bool isInCollection = false;

            // MinValue means "not yet set". The first merged duplicate link fixes the reference
            // time for the rest of the call.
            DateTime referenceModified = DateTime.MinValue;

            // One locator built from the same source is reused for every path lookup below.
            var fileLocator = _x__x___x_x_xxx___xxxx_x.__xxxxxx_xx_xxxx___x__x(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx);

            foreach (var selected in _x_x__x_xxxx_x___x_xxxxx)
            {
                // Name and label are folded across all selected thoughts by the same helper,
                // starting from null, so the result depends on that helper and on the caller's
                // order kept above.
                name = _xxx_xxx__x__xx__x_x_x(name, selected.Name);
                label = _xxx_xxx__x__xx__x_x_x(label, selected.Label);
            }

            if (!string.IsNullOrEmpty(label))
            {
                // A non-empty label left after the fold is appended to the name behind a fixed
                // separator string.
                name = name + ___xxx__x___x__xx_x_x("Ad", "Ù*Ærùö!") + label;
            }

            // Creates the new thought from the combined name, with Guid.Empty for both identifier
            // arguments.
            var created = ____x_xxxx__x___x__xxx(_xxx____xxx__xxx___xxx_, name, _xxxx_x__xx__x_x_x___x_x._xx_x__x_xx____x_x__x__x, __xx___xxx___xxx____.Normal, Guid.Empty, Guid.Empty, false, true);

            ____xx__xx_x___x_xxxx_x_ newThought = null;
            // If the check on the creation result passes, the first returned thought is the new
            // one. Otherwise the method logs, copies the errors into the result and returns before
            // any graph is read.
            if (created._x_x__xx_____x__x__x_x__())
            {
                newThought = created.Thoughts.First();
            }
            else
            {
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("ìÂÅÑ·ì°¨\u0084\u0089\u009B\u009F\u0093b,usOIC\u0016i,$'>\u0008\u0013@U=áåãìöÈÊ\u0094ö§»·²þÈÌ", "") + created.Errors));

                res.Errors.AddRange(created.Errors);

                return res;
            }

            // Logs how many thoughts are merged and the new thought's Id.
            ____xxxx___x__xx_x_xxxxx.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("èÉÁÝ¨¦¨ö", "") + _x_x__x_xxxx_x___x_xxxxx.Count + ___xxx__x___x__xx_x_x(":u@@CZ,?!y\t\t\u001A\u001A\\íïæ¸ËÎÂÁÜª½ð", "³\u009F'\u009Fi[®Fj") + newThought.Id));

            foreach (var selected in _x_x__x_xxxx_x___x_xxxxx)
            {
                // The selected thought's own attachments and events are copied onto the new
                // thought. primaryAttachments is passed only here; the link copies below pass null
                // for it.
                var attachments = __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, selected.Id, selected.______x_x__x_xx__xxx_xx_).Data.Attachments;
                var calendarEvents = _xx_xx_xxxx_xxx_xx_____(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, selected.Id, true).CalendarEvents;
                string path = "";

                // If any attachment has the flag set and this type, the path comes from the first
                // locator method; otherwise it comes from the second. Either path is passed as a
                // one-item list.
                if (attachments.FirstOrDefault((_x_x__xxxx_xx_xx_xxxx_xx) => _x_x__xxxx_xx_xx_xxxx_xx._xx_x_xx_x__x____x____x_ && _x_x__xxxx_xx_xx_xxxx_xx.Type == _xx_xx__xxxxx_x_xxxxx_x._xxx_x_x___xxx__xx__xxx_) != null)
                {
                    path = fileLocator._x__xx__xx___xxxx_x____(selected.Id);
                }
                else
                {
                    path = fileLocator.___xx__xxx__x_x_xx_xx__x(selected.Id);
                }

                copiedContent = _x_x_x_x___x___xx__(_xxx____xxx__xxx___xxx_, selected.Id, newThought.Id, selected.______x_x__x_xx__xxx_xx_, newThought.______x_x__x_xx__xxx_xx_, attachments, calendarEvents, primaryAttachments, ___x___x_xxx__xxxx_x_xxx, copiedContent, new List<string>() { path }, false);
            }

            foreach (var _xxx__x_xx_____xxx____x_ in _x_x__x_xxxx_x___x_xxxxx)
            {
                // Each selected thought's graph supplies its parents, children, jumps, tags and
                // the links between them. The four loops below repeat the same steps, each with a
                // different link direction and target list.
                var graph = _xx___x__x___x_x_xxx_x_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, _xxx__x_xx_____xxx____x_.Id, true, true, false, true).Data;

                foreach (var parentThought in graph._xxxxx_xx___x__x__xx__)
                {
                    // Parents of Kind Type are skipped here. The new thought's type comes only
                    // from the source thought further down.
                    if (parentThought.Kind != __xx___xxx___xxx____.Type)
                    {
                        // A parent link runs from the parent (ThoughtIdA) to the selected thought
                        // (ThoughtIdB).
                        var link = graph._x__x_x__x_xx__x_x_xx_xx.FirstOrDefault((_xx_x__x____xxxxx_xx_x__) => _xx_x__x____xxxxx_xx_x__.ThoughtIdA == parentThought.Id && _xx_x__x____xxxxx_xx_x__.ThoughtIdB == _xxx__x_xx_____xxx____x_.Id);

                        var linkAttachmentList = __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Data.Attachments;
                        var linkCalendarEvents = _xx_xx_xxxx_xxx_xx_____(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, true).CalendarEvents;

                        // Notes stay empty unless the link has an attachment with the flag set.
                        string notes = "";
                        string path = fileLocator.___xx__xxx__x_x_xx_xx__x(link.Id);

                        // For a flagged attachment of the matched type, notes come from the
                        // caller's callback and the path switches to the other locator method. Any
                        // other flagged type reads Notes from the link itself.
                        var externalAttachment = linkAttachmentList.FirstOrDefault((_x_x__xxxx_xx_xx_xxxx_xx) => _x_x__xxxx_xx_xx_xxxx_xx._xx_x_xx_x__x____x____x_);
                        if (externalAttachment != null)
                        {
                            if (externalAttachment.Type == _xx_xx__xxxxx_x_xxxxx_x._xxx_x_x___xxx__xx__xxx_)
                            {
                                notes = ___x___x_xxx__xxxx_x_xxx.Invoke(link.Id);
                                path = fileLocator._x__xx__xx___xxxx_x____(link.Id);
                            }
                            else
                            {
                                notes = ___xxxx_x__x_xxx_x_x____(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Notes;
                            }
                        }

                        // A link already copied from its other end is not handled again.
                        if (!createdLinkIds.Contains(link.Id))
                        {
                            // When the parent is itself one of the selected thoughts, the link
                            // lies inside the merged set. Its content is copied onto the new
                            // thought instead of being recreated as a link, and its Id is
                            // recorded.
                            if (_x_x__x_xxxx_x___x_xxxxx.Contains(parentThought))
                            {
                                copiedContent = _x_x_x_x___x___xx__(_xxx____xxx__xxx___xxx_, link.Id, newThought.Id, link.______x_x__x_xx__xxx_xx_, newThought.______x_x__x_xx__xxx_xx_, linkAttachmentList, linkCalendarEvents, null, ___x___x_xxx__xxxx_x_xxx, copiedContent, new List<string>() { path }, false);
                                createdLinkIds.Add(link.Id);
                            }
                            else
                            {
                                // Looks for a link already recorded between this neighbour and any
                                // selected thought, in either direction. && binds tighter than ||,
                                // so each side of the || is one direction. Example: S1 and S2 both
                                // have parent P; P→S1 is recorded first, and when P→S2 is met this
                                // finds P→S1.
                                var existingLink = linkAttachments.Keys.FirstOrDefault((_xx_x__x____xxxxx_xx_x__) => _xx_x__x____xxxxx_xx_x__.ThoughtIdA == parentThought.Id && _x_x__x_xxxx_x___x_xxxxx.Exists((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.Id == _xx_x__x____xxxxx_xx_x__.ThoughtIdB) || _xx_x__x____xxxxx_xx_x__.ThoughtIdB == parentThought.Id && _x_x__x_xxxx_x___x_xxxxx.Exists((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.Id == _xx_x__x____xxxxx_xx_x__.ThoughtIdA));

                                // For the first link to this neighbour, the link becomes the key
                                // for all per-link data. Its attachments are loaded with a fixed
                                // enum argument rather than the link's own property.
                                if (existingLink == null)
                                {
                                    parentIds.Add(parentThought.Id);
                                    linkAttachments.Add(link, __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__xx_______x_x___x_x_xxx).Data.Attachments);
                                    linkEvents.Add(link.Id, linkCalendarEvents);
                                    linkNotes.Add(link.Id, notes);
                                    linkPaths.Add(link.Id, new List<string>() { path });
                                }
                                else
                                {
                                    // Only the first merge sets the reference time, from the
                                    // recorded link, and later merges compare against that same
                                    // value. Example: the recorded link has time T1 and the
                                    // incoming link a later T2, so the incoming Thickness,
                                    // Direction and third property replace the recorded ones. An
                                    // incoming link older than T1 leaves them as they are.
                                    referenceModified = referenceModified == DateTime.MinValue ? existingLink.ModificationDateTime : referenceModified;

                                    if (link.ModificationDateTime > referenceModified)
                                    {
                                        existingLink.Thickness = link.Thickness;
                                        existingLink._x___xx_xxx_xxxx_xx___x_ = link._x___xx_xxx_xxxx_xx___x_;
                                        existingLink.Direction = link.Direction;
                                    }

                                    // A caller-supplied entry for this neighbour overrides the
                                    // recorded link's TypeId, whatever the timestamps.
                                    if (_xxx_x__xx_x__x__x_xx_x.Keys.Contains(parentThought.Id))
                                    {
                                        existingLink.TypeId = _xxx_x__xx_x__x__x_xx_x[parentThought.Id];
                                    }

                                    // Merges the incoming link's notes into the recorded link's.
                                    // The helper gets both note dictionaries and the callback.
                                    _xxx_____xxx___x_xx_xx(_xxx____xxx__xxx___xxx_, link, existingLink, notes, mergedNotes, linkNotes, ___x___x_xxx__xxxx_x_xxx);

                                    // Data from the duplicate link is added under the recorded
                                    // link's Id. The final link calls then see every path,
                                    // attachment and event of both links.
                                    linkPaths[existingLink.Id].Add(path);

                                    // Here the attachments are loaded with the duplicate link's
                                    // own property, unlike the fixed argument used when a link is
                                    // first recorded.
                                    linkAttachments[existingLink].AddRange(__x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Data.Attachments);

                                    linkEvents[existingLink.Id].AddRange(linkCalendarEvents);
                                }
                            }
                        }
                    }
                }

                // Get the child thoughts
                foreach (var childThought in graph._x___xxxxx_xxx_xxx__x__)
                {
                    // A child link runs from the selected thought (ThoughtIdA) to the child
                    // (ThoughtIdB). Notes and path follow the same rules as in the parent loop.
                    var link = graph._x__x_x__x_xx__x_x_xx_xx.FirstOrDefault((_xx_x__x____xxxxx_xx_x__) => _xx_x__x____xxxxx_xx_x__.ThoughtIdA == _xxx__x_xx_____xxx____x_.Id && _xx_x__x____xxxxx_xx_x__.ThoughtIdB == childThought.Id);

                    var linkAttachmentList = __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Data.Attachments;
                    var linkCalendarEvents = _xx_xx_xxxx_xxx_xx_____(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, true).CalendarEvents;

                    string notes = "";
                    string path = fileLocator.___xx__xxx__x_x_xx_xx__x(link.Id);

                    var externalAttachment = linkAttachmentList.FirstOrDefault((_x_x__xxxx_xx_xx_xxxx_xx) => _x_x__xxxx_xx_xx_xxxx_xx._xx_x_xx_x__x____x____x_);
                    if (externalAttachment != null)
                    {
                        if (externalAttachment.Type == _xx_xx__xxxxx_x_xxxxx_x._xxx_x_x___xxx__xx__xxx_)
                        {
                            notes = ___x___x_xxx__xxxx_x_xxx.Invoke(link.Id);
                            path = fileLocator._x__xx__xx___xxxx_x____(link.Id);
                        }
                        else
                        {
                            notes = ___xxxx_x__x_xxx_x_x____(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Notes;
                        }
                    }

                    if (!createdLinkIds.Contains(link.Id))
                    {
                        // As in the parent loop, a link between two selected thoughts is copied as
                        // content once.
                        if (_x_x__x_xxxx_x___x_xxxxx.Contains(childThought))
                        {
                            copiedContent = _x_x_x_x___x___xx__(_xxx____xxx__xxx___xxx_, link.Id, newThought.Id, link.______x_x__x_xx__xxx_xx_, newThought.______x_x__x_xx__xxx_xx_, linkAttachmentList, linkCalendarEvents, null, ___x___x_xxx__xxxx_x_xxx, copiedContent, new List<string>() { path }, false);
                            createdLinkIds.Add(link.Id);
                        }
                        else
                        {
                            // Same either-direction search for a recorded link to this neighbour
                            // as in the parent loop.
                            var existingLink = linkAttachments.Keys.FirstOrDefault((_xx_x__x____xxxxx_xx_x__) => _xx_x__x____xxxxx_xx_x__.ThoughtIdA == childThought.Id && _x_x__x_xxxx_x___x_xxxxx.Exists((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.Id == _xx_x__x____xxxxx_xx_x__.ThoughtIdB) || _xx_x__x____xxxxx_xx_x__.ThoughtIdB == childThought.Id && _x_x__x_xxxx_x___x_xxxxx.Exists((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.Id == _xx_x__x____xxxxx_xx_x__.ThoughtIdA));

                            if (existingLink == null)
                            {
                                // A new outside child is recorded as a child of the new thought.
                                childIds.Add(childThought.Id);
                                linkAttachments.Add(link, __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__xx_______x_x___x_x_xxx).Data.Attachments);
                                linkEvents.Add(link.Id, linkCalendarEvents);
                                linkNotes.Add(link.Id, notes);
                                linkPaths.Add(link.Id, new List<string>() { path });
                            }
                            else
                            {
                                referenceModified = referenceModified == DateTime.MinValue ? existingLink.ModificationDateTime : referenceModified;

                                if (link.ModificationDateTime > referenceModified)
                                {
                                    existingLink.Thickness = link.Thickness;
                                    existingLink._x___xx_xxx_xxxx_xx___x_ = link._x___xx_xxx_xxxx_xx___x_;
                                    existingLink.Direction = link.Direction;
                                }

                                if (_xxx_x__xx_x__x__x_xx_x.Keys.Contains(childThought.Id))
                                {
                                    existingLink.TypeId = _xxx_x__xx_x__x__x_xx_x[childThought.Id];
                                }

                                // A neighbour that is a child of any selected thought ends up as a
                                // child. It is added to childIds even if it is already there, and
                                // one occurrence is dropped from jumpIds and parentIds, because
                                // List.Remove removes only the first match. Example: P is a parent
                                // of S1 and a child of S2; after S2 is handled, P is in childIds
                                // only.
                                childIds.Add(childThought.Id);
                                jumpIds.Remove(childThought.Id);
                                parentIds.Remove(childThought.Id);

                                _xxx_____xxx___x_xx_xx(_xxx____xxx__xxx___xxx_, link, existingLink, notes, mergedNotes, linkNotes, ___x___x_xxx__xxxx_x_xxx);

                                linkPaths[existingLink.Id].Add(path);

                                linkAttachments[existingLink].AddRange(__x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Data.Attachments);

                                // Events of the duplicate link are added under the recorded link's
                                // Id, as in the parent loop.
                                linkEvents[existingLink.Id].AddRange(linkCalendarEvents);
                            }
                        }
                    }
                }

                // Get the jump thoughts
                foreach (var jumpThought in graph._x_xx__x__xx_xx_x____)
                {
                    // Jump links are matched in either direction, because either end may be the
                    // selected thought.
                    var link = graph._x__x_x__x_xx__x_x_xx_xx.FirstOrDefault((_xx_x__x____xxxxx_xx_x__) => _xx_x__x____xxxxx_xx_x__.ThoughtIdA == jumpThought.Id && _xx_x__x____xxxxx_xx_x__.ThoughtIdB == _xxx__x_xx_____xxx____x_.Id || _xx_x__x____xxxxx_xx_x__.ThoughtIdA == _xxx__x_xx_____xxx____x_.Id && _xx_x__x____xxxxx_xx_x__.ThoughtIdB == jumpThought.Id);

                    var linkAttachmentList = __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Data.Attachments;
                    var linkCalendarEvents = _xx_xx_xxxx_xxx_xx_____(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, true).CalendarEvents;

                    string notes = "";
                    string path = fileLocator.___xx__xxx__x_x_xx_xx__x(link.Id);

                    var externalAttachment = linkAttachmentList.FirstOrDefault((_x_x__xxxx_xx_xx_xxxx_xx) => _x_x__xxxx_xx_xx_xxxx_xx._xx_x_xx_x__x____x____x_);
                    if (externalAttachment != null)
                    {
                        if (externalAttachment.Type == _xx_xx__xxxxx_x_xxxxx_x._xxx_x_x___xxx__xx__xxx_)
                        {
                            notes = ___x___x_xxx__xxxx_x_xxx.Invoke(link.Id);
                            path = fileLocator._x__xx__xx___xxxx_x____(link.Id);
                        }
                        else
                        {
                            notes = ___xxxx_x__x_xxx_x_x____(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Notes;
                        }
                    }

                    if (!createdLinkIds.Contains(link.Id))
                    {
                        if (_x_x__x_xxxx_x___x_xxxxx.Contains(jumpThought))
                        {
                            copiedContent = _x_x_x_x___x___xx__(_xxx____xxx__xxx___xxx_, link.Id, newThought.Id, link.______x_x__x_xx__xxx_xx_, newThought.______x_x__x_xx__xxx_xx_, linkAttachmentList, linkCalendarEvents, null, ___x___x_xxx__xxxx_x_xxx, copiedContent, new List<string>() { path }, false);
                            createdLinkIds.Add(link.Id);
                        }
                        else
                        {
                            // Same either-direction search for a recorded link as in the other
                            // loops.
                            var existingLink = linkAttachments.Keys.FirstOrDefault((_xx_x__x____xxxxx_xx_x__) => _xx_x__x____xxxxx_xx_x__.ThoughtIdA == jumpThought.Id && _x_x__x_xxxx_x___x_xxxxx.Exists((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.Id == _xx_x__x____xxxxx_xx_x__.ThoughtIdB) || _xx_x__x____xxxxx_xx_x__.ThoughtIdB == jumpThought.Id && _x_x__x_xxxx_x___x_xxxxx.Exists((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.Id == _xx_x__x____xxxxx_xx_x__.ThoughtIdA));

                            if (existingLink == null)
                            {
                                // A new outside jump neighbour is recorded as a jump of the new
                                // thought.
                                jumpIds.Add(jumpThought.Id);
                                linkAttachments.Add(link, __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__xx_______x_x___x_x_xxx).Data.Attachments);
                                linkEvents.Add(link.Id, linkCalendarEvents);
                                linkNotes.Add(link.Id, notes);
                                linkPaths.Add(link.Id, new List<string>() { path });
                            }
                            else
                            {
                                referenceModified = referenceModified == DateTime.MinValue ? existingLink.ModificationDateTime : referenceModified;

                                if (link.ModificationDateTime > referenceModified)
                                {
                                    existingLink.Thickness = link.Thickness;
                                    existingLink._x___xx_xxx_xxxx_xx___x_ = link._x___xx_xxx_xxxx_xx___x_;
                                    existingLink.Direction = link.Direction;
                                }

                                if (_xxx_x__xx_x__x__x_xx_x.Keys.Contains(jumpThought.Id))
                                {
                                    existingLink.TypeId = _xxx_x__xx_x__x__x_xx_x[jumpThought.Id];
                                }

                                // A neighbour first recorded through a parent or tag link and also
                                // reached by a jump link moves to jumpIds, and one parentIds entry
                                // is removed. Unlike the child case, it is added to jumpIds only
                                // when it was in parentIds.
                                if (parentIds.Contains(jumpThought.Id))
                                {
                                    jumpIds.Add(jumpThought.Id);
                                    parentIds.Remove(jumpThought.Id);
                                }

                                _xxx_____xxx___x_xx_xx(_xxx____xxx__xxx___xxx_, link, existingLink, notes, mergedNotes, linkNotes, ___x___x_xxx__xxxx_x_xxx);

                                linkPaths[existingLink.Id].Add(path);

                                linkAttachments[existingLink].AddRange(__x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Data.Attachments);

                                linkEvents[existingLink.Id].AddRange(linkCalendarEvents);
                            }
                        }
                    }
                }

                foreach (var tagThought in graph._x_xx_______x_xxxxxx__x)
                {
                    // A tag link runs from the tag (ThoughtIdA) to the selected thought
                    // (ThoughtIdB).
                    var link = graph._x__x_x__x_xx__x_x_xx_xx.FirstOrDefault((_xx_x__x____xxxxx_xx_x__) => _xx_x__x____xxxxx_xx_x__.ThoughtIdA == tagThought.Id && _xx_x__x____xxxxx_xx_x__.ThoughtIdB == _xxx__x_xx_____xxx____x_.Id);

                    var linkAttachmentList = __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Data.Attachments;
                    var linkCalendarEvents = _xx_xx_xxxx_xxx_xx_____(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, true).CalendarEvents;

                    string notes = "";
                    string path = fileLocator.___xx__xxx__x_x_xx_xx__x(link.Id);

                    var externalAttachment = linkAttachmentList.FirstOrDefault((_x_x__xxxx_xx_xx_xxxx_xx) => _x_x__xxxx_xx_xx_xxxx_xx._xx_x_xx_x__x____x____x_);
                    if (externalAttachment != null)
                    {
                        if (externalAttachment.Type == _xx_xx__xxxxx_x_xxxxx_x._xxx_x_x___xxx__xx__xxx_)
                        {
                            notes = ___x___x_xxx__xxxx_x_xxx.Invoke(link.Id);
                            path = fileLocator._x__xx__xx___xxxx_x____(link.Id);
                        }
                        else
                        {
                            notes = ___xxxx_x__x_xxx_x_x____(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Notes;
                        }
                    }

                    if (!createdLinkIds.Contains(link.Id))
                    {
                        if (_x_x__x_xxxx_x___x_xxxxx.Contains(tagThought))
                        {
                            copiedContent = _x_x_x_x___x___xx__(_xxx____xxx__xxx___xxx_, link.Id, newThought.Id, link.______x_x__x_xx__xxx_xx_, newThought.______x_x__x_xx__xxx_xx_, linkAttachmentList, linkCalendarEvents, null, ___x___x_xxx__xxxx_x_xxx, copiedContent, new List<string>() { path }, false);
                            createdLinkIds.Add(link.Id);
                        }
                        else
                        {
                            // Same either-direction search for a recorded link as in the other
                            // loops.
                            var existingLink = linkAttachments.Keys.FirstOrDefault((_xx_x__x____xxxxx_xx_x__) => _xx_x__x____xxxxx_xx_x__.ThoughtIdA == tagThought.Id && _x_x__x_xxxx_x___x_xxxxx.Exists((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.Id == _xx_x__x____xxxxx_xx_x__.ThoughtIdB) || _xx_x__x____xxxxx_xx_x__.ThoughtIdB == tagThought.Id && _x_x__x_xxxx_x___x_xxxxx.Exists((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.Id == _xx_x__x____xxxxx_xx_x__.ThoughtIdA));

                            if (existingLink == null)
                            {
                                // Outside tags join parentIds, so the same final call that links
                                // parents also links them.
                                parentIds.Add(tagThought.Id);
                                linkAttachments.Add(link, __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__xx_______x_x___x_x_xxx).Data.Attachments);
                                linkEvents.Add(link.Id, linkCalendarEvents);
                                linkNotes.Add(link.Id, notes);
                                linkPaths.Add(link.Id, new List<string>() { path });
                            }
                            else
                            {
                                referenceModified = referenceModified == DateTime.MinValue ? existingLink.ModificationDateTime : referenceModified;

                                if (link.ModificationDateTime > referenceModified)
                                {
                                    existingLink.Thickness = link.Thickness;
                                    existingLink._x___xx_xxx_xxxx_xx___x_ = link._x___xx_xxx_xxxx_xx___x_;
                                    existingLink.Direction = link.Direction;
                                }

                                if (_xxx_x__xx_x__x__x_xx_x.Keys.Contains(tagThought.Id))
                                {
                                    existingLink.TypeId = _xxx_x__xx_x__x__x_xx_x[tagThought.Id];
                                }

                                _xxx_____xxx___x_xx_xx(_xxx____xxx__xxx___xxx_, link, existingLink, notes, mergedNotes, linkNotes, ___x___x_xxx__xxxx_x_xxx);

                                linkPaths[existingLink.Id].Add(path);

                                linkAttachments[existingLink].AddRange(__x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, link.Id, link.______x_x__x_xx__xxx_xx_).Data.Attachments);

                                linkEvents[existingLink.Id].AddRange(linkCalendarEvents);
                            }
                        }
                    }
                }

                // If the collection fetched from this source contains the selected thought's Id,
                // the new thought is linked to the collection thought further down. The fetch is
                // repeated for every selected thought.
                if (__x__xxxxx___xxx_xx___x_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx).Item.Contains(_xxx__x_xx_____xxx____x_.Id))
                {
                    isInCollection = true;
                }
            }

            // A non-empty source id that resolves to a thought supplies the type, attachment
            // handling and two properties for the new thought. Guid.Empty or an id that resolves
            // to no thought skips the block. The lookup runs twice when it succeeds.
            if (_x_xx__xx___x____xx_____ != Guid.Empty && _x____xx_xx_____xxxx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, _x_xx__xx___x____xx_____).Thought != null)
            {
                var sourceThought = _x____xx_xx_____xxxx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, _x_xx__xx___x____xx_____).Thought;

                if (sourceThought.TypeId.HasValue)
                {
                    newThought.TypeId = sourceThought.TypeId;
                    // The type is also added to parentIds, so a link to it is created along with
                    // the other parents.
                    parentIds.Add(sourceThought.TypeId.Value);
                }

                // If the source has this value, its first attachment of the given type is opened
                // as a file through a fresh locator and streamed to a call with the new thought's
                // Id, and the using block closes the file. Otherwise, if only the new thought has
                // that value, its own attachment of that type is passed to a call with true.
                if (sourceThought.___x_xxx_x______xx_x_x_._xxxx_x_x____xx_ == _x__x_xxx_x_xxxx_xxx__xx._xxxxxxx_xx___x_x_x_xx__)
                {
                    var attachment = __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, sourceThought.Id, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____._x_xx___xxx____xx___).Data.Attachments.FirstOrDefault((_x_x__xxxx_xx_xx_xxxx_xx) => _x_x__xxxx_xx_xx_xxxx_xx.Type == _xx_xx__xxxxx_x_xxxxx_x.___x_xx_x_xxxxx__xx__);
                    if (attachment != null)
                    {
                        using (FileStream stream = File.OpenRead(_x__x___x_x_xxx___xxxx_x.__xxxxxx_xx_xxxx___x__x(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx).___x_xx__xx_xx__xxx___(attachment)))
                        {
                            __x_x_x_xx_x_xx_xx_xxx(_xxx____xxx__xxx___xxx_, newThought.Id, stream);
                        }
                    }
                }
                else if (newThought.___x_xxx_x______xx_x_x_._xxxx_x_x____xx_ == _x__x_xxx_x_xxxx_xxx__xx._xxxxxxx_xx___x_x_x_xx__)
                {
                    var attachment = __x_xx_x_xxx_xxx___xx_(_xxx____xxx__xxx___xxx_.___x__x_xx__xxx______xxx, newThought.Id, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____._x_xx___xxx____xx___).Data.Attachments.FirstOrDefault((_x_x__xxxx_xx_xx_xxxx_xx) => _x_x__xxxx_xx_xx_xxxx_xx.Type == _xx_xx__xxxxx_x_xxxxx_x.___x_xx_x_xxxxx__xx__);
                    if (attachment != null)
                    {
                        _xxx______xxxxxx_xx_(_xxx____xxx__xxx___xxx_, attachment.Id, true);
                    }
                }

                // These two properties are copied from the source whenever the source thought is
                // found.
                newThought._xxxx___x___x_x_xx_x____ = sourceThought._xxxx___x___x_x_xx_x____;
                newThought.____x____x__xxx_xx_xx_xx = sourceThought.____x____x__xxx_xx_xx_xx;
            }

            if (isInCollection)
            {
                // The collection thought is read from a store under a key built by WebLinks. If it
                // is absent, WebLinks builds one, which is stored before use.
                var collectionThought = _xxx____xxx__xxx___xxx_.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<____xx__xx_x___x_xxxx_x_>(WebLinks._xxx__x_xxxx________x_x(_xxx____xxx__xxx___xxx_.______x_____xxxxxx____x_));
                if (collectionThought == null)
                {
                    collectionThought = WebLinks.____x__xxx_xxx_xxxx__x_x(_xxx____xxx__xxx___xxx_.______x_____xxxxxx____x_);
                    _xxx____xxx__xxx___xxx_.__xx_xxx_____x_x____x_._x_x_x___x_xx__xxx__xx_x<____xx__xx_x___x_xxxx_x_>(collectionThought);
                }

                // Links the new thought to the collection thought using the same per-link
                // dictionaries as the final link calls. A failure is only logged.
                var collectionResult = _xxx_xx__xxx_x____xxxx_(_xxx____xxx__xxx___xxx_, collectionThought, new List<____xx__xx_x___x_xxxx_x_>() { newThought }, _xxxx_x__xx__x_x_x___x_x._x_xxxxxxxx_x___xx__x_x, false, linkAttachments, linkEvents, linkNotes, linkPaths, (Func<Guid, string>)null);
                if (collectionResult.__xxx_x_xx_xx__x_xx_xxx_())
                {
                    ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("?óúàä½ÇÙ×Ø´®\u00A0²ü³\u0083\u009FØfh|5zJDPT\u001F+(&<\u0007\rP#\u0016êùôòÕ\u0086\u008F", "ÈÖnlë®²A") + collectionResult.Errors));
                }

                _xxx____xxx__xxx___xxx_.__x_x__xxxxx____x____xx._xxxx_x_xx_xx_xxx_x_();
            }

            // ACType 1 on any selected thought carries over; otherwise the new thought keeps the
            // value it was created with.
            if (_x_x__x_xxxx_x___x_xxxxx.Any((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.ACType == 1))
            {
                newThought.ACType = 1;
            }

            // move has a forgotten thought
            if (_x_x__x_xxxx_x___x_xxxxx.Any((_xx_x___xx__x___x_x____x) => _xx_x___xx__x___x_x____x.ForgottenDateTime.HasValue))
            {
                // The new thought gets the current UTC time, not any of the originals'
                // ForgottenDateTime values.
                newThought.ForgottenDateTime = DateTime.UtcNow;
            }

            // Parents, then children, then jumps are linked to the new thought. Each call shares
            // the per-link dictionaries, so recorded attachments, events, notes and paths follow
            // their links. A failed call is logged, the rest still run, and its errors never reach
            // res.
            var parentResult = _xxx_xx__xxx_x____xxxx_(_xxx____xxx__xxx___xxx_, newThought.Id, parentIds, _xxxx_x__xx__x_x_x___x_x.____x__x__xxx__x___xxx, false, linkAttachments, linkEvents, linkNotes, linkPaths, (Func<Guid, string>)null);

            if (parentResult.__xxx_x_xx_xx__x_xx_xxx_())
            {
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("ÏãêðÔ\u008D×É§¨¤¾°\u0082Ì¿\u0093lb0cq\u0005C]_a'=v0\u000B\u0019\u0017YÐæüðò×\u008AåÐÐ³ª¼¯\u0091É\u0096\u0098\u008C&", "¯;j5ñZ2\u001B") + newThought.Id + ___xxx__x___x__xx_x_x("w@", "ïåS0½\u0086\u0091ìT") + parentResult.Errors));
            }

            // Children are linked with the same relation value used for the collection link above.
            var childResult = _xxx_xx__xxx_x____xxxx_(_xxx____xxx__xxx___xxx_, newThought.Id, childIds, _xxxx_x__xx__x_x_x___x_x._x_xxxxxxxx_x___xx__x_x, false, linkAttachments, linkEvents, linkNotes, linkPaths, (Func<Guid, string>)null);

            if (childResult.__xxx_x_xx_xx__x_xx_xxx_())
            {
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("\u0019\u0011\u0018\u001E\n_åÿñúÖÀÞÐ\u009E\u0089¥½±Á\u009C\u0080Ö\u0092ki3uS\u0008BYO!k\u00111\t\u000B\n\u0007\u0019íªÅððÓÊÜÏ±é¶¸¬Å", "") + newThought.Id + ___xxx__x___x__xx_x_x("ÎÇ", "¹\u0007}¢Q<\u0093\t") + childResult.Errors));
            }

            // Jumps are linked last, after the moves between lists made during the graph loops.
            var jumpResult = _xxx_xx__xxx_x____xxxx_(_xxx____xxx__xxx___xxx_, newThought.Id, jumpIds, _xxxx_x__xx__x_x_x___x_x.__x____x_x__xx_xxxxx_x_x, false, linkAttachments, linkEvents, linkNotes, linkPaths, (Func<Guid, string>)null);

            if (jumpResult.__xxx_x_xx_xx__x_xx_xxx_())
            {
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("\"\u001C\u0007\u0013ñªòêúÇÙÝÕ¥é\u009C¾°\u008EÌ\u0087\u0095\"f~r>J^\u0013W.:*v\u0017\u0011\u0006\u0002YÔïáàûËÞÂ\u0098Ù©¿ô", "") + newThought.Id + ___xxx__x___x__xx_x_x("ËÌ", "¤Þ×\u008AJ¢|}ª\r:") + jumpResult.Errors));
            }

            // Receives a new list built from the caller's identifiers, and only after every copy
            // and link above has read from the original thoughts.
            _x___x__x___x_x_xx_xx_x(_xxx____xxx__xxx___xxx_, ___xxxx_xxxxx_x____xx___.ToList());

            // Passes the new thought's Id, in a one-item array, to a member of the same source.
            _xxx____xxx__xxx___xxx_.__x_x__xxxxx____x____xx._x_xx_xxx_xxxx_xx_xx__(new Guid[] { newThought.Id });

            // The new thought is added only here, so the early return above leaves Thoughts empty.
            res.Thoughts.Add(newThought);

            // Logs res.Errors when the same check used on the link results holds for res.
            if (res.__xxx_x_xx_xx__x_xx_xxx_())
            {
                ____xxxx___x__xx_x_xxxxx._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(res.Errors.ToString()));
            }

            return res;
        }
    }
}
