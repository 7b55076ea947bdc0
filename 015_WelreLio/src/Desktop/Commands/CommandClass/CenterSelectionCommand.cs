/*
 * Centres the current network-view selection within the visible area. The command is offered only
 * when a plex is present, its view HUD flag is set and the selection holds items.
 */
using WelreLio.Diagnostics.Logging;

namespace WelreLio.Desktop.Commands.CommandClass
{
    [CommandRelation("Edit.CenterSelectionInVisibleArea")]
    public class CenterSelectionCommand : NavigationGenericCommand
    {
        private static readonly ILogger logger = LogManager.CreateLogger(Decrypt("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É\u00AD\u009A\u0091ij|}S\tmPR7/#\u000B:\n\u0008\u0017\u000FëæþÞðóÅÀÓ£¤ª\u0097¯\u0081\u008A", "¾ndå\u0010:\u008Dâ]"));

        public override bool MatchesArguments(CommandArgumentZoneArray sourceArguments)
        {
            // The conditions are checked left to right with short-circuiting, so a null Plex
            // returns false before any of its members are read.
            if (Plex != null && Plex.PlexViewHud && Plex.NetworkViewHud.SelectionMgr.Selection.HasItems)
                return true;
            return false;
        }

        protected override void ExecuteCommand(CommandArgumentZoneArray args)
        {
            // The viewer's client height is passed as the vertical extent to centre the selection
            // within.
            Plex.NetworkViewHud.SelectionMgr.CenterSelection(Plex.NetworkViewHud.Viewer
                .GetClientSize().Height);
        }

        /// <summary>
        /// Reads only the first four key characters and sums them into a 16-bit seed. Each
        /// character i is XORed with (seed + 7i) % 255, so a seed of 300 gives masks 45, 52 and 59
        /// for i = 0, 1 and 2. Running it twice restores the input.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
