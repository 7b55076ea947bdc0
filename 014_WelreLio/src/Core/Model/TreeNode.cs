// Gap: the tree of one value type that the 010/014/015 callers walk (type, tag and thought trees; the widget rows of the
// tag and export dialogs): declared nowhere; written in WelreLio.Collections, the namespace its callers name, with the
// members they use: a node's value, its children, and its ancestors, which FilterPanel walks up (the tree's builder
// sets each node's Parent, as 014 Core/BrainServices.cs does for its keyed tree).
using System.Collections.Generic;

namespace WelreLio.Collections
{
    public class TreeNode<T>
    {
        public TreeNode() { }

        public TreeNode(T value) { Value = value; }

        public T Value { get; set; }

        public TreeNode<T> Parent { get; set; }

        public List<TreeNode<T>> Children { get; } = new List<TreeNode<T>>();

        public IEnumerable<TreeNode<T>> Ancestors()
        {
            for (TreeNode<T> node = Parent; node != null; node = node.Parent)
                yield return node;
        }
    }
}
