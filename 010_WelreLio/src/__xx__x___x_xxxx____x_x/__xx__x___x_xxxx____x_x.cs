/*
 * Declares the namespace's enums, each member with an explicit integer value. Reordering members
 * therefore leaves stored or compared numbers unchanged, while renumbering a member changes them.
 */
using WelreLio.__xxxx_x__xx_x_xx_x_x___;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
	public enum ClientLayout
	{
		________xx_____x_____xxx = 0,
		_x_x_xx_xx________xx__ = 1,
		___x_xx____x_x_____xxxx = 2,
		_x_____xx__x_x__x_x_x___ = 3,
	}

	public enum __xx_x__x__xxx____x_xx
	{
		_x_x_x_xxx_x_x__xxx__x_ = 0,
		___xxx_____x___x_x_xx__ = 1,
		______xxx___xx_x_x_x___ = 2,
		__xxx_xx___xxx_xxxx_x_xx = 3,
	}

	public enum ___xx__xxxxx___xx_xx___
	{
		_xx___xxx___x__xx_x__xx_ = 0,
		__x_x_x_xx__xxxxx___x = 1,
	}

	public enum SuggestionMode
	{
		__x___x__xx_xx__x__xx__ = 0,
		_____x_xx_x___xx_x__x_xx = 1,
		___xxx_x__xx_xx__x_x___x = 2,
		_xxxxx___x_xx_x__x__x___ = 3,
	}

	// __xx_xxx__x__x_xx__x_xx_ (Undefined = 0 ... Finished = 11) is not declared here: it is SyncPhase of
	// Client/ClientEnums.cs: the same enum member for member; no file reads either.

	public enum ___x_x___xx___x_xxx_x___
	{
		/// <summary>
		/// The only negative value among these enums. default() of this type yields the member at
		/// 0, not this one.
		/// </summary>
		_xx_xxx_x__x__x_xx__xx_x = -1,
		_x____x___xxx___xxxxx__ = 0,
		_xxx_x_xxx__xxxx___xxxxx = 1,
		__xxxxxx___x_xxx_xxxxx_x = 2,
		_xxxx__xx_x___x___xx__xx = 3,
	}

	public enum ____xxxxx__xxxxxxx__xx_
	{
		_xx_x_xxxx_____x_xx____x = 0,
		_xxx_____xxx__xx_xx___xx = 1,
		_xx_xx_xxx_x_____xxxx___ = 2,
	}

	public enum ___x___x____x_xx_xx____
	{
		_x_____x_xxxxxx____xx___ = 0,
		_xx__xx__x_xx_x__x_xxxxx = 1,
		__x__xxxxx__xx_x_x__xx = 2,
	}

	public enum ___x__x_xxxxxx_x__x__
	{
		_x___xxxxx_xx__x_x__x_x_ = 0,
		_x___xx__xxx___xx_x_x_xx = 1,
		___xxxx_x_x______xx_____ = 2,
	}

	public enum ClientTheme
	{
		/// <summary>
		/// Members run 0 to 3 without gaps, as in every enum here apart from the one that includes
		/// -1.
		/// </summary>
		___x__xxxx____x_x_x_x_ = 0,
		_x____xx_x__xxxxx_x_x_ = 1,
		__x__xx__xx_________xxx_ = 2,
		___xx___xxxxxx_xxx____x_ = 3,
	}
}
