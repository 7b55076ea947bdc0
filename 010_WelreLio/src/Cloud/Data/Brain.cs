/*
 * Maps a Brains row that holds a brain's state and a free-text context. Configure applies only the
 * shared EntityBase setup and adds no conversions of its own, so useValueConversions matters here
 * only inside that base call.
 */
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Core.Enums;

using DataEntity = WelreLio.Storage.Entities.EntityBase;

namespace WelreLio.Cloud.Data
{
    [Table("Brains")]
    internal sealed class Brain : DataEntity
    {
        public static void Configure(bool useValueConversions,
          Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entityBuilder = modelBuilder.Entity<Brain>();
            DataEntity.Configure<Brain>(useValueConversions, entityBuilder);
        }

        /// <summary>
        /// Is welreLio enabled, disabled, etc.
        /// </summary>
        [Column("BrainState")]
        public BrainState BrainState { get; set; }

        [Column("BrainStateContext")]
        public string BrainStateContext { get; set; }
    }
}
