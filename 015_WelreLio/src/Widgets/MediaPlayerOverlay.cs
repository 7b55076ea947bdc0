/*
 * Shows a content widget with a media control bar layered over it, and fades that bar in or out
 * depending on playback state and recent pointer activity. A shared render-loop tick drives the
 * whole thing. On each tick it advances the fade, decides whether the bar needs redrawing and
 * applies any throttled seek from a drag. The nested bar draws everything in a fixed 500-unit
 * design space scaled to its real size, and maps pointer positions back into that space for
 * hit-testing.
 */
namespace WelreLio.Widgets
{
    using System;
    using System.Collections.Generic;
    using Xwt;
    using Xwt.Drawing;

    public class MediaPlayerOverlay : Canvas
    {
        /// <summary>
        /// BarWidth by BarHeight is the bar's design size; LayoutControlBar shrinks both by the
        /// same ratio so the 500:60 proportion is kept.
        /// </summary>
        private const int BarHeight = 60, BarWidth = 500, SideMargin = 20, EdgeMargin = 15;
        /// <summary>
        /// Written by pointer moves here and by presses and moves on the bar; ControlsVisible
        /// measures the one-second idle window from it.
        /// </summary>
        public DateTime LastActivity;
        private bool isMouseOver;
        /// <summary>
        /// Fade state written by FadeTo and read by OnTick, which interpolates opacity between the
        /// start and target values across the fadeStart..fadeEnd window.
        /// </summary>
        private DateTime fadeStart, fadeEnd;
        private float targetOpacity, startOpacity;

        public IMediaPlayer Player { get; private set; }
        private Widget content;
        private ControlBar controlBar;

        /// <summary>
        /// While video is playing, the bar stays visible only when the pointer is over the overlay
        /// and moved within the last second; when paused or audio-only it is always visible.
        /// Example: video playing, last move 1.2 s ago, so this is false and OnTick fades out over
        /// 0.5 s.
        /// </summary>
        private bool ControlsVisible =>
            Player.IsPlaying && !Player.IsAudioOnly
            ? isMouseOver && (DateTime.UtcNow - LastActivity).TotalSeconds < 1 : true;

