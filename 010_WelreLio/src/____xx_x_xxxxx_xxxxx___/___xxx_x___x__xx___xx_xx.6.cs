/*
 * Maps file paths under a storage root to user, brain and thought identifiers, and manages brain
 * records on disk, in the database and in memory. The path parser splits a path into user, brain
 * and thought segments. With resolveLocation set, it also looks up the matching brain record and
 * builds a location. The other methods load a thought with only one named attachment, refresh a
 * brain's cached avatar file, create a brain with its database rows and repository, and move a
 * brain to a new owner by updating its rows and moving its folder.
 */
using System;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxx____x_x_xx_xx__x_x__;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;
 using System.Collections.Generic;
 using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    public partial class ___xxx_x___x__xx___xx_xx : IClientLogic
    {
        /// <summary>
        /// Returns false for ignorable names (leading '.', '~' or '$', two fixed names, one
        /// suffix), for paths outside the root, for fewer than three segments, and for unknown
        /// users or brains. The out values are reset first, so a false result never leaves stale
        /// data in them.
        /// </summary>
        private bool ___x____x__xx____xx__x__(
            bool resolveLocation,
            string filePath,
            out string userFolder,
            out string brainFolder,
            out Guid thoughtId,
            out string relativePath,
            out _xxxxxx___xxx____xx_x__x.___x_xx_xx__x__x_x_xxx_ location)
        {
            Guid userId;
            userFolder = "";
            brainFolder = "";
            thoughtId = Guid.Empty;
            relativePath = "";
            location = default(_xxxxxx___xxx____xx_x__x.___x_xx_xx__x__x_x_xxx_);
            var fileName = Path.GetFileName(filePath);
            if (string.IsNullOrEmpty(fileName) || fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$' || fileName == _xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x__xx_xxx__x_._x_xxx__x___xx_x_xx__x__ ||
                fileName == _xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.__xx__x__x__xx_xxx__x_._x_xxx__x___xx_x_xx__x__ +
                    _x___xx__xx_x___xxxxx__x(")a}lRIOY", "\u0018ZQ@&4±\u0090éS") || fileName.EndsWith(_x___xx__xx_x___xxxxx__x("\u0089çÒÒ¬¸´", "\u0006E\u0012J§Nn\u0082Oßly¬Æ<"), StringComparison.InvariantCultureIgnoreCase))
                return false;
            var rootPath = __xxxx__x_xx_._xx_x___x__x_xx____x__x_();
            string subPath;
            string mismatchMessage = null;
            if (_xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x)
            {
                var separatorCount = rootPath.ToCharArray().Count(character => character == '\\');
                var startIndex = 0;
                for (var index = 0; index < separatorCount + 1; index++)
                {
                    var separatorIndex = filePath.IndexOf('\\', startIndex);
                    if (separatorIndex == -1)
                        return false;
                    startIndex = separatorIndex + 1;
                }

                subPath = filePath.Substring(startIndex);
                // Only builds the mismatch text. It is reported at the end and only on the
                // GUID-thought path; once the flag is set, no further mismatch is reported here.
                if (!____x_xx___x_x_x___x___x && filePath.Substring(0, startIndex - 1) != rootPath)
                {
                    mismatchMessage = _x___xx__xx_x___xxxxx__x("", "xÆÀªK\u0001") + filePath + _x___xx__xx_x___xxxxx__x("©èÃÙÖ¨¾ô©\u008D\u0086\u0084ÍÞ", "") + rootPath;
                }

                filePath = Path.Combine(rootPath, subPath);
            }
            else
            {
                // Case-insensitive prefix check; the +1 below skips the separator that follows the
                // root.
                if (!filePath.StartsWith(rootPath, StringComparison.InvariantCultureIgnoreCase))
                    return false;
                subPath = filePath.Substring(rootPath.Length + 1);
            }

            var segments = subPath.Split(Path.DirectorySeparatorChar);
            // Segments are user folder, brain folder, then either a thought GUID or a special
            // folder name; anything after those stays in relativePath.
            if (segments.Length < 3)
                return false;
            userFolder = segments[0];
            _x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_
                user = null;
            // The special user folder maps to a fixed id without a user lookup, so user stays null
            // on that path. Any other folder must match exactly one user's name.
            if (userFolder == _x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._x___xx_xx_x__x_xxxxx__)
                userId =
                    _x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____;
            else
            {
                user =
                    __x_x_xxx_xxxxx__xxx__xx.SingleOrDefault(candidate =>
                        candidate._x_x__x_xxxx_xxx___x_x_ == segments[0]);
                if (user == null) return false;
                userId = user.__x_x_x_xx_xxx_x__xxxxx;
            }

            if (Guid.TryParse(segments[2], out thoughtId))
            {
                brainFolder = segments[1];
                var thoughtFolder = Path.Combine(rootPath, userFolder, brainFolder, thoughtId.ToString());
                // relativePath stays empty when the path is the thought folder itself rather than
                // a file inside it.
                if (filePath.Length > thoughtFolder.Length + 1)
                    relativePath = filePath.Substring(thoughtFolder.Length + 1);
                // When only parsing is requested, the method returns here with location left at
                // its default and without reporting a root mismatch.
                if (!resolveLocation)
                    return true;
                var brainRecord =
                    __x__x__x___x___x___x.SingleOrDefault(candidate =>
                        candidate._x_x_xx_x__xx__xxxx_ == segments[1] &&
                        candidate._xxx___x__x___xx__xxx__x == userId);
                if (brainRecord == null)
                    return false;
                // A thought id equal to the brain record's own id is rejected, so only real
                // thought folders resolve.
                if (thoughtId == brainRecord.__x_____xxxxx___xxxxx_xx)
                    return false;
                location = _xx_x__xxx__x__xxxx_x__x(userId, brainRecord.__x_____xxxxx___xxxxx_xx, false);
            }
            else
            {
                // A non-GUID third segment is accepted only under the one special brain folder;
                // its brain and thought ids come from per-user lookups, not from the path.
                if (segments[1] == ________x__xx_x___x_._xx__xx_x___x__xxx_x_)
                {
                    var attachmentBrainId = _xxxxxx___xxx____xx_x__x._xxx_____xx___x____x__x_.___xxx_xx_x____x_xxxxx__(userId);
                    thoughtId = _xxxxxx___xxx____xx_x__x._xxx_____xx___x____x__x_._x__xxxx_x__xx__x___(userId);
                    location = new _xxxxxx___xxx____xx_x__x.___x_xx_xx__x__x_x_xxx_(userId, user._x_x__x_xxxx_xxx___x_x_, attachmentBrainId, "",
                        _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.Attachment, true);
                    return true;
                }
                return false;
            }

            // Reached only after a full GUID-based resolution, so the mismatch is logged once per
            // process flag rather than for every parsed path.
            if (mismatchMessage != null)
            {
                ____x_xx___x_x_x___x___x = true;
                ___x_xx_xxxx___x____x_._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(mismatchMessage,
                    Array.Empty<object>()), 2078);
            }

            return true;
        }

        /// <summary>
        /// Loads the thought through the owner's repository and returns that result unchanged on
        /// failure. On success the attachment list is replaced with at most one entry: the first
        /// whose type is not Attachment and whose resolved file name equals fileName. If none
        /// matches, the list is left empty.
        /// </summary>
        public ___xxx_xx_x__xxx_____x_ _xx_x___x_xxx___x__xx_(_xxxxxx___xxx____xx_x__x.___x_xx_xx__x__x_x_xxx_ location,
            Guid thoughtId, _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x loadOptions, string fileName)
        {
            var result = _xx__x___xxx_xx___xxxx__(location.__x_xx_xxxxxx__x__xxxxx_)
                .__xx__x_xx_x__xx__xx_(location.___x__x__xxxx_xx__x____x, thoughtId, loadOptions);
            if (!((ResponseBase<___xxx_xx_x__xxx_____x_>)result).Succeeded())
                return result;
            var pathResolver =
                _xxxxx__x_x_xx_x____x_xx.___x__x_xxxxx_x____x__(location);
            var matchingAttachments = new List<_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>();
            foreach (var attachment in result.Data.Attachments)
            {
                if (attachment.Type != _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx
                        .Attachment &&
                    pathResolver.___xx_xx_x__x__xx__xx_x_(attachment) == fileName)
                {
                    matchingAttachments.Add(attachment);
                    break;
                }
            }

            result.Data.Attachments = matchingAttachments;
            return result;
        }

        /// <summary>
        /// Rewrites the cached avatar when it is missing, empty, older than the brain's timestamp
        /// or older than the maximum age; otherwise the existing file is reused. FileMode.Create
        /// truncates the old content before any new data is written.
        /// </summary>
        public async Task<string> _xx_x_xxxxx________x___x(_x__xx_xxx_xxxxxx__xx_ brain)
        {
            var avatarPath =
                __xxxx__x_xx_.__xxx__xx___xx_x___x____(brain.__x_x__x_xx____x_x__x_xx, false);
            Directory.CreateDirectory(Path.GetDirectoryName(avatarPath));
            var avatarFile = new FileInfo(avatarPath);
            if (!avatarFile.Exists || avatarFile.Length == 0 ||
                avatarFile.LastWriteTimeUtc < brain._x__xxx_x_xxx____xxx ||
                DateTime.UtcNow.Subtract(avatarFile.LastWriteTimeUtc) >
                _x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__._x______xx_x_xxxx___xxx_)
            {
                using (var stream = File.Open(avatarPath, FileMode.Create))
                {
                    // Depending on the brain's flag or an InActive state, the avatar is
                    // downloaded; otherwise it is written into the stream by another provider.
                    if (brain._x____x_x__x__xx_x_x__x || brain.__x_____xx__xxxx_____x
                            .__xx__x_xx___x____xx_xxx == _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_
                            .InActive)
                    {
                        var download = await brain._xx_x_x__x_x_xx_x_xx_xx_
                            ._____xx__xx___________xx(brain.__x_x__x_xx____x_x__x_xx);
                        if (((ResponseBase<_xx___x____x_x__xx___xx>)download).Succeeded())
                        {
                            download._xxx___xxxx_x_x_x__xxx__.CopyTo(stream);
                        }
                        else
                        {
                            // A failed download is logged and leaves the file empty, which is
                            // removed below.
                            ___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(
                                __xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                                    "Unable to get Avatar: " + string.Join("\\", ((ResponseBase<_xx___x____x_x__xx___xx>)download).Errors),
                                    Array.Empty<object>()), 2133);
                        }
                    }
                    else
                    {
                        _xx________x__x_x__xxx__.Value._x_x_x_x__xx_xx_x_x___x_(
                            brain.__x_____xx__xxxx_____x, stream, false);
                    }
                }
            }

            // A fresh FileInfo is needed because the earlier one holds the length from before the
            // rewrite. The path is returned even when the empty file was just deleted.
            avatarFile = new FileInfo(avatarPath);
            if (avatarFile.Length == 0)
                File.Delete(avatarPath);
            return avatarPath;
        }

        /// <summary>
        /// Returns null for a blank trimmed name. Database rows are written first, then the
        /// repository is created, and the result needs the settings load to succeed. A later
        /// failure still returns null but leaves the rows and the in-memory record in place.
        /// </summary>
        public _x__xx_xxx_xxxxxx__xx_ ____xx_x_xx_x_xx__x_____(Guid ownerId, string name)
        {
            name = name.Trim();
            if (string.IsNullOrEmpty(name)) return null;

            var brainId = Guid.NewGuid();
            using (var connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                var brainRecord =
                    _x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__._x___xx_x__x___x_x_xxx_(
                        brainId, ownerId);
                // The numeric field starts at the current count and is incremented before each
                // insert. With 4 existing records the first attempt uses 5; a matching constraint
                // conflict retries with 6, and so on.
                brainRecord._x___xxxx____x___xx_x_x_ = _x_____xxxxxx_xxxxxx____.Count();

                Exception error;
                do
                {
                    brainRecord._x___xxxx____x___xx_x_x_++;
                    error = connection._x_x_x_xxxxx_xx_xxx_x__(brainRecord);
                    if (error != null)
                    {
                        if (error.InnerException != null &&
                            error.InnerException is Microsoft.Data.Sqlite.SqliteException sqliteError)
                        {
                            // Only a SQLite constraint violation (error code 19) with a specific
                            // message text is retried; any other error is rethrown.
                            if (sqliteError.SqliteErrorCode == 19)
                            {
                                if (sqliteError.Message.Contains(_x___xx__xx_x___xxxxx__x("", "")))
                                    continue;
                            }
                        }

                        throw error;
                    }

                    break;
                } while (true);

                _x_____xxxxxx_xxxxxx____.Add(brainRecord);
                connection._x__x__xx_x_xxxxxxxxx_xx(
                    new _x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__(
                        brainRecord.__x_____xxxxx___xxxxx_xx, ownerId,
                        _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.Attachment));
                // A state row is inserted only when none is found, defaulting to the Note kind.
                var brainState =
                    _x__x__xx_x___x__x_x__xx(connection, brainId, null, false);
                if (brainState == null)
                {
                    brainState = new _x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_
                    {
                        __x__xxxx_x_xx__x_x__x = brainId,
                        ___x_x_______x__x_x__ = _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x.Note
                    };
                    connection._x__x__xx_x_xxxxxxxxx_xx(brainState);
                }

                // The same closing call on the connection ends the ownership transfer below.
                connection._xx__x_xxxx_x__xxxx__x__();
            }
            var repository = _xx__x___xxx_xx___xxxx__(ownerId);

            if (((ResponseBase<__xxxxx___xxx_xxx_xxx_x_>)repository.__xx_x_xx___xxx_xx_x(brainId, name))
                .Succeeded())
            {
                // The location, path resolver and avatar path are computed only after the
                // repository reports success.
                ____x_____xx__x__xx_();
                var location =
                    _xx_x__xxx__x__xxxx_x__x(ownerId, brainId, false);
                _xxxxxx___xxx____xx_x__x._x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(
                    new _xxxxxx___xxx____xx_x__x._xx________xx_xxxxxx_xxx(location.__x_xx_xxxxxx__x__xxxxx_,
                        location.___x__x__xxxx_xx__x____x, false));
                var pathResolver = _xxxxx__x_x_xx_x____x_xx.___x__x_xxxxx_x____x__(location);
                var avatarPath = __xxxx__x_xx_.__xxx__xx___xx_x___x____(brainId, false);
                var brainInfo =
                    __x_x_x__x_x____xx_xx___(ownerId, brainId);
                var settingsResult = repository.___xxxxxx_xx_xx__xxx_xxx(brainId);
                if (((ResponseBase<_xx____x____xxx_>)settingsResult).Succeeded())
                {
                    return new _x__xx_xxx_xxxxxx__xx_(
                        _xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.BrainEntity._xxxxx____x___x_x__x_x__(
                            brainId, settingsResult.BrainSettings), ownerId, repository, null, location,
                        pathResolver, _x___x_____x___xx_xx__.__x___x_x___x___x_xxxx_, true, avatarPath, brainInfo, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Moves a brain to a new owner. The old path is taken from the unchanged location before
        /// anything is updated. The in-memory record is changed before the database update, so a
        /// failing update leaves it already pointing at the new owner.
        /// </summary>
        public void _x_x_xx_x___x_x_x_x_x_x(_xxxxxx___xxx____xx_x__x.___x_xx_xx__x__x_x_xxx_ location, _x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_ newOwner)
        {
            var oldPath = _xxxxx__x_x_xx_x____x_xx.___xx_x___x_x_xxx__xx_xx(location); //full path
            // Single throws if no record, or more than one, matches the location's brain and
            // owner.
            var brainRecord = _x_____xxxxxx_xxxxxx____.Single(candidate => candidate.__x_____xxxxx___xxxxx_xx ==
                location.___x__x__xxxx_xx__x____x && candidate._xxx___x__x___xx__xxx__x ==
                location.__x_xx_xxxxxx__x__xxxxx_);
            brainRecord._xxx___x__x___xx__xxx__x = newOwner.__x_x_x_xx_xxx_x__xxxxx;
            using (var connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                connection.___x_x_xx_xxxx___xx_(brainRecord);
                // The ownership row for this brain and old owner must also exist exactly once; it
                // is rewritten to the new owner.
                var ownership = __xx__xxxx_______xxxx__._xxxxxxxx___x_x_x_x__x_x(brainRecord.__x_____xxxxx___xxxxx_xx).Single(candidate =>
                    candidate._x_x____xxx_____x__xx_xx == location.___x__x__xxxx_xx__x____x &&
                    candidate._xxxxx___xx__xxxxx___x == location.__x_xx_xxxxxx__x__xxxxx_);
                ownership._xxxxx___xx__xxxxx___x = newOwner.__x_x_x_xx_xxx_x__xxxxx;
                connection.___x_x_xx_xxxx___xx_(ownership);
                var newLocation = _xx_x__xxx__x__xxxx_x__x(newOwner.__x_x_x_xx_xxx_x__xxxxx,
                    location.___x__x__xxxx_xx__x____x, false);
                var newPath = _xxxxx__x_x_xx_x____x_xx.___xx_x___x_x_xxx__xx_xx(newLocation);
                // The new owner's parent folder is created first because the folder move needs an
                // existing parent.
                Directory.CreateDirectory(new DirectoryInfo(newPath).Parent.FullName);
                Directory.Move(oldPath, newPath);
                connection._xx__x_xxxx_x__xxxx__x__();
            }
            // Called after the connection is closed, with the new owner and an empty brain id.
            _xxxxxx___xxx____xx_x__x._x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(new _xxxxxx___xxx____xx_x__x._xx________xx_xxxxxx_xxx(
                newOwner.__x_x_x_xx_xxx_x__xxxxx, Guid.Empty, false));
        }
    }
}
