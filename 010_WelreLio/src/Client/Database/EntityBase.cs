/*
 * Supplies the Guid primary key shared by the mapped entities, plus the helper that each entity's
 * ConfigureModel calls first so that Id is stored as a string whenever useStringGuids is set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Client.Database
{
    public abstract class EntityBase
    {
        [Key]
        [Column("Id")]
        public Guid Id { get; set; }

        protected EntityBase()
        {

        }

        protected static void ConfigureModel<T>(bool useStringGuids, EntityTypeBuilder<T> builder) where T : EntityBase
        {
            if (useStringGuids)
            {
                builder.Property(entity => entity.Id).HasConversion<string>();
            }
        }
    }
}
