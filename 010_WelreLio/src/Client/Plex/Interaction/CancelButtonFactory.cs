/*
 * Drives a cancel button: the factory holds a highlight flag that hovering sets and a released
 * hover clears, restaging the plex each time. A released poke cancels the selected thoughts.
 */
using WelreLio.Client.Plex.Controls;
using WelreLio.Graphics;

namespace WelreLio.Client.Plex.Interaction
{
    public class CancelButtonFactory : PlexInteractionFactory
    {
        /// <summary>
        /// True while the button is hovered; cleared when a released hover event arrives.
        /// </summary>
        public bool IsHighlighted;

        public CancelButtonFactory(Plex plex) : base(plex)
        {
            this.IsHighlighted = false;
        }
        public CancelButtonInteract Create()
        {
            CancelButtonInteract bakBoard = new CancelButtonInteract(this);
            return bakBoard;
        }
    }

    public class CancelButtonInteract : PlexInteraction
    {
        private CancelButtonFactory factory;

        /// <summary>
        /// Every CancelButtonInteract equals every other, since only one such button is told apart.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == this) return true;
            if (!(other is CancelButtonInteract)) return false;
            return true;
        }

        public CancelButtonInteract(CancelButtonFactory factory) { this.factory = factory; }

        public override void OnHoverCur(StageInputEvent sie)
        {
            if (sie.Released) { factory.IsHighlighted = false; factory.Plex.NeedsAddToStage(); return; }
            factory.IsHighlighted = true;
            factory.Plex.RestageAndRender();
        }

        public override void OnPokeCur(StageInputEvent sie)
        {
            // Nothing happens on press or while held; only the release cancels.
            if (!sie.Released)
                return;

            factory.Plex.CancelSelectedThoughts();
        }
    }
}
