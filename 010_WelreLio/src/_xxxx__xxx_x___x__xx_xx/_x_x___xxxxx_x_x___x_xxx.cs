/*
 * Persists a MapViewState as JSON in a per-identifier file, rebuilds the active thought and the
 * focus from it, and offers thought and link lookups plus display-text helpers that delegate to a
 * service member with the same identifier. Loading reads and deserializes the file and passes the
 * result, or null, to the restore method. If restoring a saved state throws, restore runs again
 * with null, so the saved file is ignored and history comes from the service instead. Saving
 * copies the current focus, the active thought and the past thought IDs into the held state object
 * and writes it back to the same path.
 */
namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;

    public abstract partial class _x_x___xxxxx_x_x___x_xxx
    {
        /// <summary>
        /// Loads the persisted state for this client, such as the current focus.
        /// </summary>
        public void _x__x____x_xxxx__xxx____()
        {
            // The path comes from the same static helper and identifier that the save method uses,
            // so both methods read and write one file.
            string statePath = __xx__x__xxx__x_xx_x_.______xx___x_x______x_xx(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___);

            // Both stay null when the file is missing or cannot be read. The json text is kept
            // only so the restore failure below can log it.
            _x__x_xxxxx___xx_x_x____.MapViewState state = null;
            string json = null;
            // A missing file is not an error. The state stays null, and restore then takes past
            // thought IDs from the service.
            if (File.Exists(statePath))
            {
                try
                {
                    json = File.ReadAllText(statePath);
                    // A file holding the JSON literal null also yields a null state, which restore
                    // treats the same as having no file.
                    state = JsonConvert.DeserializeObject<_x__x_xxxxx___xx_x_x____.MapViewState>(json);
                }
                catch (Exception ex)
                {
                    // Read and parse failures are logged with the path and the exception and then
                    // swallowed, so loading goes on with a null state.
                    _x_x___xxxxx_x_x___x_xxx.__xxx___xxx_xxx_xx_____x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("\u0086²²½¯\u0092\u0084\u009B\u0095#ipmxNY\u0014L* <2~\u0001\t\0\u001FóáîúôÞÂÜÞà\u0097¢°¤³\u008F\u0083\u008BitzprW\u007FB]M\u001595/\u0007I", "") + statePath + __xx__xxx__xxxxx__xx_x_("z", "") + ex.ToString()));
                }
            }

            // The first attempt uses whatever was loaded, which may be null.
            try
            {
                this._xxxx_xx_xxx__x_xx__x__(state);
                return;
            }
            catch (Exception ex)
            {
                // The log holds the exception and the raw json, which is null when no file
                // existed.
                _x_x___xxxxx_x_x___x_xxx.__xxx___xxx_xxx_xx_____x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("", "") + ex.ToString() + __xx__xxx__xxxxx__xx_x_("Ý\u00AD\u0080\u009E\u009A\u009Bn`jrzu@VB\u0012<.\"8^K", "") + json));
                // A retry is worthwhile only if the failed attempt used saved state. Passing null
                // makes restore use service history and the default thought. The retry itself is
                // not wrapped, so its exception leaves this catch block.
                if (state != null)
                {
                    _x_x___xxxxx_x_x___x_xxx.__xxx___xxx_xxx_xx_____x.__xx_x_x_x_xx_xx____x__(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("", "")));
                    this._xxxx_xx_xxx__x_xx__x__(null);
                    return;
                }

                // With no saved state there is nothing to fall back on, so after logging, the
                // original exception is rethrown with its stack trace.
                _x_x___xxxxx_x_x___x_xxx.__xxx___xxx_xxx_xx_____x.__xx_x_x_x_xx_xx____x__(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("", "\t\u009EqBK")));
                throw;
            }
        }

        /// <summary>
        /// Saves the state for this client, these are persisted settings such as the current focus.
        /// </summary>
        public void _x_xxx_____x___xxxx__()
        {
            // Nothing is written unless the state holder and its focused item both exist. Without
            // these checks, the Id and kind reads below would dereference null.
            if (this._x_x__xxxx___x_____xxx_x == null)
            {
                return;
            }

            if (this._x_x__xxxx___x_____xxx_x._x___x___xx_x___xxxx_xx_ == null)
            {
                return;
            }

            // The path must match the one used by the load method above, or saved state would
            // never be read back.
            string statePath = __xx__x__xxx__x_xx_x_.______xx___x_x______x_xx(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___);
            // MapViewState is a reference type, since it is assigned null elsewhere. The
            // assignments below therefore change the holder's own state object before it is
            // serialized.
            _x__x_xxxxx___xx_x_x____.MapViewState state = this._x_x__xxxx___x_____xxx_x._xx__x_x__xxxx___x______;
            // The focused item's kind is stored with its Id because restore uses the kind to
            // choose between a thought lookup and a link lookup.
            state.FocusedItemId = new Guid?(this._x_x__xxxx___x_____xxx_x._x___x___xx_x___xxxx_xx_.Id);
            state.FocusedItemType = this._x_x__xxxx___x_____xxx_x._x___x___xx_x___xxxx_xx_._x_x__x_xx_xxx_x__xxx_xx;

            // Sets the current thought.
            state.ActiveThoughtId = new Guid?(this._x_x__xxxx___x_____xxx_x.____x_x_x_xxxx____x_xxx);

            // Updates the stored list of previous thoughts.
            state.PastThoughtIds = ___x_xx_xx_xx__x_x_xx__.___xx_xxxx__xx_xxx_x____();
            // Serialization and write errors are logged and swallowed. The in-memory state has
            // already been changed at that point.
            try
            {
                string json = JsonConvert.SerializeObject(state);
                // WriteAllText replaces the whole file, so no stale content is kept.
                File.WriteAllText(statePath, json);
            }
            catch (Exception ex)
            {
                _x_x___xxxxx_x_x___x_xxx.__xxx___xxx_xxx_xx_____x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("\u0017!\u0003\u0002\u001E\u0001\u0015ìä±ûþÓÊÜÏâ¾¸¾²\u0080Ì\u0080\u009Fp`q{w_E]]a\u0018#3%4\u000E\0\néôúðò×ÿÂÝÍ\u0095¹µ¯\u0087É", "\u0096\u000CEjõ\u0001Q!") + statePath + __xx__xxx__xxxxx__xx_x_("C", "üHRË\u000E\u001B\u0011¿") + ex.ToString()));
            }
        }

        /// <summary>
        /// Restores the active thought and the focus from a state, or from service data when the
        /// state is null. It throws if no candidate thought can be found.
        /// </summary>
        public void _xxxx_xx_xxx__x_xx__x__(_x__x_xxxxx___xx_x_x____.MapViewState __x_xxxx_xx_x_x_xx__x__x)
        {
            List<Guid> pastThoughtIds;
            int index;
            // This default thought ID from the identifier holder is the last resort when neither
            // history nor the stored active ID applies.
            Guid activeThoughtId = this._x_xxx_x__x_x_xxx__x____.__x_x_xx_xxxxxx_xxxx_x__;
            if (__x_xxxx_xx_x_x_xx__x__x != null)
            {
                pastThoughtIds = __x_xxxx_xx_x_x_xx__x__x.PastThoughtIds;
            }
            else
            {
                // Without saved state, the past thought IDs come from the service, keyed by the
                // identifier and a second value from the holder.
                pastThoughtIds = this._xx____x__x_____x__x__x.___xx_x_xxxx_x_x_xxx__xx(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, this._x_xxx_x__x_x_xxx__x____.____x_x__x_xx_xxx_xxxx_x);
            }
            Guid? storedActiveThoughtId;
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource focusedItem;
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ activeThought;
            // A null or empty list skips the history replay, and activeThoughtId keeps its
            // default.
            if (pastThoughtIds != null && pastThoughtIds.Count > 0)
            {
                // All past IDs are fetched in one batch, and each ID is then matched against the
                // returned list.
                WelreLio._x_xxx__xx_xxx___.ServiceResults.__x__xxx__xx_x___xx___xx pastThoughts = this._x_xx_x_______x___xx_x_(pastThoughtIds, true);
                // The walk runs from the last index down to the first. Each thought that is found
                // is passed to the static call and overwrites activeThoughtId. For [A, B, C] with
                // B not returned, the call receives C and then A, and activeThoughtId ends as A.
                index = pastThoughtIds.Count - 1;
                while (index >= 0)
                {
                    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought = pastThoughts.Thoughts.FirstOrDefault(candidate => candidate.Id == pastThoughtIds[index]);
                    if (thought != null)
                    {
                        activeThoughtId = thought.Id;
                        ___x_xx_xx_xx__x_x_xx__._xx_xxxx__xx__xxxxx___xx(thought.Id);
                    }
                    index--;
                }
            }

            // Tries to get the active thought (first one that isn't nil).
            storedActiveThoughtId = null;

            // Tries to get a link or thought that we are focusing on then:
            focusedItem = null;
            // Stored active and focus IDs are taken into account only when a state was given.
            if (__x_xxxx_xx_x_x_xx__x__x != null)
            {
                // The holder receives the whole state before any of its IDs are resolved.
                this._x_x__xxxx___x_____xxx_x._x__xxx____xx___xxxxxx(__x_xxxx_xx_x_x_xx__x__x);
                // Guid.Empty is treated the same as having no stored active thought.
                if (__x_xxxx_xx_x_x_xx__x__x.ActiveThoughtId.HasValue && __x_xxxx_xx_x_x_xx__x__x.ActiveThoughtId != Guid.Empty)
                {
                    // The stored ID is kept only if its lookup result is non-null and, as checked
                    // next, its Thought is non-null. Otherwise it is cleared so that the history
                    // or default ID wins.
                    storedActiveThoughtId = (this.____x_x_xxxxxx____xx_(__x_xxxx_xx_x_x_xx__x__x.ActiveThoughtId.Value) == null) ? null : __x_xxxx_xx_x_x_xx__x__x.ActiveThoughtId;
                    if (storedActiveThoughtId.HasValue && this.____x_x_xxxxxx____xx_(storedActiveThoughtId.Value).Thought == null)
                    {
                        storedActiveThoughtId = null;
                    }
                }
                // FocusedItemId must have a value whenever the kind is Thought or Link, because
                // .Value is read without a check. For any other kind, focusedItem stays null.
                if (__x_xxxx_xx_x_x_xx__x__x.FocusedItemType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought)
                {
                    focusedItem = this.____x_x_xxxxxx____xx_(__x_xxxx_xx_x_x_xx__x__x.FocusedItemId.Value).Thought;
                }
                else if (__x_xxxx_xx_x_x_xx__x__x.FocusedItemType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Link)
                {
                    focusedItem = this.____x_xx__x__xx____x_x_x(__x_xxxx_xx_x_x_xx__x__x.FocusedItemId.Value, true).Link;
                }
            }

            // The precedence is a valid stored active ID, then the history result, then the
            // holder's default.
            activeThoughtId = (storedActiveThoughtId ?? activeThoughtId);
            activeThought = this.____x_x_xxxxxx____xx_(activeThoughtId).Thought;
            // If the chosen ID does not resolve, the default ID is tried first and then each past
            // ID in list order. The first one that resolves wins.
            if (activeThought == null)
            {
                List<Guid> candidateIds = new List<Guid>();
                candidateIds.Add(this._x_xxx_x__x_x_xxx__x____.__x_x_xx_xxxxxx_xxxx_x__);
                if (pastThoughtIds != null && pastThoughtIds.Count > 0)
                {
                    candidateIds.AddRange(pastThoughtIds);
                }

                foreach (Guid candidateId in candidateIds)
                {
                    activeThought = this.____x_x_xxxxxx____xx_(candidateId).Thought;
                    if (activeThought != null)
                    {
                        break;
                    }
                }
            }
            if (activeThought == null)
            {
                // Reaching this point means no candidate resolved. The message includes the
                // identifier.
                throw new System.Exception(__xx__xxx__xxxxx__xx_x_("^EE\\V4g(<2\u0007J\u0010\u0016_ïãýïËÈÜ\u0097Ê\u00AD£¦½\u0089\u009CÏ\u0090\u0092w,Qh@AA\u0016", "") + this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___.ToString());
            }
            // A thought that has a ForgottenDateTime triggers this call with true before the
            // thought is activated.
            if (activeThought.ForgottenDateTime.HasValue)
            {
                this._____x__xx____x_x_x___x_(true);
            }
            // Activation uses activeThoughtId, which the candidate loop above does not change.
            this._xxxx____xxxxx_xx_xxxxx(activeThoughtId, true, null);
            // With no resolved focus, the focus falls on the active thought as a Thought.
            if (focusedItem == null)
            {
                this._x_x__xxxx___x_____xxx_x.__x_xx__x__xx__xxx_xxx__(new _x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x(activeThoughtId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought, _x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.___x_xx__x_x__x___xxx__x));
            }
            else if (focusedItem._x_x__x_xx_xxx_x__xxx_xx == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought)
            {
                // A focused thought and a focused link go to different holder methods. Each one is
                // given the item's own Id and kind.
                this._x_x__xxxx___x_____xxx_x.__x_xx__x__xx__xxx_xxx__(new _x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x(focusedItem.Id, focusedItem._x_x__x_xx_xxx_x__xxx_xx, _x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.___x_xx__x_x__x___xxx__x));
            }
            else
            {
                this._x_x__xxxx___x_____xxx_x._x____xxxx__xx__x__xxx_(new _x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x(focusedItem.Id, focusedItem._x_x__x_xx_xxx_x__xxx_xx, _x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.___x_xx__x_x__x___xxx__x));
            }

            // This runs last, after the focus has been applied by one of the branches above.
            this._x_x__xxxx___x_____xxx_x.___xxxx__x_x__x__x___();
        }

        public WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x>> __xx_x__xxx_x_x__xx_x_(Guid _xx___x_x___xxxx_x___x_x, int _xxxxx___xx__x__x__xx_xx, bool _x__xx_x___xx__xxxxx__x)
        {
            // Delegates to the service, adding the identifier in front of the Guid, the count and
            // the flag.
            return this._x_x___xx__x__xx___xxxxx._x_x_x_x_x_x_x___x__x_(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _xx___x_x___xxxx_x___x_x, _xxxxx___xx__x__x__xx_xx, _x__xx_x___xx__xxxxx__x);
        }

        public WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x>> __xx_x__xxx_x_x__xx_x_(DateTime _xxxxxx_____x_xx__xx_xx_, DateTime _xxxx_x____x_xxxxxx_x_, int _xxxxx___xx__x__x__xx_xx)
        {
            // An overload by date range that delegates the same way, with the identifier in front.
            return this._x_x___xx__x__xx___xxxxx._x_x_x_x_x_x_x___x__x_(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _xxxxxx_____x_xx__xx_xx_, _xxxx_x____x_xxxxxx_x_, _xxxxx___xx__x__x__xx_xx);
        }

        /// <summary>
        /// Gets any children on a link.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxxxx_xxxxxxx_xx_xxx_ _xxxx____x_xxxx__xxx___x(Guid __xxx__x__xx__xx___xx_x_)
        {
            try
            {
                // Both flags are false for this lookup.
                return this.___xx__xxx____xx_x_x___(__xxx__x__xx__xx___xx_x_, false, false);
            }
            catch (Exception ex)
            {
                // The exception is logged. The caller then gets an error result instead of an
                // exception.
                _x_x___xxxxx_x_x___x_xxx.__xxx___xxx_xxx_xx_____x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("¶ä¦", "°D/©\u000B{¬c"), new object[]
                {
                    ex
                }));
                // With a debugger attached, the exception is rethrown so it surfaces during
                // debugging. Without one, an error result with a null message list is returned.
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxxxx_xxxxxxx_xx_xxx_>.CreateError((List<string>)null);
            }
        }

        /// <summary>
        /// Gets thought metadata.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x _xxx_x_x_x___xxx__xx_x(Guid __x_______x_xx_x___x___x, bool __x___x___x______x___xx = true, bool _x____xxx__x_x_x___x___x = false)
        {
            // A missing source member, or a null result from the source, both yield a new instance
            // built with true, so callers never receive null.
            _x_x_x__x___xx_xxx_xxxx_ source = this.___x_x_xx__x___x_______x;
            if (source == null)
            {
                return new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x(true);
            }
            // The last argument is true only when the caller's third flag is false and the
            // instance flag is set.
            return source._x__xxxxxxxxxxxx_____x_(__x_______x_xx_x___x___x, false, _x__x_________xx__x_x__x, __x___x___x______x___xx, false, !_x____xxx__x_x_x___x___x && this.__x_xxxxxxxx_xx__xx___) ?? new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x(true);
        }

        public WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<string> _xxxx_x_x_x___x___x_x___(Guid _x__xx__xxx__xxxx___xx_, DateTime _x___x_x_x___x_x____xx_x)
        {
            // Delegates to the service with the identifier, the Guid and the DateTime.
            return this._x_x___xx__x__xx___xxxxx.___xx_xx____xxxx___(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _x__xx__xxx__xxxx___xx_, _x___x_x_x___x_x____xx_x);
        }

        public WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<DateTime?> ___x_x_xxxx___xxxxxx__x(Guid _xxxxx_x_x________x_xx__)
        {
            // Delegates to the service with the identifier and returns its nullable DateTime
            // result.
            return this._x_x___xx__x__xx___xxxxx._xx_x___xxx_xxxx__xx_x_x(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _xxxxx_x_x________x_xx__);
        }

        public WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x_xx_x_x__x_xxxx_x_x ____x_x_xxxxxx____xx_(Guid __x__xx_x__x_xxxx___x_x_)
        {
            // This thought lookup is the one most methods here use. Callers read .Thought from its
            // result.
            return this._x_x___xx__x__xx___xxxxx.__xx_xxx__xxx____xx___x(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, __x__xx_x__x_xxxx___x_x_);
        }

        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource _x________xx__xx___x_x__(_x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x _x_x___xx___xxx___x_x__)
        {
            // Only the Thought and Link kinds are supported. Any other kind throws with the kind
            // name in the message.
            if (_x_x___xx___xxx___x_x__.___________________xxx_ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought)
            {
                return this._x_x___xx__x__xx___xxxxx.__xx_xxx__xxx____xx___x(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _x_x___xx___xxx___x_x__._____xx__xxx_xxx_____xx_).Thought;
            }
            if (_x_x___xx___xxx___x_x__.___________________xxx_ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Link)
            {
                return this._x_x___xx__x__xx___xxxxx._x___xxx__x_xx_xx____(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _x_x___xx___xxx___x_x__._____xx__xxx_xxx_____xx_).Link;
            }
            throw new System.Exception(__xx__xxx__xxxxx__xx_x_("3\u0005ôîñíÅÃ\u008EÁÔ¬¿¶°«Æ\u0082\u0086Ûoc\u007Fs?DX@\u001B%&$w", "á\u008CÓ4è\u0096H±ä") + _x_x___xx___xxx___x_x__.___________________xxx_.ToString());
        }

        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource _x________xx__xx___x_x__(Guid _x__xx___x_x_xxx_x___xx_)
        {
            // The thought lookup is tried first, then the link lookup. The method returns null
            // when neither yields an item. Both lookup results are dereferenced without a null
            // check.
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource source = this._x_x___xx__x__xx___xxxxx.__xx_xxx__xxx____xx___x(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _x__xx___x_x_xxx_x___xx_).Thought;
            if (source != null)
            {
                return source;
            }
            source = this._x_x___xx__x__xx___xxxxx._x___xxx__x_xx_xx____(this._x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _x__xx___x_x_xxx_x___xx_).Link;
            return source;
        }

        /// <summary>
        /// Builds text for a thought or link by kind. Any other kind returns the empty string.
        /// </summary>
        public string _____x___xxxxx_____x_xx(Guid _xxxx__xx_x_x__x_xx__xx, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ __xx_xx___x__xxxxx_x___x)
        {
            string text = "";
            if (__xx_xx___x__xxxxx_x___x == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought)
            {
                // The thought branch returns the property as is and does not turn null into the
                // empty string, unlike the link branch.
                text = this.____x_x_xxxxxx____xx_(_xxxx__xx_x_x__x_xx__xx).Thought._xxx___x_x___x__x_xxxx_x;
            }
            else if (__xx_xx___x__xxxxx_x___x == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Link)
            {
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x link = this.____x_xx__x__xx____x_x_x(_xxxx__xx_x_x__x_xx__xx, true).Link;
                // A link without its own text is named by formatting its two endpoint names. An
                // endpoint that does not resolve shows its Guid string instead.
                if (string.IsNullOrEmpty(link._xxx___x_x___x__x_xxxx_x))
                {
                    // The lookup runs twice per endpoint, once for the null check and once to read
                    // the name.
                    string nameA = (this.____x_x_xxxxxx____xx_(link.ThoughtIdA) == null) ? link.ThoughtIdA.ToString() : this.____x_x_xxxxxx____xx_(link.ThoughtIdA).Thought._xxx___x_x___x__x_xxxx_x;
                    string nameB = (this.____x_x_xxxxxx____xx_(link.ThoughtIdB) == null) ? link.ThoughtIdB.ToString() : this.____x_x_xxxxxx____xx_(link.ThoughtIdB).Thought._xxx___x_x___x__x_xxxx_x;
                    text = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("¾jbg\u007FO\\y_X3e\u001E0\u000E\u000C \u001A\u0008æÎôþþÓÁÀï«½¼²", ""), new string[]
                    {
                        nameA,
                        nameB
                    });
                }
                else
                {
                    text = link._xxx___x_x___x__x_xxxx_x;
                }
                // Null text from the link branch becomes the empty string.
                text = (text ?? "");
            }
            return text;
        }

        /// <summary>
        /// Matches the method above, except that a thought yields its Label rather than the other
        /// text property.
        /// </summary>
        public string _______xx_x_xxx__xx_____(Guid __xx_xx_xxx_xx_x_x_x__xx, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ ___xx_x__xx_xxxx__xxx__x)
        {
            string text = "";
            if (___xx_x__xx_xxxx__xxx__x == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought)
            {
                text = this.____x_x_xxxxxx____xx_(__xx_xx_xxx_xx_x_x_x__xx).Thought.Label;
            }
            else if (___xx_x__xx_xxxx__xxx__x == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Link)
            {
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x link = this.____x_xx__x__xx____x_x_x(__xx_xx_xxx_xx_x_x_x__xx, true).Link;
                if (string.IsNullOrEmpty(link._xxx___x_x___x__x_xxxx_x))
                {
                    string nameA = (this.____x_x_xxxxxx____xx_(link.ThoughtIdA) == null) ? link.ThoughtIdA.ToString() : this.____x_x_xxxxxx____xx_(link.ThoughtIdA).Thought._xxx___x_x___x__x_xxxx_x;
                    string nameB = (this.____x_x_xxxxxx____xx_(link.ThoughtIdB) == null) ? link.ThoughtIdB.ToString() : this.____x_x_xxxxxx____xx_(link.ThoughtIdB).Thought._xxx___x_x___x__x_xxxx_x;
                    // Endpoint names fall back to Guid strings here too when a lookup returns
                    // null.
                    text = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("Ch`ayM^gQZ1c\u00182\u000C\u0002>\u0018\nàÈöüÀÝÃÂé\u00AD¿¾¼", "´¾t\u0018s"), new string[]
                    {
                        nameA,
                        nameB
                    });
                }
                else
                {
                    text = link._xxx___x_x___x__x_xxxx_x;
                }
                text = (text ?? "");
            }
            return text;
        }

        /// <summary>
        /// Always formats the text from the two endpoint names and ignores any text stored on the
        /// link itself.
        /// </summary>
        public string ___xxx_x_x___x_xxx__x(Guid _xxx_x_x__xx_xxx__x___x_)
        {
            // The link lookup result and its Link are dereferenced without a check, so the Guid
            // must identify an existing link.
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x link = this.____x_xx__x__xx____x_x_x(_xxx_x_x__xx_xxx__x___x_, true).Link;
            string nameA = (this.____x_x_xxxxxx____xx_(link.ThoughtIdA) == null) ? link.ThoughtIdA.ToString() : this.____x_x_xxxxxx____xx_(link.ThoughtIdA).Thought._xxx___x_x___x__x_xxxx_x;
            string nameB = (this.____x_x_xxxxxx____xx_(link.ThoughtIdB) == null) ? link.ThoughtIdB.ToString() : this.____x_x_xxxxxx____xx_(link.ThoughtIdB).Thought._xxx___x_x___x__x_xxxx_x;
            return WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(__xx__xxx__xxxxx__xx_x_("", "\u008FPðqæ\u0015ÔM"), new string[]
            {
                nameA,
                nameB
            });
        }

        /// <summary>
        /// Escapes the raw thought into plain text that can be displayed.
        /// </summary>
        private static string ______x____xxx__xx__xxx(string ____x_xxx_xx__xx__xxx_)
        {
            // Passes a static member of this class, the raw input and two literal arguments to the
            // static helper, and returns its result unchanged.
            return WelreLio._x_x_xxx__xx__x_xxx_x___._xxxx_xxx_x_x_x_xx___xx_._xx__xxxxxxx_x_xxxxxxxx_(_x_x___xxxxx_x_x___x_xxx._x__x__x____x____xx__, ____x_xxx_xx__xx__xxx_, __xx__xxx__xxxxx__xx_x_("\u0085ÄÓËÏý", "ÓUï\u008A+\u0005a¿è"), __xx__xxx__xxxxx__xx_x_("\u0089", "\u008B|-t+ÑQ"));
        }
    }
}
