/*
 * Hosts a media player widget beside a message label, keeping exactly one of them visible, and
 * tracks which path each panel has loaded. Every constructed panel registers in a static list so
 * that the static Stop(path) can halt all panels showing a given path, and Dispose stops the
 * player and unregisters the panel. Loading always stops the current media first, and the player's
 * state-change event drives the panel's background colour.
 */
using System.Collections.Generic;
using Xwt;
using IO = System.IO;
using System;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio.___xx__x___x__xxx__xxx;
using WelreLio.Design;

namespace WelreLio.___xx__x___x__xxx__xxx {
    public class MediaPlayerPanel : VBox {
        string _currentPath;
        ___xx__xx_x___x___x___ _playerHost;
        Label _messageLabel;
        string _caption;

        public IMediaPlayer Player { get { return _playerHost.__xx_xxx_x___x___xx_x_x_; } }
        public string CurrentPath { get { return _currentPath; } }

        /// <summary>
        /// Registry of live panels: each is added in the constructor and removed in Dispose, so the
        /// static Stop can reach every panel.
        /// </summary>
        static List<MediaPlayerPanel> _instances = new List<MediaPlayerPanel>();

        /// <summary>
        /// Matches each panel by string equality on its current path. Because Stop clears that
        /// path, a stopped panel no longer matches on a later call. Returns the panels it stopped,
        /// or an empty list if none matched.
        /// </summary>
        internal static List<MediaPlayerPanel> Stop( string path ) {
            List<MediaPlayerPanel> stopped = new List<MediaPlayerPanel>();
            foreach( MediaPlayerPanel panel in _instances )
                if( panel._currentPath == path ) {
                    panel.Stop();
                    stopped.Add( panel );
                }
            return stopped;
        }

        public MediaPlayerPanel() {
            _instances.Add( this );

            Widget widget;
            IMediaPlayer created;
            // The factory returns the widget to pack and, through the out parameter, the player
            // interface that controls it.
            widget = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.CreateMediaPlayer( out created );
            IMediaPlayer player = created;
            player._xx__x__xxx_xxxx_____x += OnPlayerStateChanged;

            _playerHost = new( widget, created );
            _messageLabel = new() { Margin = 5 };
            PackStart( _messageLabel );
            PackStart( _playerHost, true, true );

            // The panel starts with the player visible and the label hidden.
            ShowMessage = false;
            BackgroundColor = _x_x_____x____xx___xx_.___xxx___xx___xx_x___x;
            Spacing = 0;
        }

        static readonly ILogger _log = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger( Decode( "n)-\r$<\r\u0005\\=åôåáóÓ\u0084üÝÛ¯¬\u0084·\u0083\u0090\u0095\u0085¶i~`", "" ) );

        protected override void Dispose( bool disposing ) {
            // Playback is halted before base disposal tears down the widgets.
            Stop();
            base.Dispose( disposing );
            _instances.Remove( this );
        }

        public void LoadFile( string path ) {
            // Stopping first clears _currentPath, so a missing file leaves the panel with no path.
            Stop();
            if( IO.File.Exists( path ) ) {
                Player.___xx_xxxxx__x__xx( path );
                _currentPath = path;
                ShowMessage = false;
                return;
            }
            // For a missing file, the label replaces the player and the requested path is written
            // to the log.
            ShowMessage = true;
            _messageLabel.Text = _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( "dZ]YOj\u00067=\t\u0006-\u001A\tïîß÷ëäÈòÔ·§´", ";ø\u001DÏw" ), 0, false );
            _log.________x_xxx___x__xxxxx( _____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx( Decode( "«\u0088\u0090\u0092b*wqsC\rYR1:999E\r\u0007Z", "Aì\u00826³" ) + path ) );
        }

        /// <summary>
        /// Setting this shows either the label or the player host, never both.
        /// </summary>
        bool ShowMessage {
            get
                => _messageLabel.Visible;
            set {
                _messageLabel.Visible = value;
                _playerHost.Visible = !value;
            }
        }

        /// <summary>
        /// Unlike LoadFile, this passes the source straight to the player without checking that a
        /// file exists.
        /// </summary>
        public void Load( string source ) {
            Stop();
            Player.___xx_xxxxx__x__xx( source );
            _currentPath = source;
            ShowMessage = false;
        }

        public void Stop() {
            Player.__xxxxx__x______xx_x_x__();
            _currentPath = null;
        }

        static string Decode( string data, string key ) {
            // The seed is the sum of the first four key characters. Each data character is XORed
            // with (seed + 7*i) mod 255, since % binds tighter than ^. Applying the same key again
            // restores the input.
            char seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            char[] chars = data.ToCharArray();
            for( int i = 0; i < chars.Length; i++ )
                chars[ i ] = ( char )( chars[ i ] ^ ( seed + i * 7 ) % 255 );
            return new string( chars );
        }

        void OnPlayerStateChanged( object sender, EventArgs e ) {
            // Chooses between two background colours from a boolean on the player. The constructor
            // starts the panel with the first of them.
            BackgroundColor = Player.__x_______x___x___xx_x__ ? _x_x_____x____xx___xx_.___xxx___xx___xx_x___x : _x_x_____x____xx___xx_._x___x__x__xx___x_x_xxxx;
        }
    }
}
