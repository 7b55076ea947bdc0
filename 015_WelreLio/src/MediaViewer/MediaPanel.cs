/*
 * Hosts a media player widget with a message label above it, and shows one or the other depending
 * on whether a load succeeded. Each panel adds itself to a static list when constructed and
 * removes itself when disposed, so ReleaseAll can find and unload every panel holding a given
 * path. LoadFile, LoadSource and Dispose all call Unload first, and the background colour follows
 * the player's playing state through its StateChanged event.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.MediaViewer
{
    using WelreLio;
    
    
    public class MediaPanel : VBox
    {
        
        private string currentPath;
        
        private MediaPlayerHost playerHost;
        
        private Label messageLabel;
        
        private static readonly WelreLio.Core.Logging.ILogger Log = WelreLio.Core.Logging.LogManager.GetLogger(DecodeString("WelreLio.HoneInDES\x00A0L3\x0010^a@h<bbJ}E3;l\u0010EIIL\x000FSJo\r)-", "\u0091+W¤\u000EÅ+àt"));
        
        /// <summary>
        /// Holds the live panels; the constructor adds to it and Dispose removes from it.
        /// </summary>
        private static System.Collections.Generic.List<MediaPanel> instances = new System.Collections.Generic.List<MediaPanel>();
        
        public IMediaPlayer MediaPlayer
        {
            get
            {
                return playerHost.Player;
            }
        }
        
        public string CurrentPath
        {
            get
            {
                return currentPath;
            }
        }
        
        /// <summary>
        /// Adds the first four key characters into one value, then XORs each text character with
        /// that value plus seven times its index, modulo 255; with a key sum of 300, index 0 uses
        /// 45 and index 1 uses 52. The key must have at least four characters.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char num = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] value = text.ToCharArray();
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = ((char)(value[i] ^ (num + i * 7) % 255));
            }
            return new string(value);
        }
        
        /// <summary>
        /// Matches by exact string equality, so a null path matches every panel with nothing
        /// loaded; the matched panels are returned so callers can act on them afterwards.
        /// </summary>
        internal static System.Collections.Generic.List<MediaPanel> ReleaseAll(string path)
        {
            System.Collections.Generic.List<MediaPanel> list = new System.Collections.Generic.List<MediaPanel>();
            foreach (MediaPanel panel in instances)
            {
                if (panel.currentPath == path)
                {
                    panel.Unload();
                    list.Add(panel);
                }
            }
            return list;
        }
        
        public MediaPanel()
        {
            MediaPanel.instances.Add(this);
            Xwt.Widget widget;
            IMediaPlayer mediaplayer;
            // The factory hands back both the widget to pack and the player interface that
            // controls it.
            widget = MediaPlayerFactory.Current.CreatePlayer(out mediaplayer);
            mediaplayer.StateChanged += new EventHandler(this.OnPlayerStateChanged);
            this.playerHost = new MediaPlayerHost(widget, mediaplayer);
            this.messageLabel = new Label
            {
                Margin = 5.0
            };
            base.PackStart(this.messageLabel, false, false);
            base.PackStart(this.playerHost, true, true);
            this.IsMessageVisible = false;
            base.BackgroundColor = ThemeColors.ActiveBackground;
            base.Spacing = 0.0;
        }
        
        /// <summary>
        /// Closes the player before the base disposal runs, and leaves the list afterwards so
        /// ReleaseAll no longer reaches this panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.Unload();
            base.Dispose(disposing);
            MediaPanel.instances.Remove(this);
        }
        
        public void LoadFile(string path)
        {
            // Unloading first means a missing file leaves currentPath null rather than keeping the
            // previous path.
            this.Unload();
            if (System.IO.File.Exists(path))
            {
                this.MediaPlayer.Open(path);
                this.currentPath = path;
                this.IsMessageVisible = false;
                return;
            }
            this.IsMessageVisible = true;
            this.messageLabel.Text = WelreLio.Localizations.Translator.Translate(DecodeString("èÆÉ\u00AD»þ\u009A»\u0081\u0085\u0092¹m||sPJXq_\u0007':89", ""), 0, false);
            MediaPanel.Log.Write(WelreLio.Core.Logging.LogMessage.Create(DecodeString("nOUQ^f+=7\u0007I\u001D\u001E\röåýý\u0081ÉÛ\u0096", "Ãhâ\u0014ï\u009E]") + path, System.Array.Empty<object>()), 78);
        }
        
        private bool IsMessageVisible
        {
            get
            {
                return this.messageLabel.Visible;
            }
            set
            {
                // The label and the player host are never visible together.
                this.messageLabel.Visible = value;
                this.playerHost.Visible = !value;
            }
        }
        
        /// <summary>
        /// Unlike LoadFile, this does no existence check and passes the string straight to the
        /// player.
        /// </summary>
        public void LoadSource(string source)
        {
            this.Unload();
            this.MediaPlayer.Open(source);
            this.currentPath = source;
            this.IsMessageVisible = false;
        }
        
        public void Unload()
        {
            this.MediaPlayer.Close();
            this.currentPath = null;
        }
        
        private void OnPlayerStateChanged(object sender, EventArgs e)
        {
            // Runs on every player state change, so the colour is recomputed from IsPlaying rather
            // than tracked separately.
            base.BackgroundColor = this.MediaPlayer.IsPlaying ? ThemeColors.ActiveBackground : ThemeColors.InactiveBackground;
        }
    }
}
