/*
 * Base for actions that work on the table theme returned by TableTheme, such as copying and
 * pasting it. The framework's execute hook forwards straight to PerformAction, which does nothing
 * here and is overridden by subclasses, and two boolean overrides always return false. Static
 * fields build a logger and clipboard keys from strings passed through DecodeString.
 * PlatformClipboardKey reads ClipboardKey, and static initializers run in textual order, so
 * ClipboardKey must stay declared above it. On non-Mac platforms the platform key is ClipboardKey
 * with a decoded prefix.
 */
using System.Linq;
using Ixlerio;
using WelreLio.__x_xxxx__xxxx_xxxxx_x.__xx_x__x____xxxxx____x;
using WelreLio._xxxxxx_x_x_____x___x___x;
using WelreLio.__x_x_x_xxx____x__x__x_;
using WelreLio.__xx__x_xxx_x_x___x;
using WelreLio.Data.Notes.Blocks;
using WelreLio.Data.Notes.Blocks.Contents;
using WelreLio.Text;
using WelreLio.Text._xxx__x_x_xxxxxxxx__x;
using WelreLio.Text._x_x_____x__x_x_xx_xx;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

/// <summary>
/// Base class for table theme actions.
/// </summary>
public class TableThemeAction : __xx_xxx__xxx_x_xx_x_x
{
	/// <inheritdoc />
	public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
	{
		// A null context needs only a theme; otherwise the context's _xxx_x____xxx___xx__xx must
		// also differ from the excluded enum value.
		return TableTheme != null && (context == null || context._xxx_x____xxx___xx__xx != Ixlerio._xx_____x_x_x_xx_x_x___.__xxxxx__x__x);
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

	/// <inheritdoc />
	protected override void __xxx_xx__x_xx__x_____x_(____x__x_xx_x____xxx___x context)
	{
		// The context is not passed on, so PerformAction overrides cannot see it.
		PerformAction();
	}

	/// <summary>
	/// Perform the action.
	/// </summary>
	public virtual void PerformAction()
	{
	}

	/// <inheritdoc />
	public override bool _xx_x_x_x__xxx__xxx_x_x_ => false;

	/// <inheritdoc />
	public override bool ______x_x_xx_xxx____xx_x => false;

	/// <summary>
	/// The table theme.
	/// </summary>
	public _x___x_x_____xx___x__x__ TableTheme => ____x_x_xx__x___x__x__x.__x__x__x____xx_xx_xxx_x;

	protected readonly WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_xxxx____xx___xx__x _applicationContext = ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_;

	/// <summary>
	/// A logger for this class.
	/// </summary>
	protected static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("°\u0083\u0097»sifx3`NAR4(>{\u001F\u000C\u0007\u001C\u0019\u0011âþºÏÃËÜÒê\u00AD©¾¿¢\u0087\u0082\u009B\u009CkhQ{RM", "j»\u0080>Ñ\u00863¡'cËÐÊ"));

	/// <summary>
	/// The clipboard key for table themes.
	/// </summary>
	public static string ClipboardKey = DecodeString("êÖØÊÖ¤", "");

	/// <summary>
	/// The platform-dependent clipboard key for table themes.
	/// </summary>
	public static string PlatformClipboardKey = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? ClipboardKey : string.Concat(DecodeString("öÍ", "_là0\u0008}$¢ðÞN\u0002"), ClipboardKey);
}
