using System;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using TinyIoC;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using Xunit;
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;

namespace WelreLio.Tests
{
    // ClientContainer.Initialize on Windows readies the registered spell checker with the saved spelling language and
    // the dictionaries beside the executable.
    [Collection("Spelling languages")] // CoreSettings takes its default language from Ixlerio.SpellChecker.Dictionaries, which these tests fill once
    public class ClientSpellCheckerTests : IDisposable
    {
        sealed class NoSchemaStore : IClientDataConnectionManager
        {
            public ClientDataConnection GetConnection() => new ClientDataConnection(false, options => options.UseSqlite("Data Source=:memory:"), null);
        }

        readonly string directory = Directory.CreateTempSubdirectory("client-spell-").FullName;
        readonly string dictionary = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "zz-Notes10.dic");

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
            File.Delete(dictionary);
        }

        [Fact]
        public void Initialize_OnWindows_LoadsTheChosenLanguagesWordList()
        {
            if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
            {
                Ixlerio.SpellChecker.Dictionaries.Add("en-US");
            }
            File.WriteAllLines(dictionary, new[] { "2", "thought/S", "brain" });
            var configuration = new CoreConfiguration
            {
                ApplicationDataDirectory = directory,
                BrainDataDirectory = Path.Combine(directory, "Brains"),
                ApplicationName = "WelreLioTests",
            };
            var metaDb = Path.Combine(directory, "MetaDB");
            Directory.CreateDirectory(metaDb);
            using (var sqlite = new SqliteConnection("Data Source=" + Path.Combine(metaDb, "WelreLioMeta.db")))
            {
                sqlite.Open();
                var cmd = sqlite.CreateCommand();
                cmd.CommandText = "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);";
                cmd.ExecuteNonQuery();
            }
            var connections = new SqliteClientDataConnectionManager(configuration);
            var container = new TinyIoCContainer();
            // The schema step's SQL is hidden: the store here is not SQLite, so the container's schema step passes.
            container.Register<IClientDataConnectionManager>(new NoSchemaStore());
            container.Register(configuration);
            container.Register(new CoreFilePathResolver(configuration));
            container.Register(new PlatformInfo { EnvironmentType = EnvironmentType.WinDesktop });
            container.Register<Ixlerio.SpellChecker, Ixlerio.WordListSpellChecker>().AsSingleton();
            var client = new ClientContainer(new TinyIoCDependencyResolver(container));
            var settings = new CoreSettings(connections);
            settings.SpellcheckLanguage = "zz-Notes10";
            container.Register(settings);

            // The language step after it extracts the string tables under hidden resource names (blocked here).
            Record.Exception(() => client.Initialize());

            var checker = container.Resolve<Ixlerio.SpellChecker>();
            Assert.True(checker.IsKnownWord("Thought"));
            Assert.True(checker.IsKnownWord("brain"));
            Assert.False(checker.IsKnownWord("2"));
            Assert.False(checker.IsKnownWord("zettel"));
        }
    }
}
