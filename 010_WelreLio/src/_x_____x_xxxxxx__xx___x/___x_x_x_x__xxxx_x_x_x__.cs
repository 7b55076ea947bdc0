/*
 * Writes metadata files for stored brain and user records, and answers lookups that link user
 * names and ids, brain names and ids, and access levels. The first method opens a database
 * context, skips each brain whose data file already exists, writes an access-list file for the
 * rest, and then writes a file for every user. Name and id lookups search two collections held on
 * the class, a user collection and a brain-access collection. The brain-name lookup reloads the
 * brain-access collection from the database when the cached copy has no match. The path-info
 * builder combines these lookups with the database access records and the user's parent ids to
 * pick one access level.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______;
using WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;

using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using System.IO;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx;

#pragma warning disable IDE1006

namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public partial class ___x_x_x_x__xxxx_x_x_x__
    {
        /// <summary>
        /// Check the data path for brain files where the db no longer exists and generate them
        /// </summary>
        /// <remarks>this is for upgrading from older versions</remarks>
        public void _xx__x_xx_xx_xx_xx_xxx_()
        {
            // One context serves both loops and is disposed when the method ends.
            using (var brainContext = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                var previousBrains = brainContext._x____x_____xxx____x_<___xxxxxxx_x_xxx_x__x_xx>();
                foreach (var brain in previousBrains)
                {
                    // Each brain has its own try block, so a failed lookup or write is logged and
                    // the loop moves on to the next brain.
                    try
                    {
                        //first figure out if the db exists
                        string userName = _xxx_xxx____x_xx_x_xxx_(brain.__x__x______x_xxx_______);
                        // This lookup throws when the cached access list has no entry for this
                        // user and brain, even after a reload; the catch below then logs the
                        // failure and skips the brain.
                        string brainName = _x___xx______xxx__x_x_x_(brain.__x__x______x_xxx_______, brain._xxx_x__xx__xxx____x_);
                        // The path info is built with a fixed access value and a true flag; only
                        // its existence check and its directory are used here.
                        var pathInfo = new ___xx_xxxxx__xx_x__xx_x_(brain.__x__x______x_xxx_______, userName, brain._xxx_x__xx__xxx____x_, brainName, _xxxxxxxx_x__x_xxx_xx_x._xx____x_x_xxx_x_xxxxx, true);

                        // Brains whose data file already exists are left untouched, so their
                        // metadata is never rewritten by this pass.
                        if (pathInfo._xx____xxxxxxx____x_x__x)
                        {
                            //the file exists so assume we don't need to do anything here
                            continue;
                        }

                        // The metadata file sits in the directory derived from the path info,
                        // under a fixed file name.
                        string metaDataPath = System.IO.Path.Combine(_xxx_x_xxxxx_xx_xx_x__x_._xxx_x___x_xx___xx___x(pathInfo), _xxx__xxx__x__xx___xx._____xx__x_x___xxxxxx_x);
                        

                        //create the file, and the output we want to show
                        _xxx__xxx__x__xx___xx fileContents = new _xxx__xxx__x__xx___xx();
                        fileContents.BrainId = brain._xxx_x__xx__xxx____x_;
                        //now copy the access to the file
                        foreach (var access in brainContext._x_x_x________x__xx__x_(brain._xxx_x__xx__xxx____x_))
                        {
                            // The access level is stored as the enum's integer value, keyed by
                            // each access record's user field.
                            fileContents.BrainAccess[access.__x__xx_xx____xxx_x_xxx] = (int)access.___xx_xx_xx_xx___xx___xx;
                        }
                        ////and finally write the file
                        if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(metaDataPath)))
                        {
                            // The write is skipped when the target directory is missing; unlike
                            // the user loop below, no directory is created here.
                            System.IO.File.WriteAllText(metaDataPath, _xxxxxxx__xx_xxxxxxx_.___xx_x_xxxx_xxx______(fileContents));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message carries the brain id and the full exception text, and the
                        // loop continues.
                        __x_xxx_xxx_x___x__xx_x_._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___x___xxxx_xx___xx_xx("", "-4\u0007Ô") + string.Format("{0}", brain._xxx_x__xx__xxx____x_) + ___x___xxxx_xx___xx_xx("®§", "ëê­{.µè") + string.Format("{0}", ex)));
                    }
                }

                var previousUsers = brainContext._x____x_____xxx____x_<_xxxx__xxx____xx___xxx_x>();
                foreach (var user in previousUsers)
                {
                    try
                    {
                        // The user's file path is a base directory, then the user's name field as
                        // a subfolder, then a fixed file name.
                        string metaDataPath = System.IO.Path.Combine(System.IO.Path.Combine(___x___x__x_xx__x__x____._xxxxxx_x_x_x__xxx_xxx_x(), user.___x__x__xx_xx__x_xx___x), _xxxx___xx__xx___x_x_xx_.______x__xxxx_xxx_xxx__);
                        //create the file, and the output we want to show
                        _xxxx___xx__xx___x_x_xx_ fileContents = new _xxxx___xx__xx___x_x_xx_();
                        fileContents.UserId = user._x_x__x_xxxxxx_x__xxx_xx;
                        fileContents.Username = user.___x__x_xx__x_xx_x__x_x;
                        fileContents.EmailAddress = user.____x_x_xxx_x_____x__;
                        fileContents.FirstName = user.____xx_xx__________x___;
                        fileContents.LastName = user._xx__xxx_______xx_xxxx__;
                        // Creates any missing folders on the path and does nothing if they exist.
                        // User files are written without an existence check, so existing ones are
                        // overwritten.
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(metaDataPath));
                        System.IO.File.WriteAllText(metaDataPath, _xxxxxxx__xx_xxxxxxx_.___xx_x_xxxx_xxx______(fileContents));
                    }
                    catch (Exception ex)
                    {
                        // Logged per user with the user id, so one failure does not stop the
                        // remaining users.
                        __x_xxx_xxx_x___x__xx_x_._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___x___xxxx_xx___xx_xx("", "¹Ù½¶") + string.Format("{0}", user._x_x__x_xxxxxx_x__xxx_xx) + ___x___xxxx_xx___xx_xx("ÝÚ", "¥ý\u001A6Ë}") + string.Format("{0}", ex)));
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure the stored user that carries the special identifying value exists with the
        /// expected status, then returns the Count of the user list read at the start.
        /// </summary>
        public int ___x_x__x___x_x__x__()
        {
            using (var context = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                var users = context._x____x_____xxx____x_<__xx_xx_x___x___xxxx___>();
                // SingleOrDefault throws if more than one stored user carries the identifying
                // value.
                var emptyUser = users.SingleOrDefault(u => u.__xxx_xxx__x_x____x_x___ == __xx_xx_x___x___xxxx___._x_x___xx_x_xx_x_xx_xxx);
                if (emptyUser == null)
                {
                    // When no such user exists, a new one is added with fixed name, marker and
                    // status values.
                    var newUser = new __xx_xx_x___x___xxxx___
                    {
                        ____xx___xx__xxxx_x_xx = ___x___xxxx_xx___xx_xx("", "y1±ZT"),
                        __xxx_xxx__x_x____x_x___ = __xx_xx_x___x___xxxx___._x_x___xx_x_xx_x_xx_xxx,
                        _xxx_xxxxxx__x__x_x_x_x_ = __xx_xx_x___x___xxxx___.__xx__x_xx___xx___x_xx__
                    };
                    context.__xxx___x_xxxxx__xxx__x_(newUser);
                }
                else if (emptyUser._xxx_xxxxxx__x__x_x_x_x_ == __xx_xx_x___x___xxxx___._x_x__xxx_xxxxxxx____xxx)
                {
                    // An existing record whose status equals the one checked value is switched to
                    // the status that new records get. Records with any other status are left
                    // alone.
                    emptyUser._xxx_xxxxxx__x__x_x_x_x_ = __xx_xx_x___x___xxxx___.__xx__x_xx___xx___x_xx__;
                    context.__xxx___xxxx_x___x_x_x(emptyUser);
                }
                // The save call runs on every path, including when nothing was added or changed.
                context._x____xx_xx_xx__xxx___x_();
                return users.Count;
            }
        }

        /// <summary>
        /// Get all users from the local database 
        /// </summary>
        /// <returns>all the users from the database</returns>
        public List<__xx_xx_x___x___xxxx___> _xxx__x__x___x_x_x_x__xx()
        {
            // Each call opens a fresh context, so the list reflects the database at call time.
            using (var context = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                var results = context._x____x_____xxx____x_<__xx_xx_x___x___xxxx___>();
                // add the empty user to the list when it is set
                if (__xx_xx_x___x___xxxx___._xx____xxx_x__xxxx_____ != null)
                {
                    // The static user, when set, is appended after the stored users, so it is the
                    // last element.
                    results.Add(__xx_xx_x___x___xxxx___._xx____xxx_x__xxxx_____);
                }

                return results;
            }
        }

        /// <summary>
        /// The static user always wins when it is set. Otherwise the stored user with the
        /// identifying value is chosen, falling back to the first stored user, or null if there are
        /// none.
        /// </summary>
        public __xx_xx_x___x___xxxx___ _xx____xxxxxx__x___xxxx_()
        {
            if (__xx_xx_x___x___xxxx___._xx____xxx_x__xxxx_____ != null)
            {
                return __xx_xx_x___x___xxxx___._xx____xxx_x__xxxx_____;
            }
            var users = _xxx__x__x___x_x_x_x__xx();
            var user = users.FirstOrDefault(u => u.__xxx_xxx__x_x____x_x___ == __xx_xx_x___x___xxxx___._x_x___xx_x_xx_x_xx_xxx);
            if (user == null && users.Count > 0)
            {
                user = users[0];
            }
            return user;
        }


        /// <summary>
        /// The special constant name maps straight to the special id without a search. Other names
        /// are looked up in the cached user collection.
        /// </summary>
        public bool _x_x_xx__xx__xxxxxxx_x(string userName, out Guid userId)
        {
            if (userName == _xxxx__xxx____xx___xxx_x.__xxx__x__x_x___xx_x__xx)
            {
                userId = _xxxx__xxx____xx___xxx_x._xx____x_x_xxx_x_xxxxx;
            }
            else
            {
                // SingleOrDefault throws if two cached users share the name.
                var user = _xxxxx__x__x____xxx_xxx.SingleOrDefault(u => u.___x__x__xx_xx__x_xx___x == userName);
                if (user == null)
                {
                    // On a miss the out value is Guid.Empty and the result is false.
                    userId = Guid.Empty;
                    return false;
                }
                userId = user._x_x__x_xxxxxx_x__xxx_xx;
            }
            return true;
        }

        public bool ________x_xx_x__xx_xx_x_(Guid userId, string brainName, out Guid brainId)
        {
            // Matches on both name and user field. Unlike the id-based lookup, this one never
            // reloads from the database, so it sees only the cached access list.
            var brainAccess = _x___x_xxx__xx_x__x___xx.SingleOrDefault(ba => ba._xx__x_x__x__xx_x_xxx__ == brainName && ba.__x__x______x_xxx_______ == userId);
            if (brainAccess == null)
            {
                brainId = Guid.Empty;
                return false;
            }
            brainId = brainAccess._xxx_x__xx__xxx____x_;
            return true;
        }

        /// <summary>
        /// The reverse of the name-to-id lookup. The special id maps to the constant name, and any
        /// other id must be in the cached user collection.
        /// </summary>
        public string _xxx_xxx____x_xx_x_xxx_(Guid userId)
        {
            string userName;
            if (userId == _xxxx__xxx____xx___xxx_x._xx____x_x_xxx_x_xxxxx)
            {
                userName = _xxxx__xxx____xx___xxx_x.__xxx__x__x_x___xx_x__xx;
            }
            else
            {
                var user = _xxxxx__x__x____xxx_xxx.SingleOrDefault(u => u._x_x__x_xxxxxx_x__xxx_xx == userId);
                if (user == null)
                {
                    // An unknown id throws with the id appended to the message instead of
                    // returning a default.
                    throw new Exception(___x___xxxx_xx___xx_xx("\\v\0FMVS6$%x9\t\u0018\u001A\u001F¢ïÿå¾",
                        "Õª¿Ñ") + userId.ToString());
                }
                userName = user.___x__x__xx_xx__x_xx___x;
            }
            return userName;
        }

        public string _x___xx______xxx__x_x_x_(Guid userId, Guid brainId)
        {
            string brainName;

            // Delegates to the reloading lookup below and turns its false result into an exception
            // that carries both ids.
            if (__xx_xx_xx_xxxx_xx_x_x_(userId, brainId, out brainName))
            {
                return brainName;
            }
            throw new Exception(___x___xxxx_xx___xx_xx("Ao|pFN\u0011LPf+=5\u0006I\u001B\u0012\u0007¥êüè\u0081êÝ×Ôªë",
                        "²¯Ý¸") + brainId.ToString() + ___x___xxxx_xx___xx_xx("Ûbdu8JUHF\u001B",
                        "×ZËýÑ;HC") + userId.ToString());
        }

        /// <summary>
        /// Get the name of a brain belonging to a user
        /// </summary>
        public bool __xx_xx_xx_xxxx_xx_x_x_(Guid userId, Guid brainId, out string brainName)
        {
            // The cached access list is tried first to avoid a database round trip.
            var brainAccess = _x___x_xxx__xx_x__x___xx.SingleOrDefault(ba => ba._xxx_x__xx__xxx____x_ == brainId && ba.__x__x______x_xxx_______ == userId);
            if (brainAccess != null)
            {
                brainName = brainAccess._xx__x_x__x__xx_x_xxx__;
                // we have a result so return that
                return true;
            }
            // load from the database
            using (var brainsContext = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                // On a miss the whole cached collection is replaced with a fresh load, so other
                // lookups see the reloaded data from then on.
                _x___x_xxx__xx_x__x___xx = brainsContext._x____x_____xxx____x_<___xxxxxxx_x_xxx_x__x_xx>();
            }
            brainAccess = _x___x_xxx__xx_x__x___xx.SingleOrDefault(ba => ba._xxx_x__xx__xxx____x_ == brainId && ba.__x__x______x_xxx_______ == userId);
            if (brainAccess != null)
            {
                brainName = brainAccess._xx__x_x__x__xx_x_xxx__;
                return true;
            }

            // After a second miss the name is an empty string and the result is false.
            brainName = "";
            return false;
        }

        public ___xx_xxxxx__xx_x__xx_x_ ______x__x__x___xx_xx__x(Guid userId, Guid brainId, bool useBrainIdAsName)
        {
            string brainName;
            // Using the brain id as the name skips the name lookup, which would throw for an
            // unknown brain.
            if (useBrainIdAsName)
            {
                brainName = brainId.ToString();
            }
            else
            {
                brainName = _x___xx______xxx__x_x_x_(userId, brainId);
            }

            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxxxx_x__x_xxx_xx_x userAccess;
            List<Guid> parentIds = new List<Guid>();

            using (var brainsContext = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
            {
                // This call runs before the access records are read, inside the same context.
                brainsContext._xxxx_x_xx__x_x__xxx__x(brainId, userId);
                var brainAccesses = brainsContext._x_x_x________x__xx__x_(brainId);

                // The special user skips the user lookup and keeps an empty parent list.
                if (userId != _xxxx__xxx____xx___xxx_x._xx____x_x_xxx_x_xxxxx)
                {
                    // Single throws if the user id is missing from the cached user collection.
                    var currentUser = _xxxxx__x__x____xxx_xxx.Single(u => u._x_x__x_xxxxxx_x__xxx_xx == userId);
                    parentIds = currentUser.___x_x_xx__x__x_x_xx_xx_;
                }

                _x_xx__xxxxxx___x_xx userAccessTmp = null;

                // The selection keeps a Full match at once. Otherwise it keeps the first match and
                // replaces it only when the held level is Read and a Write appears. For example,
                // Read, Write, Read gives Write; Write, Read gives Write; Read, Full gives Full.
                // Records for the user or any parent id take part.
                foreach (var brainAccess in brainAccesses)
                {
                    if (brainAccess.__x__xx_xx____xxx_x_xxx == userId || parentIds.Contains(brainAccess.__x__xx_xx____xxx_x_xxx))
                    {
                        // we either pick the fully accessible or one of the read or write with preference to write over read
                        if (brainAccess.___xx_xx_xx_xx___xx___xx == _xxxxxxxx_x__x_xxx_xx_x.Full)
                        {
                            userAccessTmp = brainAccess;
                            break;
                        }
                        if (userAccessTmp == null)
                        {
                            userAccessTmp = brainAccess;
                        }
                        else
                        {

                            if (userAccessTmp.___xx_xx_xx_xx___xx___xx == _xxxxxxxx_x__x_xxx_xx_x.Read && brainAccess.___xx_xx_xx_xx___xx___xx == _xxxxxxxx_x__x_xxx_xx_x.Write)
                            {
                                userAccessTmp = brainAccess;
                            }
                        }
                    }
                }
                if (userAccessTmp != null)
                {
                    userAccess = userAccessTmp.___xx_xx_xx_xx___xx___xx;
                }
                else
                {
                    // With no matching record, the level falls back to the same fixed value the
                    // metadata pass uses.
                    userAccess = _xxxxxxxx_x__x_xxx_xx_x._xx____x_x_xxx_x_xxxxx;
                }
            }
            // The user name is resolved again here, which throws for an unknown user who is not
            // the special user.
            return new ___xx_xxxxx__xx_x__xx_x_(userId, _xxx_xxx____x_xx_x_xxx_(userId), brainId, brainName, userAccess, _x_x__xx_x_x_._x_x_xx___x_xx_xxx__x_, parentIds);
        }

        /// <summary>
        /// Add/update the given brain meta data
        /// </summary>
        public void _x_x______xx_xx____x_x_x(__x__xx_xx_xxxx_xxxxx__x accessPath, Guid userId, string brainDb)
        {
            var baseAccessPath = accessPath.AccountInfo;
            // Brain metadata passes the account info, the token id, the database name and a true
            // flag to the shared writer.
            __xx_x_xx___x_xx__xx_xx(baseAccessPath, userId, accessPath.AuthenticationTokenId, brainDb, true);
        }

        /// <summary>
        /// Add/update the given user meta data
        /// </summary>
        public void __xxxxxx__x__x__x__x_x__(_xx_x_xxxx_xxx__xx___xx userData, Guid userId)
        {
            // User metadata goes through the same writer with Guid.Empty, a null database name and
            // a false flag.
            __xx_x_xx___x_xx__xx_xx(userData, userId, System.Guid.Empty, null, false);
        }

    }
}
