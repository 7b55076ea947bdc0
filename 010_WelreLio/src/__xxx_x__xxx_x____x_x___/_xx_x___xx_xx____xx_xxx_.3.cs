/*
 * Resolves and refreshes thought and link data for a client-side model and tells an observer
 * object about each change. GetConcept is the common loader: it tries a static cache first, falls
 * back to a helper loader, and registers every valid result. The OnEntityChanged overloads turn
 * attachment, searchable-entity and option inputs into one UpdateOptions path, and that path ends
 * in UpdateThought. UpdateThought and GetConcept both write the shared current-data field, so
 * whichever runs last decides what the current thought's subscribers see. ActivateThought records
 * activation partly on a background task and partly on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using ThoughtEntity = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x;
using LinkEntity = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx;
using SearchResultItem = WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_;
using ConceptWrap = WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx__x__xx___xx_x__x__xx;
using ItemsResult = WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.___x_xxx___x___xx_x_x___;
using UpdateKind = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x;
using SearchableEntityTypes = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x;
using ThoughtKinds = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x;
using LinkKindTypes = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxx___x___x____x__xxxx;
using LinkMeanings = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx;
using UpdateOptions = WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x;
using UpdateSubOption = WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x;
using LinkNotFoundException = WelreLio._x_xx__xx_____xxx___x__x.____x__x_xx__xx____x__x_;
using ThoughtNotFoundException = WelreLio._x_xx__xx_____xxx___x__x.____x_xxxx_x_x_x_xxx_xx;

namespace WelreLio.__xxx_x__xxx_x____x_x___ {

    /// <summary>
    /// common part for ClientThoughtModel
    /// </summary>
    public abstract partial class _xx_x___xx_xx____xx_xxx_ {
        /// <summary>
        /// Returns the links that run from the thought's parents into the thought, leaving out the
        /// parent given as excludedParentId.
        /// </summary>
        public ItemsResult GetParentLinks(Guid thoughtId, Guid excludedParentId) {
            ConceptWrap concept = this.GetConcept(thoughtId, false);
            // An invalid concept gives a result built from a null string list, not an exception,
            // so callers must check the result.
            if (!concept.___xxx_xxxxx___x_xxx_xxx()) return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<ItemsResult>._x__x______xxxxx_xx__x__((List<string>)null);
            // Parents P1 and P2 with excludedParentId P2 leave [P1]. An empty Guid excludes
            // nothing unless a parent really has that id.
            List<Guid> parentIds = concept.Data.__x__x____xx___xx_xx
                .Select(parent => parent.Id)
                .Where(parentId => parentId != excludedParentId)
                .ToList();
            // Parents sit on the ThoughtIdA side and the thought on ThoughtIdB. A link the other
            // way round, or from the excluded parent, is dropped even if it connects the same two
            // thoughts.
            List<Guid> linkIds = concept.Data._xx__xx_x_x_x__x____x_x_
                .Where(link => parentIds.Contains(link.ThoughtIdA) && link.ThoughtIdB == thoughtId)
                .Select(link => link.Id)
                .ToList();
            using (_xxxxxx_x___xxx_xxx_x_._x__x_xx_x__x_x__x_xxx__(null)) {
                return this.GetLinks(linkIds);
            }
        }
        /// <summary>
        /// Hands the stored source field and the id list to the helper inside a disposable scope.
        /// GetParentLinks calls this from inside its own scope, so the two scopes nest.
        /// </summary>
        public ItemsResult GetLinks(List<Guid> linkIds) {
            using (_xxxxxx_x___xxx_xxx_x_._x__x_xx_x__x_x__x_xxx__(null)) {
                return _x__xx______x____xx__x__._xxx__x_xxxxxx_x____xxxx(this._xx__x___x__x__xx____x_, linkIds);
            }
        }
        public ItemsResult GetThoughtItems(Guid thoughtId) {
            using (_xxxxxx_x___xxx_xxx_x_._x__x_xx_x__x_x__x_xxx__(null)) {
                return _x__xx______x____xx__x__._x_xxxx_x_xx_x___xxxx_xx(_xx__x___x__x__xx____x_, thoughtId);
            }
        }
        /// <summary>
        /// A thought is resolvable when it loads and is not a File. A link is resolvable when the
        /// lookup finds it. Every other update kind returns false.
        /// </summary>
        public bool IsResolvable(UpdateOptions options) {
            if (options.___x__x_x_x____x_xx___x == UpdateKind.Thought) {
                var thought = __xxx__x____x__xx_xx___x(options.__xx_xx_x______x__xxxxxx).Thought;
                return thought != null && thought.Kind != ThoughtKinds.File;
            } else
                return options.___x__x_x_x____x_xx___x == UpdateKind.Link
                    && this._x_x__xxx____x_x_xxxx_xx(options.__xx_xx_x______x__xxxxxx, true).Link != null;
        }
        public void OnEntityChanged(IAttachmentSource attachmentSource) {
            // The attachment source supplies both the id and the update kind, so its kind decides
            // which branch of the options overload runs.
            this.OnEntityChanged(new UpdateOptions(attachmentSource.Id, attachmentSource._xxxx____x_x_xxxxxxx___, UpdateSubOption._xxxxxx__x__x_____x_____));
        }
        public void OnEntityChanged(ISearchableEntity entity) {
            // Only Thought and Link entities are forwarded. Any other searchable type is silently
            // ignored.
            if (entity.SearchableEntityType == SearchableEntityTypes.Thought
                || entity.SearchableEntityType == SearchableEntityTypes.Link) {
                this.OnEntityChanged(new UpdateOptions(entity.Id, entity.SearchableEntityType, UpdateSubOption._xxxxxx__x__x_____x_____));
            }
        }
        /// <summary>
        /// Thought updates refresh that thought together with its links. Link updates refresh the
        /// thought the link points at. Options of any other kind do nothing.
        /// </summary>
        public void OnEntityChanged(UpdateOptions options) {
            if (options.___x__x_x_x____x_xx___x == UpdateKind.Thought) {
                this.UpdateThought(options.__xx_xx_x______x__xxxxxx, true);
                return;
            }
            if (options.___x__x_x_x____x_xx___x == UpdateKind.Link) {
                LinkEntity link =
                    this._x_x__xxx____x_x_xxxx_xx(options.__xx_xx_x______x__xxxxxx, true).Link;
                // A missing link throws, unlike a missing thought, which UpdateThought skips
                // quietly.
                if (link == null) throw new LinkNotFoundException(options.__xx_xx_x______x__xxxxxx);

                // Child links return here before any observer notification or refresh.
                if (link.Kind == LinkKindTypes.child) return;
                //
                // update the attachee thought, then all things that relate to it
                //
                Guid targetId;
                // The link's B thought is loaded only when one of the two flag checks below can
                // act on it.
                if (!this._x_x___xx__xx_xxx___xxx || this._xxxxx__x_____x_)
                {
                    ThoughtEntity target = this.__xxx__x____x__xx_xx___x(link.ThoughtIdB).Thought;
                    if (!_x_x___xx__xx_xxx___xxx)
                    {
                        // Runs only when the first flag is off. A forgotten target notifies the
                        // observer and then calls the flagged method with true.
                        if (target.ForgottenDateTime.HasValue)
                        {
                            _xx__x__xxxxxxxx___xx._xx__x_xxx_xx_x_xx______(options);
                            this._xxx_xxx_xxx__xx__xxxxxx(true);
                        }
                    }
                    // higher up thoughts might have changed
                    if (this._xxxxx__x_____x_ && target.ACType == 1)
                    {
                        _xx__x__xxxxxxxx___xx._xx__x_xxx_xx_x_xx______(options);
                        this.___xx_xx_x______xx___xxx(false);
                    }
                }
                // Picture links refresh their B thought and all other links refresh their A
                // thought. For example, a Picture link from X to Y refreshes Y, and any other link
                // from X to Y refreshes X.
                targetId = link.Meaning == LinkMeanings.Picture ? link.ThoughtIdB : link.ThoughtIdA;
                // When the target is the thought currently shown, the observer gets a different
                // notification and no reload happens.
                if (targetId == this._xxx__x__xxx_xx__xx_____.Id) {
                    _xx__x__xxxxxxxx___xx._x_x___x_xx__x___xx___xx(options);
                    return;
                }
                // Picture links skip this notification and go straight to the refresh.
                if (link.Meaning != LinkMeanings.Picture)
                    _xx__x__xxxxxxxx___xx._xx__x_xxx_xx_x_xx______(options);
                this.UpdateThought(targetId, true);
            }
        }

        /// <summary>
        /// Reloads a thought, wraps the observer's before and after notifications around the
        /// reload, and refreshes links and search data. With options null, default Thought options
        /// are built.
        /// </summary>
        public void UpdateThought(Guid thoughtId, bool updateLinks = true,
            UpdateOptions options = null) {
            if (this._xxxxx_xx___x_x__xx___x.__x___x__x____x_xx_xxx_x()) return;
            // Skips the reload when current data exists, the id is the current thought, and the
            // static check on that id returns true.
            if (this.__xxx_x___x__xx_xxxx_xx != null
                && this._xxx__x__xxx_xx__xx_____ != null
                && this._xxx__x__xxx_xx__xx_____.Id == thoughtId && __xxx______x_x_x__x_xxx.__xx_xxx_xxx_x___x_xxx_x(thoughtId, true))
                return;
            // decide what to do with the thought
            ConceptWrap concept = this.GetConcept(thoughtId, this._xx__x__xxxxxxxx___xx._x___x_xx_xxxxxx_xx_, false);

            // An invalid concept returns here, before the observer gets any notification, so a
            // failed load leaves the observer untouched.
            if (!concept.___xxx_xxxxx___x_xxx_xxx()) return;
            //
            // update only one item or add a new item
            // the order of refreshing is important, the top item must be refreshed first, because the lower ones loose their parents
            //
            if (this._xx__x__xxxxxxxx___xx != null) {
                if (options == null) {
                    options = new UpdateOptions(thoughtId, UpdateKind.Thought,
                        UpdateSubOption._xx_x_xx_____x__xxxx_x_x);
                }
                // The before-notifications must come before the field is replaced at 146.
                this._xx__x__xxxxxxxx___xx._xxxx__xx_x_xx_xxx_x___(options);
                this._xx__x__xxxxxxxx___xx._xx_x_xxxxxxxxx__xxxx(thoughtId);
            }
            // A change for this id is registered only when both flags are off.
            if (!this.____x_x___x__x_xx___x_xx._______x_____xxxx_x_xx_ && !this._xx_x_x_xxxx_x_xx_xx__x_._xxx_xxx_x__x__xx_x_)
                this.__x_______xxx_x_x__xxx_(thoughtId, UpdateKind.Thought);

            // The current data is replaced by the loaded concept whatever thoughtId was.
            // Refreshing a non-current thought still moves the current data to it.
            this.__xxx_x___x__xx_xxxx_xx = concept.Data;
            if (this.__xxx_x___x__xx_xxxx_xx._x_xxxxxxx_____xxx_xxxxx != null && this.__xxx_x___x__xx_xxxx_xx._x_xxxxxxx_____xxx_xxxxx.ForgottenDateTime.HasValue &&
                !_x_x___xx__xx_xxx___xxx) {
                this._xxx_xxx_xxx__xx__xxxxxx(true);
            }
            if (this.__xxx_x___x__xx_xxxx_xx._x_xxxxxxx_____xxx_xxxxx != null && this.__xxx_x___x__xx_xxxx_xx._x_xxxxxxx_____xxx_xxxxx.ACType == 1 &&
                this._xxxxx__x_____x_) {
                this.___xx_xx_x______xx___xxx(false);
            }
            // Link refresh goes by the loaded thought's own Id, and only when updateLinks is true.
            if (this.__xxx_x___x__xx_xxxx_xx._x_xxxxxxx_____xxx_xxxxx != null && updateLinks) _x__xx____xxxx_xxxx__x_._x_x____x____x__x_x___x(this.__xxx_x___x__xx_xxxx_xx._x_xxxxxxx_____xxx_xxxxx.Id);

            // The after-notifications close the pair opened at 140 and 141.
            if (this._xx__x__xxxxxxxx___xx != null) {
                this._xx__x__xxxxxxxx___xx.___xxxx_x_xxxxx_();
                this._xx__x__xxxxxxxx___xx.____x_xxxx_x_x_x_xxxxx(thoughtId);
            }

            this.___x__xxxx_xxxxxx__xx_x_(false);
            // The search event always uses the current data's Id with the Thought type.
            this._xxxxxxx_x_xxx___x_(new _____x___xx_xx__xxxx___x(this.__xxx_x___x__xx_xxxx_xx._x_xxxxxxx_____xxx_xxxxx.Id, SearchableEntityTypes.Thought));
        }

        /// <summary>
        /// Does nothing more than the final call when thoughtId equals the value returned at 167.
        /// Otherwise the task and the three calls after it all run.
        /// </summary>
        public void ActivateThought(Guid thoughtId) {
            if (this._x___x__x_xx__xxxx_x_xxx._xxx_x__x_x_xxx_x_x_x_xx() != thoughtId)
            {
                // The task stamps the current data's activation time, waits 1.5 seconds, and then
                // records the activation for thoughtId. The current data is read when the task
                // runs, not when it is started.
                Task.Run(() => {
                    try
                    {
                        ThoughtEntity current = this.__xxx_x___x__xx_xxxx_xx?._x_xxxxxxx_____xxx_xxxxx;
                        if (current != null)
                            current.ActivationDateTime = DateTime.UtcNow;
                        Thread.Sleep(1500);
                        this._xxx_xx__x_x__x_x_x___xx(DateTime.UtcNow, thoughtId);

                        // When the nested setting is on, a further call covers the thoughts
                        // directly below.
                        if (this.____x_x___x__x_xx___x_xx.___x__x___x_xxxxxx_x__x_.___xxx___x___x_xxxxx_xx)
                        {
                            // only directly below
                            this._x__xx______x____xx__x__.__x___xx_xxx_xx___x_xx(
                                __xxx______x_x_x__x_xxx._x_____xxx____x_xx_xx.___x__x_xxx__xx_x__xxxx_, thoughtId);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Exceptions in the task are logged with code 2617 and never reach the
                        // caller.
                        _xxxx___x___x___xx_.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x($"{exception}"), 2617);
                    }
                });
                // These calls run at once on the calling thread, without waiting for the task, so
                // they usually finish before the delayed stamp.
                this._x___x__x_xx__xxxx_x_xxx._xx____x_xx_______x__xx(thoughtId);
                __xxx______x_x_x__x_xxx._xxx__x_xx___xx__xxxxx._xx____x_xx_______x__xx(thoughtId);
                __xxx______x_x_x__x_xxx.______x____xxxxx_x__x__();
            }

            this._x_x_xx____xx__x__xxxxx();
        }
        /// <summary>
        /// Groups items by lowercased search name, skipping null entities and null names. For
        /// example, "Plan" and "plan" form one group of two, and both get a longer name.
        /// Non-thought entities in a group keep their name. A ThoughtNotFoundException leaves that
        /// item unchanged.
        /// </summary>
        public void DisambiguateNames(List<SearchResultItem> items) {
            foreach (var duplicates in
                from item in items where item.______xxx___x____xxxxx__ != null where item.______xxx___x____xxxxx__.NameForSearch != null group item by item.______xxx___x____xxxxx__.NameForSearch?.ToLower() into sameName where sameName.Count() > 1 select sameName) {
                foreach (var item in duplicates) {
                    if (item.______xxx___x____xxxxx__ is ThoughtEntity thought)
                        try {
                            item.___x_x__x____x_x___x_xx = this.BuildDisambiguatedName(thought);
                        } catch (ThoughtNotFoundException) {

                        }
                }
            }
        }
        /// <summary>
        /// Uses the parent list first and falls back to the second list. With neither, the plain
        /// name is returned. For example, "Plan" with parents Work and Home gives "Plan
        /// [url:Similar]|Work|Home".
        /// </summary>
        private string BuildDisambiguatedName(ThoughtEntity thought) {
            var concept = this.GetConcept(thought.Id, false);
            List<ThoughtEntity> related;
            if (concept.Data.__x__x____xx___xx_xx.Count > 0)
                related = concept.Data.__x__x____xx___xx_xx;
            else if (concept.Data._x_xx__xxx___x_xxx_xxx.Count > 0)
                related = concept.Data._x_xx__xxx___x_xxx_xxx;
            else
                return thought.__xxxxx_____x_x_x_x__x_;
            var relatedNames = string.Join("|", related.Select(relatedThought => relatedThought.__xxxxx_____x_x_x_x__x_));
            return thought.__xxxxx_____x_x_x_x__x_ + " [url:Similar]|" + relatedNames;
        }

        /// <summary>
        /// Looks up the static cache first and loads through the helper only on a miss. Prefetch
        /// happens only when the flag is set and noPrefetch is false.
        /// </summary>
        public ConceptWrap GetConcept(Guid thoughtId, bool loadFull, bool noPrefetch = false)
        {
            ConceptWrap concept = null;

            bool prefetch = this._xxxxx__x_____x_ && !noPrefetch;

            this._xx_xx_x_xxx___xx();
            this.__xxxxxx__xxx___x_x_xx();
            var cached = __xxx______x_x_x__x_xxx._xx__xx_xx____x_x___x_x(thoughtId, loadFull, this._x_x___xx__xx_xxx___xxx, false, true, prefetch);
            if (cached != null)
            {
                concept = ConceptWrap._x__x_x_xxx__xx_x__x_xx(cached);
            }
            if (concept == null)
            {
                concept = this._x__xx______x____xx__x__._xx__x_xx______x_xx_x__x(__xxx______x_x_x__x_xxx._x_____xxx____x_xx_xx.___x__x_xxx__xx_x__xxxx_, thoughtId, loadFull,
                    this._x_x___xx__xx_xxx___xxx, prefetch, true);
            }
            // Invalid concepts are returned without being registered, and the current data is left
            // alone.
            if (!concept.___xxx_xxxxx___x_xxx_xxx()) return concept;
            __xxx______x_x_x__x_xxx.__x_xxx__xxxxxxxxxx_x__(concept.Data);
            //
            // Update the current data of the observer when the current thought is updated
            // So all subscribers will get the latest (synced version)
            //
            if (this._xxx__x__xxx_xx__xx_____ != null && this._xxx__x__xxx_xx__xx_____.Id == thoughtId &&
                loadFull)
            {
                this.__xxx_x___x__xx_xxxx_xx = concept.Data;
            }
            return concept;
        }
    }
}
