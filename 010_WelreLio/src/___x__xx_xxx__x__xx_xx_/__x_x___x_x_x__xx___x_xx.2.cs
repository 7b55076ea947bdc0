/*
 * Parses directory paths under a common root into drive key type, brain key, brain ID and a
 * relative remainder, and optionally resolves them to cached brain properties. The same partial
 * class also narrows a manifest's attachments to one file, keeps an on-disk summary file current,
 * creates a brain with its database records, and moves a brain and its directory to another drive.
 * These members share cached collections of drives and brain entries, a database context factory,
 * and a flag that limits the root-mismatch warning to a single log entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Data.Sqlite;

using WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x;
using WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public partial class __x_x___x_x_x__xx___x_xx : IClientLogic
    {
        #region A little helper if the client explicitly mismanaged the directory structures

        /// <summary>
        /// Validates a subdirectory structure and extracts the required information from its name, if possible.
        /// </summary>
        /// <param name="resolveBrain">Flags whether to look up welrelio the path belongs to.</param>
        /// <param name="path">Absolute path to subdirectory to analyze.</param>
        /// <param name="keyType">Brain key type string extracted from the path. Is empty string if operation failed.</param>
        /// <param name="key">Brain key string extracted from the path. Is empty string if operation failed.</param>
        /// <param name="brainId">Brain ID extracted from the path. Is Guid.Empty if operation failed.</param>
        /// <param name="relativePath">Additional directory data extracted from the path. Contains OS-formatted relative path from brain ID
        /// directory, or empty string if operation failed or if path points to brain ID directory itself.</param>
        /// <param name="brain">Cached existing brain properties or brain client already instantiated around them, if operation succeeded and the
        /// respective drive was loaded.</param>
        /// <returns>True if path provided is a valid subdirectory.</returns>
        private bool _xxx_x_xxx__x____xx_(bool resolveBrain, string path, out string keyType, out string key, out Guid brainId, out string relativePath, out _xx_x__x_xxx______xxx__x brain)
        {
            // Assigned in both branches below: from a fixed value for the special key type, or
            // from the matched drive otherwise.
            Guid driveId;

            // All outputs are reset first, so every early false return leaves the empty values the
            // documentation promises.
            keyType = "";
            key = "";
            brainId = Guid.Empty;
            relativePath = "";
            brain = default;

            // A path ending in a separator gives an empty file name, which the check below
            // rejects.
            var fileName = Path.GetFileName(path);

            // Ignore unimportant shadow directories
            if (string.IsNullOrEmpty(fileName) || fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$'
                || fileName == _xxx__x__xx___xx_xxx_x.__x_x_x________xxx_xxxx_._x______x_xx_xx___xxx___
                || fileName == _xxx__x__xx___xx_xxx_x.__x_x_x________xxx_xxxx_._x______x_xx_xx___xxx___ + __x_xxx_x___xxxxx_("M\r\u0001\0\u000Eíëý", "FNC\u0088")
                || fileName.EndsWith(__x_xxx_x___xxxxx_(">^yKCA_", "\u0095\u000CûrK·£i"), StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            // Both platform branches compute relativeToRoot from this root; later steps build the
            // brain path from it as well.
            var root = ___x___x_xx__xxxxxxxxx_._x_xxx_x_x___x__x_x_xxxx();
            string relativeToRoot;
            string warning = null;
            if (_______x_xx__xx_x.IsMac)
            {
                // On Mac only the number of backslashes in the root matters, not its text. For
                // example, a root with one backslash makes the loop skip two backslashes in the
                // path, so "x\y\T\k\id" yields "T\k\id".
                var separatorCount = root.ToCharArray().Count(character => character == '\\');
                var start = 0;
                for (var i = 0; i < separatorCount + 1; i++)
                {
                    var index = path.IndexOf('\\', start);
                    if (index == -1)
                    {
                        // The path has fewer backslashes than the root needs, so it cannot lie
                        // below the root.
                        return false;
                    }
                    start = index + 1;
                }
                relativeToRoot = path.Substring(start);

                // The warning is prepared only while the flag is unset and only when the skipped
                // prefix differs from the actual root text.
                if (!____xx_xx_x____x_x_x_x
                    && path.Substring(0, start - 1) != root)
                {
                    warning = __x_xxx_x___xxxxx_("cdmv\u007F@IR[\\¥®·¸\u0081\u008A\u0093\u0094\u009DæïðùÂËÌÕÞ&/09\u0002\u000B\u000C\u0015\u001EghqzCDMU>ñëøöì\u0086ßÛÔ¶é±§®\u0080\u008D\u0081\u0089\"}\u007F7vDZV\u001A#-*8}\u0010\u0019\u0013\u0017óëïáùÇ\u0084\u0091\u009B\u009Cåî÷øÁÊÓÔÝ%.78\u0001\n\u0013\u0014\u001DfopyBKLU^§¨±º\u0083\u0084\u008D\u0096\u009FàéòûüÅÍþ½jft8oGY\\\u0001b", "") + path + __x_xxx_x___xxxxx_("\u0096áØÐÑÑµí¦´\u008D\u009DÊ×", "{ê+\u000B\u0092öÅ") + root;
                }
                // The path is rebased onto the real root so that the brain path built below
                // matches its prefix.
                path = Path.Combine(root, relativeToRoot);
            }
            else
            {
                // The comparison ignores case; the extra 1 in the substring skips the separator
                // after the root, so root "C:\R" and path "C:\R\T\k\id" give "T\k\id".
                if (!path.StartsWith(root, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
                relativeToRoot = path.Substring(root.Length + 1);
            }

            // Segment 0 is the key type, segment 1 the key, segment 2 the brain ID or a reserved
            // name, and any further segments form the relative path.
            var segments = relativeToRoot.Split(Path.DirectorySeparatorChar);
            // Fewer than three segments cannot reach a brain directory.
            if (segments.Length < 3)
            {
                return false;
            }

            keyType = segments[0];
            _xx___xx_____xxxxxx_xx__ drive = null;
            // The special key type maps straight to a fixed drive ID, so drive stays null on this
            // branch.
            if (keyType == _xx___xx_____xxxxxx_xx__._x_x_xx____xx__x_xx_xx__)
            {
                driveId = _xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______;
            }
            else
            {
                // SingleOrDefault throws if two loaded drives carry the same key type string, and
                // returns null if none does.
                drive = _x_xx__x____x_xxx__xx_x_.SingleOrDefault(candidate => candidate.______xxx____xx_x_xxx == segments[0]);
                if (drive is null)
                {
                    return false;
                }

                driveId = drive._x__x____x_xxxx____xx__x;
            }
            if (Guid.TryParse(segments[2], out brainId))
            {
                key = segments[1];
                // With brain path "R\T\k\id" and path "R\T\k\id\a\b", relativePath becomes "a\b";
                // a path equal to the brain path leaves it empty.
                var brainPath = Path.Combine(root, keyType, key,
                    brainId.ToString());

                if (path.Length > brainPath.Length + 1)
                {
                    relativePath = path.Substring(brainPath.Length + 1);
                }

                // This early return comes before the warning block, so a rebased Mac path is not
                // reported when no resolution is requested.
                if (!resolveBrain)
                {
                    return true;
                }
                // The entry is matched by key and drive; no match, or a match whose ID equals the
                // parsed ID, makes the method return false.
                var entry = _x_xx__xxx___x_x_x_xxx_.SingleOrDefault(candidate =>
                    candidate._xxxx___x_xx__x_xx_x__x_ == segments[1] && candidate.___x__x___xxx_xx_x_xx__ == driveId);
                if (entry is null)
                {
                    return false;
                }
                if (brainId == entry._x_________xx_____xxx___)
                {
                    return false;
                }
                // The brain is loaded from the entry's ID rather than the parsed one.
                brain = ___x_x_x______xxxxxxx___(driveId, entry._x_________xx_____xxx___, false);
            }
            else
            {
                // A third segment that is not a GUID is accepted only under the reserved key name;
                // the reserved key and brain ID then come from the drive ID, and the brain is
                // built locally.
                if (segments[1] == _x__xx_x_x_xx_x_xx_x._x__xx_xx___x___xxxxx_xx)
                {
                    var reservedKey = _xxx__xx_x_______xx__x.___x_xxxx_x_x___x_xx_(driveId);

                    brainId = _xxx__xx_x_______xx__x.___x_xxx_x_x____xxxxx_x(driveId);
                    brain = new _xx_x__x_xxx______xxx__x(driveId,
                        drive.______xxx____xx_x_xxx, reservedKey, "", _xx___xxx_____x__x__x_xx.Local, true);
                    return true;
                }

                return false;
            }

            // The warning is logged at most once, because setting the flag suppresses it in later
            // calls.
            if (warning != null)
            {
                ____xx_xx_x____x_x_x_x = true;
                ___xxx_x___xxx___xxx_xx_.__xxx_xxx_x_xxxxx_xx__xx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(warning, Array.Empty<object>()), 2021);
            }
            return true;
        }

        #endregion

        #region Basic existing manifests retrieval

        /// <summary>
        /// Returns a failed manifest unchanged. On success it keeps only the first non-external
        /// attachment whose resolved file name equals fileName, and an empty list if none matches.
        /// </summary>
        public __x_x_x_xx_x__x___xx __x___xxxx__x_x_x_x_____(_xx_x__x_xxx______xxx__x brain, Guid itemId, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ kind, string fileName)
        {
            var manifest = _x__xx__x____xx__x___x_x(brain.___xx_xxxxx__x_x__xxxx_).__x_xx_x___x_xxx___xx_xx(brain.__x_xxx__x_x_x_____x___, itemId, kind);
            if (!manifest._xxx__x_xxxx__xxxxxx_xx())
            {
                return manifest;
            }
            var resolver = _xxx__x____x__x____xxx__.__x_xxxxxxx__x__xxxxx_xx(brain);
            var attachments = new List<_xxx__x_x_xxx__x__xxx_x>();
            foreach (var attachment in manifest.Data.Attachments)
            {
                // External URL attachments have no local file name to compare, so they are
                // skipped.
                if (attachment.Type != _xx__x_x_xx__x_x__xxx___.ExternalUrl)
                {
                    var attachmentFileName = resolver.__xx_x__xx_____xxxx____(attachment);
                    if (attachmentFileName == fileName)
                    {
                        attachments.Add(attachment);
                        break;
                    }
                }
            }

            // The filtered list replaces the attachments on the same manifest object that is
            // returned.
            manifest.Data.Attachments = attachments;
            return manifest;
        }

        #endregion

        #region SummaryExtract

        /// <summary>
        /// Returns the summary file path. The file is regenerated when it is missing, empty, older
        /// than the brain's timestamp, or older than the configured maximum age.
        /// </summary>
        public async Task<string> _xxx___x_x____xxxx___x_x(__xxx___x_xxxx____xxx___ brainClient)
        {
            var filePath = ___x___x_xx__xxxxxxxxx_._x____xxxx_xx___x___xx(brainClient._xx_x____x_xx_xx_x_x____, false);
            // The parent directory is created first so that File.Open below can create the file.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));

            var fileInfo = new FileInfo(filePath);
            if (!fileInfo.Exists || fileInfo.Length == 0
                || fileInfo.LastWriteTimeUtc < brainClient._xxxx_xx___x_xxxx_xxxxx_
                || DateTime.UtcNow.Subtract(fileInfo.LastWriteTimeUtc) > ___x_xxx_xx_x_xxxxx_xx_._x_______x_xxx__x_x__x__)
            {
                // FileMode.Create truncates any stale content, and the using declaration closes
                // the stream when this block ends, before the length check below.
                using var stream = File.Open(filePath, FileMode.Create);
                // Content is written from the local source only when the flag is unset and the
                // count is nonzero; otherwise it is fetched remotely.
                if (!brainClient.__xxx_x_xxxxxx___x___xx_
                    && brainClient.__xx__xx__x_x_xxx___x__x._xx_x_xx__x___xx__xxxx_ != 0)
                {
                    __xx__x_x____x__xxx___.Value.__xx__x_x_x_xx_xx_x_____(brainClient.__xx__xx__x_x_xxx___x__x, stream, false);
                }
                else
                {
                    var response = await brainClient.____xxxx_x____x_xx__xxx_._xx___x__x_xxxx_x_xx_xxx(brainClient._xx_x____x_xx_xx_x_x____);
                    if (response._xxx__x_xxxx__xxxxxx_xx())
                    {
                        response.__xxx__x_xx_xxxxx___xxx.CopyTo(stream);
                    }
                    else
                    {
                        // On failure the errors are joined and logged, and the file stays empty,
                        // so it is deleted below.
                        ___xxx_x___xxx___xxx_xx_.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__x_xxx_x___xxxxx_("ÎàëÏÕ\u008EÇÙ·¸¸½©\u008F\u0083\u0093Ûqo|wkC\r@S7$29?\u000C\0S", "\u001C·gPy") + string.Join(__x_xxx_x___xxxxx_("Ü", "W}7Ê\u0092¤-"), response.Errors), Array.Empty<object>()), 2076);
                    }
                }
            }

            // A new FileInfo is created because the earlier instance still holds the old length.
            // An empty file is deleted, so the returned path may not exist, and the next call
            // rebuilds it.
            fileInfo = new FileInfo(filePath);
            if (fileInfo.Length == 0)
            {
                File.Delete(filePath);
            }
            return filePath;
        }

        #endregion

        #region Additional Brain management

        /// <summary>
        /// A name that is empty after trimming returns null before any record is written.
        /// </summary>
        public __xxx___x_xxxx____xxx___ _xxx_x_x_x_xx__x_x____(Guid driveId, string name)
        {
            name = name.Trim();
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            var brainId = Guid.NewGuid();

            using (var context = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
            {
                var entry = ___x_xxx_xx_x_xxxxx_xx_._x_xxx__xx_x__xxxxx_____(brainId, driveId);
                // The order value starts at the cached entry count and is incremented before each
                // insert, so with 5 entries the first attempt uses 6 and a matching conflict
                // retries with 7.
                entry._xxxx__xxxx__x___x_ = _xx__x_xx__xxxx_xx_x__x_.Count();

                Exception error;
                SqliteException sqliteError;
                do
                {
                    entry._xxxx__xxxx__x___x_++;
                    error = context._____x__xx_x_x_xx_x___xx(entry);

                    if (error is null)
                    {
                        break;
                    }

                    // An error without a SQLite inner exception is rethrown at once.
                    sqliteError = error.InnerException as SqliteException;
                    if (sqliteError is null)
                    {
                        throw error;
                    }
                } while (sqliteError.SqliteErrorCode == 19
                    && sqliteError.Message.Contains(__x_xxx_x___xxxxx_("j\\^[+8\u0011(\0\u0001\u0001\u0005SÆùóðÎìËÌ", "¿öâ\u008F¦^§gôg")));

                if (error != null)
                {
                    throw error;
                }

                // The cached list gains the entry only after its insert has succeeded.
                _xx__x_xx__xxxx_xx_x__x_.Add(entry);

                var membership = new ___x__xx__xx______xx__x_(entry._x_________xx_____xxx___,
                    driveId, _xx___xxx_____x__x__x_xx.Local);
                context._xx_x_x_______x_x____x(membership);

                // A state record is added only when none exists yet for this brain ID.
                var state = context._xxx_x__xxx___xxx_____<_x__x____xxxx__x_xx_x_xx>(brainId);
                if (state is null)
                {
                    state = new _x__x____xxxx__x_xx_x_xx { _x_xxxx_xxx___x_x____x_x = brainId, __x__x_xx_x_xx_____xx = __x__xxxx______xxx_x____.New };
                    context._xx_x_x_______x_x____x(state);
                }

                context.__x_x_x_x_xx_xx___xx_xx();
            }

            // The name is sent to the drive service after the database commit; if that call or the
            // settings call fails, the method returns null.
            var service = _x__xx__x____xx__x___x_x(driveId);
            if (service.__xxxxx_x__xx__x_x_x_xx(brainId, name)._xxx__x_xxxx__xxxxxx_xx())
            {
                __x_xx__x_x__x_x__x_x_x_();

                var brain = ___x_x_x______xxxxxxx___(driveId, brainId, false);

                // Listeners are notified with the new brain's drive and ID.
                _xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new __x_x___x_xx____x_xxx_x(brain.___xx_xxxxx__x_x__xxxx_, brain.__x_xxx__x_x_x_____x___, false));

                var resolver = _xxx__x____x__x____xxx__.__x_xxxxxxx__x__xxxxx_xx(brain);
                var summaryPath = ___x___x_xx__xxxxxxxxx_._x____xxxx_xx___x___xx(brainId, false);
                var details = ____x_________xx_xxx_xx_(driveId, brainId);
                var settings = service.___x_x_x_x_xxx_xxxx__(brainId);
                if (settings._xxx__x_xxxx__xxxxxx_xx())
                {
                    return new __xxx___x_xxxx____xxx___(_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.______xx_x_x__xxx_xxxxx._x____x__xx_xx__xxx__x__(brainId,
                        settings.BrainSettings), driveId, service, null, brain, resolver,
                        __xx_xxx_x_xxxxxx____x._x______xx_x_____xxx_x__, true, summaryPath, details, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Moves a brain to another drive by updating its cached entry and membership and then
        /// moving its directory.
        /// </summary>
        public void _xx__xxx_____xxxxx____xx(_xx_x__x_xxx______xxx__x brain, _xx___xx_____xxxxxx_xx__ drive)
        {
            // The old path is taken before the drive ID changes, because the path is derived from
            // the brain's drive.
            var oldPath = _xxx__x____x__x____xxx__._x______xx__x_xxxx__xxx_(brain);

            var entry = _xx__x_xx__xxxx_xx_x__x_.Single(candidate =>
                    candidate._x_________xx_____xxx___ == brain.__x_xxx__x_x_x_____x___
                    && candidate.___x__x___xxx_xx_x_xx__ == brain.___xx_xxxxx__x_x__xxxx_);
            // The cached entry is changed in place; Single throws unless exactly one entry
            // matches.
            entry.___x__x___xxx_xx_x_xx__ = drive._x__x____x_xxxx____xx__x;

            using (var context = __x_x_x__xx_xx_x_x_xxx_x.__xxx___xx_xxx___x__x__x())
            {
                context.__x_x_xxx_x__x_____x_xx_(entry);

                // The membership is found under the old drive ID, which the brain still holds at
                // this point.
                var membership = ____x___x_xxxx____xx__x_.__x___xxx_x_x___xxx___x(entry._x_________xx_____xxx___).Single(candidate =>
                        candidate.__xxx__xxxxx__x___x____x == brain.__x_xxx__x_x_x_____x___
                        && candidate._xxxx__xx___x__xxx__xxx == brain.___xx_xxxxx__x_x__xxxx_);
                membership._xxxx__xx___x__xxx__xxx = drive._x__x____x_xxxx____xx__x;

                context.__x_x_xxx_x__x_____x_xx_(membership);

                // The brain is reloaded under the new drive only to derive its target directory.
                var movedBrain = ___x_x_x______xxxxxxx___(drive._x__x____x_xxxx____xx__x, brain.__x_xxx__x_x_x_____x___, false);
                var newPath = _xxx__x____x__x____xxx__._x______xx__x_xxxx__xxx_(movedBrain);
                // Directory.Move needs the destination's parent to exist and the destination
                // itself to be absent.
                Directory.CreateDirectory(new DirectoryInfo(newPath).Parent.FullName);
                Directory.Move(oldPath, newPath);
                // The commit comes after the move, so a move that throws skips this call.
                context.__x_x_x_x_xx_xx___xx_xx();
            }

            // The notification names the new drive with an empty brain ID.
            _xx_____x__xx____x__x__._xxx_xx__xx_xxxx_x__x_xx(new __x_x___x_xx____x_xxx_x(drive._x__x____x_xxxx____xx__x,
                    Guid.Empty, false));
        }

        #endregion
    }
}
