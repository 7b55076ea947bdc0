/*
 * Abstract base entity that holds shared timestamp, sync and owner columns, plus a helper that
 * derived entity configurations such as ModificationLog.ConfigureEntityModel call first to
 * register value conversions for those columns. When the isForEf flag is set, Guid keys are stored
 * as strings and DateTime values as tick counts, so every model derived from it maps these columns
 * the same way.
 */
namespace WelreLio
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using WelreLio.IxviTix.Main.Misc.Tools;

    /// <summary>Model.</summary>
    // ReSharper disable once HollowTypeName
    public abstract class Model : DbModel
    {
        /// <summary>Configures the entity model.</summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="isForEf">Is for ef.</param>
        /// <param name="builder">The builder.</param>
        protected static void ConfigureEntityModel<T>(
            bool isForEf,
            EntityTypeBuilder<T> builder)
            where T : Model
        {
            // When isForEf is false, the builder is left untouched and these properties keep the
            // provider's default mapping.
            if (isForEf)
            {
                // Id is inherited from DbModel and is stored as its string form rather than as a
                // native Guid column.
                builder.Property(item => item.Id)
                    .HasConversion<string>();

                builder.Property(item => item.BrainId)
                    .HasConversion<string>();

                // This is a nullable Guid, and EF Core passes null through without calling the
                // string conversion, so the column stays null.
                builder.Property(item => item.SyncReceivedId)
                    .HasConversion<string>();

                builder.Property(item => item.SyncSentId)
                    .HasConversion<string>();

                // DateTimeToTicksConverter stores DateTime.Ticks as a long and rebuilds the value
                // from ticks, so DateTimeKind is not kept in the column.
                builder.Property(item => item.CreationDateTime)
                    .HasConversion<long>(new DateTimeToTicksConverter());

                builder.Property(item => item.ModificationDateTime)
                    .HasConversion<long>(new DateTimeToTicksConverter());

                // The nullable target type is inferred from the converter, so a null sync time
                // stays null instead of becoming zero ticks.
                builder.Property(item => item.SyncUpdateDateTime)
                    .HasConversion(new DateTimeToTicksConverter());
            }
        }

        /// <summary>The creation date.</summary>
        [Column("CreationDateTime")]
        [DataMember(Name = "CreationDateTime", IsRequired = true)]
        public System.DateTime CreationDateTime { get; set; }

        /// <summary>The modification date.</summary>
        [Column("ModificationDateTime")]
        [DataMember(Name = "ModificationDateTime", IsRequired = true)]
        public System.DateTime ModificationDateTime { get; set; }

        /// <summary>The time of the last sync.</summary>
        [Column("SyncUpdateDateTime")]
        [DataMember(Name = "SyncUpdateDateTime")]
        public System.DateTime? SyncUpdateDateTime { get; set; }

        /// <summary>The id of the last sync received.</summary>
        [Column("SyncUpdateId")]
        [DataMember(Name = "SyncUpdateId")]
        public System.Guid? SyncReceivedId { get; set; }

        /// <summary>The id of the last sync it was sent in.</summary>
        [Column("SyncSentId")]
        [DataMember(Name = "SyncSentId")]
        public System.Guid? SyncSentId { get; set; }

        /// <summary>Welrelio's id.</summary>
        [Column("BrainId")]
        [DataMember(Name = "BrainId", IsRequired = true)]
        public System.Guid BrainId { get; set; }
    }
}
