/*
 * Maps the ClientSyncJobs table, where each row is an Id plus an optional Data string.
 * ConfigureModel only registers the entity and leaves Id handling to EntityBase, since there is no
 * other Guid or date column to convert.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x
{
    using System.ComponentModel.DataAnnotations.Schema;
    using JetBrains.Annotations;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using WelreLio._xx__x_x_x_x__x___x__xxx;

    [System.ComponentModel.DataAnnotations.Schema.Table("ClientSyncJobs")]
    public sealed class ClientSyncJob : EntityBase
    {
        public static void ConfigureModel(bool useStringConversions, [NotNull] ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<ClientSyncJob>();
            EntityBase.ConfigureEntity(useStringConversions, builder);
        }

        /// <summary>
        /// Free-form text that may be null; this class stores it as given and does not interpret
        /// its content.
        /// </summary>
        [CanBeNull]
        [Column("Data")]
        public string Data { get; [UsedImplicitly] set; }
    }
}
