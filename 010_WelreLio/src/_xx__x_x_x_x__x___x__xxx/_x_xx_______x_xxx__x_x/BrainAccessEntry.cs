/*
 * Maps a BrainAccessEntries row that links an accessor id to a brain id with an access type, and
 * can convert it to the client-side entry type. ConfigureModel registers the entity, lets
 * EntityBase map Id, and, when string conversions are requested, stores both ids as text as well.
 * The three-argument constructor gives each new entry its own Id.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using JetBrains.Annotations;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using WelreLio._xx__x_x_x_x__x___x__xxx;
    using WelreLio._xxxxx_xx____x__xx_x_x_;
    using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;
    using BrainId = System.Guid;

    [Table("BrainAccessEntries")]
    public class BrainAccessEntry : EntityBase
    {
        public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<BrainAccessEntry>();
            EntityBase.ConfigureEntity(useStringConversions, builder);
            // Without string conversions the two Guid columns keep the provider's default mapping;
            // with them, AccessorId and BrainId are stored as text in the same way as Id.
            if (useStringConversions)
            {
                builder.Property(entity => entity.AccessorId)
                    .HasConversion<string>();
                builder.Property(entity => entity.BrainId)
                    .HasConversion<string>();
            }
        }

        [NotNull]
        [Column("AccessorId")]
        public Guid AccessorId { get; [UsedImplicitly] set; }

        [NotNull]
        [Column("BrainId")]
        public BrainId BrainId { get; [UsedImplicitly] set; }

        [NotNull]
        [WelreLio.Data.Storage.Index]
        [Column("AccessType")]
        public WelreLio.Core.Model.AccessType AccessType { get; [UsedImplicitly] set; }

        public BrainAccessEntry()
        {
        }

        public BrainAccessEntry([NotNull] Guid brainId, [NotNull] Guid accessorId, WelreLio.Core.Model.AccessType accessType)
        {
            // A random Guid is assigned here, so every entry built through this constructor
            // already has a distinct key before it is added.
            Id = Guid.NewGuid();
            BrainId = brainId;
            AccessorId = accessorId;
            AccessType = accessType;
        }

        [CanBeNull]
        public static explicit operator WelreLio.Client.CoreBrainAccessEntry([CanBeNull] BrainAccessEntry entry)
        {
            // A null entry maps to null instead of throwing, so callers may cast a possibly-null
            // entry directly.
            if (entry == null)
            {
                return null;
            }
            // Only BrainId, AccessorId and AccessType are set on the client object; Id is not
            // passed on.
            return new WelreLio.Client.CoreBrainAccessEntry
                   {
                       BrainId = entry.BrainId,
                       AccessorId = entry.AccessorId,
                       AccessType = entry.AccessType,
                   };
        }
    }
}
