/*
 * Maps a row in the BrainAutoSync table that holds a per-user, per-brain automatic sync flag.
 * ConfigureModel applies the base mapping and, when requested, stores BrainId and UserId as
 * strings, while AutoSync keeps its boolean mapping.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Client.Persistence;
using EntityBase = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Persistence.Entities;

[Table("BrainAutoSync")]
public sealed class BrainAutoSync : EntityBase
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entityBuilder = modelBuilder.Entity<BrainAutoSync>();
        EntityBase.ConfigureModel(useStringConversions, entityBuilder);

        if (useStringConversions)
        {
            entityBuilder.Property(entity => entity.BrainId).HasConversion<string>();
            entityBuilder.Property(entity => entity.UserId).HasConversion<string>();
        }
    }

    [Column("BrainId")]
    public Guid BrainId { get; set; }

    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("AutoSync")]
    public bool AutoSync { get; set; }
}
