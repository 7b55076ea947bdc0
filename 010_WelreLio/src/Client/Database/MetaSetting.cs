/*
 * Maps a name/value settings row keyed by its Name string; ConfigureMetaModel registers the entity
 * with the model builder and, since the key is not a Guid, applies no string conversion.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Client.Database
{
    [Table("MetaSettings")]
    internal sealed class MetaSetting
    {
        [Key]
        [Column("Name")]
        public string Name { get; set; }

        [Column("Value")]
        public string Value { get; set; }
        
        public static void ConfigureMetaModel(bool useStringGuids, ModelBuilder modelBuilder)
        {
            EntityTypeBuilder<MetaSetting> builder = modelBuilder.Entity<MetaSetting>();
        }
    }
}
