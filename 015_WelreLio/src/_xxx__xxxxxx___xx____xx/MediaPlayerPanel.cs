/*
 * Hosts one media player beneath a message label and shows only one of the two at a time. Every
 * constructed panel joins a static list until it is disposed, so the static Stop(path) can halt
 * every panel holding a given path. LoadFile and LoadUrl stop playback first, then load and record
 * the path, and Stop clears it again. The background colour follows the player's playing-changed
 * event.
 */
using System;
using Xwt;
using System.IO;
using System.Collections.Generic;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class MediaPlayerPanel : VBox
    {
        private string _currentPath;
        private __xxxx_x_x___x_xxx__xx _playerHost;
        private Label _messageLabel;
        private string _text;
        public IMediaPlayer Player { get { return _playerHost._xx____xx__xx__xx_xxx_; } }
        public string CurrentPath { get { return _currentPath; } }
        private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger("Fr");
        /// <summary>
        /// Each match is stopped, which clears its path, so a repeat call with the same path
        /// returns an empty list; a null path matches every idle panel.
        /// </summary>
        internal static List<MediaPlayerPanel> Stop(string path)
        {
            var by = new List<MediaPlayerPanel>();
            foreach (var panel in Instances)
            {
                if (panel._currentPath == path)
                {
                    panel.Stop();
                    by.Add(panel);
                }
            }
            return by;
        }
        private static List<MediaPlayerPanel> Instances = new List<MediaPlayerPanel>();
        public MediaPlayerPanel()
        {
            // The static list keeps this panel referenced until Dispose removes it.
            Instances.Add(this);

            var by = __x__x_xx__x_x_xx___x_x.Platform._xx_xx_____xx_xx_x_xxxxx(out var player);
            player._x_xxxxxxxx_x__x_xx_x_x_ += OnPlayingChanged;
            _playerHost = new __xxxx_x_x___x_xxx__xx(by, player);
            _messageLabel = new __xxx__x______x_x__x() { Margin = 5 };
            PackStart(_messageLabel);
            PackStart(_playerHost, true, true);
            // Starts with the player host visible and the label hidden.
            ShowMessage = false;
            BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_._xxx___x_xx_x__xxx_xx__;
            Spacing = 0;
        }

        protected override void Dispose(bool disposing)
        {
            Stop();
            base.Dispose(disposing);
            Instances.Remove(this);
        }

        private void OnPlayingChanged(object sender, EventArgs e)
        {
            BackgroundColor = Player.____xxxx_xx_xxx___x___ ? _x_xxx_x_xxx_xx_xx__x_x_._xxx___x_xx_x__xxx_xx__ : _x_xxx_x_xxx_xx_xx__x_x_._xxxxxx__xx_xxxx___x__;
        }

        private static string Decode(string text, string key)
        {
            // The key needs at least four characters; if they sum to 300, position 1 is XORed with
            // (300 + 7) % 255 = 52.
            var by = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each mask lies in 0..254, and decoding twice with one
                // key restores the input.
                chars[i] = (char)(chars[i] ^ (by + i * 7) % 255);
            }
            return new string(chars);
        }

        public void LoadFile(string path)
        {
            Stop();
            if (File.Exists(path))
            {
                Player._xx_x_x__x_x_xxx_____x_x(path);
                _currentPath = path;
                ShowMessage = false;
            }
            else
            {
                // Because Stop ran first, a missing file leaves CurrentPath null.
                ShowMessage = true;
                _messageLabel.Text = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("¯\u0083\u008Aou XyGCP{P3!0\u0015\r\u001D2\u00128êùýþ", "þ¾ØT\nP.j"), 0, false);
                Log._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decode("", "ø!\u00A0ák&câ>") + path), 69);
            }
        }

        /// <summary>
        /// Setting this makes the label and player host mutually exclusive.
        /// </summary>
        private bool ShowMessage { get { return _messageLabel.Visible; } set { _messageLabel.Visible = value; _playerHost.Visible = !value; } }

        public void LoadUrl(string url)
        {
            Stop();
            // Unlike LoadFile, nothing checks the URL before handing it to the player.
            Player._xx_x_x__x_x_xxx_____x_x(url);
            _currentPath = url;
            ShowMessage = false;
        }

        public void Stop()
        {
            Player._x___x_x________x_x_xx_x();
            // Clearing the path stops the static Stop(path) from matching this panel.
            _currentPath = null;
        }
    }
}
