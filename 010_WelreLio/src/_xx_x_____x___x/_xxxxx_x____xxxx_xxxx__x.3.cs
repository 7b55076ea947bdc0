/*
 * Keeps the in-memory account list __xx___x_xxx_x_x_x__x_x_ and entry list __x______x__x_xxxx__xxx
 * in step with the database, and stores settings and job records. Each database operation opens
 * its own context from _x__x___xx_x___x_____xx_, makes its changes and ends with
 * __________xx___x_xx__xx before the context is disposed. Changes that alter the in-memory lists
 * are written to the database first, and the list is changed only if that succeeds. Account and
 * job records are inserted through a retry loop: when SQLite reports a constraint failure (code
 * 19) whose message contains a given text, a counter field is bumped and the insert is tried
 * again.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;
using WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xxxxx_x____xxxx_xxxx__x
    {
        /// <summary>
        /// Finds or creates the account for this brain and user, copies the user's name, email and
        /// group fields onto it, and saves it. When updatePassword is false, the stored hash, token
        /// and signed-in flag are left as they are. A new account then keeps its default hash.
        /// </summary>
        void ___x_xx_x_______xx_x_xx(__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._xx___xxxx__x_xxxx_xxxx user, Guid brainId, Guid tokenId, String password, Boolean updatePassword)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                var account = __xx___x_xxx_x_x_x__x_x_.SingleOrDefault(item => item._________x_xxxxxx__x____ == brainId
                    && item.UserId == user.UserId);
                // Recorded before the null branch replaces account, so that a new account is
                // inserted rather than updated.
                var exists = (account != null);
                // The counter starts at the current list size and is bumped before each insert
                // attempt. With 3 accounts in the list, the first try uses 4, a constraint clash
                // retries with 5, and so on.
                if (account == null)
                { account = new ___x____xxxx_x_xxx____xx { _________x_xxxxxx__x____ = brainId, UserId = user.UserId, _x_xx____xxxxxxxx_x_x__ = __xx___x_xxx_x_x_x__x_x_.Count() }; }

                if (updatePassword)
                {
                    var hash = _x_xx___x_xxxx_xx_xx__x(password);
                    account._xx_x_xxx___xxxxx___x_xx = hash;
                    account.__x_xxx_x__xx__x_x__xx_ = tokenId;
                    account.IsSignedIn = true;
                }


                account.__x____xxx___xxx_x_xxxx_ = user.Username;
                account._x__x__xx_x_x___xx_x_x = user.FirstName;
                account.____x__x___xxxxxxx_xxxx = user.LastName;
                account._x_xxx____x_xxxx_x_xx_x = user.EmailAddress;
                account._x_xxxxxxxx__x___xxx__x_ = user.GroupIds;

                // Existing accounts are only updated. They are already in the in-memory list.
                if (exists)
                { context._x___x_xxx_xxx___x_x_xx(account); }
                else
                {
                    Exception error = null;
                    do
                    {
                        account._x_xx____xxxxxxxx_x_x__++;
                        // _xxxxx_x__xx_xxxxxx_xx returns the failure instead of throwing, so null
                        // means the insert worked and the loop ends.
                        if ((error = context._xxxxx_x__xx_xxxxxx_xx(account)) == null) { break; }
                        // Only a SQLite constraint error (code 19) whose message holds the
                        // expected text leads to a retry. Any other failure leaves the loop and is
                        // rethrown below.
                        if (!(error.InnerException != null && error.InnerException is Microsoft.Data.Sqlite.SqliteException)) { break; }
                        var sqliteError = (error.InnerException as Microsoft.Data.Sqlite.SqliteException);
                        if (sqliteError.SqliteErrorCode != 19) { break; }
                        if (!sqliteError.Message.Contains(_xxx__xx__xxx__xx_xx_x("", "")))
                        {
                            break;
                        }
                    } while (true);
                    // Rethrowing here means a failed insert never reaches the in-memory list.
                    if (error != null) { throw error; }

                    __xx___x_xxx_x_x_x__x_x_.Add(account);
                }

                context.__________xx___x_xx__xx();
            }

            // Runs after the context is disposed, so it sees the saved state.
            ________xxx_x__x____x_x();
        }

        /// <summary>
        /// Appends the __xxxx_____xx_x_xxx_____ value to the text, hashes the UTF-8 bytes with
        /// SHA-256 and joins the 32 bytes, each formatted with the same format string. Sign-in
        /// compares against this exact string, so the appended value and the format must not
        /// change.
        /// </summary>
        private string _x_xx___x_xxxx_xx_xx__x(String text)
        {
            var hashBytes = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text + __xxxx_____xx_x_xxx_____));

            var builder = new StringBuilder();
            for (var i = 0; i < hashBytes.Length; i++)
            {
                builder.Append(hashBytes[i].ToString(_xxx__xx__xxx__xx_xx_x("z;", "N¯å\u001E_--÷q")));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Removal proceeds in a fixed order: the per-user cleanup call first, then the account's
        /// folder, then the database row, then the list entry. If the folder delete throws, for
        /// example because the folder is missing, the row and the list entry remain.
        /// </summary>
        public void _xx__xx______xx___xx__x(___x____xxxx_x_xxx____xx account)
        {
            try
            {
                // A missing file during this cleanup is ignored so that the removal can go on.
                _x__x_x__x_x_x__xx_x_xx.____x_x_xx__xxxxxx_x__xx<__x_xx_x_xxx_______xxxx_>().___xx_xxx______xx______x(account.UserId);
            } catch (FileNotFoundException) { }

            // The recursive delete removes the whole folder named by the account's field under the
            // base path.
            Directory.Delete(Path.Combine(__xx_x__x_x_xxx_x_xxx_x_._xxxxxx_x_____xx__xxxxx(), account.__xx_x__xxx__x___x___x_x), true);

            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                context.______x_xx_xx___x_x_xx_(account);
                context.__________xx___x_xx__xx();
            }

            // Matches on the account id, so every list entry with that id is dropped.
            __xx___x_xxx_x_x_x__x_x_.RemoveAll(item => item.___xxx_x___x_xx____x_ == account.___xxx_x___x_xx____x_);
        }
        /// <summary>
        /// Single throws if no account, or more than one, has this id. The flag is cleared in
        /// memory before the database row is updated.
        /// </summary>
        public void ______xx_xxx_xx__xxx__x(Guid accountId)
        {
            var account = __xx___x_xxx_x_x_x__x_x_.Single(item => item.___xxx_x___x_xx____x_ == accountId);
            account.IsSignedIn = false;

            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                context._x___x_xxx_xxx___x_x_xx(account);
                context.__________xx___x_xx__xx();
            }
        }

        /// <summary>
        /// Within the brain, the login may match either the username field or the email field,
        /// ignoring case. If two accounts match, for instance one's username equals another's
        /// email, SingleOrDefault throws.
        /// </summary>
        public bool __x_xxxxx____xx______xx_(String login, String password, Guid brainId,
                                                  out String errorMessage, out Guid userId)
        {
            var account = __xx___x_xxx_x_x_x__x_x_.SingleOrDefault(item => item._________x_xxxxxx__x____ == brainId
                && (item.__x____xxx___xxx_x_xxxx_.Equals(login, StringComparison.InvariantCultureIgnoreCase)
                    || item._x_xxx____x_xxxx_x_xx_x.Equals(login, StringComparison.InvariantCultureIgnoreCase)));

            Boolean valid = false;
            if (account != null)
            {
                var hash = _x_xx___x_xxxx_xx_xx__x(password);
                // The password is checked by hashing it the same way it was stored and comparing
                // the strings exactly.
                if (account._xx_x_xxx___xxxxx___x_xx == hash)
                {
                    valid = true;
                }
            }

            if (valid)
            {
                account.IsSignedIn = true;

                using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
                {
                    context._x___x_xxx_xxx___x_x_xx(account);
                    context.__________xx___x_xx__xx();
                }

                errorMessage = null;
                userId = account.UserId;
                return true;
            }

            // An unknown login and a wrong password both produce this same message, with userId
            // set to Guid.Empty.
            errorMessage = __xx__x___x__x__x_x____x.GetText(_xxx__xx__xxx__xx_xx_x("", "\u001Fcôî\n¸"), 0, false);
            userId = Guid.Empty;
            return false;
        }

        public void _x_xxx____x_x_xx___x____(Guid firstId, Guid secondId)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                context._x__xx__xx__x_xxxx_x_xxx(firstId, secondId);
                context.__________xx___x_xx__xx();
            }
        }
        /// <summary>
        /// The query runs and its result is returned before the context is disposed.
        /// </summary>
        public List<_x__xxx_xxxxxxxx__xxxxx> __xxx__xx______x__x_xxx_(Guid ownerId)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                return context.__x_xx_x__x____x_xx_x__(ownerId);
            }
        }
        /// <summary>
        /// The created setting is returned so that the caller has the instance that was stored.
        /// </summary>
        public _x_x_xxxxxxx___xxx__ _xx_x___x_x__x_x_x_x_xx_(String key, String value)
        {
            var setting = _x_x_xxxxxxx___xxx__._x_xx_xxx____x__xxxx__(key, value);
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                context.___xx__xx_xxxx___xxxx___<_x_x_xxxxxxx___xxx__>(setting);
                context.__________xx___x_xx__xx();
            }

            return setting;
        }

        public void __xxx__x_xxxx_xx__x_xxxx(_x_x_xxxxxxx___xxx__ setting)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                context._x___x_xxx_xxx___x_x_xx(setting);
                context.__________xx___x_xx__xx();
            }
        }

        public void _x____xx______x_xx_x_xx(Guid settingId)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                context.______x_xx_xx___x_x_xx_<_x_x_xxxxxxx___xxx__>(settingId);
                context.__________xx___x_xx__xx();
            }
        }


        /// <summary>
        /// Returns null when no entry exists for the pair, which callers can tell apart from an
        /// empty list.
        /// </summary>
        public List<Guid> __x_x_x___x_x_xxxx_x__xx(Guid firstId, Guid secondId)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                var entry = context._x___x____x_xx__xx_x__xx(firstId, secondId);
                return entry != null ? entry.__x__xx_xx_____xxxx_xx_ : null;
            }
        }

        public void _xx_____xxxxxxx__xx__x_x(Guid firstId, Guid secondId, List<Guid> ids)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                context.__xxx__xx_____xx____xxx_(firstId, secondId, ids);
                context.__________xx___x_xx__xx();
            }
        }
        /// <summary>
        /// The pair is stored in the database first and then appended to the in-memory list, which
        /// _x___x_xxxxxxx_x_x_ reads.
        /// </summary>
        public void _xx_x_x_xx__x_xx_x____(__x___x_x__x_x_xx_x_x_ entry)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                context._____x_xxxxxxx__xxxx__xx(entry.__xx_xxx__xx_xxx__xxx_, entry.___xxx__xx_xx__x__x___x_);
                context.__________xx___x_xx__xx();
            }

            __x______x__x_xxxx__xxx.Add(entry);
        }

        public void _x_xx_xx___x_x__x_x___xx(__x___x_x__x_x_xx_x_x_ entry)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                context.___xx_xx__xx__xx_x__x_x(entry.__xx_xxx__xx_xxx__xxx_, entry.___xxx__xx_xx__x__x___x_);
                context.__________xx___x_xx__xx();
            }

            // Removes every list entry whose two ids both match, duplicates included.
            __x______x__x_xxxx__xxx.RemoveAll(item => item.__xx_xxx__xx_xxx__xxx_ == entry.__xx_xxx__xx_xxx__xxx_
                                    && item.___xxx__xx_xx__x__x___x_ == entry.___xxx__xx_xx__x__x___x_);
        }

        /// <summary>
        /// Registers a data exchange job. It rejects a duplicate, inserts a numbered record,
        /// creates or refreshes the blob record and the transfer state, and saves all of them in
        /// one call. After the context is closed it runs the job's item through two helpers. If the
        /// first helper fails, the saved records stay in place.
        /// </summary>
        public void _x____xx_xx_x_xxx__x___x(IDataExchangeJob job)
        {
            using (_x_x_x_xxx__x__x_x_xx_x context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_())
            {
                var existing = context.__xx_xx_x_x_xxx_xx_x_xxx<____xx_x_____x_x_xx__x__>();
                if (existing.Any(item => item._xxx___x___xxxxxxx___xxx == job._x_x___xxxxxx_x__xx_
                    && item.___x___x_xx_x__x__xxxx_ == job.________xxx_x___x_xx__x_))
                { throw new Exception(_xxx__xx__xxx__xx_xx_x("þ¨¢··\u0094¥\u009C\u0094\u0095j+suRBOQEc/)1,\u0012\u001E", "6ÊøÃ")); }

                ____xx_x_____x_x_xx__x__ record = ____xx_x_____x_x_xx__x__._xx__x_x_x_xx_xx__xx___(job._x_x___xxxxxx_x__xx_, job.________xxx_x___x_xx__x_);
                // The number starts at 1, or at the existing maximum plus 1. The loop bumps it
                // before every insert, so with no records the first try uses 2, and with a maximum
                // of 5 it uses 7.
                record.___x__xx_x_xx______xx_xx = 1;
                if (existing.Count > 0)
                {
                    record.___x__xx_x_xx______xx_xx = existing.Max(item => item.___x__xx_x_xx______xx_xx) + 1;
                }

                Exception error = null;
                do
                {
                    record.___x__xx_x_xx______xx_xx++;

                    if ((error = context._xxxxx_x__xx_xxxxxx_xx(record)) == null) { break; }
                    if (!(error.InnerException != null && error.InnerException is Microsoft.Data.Sqlite.SqliteException)) { break; }
                    var sqliteError = (error.InnerException as Microsoft.Data.Sqlite.SqliteException);
                    if (sqliteError.SqliteErrorCode != 19) { break; }
                    if (!sqliteError.Message.Contains(_xxx__xx__xxx__xx_xx_x("LztAEF{2&';/M(\u0003\u0019\u0016èÆñâ", ">²%ø\u0098:óÃµh")))
                    {
                        break;
                    }
                } while (true);

                if (error != null) { throw error; }


                ____xxx__x_xxxxx___x_xxx blobRecord = context.___x___xx__x_xxxx___xxxx(job._x_x___xxxxxx_x__xx_,
                                                                               job._x_xxx____xx_xx_x__.___xxx__xx_xx__x__x___x_);
                // A missing blob record is added. An existing one is written back only when the
                // field differs from the job's value.
                if (blobRecord == null)
                {
                    blobRecord = new ____xxx__x_xxxxx___x_xxx(job._x_x___xxxxxx_x__xx_,
                                                              job._x_xxx____xx_xx_x__.___xxx__xx_xx__x__x___x_,
                                                              job._x_xxx____xx_xx_x__._x_______x_x_x__x__x_);

                    context.___xx__xx_xxxx___xxxx___<____xxx__x_xxxxx___x_xxx>(blobRecord);
                }
                else if (blobRecord._xx_xxx__x__x_x_x_x__x__ != job._x_xxx____xx_xx_x__._x_______x_x_x__x__x_)
                {
                    blobRecord._xx_xxx__x__x_x_x_x__x__ = job._x_xxx____xx_xx_x__._x_______x_x_x__x__x_;
                    context._x___x_xxx_xxx___x_x_xx(blobRecord);
                }

                var transferState = context.__xx_xxx_xxxxxxxxxxx___x<_xxx__x___xx___x_xxxx_xx>(job._x_x___xxxxxx_x__xx_);
                // A new transfer state for the job starts in the Download mode.
                if (transferState == null)
                {
                    transferState = new _xxx__x___xx___x_xxxx_xx
                    {
                        ___xxx_x___x_xx____x_ = job._x_x___xxxxxx_x__xx_,
                        _xxx_x_xxx__x____xxxx_xx = __xxxx___x_xx___x_xx_xx_.__xxxxx_xxx__x__x___x_.Download
                    };

                    context.___xx__xx_xxxx___xxxx___<_xxx__x___xx___x_xxxx_xx>(transferState);
                }

                // One save call persists the blob record and transfer state changes together.
                context.__________xx___x_xx__xx();
            }

            // This runs only after the records are saved. A failure throws, and the final helper
            // call is then skipped.
            if (!(_x__xxxxxx_xx_x___x___xx._xx_xxxxxx___x___xx__x__(job._x_xxx____xx_xx_x__)).IsSuccess())
            {
                throw new Exception(_xxx__xx__xxx__xx_xx_x("»t\u007F{i\u0002MU[[1%==A\u0007\u0003\u0012]ÆùóðÎ\u0087ÈÜÐ¦¹", "o\u0003ñ\u009Aì3"));
            }


            _xx_x__xxx__x_x_xxx__._x___xx_x_xx__xx__xxxxx(job._x_xxx____xx_xx_x__);
        }

        /// <summary>
        /// Checks only the in-memory list, and only for an entry matching both ids.
        /// </summary>
        public bool _x___x_xxxxxxx_x_x_(__x___x_x__x_x_xx_x_x_ entry)
        {
            return __x______x__x_xxxx__xxx.Any(item => item.__xx_xxx__xx_xxx__xxx_ == entry.__xx_xxx__xx_xxx__xxx_
                                        && item.___xxx__xx_xx__x__x___x_ == entry.___xxx__xx_xx__x__x___x_);
        }
    }
}
