/*
 * Opens the active thought in the web client of the cloud server. Visibility needs a connection,
 * an online session and an account brain matching the main window's cloud brain id. Execute
 * repeats that lookup and finds the one server owning that brain. Only for the cloud server does
 * it open a URL built from the cloud web address, the session's brain id and the active thought's
 * id; any other server is logged as an error with its address.
 */
using System;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Accounts;
using WelreLio.Sys.Diagnostics;

namespace WelreLio.Commands.ThoughtContextSpecific
{
    /// <summary>Open in browser the selected thought</summary>
    [CommandId("Thought.OpenThoughtInWebClient")]
    public class OpenThoughtInWebClient : AppCommand
    {
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", ""));

        /// <inheritdoc/>
        public override bool IsVisible(CommandContext context)
        {
            return IsConnected && Session.Mode == SessionMode.Online
                && FindBrain(MainWindow.CloudBrainId.Value) is not null;
        }

        /// <inheritdoc/>
        protected override void Execute(CommandContext context)
        {
            BrainInfo brain = FindBrain(MainWindow.CloudBrainId.Value)!;
            // LINQ Single throws when no server, or more than one server, carries the brain's
            // server id, so the account list must hold exactly one match.
            ServerInfo server = DesktopApp.Accounts.GetServers().Single(candidate => candidate.Id == brain.ServerId);
            if (server.Id == ServerInfo.CloudServerId)
            {
                // The URL has five parts in order: the cloud web base, a decoded fragment, the
                // session brain id, a second decoded fragment and the active thought id. The
                // trailing true goes through to LinkHelper unchanged.
                LinkHelper.OpenUrl(ServerInfo.CloudWebUrl + Decode("&930\u000E\u0014A", "n\u001AèÒ¬Mi\u0003¬W") + Session.BrainId.ToString() + Decode("^\u000C\u0017éøóóÖÚ\u009F", "\u000C\u0010fî\u0096Ò2Y¹") + Brain.ActiveThought.Id.ToString(), true);
            }
            else
            {
                // The server address is appended to the decoded message before LogText.Format,
                // which gets an empty argument array; 27 is passed along as is.
                Logger.Error(LogText.Format(Decode("RyqHB@\u001B4 5 ~\u000C\u0002S\u0018óçøåøÖ\u008BÐÜ£¦»¦¹Ã\u009E\u0099\u0091s'gf<MEE\u0018K.(t+\u0010\u0006\u0014\u0002\u001Dñåüô\u0081ÍÁÒÍ«¢¼\u00ADÚÇ", "") + server.Address, Array.Empty<object>()), 27);
            }
        }

        private BrainInfo? FindBrain(Guid brainId)
        {
            // The NoneId value returns null without scanning the account brains.
            if (brainId == BrainInfo.NoneId)
            {
                return null;
            }

            // SingleOrDefault yields null when no brain matches but throws when two brains share
            // the id.
            return DesktopApp.Accounts.Brains.SingleOrDefault(candidate => candidate.Id == brainId);
        }

        /// <summary>
        /// This is the same routine as in the other commands: each character is XORed with (seed +
        /// 7 × position) % 255, where seed is the char sum of the key's first four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int position = 0; position < characters.Length; position++)
            {
                int mask = (seed + position * 7) % 255;
                characters[position] = (char)(characters[position] ^ mask);
            }
            return new string(characters);
        }
    }
}
