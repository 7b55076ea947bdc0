/*
 * Copies a __x__xx_xx_x__xxx_x_x__x, carrying its plain fields over unchanged and rebuilding its
 * item list as SearchTabState objects, one for each source entry.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

public class _x__xxx_xxx_xxx_____x_x : __x__xx_xx_x__xxx_x_x__x
{
	public List<SearchTabState> _x_xxxx_x__xx_x__xx__x_x { get; set; }
	public override List<_xxx___xx_x_xx_xxx_x_x__> __xx__xx__x_x_____x_xxx {
		// Any read of the inherited list throws and points callers to the SearchTabState list
		// instead; the empty setter discards whatever is assigned.
		get => throw new InvalidOperationException("Please use "+nameof(_x_xxxx_x__xx_x__xx__x_x)+"!");
		set { }
	}

	public _x__xxx_xxx_xxx_____x_x(__x__xx_xx_x__xxx_x_x__x source)
	{
		_xx_______xx___x__xxx_x_ = source._xx_______xx___x__xxx_x_;
		___x_xx_x__xx_x_xxx_xxx_ = source.___x_xx_x__xx_x_xxx_xxx_;
		____x_x_x__x_____x__x = source.____x_x_x__x_____x__x;
		___xx___x__x_xxx_x_xx___ = source.___xx___x__x_xxx_x_xx___;
		__xx__xx__x_x_____x_xxx = null;
		_x_x__x__xx_xxx_xx___x_ = source._x_x__x__xx_xxx_xx___x_;
		___xxx__x_xxxxxx_xx__ = source.___xxx__x_xxxxxx_xx__;
		___x__x__xx__xx_x_xx___x = source.___x__x__xx__xx_x_xx___x;
		_x_xxxx_x__xx_x__xx__x_x = new();
		// Keeps the source order; a null source list makes foreach throw here.
		foreach (var state in source.__xx__xx__x_x_____x_xxx) {
			_x_xxxx_x__xx_x__xx__x_x.Add(new(state));
		}
	}
}
