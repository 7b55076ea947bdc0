/*
 * Runs the desktop application's startup and licensing steps. Launch cancels pending work, runs
 * CheckIntegrity, calls Startup.Prepare and Setup, writes a banner and then calls
 * Xwt.Application.Exit. Setup copies the signed-in account's license fields into AppState, may
 * install CrashReporter, initializes MainWindow, may check for updates and ends in StartBrain. The
 * static alreadyInitialized flag lets a repeat Setup skip straight to StartBrain while
 * UpdateManager.IsRunning. GetLicenseInfo reads the license from the account's store and returns
 * null on any failure, and GetAccountType turns that null into AccountKind.None.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace WelreLio.Desktop;

public partial class Program : WelreLio.Core.IAllowProProvider
{
    /// <summary>
    /// Unpacks archivePath into targetDirectory unless a marker file there shows the last
    /// extraction is still current. The marker's name is the archive's file name followed by the
    /// _____xxxx_xx__x___xxx_x_ suffix.
    /// </summary>
    static void ExtractArchiveIfNeeded(string targetDirectory, string archivePath)
    {
        // The directory is created first, even when archivePath is null and nothing is extracted.
        System.IO.Directory.CreateDirectory(targetDirectory);

        if (archivePath == null)
        {
            __x_x___xxx__x_xxx___.Error(WelreLio.Sys.Logging.LogText.Format(Unscramble("]ZI1)4\u001A*\u0008\t\u0018\u001EÒèäÿ¾Ìß\u0093Ô´¤£ö»\u008B\u0099Ò", "\u00906§¿`¾[ã9") + targetDirectory, Array.Empty<object>()), 424);
            return;
        }

        // For archivePath "/x/data.zip" the marker is targetDirectory/data.zip with the suffix
        // field appended.
        var markerPath = System.IO.Path.Combine(targetDirectory, System.IO.Path.GetFileName(archivePath) + _____xxxx_xx__x___xxx_x_);

        if (System.IO.File.Exists(markerPath))
        {
            var markerWritten = System.IO.File.GetLastWriteTime(markerPath);
            var cutoff = new DateTime(2024, 5, 25);

            // The marker counts only if it is newer than both the archive and the fixed cutoff. A
            // replaced archive or an older marker forces a new extraction.
            if (markerWritten > System.IO.File.GetLastWriteTime(archivePath) && markerWritten > cutoff)
                return;

            // A stale marker is deleted before extracting, so a failed extraction leaves no marker
            // and is tried again on the next call.
            System.IO.File.Delete(markerPath);
        }

        if (System.IO.File.Exists(archivePath))
        {
            try
            {
                WelreLio.Sys.ZipArchiveHelper.ExtractToDirectory(archivePath, targetDirectory, true);
                // The marker is created only after ExtractToDirectory returns without throwing.
                // The stream from Create is disposed at once, so the file is left empty and not
                // held open.
                System.IO.File.Create(markerPath).Dispose();
                __x_x___xxx__x_xxx___.Info(WelreLio.Sys.Logging.LogText.Format(Unscramble("", "") + archivePath + Unscramble("%x|:", "ù\u009A|óï\u0007jR\u000C") + targetDirectory, Array.Empty<object>()), 445);
            }
            catch (Exception ex)
            {
                // Failures are reported with the archive, target and exception message as format
                // arguments, and the method then returns normally.
                __x_x___xxx__x_xxx___.Error(WelreLio.Sys.Logging.LogText.Format(Unscramble("èÞ\u0097û½¯¶ª\u0095\u0081\u0080\u0098ÝjopoSZJR\u001D3#;5\u0005G\u001C\u0010\u000F÷åãññÁ\u008DÀÓ§é«ç£Å\u0098\u009CÚy8m->^\u001EN", "¼éC¿\u0085\u0018²Bq"), new object[] { archivePath, targetDirectory, ex.Message }), 448);
            }
        }
        else
        {
            __x_x___xxx__x_xxx___.Warning(WelreLio.Sys.Logging.LogText.Format(Unscramble("õË«¨¿¿Á\u008E\u0086\u009A\u0098%h|\u007FR\u0008AYId.*0\u0013\u0013@U9ûúôûëÃÉ\u0094Ú¶é«ç£", "Kod\u0098Ï"), new object[] { archivePath }), 452);
        }
    }

    static void OnMessageRequested(object sender, WelreLio.Core.MessageRequestEventArgs request)
    {
        // All dialog work runs through Xwt.Application.Invoke. A request whose Title equals the
        // localized text goes to ShowNotice instead of a modal dialog.
        Xwt.Application.Invoke(() =>
        {
            if (request.Title == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false))
            {
                ShowNotice(request.Text, false);
                return;
            }

            using (var dialog = new MessageDialog())
            {
                ((Xwt.WindowFrame)dialog).Title = request.Title;
                dialog.Content = new TextLabel(request.Text) { Margin = 10, Wrap = Xwt.WrapMode.Word, WidthRequest = 500 };
                // Buttons must hold at least one entry. The first one goes to SetButtons alone and
                // the rest follow it, and Result takes what dialog.Run returns with
                // MainWindow.Instance as the parent.
                var firstButton = request.Buttons[0];
                dialog.SetButtons(firstButton, request.Buttons.Skip(1).ToArray());
                request.Result = dialog.Run(MainWindow.Instance);
            }
        }, false);
    }

    public static void Setup(bool setupDiagnostics, bool isNewInstall, bool restoreSession, bool loadLicense, bool checkForUpdates)
    {
        // A second call while UpdateManager.IsRunning skips license loading, diagnostics and
        // window setup, and only starts the brain service again.
        if (alreadyInitialized && UpdateManager.IsRunning)
        {
            StartBrain(isNewInstall, restoreSession);
            return;
        }

        alreadyInitialized = true;

        if (loadLicense && AccountManager.Accounts != null)
        {
            // CurrentAccountId is set from _xx__x__x_xxx____xx___x even when no signed-in account
            // with that Id is found.
            AppState.CurrentAccountId = _xx__x__x_xxx____xx___x;
            var activeAccount = AccountManager.Accounts
                .FirstOrDefault
                (
                    account =>
                        account.Id == _xx__x__x_xxx____xx___x &&
                        account.IsSignedIn
                );

            if (activeAccount != null)
            {
                var license = GetLicenseInfo(activeAccount);

                // The license fields are copied only when the store read succeeds. Otherwise
                // AppState keeps whatever values it held before.
                if (license != null)
                {
                    AppState.LicenseVersion = license.LVer;
                    AppState.LicenseValidUntil = license.LVUntil;
                    AppState.LicenseLastCheck = license.LHCheck;
                    AppState.ServicesExpiration = license.ServicesExpiration;
                    AppState.AccountType = license.AccountType;
                    AppState.LicenseMessage = license.Message;
                }
            }
        }

        if (setupDiagnostics)
            CrashReporter.Install();

        MainWindow.Initialize(true);

        // Updates are checked only for a new install, and only when checkForUpdates is set and
        // ____x___x___xx___x__ is true.
        if (isNewInstall && checkForUpdates && ____x___x___xx___x__ == true)
            UpdateManager.CheckForUpdates();

        StartBrain(isNewInstall, restoreSession);
    }

    /// <summary>
    /// Starts the BrainService before it clears IsClosing and records IsNewInstall. Session restore
    /// runs last, after the service has started.
    /// </summary>
    public static void StartBrain(bool isNewInstall, bool restoreSession)
    {
        ServiceLocator.Get<WelreLio.Client.BrainService>().Start();
        AppState.IsClosing = false;
        AppState.IsNewInstall = isNewInstall;

        if (restoreSession)
            AccountManager.RestoreSession();
    }

    public static bool CheckIntegrity()
    {
        // An untagged build passes at once. For a tagged build, the tag is formatted into a
        // localized template and passed to IntegrityCheck.Resolve with two candidates, and the
        // check passes only if Resolve returns the first candidate.
        if (BuildInfo.IsTagged())
        {
            var expected = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\ta?Öñ¡"), 0, false);
            var tag = BuildInfo.GetTag();

            if (IntegrityCheck.Resolve(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\t\u00A0=|kZ¡\u008C\tjsG\u0099\u009Eh6:"), 0, false), string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "ÙÀ3þ \u009D\u009B¹½m"), 0, false), tag), new string[] { expected, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u0007>¦ÒÎï"), 0, false) }) != expected)
                return false;
        }

        return true;
    }

    public static bool Launch(bool setupDiagnostics, bool isNewInstall, bool restoreSession, bool loadLicense = true, bool checkForUpdates = false)
    {
        // Each of these two steps runs only if its field is set. If CheckIntegrity then fails,
        // Launch returns false before Startup.Prepare or Setup runs.
        _x_xx__x_xxx___x_x_xxxx_?.Cancel();
        updateChecker?.Stop();

        if (!CheckIntegrity())
            return false;

        Startup.Prepare();
        Setup(setupDiagnostics, isNewInstall, restoreSession, loadLicense, checkForUpdates);

        // startupLock is released only after Setup has finished.
        startupLock?.Dispose();

        // A new install gets an empty suffix, so its banner carries no extra text.
        var suffix = isNewInstall ? "" : Unscramble("\u0084ÍÓÚ¥£î´²Ã\u008F\u0083\u008Aou\"5tBN\u0011LPf/1{\u0001\u0005\u001F\u0004\u001Bá¬òôÅ", "ÖÓ¦SÜ/LûN*\u001Foñ");

        var banner = string.Concat(Unscramble("y\\^\0;1>0ED\u0005", "®Þ.qYMÒ\u0084Ð"), $"{System.Reflection.Assembly.GetEntryAssembly().GetName().Version}", Unscramble("\u0015", "û¦õ£\u0010C"), suffix, Unscramble("(xwn\u0004XGZ#\"=&:\u0016\u0006\u001D\u0001_åáûèÇÍ\u009E", "§\u00AD\u0007«®ß7ý/ÆLR/i\u008De"));

        var underline = new System.Text.StringBuilder();

        // One piece is appended per banner character, so the underline follows the banner's
        // length: a 30-character banner gives 30 repetitions.
        for (var index = 0; index < banner.Length; index++)
            underline.Append(Unscramble("\u0008", "2a]:ïÓZ\u001CÍ¼fÕg"));

        __x_x___xxx__x_xxx___.Info(WelreLio.Sys.Logging.LogText.Format(Unscramble("-", "") + banner + Unscramble("¸", "j\u00AD\u007F\u001BÍN\u0089³uó") + underline + Unscramble("²µÌ", "w¸ÇÀ³\u008Aò\u00812è7"), Array.Empty<object>()), 563);

        // Exit is called after the banner is written, so a true result means setup ran and the Xwt
        // application was told to exit.
        Xwt.Application.Exit();

        return true;
    }

    public static bool IsReady { get; private set; }

    /// <summary>
    /// Returns AccountKind.None for a null account or when no license can be read.
    /// </summary>
    public static WelreLio.Core.Licensing.AccountKind GetAccountType(WelreLio.Client.Accounts.Account account)
    {
        if (account is not null)
        {
            var license = GetLicenseInfo(account);

            if (license != null)
                return license.AccountType;
        }

        return WelreLio.Core.Licensing.AccountKind.None;
    }

    /// <summary>
    /// Returns null for a null account, for a failed store result or on any exception. An exception
    /// is reported with the account Id and the full exception text.
    /// </summary>
    static WelreLio.Core.Licensing.Responses.LicenseInfo GetLicenseInfo(WelreLio.Client.Accounts.Account account)
    {
        if (account == null)
            return null;

        try
        {
            var result = AccountManager.GetStore(account.Id)
                .Get(StoreKeys.License);

            // Item is read only after Succeeded() on the result, and the cast selects the IResult
            // interface's Succeeded.
            if (((WelreLio.Core.Results.IResult<WelreLio.Core.Results.Result<WelreLio.Core.Licensing.Responses.LicenseInfo>>)result).Succeeded())
                return result.Item;
        }
        catch (Exception ex)
        {
            __x_x___xxx__x_xxx___.Error(WelreLio.Sys.Logging.LogText.Format(string.Concat(Unscramble("Uo}@\\GS.&o5<\u0011\u000C\u001A\r\u00A0ðæüðÆ\u008AÅÊÆ¯£³û\u0096\u0086Ð\u0082\u008Ebl`~\u0002HSTQ0\"'z\u0008\u0006\t\u0019]âäà¹ÕÔËÇ\u009C\u008A\u008Eñ", "\u0006â=éõ"), $"{account.Id}", Unscramble("\u008E\u009B", ""), $"{ex}"), Array.Empty<object>()), 601);
        }

        return null;
    }

    /// <summary>
    /// The store is read whatever apply is, but LicenseHandler.Apply runs only when apply is true
    /// and the read succeeded. Exceptions are reported with the account Id and are not rethrown.
    /// </summary>
    public static void ApplyLicense(WelreLio.Client.Accounts.Account account, bool notify = false, bool apply = false)
    {
        try
        {
            var result = AccountManager.GetStore(account.Id)
                .Get(StoreKeys.License);

            if (apply == true)
                if (((WelreLio.Core.Results.IResult<WelreLio.Core.Results.Result<WelreLio.Core.Licensing.Responses.LicenseInfo>>)result).Succeeded())
                    LicenseHandler.Apply(result.Item, account.UserName, notify);
        }
        catch (Exception ex)
        {
            __x_x___xxx__x_xxx___.Error(WelreLio.Sys.Logging.LogText.Format(string.Concat(Unscramble("", ""), $"{account.Id}", Unscramble("µ¶", ""), $"{ex}"), Array.Empty<object>()), 622);
        }
    }
}
