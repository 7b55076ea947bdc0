/*
 * Maps a brain the user can reach to the internal Brains table, holding its state enum, a
 * free-form state context string, the time of the last index integrity check and a pending index
 * state string. Configure only applies the shared base setup, so applyConversions adds nothing of
 * its own here.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.Brains;
using WelreLio.Core.Enums;

#pragma warning disable 1591
#pragma warning disable 8618
#pragma warning disable 8632

using DbEntity = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.ClientServerPrototype.Data;

///     <remarks>
///         This table is used to track all of the Brains that the user has access to.
///     </remarks>
[Table("Brains")]
internal sealed class Brain : DbEntity
{
    public static void Configure(bool         applyConversions,
                                 ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<Brain>();
        DbEntity.Configure<Brain>(applyConversions,
                                  entity);
    }

    [Column("BrainState")]
    public BrainState BrainState { get; set; }

    [Column("BrainStateContext")]
    public string BrainStateContext { get; set; }

    /// <summary>
    /// Nullable, so a row can exist with no check time recorded.
    /// </summary>
    [Column("LastIndexIntegrityCheck")]
    public DateTime? LastIndexIntegrityCheck { get; set; }

    [Column("PendingBrainIndexState")]
    public string PendingBrainIndexState { get; set; }
}
