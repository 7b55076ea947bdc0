/*
 * Handles the expand and collapse controls on thought reps. The factory remembers the one rep
 * showing an expand/collapse hover style and can clear it. Hovering a control applies the style
 * and highlight only when the thought still has a rep and the control would change its state. A
 * released hover clears the style. A released poke, checked the same way, enqueues a toggle and
 * reload.
 */
using System;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Graphics;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Core.Model;
using WelreLio.Core.Strings;
using WelreLio.Graphics.Drawing;
using CoreFx.System.Drawing;

namespace WelreLio.Client.Plex.Interaction
{
    public class ExpandCollapseFactory : PlexInteractionFactory
    {
        public ExpandCollapseFactory(Plex plex) : base(plex)
        {
        }

        public ExpandCollapseInteract Create(ThoughtRep trep, bool expand)
        {
            ExpandCollapseInteract eci = new ExpandCollapseInteract(this, trep, expand);
            return eci;
        }

        /// <summary>
        /// Clears the hover style on the remembered rep, if any, without invalidating it, and
        /// forgets it.
        /// </summary>
        public void ExpandCollapseEndHover()
        {
            if (lastExpandCollapseThoughtRep != null)
            {
                lastExpandCollapseThoughtRep.SetExpandCollapseStyle(ThoughtRep.ExpandStyle.None, invalidate: false);
                lastExpandCollapseThoughtRep = null;
            }
        }

        /// <summary>
        /// Rep now showing the expand/collapse hover style; null when none.
        /// </summary>
        public ThoughtRep lastExpandCollapseThoughtRep;
    }

    public class ExpandCollapseInteract : PlexInteraction
    {
        private ExpandCollapseFactory factory;
        private ThoughtRep trep;
        private bool expand;

        public Guid ThoughtId { get { return trep != null && trep.Thought != null ? trep.Thought.Id : default(Guid); } }

        /// <summary>
        /// Equal when both target the same thought id and the same direction (expand or collapse).
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == this) return true;
            ExpandCollapseInteract rhs = other as ExpandCollapseInteract;
            if (rhs == null) return false;

            if (this.ThoughtId != rhs.ThoughtId) return false;
            if (this.expand != rhs.expand) return false;

            return true;
        }

        public ExpandCollapseInteract(ExpandCollapseFactory factory, ThoughtRep trep, bool expand)
        {
            this.factory = factory;
            this.trep = trep;
            this.expand = expand;
        }

        public override void OnHoverStart(StageInputEvent sie)
        {
            if (sie.Released) { factory.ExpandCollapseEndHover(); return; }

            ExpandCollapseInteract eci = sie.StartTag as ExpandCollapseInteract;
            if (eci == null) return;
            // Ignores controls whose thought has no rep, or that wouldn't change anything, such as
            // an expand control on an already expanded thought.
            if (factory.Plex.HasThoughtRep(eci.trep.Thought.Id) == false) return;
            if (eci.expand == factory.Plex.IsThoughtExpanded(eci.trep.Thought.Id)) return;

            // Clears the previous rep's style first, so at most one rep shows it.
            factory.ExpandCollapseEndHover();
            factory.lastExpandCollapseThoughtRep = eci.trep;
            factory.lastExpandCollapseThoughtRep.SetExpandCollapseStyle(factory.Plex.GetExpandCollapseStyle(eci.trep.Thought.Id), invalidate: true);
            factory.Plex.ChangeThoughtHighlight(eci.trep.Thought.Id, ThoughtRep.DisplayStyle.HalfOpaque);
            factory.Plex.Highlighter.MouseOverThought(factory.lastExpandCollapseThoughtRep, ThoughtRep.DisplayStyle.Highlighted);
            // Records the thought in the thought interaction factory as its last highlight.
            factory.Plex.GetFactory<ThoughtInteractFactory>().lastThoughtHighlight = eci.trep.Thought;
        }

        public override void OnPokeStart(StageInputEvent sie)
        {
            ExpandCollapseInteract eci = sie.StartTag as ExpandCollapseInteract;
            // The rep and state are checked again at release, since the thought may have changed
            // since hover began.
            if (sie.Released == true && eci != null && factory.Plex.HasThoughtRep(eci.trep.Thought.Id) && eci.expand != factory.Plex.IsThoughtExpanded(eci.trep.Thought.Id))
            {
                factory.Plex.EnqueueToggleAndReload(eci.trep.Thought);
            }
        }
    }
}
