using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

using DataEntity = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.Cloud.Data
{
    /// <summary>
    /// Table to register who accessed a brain and when.
    /// </summary>
    [Table("BrainActivations")]
    public sealed class BrainActivation : DataEntity
    {
        public static void Configure(bool useValueConversions,
          Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entityBuilder = modelBuilder.Entity<BrainActivation>();
            DataEntity.Configure<BrainActivation>(useValueConversions, entityBuilder);
            if (useValueConversions)
            {
                entityBuilder.Property(item => item.BrainId)
                  .HasConversion<string>();
                entityBuilder.Property(item => item.UserId)
                  .HasConversion<string>();
                entityBuilder
                    .Property(item => item.Accessed)
                    .HasConversion<long>(
                        new DateTimeToTicksConverter());
            }
        }

        /// <summary>
        /// WelreLio ID of the parent Brain
        /// </summary>
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// The last time this brain was accessed by this user.
        /// </summary>
        [Column("Accessed")]
        public DateTime Accessed { get; set; }
    }
}
