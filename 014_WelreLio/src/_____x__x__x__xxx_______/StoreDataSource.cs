/*
 * Answers the base class's overridable queries by forwarding each one to the store passed in at
 * construction. None of the overrides uses its Boolean option argument. One override returns true
 * for every id. The last one reports true only when the looked-up record exists and its
 * DecimalValue equals 1.
 */
using System;
using System.Collections.Generic;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._____x__x__x__xxx_______ {
	public class StoreDataSource : ___x_xxx___x__xxxx_xx___ {
		readonly __xx___x_xxx__x__x_x__ store;
		public StoreDataSource(Guid id, __xx___x_xxx__x__x_x__ dataStore)
		: base(id) {
			store = dataStore;
		}

		protected override List<ThoughtLink> __x_xxx_xx__x__x_x_____x(HashSet<Guid> ids, Boolean option) {
			return store._xxxxxxx_xxx__x_x__x__x_(ids);
		}

		/// <summary>
		/// Returns true for any id and option without consulting the store.
		/// </summary>
		protected override bool __xxxxxxx_____x_xx__(Guid id, Boolean option) {
			return true;
		}

		protected override List<_xx_xxxx_x___x__x_x_xx__> _x__xxx_xx__x___x____xxx(HashSet<Guid> ids) {
			// The store call always receives true as its second argument here.
			return store._x__xx_xx_x____xx__xx___(ids, true);
		}

		protected override List<ThoughtLink> __x_x_x___xxx___xx__x___(Guid id, Boolean option) {
			return store.__x_x_x_xxxxx_x_xxxx_xx_(id);
		}

		protected override List<___x_____xxx__x_x_______> ___x_x__x__xx_x__xx___x_(Guid id, Boolean option) {
			return store.___xxx_xx_x__xxxxxxxxxx_(id);
		}

		protected override bool ____xx___xxx_xxx_xxxx_(Guid id) {
			// A null lookup result turns the comparison into null == 1, which is false.
			return store.___xx_x__x_xx_x_x_____(id, ____xxx__x____xx____xx__)?.DecimalValue == 1;
		}
	}
}
