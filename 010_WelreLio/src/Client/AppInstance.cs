/*
 * Builds an error or crash report as a zip archive and optionally uploads it. A new directory
 * under the app-files directory is named from the report time and id, and the zip inside it
 * collects an id file, a JSON exception report, a data file from the database folder and a JSON
 * log object. The report dialog callback runs while the zip is still open, so the user's comment
 * is written into the archive. The dialog's result then decides whether the finished zip is
 * uploaded and whether an abort message follows.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;

using System;
using System.IO;
using WelreLio.Client.ServerLogic;
using WelreLio.Shared;
using WelreLio.Shared.IO;
using WelreLio.Shared.Models;
using WelreLio.Shared.Reporting;

namespace WelreLio.Client {
    public sealed class AppInstance {

        private readonly AppEnvironment _appEnvironment;
        private readonly PlatformImplementation _platformImplementation;
        private readonly IServerLogicConnectorFactory _serverLogicConnectorFactory;
        private readonly ApplicationInfo _applicationInfo;

        /// <summary>
        /// Registers the code-page encodings once, when the type is first used, so later code in
        /// the process can get encodings beyond the built-in ones.
        /// </summary>
        static AppInstance() {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        public AppInstance(AppEnvironment appEnvironment, PlatformImplementation platformImplementation, IServerLogicConnectorFactory serverLogicConnectorFactory, ApplicationInfo applicationInfo) {
            _appEnvironment = appEnvironment;
            _platformImplementation = platformImplementation;
            _serverLogicConnectorFactory = serverLogicConnectorFactory;
            _applicationInfo = applicationInfo;
        }

        /// <summary>
        /// showReportDialog receives (isCrash, report id) and returns (send report, user comment,
        /// show abort message), and the three items are used in that order below.
        /// </summary>
        public void ErstelleBugkurier(Exception ex, OperatingSystemEnum operatingSystemType, string operatingSystemDescription, Guid activeUserId, string additionalInfo, bool isCrash, Func<Tuple<bool, Guid>, Tuple<bool, string, bool>> showReportDialog, Action showAbortMessageDialog) {
            CaptainsLogService captainsLogService = new CaptainsLogService(_applicationInfo) {
                OperatingSystemType = operatingSystemType,
                OperatingSystemDescription = operatingSystemDescription,
                ActiveUserId = activeUserId
            };

            // The yyyyMMdd_HHmmss timestamp gives fifteen characters, then "K" and the report id,
            // so two reports made in the same second still get distinct directories.
            DirectoryInfo reportDirectory = new DirectoryInfo(Path.Combine(_platformImplementation.GetAppFilesDirectory(), $"{captainsLogService.ReportDateTime:yyyyMMdd_HHmmss}" + "K" + $"{captainsLogService.Id}"));

            reportDirectory.Create();

            // Assigned inside the using block and read after it, once the archive is closed.
            Tuple<bool, string, bool> reportDialogResult;

            string zipFilePath = System.IO.Path.Combine(reportDirectory.FullName, NichtÜbersetzen("¸mjuwOTZ\\_\u0001??<3\u00032", "\u00ADÂ l¨ydß") + $"{captainsLogService.ReportDateTime:yyyyMMdd_HHmmss}" + NichtÜbersetzen("e(0\u0010", "¹NÏs±kì\u0018\u001F"));

            string appidFilePath = System.IO.Path.Combine(reportDirectory.FullName, NichtÜbersetzen("\u0008 > 3ÎÆ", "\u0087í\u0088`6äW"));

            string captainsLogFilePath = System.IO.Path.Combine(reportDirectory.FullName, CaptainsLogService.FileName);

            string exceptionReportFilePath = System.IO.Path.Combine(reportDirectory.FullName, ExceptionReport.FileName);

            // Level 6 sits on SharpZipLib's 0–9 scale. Disposing the stream finishes the archive
            // and closes the file, so the upload below reads a complete zip.
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipFilePath))) {
                zipStream.SetLevel(6);

                // The App.id entry holds the text "1".
                File.WriteAllText(appidFilePath, 1.ToString());
                ZipHelper.AddFile(zipStream, "App.id", appidFilePath);


                string exceptionReportJson = JsonConvert.SerializeObject(ExceptionReport.Create(ex, additionalInfo, isCrash), Formatting.Indented);
                File.WriteAllText(exceptionReportFilePath, exceptionReportJson);

                ZipHelper.AddFile(zipStream, ExceptionReport.FileName, exceptionReportFilePath);

                // If the data file is absent, an empty one is created so that AddFile always has a
                // file to read.
                var dataFilePath = Path.Combine(_appEnvironment.DataDirectory, StoragePaths.DatabaseFolder, NichtÜbersetzen("²pxcoU\u0006CYZ", "\u0081Yå=Eäú"));
                if (!File.Exists(dataFilePath)) {
                    File.Create(dataFilePath).Close();
                }

                ZipHelper.AddFile(zipStream, "guglaublaa", dataFilePath);

                // The dialog is called before the log is serialized, because its second item
                // becomes UserComment.
                reportDialogResult = showReportDialog(new Tuple<bool, Guid>(isCrash, captainsLogService.Id));

                captainsLogService.UserComment = reportDialogResult.Item2;

                string captainsLogJson = JsonConvert.SerializeObject(captainsLogService, Formatting.Indented);
                File.WriteAllText(captainsLogFilePath, captainsLogJson);
                ZipHelper.AddFile(zipStream, CaptainsLogService.FileName, captainsLogFilePath);
            }


            // The temporary files are removed only after the zip is closed, since the entries were
            // read from them. The zip and the data file stay on disk.
            File.Delete(captainsLogFilePath);
            File.Delete(appidFilePath);
            File.Delete(exceptionReportFilePath);

            if (reportDialogResult.Item1) {
                ReportLogicConnector reportLogicConnector = _serverLogicConnectorFactory.ErhalteReportLogicConnector();

                using (Stream stream = File.OpenRead(zipFilePath)) {
                    reportLogicConnector.ReportAsync(stream);
                }
            }

            if (reportDialogResult.Item3) {
                showAbortMessageDialog();
            }
        }

        /// <summary>
        /// Each char is XORed with (checksum + 7 * i) % 255, where checksum is the sum of the first
        /// four key chars truncated to 16 bits. The key must have at least four chars. Index 0 uses
        /// checksum % 255 and index 1 uses (checksum + 7) % 255. Each mask is 0–254, so only the
        /// low byte of a char changes, and running the routine again with the same key restores the
        /// input.
        /// </summary>
        private static string NichtÜbersetzen(string txt, string key) {
            char checksum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = txt.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((checksum + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
