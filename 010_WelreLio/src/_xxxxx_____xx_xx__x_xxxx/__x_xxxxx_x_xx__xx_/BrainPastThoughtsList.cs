/*
 * Keeps, for each user and brain, a list of past thought Guids in the "BrainPastThoughtsLists"
 * table. The list is held in memory as PastThoughts and stored as the JSON text in
 * PastThoughtsJson. Create gives each row a random id, so repeated calls for the same pair create
 * separate rows.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.___xx_xxx_________xx_x__;
using Microsoft.EntityFrameworkCore;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_
{
    /// <summary>
    /// WARNING:
    /// 
    /// DO NOT USE CLIENT NETWORK OPERATIONS IN THIS OBJECT!
    /// </summary>
    [Table("BrainPastThoughtsLists")]
    public class BrainPastThoughtsList : EntityBase
    {
        [Column("BrainId")]
        public Guid BrainId { get; set; }
        [Column("UserId")]
        public Guid UserId { get; set; }
        /// <summary>
        /// The getter serializes PastThoughts on every read, and a null list is written as the JSON
        /// literal null. The setter deserializes straight back into PastThoughts.
        /// </summary>
        [Column("PastThoughtsList")]
        public string PastThoughtsJson
        {
            get
            {
                return JsonConvert.SerializeObject(PastThoughts);
            }
            set
            {
                PastThoughts = JsonConvert.DeserializeObject<List<Guid>>(value);
                
            }
        }
        /// <summary>
        /// Unlike Account.GroupIds, this list has no default and stays null until it is assigned.
        /// </summary>
        [NotMapped]
        public List<Guid> PastThoughts { get; set; }
        /// <summary>
        /// The list reference is stored as given, not copied, so later changes by the caller show
        /// up when the row is saved.
        /// </summary>
        public static BrainPastThoughtsList Create(Guid brainId,Guid userId, List<Guid> pastThoughts)
        {
            return new BrainPastThoughtsList
            {
                ___x_xx_xx__xxxxx_x_xxx_ = Guid.NewGuid(),
                UserId = userId,
                BrainId = brainId,

                PastThoughts = pastThoughts,
            };
        }
        public static void ConfigureModel(bool useValueConversions,ModelBuilder modelBuilder)
        {
            var OurModelBuilder = modelBuilder.Entity<BrainPastThoughtsList>();
            EntityBase._xxx_xx______xxxxxxx_x_<BrainPastThoughtsList>(useValueConversions, OurModelBuilder);
            if (useValueConversions)
            {
                OurModelBuilder.Property(entity
                    => entity.BrainId)
                    .HasConversion<String>();
                OurModelBuilder.Property(entity
                    => entity.UserId)
                    .HasConversion<String>();
            }

        }
    }
}
