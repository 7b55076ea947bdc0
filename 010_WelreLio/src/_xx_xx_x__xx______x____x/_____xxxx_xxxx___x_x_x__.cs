/*
 * Exports database records to per-brain access files and per-user files, seeds a default host row,
 * and maps between user or brain names and their ids. Each database method opens its own
 * connection from _xxx__xxx_xx_x___x__xx_x.______xxx_xxx_xx_xxx__x() and disposes it when done.
 * Name and id lookups search the cached lists __xx__xx_x_x____x_xx_xxx (users) and
 * __x_xxxxxxxx_x___xxx__ (brains). The brain cache is reloaded from the database only when a
 * lookup in _xxxx__x__x____x____ misses. The access level a user has on a brain comes from the
 * access rows that match the user's id or any of the user's group ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._xx___xx_xx__x___xx_x__x_.___xxxx_xx_x_x_x_x____;
using WelreLio._xx___xx_xx__x___xx_x__x_._x_x_xx__x___x_xx_xx_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx;
using WelreLio._xx_xx_x__xx______x____x._xx___x_xxx___x__xxx___x;
using WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio.Core._____xxxx____xx_xx___x_._x_xx____xx___x_x_x_.____x_xxxxx___xx_xxxxx__x;
using WelreLio.Core._x______xxx____x___xxx_.___x__x__x_____x_x_x.___xxx____xxx_x___x__x.____x___xxxxx__x__x_____x_x;
using WelreLio.Data.Sqlite._____x_x__x_x_xxxx.__x__xx_x__xx__xxx__x.____xxx_x_xx__xx_x__x_xx___;
using WelreLio.Data._x_x_xxx___x_x___x_.____xx_x_x_x_x_x__xx_.___x_x_xx__x__x_x___.___x_x___x_x__xx_x__x_;
using WelreLio.Sys;

namespace WelreLio._xx_xx_x__xx______x____x
{
	public partial class _____xxxx_xxxx___x_x_x__
	{
	    /// <summary>
	    /// Every literal message and the default host name below pass through
	    /// EncodedStringTable.Decode with their paired key before use.
	    /// </summary>
	    private static string _x_x__xx_x_x_xxx__x___(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Each brain and each user sits in its own try block, so a failure on one record is logged
		/// and the loop moves on to the next one.
		/// </summary>
		public void __x_xx__x_x____x_x_x__xx()
		{
			using (__x___xxx____x__xx_____ connection = _xxx__xxx_xx_x___x__xx_x.______xxx_xxx_xx_xxx__x())
			{
				foreach (___xx____x__xx__xxxxxxxx brain in connection.__x_xxx_x__x___x__xxxx__<___xx____x__xx__xxxxxxxx>())
				{
					try
					{
						string userName = _xx___x__x__xx_xxx__xx_x(brain._xx__x_xx_xxxxxx__x);
						// This throws when the brain is in neither the cache nor the database; the
						// catch below logs it and skips the brain.
						string brainName = _xx_x__x_____xxx_x_x__(brain._xx__x_xx_xxxxxx__x, brain._x___x_____x_xxx_xxx___x);
						// The info is built with the fixed level __xxx___xxx__xxxx_x_x___ and a
						// true flag; brains whose _____x____xx___x__x_xx_ is set get no access
						// file.
						_x_x______x_x__xx_xxx__ brainInfo = new _x_x______x_x__xx_xxx__(brain._xx__x_xx_xxxxxx__x, userName, brain._x___x_____x_xxx_xxx___x, brainName, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x.__xxx___xxx__xxxx_x_x___, true);
						if (brainInfo._____x____xx___x__x_xx_)
						{
							continue;
						}
						string accessFilePath = Path.Combine(___x__xxxx___xx_xxx__x__._xxx___x___xxxxxxx_xxxxx(brainInfo), _x_x_x___x__xxxxx______._x_x__xx__xxxxx_xx____x_);
						_x_x_x___x__xxxxx______ accessFile = new _x_x_x___x__xxxxx______();
						accessFile.BrainId = brain._x___x_____x_xxx_xxx___x;
						// Each access row stores the integer value of its level under the row's
						// __x_____xxx__x_x__x_x_ id.
						foreach (_xxx_xxx___x__x_x_____x access in connection.___xxxxxxx_x___xxx_x___x(brain._x___x_____x_xxx_xxx___x))
						{
							accessFile.BrainAccess[access.__x_____xxx__x_x__x_x_] = (int)access.___x_____x____x__xx___xx;
						}
						// The brain's directory is never created here, so a brain without an
						// existing directory is skipped silently and gets no file.
						if (Directory.Exists(Path.GetDirectoryName(accessFilePath)))
						{
							File.WriteAllText(accessFilePath, _x____x_xxx_____x_xxxx_.____x_x_xx___xxx__x_x___(accessFile));
						}
					}
					catch (Exception ex)
					{
						// Log code 592 identifies brain export failures; the message includes the
						// brain id and the exception text.
						__xxx__x_xx___x___xx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x__xx_x_x_xxx__x___("¨\u009E×\u009B~nqkV@_Y\u001E2- z\u0002\t\u001A\u0011\u0015ð«åñÉËË\u0095È±³¸¶¸Æ\u0099\u009BÛtxxlz\u0006@QO#i46*\u0004L\u0015\u0015ó¨ìúôÁÅÆû²¦§»ü", "") + string.Format("{0}", (object)brain._x___x_____x_xxx_xxx___x) + _x_x__xx_x_x_xxx__x___("ËÌ", "ËÔìX¨Ëf") + string.Format("{0}", (object)ex), Array.Empty<object>()), 592);
					}
				}
				foreach (_xx_xx__x_x__x_xx_x___ user in connection.__x_xxx_x__x___x__xxxx__<_xx_xx__x_x__x_xx_x___>())
				{
					try
					{
						// Path = root from ___xx___x_xxx_x__x_x__x_() + the user's
						// ______x__xxx__xx__xx_xxx value + a constant file name.
						string userFilePath = Path.Combine(Path.Combine(_____xx___xx_x_x_______.___xx___x_xxx_x__x_x__x_(), user.______x__xxx__xx__xx_xxx), _xx__x_x_x_xxx__xx___x__._______xxx_x_x_xxxx___);
						_xx__x_x_x_xxx__xx___x__ userFile = new _xx__x_x_x_xxx__xx___x__();
						userFile.UserId = user._x_x_____xx______x_____;
						userFile.Username = user.__xx_xxx_x_____xx_xxx__;
						userFile.EmailAddress = user._xxxxx______x__xxxx__x;
						userFile.FirstName = user._______x_x__x__xx______x;
						userFile.LastName = user.____xx_x_xxxx_x__x_xx__;
						// Unlike the brain export, missing directories are created;
						// CreateDirectory does nothing when the directory already exists.
						Directory.CreateDirectory(Path.GetDirectoryName(userFilePath));
						File.WriteAllText(userFilePath, _x____x_xxx_____x_xxxx_.____x_x_xx___xxx__x_x___(userFile));
					}
					catch (Exception ex)
					{
						// Log code 618 marks user export failures, with the user id and exception
						// text in the message.
						__xxx__x_xx___x___xx___._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x__xx_x_x_xxx__x___("", "²ôê\u00A0BS·U") + string.Format("{0}", (object)user._x_x_____xx______x_____) + _x_x__xx_x_x_xxx__x___("§°", "5èJ!ú\u0087\u0005rJÀ)r\u0012") + string.Format("{0}", (object)ex), Array.Empty<object>()), 618);
					}
				}
			}
		}

		/// <summary>
		/// Ensures a default host row exists and is set to __x_x_xx___x_xx_x_x___xx, then returns
		/// how many hosts were read before any insert. Example: an empty table gets one new host
		/// and the method returns 0. SingleOrDefault throws if more than one row carries the
		/// default marker.
		/// </summary>
		public int __xxx___x___________x_x_()
		{
			using (__x___xxx____x__xx_____ connection = _xxx__xxx_xx_x___x__xx_x.______xxx_xxx_xx_xxx__x())
			{
				List<_x_x_x___x_x_xx__xx_> hosts = connection.__x_xxx_x__x___x__xxxx__<_x_x_x___x_x_xx__xx_>();
				_x_x_x___x_x_xx__xx_ defaultHost = hosts.SingleOrDefault((_x_x_x___x_x_xx__xx_ host) => host._x_x__x_x__xx_x___xxxxx == _x_x_x___x_x_xx__xx_.__x__xxx_x_____xx_x_xx__);
				if (defaultHost == null)
				{
					_x_x_x___x_x_xx__xx_ newHost = new _x_x_x___x_x_xx__xx_
					{
						__x__x_x_xx_xxx_x_x_____ = _x_x__xx_x_x_xxx__x___("7\u0002\u0014:\rçäú»áÅßÂÚ", ""),
						_x_x__x_x__xx_x___xxxxx = _x_x_x___x_x_xx__xx_.__x__xxx_x_____xx_x_xx__,
						________x__xx_x___x_x___ = _x_x_x___x_x_xx__xx_.__x_x_xx___x_xx_x_x___xx
					};
					// The new host is inserted but not added to hosts, so it is not part of the
					// returned count.
					connection.__x__xx_x____xxxxxx_x_xx(newHost);
				}
				else if (defaultHost.________x__xx_x___x_x___ == _x_x_x___x_x_xx__xx_.__xxx___xxx__xxxx_x_x___)
				{
					defaultHost.________x__xx_x___x_x___ = _x_x_x___x_x_xx__xx_.__x_x_xx___x_xx_x_x___xx;
					// Only a default host at __xxx___xxx__xxxx_x_x___ is switched; a default host
					// at any other value is left unchanged.
					connection.____x_____x_xxx_________(defaultHost);
				}
				// Called on all three paths, after any insert or update and before the count is
				// returned.
				connection._x_xx_x____xx_x___xxx();
				return hosts.Count;
			}
		}

		/// <summary>
		/// Returns the database hosts, with the static _x___xx_x_xx__x_xxxxxxx host appended last
		/// when it is set.
		/// </summary>
		public List<_x_x_x___x_x_xx__xx_> _x__xx__xxxxx___xxxx_()
		{
			using (__x___xxx____x__xx_____ connection = _xxx__xxx_xx_x___x__xx_x.______xxx_xxx_xx_xxx__x())
			{
				List<_x_x_x___x_x_xx__xx_> hosts = connection.__x_xxx_x__x___x__xxxx__<_x_x_x___x_x_xx__xx_>();
				if (_x_x_x___x_x_xx__xx_._x___xx_x_xx__x_xxxxxxx != null)
				{
					hosts.Add(_x_x_x___x_x_xx__xx_._x___xx_x_xx__x_xxxxxxx);
				}
				return hosts;
			}
		}

		/// <summary>
		/// Order of preference: the static host, then the first host with the default marker, then
		/// the first host in the list; null when there are no hosts at all.
		/// </summary>
		public _x_x_x___x_x_xx__xx_ __x___xx__x_xxx_x()
		{
			if (_x_x_x___x_x_xx__xx_._x___xx_x_xx__x_xxxxxxx != null)
			{
				return _x_x_x___x_x_xx__xx_._x___xx_x_xx__x_xxxxxxx;
			}
			List<_x_x_x___x_x_xx__xx_> hosts = _x__xx__xxxxx___xxxx_();
			_x_x_x___x_x_xx__xx_ host = hosts.FirstOrDefault((_x_x_x___x_x_xx__xx_ candidate) => candidate._x_x__x_x__xx_x___xxxxx == _x_x_x___x_x_xx__xx_.__x__xxx_x_____xx_x_xx__);
			if (host == null && hosts.Count > 0)
			{
				host = hosts[0];
			}
			return host;
		}

		/// <summary>
		/// The reserved name maps to the reserved id without a cache search. Any other name is
		/// looked up only in the cached user list; an unknown name returns false with Guid.Empty,
		/// and a duplicate name makes SingleOrDefault throw.
		/// </summary>
		public bool _x_xx__xxxx__xx_xx____(string userName, out Guid userId)
		{
			if (userName == _xx_xx__x_x__x_xx_x___._x__x___x_xx_x_xx_x_xx__)
			{
				userId = _xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__;
			}
			else
			{
				_xx_xx__x_x__x_xx_x___ user = __xx__xx_x_x____x_xx_xxx.SingleOrDefault((_xx_xx__x_x__x_xx_x___ candidate) => candidate.______x__xxx__xx__xx_xxx == userName);
				if (user == null)
				{
					userId = Guid.Empty;
					return false;
				}
				userId = user._x_x_____xx______x_____;
			}
			return true;
		}

		/// <summary>
		/// Needs both the name and the owning user id to match; this searches only the cache and
		/// never reloads it.
		/// </summary>
		public bool _xxxxxx_x_x_xxxx____xx_x(Guid userId, string brainName, out Guid brainId)
		{
			___xx____x__xx__xxxxxxxx brain = __x_xxxxxxxx_x___xxx__.SingleOrDefault((___xx____x__xx__xxxxxxxx candidate) => candidate.__xx__xx___xx____xxx_x_ == brainName && candidate._xx__x_xx_xxxxxx__x == userId);
			if (brain == null)
			{
				brainId = Guid.Empty;
				return false;
			}
			brainId = brain._x___x_____x_xxx_xxx___x;
			return true;
		}

		/// <summary>
		/// The reverse of _x_xx__xxxx__xx_xx____: the reserved id gives the reserved name, and an
		/// id missing from the cache throws with the id appended to the message.
		/// </summary>
		public string _xx___x__x__xx_xxx__xx_x(Guid userId)
		{
			string userName;
			if (userId == _xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__)
			{
				userName = _xx_xx__x_x__x_xx_x___._x__x___x_xx_x_xx_x_xx__;
			}
			else
			{
				_xx_xx__x_x__x_xx_x___ user = __xx__xx_x_x____x_xx_xxx.SingleOrDefault((_xx_xx__x_x__x_xx_x___ candidate) => candidate._x_x_____xx______x_____ == userId);
				if (user == null)
				{
					string message = _x_x__xx_x_x_xxx__x___("", "¡ûcÅûô¶4\u0081o");
					Guid id = userId;
					throw new Exception(message + id.ToString());
				}
				userName = user.______x__xxx__xx__xx_xxx;
			}
			return userName;
		}

		/// <summary>
		/// Throws with both the brain id and the user id in the message when _xxxx__x__x____x____
		/// finds no match even after reloading.
		/// </summary>
		public string _xx_x__x_____xxx_x_x__(Guid userId, Guid brainId)
		{
			string brainName;
			if (_xxxx__x__x____x____(userId, brainId, out brainName))
			{
				return brainName;
			}
			throw new Exception(_x_x__xx_x_x_xxx__x___(" \u000C\u001D\u0017çí°ãñ\u0085ÊÚÔ¥è¤³¤Ä\u008D\u009D\u008B!J}wtJ\u000B", "r\u001FË\t¬a]lÖ") + string.Format("{0}", (object)brainId) + _x_x__xx_x_x_xxx__x___("\u00ADõõÆ\u0089åÄÛ·ì", "") + string.Format("{0}", (object)userId));
		}

		/// <summary>
		/// On a cache miss the whole brain list is reread from the database into the shared field
		/// and the search is retried once. brainName is set to "" when both searches fail.
		/// </summary>
		public bool _xxxx__x__x____x____(Guid userId, Guid brainId, out string brainName)
		{
			___xx____x__xx__xxxxxxxx brain = __x_xxxxxxxx_x___xxx__.SingleOrDefault((___xx____x__xx__xxxxxxxx candidate) => candidate._x___x_____x_xxx_xxx___x == brainId && candidate._xx__x_xx_xxxxxx__x == userId);
			if (brain != null)
			{
				brainName = brain.__xx__xx___xx____xxx_x_;
				return true;
			}
			using (__x___xxx____x__xx_____ connection = _xxx__xxx_xx_x___x__xx_x.______xxx_xxx_xx_xxx__x())
			{
				__x_xxxxxxxx_x___xxx__ = connection.__x_xxx_x__x___x__xxxx__<___xx____x__xx__xxxxxxxx>();
			}
			brain = __x_xxxxxxxx_x___xxx__.SingleOrDefault((___xx____x__xx__xxxxxxxx candidate) => candidate._x___x_____x_xxx_xxx___x == brainId && candidate._xx__x_xx_xxxxxx__x == userId);
			if (brain != null)
			{
				brainName = brain.__xx__xx___xx____xxx_x_;
				return true;
			}
			brainName = "";
			return false;
		}

		/// <summary>
		/// With useIdAsName set, the brain id string becomes the name and the name lookup, with its
		/// throw, is skipped.
		/// </summary>
		public _x_x______x_x__xx_xxx__ ___x_x__xx__xxx_xx_xx__(Guid userId, Guid brainId, bool useIdAsName)
		{
			string brainName;
			if (useIdAsName)
			{
				brainName = brainId.ToString();
			}
			else
			{
				brainName = _xx_x__x_____xxx_x_x__(userId, brainId);
			}
			_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x accessLevel;
			List<Guid> groupIds = new List<Guid>();
			using (__x___xxx____x__xx_____ connection = _xxx__xxx_xx_x___x__xx_x.______xxx_xxx_xx_xxx__x())
			{
				// Runs before the access rows are read for the brain.
				connection.___x______x_x__xxxx____(brainId, userId);
				List<_xxx_xxx___x__x_x_____x> accesses = connection.___xxxxxxx_x___xxx_x___x(brainId);
				if (userId != _xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__)
				{
					// Single throws if the user is not in the cache; the reserved user keeps an
					// empty group list.
					groupIds = __xx__xx_x_x____x_xx_xxx.Single((_xx_xx__x_x__x_xx_x___ candidate) => candidate._x_x_____xx______x_____ == userId).___x_xx_x_xx_xxxxx_xxx_x;
				}
				_xxx_xxx___x__x_x_____x bestAccess = null;
				// A matching row at ____xx______x_xxxx wins at once. Otherwise the first matching
				// row is kept and replaced only when it is __x__x_xx___x_xx_x_x___ and a later row
				// is _x_xx_xx_x_xxx_. Example: rows [__x__x_xx___x_xx_x_x___, _x_xx_xx_x_xxx_]
				// pick the second row; in the reverse order the first row stays.
				foreach (_xxx_xxx___x__x_x_____x access in accesses)
				{
					if (access.__x_____xxx__x_x__x_x_ == userId || groupIds.Contains(access.__x_____xxx__x_x__x_x_))
					{
						if (access.___x_____x____x__xx___xx == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x.____xx______x_xxxx)
						{
							bestAccess = access;
							break;
						}
						if (bestAccess == null)
						{
							bestAccess = access;
						}
						else if (bestAccess.___x_____x____x__xx___xx == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x.__x__x_xx___x_xx_x_x___ && access.___x_____x____x__xx___xx == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x._x_xx_xx_x_xxx_)
						{
							bestAccess = access;
						}
					}
				}
				// With no row for the user or any of the user's groups, the level falls back to
				// __xxx___xxx__xxxx_x_x___.
				accessLevel = ((bestAccess != null) ? bestAccess.___x_____x____x__xx___xx : _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x.__xxx___xxx__xxxx_x_x___);
			}
			return new _x_x______x_x__xx_xxx__(userId, _xx___x__x__xx_xxx__xx_x(userId), brainId, brainName, accessLevel, _xx_x___x___xxx_x_x_x__.____xxxx_x__xx_x_xxxxx_x, groupIds);
		}

		/// <summary>
		/// Passes the login's account info and token id, the details, and true on to
		/// _xx_x_xx____x_____x_xxxx.
		/// </summary>
		public void ___xxxxxx__xx_xx__x_x(___x_______xx_x_______x_ login, Guid localId, string details)
		{
			_xx_x_xx____x_____x_xxxx(login.AccountInfo, localId, login.AuthenticationTokenId, details, true);
		}

		/// <summary>
		/// Same target as ___xxxxxx__xx_xx__x_x, but with Guid.Empty as the token, null details and
		/// false.
		/// </summary>
		public void ___xxx____x_x_x_xx_x_(___xx_xxxx______xxxx___x accountInfo, Guid localId)
		{
			_xx_x_xx____x_____x_xxxx(accountInfo, localId, Guid.Empty, null, false);
		}
	}
}
