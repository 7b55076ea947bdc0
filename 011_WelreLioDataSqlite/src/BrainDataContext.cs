// Gap: SqliteBrainDataConnectionManager creates a brain's data context with (brain id, settings, flag,
// options setup), then counts its thoughts, purges what was deleted before a date, and creates its
// schema; the context, its settings and its thought rows are defined nowhere under these names (the
// core's copy, 014_WelreLio/src/_x__x__xx_______xxxxx__x/__x_x__x__x_x_x__xx_x_x_/__x__x_____x_x_xx_xx_x__.cs,
// stands under scrambled names and is not built). Members as called there; EF Core on SQLite.
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace WelreLio.Data.Sqlite
{
    public sealed class BrainDataSettings
    {
    }

    [Table("Thoughts")]
    public class BrainDataThought
    {
        public Guid Id { get; set; }
        public Guid BrainId { get; set; }
        public string Name { get; set; }
        public DateTime? DeletedDateTime { get; set; }
    }

    public sealed partial class BrainDataContext : DbContext
    {
        private readonly Guid _brainId;
        private readonly bool _convertDates;
        private readonly Action<DbContextOptionsBuilder> _configure;

        public BrainDataContext(Guid brainId, BrainDataSettings settings, bool convertDates, Action<DbContextOptionsBuilder> configure)
        {
            _brainId = brainId;
            _convertDates = convertDates;
            _configure = configure;
        }

        public DbSet<BrainDataThought> Thoughts { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            _configure(optionsBuilder);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            if (_convertDates)
            {
                modelBuilder.Entity<BrainDataThought>().Property(thought => thought.DeletedDateTime)
                    .HasConversion(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
            }
            // The attachments and links the client's brain logic reads and writes through this context
            // (010 Client/AttachmentSourceDirectoryVerifierGaps.cs), each configured as its entity class configures itself.
            WelreLio.Core.Model.Attachment.Configure(false, modelBuilder);
            WelreLio.Core.Model.Link.ConfigureModel(false, modelBuilder);
            // The brain settings and brain users the brain client's base writes and reads through this context (010
            // ___xxxx____x___x___xx_x_/BrainClientGaps.cs), configured as their entity classes configure themselves.
            WelreLio.Core.Model.BrainSetting.Configure(false, modelBuilder);
            WelreLio.Core.Model.BrainUser.Configure(false, modelBuilder);
        }

        public void CreateSchema()
        {
            Database.EnsureCreated();
        }

        public int CountThoughts()
        {
            return Thoughts.Count(thought => thought.BrainId == _brainId && thought.DeletedDateTime == null);
        }

        public void PurgeDeleted(DateTime before)
        {
            Thoughts.RemoveRange(Thoughts.Where(thought => thought.BrainId == _brainId && thought.DeletedDateTime < before));
            SaveChanges();
        }
    }
}
