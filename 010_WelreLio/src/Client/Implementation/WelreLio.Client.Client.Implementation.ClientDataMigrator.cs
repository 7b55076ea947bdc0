/*
 * Brings the client's locally stored data up to the current data version by running a chain of
 * numbered migration steps. `RunMigrations` uses reflection to find every private instance method
 * marked with `MigrationVersionAttribute`. It invokes them in ascending version order from the
 * stored `ClientSettings.DataVersion` up to `CurrentDataVersion`, and only then writes the new
 * version back. Most steps read local brains and accounts through one client connection, including
 * a synthetic local account added by `GetAccountsWithLocal`. They then open a maintenance brain
 * connection per brain to rewrite events, attachments or settings, and they log any failure per
 * brain. Other steps move or delete files on disk, reset account flags or copy a stored setting
 * into `ClientSettings`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio.Client.Data;
using WelreLio.Client.Models;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Models;
using WelreLio.Core.Utils;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Implementation
{
    /// <summary>
    /// Stateless apart from the injected collaborators and the shared `ClientSettings`, whose
    /// `DataVersion` is both the starting point and the final record of a migration run.
    /// </summary>
    public sealed class ClientDataMigrator
    {
        /// <summary>
        /// Target data version; it equals the highest `MigrationVersion` in use. A step with a
        /// higher version number is never reached, because the loop in `RunMigrations` stops here
        /// and then stores this value.
        /// </summary>
        private const int CurrentDataVersion = 42;

        /// <summary>
        /// Collaborators supplied through the constructor; the migration steps reach client data,
        /// brain databases, blob storage and brain paths only through these.
        /// </summary>
        private readonly IAppEnvironment _appEnvironment;
        private readonly IAppPathProvider _appPathProvider;
        private readonly IBrainsDirectoryProvider _brainsDirectoryProvider;
        private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
        private readonly ClientSettings _clientSettings;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;
        private readonly ICoreBlobStore _blobStore;
        private readonly ISyncManager _syncManager;
        private readonly IClientLogic _clientLogic;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;

        /// <summary>
        /// Only stores the references; no connection is opened and nothing is checked until a
        /// public method is called.
        /// </summary>
        public ClientDataMigrator(IAppEnvironment appEnvironment, IAppPathProvider appPathProvider, IBrainsDirectoryProvider brainsDirectoryProvider, IBrainFilePathResolverFactory brainFilePathResolverFactory, ClientSettings clientSettings, IBrainDataConnectionManager brainDataConnectionManager, ICoreBlobStore blobStore, ISyncManager syncManager, IClientLogic clientLogic, IClientDataConnectionManager clientDataConnectionManager)
        {
            _appEnvironment = appEnvironment;
            _appPathProvider = appPathProvider;
            _brainsDirectoryProvider = brainsDirectoryProvider;
            _brainFilePathResolverFactory = brainFilePathResolverFactory;
            _clientSettings = clientSettings;
            _blobStore = blobStore;
            _brainDataConnectionManager = brainDataConnectionManager;
            _syncManager = syncManager;
            _clientLogic = clientLogic;
            _clientDataConnectionManager = clientDataConnectionManager;
        }

        /// <summary>
        /// True when the stored version is below 42, for example a stored 30. It does not consider
        /// run mode, so `RunMigrations` may still return without doing anything.
        /// </summary>
        public bool IsMigrationRequired()
        {
            return _clientSettings.DataVersion < CurrentDataVersion;
        }

        /// <summary>
        /// Creates the client database if needed, but only in `AppRunMode.Normal`. Any exception
        /// from opening the connection or from `EnsureCreated` is logged and swallowed, so callers
        /// get no failure signal.
        /// </summary>
        public void InitializeDatabase()
        {
            if (_appEnvironment.RunMode != AppRunMode.Normal)
            {
                return;
            }
            try
            {
                // The connection is disposed right after `EnsureCreated`, so the database exists
                // before `RunMigrations` opens its own connections.
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    connection.EnsureCreated();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(string.Concat(DecodeString("", "\u00AD\u001D\nç×\u0081O¬¸F"), $"{ex}")));
            }
        }

        /// <summary>
        /// Entry point for the migration chain. It is skipped outside Normal run mode and when the
        /// stored version is already current. The stored version is raised only after every
        /// applicable step has returned.
        /// </summary>
        public void RunMigrations()
        {
            if (_appEnvironment.RunMode != AppRunMode.Normal)
            {
                return;
            }
            Logger.Info(LogMessage.Create(string.Concat(DecodeString("d[18:4\u0006H<\u0015\u0015áæóÏÅÕÝÜÓ\u00ADðñ", "\u0087òëÐß\u0001Þ"), $"{_clientSettings.DataVersion}", DecodeString("", "ù\u000BÐ{Ê\u0090j\u009C"), $"{CurrentDataVersion}")));
            // Keeps a stored version at or above the target untouched; it is never lowered.
            if (_clientSettings.DataVersion >= CurrentDataVersion)
            {
                return;
            }
            // Captured before any step runs; `DataVersion` itself keeps this old value until the
            // end, which `RepeatFixEventLocations` relies on.
            int startVersion = _clientSettings.DataVersion;
            // Only non-public instance methods declared on this sealed class are searched, so a
            // public or static method carrying the attribute would never be run.
            MethodInfo[] methods = typeof(ClientDataMigrator).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic);
            Dictionary<int, MethodInfo> migrations = new Dictionary<int, MethodInfo>();
            foreach (MethodInfo method in methods)
            {
                MigrationVersionAttribute attribute = method.GetCustomAttribute<MigrationVersionAttribute>();
                if (attribute != null)
                {
                    // Keyed by version number. If two methods carry the same number, the one
                    // enumerated later replaces the earlier one and only it runs.
                    migrations[attribute.Version] = method;
                }
            }
            // Walks every version after the stored one. Numbers with no marked method, such as 1
            // to 5 or 7 and 8, are skipped without logging. Example: a stored 30 runs 31, 32, 33,
            // 34, 35, 36, 37, 38, 39, 40, 41 and 42 in that order.
            for (int version = startVersion + 1; version <= CurrentDataVersion; version++)
            {
                if (migrations.ContainsKey(version))
                {
                    MethodInfo migration = migrations[version];
                    Logger.Info(LogMessage.Create(string.Concat(DecodeString("\u0080¬\u008E\u0089\u0087\u009B\u009B$f{~RFZ\\S-j77-F\u001B\u0011\tñàÿù¾", "`¬îÖÆ&Í¢"), $"{version}")));
                    // Reflection wraps any exception a step throws in `TargetInvocationException`.
                    // It propagates out of this method before `DataVersion` is written, so the
                    // next run starts again from the old stored version and repeats the steps
                    // already done.
                    migration.Invoke(this, new object[0]);
                    Logger.Info(LogMessage.Create(string.Concat(DecodeString("Ñ÷ËÅÀÒ¤¬ï»´\u0083\u0099\u0093\u008Dhga6{KY\u0012O%5=<3\rJ", "]æ\rF±Ú Sõ\u008B\u009F"), $"{version}")));
                }
            }
            // Written only after the loop completes, so a partial run leaves the old version
            // stored.
            _clientSettings.DataVersion = CurrentDataVersion;
        }

        /// <summary>
        /// Deletes every stored `ObsoleteCacheEntry` in one client connection. There is no try
        /// block here, so a failure propagates through `RunMigrations`.
        /// </summary>
        [MigrationVersion(6)]
        private void RemoveObsoleteCacheEntries()
        {
            using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
            {
                foreach (ObsoleteCacheEntry entry in connection.GetAll<ObsoleteCacheEntry>())
                {
                    connection.Delete(entry);
                }
                // Deletions take effect only when `SaveChanges` runs once, after the loop.
                connection.SaveChanges();
            }
        }

        /// <summary>
        /// For every local brain that has a matching account, asks the blob store to repair the
        /// blob behind each internal-file attachment.
        /// </summary>
        [MigrationVersion(9)]
        private void RepairInternalAttachments()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<UserAccount> accounts = new List<UserAccount>();
            // If reading brains or accounts fails, the error is logged and the lists stay empty,
            // so the loop below does nothing.
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    brains = connection.GetAll<LocalBrain>();
                    accounts = GetAccountsWithLocal(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
            for (int index = 0; index < brains.Count; index++)
            {
                LocalBrain brain = brains[index];
                // The account list includes the synthetic local account, so brains stored under
                // `LocalAccountId` also match. `SingleOrDefault` throws if two accounts share an
                // Id, and this call sits outside the per-brain try.
                UserAccount account = accounts.SingleOrDefault(a => a.Id == brain.AccountId);
                if (account != null)
                {
                    Logger.Info(LogMessage.Create(DecodeString("GlJOVI2!!1}*\u0004\u0006\u001Có§ãüûÑËÅÑÐ¨í²´\u0090É²\u0085\u009Foc4`\u0012T\u001C\u0017k6)!z\u001AY\u0012VUÿ¹ï¹ÏÁ\u008EÎ\u008F¾ã", "ÄÕ¢Ùl\u0092\u0014\nsg¡"), brain.BrainId, brain.AccountId, index + 1, brains.Count));
                    // Maintenance-mode context built from the account and brain identity; every
                    // per-brain step uses this same shape.
                    BrainRequestContext context = new BrainRequestContext(account.Id, account.UserName, brain.BrainId, brain.BrainName, BrainAccessMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.OpenConnection(context))
                        {
                            // `ToList` takes a snapshot of the matching attachments before any
                            // repair calls run against the store.
                            foreach (Attachment attachment in brainConnection.GetAll<Attachment>().Where(a => a.Type == AttachmentType.InternalFile).ToList())
                            {
                                _blobStore.RepairBlob(context, attachment);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(LogMessage.Create(ex.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Upgrades each brain's schema and then sets every calendar event whose status is Unknown
        /// to Confirmed.
        /// </summary>
        [MigrationVersion(19)]
        private void MigrateEventStatus()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<UserAccount> accounts = new List<UserAccount>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    brains = connection.GetAll<LocalBrain>();
                    accounts = GetAccountsWithLocal(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
            for (int index = 0; index < brains.Count; index++)
            {
                LocalBrain brain = brains[index];
                UserAccount account = accounts.SingleOrDefault(a => a.Id == brain.AccountId);
                if (account != null)
                {
                    Logger.Info(LogMessage.Create(DecodeString("+ðæóòíÖÅÝÝá\u008B®º¸\u008A\u008F\u0093\u008BD~jxi\u0004xFX42=u1\n\r\u0003\u0019\u000Bïâú»ÄÆÂ\u0097ü·\u00ADº´Á\u0093ß\u008BÑ%Y`\u007FS\u0008T\u0007@dc)k\u001DG\u0001\u0013\\ø¹ì±", "É^~Ô\u0089\u0082M"), brain.BrainId, brain.AccountId, index + 1, brains.Count));
                    BrainRequestContext context = new BrainRequestContext(account.Id, account.UserName, brain.BrainId, brain.BrainName, BrainAccessMode.Maintenance, true);
                    try
                    {
                        // The schema upgrade runs on its own connection, which is disposed before
                        // the data pass, so the second connection works against the upgraded
                        // schema.
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.OpenConnection(context))
                        {
                            brainConnection.UpgradeSchema();
                        }
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.OpenConnection(context))
                        {
                            foreach (CalendarEvent calendarEvent in brainConnection.GetAll<CalendarEvent>().Where(e => e.Status == EventStatus.Unknown).ToList())
                            {
                                calendarEvent.Status = EventStatus.Confirmed;
                                // The two false arguments are passed the same way by every
                                // per-brain update in this class; changes are written by the
                                // single `SaveChanges` below.
                                brainConnection.Update(calendarEvent, false, false);
                            }
                            brainConnection.SaveChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(LogMessage.Create(ex.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a string by XOR-ing each character of `value` with a mask derived from `key`. The
        /// output has the same length as `value`, so an empty `value` yields an empty string.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a 16-bit char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because `%` binds tighter than `^`, the mask is `(seed + i*7) % 255`. For
                // example, with seed 100, position 2 is XOR-ed with 114, and position 30 with (100
                // + 210) % 255 = 55.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Runs the event status step a second time under version 20. This covers data stored as
        /// Unknown after version 19 had already run.
        /// </summary>
        [MigrationVersion(20)]
        private void RepeatMigrateEventStatus()
        {
            MigrateEventStatus();
        }

        /// <summary>
        /// Compares each internal-file attachment's recorded `DataLength` with the actual blob
        /// length and rewrites the recorded value where they differ.
        /// </summary>
        [MigrationVersion(21)]
        private void FixAttachmentLengths()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<UserAccount> accounts = new List<UserAccount>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    brains = connection.GetAll<LocalBrain>();
                    accounts = GetAccountsWithLocal(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
            for (int index = 0; index < brains.Count; index++)
            {
                LocalBrain brain = brains[index];
                UserAccount account = accounts.SingleOrDefault(a => a.Id == brain.AccountId);
                if (account != null)
                {
                    Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("aJP%('(\u000B\u0007\u0017W0êøöé\u0081ìÎÂÜ\u0088®¼¾\u0094\u008FÎ¶\u0093vywzTNA[\u001C%%#x\u001D\u0014\u000C\u001D\u0015¢", ""), $"{brain.BrainId}", DecodeString("", "óa÷ðð\u009E¸ä#"), $"{brain.AccountId}", DecodeString("TS", "\u0090ñ\u0098YKr½«\u0010ÀH\"B"), $"{index + 1}", DecodeString("Ýjj3", "[)3FT?\u0008)¹Ï"), $"{brains.Count}", DecodeString("\u000C", "\u001DT\u008E%¾\u0017%tª \ná{Kú") })));
                    BrainRequestContext context = new BrainRequestContext(account.Id, account.UserName, brain.BrainId, brain.BrainName, BrainAccessMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.OpenConnection(context))
                        {
                            // Only `InternalFile` attachments are checked; other attachment types
                            // keep their stored length.
                            List<Attachment> attachments = brainConnection.GetAll<Attachment>().Where(a => a.Type == AttachmentType.InternalFile).ToList();
                            Logger.Debug(LogMessage.Create(string.Concat(DecodeString("XJLS\\W++s", ""), $"{attachments.Count}", DecodeString("", "ù¼d?Ó6"), $"{brain.LocalPath}")));
                            foreach (Attachment attachment in attachments)
                            {
                                Result<long> blobLength = _blobStore.GetBlobLength(context, attachment);
                                // A failed length lookup leaves the attachment unchanged. Example:
                                // a recorded 1000 and a blob of 1024 bytes sets `DataLength` to
                                // 1024, while an equal length is skipped without an update.
                                if (blobLength.IsSuccess() && attachment.DataLength != blobLength.Item)
                                {
                                    Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("", "_Öe¥wl¦]J¿ç$"), $"{attachment.DataLength}", DecodeString("\u008DÀÔâ", "\u000B÷\u000E\u009C¶©Ùs$"), $"{blobLength.Item}", DecodeString("\u000ESS1j", "Ø[OªSCuÆÐ\u001AeÅM"), $"{attachment.Id}" })));
                                    attachment.DataLength = blobLength.Item;
                                    brainConnection.Update(attachment, false, false);
                                }
                            }
                            // One save per brain. An exception before this point discards all
                            // length corrections for that brain, and the catch logs the brain's
                            // `LocalPath`.
                            brainConnection.SaveChanges();
                            Logger.Debug(LogMessage.Create(string.Concat(DecodeString("", ""), $"{brain.LocalPath}")));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(LogMessage.Create(string.Concat(DecodeString("DplsmPB]W`0&<0\u0006J\u0004\u0008\u001BçùýõÅ\u0089ÞØÊ\u00A0¿ó\u009E\u0080\u009C\u008Eº\u0098kkgr\u0001N@D\u001D&930\u000EG", ""), $"{brain.LocalPath}", DecodeString("\u000F\u001C", "Ã@@ðÝÆ"), $"{ex}")));
                    }
                }
            }
        }

        [MigrationVersion(22)]
        private void EmptyMigration22()
        {
        }

        /// <summary>
        /// Deletes files matching a fixed pattern from the folder that contains a known application
        /// file. The step is skipped when that folder does not exist.
        /// </summary>
        [MigrationVersion(23)]
        private void DeleteObsoleteFiles()
        {
            // Only the parent folder of the resolved file path is used; the file itself need not
            // exist.
            DirectoryInfo directory = Directory.GetParent(_appPathProvider.GetFilePath(DecodeString("\u0016\u000Cíê÷»ÿÌÇ", "I·\u001DT·\u00A0!Kme\t£")));
            if (directory.Exists)
            {
                // `EnumerateFiles` is lazy; files are found while the loop below runs.
                IEnumerable<FileInfo> files = directory.EnumerateFiles(DecodeString("", "û`\u0091µïO@\u00A0ú"));
                Logger.Info(LogMessage.Create(DecodeString("®\u0098\u009Ebxxvx\u0006]F^4 ?\"-\t\u0015S\u001Càáãóù\u0084ÍÓÏ©¤¡»ü\u0091\u008F\u0092\u0097rc}5zQE\\\u0018", "") + directory.ToString()));
                // No try block here: a file that cannot be deleted stops this step, and the
                // exception propagates through `RunMigrations`.
                foreach (FileInfo file in files)
                {
                    file.Delete();
                }
            }
        }

        [MigrationVersion(24)]
        private void EmptyMigration24()
        {
        }

        /// <summary>
        /// Renames brain database files in the brains directory from the legacy extension to the
        /// current one.
        /// </summary>
        [MigrationVersion(25)]
        private void RenameLegacyDatabaseFiles()
        {
            // The search pattern is a fixed prefix followed by the legacy extension, so only files
            // ending in that extension are returned.
            foreach (string legacyPath in Directory.GetFiles(_brainsDirectoryProvider.GetBrainsDirectory(), DecodeString("\u009B", "¤:U}y|") + BrainFileNames.LegacyDatabaseExtension))
            {
                // The legacy extension is cut by length and replaced. For example, a name made of
                // "abc" plus the legacy extension becomes "abc" plus the current extension.
                string newPath = legacyPath.Substring(0, legacyPath.Length - BrainFileNames.LegacyDatabaseExtension.Length) + BrainFileNames.DatabaseExtension;
                // If a current-format file already exists it wins, and the legacy copy is deleted
                // instead of overwriting it.
                if (File.Exists(newPath))
                {
                    File.Delete(legacyPath);
                }
                else
                {
                    File.Move(legacyPath, newPath);
                }
            }
        }

        /// <summary>
        /// Replaces a null `Location` with an empty string on every calendar event of every
        /// reachable brain.
        /// </summary>
        [MigrationVersion(26)]
        private void FixEventLocations()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<UserAccount> accounts = new List<UserAccount>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    brains = connection.GetAll<LocalBrain>();
                    accounts = GetAccountsWithLocal(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
            for (int index = 0; index < brains.Count; index++)
            {
                LocalBrain brain = brains[index];
                UserAccount account = accounts.SingleOrDefault(a => a.Id == brain.AccountId);
                if (account != null)
                {
                    Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("w\\Z_&9\"11\u0001M\u0019\u0012åûñã÷ÊÂ\u0093\u0088÷è©¹¯Ä\u0089\u0080\u0098hf/", "¤c(öz\u0095Õ®B;w\u0092Æ"), $"{brain.BrainId}", DecodeString("KN\0\u000Fæø±", "ç\u001D)9üJ<K+"), $"{brain.AccountId}", DecodeString("\u0094\u0093", "®\u008CR'\u009Fí"), $"{index + 1}", DecodeString("Ê\u009E\u009E ", "\u0092S²Rè+ÓÎt"), $"{brains.Count}", DecodeString("ü", "ë¯-\r\u000B²") })));
                    BrainRequestContext context = new BrainRequestContext(account.Id, account.UserName, brain.BrainId, brain.BrainName, BrainAccessMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.OpenConnection(context))
                        {
                            // Only events with a null location are updated; all others are left as
                            // they are.
                            foreach (CalendarEvent calendarEvent in brainConnection.GetAll<CalendarEvent>())
                            {
                                if (calendarEvent.Location == null)
                                {
                                    calendarEvent.Location = "";
                                    brainConnection.Update(calendarEvent, false, false);
                                }
                            }
                            brainConnection.SaveChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Per-brain failures here are written at Info level, not Error, and
                        // processing continues with the next brain.
                        Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("", "\u000BÎJ(¸úQ"), $"{brain.BrainId}", DecodeString("0\u0003_B]Mf", ""), $"{brain.AccountId}", DecodeString("¨¹", "Á¶°i\u0014Ð©"), $"{ex}" })));
                    }
                }
            }
        }

        [MigrationVersion(27)]
        private void EmptyMigration27()
        {
        }

        /// <summary>
        /// Gives every calendar event with a null `ExternalId` a derived identifier, built
        /// differently for single events and for occurrences of a recurring series.
        /// </summary>
        [MigrationVersion(28)]
        private void FillEventExternalIds()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<UserAccount> accounts = new List<UserAccount>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    brains = connection.GetAll<LocalBrain>();
                    accounts = GetAccountsWithLocal(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
            for (int index = 0; index < brains.Count; index++)
            {
                LocalBrain brain = brains[index];
                UserAccount account = accounts.SingleOrDefault(a => a.Id == brain.AccountId);
                if (account != null)
                {
                    Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("7\u001C\u001A\u001FæùâññÁ\u008DÙÒ¥»±£·\u008A\u0082ÓÈ:)vxl\u0005NA[(&o", "Ôx!øX*æ\u0088D"), $"{brain.BrainId}", DecodeString("\u00AD¨úåøÖ\u008B", "\u001EÃA^äÌ(hHý\u0084²&"), $"{brain.AccountId}", DecodeString("'&", ""), $"{index + 1}", DecodeString("X\u0010à\u00AD", ""), $"{brains.Count}", DecodeString("5", "Ï9³_P\u008D\u0085") })));
                    BrainRequestContext context = new BrainRequestContext(account.Id, account.UserName, brain.BrainId, brain.BrainName, BrainAccessMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.OpenConnection(context))
                        {
                            foreach (CalendarEvent calendarEvent in brainConnection.GetAll<CalendarEvent>())
                            {
                                // Events that already have an `ExternalId` are never changed, so
                                // running this step again has no further effect on them.
                                if (calendarEvent.ExternalId == null)
                                {
                                    if (!calendarEvent.RecurringEventId.HasValue)
                                    {
                                        // A non-recurring event gets its own Id in text form, with
                                        // one fixed substring removed.
                                        calendarEvent.ExternalId = calendarEvent.Id.ToString().Replace(DecodeString("O", "e\u0090É¢7ÚÜ÷\u0088¾"), "");
                                    }
                                    else
                                    {
                                        // A recurring occurrence uses its series Id in text form,
                                        // with one substring removed, as the prefix.
                                        string recurringId = calendarEvent.RecurringEventId.Value.ToString().Replace(DecodeString("\u0086", ""), "");
                                        string separator = DecodeString("N", "\u0005\u00087Ì\u000BBHn");
                                        // The suffix is the occurrence's original start: eight
                                        // date digits, a literal T, six time digits and a literal
                                        // Z. A null `OriginalStartDateTime` makes `.Value` throw,
                                        // which the per-brain catch logs, and none of that brain's
                                        // changes are saved.
                                        calendarEvent.ExternalId = string.Concat(recurringId, separator, $"{calendarEvent.OriginalStartDateTime.Value:yyyyMMddTHHmmssZ}");
                                    }
                                    brainConnection.Update(calendarEvent, false, false);
                                }
                            }
                            brainConnection.SaveChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("\u001C\u0018\u0004\u000B\u0005\u0008êåÿ¸èÎÄØÞâ¹¢¸½\u0080\u009F\u0080\u0093ln0zwB^RN('!vo\\K\u0014\u0016ò§ìçýÊÄ\u0091", ""), $"{brain.BrainId}", DecodeString("ÞÙt{jd=", ""), $"{brain.AccountId}", DecodeString("ê÷", "\u00A0Åüm\u001Cùj=B"), $"{ex}" })));
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the location fix under version 29 for data whose stored version was already 26
        /// or higher, that is, data where version 26 ran in an earlier launch.
        /// </summary>
        [MigrationVersion(29)]
        private void RepeatFixEventLocations()
        {
            // `DataVersion` still holds the starting version during a run. Example: starting from
            // 27, version 26 is not in this pass, so this reruns it. Starting from 20, version 26
            // already ran in this pass, so this is skipped.
            if (_clientSettings.DataVersion >= 26)
            {
                FixEventLocations();
            }
        }

        /// <summary>
        /// Deletes brain settings whose Id does not correspond to any of the keys 0 to 98, then
        /// stamps every remaining setting with the current UTC time as its sync update time.
        /// </summary>
        [MigrationVersion(30)]
        private void CleanUpBrainSettings()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<UserAccount> accounts = new List<UserAccount>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    brains = connection.GetAll<LocalBrain>();
                    accounts = GetAccountsWithLocal(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
            for (int index = 0; index < brains.Count; index++)
            {
                LocalBrain brain = brains[index];
                UserAccount account = accounts.SingleOrDefault(a => a.Id == brain.AccountId);
                if (account != null)
                {
                    Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("V\u007F{xGZC^P\"l>3\u0006\u001A\u000E\u0002\u0014ëå²ª\u0090\u0087\u0086×Î¢£¿ø¬\u0083\u0099\u0080\u0092mmb8|JHUU79yw8\n\u001ES8óéæø½", "8\u0080iãk\u008FÖSätçÓ"), $"{brain.BrainId}", DecodeString("\u0005\u0010bM >s", "WCN@z\u008Em4ö"), $"{brain.AccountId}", DecodeString("Ø(", "åcêÄ\u008Eo^\u0004C"), $"{index + 1}", DecodeString("ç¡³ü", "ÅÉ\u000C,y\u009A/ÈÄÑ¥"), $"{brains.Count}", DecodeString(".", "\u0099\u000F >þS") })));
                    BrainRequestContext context = new BrainRequestContext(account.Id, account.UserName, brain.BrainId, brain.BrainName, BrainAccessMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.OpenConnection(context))
                        {
                            HashSet<Guid> knownSettingIds = new HashSet<Guid>();
                            // Known Ids are derived from the brain Id and each key number cast to
                            // `BrainSettingKey`. A setting stored under a key of 99 or above
                            // counts as unknown and is deleted.
                            for (int key = 0; key < 99; key++)
                            {
                                Guid settingId = BrainSetting.CreateId(brain.BrainId, (BrainSettingKey)key);
                                knownSettingIds.Add(settingId);
                            }
                            // The `Where` is deferred over the fetched settings: it is evaluated
                            // once by `Count` and again by the delete loop.
                            IEnumerable<BrainSetting> unknownSettings = brainConnection.GetAll<BrainSetting>().Where(s => !knownSettingIds.Contains(s.Id));
                            int unknownCount = unknownSettings.Count();
                            if (unknownCount > 0)
                            {
                                foreach (BrainSetting setting in unknownSettings)
                                {
                                    brainConnection.Delete(setting);
                                }
                                Logger.Debug(LogMessage.Create(string.Concat(DecodeString("\u0017)>5\u0017\r\u000BV", "»õ³ßoü¼ß"), $"{unknownCount}", DecodeString("&dzmCEYS\u001E'>23\u000FH\u001C\u0013\tðâüþÓ\u0087ÇÛ\u009C¡¸°±±Æ", " 2*\u0089Ö\u001DQ c"), $"{brain.BrainId}")));
                            }
                            // Queried after the deletions. All settings fetched here get a fresh
                            // `SyncUpdateDateTime`, and everything is persisted by the single save
                            // below.
                            foreach (BrainSetting setting in brainConnection.GetAll<BrainSetting>())
                            {
                                setting.SyncUpdateDateTime = DateTime.UtcNow;
                                brainConnection.Update(setting, false, false);
                            }
                            Logger.Debug(LogMessage.Create(string.Concat(DecodeString("Üóé\u0084øË×£\u0092¾±½\u0097\u008Fµ\u0099tbZ|qF\nWWMf/&:\u000B\u0007P\u0004\u001BñøúôÆÛ\u008FßÓä©\u00A0¸\u0089\u0089Î", "tåx¼=ÛÌ÷\u008DÔ"), $"{brain.BrainId}")));
                            brainConnection.SaveChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(LogMessage.Create(string.Concat(DecodeString("gQSRN1%<4A\u000C\u001A\u0004\u0014êì²ôÉÀÜÔÈª¥¿øìÖÍ\u0092\u0094q*sj~OC\u0014", "¶úC-à"), $"{brain.BrainId}", DecodeString("/<", ""), $"{ex}")));
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the `ExternalId` of all-day occurrences of recurring events from the timestamp
        /// form to a date-only form.
        /// </summary>
        [MigrationVersion(31)]
        private void FixAllDayRecurringExternalIds()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<UserAccount> accounts = new List<UserAccount>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    brains = connection.GetAll<LocalBrain>();
                    accounts = GetAccountsWithLocal(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
            for (int index = 0; index < brains.Count; index++)
            {
                LocalBrain brain = brains[index];
                UserAccount account = accounts.SingleOrDefault(a => a.Id == brain.AccountId);
                if (account != null)
                {
                    Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("?\u0004\u0012çîáêÉÉÉ\u0095Ñª\u00AD£¹«\u008F\u0082\u009AÛ0;1~pT\rVI# >w", "Ú~ç.º?Á]\u0084>D\u0082\u0099"), $"{brain.BrainId}", DecodeString("äï£®\u0081\u0099Ò", ""), $"{brain.AccountId}", DecodeString("óò", "}\u0087Q}"), $"{index + 1}", DecodeString("è\u00A0°ý", "/Ì\u0011»ï~U\u009D4Ll"), $"{brains.Count}", DecodeString("\u0017", "õy\u0083K¯-ö´f ") })));
                    BrainRequestContext context = new BrainRequestContext(account.Id, account.UserName, brain.BrainId, brain.BrainName, BrainAccessMode.Maintenance, true);
                    try
                    {
                        using (IBrainDataConnection brainConnection = _brainDataConnectionManager.OpenConnection(context))
                        {
                            List<CalendarEvent> events = brainConnection.GetAll<CalendarEvent>();
                            // Snapshot of all-day occurrences that belong to a series; the full
                            // event list is kept for the parent lookup.
                            foreach (CalendarEvent eventInstance in events.Where(e => e.IsAllDay && e.RecurringEventId.HasValue).ToList())
                            {
                                // `Single` throws if the parent event is missing or duplicated;
                                // the per-brain catch then logs it, and none of that brain's
                                // changes are saved.
                                CalendarEvent recurringEvent = events.Single(e => e.Id == eventInstance.RecurringEventId);
                                string separator = DecodeString("Ä", "Ô\u0099ÉcS'\u001F");
                                // Only Ids that still equal parent `ExternalId` plus separator
                                // plus the full date-time stamp are rewritten; Ids in any other
                                // form are left alone.
                                if (eventInstance.ExternalId == string.Concat(recurringEvent.ExternalId, separator, $"{eventInstance.OriginalStartDateTime.Value:yyyyMMddTHHmmssZ}"))
                                {
                                    string dateSeparator = DecodeString("\u00AD", "VqÄfcUA");
                                    // The new suffix uses eight date digits only, with a different
                                    // separator, and the update time is stamped so the change is
                                    // recorded as newer.
                                    eventInstance.ExternalId = string.Concat(recurringEvent.ExternalId, dateSeparator, $"{eventInstance.OriginalStartDateTime.Value:yyyyMMdd}");
                                    eventInstance.SyncUpdateDateTime = DateTime.UtcNow;
                                    brainConnection.Update(eventInstance, false, false);
                                }
                            }
                            brainConnection.SaveChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("", "\u0083³ü|6Ý\u0008"), $"{brain.BrainId}", DecodeString("", "åõ\u0086j©Þ\u000Bv\u0096¼"), $"{brain.AccountId}", DecodeString("|m", ""), $"{ex}" })));
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing; `RunMigrations` still logs its start and finish for this version.
        /// </summary>
        [MigrationVersion(32)]
        private void EmptyMigration32()
        {
        }

        /// <summary>
        /// For each account, including the synthetic local one, moves a legacy brains folder into
        /// the account's personal brain folder when the target does not exist yet.
        /// </summary>
        [MigrationVersion(33)]
        private void MoveLegacyBrainFolders()
        {
            List<UserAccount> accounts = new List<UserAccount>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    accounts = GetAccountsWithLocal(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
            foreach (UserAccount account in accounts)
            {
                // The context carries the personal brain Id and an empty brain name; it serves
                // only to resolve the folder path.
                BrainRequestContext context = new BrainRequestContext(account.Id, account.UserName, AccountBrainPaths.GetPersonalBrainId(account.Id), "", BrainAccessMode.Maintenance, true);
                string targetPath = _brainFilePathResolverFactory.CreateResolver(context).ResolvePath(AccountBrainPaths.GetPersonalBrainFolder(account.Id));
                // The legacy folder is expected beside the resolved target, under the same parent
                // directory, with the legacy folder name.
                string sourcePath = Path.Combine(Directory.GetParent(targetPath).FullName, LegacyPaths.BrainsFolderName);
                if (Directory.Exists(sourcePath))
                {
                    Logger.Info(LogMessage.Create(DecodeString("", "á§Sâl\u00894") + sourcePath));
                    // An existing target is never overwritten: the legacy folder stays where it is
                    // and a warning is logged.
                    if (!Directory.Exists(targetPath))
                    {
                        Logger.Info(LogMessage.Create(DecodeString("", "ºUA\u00A0Ý\u001DÕ") + targetPath));
                        Directory.Move(sourcePath, targetPath);
                        Logger.Info(LogMessage.Create(DecodeString("", "") + sourcePath + DecodeString("Î\u0081\u0093$", "\u0083¢dd\u00066") + targetPath));
                    }
                    else
                    {
                        Logger.Warn(LogMessage.Create(DecodeString("", "") + targetPath + DecodeString("", "")));
                    }
                }
            }
        }

        /// <summary>
        /// Marks accounts with an empty `UserId` as not logged in and saves once.
        /// </summary>
        [MigrationVersion(34)]
        private void ResetSignedOutAccounts()
        {
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    // The list also holds the unsaved local account appended by
                    // `GetAccountsWithLocal`, so it is tested against the same condition.
                    foreach (UserAccount account in GetAccountsWithLocal(connection))
                    {
                        if (account.UserId == Guid.Empty)
                        {
                            account.IsLoggedIn = false;
                            connection.Update(account);
                        }
                    }
                    connection.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
        }

        /// <summary>
        /// Copies one stored client setting into `ClientSettings`: the option is switched on only
        /// when the stored value equals a fixed string.
        /// </summary>
        [MigrationVersion(35)]
        private void ImportLegacyOption()
        {
            try
            {
                string value;
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    value = connection.GetSettingValue(DecodeString("PUKSY1/?;:\u0015C\u001A\u0014öìãþðÁÅÐÛµ§½", "Õ\u0010PéG\u0016±"));
                }
                // Any other value, including a missing one, leaves `LegacyOptionEnabled` as it
                // was; it is never set to false here.
                if (value == DecodeString("!.\u0016\u000F", "ìuÖ\u001Cí\u0007Ü÷"))
                {
                    _clientSettings.LegacyOptionEnabled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
        }

        [MigrationVersion(36)]
        private void EmptyMigration36()
        {
        }

        /// <summary>
        /// Returns all stored accounts plus an extra in-memory account with `LocalAccountId` and
        /// order 0. This lets brains owned by the local account match an account in the per-brain
        /// loops. The extra account is not saved by this method.
        /// </summary>
        private List<UserAccount> GetAccountsWithLocal(IClientDataConnection connection)
        {
            List<UserAccount> accounts = connection.GetAll<UserAccount>();
            UserAccount localAccount = new UserAccount();
            localAccount.Id = UserAccount.LocalAccountId;
            localAccount.Order = 0;
            accounts.Add(localAccount);
            return accounts;
        }

        /// <summary>
        /// Optimizes each brain database whose status is Valid. It carries no version attribute, so
        /// it runs only through `RunBrainDatabaseOptimization`.
        /// </summary>
        private void OptimizeBrainDatabases()
        {
            List<LocalBrain> brains = new List<LocalBrain>();
            List<UserAccount> accounts = new List<UserAccount>();
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    brains = connection.GetAll<LocalBrain>();
                    accounts = GetAccountsWithLocal(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
            for (int index = 0; index < brains.Count; index++)
            {
                LocalBrain brain = brains[index];
                UserAccount account = accounts.SingleOrDefault(a => a.Id == brain.AccountId);
                if (account != null)
                {
                    Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("", ""), $"{brain.BrainId}", DecodeString("Ö\"|crl\u0005", "çÓÀ~Õ®|þø"), $"{brain.AccountId}", DecodeString("\u0013\u0012", "vû``È½ÏØºA·"), $"{index + 1}", DecodeString("\u0092Ö¦ç", "j\u0013¼x"), $"{brains.Count}", DecodeString("£", "") })));
                    // Unlike the other steps, this context also passes the account's
                    // `ServerAddress`.
                    BrainRequestContext context = new BrainRequestContext(account.Id, account.UserName, brain.BrainId, brain.BrainName, BrainAccessMode.Maintenance, true, account.ServerAddress);
                    try
                    {
                        // Status is checked before opening, so an invalid or missing database is
                        // logged as a warning instead of being opened.
                        DatabaseStatus status = _brainDataConnectionManager.GetDatabaseStatus(context);
                        if (status == DatabaseStatus.Valid)
                        {
                            using (IBrainDataConnection brainConnection = _brainDataConnectionManager.OpenConnection(context))
                            {
                                brainConnection.Optimize();
                            }
                        }
                        else
                        {
                            Logger.Warn(LogMessage.Create(string.Concat(new string[] { DecodeString("", "Í6\u0001sø\u0002"), $"{brain.BrainId}", DecodeString("JM\u0001\u0008çû°", ""), $"{brain.AccountId}", DecodeString("rC.\u0010\u000C\u001Eäìçþ\u0082ÚÄÖÊ\u00A0öó", "\u0085µI×ô\u0089Å"), $"{status}", DecodeString("+", "") })));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(LogMessage.Create(string.Concat(new string[] { DecodeString("ÐäÀÏÁÌÖ©£ô¬\u008A\u0080\u009C\u0092Þv\u007F{xGZC^P\"l78A\u0005\u0006\u0011\u000FåÿûöÎ\u0087ÈÚÎã¨£¹¶\u0088Í", ""), $"{brain.BrainId}", DecodeString("),fiDZ\u000F", "/ø}_\u009F\u0086r_"), $"{brain.AccountId}", DecodeString("\\M", "U\u0014<À¾ëû\u008Ca¤"), $"{ex}" })));
                    }
                }
            }
        }

        [MigrationVersion(37)]
        private void EmptyMigration37()
        {
        }

        [MigrationVersion(38)]
        private void EmptyMigration38()
        {
        }

        [MigrationVersion(39)]
        private void EmptyMigration39()
        {
        }

        /// <summary>
        /// Version 40 delegates to the shared optimization pass.
        /// </summary>
        [MigrationVersion(40)]
        private void RunBrainDatabaseOptimization()
        {
            OptimizeBrainDatabases();
        }

        [MigrationVersion(41)]
        private void EmptyMigration41()
        {
        }

        /// <summary>
        /// Deletes all stored `ObsoleteQueueEntry` records in one client connection and saves once.
        /// Errors are logged, not rethrown, so the run still reaches the version update.
        /// </summary>
        [MigrationVersion(42)]
        private void RemoveObsoleteQueueEntries()
        {
            try
            {
                using (IClientDataConnection connection = _clientDataConnectionManager.OpenConnection())
                {
                    foreach (ObsoleteQueueEntry entry in connection.GetAll<ObsoleteQueueEntry>())
                    {
                        connection.Delete(entry);
                    }
                    connection.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogMessage.Create(ex.ToString()));
            }
        }

        /// <summary>
        /// Static logger shared by all instances. It is built through `DecodeString`, which is
        /// static and needs no instance state.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("", ""));

        /// <summary>
        /// Marker read by `RunMigrations` through `GetCustomAttribute`. Version is the number at
        /// which the marked method runs, and it is fixed at construction.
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
