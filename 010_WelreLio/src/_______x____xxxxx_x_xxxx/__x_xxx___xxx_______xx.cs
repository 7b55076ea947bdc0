/*
 * Writes per-record settings files and per-user info files to disk, keeps one special brain record
 * present in the store, and answers lookups that map user names, user ids and brain ids to
 * folders, names, ids and access levels. Most lookups read cached collections held by this partial
 * class; the brain cache is reloaded from a fresh connection only when a lookup by user and brain
 * id misses. `_x_______xx_x_x_xxxxx_` combines those lookups with access records to build a path
 * object that carries the resolved privilege.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__;
using WelreLio._______x____xxxxx_x_xxxx._x_xxx_xxx_x_xxx_xxx_;

namespace WelreLio._______x____xxxxx_x_xxxx;
public partial class __x_xxx___xxx_______xx : IClientLogic
{
    /// <summary>
    /// Runs two independent passes over one connection: first a settings file for each brain
    /// record, then an info file for each user record. Each record has its own try/catch, so one
    /// failure is logged and the loop goes on to the next record.
    /// </summary>
    public void _xx_xxxx____x__xxx_x()
    {
		using var connection = __xxxx_x_x___xxxx_____x._xxx_x__x___x_x____x_x_x();
        foreach (var bii in connection.___xx___x_xxxxxx___xxx__<_xxx_x_x____xxxxx__x>())
        {
			try
			{
				// This and the next call throw for an unknown user or brain, which lands in the
				// catch below and skips only this record.
				string userFolder = _xxxx___xxxxx___x__x_xx_(bii._x______xx_____x___x___);
                var brainName = __xx___x__x___xx__x_(bii._x______xx_____x___x___, bii._xxx_x_____x_xxxxxx);
                var brainPath = new _xxx____xx_____xx___x_(bii._x______xx_____x___x___, userFolder, bii._xxx_x_____x_xxxxxx, brainName, __x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__.None, true);
                // Records whose path object reports this flag get no settings file.
                if (brainPath.___x___x_x_xxx_x_xxxxx_x) continue;

                string brainBankSettingPath = Path.Combine(__xxxx______x_x__xxxxxx._x___xx_x_xxx_x_x___(brainPath), __x__xxx__x_x____x_xx__.__xxx_x_x_xxx__x___x_x_);
				var brainBankSettings = new __x__xxx__x_x____x_xx__();
				brainBankSettings.BrainId = bii._xxx_x_____x_xxxxxx;
                // Each access entry maps its key to the privilege as an int; a repeated key
                // overwrites the earlier value instead of throwing.
                foreach (var item in _x______xxx_x__x_xx__xx.__xxx_____x_x_x__x_x___x(bii._xxx_x_____x_xxxxxx))
                {
					brainBankSettings.BrainAccess[item._xxxxxxxx____xx___x__xx] = (int)item._x_xxxxx_xx_x_x___x__xx_;
                }

                // A missing target directory silently skips the record, whereas the user pass
                // below creates its directory.
                if(!Directory.Exists(Path.GetDirectoryName(brainBankSettingPath)))
                {
                    continue;
                }
				File.WriteAllText(brainBankSettingPath, __xx___xxxx_x_x_xxxxx_._x_x_x____x__xxx_(brainBankSettings));
            }
            catch (Exception ex)
			{
				_x__xx___xx_____xxx__x_x.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage("–\0jEF£Ð\0hV\0\0o&S;;\0SF‡7D" + $"{bii._xxx_x_____x_xxxxxx}" + "*F»à«{\0W\0Apo\0V\0" + $"{ex}"));
            }
        }


		{
			// Runs after the whole brain loop, even when some brain records failed.
			foreach (var user in connection.___xx___x_xxxxxx___xxx__<___x_xxx_xxxx_x_x__x_xxx>())
			{
				try
				{
					// The file lands at the base path combined with the user's folder name and a
					// fixed file name.
					string userPath = Path.Combine(Path.Combine(_xxxxxx_x__x___xx__xx._____xx__x___xx_x_xxx_x(), user._x__x___xxx_xxxx___x_xxx), _x__x____xx_x_xxxx__xx_._x_x__x_xxx__x_x_xx_x__);

					var userInfo = new _x__x____xx_x_xxxx__xx_();
					userInfo.UserId = user._xx___xxx_x__x_x___xxxxx;
					userInfo.Username = user.___xxxx__xxxx_x_xx____xx;
					userInfo.EmailAddress = user._x___x_x_x__xxx_xxx_xxxx;
					userInfo.FirstName = user.___x_x_x__x__x___x__x_x_;
					userInfo.LastName = user.____xx_x_x__x_xxxx___xx_;

					// Creates the user's folder when it is absent, so the write below does not
					// fail for new users.
					Directory.CreateDirectory(Path.GetDirectoryName(userPath));
					File.WriteAllText(userPath, __xx___xxxx_x_x_xxxxx_._x_x_x____x__xxx_(userInfo));
				}
				catch (Exception ex)
				{
					_x__xx___xx_____xxx__x_x.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage("–\0jEF£Ð\0öÛøìá} u{\0\0¿Ùë~i\\9ô" + $"{user._xx___xxx_x__x_x___xxxxx}" + ___xx___xx_x___xx__x_xx("\u009D\u009A", "ºëê\"\u009EUÝþ") + $"{ex}"));
				}
			}
		}

        return;
    }

    /// <summary>
    /// Ensures the record matching the fixed identifier exists and is switched from one status
    /// value to the other. It returns the number of records as loaded, so a record inserted here is
    /// not counted; for example, an empty store returns 0 even though one record is then inserted.
    /// </summary>
    public int __x__xx_xx___xx___xxxx_x()
    {
        using var connection = __xxxx_x_x___xxxx_____x._xxx_x__x___x_x____x_x_x();

		var brains = connection.___xx___x_xxxxxx___xxx__<__xxx__x__xxx__x_x__x__x>();
        // SingleOrDefault throws if more than one loaded record has the matching identifier.
        var bii = brains.SingleOrDefault(x => x.__________xx_x_x_ == __xxx__x__xxx__x_x__x__x._xxxx_x___x_x___x_x_x__x);
        if (bii is null)
        {
			bii = new __xxx__x__xxx__x_x__x__x { _xxx_xx_x_xx__x_x_______ = ___xx___xx_x___xx__x_xx("ñÄÖø³©¦¸ý§\u0087\u009D\u008Ce", "\u0093t.o£^6v·\u0090"), __________xx_x_x_ = __xxx__x__xxx__x_x__x__x._xxxx_x___x_x___x_x_x__x, ___x_____xxxxx_x_xx__x_ = __xxx__x__xxx__x_x__x__x._xxxxx__x_x___x__xx____ };
            connection.__x_x_xx_x_x_x__xx_x__x_<__xxx__x__xxx__x_x__x__x>(bii);
        }
        else if (bii.___x_____xxxxx_x_xx__x_ == __xxx__x__xxx__x_x__x__x.____x___x_x___x___xxxxx_)
        {
			bii.___x_____xxxxx_x_xx__x_ = __xxx__x__xxx__x_x__x__x._xxxxx__x_x___x__xx____;
			connection.__xx_x__xx__xxx___xx_x__<__xxx__x__xxx__x_x__x__x>(bii);
        }

		connection.__xx_x__xxx___xx__x____();

        return brains.Count;
    }

	/// <summary>
	/// Returns a fresh list from the store with the static record appended when it is set, so
	/// callers may see that record twice if it was also stored.
	/// </summary>
	public List<__xxx__x__xxx__x_x__x__x> _x___xxxxx___x___xxxx_()
	{
		using var connection = __xxxx_x_x___xxxx_____x._xxx_x__x___x_x____x_x_x();

		var brains = connection.___xx___x_xxxxxx___xxx__<__xxx__x__xxx__x_x__x__x>();
		if (__xxx__x__xxx__x_x__x__x._x__xx_xx___xxxxx_____ != null)
		{
			brains.Add(__xxx__x__xxx__x_x__x__x._x__xx_xx___xxxxx_____);
		}

		return brains;
	}

	/// <summary>
	/// Chooses, in order, the static record, the first record with the fixed identifier, or the
	/// first record of the list. It returns null only when the static record is unset and the list
	/// is empty.
	/// </summary>
	public __xxx__x__xxx__x_x__x__x _x_xxx_______x__x_x()
	{
		if (__xxx__x__xxx__x_x__x__x._x__xx_xx___xxxxx_____ != null)
		{
			return __xxx__x__xxx__x_x__x__x._x__xx_xx___xxxxx_____;
		}

		var brains = _x___xxxxx___x___xxxx_();
		var shadowBrain = brains.FirstOrDefault(x => x.__________xx_x_x_ == __xxx__x__xxx__x_x__x__x._xxxx_x___x_x___x_x_x__x);
        if (shadowBrain is null && brains.Count > 0)
        {
			shadowBrain = brains[0];
        }
		return shadowBrain;
	}

	/// <summary>
	/// A name equal to the special constant maps straight to its fixed id without a lookup. Other
	/// names are searched in the cached user collection, and a duplicate name makes SingleOrDefault
	/// throw instead of returning false.
	/// </summary>
	public bool _x______xxx___x_x___x_(string userName, out Guid userId)
	{
		if (userName == ___x_xxx_xxxx_x_x__x_xxx._x__xx__x__x___xx__xx__)
		{
			userId = ___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx;
		}
		else
		{
			var user = ______x____xxxx_xxx__xxx.SingleOrDefault(x => x._x__x___xxx_xxxx___x_xxx == userName);
            if (user is null)
            {
				userId = Guid.Empty;
				return false;
			}
			userId = user._xx___xxx_x__x_x___xxxxx;
		}

		return true;
	}

	/// <summary>
	/// Matches on both name and owner, so the same name under another user does not match. This
	/// searches only the cached collection and never reloads it.
	/// </summary>
	public bool __xxxxxx_xxxx_x_x_xxx_x(Guid userId, string brainName, out Guid brainId)
	{
		var brain = _x_xx_xxxx__x_x_x_xx____.SingleOrDefault(x => x._x____xxx__xxxx_____xx__ == brainName && x._x______xx_____x___x___ == userId);
        if (brain is null)
        {
			brainId = Guid.Empty;
			return false;
		}
		brainId = brain._xxx_x_____x_xxxxxx;
		return true;
	}

	/// <summary>
	/// Throws for an id that is neither the special one nor found in the cached user collection, so
	/// callers get either a folder or an exception, never null.
	/// </summary>
	public string _xxxx___xxxxx___x__x_xx_(Guid userId)
	{
		string userFolder;
		if (userId == ___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx)
		{
			userFolder = ___x_xxx_xxxx_x_x__x_xxx._x__xx__x__x___xx__xx__;
		}
		else
		{
			var user = ______x____xxxx_xxx__xxx.SingleOrDefault(x => x._xx___xxx_x__x_x___xxxxx == userId);
			if (user is null)
			{
				throw new Exception(___xx___xx_x___xx__x_xx("åÝ\u0099¡¤\u00ADº©\u008D\u009EÑ\u009Eor`q<EEC\u0018", "f~Lzm ") + userId.ToString());
			}
			userFolder = user._x__x___xxx_xxxx___x_xxx;
		}
		return userFolder;
	}

	/// <summary>
	/// The throwing form of the lookup below, for callers that treat an unknown brain as an error.
	/// </summary>
	public string __xx___x__x___xx__x_(Guid userId, Guid brainId)
	{
        if (___x__x___xxx___xx______(userId, brainId, out string brainName))
        {
            return brainName;
        }

		throw new Exception(___xx___xx_x___xx__x_xx("", "") + $"{brainId}" + ___xx___xx_x___xx__x_xx("R\u0018îã®ÀïÆØ\u0091", "Ø\u001B£ÚbÊR") + $"{userId}");
	}

	/// <summary>
	/// A cache miss reloads the whole brain collection and retries once. Both conditions must hold,
	/// so a brain id under a different owner still returns false with an empty name.
	/// </summary>
	public bool ___x__x___xxx___xx______(Guid userId, Guid brainId, out string brainName)
	{
		var brain = _x_xx_xxxx__x_x_x_xx____.SingleOrDefault(x => x._xxx_x_____x_xxxxxx == brainId && x._x______xx_____x___x___ == userId);
        if (brain is not null)
        {
			brainName = brain._x____xxx__xxxx_____xx__;
			return true;
		}
		else
		{
			// The fresh list replaces the cached field, so later lookups in this class also see
			// newly added brains.
			using (var connection = __xxxx_x_x___xxxx_____x._xxx_x__x___x_x____x_x_x())
			{
				_x_xx_xxxx__x_x_x_xx____ = connection.___xx___x_xxxxxx___xxx__<_xxx_x_x____xxxxx__x>();
			}

			brain = _x_xx_xxxx__x_x_x_xx____.SingleOrDefault(x => x._xxx_x_____x_xxxxxx == brainId && x._x______xx_____x___x___ == userId);

            if (brain is not null)
            {
				brainName = brain._x____xxx__xxxx_____xx__;
				return true;
			}
			else
			{
				brainName = "";
				return false;
			}
		}
	}

	/// <summary>
	/// Builds a path object for the user and brain and resolves the user's privilege. The access
	/// entries considered are the user's own and those held through the user's parent ids.
	/// </summary>
	public _xxx____xx_____xx___x_ _x_______xx_x_x_xxxxx_(Guid userId, Guid brainId, bool useIdAsName)
	{
		string brainFileName;        
		// With useIdAsName the name lookup is skipped, so this branch never throws for an unknown
		// brain.
		if (useIdAsName)
        {
			brainFileName = brainId.ToString();
        }
		else
        {
			brainFileName = __xx___x__x___xx__x_(userId, brainId);
		}
		__x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__ privilege;  
		var parentBrainIds = new List<Guid>();
		var brainAccesses = _x______xxx_x__x_xx__xx.__xxx_____x_x_x__x_x___x(brainId);
		// The special user has no parent list. For any other user, Single throws when the user is
		// absent from the cache.
		if (userId != ___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx)
		{
			parentBrainIds = ______x____xxxx_xxx__xxx.Single(x => x._xx___xxx_x__x_x___xxxxx == userId).__x_________x_xx_x_xx_x_;
        }

		_xx__xxx_x_xx_x__xxx____? stubbedBrainAccess = null;
        // Selection keeps the strongest privilege: Owner stops the scan at once, ReadWrite
        // replaces a held ReadOnly, and otherwise the first match stays. For example, ReadOnly
        // through a parent followed by ReadWrite held directly ends as ReadWrite.
        foreach (var item in brainAccesses)
        {
            if (item._xxxxxxxx____xx___x__xx == userId || parentBrainIds.Contains(item._xxxxxxxx____xx___x__xx))
            {
                if (item._x_xxxxx_xx_x_x___x__xx_ == __x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__.Owner)
                {
					stubbedBrainAccess = item;
					break;
                }
                else
                {
                    if (stubbedBrainAccess is null)
                    {
                        stubbedBrainAccess = item;
                    }
                    else if (stubbedBrainAccess._x_xxxxx_xx_x_x___x__xx_ == __x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__.ReadOnly && item._x_xxxxx_xx_x_x___x__xx_ == __x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__.ReadWrite)
                    {
                        stubbedBrainAccess = item;
                    }
                }
            }
        }

		// No matching entry yields None instead of null.
		privilege = stubbedBrainAccess is null ? __x_xxxxx____xxxx_x_xx_.__x_x_xx____x_______xx__.None : stubbedBrainAccess._x_xxxxx_xx_x_x___x__xx_;

		return new(userId, _xxxx___xxxxx___x__x_xx_(userId), brainId, brainFileName, privilege, ___x_xxx_x__xxx_x_xx._xx__xxx___x_____xx__xx(userId), parentBrainIds);
	}

    /// <summary>
    /// Passes the login result's token, session key and two-factor flag, with true as the last
    /// argument.
    /// </summary>
    public void ___x____x_x_x___xx_xxx_x(_x_xxx_x_x_x__xx_xx__xx_.__xx__xxx_xx_xx____x__xx loginResult, Guid clientId, string sessionKey)
    {
		___xxx__xx__xxx___xx_(loginResult.AccountInfo, clientId, loginResult.AuthenticationTokenId, sessionKey, loginResult.IsTwoFactorAuthEnabled, true);
    }

    /// <summary>
    /// Same helper as above, but with an empty token, a null session key and false for both flags.
    /// </summary>
    public void __x__x_xx_x____x_xxx_x_(__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x____x__x_x_x_xxxxx_x accountInfo, Guid clientId)
    {
		___xxx__xx__xxx___xx_(accountInfo, clientId, Guid.Empty, null, false, false);
    }
}
