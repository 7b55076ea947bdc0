/*
 * Runs thought operations against a session: a cycle check for Type and Tag thoughts that walks
 * parent links depth-first, and setters for access type, activation time, label and a file
 * attachment of one fixed type. Each setter loads its thought or thoughts first and stops with a
 * failure result when that lookup fails. The access-type and label setters wrap each change in two
 * Update calls on a session member, save the thought, raise a change event carrying the old and
 * new values, and then pass the affected ids to another session member. Exceptions raised inside
 * each try block are logged with a numeric code and turned into a failure result, unless a
 * debugger is attached, in which case they are rethrown.
 */
using System.Linq;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public partial class __xx_x_x_x_xx_____x__xx
    {
        #region FB032
        /// <summary>
        /// Tells whether a Type or Tag thought is its own ancestor. The walk starts at the thought
        /// with the thought itself as the target, so true means that following parent links leads
        /// back to it. Any other kind throws before the walk begins. A fresh visited set is made on
        /// each call, so a result never depends on an earlier call.
        /// </summary>
        private bool _x_xxxxx_xxx_x___x_(_xxxxxxxxxxxx__xx__xxx_ context, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x thought) {
            if (thought.Kind != WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Type && thought.Kind != WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Tag) {
                throw new System.Exception(string.Concat(_xxx____x___xxxx___xx_xx("", ",Æ\u0080ssÈO"), $"{thought.Kind}"));
            }
            var visited = new System.Collections.Generic.HashSet<System.Guid>();
            return __x_x____x_xx__x_x_xxxx(context, thought.Id, thought.Id, visited, thought.Kind);
        }
	    #endregion
        #region FB032
        /// <summary>
        /// Depth-first search up the parent graph from currentId, looking for targetId. The visited
        /// set is shared by the whole recursion, so a parent reached by two routes is expanded
        /// once, and a loop that does not include the target cannot recurse forever. Example: A's
        /// parent is B and B's parent is A. Starting at A, B is not the target and is unvisited, so
        /// the search recurses into B, finds A among B's parents and returns true.
        /// </summary>
        private bool __x_x____x_xx__x_x_xxxx(_xxxxxxxxxxxx__xx__xxx_ context, System.Guid targetId, System.Guid currentId, System.Collections.Generic.HashSet<System.Guid> visited, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx kind) {
            switch (kind) {
                case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Type:
                case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Tag:
                    // The node is marked before its parents are fetched, so it cannot be entered
                    // again through its own descendants.
                    visited.Add(currentId);
                    var parentsResult = ___x_x_xx_xx__xx__xxx___(context, currentId, false, true, false);
                    if (!parentsResult.___x__x____x__x_xxx_x___())
                    {
                        // A failed parent lookup is logged with code 3514 and counts as no cycle
                        // on this branch; the caller's loop still tries the remaining parents.
                        ___x_xxxx_x___x_xxxxxxx._x_x__xxx_x_xxx_____xxxx(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(string.Concat(_xxx____x___xxxx___xx_xx("", ""), $"{currentId}", _xxx____x___xxxx___xx_xx("73\u0005ETT.:&8:D\n\u001C\u001D\u00A0æýæéÎÃßß\u009F¨¢\u00A0³\u008B\u0087\u0097×\u0097u-`sG[U\u0019\u001E\u0011$:)A\u001B\u0007\u0019\u0008èï²÷ÏÓ\u008EÝÝ³º´¶ñ", "Èõ§°")), System.Array.Empty<object>()), 3514);
                        return false;
                    }
                    var parentIds = parentsResult.Item;
                    if (parentIds.Count == 0)
                    {
                        return false;
                    }
                    // The whole list is checked before any recursion, so a direct link returns at
                    // once without descending into sibling branches.
                    if (parentIds.Contains(targetId))
                    {
                        return true;
                    }
                    foreach (var parentId in parentIds)
                    {
                        // Only a true branch stops the loop. A branch that returns false leaves
                        // its nodes in visited, so later branches skip them.
                        if (!visited.Contains(parentId) && __x_x____x_xx__x_x_xxxx(context, targetId, parentId, visited, kind))
                        {
                            return true;
                        }
                    }
                    return false;
            }
            // Reached when kind is neither Type nor Tag.
            throw new System.Exception(string.Concat(_xxx____x___xxxx___xx_xx("\u001D\u0014êï²úÁÉÀÚÈã¨´ø", "'Ç3T\u009C\u0083Êmd\u0013{)©×"), $"{kind}"));
        }
		#endregion
	    
		#region FB032
        /// <summary>
        /// Sets one access type on several thoughts and skips those that already have it.
        /// </summary>
        public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_ _x___x__xx_x__xx___xx_x(__x__xxx_x__xxxx___x___x session, System.Collections.Generic.List<System.Guid> thoughtIds, int accessType) {
            // Without this session flag nothing is loaded, and the failure from the parameterless
            // factory is returned.
            if (!session._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
            {
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_>._xx__xx_xxxx__x_xx_xx_();
            }
            // The ids pass through a HashSet, so duplicates in thoughtIds load each thought once.
            var thoughtsResult = _xxx_x_x_xxxxx__x__xx___(session._xx____x__x_xx_x_xx_, new System.Collections.Generic.HashSet<System.Guid>(thoughtIds), true);
            if (!thoughtsResult.___x__x____x__x_xxx_x___())
            {
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__(thoughtsResult.Errors);
            }
            // Where is lazy, so Count, ElementAt and the foreach each run the filter again over
            // the loaded thoughts. The loop sets ACType only after an item has passed the filter,
            // so that item is still handled. Setting ACType on a thought before the loop would
            // drop it from the batch.
            var thoughtsToChange = thoughtsResult.Thoughts.Where(candidate => !candidate.ACType.Equals(accessType));
            switch (thoughtsToChange.Count())
            {
                case 0:
                    // Nothing differs, so success is returned with no session calls and no saves.
                    return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_._xx_x__x_____x_x_xxxxxxx(null);
                case 1:
                    // With one thought the message gets its name and the access type's display
                    // text; with several it gets only the display text. This is called once,
                    // before any thought changes.
                    session._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("×çôø°öÉÇî©§º±µ\u0090ª\u0091\u009Ad{|BdTN", ""), new string[]{thoughtsToChange.ElementAt(0).Name, ___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx("", "3âCi\u0099M"), accessType, false)});
                    break;
                default:
                    session._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("±\u0085\u0096\u0096/[jbNAGWZ4.!;\u001D\0\t\u0014\u000B\u000CÒôäþ", "Õ;lg\u000C\u001EcÅ2¶1êW\u0086"), new string[]{___x__xx_x___xxx_x__xxx_.GetText(_xxx____x___xxxx___xx_xx(">\u001C\u001Dï©ÏöÿÆÙÂìÆ¶¨", "Þ\u000Ck\u0015\"2+Z"), accessType, false)});
                    break;
            }
            try
            {
                foreach (var thought in thoughtsToChange)
                {
                    // For each thought, the id-based entry and the first Update call come before
                    // the value changes, and the second Update call comes after the save and the
                    // event.
                    session._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx.__xxx___x_xx_xxxx___x_xx(WelreLio._xx_xx_x___xxx_x_xx__.____x_x___x_xxx___xxx__x._xx_xxxx_x__x_xx_x._x_x_x_x__x_x_____x__x_x(thought.Id));
                    session._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________(thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);
                    // The old value is captured before the assignment so the event gets both
                    // values as strings; for example, old 1 and new 2 arrive as "1" and "2".
                    var oldAccessType = thought.ACType;
                    thought.ACType = accessType;
                    session.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x(thought, true, false);
                    __xxxx_xxx____x__x_x__xx(session, (WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.ChangedThoughtAccessType, oldAccessType.ToString(), accessType.ToString());
                    session._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_(thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);
                }
				// All requested ids are passed here, including those skipped because their access
				// type was already equal.
				session.__xx_x_x_x_x_xxx__x__x._x______x__x__xx_xxx__(thoughtIds.ToArray());
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_._xx_x__x_____x_x_xxxxxxx(null);
            }
            catch (System.Exception ex)
            {
                // An exception stops the loop, and thoughts saved in earlier passes keep the new
                // access type because nothing here reverts them. The error is logged with code
                // 3613 and is not rethrown unless a debugger is attached.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx("<~(", "\u00A0\u0008\u000C\u0092D;\u001El©ÒR«^G"), new object[] { ex }), 3613);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
            // Reached only after an exception that was not rethrown.
            return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__((System.Collections.Generic.List<string>)null);
        }
		#endregion
		
		
		#region FB032
        /// <summary>
        /// Sets the activation time on one thought and saves it. Unlike the label setter, it has no
        /// session flag check, no Update calls, no change event and no id notification, and it
        /// passes false as the second save argument.
        /// </summary>
        public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx _x_xxxx_x_x_xx_xxxxx_(__x__xxx_x__xxxx___x___x session, System.Guid thoughtId, System.DateTime activationDateTime) {
            var thoughtResult = ______x_x_xxxxx__xxxxx_(session, thoughtId);
            if (!thoughtResult.___x__x____x__x_xxx_x___())
            {
                // The lookup's own failure result is returned as it is.
                return thoughtResult;
            }
            var thought = thoughtResult.Thought;
            // The field is assigned before the try, so if the save throws and the error is not
            // rethrown, the loaded object still holds the new time.
            thought.ActivationDateTime = activationDateTime;
            try
            {
                session.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x(thought, false, false);
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx._____x_x____xx__xxxxxx_((thought));
            }
            catch (System.Exception ex)
            {
                // Logged with code 3564; the same debugger rule applies as in the other setters.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx("\u0089É|", ""), new object[] { ex }), 3564);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
            return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx>._x_xxx_x__xx____xx_xxx__((System.Collections.Generic.List<string>)null);
        }
		#endregion
	    
	    #region FB032
	    /// <summary>
	    /// Sets or clears a thought's label and records the change through the session.
	    /// </summary>
	    public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx _x___xxx___xxxxxx_xx_x_(__x__xxx_x__xxxx___x___x session, System.Guid thoughtId, string label) {
            if (!session._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
            {
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx>._xx__xx_xxxx__x_xx_xx_();
            }
            var thoughtResult = ______x_x_xxxxx__xxxxx_(session, thoughtId);
            if (!thoughtResult.___x__x____x__x_xxx_x___())
            {
                return thoughtResult;
            }
            var thought = thoughtResult.Thought;
            // Both the comparison and the stored value use what this helper returns, not the raw
            // argument.
            label = __xxx___x__xx____x_xx___._x____x_xxxxxxxx_xx_x_xx(label);
            // Only a non-null equal label returns early. If the stored label is null and the
            // normalized label is empty, this check fails, and the code goes on to store null
            // again, save the thought and raise a ChangedLabel event from null to null.
            if (thought.Label != null && thought.Label.Equals(label))
            {
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx._____x_x____xx__xxxxxx_((thought));
            }
            // This is called once, with empty arguments, before the thought is changed.
            session._xxxx__xxxxx___x__x_x(_xxx____x___xxxx___xx_xx("", ""), System.Array.Empty<string>());
            session._xxx_x_x_x_xxx_x_____xx_._____xxxx_x__xx__x___xx.__xxx___x_xx_xxxx___x_xx(WelreLio._xx_xx_x___xxx_x_xx__.____x_x___x_xxx___xxx__x._xx_xxxx_x__x_xx_x._x_x_x_x__x_x_____x__x_x(thought.Id));
            session._xxx_x_x_x_xxx_x_____xx_.__xx__x____xx_________(thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);
            var oldLabel = thought.Label;
            // Empty input clears the label to null instead of storing an empty string, so passing
            // either null or "" clears it.
            if (string.IsNullOrEmpty(label))
            {
                thought.Label = null;
            }
            else
            {
                thought.Label = label;
            }
            try
            {
                session.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x(thought, true, false);
                __xxxx_xxx____x__x_x__xx(session, (WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_.___x_x_xx_x_xxx__x_x_x_.ChangedLabel, oldLabel, thought.Label);
                session._xxx_x_x_x_xxx_x_____xx_.____xxx_____xxxx_x_xxx_(thought, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x__x_x__x_x_____x.Update);
                // Only this thought's id is passed on.
                session.__xx_x_x_x_x_xxx__x__x._x______x__x__xx_xxx__(new System.Guid[] { thoughtId });
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx._____x_x____xx__xxxxxx_((thought));
            }
            catch (System.Exception ex)
            {
                // Logged with code 3662. The new label was assigned before the try, so it stays on
                // the loaded object.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx____x___xxxx___xx_xx("M\r9", "\u0010á\u0006>"), new object[] { ex }), 3662);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
            return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_xxxx_x_xx_x_xxxxx>._x_xxx_x__xx____xx_xxx__((System.Collections.Generic.List<string>)null);
        }
	    #endregion
		
		#region FB032
		/// <summary>
		/// Manages the thought's first attachment of one fixed type, backed by a file copied into
		/// storage. An empty path removes it, the same path returns it unchanged, and any other
		/// existing file replaces it.
		/// </summary>
		public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x__x_xx_xxx_x_xx_ _xx_xxx___xxxx_xxx__xx_(__x__xxx_x__xxxx___x___x session, System.Guid thoughtId, string sourceFilePath) {
            if (!session._xx____x__x_xx_x_xx_.__x_x__xxx_____x___x_xx_)
            {
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x__x_xx_xxx_x_xx_>._xx__xx_xxxx__x_xx_xx_();
            }
            var thoughtResult = ______x_x_xxxxx__xxxxx_(session, thoughtId);
            if (!thoughtResult.___x__x____x__x_xxx_x___())
            {
                // Unlike the other setters, a failed lookup is replaced by a fixed error kind and
                // message instead of being returned as it is.
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x__x_xx_xxx_x_xx_>._x_xxx_x__xx____xx_xxx__(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x____x_____xxx___xx_x.__x__x_xxx___x_x_xx__x_x, _xxx____x___xxxx___xx_xx("FfgyyG\nEW\u001F4( )\u000B\u000C\u0006\u0012^ñäüïÆÀÛ", "eI\u00AD£\u0012\n"));
            }
            var thought = thoughtResult.Thought;
            // FirstOrDefault takes the first attachment of that type; any other attachment of the
            // same type is left alone.
            var existingAttachment = session.____x_xx_xx__x_x_xxxxxx_._xxxx_xx_xxx_x____x__(thoughtId).FirstOrDefault(attachment => attachment.Type == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x._xxxxx__xx_x___x__x_x);
            // An empty path removes the existing attachment, if there is one, and returns success
            // with a null path. This branch does not save the thought or notify any id.
            if (string.IsNullOrEmpty(sourceFilePath))
            {
                if (existingAttachment != null)
                {
                    _xxxx__xx__xxxx___xx___x(session, existingAttachment, true, true);
                }
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x__x_xx_xxx_x_xx_._x_x____x__xxx_x_xx_xx__(null);
            }
            // The file's existence is checked before anything is removed, so a missing source
            // leaves the current attachment in place.
            if (!System.IO.File.Exists(sourceFilePath))
            {
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x__x_xx_xxx_x_xx_>._x_xxx_x__xx____xx_xxx__(new string[]{_xxx____x___xxxx___xx_xx("V~r@\u000CWU$;o82\u0010K\u0017\u0001éôú»", "#Æí8Ë!")});
            }
            var fileInfo = new System.IO.FileInfo(sourceFilePath);
            var pathResolver = _xxx_xx__x_xx__x_____x_._x_xxx___xxxxx_____xxxx_(session._xx____x__x_xx_x_xx_);
            var existingPath = existingAttachment != null ? pathResolver._x_xx_xxx__xxxx__x_x_xx(existingAttachment) : null;
            if (existingPath != null)
            {
                // This is plain ordinal string equality, so a path that differs only in case or
                // separators counts as different and causes a replace.
                if (existingPath == sourceFilePath)
                {
                    return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x__x_xx_xxx_x_xx_._x_x____x__xxx_x_xx_xx__(existingPath);
                }
                // The old attachment is removed before the copy, so an exception from the copy
                // below leaves the thought without an attachment of this type.
                _xxxx__xx__xxxx___xx___x(session, existingAttachment, true, true);
            }
            var extension = System.IO.Path.GetExtension(sourceFilePath);
            // The stored name is a fixed value plus the source extension; for example, "photo.jpg"
            // yields that value followed by ".jpg". The source file name itself is not kept.
            var fileName = WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x.__x_xx__xx____x_x_xx_x__ + extension;
            // The size comes from the source file, and the time is the current UTC time.
            var attachment = new WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____(session._x_xx_x___x_xx__xx_x_x_x, thoughtId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.__xxx___xxx_x_xx_x__x__, fileName, fileName, fileInfo.Length, System.DateTime.UtcNow, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x._xxxxx__xx_x___x__x_x, 0d);
            var targetPath = pathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
            // The target directory is created first because File.Copy does not create directories.
            // Copy without overwrite throws if a file already exists at the target. These steps
            // run outside the try, so their exceptions reach the caller.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            System.IO.File.Copy(sourceFilePath, targetPath);
            // The new attachment is passed to this helper only after the file copy has succeeded.
            __xx___x_xx__x__x_x_xx__(session, attachment, true, null, false, "");
            try
            {
                // Only this branch saves the thought and passes its id on, and the success result
                // carries the new target path, not the source path.
                session.____x_xx_xx__x_x_xxxxxx_._x__x_____xx__x_xxxx_x_x(thought, true, false);
                session.__xx_x_x_x_x_xxx__x__x._x______x__x__xx_xxx__(new System.Guid[] { thoughtId });
                return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x__x_xx_xxx_x_xx_._x_x____x__xxx_x_xx_xx__(targetPath);
            }
            catch (System.Exception ex)
            {
                // The logged message includes the thought id and the exception text, with code
                // 3731. The copied file and the attachment passed on above remain in place.
                ___x_xxxx_x___x_xxxxxxx.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(string.Concat(new string[]{_xxx____x___xxxx___xx_xx("ú´¿»©Â\u0086\u0093\u0094\u008Bt\u007Fq\u007F\u0002^X^R l2.\u0015\r\u0002\u0006\tíåõ¹ÔÈ\u008EÆÙ·êµ¡±\u0087\u0080\u009D\u0098#}ptsVLD^0i68,E8\u001B\u0015ôïçâ§\u0084", ""), $"{thought.Id}", _xxx____x___xxxx___xx_xx("\u0094á", "Ùé~x\u0011\u0013 úO"), $"{ex}", _xxx____x___xxxx___xx_xx("*", "\u0014¸íI%¿")}), System.Array.Empty<object>()), 3731);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }
            }
            // Reached only after an exception that was not rethrown.
            return WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x__x_xx_xxx_x_xx_>._x_xxx_x__xx____xx_xxx__((System.Collections.Generic.List<string>)null);
        }
		#endregion
	}
}
