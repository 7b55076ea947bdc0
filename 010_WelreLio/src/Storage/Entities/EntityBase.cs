using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio.Storage.Entities
{
    /// <summary>
    /// Base class for entities.
    /// </summary>
    public abstract class EntityBase
    {
        /// <summary>
        /// Adds entity configuration to the model builder.
        /// </summary>
        /// <typeparam name="T">The type of entity to configure</typeparam>
        /// <param name="builder">The <see cref="EntityTypeBuilder{TEntity}"/> instance to configure.</param>
        protected static void Configure<T>(bool storeGuidsAsStrings, EntityTypeBuilder<T> builder) where T : EntityBase
        {
            if (storeGuidsAsStrings)
            {
                builder.Property(e => e.Id).HasConversion<string>();
            }
        }

        [Key]
        [Column("Id")]
        public Guid Id { get; set; }
    }
}
