/*
 * Maps a brain's state and its state context string to the Brains table. ConfigureModel only
 * applies the shared EntityBase setup, with no SQLite conversions, since the class adds no Guid or
 * DateTime properties of its own.
 */
namespace WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______
{
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore;

    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

    [Table("Brains")]
    sealed class Brain :
        EntityBase
    {
        #region " Methods "
        
        public static void ConfigureModel(
            bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityBuilder =
                modelBuilder.Entity<Brain>();
            EntityBase._xxxx_x___x_xxx_xxxx_x_(
                isSqlite,
                entityBuilder);
        }

        #endregion

        #region " BrainState + BrainStateContext "

        [Column("BrainState")]
        public WelreLio.Core.Enums.BrainState BrainState { get; set; }

        [Column("BrainStateContext")]
        public string BrainStateContext { get; set; }

        #endregion
    }
}
