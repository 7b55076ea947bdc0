using System;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // the commands' brain and session are one shared store
    public class DesktopWallpaperCommandTests
    {
        // Thought.SetDynamicWallpaper asks for an image of the active type's brain (the image filter of this system); when the
        // dialog is cancelled the type keeps its wallpaper.
        [Fact]
        public void SetDynamicWallpaper_CancelledDialogKeepsTheWallpaper()
        {
            var type = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), Kind = WelreLio.Core.Model.ThoughtKind.Type, WallpaperPath = "wall.png" };
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid(), ActiveThought = type };
            brain.GetThoughts().Add(type);
            var model = new WelreLio.Model.Brain();
            model.Info.Access = WelreLio.Model.BrainAccess.Owner;
            var session = new WelreLio.Model.BrainSession();
            session.Open(model, null, false);
            try
            {
                WelreLio.Desktop.Commands.AppCommand.Brain = brain;
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = session;
                WelreLio.Desktop.Commands.AppSettings.DynamicWallpaperEnabled = true;
                var command = WelreLio.Desktop.CommandManager.Get<WelreLio.Desktop.Commands.SetDynamicWallpaperCommand>();

                Assert.True(command.Run(new CommandContext()));
                Assert.Equal("wall.png", type.WallpaperPath);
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
