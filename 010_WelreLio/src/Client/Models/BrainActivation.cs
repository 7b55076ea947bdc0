/*
 * Stores an access time for a user's brain in the BrainActivations table. ConfigureModel applies
 * the shared base setup. When string conversions are on, it stores both Guids as text and the
 * timestamp as ticks.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.ComponentModel.DataAnnotations.Schema;

using ISqliteDataModel = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Models;

[Table("BrainActivations")]
public sealed class BrainActivation : ISqliteDataModel
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<BrainActivation>();

        ISqliteDataModel.ConfigureModel(useStringConversions, entity);

        if (useStringConversions)
        {
            entity.Property(model => model.BrainId).HasConversion<string>();
            entity.Property(model => model.UserId).HasConversion<string>();
            // Stores Accessed as its Ticks count, 100-nanosecond intervals since
            // DateTime.MinValue, so stored values sort numerically. DateTimeKind is not kept.
            entity.Property(model => model.Accessed).HasConversion(new DateTimeToTicksConverter());
        }
    }

    [Column("BrainId")] public Guid BrainId { get; set; }
    [Column("UserId")] public Guid UserId { get; set; }

    [Column("Accessed")] public DateTime Accessed { get; set; }

    public BrainActivation()
    {
    }
}
