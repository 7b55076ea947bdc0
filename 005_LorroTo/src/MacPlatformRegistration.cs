/*
 * Registers the macOS service set in the dependency container. Shared desktop services go in
 * first, then Mac-specific singletons, then an ApplicationFolders instance. That instance is built
 * from the data folder, the entry-assembly version and a macOS version parsed from the OS version
 * text.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Foundation;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Desktop;
using WelreLio.Desktop.Updates;
using WelreLio.Drawing.SkiaSharp;
using WelreLio.Graphics;
using WelreLio.SkiaCommon;
using WelreLio.Sys;
using Ixlerio;
using Ixlerio.Mac;
using Ixlerio.SkiaMac;

namespace LorroTo
{
	static class MacPlatformRegistration
	{
		public static void Register(TinyIoC.TinyIoCContainer container, ClientConfiguration clientConfiguration, CoreConfiguration coreConfiguration)
        {
            // The shared desktop registrations run before the Mac-specific ones below.
            DesktopServices.Register(container, clientConfiguration, coreConfiguration);

			container.Register<ISkiaTypefaceManager, MacSkiaTypefaceManager>().AsSingleton();
			container.Register<ISkiaNativeImageLoader, MacSkiaImageLoader>().AsSingleton();
			container.Register<IGraphicsManager, SkiaGraphicsManager>().AsSingleton();
			container.Register<SystemServices>().AsSingleton();
			container.Register<INativeDesktopUtilities, MacDesktopUtilities>().AsSingleton();
			container.Register<INativeCoreUtilities, MacNativeUtilities>().AsSingleton();
			container.Register<INativeClientUtilities, MacNativeUtilities>().AsSingleton();
			container.Register<IPlatformUpdateLogic, MacUpdateLogic>().AsSingleton();
			container.Register<IIconsManager, MacIconsManager>().AsSingleton();
			container.Register<IFileTypeAccessor, MacFileTypeAccessor>().AsSingleton();

			var applicationFolders = GetApplicationFolders();
			// The folders are computed once and registered as a ready instance rather than as a
			// type to construct.
			container.Register(applicationFolders);
		}

		private static ApplicationFolders GetApplicationFolders()
        {
			string dataFolder = MacPaths.GetDataFolder();

			string osVersion = NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
			var regex = new Regex(DecodeString(@" e	¬n
¡", "ëe\u0002¬nÍ\n¡\u0012"));
			Version macSystemVersion;
			var match = regex.Match(osVersion);
			if (match.Success)
			{
				int major = int.Parse(match.Groups[DecodeString("|YU)?", "ÂiL¸")].Value);
				int minor = int.Parse(match.Groups[DecodeString("\u0008%=5\u0013", "")].Value);
				// The build group is optional; when it did not match, build becomes 0, so a
				// version with only major and minor parts gives major.minor.0.
				int build = match.Groups[DecodeString("úÊ¯¡°", "A\u0002L)\u0004¡")].Success ? int.Parse(match.Groups[DecodeString("\u00048=7\u0006", "")].Value) : 0;

				macSystemVersion = new Version(major, minor, build);
			}
			else
			{
				macSystemVersion = new Version(0, 0, 0, 0);
			}

			var appFolders = ApplicationFolders.Create(
				dataFolder,
				Assembly.GetEntryAssembly().GetName().Version,
				PlatformInfo.DeploymentKind.Standalone,
				PlatformInfo.OsFamily.Mac,
				macSystemVersion,
				osVersion,
				false);

			return appFolders;
		}

		/// <summary>
		/// A key shorter than four chars returns the input unchanged. Otherwise v is the char sum
		/// of the first four key chars, and each char at index i is XORed with (v + 7i) % 255,
		/// because % binds tighter than ^. For example, a key starting "ABCD" gives v = 266, so
		/// index 0 uses 11 and index 1 uses 18.
		/// </summary>
		internal static string DecodeString(string encoded, string key)
        {
			if (key.Length < 4) return encoded;
			char v = (char)(
                key[0]+key[1]+
                key[2]+
                key[3]);
			return new string(encoded.ToCharArray().Select((c, i) => (char)(c ^ (v + i * 7) % 255)).ToArray());
		}
	}
}
