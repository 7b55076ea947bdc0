/*
 * Extends the partial class with a parent-cycle check for type and tag thoughts and four editors
 * that each change one property: activation time, access type, label, or attached file. Each
 * editor loads its thought or thoughts through a lookup that returns a result object and hands
 * back a failure early when that result's check fails. It then changes the entity and saves it
 * through the brain's store. The access-type, label and attachment paths also pass the changed ids
 * to another brain member. Access-type and label changes remove a key derived from the thought id,
 * then open and close a ChangeKind.Update pair around the save and a modification record.
 * Exceptions during saving are logged with a numeric code and rethrown only under an attached
 * debugger. Otherwise they become a failure result with a null error list.
 */
using ThoughtEntity = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_;
using ThoughtKind = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x;
using ThoughtBase = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxx___x____x_;
using ThoughtAttachment = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_;
using AttachmentType = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_;
using ModificationType = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx_____x__xx_xxxx__x.__xx__x____xx_x_xxxxx___;
using ChangeKind = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xxx__x_____x__xx___xxx;
using ErrorCategory = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.______x_x___xxx_x_x_x___;
using ThoughtKeys = WelreLio._xx__x_x__xx_x___x_xx_.__x_x___x____x_x__xx_xx_._x_xx_xxx____x______xxx;
using BrainFilePaths = WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_;
using FilePathResolver = WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx._xxx__x_xx_____x___xxxx_;
using LogMessage = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_;
using ThoughtResult = WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._____x_x_xxx_x__xxxx_xxx;
using ThoughtsResult = WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._____xxx____xx___x__xx_;
using OperationResult = WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx;
using StringResult = WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_x_______xx_x_xx_x_x__;
using GuidSetResult = WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<System.Collections.Generic.HashSet<System.Guid>>;
using ThoughtResultFactory = WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._____x_x_xxx_x__xxxx_xxx>;
using OperationResultFactory = WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx>;
using StringResultFactory = WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_x_______xx_x_xx_x_x__>;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
#pragma warning disable
namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    public partial class ___xx_x______x_xx___xx_x
    {
        /// <summary>
        /// Checks whether the given type or tag thought is reachable again through its own parents.
        /// </summary>
        private bool ContainsCycle(_x_x_x_____xxxxxxxxx__xx brain, ThoughtEntity thought)
        {
            // Only type and tag thoughts are walked; any other kind throws, with the kind appended
            // to the message.
            if (thought.Kind != ThoughtKind.Type && thought.Kind != ThoughtKind.Tag)
            {
                throw new Exception(string.Concat(_x_xxx_xx_____x__x__xxxx("", "p \u001F\u000C\r«J"), $"{thought.Kind}"));
            }

            // One visited set is shared by the whole recursive walk, so each thought's parents are
            // read at most once per call.
            HashSet<Guid> visitedIds = new HashSet<Guid>();
            // The start id is passed twice: once as the target to look for and once as the first
            // node whose parents are read.
            return ContainsCycle(brain, thought.Id, thought.Id, visitedIds, thought.Kind);
        }

        /// <summary>
        /// Depth-first walk upward from currentId that returns true as soon as startId appears
        /// among the parents of any node reached. Example: if A's parent is B and B's parent is A,
        /// starting at A reads {B}, recurses into B, reads {A}, finds the start and returns true. A
        /// loop that does not pass through startId, such as B and C parenting each other above A,
        /// returns false, because the visited set stops the revisit instead of reporting it.
        /// </summary>
        private bool ContainsCycle(_x_x_x_____xxxxxxxxx__xx brain, Guid startId, Guid currentId,
            HashSet<Guid> visitedIds, ThoughtKind kind)
        {
            switch (kind)
            {
                case ThoughtKind.Type:
                case ThoughtKind.Tag:
                    {
                        // Marking the node before reading its parents keeps it from being
                        // re-entered through a loop further up.
                        visitedIds.Add(currentId);
                        // Parent ids of the current node, read with the fixed flag arguments
                        // false, true, false.
                        GuidSetResult parentsResult = _xx_x_x__x__x___x_xx___x(brain, currentId, false, true, false);
                        if (!parentsResult._x___x_x__x___xxxxx_x())
                        {
                            // A failed parent lookup is logged with code 3507 and counted as no
                            // cycle, not raised as an error.
                            __xxx_xx__xxx__x__x_____.___x_____xx_x__x____xx__(LogMessage.___x__x_xxxxxx__xxx_xx_x(string.Concat(_x_xxx_xx_____x__x__xxxx("", "0k&\u0085ã³üä\u001FµÏ;5"), $"{currentId}", _x_xxx_xx_____x__x__xxxx("'#5uDD^JV(*t:\u000C\rP\u0016\röùþóÏÏ\u008FØÒ°£»·\u0087Ç\u0087\u0086ÜpcwkE\t\u000EaT*9q+7\t\u0018\u0018\u001F¢çÿã¾ÍÍÃÊ¤¦á", "'\n\u0089LÚ¬\u001A")), Array.Empty<object>()), 3507);
                            return false;
                        }

                        HashSet<Guid> parentIds = parentsResult.Item;
                        if (parentIds.Count == 0)
                        {
                            return false;
                        }

                        // Checking the whole parent set against startId before recursing finds a
                        // direct loop without descending further.
                        if (parentIds.Contains(startId))
                        {
                            return true;
                        }

                        foreach (Guid parentId in parentIds)
                        {
                            // Parents already visited are skipped, and the first branch that finds
                            // the start ends the whole walk.
                            if (!visitedIds.Contains(parentId) && ContainsCycle(brain, startId, parentId, visitedIds, kind))
                            {
                                return true;
                            }
                        }
                        return false;
                    }
            }

            // Reached only for kinds the switch does not handle, which the public overload already
            // rejects before recursing.
            throw new Exception(string.Concat(_x_xxx_xx_____x__x__xxxx("", "ø\u0081a\u000C,¥E×|#2:"), $"{kind}"));
        }

        /// <summary>
        /// Sets the activation date time of the thought with the given id.
        /// </summary>
        public ThoughtResult ___x__x_xxxx_xxx___x__x(___x_xx_x_xxx___xxxxx_x_ brain, Guid thoughtId, DateTime activationDateTime)
        {
            // The thought is looked up first, and a failed lookup result is handed back unchanged.
            ThoughtResult thoughtResult = _x_x___xx_xxx__x_x_xx___(brain, thoughtId);
            if (!thoughtResult._x___x_x__x___xxxxx_x())
            {
                return thoughtResult;
            }

            ThoughtEntity thought = thoughtResult.Thought;
            // Only this field changes; unlike the other editors, this path has no key removal, no
            // Update pair, no modification record and no id notification.
            thought.ActivationDateTime = activationDateTime;
            try
            {
                // Saved with both flags false, whereas the access-type, label and attachment saves
                // pass true as the first flag.
                brain.__xxxx__x_x_x_xxxxxx___x.__xx___x________xxx__x<ThoughtEntity>(thought, false, false);
                return ThoughtResult._xx__xx__xx__x__xxxxx__x(thought);
            }
            catch (Exception exc)
            {
                // Logged with code 3557 together with the exception object.
                __xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(LogMessage.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("ö¤æ", ""), new object[] { exc }), 3557);
                // Under an attached debugger the exception propagates; otherwise control falls
                // through to the failure result below.
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }

            // Failure result with a null error list, reached only after a caught exception.
            return ThoughtResultFactory._xx__x__x_xx___x_x____xx((List<string>)null);
        }

        /// <summary>
        /// Sets the access type of the thoughts with the given ids. Thoughts that already have it are left as they are.
        /// </summary>
        public OperationResult __xx_xx_xxxxxxx__x_xxx_(___x_xx_x_xxx___xxxxx_x_ brain, List<Guid> thoughtIds, int accessType)
        {
            // When this boolean on the brain's member is false, a factory result is returned
            // before any thought is read.
            if (!brain._xx_xxx_x____x_x_xx_x__x.____x_xx___xxx___x_x__xx)
            {
                return OperationResultFactory._x_xxxxxx_x___xxx___x__();
            }

            // The ids are put into a HashSet before the lookup, so a repeated id is fetched and
            // changed once.
            ThoughtsResult thoughtsResult = _xx_xxx___x_x__x_xx__xx(brain._xx_xxx_x____x_x_xx_x__x, new HashSet<Guid>(thoughtIds), true);
            if (!thoughtsResult._x___x_x__x___xxxxx_x())
            {
                return OperationResultFactory._xx__x__x_xx___x_x____xx(thoughtsResult.Errors);
            }

            // Lazy filter that skips thoughts already holding accessType; Count, ElementAt and the
            // foreach each run it again over the fetched thoughts.
            IEnumerable<ThoughtEntity> thoughtsToChange = thoughtsResult.Thoughts.Where(thought => !thought.ACType.Equals(accessType));

            int changeCount = thoughtsToChange.Count();
            // The count picks what is passed to the brain. A single change passes the thought's
            // name and the localized access type, and more than one passes only the localized
            // access type.
            switch (changeCount)
            {
                case 0:
                    // Nothing to change, so success is returned with no message, save or
                    // notification.
                    return OperationResult._x_______x_xxxx_xxxxxx__(null);
                case 1:
                    brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("", "9\u0003û2\u0019ý"), new string[] { thoughtsToChange.ElementAt(0).Name, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xxx_xx_____x__x__xxxx("\u0011%66N&\r\u0016\u0019ðùÅáïÃ", "{Ô\u0082q"), accessType, false) });
                    break;
                default:
                    brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("ÄöûÉ\u0083çÞ¶\u009Aµ»»\u0086\u0098\u009A\u0095lHst{V_gC1-", "\u008Ae+vÃIÔ]"), new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x_xxx_xx_____x__x__xxxx("", "\u008FRØçéõø9àí"), accessType, false) });
                    break;
            }

            try
            {
                foreach (ThoughtEntity thought in thoughtsToChange)
                {
                    // For each thought a key from its id is removed, an Update is opened, the
                    // value is changed and saved, old and new values are recorded as strings, and
                    // the Update is closed. The old value is read before the assignment so the
                    // record holds it.
                    brain._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x._xxx_____x_xx_xxxxx_x__x(ThoughtKeys.__x_x___xx___x__xxx_xxx_(thought.Id));
                    brain._x_x_xx_x____xxx_x_xx___.__x___xx____x__xxx___x_<ThoughtEntity>(thought, ChangeKind.Update);
                    int previousAccessType = thought.ACType;
                    thought.ACType = accessType;
                    brain.__xxxx__x_x_x_xxxxxx___x.__xx___x________xxx__x<ThoughtEntity>(thought, true, false);
                    _xx_x__x_xxxx_xx_x_x___x(brain, (ThoughtBase)thought, ModificationType.ChangedThoughtAccessType, previousAccessType.ToString(), accessType.ToString());
                    brain._x_x_xx_x____xxx_x_xx___.__x____xx_xxx__x_x__x_xx<ThoughtEntity>(thought, ChangeKind.Update);
                }

                // Every id passed in, including unchanged or repeated ones, is handed on once the
                // loop finishes.
                brain.__x__x_xxx_x__x__xx_x__x._xxx_xx__xxx__xxxxxx_x_(thoughtIds.ToArray());
                return OperationResult._x_______x_xxxx_xxxxxx__(null);
            }
            catch (Exception exc)
            {
                // Any exception from the loop is logged with code 3606 together with the exception
                // object.
                __xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(LogMessage.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("\u009EÜ\u008E", ""), new object[] { exc }), 3606);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }

            return OperationResultFactory._xx__x__x_xx___x_x____xx((List<string>)null);
        }

        /// <summary>
        /// Changes the label of the thought with the given id to the given label. An empty label removes it.
        /// </summary>
        public ThoughtResult ___x_xxx__xxxxxx_x____x(___x_xx_x_xxx___xxxxx_x_ brain, Guid thoughtId, string label)
        {
            // Same boolean check as the access-type editor; when false, no lookup is made.
            if (!brain._xx_xxx_x____x_x_xx_x__x.____x_xx___xxx___x_x__xx)
            {
                return ThoughtResultFactory._x_xxxxxx_x___xxx___x__();
            }

            ThoughtResult thoughtResult = _x_x___xx_xxx__x_x_xx___(brain, thoughtId);
            if (!thoughtResult._x___x_x__x___xxxxx_x())
            {
                return thoughtResult;
            }

            ThoughtEntity thought = thoughtResult.Thought;
            // The helper's output, not the raw argument, is what gets compared and stored from
            // here on.
            label = _x__x__xxxxxxx__xxx___xx._____x__xx__xxx_x_x____x(label);
            // An unchanged label returns success at once. A null current label always takes the
            // change path, even when the new label is empty as well.
            if (thought.Label != null && thought.Label.Equals(label))
            {
                return ThoughtResult._xx__xx__xx__x__xxxxx__x(thought);
            }

            // The message, key removal and Update opening run before the try, so an exception from
            // them is not caught by the handler below.
            brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("cS $|\n\u0005\u0013:\u001D\u0013öíùìÓÇÏÑ×", ""), Array.Empty<string>());
            brain._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x._xxx_____x_xx_xxxxx_x__x(ThoughtKeys.__x_x___xx___x__xxx_xxx_(thought.Id));
            brain._x_x_xx_x____xxx_x_xx___.__x___xx____x__xxx___x_<ThoughtEntity>(thought, ChangeKind.Update);

            string previousLabel = thought.Label;
            // Null or empty input is stored as null, so a cleared label is null rather than an
            // empty string.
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
                brain.__xxxx__x_x_x_xxxxxx___x.__xx___x________xxx__x<ThoughtEntity>(thought, true, false);
                // thought.Label is passed as the new value, so clearing the label records null
                // rather than the empty input.
                _xx_x__x_xxxx_xx_x_x___x(brain, (ThoughtBase)thought, ModificationType.ChangedLabel, previousLabel, thought.Label);
                brain._x_x_xx_x____xxx_x_xx___.__x____xx_xxx__x_x__x_xx<ThoughtEntity>(thought, ChangeKind.Update);
                brain.__x__x_xxx_x__x__xx_x__x._xxx_xx__xxx__xxxxxx_x_(new Guid[] { thoughtId });
                return ThoughtResult._xx__xx__xx__x__xxxxx__x(thought);
            }
            catch (Exception exc)
            {
                // Logged with code 3655 together with the exception object.
                __xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(LogMessage.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("i)]", "\u009E7FõP\u0090*nVÒÄxÕ\u0006"), new object[] { exc }), 3655);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }

            return ThoughtResultFactory._xx__x__x_xx___x_x____xx((List<string>)null);
        }

        /// <summary>
        /// Attaches the file at the given path to the thought with the given id, replacing a previously attached file.
        /// An empty path removes the attached file. Returns the path of the copy inside welrelio.
        /// </summary>
        public StringResult _x___x_x__x_xxxxxxxxxx(___x_xx_x_xxx___xxxxx_x_ brain, Guid thoughtId, string filePath)
        {
            // Same boolean check as the other editors, returning a string-typed factory result
            // when it is false.
            if (!brain._xx_xxx_x____x_x_xx_x__x.____x_xx___xxx___x_x__xx)
            {
                return StringResultFactory._x_xxxxxx_x___xxx___x__();
            }

            ThoughtResult thoughtResult = _x_x___xx_xxx__x_x_xx___(brain, thoughtId);
            if (!thoughtResult._x___x_x__x___xxxxx_x())
            {
                // A failed lookup is not returned as it stands; it becomes a new failure with a
                // fixed category and message.
                return StringResultFactory._xx__x__x_xx___x_x____xx(ErrorCategory.___xx__xx_x__x_xx_x_, _x_xxx_xx_____x__x__xxxx("ãÍÚÖ¤¬ï¢²Ä\u0099\u0097\u008Dsaj`x\u0004_ZV5 &!", "UÅ§âó²\n¾"));
            }

            ThoughtEntity thought = thoughtResult.Thought;
            // Only the first attachment of this one AttachmentType counts as the existing file;
            // attachments of other types are left alone.
            ThoughtAttachment existingAttachment = brain.__xxxx__x_x_x_xxxxxx___x._xxxx_x_x_xxx__xxxxxxx_(thoughtId)
                .FirstOrDefault(attachment => attachment.Type == AttachmentType.____xxx_xx_x__xx___xxxx_);

            // An empty or null path removes the existing file, if any, with both flags true. It
            // then returns success with a null path, also when nothing was attached.
            if (string.IsNullOrEmpty(filePath))
            {
                if (existingAttachment != null)
                {
                    _xx_x_x_x__x____x_xx__(brain, existingAttachment, true, true);
                }
                return StringResult._xxxxx___x_______xxx_xxx(null);
            }

            // A path that does not exist fails before anything is copied or removed.
            if (!System.IO.File.Exists(filePath))
            {
                return StringResultFactory._xx__x__x_xx___x_x____xx(new string[] { _x_xxx_xx_____x__x__xxxx("", "") });
            }

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
            FilePathResolver pathResolver = _xxxx__x_xxx_xx_xxx_____._xxx_x__x___xxx_x_x_xxx_(brain._xx_xxx_x____x_x_xx_x__x);
            // The resolved path of the current attachment is compared with the input by ordinal,
            // case-sensitive string equality. Passing the stored copy's own path returns it
            // without copying, while a differently written path to the same file counts as new.
            string existingPath = existingAttachment != null ? pathResolver.____x_x__xx__xx_xx___x_x(existingAttachment) : null;
            if (existingPath != null)
            {
                if (existingPath == filePath)
                {
                    return StringResult._xxxxx___x_______xxx_xxx(existingPath);
                }
                // A different source first removes the old attachment of this type, before the new
                // one is built.
                _xx_x_x_x__x____x_xx__(brain, existingAttachment, true, true);
            }

            string fileExtension = System.IO.Path.GetExtension(filePath);
            // The stored name is a fixed base plus the source's extension, used for both name
            // arguments; a source named notes.pdf yields the base followed by .pdf.
            string fileName = BrainFilePaths.____x_x_x_xxxxxx_xxx___x + fileExtension;
            // The size comes from the source file, the time is taken in UTC and the last argument
            // is 0.
            ThoughtAttachment attachment = new ThoughtAttachment(
                brain._____xx_xx____x____xxxx,
                thoughtId,
                ThoughtAttachment.__xx_x_x_xx_xx_x_x__.__xxx_x__xx_x__x____xxx,
                fileName,
                fileName,
                fileInfo.Length,
                DateTime.UtcNow,
                AttachmentType.____xxx_xx_x__xx___xxxx_,
                0d);

            // The target path is resolved from the new attachment, and its folder is created if
            // absent. File.Copy without overwrite throws if a file already sits at that path.
            string targetPath = pathResolver.____x_x__xx__xx_xx___x_x(attachment);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            System.IO.File.Copy(filePath, targetPath);
            // The attachment is registered before the thought is saved; this call and the copy
            // above sit outside the try, so their exceptions reach the caller.
            _x___xxx__x_x_xx____xxx(brain, attachment, true, null, false, "");
            try
            {
                // The thought is saved with first flag true and its id passed on; the returned
                // string is the copy's path, not the input path.
                brain.__xxxx__x_x_x_xxxxxx___x.__xx___x________xxx__x<ThoughtEntity>(thought, true, false);
                brain.__x__x_xxx_x__x__xx_x__x._xxx_xx__xxx__xxxxxx_x_(new Guid[] { thoughtId });
                return StringResult._xxxxx___x_______xxx_xxx(targetPath);
            }
            catch (Exception exc)
            {
                // Logged with code 3724, with the thought id and the exception text built into the
                // message.
                __xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(LogMessage.___x__x_xxxxxx__xxx_xx_x(string.Concat(new string[] { _x_xxx_xx_____x__x__xxxx("Ìâåñ×\u008CÜÙ¢½½¤¸\u0080Ë\u0085\u0091hdj6|P_WT03';;C\u001E\u001EX\u000Cãù´ÿÛÇÑÚ×¦ì¤»\u008D\u0084\u009F\u0097\u008D`~3|NZ\u000FbU+>51\u0014]N", "\t\u008C\u0086m\n\n8\tGÐÉ"), $"{thought.Id}", _x_xxx_xx_____x__x__xxxx("íê", ""), $"{exc}", _x_xxx_xx_____x__x__xxxx("a", "3ü»c¯T×\u0013&\u0098") }), Array.Empty<object>()), 3724);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }

            // Failure result with a null error list, reached only after a caught exception.
            return StringResultFactory._xx__x__x_xx___x_x____xx((List<string>)null);
        }
    }
}
