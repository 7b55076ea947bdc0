// Gap: the tree of one value type that the 010/014/015 callers walk (type, tag and thought trees; the widget rows of the
// tag and export dialogs): declared nowhere; written in WelreLio.Collections, the namespace its callers name, with the
// members they use: a node's value and its children.
using System.Collections.Generic;

namespace WelreLio.Collections
{
    public class TreeNode<T>
    {
        public TreeNode() { }

        public TreeNode(T value) { Value = value; }

        public T Value { get; set; }

        public List<TreeNode<T>> Children { get; } = new List<TreeNode<T>>();
    }
}
