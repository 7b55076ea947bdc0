/*
 * Part of a class that lazily loads a brain's thoughts and links into the session and expands a
 * thought into a set of related thought ids for selection. The expansion starts in
 * _xx__x_x_x_x_x____x_x_, which seeds a shared visited set and hands it to the recursive
 * _xxxxx_xx__xxxx_x_x_x. That method asks BrainOperations for neighbours through the private
 * four-argument overload and filters them with the restriction overloads of
 * ___xxx_x___xx__x__xxx___. The rest of the file renames thoughts in bulk, builds indented name
 * maps and forwards connection queries to BrainOperations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx____xxx_x_xxx____.__x_x_x_x___x_xxxxx;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

using Stopwatch = System.Diagnostics.Stopwatch;

namespace WelreLio.___xxxx____x___x___xx_x_;

using static Ixlerio.KGlobal;
using static WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_;

using Thought = _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x;
using ThoughtNode = _x_xxxx___xx_xx_xx_x_.______xx__x_xxxxxxxxx<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>;
using IThoughtSource = _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.BrainItemSet<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>;
using ILinkSource = _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.BrainItemSet<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink>;
using LinkList = _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.__x_xxxx____xxxx_xx_xxx;
using ThoughtInfo = _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xxxx_xx__xx___xx_xx;
using Connection = _xxxxxx__x_xxxxx__xxx__.__xxx_xx_x_xxx_xx_x_xx__;
using IThoughtTreeResult = _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<_xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<_x_xxxx___xx_xx_xx_x_.__xx_x_x__xx_____x_xx__x<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x, System.Guid>>>;
using ILinkTreeResult = _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<_xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<_x_xxxx___xx_xx_xx_x_.__xx_x_x__xx_____x_xx__x<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink, System.Guid>>>;
using IIdSetResult = _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<_xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<System.Collections.Generic.HashSet<System.Guid>>>;

public abstract partial class ___x__x_x____xxxx__x_xxx
{
  /// <summary>
  /// Loads the session's thoughts once, under a lock, when the set reports it is not loaded yet.
  /// The check runs inside the lock, so concurrent callers wait and then re-read the flag. The load
  /// is timed and logged with the brain id, but only a successful result is stored in the session.
  /// </summary>
  private void ___xxxx___xx__x_x____x_x()
  {
    lock (_x________x__x__x_xx__xx)
    {
      if (!((IThoughtSource)Session.____xx_xx__x_x_____x_x_).__xx__xx_xx__xx___xx__xx)
      {
        var sw = Stopwatch.StartNew();
        var result = BrainOperations._x__x__xx_xxx__x_x_xx_(BrainId);
        Log.___x_x_x___xx_x_xxx___x_(
          ________x___xx_____x_x_(
            __xxxx___x_x_x_x_x__x_x_("g]X$\"*u(\u000B\u0005\u0004\u001F\u0017ò\u00ADàúÅ\u0089ÄÅÛ\u00A0ìµµ\u0093È", "LgÐ¦\u0099÷rì\u0080") + Session.Brain.Id + __xxxx___x_x_x_x_x__x_x_("\u0008FX\u001D", "H32z¬¨") + sw.ElapsedMilliseconds,
            Array.Empty<object>()));
        if (((IThoughtTreeResult)result).__x_xxxx_xx_xx_x___xx__x())
          Session.__xxx_xx_xx_xxx___xxx__(result.Item);
      }
    }
  }

  /// <summary>
  /// Makes sure links are loaded before returning the session's link list.
  /// </summary>
  public LinkList _xxx__x_x_x___x___x_x__x()
  {
    __x_x_x__xx___x____x__x();
    return Session.Links;
  }

  /// <summary>
  /// Does the same as the thought loader but for links, using its own lock object, so link and
  /// thought loading do not block each other.
  /// </summary>
  private void __x_x_x__xx___x____x__x()
  {
    lock (__xx_x_xx_xxxx__x__x___x)
    {
      if (!((ILinkSource)Session.Links).__xx__xx_xx__xx___xx__xx)
      {
        var sw = Stopwatch.StartNew();
        var result = BrainOperations._x______xxx____x________(BrainId);
        Log.___x_x_x___xx_x_xxx___x_(
          ________x___xx_____x_x_(
            __xxxx___x_x_x_x_x__x_x_(
              "¶mhtrz\u0005@ZT*h;/-\u0001K\u0006\u000Båâ®óóÑ\u008A",
              "Ø\u0090î¢\u0017") + Session.Brain.Id +
            __xxxx___x_x_x_x_x__x_x_("^ìâ³", "ÀE\u0080÷_4Hm\u0007R$") + sw.ElapsedMilliseconds,
            Array.Empty<object>()));
        if (((ILinkTreeResult)result).__x_xxxx_xx_xx_x___xx__x())
          Session._xxx_x_x_________xxxx_xx(result.Item);
      }
    }
  }

  /// <summary>
  /// Walks the node tree depth first and stores, under each thought id, its name prefixed by the
  /// current indent; children get three more spaces. For example, root A, child B and grandchild C
  /// give "A", "   B" and "      C". A repeated id keeps the last name written.
  /// </summary>
  public void ___xx_____x___xxxx_x___(
    Dictionary<Guid, string> names, List<ThoughtNode> nodes,
    int indent)
  {
    foreach (var childThought in nodes)
    {
      string indentChar = new string(' ', indent) + childThought.___x_x__xxx________x_xx.___xx_x__xxxxxx_xxxxxxx;
      names[childThought.___x_x__xxx________x_xx.Id] = indentChar;
      ___xx_____x___xxxx_x___(names, childThought._x___x___x__x_x_x_x__x, indent + 3);
    }
  }

  public IReadOnlyList<Guid> _xx_xxxx_xx__x__x__x___ =>
    View.SelectedThoughtIds;

  public void _x__xx__x___xx____x__(
    Guid thoughtId,
    bool includeParents,
    bool includeChildren,
    bool includeJumps,
    bool excludeWithChildren,
    bool includeRoot,
    bool includeFirstList,
    bool includeSecondList,
    bool notify,
    int depth)
  {
    // Computes the id set first, then hands it to the view, which decides from notify whether to
    // raise notifications.
    var source = _xx__x_x_x_x_x____x_x_(
      thoughtId, includeParents, includeChildren,
      includeJumps, excludeWithChildren, includeRoot, includeFirstList,
      includeSecondList, depth);
    View.SelectThoughts(source, notify);
  }

  public HashSet<Guid> _xx__x_x_x_x_x____x_x_(
    Guid rootId,
    bool includeParents,
    bool includeChildren,
    bool includeJumps,
    bool excludeWithChildren,
    bool includeRoot,
    bool includeFirstList,
    bool includeSecondList,
    int depth)
  {
    // The seeded set becomes the visited set, so every id in it is skipped as a neighbour during
    // expansion.
    var result = new HashSet<Guid>();
    result.Add(rootId);
    // Unless the first list is included, ids from pending changes are pre-marked as visited and so
    // are kept out of the result.
    if (!includeFirstList)
      result.UnionWith(
        ((IThoughtSource)GetPendingChanges()).GetItems()
          .Select(thought => thought.Id));
    // Likewise, unless the second list is included, snapshot ids are pre-marked as visited.
    if (!includeSecondList)
      result.UnionWith(
        ((IThoughtSource)GetSnapshot()).GetItems()
          .Select(thought => thought.Id));
    HashSet<Guid> idsToKeep = _xxxxx_xx__xxxx_x_x_x(
      rootId, includeParents, includeChildren, includeJumps,
      excludeWithChildren, depth, result);
    // The expansion always adds the root itself, so it is removed here when the caller asked to
    // leave it out.
    if (!includeRoot)
      idsToKeep.Remove(rootId);
    return idsToKeep;
  }

  private HashSet<Guid> _xx__x_x_x_x_x____x_x_(
    Guid thoughtId,
    bool includeParents,
    bool includeChildren,
    bool includeJumps)
  {
    var query = BrainOperations.
      _____xxxxxx__xxx_x__xx_(Brain.Id, thoughtId, includeParents,
        includeChildren, includeJumps);
    // A failed query gives an empty set instead of an error, so the caller sees no neighbours.
    return ((IIdSetResult)query).__x_xxxx_xx_xx_x___xx__x() == false ? new HashSet<Guid>() : query.Item;
  }

  /// <summary>
  /// Returns thoughtId plus its unvisited neighbours after filtering, then recurses from each of
  /// them while depth is above 1. Depth 1 means one hop and depth 3 up to three hops. The visited
  /// set is shared and changed in place, so an id reached by an earlier branch is not returned
  /// again by a later one.
  /// </summary>
  private HashSet<Guid> _xxxxx_xx__xxxx_x_x_x(
    Guid thoughtId,
    bool includeParents,
    bool includeChildren,
    bool includeJumps,
    bool excludeWithChildren,
    int depth,
    HashSet<Guid> visited)
  {
    var resultSet = new HashSet<Guid>();
    resultSet.Add(thoughtId);
    resultSet.UnionWith(
      _xx__x_x_x_x_x____x_x_(thoughtId, includeParents, includeChildren,
        includeJumps)
      .Where(candidate => !visited.Contains(candidate)));
    // Filtering happens before the child check and before marking visited, so removed thoughts are
    // neither recursed into nor counted.
    ___xxx_x___xx__x__xxx___(resultSet);
    // Drops any candidate, thoughtId included, that still has unvisited children left after
    // filtering.
    if (excludeWithChildren)
    {
      var deleteThese = new HashSet<Guid>();
      foreach (var candidateId in resultSet)
        if (__xx___x_xx__x_x__x_x_xx(candidateId, visited))
          deleteThese.Add(candidateId);
      resultSet.ExceptWith(deleteThese);
    }

    // Marking the whole level visited before recursing stops sibling branches and cycles from
    // adding the same ids again.
    visited.UnionWith(resultSet);
    if (depth > 1)
    {
      var recurseCount = new HashSet<Guid>();
      foreach (var id in resultSet)
        try
        {
          // Each id is expanded with one less depth; a failure on one id is logged and skipped so
          // the other branches still go on.
          recurseCount.UnionWith(_xxxxx_xx__xxxx_x_x_x(id, includeParents, includeChildren, includeJumps, excludeWithChildren,
            depth - 1, visited));
        }
        catch (Exception)
        {
          Log._xx_x_xx____xxxxxx_x_xx_(
            ________x___xx_____x_x_(
              __xxxx___x_x_x_x_x__x_x_("", "") + id +
              __xxxx___x_x_x_x_x__x_x_(
                "\nUMM/#3{\u0010\u000C\u0013\u0002\u000Cöååÿ\u0081îÆØÙ\u0096®¾¸\u0094\u0082\u008A¡\u0094k~uqTT",
                "\u0089³±;ª×,\u0085àíl\u0085-c"),
              Array.Empty<object>()));
        }

      resultSet.UnionWith(recurseCount);
    }

    return resultSet;
  }

  /// <summary>
  /// Filters loaded thoughts in place: forgotten ones go unless _x___xxxxxxxxxx_x_xx_xxx is set,
  /// and limbo ones go when _x__xx__x_xxx_xx_xxx___x is set.
  /// </summary>
  private void ___xxx_x___xx__x__xxx___(List<Thought> thoughts)
  {
    if (!_x___xxxxxxxxxx_x_xx_xxx)
      thoughts.RemoveAll(thought => thought.ForgottenDateTime.HasValue);
    if (_x__xx__x_xxx_xx_xxx___x)
      thoughts.RemoveAll(thought => thought.ACType == (byte)DCType.limbo);
  }

  public void ___xxx_x___xx__x__xxx___(List<Guid> thoughtIds)
  {
    // With forgotten thoughts allowed and limbo not excluded there is nothing to remove, so the
    // lookup is skipped.
    if (_x___xxxxxxxxxx_x_xx_xxx && !_x__xx__x_xxx_xx_xxx___x)
    {
      return;
    }

    // The list is cleared and refilled from the looked-up thoughts, so any id the lookup does not
    // return is dropped, and the order follows the lookup.
    var thoughts = SelectThoughts(thoughtIds, _x___xxxxxxxxxx_x_xx_xxx).Thoughts;
    thoughts.RemoveAll((thought) => _x__xx__x_xxx_xx_xxx___x && thought.ACType == (byte)DCType.limbo);
    thoughtIds.Clear();
    thoughtIds.AddRange(thoughts.Select(thought => thought.Id));
  }

  private void ___xxx_x___xx__x__xxx___(HashSet<Guid> thoughtIds)
  {
    if (_x___xxxxxxxxxx_x_xx_xxx && !_x__xx__x_xxx_xx_xxx___x)
    {
      return;
    }

    // The ids are copied to a list before the set is cleared, because the set is then refilled
    // with the survivors.
    var thoughts = SelectThoughts(thoughtIds.ToList(), _x___xxxxxxxxxx_x_xx_xxx).Thoughts;
    thoughts.RemoveAll(thought => _x__xx__x_xxx_xx_xxx___x && thought.ACType == (byte)DCType.limbo);
    thoughtIds.Clear();
    thoughtIds.UnionWith(thoughts.Select(thought => thought.Id));
  }

  private bool __xx___x_xx__x_x__x_x_xx(Guid thoughtId, HashSet<Guid> visited)
  {
    // Only children are queried here, not parents or jumps, and already visited ones are ignored.
    HashSet<Guid> recurseCount = new HashSet<Guid>();
    recurseCount.UnionWith(
      _xx__x_x_x_x_x____x_x_(
        thoughtId,
        false,
        true,
        false).Where(
        (candidate) => !visited.Contains(candidate)));
    // Execute set restrictions for this set.
    ___xxx_x___xx__x__xxx___(recurseCount);
    return recurseCount.Count() > 0;
  }

  public int ____xxxx_xxxx_xxx____x_(Guid thoughtId, string name)
  {
    // Returns how many thoughts the search helper yields for this id and name, called with null
    // and 1.
    return _x____xx_xxxxxxxxx_xx__x(thoughtId, name, null, 1)
      .Count;
  }

  public void __xx______x____xx____x_(
    Guid thoughtId, string oldText, string newText)
  {
    // Every matched thought has each occurrence of oldText in its name replaced, so "Draft plan"
    // with "Draft" to "Final" becomes "Final plan". string.Replace throws when oldText is empty.
    HashSet<Thought> children =
      _x____xx_xxxxxxxxx_xx__x(thoughtId, oldText, null, 1);
    Dictionary<Guid, string> names = new Dictionary<Guid, string>();
    foreach (var child in children)
    {
      string newName = child.Name;
      newName = newName.Replace(oldText, newText);
      names.Add(child.Id, newName);
    }

    // All new names go to BrainOperations in one batch call keyed by thought id.
    BrainOperations._____xx______xx_xxx(BrainId, names);
  }

  /// <summary>
  /// When visibleOnly is set the query is limited to the ids selected in the view; otherwise null
  /// is passed for that argument.
  /// </summary>
  public List<Connection> __x_xxx_x__xx_xxx____x(ThoughtInfo thought, string firstFilter,
    string secondFilter, bool firstOption, bool secondOption,
    bool visibleOnly) =>
    BrainOperations._x_x___x_x_xx_x_x_x__x_x(Brain.Id, thought,
      firstFilter, secondFilter, firstOption, secondOption,
      visibleOnly ? View.SelectedThoughtIds : null).Item;

  /// <summary>
  /// Passes the connections and the progress callback on to BrainOperations for this brain.
  /// </summary>
  public void _xxx_xxxx_x______xx_x_(List<Connection> connections, Action<int> progress) =>
    BrainOperations._x_xxxx_____x__xxxxx____(Brain.Id, connections, progress);
}
