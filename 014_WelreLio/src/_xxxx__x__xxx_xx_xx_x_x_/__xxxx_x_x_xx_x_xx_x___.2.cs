/*
 * Builds an ordered forest of nodes for the things of one kind (Type or Tag) from the parent-child
 * links stored for that kind, and returns it wrapped in a success response. Roots are the things
 * that never appear as a link's child; a breadth-first walk then hangs each link's child under its
 * parent node. Siblings are ordered by their Value at every level. A child id with no matching
 * thing is logged and skipped, and a summary of thing, root and node counts is logged before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.__xxx_x__xx____x_x____x_;
using _xxxxx_x__x__x_xxx___xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_ {
    public partial class __xxxx_x_x_xx_x_xx_x___ {
        public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx, System.Guid>> __xxx_x_xxxxx____x_x_xxx(_x_x______x_x__xx_xxx__ brain, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x kind) {
            // When this flag on the brain is off, the method returns a success response built
            // without an item, so callers can get success without a tree.
            if (!brain._x_x_x______xx_xx___x_x) {
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx, System.Guid>>>.CreateSuccessResponse();
            }
            switch (kind) {
            case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type:
            case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Tag: {
                // The using block disposes the connection even on the return inside it. Both reads
                // and the per-thing tag lookups go through this one connection.
                using (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____.__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain)) {
                    var things = connection._xxx___x_x__x_xxx_____x_(kind);
                    // The link kind follows the requested kind: Type reads TypeLink rows and Tag
                    // reads TagLink rows.
                    var linkType = (kind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type) ? WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_.TypeLink : WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_.TagLink;
                    var links = connection.___xxx__x_x_xx_xx_x_x_xx(linkType);
                    if (kind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type) {
                        foreach (var thing in things) {
                            // The tag key depends only on the brain and a fixed constant, so every
                            // thing is looked up under the same key. A null result leaves the
                            // thing's dictionary unchanged, and a found value overwrites any
                            // existing entry for that key.
                            var tag = _xxxxx_x__x__x_xxx___xxx.__xx_xx__x_xx_xx__xxx___(brain.__xxx_xxxx_x_x_xxxxxxxx, _xxxxx_x__x__x_xxx___xxx.__xxxx__xx__xx_xx_xxxxx_.___x_xx___x_xx_x__x_x_);
                            var tagValue = connection.____xx__xx_xx_xx_xx(thing.Id, tag);
                            if (tagValue != null) {
                                thing.___xx___x___x_xxx_xx___x[tag] = tagValue;
                            }
                        }
                    }
                    // A thing is a root when no link names it as a child. Each thing is checked
                    // against the full link list, so the cost grows with things times links.
                    var roots = things.Where(thing => !links.Any(parentLink => parentLink.ChildId == thing.Id)).OrderBy(thing => thing.Value).ToList();
                    var queue = new Queue<_xx____x____x_xxxx_x_xx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx, Guid>>();
                    // The returned container node is built without a thing. Its child list
                    // receives the roots in Value order.
                    var tree = new _xx____x____x_xxxx_x_xx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx, Guid>();
                    // Counts every node created, roots included. For things A, B and C with links
                    // A to B and A to C, the roots add 1 and the walk adds 2, giving 3.
                    var count = 0;
                    foreach (var root in roots) {
                        var rootNode = new _xx____x____x_xxxx_x_xx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx, Guid>(root);
                        queue.Enqueue(rootNode);
                        ((___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)tree)._xxx___xxx_xxx_x______xx.Add((___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)rootNode);
                        count++;
                    }
                    while (queue.Count > 0) {
                        var parentNode = queue.Dequeue();
                        var children = new List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>();
                        // Only links whose ParentId equals the dequeued node's Id are used. A
                        // thing named as child by two parents therefore gets one node under each
                        // parent and is counted twice.
                        foreach (var link in links.Where(candidate => candidate.ParentId == parentNode.Id)) {
                            // SingleOrDefault throws if two things share this Id. It returns null
                            // when none matches, which the next branch handles.
                            var child = things.SingleOrDefault(thing => thing.Id == link.ChildId);
                            if (child == null) {
                                // The missing child is logged with the link id, link kind and
                                // requested kind, and the walk carries on without it.
                                _xx__x_x_xx__xxx_xxxx___.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("}XR\u001E)%=1A", "") + string.Format("{0}", link.Id) + ___x___x____xxx_xxxxx__x("", "_a¤-Hå/") + string.Format("{0}", linkType) + ___x___x____xxx_xxxxx__x("", "æ§m¨¢<\u008FEÊ=\u000E") + string.Format("{0}", kind), Array.Empty<object>()), 1922);
                            } else {
                                children.Add(child);
                            }
                        }
                        // Children are sorted before their nodes are created, so both the parent's
                        // child list and the queue follow Value order.
                        children = children.OrderBy(thing => thing.Value).ToList();
                        foreach (var child in children) {
                            var childNode = new _xx____x____x_xxxx_x_xx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx, Guid>(child);
                            ((___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)childNode)._x_xx_xx_____x____xxxx_ = (___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)parentNode;
                            ((___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)parentNode)._xxx___xxx_xxx_x______xx.Add((___x___xx_x_x_x_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)childNode);
                            // Each new node is queued so its own children are attached when it is
                            // dequeued, level by level.
                            count++;
                            queue.Enqueue(childNode);
                        }
                    }
                    // The summary gives the things read, the roots found and the total nodes
                    // built.
                    _xx__x_x_xx__xxx_xxxx___._xxxxxxx__xxxxxxx____xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x___x____xxx_xxxxx__x("çÝØ¤®\u00A0²ü·\u0082\u009E\u008DgozAnFO\u0011", "Û\u000E\r´qñ") + string.Format("{0}", kind) + ___x___x____xxx_xxxxx__x("æ«»®\u008C\u008DÐ", "a37d4d") + string.Format("{0}", things.Count) + ___x___x____xxx_xxxxx__x("个", "8\rè\u0008|M\u0091") + string.Format("{0}", roots.Count) + ___x___x____xxx_xxxxx__x("保", "Ê\u0011'ÆÜ×\u0098") + string.Format("{0}", count) + ___x___x____xxx_xxxxx__x("议评", "ºKËë8µU"), Array.Empty<object>()), 1939);
                    return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx, System.Guid>>.CreateSuccessWithItem(tree);
                }
            }
            }
            // Reached only for kinds other than Type and Tag, because both of those cases return
            // from inside the using block.
            throw new System.Exception(___x___x____xxx_xxxxx__x("âÕ«¾µ±\u0094¬\u0087\u009B\u0098$fgjT\u0007LP\u001C\"j\u0005!/\u0003M\u001B\t¢Ýñð¾\u008DÂÜÎá", "f1aadf") + string.Format("{0}", kind) + ___x___x____xxx_xxxxx__x("\u0086", "ë\u001Fæ½Nà\u0018ü"));
        }
    }
}
