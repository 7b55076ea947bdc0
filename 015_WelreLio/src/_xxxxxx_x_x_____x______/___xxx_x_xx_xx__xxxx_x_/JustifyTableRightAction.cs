/*
 * Aligns the contents of the whole table to the right through the controller's table method. The
 * position is always the controller's current one, so useTarget is ignored. Only one text property
 * is overridden, by appending a suffix from DecodeString.
 */
using Ixlerio;
using WelreLio._xxxxxx_x_x_____x___x___x;
using WelreLio.__xx__x_xxx_x_x___x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

/// <summary>
/// An <see cref="___x_x_xxxx_xx_x_x_"/> to set the active table contents to right.
/// </summary>
[__x__x________x_x__x__x("NotesTable.JustifyTableRight")]
public class JustifyTableRightAction : ___x_x_xxxx_xx_x_x_
{
	/// <inheritdoc />
	public override string __xx__xx___xxxx__xx_____
	{
		get
		{
			return base.__xx__xx___xxxx__xx_____ + DecodeString("", "");
		}
	}

	/// <inheritdoc />
	public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx controller, bool useTarget)
	{
		// This is the same call as the other table actions, differing only in the right alignment
		// value.
		controller.__x____x_____x_xx__x_x._xxx___x_xx_x__x___x___(controller.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, Ixlerio._x__xxxxxx___xxxx___xxxx.____xxxxx);
	}

	private static string DecodeString(string value, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}

		return new string(chars);
	}
}
