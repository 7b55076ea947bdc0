using System;
using System.IO;
using System.Linq;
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
    [Collection("Spelling languages")] // CoreSettings takes its default language from Ixlerio.SpellChecker.Dictionaries, which these tests fill once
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

        // What was dropped into the old mobile inbox comes in as attachments: a .url file by its title and address (an
        // empty title gives the address), any other file by its name; brain zips are not listed.
        [Fact]
        public void OldMobileInbox_ListsUrlsAndFiles_ButNotBrainZips()
        {
            var resolver = CreateResolver(out _);
            var inbox = resolver.ResolveOldMobileInboxRoot();
            Directory.CreateDirectory(inbox);
            File.WriteAllText(Path.Combine(inbox, "site.url"), "Example" + Environment.NewLine + "https://example.test/");
            File.WriteAllText(Path.Combine(inbox, "untitled.url"), Environment.NewLine + "https://untitled.test/");
            File.WriteAllText(Path.Combine(inbox, "photo.jpg"), "jpg");
            File.WriteAllText(Path.Combine(inbox, "backup.brz"), "zip");

            var files = InboxFile.GetOldMobileInboxFilesStatic(inbox).ToDictionary(f => f.Name);

            Assert.Equal(3, files.Count);
            Assert.True(files["Example"].IsUrl());
            Assert.Equal("https://example.test/", files["Example"].Path);
            Assert.Equal("https://untitled.test/", files["https://untitled.test/"].Path);
            Assert.True(files["photo.jpg"].IsFile());
            Assert.Equal(Path.Combine(inbox, "photo.jpg"), files["photo.jpg"].Path);
        }

        // A .url file with a single line does not stop the rest of the old mobile inbox from being listed.
        [Fact]
        public void OldMobileInbox_OneLineUrlFile_OtherFilesStillListed()
        {
            var inbox = CreateResolver(out _).ResolveOldMobileInboxRoot();
            Directory.CreateDirectory(inbox);
            File.WriteAllText(Path.Combine(inbox, "short.url"), "https://short.test/");
            File.WriteAllText(Path.Combine(inbox, "photo.jpg"), "jpg");

            var files = InboxFile.GetOldMobileInboxFilesStatic(inbox).ToDictionary(f => f.Name);

            Assert.True(files["photo.jpg"].IsFile());
        }

        // The client's path helper (the macOS thumbnail maker's folders), as the program's container makes it after the
        // core's registration: a temporary folder asked for by name is made under one temporary root inside the start's
        // working folder, and asked again gives the same folder.
        [Fact]
        public void PathHelper_TempFolder_IsMadeByNameUnderOneRootInTheWorkingFolder()
        {
            var container = new TinyIoC.TinyIoCContainer();
            CoreRegistration.RegisterServices(container, new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions { DataDirectory = directory });
            var helper = container.Resolve<WelreLio.Client.PathHelper>();
            var storage = container.Resolve<WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths>();

            var thumbnails = helper.GetTempFolder("thumbnails");
            var previews = helper.GetTempFolder("previews");

            Assert.True(Directory.Exists(thumbnails));
            Assert.Equal("thumbnails", Path.GetFileName(thumbnails));
            Assert.Equal(Path.GetDirectoryName(thumbnails), Path.GetDirectoryName(previews));
            Assert.Equal(helper.GetTempRootFolder(), Path.GetDirectoryName(thumbnails));
            Assert.Equal(storage.GetWorkingFolder(), Path.GetDirectoryName(helper.GetTempRootFolder()));
            Assert.Equal(thumbnails, helper.GetTempFolder("thumbnails"));
        }
    }
}
