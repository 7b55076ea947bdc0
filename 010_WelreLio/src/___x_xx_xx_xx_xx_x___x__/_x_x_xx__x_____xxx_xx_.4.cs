/*
 * Searches for thoughts and links, turns raw search hits into loaded entities, and manages the
 * icon and background files attached to this object. SearchThoughts runs a search, keeps only
 * Thought-kind hits, logs timings and passes them to ResolveSearchResults. ResolveSearchResults
 * batch-loads thoughts, falls back to link lookups for ids not found, then drops hits excluded by
 * the forgotten and GenericInformation settings. SetIcon and SetBackground both go through
 * AttachFile, which imports a new file when the location has no stored path and otherwise
 * overwrites the stored content. FindAttachmentAt, GetAttachments and the two Load methods read
 * through the same store object and shared state field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ixlerio._x_xxxx___x____x__xx_x__;
using WelreLio.___x_xx_xx_xx_xx_x___x__.____x_x__x____x__x_x_xxx;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxxxx_x__xx_xx_xx_____;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
  public abstract partial class _x_x_xx__x_____xxx_xx_
  {
      /// <summary>
      /// Forwards both arguments to EncodedStringTable.Decode and returns its result unchanged.
      /// </summary>
      private static string ___xx_x_xxx_xx__xx______(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    public List<__xxx_xxxxx______xxxx_x_> SearchThoughts(
      string text,
      bool prepareQuery,
      bool keepUnresolved,
      int maxResults = 100)
    {
      // The stopwatch starts before query preparation, so both logged times include preparation
      // and search.
      Stopwatch stopwatch = Stopwatch.StartNew();
      // When prepareQuery is false the caller's text is searched exactly as given.
      string input = prepareQuery ? this._xx_x_x_x_x_xxx_xxx_xxx_._xx_x____xx___x___xx__x(text) : text;
      // Blocks on Result until the search finishes. The result limit passed is the literal 100,
      // not maxResults.
      List<__xxx_xxxxx______xxxx_x_> source = this._xx_x_x_x_x_xxx_xxx_xxx_.___x____x_xx_x_x_xxx_x_(input, 100, this, null, null, _xx_x_xx____xx__x__xx__x.Standard, null).Result.__x___xxxxx____x_xx_x;
      // Hits of any other kind are dropped here, before resolution.
      source = source.Where<__xxx_xxxxx______xxxx_x_>((Func<__xxx_xxxxx______xxxx_x_, bool>) (result => result._x_x____xxx__xx_x__x_xx == _xx_x__x___x__x_x__x__x.Thought)).ToList<__xxx_xxxxx______xxxx_x_>();
      _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("", "") + stopwatch.ElapsedMilliseconds.ToString(), Array.Empty<object>()), 1407);
      List<__xxx_xxxxx______xxxx_x_> resolved = this.ResolveSearchResults(source, keepUnresolved);
      // Elapsed time is cumulative from the start, so it covers both search and resolution.
      _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("", "ä\u0088<0\t'\u0012ø¦Y") + stopwatch.ElapsedMilliseconds.ToString(), Array.Empty<object>()), 1411);
      return resolved;
    }

    /// <summary>
    /// Runs an Exact-mode search and counts only hits that already carry a thought entity whose
    /// name matches case-insensitively. Hits without an attached entity are not resolved here, so
    /// they are never counted.
    /// </summary>
    public int CountThoughtsNamed(string name, int maxResults = 100)
    {
      int num = 0;
      foreach (__xxx_xxxxx______xxxx_x_ searchResult in this._xx_x_x_x_x_xxx_xxx_xxx_.___x____x_xx_x_x_xxx_x_(this._xx_x_x_x_x_xxx_xxx_xxx_._xx_x____xx___x___xx__x(name), 100, this, null, null, _xx_x_xx____xx__x__xx__x.Exact, null).Result.__x___xxxxx____x_xx_x)
      {
        // The negated inequality on the lower-cased names amounts to equality, so "Idea" and
        // "idea" both count.
        if (searchResult._xxxx_x_xx__xx_xxxx__x__ == _x_xxxxxx__xxxx_x__x_xx_.Thought && searchResult.___xx__x__x_xx_xx_xxxx_x != null && searchResult.___xx__x__x_xx_xx_xxxx_x is _x__x_xx____xx_xxxxx_ && !(((_x__x_xx____xx_xxxxx_) searchResult.___xx__x__x_xx_xx_xxxx_x).____x_xxxxxx_x__x_xx_xxx.ToLower() != name.ToLower()))
          ++num;
      }
      return num;
    }

    /// <summary>
    /// Fills each hit's entity from loaded thoughts or links and filters the list. If the batch
    /// load fails, the whole result is an empty list, even for hits that already had entities.
    /// </summary>
    public List<__xxx_xxxxx______xxxx_x_> ResolveSearchResults(
      List<__xxx_xxxxx______xxxx_x_> results,
      bool keepUnresolved)
    {
      Dictionary<Guid, ISearchableEntity> dictionary = new Dictionary<Guid, ISearchableEntity>();
      // Collects distinct ids of unflagged Thought hits. For example, hits with ids A, A, B give
      // the list [A, B], so each id is loaded once.
      List<Guid> list = results.Where<__xxx_xxxxx______xxxx_x_>((Func<__xxx_xxxxx______xxxx_x_, bool>) (result => result._x_x____xxx__xx_x__x_xx == _xx_x__x___x__x_x__x__x.Thought && !result._____xxxxxxxxxx_x_xx__)).Select<__xxx_xxxxx______xxxx_x_, Guid>((Func<__xxx_xxxxx______xxxx_x_, Guid>) (result => result.__x_xxxxx__x_x____x__x_x)).Distinct<Guid>().ToList<Guid>();
      __xxxxx_xxx_xxx_x___x__ loaded = this._x____xxxxx___xxxxxxx__x(list, true);
      if (!((_xxx___xxxx__xx_xx_x__x_<__xxxxx_xxx_xxx_x___x__>) loaded)._xxx___x_x__x_x__x_x__x_())
        return new List<__xxx_xxxxx______xxxx_x_>();
      // The dictionary is keyed by entity Id, so a later duplicate overwrites an earlier one.
      foreach (_x__x_xx____xx_xxxxx_ thought in loaded.Thoughts)
        dictionary[((EntityBase) thought).Id] = (ISearchableEntity) thought;
      // Any id the thought load did not return is retried as a link, one lookup per id.
      foreach (Guid key in list)
      {
        if (!dictionary.ContainsKey(key))
        {
          _xx___xx___xx___x__x__xx link = this.___x____xxxxx_x__x_xxxxx(key, true).Link;
          // The returned Link is stored even when null, so the id still counts as present in the
          // dictionary.
          dictionary[key] = (ISearchableEntity) link;
        }
      }
      List<__xxx_xxxxx______xxxx_x_> searchResultList = new List<__xxx_xxxxx______xxxx_x_>();
      foreach (__xxx_xxxxx______xxxx_x_ other in results)
      {
        // Only hits without an entity are filled; an entity already set on a hit is kept as is.
        if (other.___xx__x__x_xx_xx_xxxx_x == null)
          other.___xx__x__x_xx_xx_xxxx_x = dictionary.TryGetValue(other.__x_xxxxx__x_x____x__x_x, out ISearchableEntity searchableEntity) ? searchableEntity : null;
        if (other.___xx__x__x_xx_xx_xxxx_x != null)
        {
          ISearchableEntity entity = other.___xx__x__x_xx_xx_xxxx_x;
          if (entity is _x__x_xx____xx_xxxxx_ thought)
          {
            // Forgotten thoughts are dropped unless the instance setting that allows them is true.
            if (!this.__x_x___xxx_xx__x__xx___ && thought.ForgottenDateTime.HasValue)
              continue;
            // When this setting is on, thoughts whose ACType maps to GenericInformation are
            // dropped.
            if (this.__x____x__xx_x__x_x__x && thought.ACType == _xxxxxxxx_x__xx_xx__xxx_._x__x__x_x_xxx_x_x_x_x_(_x__x__xxx___x_x_xx___xx.GenericInformation))
              continue;
          }
          else if (entity is _xx___xx___xx___x__x__xx link)
          {
            // Both end thoughts are fetched so the link can be filtered on them and, if needed,
            // named from them.
            _x__x_xx____xx_xxxxx_ thought1 = this.__x___xx_x_xxx_xx_x_xx(link.ThoughtIdA).Thought;
            _x__x_xx____xx_xxxxx_ thought2 = this.__x___xx_x_xxx_xx_x_xx(link.ThoughtIdB).Thought;
            if (!this.__x_x___xxx_xx__x__xx___)
            {
              if (thought1.ForgottenDateTime.HasValue)
                continue;
              if (thought2.ForgottenDateTime.HasValue)
                continue;
            }
            // A link is dropped if either end thought has the GenericInformation type.
            if (this.__x____x__xx_x__x_x__x && (thought1.ACType == _xxxxxxxx_x__xx_xx__xxx_._x__x__x_x_xxx_x_x_x_x_(_x__x__xxx___x_x_xx___xx.GenericInformation) || thought2.ACType == _xxxxxxxx_x__xx_xx__xxx_._x__x__x_x_xxx_x_x_x_x_(_x__x__xxx___x_x_xx___xx.GenericInformation)))
              continue;
            // An unnamed link gets a display text made of the two end names joined by a decoded
            // separator.
            if (string.IsNullOrEmpty(link.____x_xxxxxx_x__x_xx_xxx))
              other._xxxx_xxxxx__x_____x_x__ = thought1.____x_xxxxxx_x__x_xx_xxx + ___xx_x_xxx_xx__xx______("Â×Ð", "") + thought2.____x_xxxxxx_x__x_xx_xxx;
            else
              other._xxxx_xxxxx__x_____x_x__ = link.____x_xxxxxx_x__x_xx_xxx;
          }
        }
        else if (!other._____xxxxxxxxxx_x_xx__ && !keepUnresolved)
        {
          // An unresolved hit is logged with its id and dropped unless it is flagged or
          // keepUnresolved is true. Otherwise it is kept with a null entity.
          _xxxxxxxxx_xx_xx_x_xx__x.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______("", "") + other.__x_xxxxx__x_x____x__x_x + ___xx_x_xxx_xx__xx______("_äè÷ú×ÚÕ\u0097Ðªì²©\u0092\u0087\u008C\u009F\u009Cqiw:U@@CZ,?r6\u0012G\u0002\u001C\u0012èªôàöÕÙÇ\u0095", ""), Array.Empty<object>()), 1493);
          continue;
        }
        searchResultList.Add(other);
      }
      return searchResultList;
    }

    /// <summary>
    /// A non-null cached value is returned only when allowCached is true, with fromCache set to
    /// true. A fresh lookup does not update the cache.
    /// </summary>
    public ___x_xx__x_x__xxx_x__x_x GetIconAttachment(
      bool allowCached,
      out bool fromCache)
    {
      fromCache = false;
      if (allowCached && this._x___x___xxx_xx__x_xxx__ != null)
      {
        fromCache = true;
        return this._x___x___xxx_xx__x_xxx__;
      }
      return this.FindAttachmentAt(___x_xx__x_x__xxx_x__x_x._xx___xxxx_____x_x_xxx_x);
    }

    public void RemoveIcon()
    {
      // Removes whatever is stored at the icon location.
      this._xx__x___x___x___x___x_(___x_xx__x_x__xxx_x__x_x._xx___xxxx_____x_x_xxx_x);
    }

    public void SetIcon(string filePath)
    {
      // Icon and background setting share AttachFile and differ only in the location constant.
      this.AttachFile(filePath, ___x_xx__x_x__xxx_x__x_x._xx___xxxx_____x_x_xxx_x);
    }

    public void UpdateEntryText(Guid entryId, string text)
    {
      // Updates the entry's text through the store. On failure the method returns without the
      // follow-up steps below.
      __xx__xxxxxx___x___x_xx_ result = this.__xxxxxxx____x___xxx.______x____x_xxxxx_x__xx(this.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, entryId, text);
      if (!((_xxx___xxxx__xx_xx_x__x_<__xx__xxxxxx___x___x_xx_>) result)._xxx___x_x__x_x__x_x__x_())
        return;
      // A non-empty returned string goes to the same static call that DeleteFile makes with a
      // path.
      if (!string.IsNullOrEmpty(result.String))
        _xx_x_x___x_xxxx__xxx__._xx_x______x_xxx_x___x_x.____xx_x_x_x_xx_x___xx_(result.String);
      this.__x_x_x______x__xxx_x__x(true);
    }

    public void RemoveBackground()
    {
      this._xx__x___x___x___x___x_(___x_xx__x_x__xxx_x__x_x._xx_x_x_x____x_x_x_x_x_);
      // After removal, a new object built from this instance's fields and false is passed to a
      // static method, matching SetBackground.
      __xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(this.__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx._x__xxx__xx__x_x__xx__xx, this.__x_xxx__xxx_xx_x__x___, false));
    }

    public void SetBackground(string filePath)
    {
      this.AttachFile(filePath, ___x_xx__x_x__xxx_x__x_x._xx_x_x_x____x_x_x_x_x_);
      __xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(this.__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx._x__xxx__xx__x_x__xx__xx, this.__x_xxx__xxx_xx_x__x___, false));
    }

    protected ___x_xx__x_x__xxx_x__x_x FindAttachmentAt(
      string location)
    {
      // When the shared flag is set, no lookup happens and the method returns null.
      if (!this.__x__x_xxxxxx___xxx___x.____x__x__xx_x____x__x_x)
      {
        _x_xx_xxxxxxx__x__xx_xxx data = this.__xxxxxxx____x___xxx._x__x__xxx_xx_(this.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, this.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Brain);
        // Returns the first attachment whose Location equals the argument exactly, or null when
        // none matches.
        if (((_xxx___xxxx__xx_xx_x__x_<_x_xx_xxxxxxx__x__xx_xxx>) data)._xxx___x_x__x_x__x_x__x_())
          return data.Data.Attachments.FirstOrDefault<___x_xx__x_x__xxx_x__x_x>((Func<___x_xx__x_x__xxx_x__x_x, bool>) (attachment => attachment.Location == location));
      }
      // Also reached when the load fails.
      return (___x_xx__x_x__xxx_x__x_x) null;
    }

    public string GetBackgroundPath()
    {
      return this._____xx__x_xx__xxx_x_x_x(___x_xx__x_x__xxx_x__x_x._xx_x_x_x____x_x_x_x_x_);
    }

    private void AttachFile(
      string filePath,
      string location)
    {
      // The stored path for the location decides the branch: an empty or null path means the file
      // must be imported.
      string str = this._____xx__x_xx__xxx_x_x_x(location);
      if (string.IsNullOrEmpty(str))
      {
        // Builds an import of exactly one file, in Replace mode, with a destination factory that
        // creates the Brain-kind destination for this object.
        ____xxxxx_xx_xxxxxxx_x_ import = new ____xxxxx_xx_xxxxxxx_x_(new string[1]
        {
          filePath
        }, this.___xxxx_xxx__xx_x_xx_x__(_____xx___x_x__x_xxxxxx.File, new string[1]
        {
          filePath
        }), _xx___x_x__x_x__xx_x_x._xx_x__xx_xxxxxxx_xxxx, this.___xxx__xxxxxx_xx___x_, this.___x__x_x___x__xxx_x, (Func<IAttachmentDestination>) (() => (IAttachmentDestination) new _____x_x___xx__xx_xxxx_(this.__x_xxx__xxx_xx_x__x___, ___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Brain)), _x_x_xxx_xxx___xx__x_x.__xx_xxx_xxxxxxx_x_xxxxx.Replace, null, false);
        import._x_x_x_x__xxx_xx__xx__.Single<_x__xxxxxx______x__x____>().___xxxxx_xxxx__x__xxxx_ = location;
        import._x_x_x_x__xxx_xx__xx__.Single<_x__xxxxxx______x__x____>().__x_x_xx__x_x___x_xx_x_ = location;
        // Both location properties are set before the import runs. Single throws if the import
        // holds anything other than one item.
        this._x____x_____xxxxxx_x__x_(import);
      }
      else
      {
        // With an existing path, the new file's bytes overwrite the stored content through the
        // store.
        using (FileStream fileStream = File.OpenRead(filePath))
        {
          if (location == ___x_xx__x_x__xxx_x__x_x._xx___xxxx_____x_x_xxx_x)
          {
            this.__xxxxxxx____x___xxx._xxxx_xx_x_xxx_xxx__(this.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, fileStream);
            // For the icon, the previous file at the old path is deleted after the new content is
            // written.
            this.DeleteFile(str);
          }
          else
          {
            // Only the icon and background locations are accepted; any other location throws
            // before anything is written.
            if (location != ___x_xx__x_x__xxx_x__x_x._xx_x_x_x____x_x_x_x_x_)
              throw new Exception(___xx_x_xxx_xx__xx______("_SZ\núéÀn\u0003ÞP\u0090w³aÝZ\u0002Y\"P.qùqTÙ\u001EÂ40\u007F?r9\u0014V\u0001UE5Ù²£pv\u0001$\u0017MúÛ÷ßasÀÑÏãî©EÅx\u001DâZËâÞonå nxÎÈöâ°\u0095²§¾Ûcî¢\u009E\u0087óÊ\u0015Ñú±NÎ\u0012\u008A\u0099·£¯ß°g×ÈÉóöÏüùãÅo·â\u000FÑ\u0094µ¿Ð", "ä_SZ\núéÀn\u0003Þ¥"));
            this.__xxxxxxx____x___xxx.___x_x__x_xx_x_x_____x_(this.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, fileStream);
          }
        }
      }
    }

    protected void DeleteFile(string path)
    {
      // Only null is skipped; an empty string is still passed on.
      if (path == null)
        return;
      _xx_x_x___x_xxxx__xxx__._xx_x______x_xxx_x___x_x.____xx_x_x_x_xx_x___xx_(path);
      // The path is handed to a static call and then to a second call with a null second argument.
      __x___xx_xx_xxxx_xx_x__._xxxx_xx_xx_x___xx__x__.__x__xx___x__x_x____x___(path, (string) null);
    }

    protected ____x___x__x__xx_____xx_ GetAttachments()
    {
      ____x___x__x__xx_____xx_ attachments = this.__xxxxxxx____x___xxx._xx_x________x_x___x__x(this.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx);
      // A failed read is replaced by an empty collection, so callers always get a usable value.
      return ((_xxx___xxxx__xx_xx_x__x_<____x___x__x__xx_____xx_>) attachments)._xxx___x_x__x_x__x_x__x_() ? attachments : ____x___x__x__xx_____xx_.__xxx___x__xxxx_xx_____(new List<____xxxxx____x_x____xxx_>());
    }

    public _x_xx_xxxxxxx__x__xx_xxx LoadEntity(Guid entityId, bool loadRelated)
    {
      // The scope opened with null is disposed once the load returns.
      using (this._______x_x__x__xx_xxx_x_.___xx_x_x__x_xx_xx_xxxx_(null))
        return this.__xxxxxxx____x___xxx.____xxx_x____x_xxx___xx_(this.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, entityId, loadRelated);
    }

    public _x_xx_xxxxxxx__x__xx_xxx LoadEntities(
      List<Guid> entityIds,
      bool loadRelated,
      Action<int> progress)
    {
      // Same as LoadEntity but for many ids, reporting progress through the callback.
      using (this._______x_x__x__xx_xxx_x_.___xx_x_x__x_xx_xx_xxxx_(null))
        return this.__xxxxxxx____x___xxx.__xx__xxx_xx_x___xx__(this.__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, entityIds, loadRelated, progress);
    }
  }
}
