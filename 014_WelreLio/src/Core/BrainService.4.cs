/*
 * Saves and deletes custom field definitions in the session's store, and each method first
 * requires edit permission. Both methods record undo and redo entries on the context's undo/redo
 * tracker and write a status history entry through StatusHistoryInsert before returning a success
 * reply. Any exception is logged and becomes a failure reply with no messages. Saving picks insert
 * or update by first looking up the id in the store. Deleting removes the definition and saves a
 * summary record built from it.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common.Logging;
using WelreLio.Core.Api;
using WelreLio.Core.Model;
using WelreLio.Core.Model.History;

namespace WelreLio.Core
{
    public partial class BrainService
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>Creates a new custom field definition, or updates the existing one with the same id.</summary>
        /// <param name="context">The context the operation runs in.</param>
        /// <param name="fieldDefinition">The field definition to create or update.</param>
        /// <returns>An empty reply if the call succeeded.</returns>
        public AddCustomFieldDefinitionReply SaveCustomFieldDefinition(SessionContext context, CustomFieldDefinition fieldDefinition)
        {
            // The permission check sits outside the try, so an unauthorized caller gets an
            // Unauthorized reply before anything is read or written.
            if (!context.Permissions.CanEdit)
                return Response<AddCustomFieldDefinitionReply>.Unauthorized();

            try
            {
                // A null result means no definition with this id is stored, which selects the
                // create path; otherwise this is the stored copy from before the change.
                var dataDefinition = context.Store.Get<CustomFieldDefinition>(fieldDefinition.Id);

                HistoryOperationType operationType;
                if (dataDefinition == null)
                {
                    context.Log(DecryptString("¢\u0090bb:XPLQC[\u0003%66\u0005,\n\u0010\u0014êâæðÏÉ", ""), Array.Empty<string>());
                    // The undo entry for a create is a delete of the new definition and the redo
                    // entry re-inserts it; both are recorded before the save.
                    context.UndoRedo.AddUndo<CustomFieldDefinition>(fieldDefinition, UndoOperation.Delete);
                    context.UndoRedo.AddRedo<CustomFieldDefinition>(fieldDefinition, UndoOperation.Insert);
                    context.Store.Save<CustomFieldDefinition>(fieldDefinition);
                    operationType = HistoryOperationType.CreatedFieldDefinition;
                }
                else
                {
                    context.Log(DecryptString("ôÆËÙ\u0093\u0089¤¶°\u0086\u009E¨\u009C\u0099hoV|FN@\\H*%?", ""), Array.Empty<string>());
                    // Undo keeps the stored copy, so undoing restores the old values, while redo
                    // keeps the incoming definition; the store update runs between the two.
                    context.UndoRedo.AddUndo<CustomFieldDefinition>(dataDefinition, UndoOperation.Update);
                    context.Store.Update<CustomFieldDefinition>(fieldDefinition, true, false);
                    context.UndoRedo.AddRedo<CustomFieldDefinition>(fieldDefinition, UndoOperation.Update);
                    operationType = HistoryOperationType.ChangedFieldDefinition;
                }

                // The old name comes from the stored copy and is null on create, so history gets
                // null and the new name for a create, and old and new names for a change.
                StatusHistoryInsert(context, fieldDefinition.Id, HistoryStatusCategory.CustomFieldDefinition, operationType, dataDefinition?.Name, fieldDefinition.Name);


                return AddCustomFieldDefinitionReply.Success(null);
            }
            catch (Exception ex)
            {
                // Failures from the store, the undo tracker or the history insert all end here,
                // are logged with a numeric code, and fall through to the failure reply.
                _xx_x_xxx_xxxx__x_x__xx.LogError(LogMessage.Format(ex.Message), 1825);
            }
            return Response<AddCustomFieldDefinitionReply>.Failure((List<string>)null);
        }

        /// <summary>Deletes a custom field definition.</summary>
        /// <param name="context">The context the operation runs in.</param>
        /// <param name="customFieldDefinitionId">The id of the custom field definition to delete.</param>
        /// <returns>An empty reply if the call succeeded.</returns>
        public AddCustomFieldDefinitionReply DeleteCustomFieldDefinition(SessionContext context, Guid customFieldDefinitionId)
        {
            if (!context.Permissions.CanEdit)
                return Response<AddCustomFieldDefinitionReply>.Unauthorized();

            try
            {
                context.Log(DecryptString("", "ö\u000F´Õu%("), Array.Empty<string>());
                var dataDefinition = context.Store.Get<CustomFieldDefinition>(customFieldDefinitionId);

                // An unknown id returns a failure whose message ends with that id, before anything
                // is changed.
                if (dataDefinition == null)
                    return Response<AddCustomFieldDefinitionReply>.Failure(new[]
                    { 
                        DecryptString("ÏùòòÁ\u008C÷ß§¡¡¿©\u008D\u0084\u009CÙog{6{K^\\]`}n", "") + customFieldDefinitionId.ToString()
                    });

                context.Store.Delete<CustomFieldDefinition>(dataDefinition);

                // The summary is built from the definition just deleted and saved in its place.
                var cfDefinitionSummary = CustomFieldDefinitionSummary.Create(dataDefinition);

                context.Store.Save<CustomFieldDefinitionSummary>(cfDefinitionSummary);
                // Undo deletes the summary and re-inserts the definition; redo reverses this by
                // inserting the summary and deleting the definition again.
                context.UndoRedo.AddUndo<CustomFieldDefinitionSummary>(cfDefinitionSummary, UndoOperation.Delete);
                context.UndoRedo.AddUndo<CustomFieldDefinition>(dataDefinition, UndoOperation.Insert);
                context.UndoRedo.AddRedo<CustomFieldDefinitionSummary>(cfDefinitionSummary, UndoOperation.Insert);
                context.UndoRedo.AddRedo<CustomFieldDefinition>(dataDefinition, UndoOperation.Delete);

                // The deleted definition's name is recorded as the old value and null as the new
                // one.
                StatusHistoryInsert(context, dataDefinition.Id, HistoryStatusCategory.CustomFieldDefinition
                  , HistoryOperationType.DeletedFieldDefinition, dataDefinition.Name, null);

                return AddCustomFieldDefinitionReply.Success(null);
            }
            catch (Exception ex)
            {
                _xx_x_xxx_xxxx__x_x__xx.LogError(LogMessage.Format(ex.Message), 1864);
            }

            return Response<AddCustomFieldDefinitionReply>.Failure((List<string>)null);
        }
    }
}
