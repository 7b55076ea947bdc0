/*
 * Builds an error report as a zip archive in a new timestamped directory, then optionally uploads
 * it and signals completion. CreateErrorReport writes each piece (a version marker, the serialized
 * exception, the application log and the report itself) to a file and adds it to the archive, then
 * deletes the temporary files after the archive is closed. The askUser callback runs midway, after
 * the exception and log are archived but before the report JSON is written, because its answer
 * supplies the user comment stored in the report and decides upload and completion.
 */
using System;
using System.IO;
using Ionic.Zip;
using Newtonsoft.Json;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xx_xx_x__xx______x____x._xxxx_____x_x_xxx__x__xx;

namespace WelreLio._xx_xx_x__xx______x____x
{
	public sealed class ErrorReportCreator
	{
		private readonly _x____x_xxx_xx___x_x__ _appSettings;

		private readonly ____x__xxxx_xxxxx___xxx_ _reportDirectoryProvider;

		/// <summary>
		/// Used only when the user agrees to send the report, to create the connector that receives
		/// the archive.
		/// </summary>
		private readonly IServerLogicConnectorFactory _connectorFactory;

		private readonly _____x_xxxx__xxxxx__x__x _reportSource;


		public ErrorReportCreator(_x____x_xxx_xx___x_x__ appSettings, ____x__xxxx_xxxxx___xxx_ reportDirectoryProvider, IServerLogicConnectorFactory connectorFactory, _____x_xxxx__xxxxx__x__x reportSource)
		{
			this._appSettings = appSettings;
			this._reportDirectoryProvider = reportDirectoryProvider;
			this._connectorFactory = connectorFactory;
			this._reportSource = reportSource;
		}

		public void CreateErrorReport(Exception exception, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x__xx_xxxxx__x__xx_x operatingSystemType, string operatingSystemDescription, Guid activeUserId, string context, bool isFatal, Func<Tuple<bool, Guid>, Tuple<bool, string, bool>> askUser, Action onFinished)
		{
			_xxxx__x__xxx_xx_xx_x_x_._xx____x___x__xx____x._x________x_xx___x_x___ report = new _xxxx__x__xxx_xx_xx_x_x_._xx____x___x__xx____x._x________x_xx___x_x___(this._reportSource);
			report.OperatingSystemType = operatingSystemType;
			report.OperatingSystemDescription = operatingSystemDescription;
			report.ActiveUserId = activeUserId;
			// The directory name joins the report timestamp (year, month, day, underscore, hour,
			// minute, second) with the report Id, so two reports made in the same second still get
			// separate directories. Create does nothing if the directory already exists.
			DirectoryInfo reportDirectory = new DirectoryInfo(Path.Combine(this._reportDirectoryProvider.__xx_x_xx_xx_x__x_x__xxx(), string.Format("{0:yyyyMMdd_HHmmss}", report.ReportDateTime) + DecodeString("\u001b", "& «RELv\u0010\u0087") + string.Format("{0}", report.Id)));
			reportDirectory.Create();
			Tuple<bool, string, bool> answer;
			string zipPath = Path.Combine(reportDirectory.FullName, DecodeString("LfwzJDAM)$\f 2\a\u0006\u0014'", "b\u0017Ú³µèmÏ\u009Bké\u0018\u001B") + string.Format("{0:yyyyMMdd_HHmmss}", report.ReportDateTime) + DecodeString("F\u0015\u001F\r", "è\u0008Ê¬l\u0084wp"));
			string versionPath = Path.Combine(reportDirectory.FullName, DecodeString("", "D\u0080¢U²ù÷¿\u0004LBÅÃ"));
			string reportPath = Path.Combine(reportDirectory.FullName, _xxxx__x__xxx_xx_xx_x_x_._xx____x___x__xx____x._x________x_xx___x_x___.__x_xx___xx____x_xx_xx);
			string exceptionPath = Path.Combine(reportDirectory.FullName, _xxxx__x__xxx_xx_xx_x_x_._xx____x___x__xx____x._____x_x_xxxx_xxxx____.__xxxx_x____xx_xxxx_x___);
			using (ZipOutputStream zip = new ZipOutputStream(zipPath))
			{
				zip.AlternateEncoding = _xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x._x___x__xxxxx_x_x_______._xxx_xx__x__xxxx_x_x_x__;
				// With ZipOption.Always, entry names are always written with the alternate
				// encoding set on the line above.
				zip.AlternateEncodingUsage = ZipOption.Always;
				// The version file holds the single character 1.
				File.WriteAllText(versionPath, 1.ToString());
				_xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, DecodeString("", "xûhÝRCõÑ¶"), versionPath);
				string exceptionJson = JsonConvert.SerializeObject(_xxxx__x__xxx_xx_xx_x_x_._xx____x___x__xx____x._____x_x_xxxx_xxxx____._x_x__xxxx_x___xxxxxxx(exception, context, isFatal), Formatting.Indented);
				File.WriteAllText(exceptionPath, exceptionJson);
				_xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _xxxx__x__xxx_xx_xx_x_x_._xx____x___x__xx____x._____x_x_xxxx_xxxx____.__xxxx_x____xx_xxxx_x___, exceptionPath);
				string logPath = Path.Combine(this._appSettings._xxx__x_xx___x_x_x_, _xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_.__x_x_x___xxxxx_x___x___._xx__xx_____x___xxxxx, DecodeString("", "®ÚñR\u0008bN\u008FM"));
				// An empty log file is created when none exists, so the archive always receives a
				// log entry.
				if (!File.Exists(logPath))
				{
					File.Create(logPath).Close();
				}
				_xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, DecodeString(" \u0003\tôþæ·ÌÈÉ", ""), logPath);
				// askUser receives (isFatal, report Id) and returns (upload, user comment, call
				// onFinished). If it throws, the using block still closes the archive, but the
				// temporary files are not deleted and nothing is uploaded.
				answer = askUser(new Tuple<bool, Guid>(isFatal, report.Id));
				report.UserComment = answer.Item2;
				string reportJson = JsonConvert.SerializeObject(report, Formatting.Indented);
				File.WriteAllText(reportPath, reportJson);
				_xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x_xxx_xx_x__xx__x___(zip, _xxxx__x__xxx_xx_xx_x_x_._xx____x___x__xx____x._x________x_xx___x_x___.__x_xx___xx____x_xx_xx, Path.Combine(reportDirectory.FullName, _xxxx__x__xxx_xx_xx_x_x_._xx____x___x__xx____x._x________x_xx___x_x___.__x_xx___xx____x_xx_xx));
			}
			// The temporary files are deleted only after the using block has closed the archive.
			// The log file is not deleted.
			File.Delete(reportPath);
			File.Delete(versionPath);
			File.Delete(exceptionPath);
			if (answer.Item1)
			{
				_xxxx_____x_x_xxx__x__xx._x_____x_xxx__x__xxx_ connector = this._connectorFactory.___x__x___x__xx__xxxxx_();
				// The finished archive is reopened for reading and streamed to the connector, and
				// the stream is disposed afterwards.
				using (Stream stream = File.OpenRead(zipPath))
				{
					connector.___x_x____x_________xx(stream);
				}
			}
			if (answer.Item3)
			{
				onFinished();
			}
		}

		/// <summary>
		/// Character i of the result is encoded[i] XOR ((key[0] + key[1] + key[2] + key[3]) + 7i) %
		/// 255.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