        public MediaPlayerOverlay(Widget contentWidget, IMediaPlayer player)
        {
            content = contentWidget;
            Player = player;
            AddChild(contentWidget);
            controlBar = new ControlBar(this);
            AddChild(controlBar);
            // Paired with the removal in Dispose so the render loop stops calling OnTick once this
            // overlay is disposed.
            RenderLoop.Instance.AddTickHandler(OnTick);
            MouseMoved += HandleMouseMoved;
            MouseEntered += HandleMouseEntered;
            MouseExited += HandleMouseExited;
            // A media change can change IsAudioOnly or AspectRatio, both of which feed the bar's
            // vertical placement, so layout is recomputed.
            player.MediaChanged += (sender, e) =>
            {
                LayoutControlBar();
                controlBar.QueueDraw();
            };
            // Target and actual opacity both start at 1, so OnTick skips interpolation until the
            // first FadeTo.
            controlBar.Opacity = targetOpacity = 1;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            RenderLoop.Instance.RemoveTickHandler(OnTick);
        }
        private void OnTick(object sender, EventArgs e)
        {
            var now = DateTime.UtcNow;
            if (controlBar.Opacity != targetOpacity)
            {
                // Fraction of the fade done so far; example: fading 1 to 0 over 500 ms, 250 ms
                // elapsed gives a fraction of 0.5 and opacity 0.5.
                var fadeDuration = (float)(fadeEnd - fadeStart).TotalMilliseconds;
                var elapsed = (float)(now - fadeStart).TotalMilliseconds;
                controlBar.Opacity = Ixlerio.Numerics.Interpolation.Lerp
                    (startOpacity, targetOpacity, elapsed / fadeDuration);
            }
            // Redraws only when the bar can be seen and something it draws changed: playback moved
            // more than 33 ms since the last draw, duration changed, or the play state no longer
            // matches the one the last draw recorded (WasPaused equal to IsPlaying means they
            // disagree).
            if (WidgetUtil.IsShown(controlBar) && controlBar.Opacity > 0d
                && (Math.Abs((Player.Position - controlBar.LastPosition)
                .TotalMilliseconds) > 33d || Player.Duration != controlBar.LastDuration
                || controlBar.WasPaused == Player.IsPlaying))
            {
                controlBar.QueueDraw();
            }
            // Runs every tick so the latest drag position is sought once the 150 ms throttle in
            // ApplyPendingSeek has passed.
            controlBar.ApplyPendingSeek();
            if (ControlsVisible)
            {
                // Only starts a fade when the target changes, so a running fade is not restarted
                // each tick; fade-in takes 0.25 s, fade-out 0.5 s.
                if (targetOpacity != 1) FadeTo(1, .25);
            }
            else if (targetOpacity != 0) FadeTo(0, .5);
        }
        private void FadeTo(float target, double seconds)
        {
            // Starting from the current opacity lets a fade that reverses midway continue from its
            // partial value instead of jumping.
            startOpacity = (float)controlBar.Opacity;
            targetOpacity = target;
            fadeStart = DateTime.UtcNow;
            fadeEnd = fadeStart + TimeSpan.FromSeconds(seconds);
        }
        private void HandleMouseExited(object sender, EventArgs e) => isMouseOver = false;
        private void HandleMouseEntered(object sender, EventArgs e) => isMouseOver = true;
        private void HandleMouseMoved(object sender, MouseMovedEventArgs e)
        {
            LastActivity = DateTime.UtcNow;
            global::WelreLio.Input.CursorVisibility.Reset();
        }
        protected override void OnBoundsChanged()
        {
            // Content fills the whole overlay; the bar is positioned on top of it.
            base.SetChildBounds(content, Bounds);
            LayoutControlBar();
        }
        private void LayoutControlBar()
        {
            // Example: overlay 400×300 gives width min(360, 500) = 360 and height 360/500×60 =
            // 43.2.
            var width = Math.Min(Bounds.Width - 40, BarWidth);
            var height = (width / BarWidth) * BarHeight;
            var centerX = Bounds.Center.X;
            var centerY = Bounds.Center.Y;
            // For video, the bar sits just below the letterboxed picture but never past the bottom
            // margin; audio-only keeps it vertically centred. Example: 400×300 at aspect 16/9
            // gives videoHeight 225, belowVideo 150+112.5+15+21.6 = 299.1, bottom 300−21.6−15 =
            // 263.4, so centerY is 263.4.
            if (!Player.IsAudioOnly)
            {
                var videoHeight = Bounds.Width / Player.AspectRatio;
                var belowVideo = centerY + videoHeight * 0.5 + EdgeMargin + height * 0.5;
                var bottom = Bounds.Height - height * 0.5 - EdgeMargin;
                centerY = Math.Min(belowVideo, bottom);
            }
            SetChildBounds(controlBar, new Rectangle(centerX - width / 2, centerY - height / 2, width, height));
        }

        private class ControlBar : Canvas
        {
            /// <summary>
            /// The 40..60 band holds the time labels and seek track; Inset is both the track's left
            /// start and the background's drawn height, and the track runs 60..440, where the
            /// remaining-time label begins.
            /// </summary>
            private const double TextHeight = 20, TextTop = 40, Inset = 60;
            private const double FontSize = 12, TrackWidth = 380, CenterX = 250;
            private Color backgroundColor = new Color(0.35, 0.35, 0.35, 0.5);
            private Color textColor = new Color(1, 1, 1, 0.75);
            private Color trackColor = new Color(1, 1, 1, 0.25);
            private Color progressColor = new Color(1, 1, 1, 0.5);

            private readonly ControlButton playButton, pauseButton, forwardButton,
                backButton, closeButton;

            private readonly MediaPlayerOverlay overlay;
            /// <summary>
            /// Snapshots written at the end of OnDraw and compared by the overlay's OnTick to
            /// decide whether a redraw is needed.
            /// </summary>
            public TimeSpan LastPosition, LastDuration;
            private bool isDragging;
            /// <summary>
            /// pendingSeek is a 0..1 fraction of duration left by a drag; lastSeek is when the last
            /// real seek was issued.
            /// </summary>
            private double? pendingSeek;
            private DateTime lastSeek;
            public bool WasPaused;

            private IMediaPlayer Player => overlay.Player;
            private readonly List<ControlButton> buttons = new List<ControlButton>();

