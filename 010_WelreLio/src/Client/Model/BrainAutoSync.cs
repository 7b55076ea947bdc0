/*
 * Holds a per-user, per-brain auto-sync flag in the BrainAutoSync table. On SQLite the two Guid
 * keys are converted to text alongside the base Id conversion, while the bool column uses the
 * default mapping.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Client.Model
{
    [Table("BrainAutoSync")]
    public sealed class BrainAutoSync : EntityBase
    {
        public static new void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityTypeBuilder = modelBuilder.Entity<BrainAutoSync>();
            BuildModel(isSqlite, entityTypeBuilder);

            if (isSqlite)
            {
                entityTypeBuilder.Property(m => m.BrainId)
                                 .HasConversion<String>();
                entityTypeBuilder.Property(m => m.UserId)
                                 .HasConversion<String>();
            }
        }

        [Column("BrainId")] public Guid BrainId { get; set; }

        [Column("UserId")] public Guid UserId { get; set; }

        [Column("AutoSync")] public bool AutoSync { get; set; }
    }
}
