/*
 * Handles pointer input on a thought's icon. Hovering, or a long press on touch, grows the icon
 * into a larger preview through the shared IconInteractFactory, which holds the animation clock,
 * the expanded thought and the rectangles. Poking opens the icon, inspecting first shrinks the
 * preview, and drag-drop events are passed on to ThoughtInteractFactory. Each tag knows only its
 * thought rep, and two tags are equal when their thought ids match.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio.Core;
using WelreLio.Extensions;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Core.Model.Transient;

namespace WelreLio.Client.Plex.Interaction
{
    public class IconInteract : PlexInteraction
    {
        /// <summary>
        /// Debounce: a new expansion starts only if more than 0.2 s have passed since the last one
        /// started.
        /// </summary>
        const float ICON_HOVER_MINIMUM_TIME_SECONDS = 0.2f;
        IconInteractFactory factory;
        public ThoughtRep ThoughtRep;

        public Guid ThoughtId
        {
            get { return (ThoughtRep != null && ThoughtRep.Thought != null) ? ThoughtRep.Thought.Id : Guid.Empty; }
        }

        public override bool Equals(object other)
        {
            if (other == this) { return true; }
            var ii = other as IconInteract;
            if (ii == null) { return false; }
            if (ThoughtId != ii.ThoughtId) { return false; }
            return true;
        }

        public IconInteract(IconInteractFactory factory, ThoughtRep trep)
        {
            this.factory = factory;
            this.ThoughtRep = trep;
        }

        /// <summary>
        /// Starts the expansion animation for the icon where the gesture began. It is skipped for
        /// touch hover, while another icon is already expanded (factory.ThoughtRep is set), and
        /// within the debounce time. factory.ThoughtRep must be set before smallIconRect and the
        /// image key are read, because its setter derives the full-size key.
        /// </summary>
        void IconHover(StageInputEvent sie)
        {
            if (sie.Provenance == Provenance.Touch && sie.Modality == Modality.Hover)
            {
                return;
            }
            if (factory.ThoughtRep != null)
            {
                return;
            }
            if (DateTime.UtcNow.Subtract(factory.iconInteractStartTime).TotalSeconds <= ICON_HOVER_MINIMUM_TIME_SECONDS) { return; }
            factory.needsSecondExpandAnimation = false;
            factory.iconInteractStartTime = DateTime.UtcNow;
            var iip = sie.StartTag as IconInteract;
            var Stage = factory.Plex.Stage;
            // Normal animation is suppressed and the factory's callback drives the frames,
            // starting from zero progress.
            factory.Plex.SuppressNormalAnimation = true;
            factory.iconInteractContract = false;
            factory.biggestT = 0;
            factory.reachedFull = false;
            factory.Plex.ClearExtraAnimation();
            factory.Plex.StartAnimation();
            factory.SetIconInteractAnimateCallback(Stage);
            factory.ThoughtRep = iip.ThoughtRep;
            factory.smallIconRect = factory.ThoughtRep.NormalSmallIconRectangle;
            factory.iconInteractStart = DateTime.UtcNow;

            // Starts loading the full-size image if it is not yet available; the factory grows the
            // icon to it once it arrives.
            if(!factory.Plex.ImageManager.HasImage(factory.FullSizeIconImageKey))
            {
                factory.Plex.ImageManager.EnqueueImage(factory.FullSizeIconImageKey);
            }
        }

        /// <summary>
        /// Asks for a restage while a ripple is still fading, so the ripple keeps being drawn.
        /// </summary>
        void EnsureRippleAnimation()
        {
            if (factory.NeedRippleAnimation)
            {
                factory.Plex.NeedsAddToStage();
            }
        }
        public override void OnHoverCur(StageInputEvent sie)
        {
            EnsureRippleAnimation();
            // Hover is ignored while the plex is running its normal animation.
            if (factory.Plex.IsNormallyAnimating) { return; }
            IconHover(sie);
            var iip = sie.CurTag as IconInteract;
            factory.Plex.GetFactory<ThoughtInteractFactory>().DoThoughtInteractHover(iip.ThoughtRep, false);
        }

        public override void OnHoverStart(StageInputEvent sie)
        {
            EnsureRippleAnimation();
            if (factory.Plex.IsNormallyAnimating) { return; }
            IconHover(sie);
            var iiph = sie.StartTag as IconInteract;
            factory.preHoverItem = new AttachmentSourceInfo(iiph.ThoughtRep.Thought.Id, Model.Attachment.SourceKind.Thought, factory.Plex.GetLayoutType(iiph.ThoughtRep.ParentLayout));
            factory.Plex.GetFactory<ThoughtInteractFactory>().DoThoughtInteractHover(iiph.ThoughtRep, false);
        }



        /// <summary>
        /// On touch, releasing a long press on the icon acts like a hover and starts the preview.
        /// </summary>
        public override void OnPokeStart(StageInputEvent sie)
        {
                if (sie.Released)
                {
                    var iip = sie.StartTag as IconInteract;
                    if (sie.Provenance == Provenance.Touch && sie.LongPressed)
                    {

                        IconHover(sie);
                        factory.Plex.GetFactory<ThoughtInteractFactory>().DoThoughtInteractHover(iip.ThoughtRep, false);
                    }
                }
        }

        public override void OnPokeCur(StageInputEvent sie)
        {
            if (sie.Released)
            {
                var iip = sie.StartTag as IconInteract;
                if (iip != null)
                {
                    // The context item is set only for the duration of the poke and is then reset
                    // to null.
                    factory.Plex.SetContextItem(iip.ThoughtRep);
                    factory.Plex.PokeThoughtIcon(iip.ThoughtRep.ParentLayout, iip.ThoughtRep.Thought);
                    factory.Plex.SetContextItem((AttachmentSourceInfo)null);
                }
            }
        }

        public override void OnInspectCur(StageInputEvent sie)
        {
            var iip = sie.StartTag as IconInteract;
            if (!sie.Released || iip == null) { return; }
            // Shrinks any open preview before inspecting.
            factory.IconHover_End();
            factory.Plex.SetContextItem(iip.ThoughtRep);
            factory.Plex.TryInspectThought(iip.ThoughtRep.ParentLayout, iip.ThoughtRep.Thought);
        }

        public override void OnDragDropCur(StageInputEvent sie)
        {
            if (sie.Released)
            {
                // A release is handled by the thought factory's drop logic; otherwise the hover
                // preview follows the dragged icon's thought.
                factory.Plex.GetFactory<ThoughtInteractFactory>().DragDropReleased(sie);
            }
            else
            {
                var iip = sie.StartTag as IconInteract;
                if (iip == null) { return; }
                factory.Plex.GetFactory<ThoughtInteractFactory>().DoThoughtInteractHover(iip.ThoughtRep, false);
            }
        }
    }
}
