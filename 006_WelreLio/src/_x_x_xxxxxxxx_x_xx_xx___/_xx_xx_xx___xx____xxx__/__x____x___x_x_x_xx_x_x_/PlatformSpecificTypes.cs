/*
 * Registers this platform's service implementations in a TinyIoC container and provides the update
 * logic that starts a separate updater on a downloaded package. Update handling runs in order:
 * build the package path from the temp folder and version, check that the package exists and is
 * not empty, copy the updater from the install folder into temp, then start it with the current
 * process id, version, install folder and package path. Every literal string is decoded at run
 * time by one XOR routine.
 */
using System.IO;
using System.Management;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._x_x_xxxxxxxx_x_xx_xx___;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;
using Ixlerio;
using System;
using System.Reflection;
using System.Resources;
using Xwt;

namespace WelreLio._x_x_xxxxxxxx_x_xx_xx___._xx_xx_xx___xx____xxx__.__x____x___x_x_x_xx_x_x_
{
	internal static class _xxxx___x__x_xxx__xx__
	{
		public static void ___xx___xxxxx__xx__x_xxx(
			TinyIoC.TinyIoCContainer container,
			__x__x_x_x_x__xxxxxx__x_ clientConfiguration,
			_x__xxxxxx___x_xxxxxxxxx coreConfiguration)
		{
			// The shared configuration step runs first, with the same three arguments, before this
			// platform's registrations.
			__x_xxxxxxxx_xxx_x_xx_xx._xxx_x_x_xxxxxxx__x_____(
				container, clientConfiguration, coreConfiguration);

			container.Register<WelreLio.__xxx__x______xx_xx_xx_x.IGraphicsManager, _______xxx_x_x_x___xx__x.__xxxxx_x__x_x_xx__x_x>()
				.AsSingleton();
			container.Register<INativeDesktopUtilities, _____xxx_xxx___xx__xx__x>()
				.AsSingleton();

			container.Register<INativeClientUtilities, _x___x_xx_xx____x__x____>()
				.AsSingleton();

			// The same class backs both this interface and the client one above.
			container.Register<INativeCoreUtilities, _x___x_xx_xx____x__x____>()
				.AsSingleton();

			container.Register<_x_x__xxxx_x_xxx_x_xxx__.IPlatformUpdateLogic, __xxx_xx_____xxx___xx_x_>()
				.AsSingleton();

			container.Register<Ixlerio.___x____x_xx_xxx_xxx_xxx, Ixlerio._xx__xx_xx_x_x_x__x_x_xx._x__x_x__xx_xxx_x_x_x>().AsSingleton();

			container.Register<IFileTypeAccessor, WindowsFileTypeAccessor>();

			// Created once and registered as an instance, so every resolve of this type yields the
			// same object.
			var sharedInstance = ____xxxxxx__xx__x___xx_x._xx_x___xx_xx_xxx_x_xx_x();
			container.Register<_xxxxxxxxxx_x___x__xx__x>(
				sharedInstance);
		}
	}

	public class __xxx_xx_____xxx___xx_x_ :
		_x_x__xxxx_x_xxx_x_xxx__.IPlatformUpdateLogic
	{
		public string _xxx__xxx_xx___xx_x_xxxx(Version version) { return Path.Combine(Path.Combine(Path.GetTempPath(), DecodeString("ØûÿãÚÎßÓ", "ð&'N"), DecodeString("±ÏǻíÂ®£Ň", "2ª\u0006îZÚ®")), string.Format(DecodeString("KNHvI# >w%U\u0011S3ïûû÷ñÈÎÀ\u0097¥¿«", "è\u0005kÅ\u001B½´A}Âí\u0085"), version)); }

		/// <summary>
		/// Returns false when there is no package for the version, when the package is empty, or
		/// when a file the updater needs is missing. Returns true only after the updater process
		/// has started and the call below is queued. Other exceptions reach the caller.
		/// </summary>
		public bool _xxxxx_xx______x_xx__xx(Version version, bool userInitiated)
		{
			var updatePath = _xxx__xxx_xx___xx_x_xxxx(version);
			if (!File.Exists(updatePath)) return false;

			var updateFile = new FileInfo(updatePath);
			if (updateFile.Length == 0)
			{
				// Deleting the empty package stops the next call from finding it again.
				File.Delete(updatePath);
				return false;
			}

			// File.Copy throws FileNotFoundException when the updater is absent from the install
			// folder.
			try { StartUpdater(version); }
				catch (FileNotFoundException ex) { Logger.__x_xxxx__xxx___x__x____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("wQS#m:4\u0016I\u0016\u0018\u000Bëè½ºÚ\u0098Ò", "¼üñ¿ęƑ߸ӾǪ´"), new object[] { ex.FileName }), 41); return false; }

