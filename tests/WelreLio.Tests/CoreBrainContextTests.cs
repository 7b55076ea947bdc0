using System;
using System.IO;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreBrainContextTests
    {
        // A source's name at a point in time is the new value of its latest name change up to then; later changes
        // do not count, and a source without changes has no name.
        [Fact]
        public void GetNameAt_TakesTheLatestNameChangeUpToThatTime()
        {
            string path = Path.Combine(Path.GetTempPath(), "core8-brain-" + Guid.NewGuid() + ".db");
            Guid source = Guid.NewGuid();
            DateTime t0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var options = new DbContextOptionsBuilder<BrainContext.BrainDbContext>().UseSqlite("Data Source=" + path).Options;
            try
            {
                using (var db = new BrainContext.BrainDbContext(options))
                {
                    db.Database.EnsureCreated();
                    db.Add(new Modification { Id = Guid.NewGuid(), SourceId = source, CreationDateTime = t0, ModType = Modification.ModificationType.Created, NewValue = "first" });
                    db.Add(new Modification { Id = Guid.NewGuid(), SourceId = source, CreationDateTime = t0.AddDays(1), ModType = Modification.ModificationType.ChangedName, OldValue = "first", NewValue = "second" });
                    db.Add(new Modification { Id = Guid.NewGuid(), SourceId = source, CreationDateTime = t0.AddDays(3), ModType = Modification.ModificationType.ChangedName, OldValue = "second", NewValue = "third" });
                    db.SaveChanges();
                }

                using (var context = new BrainContext(options))
                {
                    Assert.Equal("second", context.GetNameAt(source, t0.AddDays(2)));
                    Assert.Equal("first", context.GetNameAt(source, t0));
                    Assert.Null(context.GetNameAt(Guid.NewGuid(), t0.AddDays(5)));
                }
            }
            finally
            {
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                File.Delete(path);
            }
        }
    }
}
