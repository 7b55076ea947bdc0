/*
 * Moves user and brain records between per-entity metadata files under a shared root directory and
 * the database, and maintains the default to-do list. The import method takes a connection opened
 * by its caller. It reads the metadata files, inserts users that are missing, a new row for every
 * brain, one settings row per brain when none is found, and the merged access entries, then makes
 * the connection's closing call. The export method opens its own connection and writes metadata
 * back under the same root. The other methods create or repair the default to-do list, list the
 * to-do lists, pick one as current, and resolve a user name to an id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_;
using WelreLio.____xx__x__x__x__x._xx_xxx__x___x_;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_;
using WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;

namespace WelreLio._x_x___x_xx_xx_xx______x;

public partial class __xx_x__xxxx_xxx__xxx__x : IClientLogic
{
  /// <summary>
  /// Imports users, brains, their settings and access entries from the metadata under the root
  /// directory, using the caller's connection. Users are matched by id and only inserted when
  /// absent; existing rows are never updated. Brains are inserted unconditionally, one new row per
  /// metadata entry. Access entries are collected first and written only after every brain has been
  /// processed.
  /// </summary>
  private void ______x_xxxxxx_xxxx_xxx_(
    _xx_x_x_xxx_x_______xx connection)
  {
    // The reader fills both lists and reports success. On failure, the root path is logged and
    // nothing is written to the database.
    if (!____x_xx___xxx___xxx___(
          ___x_____x_x___x_x_x___.__xx_xxxx_____xx__xxxxxx(),
          out List<_xxx_x_x______x____xx_> users,
          out List<_xx___x_x__x_xxx_x__x__x> brains))
    {
      _x___x_xxxxxx_xx_xxx_xxx._xx_xxx_xxx__x__xx____x(
        _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
          __xx__xx___xxx__x____(
            "Og/{xPJ\u0012]!3/u:\u000C\u001F\u001F\u001C_çù´",
            "Óeª\u001D2ð+´") +
          ___x_____x_x___x_x_x___.__xx_xxxx_____xx__xxxxxx() +
          __xx__xx___xxx__x____(
            "\u0097",
            ""), Array.Empty<object>()), 550);
    }
    else
    {
      _x___x_xxxxxx_xx_xxx_xxx._xx_xxx_xxx__x__xx____x(
        _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
          __xx__xx___xxx__x____(
              "\u001A;\u0011\rS\u001Eàüî¶ûËÞÜÝà¦ºõ",
              "m;ãÊûÜ(\u0003K") +
            ___x_____x_x___x_x_x___.__xx_xxxx_____xx__xxxxxx() +
            __xx__xx___xxx__x____(
              "",
              "¦\u000B!\u0094") + $"{(object) users.Count}" +
            __xx__xx___xxx__x____(
              "",
              "jÚ?ì§u") + $"{(object) brains.Count}",
        Array.Empty<object>()), 554);
      // Each counter is incremented only where a row is inserted, so the final log line reports
      // insertions, not how many entries were read.
      int addedUsers = 0;
      int addedBrains = 0;
      int addedBrainSettings = 0;
      int addedAccessEntries = 0;
      // Holds access entries across all brains, keyed by user and brain id, so that duplicate
      // pairs collapse into one row before any insert.
      List<_xx_x___x_xxxx__xx_x__x.___xx___xx___xx__xx___x_> accessList;
      using (List<_xxx_x_x______x____xx_>.Enumerator userEnumerator = users.GetEnumerator())
      {
        while (userEnumerator.MoveNext())
        {
          _xxx_x_x______x____xx_ userMetaData = userEnumerator.Current;
          // SingleOrDefault throws if two stored users share the same id. Such a throw propagates
          // out of this method, and nothing in it catches it.
          _xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ dbUser =
            connection.______x_x______x_x_x__<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_>()
              .SingleOrDefault(
                (Func<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_, bool>) (existing
                  => existing.___xx_________x_xx ==
                     userMetaData.UserId));
          // A new user gets a fresh row key and the default to-do list constant, which the later
          // methods also look up. Its other fields are copied from the metadata.
          if (dbUser == null)
          {
            dbUser = new _xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_();
            dbUser._x_x_xx_xxx__xx_xx__x_x = Guid.NewGuid();
            dbUser._xxxxx__xx_xx_xxxx____x_ =
              _xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.__x_x___xxx_xxx_xx__x_;
            dbUser.___xx_________x_xx = userMetaData.UserId;
            dbUser._xxx__xxx_x___xx______x_ = userMetaData.Username;
            dbUser._xxxxxxx__x__xx_xxx____x = userMetaData.EmailAddress;
            dbUser.______xx_x_xxx__xx____ = userMetaData.FirstName;
            dbUser._xxx__xx_xxx_x_x____x_x = userMetaData.LastName;
            // The export method does not write this field back, so only the import path sets it.
            dbUser._xx_x_xx_xxxx____xxx___x =
              userMetaData._xxx_xx_xxxx__xx_x__xx_x;
            connection
              .__x_xx_x_x_xxxx_xx_x_x_x<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_>(
                dbUser);
            ++addedUsers;
            _x___x_xxxxxx_xx_xxx_xxx._xx_xxx_xxx__x__xx____x(
              _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
                __xx__xx___xxx__x____(
                    "FxnAYF\\$g\u000F6?\u000C\u001F\u001F\u000C_",
                    "<ö¢9*\u0019\u000E6Æ") +
                  $"{(object) dbUser.___xx_________x_xx}" +
                  __xx__xx___xxx__x____(
                    "-<",
                    "") + $"{(object) dbUser._xx_x_xx_xxxx____xxx___x}" +
                  __xx__xx___xxx__x____(
                    "b|yMG\u000B\u0018\u001Dêæ«¸",
                    "W!\u00AD%\u0089YÚZ¥\u0096¦") +
                  dbUser._xxxxxxx__x__xx_xxx____x, Array.Empty<object>()),
              581);
          }
        }
      }
      accessList = new List<_xx_x___x_xxxx__xx_x__x.___xx___xx___xx__xx___x_>();
      using (List<_xx___x_x__x_xxx_x__x__x>.Enumerator brainEnumerator = brains.GetEnumerator())
      {
        while (brainEnumerator.MoveNext())
        {
          _xx___x_x__x_xxx_x__x__x brainMetaData = brainEnumerator.Current;
          // No lookup by BrainId happens here. Running the import twice adds a second row, with a
          // new key, for the same brain.
          _xx_x___x_xxxx__xx_x__x._x______x___xx_x___xxxx_ dbBrain =
            new _xx_x___x_xxxx__xx_x__x._x______x___xx_x___xxxx_();
          dbBrain._x_x_xx_xxx__xx_xx__x_x = Guid.NewGuid();
          dbBrain._xxx__x_xxx_____xx__xxx = brainMetaData.BrainId;
          dbBrain._xx_x______xx_xxxx_xx = brainMetaData.__xx_x______x_x__xx_x_x;
          dbBrain._____xxx__x__x_x_x_x_xx = brainMetaData.___x_xx_xx_x____x_x_xxx_;
          dbBrain._x_xxx___x____x_xx_xx__ = _xx_____xx__x_____x_x_._x__xxxx_x__xxxxxx_xxx;
          connection
            .__x_xx_x_x_xxxx_xx_x_x_x<_xx_x___x_xxxx__xx_x__x._x______x___xx_x___xxxx_>(
              dbBrain);
          ++addedBrains;
          _x___x_xxxxxx_xx_xxx_xxx._xx_xxx_xxx__x__xx____x(
            _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
              __xx__xx___xxx__x____(
                  "v(>1)\u0016\u000C\u0014W=éåöôÕêÝ×Ôªë",
                  "") + $"{(object) dbBrain._xxx__x_xxx_____xx__xxx}" +
              __xx__xx___xxx__x____(
                  "\u0007\u0006",
                  "A£\u0001A\u0089Þ") +
                $"{(object) dbBrain._____xxx__x__x_x_x_x_xx}" +
              __xx__xx___xxx__x____(
                  "11\u0006XG^0sp",
                  "E¶¤w") +
                $"{(object) dbBrain._xx_x______xx_xxxx_xx}",
            Array.Empty<object>()), 601);
          // BrainAccess maps a user id to an integer access level, which is cast to the access
          // enum without any range check.
          using (Dictionary<Guid, int>.Enumerator accessEnumerator =
                 brainMetaData.BrainAccess.GetEnumerator())
          {
            while (accessEnumerator.MoveNext())
            {
              KeyValuePair<Guid, int> pair = accessEnumerator.Current;
              // The match is on user id and BrainId together. Two metadata entries with the same
              // BrainId share entries, and the later level wins. For example, levels 2 and then 4
              // for the same user leave one entry at 4.
              _xx_x___x_xxxx__xx_x__x.___xx___xx___xx__xx___x_ access =
                accessList.SingleOrDefault(
                  (Func<_xx_x___x_xxxx__xx_x__x.___xx___xx___xx__xx___x_,
                    bool>) (existing
                    => existing._xxxxxx_xx___xx_x_x_x__ ==
                       pair.Key &&
                       existing.__xxx_x_xx_xx_xx__x_xxxx ==
                       brainMetaData.BrainId));
              if (access == null)
              {
                access = new
                  _xx_x___x_xxxx__xx_x__x.___xx___xx___xx__xx___x_();
                access._x_x_xx_xxx__xx_xx__x_x = Guid.NewGuid();
                access._xxxxxx_xx___xx_x_x_x__ = pair.Key;
                access.__xxx_x_xx_xx_xx__x_xxxx = brainMetaData.BrainId;
                access.__xx_______x_x__xx_____ =
                  (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.
                    ___x___x____x___xx) pair.Value;
                accessList.Add(access);
              }
              else
                access.__xx_______x_x__xx_____ =
                  (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.
                    ___x___x____x___xx) pair.Value;
            }
          }

          // Settings are checked through the helper first, then by primary key on the connection.
          // A new settings row is added only when both return null. It takes the brain id as its
          // key and the enum value 1.
          _xx_xx_xx__xx_x_xx__ brainSettings = __xxx__x__xx_xx_xxx(
            connection,
            brainMetaData.BrainId, null, false);
          if (brainSettings == null)
          {
            brainSettings = connection.___xxx__xx_x__xx____x__<
              _xx_xx_xx__xx_x_xx__>(brainMetaData.BrainId);
            if (brainSettings == null)
            {
              brainSettings = new _xx_xx_xx__xx_x_xx__()
              {
                _x_x_xx_xxx__xx_xx__x_x = brainMetaData.BrainId,
                ___x____x__xx___x__xxxxx = (WelreLio.____xx__x__x__x__x.
                  __x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x) 1
              };
              connection
                .__x_xx_x_x_xxxx_xx_x_x_x<_xx_xx_xx__xx_x_xx__>(brainSettings);
              ++addedBrainSettings;
              _x___x_xxxxxx_xx_xxx_xxx._xx_xxx_xxx__x__xx____x(
                _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
                  __xx__xx___xxx__x____("", "") +
                  $"{(object) brainSettings._x_x_xx_xxx__xx_xx__x_x}",
                Array.Empty<object>()), 641);
            }
          }
        }
      }

      // Inserted after the brain loop, so every merged entry is written exactly once, whatever
      // order the metadata listed them in.
      foreach (_xx_x___x_xxxx__xx_x__x.___xx___xx___xx__xx___x_ access in accessList)
      {
        connection.__x_xx_x_x_xxxx_xx_x_x_x<_xx_x___x_xxxx__xx_x__x.___xx___xx___xx__xx___x_>(
          access);
        ++addedAccessEntries;
        _x___x_xxxxxx_xx_xxx_xxx._xx_xxx_xxx__x__xx____x(
          _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
            __xx__xx___xxx__x____(
                "¨\u0086\u009C\u0093\u008Fqiw:bDFSS0\t 8\t\t/\u0016\u001FæùâÝñÒßÍ\u0095â«¢¶·\u008BÖÓ",
                "\u0086(Ña") +
              $"{(object) access.__xxx_x_xx_xx_xx__x_xxxx}" +
              __xx__xx___xxx__x____(
                  "", "") +
                $"{(object) access._xxxxxx_xx___xx_x_x_x__}",
            Array.Empty<object>()), 650);
      }

      // Made after all inserts. The summary log follows it and reports the four counters.
      connection._x_x__x___xxxxxxxx___xx_();
      _x___x_xxxxxx_xx_xxx_xxx._xx_xxx_xxx__x__xx____x(
        _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
          __xx__xx___xxx__x____(
              "ÛøÐÊ\u0092Ý¡³¯õ®\u0086\u0099\u0085\u0097rb.vsNZ]]K#ct:\u0001\n\u001F\u0002\u0010ñÿÚôÒÍÝÂØ\u00A0ñò",
              "Y\u008CkEäè") +
            $"{(object) addedUsers}" +
            __xx__xx___xxx__x____(
              "",
              "°eM«¹\u0081â\u0096") + $"{(object) addedBrains}" +
            __xx__xx___xxx__x____(
              "",
              "|í\u008A¢q\u0085tFÜË\\") +
            $"{(object) addedBrainSettings}" +
            __xx__xx___xxx__x____(
              "",
              "ÙFÏWu") + $"{(object) addedAccessEntries}", Array.Empty<object>()), 655);
    }
  }

  /// <summary>
  /// Exports every stored brain and user back to metadata files. It opens its own connection, which
  /// the using block disposes. Failures are caught and logged per entity, so one bad brain or user
  /// does not stop the rest.
  /// </summary>
  public void _____x_x___xx___x__xxxx_()
  {
    using (_xx_x_x_xxx_x_______xx connection =
           __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_())
    {
      foreach (
        _xx_x___x_xxxx__xx_x__x._x______x___xx_x___xxxx_ brain in connection
          .______x_x______x_x_x__<_xx_x___x_xxxx__xx_x__x._x______x___xx_x___xxxx_>()
        )
      {
        try
        {
          // The local directory name comes from one brain field. The existing directory is
          // resolved from that field plus the brain id.
          string localDirName = _xx_x_____x__xxx_x_xxxxx(brain._xx_x______xx_xxxx_xx);
          string existingDirectory =
            _xx__xx___________x_x_x(brain._xx_x______xx_xxxx_xx, brain._xxx__x_xxx_____xx__xxx);
          // The accessor is built with the default access level and a true flag. When its flag
          // property is set, the brain is skipped without writing anything.
          WelreLio.____xx__x__x__x__x._xx_xxx_xx_xx__xxxxx___ brainAccessor =
            new WelreLio.____xx__x__x__x__x._xx_xxx_xx_xx__xxxxx___(
              brain._xx_x______xx_xxxx_xx, localDirName, brain._xxx__x_xxx_____xx__xxx,
              existingDirectory,
              default(WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x___x____x___xx),
              true);
          if (brainAccessor.____xxx_xx__x___xxx_xx_x)
            continue;
          // The metadata file sits in the directory derived from the accessor, under the file name
          // constant of the brain metadata type.
          string metadataPath =
            Path.Combine(__x_xx_x__xx__x__xx___x_.__x_x__x__xx_xx_xx_xxx_x(
              brainAccessor), _xx___x_x__x_xxx_x__x__x
              .__x_x___xxxx_xxxx_xx_x_x);
          _xx___x_x__x_xxx_x__x__x brainMetaData = new _xx___x_x__x_xxx_x__x__x();
          brainMetaData.BrainId = brain._xxx__x_xxx_____xx__xxx;
          // Access levels are read back from stored entries for this brain and cast to int. This
          // mirrors the cast made on import.
          foreach (
            _xx_x___x_xxxx__xx_x__x.___xx___xx___xx__xx___x_ access in ___x_x____x_xx_xxxx__x_.
              __xx__x__x_x____xxxx_(brain._xxx__x_xxx_____xx__xxx))
            brainMetaData.BrainAccess[
              access._xxxxxx_xx___xx_x_x_x__] =
              (int) access.__xx_______x_x__xx_____;
          // The brain file is written only when its directory already exists. No directory is
          // created here, unlike the user branch below.
          if (Directory.Exists(Path.GetDirectoryName(
                metadataPath)))
            File.WriteAllText(
              metadataPath,
              WelreLio.____xx__x__x__x__x._x__xx_x_x___xxx___xx_x_.
                _xxx____x_xxxx_____xx_x(
                  (object) brainMetaData));
        }
        catch (Exception ex)
        {
          // The log line includes the brain id and the full exception, and the loop moves on to
          // the next brain.
          _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(
            _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
              __xx__xx___xxx__x____(
                  "çÃ\u0094Þºªµ§ª\u008C\u0083\u009DÚuhc7}DYTR5h8>4\u0008\u000ER\ròþçûû\u0083ÞÞ\u0098È´¤\u00A0¾Â\u0084\u0095\u0083\u009F&iuoC\tVXLe/?3\u0004\u0006\u001B4\u000Fåâü¹",
                  "ì&[8ìúÃ") + $"{(object) brain._xxx__x_xxx_____xx__xxx}" +
                  __xx__xx___xxx__x____(
                    "\u008A\u008B",
                    "") + $"{(object) ex}", Array.Empty<object>()), 695);
        }
      }

      // Users are exported after all brains, through the same connection.
      using (List<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_>.Enumerator userEnumerator =
             connection.______x_x______x_x_x__<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_>()
               .GetEnumerator())
      {
        while (userEnumerator.MoveNext())
        {
          _xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ item = userEnumerator.Current;
          try
          {
            // The path is the root directory, then the user's name field, then the user metadata
            // file name. This is the same root the import method reads from.
            string metadataPath =
              Path.Combine(
                Path.Combine(
                  ___x_____x_x___x_x_x___.__xx_xxxx_____xx__xxxxxx(),
                  item._xxx_xxxxx_x_x__xx__x_),
                _xxx_x_x______x____xx_._x______xx___xxx_x_x_xx_);
            // Only these five fields are written. The field that import copies separately is not
            // part of the exported metadata.
            _xxx_x_x______x____xx_ metadata = new _xxx_x_x______x____xx_()
            {
              UserId = item.___xx_________x_xx,
              Username = item._xxx__xxx_x___xx______x_,
              EmailAddress = item._xxxxxxx__x__xx_xxx____x,
              FirstName = item.______xx_x_xxx__xx____,
              LastName = item._xxx__xx_xxx_x_x____x_x
            };
            // The directory is created if missing, so a user's file is always attempted.
            Directory.CreateDirectory(Path.GetDirectoryName(
              metadataPath));
            File.WriteAllText(metadataPath,
              WelreLio.____xx__x__x__x__x._x__xx_x_x___xxx___xx_x_.
                _xxx____x_xxxx_____xx_x(
                  (object) metadata));
          }
          catch (Exception ex)
          {
            // The log line includes the user id and the exception, and the loop continues with the
            // next user.
            _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(
              _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
                __xx__xx___xxx__x____(
                    "Âä±ýçÅÈÄÏ«¦¾÷©\u0084\u009FÓ\u0099c|w\u007Fj\u0005[[S--o\"/\u001D\u0002\u001C\u001E\u00A0óáµëÑÃÅÝ\u009F«¨\u00A0ºÂ\u008D\u0091\u0083\u009F&k{i\u0002HSTQ0\"'z",
                    "\u001F¨\u0094'\u00A0£ìç5â6Ì") +
                  $"{(object) item.___xx_________x_xx}" +
                  __xx__xx___xxx__x____(
                      ":;",
                      "§év\u000C\u009EõP¶2¾²") + $"{(object) ex}",
              Array.Empty<object>()), 721);
          }
        }
      }
    }
  }

  /// <summary>
  /// Makes sure the default to-do list exists and is in the expected state, then returns how many
  /// lists existed before any insert. For example, on an empty table it inserts the default list
  /// and still returns 0.
  /// </summary>
  public int ___x___xxxx_x__x_xx_x()
  {
    using (_xx_x_x_xxx_x_______xx connection =
           __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_())
    {
      List<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___> todoLists =
        connection.______x_x______x_x_x__<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___>();
      // SingleOrDefault throws if more than one stored list carries the default id.
      _xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___ defaultList =
        todoLists.SingleOrDefault<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___>(
          (Func<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___, bool>) (
            list => list._x_x_xx_xxx__xx_xx__x_x ==
                    WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.__x_x___xxx_xxx_xx__x_));
      // A missing default list is created with a decoded name, the default id, and the state
      // constant.
      if (defaultList == null)
      {
        _xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___ todoList =
          new _xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___()
          {
            _x_xx__x_x__x_x_xxxx_x_ = __xx__xx___xxx__x____("ÿÚÜ\u0082µ¯¼²Ã©\u009D\u0097uc", ""),
            _x_x_xx_xxx__xx_xx__x_x = WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.__x_x___xxx_xxx_xx__x_,
            _xxxxxxx_____xxx_x_x_ = WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.___xxx___xxx___x___xx_x
          };
        connection.__x_xx_x_x_xxxx_xx_x_x_x<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___>(
          todoList);
      }
      else if (defaultList._xxxxxxx_____xxx_x_x_ ==
               WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.__x_xxx___xxxxx___xxxx__)
      {
        // Only a list in the one specific state is moved to the state constant and updated. Lists
        // in any other state are left as they are.
        defaultList._xxxxxxx_____xxx_x_x_ =
          WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.___xxx___xxx___x___xx_x;
        connection.__xxx_x_xxx__x_xx_xx_x<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___>(
          defaultList);
      }

      // Made whether or not anything was inserted or updated.
      connection._x_x__x___xxxxxxxx___xx_();
      // Counts the list fetched before the insert, so a newly created default list is not
      // included.
      return todoLists.Count;
    }
  }

  /// <summary>
  /// Returns all stored lists plus the shared static list when it is set. The static list is added
  /// only to the returned collection and is never written to the database.
  /// </summary>
  public List<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___> _x__xx_xx_xx__x_xxxx__()
  {
    using (_xx_x_x_xxx_x_______xx connection =
           __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_())
    {
      List<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___> todoLists =
        connection.______x_x______x_x_x__<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___>();
      if (_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.___x_xxx_____x___x__xx !=
          null)
        todoLists.Add(_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.___x_xxx_____x___x__xx);
      return todoLists;
    }
  }

  /// <summary>
  /// Picks the current to-do list. The static list takes precedence when set. Otherwise the method
  /// returns the list with the default id, then the first list, and null when there are none.
  /// </summary>
  public _xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___ _xx_xxxxx__xxx____xxxx_()
  {
    if (_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.___x_xxx_____x___x__xx !=
        null)
      return _xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.___x_xxx_____x___x__xx;
    List<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___> todoLists =
      this._x__xx_xx_xx__x_xxxx__();
    _xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___ result =
      todoLists.FirstOrDefault<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___>(
        (Func<_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___, bool>) (
          list => list._x_x_xx_xxx__xx_xx__x_x ==
                  WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___.__x_x___xxx_xxx_xx__x_));
    // The fallback to index 0 depends on the order the connection returned, with the static list
    // appended last.
    if (result == null && todoLists.Count > 0)
      result = todoLists[0];
    return result;
  }

  /// <summary>
  /// Resolves a user name to an id. The special name constant maps straight to its fixed id without
  /// any lookup. Returns false with Guid.Empty when no match exists.
  /// </summary>
  public bool __x_x_x__x___xx__xx____(
    string userName,
    out Guid userId)
  {
    if (userName ==
        _xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_.__x__xx__x___xx__x___x)
    {
      userId =
        _xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_._x__xx_x_xx__x_xx_____;
    }
    else
    {
      // Searches the class's in-memory user collection, not the database. SingleOrDefault throws
      // if two users share the name.
      _xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ user =
        this._xxx__x__xx________x_xxx.SingleOrDefault<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_>(
          (Func<_xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_, bool>) (
            existing => existing._xxx_xxxxx_x_x__xx__x_ ==
                        userName));
      if (user == null)
      {
        userId = Guid.Empty;
        return false;
      }

      userId = user.___xx_________x_xx;
    }

    return true;
  }
}
