namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	using _xx_x__x___xx_xx____x_x__xx;
	using _xx_x__x____x_____x_x_xx_x_;
	using _x___x______xx_xxx_x_____x___;
	using _xx_xxx_x_xx___x__xx___x__x;
	using _xx___x__xx_xx____x_xxx__x_;
	using _xxx_xx_x_x_x_x___xxx__xxx_;
	using SkiaSharp;
	using WelreLio.__x_______xx__xx_____x___x_;
	using WelreLio._xx____xxx_x__x__xxxx___;
	using WelreLio._xx_____xxx_xx__x_xxxx_;
	using WelreLio._xx_x__xx___xxx__xxx__x_;
	using WelreLio._xx_x__xx_x___x_x__x_xxxx;
	using WelreLio._xx_x_xx_xx_xxxxxx_x___x;
	using WelreLio._xx_x_xx_xxx_x__xxxx_xxx;
	using WelreLio._xx_x_xx_xxxx_xxx___x__x;
	using WelreLio._xx___xx___xx___xxx__x_x;
	using WelreLio._x______xxxx_x_x__x;
	using WelreLio._x______xxxx_x_x__x_xx_;
	using WelreLio._xx_xx_x__xxxxx_x____xx;
	using WelreLio._xx_xxxx__xx___x__xx__;
	using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
	using _xxx_x_x___xx__xx__x__x__;
	using Xwt;

	public class CommandedKeyBinding : IInputBinding
	{
		#region Properties

		public KeyboardKey ___xx___x_xx__xxxx__xxx_ { get; set; }

		public KeyboardKeyModifiers ___x___x___x_x_x__xx_x__ { get; set; }

		#endregion

		#region Constructors

		public CommandedKeyBinding(KeyboardKeyModifiers modifiers, KeyboardKey key)
		{
			___xx___x_xx__xxxx__xxx_ = key;
			___x___x___x_x_x__xx_x__ = modifiers;
		}

		public CommandedKeyBinding()
		{
		}

		#endregion
	}
}
