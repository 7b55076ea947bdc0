/*
 * Persists an ordered list of thought ids for each brain and user. The list lives in memory as
 * ThoughtIds and reaches the PastThoughtsList column as a JSON array string through
 * SerializedPastThoughtsList, which is read on save and set on load. Create assigns a fresh random
 * Id, so repeated calls make separate rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;

namespace WelreLio.Client.Model
{
    [Table("BrainPastThoughtsLists")]
    public class BrainPastThoughtsList : EntityBase
    {
        public static new void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityTypeBuilder = modelBuilder.Entity<BrainPastThoughtsList>();
            BuildModel(isSqlite, entityTypeBuilder);

            if (isSqlite)
            {
                entityTypeBuilder.Property(m => m.BrainId)
                                 .HasConversion<String>();
                entityTypeBuilder.Property(m => m.UserId)
                                 .HasConversion<String>();
            }
        }

        public static BrainPastThoughtsList Create(Guid brainId, Guid userId, List<Guid> thoughtIds)
        {
            return new BrainPastThoughtsList()
            {
                Id = Guid.NewGuid(),
                BrainId = brainId,
                UserId = userId,
                ThoughtIds = thoughtIds
            };
        }

        [Column("BrainId")] public Guid BrainId { get; set; }

        [Column("UserId")] public Guid UserId { get; set; }

        [Column("PastThoughtsList")]
        public string SerializedPastThoughtsList
        {
            get
            {
                // Unlike Account's group list, ThoughtIds has no initializer, so a list never
                // assigned serializes to the text null.
                return JsonConvert.SerializeObject(ThoughtIds);
            }
            set
            {
                ThoughtIds = JsonConvert.DeserializeObject<List<Guid>>(value);
            }
        }

        [NotMapped]
        public List<Guid> ThoughtIds { get; set; }
    }
}
