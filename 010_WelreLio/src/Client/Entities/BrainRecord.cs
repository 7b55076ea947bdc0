/*
 * Maps a brain's state enum and a free-form context string to the Brains table. Configure applies
 * only the base entity setup and adds no conversions of its own.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.Brains;

namespace WelreLio.Client.Entities
{
    [Table("Brains")]
    internal sealed class BrainRecord : EntityBase
    {
        public static void Configure(bool convertToStrings, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<BrainRecord>();
            EntityBase.Configure(convertToStrings, entity);
        }

        [Column("BrainState")]
        public BrainState State { get; set; }

        [Column("BrainStateContext")]
        public string StateContext { get; set; }
    }
}
