/*
 * Holds instance operations that mostly pass a list of ids to static calls, together with the same
 * static value as their first argument; single-id overloads wrap the id in a one-element list
 * first. Loading by ids checks a static lookup first and requests only the ids it did not return.
 * The fetched results are then handed back to that lookup before the combined list is put into
 * request order. One method writes an item to a JSON temp file and sends it as a new attachment,
 * raising a notification when this succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;

#nullable disable

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
  public partial class _x__xx_______xx____xx_x
  {
    /// <summary>
    /// Serializes the item to a temp file, describes that file as an attachment (the item's name,
    /// the file's byte length and its UTC write time), then streams the file to the call on the
    /// next lines. On success it returns a new object built from the first attachment in the
    /// response and a location derived from it; otherwise it returns null.
    /// </summary>
    public ___xx_x___x_x_xx_xx_x_x ____xxx__xx__x__x__x__x(
      _____x_x___xx_x__xxxx_x_ item)
    {
      string tempPath = __x__xxxxx_xxxxxx__x_x_._xx_xx___x__x_x__x__x();
      // Append is false, so an existing file at the path is overwritten. The writer is disposed
      // before FileInfo is read, so the length and timestamp describe the fully flushed JSON.
      using (StreamWriter writer = new StreamWriter(tempPath, false))
        writer.Write(JsonConvert.SerializeObject((object) item));
      FileInfo fileInfo = new FileInfo(tempPath);
      WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___ attachment = new WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, _x_xx______xx_x_x_xxxx_, __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.File, item.Name, "", fileInfo.Length, new DateTime?(fileInfo.LastWriteTimeUtc), _xxx__xx_x____x___xx_xxx.XFile, 0.0);
      // Location is set after construction because it is built from the attachment's own Id, which
      // only exists once the object does.
      attachment.Location = WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x_xx_x__xx__x___x_x___x + attachment.Id.ToString();
      using (FileStream stream = File.OpenRead(tempPath))
      {
        // The open stream and the temp path are both passed along, and the stream stays open until
        // this call returns.
        WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__ result = ___x_____xxx__x_x______.____x_x___xx__x___x_____(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, attachment, true, __x___x_x_xxxx___x_xx__.XFile, (Stream) stream, tempPath);
        if (result._x_x___xxxxx__xxxx___x__())
        {
          // The notification is raised only on success, before the returned object is built.
          __xx__x___xxx___xxxxx___.__xxxxxx____x__x____x_(___xxx______xx__xx__xx_x._xxx________x_x_xx_xxx(Translator.GetText(_xx__xxxx_x_xxx_x_x_("\u001E6*\u000E\u001A\u001BX.åý÷ÚÏÉÈÜÎ®«¥±°\u0088", "Bht-Ê¡\u000EKyüä"), 0, false), _x_xx______xx_x_x_xxxx_, _xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x, ___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.FileAdded, __xx____x_xxxx__x_xxx___.None));
          // Only the first attachment of the response is used, so the response must hold at least
          // one when it reports success.
          string location = _x_x_xx_x_xx____________.___x___x______xx_x_x.___x_x_x__xxxxxx__x__xxx(result.Data.Attachments[0]);
          return new ___xx_x___x_x_xx_xx_x_x(result.Data.Attachments[0], location);
        }
        return (___xx_x___x_x_xx_xx_x_x) null;
      }
    }

    /// <summary>
    /// Requests the attachments of the File kind with both flags off, then keeps only those whose
    /// kind property is XFile.
    /// </summary>
    public ___xx_x___x_x_xx_xx_x_x[] _x_x___xx_xxx_x_x__xx_x_() => ((IEnumerable<___xx_x___x_x_xx_xx_x_x>) __x_x_____xxxxx_x__xx_x(_x_xx______xx_x_x_xxxx_, __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.File, false, false).Item.ToArray()).Where<___xx_x___x_x_xx_xx_x_x>((Func<___xx_x___x_x_xx_xx_x_x, bool>) (attachment => attachment.___xxx___xx_xxxxxx__xx_ == _xxx__xx_x____x___xx_xxx.XFile)).ToArray<___xx_x___x_x_xx_xx_x_x>();

    public _xxx_xx_x_x_x____xx_x__ _xxxxxxxx_x__x__xxxxxxx(
      Guid thoughtId,
      bool deep)
    {
      // The call runs inside a disposable scope created with a null argument, and the scope is
      // disposed whether the call returns or throws.
      using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null))
        return ___x_____xxx__x_x______.__x__xxx__x_x______xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId, deep);
    }

    public _xxx_xx_x_x_x____xx_x__ _xxx_xxx_xxx__xxx_x__xx(
      List<Guid> thoughtIds,
      bool deep,
      Action<int> progress)
    {
      // Same scoping as the single-id version; the progress callback is passed through unchanged.
      using (_xx_x_xx__x_xxx__x__xxx_.__xxxx____xxx__xx_x__x_(null))
        return ___x_____xxx__x_x______.__x_x_xxxx___x__xxxx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds, deep, progress);
    }

    public _xxx_xx_x_x_x____xx_x__ __xx_x_x_xx_x____x_x_x__(
      Guid thoughtId,
      __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ kind,
      string name,
      string location)
    {
      // The request is always made in Full mode with both flags off and the None option.
      _xxx___xxxx___x_x_x_xxx mode = _xxx___xxxx___x_x_x_xxx.Full;
      ___xx__xx___x__x_x_x__xx response = ___x_____xxx__x_x______._xxx_____xxx_x_x___x_x_x(_x_xx______xx_x_x_xxxx_, kind, thoughtId, name, location, mode, false, false, ______x_xxx__xx_x_x___._xx_x_xxx___x_xxxx__x_x_.None);
      // A wrapped result comes back only when the call succeeded and produced a non-null value;
      // success without a value falls through to a failure.
      if (response._x_x___xxxxx__xxxx___x__() && response.Data.___x_xxxxx___xxx_xx_xx != null)
        return _xxx_xx_x_x_x____xx_x__._xx_x_x_____xxx__x____(response.Data.___x_xxxxx___xxx_xx_xx);
      // Data is checked for null before its flag is read, because a failed response may carry no
      // data. The flag picks between the "cache is empty" message and the other message.
      return response.Data != null && response.Data._xxxxxxxx____xx__x_x ? __x__x_x_x___x__xx_x_xx_<_xxx_xx_x_x_x____xx_x__>.__xx__x___x_xx_xxxx_x__(new string[] { "The cache is empty" }) : __x__x_x_x___x__xx_x_xx_<_xxx_xx_x_x_x____xx_x__>.__xx__x___x_xx_xxxx_x__(new string[] { _xx__xxxx_x_xxx_x_x_("ÙÇÄØÞ¦é¤¸þ\u0086\u009E\u0096\u009Bvl0v>KID\u001A <;7>\u000C\u0006\u0017\u0017ô", "ü\u00ADE¯¿ËXh\u0006\u0097") });
    }

    /// <summary>
    /// Loads the ids from the recent list, orders the results by each id's position in that list,
    /// passes them to the helper and returns them. An empty list comes back on failure.
    /// </summary>
    public List<__xx_____x_xx___x___xx_> ___xxx_xx_x_xx_x_x_xxx__()
    {
      _ = _____x_x_x_x_xx_xx__x__;
      List<Guid> recentIds = _xx_xxx_x___x_xxxx__xxxx.__xx_xx_x____xx_x_x__x();
      _xxx_x_xx__x_x_______x response = _xxxxxxxxxx_x__xxx_x_xx_(recentIds, __x___xx_x_xx_x_x_x___x_);
      if (response._x_x___xxxxx__xxxx___x__())
      {
        // The loader only returns requested ids, so IndexOf never yields -1 here. OrderBy is
        // stable, so equal positions keep their order.
        List<__xx_____x_xx___x___xx_> thoughts = ((IEnumerable<__xx_____x_xx___x___xx_>) response.Thoughts).OrderBy<__xx_____x_xx___x___xx_, int>((Func<__xx_____x_xx___x___xx_, int>) (thought => recentIds.IndexOf(thought.Id))).ToList<__xx_____x_xx___x___xx_>();
        _x____x_xx_x______xx___(thoughts);
        return thoughts;
      }
      return new List<__xx_____x_xx___x___xx_>();
    }

    /// <summary>
    /// Same flow as the recent list, but the ids and the sort order come from a static id list.
    /// </summary>
    public List<__xx_____x_xx___x___xx_> _xxx_x___x_x_x__xxx_()
    {
      _xxx_x_xx__x_x_______x response = _xxxxxxxxxx_x__xxx_x_xx_(_x_x_xx_x_xx____________._xxxxxxx_x_x___x_x_x__, __x___xx_x_xx_x_x_x___x_);
      if (response._x_x___xxxxx__xxxx___x__())
      {
        List<__xx_____x_xx___x___xx_> thoughts = ((IEnumerable<__xx_____x_xx___x___xx_>) response.Thoughts).OrderBy<__xx_____x_xx___x___xx_, int>((Func<__xx_____x_xx___x___xx_, int>) (thought => _x_x_xx_x_xx____________._xxxxxxx_x_x___x_x_x__.IndexOf(thought.Id))).ToList<__xx_____x_xx___x___xx_>();
        _x____x_xx_x______xx___(thoughts);
        return thoughts;
      }
      return new List<__xx_____x_xx___x___xx_>();
    }

    public _xxx_x_xx__x_x_______x _xxxxxxxxxx_x__xxx_x_xx_(
      IEnumerable<Guid> thoughtIds,
      bool includeAll)
    {
      // The HashSet removes duplicate ids, so each id is looked up or requested at most once, even
      // if thoughtIds repeats it.
      HashSet<Guid> missingIds = new HashSet<Guid>(thoughtIds);
      List<__xx_____x_xx___x___xx_> thoughts = new List<__xx_____x_xx___x___xx_>();
      thoughts.AddRange((IEnumerable<__xx_____x_xx___x___xx_>) _x_x_xx_x_xx____________._xx__x____x_x_xx_xx_xx_x(missingIds, includeAll));
      foreach (__xx_____x_xx___x___xx_ cached in thoughts)
        missingIds.Remove(cached.Id);
      // When every id was found locally, the list is returned in the order the lookup gave it, not
      // in the order of thoughtIds.
      if (missingIds.Count == 0)
        return _xxx_x_xx__x_x_______x._x__x___x_x_x_x_x__x______(thoughts);
      _xxx_x_xx__x_x_______x response = ___x_____xxx__x_x______._xxxxx__x__xxx__xxx_x___(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, missingIds, includeAll);
      // On a failed request the locally found items are dropped and the failed response is
      // returned as it is.
      if (!response._x_x___xxxxx__xxxx___x__())
        return response;
      _xxx_________x_xx__xx__();
      __xx_x_xx_xx___xxxxx_xxx();
      // The two calls before this run only after a successful request, and the fetched items are
      // then handed to the lookup.
      _x_x_xx_x_xx____________._x__x_x__x_xxx_____xxx_x(response.Thoughts);
      thoughts.AddRange((IEnumerable<__xx_____x_xx___x___xx_>) response.Thoughts);
      List<__xx_____x_xx___x___xx_> ordered = new List<__xx_____x_xx___x___xx_>();
      // Rebuilds the list in thoughtIds order. For example, with ids [A, B, A] and A held locally,
      // only B is requested and the result is [A, B, A]. Ids found nowhere are skipped.
      // SingleOrDefault throws if two collected items share an Id.
      foreach (Guid thtId in thoughtIds)
      {
        __xx_____x_xx___x___xx_ thought = thoughts.SingleOrDefault<__xx_____x_xx___x___xx_>((Func<__xx_____x_xx___x___xx_, bool>) (candidate => candidate.Id == thtId));
        if (thought != null)
          ordered.Add(thought);
      }
      return _xxx_x_xx__x_x_______x._x__x___x_x_x_x_x__x______(ordered);
    }

    public __x__x__xx__xxxxxx_x__ _x_xxx_x_x___xx_xxx____x(Guid thoughtId) => ___x_____xxx__x_x______.___xxxx_xx___x___xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId);

    public _xxxx_xxxx_x_x__x_xxx_x _xxxx_x_xxx_x_xx_xx__x() => ___x_____xxx__x_x______._x______x__x_xx______xx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_);

    public _xxxx_xxxx_x_x__x_xxx_x __x_xx_x_x____xx__xx_x_(Guid thoughtId) => ___x_____xxx__x_x______._xxxxxx_x__x___xxxx_xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtId);

    public __x__x__xx__xxxxxx_x__ ___x__xx__xxx___xxxxxxx_(
      Guid thoughtId,
      Guid targetId)
    {
      // Single-id overload: the id is wrapped in a one-element list for the same call the list
      // overload uses.
      return ___x_____xxx__x_x______._x_x__x_xxx_xxxxxx_x_x__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, new List<Guid>()
      {
        thoughtId
      }, targetId);
    }

    public __x__x__xx__xxxxxx_x__ ____x____x_x_x_x_x___xx(
      List<Guid> thoughtIds,
      Guid targetId)
    {
      return ___x_____xxx__x_x______._x_x__x_xxx_xxxxxx_x_x__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds, targetId);
    }

    public __x__x__xx__xxxxxx_x__ ___x__xx__xxx___xxxxxxx_(
      Guid thoughtId,
      string name,
      bool flag)
    {
      List<Guid> thoughtIds = new List<Guid>();
      // Guid.Empty produces an empty list rather than a list holding the empty id; the name and
      // flag still go through.
      if (thoughtId != Guid.Empty)
        thoughtIds.Add(thoughtId);
      return ___x_____xxx__x_x______._x_x__x_xxx_xxxxxx_x_x__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds, name, flag);
    }

    public __x__x__xx__xxxxxx_x__ ____x____x_x_x_x_x___xx(
      List<Guid> thoughtIds,
      string name,
      bool flag)
    {
      return ___x_____xxx__x_x______._x_x__x_xxx_xxxxxx_x_x__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds, name, flag);
    }

    public _xxxx_xxxx_x_x__x_xxx_x _xxx_x__x____xx_x_xxx(
      Guid thoughtId,
      Guid targetId)
    {
      // Single-id form of the list overload below.
      return ___x_____xxx__x_x______.__x___x_xx_xx_x_xxxx_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, new List<Guid>()
      {
        thoughtId
      }, targetId);
    }

    public _xxxx_xxxx_x_x__x_xxx_x __x_xx__xxx_x___xxx_xxx(
      List<Guid> thoughtIds,
      Guid targetId)
    {
      return ___x_____xxx__x_x______.__x___x_xx_xx_x_xxxx_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds, targetId);
    }

    public __x__x__xx__xxxxxx_x__ __xxxxx___x_xx_x__xxx(
      List<Guid> thoughtIds,
      Guid targetId)
    {
      return ___x_____xxx__x_x______._x____x___x_x___xx_xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds, targetId);
    }

    public __x__x__xx__xxxxxx_x__ ____xxx___xxx_x_x_x___x_(Guid thoughtId, Guid targetId)
    {
      // Single-id form; the id is wrapped in a one-element list.
      return ___x_____xxx__x_x______._x____x___x_x___xx_xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, new List<Guid>()
      {
        thoughtId
      }, targetId);
    }

    public __x__x__xx__xxxxxx_x__ ____xxx___xxx_x_x_x___x_(
      Guid thoughtId,
      string name,
      bool flag)
    {
      // Like the other name-based overload, Guid.Empty leads to an empty id list instead of being
      // forwarded.
      return thoughtId != Guid.Empty ? ___x_____xxx__x_x______._x____x___x_x___xx_xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, new List<Guid>()
      {
        thoughtId
      }, name, flag) : ___x_____xxx__x_x______._x____x___x_x___xx_xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, new List<Guid>(), name, flag);
    }

    public __x__x__xx__xxxxxx_x__ __xxxxx___x_xx_x__xxx(
      List<Guid> thoughtIds,
      string name,
      bool flag)
    {
      return ___x_____xxx__x_x______._x____x___x_x___xx_xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds, name, flag);
    }

    /// <summary>
    /// Wraps the id in a one-element list for the same call the list overload uses.
    /// </summary>
    public _xxxx_xxxx_x_x__x_xxx_x _xxxxx_xx_xx__x_x__x_xx_(Guid thoughtId) => ___x_____xxx__x_x______._x_____xx____x___xxx_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, new List<Guid>()
    {
      thoughtId
    });

    public _xxxx_xxxx_x_x__x_xxx_x _x__xxx__xxx__x__x__xx_(List<Guid> thoughtIds) => ___x_____xxx__x_x______._x_____xx____x___xxx_x_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, thoughtIds);

    public ______x_xxx__xx_x_x___._x__x__xxxxx__x____x__xx __xx__x__x_____xxx_xx_xx()
    {
      // The helper runs before the static value is read, so the returned value reflects whatever
      // that helper does first.
      _xxx_________x_xx__xx__();
      return _x_x_xx_x_xx____________.__xx__xx___x_xx_x_xx__x_;
    }
  }
}
