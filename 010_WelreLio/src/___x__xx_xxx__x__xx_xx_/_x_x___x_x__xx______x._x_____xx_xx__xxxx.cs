/*
 * Implements two client operations over "brains" that are tracked in an in-memory collection, a
 * data context and per-brain folders on disk. The first method removes one brain. It marks the
 * brain as processing, clears its native resources and database records, deletes its folders and
 * drops its entry, and reports progress through one reusable notification object. Every exit
 * raises a status event, and only a full success raises it with true. The second method builds a
 * combined list of default, local and remote brains for a server, and on a successful remote fetch
 * updates each local brain's stored sync state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x;
using WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x;
using WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;

#nullable disable
namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
  public partial class __x_x___x_x_x__xx___x_xx : IClientLogic
  {
      /// <summary>
      /// Forwards an encoded text and its key to the shared string table and returns the decoded
      /// result, which the methods below pass to the localized-text lookup.
      /// </summary>
      private static string __x_xxx_x___xxxxx_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Progress runs from 1 through 5, 5–25, 25, 30, 30–85, 90 and 100; with notify false the same
    /// work runs but no progress or message is shown.
    /// </summary>
    public void _xx_____x__x_xxx_____xx(_xx_x__x_xxx______xxx__x brain, string brainName, __xxxxxxx__xxx_x_x__x__x tracer, bool notify = true)
    {
      this._xxx__x____x__x____xxx__.__x_xxxxxxx__x__xxxxx_xx(brain);
      // One notification object is created here and mutated for every later progress update, so
      // each notify sends the same instance with its updated percentage and state.
      _xx_xx_x_x_x__x_x_xxxxx_ byText = _xx_xx_x_x_x__x_x_xxxxx_._x_x____x_xx___x___x___x(__xx_xx_x_x_xx__x___xx__.GetText(__x_xxx_x___xxxxx_("", "weð\u0010ó1Ñ½N¯0I"), 0, false), _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Normal, _xxxx_xx__xx_xx__xx__xx_.Progress);
      byText.__x____xx_xx_xx_____x_xx = 1;
      if (notify)
        this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(byText);
      // The brain is put into the processing state before any work starts. The early-return branch
      // and the success paths that share the brain's entry set it back to Normal.
      this.____x__xxx_x__xxx___xx(brain, ___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____.Processing);
      _xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new __x_x___x_xx____x_xxx_x(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, false));
      using (tracer.__x_xx_x___x_x_x_xxxx_xx(null))
      {
        try
        {
          // When this check passes, nothing is deleted. The state is restored, the processing
          // event is repeated with false, and the notification is turned into a warning with a
          // message box before returning.
          if (this.__xx__xx_xxxxx_xx____x_x(brain))
          {
            this.____x__xxx_x__xxx___xx(brain, ___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____.Normal);
            _xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new __x_x___x_xx____x_xxx_x(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, false));
            if (notify)
            {
              byText.____xxxxxxx_xxx__x__x___ = _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Warning;
              this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(byText);
              this._x__x___x__x_xx_x_x____._x______xx_xxx_x__x(__xx_xx_x_x_xx__x___xx__.GetText(__x_xxx_x___xxxxx_("O{xLHI\u001Bx&&4,:$\u001F\u0015\u0012ì§ÄþêÉÉ", "`Ò`wÃ9"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(__x_xxx_x___xxxxx_("", "½\u0008jù\u009B"), 0, false));
            }
            return;
          }
          else
          {
            // Single throws if no entry or more than one entry matches both keys. The throw is
            // handled by the catch below, which reports a failure.
            ___x_xxx_xx_x_xxxxx_xx_ brainEntry = this._xx__x_xx__xxxx_xx_x__x_.Single<___x_xxx_xx_x_xxxxx_xx_>(b => b._x_________xx_____xxx___ == brain.__x_xxx__x_x_x_____x___ && b.___x__x___xxx_xx_x_xx__ == brain.___xx_xxxxx__x_x__xxxx_);
            byText.__x____xx_xx_xx_____x_xx = 5;
            if (notify)
              this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(byText);
            string brainPath = this._xxx__x____x__x____xxx__._x______xx__x_xxxx__xxx_(brain);
            DirectoryInfo directoryInfo = new DirectoryInfo(brainPath);
            // The subdirectory count is taken once and used as the divisor for both progress
            // ranges. If there are no subdirectories, neither loop runs, so the division never
            // happens.
            int count = directoryInfo.GetDirectories().Count<DirectoryInfo>();
            INativeCoreUtilities nativeUtilities = this._xxx_x____x__xxxx_xxxxx.__x_xx_x___xxxxxx_x<INativeCoreUtilities>();
            int index = 0;
            foreach (DirectoryInfo directory in directoryInfo.GetDirectories())
            {
              nativeUtilities.___x_______xx_____xxx__(directory.FullName, false);
              // Scales the loop position into the 5–25 band. For example, with count 4 and index
              // 2, the value is 5 + (int)(0.5 × 20) = 15, and the last folder reports 20.
              byText.__x____xx_xx_xx_____x_xx = 5 + (int) ((float) index / (float) count * 20f);
              if (notify)
                this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(byText);
              ++index;
            }
            byText.__x____xx_xx_xx_____x_xx = 25;
            if (notify)
              this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(byText);
            // Settings and state records are removed in their own context and saved before the
            // brain-level call on the next step runs. Either record may be absent, which is
            // skipped.
            using (_x_x__x_x_x_xx___x_xx dataContext = this.__x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
            {
              __x_____x___xxxx___x__xx settings = dataContext._xx_x__xx____x______xx_(brain.___xx_xxxxx__x_x__xxxx_).SingleOrDefault<__x_____x___xxxx___x__xx>(s => s._xx_x_x__x__x_x_xx_x___x == brain.__x_xxx__x_x_x_____x___);
              if (settings != null)
                dataContext.__x_xxxxx_xx__xxx_xx<__x_____x___xxxx___x__xx>(settings);
              _x_xx__x_xxx_x_xx__xx__ state = dataContext._xxxxx_xx______xxx__xxx(brain.__x_xxx__x_x_x_____x___, brain.___xx_xxxxx__x_x__xxxx_);
              if (state != null)
                dataContext.__x_xxxxx_xx__xxx_xx<_x_xx__x_xxx_x_xx__xx__>(state);
              dataContext.__x_x_x_x_xx_xx___xx_xx();
            }
            this._xxxxxx_x____x___xx___x_(brain);
            using (_x_x__x_x_x_xx___x_xx dataContext = this.__x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
            {
              dataContext.__x_xxxxx_xx__xxx_xx<___x_xxx_xx_x_xxxxx_xx_>(brainEntry);
              // Counts other entries that have a different own identifier but the same shared
              // value. When none remain, the related items and the shared object itself are
              // deleted too. Otherwise they are kept and the brain is set back to Normal.
              if (this._xx__x_xx__xxxx_xx_x__x_.Count<___x_xxx_xx_x_xxxxx_xx_>(b => b._x_xxxx_xxx___x_x____x_x != brainEntry._x_xxxx_xxx___x_x____x_x && b._x_________xx_____xxx___ == brainEntry._x_________xx_____xxx___) == 0)
              {
                foreach (___x__xx__xx______xx__x_ item in this.____x___x_xxxx____xx__x_.__x___xxx_x_x___xxx___x(brainEntry._x_________xx_____xxx___))
                  dataContext.__x_xxxxx_xx__xxx_xx<___x__xx__xx______xx__x_>(item);
                dataContext.__x_xxxxx_xx__xxx_xx<_x__x____xxxx__x_xx_x_xx>(brainEntry._x_________xx_____xxx___);
              }
              else
                this.____x__xxx_x__xxx___xx(brain, ___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____.Normal);
              dataContext.__x_x_x_x_xx_xx___xx_xx();
            }
            byText.__x____xx_xx_xx_____x_xx = 30;
            if (notify)
              this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(byText);
            if (Directory.Exists(brainPath))
            {
              int deleted = 0;
              // Calls GetDirectories again, so it enumerates the folders present now, while the
              // earlier count still sets the scale.
              foreach (DirectoryInfo directory in directoryInfo.GetDirectories())
              {
                Directory.Delete(directory.FullName, true);
                // Maps the deletion loop into the 30–85 band. For example, with count 4 and
                // deleted 3, the value is 30 + (int)(0.75 × 55) = 71.
                byText.__x____xx_xx_xx_____x_xx = 30 + (int) ((float) deleted / (float) count * 55f);
                if (notify)
                  this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(byText);
                ++deleted;
              }
              // Removes the brain's root folder recursively once its subfolders have been deleted
              // one by one for progress.
              Directory.Delete(brainPath, true);
            }
            byText.__x____xx_xx_xx_____x_xx = 90;
            if (notify)
              this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(byText);
            // The in-memory entry is removed only after the database and disk steps have
            // succeeded, so a failure earlier leaves it in the collection.
            this._xx__x_xx__xxxx_xx_x__x_.Remove(brainEntry);
          }
        }
        catch (Exception ex)
        {
          _xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new __x_x___x_xx____x_xxx_x(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, false));
          ___xxx_x___xxx___xxx_xx_.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__x_xxx_x___xxxxx_(" R\u0014", "5*@»k¤\u009F¿ì"), new object[1]
          {
            (object) ex
          }), 1579);
          // With a debugger attached, the exception is rethrown after logging. Otherwise the user
          // sees an error message only when notify is true.
          if (Debugger.IsAttached)
            throw;
          else if (notify)
          {
            this._x__x___x__x_xx_x_x____._x______xx_xxx_x__x(__xx_xx_x_x_xx__x___xx__.GetText(__x_xxx_x___xxxxx_("", "~\u008EàwðEÍÞÓ¦"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(__x_xxx_x___xxxxx_("þ¨©£¹ºÊ¯\u0097\u0095d|jToEB\\\u0017\u00055<:.", ""), 0, false));
          }
          return;
        }
      }
      // Reached only when the try block finishes without taking the early return or the catch, so
      // this is the only event raised with true.
      _xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new __x_x___x_xx____x_xxx_x(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, true));
      if (notify)
      {
        byText.__x____xx_xx_xx_____x_xx = 100;
        byText._xxxxxxxx_xxx_x_xx_xx_x = __xx_xx_x_x_xx__x___xx__.GetText(__x_xxx_x___xxxxx_("", "Ñ§ÜäØ!|iV"), new string[1]
        {
          brainName
        });
        byText.____xxxxxxx_xxx__x__x___ = _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Complete;
        this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(byText);
      }
    }

    /// <summary>
    /// Default brains are added first, then local ones, then remote ones that are not already
    /// listed. Local and remote lookups happen only for a server that is neither the default
    /// identifier nor Guid.Empty.
    /// </summary>
    public List<__xxx___x_xxxx____xxx___> ___x_____x_x_xx__x_xxx(
      Guid serverId,
      bool includeDefault,
      bool includeLocal,
      bool includeRemote)
    {
      List<__xxx___x_xxxx____xxx___> all = new List<__xxx___x_xxxx____xxx___>();
      if (includeDefault)
        all.AddRange((IEnumerable<__xxx___x_xxxx____xxx___>) this.__xxx__xx_x_x_xxxx(WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______, null));
      if (serverId != WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______ && serverId != Guid.Empty)
      {
        List<__xxx___x_xxxx____xxx___> byLocal = (List<__xxx___x_xxxx____xxx___>) null;
        _x___xx_x___xx_xx_xx_xx brainClient = this.__x_____xxx___xx__xx_x(serverId);
        if (includeLocal)
        {
          // The local list is kept in byLocal so its sync states can be compared with the remote
          // data later. If includeLocal is false, that comparison is skipped.
          byLocal = this.__xxx__xx_x_x_xxxx(serverId, brainClient);
          all.AddRange((IEnumerable<__xxx___x_xxxx____xxx___>) byLocal);
        }
        if (includeRemote)
        {
          ____xx___x_xx___xxxxx__x serverInfo = this.__x_x_xxx_xxx___xxx_xxx_(serverId);
          ___x__x_xxxxxx_x____x__ result = brainClient.__x_xxx_x___xx_xxx_xx();
          // When the remote call fails, the first error, or an empty string if there are no
          // errors, is sent as an error notification for that server, and local sync states are
          // left unchanged.
          if (result._xxx__x_xxxx__xxxxxx_xx())
          {
            List<___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.______xx_x_x__xxx_xxxxx> data = result.Data;
            foreach (___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.______xx_x_x__xxx_xxxxx brainInfo in data)
            {
              // The duplicate check runs against the whole list built so far, so a remote brain
              // whose identifier matches a default or local entry is not added a second time.
              if (all.Count<__xxx___x_xxxx____xxx___>(b => b._xx_x____x_xx_xx_x_x____ == brainInfo._xxx_xx___xx_xx__x_xx__x) <= 0)
              {
                string text = this.___x___x_xx__xxxxxxxxx_._x____xxxx_xx___x___xx(brainInfo._xxx_xx___xx_xx__x_xx__x, false);
                ___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_ permissions = this.____x_________xx_xxx_xx_(serverId, brainInfo._xxx_xx___xx_xx__x_xx__x);
                all.Add(new __xxx___x_xxxx____xxx___(brainInfo, serverId, serverInfo, brainClient, this.___x_x_x______xxxxxxx___(serverId, brainInfo._xxx_xx___xx_xx__x_xx__x, true), null, __xx_xxx_x_xxxxxx____x.___xxx__xxxx___xx_x_x_x_, true, text, permissions, true));
              }
            }
            if (byLocal != null)
            {
              foreach (__xxx___x_xxxx____xxx___ localBrainInfo in byLocal)
              {
                __xx_xxx_x_xxxxxx____x syncState = __xx_xxx_x_xxxxxx____x._x_xx_x____x_xx__xx_x___;
                // A local brain that is missing from the remote data gets one sync state, and one
                // that is present gets the other.
                if (data.Count<___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.______xx_x_x__xxx_xxxxx>(b => b._xxx_xx___xx_xx__x_xx__x == localBrainInfo._xx_x____x_xx_xx_x_x____) == 0)
                  syncState = __xx_xxx_x_xxxxxx____x._x______xx_x_____xxx_x__;
                else
                  syncState = __xx_xxx_x_xxxxxx____x.__xxxx___xx_x_x_xx__xx_x;
                // Only a changed state is written. The local object is updated and the same value
                // is persisted through the stored record for that brain.
                if (syncState != localBrainInfo._xx___x__x____xx_x__x_)
                {
                  localBrainInfo._xx___x__x____xx_x__x_ = syncState;
                  this._x_x___x_x__xx______x(this.___x_x_x______xxxxxxx___(serverId, localBrainInfo._xx_x____x_xx_xx_x_x____, false), b => b._______x_____xx__x_x_ = localBrainInfo._xx___x__x____xx_x__x_);
                }
              }
            }
          }
          else
            this._x__x___x__x_xx_x_x____._xx_____xx__xx_xx__xxxxx(_xx_xx_x_x_x__x_x_xxxxx_.___xx_xxx_xxx___x______(result.Errors.FirstOrDefault<string>() ?? "", serverId, _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Error, _xxxx_xx__xx_xx__xx__xx_.Default));
        }
      }
      // The list holds entries only from the requested sources. If every flag is false, or the
      // server identifier is the default or empty and includeDefault is false, the list is empty.
      return all;
    }
  }
}
