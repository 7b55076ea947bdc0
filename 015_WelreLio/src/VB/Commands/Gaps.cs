// Join: the commands of WelreLio.VB.Commands ([Command("Application.Tutorials")] class ... : Command, overriding
// CanExecute / Execute (ICommandContext) and Description, importing WelreLio.VB.Commands.CommandContext) are the
// desktop's commands under other names: their base is the desktop's AppCommand (the command manager registers them
// under their names), their context the core's CommandContext. Their Util.OpenUrl is the launcher WebLauncher.OpenUrl
// (the namespace WelreLio.Util hides any other Util from them). Declared nowhere else.
global using ICommandContext = WelreLio.CommandContext;

namespace WelreLio.VB.Commands.CommandContext
{
}

namespace WelreLio.VB.Commands
{
    public abstract class Command : WelreLio.Desktop.Commands.AppCommand
    {
    }

    public static class Util
    {
        public static bool OpenUrl(string url, bool external) => WebLauncher.OpenUrl(url, external);
    }
}