            public ControlBar(MediaPlayerOverlay owner)
            {
                overlay = owner;
                // Each button's image resource name is produced by DecodeString from an encoded
                // string and a key.
                playButton = new ControlButton(Image.FromResource(DecodeString("U`jToEB\\\u0017\u0004\"=>(\u000C\u001A_1\u0012çêñè\u008CäÕÓ×¤\u009C¿»\u0098\u008D\u009DØ\u00ADimj4QFH", "")), () => {
                    Player.Play();
                });
                pauseButton = new ControlButton(
                    Image.FromResource(DecodeString("\u0004?;'\u001E\u0012\u0013ï¦ËóîÏßÝÉî\u008E£´»\u0086\u0099ßµecgtLOKH]Mh\u001D5.\u0011\u000C^\u0007\u0010â", "Â\u0081$çº\u0093ßrþý")), () => {
                    Player.Pause();
                });
                forwardButton = new ControlButton(
                    Image.FromResource(DecodeString(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã½\u0096bmtk1kHPR#\u0019<6'\0\u001E]<îúø÷ïÀ\u0085Â×§", "Ö(¡ÜÃµ£º\u001Ecp")), () => {
                    Player.SkipForward(10);
                });
                backButton = new ControlButton(
                    Image.FromResource(DecodeString("\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\0=69\0\u001F]7äìæ÷ÍÈÊËÜ²é\u008C´¿\u0088Ä\u0081\u0096g", "u\u0086\u008AK¯wAN")), () => {
                    Player.SkipForward(-10);
                });
                // Close both stops playback and sends a Close message on the media player channel
                // obtained from ServiceRegistry.
                closeButton = new ControlButton(Image.FromResource(DecodeString("", "3ël\u0092Úã\u007Fóë")), () => {
                    Player.Stop();
                    ServiceRegistry.Get<Messages.MediaPlayerChannel>()
                        .Send(new MediaPlayerMessage(MediaPlayerAction.Close));
                });
                // List order is both hit-test and draw order; play and pause share one position,
                // and only the visible one accepts clicks.
                buttons.Add(playButton);
                buttons.Add(pauseButton);
                buttons.Add(forwardButton);
                buttons.Add(backButton);
                buttons.Add(closeButton);
            }

            /// <summary>
            /// Example: bar drawn 360 wide gives 0.72, so a press at x=180 maps to design x=250.
            /// </summary>
            private double ScaleFactor => Bounds.Width / BarWidth;

            protected override void OnButtonPressed(ButtonEventArgs args)
            {
                var x = args.Position.X / ScaleFactor;
                var y = args.Position.Y / ScaleFactor;
                var handled = false;
                foreach (var button in buttons)
                    if (button.HandleClick(x, y))
                    {
                        handled = true;
                        break;
                    }
                // Only a press missed by every button can seek; example: design x=250 gives
                // (250−60)/380 = 0.5, so it seeks to half the duration and starts a drag.
                if (handled == false && y >= TextTop
                    && y <= Inset && x >= Inset && x <= Inset + TrackWidth)
                {
                    var fraction = (x - Inset) / TrackWidth;
                    Player.Seek(fraction * Player.Duration.TotalSeconds);

                    RenderLoop.Instance.BeginInteraction(this);
                    isDragging = true;
                    lastSeek = DateTime.UtcNow;
                    pendingSeek = null;
                }
                overlay.LastActivity = DateTime.UtcNow;
            }

            protected override void OnButtonReleased(ButtonEventArgs args)
            {
                // Ends the render-loop interaction only if this press started one.
                if (isDragging)
                {
                    RenderLoop.Instance.EndInteraction(this);
                    isDragging = false;
                }
            }
            public void ApplyPendingSeek()
            {
                // Throttles drag seeks to one per 150 ms; newer positions overwrite an unapplied
                // one, so only the latest is sought. Because a press sets lastSeek, the first drag
                // seek waits 150 ms after it.
                if (pendingSeek != null)
                {
                    if ((DateTime.UtcNow - lastSeek).TotalMilliseconds > 150)
                    {
                        double fraction = pendingSeek.Value;
                        Player
                            .Seek
                            (fraction * Player.Duration.TotalSeconds);
                        pendingSeek = null;
                        lastSeek = DateTime.UtcNow;
                    }
                }
            }
            protected override void OnMouseMoved(MouseMovedEventArgs args)
            {
                var x = args.Position.X / ScaleFactor;
                if (isDragging)
                {
                    // Clamped so dragging past either end seeks to start or end; design x=30 gives
                    // −0.079, clamped to 0. Height is not checked while dragging.
                    var fraction = (x - Inset) / TrackWidth;
                    fraction = Math.Max(0.0, fraction);
                    fraction = Math.Min(1.0, fraction);
                    pendingSeek = fraction;
                }
                overlay.LastActivity = DateTime.UtcNow;
            }
            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                // Scaling first lets all the following drawing use design coordinates.
                ctx.Scale(ScaleFactor, ScaleFactor);
                ctx.SetColor(backgroundColor);
                ctx
                    .RoundRectangle(0, 0, BarWidth, Inset, 5);
                ctx.Fill();
                double centerWidth = playButton.Width,
                    sideWidth = backButton.Width;

                // Visibility is set while drawing, so click hit-testing uses the state from the
                // last draw; WasPaused records that state for OnTick.
                playButton.IsVisible = !Player.IsPlaying;
                pauseButton.IsVisible = Player.IsPlaying;
                WasPaused = !Player.IsPlaying;

                // Play/pause is centred on x=250, back sits immediately to its left, forward
                // immediately to its right, and close sits 5 units in from the right edge.
                playButton.X =
                    pauseButton.X = CenterX - centerWidth * 0.5;
                playButton.Y =
                    pauseButton.Y = 0;
                backButton.X = CenterX - centerWidth * 0.5 - sideWidth;
                backButton.Y = 0;
                forwardButton.X = CenterX + centerWidth * 0.5;
                forwardButton.Y = 0;
                closeButton.X = BarWidth - sideWidth - 5;
                closeButton.Y = 0;
                foreach (var button in buttons)
                {
                    // Until the player is ready, every button except close is drawn faint and
                    // ignores clicks.
                    button.IsEnabled
                         = Player.IsReady || button == closeButton;
                    button.Draw(ctx);
                }
                ctx.SetColor(textColor);
                String positionText, remainingText;
                // Durations longer than one hour use hh:mm:ss, otherwise mm:ss; with no ready
                // player both labels are blank.
                if (!Player.IsReady)
                {
                    positionText = remainingText = "";
                }
                else if (Player.Duration.TotalHours > 1)
                {
                    positionText = String.Format("{0:hh\\:mm\\:ss}", Player.Position);
                    remainingText = String.Format("{0:hh\\:mm\\:ss}", Player.Remaining);
                }
                else
                {
                    positionText = String.Format("{0:mm\\:ss}", Player.Position);
                    remainingText = String.Format("{0:mm\\:ss}", Player.Remaining);
                }
                WidgetUtil.DrawCenteredText(ctx, this,
                    new Rectangle(0, TextTop, Inset, TextHeight), positionText,
                    FontSize);
                WidgetUtil.DrawCenteredText
                (ctx, this, new Rectangle(440, TextTop, Inset,
                    TextHeight), remainingText, FontSize);
                // A zero duration gives 0 instead of dividing by zero; example: 90 s of 360 s
                // gives 0.25, filling 95 of the 380 track units.
                var progress = Player.Duration == TimeSpan.Zero
                    ? 0
                    : Player.Position.TotalSeconds
                          / Player.Duration.TotalSeconds;
                const int thickness = 2;
                ctx.SetColor(trackColor);
                // A 2-unit line centred on y=50, the middle of the 40..60 band.
                ctx
                    .Rectangle(Inset, 50 - thickness * 0.5, TrackWidth, thickness);
                ctx.Fill();
                ctx.SetColor(progressColor);
                ctx
                    .Rectangle(Inset, 50 - thickness * 0.5, progress * TrackWidth, thickness);
                ctx.Fill();
                LastPosition = Player.Position;
                LastDuration = Player.Duration;
            }
            private static String DecodeString(string encoded,
                string key
            )
            {
                // The seed is the sum of the key's first four characters; each character is then
                // XORed with (seed + i×7) % 255, where % binds tighter than ^.
                var seed = (char)(key[0] + key[1] + key[2]
                    + key[3]);
                var chars = encoded.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                return new string(chars);
            }
            private class ControlButton
            {
                private readonly Image image;
                private readonly Action action;
                public bool IsVisible, IsEnabled;
                public double X, Y;

                public ControlButton(Image buttonImage, Action clickAction)
                {
                    image = buttonImage;
                    IsVisible = true;
                    action = clickAction;
                }
                /// <summary>
                /// Buttons are drawn at half the image's pixel size, in design units.
                /// </summary>
                public double Width => image.Width * 0.5;
                public double Height => image.Height * 0.5;
                public Rectangle Bounds => new Rectangle(X, Y,
                    Width, Height);
                public void Draw(Context ctx)
                {
                    if (IsVisible)
                    {
                        // Enabled buttons draw at 0.5 alpha, disabled ones at 0.2.
                        double alpha = IsEnabled ? 0.5 : 0.2;
                        ctx.DrawImage(image, Bounds, alpha);
                    }
                }
                public bool HandleClick(double x, double y)
                {
                    // Coordinates must already be in design units; a hit runs the action once and
                    // returns true so the caller stops checking further buttons.
                    if (!IsVisible || !IsEnabled) return false;
                    if (Bounds.Contains(x, y))
                    {
                        action?.Invoke();
                        return true;
                    }
                    return false;
                }
            }
        }
    }
}
