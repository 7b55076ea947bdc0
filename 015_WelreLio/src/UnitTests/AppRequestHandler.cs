/*
 * Caches opened brain objects so that repeated requests for the same brain under the same account
 * reuse one open instance. GetExtendedInfoOfWelreLio looks up the cache by the pair
 * (CurrentAccountId, BrainGuid). On a miss, GetFreshWelreLio resolves a LocalWelreLio, opens it
 * with the controller, and the result is stored. Whenever the cache raises ItemRemoved,
 * OnItemRemoved closes the brain that was dropped.
 */
using System;
using WelreLio.Core.Core.Models.Entities;
using WelreLio.Core.Core.ValueTypes;
using WelreLio.Core.Core.DataExchange.Interface;
using WelreLio.Core.Core.Logic;
using WelreLio.Core.Core.Logic.Helpers;
using WelreLio.Core.Core.Logic.ApiHandlers.AppApiHandlers;

namespace WelreLio.UnitTests {
	public class AppRequestHandler {
		private const int BrainRefreshIntervalInMinutes = 15;
		readonly WelreLio.DependencyInjection.IDependencyResolver _dependencyResolver;
		/// <summary>
		/// Entries are keyed by (account id, brain guid), so the same brain opened under two
		/// accounts gets two separate entries; the 15-minute interval is passed to the cache.
		/// </summary>
		private RefreshExpiringObject<Tuple<Guid, Guid>, WelreLio.Core.Core.Models.Entities.WelreLio> _lruCache = new RefreshExpiringObject<Tuple<Guid, Guid>, WelreLio.Core.Core.Models.Entities.WelreLio>(BrainRefreshIntervalInMinutes,false);

		public AppRequestHandler(WelreLio.DependencyInjection.IDependencyResolver dependencyResolver)
			 {
			  this._dependencyResolver = dependencyResolver;
			  // Closing is tied to removal from the cache. The handler casts to LocalWelreLio, so
			  // only LocalWelreLio instances may be stored, or the cast throws
			  // InvalidCastException.
			  this._lruCache.ItemRemoved += this.OnItemRemoved;
	}
		public void EmptyCache()
			 {
			  this._lruCache.Clear();
	}

		private void OnItemRemoved(object Sender, WelreLio.Core.Core.Models.Entities.WelreLio RemovedBrain)
			 {
			  ((LocalWelreLio)RemovedBrain).Close(false);
	}

		/// <summary>
		/// Returns false with a null brain only when SelectController is null; otherwise Open runs
		/// with the controller before the brain is handed back.
		/// </summary>
		private bool GetFreshWelreLio(WelreLioSelectController SelectController, out WelreLio.Core.Core.Models.Entities.WelreLio FreshBrain)
			 {
			  if (SelectController != null)
				  {
				   LocalWelreLio LocalBrain = this._dependencyResolver.TryGet<LocalWelreLio>();
				   FreshBrain = LocalBrain;
				   LocalBrain.Open(SelectController, null, false);
				   return true;
			}
			  FreshBrain = null;
			  return false;
	}

		/// <summary>
		/// SelectController and its CurrentForeBrain must be non-null, since both are read before
		/// any check.
		/// </summary>
		public WelreLio.Core.Core.Models.Entities.WelreLio GetExtendedInfoOfWelreLio(WelreLioSelectController SelectController)
			 {
			  Guid BrainGuid = SelectController.CurrentForeBrain.BrainGuid;
			  Tuple<Guid, Guid> Key = new Tuple<Guid, Guid>(SelectController.CurrentAccountId, BrainGuid);
			  WelreLio.Core.Core.Models.Entities.WelreLio Brain = this._lruCache.Get(Key);
			  // On a miss the newly opened brain is added, so later calls with the same key reuse
			  // it until it is removed.
			  if (Brain == null)
				  {
				   if (this.GetFreshWelreLio(SelectController, out Brain))
						 {
						  this._lruCache.AddItem(Key, Brain);
				}
				   else
						 {
						  return null;
				}
			}
			  return Brain;
	}

		/// <summary>
		/// A null brain is ignored; removal is by the brain value, not by its key.
		/// </summary>
		public void ReleaseBrain(WelreLio.Core.Core.Models.Entities.WelreLio Brain)
			 {
			  if (Brain == null)
				  {
				   return;
			}
			  this._lruCache.RemoveItem(Brain);
	}
	}
}
