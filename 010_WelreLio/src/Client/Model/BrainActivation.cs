/*
 * Records when a user accessed a brain. BuildModel applies the shared Id conversion, then on
 * SQLite stores the brain and user Guids as text and the Accessed timestamp as ticks.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using WelreLio.Core.Data;

namespace WelreLio.Client.Model
{
    [Table("BrainActivations")]
    public sealed class BrainActivation : EntityBase
    {
        public static new void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityTypeBuilder = modelBuilder.Entity<BrainActivation>();
            BuildModel(isSqlite, entityTypeBuilder);

            if (isSqlite)
            {
                entityTypeBuilder.Property(m => m.BrainId)
                                 .HasConversion<String>();
                entityTypeBuilder.Property(m => m.UserId)
                                 .HasConversion<String>();

                // Ticks are a long count of 100-nanosecond intervals, so stored values sort
                // numerically in time order. The conversion does not keep DateTime.Kind, so a UTC
                // value reads back as Unspecified.
                entityTypeBuilder.Property(m => m.Accessed)
                                 .HasConversion(new DateTimeToTicksConverter());
            }
        }

        [Column("BrainId")]  public Guid     BrainId  { get; set; }
        [Column("UserId")]   public Guid     UserId   { get; set; }
        [Column("Accessed")] public DateTime Accessed { get; set; }
    }
}
