using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using EntityBase = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.Client.Entities
{
    [Table("BrainActivations")]
    public sealed class BrainActivation : EntityBase
    {
        public static void Configure(bool convertToStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainActivation>();
            EntityBase.Configure(convertToStrings, entity);
            if (convertToStrings)
            {
                entity.Property(x => x.BrainId).HasConversion<string>();
                entity.Property(x => x.UserId).HasConversion<string>();
                entity.Property(x => x.Accessed).HasConversion(new DateTimeToTicksConverter());
            }
        }

        /// <summary>
        /// The unique ID of welrelio the user has accessed
        /// </summary>
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        /// <summary>
        /// The unique ID of the user that created the activation
        /// </summary>
        [Column("UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// When welrelio was accessed by the user that created the activation
        /// </summary>
        [Column("Accessed")]
        public DateTime Accessed { get; set; }
    }
}
