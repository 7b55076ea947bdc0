using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreBrainDatabaseTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("brain-").FullName;

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(directory, true);
        }

        BrainDatabaseContext CreateBrainDatabase(out string path)
        {
            path = Path.Combine(directory, Guid.NewGuid().ToString("N") + ".db");
            var db = new BrainDatabaseContext(path);
            db.Database.EnsureCreated();
            return db;
        }

        // A thought is looked up by the start of its name: the shortest match wins, forgotten thoughts only when asked for.
        [Fact]
        public void ThoughtsStoredInANewBrainDatabase_AreFoundByNamePrefix()
        {
            string path;
            using (var db = CreateBrainDatabase(out path))
            {
                db.AddRange(
                    new BrainNeuron { Id = Guid.NewGuid(), Name = "Projects" },
                    new BrainNeuron { Id = Guid.NewGuid(), Name = "Project" , ForgottenDateTime = DateTime.UtcNow },
                    new BrainNeuron { Id = Guid.NewGuid(), Name = "Projection" });
                db.SaveChanges();
            }
            using (var db = new BrainDatabaseContext(path))
            {
                Assert.Equal("Project", db.GetOnlyOneActual("Proj", true, false).Name);
                Assert.Equal("Projects", db.GetOnlyOneActual("Proj", false, false).Name);
                Assert.Null(db.GetOnlyOneActual("Idea", true, false));
            }
        }

        // The name a thought had at a given time comes from its journal.
        [Fact]
        public void ThoughtJournal_GivesTheNameAtAGivenTime()
        {
            var thoughtId = Guid.NewGuid();
            var start = new DateTime(2026, 1, 1);
            using (var db = CreateBrainDatabase(out _))
            {
                db.AddRange(
                    new BrainNeuronJournal { Id = Guid.NewGuid(), SourceId = thoughtId, CreationDateTime = start, ModType = BrainNeuronJournal.JColumns.Created, NewValue = "Draft" },
                    new BrainNeuronJournal { Id = Guid.NewGuid(), SourceId = thoughtId, CreationDateTime = start.AddDays(2), ModType = BrainNeuronJournal.JColumns.ChangedName, OldValue = "Draft", NewValue = "Plan" });
                db.SaveChanges();

                Assert.Equal("Draft", db.GetAssistantInstructions(thoughtId, start.AddDays(1)));
                Assert.Equal("Plan", db.GetAssistantInstructions(thoughtId, start.AddDays(3)));
            }
        }
    }
}
