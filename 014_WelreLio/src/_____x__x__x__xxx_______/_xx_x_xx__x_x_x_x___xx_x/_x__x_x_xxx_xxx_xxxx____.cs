/*
 * Holds an id, a target type and a kind. Instances can only be built through the static factories
 * because the constructor is private. Three factories take a bare Guid, each fixing its own target
 * type with the kind Undefined, and the fourth copies both id and kind from an existing item. The
 * two instance methods call the base implementation and return this, so calls can be chained on
 * the derived type.
 */
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using System;

namespace WelreLio._____x__x__x__xxx_______._xx_x_xx__x_x_x_x___xx_x
{
	public sealed class _x__x_x_xxx_xxx_xxxx____ : _xxxx_xxxx_________x_x
	{
		public __xxx_xx_x______x____x__ _xx__x__x__x__xxxxx__xx_ { get; }
		public _____xx___xx_xx__xx_xx_x _x___xxx____xx___xx____ { get; }

		public static _x__x_x_xxx_xxx_xxxx____ ___x__xxxxxxx_x____x_x(Guid id)
		{
			return new _x__x_x_xxx_xxx_xxxx____(id, _____xx___xx_xx__xx_xx_x.___xxxx_____xx____xxxx__, __xxx_xx_x______x____x__.Undefined);
		}

		public static _x__x_x_xxx_xxx_xxxx____ _______xxx_xxxxx_xx_xxx(Guid id)
		{
			return new _x__x_x_xxx_xxx_xxxx____(id, _____xx___xx_xx__xx_xx_x.__x_xx_xx___xx_xx_xxx_xx, __xxx_xx_x______x____x__.Undefined);
		}

		public static _x__x_x_xxx_xxx_xxxx____ _xxx____x_____x_x_____(Guid id)
		{
			return new _x__x_x_xxx_xxx_xxxx____(id, _____xx___xx_xx__xx_xx_x._x_x__x_xxx_x__xxxxxxx__, __xxx_xx_x______x____x__.Undefined);
		}

		/// <summary>
		/// This is the only factory that takes the kind from its argument instead of fixing it to
		/// Undefined.
		/// </summary>
		public static _x__x_x_xxx_xxx_xxxx____ _x_xxxxxxx_x__xxxx____x_(_xx_xxxx_x___x__x_x_xx__ item)
		{
			return new _x__x_x_xxx_xxx_xxxx____(item.Id, _____xx___xx_xx__xx_xx_x._x__x__x_x_xxx_xx____xx, item.Kind);
		}

		private _x__x_x_xxx_xxx_xxxx____(Guid id, _____xx___xx_xx__xx_xx_x targetType,
			__xxx_xx_x______x____x__ kind) : base(id)
		{
			_x___xxx____xx___xx____ = targetType;
			_xx__x__x__x__xxxxx__xx_ = kind;
		}

		public _x__x_x_xxx_xxx_xxxx____ _x__x__xxxx__xx______()
		{
			base._x__x__xxxx__xx______();
			return this;
		}

		public _x__x_x_xxx_xxx_xxxx____ _xx_x_x_x_xx_x_x_____x()
		{
			base._xx_x_x_x_xx_x_x_____x();
			return this;
		}
	}
}
