/*
 * Animates a thought's icon between its normal small rectangle and a larger one, and draws a
 * fading ripple ring. IconInteract starts an expansion by setting ThoughtRep, smallIconRect and
 * iconInteractStart and then calling SetIconInteractAnimateCallback; IconHover_End starts the
 * reverse. The callback installed on the plex computes progress on each frame and stores the
 * interpolated rectangle in iconInteractCurrentRect, which AddMouseOverIcon draws on layer 21. If
 * the full-size image arrives only after expansion has finished, AddMouseOverIcon restarts the
 * expansion from the current rectangle toward the full-size one.
 */
using System;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Core;
using System.Linq;
using WelreLio.Core.Model.Transient;
using CoreFx.System.Drawing;
using WelreLio.Extensions;
using WelreLio.Graphics;
using WelreLio.Graphics.Imaging;
using WelreLio.Sys;

namespace WelreLio.Client.Plex.Interaction
{
    public class IconInteractFactory : PlexInteractionFactory
    {
        /// <summary>
        /// Clock for the current expand or contract animation; IconInteract's debounce uses
        /// iconInteractStartTime instead.
        /// </summary>
        public DateTime iconInteractStart;
        public RectangleF iconInteractCurrentRect;
        public RectangleF smallIconRect;
        /// <summary>
        /// True while contracting back toward the small rectangle.
        /// </summary>
        public bool iconInteractContract;
        public AttachmentSourceInfo preHoverItem;
        /// <summary>
        /// Furthest expansion progress reached, from 0 to 1; contraction runs back from this value.
        /// </summary>
        public float biggestT;
        public DateTime iconInteractStartTime;
        /// <summary>
        /// Length in seconds of progress from 0 to 1.
        /// </summary>
        const float secondDelta = 0.2f;
        /// <summary>
        /// Set when expansion finished while the full-size image was available.
        /// </summary>
        public bool reachedFull;
        /// <summary>
        /// Set when expansion finished before the full-size image had loaded.
        /// </summary>
        public bool needsSecondExpandAnimation;
		/// <summary>
		/// Setting a rep derives the full-size key from the thought's small icon key, with its
		/// maximum size set to the stage's pixel size. Setting null resets the key to empty.
		/// </summary>
		public ThoughtRep ThoughtRep
		{
            get{
                return thoughtRep;
            }
            set {
                thoughtRep = value;
                if(thoughtRep != null)
                {
                    fullSizeIconImageKey = thoughtRep.Thought.SmallIconImageKey;
                    fullSizeIconImageKey.MaxSize = this.Plex.Stage.PixelBounds.Size;
                }else{
                    fullSizeIconImageKey = WelreLio.Graphics.Imaging.ImageKey.Empty;
                }
            }
        }

        public WelreLio.Graphics.Imaging.ImageKey FullSizeIconImageKey {get{ return fullSizeIconImageKey;}}

        ThoughtRep thoughtRep;

        WelreLio.Graphics.Imaging.ImageKey fullSizeIconImageKey = WelreLio.Graphics.Imaging.ImageKey.Empty;


        public IconInteractFactory(Plex plex)
            : base(plex)
        {
        }

        Nullable<RectangleF> rippleRect = null;
        Fader rippleRingFader;
        PointF rippleOffset;
        Core.BrainSettings.ColorSettings SettingsColors;
        Action rippleDone;