			Xwt.Application.ExecuteOnApplicationThread(new Action(() => WelreLio._xxx__xx_x_xx__xx___x_x.___xx__xx__xx___xxx_x_x._xx____x_x_x_______x__(userInitiated, true, true, true, false)), true);

			return true;
		}

		private void StartUpdater(Version version)
		{
			// The updater runs from its temp copy, not from the install folder it receives as an
			// argument.
			var updaterPath = CopyUpdaterToTemp();

			var installDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
			var updatePath = _xxx__xxx_xx___xx_x_xxxx(version);
			var updaterProcess = new System.Diagnostics.Process();
			updaterProcess.StartInfo.FileName = updaterPath;
			updaterProcess.StartInfo.Arguments = string.Format(DecodeString("P{kOBZ\u0006\u000B'##?\t\0S*óçìóî×âÖ\u0084»÷³õ\u008A\u0086\u0098\u0082\u0091oi3n-^\n\u0013qQ5957\u000E\u000C\u00143\u0017÷éðîÎÚÖ\u008BÆö¶ðùÂ®\u0080\u0086\u0088eg~|RwOAT~1b%}", "\u0091W=êÓX\u0008"), System.Diagnostics.Process.GetCurrentProcess().Id, version, installDirectory, updatePath);
			updaterProcess.StartInfo.Verb = DecodeString("ëÕÉÏÆ", "Fvxd_Ýb©ã\u0092\u0089|\"-Y°\u000F\n");
			updaterProcess.Start();
		}

		private string CopyUpdaterToTemp()
		{
			// CreateDirectory does nothing if the folder exists, and File.Copy overwrites an older
			// copy, so repeated updates reuse one target.
			var updaterDirectory = Path.Combine(Path.GetTempPath(), DecodeString("%\u0010\u001AÄÿõòÌ", "bÆÇ\u0080¶Õ×"));
			Directory.CreateDirectory(updaterDirectory);
			var sourcePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), ____x_x___x_xxxx_______x);
			var targetPath = Path.Combine(updaterDirectory, DecodeString("", "Ü¡S\u0091§îÚ¿\u0006ZTØ"));
			File.Copy(sourcePath, targetPath, true);
			return targetPath;
		}

		/// <summary>
		/// Each char is XORed with (seed + 7*i) % 255, because % binds before ^. The seed is the
		/// sum of the first four key chars, wrapped to 16 bits. The key needs at least four chars,
		/// and later chars are ignored. With a seed of 100, index 0 is XORed with 100, index 1 with
		/// 107, and index 23 with 261 % 255 = 6. Running it twice with the same key gives back the
		/// input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);

			return new string(chars);
		}

		private static readonly ___xx_x_xx__x_x_xx__x___.ILogger Logger = ___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("", "Hõúö_¢}¿/¥ú"));

		public static readonly string ____x_x___x_xxxx_______x = DecodeString("AtFhCYV(\u0018$?\u0003\u001D\u0015?\u001Béüöè\u008FÍ×Ó", "Zß\u001D½û\"û");
	}
}
