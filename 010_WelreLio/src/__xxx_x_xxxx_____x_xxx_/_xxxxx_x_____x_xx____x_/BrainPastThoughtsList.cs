/*
 * Stores, for a brain and user pair, an ordered list of thought Guids as one JSON column in
 * BrainPastThoughtsLists. PastThoughts is the in-memory list, and PastThoughtsListJson is the
 * mapped column that EF serialises and deserialises through. Create fills a new entity with a
 * random id, and RegisterModel adds optional string storage for the Guids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_
{
    [Table("BrainPastThoughtsLists")]
    public class BrainPastThoughtsList : EntityBase
    {
        #region --operators--
        #endregion

        #region --properties--

        #region --db properties--

        [Column("BrainId")]
        public Guid BrainId { get; set; }

        [Column("UserId")]
        public Guid UserId { get; set; }

        [Column("PastThoughtsList")]
        public string PastThoughtsListJson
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
        /// Has no initialiser, so it stays null until it is assigned or loaded.
        /// </summary>
        [NotMapped]
        public List<Guid> PastThoughts { get; set; }
        #endregion

        #endregion

        #region --methods--

        #region --db methods--

        public static void RegisterModel(bool convertValues, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainPastThoughtsList>();
            EntityBase.__xxxxxxxx__xxxx__x__xx_(convertValues, entity);

            if (convertValues)
            {
                entity.Property(item => item.BrainId).HasConversion<string>();
                entity.Property(item => item.UserId).HasConversion<string>();
            }
        }
        #endregion

        #region --static methods--

        /// <summary>
        /// The caller's list is stored by reference, so later changes to that list show up in this
        /// entity.
        /// </summary>
        public static BrainPastThoughtsList Create(Guid brainId, Guid userId, List<Guid> pastThoughts)
        {
            return new BrainPastThoughtsList
            {
                _x____x___x__xx_x_xxx_x = Guid.NewGuid(),
                BrainId = brainId,
                UserId = userId,
                PastThoughts = pastThoughts
            };
        }
        #endregion

        #endregion
    }
}
