using System;
using WelreLio.Desktop.Commands;
using Xunit;

namespace WelreLio.Tests
{
    // Thought.RememberThought (Desktop/Commands/RememberThoughtCommand.cs), run by its name through the command manager on the
    // brain in front.
    [Collection("Chosen brain and desktop")] // the commands' brain and session are one shared store
    public class DesktopRememberThoughtCommandTests
    {
        private sealed class PlexDouble : WelreLio.Core.IBrainPlex
        {
            public int Refreshes;
            public void Refresh() => Refreshes++;
        }

        // A forgotten thought of a brain the user may edit is remembered and the plex shown is refreshed; a reader can't, and
        // a thought that is not forgotten is left alone.
        [Fact]
        public void RememberThought_RemembersAForgottenThoughtOfAnEditableBrainAndRefreshesThePlex()
        {
            var thought = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), ForgottenDateTime = DateTime.UtcNow };
            var plex = new PlexDouble();
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid(), ActiveThought = thought, Plex = plex };
            thought.BrainId = brain.Id;
            brain.GetThoughts().Add(thought);
            var model = new WelreLio.Model.Brain();
            model.Info.Access = WelreLio.Core.Enums.AccessRole.Reader;
            var session = new WelreLio.Model.BrainSession();
            session.Open(model, null, false);
            try
            {
                AppCommand.Brain = brain;
                AppCommand.ActiveSession = session;

                Assert.False(WelreLio.Desktop.CommandManager.Execute("Thought.RememberThought", new CommandContext()));
                model.Info.Access = WelreLio.Model.BrainAccess.Owner;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Thought.RememberThought", new CommandContext()));
                Assert.Null(thought.ForgottenDateTime);
                Assert.Equal(1, plex.Refreshes);
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Thought.RememberThought", new CommandContext()));
            }
            finally
            {
                AppCommand.Brain = null;
                AppCommand.ActiveSession = null;
            }
        }
    }
}
