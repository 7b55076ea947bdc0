/*
 * Hosts a video widget with a floating transport bar over it and keeps that bar in step with an
 * IMediaPlayer. A per-frame callback from DesktopUi drives everything time-based. It advances the
 * bar's opacity fade, repaints the bar when the player's position, duration or play state no
 * longer match what was last painted, and sends throttled seeks from timeline dragging. The inner
 * PlaybackControls canvas paints and hit-tests in a fixed 500-unit-wide design space scaled to its
 * real width. Both canvases write the shared LastActivityTime that decides when the bar hides.
 */
using System;
using System.Collections.Generic;
using CalsaVia;
using Ixlerio.Data;
using Ixlerio.Time;
using WelreLio.___x_xxx_x__x_x_____xxx;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    /// <summary>
    /// The video fills the whole view, and LayoutControls positions the controls whenever the
    /// bounds or the player state change.
    /// </summary>
    public class MediaPlayerView : Xwt.Canvas
    {
        private readonly Xwt.Widget _videoWidget;

        public IMediaPlayer Player { get; private set; }

        private MediaPlayerView.PlaybackControls _controls;

        /// <summary>
        /// Design size of the controls bar; its real height is scaled from its real width keeping
        /// this 500 by 60 ratio.
        /// </summary>
        private const int ControlsHeight = 60;
        private const int ControlsWidth = 500;
        private const int ButtonMargin = 20;
        /// <summary>
        /// Gap between the bar and either the bottom edge of the view or the bottom of the video
        /// picture.
        /// </summary>
        private const int ControlsPadding = 15;

        /// <summary>
        /// Updated by mouse movement over this view and by presses and moves over the bar;
        /// ControlsVisible hides the bar one second after the last update while video plays.
        /// </summary>
        public DateTime LastActivityTime;
        /// <summary>
        /// Keeps the bar visible whenever it would obscure no playing picture (paused, stopped or
        /// audio only); during video playback it needs the pointer inside the view and activity
        /// within the last second.
        /// </summary>
        private bool ControlsVisible
        {
            get
            {
                if (Player.IsPlaying && !Player.IsAudioOnly)
                    return _isMouseOver && (DateTime.UtcNow - LastActivityTime).TotalSeconds < 1;
                else
                    return true;
            }
        }
        private bool _isMouseOver;

        /// <summary>
        /// Fade state: OnFrame interpolates from _startOpacity toward _targetOpacity across the
        /// interval from _fadeStartTime to _fadeEndTime.
        /// </summary>
        private DateTime _fadeStartTime;
        private DateTime _fadeEndTime;
        private float _targetOpacity;
        private float _startOpacity;

        public MediaPlayerView(Xwt.Widget videoWidget, IMediaPlayer player)
        {
            _videoWidget = videoWidget;
            Player = player;
            AddChild(videoWidget);

            _controls = new MediaPlayerView.PlaybackControls(this);
            AddChild(_controls);

            DesktopUi.
                Instance.
                AddFrameListener(OnFrame);

            MouseMoved += OnMouseMovedOverView;
            MouseEntered += OnMouseEnteredView;
            MouseExited += OnMouseExitedView;
            // A state change can switch between audio-only and video placement, so the bar is laid
            // out again as well as repainted.
            player.StateChanged += (sender, e) =>
            {
                LayoutControls();
                _controls.QueueDraw();
            };
            // Starts fully opaque with the target already reached, so OnFrame does no
            // interpolation until the first StartFade.
            _controls.Opacity = _targetOpacity = 1;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Detaching from the frame loop stops OnFrame from running against a disposed view.
            DesktopUi.
                Instance.
                RemoveFrameListener(OnFrame);
        }

        private void OnFrame(object sender, EventArgs e)
        {
            var now = DateTime.UtcNow;
            // The lerp fraction is elapsed time over total fade time; 100 ms into a 250 ms fade-in
            // from 0 gives 0.4.
            if (_controls.Opacity != _targetOpacity)
            {
                var fadeDuration = (float) (_fadeEndTime - _fadeStartTime).TotalMilliseconds;
                var fadeElapsed = (float) (now - _fadeStartTime).TotalMilliseconds;
                _controls.Opacity = Ixlerio.MathUtil.
                    Tween.
                    Lerp(_startOpacity, _targetOpacity, fadeElapsed / fadeDuration);
            }

            if (WidgetUtil.IsOnScreen(_controls) &&
                _controls.Opacity > 0)
            {
                // Repaints when the painted time is more than 33 ms behind, the duration changed,
                // or the painted paused flag equals IsPlaying, which means the drawn play state is
                // out of date; nothing is queued while the bar is off screen or fully transparent.
                if (Math.Abs((Player.Position - _controls.DrawnPosition).TotalMilliseconds) > 33 ||
                    Player.Duration !=
                    _controls.DrawnDuration ||
                    _controls.DrawnPaused == Player.IsPlaying)
                {
                    _controls.QueueDraw();
                }
            }

            // Runs every frame so a drag's last pointer position is still sent once the 150 ms
            // throttle expires, even if the mouse stops moving.
            _controls.ApplyPendingSeek();

            // A fade starts only when the target changes, so a running fade is not restarted each
            // frame; fading in takes 0.25 s and fading out 0.5 s.
            if (ControlsVisible)
            {
                if (_targetOpacity != 1)
                    StartFade(1, 0.25);
            }
            else
            {
                if (_targetOpacity != 0)
                    StartFade(0, 0.5);
            }
        }

        private void StartFade(float targetOpacity, double durationSeconds)
        {
            // Starting from the current opacity lets a fade reverse midway without a jump.
            _startOpacity = (float) _controls.Opacity;
            _targetOpacity = targetOpacity;
            _fadeStartTime = DateTime.UtcNow;
            _fadeEndTime =
                _fadeStartTime +
                TimeSpan.FromSeconds(durationSeconds);
        }

        private void OnMouseExitedView(object sender, EventArgs e)
        {
            _isMouseOver = false;
        }

        private void OnMouseEnteredView(object sender, EventArgs e)
        {
            _isMouseOver = true;
        }

        private void OnMouseMovedOverView(object sender, MouseMovedEventArgs e)
        {
            // Any pointer motion counts as activity and restarts the one-second hide timer.
            LastActivityTime = DateTime.UtcNow;
            IdleMonitor.NotifyActivity();
        }

        protected override void OnBoundsChanged()
        {
            SetChildBounds(_videoWidget,
                new Rectangle(
                    Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height));
            LayoutControls();
        }

        /// <summary>
        /// Width is capped at 500 with a 20-unit margin on each side, and height keeps the 500:60
        /// ratio: a 340-wide view gives width 300 and height 36.
        /// </summary>
        private void LayoutControls()
        {
            // place controls at bottom center

            var width = Math.Min(Bounds.Width - 40, ControlsWidth);
            var height = width / ControlsWidth * ControlsHeight;

            var centerX = Bounds.Center.X;
            var centerY = Bounds.Center.Y;

            // For video the bar sits just below the picture if that fits, otherwise at the bottom
            // edge. At 800 by 900 with aspect ratio 16:9 the picture is 450 high. The compact
            // centre is 450 + 225 + 15 + 30 = 720 and the regular one is 900 - 15 - 30 = 855, so
            // 720 wins. At 800 by 600 the compact 570 exceeds the regular 555, so the bar goes to
            // the bottom. Audio-only keeps the view centre.
            if (!Player.IsAudioOnly)
            {
                var videoHeight =
                    Bounds.Width / Player.AspectRatio;
                var compactModeY =
                    centerY + videoHeight * 0.5 +
                    ControlsPadding +
                    height * 0.5;
                var regularModeY =
                    Bounds.Height - ControlsPadding -
                    height * 0.5;

                centerY = Math.Min(compactModeY, regularModeY);
            }

            SetChildBounds(_controls,
                new Rectangle(centerX - width / 2, centerY - height / 2,
                width, height));
        }




        /// <summary>
        /// Paints the bar and handles its input in unscaled design units: 500 wide, buttons along
        /// the top, time labels at y 40 to 60 in 60-unit side columns, and a 380-unit timeline
        /// between x 60 and 440.
        /// </summary>
        private class PlaybackControls : Xwt.Canvas
        {
            private const double TextHeight = 20;
            private const double TextTop = 40;
            private const double SideWidth = 60;
            private const double FontSize = 12;

            private const double TimelineWidth = 380;
            /// <summary>
            /// Horizontal centre of the play and pause buttons.
            /// </summary>
            private const double CenterX = 250;

            private Color _backgroundColor;
            private Color _textColor;
            private Color _trackColor;
            private Color _progressColor;

            private readonly ControlButton _playButton;
            private readonly ControlButton _pauseButton;
            private readonly ControlButton _forwardButton;
            private readonly ControlButton _backButton;
            private readonly ControlButton _closeButton;

            /// <summary>
            /// Snapshot of what the last OnDraw painted, which the owner's frame loop compares with
            /// the player to decide whether a repaint is due.
            /// </summary>
            public TimeSpan DrawnPosition;
            public TimeSpan DrawnDuration;
            public bool DrawnPaused;

            private readonly MediaPlayerView _owner;
            private bool _isDragging;
            /// <summary>
            /// Timeline fraction from 0 to 1 waiting to be sent to the player during a drag; null
            /// when nothing is pending.
            /// </summary>
            private double? _pendingSeek;
            /// <summary>
            /// Time of the last seek sent to the player, used to space drag seeks more than 150 ms
            /// apart.
            /// </summary>
            private DateTime _lastSeekTime;
            private IMediaPlayer Player
            {
                get { return _owner.Player; }
            }

            private readonly List<ControlButton> _buttons = new List<ControlButton>();


            public PlaybackControls(MediaPlayerView owner)
            {
                _owner = owner;

                // Colours are RGBA with components from 0 to 1; the text, track and progress
                // colours are translucent white.
                _backgroundColor = new Color(0.35, 0.35, 0.35, 0.5);
                _textColor = new Color(1, 1, 1, 0.75);
                _trackColor = new Color(1, 1, 1, 0.25);
                _progressColor = new Color(1, 1, 1, 0.5);

                _playButton = new ControlButton(
                    Xwt.Drawing.Image.FromResource(Decode("ËÎÈöÉ£\u00A0¾ù\u009A\u0080\u009F\u0098\u008Emy>^sDKVIo\u0005*24\u0005;\u001E\u0018ùâü»ÌÏËÈ\u0096Ï¨ª", "\u0095ùFÉ|Î")),
                    () => { Player.Play(); });
                _pauseButton = new ControlButton(
                    Xwt.Drawing.Image.FromResource(Decode("","")),
                    () => { Player.Pause(); });
                _forwardButton = new ControlButton(
                    Xwt.Drawing.Image.FromResource(Decode("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ2ïè÷òí\u008BáÖÞ¨©\u009Fº¼\u009D\u008E\u0080×Gg}a|VO\u001CI. ", "")),
                    () => { Player.SkipSeconds(10); });
                _backButton = new ControlButton(
                    Xwt.Drawing.Image.FromResource(Decode("","\u00A0\u0003\u008A4b")),
                    () => { Player.SkipSeconds(-10); });
                _closeButton = new ControlButton(
                    Xwt.Drawing.Image.FromResource(Decode("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0lAR]$;a\u001B8\0\u0002\u0013)ìæ÷ðî\u008DåÁÝÑè½º¼", "÷I¨Ãczà")),
                    () =>
                    {
                        Player.Stop();
                        ServiceLocator.Get<___x__xxx___x_x___x__x_x.PlayerCommandHub>().Post(new PlayerCommand(PlayerCommandKind.Close));
                    });

                // List order is hit-test order; play and pause share one spot, but only the
                // visible one of the two accepts clicks.
                _buttons.Add(_playButton);
                _buttons.Add(_pauseButton);
                _buttons.Add(_forwardButton);
                _buttons.Add(_backButton);
                _buttons.Add(_closeButton);
            }


            /// <summary>
            /// Ratio of real width to the 500-unit design width; drawing multiplies by it and
            /// pointer positions are divided by it.
            /// </summary>
            private double DrawScale { get { return Bounds.Width / ControlsWidth; } }

            protected override void OnButtonPressed(ButtonEventArgs args)
            {
                // Pointer coordinates are converted into design units before hit testing.
                var x = args.Position.X / DrawScale;
                var y = args.Position.Y / DrawScale;
                var handled = false;
                foreach (var button in _buttons)
                    if (button.TryClick(x, y))
                    {
                        handled = true;
                        break;
                    }

                // A press that no button took and that lands on the timeline strip seeks
                // immediately: x 250 gives (250 - 60) / 380 = 0.5, which is half the duration.
                if (!handled &&
                    y >= TextTop &&
                    y <= SideWidth &&
                    x >= SideWidth &&
                    x <= 440)
                {
                    var fraction =
                        (x - SideWidth) /
                        TimelineWidth;
                    Player.Seek(
                        fraction *
                        Player.Duration.TotalSeconds);

                    // Capturing the mouse keeps move and release events arriving while the pointer
                    // is dragged outside the bar; the immediate seek also resets the throttle
                    // clock and drops any stale pending fraction.
                    DesktopUi.
                        Instance.
                        CaptureMouse(this);

                    _isDragging = true;
                    _lastSeekTime = DateTime.UtcNow;
                    _pendingSeek =
                        null;
                }

                // Every press counts as activity, which keeps the bar visible.
                _owner.LastActivityTime = DateTime.UtcNow;
                
                
            }

            protected override void OnButtonReleased(ButtonEventArgs args)
            {
                if (_isDragging)
                {
                    DesktopUi.
                        Instance.
                        ReleaseMouse(this);

                    _isDragging = false;
                }
            }

            /// <summary>
            /// Called once per frame by the owner. It sends the pending fraction only when more
            /// than 150 ms have passed since the last seek, so a fast drag produces at most six or
            /// seven seeks per second.
            /// </summary>
            public void ApplyPendingSeek()
            {
                if (_pendingSeek != null)
                {
                    if ((DateTime.UtcNow - _lastSeekTime).TotalMilliseconds > 150)
                    {
                        var fraction =
                            (double) _pendingSeek;
                        Player.Seek(
                            fraction * Player.Duration.TotalSeconds);

                        _pendingSeek =
                            null;
                        _lastSeekTime = DateTime.UtcNow;
                    }
                }
            }

            protected override void OnMouseMoved(MouseMovedEventArgs args)
            {
                var x = args.Position.X / DrawScale;
                var y = args.Position.Y / DrawScale;
                if (_isDragging)
                {
                    var fraction =
                        (x - SideWidth) /
                        TimelineWidth;
                    // The pointer may leave the timeline during a drag, so the fraction is clamped
                    // to 0..1: x 20 gives a negative value, which becomes 0.
                    fraction = Math.Max(0, fraction);
                    fraction = Math.Min(1, fraction);
                    _pendingSeek =
                        fraction;
                }

                // Moves count as activity even when no drag is in progress.
                _owner.LastActivityTime = DateTime.UtcNow;
            }

            /// <summary>
            /// Each character is XORed with (seed + 7 × index) modulo 255, where the seed is the
            /// sum of the key's first four characters cast to char. The key must have at least four
            /// characters. Applying the same operation twice restores the input.
            /// </summary>
            private static string Decode(string text, string key)
            {
                var seed = (char) (key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                    chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
                return new string(chars);
            }








            /// <summary>
            /// A clickable image that the parent's OnDraw positions in design units; it is drawn
            /// and hit-tested at half the image's pixel size.
            /// </summary>
            private class ControlButton
            {

                private readonly Image _image;
                private readonly Action _action;
                public bool Visible;
                /// <summary>
                /// Enabled starts false and is set on each OnDraw, so a button ignores clicks until
                /// the bar has been painted once.
                /// </summary>
                public bool Enabled;
                public double X;
                public double Y;

                public ControlButton(Image image,
                                                Action action)
                {
                    _image = image;
                    Visible = true;
                    _action = action;
                }

                public double Width { get { return _image.Width * 0.5; } }

                public double Height { get { return _image.Height * 0.5; } }

                public Rectangle Bounds
                {
                    get
                    {
                        return new Rectangle(X, Y, Width,
                            Height);
                    }
                }

                public void Draw(Xwt.Drawing.Context context)
                {
                    if (Visible)
                    {
                        // Enabled buttons are drawn at half opacity and disabled ones at 0.2.
                        var alpha = Enabled ? 0.5 : 0.2;
                        context.DrawImage(_image, Bounds,
                            alpha);
                    }
                }

                public bool TryClick(double x, double y)
                {
                    // A hidden or disabled button never consumes a click, so the parent goes on to
                    // the next button or to the timeline.
                    if (!Visible || !Enabled) return false;

                    if (Bounds.Contains(x, y))
                    {
                        _action?.Invoke();
                        return true;
                    }

                    return false;
                }
            }

            protected override void OnDraw(Context context, Rectangle dirtyRect)
            {
                // Everything below is in design units; the scale maps them to the bar's real size.
                context.Scale(DrawScale, DrawScale);

                context.SetColor(_backgroundColor);
                // The background panel is 500 by 60 units, with SideWidth as its height and a
                // corner radius of 5.
                context.RoundRectangle(0, 0,
                    ControlsWidth, SideWidth, 5);
                context.Fill();

                var playWidth = _playButton.Width;
                var backWidth = _backButton.Width;

                _playButton.Visible = !Player.
                    IsPlaying;
                _pauseButton.Visible = Player.
                    IsPlaying;

                // Recorded together with the button visibility it drives, for the owner's
                // stale-state check.
                DrawnPaused = !Player.
                    IsPlaying;



                // Positions are recomputed on every draw. Play and pause are centred at x 250,
                // back sits immediately left of them and forward immediately right. Close sits 5
                // units from the right edge and is placed using the back button's width.
                _playButton.X = _pauseButton.X =
                    CenterX - playWidth * 0.5;
                _playButton.Y = _pauseButton.Y = 0;

                _backButton.X = CenterX -
                    playWidth * 0.5 -
                    backWidth;
                _backButton.Y = 0;

                _forwardButton.X = CenterX +
                    playWidth * 0.5;
                _forwardButton.Y = 0;

                _closeButton.X =
                    ControlsWidth - backWidth - 5;
                _closeButton.Y = 0;

                foreach (var button in _buttons)
                {
                    // Only the close button stays enabled while nothing is loaded.
                    button.
                        Enabled = Player.IsLoaded || button == _closeButton;
                    button.
                        Draw(context);
                }

                context.SetColor(_textColor);
                string positionText, remainingText;
                // No times are shown until media is loaded; a duration over an hour uses
                // hours:minutes:seconds, and a shorter one uses minutes:seconds.
                if (!Player.IsLoaded)
                {
                    positionText = remainingText = "";
                }
                else if (Player.Duration.TotalHours > 1)
                {
                    positionText =
                        $"{Player.Position:hh\\:mm\\:ss}";
                    remainingText =
                        $"{Player.RemainingTime:hh\\:mm\\:ss}";
                }
                else
                {
                    positionText =
                        $"{Player.Position:mm\\:ss}";
                    remainingText =
                        $"{Player.RemainingTime:mm\\:ss}";
                }

                WidgetUtil.DrawCenteredText(context, this,
                    new Rectangle(0, TextTop,
                        SideWidth, TextHeight), positionText, FontSize);
                WidgetUtil.DrawCenteredText(context, this,
                    new Rectangle(
                        ControlsWidth - SideWidth, TextTop,
                        SideWidth, TextHeight), remainingText, FontSize);

                // A zero duration gives progress 0 instead of dividing by zero; 30 s of 120 s
                // gives 0.25, a 95-unit filled bar.
                double progress =
                    Player.Duration == TimeSpan.Zero
                        ? 0.0
                        : Player.Position.
                        TotalSeconds /
                        Player.Duration.
                        TotalSeconds;

                // The track is 2 units thick and spans y 49 to 51, centred on y 50 below the
                // buttons; the progress bar is drawn over it from the same left edge.
                const int trackHeight = 2;
                context.SetColor(_trackColor);
                context.Rectangle(SideWidth,
                      25 * 2 - trackHeight * 0.5,
                    TimelineWidth, trackHeight);
                context.Fill();

                context.SetColor(_progressColor);
                context.Rectangle(SideWidth,
                      25 * 2 - trackHeight * 0.5,
                        progress * TimelineWidth, trackHeight);
                context.Fill();

                DrawnPosition = Player.Position;
                DrawnDuration = Player.
                        Duration;
            }
        }
    }
}
