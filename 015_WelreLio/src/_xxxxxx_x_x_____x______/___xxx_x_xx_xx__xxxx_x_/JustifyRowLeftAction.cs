/*
 * Aligns the contents of a row to the left through the controller's row method, with the same
 * target handling as the other row actions. A non-null _x___x_xxxx___x_x_x__ decides availability
 * through its negated flag, forces the execute check to pass and can supply the position. Both
 * text properties append a suffix from DecodeString to the inherited text.
 */
using Ixlerio;
using WelreLio._xxxxxx_x_x_____x___x___x;
using WelreLio.__xx__x_xxx_x_x___x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

/// <summary>
/// An <see cref="___x_x_xxxx_xx_x_x_"/> to set the active row contents to left.
/// </summary>
[__x__x________x_x__x__x("NotesTable.JustifyRowLeft")]
public class JustifyRowLeftAction : ___x_x_xxxx_xx_x_x_
{
	/// <inheritdoc />
	public override string _x___xxx_xxx_x__x_x___xx
	{
		get
		{
			if (_x___x_xxxx___x_x_x__ == null)
			{
				return base._x___xxx_xxx_x__x_x___xx;
			}

			return base._x___xxx_xxx_x__x_x___xx + DecodeString("ÝÏÃÐÒ¬®", "");
		}
	}

	/// <inheritdoc />
	public override string __xx__xx___xxxx__xx_____
	{
		get
		{
			return base.__xx__xx___xxxx__xx_____ + DecodeString("¼ocprLN", "RÑ)±`ðÓ");
		}
	}

	/// <inheritdoc />
	public override bool ___x__x_x___xxx__xxx_x__(____x__x_xx_x____xxx___x context)
	{
		if (_x___x_xxxx___x_x_x__ != null)
		{
			return !_x___x_xxxx___x_x_x__._xx_xxx____xxx__xxxxx_;
		}

		return base.___x__x_x___xxx__xxx_x__(context);
	}

	/// <inheritdoc />
	public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
	{
		return _x___x_xxxx___x_x_x__ != null || (base.___x_xxxx_xxx_xxxxxxx___(context) && _xx_x_x__xx_xxx_x_x_);
	}

	/// <inheritdoc />
	public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx controller, bool useTarget)
	{
		Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ position = controller.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_;
		// The target position is used only when useTarget is true and _x___x_xxxx___x_x_x__ is
		// non-null; if either is missing, the controller's position is kept.
		if (useTarget && _x___x_xxxx___x_x_x__ != null)
		{
			position = _x___x_xxxx___x_x_x__._x__xx_x__xxxxxxx_x_x___;
		}

		controller.__x____x_____x_xx__x_x.____x_xxx__xxxx_x_x_xxxx(position, _x__xxxxxx___xxxx___xxxx.______x__xx_x__x_xx__xx);
	}

	private static string DecodeString(string value, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			// The mask is reduced modulo 255, so it stays within 0 to 254 and the resulting
			// character keeps the high byte of the input character.
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}

		return new string(chars);
	}
}
