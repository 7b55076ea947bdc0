/*
 * Saves and deletes field definitions in a brain context, refusing both when its access cannot
 * write. Each operation opens a change with BeginChange, records matching undo and redo entries
 * with the UndoManager, changes the repository, then passes the old and new names to LogChange.
 * Saving inserts when no stored definition has the given Id and updates otherwise. Deleting
 * removes the definition and inserts a tombstone built from it. Any exception is logged with a
 * fixed number and becomes a failure result with no messages.
 */
#pragma warning disable CS8618

using System;
using System.Collections.Generic;
using WelreLio.Logging;
using WelreLio.Engine.Model;
using WelreLio.Engine.Results;

namespace WelreLio.Engine
{
    public partial class FieldDefinitionOperations
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        private static readonly LogManager.ILogger Log = LogManager.GetLogger("Welrelio", "FieldDefiniton");

        public OperationResult SaveFieldDefinition(BrainContext brain, FieldDefinition fieldDefinition)
        {
            if (!brain.Access.CanWrite)
                return ResultFactory<OperationResult>.ReadOnly();

            try
            {
                // The Id lookup alone chooses between insert and update, so a definition with an
                // unknown Id is inserted even if its name matches a stored one.
                var existing = brain.Repository.Find<FieldDefinition>(fieldDefinition.Id);

                ChangeLogEntry.ChangeType changeType;
                if (existing == null)
                {
                    brain.BeginChange(Decode("\u00A0\u0092`d<ZRBOAY\u0005#44;\"\u0008\u0012\u0012ìàäþñË", ""));

                    // Undoing an insert means deleting the new definition, and redoing it means
                    // inserting it again.
                    brain.UndoManager.AddUndo<FieldDefinition>(fieldDefinition, OperationType.Delete);

                    brain.UndoManager.AddRedo<FieldDefinition>(fieldDefinition, OperationType.Insert);

                    brain.Repository.Insert<FieldDefinition>(fieldDefinition);

                    changeType = ChangeLogEntry.ChangeType.CreatedFieldDefinition;
                }
                else
                {
                    brain.BeginChange(Decode("+ëèü´ìÇËßÛ½\u008D»¼\u008C\u0083ª\u0090\u009Ame{mIH@", ""));

                    // The undo entry holds the stored copy found before the update, so undo
                    // restores the previous values, while the redo entry holds the incoming one.
                    brain.UndoManager.AddUndo<FieldDefinition>(existing, OperationType.Update);

                    brain.Repository.Update<FieldDefinition>(fieldDefinition, true, false);

                    brain.UndoManager.AddRedo<FieldDefinition>(fieldDefinition, OperationType.Update);

                    changeType = ChangeLogEntry.ChangeType.ChangedFieldDefinition;
                }

                // For a new definition existing is null, so the old name passed here is null.
                LogChange
                    (brain, fieldDefinition.Id, 
                    
                    EntityType.FieldDefinition,
                        
                    changeType, existing?.Name,
                    
                    fieldDefinition.Name);

                return OperationResult.Success(null);
            }
            catch (Exception by)
            {
                Log.Error(
                
                    MessageFormatter.Format(by.Message), 1825
                    
                );
            }

            // Reached only after a caught exception, and the failure carries a null message list.
            return ResultFactory<OperationResult>.Failure((List<string>)null);
        }

        public OperationResult DeleteFieldDefinition(BrainContext brain, Guid fieldDefinitionId) 
        {
            if (!brain.Access.CanWrite)
                return ResultFactory<OperationResult>.ReadOnly();

            try
            {
                brain.BeginChange(Decode("k+(<t%\r\u0003\u0013\táÍûüÌÃêÐÚª¤¸¬¶\u0089\u0083", "Þr°< .\u0094ì7"));

                var existing = brain.Repository.Find<FieldDefinition>(fieldDefinitionId);

                // The failure message ends with the Id that was not found.
                if (existing == null)
                    return ResultFactory<OperationResult>.Failure(new string[]{Decode("\u0005#44;F)\u0011\u001Dëçùã÷ÊÂ\u0093Ô®¼ï°²\u0091\u0085\u0096Ù;(", "Ú\u0081³3cRËÅ\u000Bæ£Ø") + fieldDefinitionId.ToString()});
                   
                brain.Repository.Delete<FieldDefinition>(existing);

                var tombstone = FieldDefinitionTombstone.Create(existing);

                brain.Repository.Insert<FieldDefinitionTombstone>(tombstone);

                // Undo reverses both steps by deleting the tombstone and inserting the definition
                // back, and redo repeats the definition delete and the tombstone insert.
                brain.UndoManager.AddUndo<FieldDefinitionTombstone>(tombstone, OperationType.Delete);
               
                brain.UndoManager.AddUndo<FieldDefinition>(existing, OperationType.Insert);
                
                brain.UndoManager.AddRedo<FieldDefinitionTombstone>(tombstone, OperationType.Insert);
                
                brain.UndoManager.AddRedo<FieldDefinition>(existing, OperationType.Delete);

                // The new name is null because the definition no longer exists.
                LogChange(

                    brain, existing.Id, 

                    EntityType.FieldDefinition,

                    ChangeLogEntry.ChangeType.DeletedFieldDefinition,

                    existing.Name, (string)null);

                return OperationResult.Success(null);
            }
            catch (Exception by)
            {
                Log.Error(

                    MessageFormatter.Format(by.Message), 1864
                );
            }

            return ResultFactory<OperationResult>.Failure((List<string>)null);
        }
     }
}
