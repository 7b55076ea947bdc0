using System;
using System.Collections.Generic;
using WelreLio.Commands;
using WelreLio.Commands.Brains;
using Xunit;

namespace WelreLio.Tests
{
    // The brain-list commands of WelreLio.Commands.Brains: a command runs through its base (Run), which asks its rules first.
    [Collection("Chosen brain and desktop")] // the brain list's chosen brain and the desktop are one shared store
    public class UiBrainCommandsTests
    {
        // A brain kept on the server only is not opened while the app is downloading it.
        [Fact]
        public void OpenBrain_RefusesAServerBrainWhileItIsDownloading()
        {
            var desktop = new DesktopDouble();
            var brain = new BrainDouble { Location = BrainLocation.ServerOnly };
            var downloads = new DownloadsDouble();
            try
            {
                BrainCommand.ActiveDesktop = desktop;
                BrainCommand.SelectedBrain = brain;
                AppServices.BrainDownloads = downloads;
                downloads.Downloading.Add(brain.BrainId);
                Assert.False(new OpenBrain().Run(new CommandContext()));
                Assert.Empty(desktop.Opened);

                downloads.Downloading.Clear();
                Assert.True(new OpenBrain().Run(new CommandContext()));
                Assert.Equal(new[] { brain.BrainId }, desktop.Opened);
            }
            finally
            {
                AppServices.BrainDownloads = null;
                BrainCommand.ActiveDesktop = null;
                BrainCommand.SelectedBrain = null;
            }
        }

        private sealed class BrainDouble : IListedBrain
        {
            public Guid BrainId { get; } = Guid.NewGuid();
            public Guid UserId { get; } = Guid.NewGuid();
            public bool IsOpen => false;
            public bool IsOffline => false;
            public bool HasRemoteAccess => true;
            public BrainLocation Location { get; set; }
        }

        private sealed class DownloadsDouble : IBrainDownloads
        {
            public readonly List<Guid> Downloading = new List<Guid>();
            public bool IsDownloading(IListedBrain brain) => Downloading.Contains(brain.BrainId);
        }

        private sealed class DesktopDouble : IBrainDesktop, IBrainDesktopTabs
        {
            public readonly List<Guid> Prepared = new List<Guid>();
            public readonly List<Guid> Opened = new List<Guid>();
            public IBrainDesktopTabs Tabs => this;
            public IBrainDesktopList BrainList => null;
            public bool CanOpenBrain(Guid userId, Guid brainId, bool silent) { Prepared.Add(brainId); return true; }
            public void OpenInNewWindow(IListedBrain brain, object location, object bounds) { }
            public void OpenInNewTab(IListedBrain brain, bool select) { }
            public void Open(IListedBrain brain) => Opened.Add(brain.BrainId);
        }
    }
}
