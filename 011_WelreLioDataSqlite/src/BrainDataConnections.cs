// Gap: the brain, folder, status and file-name names SqliteBrainDataConnectionManager uses, defined nowhere
// in the forms it calls (the core's BrainDescriptor and IBrainFilePathResolverFactory in WelreLio.Core.Files
// are not built and not imported there). Written here, in the namespaces the manager imports (WelreLio.Core.IO,
// WelreLio.Core.Status, and WelreLio.Core.Data, where the client's registration names the interface) or its own, with only the members its lines call.
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Status;
using WelreLio.Sys.Logging;

namespace WelreLio.Data.Sqlite
{
    public sealed partial class BrainDescriptor
    {
        public Guid Id { get; set; }
        public bool IsLegacy { get; set; }
    }

    // The brain database's file name as the other copies of the manager and ClientLogic name it.
    public static class BrainConstants
    {
        public static class FileNames
        {
            public const string Database = "Brain.db";
            public const string LegacyDatabase = "Brain.legacy.db";
        }
    }

    internal static class BrainDataLogging
    {
        public static void Error(this ILogger logger, string message, LogCategory category)
        {
            logger.Error(category + " " + message);
        }
    }
}

namespace WelreLio.Core.Status
{
    public enum BrainDataStatus
    {
        Missing,
        Empty,
        HasData,
        Corrupted,
    }
}

namespace WelreLio.Core.Data
{
    using System;
    using System.Collections.Generic;
    using WelreLio.Core.Status;
    using WelreLio.Data.Sqlite;

    // The client's registration pairs this interface with SqliteBrainDataConnectionManager.
    public partial interface IBrainDataConnectionManager
    {
        void PurgeDeleted(DateTime before, List<BrainDescriptor> brains);
        BrainDataContext CreateContext(BrainDescriptor brain);
        BrainDataStatus GetStatus(BrainDescriptor brain);
    }
}

namespace WelreLio.Core.IO
{
    public partial interface IBrainFilePathResolverFactory
    {
        string GetBrainFolder(WelreLio.Data.Sqlite.BrainDescriptor brain);
    }
}
