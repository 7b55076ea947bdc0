/*
 * Abstract action applied to one sync-derived entity during integrity checking.
 */
using WelreLio.Client.Integrity.Checks;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x;

internal abstract class CacheAction<T> where T : WelreLio.Core.Model.SyncEntityBase
 {
	/// <summary>
	/// Subclasses define the per-entity work.
	/// </summary>
	public abstract void Execute(IntegrityCheckContext context, T entity);
}
