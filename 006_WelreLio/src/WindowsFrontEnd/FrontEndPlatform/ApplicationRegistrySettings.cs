/*
 * Loads machine-wide settings from the HKLM hive and pushes them into static configuration.
 * LoadFromRegistry reads four string values from one key through the 32-bit view, and reads them
 * again through the 64-bit view only if all four come back blank. The first two values must both
 * be present. The second is parsed as an absolute URI whose scheme must match an expected one, and
 * the other two are parsed as booleans, each independently and with failures only logged. Decode
 * turns each embedded literal into text before use.
 */
using System;
using Microsoft.Win32;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using Config = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__;
using LogText = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform;
internal static class ApplicationRegistrySettings
{
	private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("*íéÑèÀÁÁ\u0098ê\u00AD¥¶¶\u0097\u0094À´\u008Ct%WwDWA\\R7\u000E8+<\t\u001B\u0011\tû", "Ô\u0092k«m¯'aô¦+{\u009Eâ"));

	public static void LoadFromRegistry()
	{
		try
		{
			string text = Decode("\u000E\u000B\r\u0006\u000EáõëÉÈËÏóÊÞ¯£ôêÑ", "pÜCÌ=ç\u00AD1");
			string text2 = __xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryView.Registry32, text, "");
			string text3 = __xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryView.Registry32, text, "");
			string value = __xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryView.Registry32, text, Decode("õÑÌ§¯¸¾¦\u008C\u0096\u0096\u008BjyQuFY_^P1", "\u0095#>ºt"));
			string text4 = __xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryView.Registry32, text, Decode("uQL'/8>7\u0019\u0014\u0016\nàÏûÿÂÃ", "3Î\t&"));
			// The 64-bit view is read only when every 32-bit value is blank. A single non-blank
			// 32-bit value keeps all the 32-bit results, even if the others are blank.
			if (string.IsNullOrWhiteSpace(text2) && string.IsNullOrWhiteSpace(text3) && string.IsNullOrWhiteSpace(value) && string.IsNullOrWhiteSpace(text4))
			{
				text2 = __xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryView.Registry64, text, "");
				text3 = __xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryView.Registry64, text, "");
				value = __xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryView.Registry64, text, "");
				text4 = __xxxx___xxx___x___x_x_.___xxxx__xx_xx___xxx__<string>(RegistryHive.LocalMachine, RegistryView.Registry64, text, Decode("Cgf}AFTmO\", >!\u0001\u0015\u0014\u0015", "Ù\u0017ÐE\u008F'<±\u000B"));
				if (string.IsNullOrWhiteSpace(text2) && string.IsNullOrWhiteSpace(text3) && string.IsNullOrWhiteSpace(value) && string.IsNullOrWhiteSpace(text4))
				{
					return;
				}
			}

			// If only one of the first two values is present, the whole load is rejected and only
			// logged in the else branch. The boolean values are then ignored too.
			if (!string.IsNullOrWhiteSpace(text2) && !string.IsNullOrWhiteSpace(text3))
			{
				string text5 = text3.ToLower();
				// A relative result such as "host/path" fails here and stops the load before any
				// setting is written.
				if (!Uri.TryCreate(text5, UriKind.Absolute, out var result))
				{
					Logger.__xx_xx_xx_x__xxxx__x(LogText.__x_xx_xx_xxx_x_xxxx_x_x("" + text5, Array.Empty<object>()), 45);
					return;
				}

				// Uri.Scheme is already lowercase, so this is an exact comparison. A mismatch also
				// returns before anything is stored.
				if (result.Scheme != Decode(".9 +\u0011", "Ö8\u0095¡¾\u0001"))
				{
					Logger.__xx_xx_xx_x__xxxx__x(LogText.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\u001F\u0007\u0003\u0001\u000Eèæè¶øÊÏÂÖ©©ºõ¿\u008C\u0084\u0097\u0091gr|thJE_\u0018[/>74\u0014\u000C\u0002\u000E^áùöºÕÇ\u008FßÓ²ª¾°\u0084Ç»§°$xqqEJK\u000F\u001C", "\u0097l©°Ë+1[") + result.Scheme, Array.Empty<object>()), 51);
					return;
				}

				Config.____xx_x__xxx__xx______(text2, result.Scheme + Decode(";' ", "õLZd\u000Bd") + result.Host + (result.IsDefaultPort ? "" : Decode(")", "$\u009B\u00A0²Ö\u009Bt+") + $"{result.Port}") + Decode("÷", "!(;TQHNåe"));
				// bool.TryParse accepts True or False in any case, with surrounding whitespace. A
				// blank or other value leaves the current setting unchanged and is only logged.
				if (bool.TryParse(value, out var result2))
				{
					Config.__xxx_xxx__x_x__ = result2;
				}
				else
				{
					Logger.__xx_xx_xx_x__xxxx__x(LogText.__x_xx_xx_xxx_x_xxxx_x_x(Decode("QqPLXR&i&62\u0010\tS\u001Cîú¯Òô×ÊÐÕ¥\u0083«³½\u0096\u0086\u0085½nc~zuM^\u000B\u0018", ";\u0099]åýÚ²°É") + value, Array.Empty<object>()), 63);
				}

				if (bool.TryParse(text4, out var result3))
				{
					WelreLio._xxxx__x_xxx_x_x_x___x__.__x___xxx_x___xx_______x.__xx_x_x__x_xx___xx_x_._xx___xxxx____x_____x_x = result3;
				}
				else
				{
					Logger.__xx_xx_xx_x__xxxx__x(LogText.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\u008D¥¤¸\u008C\u008E\u008AÕ\u008Aegg|\0AAG\u001C\u0007#\"9=\n\u0008!\u000BæèäòÝÍÉÐÑûè", "j_\u0083wÈË Á") + text4, Array.Empty<object>()), 72);
				}

				Logger._____x_x___x_xxxxx_x_x_x(LogText.__x_xx_xx_xxx_x_xxxx_x_x("" + Config.__xxx__xx__xx_x______x._xx__xx__x___x__x_xx_x_ + "" + Config.__xxx__xx__xx_x______x.Name + Decode("!93\u0005!<7?\u0008\u000ER=åáïàð×\u008AôÖÛ¶¢½µ\u0096ÓÐ", "sZN\u0010\u008E") + $"{Config.__xxx_xxx__x_x__}" + Decode("ÙÑë\u00AD\u0099\u0084\u009Fdaq;wYTVJ l\u00102\u0004\u000B\u0004L]", "s\u009AöÏoq¸") + $"{WelreLio._xxxx__x_xxx_x_x_x___x__.__x___xxx_x___xx_______x.__xx_x_x__x_xx___xx_x_._xx___xxxx____x_____x_x}", Array.Empty<object>()), 75);
			}
			else
			{
				Logger.__xx_xx_xx_x__xxxx__x(LogText.__x_xx_xx_xxx_x_xxxx_x_x("" + text2 + "" + text3 + "" + value + Decode(". 8|V5,67\u0007<\0\u0013\u001FñéÐòÄËÄ\u008C\u009D", "1Ùï(Ü") + text4, Array.Empty<object>()), 79);
			}
		}
		catch (Exception ex)
		{
			// Exceptions are logged and swallowed, so startup continues with whatever settings
			// were applied before the failure.
			Logger.__x__x__xx__x_xx_x_xx_x_(LogText.__x_xx_xx_xxx_x_xxxx_x_x("" + ex, Array.Empty<object>()), 85);
		}
	}

	/// <summary>
	/// Each character is XOR-ed with a mask derived from the key. Only the first four key
	/// characters are used, and a shorter key throws IndexOutOfRangeException.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			// The % binds tighter than ^, so the mask is (seed + 7*i) % 255, which lies in 0..254.
			// With a seed of 300, character 0 is XOR-ed with 45 and character 1 with 52.
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
