// Join: the macOS media player view (MediaPlayerView.cs) as the player contract that the media commands call (015
// Design/WidgetHelper.cs IMediaPlayer, through Desktop/Commands/MediaGaps.cs). The view, like the Windows players of 006
// and 013, holds the player under other names (Open, Close, SeekTo, IsPlaying, Duration, HasCurrentItem,
// SupportedExtensions); these hand on to them. The contract's other members stand in no player of the tree and are written
// from their names and the contract's comments: Reset goes back to the start, paused; the volume marker is the player's
// volume; the current duration is the loaded media's; any position can be sought while an item is loaded; progress is the
// part played, 0 to 1; the playing-changed handler is told when the player plays, pauses or stops through the contract.
using System;
using System.Collections.Generic;

namespace LorroTo
{
	public partial class MediaPlayerView
	{
		public EventHandler PlayingChangedHandler { get; set; }

		void IMediaPlayer.Load (string filePath) => Open (filePath);

		void IMediaPlayer.Unload () => Close ();

		bool IMediaPlayer.Playing => IsPlaying;

		void IMediaPlayer.GoToPosition (double position) => SeekTo (position);

		TimeSpan IMediaPlayer.TotalDuration => Duration;

		TimeSpan IMediaPlayer.CurrentDuration => Duration;

		bool IMediaPlayer.HasAnyMedia => HasCurrentItem;

		bool IMediaPlayer.HasRandomSeekPosition => HasCurrentItem;

		HashSet<string> IMediaPlayer.MediaExtensions => SupportedExtensions;

		double IMediaPlayer.Progress => Duration > TimeSpan.Zero ? CurrentTime.TotalSeconds / Duration.TotalSeconds : 0;

		void IMediaPlayer.SetVolumeMarker (double value) => _MediaPlayer.Volume = (float)value;

		void IMediaPlayer.Play () => ChangePlaying (Play);

		void IMediaPlayer.Pause () => ChangePlaying (Pause);

		void IMediaPlayer.Stop () => ChangePlaying (Stop);

		void IMediaPlayer.Reset ()
		{
			ChangePlaying (Pause);
			if (HasCurrentItem)
				SeekTo (0);
		}

		void ChangePlaying (Action change)
		{
			change ();
			PlayingChangedHandler?.Invoke (this, EventArgs.Empty);
		}
	}
}
