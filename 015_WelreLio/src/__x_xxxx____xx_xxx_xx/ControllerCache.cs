/*
 * Holds up to 15 controllers keyed by an item's id paired with its owner's id, and creates them
 * through the resolver on demand. GetController returns the stored controller for a key. On a miss
 * it resolves a new one, initialises it with the item and stores it. The handler subscribed in the
 * constructor calls a method with false on every controller the container reports as removed;
 * Clear and Remove act on the same container.
 */
using System;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.___x_xx_xx_xx_xx_x___x__;

namespace WelreLio.__x_xxxx____xx_xxx_xx {

	public class ControllerCache {

		private const int CacheSize = 15;
		private readonly WelreLio.Core.IDependencyResolver dependencyResolver;
		private _xxx_xxxx_x__xxxxxxxx_x_<Tuple<Guid, Guid>, __x_xx_xx_x_xx_x_x_x_x_> controllers = new _xxx_xxxx_x__xxxxxxxx_x_<Tuple<Guid, Guid>, __x_xx_xx_x_xx_x_x_x_x_>(CacheSize, false);

		public ControllerCache(WelreLio.Core.IDependencyResolver resolver) {
			dependencyResolver = resolver;
			// Subscribed once here, so each removal the container reports reaches
			// OnControllerRemoved.
			controllers._x__x____x______x___xxxx += OnControllerRemoved;
		}
		
		public void Clear() {
			controllers.___xxxxx__xxxx_x_xx__();
		}
		
		private void OnControllerRemoved(object sender, __x_xx_xx_x_xx_x_x_x_x_ controller) {
			((_x_x_xx__x_____xxx_xx_)controller)._x__xxx___x__xx__x_xx___(false);
		}
		
		/// <summary>
		/// Gives false and a null controller only for a null item. Otherwise the resolved
		/// controller is initialised with the item, null and false before it is returned.
		/// </summary>
		private bool TryCreateController(___xx_xxxxx__x____xx_xx item, out __x_xx_xx_x_xx_x_x_x_x_ controller) {
			if (item != null) {
				controller = dependencyResolver.__x_xxx___xxxx__x__x_xx<_x_x_xx__x_____xxx_xx_>();
				((_x_x_xx__x_____xxx_xx_)controller).__xxx_____x__x___x_x__(item, null, false);
				return true;
			}
			controller = null;
			return false;
		}
		
		public __x_xx_xx_x_xx_x_x_x_x_ GetController(___xx_xxxxx__x____xx_xx item) {
			var ownerId = item._x_xx___x_xx_x_xxx___xx._x__xxx__xx__x_x__xx__xx;
			// The same item id under a different owner makes a separate key, and so a separate
			// controller.
			var key = new Tuple<Guid, Guid>(item._xxx_xx__xxxxxx_xx_xx_xx, ownerId);
			var controller = controllers._x_xxxx_xxxxxxxxxx_x__x_(key);
			if (controller == null) {
				if (TryCreateController(item, out controller)) {
					controllers._xx_x___x_xxxx_x___xxx(key, controller);
				}
				else {
					// Returned only when no controller could be created; nothing is stored in that
					// case.
					return null;
				}
			}
			return controller;
		}
		
		public void Remove(__x_xx_xx_x_xx_x_x_x_x_ controller) {
			// A null controller is ignored instead of being passed to the container.
			if (controller == null) {
				return;
			}
			controllers._xx_xxx_x_xx__xx_xxxxx_(controller);
		}
	}
}
