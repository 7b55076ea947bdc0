/*
 * Base class for table-theme commands, built like the notes-theme base but backed by a different
 * static theme reference. Subclasses override RunThemeCommand, which the protected execute
 * override calls, and reach the theme through CurrentTableTheme. The check needs that reference
 * set and arguments that are either absent or carry a non-empty list. The logger, file extension
 * and file pattern are static, so every subclass shares them.
 */
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx______xxxxx_xx__xxx_._x_xx__xx_x_xxxx_xx_x_;
using WelreLio._xxx______xxxxx_xx__xxx_._xxx____x_x_xx_____xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	public class TableThemeCommandBase : _______xxxx____x_xxx____
	{
		protected readonly __xxx_xxx__x_xxxx__x____ MessageService = ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_;

		protected static readonly ILogger Logger = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("cV \u000E!;\u0008\u0006A2\u0018÷àæöÐ\u0089íÚÑ®«¿¼¬È¹\u0095\u0099ooEpzKHwT/$19:'\r\0\u001F", ""));

		/// <summary>
		/// Must stay above ThemeFilePattern, because static initializers run in text order and the
		/// pattern reads this value.
		/// </summary>
		public static string ThemeFileExtension = Decode("", "\u0004çvëvËª");

		/// <summary>
		/// On macOS the pattern is the bare extension; on other systems a decoded prefix comes
		/// first.
		/// </summary>
		public static string ThemeFilePattern = WelreLio.Common.ClientInfo.IsMacOS ? ThemeFileExtension : Decode("kf", "âb\u0092iÂ") + ThemeFileExtension;

		public virtual void RunThemeCommand()
		{
		}

		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x commandArgs)
		{
			// A null list makes ?.Count null, and null > 0 is false, so such arguments fail; null
			// arguments themselves pass.
			return ___xxxxx_______xx_x_x.___x____x_x_xx_______xx_ != null && (commandArgs == null || commandArgs.___x_x______x_xx_______x?.Count > 0);
		}

		protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x commandArgs)
		{
			// With the default empty RunThemeCommand, executing does nothing.
			RunThemeCommand();
		}

		public override bool _x_xx__xxxxxxxxx_x_x__x
		{
			get
			{
				return false;
			}
		}

		public override bool _x_xx___xxx__xx_x__xxxx_
		{
			get
			{
				return false;
			}
		}

		public _____x_xxx_xx____ CurrentTableTheme
		{
			get
			{
				// Reads the shared static reference on each access, so every subclass instance
				// sees the same theme and any change to it.
				return ___xxxxx_______xx_x_x.___x____x_x_xx_______xx_;
			}
		}

		/// <summary>
		/// XORs character i of text with (sum of key's first four characters + 7i) % 255.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}

			return new string(array);
		}
	}
}
