/*
 * Part of a class that writes per-record files from the store and resolves users, brains and
 * access levels. The export method opens one connection and writes an access file for each
 * brain-user record into a folder derived from that record, then a profile file for each user
 * under a base directory, logging any per-record failure and carrying on. The lookup methods
 * search two lists held by the class, one of users and one of brain-user records. The key lookup
 * reloads the brain-user list from the store once on a miss, and every later lookup then sees the
 * reloaded list. The brain-info method combines these lookups with a brain's permission records to
 * pick one access level for a user and that user's groups; the last two methods pass account
 * details on to another method of the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__.__xx______xxxx__x_xx__;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx;
using WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio._x______xxxx_x_x__x_xx_
{
    public partial class _xx__x_xx_xxxx_xx___xx
    {
        /// <summary>
        /// Runs two passes over one connection: first an access file for each brain-user record,
        /// then a profile file for each user. Each record has its own try block, so a failing
        /// record is logged with its id and a numeric code, and the loop moves on to the next
        /// record instead of ending the export.
        /// </summary>
        public void __xx____x_xxx__x_xx_x()
        {
            using (WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_.__xx_x_x____x__xxx_x___x connection = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
            {
                foreach (WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x brainUser in connection.___x__xx__x__xx__x__x_x<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>())
                {
                    try
                    {
                        // The folder comes from the cached user list, not from this connection, so
                        // a record whose user is missing from that list throws here and is logged
                        // by the catch below.
                        string userFolder = ___xxx___x_x_xxxx_x(brainUser.__xxx_x__x_x_xxxx_____x_);
                        // Searches the cached brain-user list and reloads it once on a miss. If
                        // the pair is still not found this throws, and the record is skipped with
                        // a log entry.
                        string brainKey = _x_x___xx_xxx_xx__x____(brainUser.__xxx_x__x_x_xxxx_____x_, brainUser.__xxxxxxxxx_xxxxx___);
                        // The info object is used here only for the skip check and to derive the
                        // target folder. Its access level is 0 because the levels are written per
                        // subject below, not for this user.
                        WelreLio.___xx_x_x_x_x__xx____x__._x___x__xxxx___xx__x___x brainInfo = new WelreLio.___xx_x_x_x_x__xx____x__._x___x__xxxx___xx__x___x(brainUser.__xxx_x__x_x_xxxx_____x_, userFolder, brainUser.__xxxxxxxxx_xxxxx___, brainKey, (WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xxxx_x__xx__x__x___)0, true);
                        // Records whose info reports this flag are skipped and get no access file.
                        if (brainInfo._x_x_xx___________x__xx_)
                        {
                            continue;
                        }
                        string accessFilePath = Path.Combine(__xxx_x_xx__x_x__x_x__._xx_xxx_x____xx_________(brainInfo), __x__xxx_x_____x____xxx_.___xxxxx__x__x_xx__xxx_);
                        __x__xxx_x_____x____xxx_ accessFile = new __x__xxx_x_____x____xxx_();
                        accessFile.BrainId = brainUser.__xxxxxxxxx_xxxxx___;
                        // Each permission of the brain becomes one entry keyed by its subject id,
                        // which the level logic below matches against a user id or a group id, and
                        // valued by its level as an int. The indexer overwrites, so if two
                        // permissions share a subject the later one wins: levels 1 then 2 for the
                        // same id leave 2.
                        foreach (WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._x_x____x_xxxx__xxxx_x__ permission in connection._x__x_x_____x___xx___x(brainUser.__xxxxxxxxx_xxxxx___))
                        {
                            accessFile.BrainAccess[permission._x_x__xxxx__x____xx_xx_] = (int)permission.____x___x__xxxxxx___xxx_;
                        }
                        // The access file is written only when the target folder already exists.
                        // Unlike the user loop below, this loop creates no directory, so a record
                        // without a folder is passed over without a log entry.
                        if (Directory.Exists(Path.GetDirectoryName(accessFilePath)))
                        {
                            File.WriteAllText(accessFilePath, WelreLio.___xx_x_x_x_x__xx____x__.__xx_______x__xx_x____.____xxxx___x_x_____xx_x_(accessFile));
                        }
                    }
                    catch (Exception ex)
                    {
                        Exception exception = ex;
                        // Logged with code 591 and the brain id; the loop then continues with the
                        // next brain-user record.
                        ____xx_x___xxxxxx_x__._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("Éá¶øÜÈ×É´®¡»ü\u0094\u008B\u0082Øcf{rtW\nFPV*(t/\u0010\u0010\u0019\u0019\u0019¥øüºÖÚÆÂØä¦·\u00AD\u0081Ç\u008A\u0094\u0088e+tvR\u0007MYU&$%\u001A-\u0007\u0004\u001A[", "\u00AD\u008CÚs²âìÞ") + string.Format("{0}", (object)brainUser.__xxxxxxxxx_xxxxx___) + __x_x_x____x___xx__x____("1\u0006", "hoíYS") + string.Format("{0}", exception.ToString()), new object[0]), 591);
                    }
                }
                // Profile files are written for every user the connection returns, independent of
                // the brain records handled above.
                foreach (WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx user in connection.___x__xx__x__xx__x__x_x<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>())
                {
                    try
                    {
                        // The path is the base directory, then the user's name field as a folder,
                        // then a fixed file name. This is the same field that the name lookup
                        // matches on and the folder lookup returns.
                        string userFilePath = Path.Combine(Path.Combine(_x_x__xx__x_x__x_x____x_.____xx___xx__x__x__x__x(), user._x_xxxx_xxxxx_x_xxxxxxx), _xxx__x_x_xx__x_xx_____x.___xx______xx_x__x____x_);
                        _xxx__x_x_xx__x_xx_____x userFile = new _xxx__x_x_xx__x_xx_____x();
                        userFile.UserId = user._x_x__xxxxx_x__x__x___xx;
                        userFile.Username = user._xxxxx_xx__xx___x_xx_;
                        userFile.EmailAddress = user.__x__xx__xx_x_xxx__xxxx_;
                        userFile.FirstName = user.____xxxx____xx_xx__x_x;
                        userFile.LastName = user.______x________xxxxx__x;
                        // Creating the folder first lets the write succeed for a user seen for the
                        // first time; CreateDirectory does nothing when the folder already exists.
                        Directory.CreateDirectory(Path.GetDirectoryName(userFilePath));
                        File.WriteAllText(userFilePath, WelreLio.___xx_x_x_x_x__xx____x__.__xx_______x__xx_x____.____xxxx___x_x_____xx_x_(userFile));
                    }
                    catch (Exception ex)
                    {
                        Exception exception2 = ex;
                        // Logged with code 617 and the user id; a failing user does not stop the
                        // remaining ones.
                        ____xx_x___xxxxxx_x__._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__x_x_x____x___xx__x____("", "") + string.Format("{0}", (object)user._x_x__xxxxx_x__x__x___xx) + __x_x_x____x___xx__x____("\u008C\u0089", "") + string.Format("{0}", exception2), new object[0]), 617);
                    }
                }
            }
        }

        /// <summary>
        /// Ensures that one entry carrying the marker value exists and is in the target state. It
        /// inserts one with a fixed name when none matches, or switches a match out of the one
        /// other state it handles, then makes a final call on the connection.
        /// </summary>
        public int _x_x__x__xxxxxx_____xx__()
        {
            using (WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_.__xx_x_x____x__xxx_x___x connection = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
            {
                List<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__> entries = connection.___x__xx__x__xx__x__x_x<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__>();
                // SingleOrDefault throws InvalidOperationException if more than one entry carries
                // the marker value, so the store must hold at most one such entry.
                WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__ match = System.Linq.Enumerable.SingleOrDefault<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__>((IEnumerable<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__>)entries, (Func<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__, bool>)((WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__ entry) =>
                {
                    return entry.____xx_xx__xxx__xxx___x_ == WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x__x__xx_x_xxxx___x_xx_;
                }));
                if (match == null)
                {
                    WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__ created = new WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__()
                    {
                        _xxx____xxx_xx__xxxx___ = __x_x_x____x___xx__x____("óÆÐþ±«¸¶ÿ¥\u0081\u009B\u008Eg", ""),
                        ____xx_xx__xxx__xxx___x_ = WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x__x__xx_x_xxxx___x_xx_,
                        _xxxx_xx__xxx_x_____x_xx = WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x____x_xxx___xx_xx___x
                    };
                    // No entry matched, so a new one is inserted with the marker value and already
                    // in the target state.
                    connection._____xxx_______x_xx___x_<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__>(created);
                }
                else if (match._xxxx_xx__xxx_x_____x_xx == WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__.__x__xxxx__x____x_xxx_x)
                {
                    // Only a match in this one state is switched and updated. A match already in
                    // the target state, or in any other state, is left unchanged.
                    match._xxxx_xx__xxx_x_____x_xx = WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x____x_xxx___xx_xx___x;
                    connection.___x__xx_x_xxxxx_x_x__x_<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__>(match);
                }
                // Reached on every path: after an insert, after an update, or when neither was
                // needed.
                connection.___x_xx_x_x__x_xx_x_x__();
                // The count is taken from the list read before any insert.
                return entries.Count;
            }
        }

        /// <summary>
        /// Returns every stored entry, plus the static entry when one is set.
        /// </summary>
        public List<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__> _x_xxx____x___x_x__xxx_x()
        {
            using (WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_.__xx_x_x____x__xxx_x___x connection = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
            {
                List<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__> entries = connection.___x__xx__x__xx__x__x_x<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__>();
                // Appended after the stored entries, so callers see the static entry last.
                if (WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x_xxxxx_x_____x_xx_x__ != null)
                {
                    entries.Add(WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x_xxxxx_x_____x_xx_x__);
                }
                return entries;
            }
        }

        /// <summary>
        /// Picks one entry: the static entry when it is set, otherwise the first stored entry with
        /// the marker value, otherwise the first stored entry, or null when the store is empty. For
        /// stored entries [A, B] where only B carries the marker, B is returned; if neither carries
        /// it, A is returned.
        /// </summary>
        public WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__ _xx___x_x_xxx_xx__xxxxxx()
        {
            if (WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x_xxxxx_x_____x_xx_x__ != null)
            {
                return WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x_xxxxx_x_____x_xx_x__;
            }
            // The static entry is null at this point, so the list holds only stored entries.
            List<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__> entries = _x_xxx____x___x_x__xxx_x();
            WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__ result = System.Linq.Enumerable.FirstOrDefault<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__>((IEnumerable<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__>)entries, (Func<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__, bool>)((WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__ entry) =>
            {
                return entry.____xx_xx__xxx__xxx___x_ == WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___.___xx__xxx____xxx__xx__._x__x__xx_x_xxxx___x_xx_;
            }));
            if (result == null && entries.Count > 0)
            {
                result = entries[0];
            }
            return result;
        }

        /// <summary>
        /// Resolves a user name to an id. The special name maps to its fixed id without any lookup.
        /// Other names are compared exactly, case-sensitively, against the cached user list; no
        /// match gives Guid.Empty and false, and two cached users with the same name make
        /// SingleOrDefault throw.
        /// </summary>
        public bool ____x_xxxxxxx_____xx_x_x(string userName, out Guid userId)
        {
            if (userName == WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._xx_xxxxx_xx__xx_xxx_x_x)
            {
                userId = WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_;
            }
            else
            {
                WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx user = System.Linq.Enumerable.SingleOrDefault<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>((IEnumerable<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>)_xxx_xx_xx__xxxxxx__x, (Func<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx, bool>)((WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx candidate) =>
                {
                    return candidate._x_xxxx_xxxxx_x_xxxxxxx == userName;
                }));
                if (user == null)
                {
                    userId = Guid.Empty;
                    return false;
                }
                userId = user._x_x__xxxxx_x__x__x___xx;
            }
            return true;
        }

        /// <summary>
        /// Finds the brain id for a brain key in the cached brain-user list. Both the key and the
        /// user id must match, so the same key held by another user is not found. Unlike the key
        /// lookup below, this does not reload the list on a miss.
        /// </summary>
        public bool _xxx___x___x___xx__x_x_(Guid userId, string brainKey, out Guid brainId)
        {
            WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x brainUser = System.Linq.Enumerable.SingleOrDefault<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>((IEnumerable<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>)__xxx_xx_xxx_____xxxx__x, (Func<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x, bool>)((WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x candidate) =>
            {
                return candidate.__xx__xxx_xx__xx____x__ == brainKey && candidate.__xxx_x__x_x_xxxx_____x_ == userId;
            }));
            if (brainUser == null)
            {
                brainId = Guid.Empty;
                return false;
            }
            brainId = brainUser.__xxxxxxxxx_xxxxx___;
            return true;
        }

        /// <summary>
        /// Returns the user's name field, which serves as the user's folder. This is the same field
        /// the name lookup matches, so for cached users the two methods map back and forth. The
        /// special id maps to the special name, and an unknown id throws with the id appended to
        /// the message.
        /// </summary>
        public string ___xxx___x_x_xxxx_x(Guid userId)
        {
            string result;
            if (userId == WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_)
            {
                result = WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._xx_xxxxx_xx__xx_xxx_x_x;
            }
            else
            {
                var user = System.Linq.Enumerable.SingleOrDefault<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>((IEnumerable<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>)_xxx_xx_xx__xxxxxx__x, (Func<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx, bool>)((WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx candidate) =>
                {
                    return candidate._x_x__xxxxx_x__x__x___xx == userId;
                }));
                if (user == null)
                {
                    string message = __x_x_x____x___xx__x____("Og/w~GDGW4g(:)\r\u000EQ\u001E\u0010ô\u00AD", "");
                    Guid id = userId;
                    throw new Exception(message + id.ToString());
                }
                result = user._x_xxxx_xxxxx_x_xxxxxxx;
            }
            return result;
        }

        /// <summary>
        /// Retrieve this user's access for the specified brain
        /// </summary>
        public string _x_x___xx_xxx_xx__x____(Guid userId, Guid brainId)
        {
            string brainKey;
            // A throwing wrapper around the try-lookup below: a miss, even after its reload,
            // becomes an exception that names both the brain id and the user id.
            if (__xx_xxxx_____xxx___xx_x(userId, brainId, out brainKey))
            {
                return brainKey;
            }
            throw new Exception(__x_x_x____x___xx__x____("oQ^R (s.\u000EH\t\u001F\u0013à«ùüÙ\u0087ÈÚÎã\u0088£¹¶\u0088Í", "") + string.Format("{0}", (object)brainId) + __x_x_x____x___xx__x____("", "U±!£u=ÖkÓ") + string.Format("{0}", (object)userId));
        }

        /// <summary>
        /// Retrieve this user's access for the specified brain
        /// </summary>
        public bool __xx_xxxx_____xxx___xx_x(Guid userId, Guid brainId, out string brainKey)
        {
            // Searches the cached brain-user list first, so a hit needs no connection.
            WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x brainUser = System.Linq.Enumerable.SingleOrDefault<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>((IEnumerable<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>)__xxx_xx_xxx_____xxxx__x, (Func<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x, bool>)((WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x candidate) =>
            {
                return candidate.__xxxxxxxxx_xxxxx___ == brainId && candidate.__xxx_x__x_x_xxxx_____x_ == userId;
            }));
            if (brainUser != null)
            {
                brainKey = brainUser.__xx__xxx_xx__xx____x__;
                return true;
            }
            // On a miss, the whole cached list is replaced from the store and searched once more.
            // The replacement is shared state, so later lookups in this class, including the
            // brain-id lookup above, see the new list.
            using (WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_.__xx_x_x____x__xxx_x___x connection = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
            {
                __xxx_xx_xxx_____xxxx__x = connection.___x__xx__x__xx__x__x_x<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>();
            }
            brainUser = System.Linq.Enumerable.SingleOrDefault<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>((IEnumerable<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x>)__xxx_xx_xxx_____xxxx__x, (Func<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x, bool>)((WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xx__x_____x___xx_x__x_x candidate) =>
            {
                return candidate.__xxxxxxxxx_xxxxx___ == brainId && candidate.__xxx_x__x_x_xxxx_____x_ == userId;
            }));
            if (brainUser != null)
            {
                brainKey = brainUser.__xx__xxx_xx__xx____x__;
                return true;
            }
            // Still missing after the reload: the key is an empty string, not null, and the result
            // is false.
            brainKey = "";
            return false;
        }

        /// <summary>
        /// Get the information for a brain based on id.
        /// </summary>
        public WelreLio.___xx_x_x_x_x__xx____x__._x___x__xxxx___xx__x___x ______x_x_x_xx_x_xx_xxx(Guid userId, Guid brainId, bool useIdAsKey)
        {
            string brainKey;
            // With useIdAsKey the key is just the brain id as text and no lookup is done.
            // Otherwise the stored key is required, and a missing pair throws before any
            // connection is opened.
            if (useIdAsKey)
            {
                brainKey = brainId.ToString();
            }
            else
            {
                brainKey = _x_x___xx_xxx_xx__x____(userId, brainId);
            }
            WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xxxx_x__xx__x__x___ access;
            List<Guid> groupIds = new List<Guid>();
            using (WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_.__xx_x_x____x__xxx_x___x connection = _x___x_x__x__x_xxx__x._x_x_x_______x__x___x_xx())
            {
                connection._x_xxx_xxx_xx_xx_x_x__x(brainId, userId);
                List<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._x_x____x_xxxx__xxxx_x__> permissions = connection._x__x_x_____x___xx___x(brainId);
                // The special user is not looked up and keeps an empty group list, so only
                // permissions naming it directly apply. For any other user, Single throws unless
                // the cached user list holds that id exactly once.
                if (userId != WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_)
                {
                    groupIds = System.Linq.Enumerable.Single<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>((IEnumerable<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx>)_xxx_xx_xx__xxxxxx__x, (Func<WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx, bool>)((WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._xxxx_xx_x_xx_x__xxx_xxx candidate) =>
                    {
                        return candidate._x_x__xxxxx_x__x__x___xx == userId;
                    }))._xxx_x__x_x___xxxx_x_;
                }
                WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._x_x____x_xxxx__xxxx_x__ best = null;
                // Picks one level from the permissions that name the user or one of the user's
                // groups. Level 3 ends the search at once. Otherwise the first matching permission
                // is kept, and it is replaced only when it is 1 and a later one is 2. Levels 1, 2
                // give 2; 2, 1 give 2; 1, 3 give 3; 2, 3 give 3.
                foreach (WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___._x_x____x_xxxx__xxxx_x__ permission in permissions)
                {
                    if (permission._x_x__xxxx__x____xx_xx_ == userId || groupIds.Contains(permission._x_x__xxxx__x____xx_xx_))
                    {
                        if (permission.____x___x__xxxxxx___xxx_ == (WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xxxx_x__xx__x__x___)3)
                        {
                            best = permission;
                            break;
                        }
                        if (best == null)
                        {
                            best = permission;
                        }
                        else if (best.____x___x__xxxxxx___xxx_ == (WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xxxx_x__xx__x__x___)1 && permission.____x___x__xxxxxx___xxx_ == (WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xxxx_x__xx__x__x___)2)
                        {
                            best = permission;
                        }
                    }
                }
                // With no matching permission the level is 0.
                access = ((best != null) ? best.____x___x__xxxxxx___xxx_ : (WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xxxx_x__xx__x__x___)0);
            }
            // The group list passed on is the same one used to choose the level; it is empty for
            // the special user.
            return new WelreLio.___xx_x_x_x_x__xx____x__._x___x__xxxx___xx__x___x(userId, ___xxx___x_x_xxxx_x(userId), brainId, brainKey, access, ___x_xx__x_x__x__x_xxx.____x___x__x_x_xx____xxx, groupIds);
        }

        /// <summary>
        /// Add an authentication token to a request
        /// </summary>
        public void __xx__xx___x_xxxx__x(WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.__xxxxx_x_xx___xxx_x_x account, Guid brainId, string brainKey)
        {
            // Unpacks the account into its info and its token id, and passes them on with the
            // brain id, the key and true as the last argument.
            ____xx__x___xx_xx____xx_(account.AccountInfo, brainId, account.AuthenticationTokenId, brainKey, true);
        }

        /// <summary>
        /// Makes the same call as the method above, but from the account info alone: Guid.Empty as
        /// the token id, a null key and false as the last argument.
        /// </summary>
        public void __x__xx_xx___x_xx__x___x(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xx_x__x_x_xx___xx____x accountInfo, Guid brainId)
        {
            ____xx__x___xx_xx____xx_(accountInfo, brainId, Guid.Empty, null, false);
        }
    }
}
