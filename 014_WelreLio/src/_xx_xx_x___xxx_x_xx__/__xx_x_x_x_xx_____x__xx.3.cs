/*
 * Builds a named, ordered forest of location nodes for the Type or Tag kind by reading nodes and
 * links over one connection and walking them breadth-first from the nodes that no link points at.
 * For Type it also copies one per-node setting onto each node before the walk. Links tie a parent
 * to a child through tv_xx__xxx__x____x_x(parent) and through link.Id matching the child node's
 * Id. The walk counts the nodes it placed and reports a summary before returning the wrapped root,
 * while any other location kind throws.
 */
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
#pragma warning disable 162

namespace WelreLio._xx_xx_x___xxx_x_xx__ {
  public partial class __xx_x_x_x_xx_____x__xx {
    
    /// <summary>
    /// The returned tree's root node carries no item of its own; its child list holds the top-level
    /// nodes, which hold their own children.
    /// </summary>
    public _x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<
        _xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x, System.
          Guid>>
      _____x___x_x_x_xxxxxxxx_(_xxxxxxxxxxxx__xx__xxx_ request,
          WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx locationType) {
      // When the request flag is false, the method returns at once and never opens a connection or
      // reads any node.
      if (!request._xxxx_xx_xx_xx_xxxxx)
        return
          _x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<
            _xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x, System.
              Guid>>>._xx__xx_xxxx__x_xx_xx_();
      // Only Type and Tag share the tree-building path; every other value falls to the throw in
      // the default case.
      switch (locationType) {
        case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Type:
        case WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Tag:
          // The using block disposes the connection whether the method returns or throws inside
          // it.
          using (_xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__._x_xx___x_xx__x_xxx___xx connection =
              __x___xxx_x_xx_x_x_x_xx_.___x__x__xxxxx_xxx_x_x__(request)) {
            var nodes =
              connection.__xx_xxx__x__xxxxxxxx___(locationType);
            // Type reads links in the Up direction and Tag reads them in the Down direction, and
            // the chosen relation is also written into the missing-node message.
            var relation =
              locationType ==
              WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_
                ._xx_x__xx__xxxx_x_x__xxx
                .Type
                ? ____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx.Up
                : ____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx.Down;
            var links =
              connection.__x__xxx___xx_x___x_xxx(relation);
            // Only Type nodes get the setting, and a node with no stored value is left without the
            // key rather than given a null entry.
            if (locationType ==
                WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Type) {
              foreach (var node in nodes) {
                var settingKey = _xxx_x_____xx_xxx__x__xx._x_x_x__x_x___xxx___x(
                  request.___x___x___xxxxxxx__xxxx,
                  _xxx_x_____xx_xxx__x__xx.__x__xx__x___xxx_xxxx_x.__xxx__x__x_x___x_xx_x);
                var setting = connection._xx__x___x__x_x_x_x_x_x_(node.Id, settingKey);
                if (setting != null) {
                  node._x_x___xx__x__x______x[settingKey] = setting;
                }
              }
            }

            // A node is a root when no link's Id equals its Id, so with nodes A, B, C and links
            // whose Ids are B and C, only A starts the walk. Sorting by Name makes the top-level
            // order stable.
            var rootNodes =
              nodes.Where(
                  candidate => !links.Any(existingLink => existingLink.Id == candidate.Id))
                .OrderBy(candidate => candidate.Name).ToList();
            // The queue drives breadth-first order, the visited set holds node Ids already
            // expanded, and count tallies tree nodes that get expanded.
            var queue = new
                          System.Collections.Generic.Queue<_xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x, System.Guid>>();
            var root = new
                         _xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x, System.Guid>();
            var visited =
              new System.Collections.Generic.HashSet<System.Guid>();
            var count = 0;
            foreach (var rootNode in
              rootNodes) {
              var treeNode =
                new _xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<____x_xx_xx__xxxx___x_
                  .______x_x_x_xxxxx_x__x_x, Guid>(
                  rootNode);
              queue.Enqueue(treeNode);
              root.__xxxxx_xxxxxx_x_xx__xx_.Add(treeNode);
              visited.Add(rootNode.Id);
              count++;
            }

            // Continuing the example, A yields B, B yields C, C yields nothing, and count ends at
            // 3.
            while (queue.Count > 0) {
              var parent = queue.Dequeue();
              var
                children =
                  new
                    System.Collections.Generic.
                      List<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x>();
              // Every link is tested against every dequeued parent, so the cost grows with parents
              // times links.
              foreach (var link in
                links.Where(
                  candidateLink => candidateLink.
                                     tv_xx__xxx__x____x_x(
                                       parent))) {
                // SingleOrDefault throws if two nodes share the link's Id, and it gives null when
                // none does.
                var linkedNode =
                  nodes.SingleOrDefault(
                    candidate => candidate.
                                   Id ==
                                 link.
                                   Id);
                // A link whose target is not among the loaded nodes is reported through
                // ___x_xxxx_x___x_xxxxxxx and skipped, so the walk goes on.
                if (linkedNode == null) {
                  ___x_xxxx_x___x_xxxxxxx
                    ._x_x__xxx_x_xxx_____xxxx(
                      _xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        "Linked node failed to find " +
                        link.Id +
                        _xxx____x___xxxx___xx_xx("ú\u0088\u009BÏ\u0083\u008Elbt:mAA]p!*<0\u000E\0@", "") +
                        relation +
                        _xxx____x___xxxx___xx_xx(" e{a<JY\u0011VP2m74\u000C\u0007\u0015\u0014\nàè³îÎ\u0088ÎØÄä¿º¶\u0095\u0080\u0086\u0081\u008F$dt9TOK\u0015h+%$?7\u0012&\u001D\u0015æ§", "") +
                        locationType,
                        Array.Empty<object>()),
                      1920);
                }
                else {
                  children.Add(linkedNode);
                }
              }

              // Children are sorted by Name before attaching, so sibling order does not depend on
              // link order.
              children =
                children.
                  OrderBy(candidate => candidate.Name).ToList();
              foreach (var
                child in
                children) {
                var
                  childTreeNode = new
                                    _xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<____x_xx_xx__xxxx___x_
                                      .______x_x_x_xxxxx_x__x_x, Guid>(
                      child);
                // Each child node points back to its parent, and it is attached to the parent
                // before the visited check.
                childTreeNode._x_xxx_x_xxxxx_xxxxx_x_ =
                  parent;
                parent.
                  __xxxxx_xxxxxx_x_xx__xx_.Add(childTreeNode);
                // A node reached a second time is still attached here but is reported and not
                // enqueued. This stops a cycle in the links from looping forever, and the repeat
                // appears in the tree without any children.
                if (visited.Contains(child.Id)
                ) {
                  ___x_xxxx_x___x_xxxxxxx
                    ._x_x__xxx_x_xxx_____xxxx(
                      _xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        _xxx____x___xxxx___xx_xx("ÜçùèÃÃÆ\u0099", "") +
                        child.Id +
                        _xxx____x___xxxx___xx_xx("ÆÅÓ", "") +
                        child.Name +
                        _xxx____x___xxxx___xx_xx("I\\\\ìì±óöÈÉ\u0094", "¤kìq\u001AvI#Q\u0002è") +
                        locationType +
                        _xxx____x___xxxx___xx_xx(")q{l@MWCa)+28\0K\u0006\u0016\u00A0óüðù\u008F\u008AÂÓÖ¶½½µ\u0085É\u0084\u0098Þg{{rF\tSN]))}", "O|_Ýóì|\u0018"),
                        Array.Empty<object>()),
                      1937);
                }
                else {
                  // The Id is marked visited as the child is enqueued, not when it is dequeued, so
                  // a node reached twice in one level is expanded only once.
                  queue.Enqueue(childTreeNode);
                  visited.Add(child.Id);
                  count++;
                }
              }
            }

            // The summary report carries the location kind, the loaded node count, the root count
            // and the walk count. A walk count below the node count means some nodes were never
            // reached from a root.
            ___x_xxxx_x___x_xxxxxxx._x_x__xx___x_x___x__xx_x(
              _xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                _xxx____x___xxxx___xx_xx("Oep|vHJ\u0014o*&%06\u00118\u0001\u001Fä¨", "F±ù\u0011\u0006ðZdI") +
                locationType +
                _xxx____x___xxxx___xx_xx("Ûeedv{\u0006", "") +
                nodes.Count +
                _xxx____x___xxxx___xx_xx("", "ò`]3¡ðó\u00AD") +
                rootNodes.Count +
                _xxx____x___xxxx___xx_xx("#~~h?JHB^.gp", "ªrH\u009D1¨") +
                count +
                _xxx____x___xxxx___xx_xx("", "l¿\u0081¦Xãf\u009F"),
                Array.Empty<object>()),
              1942);
            // The result wraps the synthetic root, whose children are the sorted top-level nodes.
            return _x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<
              _xx_xx__xx__xxxxx_x_xx__._xx_xx_xx__xx_xxx__xx__x<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x, System.
                Guid>>._x_xx__xxx___xx________(root);
          }

        // The thrown message includes the unsupported location kind.
        default:
          throw new
            System.Exception(_xxx____x___xxxx___xx_xx("@sM\\W_J\u000E%=>A\u0005\u001A\u0005\t¤é÷¹Á\u0087úÌÌ¦ê¾ªÿ²\u008C\u0093Û+d~l?", "\u0017p^.0Bhôû2") +
                             locationType +
                             _xxx____x___xxxx___xx_xx("_", ".º÷\u0095h\u0095h3"));
      }
    }
  }
}
