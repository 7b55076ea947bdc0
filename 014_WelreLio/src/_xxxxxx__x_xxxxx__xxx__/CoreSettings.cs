/*
 * Holds the core's folder, connection, timing, limit and feature-flag settings and builds them
 * from Microsoft.Extensions.Configuration in two ways. FromConfiguration fills every property
 * except ServerName and IndexingEnabled, converting most values through helper methods.
 * FromLocalConfiguration fills six properties and resolves the three folders through GetDirectory,
 * which throws when a key has no value. Every configuration key is first produced by Unscramble
 * from the string pairs shown.
 */
using System;
using System.IO;
using Microsoft.Extensions.Configuration;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
	public class CoreSettings
	{
		public string DataFolder { get; set; }

		public string WorkFolder { get; set; }

		public string LogFolder { get; set; }

		public string ArchiveFolder { get; set; }

		public string ConnectionString { get; set; }

		public string ServiceAddress { get; set; }

		public int TimeoutSeconds { get; set; }

		public string ServerName { get; set; }

		public bool DebugMode { get; set; }

		public ____xx_xxxxx__x__xx_._x__x_xx_xxxxxxxxx__x_x Mode { get; set; }

		public bool SyncEnabled { get; set; }

		public bool IndexingEnabled { get; set; }

		public bool CleanupEnabled { get; set; }

		public bool BackupEnabled { get; set; }

		public bool TelemetryEnabled { get; set; }

		public int RetentionHours { get; set; }

		public long SizeLimit { get; set; }

		public long QuotaLimit { get; set; }

		/// <summary>
		/// A field initializer, so each instance records its own construction time in UTC,
		/// whichever factory made it.
		/// </summary>
		public DateTime CreatedUtc = DateTime.UtcNow;

		public static CoreSettings FromConfiguration(Microsoft.Extensions.Configuration.IConfiguration configuration)
		{
			// A missing key reads as null from the IConfiguration indexer. DataFolder,
			// ConnectionString and ServiceAddress keep that raw value, while the other entries
			// pass through helpers with the literal paired with each key (120, 24, false, 0L).
			// ServerName and IndexingEnabled are never set here and stay null and false.
			return new CoreSettings
			{
				DataFolder = configuration[Unscramble("_e{}DB\t{18#?>\u0005\u001F\u001B\u0016îÃïáýçÃÃÝÜ²¢¦¢", "x\u009B¦NÙOj4\u0088î")],
				ConnectionString = configuration[Unscramble("Y|~`[Q^P\u007F\u001F\"62\r\u001D\0\u0018öÈý÷ÎÂÍÁÕ¬¤\u0082¬\u00AD\u008F\u0083\u0093", "¡Õ\t\u008C")],
				ServiceAddress = configuration[Unscramble("í¨¢\u008C§½\u008A\u0084Ë«qk]pnUOC{S/(:/&\u0008\u0004\u0016=êâýÿÂÜÆÙÓ\u0097¿\u00A0°\u008E\u0080", "AÆëÅ¥«ó")],
				TimeoutSeconds = __xxxx_xx______xx___x_x._xx_x__xxx__x__xx_x__(configuration[Unscramble("\u0094¯«\u0097®\u0082\u0083\u009FÂSvbFyQ\\TJ|) 9:\u000C\r$\u001E\u0013àãæî", ".J±\u0096$\u009EÐó")], 120),
				LogFolder = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._x__xxxxxx__x_x___x(configuration[Unscramble("", "Ð©ðîa\u0012^ÍÕf")]),
				WorkFolder = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._x__xxxxxx__x_x___x(configuration[Unscramble("ÿÅÛÝ¤¢é\u0098\u0093\u0089\u0086\u0098¹dxr^HZJUI+9+", "\u0081\tG×§\u008D\u00AD!)bÃ,â")]),
				DebugMode = __xxxx_xx______xx___x_x._xx_xx_xx___xx_x_x_xx_x_(configuration[Unscramble("2\u0005\u00119ðèùù¤àÂÒØ\u00AD\u00AD\u008E¿", "\u0019e¿(ç")], false),
				Mode = __xxxx_xx______xx___x_x._x___xx_xxx__x_xxxx<____xx_xxxxx__x__xx_._x__x_xx_xxxxxxxxx__x_x>(configuration[Unscramble("", "CD¯¨\u0092Ì")]),
				SyncEnabled = __xxxx_xx______xx___x_x._xx_xx_xx___xx_x_x_xx_x_(configuration[Unscramble("gR$\n=74\nQ;\u0017äâöÐä×ÏÃÖÞª\u008C\u00A0¯\u0083\u008A\u0098\u009A\u009BhyWtL]UYJ", "\u0005¤¹ÏÖ®}xhÜ")], false),
				CleanupEnabled = __xxxx_xx______xx___x_x._xx_xx_xx___xx_x_x_xx_x_(configuration[Unscramble("'\u0012äÊý÷ôÊ\u0091öÐ³¦¬¹¹¢\u0086\u009D»rh}f^QKXVl#,&8\n", "\u0094t!IKH")], false),
				BackupEnabled = __xxxx_xx______xx___x_x._xx_xx_xx___xx_x_x_xx_x_(configuration[Unscramble("", "Egº \u008E²bK×")], false),
				TelemetryEnabled = __xxxx_xx______xx___x_x._xx_xx_xx___xx_x_x_xx_x_(configuration[Unscramble("\u009A½¹¡\u0098\u0090\u0091n=J|oBH]]o3/82\u0001*\u0002\u0018\röÎáûÈÆüÓÜ¶¨º", "")], false),
				RetentionHours = __xxxx_xx______xx___x_x._xx_x__xxx__x__xx_x__(configuration[Unscramble("Ì÷ÃïÆÚ«§ê\u009F±\u0090\u009E\u0080¸go\u007Fe{dXG_,8;?3\u0003\"\u001C\u001DåÿÌôÿÈßÁ", "Å U]\u007FDÕ\u000B/ÝòMv")], 24),
				ArchiveFolder = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._x__xxxxxx__x_x___x(configuration[Unscramble("7\u0002\u0014:\rçäú¡ñÌÑÅÝ\u00AD\u0085½¾\u0084\u0090«\u009F\u008F`oguSQ", "")]),
				SizeLimit = __xxxx_xx______xx___x_x._x__x_xxxx_xx_x__xx___(configuration[Unscramble("{^X\u0006930\u000E]#\u0014\u0004ÅãýýÌÏ×Ñï\u00AD\u008C¨£¬\u0084\u008F\u0087¼pf}", "\u0016ýñ)#")], 0L),
				QuotaLimit = __xxxx_xx______xx___x_x._x__x_xxxx_xx_x__xx___(configuration[Unscramble("\u00025\u0001)\0\u0018éé´ØýÛëÁÈÍ©µ\u0091£\u0096\u009B\u0091\u0094\u008Aci@~Z]|RP\"8;", "")], 0L)
			};
		}

		public static CoreSettings FromLocalConfiguration(Microsoft.Extensions.Configuration.IConfiguration configuration)
		{
			// Properties not listed keep their defaults: flags false, limits and RetentionHours 0,
			// ServiceAddress and ArchiveFolder null, and Mode the enum's default. The three folder
			// keys are required because GetDirectory throws when any is missing. LogFolder is a
			// fixed subfolder under its resolved directory.
			return new CoreSettings
			{
				ConnectionString = configuration[Unscramble("{^X\u0006930\u000E]*\u0014\u0008âèðëúåÂÚÕ§ª¤¾±\u008B¿\u0087\u0088kgw", "")],
				ServerName = configuration[Unscramble("ÍÈÂìÇÝª¤ë\u008B¦\u0095\u0099\u0091\u0096Gkey}G^Qx-'>2=\u0011\u0005\u001C\u0014ÒüýÿóÃ", "è\rg<\u0019¸")],
				TimeoutSeconds = __xxxx_xx______xx___x_x._xx_x__xxx__x__xx_x__(configuration[Unscramble("ë®¨\u0096©\u0083\u0080\u009EÍ\u00ADwaG~P_UE}*!>;\u000F\u000C;\u001F\u0010áäçí", "~öÞkPÇ\u0088I\u0087")], 120),
				DataFolder = GetDirectory(configuration, Unscramble("÷Ý°¯\u0095¹«\u0087©\u009D\u0089fiewm_", "0;\u00182Jº±üat")),
				WorkFolder = GetDirectory(configuration, Unscramble("hCYV(\t5/\u0003-\u0019\u0005\u001BæøüèØ", "\u001Aà]Ñy\u0005")),
				LogFolder = Path.Combine(GetDirectory(configuration, Unscramble("|$?6\u001E\0\u001C\u000E2\u0014öîñíÏÕ×", "$\u001B0Î")), Unscramble("[|hJAAQ", "ä7Þ\u0011\u0013³\u00A0<"))
			};
		}

		private static string Unscramble(string text, string key)
		{
			// Only the first four key characters are read; they are summed into char c, and
			// character i is XORed with (c + 7i) % 255. For c = 510, positions 0, 1 and 2 use 0, 7
			// and 14.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Looks the name up under a fixed key prefix and returns an absolute path. The path is not
		/// checked on disk, and no directory is created.
		/// </summary>
		public static string GetDirectory(Microsoft.Extensions.Configuration.IConfiguration configuration, string name)
		{
			string text = Unscramble("", "0\u009BG²lH\u0091f~1¡") + name;
			string empty = configuration[text];
			// Null and empty both count as missing, and the exception message carries the full key
			// and the value that was read.
			if (string.IsNullOrEmpty(empty))
			{
				throw new Exception(Unscramble("", "¾©\u0097âñ\u001D¦") + text + Unscramble("qr{", "2êçFjAJ") + empty + Unscramble("\\", ""));
			}

			// Environment variables written as %NAME% are expanded first. DirectoryInfo.FullName
			// then resolves a relative result against the process's current directory, so "data"
			// with current directory /srv/app becomes /srv/app/data.
			return new DirectoryInfo(global::System.Environment.ExpandEnvironmentVariables(empty)).FullName;
		}
	}
}
