/*
 * Stores an ordered list of GUIDs for one brain and user as a single JSON text column in
 * BrainPastThoughtsLists. PastThoughts holds the list in memory and PastThoughtsListJson converts
 * it on every read and write, so changes to the list show up the next time the column is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using EntityBase = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.Client.Entities
{
    [Table("BrainPastThoughtsLists")]
    public class BrainPastThoughtsList : EntityBase
    {
        public static void Configure(bool convertToStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainPastThoughtsList>();
            EntityBase.Configure(convertToStrings, entity);
            if (convertToStrings)
            {
                entity.Property(x => x.BrainId).HasConversion<string>();
                entity.Property(x => x.UserId).HasConversion<string>();
            }
        }

        public static BrainPastThoughtsList Create(Guid brainId, Guid userId, List<Guid> pastThoughts)
        {
            // Keeps the caller's list reference rather than a copy, so later edits to that list
            // change this entity too.
            return new BrainPastThoughtsList
            {
                Id = Guid.NewGuid(),
                BrainId = brainId,
                UserId = userId,
                PastThoughts = pastThoughts
            };
        }

        /// <summary>
        /// The unique ID of welrelio
        /// </summary>
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// An ordered list of the GUIDs that represent the activations that were preformed on welrelio
        /// </summary>
        [Column("PastThoughtsList")]
        public string PastThoughtsListJson
        {
            get
            {
                // PastThoughts has no initializer, so an entity that was never given a list
                // serializes as the JSON text null.
                return JsonConvert.SerializeObject(PastThoughts);
            }
            set
            {
                // Whatever text is stored replaces the list wholesale; the JSON text null gives a
                // null list.
                PastThoughts = JsonConvert.DeserializeObject<List<Guid>>(value);
            }
        }

        /// <summary>
        /// Storage of the past thoughts list from the serialized Json column
        /// </summary>
        [NotMapped]
        public List<Guid> PastThoughts { get; set; }
    }
}
