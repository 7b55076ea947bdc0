/*
 * Base for entities keyed by a Guid Id; each derived Configure calls the protected generic
 * Configure, which stores Id as a string when guidsAsStrings is set.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_
{
    public abstract class IdEntity
    {
        [Key]
        [Column("Id")]
        public Guid Id { get; set; }
        
        protected static void Configure<T>(bool guidsAsStrings, Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<T> entity) where T : IdEntity
        {
            if (guidsAsStrings)
            {
                entity.Property(e => e.Id).HasConversion<string>();
            }
        }
    }
}
