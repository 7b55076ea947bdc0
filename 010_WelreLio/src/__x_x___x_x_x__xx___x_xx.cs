/*
 * Keeps a per-scope, in-memory list of accounts alongside a database reached through short-lived
 * connections, and changes both together. Account creation and job-log creation retry an insert
 * under a rising number while SQLite reports a constraint error with a given message text.
 * Passwords are kept only as a hex-formatted SHA-256 hash of the input plus an extra field value,
 * and sign-in compares that hash with the cached one. Other methods pass shares, groups, exchange
 * settings and data exchange jobs through to the connection. Each of these ends with one finishing
 * call on the connection before it is disposed.
 */
namespace WelreLio
{
	namespace ___x__xx_xxx__x__xx_xx_
	{
		using System;
		using System.Collections.Generic;
		using System.Data;
		using System.IO;
		using System.Linq;
		using System.Security.Cryptography;
		using System.Text;
		using _x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx;
		using ___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x;
		using _x_x___xxx_xx___xxx__x_;
		using _x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x;
		using _x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x;
		using _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
		using Microsoft.Data.Sqlite;
		using Newtonsoft.Json;

		public partial class __x_x___x_x_x__xx___x_xx : IClientLogic
		{
		    /// <summary>
		    /// Every embedded text in the class goes through the string table decoder with its own
		    /// key, so the readable value exists only at run time.
		    /// </summary>
		    private static string __x_xxx_x___xxxxx_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

			#region Private

			/// <summary>
			/// Creates or updates a user's account within one scope, matching the cached list on
			/// scope ID and user ID; the password hash, key ID and the boolean flag are touched
			/// only when setPassword is true.
			/// </summary>
			private void _xx____x_x_x_xx_x_xx___(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xx_x___x_x___x__x__x___ user, System.Guid scopeId, System.Guid keyId, string password, bool setPassword)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					// SingleOrDefault throws if the cache holds two accounts for the same scope
					// and user, so that pair must stay unique.
					var account = _x___xx__xx__________x_.SingleOrDefault(cached => cached._______x_xx_____x_x__x_x == scopeId && cached._x__x____x_xxxx____xx__x == user.UserId);
					bool exists = (account != null);

					if (account == null)
					{
						// A new account's number starts at the current cache count and is raised
						// before each insert, so with 3 cached accounts the first try uses 4.
						account = new WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__
						{
							_______x_xx_____x_x__x_x = scopeId,
							_x__x____x_xxxx____xx__x = user.UserId,
							_xx_xxx_____xx__xx_x_xxx = _x___xx__xx__________x_.Count()
						};
					}

					if (setPassword)
					{
						// With setPassword false, an existing account keeps its old hash and a new
						// account gets none.
						string passwordHash = this._xxxx__xxx_xx_xxx______(password);
						account.__xxxxxxxx___x___x_x_x_x = (passwordHash);
						account._xx_____xx_____xxxxxxx_x = ( keyId);
						account._xx__x__x_x_x_xxx__xx = ( true);
					}
					// Profile fields are copied from the user on every call, for new and existing
					// accounts alike.
					account.__x___xxxxxxx___xxx____x = ( user.Username);
					account._____xxxxx___x_xxxx__x_x = ( user.FirstName);
					account.__xx_xxxxx_____x_xxxx___ = ( user.LastName);
					account._x___xxxx_x_x__x_xx_x = ( user.EmailAddress);
					account._x___xx_xx___x___xx__x_ = ( user.GroupIds);

					if (exists)
					{
						connection.__x_x_xxx_x__x_____x_xx_(account);
					}
					else
					{
						// If the insert fails with SQLite error 19 (a constraint violation) and
						// the message contains the decoded text, the number is raised and the
						// insert tried again, so 4 becomes 5. Any other error is thrown.
						while (true)
						{
							account._xx_xxx_____xx__xx_x_xxx++;

							var insertError = connection._____x__xx_x_x_xx_x___xx(account);
							if (insertError != null)
							{
								if (insertError.InnerException != null && insertError.InnerException is SqliteException)
								{
									var sqliteException = insertError.InnerException as SqliteException;
									if (sqliteException.SqliteErrorCode == 19 && sqliteException.Message.Contains(__x_xxx_x___xxxxx_("∑ý\u0094£¦\u001A<òî¦¾8 C", "ÀªAÒ¶ÅÉÎ")))
									{
										continue;
									}
								}
								throw insertError;
							}
							break;
						}
						// The account joins the cache only after an insert succeeds, so a thrown
						// error leaves the cache unchanged.
						this._x___xx__xx__________x_.Add(account);
					}

