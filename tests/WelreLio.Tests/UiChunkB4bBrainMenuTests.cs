using System;
using System.Collections.Generic;
using ValviDex.Logic;
using ValviDex.Logic.BrainContextualMenuEntries;
using Xunit;

namespace WelreLio.Tests
{
    // The brain list's context menu (ValviDex.Logic.BrainContextualMenuEntries): an entry runs through its base, which asks
    // its rules first.
    [Collection("Chosen brain and desktop")] // the brain list's chosen brain and the desktop are one shared store
    public class UiChunkB4bBrainMenuTests
    {
        // Brain.HideBrain needs a chosen brain; run, it flips the brain's hidden mark in the app's brain-list preferences and
        // reads the list again; its check mark is the desktop's answer.
        [Fact]
        public void HideBrain_TogglesTheHiddenMarkAndRefreshesTheList()
        {
            var entry = new HideBrainEntry();
            var context = new MenuEntryContext();
            var desktop = new DesktopDouble();
            var brain = new BrainDouble();
            try
            {
                BrainContextualMenuEntry.SelectedBrain = null;
                DesktopApp.Current = desktop;
                Assert.False(entry.Run(context));
                Assert.Equal(0, desktop.Updates);

                BrainContextualMenuEntry.SelectedBrain = brain;
                Assert.True(entry.Run(context));
                Assert.True(App.BrainPreferences.IsHidden(brain.BrainId, brain.UserId));
                Assert.Equal(1, desktop.Updates);
                Assert.Equal(1, desktop.Refreshes);

                desktop.Hidden = true;
                Assert.True(entry.IsChecked(context));
                Assert.True(entry.Run(context));
                Assert.False(App.BrainPreferences.IsHidden(brain.BrainId, brain.UserId));
            }
            finally
            {
                BrainContextualMenuEntry.SelectedBrain = null;
                DesktopApp.Current = null;
            }
        }

        private sealed class BrainDouble : WelreLio.Commands.IListedBrain
        {
            public Guid BrainId { get; } = Guid.NewGuid();
            public Guid UserId { get; } = Guid.NewGuid();
            public bool IsOpen => false;
            public bool IsOffline => false;
            public bool HasRemoteAccess => true;
        }

        private sealed class DesktopDouble : WelreLio.Commands.IBrainDesktop, WelreLio.Commands.IBrainDesktopList
        {
            public bool Hidden;
            public int Updates;
            public int Refreshes;
            public WelreLio.Commands.IBrainDesktopTabs Tabs => null;
            public WelreLio.Commands.IBrainDesktopList BrainList => this;
            public WelreLio.Commands.IBrainLauncher Launcher => null;
            public bool CanOpenBrain(Guid userId, Guid brainId, bool silent) => true;
            public void OpenInNewWindow(WelreLio.Commands.IListedBrain brain, object location, object bounds) { }
            public bool IsHidden(WelreLio.Commands.IListedBrain brain) => Hidden;
            public bool IsFavorite(Guid brainId) => false;
            public void Reload() => Updates++;
            public WelreLio.Commands.IBrainListFilter Filter => null;
            public void Refresh() => Refreshes++;
        }
    }
}
