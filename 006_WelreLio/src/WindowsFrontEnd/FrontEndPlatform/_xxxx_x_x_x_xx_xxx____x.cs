/*
 * Wraps a WPF MediaElement as a content control implementing IMediaPlayer. It loads a path, plays,
 * pauses, stops and seeks, and reports position, duration, remaining time and aspect ratio. The
 * element is under manual control and stays muted except while playing. Seeking while paused
 * briefly plays the element, then pauses it again after a delay at the saved position, with
 * _isStepping preventing overlapping cycles. Loading first resets state; opening the media sets
 * the ratio and the loaded flag and raises the ready handler.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using Uri = System.Uri;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform
{
	/// <summary>
	/// <para>IMediaPlayer implementation</para>
	/// </summary>
	internal sealed class _xxxx_x_x_x_xx_xxx____x : ContentControl, IMediaPlayer
	{
		private const double DefaultSeekSeconds = 1d;
		private readonly System.Windows.Controls.MediaElement _mediaElement;
		/// <summary>
		/// Position to hold while paused: each step sets it, and the delayed callback restores it
		/// after pausing.
		/// </summary>
		private TimeSpan _pausedPosition;
		/// <summary>
		/// True while a play-then-pause cycle is pending, so later steps only move the position and
		/// update _pausedPosition instead of scheduling another callback.
		/// </summary>
		private bool _isStepping;

		/// <summary>
		/// Invoked at the end of every reset; it is still null during the constructor's reset.
		/// </summary>
		public Action _x__xxxx_x___x__x_xx___ { get; set; }
		public bool __xxx___x_x_xx_x_xxx____ { get; private set; }
		/// <summary>
		/// True while the aspect ratio is 0, which holds after a reset and for media whose video
		/// height is zero.
		/// </summary>
		public bool ___xxxx__x_______xx___x_ => _x__xxx_x__x_x_x_x__x == 0;
		public HashSet<string> ___xxxxxx________xxxxx__ => ___xxx__x_xx__x_x_xxx;

		public _xxxx_x_x_x_xx_xxx____x()
		{
			_mediaElement = new System.Windows.Controls.MediaElement();
			Content = _mediaElement;
			// Muted, with manual state, so nothing plays until play is called.
			_mediaElement.IsMuted = true;
			_mediaElement.LoadedBehavior = MediaState.Manual;
			_mediaElement.MediaEnded += OnMediaEnded;
			_mediaElement.MediaOpened += OnMediaOpened;
			_mediaElement.MouseLeftButtonUp += OnMediaClicked;
			__xxx_xxxx_xx_xx______x_();
		}

		public TimeSpan ____x__x___xx__xx__x_xx => _mediaElement.Position;
		/// <summary>
		/// Remaining time is duration minus position; duration falls back to zero while the media
		/// has no known timespan.
		/// </summary>
		public TimeSpan _x__x__xxx_x__xx_x_x_x_x => _____x__x__xx_x__x______ - ____x__x___xx__xx__x_xx;

		public TimeSpan _____x__x__xx_x__x______
		{
			get
			{
				if (_mediaElement.NaturalDuration.HasTimeSpan)
				{
					return _mediaElement.NaturalDuration.TimeSpan;
				}

				return TimeSpan.Zero;
			}
		}

		public double _x__xxx_x__x_x_x_x__x { get; private set; }
		public bool _xxx_x_xx___xxxxxx_x_ { get; private set; }

		/// <summary>
		/// Triggered when media is ready
		/// </summary>
		public EventHandler _xx_xx_x_xxxxx___x_x_x_x { get; set; }

		/// <summary>
		/// Triggered when media loaded
		/// </summary>
		private void OnMediaOpened(object sender, RoutedEventArgs e)
		{
			if (!___xxxx__x_______xx___x_ && !((WelreLio._xx_x_____x___x._xx_xx_x____xx______xxx_)_x_xx__xx__x_xxx___x_xx_.Settings)._x_x____xx_x___xx__x_x_)
			{
				StepPosition(1, 150, () => _mediaElement.Position = TimeSpan.Zero);
			}

			// Width divided by height: 1920 by 1080 gives about 1.78, and a zero height gives 0
			// rather than dividing by zero.
			_x__xxx_x__x_x_x_x__x = _mediaElement.NaturalVideoHeight == 0 ? 0 : (double)_mediaElement.NaturalVideoWidth / _mediaElement.NaturalVideoHeight;
			_xxx_x_xx___xxxxxx_x_ = true;
			_xx_xx_x_xxxxx___x_x_x_x?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Triggered when media is clicked
		/// </summary>
		private void OnMediaClicked(object sender, MouseButtonEventArgs e)
		{
			_x_xx__x_xx____x_x_xx();
		}

		/// <summary>
		/// Triggered when media ended
		/// </summary>
		private void OnMediaEnded(object sender, RoutedEventArgs e)
		{
			_x__x_xx___x_____xxx___();
		}

		public void _xx_xx_x_xx____xxx_x_x__(string path)
		{
			__xxx_xxxx_xx_xx______x_();

			// The prefix check is case-insensitive; on a match, the first six characters are
			// replaced by another prefix before the Uri is built.
			if (path.ToLowerInvariant().StartsWith(Decode(",?&)\u0013]", "I")))
			{
				path = Decode("|oVY\n", "f\u0083ö3ë1Óc×É:7") + path.Substring(6);
			}

			Logger._xxxxxx__xx_xxx_xxxx___x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("§\u009D\u0098eaaq=INVP!g5%=\u0017\u0002\u000C", "\u000C{\u009AÉc}o"), Array.Empty<object>()), 100);
			_mediaElement.Source = new Uri(path);
		}

		public void __xxx_xxxx_xx_xx______x_()
		{
			// Stops playback, drops the source and clears the ratio and loaded flag, so the player
			// reads as not loaded until the next open.
			_x__x_xx___x_____xxx___();
			_mediaElement.Source = null;
			_x__xxx_x__x_x_x_x__x = 0;
			_xxx_x_xx___xxxxxx_x_ = false;
			_x__xxxx_x___x__x_xx___?.Invoke();
		}

		public void _x_xx__x_xx____x_x_xx()
		{
			// Toggles playback: pauses when playing and otherwise plays, which is what a click on
			// the video does.
			if (__xxx___x_x_xx_x_xxx____)
			{
				_x_xxx___xxxx___x_xx__();
			}
			else
			{
				_x__xx__xx_x__xx_xx_x__();
			}
		}

		public void ___xxx_x_xx_x___xx___x_x(double seconds)
		{
			StepPosition(seconds, 150, null);
		}

		public void _xxxxxxxx_x_____xx_x__xx(double position)
		{
			_mediaElement.Position = TimeSpan.FromSeconds(position);
			// Sets the absolute position, then takes a zero-second step; this moves nothing but,
			// when paused, runs the play-then-pause cycle at the new position.
			___xxx_x_xx_x___xx___x_x(0);
		}

		/// <summary>
		/// Move position. Use negative to skip backward.
		/// <para>seconds = Seconds to move.</para>
		/// </summary>
		private void StepPosition(double seconds, int delay, Action completed)
		{
			var offset = TimeSpan.FromSeconds(seconds);
			var current = _mediaElement.Position;

			if (seconds > 0 && _mediaElement.NaturalDuration.HasTimeSpan)
			{
				// Forward steps stop one second before the end. With a 60 s duration at 58.5 s, a
				// 1 s step lands on 59 s rather than 59.5 s. Without a known duration, forward
				// steps do nothing.
				if (_mediaElement.NaturalDuration.TimeSpan - TimeSpan.FromSeconds(1) > current + offset)
				{
					_mediaElement.Position += offset;
				}
				else
				{
					_mediaElement.Position = _mediaElement.NaturalDuration.TimeSpan - TimeSpan.FromSeconds(1);
				}
			}
			else if (seconds < 0)
			{
				// Backward steps clamp at zero: at 2 s, a -5 s step gives 0. offset.Duration() is
				// the absolute length of the negative offset.
				if (current < offset.Duration())
				{
					_mediaElement.Position = TimeSpan.Zero;
				}
				else
				{
					_mediaElement.Position += offset;
				}
			}

			// While playing, the move alone is enough. While paused, the element is played, then
			// after delay ms paused at _pausedPosition, and the completion runs.
			if (!__xxx___x_x_xx_x_xxx____)
			{
				_pausedPosition = _mediaElement.Position;

				if (!_isStepping)
				{
					_isStepping = true;
					_mediaElement.Play();
					_mediaElement.Position = _pausedPosition;

					_xx_x_x______x____xx__.TimeoutInvoke(delay, () =>
					{
						_mediaElement.Pause();
						_mediaElement.Position = _pausedPosition;
						completed?.Invoke();
						// Cleared only after the completion runs, so steps made in the meantime
						// just update _pausedPosition, which this callback then restores.
						_isStepping = false;
						return false;
					});
				}
			}
		}

		public void _x__x_xx___x_____xxx___()
		{
			// Stop also mutes and clears the playing flag, as pause does.
			_mediaElement.IsMuted = true;
			_mediaElement.Stop();
			__xxx___x_x_xx_x_xxx____ = false;
		}

		private static string Decode(string value, string key)
		{
			// Each character is XORed with (keyChar + 7 times i) mod 255, where keyChar is the sum
			// of the key's first four characters; the same call with the same key reverses it.
			char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((int)keyChar + i * 7) % 255);
			}

			return new string(chars);
		}

		public void _x_xxx___xxxx___x_xx__()
		{
			_mediaElement.IsMuted = true;
			_mediaElement.Pause();
			__xxx___x_x_xx_x_xxx____ = false;
		}

		public void _x__xx__xx_x__xx_xx_x__()
		{
			// Sound is on only in this method; pause, stop and the constructor all mute.
			_mediaElement.IsMuted = false;
			_mediaElement.Play();
			__xxx___x_x_xx_x_xxx____ = true;
		}

		private static readonly ILogger Logger = __x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("", "\u009AøÕ1£Ü\u0081S"));

		public static readonly HashSet<string> ___xxx__x_xx__x_x_xxx = [
			Decode("\u0095oq", ""),
			Decode(":.Q", ""),
			Decode("\u000e#°f{\u0014?A", ""),
			Decode("û¨\u0097\u009B", "¡è\u0013õÓÖ\u0086¿°5"),
			Decode("ÏÙÕÐ", "Û\u008EÇpý8<r\u0007\u0017~½K"),
			Decode(";-\u0003", "U,=\u0097Þm\u008A?e;"),
			Decode("\u0095\u008Dj", "\u0018âè\u0011©ýnn¸!æ)å\u0094"),
			Decode("ø÷Õ", "ÄùùôÜù4¿"),
			Decode("PCC", "Ni96þêþà[ë\u0087"),
			Decode("uo\u0015", "¢Óß»¼"),
			Decode("\u0004\u001B÷", "PÈpéÅ7ÀÇ|-Ô"),
			Decode("î÷þ", "\u008AÐDï\u0013"),
			Decode("á\u009dïý", "ä\u00ADíh+µ\u0016n"),
			Decode("õäñ", "\u0098å1ÒP6"),
			Decode("*\u0016", "¦W\u007Fà\u0088Ý´"),
			Decode("ùÊÌ×", "qúë"),
		];
	}
}
