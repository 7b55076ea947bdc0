/*
 * Builds a zipped error report for an exception, then optionally uploads it and restarts the
 * application. CreateErrorReport makes a folder under the temp folder, writes a format-version
 * file, the serialized exception details and the log into a zip, and then calls askUser before
 * adding the report JSON that carries the user's comment. After the zip is closed the loose files
 * are deleted. The user's answer decides whether the zip is uploaded through a new server
 * connector and whether restart runs.
 */
using System;
using System.IO;

using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;

using ICSharpCode.SharpZipLib.Zip;

using WelreLio.Client.Server;

using WelreLio.Core;
using WelreLio.Core.Diagnostics;
using WelreLio.Core.Model;
using WelreLio.Core.Utilities;


namespace WelreLio.Client
{
    public sealed class ErrorReportGenerator
    {
        private readonly ApplicationPaths _applicationPaths;
        private readonly ITempFolderProvider   _tempFolderProvider;
        private readonly IServerLogicConnectorFactory _serverLogicConnectorFactory;
        private readonly ApplicationInfo  _applicationInfo;

        /// <summary>
        /// Makes code-page encodings available process-wide through Encoding.GetEncoding; runs
        /// once, before the type is first used.
        /// </summary>
        static ErrorReportGenerator()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        public ErrorReportGenerator(
            ApplicationPaths applicationPaths,
            ITempFolderProvider tempFolderProvider,
            IServerLogicConnectorFactory serverLogicConnectorFactory,
            ApplicationInfo applicationInfo)
        {
            _applicationPaths = applicationPaths;
            _tempFolderProvider = tempFolderProvider;
            _serverLogicConnectorFactory = serverLogicConnectorFactory;
            _applicationInfo = applicationInfo;
        }

        #region logic
        /// <summary>
        /// askUser receives (isFatal, report id) and returns (upload, comment, restart). Exceptions
        /// from file I/O or the callback propagate and leave the folder and any files already
        /// written in place.
        /// </summary>
        public void CreateErrorReport(
            Exception exception,
            OperatingSystemKind operatingSystemType,
            string operatingSystemDescription,
            Guid activeUserId,
            string context,
            bool isFatal,
            Func<Tuple<bool, Guid>, Tuple<bool, string, bool>> askUser,
            Action restart)
        {
            var report = new ErrorReport(_applicationInfo)
            {
                OperatingSystemType = operatingSystemType,
                OperatingSystemDescription = operatingSystemDescription,
                ActiveUserId = activeUserId,
            };

            // The folder name joins the report timestamp with the report Id, so reports made in
            // the same second still get separate folders when their Ids differ; Create does
            // nothing if the folder exists.
            var reportDirectory = new DirectoryInfo(Path.Combine(_tempFolderProvider.GetTempFolder(), $"{report.ReportDateTime:yyyyMMdd_HHmmss}" + Decrypt("¼", "") + report.Id.ToString()));
            reportDirectory.Create();

            // Set inside the using block by askUser and read only after the zip has been closed.
            Tuple<bool, string, bool> userResponse;
            // The zip stays in the report folder afterwards; only the three loose files are
            // deleted below.
            string zipPath = Path.Combine(reportDirectory.FullName, Decrypt("", "\u009CkÑ~Û{æ¯p") + $"{report.ReportDateTime:yyyyMMdd_HHmmss}" + Decrypt("*q{i", "C2Ð½\"&"));
            string formatVersionPath = Path.Combine(reportDirectory.FullName, Decrypt("~jdn\r\u0004\u001C", "\u008B¸¸+¸\u009D@@"));
            string reportPath = Path.Combine(reportDirectory.FullName, ErrorReport.FileName);
            string exceptionPath = Path.Combine(reportDirectory.FullName, ExceptionDetails.FileName);

            using (var zipStream = new ZipOutputStream(File.Create(zipPath)))
            {
                // Deflate level on SharpZipLib's 0–9 scale, balancing size against speed.
                zipStream.SetLevel(6);

                // Each entry is first written to disk, then passed to ZipHelper.AddFile with its
                // entry name and path.
                File.WriteAllText(formatVersionPath, 1.ToString());
                ZipHelper.AddFile(zipStream, Decrypt("È®à\u0094\u0089\u0088ê§ê", "\u0086¦Ù# Ú\u00158"), formatVersionPath);

                string exceptionJson = JsonConvert.SerializeObject(ExceptionDetails.Create(exception, context, isFatal), Formatting.Indented);
                File.WriteAllText(exceptionPath, exceptionJson);
                ZipHelper.AddFile(zipStream, ExceptionDetails.FileName, exceptionPath);

                // Log file under DataFolder's Logs folder; an empty one is created if missing, so
                // the file exists when it is added.
                string logPath = Path.Combine(_applicationPaths.DataFolder, FolderNames.Logs, Decrypt("\u00A0\u0083\u0089uyg4MGH", ""));

                if (File.Exists(logPath) == false)
                {
                    File.Create(logPath).Close();
                }

                ZipHelper.AddFile(zipStream, Decrypt("áÀÈ³¿¥ö³\u0089\u008A", "U$Jê5"), logPath);

                // Runs while the zip stream is still open, so the archive file stays open until
                // the callback returns.
                userResponse = askUser.Invoke(new Tuple<bool, Guid>(isFatal, report.Id));

                // The comment must be set before serialization to appear in the JSON, which is why
                // the report entry is added last.
                report.UserComment = userResponse.Item2;

                string reportJson = JsonConvert.SerializeObject(report, Formatting.Indented);
                File.WriteAllText(reportPath, reportJson);
                ZipHelper.AddFile(zipStream, ErrorReport.FileName, reportPath);
            }

            // Runs after the zip is disposed, so the archive is complete before its source files
            // go.
            File.Delete(reportPath);
            File.Delete(formatVersionPath);
            File.Delete(exceptionPath);

            // Item1 requests upload: a fresh connector from the factory receives the zip stream,
            // which is closed after the call returns.
            if (userResponse.Item1)
            {
                IServerLogicConnector connector = _serverLogicConnectorFactory.Create();
                using (Stream zipFile = File.OpenRead(zipPath))
                {
                    connector.UploadErrorReport(zipFile);
                }
            }

            // Item3 requests restart; it runs after any upload has finished.
            if (userResponse.Item3)
            {
                restart();
            }
        }
        #endregion
        
        #region Private Methods
        
        /// <summary>
        /// Same transform as the other copies: each character XOR (sum of the key's first four
        /// characters + index * 7) % 255.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            var keyChars = key.ToCharArray();
            char seed = (char)(keyChars[0] + keyChars[1] + keyChars[2] + keyChars[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        #endregion
    }
}
