/*
 * Stores one AutoSync flag for each brain and user pair in the BrainAutoSync table. Configure
 * applies the shared EntityBase setup and, when asked, stores both Guid columns as strings. The
 * boolean column keeps its default mapping.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

using DataEntity = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.Cloud.Data
{
    [Table("BrainAutoSync")]
    public sealed class BrainAutoSync : DataEntity
    {
        public static void Configure(bool useValueConversions,
          Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entityBuilder = modelBuilder.Entity<BrainAutoSync>();
            DataEntity.Configure<BrainAutoSync>(useValueConversions, entityBuilder);
            // Only BrainId and UserId are converted; AutoSync is never part of the string
            // conversion.
            if (useValueConversions)
            {
                entityBuilder.Property(item => item.BrainId)
                  .HasConversion<string>();
                entityBuilder.Property(item => item.UserId)
                  .HasConversion<string>();
            }
        }

        /// <summary>
        /// WelreLio ID of welrelio we are syncing
        /// </summary>
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("AutoSync")]
        public bool AutoSync { get; set; }
    }
}
