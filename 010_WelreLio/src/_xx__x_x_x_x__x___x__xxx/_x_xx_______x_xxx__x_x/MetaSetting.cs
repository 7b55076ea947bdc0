/*
 * Maps a MetaSettings table of name/value string pairs keyed by Name. Unlike the entities beside
 * it, it does not derive from EntityBase and has no Guid Id, so ConfigureModel only registers the
 * type.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x;
    using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;

    [System.ComponentModel.DataAnnotations.Schema.Table("MetaSettings")]
    internal sealed class MetaSetting
    {
        /// <summary>
        /// useStringConversions has no effect here, since there is no Guid or date column to
        /// convert.
        /// </summary>
        public static void ConfigureModel(
            bool useStringConversions, ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<MetaSetting>();
        }

        /// <summary>
        /// Name is the primary key, so each name can appear at most once; a second row with an
        /// existing name conflicts with the stored one.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("Name")]
        public string Name { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("Value")]
        public string Value { get; set; }
    }
}
