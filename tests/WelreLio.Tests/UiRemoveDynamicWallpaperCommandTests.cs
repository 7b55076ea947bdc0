using System;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // the commands' brain and session are one shared store
    public class UiRemoveDynamicWallpaperCommandTests
    {
        // Thought.RemoveDynamicWallpaper, found in the command manager, clears the wallpaper of the active type while dynamic
        // wallpapers are on and the brain may be edited (not read-only, owned); a read-only brain keeps it.
        [Fact]
        public void CommandManager_RemoveDynamicWallpaperClearsTheTypesWallpaperOfAnEditableBrain()
        {
            var type = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), Kind = WelreLio.Core.Model.ThoughtKind.Type, WallpaperPath = "wall.png" };
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid(), ActiveThought = type };
            brain.GetThoughts().Add(type);
            var model = new WelreLio.Model.Brain { IsReadOnly = true };
            model.Info.Access = WelreLio.Model.BrainAccess.Owner;
            var session = new WelreLio.Model.BrainSession();
            session.Open(model, null, false);
            try
            {
                WelreLio.Desktop.Commands.AppCommand.Brain = brain;
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = session;
                WelreLio.Desktop.Commands.AppSettings.DynamicWallpaperEnabled = true;
                var command = WelreLio.Desktop.CommandManager.Get<WelreLio.Desktop.Commands.RemoveDynamicWallpaperCommand>();

                Assert.False(command.Run(new CommandContext()));
                Assert.Equal("wall.png", type.WallpaperPath);

                model.IsReadOnly = false;
                Assert.True(command.Run(new CommandContext()));
                Assert.Null(type.WallpaperPath);
            }
            finally
            {
                WelreLio.Desktop.Commands.AppCommand.Brain = null;
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = null;
                WelreLio.Desktop.Commands.AppSettings.DynamicWallpaperEnabled = false;
            }
        }
    }
}
