/*
 * Persists brain access lists and user records to per-item files, resolves users and brains
 * between names and ids, and works out a user's effective access to a brain. Each method that
 * needs the store opens its own connection in a using block, so the connection is disposed when
 * the method ends. Name and id lookups first check in-memory lists held in instance fields. The
 * brain list is reloaded from the store when a lookup misses, while the user list is never
 * reloaded here. One private helper turns scrambled string literals into readable text for names
 * and messages.
 */
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__;
using WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
#nullable disable
namespace WelreLio.__xx__x___x_xxxx____x_x
{
  public partial class __xxxxxxx_xxxxxxxx_xxxxx
  {
    /// <summary>
    /// Writes one access file per stored brain entry and one profile file per stored user. Both
    /// loops run over the same connection. Any exception for one entry is logged with that entry's
    /// id and the loop moves on to the next entry, so one bad record does not stop the export.
    /// </summary>
    public void __xx_x__x___x_xxxxx_____()
    {
      using (__xx_xxxx_xx_xxxx___ connection = ______x_x_x_x_x_x___._xx____x__xxxxx__x__xx())
      {
        foreach (___xxx____x_x__x_x__xxxx brainEntry in connection.__xx__xxxxx_xxxxxx_x_x_x<___xxx____x_x__x_x__xxxx>())
        {
          try
          {
            string csFileUsername = this.___x_xxxxxx_x__x__xxxxx_(brainEntry.__xx__xx_xx_x_xxx__xxx__);
            // Resolves the brain's name through the in-memory brain list. This throws when the
            // entry cannot be found, and the catch below then logs it against this brain.
            string brainName = this._xx____xxx_x____x___x__x(brainEntry.__xx__xx_xx_x_xxx__xxx__, brainEntry._xxxxx__xx___xxxxxx___x_);
            __x_x_xxxxxxxxx_xxx__x_ csFileInfo = 
                new __x_x_xxxxxxxxx_xxx__x_(brainEntry.__xx__xx_xx_x_xxx__xxx__, csFileUsername, 
                    brainEntry._xxxxx__xx___xxxxxx___x_, brainName, 
                    _x_x_x_x___x_xxxx______.None, true);
            // When this flag on the built info object is set, no access file is written for the
            // brain.
            if (!csFileInfo._xx_x_____x__xx_xx_x__xx)
            {
              string fileName = 
                  Path.Combine(
                      this._xx__x_xx___xx_xxxx_____._xx_x____x___xxx_x_x____(
                          csFileInfo), 
                      ___xxx_xx_x_x_x_xxx_x__x.__x___xxx_x___xx_xx_xx_);
              ___xxx_xx_x_x_x_xxx_x__x accessFile = new ___xxx_xx_x_x_x_xxx_x__x();
              accessFile.BrainId = brainEntry._xxxxx__xx___xxxxxx___x_;
              // Fills the access map from the brain's stored access entries, keyed by principal
              // id. If a principal appears twice, the later entry overwrites the earlier one.
              foreach (__x__x_xxx_xxxx___xx___ access in 
                  connection.__xx_x___xx_xxx_x____xx(
                  brainEntry._xxxxx__xx___xxxxxx___x_))
                accessFile.BrainAccess[access._x_xx____xx___x___xxx_x] = 
                    (int) access.____xxxx_____xx_xxx__x__;
              // The target directory is not created here, unlike the user loop below. If it is
              // absent, the file is skipped without any error.
              if (Directory.Exists(Path.GetDirectoryName(
                  fileName)))
                File.WriteAllText(fileName, 
                    _xxx_xx_xx_x_xxx_x_xx__._xxx_x_x___xx_xxx_x_x(
                        (object) accessFile));
            }
          }
          catch (Exception ex)
          {
            // The message is the brain id and then the exception text, and it is passed to the
            // logger together with a numeric code.
            __x__xxx__xx_xx_xx_x_x.____x____x__xx___xx_x_x_(
                ___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                    ____xxxxxx__x_x_x__x__xx("", "") + 
                        string.Format(
                            "{0}", 
                            (object) brainEntry._xxxxx__xx___xxxxxx___x_) + 
                        ____xxxxxx__x_x_x__x__xx(
                            "ÚÛ", "ötÄÄÊ79ù") + 
                        string.Format("{0}", (object) ex), 
                    Array.Empty<object>()), 
                581);
          }
        }
        foreach (___xx___xxx__x___xxxxx_x user in 
            connection.__xx__xxxxx_xxxxxx_x_x_x<___xx___xxx__x___xxxxx_x>())
        {
          try
          {
            // Each user's file goes in a subfolder of the base path, named after the same user
            // field that the name lookups use.
            string fileName = 
                Path.Combine(
                    Path.Combine(
                        this._x__x_xxx_xxxx__xx______._x____x__xx___x_x_xx_x_(), 
                        user._x_xx_x_x__xxxx_x__x_), 
                    __xxxxx______xx__xx____.__x__xx_xx_x_x__x_xxx_xx);
            __xxxxx______xx__xx____ userFile = new __xxxxx______xx__xx____();
            userFile.UserId = user._xx__x_x_x___x_xx_x___x_;
            userFile.Username = user.____x__xxxxxxx_xx__xx_;
            userFile.EmailAddress = user._x____x__xxxxx_x_x_____;
            userFile.FirstName = user.__xxxx_xx_xxx_xx__xx____;
            userFile.LastName = user._____x__x___x___xxxxxx_;
            // Creates the folder first, so File.WriteAllText does not fail for a user who has
            // never been written before.
            Directory.CreateDirectory(Path.GetDirectoryName(
                fileName));
            File.WriteAllText(fileName, 
                _xxx_xx_xx_x_xxx_x_xx__._xxx_x_x___xx_xxx_x_x((object) userFile));
          }
          catch (Exception ex)
          {
            __x__xxx__xx_xx_xx_x_x.____x____x__xx___xx_x_x_(
                ___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                    ____xxxxxx__x_x_x__x__xx("", "Û±~¡?") + 
                        string.Format("{0}", 
                            (object) user._xx__x_x_x___x_xx_x___x_) + 
                        ____xxxxxx__x_x_x__x__xx(
                            "\u0091æ", "") + 
                        string.Format("{0}", (object) ex), 
                    Array.Empty<object>()), 
                607);
          }
        }
      }
    }

    /// <summary>
    /// Makes sure the entry with the well-known id exists and is in the expected state, then
    /// returns how many entries were already stored. If none matches, a new one is inserted. If the
    /// match holds the other state value, it is switched and updated. The count is taken before any
    /// insert, so an empty store returns 0 even though one row was just added.
    /// </summary>
    public int ___xxx__xx_x_x_xx_x__xx()
    {
      using (__xx_xxxx_xx_xxxx___ connection = 
          ______x_x_x_x_x_x___._xx____x__xxxxx__x__xx())
      {
        List<_x_x__x_xxx_x_x____xx_> list = 
            connection.__xx__xxxxx_xxxxxx_x_x_x<_x_x__x_xxx_x_x____xx_>();
        // SingleOrDefault throws when more than one stored entry carries the well-known id.
        _x_x__x_xxx_x_x____xx_ existing = list.SingleOrDefault<_x_x__x_xxx_x_x____xx_>(__x_x_x____x_xxxxx_____x => __x_x_x____x_xxxxx_____x._____xx_______xx___xxx == _x_x__x_xxx_x_x____xx_.___x_x__x_xx______);
        if (existing == null)
        {
          _x_x__x_xxx_x_x____xx_ created = new _x_x__x_xxx_x_x____xx_()
          {
            ____x_x__xx__xx_xxx__x__ = ____xxxxxx__x_x_x__x__xx("\n\r\t1\bàáá¶ÞÈÄÇÝ", "*ó\u0004<SN7°yí÷*"),
            _____xx_______xx___xxx = _x_x__x_xxx_x_x____xx_.___x_x__x_xx______,
            __x____x_xxx_xx_xx___x__ = _x_x__x_xxx_x_x____xx_.__x_xxxxx_x_x__x___xx__
          };
          connection.__x___x_x_xx_x_x_xxx_x_x<_x_x__x_xxx_x_x____xx_>(created);
        }
        else if (existing.__x____x_xxx_xx_xx___x__ == 
            _x_x__x_xxx_x_x____xx_._xxx_x__x_x__x_x__xxxxx)
        {
          existing.__x____x_xxx_xx_xx___x__ = _x_x__x_xxx_x_x____xx_.__x_xxxxx_x_x__x___xx__;
          connection._xxx_x_xxxx_xx__xx_x__x<_x_x__x_xxx_x_x____xx_>(existing);
        }
        // Runs after either branch, and also when nothing changed.
        connection._xxx_xx_______x_xx____();
        return list.Count;
      }
    }

    /// <summary>
    /// Returns all stored entries. When the static value is non-null, it is appended to the end of
    /// the list.
    /// </summary>
    public List<_x_x__x_xxx_x_x____xx_> _x_xxxxxxxx_x__x_xx___x()
    {
      using (__xx_xxxx_xx_xxxx___ connection = 
          ______x_x_x_x_x_x___._xx____x__xxxxx__x__xx())
      {
        List<_x_x__x_xxx_x_x____xx_> list = 
            connection.__xx__xxxxx_xxxxxx_x_x_x<_x_x__x_xxx_x_x____xx_>();
        if (_x_x__x_xxx_x_x____xx_._xx__xx__x______xx___xx != null)
          list.Add(_x_x__x_xxx_x_x____xx_._xx__xx__x______xx___xx);
        return list;
      }
    }

    /// <summary>
    /// Picks the entry to use. A non-null static value wins outright. Otherwise the entry with the
    /// well-known id is chosen, then the first stored entry. With no entries at all, the result is
    /// null.
    /// </summary>
    public _x_x__x_xxx_x_x____xx_ _x__x____xxxx_xx___x__()
    {
      if (_x_x__x_xxx_x_x____xx_._xx__xx__x______xx___xx != null)
        return _x_x__x_xxx_x_x____xx_._xx__xx__x______xx___xx;
      List<_x_x__x_xxx_x_x____xx_> list = this._x_xxxxxxxx_x__x_xx___x();
      _x_x__x_xxx_x_x____xx_ selected = 
          list.FirstOrDefault<_x_x__x_xxx_x_x____xx_>(__x_x_x____x_xxxxx_____x => __x_x_x____x_xxxxx_____x._____xx_______xx___xxx == _x_x__x_xxx_x_x____xx_.___x_x__x_xx______);
      if (selected == null && list.Count > 0)
        selected = list[0];
      return selected;
    }

    /// <summary>
    /// Maps a user name to an id. The special name always succeeds and yields its paired constant
    /// id. Any other name is looked up in the in-memory user list. A miss gives Guid.Empty and
    /// false, and a duplicate name makes SingleOrDefault throw.
    /// </summary>
    public bool _x_x_x___x___xxx_xxxx(
      string _x_x_x______x_xx__xx_xx,
      out Guid _x_x__x_xx___xx_xxx_x_)
    {
      if (_x_x_x______x_xx__xx_xx == 
          ___xx___xxx__x___xxxxx_x.______xxxx_x_xx__xxxxx__)
      {
        _x_x__x_xx___xx_xxx_x_ = ___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x;
      }
      else
      {
        ___xx___xxx__x___xxxxx_x user = 
            this._x___xxx_xx___x_xx_xxx.SingleOrDefault<___xx___xxx__x___xxxxx_x>(_xxxxx__x___xxx_xx__xx_x => _xxxxx__x___xxx_xx__xx_x._x_xx_x_x__xxxx_x__x_ == _x_x_x______x_xx__xx_xx);
        if (user == null)
        {
          _x_x__x_xx___xx_xxx_x_ = Guid.Empty;
          return false;
        }
        _x_x__x_xx___xx_xxx_x_ = user._xx__x_x_x___x_xx_x___x_;
      }
      return true;
    }

    /// <summary>
    /// Reverses a character XOR. The seed is the char sum of the key's first four characters, so
    /// the key needs at least four of them. Character i is then XORed with (seed + 7*i) % 255,
    /// because % binds tighter than ^. For example, key "ABCD" gives 65+66+67+68 = 266, so the
    /// masks are 266 % 255 = 11, then 273 % 255 = 18, and so on. Applying the same key twice
    /// restores the input.
    /// </summary>
    private static string ____xxxxxx__x_x_x__x__xx(
      string _xx__x__xx__x___xx__x__x,
      string ___x_x_____xxxx_xx______)
    {
      char seed = 
          (char) (___x_x_____xxxx_xx______[0] + 
              ___x_x_____xxxx_xx______[1] + 
              ___x_x_____xxxx_xx______[2] + 
              ___x_x_____xxxx_xx______[3]);
      char[] charArray = _xx__x__xx__x___xx__x__x.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ 
            (seed + index * 7) % 255);
      return new string(charArray);
    }

    /// <summary>
    /// Finds a brain by its name together with its owner id, using only the in-memory brain list
    /// and never reloading it. Duplicate matches make SingleOrDefault throw.
    /// </summary>
    public bool _xx___xx_xxx___x_x___xx(
      Guid _x_xxxxxx_______x__x_xxx,
      string _x___xxxx_____x_x_x___,
      out Guid _xxxxxxx__x____xxxxx__xx)
    {
      ___xxx____x_x__x_x__xxxx brainEntry = 
          this.__xxxx_x__x___xx_xx__xx.SingleOrDefault<___xxx____x_x__x_x__xxxx>(__xx____xxx____xx___x_ => __xx____xxx____xx___x_.__xx_x__xx__xxxx__x_xxx == _x___xxxx_____x_x_x___ && __xx____xxx____xx___x_.__xx__xx_xx_x_xxx__xxx__ == _x_xxxxxx_______x__x_xxx);
      if (brainEntry == null)
      {
        _xxxxxxx__x____xxxxx__xx = Guid.Empty;
        return false;
      }
      _xxxxxxx__x____xxxxx__xx = brainEntry._xxxxx__xx___xxxxxx___x_;
      return true;
    }

    /// <summary>
    /// Maps a user id back to a name. The special id yields the special name. Any other id missing
    /// from the in-memory user list throws an exception whose message ends with that id.
    /// </summary>
    public string ___x_xxxxxx_x__x__xxxxx_(Guid ___x___x_xxx_x___x____xx)
    {
      string str;
      if (___x___x_xxx_x___x____xx == 
          ___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x)
      {
        str = ___xx___xxx__x___xxxxx_x.______xxxx_x_xx__xxxxx__;
      }
      else
      {
        ___xx___xxx__x___xxxxx_x user = 
            this._x___xxx_xx___x_xx_xxx.SingleOrDefault<___xx___xxx__x___xxxxx_x>(_xxxxx__x___xxx_xx__xx_x => _xxxxx__x___xxx_xx__xx_x._xx__x_x_x___x_xx_x___x_ == ___x___x_xxx_x___x____xx);
        if (user == null)
          throw new Exception(____xxxxxx__x_x_x__x__xx("¡\u0099ÝdopuTF[\u0016[+><=@\u0001\u0001\u0007\\", "") + 
              ___x___x_xxx_x___x____xx.ToString());
        str = user._x_xx_x_x__xxxx_x__x_;
      }
      return str;
    }

    /// <summary>
    /// Throwing wrapper over the non-throwing lookup below. Its error message includes both the
    /// brain id and the owner id.
    /// </summary>
    public string _xx____xxx_x____x___x__x(
      Guid __xxxxxxx_x_xxx___x_____,
      Guid __xx_xx_xxxxxx_xxx__xxx)
    {
      string _xx_xx_xx_xx_xx_x__xxx_x;
      if (this.____xx_xxx_xxx_x_x_x_x__(
          __xxxxxxx_x_xxx___x_____, __xx_xx_xxxxxx_xxx__xxx, 
          out _xx_xx_xx_xx_xx_x__xxx_x))
        return _xx_xx_xx_xx_xx_x__xxx_x;
      throw new Exception(
          ____xxxxxx__x_x_x__x__xx("", "J@ÓÜ\u001Cï") + 
              string.Format("{0}", 
                  (object) __xx_xx_xxxxxx_xxx__xxx) + 
              ____xxxxxx__x_x_x__x__xx(
                  "¨îøù\u0084þÁÜ²ç", "Ð3Y+%lm¼Æè") + 
              string.Format("{0}", 
                  (object) __xxxxxxx_x_xxx___x_____));
    }

    /// <summary>
    /// Looks up the brain name by brain id and owner id. On a miss, it replaces the whole in-memory
    /// brain list with a fresh load from the store and tries once more. A hit after the reload
    /// returns true, and otherwise the name is "" and the result is false.
    /// </summary>
    public bool ____xx_xxx_xxx_x_x_x_x__(
      Guid ___x_xx_x_x_xx_xx_x_xx_,
      Guid __x__xxxx__xx_xxx____,
      out string _xx_xx_xx_xx_xx_x__xxx_x)
    {
      ___xxx____x_x__x_x__xxxx brainEntry = 
          this.__xxxx_x__x___xx_xx__xx.SingleOrDefault<___xxx____x_x__x_x__xxxx>(__xx____xxx____xx___x_ => __xx____xxx____xx___x_._xxxxx__xx___xxxxxx___x_ == __x__xxxx__xx_xxx____ && __xx____xxx____xx___x_.__xx__xx_xx_x_xxx__xxx__ == ___x_xx_x_x_xx_xx_x_xx_);
      if (brainEntry != null)
      {
        _xx_xx_xx_xx_xx_x__xxx_x = brainEntry.__xx_x__xx__xxxx__x_xxx;
        return true;
      }
      using (__xx_xxxx_xx_xxxx___ connection = 
          ______x_x_x_x_x_x___._xx____x__xxxxx__x__xx())
        this.__xxxx_x__x___xx_xx__xx = 
            connection.__xx__xxxxx_xxxxxx_x_x_x<___xxx____x_x__x_x__xxxx>();
      brainEntry = this.__xxxx_x__x___xx_xx__xx.SingleOrDefault<___xxx____x_x__x_x__xxxx>(__xx____xxx____xx___x_ => __xx____xxx____xx___x_._xxxxx__xx___xxxxxx___x_ == __x__xxxx__xx_xxx____ && __xx____xxx____xx___x_.__xx__xx_xx_x_xxx__xxx__ == ___x_xx_x_x_xx_xx_x_xx_);
      if (brainEntry != null)
      {
        _xx_xx_xx_xx_xx_x__xxx_x = brainEntry.__xx_x__xx__xxxx__x_xxx;
        return true;
      }
      _xx_xx_xx_xx_xx_x__xxx_x = "";
      return false;
    }

    /// <summary>
    /// Builds the info object for one user and one brain. When the flag is set, the brain id's
    /// string stands in for the brain name, which skips a lookup that would throw if the name
    /// cannot be resolved.
    /// </summary>
    public __x_x_xxxxxxxxx_xxx__x_ _x___x_x_x_x_xxx_x_____(
      Guid _x_x____x_xx__xx_x_____,
      Guid __xxx__xxx_xxxxx_x___x_,
      bool __x_x_x__xxx_xxxx_xxxxx_)
    {
      string str;
      if (__x_x_x__xxx_xxxx_xxxxx_)
        str = __xxx__xxx_xxxxx_x___x_.ToString();
      else
        str = this._xx____xxx_x____x___x__x(_x_x____x_xx__xx_x_____, 
            __xxx__xxx_xxxxx_x___x_);
      _x_x_x_x___x_xxxx______ accessLevel;
      List<Guid> guidList1 = new List<Guid>();
      using (__xx_xxxx_xx_xxxx___ connection = 
          ______x_x_x_x_x_x___._xx____x__xxxxx__x__xx())
      {
        connection._x_x__xx_x_xxx_xx_xxx_x_(__xxx__xxx_xxxxx_x___x_, 
            _x_x____x_xx__xx_x_____);
        List<__x__x_xxx_xxxx___xx___> list = 
            connection.__xx_x___xx_xxx_x____xx(__xxx__xxx_xxxxx_x___x_);
        // For the special user id, no group list is loaded, so only entries naming that id
        // directly count. Any other id must be present in the in-memory user list, or Single
        // throws.
        if (_x_x____x_xx__xx_x_____ != 
            ___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x)
          guidList1 = this._x___xxx_xx___x_xx_xxx
              .Single<___xx___xxx__x___xxxxx_x>(_xxxxx__x___xxx_xx__xx_x => _xxxxx__x___xxx_xx__xx_x._xx__x_x_x___x_xx_x___x_ == _x_x____x_xx__xx_x_____)._xxx__xxx__xx__xxxxx_x__;
        // Chooses the strongest matching entry. Owner ends the search at once. Otherwise the first
        // match is kept, and the only upgrade is from Read to Write. For example, a group entry
        // with Read followed by a direct entry with Write yields Write. Write followed by Read
        // stays Write, and no match at all yields None.
        __x__x_xxx_xxxx___xx___ best = null;
        foreach (__x__x_xxx_xxxx___xx___ entry in list)
        {
          if (entry._x_xx____xx___x___xxx_x == _x_x____x_xx__xx_x_____ || 
              guidList1.Contains(entry._x_xx____xx___x___xxx_x))
          {
            if (entry.____xxxx_____xx_xxx__x__ == _x_x_x_x___x_xxxx______.Owner)
            {
              best = entry;
              break;
            }
            if (best == null)
              best = entry;
            else if (best.____xxxx_____xx_xxx__x__ == 
                _x_x_x_x___x_xxxx______.Read && 
                entry.____xxxx_____xx_xxx__x__ == _x_x_x_x___x_xxxx______.Write)
              best = entry;
          }
        }
        accessLevel = best != null ? best.____xxxx_____xx_xxx__x__ : _x_x_x_x___x_xxxx______.None;
      }
      // Can throw for an id that is neither the special id nor present in the in-memory user list.
      string friendlyName = 
          this.___x_xxxxxx_x__x__xxxxx_(_x_x____x_xx__xx_x_____);
      return new __x_x_xxxxxxxxx_xxx__x_(_x_x____x_xx__xx_x_____, 
          friendlyName, __xxx__xxx_xxxxx_x___x_, str, accessLevel, 
          this.____xx___xxx___x_xx_.______xx_xxx_x_xx_xx_x, 
          guidList1);
    }

    /// <summary>
    /// Forwards the account info and token id from the passed object, with the extra string and a
    /// true flag.
    /// </summary>
    public void __x_xxx____x__x_xx____xx(
      __xx_xx____x__x_xx____xx _xx__x__x_x_xxxxxxx_____,
      Guid ___xx____x______xx___x_x,
      string ____xxx_x_x__x__x__xx)
    {
      this.__x__xxx_x___xxx(_xx__x__x_x_xxxxxxx_____.AccountInfo, ___xx____x______xx___x_x, 
          _xx__x__x_x_xxxxxxx_____.AuthenticationTokenId, ____xxx_x_x__x__x__xx, true);
    }

    /// <summary>
    /// Same target as the overload above, but with no token (Guid.Empty), a null string and a false
    /// flag.
    /// </summary>
    public void _____xxx_xx__x_x_xxx_x_x(
      __xxx_xx_x_xxxx_xx_xx ___x_x___________xx_xxx,
      Guid ___xxx_xx_x_x__xxx__xx_)
    {
      this.__x__xxx_x___xxx(___x_x___________xx_xxx, ___xxx_xx_x_x__xxx__xx_, 
          Guid.Empty, (string) null, false);
    }
  }
}
