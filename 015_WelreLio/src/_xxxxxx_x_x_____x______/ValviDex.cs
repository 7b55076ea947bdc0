/*
 * Static helpers on this partial class coordinate windows, accounts and long-running work on the
 * Xwt application thread. The event handlers move onto that thread through
 * Application.ExecuteOnApplicationThread before they read or change any window. OpenAccount
 * updates a shared static field, shows a window and, when recents are requested, opens a second
 * window while the OpeningAccountWindow flag is set. RunWithProgressDialog runs an action on a
 * thread-pool task and shows a dialog only if that task outlasts the given delay. When the action
 * returns normally, the task closes the dialog on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using Task = System.Threading.Tasks.Task;
using Application = Xwt.Application;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______;
public partial class ValviDex : IAllowProProvider
{
    private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger =
        WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(__x_x_x__x_xx____x__x__("=\u0018\u0012<÷íúô\u008FìÊÅÖ°¤¢÷¢\u0095\u008F\u009C\u0092@narTH^", ""));
    /// <summary>
    /// Chosen once, when the type is initialized: 50 on Windows and 100 on every other platform.
    /// </summary>
    private static readonly int PlatformInterval = __xxx_xxx___x_x_____xxx_.IsWindows ? 50 : 100;
    private static Version ReferenceVersion = new Version(10, 0, 56, 0);
    private static readonly DateTime NeverDate = DateTime.MaxValue;
    #region app life cycle


    /// <summary>
    /// Walks every window and each brain window inside it, and collects the account whose key
    /// matches each data object. The Any check adds each account at most once, in order of first
    /// appearance. A key with no matching account is skipped, and SingleOrDefault throws if two
    /// accounts share a key.
    /// </summary>
    private static List<_____x__x_________x__xxx> GetOpenAccounts()
    {
        var accounts = new List<_____x__x_________x__xxx>();

        foreach (var window in _x_xxx_xxx___xx___xxxxx_.____xx___xxxxxx__x_xxxxx)
        {
            foreach (var brainWindow in window._xxxx__x__xx_x_xx__x__xx.__xx__x__x_xxx__x_xx___.__x___xx_xx___xx_____xx)
            {
                if (brainWindow.____xx_x____x____x_xxx_x is _xxx____xx_____x_xxxxxx_ dataX)
                {
                    if (!accounts.Any(_ => _.__xxx_x___xx__xxxxx_x_xx == dataX._x____xx__x__xxxx__xx))
                    {
                        var account = __x_x_______x_x_xxx_x__x.____xxxxxx_______xxx____.SingleOrDefault(_ => _.__xxx_x___xx__xxxxx_x_xx == dataX._x____xx__x__xxxx__xx);
                        if (account != null)
                        {
                            accounts.Add(account);
                        }
                    }
                }
            }
        }
        return accounts;
    }

    /// <summary>
    /// Logs the change, then updates matching data on the UI thread. Data is updated only when its
    /// flag is true, its target is non-null and its key equals the changed account's key.
    /// </summary>
    private static void OnAccountValueChanged(object? sender, _x__x__x_x_x__x__xx___xx args)
    {
        Logger.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
            string.Concat(__x_x_x__x_xx____x__x__("", ""), args._xxx___xx___xxxxx__x_xx_._xx_xxxxxx__x___xx_x_x_, __x_x_x__x_xx____x__x__("£", "Xñ\u0013&Ä\u00995y"), $"{args._xx___xxx_________x_____}"),
            Array.Empty<object>()), 1065);

        Application.ExecuteOnApplicationThread(() =>
        {
            // Every brain window is first gathered into its own list, and the update loop then
            // walks that list rather than the live window collections.
            var brainWindows = new List<__xx__xxxx__x___xx____x_>();

            foreach (var window in _x_xxx_xxx___xx___xxxxx_.____xx___xxxxxx__x_xxxxx)
            {
                foreach (var brainWindow in window._xxxx__x__xx_x_xx__x__xx.__xx__x__x_xxx__x_xx___.__x___xx_xx___xx_____xx)
                {
                    brainWindows.Add(brainWindow);
                }
            }

            foreach (var brainWindow in brainWindows)
            {
                if (brainWindow.____xx_x____x____x_xxx_x is _xxx____xx_____x_xxxxxx_ dataX)
                {
                    if (dataX._x____x____x___x___x_xx)
                        if (dataX._xx_xxx_xx_xx_xx_x__xx_ != null)
                        {
                            if (dataX._x____xx__x__xxxx__xx == args._xxx___xx___xxxxx__x_xx_.__xxx_x___xx__xxxxx_x_xx)
                            {
                                dataX._xx_xxx_xx_xx_xx_x__xx_.__xxx__x_x_x___xx_x__x_ = args._xx___xxx_________x_____;
                            }
                        }
                }
            }
        }, true);
    }

    /// <summary>
    /// Looks for the one notebook that matches both request fields; if none matches, nothing
    /// happens, and SingleOrDefault throws on duplicates.
    /// </summary>
    private static void OnNotebookOpenRequested(object? sender, _x_x____xx__x_x____xx_x_ args)
    {
        Application.ExecuteOnApplicationThread(() =>
        {

            var accountNoteBook = __x_x_______x_x_xxx_x__x.___x___xx__x_____xx_x_x(__xx__xxx_xx_x___x___, true, true, false).SingleOrDefault(notebook => notebook.___xxx____xxx___xx__x___ == args._x__xx_xxx____xx_xx__xxx
            && notebook.__xx_xx____x_xxxx__xx__ == args._xxxx_x_x_x___x_xxx___xx);
            if (accountNoteBook != null)
            {
                var openWindow = _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx;
                if (openWindow != null)
                {
                    openWindow.Present();
                    // If Brain is null, the comparison is false and the else branch runs. A
                    // notebook that is already current is handed to one method, and any other is
                    // opened through the four-argument call.
                    if (openWindow.Brain?._x_xx__xx__x_xxx_xx_x_x_.__x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___ == accountNoteBook.___xxx____xxx___xx__x___)
                    {
                        openWindow.___xx_____xx__xx_xxx___x(accountNoteBook);
                    }
                    else
                    {
                        openWindow.__x_xx__x__________xx_x_(accountNoteBook, null, accountNoteBook.__xx_xx____x_xxxx__xx__, true);
                    }
                    _x_xxx_xxx___xx___xxxxx_._xx___x_xxxxxxx_xxxxxxx(openWindow.Brain._x_xx__xx__x_xxx_xx_x_x_, args.__xx_xx_x_x_x_xx_xxx_xx, true);
                }
                else
                {
                    // Without an open window, the notebook and the request field go to a separate
                    // method that takes no window.
                    _x_xxx_xxx___xx___xxxxx_._x_x_xxxxxxxxx_x___xxx(accountNoteBook, args.__xx_xx_x_x_x_xx_xxx_xx, null);
                }
            }
        }, true);
    }
    #endregion
    /// <summary>
    /// The action runs off the UI thread, and the dialog appears only if the delay wins the race.
    /// With a 500 ms delay, a 200 ms action shows no dialog; a 2 s action shows one at about 500
    /// ms, which closes when the action returns.
    /// </summary>
    public static async Task RunWithProgressDialog(Action action, int delayMilliseconds, string title, string message)
    {
        // Shared between the background task and this method; it stays null unless the delay
        // finishes first.
        _xxxx_x_xxx__xx_xx progressDialog = null;
        // Get a reference to the task that performs the expensive operation. 
        var operationTask = Task.Run(() =>
        {
            try
            {
                action.Invoke();
            }
            catch (Exception exception)
            {
                Logger.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                    string.Concat(new[]
                    {
                        __x_x_x__x_xx____x__x__("ÂööùÓÞØ×Ñæ©¡©\u008B\u0087\u0097×", "ØIlø\u001F"),
                        title,
                        __x_x_x__x_xx____x__x__("`jn", ""),
                        message,
                        __x_x_x__x_xx____x__x__("®\u008D", "M®Ç¼\u001C\u000E>U"),
                        $"{exception}"
                    }),
                    Array.Empty<object>()), 1112);
                // Rethrowing faults operationTask, so the exception reaches the caller when
                // operationTask is awaited.
                throw;
            }

            // Close and Dispose must run on the UI thread. The null check covers a fast action for
            // which no dialog was ever created. The flag is set before Close.
            Application.Invoke(() =>
            {
                if (progressDialog != null)
                {
                    progressDialog._x_x_x__x_x__xx_xx_x__x = true;
                    progressDialog.Close();
                    progressDialog.Dispose();
                }
            }, true);
        });


        // Wait asynchronously for the task to finish.
        if (await Task.WhenAny(operationTask, Task.Delay(delayMilliseconds)) != operationTask)
        {
            // Reached only when Task.Delay completed before operationTask.
            progressDialog = new _xxxx_x_xxx__xx_xx();
            progressDialog.Title = title;
            __x_xx_x_x__xxxxxxxx___x messageLabel = new(message)
            {
                Margin = 10,
                Wrap = WrapMode.Word,
                WidthRequest = 300,
                TextAlignment = Alignment.Center
            };
            progressDialog.Content = messageLabel;
            progressDialog._x__xx__x_x___x_____x_(_x_xxx_xxx___xx___xxxxx_
                ._______x_x_x_xx__xx__xxx);
        }

        await operationTask;
        if (operationTask.IsFaulted)
        {
            throw operationTask.Exception;
        }
    }

    /// <summary>
    /// Both transfer types are built from CLR types through TransferDataType.FromType.
    /// </summary>
    public static readonly Xwt.TransferDataType ItemTransferType = Xwt.TransferDataType.FromType(typeof(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___));

    public static readonly Xwt.TransferDataType CollectionTransferType =
        Xwt.TransferDataType.FromType(typeof(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_xxx_xx__x__xx__xx_xx));

    /// <summary>
    /// Assembly-qualified name of the same type that CollectionTransferType is built from.
    /// </summary>
    public static readonly string CollectionTypeName = typeof(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_xxx_xx__x__xx__xx_xx).AssemblyQualifiedName;

    private static readonly string DisplayName =
        __x_x_x__x_xx____x__x__("\u0013ïþîúôÀ", "\u0018îE.æ");

    private static DateTime LastCheckTime = DateTime.MinValue;

    private static readonly string DisplayCaption =
        __x_x_x__x_xx____x__x__("Õfreut", "4Y\u008EßxÄ\"(M\u0099î\u0007=\u001B");

    #region Window 
    /// <summary>
    /// Opens the requested account with recents shown, on the application thread.
    /// </summary>
    public static void OnAccountOpenRequested(object? sender, ___xx_____x___xxxx__x__ args)
    {
        Application.ExecuteOnApplicationThread(() =>
        {
            OpenAccount(args.___xx_x____x_x_xx_x___, showRecents: true);
        }, true);

    }
    /// <summary>
    /// Passes the same field of the arguments to two separate handlers.
    /// </summary>
    public static void OnSettingsChanged(object? sender, _x__xx_x_xxxx_x_x_x args)
    {
        _x__x______x_xxxx__xx_x._x___x_x_xx_____xx_x(args._xxxxx_x___x_x_x_xxx_x_x);
        _xx__x____x____xxx__x_._x_xxxx_x_xx__x_xx_xx(args._xxxxx_x___x_x_x_xxx_x_x);
    }


    /// <summary>
    /// True only while OpenAccount builds and shows its second window. A nested OpenAccount call
    /// during that time skips both the first window and the recents window.
    /// </summary>
    private static bool OpeningAccountWindow = false;

    public static void OpenNewWindow(bool showStartupScreen)
    {

        // Uses the static value when it is set, and otherwise falls back to the method call.
        var account = __xxx__x_xx_xxx__x_xxxx.__xx_xx__x____xx_xx ?? __x_x_______x_x_xxx_x__x.__xxxx_x__xx___xx_x__x();
        

        // The startup screen is shown only when the caller asks for it and no static value is
        // already set.
        var showStartup = showStartupScreen && __xxx__x_xx_xxx__x_xxxx.__xx_xx__x____xx_xx == null;

        var window = new __x_x____x_____xx___xxx_(account);

        // A main menu is built and attached to the window on macOS only.
        if (__xxx_xxx___x_x_____xxx_.IsMac)
        {
            var mainMenu = ___xxxxx_xx___x_x____x_x.__x__x___x_x_x__xxxx__(null);
            window.MainMenu = mainMenu;
        }

        window._____x____x_____x__xxxxx = showStartup;

        window._x__xx__x_x___x_____x_(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx);
    }

    /// <summary>
    /// Picks the first other account whose identifier differs and whose flag is true, and stores
    /// its key in the shared static field; with none, the static fallback value is stored. For
    /// example, opening A among A, B and C, where B's flag is false and C's is true, stores C's
    /// key.
    /// </summary>
    public static void OpenAccount(_____x__x_________x__xxx account, bool showRecents)
    {
        var otherAccounts = __x_x_______x_x_xxx_x__x.____xxxxxx_______xxx____
            .Where(other => other.__x____xxx_x__x____x_xxx != account.__x____xxx_x__x____x_xxx && other.__xx_x__xxxxxxxxxx_x_x_)
            .ToList();
        __xx__xxx_xx_x___x___ = otherAccounts.Count > 0 ? otherAccounts.First().__xxx_x___xx__xxxxx_x_xx : _____x__x_________x__xxx._x___xxxxx__x__xx__xx__x;
        _x_xxx_xxx___xx___xxxxx_._x_x_____xxxx______xxx(account.__xxx_x___xx__xxxxx_x_xx);
        if (!OpeningAccountWindow)
        {
            _x_xxx_xxx___xx___xxxxx_._xx_x_x___x___xxx_xx__xx(null).Show();
        }
        __x_x_______x_x_xxx_x__x._xxxx_x____x___x___x__(account.__x____xxx_x__x____x_xxx);
        if (showRecents && !OpeningAccountWindow)
        {
            OpeningAccountWindow = true;
            // First throws if no listed candidate's identifier equals the account's owner field.
            var owner = __x_x_______x_x_xxx_x__x._xxx_xx____x____xx______().First(candidate => candidate.__x____xxx_x__x____x_xxx == account.____x_____xxx_xxx___x);
            new __x_x____x_____xx___xxx_(owner, account._xx_xxxxxx__x___xx_x_x_)
            {
                _xx__xx___x____xx_____x = _xxxx_x_x__xx_x___x____.GetText(__x_x_x__x_xx____x__x__("", ""), 0, false)
            }._x__xx__x_x___x_____x_(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx);
            OpeningAccountWindow = false;
        }
        // Runs on every call, whether or not either window was shown.
        _x_x__x_xx_x_x__x_____x._______xxx_x_x_xx_x__<___xxx_x_x______xx_x__xx>()._x_x__xx_xx___xx___xxx__();
    }
    #endregion
}
