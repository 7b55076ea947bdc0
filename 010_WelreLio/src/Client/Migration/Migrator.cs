/*
 * Brings a desktop client's stored data up to the schema version in CURRENT_VERSION by running
 * numbered upgrade steps in ascending order. Migrate first runs the pre-v12 client-data
 * conversion. It then uses reflection to find the private instance methods tagged with
 * MigrationVersionAttribute, invokes those numbered above the stored SchemaVersion, and finally
 * records CURRENT_VERSION in CoreSettings. Most steps share one pattern: read brains and accounts
 * from the client database, pair each brain with its owner's account (GetAccounts adds a local
 * pseudo-account), open the brain's own database through an AccessContext, and log and skip any
 * brain that fails. Other steps rename files or folders on disk, or edit account rows and settings
 * directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio.Client.DataIntegrity;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys.Logging;
using WelreLio.Core.Response;

namespace WelreLio.Client.Migration
{
    /// <summary>
    /// Keeps no mutable state of its own. The schema version lives in CoreSettings, so every step
    /// sees the starting version there until Migrate writes the new one at the end.
    /// </summary>
    public sealed class Migrator
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.Migration.Migrator");
        /// <summary>
        /// Highest step number that Migrate runs. Raising it alone only changes the stored number,
        /// because versions with no tagged method are skipped; a method tagged with the new number
        /// is what does the work.
        /// </summary>
        private const int CURRENT_VERSION = 41;

        private readonly PlatformInfo platformInfo;
        private readonly CoreFilePathResolver coreFilePathResolver;
        private readonly ApplicationFilePathResolver applicationFilePathResolver;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly CoreSettings coreSettings;
        /// <summary>
        /// Opens one brain's own database for a given AccessContext, so each per-brain step needs
        /// the owner's account and the brain key before it can read anything.
        /// </summary>
        private readonly IBrainDataConnectionManager brainDataConnectionManager;
        private readonly ICoreBlobStore blobStore;
        private readonly DataIntegrityTaskRunner dataIntegrityTaskRunner;

        private readonly ClientLogic clientLogic;
        /// <summary>
        /// Reaches the shared client tables (ClientBrain, Account, meta settings) that the
        /// per-brain steps read first to learn which brains exist and who owns them.
        /// </summary>
        private readonly IClientDataConnectionManager clientDataConnectionManager;

        /// <summary>
        /// Only stores the services; nothing is read until NeedsMigration or Migrate is called.
        /// </summary>
        public Migrator(
            PlatformInfo platformInfo,
            CoreFilePathResolver coreFilePathResolver,
            ApplicationFilePathResolver applicationFilePathResolver,
            IBrainFilePathResolverFactory brainFilePathResolverFactory,
            CoreSettings coreSettings,
            IBrainDataConnectionManager brainDataConnectionManager,
            ICoreBlobStore blobStore,
            DataIntegrityTaskRunner dataIntegrityTaskRunner,
            ClientLogic clientLogic,
            IClientDataConnectionManager clientDataConnectionManager)
        {
            this.platformInfo = platformInfo;
            this.coreFilePathResolver = coreFilePathResolver;
            this.applicationFilePathResolver = applicationFilePathResolver;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.coreSettings = coreSettings;
            this.blobStore = blobStore;
            this.brainDataConnectionManager = brainDataConnectionManager;
            this.dataIntegrityTaskRunner = dataIntegrityTaskRunner;
            this.clientLogic = clientLogic;
            this.clientDataConnectionManager = clientDataConnectionManager;
        }

        /// <summary>
        /// Compares only the stored version with CURRENT_VERSION. Unlike Migrate, it ignores the
        /// environment type, so it can return true on a platform where Migrate returns without
        /// changing anything.
        /// </summary>
        public bool NeedsMigration()
        {
            return coreSettings.SchemaVersion < CURRENT_VERSION;
        }

        public void Migrate()
        {
            // Non-desktop environments leave before any step and before SchemaVersion is written,
            // so the stored version stays as it was.
            if (platformInfo.EnvironmentType != EnvironmentType.Desktop)
            {
                return;
            }

            // Run pre-v12 migration
            try
            {
                // Runs on every desktop call, even when SchemaVersion is already current. A
                // failure is logged and the numbered steps still run.
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    conn.MigrateFromPre12();
                }
            }
            catch (Exception ex)
            {
                logger.Error(LogMessage.Create(String.Format("Exception caught while attempting to migrate client data from pre-v12: {0}", ex)));
            }

            logger.Info(LogMessage.Create(String.Format("Setting SchemaVersion: {0}. Current SchemaVersion: {1}", coreSettings.SchemaVersion, CURRENT_VERSION)));

            // Example: a stored version of 41 or higher ends here, after only the pre-v12
            // conversion.
            if (coreSettings.SchemaVersion >= CURRENT_VERSION)
            {
                return;
            }

            var currentVersion = coreSettings.SchemaVersion;
            // Only non-public instance methods are scanned, so a tagged public or static method
            // would never run. Each tagged method must take no parameters, because Invoke below
            // passes an empty argument array.
            var methods = typeof(Migrator).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance);
            var methodsByVersion = new Dictionary<int, MethodInfo>();
            foreach (var method in methods)
            {
                var attr = method.GetCustomAttribute<MigrationVersionAttribute>();
                if (attr != null)
                {
                    // Indexer assignment means two methods tagged with the same number leave just
                    // one of them in the map, with no error.
                    methodsByVersion[attr.Version] = method;
                }
            }

            // Starts one above the stored version and ends at CURRENT_VERSION inclusive. Numbers
            // with no tagged method, such as 7, 8 or 10 to 18, are skipped. Example: a stored
            // version of 30 runs steps 31 through 41 in that order.
            for (var version = currentVersion + 1; version <= CURRENT_VERSION; version++)
            {
                if (methodsByVersion.ContainsKey(version))
                {
                    var method = methodsByVersion[version];
                    logger.Info(LogMessage.Create(String.Format("Running migration for version {0}", version)));
                    // An exception thrown inside a step arrives here wrapped in
                    // TargetInvocationException and leaves Migrate before SchemaVersion is
                    // updated. The next call then restarts from the old stored version and repeats
                    // steps that already ran. Per-brain steps catch their own brain failures, so
                    // this mostly concerns steps without a try, such as 23, 25 and 33.
                    method.Invoke(this, new object[] { });
                    logger.Info(LogMessage.Create(String.Format("Finished migration for version {0}", version)));
                }
            }

            // Written once after the loop, not after each step, so every step reads the starting
            // version from CoreSettings throughout the pass. Version29 depends on this.
            coreSettings.SchemaVersion = CURRENT_VERSION;
        }

        //
        // Migration methods
        //

        class MigrationVersionAttribute : Attribute
        {
            /// <summary>
            /// Step number that Migrate matches against the range above the stored SchemaVersion.
            /// Because the attribute is nested inside Migrator, only this class can use it.
            /// </summary>
            public int Version { get; private set; }

            public MigrationVersionAttribute(int version)
            {
                this.Version = version;
            }
        }

        #region Version();

        [MigrationVersion(6)]
        private void Version6()
        {
            // Purge BrainAutoSync table
            // since old, unsuccessful sync tasks can't really be excecuted further
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                // Every BrainAutoSync row is deleted regardless of its state, and the deletes are
                // committed together by the SaveChanges after the loop.
                var autosyncs = conn.GetAll<BrainAutoSync>();
                foreach (var autosync in autosyncs)
                {
                    conn.Delete(autosync);
                }
                conn.SaveChanges();
            }
        }

        [MigrationVersion(9)]
        private void Version9()
        {
            // Run "attachments migration" on each brain that has a matching account
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            // If reading brains or accounts fails, the error is logged and both lists stay empty.
            // The step then processes no brain, yet still counts as done when Migrate records the
            // new version. The same pattern repeats in the later per-brain steps.
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                // SingleOrDefault yields null for a brain whose owner has no account, and that
                // brain is skipped. Two accounts with the same UserId make it throw instead, and
                // that throw happens outside the per-brain try below.
                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                // Progress counts include brains skipped for lacking an account. For example, the
                // second of five brains logs 2 of 5 even if the first was skipped.
                logger.Info(LogMessage.Create("Processing Notes migration for Brain {0}, User {1} ({2} of {3})", brain.BrainId, brain.UserId, i + 1, brains.Count));
                // Combines the owner's user id and account key with the brain's id and key,
                // requesting Edit access for the brain connection opened below.
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true);
                try
                {
                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        // ToList materializes the note attachments before the blob-store calls,
                        // which run while this brain connection is still open.
                        var notes = conn.GetAllInBrain<Attachment>().Where(a => a.Type == AttachmentType.Note).ToList();
                        foreach (var note in notes)
                        {
                            blobStore.MigrateNotesContainer(context, note);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failing brain is logged and the loop goes on to the next brain, so one bad
                    // brain does not stop the step.
                    logger.Error(LogMessage.Create(e.ToString()));
                }
            }
        }

        [MigrationVersion(19)]
        private void Version19()
        {
            // Re-set CalendarEvent.Status from Tentative to Confirmed
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                logger.Info(LogMessage.Create("Processing CalendarEvent Status migration for Brain {0}, User {1} ({2} of {3})", brain.BrainId, brain.UserId, i + 1, brains.Count));
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true);
                try
                {
                    //check if there is a Status Column in the DB, if not create it
                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        // Welrelio connection is initialized and disposed first so that the
                        // CalendarEvent Status column exists before events are queried on a new
                        // connection.
                        conn.Initialize();
                    }

                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        // Only Tentative events are changed. Example: a brain with two Tentative
                        // events and one Confirmed event updates the two and leaves the third
                        // untouched.
                        var events = conn.GetAllInBrain<CalendarEvent>().Where(e => e.Status == CalendarEventStatus.Tentative).ToList();
                        foreach (var @event in events)
                        {
                            @event.Status = CalendarEventStatus.Confirmed;
                            conn.UpdateSyncable(@event, false, false, false);
                        }
                        // Commits this brain's Status changes together. An exception earlier in
                        // the block skips this call for the brain and is logged below.
                        conn.SaveChanges();
                    }
                }
                catch (Exception e)
                {
                    logger.Error(LogMessage.Create(e.ToString()));
                }
            }
        }

        [MigrationVersion(20)]
        private void Version20()
        {
            // When the stored version is below 19, the Status conversion runs twice in one pass;
            // the second run finds only events the first left Tentative. When the stored version
            // is 19, it runs only here.
            Version19();
        }

        [MigrationVersion(21)]
        private void Version21()
        {
            // Correct discrepancy between stored Notes DataLength and actual Notes data length
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                logger.Info(LogMessage.Create("Processing Notes DataLength Correction for Brain {0}, User {1} ({2} of {3})", brain.BrainId, brain.UserId, i + 1, brains.Count));
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true);
                try
                {
                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        var notes = conn.GetAllInBrain<Attachment>().Where(a => a.Type == AttachmentType.Note).ToList();
                        logger.Debug(LogMessage.Create(string.Format("Checking {0} notes in brain {1}", notes.Count, brain.Id)));
                        foreach (var note in notes)
                        {
                            var lengthResponse = blobStore.GetAttachmentLength(context, note);
                            // A failed length lookup leaves the stored DataLength unchanged; only
                            // a successful and different length is written. Example: stored 120
                            // with a blob length of 128 becomes 128, while stored 128 with 128 is
                            // left alone.
                            if (lengthResponse.IsSuccess() && note.DataLength != lengthResponse.Item)
                            {
                                logger.Info(LogMessage.Create(string.Format("    Updating notes length from {0} to {1} for {2}", note.DataLength, lengthResponse.Item, note.Id)));
                                note.DataLength = lengthResponse.Item;
                                conn.UpdateSyncable(note, false, false, false);
                            }
                        }
                        conn.SaveChanges();

                        logger.Debug(LogMessage.Create(string.Format("Finished checking notes in brain {0}", brain.Id)));
                    }
                }
                catch (Exception e)
                {
                    logger.Error(LogMessage.Create(string.Format("Exception while updating notes DataLength for brain {0}: {1}", brain.Id, e)));
                }
            }
        }

        [MigrationVersion(22)]
        private void Version22()
        {
            // No-opped after we realized this wasn't necessary and a big performance issue at scale
        }

        /// <summary>
        /// Carries no MigrationVersion tag, so the reflection scan in Migrate ignores it; it runs
        /// only when a tagged step such as Version32 calls it. The three flags choose which record
        /// kinds have their search tokens rebuilt in each brain.
        /// </summary>
        private void RebuildSearchTokens(bool thoughts, bool links, bool calEvents)
        {
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                logger.Info(LogMessage.Create("Building SearchTokens for Brain {0}, User {1} ({2} of {3})", brain.BrainId,
                    brain.UserId, i + 1, brains.Count));
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true);
                try
                {
                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        // The progress callback is empty, so rebuild progress is not reported.
                        // Only the per-brain start line above is logged.
                        conn.RebuildSearchTokens((i1, i2, s3) => { }, thoughts, links, calEvents);
                    }
                }
                catch (Exception e)
                {
                    logger.Error(LogMessage.Create(e.ToString()));
                }
            }
        }

        [MigrationVersion(23)]
        private void Version23()
        {
            // Delete any records with "favicon.png" in the name that are zero length
            var info = Directory.GetParent(coreFilePathResolver.ResolveNoFaviconPath("dummy.com"));
            if (info.Exists)
            {
                // Every file ending in -favicon.png in that directory is deleted, whatever its
                // size. A missing directory makes the step do nothing, while a failing delete is
                // not caught and leaves Migrate through Invoke.
                var files = info.EnumerateFiles("*-favicon.png");
                logger.Info(LogMessage.Create("Clearing previously failed favicon records from " + info.ToString()));
                foreach (var file in files)
                {
                    file.Delete();
                }
            }
        }

        [MigrationVersion(24)]
        private void Version24()
        {
            // Run data integrity check (also additional checks that are flagged as new) on each brain that has a matching account
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                logger.Info(LogMessage.Create("Processing migration 24 (data integrity check) for Brain {0}, User {1} ({2} of {3})", brain.BrainId, brain.UserId, i + 1, brains.Count));
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true);
                try
                {
                    // Settings are read on a connection that is disposed before the integrity task
                    // starts, so the task does not run while this connection is open.
                    BrainSettings settings;
                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        settings = BrainSettings.Build(conn.GetAllInBrain<BrainSetting>(), context.BrainId);
                    }

                    var brainFilePathResolver = brainFilePathResolverFactory.CreateWithAccessContext(context);

                    var brainUser = this.clientLogic.GetBrainUser(brain.UserId, brain.BrainId);
                    var brainInfo = new ExtendedBrainInfo(BrainInfo.FromSettings(context.BrainId, settings), context.UserId,
                        this.clientLogic.GetLocalBrainLogicConnector(context.UserId), this.clientLogic.GetServerLogicConnector(context.UserId), context, brainFilePathResolver,
                        BrainStatus.Local, true, "", brainUser);
                    // The task receives a brain description marked Local, built from the stored
                    // settings, the owner's local and server logic connectors, and a path resolver
                    // for this context.
                    dataIntegrityTaskRunner.Go(brainInfo);
                }
                catch (Exception e)
                {
                    logger.Error(LogMessage.Create(string.Format("Exception while processing migration 24 (data integrity check) for Brain {0}, User {1}: {2}", brain.BrainId, brain.UserId, e)));
                }
            }
        }

        [MigrationVersion(25)]
        private void Version25()
        {
            // Brain 9 theme migration
            var themeDir = this.applicationFilePathResolver.ResolveThemeDir();
            var brain9Theme = ".Brain9Theme";
            var brainTheme = ".BrainTheme";
            // GetFiles throws if the theme directory is missing. This step has no try, so the
            // exception leaves Migrate through Invoke and the stored version is not advanced.
            var brain9Themes = Directory.GetFiles(themeDir, "*" + brain9Theme);
            foreach (var old in brain9Themes)
            {
                // Swaps the extension by cutting its length from the end. Example:
                // Dark.Brain9Theme loses the 12 characters of .Brain9Theme and gains .BrainTheme,
                // giving Dark.BrainTheme.
                var newPath = old.Substring(0, old.Length - brain9Theme.Length) + brainTheme;
                if (File.Exists(newPath))
                {
                    File.Delete(old); // Delete old and skip migration step
                    continue; 
                }
                File.Move(old, newPath);
            }
        }

        [MigrationVersion(26)]
        private void Version26()
        {
            // Update all null event locations to empty strings since it's supported now in parent code
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                logger.Info(LogMessage.Create("Processing migration 26 for brain {0}, user {1} ({2} of {3})", brain.BrainId, brain.UserId, i + 1, brains.Count));
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true);
                try
                {
                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        var events = conn.GetAllInBrain<CalendarEvent>();

                        foreach (var @event in events)
                        {
                            // Only null locations change. Existing strings, empty or not, are
                            // neither altered nor rewritten.
                            if (@event.Location == null)
                            {
                                @event.Location = "";
                                conn.UpdateSyncable(@event, false, false, false);
                            }
                        }

                        conn.SaveChanges();
                    }
                }
                catch (Exception e)
                {
                    // Failures here are logged at Info rather than Error. Steps 28, 31 and welrelio
                    // migrations do the same.
                    logger.Info(LogMessage.Create(string.Format("Exception while processing migration 26 for brain {0}, user {1}: {2}", brain.BrainId, brain.UserId, e)));
                }
            }
        }

        [MigrationVersion(27)]
        private void Version27()
        {
            // No-op. Was only meaningful for 9.4 clients 
        }

        [MigrationVersion(28)]
        private void Version28()
        {
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                logger.Info(LogMessage.Create("Processing migration 28 for brain {0}, user {1} ({2} of {3})", brain.BrainId, brain.UserId, i + 1, brains.Count));
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true);
                try
                {
                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        var events = conn.GetAllInBrain<CalendarEvent>();

                        foreach (var @event in events)
                        {
                            // Events that already have an ExternalId are untouched, so running the
                            // step again changes nothing for them.
                            if (@event.ExternalId == null)
                            {
                                // Event does not have an external id. Set it.
                                if (!@event.RecurringEventId.HasValue)
                                {
                                    // Non-recurring event
                                    @event.ExternalId = @event.Id.ToString().Replace("-", "");
                                }
                                else
                                {
                                    // Recurring event
                                    @event.ExternalId = string.Format("{0}_{1:yyyyMMddTHHmmssZ}", @event.RecurringEventId.Value.ToString().Replace("-", ""), @event.OriginalStartDateTime.Value);
                                }
                                // Shows the two ExternalId forms. A non-recurring event gets its
                                // Id's hyphenated text with the hyphens removed, which is 32 hex
                                // digits. A recurring instance gets its series Id in that form, an
                                // underscore, then OriginalStartDateTime as year, month, day, a
                                // literal T, hour, minute, second and a literal Z. A recurring
                                // event with no OriginalStartDateTime throws before this update,
                                // ending its brain before SaveChanges.
                                conn.UpdateSyncable(@event, false, false, false);
                            }
                        }

                        conn.SaveChanges();
                    }
                }
                catch (Exception e)
                {
                    logger.Info(LogMessage.Create(string.Format("Exception while processing migration 28 for brain {0}, user {1}: {2}", brain.BrainId, brain.UserId, e)));
                }
            }
        }

        [MigrationVersion(29)]
        private void Version29()
        {
            // No-op. Migrator does not run if client version is newer than 11.0.0.
            // This fixes an "off-by-one" issue of Migration 26.
            // So it's no-op now and migration 26 gets called again.
            // However, if user had 11.0.0, the migration 29 will call 26 if DB version is older than 26.
            if (this.coreSettings.SchemaVersion >= 26)
            {
                // Migrate writes SchemaVersion only at the end, so this reads the starting
                // version. Version26 reruns here when migration began at 26, 27 or 28. A start
                // below 26 has already run Version26 earlier in this pass and does not repeat it.
                Version26();
            }
        }

        [MigrationVersion(30)]
        private void Version30()
        {
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                logger.Info(LogMessage.Create("Processing migration 30 (brain settings cleanup) for Brain {0}, User {1} ({2} of {3})", brain.BrainId, brain.UserId, i + 1, brains.Count));
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true);
                try
                {
                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        // Get valid brain setting IDs for the BrainSettingKey enum
                        var validIds = new HashSet<Guid>();
                        // IDs derived from this brain and each key value from 0 through 98 count
                        // as valid. Any stored setting whose Id matches none of them is deleted
                        // below.
                        for (int n = 0; n < 99; n++)
                        {
                            var validId = BrainSetting.GetId(brain.BrainId, (BrainSettingKey)n);
                            validIds.Add(validId);
                        }

                        // Delete any brainsettings with invalid IDs (probably from older or newer schema)
                        var invalidSettings = conn.GetAllInBrain<BrainSetting>().Where(s => !validIds.Contains(s.Id));
                        // invalidSettings is a deferred query, so Count runs the filter once and
                        // the foreach below runs it again.
                        var invalidSettingCount = invalidSettings.Count();
                        if (invalidSettingCount > 0)
                        {
                            foreach (var setting in invalidSettings)
                            {
                                conn.Delete(setting);
                            }
                            logger.Debug(LogMessage.Create(string.Format("Removed {0} invalid brain settings in brain {1}", invalidSettingCount, brain.BrainId)));
                        }

                        // Make sure all brain settings have a SyncUpdateDateTime, probably for example null (from older schema)
                        var syncless = conn.GetAllInBrain<BrainSetting>();
                        // Every remaining setting gets the current UTC time, not only those whose
                        // SyncUpdateDateTime is missing.
                        foreach (var setting in syncless)
                        {
                            setting.SyncUpdateDateTime = DateTime.UtcNow;
                            conn.UpdateSyncable(setting, false, false, false);
                        }
                        logger.Debug(LogMessage.Create(string.Format("Set SyncUpdateDateTime for brain settings in brain {0}", brain.BrainId)));

                        conn.SaveChanges();
                    }
                }
                catch (Exception e)
                {
                    logger.Error(LogMessage.Create(string.Format("Exception during migration 30 for brain {0}: {1}", brain.BrainId, e)));
                }
            }
        }

        [MigrationVersion(31)]
        private void Version31()
        {
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                logger.Info(LogMessage.Create("Processing migration 31 for brain {0}, user {1} ({2} of {3})", brain.BrainId, brain.UserId, i + 1, brains.Count));
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true);
                try
                {
                    using (var conn = brainDataConnectionManager.GetConnection(context))
                    {
                        // Get the calendar events that are recurring exceptions that might have a bad ExternalId
                        var events = conn.GetAllInBrain<CalendarEvent>();
                        // Only all-day recurring instances are checked. ToList fixes that set
                        // before any update is made.
                        foreach (var eventInstance in events.Where(e => e.IsAllDay && e.RecurringEventId.HasValue).ToList())
                        {
                            // Get the base event
                            var eventBase = events.Single(e => e.Id == eventInstance.RecurringEventId);

                            // Do database migration if ExternalId is bad (would have matched the same construction as non-recurring event)
                            if (eventInstance.ExternalId == string.Format("{0}_{1:yyyyMMddTHHmmssZ}", eventBase.ExternalId, eventInstance.OriginalStartDateTime.Value))
                            {
                                // An instance is rewritten only when its ExternalId equals the
                                // series ExternalId followed by the full date-time form; it then
                                // keeps only the date part. Example: abc_ plus date, T, time and Z
                                // becomes abc_ plus the date alone. Single above throws when the
                                // series event is missing or duplicated, which ends this brain
                                // before SaveChanges and is logged at Info.
                                eventInstance.ExternalId = string.Format("{0}_{1:yyyyMMdd}", eventBase.ExternalId, eventInstance.OriginalStartDateTime.Value);
                                eventInstance.SyncUpdateDateTime = DateTime.UtcNow;
                                conn.UpdateSyncable(eventInstance, false, false, false);
                            }
                        }
                        conn.SaveChanges();
                    }
                }
                catch (Exception e)
                {
                    logger.Info(LogMessage.Create(string.Format("Exception while processing migration 31 for brain {0}, user {1}: {2}", brain.BrainId, brain.UserId, e)));
                }
            }
        }

        /// <summary>
        /// Passing true for all three flags rebuilds tokens for attachments, attachment locations
        /// and calendar events in each matched brain.
        /// </summary>
        [MigrationVersion(32)]
        private void Version32()
        {
            // Rebuild search tokens for attachments (thoughts), attachment locations (links), and calendar events
            RebuildSearchTokens(true, true, true);
        }

        [MigrationVersion(33)]
        private void Version33()
        {
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }

            // Runs for every stored account plus the pseudo-local one, using each user's meta
            // brain and an empty brain key, since only folder paths are resolved here. There is no
            // try, so a failing move leaves Migrate through Invoke.
            foreach (var account in accounts)
            {
                // Construct contexts from accounts
                var context = new AccessContext(account.UserId, account.AccountKey, UserMetaBrainHelper.GetBrainId(account.UserId), "", AccessType.Edit, true);
                var brainPathResolver = this.brainFilePathResolverFactory.CreateWithAccessContext(context);
                var newInboxPath = brainPathResolver.ResolveAttachmentsDirectory(UserMetaBrainHelper.GetInboxThoughtId(account.UserId));
                // The old inbox folder is looked for beside the new one, under the same parent
                // directory.
                var oldInboxPath = Path.Combine(Directory.GetParent(newInboxPath).FullName, ClientBrainFilePathResolverFactory.OLD_INBOX_ROOT_FOLDER_NAME);
                if (Directory.Exists(oldInboxPath))
                {
                    logger.Info(LogMessage.Create("Old BrainBox folder exists at " + oldInboxPath));
                    // An existing new folder is never overwritten. In that case the old folder
                    // stays in place and only a warning is logged.
                    if (!Directory.Exists(newInboxPath))
                    {
                        logger.Info(LogMessage.Create("Moving BrainBox to folder " + newInboxPath));
                        Directory.Move(oldInboxPath, newInboxPath);
                        logger.Info(LogMessage.Create(string.Format("Completed move from {0} to {1}", oldInboxPath, newInboxPath)));
                    }
                    else
                    {
                        logger.Warn(LogMessage.Create(string.Format("Not moving BrainBox to folder {0} because the folder already exists", newInboxPath)));
                    }
                }
            }
        }

        [MigrationVersion(34)]
        private void Version34()
        {
            try
            {
                using (var conn = this.clientDataConnectionManager.GetConnection())
                {
                    var accounts = GetAccounts(conn);
                    foreach (var account in accounts)
                    {
                        // Accounts with an empty authentication token id are marked as not
                        // authenticated, and all such updates are committed together after the
                        // loop.
                        if (account.AuthenticationTokenId == Guid.Empty)
                        {
                            account.IsAuthenticated = false;
                            conn.Update(account);
                        }
                    }
                    conn.SaveChanges();
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
        }

        // Migrate notes indicator setting into better compartmentalized events indicator
        [MigrationVersion(35)]
        private void Version35()
        {
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    var notesIndicator = conn.GetMetaSetting("preferences.notesindicator");
                    // Only the exact string true turns the events indicator on. Any other value,
                    // or none, leaves EventsIndicators as it was, and the old notes setting itself
                    // is not removed.
                    if (notesIndicator == "true")
                    {
                        this.coreSettings.EventsIndicators = true;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
        }

        // Version 36 was Supporter Key goodwill for 9.5 release. Not worthy of its own key/version
        [MigrationVersion(36)]
        private void Version36()
        {
            // No-op & nothing to clean up here
        }

        #endregion

        /// <summary>
        /// Returns the stored accounts plus a new Account object for LOCAL_USER_ID, so brains owned
        /// by the local user find a match in the per-brain steps instead of being skipped. A stored
        /// account with that same UserId would make their SingleOrDefault lookups throw.
        /// </summary>
        private List<Account> GetAccounts(ClientDataConnection conn)
        {
            var accounts = conn.GetAll<Account>();
            // Add the pseudo-local account to the list so "migrations" are run on the local Brain
            var localAccount = new Account
            {
                UserId = Account.LOCAL_USER_ID,
                AccountKeyInt = 0, // Dummy values. Not used for local Brain.
            };
            accounts.Add(localAccount);
            return accounts;
        }

        /// <summary>
        /// Follows the per-brain pattern but is untagged, so it runs only through Version40. Unlike
        /// the other steps, it passes the account's group ids into the context. It runs the brain
        /// database's own Migrate only when the database state is Exists; any other state is logged
        /// as a warning and skipped.
        /// </summary>
        private void MigrateBrains()
        {
            var brains = new List<ClientBrain>();
            var accounts = new List<Account>();
            try
            {
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    brains = conn.GetAll<ClientBrain>();
                    accounts = GetAccounts(conn);
                }
            }
            catch (Exception e)
            {
                logger.Error(LogMessage.Create(e.ToString()));
            }
            for (var i = 0; i < brains.Count; i++)
            {
                var brain = brains[i];

                var account = accounts.SingleOrDefault(a => a.UserId == brain.UserId);
                if (account == null)
                {
                    continue;
                }

                logger.Info(LogMessage.Create("Processing db migration for brain {0}, user {1} ({2} of {3})", brain.BrainId, brain.UserId, i + 1, brains.Count));
                var context = new AccessContext(account.UserId, account.AccountKey, brain.BrainId, brain.BrainKey, AccessType.Edit, true, account.GroupIds);
                try
                {
                    var state = this.brainDataConnectionManager.GetBrainDatabaseState(context);
                    if (state == BrainDatabaseState.Exists)
                    {
                        using (var conn = this.brainDataConnectionManager.GetConnection(context))
                        {
                            conn.Migrate();
                        }
                    }
                    else
                    {
                        logger.Warn(LogMessage.Create(string.Format("Skipping db migration for brain {0}, user {1}. Database state: {2}.", brain.BrainId, brain.UserId, state)));
                    }
                }
                catch (Exception e)
                {
                    logger.Info(LogMessage.Create(string.Format("Exception while processing db migration for brain {0}, user {1}: {2}", brain.BrainId, brain.UserId, e)));
                }
            }
        }

        // Apply contact deduplication cascade deletes
        [MigrationVersion(37)]
        private void Version37()
        {
            // No-op because this was done manually on all servers, and no clients need to do it
        }

        // Apply contact deduplication cascade deletes
        [MigrationVersion(38)]
        private void Version38()
        {
            // No-op because this was done manually on all servers, and no clients need to do it
        }

        // Apply contact deduplication cascade deletes
        [MigrationVersion(39)]
        private void Version39()
        {
            // No-op because this was done manually on all servers, and no clients need to do it
        }

        // Migrate old brains
        [MigrationVersion(40)]
        private void Version40()
        {
            // Brain database migration is step 40, so any stored version below 40 runs it once per
            // pass.
            this.MigrateBrains();
        }

        [MigrationVersion(41)]
        private void Version41()
        {
            // Nothing to do here. Notification button too new for it yet.
        }
    }
}
