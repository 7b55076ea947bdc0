/*
 * Stores one string payload per row in the Data column under a Guid Id; Configure only applies the
 * shared Id conversion, since there is no other Guid column.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_
{
    [Table("ClientSyncJobs")]
    public sealed class ClientSyncJob : IdEntity
    {
        [Column("Data")]
        public string Data { get; set; }

        public static void Configure(bool guidsAsStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<ClientSyncJob>(); 
            IdEntity.Configure(guidsAsStrings, entity); 
        }
    }
}
