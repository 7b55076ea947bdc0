/*
 * Maps a row in the BrainPastThoughtsLists table that stores, for one user and one brain, an
 * ordered list of thought Guids. ConfigureModel applies the base mapping and optional string
 * conversion for the two Guids. Create builds a row with a fresh random Id, and the list is
 * persisted as a JSON string column.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using WelreLio.Client.Persistence;
using EntityBase = WelreLio.Client.Database.EntityBase;

namespace WelreLio.Client.Persistence.Entities;

[Table("BrainPastThoughtsLists")]
public class BrainPastThoughtsList : EntityBase
{
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entityBuilder = modelBuilder.Entity<BrainPastThoughtsList>();
        EntityBase.ConfigureModel(useStringConversions, entityBuilder);

        if (useStringConversions)
        {
            entityBuilder.Property(entity => entity.BrainId).HasConversion<string>();
            entityBuilder.Property(entity => entity.UserId).HasConversion<string>();
        }
    }

    public static BrainPastThoughtsList Create(Guid brainId, Guid userId, List<Guid> pastThoughts)
    {
        // Each call produces a distinct Id, so calling it twice for the same brain and user yields
        // two separate rows.
        return new BrainPastThoughtsList() { Id = Guid.NewGuid(), BrainId = brainId, UserId = userId, PastThoughts = pastThoughts };
    }

    [Column("BrainId")]
    public Guid BrainId { get; set; }

    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("PastThoughtsList")]
    public string PastThoughtsListJson
    {
        get { return JsonConvert.SerializeObject(PastThoughts); }
        set { PastThoughts = JsonConvert.DeserializeObject<List<Guid>>(value); }
    }

    [NotMapped]
    public List<Guid> PastThoughts { get; set; }
}
