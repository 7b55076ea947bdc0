/*
 * Maps a row in the Brains table that holds a brain's state, a free-form state context string, the
 * time of its last index integrity check and an optional pending index state. ConfigureModel only
 * applies the shared base mapping, since the class adds no Guid columns that need string
 * conversion.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Client.Persistence;
using WelreLio.Common.Brains;
using EntityBase = WelreLio.Client.Model.EntityBase;
using BrainState = WelreLio.Core.Enums.BrainState;

namespace WelreLio.Client.Persistence.Entities;

[Table("Brains")]
internal sealed class Brain : EntityBase
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entityBuilder = modelBuilder.Entity<Brain>();
        EntityBase.BuildModel(useStringConversions, entityBuilder);
    }

    [Column("BrainState")]
    public BrainState BrainState { get; set; }

    [Column("BrainStateContext")]
    public string BrainStateContext { get; set; }

    [Column("LastIndexIntegrityCheck")]
    public DateTime? LastIndexIntegrityCheck { get; set; }

    [Column("PendingBrainIndexState")]
    public string? PendingBrainIndexState { get; set; }
}
