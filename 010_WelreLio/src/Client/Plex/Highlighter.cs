/*
 * Keeps the transient highlight state of a Plex view: a display style per thought and per link,
 * the one hovered gate on a thought, and the hovered note icon and tag. Highlighter owns a live
 * HighlighterState and a snapshot. Callers call Snapshot, change state through the setters, then
 * call CompareSnapshot, which asks the plex to restage, render and animate a little more only when
 * something differs. Readers such as GetThoughtStyle, IsMousingOverGate and IsDim also consult the
 * gate factory's interactive link and the link factory's last focused link, so their answers can
 * change while the stored state does not. KeyNavTuple is a keyboard navigation position of
 * section, column, row and optional thought id.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Client.Plex
{
    /// <summary>
    /// Setters are private, so only the constructors, the neighbour properties and
    /// CopyAndMakeVisible produce values.
    /// </summary>
    public struct KeyNavTuple
    {
        public int KBsection { get; private set; }
        public int KBcol { get; private set; }
        public int KBrow { get; private set; }
        public Guid KBthoughtId { get; private set; }
        public bool Visible { get; private set; }

        /// <summary>
        /// Returns the default struct: every coordinate 0, KBthoughtId Guid.Empty and Visible
        /// false.
        /// </summary>
        public static KeyNavTuple InvisibleActive
        {
            get
            {
                KeyNavTuple knt = new KeyNavTuple();
                return knt;
            }
        }
        /// <summary>
        /// Builds a new value with the same four coordinates and Visible true; the struct it is
        /// called on is left unchanged.
        /// </summary>
        public KeyNavTuple CopyAndMakeVisible()
        {
            var knt = new KeyNavTuple()
            {
                KBsection = this.KBsection,
                KBcol = this.KBcol,
                KBrow = this.KBrow,
                KBthoughtId = this.KBthoughtId,
                Visible = true
            };
            return knt;
        }

        /// <summary>
        /// Chaining to this() assigns every auto-property before the body runs, so KBthoughtId
        /// stays Guid.Empty here.
        /// </summary>
        public KeyNavTuple(int section, int col, int row) : this()
        {
            KBsection = section;
            KBcol = col;
            KBrow = row;
            Visible = true;
        }

        /// <summary>
        /// A thought-based position always starts at section 1, column 1, row 1.
        /// </summary>
        public KeyNavTuple(Guid thoughtId) : this()
        {
            KBthoughtId = thoughtId;
            KBsection = 1;
            KBcol = 1;
            KBrow = 1;
            Visible = true;
        }

        /// <summary>
        /// Visible is part of the comparison, so InvisibleActive and new KeyNavTuple(0, 0, 0) are
        /// not equal, since the latter is visible.
        /// </summary>
        public bool IsEqual(KeyNavTuple knt)
        {
            return (Visible == knt.Visible
                && KBcol == knt.KBcol
                && KBrow == knt.KBrow
                && KBsection == knt.KBsection
                && KBthoughtId == knt.KBthoughtId);
        }

        // Moving something below is "moving up"
        // in the keyboard presentation
        public KeyNavTuple Above { get { return new KeyNavTuple(KBsection, KBcol, KBrow-1); } }
        /// <summary>
        /// Below adds one to the row. Like the other neighbours, it keeps the section but resets
        /// KBthoughtId to Guid.Empty, forces Visible true and does no bounds check, so row 0 gives
        /// Above a row of -1.
        /// </summary>
        public KeyNavTuple Below { get { return new KeyNavTuple(KBsection, KBcol, KBrow+1); } }

        /// <summary>
        /// Column neighbours follow the same rule: column 1 gives LeftOf column 0 and RightOf
        /// column 2.
        /// </summary>
        public KeyNavTuple LeftOf { get { return new KeyNavTuple(KBsection, KBcol-1, KBrow); } }
        public KeyNavTuple RightOf { get { return new KeyNavTuple(KBsection, KBcol+1, KBrow); } }

        public override string ToString()
        {
            // For example, section 1, column 2, row 3 prints as "True -- 1, 2, 3 / " followed by
            // the thought id.
            return Visible + " -- " + KBsection + ", " + KBcol + ", " + KBrow + " / " + KBthoughtId;
        }
    }

    public class Highlighter
    {
        /// <summary>
        /// Used to trigger rerendering and to look up the gate and link interaction factories.
        /// </summary>
        private readonly Plex plex;
        public Highlighter(Plex plex)
        {
            this.plex = plex;
            // Both states start empty, so a CompareSnapshot before any change finds no difference.
            snapshot = new HighlighterState();
            state = new HighlighterState();
        }

        // A snapshot before doing an operation allows
        // us to be able to compare changes at any
        // level of granularity on what we may have
        // changed. See specific instances case by case
        // where this is done.
        public void Snapshot()
        {
            // CopyFrom carries the note-icon and tag hover fields too, so only a real change to
            // any of them counts as a change at CompareSnapshot.
            snapshot.CopyFrom(state);
        }
        public void CompareSnapshot()
        {
            // A difference in any one of the seven tracked fields triggers the rerender.
            if (!state.IsSame(snapshot))
            {
                plex.RestageAndRender();
                plex.RequestALittleExtraAnimation();
            }
            // The snapshot is emptied afterwards, so a second CompareSnapshot without a new
            // Snapshot compares against an empty state.
            snapshot.ClearAll();
        }

        /// <summary>
        /// gateHovered of -1 together with a null gateHoveredThought means no gate is hovered.
        /// </summary>
        private class HighlighterState
        {
            public Dictionary<ThoughtRep, ThoughtRep.DisplayStyle> thoughtToStyle = new Dictionary<ThoughtRep, ThoughtRep.DisplayStyle>();
            public Dictionary<LinkRep, LinkRep.DisplayStyle> linkToStyle = new Dictionary<LinkRep, LinkRep.DisplayStyle>();
            public ThoughtRep gateHoveredThought;
            public Guid? ThoughtWithHoveredNoteIcon;
            public int gateHovered = -1;
            public Guid? ThoughtWithHoveredTag;
            public Guid? HoveredTag;

            public override string ToString()
            {
                return "[Highlighter T:" + thoughtToStyle.Count + ", L:" + linkToStyle.Count + "]";
            }

            public void ClearAll()
            {
                ThoughtWithHoveredNoteIcon = null;
                gateHovered = -1;
                gateHoveredThought = null;
                ThoughtWithHoveredTag = null;
                HoveredTag = null;
                thoughtToStyle.Clear();
                linkToStyle.Clear();
            }

            /// <summary>
            /// The two dictionaries are new instances, but their ThoughtRep and LinkRep keys are
            /// the same objects as in the source.
            /// </summary>
            public HighlighterState CreateCopy()
            {
                HighlighterState hs = new HighlighterState()
                {
                    gateHoveredThought = gateHoveredThought,
                    ThoughtWithHoveredNoteIcon = ThoughtWithHoveredNoteIcon,
                    gateHovered = gateHovered,
                    HoveredTag = HoveredTag,
                    ThoughtWithHoveredTag = ThoughtWithHoveredTag,
                    thoughtToStyle = new Dictionary<ThoughtRep, ThoughtRep.DisplayStyle>(thoughtToStyle),
                    linkToStyle = new Dictionary<LinkRep, LinkRep.DisplayStyle>(linkToStyle),
                };
                return hs;
            }

            /// <summary>
            /// Adds or overwrites entries from fro but never removes keys of to that fro lacks,
            /// which is why the instance CopyFrom clears first.
            /// </summary>
            public static void CopyFrom<K, V>(Dictionary<K, V> to, Dictionary<K, V> fro)
            {
                foreach (var k in fro.Keys)
                {
                    to[k] = fro[k];
                }
            }

            public void CopyFrom(HighlighterState other)
            {
                // Clearing first makes this state an exact mirror of other rather than a merge
                // with older entries.
                ClearAll();
                CopyFrom(this.linkToStyle, other.linkToStyle);
                CopyFrom(this.thoughtToStyle, other.thoughtToStyle);
                gateHovered = other.gateHovered;
                gateHoveredThought = other.gateHoveredThought;
                ThoughtWithHoveredNoteIcon = other.ThoughtWithHoveredNoteIcon;
                ThoughtWithHoveredTag = other.ThoughtWithHoveredTag;
                HoveredTag = other.HoveredTag;
            }


            /// <summary>
            /// Returns false at the first field that differs; both dictionaries and all five scalar
            /// fields must match for true.
            /// </summary>
            public bool IsSame(HighlighterState other)
            {
                if (Deq.DictionaryEqual(this.thoughtToStyle, other.thoughtToStyle) &&
                        this.gateHovered == other.gateHovered)
                {
                    if (this.ThoughtWithHoveredNoteIcon == other.ThoughtWithHoveredNoteIcon)
                    {
                        if (this.gateHoveredThought == other.gateHoveredThought)
                        {
                            if (this.HoveredTag == other.HoveredTag)
                            {
                                if (this.ThoughtWithHoveredTag == other.ThoughtWithHoveredTag)
                                {
                                    return Deq.DictionaryEqual(this.linkToStyle, other.linkToStyle);
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// The live state that setters change and getters read; snapshot is only a comparison
        /// baseline.
        /// </summary>
        private HighlighterState state;
        private HighlighterState snapshot;

        public void ClearAll()
        {
            state.ClearAll();
        }
        public void MouseOutThought(ThoughtRep tr)
        {
            // Passing NoHighlight makes MouseOverThought delete the entry rather than store a
            // style.
            MouseOverThought(tr, ThoughtRep.DisplayStyle.NoHighlight);                        
        }
        public void MouseOverThought(ThoughtRep tr, ThoughtRep.DisplayStyle style)
        {
            // NoHighlight is never stored, so an absent key means NoHighlight. Without this, a
            // stored NoHighlight and a missing entry would make IsSame report a change that is not
            // visible.
            if (style == ThoughtRep.DisplayStyle.NoHighlight)
            {
                state.thoughtToStyle.Remove(tr);
            } else {
                state.thoughtToStyle[tr] = style;                
            }            
        }

        /// <summary>
        /// Precedence is an explicit style first, then HalfOpaque when tr is end A of the link
        /// being dragged, then NoHighlight.
        /// </summary>
        public ThoughtRep.DisplayStyle GetThoughtStyle(ThoughtRep tr)
        {
            if (state.thoughtToStyle.ContainsKey(tr))
            {
                return state.thoughtToStyle[tr];
            } else if (plex.GetFactory<Interaction.GateInteractFactory>().interactiveLink != null
                && plex.GetFactory<Interaction.GateInteractFactory>().interactiveLink.ThoughtRepA == tr)
            {
                return ThoughtRep.DisplayStyle.HalfOpaque;
            }
            return ThoughtRep.DisplayStyle.NoHighlight;
        }

        /// <summary>
        /// At most one gate is hovered at a time. Highlighting replaces any earlier gate, and
        /// un-highlighting clears only a matching pair. For example, after hovering gate 1 of T and
        /// then gate 2 of U, a late mouse-out for T's gate 1 leaves U's gate 2 hovered.
        /// </summary>
        public void MouseOverGate(ThoughtRep tr, int gateIndex, bool highlight)
        {
            if (highlight)
            {
                state.gateHovered = gateIndex;
                state.gateHoveredThought = tr;
            } else {
                if (tr == state.gateHoveredThought && state.gateHovered == gateIndex)
                {
                    state.gateHoveredThought = null;
                    state.gateHovered = -1;
                }                
            }
        }

        /// <summary>
        /// Only gate indices 0, 1 and 2 are checked, matching the three results of
        /// ComputeGateIndexFromRelation.
        /// </summary>
        public bool CurrentlyMousingOverAnyGate(ThoughtRep tr)
        {
            return IsMousingOverGate(tr, 0)
                || IsMousingOverGate(tr, 1)
                || IsMousingOverGate(tr, 2);
        }

        /// <summary>
        /// Parent maps to 0 and Child to 1; every other relation falls into 2.
        /// </summary>
        private int ComputeGateIndexFromRelation(LinkRep lr)
        {
            if (lr.linkDirection == Core.Model.LinkRelation.Parent)
            {
                return 0;
            } else if (lr.linkDirection == Core.Model.LinkRelation.Child)
            {
                return 1;
            } else
            {
                return 2;
            }
        }

        /// <summary>
        /// True when a dragged link starts at tr from the gate matching its relation, even if no
        /// hover was recorded, or when the stored hover matches tr and index.
        /// </summary>
        public bool IsMousingOverGate(ThoughtRep tr, int index)
        {
            if (plex.GetFactory<Interaction.GateInteractFactory>().interactiveLink != null 
                && plex.GetFactory<Interaction.GateInteractFactory>().interactiveLink.ThoughtRepA == tr 
                && (ComputeGateIndexFromRelation(plex.GetFactory<Interaction.GateInteractFactory>().interactiveLink) == index))
            {
                return true;
            }            
            return (state.gateHoveredThought == tr && state.gateHovered == index);
        }

        

        public void SetThoughtRepStyles(LinkRep lr, ThoughtRep.DisplayStyle style)
        {
            lr.SetThoughtRepStyles(style);
        }

        /// <summary>
        /// Links with no entry report Normal, mirroring how TrySetLinkStyle removes Normal.
        /// </summary>
        public LinkRep.DisplayStyle GetLinkStyle(LinkRep lr)
        {
            if (state.linkToStyle.ContainsKey(lr))
            {
                return state.linkToStyle[lr];
            }
            return LinkRep.DisplayStyle.Normal;
        }

        public void TrySetLinkStyle(LinkRep lr, LinkRep.DisplayStyle style)
        {
            // As with thoughts, Normal is removed rather than stored, so absence and Normal
            // compare equal in IsSame.
            if (style == LinkRep.DisplayStyle.Normal)
            {
                state.linkToStyle.Remove(lr);
            }
            else
            {
                state.linkToStyle[lr] = style;
            }            
        }

        /// <summary>
        /// Compares by Thought.Id, so two distinct ThoughtRep objects for the same thought match;
        /// any null gives false.
        /// </summary>
        private bool IsSameThoughtId(ThoughtRep a, ThoughtRep b)
        {
            if (a != null && b != null && a.Thought != null && b.Thought != null && a.Thought.Id == b.Thought.Id)
            {
                return true;
            }
            return false;
        }
        

        /// <summary>
        /// While a link is dragged, every thought is dimmed except the link's two ends and the gate
        /// factory's last highlighted target. Otherwise, when a link is focused, its end thoughts
        /// stay undimmed unless they sit in a LinearLayout or VerticalLayout. Every other thought
        /// is dimmed, and nothing is dimmed without a focused link.
        /// </summary>
        public bool IsDim(ThoughtRep tr)
        {
            if (IsDraggingLink)
            {
                return (    (InteractiveLinkRep.ThoughtRepA != tr) && 
                            (InteractiveLinkRep.ThoughtRepB != tr) && 
                            (plex.GetFactory<Interaction.GateInteractFactory>().lastHighlightedThoughtRepTarget != tr)
                        );                
            }
            LinkRep focu = plex.GetFactory<Interaction.LinkInteractFactory>().LastLinkFocused;
            if (focu != null)
            {
                if (IsSameThoughtId(focu.ThoughtRepA, tr) || IsSameThoughtId(focu.ThoughtRepB, tr))
                {
                    if (!(tr.ParentLayout is Layouts.LinearLayout) && !(tr.ParentLayout is Layouts.VerticalLayout))
                    {
                        return false;
                    }
                }
            }
            if (focu != null)
            {
                return true;
            }            
            return false;
        }
        /// <summary>
        /// While dragging, every link but the dragged one is dimmed. Otherwise a focused link dims
        /// all others, and with no focus nothing is dimmed.
        /// </summary>
        public bool IsDim(LinkRep lr)
        {
            if (IsDraggingLink)
            {
                return (InteractiveLinkRep != lr);
            }
            LinkRep focu = plex.GetFactory<Interaction.LinkInteractFactory>().LastLinkFocused;
            // Matching by linkId keeps the focused link undimmed even when lr is a different
            // LinkRep object for the same link.
            if (focu != null && lr.linkId == focu.linkId)
            {
                // we make sure the focused link gets every pixel of attention
                return false;
            }
            if (focu != null)
            {
                return (focu != lr);
            }
            return false;
        }

        

        /// <summary>
        /// A non-null value is the link currently being dragged from a gate, which IsDraggingLink
        /// relies on.
        /// </summary>
        public LinkRep InteractiveLinkRep
        {
            get
            {
                return plex.GetFactory<Interaction.GateInteractFactory>().interactiveLink;
            }
        }

        public bool IsDraggingLink
        {            
            get
            {
                return (InteractiveLinkRep != null);
            }
        }

        public bool IsNoteIconHovered(Guid thoughtId)
        {
            return (state.ThoughtWithHoveredNoteIcon != null
                && state.ThoughtWithHoveredNoteIcon.Value == thoughtId);
        }

        /// <summary>
        /// Only one note icon is tracked, so setting a new thought replaces the previous one.
        /// </summary>
        public void SetIconHovered(Guid thoughtId)
        {            
            state.ThoughtWithHoveredNoteIcon = thoughtId;
        }

        public bool IsAnyNoteIconHovered
        {
            get { return state.ThoughtWithHoveredNoteIcon != null; }
        }

        public void ClearHoveredNoteIcon()
        {
            state.ThoughtWithHoveredNoteIcon = null;
        }

        /// <summary>
        /// Both ids must be set and match; a hovered tag on a different thought returns false.
        /// </summary>
        public bool IsTagHovered(Guid taggedThoughtId, Guid tagId)
        {
            return (state.ThoughtWithHoveredTag != null 
                && state.ThoughtWithHoveredTag.Value == taggedThoughtId
                && state.HoveredTag != null
                && state.HoveredTag.Value == tagId);
        }

        public bool IsAnyTagHovered
        {
            // Checks only HoveredTag, so it can be true while ThoughtWithHoveredTag is still null.
            get { return state.HoveredTag  != null; }
        }

        public void ClearHoveredTag()
        {
            // Both tag fields are cleared together, whereas the two setters below change them
            // independently.
            state.ThoughtWithHoveredTag = null;
            state.HoveredTag = null;
        }

        public Guid? HoveredTag
        {
            get { return state.HoveredTag; }
        }

        public Guid? ThoughtWithHoveredTag
        {
            get { return state.ThoughtWithHoveredTag; }
        }

        /// <summary>
        /// Sets only the thought side; IsTagHovered also needs SetHoveredTag before it can return
        /// true.
        /// </summary>
        public void SetThoughtWithHoveredTag(Guid id)
        {
            state.ThoughtWithHoveredTag = id;
        }

        public void SetHoveredTag(Guid id)
        {
            state.HoveredTag = id;
        }
    }
}
