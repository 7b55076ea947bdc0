/*
 * Saves and deletes field definitions while keeping the sync queue and the modification history in
 * step with the database. Both methods first require modify permission on the context and return a
 * forbidden result without it. A save looks the definition up by id to decide between insert and
 * update. A delete removes the row, stores a tombstone and queues both changes. Each path drops
 * any conflicting queued change for the same entity before adding its own, then records a
 * modification entry; exceptions are logged with a numeric code and become a failure result with
 * no messages.
 */
using WelreLio.Core.Entities;

namespace WelreLio.Core
{

	public partial class BrainService
	{
		public WelreLio.Core.Results.OperationResult SaveFieldDefinition(BrainContext context, WelreLio.Core.Entities.FieldDefinition fieldDefinition)
		{
			// The permission check runs before any lookup or write, so a forbidden call leaves the
			// database and queue untouched.
			if (!context.Permissions.CanModify)
			{
				return WelreLio.Core.Results.Result<WelreLio.Core.Results.OperationResult>.Forbidden();
			}
			try
			{
				WelreLio.Core.Entities.FieldDefinition existing = context.Database.Find<WelreLio.Core.Entities.FieldDefinition>(fieldDefinition.Id);
				WelreLio.Core.Entities.Modification.ModificationType modificationType;
				// A null lookup means no stored row has this id, so the definition is treated as
				// new and inserted.
				if (existing == null)
				{
					context.LogAction(DecodeString("FtEG\u0001uO!*&<&\u000E\u000B\u0019\u0018Çï÷ññÏÙÝÔ¬", "þ ~u\u001Cwy\u0080"), System.Array.Empty<string>());
					// A queued Delete for the same definition is removed before the Insert is
					// queued, so the queue never holds both for it.
					context.SyncQueue.RemoveChange<WelreLio.Core.Entities.FieldDefinition>(fieldDefinition, WelreLio.Core.Entities.ChangeOperation.Delete);
					context.SyncQueue.AddChange<WelreLio.Core.Entities.FieldDefinition>(fieldDefinition, WelreLio.Core.Entities.ChangeOperation.Insert);
					context.Database.Insert<WelreLio.Core.Entities.FieldDefinition>(fieldDefinition);
					modificationType = WelreLio.Core.Entities.Modification.ModificationType.CreatedFieldDefinition;
				}
				else
				{
					context.LogAction(DecodeString("", "Û\u0016pp¦{rdU·üÞ\u009C"), System.Array.Empty<string>());
					// The pending Update is removed using the stored copy, and a fresh Update with
					// the new values is queued after the write, leaving a single pending Update.
					context.SyncQueue.RemoveChange<WelreLio.Core.Entities.FieldDefinition>(existing, WelreLio.Core.Entities.ChangeOperation.Update);
					context.Database.Update<WelreLio.Core.Entities.FieldDefinition>(fieldDefinition, true, false);
					context.SyncQueue.AddChange<WelreLio.Core.Entities.FieldDefinition>(fieldDefinition, WelreLio.Core.Entities.ChangeOperation.Update);
					modificationType = WelreLio.Core.Entities.Modification.ModificationType.ChangedFieldDefinition;
				}
				// The old name is null for a creation, so creating "B" records null to "B", while
				// renaming "A" to "B" records "A" to "B".
				RecordModification(context, fieldDefinition.Id, WelreLio.Core.Entities.EntityKind.FieldDefinition, modificationType, existing?.Name, fieldDefinition.Name);
				return WelreLio.Core.Results.OperationResult.Success(null);
			}
			catch (System.Exception ex)
			{
				__xx_x_xxx_xxx___xx_x__x.Error(WelreLio.Sys.Logging.LogText.Format(ex.Message, System.Array.Empty<object>()), 1825);
			}
			// Reached only after an exception, and it carries a null message list.
			return WelreLio.Core.Results.Result<WelreLio.Core.Results.OperationResult>.Failure((System.Collections.Generic.List<string>)null);
		}

		public WelreLio.Core.Results.OperationResult DeleteFieldDefinition(BrainContext context, global::System.Guid fieldDefinitionId)
		{
			if (!context.Permissions.CanModify)
			{
				return WelreLio.Core.Results.Result<WelreLio.Core.Results.OperationResult>.Forbidden();
			}
			try
			{
				context.LogAction(DecodeString("", "Gcc3Õý\u009A\u00161HvÖ`Ô"), System.Array.Empty<string>());
				WelreLio.Core.Entities.FieldDefinition existing = context.Database.Find<WelreLio.Core.Entities.FieldDefinition>(fieldDefinitionId);
				if (existing == null)
				{
					// An unknown id fails with a message ending in that id, before anything is
					// deleted or queued.
					return WelreLio.Core.Results.Result<WelreLio.Core.Results.OperationResult>.Failure(new string[]
					{
						DecodeString("àÄÑ×¦é\u0094²¸\u008C\u0082\u009A\u008Ekf~7pJX\u0013\\.=!2}^K", "NÑÚ«Só«)\u0019ÐÞÑ\"Ð") + fieldDefinitionId.ToString()
					});
				}
				context.Database.Delete<WelreLio.Core.Entities.FieldDefinition>(existing);
				WelreLio.Core.Entities.Tombstone tombstone = WelreLio.Core.Entities.Tombstone.Create(existing);
				context.Database.Insert<WelreLio.Core.Entities.Tombstone>(tombstone);
				// A pending Delete for the tombstone and a pending Insert for the definition are
				// cleared first, then the tombstone's Insert and the definition's Delete are
				// queued.
				context.SyncQueue.RemoveChange<WelreLio.Core.Entities.Tombstone>(tombstone, WelreLio.Core.Entities.ChangeOperation.Delete);
				context.SyncQueue.RemoveChange<WelreLio.Core.Entities.FieldDefinition>(existing, WelreLio.Core.Entities.ChangeOperation.Insert);
				context.SyncQueue.AddChange<WelreLio.Core.Entities.Tombstone>(tombstone, WelreLio.Core.Entities.ChangeOperation.Insert);
				context.SyncQueue.AddChange<WelreLio.Core.Entities.FieldDefinition>(existing, WelreLio.Core.Entities.ChangeOperation.Delete);
				// A null new name marks this entry as a deletion.
				RecordModification(context, existing.Id, WelreLio.Core.Entities.EntityKind.FieldDefinition, WelreLio.Core.Entities.Modification.ModificationType.DeletedFieldDefinition, existing.Name, (System.String)null);
				return WelreLio.Core.Results.OperationResult.Success(null);
			}
			catch (System.Exception ex)
			{
				__xx_x_xxx_xxx___xx_x__x.Error(WelreLio.Sys.Logging.LogText.Format(ex.Message, System.Array.Empty<object>()), 1864);
			}
			return WelreLio.Core.Results.Result<WelreLio.Core.Results.OperationResult>.Failure((System.Collections.Generic.List<string>)null);
		}
	}
}
