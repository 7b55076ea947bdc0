/*
 * Resolves users, accounts and brains from in-memory caches and the database, and keeps local
 * account records in step with login results. Lookups read the cached account list
 * __xx_x__xxx_xx_x_x_xx_xx and brain list _x_____xxxxxx_xxxxxx____, and a brain-name miss reloads
 * the brain list from the database. GetBrainSession combines those lookups with permission records
 * to pick the user's strongest access level for a brain. Account writes (save, sign-in, sign-out,
 * removal) change the cached Account object and persist that same instance through a connection
 * from ___x_xxxxxxxx_xx__x_xx, so the cache and database stay in step. Offline sign-in checks a
 * password hash built by HashPassword against the stored one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using WelreLio.Client.Model;
using WelreLio.Core;
using BrainAccessLevel = WelreLio.Core.Cloud.BrainAccessLevel;
using AccountInfo = WelreLio.Core.Cloud.Dto.AccountInfo;
using LoginResult = WelreLio.Core.Authentication.LoginResult;

namespace WelreLio.Client
{
    public partial class ClientLogic : IClientLogic
    {
        /// <summary>
        /// SQLite's primary result code for a constraint violation. SaveAccount uses it to spot a
        /// clash on insert and retry with the next account number.
        /// </summary>
        private const int SqliteConstraintErrorCode = 19;

        /// <summary>
        /// The default folder name maps straight to Account.DefaultUserId without touching the
        /// cache, so the default account need not be in the account list. SingleOrDefault throws if
        /// two cached accounts share a folder name.
        /// </summary>
        public bool TryGetUserIdByFolderName(string folderName, out Guid userId)
        {
            if (folderName == Account.DefaultFolderName)
            {
                userId = Account.DefaultUserId;
            }
            else 
            {
                var account = __xx_x__xxx_xx_x_x_xx_xx.SingleOrDefault(item => item.FolderName == folderName);
                if (account == null)
                {
                    userId = Guid.Empty;
                    return false;
                }
                userId = account.UserId;
            }
            return true;
        }

        /// <summary>
        /// Searches only the cached brain list and, unlike TryGetBrainName, never reloads from the
        /// database. Names match exactly and per user, so the same name under two users is not
        /// ambiguous.
        /// </summary>
        public bool TryGetBrainIdByName(Guid userId, string brainName, out Guid brainId)
        {
            var match = _x_____xxxxxx_xxxxxx____.SingleOrDefault(brain => brain.Name == brainName && brain.UserId == userId);
            if (match == null)
            {
                brainId = Guid.Empty;
                return false;
            }
            brainId = match.BrainId;
            return true;
        }

        /// <summary>
        /// Mirror of TryGetUserIdByFolderName, but a non-default user with no cached account throws
        /// instead of returning false. The exception message carries the user id.
        /// </summary>
        public string GetFolderName(Guid userId)
        {
            string folderName;
            if (userId == Account.DefaultUserId)
            {
                folderName = Account.DefaultFolderName;
            }
            else 
            {
                var account = __xx_x__xxx_xx_x_x_xx_xx.SingleOrDefault(item => item.UserId == userId);
                if (account == null)
                {
                    throw new Exception(string.Concat("", $"{userId}"));
                }

                folderName = account.FolderName;
            }
            return folderName;
        }

        /// <summary>
        /// Throwing wrapper around TryGetBrainName, so it also gets the database reload on a cache
        /// miss.
        /// </summary>
        public string GetBrainName(Guid userId, Guid brainId)
        {
            string brainName;
            if (TryGetBrainName(userId, brainId, out brainName)) 
                return brainName;
            throw new Exception("" + $"{brainId}" + "" + $"{userId}");
        }

        /// <summary>
        /// Two-phase lookup. The cached brain list is searched first. On a miss the whole Brain
        /// table is read into the cache and searched again. The reload replaces the cache for every
        /// caller, so a brain added since the last load becomes visible. On a second miss brainName
        /// is set to an empty string and false is returned.
        /// </summary>
        public bool TryGetBrainName(Guid userId, Guid brainId, out string brainName)
        {
            var match = _x_____xxxxxx_xxxxxx____.SingleOrDefault(brain => brain.BrainId == brainId && brain.UserId == userId);
            if (match != null)
            {
                brainName = match.Name;
                return true;
            }

            using (var connection = ___x_xxxxxxxx_xx__x_xx.OpenConnection())
            {
                _x_____xxxxxx_xxxxxx____ = connection.GetAll<Brain>();
            }

            match = _x_____xxxxxx_xxxxxx____.SingleOrDefault(brain => brain.BrainId == brainId && brain.UserId == userId);
            if (match != null)
            {
                brainName = match.Name;
                return true;
            }
            brainName = "";
            return false;
        }

        public BrainSession GetBrainSession(Guid userId, Guid brainId, bool isLocal)
        {
            string brainName;
            // A local session uses the brain id itself as its name, which skips the name lookup
            // and its exception for an unknown brain.
            if (isLocal)
            {
                brainName = brainId.ToString();
            }
            else 
            {
                brainName = GetBrainName(userId, brainId);
            }
            BrainAccessLevel accessLevel;
            List<Guid> groupIds = new List<Guid>();
            var permissions = __xx__xxxx_______xxxx__.GetPermissions(brainId);
            // The default user has no cached account, so it keeps an empty group list and matches
            // only permissions granted to its own id.
            if (userId != Account.DefaultUserId)
            {
                // Single throws when a non-default user has no cached account.
                groupIds = __xx_x__xxx_xx_x_x_xx_xx.Single(item => item.UserId == userId).GroupIds;
            }
            // Picks the strongest matching permission. Owner ends the scan at once. Otherwise the
            // first match is kept and is replaced only when it is Read and a later one is Write.
            // For example, [Read via group, Write for user] ends as Write, [Write, Read] stays
            // Write, and [Read, Owner] ends as Owner.
            BrainPermission bestPermission = null;
            foreach (var permission in permissions)
            {
                if (permission.PrincipalId == userId || groupIds.Contains(permission.PrincipalId))
                {
                    if (permission.AccessLevel == BrainAccessLevel.Owner)
                    {
                        bestPermission = permission;
                        break;
                    }
                    else 
                    {
                        if (bestPermission == null)
                        {
                            bestPermission = permission;
                        }
                        else 
                        {
                            if (bestPermission.AccessLevel == BrainAccessLevel.Read && permission.AccessLevel == BrainAccessLevel.Write)
                            {
                                bestPermission = permission;
                            }
                        }
                    }
                }
            }
            // With no matching permission the session gets BrainAccessLevel.None instead of
            // failing.
            accessLevel = bestPermission != null ? bestPermission.AccessLevel : BrainAccessLevel.None;
            return new BrainSession(userId, GetFolderName(userId), brainId, brainName, accessLevel, ____x____x_x_xx____x_xx.IsProAllowed(userId), groupIds);
        }

        /// <summary>
        /// Login path: stores the token, password hash and two-factor flag, and marks the account
        /// signed in.
        /// </summary>
        public void SaveLogin(LoginResult loginResult, Guid serverId, string password)
        {
            SaveAccount(loginResult.AccountInfo, serverId, loginResult.AuthenticationTokenId, password, loginResult.IsTwoFactorAuthEnabled, true);
        }
        
        /// <summary>
        /// Profile-only refresh. Because updateCredentials is false, the empty token and null
        /// password are never used and the stored credentials stay as they are.
        /// </summary>
        public void UpdateAccountInfo(AccountInfo accountInfo, Guid serverId)
        {
            SaveAccount(accountInfo, serverId, Guid.Empty, null, false, false);
        }

        /// <summary>
        /// Upsert keyed on server id and user id. Profile fields are copied every time, credential
        /// fields only when updateCredentials is set. A new account is added to the cache only
        /// after its insert succeeds, and RaiseAccountsChanged fires after the connection is
        /// disposed.
        /// </summary>
        private void SaveAccount(AccountInfo accountInfo, Guid serverId, Guid authenticationTokenId, string password, bool isTwoFactorAuthEnabled, bool updateCredentials)
        {
            using (var connection = ___x_xxxxxxxx_xx__x_xx.OpenConnection())
            {
                var account = __xx_x__xxx_xx_x_x_xx_xx.SingleOrDefault(item => item.ServerId == serverId && item.UserId == accountInfo.UserId);
                var exists = account != null;
                if (account == null)
                {
                    // The starting number is the cached account count. The loop below increments
                    // it before each insert, so with three cached accounts the first try is 4.
                    account = new Account { ServerId = serverId, UserId = accountInfo.UserId, AccountNumber = __xx_x__xxx_xx_x_x_xx_xx.Count() };
                }
                if (updateCredentials)
                {
                    var passwordHash = HashPassword(password);
                    account.PasswordHash = passwordHash;
                    account.AuthenticationTokenId = authenticationTokenId;
                    account.IsTwoFactorAuthEnabled = new bool?(isTwoFactorAuthEnabled);
                    // An account with SignInDisabled keeps its previous IsSignedIn value even
                    // after a successful login.
                    if (!account.SignInDisabled)
                    {
                        account.IsSignedIn = true;
                    }
                }
                account.Username = accountInfo.Username;
                account.FirstName = accountInfo.FirstName;
                account.LastName = accountInfo.LastName;
                account.EmailAddress = accountInfo.EmailAddress;
                account.GroupIds = accountInfo.GroupIds;
                if (exists)
                {
                    connection.Update(account);
                }
                else 
                {
                    // Retry loop. A constraint failure wrapped in the insert error moves on to the
                    // next account number: if 4 is taken, 5 is tried. Any other error, or one with
                    // no SqliteException inside, is rethrown.
                    do 
                    {
                        account.AccountNumber++;
                        var insertError = connection.TryInsert(account);
                        if (insertError == null)
                        {
                            break;
                        }
                        if (insertError.InnerException != null && insertError.InnerException is SqliteException)
                        {
                            var sqliteError = insertError.InnerException as SqliteException;
                            int errorCode = sqliteError.SqliteErrorCode;
                            if (errorCode == SqliteConstraintErrorCode && sqliteError.Message.Contains(""))
                            {
                                continue;
                            }
                        }
                        throw insertError;
                    }
                    while (true);
                    __xx_x__xxx_xx_x_x_xx_xx.Add(account);
                }
                connection.SaveChanges();
            }
            RaiseAccountsChanged();
        }

        /// <summary>
        /// The password is joined with _x__xxxxxxxxxx__x___xx__ before hashing, and the string form
        /// of each SHA-256 byte is appended in order. TrySignInOffline recomputes the same string
        /// to compare, so changing either step invalidates every stored hash.
        /// </summary>
        private string HashPassword(string password)
        {
            var sha256 = System.Security.Cryptography.SHA256.Create();
            var passwordBytes = global::System.Text.Encoding.UTF8.GetBytes(password + _x__xxxxxxxxxx__x___xx__);
            byte[] hash = sha256.ComputeHash(passwordBytes);
            var builder = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                builder.Append(hash[i].ToString(""));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Sets the flag on the cached instance and persists it. The account is found by user id
        /// only, whatever its server.
        /// </summary>
        public void SetSignedIn(Guid userId, bool isSignedIn)
        {
            using (var connection = ___x_xxxxxxxx_xx__x_xx.OpenConnection())
            {
                var account = __xx_x__xxx_xx_x_x_xx_xx.SingleOrDefault(item => item.UserId == userId);
                account.IsSignedIn = isSignedIn;
                connection.Update(account);
                connection.SaveChanges();
            }
        }

        /// <summary>
        /// Removal order: the sidebar update first, then the account folder recursively, then the
        /// database row, and last the cache entry. If the directory delete throws, the row and the
        /// cache entry remain.
        /// </summary>
        public void RemoveAccount(Account account)
        {
            try
            {
                ___x_xx____x_xx_xx_xx___.Resolve<ISidebarUpdateStrategy>().RemoveUpdate(account.UserId);
            }
            catch (FileNotFoundException)
            {
                /*We don't care about this, if there wasn't an
                 * update before there's nothing to remove*/
            }

            Directory.Delete(Path.Combine(__xxxx__x_xx_.GetAccountsRootPath(), account.FolderName), true);
            using (var connection = ___x_xxxxxxxx_xx__x_xx.OpenConnection())
            {
                connection.Delete(account);
                connection.SaveChanges();
            }

            __xx_x__xxx_xx_x_x_xx_xx.RemoveAll(item => item.Id == account.Id);
        }

        /// <summary>
        /// Accepts either the account's own Id or its UserId. Single throws when no account
        /// matches, or more than one does.
        /// </summary>
        public void SignOut(Guid accountOrUserId)
        {
            var account = __xx_x__xxx_xx_x_x_xx_xx.Single(item => item.Id == accountOrUserId || item.UserId == accountOrUserId);
            account.IsSignedIn = false;
            using (var connection = ___x_xxxxxxxx_xx__x_xx.OpenConnection())
            {
                connection.Update(account);
                connection.SaveChanges();
            }
        }
        /// <summary>
        /// Matches the login against username or email, ignoring case, within one server, then
        /// compares the recomputed hash with the stored one. On a match the account is persisted
        /// and true is returned. SignInDisabled only stops IsSignedIn from being set. On failure
        /// errorMessage comes from Localization and userId is Guid.Empty. SingleOrDefault throws if
        /// two accounts on the server match.
        /// </summary>
        public bool TrySignInOffline(string login, string password, Guid serverId, out string errorMessage, out Guid userId)
        {
            var account = __xx_x__xxx_xx_x_x_xx_xx.SingleOrDefault(item => item.ServerId == serverId && (item.Username.Equals(login, StringComparison.InvariantCultureIgnoreCase) || item.EmailAddress.Equals(login, StringComparison.InvariantCultureIgnoreCase)));
            bool passwordMatches = false;
            if (account != null)
            {
                var passwordHash = HashPassword(password);
                if (account.PasswordHash == passwordHash)
                {
                    passwordMatches = true;
                }
            }
            if (passwordMatches)
            {
                if (!account.SignInDisabled)
                {
                    account.IsSignedIn = true;
                }

                using (var connection = ___x_xxxxxxxx_xx__x_xx.OpenConnection())
                {
                    connection.Update(account);
                    connection.SaveChanges();
                }
                errorMessage = null;
                userId = account.UserId;
                return true;
            }
            errorMessage = Localization.GetText("", 0, false);
            userId = Guid.Empty;
            return false;
        }
    }
}
