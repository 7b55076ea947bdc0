/*
 * Static application shell for a desktop client that builds the service graph, runs the startup
 * sequence, answers license queries and handles shutdown, account switching and moving the data
 * folder. StartAsync fills the static service properties from the resolver, reads the previous
 * run's flags from AppSettings, shows a splash screen, loads accounts, deploys native libraries
 * and decides whether to show login or license windows. The license properties read stored values
 * from AppSettings. CloseSession copies the owning account's license into those settings, so the
 * next start can show license text before any account is loaded. Startup sets a session-open flag
 * and clears a stable-run flag, and FinishClose and a one-minute timer reset them, so the next
 * start can detect an abnormal exit. Most dialogs and window updates are marshalled onto the Xwt
 * application thread, while slow work runs on thread-pool tasks.
 */
namespace WelreLio.PERSONAL;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ClientLib = WelreLio._xx_xx_x__xx______x____x;
using CoreLib = WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using BaseLib = WelreLio.___x_xxx_x__x_x_____xxx;
using Logging = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using LogFormat = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x;
using Account = WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___;
using AccountBase = WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x__xxxx__x_xxxx__xxx___;
using AccountContext = WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_;
using AccountTypes = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx__xx_x__xx______x_;
using LicenseModel = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.___xx_xxxx______xxxx___x;
using Results = WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using Strings = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx;
using RuntimeInfo = WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x;
using FileUtil = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx;

/// <summary>
/// Holds all application-wide state as static members, so each property below is null until
/// StartAsync has assigned it, and code that runs earlier must not use it.
/// </summary>
public class ValviDexApp
{
  public enum DesktopPlatform
  {
    Mac,
    Windows,
    Gtk,
    Other
  }

  /// <summary>
  /// Fixed at compile time rather than detected at run time.
  /// </summary>
  public const DesktopPlatform PLATFORM = DesktopPlatform.Mac;
  /// <summary>
  /// Delay in milliseconds, one minute, after which StartAsync marks the current run as stable in
  /// AppSettings.
  /// </summary>
  private const int MIN_WAIT = 60000;
  /// <summary>
  /// The logger name is built at type initialization through Unscramble, so it is available before
  /// any other static member is set.
  /// </summary>
  private static readonly Logging.ILogger Log = Logging._xx_x_x__xxx____x_x__.GetLogger(Unscramble("%\u0010\u001AÄÿõòÌ\u0087ôÒÍ®¸¼ªÏª\u009D\u0097\u0094kHviJ\\@F", "i:m`YÇhÆ\u00AD÷h\u001C+\u0090\u0005Y\u009D"));
  /// <summary>
  /// The longest data-folder path MoveDataFolderAsync accepts: 50 characters when the runtime flag
  /// is set and 100 otherwise.
  /// </summary>
  private static readonly int MaxFolderPathLength = RuntimeInfo._xx_x_xx____x_______xx ? 50 : 100;
  /// <summary>
  /// Guid.Empty means "not chosen yet"; the CurrentAccountId getter maps it to the default account
  /// id.
  /// </summary>
  private static System.Guid _currentAccountId = Guid.Empty;
  /// <summary>
  /// StartAsync stores this version as the last-run version, and the downgrade check compares the
  /// stored value with the entry assembly version.
  /// </summary>
  private static System.Version AppVersion = new System.Version(10, 0, 56, 0);
  public static readonly string TransferFormatName = Unscramble("", "");
  /// <summary>
  /// DateTime.MaxValue acts as the "no expiry" sentinel tested by DaysUntilExpiration and
  /// IsExpired.
  /// </summary>
  private static readonly System.DateTime _expirationDate = DateTime.MaxValue;
  public static readonly string PrimaryTransferTypeId = Unscramble("", "");
  public static readonly string SecondaryTransferTypeId = Unscramble("í¨¢\u008C§½\u008A\u0084ß¹tsovtNO_L}3#07\u0007", "");
  /// <summary>
  /// Drag-and-drop or clipboard type built from the id string above, so both are fixed once the
  /// type is initialized.
  /// </summary>
  public static readonly Xwt.TransferDataType PrimaryTransferType = Xwt.TransferDataType.FromId(PrimaryTransferTypeId);
  public static readonly Xwt.TransferDataType SecondaryTransferType = Xwt.TransferDataType.FromId(SecondaryTransferTypeId);
  /// <summary>
  /// Appended to a copied library's file name to name the empty marker file that CopyLibrary uses
  /// to skip copies that are already current.
  /// </summary>
  private static readonly string MarkerSuffix = Unscramble("\u0098Ø¼¿¿²", "<¸'\u009A\u0014o(Ñé)'");
  /// <summary>
  /// Re-entrancy guard for SwitchAccount, so a switch requested while its login window is open does
  /// not open a second one or show the window again.
  /// </summary>
  private static bool _switchingAccount = false;

  public static ______x_xxxxx____xxx__x Services { get; private set; }
  public static INativeDesktopUtilities NativeUtilities { get; private set; }
  public static ____xxx_______x____x__x_ Visualization { get; private set; }
  public static __xx_x__xx_x_x_xx____xx NativeBindings { get; private set; }
  public static __x__x_____xx_xxx__xx__._____x___xx_x_xxxx_xx__ DesktopSettings { get; private set; }
  public static bool IsShuttingDown { get; private set; }
  public static __x_x_x_xxxx_____x____xx AppSettings { get; private set; }
  public static CoreLib._xx_x__x__xx__________x_ Contexts { get; private set; }
  public static ClientLib._____xxxx_xxxx___x_x_x__ Accounts { get; private set; }
  public static ClientLib.__xxxxxxxxx_____x_xx_xxx.___xx_x_xxx____xxxxx_x_x ServicesProvider { get; private set; }
  /// <summary>
  /// Reads never return Guid.Empty: until a real id is set, the getter returns the default account
  /// id. Assigning Guid.Empty restores that fallback.
  /// </summary>
  public static Guid CurrentAccountId
  {
    get
    {
      if (_currentAccountId == Guid.Empty)
      {
        return Account._x_xx__xx_xx__xxxxxx_x__;
      }
      else
      {
        return _currentAccountId;
      }
    }
    set
    {
      _currentAccountId = value;
    }
  }
  public static CoreLib._x_xx__x__xx___x_x_x_xx_.__x_x_x___xxxxx_x___x___ Storage { get; private set; }
  public static ClientLib.____x__xxxx_xxxxx___xxx_ PathProvider { get; private set; }
  public static ClientLib._x_x_x_x____x_xxx_xxx___ UserSettings { get; private set; }
  public static CoreLib._xxx_xxx_x____x___x_x_xx Messages { get; private set; }
  public static __x___xxx_x___xxxx____x BackgroundTasks { get; private set; }
  public static __x_xxxx__x____x______ ChangeTracker { get; private set; }
  public static __x_____xxxx___x____ ActivityMonitor { get; private set; }
  public static ClientLib._x___x______xxx____xxx__ Authentication { get; private set; }
  public static ClientLib._xxxx__xxxx__x_x_xxxx__x Service { get; private set; }
  public static CoreLib._x____x_xxx_xx___x_x__ ServerConnection { get; private set; }
  public static ClientLib._xx_x_xxxx_xxxx__xx____ AccountKeys { get; private set; }
  public static RuntimeInfo AppEnvironment { get; private set; }
  public static ___x__xxx_xxx_x_x_xx_xx Session { get; set; }
  private static ClientLib.__xxxxxxxxx_____x_xx_xxx.__x_x_____x_xxxxxxx_xx PollService { get; set; }
  public static bool ExternalLaunch { get; set; }
  /// <summary>
  /// Read through PathProvider on every call, so it reflects a data folder changed by
  /// MoveDataFolderAsync only if the provider reads the updated setting.
  /// </summary>
  public static string GetBrainsFolder() => PathProvider.___xx___x_xxx_x__x_x__x_();
  public static bool DiagnosticsEnabled { get; private set; }
  public static bool RestoreSession { get; private set; }
  public static DateTime ExpirationDate => _expirationDate;
  /// <summary>
  /// Returns -1 when there is no expiry date and otherwise the whole days left, clamped at 0. For
  /// example, 3.7 days left gives 3, and a date already past gives 0.
  /// </summary>
  public static int DaysUntilExpiration
  {
    get
    {
      if (_expirationDate == DateTime.MaxValue)
      {
        return -1;
      }
      else
      {
        // TimeSpan.Days truncates toward zero, so a partial last day counts as 0.
        return Math.Max((_expirationDate - DateTime.UtcNow).Days, 0);
      }
    }
  }
  /// <summary>
  /// Never true while the expiry date is the MaxValue sentinel.
  /// </summary>
  public static bool IsExpired
  {
    get
    {
      if (_expirationDate == DateTime.MaxValue)
      {
        return false;
      }
      else
      {
        return _expirationDate < DateTime.UtcNow;
      }
    }
  }
  /// <summary>
  /// Returns -1 for a perpetual license, and also when less than one full day remains. For example,
  /// 6.9 days gives 6, while 0.5 days or a past date gives -1, the same as perpetual.
  /// </summary>
  public static int DaysUntilLicenseEnd
  {
    get
    {
      if (AppSettings._______xxxxx__x_xx__xxx == DateTime.MaxValue)
      {
        return -1;
      }
      else
      {
        var remainingDays = AppSettings._______xxxxx__x_xx__xxx - DateTime.UtcNow;
        if (remainingDays.Days > 0)
        {
          return remainingDays.Days;
        }
        else
        {
          return -1;
        }
      }
    }
  }
  /// <summary>
  /// True only when the stored license end is still in the future and the running major and minor
  /// version is covered by the stored version limit.
  /// </summary>
  private static bool LicenseValid
  {
    get
    {
      bool versionCovered;
      if (AppSettings.____xxxx_x___x_x__xxxx_x > 0)
      {
        // Major and minor are joined as decimal text and then parsed. For example, version 10.0
        // becomes "100", which is covered when the stored limit is 100 or higher.
        versionCovered = int.Parse($"{AppEnvironment._xx_x___xx_____xxxx__x__.Major}{AppEnvironment._xx_x___xx_____xxxx__x__.Minor}") <= AppSettings.____xxxx_x___x_x__xxxx_x;
      }
      else
      {
        // A limit of zero or less puts no restriction on the version.
        versionCovered = true;
      }
      // The non-short-circuit & evaluates both operands, and the result is true only if both hold.
      return AppSettings._______xxxxx__x_xx__xxx > DateTime.UtcNow & versionCovered;
    }
  }
  /// <summary>
  /// Perpetual is marked by the MaxValue sentinel in the stored license end.
  /// </summary>
  public static bool LicenseIsPerpetual => AppSettings._______xxxxx__x_xx__xxx == DateTime.MaxValue;
  private static DateTime ServicesExpiration => AppSettings._x_x__x__xxxx_x__xxx_x__;
  public static AccountTypes AccountType => AppSettings.__xx___xxxx____x_x_xxxx_;
  public static bool IsPaidAccount => AppSettings.__xx___xxxx____x_x_xxxx_ != AccountTypes.Free;
  public static bool IsLicensed => LicenseValid;
  /// <summary>
  /// Services count as active while their stored expiry is in the future, for the Timeless account
  /// type, and also whenever the app is not licensed at all.
  /// </summary>
  public static bool ServicesActive => ServicesExpiration > DateTime.UtcNow || AppSettings.__xx___xxxx____x_x_xxxx_ == AccountTypes.Timeless || !IsLicensed;
  public static bool IsPro => LicenseValid && AccountType == AccountTypes.Pro;
  /// <summary>
  /// Builds the status line shown on the splash screen from stored settings only, so it works
  /// before accounts are loaded. An invalid license returns early, and otherwise the branch is
  /// chosen by perpetual state, services expiry and account type.
  /// </summary>
  public static string LicenseStatusText
  {
    get
    {
      if (!LicenseValid)
      {
        return Unscramble("ÒéÇÌ\u0090òÚ¬¸ºµ\u008F", "ßä§(óæ");
      }
      string status = "";
      // The formatted expiry is left empty when no services expiry has been stored, that is, when
      // it equals DateTime.MinValue.
      string expiry = ServicesExpiration > DateTime.MinValue ? ServicesExpiration.ToString(Unscramble("k`y\u001B&ep.'\u001C\u0015", "ÅUk\u009Fþ\u0014k")) : "";
      // A perpetual license with services still running gets a type-specific text around the
      // expiry date; once the services have lapsed, a single fixed text is used.
      if (LicenseIsPerpetual)
      {
        if (ServicesExpiration > DateTime.UtcNow)
        {
          if (AccountType == AccountTypes.Pro)
          {
            status = Unscramble("", "\u00A0\u001F+ºç\"7¦\u0097/\u0093»4") + expiry + Unscramble("\u000E", "£'º\u009A  \u0015¼±\u0003 SÑ");
          }
          else if (AccountType == AccountTypes.Free)
          {
            status = Unscramble("", "ÛVú½") + expiry + Unscramble("\t", "\u0018,\u0081aú");
          }
          else
          {
            status = Unscramble("ËÐÆ\u0090û×¦©½©\u0084ÆÏ¥\u0098wzzyD[\u000FCS0\">y", "ë\u001D;WH#}") + expiry + Unscramble("µ", "");
          }
        }
        else
        {
          status = Unscramble("Ñúà¶ÑÍÈ××³¢àõ\u0092\u008CÊ¢\u009DrqgvyP\u0004", "");
        }
      }
      else if (AccountType == AccountTypes.Pro)
      {
        // A non-perpetual license picks its text by account type, falls back to a generic text
        // with the expiry when some services expiry exists, and otherwise uses a text without a
        // date.
        status = Unscramble("BxEFpK!. u\u000E\u0006\u000B\u0015W(ôäàþ\u0082ÜÞÃ×©ì", "") + expiry + Unscramble("\u000E", "éåñ^\u001BåµË\u009CÜ ");
      }
      else if (AccountType == AccountTypes.Free)
      {
        status = Unscramble("ËÃÌÙù°¨¹¹þ·\u0089\u0092\u009E/F~{g\u0005Y]N($o", "X\u008DSf\u0085") + expiry + Unscramble("F", "\u0013Á2a?");
      }
      else if (AccountType == AccountTypes.Essentials)
      {
        status = Unscramble("k0&p\u001B7\u0006\t\u001D\tä¨îøù\u0084ø×Ë¶®\u00AD°¯Ã\u009E\u009EØ", "") + expiry + Unscramble("Ê", ":\u0018ÎÃéØu");
      }
      else if (ServicesExpiration > default(DateTime))
      {
        status = Unscramble("Ùâø¾ñÞÚÛ\u00ADèº¸©\u008D\u0087Ò", "") + expiry + Unscramble("¡", "");
      }
      else
      {
        status = Unscramble("Øýù½ðÙÛØ¬éî\u009B³Ã¹\u0094\u008Avnmpo\r", "g\u0097CF\u008C'äJ,");
      }
      return status;
    }
  }

