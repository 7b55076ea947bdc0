/*
 * Builds a crash report archive for an exception and then optionally uploads it and restarts the
 * application. A report directory named after the report's timestamp and Id is created, and a zip
 * inside it receives a version marker, the serialized exception, the application log and the
 * report JSON. Each entry is first written as a loose file, passed to the helper together with the
 * zip stream, and the loose copies are deleted once the archive is closed. The askUser callback is
 * invoked midway, while the zip is still open, and its answer decides the report comment, whether
 * the zip is uploaded and whether restartAction runs.
 */
using System;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public sealed class __xxx_x_xx_xx_xx_xx___
    {
        private readonly WelreLio._x__x__xx_______xxxxx__x._xxxx_xx____x___xxxx_x _appSettings;
        private readonly _xx___xxxx_x__xxx_xx_xx_ _directoryProvider;
        private readonly WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_.IServerLogicConnectorFactory _serverLogicConnectorFactory;
        private readonly WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ _applicationInfo;

        /// <summary>
        /// Stores the four dependencies as given, without null checks; they are first used when a
        /// report is produced.
        /// </summary>
        public __xxx_x_xx_xx_xx_xx___(WelreLio._x__x__xx_______xxxxx__x._xxxx_xx____x___xxxx_x appSettings, _xx___xxxx_x__xxx_xx_xx_ directoryProvider, WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_.IServerLogicConnectorFactory serverLogicConnectorFactory, WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ applicationInfo)
        {
            _appSettings = appSettings;
            _directoryProvider = directoryProvider;
            _serverLogicConnectorFactory = serverLogicConnectorFactory;
            _applicationInfo = applicationInfo;
        }

        /// <summary>
        /// askUser receives (includeDetails, report Id) and must return (upload the zip, user
        /// comment, restart afterwards); the call blocks until it returns.
        /// </summary>
        public void _xxxxxx_x__xxx_x_x_x_x__(Exception exception, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_x_x_xx___xxxxxx_xx__ operatingSystemType, string operatingSystemDescription, Guid activeUserId, string exceptionContext, bool includeDetails, Func<Tuple<bool, Guid>, Tuple<bool, string, bool>> askUser, Action restartAction)
        {
            // The new report supplies ReportDateTime and Id, which name both the directory and the
            // zip file below.
            var report = new WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x._x_xx__x__x_xxxx_xx_xx(_applicationInfo);
            report.OperatingSystemType = operatingSystemType;
            report.OperatingSystemDescription = operatingSystemDescription;            
            report.ActiveUserId = activeUserId;

            // The directory name is the report time as eight date digits, an underscore and six
            // time digits, then a decoded separator, then the report Id, so two reports in the
            // same second still get distinct folders.
            var reportDirectory = new System.IO.DirectoryInfo(System.IO.Path.Combine(_directoryProvider.__xx_x_x_x__x_______xx__(),                 
                                                            string.Format("{0:yyyyMMdd_HHmmss}", report.ReportDateTime) + 
                                                                DecodeString("\u0082", "\u0085á\u00A0Õ/\u0090÷!") + 
                                                            string.Format("{0}", report.Id)));

            // Files are written into this folder below, so it has to exist first; Create leaves an
            // existing directory in place.
            reportDirectory.Create();

            Tuple<bool, string, bool> result;

            // The zip file sits inside the report folder, and its name also carries the report
            // timestamp.
            var zipPath = System.IO.Path.Combine(reportDirectory.FullName,
                                                DecodeString("7\u0013àïáùîÐÂÑûµ©ª¹¹¼", "") + 
                                                    String.Format("{0:yyyyMMdd_HHmmss}", report.ReportDateTime) + 
                                                    DecodeString("ê±»©", "%Ç\u0007Ðv¼`\u000F"));

            var versionFilePath = System.IO.Path.Combine(reportDirectory.FullName,
                                                    DecodeString("\u0084\u009C²´§º²", "«PØýÛê$ð4_"));

            var reportFilePath = System.IO.Path.Combine(reportDirectory.FullName,
                                                    WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x._x_xx__x__x_xxxx_xx_xx._x_xxxx_xx_x__x_x_x__x_);

            var exceptionFilePath = System.IO.Path.Combine(reportDirectory.FullName,
                                                    WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x.___x__xx__x_xxxxx__x_xx._x___x__x_x_x_____xxx_x);


            // Disposing the stream at the end of this block finishes the archive and closes its
            // file, which the deletes and the upload after the block depend on.
            using (var zip = new Ionic.Zip.ZipOutputStream(zipPath))
            {
                zip.AlternateEncoding = WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.____xxx__xx_xx_x_xxx_x_x.__x__xxx_xx_xx__xx_x___;
                // With AsNecessary, the alternate encoding is applied only to entries whose names
                // need it.
                zip.AlternateEncodingUsage = Ionic.Zip.ZipOption.AsNecessary;

                // The version marker is the single character "1", written to a temporary file so
                // it can be added like the other entries.
                System.IO.File.WriteAllText(versionFilePath, 1.ToString());
                WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x______xxxx_xxx__xx(zip, 
                                DecodeString("", "\u0011:O'"), versionFilePath);




                // The helper receives the exception, its context text and the includeDetails flag,
                // and its result is serialized as indented JSON.
                var exceptionJson = Newtonsoft.Json.JsonConvert.SerializeObject(
                    WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x.___x__xx__x_xxxxx__x_xx._x___x_x___xxx_x_xxx_x(
                                                exception, exceptionContext,
                        includeDetails), Newtonsoft.Json.Formatting.Indented);


                System.IO.File.WriteAllText(exceptionFilePath, exceptionJson);
                WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x______xxxx_xxx__xx(zip,
                    WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x.___x__xx__x_xxxxx__x_xx._x___x__x_x_x_____xxx_x,
                    exceptionFilePath);


                // The log path is built from a settings folder, a fixed subfolder and a decoded
                // file name.
                var logFilePath = System.IO.Path.Combine(_appSettings.__x__xx_xx_xx_xxxx_x___,
                    WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.____x_xx_x_x_x___x___xx.__xxx__xx_______x__x_,
                    DecodeString("1ðøãïÕ\u0086ÃÙÚ", "Ññ;\u007Fòx\u0092"));

                // An empty log file is created when none exists, so the helper call below always
                // gets an existing path.
                if (!System.IO.File.Exists(logFilePath))
                {
                    System.IO.File.Create(logFilePath).Close();
                }
              
                WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x______xxxx_xxx__xx(zip, DecodeString("", ""), logFilePath);


                // The user is asked only after the version, exception and log entries are added.
                // The report JSON is written afterwards so that it can include the returned
                // comment.
                result = askUser.Invoke(new Tuple<bool, Guid>(includeDetails, report.Id));


                report.UserComment = result.Item2;
                var reportJson = Newtonsoft.Json.JsonConvert.SerializeObject(report, Newtonsoft.Json.Formatting.Indented);
                System.IO.File.WriteAllText(reportFilePath, reportJson);
                // The path recombined here is the same value as reportFilePath.
                WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x______xxxx_xxx__xx(zip,
                             WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x._x_xx__x__x_xxxx_xx_xx._x_xxxx_xx_x__x_x_x__x_,
                             System.IO.Path.Combine(reportDirectory.FullName, WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x._x_xx__x__x_xxxx_xx_xx._x_xxxx_xx_x__x_x_x__x_));
            }
            // Only the three temporary files are deleted; the zip and the log file stay on disk.
            System.IO.File.Delete(reportFilePath);
            System.IO.File.Delete(versionFilePath);
            System.IO.File.Delete(exceptionFilePath);


            // Item1 decides the upload. The stream reads the already closed archive and is
            // disposed after the connector returns.
            if (result.Item1)
            {                
                var connector = _serverLogicConnectorFactory._xxx_xx_xxxxx_xx__x_xx__();
                using (System.IO.FileStream stream = System.IO.File.OpenRead(zipPath))
                {
                    connector._xxxx_xxxxxxx___xxx_xx__(stream);
                }
            }
            // Item3 triggers restartAction, which runs after any upload has completed.
            if (result.Item3)
            {
                restartAction();
            }
        }

        
        /// <summary>
        /// The seed is the sum of the first four characters of key, truncated to a char. Each
        /// character of encoded is XORed with a mask derived from that seed and its index, so
        /// applying the method twice with the same key returns the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            Char seed =
                               (char)(key[0] + key[1] + key[2] + key[3]);
            
            char[] result = encoded.ToCharArray();
            for (int i = 0; i < result.Length; i++)
                result[i] = (char)((int)result[i] ^ ((int)seed + (i * 7)) % 255);
            return new string(result);
        }
    }
}
