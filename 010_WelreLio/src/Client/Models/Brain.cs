/*
 * Maps the Brains table, which holds a brain's state, optional state context text and the time of
 * its last index integrity check. ConfigureModel adds nothing beyond the shared base
 * configuration, so BrainState keeps EF's default enum mapping.
 */
using Microsoft.EntityFrameworkCore;
using System;
using WelreLio.Common.Brains;
using WelreLio.Core.Enums;
using System.ComponentModel.DataAnnotations.Schema;

using ISqliteDataModel = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Models;

[Table("Brains")]
sealed class Brain : ISqliteDataModel
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<Brain>();

        ISqliteDataModel.ConfigureModel(useStringConversions, entity);

    }

    public Brain()
    {
    }

    [Column("BrainState")] public BrainState BrainState { get; set; }
    [Column("BrainStateContext")] public string? BrainStateContext { get; set; }
    [Column("LastIndexIntegrityCheck")] public DateTime? LastIndexIntegrityCheck { get; set; }
}
