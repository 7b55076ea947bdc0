/*
 * Manages field definitions and field instances in a brain workspace. A definition is read through
 * a connection of its own; it is created, updated or deleted through the workspace's data layer.
 * Each write method checks edit permission first, changes the data and records paired before and
 * after entries in the change log. It then ends by adding a history entry. Deleting a field
 * instance also invalidates the cached thought or link that owns it and queues a change event for
 * that owner. Exceptions in the write methods are logged with a numeric code and turned into a
 * failure result with no messages.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Data;
using WelreLio.Core.Entities;
using WelreLio.Core.Events;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
    public partial class BrainManager
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// This method is used to delete a field instance. A field instance holds the value of a field definition
        /// for a thought or a link. The deleted instance is kept in the before/after change tables and a history
        /// entry is written for it.
        /// </summary>
        /// <param name="workspace">The structured data space we are working in</param>
        /// <param name="fieldInstanceId">The id of the field instance to delete</param>
        public OperationResult DeleteFieldInstance(BrainWorkspace workspace, Guid fieldInstanceId)
        {
            // Permission is checked outside the try, so a denied call returns at once without
            // logging or touching any data.
            if (!workspace.Permissions.CanEdit)
            {
                return Result<OperationResult>.NotAuthorized();
            }
            try
            {
                workspace.WriteLog(DecryptText("", ""));
                FieldInstance fieldInstance = workspace.Data.Get<FieldInstance>(fieldInstanceId);
                // An unknown id is reported as a failure whose message ends with the id text, not
                // as an exception.
                if (fieldInstance == null)
                {
                    return Result<OperationResult>.Failure(new string[] { DecryptText("\u008Aº¿\u008D\u008CÏ¿\u0093vxrtBM\u000FXR0k46\u0015\t\nUF£", "4òç½Ñ1ºl °W") + fieldInstanceId.ToString() });
                }
                workspace.Data.Delete<FieldInstance>(fieldInstance);
                // The removed instance is turned into a DeletedItem record and stored, so the
                // deletion leaves a record behind in the data.
                DeletedItem deletedItem = DeletedItem.From(fieldInstance);
                workspace.Data.Insert<DeletedItem>(deletedItem);
                // The before entries hold the inverse of each step: remove the DeletedItem and
                // reinsert the instance. The after entries hold the steps as they were done, so
                // the change log has both directions of the delete.
                workspace.ChangeLog.AddBefore<DeletedItem>(deletedItem, ChangeAction.Delete);
                workspace.ChangeLog.AddBefore<FieldInstance>(fieldInstance, ChangeAction.Insert);
                workspace.ChangeLog.AddAfter<DeletedItem>(deletedItem, ChangeAction.Insert);
                workspace.ChangeLog.AddAfter<FieldInstance>(fieldInstance, ChangeAction.Delete);
                // If SourceType is neither Thought nor Link, no cache entry is invalidated and no
                // event is queued, but the history entry below is still written.
                if (fieldInstance.SourceType == FieldInstance.FieldSourceType.Thought)
                {
                    workspace.Cache.InvalidateThoughts(new Guid[]
                    {
                        fieldInstance.SourceId
                    });
                    workspace.ChangeLog.Events.AddThoughtEvent(ThoughtChangedEvent.ForThought(fieldInstance.SourceId));
                }
                else if (fieldInstance.SourceType == FieldInstance.FieldSourceType.Link)
                {
                    workspace.Cache.InvalidateLinks(new Guid[]
                    {
                        fieldInstance.SourceId
                    });
                    workspace.ChangeLog.Events.AddLinkEvent(new LinkChangedEvent(fieldInstance.SourceId));
                }
                // The old value for the history entry is the text value if there is one, else the
                // decimal value as text. For example, a null TextValue with DecimalValue 12.5
                // gives "12.5".
                string value = fieldInstance.TextValue;
                if (value == null)
                {
                    value = fieldInstance.DecimalValue.ToString();
                }
                string oldValue = value;
                // The enum cast converts by underlying number, so FieldSourceType and EntityType
                // must keep matching values for Thought and Link.
                AddHistoryEntry(workspace, fieldInstance.SourceId, (EntityType)fieldInstance.SourceType, HistoryEntry.HistoryAction.DeletedFieldInstance, oldValue, null, fieldInstance.Id, EntityType.FieldInstance, fieldInstance.FieldDefinitionId, EntityType.FieldDefinition);
                return OperationResult.Success(null);
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the failure return below, whose message
                // list is null.
                __xxx_xx__xxx__x__x_____.Error(LogText.Format(ex.Message), 1778);
            }
            return Result<OperationResult>.Failure((List<string>)null);
        }

        /// <summary>
        /// Reads with a BrainContext rather than a workspace and opens a connection only for this
        /// lookup. The using block disposes the connection even if Get throws, and whatever Get
        /// returns for the id is wrapped as it is.
        /// </summary>
        public DataResult<FieldDefinition> GetFieldDefinition(BrainContext context, Guid fieldDefinitionId)
        {
            if (!context.CanRead)
            {
                return Result<DataResult<FieldDefinition>>.NotAuthorized();
            }
            using (BrainDataConnection connection = ____xx___x__x___xx__xxxx.Open(context))
            {
                return DataResult<FieldDefinition>.FromValue(connection.Get<FieldDefinition>(fieldDefinitionId));
            }
        }

        public OperationResult SaveFieldDefinition(BrainWorkspace workspace, FieldDefinition fieldDefinition)
        {
            if (!workspace.Permissions.CanEdit)
            {
                return Result<OperationResult>.NotAuthorized();
            }
            try
            {
                // Whether a stored record with the same Id exists decides between insert and
                // update.
                FieldDefinition existing = workspace.Data.Get<FieldDefinition>(fieldDefinition.Id);
                HistoryEntry.HistoryAction action;
                if (existing == null)
                {
                    workspace.WriteLog(DecryptText("¯lm\u007F9]WIRN$\u000E&31\0/\u0017\u001FééçáõÌÄ", "\u0085yY¢:\u0013\u0084R~\u0089>'ëV\\ö_"));
                    // For a new definition the before entry is a Delete, the inverse of the
                    // insert. Both change-log entries are written before the data insert runs.
                    workspace.ChangeLog.AddBefore<FieldDefinition>(fieldDefinition, ChangeAction.Delete);
                    workspace.ChangeLog.AddAfter<FieldDefinition>(fieldDefinition, ChangeAction.Insert);
                    workspace.Data.Insert<FieldDefinition>(fieldDefinition);
                    action = HistoryEntry.HistoryAction.CreatedFieldDefinition;
                }
                else
                {
                    workspace.WriteLog(DecryptText("£\u0093ac=WNLFPD\u0002\"75\u0004#\u000B\u0013\u0015íãåñðÈ", "Ã²/Q0½==Ü&Þ"));
                    // The stored record is logged as the before state ahead of Update, so the old
                    // values are kept after the overwrite.
                    workspace.ChangeLog.AddBefore<FieldDefinition>(existing, ChangeAction.Update);
                    workspace.Data.Update<FieldDefinition>(fieldDefinition, true, false);
                    workspace.ChangeLog.AddAfter<FieldDefinition>(fieldDefinition, ChangeAction.Update);
                    action = HistoryEntry.HistoryAction.ChangedFieldDefinition;
                }
                // On create, existing?.Name is null, so the history has no old name. On update it
                // holds the prior name, for example "Priority" when renamed to "Urgency".
                AddHistoryEntry(workspace, fieldDefinition.Id, EntityType.FieldDefinition, action, existing?.Name, fieldDefinition.Name);
                return OperationResult.Success(null);
            }
            catch (Exception ex)
            {
                __xxx_xx__xxx__x__x_____.Error(LogText.Format(ex.Message), 1825);
            }
            return Result<OperationResult>.Failure((List<string>)null);
        }

        public OperationResult DeleteFieldDefinition(BrainWorkspace workspace, Guid fieldDefinitionId)
        {
            if (!workspace.Permissions.CanEdit)
            {
                return Result<OperationResult>.NotAuthorized();
            }
            try
            {
                workspace.WriteLog(DecryptText("", "1Dº?\u0085°"));
                FieldDefinition fieldDefinition = workspace.Data.Get<FieldDefinition>(fieldDefinitionId);
                if (fieldDefinition == null)
                {
                    return Result<OperationResult>.Failure(new string[] { DecryptText("¡\u0087\u0090\u0090`+V|FN@\\H*%?x1\t\u0019T\u001Díüþó¾\u009F\u008C", "") + fieldDefinitionId.ToString() });
                }
                // Follows the same DeletedItem and paired change-log pattern as
                // DeleteFieldInstance. This method does not itself invalidate caches, queue events
                // or remove instances that use the definition.
                workspace.Data.Delete<FieldDefinition>(fieldDefinition);
                DeletedItem deletedItem = DeletedItem.From(fieldDefinition);
                workspace.Data.Insert<DeletedItem>(deletedItem);
                workspace.ChangeLog.AddBefore<DeletedItem>(deletedItem, ChangeAction.Delete);
                workspace.ChangeLog.AddBefore<FieldDefinition>(fieldDefinition, ChangeAction.Insert);
                workspace.ChangeLog.AddAfter<DeletedItem>(deletedItem, ChangeAction.Insert);
                workspace.ChangeLog.AddAfter<FieldDefinition>(fieldDefinition, ChangeAction.Delete);
                // The deleted definition's name becomes the old value, and the new value is null.
                AddHistoryEntry(workspace, fieldDefinition.Id, EntityType.FieldDefinition, HistoryEntry.HistoryAction.DeletedFieldDefinition, fieldDefinition.Name, null);
                return OperationResult.Success(null);
            }
            catch (Exception ex)
            {
                __xxx_xx__xxx__x__x_____.Error(LogText.Format(ex.Message), 1864);
            }
            return Result<OperationResult>.Failure((List<string>)null);
        }
    }
}
