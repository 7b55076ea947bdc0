using System;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // App.Brain is one shared store
    public class DesktopRemoveWallpaperAndSelectAllActionsTests
    {
        // Thought.RemoveDynamicWallpaper (the action) is enabled on a type thought that has a wallpaper, but the wallpaper actions
        // are a Pro feature: unlicensed, running it is refused and the type keeps its wallpaper.
        [Fact]
        public void RemoveDynamicWallpaperAction_RefusedWithoutPro()
        {
            var type = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), Kind = WelreLio.Core.Model.ThoughtKind.Type, WallpaperPath = "wall.png" };
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid(), ActiveThought = type };
            brain.GetThoughts().Add(type);
            try
            {
                App.Brain = brain;
                var action = new WelreLio.Desktop.Actions.RemoveDynamicWallpaperAction();
                var parameters = new WelreLio.Desktop.Actions.ActionParameters();

                Assert.True(action.IsEnabled(parameters));
                Assert.False(action.Run(parameters));
                Assert.Equal("wall.png", type.WallpaperPath);
            }
            finally
            {
                App.Brain = null;
            }
        }

        // Edit.SelectAll (the action), with no text view or notes panel in front, selects every thought of the brain the
        // window's controller shows.
        [Fact]
        public void SelectAllAction_SelectsEveryThoughtOfTheBrainInFront()
        {
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid() };
            var a = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid() };
            var b = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid() };
            brain.GetThoughts().Add(a);
            brain.GetThoughts().Add(b);
            var controller = new WelreLio.Controllers.BrainController(brain);
            try
            {
                WelreLio.Desktop.Actions.ActionBase.Controller = controller;
                var action = new WelreLio.Desktop.Actions.SelectAllAction();

                Assert.True(action.Run(new WelreLio.Desktop.Actions.KeyboardHandlingResult()));
                Assert.Equal(new[] { a.Id, b.Id }, controller.Selection.SelectedIds);
            }
            finally
            {
                WelreLio.Desktop.Actions.ActionBase.Controller = null;
            }
        }
    }
}
