/*
 * Builds a zipped bug report in a new timestamped folder, asks the user what to do, and then may
 * upload the archive and restart. ShowBugReport first adds three entries to the archive: a file
 * holding 1, the exception context, and a file from the environment path. It calls askUser while
 * the archive is still open, so the user's comment can go into the report entry, which is added
 * last. After the archive closes, the loose files are deleted and the archive stays. The tuple
 * returned by askUser decides whether to upload and whether to restart.
 */
namespace WelreLio.___x__xx_xxx__x__xx_xx_ {
	public sealed class BugReportService {
		private readonly WelreLio._x_x___xxx_xx___xxx__x_._xx__xxx__x_x_x_xxx_xx_x _environment;
		private readonly _x_x_x____x_x___x__xx_xx _directoryProvider;
		private readonly WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x.IServerLogicConnectorFactory _connectorFactory;
		private readonly WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x _applicationInfo;

		/// <summary>
		/// Registers code-page encodings once for the type, since .NET Core offers only a few
		/// encodings without this provider.
		/// </summary>
		static BugReportService() {
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		}

		public BugReportService(WelreLio._x_x___xxx_xx___xxx__x_._xx__xxx__x_x_x_xxx_xx_x environment, _x_x_x____x_x___x__xx_xx directoryProvider,
			WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x.IServerLogicConnectorFactory connectorFactory,
			WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x applicationInfo) {
			_environment = environment;
			_directoryProvider = directoryProvider;
			_connectorFactory = connectorFactory;
			_applicationInfo = applicationInfo;
		}

