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

        public DateTime CreationDateTime { get; set; }

        public ModificationType ModType { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }
    }
}
