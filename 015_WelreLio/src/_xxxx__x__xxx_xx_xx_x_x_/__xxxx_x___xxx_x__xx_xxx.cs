/*
 * Copies another state object of the base type into this one. The constructor copies six members
 * from the source, leaves the inherited tab list unset, and wraps each source tab in a new
 * SearchTabState in its own list. Reading the inherited list always throws, with a message built
 * by a character-transform helper, and writes to it are ignored.
 */
using System;
using System.Collections.Generic;

using WelreLio._xx_xx_x__xx______x____x._________x__x__xx__x_x_x;
using WelreLio.Sys;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_;
public class __xxxx_x___xxx_x__xx_xxx : _x__xxxx__x_x_x_xxx_____
{
	public override List<_x_x___x_x_x_x_x_x__xx> _xxxx_x_xx____x_x___xx
	{
		get => throw new InvalidOperationException(
				__x____x_xxx_x__x_____x_("", "Q\në÷R"));
		set
		{ }
	}

	public List<SearchTabState> _x___x_xx__xx_x____x_x { get; set; }

	public __xxxx_x___xxx_x__xx_xxx(_x__xxxx__x_x_x_xxx_____ ___xx__xx_x_xxx_x_x__)
	{
		__xx__x_x________xx__x__ = ___xx__xx_x_xxx_x_x__.__xx__x_x________xx__x__;
		_xx___x_x_x_xxxx_xx_x_xx = ___xx__xx_x_xxx_x_x__._xx___x_x_x_xxxx_xx_x_xx;
		__x___xx_x_x__x__x_x___ = ___xx__xx_x_xxx_x_x__.__x___xx_x_x__x__x_x___;
		__x__x___x_x_x__xxx___xx = ___xx__xx_x_xxx_x_x__.__x__x___x_x_x__xxx___xx;
		// This goes through the empty setter, so nothing is stored.
		_xxxx_x_xx____x_x___xx = null;
		_xxxx_xx____xxx__xx_x__x = ___xx__xx_x_xxx_x_x__._xxxx_xx____xxx__xx_x__x;
		_x_x_xx___xxx__x_x___xxx = ___xx__xx_x_xxx_x_x__._x_x_xx___xxx__x_x___xxx;
		_____xx___xx_x___x_x_xx_ = ___xx__xx_x_xxx_x_x__._____xx___xx_x___x_x_xx_;
		_x___x_xx__xx_x____x_x = new();
		// If the source is also this type, this read throws.
		foreach (var _x_xxx__xxx_x_xx_x__ in ___xx__xx_x_xxx_x_x__._xxxx_x_xx____x_x___xx)
			_x___x_xx__xx_x____x_x.Add(new SearchTabState(_x_xxx__xxx_x_xx_x__));
	}

	private static string __x____x_xxx_x__x_____x_(string _xxxxxx___x_xx__x_xxx__x, string _xx_x_x___xxxx_x__xxxx__)
	{
		// The key is the sum of the first four characters, cut to a char, so the string needs at
		// least four characters.
		var ___xxxxx_x_x__x_xxxx_x = (char)(_xx_x_x___xxxx_x__xxxx__[0] + _xx_x_x___xxxx_x__xxxx__[1] +
				_xx_x_x___xxxx_x__xxxx__[2] + _xx_x_x___xxxx_x__xxxx__[3]);
		var _xxx__x_x_x__x_____ = _xxxxxx___x_xx__x_xxx__x.ToCharArray();
		// By precedence, the modulo runs before the XOR, giving (key + index * 7) % 255 for each
		// character.
		for (var ___ = 0; ___ < _xxx__x_x_x__x_____.Length; ___++) _xxx__x_x_x__x_____[___] =
				(char)(_xxx__x_x_x__x_____[___] ^ (___xxxxx_x_x__x_xxxx_x + ___ * 7) % 255);
		return new string(_xxx__x_x_x__x_____);
	}
}
