/*
 * Hosts a media player view and a message label, showing only one of them at a time. Loading a
 * file or URL first stops current playback, then either opens the source and shows the player or,
 * for a missing file, shows a localized message and logs it. Each instance is kept in a static
 * list until disposed, so the static method can stop every instance playing a given source. Player
 * state changes recolor the background.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using Xwt;
using Xwt.Drawing;
using ILogger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger;

namespace WelreLio._xxxxxx_x_x_____x______
{
	public class _xx__x____x____xxx__x_ : VBox
	{
		#region Variables

		private static readonly ILogger Logger = __x__x____x_x__x__x_xx_x.GetLogger(DecodeString("\u0083¶\u0080®\u0081\u009Bkg>S{VGGU1f\u000239\r\n\"\u0015áþëçÔÌÙÅ", ")bÇ\u0084HÓù\r"));
		private static List<_xx__x____x____xxx__x_> Instances = new();
		private string _currentSource;
		private _x_xxx____x__x__x______x _playerView;
		private Label _messageLabel;
		private string _extraText;

		#endregion

		/// <summary>
		/// Keeps the label and player mutually exclusive: showing the message hides the player
		/// view, and hiding it shows the player.
		/// </summary>
		private bool ShowMessage
		{
			get => _messageLabel.Visible;
			set
			{
				_messageLabel.Visible = value;
				_playerView.Visible = !value;
			}
		}
		
		public IMediaPlayer ____x__x___xx____xxx___x => _playerView._____x_x_x__xx___x_xxxx_;

		#region Public members

		public string _xxxx__x____xxxx__x_xx_x => _currentSource;

		public _xx__x____x____xxx__x_()
		{
			Instances.Add(this);
			var player = ___xxxx_x_x_xx__x_____x.Platform._xx___xx_xxx_x___xx_____(out var mediaPlayer);
			mediaPlayer._x__xxx__xxx_x_____x_xx_ += OnPlayerStateChanged;
			_playerView = new(player, mediaPlayer);
			_messageLabel = new __x_xx_x_x__xxxxxxxx___x()
			{
				Margin = 5
			};
			PackStart(_messageLabel);
			PackStart(_playerView, true, true);
			ShowMessage = false;
			BackgroundColor = _x_x_xx_x__xx___x_xxx_._x_______xx__xxxxx____xx;
			Spacing = 0;
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Stops playback, then removes this instance from the static list so later searches by
		/// source no longer find it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_x_xxxx_x_xx__x_xx_xx();
			base.Dispose(disposing);
			Instances.Remove(this);
		}

		private void OnPlayerStateChanged(object? sender, EventArgs e)
		{
			BackgroundColor = ____x__x___xx____xxx___x.______x__x_xx_xx__x_x_
				? _x_x_xx_x__xx___x_xxx_._x_______xx__xxxxx____xx
				: _x_x_xx_x__xx___x_xxx_._xxxxxx_x__xxxxx_x___;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Stopping only sets each match's source to null and leaves Instances unchanged, so the
		/// foreach stays valid. Returns the stopped instances, or an empty list if none matched.
		/// </summary>
		internal static List<_xx__x____x____xxx__x_> _x_xxxx_x_xx__x_xx_xx(string source)
		{
			var list = new List<_xx__x____x____xxx__x_>();
			foreach (var instance in Instances)
			{
				if (instance._currentSource == source)
				{
					instance._x_xxxx_x_xx__x_xx_xx();
					list.Add(instance);
				}
			}
			return list;
		}

		public void _____x__xx___x__x__xxxx_(string filePath)
		{
			_x_xxxx_x_xx__x_xx_xx();
			// A missing file leaves the player stopped with no current source.
			if (File.Exists(filePath))
			{
				____x__x___xx____xxx___x._x____x_x__xxx_xx_x__x__(filePath);
				_currentSource = filePath;
				ShowMessage = false;
				return;
			}
			ShowMessage = true;
			_messageLabel.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ª\u0084\u008Fj~=WDLFW~+>>=.\u0008\u001A7\u0019Ååäöû", "N\u00156VðXÎ\u000C\u000CÚ"), 0, false);
			Logger.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("°`hz{\u0001NFZXd&;*\u0013\u000E\0\u0012\\âþ±", "$<\\AÇìn®\u0084¿zo½") + filePath, Array.Empty<object>()), 68);
		}

		/// <summary>
		/// Unlike file loading, the URL is opened without any existence check.
		/// </summary>
		public void __x_x__x__xxx___xx_x(string url)
		{
			_x_xxxx_x_xx__x_xx_xx();
			____x__x___xx____xxx___x._x____x_x__xxx_xx_x__x__(url);
			_currentSource = url;
			ShowMessage = false;
		}

		public void _x_xxxx_x_xx__x_xx_xx()
		{
			____x__x___xx____xxx___x.___xx__xxxxx_xx__xxx___();
			_currentSource = null;
		}

		#endregion

		#region Private members

		/// <summary>
		/// The key needs at least four characters. The seed is the sum of those four characters.
		/// Each text character is XORed with (seed + index * 7) % 255, so with a seed of 100 the
		/// character at index 2 is XORed with 114. Running the result through again with the same
		/// key restores the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new(chars);
		}

		#endregion
	}
}
