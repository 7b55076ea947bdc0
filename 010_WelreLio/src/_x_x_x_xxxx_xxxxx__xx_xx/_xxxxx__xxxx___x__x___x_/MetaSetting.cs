/*
 * Stores name/value string settings keyed by Name; Configure only registers the entity and ignores
 * guidsAsStrings, because no column is a Guid.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_
{
    [Table("MetaSettings")]
    internal sealed class MetaSetting
    {
        [Key]
        [Column("Name")]
        public string Name { get; set; }

        [Column("Value")]
        public string Value { get; set; }

        public static void Configure(bool guidsAsStrings, ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<MetaSetting>();
        }
    }
}
