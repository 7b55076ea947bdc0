using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Client.Repositories;
using WelreLio.Core;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    // The brain access entry the client registration's provider hands out for a user and the user's groups, read from the
    // client meta database (its table laid down here, as the program's schema text is hidden): an owner entry of the
    // user or a group wins, a write entry replaces a read entry, other accessors' entries do not count, none gives null.
    public class ClientBrainAccessEntryProviderTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("client-access-").FullName;

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        [Fact]
        public void AccessEntry_OwnerWins_WriteReplacesRead_OthersIgnored()
        {
            Guid brain = Guid.NewGuid(), user = Guid.NewGuid(), readers = Guid.NewGuid(), writers = Guid.NewGuid(), stranger = Guid.NewGuid();
            var metaDb = Path.Combine(directory, "MetaDB", "WelreLioMeta.db");
            Directory.CreateDirectory(Path.GetDirectoryName(metaDb));
            using (var sqlite = new SqliteConnection("Data Source=" + metaDb))
            {
                sqlite.Open();
                var cmd = sqlite.CreateCommand();
                cmd.CommandText = "CREATE TABLE BrainAccessEntries (Id TEXT PRIMARY KEY, AccessorId TEXT, BrainId TEXT, AccessType INTEGER);" +
                    "INSERT INTO BrainAccessEntries VALUES ($i1, $stranger, $brain, 3), ($i2, $readers, $brain, 1), ($i3, $writers, $brain, 2);";
                cmd.Parameters.AddWithValue("$i1", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("$i2", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("$i3", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("$stranger", stranger.ToString());
                cmd.Parameters.AddWithValue("$readers", readers.ToString());
                cmd.Parameters.AddWithValue("$writers", writers.ToString());
                cmd.Parameters.AddWithValue("$brain", brain.ToString());
                cmd.ExecuteNonQuery();
            }
            var manager = new SqliteClientDataConnectionManager(new CoreConfiguration { ApplicationDataDirectory = directory });
            IBrainAccessEntryProvider provider = new BrainAccessEntryProvider(new BrainAccessEntryRepository(manager));

            var entry = provider.GetBrainAccessEntry(user, brain, new List<Guid> { readers, writers });
            Assert.Equal(writers, entry.AccessorId);
            Assert.Equal(AccessType.Write, entry.AccessType);
            Assert.Equal(AccessType.Read, provider.GetBrainAccessEntry(user, brain, new List<Guid> { readers }).AccessType);
            Assert.Null(provider.GetBrainAccessEntry(user, brain, new List<Guid>()));

            using (var sqlite = new SqliteConnection("Data Source=" + metaDb))
            {
                sqlite.Open();
                var cmd = sqlite.CreateCommand();
                cmd.CommandText = "INSERT INTO BrainAccessEntries VALUES ($id, $user, $brain, 3);";
                cmd.Parameters.AddWithValue("$id", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("$user", user.ToString());
                cmd.Parameters.AddWithValue("$brain", brain.ToString());
                cmd.ExecuteNonQuery();
            }
            Assert.Equal(user, provider.GetBrainAccessEntry(user, brain, new List<Guid> { readers, writers }).AccessorId);
        }
    }
}
