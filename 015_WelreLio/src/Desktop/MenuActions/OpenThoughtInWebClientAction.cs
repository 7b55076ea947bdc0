/*
 * Opens the current thought of the main window's brain in a web browser. If that brain's server is
 * the default one, the URL is built from the default web client address. Otherwise the address is
 * fetched from the accounts service, blocking until it answers, and a failure is logged instead.
 * In both cases the URL is the base address, fixed segments, the sync session's brain id and the
 * current thought id, joined in that order.
 */
using System;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Servers;
using WelreLio.Desktop.Data;
using WelreLio.Desktop.Helpers;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.MenuActions
{
    [Register("Thought.OpenThoughtInWebClient")]
    public class OpenThoughtInWebClientAction : OnlineMenuAction
    {
        private static readonly ILogger Log = LogManager.GetLogger(Decode("ë®¨\u0096©\u0083\u0080\u009EÙºc~\u007FoMY\u001EtQ(!24\u0005\u001BA9\ráåÆñÏÒÉÝÈ\u008A¤\u0086½½¥\u0081\u009D\u009Em~RwrKLZ_", ""));

        /// <summary>
        /// Offered only while online with a logged-in sync session, and only when the main window's
        /// brain id matches a known account brain.
        /// </summary>
        public override bool IsApplicableActionInstance(ActionContext context)
        {
            if (MenuAction.IsOnline && SyncSession.State == SyncState.LoggedIn)
            {
                return FindBrain(MenuAction.MainWindow.BrainId.Value) != null;
            }

            return false;
        }

        protected override void Execute(ActionContext context)
        {
            var brainId = MenuAction.MainWindow.BrainId;
            var brain = FindBrain(brainId.Value);

            // Single throws unless exactly one registered server has the brain's ServerKey, so
            // duplicate or missing server entries stop the action here.
            var server = (ServerEntry)DesktopApp.Accounts.GetServers()
                .Single(candidate => ((ServerEntry)candidate).Key == brain.ServerKey);

            // The default server needs no lookup: its web client address is a constant on Server.
            if (server.Key == Server.DefaultServerKey)
            {
                var parts = new[]
                {
                    Server.DefaultWebClientUrl,
                    Decode("", ""),
                    SyncSession.BrainId.ToString(),
                    Decode("", "¸©É\u0088Ijä>3\u007Fk#\u000B"),
                    ((LocalBrain)MenuAction.Brain).CurrentThought.Id.ToString(),
                };

                Browser.Open(string.Concat(parts), true);
                return;
            }

            // Wait blocks the calling thread until the accounts service returns the web client URL
            // for this brain.
            var result = DesktopApp.Accounts.GetWebClientUrl(brain.Id).Wait();
            if (result.IsSuccess())
            {
                var parts = new[]
                {
                    result.Item,
                    Decode("h,'=\n\u0004\u0002W", "ÒG]Ï'\u0097"),
                    SyncSession.BrainId.ToString(),
                    Decode("", ";'Å\u001DmúPi"),
                    ((LocalBrain)MenuAction.Brain).CurrentThought.Id.ToString(),
                };

                Browser.Open(string.Concat(parts), true);
                return;
            }

            // Reached only when the URL request failed; the log text carries the result status
            // followed by the first error, if any.
            Log.Error(LogText.Format(string.Concat(
                "Error[",
                $"{result.Status}",
                Decode("°º¾", ")\u0099{R÷»Q&*õË"),
                result.Errors.FirstOrDefault())), 35);
        }

        /// <summary>
        /// Short-circuits NoBrainId to null without searching. SingleOrDefault returns null when no
        /// account brain matches and throws if several do.
        /// </summary>
        private BrainInfo FindBrain(Guid brainId)
        {
            return (brainId == BrainInfo.NoBrainId)
                ? null
                : DesktopApp.Accounts.Brains
                    .SingleOrDefault(candidate => candidate.Id == brainId);
        }

        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the
        /// first four key characters.
        /// </summary>
        private static string Decode(string data, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
