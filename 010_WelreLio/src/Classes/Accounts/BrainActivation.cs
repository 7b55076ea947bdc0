/*
 * Records when a user accessed a brain, as an EF Core entity. On SQLite the Guid ids are stored as
 * text and Accessed is stored as a tick count.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using KC.Models;

namespace WelreLio.Classes.Accounts
{
    [Table("BrainActivations")]
    public sealed class BrainActivation : _Root_WelreLioObject
    {
        public static void OnModelCreatingFor_ModelObject(bool isSQLite, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainActivation>();
            _Root_WelreLioObject.ConfigureModel(isSQLite, entity);

            if (isSQLite)
            {
                entity.Property(x => x.BrainId).HasConversion<string>();
                entity.Property(x => x.UserId).HasConversion<string>();
                // Ticks are stored as a 64-bit integer, so ordering and range comparisons on
                // Accessed work numerically in SQLite. The DateTimeKind is not kept in the stored
                // value.
                entity.Property(x => x.Accessed).HasConversion<long>(new DateTimeToTicksConverter());
            }
        }

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("Accessed")]
        public DateTime Accessed { get; set; }
    }
}
