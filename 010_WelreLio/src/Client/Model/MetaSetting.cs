/*
 * Stores name-value text pairs keyed by Name in the MetaSettings table. Unlike the other entities
 * it does not derive from EntityBase, so it has no Guid Id and no SQLite conversion, and
 * BuildModel only registers the type with the model.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Client.Model
{
    [Table("MetaSettings")]
    internal sealed class MetaSetting
    {
        public static void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<MetaSetting>();
        }

        [Key]
        [Column("Name")]
        public string Name { get; set; }

        [Column("Value")]
        public string Value { get; set; }
    }
}
