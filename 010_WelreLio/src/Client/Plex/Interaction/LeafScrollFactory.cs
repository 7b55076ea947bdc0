/*
 * Creates LeafScrollInteract tags for a node within an expanded layout and keeps scroll offsets
 * per Guid in leafScrollOffsets.
 */
using System.Collections.Generic;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Core;
using CoreFx.System.Drawing;
using WelreLio.Core.Model.Brain;
using WelreLio.Extensions;
using CoreFx;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;
using System;
using WelreLio.Sys;

namespace WelreLio.Client.Plex.Interaction
{
    public class LeafScrollFactory : PlexInteractionFactory
    {
        public Dictionary<Guid, int> leafScrollOffsets;

        /// <summary>
        /// Reads and writes the animated hover node held by ThoughtInteractFactory, so both
        /// factories share one value.
        /// </summary>
        public NodeRep thoughtInteractNodeHover_Animated
        {
            get { return this.Plex.GetFactory<ThoughtInteractFactory>().thoughtInteractNodeHover_Animated; }
            set { this.Plex.GetFactory<ThoughtInteractFactory>().thoughtInteractNodeHover_Animated = value; }
        }

        public LeafScrollFactory(Plex plex)
            : base(plex)
        {
        }

        public LeafScrollInteract Create(NodeRep node, ExpandedLayout expanded)
        {
            return new LeafScrollInteract(this, node, expanded);
        }
    }
}
