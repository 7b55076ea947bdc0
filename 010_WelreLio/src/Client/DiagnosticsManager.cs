/*
 * Builds a diagnostic bundle for an exception, and can then upload it and restart the application.
 * SendErrorReport makes a folder for each report, named from the report time and id. Into one zip
 * it writes a version marker, the serialized exception record, the application output log and the
 * diagnostic report. It then deletes the loose JSON and version files and leaves the zip in place.
 * The caller's userResponseDelegate is asked partway through, before the diagnostic report is
 * serialized, so the user's comment ends up inside the bundle. Its answer then decides whether the
 * finished zip is sent to the server and whether restartDelegate runs.
 */
using System;
using System.IO;
using Ionic.Zip;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using WelreLio.Client.Connectors;
using WelreLio.Core;
using WelreLio.Core.Diagnostics;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
using OsType = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.OsType;
using DiagnosticReport = WelreLio.DataExchange.Diagnostics.ErrorReport;
using ErrorReport = WelreLio.DataExchange.Diagnostics.ErrorRecord;

namespace WelreLio.Client
{
    public sealed class DiagnosticsManager
    {
        private readonly CoreConfiguration coreConfiguration;
        private readonly ApplicationFilePathResolver applicationFilePathResolver;
        private readonly IServerLogicConnectorFactory serverLogicConnectorFactory;
        private readonly PlatformInfo platformInfo;

        public DiagnosticsManager(CoreConfiguration coreConfiguration, ApplicationFilePathResolver applicationFilePathResolver, IServerLogicConnectorFactory serverLogicConnectorFactory, PlatformInfo platformInfo)
        {
            this.coreConfiguration = coreConfiguration;
            this.applicationFilePathResolver = applicationFilePathResolver;
            this.serverLogicConnectorFactory = serverLogicConnectorFactory;
            this.platformInfo = platformInfo;
        }

        /// <summary>
        /// userResponseDelegate receives (isTerminal, report id) and returns (submit bundle, user
        /// comment, restart); the three items are read in that order below. userResponseDelegate is
        /// always invoked, and restartDelegate only when the third item is true.
        /// </summary>
        public void SendErrorReport(Exception exception, OsType osType, string osDescription, Guid activeUserId, string origin,
            bool isTerminal, Func<Tuple<bool, Guid>, Tuple<bool, string, bool>> userResponseDelegate, Action restartDelegate)
        {
            DiagnosticReport report = new DiagnosticReport(platformInfo);
            report.OperatingSystemType = osType;
            report.OperatingSystemDescription = osDescription;
            report.ActiveUserId = activeUserId;
            // The folder name is yyyyMMdd_HHmmss followed by an underscore and the report id, so
            // two reports made in the same second still get separate folders.
            DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(applicationFilePathResolver.ResolveErrorReportDirectory(), string.Format("{0:yyyyMMdd_HHmmss}_{1}", report.ReportDateTime, report.Id)));
            directoryInfo.Create();
            // Declared outside the using block because the user's answer is still needed after the
            // zip has been closed.
            Tuple<bool,string, bool> tuple;
            string filePath = Path.Combine(directoryInfo.FullName, string.Format("DiagnosticBundle_{0:yyyyMMdd_HHmmss}.zip", report.ReportDateTime));
            string path = Path.Combine(directoryInfo.FullName, "VERSION");
            string path2 = Path.Combine(directoryInfo.FullName, "DiagnosticReport.json");
            string path3 = Path.Combine(directoryInfo.FullName, "ErrorReport.json");
            // The zip file is only complete once this stream is disposed at the end of the block,
            // which is why the upload below opens the file after it.
            using (ZipOutputStream zipOutputStream = new ZipOutputStream(filePath))
            {
                zipOutputStream.AlternateEncoding = WelreLio.Synchronization.DataExchange.DataExchangeConstants.FileEncoding;
                zipOutputStream.AlternateEncodingUsage = ZipOption.Always;
                // The VERSION entry holds the literal text "1".
                File.WriteAllText(path, 1.ToString());
                FileManager.WriteToZipOutputStream(zipOutputStream, "VERSION", path);
                string v = JsonConvert.SerializeObject(ErrorReport.Create(exception,origin,isTerminal),Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(path3, v);
                FileManager.WriteToZipOutputStream(zipOutputStream, "ErrorReport.json", path3);
                // An empty log is created when none exists, so the bundle always contains an
                // Output.log entry.
                string text = Path.Combine(coreConfiguration.ApplicationDataDirectory, "Logs", "Output.log");
                if (!File.Exists(text))
                {
                    File.Create(text).Close();
                }
                FileManager.WriteToZipOutputStream(zipOutputStream, "Output.log", text);
                // The bundle build waits here for the user's answer while the zip stream stays
                // open.
                tuple = userResponseDelegate(new Tuple<bool, Guid>(isTerminal, report.Id));
                report.UserComment = tuple.Item2;
                string text2 = JsonConvert.SerializeObject(report, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(path2, text2);
                FileManager.WriteToZipOutputStream(zipOutputStream, "DiagnosticReport.json", Path.Combine(directoryInfo.FullName, "DiagnosticReport.json"));
            }
            // Only the temporary copies are removed; the zip and its folder stay under the error
            // report directory.
            File.Delete(path2);
            File.Delete(path);
            File.Delete(path3);
            // The upload uses a connector with no user and reads the closed zip back from disk.
            if (tuple.Item1)
            {
                ServerLogicConnectorBase connectorWithNoUser = serverLogicConnectorFactory.GetConnectorWithNoUser();
                using (Stream stream = File.OpenRead(filePath))
                {
                    connectorWithNoUser.SubmitDiagnosticBundle(stream);
                }
            }
            // The restart runs only after the upload call, if any, has returned.
            if (tuple.Item3)
            {
                restartDelegate();
            }
        }
    }
}
