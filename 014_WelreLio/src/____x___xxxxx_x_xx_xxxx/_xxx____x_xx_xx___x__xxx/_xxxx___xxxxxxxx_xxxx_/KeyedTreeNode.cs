// Gap: the tree of keyed items that the type caches load (TypeHierarchyCache, Common_Model's TypeHierarchy) and that
// the brain connectors hand out (BrainLogicConnector.GetThoughtTypeTree, GetLinkTypeTree): declared nowhere; written
// in WelreLio.Collections, beside IKeyedItem, with the members its callers use (a node's value and its children).
using System.Collections.Generic;

namespace WelreLio.Collections
{
    public class KeyedTreeNode<TValue, TKey>
    {
        public TValue Value { get; set; }

        public List<KeyedTreeNode<TValue, TKey>> Children { get; } = new List<KeyedTreeNode<TValue, TKey>>();
    }
}
