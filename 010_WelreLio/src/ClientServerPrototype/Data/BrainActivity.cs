using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 8618
#pragma warning disable 8632
#pragma warning disable 1591

namespace WelreLio.ClientServerPrototype.Data;

///     <remarks>
///         This table is used to track all of the brains that have been accessed in the client.
///         It is to be used for both determining when a sync was performed for a given brain
///         as well as tracking an actively used brain list.
///     </remarks>
[Table("BrainActivations")]
public sealed class BrainActivity : DbEntity
{
    public static void Configure(bool         applyConversions,
                                 ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<BrainActivity>();
        DbEntity.Configure<BrainActivity>(applyConversions,
                                          entity);
        if (applyConversions)
        {
            entity.Property(e => e.BrainId)
                  .HasConversion<string>();

            entity.Property(e => e.UserId)
                  .HasConversion<string>();

            entity.Property(e => e.Accessed)
                  .HasConversion<long>(new
                                           DateTimeToTicksConverter());
        }
    }

    [Column("BrainId")]
    public Guid BrainId { get; set; }

    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("Accessed")]
    public DateTime Accessed { get; set; }
}
