/*
 * Stores and changes user records, per-user settings, share lists, paired-id links and data
 * exchange log entries. Each method opens its own transaction from
 * _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx(), performs its writes and ends with
 * _x____xx_xx_xx__xxx___x_() before the using block disposes it. Several methods also change the
 * in-memory lists _xxxxx__x__x____xxx_xxx and __x___xxx___x__xx_x_x_ after the database work, so
 * those lists track the stored rows. The two inserts that can collide, the new user and the new
 * log entry, retry in a loop. Each retry increments a numeric field and tries again while the
 * failure is SQLite error 19 (a constraint violation) with a specific message; any other failure
 * is rethrown.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______;
using WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public partial class ___x_x_x_x__xxxx_x_x_x__
    {
        #region User Methods
        /// <summary>
        /// Creates or updates a user keyed by both the Guid id and det_CreateUserMsg.UserId, then
        /// calls _xx__x_xx_xx_xx_xx_xxx_() after the transaction has been disposed, whichever path
        /// was taken.
        /// </summary>
        private void __xx_x_xx___x_xx__xx_xx(_xx_x_xxxx_xxx__xx___xx det_CreateUserMsg, Guid id, Guid ProfileImageId, 
            string password, bool IsSystemUser)
        {
            using (_xxx__xxxx_x_xxx__x__xxx dtx =
                _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                // The lookup is done in the in-memory list, not the database, and both keys must
                // match; SingleOrDefault throws if more than one cached user matches.
                _xxxx__xxx____xx___xxx_x user =
                    _xxxxx__x__x____xxx_xxx.SingleOrDefault(u => u._x_xxx__xxx___x___xx___ == id &&
                        u._x_x__x_xxxxxx_x__xxx_xx == det_CreateUserMsg.UserId);
                bool exists =
                    user != null;

                if (user == null)
                {
                    // A new user starts its numeric field at the current list count, but the retry
                    // loop increments it before the first insert. With 3 cached users, the first
                    // attempt uses 4.
                    user = new _xxxx__xxx____xx___xxx_x()
                    {
                        _x_xxx__xxx___x___xx___ = id,
                        _x_x__x_xxxxxx_x__xxx_xx = det_CreateUserMsg.UserId,
                        __xxx__xxx_x_xxxx_xx__ = _xxxxx__x__x____xxx_xxx.Count()
                    };
                }
                // Only for system users are the password hash, profile image and flag set. Other
                // callers leave these values as they were on an existing user and at their
                // defaults on a new one.
                if (IsSystemUser)
                {
                    string passwordHash =
                        __x_x_x_xx_x______x_x___(password);
                    user.__x_xx___x_x____xxxxx___ = passwordHash;
                    user._x__x_xx_xx___xx_x__xx = ProfileImageId;
                    user._xx_x__x_xxx_xxxxxxx__x = true;
                }
                // These profile fields are overwritten on every call, so an update replaces all of
                // them with the message's values.
                user.___x__x_xx__x_xx_x__x_x =
                    det_CreateUserMsg.Username;
                user.____xx_xx__________x___ =
                    det_CreateUserMsg.FirstName;
                user._xx__xxx_______xx_xxxx__ =
                    det_CreateUserMsg.LastName;
                user.____x_x_xxx_x_____x__ =
                    det_CreateUserMsg.EmailAddress;
                user.___x_x_xx__x__x_x_xx_xx_ =
                    det_CreateUserMsg.GroupIds;
                // An existing user is updated in place. It is already in the cached list, so only
                // the insert path adds to that list.
                if (exists)
                {
                    dtx.__xxx___xxxx_x___x_x_x(user);
                }
                else
                {
                    Exception error;
                    // The insert method returns an exception instead of throwing. The loop ends
                    // only by break on success or by a rethrow.
                    do
                    {
                        user.__xxx__xxx_x_xxxx_xx__++;
                        error = dtx.___x_xxx___x_xxxxxxxx__(
                            user);
                        if (error != null)
                        {
                            // Only a failure whose InnerException is a SqliteException can lead to
                            // a retry; anything else is rethrown at once.
                            if (!(error.InnerException is SqliteException))
                            {
                                throw error;
                            }
                            SqliteException ex = error.InnerException as SqliteException;
                            // Code 19 is SQLite's constraint error. The message test narrows the
                            // retry to one constraint, so other constraint failures still throw.
                            if (!(ex.SqliteErrorCode == 19 &&
                                ex.Message.Contains(___x___xxxx_xx___xx_xx("", "\u001F}K÷ïC:ó"))))
                            {
                                throw error;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    while (true);
                    // The user enters the cache only after the insert has succeeded.
                    _xxxxx__x__x____xxx_xxx.Add(user);
                }
                dtx.
_x____xx_xx_xx__xxx___x_();
            }
            _xx__x_xx_xx_xx_xx_xxx_();
        }

        /// <summary>
        /// Hashes the password for storage and comparison. The UTF-8 bytes of the password followed
        /// by the field ___x_x_x__x_____x__x__x go through SHA-256, and each byte is appended with
        /// the same format string. Equal inputs always give equal strings, which the login check
        /// relies on.
        /// </summary>
        private string __x_x_x_xx_x______x_x___(string password)
        {
            byte[] hash =
                System.Security.Cryptography.SHA256.Create().
ComputeHash(
                System.Text.Encoding.UTF8.GetBytes(password + ___x_x_x__x_____x__x__x));
            StringBuilder builder =
                new StringBuilder();
            for (int i = 0;
                i < hash.Length;
                i++)
            {
                builder.
Append(
                hash[i].ToString(___x___xxxx_xx___xx_xx("ì©", "")));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Deletes a user in a fixed order: the resolved service call, then the user's directory,
        /// then the database row, then the cached entries. If Directory.Delete throws, for example
        /// because the directory is missing, the row and cache entries stay.
        /// </summary>
        public void __xx____x_xxxx_____x_x(
            _xxxx__xxx____xx___xxx_x user)
        {
            // A FileNotFoundException from the service call is ignored, so deletion goes on when
            // that file is already gone.
            try
            {
                ____xx__xx_xxx_xx_xxxx.
___xxxx_xxxx__x__x_xx<
                                     ___xxxx____xxxxxx__xxxxx
                                     >().__x_x_x_xxxx_xx_x_x_x_x_(user._x_x__x_xxxxxx_x__xxx_xx);
            }
            catch (FileNotFoundException)
            {

            }

            // The directory path is built from the returned base path and the user's folder name.
            // The true argument deletes it recursively with all its contents.
            Directory.
Delete(
                Path.Combine(___x___x__x_xx__x__x____._xxxxxx_x_x_x__xxx_xxx_x(), user.___x__x__xx_xx__x_xx___x),
                true);
            using (_xxx__xxxx_x_xxx__x__xxx transaction =
                _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                transaction.
_x_x__x____x___xxxxxxx__(
                    user);
                transaction.
_x____xx_xx_xx__xxx___x_();
            }

            // Removes every cached user sharing the deleted user's __xxx_xxx__x_x____x_x___ value,
            // not only the same instance.
            _xxxxx__x__x____xxx_xxx.
RemoveAll(
                u =>
                {
                    return u.__xxx_xxx__x_x____x_x___ == user.__xxx_xxx__x_x____x_x___;
                });
        }

        /// <summary>
        /// Clears the user's flag and saves it. Single throws if no cached user, or more than one,
        /// has this id, and nothing is written in that case.
        /// </summary>
        public void ___xx_xxxx__x___xxxxxx_x(Guid id)
        {
            _xxxx__xxx____xx___xxx_x user = _xxxxx__x__x____xxx_xxx.Single(
                u =>
                {
                    return u.__xxx_xxx__x_x____x_x___ == id;
                });

            user._xx_x__x_xxx_xxxxxxx__x = false;
            using (_xxx__xxxx_x_xxx__x__xxx transaction =
                _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                transaction.
__xxx___xxxx_x___x_x_x(
                    user);
                transaction.
_x____xx_xx_xx__xxx___x_();
            }
        }

        /// <summary>
        /// Checks a login within one brainId. The login may match either the user name or the email
        /// address, compared case-insensitively under the invariant culture. On success it sets the
        /// flag, saves the user and returns the user's UserId.
        /// </summary>
        public bool _xx_x___x_xx__xx_x____(
            string login,
            string password,
            Guid brainId,
            out string errorMessage,
            out Guid userId)
        {
            // SingleOrDefault throws if the login matches two users in the same brain, for example
            // when one user's name equals another user's email.
            _xxxx__xxx____xx___xxx_x user =
                _xxxxx__x__x____xxx_xxx.SingleOrDefault(u =>
                {
                    return u._x_xxx__xxx___x___xx___ ==
brainId &&
                        (u.___x__x_xx__x_xx_x__x_x.Equals(login, StringComparison.InvariantCultureIgnoreCase) ||
                         u.____x_x_xxx_x_____x__.Equals(login, StringComparison.InvariantCultureIgnoreCase));
                }
);
            // An unknown login and a wrong password take the same path, so the caller gets the
            // same localized message and Guid.Empty for both.
            if (user != null &&
                user.__x_xx___x_x____xxxxx___ == __x_x_x_xx_x______x_x___(password))
            {

                user._xx_x__x_xxx_xxxxxxx__x = true;
                using (_xxx__xxxx_x_xxx__x__xxx transaction = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
                {
                    transaction.__xxx___xxxx_x___x_x_x(user);
                    transaction.
_x____xx_xx_xx__xxx___x_();
                }
                errorMessage = null;
                userId = user.
_x_x__x_xxxxxx_x__xxx_xx;
                return true;
            }
            errorMessage = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___x___xxxx_xx___xx_xx("", "4\u0096\u0016#8c37½"), 0, false);
            userId = Guid.Empty;
            return false;
        }

        /// <summary>
        /// Passes both ids to a single transaction call and finishes the transaction.
        /// </summary>
        public void ___x_x______xxxxxx_x_x__(Guid firstId, Guid secondId)
        {
            using (_xxx__xxxx_x_xxx__x__xxx transaction = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                transaction._xxxx_xx_xx_xx_x_(firstId, secondId);
                transaction.
_x____xx_xx_xx__xxx___x_();
            }
        }

        /// <summary>
        /// Read-only query: the result is returned from inside the using block without the
        /// finishing call, and the transaction is disposed as the method returns.
        /// </summary>
        public List<__xxx___x______xxxx_x_x> _____x__xx___xxx_x_xxx__(
            Guid userId)
        {
            using (_xxx__xxxx_x_xxx__x__xxx transaction =
                _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                return transaction._xx__x___x_xxx_xxx_xxxx_(userId);
            }
        }
        /// <summary>
        /// Builds the setting through its factory method, inserts it and returns that same instance
        /// to the caller.
        /// </summary>
        public __xx_xx_x___x___xxxx___ __x__xxxxxxx__x___xx__x_(
            string ______x_xxxxxxxxxx_xxxxx,
            string value)
        {
            __xx_xx_x___x___xxxx___ setting =
                __xx_xx_x___x___xxxx___.___x_xxx_xxxx_x____x__xx(
                    ______x_xxxxxxxxxx_xxxxx,
                    value);
            using (_xxx__xxxx_x_xxx__x__xxx transaction =
                _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                transaction.
__xxx___x_xxxxx__xxx__x_(
                    setting);
                transaction.
_x____xx_xx_xx__xxx___x_();
            }
            return setting;
        }

        public void ______xxx_x_xxxxxx_xxxxx(
           __xx_xx_x___x___xxxx___ setting)
        {
            using (_xxx__xxxx_x_xxx__x__xxx transaction =
                _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                transaction.__xxx___xxxx_x___x_x_x(setting);
                transaction.
_x____xx_xx_xx__xxx___x_();
            }
        }

        /// <summary>
        /// Deletes by id through the generic overload typed to the settings class, so no loaded
        /// setting object is needed.
        /// </summary>
        public void __x__x__x_x_xx__xxxx____(Guid id)
        {
            using (_xxx__xxxx_x_xxx__x__xxx transaction =
                _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                transaction._x_x__x____x___xxxxxxx__<__xx_xx_x___x___xxxx___>(id);
                transaction.
_x____xx_xx_xx__xxx___x_();
            }
        }
        /// <summary>
        /// Returns null when no share record exists for the pair, which callers can tell apart from
        /// an empty list.
        /// </summary>
        public List<Guid> __x_______xx____x__xx__x(Guid firstId, Guid secondId)
        {
            using (_xxx__xxxx_x_xxx__x__xxx transaction =
                _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                _xx_x__xxxx_x__xx____x_x share = transaction._xxx_xxx___xxxx_x_xxxxxx(
                    firstId,
                    secondId);
                return share != null ? share._____xx_x_xxxxxxxxx__x_ : null;
            }
        }

        /// <summary>
        /// Writes the id list for the pair in one transaction.
        /// </summary>
        public void __x_xxx_xx_xx__x_x_____x(
            Guid firstId,
            Guid secondId,
            List<Guid> ids)
        {
            using (_xxx__xxxx_x_xxx__x__xxx transaction = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                transaction.__xxxx_xx___x__x_xxxxx_(
                    firstId,
                    secondId,
                    ids);
                transaction.
_x____xx_xx_xx__xxx___x_();
            }
        }
        /// <summary>
        /// The cached list is added to only after the database call and the finishing call have
        /// returned, so a throw from either leaves the cache unchanged.
        /// </summary>
        public void ____x_xxxxxxxxx_xxxx__x(___xx_xxxxx__xx_x__xx_x_ ex)
        {
            using (_xxx__xxxx_x_xxx__x__xxx transaction =
                _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                transaction.__xx_xxx__xx__xxx__x_x_x(ex.__x___x_xx_xxxxxxx______, ex._x____xx__xxx_xx__xxxx_);
                transaction.
_x____xx_xx_xx__xxx___x_();
            }
            __x___xxx___x__xx_x_x_.Add(ex);
        }
        /// <summary>
        /// Removes from the cache every item whose two keys both equal those of ex, after the
        /// database removal.
        /// </summary>
        public void _x_x_xxxx_x___xxxx_(___xx_xxxxx__xx_x__xx_x_ ex)
        {
            using (_xxx__xxxx_x_xxx__x__xxx transaction = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                transaction.___xx__xx__x___xx_x(ex.__x___x_xx_xxxxxxx______, ex._x____xx__xxx_xx__xxxx_);
                transaction.
_x____xx_xx_xx__xxx___x_();
            }
            __x___xxx___x__xx_x_x_.RemoveAll(item =>
            {
                return item.__x___x_xx_xxxxxxx______ == ex.__x___x_xx_xxxxxxx______ && item._x____xx__xxx_xx__xxxx_ == ex._x____xx__xxx_xx__xxxx_;
            });
        }

        /// <summary>
        /// Records a completed data exchange. The cast throws InvalidCastException if the job does
        /// not implement IDataExchangeLoggable. The duplicate check, log insert, sync state and
        /// brain entry all run in one transaction, and the outside calls follow after it.
        /// </summary>
        public void __x_xx_xxxx_xx___x_xx___(IDataExchangeJob dataExchange)
        {
            IDataExchangeLoggable loggable = (IDataExchangeLoggable)dataExchange;
            using (_xxx__xxxx_x_xxx__x__xxx transaction = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                 // All log entries of this type are loaded, both for the duplicate test and to
                 // find the highest sequence value.
                 List<___xxxxxxx_x_xxx_x__x_xx> logEntries =
                    transaction._x____x_____xxx____x_<___xxxxxxx_x_xxx_x__x_xx>();
                // A second entry with the same loggable key and job value is rejected with an
                // exception before anything is written.
                if (logEntries.Any(
                    entry =>
                    {
                        return entry._xxx_x__xx__xxx____x_ == loggable.__x_xxxx_xx______xx_x_x_ && entry.__x__x______x_xxx_______ == dataExchange.__x____xxxx_x__xx_xxxx_x;
                    }
))
                                throw new Exception(___x___xxxx_xx___xx_xx("", "êÉ;ø\u0002éþÞ\u0098\u008FXß\t"));
                ___xxxxxxx_x_xxx_x__x_xx
newEntry = ___xxxxxxx_x_xxx_x__x_xx.__xxx_x___x___x_xxxx__x_(
                    loggable.__x_xxxx_xx______xx_x_x_,
                    dataExchange.__x____xxxx_x__xx_xxxx_x);
                // The value is set to 1 when the log is empty and to the maximum plus one
                // otherwise, and the loop increments it before inserting. An empty log gives a
                // first attempt of 2; a maximum of 5 gives 7.
                newEntry._x_xxxx__x____x___x_xxx_ = 1;
                if (logEntries.Count > 0)
                {
                    newEntry._x_xxxx__x____x___x_xxx_ = logEntries.Max(
                        entry =>
                        {
                            return entry._x_xxxx__x____x___x_xxx_;
                        }) + 1;
                }
                Exception error;
                do
                {
                    newEntry._x_xxxx__x____x___x_xxx_++;
                    // Same retry rule as user creation: only the specific constraint failure
                    // advances the value and tries again.
                    error = transaction.___x_xxx___x_xxxxxxxx__(newEntry);
                    if (error != null)
                    {
                        if (!(error.InnerException is SqliteException))
                        {
                            throw error;
                        }
                        SqliteException ex = error.
InnerException as SqliteException;
                        if (!(ex.SqliteErrorCode == 19 &&
                            ex.Message.Contains(___x___xxxx_xx___xx_xx("ÆàúÿÏÜíÄÜ\u00AD¥¡÷¢\u0095\u008F\u009C\u0092Onk", "\u000E\u0099vgk8ÛdÑ¸"))))
                        {
                            throw error;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                while (true);
                // The sync state is looked up by the loggable key and the job's sub-object id. It
                // is inserted when missing and updated only when its stored value differs, so an
                // unchanged state causes no write.
                _x_xx__xxxxxx___x_xx syncState =
                    transaction._xxxx_x_xx__x_x__xxx__x(loggable.__x_xxxx_xx______xx_x_x_,
                    dataExchange._x_x_xx_x__xx_x_x_x_x_xx._x____xx__xxx_xx__xxxx_);
                if (syncState == null)
                {
                    syncState = new _x_xx__xxxxxx___x_xx(
                        loggable.__x_xxxx_xx______xx_x_x_,
                        dataExchange._x_x_xx_x__xx_x_x_x_x_xx._x____xx__xxx_xx__xxxx_,
                        dataExchange._x_x_xx_x__xx_x_x_x_x_xx.__xxx_xxxx_x___x__xx____);
                    transaction.__xxx___x_xxxxx__xxx__x_(
                        syncState);
                }
                else if (syncState.___xx_xx_xx_xx___xx___xx != dataExchange._x_x_xx_x__xx_x_x_x_x_xx.__xxx_xxxx_x___x__xx____)
                {
                    syncState.___xx_xx_xx_xx___xx___xx = dataExchange._x_x_xx_x__xx_x_x_x_x_xx.__xxx_xxxx_x___x__xx____;
                    transaction.
__xxx___xxxx_x___x_x_x(
                        syncState);
                }
                 // A missing brain entry is created with its enum field cast from 2; an existing
                 // entry is left as it is.
                 _____x__x_x_x_x__xxx_xx brainEntry =
                    transaction._x__x___xx____xx__xx_x__<_____x__x_x_x_x__xxx_xx>(
                    loggable.__x_xxxx_xx______xx_x_x_);
                if (brainEntry == null)
                {
                    brainEntry = new _____x__x_x_x_x__xxx_xx()
                    {
                        __xxx_xxx__x_x____x_x___ = loggable.__x_xxxx_xx______xx_x_x_,
                        _x___x_xxxx_xx__xx_x___x = (_xx___xx_x_xx_xxxxxx___x)2
                    };
                    transaction.__xxx___x_xxxxx__xxx__x_(
                        brainEntry);
                }
                transaction.
_x____xx_xx_xx__xxx___x_();
            }
            // This check runs after the transaction has finished, so when it returns false the
            // exception is thrown with the log, sync state and brain entry already written.
            if (!((__xxxx_xx_x_x_x_xx__x__x<
                _x__x_____x__x_xx__xxxxx>)_x_xxx_x____xx__xx_x___.
___xxxx__xx_____xxxxx(
                dataExchange._x_x_xx_x__xx_x_x_x_x_xx))._x_xx__x_x__x_xx____x())
            {
                throw new Exception(___x___xxxx_xx___xx_xx("\u00A0\u009E\u0081\u0095p)trr@XZT&h :9D)\0\u0018éé®óõÏÏÂ", " #·êópßä"));
            }
            // Reached only when the check passed; hands the job's sub-object to the final call.
            ______x_xxxx_x__x.___x_xx_x__xx_x__x_xx_x(dataExchange._x_x_xx_x__xx_x_x_x_x_xx);
        }
        #endregion
    }
}
