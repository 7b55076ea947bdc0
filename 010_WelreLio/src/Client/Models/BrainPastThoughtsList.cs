/*
 * Persists an ordered list of note Guids for a user's brain in the BrainPastThoughtsLists table.
 * The list lives in memory as PastThoughtsList and reaches the database as a JSON array through
 * the _PastThoughtsList property, which EF reads and writes. Create assigns a random Id and stores
 * the caller's list reference as it is.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

using ISqliteDataModel = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Models;

[Table("BrainPastThoughtsLists")]
public class BrainPastThoughtsList : ISqliteDataModel
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<BrainPastThoughtsList>();

        ISqliteDataModel.ConfigureModel(useStringConversions, entity);

        if (useStringConversions)
        {
            entity.Property(model => model.BrainId).HasConversion<string>();
            entity.Property(model => model.UserId).HasConversion<string>();
        }
    }

    /// <summary>
    /// The list is not copied, so later changes the caller makes to noteIds show up in this row's
    /// serialized column.
    /// </summary>
    public static BrainPastThoughtsList Create(Guid brainId, Guid userId, List<Guid> noteIds)
    => new BrainPastThoughtsList
    {
        Id = Guid.NewGuid(),
        BrainId = brainId,
        UserId = userId,
        PastThoughtsList = noteIds
    };

    [Column("BrainId")] public Guid BrainId { get; set; }
    [Column("UserId")] public Guid UserId { get; set; }

    [Column("PastThoughtsList")]
    public string _PastThoughtsList
    {
        get => JsonConvert.SerializeObject(PastThoughtsList); // Convert list back to a string for storage
        // Each assignment replaces the list with a newly deserialized one, so references held to
        // the previous list stop reflecting the stored value.
        set => PastThoughtsList = JsonConvert.DeserializeObject<List<Guid>>(value); // Convert string from database to list
    }

    /// <summary>
    /// This property has no initializer, so an instance built with the parameterless constructor
    /// holds null until Create or the column setter assigns a list. Serializing that null yields
    /// the JSON text null.
    /// </summary>
    [NotMapped] public List<Guid> PastThoughtsList { get; set; }

    public BrainPastThoughtsList()
    {
    }
}
