// The context's other half (the former ThoughtStore, same namespace, the same sealed partial IDisposable class with
// Query<T>) names the modification entity ModificationLogEntry and a field's value FieldValue: the built
// Modification below and WelreLio.FieldInstance (a field definition's value on a source).
global using ModificationLogEntry = WelreLio.Core.Model.Modification;
global using FieldValue = WelreLio.FieldInstance;
// Gap: BrainContext.cs queries the brain's thoughts and their modifications through EF Core (Query<T>, and Dispose
// as an IDisposable); the context's DbContext half is defined nowhere, nor the modification entity of WelreLio.Core.Model
// that it reads (its source, kind, extra id and creation time; the kinds numbered as ModificationLog.ModType numbers
// them). Members as BrainContext calls them.
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace WelreLio.Core.Data
{
    // The context holds its EF Core session rather than deriving from DbContext: BrainContext.cs names the model's types
    // as Model.Thought and Model.Modification, which DbContext.Model would hide.
    public sealed partial class BrainContext
    {
        private readonly BrainDbContext _db;

        public BrainContext(DbContextOptions<BrainDbContext> options)
        {
            _db = new BrainDbContext(options);
        }

        // A brain database is one SQLite file.
        public BrainContext(string databasePath)
            : this(new DbContextOptionsBuilder<BrainDbContext>().UseSqlite("Data Source=" + databasePath).Options)
        {
        }

        public IQueryable<T> Query<T>() where T : class => _db.Set<T>();

        public void Dispose() => _db.Dispose();

        public sealed class BrainDbContext : DbContext
        {
            public BrainDbContext(DbContextOptions<BrainDbContext> options)
                : base(options)
            {
            }

            protected override void OnModelCreating(ModelBuilder modelBuilder)
            {
                modelBuilder.Entity<WelreLio.Core.Model.Thought>();
                modelBuilder.Entity<WelreLio.Core.Model.Modification>().HasIndex(modification => modification.SourceId);
                // The links, attachments and field values the context's queries read (its other half, the former
                // ThoughtStore), each configured as its own entity class configures itself.
                WelreLio.Core.Model.Link.ConfigureModel(false, modelBuilder);
                WelreLio.Core.Model.Attachment.Configure(false, modelBuilder);
                WelreLio.FieldInstance.Configure(false, modelBuilder);
                // FieldInstance marks both its definition and its source as [Key]: one value a source and definition.
                modelBuilder.Entity<WelreLio.FieldInstance>().HasKey(value => new { value.FieldDefinitionId, value.SourceId });
            }
        }
    }
}

namespace WelreLio.Core.Model
{
    public class Modification
    {
        public enum ModificationType
        {
            Created = 101,
            Deleted = 102,
            ChangedName = 103,
        }

        public Guid Id { get; set; }

        public Guid SourceId { get; set; }

        public Guid ExtraAId { get; set; }

        // The second extra id and the modification time, as the context's log queries read them
        // (GetModifications, GetModificationsOf).
        public Guid ExtraBId { get; set; }

        public DateTime CreationDateTime { get; set; }

        public DateTime ModificationDateTime { get; set; }

        public ModificationType ModType { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }
    }
}

namespace WelreLio.Core.Model
{
    // Gap: the thought filter of the context's ApplyFilter, declared nowhere; its members as the filter names them.
    public enum ThoughtFilter
    {
        OnlyNotForgotten,
        OnlyForgotten,
        Types,
        Tags,
    }
}
