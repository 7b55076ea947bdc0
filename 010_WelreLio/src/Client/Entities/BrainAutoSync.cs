/*
 * Holds one AutoSync flag per user and brain in the BrainAutoSync table. Configure adds the base
 * entity setup and, when convertToStrings is set, stores BrainId and UserId as strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using EntityBase = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.Client.Entities
{
    /// <summary>
    /// Represents information about whether a user is automatically syncing with a specific brain
    /// </summary>
    [Table("BrainAutoSync")]
    public sealed class BrainAutoSync : EntityBase
    {
        public static void Configure(bool convertToStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainAutoSync>();
            EntityBase.Configure(convertToStrings, entity);
            if (convertToStrings)
            {
                entity.Property(x => x.BrainId).HasConversion<string>();
                entity.Property(x => x.UserId).HasConversion<string>();
            }
        }

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// A plain boolean column, so it is false unless set.
        /// </summary>
        [Column("AutoSync")]
        public bool AutoSync { get; set; }
    }
}
