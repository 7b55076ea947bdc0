/*
 * Base for entities keyed by a Guid Id column. Derived ConfigureModel methods pass their entity
 * builder to the generic ConfigureModel, which stores Id as text only when storeGuidsAsText is
 * true and otherwise leaves the provider's Guid mapping.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;

namespace WelreLio.Client.Data
{
    public abstract class GlobalModel
    {
        [Key]
        [Column("Id")]
        public Guid Id { get; set; }

        protected static void ConfigureModel<T>(bool storeGuidsAsText, EntityTypeBuilder<T> builder)
        where T : GlobalModel
        {
            if (storeGuidsAsText)
            {
                builder.Property(model => model.Id).HasConversion<string>();
            }
        }
    }
}