        /// <summary>
        /// Draws the expanded icon for ThoughtRep at iconInteractCurrentRect on layer 21, along
        /// with its attachment count and external attachment indicator, and then any ripple ring.
        /// The image used is the full-size one, else the small icon, else the placeholder,
        /// whichever is first found in the image manager.
        /// </summary>
        public void AddMouseOverIcon(Stage stage)
        {
            if (this.ThoughtRep != null)
            {
                stage.ClipRectangle = null;
                stage.FillColor = WelreLio.Graphics.Color.White;
                stage.StrokeColor = WelreLio.Graphics.Color.White;

                var hasFullSizeIcon = this.Plex.ImageManager.HasImage(fullSizeIconImageKey);
                var imageToUse = hasFullSizeIcon ? 
                                    fullSizeIconImageKey : 
                                    this.Plex.ImageManager.HasImage(this.ThoughtRep.Thought.SmallIconImageKey) ? 
                                        this.ThoughtRep.Thought.SmallIconImageKey :
                                        WelreLio.Client.Plex.ThoughtRep.PlaceholderIconImageKey;   

                if (hasFullSizeIcon)
                {
                    var size = this.Plex.ImageManager.GetSize(fullSizeIconImageKey);
                    this.ThoughtRep.CalculateFullSizeIconRectangle(stage, size);
                    // Expansion ended before the full-size image existed, so it restarts from the
                    // current rectangle and grows on toward the full-size rectangle.
                    if(needsSecondExpandAnimation)
                    {
                        this.needsSecondExpandAnimation = false;
                        iconInteractContract = false;
                        this.smallIconRect = this.iconInteractCurrentRect;
                        this.Plex.ClearExtraAnimation();
                        this.Plex.SuppressNormalAnimation = true;
                        this.Plex.StartAnimation();
                        SetIconInteractAnimateCallback(this.Plex.Stage);
                        this.iconInteractStart = DateTime.UtcNow;
                    }
                }

                stage.CreateImage(imageToUse, iconInteractCurrentRect, !this.reachedFull).AddToLayer(21);

                this.thoughtRep.MaybeAddAttachmentCount(stage, true, iconInteractCurrentRect, 
                                                        thoughtRep.Thought.ThoughtIconInfo.AttachmentCount, 21);
                this.thoughtRep.MaybeAddExternalAttachmentIndicator(stage, iconInteractCurrentRect, 255, 21);

            }
            if(NeedRippleAnimation)
            {
                RectangleF rippleRectx = rippleRect.Value;
                PointF centerx = WelreLio.Graphics.Geometry.Center(rippleRectx);
                float rippleCX = centerx.X;
                float rippleCY = centerx.Y;

                var rippleLayer = 21;
                float oldStrokeWidth = stage.StrokeWidth;
                stage.FillColor = WelreLio.Graphics.Color.Transparent;
                WelreLio.Graphics.Color rippleColor = SettingsColors.ThoughtHighlightOutline;
                PointF offsetx = rippleOffset;
                PointF centerOffsetPoint = new PointF(rippleCX + offsetx.X, rippleCY + offsetx.Y);
                // The fader value is eased and then inverted, so the ring grows as the fader
                // falls. For example, an eased 0.25 gives rippleT 0.75, a radius of 9 × the rect
                // height, a stroke of 6.25 and an alpha of 63.
                float rippleT = rippleRingFader.Value;
                rippleT = (float)WelreLio.Sys.MathEx.Ease(rippleT);
                rippleT = 1 - rippleT;
                float MAX_CIRCLE_MULTIPLIER = 12;
                float rippleMultiple = MAX_CIRCLE_MULTIPLIER * rippleT;
                stage.StrokeWidth = 1 + 7 * rippleT;
                byte rippleAlpha = (byte)(255 * (1 - rippleT));
                stage.StrokeColor = WelreLio.Graphics.Color.FromArgb(rippleAlpha, rippleColor);
                stage.CreateCircle(centerOffsetPoint, rippleRectx.Height * rippleMultiple).AddToLayer(rippleLayer);
                // Each draw fades the fader down, so the ripple advances once per frame that is
                // drawn.
                rippleRingFader.FadeDown(3);
                // Restores the stroke width so later drawing on the stage is unaffected.
                stage.StrokeWidth = oldStrokeWidth;
            }

            // Once the ripple has faded out, it is cleared and its done callback runs once and is
            // then dropped.
            if (rippleRingFader.Value <= 0)
            {
                this.rippleRect = null;
                if (rippleDone != null) { rippleDone(); rippleDone = null; }
            }

        }

        /// <summary>
        /// True only while a ripple rect is set and the fader is above zero.
        /// </summary>
        public bool NeedRippleAnimation
        {
            get { return rippleRect != null && rippleRingFader.Value > 0; }
        }