  /// <summary>
  /// XORs each character with a mask taken from the key and the character's position. Because the
  /// mask depends only on the key and the index, applying the method twice with the same key
  /// returns the input.
  /// </summary>
  private static string Unscramble(string text, string key)
  {
    // The first four key characters are added and truncated to a char. For example, four
    // characters of code 65 give a seed of 260.
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
      // The mask is (seed + 7·i) mod 255, so it stays between 0 and 254 and only changes the low
      // byte. With seed 260, index 0 uses mask 5 and index 1 uses mask 12.
      chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
    }
    return new string(chars);
  }

  /// <summary>
  /// Constructs the license window with the optional message and flag, then passes it the
  /// main-window value of the window class.
  /// </summary>
  public static void ShowLicenseWindow(string message = null, bool flag = false) =>
    new ___xxx__x_x_xxxx_x____x_(message, flag).______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);

  /// <summary>
  /// Compares the entry assembly's version with a fixed version parsed from text. When they match,
  /// the version checks in startup, upgrade and library deployment treat every start as new.
  /// </summary>
  public static bool IsDevelopmentBuild => System.Reflection.Assembly.GetEntryAssembly().GetName().Version == new System.Version(Unscramble("ctQF_XM", "\u008B{×tXÆ|µ\u008CR"));

  /// <summary>
  /// Runs its upgrade step when no previous version is stored, when the running version is newer or
  /// in a development build. It does not write the stored version, so DeployLibraries, which runs
  /// after it and stores the new value, still sees the old one.
  /// </summary>
  private static void UpgradeSettingsIfNeeded()
  {
    var entryVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
    System.Version storedVersion = null;
    // TryParse leaves storedVersion null on missing or malformed text, which the next test treats
    // like a first run.
    System.Version.TryParse(AppSettings._xx_xx____x_x_____xx, out storedVersion);
    if (storedVersion == null || entryVersion > storedVersion || IsDevelopmentBuild)
    {
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\u0006*\u0005\t\u001B\u00136áòðöÁÕÊæÔ¬¸¥»ª\u0092\u009E", "")),
        295);
      __xxx_x__xx_x_x__xx_xx__.__x__x__x__x___xxxx__xxx();
      return;
    }
    else
    {
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("ArIW^PXc\u001F!<>\u0012\u0008?\u001EûëÿöìÁÿÛÕ³¼¬£©\u0097ÅÒ\u009AtzYsoWB]W}", "}^TáhÕDø")
        + $"{entryVersion}" + Unscramble("", "") + $"{storedVersion}"),
        298);
    }
  }

  /// <summary>
  /// Copies bundled native libraries from the executable folder into folders given by PathProvider,
  /// under the same version condition as UpgradeSettingsIfNeeded. At the end it records the running
  /// version, so later starts of the same version skip the work.
  /// </summary>
  private static void DeployLibraries()
  {
    var entryVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
    System.Version storedVersion = null;
    System.Version.TryParse(AppSettings._xx_xx____x_x_____xx, out storedVersion);
    // CompareTo(...) > 0 is the same "running version is newer" test that UpgradeSettingsIfNeeded
    // writes with the > operator.
    if (storedVersion == null || entryVersion.CompareTo(storedVersion) > 0 || IsDevelopmentBuild)
    {
      // Files are taken from the folder of the entry assembly, so the copy sources depend on where
      // the executable is installed.
      var exeFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
      var totalTime = new System.Diagnostics.Stopwatch();
      totalTime.Start();
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "ÒØ\u0097{\u001B¤+ª\u000F¤Wö") + $"{storedVersion}" + Unscramble("d?=y", "") + $"{entryVersion}" + Unscramble("", "") + exeFolder),
        310);
      CopyLibrary(PathProvider._xx__x_xx___xx_xx___x_x_(), System.IO.Path.Combine(exeFolder, Unscramble("*ôèíþÕÀÅßË\u0091¼¤¤", "_¢Ï§¼\u000C\u0082")));
      CopyLibrary(PathProvider._x_____xx__x_xx_xx_x_x_(), System.IO.Path.Combine(exeFolder, Unscramble("", "Áó\u0097õé\u0003")));
      CopyLibrary(PathProvider._x_x_xxxxxx__xxxxx___xxx(), System.IO.Path.Combine(exeFolder, Unscramble("", ">qê(p")));
      // The fourth library is deployed only when the runtime flag is set.
      if (RuntimeInfo.___xxxx__xxx_xx_xxxxx_x)
      {
        CopyLibrary(PathProvider.___x_____xx__x___x__xx__(), System.IO.Path.Combine(exeFolder, Unscramble("", "yÍ\\(\u0015ï5\u009D;0")));
      }
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("ÙãþÀÜÆØÚä©§·\u0084\u008B\u008B\u0091Üfb|xR^\u000ESU//\"x<\t\0\u0004\u0017çýõó¾ÌÂ\u0093", "") + $"{totalTime.ElapsedMilliseconds}"),
        323);
      // Written only after all copies were attempted, and failed copies do not stop it:
      // CopyLibrary logs its own errors and leaves out the marker, so those files are copied again
      // on the next run.
      AppSettings._xx_xx____x_x_____xx = entryVersion.ToString();
    }
  }

  /// <summary>
  /// Copies one file into targetFolder unless a marker file newer than the source shows that an
  /// earlier copy is current, then creates a fresh marker after a successful copy.
  /// </summary>
  private static void CopyLibrary(string targetFolder, string sourceFile)
  {
    // CreateDirectory has no effect when the folder already exists, so the folder is created only
    // on first use.
    System.IO.Directory.CreateDirectory(targetFolder);
    var markerFile = System.IO.Path.Combine(targetFolder, System.IO.Path.GetFileName(sourceFile) + MarkerSuffix);
    if (System.IO.File.Exists(markerFile))
    {
      // A marker written after the source's last change means the copy is current. A source that
      // changes later is newer than the marker and is copied again.
      if (System.IO.File.GetLastWriteTime(markerFile) > System.IO.File.GetLastWriteTime(sourceFile))
      {
        return;
      }
      else
      {
        // The stale marker is removed first, so a failed copy below leaves no marker and is
        // retried on the next run.
        System.IO.File.Delete(markerFile);
      }
    }

    if (System.IO.File.Exists(sourceFile))
    {
      try
      {
        BaseLib._xx_xxxxxx___x_xx__xx_._x__x_x_x___x_x_xxxxxxx_(sourceFile, targetFolder, true);
        // The empty marker file only carries a timestamp. Its creation time marks when the copy
        // succeeded.
        System.IO.File.Create(markerFile).Dispose();
      }
      catch (Exception e)
      {
        // A copy failure is logged with the source, the target and the error message, and startup
        // continues.
        Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("´\u0092$NjzEWZ\\S-j>;<\u0013\u001F\u0006\u001Eæ©çÿ÷ÉÉ\u0093È¤»»¹¯\u008D\u0085\u0095Ùu`j6f\u0014V\u0012M/g5d!YJ\nJ\u0002", "Cõ6\u0086\u0091}hH"), sourceFile, targetFolder, e.Message), 353);
      }
    }
    else
    {
      // A missing source is only logged, and nothing is copied.
      Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\u0006><=\u000C\u0002N\u0013\u0015ïï±üðÃÞ\u0094Õ\u00AD½ð²¦\u008C\u009F\u0087Ô\"Lhg{FXV^a);v&T\u0016", "Q²\"\u001E¦3\u00856í×"), sourceFile),
        357);
    }
  }

  /// <summary>
  /// Handles action messages raised by the message service. When the message's title field equals a
  /// localized text, it opens the license window; otherwise it opens a window with the message text
  /// and a list of paths, and stores that window's result back on the message.
  /// </summary>
  private static void OnActionMessage(object sender, CoreLib._x___xx__x__xx_xx______ message)
  {
    // The event can come from any thread, so all UI work is passed to the Xwt application thread.
    Xwt.Application.Invoke(delegate
      {
        if (message._xx____xx____x__x__xxx_ == Strings.GetText(Unscramble("¬\u0083\u009DeBj|hJE_\u0016j6*&:\u0006\u000C$\u0018.÷ã", "ëa\u0093\nÆ$±u\\¯\u0002õôÑ"), 0, false))
        {
          ShowLicenseWindow(message.____xxxxx___x_xx_xx_x___, false);
        }
        else
        {
          // The using block disposes the window once the call that displays it has returned.
          using (var brainWindow = new _x__xxxx__xx____x______x())
          {
            ((Xwt.WindowFrame)brainWindow).Title = message._xx____xx____x__x__xxx_;
            brainWindow.Content = new _x_x__xxxx_x_xx_xx_x____(message.____xxxxx___x_xx_xx_x___)
              { Margin = 10, Wrap = Xwt.WrapMode.Word, WidthRequest = 500 };
            // The first path is passed on its own and the rest as an array, so the message must
            // carry at least one path.
            var firstPath = message._xxxx_x___xx__xxxxx_x__[0];
            brainWindow._xx________xx____xxx___x(firstPath, message._xxxx_x___xx__xxxxx_x__.Skip(1).ToArray());
            // The result is written back onto the message object, so the code that raised the
            // event can read the user's answer from it.
            message.___xxxxx_x__x_xxxxxx_xx = brainWindow.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
          }
        }
      }, false);
  }

  /// <summary>
  /// Saves license state, optionally signs out and notifies, then runs FinishClose. A second call
  /// during a shutdown that is already running, while the static flag is set, only runs
  /// FinishClose.
  /// </summary>
  public static void CloseSession(bool signOut, bool rememberLogin, bool closeAccounts, bool storeLicense, bool notify)
  {
    if (IsShuttingDown && _xx__x_x_x_x_x_xxxx__x_.___x_x__xx_xx___xxx_x___)
    {
      FinishClose(rememberLogin, closeAccounts);
      return;
    }
    else
    {
      // Set before any other step, so later calls see that a shutdown is in progress.
      IsShuttingDown = true;
      // Copies the license of the account that owns the current id into AppSettings, so the
      // license properties and the splash text work on the next start before any account is
      // loaded.
      if (storeLicense && Accounts._xx_x_x_x___xx___xx_xx__ != null)
      {
        AppSettings._xxx__x_x_xxx____x_____ = CurrentAccountId;
        // FirstOrDefault takes the first account that matches the current id and has the flag set,
        // and leaves the stored settings unchanged when none matches.
        var ownerAccount = Accounts._xx_x_x_x___xx___xx_xx__.FirstOrDefault(account => account._x_x_____xx______x_____ == CurrentAccountId && account._x___x_x__xxx___x_xxx_x_);
        if (ownerAccount != null)
        {
          var ownerLicense = GetLicenseModel(ownerAccount);
          if (ownerLicense != null)
          {
            AppSettings.____xxxx_x___x_x__xxxx_x = ownerLicense.LVer;
            AppSettings._______xxxxx__x_xx__xxx = ownerLicense.LVUntil;
            AppSettings._x_xxx__x_x_xx_x__xxxx_ = ownerLicense.LHCheck;
            AppSettings._x_x__x__xxxx_x__xxx_x__ = ownerLicense.ServicesExpiration;
            AppSettings.__xx___xxxx____x_x_xxxx_ = ownerLicense.AccountType;
            AppSettings.______xx_x_xxx_xx_xx__ = ownerLicense.Message;
          }
        }
      }
      if (signOut)
      {
        ___x_x____xxxx_x_xx_____.____x_xx_x_x_xxxxxxx_();
      }
      __x_xx_x_____xx_x_xxxx_x.__x_x_x___x_x_x_x__xx_x_(true);
      // The notification is sent only when login is remembered, the caller asked for it and
      // services are active.
      if (rememberLogin && notify && ServicesActive)
      {
        _xx__x_x_x_x_x_xxxx__x_._xx__xxxxx_xxxxxxx__xx();
      }
      FinishClose(rememberLogin, closeAccounts);
    }
  }

  /// <summary>
  /// Ends the session: it calls the resolved service, clears the session-open flag so the next
  /// start sees a normal exit, stores the remember-login choice and optionally closes all accounts.
  /// </summary>
  public static void FinishClose(bool rememberLogin, bool closeAccounts)
  {
    Services.__xxxxx_x_xx_x_x_x___<ClientLib._xxx_xxx____x_x_xxx___>()._xx_xxxx_x____x_x__x____();
    // StartAsync sets this flag to true, so leaving it true after a crash is what makes the next
    // start show the login window.
    AppSettings.___xxx_x_x_xxxxx___x = false;
    AppSettings.__x___xx_x_x_____x_x____ = rememberLogin;
    if (closeAccounts)
    {
      Accounts.__x_xx__x_x____x_x_x__xx();
    }
  }

  /// <summary>
  /// Returns true at once when there is no pending background work. Otherwise it asks the user, and
  /// continues only when the answer is the first button's text.
  /// </summary>
  public static bool ConfirmPendingWork() {
    if (BackgroundTasks._x_xxxx__x____xx____x_()) {
      var cancelText = Strings.GetText(Unscramble("{P+ 55\u0006G1\u0007\u000EéåðûÕÁÀØ\u0093\u0095¾»\u00AD", ";\u000Ba\u0090Û"), 0, false);
      var pendingText = BackgroundTasks.__x_xx__x_x___x____x();
      // The dialog returns the chosen button's text, so the comparison is a string match against
      // the localized button label.
      if (Messages.__xxxx__x_xx__xx__(Strings.GetText(Unscramble("", ""), 0, false), string.Format(Strings.GetText(Unscramble("\n<=\u000F\u0005\u0016V/ôâ÷þÑÚüÞØ\u00A0«¦»\u0093\u008CÁ¦\u008Fjacn", "CWæÌÎÍm"), 0, false), pendingText), new string[] { cancelText, Strings.GetText(Unscramble("vN6=?9p&\r\u001D\u0019ää", "}\u0092ÊY½eóôi¶\u0019'f¶"), 0, false) }) != cancelText) {
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// Stops polling, asks about pending work, closes the session, logs a framed banner and exits the
  /// Xwt application. Returns false without doing anything else when the user declines in
  /// ConfirmPendingWork.
  /// </summary>
  public static bool Shutdown(bool signOut, bool rememberLogin, bool closeAccounts, bool storeLicense = true, bool notify = false)
  {
    // PollService is only assigned ten seconds after startup, so the null-conditional call is
    // needed for early shutdowns.
    PollService?.________x_xx_x_x____();
    if (!ConfirmPendingWork())
    {
      return false;
    }
    NativeUtilities.__x___x_x_x__x_xx__x_x();
    CloseSession(signOut, rememberLogin, closeAccounts, storeLicense, notify);
    // An extra phrase is added to the log banner only when login is not remembered.
    string loginSuffix = rememberLogin ? "" : Unscramble("\u000BTX#\"*u=\rJ\u0014\n\réÿ¸»ÊÈÔ\u0097Êªì±¿Á\u008B\u0083\u0099\u008E`h3{OL", "");
    string banner = Unscramble("", "") + $"{System.Reflection.Assembly.GetEntryAssembly().GetName().Version}" + Unscramble("\u000B", "ô¤Ô³\u0088Å") + loginSuffix + Unscramble("\u009A¶©¼ö®\u0091\u0088\u0091\u009Cr{icqHR\u0012Z,(=08M", "");
    var frame = new System.Text.StringBuilder();
    // One frame character is appended per banner character, so the frame line is as long as the
    // banner.
    for (var i = 0; i < banner.Length; i++) {
      frame.Append(Unscramble("\u008E", "¨ö[²àãL\u0005%"));
    }
    Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("m", "ÎÌH\u0083ü$^ji") + banner + Unscramble("V", "\u00A0|³\u008BfÙ[\u0006") + frame.ToString() + Unscramble("\u001E\u0011(", "D\u0013Âù þ½¢")),
      464);
    // Exit is called after the log line, so the banner is written before the application loop
    // ends.
    Xwt.Application.Exit();
    return true;
  }

  public static bool StartupCompleted { get; private set; }

  /// <summary>
  /// Returns None for a null account or when its license cannot be fetched; otherwise the type from
  /// the fetched license model.
  /// </summary>
  public static AccountTypes GetAccountType(Account account)
  {
    if (account != null)
    {
      var license = GetLicenseModel(account);
      if (license != null)
      {
        return license.AccountType;
      }
    }
    return AccountTypes.None;
  }

  /// <summary>
  /// Fetches the license model for an account through Accounts and the environment value. Returns
  /// null for a null account, an unsuccessful response or any exception, which is logged.
  /// </summary>
  private static LicenseModel GetLicenseModel(Account account)
  {
    if (account == null) return null;
    try
    {
      Results.LogicGenericResponse<LicenseModel> result = Accounts.____x_x_x___xxx_xx__xxx_(account._x_x_____xx______x_____).____x_xxx_____x___x_x__(AppEnvironment.______x_xxx__x____x_x_xx);
      // The response is cast to its base type to reach Succeeded(). Item is returned only when the
      // call succeeded.
      if (((Results.LogicResponse<Results.LogicGenericResponse<LicenseModel>>)result).Succeeded())
        return result.Item;
    }
    catch (Exception ex)
    {
      Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("x<(7)\u0014\u000E\u0001\u001B\\àëäÿ÷Ò\u008DÃÓ«¥µ÷ª\u0097\u0095\u009A\u0094e)dx>P\\W[5-o7>\u0007\u0004\u0007\u0017ô§çûúÌ\u008A××Íæ¸§¾\u0090É¹³Þ", "Ú¨æÒ8\u009Bý") + account._x_x_____xx______x_____ + Unscramble("\u0098\u0089", "") + ex),
        502);
    }
    return null;
  }

  /// <summary>
  /// Fetches the account's license in the same way as GetLicenseModel and passes a successful
  /// result, with another account id and the force flag, to a static method. Failures are only
  /// logged and nothing is returned.
  /// </summary>
  public static void RefreshAccountLicense(Account account, bool force = false)
  {
    try
    {
      Results.LogicGenericResponse<LicenseModel> result = Accounts.____x_x_x___xxx_xx__xxx_(account._x_x_____xx______x_____).____x_xxx_____x___x_x__(AppEnvironment.______x_xxx__x____x_x_xx);
      if (((Results.LogicResponse<Results.LogicGenericResponse<LicenseModel>>)result).Succeeded())
        ______x_xxxxx____xxx__x.__x__xxx__xx_xx__xxx_xxx(result.Item, account._xx_x_x_x__x_x_xx_x__xx_, force);
    }
    catch (Exception ex)
    {
      Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("_YKJFI-$<y\u0003\u0006\u001B\u0012\u0014÷ªæðöÊÈ\u0094Ï°°¹¹¹Å\u0098\u009CÚwytvj@\u000CRY\"':8)D\u0002\u001C\u001Fï§èúî\u0083ßÂÝÍæ\u0084\u0090û", "\r£(A\u0008à{\nÎ!\u009CÙ") + account._x_x_____xx______x_____ + Unscramble("ÔÕ", "#Í¬Q$TNàËÇ÷Ê") + ex),
        523);
    }
  }

  /// <summary>
  /// Runs the whole startup sequence. Each early return or Shutdown call leaves StartupCompleted
  /// false, and any exception not handled inside is passed to the handler in the final catch.
  /// </summary>
  public static async System.Threading.Tasks.Task StartAsync(______x_xxxxx____xxx__x services, CoreLib.IDependencyResolver resolver, System.Action onStarted)
  {
    // The version banner is framed above and below by lines of one repeated character as long as
    // the banner.
    string banner = Unscramble("%-@sGkBVW+l\u0017?\u0012\u0003\u001B\u0019\r¤Ý÷ëÓÎÁÛ\u009C", "C¤q¬\u0011k\u0084") + $"{System.Reflection.Assembly.GetEntryAssembly().GetName().Version}" + Unscramble("Z¢", "\rÁñ¹vÂpä°");
    var frame = new System.Text.StringBuilder();
    for (var i = 0; i < banner.Length; i++)
    {
      frame.Append(Unscramble("a", "íNÍ8J%\u008D\u0017ra\n<"));
    }
    Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("ÉÀÛ", "Ú\u0088<$äBæ") + frame.ToString() + Unscramble(",", "ê£OHï2") + banner + Unscramble("|", "") + frame.ToString() + Unscramble("\u0087", "N#KÐ\u008EBáãÚ$®\u0081")),
      534);

    bool previousSessionOpen = false;
    bool previousRunStable = true;
    bool rememberLogin = true;
    int loginCount = 0;
    _xx_xxx___xxxxx__xx____x splash = null;
    bool needsLogin = false;
    try
    {
      // Every static service is assigned here before any handler is attached, because the handlers
      // and later steps read these properties.
      Services = services;
      NativeUtilities = resolver.____x____x_x___xxx___x<INativeDesktopUtilities>();
      Storage = resolver.____x____x_x___xxx___x<CoreLib._x_xx__x__xx___x_x_x_xx_.__x_x_x___xxxxx_x___x___>();
      PathProvider = resolver.____x____x_x___xxx___x<ClientLib.____x__xxxx_xxxxx___xxx_>();
      DesktopSettings = resolver.____x____x_x___xxx___x<__x__x_____xx_xxx__xx__._____x___xx_x_xxxx_xx__>();
      AppSettings = resolver.____x____x_x___xxx___x<__x_x_x_xxxx_____x____xx>();
      // Contexts is built from a RuntimeInfo resolved directly, because AppEnvironment is only
      // assigned a few lines below.
      Contexts = new CoreLib._xx_x__x__xx__________x_(resolver.____x____x_x___xxx___x<RuntimeInfo>().______x_xxx__x____x_x_xx);
      Accounts = resolver.____x____x_x___xxx___x<ClientLib._____xxxx_xxxx___x_x_x__>();
      Visualization = new ____xxx_______x____x__x_();
      NativeBindings = new __xx_x__xx_x_x_xx____xx();
      ServicesProvider = resolver.____x____x_x___xxx___x<ClientLib.__xxxxxxxxx_____x_xx_xxx.___xx_x_xxx____xxxxx_x_x>();
      UserSettings = resolver.____x____x_x___xxx___x<ClientLib._x_x_x_x____x_xxx_xxx___>();
      Messages = resolver.____x____x_x___xxx___x<CoreLib._xxx_xxx_x____x___x_x_xx>();
      BackgroundTasks = new __x___xxx_x___xxxx____x();
      ActivityMonitor = new __x_____xxxx___x____();
      ChangeTracker = new __x_xxxx__x____x______();
      Authentication = resolver.____x____x_x___xxx___x<ClientLib._x___x______xxx____xxx__>();
      Service = resolver.____x____x_x___xxx___x<ClientLib._xxxx__xxxx__x_x_xxxx__x>();
      ServerConnection = resolver.____x____x_x___xxx___x<CoreLib._x____x_xxx_xx___x_x__>();
      AccountKeys = resolver.____x____x_x___xxx___x<ClientLib._xx_x_xxxx_xxxx__xx____>();
      AppEnvironment = resolver.____x____x_x___xxx___x<RuntimeInfo>();
      // OnActionMessage is attached to two events, so both kinds of action message take the same
      // path.
      Messages._xxxx_x____xxxxxxx__xxx_ += new EventHandler<CoreLib._x___xx__x__xx_xx______>(OnActionMessage);
      Messages.___x_x_xx__x_x_xxx__x___ += new EventHandler<CoreLib._x___xx__x__xx_xx______>(OnActionMessage);
      ServicesProvider.___xxx__xx______xxxx_xxx += new EventHandler<ClientLib._xxxx___x____xxx_x_x_>(OnOpenRequested);
      // A missing or malformed last-run version leaves lastRunVersion null, and the downgrade
      // check below is then skipped.
      Version.TryParse(AppSettings._x_x__xxxxx__x_x_xx_x_, out var lastRunVersion);
      var entryVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
      // Refuses to run an older build over settings written by a newer one. For example, last run
      // 10.1 and running 10.0 shows a message and shuts down. Development builds are exempt.
      if (lastRunVersion != null && lastRunVersion > entryVersion && !IsDevelopmentBuild)
      {
        Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "â¶ik£\u0014sË\u009E") + $"{lastRunVersion}" + Unscramble("ÁÖ«`~`sNF\u000F", "\u009D\u008CËùæ\u00AD") + $"{entryVersion}"),
          573);
        Messages.__xxxx__x_xx__xx__(Strings.GetText(Unscramble("", ""), new string[] { lastRunVersion.ToString() }),
          Strings.GetText(Unscramble("", "O\u009ChÛ\r·õXò"), 1, new string[] { entryVersion.ToString(), lastRunVersion.ToString() }),
          new string[] { Strings.GetText(Unscramble("ïÁÏ¶¦¾ù\u0091®", ""), 0, false) });
        Shutdown(false, true, false, false, false);
        return;
      }
      // Records AppVersion, the fixed version, as the last run.
      AppSettings._x_x__xxxxx__x_x_xx_x_ = AppVersion.ToString();
      var pendingUpdate = AppSettings.__x__x__xx_xxxxx_x_____x;
      // The pending update is cleared before it is checked, so the retry prompt appears at most
      // once for each stored value.
      AppSettings.__x__x__xx_xxxxx_x_____x = null;
      // Only a pending update that differs from the running assembly version counts as unfinished;
      // a matching value means the update was applied.
      if (pendingUpdate != null && pendingUpdate != entryVersion)
      {
        Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("x07\"<?\u0002\u001E\u0018\u0017\u0011¦úõè\u0082ÃÅÄÊå¹£¾\u0080\u009C\u008A\u0092Ýgyg:EAIPX6.<-@\u0011\u000B\u0007\u000Fêåÿ¸ûÃÙÑØ¶¬´÷«\u0095\u0083\u009DÚplcc\u007FWX\u001D\u001A\r)<\"}\u0012\u000E\0\néèàµéÓÎÐÌÚ¢í\u00A0´ØÉ", "") + $"{pendingUpdate}" + Unscramble("+,PoSZJXId=7+\u0013\u000E\u0001\u001BF£", "ÎXÎ\u000F£KÞNÙ") + $"{entryVersion}"),
          584);
        var retryText = Strings.GetText(Unscramble("", "¼´õN°\u0081í¹ð-ÒNs"), 0, false);
        if (Messages.__xxxx__x_xx__xx__(Strings.GetText(Unscramble("", "/lËÖmí"), 0, false), Strings.GetText(Unscramble("C\u007FftP\u0007vVW))7\u000E\u000E=\u001F\u0012\u001CðîÆöîÂÙãÙ±¹¸·±", "\u009A7;ø\u0087°\"ØÅâ£"), 1, false), new string[] { retryText, Strings.GetText(Unscramble("", "{D<ÏÖN\u0080"), 0, false) }) == retryText)
        {
          // The retry runs on the application thread with a platform-dependent argument and is
          // followed by a shutdown, and startup returns at once.
          Xwt.Application.ExecuteOnApplicationThread(delegate
          {
            if (RuntimeInfo.___xxxx__xxx_xx_xxxxx_x)
            {
              _x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx(Unscramble("2\u0015\u001C\u001F\u0005G«¤æñÅÅÜÔÕ\u00ADä²·²É\u0089\u009B\u008Cmf~y{\u000B@UXo< 3?\u0011\tL\u000C¼", "¿µÕ\u000F") + pendingUpdate.ToString(), true);
            }
            else
            {
              _x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx(Unscramble("", "") + pendingUpdate.ToString(), true);
            }
            Shutdown(false, true, false, false, false);
          }, true);
          return;
        }
      }
      // A stored server override is applied to the connection before any account work begins.
      if (AppSettings.__xx_xx_____xxx_xxxx_ != null)
      {
        ServerConnection._x___xxxx__x_xxxx_xx_x__ = AppSettings.__xx_xx_____xxx_xxxx_;
        Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("ãÏÏÛÛ¦®ñ¯°\u0094\u0086\u009D\u0095d*uqmCN@T00p#1E7\u0008JüÕ", ""), AppSettings.__xx_xx_____xxx_xxxx_),
          602);
      }
      _x_x_x__xxx__x___x_x_._xx__x_xx__x_____xx_x_x = NativeUtilities.____xxx___x___xx_xx_xx__();
      var buildKind = RuntimeInfo._xx_x_xx____x_______xx ? Unscramble("ÈÏÃÐÔµº", "") : Unscramble("0\u0005\u0008=*", "\u009FÍþð\u0015Z.C");
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(buildKind + Unscramble("\u0015\u0011c", "L\u0013È\röp") + _x_x_x__xxx__x___x_x_._xx__x_xx__x_____xx_x_x),
        608);
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("åÕÉ¦¾±¥»Å\u009E\u0096\u0094flb~pB\u000CWS2)-:8\0QR", "\u0019\u0012É¸O") + $"{AppSettings._x__x_xx_x___xx_xx_x__x}"),
        609);
      if (AppEnvironment.__x_xxxx_x__xxxx_x___x)
      {
        Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("", "u§\u0001ÃY"), 0, false), Strings.GetText(Unscramble("", ""), 1, new string[] { _x_x_x__xxx__x___x_x_._xx__x_xx__x_____xx_x_x }));
        Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("ü÷/&90\u000B\u0002\u0005\u001C\u0017naxsJMD_V©\u00A0»²µ\u008C\u0087\u009E\u0091èãúýôÏÆÙÐ(\u0003EYMp|cu\u0013\u001C\n\u0012}+;7+ÁÓÇÛÛ\u0083ùèëë\u0083\u0080ô\u009F§½µ´ªCI\u001E", "O\u0015CO\u0096ÁÂGêË¹!Òk") + _x_x_x__xxx__x___x_x_._xx__x_xx__x_____xx_x_x + Unscramble("g^Q¨£º½´\u008F\u0086\u0099\u0090ëâåü÷ÎÁØÓ+\"%<7\u000E\u0001\u0018\u0013jmd\u007FvI@[r", "\u0090ÝR¬")),
          613);
      }
      if (RuntimeInfo._xx_x_xx____x_______xx && NativeUtilities._xx__xxxx_x__x_xx_x_x__x())
      {
        Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("p^6,3#;\u0001L\0\u000Eàúûãí\u0084ÊÁ\u0099¡££¼²\u008A\u0099\u0085\u008Aasag2\u0003cVVP4$:<L", "\u0091\u008El§")), 618);
      }
      var dataFolder = GetBrainsFolder();
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\u000B\u000F\u0008\u001AU>ñëøöì\u0086éÝÉ§ª¤¸¬\u009CÖÓ", "S¼tÔHóÞ}") + dataFolder),
        623);
      // The native utilities check the data folder, and a positive result is only logged as a
      // warning; startup continues.
      if (Services.__xxxxx_x_xx_x_x_x___<ClientLib.INativeClientUtilities>()._xx_xxxxxxx___x__xx_xxx(dataFolder))
      {
        Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\"%\u001C\u0017nk", "y\u001D\u0095ûOEÕ:k") + dataFolder + Unscramble("", "")),
          625);
      }
      if (RuntimeInfo._xx_x_xx____x_______xx)
      {
        _x__xx__xx__xxxx_xx__x_._xx_x_x__xxxx_x_xx__x_xx();
        NativeUtilities.___xxxx_x____x_xxxxxxx_(AppSettings._x__x_xx_x___xx_xx_x__x);
      }
      // Diagnostics come from one setting, and are also turned on when a second setting and a
      // native check are both true.
      DiagnosticsEnabled = AppSettings.__x_xxx__x__x__x__xxx_;
      if (AppSettings._x___x__x____xxx________ && NativeUtilities._x__xxx__x_x_x_xx_xx_x())
      {
        DiagnosticsEnabled = true;
      }
      if (NativeUtilities.__xxxx_x_x__x__x__xxx_x_() || DiagnosticsEnabled)
      {
        _x__xx__xx__xxxx_xx__x_._xx__x_xxxxxx_xxxx_x_xx_();
        ClientLib._x__x_xxx__xx_xx_x_xx_x._xxx__x______x_x____._xx_x_xx__xx_x_xxx_x___x();
      }
      RestoreSession = AppSettings._x_x_xx_xx_xx_x__x_x_x_;
      previousSessionOpen = AppSettings.___xxx_x_x_xxxxx___x;
      previousRunStable = AppSettings._xx__x_x__x_xx_xx_____x_;
      rememberLogin = AppSettings.__x___xx_x_x_____x_x____;
      loginCount = AppSettings._xxx_x__xx_xxx___x_;
      // Marks this session as open and not yet stable. FinishClose clears the first flag on a
      // normal close, and the MIN_WAIT timer sets the second after one minute.
      AppSettings.___xxx_x_x_xxxxx___x = true;
      AppSettings._xx__x_x__x_xx_xx_____x_ = false;
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("UyM\\DsW$ <=", "´Ün\u0014Ð")),
        652);
      // The new-user result chooses the splash text and the last argument of the splash
      // constructor.
      var isNewUser = resolver.____x____x_x___xxx___x<ClientLib._xxx_x_xx_x____x___x_x_x.__xx___xxxxx_x___x____x_>()._xx_x_xxx___xxxx_x_xxx_();
      var splashText = isNewUser ? Strings.GetText(Unscramble("\t.!*\u0001\0\u000B[.öäÿññÁàÝÜ°¨¤¾±\u008B", "Ìs\u0013ðÄ"), 0, false) : Strings.GetText(Unscramble("CgtpLM\u001Fy])8 u+\u0007\u0019\u0003\u0017äàúàÈÆÈ", ""), 0, false);
      // The splash shows LicenseStatusText, which reads only stored settings, because accounts are
      // not loaded yet.
      splash = new _xx_xxx___xxxxx__xx____x(LicenseStatusText, AppSettings.______xx_x_xxx_xx_xx__, true, splashText, !isNewUser);
      ((Xwt.WindowFrame)splash).Show();
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "")),
        661);
      resolver.____x____x_x___xxx___x<ClientLib._xxx_x_xx_x____x___x_x_x.__xx___xxxxx_x___x____x_>()._xxxx____x__x__x_x_x_xx_();
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("#\u001D\u000CòâæþïÌÄÖú¤¸²", "\u000Có&Kë@ðßÎ,¥& \u0086OÊ")),
        666);
      // A false result from the accounts step ends startup with a shutdown that does not sign out
      // or store license state.
      if (!Accounts._x____xxx_x_x__x_x_x___x()) {
        Shutdown(false, true, false, false, false);
        return;
      }
      // Counted before loading continues. Zero accounts in use later forces the login window.
      int accountsInUse = Accounts.__xxx___x___________x_x_();
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "\u008BzGó00©\u0010")),
          675);
      Accounts.___xx__x_____xxxx___xxx_();
      // The resolver step runs on a thread pool thread while the splash stays responsive. Its
      // exceptions are logged and not rethrown, so startup continues.
      await Task.Run(delegate
      {
        Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "à©æâ+Ï")),
          682);
        try
        {
          resolver.____x____x_x___xxx___x<ClientLib._xxx_x_xx_x____x___x_x_x.__xx___xxxxx_x___x____x_>()._x_xxxx____x_x_xxx_xx_x();
        }
        catch (Exception ex)
        {
          Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\\XDKEH*%?x<\u0007\u0018\u0013\u0013ö©çÿ÷ÉÉ\u0093Ûµ¼ª»\u00AD\u0090\u0082\u009C\u009E!|`6oQE\u0012T) <4(\u000C\u0018KX", "Ì¨ZI_ë^PD") + $"{ex}"),
            686);
        }
      });
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("½\u0093\u009Bwi`rbDFSS0\t 8\t\t\u001D", "")),
        690);
      Accounts.____x_x__x_____xxx____();
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("ÎûöÏÈÞÓó¤¢²½\u0084\u009AÁ¿\u0093lxz{MAUS", "L%e¶©D^jr«Ù\u001D8")),
        693);
      __xxx_x__xx_x_x__xx_xx__.___xx__x__x__xxxxx_x__x_();
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\t0(!\u000B\u0015:\rçäúßÃÝÑó×·©°®\u008E\u009A\u0086\u0093\u008E", "")),
        696);
      // Any count above zero closes the splash before a dialog is shown.
      var missingBrains = Accounts._xxxx________x______();
      if (missingBrains.Count > 0)
      {
        Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("2\u0019÷ÈðüÝÔÌÝÕ\u0086¨¤¶\u009A\u008C\u009E\u0096\u0099vfb~{V\u000CUU4&+v", "") + $"{missingBrains.Count}" + Unscramble("\u0017\\$(", "\\9®ò×\u009B")),
          700);
        splash.__xx__x_xxx_x_xx____xxx();
        // When every account's data is missing, the user picks between relocating the data folder
        // and quitting. Any other choice continues startup.
        if (missingBrains.Count == Accounts.__x_x_x____x__xxx_xxx__x.Count)
        {
          Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "c/\u0080C\u0007µåA"), GetBrainsFolder()),
            707);
          var choice = Messages.__xxxx__x_xx__xx__(Strings.GetText(Unscramble("²\u0085\u009Focg]METRL\u0006$69\nF;\u001F\tèî", ""), 0, false), Strings.GetText(Unscramble("ôÏ¥¢¼ª¦\u0088\u0082\u0091\u0099vHz|CL\0pR7##=\u0019\t\u0001\u0010\u001EðÄùäíÌÂÔ", ""), new string[] { GetBrainsFolder() }),
            new string[] {
            Strings.GetText(Unscramble("0\u0015ìåîøù\u008AêÂÉ¬®\u00AD´¨\u008A\u0085\u009FÖQrga", "¦o·¥ê~éb"), 0, false),
            Strings.GetText(Unscramble("&\u0019\u0013\u0010îôÈúðÇÏÃû×£®¿õ±\u008C\u009C\u0092\u009DrOfzKGCqQ)(6(", "\u0092\tåâ\u0098iñÑ%"), 0, false) });
          if (choice == Strings.GetText(Unscramble("", ""), 0, false))
          {
            var folderDialog = new Xwt.SelectFolderDialog(Strings.GetText(Unscramble("", "Q±Ûñ\u001C"), 0, false));
            // Cancelling the folder dialog returns from StartAsync, leaving startup unfinished.
            if (!folderDialog.Run((Xwt.WindowFrame)__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx))
              return;
            // Called with fromStartup true, so MoveDataFolderAsync may switch to a folder that
            // already holds data even though accounts are loaded.
            await MoveDataFolderAsync(folderDialog.Folder, true);
          }
          else if (choice == Strings.GetText(Unscramble("", "oKð.a\u0005åÓ^\"\u0083\u001B\u008Aeml"), 0, false))
          {
            // Quitting here signs out, remembers login, closes accounts and stores license state.
            Shutdown(true, true, true, true, false);
          }
        }
        else
        {
          // A partial loss is only reported: the missing names are joined into one message and
          // startup continues.
          Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "a\u0004U\u0008ÀÙ"), missingBrains.Count, Accounts.__x_x_x____x__xxx_xxx__x.Count),
            721);
          Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("HcyvH^rT.-5%\u001D\r\t\u0010\u0011¯ÜæâñÁ", ".£\u000C,<\u0090¨U"), 0, false), Strings.GetText(Unscramble("wN\"#?+\u0019\t\u0001\u0010\u001EðÊøòýÎ\u0082ðÕ´¤«¸©¢\u0082\u009C\u009DEi{w[KGV\\24", "ÃWB×[ô\u000F>ò©ÛW"), new string[] { string.Join(Unscramble("kEO", ""), missingBrains) }),
            new string[] { Strings.GetText(Unscramble(".\0\u000Bïõ\u00A0ÖóÍÞØÖÊ£", ""), 0, false) });
        }
      }
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("º\u0094k}yvrLVVx3)&8\u001B\r\u0007\u00174ïéçáóÑ", "BE\u009EÍw\u0012m")),
        726);
      resolver.____x____x_x___xxx___x<ClientLib.INativeClientUtilities>()._xx_xx_x__x_xx_x_x_xx__(GetBrainsFolder());
      resolver.____x____x_x___xxx___x<ClientLib._xx_x_x____xx_x_xx_xx>();
      // Must run before DeployLibraries, because DeployLibraries updates the stored version that
      // both methods compare with.
      UpgradeSettingsIfNeeded();
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("cU@I#*$\u0015+\u000B\u0008\u001F\u001FåÊæøüÖÒôÐ¬¢½", "\u008Ejï=ø")),
        734);
      DeployLibraries();
      // Leftovers in the temporary folder are deleted recursively, and a failure is only logged as
      // a warning.
      var tempFolder = Storage._xxx_x__x_xx__x_x___xxxx();
      if (System.IO.Directory.Exists(tempFolder)) {
        Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "lÈ%}xÓ²ë") + tempFolder),
          740);
        try { System.IO.Directory.Delete(tempFolder, true); } catch (Exception e) { Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "L¼R·évõ<&\u008E®»") + tempFolder + Unscramble("Ý½®", "6©l4ÏéN\u008F\u0081\u001C%Íµ\t") + e),
          744);
        }
      }
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("jMUW\u001D\r%;-", "µ}Ù\u0014Íº\u00AD")),
        748);

      Ixlerio._x_x_____xx__xx_x____x_x._xx__x_x__xxxx____x_x___ = !AppSettings._x__x_xx_x___xx_xx_x__x;
      Ixlerio._x_x_____xx__xx_x____x_x._x_xx__xxx_x_x______xxx = PathProvider.___x_xx_x_xx_xx_xx__x_();
      Ixlerio._x_x_____xx__xx_x____x_x.___xxxx___xxx_x_x__x___ = PathProvider._xxxxxx___x_x__xx_x___x_();
      Ixlerio._x_x_____xx__xx_x____x_x._x__x_xx_xxxx___x__x___x = true;
      Ixlerio.__x_x_____x__xx__x__x_xx.__xx_xxx_xx_____x_xxxx__._xxx_xxx___x____x____x_();

      // && binds tighter than ||, so the splash stays longer when either the expiry or a valid
      // license end is between 0 and 7 days away. For example, a license ending in 5 days gives
      // 5000 ms of delay and timeout; otherwise 200 and 3500.
      var show = DaysUntilExpiration < 8 && DaysUntilExpiration > -1 ||
                 IsLicensed && DaysUntilLicenseEnd < 8 && DaysUntilLicenseEnd > -1;

      var splashDelay = show ? 5000 : 200;
      var splashTimeout = show ? 5000 : 3500;

      var syncLock = resolver.____x____x_x___xxx___x<ClientLib.__xxx__xx__x__x___x_x___>();
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "\u009CÏ¡½\u0093ÒÛs")),
        760);
      // When imports are pending, they run on a worker thread under the resolved lock object and
      // replace the splash delay. Only without imports does startup wait the delay.
      var pendingImports = Accounts.__xxxx__x_x___x___xxxxx_();
      if (pendingImports.Count > 0)
      {
        Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "yî\u0088Å3z") + $"{pendingImports.Count}"),
          763);
        await Task.Run(delegate { Accounts._xxxx_xx_xx__x__xx__xxx(pendingImports, syncLock); });
      }
      else
      {
        await Task.Delay(splashDelay);
      }

      // Registration runs only when the runtime flag is set. The stored flag is cleared before any
      // work, so an interrupted attempt leaves it false and the prompt returns on the next start.
      if (RuntimeInfo.___xxxx__xxx_xx_xxxxx_x) {
        var registered = AppSettings._x__x________xxx_x___x__;
        Log._____x_x__x_x__xxx__x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\u0093¢º¡µ\u008D\u008D\u0082ÖDhH|pFyTYM%%1(BTP", "") + $"{registered}"),
          773);
        AppSettings._x__x________xxx_x___x__ = false;
        bool register = true;
        // An earlier registration is renewed without asking. Otherwise the user must choose the
        // allow button.
        if (!registered)
        {
          var allowText = Strings.GetText(Unscramble("\"\0\u0014\u001EïïÕñìÇÏØÞ\u0091¬±¥½\u008DÂ¶\u0094ck|rM@MAY)", "eÉ\u008A\u00ADGµøêÅ:ó\u007F"), 0, false);
          register = Messages.__xxxx__x_xx__xx__(Strings.GetText(Unscramble(")\u001D\u001BãäêÒô×ÊÐÕ¥\u0094«´®\u0080\u0082ß¬isbp", "ø(zÐ\u0087"), 0, false), Strings.GetText(Unscramble("", ""), 0, false), new string[] { Strings.GetText(Unscramble("\u0019\r\u000B\u0013\u0014\u001AÂäçúÀÅÕäÛ¤¾°²Ï¬\u0086\u0085\u009Cg`vIDI]UU", "hq\nxÐëÞÊ\u0016"), 0, false), allowText }) == allowText;
        }
        if (register)
        {
          Log._____x_x__x_x__xxx__x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("6\u0016éééµõÍÃÅÑÞªí§¾\u0083\u009B\u0093\u009FÐ(#", "üRu\u00AD\u0088QÆ\u0011")),
            787);
          await Task.Run(delegate
          {
            try
            {
              var brainsFolder = GetBrainsFolder();
              resolver.____x____x_x___xxx___x<ClientLib.INativeClientUtilities>()._xxxx_____xx_xxxxxxxx__x(brainsFolder, Unscramble("", "\"v\u0008(,*H:\u0014û"), true, false);
            }
            catch (Exception ex)
            {
              Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "g\u001F\u00824ÇÄË") + ex),
                795);
            }
          });
          Log._____x_x__x_x__xxx__x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble(",\u0002\u001A\u000Eèéã¶îÁÊÀÚ¨ç¹´¯Ã\u0089\u009E\u0095pkkayG\u0004", "\n¼\t\u0095\u008EY9ÛFÕ")),
            798);
          // The flag is restored only after the registration task has finished. Exceptions inside
          // the task are logged, and they do not stop the flag from being set.
          AppSettings._x__x________xxx_x___x__ = true;
        }
        else
        {
          Log._____x_x__x_x__xxx__x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("ÐáøèïÏÃÓ\u009B«§¹£·\u0084\u0080Ó\u0089ghbtv\u000B\u0002\u001D", "jR?\u0087\u0097Ý$BÒO-")),
            802);
        }
      }

      // After the splash timeout the splash closes. An expired build then shows a message, makes a
      // call with a fixed text and shuts down with license storage.
      _x_x_x__xxx__x___x_x_.TimeoutInvoke(splashTimeout, delegate
      {
        splash.__xx__x_xxx_x_xx____xxx();
        if (IsExpired)
        {
          Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("", "\nï\\\u0098Íä(\u001CÜ"), 0, false), Strings.GetText(Unscramble("êËÆÏ¢\u00AD´ö\u009D\u0083\u0099\u0095¾{zxjzB", "¯\u008F\u0088ßtïM\u0007Sîwö¾å"), 1, false), new string[] { Strings.GetText(Unscramble("{53::2M%:", ""), 0, false) });
          _x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx(Unscramble("\u0013öýàä¤\u008A\u0083ÄÍ¶æ»¾¸\u0086\u0099\u0093\u0090o&lyp\u000B_Z\\\"5/<2RX", "?\r$\u000Bsl\u0085<!"), true);
          Shutdown(false, true, false, true, false);
        }
        // Returns false, the same value every timeout callback in this file returns.
        return false;
      });

      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("ßõå÷ÃÕÚÔ¦è®µ¾\u0081\u0098\u0081Ùug/", ">ÞS\u0019\u0085(ª:.\tü") + GetBrainsFolder() + Unscramble("Ó", "")),
        818);
      // Probes the lock file in the data folder: File.Open with only a mode asks for read and
      // write access with no sharing, so it fails while another process holds the file open, and
      // the app then reports it and exits.
      try
      {
        var lockFile = System.IO.Path.Combine(GetBrainsFolder(), FileUtil._x___x________x__xx_xx_);
        if (System.IO.File.Exists(lockFile))
        {
          // The stream is closed at once, because the probe only tests whether the file can be
          // opened.
          using (System.IO.File.Open(lockFile, System.IO.FileMode.Open))
          {
          }
        }
      }
      catch (Exception ex)
      {
        Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\u0010<\r\u0007\u0017\u001D\u00A0óáµýÀÉÔËÌæ", "") + GetBrainsFolder() + Unscramble("", "") + $"{ex}"),
          828);
        // The message key depends on the runtime flag, and both messages receive the data folder
        // path.
        var messageKey = RuntimeInfo.___xxxx__xxx_xx_xxxxx_x ? Unscramble("£\u009F\u0086\u0094q$WyvJHPo-\u000834;\u0016\u001F1\u0008àááåÛËÇÖÜ²\u008A¯¶", "") : Unscramble("", "Öi5\u00A0Õ\u0019J©Ð\u0095>\u000F9");
        Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("", ""), 0, false), Strings.GetText(messageKey, new string[] { GetBrainsFolder() }));
        Xwt.Application.Exit();
        return;
      }

      // Login is needed when no accounts were in use or when a setting is false.
      needsLogin = accountsInUse == 0 || !AppSettings._xxxx__x___xx__xxxxxx_;
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\u0082\u0090orbqOKEFyJ2%15\u0016\0\u0013\u0016\nìãýÞÈÉÃÙÚä", "") + $"{needsLogin}"),
        836);

      // The license window is shown only when no login window will be shown.
      if (!IsLicensed && !needsLogin)
      {
        ShowLicenseWindow(null, false);
      }

      if (needsLogin)
      {
        // The login window is shown 100 ms later through the timeout helper, after the splash is
        // closed, and only when a static flag is false.
        _x_x_x__xxx__x___x_x_.TimeoutInvoke(100, delegate
        {
          splash.__xx__x_xxx_x_xx____xxx();
          if (!_x____xx_____xxx_xxxx_.___x_xxx__x_x__x__x____x) ShowLoginWindow(true);
          return false;
        });
      }

      #region licenses related

      // SingleOrDefault assumes account ids are unique; a stored owner that matches no flagged
      // account is reset to the default id.
      if (Accounts._xx_x_x_x___xx___xx_xx__.SingleOrDefault(account => account._x_x_____xx______x_____ == AppSettings._xxx__x_x_xxx____x_____ && account._x___x_x__xxx___x_xxx_x_) == null)
        AppSettings._xxx__x_x_xxx____x_____ = Account._x_xx__xx_xx__xxxxxx_x__;

      // With no owner stored, the owner is the first flagged account of type Pro, then Essentials,
      // then Timeless, and then any flagged account. For example, accounts of types Free and
      // Essentials give the Essentials one.
      if (AppSettings._xxx__x_x_xxx____x_____ == Account._x_xx__xx_xx__xxxxxx_x__)
      {
        var ownAccounts =
          Accounts._xx_x_x_x___xx___xx_xx__.Where(account =>
            account._x___x_x__xxx___x_xxx_x_).ToList();
        // Each GetAccountType call fetches a license, so every pass over the list queries each
        // account's license again.
        var preferredAccount = ownAccounts.Where(account =>
          GetAccountType(account) ==
          AccountTypes.Pro).FirstOrDefault();

        if (preferredAccount == null)
        {
          preferredAccount = ownAccounts
            .Where(account => GetAccountType(account) == AccountTypes.Essentials).FirstOrDefault();
        }

        if (preferredAccount == null)
        {
          preferredAccount = ownAccounts
            .Where(account => GetAccountType(account) == AccountTypes.Timeless)
            .FirstOrDefault();
        }

        if (preferredAccount == null)
          preferredAccount = ownAccounts.FirstOrDefault();

        // With no flagged accounts at all, the owner stays the default id.
        if (preferredAccount != null)
        {
          AppSettings._xxx__x_x_xxx____x_____ = preferredAccount._x_x_____xx______x_____;
        }
      }
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "")), 880);
      #endregion

      // The services provider gets ServicesActive as a live check and a callback that runs its
      // window and event calls on the application thread for the given account id.
      resolver.____x____x_x___xxx___x<ClientLib.__xxxxxxxxx_____x_xx_xxx.___xx_x_xxx____xxxxx_x_x>().____x__xxx_______x__xxx(() => ServicesActive,
        (accountId) =>
        {
          Xwt.Application.ExecuteOnApplicationThread(
            delegate
            {
              __x_xx_x_____xx_x_xxxx_x.__xxx_x_xx__x_xxxx____x(accountId, null, out ClientLib._________x__x__xx__x_x_x _);
              __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<___x__xxx___x_x___x__x_x._xx_xxx_xxx____x_x_xx>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            }, true);
        });
      // Set only after the owner has been chosen, so it matches the license owner stored in
      // settings.
      CurrentAccountId = AppSettings._xxx__x_x_xxx____x_____;
      ClientLib._xxx____x__x_xx___x__._xx__xxxxx_____xx__x_x_x += new EventHandler<ClientLib.__x___x___xxxx______x_x_>(OnAccountSwitchRequested);

      // Login is shown after a run that was still open but never reached the one-minute mark, or
      // when login is not remembered and the count is below 5. For example, a crash 30 seconds
      // into the last run gives open true and stable false, so login is shown.
      bool showLogin = previousSessionOpen && !previousRunStable || !rememberLogin && loginCount < 5;
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("jbvmMhVN$+;39^K", "") + $"{showLogin}"
        + Unscramble("\u009A\u00A0¸¿º´\u0087\u008A\u0086\u0090nfXwnv^\\W)))o", "") + $"{previousSessionOpen}" + Unscramble("Ä\u008A\u0082\u0089malwiMD\\j558<*\u0006\u000E<\u0011\u0011ïàõ÷öÀÝÒ\u0084å", "ØÖßUv\u0005\u0093ì") + $"{previousRunStable}"
        + Unscramble("", "") + $"{rememberLogin}" + Unscramble("É\u009C\u0096\u008Dr_auv@]Rm /<4\u0005\u001BU", "{BEæ") + $"{loginCount}"),
        892);

      ___x_x____xxxx_x_xx_____._xxxx_x__x___x__xx_xxx_x(showLogin, needsLogin);

      // After MIN_WAIT, one minute, the run is marked stable, so only exits before that point
      // count as abnormal on the next start.
      _x_x_x__xxx__x___x_x_.TimeoutInvoke(MIN_WAIT, delegate
      {
        AppSettings._xx__x_x__x_xx_xx_____x_ = true;
        return false;
      });

      // Started without awaiting. EnableExceptionLogging receives the task so that its failures
      // are logged.
      BaseLib.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
      {
        __x__xx_x_xxxx__xx_x_xx_.__x__x___x__xxxxxx__x_x_();
      }));

      // The caller's callback runs after the login decision and the background work have been
      // scheduled.
      if (onStarted != null)
      {
        onStarted();
      }

      CoreLib._xxx_x__xx_x___xxxx_xxx_.___xx___x_xxx_x__xx___xx += new EventHandler<CoreLib.___xx_xxxxx_xxx___xxx>(OnDefaultsChanged);

      // Waits ten seconds on a thread pool thread before starting polling, which is why
      // PollService can still be null during an early shutdown.
      BaseLib.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
      {
        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(10));
        // activate poll service
        PollService = resolver.____x____x_x___xxx___x<ClientLib.__xxxxxxxxx_____x_xx_xxx.__x_x_____x_xxxxxxx_xx>();
        PollService.__xx__x_______xxx_x___x(true);
        var statusService = resolver.____x____x_x___xxx___x<ClientLib._xxx_xxx____x_x_xxx___>();
        // The status service gets CollectOpenAccounts to find the accounts open in windows, and
        // its change event updates those windows.
        statusService._xxxxxxxx___x__xx__x___x(new ClientLib._xxx_xxx____x_x_xxx___.GetAccountsInUse(CollectOpenAccounts));
        statusService.__xxxx_____x_xxxx__xx__ += new EventHandler<ClientLib._xxxx_x__x__x___xxx___>(OnAccountStatusChanged);
        // Only accounts with a non-empty id are refreshed, in a copied list. OrderBy on a bool
        // puts false first, so the current account is refreshed last.
        foreach (var account in Accounts._xx_x_x_x___xx___xx_xx__
                   .Where(candidate => candidate._x_x_xx_x___xx_xxxx__x_ != Guid.Empty)
                   .OrderBy(candidate => candidate._x_x_____xx______x_____ == CurrentAccountId).ToList())
          RefreshAccountLicense(account, false);
      }));

      // Reached only when no step above returned early.
      StartupCompleted = true;
      var debuggerHelper = new _xx_xxx__x___x_xx_x___x(__xx____xx_x___x__xx_._x_xx_xxx__x_x_x_____x_x, null);
      ((System.ComponentModel.Component)debuggerHelper).Dispose();

      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("\u0094º´®\u0097Ê²\u0097mwbphFN", "s(ÖU\u0082\u0006Éx^ØNv\u008E")),
        939);
    }
    catch (Exception ex)
    {
      // Any exception not handled earlier ends startup here and is passed with the value true to
      // the handler.
      _x_x_x__xxx__x___x_x_.___x__xx________xx_xx_x(Unscramble("", "Ï¤ùqG\u009B\u0002HHÊ"), ex, true);
    }
  }

  /// <summary>
  /// Returns each account that appears in any node of any open window, once each, in the order
  /// first found. Nodes without account info or without a matching loaded account are skipped.
  /// </summary>
  private static List<Account> CollectOpenAccounts()
  {
    List<Account> openAccounts = new List<Account>();
    foreach (__x_xx_x_____xx_x_xxxx_x window in __x_xx_x_____xx_x_xxxx_x.__xx__xxx__xxxxx____)
    {
      foreach (_x_xx_x_xx____xxx_x_x_x node in window.___x__x_xxxxxxxxxxx__xx_.____xx__x_____xx_xx_xx._x_________xxx__xx_xxxxx)
      {
        var info = node.__x_xxx___xx___x__x_xx_x as __xxx__xx_x_x___xxx__xx_;
        // The Any check removes duplicates when several nodes refer to the same account.
        if (info != null && !openAccounts.Any(account => account._x_x_____xx______x_____ == info.__xx__xxx___xx_x__xxx))
        {
          // SingleOrDefault assumes ids are unique among loaded accounts.
          Account openAccount = Accounts._xx_x_x_x___xx___xx_xx__.SingleOrDefault(account => account._x_x_____xx______x_____ == info.__xx__xxx___xx_x__xxx);
          if (openAccount != null)
            openAccounts.Add(openAccount);
        }
      }
    }

    return openAccounts;
  }

  #region Site Login UI handling
  /// <summary>
  /// Logs the status change, then on the application thread writes the new status into every
  /// flagged node whose account id matches the event's account.
  /// </summary>
  private static void OnAccountStatusChanged(object sender, ClientLib._xxxx_x__x__x___xxx___ args)
  {
    Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "\u0080ä}\u000Fä\"Ç2") + args.______x__xx_xxxxx___x_x_._xxxxx______x__xxxx__x + Unscramble("\u0092", "2÷\u0095òN²\u009CA") + $"{args.____xxx___xx__xxxxx_xx__}"),
      966);

    Xwt.Application.ExecuteOnApplicationThread(delegate
    {
      // The nodes of all windows are copied into a list before any of them is changed.
      var nodes = new System.Collections.Generic.List<_x_xx_x_xx____xxx_x_x_x>();
      foreach (__x_xx_x_____xx_x_xxxx_x window in __x_xx_x_____xx_x_xxxx_x.__xx__xxx__xxxxx____)
      {
        foreach (_x_xx_x_xx____xxx_x_x_x node in window.___x__x_xxxxxxxxxxx__xx_.____xx__x_____xx_xx_xx._x_________xxx__xx_xxxxx)
        {
          nodes.Add(node);
        }
      }

      foreach (_x_xx_x_xx____xxx_x_x_x node in nodes)
      {
        var info = node.__x_xxx___xx___x__x_xx_x as __xxx__xx_x_x___xxx__xx_;

        // A node is updated only when it carries account info, the info's flag is set, its inner
        // object is not null and the id matches.
        if (info != null && info.___xx__x_____x__xxxxx_xx && info._xx_xx__xx_x__xxxx_x_xx != null && info.__xx__xxx___xx_x__xxx == args.______x__xx_xxxxx___x_x_._x_x_____xx______x_____)
        {
          info._xx_xx__xx_x__xxxx_x_xx.___x_x____xx_xx_xx__x_x = args.____xxx___xx__xxxxx_xx__;
        }
      }
    },
    true);
  }
  /// <summary>
  /// On the application thread, finds the one account context whose two ids match the request.
  /// Nothing happens when none matches.
  /// </summary>
  private static void OnOpenRequested(object sender, ClientLib._xxxx___x____xxx_x_x_ request)
  {
    Xwt.Application.ExecuteOnApplicationThread(delegate
    {
      var context = Accounts.___xxxx_xxxx______x_xxxx(CurrentAccountId, true, true, false)
        .SingleOrDefault(candidate => candidate.___xxx_xx_______xx___x__ == request._x__x______xxx_xxxx_xx_x && candidate._x_x_x__x_xx____xx__xxx_ == request.____x_x____x_x_xx___);
      if (context != null)
      {
        // With a main window, the window is brought forward and either reuses the loaded brain or
        // loads the requested one, then receives the request's value.
        var window = __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx;
        if (window != null)
        {
          ((Xwt.WindowFrame)window).Present();
          Guid? loadedId = window.Brain?.____x_xx___xxx____x__x__._x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__;
          Guid requestedId = context.___xxx_xx_______xx___x__;
          // The comparison is between a nullable Guid and a Guid: when no brain is loaded,
          // loadedId is null and the context is loaded.
          if (loadedId == requestedId)
          {
            window._x__x__xx___xx_xxxx__x_(context);
          }
          else
          {
            window._xxx____xx_x_xx_x_xx___x(context, (ClientLib.____x___x___xxxxxx_x_x_.__x_xx____x_x______x__xx)null, context._x_x_x__x_xx____xx__xxx_, true);
          }
          __x_xx_x_____xx_x_xxxx_x.___x__xxx_x_x___x_(window.Brain.____x_xx___xxx____x__x__, request.__x___x_x____x___xxxx, true);
          return;
        }
        // Without a main window, a static method receives the context and the request's value.
        __x_xx_x_____xx_x_xxxx_x._x_xxxx___xxxxx_xx_xx__x(context, request.__x___x_x____x___xxxx, null);
      }
    },
      true);
  }

  /// <summary>
  /// Runs the action on a thread pool thread and shows a wait dialog only when it takes longer than
  /// delay milliseconds. For example, with a delay of 500, an action of 200 ms shows no dialog.
  /// Awaiting the work passes the action's exception on to the caller.
  /// </summary>
  public static async System.Threading.Tasks.Task RunWithWaitDialogAsync(System.Action action, int delay, string title, string message)
  {
    _xxxxx__x__________x waitDialog = null;
    var work = Task.Run(delegate
    {
      try
      {
        action();
      }
      catch (Exception ex)
      {
        Log._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("¼ykjfiMD\\\u0019$2<<2\u0004J", "»ex`\u0010O") + title + Unscramble("", "<|Áªè\u008F") + message + Unscramble("@\u007F", "") + $"{ex}"),
          1013);
        // The exception is logged with the title and message, then rethrown so the returned task
        // fails.
        throw;
      }

      // Closing is sent to the UI thread because the dialog belongs to that thread. When the work
      // finished before the delay, waitDialog is still null and nothing is closed.
      Xwt.Application.Invoke(
        delegate
        {
          if (waitDialog != null)
          {
            waitDialog.______x_x___xxx_x____ = true;
            ((Xwt.WindowFrame)waitDialog).Close();
            ((System.ComponentModel.Component)waitDialog).Dispose();
          }
        },
        true);
    });

    // WhenAny returns the delay task when the work is still running, and only then is the dialog
    // created.
    if (await Task.WhenAny(work, Task.Delay(delay)) != work)
    {
      waitDialog = new _xxxxx__x__________x();
      ((Xwt.WindowFrame)waitDialog).Title = title;

      Xwt.Label label = new _x_x__xxxx_x_xx_xx_x____(message){ Margin = 10, Wrap = Xwt.WrapMode.Word, WidthRequest = 300, TextAlignment = Xwt.Alignment.Center };
      waitDialog.Content = label;
      waitDialog.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
    }
    await work;
    if (work.IsFaulted)
    {
      throw work.Exception;
    }
  }

  /// <summary>
  /// Account switch requests can come from another thread, so SwitchAccount runs on the application
  /// thread with a login prompt.
  /// </summary>
  public static void OnAccountSwitchRequested(
    object sender,
    ClientLib.__x___x___xxxx______x_x_ args)
  {
    Xwt.Application.ExecuteOnApplicationThread(
      delegate
      {
        SwitchAccount(args.__x_x_xx_x__x__xx_xxx_, true);
      },
      true);
  }

  /// <summary>
  /// Passes the event's value to two static methods in a fixed order.
  /// </summary>
  public static void OnDefaultsChanged(
    object sender,
    CoreLib.___xx_xxxxx_xxx___xxx args)
  {
    _x_x_xx_x_x__x_xxxxx__xx._xx_xx___x_x_x_x_xx_(args._xxxxx___xxx_____x__xx_x);
    __xxx_x_x_xx_xxx_xx_xx_x._xxx______xxx___x__xx_xx(args._xxxxx___xxx_____x__xx_x);
  }

  #endregion

  /// <summary>
  /// Uses the existing static account context when there is one, and then never offers offline
  /// mode. Otherwise it creates a new context and passes the caller's offline choice on.
  /// </summary>
  public static void ShowLoginWindow(bool allowOffline)
  {
    AccountContext context;
    bool offline;
    if (AccountContext._x___xx_x_xx__x_xxxxxxx != null)
    {
      context = AccountContext._x___xx_x_xx__x_xxxxxxx;
      offline = false;
    }
    else
    {
      context = Accounts.__x___xx__x_xxx_x();
      offline = allowOffline;
    }
    var loginWindow = new _xxx_x_xx_x__xxxx___x__x(context);
    // The login window gets the application menu only when the runtime flag is set.
    if (RuntimeInfo.___xxxx__xxx_xx_xxxxx_x)
    {
      Xwt.Menu menu = __xxx_x__xx_x_x__xx_xx__.__x__x_xx_x_x______xx_(null);
      ((Xwt.Window)loginWindow).MainMenu = menu;
    }
    loginWindow.__xxx_x_x_x__x_xx__xxx = offline;
    loginWindow.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
  }

  /// <summary>
  /// Moves the current account to another flagged account with a different key, or to the default
  /// id, then calls two static methods and the accounts service with the old account. When a prompt
  /// is wanted and no switch is already open, it shows a login window for the matching context.
  /// </summary>
  public static void SwitchAccount(Account account, bool promptLogin)
  {
    var otherAccounts = Accounts._xx_x_x_x___xx___xx_xx__
      .Where(candidate => ((AccountBase)candidate)._x_x__x_x__xx_x___xxxxx != ((AccountBase)account)._x_x__x_x__xx_x___xxxxx && candidate._x___x_x__xxx___x_xxx_x_)
      .ToList();
    // First() takes the first other flagged account in list order; with none left the default id
    // is used.
    CurrentAccountId = otherAccounts.Count > 0 ? otherAccounts.First()._x_x_____xx______x_____ : Account._x_xx__xx_xx__xxxxxx_x__;
    __x_xx_x_____xx_x_xxxx_x._xx_________x__x__x___x(account._x_x_____xx______x_____);
    // During a nested switch the window is not shown again.
    if (!_switchingAccount)
    {
      ((Xwt.WindowFrame)__x_xx_x_____xx_x_xxxx_x.__xx___x_____x__x__xx__x(null)).Show();
    }
    Accounts._x_xxxx__x__x_x_xxxx__(((AccountBase)account)._x_x__x_x__xx_x___xxxxx);
    if (promptLogin && !_switchingAccount)
    {
      // The flag is set before the login window is shown and cleared after that call returns, so a
      // switch requested during that call skips the window and the prompt.
      _switchingAccount = true;
      // First() expects a context with the same key as the account.
      new _xxx_x_xx_x__xxxx___x__x(
        Accounts._x__xx__xxxxx___xxxx_().First(context => ((AccountBase)context)._x_x__x_x__xx_x___xxxxx == account._xx_x_x_x__x_x_xx_x__xx_),
        account._xxxxx______x__xxxx__x)
      {
        __x__xx_xxx__x__ = Strings.GetText(Unscramble("aERV./a\u001A2\u0003\u0002\u001CWÌèéüòñÏÀÍÖ´¨°", ""), 0, false)
      }.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
      _switchingAccount = false;
    }
    Services.__xxxxx_x_xx_x_x_x___<ClientLib._xxx_xxx____x_x_xxx___>().__xxx_____xxxx_xxx____xx();
  }

  /// <summary>
  /// Either copies the current data to targetFolder, or switches to data already in targetFolder,
  /// after a path-length check, warnings and confirmations. The new location is saved only after
  /// success. Cancelling or failing returns early without changing the setting.
  /// </summary>
  public static async System.Threading.Tasks.Task MoveDataFolderAsync(string targetFolder, bool fromStartup = false)
  {
    string sourceFolder = GetBrainsFolder();
    Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("÷Ó£§·¾°\u0082Ì±\u0088c`~d>AEA_\"< $$D\r\0\u0016í½®²", "") + sourceFolder + Unscramble("®°ãñ\u009F\u008B", "") + targetFolder + Unscramble("", "{\u0081\u000C¥)£aW")),
      1108);
    // For example, with the limit of 100, a 120-character path is rejected with a message that
    // states the limit.
    if (targetFolder.Length > MaxFolderPathLength)
    {
      Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "¿up¾¸*") + targetFolder + Unscramble("Û$ba9THA\u0015P,$6v", "ËN\u0015Í·Ê`\u0087\u0088ÞÐq1")),
        1111);
      Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("", "«=Äî¤×&¹"), 0, false),
        Strings.GetText(Unscramble("kHGH#.5y\n\n\u0003?\u0015ïïß÷éÌûÀÜ¶¢\u00A0¡µ\u008D\u008D²\u0090aiip", ""), new string[] { MaxFolderPathLength.ToString() }),
        new string[] { Strings.GetText(Unscramble("KecjJB\u001Du\n", ""), 0, false) });
      return;
    }
    // When the native check flags the target, the user passes two confirmations before the move
    // can continue.
    if (Services.__xxxxx_x_xx_x_x_x___<ClientLib.INativeClientUtilities>()._xx_xxxxxxx___x__xx_xxx(targetFolder))
    {
      Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "") + targetFolder + Unscramble("", "")),
        1117);
      if (Messages.__xxxx__x_xx__xx__(Strings.GetText(Unscramble("", ""), 0, false), Strings.GetText(Unscramble("", ""), 0, false),
            new string[] { Strings.GetText(Unscramble("A\u007FelpH\u0003wZ,*5;", "ÜðÆnäÏ"), 0, false), Strings.GetText(Unscramble("", "\u0016º4\u0098Ç¯"), 0, false) })
          == Strings.GetText(Unscramble("±\u008Fv}\u007Fy0fM]Y$$", ""), 0, false))
      {
        return;
      }
      var confirmDialog = new _x_________xx_xx__x_x_x();
      if (confirmDialog.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx) != Strings.GetText(Unscramble("ÆþæíÏÉ\u0080úÊ¦¸£±»\u0083", "ÉÉB®sV\u0085^\u0019¹"), 0, false))
      {
        return;
      }
      Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble(" \0\u0018öùýýÅ\u0087ÜÐß¬§¼½±\u0082\u008C\u0080\u0092ld1vpR\r@Tb9\"8=\0\t\u0017Zàæë¶ô×\u008BÁÍ¡µºõ¨\u008CÊ\u0084\u008Be')", "") + targetFolder + Unscramble("", "õçRv\u0012")),
        1128);
    }

    bool moveData;
    List<ClientLib._xx__x_x_x_xxx__xx___x__> foundBrains = null;
    List<ClientLib._x_x_x___x__xxxxx______> foundAccounts = null;
    // The folder test returns true for a target that can take copied data. Otherwise the target
    // must already contain both brains and accounts, which makes this a switch.
    if (_x_x_x__xxx__x___x_x_.____x__x___x_xxx_x__xx_x(targetFolder))
    {
      moveData = true;
    }
    else if (Accounts.____xxxxx__xx_x__x_x_xx(targetFolder, ref foundBrains, ref foundAccounts) && foundBrains.Count > 0 && foundAccounts.Count > 0)
    {
      // Switching to existing data is refused while accounts are loaded, unless called during
      // startup.
      if (!fromStartup && Accounts._xx_x_x_x___xx___xx_xx__.Count > 0)
      {
        Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "MÔ¤ç\u0083ð")), 1154);
        Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("xY090?:H.\u0015\u0015ìæäÔöÄÂÔß\u0083º®¿³\u0097¯\u009B\u008Bdk{yo]", "\u009F\u000C¿É\u0017*"), 0, false),
          Strings.GetText(Unscramble("\u001C=,\u0015\u000C\u0013\u001E¬ÊñùðÊØú×±§½¢\u008A\u008D\u009F\u009Aµnknz_VJ[W3", "ªâC\u0080k"), 0, false),
          new string[] { Strings.GetText(Unscramble("[USZZRm\u0005\u001A", "#åå*Ý¿ðÂ/¯"), 0, false) });
        return;
      }
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("?\u001A\u001C\u00A0èüüûÊÄÐÔ\u009F\u0084¿µ²\u008C\u009AÐ\u0091\u0091jiqi\u0002@C\u0017[(<'#OH;\u001E\u0018¤å÷î\u0080ÔËÙÙ\u00A0¾´¼ÿ¤\u009F\u0095\u0092my1~pJIQIb #w6\u0004\u001FS\tîåê¶ßÖÊÛ×à®\u00A0³³\u0091\u008B\u009C\u008Cih`5hKKE\u0018H/!8{\0\u000CP\u0002\ràè½", "°0DFfÔ")), 1158);
      moveData = false;
    }
    else
    {
      // A target that fits neither case gets one of two messages, depending on whether accounts
      // are loaded, and nothing changes.
      Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "óa\u0087{×J¤q\u001AÓ") + targetFolder + Unscramble("©µõÐ\u008AßÝÖ²¥±©Â\u008C\u009D\u0087\u008A\u007F-ztP\tSXP1-:4\u0012H\u000E\u0018\u0004¤îêðÓÓÇÛÛã¨£¹¶\u0088\u009E", "ÑßmoÞ0")),
        1164);
      if (Accounts._xx_x_x_x___xx___xx_xx__.Count > 0)
      {
        Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("8\u0019ðùðÿú\u0088îÕÕ¬¦¤\u0094¶\u0084\u0082\u0094\u009F@{q~pVhZH$+;9/\u001D", "\\\u007FËÍÙHú¼Uë±½¶n\u001D·"), 0, false),
          Strings.GetText(Unscramble("\u008F¬£¤¿\u0082\u0089Ý·m\u007Fyyy`TZI5!!1\u001F\u0016\n\u001B\u0017óÕëäéÊØÔËú«½\u00A0¢¦\u0080\u0082\u0092\u009Drbfb", "F\tl\u0007ìju\u009F'"), 0, false),
          new string[] { Strings.GetText(Unscramble("", ""), 0, false) });
        return;
      }
      Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("þß²»®±¸Ê¨\u0093\u0097og{UuEEU\\\u00025/<2\u0010.\u0018\n\u001AåùûéÛ", "«\u007FÇÀÔ¤"), 0, false),
        Strings.GetText(Unscramble("", "¶;p¤\u0090úZ=±"), 0, false),
        new string[] { Strings.GetText(Unscramble("ÇùçîÎÆ\u0081ùö", "X\u00A0Ò¹:"), 0, false) });
      return;
    }

    string title = Strings.GetText(Unscramble("Uq~JBS\u0015\u0001!199\0.\u0001\u001BèæüÒôÖÎÑÍ¯µ·û\u009F\u008B\u008B\u009F\u009FiiiWnBC_K{/?18\u0016\u0006\u0002\u000E", "3\u0016fa\u008A²]"), 0, false);
    string details = Strings.GetText(Unscramble("", "(\u008DÞðí\u008E`"), new string[] { GetBrainsFolder(), targetFolder });
    string moveText = Strings.GetText(Unscramble("ÒôÅÇÝÞî\u0084¦´²\u0084\u008F³\u008Aan`fXJXT[K)?-u/\u0006\u0006\u001E\u0010âÅýüÎ", "\u00194Q÷£w¹L:\u0099´"), 0, false);
    string switchText = Strings.GetText(Unscramble("ù\u00ADª¾¶\u0087É\u00AD\u009D\u009Djlw[RFG[O\u0007##=<\u0012\u0002\u0006\u0002¬ÚçþêÆÄÚÔ¦\u0081¡°²", "\u009A£¯ÏîÖDUÐ¨"), 0, false);
    string prompt;
    string confirmText;
    // The final confirmation text and button depend on whether data will be copied or the app will
    // switch folders.
    if (moveData)
    {
      prompt = moveText + Unscramble("ÊÍ", "\u000CÔmrwF\\®÷¬}\u0085Á") + details;
      confirmText = Strings.GetText(Unscramble("\u0094¾¿\u0089\u0083\u0094ÔAaqyy@nA[(&<\u00124\u0016\u000E\u0011\rïõ÷»ÑÌÜÔ", "Ö\\j3r)dY(;v8"), 0, false);
    }
    else
    {
      prompt = switchText + Unscramble("\u0098\u0093", "") + details;
      confirmText = Strings.GetText(Unscramble("\u0008:;\r\u0007\u0008X>ìêüþÅåÜÔÕ\u00AD¹\u0095±\u00AD\u0083\u008E\u0080\u0094qs?KhOYWS", "jbÁ½É"), 0, false);
    }
    if (Messages.__xxxx__x_xx__xx__(title, prompt, new string[] { confirmText, Strings.GetText(Unscramble("", "u\u0093:\u00176"), 0, false) }) != confirmText)
    {
      return;
    }

    var sourceEntries = System.IO.Directory.EnumerateFileSystemEntries(sourceFolder, Unscramble("\u0005", ""), System.IO.SearchOption.TopDirectoryOnly)
      .Where(entry => !System.IO.Path.GetFileName(entry).StartsWith(Unscramble("÷", "÷}%?"), StringComparison.Ordinal)
        && !System.IO.Path.GetFileName(entry).Equals(FileUtil._x___x________x__xx_xx_, StringComparison.Ordinal));
    var brainFolders = new List<string>();
    foreach (var account in Accounts._xx_x_x_x___xx___xx_xx__)
    {
      brainFolders.Add(System.IO.Path.Combine(sourceFolder, account.______x__xxx__xx__xx_xxx));
    }
    // True when the folder holds entries besides the account folders. A copy then takes only the
    // account folders, and a switch keeps the old folder.
    bool hasOtherEntries = sourceEntries.Except(brainFolders).Any();

    if (moveData)
    {
      // Directory.Delete without the recursive flag works only on an empty folder.
      System.IO.Directory.Delete(targetFolder);
      __x_xx_x_____xx_x_xxxx_x.__x_x_x___x_x_x_x__xx_x_(true);
      var progress = new __x_xxxxx___x______x_x(Strings.GetText(Unscramble("", "v\u0096üT_R\u008Dº©I"), 0, false));
      progress.__xxx_x_xx_xxx_x____x___(null);
      // Started at the same time as the copy, so the progress window stays up for at least one
      // second.
      var minimumDelay = Task.Delay(1000);
      Task<bool> copy = Task.Run(() =>
      {
        // The copy runs inside the using scope of a value from the resolved lock service, which is
        // disposed when the copy finishes.
        using (Services.__xxxxx_x_xx_x_x_x___<ClientLib.__xxx__xx__x__x___x_x___>()._xx___x_x__xxx_xx_x__((Tuple<Guid, Guid>)null))
        {
          if (hasOtherEntries && Accounts._xx_x_x_x___xx___xx_xx__.Count > 0)
          {
            // Iterates a copy of the account list so that changes to the live list during copying
            // cannot break the loop.
            foreach (var account in new List<Account>(Accounts._xx_x_x_x___xx___xx_xx__))
            {
              if (!FileUtil.____x_xx___x_xx______xx_(System.IO.Path.Combine(sourceFolder, account.______x__xxx__xx__xx_xxx), System.IO.Path.Combine(targetFolder, account.______x__xxx__xx__xx_xxx), true, false, false))
              {
                // The first account folder that fails stops the copy and reports failure.
                return false;
              }
            }
            return true;
          }
          return FileUtil.____x_xx___x_xx______xx_(sourceFolder, targetFolder, true, false, false);
        }
      });
      BaseLib.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(copy);
      // Waits for both the copy and the one-second minimum.
      await Task.WhenAll(copy, minimumDelay);
      if (!copy.Result)
      {
        // With other entries present, everything in the target is copied back into the source, and
        // the message says whether every entry returned.
        if (hasOtherEntries)
        {
          bool restored = true;
          using (Services.__xxxxx_x_xx_x_x_x___<ClientLib.__xxx__xx__x__x___x_x___>()._xx___x_x__xxx_xx_x__((Tuple<Guid, Guid>)null))
          {
            foreach (var entry in System.IO.Directory.EnumerateFileSystemEntries(targetFolder, Unscramble("§", "ø#\u008Dã"), System.IO.SearchOption.TopDirectoryOnly))
            {
              // &= keeps restored false once any entry fails, while the remaining entries are
              // still tried.
              bool copiedBack = FileUtil.____x_xx___x_xx______xx_(entry, System.IO.Path.Combine(sourceFolder, System.IO.Path.GetFileName(entry)), true, false, false);
              restored &= copiedBack;
            }
          }
          if (!restored)
          {
            Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("\u0089®¡ª\u0081\u0080\u008BÛ¿ee|vTdFTR$/\u0013*>\u000F\u0003\u0007?ëûõôêÊÞÊ", "(\u0092×2ý¡¤wkZn"), 0, false),
              Strings.GetText(Unscramble("ÈéàéÀÏÊ\u0098í¨®³ª\u0085ª\u0081\u0083\u0099Ij|lAKBL", "§'0\u0086P[ì"), 0, false) + Environment.NewLine + Environment.NewLine + Strings.GetText(Unscramble("w$;<7:\u0001E4\u0010ìâÃúêÆïÃÊÐ´\u008E»¶\u008F\u0086\u009E´\u009Fs~qh", "Ñç¹Æ~\u0005"), 0, false),
              new string[] { Strings.GetText(Unscramble("ìÀÈ·¥¿ö\u0090\u00AD", "Tàp\t+ÒÍm%p\u008A A"), 0, false) });
          }
          else
          {
            Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("\"\u0013\u000E÷êõü\u008EäÏÛÒ¬¾\u0092°¾\u0088\u008A\u0091¹qkxvlbDF^!=?%'", "NoàÐ\u0002ìf\u0097"), 0, false),
              Strings.GetText(Unscramble("", "µ\u0082ã\u0085t\u008E6NvdUh©"), 0, false) + Environment.NewLine + Environment.NewLine + Strings.GetText(Unscramble("éÎÁÊ¡\u00A0«û\u009A\u008A\u0086\u0094µoqkPnQEC{P+ ;5!\u0008\u0005\u0004\u001Bö", "\u009BÑgÏÇ?"), 0, false),
              new string[] { Strings.GetText(Unscramble("ÜÐØÇÕ¯æ\u0080\u009D", "\u0080¸\u0086Þ[îßE"), 0, false) });
          }
        }
        else
        {
          Messages.__xxx__x__x___xxxx_x_x_(Strings.GetText(Unscramble("w$;<7:\u0001E1\u0018îéááßËËßßÚ\u0084¿µ²\u008C\u009A´\u009E\u008Ccn`tPP", "|¨\u009By"), 0, false),
            Strings.GetText(Unscramble("", "\u0081úªw6Ö\u0091Ð"), 0, false) + Environment.NewLine + Environment.NewLine + Strings.GetText(Unscramble("\t.!*\u0001\0\u000B[:êæôÕðÐÈñÉ°¦¢\u0094±\u0088\u0081\u009C\u0094Ahed{V", "ÎFfÈw0Öâ¬"), 0, false),
            new string[] { Strings.GetText(Unscramble("ìÀÈ·¥¿ö\u0090\u00AD", "\u0007úfF\u0084"), 0, false) });
        }
        Log.__x_xx____xx__xx____x_xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "")), 1265);
        progress.Close();
        ((Xwt.WindowFrame)__x_xx_x_____xx_x_xxxx_x.__xx___x_____x__x__xx__x(null)).Show();
        // After a failed copy the window is shown again and the static call runs before the early
        // return, so the stored folder setting is not changed.
        ___x__xxx___x_x___x__x_x._______xx__xx__x____x_._xx_x_x_x_x__x_xx__xx_x_(__xx____xx_x___x__xx_._____x__x__xx__xxxxxxx__);
        return;
      }
      progress.Close();
    }
    else
    {
      // A switch first removes each loaded account, through a copied list because removal changes
      // the live list.
      foreach (var account in new List<Account>(Accounts._xx_x_x_x___xx___xx_xx__))
      {
        Accounts._xxxxx_x__x_xxxx__xxx_(account);
      }
      // The old data folder is deleted only when it held nothing but account folders.
      if (!hasOtherEntries)
      {
        FileUtil._xx_x_xx_xxxxx_x__xx_x_(sourceFolder, true);
      }
    }

    // The setting is written only after the copy or switch has succeeded.
    AppSettings._x_x__x_xx_xx_xxxx_xx_xx = targetFolder;
    Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "ýð\u009D\u000B\u0018ý\u00A0 ª")), 1288);
    if (!moveData)
    {
      Log._xxxxxxx__xxxxxxx____xx(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("b]K2$:<B:\u0013\u001F\u001BèíÅÿÓÛÆÙÓä¿½ùÐÇ\u009A\u009AÜbd`zE\u0007C\\[1+%10\u0008M\u001B\u001D¢íñãÿ\u0085ÍÇ\u009A¯\u00AD¸ö±\u008B\u0088\u0093\u008Dhga8", "U=\u009Fþ£Ë)ß¢Ó\u001AA\u0003Ø\tI")), 1292);
      // After a switch, a counter setting is reset to 0.
      AppSettings._xx__x____x_x___x_x__xxx = 0;
    }
    // When the native call returns false, the app shuts down with sign-out, remembered login,
    // closed accounts and stored license state.
    if (!NativeUtilities.__xxxxxxxxx_xxxxx_x___x(true))
    {
      Shutdown(true, true, true, true, false);
    }
  }
}
