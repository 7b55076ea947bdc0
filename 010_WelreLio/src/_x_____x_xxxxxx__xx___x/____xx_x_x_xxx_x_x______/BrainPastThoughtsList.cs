/*
 * Keeps a list of past-thought Guids for a brain and user in the BrainPastThoughtsLists table. The
 * list lives in PastThoughts and reaches the database through PastThoughtsListJson, which
 * serialises it to JSON on read and replaces it on write. Create assigns a fresh random id along
 * with the brain, user and list.
 */
namespace WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______
{
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore;

    [Table("BrainPastThoughtsLists")]
    public class BrainPastThoughtsList :
        EntityBase
    {
        #region " Methods "
        
        public static void ConfigureModel(
            bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityBuilder =
                modelBuilder.Entity<BrainPastThoughtsList>();
            EntityBase._xxxx_x___x_xxx_xxxx_x_(
                isSqlite,
                entityBuilder);

            if (isSqlite)
            {
                entityBuilder
                    .Property(entity =>
                        entity.BrainId)
                    .HasConversion<string>()
                    ;

                entityBuilder
                    .Property(entity =>
                        entity.UserId)
                    .HasConversion<string>()
                    ;
            }
        }

        /// <summary>
        /// Stores the caller's list reference without copying it, so later changes to that list
        /// show up in the next serialisation.
        /// </summary>
        public static BrainPastThoughtsList Create(
            System.Guid brainId,
            System.Guid userId,
            System.Collections.Generic.List<System.Guid> pastThoughts) =>
            new BrainPastThoughtsList
                {
                    __xxx_xxx__x_x____x_x___ = System.Guid.NewGuid(),
                    BrainId = brainId,
                    UserId = userId,
                    PastThoughts = pastThoughts
                };

        #endregion

        #region " BrainId "

        [Column("BrainId")]
        public System.Guid BrainId { get; set; }

        #endregion

        #region " UserId "

        [Column("UserId")]
        public System.Guid UserId { get; set; }

        #endregion

        #region " PastThoughtsList "

        /// <summary>
        /// Writing passes the text straight to DeserializeObject with no empty check, so the JSON
        /// literal null gives a null list. PastThoughts has no initialiser, so an instance made
        /// without a list serialises as null.
        /// </summary>
        [Column("PastThoughtsList")]
        public string PastThoughtsListJson
        {
            get =>
                (Newtonsoft.Json.JsonConvert
                    .SerializeObject(PastThoughts));
            set
            {
                PastThoughts =
                    Newtonsoft.Json.JsonConvert
                        .DeserializeObject<System.Collections.Generic.List<System.Guid>>(value);
            }
        }

        [NotMapped]
        public System.Collections.Generic.List<System.Guid>
            PastThoughts { get; set; }

        #endregion
    }
}
