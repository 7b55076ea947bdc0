// Gap: NodePointerEventData carries the nodes under the pointer as a List<Node> of WelreLio.Nodes; no file declares
// Node, and the event data reads none of its members.
namespace WelreLio.Nodes
{
    /// <summary>A node of the view under the pointer.</summary>
    public class Node
    {
    }
}
