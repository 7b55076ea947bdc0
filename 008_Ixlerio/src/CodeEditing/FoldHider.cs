/*
 * Keeps a counter per requester that rises on add requests and falls on remove requests. A
 * requester holds lines while its count is positive.
 */
using System.Collections.Generic;

namespace Ixlerio.CodeEditing
{
    public class FoldHider
    {
        private Dictionary<FilterRequester, int> filters = new Dictionary<FilterRequester, int>();

        public FoldHider()
        {
        }

        public void ChangeFilter(LineFilter filter)
        {
            // An unknown requester starts at 0. Removes can push the count below zero, and later
            // adds must then outweigh them.
            if (!filters.ContainsKey(filter.mRequester))
                filters[filter.mRequester] = 0;
            filters[filter.mRequester] += filter.mAdd ? 1 : -1;
        }

        public bool IsLineHeld(FilterRequester requester)
        {
            // A requester that was never seen is not holding anything.
            return filters.ContainsKey(requester) && filters[requester] > 0;
        }

        public void ClearAllFolds()
        {
            filters.Clear();
        }
    }
}
