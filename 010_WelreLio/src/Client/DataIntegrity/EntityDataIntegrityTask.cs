/*
 * Base for a check that the runner calls once per entity of type T.
 */
using WelreLio.Core.Data;
using WelreLio.Core.Model;

namespace WelreLio.Client.DataIntegrity
{
	internal abstract class EntityDataIntegrityTask<T> where T : SyncEntityBase
	{
		public abstract void Process(DataIntegrityRunContext runContext, T entity);
	}
}
