/*
 * Keeps per-brain values in a store reached through short-lived connections, and deletes a brain's
 * folders and stored records while reporting progress. The integer pair stores a number as text
 * under a key built from the brain id. The date and text pairs share one record helper: reads pass
 * no user and false, and writes pass the user and true. Every write ends with the same connection
 * call before the connection is disposed. Removal first tests the brain folder by renaming it,
 * then moves progress from 1 up to 100 in fixed bands and publishes an event whose flag is true
 * only on success.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._x____xx_x__x_____x__._____x__xxx__xxxx_x_x_x;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;

namespace WelreLio._x____xx_x__x_____x__
{
    public partial class __x__xx__xx_x_x_x_x_____ : _x____xx_x__x_____x__.IClientLogic
    {
        /// <summary>
        /// Reads the text stored under the key built from brainId and returns it as an integer; any
        /// missing or unusable value reads as 0.
        /// </summary>
        public int ___xx_x___x___x___xx_(Guid brainId)
        {
            using (var connection = ___x____xxxx__x__x___.
                        __x__x_x__xxxxxx__x__xx())
            {
                var storedValue = connection.
                            __x_xxx__x___x_xxxx__xx(_xx__xxx___xx___xx_xxx(
                                brainId));

                // An empty or null result is treated the same as "never stored".
                if (string.IsNullOrEmpty(storedValue))
                {
                    return 0;
                }

                // Text that is not a valid integer (for example "abc", or a number too large for
                // int) also falls through to 0 instead of throwing.
                if (int.TryParse(storedValue, out var parsedValue))
                {
                    return parsedValue;
                }
            }

            return 0;
        }

        /// <summary>
        /// Writes the value as text under the same key the getter reads, so a round trip returns
        /// the same number (42 is stored as "42").
        /// </summary>
        public void _x_xxxx__xx_xxx___x_x_x(Guid brainId, int value)
        {
            using (var connection = ___x____xxxx__x__x___.
                        __x__x_x__xxxxxx__x__xx())
            {
                connection.______x_x_x___x_x_xxx(_xx__xxx___xx___xx_xxx(
                            brainId),
                        value.ToString());

                // Every write in this file ends with this call before the connection is disposed.
                // Without it, the changes from this block are not known to be finished.
                connection.____xxxx_x___x_();
            }
        }

        /// <summary>
        /// Returns the date field of the brain's record, or DateTime.MinValue when the helper finds
        /// no record. Reads pass a null user and false.
        /// </summary>
        public DateTime ___xxx__x_____xxx_x__x_x(Guid brainId)
        {
            using (var connection = ___x____xxxx__x__x___.
                        __x__x_x__xxxxxx__x__xx())
            {
                return _x_________xxxx_x__xxx_x(connection,
                            brainId, null, false)

                           ?.
                           __x__xxxxx___x___x_xxxxx ??
                       DateTime.MinValue;
            }
        }

        /// <summary>
        /// Stores loginTime on the record for this brain and user. The record is used without a
        /// null check, so this relies on the helper returning a record when the last argument is
        /// true.
        /// </summary>
        public void ____x_____xxxx__xx(Guid brainId, Guid userId,
            DateTime loginTime)
        {
            using (var connection = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
            {
                var record =
                    _x_________xxxx_x__xxx_x(connection, brainId,
                            userId, true);

                record.__x__xxxxx___x___x_xxxxx = loginTime;

                connection.
                    _xxx_x___xx_x_xx___xx__x(record);

                connection.____xxxx_x___x_();
            }
        }

        /// <summary>
        /// Returns the stored text of the brain's record, or an empty string when there is no
        /// record or the field is null.
        /// </summary>
        public string _xxx____xxxx__x_xx____(Guid brainId)
        {
            using (var connection = ___x____xxxx__x__x___.
                        __x__x_x__xxxxxx__x__xx())
            {
                return
                    (_x_________xxxx_x__xxx_x(connection, brainId,
                        null, false))
                    ?.
                    ___x_x______x__xx______ ?? "";
            }
        }

        /// <summary>
        /// Saves savedText on the brain's record in the same way the date setter saves the login
        /// time: look up with the user and true, assign, pass the record back, then finish.
        /// </summary>
        public void _xxxxxxx_____x_xxx_x_x_(Guid brainId, Guid userId,
            string
                savedText)
        {
            using (var connection = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx()
                       )
            {
                var record =
                    _x_________xxxx_x__xxx_x(connection, brainId,
                        userId, true);

                record.___x_x______x__xx______ =
                    savedText;

                connection.
                    _xxx_x___xx_x_xx___xx__x(record);

                connection.____xxxx_x___x_();
            }
        }

        /// <summary>
        /// Empties the shared collection while holding the same lock object that guards it
        /// elsewhere in the class.
        /// </summary>
        public void ______x_xx_x__x___x__xx_()
        {
            lock (_xx__x_xxxx_x_xxxx_xxx__)
            {
                _x__xxxxxxx_x__x_xxxxx_.Clear();
            }
        }

        /// <summary>
        /// Tests whether the brain folder can be moved by renaming it and renaming it back. Any
        /// failure on the first rename counts as "in use".
        /// </summary>
        private bool IsDirectoryInUse(_xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ brain)
        {
            var directoryPath = __x__xxxx_xxxxx_xx____._xx_x_x_x_____x_xxxx_x_x(brain);

            // The suffix is appended to the full folder path, so the temporary folder sits next to
            // the original in the same parent.
            var movedPath = directoryPath + _x___xxxxxxxx__x_x_____("üµ", "");

            try
            {
                Directory.Move(directoryPath, movedPath);
            }
            catch (Exception)
            {
                // Any exception counts as "in use", not only sharing violations; a missing folder
                // or a permissions error also gives true.
                return true;
            }

            try
            {
                // Restores the original name so that later code can find the folder at its usual
                // path.
                Directory.Move(movedPath, directoryPath);
            }
            catch (Exception)
            {
                // If the folder cannot be moved back, it is left under the temporary name. That
                // path is logged and an exception is thrown, so the caller's catch block handles
                // it as a failed removal.
                _xxxx_x__________x___x_.__x_xxx______x____xxxxx_(_xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("¸gdx~F\tDX\u001E7)=;\u000C\rO\u0014\u000Fåâü¹ÆÈÂÑÙ±êªè¢Æ\u008F\u0095\u0098h*ew?I_]\\+'1;~\u0003\u0003\u001F\u001Eäú¯øüÉÎ", ""),
                    new object[] { movedPath }));

                throw new Exception(__x_x_x___x___x_xxxxxxx_);
            }

            return false;
        }

        /// <summary>
        /// Deletes a brain: its subfolders, its user and brain records, its entry in the shared
        /// collection and, when no other entry uses them, the related records. The progress object
        /// is always updated, but it is only sent when reportProgress is true.
        /// </summary>
        public void ____x_xx_x____x_x______x(_xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ brain,
            string
                brainName,
            _xx__x__x___xx_____x_x__ lockProvider, bool reportProgress = true)
        {
            __x__xxxx_xxxxx_xx____._x_xxx___xxxxx_____xxxx_(brain);

            var progress =
                ____xxx_x_xxx__xx_x_x__._x__xxx_____x__xxxx__x__(
                    ___x__xx_x___xxx_x__xxx_.GetText(_x___xxxxxxxx__x_x_____("", "Ó\u0095\u000BÜ¤\u0001¼\u00A0k"), 0),
                    ____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Running,
                    _xx_xxx____x_x______xx_x.Determinate);

            // Progress starts at 1 so that the first report already shows the task has begun.
            progress._x_x_x_xx_xxx_x__xxx_x_x = 1;
            
            if (reportProgress)
            {
                __x__xx_xx____x_x_x_xxx_.
                    _xxx_x__x_x__x__x_xx__x_(progress);
            }

            // The brain is put in the Compressing state, and the event is published with false,
            // before the lock is taken. Every exit path below publishes the event again.
            _xxxx__xx_x_x_xxxxx__xx_(brain, ____x_xx_xx__xxxx___x_._xxxx____xxxx__xxx__xx.Compressing);
            
            _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(brain._x__xx_xxxx__x_xx__x___,
                brain.___x___x___xxxxxxx__xxxx, false));

            // The object returned here is held for the whole check-and-delete sequence. The using
            // block disposes it on every early return and inside the catch.
            using (lockProvider.____x_x__xx_______xxxx_x(null))
            {
                try
                {
                    // When the folder is in use, nothing has been deleted yet. The brain is marked
                    // Error, the event is published with false, and progress is shown as Aborted.
                    if (IsDirectoryInUse(brain))
                    {
                        _xxxx__xx_x_x_xxxxx__xx_(brain, ____x_xx_xx__xxxx___x_._xxxx____xxxx__xxx__xx.Error);

                        _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(
                            brain._x__xx_xxxx__x_xx__x___,
                            brain.___x___x___xxxxxxx__xxxx, false));

                        if (reportProgress)
                        {
                            progress._x___xxxx__x_x__x_xx_xx =
                                ____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Aborted;
                            __x__xx_xx____x_x_x_xxx_.
                                _xxx_x__x_x__x__x_xx__x_(progress);

                            __x__xx_xx____x_x_x_xxx_.
                                __xxx__xxx_x_____xxxxx__(
                                    ___x__xx_x___xxx_x__xxx_.GetText(_x___xxxxxxxx__x_x_____("", ""), 0),
                                    ___x__xx_x___xxx_x__xxx_.GetText(_x___xxxxxxxx__x_x_____("", "Nç~\u009Bi\u0012gö¶"), 0));
                        }

                        return;
                    }

                    // Single throws if no entry, or more than one entry, matches both brain
                    // fields. The catch below then handles it as a failed removal.
                    var brainEntry = ____xxx_x_xxx_x__xxxxx.Single(entry =>
                        entry._xxxx__xx________x______ == brain.___x___x___xxxxxxx__xxxx &&
                        entry._xx_xxxx__xxx___x____ == brain._x__xx_xxxx__x_xx__x___);

                    progress._x_x_x_xx_xxx_x__xxx_x_x = 5;

                    if (reportProgress)
                    {
                        __x__xx_xx____x_x_x_xxx_.
                            _xxx_x__x_x__x__x_xx__x_(progress);
                    }

                    var brainDirectoryPath = __x__xxxx_xxxxx_xx____._xx_x_x_x_____x_xxxx_x_x(brain);
                    var brainDirectory = new DirectoryInfo(brainDirectoryPath);
                    // The subfolder count is read once and used as the divisor for both progress
                    // bands. If it is zero, neither loop runs, so there is no division by zero.
                    var directoryCount = brainDirectory.GetDirectories().Count();
                    var nativeUtilities = _xxx__xx_x___x_xx_xxx___.__x_x_x__xxx_x__xx__x_x_<INativeCoreUtilities>();
                    var processedCount = 0;

                    foreach (var subDirectory in brainDirectory.GetDirectories())
                    {
                        nativeUtilities.
                            _xxx_xxx_x_x_xxxx__x_x__(
                                subDirectory.FullName, false);

                        // The first band runs from 5 to 25. With 4 subfolders, the reports are 5,
                        // 10, 15 and 20 before the fixed 25 that follows the loop.
                        progress._x_x_x_xx_xxx_x__xxx_x_x =
                            5 + (int)((float)processedCount / (float)directoryCount *
                                      20);

                        if (reportProgress)
                        {
                            __x__xx_xx____x_x_x_xxx_.
                                _xxx_x__x_x__x__x_xx__x_(progress);
                        }

                        processedCount++;
                    }

                    progress._x_x_x_xx_xxx_x__xxx_x_x = 25;

                    if (reportProgress)
                    {
                        __x__xx_xx____x_x_x_xxx_.
                            _xxx_x__x_x__x__x_xx__x_(progress);
                    }

                    // Deletes the user record whose field matches the brain, and the brain record
                    // itself. Each is skipped when it is absent, then this connection's work is
                    // finished.
                    using (var connection =
                           ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
                    {
                        var userRecord =
                            connection.
                                __x__x_xxx____xx__xx___(
                                    brain._x__xx_xxxx__x_xx__x___)
                                .SingleOrDefault(record =>
                                    record.__x_xx__xx___xx_x_xxx___ ==
                                    brain.___x___x___xxxxxxx__xxxx);

                        if (userRecord != null)
                        {
                            connection.
                                ___xx_____x_x__x_xxx_(
                                    userRecord);
                        }

                        var brainRecord =
                            connection.
                                ____x__x_xx___x___x_____(
                                    brain.___x___x___xxxxxxx__xxxx,
                                    brain._x__xx_xxxx__x_xx__x___);

                        if (brainRecord != null)
                        {
                            connection.
                                ___xx_____x_x__x_xxx_(
                                    brainRecord);
                        }

                        connection.____xxxx_x___x_();
                    }

                    _xx____xxxx_x___x_xx___x(brain);

                    using (var
                           connection = ___x____xxxx__x__x___.
                               __x__x_x__xxxxxx__x__xx())
                    {
                        // The brain's own entry is deleted first. The shared records are removed
                        // only when no other entry in the collection (with a different id) still
                        // points to the same key.
                        connection.___xx_____x_x__x_xxx_(brainEntry);

                        // Example: if two brains share the key, this count is 1, so the shared
                        // records stay and this brain is marked Error instead.
                        if (____xxx_x_xxx_x__xxxxx.Count(entry =>
                                entry.__x_x__x_x_x__xx__xxxxx_ != brainEntry.__x_x__x_x_x__xx__xxxxx_ &&
                                entry._xxxx__xx________x______ == brainEntry._xxxx__xx________x______) == 0)
                        {
                            // Each record that the lookup returns for the shared key is deleted,
                            // and then the key object itself is deleted.
                            foreach (var relatedRecord in
                                     ___xx__x_x_x_x_x__x_xx__.
                                         _x_xx__x_x____xxx_xx_x__(brainEntry.
                                             _xxxx__xx________x______))
                            {
                                connection.___xx_____x_x__x_xxx_(
                                    relatedRecord);
                            }

                            connection
                                .___xx_____x_x__x_xxx_(brainEntry.
                                    _xxxx__xx________x______);
                        }
                        else
                        {
                            // Marks the brain Error without stopping, so the folder deletion and
                            // the removal from the collection below still run.
                            _xxxx__xx_x_x_xxxxx__xx_(brain, ____x_xx_xx__xxxx___x_._xxxx____xxxx__xxx__xx.Error);
                        }

                        connection.____xxxx_x___x_();
                    }

                    progress._x_x_x_xx_xxx_x__xxx_x_x = 30;

                    if (reportProgress)
                    {
                        __x__xx_xx____x_x_x_xxx_.
                            _xxx_x__x_x__x__x_xx__x_(progress);
                    }

                    // The folder may already be gone, so the deletion is guarded by an existence
                    // check.
                    if (Directory.Exists(brainDirectoryPath))
                    {
                        var deletedCount = 0;

                        foreach (var subDirectory in
                                 brainDirectory.GetDirectories())
                        {
                            Directory.Delete(subDirectory.FullName,
                                recursive: true);

                            // The second band runs from 30 to 85, using the count taken before the
                            // native pass. With 4 subfolders, it reports 30, 43, 57 and 71.
                            progress._x_x_x_xx_xxx_x__xxx_x_x =
                                30 + (int)((float)deletedCount / (float)
                                    directoryCount * 55);

                            if (reportProgress)
                            {
                                __x__xx_xx____x_x_x_xxx_.
                                    _xxx_x__x_x__x__x_xx__x_(progress);
                            }

                            deletedCount++;
                        }

                        // After each subfolder is deleted separately, with its own progress
                        // update, the root folder is deleted with anything left in it.
                        Directory.Delete(brainDirectoryPath, recursive: true);
                    }

                    progress._x_x_x_xx_xxx_x__xxx_x_x = 90;

                    if (reportProgress)
                    {
                        __x__xx_xx____x_x_x_xxx_.
                            _xxx_x__x_x__x__x_xx__x_(progress);
                    }

                    // The entry leaves the in-memory collection only after all stored and on-disk
                    // data is gone, so a failure earlier leaves it in place.
                    ____xxx_x_xxx_x__xxxxx.Remove(brainEntry);
                }
                catch (Exception exception)
                {
                    // On any failure, the event is published with false and the exception is
                    // logged. Work already done, such as deleted records, is not undone.
                    _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(
                        brain._x__xx_xxxx__x_xx__x___,
                        brain.___x___x___xxxxxxx__xxxx, false));

                    _xxxx_x__________x___x_.__x_xxx______x____xxxxx_(_xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("r j", "\u007Fq4ãâ\u0005\rM¨%±ì°"),
                        new object[] { exception }));

                    // With a debugger attached, the exception is rethrown after logging instead of
                    // being shown to the user.
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    if (reportProgress)
                    {
                        __x__xx_xx____x_x_x_xxx_.
                            __xxx__xxx_x_____xxxxx__(
                                ___x__xx_x___xxx_x__xxx_.GetText(_x___xxxxxxxx__x_x_____("", "Ê\u0002þ¥urWâ\u0095"), 0),
                                ___x__xx_x___xxx_x__xxx_.GetText(_x___xxxxxxxx__x_x_____("¯\u009B\u0098mgh8YAGWM%\u0005<45\rD4\n\réÿ", "\u0016»ø!\u0012D6"), 0));
                    }

                    return;
                }
            }

            // Reached only when nothing threw and the folder was not in use. The event is
            // published with true, and progress is set to Success at 100 with a message that
            // includes brainName.
            _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(brain._x__xx_xxxx__x_xx__x___,
                brain.___x___x___xxxxxxx__xxxx, true));

            if (reportProgress)
            {
                progress._x___xxxx__x_x__x_xx_xx =
                    ____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Success;
                progress._x_xxx__x__x_x_x_xx__x__ =
                    ___x__xx_x___xxx_x__xxx_.GetText(
                        _x___xxxxxxxx__x_x_____("o4\u007F *Z^e$\u001C\b\u0014\u0013,p=", ""), brainName);
                progress._x_x_x_xx_xxx_x__xxx_x_x = 100;
                
                __x__xx_xx____x_x_x_xxx_.
                    _xxx_x__x_x__x__x_xx__x_(progress);
            }
        }
    }
}
