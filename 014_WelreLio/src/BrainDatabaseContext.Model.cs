// Gap: BrainDatabaseContext.cs queries its sets of BrainNeuron (thoughts) and BrainNeuronJournal (their change
// journal) through EF Core; the context's DbContext half and the two entities are defined nowhere. Members as called there.
using System;
using Microsoft.EntityFrameworkCore;

namespace WelreLio
{
    public sealed partial class BrainDatabaseContext : DbContext
    {
        public BrainDatabaseContext(DbContextOptions<BrainDatabaseContext> options)
            : base(options)
        {
        }

        // A brain database is one SQLite file.
        public BrainDatabaseContext(string databasePath)
            : this(new DbContextOptionsBuilder<BrainDatabaseContext>().UseSqlite("Data Source=" + databasePath).Options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<BrainNeuron>().HasIndex(u => u.Name);
            modelBuilder.Entity<BrainNeuronJournal>().HasIndex(u => u.SourceId);
        }
    }

    public enum BrainNeuronACType
    {
        Normal = 0,
        Ignore = 1,
    }

    public class BrainNeuron
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int ACType { get; set; }
        public DateTime? ForgottenDateTime { get; set; }
    }

    public class BrainNeuronJournal
    {
        public enum JColumns
        {
            Created,
            ChangedName,
            Deleted,
        }

        public Guid Id { get; set; }
        public Guid SourceId { get; set; }
        public Guid? ExtraAId { get; set; }
        public DateTime CreationDateTime { get; set; }
        public JColumns ModType { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
