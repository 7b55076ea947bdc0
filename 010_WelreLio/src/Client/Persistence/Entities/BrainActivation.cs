/*
 * Maps a row in the BrainActivations table that records when a user accessed a brain. When string
 * conversions are requested, both Guids are stored as text and Accessed is stored as a tick count.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Client.Persistence;
using EntityBase = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Persistence.Entities;

[Table("BrainActivations")]
public sealed class BrainActivation : EntityBase
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entityBuilder = modelBuilder.Entity<BrainActivation>();
        EntityBase.ConfigureModel(useStringConversions, entityBuilder);

        if (useStringConversions)
        {
            entityBuilder.Property(entity => entity.BrainId).HasConversion<string>();
            entityBuilder.Property(entity => entity.UserId).HasConversion<string>();
            // DateTimeToTicksConverter stores DateTime.Ticks as a long value, so the DateTimeKind
            // of Accessed is not kept in the column.
            entityBuilder.Property(entity => entity.Accessed).HasConversion(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
        }
    }

    [Column("BrainId")]
    public Guid BrainId { get; set; }

    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("Accessed")]
    public DateTime Accessed { get; set; }
}
