/*
 * Removes and saves field definitions and field instances through a BrainOperationContext, and
 * reads one definition over its own connection. Each context-based method first checks that the
 * context settings are enabled. It then works on context.Data, reports the changes through
 * context.Changes, and ends by calling AddHistoryEntry with the old and new value. A deletion also
 * stores a DeletedRecord built from the removed entity. A missing entity gives a failure carrying
 * its id, while any exception is logged and becomes a failure with a null message list.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Data;
using WelreLio.Core.Events;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
    public partial class FieldDataService
    {
        /// <summary>
        /// Deletes one field instance by id. A disabled context returns NotEnabled before anything
        /// is read or traced.
        /// </summary>
        public Result DeleteFieldInstance(BrainOperationContext context, Guid fieldInstanceId)
        {
            if (!context.Settings.IsEnabled)
                return ResultFactory<Result>.NotEnabled();
            try
            {
                context.LogTrace("f_JwE7nSqwIHi7Vur17JdO-", Array.Empty<string>());
                FieldInstance fieldInstance = context.Data.GetById<FieldInstance>(fieldInstanceId);
                if (fieldInstance == null)
                {
                    // An unknown id is not treated as an exception: it returns a failure whose one
                    // message ends with the id, and nothing is deleted or recorded.
                    return ResultFactory<Result>.Failure(new[] { "f_Ad4TTmoe5HW7L2k2psaQu- " + fieldInstanceId.ToString() });
                }
                // The entity is removed first and a DeletedRecord made from it is inserted next;
                // the change notifications run only after both data calls. An exception in either
                // call skips the notifications, the search index update and the history entry.
                context.Data.Delete(fieldInstance);
                DeletedRecord deletedRecord = DeletedRecord.Create(fieldInstance);
                context.Data.Insert(deletedRecord);
                context.Changes.NotifyChanging(deletedRecord, ChangeKind.Delete);
                context.Changes.NotifyChanging(fieldInstance, ChangeKind.Insert);
                context.Changes.NotifyChanged(deletedRecord, ChangeKind.Insert);
                context.Changes.NotifyChanged(fieldInstance, ChangeKind.Delete);

                // The owning entity is refreshed in the search index and gets a change event, so
                // searches and listeners stop showing the removed value. Any other SourceType gets
                // no index update or event.
                if (fieldInstance.SourceType == FieldInstance.SourceKind.Thought)
                {
                    context.SearchIndex.UpdateThoughts(new[] { fieldInstance.SourceId });
                    context.Changes.Events.RaiseThoughtChanged(ThoughtChange.Create(fieldInstance.SourceId));
                }
                else if (fieldInstance.SourceType == FieldInstance.SourceKind.Link)
                {
                    context.SearchIndex.UpdateLinks(new[] { fieldInstance.SourceId });
                    context.Changes.Events.RaiseLinkChanged(new LinkChange(fieldInstance.SourceId));
                }

                // History keeps a text form of the value: TextValue when it is set, otherwise
                // DecimalValue as a string. An instance with TextValue "abc" logs "abc"; one with
                // null text and a decimal of 2.5 logs the output of 2.5's ToString.
                string oldValue = fieldInstance.TextValue ?? fieldInstance.DecimalValue.ToString();
                // The entry is filed under the owning entity, with SourceType cast to EntityKind,
                // and also names the instance and its definition. The new value is null because
                // the field no longer exists.
                AddHistoryEntry(
                    context,
                    fieldInstance.SourceId,
                    (EntityKind)fieldInstance.SourceType,
                    HistoryEntry.EventType.DeletedFieldInstance,
                    oldValue,
                    (string)null,
                    fieldInstance.Id,
                    EntityKind.FieldInstance,
                    fieldInstance.FieldDefinitionId,
                    EntityKind.FieldDefinition
                );
                return Result.Ok(null);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and control falls through to the generic
                // failure below instead of rethrowing.
                _x__x____xxx__x_x_x___x_.LogError(LogMessage.Create(ex.Message, Array.Empty<object>()), 1778);
            }

            return ResultFactory<Result>.Failure((List<string>)null);
        }


        /// <summary>
        /// Reads a definition by id over a connection opened from connectionInfo rather than an
        /// operation context, and disposes the connection once the read returns. Invalid connection
        /// info yields NotEnabled, and the GetById value is wrapped as is.
        /// </summary>
        public Result<FieldDefinition> GetFieldDefinition(BrainConnectionInfo connectionInfo, Guid fieldDefinitionId)
        {
            if (!connectionInfo.IsValid)
            {
                return ResultFactory<Result<FieldDefinition>>.NotEnabled();
            }
            using (BrainDataConnection connection = _xxx__x__xx_xxxx_xxxx__x.OpenConnection(connectionInfo))
            {
                return Result<FieldDefinition>.FromValue(connection.GetById<FieldDefinition>(fieldDefinitionId));
            }
        }


        public Result SaveFieldDefinition(BrainOperationContext context, FieldDefinition fieldDefinition)
        {
            if (!context.Settings.IsEnabled)
                return ResultFactory<Result>.NotEnabled();
            try
            {
                // Insert versus update is chosen by whether an entity with the same Id is already
                // stored.
                FieldDefinition existing = context.Data.GetById<FieldDefinition>(fieldDefinition.Id);
                HistoryEntry.EventType eventType;
                if (existing == null)
                {
                    context.LogTrace("f_IqeILm1t1pO6GZ6mlwbIN-", Array.Empty<string>());
                    context.Changes.NotifyChanging(fieldDefinition, ChangeKind.Delete);
                    context.Changes.NotifyChanged(fieldDefinition, ChangeKind.Insert);
                    // For a new definition both notifications run before the Insert, whereas the
                    // update branch notifies once before and once after Update.
                    context.Data.Insert(fieldDefinition);
                    eventType = HistoryEntry.EventType.CreatedFieldDefinition;
                }
                else
                {
                    context.LogTrace("f_HHSIZDxGtcnDtbJXRal-", Array.Empty<string>());
                    // NotifyChanging receives the stored copy, so listeners see the old state,
                    // while NotifyChanged receives the incoming object after it is written.
                    context.Changes.NotifyChanging(existing, ChangeKind.Update);
                    context.Data.Update(fieldDefinition, true, false);
                    context.Changes.NotifyChanged(fieldDefinition, ChangeKind.Update);
                    eventType = HistoryEntry.EventType.ChangedFieldDefinition;
                }
                // The old value is the stored name, or null on creation, and the new value is the
                // incoming name, so renaming "A" to "B" logs A, then B.
                AddHistoryEntry(
                    context,
                    fieldDefinition.Id,
                    EntityKind.FieldDefinition,
                    eventType,
                    existing?.Name,
                    fieldDefinition.Name
                );
                return Result.Ok(null);
            }
            catch (Exception ex)
            {
                _x__x____xxx__x_x_x___x_.LogError(LogMessage.Create(ex.Message, Array.Empty<object>()), 1825);
            }

            return ResultFactory<Result>.Failure((List<string>)null);
        }

        /// <summary>
        /// Follows the same delete sequence as DeleteFieldInstance but without a search index
        /// update or owner events. The history records the definition name as the old value.
        /// </summary>
        public Result DeleteFieldDefinition(BrainOperationContext context, Guid fieldDefinitionId)
        {
            if (!context.Settings.IsEnabled)
                return ResultFactory<Result>.NotEnabled();
            try
            {
                context.LogTrace("f_85naeo1577WOZxZs7MXItB-", Array.Empty<string>());
                FieldDefinition fieldDefinition = context.Data.GetById<FieldDefinition>(fieldDefinitionId);
                if (fieldDefinition == null)
                {
                    return ResultFactory<Result>.Failure(new[] { "f_M31H0OVoTym5fdPnl5u69- " + fieldDefinitionId.ToString() });
                }
                context.Data.Delete(fieldDefinition);
                DeletedRecord deletedRecord = DeletedRecord.Create(fieldDefinition);
                context.Data.Insert(deletedRecord);
                context.Changes.NotifyChanging(deletedRecord, ChangeKind.Delete);
                context.Changes.NotifyChanging(fieldDefinition, ChangeKind.Insert);
                context.Changes.NotifyChanged(deletedRecord, ChangeKind.Insert);
                context.Changes.NotifyChanged(fieldDefinition, ChangeKind.Delete);

                AddHistoryEntry(
                    context,
                    fieldDefinition.Id,
                    EntityKind.FieldDefinition,
                    HistoryEntry.EventType.DeletedFieldDefinition,
                    fieldDefinition.Name,
                    (string)null
                );
                return Result.Ok(null);
            }
            catch (Exception ex)
            {
                _x__x____xxx__x_x_x___x_.LogError(LogMessage.Create(ex.Message, Array.Empty<object>()), 1864);
            }

            return ResultFactory<Result>.Failure((List<string>)null);
        }
    }
}
