/*
 * Handles edits to thoughts and checks whether a Type or Tag thought can reach itself through its
 * parents. The edit methods share a pattern: load the thought through a helper and pass back or
 * map any failure, then change the field. Most then bracket the change with begin and end calls
 * that take an Update value, save through session storage, record old and new values as history,
 * and notify listeners with the affected ids. Three of the four public methods return early when a
 * session flag is false. On an exception, each try block logs it, rethrows when a debugger is
 * attached, and otherwise returns an error result with a null list.
 */
using System;
using System.Linq;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___ {
    public partial class ___xx_x_x_x_x_xxxxxx__x_ {
        /// <summary>
        /// Returns true when following parent links from the thought leads back to its own Id,
        /// meaning the thought is its own ancestor. Only Type and Tag kinds are accepted; any other
        /// kind throws before any lookup. For example, if A's parent is B and B's parent is A, the
        /// walk from A finds A among B's parents and returns true.
        /// </summary>
        private bool ___xxx_x_x____x_xxxxxx__(__x_x___x_xx__xxx__x_ context, ___xxxxx_x_xx___xx__xx_ thought) {
            if (thought.Kind != __x_xx_____x___xx_x____x.Type && thought.Kind != __x_xx_____x___xx_x____x.Tag)
            {
                throw new Exception(___x_xx_x___x_x___xx_xx_("", "üÛ\u009D7}8c") + $"{thought.Kind}");
            }

            // One set is shared by the whole recursion, so each id has its parents fetched at most
            // once. This keeps a cycle that does not pass through the start thought from looping
            // forever.
            var visited = new System.Collections.Generic.HashSet<Guid>();
            // The start id is passed both as the target to look for and as the first node to
            // expand.
            return __xxxx__xxx_xx_____x__(context, thought.Id, thought.Id, visited, thought.Kind);
        }

        /// <summary>
        /// Depth-first walk upward from currentId. It returns true as soon as any parent list
        /// contains targetId.
        /// </summary>
        private bool __xxxx__xxx_xx_____x__(__x_x___x_xx__xxx__x_ context,
                                                                    Guid targetId,
                                                                    Guid currentId,
                                                                    System.Collections.Generic.HashSet<Guid> visited,
                                                                    __x_xx_____x___xx_x____x kind)
        {
            switch (kind) {
            case __x_xx_____x___xx_x____x.Type:
            case __x_xx_____x___xx_x____x.Tag:
                // The node is marked before its parents are fetched, so a parent that points back
                // here is skipped in the loop below.
                visited.Add(currentId);
                var parentsResult = _xx___x____xxx_xxx_xxx_x(context, currentId
                    , false, true, false
                    );
                // A failed lookup is logged and counts only as "not found" for this branch. When
                // this happens during recursion, the caller's loop goes on to its remaining
                // parents.
                if (!parentsResult.Succeeded()) {
                    __xx_x_xxx_xxx___xx_x__x.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("1\u0018ðÙ÷õÁÓËÑè«¥¤¿·\u0092¤\u0090\u0088#lpqsCI\u0014]-;p", "") + $"{currentId}"
                        + ___x_xx_x___x_x___xx_xx_("ÖÐ%ettNZFXZd*<=@\u0006\u001D\u0006\tîãÿÿ¿ÈÂÀÓ«§·÷·\u0096Ì\u0087\u0092g{u9>qDZIa;'9(\u0008\u000FR\u0017ïó®ýýÓÚÔÖ\u0091", "ëLØå\u009F\u009DyôR")));
                    return false;
                }

                var parentIds = parentsResult.Item;
                // A node with no parents is a root, so this branch cannot reach the target.
                if (parentIds.Count == 0)
                {
                    return false;
                }

                // Direct parents are checked before any recursion, so a one-step cycle costs a
                // single lookup.
                if (parentIds.Contains(targetId)) {
                    return true;
                }

                foreach (var parentId in parentIds)
                {
                    // Visited parents are skipped, and the loop stops at the first branch that
                    // returns true. In a diamond A→B, A→C, B→D, C→D, node D is expanded only once.
                    if (!visited.Contains(parentId) && __xxxx__xxx_xx_____x__(context, targetId, parentId, visited, kind))
                        return true;
                }

                return false;
            default:
                // Only the same two kinds handled by the entry method are valid here. A direct
                // call with any other kind throws.
                throw new Exception(___x_xx_x___x_x___xx_xx_("", "\u008E_sºaû½\u000CX\u0095") + $"{kind}");
            }
        }

        /// <summary>
        /// Sets the activation date on the loaded thought and saves it. A failed load is returned
        /// unchanged.
        /// </summary>
        public __x_x_xx_x_x__x_xxxx_x_x __x_xxxxx_xxxxx_x_x_x__x(___x_____x_xxxx__xxxxxxx session, Guid thoughtId, DateTime activationDateTime) {
            var thoughtResult = ___x_x__xx__xxx______x(session, thoughtId);
            if (!thoughtResult.Succeeded()) {
                return thoughtResult;
            }

            var thought = thoughtResult.Thought;
            thought.ActivationDateTime = activationDateTime;
            try {
                // This save passes false for both flags, unlike the label and access-type saves,
                // which pass true first. No history entry or listener notification follows.
                session._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<___xxxxx_x_xx___xx__xx_>(thought, false, false);
                return __x_x_xx_x_x__x_xxxx_x_x._xxxx____x_x______x_(thought);
            } catch (Exception ex) {
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("à\u0092Ô", "^Wæþ\u0096¹\u0016"), ex));
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;
                
                return __x_x_xx_x_x__x_xxxx_x_x.CreateError((System.Collections.Generic.List<string>?)null);
            }
        }

        /// <summary>
        /// Sets one access type on many thoughts at once and skips those that already have it.
        /// </summary>
        public __xx____x__xxxx_xx_xxxx _____xxxxx___x_______xxx(___x_____x_xxxx__xxxxxxx session, System.Collections.Generic.List<Guid> thoughtIds, int accessType)
        {
            if (!session.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return __xx____x__xxxx_xx_xxxx._xxx_x_xx_xx_x_xx_x___x();
            }

            // All requested thoughts are loaded in one call. If any lookup fails, its errors are
            // passed back.
            var thoughtsResult = _xxxxx__x___xx_x_xxx_xxx(session.__x_xx_x__xxxxxx_xxx_xx, new (thoughtIds), true);
            if (!thoughtsResult.Succeeded())
            {
                return __xx____x__xxxx_xx_xxxx.CreateError(thoughtsResult.Errors);
            }

            // This is a deferred query, so Count, ElementAt and the foreach each evaluate it
            // again. Count is taken before any access type is changed.
            var thoughtsToChange = thoughtsResult.Thoughts.Where(t => !t.ACType.Equals(accessType));
            var count = thoughtsToChange.Count();

            // The number of thoughts to change picks the message. Zero returns success with no
            // message, save or notification. One names that thought. More uses a general message.
            // For example, with 3 ids of which 2 already match, count is 1.
            switch (count) {
            case 0:
                return __xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
            case 1:
                session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("¿\u009F\u009Co)]phwB^MX.9\u00158\u0001\u000C\u0003\u0004*üüö", "vR÷*èðÚ"), thoughtsToChange.ElementAt(0).Name, _xx___x_xx__x__xx_xxxxx_.GetText(___x_xx_x___x_x___xx_xx_("", "ç\u0018b×ÆI"), accessType, false));
                break;
            default:
                session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", ""), _xx___x_xx__x__xx_xxxxx_.GetText(___x_xx_x___x_x___xx_xx_("", "¡¿i\u0013PÑXûuj="), accessType, false));
                break;
            }

            try {
                foreach (var changedThought in thoughtsToChange) {
                    // For each thought, the id is passed to a session member first, then the
                    // change is opened. The access type is replaced and saved, the old and new
                    // values are logged as strings, and the change is closed.
                    session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(changedThought.Id));
                    session.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<___xxxxx_x_xx___xx__xx_>(changedThought, __xx_____x__x_xx__x_xx__.Update);
                    
                    var oldAccessType = changedThought.ACType;
                    changedThought.ACType = accessType;
                    
                    session._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<___xxxxx_x_xx___xx__xx_>(changedThought, true, false);

                    ___xxxxx_xxx___x__xxx(session, (__xxx_xx________xx_x__xx)changedThought, _xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ChangedThoughtAccessType, oldAccessType.ToString(), accessType.ToString());

                    session.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<___xxxxx_x_xx___xx__xx_>(changedThought, __xx_____x__x_xx__x_xx__.Update);
                }
                
                // Listeners get every requested id, including ones whose access type was already
                // equal and so was not changed.
                session.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(thoughtIds.ToArray());

                return __xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__(null);
            } catch (Exception ex) {
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("\u0008Jü", "\u0017µBd\u001A "), ex));
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;
                
                return __xx____x__xxxx_xx_xxxx.CreateError((System.Collections.Generic.List<string>?)null);
            }
        }

        /// <summary>
        /// Sets a thought's label and stores an empty result as null.
        /// </summary>
        public __x_x_xx_x_x__x_xxxx_x_x _xxxxxx___x___x_x_xxx_x(___x_____x_xxxx__xxxxxxx session, Guid thoughtId, string label)
        {
            if (!session.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return __x_x_xx_x_x__x_xxxx_x_x._xxx_x_xx_xx_x_xx_x___x();
            }

            var thoughtResult = ___x_x__xx__xxx______x(session, thoughtId);
            if (!thoughtResult.Succeeded())
            {
                return thoughtResult;
            }

            var thought = thoughtResult.Thought;

            // The label is passed through a helper before comparison, so the equality check below
            // sees the processed value.
            label = __x_xxxxx__xxx__x_____._x_xx_xx_x__x_xx____x(label);

            // An equal label returns success without saving or notifying. A stored null never
            // matches, so setting an empty label on a null-labelled thought still runs a save that
            // writes null again.
            if ((thought.Label != null) && thought.Label.Equals(label))
                return __x_x_xx_x_x__x_xxxx_x_x._xxxx____x_x______x_(thought);

            // The message and the opening of the change happen before the try block.
            session._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("~\\]/i\u001D0(7\u0002\u001E\r\u0018îùØúÀÌÜ", "î\u0015-ù·Wa\u0090ó"));
            session.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(thought.Id));
            session.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<___xxxxx_x_xx___xx__xx_>(thought, __xx_____x__x_xx__x_xx__.Update);
            
            var oldLabel = thought.Label;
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
                session._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<___xxxxx_x_xx___xx__xx_>(thought, true, false);

                // The null-forgiving mark only silences the compiler. oldLabel can still be null
                // here when the thought had no label.
                ___xxxxx_xxx___x__xxx(session, (__xxx_xx________xx_x__xx)thought, _xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ChangedLabel, oldLabel!, thought.Label);

                session.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<___xxxxx_x_xx___xx__xx_>(thought, __xx_____x__x_xx__x_xx__.Update);

                // Only this thought's id is sent to listeners.
                session.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new[] { thoughtId });

                return __x_x_xx_x_x__x_xxxx_x_x._xxxx____x_x______x_(thought);
            }
            catch (Exception ex)
            {
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("i)]", "Ü²ã\u009Eío\u0094o"), ex));
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;

                return __x_x_xx_x_x__x_xxxx_x_x.CreateError((System.Collections.Generic.List<string>?)null);
            }
        }

        /// <summary>
        /// Attaches a file to a thought by copying it into resolver-managed storage, or removes the
        /// attachment when the path is empty.
        /// </summary>
        public _xx___xxxx____x_xxx__xx_ ___xx___xx_x_______x_xxx(___x_____x_xxxx__xxxxxxx session, Guid thoughtId, string filePath)
        {
            if (!session.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return _xx___xxxx____x_xxx__xx_._xxx_x_xx_xx_x_xx_x___x();
            }

            var thoughtResult = ___x_x__xx__xxx______x(session, thoughtId);
            if (!thoughtResult.Succeeded())
            {
                // A failed load is turned into an error with a code and message rather than passed
                // back as is.
                return _xx___xxxx____x_xxx__xx_.CreateError(_xx_xxxxx_____xx_xx_xx__._xx__xxx_x_xxxxx_xx_x___, ___x_xx_x___x_x___xx_xx_("ÞþÏÁÑßâ½¿÷¬\u0080\u0098\u0081\u0093g\u007Fu7jMCF])<", ""));
            }

            var thought = thoughtResult.Thought;

            // Only the first attachment of this one type is considered the thought's existing
            // file.
            var existingAttachment = session._xxx__xx_x_x_x___x.__x_x_xx_x_xxxxxxx_x_x_(thoughtId).FirstOrDefault(attachment => attachment.Type == __x_xx_xxxx___x_x_____x_._xxx_xx__xxxx___xxx___x);

            // An empty or null path removes any existing attachment and reports success with a
            // null path.
            if (string.IsNullOrEmpty(filePath))
            {
                if (existingAttachment != null)
                {
                    __xxxx_x_xx__x____x__x__(session, existingAttachment, true, true);
                }

                return _xx___xxxx____x_xxx__xx_._____x_x____x_x_xx_xx(null);
            }
            else
            {
                // -- Check whether given file path exists
                if (!System.IO.File.Exists(filePath))
                {
                    // A path to a file that does not exist is rejected before any existing
                    // attachment is touched.
                    return _xx___xxxx____x_xxx__xx_.CreateError(___x_xx_x___x_x___xx_xx_("^vJH\u0014_-,#w0\n\u0018S\u001Fùáüâ³", ""));
                }

                var fileInfo = new System.IO.FileInfo(filePath);

                var pathResolver = ____xxxxxx_xx_xx_x___x_._x_x__xx__x___x_xxx__xxx(session.__x_xx_x__xxxxxx_xxx_xx);
                var existingFilePath = (existingAttachment != null ? (pathResolver._xx____x____x____xx_xx_x(existingAttachment)) : (null));

                if (existingFilePath != null)
                {
                    // The comparison is ordinal, so the same file with different letter case
                    // counts as a new file. An identical path returns at once without copying.
                    if (existingFilePath!.Equals(filePath))
                    {
                        return _xx___xxxx____x_xxx__xx_._____x_x____x_x_xx_xx(existingFilePath);
                    }

                    // -- Previously existed a file for the given thought, we need to delete the file before the new one is imported
                    __xxxx_x_xx__x____x__x__(session, existingAttachment!, true, true);
                }

                var extension = System.IO.Path.GetExtension(filePath);
                // The stored name is a fixed member value plus the source extension, so only the
                // extension comes from the given file.
                var fileName = ___x___xx_x_x__x_xx_x_x.____x__x_x_x_xx___xxx + extension;

                // The same name fills both name arguments. The size comes from the source file,
                // the timestamp is UTC now, and the last argument is zero.
                var entry = new _x___x___x_xxxx__xxxx__(
                    session.___x_x__xxxxx_x_x__xxx_
                    , thoughtId
                    , _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_xxxx_xx_xxxxxxxxx__x
                    , fileName
                    , fileName
                    , fileInfo.Length
                    , (System.DateTime?)System.DateTime.UtcNow
                    , __x_xx_xxxx___x_x_____x_._xxx_xx__xxxx___xxx___x
                    , 0.0
                );

                // The resolver gives the copy destination for the new entry from the same rules
                // used to find the existing file.
                var relativeFilePath = pathResolver._xx____x____x____xx_xx_x(entry);

                // CreateDirectory does nothing when the folder already exists.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(relativeFilePath)!);
                // Without an overwrite argument, File.Copy throws if the destination exists. The
                // previous attachment is removed above before this point.
                System.IO.File.Copy(filePath, relativeFilePath);

                // The entry is registered only after the file copy has succeeded.
                __x___x_xxx__xxx_x_x___(session, entry, true);

                try
                {
                    session._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<___xxxxx_x_xx___xx__xx_>(thought, true, false);

                    session.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new[] { thoughtId });

                    // Success carries the resolved storage path of the copied file, not the source
                    // path.
                    return _xx___xxxx____x_xxx__xx_._____x_x____x_x_xx_xx(relativeFilePath);
                }
                catch (Exception ex)
                {
                    // The logged message embeds the thought id and the full exception text.
                    __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("3\u000Föäà¹ÏÄÍÀÎ±¯µø¨\u008E\u0084\u0098\u009E#kelzK]@R,.p#1E\u001F\u0016\u000E¡ìöøüÉÂÑ\u0099·¦¢¹¬\u0082\u009A\u0094\u008A aag<wB^MX.9n{", "È°q\u008B~íÛû¬\u0017") + $"{thought.Id}" + ___x_xx_x___x_x___xx_xx_("P¥", "") + $"{ex}" + ___x_xx_x___x_x___xx_xx_("0", "\u0004ø±oèm\u009C")));
                    if (System.Diagnostics.Debugger.IsAttached)
                        throw;

                    return _xx___xxxx____x_xxx__xx_.CreateError((System.Collections.Generic.List<string>?)null);
                }
            }
        }
    }
}
