using System;
using System.Collections.Generic;
using WelreLio.Design;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    // 015 Desktop/Commands/Media*Command.cs: the media commands act on the player of the media panel that the main window's
    // attachment viewer shows, and only while that panel has a media file loaded.
    public class DesktopMediaCommandsTests
    {
        [Fact]
        public void MediaCommands_RunOnlyOnLoadedMediaAndDriveItsPlayer()
        {
            var area = App.MainWindow.ContentArea;
            var player = new PlayerDouble { TotalDuration = TimeSpan.FromSeconds(60), CurrentTime = TimeSpan.FromSeconds(5) };
            try
            {
                area.AttachmentViewer = new AttachmentViewerArea { MediaPanel = new MediaPanelView { Player = player } };
                Assert.False(CommandManager.Execute("Media.PlayPause", new CommandContext()));

                area.AttachmentViewer.MediaPanel.MediaPath = "/music/song.mp3";
                Assert.True(CommandManager.Execute("Media.PlayPause", new CommandContext()));
                Assert.True(player.Playing);
                Assert.True(CommandManager.Execute("Media.Back10Seconds", new CommandContext()));
                Assert.Equal(new List<double> { 0 }, player.Positions);
            }
            finally
            {
                area.AttachmentViewer = null;
            }
        }

        // Media.Open stops the player before the media file goes to the system's player (through the container's viewer).
        [Fact]
        public void MediaOpen_StopsThePlayerFirst()
        {
            var area = App.MainWindow.ContentArea;
            var player = new PlayerDouble();
            player.Play();
            try
            {
                area.AttachmentViewer = new AttachmentViewerArea { MediaPanel = new MediaPanelView { Player = player, MediaPath = "/no/such/film.mp4" } };
                Assert.True(CommandManager.Execute("Media.Open", new CommandContext()));
                Assert.True(player.Stopped);
            }
            finally
            {
                area.AttachmentViewer = null;
            }
        }

        // The macOS media player view (004 MediaPlayerView) as the panel's player: Media.PlayPause plays and pauses the file
        // loaded on it, and Media.Back10Seconds takes it back within the media (to its start here: the stand-in reads no
        // duration).
        [Fact]
        public void MediaCommands_DriveTheMacPlayerView()
        {
            var area = App.MainWindow.ContentArea;
            string file = System.IO.Path.GetTempFileName();
            IMediaPlayer player = new LorroTo.MediaPlayerView();
            try
            {
                player.Load(file);
                player.GoToPosition(5);
                area.AttachmentViewer = new AttachmentViewerArea { MediaPanel = new MediaPanelView { Player = player, MediaPath = file } };
                Assert.True(CommandManager.Execute("Media.PlayPause", new CommandContext()));
                Assert.True(player.Playing);
                Assert.True(CommandManager.Execute("Media.Back10Seconds", new CommandContext()));
                Assert.Equal(TimeSpan.Zero, player.CurrentTime);
                Assert.True(CommandManager.Execute("Media.PlayPause", new CommandContext()));
                Assert.False(player.Playing);
            }
            finally
            {
                area.AttachmentViewer = null;
                System.IO.File.Delete(file);
            }
        }

        class PlayerDouble : IMediaPlayer
        {
            public List<double> Positions { get; } = new List<double>();
            public bool Playing { get; private set; }
            public TimeSpan CurrentTime { get; set; }
            public TimeSpan TotalDuration { get; set; }
            public void Play() => Playing = true;
            public void Pause() => Playing = false;
            public void GoToPosition(double position) => Positions.Add(position);
            public void Load(string filePath) { }
            public bool Stopped { get; private set; }
            public void Stop() => Stopped = true;
            public void Reset() { }
            public void Unload() { }
            public void SetVolumeMarker(double value) { }
            public TimeSpan CurrentDuration => TotalDuration;
            public bool HasRandomSeekPosition => true;
            public HashSet<string> MediaExtensions { get; } = new HashSet<string>();
            public EventHandler PlayingChangedHandler { get; set; }
            public double Progress => 0;
            public bool HasAnyMedia => true;
        }
    }
}
