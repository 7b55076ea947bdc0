/*
 * Static shell of the desktop application. StartAsync resolves the shared services and publishes
 * them as static properties. It then gates the build version, loads brains, unpacks bundled
 * archives, picks the current brain, starts session recovery and launches background work.
 * ShutDown, CloseSession and EndSession write how the session ended into Settings, and the next
 * StartAsync reads those values to decide whether to recover. Dialog, navigation, brain-opened and
 * setting-changed events are handled here and their UI work is marshalled onto the Xwt application
 * thread. MoveBrainsFolderAsync either relocates the brains folder or switches to an existing one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using AccountKind = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___x__x_xx__xx_xx___x__;
using AccountInfo = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.___xxx__x_x_x_x_xx____xx;
using FileTools = WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x;
using ILogger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger;
// using Localization = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___; (joined: the global alias Localization names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using LogFormat = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___;
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
using TaskLogging = WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__;
using WelreLio.Design;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    using Brain = WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.__xx___x_x__xxxx___x_x;
    /// <summary>
    /// Every member is static, so the values StartAsync assigns are shared by all callers for the
    /// life of the process and no instance is ever created.
    /// </summary>
    public class DesktopApp
    {
        public enum LaunchMode
        {
            Default = 0,
            Compact = 1,
            Standard = 2,
            Extended = 3
        }

        public const LaunchMode DefaultLaunchMode = LaunchMode.Default;
        /// <summary>
        /// Sixty seconds. StartAsync clears the stable flag in Settings at launch, and a timer sets
        /// it again only after this delay. A run that ends sooner therefore looks unstable to the
        /// next start.
        /// </summary>
        private const int StabilityDelayMs = 60000;

        private static readonly ILogger Log = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(Decode("", "^<ÚEEYÐÔ8\u0013¥"));
        /// <summary>
        /// Upper bound on the path length accepted by MoveBrainsFolderAsync: 50 characters on
        /// Windows, 100 elsewhere. A longer path is refused with a dialog before anything is moved.
        /// </summary>
        private static readonly int MaxBrainsFolderLength = PlatformInfo.IsWindows ? 50 : 100;
        private static Version ClientVersion = new Version(10, 0, 56, 0);
        public static readonly string ApplicationTag = Decode("\u0083\u008Aî÷", "Z\u0088Ç\u0008ëù-");
        /// <summary>
        /// Fixed at DateTime.MaxValue, which TrialDaysLeft and IsTrialExpired treat as having no
        /// trial: they return -1 and false.
        /// </summary>
        private static readonly DateTime trialEnd = DateTime.MaxValue;
        public static readonly string ThoughtDataId = Decode("", "5ñ}½\u000CÊ¨\u0017\u00913â");
        public static readonly string LinkDataId = Decode("aT&\u0008#96\u0008C5\u000FöèóÿóÀÂÇø´¦«º¸", "\u0091\u0081ßBþ¼é");
        /// <summary>
        /// Static field initializers run in the order they are written. ThoughtDataId and
        /// LinkDataId must therefore stay above these two lines, or TransferDataType.FromId would
        /// receive null.
        /// </summary>
        public static readonly Xwt.TransferDataType ThoughtDataType = Xwt.TransferDataType.FromId(ThoughtDataId);
        public static readonly Xwt.TransferDataType LinkDataType = Xwt.TransferDataType.FromId(LinkDataId);
        /// <summary>
        /// Appended to an archive's file name to form the marker file that ExtractArchive creates
        /// in the target folder after a successful extraction.
        /// </summary>
        private static readonly string ExtractedMarkerSuffix = Decode("", "éç\u001CefÓ|3}VÏs");
        /// <summary>
        /// Set by OpenBrain only while it shows the account window. A nested OpenBrain during that
        /// call then skips opening another window.
        /// </summary>
        private static bool isOpeningBrain = false;
        /// <summary>
        /// Guid.Empty means no brain has been chosen yet; the CurrentBrainId getter then returns
        /// Brain._xx__xxxx__x_xx_x_x_x_ instead.
        /// </summary>
        private static Guid currentBrainId;

        /// <summary>
        /// XORs each character of text with a mask built from salt. The key is the sum of the first
        /// four salt characters, truncated to a char. Character i uses (key + 7 * i) % 255, because
        /// % binds tighter than ^. For example, a key of 300 gives mask 45 at position 0 and mask
        /// 52 at position 1. The result has the length of text, and applying it twice with the same
        /// salt returns the input. Salt needs at least four characters, since they are indexed
        /// directly.
        /// </summary>
        private static string Decode(string text, string salt)
        {
            var key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; ++i)
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 0xFF);
            return new string(chars);
        }

        /// <summary>
        /// Host and the service properties after it are assigned near the start of StartAsync and
        /// stay null until then. Members that reach Settings, UserFolders, BrainManager or Dialogs,
        /// such as the license properties and GetBrainsFolder, work only once startup has begun.
        /// </summary>
        public static _xx_xxx_xx_xx__xx_x__x_x Host { get; private set; }

        public static INativeDesktopUtilities DesktopUtilities { get; private set; }

        public static _x____xxx__xxxxx_xx____x Tools { get; private set; }
        public static _x___xx_____xxx_x___xxx Helpers { get; private set; }
        public static WelreLio._x_x__xxx_x____xxx_x_xx.__xx_x_xxx__xxx__x_x_x_.____xxx_xx_x__x_xx_xxx_ Configuration { get; private set; }

        /// <summary>
        /// Set at the start of CloseSession. A repeat call while this is true and
        /// __xx_xx_x_x_x__x___x___._xx_x_x_x_xx__xx___xx_x is also set goes straight to EndSession.
        /// It then skips the license copy, the session save and the server notification.
        /// </summary>
        public static bool IsSessionClosing { get; private set; }

        public static ___xx_x__xx_xx___xxx_ Settings { get; private set; }
        public static WelreLio.___xx_xxx_________xx_x__.____x_xxxx_xxxx__x__xxx_ CommonServices { get; private set; }
        public static WelreLio._xxxxx_____xx_xx__x_xxxx._x_xxx_x__x_____xx__xxx BrainManager { get; private set; }
        public static WelreLio._xxxxx_____xx_xx__x_xxxx.___xx__xxx__xxxxxxxxxx_.____xxx__xxx__xxxxx_x_x NavigationService { get; private set; }

        public static Guid CurrentBrainId
        {
            get
            {
                if (currentBrainId == Guid.Empty)
                    return Brain._xx__xxxx__x_xx_x_x_x_;
                return currentBrainId;
            }
            set
            {
                currentBrainId = value;
            }
        }

        public static WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IFilePathResolver AppFolders { get; private set; }
        public static WelreLio._xxxxx_____xx_xx__x_xxxx._xx_x_xx_x_xx___xxx__x_x UserFolders { get; private set; }
        public static WelreLio._xxxxx_____xx_xx__x_xxxx._x_x__xx_xx_xxxxx_xxxxx_ SessionService { get; private set; }
        public static WelreLio.___xx_xxx_________xx_x__._xx_x_xx_x_x_xx____xxxx Dialogs { get; private set; }
        public static _xx_x___x_____x_x_x__x_ StartupChecks { get; private set; }
        public static _____x_xxx___x_x_x___xx_ LocalServices { get; private set; }
        public static __x_x_x_xxxx_x_x_x__xxxx WindowServices { get; private set; }
        public static WelreLio._xxxxx_____xx_xx__x_xxxx._x_xxxxxx_xx_x_xx__xx_xx ClientServices { get; private set; }
        public static WelreLio._xxxxx_____xx_xx__x_xxxx._x___xxxxx_xxxxx__x__x_ ImportService { get; private set; }
        public static WelreLio.___xx_xxx_________xx_x__._xx___xxx_xxxxx____xxxx_ Updater { get; private set; }
        public static WelreLio._xxxxx_____xx_xx__x_xxxx.__xx__xxxxxx_xxxx_ NotificationService { get; private set; }
        public static PlatformInfo HostPlatform { get; private set; }
        public static _xxx__xx_________x__ SharedState { get; set; }
        /// <summary>
        /// Assigned only by the background task that StartAsync starts with a ten-second wait, so
        /// it is null before then; ShutDown's ?. call skips it in that window.
        /// </summary>
        private static WelreLio._xxxxx_____xx_xx__x_xxxx.___xx__xxx__xxxxxxxxxx_._x___xxx_x____x___xxxx_x ActivityTracker { get; set; }
        public static bool IsBusy { get; set; }

        /// <summary>
        /// Asks UserFolders on every call instead of caching the folder.
        /// </summary>
        public static string GetBrainsFolder() { return UserFolders._xx___x___xx_x_x__x_x_x(); }

        public static bool RunSetup { get; private set; }
        public static bool ShowWelcome { get; private set; }

        public static DateTime TrialEnd { get { return trialEnd; } }
        /// <summary>
        /// With trialEnd fixed at DateTime.MaxValue this is always -1. Otherwise it would give the
        /// whole days left, clamped at 0.
        /// </summary>
        public static int TrialDaysLeft { get { return trialEnd == DateTime.MaxValue ? -1 : Math.Max((trialEnd - DateTime.UtcNow).Days, 0); } }
        public static bool IsTrialExpired { get { return trialEnd == DateTime.MaxValue ? false : trialEnd < DateTime.UtcNow; } }

        /// <summary>
        /// Returns -1 both for a perpetual license (end date DateTime.MaxValue) and for an end date
        /// less than one whole day away or already past. For example, 3.5 days left gives 3, while
        /// 0.5 days gives -1 because TimeSpan.Days truncates to 0.
        /// </summary>
        public static int LicenseDaysLeft
        {
            get
            {
                if (Settings._xxxx__x__x_x__xxx__x_xx == DateTime.MaxValue)
                    return -1;
                var span = Settings._xxxx__x__x_x__xxx__x_xx - DateTime.UtcNow;
                return span.Days > 0 ? span.Days : -1;
            }
        }

        /// <summary>
        /// Valid when the license end date is still in the future and, if
        /// Settings._x_____x_xxx_x_xx_x_xx__ is positive, the joined digits are within it. The
        /// digits are the Major and Minor of the HostPlatform member written side by side as one
        /// number. For example, 10.2 becomes 102, which passes a limit of 102 but not 101. A minor
        /// of 12 would give 1012.
        /// </summary>
        private static bool IsLicenseValid
        {
            get
            {
                bool versionAllowed;
                if (Settings._x_____x_xxx_x_xx_x_xx__ > 0)
                    versionAllowed = int.Parse(string.Format("{0}{1}", HostPlatform._x___xxx_xx_x_xx_x_x____.Major, HostPlatform._x___xxx_xx_x_xx_x_x____.Minor)) <= Settings._x_____x_xxx_x_xx_x_xx__;
                else
                    versionAllowed = true;
                return Settings._xxxx__x__x_x__xxx__x_xx > DateTime.UtcNow && versionAllowed;
            }
        }

        /// <summary>
        /// Uses the same DateTime.MaxValue sentinel as LicenseDaysLeft. CloseSession refreshes the
        /// underlying end date from the current brain's account info.
        /// </summary>
        public static bool IsLicensePerpetual { get { return Settings._xxxx__x__x_x__xxx__x_xx == DateTime.MaxValue; } }
        private static DateTime ServicesExpiration { get { return Settings.__x___xxx_xx_xx_xxx____; } }
        public static AccountKind AccountType { get { return Settings._xxx_x__x_____xx_x_x__xx; } }
        /// <summary>
        /// True for every account kind except the raw enum value 4, which LicenseStatusText also
        /// handles as a separate case.
        /// </summary>
        public static bool HasUnrestrictedAccount { get { return Settings._xxx_x__x_____xx_x_x__xx != (AccountKind)4; } }
        public static bool HasValidLicense { get { return IsLicenseValid; } }

        public static bool CanUseServices { get { return ServicesExpiration > DateTime.UtcNow || Settings._xxx_x__x_____xx_x_x__xx == AccountKind.___xx_x__x___x_______x || !HasValidLicense; } }

        /// <summary>
        /// Requires both a currently valid license and the kind __xx_x_x_xx___x___xx______, which
        /// also gets first choice when StartAsync picks a default brain.
        /// </summary>
        public static bool HasLicensedAccount { get { return IsLicenseValid && AccountType == AccountKind.__xx_x_x_xx___x___xx______; } }

        /// <summary>
        /// Takes the first matching branch. An invalid license gives one fixed text. Otherwise the
        /// text depends on whether the license is perpetual, whether services are still active, and
        /// the account kind. The formatted services expiration is placed between two decoded
        /// pieces, and that part is empty when ServicesExpiration is DateTime.MinValue. StartAsync
        /// shows the result on the splash window.
        /// </summary>
        public static string LicenseStatusText
        {
            get
            {
                if (!IsLicenseValid)
                    return Decode("ÐïÁÎ\u0092ü¤®º¼³\u008D", "\u0019:jØ\u0003y'");

                var status = "";
                var expiration = ServicesExpiration > DateTime.MinValue
                    ? ServicesExpiration.ToString(Decode("%\";]à§²àÙÞ×", "Â°\u0017ÝÆw\u009FÛá)"))
                    : "";

                // For a perpetual license the account kind matters only while services are active;
                // once ServicesExpiration has passed, one fixed text is used for every kind.
                if (IsLicensePerpetual)
                {
                    if (ServicesExpiration > DateTime.UtcNow)
                    {
                        if (AccountType == AccountKind.__xx_x_x_xx___x___xx______)
                            status = Decode("[`v\0kGVY-94v\u007F2\u0008\u0015\u0016Àûñþð\u0085þ\u009Cíá½¡¢´\u0088Ë", "ftÈg\u0081êÌ\u0002") + expiration + Decode("\u008B", "ç}ß`y¾ÜËÞRK\u0018®î¾f\u0089\u008B\u0012");
                        else if (AccountType == (AccountKind)4)
                            status = Decode("<\u0001\u0015¡ÄæõøÊØ×\u0097à\u0093«´±¡\u0098\u0090\u0091n'\\8S\u0003__LV*m", "IG·$\u00A09") + expiration + Decode("r", "z²s»\u0093¡Ì\u001A7");
                        else
                            status = Decode("Úã÷¿êÄ×Þ¬ºµùþ¶\u0089\u0081\u008Ckjud>PBGS-h", "\u0002cû)pÜÈøüì") + expiration + Decode("A", "\u0003Ií5\u009F");
                    }
                    else
                        status = Decode("", "\u009E'°Úí®eç\u001A'");
                }
                else if (AccountType == AccountKind.__xx_x_x_xx___x___xx______)
                    status = Decode("¥\u009DajLg}JD\u0011jZ'){\u000C\u0010\0\u0004\u0012^ðâçóÍ\u0088", "Pþf<Tn\u0085ß8") + expiration + Decode("®", "");
                else if (AccountType == (AccountKind)4)
                    status = Decode("", "<á³\u0014¯\u001F") + expiration + Decode("w", "SuÝ²»\u007F$·¨@eKö");
                else if (AccountType == AccountKind.__x__________xx_xx___x__)
                    status = Decode("yBX\u001E\t%0?\u000F\u001B\nV\u001Cêï²ÊÅÕØÜß¦¹ñ¬°Æ", "²P\u000B\u001B±²\u0017a\u008BU\tw#") + expiration + Decode("ð", "è¤Ýs\u0007ÈV\u00056Ò");
                else if (ServicesExpiration > DateTime.MinValue)
                    status = Decode("", "@ Ý\u0006") + expiration + Decode("Ç", "");
                else
                    status = Decode("EnL\neJV'!z{,\u0006P$\u001B÷úúùÄÛ\u0081", "0qG, ");

                return status;
            }
        }

        /// <summary>
        /// Creates a new purchase window on each call and shows it through _xxxx__x_x_xxx_xx___x
        /// with __x___x_x__xxxx_xx_x___x.Current, the same way the other dialogs in this class are
        /// shown.
        /// </summary>
        public static void ShowPurchaseDialog(
            string message = null,
            bool highlight = false)
        {
            new __x_x_x_xxxxx____x___x_(message, highlight)
                ._xxxx__x_x_xxx_xx___x(__x___x_x__xxxx_xx_x___x.Current);
        }

        /// <summary>
        /// True when the entry assembly version equals one fixed version.
        /// RefreshComponentsIfUpdated and ExtractBundledArchives then always run their update work,
        /// and the version gate in StartAsync never blocks such a build.
        /// </summary>
        public static bool IsDevelopmentBuild { get { return Assembly.GetEntryAssembly().GetName().Version == new Version(Decode("ÚßÈ.7 %", "&Trý$Î=gøÂÄÃ½yY\u0095r")); } }

        /// <summary>
        /// Compares the entry assembly version with the version recorded after the last archive
        /// extraction. A missing or unparsable record (TryParse leaves null), a newer assembly or a
        /// development build triggers the refresh call; otherwise only a log line is written.
        /// StartAsync calls this just before ExtractBundledArchives, which overwrites the record.
        /// Swapping the two calls would leave only development builds seeing an update here.
        /// </summary>
        private static void RefreshComponentsIfUpdated()
        {
            var appVersion = Assembly.GetEntryAssembly().GetName().Version;
            Version.TryParse(Settings._x___x__xxx___xxx__x___, out var extractedVersion);
            if (extractedVersion == null || appVersion > extractedVersion || IsDevelopmentBuild)
            {
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("\u001C 3?\u0011\t8\u001Føêà÷ïÀøÚÖ²³\u00AD\u00A0¨\u0090", "ÜäX/\u0098^w;\u009C"), Array.Empty<object>()));
                _xx__xx_x__x___xx__xxx._____xxxxxxxxx__xxxx__();
                return;
            }
            Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("ÍÎÅÃÊ¤¬ï\u0083\u00AD\u0080\u008A\u0086\u009CJmvtrEYVj((<!?\u0016\u001E\u0002V_åøæÍÇÛÃÞÑ«ñ", "õÚ\u0089D\u008AQ") + appVersion + Decode("ÞjlgotLBDW*\"n", "$lS\u001B£S") + extractedVersion, Array.Empty<object>()));
        }

        /// <summary>
        /// Uses the same version test as RefreshComponentsIfUpdated. When it passes, each bundled
        /// archive beside the entry assembly is unpacked into its user folder, with one more
        /// archive on macOS, and the elapsed time is logged. The app version is then stored, even
        /// if an archive failed, because ExtractArchive logs extraction errors instead of throwing.
        /// A failed archive is therefore retried only after the version changes or on a development
        /// build.
        /// </summary>
        private static void ExtractBundledArchives()
        {
            var appVersion = Assembly.GetEntryAssembly().GetName().Version;
            Version.TryParse(Settings._x___x__xxx___xxx__x___, out var extractedVersion);
            if (extractedVersion == null || appVersion.CompareTo(extractedVersion) > 0 || IsDevelopmentBuild)
            {
                var appFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "") + extractedVersion + Decode("\u001B6&p", "") + appVersion + Decode("", "([Ôz¶ñªQ") + appFolder, Array.Empty<object>()));
                ExtractArchive(UserFolders._xxxx____x_xxxx__x_____(), Path.Combine(appFolder, Decode("ÉÕÇÌÝô§¤¼ªÎ\u009D\u0087\u0085", "")));
                ExtractArchive(UserFolders._____x____x__x__xx__x_x(), Path.Combine(appFolder, Decode("", "C®xIã%ÅWÐð\u001E")));
                ExtractArchive(UserFolders._x_xx___xx___xxx__x_____(), Path.Combine(appFolder, Decode("", "ãTß©}ø;ð²ú\u0083µµ")));
                if (PlatformInfo.IsMac)
                    ExtractArchive(UserFolders.____x_x_____xx__xxx___x(), Path.Combine(appFolder, Decode("úÐÑ³¦°¬º\u0095Ã\u008E\u0092s", "")));
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("h4/3-\t\t\tU\u001EöäõôúÂ\u008DÖÒ¬¨¢®þ\u0083\u0085\u009F\u009Fq)sxsU@VN$,o?3D", "") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()));
                Settings._x___x__xxx___xxx__x___ = appVersion.ToString();
            }
        }

        /// <summary>
        /// Creates the target folder first, then skips all work when the marker there is newer than
        /// the archive, so an unchanged archive is unpacked once. A stale marker is deleted before
        /// extracting, so a failed extraction leaves no marker behind. The empty marker is created
        /// only after the extraction call returns. A missing archive only produces a warning.
        /// </summary>
        private static void ExtractArchive(string targetFolder, string archivePath)
        {
            Directory.CreateDirectory(targetFolder);
            var marker = Path.Combine(targetFolder, Path.GetFileName(archivePath) + ExtractedMarkerSuffix);
            if (File.Exists(marker))
            {
                if (File.GetLastWriteTime(marker) > File.GetLastWriteTime(archivePath))
                    return;
                File.Delete(marker);
            }
            if (File.Exists(archivePath))
            {
                try
                {
                    WelreLio._xxx__xxx__xx__x__x_xxxx._xxx___x____xx___x_x__x.___x___xx__x_xx_x__x_x_x(archivePath, targetFolder, true);
                    File.Create(marker).Dispose();
                }
                catch (Exception ex)
                {
                    Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "¤\u0083Ý¬\u001Aà?\""), new object[] { archivePath, targetFolder, ex.Message }));
                }
            }
            else
                Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "\u0086Ë\u0094¨Â"), new object[] { archivePath }));
        }

        /// <summary>
        /// Handles both dialog message events from Dialogs, with the work passed to
        /// Xwt.Application.Invoke so it runs on the UI thread. A title equal to one localized text
        /// is redirected to the purchase dialog. Any other request becomes a message dialog whose
        /// first button is the default and the rest extra buttons, and the chosen button is written
        /// back into args. The button array needs at least one entry, since element 0 is read
        /// directly.
        /// </summary>
        private static void OnMessageRequested(object sender, WelreLio.___xx_xxx_________xx_x__.__x_xxxx____x_x_xx___ args)
        {
            Xwt.Application.Invoke(() =>
            {
                if (args.____x__xx_____x_xxx____ == Localization.GetText(Decode("¾rbkPxJ^XWQh\u0018$<\u0010\u0008\u0014\u0012*êÜáõ", ""), 0, false))
                {
                    ShowPurchaseDialog(args.___x_x_x__x____xx__x___x, false);
                    return;
                }
                using (var dialog = new __xxx_x_xx_xxxx_x_xx_x())
                {
                    dialog.Title = args.____x__xx_____x_xxx____;
                    dialog.Content = new ___x__xx___xx__x_xx__x__(args.___x_x_x__x____xx__x___x) { Margin = 10, Wrap = Xwt.WrapMode.Word, WidthRequest = 500 };
                    var defaultButton = args.__x_xxx__xxxxxxxxx_x_xxx[0];
                    dialog._x_x__xx_x_x___xxxxxx_xx(defaultButton, args.__x_xxx__xxxxxxxxx_x_xxx.Skip(1).ToArray());
                    args.______x___xxxx_xx_x___xx = dialog._xxxx__x_x_xxx_xx___x(__x___x_x__xxxx_xx_x___x.Current);
                }
            }, false);
        }

        public static void CloseSession(bool saveSession, bool cleanExit, bool stopCore, bool refreshLicense, bool notifyServer)
        {
            // Re-entry guard. A repeat call while closing, with that static flag also set, only
            // ends the session. In every other case the flag is set and the full sequence runs,
            // even if it was already true.
            if (IsSessionClosing && __xx_xx_x_x_x__x___x___._xx_x_x_x_xx__xx___xx_x) { EndSession(cleanExit, stopCore); return; } else IsSessionClosing = true;

            // Stores the current brain id, which the next StartAsync checks against the loaded
            // brains. It then copies the license and account fields from that brain's account info
            // into Settings. If the brain is not among the flagged brains or has no account info,
            // Settings keeps its previous values.
            if (refreshLicense && BrainManager.___xxxx_x__xx____xxx != null)
            {
                Settings._xxxxxxx_x_xxx_xxx__x_ = CurrentBrainId;
                var currentBrain = BrainManager.___xxxx_x__xx____xxx.FirstOrDefault(brain => brain.__x_xx_xx_x__xx_xxxxx__x == CurrentBrainId && brain.___xxxx_xx_xx__xx_xx_x_);
                if (currentBrain != null)
                {
                    var keyInfo = GetBrainAccount(currentBrain);
                    if (keyInfo != null)
                    {
                        Settings._x_____x_xxx_x_xx_x_xx__ = keyInfo.LVer;
                        Settings._xxxx__x__x_x__xxx__x_xx = keyInfo.LVUntil;
                        Settings.__x_xxxx_x_xx__x__x_x_x = keyInfo.LHCheck;
                        Settings.__x___xxx_xx_xx_xxx____ = keyInfo.ServicesExpiration;
                        Settings._xxx_x__x_____xx_x_x__xx = keyInfo.AccountType;
                        Settings._______x_xx_x_xx__x_x___ = keyInfo.Message;
                    }
                }
            }

            if (saveSession)
                __xx_xxx_x_xx_x__xxxx_._xxx_xx____xx__x_x();

            __x___x_x__xxxx_xx_x___x.__xxx_x___xx_x__x_x____x(true);
            if (cleanExit & notifyServer && CanUseServices) __xx_xx_x_x_x__x___x___._x_xxxxxx___x__x_xx___();
            // EndSession runs last, after the optional save and the optional server notification.
            EndSession(cleanExit, stopCore);
        }

        /// <summary>
        /// Records how the session ended. The running flag that StartAsync reads as wasRunning is
        /// cleared, and the flag read as lastExitClean takes cleanExit, so the next launch's
        /// recoverSession test sees this exit. The core is stopped through BrainManager only when
        /// stopCore is true.
        /// </summary>
        public static void EndSession(
                   bool cleanExit,
                   bool stopCore
                   )
        {
            Host.__xx___xxx___xxxxxxxx__x<WelreLio._xxxxx_____xx_xx__x_xxxx._x__xxxxx__x_xxxxxxx_x>()._xx___x___xxx___xxx_x_();
            Settings.__x___xxxxxxx__xx_x_x_ = false;
            Settings._x_x____x_xxxxxx______xx = cleanExit;
            if (stopCore)
                BrainManager._xxx____x_xxx_x_x___x__();
        }

        /// <summary>
        /// Returns true at once when the StartupChecks test is false. Otherwise it asks with two
        /// buttons and returns true only if the chosen button's text equals the close button's
        /// localized text.
        /// </summary>
        public static bool ConfirmClose()
        {
            if (StartupChecks._xx__xx_xxx__xxx__xxxxx())
            {
                var closeButton = Localization.GetText(Decode("o\\W,)!2s%\u001B\u0002\u0015éäïáõÌÄ\u009FéÊ¯¹", "ñ\u0098î²-\u0096"), 0, false);
                var details = StartupChecks._x_x_xxxxxx_x_x_x_xx_xx();
                if (Dialogs._xxxx_x_x_x___xxxxxxx__(
                        Localization.GetText(Decode("O{xLHI\u001Bl1%2=,\u0015!\u001D\u001DçîåöìÁ\u0082çÓµ¤ª", "\u0002ÀqÖ*â"), 0, false),
                        string.Format(Localization.GetText(Decode("ïÁÁ¹ÁÁ·î¹·º´ò²º¾ª°þ²ª¶È¦²¯£»ª«ª±ºµðô¼ÖÛçëçë¥²\u0081\u0084M", "ÙÉééÙÉÉÜÙÉݨ¥ÞɤäéÈ¥ªÌÝÉɨáѨ¥èéȨ᩶Ý՝¿"), 0, false), details),
                        new[]
                        {
                            closeButton,
                            Localization.GetText(Decode("suFuvr¡yz\0VaFMEQ³­´¾½¸üàìèöíÝññ\0zwvsw~xÄÓÖÀÒ\u008Cáâßä³ÀÊ¿Ì¤ÀÇÑÊ", "\u0087åù_\u0015¸\u009CÉ`m\u0011-ä\u0015¹°\u008Eè\u0015\u009Aû"), 0, false)
                        }) != closeButton)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without closing anything when ConfirmClose is declined. Otherwise it
        /// closes the session, logs the version line framed by a row of repeated characters as long
        /// as the message, and calls Xwt.Application.Exit. The default refreshLicense of true makes
        /// an ordinary ShutDown copy the current brain's account info into Settings; several
        /// startup exits pass false instead.
        /// </summary>
        public static bool ShutDown(bool saveSession, bool cleanExit, bool stopCore, bool refreshLicense = true, bool notifyServer = false)
        {
            ActivityTracker?.__xx_xx__x_xxxxx_x_x_x__();
            if (!ConfirmClose())
                return false;

            CloseSession(saveSession, cleanExit, stopCore, refreshLicense, notifyServer);
            var exitKind = cleanExit ? "" : Decode("", "");
            var message = Decode("ðÃ×û²¦§»üË\u009C", "\\©}!6HÉ") + Assembly.GetEntryAssembly().GetName().Version + Decode("ò", "\u000Bô\u000FÌäç:") + exitKind + Decode("K\u0005\u0018ó§ýàÿÀÏÂËÙ³¡¸¢Â\u008A\u009C\u0098\u008Dci:", "");
            var builder = new StringBuilder();
            for (int i = 0; i < message.Length; i++) builder.Append(Decode("Í", "yêÅÄGúÐ"));
            Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("\u0099", "") + message + Decode("\u0008", "\u008Fmß%Á[") + builder.ToString() + Decode("Ðëâ", "z!(\u0017\u0086o*2"), Array.Empty<object>()));
            Xwt.Application.Exit();
            return true;
        }

        public static bool IsStarted { get; private set; }

        /// <summary>
        /// Falls back to the raw enum value 5 when the brain is null or its account info cannot be
        /// read.
        /// </summary>
        public static AccountKind GetAccountType(Brain brain)
        {
            if (brain != null)
            {
                var account = GetBrainAccount(brain);
                if (account != null)
                    return account.AccountType;
            }
            return (AccountKind)5;
        }

        /// <summary>
        /// Looks the account up through BrainManager by the brain's id and the HostPlatform value,
        /// returning the item only when the result reports success. A null brain, an unsuccessful
        /// result or any exception gives null, and exceptions are logged with the brain id. Callers
        /// check for null rather than catching.
        /// </summary>
        private static AccountInfo GetBrainAccount(Brain brain)
        {
            if (brain == null)
                return null;
            try
            {
                var result = BrainManager.__x_x_x___xx_x__xx__xxx_(brain.__x_xx_xx_x__xx_xxxxx__x)._x____x_x_x___x_____x_xx(HostPlatform.___xx_x_x__x_xx__xx__x_);
                if (result.___x_x_x_______x_x_x_x__())
                    return result.Item;
            }
            catch (Exception ex)
            {
                Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(Decode("³\u0085ficnHGA\u0016^%>51\u0014G\u0019\u001D\u0015ïï±ìíßÄÚÜâ½¿÷«\u0095\u0088\u0092\u008Eg)qt}JY]Na!!02D\r\u001D\u000B\u00A0òýðî\u0083ãõ\u0098", "öZ\u0087\u001E~") + brain.__x_xx_xx_x__xx_xxxxx__x + Decode("PQ", "wâIÆú^\u008F£Ö¯\u0001dK") + ex, Array.Empty<object>()));
            }
            return null;
        }

        /// <summary>
        /// Uses the same lookup as GetBrainAccount and passes a successful item, the brain's
        /// ___x_x___xx_xxxx__xxxx_ value and refresh to a static registration call. Failures are
        /// logged and swallowed, so the loop in StartAsync's background task continues with the
        /// remaining brains after one fails.
        /// </summary>
        public static void RegisterBrainAccount(Brain brain, bool refresh = false)
        {
            try
            {
                var result = BrainManager.__x_x_x___xx_x__xx__xxx_(brain.__x_xx_xx_x__xx_xxxxx__x)._x____x_x_x___x_____x_xx(HostPlatform.___xx_x_x__x_xx__xx__x_);
                if (result.___x_x_x_______x_x_x_x__())
                    _xx_xxx_xx_xx__xx_x__x_x._xxxx__xx_x__x_x_xx___(result.Item, brain.___x_x___xx_xxxx__xxxx_, refresh);
            }
            catch (Exception ex)
            {
                Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(Decode("9ûéôèëÏÂÚ\u009B¡¨¥°¶\u0091Ì\u0084\u0092keu7jWUZT&h;9}\u0011\u001B\u0016\u0018ôâ®ôÿÀÅÄÖËæ¤º½\u008DÉ\u0096\u0098\u008C&xg~P\tys\u001E", "") + brain.__x_xx_xx_x__xx_xxxxx__x + Decode("áÂ", "tÅRO-]\"°ÞÁ6P¡öÒ\u0094") + ex, Array.Empty<object>()));
            }
        }

        /// <summary>
        /// Startup runs in a fixed order. It publishes services and handlers, gates older builds,
        /// handles a version change and prepares setup. It then records crash-detection state,
        /// shows the splash, loads brains and handles load failures, and unpacks archives. Next
        /// come chain processing, an optional macOS sync, the brains-folder lock check and the
        /// choice of current brain. Finally it starts recovery and background work and sets
        /// IsStarted. Early returns leave IsStarted false and onStarted uninvoked, and exceptions
        /// from awaited steps go to the handler at the end.
        /// </summary>
        public static async Task StartAsync(_xx_xxx_xx_xx__xx_x__x_x host, WelreLio.Core.IDependencyResolver resolver, Action onStarted)
        {
            var banner = Decode(")1LwCoFZ+'p\u0013;\u0016\u0007\u0007\u0015ñ¨Ùóï×ÂÝ×à", "]\u00A0¶U\u0084v\u009Eo") + Assembly.GetEntryAssembly().GetName().Version + Decode("²º", "");
            var underline = new StringBuilder();
            for (var i = 0; i < banner.Length; i++)
                underline.Append(Decode("Ý", ""));
            Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("~q\u0088", "") + underline + Decode("§", "b)\u008B\u0096Þ,[t\t") + banner + Decode("R", "<esC") + underline + Decode("\u0095", "\u009FI÷¾®"), Array.Empty<object>()));

            // Defaults used if startup stops before Settings is read. The real values are copied
            // from Settings before StartAsync overwrites those settings for the new run.
            var wasRunning = false;
            var wasStable = true;
            var lastExitClean = true;
            var crashCount = 0;
            _x__xx__xx__xx____x_xx_ splash = null;

            try
            {
                // These static properties are filled before anything else uses them.
                // CommonServices resolves PlatformInfo separately for its constructor argument,
                // ahead of HostPlatform being assigned at the end of this block.
                Host = host;
                DesktopUtilities = resolver.__xx_xx_xxxx___xx_x___x<INativeDesktopUtilities>();
                AppFolders = resolver.__xx_xx_xxxx___xx_x___x<WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IFilePathResolver>();
                UserFolders = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._xx_x_xx_x_xx___xxx__x_x>();
                Configuration = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._x_x__xxx_x____xxx_x_xx.__xx_x_xxx__xxx__x_x_x_.____xxx_xx_x__x_xx_xxx_>();
                Settings = resolver.__xx_xx_xxxx___xx_x___x<___xx_x__xx_xx___xxx_>();
                CommonServices = new WelreLio.___xx_xxx_________xx_x__.____x_xxxx_xxxx__x__xxx_(resolver.__xx_xx_xxxx___xx_x___x<PlatformInfo>().___xx_x_x__x_xx__xx__x_);
                BrainManager = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._x_xxx_x__x_____xx__xxx>();
                Tools = new _x____xxx__xxxxx_xx____x();
                Helpers = new _x___xx_____xxx_x___xxx();
                NavigationService = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx.___xx__xxx__xxxxxxxxxx_.____xxx__xxx__xxxxx_x_x>();
                SessionService = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._x_x__xx_xx_xxxxx_xxxxx_>();
                Dialogs = resolver.__xx_xx_xxxx___xx_x___x<WelreLio.___xx_xxx_________xx_x__._xx_x_xx_x_x_xx____xxxx>();
                StartupChecks = new _xx_x___x_____x_x_x__x_();
                WindowServices = new __x_x_x_xxxx_x_x_x__xxxx();
                LocalServices = new _____x_xxx___x_x_x___xx_();
                ClientServices = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._x_xxxxxx_xx_x_xx__xx_xx>();
                ImportService = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._x___xxxxx_xxxxx__x__x_>();
                Updater = resolver.__xx_xx_xxxx___xx_x___x<WelreLio.___xx_xxx_________xx_x__._xx___xxx_xxxxx____xxxx_>();
                NotificationService = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx.__xx__xxxxxx_xxxx_>();
                HostPlatform = resolver.__xx_xx_xxxx___xx_x___x<PlatformInfo>();
                // Both dialog events share OnMessageRequested, and navigation requests go to
                // OnNavigateRequested; no handler is removed anywhere in this class.
                Dialogs.__xx__x_xxxx___x__xx___ += new EventHandler<WelreLio.___xx_xxx_________xx_x__.__x_xxxx____x_x_xx___>(OnMessageRequested);
                Dialogs.____x_xx__x__xx___xxx__ += new EventHandler<WelreLio.___xx_xxx_________xx_x__.__x_xxxx____x_x_xx___>(OnMessageRequested);
                NavigationService.__xxx_xx_x__xx___xx____ += new EventHandler<WelreLio._xxxxx_____xx_xx__x_xxxx.__x__xxxxx___xx____xxxx_>(OnNavigateRequested);

                // Blocks a build older than the version recorded at the last launch. TryParse
                // leaves serverVersion null for a missing or bad value, which skips the check, and
                // development builds are never blocked. The shutdown is a clean exit with no save,
                // core stop, license refresh or server notification.
                Version.TryParse(Settings._xxx_x_x_xxx__xx_xx___, out var serverVersion);
                var appVersion = Assembly.GetEntryAssembly().GetName().Version;
                if (serverVersion != null && serverVersion > appVersion && !IsDevelopmentBuild)
                {
                    Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(
                        Decode("VU?Gk'otY;Snp5#-", "ß=¼\u0012\u0013|\nª") +
                        serverVersion +
                        Decode("\u000B\u000Ce_3;&93D", "=ÏÜ;\u001E\u0095Úáó") +
                        appVersion, Array.Empty<object>()));

                    Dialogs._xxxx_x_x_x___xxxxxxx__(
                        Localization.GetText(Decode("", "\u0086Ï¼Hµ5\u0093ðG"), new[] { serverVersion.ToString() }),
                        Localization.GetText(Decode("ãßÆÔ°ç\u009D¾°\u008C\u0081\u0086\u0097TlbdwJBa_0=&$8\0", "¨d\u008Dãáíë\u0004\u008A;µ±®°úÝ\u000B\u0016XÕnå§öšg¡=-"), 1, new[] { appVersion.ToString(), serverVersion.ToString() }),
                        new[] { Localization.GetText(Decode("ÃýûâòÊ\u0085ýò", "B\u0014r¸\u0099²¹,\u00A0A"), 0, false) });
                    ShutDown(false, true, false, false, false);
                    return;
                }
                // The stored value becomes ClientVersion whatever the running assembly version is,
                // and the next launch compares its own assembly version against it.
                Settings._xxx_x_x_xxx__xx_xx___ = ClientVersion.ToString();

                // Read once and cleared immediately, so the prompt appears at most once per
                // recorded value. When it differs from the running version and the user picks the
                // restart button, a helper receives a decoded text plus the previous version on
                // the application thread. The text differs between macOS and other platforms, and
                // the app then shuts down.
                var previousVersion = Settings._____xxx______xxxx___x_x;
                Settings._____xxx______xxxx___x_x = null;
                if (previousVersion != null && previousVersion != appVersion)
                {
                    Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(Decode("g]DW+*1#7\n\u0002S\ràû¯üè×ß\u0092Ì°£¯¡¹\u0087Ê\u0093\u008Dt'j|zEOC]Q2m\">\u0010\u001A\u0019\u0018\u0010¥èöîÄËÛÓÙä¾¢¶\u008EÇ\u009C\u0090\u008Fpj`m\u000E\u0007bTO7j'=-\u0015\u0004\u001B\u0015¢üàóÿÑÉ×\u009Aµ§õö", "!;G\u0082üT\u00A0gÛçX\u008Fq\u0002\u00AD\\-Ä") + previousVersion + Decode("", "") + appVersion, Array.Empty<object>()));
                    var restartButton = Localization.GetText(Decode("", "ÀEA\u0015M"), 0, false);
                    if (Dialogs._xxxx_x_x_x___xxxxxxx__(
                            Localization.GetText(Decode("/\u0003\n\u0010ô£ÒúËÅÕÓêª\u0099£¾\u0080\u009C\u008A¢\u0092KidLDZ\\_R*", "ÅÒnc¿"), 0, false),
                            Localization.GetText(Decode("´\u008Arh|;ZBC]][\u0012\"\u0001+\u0006\u0008\u0004\u0012*êÂöí÷ÍÝÅÔ«¥", "@\u0003«\u0003e~lìjI;"), 1, false),
                            new[] { restartButton, Localization.GetText(Decode(".\u0006\u000Eõçá¸ÞÅÅÑÜ¬", "¨G=?èö¦\u008AR?\u009E"), 0, false) }) == restartButton)
                    {
                        Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            if (PlatformInfo.IsMac)
                                __x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(Decode("ùìëÖÞ\u008E\u0094í½¸²¼\u0097\u008D\u009A\u0094,j\u007Fz1ACDT-'.2p\t\n\u0011Tõ÷êôèÆ\u0095Ç\u0085", "") + previousVersion.ToString(), true);
                            else
                                __x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(Decode("CFM04tzs\u0017\u0002\u0014\u001A\rçäúµÁÆÝ\u0098Úª»½¶\u008E\u0089\u008BÛ\u008AlbwuV[\u0002CM *&<_\u0011S", "") + previousVersion.ToString(), true);
                            ShutDown(false, true, false, false, false);
                        }, true);
                        return;
                    }
                }

                // A stored value, when present, is copied to Updater and logged as a warning.
                if (Settings.________x_x___xx___xxxx != null)
                {
                    Updater._xxx_x__x____xxx___xxx__ = Settings.________x_x___xx___xxxx;
                    Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(
                       Decode("", "R¼UrO\u0091LÌÕ«Zé"),
                       new object[] { Settings.________x_x___xx___xxxx }));
                }

                // The value from DesktopUtilities is kept in a static field and reused in the log
                // line and in the dialog shown when the HostPlatform flag below is set.
                __x_xxx__xx__xx__x__x__._xxx_xx_x_x__x_x_x____xx = DesktopUtilities._x_x_x_x__x___xx_x_xxxxx();
                var appiconBase = PlatformInfo.IsWindows ? Decode("ØÿóÀÄÅÊ", "¿À\u009Crª\u009F\u00145\u000B4ÁÁù]") : Decode("®«²\u0097\u008C", "\u0010S\u0011OLA¶_íÆ");

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(
                    appiconBase + Decode("\u001Fkm", "¹?LÀú¡÷bá") + __x_xxx__xx__xx__x__x__._xxx_xx_x_x__x_x_x____xx, Array.Empty<object>()));

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "8¨´·\u0097r\u000BÂDûp") + Settings.__xx_x_x_x___x____xxx_, Array.Empty<object>()));

                if (HostPlatform._xxx_x_x__x__x_xx___x___)
                {
                    Dialogs._xx_x____xxxx_x_x____xx(
                        Localization.GetText(Decode("x69=+N2\0\u0006\tóúþêëÃÉûË§»±£·\u008B\u008B\u00A0\u0083q}uz", "\u0083µÑýæËúõÖîã"), 0, false),
                        Localization.GetText(Decode("", "\u0083¥Ê³\u0080Û"), 1, new[] { __x_xxx__xx__xx__x__x__._xxx_xx_x_x__x_x_x____xx }));
                    Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(Decode("çþÑ) ;25\u000C\u0007\u001E\u0011hcz}tOFYP«¢¥¼·\u008E\u0081\u0098\u0093êíäÿöÉÀÛÒ\nR@FIsz~jk\u0003\tt\u00142,\"6*ÌÂÔºòñüâø\u0089ë\u0096\u009C´¢\u00AD¡¹@\u0001", "2gêi¯ $bÅ?") + __x_xxx__xx__xx__x__x__._xxx_xx_x_x__x_x_x____xx + Decode("", "½ÛzP=C"), Array.Empty<object>()));
                }

                if (PlatformInfo.IsWindows && DesktopUtilities._xx___xx_xx_xxx_xx_xxxx())
                    Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("àÎÆÜ£³«±ü\u0090\u009E\u0090\u008Atr~5}P\nP\\R/#=(\u0016\u001B\u0011\u0003\u0011÷¢³ÓÆÆÀÄÔª¬ü", "nP<©Õaä\u0004"), Array.Empty<object>()));

                var brainsFolder = GetBrainsFolder();
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("\u0017#<.A*\u001D\u0017\u0014êø²ÝÉÕËÖÈ¬¸¨âÿ", "-;¦6z5×\\") + brainsFolder, Array.Empty<object>()));
                // The same native folder check that MoveBrainsFolderAsync uses to warn before
                // moving. Here a positive result for the current brains folder is only logged as a
                // warning.
                if (Host.__xx___xxx___xxxxxxxx__x<WelreLio._xxxxx_____xx_xx__x_xxxx.INativeClientUtilities>()._x_x_xxxxxx____x_xx__x(brainsFolder))
                    Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(Decode("?6i`{x", "Â³Qm£\u000C8,") + brainsFolder + Decode("ñ±¬Æ\u0089\u0091\u008Ffie}{\u0006LG\u001B#i\"23\n\u0018\u0016Zñéûþ½\u008E\u0081\u0098³êíäõ\u0088\u008B\u0083\u0082Øit.[Sw\nc}|\t\0\u0019\u001E,-53^¯¦¹\u0090", "\u0093µà§ÆÓ\u0005}#2o·g"), Array.Empty<object>()));

                if (PlatformInfo.IsWindows)
                {
                    __xxx___x__xx__xx__x_._x___xx_x_x__x__xx______();
                    DesktopUtilities.__xx__x_x___x__xx_x_xx_x(Settings.__xx_x_x_x___x____xxx_);
                }

                // RunSetup starts from a stored setting and is forced on when a second setting and
                // a native check both hold. The setup calls then run when RunSetup or another
                // native check is true.
                RunSetup = Settings._xx_xxxxxxxxx___x_x_xx__;
                if (Settings._x_xx_______x_xxx_xx_x_ && DesktopUtilities.__x_xxx_______xxx____x())
                    RunSetup = true;
                if (DesktopUtilities._x__xxx___x_x_x_xxx__x() || RunSetup)
                {
                    __xxx___x__xx__xx__x_._x__x_x_xx_x_xxx_xxx____();
                    WelreLio._xxxxx_____xx_xx__x_xxxx._x___xx_x_xxxxxx____xx_._x_xxxxxxx_x_____x__xxx_.__x___xxxx_xxxx__xxx_x__();
                }

                // The previous run's state must be read before the two writes below overwrite it.
                // The running flag is set and the stable flag cleared for this run; EndSession and
                // the sixty-second timer later change them back.
                ShowWelcome = Settings.____x___x___x__x_x_xx_;
                wasRunning = Settings.__x___xxxxxxx__xx_x_x_;
                wasStable = Settings._x___xx_xxxx_x___x__x_;
                lastExitClean = Settings._x_x____x_xxxxxx______xx;
                crashCount = Settings.___x_x_xxxx_x_________x;
                Settings.__x___xxxxxxx__xx_x_x_ = true;
                Settings._x___xx_xxxx_x___x__x_ = false;
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("", ""), Array.Empty<object>()));

                // The splash text and its last constructor argument depend on whether the core
                // reports ready. The license status text and the message stored in Settings are
                // shown with it.
                var isCoreReady = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._xx_x__xx_x____xx_xx__xx._x________x__xxxxx_x_x_>().__xxx_____x_xxx__xx___();
                var splashMessage = isCoreReady
                    ? Localization.GetText(Decode("", ""), 0, false)
                    : Localization.GetText(Decode("\u0001%26\u000E\u000FA7\u001Fëþæ·éÉÇÁÕ¢¦¸¢¶\u0088\u008A", "ure÷\u009C\u0088nªÓ"), 0, false);
                splash = new _x__xx__xx__xx____x_xx_(LicenseStatusText, Settings._______x_xx_x_xx__x_x___, true, splashMessage, !isCoreReady);
                ((Xwt.WindowFrame)splash).Show();
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("¨gzdxl@aVN \u000C.\"<", "\u0084¬×ñcþ"), Array.Empty<object>()));

                // If this BrainManager call fails, the app shuts down at once, before any brain
                // count is taken.
                if (!BrainManager.____x_x_x_x______x__())
                {
                    ShutDown(false, true, false, false, false);
                    return;
                }

                // Counted before load failures are handled. showStartWindow later uses this count,
                // so a count of zero here leads to the start window.
                var brainCount = BrainManager.___x_x__x__xxxxxxxxx_xxx();
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("", ""), Array.Empty<object>()));

                BrainManager._xx___x__xxx__xxxx___x_();

                // Runs a blocking core call on a thread-pool thread while awaiting. Its exceptions
                // are caught and logged inside the task, so the await itself does not throw and
                // startup continues.
                await Task.Run(() =>
                {
                    Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "\u0018¨Vo¿Ãâ\u0082^"), Array.Empty<object>()));
                    try
                    {
                        resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._xx_x__xx_x____xx_xx__xx._x________x__xxxxx_x_x_>().__xx_x___xxx_xxx_xxxx();
                    }
                    catch (Exception ex)
                    {
                        Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(Decode("°§¦sîÊ·OåÛ\u0080iÑ▃3p|$íÐÇ", "\u0007Só\nýr&íÅ¨") + ex, Array.Empty<object>()));
                    }
                });

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("VntkETFvP*/?,\u001D\u0014\u000C\u001D\u0015ñ", "töè¯"), Array.Empty<object>()));
                BrainManager._xxx_xxx_x_____xx____();

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("°\u0095odqyzhM][&-=x\u0014\n\u0002\u0006\u0010áëçïù", ""), Array.Empty<object>()));
                _xx__xx_x__x___xx__xxx._xx____xx_xxx_x_xxx_x_();

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("cNF{!#\u000C'=\n\u00045\u0019\u000BçÉýéÇÊÄØÌ¬©\u00A0", "è¢\u000C\u008C\u0016|<OÄ÷Ù¶"), Array.Empty<object>()));

                // Only when the failure count equals BrainManager._x__x__xxxxxxx___x_x__xx.Count
                // does the user get the choice of picking another folder or quitting. A partial
                // failure lists the failed names, joined by a decoded separator, in a message.
                var failedBrains = BrainManager._x_xxxxx_x_______x_x_xx();
                if (failedBrains.Count > 0)
                {
                    Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(
                        Decode("^ESlTX\u00018011\"\u000C\0\u001AÆàâòýÑÃÁÓ¤»ï°²\u0091\u0085\u0096Ù", "ÃG¸gl! 2ÖÈáÿÞÜÚЬ²¿µÞÕ¸³Š") + failedBrains.Count
                        + Decode("\u009B\u00A0¨´", "*#º³uuPÚ"), Array.Empty<object>()));
                    splash.__x__x_____x__xxx_xxxxx();
                    if (failedBrains.Count == BrainManager._x__x__xxxxxxx___x_x__xx.Count)
                    {
                        Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(
                            Decode("ý\u0082ç¨¼°\u0086\u0099Ñ\u009Bhbm~<P_\\U^44n{!\u0006\u0005\u001B\u001Aë«çºÇÁÁÒ\u009D¥¥«ù\u0096\u0086\u0082\u009C\u0098$i`xII\u0003Q^c,84:F\u0004\u001A[ù¹í¹¾äßØÓ¯¯ï¢µ\u0081Ë\u0087\u008Adz/br\u0004XWU%$:u(\u000B\u000FQ:\rçäúè\u0082ÅßÔß±¥¼´ÏÆÁ", "R÷g\u0008\r"),
                            new object[] { GetBrainsFolder() }));
                        var result = Dialogs._xxxx_x_x_x___xxxxxxx__(
                            Localization.GetText(Decode("", "06\nð*\u0099"), 0, false),
                            Localization.GetText(Decode("ëÂÖ×«¿\u0095µ\u008D\u008C\u008A\u0084¾mipq\u000FmABT6.\u00146\u000C\u0003\u000B\u00071êùâññÁ", ""), new[] { GetBrainsFolder() }),
                            new[]
                            {
                                Localization.GetText(Decode("", "dïî\u000Eé=A"), 0, false),
                                Localization.GetText(Decode("\u000B\"67\u000B\u001F5\u0015íìêäÞÌÎÑÒî\u0094«¹¹\u0080\u009E³\u008Aan`fZLFU]M", "bÕÅKO\u009Cs(rÅ,üÍ§q"), 0, false)
                            });
                        // The dialog returns the chosen button's text, so the branches compare it
                        // against localized strings.
                        if (result == Localization.GetText(Decode("HcyvH^rT.-5%\u001D\r\t\u0010\u0011¯ÛêúøÇßðË¡®\u00A0¦\u009A\u008C\u0086\u0095\u009Dr", "˽ØçÀí\u0000º±º~ûÍéóîéäõïÎÏðñÁêï¿¾ëÀãÉËÌĸ̺"), 0, false))
                        {
                            var folderBrowser = new Xwt.SelectFolderDialog(Localization.GetText(Decode(
                                "¨\u009A\u009Bnfw9NWIU_3-!58\u0017E!\u001CìâíáÞÑËØÖÌ\u0080¢¸¿\u0087\u009B´\u009E\u009FjbsOK]\\R",
                                "*TJ$øa!-\u0098"), 0, false));
                            // Cancelling the folder browser returns from StartAsync, so the rest
                            // of startup, including IsStarted and onStarted, is skipped.
                            if (!folderBrowser.Run(__x___x_x__xxxx_xx_x___x.Current)) return;

                            var targetDir = folderBrowser.Folder;

                            // afterLoadFailure true lets MoveBrainsFolderAsync switch to a folder
                            // that already holds brains even while brains are loaded.
                            await MoveBrainsFolderAsync(targetDir, true);
                        }
                        else if (result == Localization.GetText(Decode("", "1R¸?¡1Ý$»ì"), 0, false))
                            ShutDown(true, true, true, true, false);
                    }
                    else
                    {
                        Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(
                            Decode("r\u007Fd-;5\u0005\u0014N\u0016\u0014æéú¸ìÓÀÙÚ°°ê÷¥Õ\u0091Ó\u0095w}0xx\u0005W\u0002Ga*=74\nK\u0016\u001B\u00A0áçùùÐ\u008AÐÊÚæ\u00A0½¨\u0091\u0080\u009E\u0090Þi\u007F4uM]\u0010A_)%7t", "×\u0010Ì\u0081\u008FpV\u001BÆk7'%"),
                            new object[] { failedBrains.Count, BrainManager._x__x__xxxxxxx___x_x__xx.Count }));

                        Dialogs._xx_x____xxxx_x_x____xx(
                            Localization.GetText(Decode("?öêû÷ÓáÁÙØ¦¸\u0092°º\u0085\u0086Ú¯j~}}", "ÐKF\u001B\u0087b¡Uid¼\u000C\u0008*åV×\u0088Z"), 0, false),
                            Localization.GetText(Decode("ÉàøÉÉÝóÓ¯®´ª\u009C\u008E\u0088\u0097\u0090-I~msBC@}+'4\u0013?\u0011\r5\u0015íìêäî", "Cs£Öåişº\u0006¦×Ó\u0086ÁЦ\u007F\u0096©&h\u0012rƽåäϼۉУô"), new[] { string.Join(Decode("\u009F±\u0083", ""), failedBrains) }),
                            new[] { Localization.GetText(Decode("", "VEX(6¼*õG"), 0, false) });
                    }
                }

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "#¾G\u00ADØ¶j\u0004\u0003ê"), Array.Empty<object>()));
                resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx.INativeClientUtilities>().__x_xxx__xx__xxx_x_xx__x(GetBrainsFolder());
                resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._x___x_xxxxx_x_x____x_>();
                // Must run before ExtractBundledArchives, which rewrites the version record that
                // both methods compare against.
                RefreshComponentsIfUpdated();

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("°\u0084pyszTe[[X//5\u001A6\u0008\u000C\u0006\u0002Äàüòí", "ôÒÓZe&UW¨>Ý!\u0083·\u001F"), Array.Empty<object>()));
                ExtractBundledArchives();

                // A leftover folder from AppFolders is deleted recursively when it exists. A
                // failure is only logged as a warning, and startup goes on.
                var obsoleteFolder = AppFolders.___x____x_x_____xx_x__xx();
                if (Directory.Exists(obsoleteFolder))
                {
                    Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("\u0086¬¼²ª\u008C\u0082\u0094Úvl}g>CC_^$:o", "") + obsoleteFolder, Array.Empty<object>()));
                    try { Directory.Delete(obsoleteFolder, true); }
                    catch (Exception ex)
                    {
                        Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(
                            Decode("ø¼¨·©\u0094\u008E\u0081\u009BÜsc{uE\u0007JPP&>868F\u0019\u0011\u0016ò©ôþìÀÏÇÕ³±ï\u008D", "\u0096áËÙ̪°ÐÍ`åސõ²·\u0099") + obsoleteFolder + Decode("\0^K", "") + ex, Array.Empty<object>()));
                    }
                }

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "Ét\u0088\tÔv%"), Array.Empty<object>()));

                Ixlerio.EditorOptions._xxx___x___xxxxxx__xxx__ = !Settings.__xx_x_x_x___x____xxx_;
                Ixlerio.EditorOptions._xxx____xxx___xx_x_xx_x = UserFolders.___xxxxxxx_x___xxx___xxx();
                Ixlerio.EditorOptions._xx_x_xxx_xx_x___xx__x = UserFolders.____x_xx_xx____x_x_xx__();
                Ixlerio.EditorOptions.___xx_____xxx____xx_x_xx = true;
                Ixlerio.__x_xx__x_x___xx_xx___x.____xx___xx_xxx_x___.__xx_x_xx_x_____x__xx___();

                // The trial part cannot fire while trialEnd is DateTime.MaxValue, since
                // TrialDaysLeft is then -1. The license part fires for 1 to 7 days left, because
                // LicenseDaysLeft returns -1 rather than 0. Near expiry, the idle wait grows from
                // 200 to 5000 ms and the splash timer from 3500 to 5000 ms.
                var expiresSoon = TrialDaysLeft < 8 && TrialDaysLeft > -1 ||
                                  HasValidLicense && LicenseDaysLeft < 8 && LicenseDaysLeft > -1;
                var delay = expiresSoon ? 5000 : 200;
                var startWindowDelay = expiresSoon ? 5000 : 3500;

                var accountStore = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._x____________x_xx_x_x_>();

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("\u0099\u008F\u0083\u0090¸lxcmoRHPy0(99-", "w\u0002Ü\u0089îè\u0083âk{ÎÙBò"), Array.Empty<object>()));
                // When chains exist, they are processed on a thread-pool thread with the account
                // store resolved above. Otherwise startup waits the short or long delay, so that
                // wait applies only when there is nothing to process.
                var chains = BrainManager.__x_____x_x_xxx__x_xxxx_();

                if (chains.Count > 0)
                {
                    Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("=ééòôâÇÝÄÈ´¿·½¢\u0095\u008F\u009C\u0092w+?9CH[[Hyj", "¾\u0014[P\u0008ö") + chains.Count, Array.Empty<object>()));
                    await Task.Run(() =>
                    {
                        BrainManager._x_x_x____xxxx_x_xx__xxx(chains, accountStore);
                    });
                }
                else
                    await Task.Delay(delay);

                if (PlatformInfo.IsMac)
                {
                    // On macOS the hold flag is read and then cleared before syncing, and set
                    // again only after a sync finishes. A run that stops mid-sync, or a declined
                    // prompt, leaves it false, so the next start asks again. When the flag was
                    // already true, the question is skipped and the sync runs directly.
                    var syncHoldEnabled = Settings._xxxxx_xx_xx__x__xx___x_;
                    Log.___xxx__xxxx__xxx____xxx(LogFormat.___xxx_x_____x____x_xxx_(Decode("{JBI-%5*N#\u00013\u0015ïïÂýþÔÎÜÞ±éí÷", "\u0006XÛí") + syncHoldEnabled, Array.Empty<object>()));
                    Settings._xxxxx_xx_xx__x__xx___x_ = false;

                    var sync = true;
                    if (!syncHoldEnabled)
                    {
                        var syncButton = Localization.GetText(Decode("", "e3½Û\u00029a·S"), 0, false);
                        sync = Dialogs._xxxx_x_x_x___xxxxxxx__(
                            Localization.GetText(Decode("^LHR[[\u0001% ;\u0003\u0004\n%\u0018åùññ\u008EóÇÁÐ¦", "|8;+\u0006svàèß\u0093M"), 0, false),
                            Localization.GetText(Decode("i][#$*\u00124\u0017\n\u0010\u0015åÔëôîÀÂ\u009FõÚµ¾µ¼\u0087", "°\u0093@§ß\u0004\u0092Õ8BgÚË"), 0, false),
                            new[] { Localization.GetText(Decode("\\NFLYY\u0007#\"9=\n\u0008'\u001Eãûóÿ°áÅÀÛ£¤ª\u0085¸\u0085\u0099\u0091\u0091", ""), 0, false), syncButton }) == syncButton;
                    }

                    if (sync)
                    {
                        Log.___xxx__xxxx__xxx____xxx(LogFormat.___xxx_x_____x____x_xxx_(Decode("wU(&(v4\n\u0002\u0006\u0010áë®æùÂØÒÐ\u0091èã", "2\u0083Í¯\u008A³IùmË"), Array.Empty<object>()));

                        // Sync errors are caught and logged inside the task, and the completion
                        // log and flag update still run afterwards.
                        await Task.Run(() =>
                        {
                            try
                            {
                                var folder = GetBrainsFolder();
                                resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx.INativeClientUtilities>()
                                    .__xx____xx_x_________x__(folder, Decode("", ""), true, false);
                            }
                            catch (Exception ex)
                            {
                                Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(
                                    Decode("8üè÷éÔÎÁÛ\u009C´¢¸´ºÆ\u0084\u009A\u0092wcptv\\DZ\\b($#?\u0006\u0004\u001E\u001Fïü¯åøÅÙÑÑúç", "nηà§¿©ÑíÉÆڧ§Ò°Ó¶Ñîé") + ex, Array.Empty<object>()));
                            }
                        });

                        Log.___xxx__xxxx__xxx____xxx(LogFormat.___xxx_x_____x____x_xxx_(Decode("DzrV@Q[\u001E6)2(\u0002\0O\u0001\u001C÷«ñöÍ×ÂÐÈ¦®ÿ", "Ó_\u0019À0+>¢"), Array.Empty<object>()));
                        Settings._xxxxx_xx_xx__x__xx___x_ = true;
                    }
                    else
                        Log.___xxx__xxxx__xxx____xxx(LogFormat.___xxx_x_____x____x_xxx_(Decode("\u0012#&&-\r\u0005\u0015YééçáõÂÆ\u0091ËÚ§¿·³ÌÇÞ", "A.5\u009C4IXÛî@RµVV2"), Array.Empty<object>()));
                }

                // After startWindowDelay the splash is closed. If the trial has expired, a dialog
                // is shown, a helper receives a decoded text, and the app shuts down with a
                // license refresh. The callback returns false.
                __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(startWindowDelay, () =>
                {
                    splash.__x__x_____x__xxx_xxxxx();

                    if (IsTrialExpired)
                    {
                        Dialogs._xx_x____xxxx_x_x____xx(
                            Localization.GetText(Decode("°\u0099ê¿¯¼³\u0089Ñ\u008E±ÆÅĶÄÅ\u008DÕɺÆǹ¨", "~\u0014«ź°åƹЬÃW"), 0, false),
                            Localization.GetText(Decode("kHGH#.5y\u001C\0\u0018\u0012?ùøæäøÀ", "`´vòý·ÆôÝîm\u0005ÿ²"), 1, false),
                            new[] { Localization.GetText(Decode("ëÅÃÊª¢ý\u0095ª", "§×®üÓ®ý"), 0, false) });

                        __x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(Decode("", "ÞÊÈΦçÒáÜ¢ëÜ©"), true);

                        ShutDown(false, true, false, true, false);
                    }
                    return false;
                });

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("\u000B\u0001\u0019\u001B\u001Fùîàò¼ÂÉÒÝÌµí\u00A0´Â", "\u00A0R\u001ELe;#\u001B}") + GetBrainsFolder() + Decode("è", ""), Array.Empty<object>()));
                // File.Open with only FileMode.Open requests read and write access with no
                // sharing. Opening and at once closing the lock file therefore fails while another
                // process holds it. On failure the user sees a platform-specific message naming
                // the brains folder, and the app exits through Xwt.Application.Exit without
                // calling ShutDown.
                try
                {
                    var lockFile = Path.Combine(GetBrainsFolder(), FileTools.____x_x__x_xx__xxx__);
                    if (File.Exists(lockFile))
                        using (File.Open(lockFile, FileMode.Open)) { }
                }
                catch (Exception ex)
                {
                    Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "¤«ã·aëùì±зÊò²¾O؉±ô¶¥ÿͿϧ³MĉèÂIÙÅÅÀÑÌÕÍÓ") + GetBrainsFolder() + Decode("T¡Í÷õøÔßÛÖ®ýî", "") + ex, Array.Empty<object>()));
                    var messageKey = PlatformInfo.IsMac
                        ? Decode("ÉáèÎÚ\u0081ðÜ\u00AD§·½´\u0088¯\u0096\u009Faxa[RFG[O\u0005%=<:\u0014 \u0015\u0018", "\u0005×cLáù/Üñ")
                        : Decode("", "");
                    Dialogs._xx_x____xxxx_x_x____xx(
                        Localization.GetText(Decode("", "'S-\u00ADñ"), 0, false),
                        Localization.GetText(messageKey, new[] { GetBrainsFolder() }));
                    Xwt.Application.Exit();
                    return;
                }

                // The start window is shown when no brains were counted or
                // Settings.__x__x_x_xx__x_xxxxx__ is false. Otherwise an invalid license brings up
                // the purchase dialog right away.
                var showStartWindow = brainCount == 0 || !Settings.__x__x_x_xx__x_xxxxx__;
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("ðâþíóÂþÜÔµ\u0088¥£¶\u0080\u0082\u0087\u0093ahd~qKhZ[-'(v", "") + showStartWindow, Array.Empty<object>()));
                if (!HasValidLicense && !showStartWindow)
                    ShowPurchaseDialog(null, false);
                if (showStartWindow)
                {
                    // A 100 ms timer closes the splash and opens the start window unless the
                    // static flag on _xxxx_x_xx___xxx_______x is set.
                    __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(100, () =>
                    {
                        splash.__x__x_____x__xxx_xxxxx();
                        if (!_xxxx_x_xx___xxx_______x.__x__xx_______xx__xxx_xx)
                            ShowStartWindow(true);
                        return false;
                    });
                }

                // A remembered brain id that matches no flagged brain is reset to the default id.
                // SingleOrDefault throws InvalidOperationException if two brains share that id.
                if (BrainManager.___xxxx_x__xx____xxx.SingleOrDefault(brain => brain.__x_xx_xx_x__xx_xxxxx__x == Settings._xxxxxxx_x_xxx_xxx__x_ && brain.___xxxx_xx_xx__xx_xx_x_) == null)
                    Settings._xxxxxxx_x_xxx_xxx__x_ = Brain._xx__xxxx__x_xx_x_x_x_;

                // With no usable remembered brain, the first flagged brain of kind
                // __xx_x_x_xx___x___xx______ is chosen. Failing that comes
                // __x__________xx_xx___x__, then ___xx_x__x___x_______x, then any flagged brain;
                // with none, the setting keeps the default id. Each fallback calls GetAccountType
                // again, repeating the account lookup per brain.
                if (Settings._xxxxxxx_x_xxx_xxx__x_ == Brain._xx__xxxx__x_xx_x_x_x_)
                {
                    var availableBrains = BrainManager.___xxxx_x__xx____xxx.Where(brain => brain.___xxxx_xx_xx__xx_xx_x_).ToList();
                    var bestBrain = availableBrains.FirstOrDefault(brain => GetAccountType(brain) == AccountKind.__xx_x_x_xx___x___xx______);
                    if (bestBrain == null) bestBrain = availableBrains.FirstOrDefault(brain => GetAccountType(brain) == AccountKind.__x__________xx_xx___x__);
                    if (bestBrain == null) bestBrain = availableBrains.FirstOrDefault(brain => GetAccountType(brain) == AccountKind.___xx_x__x___x_______x);
                    if (bestBrain == null) bestBrain = availableBrains.FirstOrDefault();
                    if (bestBrain != null) Settings._xxxxxxx_x_xxx_xxx__x_ = bestBrain.__x_xx_xx_x__xx_xxxxx__x;
                }

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("8îàõùêöÕÝÙ\u008Eº¬¾¸\u0097\u009F\u0080\u0098ug}6TJBFP!+'/9", "Á>µÅ,"), Array.Empty<object>()));
                // CanUseServices is passed as a lambda, so it is evaluated whenever the navigation
                // service asks, not once here. Each callback for a brain id runs on the
                // application thread.
                resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx.___xx__xxx__xxxxxxxxxx_.____xxx__xxx__xxxxx_x_x>().___x_x____x___x___x__xx(() => CanUseServices,
                        brainId => Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            __x___x_x__xxxx_xx_x___x._x_xx_xxxxx__x_xx___x(brainId, null, out WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x thought);
                            _xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx._x__xx__x_xx_xx__x_x_xx>()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx));
                        },
                        true)
                );

                // CurrentBrainId takes the chosen brain before OnBrainOpened is subscribed.
                // Brain-opened events from this point on change it through OpenBrain.
                CurrentBrainId = Settings._xxxxxxx_x_xxx_xxx__x_;
                WelreLio._xxxxx_____xx_xx__x_xxxx.___x_x__xxxxxxxxxxx__x_x._x_xx_x__xx___xxxxx____ += new EventHandler<WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxxxx_xx__xx_xx___x>(OnBrainOpened);

                // && binds tighter than ||. The app recovers when the last run was still marked
                // running but never reached the sixty-second stable mark. It also recovers when
                // the last run did not exit cleanly and fewer than five crashes are counted. For
                // example, running true with stable false recovers regardless of crashes. An
                // unclean exit with a count of 5 recovers only through the first clause.
                var recoverSession = wasRunning && !wasStable || !lastExitClean && crashCount < 5;
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(
                    Decode("", "LYYÅË)\u0092") + recoverSession +
                    Decode("9AW^YU +%10\u0008:\u0015\u0008Ðüþù÷ËË\u0089", "§ûzú¹¥") + wasRunning +
                    Decode("/wmTG[Z!3':20\u001F\u0003\u000E\u0016ðèðÖËÇÙÚß©\u0098º·\u0084ÒÏ", "") + wasStable +
                    Decode("Å\u0080\u0092\u0089vLh~jrM@t.:\"71^", "") + lastExitClean +
                    Decode("n9=\u0010\u001E#\r\u0011ÒäùþñÌÓØÐ¡¿é", "\u0019aüÖ é\u0099\rW") + crashCount, Array.Empty<object>()));

                __xx_xxx_x_xx_x__xxxx_._x____xxx__x_x_xx_x_xx_x(recoverSession, showStartWindow);

                // Sets the stable flag after StabilityDelayMs (60 seconds). If the process ends
                // before then without EndSession, the next start sees running true and stable
                // false.
                __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(StabilityDelayMs, () =>
                {
                    Settings._x___xx_xxxx_x___x__x_ = true;
                    return false;
                });

                // Fire-and-forget tasks hand their exceptions to TaskLogging instead of being
                // awaited, so those errors never reach the catch at the end of StartAsync.
                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    __xxxxxxx__x_x__xxx_x___.__x_x_xx__xxxxx_xxx__x();
                }));

                onStarted?.Invoke();

                WelreLio.___xx_xxx_________xx_x__.__x__x_x_xx_____x____x.___xx___xx_xxxx__xx_xxxx += new EventHandler<WelreLio.___xx_xxx_________xx_x__._x___xx__x_xxxx_x__x_x__>(OnSettingChanged);

                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    // Waits ten seconds on a thread-pool thread, then creates the ActivityTracker
                    // and asks the service which of the window-linked brains are in use. It then
                    // registers every brain whose __xx____x_x_x____xxxxxxx is not Guid.Empty.
                    // OrderBy on a bool puts false first, so the current brain is registered last.
                    Thread.Sleep(TimeSpan.FromSeconds(10));

                    ActivityTracker = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx.___xx__xxx__xxxxxxxxxx_._x___xxx_x____x___xxxx_x>();

                    ActivityTracker._xxxxx_x_xx_xx_xxx__x_x(true);

                    var service = resolver.__xx_xx_xxxx___xx_x___x<WelreLio._xxxxx_____xx_xx__x_xxxx._x__xxxxx__x_xxxxxxx_x>();
                    service._x_xxx_x_x_x_x_x__xxxx_(new WelreLio._xxxxx_____xx_xx__x_xxxx._x__xxxxx__x_xxxxxxx_x.GetAccountsInUse(GetBrainsInUse()));
                    service._xxx__x______x______x_x_ += new EventHandler<WelreLio._xxxxx_____xx_xx__x_xxxx._x____x_x_xxxxxxxxx_____>(OnAccountsInUseReceived);

                    foreach (var chain in BrainManager.___xxxx_x__xx____xxx
                                 .Where(brain => brain.__xx____x_x_x____xxxxxxx != Guid.Empty)
                                 .OrderBy(brain => brain.__x_xx_xx_x__xx_xxxxx__x == CurrentBrainId)
                                 .ToList())
                        RegisterBrainAccount(chain, false);
                }));

                IsStarted = true;
                // The archive object is created with a static value and a null argument and
                // disposed at once, with no other use.
                var accountChainArchive = new __x_xx_____xxx_x_xxxx___(_xx_x___x_xxx_____xxx_._____x__x__x_x_x_x___, null);
                accountChainArchive.Dispose();

                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(
                    Decode("î°ª\u00A0\u00ADÀ¤\u0081\u0098\u008Chnf|D", "Û\u0084ò×ðýz\u0094Ûk\u00ADϧ<"), Array.Empty<object>()));
            }
            catch (Exception ex)
            {
                // Any exception from the awaited startup steps lands here and goes to a static
                // error helper together with a decoded label and true. StartAsync itself then
                // completes without throwing.
                __x_xxx__xx__xx__x__x__._______xx__x_xx_x_xxx__x(Decode("OWKCL", "ô_،åëÚÙʺ"), ex, true);
            }
        }

        /// <summary>
        /// Collects each brain referenced by a link item in any open window, at most once per brain
        /// id. A link whose id matches no loaded brain is skipped, and SingleOrDefault throws if
        /// two loaded brains share an id.
        /// </summary>
        private static List<Brain> GetBrainsInUse()
        {
            var brains = new List<Brain>();
            foreach (var window in __x___x_x__xxxx_xx_x___x.__xxx_xxxx__xxx_x____x_x)
                foreach (var item in window.___x_____x_x__xx_xxx__x_.__xxxxx_x__x____xx__x_x._xxx_xx_xxx_x__xx___xxxx)
                    if (item.__x_x_x__xxx__xxxx__x_x is _xxx_x_xxx_x_x_x___x_x_x link &&
                        !brains.Any(brain => brain.__x_xx_xx_x__xx_xxxxx__x == link.______x_____x_xxx_____xx))
                    {
                        var linkedBrain = BrainManager.___xxxx_x__xx____xxx.SingleOrDefault(brain => brain.__x_xx_xx_x__xx_xxxxx__x == link.______x_____x_xxx_____xx);
                        if (linkedBrain != null) brains.Add(linkedBrain);
                    }

            return brains;
        }

        /// <summary>
        /// On the application thread, the item lists of all windows are first copied into one list.
        /// Then each flagged link that targets the reported brain and has a non-null
        /// _x_x__xx__xx_xxxxx_x__ receives the reported value.
        /// </summary>
        private static void OnAccountsInUseReceived(object sender, WelreLio._xxxxx_____xx_xx__x_xxxx._x____x_x_xxxxxxxxx_____ args)
        {
            Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("ãÓ×¤««\u0094¿\u0080\u0085\u0084\u0096tTzthVYrP^(*1?XI", "1\u009B\\\u0082ø") + args.__x__xx__x_x_____xxxx_._____x_xxx__x__xx + Decode("r", "(xv;ø\u0004¸") + args._xxxx_x__xx_x___x__xxx, Array.Empty<object>()));
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                var items = new List<_xx__x_xxxx_x_xx__x_xxx>();
                foreach (var window in __x___x_x__xxxx_xx_x___x.__xxx_xxxx__xxx_x____x_x)
                    foreach (var item in window.___x_____x_x__xx_xxx__x_.__xxxxx_x__x____xx__x_x._xxx_xx_xxx_x__xx___xxxx)
                        items.Add(item);

                foreach (var item in items)
                    if (item.__x_x_x__xxx__xxxx__x_x is _xxx_x_xxx_x_x_x___x_x_x link && link._x_xxx__xxxxx_x_x_x__x && link._x_x__xx__xx_xxxxx_x__ != null && link.______x_____x_xxx_____xx == args.__x__xx__x_x_____xxxx_.__x_xx_xx_x__xx_xxxxx__x)
                        link._x_x__xx__xx_xxxxx_x__.__x__xx_____x_x__x__xx_x = args._xxxx_x__xx_x___x__xxx;
            }, true);
        }

        /// <summary>
        /// On the application thread, searches the current brain for a thought matching both values
        /// in args, and ignores an unknown thought. With a current window, the window is presented
        /// and then acts on the thought directly if it is already shown, or moves to it otherwise.
        /// Without a window, a separate static call opens the thought with args' extra value.
        /// </summary>
        private static void OnNavigateRequested(object sender, WelreLio._xxxxx_____xx_xx__x_xxxx.__x__xxxxx___xx____xxxx_ args)
        {
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                var thought = BrainManager._____xxxx______x_xx__xxx(CurrentBrainId, true, true, false)
                    .SingleOrDefault(candidate => candidate._x_x__x____xx_xx__xx_xxx == args._xx_xx_x__x____x______ && candidate.__x___x_xx_x_x__xxxxx__ == args.__xxxx_x___xxx_x_xxxxx_);
                if (thought == null)
                    return;

                var window = __x___x_x__xxxx_xx_x___x.Current;
                if (window != null)
                {
                    window.Present();
                    var shownId = window.Brain?._x_xx_____x__x_xx_xx_xx_._xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx;
                    if (shownId == thought._x_x__x____xx_xx__xx_xxx)
                        window._x_x_x_xx___x_x_x_xx_x__(thought);
                    else
                        window._xxxxx_xx__x____xxxx_xxx(thought, default(WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x____x_x_x_x_x_xxxx__), thought.__x___x_xx_x_x__xxxxx__, true);
                    __x___x_x__xxxx_xx_x___x._x__xxx_x_xx_____x______(window.Brain._x_xx_____x__x_xx_xx_xx_, args._x__xxx___x_____x_x_, true);
                    return;
                }
                __x___x_x__xxxx_xx_x___x.____x__x___xxx_x__x____x(thought, args._x__xxx___x_____x_x_, null);
            }, true);
        }

        /// <summary>
        /// Runs action on a thread-pool thread and shows a progress window only if the action has
        /// not finished within delayMs, so a fast action never shows one. After a successful
        /// action, the window, if created, is closed and disposed through Xwt.Application.Invoke.
        /// An exception from action is logged with title and message, rethrown, and reaches the
        /// caller through await task.
        /// </summary>
        public static async Task RunWithProgressAsync(Action action, int delayMs, string title, string message)
        {
            __xxxxx_x__xx__x_x_x_x_x progressDialog = null;
            var task = Task.Run(() =>
            {
                try { action(); }
                catch (Exception ex)
                {
                    Log._xxxxx_xx__x_xx_xx__xxx_(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "¤¢'P\u0006ø=\u0096?³4\u0085Þ") + title + Decode("15?", "") + message + Decode("\u0098·", "\u0012!c \u0004MNf\"¹tOß") + ex, Array.Empty<object>()));
                    throw;
                }
                Xwt.Application.Invoke(() =>
                {
                    if (progressDialog != null)
                    {
                        progressDialog._xx__x_xxx_xxxx_xxxx___x = true;
                        progressDialog.Close();
                        progressDialog.Dispose();
                    }
                }, true);
            });
            // Task.WhenAny returns the delay task when delayMs elapses first, and only then is the
            // progress window created.
            if (await Task.WhenAny(task, Task.Delay(delayMs)) != task)
            {
                progressDialog = new __xxxxx_x__xx__x_x_x_x_x() { Title = title };
                var label = new ___x__xx___xx__x_xx__x__(message) { Margin = 10, Wrap = Xwt.WrapMode.Word, WidthRequest = 300, TextAlignment = Xwt.Alignment.Center };
                progressDialog.Content = label;
                progressDialog._xxxx__x_x_xxx_xx___x(__x___x_x__xxxx_xx_x___x.Current);
            }

            await task;

            if (task.IsFaulted) throw task.Exception;
        }

        /// <summary>
        /// Marshals each brain-opened event onto the application thread and opens the brain with
        /// the account window allowed.
        /// </summary>
        public static void OnBrainOpened(object sender, WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxxxx_xx__xx_xx___x args)
        {
            Xwt.Application.ExecuteOnApplicationThread(() => { OpenBrain(args.__x_xxxxxxx________xxx__, true); }, true);
        }

        /// <summary>
        /// Forwards the changed setting from args to two static handlers in turn.
        /// </summary>
        public static void OnSettingChanged(object sender, WelreLio.___xx_xxx_________xx_x__._x___xx__x_xxxx_x__x_x__ args)
        {
            _xxxxxxxxx___xx_x_x_x_x._xx____xx___x_____x_____(args.____x_xx__xxx____x__x__);
            ____x_x_x_xxxx_____x__x_._xxx_xxxx_xxxxx____x__x(args.____x_xx__xxx____x__x__);
        }

        /// <summary>
        /// A static account on __x_xxxxx_x_xx__xx_._xx_x_____xxx_xx_x_x_x_, when set, takes
        /// priority and forces showMain off. Otherwise BrainManager supplies the account and the
        /// caller's showMainWindow is used. On macOS the window gets a main menu built with a null
        /// argument.
        /// </summary>
        public static void ShowStartWindow(bool showMainWindow)
        {
            WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_x_____xxx_xx_x_x_x_ account;
            bool showMain;
            if (WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_x_____xxx_xx_x_x_x_.____x___xx__xx_x_xxx__x != null)
            {
                account = WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_x_____xxx_xx_x_x_x_.____x___xx__xx_x_xxx__x;
                showMain = false;
            }
            else
            {
                account = BrainManager._____x__x_x__x__xx_x__x();
                showMain = showMainWindow;
            }

            var startWindow = new _x___xxx___x_xx_xxxx__x_(account);
            if (PlatformInfo.IsMac)
            {
                var mainMenu = _xx__xx_x__x___xx__xxx.__x__x__xx__xxx_xxxx_x__(null);
                ((Xwt.Window)startWindow).MainMenu = mainMenu;
            }
            startWindow.__x_xxxx_xxx__x_x___xx_x = showMain;
            startWindow._xxxx__x_x_xxx_xx___x(__x___x_x__xxxx_xx_x___x.Current);
        }

        /// <summary>
        /// Before opening, CurrentBrainId moves to the first other flagged brain with a different
        /// ___x_xx_xx__xxxxx_x_xxx_ value, or to the default id when there is none. The account
        /// window appears only when showAccount is true and no OpenBrain call is already showing
        /// one. First() throws InvalidOperationException if no account matches the brain.
        /// </summary>
        public static void OpenBrain(Brain brain, bool showAccount)
        {
            var otherBrains = BrainManager.___xxxx_x__xx____xxx.Where(candidate => candidate.___x_xx_xx__xxxxx_x_xxx_ != brain.___x_xx_xx__xxxxx_x_xxx_ && candidate.___xxxx_xx_xx__xx_xx_x_).ToList();
            CurrentBrainId = otherBrains.Count > 0 ? otherBrains.First().__x_xx_xx_x__xx_xxxxx__x : Brain._xx__xxxx__x_xx_x_x_x_;

            __x___x_x__xxxx_xx_x___x.__x_x__xx_xxxxxx__xx_x__(brain.__x_xx_xx_x__xx_xxxxx__x);
            if (!isOpeningBrain)
                ((Xwt.WindowFrame)__x___x_x__xxxx_xx_x___x._xx_x___xx_____x_xxx_x(null)).Show();

            BrainManager._x_xxxxxxx_xxxx____xx__x(brain.___x_xx_xx__xxxxx_x_xxx_);
            if (showAccount && !isOpeningBrain)
            {
                // isOpeningBrain stays true for the whole account window call. A nested OpenBrain
                // during it therefore shows neither the main window nor a second account window.
                isOpeningBrain = true;
                new _x___xxx___x_xx_xxxx__x_(BrainManager.__xxxx_xxxx__xx______x().First(account => account.___x_xx_xx__xxxxx_x_xxx_ == brain.___x_x___xx_xxxx__xxxx_), brain._____x_xxx__x__xx)
                {
                    __xx_xxxxx_xxx__xx___x_x = Localization.GetText(Decode("", "Ç\u0093\u000CéN9"), 0, false)
                }._xxxx__x_x_xxx_xx___x(__x___x_x__xxxx_xx_x___x.Current);
                isOpeningBrain = false;
            }
            Host.__xx___xxx___xxxxxxxx__x<WelreLio._xxxxx_____xx_xx__x_xxxx._x__xxxxx__x_xxxxxxx_x>().__x___xx__xx_______x__();
        }

        /// <summary>
        /// Either moves the current brains into newFolder or switches to a folder that already
        /// holds brains and accounts. It then stores newFolder in Settings and shuts down with a
        /// full save if the final DesktopUtilities check returns false. Every refusal or
        /// cancellation returns before any file is touched. A failed move tries to restore the old
        /// layout and returns without changing Settings.
        /// </summary>
        public static async Task MoveBrainsFolderAsync(string newFolder, bool afterLoadFailure = false)
        {
            var oldFolder = GetBrainsFolder();
            var hasOtherEntries = false;
            List<WelreLio._xxxxx_____xx_xx__x_xxxx.___x____x___xx_xx___x_xx> foundBrains = null;
            List<WelreLio._xxxxx_____xx_xx__x_xxxx.___xx_______xxxx__xx__> foundAccounts = null;

            Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("5\u0015ååõðÎÀ\u008E÷Î¢£¿«ÿ\u0082\u0084\u0086\u009E`~~jf\u0006KFT/spp", "!8\u0001úíöÍq«rY¹è") + oldFolder + Decode("q}\u0010\u0004H^", "'.¼D\u000F") + newFolder + Decode("L\\W®", "·þØÛ=U\u009D¬òP"), Array.Empty<object>()));
            // MaxBrainsFolderLength is 50 on Windows. A 60-character path, for example, is refused
            // there but accepted on other platforms.
            if (newFolder.Length > MaxBrainsFolderLength)
            {
                Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(Decode("^EE\\V4g-==\r\r\u0014X=ôìýõÑ\u0089ôÞÌ\u00A0¯§µ\u0093\u0091ÁÖÚ", "!\u00018Âí'Í") + newFolder + Decode("ÀÎ\u009C\u008F$\u007F}v\0KA[[m", ""), Array.Empty<object>()));
                Dialogs._xx_x____xxxx_x_x____xx(
                    Localization.GetText(Decode("1æùâùøÃ\u0083÷Ú¬§¿£\u009D\u008D\u008D\u009D\u009DgKbvwK_wS3-,\"2\u0016\u0012", "]\u00AD½³k"), 0, false),
                    Localization.GetText(Decode("ÕúÕÞÕÜ§ç\u0084¸±©\u0083\u009D\u009DRhd\u007FNWIE_/<&8:'\u0003\u0013\u0017çâ", "\u009F±Þh÷"), new[] { MaxBrainsFolderLength.ToString() }),
                    new[] { Localization.GetText(Decode("", "w¼5û^ð\u0080"), 0, false) });
                return;
            }

            // When the native check flags newFolder, the user must get past two steps. First comes
            // a two-button dialog that returns when its result equals one localized text. Then a
            // confirmation window must return another specific localized text.
            if (Host.__xx___xxx___xxxxxxxx__x<WelreLio._xxxxx_____xx_xx__x_xxxx.INativeClientUtilities>()._x_x_xxxxxx____x_xx__x(newFolder))
            {
                Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(Decode("Cl\\E]]a< v>\u000C\n\u001C\u001Eå§ÌçýÊÄÂ\u0098û¯¿±¸\u0096\u0086\u0082\u008EÐ&*", "\u00A0G?ï\u0007\u009Eà") + newFolder + Decode("", ""), Array.Empty<object>()));
                if (Dialogs._xxxx_x_x_x___xxxxxxx__(
                        Localization.GetText(Decode("", "ßã\u009FCÎæÅò¸1"), 0, false),
                        Localization.GetText(Decode("", "«\u0087ktm@*ÈLè~ä¹[¯"), 0, false),
                        new[]
                        {
                            Localization.GetText(Decode("¦\u009E\u0086\u008Dnf!U|JHWU", "\u0084Ò9TÚ\u001D`"), 0, false),
                            Localization.GetText(Decode("", "\u00A0:¼Â>T"), 0, false)
                        }) == Localization.GetText(Decode("²\u0082\u008Arbz5aH^T[)", ""), 0, false))
                    return;

                var confirmation = new _x___x__x___xx_x_____x_x();
                if (confirmation._xxxx__x_x_xxx_xx___x(__x___x_x__xxxx_xx_x___x.Current) != Localization.GetText(Decode("\u0003=;\"2\nE=\u000FåõüüøÆ", ""), 0, false))
                    return;

                Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(Decode("õ·\u00AD½¤²\u0080\u008EÒ\u008Bdk`{pAEVX4.!;|\r\u0005\u0005X\u000Bé\u00ADäéÍÊÕÒÚå\u00AD½¾Á\u0081\u009CÖ\u008Eqman\u0001\\@\u0016H7.r~", "Ú|sï") + newFolder + Decode("Q]àîáéÉÓË\u0095Õ·ê³½¶\u0088\u008AÔ\u009A#dtlhI__\u001B.&36*\u000C\u0003\u001DT", "|\u0001R¦c¡\u0087÷â¿="), Array.Empty<object>()));
            }

            bool intoEmptyFolder;
            // intoEmptyFolder true means the old folder's contents will be moved. False means an
            // existing folder with at least one brain and one account is used as it is. A folder
            // with neither is refused, with a different message when brains are already loaded.
            if (__x_xxx__xx__xx__x__x__._x_x_xxxxx__x_xx_____xx(newFolder))
                intoEmptyFolder = true;
            else if (BrainManager.__x_xx__xx_x_xxx_xx__x__(newFolder, ref foundBrains, ref foundAccounts) && foundBrains.Count > 0 && foundAccounts.Count > 0)
            {
                // Switching to an existing brains folder is refused while brains are loaded,
                // unless the call comes from StartAsync after a load failure.
                if (!afterLoadFailure && BrainManager._x__x__xxxxxxx___x_x__xx.Count > 0)
                {
                    Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(Decode("\u0093¶°\u008B\u0083\u0087Úaaqyy@\u000CqH !!%} \u0002\0\u001Cãóáçå\u008D\u008AåÐÚ´¨ôº\u0090\u008CÐµ\u008Cgdzh\u0002K_CVe%=z\u0015\0\nV\u0012èï²ÿÏËÊÐÎã«¿¼ÿ\u0092\u0085\u0091Ûmof8yIAP^0gp\0;E\u000F\u0012\u0014ïçû¶ðÁÙÕÜà³¦°¯\u0086Ê\u0085\u008Fo'j|nFIEWM/('u", "ðDBYÕ«Ð[Â1ë*"), Array.Empty<object>()));
                    Dialogs._xx_x____xxxx_x_x____xx(
                        Localization.GetText(Decode("", "3¬9±kNÒ¦"), 0, false),
                        Localization.GetText(Decode("", "BAæðã"), 0, false),
                        new[] { Localization.GetText(Decode("", "\u0018ÎM\u009B"), 0, false) });
                    return;
                }
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("\u0099¼¾Â\u0086\u0082\u009E\u0099ocuw\u0002kBVW+?s<\u000E\u0004\u000B\u0013\u000F¤âá¹ÅÊÞÁÅíê\u0085°ºÆ\u0083\u0091\u008C#yttzEYQ_b\u000B\"67\u000B\u001FS\u001Cîäëóï\u0084ÂÁ\u0099¨¦½õ¯\u008C\u0087\u0094ØBuo|r\u0003C_^P4,9/\u000B\u0006\u001EW\nííçºÖÁÃÚ\u009D¦®ò¬\u0093\u0082\u008AÛ", "/\u0001à¨Ôöê\u0091\u0092ô±å®þx¸ÛÔ\u0015\u008C\u001Dj/\u0096ýþŸéè\"®Â¼ú"), Array.Empty<object>()));
                intoEmptyFolder = false;
            }
            else
            {
                Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "q4ùAy\u001Cö") + newFolder + Decode("××\u0097u-z~K]XRLe)>*\u0015\u0011O\u0018\u0012ö«ñöÎÓÏÜÒ°ê°¶¦Æ\u0088\u008C\u0092p~xvx\u0006OFZ+'#", ""), Array.Empty<object>()));
                if (BrainManager._x__x__xxxxxxx___x_x__xx.Count > 0)
                {
                    Dialogs._xx_x____xxxx_x_x____xx(
                        Localization.GetText(Decode("ÞÿÒÛÎÑØê\u0088³·\u008E\u0088\u009A¶\u0094eeu|bUO\\R0\u000E8*:\u0005\u0019\u001B\tû", "ÎF$Zµáø°P"), 0, false),
                        Localization.GetText(Decode("ËèçèÃÎÕ\u0099óªºº´\u0086\u00AD\u0097\u009F\u008Eqe}}cZN_S7\u00197(\u0015\u000E\u001C\u0010\u000FÆçáìæâÄÆÞ¡½¿¥§", "ri^LAní\u0016"), 0, false),
                        new[] { Localization.GetText(Decode("±\u008Fv}\u007Fy0jg", "%¥äDDY³È=\u00A0"), 0, false) });
                    return;
                }
                Dialogs._xx_x____xxxx_x_x____xx(
                    Localization.GetText(Decode("UzU^U\\'g\u001360\u000B\u0003\u00079ééáñøæÙÓÐ®´\u008A¼®\u0086\u0089\u0085\u0097r~", "Ä\u000FÝf®\r[\t"), 0, false),
                    Localization.GetText(Decode("þß²»®±¸Ê®\u008A\u0090r|fxzbB^\\\u00105+#9\r\u001E\u0018\u0016\u0018ÅåõõÅÌ", ""), 0, false),
                    new[] { Localization.GetText(Decode("", ""), 0, false) });
                return;
            }

            var title = Localization.GetText(Decode("", "\u00A0ä\r\u0013íÈ\u0004p"), 0, false);
            var details = Localization.GetText(Decode("\u000C&71\u000B\u000C\\:èæàòùáØÐÑÑµ\u0089½©\u0087\u008A\u0084\u0098\u008C\u007F#S~LLBVR\u000C\"55", "ÉX\u001C\nf\u0019sáhdV\u00A0"), new[] { GetBrainsFolder(), newFolder });
            var moveText = Localization.GetText(Decode("x*+=78H.\u001C\u001AìîõÕìÄÅÝÉ\u0085¡½³¾\u0090\u0084\u0080\u0080/E``tJL{W&(", "ûÃ¢Ù».àv\u001DPs"), 0, false);
            var useText = Localization.GetText(Decode("GcptpA\u0003wS#'72\u001C\u0017\r\u001A\u0014òÌæäøÇßÝË¹é\u009D¢µ\u0097\u0089\u0099\u0091n`G{zL", "óB!«\u0083z\tÍÝ"), 0, false);
            string question;
            string confirmButton;
            if (intoEmptyFolder)
            {
                question = moveText + Decode("\u0004\u001F", "´ï\u0098ÐÔÉ¡+¢$µ") + details;
                confirmButton = Localization.GetText(Decode("EanzrC\u0005qQ!))0\u001E\u0011\u000B\u0018\u0016\u000CÂäæþÁÝßÅÇë\u0081¼¬\u0084", "R9Ø\u009C´b{Keô"), 0, false);
            }
            else
            {
                question = useText + Decode("Sj", "\u00A0G®ÂVæ\u001B\u0096½µ¿Ù\u0003W") + details;
                confirmButton = Localization.GetText(Decode("", "»ÏR¶ûÓìà4\u0003êÔ"), 0, false);
            }
            if (Dialogs._xxxx_x_x_x___xxxxxxx__(title, question, new[] { confirmButton, Localization.GetText(Decode("", ""), 0, false) }) != confirmButton)
                return;

            // Top-level entries of the old folder, minus names with one decoded prefix and the
            // lock file, are compared as strings with the loaded brains' folder paths. Anything
            // left over sets hasOtherEntries, and then only the brain folders are moved.
            var entries = Directory.EnumerateFileSystemEntries(oldFolder, Decode("1", ""), SearchOption.TopDirectoryOnly)
                .Where(entry => !Path.GetFileName(entry).StartsWith(Decode("î", "\u008FÚ4\"tÝ¸t"), StringComparison.Ordinal) &
                                !Path.GetFileName(entry).Equals(FileTools.____x_x__x_xx__xxx__, StringComparison.Ordinal));
            var brainFolders = new List<string>();
            foreach (var brain in new List<Brain>(BrainManager.___xxxx_x__xx____xxx))
                brainFolders.Add(Path.Combine(oldFolder, brain.__xxxxx_x__xx_xx___x_xx));
            hasOtherEntries = entries.Except(brainFolders).Any();

            // With other entries and loaded brains, each brain folder is moved on its own, and the
            // first failure ends the loop with false. Otherwise the whole old folder is moved in
            // one call. Both run inside the disposable scope the account store returns for a
            // default tuple.
            bool MoveBrains()
            {
                using (Host.__xx___xxx___xxxxxxxx__x<WelreLio._xxxxx_____xx_xx__x_xxxx._x____________x_xx_x_x_>().__xxx__xx_x___xxxx___x(default(Tuple<Guid, Guid>)))
                {
                    if (hasOtherEntries && BrainManager.___xxxx_x__xx____xxx.Count > 0)
                    {
                        foreach (var brain in new List<Brain>(BrainManager.___xxxx_x__xx____xxx))
                            if (!FileTools._xxx__xxx_x_xxxxxx__x_(Path.Combine(oldFolder, brain.__xxxxx_x__xx_xx___x_xx), Path.Combine(newFolder, brain.__xxxxx_x__xx_xx___x_xx), true, false, false))
                                return false;
                        return true;
                    }
                    return FileTools._xxx__xxx_x_xxxxxx__x_(oldFolder, newFolder, true, false, false);
                }
            }

            if (intoEmptyFolder)
            {
                // Directory.Delete without recursion removes newFolder and throws IOException if
                // it is not empty.
                Directory.Delete(newFolder);
                __x___x_x__xxxx_xx_x___x.__xxx_x___xx_x__x_x____x(true);
                var progress = new ____x___xx__x____xxxxxx(Localization.GetText(Decode("MyvrJK\u001Dw.>&8:&\u0019\u0013\u0010îÁçùùÐ\u0084üÝÌµ¬³¾", ""), 0, false));
                progress._xxx_xx___x_x_xxx___xx__(null);
                // Waiting on both tasks keeps the progress window up for at least one second even
                // when the move is faster. moveTask.Result is read only after both have finished.
                var minimumDelay = Task.Delay(1000);
                var moveTask = Task.Run(() => MoveBrains());
                TaskLogging.EnableExceptionLogging(moveTask);
                await Task.WhenAll(moveTask, minimumDelay);

                if (!moveTask.Result)
                {
                    // When only brain folders were moved, every top-level entry now in newFolder
                    // is moved back, and restored turns false if any single move fails. The
                    // message shown depends on that outcome.
                    if (hasOtherEntries)
                    {
                        var restored = true;
                        using (Host.__xx___xxx___xxxxxxxx__x<WelreLio._xxxxx_____xx_xx__x_xxxx._x____________x_xx_x_x_>().__xxx__xx_x___xxxx___x(default(Tuple<Guid, Guid>)))
                        {
                            foreach (var entry in Directory.EnumerateFileSystemEntries(newFolder, Decode("É", ""), SearchOption.TopDirectoryOnly))
                                restored &= FileTools._xxx__xxx_x_xxxxxx__x_(entry, Path.Combine(oldFolder, Path.GetFileName(entry)), true, false, false);
                        }

                        if (!restored)
                        {
                            Dialogs._xx_x____xxxx_x_x____xx(
                                Localization.GetText(Decode("", "Ú¬\u0005\u0013í.£[³·Ã"), 0, false),
                                Localization.GetText(Decode("ÜýìÕÌÓÞì\u0099¼²¿\u0096\u0089¾\u0095tl]vpPM_V8", "¯½ØÈÒÐÿÃêÞ\u0013Öã\u0000©"), 0, false) + Environment.NewLine + Environment.NewLine + Localization.GetText(Decode("üÝÌµ¬³¾Ì¯\u0099\u009B\u009BKbb~g[BXL\u0006#>7\u000E\u0006,\u0017\u0008÷îá", "\u889797º_\u00AD\u0080i\u0018(\u00980'çÿpÈô"), 0, false),
                                new[] { Localization.GetText(Decode("", "Z,;\u00195}Õ*5¥\u0091"), 0, false) });
                        }
                        else
                        {
                            Dialogs._xx_x____xxxx_x_x____xx(
                                Localization.GetText(Decode("\u0084µ¤\u00AD\u0084\u008B\u0096ÔAh~yqQo[[//*\u0014/\u0005\u0002\u001C\nÄîüðÿ×ÅÃÁ", "g0\u0017\u001BNmñ\rV\u0091ë"), 0, false),
                                Localization.GetText(Decode("", "j#1ç4 ËÅ "), 0, false) + Environment.NewLine + Environment.NewLine + Localization.GetText(Decode("ÊëæïÂÍÔ\u0096ù¯¡±\u0096\u008D\u009F\u0095²\u008CtbfXMD]XP\u0006-&)\u0004\u001B", "s_HA½\u00A1ÅøáÌÕ\u00ADç"), 0, false),
                                new[] { Localization.GetText(Decode("äØÀÏ\u00AD§þ\u0098\u0095", "/%B\u0010\u0014x="), 0, false) });
                        }
                    }
                    else
                    {
                        Dialogs._xx_x____xxxx_x_x____xx(
                            Localization.GetText(Decode("¢\u0093\u008Evmt\u007F\u000FkNXS+?\u00111\u0001\t\t\u0010>ñëøöìâÄÆÞ¡½¿¥§", ""), 0, false),
                            Localization.GetText(Decode("9\u001Eñúñðû\u008BÿÜ×¤¼§¿³\u0083»\u0080\u009CwmabtJL\u007FV6\"", "ÐJærGuÝ\u0010áh3"), 0, false) + Environment.NewLine + Environment.NewLine + Localization.GetText(Decode("§\u0094\u008Bsfip2eC]]r);1\u001E\u0010\u001B\u001F\u0005=êáþõÏëÎÃÎ¡¸", ""), 0, false),
                            new[] { Localization.GetText(Decode("", ""), 0, false) });
                    }

                    Log.__xx_xxxxxxxx___xxxxx_xx(LogFormat.___xxx_x_____x____x_xxx_(Decode("", ""), Array.Empty<object>()));
                    progress.Close();
                    ((Xwt.WindowFrame)__x___x_x__xxxx_xx_x___x._xx_x___xx_____x_xxx_x(null)).Show();
                    WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx.___x___xx_x_xxx_xxxxxx._x_____xx_x_x_xxxx__x_x(_xx_x___x_xxx_____xxx_.__xxx_x____x_x_xx_x_x);
                    return;
                }

                progress.Close();
            }
            else
            {
                // For an existing folder nothing is moved. Each loaded brain goes through one
                // BrainManager call, and the old folder is handed to FileTools with true only when
                // it held nothing but brain folders.
                foreach (var brain in new List<Brain>(BrainManager.___xxxx_x__xx____xxx))
                    BrainManager._x_xxxxx_xx__xx__(brain);

                if (!hasOtherEntries)
                    FileTools._x_xx_xx__xxxx_xxxxxx_(oldFolder, true);
            }

            // Reached only on success. Switching to an existing folder also resets
            // Settings._xx_x_xx___x__x______x to 0.
            Settings.____x____xxxxx_xxxx_x___ = newFolder;
            Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("", "×dÈ\u000B¯ðmÝÆÈ[\u000C"), Array.Empty<object>()));
            if (!intoEmptyFolder)
            {
                Log._x_x__xxx_xx_xx_xx__x_x(LogFormat.___xxx_x_____x____x_xxx_(Decode("", ""), Array.Empty<object>()));
                Settings._xx_x_xx___x__x______x = 0;
            }
            // If the DesktopUtilities call returns false, the app shuts down with save, clean
            // exit, core stop and license refresh.
            if (!DesktopUtilities._x_______xx_x_____x___x(true))
                ShutDown(true, true, true, true, false);
        }
    }
}
