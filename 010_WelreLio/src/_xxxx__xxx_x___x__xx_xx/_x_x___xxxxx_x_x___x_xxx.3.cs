/*
 * Runs entity searches and filters their hits, counts exact name matches, and reads, imports or
 * replaces two kinds of attachment through the service object `_x_x___xx__x__xx___xxxxx`. A search
 * goes to the search service, keeps only Entity hits and hands them to `_x__x__xx_xxxx__x_xx_x`.
 * That method batch-loads thoughts for the hit ids, falls back to links, and drops forgotten or
 * private items according to two instance flags. The attachment methods share
 * `__x__xx___x__x__xx_x_x_x`, which imports a file when no attachment of the kind exists yet and
 * otherwise streams it into the service as a replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_x_xxx__xx__x_xxx_x___;

namespace WelreLio._xxxx__xxx_x___x__xx_xx {
  public abstract partial class _x_x___xxxxx_x_x___x_xxx {
    /// <summary>
    /// Returns the hits for a query, with entities attached where found. When `prepareQuery` is
    /// true the query is first normalised through the search helper. Non-entity hits never reach
    /// the filter.
    /// </summary>
    public List<____x______xxx___x__x__> _x__xx_xxxx_____xxx___xx(string query, bool prepareQuery, bool includeMissing, int maxResults = 100) {
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      var searchText = prepareQuery ? ___xx_x_xx_x__xx_____xx._______x___xx_xx___xxxx_(query) : query;
      // Blocks on the search task through `.Result` and runs in Default mode, while
      // `____x__x___xxx_xx_xx_` uses Exact mode.
      var results = ___xx_x_xx_x__xx_____xx.___x__x_x_x___xx_x_x__(searchText, 100, this, null, null, _xxx_x_x_xxx_xxxxxxxx_x_.____x_xxx_x_x_x____xxx__.Default, default(bool?)).Result.___x_x_x__xxx_x_xx____x;
      results = results.Where(result => result.__x_____x__xx____xxxx_ == _xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x.Entity).ToList();
      // Logs the milliseconds spent in the search itself.
      __xxx___xxx_xxx_xx_____x.__xxx___x_x_x_xxxxx__xxx(__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("õÏ¶¨³¿³\u0080\u0082\u0087©ghbtv\u0005O[_\"#?94\n\u001FRH\u00A0Ç®", "\u0091&'Õ½ÏÏ") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()));
      var filtered = _x__x__xx_xxxx__x_xx_x(results, includeMissing);
      // The stopwatch is not restarted, so this logged value covers both the search and the
      // filter.
      __xxx___xxx_xxx_xx_____x.__xxx___x_x_x_xxxxx__xxx(__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx__xxx__xxxxx__xx_x_("pLK'.<6\u0007\u0007\u0004$\u001Bäþðò\u0081ËÇÓÞ¯»½°\u008E\u0093ÎÆÜD+", "ê¶/`\u000CõO\u0099µ\r\u0007\u007F\u008BÄ±Îéá") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()));
      return filtered;
    }

    /// <summary>
    /// Counts hits matched on the Name field whose attached entity is a thought with the same name,
    /// compared through ToLower. The `!(a != b)` test is plain equality. Hits without an attached
    /// entity are not loaded here, so they are never counted.
    /// </summary>
    public int ____x__x___xxx_xx_xx_(string name, int maxResults = 100) {
      var count = 0;
      foreach (var result in ___xx_x_xx_x__xx_____xx.___x__x_x_x___xx_x_x__(___xx_x_xx_x__xx_____xx._______x___xx_xx___xxxx_(name), 100, this, null, null, _xxx_x_x_xxx_xxxxxxxx_x_.____x_xxx_x_x_x____xxx__.Exact, default(bool?)).Result.___x_x_x__xxx_x_xx____x) {
        if (result.___x_____xxxx_x___xx__xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x.Name) {
          if (result._xxxx_xx_x___x_x_x_x__ != null && result._xxxx_xx_x___x_x_x_x__ is _xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ && !((result._xxxx_xx_x___x_x_x_x__ as _xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_)._xxx___x_x___x__x_xxxx_x.ToLower() != name.ToLower())) {
            ++count;
          }
        }
      }
      return count;
    }

    /// <summary>
    /// Attaches entities to hits and keeps only the visible ones. The ids come from Entity hits
    /// whose `_xx___x__xx___x_xx__xx__` flag is false, with duplicates removed. They are fetched
    /// together as thoughts, and any id that comes back without a thought is then fetched as a
    /// link.
    /// </summary>
    public List<____x______xxx___x__x__> _x__x__xx_xxxx__x_xx_x(List<____x______xxx___x__x__> results, bool includeMissing) {
      var entities = new Dictionary<Guid, ISearchableEntity>();
      var ids = results.Where(result => result.__x_____x__xx____xxxx_ == _xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x.Entity && !result._xx___x__xx___x_xx__xx__).Select(result => result._xxx_x_x_xxx__x__x_x_x).Distinct().ToList();
      var thoughtsResult = _x_xx_x_______x___xx_x_(ids, true);
      // If the batch thought lookup fails, the whole list is discarded and an empty list is
      // returned, not the unfiltered hits.
      if (!thoughtsResult.Succeeded()) {
        return new List<____x______xxx___x__x__>();
      }
      foreach (_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought in thoughtsResult.Thoughts) {
        entities[((_xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)thought).Id] = thought;
      }
      foreach (var id in ids) {
        if (!entities.ContainsKey(id)) {
          // The link is stored even when `Link` is null. TryGetValue then yields null, and that
          // hit follows the missing-entity branch.
          var link = ____x_xx__x__xx____x_x_x(id, true).Link;
          entities[id] = link;
        }
      }
      var filtered = new List<____x______xxx___x__x__>();
      foreach (var result in results) {
        // Only hits with no entity are filled, so entities that were already attached are kept as
        // they are.
        if (result._xxxx_xx_x___x_x_x_x__ == null) {
          result._xxxx_xx_x___x_x_x_x__ = entities.TryGetValue(result._xxx_x_x_xxx__x__x_x_x, out var found) ? found : null;
        }
        if (result._xxxx_xx_x___x_x_x_x__ != null) {
          var entity = result._xxxx_xx_x___x_x_x_x__;
          // An entity that is neither a thought nor a link skips every check and is added
          // unchanged.
          if (entity is _xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought) {
            // Forgotten thoughts are dropped unless `_x__x_________xx__x_x__x` is set. Private
            // thoughts are dropped only while `__x_xxxxxxxx_xx__xx___` is set.
            if (!_x__x_________xx__x_x__x && thought.ForgottenDateTime != null) {
              continue;
            }
            if (__x_xxxxxxxx_xx__xx___ && thought.ACType == __x____xx___xxxxx__x___x._xx__x_x__x_x_xxxx_xx__(_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxxx__x____xx__xxx.Private)) {
              continue;
            }
          } else if (entity is _xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x link) {
            // Each endpoint of a link is looked up separately. The link is hidden if either
            // endpoint would be hidden as a thought.
            var thoughtA = ____x_x_xxxxxx____xx_(link.ThoughtIdA).Thought;
            var thoughtB = ____x_x_xxxxxx____xx_(link.ThoughtIdB).Thought;
            if (!_x__x_________xx__x_x__x) {
              if (thoughtA.ForgottenDateTime != null) {
                continue;
              }
              if (thoughtB.ForgottenDateTime != null) {
                continue;
              }
            }
            if (__x_xxxxxxxx_xx__xx___ && (thoughtA.ACType == __x____xx___xxxxx__x___x._xx__x_x__x_x_xxxx_xx__(_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxxx__x____xx__xxx.Private) || thoughtB.ACType == __x____xx___xxxxx__x___x._xx__x_x__x_x_xxxx_xx__(_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxxx__x____xx__xxx.Private))) {
              continue;
            }
            // A link with no name of its own gets display text made of both endpoint names, joined
            // by a separator string.
            if (string.IsNullOrEmpty(link._xxx___x_x___x__x_xxxx_x)) {
              result.____xx_____x_x___x_xxx__ = thoughtA._xxx___x_x___x__x_xxxx_x + __xx__xxx__xxxxx__xx_x_("", "\u0010\u0084ç.%") + thoughtB._xxx___x_x___x__x_xxxx_x;
            } else {
              result.____xx_____x_x___x_xxx__ = link._xxx___x_x___x__x_xxxx_x;
            }
          }
          filtered.Add(result);
        } else if (includeMissing || result._xx___x__xx___x_xx__xx__) {
          filtered.Add(result);
        } else {
          __xxx___xxx_xxx_xx_____x.__xxx__xxxxxxx_x___x____(__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(__xx__xxx__xxxxx__xx_x_(".ïââéÉÉÉ\u0095Ï¦«£»·Æ\u009F\u0091\u0088vfe8", "\u0019=ßGf,ÒI"), $"{result._xxx_x_x_xxx__x__x_x_x}", __xx__xxx__xxxxx__xx_x_("", "\u0099Iö÷ê\u0094oZU¿z")), Array.Empty<object>()));
        }
      }
      return filtered;
    }

    /// <summary>
    /// Returns the cached field when asked and it is non-null, setting `fromCache`. Otherwise it
    /// searches the attachment list by location, which can return null.
    /// </summary>
    public _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ ____xx_x_xx_x___xxxxxx_(bool useCached, out bool fromCache) {
      fromCache = false;
      if (useCached && __xxx_x_xxx_xx_xxxxx_xx != null) {
        fromCache = true;
        return __xxx_x_xxx_xx_xxxxx_xx;
      }
      return __xxx_x_____x___xxx__(_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__.__x_x_x_x___xxx__x_x);
    }

    public void _x__x_x____xx_x_x_x_xx_() {
      ___xx__xxxxxxxx_x_xx(_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__.__x_x_x_x___xxx__x_x);
    }

    /// <summary>
    /// Creates or replaces the attachment of the first kind from a file, as decided in
    /// `__x__xx___x__x__xx_x_x_x`.
    /// </summary>
    public void ________xx___x___x__x__(string filePath) {
      __x__xx___x__x__xx_x_x_x(filePath, _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__.__x_x_x_x___xxx__x_x);
    }

    /// <summary>
    /// Sends the text for the item to the service. On success, a non-empty returned string is
    /// passed to the same call that `_x____xx____xx_x_x____` uses on paths, and then
    /// `_x___x_xxx_xx___x__x__xx(true)` runs.
    /// </summary>
    public void _x____xxxx_xxxxx_xxx__x(Guid itemId, string text) {
      var result = _x_x___xx__x__xx___xxxxx._xx_xxx_x_xxxxxx_______x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, itemId, text);
      if (result.Succeeded()) {
        if (!string.IsNullOrEmpty(result.String)) {
          _x_x__xxxx___x_____xxx_x.___x___x_xxxx_x_xxx_x_.___xx______xxxx_x_x_x(result.String);
        }
        _x___x_xxx_xx___x__x__xx(true);
      }
    }

    public void __xxxxx_xx_x_xx_x_x___x_() {
      ___xx__xxxxxxxx_x_xx(_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx_x_xx_xxxxx_x___x_x__);
      // Publishes a bus message after the change, with `__xx_xxxx__xxxx_x__xxx_` and false.
      // `_xxx_xx__x_x__x_x_x_x_xx` sends the same message after a file update.
      __xx__xxx__xxxxxxxxxxxx_._x_xx_xxxx___x_____xx__(new BusMessageEventArgs(_x_xxx_x__x_x_xxx__x____._x___x__x_xx_xxx_xxxxxx._x_x_x____xxx___xx__x__x, __xx_xxxx__xxxx_x__xxx_, false));
    }

    public void _xxx_xx__x_x__x_x_x_x_xx(string filePath) {
      __x__xx___x__x__xx_x_x_x(filePath, _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx_x_xx_xxxxx_x___x_x__);
      __xx__xxx__xxxxxxxxxxxx_._x_xx_xxxx___x_____xx__(new BusMessageEventArgs(_x_xxx_x__x_x_xxx__x____._x___x__x_xx_xxx_xxxxxx._x_x_x____xxx___xx__x__x, __xx_xxxx__xxxx_x__xxx_, false));
    }

    /// <summary>
    /// Returns null when the static flag on `_x_xxx_x__x_x_xxx__x____` is set, when the service
    /// call fails, or when no attachment has this Location. Otherwise it returns the first
    /// attachment that matches.
    /// </summary>
    protected _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ __xxx_x_____x___xxx__(string location) {
      if (!_x_xxx_x__x_x_xxx__x____.___xx__x__x_x_x_xx___xx_) {
        var attachmentsResult = _x_x___xx__x__xx___xxxxx.__xx___xxxxxxx___x_x__x_(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_x_xx_xxxxx_x___x_x__);
        if (attachmentsResult.Succeeded()) {
          return attachmentsResult.Data.Attachments.FirstOrDefault(attachment => attachment.Location == location);
        }
      }
      return null;
    }

    /// <summary>
    /// Uses the same lookup that `__x__xx___x__x__xx_x_x_x` applies to decide between import and
    /// replace.
    /// </summary>
    public string _xxx__x___________x___xx() {
      return ___x___xx___x_x__x____xx(_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx_x_xx_xxxxx_x___x_x__);
    }

    /// <summary>
    /// Does one of two things depending on whether an attachment of `kind` already exists. If none
    /// exists, the file is imported by copy, and the single import item gets `kind` on two
    /// properties. If one exists, the file is streamed to the service method for that kind.
    /// </summary>
    private void __x__xx___x__x__xx_x_x_x(string filePath, string kind) {
      var existing = ___x___xx___x_x__x____xx(kind);
      if (string.IsNullOrEmpty(existing)) {
        var import = new ___x___xxxx__xxx__x_x_._____xx__x_xx_x__xx_x__x(new string[] { filePath }, ___x____x_x_x__x____xxx_(_xxx_x_x_xxx_xxxxxxxx_x_.________x__x_x____x_x_x.File, new string[] { filePath }), __x__xx_x__xx_x____x__x._________x_xxxxxxxx_x__x, _x____x______x_xxxx__x_x, ___xx_xxx___xxxxxxxxx__, () => {
          return new ___x___xxxx__xxx__x_x_.__xxxxxx____x___x_xx__x(__xx_xxxx__xxxx_x__xxx_, _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_x_xx_xxxxx_x___x_x__);
        }, _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x__xxxxxxx__x__xx_x__.Copy, null, false);
        import._xx__x_x_xx_xxxx_x.Single()._x__xxxx___x_xxxx____x_x = kind;
        import._xx__x_x_xx_xxxx_x.Single().___xx____xx_x_xx___x_x__ = kind;
        __xx_x_x_x_xx__x__xx_xx_(import);
        return;
      }
      // The stream is opened before the kind is checked, so an unknown kind throws only after the
      // file has been opened. The `using` block closes the stream on every path.
      using (var stream = System.IO.File.OpenRead(filePath)) {
        if (kind == _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__.__x_x_x_x___xxx__x_x) {
          _x_x___xx__x__xx___xxxxx._x__x___xx_x__x__x_x_x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, stream);
          // Only the first kind hands the previous attachment's value to `_x____xx____xx_x_x____`
          // after the replace.
          _x____xx____xx_x_x____(existing);
        } else if (kind == _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx_x_xx_xxxxx_x___x_x__) {
          _x_x___xx__x__xx___xxxxx.___xx__xxx_x__x_xxx__(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, stream);
        } else {
          throw new System.Exception(__xx__xxx__xxxxx__xx_x_("\b\n\u000E\n\tåäúðø\u0083ÌØÔÚ\u008D¨\u00AD", "¦îÞè/ÁpÛHi\u008C6å=ó"));
        }
      }
    }

    /// <summary>
    /// Does nothing for a null path. Any other path is passed to both calls in order.
    /// </summary>
    protected void _x____xx____xx_x_x____(string path) {
      if (path == null) {
        return;
      }
      _x_x__xxxx___x_____xxx_x.___x___x_xxxx_x_xxx_x_.___xx______xxxx_x_x_x(path);
      Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_x___x_xxxx_x_x._xx_xxxxx_xxx__x__xx___x._xx_x_xxxx___x_x_(path, (string)null);
    }

    protected _x_xxx__xx_xxx___.ServiceResults._x_xxxxx_x_xx_x_xx__xx_ _x__x____xxx_x_x__xx___x() {
      var result = _x_x___xx__x__xx___xxxxx.___xxxx_x___x_____xxx_x(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___);
      if (result.Succeeded()) {
        return result;
      }
      // On failure, returns a result built from an empty list in place of the failed service
      // result.
      return _x_xxx__xx_xxx___.ServiceResults._x_xxxxx_x_xx_x_xx__xx_.__xx_____xxx__x_x_xx_x__(new List<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x__xxx____xx________xx_>());
    }

    public _x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__ _x_xx__x_x__xx_x__(Guid entityId, bool flag) {
      // The scope created with null wraps the service call and is disposed when the call returns
      // or throws.
      using (______x__x__x____x___x_x._x__x_xx____x_x___x___(null)) {
        return _x_x___xx__x__xx___xxxxx.__xx_x_xxxx_xx__x__xxx(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, entityId, flag);
      }
    }

    /// <summary>
    /// Works the same way as the single-entity version, but for a list of ids, and forwards the
    /// progress callback to the service.
    /// </summary>
    public _x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__ _xxxxxx_xxxxxxx_xx__x__x(List<Guid> entityIds, bool flag, Action<int> progress) {
      using (______x__x__x____x___x_x._x__x_xx____x_x___x___(null)) {
        return _x_x___xx__x__xx___xxxxx._x____x__xx_xx_xx_____x_(_x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___, entityIds, flag, progress);
      }
    }
  }
}
