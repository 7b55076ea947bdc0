/*
 * Builds a zipped error report for an exception in a folder named from the report time and id. The
 * zip holds a version file, the serialized error details, the application log and, after the
 * askUser callback has run, the report JSON with the user's comment. Once the zip is closed, the
 * loose version, details and report files are deleted and only the zip stays. The user's answer
 * decides whether the zip is uploaded and whether exitApplication runs.
 */
using System;
using System.IO;
using Ionic.Zip;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using WelreLio.Common;
using WelreLio.Common.ErrorReporting;
using WelreLio.Common.IO;
using WelreLio.Common.Model;
using WelreLio.Common.Text;
using WelreLio.Client.Services;

namespace WelreLio.Client
{
	/// <summary>
	/// This class will be called from different layers to handle ignored exceptions
	/// </summary>
	public sealed class ErrorReporter
	{
		private readonly ErrorReportFolderProvider _folderProvider;
		private readonly IServerLogicConnectorFactory _connectorFactory;
		private readonly AppEnvironment _environment;
		private readonly ApplicationInfo _applicationInfo;

		public ErrorReporter(AppEnvironment environment, ErrorReportFolderProvider folderProvider,
			IServerLogicConnectorFactory connectorFactory, ApplicationInfo applicationInfo)
		{
			_environment = environment;
			_folderProvider = folderProvider;
			_connectorFactory = connectorFactory;
			_applicationInfo = applicationInfo;
		}

		/// <summary>
		/// askUser receives isCrash and the report id and returns a tuple that is read as Item1 to
		/// upload the zip, Item2 as the user comment and Item3 to exit the application.
		/// </summary>
		public void ReportException(Exception exception, PlatformType operatingSystemType,
			String operatingSystemDescription, Guid activeUserId, String context, Boolean isCrash,
			Func<Tuple<Boolean, Guid>, Tuple<Boolean, String, Boolean>> askUser,
			Action exitApplication)
		{
			var report = new ErrorReport(_applicationInfo);
			report.OperatingSystemType = operatingSystemType;
			report.OperatingSystemDescription = operatingSystemDescription;
			report.ActiveUserId = activeUserId;


			// The folder name starts with the report time in yyyyMMdd_HHmmss form, so a time of
			// 14:05:09 gives the HHmmss part 140509, followed by the string from Decrypt and the
			// report id.
			DirectoryInfo reportFolder = new DirectoryInfo(Path.Combine(_folderProvider.GetErrorReportsFolder(),
				String.Format("{0:yyyyMMdd_HHmmss}", report.ReportDateTime) +
				Decrypt("\u0085", "B\u0015Ê¸\u0001¹æþ") + $"{report.Id}"));
			reportFolder.Create();

			String zipFilePath = Path.Combine(reportFolder.FullName,
				Decrypt("÷Ó\u00A0¯¡¹®\u0090\u0082\u0091»tfkzx{", "\u0086²+O_\u0080BQjr\u0094Hz·=R") +
				String.Format("{0:yyyyMMdd_HHmmss}", report.ReportDateTime) +
				Decrypt("\u0010?%#", ""));
			String versionFilePath = Path.Combine(reportFolder.FullName,
				Decrypt("¾ª¤®LC]", "Å1\u0090aY]\u008B"));

			String reportFilePath = Path.Combine(reportFolder.FullName,
				ErrorReport.FileName);

			String detailsFilePath = Path.Combine(reportFolder.FullName,
				ErrorDetails.FileName);


			Tuple<Boolean, String, Boolean> userChoice;
			// The zip stream is disposed before the loose files are deleted and before the zip is
			// opened again for upload, so the archive is complete when it is read.
			using (var zip = new ZipOutputStream(zipFilePath))
			{
				zip.AlternateEncoding = EncodingHelper.ZipEncoding;
				zip.AlternateEncodingUsage = ZipOption.Always;

				File.WriteAllText(versionFilePath, 1.ToString());
				ZipHelper.AddFile
				(
					zip,
					Decrypt("ßÕÅÍìãý", "<?d©\t·.ZòDæ³\u0008X¼y¢C\u0098"),
					versionFilePath
				);


				var detailsJson = JsonConvert.SerializeObject(
					ErrorDetails.Create
					(
						exception,
						context,
						isCrash
					),
					Formatting.Indented);

				File.WriteAllText(detailsFilePath, detailsJson);
				ZipHelper.AddFile
				(
					zip,
					ErrorDetails.FileName,
					detailsFilePath
				);


				String logFilePath = Path.Combine(_environment.DataFolderPath,
					DataFolders.LogFolderName,
					Decrypt("", "~\u009Cl3û"));
				// The stream from File.Create is closed at once, so an empty log file exists and
				// no handle stays open when it is added; the log file itself is never deleted
				// here.
				if (!File.Exists(logFilePath))
				{
					File.Create(logFilePath).Close();
				}
				ZipHelper.AddFile
				(
					zip,
					Decrypt("ëÞÆÉµ³à¹³\u0084", "o@v~PZ©°Ò\u001E@^°"),
					logFilePath
				);


				// The user is asked before the report is serialized so that the returned comment
				// ends up in the report JSON.
				userChoice = askUser(new Tuple<Boolean, Guid>(isCrash, report.Id));
				report.UserComment = userChoice.Item2;
				String reportJson = JsonConvert.SerializeObject(report, Formatting.Indented);
				File.WriteAllText(reportFilePath, reportJson);


				ZipHelper.AddFile
				(
					zip,
					ErrorReport.FileName,
					Path.Combine(reportFolder.FullName,
						ErrorReport.FileName)
				);
			} // using zip

			File.Delete(reportFilePath);
			File.Delete(versionFilePath);
			File.Delete(detailsFilePath);


			if (userChoice.Item1)
			{
				var connector = _connectorFactory.CreateConnector();
				using
				(
					Stream stream = File.OpenRead(zipFilePath)
				)
				{
					connector.SendErrorReport(stream);
				}
			}

			if (userChoice.Item3)
			{
				exitApplication.Invoke();
			}
		}

		/// <summary>
		/// Sums key's first four characters into a char seed and XORs each character with (seed +
		/// index * 7) % 255, since % binds tighter than ^; for a seed of 300, index 2 uses (300 +
		/// 14) % 255 = 59.
		/// </summary>
		private static String Decrypt(String text, string key)
		{
			char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (Int32 index = 0; index < chars.Length; index++)
			{
				chars[index] = (Char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new String(chars);
		}

	} // class
} // namespace
