/*
 * Processes a server response for this client and exposes one stored item through a small
 * accessor. The handler ignores responses that fail the response's own check, then takes one of
 * two paths. The short path forwards two response collections and sends a notice for each listed
 * thought that can be found. The full path pushes changed ids, applies forgotten ids, reloads
 * viewed thoughts, refreshes associations and thoughts, and sends a status batch. It then picks an
 * id to pass on, based on whether the current thought was forgotten or a side Two change added a
 * thought.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
  public partial class _xxxx_x__x_xx___x_xx____
  {
    /// <summary>
    /// Handler called when data are received.
    /// </summary>
    /// <param name="serverResponse">Response</param>
    public void __xx__xxxx____xxxxxxx___(
      WelreLio.____x___xxxxx_x_xx_xxxx._x_x__xx_____xx___x__x serverResponse)
    {
      // Any response that fails this check is dropped before any state is touched.
      if (!serverResponse._x_x__xx______xx___xxxxx()) return;

      // With this flag set, the handler only forwards data and sends notices per id, then returns
      // without any of the change processing below.
      if (serverResponse._x__xx_xx_xxx_________x_)
      {
        // The null check guards both the forwarding call and the loop, so with a null object
        // neither runs.
        if (___xxxx_xx_xxx__x__xx_x_ != null)
        {
          ___xxxx_xx_xxx__x__xx_x_._x_x_xxx_xxxxx_x___xx___.____x_xx_xxxxxx_x_____x_(
            serverResponse.___xxxxxx_xx_xxxxxxx_xx_,
            serverResponse._xx_x_x__xx_x__x_xx_);
          foreach (var id in serverResponse._xx_x_x__xx_x__x_xx_)
          {
            // The state is looked up once so the same value goes both to the lookup that builds
            // the thought and to the notice.
            var state = ___x_x___x____x_(id);
            // The message is given in English and French, and the helper receives both variants.
            ____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.
              _________xxxxxxx_xxx_xx_ thought = __xx___x_xx_____xx_x____(id, state, false, false, false, ___x___xxxxxx_xx_x_xxxx_(
                "Unable to find the thought to update.",
                "Impossible de trouver la pensée à mettre à jour."));
            // Only a successful lookup leads to a notice; ids whose lookup fails are skipped and
            // the loop goes on.
            if (thought._x__xxxx___x_xxx__xxx__())
              __x_x_xx_x___x_x__xx____.__x_xx__x_x__x_x__.__xx__x_x____x_x_xx_(
                __xxx____x_xx___x_xx_xx_,
                id,
                state,
                thought.Notes);
          }
        }
        return;
      }

      // Changes whose id equals this field are left out of the push; the query is deferred, so it
      // is evaluated only when the callee enumerates it.
      var mustPush = serverResponse._xx_x_x__xx______x_x_xx
        .Where(change => change.Id != __xxx____x_xx___x_xx_xx_)
        .Select(change => change.Id);
      ___xxxx_xx_xxx__x__xx_x_._x_x_xx__x____xx_xxx_x_x(mustPush, false, true);

      var forgottenIds = serverResponse._xx_x_x__xx______x_x_xx
        .Where(change => change.Forgotten)
        .Select(change => change.Id);
      ___xxxx_xx_xxx__x__xx_x_.__x__xx_xxx__xxxxx_(forgottenIds);

      if (serverResponse._____xx__x__x___x____x__)
        ___xxxx_xx_xxx__x__xx_x_.__x___x________xx__x_xx_(true);

      // Everything below, including the last call of the method, runs only when there is a current
      // thought.
      var currentThought = _____x_x__x__x_x_xx___x_;
      if (currentThought != null)
      {
        // Union merges both id sources and drops duplicates, so {A,B} and {B,C} give {A,B,C} and
        // each viewed thought is loaded once.
        List<Guid> viewedIds = __xxx____x__x_xx____x._xx_xxx___xx_xxxx__x()
          .Union(_xx__xx_x__x_xxxx_x___._x___x_xx__x___xxxx__x__())
          .ToList();
        var loaded = ____x___x___xxx____x(viewedIds, _x__xxx__x_x___xx___x_x_);
        __xx_xxxx_xx___x_x_x_xx._x_x_x__x_x_xxxxx___x___(loaded.Thoughts);

        var associationCache = _xx_x___xxxx_x__xx_x__x;
        var changedAssociationIds = serverResponse._xx_x_x__xx______x_x_xx
          .Where(change => change.__xx_xxxxx_x__x_xxx == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxxxxx_x_xxxx__.Association)
          .Select(change => change.Id)
          .ToArray();
        foreach (var id in changedAssociationIds)
        {
          // Only ids the cache reports are refreshed, and the caught exception is swallowed so one
          // failing association does not stop the remaining ids.
          if (associationCache != null && associationCache.__x__xxx_x_xxx_x_xx__xxx(new[] { id }))
          {
            try
            {
              _x_x__xx_x___xx__x_xx_x_(id, false, false);
            }
            catch (____x___xxxxx_x_xx_xxxx.__x__xxxxxxx_x__x)
            {
            }
          }
        }

        // Thought changes are read from a different collection of the response than the
        // association changes above.
        var changedThoughtIds = serverResponse.__x__x_x___xxx___xxxx_xx
          .Where(change => change.__xx_xxxxx_x__x_xxx == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxxxxx_x_xxxx__.Thought)
          .Select(change => change.Id);
        _x_x_x___x___x_xxx___x__(changedThoughtIds);

        if (serverResponse._x____xxxx_x_x_xxxxxxx__)
        {
          // The value is assigned before the follow-up call so that the call sees it.
          ___x__x______x_____xx___._xxx____x_x__xxxx___xx = __x__x_xx__x______xxxxx_._xxxxxxx_xx______x__xxxx;
          _x__xx_xx_______x_xx___x();
        }

        Guid? sessionId = ___xxxx_xx_xxx__x__xx_x_._xxxxx_xx_xx_x_xxx_x_x__;
        if (sessionId.HasValue)
        {
          Guid currentId = ((____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)currentThought).Id;
          // The checks below run only when the stored session id differs from the current
          // thought's id.
          if (sessionId.Value != currentId)
          {
            // An added thought needs at least one Thought change and a response kind of
            // ThoughtAdded; an association change needs an Association change on side First;
            // either one is enough.
            bool thoughtAdded = serverResponse._xx_x_x__xx______x_x_xx.Count(change =>
                  change.__xx_xxxxx_x__x_xxx == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxxxxx_x_xxxx__.Thought) != 0 &&
                serverResponse._____xx_____xx_xx_xxx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxxxxx_x_xxxx__.ThoughtAdded;
            bool associationChanged = serverResponse._xx_x_x__xx______x_x_xx.Count(change =>
                change.__xx_xxxxx_x__x_xxx == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxxxxx_x_xxxx__.Association &&
                change.Side == ____x___xxxxx_x_xx_xxxx._____________xx_____xxx.First) != 0;
            if (thoughtAdded | associationChanged)
              ___xxxx_xx_xxx__x__xx_x_.___x_x_xxx_x_xx__xx___x(currentThought);
          }
        }

        bool secondSideAdded = serverResponse._xx_x_x__xx______x_x_xx.Any(change =>
              change.Side == ____x___xxxxx_x_xx_xxxx._____________xx_____xxx.Two) &&
            serverResponse._____xx_____xx_xx_xxx_x_ == ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxxxxx_x_xxxx__.ThoughtAdded;
        // True when the current thought's id is among the forgotten changes, which selects the
        // first branch below.
        bool currentForgotten = serverResponse._xx_x_x__xx______x_x_xx.Any(change =>
            change.Forgotten &&
            change.Id == ((____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)currentThought).Id);
        // Ids that are not forgotten come from the second collection and forgotten ids from the
        // first, so one id can end up in both lists.
        List<Guid> unDelIdList = serverResponse.__x__x_x___xxx___xxxx_xx
          .Where(change => !change.Forgotten)
          .Select(change => change.Id)
          .ToList();
        List<Guid> markForgottenIdList = serverResponse._xx_x_x__xx______x_x_xx
          .Where(change => change.Forgotten)
          .Select(change => change.Id)
          .ToList();

        if (unDelIdList.Count > 0 || markForgottenIdList.Count > 0)
        {
          var thoughtBundles = new List<_x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____>();
          // Forgotten entries are added before the Unknown ones, so the batch lists them first.
          foreach (var id in markForgottenIdList)
          {
            thoughtBundles.Add(new _x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(
              id,
              ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Forgotten,
              _x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.___xxx__xxx__x___xxxx__x));
          }
          foreach (var id in unDelIdList)
          {
            thoughtBundles.Add(new _x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(
              id,
              ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Unknown,
              _x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_xxxx__x_.___xxx__xxx__x___xxxx__x));
          }
          // The null-conditional call skips the whole batch when the object is null.
          ___xxxx_xx_xxx__x__xx_x_._x_x_xxx_xxxxx_x___xx___?._xxxxxx_xx___x__x_x_x_x_(thoughtBundles);
        }

        if (currentForgotten)
        {
          Guid? previous;
          // Steps back through history, skipping entries whose lookup fails, until it reaches one
          // that is not among this response's changes or the history runs out.
          while (true)
          {
            __xxx____x__x_xx____x._xxx_xx_xx__xxxx_xxxx();
            previous = __xxx____x__x_xx____x.__xx_x_x_______x___xxxx();
            if (previous.HasValue && !_xxxxx_x_x_x______xx__(previous.Value)._x__xxxx___x_xxx__xxx__()) continue;
            if (!previous.HasValue ||
                serverResponse._xx_x_x__xx______x_x_xx.Count(change => change.Id == previous.Value) == 0) break;
          }
          // With no usable entry left, a stored fallback id is used.
          _xx_______xx___xxxxxx_x_(previous ?? ___x__x______x_____xx___._x__x__x__x_x__x_xxx, true, null);
        }
        else if (secondSideAdded && !_x__xxx__x_x___xx___x_x_)
        {
          Guid? previous;
          // Same walk, but it stops at the first entry whose thought has no ForgottenDateTime; for
          // history B, then A (forgotten), it moves past A and stops at B.
          while (true)
          {
            __xxx____x__x_xx____x._xxx_xx_xx__xxxx_xxxx();
            previous = __xxx____x__x_xx____x.__xx_x_x_______x___xxxx();
            if (previous.HasValue && !_xxxxx_x_x_x______xx__(previous.Value)._x__xxxx___x_xxx__xxx__()) continue;
            if (!previous.HasValue) break;
            if (!_xxxxx_x_x_x______xx__(previous.Value).Thought.ForgottenDateTime.HasValue) break;
          }
          _xx_______xx___xxxxxx_x_(previous ?? ___x__x______x_____xx___._x__x__x__x_x__x_xxx, true, null);
        }
        else
        {
          Guid currentId = ((____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)currentThought).Id;
          var connection = _x_x__xx_x___xx__x_xx_x_(currentId, true, false);
          // The response is changed only when it does not already cover the current id, the
          // connection lookup succeeds and the cache lacks that connection's data.
          if (!serverResponse.__xxx_xxxxxx___x_x_xxx(currentId) &&
              associationCache != null &&
              connection._x__xxxx___x_xxx__xxx__() &&
              !associationCache.___xx____xx__xxxx_x_x___(connection.Data))
            serverResponse.__xxxxx_x____xx_xxx_xx_x(currentId, false);
          if (___xxxx_xx_xxx__x__xx_x_ != null)
          {
            bool updated = false;
            if (serverResponse.__xx_xxx__xxx____xxxxx)
            {
              ___xxxx_xx_xxx__x__xx_x_._x_x_xxx_xxxxx_x___xx___?.____x_xx_xxxxxx_x_____x_(
                serverResponse.___xxxxxx_xx_xxxxxxx_xx_,
                serverResponse._xx_x_x__xx_x__x_xx_);
              updated = true;
            }
            // This call always runs; the fallback call after it runs only when nothing was
            // forwarded above.
            ___xxxx_xx_xxx__x__xx_x_.__x__x___x__x_xx();
            if (!updated)
              ___xxxx_xx_xxx__x__xx_x_._x_x_xxx_xxxxx_x___xx___?.__xxxx_x___x_xx____x_xx();
          }
        }
        // Runs last for every response that has a current thought, whichever branch was taken.
        __x___x_xx__x_______(false);
      }
    }

    public ____x___xxxxx_x_xx_xxxx.____xxxx_x___x_xx___x___._xx_xxxx_xx__xx_x___xxx __x__x_xx___xxxx_xxxx_()
    {
      // Looks up the entry by a fixed key and returns only its Item.
      return this.__xx_x______x__xx___x_x_._x__x_xxx__x_x_xxx__x_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx)
        .Item;
    }
  }
}
