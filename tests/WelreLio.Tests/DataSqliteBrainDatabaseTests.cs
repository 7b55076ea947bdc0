using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using WelreLio.Core.Status;
using WelreLio.Data.Sqlite;
using Xunit;

namespace WelreLio.Tests
{
    public class DataSqliteBrainDatabaseTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("brains-").FullName;

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        // A brain's database is a SQLite file in the brain's folder: missing until created, empty until a
        // thought is stored, and thoughts deleted before a date are purged from it.
        [Fact]
        public void BrainDatabaseIsCreatedFilledAndPurgedThroughTheConnectionManager()
        {
            var manager = new SqliteBrainDataConnectionManager(new BrainDataSettings(), new WelreLio.Core.IO.BrainFilePathResolverFactory(new WelreLio.Core.IO.BrainStorageSettings { BrainsFolderPath = directory }));
            var brain = new BrainDescriptor { Id = Guid.NewGuid() };

            Assert.Equal(BrainDataStatus.Missing, manager.GetStatus(brain));
            manager.CreateDatabase(brain);
            Assert.True(File.Exists(Path.Combine(directory, brain.Id.ToString(), BrainConstants.FileNames.Database)));
            Assert.Equal(BrainDataStatus.Empty, manager.GetStatus(brain));
            Assert.Throws<Exception>(() => manager.CreateDatabase(brain));

            using (var context = manager.CreateContext(brain))
            {
                context.Thoughts.Add(new BrainDataThought { Id = Guid.NewGuid(), BrainId = brain.Id, Name = "Kept" });
                context.Thoughts.Add(new BrainDataThought { Id = Guid.NewGuid(), BrainId = brain.Id, Name = "Gone", DeletedDateTime = new DateTime(2026, 1, 1) });
                context.SaveChanges();
            }
            Assert.Equal(BrainDataStatus.HasData, manager.GetStatus(brain));

            manager.PurgeDeleted(new DateTime(2026, 2, 1), new List<BrainDescriptor> { brain });
            using (var context = manager.CreateContext(brain))
            {
                Assert.Equal(new[] { "Kept" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(context.Thoughts, t => t.Name)));
                Assert.Equal(1, context.CountThoughts());
            }
        }
    }
}
