/*
 * Keeps local user accounts and named items per owner, and answers lookups from in-memory lists:
 * name to ID and back, each user's access scope on a parent, and login checks. Writes open a
 * database session from a factory, make the change and call the session's commit method before the
 * session is disposed. One fixed ID/name pair is answered directly and never looked up in the
 * account list. Passwords are stored as salted SHA-256 hex-style strings, and logins are checked
 * by comparing those strings. New accounts join the in-memory list only after an insert succeeds,
 * and a successful save ends with a node-state refresh call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._x__xx_____x____xx_xx_x_._xx_xx__xx____x_xxxxx_xx;
using WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_;
using DbSession = WelreLio._x__xx_____x____xx_xx_x_._xx_xx__xx____x_xxxxx_xx.___xx_x___xx___xxxx__xx;
using AccountInfo = WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_;
using AllowProInfo = WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.___xx_x__xx__x__xxx___x_;
using AccessScope = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xxx_xxx__x_x_x_x_;

namespace WelreLio._x__xx_____x____xx_xx_x_
{
    //implement handling client registration and authentication via storing data in local CalsaVia DB
    public partial class _xxxxxx___x_xx_xx__x___ : IClientLogic
    {
        /// <summary>
        /// Name matching is exact and case-sensitive, and the fixed name maps straight to its fixed
        /// ID. SingleOrDefault throws if two cached accounts share the name. With no match, the
        /// result is false and userId is Guid.Empty.
        /// </summary>
        public bool __xxxx_x_xx_x_xx___xx_x_ (string name, out Guid userId)
        {
            //Try getting user ID by a name
            if (name == AccountInfo._x__x__xx____x_xx__xxxx)
                userId = AccountInfo.__x__xxx_x__x___x__xxx_x;
            else
            {
                AccountInfo? account = __xx_x_xx____xx___x___xx.SingleOrDefault
                (
                    cached => cached._x______x__x_xx_xxxx_ == name
                );
                if (account == null)
                {
                    userId = Guid.Empty;
                    return false;
                }
                userId = account._x_xxx___xxx___xxx_x___x;
            }
            return true;
        }

        /// <summary>
        /// Both the name and the owner must match, so the same name can exist under different
        /// owners. Unlike the ID-based lookup further down, a miss here does not reload the list,
        /// so an entry added elsewhere is only seen after that reload runs.
        /// </summary>
        public bool _x_xx__xxx__xx___xx__x (Guid ownerId, string name, out Guid id)
        {
            AllowProInfo? info = _xxxxxxx_xx_x_x___x___xx.SingleOrDefault
            (
                item => item._xx_x___xx____xx_____ == name &&
                    item.__xx_xx_xx____xx_x_xx_xx == ownerId
            );
            if (info == null)
            {
                id = Guid.Empty;
                return false;
            }
            id = info._x_x_x___xx__x___xxx__;
            return true;
        }

        /// <summary>
        /// The fixed ID returns the fixed name with no lookup. Any other ID must be in the cached
        /// accounts, or an exception is thrown with the ID appended to its message.
        /// </summary>
        public string ___xx_x_x_xxxxx__x_x_xx_ (Guid userId)
        {
            if (userId == AccountInfo.__x__xxx_x__x___x__xxx_x)
                return AccountInfo._x__x__xx____x_xx__xxxx;

            AccountInfo? account = __xx_x_xx____xx___x___xx.SingleOrDefault
            (
                cached => cached._x_xxx___xxx___xxx_x___x == userId
            );
            if (account == null)
                throw new Exception(___x_xx_xx_x_xxxxxxxx_x_("", "m\u0008*#\u0084«") + userId.ToString());

            return account._x______x__x_xx_xxxx_;
        }

        /// <summary>
        /// Throwing form of the try-lookup below. Its message carries the item ID and then the
        /// owner ID.
        /// </summary>
        public string ____x__x_x_xx__xx___x_x_ (Guid ownerId, Guid id)
        {
            //Try getting the name by its owner and ID
            if
            (
                ____xxxx_xxx_x_x_xxxx___
                (
                    ownerId,
                    id,
                    out string name
                )
            )
                return name;

            throw new Exception
            (
                ___x_xx_xx_x_xxxxxxxx_x_("\u001667\t\t\u0017Zõç¯ðôÊÏ\u0092Ò¥¾î³³\u0091Ê³\u008Aan`5", "") +
                $"{id}" +
                ___x_xx_xx_x_xxxxxxxx_x_("", "\u0008´\u0080n") +
                $"{ownerId}"
            );
        }

        /// <summary>
        /// On a first miss, the whole item list is reloaded from the database and searched a second
        /// time. So a missing pair costs one database read per call. On failure the name is an
        /// empty string and the method does not throw.
        /// </summary>
        public bool ____xxxx_xxx_x_x_xxxx___ (Guid ownerId, Guid id, out string name)
        {
            AllowProInfo? info = _xxxxxxx_xx_x_x___x___xx.SingleOrDefault
            (
                item => item._x_x_x___xx__x___xxx__ == id &&
                    item.__xx_xx_xx____xx_x_xx_xx == ownerId
            );
            if (info != null)
            {
                name = info._xx_x___xx____xx_____;
                return true;
            }

            //refresh the cache once before failing
            using (DbSession session = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____())
                _xxxxxxx_xx_x_x___x___xx = session._xxx__x__xxx__xx_xx_x_<AllowProInfo>();
            info = _xxxxxxx_xx_x_x___x___xx.SingleOrDefault
            (
                item => item._x_x_x___xx__x___xxx__ == id &&
                    item.__xx_xx_xx____xx_x_xx_xx == ownerId
            );
            if (info != null)
            {
                name = info._xx_x___xx____xx_____;
                return true;
            }

            //not found even after refresh - report failure without throwing
            name = "";
            return false;
        }

        /// <summary>
        /// When useIdAsName is set, the parent ID string becomes the display name and no lookup
        /// runs. Otherwise the throwing name lookup needs an entry for this user and parent. The
        /// scope comes from the access rules of the parent that name the user or one of the user's
        /// groups.
        /// </summary>
        public _xxxxx_xxxx__x_xx____x.______x_x___xx______xx ____xxx____xxx____xx__
        (
            Guid userId,
            Guid parentId,
            bool useIdAsName
        )
        {
            //determine display name
            string displayName;
            if (useIdAsName)
                displayName = parentId.ToString();
            else
                displayName = ____x__x_x_xx__xx___x_x_
                (
                    userId,
                    parentId
                );

            //retrieve all permissions we have on that parent
            AccessScope scope;
            // The fixed account keeps an empty group list, so only rules naming its ID directly
            // count for it. For any other user, Single throws if the user is missing from the
            // cached accounts.
            List<Guid> groupIds = [];
            List<_xx__x_x_x____x_xx__x___> rules = ___xxx_x____x_xx_x_____
                .__x___________x______xx_
                (
                    parentId
                );
            if (userId != AccountInfo.__x__xxx_x__x___x__xxx_x)
                groupIds = __xx_x_xx____xx___x___xx
                    .Single(cached => cached._x_xxx___xxx___xxx_x___x == userId)
                    ._x______x_____xxxxx__x_x;
            _xx__x_x_x____x_xx__x___? bestRule = null;
            // Owner wins at once and ends the loop. Otherwise the first matching rule is kept, and
            // it is replaced only when it is Member and a later rule is Admin. Example: rules
            // Member, Admin, Member give Admin; Admin then Owner gives Owner. A first match of any
            // other scope stays unless an Owner rule follows. With no matching rule the scope is
            // None.
            foreach (_xx__x_x_x____x_xx__x___ rule in rules)
            {
                //if access belongs to us or one of our groups
                if (rule._x_xxxxx__xx__x_x_xx____ == userId || groupIds.Contains(rule._x_xxxxx__xx__x_x_xx____))
                {
                    //break on owner access
                    if (rule._x_x_xx____xxxxx_xx___xx == AccessScope.Owner)
                    {
                        bestRule = rule;
                        break;
                    }
                    //save access rule when it is first
                    if (bestRule == null)
                        bestRule = rule;
                    else
                    {
                        //compare permissions by their key property value
                        //save permission only if it exceeds the saved one by its key property
                        if
                        (
                            bestRule._x_x_xx____xxxxx_xx___xx == AccessScope.Member &&
                            rule._x_x_xx____xxxxx_xx___xx == AccessScope.Admin
                        )
                            bestRule = rule;
                    }
                }
            }
            //determine user's scopes on a parent
            scope = bestRule != null ? bestRule._x_x_xx____xxxxx_xx___xx : AccessScope.None;

            // The user's name comes from the reverse lookup, so an unknown user throws here. The
            // group list in the result is the same list object used for rule matching.
            return new WelreLio._xxxxx_xxxx__x_xx____x.______x_x___xx______xx
            (
                userId,
                ___xx_x_x_xxxxx__x_x_xx_
                (
                    userId
                ),
                parentId,
                displayName,
                scope,
                __x_x__xxx__xx__________.___x__x_xxxx___xx___x_x_
                (
                    userId
                ),
                groupIds
            );
        }

        /// <summary>
        /// Full save: the token ID, password and two-factor flag are written, because
        /// updateCredentials is true.
        /// </summary>
        public void _xxx_x_xxxx_x_xx_x__xxx_
        (
            _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxx____xxxx__xx_x_xx_ accountData,
            Guid serverId,
            string password
        )
        {
            SaveAccount
            (
                accountData.AccountInfo,
                serverId,
                accountData.AuthenticationTokenId,
                password,
                accountData.IsTwoFactorAuthEnabled,
                true
            );
        }

        /// <summary>
        /// Profile-only save. For an existing account, the stored hash, token and flags are left
        /// untouched. A new account gets no credentials.
        /// </summary>
        public void _____xxxxx_x_xx_x_____xx
        (
            _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx._x_x__x________x__x_xx userInfo,
            Guid serverId
        )
        {
            SaveAccount
            (
                userInfo,
                serverId,
                Guid.Empty,
                null,
                false,
                false
            );
        }

        /// <summary>
        /// Records are keyed by the pair of server ID and user ID, so the same user ID on two
        /// servers gives two separate records. Every database change here shares one session, and
        /// commit runs only after the insert or update succeeds.
        /// </summary>
        private void SaveAccount
        (
            _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx._x_x__x________x__x_xx userInfo,
            Guid serverId,
            Guid authenticationTokenId,
            string password,
            bool isTwoFactorAuthEnabled,
            bool updateCredentials
        )
        {
            using (DbSession session = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____())
            {
                AccountInfo? account = __xx_x_xx____xx___x___xx.SingleOrDefault
                (
                    cached => cached._x_xx_x__x___xxxx_x_x_ == serverId &&
                        cached._x_xxx___xxx___xxx_x___x == userInfo.UserId
                );
                bool exists = account != null;
                // A new record's counter field starts at the cached account count and is raised
                // before each insert try. Example: with 3 cached accounts the first try uses 4,
                // and 5 after one conflict.
                if (account == null)
                {
                    account = new()
                    {
                        _x_xx_x__x___xxxx_x_x_ = serverId,
                        _x_xxx___xxx___xxx_x___x = userInfo.UserId,
                        _x_x_____x__x_x____x = __xx_x_xx____xx___x___xx.Count
                    };
                }
                // The password is hashed only on this path, so the null password from the
                // profile-only save never reaches HashPassword.
                if (updateCredentials)
                {
                    string passwordHash = HashPassword(password);
                    account._x_x_____x____xxxx_xx_x = passwordHash;
                    account._____x_xxxx__x_xx_x__ = authenticationTokenId;
                    account._xxxxxxx__xx__x_____xxx = isTwoFactorAuthEnabled;
                    // Unless the account's other flag is set, saving credentials turns the login
                    // flag back on.
                    if (!account.____x_x_xx_xxx__xxx_xxx)
                        account.__xxxx_x_x_x_xx_xx____xx = true;
                }

                //update user data
                account._x_xx______x_x_xx__xxxx_ = userInfo.Username;
                account._xxxxx__xx_x_xx__x___xxx = userInfo.FirstName;
                account._x__xxx_x____xxx___x____ = userInfo.LastName;
                account._xx_xx____xx__x_x_x__xx_ = userInfo.EmailAddress;
                //add group Ids to support content streaming to them
                account._x______x_____xxxxx__x_x = userInfo.GroupIds;

                // An existing record gets a plain update. A new record goes through the insert
                // loop below.
                if (exists)
                    //existing user - update the stored record
                    session._xxxxxx__x__x_x__xxx___x(account);
                else
                {
                    //retry new user insertion on conflict cases
                    Exception? error;
                    // A retry happens only when the insert error wraps a SqliteException with
                    // error code 19, the SQLite constraint-violation code, and its message
                    // contains the given text. Each retry raises the counter field again. Any
                    // other error leaves the loop and is rethrown, so commit, the cache add and
                    // the node refresh are all skipped.
                    do
                    {
                        account._x_x_____x__x_x____x++;
                        error = session._xxx__xx__x_x__xx_x___x_(account);
                        //if we successfully inserted new user - exit the loop
                        if (error == null)
                            break;
                        //on a constraint violation - retry the attempt
                        if
                        (
                            error.InnerException == null ||
                            !(error.InnerException is Microsoft.Data.Sqlite.SqliteException)
                        )
                            break;
                        Microsoft.Data.Sqlite.SqliteException sqliteError =
                            (error.InnerException as Microsoft.Data.Sqlite.SqliteException)!;
                        if
                        (
                            sqliteError.SqliteErrorCode != 19 ||
                            !sqliteError.Message.Contains
                            (
                                ___x_xx_xx_x_xxxxxxxx_x_("\"\t\u0012\u0017\nèùçµãÊÓØË«¸\u0098¿\u0098", "")
                            )
                        )
                            break;
                    }
                    while (true);
                    //on other exceptions - just abort the transaction
                    if (error != null)
                        throw error;

                    //update local account data to prohibit needless fetching on other accesses
                    __xx_x_xx____xx___x___xx.Add(account);
                }

                //commit transaction
                session.__xxx_xxx_x_xx__xx_();
            }

            //update our node state
            _xx__xx___xx______xxxxxx();
        }

        /// <summary>
        /// The password is followed by the salt field, encoded as UTF-8 and hashed with SHA-256.
        /// Each byte is then formatted with one fixed format string. Login compares these strings
        /// directly, so the salt or format cannot change without making stored hashes fail to
        /// match.
        /// </summary>
        private string HashPassword (string password)
        {
            //calculate hash
            byte[] hash = System.Security.Cryptography.SHA256.Create().ComputeHash
            (
                Encoding.UTF8.GetBytes(password + _x___xxx_x_x___xx__xx_)
            );

            //encode it into a string
            StringBuilder builder = new();
            for (int i = 0; i < hash.Length; i++)
                builder.Append(hash[i].ToString(___x_xx_xx_x_xxxxxxxx_x_("\u00864", "")));
            return builder.ToString();
        }

        /// <summary>
        /// The user must be in the cached accounts. Otherwise account is null, despite the
        /// suppression operator, and setting the flag fails. The cached object is changed before
        /// the update and commit run.
        /// </summary>
        public void _x_x_x____xx__xxx_x_xx_x
        (
            Guid userId,
            bool canLogin
        )
        {
            using DbSession session = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();

            //update account data
            AccountInfo? account = __xx_x_xx____xx___x___xx.SingleOrDefault
            (
                cached => cached._x_xxx___xxx___xxx_x___x == userId
            )!;

            account.__xxxx_x_x_x_xx_xx____xx = canLogin;
            session._xxxxxx__x__x_x__xxx___x(account);

            session.__xxx_xxx_x_xx__xx_();
        }

        /// <summary>
        /// The steps run in order: remove the per-user item through the resolved service, ignoring
        /// FileNotFoundException; recursively delete the directory named after the account's name;
        /// delete the record; drop it from the cache. If the directory delete throws, the record
        /// and the cache entry stay in place.
        /// </summary>
        public void ____xx_x___xx__x_xx_x_xx (AccountInfo account)
        {
            //remove user DB file
            try
            {
                ___x____xx_x__x_xxx__.___xxxx_xxx____xxx_xx<_xxx_xxxxx_x_xx_x_xx_xx>().__xx_____x_x____x___xxxx
                (
                    account._x_xxx___xxx___xxx_x___x
                );
            }
            catch (FileNotFoundException) { }
            // The directory path joins the base path from the helper with the account name. So
            // renaming an account without moving the directory would break this delete.
            Directory
                .Delete(System.IO.Path.Combine(___xx___xx______xx_xxxx._x_______xx__xx__xx___x_(), account._x______x__x_xx_xxxx_), true);

            //remove account record
            using (DbSession session = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____())
            {
                session._xxx__xxxx__xx__x_xx___(account);
                session.__xxx_xxx_x_xx__xx_();
            }

            //remove account from a cache
            __xx_x_xx____xx___x___xx.RemoveAll
            (
                cached => cached.___x_x__xxxx_xxx_xxxxx__ ==
                    account.___x_x__xxxx_xxx_xxxxx__
            );
        }

        /// <summary>
        /// Either of the two ID fields may match. Single throws when no account or more than one
        /// account matches. The cached object loses its login flag before the update is saved.
        /// </summary>
        public void _x_x______xxx____xx (Guid id)
        {
            AccountInfo account = __xx_x_xx____xx___x___xx.Single
            (
                cached => cached.___x_x__xxxx_xxx_xxxxx__ == id ||
                    cached._x_xxx___xxx___xxx_x___x == id
            );

            //lock account login
            account.__xxxx_x_x_x_xx_xx____xx = false;

            //update account data
            using DbSession session = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();
            session._xxxxxx__x__x_x__xxx___x(account);
            session.__xxx_xxx_x_xx__xx_();
        }

        /// <summary>
        /// The login is matched without case, using the invariant culture, against the username or
        /// the e-mail within one server. SingleOrDefault throws if several accounts match, for
        /// example when one account's e-mail equals another's username.
        /// </summary>
        public bool __x_xxx__xx_xxx_xxx_x_xx
        (
            string login,
            string password,
            Guid serverId,
            out string error,
            out Guid userId
        )
        {
            //try finding matching account by nickname or e-mail and server ID
            AccountInfo? account = __xx_x_xx____xx___x___xx.SingleOrDefault
            (
                cached =>
                    cached._x_xx_x__x___xxxx_x_x_ == serverId &&
                    (
                        cached._x_xx______x_x_xx__xxxx_.Equals
                        (
                            login,
                            StringComparison.InvariantCultureIgnoreCase
                        ) ||
                        cached._xx_xx____xx__x_x_x__xx_.Equals
                        (
                            login,
                            StringComparison.InvariantCultureIgnoreCase
                        )
                    )
            )!;
            // isValid stays false when no account matched, so account is used only after a match.
            // An unknown login and a wrong password give the same error text.
            bool isValid = false;
            if (account != null)
            {
                //compare password hashes
                string passwordHash = HashPassword(password);
                if (account._x_x_____x____xxxx_xx_x == passwordHash)
                    isValid = true;
            }
            // A successful login sets the login flag again unless the other flag is set. The
            // record is saved and committed before the user ID is returned.
            if (isValid)
            {
                //refresh *login flag* of a user
                if (!account.____x_x_xx_xxx__xxx_xxx)
                    account.__xxxx_x_x_x_xx_xx____xx = true;
                using (DbSession session = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____())
                {
                    session._xxxxxx__x__x_x__xxx___x(account);
                    session.__xxx_xxx_x_xx__xx_();
                }

                error = null;
                userId = account._x_xxx___xxx___xxx_x___x;

                //no errors
                return true;
            }

            // The error text is fetched through GetText with a key, 0 and false.
            error = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText
            (
                ___x_xx_xx_x_xxxxxxxx_x_("", "üMéK\u000E\u0096"),
                0,
                false
            );
            userId = Guid.Empty;

            return false;
        }

        /// <summary>
        /// Passes both IDs to one session call and commits it in a fresh session.
        /// </summary>
        public void _xxxxxx_x__xx___xxx_x_ (Guid firstId, Guid secondId)
        {
            using DbSession session = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();
            session._xx_x__x_xx_x__xxxxxx(firstId, secondId);
            session.__xxx_xxx_x_xx__xx_();
        }
    }
}
