/*
 * Supplies the Guid primary key shared by the entities, plus a helper that each derived BuildModel
 * calls first. On SQLite the helper stores Id as text; otherwise it leaves the mapping unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;

namespace WelreLio.Client.Model
{
    public abstract class EntityBase
    {
        /// <summary>
        /// Generic over T so that the lambda m =&gt; m.Id type-checks against each derived entity's
        /// builder.
        /// </summary>
        protected static void BuildModel<T>(bool isSqlite, EntityTypeBuilder<T> entityTypeBuilder)
            where T : EntityBase
        {
            if (isSqlite)
            {
                entityTypeBuilder.Property(m => m.Id)
                                 .HasConversion<String>();
            }
        }

        [Key]
        [Column("Id")]
        public Guid Id { get; set; }
    }
}
