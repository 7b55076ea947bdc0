/*
 * Records, per brain and user, whether automatic syncing is on, in the BrainAutoSync table.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

#pragma warning disable 8618
#pragma warning disable 8632
#pragma warning disable 1591

using DbEntity = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.ClientServerPrototype.Data;

[Table("BrainAutoSync")]
public sealed class BrainAutoSync : DbEntity
{
    /// <summary>
    /// Applies the shared base setup, then stores BrainId and UserId as text when applyConversions
    /// is true; when it is false they keep the provider's default Guid mapping.
    /// </summary>
    public static void Configure(bool         applyConversions,
                                 ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<BrainAutoSync>();
        DbEntity.Configure<BrainAutoSync>(applyConversions,
                                          entity);
        if (applyConversions)
        {
            entity.Property(e => e.BrainId)
                  .HasConversion<string>();
            entity.Property(e => e.UserId)
                  .HasConversion<string>();
        }
    }

    [Column("BrainId")]
    public Guid BrainId { get; set; }

    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("AutoSync")]
    public bool AutoSync { get; set; }
}
