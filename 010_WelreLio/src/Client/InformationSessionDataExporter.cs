/*
 * Packs one session's diagnostic data into a zip archive and then, depending on what the user
 * decides, uploads the archive or signals the caller. PackSessionInformation builds a
 * SessionReport, creates a per-report folder under the IoC path and opens a zip stream in it.
 * Loose files are written into the folder, added to the zip and deleted once the archive is
 * closed, so only the zip remains. The askDescribeProblemCallback runs while the zip is still
 * open, because its comment must be serialized into the report before that report is added. Upload
 * and notification happen only after the stream has been disposed and the archive is complete.
 */
using System;
using System.IO;
using Ionic.Zip;
using WelreLio.Client.ServerLogic;
using WelreLio.Data;

namespace WelreLio.Client
{
    public sealed class InformationSessionDataExporter
    {
        readonly BrainData tBrain;
        readonly IoC ioc;
        readonly IServerLogicConnectorFactory serverLogicConnectorFactory;
        readonly ClientInformationDataStorage clientInformationDataStorage;

        /// <summary>
        /// Stores the collaborators unchanged. The IoC supplies the output root, BrainData supplies
        /// the game base path, and the factory creates an upload client only when one is needed.
        /// </summary>
        public InformationSessionDataExporter( BrainData tBrain, IoC iIoC, IServerLogicConnectorFactory itServerLogicConnectorFactory, ClientInformationDataStorage clientInformationDataStorage)
        {
            this.tBrain = tBrain;
            ioc = iIoC;
            serverLogicConnectorFactory = itServerLogicConnectorFactory;
            this.clientInformationDataStorage = clientInformationDataStorage;
        }

