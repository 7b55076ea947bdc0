/*
 * Reads user and brain metadata from per-user folders on disk and copies it into the database.
 * GetUserData walks the folder tree, matching folder names against two regular expressions,
 * parsing each metadata file and collecting users and brains. A repeated local brain number makes
 * it throw an exception that carries the clashing pairs and proposed replacement numbers.
 * LoadLocalDataIntoDatabase calls GetUserData before touching the database, then adds missing
 * users, one new row per brain, missing brain records and access entries, and ends with a single
 * closing database call. RemoveDuplicateBrains prunes brain rows that share the pair of properties
 * those added brain rows receive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio._x______xxxx_x_x__x_xx_
{
  public partial class LocalDataInstance
  {
    /// <summary>
    /// Removes duplicated brain rows from the database, keeping one of each group.
    /// </summary>
    /// <returns>The list of remaining brains.</returns>
    private List<_xx__x_____x___xx_x__x_x> RemoveDuplicateBrains(__xx_x_x____x__xxx_x___x database)
    {
      // brains receives exactly one row per key group; duplicates is a set, so a row can be queued
      // for removal only once.
      List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
      HashSet<_xx__x_____x___xx_x__x_x> duplicates = new HashSet<_xx__x_____x___xx_x__x_x>();
      // Anonymous types compare by the value of every property, so two rows land in one group only
      // when both key values match.
      foreach (var group in database.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>().GroupBy((_xx__x_____x___xx_x__x_x p) =>
        {
          return new { p.__xxxxxxxxx_xxxxx___, p.__xxx_x__x_x_xxxx_____x_ };
        }))
      {
        // A one-row group needs no choice, and Single confirms the group holds exactly one
        // element.
        if (group.Count() == 1)
          brains.Add(group.Single());
        else
        {
          // keep the first one by order, then add the others to the remove list
          _xx__x_____x___xx_x__x_x kept = group.OrderBy(p => p._xx__xx_xx__x_____x__xx).First();
          brains.Add(kept);
          // Filtering on the identifier rather than on the reference skips the kept row itself,
          // and it also keeps out any other row that shares its identifier.
          foreach (_xx__x_____x___xx_x__x_x duplicate in group.Where(p => p.____xx_xx__xxx__xxx___x_ != kept.____xx_xx__xxx__xxx___x_))
          {
            duplicates.Add(duplicate);
          }
        }
      }
      // The database is only called when something was queued, so a table without duplicates gets
      // no removal calls and no closing call.
      if (duplicates.Count > 0)
      {
        foreach (_xx__x_____x___xx_x__x_x duplicate in duplicates)
        {
          database._xxxx_x__x_x__xxxx__xx_<_xx__x_____x___xx_x__x_x>(duplicate);
        }
        // One closing call after all removals, rather than one per row.
        database.___x_xx_x_x__x_xx_x_x__();
      }
      return brains;
    }

    /// <summary>
    /// Load users and their brains (meta data files) from disk.
    /// </summary>
    /// <returns>False if the directory doesn't exist.</returns>
    public bool GetUserData(string path, out List<_xxx__x_x_xx__x_xx_____x> users, out List<__x__xxx_x_____x____xxx_> brains)
    {
      // Both out lists are assigned before the early return, so callers always get non-null,
      // possibly empty, lists even when false is returned.
      users = new List<_xxx__x_x_xx__x_xx_____x>();
      brains = new List<__x__xxx_x_____x____xxx_>();
      if (!Directory.Exists(path))
        return false;

      // brainIds spans every user, so the same local brain number under two different users counts
      // as a clash. duplicates records each clash as a pair of local user number and local brain
      // number.
      HashSet<int> brainIds = new HashSet<int>();
      List<Tuple<int, int>> duplicates = new List<Tuple<int, int>>();
      foreach (DirectoryInfo userDirectory
        in new DirectoryInfo(path).GetDirectories())
      {
        string userFile = Path.Combine(userDirectory.FullName, _xxx__x_x_xx__x_xx_____x.___xx______xx_x__x____x_);
        // A folder whose name doesn't match is ignored together with everything below it.
        Match userMatch = _x_x_xx_x_x_xx_xxx_x_x.Match(userDirectory.Name);
        if (!userMatch.Success)
          continue;

        // A local number of 0 marks the anonymous user, who is never required to have a metadata
        // file.
        int localUserId = int.Parse(userMatch.Groups[__x_x_x____x___xx__x____("{Oid%@", "\u009BÇ:>\u0085+M")].Value);
        // If meta file not found for a registered user...
        if (!File.Exists(userFile) && localUserId != 0)
        {
          // ...it is an error, use empty user data.
          ____xx_x___xxxxxx_x__._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("]҉۳Ŵ\u009FƃƉƂÑ\u0086\u0086ɏñœäè×\u00AD\u0097\u008AÀÚõÕ²ɸææã±Ì\0\0\u001Fî", "\u0011k#Ì") + userFile, Array.Empty<object>()), 352);
          // A placeholder user carrying only the local number is added. Because the brain scan
          // sits in the else branch, none of this user's brains are read.
          _xxx__x_x_xx__x_xx_____x newUser = new _xxx__x_x_xx__x_xx_____x();
          newUser.__x_x___xxx_xxx_xx_____x(localUserId);
          users.Add(newUser);
        }
        else
        {
          // The anonymous user always reaches this branch, whether or not a file exists. It gets a
          // fixed user id and its brains are scanned, but no user object is added to the list.
          Guid userId;
          // user is anonymous (0) - there's no file to load
          if (localUserId == 0)
            userId = _xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_;
          else
          {
            _xxx__x_x_xx__x_xx_____x user = null;
            bool failed = false;
            // The parse call fills user through ref and reports success as a bool. On failure a
            // blank user replaces whatever it left.
            if (!__xx_______x__xx_x____.__xx_xx__x_x_____xx__xx_(File.ReadAllText(userFile), ref user))
            {
              // cannot parse the file
              ____xx_x___xxxxxx_x__._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("ÂêûõÅÃ\u008EÁÓã¿¿¨¾\u0085\u0086Ô", "\u001A'ÕmjL\u000CöÂ)") + userFile, Array.Empty<object>()), 369);
              user = new _xxx__x_x_xx__x_xx_____x();
              failed = true;
            }
            // This id comes from the parsed file, and every brain of this user is stamped with it
            // below.
            userId = user.UserId;
            user.__x_x___xxx_xxx_xx_____x(localUserId);
            users.Add(user);
            // the brains of an unreadable user are skipped
            if (failed)
              continue;
          }
          // Brain folders are only looked for one level below the user folder.
          foreach (DirectoryInfo brainDirectory in userDirectory.GetDirectories())
          {
            Match brainMatch = __xx__xx_xxxxxxxx____x_.Match(brainDirectory.Name);
            if (!brainMatch.Success)
              continue;

            string brainFile = Path.Combine(brainDirectory.FullName, __x__xxx_x_____x____xxx_.___xxxxx__x__x_xx__xxx_);
            // A missing or unreadable brain file is logged and replaced by a blank brain, so the
            // folder still takes part in the numbering and clash checks below.
            __x__xxx_x_____x____xxx_ brain = null;
            // if the basic data doesn't exist, create it
            if (!File.Exists(brainFile))
            {
              ____xx_x___xxxxxx_x__._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("gACS\u001D $7*@\t\u0001\u0001\\æòøëë\u0086ÌÀ\u009B", "") + brainFile, Array.Empty<object>()), 395);
              brain = new __x__xxx_x_____x____xxx_();
            }
            else if (!__xx_______x__xx_x____.__xx_xx__x_x_____xx__xx_(File.ReadAllText(brainFile), ref brain))
            {
              ____xx_x___xxxxxx_x__._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("Bj{uEC\u000EASc??(>\u0005\u0006T", "¿ý°µÿ®ß\u008D\u001E") + brainFile, Array.Empty<object>()), 398);
              brain = new __x__xxx_x_____x____xxx_();
            }
            // The local number comes from the folder name, not from the file, and overwrites
            // whatever the file held.
            int localBrainId = int.Parse(brainMatch.Groups[__x_x_x____x___xx__x____("`BUP44", "È>}\u009Fè")].Value);
            brain._x___x____xx_x_x__xxx__(localBrainId);
            // The number is recorded before the Guid.Empty check, so a brain that is later skipped
            // still reserves its number. A brain whose number clashes is still loaded.
            if (brainIds.Contains(localBrainId))
            {
              // duplicate brain id - add it to a list to renumber
              duplicates.Add(new Tuple<int, int>(localUserId, localBrainId));
            }
            else
              brainIds.Add(localBrainId);
            // The owner is either the parsed user id or the fixed anonymous id.
            brain._x_xxx___xxxxx_x_xx_x__(userId);

            // if no brain id set, skip it as it won't be loadable anyway
            if (brain.BrainId == Guid.Empty)
              ____xx_x___xxxxxx_x__._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("\u001BÀǹª@y×\u00102¼k+", "õ\\H½oIãÞ¶3") + brainFile, Array.Empty<object>()), 415);
            else
              brains.Add(brain);
          }
        }
      }
      // Any clash ends the method in an exception, so true is returned only when every local brain
      // number was unique.
      if (duplicates.Count != 0)
      {
        // Sort out any non-unique brain ids - find the next free ids, beginning at 1 to avoid 0
        var newIds = new List<int>();
        // newIds lines up with duplicates by index: newIds[i] is the number proposed for
        // duplicates[i].
        for (int i = 0; i < duplicates.Count; i++)
        {
          // The search restarts at 1 for every clash, but each number found is added to brainIds,
          // so no number is proposed twice. Example: with brainIds {1, 2, 4} and two clashes, the
          // proposals are 3 and then 5.
          int candidate = 1; // to avoid 0
          while (true)
          {
            if (!brainIds.Contains(candidate))
            {
              newIds.Add(candidate);
              brainIds.Add(candidate);
              break;
            }

            candidate++;
          }
        }

        // report the duplicates together with the free ids found for them
        throw new __x___xxx_______x____(duplicates, newIds);
      }
      return true;
    }

    /// <summary>
    /// Adds the user, brain and access data stored on disk to the database where it is missing.
    /// </summary>
    private void LoadLocalDataIntoDatabase(__xx_x_x____x__xxx_x___x database)
    {
      List<_xxx__x_x_xx__x_xx_____x> users;
      List<__x__xxx_x_____x____xxx_> brains;
      // GetUserData runs before any database work, so a missing folder, or a clash exception
      // passing through, leaves the database unchanged.
      if (!GetUserData(_x_x__xx__x_x__x_x____x_.____xx___xx__x__x__x__x(), out users, out brains))
      {
        ____xx_x___xxxxxx_x__.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("©\u0081Õ\u0091a\u007Fs9DFZT\u001C%%$6;F\u000C\0[", "{·ZZÇ#\u0086!\u0005\u000Bâ") + _x_x__xx__x_x__x_x____x_.____xx___xx__x__x__x__x() + __x_x_x____x___xx__x____("Y", "û*©§7\u0090a0\u0012"), Array.Empty<object>()), 446);
        return;
      }
      ____xx_x___xxxxxx_x__.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("\u0082Õåít\u0018\u0007\u0079uv¿³½¾³\u00A6½\u009D¨Å¸\u008D¸¿º¬¶»º", "\u0095H¯L\u0003ä`êr³}") + _x_x__xx__x_x__x_x____x_.____xx___xx__x__x__x__x() + __x_x_x____x___xx__x____(").`oFXuYK'wt", "»Ë<C\u0019") + string.Format("{0}", users.Count) + __x_x_x____x___xx__x____("\tRE_,\"\u0017;\u0015\tUV", "\u000BCÜý") + string.Format("{0}", brains.Count), Array.Empty<object>()), 450);
      // Users added
      int addedUsers = 0;
      // Brains added
      int addedBrains = 0;
      // Brain records added
      int addedBrainRecords = 0;
      // Access entries added
      int addedAccess = 0;
      // Only users missing from the database are added; existing rows are not updated from the
      // file. SingleOrDefault throws if more than one row matches.
      foreach (_xxx__x_x_xx__x_xx_____x userMetaData in users)
      {
        // See if it's already in the db
        _xxxx_xx_x_xx_x__xxx_xxx user = database.___x__xx__x__xx__x__x_x<_xxxx_xx_x_xx_x__xxx_xxx>().SingleOrDefault(u => u._x_x__xxxxx_x__x__x___xx == userMetaData.UserId);
        if (user == null)
        {
          user = new _xxxx_xx_x_xx_x__xxx_xxx();
          // The new row gets a fresh Guid as its own identifier. The disk UserId goes into the
          // separate property that the lookup above compares against.
          user.____xx_xx__xxx__xxx___x_ = Guid.NewGuid();
          user._xx_xxx___xx_x__xxxx___x = ___xx__xxx____xxx__xx__._x__x__xx_x_xxxx___x_xx_;
          user._x_x__xxxxx_x__x__x___xx = userMetaData.UserId;
          user._xxxxx_xx__xx___x_xx_ = userMetaData.Username;
          user.__x__xx__xx_x_xxx__xxxx_ = userMetaData.EmailAddress;
          user.____xxxx____xx_xx__x_x = userMetaData.FirstName;
          user.______x________xxxxx__x = userMetaData.LastName;
          user._x__xxxxx_x_xxxxxx__xxx = userMetaData._x__xxx__x___xxxx_xx_x__;
          database._____xxx_______x_xx___x_<_xxxx_xx_x_xx_x__xxx_xxx>(user);
          addedUsers++;
          ____xx_x___xxxxxx_x__.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("¼\u0092wn`mEC\u000Et_ %$6+F", "{x.Ó)9\u0011[ch") + string.Format("{0}", user._x_x__xxxxx_x__x__x___xx) + __x_x_x____x___xx__x____("\u00A0¯", "CAH+/") + string.Format("{0}", user._x__xxxxx_x_xxxxxx__xxx) + __x_x_x____x___xx__x____("~ÎîÙ", "\u009BìdÍ8ázªg\u000C¿,{M") + user.__x__xx__xx_x_xxx__xxxx_, Array.Empty<object>()), 477);
        }
      }
      // Brains & access
      List<_x_x____x_xxxx__xxxx_x__> accessEntries = new List<_x_x____x_xxxx__xxxx_x__>();
      // Every brain from disk gets a new row with a fresh Guid on every run, with no existence
      // check. These rows carry the same two properties that RemoveDuplicateBrains groups on.
      foreach (__x__xxx_x_____x____xxx_ brainMetaData in brains)
      {
        // Insert welrelio metadata
        _xx__x_____x___xx_x__x_x brain = new _xx__x_____x___xx_x__x_x();
        brain.____xx_xx__xxx__xxx___x_ = Guid.NewGuid();
        brain.__xxxxxxxxx_xxxxx___ = brainMetaData.BrainId;
        brain.__xxx_x__x_x_xxxx_____x_ = brainMetaData.__x_xxx_xx______x_______;
        brain._xx__xx_xx__x_____x__xx = brainMetaData._xxxxx_x_________xx_x;
        brain._x__xx_xx__x___________ = __xxxx___x_x_x__xx____x._x_xx__x_xx__xx_xxx_____;
        database._____xxx_______x_xx___x_<_xx__x_____x___xx_x__x_x>(brain);
        addedBrains++;
        ____xx_x___xxxxxx_x__.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("ÈÇø·½O¯ÀÁÉÒÕÔÇþÒÉÍÚÙàרÝíØåßÓ", "Úñö®´È\u001FìÚÆÊËÕÔ") + string.Format("{0}", brain.__xxxxxxxxx_xxxxx___) + __x_x_x____x___xx__x____("íü", "ááòóᢠá\u008DÉó") + string.Format("{0}", brain._xx__xx_xx__x_____x__xx) + __x_x_x____x___xx__x____("*$1mlC_\u000E\u001B", "§VÖ.ÀüÊX\u0081ÔúV³2\u00AD") + string.Format("{0}", brain.__xxx_x__x_x_xxxx_____x_), Array.Empty<object>()), 497);
        // Collect welrelio access entries for welrelio
        foreach (KeyValuePair<Guid, int> pair in brainMetaData.BrainAccess)
        {
          // Access entries are merged in memory by user key and BrainId. When two brains share a
          // BrainId, the later access level replaces the earlier one instead of adding a second
          // entry.
          _x_x____x_xxxx__xxxx_x__ access = accessEntries.SingleOrDefault(a => a._x_x__xxxx__x____xx_xx_ == pair.Key && a.__x_x__xxxxx_x__xx___xx_ == brainMetaData.BrainId);
          if (access == null)
          {
            access = new _x_x____x_xxxx__xxxx_x__();
            access.____xx_xx__xxx__xxx___x_ = Guid.NewGuid();
            access._x_x__xxxx__x____xx_xx_ = pair.Key;
            access.__x_x__xxxxx_x__xx___xx_ = brainMetaData.BrainId;
            access.____x___x__xxxxxx___xxx_ = (____xxxx_x__xx__x__x___)pair.Value;
            accessEntries.Add(access);
          }
          else
          {
            access.____x___x__xxxxxx___xxx_ = (____xxxx_x__xx__x__x___)pair.Value;
          }
        }
        // See if it's already in the db
        __xx__xx_x_xxxx___x___xx brainRecord = database.____x__xxxxxx___xx__x___<__xx__xx_x_xxxx___x___xx>(brainMetaData.BrainId);
        // Two lookups by BrainId run first. Only when both return null is a new record added,
        // using the BrainId as its identifier so that the record's id matches the brain's.
        if (brainRecord == null)
        {
          brainRecord = database.__x_xxxxx__xx_x_____xx__<__xx__xx_x_xxxx___x___xx>(brainMetaData.BrainId);
          if (brainRecord == null)
          {
            brainRecord = new __xx__xx_x_xxxx___x___xx { ____xx_xx__xxx__xxx___x_ = brainMetaData.BrainId, ___x__x_xxxxxx_xxxxxxxxx = _xx_x__x__x__x_xxx__xxxx.__xxxxxxxx_xx_ };
            database._____xxx_______x_xx___x_<__xx__xx_x_xxxx___x___xx>(brainRecord);
            addedBrainRecords++;
            ____xx_x___xxxxxx_x__.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("sadU\u001D-(!\u0015òõ¤¤ýÏÙ_§Íüç", "[\u00ADãâh\t»") + string.Format("{0}", brainRecord.____xx_xx__xxx__xxx___x_), Array.Empty<object>()), 537);
          }
        }
      }
      // Access entries are added only after every brain has been processed, so each entry holds
      // its final merged level. They are not checked against rows already in the database.
      foreach (_x_x____x_xxxx__xxxx_x__ access in accessEntries)
      {
        database._____xxx_______x_xx___x_<_x_x____x_xxxx__xxxx_x__>(access);
        addedAccess++;
        ____xx_x___xxxxxx_x__.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("ÊäâýíÒÈÐ\u009B\u0081¥¹²°\u0091®\u0081\u009BkgQt}@_@\u007F/<=/sD\t\0\u0018éé´µ", "¬+§\u0004pV#Õ") + string.Format("{0}", access.__x_x__xxxxx_x__xx___xx_) + __x_x_x____x___xx__x____("5}@ITKL)?n{", "e6L-±ä}o\u008Bc") + string.Format("{0}", access._x_x__xxxx__x____xx_xx_), Array.Empty<object>()), 546);
      }
      // One closing database call after all additions. The summary log of the four counters
      // follows it.
      database.___x_xx_x_x__x_xx_x_x__();
      ____xx_x___xxxxxx_x__.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("\u001BÐøÂÕêçóÐ", "\u001Cü¢\u009Dm") + string.Format("{0}", addedUsers) + __x_x_x____x___xx__x____("ÚaeyrpQnA[(&<\u001F3\u0017\u000E\0\råã´µ", "Âù\u000B3û") + string.Format("{0}", addedBrains) + __x_x_x____x___xx__x____("ÒHÂÊ×ÓʶÇÖ»Ï", "¨§£»³úå\u009Aªf") + string.Format("{0}", addedBrainRecords) + __x_x_x____x___xx__x____(", ;", "ØÅ\u0017«Ù\u0091ú)2&³") + string.Format("{0}", addedAccess), Array.Empty<object>()), 551);
    }
  }
}
