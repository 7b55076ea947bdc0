/*
 * Opens the current brain in the web client when the brain is synced in Server mode. CanExecute
 * and ExecuteCore both resolve the main window's server id against the configured servers.
 * ExecuteCore then picks the single account whose host matches that server. Only an account on the
 * default host launches a URL, built from the web client base, the sync account id and the brain
 * id. Any other host only logs a warning that includes the account URL.
 */
using System;

namespace WelreLio.Desktop.Commands
{
    [Command("Thought.OpenThoughtInWebClient")]
    public class OpenThoughtInWebClientCommand : ThoughtCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            // ServerId.Value is read only after the sync and mode checks pass. An empty or
            // unconfigured server id disables the command.
            if (CommandBase.IsBrainSynced && SyncSettings.Mode == WelreLio.Client.ConnectionMode.Server)
            {
                return FindServer(CommandBase.MainWindow.ServerId.Value) != null;
            }
            return false;
        }

        protected override void ExecuteCore(CommandContext context)
        {
            // The server is not null-checked here, so this relies on the CanExecute condition
            // still holding.
            WelreLio.Client.WebApi.WebServer server = FindServer(CommandBase.MainWindow.ServerId.Value);
            // Single throws unless exactly one configured account has the server's host.
            WelreLio.Client.WebApi.WebAccount account = System.Linq.Enumerable.Single<WelreLio.Client.WebApi.WebAccount>(AppSettings.ServerSettings.GetAccounts(), (WelreLio.Client.WebApi.WebAccount candidate) => { return candidate.Host == server.Host; });
            if (account.Host == WelreLio.Client.WebApi.WebAccount.DefaultHost)
            {
                UrlLauncher.Open(WelreLio.Client.WebApi.WebAccount.WebClientUrl + Decode("ÚÍ§¤º¨Í", "") + SyncSettings.AccountId.ToString() + Decode("¦äÿñÐËÛÎ²ç", "À\\M\u001F¨\u009AT*Â") + CommandBase.Brain.Id.ToString(), true);
                return;
            }
            Logger.Warn(global::WelreLio.Sys.Logging.LogFormatter.Format(Decode("P{OF@B\u001D2\"7.@\u000E\0U\u001EñåæëúÔ\u008DÖÞ¡¨¥¤»Å\u0098\u009B\u0093q)yd>KCG\u001A5 *v-\u0016\u0004\u0016\u000Cãóçúò\u0083ÏßÜÏ©¤º¯ØÉ", "q¥W¤#Ü5q\u0089&") + account.Url, Array.Empty<object>()), 27);
        }

        /// <summary>
        /// EmptyId returns null without a lookup. SingleOrDefault returns null when no server has
        /// the id and throws if two servers share it.
        /// </summary>
        private WelreLio.Client.WebApi.WebServer FindServer(System.Guid serverId)
        {
            if (serverId == WelreLio.Client.WebApi.WebServer.EmptyId)
            {
                return null;
            }
            return System.Linq.Enumerable.SingleOrDefault<WelreLio.Client.WebApi.WebServer>(AppSettings.ServerSettings.Servers, (WelreLio.Client.WebApi.WebServer server) => { return server.Id == serverId; });
        }

        /// <summary>
        /// Applies the same per-character XOR mask as the other commands, taken from the key's
        /// first four chars and the index.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (char)((c + (char)(i * 7)) % 255));
            }
            return new string(array);
        }

        public OpenThoughtInWebClientCommand()
        {
        }

        private static readonly global::WelreLio.Sys.Logging.ILogger Logger = global::WelreLio.Sys.Logging.LogManager.GetLogger(global::WelreLio.Desktop.Commands.OpenThoughtInWebClientCommand.Decode("", "¤\u0002â÷åv9&Éi{\u0005ò"));
    }
}
