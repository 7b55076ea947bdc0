/*
 * Resolves client keys, user names and access roles from the in-memory lists clientMappings and
 * userAccounts, and writes user, group and access-token changes through sessions from
 * connectionManager, calling SaveChanges before each session is disposed. TryGetKey reloads the
 * mapping list from storage when a lookup misses, while user lookups read only the cached account
 * list. GetClientAccess combines a key, the strongest matching attachment link and the user's
 * group ids into one AttachmentSource. User creation and security updates share UpsertUser, which
 * hashes passwords with salted SHA-256 and retries inserts on a matching SQLite constraint error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace WelreLio.Licensing
{
  public partial class AttachmentCacheService : IClientLogic
  {
    /// <summary>
    /// SingleOrDefault throws if several records share the key and user; no match returns false
    /// with Guid.Empty.
    /// </summary>
    public bool TryGetClientId(Guid userId, string key, out Guid clientId)
    {
      var mapping = clientMappings.SingleOrDefault((record) => record.Key == key && record.UserId == userId);
      if (mapping == null)
      {
        clientId = Guid.Empty;
        return false;
      }
      clientId = mapping.ClientId;
      return true;
    }

    /// <summary>
    /// The root id returns a fixed name without a lookup; any other id must exist in userAccounts
    /// or an exception carrying the id is thrown.
    /// </summary>
    public string GetUserName(Guid userId)
    {
      if (userId == Brains.Brain.BrainRootId)
        return Brains.Brain.RootUserName;
      var user = userAccounts.SingleOrDefault((account) => account.UserId == userId);
      if (user == null)
        throw new Exception(DecryptString("s+k3:\u0003\u0008\u001B\u001B\u0008£ìþíñÂ\u008DÒÔ°é", "\u008A\u0091Ä\\mÝY3") + userId.ToString());
      return user.Name;
    }

    /// <summary>
    /// The thrown message carries both the client id and the user id.
    /// </summary>
    public string GetKeyOrThrow(Guid userId, Guid clientId)
    {
      if (TryGetKey(userId, clientId, out var key))
        return key;
      throw new Exception(DecryptString("", "") + $"{clientId}" + DecryptString("", "-]°+¤¢W¡7±Ú\u007F") + $"{userId}");
    }

    /// <summary>
    /// The cached mappings are searched first; on a miss clientMappings is replaced by every record
    /// from storage and searched once more, so a mapping stored since the last load is found at the
    /// cost of one full reload per miss. If neither search matches, key is an empty string and
    /// false is returned.
    /// </summary>
    public bool TryGetKey(Guid userId, Guid clientId, out string key)
    {
      var mapping = clientMappings.SingleOrDefault((record) => record.ClientId == clientId && record.UserId == userId);
      if (mapping != null)
      {
        key = mapping.Key;
        return true;
      }
      using (var session = connectionManager.OpenSession())
      {
        clientMappings = session.GetAll<Brains.BrainRecord>();
      }
      mapping = clientMappings.SingleOrDefault((record) => record.ClientId == clientId && record.UserId == userId);
      if (mapping != null)
      {
        key = mapping.Key;
        return true;
      }
      key = "";
      return false;
    }

    public ThoughtNode.AttachmentSource GetClientAccess(Guid userId, Guid brainId, bool useIdAsKey)
    {
      // With useIdAsKey true, brainId's string form is the key and no mapping lookup happens;
      // otherwise a missing mapping throws.
      string key = useIdAsKey
        ? brainId.ToString()
        : GetKeyOrThrow(userId, brainId);

      ThoughtNode.ConnectionStatus.AccessRole role;

      var groupIds = new List<Guid>();
      var links = clientDataContext.GetLinksForClient(brainId);
      // The root user has no account entry, so groupIds stays empty and only links naming the root
      // id itself count.
      if (userId != Brains.Brain.BrainRootId)
      {
        groupIds = userAccounts.Single(account => account.UserId == userId).GroupIds;
      }

      // Owner ends the scan at once, an Editor replaces an earlier Viewer, and otherwise the first
      // match is kept. Example: matching links Viewer, Editor, Viewer give Editor; an Owner
      // anywhere in the list gives Owner.
      Brains.BrainAttachmentLink bestLink = null;
      foreach (var link in links)
      {
        if (link.PrincipalId == userId || groupIds.Contains(link.PrincipalId))
        {
          if (link.Role == ThoughtNode.ConnectionStatus.AccessRole.Owner)
          {
            bestLink = link;
            break;
          }

          if (bestLink == null)
          {
            bestLink = link;
          }
          else if (bestLink.Role == ThoughtNode.ConnectionStatus.AccessRole.Viewer && link.Role == ThoughtNode.ConnectionStatus.AccessRole.Editor)
          {
            bestLink = link;
          }
        }
      }


      // No link for the user or any of their groups gives AccessRole.None.
      role = bestLink != null
        ? bestLink.Role
        : ThoughtNode.ConnectionStatus.AccessRole.None;

      return new(userId, GetUserName(userId), brainId, key, role, allowProProvider.IsProAllowed(userId), groupIds);
    }

    /// <summary>
    /// The security path hashes the password, stores the token id and two-factor flag, and enables
    /// the account unless it is blocked.
    /// </summary>
    public void UpdateUserSecurity(ThoughtNode.Maybe.UserSecuritySettings settings, Guid accountId, string password)
    {
      UpsertUser(settings.AccountInfo, accountId, settings.AuthenticationTokenId, password, settings.IsTwoFactorAuthEnabled, true);
    }

    /// <summary>
    /// The profile-only path passes updateSecurity false, so the null password is never hashed and
    /// security fields stay unchanged.
    /// </summary>
    public void CreateUser(ThoughtNode.ConnectionStatus.LayoutTypes.UserProfile profile, Guid accountId)
    {
      UpsertUser(profile, accountId, Guid.Empty, null, false, false);
    }

    private void UpsertUser(ThoughtNode.ConnectionStatus.LayoutTypes.UserProfile profile, Guid accountId, Guid authenticationTokenId, string password, bool isTwoFactorAuthEnabled, bool updateSecurity)
    {
      using (var session = connectionManager.OpenSession())
      {
        // An existing user must match both accountId and profile.UserId; otherwise a new record is
        // built.
        var user = userAccounts.SingleOrDefault((account) => account.AccountId == accountId &&
          account.UserId == profile.UserId);
        bool userExists = user != null;
        if (user == null)
        {
          // Index starts at the current account count; the insert loop increments it before the
          // first try.
          user = new Brains.Brain
          {
            AccountId = accountId,
            UserId = profile.UserId,
            Index = userAccounts.Count()
          };
        }

        if (updateSecurity)
        {
          var passwordHash = ComputeSha256Hex(password);
          user.PasswordHash = passwordHash;

          user.AuthenticationTokenId = authenticationTokenId;

          user.IsTwoFactorAuthEnabled = isTwoFactorAuthEnabled;
          // Blocked users keep their current enabled state.
          if (!user.IsBlocked)
          {
            user.IsEnabled = true;
          }
        }

        user.Username = profile.Username;
        user.FirstName = profile.FirstName;
        user.LastName = profile.LastName;
        user.EmailAddress = profile.EmailAddress;
        user.GroupIds = profile.GroupIds;

        if (userExists)
        {
          session.Update(user);
        }
        else
        {
          // Each failure with SQLite error code 19 whose message holds the expected text bumps
          // Index and retries; any other error is rethrown. Example: three cached accounts give
          // Index 3, the first try uses 4, and if 4 is taken 5 is tried next. The user joins the
          // cache only after a successful insert.
          Exception insertError;
          do
          {
            user.Index++;
            insertError = session.TryInsert(user);
            if (insertError == null)
              break;
            // https://www.sqlitetutorial.net/sqlite-error-code/#:~:text=Result%20Code%20Description%2019,%20SQLITEERROR%2019%20constraint%20error
            if (!(insertError.InnerException is SqliteException sqliteError) || sqliteError.SqliteErrorCode != 19 || !sqliteError.Message.Contains(DecryptString("", "\u001D-\u0006È")))
              throw insertError;
          } while (true);

          userAccounts.Add(user);
        }

        // One SaveChanges commits either the update or the insert.
        session.SaveChanges();
      }

      NotifyUsersChanged();
    }

    /// <summary>
    /// Appends hashSalt to text, UTF-8 encodes it and hashes with SHA-256, then appends each of the
    /// 32 hash bytes in order using the given format string.
    /// </summary>
    private string ComputeSha256Hex(string text)
    {
      using (var sha256 = System.Security.Cryptography.SHA256.Create())
      {
        var hash = sha256.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text + hashSalt));
        var builder = new System.Text.StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
          builder.Append(hash[i].ToString(DecryptString("ó\u00A0", "Â\u001FTU\u0088ø3")));
        }
        return builder.ToString();
      }
    }

    public void SetUserEnabled(Guid userId, bool isEnabled)
    {
      using (var session = connectionManager.OpenSession())
      {
        // Only the cached list is searched; the cached instance itself is changed, so cache and
        // store match after SaveChanges.
        var user = userAccounts.SingleOrDefault((account) => account.UserId == userId);
        user.IsEnabled = isEnabled;

        session.Update(user);
        session.SaveChanges();
      }
    }

    public void DeleteUser(Brains.Brain user)
    {
      // Order: user storage removal (a missing file is ignored), then recursive deletion of the
      // folder named after user.Name under the root directory, then the database row, then the
      // cache entry matched by Id.
      try
      {
        dependencyResolver.Resolve<IUserStorage>().RemoveUser(user.UserId);
      }
      catch (FileNotFoundException){}

      Directory.Delete(Path.Combine(appPaths.GetRootDirectory(), user.Name), true);
      using (var session = connectionManager.OpenSession())
      {
        session.Delete<Brains.Brain>(user);
        session.SaveChanges();
      }

      userAccounts.RemoveAll(account => account.Id == user.Id);
    }

    public void DisableUser(Guid id)
    {
      // The id may match either Id or UserId; Single throws if none or several accounts match.
      var user = userAccounts.Single(account => account.Id == id || account.UserId == id);
      user.IsEnabled = false;
      using (var session = connectionManager.OpenSession())
      {
        session.Update(user);
        session.SaveChanges();
      }
    }

    public bool TryGetUserByLogin(string login, string password, Guid accountId, out string error, out Guid userId)
    {
      // Login matches username or email case-insensitively within the given account.
      var user = userAccounts.SingleOrDefault((account) => account.AccountId == accountId
      && (account.Username.Equals(login, StringComparison.InvariantCultureIgnoreCase) || account.EmailAddress.Equals(login, StringComparison.InvariantCultureIgnoreCase)));

      bool isAuthenticated = false;
      if (user != null)
      {
        var passwordHash = ComputeSha256Hex(password);
        if (user.PasswordHash == passwordHash)
        {
          isAuthenticated = true;
        }
      }
      // An unknown login and a wrong password yield the same error message and Guid.Empty.
      if (!isAuthenticated)
      {
        error = ThoughtNode.Messages.GetString(DecryptString("{/,84\u0005G<\u0018\u0019ìâ½ÜÀÁÃÓÙ", ""), 0, false);
        userId = Guid.Empty;
        return false;
      }
      // A successful login re-enables the account unless it is blocked, and the record is saved
      // again.
      if (!user.IsBlocked)
      {
        user.IsEnabled = true;
      }
      using (var session = connectionManager.OpenSession())
      {
        session.Update(user);
        session.SaveChanges();
      }
      error = null;
      userId = user.UserId;
      return true;
    }

    public void AddUserToGroup(Guid userId, Guid groupId)
    {
      using (var session = connectionManager.OpenSession())
      {
        session.AddUserToGroup(userId, groupId);
        session.SaveChanges();
      }
    }

    public List<Brains.BrainEntry> GetClientsForGroup(Guid groupId)
    {
       using (var session = connectionManager.OpenSession())
      {
        // The list is returned after the session that produced it is disposed.
        return session.GetClientsForGroup(groupId);
      }
    }

    /// <summary>
    /// The returned token is the same instance that was inserted and saved.
    /// </summary>
    public Brains.AccessToken CreateAccessToken(string name, string value)
    {
      var accessToken = Brains.AccessToken.Create(name, value);
      using (var session = connectionManager.OpenSession())
      {
        session.Insert(accessToken);
        session.SaveChanges();
      }
      return accessToken;
    }

    /// <summary>
    /// The token must already exist in storage, since only Update is called.
    /// </summary>
    public void SaveAccessToken(Brains.AccessToken accessToken)
    {
      using (var session = connectionManager.OpenSession())
      {
        session.Update(accessToken);
        session.SaveChanges();
      }
    }
  }
}
