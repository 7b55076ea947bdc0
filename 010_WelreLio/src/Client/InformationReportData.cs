/*
 * Wraps a stored report record together with the server, client-version, platform and device
 * details of one report. Id, UserComment, ActiveUserId, ReportDateTime and OperatingSystemType
 * read from and write to the record, and every other value is fixed by the constructor except
 * Platform, ClientVersion (changed only through MarkClientVersionAsRelease) and the server
 * information that SetServerInformation pushes into the record. ClientTechnology derives its
 * result from Platform, and ServerIs64bit derives its result from ServerDescription.
 */
using System;
using WelreLio.Client.ServerLogic;
using WelreLio.Data;

namespace WelreLio.Client
{
    public class InformationReportData
    {
        /// <summary>
        /// Record that Id, UserComment, ActiveUserId, ReportDateTime and OperatingSystemType read
        /// from, and that the UserComment and ActiveUserId setters write into.
        /// </summary>
        private WelreLioLocalData.ReportStore.ReportRecord theData;

        public Guid Id
        {
            get
            {
                return theData.Id;
            }
        }
        public string UserComment
        {
            get
            {
                return theData.UserComment;
            }
            set
            {
                theData.UserComment = value;
            }
        }
        public Guid ActiveUserId
        {
            get
            {
                return theData.ActiveUserId;
            }
            set
            {
                theData.ActiveUserId = value;
            }
        }
        public DateTime ReportDateTime
        {
            get
            {
                return theData.ReportDateTime;
            }
        }
        public WelreLioLocalData.OperatingSystemKind OperatingSystemType
        {
            get
            {
                return theData.OperatingSystemType;
            }
        }
        public ClientPlatform Platform { get; set; }

        public Guid ServerInformationID { get; private set; }
        public ServerExecutionEnvironment ServerDescription { get; private set; }
        public IWCFLogic ServerConnection { get; private set; }
        public AppVersion ClientVersion { get; private set; }
        public BrainSavedGames.SaveSummary SaveSummary { get; private set; }
        /// <summary>
        /// Rebuilds ClientVersion with the same four numbers and label but BuildKind.Release. The
        /// setter is private, so apart from the constructor this is the only shown way to change
        /// it.
        /// </summary>
        public void MarkClientVersionAsRelease()
        {
            ClientVersion = new AppVersion( ClientVersion.Major, ClientVersion.Minor, ClientVersion.Build, ClientVersion.Revision, WelreLioLocalData.BuildKind.Release, ClientVersion.Label );
        }
        /// <summary>
        /// True only when ServerDescription is a Server64BitEnvironment or a type derived from it;
        /// a null description gives false.
        /// </summary>
        public bool ServerIs64bit
        {
            get
            {
                return (ServerDescription is Server64BitEnvironment);
            }
        }
        /// <summary>
        /// Maps each of the three listed Platform values to the TechnologyType of the same name.
        /// Any other ClientPlatform value throws, so Platform must be set to one of them before
        /// this is read.
        /// </summary>
        public WelreLioLocalData.TechnologyType ClientTechnology {
            get
            {
                switch ( Platform )
                {
                    case ClientPlatform.WindowsFx:
                        return WelreLioLocalData.TechnologyType.WindowsFx;
                    case ClientPlatform.WindowsUWP:
                        return WelreLioLocalData.TechnologyType.WindowsUWP;
                    case ClientPlatform.Xamarin:
                        return WelreLioLocalData.TechnologyType.Xamarin;
                    default:
                        throw new Exception( DeObfuscateString( "Bp@TC_\"<*2}&\u0019\u0013\u0010îÔúôèÖÙ", "" ) );
                }
            }
        }
        public bool IsCrash { get; }
        public string ServerShortInformation { get; }
        public WelreLioLocalData.DeviceInfo DeviceInfo { get; }
        /// <summary>
        /// Forwards the data to the record's FillInServerInformation. ServerInformationID and
        /// ServerDescription on this object keep their constructor values.
        /// </summary>
        public void SetServerInformation( ServerInformationData serverInformationData )
        {
            theData.FillInServerInformation( serverInformationData );
        }
        public InformationReportData( WelreLioLocalData.ReportStore.ReportRecord data, Guid serverInformationId, ServerExecutionEnvironment serverDescription, IWCFLogic serverConnection, AppVersion clientVersion, BrainSavedGames.SaveSummary saveSummary, ClientPlatform platform, bool isCrash, string serverShortInformation, WelreLioLocalData.DeviceInfo deviceInfo )
        {
            theData = data;
            ServerInformationID = serverInformationId;
            ServerDescription = serverDescription;
            ServerConnection = serverConnection;
            ClientVersion = clientVersion;
            SaveSummary = saveSummary;
            Platform = platform;
            IsCrash = isCrash;
            ServerShortInformation = serverShortInformation;
            DeviceInfo = deviceInfo;
        }
        /// <summary>
        /// Sums the salt's first four characters into a char key, then XORs each input character
        /// with (key + 7 * i) % 255. For example, with key 100 the character at index 2 is XORed
        /// with 114. Because XOR undoes itself, running the output through again with the same salt
        /// returns the input.
        /// </summary>
        static string DeObfuscateString( string input, string salt )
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
