/*
 * Stores a per-user, per-brain auto-sync flag in the BrainAutoSync table. ConfigureModel applies
 * the shared base setup and, when requested, stores both Guid keys as text. The class holds no
 * logic beyond its columns.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations.Schema;

using ISqliteDataModel = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Models;

[Table("BrainAutoSync")]
public sealed class BrainAutoSync : ISqliteDataModel
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<BrainAutoSync>();

        ISqliteDataModel.ConfigureModel(useStringConversions, entity);

        if (useStringConversions)
        {
            entity.Property(model => model.BrainId).HasConversion<string>();
            entity.Property(model => model.UserId).HasConversion<string>();
        }
    }

    [Column("BrainId")] public Guid BrainId { get; set; }
    [Column("UserId")] public Guid UserId { get; set; }
    [Column("AutoSync")] public bool AutoSync { get; set; }

    public BrainAutoSync()
    {
    }
}