        /// <summary>
        /// The callback receives (isCrash, report Id) and returns three values: whether to upload,
        /// the user's comment, and whether to invoke receivedCallback.
        /// </summary>
        public void PackSessionInformation( Exception aException, WelreLioLocalData.InformationSessionType tSessionInformationType, string sUserEnteredComment, Guid iGameId, string sGameName, bool bIsCrash, Func<Tuple<bool, Guid>, Tuple<bool, string, bool>> askDescribeProblemCallback, Action receivedCallback )
        {
            InformationReports.SessionReport tSessionInformation = new InformationReports.SessionReport( this.clientInformationDataStorage )
            {
                OperatingSystemType = tSessionInformationType,
                OperatingSystemDescription = sUserEnteredComment,
                ActiveUserId = iGameId
            };

            // Create output folder.
            DirectoryInfo tOutputFolder = new DirectoryInfo( Path.Combine( ioc.GetInformationCispathname(), $@"{tSessionInformation.ReportDateTime:yyyyMMdd_HHmmss}" + DeObfuscateString( "\u008B", "")  + $@"{tSessionInformation.Id}" ) );
            // The folder name joins the report timestamp (yyyyMMdd_HHmmss) and the report Id, so
            // each report gets its own directory.
            tOutputFolder.Create();

            Tuple<bool, string, bool> userDecision = null;

            string sWritePathZip = Path.Combine( tOutputFolder.FullName, DeObfuscateString(",\u0006\u0017\u001AêäáíÉÄìÀÒ§¦´\u0087", "\"<U´\u008AF-ñ¤\u00956" ) + $@"{tSessionInformation.ReportDateTime:yyyyMMdd_HHmmss}" + DeObfuscateString("Z\u0001ëù", "w{Ô¬þ") );
            string tTempTextFile = Path.Combine( tOutputFolder.FullName, DeObfuscateString("", "" ) );
            string tSessionLogTarget = Path.Combine( tOutputFolder.FullName, InformationReports.DebugData.LOG_FILENAME_POSTFIX );
            string tInformationDataFilenameTarget = Path.Combine( tOutputFolder.FullName, InformationReports.SessionReport.INFORMATION_REPORT_DATA_FILENAME );
            // The archive is finished only when this stream is disposed, so reading or uploading
            // sWritePathZip must wait until after the using block.
            using ( ZipOutputStream tZipStream = new ZipOutputStream( sWritePathZip ) )
            {
                tZipStream.AlternateEncoding = WelreLioSettings.Encodings.ZipEncoding;
                // With Always set, every entry name is written with the configured ZipEncoding
                // instead of the default encoding.
                tZipStream.AlternateEncodingUsage = ZipOption.Always;

                File.WriteAllText( tTempTextFile, (1).ToString() );
                BrainSavedGames.ZipTools.AppendFileToZip( tZipStream, DeObfuscateString( "H`~`s\u000E\u0006", "\t¼6\"\u0005æäjn-"), tTempTextFile );

                string jSerializedString = Newtonsoft.Json.JsonConvert.SerializeObject( InformationReports.DebugData.CreateDebugData( aException, sGameName, bIsCrash ), Newtonsoft.Json.Formatting.Indented );
                File.WriteAllText( tSessionLogTarget, jSerializedString );
                BrainSavedGames.ZipTools.AppendFileToZip( tZipStream, InformationReports.DebugData.LOG_FILENAME_POSTFIX, tSessionLogTarget );

                string tSourcePath = Path.Combine( tBrain.GameBasePath, BrainSavedGames.Folders.SAVEGAME_FOLDER, DeObfuscateString( "", "\u009FÁ³¬'\u0097}Ó" ) );
                if (!File.Exists( tSourcePath ))
                {
                    // Creates an empty file when none exists, so the append below always has a
                    // source. Close releases the handle so that the zip code can open the file.
                    File.Create(tSourcePath).Close();
                }
                BrainSavedGames.ZipTools.AppendFileToZip( tZipStream, DeObfuscateString( "äÇÍ°²ºû°\u008C\u008D", "¤\u0010È.Ï×0Ñ"), tSourcePath );

                
                // decide what to do with data
                userDecision = askDescribeProblemCallback( new Tuple<bool, Guid>(bIsCrash, tSessionInformation.Id) );
                // The comment must be set before the report is serialized below, otherwise the
                // archived report would lack it.
                tSessionInformation.UserComment = userDecision.Item2;

                // save
                string jSerializedStringExtra = Newtonsoft.Json.JsonConvert.SerializeObject( tSessionInformation, Newtonsoft.Json.Formatting.Indented );
                File.WriteAllText( tInformationDataFilenameTarget, jSerializedStringExtra );
                BrainSavedGames.ZipTools.AppendFileToZip( tZipStream, InformationReports.SessionReport.INFORMATION_REPORT_DATA_FILENAME, Path.Combine(tOutputFolder.FullName, InformationReports.SessionReport.INFORMATION_REPORT_DATA_FILENAME ) );
            }
            // Only the loose copies are removed; the zip stays in the output folder, including
            // after it is uploaded.
            File.Delete(tInformationDataFilenameTarget);
            File.Delete(tTempTextFile);
            File.Delete(tSessionLogTarget);
            // The upload opens the finished zip read-only and streams it through a newly created
            // server connection.
            if ( userDecision.Item1 )
            {
                IWCFLogic connectionClient = this.serverLogicConnectorFactory.CreateServerLogicConnectionClient();

                using ( Stream aStream = File.OpenRead( sWritePathZip ) )
                {
                    connectionClient.UploadFile( aStream );
                }
            }
            if ( userDecision.Item3 )
                receivedCallback();
        }

        /// <summary>
        /// Same XOR routine as in InformationReportData: key = sum of the salt's first four
        /// characters, and each character is XORed with (key + 7 * i) % 255.
        /// </summary>
        static string DeObfuscateString(string input, string salt )
        {
            char key = (char)(salt[ 0 ] + salt[ 1 ] + salt[ 2 ] + salt[ 3 ]);
            char[] text = input.ToCharArray();

            for ( int i = 0; i < text.Length; ++i )
            {
                text[ i ] = (char)(text[ i ] ^ (((key + (i * 7))) % 255));
            }

            return new string( text );
        }
    }
}
