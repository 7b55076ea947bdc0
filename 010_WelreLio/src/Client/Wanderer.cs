/*
 * Picks a random neighbour of the active thought and activates it. The choice is weighted by link
 * counts remembered from earlier visits and biased away from recently activated thoughts. State
 * kept between calls: recentlyActivatedIds holds ids in activation order, and linkCounts caches
 * how many parents, children and jumps each visited thought had. Each call reads the current
 * thought graph from the BrainContext, updates both structures, and ends by activating the chosen
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model.Transient;

namespace WelreLio.Client
{
    public class Wanderer
    {
        /// <summary>
        /// Caps the history. Once it is exceeded, the oldest id is dropped together with its cached
        /// link count.
        /// </summary>
        private const int MAX_WANDER_TRACK = 2000;

        private readonly BrainContext brainContext;

        private readonly List<Guid> recentlyActivatedIds = new List<Guid>();
        private readonly Dictionary<Guid, int> linkCounts = new Dictionary<Guid, int>();
        private readonly Random random = new Random();

        public Wanderer(BrainContext brainContext)
        {
            this.brainContext = brainContext;
        }

        public void ActivateRandomThought()
        {
            var thoughtGraph = brainContext.CurrentThoughtGraph;
            var parents = thoughtGraph.Parents.Select(t => t.Id).ToList();
            var siblings = thoughtGraph.Siblings.Select(t => t.Id).ToList();

            // Parents, children and jumps form one candidate pool; siblings are kept in a separate
            // pool.
            var children = new List<Guid>();
            children.AddRange(parents);
            children.AddRange(thoughtGraph.Children.Select(t => t.Id));
            children.AddRange(thoughtGraph.Jumps.Select(t => t.Id));

            // Caches the active thought's link total before the pool is expanded with duplicates.
            linkCounts[brainContext.ActiveThought.Id] = children.Count;
            var extra = new List<Guid>();
            // Adds duplicates in proportion to remembered connectivity. A candidate with a cached
            // count of 3 appears 1 + 3 = 4 times; counts of 0 or 1, or no cached count, add
            // nothing.
            foreach (var id in children)
            {
                if (linkCounts.ContainsKey(id) && linkCounts[id] > 1)
                {
                    for (var i = 0; i < linkCounts[id]; i++)
                    {
                        extra.Add(id);
                    }
                }
            }
            children.AddRange(extra);
            extra.Clear();
            foreach (var id in siblings)
            {
                if (linkCounts.ContainsKey(id) && linkCounts[id] > 1)
                {
                    for (var i = 0; i < linkCounts[id]; i++)
                    {
                        extra.Add(id);
                    }
                }
            }
            siblings.AddRange(extra);

            var activateId = Guid.Empty;
            var attempts = 0;

            // Repeats until a candidate is accepted. If both pools are empty, it returns without
            // activating anything.
            while (activateId == Guid.Empty)
            {
                // A sibling wins with probability 1/siblingsWeight. Example: 5 siblings after
                // duplication gives (5 + 3)^1.2 ≈ 12.1, truncated to 12, so about 1 in 12 draws.
                // With no siblings the pick always comes from the other pool.
                var siblingsWeight = (int)Math.Pow(siblings.Count + 3, 1.2);
                if (siblingsWeight < 0) //overflow
                {
                    siblingsWeight = int.MaxValue;
                }
                if (siblings.Count > 0 && random.Next(siblingsWeight) == 0)
                {
                    var index = random.Next(siblings.Count);
                    activateId = siblings[index];
                }
                else if (children.Count > 0)
                {
                    var index = random.Next(children.Count);
                    activateId = children[index];
                }
                else
                {
                    return;
                }

                // A recently used id is kept with probability howRecent² / (pool total)², where
                // howRecent is 1 for the last activation. Example: with 10 candidates, the last
                // one passes 1 in 100 tries, and one 10 steps back always passes.
                var recentIndex = recentlyActivatedIds.IndexOf(activateId);
                if (recentIndex != -1)
                {
                    var howRecent = recentlyActivatedIds.Count - recentIndex;
                    var candidatesWeight = (int)Math.Pow(siblings.Count + children.Count, 2);
                    if (candidatesWeight < 0) //overflow
                    {
                        candidatesWeight = int.MaxValue;
                    }
                    var candidateCompWeight = (int)Math.Pow(howRecent, 2);
                    if (candidateCompWeight < 0) //overflow
                    {
                        candidateCompWeight = int.MaxValue;
                    }
                    if (random.Next(candidatesWeight) < candidateCompWeight)
                    {
                        // An accepted repeat is removed from its old position and re-appended
                        // below, so it moves to the newest end of the history.
                        recentlyActivatedIds.Remove(activateId);
                    }
                    else
                    {
                        activateId = Guid.Empty;
                    }
                }
                attempts++;
            }

            recentlyActivatedIds.Add(activateId);
            if (recentlyActivatedIds.Count > MAX_WANDER_TRACK)
            {
                var removeId = recentlyActivatedIds.First();
                recentlyActivatedIds.Remove(removeId);
                if (linkCounts.ContainsKey(removeId))
                {
                    linkCounts.Remove(removeId);
                }
            }
            brainContext.ActivateThought(activateId);
        }
    }
}
