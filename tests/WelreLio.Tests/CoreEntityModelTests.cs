using System;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.Model;
using Xunit;
using LinkKind = WelreLio.Core.Enums.LinkKind;

namespace WelreLio.Tests
{
    public class CoreEntityModelTests
    {
        // A brain database holding only the links, configured by the entity itself.
        class LinkDatabase : DbContext
        {
            readonly SqliteConnection connection;

            public LinkDatabase(SqliteConnection connection) => this.connection = connection;

            public DbSet<Link> Links => Set<Link>();

            protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);

            protected override void OnModelCreating(ModelBuilder modelBuilder) => Link.ConfigureModel(true, modelBuilder);
        }

        // A link between two thoughts is stored and read back: with string ids the thought ids are text,
        // its colour goes through the ARGB column, and its thickness and direction stay unset (-1).
        [Fact]
        public void LinkBetweenTwoThoughtsIsStoredAndRead()
        {
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var link = Link.CreateNew();
            link.BrainId = Guid.NewGuid();
            link.ThoughtIdA = Guid.NewGuid();
            link.ThoughtIdB = Guid.NewGuid();
            link.Relation = LinkRelation.Child;
            link.Name = "leads to";
            link.LinkColor = WelreLio.Graphics.ArgbColor.FromArgb(255, 10, 20, 30);

            using (var db = new LinkDatabase(connection))
            {
                db.Database.EnsureCreated();
                db.Links.Add(link);
                db.SaveChanges();
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT typeof(ThoughtIdA), typeof(ThoughtIdB), Color FROM Links";
                using var reader = command.ExecuteReader();
                Assert.True(reader.Read());
                Assert.Equal("text", reader.GetString(0));
                Assert.Equal("text", reader.GetString(1));
                Assert.Equal(WelreLio.Graphics.ArgbColor.FromArgb(255, 10, 20, 30).ToArgb(), reader.GetInt32(2));
            }

            using (var db = new LinkDatabase(connection))
            {
                var stored = db.Links.Single();
                Assert.Equal(link.Id, stored.Id);
                Assert.Equal(link.ThoughtIdA, stored.ThoughtIdA);
                Assert.Equal(link.ThoughtIdB, stored.ThoughtIdB);
                Assert.Equal(LinkKind.Parent, stored.Kind);
                Assert.Equal(LinkRelation.Child, stored.Relation);
                Assert.Equal("leads to", stored.Name);
                Assert.Equal((byte)20, stored.LinkColor.Value.G);
                Assert.Equal(-1, stored.Thickness);
                Assert.False(Link.IsArrowAtParent(stored.Direction));
                Assert.Equal(LinkRelation.Parent, Link.GetReverseRelation(stored.Relation));
            }
        }
        // A brain database holding the thoughts, configured by the entity itself.
        class ThoughtDatabase : DbContext
        {
            readonly SqliteConnection connection;

            public ThoughtDatabase(SqliteConnection connection) => this.connection = connection;

            public DbSet<Thought> Thoughts => Set<Thought>();

            protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);

