/*
 * Opens the current brain's active thought inside the in-app web client. IsEnabled allows this
 * only when the web client is open in in-app mode and the brain id the main window holds for it
 * matches a known cloud brain. Execute builds an address from a server base, the web client
 * session id and the active thought id, and runs it as JavaScript in the active web client. For
 * the default server the base is a fixed web client URL; otherwise it is fetched from the cloud,
 * and a failed fetch is only logged.
 */
using System;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.WebClient;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.ThoughtActions
{
    [ATransmitTag("Thought.OpenThoughtInWebClient")]
    public class OpenThoughtInWebClient : BaseVisibleThoughtAction
    {
        private static readonly ILogger _log = LogManager.GetLogger(DecodeString("ThoughtAction_Clipboard_CopyThought", "Ê\u0088yvF\u0089\\"));

        public override bool IsEnabled(ThoughtActionContext context)
        {
            // The brain lookup runs only when both conditions hold, because reading Value on a
            // Guid? with no value throws.
            if (BaseThoughtAction.IsWebClientOpen && WebClientState.OpenMode == OpenWebClientMode.InApp)
            {
                return this.FindBrain(BaseThoughtAction.MainWindow.WebClientBrainId.Value) != null;
            }
            return false;
        }

        protected override void Execute(ThoughtActionContext context)
        {
            Guid? value = BaseThoughtAction.MainWindow.WebClientBrainId;

            var brain = this.FindBrain(value.Value);

            // Single throws unless exactly one known server has the brain's address.
            var server = AppGlobals.Cloud.GetServers().Single(item => item.Address == brain.ServerAddress);
            if (server.Address == CloudServer.DefaultAddress)
            {
                string javascriptToExec = string.Concat(
                    CloudServer.DefaultWebClientUrl,
                    DecodeString("h,'=\n\u0004\u0002W", "·\u00984Âo"),
                    WebClientState.SessionId.ToString(),
                    DecodeString("", "âPµd<ájù'Ò\u001Ea"),
                    BaseThoughtAction.Brain.ActiveThought.Id.ToString());
                Api.ExecJavascriptInActiveWebclient(javascriptToExec, true);
                return;
            }

            // Non-default servers need their URL looked up per brain, and the action waits for
            // that result before continuing.
            Result<string> urlResult = AppGlobals.Cloud.GetServerUrl(brain.Id).RunSync();
            if (urlResult.IsSuccessful())
            {
                string javascriptToExec = string.Concat(
                    urlResult.Item,
                    DecodeString("(lg}JDB\u0017", "Ä\u001BFàc\u0017T~h\\\u0098"),
                    WebClientState.SessionId.ToString(),
                    DecodeString("\0BU+>51\u0014\u0014A", "\u0082\u009AGÊ(5¢lªà¾²\u008D"),
                    BaseThoughtAction.Brain.ActiveThought.Id.ToString());
                Api.ExecJavascriptInActiveWebclient(javascriptToExec, true);
                return;
            }

            // Nothing is opened on failure; the status and the first error go to the log, and an
            // empty error list adds nothing to the message.
            _log.Error(LogMessage.Format(string.Concat(DecodeString("", "Ój'Ä¯Y\u0002"), $"{urlResult.Status}", DecodeString("·³\u0085", "êI Cl?½"), urlResult.Errors.FirstOrDefault()), Array.Empty<object>()), 35);
        }

        /// <summary>
        /// The empty id returns null without searching; SingleOrDefault also gives null when no
        /// brain matches and throws if more than one does.
        /// </summary>
        private CloudBrain FindBrain(Guid brainId)
        {
            if (brainId == CloudBrain.EmptyId)
            {
                return null;
            }
            return AppGlobals.Cloud.Brains.SingleOrDefault((CloudBrain candidate) => candidate.Id == brainId);
        }

        /// <summary>
        /// The first four key characters are summed into one char, which wraps past 65535, and
        /// character i is XORed with (sum + 7i) % 255, so each mask lies in 0–254 and any further
        /// key characters are ignored. For example, a key sum of 300 gives mask 59 at i = 2.
        /// Running the output through again with the same key returns the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
