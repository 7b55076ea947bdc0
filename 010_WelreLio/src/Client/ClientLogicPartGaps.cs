// Gap: what the two built partials of the client logic (ClientLogic.BrainList.cs: the brain list, the data check and the start's
// data-folder test; ClientLogic.SyncSettings.cs: the sync settings and the class's fields) call and that stands in no built file.
// - The decoders DecryptString and Decode are joined to the project's own decoder (WelreLio.EncodedStringTable.Decode), as
//   ClientLogic.cs, not built, joins DecryptString.
// - ClientLogic.BrainList.cs reads the fields of ClientLogic.SyncSettings.cs under the scrambled names its scrambled twin declares them with
//   (_x____xx_x__x_____x__/__x__xx__xx_x_x_x_x_____.4.cs: logger, settings key, then the two folder patterns, in the same order).
// - Joined by aliases at the top of ClientLogic.BrainList.cs/.SyncSettings.cs to what the meta database and the client registration hold: the
//   brain list's entries and the sync states are the client brains (Model/ClientBrain: brain id, owning account, last sync; their
//   owner and sync time are read here under the names the partials call), the pending entries the persisted sync jobs waiting
//   to run, the server brain entries the brain access entries (brain and accessor), the sync settings the auto-sync records,
//   the message notifier the desktop's message service, and the path factory the one the client registration registers
//   (WelreLio.Core.IO). The link entry stands in no table of the meta database's model: EnsureLinkEntry (called by no built
//   file) has no table to keep it in yet.
// - The meta database connection is the built one (Data/ClientDataConnection) under the names the partials call it
//   (OpenConnection/CreateConnection, Find, Add, Commit).
// - A brain link is the core's brain descriptor (what the brain data connection manager and the path factory take) with its owner;
//   its status is the brain database's: online when the database is there. LoggedIn and Pro never come: nobody is signed in and
//   no licence is held.
// - The data check (ValidateData(connection)) is written from its caller's catch and from the settings loader of ClientLogic.5.cs
//   (not built): a brain folder number used under two account folders is a conflict, each given the next free number.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Data.Sqlite;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public partial class ClientLogic
    {
        private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        private static string Decode(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        private static ILogger _xxxx_x__________x___x_ => Logger;

        private static string ___xx_x_xxxxxxxxx____x_ => SettingsKey;

        private static Regex _xx_x_xx____xxx__x__ => PrimaryPattern;

        private static Regex __x_______x_xxx_x__xxx__ => SecondaryPattern;

        private List<ClientBrain> __xx__x__xx_x_x_x___xxx_ => _brainEntries;

        private IClientDataConnectionManager _xxxx_xx_xx___xx_x____x_ => _clientDataConnectionManager;

        public class InvalidFolderException : Exception
        {
            public readonly List<Tuple<int, int>> FolderPairs;

            public readonly List<int> BackupNumbers;

            public InvalidFolderException(List<Tuple<int, int>> folderPairs, List<int> backupNumbers)
            {
                FolderPairs = folderPairs;
                BackupNumbers = backupNumbers;
            }
        }

        private Connections.BrainLink CreateBrainLink(Guid ownerId, Guid brainId, bool isLegacy)
        {
            return new Connections.BrainLink(ownerId, new BrainDescriptor { Id = brainId, IsLegacy = isLegacy });
        }

        private List<ClientBrain> LoadBrainEntries(ClientDataConnection connection)
        {
            return connection.GetAll<ClientBrain>();
        }

        private void ResetState()
        {
            _brainLinks.Clear();
        }

        private void ValidateData(ClientDataConnection connection)
        {
            string folder = _folderResolver.GetFolderPath();
            if (!Directory.Exists(folder))
            {
                return;
            }
            HashSet<int> usedBrainNumbers = new HashSet<int>();
            List<Tuple<int, int>> conflicts = new List<Tuple<int, int>>();
            foreach (string userDirectory in Directory.EnumerateDirectories(folder))
            {
                if (!PrimaryPattern.IsMatch(Path.GetFileName(userDirectory)) || !TryGetFolderNumber(userDirectory, out int userNumber))
                {
                    continue;
                }
                foreach (string brainDirectory in Directory.EnumerateDirectories(userDirectory))
                {
                    if (!SecondaryPattern.IsMatch(Path.GetFileName(brainDirectory)) || !TryGetFolderNumber(brainDirectory, out int brainNumber))
                    {
                        continue;
                    }
                    if (!usedBrainNumbers.Add(brainNumber))
                    {
                        conflicts.Add(new Tuple<int, int>(userNumber, brainNumber));
                    }
                }
            }
            if (conflicts.Count != 0)
            {
                List<int> freeBrainNumbers = new List<int>();
                int candidate = 1;
                foreach (Tuple<int, int> conflict in conflicts)
                {
                    while (usedBrainNumbers.Contains(candidate))
                    {
                        candidate++;
                    }
                    freeBrainNumbers.Add(candidate);
                    usedBrainNumbers.Add(candidate);
                }
                throw new InvalidFolderException(conflicts, freeBrainNumbers);
            }
        }

        // The data folders are named by a prefix and a two-digit number (as ValidateData's report and ContainsDataFolders build them).
        private static bool TryGetFolderNumber(string directory, out int number)
        {
            string name = Path.GetFileName(directory);
            return int.TryParse(name.Length >= 2 ? name.Substring(name.Length - 2) : name, out number);
        }
    }
}

