/*
 * Fills a TinyIoC container with the Mac service implementations. It first calls a shared
 * registration method. It then maps each interface to a Mac class as a singleton. Last, it
 * registers a single system-info object built from a device identifier, the entry assembly's
 * version and the OS version parsed from NSProcessInfo's version string.
 */
using System;
using System.Text.RegularExpressions;
using WelreLio._x_x__xxx_x____xxx_x_xx;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x;
using WelreLio.Drawing.SkiaSharp;

namespace LorroTo
{
	internal static class MacUmbraIoc
	{
		public static void RegisterServices (
			TinyIoC.TinyIoCContainer container,
			WelreLio._xxxxx_____xx_xx__x_xxxx.___xx_xx__xxxxxxxxxxx_x_ clientOptions,
			WelreLio.___xx_xxx_________xx_x__._xx___xxx_xxxxx____xxxx_ coreOptions)
		{
			// The shared registrations run first. For any type registered both there and below,
			// the container keeps the later registration from this method.
			WelreLio._x_x__xxx_x____xxx_x_xx.__x_xx_xx__x_xxx__x_x___.__xxx_xxxxxxxxx_x__xxx_x (
				container,
				clientOptions,
				coreOptions);

			container.
				Register<
					WelreLio._______xx_x__xx____x_x__.ISkiaTypefaceManager,
					Ixlerio.__x_xx__x_x___xx_xx___x._xxxxx____x__xx__x____> ().
				AsSingleton ();

			container.
				Register<
					ISkiaNativeImageLoader,
					MacNativeImageLoader> ().
				AsSingleton ();

			container.
				Register<
					IGraphicsManager,
					___x__xx_xxx__x___x___xx> ().
				AsSingleton ();

			// This registers a concrete type against itself, so it resolves by its own type rather
			// than through an interface.
			container.
				Register<
					WelreLio._xxx__xxx__xx__x__x_xxxx._x_x__x_xx__xx_xx_xxxxxx> ().
				AsSingleton ();

			container.
				Register<
					WelreLio._x_x__xxx_x____xxx_x_xx.INativeDesktopUtilities,
					NativeDesktopUtilities> ().
				AsSingleton ();

			// The same class is registered for two interfaces. Each AsSingleton registration keeps
			// its own singleton, so the two interfaces resolve to separate instances.
			container.
				Register<
					WelreLio.___xx_xxx_________xx_x__.INativeCoreUtilities,
					_xxx_xx_x_xx_x__xx_x_xx_> ().
				AsSingleton ();

			container.
				Register<
					WelreLio._xxxxx_____xx_xx__x_xxxx.INativeClientUtilities,
					_xxx_xx_x_xx_x__xx_x_xx_> ().
				AsSingleton ();

			container.
				Register<
					WelreLio._x_x__xxx_x____xxx_x_xx.__xx_x_xxx__xxx__x_x_x_.IPlatformUpdateLogic,
					_xxxxxx___x__xx__x____> ().
				AsSingleton ();

			container.
				Register<
					Ixlerio.___x_x_x_xxxx_____xxxxxx,
					Ixlerio.__xx_x_xxxx___xxxxx___xx.
						_xx_x_x__x_x__x_x__xx_> ().
				AsSingleton ();

			container.
				Register<
					IFileTypeAccessor,
					_xxx__x_xx_x__xx_xxxxxxx> ().
				AsSingleton ();

			var systemInfo =
				CreateSystemInfo ();

			// Registering a ready-made instance makes every resolve return that same object
			// without AsSingleton.
			container.
				Register<
						WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x
					> (systemInfo);
		}

		/// <summary>
		/// The OS version string is parsed with a regex whose named groups supply major, minor and
		/// an optional patch.
		/// </summary>
		private static WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x
			CreateSystemInfo ()
		{
			var deviceIdentifier =
				_______x_x__xx___x_____.___xxx_xx__x____x___x_x ();

			var osVersionString =
				Foundation.NSProcessInfo.ProcessInfo.OperatingSystemVersionString;

			var match =
				new Regex (Unscramble("\u0017\rjLQ2\\U»·ßøÊÈÜ\u008Bçóçè\u0085õÏ±ÚÓ<6\\qqI_\n`rdi\ntLDL@Ý¦§©¡æÞÛÕ¤ù\u0095åñÚ·ÛÑ)8 ?", "")).
				Match (osVersionString);

			Version osVersion;

			if (match.Success) {
				var major = Int32.Parse (
					match.Groups[Unscramble("\u000C)%9/", "saJ\"#Æ½\u009F-YRdyÊÔW¨")].Value);

				var minor = Int32.Parse (
					match.Groups[Unscramble("s,\"<(", "")].Value);

				// Patch falls back to 0 when its group took no part in the match. For example,
				// major 10 and minor 15 with no patch give 10.15.0.
				var patch =
					match.
						Groups[Unscramble("GyzvE", "õ¸D\u00120És~¤")].Success ?
					Int32.Parse (
						match.Groups[Unscramble("ÿ±¢¾½", "OÄ\u0086#")].Value) :
					0;

				osVersion = new Version (
					major,
					minor,
					patch);
			} else {
				osVersion = new Version (0, 0, 0, 0);
			}

			var systemInfo =
				WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x._xxx___x___x_x_x_x_____x (
					deviceIdentifier,
					System.Reflection.Assembly.GetEntryAssembly ().GetName ().Version,
					WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___xx_xxx_xxxxx__x__xx.Desktop,
					WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.OsType.Mac,
					osVersion,
					osVersionString);
			return systemInfo;
		}

		/// <summary>
		/// This uses the same XOR scheme as the other files: the mask is (seed + 7*i) % 255, with
		/// seed the sum of the first four key characters.
		/// </summary>
		private static string Unscramble(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			var i = 0; for (; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((((seed + (i * 7)) % 255))));
			}
			return new string(chars);
		}	
	}
}
