/*
 * Adds a right-click command that opens the selected thought in a web browser when the map is
 * cloud-synced. CanEvaluate checks cloud sync, a right-click selection and that the selected id
 * resolves to a thought. EvaluateImpl then resolves the same thought again and finds its server.
 * The URL is built from either the default server URL or the connection's web URL, followed by the
 * active tab guid and the brain id. If the web URL lookup fails, it logs the status and the first
 * error instead of opening anything.
 */
using System;
using System.Linq;

namespace WelreLio.Desktop.DesktopApplication.Expressions.Knowledge.Thought
{
    [Expression("Thought.OpenThoughtInWebClient")]
    public class OpenThoughtInWebClientExpression : ConceptMapExpression
    {
        public override bool CanEvaluate(ExpressionContext expressionContext)
        {
            // The && chain short-circuits, so the thought lookup runs only for cloud-synced,
            // right-click selections.
            return IsCloudSynced && SelectionInfo.Type == SelectionType.RightClick
                && GetParentThought(ParentWindow.SelectedThoughtId.Value) != null;
        }

        protected override void EvaluateImpl(ExpressionContext childContext)
        {
            var guid = ParentWindow.SelectedThoughtId.Value;
            var thought = GetParentThought(guid);

            // Single throws unless exactly one registered server matches the thought's ServerId.
            var server = AppState.MindMap.GetServers().Single(info => info.ServerId == thought.ServerId);

            // The default server skips the connection lookup entirely and uses the fixed default
            // URL as the base.
            if (server.ServerId == ServerInfo.DefaultServerId)
            {
                Launcher.OpenUrl(string.Concat(
                    ServerInfo.DefaultServerUrl,
                    Decrypt("", "ÑÎ\u0013\u0097"),
                    SelectionInfo.ActiveTabGuid.ToString(),
                    Decrypt("QñäüïÆÀÛÅ\u0092", "ß±a\u008BÆ2ÎIW"),
                    Brain.Details.Id.ToString()), true);
                return;
            }

            var webUrl = AppState.MindMap.GetConnection(thought.Id).GetWebUrl();

            // Only a successful result has a usable Item; any other status falls through to the
            // log call below.
            if (webUrl.IsSuccess())
            {
                Launcher.OpenUrl(string.Concat(
                    webUrl.Item,
                    Decrypt("", ">L¬\u000EíBâ¤"),
                    SelectionInfo.ActiveTabGuid.ToString(),
                    Decrypt("", "es9Bd´q9\u0096ºz?ò\u0003"),
                    Brain.Details.Id.ToString()), true);
                return;
            }

            // FirstOrDefault gives null when there are no errors, and string.Concat treats that
            // null as empty.
            Logger.Log(LogMessage.Create(string.Concat("Uknown single node type! ", $"{webUrl.Status}",
                Decrypt("\u009Cîê", "\u0090¥)]Íwð"), webUrl.Errors.FirstOrDefault()), Array.Empty<object>()), 35);
        }

        /// <summary>
        /// Returns null for the empty id or when no thought matches; SingleOrDefault throws if two
        /// thoughts share the id.
        /// </summary>
        private ThoughtInfo GetParentThought(Guid thoughtId)
        {
            if (thoughtId == ThoughtInfo.EmptyId)
            {
                return null;
            }

            return AppState.MindMap.Thoughts.SingleOrDefault(x => x.Id == thoughtId);
        }

        /// <summary>
        /// XORs each char with (seed + 7*i) % 255, where seed is the sum of the first four key
        /// chars cut to 16 bits. For example, a seed of 10 masks chars 0, 1 and 2 with 10, 17 and
        /// 24. The key must have at least four chars, and later key chars are ignored. Running it
        /// twice with the same key restores the input.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        static readonly ILogger Logger = LogManager.CreateLogger("Thought.OpenThoughtInWebClient");
    }
}
