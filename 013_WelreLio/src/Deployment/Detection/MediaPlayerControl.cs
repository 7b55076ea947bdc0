/*
 * Wraps a WPF MediaElement as an IMediaPlayer control driven entirely from code, with
 * LoadedBehavior set to Manual. Open resets state through Clear and sets the source; when the
 * media opens, the handler computes the aspect ratio, marks video present and raises Opened. Play,
 * Pause and Stop keep IsPlaying and muting in step, so sound is on only while playing. Seeking
 * clamps the target into the media's range and, while paused, plays briefly and pauses again so
 * the frame at the new position is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.____xxxxx_x_xxx___x__x_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio.Deployment.Detection {
	sealed partial class MediaPlayerControl : ContentControl, IMediaPlayer {

		/// <summary>
		/// Forward seeks stop this far before the end of the media.
		/// </summary>
		const double EndMargin = 1; // seconds.		
		readonly MediaElement mediaElement;
		/// <summary>
		/// Position the preview timer returns to; each paused seek updates it, even while a preview
		/// is pending.
		/// </summary>
		TimeSpan previewPosition;

		/// <summary>
		/// Set while a preview timer is pending, so overlapping seeks start no second preview.
		/// </summary>
		bool isPreviewing;

		private static readonly ILogger logger =
			LogManager.GetLogger(
				Decode(
					"\u0087²\u0084ª\u009D\u0097\u0094k\"DsOL@ANj\n\")N0\u0007\u001B\u0018ìýâÕúÂÄÕë®¨©²¬", ""));

		public System.Action SourceCleared {
			get;
			set;
		}

		public bool IsPlaying {
			get;
			private set;
		}

		/// <summary>
		/// True before media has opened, after Clear, and for media whose NaturalVideoHeight is 0.
		/// </summary>
		public bool HasNoVideo {
			get {
				return AspectRatio == 0;
			}
		}

		/// <summary>
		/// Returns the shared static set itself, so changes made through it affect every instance.
		/// </summary>
		public HashSet<string> SupportedFormats {
			get {
				return SupportedExtensions;
			}
		}

		public static readonly HashSet<string> SupportedExtensions = new HashSet<string>() {
			Decode("ÊÁÃ", "\u0097ö\r\u000C\u0019"),
			Decode("K]\0", ""),
			Decode("", ""),
			Decode("]\u000Euy", "\u0008+~\u0083/"),
			Decode("6\u0012\u000C\u0017", "{?A_vSÏ²ñ9"),
			Decode("¤\u00A0°", ""),
			Decode("\u000E\0\u0014", ""),
			Decode("", "\u0082)Ázo¹"),
			Decode("X[K", "\u000CºÆ¡\u0081"),
			Decode("@D\u0008", ""),
			Decode("°¯£", "¦\u007F¢þ¼À"),
			Decode("ejq", "\u0089`3æ¡d³wéH\u0001"),
			Decode("th\u007F", ""),
			Decode("\u0082\u0091e", "5\u0080\\ã·£:"),
			Decode("ÂÎ", ""),
			Decode("ABT_", "\u0014\rM¸´\u000C\u0010")
		};

		/// <summary>
		/// Initializes the player.
		/// </summary>
		public MediaPlayerControl() {
			// Muting and manual mode are set before any source exists. Clear then leaves the
			// control stopped with no source; SourceCleared is still unset here, so no callback
			// runs.
			mediaElement = new System.Windows.Controls.MediaElement();
			Content = mediaElement;

			mediaElement.IsMuted = true;
			mediaElement.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
			mediaElement.MediaEnded += new System.Windows.RoutedEventHandler(OnMediaEnded);
			mediaElement.MediaOpened += new System.Windows.RoutedEventHandler(OnMediaOpened);
			mediaElement.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnMouseLeftButtonUp);

			Clear();
		}

		public TimeSpan Position {
			get {
				return mediaElement.Position;
			}
		}

		public TimeSpan RemainingTime {
			get {
				return Duration - Position;
			}
		}

		/// <summary>
		/// NaturalDuration has no TimeSpan until media has opened, and zero is returned then.
		/// </summary>
		public TimeSpan Duration {
			get {
				if (mediaElement.NaturalDuration.HasTimeSpan) {
					return mediaElement.NaturalDuration.TimeSpan;
				}

				return TimeSpan.Zero;
			}
		}

		public double AspectRatio {
			get;
			private set;
		}

		public bool HasVideo {
			get;
			private set;
		}

		public EventHandler Opened {
			get;
			set;
		}

		void OnMediaOpened(object sender, RoutedEventArgs e) {
			if (!HasNoVideo && !((PlatformHost)AppEnvironment._x_xxx_x_x_____x_xxxxx).____x_x_xx_x_x__x_xx___x) {
				Seek(1, 150, () => {
					mediaElement.Position = TimeSpan.Zero;
				});
			}

			// Width over height: 1920 by 1080 gives about 1.78. A height of 0 gives 0, which
			// HasNoVideo reads as no video.
			AspectRatio = mediaElement.NaturalVideoHeight == 0
				? 0d
				: mediaElement.NaturalVideoWidth / (double)mediaElement.NaturalVideoHeight;
			HasVideo = true;
			Opened?.Invoke(this, EventArgs.Empty);
		}

		void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
			TogglePlayPause();
		}

		void OnMediaEnded(object sender, RoutedEventArgs e) {
			Stop();
		}

		public void Open(string path) {
			// Stops and clears the previous media first, which also raises SourceCleared.
			Clear();

			// A path starting with one prefix, compared in lower case, has its first six
			// characters replaced by another prefix before the Uri is built.
			if (path.ToLowerInvariant().StartsWith(Decode(
				"Ó¶½\u00A0¤ä", "F0jÚ"))) {
				path = Decode("ô×ÞÁ\u0082", "") + path.Substring(6);
			}

			logger._x_xxx_xx__xxx______x__(MessageFormatter.FormatMessage(
				Decode(
					"»\u0091gi}uE\t]RZ,-s!\u0011\t\u001B\u001E\0", "\u0092÷V\u001737õ¥n¿")), 110);
			// A path that is not a valid absolute URI makes the Uri constructor throw here, after
			// the player has already been cleared.
			mediaElement.Source = new Uri(path);
		}

		public void Clear() {
			Stop();
			mediaElement.Source = null;
			AspectRatio = 0;
			HasVideo = false;

			// Raised on every Clear, including the one inside each Open.
			SourceCleared?.Invoke();
		}

		public void TogglePlayPause() {
			if (IsPlaying) {
				Pause();
			}
			else {
				Play();
			}
		}
		
		/// <summary>
		/// Relative seek by a signed number of seconds, with a 150 ms preview when paused.
		/// </summary>
		public void Seek(double seconds) {
			Seek(seconds, 150, null);
		}

		/// <summary>
		/// Sets the absolute position unclamped; the zero-offset seek then runs only the
		/// paused-preview step so the new frame is shown.
		/// </summary>
		public void SeekTo(double seconds) {
			mediaElement.Position = TimeSpan.FromSeconds(seconds);
			Seek(0, 150, null);
		}

		/// <summary>
		/// Forward example: with a duration of 60 s and position 58.5 s, seeking +2 gives 60.5 s.
		/// That is past the 59 s limit, so the position becomes 59 s. Backward: position 3 s with
		/// seek -5 gives 0 s. A forward seek does nothing while the duration is unknown.
		/// </summary>
		void Seek(double seconds, int previewMilliseconds, Action afterPreview) {
			var offset = TimeSpan.FromSeconds(seconds);
			var currentPosition = mediaElement.Position;

			if (seconds > 0) {
				if (mediaElement.NaturalDuration.HasTimeSpan) {
					if ((mediaElement.NaturalDuration.TimeSpan - TimeSpan.FromSeconds(EndMargin)) >
						currentPosition + offset) {
						mediaElement.Position += offset;
					}
					else {
						mediaElement.Position = mediaElement.NaturalDuration.TimeSpan - TimeSpan.FromSeconds(EndMargin);
					}
				}
			}
			else if (seconds < 0) {
				if (currentPosition + offset < TimeSpan.Zero) {
					mediaElement.Position = TimeSpan.Zero;
				}
				else {
					mediaElement.Position += offset;
				}
			}

			// A paused player plays for previewMilliseconds through the MediaElement directly, so
			// IsPlaying stays false and sound stays muted, then pauses at previewPosition.
			// afterPreview runs only when this call starts the preview; otherwise only
			// previewPosition changes and the pending timer returns to it.
			if (!IsPlaying) {
				previewPosition = mediaElement.Position;

				if (!isPreviewing) {
					isPreviewing = true;
					mediaElement.Play();
					mediaElement.Position = previewPosition;

					PlayerCoordinator.TimeoutInvoke(previewMilliseconds, () => {
						mediaElement.Pause();
						mediaElement.Position = previewPosition;

						afterPreview?.Invoke();

						isPreviewing = false;

						return false;
					});
				}
			}
		}

		/// <summary>
		/// Stop, Pause and Play set muting before the MediaElement call, so sound is on only in the
		/// playing state.
		/// </summary>
		public void Stop() {
			mediaElement.IsMuted = true;
			mediaElement.Stop();
			IsPlaying = false;
		}

		public void Pause() {
			mediaElement.IsMuted = true;
			mediaElement.Pause();
			IsPlaying = false;
		}

		public void Play() {
			mediaElement.IsMuted = false;
			mediaElement.Play();
			IsPlaying = true;
		}

		/// <summary>
		/// A key shorter than four characters returns the text unchanged. Otherwise the seed is the
		/// sum of the first four key characters, and character i is XORed with (seed + 7i) % 255.
		/// </summary>
		static string Decode(string text, string key) {
			if (key.Length < 4) return text;
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
