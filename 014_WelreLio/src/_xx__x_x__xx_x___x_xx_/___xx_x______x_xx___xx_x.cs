/*
 * Removes attachments from a brain's store and leaves a deleted-entry record in their place. The
 * public single-id method checks a permission flag, looks the attachment up and hands it to the
 * private worker with file moving on. For two attachment types it then runs the worker on other
 * attachments of the same source that pass a location filter. The batch method runs the single-id
 * path for each id and reports percentage progress. The worker also records paired change
 * operations when recordChange is true and turns any exception into a failure result. The last
 * method finds or creates a container entry derived from the brain and passes one looked-up item
 * to another method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio;
using WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

#nullable enable
namespace WelreLio._xx__x_x__xx_x___x_xx_
{
  public partial class ___xx_x______x_xx___xx_x
  {
    /// <summary>
    /// Deletes one attachment by id and, for two attachment types, its matching siblings; returns
    /// the first worker result whose check is true, otherwise a success result with an empty list.
    /// </summary>
    public ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x __x__x_____x_x_x_xxxx__(
      ___x_xx_x_xxx___xxxxx_x_ brain,
      Guid attachmentId,
      bool recordChange)
    {
      _x_x_x_____xxxxxxxxx__xx permissions = brain._xx_xxx_x____x_x_xx_x__x;
      // Without the flag on the brain's permissions nothing is looked up or changed.
      if (!permissions.____x_xx___xxx___x_x__xx)
        return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>._x_xxxxxx_x___xxx___x__();
      // An unknown id gives a failure result carrying one message rather than an exception.
      __xx___x_x_xx_xxx_______.__xx___x___x___xx_ attachment = brain.__xxxx__x_x_x_xxxxxx___x._xx___xx__xxxxxx____xx__<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>(attachmentId);
      if (attachment == null)
        return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>._xx__x__x_xx___x_x____xx(new string[1]
        {
          _x_xxx_xx_____x__x__xxxx("", "")
        });
      // The main attachment is handled with moveFile true, so its file can be moved or deleted if
      // its type qualifies.
      ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x result = this._xx_x_x_x__x____x_xx__(brain, attachment, recordChange, true);
      // When the check on the worker result is true, that result goes back at once and no siblings
      // are touched.
      if (result.____xxxx__xxxxxx_x_xxxx())
        return result;
      // Only these two types pull in related attachments; every other type stops after the main
      // one.
      if (attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._x_xx_x_xxxxxxxx__x____x || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.___x___xxxx_x____xxxxxx)
      {
        ___xx_x______x_xx___xx_x.ar locationFilter = new ___xx_x______x_xx___xx_x.ar();
        // Location is lowercased before the suffix is appended, and ar.tp decides matches using
        // this value.
        locationFilter.__x_xx___x_x_xx_xx__x_x_ = attachment.Location.ToLower() + _x_xxx_xx_____x__x__xxxx("\u001B", "hbÙ\u008F§VTê§¿H");
        // Candidates are all attachments sharing the SourceId; ToList takes a snapshot, so
        // removals made inside the loop do not change what is iterated.
        foreach (__xx___x_x_xx_xxx_______.__xx___x___x___xx_ related in ((IEnumerable<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>) brain.__xxxx__x_x_x_xxxxxx___x._xxxx_x_x_xxx__xxxxxxx_(attachment.SourceId)).Where<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>(new Func<__xx___x_x_xx_xxx_______.__xx___x___x___xx_, bool>(locationFilter.tp)).ToList<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>())
        {
          // Siblings pass moveFile false, so no file moving is done for them.
          result = this._xx_x_x_x__x____x_xx__(brain, related, recordChange, false);
          if (result.____xxxx__xxxxxx_x_xxxx())
            return result;
        }
      }
      return ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x._xxxxx_x___xxx__xxxx_x(new List<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>());
    }

    /// <summary>
    /// Runs the single-id delete for each id in order; the result of each call is not inspected,
    /// and the method returns success unless the permission check fails.
    /// </summary>
    public ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x _xxx_x____x_x_xxxx___xx_(
      ___x_xx_x_xxx___xxxxx_x_ brain,
      List<Guid> attachmentIds,
      bool recordChange,
      Action<int> progress)
    {
      if (!brain._xx_xxx_x____x_x_xx_x__x.____x_xx___xxx___x_x__xx)
        return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>._x_xxxxxx_x___xxx___x__();
      // Runs once before the loop, so it covers the whole batch rather than each id.
      brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("", "k1\u0002Ô\u008C\r"), Array.Empty<string>());
      brain._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x._x_xx_xxxxxxxx__xxxx_x();
      foreach (Guid attachmentId in attachmentIds)
      {
        this.__x__x_____x_x_x_xxxx__(brain, attachmentId, recordChange);
        // Progress is the id's index over the count, taken before that id is counted: with 4 ids
        // the values are 0, 25, 50, 75, so 100 is never reported. IndexOf finds the first match,
        // so a duplicate id repeats the earlier value. An empty list skips the loop, so there is
        // no division by zero.
        if (progress != null)
          progress((int) ((double) attachmentIds.IndexOf(attachmentId) * 100.0 / (double) attachmentIds.Count));
      }
      return ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x._xxxxx_x___xxx__xxxx_x(new List<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>());
    }

    /// <summary>
    /// Worker that swaps an attachment for a deleted entry in the store, optionally records change
    /// operations and moves the file, and reports any exception as a failure result carrying its
    /// message.
    /// </summary>
    private ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x _xx_x_x_x__x____x_xx__(
      ___x_xx_x_xxx___xxxxx_x_ brain,
      __xx___x_x_xx_xxx_______.__xx___x___x___xx_ attachment,
      bool recordChange,
      bool moveFile)
    {
      // Stays empty unless the source is of the first SourceType branch; a non-empty value
      // triggers the refresh call after the try.
      Guid parentId = Guid.Empty;
      // Runs outside the try, so an exception here leaves the method instead of becoming a failure
      // result.
      brain.__x__x_xxx_x__x__xx_x__x._x_x_xxxx_xx_xx__x_xxx__(new Guid[1]
      {
        attachment.Id
      }).______xx__xx___xxx__x__(new Guid?(attachment.SourceId), false);
      try
      {
        __xx___x_x_xx_xxx_______._____xx__x_x_x_x__x_xxx_ deletedEntry;
        // Checked only when recordChange is false; a true result logs a message naming Location
        // and SourceId and throws, and the outer catch turns it into a failure result.
        if (!recordChange && this.__xxx_xxx_x_x_x______xx._xxx__x_xx_x_x_x__x__xxx(brain._xx_xxx_x____x_x_xx_x__x, attachment))
        {
          string message = string.Format(_x_xxx_xx_____x__x__xxxx("IT{FY1\u000B2,6\t\u0003T\u0012ñ©ööòÖÉ\u0093Û¯¬ï·©\u0090\u008A\u0091\u0091lmab=AS[J44nx|\u0017\u0002\u0018\u000B_õåûîÎÍ\u0090ÙÛ³©¡ú\u0089\u0089\u009F\u0086\u0098k\"3[U\\NUU).<-ZG\u0015E\u0001£ÙþííÅÈ\u008E\u009B¹ø\u00AD", "A\u0015Öò"), (object) attachment.Location, (object) attachment.SourceId);
          __xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(message, Array.Empty<object>()), 1024);
          throw new Exception(message);
        }
        // Which call is made on the source depends on its SourceType; other source types get
        // neither call.
        if (attachment.SourceType == __xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.__xxx_x__xx_x__x____xxx)
        {
          brain.__x__x_xxx_x__x__xx_x__x._xxx_xx__xxx__xxxxxx_x_(new Guid[1]
          {
            attachment.SourceId
          });
          parentId = attachment.SourceId;
        }
        else if (attachment.SourceType == __xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__._xx__x______x_x_x_xxx__x)
          brain.__x__x_xxx_x__x__xx_x__x.__x_xxxxxx_xxx_xxx___xx(new Guid[1]
          {
            attachment.SourceId
          });
        // Built from the attachment before anything is removed, so it mirrors the attachment's
        // current data.
        deletedEntry = __xx___x_x_xx_xxx_______._____xx__x_x_x_x__x_xxx_._x___x_____x_xxxx__x____(attachment);
        try
        {
          brain.__xxxx__x_x_x_xxxxxx___x._xx___x___xxx__x______<__xx___x_x_xx_xxx_______._____xx__x_x_x_x__x_xxx_>(deletedEntry);
        }
        catch
        {
          // A failed store is tolerated only when an entry with the attachment's id already
          // exists; otherwise the exception is rethrown.
          if (brain.__xxxx__x_x_x_xxxxxx___x._xx___xx__xxxxxx____xx__<__xx___x_x_xx_xxx_______._____xx__x_x_x_x__x_xxx_>(attachment.Id) == null)
            throw;
        }
        // Everything in this block records change operations; with recordChange false only the
        // store removal and the call after it run.
        if (recordChange)
        {
          // The kind flags are tested in this order, so an attachment that is both wallpaper and
          // icon takes only the wallpaper branch.
          if (attachment.IsWallpaper)
          {
            brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("}ARRj\u001974\u000F\u0011\u000B\"\u001DïæáùïÃß", "7ä¹Rn\u0010G"), Array.Empty<string>());
            brain._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x.__x______x__x_xx___xx_x_();
          }
          else if (attachment.IsBrainIcon)
            brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("", "ÛÒ\u0013\u00A0ó\t^s"), Array.Empty<string>());
          else if (attachment.IsIcon)
          {
            brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("\n\u0008\t\u001BUÁåõöììÏÜÔ", ""), Array.Empty<string>());
            brain._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x._xxx_____x_xx_xxxxx_x__x(__x_x___x____x_x__xx_xx_._x_xx_xxx____x______xxx.__x_x___xx___x__xxx_xxx_(attachment.SourceId));
          }
          else if (attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._x_xx_____xx_xxxx__xx__)
          {
            brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("", "5\u0088yåi^0S&ð&ð¹Ç\u0087"), Array.Empty<string>());
          }
          else
          {
            brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("Öäõ÷±ôÈÙÔ´¬\u0091£ª\u0084\u008F\u009B\u0097ggd", "{#\u0099K\u001D#ä®"), Array.Empty<string>());
            brain._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x._xxx_____x_xx_xxxxx_x__x(__x_x___x____x_x__xx_xx_._x_xx_xxx____x______xxx.__x_x___xx___x__xxx_xxx_(attachment.SourceId));
            brain._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x._x_xx_xxxxxxxx__xxxx_x();
          }
          // These two registrations use the opposite operations to those registered after file
          // handling: here the deleted entry gets Delete and the attachment Insert; later the
          // entry gets Insert and the attachment Delete.
          brain._x_x_xx_x____xxx_x_xx___.__x___xx____x__xxx___x_<__xx___x_x_xx_xxx_______._____xx__x_x_x_x__x_xxx_>(deletedEntry, __xx___x_x_xx_xxx_______.__xxx__x_____x__xx___xxx.Delete);
          brain._x_x_xx_x____xxx_x_xx___.__x___xx____x__xxx___x_<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>(attachment, __xx___x_x_xx_xxx_______.__xxx__x_____x__xx___xxx.Insert);
          if (moveFile)
          {
            // File handling covers only these ten types; other types keep their file.
            if (attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.__xx___x___xx_x__xxx || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._xxx_x__x_xxx_xxx__xx__ || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.____xxx_xx_x__xx___xxxx_ || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.___xx_xx__xxxx__xxxxx_x_ || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.__x_____x_x_xxx_x___ || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._x__x_x__xx_xx____x__x_x || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.___x__x_x__x__x__x_xx_x || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._x_xx_x_xxxxxxxx__x____x || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.___x___xxxx_x____xxxxxx || attachment.Type == __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._x_xx_____xx_xxxx__xx__)
            {
              if (this.___xxx_x_____x_xxxx____.___x__xx_xxxx__xx____x_ == default(__xx___x_x_xx_xxx_______._xx_xxx__x_xx___xx_xx_))
              {
                // A fresh id links the file call to the restore and move registrations that
                // follow.
                Guid trashId = Guid.NewGuid();
                try
                {
                  this.__xxx_xxx_x_x_x______xx.__x_xxxx__x__xxxx______(brain._xx_xxx_x____x_x_xx_x__x, attachment, trashId);
                }
                catch
                {
                  // Removes the deleted entry added earlier before rethrowing, and the rethrow
                  // reaches the outer catch.
                  brain.__xxxx__x_x_x_xxxxxx___x._xxxx_x___x__xxxx_x_xx<__xx___x_x_xx_xxx_______._____xx__x_x_x_x__x_xxx_>(deletedEntry);
                  throw;
                }
                // Restore goes to the same registration method as the opposite pair above, and
                // move-to-trash to the one below, both with the same trashId.
                brain._x_x_xx_x____xxx_x_xx___.__x___xx____x__xxx___x_<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>(attachment, __xx___x_x_xx_xxx_______.__xxx__x_____x__xx___xxx.RestoreAttachmentFromTrash, (object) trashId);
                brain._x_x_xx_x____xxx_x_xx___.__x____xx_xxx__x_x__x_xx<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>(attachment, __xx___x_x_xx_xxx_______.__xxx__x_____x__xx___xxx.MoveAttachmentToTrash, (object) trashId);
              }
              else if (this.___xxx_x_____x_xxxx____.___x__xx_xxxx__xx____x_ == __xx___x_x_xx_xxx_______._xx_xxx__x_xx___xx_xx_.VulcanClient)
                this.__xxx_xxx_x_x_x______xx.___xxxx_xxxxx___xxxx_xxx(brain._xx_xxx_x____x_x_xx_x__x, new HashSet<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>()
                {
                  attachment
                });
              else
                this.__xxx_xxx_x_x_x______xx.___xxxx_xxxxx___xxxx_xxx(brain._xx_xxx_x____x_x_xx_x__x, new HashSet<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>()
                {
                  attachment
                });
            }
          }
          // Registered after any file handling, so a failed file move means these are never added.
          brain._x_x_xx_x____xxx_x_xx___.__x____xx_xxx__x_x__x_xx<__xx___x_x_xx_xxx_______._____xx__x_x_x_x__x_xxx_>(deletedEntry, __xx___x_x_xx_xxx_______.__xxx__x_____x__xx___xxx.Insert);
          brain._x_x_xx_x____xxx_x_xx___.__x____xx_xxx__x_x__x_xx<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>(attachment, __xx___x_x_xx_xxx_______.__xxx__x_____x__xx___xxx.Delete);
        }
        // The attachment leaves the store only after its deleted entry was stored.
        brain.__xxxx__x_x_x_xxxxxx___x._xxxx_x___x__xxxx_x_xx<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>(attachment);
        // Passes the attachment, a value derived with Deleted, its Name and null to a method of
        // this class.
        this._xx_x__x_xxxx_xx_x_x___x(brain, (__xx___x_x_xx_xxx_______._xxx___x____x_) attachment, this._x_x__x_x_x__x_x(attachment, __xx___x_x_xx_xxx_______.__xx_____x__xx_xxxx__x.__xx__x____xx_x_xxxxx___.Deleted), attachment.Name, (string) null);
      }
      catch (Exception ex)
      {
        // Any exception inside the try, including the one thrown on purpose above, is logged with
        // its text and becomes a failure result.
        __xxx_xx__xxx__x__x_____.___x_____xx_x__x____xx__(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("\u0096Ä\u0086", "ÎCÒ\t"), new object[] { ex }), 1108);
        return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>._xx__x__x_xx___x_x____xx(new List<string>()
        {
          ex.Message
        });
      }
      // Runs only after success and only for the first SourceType branch, with true as its last
      // argument.
      if (!parentId.Equals(Guid.Empty))
        this._x__x___xx___xxx______x_(brain, parentId, true);
      // Wallpaper and brain-icon removals also call this brain-level method.
      if (attachment.IsWallpaper || attachment.IsBrainIcon)
        this._x_xx___xx_x__xxx__x_xx(brain);
      return ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x._xxxxx_x___xxx__xxxx_x(new List<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>());
    }

    /// <summary>
    /// Checks permissions, makes sure the container entry derived from the brain exists, then hands
    /// the item found by itemId to another method and returns that method's result.
    /// </summary>
    public ___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x ___x__xxxx_x__x__x__xx_x(
      ___x_xx_x_xxx___xxxxx_x_ brain,
      Guid itemId)
    {
      if (!brain._xx_xxx_x____x_x_xx_x__x.____x_xx___xxx___x_x__xx)
        return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x>._x_xxxxxx_x___xxx___x__();
      // The container's id comes from a static method applied to a brain value, so the same brain
      // maps to the same entry.
      __xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ container = brain.__xxxx__x_x_x_xxxxxx___x._xx___xx__xxxxxx____xx__<__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>(__xx__xx____xxxx_xx__x_.__xxxx_x_x__x__xxx_x___x(brain._____xx_xx____x____xxxx));
      // Created and stored only when absent, so repeated calls reuse one entry.
      if (container == null)
      {
        container = __xx__xx____xxxx_xx__x_._xx__x__x____x____xx____(brain._____xx_xx____x____xxxx);
        brain.__xxxx__x_x_x_xxxxxx___x._xx___x___xxx__x______<__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>(container);
      }
      brain.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("", "\u0093¡Þ|\u0006"), Array.Empty<string>());
      brain._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x.___x__x_x___x__xxx_xxx();
      brain.__x__x_xxx_x__x__xx_x__x._xx__x____x___x_______x();
      // No null check: an unknown itemId puts null into the list passed on.
      __xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ item = brain.__xxxx__x_x_x_xxxxxx___x._xx___xx__xxxxxx____xx__<__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>(itemId);
      return this.__xxx__x__x_xx_x_xxx___x(brain, container, new List<__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>()
      {
        item
      }, __xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x._x____x__xxxx_______x___, false, null, null, null, null, null);
    }
  }
}