namespace WelreLio.Client.Connections
{
    using DataManager = WelreLio.Core.Data.IBrainDataConnectionManager;

    /// <summary>A brain of the brain list as the brain data layer takes it: the core's descriptor, with the account owning it.</summary>
    public sealed class BrainLink
    {
        public BrainLink(Guid ownerId, BrainDescriptor descriptor)
        {
            OwnerId = ownerId;
            Descriptor = descriptor;
        }

        public Guid OwnerId { get; }

        public BrainDescriptor Descriptor { get; }
    }

    public static class BrainConnectionInfo
    {
        public enum Status
        {
            Offline,
            Online,
            LoggedIn,
            Pro,
        }
    }

    /// <summary>The data folder, as the app's configuration gives it.</summary>
    public sealed class FolderResolver
    {
        private readonly WelreLio.Core.CoreConfiguration configuration;

        public FolderResolver(WelreLio.Core.CoreConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public string GetFolderPath() => configuration.ApplicationDataDirectory;
    }

    public static class ClientLogicConnectionJoins
    {
        public static ClientDataConnection OpenConnection(this IClientDataConnectionManager manager) => manager.GetConnection();

        public static T Find<T>(this ClientDataConnection connection, Guid key) where T : EntityBase, new() => connection.Get<T>(key);

        public static void Add<T>(this ClientDataConnection connection, T entity) where T : EntityBase => connection.Insert(entity);

        public static BrainConnectionInfo.Status GetStatus(this DataManager manager, BrainLink link)
        {
            WelreLio.Core.Status.BrainDataStatus status = manager.GetStatus(link.Descriptor);
            return status == WelreLio.Core.Status.BrainDataStatus.HasData || status == WelreLio.Core.Status.BrainDataStatus.Empty
                ? BrainConnectionInfo.Status.Online
                : BrainConnectionInfo.Status.Offline;
        }

        public static BrainDataContext OpenBrainConnection(this DataManager manager, BrainLink link) => manager.CreateContext(link.Descriptor);

        /// <summary>Drops what the context holds, so the brain is read afresh from its database.</summary>
        public static void Reload(this BrainDataContext context) => context.ChangeTracker.Clear();

        public static string GetBrainFilePath(this WelreLio.Core.IO.IBrainFilePathResolverFactory factory, BrainLink link)
        {
            return Path.Combine(factory.GetBrainFolder(link.Descriptor), BrainConstants.FileNames.Database);
        }

        public static void Information(this ILogger logger, string message, int line) => logger.Info(message, line);
    }
}

namespace WelreLio.Client.Connections
{
    /// <summary>The app's configuration as the client logic resolves it (lazily; no member is read yet).</summary>
    public sealed class AppConfiguration
    {
    }

    /// <summary>The data connection manager the client logic is handed (held; no member is called).</summary>
    public sealed class DataConnectionManager
    {
    }

    /// <summary>The application folder resolver the client logic is handed (held; no member is called).</summary>
    public sealed class ApplicationFolderResolver
    {
    }

    /// <summary>What the client logic keeps per smart connection (kept by id; no member is read).</summary>
    public sealed class SmartConnectionPurpose
    {
    }

    public sealed class SmartConnectionInfo
    {
    }

    public sealed class SmartConnectionTag
    {
    }

    /// <summary>A link between three entities kept once in the meta database, keyed by the three ids.</summary>
    public sealed class LinkEntry : EntityBase
    {
        public Guid FirstId { get; set; }

        public Guid SecondId { get; set; }

        public Guid ThirdId { get; set; }

        public Guid Key => Id;

