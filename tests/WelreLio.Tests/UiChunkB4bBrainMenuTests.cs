using System;
using System.Collections.Generic;
using ValviDex.Logic;
using ValviDex.Logic.BrainContextualMenuEntries;
using Xunit;

namespace WelreLio.Tests
{
    // The brain list's context menu (ValviDex.Logic.BrainContextualMenuEntries): an entry runs through its base, which asks
    // its rules first.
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
                Assert.True(App.BrainPreferences.IsHidden(brain.BrainId, brain.AccessorId));
                Assert.Equal(1, desktop.Updates);
                Assert.Equal(1, desktop.Refreshes);

                desktop.Hidden = true;
                Assert.True(entry.IsChecked(context));
                Assert.True(entry.Run(context));
                Assert.False(App.BrainPreferences.IsHidden(brain.BrainId, brain.AccessorId));
            }
            finally
            {
                BrainContextualMenuEntry.SelectedBrain = null;
                DesktopApp.Current = null;
            }
        }

        private sealed class BrainDouble : IListBrain
        {
            public Guid BrainId { get; } = Guid.NewGuid();
            public Guid AccessorId { get; } = Guid.NewGuid();
            public bool IsNewBrainPlaceholder => false;
        }

        private sealed class DesktopDouble : IDesktopApp, IBrainsPanel
        {
            public bool Hidden;
            public int Updates;
            public int Refreshes;
            public IBrainTabs Tabs => null;
            public IBrainsPanel BrainsPanel => this;
            public bool IsHiddenBrain(IListBrain brain) => Hidden;
            public bool IsFavoriteBrain(Guid brainId) => false;
            public void UpdateBrainList() => Updates++;
            public bool EnsureBrainAvailable(Guid accessorId, Guid brainId, bool silent) => true;
            public void OpenBrainInNewWindow(IListBrain brain) { }
            public void Refresh() => Refreshes++;
        }
    }
}
