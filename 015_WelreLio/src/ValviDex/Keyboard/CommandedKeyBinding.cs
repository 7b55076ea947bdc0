using Xwt;
using Newtonsoft.Json;
using WelreLio.Core.Models;

namespace WelreLio.ValviDex.Keyboard
{
	public class CommandedKeyBinding : IInputBinding
	{
		public KeyboardKey _x_xxx_xx__x__x_xx__x___ { get; set; }

		public KeyboardKeyModifiers _____xxxx_x______x_xx__x { get; set; }

		public CommandedKeyBinding(KeyboardKeyModifiers modifiers, KeyboardKey key)
		{
			this._x_xxx_xx__x__x_xx__x___ = key;
			this._____xxxx_x______x_xx__x = modifiers;
		}

		public CommandedKeyBinding()
		{
		}
	}
}
