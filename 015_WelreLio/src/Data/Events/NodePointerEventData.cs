/*
 * Bundles a pointer position, a list of nodes and a sticky flag as event arguments, with a Handled
 * flag that starts false.
 */
using Xwt;
using System;
using System.Collections.Generic;
using WelreLio.Nodes;

namespace WelreLio.Data.Events;

/// <summary>
///     Defines the data for the NodePointer event.
/// </summary>
public class NodePointerEventData : EventArgs
{
    public NodePointerEventData(Point point, List<Node> nodes, bool sticky)
    {
        Point = point;
        // The caller's list is stored by reference, not copied, so later changes to it show
        // through Nodes.
        Nodes = nodes;
        Sticky = sticky;
        Handled = false;

    }

    #region Properties

    public Point Point;

    public List<Node> Nodes;

    public bool Sticky;

    public bool Handled;

    #endregion
}
