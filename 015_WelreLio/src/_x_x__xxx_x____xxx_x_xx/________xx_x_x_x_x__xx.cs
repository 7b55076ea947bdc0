/*
 * Represents one brainzip archive on disk, identified by a friendly name and by a version suffix
 * taken from the file name after the last separator. Saving serializes the current settings and
 * hashes them together with the wallpaper's size and leading bytes. It repacks into a file named
 * friendly name, separator and hash only when that path differs from the current one. Loading
 * unzips into the friendly name's folder, applies the JSON data and wallpaper, then refreshes
 * views. Listing deletes the older of two same-named files, places the default first unless
 * another file shares its version, and instances compare equal by file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;

namespace WelreLio._x_x__xxx_x____xxx_x_xx {
	/// <summary>
	/// Models a BrainZip file.
	/// </summary>
		public class ________xx_x_x_x_x__xx {
			static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Log = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DecodeString("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$EpzKH", "\u0087E¤(Cm-²â(Ñª®"));
		static readonly string DefaultName = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("MyvrJK\u001Dx3)&8\t\u000C\u000E\u001F\u001C®ÄûæèÌÇâÝË²¤º¼\u0091", "$¥°\u008E\u0090ú3Y"), 0, false);
		/// <summary>
		/// Separates the friendly name from the version suffix in file names; the constructor and
		/// the name-stripping method both split at its last occurrence.
		/// </summary>
		static readonly string VersionSeparator = DecodeString("\u001F\u0004}j", "");

		string friendlyName;
		string versionSuffix;
		string filePath;

		/// <summary>
		/// Whether this is the current brainzip.
		/// </summary>
		public bool _xx__xxxx_xxx__x_xx_____;
		/// <summary>
		/// Whether this is the default brainzip.
		/// </summary>
		public bool _xx_______x_x___xx_;

		/// <summary>
		/// The path on the disk of the brainzip.
		/// </summary>
		public string _xxxxxx_x__xxx__xxxxxx_x {
			get { return filePath; }
		}
		/// <summary>
		/// The friendly name of the brainzip.
		/// </summary>
		public string __x___x_xx__xx__xx___xx {
			get { return friendlyName; }
		}

		/// <summary>
		/// Takes the version suffix from the file name without extension, so a file named name,
		/// separator, abc gives the suffix abc; a name without the separator gives an empty suffix.
		/// </summary>
		________xx_x_x_x_x__xx(string name, string zipPath) {
			friendlyName = name;
			filePath = zipPath;

			var a = Path.GetFileNameWithoutExtension(zipPath);

			var s = a.LastIndexOf(VersionSeparator, StringComparison.Ordinal);

			versionSuffix = s == -1 ? "" : a.Substring(s + VersionSeparator.Length);
		}

		/// <summary>
		/// Goes through the same factory as any named brainzip, so the default one is also saved
		/// and repacked when the settings have changed.
		/// </summary>
		public static ________xx_x_x_x_x__xx __xx_xxx___x___xxxx_x__x()
		{
			return _x_x_x_x__x_x_xx______(DefaultName);
		}

		/// <summary>
		/// Creates a ________xx_x_x_x_x__xx instance for the named brainzip
		/// and saves the current settings into it.
		/// </summary>
		public static ________xx_x_x_x_x__xx _x_x_x_x__x_x_xx______(string name)
		{
			// Starts with the path returned for the bare name; the save step below compares it
			// with the hashed path and may replace it.
			var b = (new ________xx_x_x_x_x__xx(
				name,
				_xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._x__xxx_xx_xxx__x_x___(name)));
		
			b.__xxx_x_xxxxxx___xx_xxx_();
			return b;
		}

		/// <summary>
		/// Packs the current settings and wallpaper into a new brainzip
		/// when they have changed.
		/// </summary>
		public void __xxx_x_xxxxxx___xx_xxx_()
		{
			// Without a friendly name there is no path to build, so nothing is saved.
			if (string.IsNullOrEmpty(friendlyName)) {
				return;
			}

			var s = new WelreLio
				.___xx_xxx_________xx_x__
				._xx_xxxx___xx_x____xxx_
				._x_x_xxxxx_xxx___x_x___x();

			var sz = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx
				.__x__x___xxxxxxx____xxxx
				._x_xxx__x_xx_x___xx_xx_;

			s.FontName = sz.___xxx_xxx_xxx_x_xx____;
			s.MarkdownNotesStyle = sz._x______x__x_x__xx__;
			s.ColorDict = sz._xx____x_xxx__xxx_x_.___xxxxxxx_xx_x____x_xx_;
			s.WallpaperAlignment = sz.___x_xxxxx_xx_xx__x_xx_x;

			// This text is only hashed; the file written later holds just the JSON, without the
			// wallpaper prefix.
			var settingsJson = "";
			var wallpaperPath =
		__x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx.__xxxx_x__x_x___x__x____(
					false);

			if (!string.IsNullOrEmpty(wallpaperPath)) {
				if (File.Exists(wallpaperPath)) {

					// The wallpaper is copied next to the settings so it is packed with them; a
					// failed copy is logged and the save goes on.
					var wallpaperCopy = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._x____x__xxxx___xx_xxx(
								friendlyName);

					try {
						File.Copy(
		wallpaperPath, wallpaperCopy, true);
					}
					catch (Exception e) {
					Log._xxxxx_xx__x_xx_xx__xxx_(
						WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
							DecodeString("", "ö\nÀ\u0012Ñ:¾\u009E") +
							wallpaperCopy +
							DecodeString("zLH", "s|÷rm\u001D\tlÞ6r¿PQ[") +
							string.Format("{0}", e)));
				}

					var wallpaperInfo = new FileInfo(wallpaperPath);
					// Putting the wallpaper's length and first bytes in front of the JSON makes a
					// changed wallpaper change the hash even when the settings are the same. If
					// the signature read fails, the prefix is the length alone.
					settingsJson = wallpaperInfo.Length.ToString() + ReadFileSignature(wallpaperPath, 512);
				}
				else {
					Log.__xx_xxxxxxxx___xxxxx_xx(
						WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
							DecodeString(";\u0012\u0016íøîæøÖ\u008BÔÐ¬¢î³³\u0091ÊÖ", "") +
							friendlyName +
							DecodeString("4:U@J[Xd\"!y\r\u000E\u001D\u0006\u0015íí°", "ºbüø\u001DRÇ¼")));
				}
			}
			var json = Newtonsoft.Json.JsonConvert.SerializeObject(s);
			settingsJson += json;

			// The hash of the combined text becomes the version suffix of the new file name.
			var hash = __x_xxx__xx__xx__x__x__._xx__x__xxx___x_x_xx(settingsJson).ToString(
				DecodeString("\u0088", "#³\u0097\u0082"));

			var hashDirPath = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._x__xxx_xx_xxx__x_x___(
				friendlyName + VersionSeparator + hash);
			// A path equal to the current one means the same content is already packed, so nothing
			// is written.
			if (filePath == hashDirPath) {
				return;
			}

			// Packing happens only when removing the old file returns true; otherwise the path
			// stays as it was and a message is logged.
			if (WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._x__x_xx_xx_xx_xx_x_xxx(filePath)) {
				filePath = hashDirPath;

				// Passing false to the StreamWriter overwrites the data file rather than
				// appending, so it holds exactly one JSON document.
				using (var sw = (new StreamWriter(_xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._x__x__x_x_x(
					friendlyName), false))) {
					sw.Write(json);
				}

				var list = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._____xx___x_xx_x__xxxxx_(friendlyName);

				// Packs the files listed for the friendly name into the new hashed path, which
				// filePath already points to.
				WelreLio._xxx__xxx__xx__x__x_xxxx._xxx___x____xx___x_x__x.___xxxx_x___x_____(
					hashDirPath, list,
					null);


				Log._x_x__xxx_xx_xx_xx__x_x(
					WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
						DecodeString("Ï¦©´{xxÙû", "ôÙél7\u0015\u0001qï") +
						friendlyName +
						DecodeString("©µëÂÙ\u0091ËÞ°¨°õ", "Làkõ\u0003\u0006ÝJ")));

				WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._x_xx_xx__xxxx_xxxxxx_(
					_xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._xxxxxxxx__x_xx_x_____x_(), true);
			}
			else {
				Log._xxxxx_xx__x_xx_xx__xxx_(
					WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
						DecodeString("\u009F\u0082\u0084Ö\u008C hxpnTXXLZf9<>\u000F\u000CPP", "\u000FÌ\t÷Nùþñ") +
						friendlyName +
						DecodeString("UYââíôéÐÏ\u0091Ì×£í»·\u0086É\u0096\u009E\u0092c-wtWET\u0017P*8s8\u0004H\u000B\u0013\u0011áÿ÷ý\u008E", "\u0081ÊIÜyü>")));
			}
		}

		/// <summary>
		/// Imports a brainzip file into the brainzip folder.
		/// </summary>
		/// <returns>The brainzip object, or null if it couldn't be found
		/// or is not a valid brainzip.</returns>
		public static ________xx_x_x_x_x__xx __xx___xxxxxx_xxx__x_x_x(string sourcePath)
		{
		// A missing source returns null without logging.
		if (!File.Exists(sourcePath)) {
				return null;
			}

			//
			// Check that the zip holds the entry every brainzip has.
			// Make sure the zip is closed again before the file is copied.
			//
			try {
				using (var zip = ZipFile.Read(sourcePath)) {
					// The entry name is compared exactly, case included; a zip lacking that entry
					// is rejected before anything is copied.
					if (!zip.Any(entry => entry.FileName == DecodeString("", "ªî}®ý²n9µ"))) {

						Log._xxxxx_xx__x_xx_xx__xxx_(
							WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
								DecodeString("ÁáàüÈÂÖ\u0099\u0082µ¯¼²·\u0082\u0094\u0095e).[s\u0003NPL^h\'\'4\u000CI\u0016\u001E\u0012à¬õõÔÆË\u0096Ôªë", "=¯ÁÙ\u0001¦x\u008D") + sourcePath));

						return null;
					}
				}
			} catch (Exception by) {
				// Any failure to read the zip is logged and returns null, so a corrupt file never
				// reaches the copy.
				Log._xxxxx_xx__x_xx_xx__xxx_(
					WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
						DecodeString("{W6&\"<8C(\u0003\u0019\u0016èÙüþÏÌ\u0090ÖÊå", "") +
						sourcePath + DecodeString("\u000F\u0008jN^!;&0\u000F\tTU", "Ó\u0097½÷ÆñÙ\u009E") +
						string.Format("{0}", by)));
				return null;
			}

			// The friendly name is the file name with its version suffix stripped, which is what
			// duplicate checks compare.
			var name = _xxxx___x__x_x_x___xxx__(
				sourcePath);

			var s = Path.Combine(
				_xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._____x____x__x__xx__x_x(), Path.GetFileName(
					sourcePath));

			// Overwriting replaces a file of the same file name; a file with the same friendly
			// name but another version stays until listing removes the older one.
			File.Copy(
				sourcePath, s, true);

			Log._x_x__xxx_xx_xx_xx__x_x(
				WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
					DecodeString("gR$h;>8\t\u000ER^", "") + name +
					DecodeString("am#:\u0011I\u0011\u0013\u001A¥êáõÌ\u0088ÊÎÉ¡¹¼¸\u008CÇ\u0088\u009C\u0090a+fv\0sFPQ&9q>0\n\t\u0011\t¬",
					"aþmxÕ)ô´")));

			return new ________xx_x_x_x_x__xx(name, s);
		}

		/// <summary>
		/// Computes k as the sum of the first four key characters, wrapped to a char. Each
		/// character is XORed with (k + 7 * i) % 255; for k = 100 the masks are 100, 107, 114 and
		/// so on. Applying the same key twice restores the input.
		/// </summary>
		static string DecodeString(string value, string key) {
			var k = (char)(key[0] + key[1] +
				key[2] + key[3]);

			var chars = value.ToCharArray();

			for (var i = 0; i < chars.Length; i++) {
				// The mask is computed as an int and reduced to 0 through 254, so only the low
				// byte of each character changes.
				chars[i] = (char)(chars[i] ^ ((k + (i * 7)) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Imports the first dropped path and loads the returned brainzip in one step.
		/// </summary>
		public static void ___x__xx__xx__xxx_x_x_xx(Xwt.ITransferData transferData)
		{
			//
			// Just load it.
			//
			__xx___xxxxxx_xxx__x_x_x(
				transferData.Uris[0].AbsolutePath).___x__x__xxx_xx_xx_();
		}

		/// <summary>
		/// Check if ITransferData can give us a Uri/Path for a .brainzip file.
		/// </summary>
		public static bool ___xxx_x__x_x_xx__x_x__x(Xwt.ITransferData transferData)
		{
			// The && chain checks for null before Count and indexing, and accepts only exactly one
			// URI whose extension matches.
			return (transferData != null
				&& transferData.Uris != null
				&& transferData.Uris.Count() == 1
				&& Path.GetExtension(
					transferData.Uris[0].AbsolutePath) ==
					WelreLio.___xx_xxx_________xx_x__
							.__xx__xxx_xx_x_xxxxx___x
							.___x____xx__xx___x_xx__x
							.__xxx_xx_x_xxxxx_xxx_);
		}

		/// <summary>
		/// Reads count Int32 values and joins their decimal text, so 512 means the first 2048
		/// bytes. A shorter or unreadable file throws; the catch logs it and returns an empty
		/// string.
		/// </summary>
		static string ReadFileSignature(string signaturePath, int count) {
			try {
				var reader = new BinaryReader(
					new FileStream(signaturePath, FileMode.Open));

				var s = new StringBuilder();

				for (var i = 0; i < count; i++) {
					s.Append(reader.ReadInt32().ToString());
				}
				reader.Close();

				return s.ToString();
			}
			catch {
				Log._x_x__xxx_xx_xx_xx__x_x(
					WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
						DecodeString("Ó÷\u008Aûð²¯%éîìË¤þÕÃ\u008CùÎó¾\u008B", "ûá®Ô¢Ì") + signaturePath +
						DecodeString("Y", ""))); 
				return "";
			}
		}

		public static string _xxxx___x__x_x_x___xxx__(string zipPath) {
			//
			// Get only the friendly name (remove the version suffix), which 
			// can be used to check for duplicates.
			//
			var name = Path.GetFileNameWithoutExtension(
				zipPath);

			// Using the last occurrence keeps any earlier separator in the name: name, separator,
			// a, separator, b yields name, separator, a.
			var s = name.LastIndexOf(VersionSeparator, StringComparison.Ordinal);

			if (s != -1) {
				name = name.Substring(0, s);
			}

			return name;
		}

		/// <summary>
		/// Unzips the brainzip and applies its settings and wallpaper.
		/// </summary>
		public void ___x__x__xxx_xx_xx_() {
			var path = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._____xx___x_xx_x__xxxxx_(
				friendlyName);

			// Unzips filePath into the friendly name's folder before the data file is checked
			// below.
			WelreLio._xxx__xxx__xx__x__x_xxxx._xxx___x____xx___x_x__x.___x___xx__x_xx_x__x_x_x(
				filePath, path,
				false);

			//
			// Validate the file is there. I've seen it where it can get
			// deleted mysteriously and the mechanism breaks (grayscreen).
			//
			var dataFile = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._x__x__x_x_x(
				friendlyName);
			if (!File.Exists(dataFile)) {
				throw new Exception(DecodeString(
					"±\u0084\u0096\u0097g\'\\x\u007FAx[_,-uv3\u000BK\u0018\nïé®óõÏÏ\u0091ÑÑµ¤°¾Â\u009D\u0098\u0092Þ|ddkGM\u0010CV !6z\u0007\u0001\u0003\u0013S", "¬Xóì*z"));
			}
			//
			// Load the settings and apply them to welrelio.
			//
			var data = "";
			
			using (var sr = new StreamReader(dataFile)) {
				// Only the first line is read; JSON written by SerializeObject without indentation
				// has no raw line breaks, so one line holds the whole document. An empty file
				// throws.
				if ((data = sr.ReadLine()) == null) {
					throw new Exception(DecodeString(
						"KNHY^l\u0005?6:1\u0004\u0016\u0017ä²¯õüÊ\u008BÜÖ´ç¼°½\u0087Ê\u0085\u0090e\'dfsM\nWQS#", "z\u0001ä¾YèÒbÙü\u009A"));
				}
			}
			var s = Newtonsoft.Json.JsonConvert.DeserializeObject<
				WelreLio
				.___xx_xxx_________xx_x__
				._xx_xxxx___xx_x____xxx_
				._x_x_xxxxx_xxx___x_x___x>(data);

			var sz = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;

			var ss = sz.___xxxx___xx__x__xxx__xx()
				._x_xxxxxx_x__x___xxx;

			var wallpaperPath = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._x____x__xxxx___xx_xxx(
				friendlyName);

			if (File.Exists(wallpaperPath)) {
				// The stream is disposed as soon as the apply call returns, so that call must
				// finish reading the wallpaper first.
				using (var wpFileStream = File.OpenRead(wallpaperPath)) {
					sz._xx_xx_xxxxx___xx_xxx___(ss, s, wpFileStream);
				}
			}
			else {
				sz._xx_xx_xxxxx___xx_xxx___(ss, s, null);
			}

			sz.__x__x___xxxxxxx____xxxx.___xxx_xx__x___x__xx__x_();

			// Forces this brain's views to reload, but leaves other windows alone.
			__x_x__x____xxx_xx_x__x_(true, false);

			WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._x_xx_xx__xxxx_xxxxxx_(
				_xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._xxxxxxxx__x_xx_x_____x_(), true);

			Log._x_x__xxx_xx_xx_xx__x_x(
					WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
						DecodeString("k.(t/\n\u000C\u001D\u0012^¢", "") + friendlyName +
						DecodeString("gg94/C\u000B\u0001\u0008\u0013ïèðµ", "")));
		}

		/// <summary>
		/// Deletes the brainzip file.
		/// </summary>
		public void _x_x_xxxx__x_xxx_x_xx_() {

			Log._x_x__xxx_xx_xx_xx__x_x(
				WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
					DecodeString("ÈööÄÜÆØÚä¿º¼\u008D\u0082Î", "") + friendlyName +
					DecodeString("\u0088", "")));
			
			// The result of the delete call is ignored, so the instance keeps its path either way.
			WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._x__x_xx_xx_xx_xx_x_xxx(
				filePath);
		}

		/// <summary>
		/// Reload UI for all maps.
		/// </summary>
		/// <param name="forceReload">Whether to force reload
		/// data.</param>
		/// <param name="updateOtherWindows">Whether to refresh the views
		/// of other windows that show this brain.</param>
		public static void __x_x__x____xxx_xx_x__x_(
			bool forceReload = false,
			bool updateOtherWindows = false) {

			// Runs the forced reload, when asked, before the second call on each item, so the
			// reloaded data is what gets refreshed.
			var m = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;
			foreach (var rm in _xxx_x__x__x__xxxx__xx__._x__x_xx_x___xx__xxxx__._xxxxxxxxx_x_xxx___xx(
				m.__x__x___xxxxxxx____xxxx.___xx_______xxxxxxx____)) {
				
				if (forceReload) {
					rm._x__x__xxxx__xx__xx____x.___xxxxx__x_xx_x_xx__x_(
						true);
				}
						
				rm._x__x__xxxx__xx__xx____x.____x___xx_x__xxxxx__x_();
			}

			//
			// Refresh the views in other windows that show this brain.
			//
			if (updateOtherWindows) {
				foreach (var brainWindow in __x___x_x__xxxx_xx_x___x.__xxx_xxxx__xxx_x____x_x) {
					foreach (var p in brainWindow
						.___x_____x_x__xx_xxx__x_
						.__xxxxx_x__x____xx__x_x
						._xxx_xx_xxx_x__xx___xxxx) {
						
						// Items that are not of the matching view type are skipped.
						if (p.__x_x_x__xxx__xxxx__x_x is _xxx_x_xxx_x_x_x___x_x_x mv) {
							var view = mv._x_x__xx__xx_xxxxx_x__;

							//
							// Is it this map being modified?
							//
							if (view != null
								&& view._x_xxx______xxxxx__xxxxx != null
								&& view._x_xx_____x__x_xx_xx_xx_.__x_x_xxxx_xxx_xx__x_xx
									== m.__x_x_xxxx_xxx_xx__x_xx) {
								if (view._x_xx_____x__x_xx_xx_xx_.__x__x___xxxxxxx____xxxx.___xx_______xxxxxxx____._x_xxxx_x__xxx_xxxx__xx_
									== m.__x__x___xxxxxxx____xxxx.___xx_______xxxxxxx____._x_xxxx_x__xxx_xxxx__xx_) {
									view._x_xxx______xxxxx__xxxxx._xx_xx_x__x__xxx___x__x(null, null);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Lists the brainzips in the brainzip folder. Of two files with the
		/// same friendly name the older one is deleted. The default brainzip
		/// comes first, unless another brainzip has the same version.
		/// </summary>
		public static ________xx_x_x_x_x__xx[] _x____x____x_xxx_x__xx__(________xx_x_x_x_x__xx current)
		{
			Log._x_x__xxx_xx_xx_xx__x_x(
				WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
					DecodeString("×òêÑÅÝÝá¼§³°\u0081\u0098Ò\u0095h{{83\n", "UÛ\u0093Ë\u001B u")));

			var folder = _xxx_x__x__x__xxxx__xx__._xx_xx__x_xx__xxxx_xx_x._____x____x__x__xx__x_x();
			List<string> files = null;
			var noDuplicates = false;

			// Rescans the folder after every deletion until one pass finds no two neighbors with
			// the same friendly name.
			while (!noDuplicates) {
				files = Directory.GetFiles(folder,
					DecodeString("Z", "") +
					WelreLio.___xx_xxx_________xx_x__
						.__xx__xxx_xx_x_xxxxx___x
						.___x____xx__xx___x_xx__x
						.__xxx_xx_x_xxxxx_xxx_).ToList();
				// Sorting the names lets the loop compare only adjacent files.
				files.Sort();
				noDuplicates = true;

				for (var i = 0; i < files.Count - 1; i++) {
					var name = _xxxx___x__x_x_x___xxx__(files[i]);
					var nextName = _xxxx___x__x_x_x___xxx__(files[i + 1]);

					if (name == nextName) {
						Log.__xx_xxxxxxxx___xxxxx_xx(
							WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
								DecodeString("", "\u008D°Bóx$¡ghü²Ë@\u008E") + name));
						noDuplicates = false;

						var fileInfo = new FileInfo(files[i]);
						var nextFileInfo = new FileInfo(files[i + 1]);
						// Keeps the file written later; on equal timestamps files[i] is treated as
						// older.
						var older = fileInfo.LastWriteTime > nextFileInfo.LastWriteTime
							? files[i + 1]
							: files[i];

						// A successful delete breaks out to rescan; a failed one logs and returns
						// an empty array, so the caller sees no brainzips at all.
						if (WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._x__x_xx_xx_xx_xx_x_xxx(older)) {
							break;
						}

						Log._xxxxx_xx__x_xx_xx__xxx_(
							WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
								DecodeString("XCG\u0017C\u001E!)??\u0015\rO\u0012\u0008ôçûúÁÓË\u0095è«¯¼½ÿ", "") + name));
						return new ________xx_x_x_x_x__xx[0];
					}
				}
			}

			var brainzips = new List<________xx_x_x_x_x__xx>();
			________xx_x_x_x_x__xx defaultZip = null;

			for (var i = 0; i < files.Count; i++) {
				var zip = new ________xx_x_x_x_x__xx(_xxxx___x__x_x_x___xxx__(files[i]), files[i]);

				// Without a current brainzip, the first sorted file is marked current, even when
				// it is the default one.
				if (current == null && i == 0) {
					zip._xx__xxxx_xxx__x_xx_____ = true;
				}

				// This uses the overloaded ==, so a match means the same file path, not the same
				// object.
				if (zip == current) {
					zip._xx__xxxx_xxx__x_xx_____ = true;
				}

				// The default brainzip is held apart so it can be dropped or put first; duplicates
				// were removed above, so at most one file has that name.
				if (zip.friendlyName == DefaultName) {
					defaultZip = zip;
					defaultZip._xx_______x_x___xx_ = true;
				}
				else {
					brainzips.Add(zip);
				}
			}

			//
			// Drop the default brainzip if another one has the same version.
			//
			if (defaultZip != null) {
				foreach (var zip in brainzips) {
					// On the first other brainzip with the same version, the default file is
					// deleted from disk, and the current mark moves to that brainzip if the
					// default was current.
					if (zip.versionSuffix == defaultZip.versionSuffix) {
						if (current == defaultZip) {
							zip._xx__xxxx_xxx__x_xx_____ = true;
						}
						defaultZip._x_x_xxxx__x_xxx_x_xx_();
						defaultZip = null;
						break;
					}
				}
			}

			if (defaultZip != null) {
				// A default that survived is placed first.
				brainzips.Insert(0, defaultZip);
			}

			return brainzips.ToArray();
		}

		/// <summary>
		/// Check equality between instances pointing to the same file. 
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as ________xx_x_x_x_x__xx;

			if (other is null) {
				return false;
			}

			// Paths are compared with ordinal string equality, so different spellings of one file
			// are unequal.
			return filePath == other.filePath;
		}

		/// <summary>
		/// Check equality between instances pointing to the same file. 
		/// </summary>
		public static bool operator ==(
			________xx_x_x_x_x__xx left, 
			________xx_x_x_x_x__xx right) {
			
			// Two nulls are equal; a null right operand reaches Equals, which returns false.
			if (left is null && right is null) {
				return true;
			}

			if (left is null) {
				return false;
			}

			return left.Equals(right);
		}

		/// <summary>
		/// Check inequality between instances pointing to the same file. 
		/// </summary>
		public static bool operator !=(
			________xx_x_x_x_x__xx left, 
			________xx_x_x_x_x__xx right) {
			
			return !(left == right);
		}

		public override int GetHashCode() {
			// Parses the version suffix as hexadecimal; equal paths have equal suffixes, so equal
			// instances hash alike.
			return System.Convert.ToInt32(versionSuffix, 16);
		}
	}

}
