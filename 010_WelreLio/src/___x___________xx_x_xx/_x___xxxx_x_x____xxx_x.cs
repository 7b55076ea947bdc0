/*
 * Exports per-brain access files and per-user account files from the local database, keeps a local
 * user record present, resolves the current user, and maps between user names, user ids, brain ids
 * and brain names. Lookups by name or id run against the class's cached user and brain-user lists,
 * and the brain-name lookup reloads its list from the database when a pair is missing. Each method
 * that reads the database opens its own connection in a using block, so the connection is disposed
 * on return or on an exception. The effective access for a user on a brain is built from direct
 * grants and grants to the user's groups.
 */
namespace WelreLio.___x___________xx_x_xx
{
    using WelreLio._xx__x_x__xx_x___x_xx_;
    using WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x;
    using WelreLio.___x___________xx_x_xx.__xx__x_xxx__x____x_x_;
    using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
    using System;
    using WelreLio._xx__x_x__xx_x___x_xx_.__xx__x_x_xx___x_xxxx__x_.__x_x_xx__x__xxx_xx;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;

    public partial class _x___xxxx_x_x____xxx_x : IClientLogic
    {
        /// <summary>
        /// Forwards a text and key pair to the shared decoding table; the log and exception
        /// messages below are built from its results.
        /// </summary>
        private static string __xxx__x____x__xx_x_x_x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Writes one access file per brain-user row and then one account file per user row; each
        /// row has its own try block, so a failing row is logged and the loop moves on to the next.
        /// </summary>
        public void _xx_xxx___x_x_____xx__x_()
        {
            using (__xx_xxx_x__x__xxxx___x_ connection = __xxxxxx____x_xx__xx___x.___xxx__xx_____________x())
            {
                foreach (_x_____x_x_x_____xx_ brainUser in connection.__xx_xx_x__xx___x__x__<_x_____x_x_x_____xx_>())
                {
                    try
                    {
                        var userName = ___xx_xx_x__x__xx_x_x__(brainUser.__x_x_x__xx_xxxx_xx__x);
                        // Both lookups throw when the user or brain pair is unknown, which lands
                        // in the catch below and skips this row.
                        var brainName = __x__xx____xxx_xx___x_xx(brainUser.__x_x_x__xx_xxxx_xx__x, brainUser.__xxx______xxxxx___x__x);
                        _x_x_x_____xxxxxxxxx__xx brainInfo = new _x_x_x_____xxxxxxxxx__xx(brainUser.__x_x_x__xx_xxxx_xx__x, userName, brainUser.__xxx______xxxxx___x__x, brainName, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___xxxx__xx_x_xxxx_.__xxx___x_xxxxx___x, true);
                        // Rows whose info reports this flag are skipped without writing a file.
                        if (brainInfo.__xx_xxx______x__xx__x__)
                        {
                            continue;
                        }
                        var accessFilePath = Path.Combine(_xxxxx_x_xx_x__xx_x__xx_.___x_xx__x_____xx__x____(brainInfo), _xxx__xxxxx_xxx_xxx_xx_._xxxxxx_xx_xx__xxx_x____);
                        var accessFile = new _xxx__xxxxx_xxx_xxx_xx_();
                        accessFile.BrainId = brainUser.__xxx______xxxxx___x__x;
                        // Each grant is keyed by its grantee id, so two grants for the same id
                        // overwrite each other and the last one read is kept; the access type is
                        // stored as its integer value.
                        foreach (____x_x_xx__x_xxxx_x__x_ access in __xx__xx_____xxxxx_x___x.____xxx__xx__x_x_____(brainUser.__xxx______xxxxx___x__x))
                        {
                            accessFile.BrainAccess[access.___x_x__x_x_____x__xxx_] = (int) access._xxxx__xxx__xxx_____x__x;
                        }
                        // The brain folder is not created here, unlike the account folder below,
                        // so brains without an existing folder are skipped silently.
                        if (Directory.Exists(Path.GetDirectoryName(accessFilePath)))
                        {
                            File.WriteAllText(accessFilePath, _x_xxx___xx__x_xx_xx____._x_x_xxx_xxx___x_xx__x_(accessFile));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The log entry carries the brain id and the full exception text under
                        // code 668.
                        __x_xxx__xx__x__xxxxxx_._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(__xxx__x____x__xx_x_x_x_("\u0091¹þ\u0080\u0094\u0090\u009Fr}yxp\u0005[RIa+.#:\u000C\u001FR\u000Eèîâð¼×ØÈÑÑ¡í\u00A0´Â\u009E\u0082\u009E\u008Ac-y~VH\u0010S_1-s<\u000E\u001AO\u0015\u0011íîüíâÕÏÜÒã", ""), $"{brainUser.__xxx______xxxxx___x__x}", __xxx__x____x__xx_x_x_x_("NG", ""), $"{ex}")), 668);
                    }
                }
                foreach (___x_x____x_x_xxxx_xx_x user in connection.__xx_xx_x__xx___x__x__<___x_x____x_x_xxxx_xx_x>())
                {
                    try
                    {
                        // The path is the root folder, then the user's folder field, then the
                        // fixed account file name.
                        string accountFilePath = Path.Combine(Path.Combine(__x___x_x_x_x_x_xxxx_x__._x___xx_x_xxxxx__xxx_xx(), user._xxx__xx____x____x_xxx), _xxx_x__x_____x_x_x_x_x._x_____x__xxxx_xx_xx_x_x);
                        _xxx_x__x_____x_x_x_x_x accountFile = new _xxx_x__x_____x_x_x_x_x();
                        accountFile.UserId = user._x_xx_xxxx_____xxxx_x_x_;
                        accountFile.Username = user._x_x_x_x____x__xx_x____;
                        accountFile.EmailAddress = user._x_x_xxx_xxx_x_x_x_x_xx;
                        accountFile.FirstName = user._xx__x_x_xxxx___xxx____;
                        accountFile.LastName = user._xxx__xxx_xxxxx_xx_x_x__;
                        // CreateDirectory does nothing when the folder already exists, so this
                        // only guarantees the write below has a target folder.
                        Directory.CreateDirectory(Path.GetDirectoryName(accountFilePath));
                        File.WriteAllText(accountFilePath, _x_xxx___xx__x_xx_xx____._x_x_xxx_xxx___x_xx__x_(accountFile));
                    }
                    catch (Exception ex)
                    {
                        // The log entry carries the user id and the full exception text under code
                        // 694.
                        __x_xxx__xx__x__xxxxxx_._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(__xxx__x____x__xx_x_x_x_("Ws\u0004NJZ%7:<3\rJ\u0006\u0019\u000C¦îõîÅÁÄ\u0097É\u00AD¥¿¿Á\u009C\u009D\u008F\u0094kk3nN\u0008XDT0.r4\u0005\u0013\u000FU\u0018âþð¸ùÉß\u0094Ú¡ª¿¢°\u0091Ì", "!ï\tûW\n"), $"{user._x_xx_xxxx_____xxxx_x_x_}", __xxx__x____x__xx_x_x_x_("¼¹", "¡³e×u|z;"), $"{ex}")), 694);
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure a record of the local kind exists: if none is found it inserts one with the
        /// second status value, and if one exists with the first status value it is switched to the
        /// second and updated. The returned count is taken from the list read before any insert, so
        /// an empty table returns 0 even though a record was just added.
        /// </summary>
        public int _xx_xx_xxxxx_xx_x__xx_xx()
        {
            using (__xx_xxx_x__x__xxxx___x_ connection = __xxxxxx____x_xx__xx___x.___xxx__xx_____________x())
            {
                List<__xx_xxx_xxxx_xxx__xx___> users = connection.__xx_xx_x__xx___x__x__<__xx_xxx_xxxx_xxx__xx___>();

                // SingleOrDefault throws InvalidOperationException if more than one record has the
                // local kind.
                __xx_xxx_xxxx_xxx__xx___ localUser = users.SingleOrDefault(user => user.___x____xx_____x__xx_xxx == __xx_xxx_xxxx_xxx__xx___.______xx_xx__xxxx_x_x_x);
                if (localUser == null)
                {
                    __xx_xxx_xxxx_xxx__xx___ newUser = new __xx_xxx_xxxx_xxx__xx___()
                    {
                        __x_xx__x__x__x__xxxx___ = __xxx__x____x__xx_x_x_x_("ÅðúäßÕÒ¬é\u0093»±\u0090\u0088", "ñP¢¬q\u00ADÂëÂr"),
                        ___x____xx_____x__xx_xxx = __xx_xxx_xxxx_xxx__xx___.______xx_xx__xxxx_x_x_x,
                        _xxx__xx_____x__xx_x_x_x = __xx_xxx_xxxx_xxx__xx___.__xxx_xx_x_x_xxx__x___x
                    };
                    connection._xx___x__x__xx_xxxx_x__x(newUser);
                }
                else if (localUser._xxx__xx_____x__xx_x_x_x == __xx_xxx_xxxx_xxx__xx___._xxxxx_xx__x__xxx_______)
                {
                    localUser._xxx__xx_____x__xx_x_x_x = __xx_xxx_xxxx_xxx__xx___.__xxx_xx_x_x_xxx__x___x;
                    connection._xx_x_x_xxxx_xx________x(localUser);
                }
                // This call runs on all three paths: after an insert, after an update, or when
                // nothing changed.
                connection.__xx_xxx_x_xxxx_x__xxxxx();
                return users.Count;
            }
        }

        /// <summary>
        /// Returns every stored record, with the static record added at the end when it is set.
        /// </summary>
        public List<__xx_xxx_xxxx_xxx__xx___> _xxx__x_x____x_xx__x_x()
        {
            using (__xx_xxx_x__x__xxxx___x_ connection = __xxxxxx____x_xx__xx___x.___xxx__xx_____________x())
            {
                List<__xx_xxx_xxxx_xxx__xx___> users = connection.__xx_xx_x__xx___x__x__<__xx_xxx_xxxx_xxx__xx___>();
                if (WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__xx_xxx_xxxx_xxx__xx___._x_xxx___x____xxx__xx__x != null)
                {
                    users.Add(WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__xx_xxx_xxxx_xxx__xx___._x_xxx___x____xxx__xx__x);
                }
                return users;
            }
        }

        /// <summary>
        /// Resolution order: the static record if set, otherwise the first record of the local
        /// kind, otherwise the first record of any kind, otherwise null when the list is empty.
        /// </summary>
        public __xx_xxx_xxxx_xxx__xx___ ___x_x_x_xxx_xx___x_x___()
        {
            if (WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__xx_xxx_xxxx_xxx__xx___._x_xxx___x____xxx__xx__x != null)
            {
                return WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__xx_xxx_xxxx_xxx__xx___._x_xxx___x____xxx__xx__x;
            }
            List<__xx_xxx_xxxx_xxx__xx___> users = _xxx__x_x____x_xx__x_x();
            // FirstOrDefault tolerates several local-kind records here, unlike the Single check in
            // the method above.
            __xx_xxx_xxxx_xxx__xx___ currentUser = users.FirstOrDefault(user => user.___x____xx_____x__xx_xxx == __xx_xxx_xxxx_xxx__xx___.______xx_xx__xxxx_x_x_x);
            if (currentUser == null && users.Count > 0)
            {
                currentUser = users[0];
            }
            return currentUser;
        }

        /// <summary>
        /// The special name maps straight to the special id with no lookup; any other name is
        /// searched in the cached user list, and a miss gives Guid.Empty and false. Two cached
        /// users with the same name make SingleOrDefault throw.
        /// </summary>
        public bool _xxxxx___xx_xxx__xx_x__(string userName, out Guid userId)
        {
            if (userName == ___x_x____x_x_xxxx_xx_x.____xx_x______x___x__xx_)
            {
                userId = ___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__;
            }
            else
            {
                ___x_x____x_x_xxxx_xx_x user = _x__x_xxxx_xx_x_x_xx.SingleOrDefault(candidate => candidate._xxx__xx____x____x_xxx == userName);
                if (user == null)
                {
                    userId = Guid.Empty;
                    return false;
                }
                userId = user._x_xx_xxxx_____xxxx_x_x_;
            }
            return true;
        }

        /// <summary>
        /// Searches only the cached brain-user list and never reloads it, so a brain added since
        /// the last reload is not found here.
        /// </summary>
        public bool _x__x_x_xx_____xxx___x(Guid userId, string brainName, out Guid brainId)
        {
            _x_____x_x_x_____xx_ brainUser = _xx_x_x_x_xx_x___x_____.SingleOrDefault(candidate => candidate._x____x_x_xxx_xx__xx_x == brainName && candidate.__x_x_x__xx_xxxx_xx__x == userId);
            if (brainUser == null)
            {
                brainId = Guid.Empty;
                return false;
            }
            brainId = brainUser.__xxx______xxxxx___x__x;
            return true;
        }

        /// <summary>
        /// Reverse of the name-to-id lookup: the special id gives the special name, and an id
        /// missing from the cached list throws instead of returning a flag.
        /// </summary>
        public string ___xx_xx_x__x__xx_x_x__(Guid userId)
        {
            string userName;
            if(userId == ___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__)
            {
                userName = ___x_x____x_x_xxxx_xx_x.____xx_x______x___x__xx_;
            }
            else
            {
                ___x_x____x_x_xxxx_xx_x user = _x__x_xxxx_xx_x_x_xx.SingleOrDefault(candidate => candidate._x_xx_xxxx_____xxxx_x_x_ == userId);
                if (user == null)
                {
                    throw new Exception(__xxx__x____x__xx_x_x_x_("", "") + userId.ToString());
                }
                userName = user._xxx__xx____x____x_xxx;
            }
            return userName;
        }
        
        /// <summary>
        /// Throws with both ids in the message when the cache-then-reload lookup finds no matching
        /// pair.
        /// </summary>
        public string __x__xx____xxx_xx___x_xx(Guid userId, Guid brainId)
        {
            if (___x_xxxxx_x__x__x____x(userId, brainId, out var brainName))
            {
                return brainName;
            }
            throw new Exception(string.Concat(__xxx__x____x__xx_x_x_x_("ÃíúöÄÌ\u008FÂÒä\u00AD»·\u0084Ç\u0085\u0090\u0085$m}k\0e\\TU-j", ""), $"{brainId}", __xxx__x____x__xx_x_x_x_("^äâ÷ºôÛÊÄ\u009D", "\u009Bx82üX"), $"{userId}"));
        }

        /// <summary>
        /// Tries the cached brain-user list first; on a miss it replaces the whole cached list with
        /// a fresh database read and tries once more. Every miss therefore costs one query, and a
        /// final miss gives an empty name and false.
        /// </summary>
        public bool ___x_xxxxx_x__x__x____x(Guid userId, Guid brainId, out string brainName)
        {
            _x_____x_x_x_____xx_ brainUser = _xx_x_x_x_xx_x___x_____.SingleOrDefault(candidate => candidate.__xxx______xxxxx___x__x == brainId && candidate.__x_x_x__xx_xxxx_xx__x == userId);
            if (brainUser != null)
            {
                brainName = brainUser._x____x_x_xxx_xx__xx_x;
                return true;
            }
            using (__xx_xxx_x__x__xxxx___x_ connection = __xxxxxx____x_xx__xx___x.___xxx__xx_____________x())
            {
                // Replacing the shared field also changes what the cache-only lookups in this
                // class see afterwards.
                _xx_x_x_x_xx_x___x_____ = connection.__xx_xx_x__xx___x__x__<_x_____x_x_x_____xx_>();
            }
            brainUser = _xx_x_x_x_xx_x___x_____.SingleOrDefault(candidate => candidate.__xxx______xxxxx___x__x == brainId && candidate.__x_x_x__xx_xxxx_xx__x == userId);
            if (brainUser != null)
            {
                brainName = brainUser._x____x_x_xxx_xx__xx_x;
                return true;
            }
            brainName = "";
            return false;
        }

        /// <summary>
        /// Builds the user's effective access to a brain. The name is either the id text or a
        /// looked-up name, and the lookup throws when the pair is unknown. The grants for the brain
        /// are then filtered to those for the user or for one of the user's groups.
        /// </summary>
        public _x_x_x_____xxxxxxxxx__xx _xxxxxxxxxxxx_x__x_xxx__(Guid userId, Guid brainId, bool useBrainIdAsName)
        {
            string brainName;
            if (useBrainIdAsName)
            {
                brainName = brainId.ToString();
            }
            else
            {
                brainName = __x__xx____xxx_xx___x_xx(userId, brainId);
            }
            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___xxxx__xx_x_xxxx_ accessType;
            List<Guid> groupIds = new List<Guid>();
            List<____x_x_xx__x_xxxx_x__x_> accesses = __xx__xx_____xxxxx_x___x.____xxx__xx__x_x_____(brainId);
            // The special id has no entry in the user list, so it keeps an empty group list and
            // matches only grants made directly to it.
            if(userId != ___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__)
            {
                // Single throws when the user id is missing from the cached user list.
                groupIds = _x__x_xxxx_xx_x_x_xx.Single(candidate => candidate._x_xx_xxxx_____xxxx_x_x_ == userId)._xx__x__x_x__x_x__x_x_;
            }
            ____x_x_xx__x_xxxx_x__x_ bestAccess = null;
            foreach (____x_x_xx__x_xxxx_x__x_ access in accesses)
            {
                if (access.___x_x__x_x_____x__xxx_ == userId || groupIds.Contains(access.___x_x__x_x_____x__xxx_))
                {
                    // A matching grant with value 3 wins at once and ends the loop. Otherwise the
                    // first match is kept and is replaced only when it is 1 and a 2 turns up:
                    // grants [1, 2] give 2, [2, 1] give 2, and [0, 2] stay 0.
                    if (access._xxxx__xxx__xxx_____x__x == (WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___xxxx__xx_x_xxxx_)3)
                    {
                        bestAccess = access;
                        break;
                    }
                    if (bestAccess == null)
                    {
                        bestAccess = access;
                    }
                    else if (bestAccess._xxxx__xxx__xxx_____x__x == (WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___xxxx__xx_x_xxxx_)1 && access._xxxx__xxx__xxx_____x__x == (WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___xxxx__xx_x_xxxx_)2)
                    {
                        bestAccess = access;
                    }
                }
            }
            // With no matching grant, the same default access type that the export uses is
            // returned.
            accessType = bestAccess != null ? bestAccess._xxxx__xxx__xxx_____x__x : WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___xxxx__xx_x_xxxx_.__xxx___x_xxxxx___x;
            return new _x_x_x_____xxxxxxxxx__xx(userId, ___xx_xx_x__x__xx_x_x__(userId), brainId, brainName, accessType, _xxx_xxxxxx__xxxxx__x_x_._x_x____xx_____x__x__xxx(userId), groupIds);
        }
        
        /// <summary>
        /// Forwards the response's account info, token id and two-factor flag together with the
        /// session data, with the last flag set to true.
        /// </summary>
        public void ___xx__x_xx_xx_x_xxxxx_(WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xx_xxx_____x_xx_x_ response, Guid userId, string sessionData)
        {
            _xx_xx__x_x________xx__x(response.AccountInfo, userId, response.AuthenticationTokenId, sessionData, response.IsTwoFactorAuthEnabled, true);
        }

        /// <summary>
        /// Forwards only the account info and user id, with an empty token id, no session data and
        /// both flags false.
        /// </summary>
        public void _x_____xx___x_____xx_xxx(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__xxx_x_xx_xx_x___x__xxx accountInfo, Guid userId)
        {
            _xx_xx__x_x________xx__x(accountInfo, userId, Guid.Empty, null, false, false);
        }
    }
}
