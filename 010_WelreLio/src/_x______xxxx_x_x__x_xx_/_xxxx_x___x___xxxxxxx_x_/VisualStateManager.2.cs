/*
 * Reads and writes the visual state held in _current: per-thought and per-link states, one pressed
 * thought with its button index, one marked id and a start/end id pair. Several queries also
 * consult the active link exposed by the host, which can make a thought count as pressed and
 * decides which thoughts and links are faded. The setters here only change _current; the host is
 * told about changes only through CommitChanges.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SkiaSharp;
using WelreLio._x______xxxx_x_x__x_xx_._xxxxxx_xxx__xx__xxxx;
using WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x;
using WelreLio._xxxx___xx_x__x_xxxxxx;

namespace WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_
{
    public partial class VisualStateManager
    {
        public void SetThoughtState(CanvasThoughtItem thought, CanvasThoughtItem.ThoughtVisualState state)
        {
            // Storing the default value removes the entry instead, so ThoughtStates only ever
            // holds non-default states.
            if (state == default(CanvasThoughtItem.ThoughtVisualState))
            {
                _current.ThoughtStates.Remove(thought);
                return;
            }

            _current.ThoughtStates[thought] = state;
        }

        public CanvasThoughtItem.ThoughtVisualState GetThoughtState(CanvasThoughtItem thought)
        {
            // Lookup order: a stored entry wins; failing that, a thought that is the active link's
            // __xx__x__xxxx_xxx__x_xx gets ____xx____xx_xxx_xxx; anything else gets
            // ____x__x__xx_xxx_x_xxx_x.
            if (_current.ThoughtStates.ContainsKey(thought))
            {
                return _current.ThoughtStates[thought];
            }

            if (_host.__xxx_x_x_x_xxx_x___<_xx____xxx__x__xx_x___._x_xx__xxxx_xxx__xxxxx_x>().__xxxx_xx_xxxx_______xx != null && _host.__xxx_x_x_x_xxx_x___<_xx____xxx__x__xx_x___._x_xx__xxxx_xxx__xxxxx_x>().__xxxx_xx_xxxx_______xx.__xx__x__xxxx_xxx__x_xx == thought)
            {
                return CanvasThoughtItem.ThoughtVisualState.____xx____xx_xxx_xxx;
            }

            return CanvasThoughtItem.ThoughtVisualState.____x__x__xx_xxx_x_xxx_x;
        }

        /// <summary>
        /// All thoughts share one pressed slot. A press overwrites it, and a release clears it only
        /// when both thought and index match the stored press. Example: after pressing A with index
        /// 1, releasing A with index 0 leaves A pressed with index 1.
        /// </summary>
        public void SetPressedThought(CanvasThoughtItem thought, int index, bool pressed)
        {
            if (pressed)
            {
                _current.PressedIndex = index;
                _current.PressedThought = thought;
                return;
            }

            if (thought != _current.PressedThought || _current.PressedIndex != index)
            {
                return;
            }

            _current.PressedThought = null;
            _current.PressedIndex = -1;
        }

        public bool IsThoughtPressed(CanvasThoughtItem thought)
        {
            // Only indexes 0, 1 and 2 are tried, which covers every value GetButtonIndex returns.
            return IsThoughtPressedWith(thought, 0) || IsThoughtPressedWith(thought, 1) || IsThoughtPressedWith(thought, 2);
        }

        /// <summary>
        /// Maps the link's __xxxxx_xxx___x_x_xx_xx to a button index: MouseLeftDown gives 0,
        /// MouseRightDown gives 1, and any other value gives 2.
        /// </summary>
        private int GetButtonIndex(CanvasLinkItem link)
        {
            if (link.__xxxxx_xxx___x_x_xx_xx == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.MouseLeftDown)
            {
                return 0;
            }

            if (link.__xxxxx_xxx___x_x_xx_xx == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.MouseRightDown)
            {
                return 1;
            }

            return 2;
        }

        public bool IsThoughtPressedWith(CanvasThoughtItem thought, int index)
        {
            // The active link counts as a press of its __xx__x__xxxx_xxx__x_xx thought, using the
            // button index derived from that link, even when nothing is stored in _current.
            // Otherwise the stored press must match both the thought and the index.
            if (_host.__xxx_x_x_x_xxx_x___<_xx____xxx__x__xx_x___._x_xx__xxxx_xxx__xxxxx_x>().__xxxx_xx_xxxx_______xx != null && _host.__xxx_x_x_x_xxx_x___<_xx____xxx__x__xx_x___._x_xx__xxxx_xxx__xxxxx_x>().__xxxx_xx_xxxx_______xx.__xx__x__xxxx_xxx__x_xx == thought && GetButtonIndex(_host.__xxx_x_x_x_xxx_x___<_xx____xxx__x__xx_x___._x_xx__xxxx_xxx__xxxxx_x>().__xxxx_xx_xxxx_______xx) == index)
            {
                return true;
            }

            return _current.PressedThought == thought && _current.PressedIndex == index;
        }

        /// <summary>
        /// Passes a thought state straight to the link and records nothing in _current, so
        /// GetLinkState and IsSameAs don't see it.
        /// </summary>
        public void ApplyLinkState(CanvasLinkItem link, CanvasThoughtItem.ThoughtVisualState state)
        {
            link._x_xx_x_x_xx_x____xx__(state);
        }

        public CanvasLinkItem.LinkVisualState GetLinkState(CanvasLinkItem link)
        {
            if (_current.LinkStates.ContainsKey(link))
            {
                return _current.LinkStates[link];
            }

            return CanvasLinkItem.LinkVisualState._xxxxx_x_xx__x_xx_x_x_;
        }

        public void SetLinkState(CanvasLinkItem link, CanvasLinkItem.LinkVisualState state)
        {
            if (state == default(CanvasLinkItem.LinkVisualState))
            {
                _current.LinkStates.Remove(link);
                return;
            }

            _current.LinkStates[link] = state;
        }

        private bool ShareSameItem(CanvasThoughtItem first, CanvasThoughtItem second)
        {
            // Two thoughts share an item when both thoughts and both _xx__xxxx__xxx_xxx__xx__
            // values are non-null and their Ids are equal; any null gives false.
            return first != null && second != null && first._xx__xxxx__xxx_xxx__xx__ != null && second._xx__xxxx__xxx_xxx__xx__ != null && first._xx__xxxx__xxx_xxx__xx__.Id == second._xx__xxxx__xxx_xxx__xx__.Id;
        }

        public bool IsFaded(CanvasThoughtItem thought)
        {
            // While a link is active, every thought fades except its two ends and the host's
            // _xx_x__x_x_x_x__xx__xx__.
            if (HasActiveLink)
            {
                return ActiveLink.__xx__x__xxxx_xxx__x_xx != thought && ActiveLink.___x_xx_____x__x_xxxx_ != thought && _host.__xxx_x_x_x_xxx_x___<_xx____xxx__x__xx_x___._x_xx__xxxx_xxx__xxxxx_x>()._xx_x__x_x_x_x__xx__xx__ != thought;
            }

            CanvasLinkItem link = _host.__xxx_x_x_x_xxx_x___<_xx____xxx__x__xx_x___.____x_xx_xxx____xx__xxx>()._x__xxxx___xx____x_xxxx_;
            // With no active link, the host's _x__xxxx___xx____x_xxxx_ link decides. A thought
            // that shares an item with either end of it stays unfaded, unless its
            // ___xxxx_xx_x_xx_______x_ is one of the two excluded types. Every other thought
            // fades, and when there is no such link nothing fades.
            if (link != null && (ShareSameItem(link.__xx__x__xxxx_xxx__x_xx, thought) || ShareSameItem(link.___x_xx_____x__x_xxxx_, thought)) && !(thought.___xxxx_xx_x_xx_______x_ is __xx_x_xxx_x___xx___x_xx._xx_xx__x_xxx___x_xxx) && !(thought.___xxxx_xx_x_xx_______x_ is __xx_x_xxx_x___xx___x_xx.__x_x___xxxx_x__x_x_))
            {
                return false;
            }

            if (link != null)
            {
                return true;
            }

            return false;
        }

        public bool IsFaded(CanvasLinkItem link)
        {
            // Same pattern as for thoughts: only the active link stays unfaded. With no active
            // link, links whose _______x_xx_x_x__xx___x equals that of the host's
            // _x__xxxx___xx____x_xxxx_ link stay unfaded.
            if (HasActiveLink)
            {
                return ActiveLink != link;
            }

            CanvasLinkItem otherLink = _host.__xxx_x_x_x_xxx_x___<_xx____xxx__x__xx_x___.____x_xx_xxx____xx__xxx>()._x__xxxx___xx____x_xxxx_;
            if (otherLink != null && link._______x_xx_x_x__xx___x == otherLink._______x_xx_x_x__xx___x)
            {
                return false;
            }

            if (otherLink != null)
            {
                return true;
            }

            return false;
        }

        public CanvasLinkItem ActiveLink
        {
            get
            {
                return _host.__xxx_x_x_x_xxx_x___<_xx____xxx__x__xx_x___._x_xx__xxxx_xxx__xxxxx_x>().__xxxx_xx_xxxx_______xx;
            }
        }

        public bool HasActiveLink
        {
            get
            {
                return ActiveLink != null;
            }
        }

        public bool IsMarked(Guid id)
        {
            return _current.MarkedId != null && _current.MarkedId.Value == id;
        }

        public void SetMarked(Guid id)
        {
            _current.MarkedId = id;
        }

        public bool HasMarked
        {
            get
            {
                return _current.MarkedId != null;
            }
        }

        public void ClearMarked()
        {
            _current.MarkedId = null;
        }

        public bool IsPairSelected(Guid startId, Guid endId)
        {
            // Order matters here. A stored (a, b) doesn't match a query for (b, a), and a pair
            // with only one end set never matches.
            return _current.PairStartId != null && _current.PairStartId.Value == startId && _current.PairEndId != null && _current.PairEndId.Value == endId;
        }

        public bool HasPairEnd
        {
            get
            {
                return _current.PairEndId != null;
            }
        }

        public void ClearPair()
        {
            _current.PairStartId = null;
            _current.PairEndId = null;
        }

        public Guid? PairEnd
        {
            get
            {
                return _current.PairEndId;
            }
        }

        public Guid? PairStart
        {
            get
            {
                return _current.PairStartId;
            }
        }

        public void SetPairStart(Guid id)
        {
            _current.PairStartId = id;
        }

        public void SetPairEnd(Guid id)
        {
            _current.PairEndId = id;
        }
    }
}
