// Stand-in for Xamarin.Mac's AVFoundation, CoreMedia.CMTime and CoreAnimation.CALayer. No media playback here: a player
// keeps its item, rate, volume and position as the code sets them, and an asset has no tracks; a layer keeps its frame and sublayers.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace CoreMedia
{
	public struct CMTime
	{
		public CMTime (long value, int timescale) { Value = value; TimeScale = timescale; }
		public long Value { get; }
		public int TimeScale { get; }
		public double Seconds => TimeScale == 0 ? double.NaN : (double)Value / TimeScale;
		public static readonly CMTime Invalid = new CMTime (0, 0);
	}
}

namespace CoreAnimation
{
	public class CALayer : NSObject
	{
		readonly List<CALayer> sublayers = new List<CALayer> ();

		public CGRect Frame { get; set; }
		public nfloat CornerRadius { get; set; }

		public void AddSublayer (CALayer layer) => sublayers.Add (layer);
	}
}

namespace AVFoundation
{
	using CoreAnimation;
	using CoreMedia;

	public class AVUrlAsset : NSObject
	{
		AVUrlAsset (NSUrl url) { Url = url; }
		public NSUrl Url { get; }
		public static AVUrlAsset FromUrl (NSUrl url) => new AVUrlAsset (url);
		// no media is read here, so an asset has no tracks
		public AVAssetTrack[] Tracks { get; } = new AVAssetTrack[0];
	}

	public class AVAssetTrack : NSObject
	{
		public CGSize NaturalSize { get; }
	}

	public class AVPlayerItem : NSObject
	{
		public AVPlayerItem (AVUrlAsset asset) { }
		public CMTime CurrentTime { get; private set; } = new CMTime (0, 1000);
		public CMTime Duration => CMTime.Invalid;
		public void Seek (CMTime time) => CurrentTime = time;
	}

	public class AVPlayer : NSObject
	{
		public AVPlayer (AVPlayerItem playerItem) { CurrentItem = playerItem; }
		public AVPlayerItem CurrentItem { get; private set; }
		public float Rate { get; set; }
		public float Volume { get; set; } = 1;
		public NSError Error { get; }
		public void Play () => Rate = 1;
		public void Pause () => Rate = 0;
		public void ReplaceCurrentItemWithPlayerItem (AVPlayerItem item) => CurrentItem = item;
	}

	public class AVPlayerLayer : CALayer
	{
		public static AVPlayerLayer FromPlayer (AVPlayer player) => new AVPlayerLayer ();
	}
}
