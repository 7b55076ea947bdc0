/*
 * Implements deletion of instance fields and the read, save and deletion of field definitions.
 * Each mutating method first requires an authenticated user, then works through the request's data
 * access (context.Data) and records undo/redo deltas on context.Deltas. It finishes by writing a
 * history entry through AddHistory. Deleted rows are archived as DeletedRecord copies so the undo
 * entries can restore them. Exceptions in the mutating methods are caught and logged, and the
 * caller gets a failure with no messages. GetFieldDefinition instead opens and disposes its own
 * connection from the QueryContext.
 */
namespace WelreLio.Core
{
    using System;
    using System.Collections.Generic;
    using WelreLio.Core.Connections;
    using WelreLio.Core.Data;
    using WelreLio.Core.Notifications;
    using WelreLio.Core.Results;
    using WelreLio.Shared.Logging;

    /// <summary>
    /// Welrelio data service encapsulates orchestrations and data operations for instance fields and field definitions
    /// </summary>
    public partial class BrainService
    {
        /// <summary>
        /// Delete an instance field, archive it and record the delta
        /// </summary>
        public ServiceResult DeleteInstanceField(RequestContext context, Guid instanceFieldId)
        {
            // Unauthenticated callers are turned away before any read, so nothing is traced or
            // touched.
            if (!context.User.IsAuthenticated)
            {
                return ResultFactory<ServiceResult>.NotAuthenticated();
            }

            try
            {
                context.Trace(DecodeString("vFUvu6frcb", "fR1azZOVOK"));
                // A null lookup is treated as "not found": the method returns a failure whose
                // single message is decoded text followed by the requested id.
                InstanceField instanceField = context.Data.GetById<InstanceField>(instanceFieldId);

                if (instanceField == null)
                {
                    return ResultFactory<ServiceResult>.Failure(new string[] { DecodeString("õÓ¤¤«ö\u0094\u008A\u0098\u0086\u0098okj6sK_\u0012_/2 1|YJ", ")j%ú#ôø") + instanceFieldId.ToString() });
                }

                // The archive copy is built from the in-memory object after the row is deleted, so
                // it still carries the field's values.
                context.Data.Delete<InstanceField>(instanceField);

                DeletedRecord deletedRecord = DeletedRecord.From(instanceField);
                context.Data.Insert<DeletedRecord>(deletedRecord);

                //log the delta
                context.Deltas.RecordUndo<DeletedRecord>(deletedRecord, ChangeType.Delete);
                // The undo entries invert what happened: remove the archive row and put the field
                // back. The redo entries below replay the archive insert and the field delete.
                context.Deltas.RecordUndo<InstanceField>(instanceField, ChangeType.Insert);
                context.Deltas.RecordRedo<DeletedRecord>(deletedRecord, ChangeType.Insert);
                context.Deltas.RecordRedo<InstanceField>(instanceField, ChangeType.Delete);

                //clear cached data of the source that proposed this instance field
                if (instanceField.SourceType == InstanceField.SourceKind.User)
                {
                    // Only User and Suggestion sources have their cache entries dropped and a
                    // change notification published; any other source kind skips this step.
                    context.Cache.RemoveUsers(new Guid[] { instanceField.SourceId });

                    context.Deltas.Notifications.PublishUserChanged(UserNotification.ForUser(instanceField.SourceId));
                }
                else if (instanceField.SourceType == InstanceField.SourceKind.Suggestion)
                {
                    context.Cache.RemoveSuggestions(new Guid[] { instanceField.SourceId });

                    context.Deltas.Notifications.PublishSuggestionChanged(new SuggestionNotification(instanceField.SourceId));
                }

                //instance field history
                string value = instanceField.TextValue;
                // The history value falls back to the decimal value as text when there is no text
                // value, so a field holding 12.5 is recorded as its ToString form.
                if (value == null)
                {
                    value = instanceField.DecimalValue.ToString();
                }

                // The cast reuses SourceKind's underlying value as an EntityType, so the two enums
                // must line up for the entry to name the right kind of source. The deleted field
                // and its definition are passed as related entities.
                AddHistory(context, instanceField.SourceId, (EntityType)instanceField.SourceType, HistoryEntry.Action.DeletedFieldInstance, value, (string)null, instanceField.Id, EntityType.InstanceField, instanceField.FieldDefinitionId, EntityType.FieldDefinition);

                return ServiceResult.Success(null);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; control then falls through to the generic
                // failure below.
                ____x__x_xxxxxxxxx_xx_xx.Error(LogFormatter.Format(ex.Message), 1778);
            }

            // Reached only after an exception; the failure carries a null message list, so callers
            // get no reason text.
            return ResultFactory<ServiceResult>.Failure((List<string>)null);
        }

        /// <summary>
        /// Get a field definition
        /// </summary>
        public ServiceResult<FieldDefinition> GetFieldDefinition(QueryContext context, Guid fieldDefinitionId)
        {
            // The QueryContext exposes authentication directly rather than through a User object.
            if (!context.IsAuthenticated)
            {
                return ResultFactory<ServiceResult<FieldDefinition>>.NotAuthenticated();
            }

            // The using block disposes the connection even though the result is returned from
            // inside it.
            using (BrainDataConnection connection = ____xxx___x___xx_xx__.Connect(context))
            {
                return ServiceResult<FieldDefinition>.FromValue(connection.GetById<FieldDefinition>(fieldDefinitionId));
            }
        }

