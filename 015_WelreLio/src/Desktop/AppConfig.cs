/*
 * Holds the desktop application's process-wide services in static properties and runs its startup
 * and shutdown sequences. StartAsync fills those properties from the resolver and checks stored
 * version markers. It then shows a splash, loads brains and schedules delayed work: closing the
 * splash, marking the session stable, and starting sync and account refreshes. Every other member
 * reads those properties, so StartAsync has to run first. Exit goes through CanExit, Cleanup and
 * FinishShutdown, which write the IsRunning, SessionStable and ExitedCleanly settings that the
 * next StartAsync reads to decide whether the previous run ended abnormally. Account and expiry
 * properties are derived from values cached in AppSettings, and MoveDataFolder relocates or
 * switches the data folder and then restarts the application.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Caching;
using WelreLio.Client.Links;
using WelreLio.Client.Model;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Accounts;
using WelreLio.Core.IO;
using WelreLio.Core.Net;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Static holder for the application's services and lifecycle logic; it is never instantiated,
    /// and all state lives in static members set during StartAsync.
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// The UI toolkit mode this build runs in, fixed at compile time to the Xwt member of
        /// AppMode.
        /// </summary>
        public const AppMode mode = AppMode.Xwt;

        /// <summary>
        /// Delay in milliseconds (60 seconds) before StartAsync marks the session stable; a run
        /// that ends before this timer fires still has SessionStable false at the next start.
        /// </summary>
        private const int MODALDELAY = 60000;

        /// <summary>
        /// Backing field for _SelectedBaseID; Guid.Empty here means no selection and is reported as
        /// BrainInfo.NoBrainId by the getter.
        /// </summary>
        private static Guid _selectedBaseID;

        /// <summary>
        /// Reverses a character-wise XOR mask. Because the same mask is applied at the same
        /// position, running the output through again with the same key gives back the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four character codes, truncated to a char.
            // Only those four characters affect the result.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Mask for position i is (seed + 7 * i) modulo 255, so it always lies in 0..254.
                // Worked example: with seed 300, position 0 gets 300 % 255 = 45 and position 1
                // gets 307 % 255 = 52. The high byte of each character is left unchanged.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The DesktopContext passed to StartAsync; later code uses its Get&lt;T&gt;() to reach
        /// DataManager, BrainStorage and native utilities.
        /// </summary>
        public static DesktopContext _Container { get; private set; }
        public static INativeDesktopUtilities _NativeUtilities { get; private set; }
        public static CommandManager _CommandManager { get; private set; }
        public static ShortcutManager _ShortcutManager { get; private set; }
        public static Printing.PrintManager _PrintManager { get; private set; }
        /// <summary>
        /// Set by Cleanup on its first run so that a second call during a session restart skips
        /// straight to FinishShutdown.
        /// </summary>
        public static bool _CleanedUp { get; private set; }
        public static AppSettings _Settings { get; private set; }
        public static ApiClient _Api { get; private set; }
        public static BrainManager _BrainManager { get; private set; }
        public static LinkHandler _LinkHandler { get; private set; }

        /// <summary>
        /// The brain currently treated as selected. Cleanup writes it into settings,
        /// OnOpenRequested uses it to look up sessions, and RemoveBrain moves it to another open
        /// brain.
        /// </summary>
        public static Guid _SelectedBaseID {
            get {
                // An unset field maps to the NoBrainId sentinel, so callers compare against
                // BrainInfo.NoBrainId and never against Guid.Empty.
                if (_selectedBaseID == Guid.Empty)
                    return BrainInfo.NoBrainId;
                return _selectedBaseID;
            }
            set {
                _selectedBaseID = value;
            }
        }

        public static FileSystemService _FileSystem { get; private set; }
        public static PathProvider _Paths { get; private set; }
        public static FileWatcher _FileWatcher { get; private set; }
        public static DialogService _Dialogs { get; private set; }
        public static BackgroundTasks _BackgroundWork { get; private set; }
        public static FontManager _FontManager { get; private set; }
        public static ThemeManager _ThemeManager { get; private set; }
        public static ImageCache _ImageCache { get; private set; }
        public static SearchIndex _SearchIndex { get; private set; }
        public static NetworkSettings _Network { get; private set; }
        public static NotificationService _Notifications { get; private set; }
        public static AppInfo _AppInfo { get; private set; }
        /// <summary>
        /// Settable from outside, unlike most services here, which are assigned only inside
        /// StartAsync.
        /// </summary>
        public static MainController _MainController { get; set; }
        /// <summary>
        /// Assigned only by the delayed background task in StartAsync, about ten seconds after
        /// startup; until then it is null, which is why Exit reaches it through the
        /// null-conditional operator.
        /// </summary>
        private static SyncScheduler _SyncScheduler { get; set; }
        /// <summary>
        /// Flag readable and writable from other code; nothing in this class reads it.
        /// </summary>
        public static bool _RestartPending { get; set; }

        /// <summary>
        /// Delegates to the PathProvider resolved in StartAsync, so calling it before startup fails
        /// on a null _Paths.
        /// </summary>
        public static string GetDataFolder()
        {
            return _Paths.GetDataFolder();
        }

        /// <summary>
        /// True when this start was forced to reset layouts and caches, either by the
        /// ResetOnNextStart setting or by a detected display change.
        /// </summary>
        public static bool _IsCleanStart { get; private set; }
        /// <summary>
        /// Copied from settings during StartAsync so other code can read the value as it was at
        /// launch.
        /// </summary>
        public static bool _ShowGettingStarted { get; private set; }

        public static DateTime _ServicesExpiration {
            get {
                return servicesExpiration;
            }
        }
        /// <summary>
        /// Whole days until servicesExpiration, clamped at 0 once past. It returns -1 when the
        /// expiry is DateTime.MaxValue, meaning no expiry. Example: 3 days 20 hours left gives
        /// TimeSpan.Days = 3. StartAsync treats values 0 to 7 as expiring soon.
        /// </summary>
        public static int _DaysLeft {
            get {
                if (servicesExpiration == DateTime.MaxValue)
                    return -1;
                // TimeSpan.Days truncates toward zero, and a past date gives a negative span, so
                // Math.Max turns any past expiry into 0 rather than a negative count.
                return Math.Max((servicesExpiration - DateTime.UtcNow).Days, 0);
            }
        }
        /// <summary>
        /// Only a real past date counts as expired; the MaxValue sentinel is treated as never
        /// expiring.
        /// </summary>
        public static bool Expired {
            get {
                if (servicesExpiration == DateTime.MaxValue)
                    return false;
                return servicesExpiration < DateTime.UtcNow;
            }
        }
        /// <summary>
        /// Days left until the stored LVUntil date. It returns -1 for the permanent MaxValue
        /// sentinel, and also when less than one full day remains or the date is past. Example: 0.9
        /// days left gives Days = 0, which yields -1, the same as expired.
        /// </summary>
        public static int _GracePeriodDaysLeft {
            get {
                if (_Settings.LVUntil == DateTime.MaxValue)
                    return -1;
                TimeSpan left = _Settings.LVUntil - DateTime.UtcNow;
                if (left.Days > 0)
                    return left.Days;
                return -1;
            }
        }
        /// <summary>
        /// True only while the stored LVUntil date is still in the future and the running version
        /// qualifies. The version qualifies when LVer is 0 or below, or when this build's
        /// concatenated major-minor number is at most LVer.
        /// </summary>
        private static bool _mustCheckLVUntil {
            get {
                bool onLVVersion;
                // Major and minor are concatenated as text and parsed, not combined
                // arithmetically. Example: version 10.2 becomes "102" and is compared as 102 <=
                // LVer.
                if (_Settings.LVer > 0)
                    onLVVersion = int.Parse(string.Format("{0}{1}", _AppInfo.Version.Major, _AppInfo.Version.Minor)) <= _Settings.LVer;
                else
                    onLVVersion = true;
                return _Settings.LVUntil > DateTime.UtcNow && onLVVersion;
            }
        }
        /// <summary>
        /// A stored LVUntil of DateTime.MaxValue marks a grant without an end date.
        /// </summary>
        public static bool _isPermanentLV {
            get {
                return _Settings.LVUntil == DateTime.MaxValue;
            }
        }
        private static DateTime _validateServicesExpiration {
            get {
                return _Settings.ServicesExpiration;
            }
        }

        public static AccountType _ServerAccountType {
            get {
                return _Settings.AccountType;
            }
        }

        /// <summary>
        /// Any account type other than Basic, including Unknown, yields true.
        /// </summary>
        public static bool _needExpedition {
            get {
                return _Settings.AccountType != AccountType.Basic;
            }
        }

        /// <summary>
        /// An alias of _mustCheckLVUntil. StartAsync uses it to decide whether to show the account
        /// window and whether the grace period counts toward the expiring-soon splash timing.
        /// </summary>
        public static bool _servicesCleared {
            get {
                return _mustCheckLVUntil;
            }
        }

        /// <summary>
        /// True if the cached services expiry is still in the future, or the account is a trial, or
        /// _servicesCleared is false. Cleanup uses it to decide whether to save the session, and
        /// the link handler receives it as a predicate.
        /// </summary>
        public static bool _needTransition {
            get {
                return _validateServicesExpiration > DateTime.UtcNow || _Settings.AccountType == AccountType.Trial || !_servicesCleared;
            }
        }

        /// <summary>
        /// True only when the LVUntil check is active and the cached server account type is
        /// Premium.
        /// </summary>
        public static bool _disputed {
            get {
                return _mustCheckLVUntil && _ServerAccountType == AccountType.Premium;
            }
        }

        /// <summary>
        /// Builds the account/expiry text shown on the splash window from cached settings. Branch
        /// order: permanent grants first, then by account type, then by whether any expiry date is
        /// stored at all.
        /// </summary>
        public static string _taggedServiceExpirationInfo {
            get {
                // When the LVUntil check is not active, none of the dated branches apply and a
                // fixed text is returned.
                if (!_mustCheckLVUntil)
                    return Unscramble("", "");
                string expInfo = "";
                string sDate;
                // A services expiry at DateTime.MinValue, meaning none is stored, leaves the date
                // part empty. Otherwise the date is formatted with a format string kept in
                // scrambled form.
                if (!(_validateServicesExpiration > DateTime.MinValue))
                    sDate = "";
                else
                    sDate = _validateServicesExpiration.ToString(Unscramble("<52¦é¸»ÛÐÉÎ", ""));
                // Permanent grants split on whether the cached services expiry is still in the
                // future; within that case, the cached account type picks the wording around the
                // date.
                if (_isPermanentLV)
                {
                    if (_validateServicesExpiration > DateTime.UtcNow)
                    {
                        if (_ServerAccountType == AccountType.Premium)
                            expInfo = Unscramble("", "") + sDate + Unscramble("o", "÷f'»ßÏá");
                        else if (_ServerAccountType == AccountType.Basic)
                            expInfo = Unscramble("$\tí©ÜþýÀÂÀßïè\u009B³¼\u0089©\u0080\u0098hf/D0k\u000BGW4.\"u", "Ù\u0007g,C\u0012tGu") + sDate + Unscramble("î", "´#\rÛ;s");
                        else
                            expInfo = Unscramble("", "ÙyÙR\u0019:Øk\u001B#") + sDate + Unscramble("¦", "\u000CØö¬ko\u0081©\u0086");
                    }
                    else
                        expInfo = Unscramble("", "(A\u008Aiþõè\\Óï\u0015_È\u0012");
                }
                else if (_ServerAccountType == AccountType.Premium)
                    expInfo = Unscramble("", "") + sDate + Unscramble("ê", "Dà&yÜ\u0012\u0094");
                else if (_ServerAccountType == AccountType.Basic)
                    expInfo = Unscramble("5\r\u000E\u001B?öêû÷\u0080õËÔØî\u0085¿´¦Æ\u0098\u009A\u008Fjf1", "J\"{y\u0008ô²Ø") + sDate + Unscramble("\u0090", "©)qzÁ\u0090\u0087L");
                else if (_ServerAccountType == AccountType.Standard)
                    expInfo = Unscramble("", "") + sDate + Unscramble("\u009A", "¡\u009D5@\t\u0006");
                else if (_validateServicesExpiration > default(DateTime))
                    expInfo = Unscramble("", "³\\\u0089¨F") + sDate + Unscramble("¯", "ÞÖµ\u0016ÀÔ");
                else
                    expInfo = Unscramble("i2(n\u0001.\n\u000B\u001DV_Èâ´ÈÇÛÆÞÝ\u00A0¿ý", "");
                // Exactly one branch above assigns expInfo, so the initial empty value is only a
                // default for the compiler.
                return expInfo;
            }
        }

        /// <summary>
        /// Opens the account window modally over the active brain window. message and forceRenewal
        /// are passed straight to the AccountWindow constructor.
        /// </summary>
        public static void ShowAccountWindow(string message = null, bool forceRenewal = false)
        {
            new AccountWindow(message, forceRenewal).RunModal(BrainWindow.ActiveWindow);
        }

        /// <summary>
        /// Compares the entry assembly's version with one fixed version parsed from a scrambled
        /// literal. When they match, the what's-new and bundled-file steps always run and the
        /// required-version gate in StartAsync is bypassed.
        /// </summary>
        public static bool IsDevelopmentBuild {
            get {
                return Assembly.GetEntryAssembly().GetName().Version == new Version(Unscramble("", "^ñkuÇÂ"));
            }
        }

        /// <summary>
        /// Shows the what's-new content when this build is newer than the version recorded at the
        /// last run, or when no recorded version exists. It does not update LastRunVersion;
        /// InstallBundledFiles does that, so StartAsync must call this method first or the
        /// comparison would always see the current version.
        /// </summary>
        private static void CheckWhatsNew()
        {
            Version current = Assembly.GetEntryAssembly().GetName().Version;
            Version lastRun = null;
            // TryParse leaves lastRun null for a missing or malformed stored value, which the test
            // below treats like a first run.
            Version.TryParse(_Settings.LastRunVersion, out lastRun);
            if (lastRun == null || current > lastRun || IsDevelopmentBuild)
            {
                _logger.LogInfo(LogMessage.Format(Unscramble("FjEI[Sv!206\u0001\u0015\n&\u0014ìøåûêÒÞ", "¥Ô[=\u0006\u0011'Á")));
                AppCommands.ShowWhatsNew();
                return;
            }
            _logger.LogInfo(LogMessage.Format(Unscramble("", "\u0018á\u0011äõ\u00A0ÃZYv\u000C¥§\u009AÎ") + string.Format("{0}", current) + Unscramble("", "") + string.Format("{0}", lastRun)));
        }

        /// <summary>
        /// Copies templates, themes and icons (and, on macOS, services) from the install folder
        /// into the user's folders when the build is newer than the last recorded run. It then
        /// records the current version so the copy is skipped on later starts of the same build.
        /// </summary>
        private static void InstallBundledFiles()
        {
            Version current = Assembly.GetEntryAssembly().GetName().Version;
            Version lastRun = null;
            Version.TryParse(_Settings.LastRunVersion, out lastRun);
            // Same test as CheckWhatsNew, written with CompareTo; a development build always
            // reinstalls.
            if (lastRun == null || current.CompareTo(lastRun) > 0 || IsDevelopmentBuild)
            {
                // Bundled files are looked up next to the entry assembly, not in the current
                // working directory.
                string installFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                Stopwatch watch = new Stopwatch();
                watch.Start();
                _logger.LogInfo(LogMessage.Format(Unscramble("", ";58îïª") + string.Format("{0}", lastRun) + Unscramble("\\÷å±", "") + string.Format("{0}", current) + Unscramble(").W}PO\u0011H^2%n{", "") + installFolder));
                // Each call is independent: a failure in one is logged inside InstallBundledFile
                // and does not stop the others.
                InstallBundledFile(_Paths.GetTemplatesFolder(), Path.Combine(installFolder, Unscramble("ÑýÿôõìÏÜÔ²æµ¿\u00AD", "vUºûÓ\u0019òàÑ")));
                InstallBundledFile(_Paths.GetThemesFolder(), Path.Combine(installFolder, Unscramble("", "®\u0098\u00ADËÙÆ3í§")));
                InstallBundledFile(_Paths.GetIconsFolder(), Path.Combine(installFolder, Unscramble("k&&272\u0003/\u0006\u001Aëç¾í÷Õ", "\u0017ìÕbÛìsu½")));
                if (AppInfo.IsMac)
                {
                    InstallBundledFile(_Paths.GetServicesFolder(), Path.Combine(installFolder, Unscramble("ÁùÎÚÝÙË£¾ú¡\u008B\u0099", ">\u0083\u0080Sý´")));
                }
                _logger.LogInfo(LogMessage.Format(Unscramble("è´¯³\u00AD\u0089\u0089\u0089Õ\u009EqevuEC\u000EWU-+#!\u007F\0\u0004\u0018\u001Eñ©óøóÕÀÖÎ¤¬ï¿³Ä", "_;!\u0002_°") + string.Format("{0}", watch.ElapsedMilliseconds)));
                // Written only after all copies were attempted. A copy that failed is retried on
                // the next version bump or development build, because each file's marker decides
                // its own reinstall.
                _Settings.LastRunVersion = current.ToString();
            }
        }

        /// <summary>
        /// Copies one bundled file into targetFolder unless a marker file there is newer than the
        /// source. The marker is the source file name plus InstalledMarkerSuffix, created empty
        /// after a successful copy. Example: a source rewritten after the marker was created makes
        /// the marker older, so the file is copied again.
        /// </summary>
        private static void InstallBundledFile(string targetFolder, string sourceFile)
        {
            // CreateDirectory does nothing if the folder already exists, so the copy and marker
            // creation below always have a folder to write into.
            Directory.CreateDirectory(targetFolder);
            string marker = Path.Combine(targetFolder, Path.GetFileName(sourceFile) + InstalledMarkerSuffix);
            if (File.Exists(marker))
            {
                // A marker newer than the source means the installed copy is current, so nothing
                // is done.
                if (File.GetLastWriteTime(marker) > File.GetLastWriteTime(sourceFile))
                    return;
                // The stale marker is removed before copying, so an interrupted copy leaves no
                // marker and the next run tries again.
                File.Delete(marker);
            }
            if (File.Exists(sourceFile))
            {
                try
                {
                    // The third argument to FileUtils.CopyFile is passed as true here.
                    FileUtils.CopyFile(sourceFile, targetFolder, true);
                    // The empty marker is created only after the copy succeeded; the stream is
                    // disposed at once so the file is not held open.
                    File.Create(marker).Dispose();
                }
                catch (Exception ex)
                {
                    _logger.LogError(LogMessage.Format(Unscramble("Êü¹åßÍÐÌ·£¾¶ÿ\u0089\u008E\u0097\u008Eqxt|?QE]W'i\"2-\u0011\u0003\u0001\u0013ïï¯âõÁ\u008BÉ\u0089½çººü\u0098Û\u008CÂ |<h", ""), sourceFile, targetFolder, ex.Message));
                }
            }
            else
            {
                // A missing source only logs a warning; any stale marker was already deleted
                // above.
                _logger.LogWarning(LogMessage.Format(Unscramble("NftEDJ\u0016[-'7y\u0004\u0008\u000B\u0006\\íåå¸úÞÄÇÏìé\u0095¯®\u0080\u008F\u0087\u009Ff)qc>^\u001CN", ""), sourceFile));
            }
        }

        /// <summary>
        /// Handles both MessageRequested and QuestionRequested from the DialogService by showing a
        /// dialog on the UI thread and storing the pressed button in args.Result.
        /// </summary>
        private static void OnMessageRequested(object sender, MessageRequestEventArgs args)
        {
            // The dialog must be built and shown on the Xwt application thread, since the event
            // may be raised from another thread.
            Xwt.Application.Invoke(() =>
            {
                // A request whose title equals one particular localized text is diverted to the
                // account window instead of a button dialog; args.Result is then left unset.
                if (args.Title == Localizer.GetText(Unscramble("", "8¿\u0085B¸0×êwG"), 0, false))
                {
                    ShowAccountWindow(args.Message, false);
                    return;
                }
                // The using block disposes the dialog once RunModal returns.
                using (ButtonDialog win = new ButtonDialog())
                {
                    win.Title = args.Title;
                    win.Content = new WrappedLabel(args.Message) { Margin = 10, Wrap = WrapMode.Word, WidthRequest = 500 };
                    // The first button is passed separately from the rest; indexing Buttons[0]
                    // requires at least one button.
                    string firstButton = args.Buttons[0];
                    win.SetButtons(firstButton, args.Buttons.Skip(1).ToArray());
                    // RunModal blocks until the user chooses, and the returned value becomes the
                    // requester's answer.
                    args.Result = win.RunModal(BrainWindow.ActiveWindow);
                }
            }, false);
        }

        /// <summary>
        /// Saves account details and the selected brain into settings, optionally resets the
        /// session monitor, closes every brain window, optionally saves the session, then finishes
        /// shutdown. A repeat call while SessionManager reports a restart skips all of this and
        /// only runs FinishShutdown.
        /// </summary>
        public static void Cleanup(bool resetSession, bool cleanExit, bool saveBrains, bool saveSettings, bool saveSession)
        {
            // Lets restart paths call Cleanup again without closing windows or refetching account
            // data a second time.
            if (_CleanedUp && SessionManager.IsRestarting)
            {
                FinishShutdown(cleanExit, saveBrains);
                return;
            }
            _CleanedUp = true;
            // Brains can be null if brains were never loaded; in that case nothing is written to
            // settings.
            if (saveSettings && _BrainManager.Brains != null)
            {
                _Settings.LastBrainId = _SelectedBaseID;
                // Account details are cached only for the selected brain, and only if it is open;
                // otherwise the previous cached values stay.
                BrainInfo brain = _BrainManager.Brains.FirstOrDefault(x => x.Id == _SelectedBaseID && x.IsOpen);
                if (brain != null)
                {
                    // A synchronous server query during shutdown; on failure it returns null and
                    // the cached settings are left as they were.
                    AccountService.AccountDetails details = FetchAccountDetails(brain);
                    if (details != null)
                    {
                        _Settings.LVer = details.LVer;
                        _Settings.LVUntil = details.LVUntil;
                        _Settings.LHCheck = details.LHCheck;
                        _Settings.ServicesExpiration = details.ServicesExpiration;
                        _Settings.AccountType = details.AccountType;
                        _Settings.AccountMessage = details.Message;
                    }
                }
            }
            if (resetSession)
            {
                SessionMonitor.Reset();
            }
            // Windows are closed before the session is saved and before DataManager shuts down in
            // FinishShutdown.
            BrainWindow.CloseAll(true);
            // The non-short-circuit & gives the same result as && here. The session is saved only
            // on a clean exit that asked for it while _needTransition holds.
            if (cleanExit & saveSession && _needTransition)
            {
                SessionManager.SaveSession();
            }
            // Always reached on the non-restart path, so the run-state flags are written even when
            // settings were not saved.
            FinishShutdown(cleanExit, saveBrains);
        }

        /// <summary>
        /// Shuts down the DataManager and writes the run-state flags. IsRunning false together with
        /// ExitedCleanly is what the next StartAsync reads to tell a normal exit from an abnormal
        /// one.
        /// </summary>
        public static void FinishShutdown(bool cleanExit, bool saveBrains)
        {
            _Container.Get<DataManager>().Shutdown();
            _Settings.IsRunning = false;
            _Settings.ExitedCleanly = cleanExit;
            // Saving brains is optional; callers that exit before brains are loaded pass false.
            if (saveBrains)
            {
                _BrainManager.SaveAll();
            }
        }

        /// <summary>
        /// Returns true unless background work is running and the user picks anything other than
        /// the quit button in the confirmation dialog.
        /// </summary>
        public static bool CanExit()
        {
            if (_BackgroundWork.IsBusy())
            {
                string quit = Localizer.GetText(Unscramble("", ""), 0, false);
                string description = _BackgroundWork.GetDescription();
                // The dialog's answer is the chosen button text, so the comparison is against the
                // same localized quit string that was offered.
                if (_Dialogs.Ask(Localizer.GetText(Unscramble("", "çD:}\u0093"), 0, false), string.Format(Localizer.GetText(Unscramble("\u0090²\u0083\u0085\u009F\u0090ÐV\u007F{xGZC{W#)4/\0\u001A\u000BX-öäÿéÔ", "{g'Ê8ù"), 0, false), description), new string[] { quit, Localizer.GetText(Unscramble("", "f¥9\u0081¾t\u0019"), 0, false) }) != quit)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Full exit path: stop the sync scheduler, confirm with CanExit, let native code prepare,
        /// run Cleanup, log a closing banner and quit the Xwt loop. Returns false if the user chose
        /// to stay.
        /// </summary>
        public static bool Exit(bool resetSession, bool cleanExit, bool saveBrains, bool saveSettings = true, bool saveSession = false)
        {
            // The scheduler is stopped before the user is asked, and is still null during the
            // first seconds after startup, hence the null-conditional call.
            _SyncScheduler?.Stop();
            if (!CanExit())
                return false;
            _NativeUtilities.PrepareForExit();
            Cleanup(resetSession, cleanExit, saveBrains, saveSettings, saveSession);
            // A note is added to the banner only for a non-clean exit.
            string note = cleanExit ? "" : Unscramble("£ìðûúÂ\u008DÕÕâ¬¢¥±\u0097ÀÓ\u0092cm0cq\u0005NV\u001A\"$ %8\0K\u0013\u0017ä", "A|\\iT\u0002\u0096");
            string banner = Unscramble("ñÄÖø³©¦¸ýÌ\u009D", "") + string.Format("{0}", Assembly.GetEntryAssembly().GetName().Version) + Unscramble("\"", "\u00A0&¾\u0085gõ¯µ") + note + Unscramble("o!<\u0017K\u0001\u000CãäëæïÅßÝÔÆæ®¸´\u0091\u008C\u0094Ù", "");
            // Builds a rule line the same length as the banner, one unscrambled character per
            // banner character, to frame it in the log.
            StringBuilder line = new StringBuilder();
            for (int i = 0; i < banner.Length; i++)
            {
                line.Append(Unscramble("\u0096", "R·~-\u0099\u00AD\u001Cã"));
            }
            _logger.LogInfo(LogMessage.Format(Unscramble("v", "ÃZ\u009DÀá¾ää`\u00AD²_") + banner + Unscramble("-", "\nIÃ\u0010HFÅ7\u001Ap") + line.ToString() + Unscramble("Wna", "7ÅÓ\u008CÄåÌÇkÑ³")));
            // Quitting the Xwt loop comes last, after settings and brains were saved by Cleanup.
            Xwt.Application.Exit();
            return true;
        }

        public static bool _IsStarted { get; private set; }

        /// <summary>
        /// Queries the server for the brain's account type. It returns AccountType.Unknown for a
        /// null brain or when the query fails or throws.
        /// </summary>
        public static AccountType GetAccountType(BrainInfo brain)
        {
            if (brain != null)
            {
                AccountService.AccountDetails details = FetchAccountDetails(brain);
                if (details != null)
                    return details.AccountType;
            }
            return AccountType.Unknown;
        }

        /// <summary>
        /// Runs the account query for the brain against the configured server URL and returns its
        /// item. It returns null on a null brain, an unsuccessful response, or an exception, which
        /// is logged.
        /// </summary>
        private static AccountService.AccountDetails FetchAccountDetails(BrainInfo brain)
        {
            if (brain == null)
                return null;
            try
            {
                // The query runs synchronously on the calling thread, so callers on the UI thread
                // block until the server answers.
                ApiResponse<AccountService.AccountDetails> response = _BrainManager.GetAccountQuery(brain.Id).Run(_AppInfo.ServerUrl);
                if (response.Succeeded())
                    return response.Item;
            }
            catch (Exception ex)
            {
                _logger.LogError(LogMessage.Format(Unscramble("", "¾\\\u0010®)") + string.Format("{0}", brain.Id) + Unscramble("µ¶", "!V$óÉ\u008EIn") + string.Format("{0}", ex)));
            }
            return null;
        }

        /// <summary>
        /// Fetches account details for one brain and hands them, with the brain's account id, to
        /// DesktopContext.ApplyAccountDetails. Failures are only logged. StartAsync calls it for
        /// every cloud brain from a background task.
        /// </summary>
        public static void RefreshAccount(BrainInfo brain, bool notify = false)
        {
            try
            {
                ApiResponse<AccountService.AccountDetails> response = _BrainManager.GetAccountQuery(brain.Id).Run(_AppInfo.ServerUrl);
                if (response.Succeeded())
                {
                    // An unsuccessful response is silently ignored; only exceptions are logged.
                    DesktopContext.ApplyAccountDetails(response.Item, brain.AccountId, notify);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(LogMessage.Format(Unscramble("\u0018\u001C\u0008\u0017\tôîáû¼ÀËÄß×²í£³\u008B\u0085\u0095×\u008Att}uE\tDX\u001E0<7;\u0015\rO\u0017\u001Eçäç÷Ô\u0087ÇÛÚ¬ê··\u00ADÆ\u0098\u0087\u009Eq*X\\?", "IZßÙuß\u000E6î£") + string.Format("{0}", brain.Id) + Unscramble("/<", "ôÀ:%£rÖk(8`C") + string.Format("{0}", ex)));
            }
        }

        /// <summary>
        /// Startup sequence. It wires services and events, enforces version markers, prepares
        /// folders and the graphics context, loads brains, and shows the splash, then the chooser
        /// or account window. Finally it schedules delayed work. Early returns end startup, after
        /// calling Exit when the app should quit. Any exception reaches HandleFatalError.
        /// </summary>
        public static async Task StartAsync(DesktopContext context, IDependencyResolver resolver, Action onStarted)
        {
            // The banner is framed above and below by a rule line of equal length built from one
            // repeated character.
            string banner = Unscramble("\u000B\u000FbU!\t 8\t\tN1\u0019ðáå÷ï\u0086ûÑÉ±\u00A0¿¹þ", "í`Î\u000BrÜÈ\u0094[UF") + string.Format("{0}", Assembly.GetEntryAssembly().GetName().Version) + Unscramble("\"*", "i\u0082µ`");
            StringBuilder line = new StringBuilder();
            for (int i = 0; i < banner.Length; i++)
            {
                line.Append(Unscramble("ä", "=$`\u0006&¸Ná\u0081\u000C-"));
            }
            _logger.LogInfo(LogMessage.Format(Unscramble("\u0094¯¦", "/\u001Eô\\Ó\u0017Q") + line.ToString() + Unscramble("\u0015", "ò³*N\u008B-ÉÑx{") + banner + Unscramble("Ì", "ÈkEMüÊÍ") + line.ToString() + Unscramble("\u008F", "Þq|¸Ü5¼\u00ADÝ¹B")));
            // These locals hold the previous run's state. They are read from settings before the
            // settings are overwritten for this run, and are combined later into crashedRecently.
            bool wasRunning = false;
            bool wasStable = true;
            bool exitedCleanly = true;
            int startCount = 0;
            SplashWindow splash = null;
            bool showChooser = false;
            try
            {
                // Service properties are assigned before anything else because the later steps and
                // event handlers read them.
                _Container = context;
                _NativeUtilities = resolver.Resolve<INativeDesktopUtilities>();
                _FileSystem = resolver.Resolve<FileSystemService>();
                _Paths = resolver.Resolve<PathProvider>();
                _PrintManager = resolver.Resolve<Printing.PrintManager>();
                _Settings = resolver.Resolve<AppSettings>();
                // The API client is built from a separately resolved AppInfo, because _AppInfo is
                // only assigned further down.
                _Api = new ApiClient(resolver.Resolve<AppInfo>().ServerUrl);
                _BrainManager = resolver.Resolve<BrainManager>();
                _CommandManager = new CommandManager();
                _ShortcutManager = new ShortcutManager();
                _LinkHandler = resolver.Resolve<LinkHandler>();
                _FileWatcher = resolver.Resolve<FileWatcher>();
                _Dialogs = resolver.Resolve<DialogService>();
                _BackgroundWork = new BackgroundTasks();
                _ThemeManager = new ThemeManager();
                _FontManager = new FontManager();
                _ImageCache = resolver.Resolve<ImageCache>();
                _SearchIndex = resolver.Resolve<SearchIndex>();
                _Network = resolver.Resolve<NetworkSettings>();
                _Notifications = resolver.Resolve<NotificationService>();
                _AppInfo = resolver.Resolve<AppInfo>();
                // Both message and question requests go through the same handler, which returns
                // the chosen button in the event args.
                _Dialogs.MessageRequested += OnMessageRequested;
                _Dialogs.QuestionRequested += OnMessageRequested;
                _LinkHandler.OpenRequested += OnOpenRequested;

                Version requiredVersion;
                Version.TryParse(_Settings.RequiredVersion, out requiredVersion);
                Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
                if (requiredVersion != null && requiredVersion > currentVersion && !IsDevelopmentBuild)
                {
                    _logger.LogError(LogMessage.Format(Unscramble("", "çw\u008Cí>\u000EAæ¢p1¦òÕ") + string.Format("{0}", requiredVersion) + Unscramble("¡¶ËÁÙÁÐ¯©î", "") + string.Format("{0}", currentVersion)));
                    _Dialogs.Ask(Localizer.GetText(Unscramble("WkRH\\\u001Bq*$85*\u000B;\u0011\tñàÿùÌÀÝÆÓ³\u00AD«", "Õd)®\u0012÷¿¾"), new string[] { requiredVersion.ToString() }), Localizer.GetText(Unscramble("ÃÿæôÐ\u0087ýÞÐ¬¡¦··\u008D\u009D\u0085\u0094jbA\u007FP]FDX ", "\u001C^ß,{\u001A¤¼,"), 1, new string[] { currentVersion.ToString(), requiredVersion.ToString() }), new string[] { Localizer.GetText(Unscramble("l@H7%?v\u0010-", "H\u0014\u0003Î«ðuRsJ"), 0, false) });
                    Exit(false, true, false, false, false);
                    return;
                }
                _Settings.RequiredVersion = DataFormatVersion.ToString();

                // ExpectedVersion is a one-shot marker: it is cleared right after being read, so a
                // mismatch is reported on this start only.
                Version expectedVersion = _Settings.ExpectedVersion;
                _Settings.ExpectedVersion = null;
                if (expectedVersion != null && expectedVersion != currentVersion)
                {
                    _logger.LogError(LogMessage.Format(Unscramble("\u0090¨¯\u008A\u0084\u0097\u009Awc~v?QLG\u001B(<##~\u0010\u001C\u0017\u001Bõíë¶ÿÑß\u0092Ý©¡¨°®\u0086\u0084\u0085Øvb|fuLD\u0011\\Z2(7/\u0007\rP\u0002\u000Eêâ³èÄÛÛ×Ï°åò\u0095\u0081\u0094\u009AÕ\u008AayapOI\u000E@L'+%=;F\u0019\u001BA¢", "\u0092æÌ\u008BQ¦³UÕ\u0016\u000Bã½") + string.Format("{0}", expectedVersion) + Unscramble("6?eXFI''$w(\0\u001E\0\u0013îæµ¶", "") + string.Format("{0}", currentVersion)));
                    string download = Localizer.GetText(Unscramble("", "æ\u0090jáë\u0084¾"), 0, false);
                    // On a mismatch the user can download the expected version or continue; only
                    // the download choice exits.
                    if (_Dialogs.Ask(Localizer.GetText(Unscramble("", "J\u000Cg\u0004^y!Ý¥"), 0, false), Localizer.GetText(Unscramble("\u001B\u0017\u001E\u001C\u0008¯ÎîÿñÁÏæÖ\u0095·ª´¨\u0086¾\u009E¶epXpnPC^V", "3VL\u0088&Óõ\u0087"), 1, false), new string[] { download, Localizer.GetText(Unscramble("", "ò3Òd\u0099¤\u0008y"), 0, false) }) == download)
                    {
                        // The download URL is the scrambled base plus the expected version string,
                        // chosen per platform. It is opened on the application thread and followed
                        // by Exit, after which startup returns.
                        Xwt.Application.ExecuteOnApplicationThread(() =>
                        {
                            if (AppInfo.IsMac)
                                AppUtils.OpenUrl(Unscramble("ÞÉ°»¡ãÏÈ\u009A\u009D\u0099fyspN\tMZQl.>/1\n\u0002\u0015\u001F¯äñô³ÐÜ×Ûµ\u00ADð\u00A0à", "´õæ%b\u00ADçyÝ$\u009A") + expectedVersion.ToString(), true);
                            else
                                AppUtils.OpenUrl(Unscramble("ùìëÖÞ\u008E\u0094í½¸²¼\u0097\u008D\u009A\u0094,j\u007Fz1ACDT-'.2p\u0013\u0002\u001C\u001Dïðý¸éÓÎÐÌÚù»é", "ÃÒæ\u0014A_§é") + expectedVersion.ToString(), true);
                            Exit(false, true, false, false, false);
                        }, true);
                        return;
                    }
                }

                // A proxy stored in settings overrides the network settings for this process and
                // is logged as a warning.
                if (_Settings.Proxy != null)
                {
                    _Network.Proxy = _Settings.Proxy;
                    _logger.LogWarning(LogMessage.Format(Unscramble("n\\Z,.53~\u0012\u0003\u0001\u0011èæè¶ùÍÙ×Ú´¨¼¬ü\u0097\u0085Ñ£{7sH", ""), _Settings.Proxy));
                }
                AppUtils.OsVersion = _NativeUtilities.GetOsVersion();
                string platform = AppInfo.IsWindows ? Unscramble("¦\u0091ncabo", "") : Unscramble("òÇÎûè", "");
                _logger.LogInfo(LogMessage.Format(platform + Unscramble("nx|", "\u009Fj\u0082Á·") + AppUtils.OsVersion));
                _logger.LogInfo(LogMessage.Format(Unscramble("", "ÚF9\u0088À") + string.Format("{0}", _Settings.UseSoftwareRendering)));
                // An unsupported OS only produces a message and a warning; startup continues.
                if (_AppInfo.IsUnsupportedOs)
                {
                    _Dialogs.ShowMessage(Localizer.GetText(Unscramble("3\u000Föäà·õÉÝÀÌ³¥£¬º\u0082¢\u0084\u009EqkeqqA~MH6,=", "\u009EÚ\u001FÝ|"), 0, false), Localizer.GetText(Unscramble("\u0089¡¨\u008E\u009AÁ£\u0093vycjNZ[SY\u000B;7+\u0001\u0013\u0007\u001B\u001BÐóâìúË", "Á2V\u0082¨EJ)ÝÃ"), 1, new string[] { AppUtils.OsVersion }));
                    _logger.LogWarning(LogMessage.Format(Unscramble("|w®¡¸³\u008A\u008D\u0084\u009F\u0096éàûòõÌÇÞÑ) ;25\u000C\u0007\u001E\u0011hcz}tOFYP«\u0082ÚØÎñûâö\u0092\u0093\u008B\u0091ü¬º´ªASG[[\u0003yhkk\u0003\0t\u001F'=54*ÀÈ\u0099", "\u0005oS®\u0019æò") + AppUtils.OsVersion + Unscramble("ßöÉÀÛÒ*-$?6\t\0\u001B\u0012\u0015lg~qHCZ]T¯¦¹°\u008B\u0082\u0085\u009C\u0097îáøóê", "")));
                }
                if (AppInfo.IsWindows && _NativeUtilities.IsRunningUnderEmulation())
                {
                    _logger.LogInfo(LogMessage.Format(Unscramble("ñÙ·¯²¬º\u0082Í\u0087\u008Fbxemo\u0006LG\u001B#-=>0\u000C\u001F\u0007\u0008àüàä³\u0084âÕ×¯µ§»»Í", "í\u0095Ó^C\u0012jpØ")));
                }
                string dataFolder = GetDataFolder();
                _logger.LogInfo(LogMessage.Format(Unscramble("", "") + dataFolder));
                // A data folder inside a cloud-sync folder is logged as a warning only here;
                // MoveDataFolder asks the user in the same situation.
                if (_Container.Get<INativeClientUtilities>().IsInCloudSyncFolder(dataFolder))
                {
                    _logger.LogWarning(LogMessage.Format(Unscramble("Vi@[R_", "\u0097I°Ê\"_\u0082Ó") + dataFolder + Unscramble("", "Eáû8")));
                }
                // Windows-only integration and the software-rendering switch are applied before
                // any window is created.
                if (AppInfo.IsWindows)
                {
                    PlatformSetup.RegisterWindowsIntegration();
                    _NativeUtilities.SetSoftwareRendering(_Settings.UseSoftwareRendering);
                }
                // A clean start is requested either by the stored ResetOnNextStart flag or, when
                // ResetOnDisplayChange is enabled, by a detected display configuration change.
                _IsCleanStart = _Settings.ResetOnNextStart;
                if (_Settings.ResetOnDisplayChange && _NativeUtilities.DisplayConfigurationChanged())
                {
                    _IsCleanStart = true;
                }
                // Holding the reset key has the same effect as a clean start for layouts and
                // caches, but leaves _IsCleanStart unchanged.
                if (_NativeUtilities.IsResetKeyPressed() || _IsCleanStart)
                {
                    PlatformSetup.ResetWindowLayouts();
                    CacheStore.ClearAll();
                }
                _ShowGettingStarted = _Settings.ShowGettingStarted;
                // Previous-run markers are copied before being overwritten. IsRunning true with
                // SessionStable false stays in settings until FinishShutdown clears IsRunning or
                // the MODALDELAY timer sets SessionStable.
                wasRunning = _Settings.IsRunning;
                wasStable = _Settings.SessionStable;
                exitedCleanly = _Settings.ExitedCleanly;
                startCount = _Settings.StartCount;
                // From here on, an abnormal end of this run leaves IsRunning true and possibly
                // SessionStable false for the next start to detect.
                _Settings.IsRunning = true;
                _Settings.SessionStable = false;
                _logger.LogInfo(LogMessage.Format(Unscramble("", "v)\u009Bæx")));

                // The signed-in state picks the splash status text and the splash's last
                // constructor flag.
                bool signedIn = resolver.Resolve<CloudService>().IsSignedIn();
                string status = signedIn ? Localizer.GetText(Unscramble("ÞÿÒÛÎÑØê\u0099§·\u008E\u008E\u0080\u0092±ml`xTNA[", ""), 0, false) : Localizer.GetText(Unscramble("(\u001A\u001Bíçè¸ÜÆÄÇÍî\u008E\u00A0¼¨\u008A\u008B\u009D\u0091zn`r", "\u007FÜü\u0013áõ¯\u0002CD<¹ûüáË"), 0, false);
                // The splash shows the cached expiry text and the account message saved by the
                // last Cleanup, before any fresh server query.
                splash = new SplashWindow(_taggedServiceExpirationInfo, _Settings.AccountMessage, true, status, !signedIn);
                splash.Show();
                _logger.LogInfo(LogMessage.Format(Unscramble("^`zP]YYYe\u0001:=\u0013\t\u001B\u0013-åùæ¨", "4Â$ñ\u008Fæ·j")));
                // CloudService is initialized on the UI path; connecting happens later on a worker
                // thread.
                resolver.Resolve<CloudService>().Initialize();
                _logger.LogInfo(LogMessage.Format(Unscramble("", "tY<ÒCÏ\u000266")));
                // If the brain manager fails to load, the app exits without saving brains or
                // settings.
                if (!_BrainManager.Load())
                {
                    Exit(false, true, false, false, false);
                    return;
                }
                // The brain count is kept for the showChooser decision below.
                int brainCount = _BrainManager.LoadBrains();
                _logger.LogInfo(LogMessage.Format(Unscramble("", "&J:\u0012r\u0086")));
                _BrainManager.Initialize();
                // Connecting runs on a thread-pool thread and is awaited; a failure is logged and
                // does not stop startup.
                await Task.Run(() =>
                {
                    _logger.LogInfo(LogMessage.Format(Unscramble("ãÃß·¸º´\u0086È¢\u009F\u009Awmg\u007FqI]B\u000F", "\rXeå\u0096\u0005r2pqO>°X")));
                    try
                    {
                        resolver.Resolve<CloudService>().Connect();
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(LogMessage.Format(Unscramble("", "ä\rêöeÉT\u009A") + string.Format("{0}", ex)));
                    }
                });
                _logger.LogInfo(LogMessage.Format(Unscramble("C}yTHGS\u0001%920\u0011.\u0001\u001Bèæü", "\u000E¼Oö\nÝ\u0019a®à")));
                // Watching starts only after brains are loaded and the cloud connection was
                // attempted.
                _BrainManager.StartWatching();
                _logger.LogInfo(LogMessage.Format(Unscramble("aF]Z_+(\u001E;\u000F\t\u0008\u0013\u000FªÂüðÔÎÏÙÕ¹¯", "·vò\u0001¨æ\u0085ñÜÛ")));
                AppCommands.Initialize();
                _logger.LogInfo(LogMessage.Format(Unscramble("\u0088³©¦\u008A\u0096»sifxYE_S})5+6(\u000C\u0018\u0018\u001D\u000C", "ø\u000FXo}")));

                // Brain folders recorded in data but absent on disk. If all of them are missing,
                // the user can locate the data folder or quit; if only some are, they are listed
                // and startup continues.
                List<string> missing = _BrainManager.GetMissingBrainFolders();
                if (missing.Count > 0)
                {
                    _logger.LogInfo(LogMessage.Format(Unscramble("", "_Sw\u0089rÂ\u001AÐTÙòû<o") + string.Format("{0}", missing.Count) + Unscramble("^çí÷", "\u001F\u0012\u001B2¼°g°wP")));
                    splash.Dismiss();
                    // Every local brain missing usually means the whole data folder is absent, so
                    // the user is offered to choose a new location.
                    if (missing.Count == _BrainManager.LocalBrains.Count)
                    {
                        _logger.LogError(LogMessage.Format(Unscramble("wxa.&:8\u0017K\u0011\u0011åäåµïÖÇÜÙÍ¿÷ô\u0098\u008D\u009C\u009C\u0093\u0090!y4}KGT\u0017_+5s,\0\u0004\u0006\u0012]æùóðÎ\u008AÊ×\u009C¥£½½ÿ\u008F\u0083Ô\u00803w?8^UF]U%i$?;E\u0019\0\u001Fó¨ûù½×ÎÞÜ£³î¡´\u0086Ê³\u008Aan`f<OERYK/\":uLG", ""), GetDataFolder()));
                        string choice = _Dialogs.Ask(Localizer.GetText(Unscramble("lG]*$\"\u001E0\n\t\u0011\tÁáõôõ\u008BøÚÎ\u00AD\u00AD", "3¢\u0010H\\î:åK"), 0, false), Localizer.GetText(Unscramble("\u001B\u0012\u0006\u0007\u001B\u000FÅåýüúÔîÜÞ¡¢þ\u0092°\u0091\u0085\u0081\u009FDf|s{WaZI2!!1", "¬À\u0094WØ¥¶è"), new string[] { GetDataFolder() }), new string[] { Localizer.GetText(Unscramble("", "[ÚP;,"), 0, false), Localizer.GetText(Unscramble("", "\u0010×\u000C¸¨G\u001FÍ"), 0, false) });
                        // The dialog returns the chosen button text, which is compared with
                        // localized strings here and in the branch below.
                        if (choice == Localizer.GetText(Unscramble("\u0008#96\u0008\u001E2\u0014îíõåÝÍÉÐÑï\u009Bªº¸\u0087\u009F°\u008B`aae[KGV\\2", ""), 0, false))
                        {
                            SelectFolderDialog dialog = new SelectFolderDialog(Localizer.GetText(Unscramble("ÈúûÍÇÈ\u0098í¶®´¼\u0092\u0082\u0080\u0096\u0099w%A|LBMA~1+86, \u0002\u0018\u001FçûÔþÿÉÃÔî¨¼£³", "\u0007ÆõÈ?T\u001AÀÔ"), 0, false));
                            // Cancelling the folder dialog ends StartAsync at this point; the
                            // remaining startup steps do not run.
                            if (!dialog.Run(BrainWindow.ActiveWindow))
                                return;
                            // MoveDataFolder is called with fromStartup true, which lets it switch
                            // to a folder with existing data even though brains are registered.
                            await MoveDataFolder(dialog.Folder, true);
                        }
                        else if (choice == Localizer.GetText(Unscramble("", ""), 0, false))
                        {
                            Exit(true, true, true, true, false);
                        }
                    }
                    else
                    {
                        // For a partial loss, the missing folder names are joined into one message
                        // and startup goes on with the brains that remain.
                        _logger.LogError(LogMessage.Format(Unscramble(")6[äàüòí\u0085ÏÛß¢£ï¥¨\u0089\u0086\u0093\u008Bx2/m-Y\u000B]L4g!3|\u0018[\u000CX\u001Dôìýõ\u0082ÍÒ\u0097Ø¬\u00A0¶©Á\u0089\u009D\u0093Ýhe`iHFH\u0016R6k<6\u0014G\u0018\u0014\u0010êî¿", "\u009CN×ª\u0098ø"), missing.Count, _BrainManager.LocalBrains.Count));
                        _Dialogs.ShowMessage(Localizer.GetText(Unscramble("¶\u0089bc\u007FkYIAP^0\n82=\u000EB'\u0013õäê", "âºvàì\u007F\u0090³\u00A0Z\u0012b)óËø"), 0, false), Localizer.GetText(Unscramble("ÂõïüòÐìÞÔÛ£¿\u0097³\u0087\u008A\u009BÙ½ixx\u007FL]v^P!\u00082.\0.\0\u001A\u0019áùá", "\u001B¢\u0017«Ð\u0093"), new string[] { string.Join(Unscramble("v®ª", "IâaîOÍ"), missing) }), new string[] { Localizer.GetText(Unscramble("", "êIf<·_\u0083÷N\u008Fp"), 0, false) });
                    }
                }

                _logger.LogInfo(LogMessage.Format(Unscramble("", "»r½t\u0098\nÓ\u0012ë+§L")));
                resolver.Resolve<INativeClientUtilities>().RegisterDataFolder(GetDataFolder());
                // Resolving ClipboardMonitor creates it; the instance is not kept here.
                resolver.Resolve<ClipboardMonitor>();
                // Must stay before InstallBundledFiles, which overwrites LastRunVersion that both
                // methods compare against.
                CheckWhatsNew();
                _logger.LogInfo(LogMessage.Format(Unscramble("", "Eê*\u0002\u000CºqL\u0007J\u0092WB¯")));
                InstallBundledFiles();

                // Leftover temporary files from earlier runs are deleted; a failure is logged as a
                // warning and startup goes on.
                string tempFolder = _FileSystem.GetTempFolder();
                if (Directory.Exists(tempFolder))
                {
                    _logger.LogInfo(LogMessage.Format(Unscramble("\u0087¯½½«\u008F\u0083\u0093Ûwo|h?@BX_';p", "\u0002(û\u009D¤") + tempFolder));
                    try
                    {
                        Directory.Delete(tempFolder, true);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogWarning(LogMessage.Format(Unscramble("", "~t/@úJ©@ú") + tempFolder + Unscramble("\u001Epq", "") + string.Format("{0}", ex)));
                    }
                }
                _logger.LogInfo(LogMessage.Format(Unscramble("Hoky?oC]O", "")));
                // GPU use follows the software-rendering setting, and the cache paths must be set
                // before IsConfigured and Warmup.
                IxlerioOptions.UseGpu = !_Settings.UseSoftwareRendering;
                IxlerioOptions.ShaderCachePath = _Paths.GetShaderCacheFolder();
                IxlerioOptions.FontCachePath = _Paths.GetFontCacheFolder();
                IxlerioOptions.IsConfigured = true;
                GraphicsContext.Shared.Warmup();

                // && binds tighter than ||, so this is (0 <= days left < 8) or (grace check active
                // and 0 <= grace days left < 8). Example: _DaysLeft 5 gives true, and the splash
                // stays 5 seconds each way instead of 200 ms and 3.5 seconds.
                bool expiringSoon = _DaysLeft < 8 && _DaysLeft > -1 || _servicesCleared && _GracePeriodDaysLeft < 8 && _GracePeriodDaysLeft > -1;
                // splashDelay is used only when there are no pending operations; splashCloseDelay
                // times the splash dismissal scheduled below.
                int splashDelay = expiringSoon ? 5000 : 200;
                int splashCloseDelay = expiringSoon ? 5000 : 3500;
                BrainStorage storage = resolver.Resolve<BrainStorage>();
                _logger.LogInfo(LogMessage.Format(Unscramble("\u00AD\u009B\u0097eK`doQ[F\\$\u0005<45\r\u0019", "ôâÙ:\u0008¡×%öRb$")));
                // Pending brain operations run on a worker thread while the splash stays up; when
                // there are none, the splash delay is awaited instead.
                List<PendingOperation> pending = _BrainManager.GetPendingOperations();
                if (pending.Count > 0)
                {
                    _logger.LogInfo(LogMessage.Format(Unscramble("\u0082¤ª·³§\u0084\u0080\u008Btx{syfYSP.4nx|\0\u0005\u0004\u0016\u000B¼\u00AD", "\u007Fh\u0085Tðjv") + string.Format("{0}", pending.Count)));
                    await Task.Run(() =>
                    {
                        _BrainManager.ProcessPendingOperations(pending, storage);
                    });
                }
                else
                {
                    await Task.Delay(splashDelay);
                }

                // macOS only. It marks the data folder through native utilities, asking first
                // unless a previous run already did so. The stored flag is set to false first and
                // set back to true after the background call returns, so an interrupted run asks
                // again.
                if (AppInfo.IsMac)
                {
                    bool excluded = _Settings.DataFolderExcluded;
                    _logger.LogDebug(LogMessage.Format(Unscramble("ÿÖÎµ¡¡±®Ê¯\u009D¿hdjExEYQQ%4nh|", "") + string.Format("{0}", excluded)));
                    _Settings.DataFolderExcluded = false;
                    bool apply = true;
                    // When the folder was not marked before, the operation runs only if the user
                    // picks the confirming button.
                    if (!excluded)
                    {
                        string yes = Localizer.GetText(Unscramble("\u001B\u000B\r\u0011\u0016äÌæåüÆÇ×ê¥¦¼¶´Í¯\u009F\u0099bkkFyBXRP", ""), 0, false);
                        apply = _Dialogs.Ask(Localizer.GetText(Unscramble("ÏÿùýÊÈðÒ±¨²»»¶\u0089\u0092\u0088aa>CwQ@V", "k\u00973TùÄ7>"), 0, false), Localizer.GetText(Unscramble("\u001B\u000B\r\u0011\u0016äÌæåüÆÇ×ê¥¦¼¶´Í§\u0094\u008Bsfip", "_\u0003î\ri¯Ïe\u0090cU"), 0, false), new string[] { Localizer.GetText(Unscramble("\u00AD\u0081\u0097\u009FiiWsRIMZX\u0017.3+\u0003\u000F@1\u0015ðëóôúõÈÕÉ¡¡", "¼Ü4\u001B!"), 0, false), yes }) == yes;
                    }
                    if (apply)
                    {
                        _logger.LogDebug(LogMessage.Format(Unscramble("8ìãÿÿ¿ÏÃÝÏ«¨¼÷\u00AD\u0080\u008D\u0081\u0099j'>9", "")));
                        // The native folder call runs on a worker thread; an exception is logged,
                        // and the flag below is still set once the task returns.
                        await Task.Run(() =>
                        {
                            try
                            {
                                string folder = GetDataFolder();
                                resolver.Resolve<INativeClientUtilities>().ConfigureFolder(folder, Unscramble(".éíÍäüÍÅáÜ¡µ\u00AD½\u0095\u008D\u0083\u0085\u0091akgo}WC^V", "\u009B]\u008Fñ/\"â"), true, false);
                            }
                            catch (Exception ex)
                            {
                                _logger.LogError(LogMessage.Format(Unscramble("", "\u001B\u000F\u0097/C*È\u0012£§0(¿û¡Æ~") + ex?.ToString()));
                            }
                        });
                        _logger.LogDebug(LogMessage.Format(Unscramble(">\u0010ìøúûÍ\u0088ÜÓÜ¶¨ºù\u0097\u0086\u009DÕ\u009FkfbuESKQ\u0012", "µ|·\u008DA\u0088Æâ")));
                        _Settings.DataFolderExcluded = true;
                    }
                    else
                    {
                        _logger.LogDebug(LogMessage.Format(Unscramble("ÄõÌÜÃÓ¯¯ï¿³\u008D\u009F\u009B\u0098m(|s|VHZ\u0017ni", "\u0080Ô\\å,vX")));
                    }
                }

                // After splashCloseDelay the splash is dismissed, and an expired service shows a
                // message, opens a page and exits with settings saved.
                AppUtils.RunLater(splashCloseDelay, () =>
                {
                    splash.Dismiss();
                    if (Expired)
                    {
                        _Dialogs.ShowMessage(Localizer.GetText(Unscramble("ÔÅÔÝÔÛ¦ä\u0093½«\u0087¨\u008C\u008Bjxt|", ""), 0, false), Localizer.GetText(Unscramble("àÑÈ±¨·²ð§\u0089\u0087\u009BGq`~l@H", "ö\u001D¯é\"¤"), 1, false), new string[] { Localizer.GetText(Unscramble("XT\\[YSj\u0004\u0019", ""), 0, false) });
                        AppUtils.OpenUrl(Unscramble("", "årãÇU\u00A0"), true);
                        Exit(false, true, false, true, false);
                    }
                    return false;
                });

                _logger.LogInfo(LogMessage.Format(Unscramble("", "¦Z\u00999åæ5\u009B") + GetDataFolder() + Unscramble("D", "é\u0084X£\u00974")));
                try
                {
                    // If a lock file exists in the data folder, it is opened and closed at once to
                    // check that the folder is not held by another process. An exception there is
                    // treated as the folder being in use.
                    string lockFile = Path.Combine(GetDataFolder(), DirectoryHelper.LockFileName);
                    if (File.Exists(lockFile))
                    {
                        using (File.Open(lockFile, FileMode.Open))
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(LogMessage.Format(Unscramble("õÛ¨¤ª²ý\u0090\u0084Ò\u0098bkjen\u0004", "\u0010=#C") + GetDataFolder() + Unscramble("\u000E\u0007kM_&:%10\u0008WT", "#&åðn") + string.Format("{0}", ex)));
                    // The message key differs on macOS; either message receives the data folder
                    // path, and the app quits without Cleanup.
                    string messageKey = AppInfo.IsMac ? Unscramble("\u0082¼§³\u0091Ä·\u0099ikkqHLkR[Z5>\u0016)\u0003\0\u001E\u00048êà÷ÿÓåÎÕ", "") : Unscramble("", "NK\u0007´q5=");
                    _Dialogs.ShowMessage(Localizer.GetText(Unscramble("x69=+N\"\u001C\u0007\u0013ñÞøìóÃ", "#àPèÚ\u0006Åvøe"), 0, false), Localizer.GetText(messageKey, new string[] { GetDataFolder() }));
                    Xwt.Application.Exit();
                    return;
                }

                // The brain chooser is shown when no brains were loaded or no brain was ever
                // opened.
                showChooser = brainCount == 0 || !_Settings.HasOpenedBrain;
                _logger.LogInfo(LogMessage.Format(Unscramble("", "\u0018«GÊX:") + string.Format("{0}", showChooser)));
                // The account window is shown directly only when the LVUntil check is inactive and
                // the chooser is not going to appear.
                if (!_servicesCleared && !showChooser)
                {
                    ShowAccountWindow(null, false);
                }
                if (showChooser)
                {
                    AppUtils.RunLater(100, () =>
                    {
                        splash.Dismiss();
                        // When files were passed on the command line, the chooser is skipped so
                        // those files can open instead.
                        if (!StartupArgs.HasFilesToOpen)
                        {
                            ShowBrainChooser(true);
                        }
                        return false;
                    });
                }

                // The remembered brain is kept only if it exists and is open; otherwise it is
                // reset so a new default is chosen below.
                if (_BrainManager.Brains.SingleOrDefault(x => x.Id == _Settings.LastBrainId && x.IsOpen) == null)
                {
                    _Settings.LastBrainId = BrainInfo.NoBrainId;
                }
                if (_Settings.LastBrainId == BrainInfo.NoBrainId)
                {
                    List<BrainInfo> openBrains = _BrainManager.Brains.Where(x => x.IsOpen).ToList();
                    // Default brain order: first open brain with a Premium account, then Standard,
                    // then Trial, then any open brain. Each GetAccountType call is a synchronous
                    // server query, so this can cost one request per open brain per tier.
                    BrainInfo preferred = openBrains.FirstOrDefault(x => GetAccountType(x) == AccountType.Premium);
                    if (preferred == null)
                        preferred = openBrains.FirstOrDefault(x => GetAccountType(x) == AccountType.Standard);
                    if (preferred == null)
                        preferred = openBrains.FirstOrDefault(x => GetAccountType(x) == AccountType.Trial);
                    if (preferred == null)
                        preferred = openBrains.FirstOrDefault();
                    if (preferred != null)
                        _Settings.LastBrainId = preferred.Id;
                }

                _logger.LogInfo(LogMessage.Format(Unscramble("", "Z\u000CÆø)Þ")));
                // The link handler gets _needTransition as a predicate and a callback that opens
                // the brain window on the UI thread and runs the show-brain command as an external
                // action.
                resolver.Resolve<LinkHandler>().Register(() => _needTransition, (Guid brainId) =>
                {
                    Xwt.Application.ExecuteOnApplicationThread(() =>
                    {
                        BrainSession session;
                        BrainWindow.Open(brainId, null, out session);
                        AppCommands.Get<Commands.ShowBrainCommand>().Execute(new CommandContext(CommandSource.External));
                    }, true);
                });
                // The selected brain starts as the remembered or newly chosen default, which may
                // be NoBrainId when no brain is open.
                _SelectedBaseID = _Settings.LastBrainId;
                BrainEvents.BrainRemoved += OnBrainRemoved;

                // && binds tighter than ||. Example: a previous run ended 30 seconds after start
                // leaves IsRunning true and SessionStable false, so this is true whatever the
                // other values are.
                bool crashedRecently = wasRunning && !wasStable || !exitedCleanly && startCount < 5;
                _logger.LogInfo(LogMessage.Format(Unscramble("", ">-ÛmÞ\nÂ$") + string.Format("{0}", crashedRecently) + Unscramble(")qgnIEP[5! 8\n\u0005\u0018 \u000Cîéçûû\u0099", "nu;éî_") + string.Format("{0}", wasRunning) + Unscramble("", "Q*äzá\u0013") + string.Format("{0}", wasStable) + Unscramble("Á\u0084\u008E\u0085\u0089@tznvI\\xR6&35Z", "\u000C·ÏNA)\u007F¨") + string.Format("{0}", exitedCleanly) + Unscramble("", "") + string.Format("{0}", startCount)));
                SessionMonitor.ReportPreviousSession(crashedRecently, showChooser);
                // After MODALDELAY (60 s) this run is marked stable, so an end after that point is
                // no longer seen as an early failure by wasStable.
                AppUtils.RunLater(MODALDELAY, () =>
                {
                    _Settings.SessionStable = true;
                    return false;
                });
                // The update check runs on the thread pool; EnableExceptionLogging is applied so a
                // failure in it is logged.
                TaskHelpers.EnableExceptionLogging(Task.Run(() =>
                {
                    UpdateChecker.CheckForUpdates();
                }));
                if (onStarted != null)
                {
                    onStarted.Invoke();
                }
                // Crash reports are handled only from this point of startup on.
                CrashReporter.CrashReported += OnCrashReported;
                // Sync work starts about ten seconds after startup on a worker thread, so the
                // first windows open before scheduling, status events and account refreshes begin.
                TaskHelpers.EnableExceptionLogging(Task.Run(() =>
                {
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                    _SyncScheduler = resolver.Resolve<SyncScheduler>();
                    _SyncScheduler.Start(true);
                    DataManager dataManager = resolver.Resolve<DataManager>();
                    dataManager.SetBrainsInUseProvider(new DataManager.GetAccountsInUse(GetBrainsInUse));
                    dataManager.SyncStatusChanged += OnSyncStatusChanged;
                    // OrderBy on a bool puts false before true, so the selected brain's account is
                    // refreshed last, after all other cloud brains.
                    foreach (BrainInfo brain in _BrainManager.Brains.Where(x => x.CloudId != Guid.Empty).OrderBy(x => x.Id == _SelectedBaseID).ToList())
                    {
                        RefreshAccount(brain, false);
                    }
                }));
                // Set only when every step above completed without an early return.
                _IsStarted = true;
                PreferencesWindow preferences = new PreferencesWindow(PreferencesPage.General, null);
                preferences.Dispose();
                _logger.LogInfo(LogMessage.Format(Unscramble("1\u001D\u0011\u0005\n¥Ïü÷ÑÄÊÂØ\u00A0", "")));
            }
            catch (Exception ex)
            {
                // Any exception not caught by an inner handler ends in the fatal-error handler,
                // which receives the exception and true.
                AppUtils.HandleFatalError(Unscramble(".ðêàí", "\u0006»uF±'7þ"), ex, true);
            }
        }

        /// <summary>
        /// Collects the distinct brains that have a BrainView tab in any open brain window. The
        /// DataManager uses it through SetBrainsInUseProvider.
        /// </summary>
        private static List<BrainInfo> GetBrainsInUse()
        {
            List<BrainInfo> brains = new List<BrainInfo>();
            foreach (BrainWindow window in BrainWindow.OpenWindows)
            {
                foreach (TabItem tab in window.Workspace.Tabs.Items)
                {
                    BrainView view = tab.Content as BrainView;
                    // A brain shown in several tabs is added once; tabs whose brain id is not in
                    // the manager's list are skipped below.
                    if (view != null && !brains.Any(x => x.Id == view.BrainId))
                    {
                        BrainInfo brain = _BrainManager.Brains.SingleOrDefault(x => x.Id == view.BrainId);
                        if (brain != null)
                        {
                            brains.Add(brain);
                        }
                    }
                }
            }
            return brains;
        }

        /// <summary>
        /// Logs the new sync status and, on the UI thread, sets it on the status bar of every
        /// active view of that brain.
        /// </summary>
        private static void OnSyncStatusChanged(object sender, SyncStatusEventArgs args)
        {
            _logger.LogInfo(LogMessage.Format(Unscramble("", "") + args.Brain.Name + Unscramble("9", "jÖñå\u0094\u008F]q") + string.Format("{0}", args.Status)));
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                // The tabs are copied into a list first, so the status update runs over a fixed
                // snapshot of all windows' tabs.
                List<TabItem> tabs = new List<TabItem>();
                foreach (BrainWindow window in BrainWindow.OpenWindows)
                {
                    foreach (TabItem tab in window.Workspace.Tabs.Items)
                    {
                        tabs.Add(tab);
                    }
                }
                foreach (TabItem tab in tabs)
                {
                    BrainView view = tab.Content as BrainView;
                    // Only active views with a status bar are updated; inactive views of the same
                    // brain keep their previous status.
                    if (view != null && view.IsActive && view.StatusBar != null && view.BrainId == args.Brain.Id)
                    {
                        view.StatusBar.SyncStatus = args.Status;
                    }
                }
            }, true);
        }

        /// <summary>
        /// Opens a link to a thought in a session on the UI thread. It reuses the active window
        /// when one exists, otherwise it opens the session in a new window. Nothing happens if no
        /// matching session is found.
        /// </summary>
        private static void OnOpenRequested(object sender, OpenLinkEventArgs args)
        {
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                // Sessions are looked up through the currently selected brain and then matched on
                // both brain and session id; SingleOrDefault throws if more than one matches.
                BrainSession session = _BrainManager.GetSessions(_SelectedBaseID, true, true, false).SingleOrDefault(x => x.BrainId == args.BrainId && x.SessionId == args.SessionId);
                if (session != null)
                {
                    BrainWindow window = BrainWindow.ActiveWindow;
                    if (window != null)
                    {
                        window.Present();
                        Guid? currentBrainId = window.Navigator?.Brain.Session.BrainId;
                        // If the active window already shows this brain, it just switches to the
                        // session; otherwise it loads the session into the window.
                        if (currentBrainId == session.BrainId)
                            window.ShowSession(session);
                        else
                            window.LoadSession(session, (NavigationHistory.Entry)null, session.SessionId, true);
                        BrainWindow.SelectThought(window.Navigator.Brain, args.ThoughtId, true);
                        return;
                    }
                    BrainWindow.OpenSession(session, args.ThoughtId, null);
                }
            }, true);
        }

        /// <summary>
        /// Runs work on the thread pool and shows a modal wait dialog only if it takes longer than
        /// delay milliseconds. Example: with delay 500, work finishing in 200 ms never shows the
        /// dialog. Exceptions from work are logged with title and message and then rethrown to the
        /// caller.
        /// </summary>
        public static async Task RunWithProgressAsync(Action work, int delay, string title, string message)
        {
            WaitDialog dialog = null;
            // The worker closes and disposes the dialog through the UI thread when it finishes,
            // because the dialog may be running modally at that point.
            Task task = Task.Run(() =>
            {
                try
                {
                    work.Invoke();
                }
                catch (Exception ex)
                {
                    _logger.LogError(LogMessage.Format(Unscramble("\u0013%\u0007\u000E\u0002\réèàµøÖØØÖØæ", "\u0087)®öq£\u0006êÂ") + title + Unscramble("ÆÀÔ", "") + message + Unscramble("Ö\n", "§\u0092\u0013«Ek×È") + string.Format("{0}", ex)));
                    // Rethrowing faults the task, so awaiting it below passes the exception on to
                    // the caller.
                    throw;
                }
                Xwt.Application.Invoke(() =>
                {
                    if (dialog != null)
                    {
                        dialog.IsFinished = true;
                        dialog.Close();
                        dialog.Dispose();
                    }
                }, true);
            });
            // WhenAny returns the delay task when the work is still running after delay
            // milliseconds, and only then is the dialog created.
            if (await Task.WhenAny(task, Task.Delay(delay)) != task)
            {
                // dialog is assigned here, and the closure in the worker reads this same variable
                // when it finishes.
                dialog = new WaitDialog();
                dialog.Title = title;
                Label label = new WrappedLabel(message) { Margin = 10, Wrap = WrapMode.Word, WidthRequest = 300, TextAlignment = Alignment.Center };
                dialog.Content = label;
                dialog.RunModal(BrainWindow.ActiveWindow);
            }
            await task;
            if (task.IsFaulted)
            {
                throw task.Exception;
            }
        }

        /// <summary>
        /// Brain removal events are moved onto the application thread and always reopen the
        /// chooser.
        /// </summary>
        public static void OnBrainRemoved(object sender, BrainRemovedEventArgs args)
        {
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                RemoveBrain(args.Brain, true);
            }, true);
        }

        /// <summary>
        /// Shows the crash report window first, then submits the report file.
        /// </summary>
        public static void OnCrashReported(object sender, CrashReportEventArgs args)
        {
            CrashReportWindow.Show(args.ReportPath);
            ErrorReporter.Submit(args.ReportPath);
        }

        /// <summary>
        /// Shows the brain chooser modally for the current account. It is flagged as a startup
        /// chooser only when no account is current and the caller asked for startup mode.
        /// </summary>
        public static void ShowBrainChooser(bool isStartup)
        {
            Account account;
            bool startup;
            // An existing current account means the app is already past its first launch, so the
            // chooser is never in startup mode.
            if (Account.Current != null)
            {
                account = Account.Current;
                startup = false;
            }
            else
            {
                account = _BrainManager.GetCurrentAccount();
                startup = isStartup;
            }
            BrainChooserWindow chooser = new BrainChooserWindow(account);
            // On macOS the chooser gets its own main menu, built without a brain context.
            if (AppInfo.IsMac)
            {
                Menu menu = AppCommands.CreateMainMenu(null);
                chooser.MainMenu = menu;
            }
            chooser.IsStartup = startup;
            chooser.RunModal(BrainWindow.ActiveWindow);
        }

        /// <summary>
        /// Removes a brain. It selects another open brain, closes the removed brain's windows,
        /// opens an empty window unless the chooser is up, removes the brain from the manager,
        /// optionally shows the chooser, and then refreshes the DataManager.
        /// </summary>
        public static void RemoveBrain(BrainInfo brain, bool reopenChooser)
        {
            // Other brains are matched by EntityId, so every entry sharing the removed brain's
            // entity is excluded from the candidates.
            List<BrainInfo> others = _BrainManager.Brains.Where(x => x.EntityId != brain.EntityId && x.IsOpen).ToList();
            _SelectedBaseID = others.Count > 0 ? others.First().Id : BrainInfo.NoBrainId;
            BrainWindow.CloseBrain(brain.Id);
            // showingBrainChooser stops a second chooser from opening and stops an empty window
            // appearing behind an already open chooser.
            if (!showingBrainChooser)
            {
                BrainWindow.Create(null).Show();
            }
            _BrainManager.Remove(brain.EntityId);
            // The flag is set before the modal run and cleared after it, so a removal raised while
            // the chooser is open does not nest another one.
            if (reopenChooser && !showingBrainChooser)
            {
                showingBrainChooser = true;
                // The chooser opens for the removed brain's account, found by AccountId, with the
                // brain's name and a prompt.
                new BrainChooserWindow(_BrainManager.GetAccounts().First(x => x.EntityId == brain.AccountId), brain.Name)
                {
                    Prompt = Localizer.GetText(Unscramble("^HICYZj\u0007=>\t\t@9\u0013äãÿÊú×ØÝÉ§\u00AD", "éÔtæOC."), 0, false)
                }.RunModal(BrainWindow.ActiveWindow);
                showingBrainChooser = false;
            }
            // Refreshed last, after the brain left the manager's list.
            _Container.Get<DataManager>().Refresh();
        }

        /// <summary>
        /// Moves the data folder to newFolder, or switches to existing data there, after validation
        /// and confirmation. It then stores the new path and restarts, or exits if restart is not
        /// possible. Any refusal or cancellation returns without changing settings.
        /// </summary>
        public static async Task MoveDataFolder(string newFolder, bool fromStartup = false)
        {
            bool moveData;
            string oldFolder = GetDataFolder();
            _logger.LogInfo(LogMessage.Format(string.Concat(new string[] { Unscramble("", ""), oldFolder, Unscramble("\u0090\u009E±£éý", "äì\nÛÅRl¸º"), newFolder, Unscramble("@@[R", "") })));
            // Path length limit is 50 characters on Windows and 100 elsewhere. Example: a
            // 60-character path is refused on Windows and accepted on macOS.
            if (newFolder.Length > MaxDataFolderLength)
            {
                _logger.LogWarning(LogMessage.Format(string.Concat(Unscramble("QxNIAA\u001C \"068\u0003M6\tãàþä¾áÅÁß¢¼\u00A0¤¤ÊËÕ", "éÞÛm\u0081\u000Fv£à"), newFolder, Unscramble("ÌÒ\u0090r({yr\u0004G]W'i", "FëmL\u0014Å*\u008E)Ü\u0093ÃS"))));
                _Dialogs.ShowMessage(Localizer.GetText(Unscramble("", ""), 0, false), Localizer.GetText(Unscramble("", "rLÌM÷%×b2yç"), new string[] { MaxDataFolderLength.ToString() }), new string[] { Localizer.GetText(Unscramble("", "g!}\u008AO8Õ\u0004"), 0, false) });
                return;
            }
            // A target inside a cloud-sync folder needs two confirmations: the first dialog can
            // cancel outright, and the warning dialog must return its confirming button text.
            if (_Container.Get<INativeClientUtilities>().IsInCloudSyncFolder(newFolder))
            {
                _logger.LogWarning(LogMessage.Format(string.Concat(Unscramble("&\u000Bùîàò¼×Å\u0091Û×§£³¾Â«\u0082\u0096\u0097h~4_K[UTJ*>*tAO", "þVÃYó&üèªÇ¸@"), newFolder, Unscramble("«³éÄÍÂÅ\u009D°¤ò»\u0085Ç\u008FÕ\u0092a\u007FevRL\u000EYS +%10\u0008C", "T´G<â8!Q(>Î"))));
                if (_Dialogs.Ask(Localizer.GetText(Unscramble("«\u0088\u0087\u0088bmt6\\GCZT6\n860\u0002\t1\u0008àááåÙÍÙ×Ú´¨¼¬", "ì¶\u008E´\u009A\u00AD"), 0, false), Localizer.GetText(Unscramble("", "÷¨\u0092 Öw¨"), 0, false), new string[] { Localizer.GetText(Unscramble("3\r\u000BòâúµáÈÞÔÛ©", ""), 0, false), Localizer.GetText(Unscramble("", "\u0011Ð[\u008F¬ªbF½\t¿ûî["), 0, false) }) == Localizer.GetText(Unscramble("pL43!;r \u000B\u001F\u001B\u001Aê", ""), 0, false))
                    return;
                CloudFolderWarningDialog warning = new CloudFolderWarningDialog();
                if (warning.RunModal(BrainWindow.ActiveWindow) != Localizer.GetText(Unscramble("\u000C (\u0017\u0005\u001FV0ðèæéËÍÕ", "ü:AÕs\u0014"), 0, false))
                    return;
                _logger.LogWarning(LogMessage.Format(string.Concat(Unscramble("\u009D¯\u0085\u0095\u009C\u009A\u0098a+`|CHCXY-.0,6\t\u0003T\u0015íý°ãñ\u0085ÜÁÕ¢\u00ADª²ý\u0085\u0085\u0096Ùh{/eiEYF\u00194(n /\u0006JV", "\u0097\nZÖÀ"), newFolder, Unscramble("¶¸ûÃÞÄÒ¶¬ð¾ªÅ\u008E\u0096\u0093ln0v>KIGM.:$v1\u000B\u0008\u0013\réèà»", ""))));
            }
            // An empty folder receives the current data; a non-empty one must already contain
            // brain data to be switched to.
            if (AppUtils.IsFolderEmpty(newFolder))
            {
                moveData = true;
            }
            else
            {
                List<BrainFolder> foundBrains = null;
                List<AccountFile> foundAccounts = null;
                // Existing data counts only if both brains and account files were found;
                // FindBrainData fills the two lists through ref.
                if (_BrainManager.FindBrainData(newFolder, ref foundBrains, ref foundAccounts) && foundBrains.Count > 0 && foundAccounts.Count > 0)
                {
                    // Switching to existing data is allowed only from startup or when no local
                    // brains are registered, so local brains are not abandoned.
                    if (!fromStartup && _BrainManager.LocalBrains.Count > 0)
                    {
                        _logger.LogWarning(LogMessage.Format(Unscramble("\u0097º\u008C\u0087\u009F\u0083ÞeeuuEL\u0010uL$%=)A,\u0006\u0004\u0018çÿýëÙ\u0089\u008EáÔ¦¸´ø¾\u0094\u0088Ô¹qkxvl\u0006O[O*i99~\u0011\u0004\u0016Zîäë¶ûËÇÖÜ²ç¯»¸Ã\u009E\u0099\u009D ikb<EE]\\Z4ct\u000C\u0007I\u0013\u0016\u0010ëãçºÌÍÝÑØä¿º¼\u0093\u0082Î\u0081\u008Bk+vpRBMAS1#4+q", "\u000C\\J\"")));
                        _Dialogs.ShowMessage(Localizer.GetText(Unscramble("", "UHÔ'Åè\u0080û¤"), 0, false), Localizer.GetText(Unscramble("InajA@K\u001B\u007F\"$?7+/\0\u0004\u0014ðýÇþêÍàÜÙ\u00A0¤\u008D¤¼\u008D\u0085\u0081", "\u008Aäj*="), 0, false), new string[] { Localizer.GetText(Unscramble("_Q_FV.i\u0001\u001E", "ÕL!Ùw\u0084®UÐWö\r"), 0, false) });
                        return;
                    }
                    _logger.LogInfo(LogMessage.Format(Unscramble("ÿÚÜà¨¼¼»\u008A\u0084\u0090\u0094 E|tuMY\u0011^P*)1)B\0\u0003W\u001Bèüçã\u008F\u0088ûÞØä¥·®À\u0094\u008B\u0099\u0099g\u007Fw}\0e\\TU-9q>0\n\t\u0011\t¢àã·öÄß\u0093É®¥ªö\u009F\u0096\u008A\u009B\u0097!aaprVJ_M)( u(\u000B\u000B\u0005X\u0008ïáø»ÀÌ\u0090ÂÍ\u00A0¨ý", "\u00922çþõ\u0080ñ\t¶uÓ")));
                    // moveData false means the app switches to the data already in newFolder
                    // instead of copying its own.
                    moveData = false;
                }
                else
                {
                    _logger.LogWarning(LogMessage.Format(string.Concat(Unscramble("", ""), newFolder, Unscramble("", "{\u00ADê\u009B\txÅ0°\u0085d"))));
                    // A non-empty folder without brain data is refused; the message differs
                    // depending on whether local brains exist.
                    if (_BrainManager.LocalBrains.Count > 0)
                    {
                        _Dialogs.ShowMessage(Localizer.GetText(Unscramble("øÙ°¹°¿ºÈ®\u0095\u0095mee[wGCS^\0;1>0\u0016(\u001A\u0008äëûùïÝ", "k»¿Î"), 0, false), Localizer.GetText(Unscramble("t%4=4;\u0006D<\u0017\tïãóÞÚÀÃÃ×««\u0091¨\u0080\u0081\u0081\u0085¯`}fsSM\\sP4?+\u001D\t\u0015\u000B\u0016\u0008ìøè", "~Irþy\u0016[e$h"), 0, false), new string[] { Localizer.GetText(Unscramble("ÜÐØÇÕ¯æ\u0080\u009D", "\u0018@\u0082Ã*4¬ºiÏaf"), 0, false) });
                        return;
                    }
                    _Dialogs.ShowMessage(Localizer.GetText(Unscramble("", "Úº\u009Fr\ngÑ"), 0, false), Localizer.GetText(Unscramble("íÂÝÆÝ¤¯ÿ\u009D§\u008F\u009E\u0080\u0092mmWqsC}F^4,>#7\u000B\u000B0\u0012àæèó", "!\u0003H4\r¿Wê"), 0, false), new string[] { Localizer.GetText(Unscramble("", "×Î·ý\u008BÜv/5U´"), 0, false) });
                    return;
                }
            }

            string title = Localizer.GetText(Unscramble("", "Iæ\u009BË·hh\u0097"), 0, false);
            string details = Localizer.GetText(Unscramble("èÚÛ\u00AD§¨ø\u009E\u008C\u008A\u009C\u009EdJ}wtJXvP2\"-!3\u0011\u0013_?\u001AèèæúÎàÞÑÑ", ":bÐ?ÒÏ¤$9\u0003\u0092\u008Bº"), new string[] { GetDataFolder(), newFolder });
            string moveText = Localizer.GetText(Unscramble("{/,84\u0005G3\u001F\u001FëëöØÓÉÆØÎ\u0080¢\u00A0¼\u0083\u0093\u0081\u0087\u0085*F}oIII|R%%", ""), 0, false);
            string switchText = Localizer.GetText(Unscramble("", "x\"Ý`¶"), 0, false);
            string message;
            string confirm;
            if (moveData)
            {
                message = string.Concat(moveText, Unscramble("=4", ""), details);
                confirm = Localizer.GetText(Unscramble("z,-?5\u0006F,\u001E\u001Cêì÷ÛÒÆÇÛÏ\u0087££½¼\u0092\u0082\u0086\u0082-G~nz", "3Ä¥\u00A0?@»s"), 0, false);
            }
            else
            {
                message = string.Concat(switchText, Unscramble("=4", "Ì¡xP4úÖ\u001DðÇ"), details);
                confirm = Localizer.GetText(Unscramble("", ""), 0, false);
            }
            // Anything but the confirm button, including the cancel button, aborts the operation
            // before files are touched.
            if (_Dialogs.Ask(title, message, new string[] { confirm, Localizer.GetText(Unscramble("\u0001?%,0\u0008C7\u001Aìêõû", ""), 0, false) }) != confirm)
                return;

            // Top-level entries of the old folder, excluding names with a certain prefix and the
            // lock file. The query is lazy and is evaluated when hasOtherFiles is computed below.
            IEnumerable<string> entries = Directory.EnumerateFileSystemEntries(oldFolder, Unscramble("~", "öWj\u009Bc\u008F3¦Ê"), SearchOption.TopDirectoryOnly).Where(entry =>
                !Path.GetFileName(entry).StartsWith(Unscramble("q", "è¡\u0083Q\rtm}?"), StringComparison.Ordinal) & !Path.GetFileName(entry).Equals(DirectoryHelper.LockFileName, StringComparison.Ordinal));
            List<string> brainFolders = new List<string>();
            // The brain list is copied so the loop does not depend on the manager's collection
            // staying unchanged.
            foreach (BrainInfo brain in new List<BrainInfo>(_BrainManager.Brains))
            {
                brainFolders.Add(Path.Combine(oldFolder, brain.FolderName));
            }
            // True when the old folder holds anything besides the registered brain folders. In
            // that case only the brain folders are moved, or left behind when switching, instead
            // of the whole folder.
            bool hasOtherFiles = entries.Except(brainFolders).Any();

            if (moveData)
            {
                // The target was checked as empty, and deleting it lets DirectoryHelper.Move
                // create it as the destination of a whole-folder move.
                Directory.Delete(newFolder);
                BrainWindow.CloseAll(true);
                DataMoveWindow progress = new DataMoveWindow(Localizer.GetText(Unscramble("\u008D¹¶²\u008A\u008BÝ·m\u007Fyyyg^RS/\u000E&:8\u0017E?\u001Cóôïòù", "93Ì\u0090\"Y"), 0, false));
                progress.Display(null);
                // The one-second delay is awaited together with the move, so the progress window
                // stays up at least that long.
                Task delay = Task.Delay(1000);
                Task<bool> move = Task.Run(() =>
                {
                    // The storage lock is held for the whole move so storage access waits until
                    // the files are in place.
                    using (_Container.Get<BrainStorage>().Lock((Tuple<Guid, Guid>)null))
                    {
                        // Per-brain mode stops at the first failed move; folders already moved
                        // stay in newFolder until the restore loop below.
                        if (hasOtherFiles && _BrainManager.Brains.Count > 0)
                        {
                            foreach (BrainInfo brain in new List<BrainInfo>(_BrainManager.Brains))
                            {
                                if (!DirectoryHelper.Move(Path.Combine(oldFolder, brain.FolderName), Path.Combine(newFolder, brain.FolderName), true, false, false))
                                    return false;
                            }
                            return true;
                        }
                        // Without other files, the entire old folder is moved in one operation.
                        return DirectoryHelper.Move(oldFolder, newFolder, true, false, false);
                    }
                });
                TaskHelpers.EnableExceptionLogging(move);
                // WhenAll waits for both tasks; move.Result is then available without blocking.
                await Task.WhenAll(move, delay);
                if (!move.Result)
                {
                    // Only per-brain mode tries to move entries back. Every top-level entry of
                    // newFolder returns to the old folder, and any failed move leaves restored
                    // false, which selects the message.
                    if (hasOtherFiles)
                    {
                        bool restored = true;
                        using (_Container.Get<BrainStorage>().Lock((Tuple<Guid, Guid>)null))
                        {
                            foreach (string entry in Directory.EnumerateFileSystemEntries(newFolder, Unscramble("(", "¡ Ä{J\u0087sêðg"), SearchOption.TopDirectoryOnly))
                            {
                                bool moved = DirectoryHelper.Move(entry, Path.Combine(oldFolder, Path.GetFileName(entry)), true, false, false);
                                restored &= moved;
                            }
                        }
                        if (!restored)
                        {
                            _Dialogs.ShowMessage(Localizer.GetText(Unscramble("TET]T[&d\u001291\u0008\u0002\08êèþðûçÞÒÓ¯»\u008B¿¯\u0081\u0088\u0086\u0096sq", "ÀÜV%ö\u0091\u0085?,K"), 0, false), string.Concat(Localizer.GetText(Unscramble("îÏÂËÞ¡¨ú\u008B\u008E\u008C\u0091\u0084\u009BKbb~oH^B_) *", "ÍZw\u0004¾ogU¶Õ"), 0, false), Environment.NewLine, Environment.NewLine, Localizer.GetText(Unscramble("KhghCNU\u0019x, 6\u0017\u000E\u001E\n3\u000FöäàÚÏÊÃÚÒ\u0080«¤«º\u0095", ""), 0, false)), new string[] { Localizer.GetText(Unscramble("", "Î'²?ö©Íù\u0004*\u009Dð\u009A"), 0, false) });
                        }
                        else
                        {
                            _Dialogs.ShowMessage(Localizer.GetText(Unscramble("¢\u0093\u008Evmt\u007F\u000FkNXS+?\u00111\u0001\t\t\u0010>ñëøöìâÄÆÞ¡½¿¥§", ""), 0, false), string.Concat(Localizer.GetText(Unscramble("ÏìãäÿÂÉ\u009Dé®¥ª¢µ\u008D\u0085\u0095©smyssPB\\^\r(80", "À\u0093ÂkÓ\u009B\u001B"), 0, false), Environment.NewLine, Environment.NewLine, Localizer.GetText(Unscramble("ô¥´½´»\u0086Ä·\u0091lbCzjFoCJP4\u000E;6\u000F\u0006\u001E4\u001Fðÿöé", "}Û/1\u0001"), 0, false)), new string[] { Localizer.GetText(Unscramble("UkQX\\To\u0007\u0004", ":8\u001F\u00859ZSC"), 0, false) });
                        }
                    }
                    else
                    {
                        _Dialogs.ShowMessage(Localizer.GetText(Unscramble("!\u0016\tòéèó³çÊÜ×¯³\u008D½½\u008D\u008D\u0094ºrfg{ogCC]\\2\"&\"", ""), 0, false), string.Concat(Localizer.GetText(Unscramble("", ""), 0, false), Environment.NewLine, Environment.NewLine, Localizer.GetText(Unscramble("üÝÌµ¬³¾Ì¯\u0099\u009B\u009BKbb~g[BXL\u0006#>7\u000E\u0006,\u0017\u0008÷îá", ""), 0, false)), new string[] { Localizer.GetText(Unscramble("dX@O-'~\u0018\u0015", "\u0016Ð\u0018'¸é"), 0, false) });
                    }
                    _logger.LogWarning(LogMessage.Format(Unscramble("\u000C'9?3\u0003K0\u000Báîàæ¼ÇÃÃÝÜ²¢¦¢Â\u008F\u0091\u009E\u0092ci:", "!\u0012é$fÆ")));
                    // After a failed move the old folder path stays in settings; the user gets an
                    // empty window and the storage preferences page.
                    progress.Close();
                    BrainWindow.Create(null).Show();
                    Commands.PreferencesCommand.Open(PreferencesPage.Storage);
                    return;
                }
                progress.Close();
            }
            else
            {
                // When switching, every brain is released instead of moved.
                foreach (BrainInfo brain in new List<BrainInfo>(_BrainManager.Brains))
                {
                    _BrainManager.Release(brain);
                }
                // The old folder is deleted only when it held nothing besides brain folders.
                if (!hasOtherFiles)
                {
                    DirectoryHelper.DeleteDirectory(oldFolder, true);
                }
            }

            // The new path is saved only after a successful move or a switch, so the restart opens
            // newFolder.
            _Settings.DataFolder = newFolder;
            _logger.LogInfo(LogMessage.Format(Unscramble("", "aæÅD©î\"·\u001F.0°\u0094")));
            // Switching to foreign data resets the last sync revision to 0, so sync does not
            // continue from the old data's revision.
            if (!moveData)
            {
                _logger.LogInfo(LogMessage.Format(Unscramble("", "z`#×\u0015D")));
                _Settings.LastSyncRevision = 0;
            }
            // If an in-place restart fails, the app exits fully with session reset and brains and
            // settings saved.
            if (!_NativeUtilities.TryRestart(true))
            {
                Exit(true, true, true, true, false);
            }
        }

        /// <summary>
        /// Static initializers run in textual order; methods use _logger only after type
        /// initialization has completed.
        /// </summary>
        private static readonly ILogger _logger = LogManager.GetLogger(Unscramble("", ""));
        /// <summary>
        /// Data folder path length limit used by MoveDataFolder: 50 characters on Windows, 100 on
        /// other platforms.
        /// </summary>
        private static readonly int MaxDataFolderLength = AppInfo.IsWindows ? 50 : 100;
        /// <summary>
        /// Data format version written to settings as RequiredVersion on every start that passes
        /// the gate, so older builds refuse this data folder afterwards.
        /// </summary>
        private static Version DataFormatVersion = new Version(10, 0, 56, 0);
        public static readonly string ProductName = Unscramble("", "\u009Cô1Ö´ì£e´");
        /// <summary>
        /// Source for _ServicesExpiration, _DaysLeft and Expired; DateTime.MaxValue is the value
        /// those members treat as no expiry.
        /// </summary>
        private static readonly DateTime servicesExpiration = DateTime.MaxValue;
        public static readonly string ThoughtDataTypeId = Unscramble("WbtZmGDZ\u0015\u0016!?\"9\r\u00181\u000Fïìãó", "üAª\u001AÈü");
        public static readonly string LinkDataTypeId = Unscramble("", "Já=ß+\u0094ó\u0080(8");
        /// <summary>
        /// Depends on ThoughtDataTypeId being declared above it; moving it higher would initialize
        /// it from a null id.
        /// </summary>
        public static readonly TransferDataType ThoughtDataType = TransferDataType.FromId(ThoughtDataTypeId);
        public static readonly TransferDataType LinkDataType = TransferDataType.FromId(LinkDataTypeId);
        /// <summary>
        /// Appended to a bundled file's name to form the marker file that InstallBundledFile
        /// compares by write time.
        /// </summary>
        private static readonly string InstalledMarkerSuffix = Unscramble("", "=kCp\u0097!ßÉíÙ\u0010\u0006V");
        /// <summary>
        /// Guards RemoveBrain against opening a second chooser, or an extra empty window, while one
        /// chooser is already modal.
        /// </summary>
        private static bool showingBrainChooser = false;

        /// <summary>
        /// UI toolkit choices; the mode constant above is fixed to Xwt.
        /// </summary>
        public enum AppMode : int
        {
            Xwt = 0,
            Wpf = 1,
            Cocoa = 2,
            Gtk = 3,
        }
    }
}
