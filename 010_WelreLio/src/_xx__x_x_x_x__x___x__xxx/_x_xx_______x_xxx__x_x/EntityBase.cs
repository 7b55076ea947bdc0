/*
 * Gives deriving entities a Guid primary key named Id and a shared helper that their
 * ConfigureModel methods call to map it. With string conversions on, Id is stored as text;
 * otherwise the provider's own Guid mapping applies.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using JetBrains.Annotations;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using WelreLio._xx__x_x_x_x__x___x__xxx;

    public abstract class EntityBase
    {
        /// <summary>
        /// Generic over T so the lambda can reach Id through the typed builder of whichever
        /// subclass is being configured.
        /// </summary>
        protected static void ConfigureEntity<T>(bool useStringConversions, [NotNull] EntityTypeBuilder<T> entityBuilder)
            where T : EntityBase
        {
            if (useStringConversions)
            {
                entityBuilder.Property(entity => entity.Id)
                    .HasConversion<string>();
            }
        }

        /// <summary>
        /// Protected, so instances exist only as subclasses.
        /// </summary>
        protected EntityBase()
        {
        }

        [Key]
        [NotNull]
        [Column("Id")]
        public Guid Id { get; [UsedImplicitly] set; }
    }
}