        /// <summary>
        /// Create a field definition or update an existing one
        /// </summary>
        public ServiceResult SaveFieldDefinition(RequestContext context, FieldDefinition fieldDefinition)
        {
            if (!context.User.IsAuthenticated)
            {
                return ResultFactory<ServiceResult>.NotAuthenticated();
            }

            try
            {
                // Whether a row with this Id already exists decides between insert and update.
                FieldDefinition existingFieldDefinition = context.Data.GetById<FieldDefinition>(fieldDefinition.Id);
                HistoryEntry.Action action;

                if (existingFieldDefinition == null)
                {
                    context.Trace(DecodeString("HJO]\u0017\u00035+4(\u0006,\u0018\u001D\u0013âÉñýËÇÙÃ×ª¢", ""));

                    // For a new definition, undo means deleting it and redo means inserting it
                    // again; both are recorded before the insert runs.
                    context.Deltas.RecordUndo<FieldDefinition>(fieldDefinition, ChangeType.Delete);
                    context.Deltas.RecordRedo<FieldDefinition>(fieldDefinition, ChangeType.Insert);

                    context.Data.Insert<FieldDefinition>(fieldDefinition);

                    action = HistoryEntry.Action.CreatedFieldDefinition;
                }
                else
                {
                    context.Trace(DecodeString("!\u0015ææ¾ÚñÁÅÕÃ\u0087¡ªº¹\u00A0\u008E\u0094\u0090oa{\u007FrJ", "66¨_Z\u0011Ù"));

                    // The undo snapshot is the stored row taken before the update, and the redo
                    // snapshot is the incoming object after it, so undo restores the old values.
                    context.Deltas.RecordUndo<FieldDefinition>(existingFieldDefinition, ChangeType.Update);
                    context.Data.Update<FieldDefinition>(fieldDefinition, true, false);
                    context.Deltas.RecordRedo<FieldDefinition>(fieldDefinition, ChangeType.Update);

                    action = HistoryEntry.Action.ChangedFieldDefinition;
                }

                // existingFieldDefinition is null on creation, so the history entry has no old
                // name then; on update it records old and new names.
                AddHistory(context, fieldDefinition.Id, EntityType.FieldDefinition, action, existingFieldDefinition?.Name, fieldDefinition.Name);

                return ServiceResult.Success(null);
            }
            catch (Exception ex)
            {
                ____x__x_xxxxxxxxx_xx_xx.Error(LogFormatter.Format(ex.Message), 1825);
            }

            return ResultFactory<ServiceResult>.Failure((List<string>)null);
        }

        /// <summary>
        /// Delete a field definition, archive it and record the delta
        /// </summary>
        public ServiceResult DeleteFieldDefinition(RequestContext context, Guid fieldDefinitionId)
        {
            if (!context.User.IsAuthenticated)
            {
                return ResultFactory<ServiceResult>.NotAuthenticated();
            }

            try
            {
                context.Trace(DecodeString("MqBB\u001A\u007F'%5#;#\u0005\u0016\u0016åÌêðôÊÂÆÐ¯©", "Oñ\u0089M nÝ"));

                // A missing definition returns a failure naming the id, as in DeleteInstanceField.
                FieldDefinition fieldDefinition = context.Data.GetById<FieldDefinition>(fieldDefinitionId);

                if (fieldDefinition == null)
                {
                    return ResultFactory<ServiceResult>.Failure(new string[] { DecodeString("QRtDdwlOW8pWVgYRHylUM2Oe0eohICQR9WrBzBU=", "Á¨ög\u0089û[\u0086ªç") + fieldDefinitionId.ToString() });
                }

                context.Data.Delete<FieldDefinition>(fieldDefinition);

                DeletedRecord deletedRecord = DeletedRecord.From(fieldDefinition);
                context.Data.Insert<DeletedRecord>(deletedRecord);

                //log the delta
                context.Deltas.RecordUndo<DeletedRecord>(deletedRecord, ChangeType.Delete);
                // Same inverse pairing as for instance fields: undo removes the archive and
                // re-inserts the definition.
                context.Deltas.RecordUndo<FieldDefinition>(fieldDefinition, ChangeType.Insert);
                context.Deltas.RecordRedo<DeletedRecord>(deletedRecord, ChangeType.Insert);
                context.Deltas.RecordRedo<FieldDefinition>(fieldDefinition, ChangeType.Delete);

                // Only the old name is recorded, because there is no new name after deletion.
                AddHistory(context, fieldDefinition.Id, EntityType.FieldDefinition, HistoryEntry.Action.DeletedFieldDefinition, fieldDefinition.Name, (string)null);

                return ServiceResult.Success(null);
            }
            catch (Exception ex)
            {
                // Logs the message and falls through to the failure below.
                ____x__x_xxxxxxxxx_xx_xx.Error(LogFormatter.Format(ex.Message), 1864);
            }

            // Returns a failure with a null message list after a caught exception.
            return ResultFactory<ServiceResult>.Failure((List<string>)null);
        }
    }
}
