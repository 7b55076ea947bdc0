using System;
using System.IO;
using Microsoft.Data.Sqlite;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using Xunit;

namespace WelreLio.Tests
{
    // Where the client keeps brains and its own files: ApplicationFilePathResolver over the core configuration and the
    // settings kept in the meta database.
    public class ClientFilePathTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("client-paths-").FullName;

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        ApplicationFilePathResolver CreateResolver(out CoreSettings settings)
        {
            if (Ixlerio.SpellChecker.Dictionaries.Count == 0)
            {
                Ixlerio.SpellChecker.Dictionaries.Add("en-US");
            }
            var metaDb = Path.Combine(directory, "MetaDB");
            Directory.CreateDirectory(metaDb);
            using (var sqlite = new SqliteConnection("Data Source=" + Path.Combine(metaDb, "WelreLioMeta.db")))
            {
                sqlite.Open();
                var cmd = sqlite.CreateCommand();
                cmd.CommandText = "CREATE TABLE MetaSettings (Name TEXT PRIMARY KEY, Value TEXT);";
                cmd.ExecuteNonQuery();
            }
            var configuration = new CoreConfiguration
            {
                ApplicationDataDirectory = directory,
                BrainDataDirectory = Path.Combine(directory, "Brains"),
                ApplicationName = "WelreLioTests",
            };
            settings = new CoreSettings(new SqliteClientDataConnectionManager(configuration));
            return new ApplicationFilePathResolver(configuration, new CoreFilePathResolver(configuration), settings);
        }

        // Brains live in the configured brains folder until the user picks another one in the preferences.
        [Fact]
        public void BrainsRoot_IsTheUsersFolder_WhenOneIsChosen()
        {
            var resolver = CreateResolver(out var settings);
            Assert.Equal(Path.Combine(directory, "Brains"), resolver.ResolveBrainsRoot());

            var chosen = Path.Combine(directory, "My Brains");
            settings.UserBrainDataDirectory = chosen;
            Assert.Equal(chosen, resolver.ResolveBrainsRoot());
        }

        // A theme is packed as a .BrainTheme file in the themes folder; its working files are kept apart, under the
        // temp root, one folder per theme.
        [Fact]
        public void ThemePaths_KeepThePackedThemeApartFromItsWorkingFiles()
        {
            var resolver = CreateResolver(out _);
            Assert.Equal(Path.Combine(directory, "Themes", "Dark.BrainTheme"), resolver.ResolveThemeZipPath("Dark"));

            var data = resolver.ResolveThemeDataFilePath("Dark");
            Assert.Equal("data.json", Path.GetFileName(data));
            Assert.True(Directory.Exists(Path.GetDirectoryName(data)));
            Assert.False(data.StartsWith(directory));
            Assert.Equal(Path.GetDirectoryName(data), Path.GetDirectoryName(resolver.ResolveThemeWallpaperPath("Dark")));
        }
    }
}
