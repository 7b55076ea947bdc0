/*
 * Holds the application's shared services, settings and license state as static properties, and
 * runs the start-up work around them. Initialize can copy license fields from the selected account
 * into Settings, then starts helpers and services and ends in FinishInitialization. Most license
 * properties compare those Settings dates with DateTime.UtcNow, with DateTime.MaxValue meaning no
 * end date. When the version changes, ExtractResourcesOnUpgrade unpacks bundled archives through
 * ExtractArchive, which uses marker files to skip archives that are already unpacked. Most literal
 * strings pass through DecodeString at the point of use, and OnLicenseMessage turns license events
 * into dialogs on the UI thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using WelreLio.Design;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class _x_x__x_xx_xx_xx__xx
    {
        public const _xxx__xx_x_xxx_____xxxx DefaultEdition = _xxx__xx_x_xxx_____xxxx._xx_x__x__x__x_xxxxx____;

        /// <summary>
        /// Sixty seconds, written in milliseconds.
        /// </summary>
        private const int TimeoutMilliseconds = 60000;

        /// <summary>
        /// Guid.Empty here means no license has been picked explicitly, so the SelectedLicenseId
        /// getter returns its fallback value instead.
        /// </summary>
        private static Guid selectedLicenseId;

        /// <summary>
        /// Only this class can set these properties, because the setters are private.
        /// FinishInitialization resolves a service from this one by type, so it must be assigned
        /// before that method runs.
        /// </summary>
        public static __x_xxxxxx___xx_x_x_x__ ServiceRegistry
        {
            get;
            private set;
        }

        public static INativeDesktopUtilities NativeUtilities
        {
            get;
            private set;
        }

        public static _xx__xxxx_x__x______x_x_ Platform
        {
            get;
            private set;
        }

        public static _xxx___xx__xxx__x_x___xx DesktopServices
        {
            get;
            private set;
        }

        public static __x_x__xxx_x_______xxx_._x__xx___xxxx_xx____xx_.___x__xx_x_x_xx__xxx___x DesktopController
        {
            get;
            private set;
        }

        /// <summary>
        /// XORs each character with a value taken from the sum of the key's first four characters,
        /// so the key must have at least four characters. Operator precedence makes the mask (ch +
        /// i*7) % 255, which always falls in 0..254. For example, key characters with codes 1, 2, 3
        /// and 4 give ch = 10, so position 0 is XORed with 10 and position 1 with 17. XOR undoes
        /// itself, so the same call turns plain text into encoded text and back again.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char ch = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (ch + i * 7) % 255);
            }

            return new string(array);
        }

        /// <summary>
        /// Initialize sets this to true before its other steps. Together with one other flag, it
        /// decides whether a later Initialize call takes the short path.
        /// </summary>
        public static bool IsInitialized
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the persisted license fields that the license properties below read. It must be
        /// assigned before any of those properties is used, or reading them throws a
        /// NullReferenceException.
        /// </summary>
        public static __x_x_xx___x_______xx Settings
        {
            get;
            private set;
        }

        public static _x__x__xx_______xxxxx__x.__xxxx__xx_xxxxxxx__xxx_ CoreServices
        {
            get;
            private set;
        }

        public static _x_x_x_xxxx_xxxxx__xx_xx._x_x_xxxx_x__x__x_x_x__ AccountManager
        {
            get;
            private set;
        }

        public static _x_x_x_xxxx_xxxxx__xx_xx._x__xxxxx_xx_xxx_xxxxx_x._x_xxxx_x___xxxx_x__x__x AccountSelection
        {
            get;
            private set;
        }

        /// <summary>
        /// If no ID was set, or Guid.Empty was set, the getter returns a static value from the
        /// account type. So this property never returns Guid.Empty unless that static value is
        /// itself empty.
        /// </summary>
        public static Guid SelectedLicenseId
        {
            get
            {
                if (selectedLicenseId == Guid.Empty)
                {
                    return _x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x._x______xx_x_______xxxx;
                }

                return selectedLicenseId;
            }
            set { selectedLicenseId = value; }
        }

        public static _x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.____x_xx_x_x_x___x___xx LicenseServices
        {
            get;
            private set;
        }

        public static _x_x_x_xxxx_xxxxx__xx_xx._xx___xxxx_x__xxx_xx_xx_ Paths
        {
            get;
            private set;
        }

        public static _x_x_x_xxxx_xxxxx__xx_xx._xxxx___x___x_xxxx___x_x ContentManager
        {
            get;
            private set;
        }

        public static _x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx CoreCache { get; private set; }

        public static _xx___x_xx_x____xxxx_x__ ViewManager { get; private set; }

        public static __xx_x_x__x__x__xxxxx__x CommandManager { get; private set; }

        public static ____x__x_x__xx_xxxx___x InputManager { get; private set; }

        public static _x_x_x_xxxx_xxxxx__xx_xx.__xxx_x_xx_xx_xx_xx___ StorageManager { get; private set; }

        public static _x_x_x_xxxx_xxxxx__xx_xx._x______xxx__x____xxxx_ ImportService { get; private set; }

        public static _x__x__xx_______xxxxx__x._xxxx_xx____x___xxxx_x CoreRegistry { get; private set; }

        public static _x_x_x_xxxx_xxxxx__xx_xx._x__xxx_xx_x_x__x_xx_x_x ExportService { get; private set; }

        public static _x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ AppInfo { get; private set; }

        /// <summary>
        /// Unlike most properties here, this one has a public setter, so code outside the class can
        /// replace the host.
        /// </summary>
        public static __x_xx__x_xx_x__x__xx__x MainWindowHost { get; set; }

        private static _x_x_x_xxxx_xxxxx__xx_xx._x__xxxxx_xx_xxx_xxxxx_x._xx____xxxx_xx___xx__x CurrentAccountState { get; set; }

        public static bool IsStartupComplete { get; set; }

        /// <summary>
        /// Forwards to Paths, so Paths must be assigned before this is called.
        /// </summary>
        public static string GetDataDirectory()
        {
            return Paths._xxxxxxx______xx___xx_();
        }

        public static bool IsReadOnlyMode { get; private set; }

        public static bool IsFirstLaunch { get; private set; }

        /// <summary>
        /// Reads the static expiry field directly. The next two properties treat DateTime.MaxValue
        /// in that field as "never expires".
        /// </summary>
        public static DateTime ExpirationDate => ____x__________x___xxxx;

        /// <summary>
        /// Returns -1 when there is no expiry. Otherwise it returns the whole days left, clamped at
        /// zero. TimeSpan.Days truncates, so an expiry 2.5 days ahead gives 2 and one already past
        /// gives 0.
        /// </summary>
        public static int DaysUntilExpiration
        {
            get
            {
                if (____x__________x___xxxx == DateTime.MaxValue)
                {
                    return -1;
                }

                return Math.Max((____x__________x___xxxx - DateTime.UtcNow).Days, 0);
            }
        }

        /// <summary>
        /// An expiry of DateTime.MaxValue never counts as expired. Otherwise the license is expired
        /// once the expiry is earlier than the current UTC time.
        /// </summary>
        public static bool IsExpired
        {
            get
            {
                if (____x__________x___xxxx == DateTime.MaxValue)
                {
                    return false;
                }

                return ____x__________x___xxxx < DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Returns -1 for a perpetual license and also when less than one whole day remains. For
        /// example, 20 hours left gives Days = 0, which returns -1, not 0 as DaysUntilExpiration
        /// would.
        /// </summary>
        public static int LicenseDaysLeft
        {
            get
            {
                if (Settings.__xx____xx_xxx____x_xxxx == DateTime.MaxValue)
                {
                    return -1;
                }

                TimeSpan timeSpan = Settings.__xx____xx_xxx____x_xxxx - DateTime.UtcNow;
                if (timeSpan.Days > 0)
                {
                    return timeSpan.Days;
                }

                return -1;
            }
        }

        /// <summary>
        /// The license is current when its end date is still ahead and, if a positive version
        /// number is stored, the running Major and Minor concatenated as digits are no higher than
        /// it. For example, version 3.12 becomes "312" and then 312, which passes against a stored
        /// 315. A stored value of 0 or less skips the version check.
        /// </summary>
        private static bool IsLicenseCurrent
        {
            get
            {
                bool flag;
                if (Settings._xxxxx_xx__x___x_xx___ > 0)
                {
                    flag = int.Parse(string.Format("{0}{1}", AppInfo.__xxx_x_xx___x_x_x_x__x_.Major,
                                AppInfo.__xxx_x_xx___x_x_x_x__x_.Minor)) <=
                        Settings._xxxxx_xx__x___x_xx___;
                }
                else
                {
                    flag = true;
                }

                // The non-short-circuit & is harmless here, since flag has already been computed.
                return Settings.__xx____xx_xxx____x_xxxx > DateTime.UtcNow & flag;
            }
        }

        /// <summary>
        /// DateTime.MaxValue in this settings field is the marker for a license with no end date.
        /// </summary>
        public static bool IsLicensePerpetual
        {
            get { return Settings.__xx____xx_xxx____x_xxxx == DateTime.MaxValue; }
        }

        private static DateTime ServicesExpiration
        {
            get { return Settings.__xx__x___x_xx___xxxx___; }
        }

        public static _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_ AccountType
        {
            get { return Settings.__x_x__x_x___x___xx_x___; }
        }

        /// <summary>
        /// Every account type except Free counts as paid, including AppConnectionFailed and
        /// Expired.
        /// </summary>
        public static bool IsPaidAccount { get { return Settings.__x_x__x_x___x___xx_x___ != _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_.Free; }
        }

        public static bool HasValidLicense { get { return IsLicenseCurrent; }
        }

        /// <summary>
        /// Returns true if any one of three things holds: the services end date is still ahead, the
        /// account type is Pro, or HasValidLicense is false.
        /// </summary>
        public static bool HasServiceAccess
        {
            get
            {
                return ServicesExpiration > DateTime.UtcNow ||
                       Settings.__x_x__x_x___x___xx_x___ == _x__x__xx_______xxxxx__x
                           ._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_.Pro ||
                       !HasValidLicense;
            }
        }

        /// <summary>
        /// True only when the license is still current and the account type is AppConnectionFailed.
        /// </summary>
        public static bool IsConnectionFailedLicense
        {
            get
            {
                return IsLicenseCurrent && AccountType ==
                    _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_.AppConnectionFailed;
            }
        }

        /// <summary>
        /// Builds the status text by branching. A license that is not current gets one fixed
        /// message. A perpetual license branches on whether services are still active and then on
        /// account type. Any other license branches on account type, and for the remaining types on
        /// whether a services end date was set at all.
        /// </summary>
        public static string LicenseStatusText {
            get {
                if ( !IsLicenseCurrent )
                {
                    return DecodeString( "Ql@I\u0013\u007F%!;?2\n", "òc\u0083=iuë\u008Bþ" );
                }

                // Every branch below assigns str, so this starting value is never returned.
                string   str  = "";
                string   str2 = string.Empty;
                DateTime dateTime;
                // A services date equal to DateTime.MinValue counts as unset. str3 then stays
                // empty, and messages that embed it show nothing in that place.
                if ( ServicesExpiration > DateTime.MinValue )
                {
                    dateTime = ServicesExpiration;
                    str2     =
                        dateTime.ToString( DecodeString( "âÎÊ¡ÂÁÐ§±ÍÒ®ÞÓ©", "tx\u008B5wÒs" ) );
                }

                string str3 = str2;
                if ( IsLicensePerpetual )
                {
                    if ( ServicesExpiration > DateTime.UtcNow )
                    {
                        if ( AccountType ==
                             _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_.AppConnectionFailed )
                        {
                            str = DecodeString( "\u0097¼ºü¯\u0083\u0092\u009Dntk;<wOPU}4,=5B;_ ^ðâçóÍ\u0088", "" ) + str3 +
                                DecodeString( "\u0097", ":\u008B)Ê }°i\u0016" );
                        }
                        else if ( AccountType ==
                                  _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_.Free )
                        {
                            str = DecodeString( "½\u0086\u0094#Fx{zH^Q\u0015b\u001D563'\u001E\u0012\u0013ï¨Ý»Ò\u0084ÞÜÍ©«î", "æ<'£¤Á*&Z" ) + str3 +
                                DecodeString( "\u0004", "" );
                        }
                        else
                        {
                            str =
                                DecodeString(
                                    "­­¢ªð­ù",
                                    "\u000F}5\u0096º)," )
                                + str3 +
                                DecodeString( "\u0095", "\u0097ïmÆ;\u008A" );
                        }
                    }
                    else
                    {
                        str = DecodeString(
                            "l1%q\u00146\u0005\u0008\u001A\u0008ç§°Ùñ\u0085ÿÖÈ·¡¬³®Ê",
                            "\u008E'Ò³Í'\u0093´" );
                    }
                }
                else if ( AccountType ==
                          _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_.AppConnectionFailed )
                {
                    str = DecodeString( "", "" ) + str3 + DecodeString( "á", "*¶òû\u0082£t?eg" );
                }
                else if ( AccountType ==
                          _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_.Free )
                {
                    str = DecodeString(
                        "}UVS\u0007>23\u000FH=\u0013\u001Cà¦Ý÷ÌÞ\u008EÀÒ·£½ø",
                        "À¡Ä\u0002½\u0010´¹üÖ´§\u0007T\u0001kÂ" ) + str3 +
                          DecodeString( "à", "Ådð³\u0001\u000B»îV÷" );
                }
                else if ( AccountType ==
                          _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_.Expired )
                {
                    str = DecodeString(
                              "\u00A0\u0085\u0091&A}xGGCR\u001E$\"7z2\r\u001D\0\u0014çîá¹ÔÈ\u008E",
                              "hð\u0095\u0002aª#\u00AD" ) + str3 +
                          DecodeString( "<", "Ï®Ê±Ì¼ª¿Ì°Ö°Ð" );
                }
                else
                {
                    DateTime dateTime2 = ServicesExpiration;
                    // A default DateTime equals DateTime.MinValue, so this repeats the unset-date
                    // test used when str3 was built.
                    dateTime = new DateTime();
                    if ( dateTime2 > dateTime )
                    {
                        str = DecodeString(
                                  "º\u0083\u0097 S||}O\nDVK/!t",
                                  "ëÆPÜ²äv²øÓî¯çÆ×ÜíÚ²ø¡³Î»°")
                              + str3 +
                              DecodeString( "\u0084", "5\u008C\u0092V:]" );
                    }
                    else
                    {
                        str = DecodeString(
                            "ûÀÖà\u0093¼¼½\u008FÄÑ¶o']pnUCR]Lh",
                            "\u0090ÚOðQ\u001B(éñP\u0085" );
                    }
                }

                return  str;
            }
        }

        /// <summary>
        /// Builds the license window from the optional message and flag and runs it straight away.
        /// Its return value is discarded.
        /// </summary>
        public static void ShowLicenseWindow(string message = null,
            bool showAccountOptions = false)
        {
            new _______x__x____xx__xxx(message, showAccountOptions)
                .___xx_x_x___x__xx__xx_(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx);
        }

        /// <summary>
        /// Compares the entry assembly's full version with one fixed version. Version equality
        /// checks every component, so the version must match exactly.
        /// </summary>
        public static bool IsDevelopmentBuild
        {
            get
            {
                return Assembly.GetEntryAssembly().GetName().Version ==
                       new Version( DecodeString( "ÙÞÇÐ6#$", "0N\u0095ÕV)Ö\u000E" ) );
            }
        }

        /// <summary>
        /// Version.TryParse sets version2 to null when the stored text is missing or malformed.
        /// That case, a newer running version, or a development build all log with code 295 and
        /// call the main-menu method. Otherwise the method logs both versions with code 298.
        /// </summary>
        private static void CheckVersionChange()
        {
            Version version = Assembly.GetEntryAssembly().GetName().Version;
            Version version2 = null;
            Version.TryParse(Settings._x_x_x__xx_xx_x_xxxxx_x_, out version2);
            if (version2 == null || version > version2 || IsDevelopmentBuild)
            {
                _xx__xxx___x_xxx_x__xx_x.__x_x_____xx_xx__x__xxx_(
                    WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                        DecodeString( "ðûõï8 9ÐÚÍÕáåÔàðÎÔÚÐò", "½å\u0016¬" ) ), 295);
                MainMenu.__xxxxx_x__x__xxxxxx_xxx();
                return;
            }

            _xx__xxx___x_xxx_x__xx_x.__x_x_____xx_xx__x__xxx_(
                WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    DecodeString( "ðûõï8 9ÐÚÍÕáåÔàðÎÔÚÐò", "¬B\u00AD:¸Ì|þ" ) +
                    string.Format( "{0}", version ) +
                    DecodeString( "â¥±¤ª³\u0089\u0081\u0089kf~*", "PåÃÈ&\u0089»" ) +
                    string.Format( "{0}", version2 ) ), 298 );
        }

        /// <summary>
        /// Uses the same condition as CheckVersionChange, via CompareTo. It unpacks three bundled
        /// archives from the install folder into their Paths folders, plus a fourth on Mac. The
        /// version is recorded last, so if an exception escapes any earlier step, the next start
        /// repeats the extraction.
        /// </summary>
        private static void ExtractResourcesOnUpgrade()
        {
            Version version = Assembly.GetEntryAssembly().GetName().Version;
            Version version2 = null;
            Version.TryParse(Settings._x_x_x__xx_xx_x_xxxxx_x_, out version2);
            if (version2 == null || version.CompareTo(version2) > 0 || IsDevelopmentBuild)
            {
                string directoryName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                // Times all the extractions together, and the elapsed milliseconds go into the
                // closing log entry.
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                _xx__xxx___x_xxx_x__xx_x.__x_x_____xx_xx__x__xxx_(
                    WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                        DecodeString(
                            "'\täæúüòÄ\u008AÓÍÑ¢¡±¿Â\u008B\u0099\u0099\u009Ftt4}KEUD\u001E#><7A",
                            "ª\u001BºñB_0Õ§¥Ó\u0081P\u0013]\u0084-" ) +
                        string.Format( "{0}", version2 ) +
                        DecodeString( "¯âò\u0084", "\u000B«T\u0084\u0001*:gh" ) +
                        string.Format( "{0}", version ) +
                        DecodeString( "àù", "" ) + directoryName ), 310 );
                ExtractArchive(
                    Paths.__x__x_xx_xxx_x___xxx_(),
                    Path.Combine( directoryName, DecodeString( "GoMJ[~]*\" t\u001B\u0001\u001F", "\\ùúÂl<J\u001C¢EJl:\u009D" ) ) );
                ExtractArchive(
                    Paths._xx_x_x_x___x___xxx_x_x(),
                    Path.Combine( directoryName, DecodeString( "ÃÀÔÎÐÒÈÕÓàÔÞÖ", "[W\u0008\u0001ç²" ) ) );
                ExtractArchive(
                    Paths._____xx__x_x__xx_xxxx_xx(),
                    Path.Combine( directoryName, DecodeString( "#\u001EîêÿúûçÞÒÓ¯æµ¿\u00AD", "\u0083 ôÛ>¤\u0084" ) ) );
                if ( global::WelreLio.Common.PlatformInfo.IsMac )
                {
                    ExtractArchive(
                        Paths._xx_x___x___xxxxxxx_xxx_(),
                        Path.Combine( directoryName, DecodeString( "ÓëøìÏËÅÝÌè·½«", "\u0096Ùc³\u001EÄ" ) ) );
                }

                _xx__xxx___x_xxx_x__xx_x.__x_x_____xx_xx__x__xxx_(
                    WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                        DecodeString( "\u0019#>\0\u001C\u0006\u0018\u001A¤éç÷ÄËËÑ\u009C¡£¿¹\u00AD\u009FÍ\u0092\u0092oob8|I@DW'=53~\u000C\u0002S", "o~®ÏÿÆ\u0099£¯¡" ) +
                        string.Format( "{0}", stopwatch.ElapsedMilliseconds ) ), 323 );
                // Once the version is stored, later starts of the same version skip this block,
                // unless the build is a development build.
                Settings._x_x_x__xx_xx_x_xxxxx_x_ = version.ToString();
            }
        }

        /// <summary>
        /// A marker file named after the archive plus a suffix sits in the target folder. If the
        /// marker is newer than the archive, nothing is done. Otherwise the marker is deleted, the
        /// archive is extracted, and a new marker is created only when extraction succeeds, so a
        /// failed run is retried on the next call. An extraction exception is logged with code 353,
        /// and a missing archive is logged with code 357.
        /// </summary>
        private static void ExtractArchive(string targetDirectory, string archivePath)
        {
            Directory.CreateDirectory(targetDirectory);
            string text = Path.Combine(targetDirectory,
                Path.GetFileName(archivePath) + __x_xx___xx___x_x__xxx_);
            if (File.Exists(text))
            {
                // File.GetLastWriteTime returns a time in the year 1601 for a file that does not
                // exist. So an existing marker always wins when the archive is missing.
                if (File.GetLastWriteTime(text) > File.GetLastWriteTime(archivePath))
                {
                    return;
                }

                File.Delete(text);
            }

            if (File.Exists(archivePath))
            {
                try
                {
                    WelreLio._x__x_xx___x___xxx__xxx_._x__xx__xxx__x__x_x____x.__x_x___x_x_x_x_x_xx_x_x(archivePath, targetDirectory,
                        true);
                    // File.Create returns an open stream. Disposing it at once leaves an empty
                    // marker file with no open handle.
                    File.Create(text).Dispose();
                    return;
                }
                catch (Exception ex)
                {
                    _xx__xxx___x_xxx_x__xx_x._xx_x___xx_xxxx_xx_x__x(
                        WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                            DecodeString(
                                "û¯è\u008A®¾\u0081\u009B\u0086\u0090nf/y~G^@K%#n\"4\n\u0006\u0014X\rãþàôÐÀÞÐ\u009E±¤¶ú\u009AØ\u0092Ö\u0089j,h+\\\u0012\u000FM\u000F9", "ta1³\u0084U¡\u000B&?N\u0002\u0006" ),
                            archivePath, targetDirectory, ex.Message ), 353 );
                    return;
                }
            }

            _xx__xxx___x_xxx_x__xx_x.__x__xx__xx___xxxx_xxxx(
                WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    DecodeString( "\u008Aº¸¹\u0088\u008EÒ\u009Fhdj6yKNA\u0019.(:u9\u001B\u0003\u0002\u000CQ¦ÈìëÇÊÄÒÚå\u00AD§ú\u009AØ\u0092",
                                            "à÷yvüp6£f\u0097~ª<" ), archivePath ), 357 );
        }

        /// <summary>
        /// Runs its work on the UI thread through Application.Invoke. If the event's title equals
        /// one translated text, it opens the license window with the event's message. Otherwise it
        /// shows a dialog with that title, a word-wrapped label and the event's button list.
        /// </summary>
        private static void OnLicenseMessage(object sender,
           WelreLio._x__x__xx_______xxxxx__x.___xx_xx__x__xx____x_xxx args)
        {
            Application.Invoke(new Action(() =>
            {
                if (args.__xx___xxxx_x_xx_x_xxxx == WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        DecodeString( "D{ur[AEGS.&a\u0003-\u0003\u0019\u0013\u001DåÓáÅîÌ", "ÉA¹=Tlç" ), 0,
                        false))
                {
                    ShowLicenseWindow(args._xx_xxxxxx_x_xxx_xx_x___, false);
                    return;
                }

                using (_xxx_x_xx_x_xx_x___x_x dialog = new _xxx_x_xx_x_xx_x___x_x())
                {
                    ((WindowFrame)dialog).Title = args.__xx___xxxx_x_xx_x_xxxx;
                    dialog.Content =
                        new _x_xx___xxx___xx__xx_x(args._xx_xxxxxx_x_xxx_xx_x___)
                        {
                            Margin = 10.0,
                            Wrap = WrapMode.Word,
                            WidthRequest = 500.0
                        };
                    // The first entry is passed on its own and the rest as an array. So the list
                    // must hold at least one entry, or indexing it throws.
                    string text = args._xxx__xx_x_xx____xx__x[0];
                    dialog._______xx__x__x_xx____x_(text,
                        args._xxx__xx_x_xx____xx__x.Skip(1).ToArray<string>());
                    // Stores the dialog's result on the args object the event handed in.
                    args._xxx___xx__xxx_____xx =
                        dialog.___xx_x_x___x__xx__xx_(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx);
                }
            }), false);
        }

        /// <summary>
        /// When IsInitialized and the other flag are both set, only FinishInitialization runs.
        /// Otherwise the license fields are copied first, because HasServiceAccess, checked further
        /// down, reads those Settings values.
        /// </summary>
        public static void Initialize(bool initializeHelpers, bool enableSync,
                                      bool refreshAccounts, bool applyLicense,
                                      bool startServices)
        {
            if (IsInitialized && _x____xx_x__xxxx_x___x.__xxx_x_xxxxx____x_____x)
            {
                FinishInitialization(enableSync, refreshAccounts);
                return;
            }

            IsInitialized = true;
            if (applyLicense &&
                AccountManager.___x_xxx_xx_xx_x_x______ != null)
            {
                // The selected ID is saved to settings before the lookup, and it may be the
                // fallback value from the SelectedLicenseId getter.
                Settings.__x__x__x____xxx_xxxx = SelectedLicenseId;
                // Picks the first account whose ID matches and whose flag is true. When none
                // matches, FirstOrDefault returns null and the license copy is skipped.
                _x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x account =
                    (from item in
                        AccountManager.___x_xxx_xx_xx_x_x______
                        where item.____x_xxx_xx__xxx__xxx_ ==
                              SelectedLicenseId && item._xxx_x_x___x_xx_x_xxxx__
                        select item).FirstOrDefault<
                        _x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>();
                if (account != null)
                {
                    _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._x_xx___x_xxxxx__x___xx
                        license = _x________xxx____x_x_xx_(account);
                    // A null license leaves the previously stored Settings values in place.
                    if (license != null)
                    {
                        Settings._xxxxx_xx__x___x_xx___ = license.LVer;
                        Settings.__xx____xx_xxx____x_xxxx = license.LVUntil;
                        Settings._x_x_x_xx_x_x_x_x___xxx = license.LHCheck;
                        Settings.__xx__x___x_xx___xxxx___ = license.ServicesExpiration;
                        Settings.__x_x__x_x___x___xx_x___ = license.AccountType;
                        Settings.___x_x__x_xx_x_x_xxx_x_ = license.Message;
                    }
                }
            }

            if (initializeHelpers)
            {
                _x_x__x__x_xxxxx_x__xx_.__xx_x_xx_x_xxxx_xx__x__();
            }

            ___x__xx_x____x___x_xxx_.__xx____x__x__xx____xx_x(true);
            // & binds tighter than &&, so this reads (enableSync & startServices) &&
            // HasServiceAccess, and HasServiceAccess is evaluated only when both flags are true.
            if (enableSync & startServices && HasServiceAccess)
            {
                _x____xx_x__xxxx_x___x._x__xxx_____xxxxxx_xxx();
            }

            FinishInitialization(enableSync, refreshAccounts);
        }

        /// <summary>
        /// Both paths of Initialize end here. It resolves a service by type and calls it, then
        /// clears one settings flag and stores enableSync. Accounts are refreshed only when
        /// refreshAccounts is true.
        /// </summary>
        public static void FinishInitialization(bool enableSync,
                                                bool refreshAccounts)
        {
            ServiceRegistry._x_x__xxxx_x___xx_xxx__<_x_x_x_xxxx_xxxxx__xx_xx.___xxx__x_x_x_x_x_xx__>().
                __x__x____xxxx_xx___();
            Settings.__x_x______xx__x__xx_x__ = false;
            Settings._xx___xx___x__x_xx = enableSync;
            if (refreshAccounts)
            {
                AccountManager._x_x___x_xxxxxxxxx__x_x();
            }
        }
    }
}
