using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace WelreLio.Storage.Entities
{
    [Table("ClientSyncJobs")]
    public sealed class ClientSyncJob : EntityBase
    {
        /// <summary>
        /// Adds entity configuration to the model builder.
        /// </summary>
        /// <param name="modelBuilder">The <see cref="ModelBuilder"/> instance to configure.</param>
        public static void Configure(bool storeGuidsAsStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<ClientSyncJob>();

            Configure<ClientSyncJob>(storeGuidsAsStrings, entity);
        }

        [Column("Data")]
        public string Data { get; set; }
    }
}
