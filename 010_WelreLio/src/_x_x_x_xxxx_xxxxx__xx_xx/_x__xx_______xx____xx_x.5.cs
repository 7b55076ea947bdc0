/*
 * Gathers search, filtering and attachment operations for a shared context, which this partial
 * class hands to a service object on nearly every call. Searches go through the service, are
 * wrapped as ACThought entries, and then pass a filter that loads the matching thought or link and
 * drops entries by forgotten state, type kind and a text test. Two fixed attachment locations each
 * have a matched set of get, remove and set methods. All three set methods write through one
 * helper, and two of the remove methods also make an extra call after removing. Every call depends
 * on the context and service members being set up beforehand.
 */
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using WelreLio._x__x_xx___x___xxx__xxx_;
    using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
    using WelreLio._x__x__xx_______xxxxx__x;
    using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
    using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
    using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_;
    using Ixlerio._xxxxx_____x_x_x_xx_____;
    using ACThought = WelreLio._x__x__xx_______xxxxx__x.____xx______x_x__x____;
    using ACThoughtsResult = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<System.Collections.Generic.List<WelreLio._x__x__xx_______xxxxx__x.____xx______x_x__x____>>;
    using Attachment = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___;
    using AttachmentDestination = WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_._x____xx___x__xx_x_xx_x;
    using AttachmentMode = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._xx_x_xxx___x_xxxx__x_x_;
    using AttachmentProfiles = WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx______x_x_x______x_._xxx__x_xx_xxxxxxx_x__;
    using AttachmentSourceType = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__;
    using AttachmentsResult = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__;
    using AttachmentType = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__;
    using EntityBase = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x;
    using Link = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx;
    using LinkRepository = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.___x__x__x_x_xx_xx__xxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx>;
    using SearchableEntityKind = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x___x_xx_x_xxxxx_x_xx__;
    using SearchDetailsResult = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.________xx_x_x_xxx_x__x_;
    using SearchResultEntry = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x;
    using StringResult = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.___x___xx__xx_x__xxx_x_;
    using Thought = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_;
    using ThoughtKind = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxx_x__x_xx__xxxx_x__x_;
    using ThoughtsResult = WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x_xx__x_x_______x;

    public partial class _x__xx_______xx____xx_x
    {
        /// <summary>
        /// Builds the intersection of the id sets found from every thought id in the source list.
        /// For sets {a,b,c}, {b,c,d} and {c} the result is {c}. The first set seeds the result and
        /// each later set narrows it. The loop stops as soon as the result is empty, so later
        /// thought ids are never searched. An empty source list returns an empty set.
        /// </summary>
        public HashSet<Guid> _x_x_xx__x_x_xx_x__xxxx(int ____xxx_x____xx_xxxxxxx)
        {
            IReadOnlyList<Guid> allThoughtIds = __x_x_xxx___xx___x_xxxx_.____xxxx__x__xx__xxx____;
            var fasterFoundGuids = new HashSet<Guid>();
            if (allThoughtIds.Count > 0)
            {
                int i = 0;
                foreach (Guid thoughtId in allThoughtIds)
                {
                    // A fresh set is handed to each search so results from one thought id never
                    // leak into the next.
                    var theFoundGuids = new HashSet<Guid>();
                    HashSet<Guid> iterationFoundGuids = this.____xx___________xxx__(thoughtId, true, false, false, false, ____xxx_x____xx_xxxxxxx, theFoundGuids);
                    if (i == 0)
                    {
                        fasterFoundGuids.UnionWith(iterationFoundGuids);
                    }
                    else
                    {
                        var theIntersection = new HashSet<Guid>();
                        // The intersection is copied into a new set, so the previous result object
                        // is never changed in place.
                        theIntersection.UnionWith(fasterFoundGuids.Intersect(iterationFoundGuids));
                        fasterFoundGuids = theIntersection;
                    }

                    if (fasterFoundGuids.Count == 0)
                    {
                        break;
                    }

                    i += 1;
                }
            }

            return fasterFoundGuids;
        }

        /// <summary>
        /// Widens the thoughts to the searchable interface so they can share the wrapping path used
        /// for links; the text argument is passed along unchanged.
        /// </summary>
        public List<ACThought> _x_x__xx______x_xxxx__x_(string _xx_xxxx___x_xx___xxxx, List<Thought> _xxxxxxxxx_x_xx___x__x_x)
        {
            List<ISearchableEntity> searchableEntities = new List<ISearchableEntity>();
            searchableEntities.AddRange(_xxxxxxxxx_x_xx___x__x_x);
            return ___x___xx_xx_x_xx_xx____(_xx_xxxx___x_xx___xxxx, searchableEntities);
        }

        /// <summary>
        /// Wraps each entity as an ACThought, keeping input order and count; links are first handed
        /// to the link repository.
        /// </summary>
        private List<ACThought> ___x___xx_xx_x_xx_xx____(string searchText, List<ISearchableEntity> searchableEntities)
        {
            var resultsAccumulator = new List<ACThought>();

            for (int i = 0; i < searchableEntities.Count; i++)
            {
                ISearchableEntity searchableEntity = searchableEntities[i];
                // Only entities that report the Link kind are cast to Link, so the cast relies on
                // that kind value matching the runtime type.
                if (searchableEntity.SearchableEntityType == SearchableEntityKind.Link)
                {
                    ((LinkRepository)_x_x_xx_x_xx____________.___x__x_xxx__xxx__x_xxx).___x_x__x___x__x__x____((Link)searchableEntity);
                }

                resultsAccumulator.Add(ACThought._xxx_x___xx_____x_xxx_(searchableEntity));
            }

            return resultsAccumulator;
        }

        /// <summary>
        /// Runs the service search with the shared context, the text and both flags, then filters
        /// the hits. The two log lines report elapsed milliseconds from the same stopwatch. The
        /// second time is therefore cumulative and includes the search as well as the filtering.
        /// </summary>
        public List<ACThought> _x___xxxxx_xxxxx_x_x__(string __x__x_xxxxxx__xx_x__xxx, bool __x__x_x______x___x____, bool __xx__xx_xx_xx___x_____)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            ACThoughtsResult acThoughtInfoAndStatus = this.___x_____xxx__x_x______._x__x_xxxxxx_xx_x___x_x(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, __x__x_xxxxxx__xx_x__xxx, __x__x_x______x___x____, __xx__xx_xx_xx___x_____);
            _x_xx_xxx_xx___xx_x_xx._x_xx__x_x_x_xx_x_x___x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("«âÊùÉ\u009DÉ¬Ü¯¡\u00AC\u0010åöö÷â\u0085\u0095¨Íðÿý\u008BÊ", "\u0011.DÙæH=\u008An\u0094C|K%D") + stopwatch.ElapsedMilliseconds), 1921);
            // The service result is copied into a new list before filtering.
            List<ACThought> tmpResults = new List<ACThought>(acThoughtInfoAndStatus.Item);
            List<ACThought> acThoughtsWithPParentLevel = ___x_xxxxx_xxxxx_xx_x(tmpResults, __x__x_xxxxxx__xx_x__xxx);
            _x_xx_xxx_xx___xx_x_xx._x_xx__x_x_x_xx_x_x___x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx__xxxx_x_xxx_x_x_("UoVHS_S \"'\t\u0004\t\u001D\u0015\u0015¤èúüÃÌÞÚÕ\u00AD¾ñëÿ¦Í", @"cÕìà|¹ëòùñå") + stopwatch.ElapsedMilliseconds), 1927);
            return acThoughtsWithPParentLevel;
        }

        /// <summary>
        /// Loads the entity behind each search hit and returns the hits that survive the filters,
        /// in input order. Duplicate hits are loaded once but each copy is judged separately. If
        /// the bulk thought load fails, the whole result is empty. A hit whose entity is null is
        /// logged with its id and left out. The lookup below cannot miss a key, because every
        /// distinct id is stored either as a thought or as a link.
        /// </summary>
        public List<ACThought> ___x_xxxxx_xxxxx_xx_x(List<ACThought> __xx_xx_xx____x______, string __x_x__xxx_xx_____x_xxx_)
        {
            string[] lPParents = null;
            Dictionary<Guid, ISearchableEntity> matchingThoughtsAndLinks = new Dictionary<Guid, ISearchableEntity>();
            // Ids are de-duplicated so each entity is loaded only once.
            List<Guid> searchableObjectIDs
             = __xx_xx_xx____x______.Select(acThought => acThought._x__xxx_x_xx_xx_x___)
                    .Distinct().ToList();

            ThoughtsResult theLoadGuidsResult = _xxxxxxxxxx_x__xxx_x_xx_(searchableObjectIDs, true);
            if (!theLoadGuidsResult._x_x___xxxxx__xxxx___x__())
            {
                return new List<ACThought>();
            }

            foreach (Thought thought in theLoadGuidsResult.Thoughts)
            {
                matchingThoughtsAndLinks[((EntityBase)thought).Id] = thought;
            }

            // Ids that did not load as thoughts are looked up as links; the stored value may be
            // null, and that case is handled below.
            foreach (Guid searchableObjectID in searchableObjectIDs)
            {
                if (!matchingThoughtsAndLinks.ContainsKey(searchableObjectID))
                {
                    Link link = _xxx_xxx___x_x___x__x__x(searchableObjectID).Link;
                    matchingThoughtsAndLinks[searchableObjectID] = link;
                }
            }

            List<ACThought> acThoughtsWithPParentLevel = new List<ACThought>();
            foreach (ACThought acThoughtInfo in __xx_xx_xx____x______)
            {
                // Stores the loaded entity on the entry itself, so kept entries carry their
                // thought or link to callers.
                acThoughtInfo.__xxxxxxx_x___xx__x_x__x = matchingThoughtsAndLinks[acThoughtInfo._x__xxx_x_xx_xx_x___];
                if (acThoughtInfo.__xxxxxxx_x___xx__x_x__x != null)
                {
                    ISearchableEntity matchingEntity = acThoughtInfo.__xxxxxxx_x___xx__x_x__x;
                    if (matchingEntity is Thought matchingThought)
                    {
                        // Forgotten thoughts are dropped unless the class flag allows them; the
                        // second flag drops thoughts whose ACType matches the Type kind.
                        if (!__x___xx_x_xx_x_x_x___x_ && matchingThought.ForgottenDateTime.HasValue)
                        {
                            continue;
                        }

                        if (_x____xx__x_xx____xx___ && matchingThought.ACType == ____x_x_xx_xxx_x_x_xx.___x__x_xxxx__x___x___x(ThoughtKind.Type))
                        {
                            continue;
                        }
                    }
                    else if (matchingEntity is Link matchingLink)
                    {
                        // A link is judged by both of its endpoint thoughts: if either one is
                        // forgotten or is of the Type kind, the link is dropped under the same
                        // flags.
                        Thought thoughtA = _xx_xx__x_x_x_x__x_x____(matchingLink.ThoughtIdA).Thought;
                        Thought thoughtB = _xx_xx__x_x_x_x__x_x____(matchingLink.ThoughtIdB).Thought;
                        if (!__x___xx_x_xx_x_x_x___x_ && (thoughtA.ForgottenDateTime.HasValue || thoughtB.ForgottenDateTime.HasValue))
                        {
                            continue;
                        }

                        if (_x____xx__x_xx____xx___ && (thoughtA.ACType == ____x_x_xx_xxx_x_x_xx.___x__x_xxxx__x___x___x(ThoughtKind.Type) || thoughtB.ACType == ____x_x_xx_xxx_x_x_xx.___x__x_xxxx__x___x___x(ThoughtKind.Type)))
                        {
                            continue;
                        }

                        // A link with empty text gets a composed label, built as endpoint A's
                        // text, then a fixed separator, then endpoint B's text.
                        if (string.IsNullOrEmpty(matchingLink.____x______x___xx____x__))
                        {
                            acThoughtInfo._x____x________x_x_xx__ = string.Concat(thoughtA.____x______x___xx____x__, _xx__xxxx_x_xxx_x_x_("§°µ", "\u00854'¦ü<\u0006"), thoughtB.____x______x___xx____x__);
                        }
                        else
                        {
                            acThoughtInfo._x____x________x_x_xx__ = matchingLink.____x______x___xx____x__;
                        }
                    }

                    // The entry text and the search text are both passed through the same helper
                    // before they are compared.
                    string lOriginalVerbText = _x_xxx__xx__x___x_xxxxx._x_xx_xx___xxx_xx_____x_(acThoughtInfo._x____x________x_x_xx__);
                    // The processed search text is split into the parts array, which the call
                    // replaces on each pass through the loop.
                    ______x___x_______x__.__xx_xxxx__xxxx__x_xxx_(_x_xxx__xx__x___x_xxxxx._x_xx_xx___xxx_xx_____x_(__x_x__xxx_xx_____x_xxx_), false, ref lPParents);
                    bool lFoundPParentLevel = false;
                    // An entry is kept only when none of the parts matches its processed text
                    // under the helper's test; the first match ends the scan.
                    foreach (string pParent in lPParents)
                    {
                        if (______x___x_______x__.___x__xx__x________x_xx(lOriginalVerbText, pParent))
                        {
                            lFoundPParentLevel = true;
                            break;
                        }
                    }

                    if (!lFoundPParentLevel)
                    {
                        acThoughtsWithPParentLevel.Add(acThoughtInfo);
                    }
                }
                else
                {
                    // A null entity is logged with the entry id and the entry is skipped.
                    _x_xx_xxx_xx___xx_x_xx.__x__xx__xx___xxxx_xxxx(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(string.Concat(
                        _xx__xxxx_x_xxx_x_x_(",íääëËÇ×\u0097Í\u00A0\u00AD¡¹\u0089È\u009D\u0093\u008Ep`g:", "q´5$\n\u0085I"),
                        string.Format("{0}", acThoughtInfo._x__xxx_x_xx_xx_x___),
                        _xx__xxxx_x_xxx_x_x_("d)7:\u0001\u0012\u001D\u0010\\íå±ùìÕÂ×Ò£½µ³þ\u0091\u0084\u009C\u008Fead7qW\u000C_S/#o3%\r\u0018\u0006\n®", ""))), 1998);
                }
            }

            return acThoughtsWithPParentLevel;
        }

        /// <summary>
        /// Returns the cached value when asked to and when it is non-empty. Otherwise it looks up
        /// the first attachment location.
        /// </summary>
        public string ___x_xxxxx__x___xx_xx_x_(bool ______x___xxxx_xxx_x_xx_ = false)
        {
            if (______x___xxxx_xxx_x_xx_ && !string.IsNullOrEmpty(____x_x_x_x__x_x__x___xx))
            {
                return ____x_x_x_x__x_x__x___xx;
            }

            // May return null when no attachment exists at that location or the lookup is skipped.
            return __x_x__x___x__xx_x___xxx(Attachment.__x___x_x_xx_xxx_xx____);
        }

        public void _x_xx__xx_x______xxx()
        {
            this._x____xx_x__x______x___(Attachment.__x___x_x_xx_xxx_xx____);
        }

        public void _xx___x_xxx_x__xxxx__x__(string _xx______xx___x_xxxxxxxx)
        {
            this._xx_x_xxxx__x__x_x____x_(_xx______xx___x_xxxxxxxx, Attachment.__x___x_x_xx_xxx_xx____);
        }

        /// <summary>
        /// Sends the id and line to the service. On success it passes any non-empty returned string
        /// to the same call used for attachment paths, then calls the follow-up method with true.
        /// Nothing happens when the service call fails.
        /// </summary>
        public void ___xxx__xxx_xxx__xxxx__x(Guid ___xxx______x_x_xxx__xx_, string _xxxx_xx_xx__xxx___xxx)
        {
            StringResult outputLineToBrainPathResult = ___x_____xxx__x_x______._x_xx_xx_xxxx____xx_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, ___xxx______x_x_xxx__xx_, _xxxx_xx_xx__xxx___xxx);
            if (outputLineToBrainPathResult._x_x___xxxxx__xxxx___x__())
            {
                if (!string.IsNullOrEmpty(outputLineToBrainPathResult.String))
                {
                    __x_x_xxx___xx___x_xxxx_.___xxxx_______x_xx_x_xx.___xxxx_x__xx_xx_x__xx__(outputLineToBrainPathResult.String);
                }

                this.____x__xx_xxxxx__xx_x__(true);
            }
        }

        public string _xxxxxxx_x_xxxx___x____x()
        {
            return __x_x__x___x__xx_x___xxx(Attachment.___xx_x___x_x_x_xxx_x_xx);
        }

        /// <summary>
        /// Returns the full name of the parent directory of the path the context resolves to.
        /// </summary>
        public string ____x__x_xxx_xxx___xxxxx()
        {
            return Directory.GetParent(_x_x_xx_x_xx____________.___x___x______xx_x_x.__x_x_xx_____x_x__xx__x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_))
                            .FullName;
        }

        /// <summary>
        /// Removes the second-location attachment, then makes the extra call that always follows
        /// changes to that location.
        /// </summary>
        public void __x_x_x_xx______x_xx_()
        {
            this._x____xx_x__x______x___(Attachment.___xx_x___x_x_x_xxx_x_xx);
            __x_x_xxxxxx_x__xxx_xxxx._xx__x_x________xx_xx_x();
        }

        public void _x__xxx_x_x___xxx___xxx_(string _x_x__xx_x__x___x_x___)
        {
            this._xx_x_xxxx__x__x_x____x_(_x_x__xx_x__x___x_x___, Attachment.___xx_x___x_x_x_xxx_x_xx);
            __x_x_xxxxxx_x__xxx_xxxx._xx__x_x________xx_xx_x();
        }

        /// <summary>
        /// Returns the resolved path of the first internal-file attachment at the given location.
        /// It returns null when the context flag is set, when the service query fails, or when no
        /// attachment matches.
        /// </summary>
        private string __x_x__x___x__xx_x___xxx(string attachmentLocation)
        {
            if (!_xxx___x__x___xxxxxxxx_x._xxxxx__xx_x_xxx_x__xx__)
            {
                AttachmentsResult lGetIPsToAttachmentsResult = ___x_____xxx__x_x______.__xxx_xx_xx_xx_____xxx__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, _xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, AttachmentType.InternalFile);
                if (lGetIPsToAttachmentsResult._x_x___xxxxx__xxxx___x__())
                {
                    // Only the first match is used; other attachments at the same location are
                    // ignored here.
                    Attachment lAttachment = lGetIPsToAttachmentsResult.Data.Attachments.FirstOrDefault(attachment => attachment.Location == attachmentLocation);
                    if (lAttachment == null)
                    {
                        return null;
                    }

                    return _x_x_xx_x_xx____________.___x___x______xx_x_x.___x_x_x__xxxxxx__x__xxx(lAttachment);
                }
            }

            return null;
        }

        /// <summary>
        /// Removes every internal-file attachment at the location, not just the first. For each one
        /// it deletes the entity and then passes its resolved path to the cleanup helper. A failed
        /// query removes nothing.
        /// </summary>
        private void _x____xx_x__x______x___(string attachmentLocation)
        {
            AttachmentsResult lGetIPsToAttachmentsResult = ___x_____xxx__x_x______.__xxx_xx_xx_xx_____xxx__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, _xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, AttachmentType.InternalFile);
            if (lGetIPsToAttachmentsResult._x_x___xxxxx__xxxx___x__())
            {
                foreach (Attachment lAttachment in lGetIPsToAttachmentsResult.Data.Attachments.Where(attachment => attachment.Location == attachmentLocation))
                {
                    // The path is resolved after the delete call, from the attachment object
                    // already in memory.
                    _xxxxxxxx_x__x__xxxxxxx(((EntityBase)lAttachment).Id, true);

                    string lOutputLine = _x_x_xx_x_xx____________.___x___x______xx_x_x.___x_x_x__xxxxxx__x__xxx(lAttachment);
                    _x_xxx__xx__xx_xx_xx_xx_(lOutputLine);
                }
            }
        }

        /// <summary>
        /// Sends the path to the path handler and then calls the second service with the path and a
        /// null string.
        /// </summary>
        private void _x_xxx__xx__xx_xx_xx_xx_(string filePath)
        {
            __x_x_xxx___xx___x_xxxx_.___xxxx_______x_xx_x_xx.___xxxx_x__xx_xx_x__xx__(filePath);
            __x_x_xxx_x__xx_xx__._x_xxxx_x___xxx__xx_xxx_._xxx_x__xx_xxxx_(filePath, (string)null);
        }

        /// <summary>
        /// Stores a file at one of the two fixed locations. When no attachment exists there yet, it
        /// creates one by copying the file as a new internal-file attachment. When one already
        /// exists, it streams the file to the service call for that location. Any other location
        /// throws once an attachment exists there.
        /// </summary>
        private void _xx_x_xxxx__x__x_x____x_(string filePath, string attachmentLocation)
        {
            if (string.IsNullOrEmpty(__x_x__x___x__xx_x___xxx(attachmentLocation)))
            {
                // The profile is built from a single file path and uses copy mode, so the source
                // file is left in place.
                AttachmentProfiles lAttachmentProfiles = new AttachmentProfiles(
                    new string[] { filePath },
                    _x_xx___x___xxxx___xx_x_(AttachmentSourceType.File, new string[] { filePath }),
                    __xx_x_x_x_x_xx___x__x__.__x___x_x__________xxx,
                    __x__xxxxx_xxxxxx__x_x_,
                    __xx__x___xxx___xxxxx___,
                    () => new AttachmentDestination(_x_xx______xx_x_x_xxxx_, AttachmentType.InternalFile),
                    AttachmentMode.Copy,
                    null,
                    false);

                // Both location fields of the single profile are set to the target location so
                // that later lookups by location find the new attachment; Single throws if the
                // profile list does not hold exactly one entry.
                lAttachmentProfiles.__xx__xx_x__xx___xx_xxx.Single()._xx___x__x__xx__x_xx___ = attachmentLocation;
                lAttachmentProfiles.__xx__xx_x__xx___xx_xxx.Single()._____x_x__xx____x__x__xx = attachmentLocation;
                this._xxxxx_xx_x__xxx_xx_xx_x(lAttachmentProfiles);
                return;
            }

            // The stream is disposed when the block exits, including when the exception below is
            // thrown.
            using (FileStream fileStream = File.OpenRead(filePath))
            {
                if (attachmentLocation == Attachment.__x___x_x_xx_xxx_xx____)
                {
                    ___x_____xxx__x_x______._____xxx___x_xxx___xxx_x(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, fileStream);
                    // After the first location is written, its full path is built from the context
                    // path and the location name and passed to the same helper used on removal.
                    var lFullFileName = Path.Combine(_x_x_xx_x_xx____________.___x___x______xx_x_x.__x_x_xx_____x_x__xx__x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_), attachmentLocation);
                    _x_xxx__xx__xx_xx_xx_xx_(lFullFileName);
                    return;
                }

                if (attachmentLocation == Attachment.___xx_x___x_x_x_xxx_x_xx)
                {
                    ___x_____xxx__x_x______._x_xxx_x___x_x___xxx_xxx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, fileStream);
                    return;
                }

                throw new Exception(_xx__xxxx_x_xxx_x_x_("áÕ§±\u00A0²½\u0091\u0089\u0097Úd`|rU@U", "Ù\u0080/+\u0015"));
            }
        }

        /// <summary>
        /// Never returns a failed result: a failed load is replaced by a result built from an empty
        /// entry list.
        /// </summary>
        public SearchDetailsResult _x_xx_xxxx___xxx_xxxx__x()
        {
            SearchDetailsResult loadSearchResult = ___x_____xxx__x_x______._xxxxx__x__xx_xx__x_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_);
            if (loadSearchResult._x_x___xxxxx__xxxx___x__())
            {
                return loadSearchResult;
            }

            return SearchDetailsResult._x__xxxx_xx_x__xx_xxxx(new List<SearchResultEntry>());
        }
    }
}