        public static LinkEntry Create(Guid firstId, Guid secondId, Guid thirdId)
        {
            byte[] bytes = new byte[16];
            byte[] first = firstId.ToByteArray();
            byte[] second = secondId.ToByteArray();
            byte[] third = thirdId.ToByteArray();
            for (int index = 0; index < 16; index++)
            {
                bytes[index] = (byte)(first[index] ^ second[(index + 5) % 16] ^ third[(index + 11) % 16]);
            }
            return new LinkEntry { Id = new Guid(bytes), FirstId = firstId, SecondId = secondId, ThirdId = thirdId };
        }
    }

    /// <summary>The client brain's owner and sync time under the names the brain list and the sync settings read them.</summary>
    public static class ClientBrainNames
    {
        extension(ClientBrain brain)
        {
            public Guid OwnerId => brain.UserId;
        }

        extension(ClientBrainAccessEntry entry)
        {
            public Guid OwnerId => entry.AccessorId;
        }
    }
}

namespace WelreLio.Shared
{
    public static class Constants
    {
        public static class FileNames
        {
            /// <summary>The brain file's extension: no file of the tree gives it outside hidden text, so it is left unset.</summary>
            public static readonly string BrainExtension;
        }
    }
}

namespace WelreLio.Shared.Sync
{
    using WelreLio.Client.Connections;

    /// <summary>A brain of an account, as the sync settings name it.</summary>
    public sealed class BrainAccountKey
    {
        public BrainAccountKey(Guid brainId, Guid accountId)
        {
            BrainId = brainId;
            AccountId = accountId;
        }

        public Guid BrainId { get; }

        public Guid AccountId { get; }
    }

    public static class BrainSyncTypes
    {
        /// <summary>Ignore: the brain is not synced (its auto-sync record off, no account); Sync: synced for the account.</summary>
        public enum SyncMode
        {
            Sync,
            Ignore,
        }
    }

    /// <summary>The client brain (the sync state) and the auto-sync record (the sync setting) of the meta database, and the
    /// meta database connection, under the names the sync settings call them.</summary>
    public static class BrainSyncSettingNames
    {
        public static ClientDataConnection CreateConnection(this IClientDataConnectionManager manager) => manager.GetConnection();

        public static void Commit(this ClientDataConnection connection) => connection.SaveChanges();

        extension(ClientBrain brain)
        {
            public Guid AccountId => brain.UserId;

            public DateTime LastSyncTime
            {
                get => brain.LastSyncDate;
                set => brain.LastSyncDate = value;
            }
        }

        extension(BrainAutoSync setting)
        {
            public BrainSyncTypes.SyncMode SyncMode
            {
                get => setting.AutoSync ? BrainSyncTypes.SyncMode.Sync : BrainSyncTypes.SyncMode.Ignore;
                set => setting.AutoSync = value != BrainSyncTypes.SyncMode.Ignore;
            }

            public string AccountId
            {
                get => setting.UserId == Guid.Empty ? "" : setting.UserId.ToString();
                set => setting.UserId = string.IsNullOrEmpty(value) ? Guid.Empty : Guid.Parse(value);
            }
        }
    }

    /// <summary>The brains of one account (a sync branch) with where each one's data lies.</summary>
    public sealed class SyncBranch
    {
        private readonly Dictionary<Guid, SyncBranchBrain> brains;

        public SyncBranch(Dictionary<Guid, SyncBranchBrain> brains)
        {
            this.brains = brains;
        }

        public SyncBranchBrain GetBrain(Guid brainId) => brains[brainId];
    }

    public sealed class SyncBranchBrain
    {
        public SyncBranchBrain(SyncDataLocations brainSettings)
        {
            BrainSettings = brainSettings;
        }

        public SyncDataLocations BrainSettings { get; }
    }

    /// <summary>Where a brain's data lies and where it must lie (empty: nowhere required, no server asks for a place).</summary>
    public sealed class SyncDataLocations
    {
        public string DataLocation { get; set; }

        public string RequiredDataLocation { get; set; } = "";
    }
}

namespace WelreLio.Client
{
    using WelreLio.Shared.Sync;

    public partial class ClientLogic
    {
        private SyncBranch GetBranch(Guid branchId)
        {
            Dictionary<Guid, SyncBranchBrain> brains = new Dictionary<Guid, SyncBranchBrain>();
            foreach (ClientBrain entry in _brainEntries.Where(entry => entry.UserId == branchId))
            {
                string folder = _filePathResolverFactory.GetBrainFolder(new BrainDescriptor { Id = entry.BrainId });
                brains[entry.BrainId] = new SyncBranchBrain(new SyncDataLocations { DataLocation = folder });
            }
            return new SyncBranch(brains);
        }

        private static BrainAutoSync FindSyncSetting(ClientDataConnection connection, Guid brainId)
        {
            return connection.GetAll<BrainAutoSync>().SingleOrDefault(setting => setting.BrainId == brainId);
        }
    }
}
