/*
 * A vertical panel that hosts one media player view with an error label above it, and keeps a
 * static registry of live panels so that StopAllPlaying can halt each panel whose current source
 * matches a given string. The constructor registers the panel and Dispose unregisters it. PlayFile
 * and Play both call Stop first, which clears the current source, and record the new source only
 * after handing it to the player. Player state-change events recolor the background.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class MediaPlayerPanel : VBox
    {
        private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger
            Logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(
                DecodeString("9\u001C\u001EÀûñþð\u008BèÖÉª¼\u00A0¦ó©\u008E\u0096\u0090`XcwdAYzV33", "´0×°\u001DØÚ3\u000BÓi"));

        private string _currentSource;

        public IMediaPlayer Player =>
            _playerView._x_xxx_x__x_xx_xx___xx_;

        public string CurrentSource => _currentSource;


        private _xxxxx__xx__xx____x__x _playerView;
        private Label _errorLabel;


        /// <summary>
        /// Shared by all panels: the constructor adds to it, Dispose removes from it, and
        /// StopAllPlaying scans it.
        /// </summary>
        private static List<MediaPlayerPanel> Instances =
            new List<MediaPlayerPanel>();


        /// <summary>
        /// Returns the panels it stopped. Because Stop sets the source to null, passing null also
        /// matches every idle panel and returns them.
        /// </summary>
        internal static List<MediaPlayerPanel> StopAllPlaying(string
            source)
        {
            var rt = new List<MediaPlayerPanel>();
            foreach (var items in Instances)
            {
                if (items._currentSource == source)
                {
                    items.Stop();
                    rt.Add(items);
                }
            }

            return rt;
        }


        public MediaPlayerPanel()
        {
            Instances.Add(this);
            // The window manager supplies the view and, through the out parameter, the player that
            // drives it; the state handler is attached before both are wrapped.
            var view = _x_xxx____x___x__x_____x.WindowManager._x__xx____xx_x_xxx___x_(out IMediaPlayer player);
            player._xxxxx_x_x_______xxxx_ += this.OnPlayerStateChanged;
            _playerView = new _xxxxx__xx__xx____x__x(view, player);
            _errorLabel = new _xxxx__xxx_xx_____xxx_() { Margin = 5 };
            PackStart(_errorLabel);
            // Packed second with expand and fill, so the player takes the remaining height and the
            // error label sits above it.
            PackStart(_playerView, true, true);
            IsErrorShown = false;
            BackgroundColor = ___xxx__x___x___x_xx_._x____x_xx___x__xx_xx_xx;
            Spacing = 0;
        }

        private static string DecodeString(string text, string
            key)
        {
            // The seed is the sum of the first four key characters cast to char, so the key needs
            // at least four characters. Each character is XORed with (seed + 7i) % 255; for
            // example, seed 400 at index 2 gives (400 + 14) % 255 = 159. Applying the same key
            // twice restores the input.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);


            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] =
                    (char)(chars[i] ^
                           (seed + i * 7) %
                              255);

            return new string(chars);
        }

        protected override void
            Dispose(
                bool disposing)
        {
            // Stops playback before base disposal, so the player is idle when the widgets are
            // released.
            this.Stop();
            base.Dispose(disposing);
            Instances.Remove(this);
        }

        public void PlayFile(string path)
        {
            // Stopping first clears the current source, so a missing file leaves the panel with no
            // source.
            this.Stop();
            if (System.IO.File.Exists(path))
            {
                Player.___xx___x__x__xx__xx_x_(path);
                _currentSource = path;
                IsErrorShown = false;
            }
            else
            {
                IsErrorShown = true;
                _errorLabel
                        .Text =
                    WelreLio._xxxxxx__x_xxxxx__xxx__
                        ._x___x_xx____xxx_x_xxx__
                        .GetText(DecodeString("þ°»¿¥ð¨\u0089\u0097\u0093cJ\u007FbrAb\\N\u0003-\t9(\n\u000F", "\u0005Þ\u0096A®°?Åç"), 0, false);
                Logger.___xx_____xx__xx_x_xx_x_(
                    WelreLio._x_xxxx___xx_xx_xx_x_
                        .__x_xxxx___xxx__xx_xx__x
                        ._x__x_xxxx__xx_x__x_xx_
                        .________x___xx_____x_x_(DecodeString("jKQU\"j713\u0003M\u0019\u0012ñúùùù\u0085ÍÇ\u009A", "Music source has changed") +
                                                 path));
            }
        }

        /// <summary>
        /// Keeps the label and the player view mutually exclusive; the getter reads only the label.
        /// </summary>
        private bool IsErrorShown
        {
            get => _errorLabel.Visible;

            set
            {
                _errorLabel.Visible = value;
                _playerView.Visible = !value;
            }
        }

        private void OnPlayerStateChanged(object sender, EventArgs e)
        {
            // Picks one of two background colors from a player flag each time the state changes.
            BackgroundColor = Player._x__x___xx_x_xx__x_x_xx
                ? ___xxx__x___x___x_xx_._x____x_xx___x__xx_xx_xx
                : ___xxx__x___x___x_xx_._xxx_xx_x_xx_xx__x__x__x;
        }

        /// <summary>
        /// Unlike PlayFile, the source goes to the player without any existence check.
        /// </summary>
        public void Play(string source)
        {
            this.Stop();
            Player.___xx___x__x__xx__xx_x_(source);
            _currentSource = source;
            IsErrorShown = false;
        }

        public void Stop()
        {
            Player._x_xxx_x______xxx_xx_x__();

            // Clearing the source keeps StopAllPlaying from matching this panel by its old source.
            _currentSource = null;
        }
    }
}
