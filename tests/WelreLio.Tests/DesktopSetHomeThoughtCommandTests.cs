using System;
using WelreLio.Desktop.Commands;
using Xunit;

namespace WelreLio.Tests
{
    // Brain.SetHomeThought (Desktop/Commands/Brain.SetHomeThought.cs), run through its own class on the brain window
    // and the main view in front.
    [Collection("Chosen brain and desktop")] // the commands' brain and session are one shared store
    public class DesktopSetHomeThoughtCommandTests
    {
        private sealed class WindowDouble : IMainView, IThoughtActivator
        {
            public IMainViewState State => null;
            public void ActivateThought(Guid thoughtId, bool select, object origin) { }
        }

        // Only a normal thought of a brain the user may edit, that is not the home thought already, is made the home thought
        // (by the main view, on the brain of the window in front).
        [Fact]
        public void SetHomeThought_RunsOnlyForANormalThoughtOfAnEditableBrainThatIsNotHomeYet()
        {
            var thought = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), Kind = WelreLio.Core.Model.ThoughtKind.Normal };
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid(), ActiveThought = thought };
            var model = new WelreLio.Model.Brain();
            model.Info.Access = WelreLio.Model.BrainAccess.Owner;
            var session = new WelreLio.Model.BrainSession();
            session.Open(model, null, false);
            var window = new WindowDouble();
            try
            {
                AppCommand.Brain = brain;
                AppCommand.ActiveSession = session;
                AppCommand.MainView = window;
                AppCommand.BrainWindow = window;
                var command = WelreLio.Desktop.CommandManager.Get<SetHomeThoughtCommand>();

                thought.Kind = WelreLio.Core.Model.ThoughtKind.Type;
                Assert.False(command.Run(new CommandContext()));
                thought.Kind = WelreLio.Core.Model.ThoughtKind.Normal;
                model.Info.Access = WelreLio.Core.Enums.AccessRole.Reader;
                Assert.False(command.Run(new CommandContext()));
                model.Info.Access = WelreLio.Model.BrainAccess.Owner;
                Assert.True(command.Run(new CommandContext()));
                Assert.Equal(thought.Id, brain.HomeThoughtId);
                Assert.False(command.Run(new CommandContext()));
            }
            finally
            {
                AppCommand.Brain = null;
                AppCommand.ActiveSession = null;
                AppCommand.MainView = null;
                AppCommand.BrainWindow = null;
            }
        }
    }
}
