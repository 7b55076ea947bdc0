using System;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    // The brain context's queries over a brain database on SQLite: the links between two thoughts either way, the
    // children of a type (its type links pointing at it), the modification log of a source with or without the entries
    // that name it as an extra, a source's name at a point in time, and the attachments of one kind at one place.
    public class CoreBrainQueriesTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), "core12-brain-" + Guid.NewGuid() + ".db");
        private readonly DbContextOptions<BrainContext.BrainDbContext> _options;

        public CoreBrainQueriesTests()
        {
            _options = new DbContextOptionsBuilder<BrainContext.BrainDbContext>().UseSqlite("Data Source=" + _path).Options;
            using var db = new BrainContext.BrainDbContext(_options);
            db.Database.EnsureCreated();
        }

        public void Dispose()
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(_path);
        }

        private static Link NewLink(Guid a, Guid b, LinkMeaning meaning) =>
            new Link { Id = Guid.NewGuid(), ThoughtIdA = a, ThoughtIdB = b, Meaning = meaning };

        [Fact]
        public void Links_AreFoundBetweenTwoThoughts_AndTypeChildrenByTheirTypeLinks()
        {
            Guid type = Guid.NewGuid(), a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid();
            using (var db = new BrainContext.BrainDbContext(_options))
            {
                db.AddRange(NewLink(a, b, LinkMeaning.Normal), NewLink(b, a, LinkMeaning.Jump), NewLink(a, c, LinkMeaning.Normal),
                    NewLink(c, type, LinkMeaning.TypeOf), NewLink(a, type, LinkMeaning.SuperType), NewLink(b, type, LinkMeaning.TagOf));
                db.SaveChanges();
            }

            using var context = new BrainContext(_options);
            Assert.Equal(2, context.GetLinksBetween(a, b).Count);
            Assert.Equal(b, context.GetLink(a, b).ThoughtIdB);
            Assert.Null(context.GetLink(b, c));
            Assert.Equal(new[] { a, c }.OrderBy(id => id), context.GetChildren(type, ThoughtKind.Type).Select(link => link.ThoughtIdA).OrderBy(id => id));
            Assert.Equal(b, Assert.Single(context.GetChildren(type, ThoughtKind.Tag)).ThoughtIdA);
        }

        [Fact]
        public void ModificationLog_OfASource_NewestFirst_WithExtrasOnlyWhenAsked()
        {
            Guid source = Guid.NewGuid();
            var t0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            using (var db = new BrainContext.BrainDbContext(_options))
            {
                db.AddRange(
                    new Modification { Id = Guid.NewGuid(), SourceId = source, CreationDateTime = t0, NewValue = "first" },
                    new Modification { Id = Guid.NewGuid(), SourceId = source, CreationDateTime = t0.AddDays(2), NewValue = "second" },
                    new Modification { Id = Guid.NewGuid(), SourceId = Guid.NewGuid(), ExtraBId = source, CreationDateTime = t0.AddDays(1), NewValue = "linked" });
                db.SaveChanges();
            }

            using var context = new BrainContext(_options);
            Assert.Equal(new[] { "second", "first" }, context.GetModificationsOf(source, -1, false).Select(entry => entry.NewValue));
            Assert.Equal(new[] { "second", "linked", "first" }, context.GetModificationsOf(source, -1, true).Select(entry => entry.NewValue));
            Assert.Equal("second", Assert.Single(context.GetModificationsOf(source, 1, true)).NewValue);
        }

        // A source's name at a point in time is the new value of its latest name change up to then; later changes
        // do not count, and a source without changes has no name.
        [Fact]
        public void GetNameAt_TakesTheLatestNameChangeUpToThatTime()
        {
            Guid source = Guid.NewGuid();
            DateTime t0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            using (var db = new BrainContext.BrainDbContext(_options))
            {
                db.Add(new Modification { Id = Guid.NewGuid(), SourceId = source, CreationDateTime = t0, ModType = Modification.ModificationType.Created, NewValue = "first" });
                db.Add(new Modification { Id = Guid.NewGuid(), SourceId = source, CreationDateTime = t0.AddDays(1), ModType = Modification.ModificationType.ChangedName, OldValue = "first", NewValue = "second" });
                db.Add(new Modification { Id = Guid.NewGuid(), SourceId = source, CreationDateTime = t0.AddDays(3), ModType = Modification.ModificationType.ChangedName, OldValue = "second", NewValue = "third" });
                db.SaveChanges();
            }

            using var context = new BrainContext(_options);
            Assert.Equal("second", context.GetNameAt(source, t0.AddDays(2)));
            Assert.Equal("first", context.GetNameAt(source, t0));
            Assert.Null(context.GetNameAt(Guid.NewGuid(), t0.AddDays(5)));
        }

        [Fact]
        public void Attachments_OfOneKindAtOnePlace()
        {
            using (var db = new BrainContext.BrainDbContext(_options))
            {
                db.AddRange(
                    new Attachment { Id = Guid.NewGuid(), Type = AttachmentType.ExternalFile, Location = "/docs/a.pdf", Name = "a" },
                    new Attachment { Id = Guid.NewGuid(), Type = AttachmentType.ExternalFile, Location = "/docs/b.pdf", Name = "b" },
                    new Attachment { Id = Guid.NewGuid(), Type = AttachmentType.InternalFile, Location = "/docs/a.pdf", Name = "c" });
                db.SaveChanges();
            }

            using var context = new BrainContext(_options);
            Assert.Equal("a", Assert.Single(context.GetAttachments(AttachmentType.ExternalFile, "/docs/a.pdf")).Name);
        }
    }
}
