/*
 * Keeps an ordered list of past thought ids for a user's brain in one EF Core row. The list is
 * held in memory and persisted as a JSON array in the PastThoughtsList column. Create assigns a
 * random Id, so repeated calls for the same brain and user make separate rows.
 */
using System;
using System.Collections.Generic;
using KC.Models;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace WelreLio.Classes.Accounts
{
    [Table("BrainPastThoughtsLists")]
    public class BrainPastThoughtsList : _Root_WelreLioObject
    {
        public static void OnModelCreatingFor_ModelObject(bool isSQLite, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainPastThoughtsList>();
            _Root_WelreLioObject.ConfigureModel(isSQLite, entity);

            if (isSQLite)
            {
                entity.Property(x => x.BrainId).HasConversion<string>();
                entity.Property(x => x.UserId).HasConversion<string>();
            }
        }

        public static BrainPastThoughtsList Create(Guid brainId, Guid userId, List<Guid> pastThoughtIds)
        {
            return new BrainPastThoughtsList()
            {
                Id = Guid.NewGuid(),
                BrainId = brainId,
                UserId = userId,
                PastThoughtIds = pastThoughtIds
            };
        }

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("PastThoughtsList")]
        public string PastThoughtsListJson
        {
            // The column value is recomputed from PastThoughtIds on every read, so changing the
            // list changes what gets saved. A null list serializes as the JSON text null.
            get { return JsonConvert.SerializeObject(PastThoughtIds); }
            // Setting the column replaces the list with a newly parsed one rather than merging
            // into the existing list.
            set { PastThoughtIds = JsonConvert.DeserializeObject<List<Guid>>(value); }
        }

        [NotMapped]
        public List<Guid> PastThoughtIds { get; set; }
    }
}
