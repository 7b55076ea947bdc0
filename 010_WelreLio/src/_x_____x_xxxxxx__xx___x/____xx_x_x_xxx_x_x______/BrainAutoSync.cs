/*
 * Stores an AutoSync flag for each pair of brain and user in the BrainAutoSync table.
 * ConfigureModel applies the shared EntityBase setup and, on SQLite, converts BrainId and UserId
 * to string columns. The bool AutoSync keeps the provider's default mapping.
 */
namespace WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______
{
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore;

    [Table("BrainAutoSync")]
    public sealed class BrainAutoSync :
        EntityBase
    {
        #region " Methods "
        
        public static void ConfigureModel(
            bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityBuilder =
                modelBuilder.Entity<BrainAutoSync>();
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

        #endregion

        #region " BrainId "

        [Column("BrainId")]
        public System.Guid BrainId { get; set; }

        #endregion

        #region " UserId "

        [Column("UserId")]
        public System.Guid UserId { get; set; }

        #endregion

        #region " AutoSync "

        [Column("AutoSync")]
        public bool AutoSync { get; set; }

        #endregion
    }
}
