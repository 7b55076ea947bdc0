/*
 * Hooks the desktop shell to app-store and brain events, showing progress, opening or focusing
 * brain windows, handling signed-out apps and running slow work behind a wait dialog. Handlers
 * that touch UI pass their work to the application thread through ExecuteOnApplicationThread or
 * Invoke. The static isShowingLogin flag is shared by CloseApp to keep a single login dialog open,
 * and ActiveAppId picks which app's brains OnOpenBrain searches. The static string fields come
 * from Decrypt, and the transfer types are built from the ids declared above them.
 */
namespace WelreLio.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using WelreLio.Common;
    using WelreLio.Core;
    using WelreLio.Core.Model;
    using WelreLio.Core.Navigation;
    using WelreLio.Sys.Logging;
    using Xwt;

    public partial class BrainApps
    {
        public static Guid ActiveAppId { get; set; }

        /// <summary>
        /// Collects the distinct store apps placed on any window's canvas, in the order first
        /// found; canvas items whose AppId has no match in AppStore.All are skipped, and
        /// SingleOrDefault throws if the store holds two apps with one Id.
        /// </summary>
        private static List<BrainApp> getInstalledApps()
        {
            var apps = new List<BrainApp>();
            foreach (var window in BrainWindow.Windows)
            {
                foreach (var item in window.Canvas.Layout.Items)
                {
                    var content = item.Content as AppItemContent;
                    if (content != null && !apps.Any(app => app.Id == content.AppId))
                    {
                        var installed = AppStore.All.SingleOrDefault(app => app.Id == content.AppId);
                        if (installed != null)
                        {
                            apps.Add(installed);
                        }
                    }
                }
            }

            return apps;
        }

        private static void OnAppProgress(object sender, AppProgressEventArgs args)
        {
            Log.Info(LogFormat.Format(Decrypt("ûÛ¯¬£³\u009C\u0087\u0088\u009D\u008Co|\\b|P^Az(& 29\u0007PQ", "ÝPL9ò-ªq\u000E\u0098") + args.App.Name +
                                      Decrypt("t", "+S\u0010ÅC7Ú0&") + string.Format("{0}", args.Progress)), 966);
            // The items are copied into a list first and only then searched, so the progress bars
            // are updated on the application thread from a fixed snapshot.
            Application.ExecuteOnApplicationThread(() =>
            {
                var items = new List<CanvasItem>();
                foreach (var window in BrainWindow.Windows)
                {
                    foreach (var item in window.Canvas.Layout.Items)
                    {
                        items.Add(item);
                    }
                }

                foreach (var item in items)
                {
                    var content = item.Content as AppItemContent;
                    // Only items still downloading, with a progress bar, and bound to the
                    // reporting app get the new fraction.
                    if (content != null && content.IsDownloading && content.ProgressBar != null && content.AppId == args.App.Id)
                    {
                        content.ProgressBar.Fraction = args.Progress;
                    }
                }
            }, true);
        }

        private static void OnOpenBrain(object sender, OpenBrainEventArgs args)
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                // The brain is looked up among the active app's brains by both brain and thought
                // id; if nothing matches, the request is dropped silently.
                var entry = AppStore.GetBrains(ActiveAppId, true, true, false)
                    .SingleOrDefault(brain => brain.BrainId == args.BrainId && brain.ThoughtId == args.ThoughtId);
                if (entry != null)
                {
                    var window = BrainWindow.Active;
                    if (window != null)
                    {
                        window.Present();
                        // An active window already showing the same brain just navigates;
                        // otherwise it reopens on the requested thought, so no second window is
                        // made.
                        if (window.Session?.Context.Brain.BrainId == entry.BrainId)
                        {
                            window.Navigate(entry);
                        }
                        else
                        {
                            window.OpenBrain(entry, null, entry.ThoughtId, true);
                        }

                        BrainWindow.AssignWindowId(window.Session.Context, args.WindowId, true);
                        return;
                    }

                    // Reached only when there is no active window, so the requested window id goes
                    // to a fresh window.
                    BrainWindow.OpenNew(entry, args.WindowId, null);
                }
            }, true);
        }

        /// <summary>
        /// Runs the action on the thread pool and shows a modal wait dialog only if it takes longer
        /// than delay milliseconds. For example, with delay 500 an action of 200 ms shows nothing,
        /// while a 2 s action shows the dialog after 500 ms until the worker closes it.
        /// </summary>
        public static async Task RunWithWaitDialog(Action action, int delay, string title, string message)
        {
            WaitDialog dialog = null;
            var task = Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Log.Error(LogFormat.Format(Decrypt("¡\u0093\u0091\u009Cq|fys\u0004OGK)))u", ">][í") + title +
                                               Decrypt("äæò", "ØoS) õäÍ") + message +
                                               Decrypt("íÀ", "¾S`Q\u00A0'?\u0088ê") + string.Format("{0}", ex)), 1013);
                    // The error is logged with the dialog's title and message and then rethrown,
                    // so awaiting the task below surfaces it to the caller.
                    throw;
                }

                Application.Invoke(() =>
                {
                    if (dialog != null)
                    {
                        // CanClose is set before Close so the dialog accepts being closed from
                        // code, then it is disposed.
                        dialog.CanClose = true;
                        dialog.Close();
                        dialog.Dispose();
                    }
                }, true);
            });

            if (await Task.WhenAny(task, Task.Delay(delay)) != task)
            {
                dialog = new WaitDialog();
                dialog.Title = title;
                var label = new WrappingLabel(message)
                {
                    Margin = 10,
                    Wrap = WrapMode.Word,
                    WidthRequest = 300,
                    TextAlignment = Alignment.Center
                };
                dialog.Content = label;
                dialog.RunModal(BrainWindow.Active);
            }

            await task;
            if (task.IsFaulted)
            {
                throw task.Exception;
            }
        }

        public static void OnAppRemoved(object sender, AppEventArgs args)
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                CloseApp(args.App, true);
            }, true);
        }

        /// <summary>
        /// The request is added to the history only after Handle returns; if Handle throws, it is
        /// not recorded.
        /// </summary>
        public static void OnExternalRequest(object sender, RequestEventArgs args)
        {
            RequestHandler.Handle(args.Value);
            RequestHistory.Add(args.Value);
        }

        public static void ShowLoginDialog(bool allowSkip)
        {
            Account account;
            bool skip;
            // A pending account takes priority and is never skippable, whatever allowSkip says;
            // allowSkip applies only to a freshly created account.
            if (Account.Pending != null)
            {
                account = Account.Pending;
                skip = false;
            }
            else
            {
                account = AppStore.CreateAccount();
                skip = allowSkip;
            }

            var dialog = new LoginDialog(account);
            // On macOS the dialog gets its own main menu built from a null argument.
            if (Platform.IsMac)
            {
                var menu = MainMenuBuilder.Build(null);
                dialog.MainMenu = menu;
            }

            dialog.AllowSkip = skip;
            dialog.RunModal(BrainWindow.Active);
        }

        public static void CloseApp(BrainApp app, bool showLogin)
        {
            // The next active app is the first other signed-in app on a different server, or the
            // default id when none is left.
            var others = AppStore.All.Where(other => other.ServerId != app.ServerId && other.IsSignedIn).ToList();
            ActiveAppId = others.Count > 0 ? others.First().Id : BrainApp.DefaultId;
            BrainWindow.CloseWindows(app.Id);
            // While a login dialog is already up, no replacement window is forced open.
            if (!isShowingLogin)
            {
                BrainWindow.GetOrCreate(null).Show();
            }

            AppStore.RemoveServer(app.ServerId);
            if (showLogin && !isShowingLogin)
            {
                // The flag is held for the whole modal run so nested calls skip both the extra
                // window and a second login dialog; First throws if no account matches the app's
                // account server.
                isShowingLogin = true;
                new LoginDialog(AppStore.GetAccounts().First(account => account.ServerId == app.AccountServerId), app.Name)
                {
                    Message = Localization.GetText(Decrypt("", "²óÔçÚå\u0005\u0007x`\u0003¨D¿"), 0, false)
                }.RunModal(BrainWindow.Active);
                isShowingLogin = false;
            }

            // The catalog is refreshed last, after the server has been removed.
            Services.Get<AppCatalog>().Refresh();
        }

        private static readonly ILogger Log = LogManager.GetLogger(Decrypt("¸\u009B\u009F@{q~p\u000BhVI*< &s&\u0019\u0013\u0010îÃëæ÷×ÅÁ", "m´5\u0095\u0005"));

        /// <summary>
        /// Limited platforms use pages of 50 instead of 100.
        /// </summary>
        private static readonly int PageSize = Platform.IsLimited ? 50 : 100;

        private static Version MinimumVersion = new Version(10, 0, 56, 0);

        public static readonly string DefaultText = Decrypt("", "PU¤Zs\t\u0098J");

        /// <summary>
        /// DateTime.MaxValue marks a value that never expires.
        /// </summary>
        private static readonly DateTime NeverExpires = DateTime.MaxValue;

        public static readonly string AppTransferTypeId = Decrypt("", "bp`\u0099¢\u008F");

        public static readonly string ItemTransferTypeId = Decrypt("ðÃ×û²¦§»ò¢\u009E\u0085\u0099cocprWhDV[*(", "-X®p)Ó \u0019");

        /// <summary>
        /// Static fields initialize in textual order, so these must stay below the id strings they
        /// read, or FromId would get null.
        /// </summary>
        public static readonly TransferDataType AppTransferType = TransferDataType.FromId(AppTransferTypeId);

        public static readonly TransferDataType ItemTransferType = TransferDataType.FromId(ItemTransferTypeId);

        private static readonly string MarkerText = Decrypt("I\u000B\r\u0008îá", "");

        private static bool isShowingLogin = false;
    }
}
