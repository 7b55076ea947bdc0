/*
 * Routes text commands: the segment before the first slash picks the action, and only the present
 * command is handled, bringing up the main window, while anything else is logged and reported as
 * unhandled.
 */
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._x_x_xxx__x____x_xx_xx._x_____x__xx__x_____x_;
using WelreLio;

namespace WelreLio.__x_x___xx_x_x_x___xx__x;

public class CommandRouter
{
	internal static bool TryHandle(string command)
	{
		// Only the first slash-separated segment is compared, so "Present/extra" still matches; a
		// null command throws here.
		string[] array = command.Split('/');
		if (array.Length != 0)
		{
			string text = array[0];
			if (text == PresentCommand)
			{
				ShowMainWindow();
				return true;
			}
			// Unmatched commands are logged at Info level and return false, so the caller can try
			// another handler.
			Log.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("é\u00AD¡¿·¨\u0088Í\u0097\u0094ngpv{\u0006_QX' &2:_L", "§\u00AD\u000EY(LÈ\u0098") + text, System.Array.Empty<object>()), WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.LogLevel.Info);
			return false;
		}
		return false;
	}

	internal static void ShowMainWindow()
	{
		// Reuses the existing window when one is set; otherwise a new one is created and shown.
		if (__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_ != null)
		{
			__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_.Present();
		}
		else
		{
			__xx__x_xx_x_xx_xx_x__x_._xx__x___xxx______x_x__x(null).Show();
		}
	}

	public const string PresentCommand = "Present";

	private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Log = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(Decode("é¬®\u0090«\u0081\u008E\u0080Û¸axymOW\0wN\"#?\u001B0\u000B\0\u0015\u0015æ", "èêõó=Ì¯"));

	private static string Decode(string encoded, string key)
	{
		// The key needs at least four characters. Each character is XORed with (c + 7i) mod 255,
		// so c = 300 gives index 2 the mask 59.
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = encoded.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}
}
