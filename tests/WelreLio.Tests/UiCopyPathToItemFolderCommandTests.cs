using System;
using System.IO;
using WelreLio.Desktop.Commands;
using Xunit;

namespace WelreLio.Tests
{
    // Commands built in place of their fuller versions, run by name through the command manager.
    [Collection("Chosen brain and desktop")] // the commands' brain and the app's service container are shared
    public class UiCopyPathToItemFolderCommandTests
    {
        // Edit.CopyPathToItemFolder (Desktop/Commands/CopyPathToItemFolderCommand.cs) on the brain in front makes the folder of
        // its active thought and puts its path on the clipboard: the thought's folder in the brain's folder, which lies under
        // the account key and the brain key the meta database gives the brain's user.
        [Fact]
        public void CopyPathToItemFolder_MakesTheThoughtsFolder_AndCopiesItsPath()
        {
            var services = WelreLio.App.Services;
            string directory = Directory.CreateTempSubdirectory("item-folder-").FullName;
            var userId = Guid.NewGuid();
            var thought = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid() };
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid(), UserId = userId, ActiveThought = thought };
            try
            {
                Directory.CreateDirectory(Path.Combine(directory, "MetaDB"));
                using (var sqlite = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(directory, "MetaDB", "WelreLioMeta.db")))
                {
                    sqlite.Open();
                    var cmd = sqlite.CreateCommand();
                    cmd.CommandText =
                        "CREATE TABLE Accounts (Id TEXT PRIMARY KEY, UserId TEXT, Username TEXT, FirstName TEXT, LastName TEXT, EmailAddress TEXT, OfflineAccessToken TEXT, EndpointId TEXT, AccountKey INTEGER, IsAuthenticated INTEGER, AuthenticationTokenId TEXT, SessionId TEXT, GroupIds TEXT);" +
                        "CREATE TABLE ClientBrains (Id TEXT PRIMARY KEY, BrainId TEXT, UserId TEXT, AutoSync INTEGER, BrainKey INTEGER, LastSyncDate INTEGER, BrainStatus INTEGER, ConsecutiveSyncFailureCount INTEGER);" +
                        "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);" +
                        "INSERT INTO Accounts (Id, UserId, Username, EndpointId, AccountKey, IsAuthenticated, AuthenticationTokenId) VALUES ($u, $u, 'someone', $u, 4, 1, $u);" +
                        "INSERT INTO ClientBrains (Id, BrainId, UserId, AutoSync, BrainKey, LastSyncDate, BrainStatus, ConsecutiveSyncFailureCount) VALUES ($c, $b, $u, 0, 7, 0, 0, 0);";
                    cmd.Parameters.AddWithValue("$u", userId.ToString());
                    cmd.Parameters.AddWithValue("$b", brain.Id.ToString());
                    cmd.Parameters.AddWithValue("$c", Guid.NewGuid().ToString());
                    cmd.ExecuteNonQuery();
                }
                if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
                    Ixlerio.SpellChecker.Dictionaries.Add("en-US");
                var manager = new WelreLio.Client.Data.SqliteClientDataConnectionManager(new WelreLio.Core.CoreConfiguration { ApplicationDataDirectory = directory });
                var folders = new WelreLio.Core.IO.BrainFilePathResolverFactory(new WelreLio.Core.IO.BrainStorageSettings { BrainsFolderPath = Path.Combine(directory, "Brains") });
                var container = new TinyIoC.TinyIoCContainer();
                container.Register(new WelreLio.Client.ClientLogic(new WelreLio.Client.Connections.DataConnectionManager(),
                    new WelreLio.Data.Sqlite.SqliteBrainDataConnectionManager(new WelreLio.Data.Sqlite.BrainDataSettings(), folders),
                    new WelreLio.Client.Connections.FolderResolver(new WelreLio.Core.CoreConfiguration { ApplicationDataDirectory = directory }),
                    folders, WelreLio.Desktop.MessageService.Default, null, manager, null, null, new WelreLio.Client.Connections.ApplicationFolderResolver()));
                container.Register(new WelreLio.Client.CoreSettings(manager));
                container.Register<WelreLio.Core.FileSystem.IBrainFilePathResolverFactory>(new WelreLio.Client.ClientBrainFilePathResolverFactory(
                    new WelreLio.Core.TinyIoCDependencyResolver(container), new WelreLio.Core.CoreConfiguration { BrainDataDirectory = Path.Combine(directory, "Brains") }));
                WelreLio.App.Services = container;

                Assert.False(WelreLio.Desktop.CommandManager.Execute("Edit.CopyPathToItemFolder", new CommandContext()));
                AppCommand.Brain = brain;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Edit.CopyPathToItemFolder", new CommandContext()));

                string folder = Path.Combine(directory, "Brains", "U04", "B07", thought.Id.ToString());
                Assert.True(Directory.Exists(folder));
                Assert.Equal(folder, Xwt.Clipboard.GetText());
            }
            finally
            {
                AppCommand.Brain = null;
                WelreLio.App.Services = services;
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                Directory.Delete(directory, true);
            }
        }
    }
}