		public void ShowBugReport(System.Exception exception, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__x____x_xx____x____x_ operatingSystemType, string operatingSystemDescription, System.Guid activeUserId, string contextInfo, bool isCrash, System.Func<System.Tuple<bool, System.Guid>, System.Tuple<bool, string, bool>> askUser, System.Action onRestart) {
			WelreLio._x_x___xxx_xx___xxx__x_.__x_xx_x_x____xx_xx___x._xxx__xxxx_xx_xxxx_x_ report = new WelreLio._x_x___xxx_xx___xxx__x_.__x_xx_x_x____xx_xx___x._xxx__xxxx_xx_xxxx_x_(_applicationInfo);
			report.OperatingSystemType = operatingSystemType;
			report.OperatingSystemDescription = operatingSystemDescription;
			report.ActiveUserId = activeUserId;
			// The folder name joins a second-resolution timestamp with the report Id, so two
			// reports made in the same second stay apart. Create does nothing if the folder
			// already exists.
			System.IO.DirectoryInfo subdirectory = new System.IO.DirectoryInfo(
				System.IO.Path.Combine(
					_directoryProvider.__xxxx____xxxxxx_____xx(),
					$"{report.ReportDateTime:yyyyMMdd_HHmmss}" + Decode("=", "¦T&A¢i¼IÖÄ") + $"{report.Id}"));
			subdirectory.Create();
			System.Tuple<bool, string, bool> clickResult;
			string archiveFilePath = System.IO.Path.Combine(subdirectory.FullName, Decode("cGT[-%\",6\u0005/\u0001\u0015æåõÈ", "") +
				$"{report.ReportDateTime:yyyyMMdd_HHmmss}" + Decode("\u0088×ÝË", "Ë6k9s)ç"));
			string multipleClicksFilePath = System.IO.Path.Combine(subdirectory.FullName, Decode("", ""));
			string reportFilePath = System.IO.Path.Combine(subdirectory.FullName,
				WelreLio._x_x___xxx_xx___xxx__x_.__x_xx_x_x____xx_xx___x._xxx__xxxx_xx_xxxx_x_.______x__xxxx_xxx______);
			string contextFilePath = System.IO.Path.Combine(subdirectory.FullName, WelreLio._x_x___xxx_xx___xxx__x_.__x_xx_x_x____xx_xx___x.___x_x__x_x_x_x__xx____x._x_x__x__xxx_xxxx);
			using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream archiveFile = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(System.IO.File.Create(archiveFilePath))) {
				// SharpZipLib compression levels run from 0 to 9; 6 balances size against speed.
				archiveFile.SetLevel(6);
				System.IO.File.WriteAllText(multipleClicksFilePath, 1.ToString());
				WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.__x___x__xxxx__xx_x____x(archiveFile, Decode("\u001D\u0017\u000B3.!;", ""), multipleClicksFilePath);
				string contextContents = Newtonsoft.Json.JsonConvert.SerializeObject(WelreLio._x_x___xxx_xx___xxx__x_.__x_xx_x_x____xx_xx___x.___x_x__x_x_x_x__xx____x
							._x___x_x__xxx_xx__xxxx__(exception, contextInfo, isCrash), Newtonsoft.Json.Formatting.Indented);
				System.IO.File.WriteAllText(contextFilePath, contextContents);
				WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.__x___x__xxxx__xx_x____x(archiveFile,
					WelreLio._x_x___xxx_xx___xxx__x_.__x_xx_x_x____xx_xx___x.___x_x__x_x_x_x__xx____x._x_x__x__xxx_xxxx, contextFilePath);

				string reportFile = System.IO.Path.Combine(_environment.__xxx_xx__x____x_x_xxx_, WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.
							__xx_xxx__xx_x_xxx_x_x_x._xxx___x__x_xx__xx_x_x__, Decode("", "ÝÔ\u009Aý\u0007^ÏkVl"));
				// An empty file is created when none exists, so the file is present before it is
				// added to the archive.
				if (!System.IO.File.Exists(reportFile)) {
					System.IO.File.Create(reportFile).Close();
				}
				WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.__x___x__xxxx__xx_x____x(archiveFile, Decode("", "8ã\u008D,ä3d"), reportFile);

				// Waits on the caller: Item1 means upload, Item2 is the user comment and Item3
				// means restart, as used below.
				clickResult = askUser.Invoke(new System.Tuple<bool, System.Guid>(isCrash, report.Id));
				report.UserComment = clickResult.Item2;
				// The report is serialized only after the comment is set, so the comment is part
				// of the archived JSON.
				string reportContents = Newtonsoft.Json.JsonConvert.SerializeObject(report, Newtonsoft.Json.Formatting.Indented);

				System.IO.File.WriteAllText(reportFilePath, reportContents);
				WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.__x___x__xxxx__xx_x____x(archiveFile,
					WelreLio._x_x___xxx_xx___xxx__x_.__x_xx_x_x____xx_xx___x._xxx__xxxx_xx_xxxx_x_.______x__xxxx_xxx______, reportFilePath);
			}

			// The using block has closed the archive by this point. The three loose files are
			// removed, and only the archive stays in the folder.
			System.IO.File.Delete(reportFilePath);
			System.IO.File.Delete(multipleClicksFilePath);
			System.IO.File.Delete(contextFilePath);

			if (clickResult.Item1) {
				WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x._x___xx_x___xx_xx_xx_xx fileUpload =
					_connectorFactory._xx___xx_xx__x_xxx__x__();
				// The file is opened only after the zip stream is disposed, so the upload reads
				// the finished archive.
				using (System.IO.Stream archiveStream = System.IO.File.OpenRead(archiveFilePath)) {
					fileUpload._x_xx_xxxxxxxxx_xxxx____(archiveStream);
				}
			}
			// The restart runs only after the upload call, if any, has returned.
			if (clickResult.Item3) {
				onRestart.Invoke();
			}
		}

		/// <summary>
		/// The key is the sum of the first four characters of keyText, and character i is XORed
		/// with (key + 7i) % 255.
		/// </summary>
		private static string Decode(string encoded, string keyText) {
var chars = keyText;
char key = (char)(chars[0] + chars[1] + chars[2] + chars[3]);

char[] text = encoded.ToCharArray();

for (int i = 0; i < text.Length; i++) {
	text[i] = (char) (text[i] ^ (key +  i * 7) % 255);
}

return new string(text);
		}

	}
}
