/*
 * Builds a snapshot around a set of thoughts. It splits the requested thoughts into connected
 * clusters by walking their links breadth-first, and while walking it collects the links, tag and
 * type thoughts, link types and attachments it meets. The trees and link lists needed for tags,
 * types and link types are loaded lazily on first need and reused for every later thought. After
 * the walk, attachments are fetched for each related thought, link and link type, and the clusters
 * are copied into the result. A failed attachment lookup returns a failure result at once and
 * drops the partial data.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace WelreLio._____x__x__x__xxx_______ {
  public partial class _x_xxx_x_x__x_xxx__x_ {
    /// <summary>
    /// Collects the given thoughts (or, when the id list is null, a set computed from welrelio) plus
    /// everything reachable from them. The result holds clusters, links, related thoughts, link
    /// types and attachments. The bool argument restricts which links are followed to four link
    /// meanings. The first failing attachment lookup aborts the whole call with its errors.
    /// </summary>
    public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x> _xxx____x__xx_xx_x_x_x_x(__x___x_x__x_x_xx_x_x_ _x___xx__xxxxx_xx_x__xxx, Guid ___xx_xxxxx_x___xx_x_, System.Collections.Generic.List<System.Guid> __xx__x_xxxxx_xxxx___xxx, bool _x_xx_x_x_x___xxx_x____) {
      // The result keeps the caller's id list exactly as given, so it may be null even when the
      // traversal below works on a computed set.
      WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x result = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x()
      {
        _x_x___xx__x_xxx__xx_x__ = __xx__x_xxxxx_xxxx___xxx,
        __x____xx____xxxxx_x___x = _x___xx__xxxxx_xx_x__xxx
      };
      System.Collections.Generic.HashSet<Guid> thoughtIds = null;
      if (__xx__x_xxxxx_xxxx___xxx != null) thoughtIds = new System.Collections.Generic.HashSet<System.Guid>(__xx__x_xxxxx_xxxx___xxx);
      // The set is computed only when no list was passed. An empty list stays an empty set, so the
      // loop never runs and the result holds no clusters.
      if (thoughtIds == null) thoughtIds = _x___x__xx_xx___x__x____(_x___xx__xxxxx_xx_x__xxx, _________x_x____x_xx__xx(_x___xx__xxxxx_xx_x__xxx));
      // Holds the ids not yet visited; the walk ends only when both this set and the queue are
      // empty.
      System.Collections.Generic.HashSet<System.Guid> remainingIds = new System.Collections.Generic.HashSet<System.Guid>(thoughtIds);
      // These caches stay null until the first thought that needs them, so each is loaded at most
      // once per call.
      System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink> tagLinks = null;
      WelreLio._____x__x__x_xx___x_x_._____xx_xx_x____xx_xx_xx<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__, System.Guid> tagTree = null;
      System.Collections.Generic.List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink> typeLinks = null;
      WelreLio._____x__x__x_xx___x_x_._____xx_xx_x____xx_xx_xx<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__, System.Guid> typeTree = null;
      WelreLio._____x__x__x_xx___x_x_._____xx_xx_x____xx_xx_xx<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink, System.Guid> linkTypeTree = null;
      // Maps each cluster id to the thoughts placed in it. They are keyed by thought id, so
      // checking whether a thought is already in the current cluster takes constant time.
      System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.Dictionary<System.Guid, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>> groups = new System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.Dictionary<System.Guid, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>>();
      System.Collections.Generic.Queue<System.Guid> queue = new System.Collections.Generic.Queue<System.Guid>();
      WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.______xx_xxx____xxx_____ thoughtsResult = _x_x_xx_x___xxxxxx__x__x(_x___xx__xxxxx_xx_x__xxx, thoughtIds, true);
      thoughtsResult.IsSuccess();
      // Only thoughts whose timestamp lies in the past can start a cluster, and the newest comes
      // first. The full, unfiltered list is still used to look up every visited thought.
      var thoughts = thoughtsResult.Thoughts.Where(thought => thought.__xxxx_x_x___x____x__ < DateTime.Now).OrderByDescending(thought => thought.__xxxx_x_x___x____x__).ToList();
      // The queue starts empty, so the first pass always takes the else branch and replaces this
      // with a real cluster id before it is used as a key.
      Guid groupId = Guid.Empty;
      while (queue.Count > 0 || remainingIds.Count > 0) {
        Guid currentId;
        if (queue.Count > 0) {
          currentId = queue.Dequeue();
        } else {
          // A new cluster starts from the newest remaining candidate. If none is left, any
          // remaining id is taken, such as one with a future timestamp or one that was not loaded.
          // For ids A, B and C where only A and B are linked and A is newest, the clusters come
          // out as {A, B} and then {C}.
          var start = thoughts.FirstOrDefault(thought => remainingIds.Contains(thought.Id));
          if (start == null)
            currentId = remainingIds.First();
          else
            currentId = start.Id;
          groupId = Guid.NewGuid();
          groups.Add(groupId, new System.Collections.Generic.Dictionary<System.Guid, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>());
        }
        // SingleOrDefault throws if the loaded list holds two thoughts with this id. An id with no
        // loaded thought leaves the remaining set but joins no cluster, so its cluster can stay
        // empty and still appears in the result.
        var current = thoughtsResult.Thoughts.SingleOrDefault(thought => thought.Id == currentId);
        remainingIds.Remove(currentId);
        if (current != null) {
          groups[groupId].Add(currentId, current);
          var neighborhoodResult = ____xx_xxxx__x__xx___x__(_x___xx__xxxxx_xx_x__xxx, current.Id, false, true, false, false);
          neighborhoodResult.IsSuccess();
          var neighborhood = neighborhoodResult.Data;
          System.Collections.Generic.HashSet<System.Guid> linkTypeIds = new System.Collections.Generic.HashSet<System.Guid>();
          // Only links with the current thought at one end are considered. With the bool argument
          // false every such link is followed; with it true only the four listed meanings are.
          foreach (var link in neighborhood.______xxxxx__xx__xxxxx_x.Where(link => link.ThoughtIdA == current.Id || link.ThoughtIdB == current.Id)) {
            if (!_x_xx_x_x_x___xxx_x____ || link.Meaning == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___._xxxxxx_x____xx______x || link.Meaning == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___._xx__x___x__xxx__x_x_x__ || link.Meaning == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___._______x__x__x__xx_xxxxx || link.Meaning == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___.___x_xx___x_xx_x_x__xx) {
              // Add returns false for a link already recorded. A link met again from its other end
              // is therefore neither queued again nor has its type collected twice.
              if (result.___x_xxxxxxx___x_x_xx.Add(link)) {
                // The far end is queued only if it was one of the requested thoughts and is not
                // already in this cluster or waiting. Thoughts outside the requested set never
                // extend a cluster.
                if (link.ThoughtIdA == current.Id && thoughtIds.Contains(link.ThoughtIdB) && !groups[groupId].ContainsKey(link.ThoughtIdB) && !queue.Contains(link.ThoughtIdB))
                  queue.Enqueue(link.ThoughtIdB);
                else if (link.ThoughtIdB == current.Id && thoughtIds.Contains(link.ThoughtIdA) && !groups[groupId].ContainsKey(link.ThoughtIdA) && !queue.Contains(link.ThoughtIdA))
                  queue.Enqueue(link.ThoughtIdA);
                // Link type ids are gathered per thought and resolved after the tags and the type.
                if (link.TypeId.HasValue && link.TypeId != Guid.Empty)
                  linkTypeIds.Add(link.TypeId.Value);
              }
            }
          }
          // Each tag is recorded as a related thought. Then each node the tag tree returns for it
          // adds its thought, along with any tag-meaning links joining that node to the current
          // thought.
          foreach (var tag in neighborhood.__x__x____x_xxx___xx_x) {
            result.__xx_x_xxx__x_x_x_____.Add(tag);
            if (tagTree is null) {
              var tagTreeResult = _xxxx_xx_____xxx_x__x__x(_x___xx__xxxxx_xx_x__xxx, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Tag);
              tagTreeResult.IsSuccess();
              tagTree = tagTreeResult.Item;
            }
            if (tagLinks == null) {
              // All links of the tag meaning are read once through a connection that is disposed
              // right after the read. They are then filtered in memory for each thought.
              using (WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(_x___xx__xxxxx_xx_x__xxx))
                tagLinks = connection._x___xx_xxxx_x_xx__x____(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___._xx__x___x__xxx__x_x_x__);
            }
            foreach (var node in tagTree._x_xx_x__x_xxxx__x(tag.Id).___x__x___x_x_x__x_x__x()) {
              foreach (var tagLink in tagLinks.FindAll(link => (link.ThoughtIdA == current.Id && link.ThoughtIdB == node.__xxx___xxxxx_x_xx_x_x.Id) || (link.ThoughtIdB == current.Id && link.ThoughtIdA == node.__xxx___xxxxx_x_xx_x_x.Id)))
                result.___x_xxxxxxx___x_x_xx.Add(tagLink);
              result.__xx_x_xxx__x_x_x_____.Add(node.__xxx___xxxxx_x_xx_x_x);
            }
          }
          // When the thought has a type, the same steps as for tags run for it, using the type
          // tree and the links of the type meaning.
          if (neighborhood.__xx______x_xx___xx_xx_x != null) {
            result.__xx_x_xxx__x_x_x_____.Add(neighborhood.__xx______x_xx___xx_xx_x);
            if (typeTree is null) {
              var typeTreeResult = _xxxx_xx_____xxx_x__x__x(_x___xx__xxxxx_xx_x__xxx, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Type);
              typeTreeResult.IsSuccess();
              typeTree = typeTreeResult.Item;
            }
            if (typeLinks == null) {
              using (WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(_x___xx__xxxxx_xx_x__xxx))
                typeLinks = connection._x___xx_xxxx_x_xx__x____(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___.___x_xx___x_xx_x_x__xx);
            }
            foreach (var node in typeTree._x_xx_x__x_xxxx__x(neighborhood.__xx______x_xx___xx_xx_x.Id).___x__x___x_x_x__x_x__x()) {
              foreach (var typeLink in typeLinks.FindAll(link => (link.ThoughtIdA == current.Id && link.ThoughtIdB == node.__xxx___xxxxx_x_xx_x_x.Id) || (link.ThoughtIdB == current.Id && link.ThoughtIdA == node.__xxx___xxxxx_x_xx_x_x.Id)))
                result.___x_xxxxxxx___x_x_xx.Add(typeLink);
              result.__xx_x_xxx__x_x_x_____.Add(node.__xxx___xxxxx_x_xx_x_x);
            }
          }
          // Link types the tree does not know are skipped. For known ones, the node's thought and
          // the thought of every node it returns are added to the link types.
          if (linkTypeIds.Count > 0) {
            if (linkTypeTree is null) {
              var linkTypeTreeResult = _xxxxx_xx_x__xx____x__x_(_x___xx__xxxxx_xx_x__xxx);
              linkTypeTreeResult.IsSuccess();
              linkTypeTree = linkTypeTreeResult.Item;
            }
            foreach (var linkTypeId in linkTypeIds) {
              var linkTypeNode = linkTypeTree._x_xx_x__x_xxxx__x(linkTypeId);
              if (!(linkTypeNode is null)) {
                result._xxxxx_x_xx__xx__xx___xx.Add(linkTypeNode.__xxx___xxxxx_x_xx_x_x);
                foreach (var ancestor in linkTypeNode.___x__x___x_x_x__x_x__x())
                  result._xxxxx_x_xx__xx__xx___xx.Add(ancestor.__xxx___xxxxx_x_xx_x_x);
              }
            }
          }
          // Collects the current thought's own attachments. A failure returns only the errors and
          // discards everything gathered so far.
          var attachmentsResult = _xxxx_____x_x_xxx_x_x_xx(_x___xx__xxxxx_xx_x__xxx, current.Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._x__xxx_x____x__xx_____x);
          if (attachmentsResult._x_xx_x______xxxxx__x___())
            return WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x>>.__xxxx_xx_xxxxx_xx_x__(attachmentsResult.Errors);
          foreach (var attachment in attachmentsResult.Data.Attachments) {
            result.__xx_x___xxx_xxx______.Add(attachment);
          }
        }
      }
      // Requested thoughts are removed, so the related set holds only thoughts reached beyond the
      // request.
      result.__xx_x_xxx__x_x_x_____.RemoveWhere(thought => thoughtIds.Contains(thought.Id));
      var relatedThoughtIds = new HashSet<Guid>();
      var ownerIds = new HashSet<Guid>();
      relatedThoughtIds.UnionWith(result.__xx_x_xxx__x_x_x_____.Select(thought => thought.Id));
      ownerIds.UnionWith(relatedThoughtIds);
      // Related thought ids, link ids and link type ids go into one owner set, so an id shared
      // between them is looked up only once.
      ownerIds.UnionWith(result.___x_xxxxxxx___x_x_xx.Select(link => link.Id));
      ownerIds.UnionWith(result._xxxxx_x_xx__xx__xx___xx.Select(linkType => linkType.Id));
      foreach (Guid ownerId in ownerIds) {
        // Only related thoughts are queried with the thought kind; links and link types are both
        // queried with the link kind.
        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ ownerKind = relatedThoughtIds.Contains(ownerId) ? WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought : WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Link;
        var ownerAttachmentsResult = _xxxx_____x_x_xxx_x_x_xx(_x___xx__xxxxx_xx_x__xxx, ownerId, ownerKind);
        if (ownerAttachmentsResult._x_xx_x______xxxxx__x___())
          return WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x>>.__xxxx_xx_xxxxx_xx_x__(ownerAttachmentsResult.Errors);
        foreach (var attachment in ownerAttachmentsResult.Data.Attachments) {
          result.__xx_x___xxx_xxx______.Add(attachment);
        }
      }
      // Each cluster's thoughts are copied into a set, and empty clusters are kept as empty sets.
      foreach (var group in groups) {
        HashSet<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__> groupThoughts = new HashSet<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>();
        foreach (var entry in group.Value) {
          groupThoughts.Add(entry.Value);
        }
        result.___xxx__x__x___xx_x__xxx.Add(groupThoughts);
      }
      // Success is returned only after every attachment lookup has passed.
      return WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xxx_____xx_____xx____x>.__xxxxxxx____xx___x____x(result);
    }
  }
}
