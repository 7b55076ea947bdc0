/*
 * Saves a client sync job as one opaque text payload in the Data column, keyed by the shared Guid
 * Id. BuildModel registers the entity and applies only the base SQLite Id conversion.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Client.Model
{
    [Table("ClientSyncJobs")]
    public sealed class PersistedClientSyncJob : EntityBase
    {
        public static new void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityTypeBuilder = modelBuilder.Entity<PersistedClientSyncJob>();
            BuildModel(isSqlite, entityTypeBuilder);
        }

        [Column("Data")]
        public string Data { get; set; }
    }
}
