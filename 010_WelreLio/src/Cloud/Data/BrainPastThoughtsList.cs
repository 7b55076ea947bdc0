using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

using DataEntity = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.Cloud.Data
{
    /// <summary>
    /// This keeps track of thoughts that were visited recently... 
    /// </summary>
    [Table("BrainPastThoughtsLists")]
    public class BrainPastThoughtsList : DataEntity
    {
        public static void Configure(bool useValueConversions,
          Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entityBuilder =
              modelBuilder.Entity<BrainPastThoughtsList>();
            DataEntity.Configure<BrainPastThoughtsList>(useValueConversions, entityBuilder);
            if (useValueConversions)
            {
                entityBuilder.Property(item => item.BrainId)
                  .HasConversion<string>();
                entityBuilder.Property(item => item.UserId)
                  .HasConversion<string>();
            }
        }

        /// <summary>
        /// Construct a "Past thought list" representation.
        /// </summary>
        public static BrainPastThoughtsList Create(
          Guid brainId, Guid userId,
          List<Guid> pastThoughts)
        {
            return new BrainPastThoughtsList
            {
                Id = Guid.NewGuid(),
                BrainId = brainId,
                UserId = userId,
                PastThoughts = pastThoughts
            };
        }


        /// <summary>
        /// WelreLio ID of the parent Brain.
        /// </summary>
        [Column("BrainId")]
        public Guid BrainId { get; set; }

        /// <summary>
        /// The ID of the user
        /// </summary>
        [Column("UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// Get / set the thoughts list into a JSON field.  This field is list of Guids that represent
        /// the thought ID.
        /// </summary>
        [Column("PastThoughtsList")]
        public string PastThoughtsListJson {
            get { return JsonConvert.SerializeObject(PastThoughts); }
            set { PastThoughts = JsonConvert.DeserializeObject<List<Guid>>(value); }
        }

        [NotMapped] public List<Guid> PastThoughts { get; set; }
    }
}
