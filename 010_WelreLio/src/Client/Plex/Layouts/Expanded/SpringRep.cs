/*
 * SpringRep is a LinkRep joining two NodeReps with a fixed strength of 2 and a resting distance
 * taken from a font size of 16 (160). PossiblyRewire points an end at a replacement rep whose
 * thought id matches that end.
 */
using WelreLio.Core.Model;

namespace WelreLio.Client.Plex.Layouts.Expanded
{
    /// <summary>
    /// The Hooke's Law spring. Stores the resting lengths and strength of the associated link and source/target nodes.
    /// </summary>
    public class SpringRep : LinkRep
    {
        public SpringRep(NodeRep source, NodeRep target, Layout layout)
        {
            this.source = source;
            this.target = target;
            this.parentLayout = layout;
        }

        // Attraction
        public float Strength { get { return 2; } }

        public float Distance { get { return MakeDistance(16); } }

        static public float MakeDistance(float fontsize)
        {
            // Reduces to 10 × fontsize; 16 gives 160.
            return 10 * 16 * fontsize / 16;
        }

        /// <summary>
        /// tr must be a NodeRep or the cast throws; when both end ids match, only the source end is
        /// rewired.
        /// </summary>
        public void PossiblyRewire(ThoughtRep tr)
        {
            if (this.taId == tr.Thought.Id)
            {
                source = (NodeRep)tr;
                ThoughtRepA = tr;
                ((NodeRep)tr).TrackLink(this.linkId);
            }
            else if (this.tbId == tr.Thought.Id)
            {
                target = (NodeRep)tr;
                ThoughtRepB = tr;
                ((NodeRep)tr).TrackLink(this.linkId);
            }
        }
    }
}
