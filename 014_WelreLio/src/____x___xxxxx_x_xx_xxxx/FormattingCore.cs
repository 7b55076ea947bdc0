using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
	/// <summary>
	/// Hashing/id geber
	/// </summary>
	public sealed class IdHasher
	{
		//************************************  Private Variables
		readonly string salt;
		readonly string key;
		public IdHasher(string key)
		{
			// set values
			this.key = key;

			// set salt
			StringBuilder saltBuilder = new StringBuilder (SaltBase);

			int count = 0;
			string tmpSaltKey = XorString("òþâîÑÛÇÁË2>\"\"\u0010\u001C\u0004", "ïr´¯*ì");
			for (int i = 5425; i > 4000; i = i - 329)
			{
				saltBuilder.Append(i.ToString());
				saltBuilder.Append(tmpSaltKey[count]);
				count++;
			}
			this.salt = saltBuilder.ToString();
		}

		/// <summary>
		/// Checks an id hash.
		/// </summary>
		/// <returns>true | false.</returns>
		/// <param name="date">Date (Must be saved in database).</param>
		/// <param name="id">Identifier.</param>
		/// <param name="idType">Id type.</param>
		/// <param name="idHash">Id hash.</param>
		public bool IsValidId(DateTime date, int id, _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_ idType, string idHash)
		{
			// check to see if user entered the raw id
			if (this.GetIdHash(date, id, idType) == idHash) {
				return true;
			}

			// check to see if the user entered the string of the raw id
			if (this.GetHash(date.ToBinary().ToString()) == idHash) {
				return true;
			}
				
			return false;
		}

		/// <summary>
		/// Returns id hash.
		/// </summary>
		/// <returns>Id hash.</returns>
		/// <param name="date">Date.</param>
		/// <param name="id">Identifier.</param>
		/// <param name="idType">Id type.</param>
		public string GetIdHash(DateTime date, int id, _xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_ idType)
		{
			return this.GetHash(
				string.Format(
					"{0}{1}{2}",
					date.ToBinary(),
					id,
					(int)idType));
		}

		//************************************  Private Methods

		/// <summary>
		/// Gets the hashed string.
		/// </summary>
		/// <returns>The hashed string.</returns>
		/// <param name="value"> Original string.</param>
		private string GetHash(string value)
		{
			return IdHasher.GetSha256String(
				this.key +
				value +
				this.salt);
		}

		/// <summary>
		/// Gets the SHA256 hashed string.
		/// </summary>
		/// <returns>SHA256 hashed string.</returns>
		/// <param name="value">Original string.</param>
		private static string GetSha256String(string value)
		{
			SHA256Managed tmpSha256 = new SHA256Managed();
			StringBuilder tmpStrBuilder = new StringBuilder();

			// get hash bytes
			byte[] tmpHashBytes = tmpSha256.ComputeHash(Encoding.UTF8.GetBytes(value), 0, Encoding.UTF8.GetByteCount(value));

			// to string
			foreach (byte theByte in tmpHashBytes) {
				tmpStrBuilder.Append(theByte.ToString(XorString("\u0098Õ", "`N@ñ:H\u001BÓZÕ\u0088")));
			}

			return tmpStrBuilder.ToString();
		}
		static readonly string SaltBase = XorString("×ÀÜÀì\u0085ííñ\u0098©ËÉ\u0093D1=yO{\u001E\u0003\t", "");

		/// <summary>
		/// Xor string changer.
		/// </summary>
		/// <param name="value"> String to change.</param>
		/// <param name="keyString"> String key.</param>
		private static string XorString(string value, string keyString)
		{
			// get key
			char tmpKey = (char)(keyString[0] + keyString[1] + keyString[2] + keyString[3]);
			// change
			char[] convArray = value.ToCharArray();
			for (int i = 0; i < convArray.Length; i++) {
				convArray[i] = (char)(convArray[i] ^ (tmpKey + (i * 7)) % 255);
			}
			// return
			return new string(convArray);
		}
	}

	/// <summary>
	/// Locale translations handling.
	/// </summary>
	public static class LocaleManager
	{
		//************************************  Public Properties
		/// <summary>
		/// The default language.
		/// </summary>
		public static readonly string DefaultLanguage = WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._______x__x__xx_xxx_xx__;
		/// <summary>
		/// Possible languages list.
		/// </summary>
		public static List<string> PossibleLanguages = new List<string>() {
			LocaleManager.DefaultLanguage
		};


		//************************************  Private Variables
		/// <summary>
		/// Tells whether an attempt to load the locales was done.
		/// </summary>
		private static bool loadAttempted = false;
		/// <summary>
		/// Indicates whether the override language file exists.
		/// </summary>
		private static bool hasOverrideFile = false;

		/// <summary>
		/// Name of the override language file.
		/// </summary>
		private static readonly string OverrideFileName = XorString("", "");

		/// <summary>
		/// The base language.
		/// </summary>
		private static readonly string BaseLanguage = XorString("¨ºö·º", "ýjëySÕ\\\u0099YI¤-");

		/// <summary>
		/// Prefix of the language resource files.
		/// </summary>
		private static readonly string LanguageFilePrefix = XorString("¯\u0085\u0092\u0099lntthJE_g", "\u0081ëÄ±2¥\u0093");

		/// <summary>
		/// Prefix of the client language resource files.
		/// </summary>
		private static readonly string ClientFilePrefix = XorString("âÚß¢¦¸¢¾\u0092\u0084\u009B\u0095\\G~zvJHk", "");
		/// <summary>
		/// Used as seperator
		/// </summary>
		public static readonly string Separator = XorString("þù", "");
		/// <summary>
		/// Returned in front of a missing key.
		/// </summary>
		private static readonly string MissingKeyPrefix = XorString(":\u0012çêþðÚÆÚÜÓ\u00ADêîø", "ë~±Z¯°3ÖÝ");

		/// <summary>
		/// Used to log errors.
		/// </summary>
		private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger =
			WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(
				XorString("m(\"\u000C'=\n\u0004_+\u0006õ£ØôÁÈÜÞÄ¤¸ºµ\u008F", ""));

		//************************************  Public Methods
		/// <summary>
		/// Saves and loads the language files (only once).
		/// </summary>
		/// <param name="config">Configuration.</param>
		/// <param name="paths">Data paths.</param>
		/// <param name="requestedLanguage">Requested language.</param>
		public static void Initialize(ApplicationInfo config, _xxxx_x__xxx_xx_x___xx_._xx_xx_xx__xx_x_xxx___x paths, string requestedLanguage)
		{
			// only once
			if (loadAttempted) {
				return;
			}
			loadAttempted = true;

			// get the possible languages
			if (PossibleLanguages.Count < 2) {
				LoadPossibleLanguages(config.IsMobile);
			}

			// pick language + save files
			string tmpLanguage = WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._x_x_xxx_xxxxx_xx_____(requestedLanguage, PossibleLanguages, BaseLanguage);
			SaveLanguageFile(config, paths, tmpLanguage);
			if (tmpLanguage != BaseLanguage) {
				SaveLanguageFile(config, paths, BaseLanguage);
			}

			// file paths
			string tmpClientFile = XorString("lHMTP*00,6\t\u0003+", "®#J\u0004iOGúÕU") + tmpLanguage + XorString("d% +", "kcÈ²Ê\u0008ªÈÑ«áð");
			string tmpClientPath = paths._x__x_x____xx_x__x_x(tmpClientFile);
			string tmpServerFile = XorString("]w|GA]A#=980:", "\u001ByT(\u0010ÏzûÏÄ®") + BaseLanguage + XorString("\u0001BE0", "èlåó\tµ\u0083\u0091");
			string tmpServerPath = paths._x__x_x____xx_x__x_x(tmpServerFile);
			string tmpOverridePath = paths._x__x_x____xx_x__x_x(OverrideFileName);

			// use the override file if there is one
			hasOverrideFile = File.Exists(tmpOverridePath);
			string tmpLoadPath = hasOverrideFile ? tmpOverridePath : tmpClientPath;
			Logger._xx__x__x__xx_xx_xxxx_(
				WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(XorString("ÚòÇÊÞÐº¦º¼³\u008DÊ\u0097\u0091lb45g\u0013W", "\u0006¥£G'Z"), tmpLoadPath), 68);

			// load
			ClientLocales = ReadLocaleFile(config, tmpLoadPath);
			ServerLocales = ReadLocaleFile(config, tmpServerPath);
		}

		/// <summary>
		/// Gets a locale (0)
		/// </summary>
		/// <param name="key"> Locale identifier.</param>
		/// <param name="index"> Variant index.</param>
		/// <param name="useServer"> Whether to use the server language.</param>
		public static string GetLocale(string key, int index = 0, bool useServer = false)
		{
			// check if it should not return the translations
			bool tmpHasBool = ClientLocales.ContainsKey(key);
			if (!tmpHasBool && !ServerLocales.ContainsKey(key)) {
				return MissingKeyPrefix + key + XorString("¤±²", "") + index.ToString();
			}
			if (tmpHasBool && !useServer) {
				if (index >= ClientLocales[key].Length) {
					return ClientLocales[key][0];
				}
				return ClientLocales[key][index];
			}

			// get translation string
			string tmpTranslationStr = hasOverrideFile ? XorString("'", "") : "";
			if (index >= ServerLocales[key].Length) {
				return tmpTranslationStr + ServerLocales[key][0];
			}
			return tmpTranslationStr + ServerLocales[key][index];
		}

		/// <summary>
		/// Gets a locale (1|many)
		/// </summary>
		/// <param name="key"> Locale identifier.</param>
		/// <param name="args"> Locale Variables.</param>
		public static string GetLocale(string key, params string[] args)
		{
			return GetLocale(key, 0, args);
		}

		/// <summary>
		/// Gets a locale.
		/// </summary>
		/// <param name="key">Locale identifier.</param>
		/// <param name="index">Variant index.</param>
		/// <param name="args">Locale Variables.</param>
		public static string GetLocale(string key, int index, params string[] args)
		{
			try {
				// return locale
				return string.Format(
					GetLocale(key, index),
					args).Trim();
			}
			catch (Exception tmpException) {
				// log the error
				Logger.____x____x__xx___xx_x_x_(
					WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(XorString("`TP_1<&93D\u000C\u0017\rôîàò¼", "\u0088!=>ì") + key + XorString("g';8\u0006\u0012Q", "_¹æGa¹\u001A\u0096ß") + string.Format("{0}", index) + XorString("\u0093\u0090", "") + string.Format("{0}", tmpException)), 220);

				// fall back to the server language
				string tmpLocaleStr = GetLocale(key, index, true);
				return string.Format(
					tmpLocaleStr,
					args).Trim();
			}
		}

		/// <summary>
		/// Convenience method to format a date as short + short.
		/// </summary>
		/// <param name="date">This.</param>
		/// <param name="showDay">Day.</param>
		/// <param name="showDate">Date.</param>
		/// <param name="showYear">Year.</param>
		/// <param name="showTime">Time.</param>
		/// <param name="shortHour">Hour without leading zero.</param>
		public static string FormatShortShort(this DateTime date, bool showDay, bool showDate, bool showYear, bool showTime, bool shortHour)
		{
			// create list
			List<string> tmpRet = new List<string>();
			// day
			if (showDay) {
				tmpRet.Add(date.ToString(XorString("Z!(7", "\u001A\u0089²ç®]q")));
			}
			// date
			if (showDate) {
				tmpRet.Add(date.ToString(XorString("¥", "jdm¬w0'e÷\t!")));
			}
			// year
			if (showYear) {
				tmpRet.Add(date.ToString(XorString("tmb[", "Ï+ç*¢\u000B¢^êã")));
			}
			// join
			string tmpDate = string.Join(
				XorString("]X", "'{\u0010¾\u008As¼ ê"),
				tmpRet.ToArray());
				
			// time
			string tmpTime = "";
			if (showTime) {
				if (! shortHour) {
					tmpTime = date.ToString(XorString("e", "¡æ\\,Zd\u000C\u008E#ß\u009F6"));
				}
				else {
					tmpTime = date.ToString(XorString("×", "]B\u008CW3Ô"));
				}
			}

			if (!string.IsNullOrEmpty(tmpDate) && !string.IsNullOrEmpty(tmpTime)) {
				return string.Join(
					Separator,
					new string[] { tmpDate, tmpTime });
			}
			if (!string.IsNullOrEmpty(tmpDate)) {
				return tmpDate;
			}
			return tmpTime;
		}

		/// <summary>
		/// Convenience method to format a date as short + long.
		/// </summary>
		/// <param name="date">This.</param>
		/// <param name="showDay">Day.</param>
		/// <param name="showDate">Date.</param>
		/// <param name="showTime">Time.</param>
		/// <param name="shortHour">Hour without leading zero.</param>
		public static string FormatShortLong(this DateTime date, bool showDay, bool showDate, bool showTime, bool shortHour)
		{
			// create list
			List<string> tmpRet = new List<string>();
			// day
			if (showDay) {
				tmpRet.Add(date.ToString(XorString("", "uâÓ\u001F\u0004e")));
			}
			// days
			if (showDate) {
				tmpRet.Add(date.ToString(XorString("ZSHA", "\r\u009AÆ´Ø")));
			}
			// join
			string tmpDate = string.Join(
				XorString("\u0007\u0012", "þ3£Uµ¨X"),
				tmpRet.ToArray());
				
			// time
			string tmpTime = "";
			if (showTime) {
				if (! shortHour) {
					tmpTime = date.ToString(XorString("¢", "'¤V´\u0004D"));
				}
				else {
					tmpTime = date.ToString(XorString("µ", "4\u0091RÉ²\r ö\u0093"));
				}
			}

			if (!string.IsNullOrEmpty(tmpDate) && !string.IsNullOrEmpty(tmpTime)) {
				return string.Join(
					Separator,
					new string[] { tmpDate, tmpTime });
			}
			if (!string.IsNullOrEmpty(tmpDate)) {
				return tmpDate;
			}
			return tmpTime;
		}

		/// <summary>
		/// Convenience method to format a date as long + long.
		/// </summary>
		/// <param name="date">This.</param>
		/// <param name="showDate">Date.</param>
		/// <param name="showTime">Time.</param>
		/// <param name="shortHour">Hour without leading zero.</param>
		public static string FormatLongLong(this DateTime date, bool showDate, bool showTime, bool shortHour)
		{
			string tmpDate = "";
			string tmpTime = "";
			// date
			if (showDate) {
				tmpDate = date.ToString(XorString("\u0097", "cð9f\u00108\r"));
			}
				
			// time
			if (showTime) {
				if (! shortHour) {
					tmpTime = date.ToString(XorString("Ò", "ÓupÌýe"));
				}
				else {
					tmpTime = date.ToString(XorString("Ù", "ÑSé\u009EAÝü\u000C"));
				}
			}

			if (!string.IsNullOrEmpty(tmpDate) && !string.IsNullOrEmpty(tmpTime)) {
				return string.Join(
					Separator,
					new string[] { tmpDate, tmpTime });
			}
			if (!string.IsNullOrEmpty(tmpDate)) {
				return tmpDate;
			}
			return tmpTime;
		}

		/// <summary>
		/// Converts a DateTime to a UTC LocalTime
		/// </summary>
		/// <param name="dateTime">Date Time.</param>
		public static DateTime ToLocalFromUtc(DateTime dateTime)
		{
			return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc).ToLocalTime();
		}

		//************************************  Private Methods
		/// <summary>
		/// Loads the possible languages.
		/// </summary>
		/// <param name="clientOnly">If only the languages that have a client file should be loaded.</param>
		private static void LoadPossibleLanguages(bool clientOnly)
		{
			// resource names
			string[] resList = System.Reflection.Assembly.GetAssembly(typeof(LocaleManager)).GetManifestResourceNames();

			// languages list
			List<string> languages = new List<string>();
			// launchers list
			List<string> tmpLaunchers = new List<string>();

			// get language keys
			foreach (string resFile in resList) {
				string[] fileInfo = resFile.Split(new char[] { '.' });
				if (fileInfo.Length < 2) {
					continue;
				}
				// file name
				string fileName = fileInfo[fileInfo.Length - 2];

				// should be one of ours
				if (! fileName.StartsWith(LanguageFilePrefix)) {
					continue;
				}

				// clip library key
				int lastFileNameDotIndex = fileName.LastIndexOf(XorString("a", "Yn\u009DØ\u0094µáY_·LU3"));
				string launcherKey = fileName.Substring(lastFileNameDotIndex + 1);

				if (fileName.StartsWith(ClientFilePrefix)) {
					tmpLaunchers.Add(launcherKey);
				} else {
					languages.Add(launcherKey);
				}
			}

			// check to see if we should only load a selected few
			if (clientOnly) {
				languages = languages.Where(language => tmpLaunchers.Contains(language)).ToList();
			}

			// sort non launchers
			languages.Sort();

			// add to possible list
			PossibleLanguages.AddRange(languages);
		}

		/// <summary>
		/// Saves the language file.
		/// </summary>
		/// <param name="config">Configuration.</param>
		/// <param name="paths">Data paths.</param>
		/// <param name="language">Language.</param>
		private static void SaveLanguageFile(ApplicationInfo config, _xxxx_x__xxx_xx_x___xx_._xx_xx_xx__xx_x_xxx___x paths, string language)
		{
			// settings
			string tmpSaveFile = LanguageFilePrefix + language + XorString("E\u0006\u0001ô", "");
			string tmpSaveFile2 = ClientFilePrefix + language + XorString("$e`k", "\u0093\"\u000BIq");

			// get resource and write it to disk
			System.Reflection.Assembly tmpAssembly = System.Reflection.Assembly.GetAssembly(typeof(LocaleManager));
			string path = paths._x__x_x____xx_x__x_x(tmpSaveFile);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (Stream fileStream = File.Create(path)) {
				using (Stream fileResStream = tmpAssembly.GetManifestResourceStream(XorString("", "rue,éñ") + tmpSaveFile)) {
					fileResStream.CopyTo(fileStream);
				}

				// append the client file
				if (config.IsMobile) {

					using (Stream fileStream2 = tmpAssembly.GetManifestResourceStream(XorString("", "ß¬¾0\u001FåIíc\u008Dý") + tmpSaveFile2)) {
						fileStream2.CopyTo(fileStream);
					}
				}
			}
		}

		/// <summary>
		/// Loads a locale file.
		/// </summary>
		/// <param name="config">Configuration.</param>
		/// <param name="filePath">File path.</param>
		private static Dictionary<string, string[]> ReadLocaleFile(ApplicationInfo config, string filePath)
		{
			// make list
			Dictionary<string, string[]> tmpRet = new Dictionary<string, string[]>();

			// read all lines
			string[] lines = File.ReadAllLines(filePath);

			// trim all the lines.
			for (int i = 0; i < lines.Length; i++)
				lines[i] = lines[i].Trim();

			// the last header we found
			string currentHeader = "";

			// parse keys
			foreach (string line in lines) {
				if (string.IsNullOrWhiteSpace(line))
					continue;
				// Headers
				if (line.StartsWith(XorString("zC", ""))) {
					currentHeader = line.Substring(2).Trim();
					continue;
				}
				// get row
				string[] tmpLocale = line.Replace(XorString("\u000C9", "e\u0005\nÛã"), XorString("m", "P²È\u009BÉ")).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

				// strip underscore markers when not on Windows
				if (config.Platform != _xxx____x_xx_xx___x__xxx.__x__x_x_x_xxxxxx____xx_.Windows) {
					for (int i = 1; i < tmpLocale.Length; i++) {
						// there's an underscore
						if (WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(tmpLocale[i], '_')) {
							// drop a trailing '(_x)' marker
							int tmpPos = tmpLocale[i].IndexOf('_');
							if (tmpLocale[i].Length == tmpPos + 3 && tmpPos > 1 && tmpLocale[i][tmpPos - 1] == '(' && tmpLocale[i][tmpPos + 2] == ')') {
								tmpLocale[i] = tmpLocale[i].Remove(tmpPos - 1);
							}
							// remove it
							tmpLocale[i] = tmpLocale[i].Replace(XorString("\u0084", ""), "");
						}
					}
				}

				// key
				string paraKey = currentHeader + XorString("8", "") + tmpLocale[0];
				if (tmpRet.ContainsKey(paraKey)) {
					throw new Exception(XorString("ÓëÕÀÚÙ\u00A0¼ªö¶\u0081\u0092Ò\u0090o(cy~EG[C!3':2YJ", "") + paraKey);
				}
				tmpRet.Add(paraKey, tmpLocale.Skip(1).ToArray());
			}

			// return
			return tmpRet;
		}

		/// <summary>
		/// Xor string changer.
		/// </summary>
		/// <param name="value"> String to change.</param>
		/// <param name="keyString"> String key.</param>
		private static string XorString(string value, string keyString)
		{
			// get key
			char tmpKey = (char)(keyString[0] + keyString[1] + keyString[2] + keyString[3]);
			// change
			char[] convArray = value.ToCharArray();
			for (int i = 0; i < convArray.Length; i++) {
				convArray[i] = (char)(convArray[i] ^ (tmpKey + (i * 7)) % 255);
			}
			// return
			return new string(convArray);
		}

		//************************************  Private Variables
		/// <summary>
		/// The cached client language.
		/// </summary>
		private static Dictionary<string, string[]> ClientLocales = new Dictionary<string, string[]>();
		/// <summary>
		/// The cached server language.
		/// </summary>
		private static Dictionary<string, string[]> ServerLocales = new Dictionary<string, string[]>();
	}
}
