/*
 * Checks for a newer or different desktop client build, tells the user through an update dialog,
 * and can download and start an installer. Start and CheckForUpdatesNow each queue
 * CheckForUpdatesAsync on a background task. That method first asks the update feed, or the
 * current server, for a client entry; if none differs from the running executable, it asks the
 * connector again for a server-side client update. The method reuses one UpdateStatus object and
 * reports it to the user interface at each phase. A saved pending version short-circuits the whole
 * check.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Updates;
using WelreLio.Updates.Results;
using WelreLio.ServerLogic;
using WelreLio.ServerLogic.Connectors;
using WelreLio.ServerLogic.Servers;

namespace WelreLio.Desktop.Updater
{
/// <summary>
/// Checks for, downloads and installs new versions of the desktop client
/// </summary>
public class DesktopUpdater
{
/// <summary>
/// Used when the channel name stored in settings does not parse as an UpdateFeed.Channel value,
/// including when it is null or empty.
/// </summary>
public const UpdateFeed.Channel DefaultChannel = UpdateFeed.Channel.Release;
readonly IPlatformUpdateLogic _platformUpdateLogic;
readonly UpdateUserInterface _userInterface;
readonly UpdateSettings _settings;
readonly ServerConnectorRegistry _connectorRegistry;
readonly IServerLogicConnectorFactory _connectorFactory;
/// <summary>
/// Counts checks that reached the feed query; a pending-version prompt returns before the increment
/// and is not counted. Once it is above zero, Start does nothing, so a manual check run before
/// Start also suppresses the automatic one.
/// </summary>
int _checkCount;
/// <summary>
/// Gets or sets a value indicating whether updates are disabled
/// </summary>
/// <value><c>true</c> if updates disabled; otherwise, <c>false</c>.</value>
public static bool UpdatesDisabled { get; set; }
/// <summary>
/// Initializes a new instance of the <see cref="DesktopUpdater"/> class
/// </summary>
public DesktopUpdater(IPlatformUpdateLogic platformUpdateLogic, UpdateUserInterface userInterface, UpdateSettings settings, ServerConnectorRegistry connectorRegistry, IServerLogicConnectorFactory connectorFactory)
{
_platformUpdateLogic = platformUpdateLogic;
_userInterface = userInterface;
_settings = settings;
_connectorRegistry = connectorRegistry;
_connectorFactory = connectorFactory;
}
#region instance members
/// <summary>
/// Starts the automatic update check
/// </summary>
public void Start ()
{
// Logs and returns when updates are disabled or any check has already been counted.
if (UpdatesDisabled || _checkCount > 0) {
Log.Info (LogMessage.Format (Decode ("", "¤àõ×ZrSÓ\u0081$r")));
return;
}
// The automatic check runs only if updates are not managed externally and the startup-check
// preference is on; otherwise nothing is logged or scheduled.
if (!AppState.UpdatesManagedExternally && AppState.Preferences.CheckForUpdatesOnStartup) {
// The delegate does not await CheckForUpdatesAsync, so the outer task finishes at the first await.
// The inner task is therefore registered for exception logging on its own, or later failures would
// go unlogged.
TaskLogging.EnableExceptionLogging (Task.Run(
             delegate {
             TaskLogging.EnableExceptionLogging (CheckForUpdatesAsync(false));
             }));
}
}
/// <summary>
/// Checks for updates at the user's request
/// </summary>
public void CheckForUpdatesNow()
{
TaskLogging.EnableExceptionLogging (Task.Run(
             delegate {
             TaskLogging.EnableExceptionLogging (CheckForUpdatesAsync(true));
             }));
}
#endregion
/// <summary>
/// Sums the first four characters of key into one char, wrapping modulo 65536. It then XORs each
/// character at index u with (sum + 7u) % 255, because % binds tighter than ^. For example, a sum
/// of 300 gives masks 45 at u = 0 and 52 at u = 1. The key must have at least four characters.
/// </summary>
static string Decode (string value, string key)
{
var i = (char)(key [0] + key [1] + key [2] + key [3]);
var res = value.ToCharArray ();
for (int u = 0; u < res.Length; ++u) {
res [u] = (char)(res [u] ^ (i + u * 7) % 255);
}
return new string (res);
}
async Task CheckForUpdatesAsync (bool userInitiated)
{
// UpdatesDisabled is static and settable, so it is read again when the background task actually
// runs.
if (UpdatesDisabled) {
Log.Info (LogMessage.Format (Decode ("\t  :.\n\u0004\u0016X", "ëg×\u0015]c") + (userInitiated ? Decode("694*", "") : Decode("#.-\u0011\t\u001E", "#||4\u009DÂR3\u001DÔ Ê")) + Decode ("Í\u009D\u0095j~xykCI\u0014I\u0027\u0038%2\u002D\u0011L\u0015\u0015ó¨úæùÅß×\u0097", "")));
return;
}
UpdateFeed.Channel channel;
Result<UpdateFeed.ClientUpdates.Entry> result;
ServerLogicConnector connector;
Version latestServerVersion;
// While a pending version is stored, an automatic check returns at once without contacting any
// server. A user-initiated check only offers to install that stored version.
if (AppState.Preferences.PendingVersion != null) {
if (userInitiated) {
latestServerVersion = AppState.Preferences.PendingVersion;
if (_userInterface.AskQuestion (Localizer.GetText(Decode ("ÖðÁËÁÒ\u0092\u0096ºµ¹«\u0083Ã¦\u009Ebnh", "§þ©B\u0019»÷\u001E"), 0, false), Localizer.GetText(Decode ("Ó÷ÄÀÜÝï\u009D¿²¼\u0090\u008EÜ«diko", ""), 1, false), new string[] {
Localizer.GetText(Decode ("", ""), 0, false),
Localizer.GetText(Decode ("a_ELP(c\u001A4", ""), 0, false)})==Localizer.GetText(Decode("ÏáïÖÆÞ\u0099ç\u00A0¿", "Í+\u0002\u0092ÁÝ:Ò\\$"), 0, false)) {
// Clears the pending version and records the installing version before handing off to the platform
// installer.
AppState.Preferences.PendingVersion = null;
AppState.Preferences.InstallingVersion = latestServerVersion;
_platformUpdateLogic.InstallUpdate (latestServerVersion, true);
}
}
return;
}
++_checkCount;
// This single status object is mutated and reported again at each later step, so its message and
// phase always reflect the last step reached.
UpdateStatus connectionStatus = UpdateStatus.Create(Localizer.GetText(Decode ("\u0007\u0023\u0030\u0034\u0030\u0001C\u0021\u000B\u00E6\u00E8\u00E4\u00F2\u00B0\u00E6\u00C4\u00D6\u00D9\u00AA\u00A1\u00A1\u00B1", "©\u0087Z·PJM\u0006V"), 0, false), UpdateStatus.Phase.InProgress, UpdateScope.Client);
_userInterface.ReportStatus(connectionStatus);
// Enum.TryParse is case-sensitive here, so a differently cased channel name also falls back to
// DefaultChannel.
if (!Enum.TryParse(_settings.UpdateChannel, out channel)) {
channel = DefaultChannel;
}
Log.Info (LogMessage.Format (Decode ("", "¸o^\u009D\u008CxR}§v[{"), new object[] { channel }));
// The cloud server uses a fresh connector from the factory and passes false as the third argument.
// Any other server uses its registered connector's own client-update query.
if (AppState.CurrentServer == ServerConnection.CloudId) {
connector = _connectorFactory.Create();
result = connector.CheckClientUpdate(channel, AppState.ClientVersion, false);
} else {
connector = _connectorRegistry.GetConnector(AppState.CurrentServer);
result = connector.GetClientUpdateFromServer (channel);
}
// A failed query ends the check with phase Completed. LastUpdateCheck is not updated.
if (result.HasErrors()) {
Log.Error (LogMessage.Format (Decode ("ÏÏÛÚÕÞ¡¸¡¿\u0095\u008BÎ\u0094\u0088pn\u007FiT\u0007ZZ\u001C \"4;4F\u000B\u001B\t¢üàóÿÑÉ\u0089\u009A", "") + result.Errors.FirstOrDefault()));
connectionStatus.Message = Localizer.GetText(Decode ("BduwMN\u001EbN!-'?O+\u0007\u0013\u001EïÍóðÌÂÊ", "Ø\u0010?ÝÓU"), 0, false);
connectionStatus.CurrentPhase = UpdateStatus.Phase.Completed;
_userInterface.ReportStatus(connectionStatus);
return;
}
UpdateFeed.ClientUpdates.Entry firstUpdateOrNull = result.Item;
// A null Item means the feed offers no client entry, which leads to the server-side branch below.
Version newVersionOfClientAvailableOnSmallUpdaterServer = firstUpdateOrNull == null ? null : firstUpdateOrNull.Version;
_settings.LastUpdateCheck = DateTime.UtcNow;
Log.Info (LogMessage.Format (Decode ("Òþñý×Ï\u0091×Ñæ®¼º\u008C\u0087\u0095\u009BÞ}=i;PLDEW :6>A\u001E\n\u0004\u000Eíäü¹Û\u0096Ó\u009B", "´ä\u0007æÈÁG\u009D"), new object[] { channel, newVersionOfClientAvailableOnSmallUpdaterServer == null ? Decode("ACQ(", "*>¥!s(\u0094*;sXñ7ì\u0082") : newVersionOfClientAvailableOnSmallUpdaterServer.ToString() }));
Version clientExeVersionNumber = Assembly.GetEntryAssembly ().GetName ().Version;
// Any different version counts, not only a newer one. For example, feed 2.0.5 against executable
// 2.1.0 is still offered, as an older build. Feed 2.1.0 against executable 2.1.0 falls through to
// the server-side check.
if (newVersionOfClientAvailableOnSmallUpdaterServer != null && newVersionOfClientAvailableOnSmallUpdaterServer != clientExeVersionNumber) {
connectionStatus.Message = "";
connectionStatus.CurrentPhase = UpdateStatus.Phase.Idle;
_userInterface.ReportStatus(connectionStatus);
// Automatic checks skip versions already notified. For example, with LastNotifiedVersion 2.2.0 and
// feed 2.2.0, an automatic check only logs, whereas a user-initiated check still shows the dialog.
if (userInitiated || AppState.Preferences.LastNotifiedVersion == null || newVersionOfClientAvailableOnSmallUpdaterServer > AppState.Preferences.LastNotifiedVersion) {
bool newIsBiggerVersion = newVersionOfClientAvailableOnSmallUpdaterServer > clientExeVersionNumber;
string newVersionHeading = newIsBiggerVersion ? Localizer.GetText(Decode ("\u00A0\u0082\u0093\u0095no!Cm@JF\\n\t+\"9\u0011<\u0014\n\u000CïâúÚÔÈÙÛß§\u00A0¶", "QÍåß~\u0080\u0085ë%Oç\\´\u0086}"), 0, false) : Localizer.GetText(Decode ("«\u009F\u009Cict4tXKWI!e\u00178\u0012\u000B\u0007\u0010\u000EÕïãëöÉÃõÍ£\u00A0¼¶¼\u0089\u0089", ""), 0, false);
string newVersionMessage = firstUpdateOrNull.Message;
// Set only for an older build with no download page while a second updater exists. For example,
// feed 2.0.5, executable 2.1.0 and a null DownloadPage gives true. The dialog text then gets an
// extra appended notice.
bool requiresSecondUpdater = !newIsBiggerVersion && UpdaterEnvironment.SecondUpdaterAvailable && firstUpdateOrNull.DownloadPage == null;
if (requiresSecondUpdater) {
newVersionMessage = newVersionMessage + Decode ("ÁØ", "¹a`PÕ\u0092sTïÔ\u008Cù\u009F") + Localizer.GetText(Decode ("*\u001C\u001Dïåö¶ÊÖÉÕÏ§ç\u009D¶°\u0090\u008D\u009F¯rmqc{wIBO(:*2", "Hê\u008E¬ó"), 0, false);
}
string downloads_page_url_with_err = Localizer.GetText(Decode ("LfwqKL\u001Cl0#/!9M.\u001E\u000F\u0011êâõÿ", ""), 0, false);
if(!string.IsNullOrEmpty(firstUpdateOrNull.DownloadPage)) {
downloads_page_url_with_err = Localizer.GetText(Decode ("üÖ¤¡»¼Ì¼\u0080\u0093\u009Frh:WGHBYs*>6", "vªKL¯\u0088Fô"), 0, false);
}
string userSelection = null;
// userSelection is read right after this call, so the comparison below sees the dialog's answer
// only if the delegate has completed by then.
Application.Invoke(delegate {
using (var dlg = new UpdateAvailableDialog(firstUpdateOrNull.Version, newVersionHeading, newVersionMessage, downloads_page_url_with_err, userInitiated, false)) {
userSelection = dlg.Run(MainWindowHolder.MainWindow);
}
}, false);
// There are three outcomes: open a fixed page for the second updater, open the entry's own
// download page, or download the installer directly.
if (userSelection == downloads_page_url_with_err) {
if (requiresSecondUpdater) {
Application.ExecuteOnApplicationThread (delegate {
    UrlLauncher.Open (Decode ("\u00A9\u00BC\u00BB\u00A6\u00AE\u00DE\u00C4\u00DD\u008Ev\u007F!\u0062\u0075\u0041\u0049\u0040\u0058\u0029\u0029\u0060\u0036\u0033\u000E\u0045\u0001\n\u0010\u00E2\u00F8\u00F7\u00EF\u00D1\u0086\u00C4\u00DF\u00DB\u00A7\u00BE\u00B2\u00B3\u008F\u00C7\u009A\u0086\u0099\u0064\u0078\u0076\u0037UZ@C_(.!1\u000F\u0008\u001A\u001C\u0012\u00E4", "2N\u00101Ås©"), true);
}, true);
} else if (firstUpdateOrNull.DownloadPage != null) {
Application.ExecuteOnApplicationThread(delegate {
    UrlLauncher.Open (firstUpdateOrNull.DownloadPage, true);
}, true);
} else {
connectionStatus.Message = Localizer.GetText (Decode ("EanzrC\u0005gI$&:0r'\u0005\u0006\u0016\u0013éìðòÌÎ", ""), 0, false);
connectionStatus.CurrentPhase = UpdateStatus.Phase.InProgress;
connectionStatus.Progress = 0;
_userInterface.ReportStatus(connectionStatus);
string fileNameOnDisk = _platformUpdateLogic.GetInstallerPath(newVersionOfClientAvailableOnSmallUpdaterServer);
// Removes any earlier file at the installer path and makes sure its folder exists, so the download
// always writes a fresh file.
if (File.Exists(fileNameOnDisk)) {
File.Delete(fileNameOnDisk);
}
Directory.CreateDirectory(Path.GetDirectoryName(fileNameOnDisk));
try {
Log.Info (LogMessage.Format (Decode ("UwhHA[Z& >0~\u0010\u001C\u0017\u001Bõí¯ðïËÆ\u0092Âðºî¡³Ã\u0091À\u0085", ""), new object[] { firstUpdateOrNull.DownloadLink, fileNameOnDisk }));
    // The callback receives an integer progress value and pushes it through the shared status
    // object on every report.
    await FileDownloader.DownloadAsync (firstUpdateOrNull.DownloadLink, fileNameOnDisk, (int update_ed) => {
    connectionStatus.Progress = update_ed;
    _userInterface.ReportStatus(connectionStatus);
});
} catch (Exception ex) {
// On failure, resets the status to idle and shows an error whose text ends with the exception
// message, then stops without installing.
Log.Error (LogMessage.Format (Decode ("8\u007A\u002C", "\u0027\u0055\u000E¸¨\u0098¸"), new object[] { ex }));
connectionStatus.Message = "";
connectionStatus.CurrentPhase = UpdateStatus.Phase.Idle;
_userInterface.ReportStatus(connectionStatus);
_userInterface.ShowError(Localizer.GetText(Decode ("", "³½½>"), 0, false), Localizer.GetText (Decode ("ÊüýÏÅÖ\u0096ê¶©µ¯\u0087Ç´\u0098\u0089ha{zFoQ^R (", "!\u0019gì¤"), 1, false) + Decode ("CZ", "\u0095|\u0013$OÍ±ª§\u003B\rri\u0092") + ex.Message);
return;
}
connectionStatus.Message = "";
connectionStatus.CurrentPhase = UpdateStatus.Phase.Idle;
_userInterface.ReportStatus(connectionStatus);
// After a successful download, asks whether to install now. Any other answer stores the version as
// pending in the settings object.
userSelection = _userInterface.AskQuestion (Localizer.GetText(Decode ("", ""), 0, false), Localizer.GetText(Decode ("¨\u0011/9215\u003A2W²\u00CF\u00A1\u00C5\u00C8\u0094²\u00A0¿¼Â¦¯µ«á¤\u008A¤\u008E\u008A", "\u0004\u009Eñòw"), 1, false), new string[]{Localizer.GetText(Decode ("0\u000Côóáû²úÏÂ", ""), 0, false), Localizer.GetText(Decode ("e[AH,$\u007F\u00160", "zx\u009D\u0096=å¥ó^(ÞÉÚ"), 0, false) });
if (userSelection == Localizer.GetText (Decode ("ê\u000By\nûóô", "\u0085æ¯\u0012"), 0, false)) {
AppState.Preferences.InstallingVersion = newVersionOfClientAvailableOnSmallUpdaterServer;
_platformUpdateLogic.InstallUpdate (newVersionOfClientAvailableOnSmallUpdaterServer, true);
} else {
_settings.PendingVersion = newVersionOfClientAvailableOnSmallUpdaterServer;
}
}
}
} else {
// Reached when an automatic check finds a different version that is not newer than the last
// notified one.
Log.Info (LogMessage.Format (Decode ("¤\u0093\u0095lxxvx\u0006XD_#=5w3\u0000\u001F\u0000\u001Bæí¯ðòÖ\u008BÄÜ²´§º²Ã", "»\\>\u0097^í.\u009D") + string.Format("{0}", newVersionOfClientAvailableOnSmallUpdaterServer)));
}
} else {
// Becomes true only when a server-side client version newer than the executable is found. It
// decides the final status reporting below.
bool add_to_list = false;
if (!AppState.IsServerUpdateCheckDisabled) {
if (userInitiated || !AppState.Preferences.IgnoreServerUpdates) {
UpdateStatus.Create(Localizer.GetText(Decode("", "\u00FE\u00CC\u00A1\u000C\u00A6\u0026"), 0, false), UpdateStatus.Phase.InProgress, UpdateScope.Client);
_userInterface.ReportStatus(connectionStatus);
// Reuses the connector chosen above, now passing true as the third argument.
result = connector.CheckClientUpdate(channel, AppState.ClientVersion, true);
if (result.HasErrors()) {
Log.Error (LogMessage.Format (Decode ("8\u001A\u0008÷êóòíÖÊÆÖá©»¢¸\u0089\u009B\u0086Ùug/uuAHY\u0019&(<u,\u0002\u0003\u0015X\nöéõïÇ\u0093\u0090", "É\u009B\u001BìH\u00A0¨¡Ú") + result.Errors.FirstOrDefault()));
connectionStatus.Message = Localizer.GetText(Decode ("ÛÏÌØÔ¥ç\u0085§º\u0084\u0098\u0096ÔAautucMZV$,", "\u0082\u007F^?¯"), 0, false);
connectionStatus.CurrentPhase = UpdateStatus.Phase.Completed;
_userInterface.ReportStatus(connectionStatus);
return;
}
// These overwrite the feed results, so the final status message reflects the server-side answer.
firstUpdateOrNull = result.Item;
newVersionOfClientAvailableOnSmallUpdaterServer = firstUpdateOrNull == null ? null : firstUpdateOrNull.Version;
Log.Info (LogMessage.Format (Decode ("pFGQ\u001C6:59+\u0003M\u001B\u0015¢êøöðËÉß\u009Aºø²ö¯\u0081\u009F\u0080\u0090d~jr=RN@J)\u0028 u\u0027R\u0017_", "Þ%=ÞM%wO\""), new object[] { channel, newVersionOfClientAvailableOnSmallUpdaterServer == null ? Decode ("", "") : newVersionOfClientAvailableOnSmallUpdaterServer.ToString() }));
if (newVersionOfClientAvailableOnSmallUpdaterServer != null && newVersionOfClientAvailableOnSmallUpdaterServer > clientExeVersionNumber) {
connectionStatus.Message = "";
connectionStatus.CurrentPhase = UpdateStatus.Phase.Idle;
_userInterface.ReportStatus(connectionStatus);
add_to_list = true;
// Only major and minor versions are compared for notification. For example, a new 3.4.2 against a
// last-notified 3.4.0 both become 3.4, so an automatic check does not show the dialog.
var client_tinified_to_major_and_minor_only = new Version(newVersionOfClientAvailableOnSmallUpdaterServer.Major, newVersionOfClientAvailableOnSmallUpdaterServer.Minor);
Version current_client;
if (AppState.Preferences.LastNotifiedServerVersion == null) {
    current_client = null;
} else {
    current_client = new Version (AppState.Preferences.LastNotifiedServerVersion.Major, AppState.Preferences.LastNotifiedServerVersion.Minor);
}
if (userInitiated || current_client == null || client_tinified_to_major_and_minor_only > current_client) {
    var newVersionHeading = Localizer.GetText (Decode ("¹lm\u007FuF\u0006zFY%?7w.\u0002\u0019\u0010\u000EÕïãëöÉÃõÍ£\u00A0¼¶¼\u0089\u0089", "\u0019\u0095¢¬ªT"), 0, false);
    var newVersionMessage = firstUpdateOrNull.Message;
    var downloads_page_url_with_err = Localizer.GetText (Decode ("\u00FC\u00D5¤§\u00BA\u00BB\u00CE¼\u0080\u0093\u009Frh:W\u0047\u0048BYs*>6", "¯l«ü»±"), 0, false);
    string userSelection = null;
    Application.Invoke (delegate {
        using (var dlg = new UpdateAvailableDialog(firstUpdateOrNull.Version, newVersionHeading, newVersionMessage, downloads_page_url_with_err, userInitiated, true)) {
            userSelection = dlg.Run(MainWindowHolder.MainWindow);
        }
    }, false);
    if (userSelection == downloads_page_url_with_err) {
        if (firstUpdateOrNull.DownloadPage != null) {
            Application.ExecuteOnApplicationThread (delegate {
        var openAddress = "";
        if (AppState.CurrentServer != ServerConnection.CloudId) {
            // Single throws if the registry holds no entry, or more than one entry, with the
            // current server id.
            var specificServerInformation = AppState.ServerRegistry.Entries.Single (server => server.Id == AppState.CurrentServer);
            // For a non-cloud server, a decoded prefix plus the server name is appended to the
            // download page address.
            openAddress = Decode("7j{|MG\u000F", "1xQ\r÷¦îu\\ü¸") + specificServerInformation.Name;
        }
        UrlLauncher.Open (firstUpdateOrNull.DownloadPage + openAddress, true);
    }, true);
        } else {
            // Logs a warning when the server-side entry has no download page, so choosing that
            // button opens nothing.
            Log.Warn (LogMessage.Format (Decode (">îÿáúòÅÏâØ§¢î¢½\u0090Ê\u009F\u008Dlk.ssQ\nAYV\"m!+\u0006\u0008\u0004\u0012^ñã³", "^\u000E½Pí") + string.Format("{0}", newVersionOfClientAvailableOnSmallUpdaterServer)));
        }
    }
} else {
    Log.Info (LogMessage.Format (Decode ("½´¿çº¡¿Þº¯´­½²¼«¸¼Áæ\u007F\u008D\u0083¡¡Í\u0082\u008EôÝû\u009EÀÖâáæğ\u0011²ŌǇ÷Îó֯æÚÞç̎à\u009C\u008B\u0097\u008E\u008C\u0081Í$éϘÚàæçéëøĿüĿĿ", "×K¼\u001F\u0013[") + string.Format("{0}", newVersionOfClientAvailableOnSmallUpdaterServer)));
}
}
}
}
// When server checks are disabled, the version here is still the feed result, null or equal to the
// executable. A user-initiated check then gets one of two completion messages, and an automatic
// one returns to idle silently.
if (!add_to_list) {
if (userInitiated) {
if (newVersionOfClientAvailableOnSmallUpdaterServer != null)
connectionStatus.Message = Localizer.GetText (Decode ("ô\u008CôÞð×\u008F÷÷»¼¿®­±\u009C\u00A8©é¹ß\u0080ä\u009Fdü\u0099û\u0092¿¼¾ÅÅÇÏÍÝÃåÛßÙ¸ìÔÓ\u00A0èä®\u009B\u008B¢¤\u0086\u008E\u0088tbV__ZãéØñóãéë\u009B²´¤\u00A4\u0093×\u00C8", "L\u0087*rïi\u0017"), 0, false);
else
connectionStatus.Message = Localizer.GetText(Decode ("°\u0092bf~\u007F1s]PZ6,~\u001913\t\u0001\tèçá×ëÅÂÞØ¢««\u009A²\u00A0\u0082\u0090\u0096nbb", ""), new string[] { channel.ToString () });
connectionStatus.CurrentPhase = UpdateStatus.Phase.Completed;
_userInterface.ReportStatus(connectionStatus);
} else {
connectionStatus.Message = "";
connectionStatus.CurrentPhase = UpdateStatus.Phase.Idle;
_userInterface.ReportStatus(connectionStatus);
}
}
}
}
/// <summary>
/// This is a static initializer, so Decode runs once when the class is first used.
/// </summary>
public static readonly ILogger Log = LogManager.GetLogger (Decode ("ÊÍÉñÈ\u00A0¡¡ø\u0099\u0081\u0098\u0099\u008Dnx!RxTG]@-\" !r6\u001A\u0015\u0019\u000BãÅñ÷ÒÌÂ", ""));
}
}
