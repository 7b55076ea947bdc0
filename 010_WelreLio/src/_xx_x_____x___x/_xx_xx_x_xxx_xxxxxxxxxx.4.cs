/*
 * Clears file and icon attachments from disk before passing thought ids to a store call, removes
 * links that point at a thought, and moves between thoughts from navigation entries. Activation
 * loads a thought's data, updates selection and history, refreshes a background path and records
 * the activation on a background task. Most store calls run inside a using scope from
 * __x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null). The loaded data (____x__xx__x_xxxxxx_x),
 * the last applied path (______xxx_xx____x_xx__) and the show-forgotten and hide-private flags are
 * shared: both activation and entry navigation can switch those display modes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xx_xx_x_xxx_xxxxxxxxxx
    {
        /// <summary>
        /// Forwards an encoded text and its key to EncodedStringTable.Decode and returns the
        /// result.
        /// </summary>
        private static string ___xxx_xxx____xxxxx____(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Handles attachment files for every id first, then passes all ids together in one store
        /// call. Any failure returns at once with a null message list, so files already handled for
        /// earlier ids stay as they were changed.
        /// </summary>
        public _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ______xxx__xxxx____xxx_(List<Guid> thoughtIds)
        {
            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
				foreach (Guid current in thoughtIds)
				{
					 // A load failure for any single id stops the whole method before the final
					 // store call.
					 _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ brainObjectProper = _x_x___xxxx_xxxx_xx___.__x____xxxx_xx___xx_x(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, current, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought);
					if (brainObjectProper._x_xx_x______xxxxx__x___())
					{
						return ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
					}
					// Image and Thumbnail attachments pass this filter, but only File and Icon
					// entries reach the file step below.
					IEnumerable<___x_____xxx__x_x_______> source = from candidate in brainObjectProper.Data.Attachments
					where candidate.Type == _xxxx_x_x__xxx___xx___.File || candidate.Type == _xxxx_x_x__xxx___xx___.Image || candidate.Type == _xxxx_x_x__xxx___xx___.Icon || candidate.Type == _xxxx_x_x__xxx___xx___.Thumbnail
					select candidate;
					// ToList evaluates the filtered query once, so the loop runs over a fixed
					// snapshot of the attachments.
					foreach (___x_____xxx__x_x_______ attachment in source.ToList<___x_____xxx__x_x_______>())
					{
						if (attachment.Type == _xxxx_x_x__xxx___xx___.File || attachment.Type == _xxxx_x_x__xxx___xx___.Icon)
						{
							string filePath = __x____x__xxx__xx_x__x_.___x_____xxx__xxxxxxx__._xx_x_xxxx_xx____x______(attachment);
							// A missing file is skipped without error, so an attachment whose file
							// is already gone does not block the store call.
							if (File.Exists(filePath))
							{
								FileInfo fileInfo = new FileInfo(filePath);
								// The read-only attribute is cleared first, so the following call
								// sees a writable file.
								fileInfo.IsReadOnly = false;
								// Any result other than Success aborts the method, so the
								// remaining ids and the store call at the end are never reached.
								if (_xx_x___xx_x_xxxxxxx_xxx(filePath, false, true) != __x_x_x_x_x_xxxx__x_x.Success)
								{
									return ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
								}
							}
						}
					}
				}
				return _x_x___xxxx_xxxx_xx___._x_xxxxxx_x_x_xx_xxx_x__(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x, thoughtIds);
			}
        }
        /// <summary>
        /// Wraps the single id in a one-element list and makes the same store call as
        /// __xx_x__x_x_x_xx_x_xx_x.
        /// </summary>
        public _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___xxxx_x_x__xxx__xxx_xx(Guid thoughtId)
        {
            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
                return _x_x___xxxx_xxxx_xx___._x__x___xx____x_x__xxx__(___x__x_xxxx__x__xxx__x_, new List<Guid>
                {
                    thoughtId
                });
            }
        }
        /// <summary>
        /// Selects links that run from another related thought into thoughtId and passes their ids
        /// on. Example: related thoughts {A, B, X} with X excluded, and links A→T, X→T, B→C: only
        /// the A→T link id is collected.
        /// </summary>
        public _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___xxxx__xx_x_x_xx__x___(Guid thoughtId, Guid excludedThoughtId)
        {
            // The load runs outside the using scope; only the final call at the end is wrapped.
            _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___x__xxxx_x_x_x_x___x_x brainObjectProper = this.____x_xx_xx__xx_x_xx___(thoughtId, false, false);
            // When the load fails, no links are looked at and a failure result with a null list is
            // returned.
            if (!brainObjectProper.IsSuccess())
            {
                return ServiceResult<_____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
            }
            // Each related entry is read through the _x_x___xxxx__xxx__xx__x cast to get its Id,
            // and the excluded id is dropped.
            List<Guid> otherIds = (from thought in brainObjectProper.Data._xx_xxx__x_x_x__xxx____
            select ((_x_x___xxxx__xxx__xx__x)thought).Id into id
            where id != excludedThoughtId
            select id).ToList<Guid>();
            // Only links whose ThoughtIdB is thoughtId are matched, so links leaving thoughtId are
            // kept.
            List<Guid> linkIds = (from link in brainObjectProper.Data.______xxxxx__xx__xxxxx_x
                where otherIds.Contains(link.ThoughtIdA) && link.ThoughtIdB == thoughtId
                select ((_x_x___xxxx__xxx__xx__x)link).Id).ToList<Guid>();
            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
                return __xx_x__x_x_x_xx_x_xx_x(linkIds);
            }
        }
        /// <summary>
        /// Despite its parameter name, this also receives link ids from the method above and passes
        /// them unchanged to the store call.
        /// </summary>
        public _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx __xx_x__x_x_x_xx_x_xx_x(List<Guid> thoughtIds)
        {
            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
                return _x_x___xxxx_xxxx_xx___._x__x___xx____x_x__xxx__(___x__x_xxxx__x__xxx__x_, thoughtIds);
            }
        }
        public _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx ___x_xx_x______xx____x__(Guid pageId)
        {
            using (__x_x__xx_xx_xx___xxx_.__x__xxx___x__xx_x__x_x_(null))
            {
                return _x_x___xxxx_xxxx_xx___._xx_x_x_xx_x_xx_xx_x_x__(___x__x_xxxx__x__xxx__x_, pageId);
            }
        }
        /// <summary>
        /// Returns the path for the given id as computed by ___x_____xxx__xxxxxxx__.
        /// </summary>
        public string __x_xx_xxxxx___x___xx_x_(Guid id)
        {
            return __x____x__xxx__xx_x__x_.___x_____xxx__xxxxxxx__.__xx___x__xx__x__x___x_(id);
        }
        /// <summary>
        /// A Thought entry counts only if the thought is found and its Kind is not Content. An
        /// ExtraBelleRenAction entry counts only if its link is found. Every other entry type
        /// returns false.
        /// </summary>
        public bool _xxx_xxx_x__x_xxx_xxxx__(__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx entry)
        {
            if (entry._xx_xx__x___xx_x__xx____ == ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought)
            {
                _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ attachmentThought = this.FindThought(entry.__xxxx_______x_xx_xxx__).Thought;
				return attachmentThought != null && attachmentThought.Kind != _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Content;
			}
			return entry._xx_xx__x___xx_x__xx____ == ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.ExtraBelleRenAction && this._x_x_x_xx_xx_xx_xx__(entry.__xxxx_______x_xx_xxx__).Link != null;
        }
        /// <summary>
        /// Builds an entry from the source's id and type with the ___xx__xxxx__x_xxx_x__xx kind and
        /// hands it to the entry overload.
        /// </summary>
        public void _xxx___________x___xxxx_(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.IAttachmentSource source)
        {
            __x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx entry = new __x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(source.Id, source.___x___xxx___xx_xx_x_x_, __x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.___xx__xxxx__x_xxx_x__xx);
            this._xxx___________x___xxxx_(entry);
        }
        public void _xxx___________x___xxxx_(_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ISearchableEntity entity)
        {
            // Entities of types other than Link or Thought are ignored without any action.
            if (entity.SearchableEntityType == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Link || entity.SearchableEntityType == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought)
            {
                __x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx sentence = new __x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(entity.Id, entity.SearchableEntityType, __x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.___xx__xxxx__x_xxx_x__xx);
                this._xxx___________x___xxxx_(sentence);
            }
        }
        /// <summary>
        /// Entry types other than Thought and ExtraBelleRenAction fall through and do nothing.
        /// </summary>
        public void _xxx___________x___xxxx_(__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx entry)
        {
			if (entry._xx_xx__x___xx_x__xx____ == ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought)
			{
				// No history entry is passed, so ActivateThought creates a fresh one for this id.
				this.ActivateThought(entry.__xxxx_______x_xx_xxx__, true, null);
				return;
			}
			if (entry._xx_xx__x___xx_x__xx____ == ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.ExtraBelleRenAction)
			{
				_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink link = this._x_x_x_xx_xx_xx_xx__(entry.__xxxx_______x_xx_xxx__).Link;
				if (link == null)
				{
					// An ExtraBelleRenAction entry whose link cannot be found is treated as an
					// error, not skipped.
					throw new _x_xxxx__xxxx_xx____xxxx(entry.__xxxx_______x_xx_xxx__);
				}
				// Child links are ignored: nothing is selected and nothing is activated.
				if (link.Kind == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._____xx__xxx__xxxx__xxxx.Child)
				{
					return;
				}
				Guid thoughtIdA;
				// The target thought is looked up only when one of the two display restrictions is
				// active. Each restriction is lifted before navigating when the target would
				// otherwise be hidden by it.
				if (!__xx__xxx______x_xx_____ || this.___xxx__xx__x_xxxxxx_x_x)
				{
					_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought = this.FindThought(link.ThoughtIdB).Thought;
					if (!__xx__xxx______x_xx_____ && thought.ForgottenDateTime != null)
					{
						Selection._x_x_x__xxx_xx_xx_x_xx__(entry);
						this.SetShowForgotten(true);
					}
					if (this.___xxx__xx__x_xxxxxx_x_x && thought.ACType == 1)
					{
						Selection._x_x_x__xxx_xx_xx_x_xx__(entry);
						this.SetHidePrivate(false);
					}
				}
				// Arrow links lead to ThoughtIdB and all other meanings lead to ThoughtIdA.
				// Example: for an Arrow link A→B the target is B, and for any other meaning it is
				// A.
				if (link.Meaning == _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___.Arrow)
				{
					thoughtIdA = link.ThoughtIdB;
				}
				else
				{
					thoughtIdA = link.ThoughtIdA;
				}
				Guid id = thoughtIdA;
				// When the target is already the current thought, the entry goes to
				// Selection._x_____xx_____xxx_xxx_x_ and no activation happens.
				if (id == ((_x_x___xxxx__xxx__xx__x)_xxxx_xx____x_xxx_xx).Id)
				{
					Selection._x_____xx_____xxx_xxx_x_(entry);
					return;
				}
				// For non-Arrow links the entry is passed to Selection._x_x_x__xxx_xx_xx_x_xx__
				// before activation, possibly a second time after the visibility steps above.
				if (link.Meaning != _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___.Arrow)
				{
					Selection._x_x_x__xxx_xx_xx_x_xx__(entry);
				}
				this.ActivateThought(id, true, null);
			}
		}
        /// <summary>
        /// Loads thoughtId and makes it current. The steps run in this order: selection and
        /// history, an optional call for non-flagged states, the stored data, display-mode changes,
        /// history tracking, selection refresh, background refresh and a final notification.
        /// </summary>
        public void ActivateThought(Guid thoughtId, bool updateHistory = true, __x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx historyEntry = null)
        {
            // Returns early only when data is loaded, the current thought already has this id, and
            // the store check for that id returns true.
            if (this.____x__xx__x_xxxxxx_x != null && _xxxx_xx____x_xxx_xx != null && ((_x_x___xxxx__xxx__xx__x)_xxxx_xx____x_xxx_xx).Id == thoughtId && __x____x__xxx__xx_x__x_._x_xxx__x_xx_xx_xxxxxx__(thoughtId, true))
            {
                return;
            }
            _____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___x__xxxx_x_x_x_x___x_x result = this.____x_xx_xx__xx_x_xx___(thoughtId, Selection.__x_xx_x_xx____x__x_xxx_, false);
            // On a failed load the method returns without touching selection, history or the
            // stored data.
            if (!result.IsSuccess())
            {
                return;
            }
            if (Selection != null)
            {
                if (historyEntry == null)
                {
                    // A missing history entry is replaced by a Thought entry of the
                    // _x__x_x_x__x__xxx____xx kind.
                    historyEntry = new __x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(thoughtId, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought, __x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_._x__x_x_x__x__xxx____xx);
                }
                Selection.__x__x_xx_____x_xxxxx_x_(historyEntry);
                Selection._xxx_xx_x____x_xxx__x__(thoughtId);
            }
            if (!_xx_x_xx___xx____xxxxx._xx_x________x___x && !_x__x_xx_xx_x_xxx_x_x_x_.__x__xx_xxx___xx_x_xxxx)
            {
                this.___xx_x____xx__x_x__(thoughtId, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought);
            }
            // Data is stored only after selection and history were updated, so code run by those
            // calls still sees the previous thought's data.
            this.____x__xx__x_xxxxxx_x = result.Data;
            _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ legacyThought = this.____x__xx__x_xxxxxx_x.__xxx_xxx__x__xxxxx_xxx_;
            // A null thought skips these display mode checks.
            if (legacyThought != null && legacyThought.ForgottenDateTime != null && !__xx__xxx______x_xx_____)
            {
                this.SetShowForgotten(true);
            }
            if (legacyThought != null && legacyThought.ACType == 1 && this.___xxx__xx__x_xxxxxx_x_x)
            {
                this.SetHidePrivate(false);
            }
            // With updateHistory false, the id is not given to __xxx__x____xx__x_ but selection
            // and background still update.
            if (legacyThought != null && updateHistory)
            {
                this.__xxx__x____xx__x_._____xx_x_x_x___x_x_(((_x_x___xxxx__xxx__xx__x)legacyThought).Id);
            }
            if (Selection != null)
            {
                Selection._xx_xx__xx_x___xxx___xx_();
                Selection.___xxxxx_x_x_x_x_x_xxxx(thoughtId);
            }
            // The background refresh is not forced, so it does nothing when the resolved path
            // equals the one already applied.
            this.___xx__xx____x__x_x_x__(false);
            this._xxxxx__x____xxxxx_xx_(new _x__xxx_xxx_x____x_x_(((_x_x___xxxx__xxx__xx__x)this.____x__xx__x_xxxxxx_x.__xxx_xxx__x__xxxxx_xxx_).Id, _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Thought));
        }
        /// <summary>
        /// Resolves the current thought's relative path against the directory of the path for
        /// ____xxx______x_xx______x. It applies the new path if that file exists and differs from
        /// the stored one, or if force is set. When there is no relative path, it clears the stored
        /// one instead.
        /// </summary>
        private void ___xx__xx____x__x_x_x__(bool force)
        {
            string previousPath = null;
            string text = this._xxxx_xx____x_xxx_xx.___xx_x_____xx___x_x__x_;
            if (!string.IsNullOrEmpty(text))
            {
                text = Path.Combine(Path.GetDirectoryName(__x____x__xxx__xx_x__x_.___x_____xxx__xxxxxxx__.__xx___x__xx__x__x___x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x)), text);
                // A relative path whose file does not exist leaves the stored path and selection
                // unchanged.
                if (File.Exists(text) && (text != this.______xxx_xx____x_xx__ || force))
                {
                    // With nothing stored yet, the previous path comes from
                    // ___xx___x____x__x______x(false). Example: stored "" and an existing new
                    // file, so the fallback value becomes previousPath.
                    previousPath = ((!string.IsNullOrEmpty(this.______xxx_xx____x_xx__)) ? this.______xxx_xx____x_xx__ : this.___xx___x____x__x______x(false));
                    this.______xxx_xx____x_xx__ = text;
                    Selection._xx__x_xx_x_x__xx_x__x(false);
                }
            }
            else if (!string.IsNullOrEmpty(this.______xxx_xx____x_xx__))
            {
                previousPath = this.______xxx_xx____x_xx__;
                // The stored path is reset to an empty string, so the IsNullOrEmpty checks treat
                // it as unset on the next refresh.
                this.______xxx_xx____x_xx__ = "";
                Selection._xx__x_xx_x_x__xx_x__x(false);
            }
            // Selection is told about the old path only when something actually changed above.
            if (previousPath != null)
            {
                Selection._xx__x_x__xx__x__xxxxx(previousPath);
            }
        }
        /// <summary>
        /// Records an activation only when thoughtId differs from the id returned by
        /// _xx_xxxxxxx_x__xx___x, or when that returns null. The final call at the end runs in
        /// every case.
        /// </summary>
        public void _x_xxx__x_xx___x_x__x__x(Guid thoughtId)
        {
            Guid? currentId = _xx_xxxxxxx_x__xx___x._xxx__x_x__x_xx__xx_x_();
            Guid value = thoughtId;
            if ((currentId == null) || (currentId != null && currentId.GetValueOrDefault() != value))
            {
                // The task is not awaited, so the synchronous calls after it may run before its
                // body.
                Task.Run(delegate
                {
                    try
                    {
                        // The task reads the loaded data when it runs, which may already belong to
                        // a thought other than thoughtId.
                        _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ legacyThought = ((this.____x__xx__x_xxxxxx_x != null) ? this.____x__xx__x_xxxxxx_x.__xxx_xxx__x__xxxxx_xxx_ : null);
                        if (legacyThought != null)
                        {
                            // ActivationDateTime is set before the delay, while the time passed
                            // below is taken 1500 ms later.
                            legacyThought.ActivationDateTime = new DateTime?(DateTime.UtcNow);
                        }
                        Thread.Sleep(1500);
                        this._xxxx_x_x__xxx__xx___x(DateTime.UtcNow, thoughtId);
                        // The extra store call for thoughtId is made only when this flag is set.
                        if (_xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_._xx___x______xxx_x_xx__x)
                        {
                            _x_x___xxxx_xxxx_xx___._x___xx_x___xx_x_x____x(__x____x__xxx__xx_x__x_.___xxxx_x__xx__x_xx__xx.____xxx______x_xx______x, thoughtId);
                        }
                    }
                    catch (Exception ex)
                    {
                        _____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger logger = __x__x_______x_x_xx_x___;
                        // The decoded prefix is concatenated with the exception text, which is
                        // null-safe via ex?.
                        string message = ___xxx_xxx____xxxxx____("ÌèôûÕØÚÕ¯è¦¸ý°\u0083\u009D\u008Cf`{PrG^A\\$}n", "5Gªb");
                        string details = ex?.ToString();
                        logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(message + details, Array.Empty<object>()), 3454);
                    }
                });
                // These calls record thoughtId right away, so a repeat call with the same id skips
                // the task.
                _xx_xxxxxxx_x__xx___x.__x_x_xx__x_x_xxx_xx_x__(thoughtId);
                __x____x__xxx__xx_x__x_.___xx__xx_x_xxxx_x__xx__.__x_x_xx__x_x_xxx_xx_x__(thoughtId);
                __x____x__xxx__xx_x__x_.___x_xx_xx_xxxx_xxx__xx_();
            }
            this.____xxxxxxx_x___xx_xxx_();
        }
        /// <summary>
        /// Groups items by lowercased NameForSearch and keeps only groups with more than one
        /// member. Example: "Plan", "plan" and "Other" give one group of two.
        /// </summary>
        private void _xxxx_xx___xx____xx_x__(List<_____x__x__x__xxx_______.__xxx_xxxxx__xx___x_xxx> items)
        {
            foreach (IGrouping<string, _____x__x__x__xxx_______.__xxx_xxxxx__xx___x_xxx> grouping in from item in items
            group item by item._x__x_______xx_xx__xx_x_.NameForSearch.ToLower() into nameGroup
            where nameGroup.Count<_____x__x__x__xxx_______.__xxx_xxxxx__xx___x_xxx>() > 1
            select nameGroup)
            {
                foreach (_____x__x__x__xxx_______.__xxx_xxxxx__xx___x_xxx duplicate in grouping)
                {
                    // Only members whose underlying object is the thought type get a value set.
                    // Other members of a duplicate group keep theirs.
                    if (duplicate._x__x_______xx_xx__xx_x_ is _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)
                    {
                        duplicate.____xxx_xx___x__xx__x_x = this._x_x_____x_x_xx_x__xxx_(duplicate._x__x_______xx_xx__xx_x_ as _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__);
                    }
                }
            }
        }
    }
}
