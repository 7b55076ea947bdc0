using Xunit;

namespace WelreLio.Tests
{
    // The commands of chunk C's command folder (_x_xx_xxxxxxx__xxxx__x__/_xxx_xxxx_xxxxx_x__x___) derive from the desktop's
    // command base under a scrambled name and override its rules under scrambled names.
    [Collection("Chosen brain and desktop")] // AppCommand.ActiveSession is shared
    public class UiChunkC8CommandTests
    {
        // Brain.RemoveBrainIcon of the active session (the desktop command; its scrambled copy CT_RemoveBrainIcon is listed out) is shown only while the active
        // session's brain is writable, owned and has an icon.
        [Fact]
        public void RemoveBrainIcon_IsShownOnlyForAnOwnedBrainWithAnIcon()
        {
            var brain = new WelreLio.Model.Brain();
            var session = new WelreLio.Model.BrainSession();
            session.Open(brain, null, false);
            var services = WelreLio.App.Services;
            try
            {
                // the session service the command opens to read the icon, as the start registers it
                WelreLio.App.Services = new TinyIoC.TinyIoCContainer();
                WelreLio.App.Services.Register<WelreLio.Model.IBrainSession>(new WelreLio.Model.BrainSession());
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = session;
                var command = WelreLio.Desktop.CommandManager.Get<WelreLio.Desktop.Commands.RemoveBrainIconCommand>();
                brain.Info.Access = WelreLio.Model.BrainAccess.Owner;
                Assert.False(command.IsVisible(new CommandContext()));

                brain.IconPath = "icon.png";
                Assert.True(command.IsVisible(new CommandContext()));

                brain.IsReadOnly = true;
                Assert.False(command.IsVisible(new CommandContext()));
            }
            finally
            {
                WelreLio.App.Services = services;
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = null;
            }
        }
    }
}
