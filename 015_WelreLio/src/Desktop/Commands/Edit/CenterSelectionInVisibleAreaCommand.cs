/*
 * Asks the view panel to center the current thought view's selection, passing in the visible
 * area's height. The command is enabled only when a thought view exists, has a selection and its
 * graph has selected nodes.
 */
using Xwt;
using WelreLio.Infrastructure;

namespace WelreLio.Desktop.Commands.Edit
{
    [CommandId("Edit.CenterSelectionInVisibleArea")]
    public class CenterSelectionInVisibleAreaCommand : CommandHandler
    {
        public override bool IsEnabled(CommandInfo info)
        {
            // The null check comes first because && short-circuits, so the selection members are
            // never read on a missing view.
            if (CurrentThoughtView != null && CurrentThoughtView.HasSelection &&
                CurrentThoughtView.CenteredView.ViewPanel.Graph.HasSelectedNodes)
            {
                return true;
            }

            return false;
        }

        private static readonly WelreLio.Infrastructure.ILogger Log = WelreLio.Infrastructure.LogProvider.For(Decode("AtFhCYV(c\u0010>\u0011\u0002\u0004\u0018\u000E«Ïü÷ÌÉÁÒÎê\u0088··\u0094\u0082\u009C¦\u0099hnqmIH@|R\u0015#\"1=\n\u00085\tçè", "\u0018*µ\u001Dú7"));
        protected override void Run(CommandInfo info)
        {
            // Only the visible area's height is passed; its width plays no part here.
            CurrentThoughtView.CenteredView.ViewPanel.CenterSelection(CurrentThoughtView
                .CenteredView.ViewControl.GetVisibleArea().Height);

        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
