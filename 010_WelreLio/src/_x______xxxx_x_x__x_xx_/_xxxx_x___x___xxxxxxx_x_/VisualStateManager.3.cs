/*
 * Defines StateData, the container of all mutable visual state, along with the clear, copy and
 * compare operations used by the snapshot logic. Clone and CopyFrom give the copy its own
 * dictionaries, so later map changes in one state don't reach the other; the item references
 * themselves are shared. IsSameAs compares every field, and this is how CommitChanges decides
 * whether anything changed.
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
        private class StateData
        {
            /// <summary>
            /// Builds a summary from the two dictionary counts, with the surrounding text produced
            /// by Decode.
            /// </summary>
            public override string ToString()
            {
                string text = Decode("{oGRT/#60+\u0003\u001FT/¸", "Ï%×SSº\u007F");
                int count = ThoughtStates.Count;
                string text2 = text + count.ToString() + Decode("cv\u0011^", "");
                int count2 = LinkStates.Count;
                return text2 + count2.ToString() + Decode("0", "");
            }

            /// <summary>
            /// Returns every field to its initializer value; PressedIndex -1 means nothing is
            /// pressed.
            /// </summary>
            public void Clear()
            {
                MarkedId = null;
                PressedIndex = -1;
                PressedThought = null;
                PairStartId = null;
                PairEndId = null;
                ThoughtStates.Clear();
                LinkStates.Clear();
            }

            public StateData Clone()
            {
                return new StateData
                {
                    PressedThought = PressedThought,
                    MarkedId = MarkedId,
                    PressedIndex = PressedIndex,
                    PairEndId = PairEndId,
                    PairStartId = PairStartId,
                    ThoughtStates = new Dictionary<CanvasThoughtItem, CanvasThoughtItem.ThoughtVisualState>(ThoughtStates),
                    LinkStates = new Dictionary<CanvasLinkItem, CanvasLinkItem.LinkVisualState>(LinkStates)
                };
            }

            /// <summary>
            /// Takes the sum of the first four key characters as a seed, then XORs each input
            /// character with (seed + 7 * position) % 255.
            /// </summary>
            private static string Decode(string input, string key)
            {
                char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
                char[] array = input.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    int num = (c + i * 7) % 255;
                    array[i] = (char)((int)array[i] ^ num);
                }

                return new string(array);
            }

            /// <summary>
            /// Adds or overwrites each source entry in target. Target keys that are absent from
            /// source are left in place.
            /// </summary>
            public static void CopyEntries<K, V>(Dictionary<K, V> target, Dictionary<K, V> source)
            {
                foreach (K key in source.Keys)
                {
                    ((IDictionary<K, V>)target)[key] = ((IDictionary<K, V>)source)[key];
                }
            }

            public void CopyFrom(StateData other)
            {
                // Clearing first makes the result equal to other, not a merge of both states,
                // because CopyEntries never removes keys.
                Clear();
                CopyEntries<CanvasLinkItem, CanvasLinkItem.LinkVisualState>(LinkStates, other.LinkStates);
                CopyEntries<CanvasThoughtItem, CanvasThoughtItem.ThoughtVisualState>(ThoughtStates, other.ThoughtStates);
                PressedIndex = other.PressedIndex;
                PressedThought = other.PressedThought;
                MarkedId = other.MarkedId;
                PairStartId = other.PairStartId;
                PairEndId = other.PairEndId;
            }

            public bool IsSameAs(StateData other)
            {
                // Every field must match. The scalar checks run between the two dictionary
                // comparisons, and the first mismatch returns false.
                if (WelreLio.Client.Plex.Deq.DictionaryEqual<CanvasThoughtItem, CanvasThoughtItem.ThoughtVisualState>(ThoughtStates, other.ThoughtStates) && PressedIndex == other.PressedIndex)
                {
                    if (MarkedId == other.MarkedId && PressedThought == other.PressedThought && PairEndId == other.PairEndId && PairStartId == other.PairStartId)
                    {
                        return WelreLio.Client.Plex.Deq.DictionaryEqual<CanvasLinkItem, CanvasLinkItem.LinkVisualState>(LinkStates, other.LinkStates);
                    }
                }

                return false;
            }

            /// <summary>
            /// -1 means no thought is pressed; SetPressedThought stores the button index of a press
            /// here.
            /// </summary>
            public int PressedIndex = -1;

            public CanvasThoughtItem PressedThought;

            public Guid? MarkedId = null;

            public Dictionary<CanvasThoughtItem, CanvasThoughtItem.ThoughtVisualState> ThoughtStates = new Dictionary<CanvasThoughtItem, CanvasThoughtItem.ThoughtVisualState>();

            public Guid? PairStartId = null;

            public Dictionary<CanvasLinkItem, CanvasLinkItem.LinkVisualState> LinkStates = new Dictionary<CanvasLinkItem, CanvasLinkItem.LinkVisualState>();

            public Guid? PairEndId = null;
        }
    }
}
