/*
 * Maps a row of the ClientSyncJobs table that holds one job's Data as text; ConfigureModel only
 * registers the entity and applies the shared Id conversion from EntityBase.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Client.Database
{
    [Table("ClientSyncJobs")]
    public sealed class ClientSyncJob : EntityBase
    {
        [Column("Data")]
        public string Data { get; set; }

        public static void ConfigureModel(bool useStringGuids, ModelBuilder modelBuilder)
        {
            EntityTypeBuilder<ClientSyncJob> builder = modelBuilder.Entity<ClientSyncJob>();

            EntityBase.ConfigureModel(useStringGuids, builder);
        }
    }
}
