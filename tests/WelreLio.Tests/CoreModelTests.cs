using System;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreModelTests
    {
        // A brain database holding only the sync points, configured by the entity itself.
        class SyncPointDatabase : DbContext
        {
            readonly SqliteConnection connection;
            readonly bool legacySchema;

            public SyncPointDatabase(SqliteConnection connection, bool legacySchema)
            {
                this.connection = connection;
                this.legacySchema = legacySchema;
            }

            public DbSet<_xx__xxxx___xxxxx_____x> SyncPoints => Set<_xx__xxxx___xxxxx_____x>();

            protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);

            protected override void OnModelCreating(ModelBuilder modelBuilder) => _xx__xxxx___xxxxx_____x._xx___x__x______xxx_xxxx(legacySchema, modelBuilder);
        }

        // A sync point is stored through the SyncEntityBase model and read back; in the legacy schema the
        // ids are stored as text and the dates as ticks.
        [Fact]
        public void SyncPointIsStoredAndReadInTheLegacySchema()
        {
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var id = Guid.NewGuid();
            var brainId = Guid.NewGuid();
            var when = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);

            using (var db = new SyncPointDatabase(connection, true))
            {
                db.Database.EnsureCreated();
                db.SyncPoints.Add(_xx__xxxx___xxxxx_____x.____x_x_x_x__x_x_xxx__x(id, brainId, when));
                db.SaveChanges();
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT typeof(Id), typeof(BrainId), SyncPointDateTime FROM SyncPoints";
                using var reader = command.ExecuteReader();
                Assert.True(reader.Read());
                Assert.Equal("text", reader.GetString(0));
                Assert.Equal("text", reader.GetString(1));
                Assert.Equal(when.Ticks, reader.GetInt64(2));
            }

            using (var db = new SyncPointDatabase(connection, true))
            {
                var stored = db.SyncPoints.Single();
                Assert.Equal(id, stored.Id);
                Assert.Equal(brainId, stored.BrainId);
                Assert.Equal(id, stored.SyncReceivedId);
                Assert.Equal(when.Ticks, stored._x_x_x__xxxx_xxx_xxxxx.Ticks);
                Assert.Equal(when.Ticks, stored.CreationDateTime.Ticks);
            }
        }
            // A brain database holding only the attachments, configured by the entity itself.
        class AttachmentDatabase : DbContext
        {
            readonly SqliteConnection connection;

            public AttachmentDatabase(SqliteConnection connection) => this.connection = connection;

            public DbSet<Attachment> Attachments => Set<Attachment>();

            protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);

            protected override void OnModelCreating(ModelBuilder modelBuilder) => Attachment.Configure(true, modelBuilder);
        }

        // A file attached to a thought is stored and read back: the source id as text, the file's date as
        // ticks; an external location written with backslashes asks to be normalized.
        [Fact]
        public void AttachmentAddedToAThoughtIsStoredAndRead()
        {
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var thoughtId = Guid.NewGuid();
            var fileDate = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            var attachment = new Attachment(Guid.NewGuid(), thoughtId, Attachment.SourceKind.Thought, "plan.pdf",
                @"docs\plan.pdf", 1234, fileDate, AttachmentType.ExternalFile, 1.0);

            using (var db = new AttachmentDatabase(connection))
            {
                db.Database.EnsureCreated();
                db.Attachments.Add(attachment);
                db.SaveChanges();
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT typeof(SourceId), FileModificationDateTime FROM Attachments";
                using var reader = command.ExecuteReader();
                Assert.True(reader.Read());
                Assert.Equal("text", reader.GetString(0));
                Assert.Equal(fileDate.Ticks, reader.GetInt64(1));
            }

            using (var db = new AttachmentDatabase(connection))
            {
                var stored = db.Attachments.Single();
                Assert.Equal(attachment.Id, stored.Id);
                Assert.Equal(thoughtId, stored.SourceId);
                Assert.Equal(Attachment.SourceKind.Thought, stored.SourceType);
                Assert.True(stored.HasContent);
                Assert.False(stored.IsBrainAttachment);
                Assert.Equal(System.IO.Path.DirectorySeparatorChar != '\\', stored.NeedsLocationNormalization());
            }
        }
    }
}