					connection.__x_x_x_x_xx_xx___xx_xx();
				}

				// Runs after the connection has been disposed, once the database work is done.
				this.__x_xx__x_x__x_x__x_x_x_();
			}
			/// <summary>
			/// Hashes the input with the extra field value appended, using UTF-8 and SHA-256. Each
			/// of the 32 hash bytes is formatted with the decoded format string and the parts are
			/// joined in order, so the same input always gives the same text.
			/// </summary>
			private string _xxxx__xxx_xx_xxx______(string input)
			{
				var sha256 = SHA256.Create();
				byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(input + __xx_x_x_xxx_xx__xx_x_x_));
				var builder = new StringBuilder();
				for (int i = 0; i < hash.Length; i++)
				{
					builder.Append(hash[i].ToString(__x_xxx_x___xxxxx_("£Ð", "qOUÅ\u0014/Í\u0005;")));
				}
				return builder.ToString();
			}
			#endregion
			#region Public
			#region Account
			/// <summary>
			/// Deletes an account as specified.
			/// </summary>
			public void _x__xxx___x__xx_xx_x____(WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__ ___x_______xx____xx____)
			{
				try
				{
					// A FileNotFoundException from this per-user call is ignored, so deletion goes
					// on to the folder and the record.
					this._xxx_x____x__xxxx_xxxxx.__x_xx_x___xxxxxx_x<_xxxx__x_xx___xxx_xxx___>()._x___x__x_x____x_x_xx___(___x_______xx____xx____._x__x____x_xxxx____xx__x);
				}
				catch (FileNotFoundException)
				{
				}
				// Deletes the account's folder under the base path with all its contents.
				// Directory.Delete throws if the folder is missing, and that happens before the
				// database row is removed.
				Directory.Delete(Path.Combine(this.___x___x_xx__xxxxxxxxx_._x_xxx_x_x___x__x_x_xxxx(), ___x_______xx____xx____.______xxx____xx_x_xxx), true);

				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{

					connection.__x_xxxxx_xx__xxx_xx(___x_______xx____xx____);
					connection.__x_x_x_x_xx_xx___xx_xx();
				}
				
				// Removes every cached account with the same ID, after the database change is
				// finished.
				this._x___xx__xx__________x_.RemoveAll(cached => cached._x_xxxx_xxx___x_x____x_x == ___x_______xx____xx____._x_xxxx_xxx___x_x____x_x);
			}
			public void _xx_x_x_x__x_x_xxxx__(System.Guid _____xxx_x_xx_x_______)
			{
				#region Update internal list.

				// Single throws unless exactly one cached account has this ID. The flag is cleared
				// on the cached object itself, so the cache and the row match after the update.
				var account = _x___xx__xx__________x_.Single(cached => cached._x_xxxx_xxx___x_x____x_x == _____xxx_x_xx_x_______);

				#endregion

				#region Database

				account._xx__x__x_x_x_xxx__xx = false;

				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					connection.__x_x_xxx_x__x_____x_xx_(account);
					connection.__x_x_x_x_xx_xx___xx_xx();
				}
				#endregion
			}
			/// <summary>
			/// Checks if the username or e-mail address and the password match a cached
			/// account. Returns true and outputs the user ID if the password is correct,
			/// otherwise returns false and outputs an error message.
			/// </summary>
			public bool _____x_xxx_xx_xxx_x__x(string ____x_xx___xx__xx_x, string _xx___xx_xxx_x_xxxxxx_x, System.Guid _xxx_x_xx_x__xxxx__xxx_x, out string _xxx__xxx_xx_xxxx____xx, out System.Guid __xxxxxx_xxxxx_x_xx_x__)
			{
				// Matches on scope, then on username or e-mail address, ignoring case under the
				// invariant culture. SingleOrDefault throws if one login text matches two accounts
				// in the scope.
				var account = _x___xx__xx__________x_.SingleOrDefault(cached => cached._______x_xx_____x_x__x_x == _xxx_x_xx_x__xxxx__xxx_x && (cached.__x___xxxxxxx___xxx____x.Equals(____x_xx___xx__xx_x, StringComparison.InvariantCultureIgnoreCase) || cached._x___xxxx_x_x__x_xx_x.Equals(____x_xx___xx__xx_x, StringComparison.InvariantCultureIgnoreCase)));

				var passwordMatches = false;

				if (account != null)
				{
					string passwordHash = this._xxxx__xxx_xx_xxx______(_xx___xx_xxx_x_xxxxxx_x);

					// Hashes the supplied password the same way as when it was stored and compares
					// the strings exactly. An account with no stored hash never matches.
					if (account.__xxxxxxxx___x___x_x_x_x == passwordHash)
					{
						passwordMatches = (true);
					}
				}

				if (passwordMatches)
				{
					#region Update database and cached values

					// A successful sign-in sets the flag to true in the cache and in the database.
					account._xx__x__x_x_x_xxx__xx = true;

					using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
					{
						connection.__x_x_xxx_x__x_____x_xx_(account);
						connection.__x_x_x_x_xx_xx___xx_xx();
					}
					#endregion

					_xxx__xxx_xx_xxxx____xx = (null);
					__xxxxxx_xxxxx_x_xx_x__ = account._x__x____x_xxxx____xx__x;
					return (true);
				}
				else
				{
					// On failure the message comes from the text lookup with a decoded key, and
					// the user ID is Guid.Empty. An unknown login and a wrong password give the
					// same result.
					_xxx__xxx_xx_xxxx____xx = (WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(__x_xxx_x___xxxxx_("MyvrJK\u001Dv./&8s\"\n\u001B\u0015åã", "Ç44Øï1·þ_"), 0, false));
					__xxxxxx_xxxxx_x_xx_x__ = (Guid.Empty);
					return (false);
				}
			}
			#endregion
			#region Groups
			/// <summary>
			/// Sets the groups to which users belong.
			/// </summary>
			public void _____xx_____xxxx_xxxxx__(System.Guid ____x_x_x______xx_xxxxxx, System.Guid __x__xx____xx__xxx__)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					// Passes both IDs straight to the connection. No cached state is changed here.
					connection._xx_xx___xxx__xx_x__x_x_(____x_x_x______xx_xxxxxx, __x__xx____xx__xxx__);
					connection.__x_x_x_x_xx_xx___xx_xx();
				}
			}
			public List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.__x_____x___xxxx___x__xx> __x_x_xx_x_x_xx__x__xxx_(System.Guid __xx___x_xx_xxx_xxx_x__x)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					// The list is built by the connection call, and the connection is disposed
					// when the method returns.
					return connection._xx_x__xx____x______xx_(__xx___x_xx_xxx_xxx_x__x);
				}
			}
			#endregion
			#region Shares
			public WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x _xxx_x_x_xxxx_xx__x_xx_(string ____x____xx____xx___xxxx, string value)
			{
				// The share is built by the static factory from the two strings, inserted, and the
				// same instance is returned to the caller.
				var share = WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x._xx__x_xx_x_xx_xx__xx_x(____x____xx____xx___xxxx, value);
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					connection._xx_x_x_______x_x____x(share);
					connection.__x_x_x_x_xx_xx___xx_xx();
				}
				return share;
			}
			public void ___xx_xx_xxx_x_x_x__x_xx(WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x _____xx_xx__x_x___xxxxxx)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					connection.__x_x_xxx_x__x_____x_xx_(_____xx_xx__x_x___xxxxxx);
					connection.__x_x_x_x_xx_xx___xx_xx();
				}
			}
			public void ___x_xx_x_xx__x_x_x____(System.Guid __xxx__x__xxx__xxx_xx___)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					// Deletes the share record by ID through the generic delete for the share
					// type.
					connection.__x_xxxxx_xx__xxx_xx<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._xxx__x_xxxx__x_x_xx___x>(__xxx__x__xxx__xxx_xx___);
					connection.__x_x_x_x_xx_xx___xx_xx();
				}
			}
			#region Undeclared Share Members
			public List<System.Guid> __x____xx_xx____x__x__(System.Guid _xxxx_x_x_xx__xxxxx_xxx_, System.Guid ____xxxx_xxx__x_xxxx_x__)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					var link = connection._xxxxx_xx______xxx__xxx(_xxxx_x_x_xx__xxxxx_xxx_, ____xxxx_xxx__x_xxxx_x__);
					// Returns the link's ID list, or null when no link exists for the two IDs.
					// Callers must tell null apart from an empty list.
					return (link != null ? link._x_x_xxx_x_x___x__xxxx_ : null);
				}
			}
			public void __xxxxxxx_x_xxxx___xx___(System.Guid ____xxxx___xxxx___, System.Guid ___x_xx___x_x_x_x__xx, List<System.Guid> __xxx___xxx__x__xx_xxx_)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					connection._x_x_xxxxxxx_xxxxxx__xx_(____xxxx___xxxx___, ___x_xx___x_x_x_x__xx, __xxx___xxx__x__xx_xxx_);
					connection.__x_x_x_x_xx_xx___xx_xx();
				}
			}
			#endregion
			#endregion
			#region Exchange Service
			public void ____xxx_x_x_x_x_x_x_x_(WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x ______x_xx_x_xxx____x)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					// The setting is written to the database first and added to the in-memory list
					// only if that call does not throw.
					connection.__x__xxx____xx___xxx__x_(______x_xx_x_xxx____x.__x_xxx__x_x_x_____x___, ______x_xx_x_xxx____x.___xx_xxxxx__x_x__xxxx_);
					connection.__x_x_x_x_xx_xx___xx_xx();
				}

				this._x_xx_x_______x_x_x_xxxx.Add(______x_xx_x_xxx____x);
			}
			public void _xxxxxx_x____x___xx___x_(WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x _xx___x_x_xx___xxxx_x_x_)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					connection.__x__x__xxx___x____x_xx(_xx___x_x_xx___xxxx_x_x_.__x_xxx__x_x_x_____x___, _xx___x_x_xx___xxxx_x_x_.___xx_xxxxx__x_x__xxxx_);
					connection.__x_x_x_x_xx_xx___xx_xx();
				}

				// Removes every cached setting whose two key fields both equal the given
				// setting's.
				this._x_xx_x_______x_x_x_xxxx.RemoveAll(setting => setting.__x_xxx__x_x_x_____x___ == _xx___x_x_xx___xxxx_x_x_.__x_xxx__x_x_x_____x___ && setting.___xx_xxxxx__x_x__xxxx_ == _xx___x_x_xx___xxxx_x_x_.___xx_xxxxx__x_x__xxxx_);
			}
			public void __x_xx___x_xxx___x__x_xx(WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.IDataExchangeJob _x_x_x_xxx_x__x_xx___x_x)
			{
				using (var connection = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
				{
					var jobLogs = connection.__x_xxxxx_xxx_xxxx____x_<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x_xxx_xx_x_xxxxx_xx_>();
					// A job whose ID and second field already appear together in a log entry is
					// refused with an exception before anything is written.
					if (jobLogs.Any(entry => entry._x_________xx_____xxx___ == ((IDataExchangeLoggable)_x_x_x_xxx_x__x_xx___x_x).__x_xxx___xxx__x________ && entry.___x__x___xxx_xx_x_xx__ == _x_x_x_xxx_x__x_xx___x_x.____xx__x__xx_x__x_x__xx))
					{
						throw new Exception(__x_xxx_x___xxxxx_("PvHMAB\u007F6*;7@\u0006\u0002\u0007\u0019âîè¸úÞÄÇÏ±", "U¿1Ì©\u008B¼¢]í"));
					}

					var logEntry = WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x_xxx_xx_x_xxxxx_xx_._x_xxx__xx_x__xxxxx_____(((IDataExchangeLoggable)_x_x_x_xxx_x__x_xx___x_x).__x_xxx___xxx__x________, _x_x_x_xxx_x__x_xx___x_x.____xx__x__xx_x__x_x__xx);
					// The number starts at 1, or at the highest logged number plus 1, and the loop
					// raises it before each insert. With a highest number of 7, the first insert
					// tries 9. With no entries, it tries 2.
					logEntry._xxxx__xxxx__x___x_ = 1;
					if (jobLogs.Count > 0)
					{
						logEntry._xxxx__xxxx__x___x_ = (jobLogs.Max(entry => entry._xxxx__xxxx__x___x_) + 1);
					}

					while (true)
					{
						logEntry._xxxx__xxxx__x___x_++;

						// Uses the same retry rule as account creation: error 19 with the decoded
						// text means try the next number.
						var insertError = connection._____x__xx_x_x_xx_x___xx(logEntry);
						if (insertError != null)
						{
							if (insertError.InnerException != null && insertError.InnerException is SqliteException)
							{
								var sqliteException = insertError.InnerException as SqliteException;
								if (sqliteException.SqliteErrorCode == 19 && sqliteException.Message.Contains(__x_xxx_x___xxxxx_("<êäñõÖëÂÖ×«¿ý\u0098\u0093\u0089\u0086\u0098¶`u", "")))
								{
									continue;
								}
							}
							throw insertError;
						}
						break;
					}

					// Ensures a link record for the job. It is inserted if missing, and updated
					// only when its stored value differs from the job's.
					WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_ jobLink = ____x___x_xxxx____xx__x_._x___xxxx___x_xxx__x_xxx(((IDataExchangeLoggable)_x_x_x_xxx_x__x_xx___x_x).__x_xxx___xxx__x________, _x_x_x_xxx_x__x_xx___x_x.__xx_x____x_xx__xxx__x.___xx_xxxxx__x_x__xxxx_);
					if (jobLink == null)
					{
						jobLink = (new WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_(((IDataExchangeLoggable)_x_x_x_xxx_x__x_xx___x_x).__x_xxx___xxx__x________, _x_x_x_xxx_x__x_xx___x_x.__xx_x____x_xx__xxx__x.___xx_xxxxx__x_x__xxxx_, _x_x_x_xxx_x__x_xx___x_x.__xx_x____x_xx__xxx__x._xx_x_xx__x___xx__xxxx_));
						connection._xx_x_x_______x_x____x(jobLink);
					}
					else if (jobLink._x__x__x__x__xx_x____xx != _x_x_x_xxx_x__x_xx___x_x.__xx_x____x_xx__xxx__x._xx_x_xx__x___xx__xxxx_)
					{
						jobLink._x__x__x__x__xx_x____xx = (_x_x_x_xxx_x__x_xx___x_x.__xx_x____x_xx__xxx__x._xx_x_xx__x___xx__xxxx_);
						connection.__x_x_xxx_x__x_____x_xx_(jobLink);
					}

					// Ensures an account record exists under the job's ID, marked with the
					// job-type account value.
					var jobAccount = connection._xxx_x__xxx___xxx_____<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._x__x____xxxx__x_xx_x_xx>(((IDataExchangeLoggable)_x_x_x_xxx_x__x_xx___x_x).__x_xxx___xxx__x________);
					if (jobAccount == null)
					{
						jobAccount = (new WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_._x__x____xxxx__x_xx_x_xx()
						{
							_x_xxxx_xxx___x_x____x_x = ((IDataExchangeLoggable)_x_x_x_xxx_x__x_xx___x_x).__x_xxx___xxx__x________,
							__x__x_xx_x_xx_____xx = (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____.EnsureJobTypeAccountExists),
						});
						connection._xx_x_x_______x_x____x(jobAccount);
					}

					// One finishing call covers the log entry, the link and the account record
					// written above.
					connection.__x_x_x_x_xx_xx___xx_xx();
				}

				// The cast to the generic type throws if the returned object is of another type. A
				// false result from the check raises an exception after the database work has
				// already finished.
				if (!((__xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>)this.___xxx_x____x_xx_x__x___.___xx__xx_xxxx__x___x___(_x_x_x_xxx_x__x_xx___x_x.__xx_x____x_xx__xxx__x))._xxx__x_xxxx__xxxxxx_xx())
				{
					throw new Exception(__x_xxx_x___xxxxx_("", "Á=D\u0006\u009Fk*ò\n+ð"));
				}

				// Passes the job's inner object on only after the check has passed.
				this._x__xxxxx___xx_xx_xx_xx.__xx_x_x_xxxxx_xx____xxx(_x_x_x_xxx_x__x_xx___x_x.__xx_x____x_xx__xxx__x);
			}
			#endregion
			#endregion
		}
	}
}
