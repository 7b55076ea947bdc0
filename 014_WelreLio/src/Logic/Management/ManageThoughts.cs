/*
 * Edits individual thoughts in a brain database: their activation time, access type, label and
 * icon, plus a cycle check over type and tag hierarchies. Most editors follow the same sequence.
 * They refuse read-only brains, load the thought through GetThought or GetThoughts, open an undo
 * step and record a before snapshot, change and update the thought, add a history entry, record
 * the after snapshot and notify listeners of the affected ids. A thrown exception is logged and
 * rethrown only while a debugger is attached; otherwise the method returns a failure with a null
 * error list. The cycle check is a depth-first walk sharing one visited set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.Archive;
using WelreLio.Archive.World;
using WelreLio.Archive.World.Serialization;
using WelreLio.Archive.World.Structure;
using WelreLio.Logic.AccountManager;
using WelreLio.Logic.FilePaths;
using WelreLio.Logic.Results;
using WelreLio.Logic.Undo;
using WelreLio.Sys.Logging;
using WelreLio.tools;
using WelreLioDatabase;
using Thought = WelreLio.Archive.World.Structure.Thought;
using BelleRen = WelreLio.Archive.World.Structure.BelleRen;
using WelreLio.Archive.World.Serialization.JSON;

namespace WelreLio.Logic.Management
{
    public partial class ManageThoughts
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Reports whether following related ids from GetRelatedThoughtIds leads back to the
        /// thought itself. Start and target are the same id, so a chain A → B → A returns true.
        /// Only Type and Tag kinds are accepted, and any other kind throws before the search
        /// starts.
        /// </summary>
        private bool HasCircularHierarchy(BrainDatabase database, Thought thought)
        {
            if (thought.Kind != ThoughtKind.Type && thought.Kind != ThoughtKind.Tag)
            {
                throw new Exception(DecodeString("óóïçè÷ÂÞÍØ®¹ú\u0090\u008B\u0087\u0094×\u009DgcztV\tRR\u001E", "\u00AD\u0096`Ûþ.\u008AM") + string.Format("{0}", thought.Kind));
            }
            // One visited set is shared by the whole recursion, so each id is expanded at most
            // once and cycles that never pass through the target still end.
            HashSet<Guid> visited = new HashSet<Guid>();
            return IsReachable(database, thought.Id, thought.Id, visited, thought.Kind);
        }

        /// <summary>
        /// Depth-first search from currentId for targetId. Each call marks its node visited, checks
        /// the direct relations first and then recurses into unvisited ones, returning at the first
        /// path found.
        /// </summary>
        private bool IsReachable(BrainDatabase database, Guid targetId, Guid currentId, HashSet<Guid> visited, ThoughtKind kind)
        {
            switch (kind)
            {
                case ThoughtKind.Type:
                case ThoughtKind.Tag:
                    visited.Add(currentId);
                    // Every step asks for relations with the same flag combination, so the walk
                    // stays within one kind of link.
                    Result<HashSet<Guid>> relatedResult = GetRelatedThoughtIds(database, currentId, false, true, false);
                    if (!relatedResult.Succeeded())
                    {
                        // A failed lookup is logged and counts as unreachable for this branch
                        // only. The caller's loop goes on with the next sibling.
                        _xx__x___xx_xxx_xx____x_.Warning(LogMessage.Create(DecodeString("", "&ïòS®S\u0088]+ê\u00AD") + string.Format("{0}", currentId) + DecodeString("", ".óëÍ"), Array.Empty<object>()), 3472);
                        return false;
                    }
                    HashSet<Guid> relatedIds = relatedResult.Item;
                    if (relatedIds.Count == 0)
                    {
                        return false;
                    }
                    // Checking the direct relations before recursing finds a one-step link back to
                    // the target without any deeper calls.
                    if (relatedIds.Contains(targetId))
                    {
                        return true;
                    }
                    foreach (Guid relatedId in relatedIds)
                    {
                        // Already expanded ids are skipped, which bounds the search. The first
                        // true ends all pending loops.
                        if (!visited.Contains(relatedId) && IsReachable(database, targetId, relatedId, visited, kind))
                        {
                            return true;
                        }
                    }
                    return false;
            }
            // Reached only for kinds other than Type or Tag, which HasCircularHierarchy already
            // rejects.
            throw new Exception(DecodeString("", "Ë]O1\u001E\u0011") + string.Format("{0}", kind));
        }

        /// <summary>
        /// Unlike the other setters, this method has no CanEdit check, undo step, history entry or
        /// change notification. It only stores the value and updates the thought with all flags
        /// false.
        /// </summary>
        public ThoughtResult SetActivationDateTime(BrainContext context, Guid thoughtId, DateTime activationDateTime)
        {
            ThoughtResult thoughtResult = GetThought(context, thoughtId);
            if (!thoughtResult.Succeeded())
            {
                return thoughtResult;
            }
            Thought thought = thoughtResult.Thought;
            thought.ActivationDateTime = activationDateTime;
            try
            {
                context.Database.Update<Thought>(thought, false, false, false);
                return ThoughtResult.Success(thought);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.Error(LogMessage.Create(DecodeString("7c'", "åo\u0018ÞÌåBlB®\u0015"), new object[] { ex }), 3522);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            return ResultFactory<ThoughtResult>.Failure((List<string>)null);
        }

        /// <summary>
        /// Sets one access type on many thoughts, touching only those whose value differs, inside a
        /// single undo step.
        /// </summary>
        public OperationResult SetAccessType(BrainContext context, List<Guid> thoughtIds, int accessType)
        {
            if (!context.Brain.CanEdit)
            {
                return ResultFactory<OperationResult>.ReadOnly();
            }
            ThoughtsResult thoughtsResult = GetThoughts(context.Brain, new HashSet<Guid>(thoughtIds), true);
            if (!thoughtsResult.Succeeded())
            {
                return ResultFactory<OperationResult>.Failure(thoughtsResult.Errors);
            }
            // The query is lazy, so Count, ElementAt and the foreach each re-run the filter. Each
            // thought is tested before the loop changes its ACType.
            IEnumerable<Thought> changedThoughts = thoughtsResult.Thoughts.Where(t => !t.ACType.Equals(accessType));
            int count = changedThoughts.Count();
            // With zero changes the method returns success without opening an undo step or
            // notifying. With one change the step text gets the thought's name and the access
            // type's display name. With more, it gets only the display name.
            switch (count)
            {
                case 0:
                    return OperationResult.Success(null);
                case 1:
                    context.StartUndoStep(DecodeString("ZxyK\u0005a\\4\u0013&:)\u0004\u0002\u00059\u001CåèçèöÐÀÒ", "'§\u0003=µzx\u001F]h"), new string[] { changedThoughts.ElementAt(0).Name, EnumNames.GetDisplayName(DecodeString("@rGE\u001Fy\\%('(6\u0010\0\u0012", "0_ú\u008Aô:o\u0096"), accessType, false) });
                    break;
                default:
                    context.StartUndoStep(DecodeString("LNCA\u001Bo&>\u0002=3\u0003\u000E\0\u0012íçÑôýÀßÀî¸¸ª", "Fðé÷G\u000C§è"), new string[] { EnumNames.GetDisplayName(DecodeString("\u0082°\u0081\u0083Ý»ajudmqUC_", "1ÃJ\u00986\u008F"), accessType, false) });
                    break;
            }
            try
            {
                foreach (Thought thought in changedThoughts)
                {
                    // The before snapshot is taken ahead of the mutation so that undo can restore
                    // the old ACType.
                    context.UndoManager.CurrentStep.AddKey(UndoKey.ForThought(thought.Id));
                    context.UndoManager.RecordBefore<Thought>(thought, ChangeType.Update);
                    int oldAccessType = thought.ACType;
                    thought.ACType = accessType;
                    context.Database.Update<Thought>(thought, true, false, false);
                    // Old and new values are stored as numeric strings, for example "0" and "2".
                    AddHistoryEntry(context, thought, ThoughtHistory.EventType.ChangedThoughtAccessType, oldAccessType.ToString(), accessType.ToString());
                    context.UndoManager.RecordAfter<Thought>(thought, ChangeType.Update);
                }
                // Notification covers every requested id, including those whose access type
                // already matched.
                context.ChangeNotifier.NotifyThoughtsChanged(thoughtIds.ToArray());
                return OperationResult.Success(null);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.Error(LogMessage.Create(DecodeString("\u009DÝ\u0089", "\u009A\u000C÷HÄû\u009BÁ¦d/;"), new object[] { ex }), 3571);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            return ResultFactory<OperationResult>.Failure((List<string>)null);
        }

        /// <summary>
        /// Sets a thought's label. It returns early without an undo step when the cleaned label
        /// equals the stored one.
        /// </summary>
        public ThoughtResult SetLabel(BrainContext context, Guid thoughtId, string label)
        {
            if (!context.Brain.CanEdit)
            {
                return ResultFactory<ThoughtResult>.ReadOnly();
            }
            ThoughtResult thoughtResult = GetThought(context, thoughtId);
            if (!thoughtResult.Succeeded())
            {
                return thoughtResult;
            }
            Thought thought = thoughtResult.Thought;
            // The comparison below uses the cleaned text, not the raw argument.
            label = TextHelper.CleanLabel(label);
            // A null stored label never matches, so setting an empty label on a thought without
            // one still opens an undo step and writes null.
            if (thought.Label != null && thought.Label.Equals(label))
            {
                return ThoughtResult.Success(thought);
            }
            // The undo step and before snapshot are recorded outside the try, before the label
            // changes.
            context.StartUndoStep(DecodeString("4\u0006\u000B\u0019S×îæÍÈÈÛÒÔ·\u0086°ºº\u008A", ""), Array.Empty<string>());
            context.UndoManager.CurrentStep.AddKey(UndoKey.ForThought(thought.Id));
            context.UndoManager.RecordBefore<Thought>(thought, ChangeType.Update);
            string oldLabel = thought.Label;
            // An empty cleaned label is stored as null, not as an empty string.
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
                context.Database.Update<Thought>(thought, true, true, false);
                AddHistoryEntry(context, thought, ThoughtHistory.EventType.ChangedLabel, oldLabel, thought.Label);
                context.UndoManager.RecordAfter<Thought>(thought, ChangeType.Update);
                context.ChangeNotifier.NotifyThoughtsChanged(new Guid[] { thoughtId });
                return ThoughtResult.Success(thought);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.Error(LogMessage.Create(DecodeString("Ô\u0086À", "J\u000C\u001D<V"), new object[] { ex }), 3620);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            return ResultFactory<ThoughtResult>.Failure((List<string>)null);
        }

        /// <summary>
        /// Replaces, removes or keeps a thought's icon attachment and returns the icon's path
        /// inside the brain.
        /// </summary>
        public IconPathResult SetIcon(BrainContext context, Guid thoughtId, string iconFilePath)
        {
            if (!context.Brain.CanEdit)
            {
                return ResultFactory<IconPathResult>.ReadOnly();
            }
            ThoughtResult thoughtResult = GetThought(context, thoughtId);
            if (!thoughtResult.Succeeded())
            {
                // Any failure to load the thought is reported as ThoughtNotFound.
                return ResultFactory<IconPathResult>.Failure(ErrorCode.ThoughtNotFound, DecodeString("ÅëøôúÂ\u008DÀÔâ»µ£¬\u008C\u0089\u0085\u009F\"}xxkBDG", "\u000E\u000876rI"));
            }
            Thought thought = thoughtResult.Thought;
            // Only the first Icon attachment is considered.
            Attachment existingIcon = context.Database.GetAttachments(thoughtId).FirstOrDefault(a => a.Type == AttachmentType.Icon);
            // A null or empty path removes the existing icon and returns success with a null path.
            // This branch neither updates the thought nor notifies.
            if (string.IsNullOrEmpty(iconFilePath))
            {
                if (existingIcon != null)
                {
                    DeleteAttachment(context, existingIcon, true, true);
                }
                return IconPathResult.Success(null);
            }
            // A missing source file gives a failure before anything is deleted.
            if (!File.Exists(iconFilePath))
            {
                return ResultFactory<IconPathResult>.Failure(new string[] { DecodeString("", "") });
            }
            FileInfo fileInfo = new FileInfo(iconFilePath);
            var pathResolver = ___x_____xx___xx____xxx_.Create(context.Brain);
            string existingIconPath = existingIcon != null ? pathResolver.GetAttachmentPath(existingIcon) : null;
            if (existingIconPath != null)
            {
                // Passing the stored icon's own path leaves everything unchanged and returns that
                // path.
                if (existingIconPath == iconFilePath)
                {
                    return IconPathResult.Success(existingIconPath);
                }
                // The old icon is removed before the new attachment is created.
                DeleteAttachment(context, existingIcon, true, true);
            }
            string extension = Path.GetExtension(iconFilePath);
            // The name keeps the source's extension, so "a.png" becomes IconFileName + ".png".
            string iconFileName = BrainFilePaths.IconFileName + extension;
            Attachment icon = new Attachment(context.BrainId, thoughtId, Attachment.LocationType.InternalFile, iconFileName, iconFileName, fileInfo.Length, DateTime.UtcNow, AttachmentType.Icon);
            string iconPath = pathResolver.GetAttachmentPath(icon);
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(iconPath));
            // File.Copy without overwrite throws if the destination exists. Because it runs
            // outside the try, such exceptions reach the caller.
            File.Copy(iconFilePath, iconPath);
            // The attachment is added before the thought is written back, so a failing update
            // leaves the copied file and attachment in place.
            AddAttachment(context, icon, true, null, false, "");
            try
            {
                context.Database.Update<Thought>(thought, true, true, false);
                context.ChangeNotifier.NotifyThoughtsChanged(new Guid[] { thoughtId });
                // The returned path is the copy inside the brain, not the source path.
                return IconPathResult.Success(iconPath);
            }
            catch (Exception ex)
            {
                _xx__x___xx_xxx_xx____x_.Error(LogMessage.Create(DecodeString("", "3Ò&÷x_[\u007F") + string.Format("{0}", thought.Id) + DecodeString("\u008F\u0088", ",*ë_") + string.Format("{0}", ex) + DecodeString("J", ""), Array.Empty<object>()), 3689);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            return ResultFactory<IconPathResult>.Failure((List<string>)null);
        }
    }
}
