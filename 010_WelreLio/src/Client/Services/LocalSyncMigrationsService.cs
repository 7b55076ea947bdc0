/*
 * Brings the client's local data up to date after an upgrade by running numbered migration steps
 * in order, and can also update the client database schema. RunMigrations finds every private
 * instance method tagged with MigrationVersionAttribute through reflection, runs those numbered
 * above the stored _clientSettings.MigrationVersion up to CurrentVersion, and only then stores
 * CurrentVersion. Most steps share one pattern: load the brains and users from the client
 * database, pair each brain with its owner, open that brain in maintenance mode, change entities
 * and commit. Errors inside a step are logged per brain so one bad brain does not stop the rest.
 * Both public entry points return at once unless this instance's role is Main.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Functional;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Services
{
    /// <summary>
    /// Holds no state of its own beyond the injected services, so each call reads the current
    /// migration version from _clientSettings rather than caching it.
    /// </summary>
    public sealed class LocalSyncMigrationsService
    {
        /// <summary>
        /// Upper bound of the migration loop and the value stored once all steps have run; a new
        /// migration method numbered above this is never invoked until this constant is raised to
        /// at least its number.
        /// </summary>
        private const int CurrentVersion = 42;
        private readonly IApplicationContext _applicationContext;
        private readonly IAppFilePaths _appFilePaths;
        private readonly IClientPaths _clientPaths;
        private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
        private readonly IClientSettings _clientSettings;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;
        private readonly ICoreBlobStore _blobStore;
        private readonly ISyncManager _syncManager;
        private readonly IClientLogic _clientLogic;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;

        public LocalSyncMigrationsService(IApplicationContext applicationContext, IAppFilePaths appFilePaths, IClientPaths clientPaths, IBrainFilePathResolverFactory brainFilePathResolverFactory, IClientSettings clientSettings, IBrainDataConnectionManager brainDataConnectionManager, ICoreBlobStore blobStore, ISyncManager syncManager, IClientLogic clientLogic, IClientDataConnectionManager clientDataConnectionManager)
        {
            _applicationContext = applicationContext;
            _appFilePaths = appFilePaths;
            _clientPaths = clientPaths;
            _brainFilePathResolverFactory = brainFilePathResolverFactory;
            _clientSettings = clientSettings;
            _blobStore = blobStore;
            _brainDataConnectionManager = brainDataConnectionManager;
            _syncManager = syncManager;
            _clientLogic = clientLogic;
            _clientDataConnectionManager = clientDataConnectionManager;
        }

        /// <summary>
        /// Compares the stored version with CurrentVersion; a stored value of 41 gives true, and 42
        /// or more gives false.
        /// </summary>
        public bool IsMigrationNeeded()
        {
            return _clientSettings.MigrationVersion < CurrentVersion;
        }

        public void UpdateDatabaseSchema()
        {
            // Only the Main instance may touch the shared client database, so schema updates from
            // any other role are skipped silently.
            if (_applicationContext.Role != InstanceRole.Main) return;
            try
            {
                // Failures are logged and swallowed, so callers cannot tell from this method
                // whether the schema update succeeded.
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                    connection.UpdateSchema();
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(Decode("vB\"-?\"4\u000B\u0005R\u001Aáòéýè\u0083ÝÙÑÓ£íµ¯\u0096\u008C\u009D\u0087\u008Aocs;VF\u0010ZW\">2.\u0004H\u000C\u001A\u0014áåæ¹ÄÆÚÔ\u009C¥¸¾µÿ\u0096\u009F\u0091Öu;#\"?", "\u0094Ú{HÁ") + $"{ex}", Array.Empty<object>()), 81);
            }
        }

        /// <summary>
        /// Runs each pending migration in turn and writes the new version only after the last one
        /// returns. If any step throws, the exception comes out of here wrapped by reflection,
        /// MigrationVersion is left unchanged, and the next call repeats every step from the old
        /// starting version, so each step must tolerate running twice.
        /// </summary>
        public void RunMigrations()
        {
            if (_applicationContext.Role != InstanceRole.Main) return;
            Log.Info(LogText.Format(Decode("", "\u00187Î\u0081¾ô4-ÃSÕ") + $"{_clientSettings.MigrationVersion}" + Decode("ËÌ°\u008Fp{uyj\u0005\u007FPR$%.\08\u0016\u0018\u001B\u0016î½®", "=Ühc=N\u001F6öá¡") + $"{CurrentVersion}", Array.Empty<object>()), 93);
            // Nothing to do when the stored version is already at or above CurrentVersion, which
            // also covers a stored version newer than this build knows.
            if (_clientSettings.MigrationVersion >= CurrentVersion) return;
            // Captured once; _clientSettings.MigrationVersion is not advanced between steps, so
            // every step during this pass sees the starting version, which MigrateToVersion29
            // relies on.
            int startVersion = _clientSettings.MigrationVersion;
            // Only non-public instance methods are scanned, so a migration must be a private
            // instance method of this class to be picked up.
            MethodInfo[] methods = typeof(LocalSyncMigrationsService).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic);
            Dictionary<int, MethodInfo> migrations = new Dictionary<int, MethodInfo>();
            foreach (MethodInfo method in methods)
            {
                MigrationVersionAttribute attribute = method.GetCustomAttribute<MigrationVersionAttribute>();
                // Keyed by version number; if two methods carry the same number, the one reflected
                // last replaces the other.
                if (attribute != null) migrations[attribute.Version] = method;
            }
            // Walks each version after the start up to CurrentVersion. For a start of 33 this
            // tries 34 through 42; numbers with no tagged method are skipped without error.
            for (int version = startVersion + 1; version <= CurrentVersion; version++)
            {
                if (migrations.ContainsKey(version))
                {
                    MethodInfo migration = migrations[version];
                    Log.Info(LogText.Format(Decode("", "Gð\u0089õôFP") + $"{version}", Array.Empty<object>()), 114);
                    // Migration methods take no parameters, so an empty argument array is passed;
                    // reflection throws if a tagged method declares any.
                    migration.Invoke(this, new object[] { });
                    Log.Info(LogText.Format(Decode(";íåûêÈÂÊ\u0095Ñª\u00AD£¹«\u008F\u0082\u009AÛeec8iC_GR-\'p", "çç=pÒ¿o\u0092\u0008Q:v¿tÙ") + $"{version}", Array.Empty<object>()), 116);
                }
            }
            // Reached only when every step above returned normally, and it records CurrentVersion
            // even for numbers that had no method.
            _clientSettings.MigrationVersion = CurrentVersion;
        }

        /// <summary>
        /// Turns a stored text into the one shown in logs and lookups by XOR-ing each character
        /// with a value derived from the key. The same function applied to its own output with the
        /// same key gives the input back, since XOR with a fixed value undoes itself.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, cut to a 16-bit char; only
            // those four characters of the key affect the result.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XOR-ed with (seed + 7·i) mod
                // 255, so the mask stays in 0..254 and changes with position. With seed 300 and i
                // = 2, the mask is 314 mod 255 = 59.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Empties the sync queue in the client database, so queued items from before this version
        /// are dropped instead of being sent.
        /// </summary>
        [MigrationVersion(6)]
        private void MigrateToVersion6()
        {
            using (IClientDataConnection connection = _clientDataConnectionManager.Open())
            {
                // All items are loaded first, each is marked for deletion, and one SaveChanges
                // applies them together; an exception here is not caught, so it stops
                // RunMigrations.
                foreach (SyncQueueItem item in connection.GetAll<SyncQueueItem>())
                {
                    connection.Delete<SyncQueueItem>(item);
                }
                connection.SaveChanges();
            }
        }

        /// <summary>
        /// Refreshes stored image metadata in the blob store for every image attachment of every
        /// brain that has a known owner.
        /// </summary>
        [MigrationVersion(9)]
        private void MigrateToVersion9()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<LocalUser> users = new List<LocalUser>();
            // If loading brains or users fails, the error is logged and both lists stay empty, so
            // the loop below does nothing and the step still counts as done.
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    brains = connection.GetAll<LocalBrain>();
                    users = GetUsers(connection);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 150);
            }
            for (int i = 0; i < brains.Count; i++)
            {
                LocalBrain brain = brains[i];
                // Brains whose UserId matches no user, including the local user GetUsers adds, are
                // skipped without logging.
                LocalUser user = users.SingleOrDefault(u => u.Id == brain.UserId);
                if (user != null)
                {
                    Log.Info(LogText.Format(Decode("ÅîÌÉÔËÌ¯£³û¬\u0086\u0084\u0092\u008D&`}|PHD^Q+l55\u0013H-\u0004\u001Cíå²â\u0090Ú\u0082\u0095é°¯£ø¤×\u0090ÔÓx8l8p@\rO\u0008?`", " qö\rû\u008B"), new object[] { brain.Id, brain.UserId, i + 1, brains.Count }), 163);
                    // The connection details come from the owner's id and email plus the brain's
                    // id and name, opened in Maintenance mode.
                    BrainConnectionInfo info = new BrainConnectionInfo(user.Id, user.Email, brain.Id, brain.Name, BrainOpenMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.Open(info))
                        {
                            // ToList takes a snapshot of the image attachments before the blob
                            // store is called for each one.
                            foreach (Attachment attachment in brainConnection.GetAll<Attachment>().Where(a => a.Type == AttachmentType.Image).ToList())
                            {
                                _blobStore.UpdateImageMetadata(info, attachment);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 178);
                    }
                }
            }
        }

        /// <summary>
        /// Compacts each brain's data and then marks every Pending calendar event as Sent, so those
        /// events are no longer treated as pending.
        /// </summary>
        [MigrationVersion(19)]
        private void MigrateToVersion19()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<LocalUser> users = new List<LocalUser>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    brains = connection.GetAll<LocalBrain>();
                    users = GetUsers(connection);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 196);
            }
            for (int i = 0; i < brains.Count; i++)
            {
                LocalBrain brain = brains[i];
                LocalUser user = users.SingleOrDefault(u => u.Id == brain.UserId);
                if (user != null)
                {
                    Log.Info(LogText.Format(Decode("ößÛØ§º£¾°\u0082Ì°\u009Bnl~s\u007FWiE_/<o\u0005)\u0005\u001F\u0007\n\u00A0êçòîÂÞØ×Ñæ«»©Â«\u0082\u0096\u0097h-o+_\u0005\u0010bM >s!P\u0015O^\u0006¶ö²öÆ\u0087Õ\u0086Áê", ""), new object[] { brain.Id, brain.UserId, i + 1, brains.Count }), 209);
                    BrainConnectionInfo info = new BrainConnectionInfo(user.Id, user.Email, brain.Id, brain.Name, BrainOpenMode.Maintenance, true);
                    try
                    {
                        // Compaction runs on its own connection that is disposed before the edits
                        // below, so the updates use a fresh connection to the compacted data.
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.Open(info))
                        {
                            brainConnection.Compact();
                        }
                        // If compaction throws, the catch below skips this brain's status update
                        // as well.
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.Open(info))
                        {
                            // The snapshot lets each event's Status change while iterating; each
                            // save is followed by a single Commit for the whole brain.
                            foreach (CalendarEvent calendarEvent in brainConnection.GetAll<CalendarEvent>().Where(e => e.Status == EventStatus.Pending).ToList())
                            {
                                calendarEvent.Status = EventStatus.Sent;
                                brainConnection.Save<CalendarEvent>(calendarEvent, false, false);
                            }
                            brainConnection.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 234);
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the version 19 work. When a pass starts at 18 or below, both steps run; the
        /// second finds no Pending events left and only compacts again.
        /// </summary>
        [MigrationVersion(20)]
        private void MigrateToVersion20()
        {
            MigrateToVersion19();
        }

        /// <summary>
        /// Corrects the stored DataLength of image attachments to the real blob size where the blob
        /// store reports a size that differs.
        /// </summary>
        [MigrationVersion(21)]
        private void MigrateToVersion21()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<LocalUser> users = new List<LocalUser>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    brains = connection.GetAll<LocalBrain>();
                    users = GetUsers(connection);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 259);
            }
            for (int i = 0; i < brains.Count; i++)
            {
                LocalBrain brain = brains[i];
                LocalUser user = users.SingleOrDefault(u => u.Id == brain.UserId);
                if (user != null)
                {
                    Log.Info(LogText.Format(string.Concat(new string[] { Decode("ÝæôÁÌÃÄ×««ó\u0094\u008E\u009C\u008A\u0085ÝAmg{mMAQI,k\u00116\u0012\u0015\u000B\u0016\u0008êåÿ¸ùÉß\u0094ù°¨¹¹þ", "-Ê÷\u009DZä"), $"{brain.Id}", Decode("\u0004\u000FcN!9r", "(6\tÀ\u00914Ós"), $"{brain.UserId}", Decode("JY", ""), $"{i + 1}", Decode("©ÿñ¾", ""), $"{brains.Count}", Decode("Ì", "\u0085Ja´Ï\"") }), Array.Empty<object>()), 270);
                    BrainConnectionInfo info = new BrainConnectionInfo(user.Id, user.Email, brain.Id, brain.Name, BrainOpenMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.Open(info))
                        {
                            List<Attachment> images = brainConnection.GetAll<Attachment>().Where(a => a.Type == AttachmentType.Image).ToList();
                            Log.Debug(LogText.Format(Decode("pR$+$?3\u0003K", "") + $"{images.Count}" + Decode("", "X>\u0011\"U^\u000E") + $"{brain.DisplayName}", Array.Empty<object>()), 278);
                            foreach (Attachment attachment in images)
                            {
                                // The blob store returns an optional size; a missing value leaves
                                // the attachment untouched.
                                Option<long> size = _blobStore.GetBlobSize(info, attachment);
                                // Only attachments with a known, differing size are saved. For
                                // example, a stored length of 1000 against a blob of 1024 bytes
                                // sets DataLength to 1024.
                                if (((IOption<Option<long>>)size).HasValue() && attachment.DataLength != size.Item)
                                {
                                    Log.Info(LogText.Format(string.Concat(new string[] { Decode("º\u0081\u0088\u008FãÍ\u00A0ª¦°\u008E\u0080Î\u009B\u0093pna9LB@RH+j7*0\u000BM", ""), $"{attachment.DataLength}", Decode("»ÖÆ\u0090", ""), $"{size.Item}", Decode("Údfb7", "\u0012k¥×\u009E¢"), $"{((BrainEntity)attachment).Id}" }), Array.Empty<object>()), 286);
                                    attachment.DataLength = size.Item;
                                    brainConnection.Save<Attachment>(attachment, false, false);
                                }
                            }
                            // One Commit per brain covers all the corrected attachments; if an
                            // exception occurs earlier, the catch logs it and this Commit is
                            // skipped.
                            brainConnection.Commit();
                            Log.Debug(LogText.Format(Decode("±\u0097hdgsGM\u0010TV /83\u000F\u000FO\u0018\u0012ðîá¹ÉÉ\u008E×Î¢£¿ø", "Oû¥\u0007Ç¨&©\u0012Ð©êì") + $"{brain.DisplayName}", Array.Empty<object>()), 294);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(LogText.Format(Decode("x<(7)\u0014\u000E\u0001\u001B\\ôâøôú\u0086ØÄß£½¹¹¹Å\u0082\u009C\u008Egz0S\u007FQM\u007F_//;>}\u0002\u0004\0Yâõïüò\u0083", "û8Ò6f¬¢#\u0013i\u0097ún¤C") + $"{brain.DisplayName}" + Decode("b\u007F", "") + $"{ex}", Array.Empty<object>()), 297);
                    }
                }
            }
        }

        /// <summary>
        /// Has no body; reaching it only lets the version count move past 22.
        /// </summary>
        [MigrationVersion(22)]
        private void MigrateToVersion22() { }

        /// <summary>
        /// Deletes the files found in the parent directory of a path taken from _appFilePaths, if
        /// that directory exists.
        /// </summary>
        [MigrationVersion(23)]
        private void MigrateToVersion23()
        {
            // The parent folder, not the path itself, is where files are removed.
            DirectoryInfo folder = Directory.GetParent(_appFilePaths.GetPath(Decode("", "\u008CÞ\\\u001FgcPBf")));
            if (folder.Exists)
            {
                IEnumerable<FileInfo> files = folder.EnumerateFiles(Decode("", ""));
                Log.Info(LogText.Format(Decode("½jhuiKGW\u0017N7)%3\u000E\u001D\u001C\u001A\u0004¤íóðÌÂÊ\u0095Ú¢¼¸»°\u0088Í\u0086\u009E`ec|l\u0006KFT/i", "") + folder.ToString(), Array.Empty<object>()), 315);
                // Deletions are not caught here, so a file that cannot be deleted makes this step
                // throw and stops RunMigrations before the version is saved.
                foreach (FileInfo file in files) { file.Delete(); }
            }
        }

        [MigrationVersion(24)]
        private void MigrateToVersion24() { }

        /// <summary>
        /// Renames brain files in the data folder from the legacy extension to the current one.
        /// </summary>
        [MigrationVersion(25)]
        private void MigrateToVersion25()
        {
            foreach (string oldFile in Directory.GetFiles(_clientPaths.GetDataFolder(), Decode("=", "") + FileExtensions.LegacyBrainExtension))
            {
                // Cuts the legacy extension off the end of the path and appends the new one,
                // keeping folder and base name; a file named with base name b and the legacy
                // extension becomes base name b with BrainExtension.
                string newFile = oldFile.Substring(0, oldFile.Length - FileExtensions.LegacyBrainExtension.Length) + FileExtensions.BrainExtension;
                // When a file with the new name already exists, that file is kept and the legacy
                // copy is deleted, so a rerun after a partial pass does not fail on an existing
                // target.
                if (File.Exists(newFile)) File.Delete(oldFile);
                else File.Move(oldFile, newFile);
            }
        }

        /// <summary>
        /// Replaces a null Location on calendar events with an empty string in every brain that has
        /// a known owner.
        /// </summary>
        [MigrationVersion(26)]
        private void MigrateToVersion26()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<LocalUser> users = new List<LocalUser>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    brains = connection.GetAll<LocalBrain>();
                    users = GetUsers(connection);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 359);
            }
            for (int i = 0; i < brains.Count; i++)
            {
                LocalBrain brain = brains[i];
                LocalUser user = users.SingleOrDefault(u => u.Id == brain.UserId);
                if (user != null)
                {
                    Log.Info(LogText.Format(Decode("ðÕÁÖÙ°¹¸¶¸Æ\u0080\u009D\u009CqkeqpH\r\u0006\rb/?%~\u0007\u001E\u0012\u0013ï¨", "Ïïýâ÷`8ÕåE") + $"{brain.Id}" + Decode("$/cnAY\u0012", "ÆÖ@*Y}Å") + $"{brain.UserId}" + Decode("´³", "\u0096R.}¦¦\u001E") + $"{i + 1}" + Decode("P\u0018\u0018¥", "") + $"{brains.Count}" + Decode("ü", "Ñ»\u0090·änC"), Array.Empty<object>()), 371);
                    BrainConnectionInfo info = new BrainConnectionInfo(user.Id, user.Email, brain.Id, brain.Name, BrainOpenMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.Open(info))
                        {
                            // Only events whose Location is null are saved, and a single Commit
                            // follows the loop.
                            foreach (CalendarEvent calendarEvent in brainConnection.GetAll<CalendarEvent>())
                            {
                                if (calendarEvent.Location == null)
                                {
                                    calendarEvent.Location = "";
                                    brainConnection.Save<CalendarEvent>(calendarEvent, false, false);
                                }
                            }
                            brainConnection.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures for one brain are logged at Info level rather than Error, and
                        // the loop moves on to the next brain.
                        Log.Info(LogText.Format(Decode("", "³\u0088ÑÆwÍ»Øy") + $"{brain.Id}" + Decode("", "i{C\u00ADµ¬N \u000C") + $"{brain.UserId}" + Decode("õö", "Ü\u0080°Á\u0092Ó") + $"{ex}", Array.Empty<object>()), 395);
                    }
                }
            }
        }

        [MigrationVersion(27)]
        private void MigrateToVersion27() { }

        /// <summary>
        /// Fills in a missing ExternalId on calendar events from ids already stored on each event.
        /// </summary>
        [MigrationVersion(28)]
        private void MigrateToVersion28()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<LocalUser> users = new List<LocalUser>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    brains = connection.GetAll<LocalBrain>();
                    users = GetUsers(connection);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 420);
            }
            for (int i = 0; i < brains.Count; i++)
            {
                LocalBrain brain = brains[i];
                LocalUser user = users.SingleOrDefault(u => u.Id == brain.UserId);
                if (user != null)
                {
                    ILogger logger = Log;
                    string[] parts = new string[] { Decode("", "®l}\u0082%-\u0088é³?{"), $"{brain.Id}", Decode("", ""), $"{brain.UserId}", Decode("\u0013\u0012", "&bïº\u0094¡\u0096¶"), $"{i + 1}", Decode("2vF\u0007", "ù8\u009DBMä"), $"{brains.Count}", Decode("\u008E", "") };
                    logger.Info(LogText.Format(string.Concat(parts), Array.Empty<object>()), 432);
                    BrainConnectionInfo info = new BrainConnectionInfo(user.Id, user.Email, brain.Id, brain.Name, BrainOpenMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.Open(info))
                        {
                            foreach (CalendarEvent calendarEvent in brainConnection.GetAll<CalendarEvent>())
                            {
                                // Events that already have an ExternalId are left as they are, so
                                // rerunning this step changes nothing for them.
                                if (calendarEvent.ExternalId == null)
                                {
                                    // A standalone event gets its own Id as text with one decoded
                                    // character removed. A recurring instance gets the recurring
                                    // event's id treated the same way, then a decoded separator,
                                    // then OriginalStartDateTime as year, month and day, a literal
                                    // T, hours, minutes and seconds, and a literal Z. If
                                    // OriginalStartDateTime is null, .Value throws, the catch logs
                                    // it, and that brain's Commit is skipped.
                                    if (!calendarEvent.RecurringEventId.HasValue)
                                        calendarEvent.ExternalId = ((BrainEntity)calendarEvent).Id.ToString().Replace(Decode("J", "ö8¦\u0091Ï¯\u0018k"), "");
                                    else
                                        calendarEvent.ExternalId = calendarEvent.RecurringEventId.Value.ToString().Replace(Decode("\n", "1=ÚÝ¹V?w"), "") + Decode("þ", "ÍC\u0012~(\u009C`ûN") + $"{calendarEvent.OriginalStartDateTime.Value:yyyyMMddTHHmmssZ}";
                                    // Each changed event is saved with both flags false; all of
                                    // them are committed together after the loop.
                                    brainConnection.Save<CalendarEvent>(calendarEvent, false, false);
                                }
                            }
                            brainConnection.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        ILogger errorLogger = Log;
                        string[] errorParts = new string[] { Decode("¦\u0092\u0092\u009Dpsgzr\u0003]YQS#m$)\r\n\u0015\u0004\rìâôºÌÁÈÄÜ°¢½·ÀÕÖÕ\u009Aky2{RFG[\u001C", "D\u00ADI¨9÷ksñ\u001C"), $"{brain.Id}", Decode("ÉÌ\u0086\u0089g{0", ""), $"{brain.UserId}", Decode("45", "\u0082ÁÒö\u00931Ç"), $"{ex}" };
                        errorLogger.Info(LogText.Format(string.Concat(errorParts), Array.Empty<object>()), 461);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the version 26 cleanup again, but only when the pass began at 26 or above. Since
        /// the stored version is not advanced during a pass, a pass that starts at 25 has already
        /// run 26 and skips it here, while a pass that starts at 27 reruns it.
        /// </summary>
        [MigrationVersion(29)]
        private void MigrateToVersion29()
        {
            if (_clientSettings.MigrationVersion >= 26) MigrateToVersion26();
        }

        /// <summary>
        /// Deletes brain settings whose ids do not match any known setting key for the brain, then
        /// stamps every remaining setting with the current UTC time as its sync update time so each
        /// is saved again.
        /// </summary>
        [MigrationVersion(30)]
        private void MigrateToVersion30()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<LocalUser> users = new List<LocalUser>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    brains = connection.GetAll<LocalBrain>();
                    users = GetUsers(connection);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 488);
            }
            for (int i = 0; i < brains.Count; i++)
            {
                LocalBrain brain = brains[i];
                LocalUser user = users.SingleOrDefault(u => u.Id == brain.UserId);
                if (user != null)
                {
                    Log.Info(LogText.Format(Decode("", "") + $"{brain.Id}" + Decode("", "") + $"{brain.UserId}" + Decode("¥¤", "\u001BÍ\u0097\u0005¢") + $"{i + 1}" + Decode("ë½¿À", "\u0094G¼3") + $"{brains.Count}" + Decode("\u0093", ""), Array.Empty<object>()), 501);
                    BrainConnectionInfo info = new BrainConnectionInfo(user.Id, user.Email, brain.Id, brain.Name, BrainOpenMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.Open(info))
                        {
                            // Known ids are made from the brain id and each key number from 0
                            // through 98, giving 99 candidate ids; a setting whose id is not one
                            // of these is treated as unknown.
                            HashSet<Guid> knownSettingIds = new HashSet<Guid>();
                            for (int key = 0; key < 99; key++)
                            {
                                Guid settingId = BrainSetting.GetSettingId(brain.Id, (BrainSettingKey)key);
                                knownSettingIds.Add(settingId);
                            }
                            // Lazily evaluated: Count() and the foreach below each run the filter
                            // again over the same loaded settings.
                            IEnumerable<BrainSetting> unknownSettings = brainConnection.GetAll<BrainSetting>()
                                .Where(setting => !knownSettingIds.Contains(((BrainEntity)setting).Id));
                            int unknownCount = unknownSettings.Count();
                            if (unknownCount > 0)
                            {
                                foreach (BrainSetting setting in unknownSettings) { brainConnection.Delete<BrainSetting>(setting); }
                                Log.Debug(LogText.Format(Decode("XtupPHP\u001B", "\\\u000Bh:áÃëC\u0013,I®") + $"{unknownCount}" + Decode("", "o)\u0018õE}ì\u008Bm") + $"{brain.Id}", Array.Empty<object>()), 524);
                            }
                            // Settings are loaded again after the deletions, and each gets a fresh
                            // SyncUpdateDateTime before its save; one Commit after the loop covers
                            // both the deletions and the updates.
                            foreach (BrainSetting setting in brainConnection.GetAll<BrainSetting>())
                            {
                                ((SyncableEntity)setting).SyncUpdateDateTime = new DateTime?(DateTime.UtcNow);
                                brainConnection.Save<BrainSetting>(setting, false, false);
                            }
                            Log.Debug(LogText.Format(Decode("Ytl?uTZX\u0017946*\0(\u0012\u000EäÜæûø\u0084ÍÝËà¥¼´µ\u008DÊ\u0082\u009Dtsg{{P\nXV\u001F$?52\u000CI", "") + $"{brain.Id}", Array.Empty<object>()), 535);
                            brainConnection.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(LogText.Format(Decode("ØÜÈ×É´®¡»ü\u0087\u009F\u0083\u0091n`.xuDXPLV)#thRI\u0016\u0018\u000C¥îáûÈÆ\u008F", "÷(\u009Dß\u0007®/mÃ^") + $"{brain.Id}" + Decode("÷ô", "Ñ'\u001D·g|Â;Ú¸Þü") + $"{ex}", Array.Empty<object>()), 540);
                    }
                }
            }
        }

        /// <summary>
        /// Changes the ExternalId of all-day recurring event instances from a full date-time suffix
        /// to a date-only suffix.
        /// </summary>
        [MigrationVersion(31)]
        private void MigrateToVersion31()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<LocalUser> users = new List<LocalUser>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    brains = connection.GetAll<LocalBrain>();
                    users = GetUsers(connection);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 559);
            }
            for (int i = 0; i < brains.Count; i++)
            {
                LocalBrain brain = brains[i];
                LocalUser user = users.SingleOrDefault(u => u.Id == brain.UserId);
                if (user != null)
                {
                    ILogger logger = Log;
                    string[] parts = new string[] { Decode("Ybx}@_@S//o;4\u0003\u0019\u0013\réèàµ¯\u0092\u008A××Íæ¯¦º\u008B\u0087Ð", "\u001ES]:;o`"), $"{brain.Id}", Decode("", "\u0099]ôlìµ"), $"{brain.UserId}", Decode("\u0090\u009F", ""), $"{i + 1}", Decode("Ã\u0085\u0097Ø", "Íòô.kÜáÆ\u0097\u001E"), $"{brains.Count}", Decode("\u009E", "\")£ÈÖ²") };
                    logger.Info(LogText.Format(string.Concat(parts), Array.Empty<object>()), 571);
                    BrainConnectionInfo info = new BrainConnectionInfo(user.Id, user.Email, brain.Id, brain.Name, BrainOpenMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.Open(info))
                        {
                            List<CalendarEvent> events = brainConnection.GetAll<CalendarEvent>();
                            // Only all-day events that point to a recurring event are considered,
                            // taken as a snapshot so they can be saved during the loop.
                            foreach (CalendarEvent instance in events.Where(e => e.IsAllDay && e.RecurringEventId.HasValue).ToList())
                            {
                                CalendarEvent eventInstance = instance;
                                // Single throws when the parent recurring event is missing or
                                // appears twice; the exception ends this brain's loop before
                                // Commit and is logged below.
                                CalendarEvent recurringEvent = events.Single(e =>
                                {
                                    Guid id = ((BrainEntity)e).Id;
                                    Guid? recurringEventId = eventInstance.RecurringEventId;
                                    return !recurringEventId.HasValue ? false : id == recurringEventId.GetValueOrDefault();
                                });
                                // Matches only instances whose ExternalId has exactly the form
                                // that version 28 produced: the parent's ExternalId, the
                                // separator, then the full date and time. Any other ExternalId is
                                // left alone.
                                if (eventInstance.ExternalId == recurringEvent.ExternalId + Decode("\u0089", "Þ\u001E\u0093FU]^") + $"{eventInstance.OriginalStartDateTime.Value:yyyyMMddTHHmmssZ}")
                                {
                                    // Keeps the parent prefix and separator but shortens the
                                    // suffix to the eight-digit year, month and day, and sets the
                                    // sync time so the change is saved again.
                                    eventInstance.ExternalId = recurringEvent.ExternalId + Decode("\u001E", "|ØI¢:NaÊ") + $"{eventInstance.OriginalStartDateTime.Value:yyyyMMdd}";
                                    ((SyncableEntity)eventInstance).SyncUpdateDateTime = new DateTime?(DateTime.UtcNow);
                                    brainConnection.Save<CalendarEvent>(eventInstance, false, false);
                                }
                            }
                            brainConnection.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        ILogger errorLogger = Log;
                        string[] errorParts = new string[] { Decode("qC!, #7\n\u0002S\réáãó½ÔÙÝÚ¥´½¼²\u0084Ê\u009C\u0091guoauLD\u0011\u000B\u000Ef+;)B\u000B\u0002\u0016\u0017ë¬", "Ë\u001A\u0008F¨¯B"), $"{brain.Id}", Decode("¢µéÐÏÃ\u0098", "Á8#q\u001F¤ÉÄ"), $"{brain.UserId}", Decode("ÒÏ", "_PÜ\\z\u0090Ãï¢"), $"{ex}" };
                        errorLogger.Info(LogText.Format(string.Concat(errorParts), Array.Empty<object>()), 601);
                    }
                }
            }
        }

        [MigrationVersion(32)]
        private void MigrateToVersion32() { }

        /// <summary>
        /// For each user, moves a legacy brains folder beside the user's default brain folder into
        /// that default folder's place.
        /// </summary>
        [MigrationVersion(33)]
        private void MigrateToVersion33()
        {
            List<LocalUser> users = new List<LocalUser>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    users = GetUsers(connection);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 621);
            }
            foreach (LocalUser user in users)
            {
                // Uses the user's default brain id with an empty name, since only the path
                // resolver needs this connection info; the local user GetUsers adds is handled the
                // same way.
                BrainConnectionInfo info = new BrainConnectionInfo(user.Id, user.Email, UserDefaults.GetDefaultBrainId(user.Id), "", BrainOpenMode.Maintenance, true);
                string brainFolder = _brainFilePathResolverFactory.Create(info).GetBrainFolder(UserDefaults.GetDefaultBrainFolderId(user.Id));
                // The legacy folder is a sibling of the default brain folder, inside the same
                // parent directory.
                string legacyFolder = Path.Combine(Directory.GetParent(brainFolder).FullName, ClientFolders.LegacyBrainsFolderName);
                if (Directory.Exists(legacyFolder))
                {
                    Log.Info(LogText.Format(Decode("üÖ¥è\u008D¤¼\u008D\u0085°\u0096y(iyq@N@\u0019%?\'&(\u0010J\u0010\u000C_", "[\u001C\u0088³·óã") + legacyFolder, Array.Empty<object>()), 633);
                    // The move happens only when the target does not exist yet, so existing brain
                    // data is never overwritten; otherwise only a warning is logged. Move errors
                    // are not caught here and stop RunMigrations.
                    if (!Directory.Exists(brainFolder))
                    {
                        Log.Info(LogText.Format(Decode("", "\u0084\u008FfDÑI") + brainFolder, Array.Empty<object>()), 635);
                        Directory.Move(legacyFolder, brainFolder);
                        Log.Info(LogText.Format(Decode("", " ") + legacyFolder + Decode("\u0088ÛÙ\u009D", "*C>üÈ¥àL") + brainFolder, Array.Empty<object>()), 637);
                    }
                    else
                    {
                        Log.Warn(LogText.Format(Decode("hB@\u001B/&&>0\u0002L1\u0008àááÔòÜ\u008BÆÖà¡¡¹¸\u0086\u0098Ñ", "\u0014T\u00858²gz#LÌ\u008AÙ?#") + brainFolder + Decode("", "ê¶z\u0005óË"), Array.Empty<object>()), 639);
                    }
                }
            }
        }

        /// <summary>
        /// Marks users that have no session id as signed out in the client database.
        /// </summary>
        [MigrationVersion(34)]
        private void MigrateToVersion34()
        {
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    foreach (LocalUser user in GetUsers(connection))
                    {
                        // Guid.Empty means no session, so IsSignedIn is cleared; users with any
                        // other session id are not changed.
                        if (user.SessionId == Guid.Empty)
                        {
                            user.IsSignedIn = false;
                            connection.Update<LocalUser>(user);
                        }
                    }
                    connection.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 660);
            }
        }

        /// <summary>
        /// Reads one stored value from the client database and turns on LegacyOptionEnabled in
        /// client settings when it equals a fixed text.
        /// </summary>
        [MigrationVersion(35)]
        private void MigrateToVersion35()
        {
            try
            {
                string value;
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                    value = connection.GetValue(Decode("\\A_'-=33\u0007\u000E\u0001WîèúðïÊÄÕÑÜ§¹»©", "ÃBØM\u008C"));
                // Any other value, including null, leaves LegacyOptionEnabled as it was, so this
                // step never turns the option off.
                if (value == Decode("", "\u001BÖ@«5æà\u0002+É¨É\u0018")) _clientSettings.LegacyOptionEnabled = true;
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 677);
            }
        }

        [MigrationVersion(36)]
        private void MigrateToVersion36() { }

        /// <summary>
        /// Returns every stored user plus one extra LocalUser with LocalUser.LocalUserId and
        /// SortOrder 0. The extra entry lets brains owned by the local account find an owner in the
        /// per-brain loops; it is only added to the returned list, not saved.
        /// </summary>
        private List<LocalUser> GetUsers(IClientDataConnection connection)
        {
            List<LocalUser> users = connection.GetAll<LocalUser>();
            LocalUser localUser = new LocalUser();
            localUser.Id = LocalUser.LocalUserId;
            localUser.SortOrder = 0;
            users.Add(localUser);
            return users;
        }

        /// <summary>
        /// Rebuilds the search index of every brain with a known owner whose state is Exists. It
        /// has no version attribute, so it runs only when a migration such as version 40 calls it.
        /// </summary>
        private void RebuildSearchIndexes()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<LocalUser> users = new List<LocalUser>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    brains = connection.GetAll<LocalBrain>();
                    users = GetUsers(connection);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 714);
            }
            for (int i = 0; i < brains.Count; i++)
            {
                LocalBrain brain = brains[i];
                LocalUser user = users.SingleOrDefault(u => u.Id == brain.UserId);
                if (user != null)
                {
                    Log.Info(LogText.Format(Decode("æÏ«¨·ª\u0093\u008E\u0080\u0092Ü`i2tI@\\TH*%?x9\t\u001FT\u0019ðèùù¾", " \u0016r\'") + $"{brain.Id}" + Decode("", "\u0016r')") + $"{brain.UserId}" + Decode("%$", "ækÆë\u0019Ú") + $"{i + 1}" + Decode("\u0002FV\u0017", "\u0010|ÇÍ\u001BòÏ") + $"{brains.Count}" + Decode("1", ""), Array.Empty<object>()), 727);
                    // Unlike the migrations above, this connection info also passes the owner's
                    // ServerUrl.
                    BrainConnectionInfo info = new BrainConnectionInfo(user.Id, user.Email, brain.Id, brain.Name, BrainOpenMode.Maintenance, true, user.ServerUrl);
                    try
                    {
                        // The brain's state is checked before opening; any state other than Exists
                        // is logged as a warning with the state, and no connection is opened.
                        BrainState state = _brainDataConnectionManager.GetBrainState(info);
                        if (state == BrainState.Exists)
                            using (IBrainDataConnection brainConnection = _brainDataConnectionManager.Open(info)) brainConnection.RebuildSearchIndex();
                        else Log.Warn(LogText.Format(Decode("çÐ«¹\u00A0¾°\u0082Ì\u0097\u0098\"dyplDXZU/h)9/D\t\0\u0018éé®", "ûªó\u001A") + $"{brain.Id}" + Decode("¼·ëÖÉÁ\u009A", "") + $"{brain.UserId}" + Decode("", "") + $"{state}" + Decode("ñ", "\u0087\u008EÚî³VÚ"), Array.Empty<object>()), 744);
                    }
                    catch (Exception ex)
                    {
                        Log.Info(LogText.Format(Decode("", "") + $"{brain.Id}" + Decode("", "Ø.äôïJ«\u000C*") + $"{brain.UserId}" + Decode("B_", "\u0001@qÅÝç£!T)") + $"{ex}", Array.Empty<object>()), 749);
                    }
                }
            }
        }

        [MigrationVersion(37)]
        private void MigrateToVersion37() { }

        [MigrationVersion(38)]
        private void MigrateToVersion38() { }

        [MigrationVersion(39)]
        private void MigrateToVersion39() { }

        /// <summary>
        /// Rebuilds every brain's search index through RebuildSearchIndexes.
        /// </summary>
        [MigrationVersion(40)]
        private void MigrateToVersion40() { RebuildSearchIndexes(); }

        [MigrationVersion(41)]
        private void MigrateToVersion41() { }

        /// <summary>
        /// Deletes every recent item from the client database; errors are logged and the step still
        /// counts as done.
        /// </summary>
        [MigrationVersion(42)]
        private void MigrateToVersion42()
        {
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.Open())
                {
                    foreach (RecentItem item in connection.GetAll<RecentItem>())
                    {
                        connection.Delete<RecentItem>(item);
                    }
                    connection.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(ex.ToString(), Array.Empty<object>()), 797);
            }
        }

        /// <summary>
        /// Static logger shared by all instances; its name text is produced by Decode when the
        /// class is first used.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("U`jToEB\\\u0017\u0003(<0r.\u0003\u0016\n\u001Eòäûõ\u008CäÙÐÌ¤¸¼¨", ""));

        /// <summary>
        /// Marks a private method as the migration for one version number; RunMigrations reads
        /// Version to decide when that method runs.
        /// </summary>
        private class MigrationVersionAttribute : Attribute
        {
            public int Version { get; private set; }

            public MigrationVersionAttribute(int version)
            {
                Version = version;
            }
        }
    }
}
