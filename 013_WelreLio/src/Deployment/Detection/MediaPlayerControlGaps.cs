// Join: the Windows media player (MediaPlayerControl.cs, on WPF's MediaElement) as the player contract that the media
// commands call (015 Design/WidgetHelper.cs IMediaPlayer), met as the macOS media view meets it (004
// Gaps/MediaPlayerViewGaps.cs): the control holds the player under other names (Open, Clear, SeekTo, IsPlaying, Position,
// Duration, SupportedExtensions); these hand on to them. The contract's other members, as the macOS view writes them: Reset
// goes back to the start, paused; the volume marker is the player's volume; the current duration is the loaded media's; any
// position can be sought while a file is loaded; progress is the part played, 0 to 1; the playing-changed handler is told
// when the player plays, pauses or stops through the contract.
using System;
using System.Collections.Generic;

namespace WelreLio.Deployment.Detection {
	sealed partial class MediaPlayerControl {
		public EventHandler PlayingChangedHandler { get; set; }

		void IMediaPlayer.Load(string filePath) => Open(filePath);

		void IMediaPlayer.Unload() => Clear();

		bool IMediaPlayer.Playing => IsPlaying;

		void IMediaPlayer.GoToPosition(double position) => SeekTo(position);

		TimeSpan IMediaPlayer.CurrentTime => Position;

		TimeSpan IMediaPlayer.TotalDuration => Duration;

		TimeSpan IMediaPlayer.CurrentDuration => Duration;

		bool IMediaPlayer.HasAnyMedia => mediaElement.Source != null;

		bool IMediaPlayer.HasRandomSeekPosition => mediaElement.Source != null;

		HashSet<string> IMediaPlayer.MediaExtensions => SupportedExtensions;

		double IMediaPlayer.Progress => Duration > TimeSpan.Zero ? Position.TotalSeconds / Duration.TotalSeconds : 0;

		void IMediaPlayer.SetVolumeMarker(double value) => mediaElement.Volume = value;

		void IMediaPlayer.Play() => ChangePlaying(Play);

		void IMediaPlayer.Pause() => ChangePlaying(Pause);

		void IMediaPlayer.Stop() => ChangePlaying(Stop);

		void IMediaPlayer.Reset() {
			ChangePlaying(Pause);
			if (mediaElement.Source != null)
				SeekTo(0);
		}

		void ChangePlaying(Action change) {
			change();
			PlayingChangedHandler?.Invoke(this, EventArgs.Empty);
		}
	}
}

// Gap: the names MediaPlayerControl.cs calls that nobody declares under them (in the file's own namespace, as its copies
// beside it, FileTypeAccessor.cs and SingleInstancePipe.cs, call them too):
// - LogManager and MessageFormatter: the logger factory and message format of the logging namespace the file imports (014
//   Sys/Logging/ScrambledLoggingNamespaces.cs _xx_x_xxxxxxxx__x__x and _xx_xxxx__x_xxx__x______, the same calls by name).
// - PlayerCoordinator.TimeoutInvoke(milliseconds, action): the UI loop's timer that ends the first-frame preview
//   (its callback returns false, not to run again): Xwt's TimeoutInvoke, as the menus of 015 ____xxxxx_x_xxx___x__x_ call the
//   same name with the same callback.
// - AppEnvironment._x_xxx_x_x_____x_xxxxx cast to PlatformHost: the app's settings as the Windows host's, whose flag
//   ____x_x_xx_x_x__x_xx___x skips the first-frame preview of an opened video (the 006 copy of this player,
//   _xxxx_x_x_x_xx_xxx____x.cs, reads it from the Windows desktop settings, 010 _xx_x_____x___x/_xx_xx_x____xx______xxx_.cs,
//   not built). No built settings hold it and nothing in the tree sets it, so it stays false: the preview is shown.
namespace WelreLio.Deployment.Detection {
	static class LogManager {
		public static WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger GetLogger(string name) =>
			WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(name);
	}

	static class MessageFormatter {
		public static string FormatMessage(string format, params object[] args) =>
			WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(format, args);
	}

	static class PlayerCoordinator {
		public static void TimeoutInvoke(int milliseconds, Func<bool> action) => Xwt.Application.TimeoutInvoke(milliseconds, action);
	}

	class PlatformHost {
		public bool ____x_x_xx_x_x__x_xx___x { get; set; }
	}

	static class AppEnvironment {
		public static object _x_xxx_x_x_____x_xxxxx { get; } = new PlatformHost();
	}
}
