/*
 * Holds process-wide static state for the desktop app (settings, paths, service instances) and
 * derives licence and pro-status answers from DesktopSettings. The IAllowProProvider members
 * ignore the id they receive and return the same global values. The abbreviation for the current
 * fractal id is cached and refilled lazily: a read at most once a minute starts a background
 * unlock-key check, which writes the cache and asks the main window to refresh. The install steps
 * compare the entry assembly version with the stored ProtectedVersion and, when it is newer,
 * unreadable or a major release, relocate and migrate folders, then store the new version. Text
 * for logs and labels is produced at runtime by OT2.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Sync;
using WelreLio.Common;
using WelreLio.Common.Licensing;
using WelreLio.Common.Updates;
using WelreLio.Desktop.Services;
using WelreLio.Search;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;

namespace WelreLio.Desktop;

public partial class MyWelreLioUtilities : IAllowProProvider
{
    public const LatestVersionBehavior DEFAULT_LATEST_VERSION_CHECK_BEHAVIOR = LatestVersionBehavior.StoreAndDownload;
    private const int StuckOperationTimeoutMilliseconds = 60000;
    private static Guid _brainId;
    private static string _abbreviation;

    /// <summary>
    /// Builds a new string by XOR-ing each char of s with a mask. The mask comes from the sum of
    /// key's first four chars plus i*7, taken modulo 255. For a sum of 300, char 0 is XOR-ed with
    /// 45 and char 1 with 52. Only key[0] to key[3] are read. Because XOR undoes itself, applying
    /// OT2 twice with the same key returns the input.
    /// </summary>
    static string OT2(string s, string key)
    {
        char encrypted = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] ca = s.ToCharArray();
        for (int i = 0; i < ca.Length; i++)
        {
            // The mask is always 0 to 254, so only the low eight bits of each char change and the
            // high byte is kept.
            ca[i] = (char)(ca[i] ^ (((encrypted + (i * 7))) % 255));
        }

        return new string(ca);
    }

    public static WelreLioUserSettings WelreLioUserSettings { get; private set; }
    public static INativeDesktopUtilities MachineInfo { get; private set; }
    public static IWebSource WebServiceMainAddress { get; private set; }
    public static SimpleMemoryDataCache DataCache { get; private set; }
    public static SearchResultSorter SearchResultSorter { get; private set; }
    public static ISearcher Searcher { get; private set; }
    public static IFractalRecentFilesProvider FractalRecentFilesProvider { get; private set; }
    public static ContentServices ContentServices { get; private set; }
    public static bool IsStarted { get; private set; }
    public static DesktopSettings DesktopSettings { get; private set; }
    public static AppNotifier AppNotifier { get; private set; }
    public static IClientLogic ClientLogic { get; private set; }
    public static IClientSyncOrchestrator ClientSyncOrchestrator { get; private set; }
    public static IFastMarkdownRenderer FractalNoteRenderer { get; private set; }
    
    public static Guid FractalIdUnderAnalysis
    {
        get
        {
            // Guid.Empty is never exposed; it is reported as the Invalid id, which
            // RefreshExpiryStatus checks for.
            if (_brainId == Guid.Empty) return PortableFractalReference.Ids.Invalid;
            return _brainId;
        }
        set
        {
            // Setting the same id keeps the cached abbreviation. A different id clears it, so the
            // next read of FractalAbbreviationUnderAnalysisShort starts a new check.
            if (_brainId == value) return;
            _brainId = value;
            _abbreviation = null;
        }
    }

    /// <summary>
    /// Reading this property goes through FractalAbbreviationUnderAnalysisShort, so it can start a
    /// background refresh as a side effect.
    /// </summary>
    public static bool HasFractalUnderAnalysis => FractalAbbreviationUnderAnalysisShort!=____xx_xxxx___xxx___xxxx;

    public static string FractalAbbreviationUnderAnalysisShort
    {
        get
        {
            if (_abbreviation == null)
            {
                // Throttles the check to one per minute, measured by the timestamp that
                // RefreshExpiryStatus writes.
                if (DateTime.UtcNow - ______xxxx_x_xx___x_x__x > TimeSpan.FromMinutes(1))
                {
                    RefreshExpiryStatus();
                }
                // RefreshExpiryStatus fills the cache at once only for the test override or an
                // invalid id. Otherwise the result arrives later from the background task, so this
                // read returns the fallback value.
                if (_abbreviation == null)
                {
                    return ____xx_xxxx___xxx___xxxx;
                }
            }

            return _abbreviation;
        }
    }
    public static void RefreshExpiryStatus()
    {
        // The timestamp is written before any work. Reads within the next minute therefore start
        // no second check, even if this one fails.
        ______xxxx_x_xx___x_x__x = DateTime.UtcNow;

        // A test date in the settings replaces the real key check entirely.
        if (DesktopSettings.TestExpiredLocal && !string.IsNullOrEmpty(DesktopSettings.TestExpiredDate))
        {
            _abbreviation = DesktopSettings.TestExpiredDate;
            return;
        }

        if (FractalIdUnderAnalysis == PortableFractalReference.Ids.Invalid)
        {
            _abbreviation = ____xx_xxxx___xxx___xxxx;
            return;
        }

        // Runs on a pool thread so that WaitForResult blocks only the worker and not the caller.
        Task.Run(() =>
        {
            var keyResp = ClientLogic.CheckUnlockKey(FractalIdUnderAnalysis).WaitForResult();
            if (keyResp.IsSuccess())
            {
                _abbreviation = keyResp.Item;
                // The window refresh is marshalled to the Xwt UI thread. The null-conditional
                // calls skip it when no main window exists yet.
                Xwt.Application.Invoke(() => { MyWelreLio.Instance?.MainWindow?.RefreshProStatus(); }, true);
            }
            else
            {
                _x___x_x___xx___x_xx___.Warn(LogFormatter.Format(OT2("¿\u0096\u0088tlb7l@XFH/-+v8\u0016\u0019\u001D\u000B\u00A0õëáîÊÏÇÑÑ¡í\u009B«\u0087\u0087±¾ÞG}};iLI\r\u001E", "îûÅ<\u008B\u0006Ð?¥«æ¢\u0080") + keyResp.Errors.FirstOrDefault()));
                // Storing the fallback makes the cache non-null, so no further check runs until
                // the fractal id changes.
                _abbreviation = ____xx_xxxx___xxx___xxxx;
            }
        }).EnableExceptionLogging();
    }
    public static bool DoLaunchExternalBrowserWindow { get; set; }
    public static ProVersionLogin ProVersionLogin { get; set; }
    public static LicenseActivation LicenseActivation { get; set; }
    public static UpdateManager UpdateManager { get; private set; }
    public static DataPaths Paths { get; private set; }
    public static FileStorage Storage { get; private set; }
    public static JobScheduler Scheduler { get; private set; }
    public static ImportManager ImportManager { get; private set; }
    public static ExportManager ExportManager { get; private set; }
    public static ThemeManager ThemeManager { get; private set; }
    public static AttachmentStore AttachmentStore { get; private set; }
    public static BackupManager BackupManager { get; private set; }
    public static TaskQueue TaskQueue { get; private set; }
    public static SyncStatus SyncStatus { get; private set; }
    public static ProductInfo Product { get; private set; }
    public static StartupOptions StartupOptions { get; set; }
    
    private static ClientSyncOrchestrator SyncOrchestrator { get; set; }

    public static bool IsClosing { get; set; }

    public static string GetDataDirectory()
    {
        return Paths.GetDataDirectory();
    }

    public static bool IsFirstRun { get; private set; }

    public static bool IsOfflineMode { get; private set; }

    public static DateTime TrialExpiryDate => ___x_x_xx__xx___x_xxx__x;

    public static int DaysRemainingTrial
    {
        get
        {
            // DateTime.MaxValue means no trial end and is reported as -1. A past end date clamps
            // to 0, and TimeSpan.Days truncates, so 2 days 23 hours gives 2.
            if (___x_x_xx__xx___x_xxx__x == DateTime.MaxValue) return -1;
            var entitlementTimeRemaining = ___x_x_xx__xx___x_xxx__x - DateTime.UtcNow;
            return Math.Max(entitlementTimeRemaining.Days, 0);
        }
    }
    public static bool TestingExpiredDate
    {
        get
        {
            // True only for a finite trial date that already lies in the past.
            if (___x_x_xx__xx___x_xxx__x == DateTime.MaxValue) return false;
            return ___x_x_xx__xx___x_xxx__x < DateTime.UtcNow;
        }
    }

    public static int DaysUntilExpiry
    {
        get
        {
            var date = DesktopSettings.LicenseExpiry;
            if (date == DateTime.MaxValue) return -1;
            var expiryDateRemaining = date - DateTime.UtcNow;
            // Returns -1 both for a perpetual licence and when less than one whole day is left.
            // For example, 20 hours left gives Days 0, which becomes -1.
            return expiryDateRemaining.Days > 0 ? expiryDateRemaining.Days : -1;
        }
    }

    private static bool IsLicenseValid
    {
        get
        {
            // Major and Minor digits are joined as text, so version 3.12 becomes 312 and is
            // compared with MaxLicensedVersion. A limit of zero or less skips this check. The
            // expiry must then be strictly in the future, which MaxValue always is.
            if (DesktopSettings.MaxLicensedVersion > 0 && int.Parse(Product.Version.Major + "" + Product.Version.Minor) > DesktopSettings.MaxLicensedVersion) return false;
            return DesktopSettings.LicenseExpiry > DateTime.UtcNow;
        }
    }

    public static bool IsPerpetualLicense => DesktopSettings.LicenseExpiry == DateTime.MaxValue;

    private static DateTime ProVersionExpiryDate => DesktopSettings.ProVersionExpiry;
    public static ProVersionExpiredCause ExpiredCause => DesktopSettings.ExpiredCause;

    public static bool HasRenewableLicense => DesktopSettings.ExpiredCause != ProVersionExpiredCause.SubscriptionEnded;

    /// <summary>
    /// The brainId argument is ignored; every id gets the global licence state.
    /// </summary>
    public bool AllowPro(Guid brainId)
    {
        return IsProAllowed;
    }

    public bool RequiresUpgrade(Guid brainId)
    {
        return NeedsUpgrade;
    }

    public DateTime GetProExpiry(Guid brainId)
    {
        return ProVersionExpiryDate;
    }

    public static bool IsProAllowed => IsLicenseValid;

    /// <summary>
    /// Acceptable when the pro period is still running, when the cause is NoLicense, or when no
    /// valid licence exists at all.
    /// </summary>
    public static bool IsProStatusAcceptable =>
        ProVersionExpiryDate > DateTime.UtcNow ||
        DesktopSettings.ExpiredCause == ProVersionExpiredCause.NoLicense ||
        !IsProAllowed;

    public static bool IsProVersionActive => ProVersionExpiryDate > DateTime.UtcNow;

    /// <summary>
    /// An upgrade is required only for a valid licence whose recorded cause is Upgrade.
    /// </summary>
    public static bool NeedsUpgrade =>
        IsLicenseValid && ExpiredCause == ProVersionExpiredCause.Upgrade;

    public static string ProVersionExpiryDateString
    {
        get
        {
            // Without a valid licence the method returns at once and builds no date text.
            if (!IsLicenseValid) return OT2("", "");

            var expiryDate = "";
            // The date is formatted only when it is above DateTime.MinValue. Otherwise an empty
            // string is placed between the fixed text pieces.
            var date = ProVersionExpiryDate > DateTime.MinValue ? ProVersionExpiryDate.ToString(OT2("ng|\u0018[jm-\"\u001B\u0010", "\u009DYcÈè,")) : "";
            // Perpetual licences pick their text by whether the pro period is still running and,
            // if so, by ExpiredCause. Other licences pick it by ExpiredCause alone, and the final
            // branch also checks whether any date was set.
            if (IsPerpetualLicense)
            {
                if (ProVersionExpiryDate > DateTime.UtcNow)
                {
                    if (ExpiredCause == ProVersionExpiredCause.Upgrade)
                        expiryDate = OT2("Sx~8SONQU1,~w\n\0\r\u001E8óéæø½ö\u0084å\u0099µ©º¼°Ã", "\u009E£\u00897XiA_\rm.Ò") + date + OT2("þ", "ð/Åê«Ùü\u0095¿i9]Ý¥");
                    else if (ExpiredCause == ProVersionExpiredCause.SubscriptionEnded)
                        expiryDate = OT2("m6$r\u0015\t\u0004\u000B\u001B\u000Fæ¤±ÌúÇÀöÉ£\u00A0¾÷\u008CÈ£Ó\u008Fl}y{>", "Y\u0082kõ«¦jÓ") + date + OT2("A", "ÍE¸£\u0090Gú");
                    else
                        expiryDate = OT2("ùÂØ\u009E\u0089¥°¿\u008F\u009B\u008AØÝVialHKJE\u001D1%&0\u000CG", "¯Rp7í$ÆM") + date + OT2("K", "");
                }
                else
                    expiryDate = OT2("ÊÓÇ\u008FúÔ§®¼ª\u0085ÉÎ»\u0093$XwkVNMPOm", "");
            }
            else if (ExpiredCause == ProVersionExpiredCause.Upgrade)
                expiryDate = OT2("", "íîc\"¥1") + date + OT2("\u0014", "6ÝÃbf~æçEúå'");
            else if (ExpiredCause == ProVersionExpiredCause.SubscriptionEnded)
                expiryDate = OT2("", "ø¾ï±\u0006") + date + OT2(".", "Üt\u00A0\u000Eù\u0001");
            else if (ExpiredCause == ProVersionExpiredCause.NotVerified)
                expiryDate = OT2("", "") + date + OT2("Ç", "àÉúD");
            else
                expiryDate = ProVersionExpiryDate > default(DateTime) ? OT2("", "Ô'\u000E:") + date + OT2("\u0019", "Åb\u0016ø+®þ") : OT2("", "?Ì\u00A0-\u0088à#\u008C");

            return expiryDate;
        }
    }
    public static void InitializeErrorLogging(string logDirectory = null, bool verbose = false)
    {
        new SimpleErrorLogger(logDirectory, verbose).EnableScopeLoggingIfPreferredSettings(MyWelreLio.Notifications);
    }

    public static bool IsMajorRelease
    {
        get
        {
            // True for versions such as 4.0.0.0. Both install steps treat this as new on every
            // start of such a build, even after ProtectedVersion has been stored.
            var version = Assembly.GetEntryAssembly().GetName().Version;
            return version.Minor == 0 && version.Build == 0 && version.Revision == 0;
        }
    }

    private static void RelocateIfNewVersion()
    {
        var appVersion = Assembly.GetEntryAssembly().GetName().Version;
        Version protectedVersion = null;
        // A null or unparseable stored version leaves protectedVersion null, which counts as a
        // fresh install.
        Version.TryParse(DesktopSettings.ProtectedVersion, out protectedVersion);

        // This method only relocates and never writes ProtectedVersion; MigrateInstallFiles stores
        // it.
        if (protectedVersion == null || appVersion > protectedVersion || IsMajorRelease)
        {
            _x___x_x___xx___x_xx___.Info(LogFormatter.Format(OT2("ËÕÈÒÎ¤\u0083ª¯¿\u008B\u008A\u0080\u009DR``diG^FJ", "Ë\t\u0002Çn_")));
            InstallRelocator.Relocate();
        }
        else
        {
            _x___x_x___xx___x_xx___.Info(LogFormatter.Format(string.Concat(OT2("Te|lSOU\u0018j6)5/\u0007\"\u0015\u000E\u001CêíáþòÀÀÄÉ§¾¦ªÎÇ\u008D\u0080\u008ERn`jIH@\u0008", "L¥î&I\u000F\u0012a"), $"{appVersion}", OT2("", "[NåÅ´"), $"{protectedVersion}")));
        }
    }

    private static string FirstExistingPath(params string[] candidates)
    {
        // Candidates are tried in argument order, and the first that exists as either a file or a
        // directory wins.
        foreach (var path in candidates)
            if (File.Exists(path) || Directory.Exists(path))
                return path;
        
        // When nothing exists, every candidate is logged and null is returned, and that null goes
        // on to MigrateInstallFolder.
        _x___x_x___xx___x_xx___.Warn(LogFormatter.Format(OT2("\u009Dü\u009C\u00AD\u0097¦\u009A\u008F;ÄÜÉÎ\u0081}y/m»¢\u00A0 2¤¥c\n-er&F&?&?4B4\u008494á\u0090î\u009D\u0080çGD\u0082Â>4(0(~x$zq d_lx3k<g?|Ü¤\u0087£¡\u0003&#{\u0019", "_\u0015Ôû¶ï±\u0083©wv\u0012S") + string.Join(OT2("}x", "\u008E{~ÈÝÔ¿"), candidates)));
        return null;
    }

    private static void MigrateInstallFiles()
    {
        var appVersion = Assembly.GetEntryAssembly().GetName().Version;
        Version protectedVersion = null;
        Version.TryParse(DesktopSettings.ProtectedVersion, out protectedVersion);

        // Same new-version test as RelocateIfNewVersion, written with CompareTo instead of the >
        // operator.
        if (protectedVersion == null || appVersion.CompareTo(protectedVersion) > 0 || IsMajorRelease)
        {
            // Source folders are looked up beside the entry assembly, not under the data paths.
            string wwroot = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            var sw = new Stopwatch();
            sw.Start();
            _x___x_x___xx___x_xx___.Info(LogFormatter.Format(string.Concat(OT2("2\u001E\u0011\u001D÷ãÿÿ¿ÄØÚß®¬´÷¼\u008C\u0082\u0092\u0088{)v~r@_\u0013\\3'\"v", ""), $"{protectedVersion}", OT2("]ðä²", ""), $"{appVersion}", OT2("", "Ì\u000E·¥ùùþ"), wwroot)));

            // Each target directory is paired with two candidate source subfolders; the first one
            // present is migrated.
            MigrateInstallFolder(Paths.GetProgramDirectory(), FirstExistingPath(
                Path.Combine(wwroot, OT2("", "ó9\u0094ðÀÍ`")),
                Path.Combine(wwroot, OT2("", "\u0011\u0087(þý`C¢"))));

            MigrateInstallFolder(Paths.GetCacheDirectory(), FirstExistingPath(
                Path.Combine(wwroot, OT2("ÓæðñÆÙ\u009FÂÖ¶", "")),
                Path.Combine(wwroot, OT2("", "ÏaªÅ#s;åc"))));

            MigrateInstallFolder(Paths.GetResourceDirectory(), FirstExistingPath(
                Path.Combine(wwroot, OT2("¯ekmzqFhCYV(c.2\u0012", "T~^Ç.^ç\rH")),
                Path.Combine(wwroot, OT2("MD^VQ©Úñ÷ÁÆÝÒü·\u00ADº´Ï\u0092\u0086\u0086", ""))));
            
            // Optional content is migrated only for products that declare it.
            if (ProductInfo.HasOptionalContent)
            {
                MigrateInstallFolder(Paths.GetOptionalContentDirectory(), FirstExistingPath(
                    Path.Combine(wwroot, OT2("", "²\u001B*q\r")),
                    Path.Combine(wwroot, OT2("MD^VQ©ÙñöÒÅÑÃÛ¶â©³\u0091", "é\u001E\u0082Øæ"))));
            }

            _x___x_x___xx___x_xx___.Info(LogFormatter.Format(OT2("", "f<K\u0012Á") + $"{sw.ElapsedMilliseconds}"));
            // The version is stored only after every folder is handled. If a step throws, nothing
            // is recorded and the migration runs again on the next start.
            DesktopSettings.ProtectedVersion = appVersion.ToString();
        }
    }
}
