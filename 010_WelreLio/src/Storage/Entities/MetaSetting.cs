/*
 * Maps name-value settings to the MetaSettings table, keyed by the string Name. Configure
 * registers the entity and ignores storeGuidsAsStrings, because the entity has no Guid column.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio.Storage.Entities
{
    [Table("MetaSettings")]
    internal sealed class MetaSetting
    {
        public static void Configure(bool storeGuidsAsStrings, ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<MetaSetting>();
        }

        [Key]
        [Column("Name")]
        public string Name { get; set; }
        [Column("Value")]
        public string Value { get; set; }
    }
}
