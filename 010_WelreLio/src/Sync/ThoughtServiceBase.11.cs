/*
 * Holds predicate objects for filtering Thought links and items: each class keeps, in public
 * fields, the state its methods compare against, so the fields must be set before a method is used
 * as a predicate. The checks compare a link's OtherId with the owner's current brain, its focused
 * thought or a node's Id, several only for reversed links. Two delegate types for tab callbacks
 * follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio.Sync
{
    public abstract partial class ThoughtServiceBase
    {
        /// <summary>
        /// Id-based checks cast Node to BrainModels.Thought and throw if it holds another item; the
        /// other checks need Owner set.
        /// </summary>
        private sealed class BrainFilter
        {
            public ThoughtServiceBase Owner;
            public BrainModels.Item Node;

            internal bool ContainsId(Thought thought)
            {
                return thought.IsReversed && Owner.CurrentBrain.ThoughtIds.Contains(thought.OtherId);
            }

            internal bool IsOtherId(Thought thought)
            {
                return !thought.IsReversed && ((BrainModels.Thought)Node).Id != thought.OtherId;
            }

            internal bool MatchesNullableId(Thought thought)
            {
                // Unlike the reversed variant, direction is ignored here.
                return thought.OtherId == Owner.CurrentBrain.FocusedThoughtId;
            }

            internal bool MatchesNullableIdReversed(Thought thought)
            {
                return thought.IsReversed && Owner.CurrentBrain.FocusedThoughtId == thought.OtherId;
            }

            internal bool IdEquals(Thought thought)
            {
                return thought.OtherId == ((BrainModels.Thought)Node).Id;
            }

            internal bool IsIdEqualWhenSet(Thought thought)
            {
                return thought.IsReversed && ((BrainModels.Thought)Node).Id == thought.OtherId;
            }
        }

        private sealed class ParentIdFilter
        {
            public Guid? ParentId;

            internal bool MatchesParentId(Thought thought)
            {
                return thought.IsReversed && ParentId == thought.OtherId;
            }
        }

        private sealed class IndexedIdFilter
        {
            public List<Guid> Ids;
            public int Index;
            public Func<BrainModels.Item, bool> Predicate;

            internal bool IsIdAtIndex(BrainModels.Item item)
            {
                // Ids[Index] throws when Index is outside Ids.
                return ((BrainModels.Thought)item).Id == Ids[Index];
            }
        }

        public delegate void UpdateTabBrainStatusHandler(ClientRequest request);
        public delegate void UpdateTabNameHandler(string name);
    }
}
