/*
 * Edits a file thought: it renames the file, changes its stored location, or records a new
 * modification time and size. Each public method checks context.Permissions.CanWrite and loads the
 * FileModel by id from context.Thoughts. It then assigns the new values, marks the model modified
 * and records the old and new values through LogUpdateFile. Afterwards it refreshes or invalidates
 * the relationships of the file's source thought, fm.SourceId. RenameFile and UpdateFileLocation
 * open an action with context.BeginAction and wrap each edit in a History.BeginChange/EndChange
 * pair, while UpdateFileModification does neither.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core.Commands;
using WelreLio.Core.Models;
using WelreLio.Core.Results;

namespace WelreLio.Core
{
    public partial class MindMapService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Renames the file and, unless its source thought already has a recent name change,
        /// renames that source thought as well. The work runs synchronously, and the Task is only a
        /// completed wrapper around the result, which on success holds just the renamed file.
        /// </summary>
        public Task<FileListResult> RenameFile(ApplicationDbContext context, Guid thoughtId, string newName)
        {
            // The write check sits outside the try block, so a read-only context returns before
            // any action is started.
            if (!context.Permissions.CanWrite) return Task.FromResult(ResultFactory<FileListResult>.ReadOnly());

            try
            {
                context.BeginAction(DecryptString("", "wåBÈäÂkX"), Array.Empty<string>());

                FileModel fm = context.Thoughts.GetById<FileModel>(thoughtId);

                context.History.BeginChange(fm, ChangeKind.Update);

                newName = FileNameHelper.Normalize(newName);
                // The old name is kept so the log entry can record both the previous and the new
                // value.
                string s2 = fm.Name;
                fm.Name = newName;

                context.Thoughts.MarkModified(fm, true, true, false);
                LogUpdateFile(context,
                    fm,
                    Modification.PropertyUpdated.ChangedName,
                    s2,
                    fm.Name);

                context.History.EndChange(fm, ChangeKind.Update);

                context.Relationships.RefreshOutRelationships(fm.SourceId, false);

                ThoughtModel st = context.Thoughts.GetById<ThoughtModel>(fm.SourceId);
                // Scans up to 20 recent modifications of the source thought. If any of them is a
                // name change, the source is left untouched and only a warning is logged. For
                // example, if the source was renamed within those 20 entries, only the file gets
                // the new name.
                if (context.Thoughts.GetModifications(st.Id, 20, false).FirstOrDefault(a => a.ModType == Modification.PropertyUpdated.ChangedName) != null)
                {
                    __x__xx_xxx__xx__xx_x__.Warning(LogFormatter.Format(
                        DecryptString("5íý°åûËÍÞÓ¯¯ï", "åbÆlMØ*\u0098¯#\u0007Ö") + st.Name +
                        DecryptString("p5?\u0016\t\u0017Zîæ¯÷éÐÊÑÑ\u00AD¢\u00A0¡ü\u0081\u008F\u0092\u0099utk5uW\nYYLf,8)\u0007\u0008\u0014\u000E^çéöô\u0081ÚÊØÜ©®¶", "®§\u001FÚ¡\u001AÓiË"),
                        Array.Empty<object>()), 4050);
                }
                else
                {
                    // Clearing the source's outgoing relationships is queued as a command, not run
                    // here, and it is queued before the source's change block opens.
                    context.History.Commands.Enqueue(RelationshipCommands.ClearOutRelationships(st.Id));

                    context.History.BeginChange(st, ChangeKind.Update);
                    // The label changes and the name is path-normalized only when the path yields
                    // a non-empty file name. Otherwise the source gets newName exactly as
                    // FileNameHelper.Normalize returned it.
                    string cutName = PathHelper.GetFileName(newName);
                    if (cutName.Length > 0)
                    {
                        newName = PathHelper.NormalizePath(newName);
                        string s3 = st.Label;
                        st.Label = cutName;
                        LogUpdateFile(context,
                            st,
                            Modification.PropertyUpdated.ChangedLabel,
                            s3,
                            st.Label);
                    }

                    string n = st.Name;
                    st.Name = newName;

                    context.Thoughts.MarkModified(st, true, true, false);
                    LogUpdateFile(context,
                        st,
                        Modification.PropertyUpdated.ChangedName,
                        n,
                        st.Name);

                    context.History.EndChange(st, ChangeKind.Update);
                    // Only the source thought's id is invalidated here; this method does not pass
                    // the file to InvalidateFiles.
                    context.Relationships.InvalidateThoughts(new[]
                    {
                        st.Id
                    });
                }

                return Task.FromResult(FileListResult.Succeeded(new List<FileModel> { fm }));
            }
            catch (Exception x)
            {
                __x__xx_xxx__xx__xx_x__.Error(LogFormatter.Format(DecryptString("n,^", ""), new object[] { x }), 4075);
                // With a debugger attached, the exception is rethrown with its original stack.
                // Otherwise its message becomes the failed result.
                if (Debugger.IsAttached)
                {
                    throw;
                }

                return Task.FromResult(ResultFactory<FileListResult>.Failed(new[] { x.Message }));
            }
        }

        /// <summary>
        /// Validates and stores a new location for the file, then refreshes its source thought.
        /// location must not be null, because its Length is read before the try block and a null
        /// would throw straight to the caller.
        /// </summary>
        public OperationResult UpdateFileLocation(ApplicationDbContext context, Guid fileId, FileLocationType locationType, string location)
        {
            // The 1024-character limit applies to every location type and is checked before
            // permissions, so an over-long value fails even on a read-only context.
            if (location.Length > 1024)
            {
                return ResultFactory<OperationResult>.Failed(new[]
                {
                    DecryptString("pLK'.<6\u0007\u0007\u0004W\u0012êïòîÈÇÁ\u0096Ø¼¨·¼\u0084\u0082\u008AÕ\u0091es2uEIIATm@[", "") + location
                });
            }

            // The tighter limit _____xx__x_xxxx_xx__xxx_ rejects only WebLink and Url locations,
            // so other types up to 1024 characters pass. The failure message includes both the
            // limit and the location.
            if (location.Length > _____xx__x_xxxx_xx__xxx_)
            {
                if (locationType == FileLocationType.WebLink || locationType == FileLocationType.Url)
                {
                    return ResultFactory<OperationResult>.Failed(new[]
                    {
                        DecryptString("çÙÀÚ¡¡½²°\u0091Ì\u0096\u0082alus{A\u000C^[9h&8)\u0001\u0019\u001C\u0018ì§àôñÆ\u008AÝÝÑ¡¹¼û\u008D\u008FÐ", "¯n!gÔ-çÜU") +
                        string.Format("{0}", _____xx__x_xxxx_xx__xxx_) +
                        DecryptString("|Sj", ">*<\u00ADF\u0090\u0096aÊúxc\u000E") + location
                    });
                }
            }

            if (!context.Permissions.CanWrite) return ResultFactory<OperationResult>.ReadOnly();

            try
            {
                // The file is loaded before BeginAction, so a failed lookup happens before any
                // action opens.
                FileModel fm = context.Thoughts.GetById<FileModel>(fileId);
                context.BeginAction(DecryptString("", "¸Wñ Á[é"), Array.Empty<string>());
                // The command queue is reset and FileChangedCommand is executed before the change
                // block opens, so the command runs ahead of the location edit.
                context.History.Commands.Reset();
                context.History.Commands.Execute(new FileChangedCommand(fileId));

                context.History.BeginChange(fm, ChangeKind.Update);
                string s = fm.Location;
                fm.Location = location;

                context.Thoughts.MarkModified(fm, true, true, false);
                LogUpdateFile(context,
                    fm,
                    Modification.PropertyUpdated.ChangedLocation,
                    s,
                    fm.Location);

                context.History.EndChange(fm, ChangeKind.Update);
                // After EndChange, the source thought is refreshed, its relationships are
                // invalidated and then refreshed, and finally the file itself is invalidated, in
                // that order.
                RefreshThought(context, fm.SourceId, true);
                context.Relationships.InvalidateThoughts(new[] { fm.SourceId });
                context.Relationships.RefreshOutRelationships(fm.SourceId, false);
                context.Relationships.InvalidateFiles(new[] { fm.Id });
                return OperationResult.Succeeded(null);
            }
            catch (Exception x)
            {
                __x__xx_xxx__xx__xx_x__.Error(LogFormatter.Format(DecryptString("Åõ±", "\u0090Ç*<C\u0017"), new object[] { x }), 4122);
                if (Debugger.IsAttached)
                {
                    throw;
                }

                return ResultFactory<OperationResult>.Failed(new[] { x.Message });
            }
        }

        /// <summary>
        /// Stores a new modification time and data length without BeginAction and without a History
        /// BeginChange/EndChange pair, so unlike the other two methods this edit is not wrapped in
        /// a change block.
        /// </summary>
        public OperationResult UpdateFileModification(ApplicationDbContext context, Guid fileId, DateTime modificationDateTime, long dataLength)
        {
            if (!context.Permissions.CanWrite) return ResultFactory<OperationResult>.ReadOnly();

            try
            {
                FileModel fm = context.Thoughts.GetById<FileModel>(fileId);
                fm.FileModificationDateTime = modificationDateTime;
                fm.DataLength = dataLength;

                // Unlike the other edits, the second flag passed to MarkModified is false here.
                context.Thoughts.MarkModified(fm, true, false, false);
                // No old or new value is logged. The change kind comes from GetContentChangeType,
                // which receives ChangedContent as its second argument.
                LogUpdateFile(context,
                    fm,
                    GetContentChangeType(fm, Modification.PropertyUpdated.ChangedContent),
                    null,
                    null);

                context.Relationships.RefreshOutRelationships(fm.SourceId, false);
                context.Relationships.InvalidateFiles(new[] { fm.Id });
                return OperationResult.Succeeded(null);
            }
            catch (Exception x)
            {
                __x__xx_xxx__xx__xx_x__.Error(LogFormatter.Format(DecryptString("¸ú¬", "ô\u008FÏoÙ"), new object[] { x }), 4156);
                if (Debugger.IsAttached)
                {
                    throw;
                }

                return ResultFactory<OperationResult>.Failed(new[] { x.Message });
            }
        }
    }
}
