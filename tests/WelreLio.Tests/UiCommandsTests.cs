using WelreLio.Desktop;
using WelreLio.Desktop.Commands;
using Xunit;

namespace WelreLio.Tests
{
    // No command class of the desktop compiles yet (each reaches UI types still out of the build), so the commands
    // here are the smallest ones built on the program's AppCommand; the command manager finds them as it finds the
    // program's own: by the name their attribute gives them.
    public class UiCommandsTests
    {
        [CommandId("Tests.Commands.Count")]
        public class CountCommand : AppCommand
        {
            public static int Runs;

            protected override void OnExecute(CommandContext context)
            {
                Runs++;
            }
        }

        [Command("Tests.Commands.ReadOnly")]
        public class ReadOnlyCommand : AppCommand
        {
            public static bool IsReadOnly = true;
            public static int Runs;

            public override bool CanExecute(CommandContext context)
            {
                return !IsReadOnly;
            }

            protected override void ExecuteCore(CommandContext context)
            {
                Runs++;
            }
        }

        [Fact]
        public void CommandManager_FindsACommandByItsAttribute_AndRunsItToItsHandler()
        {
            int before = CountCommand.Runs;

            Assert.IsType<CountCommand>(CommandManager.Get("Tests.Commands.Count"));
            Assert.Same(CommandManager.Get("Tests.Commands.Count"), CommandManager.Get<CountCommand>());
            Assert.True(CommandManager.Execute("Tests.Commands.Count", new CommandContext()));

            Assert.Equal(before + 1, CountCommand.Runs);
        }

        [Fact]
        public void CommandManager_RefusesACommandWhoseCanExecuteRuleSaysNo()
        {
            int before = ReadOnlyCommand.Runs;

            Assert.False(CommandManager.Execute("Tests.Commands.ReadOnly", new CommandContext()));
            Assert.False(CommandManager.Execute("Tests.Commands.Missing", new CommandContext()));

            Assert.Equal(before, ReadOnlyCommand.Runs);
        }
    }
}
