// Gap: the tree of one value type that the 010/014/015 callers walk (type, tag and thought trees; the widget rows of the
// tag and export dialogs): declared nowhere; written in WelreLio.Collections, the namespace its callers name, with the
// members they use (a node's value, its children, and its ancestors, which FilterPanel walks up).
using System.Collections.Generic;

namespace WelreLio.Collections
{
    public class TreeNode<T>
    {
        public TreeNode() { Children = new ChildList(this); }

        public TreeNode(T value) : this() { Value = value; }

        public T Value { get; set; }

        public TreeNode<T> Parent { get; private set; }

        public ChildList Children { get; }

        public IEnumerable<TreeNode<T>> Ancestors()
        {
            for (TreeNode<T> node = Parent; node != null; node = node.Parent)
                yield return node;
        }

        // The children of one node: adding a node makes this node its parent.
        public class ChildList : List<TreeNode<T>>
        {
            private readonly TreeNode<T> owner;

            public ChildList(TreeNode<T> owner) { this.owner = owner; }

            public new void Add(TreeNode<T> child)
            {
                child.Parent = owner;
                base.Add(child);
            }
        }
    }
}
