/*
 * Builds a tree of items of one kind, Type or Tag, by walking the links a session loads
 * breadth-first from a set of root items. The method opens a session from brain, loads the items
 * and the links of the matching link kind, and for Type items first copies one attachment into
 * each item. Nested closure objects carry the link list, the node being expanded and the current
 * link into the filter predicates. An item whose Id was already visited still gets a node under
 * its new parent but is not queued again, and that case is logged. A summary with counts is logged
 * before the tree is wrapped and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x_xx__xx_____xxx___x__x
{
    public partial class ____xxxxx_xx_xx___x_x_x_
    {
        /// <summary>
        /// Returns the wrapped tree for kind, or the static value at 17 when the flag on brain is
        /// false. Only Type and Tag are handled; any other kind falls through the switch and throws
        /// at 305. Siblings at every level, roots included, are ordered by Name, so the shape
        /// depends only on the loaded items and links and not on their load order.
        /// </summary>
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x, System.Guid>> _x___xxx_x__xx_xx_xxx_x(
            ________x__xxx_x____x_ brain,
            WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x kind
        )
        {
            // When the flag on brain is false, the method returns at once through that static
            // member, so no session is opened and nothing is loaded or logged.
            if (!brain.____x__xxxxxxxx_xx_x_x_)
            {
                return WelreLio
                    ._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio
                        ._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x, System.Guid>>>._xxx_xx__xxxxxx_x_x___xx();
            }

            // Type and Tag share one block, and the few places where they differ test kind inline.
            switch (kind)
            {
                case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Type:
                case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Tag:
                {
                    using WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__._x____xxxx___x_xx_x_xxx session =
                        __xx___x_____xxx___x__._x__x_xxx_xx_xx___x_xxx(brain);

                    // Holds the link list (set at 45) that later link filters read, and supplies
                    // the root predicate used at 83.
                    var scope = new ____xxxxx_xx_xx___x_x_x_.ay();

                    // The session returns this list once, and it is reused both to pick roots and
                    // to resolve every link target at 137. An item missing from it can never
                    // appear in the tree.
                    List<WelreLio
                        ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> items =
                        session._x_x__x__xxxx_____xx_x_x(kind);

                    // Type maps to the first link kind and Tag to the second. This choice decides
                    // which links are loaded at 45 and is also written into the warning at 141.
                    WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx linkKind =
                        kind
                        == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x
                            .Type
                            ? WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx
                            ._______xxx__xxx_x__xx_
                            : WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x___xxx__x__x_xxx_xxx
                            ._____x_x_x_xx_x_xxxxx;

                    // Loaded once, before the traversal. Every level filters this same list, so
                    // the cost of each level grows with the total link count, not with the number
                    // of children.
                    scope._x_____xx_xxxx_xx_____x_ = session.__xx__xxx_x_xxxxx_x_xx_(linkKind);

                    List<WelreLio
                        ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> roots;
                    Queue<
                        WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<
                            WelreLio
                                ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x,
                            System.Guid>> queue;
                    WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<WelreLio
                        ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x,
                    System.Guid> tree;
                    // Holds the Ids of items already queued. It is what ends the walk when links
                    // form a cycle.
                    HashSet<System.Guid> visited;
                    // Counts the queued nodes only. Nodes added for already-visited items are not
                    // counted, so it can be smaller than the number of nodes in the tree.
                    int nodeCount;

                    // The attachment step runs only for Type, and it runs before the roots are
                    // picked, so the root predicate and later readers see the copied attachments.
                    if (kind
                        == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x
                            .Type)
                    {
                        foreach (WelreLio
                                ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x item in
                            items)
                        {
                            // The key is the same for every item, because it depends only on the
                            // member of brain and a constant, so each item gets at most one
                            // lookup.
                            System.Guid key =
                                __xx_x______xx___xxx____.__xxxx__x___xx_xx__x_xx(
                                    brain._xx_x___xxxxx__xxx__x,
                                    __xx_x______xx___xxx____
                                    ._____x_x__xxxx_x_xx_x_x._xx_xx__xxx_x__x_x_x___x
                                );
                            WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.FieldInstance attachment =
                                session.__xx___x_xx_x__xx_x_____(item.Id, key);
                            // A null result leaves the item's dictionary unchanged, so an item
                            // with no attachment simply has no entry under key.
                            if (attachment != null)
                            {
                                item.__xxx___x_xx_xx_x_x__x[key] = attachment;
                            }
                        }
                    }

                    // The roots are the items that pass the closure's predicate, sorted by Name.
                    // If no item passes, the loop at 120 never runs and the returned tree is
                    // empty.
                    roots = items
                        .Where(scope.tr)
                        .OrderBy(___ => ___.Name)
                        .ToList();
                    queue = new Queue<
                        WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<
                            WelreLio
                                ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x,
                            System.Guid>>();
                    // The tree root is built without an item. Only its child collection is filled,
                    // with one node per root item.
                    tree = new WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<
                        WelreLio
                            ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x,
                        System.Guid>();
                    visited = new HashSet<System.Guid>();
                    nodeCount = 0;

                    foreach (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x item in
                        roots)
                    {
                        // Each root is queued, attached under the tree root, marked visited and
                        // counted. Marking roots visited means that when another item links to a
                        // root, the root shows up there as a leaf and is not expanded a second
                        // time.
                        var node = new WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<
                            WelreLio
                                ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x,
                            System.Guid>(item);
                        queue.Enqueue(node);
                        ((WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<
                            WelreLio
                                ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>
                        )tree).__xxx____x____xxxx_x__x_.Add(
                            (WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<
                                WelreLio
                                    ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>)
                            node
                        );
                        visited.Add(item.Id);
                        nodeCount++;
                    }

                    // Each pass takes one node from the queue and turns its matching links into
                    // child nodes. Unvisited children are queued, so the tree fills level by
                    // level. Example: roots A and B each link to C. A and B are queued and
                    // nodeCount becomes 2. Expanding A adds C, queues it and makes nodeCount 3.
                    // Expanding B adds a second C node, logs it and does not queue it. Expanding C
                    // adds nothing. The final tree has four item nodes while nodeCount is 3.
                    while (queue.Count > 0)
                    {
                        // The closure stores the node being expanded so that the link filter at
                        // 129 can compare each link with it.
                        var level = new ____xxxxx_xx_xx___x_x_x_.ba();
                        level._xx_xxx_xx___xxx____x_ = queue.Dequeue();
                        var children = new List<
                            WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>();
                        IEnumerator<
                            WelreLio
                                ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx> enumerator =
                            scope._x_____xx_xxxx_xx_____x_.Where(level.tu).GetEnumerator();
                        // The try/finally disposes the link enumerator even when SingleOrDefault
                        // throws.
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                var linkScope = new ____xxxxx_xx_xx___x_x_x_.bb();
                                linkScope.link = enumerator.Current;
                                // SingleOrDefault throws when more than one item matches the link,
                                // so duplicate items for one target stop the whole build instead
                                // of picking one.
                                WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x
                                    child = items.SingleOrDefault(linkScope.tv);

                                // A link whose target is not among the loaded items is logged with
                                // the link Id, the link kind and kind, and then skipped, so the
                                // rest of the tree is still built.
                                if (child == null)
                                {
                                    _xx_x_xxx_xxxx__x_x__xx._x___xxx__xxxxxxx____xx_(
                                        WelreLio
                                            .__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x
                                            ._xx__xxxx_____xx___x_x_x
                                            ._xxxxxxx_xxxx___x_x_x__x($@"{
                                                __x_____x__xx_x__xx_xx(
                                                    "",
                                                    "Õ¦Nó\u009C¡ÏÉ"
                                                )
                                            }{
                                                linkScope.link.Id
                                            }{
                                                __x_____x__xx_x__xx_xx(
                                                    "",
                                                    "zN«\u0082P"
                                                )
                                            }{
                                                linkKind
                                            }{
                                                __x_____x__xx_x__xx_xx(
                                                    "k0,\u0014G\u0007\u0006\\íåå¸üÉÃÚÞ¡½µ³þ\u0091\u0083Ó\u009Blp0cvJYTR5;o9;D\u001F\u001A\u001C\u00A0ÓæúéÄÂÅóÖ¨©ú",
                                                    "qOx\u0012C"
                                                )
                                            }{
                                                kind
                                            }", Array.Empty<object>()),
                                        1920
                                    );
                                }
                                else
                                {
                                    children.Add(child);
                                }
                            }
                        }
                        finally
                        {
                            if (enumerator != null)
                            {
                                enumerator.Dispose();
                            }
                        }

                        // Children are sorted by Name only after all links are collected, so
                        // sibling order does not depend on the order of the links.
                        children = children.OrderBy(___ => ___.Name).ToList();

                        foreach (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x item in children
                        )
                        {
                            // The new node is pointed back at the node being expanded and added to
                            // that node's child collection. The cast to the other generic type is
                            // what exposes both members.
                            var childNode = new WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<
                                WelreLio
                                    ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x,
                                System.Guid>(item);
                            ((WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<
                                WelreLio
                                    ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>
                            )
                            childNode)._x___xx_xx_x___xxx__x_ = (WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<
                                    WelreLio
                                        ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>
                                )level._xx_xxx_xx___xxx____x_;
                            ((WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<
                                WelreLio
                                    ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>
                            )level._xx_xxx_xx___xxx____x_).__xxx____x____xxxx_x__x_.Add(
                                (WelreLio.__xxxxxx_x_x___x_xx___x._xx_xx______x____x_xx<
                                    WelreLio
                                        ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x>)
                                childNode
                            );

                            // The node has already been attached at this point. Only queuing is
                            // skipped for a visited Id, so a repeated item becomes a leaf with no
                            // children under this parent, and a cycle cannot loop forever.
                            if (!visited.Contains(item.Id))
                            {
                                queue.Enqueue(childNode);
                                visited.Add(item.Id);
                                nodeCount++;
                            }
                            else
                            {
                                // Logs the repeated item's Id, Name and kind, so each reuse of an
                                // item under another parent leaves a trace.
                                _xx_x_xxx_xxxx__x_x__xx._x___xxx__xxxxxxx____xx_(
                                    WelreLio
                                        .__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x
                                        ._xx__xxxx_____xx___x_x_x
                                        ._xxxxxxx_xxxx___x_x_x__x($@"{
                                            __x_____x__xx_x__xx_xx(
                                                "",
                                                "g*\u0099\u001B"
                                            )
                                        }{
                                            item.Id
                                        }{
                                            __x_____x__xx_x__xx_xx(
                                                "",
                                                ""
                                            )
                                        }{
                                            item.Name
                                        }{
                                            __x_____x__xx_x__xx_xx(
                                                "",
                                                "ËEfª9"
                                            )
                                        }{
                                            kind
                                        }{
                                            __x_____x__xx_x__xx_xx(
                                                "\"h|e{DHJ\u001A ,+39D\u001F\u001DYôõëð°\u0083ÙÚÑÏ¶¤º¼Â\u009D\u009F×\u009Fpb}\u007F\u0002JITR b",
                                                ""
                                            )
                                        }", Array.Empty<object>()),
                                    1937
                                );
                            }
                        }
                    }

                    // Logs kind, the number of loaded items, the number of roots and nodeCount
                    // once the queue is empty, and the walk is over.
                    _xx_x_xxx_xxxx__x_x__xx.______x_x_xxxx__xxx__(
                        WelreLio
                            .__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x
                            ._xx__xxxx_____xx___x_x_x
                            ._xxxxxxx_xxxx___x_x_x__x($@"{
                                __x_____x__xx_x__xx_xx(
                                    "\u0007=8\u0004\u000E\0\u0012\\×âþíøÎÙàÉ§¬ð",
                                    "n:`B({5ï"
                                )
                            }{
                                kind
                            }{
                                __x_____x__xx_x__xx_xx(
                                    "3|N]AR\u001D",
                                    "\u001Dpø\u008C"
                                )
                            }{
                                items.Count
                            }{
                                __x_____x__xx_x__xx_xx(
                                    "",
                                    "ß(?êÖoW!ø\u0090"
                                )
                            }{
                                roots.Count
                            }{
                                __x_____x__xx_x__xx_xx(
                                    "\u0087ÚÚÌã¦´®º\u008AÃÔ",
                                    "¬ðu\u0094"
                                )
                            }{
                                nodeCount
                            }{
                                __x_____x__xx_x__xx_xx(
                                    "",
                                    "K\u0084N~¯v¹\u0005Ývf"
                                )
                            }", Array.Empty<object>()),
                        1942
                    );

                    // The tree is wrapped through the result type's static factory. The session
                    // from the using declaration is disposed as control leaves this block.
                    return WelreLio
                        ._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<
                        WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<WelreLio
                            ._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x,
                        System.Guid>>._xx____xx__x__xx______x_(tree);
                }
            }

            // Reached only for a kind other than Type or Tag. The thrown message includes that
            // kind value.
            throw new Exception($@"{
                __x_____x__xx_x__xx_xx(
                    "",
                    "kìV\u008F"
                )
            }{
                kind
            }{
                __x_____x__xx_x__xx_xx(
                    "Ø",
                    ""
                )
            }");
        }
    }
}