            protected override void OnModelCreating(ModelBuilder modelBuilder) => Thought.ConfigureModel(true, modelBuilder);
        }

        // A thought is stored and read back: in the legacy schema its type id is text and its forgotten date ticks;
        // its colours and icon go through their columns, and its search name is the normalized name.
        [Fact]
        public void ThoughtIsStoredAndRead()
        {
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var thought = Thought.Create("  Project Plan ");
            thought.BrainId = Guid.NewGuid();
            thought.TypeId = Guid.NewGuid();
            thought.Kind = ThoughtKind.Normal;
            thought.Label = "draft";
            thought.ForgottenDateTime = new DateTime(2026, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            thought.ForegroundColor = WelreLio.Visuals.ColorValue.FromArgb(0x112233);
            thought.IconInfo = new WelreLio.Core.Entities.ThoughtIcons.IconInfo(thought.Id + "/icon.png");

            using (var db = new ThoughtDatabase(connection))
            {
                db.Database.EnsureCreated();
                db.Thoughts.Add(thought);
                db.SaveChanges();
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT typeof(TypeId), ForgottenDateTime, ForegroundColor, BackgroundColor FROM Thoughts";
                using var reader = command.ExecuteReader();
                Assert.True(reader.Read());
                Assert.Equal("text", reader.GetString(0));
                Assert.Equal(thought.ForgottenDateTime.Value.Ticks, reader.GetInt64(1));
                Assert.Equal(0x112233, reader.GetInt32(2));
                Assert.True(reader.IsDBNull(3));
            }

            using (var db = new ThoughtDatabase(connection))
            {
                var stored = db.Thoughts.Single();
                Assert.Equal(thought.Id, stored.Id);
                Assert.Equal(thought.TypeId, stored.TypeId);
                Assert.Equal(ThoughtKind.Normal, stored.Kind);
                Assert.Equal("draft", stored.Label);
                Assert.Equal(0x112233, stored.ForegroundColor.Value.ToArgb());
                Assert.Null(stored.BackgroundColor);
                Assert.Equal(WelreLio.Core.Entities.IconKind.Custom, stored.IconInfo.Kind);
                Assert.True(stored.HasImageOrIcon());
                Assert.Equal("project plan", stored.NameForSearch);
                Assert.Equal(Attachment.SourceKind.Thought, stored.SourceType);
            }
        }
        // A deleted entity leaves a tombstone that names its kind: a thought's and a link's, stored and read back.
        [Fact]
        public void DeletedThoughtAndLinkLeaveTombstones()
        {
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var thought = Thought.Create("gone");
            thought.BrainId = Guid.NewGuid();
            var link = Link.CreateNew();
            link.BrainId = thought.BrainId;

            using (var db = new TombstoneDatabase(connection))
            {
                db.Database.EnsureCreated();
                db.Tombstones.Add(Tombstone.Create(thought));
                db.Tombstones.Add(Tombstone.Create(link));
                db.SaveChanges();
            }

            using (var db = new TombstoneDatabase(connection))
            {
                Assert.Equal(Tombstone.EntityType.Thought, db.Tombstones.Single(t => t.Id == thought.Id).Type);
                Assert.Equal(Tombstone.EntityType.Link, db.Tombstones.Single(t => t.Id == link.Id).Type);
                Assert.All(db.Tombstones, t => Assert.Equal(thought.BrainId, t.BrainId));
            }
        }

        class TombstoneDatabase : DbContext
        {
            readonly SqliteConnection connection;

            public TombstoneDatabase(SqliteConnection connection) => this.connection = connection;

            public DbSet<Tombstone> Tombstones => Set<Tombstone>();

            protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);

            protected override void OnModelCreating(ModelBuilder modelBuilder) => Tombstone.ConfigureModel(true, modelBuilder);
        }
    

        // A brain's setting is stored under an id made of the brain and the key, and the key is found
        // again from the stored row alone; the same key in another brain is another row.
        [Fact]
        public void BrainSettingIsStoredAndItsKeyFoundAgain()
        {
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var brainId = Guid.NewGuid();
            var setting = BrainSetting.Create(brainId, BrainSettingKey.Plex_Color_LinkNormal);
            setting.Value = "#FF102030";

            using (var db = new BrainSettingDatabase(connection))
            {
                db.Database.EnsureCreated();
                db.Settings.Add(setting);
                db.Settings.Add(BrainSetting.Create(Guid.NewGuid(), BrainSettingKey.Plex_Color_LinkNormal));
                db.SaveChanges();
            }

            using (var db = new BrainSettingDatabase(connection))
            {
                var stored = db.Settings.Single(s => s.Id == BrainSetting.GetSettingId(brainId, BrainSettingKey.Plex_Color_LinkNormal));
                Assert.Equal(BrainSettingKey.Plex_Color_LinkNormal, stored.GetKey());
                Assert.Equal("#FF102030", stored.Value);
                Assert.Equal(2, db.Settings.Count());
            }
        }

        class BrainSettingDatabase : DbContext
        {
            readonly SqliteConnection connection;

            public BrainSettingDatabase(SqliteConnection connection) => this.connection = connection;

            public DbSet<BrainSetting> Settings => Set<BrainSetting>();

            protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);

            protected override void OnModelCreating(ModelBuilder modelBuilder) => BrainSetting.Configure(true, modelBuilder);
        }
    

        // A brain's user is stored in the brain database (ids as text with string guids) and read back equal.
        [Fact]
        public void BrainUserIsStoredAndReadBackEqual()
        {
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var user = WelreLio.Core.Model.BrainUser.Create(Guid.NewGuid(), Guid.NewGuid(), "ann@example.org", "ann", "Ann", "Lee", null);

            using (var db = new BrainUserDatabase(connection))
            {
                db.Database.EnsureCreated();
                db.Users.Add(user);
                db.SaveChanges();
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT typeof(UserId) FROM BrainUsers";
                Assert.Equal("text", command.ExecuteScalar());
            }

            using (var db = new BrainUserDatabase(connection))
            {
                var stored = db.Users.Single();
                Assert.True(user.Equals(stored));
                Assert.Null(stored.OrganizationId);
            }
        }

        class BrainUserDatabase : DbContext
        {
            readonly SqliteConnection connection;

            public BrainUserDatabase(SqliteConnection connection) => this.connection = connection;

            public DbSet<WelreLio.Core.Model.BrainUser> Users => Set<WelreLio.Core.Model.BrainUser>();

            protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);

            protected override void OnModelCreating(ModelBuilder modelBuilder) => WelreLio.Core.Model.BrainUser.Configure(true, modelBuilder);
        }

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

            protected override void OnModelCreating(ModelBuilder modelBuilder) => _xx__xxxx___xxxxx_____x.ConfigureModel(legacySchema, modelBuilder);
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
                db.SyncPoints.Add(_xx__xxxx___xxxxx_____x.Create(id, brainId, when));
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
                Assert.Equal(when.Ticks, stored.SyncPointDateTime.Ticks);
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
