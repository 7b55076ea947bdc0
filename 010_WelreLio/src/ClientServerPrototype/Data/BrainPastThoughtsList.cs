using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

#pragma warning disable 8618
#pragma warning disable 8632
#pragma warning disable 1591

using DbEntity = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.ClientServerPrototype.Data;

///     <remarks>
///         This table is used to track a list of thoughts that are "past thoughts".  Past thoughts are those thoughts
///         that you've seen and checked off as if you've already examined it before moving onto the next item.  The
///         "past thought" lists are per-brain.
///     </remarks>
[Table("BrainPastThoughtsLists")]
public class BrainPastThoughtsList : DbEntity
{
    public static void Configure(bool         applyConversions,
                                 ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<BrainPastThoughtsList>();
        DbEntity.Configure<BrainPastThoughtsList>(applyConversions,
                                                  entity);
        if (applyConversions)
        {
            entity
               .Property(x => x.BrainId)
               .HasConversion<string>();

            entity
               .Property(x => x.UserId)
               .HasConversion<string>();
        }
    }

    public static BrainPastThoughtsList Create(Guid brainId ,
                                               Guid userId ,
                                               List<Guid> pastThoughts ) => new BrainPastThoughtsList
    {
        Id = Guid.NewGuid() ,

        BrainId = brainId ,

        UserId = userId ,

        PastThoughts = pastThoughts
    };

    [Column("BrainId")]
    public Guid BrainId { get; set; }

    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("PastThoughtsList")]

    public string PastThoughtsList { get => JsonConvert.SerializeObject(PastThoughts); set => PastThoughts = JsonConvert.DeserializeObject<List<Guid>>(value); }

    [NotMapped]
    public List<Guid> PastThoughts { get; set; }
}
