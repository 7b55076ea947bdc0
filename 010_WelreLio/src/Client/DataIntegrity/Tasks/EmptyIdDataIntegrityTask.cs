/*
 * Deletes any T whose Id is Guid.Empty on the current connection and adds a minor-cleanup message,
 * which the run returns once however many rows were deleted.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Client.DataIntegrity.Tasks
{
	internal abstract class EmptyIdDataIntegrityTask<T> : EntityDataIntegrityTask<T> where T : SyncEntityBase, new()
	{
		public override void Process(DataIntegrityRunContext runContext, T entity)
		{
			if (entity.Id == Guid.Empty)
			{
				runContext.DataConnection.Delete(entity);
				runContext.Messages.Add(Localization.GetText("DataIntegrity.MinorCleanupPerformed"));
			}
		}
	}
}
