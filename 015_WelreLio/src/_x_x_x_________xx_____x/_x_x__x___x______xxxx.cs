/*
 * Plain IInputBinding holding one key and its modifiers. The two-argument constructor takes the
 * modifiers first, and the parameterless one leaves both at their defaults.
 */
using Xwt;
namespace WelreLio._x_x_x_________xx_____x;
public class _x_x__x___x______xxxx : IInputBinding
{
	public KeyboardKey _xx__x____xx__x_x__xx_x
	{
		get;
		set;
	}

	public KeyboardKeyModifiers __xx__xx_xxx______xx__x
	{
		get;
		set;
	}

	public _x_x__x___x______xxxx(KeyboardKeyModifiers modifiers, KeyboardKey key)
	{
		_xx__x____xx__x_x__xx_x = key;
		__xx__xx_xxx______xx__x = modifiers;
	}

	public _x_x__x___x______xxxx()
	{
	}
}
