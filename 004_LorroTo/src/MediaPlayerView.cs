/*
 * Plays audio or video inside an NSView by hosting a single long-lived AVPlayer through an
 * AVPlayerLayer, and exposes playback, seeking and timing through IMediaPlayer. Open turns a file
 * path or URL into a player item, swaps it into that player, records the first track's aspect
 * ratio and raises MediaChanged. Close empties the player and clears the ratio. The timing
 * properties read the item kept from the last Open, and SetFrameSize keeps the video layer sized
 * to the view.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AppKit;
using AVFoundation;
using CoreAnimation;
using CoreGraphics;
using CoreMedia;
using Foundation;
using ObjCRuntime;
using StageContracts;

namespace LorroTo
{
	public partial class MediaPlayerView : NSView, IMediaPlayer
	{
		AVPlayer _MediaPlayer;
		AVPlayerLayer _MediaLayer;
		AVPlayerItem _PlayerItem;
		public MediaPlayerView () : base ()
		{
			// The view must be layer-backed so that Layer exists before the player layer is added
			// as a sublayer.
			WantsLayer = true;
			// The player starts with no item and is reused by every Open, so the layer never has
			// to be rebuilt.
			_MediaPlayer = new AVPlayer (playerItem: null);
			_MediaLayer = AVPlayerLayer.FromPlayer (_MediaPlayer);
			Layer.AddSublayer (_MediaLayer);
			_MediaLayer.Frame = Layer.Frame;
		}

		public TimeSpan CurrentTime 
		{ 
			get
			{
				// NaN seconds are mapped to zero because TimeSpan.FromSeconds rejects NaN.
				if (_PlayerItem == null || double.IsNaN( _PlayerItem.CurrentTime.Seconds ))
					return TimeSpan.Zero;

				return TimeSpan.FromSeconds (_PlayerItem.CurrentTime.Seconds);
			}
		}

		public TimeSpan Duration
		{
			get
			{
				if (_PlayerItem == null || double.IsNaN( _PlayerItem.Duration.Seconds ))
					return TimeSpan.Zero;

				return TimeSpan.FromSeconds (_PlayerItem.Duration.Seconds);
			}
		}

		public TimeSpan RemainingTime 
		{ 
			get
			{
				// With no item both values are zero, so this gives zero; a 90 s item at 30 s gives
				// 60 s.
				return Duration - CurrentTime;
			}
		}


		public bool IsPlaying 
		{ 
			get
			{
				// A nonzero rate counts as playing only while the player reports no error.
				return _MediaPlayer.Rate != 0 && _MediaPlayer.Error == null;
			}
		}

		public bool HasCurrentItem 
		{ 
			get
			{
				return _MediaPlayer.CurrentItem != null;
			}
		}

		public HashSet<string> SupportedExtensions { get { return MediaPlayerView.SupportedExtensionSet; } }		
		private static string Decrypt(String encryptedText, String password) 
		{
			char key = (char)(password[0] + password[1] + password[2] + password[3]);
			char[] array = encryptedText.ToCharArray();
			for(int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i]^(key+i*7)%255);
			}
			var result = new string(array);
			return result;
		}

		static HashSet<String> _KnownMediaFormats = new HashSet<string> ();

		static readonly string MediaExtensions = string.Concat(Decrypt("", "²üë*ú\u0010Ú\u000B\u0015ûÏ)Å"), Decrypt("P4x~-\u0013K\u0008\u0019\u001Dà¦ðùü\u008AÚÕÍî¯¼¶½É\u008D\u009A\u009Cd%qt-\t", ""));
		public static HashSet<string> SupportedExtensionSet
		{
			get
			{
				// The set is filled lazily on first read by splitting MediaExtensions on commas.
				// It is shared by all instances and returned as-is, so any change a caller makes
				// is seen everywhere.
				if (_KnownMediaFormats.Count == 0)
				{
					foreach (var extension in MediaExtensions.Split (new char[] { ',' }))
						_KnownMediaFormats.Add (extension);
				}
				return _KnownMediaFormats;
			}
		}

		public double AspectRatio { get; private set; }

		public bool IsAspectRatioUnset { get => AspectRatio == 0.0; }

		public EventHandler MediaChanged { get; set; }

		public override void SetFrameSize (CGSize newSize)
		{
			base.SetFrameSize (newSize);
			// The origin is zeroed because the sublayer frame is in the view's own coordinates.
			var rectLayer = new CGRect (0, 0, newSize.Width, newSize.Height);
			if (_MediaLayer != null)
				_MediaLayer.Frame = rectLayer;
		}

		public void Open (string pathName)
		{
			_MediaPlayer.Pause ();

			NSUrl mediaURL;
			// Existing local paths become file URLs; anything else is parsed as a URL string.
			if (File.Exists (pathName))
				mediaURL = NSUrl.FromFilename (pathName);
			else
				mediaURL = NSUrl.FromString (pathName);

			var asset = AVUrlAsset.FromUrl (mediaURL);
			_PlayerItem = new AVPlayerItem (asset);

			_MediaPlayer.ReplaceCurrentItemWithPlayerItem (_PlayerItem);

			// Only the first track sets the ratio, and with no tracks the previous value stays.
			// 1920x1080 gives about 1.778, while a zero height gives 0, which IsAspectRatioUnset
			// reads as unset.
			if (asset.Tracks.Length > 0)
			{
				var size = asset.Tracks [0].NaturalSize;
				AspectRatio = size.Height == 0 ? 0 : (double)size.Width / size.Height;
			}
			MediaChanged?.Invoke (this, EventArgs.Empty);
		}

		public void Close ()
		{
			_MediaPlayer.ReplaceCurrentItemWithPlayerItem (null);
			AspectRatio = 0;
			MediaChanged?.Invoke (this, EventArgs.Empty);
		}

		public void SeekTo (double seconds)
		{
			// Seconds become milliseconds over a timescale of 1000, so 12.3456 s seeks to
			// 12345/1000. Open must have set _PlayerItem first.
			_PlayerItem.Seek (new CMTime ((long)(seconds * 1000), 1000));
		}

		public void SeekBy (double skipAmount)
		{
			// The seek is relative to the current position, so a negative amount moves backwards.
			SeekTo (CurrentTime.TotalSeconds + skipAmount);
		}

		public void Pause ()
		{
			_MediaPlayer.Pause ();
		}

		public void Play ()
		{
			_MediaPlayer.Play ();
		}

		public void TogglePlayback ()
		{
			if (IsPlaying)
			{
				Pause ();
			} else
			{
				Play ();
			}
		}

		public void Stop ()
		{
			// Stopping only pauses, so the position is kept.
			_MediaPlayer.Pause ();
		}
	}
}