		/// <summary>
		/// Starts a ripple around rect, shifted by offset and coloured with the plex's current
		/// highlight outline colour; done runs when it fades out. A new call replaces any pending
		/// done callback without running it.
		/// </summary>
		public void StartRippleOutAnimation(RectangleF rect, PointF offset, Action done)
        {
            this.SettingsColors = Plex.Colors;
            this.rippleOffset = offset;
            this.rippleRect = rect;
            this.rippleRingFader.SetMaxValue();
            rippleDone = done;
        }

        /// <summary>
        /// Starts the contraction; repeated calls while already contracting do nothing. The small
        /// target rectangle is reset to the rep's normal one so the icon shrinks back into place.
        /// </summary>
        public void IconHover_End()
        {
            if (this.iconInteractContract) { return; }
            this.iconInteractContract = true;
            this.reachedFull = false;
            if (this.ThoughtRep != null) { this.smallIconRect = this.ThoughtRep.NormalSmallIconRectangle; }
            this.iconInteractStart = DateTime.UtcNow;
            this.Plex.SuppressNormalAnimation = true;
            this.Plex.StartAnimation();
            SetIconInteractAnimateCallback(this.Plex.Stage);
        }

        /// <summary>
        /// Installs the per-frame action that drives both directions. runDuration is the elapsed
        /// time over 0.2 s; for example, 0.1 s gives 0.5. Expanding uses t = runDuration and
        /// records biggestT, and at 1 it stops and sets reachedFull or needsSecondExpandAnimation
        /// depending on whether the full-size image is cached. Contracting uses t = biggestT −
        /// runDuration and ends once runDuration passes biggestT (a biggestT of 0.6 ends after 0.12
        /// s). It then clears ThoughtRep and restores normal animation.
        /// </summary>
        public void SetIconInteractAnimateCallback(Stage Stage)
        {
            this.Plex.SpecialAnimationAction = (dummyTime) =>
            {
                this.Plex.NeedsRedraw();
                float runDuration = (float)(DateTime.UtcNow.Subtract(iconInteractStart).TotalSeconds / IconInteractFactory.secondDelta);
                float t = 0;
                if (runDuration > 1 || iconInteractContract && runDuration > this.biggestT)
                {
                    runDuration = 1;
                    if (!iconInteractContract)
                    {
                        this.Plex.SpecialAnimationAction = null;
                        this.Plex.StopAnimation();
                        this.needsSecondExpandAnimation = true;
                        if (this.Plex.ImageManager.HasImage(fullSizeIconImageKey))
                        {
                            this.needsSecondExpandAnimation = false;
                            this.reachedFull = true;
                        }
                    }
                    else
                    {
                        this.Plex.StopAnimation();
                        this.Plex.SuppressNormalAnimation = false;
                        this.Plex.SpecialAnimationAction = null;
                        this.ThoughtRep = null;
                        this.biggestT = 0;
                        this.Plex.NeedsAddToStage();
                        this.Plex.RequestALittleExtraAnimation();
                    }
                }
                t = runDuration;
                if (iconInteractContract)
                {
                    t = biggestT - runDuration;
                }
                t = (float)MathEx.Ease(t);
                if (!iconInteractContract)
                {
                    biggestT = Math.Max(runDuration, biggestT);
                }
                // The target is the full-size rectangle when that image is cached, and otherwise
                // the rep's maximum small icon rectangle; the eased t interpolates from
                // smallIconRect toward it.
                if (this.ThoughtRep != null)
                {
                    RectangleF rect;
                    if (this.Plex.ImageManager.HasImage(FullSizeIconImageKey))
                    {
                        var size = this.Plex.ImageManager.GetSize(FullSizeIconImageKey);
                        this.ThoughtRep.CalculateFullSizeIconRectangle(this.Plex.Stage, size);
                        rect = this.ThoughtRep.FullSizeIconRectangle;
                    }
                    else
                    {
                        rect = this.ThoughtRep.MaxSmallIconRectangle;
                    }
                    this.iconInteractCurrentRect = WelreLio.Graphics.Geometry.Interpolate(smallIconRect, t, rect);
                    this.Plex.NeedsAddToStage();
                }
            };
        }

        public IconInteract Create(ThoughtRep trep)
        {
            return new IconInteract(this, trep);
        }

    }
}
